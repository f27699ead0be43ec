using System;
using System.Collections;
using System.Drawing.Design;
using System.Drawing;
using System.Web.UI;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Reflection;

namespace GarlaNia.DES
{
	/// <summary>
	///  This PropertyTab provides a view of the properties that is sorted by the recommended 
	///  order of use rather than by category. Tiring to figure out which should come first?
	/// This PropertyTab lists from the required properties on down to the rarely used properties.
	/// </summary>
	public class OrderedPropertyTab : PropertyTab
	{
		public OrderedPropertyTab ()
		{
		}

		/// <summary>
		/// Turns every importance filter on, so GetProperties lists all properties again. The
		/// filters are static, so this affects every OrderedPropertyTab at once.
		/// </summary>
		public static void AllProperties ()
		{
			gRequiredB = true;
			gRecommendedB = true; 
			gSometimesUsedB = true;
			gRarelyUsedB = true;
			gUnknownB = true;
		}
		/// <summary>
		/// Shows only Required and Recommended properties. It hides SometimesUsed, RarelyUsed and
		/// Unknown on every tab that shares these static flags.
		/// </summary>
		public static void ImportantProperties ()
		{
			gRequiredB    = true;
			gRecommendedB = true; 
			gSometimesUsedB = false;
			gRarelyUsedB = false;
			gUnknownB = false;
		}
		#region Controllers that Filter the Required, Recommended ... Properties
		// design time controllers that normally would have been Designer properties
		// but since we are not using Designer, they are static variables here.
		public static bool gRequiredB    = true;
		public static bool gRecommendedB = true; 
		public static bool gSometimesUsedB = true;
		public static bool gRarelyUsedB = true;
		public static bool gUnknownB = true;
		#endregion

		#region GetProperties for the Tab
		/// <summary>
		/// Returns the cached, order-sorted properties for the component's type, kept only where
		/// the flag for the property's importance is set. The array length is the sum of the counts
		/// whose flag is on, so every slot gets filled.
		/// </summary>
		public override System.ComponentModel.PropertyDescriptorCollection  GetProperties (object pComponent, Attribute[] pAttributes)
		{			
			OrderedPropertyInfoList pl = GetOrderedPropertyInfoList (pComponent, pAttributes);

			
			// calculate the actual size of each array, so its not 50 elements too big
			int lLen = 0;
			if (gRequiredB   ) lLen += pl.fRequiredCount;
			if (gRecommendedB) lLen += pl.fRecommendedCount;
			if (gSometimesUsedB) lLen += pl.fSometimesUsedCount;
			if (gRarelyUsedB) lLen += pl.fRarelyUsedCount;
			if (gUnknownB) lLen += pl.fUnknownCount;

			PropertyDescriptor[] lProperties = new PropertyDescriptor[lLen];
			int lIndex = 0;
			for (int lPos = 0; lPos < pl.Count; lPos++)
			{
				OrderedPropertyInfo lInfo = (OrderedPropertyInfo)pl[lPos];
				bool lAdd = false;
				// Importance is read here, but the counts come from fImportance at Add time.
				// Changing Importance after a property is added makes the count and the fill
				// disagree.
				switch (lInfo.Importance)
				{
					case OrderedPropertyTabImportance.Required : 
						lAdd = gRequiredB;
						break;
					case OrderedPropertyTabImportance.Recommended : 
						lAdd = gRecommendedB;
						break;
					case OrderedPropertyTabImportance.SometimesUsed : 
						lAdd = gSometimesUsedB;
						break;
					case OrderedPropertyTabImportance.RarelyUsed : 
						lAdd = gRarelyUsedB;
						break;
					case OrderedPropertyTabImportance.Unknown : 
						lAdd = gUnknownB;
						break;
				}
				if (lAdd)
				{
					lProperties[lIndex] = lInfo.fDescriptor;
					lIndex ++;
				}
			}


			return new PropertyDescriptorCollection(lProperties);
		}
		#endregion
		
		// Very tricky:
		// Because VS.Net has a known bug where it reloads the properties afresh ONLY when the 
		// tree has changed in some way (in design view), we can't make any knowledge 
		// constant. We need to do this only once for each control so we do that by 
		// storing it in this static hashtable.
		protected static Hashtable fClassProperties = new Hashtable();
		/// <summary>
		/// Builds the sorted list once per component type and caches it in fClassProperties. Later
		/// calls return the cached list whatever pAttributes are passed, so attributes given on a
		/// later call have no effect for that type.
		/// </summary>
		protected OrderedPropertyInfoList GetOrderedPropertyInfoList (object pComponent, Attribute[] pAttributes)
		{
			Type lType = pComponent.GetType();
			OrderedPropertyInfoList lPL = (OrderedPropertyInfoList)fClassProperties[lType];
			if (lPL != null) 
				return lPL;

			lPL = new OrderedPropertyInfoList();
			PropertyDescriptorCollection lProperties;
			// A converter that supplies its own properties wins, and pAttributes is then not used
			// to filter.
			TypeConverter lConverter = TypeDescriptor.GetConverter(pComponent);
			if (lConverter.GetPropertiesSupported() == true)
			{
				lProperties = lConverter.GetProperties(pComponent);
			}
			else
			{				
				if (pAttributes == null) 
				{
					lProperties = TypeDescriptor.GetProperties(pComponent);
				} 
				else 
				{
					lProperties = TypeDescriptor.GetProperties(pComponent, pAttributes);
				}
			}

			// Replace the default categories in the tree. They need to be sorted.
			ArrayList lCatOrder = new ArrayList();
			// Only the first CategoryOrderAttribute counts; the attribute allows just one per
			// class and is inherited.
			object[]  lAttributes = pComponent.GetType().GetCustomAttributes(typeof(CategoryOrderAttribute), true);

			if (lAttributes.Length > 0)
			{
				// A category name that is empty or differently spaced will not match a property's
				// category, because the text is split on '|' and each name is used as given.
				string[] lCats = ((CategoryOrderAttribute)lAttributes[0]).fCategoryOrder.Split('|');
				foreach (string lS in lCats)
				{
					lCatOrder.Add(lS);
				}
			}

			for (int lPos=0; lPos < lProperties.Count; lPos ++)
			{
				PropertyDescriptor lProp = lProperties[lPos];

				string lCat = lProp.Category;
				bool lFound = false;

				// look for known category strings. If found, replace its PropertyDescriptor 
				// with one that'll have a sorted category name
				for (int lOrderPos=0; lOrderPos < lCatOrder.Count; lOrderPos ++)
				{
					// use case insenstiive comparison
					if ( CaseInsensitiveComparer.Default.Compare(lCat, lCatOrder[lOrderPos])==0)
					{
						// Prefixes the category with its one-based position, padded to two digits,
						// so the grid's alphabetical category sort follows the declared order. For
						// example, a third entry "Behavior" becomes "03 Behavior". Positions past
						// 99 get three digits and no longer sort correctly.
						lProp = TypeDescriptor.CreateProperty(lProperties[lPos].ComponentType, lProperties[lPos], 
							new CategoryAttribute(String.Format("{0:0#} " + lCat, lOrderPos + 1)));
						lFound = true;
						break;
					} 
				} 

				// An unlisted category is appended to lCatOrder. Later properties in the same
				// category match it in the loop above and get the same number.
				if (!lFound)
				{
					// unknown category, so add it onto the end.
					lCatOrder.Add(lCat);
					lProp = TypeDescriptor.CreateProperty(lProperties[lPos].ComponentType, lProperties[lPos], 
						new CategoryAttribute(String.Format("{0:0#} " + lCat, lCatOrder.Count)));				
					// its already been added to this list ... don't forget at the end!
				}

				// add to our sorted list
				lPL.Add(new OrderedPropertyInfo(pComponent, lProp));

			}

			// Hashtable.Add throws if the type is already present. This only runs after a cache
			// miss, so two calls for one type overlapping on different threads could collide.
			fClassProperties.Add(lType, lPL);

			return lPL;
			
		}

		public override PropertyDescriptorCollection GetProperties(object pComponent)
		{
			return GetProperties (pComponent, null);
		}

		/// <summary>
		/// Sorts an array list as it grows. Its useful for sorting OrderedPropertyInfo objects
		/// </summary>
		public class OrderedPropertyInfoList : AutoSortArrayList
		{
			public int fRequiredCount = 0;
			public int fRecommendedCount = 0;
			public int fSometimesUsedCount = 0;
			public int fRarelyUsedCount = 0;
			public int fUnknownCount = 0;
			public OrderedPropertyInfoList ()
			{
				this.AutoSort = true;
				this.DuplicatesMode = AutoSortDuplicatesMode.Allow;
			}
			/// <summary>
			/// Counts each item by its importance before the sorted insert, so GetProperties can
			/// size its array. Anything that is not an OrderedPropertyInfo is rejected.
			/// </summary>
			public override int Add (object pItem)
			{
				if (pItem is OrderedPropertyInfo)
				{
					switch (((OrderedPropertyInfo)pItem).fImportance)
					{
						case OrderedPropertyTabImportance.Required : fRequiredCount++; break;
						case OrderedPropertyTabImportance.Recommended : fRecommendedCount++; break;
						case OrderedPropertyTabImportance.SometimesUsed : fSometimesUsedCount++; break;
						case OrderedPropertyTabImportance.RarelyUsed : fRarelyUsedCount++; break;
						case OrderedPropertyTabImportance.Unknown : fUnknownCount++; break;
					}
					return base.Add (pItem);
				}
				throw new Exception ("Must pass an instance of OrderedPropertyInfo");
			}
		}
		/// <summary>
		/// store properties along with a sort order in this array list
		/// </summary>
		public class OrderedPropertyInfo : IComparable
		{			
			protected int fOrder;
			internal PropertyDescriptor fDescriptor;
			public OrderedPropertyTabImportance fImportance = OrderedPropertyTabImportance.Unknown;							
			/// <summary>
			/// Properties without an OrderedPropertyTabRulesAttribute keep order 0 and importance
			/// Unknown. The one exception is the binding collections, which get order -1 so they
			/// sort ahead of unannotated properties.
			/// </summary>
			public OrderedPropertyInfo (object pComponent, PropertyDescriptor pDescriptor)
			{
				bool lAnnotationFound = false;
				this.fDescriptor = pDescriptor;

				// Look for OrderedPropertyTabRulesAttribute, using order and Importance
				OrderedPropertyTabRulesAttribute lOrder = (OrderedPropertyTabRulesAttribute)pDescriptor.Attributes [typeof (OrderedPropertyTabRulesAttribute)];
				if (lOrder != null)
				{
					this.fOrder = lOrder.fOrder;
					this.fImportance = lOrder.fImportance;
					lAnnotationFound = true;
				}

				if (!lAnnotationFound)
				{
					// Look for intrinsic properties of know importance
					if (pDescriptor.PropertyType == typeof(DataBindingCollection))
					{
						this.fOrder = -1;
						this.fImportance = OrderedPropertyTabImportance.Recommended;
					}
					if (pDescriptor.PropertyType == typeof(ExpressionBindingCollection))
					{
						this.fOrder = -1;
						this.fImportance = OrderedPropertyTabImportance.Recommended;
					}

				}
			}

			public int Order
			{
				get 
				{
					return fOrder;
				}
				set 
				{
					fOrder = value;
				}
			}
			public OrderedPropertyTabImportance Importance
			{
				get 
				{
					return fImportance;
				}
				set 
				{
					fImportance = value;
				}
			}

			/// <summary>
			/// Compares only by fOrder. Equal orders are kept because the list allows duplicates,
			/// so ties are not ordered by name or importance.
			/// </summary>
			public int CompareTo (object pOther)
			{
				int lOther = ((OrderedPropertyInfo)pOther).fOrder;
				if (fOrder < lOther)
					return -1;
				else if (fOrder > lOther)
					return 1;
				return 0;
			}
		}

		public override string TabName
		{
			get 
			{
				return "Best Order";
			}
		}

		public override Bitmap Bitmap
		{
			get 
			{
				// Loads the icon from an embedded resource named relative to this type's
				// namespace. A renamed resource makes this throw.
				return new Bitmap (GetType(), "DesignMode.OrderedEditor.bmp");
			}
		}

	}

	/// <summary>
	/// Specifies the default order in which Categories should be shown when using 
	/// the Category PropertyTab.
	/// 
	/// Place a set of category names separated by | to specify the category horizontal 
	/// tabs order of importance (will have an index number beside it to reflect 
	/// this order).
	/// 
	/// Use a string that begins with a "#" character to designate a horizontal tab that
	/// will not have states behind it. Instead its column will be 
	/// empty, showing the words of the string vertically. Use words or sentences.
	/// </summary>
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = false, Inherited= true)]
	public class CategoryOrderAttribute : Attribute
	{
		public string fCategoryOrder = "";
		public CategoryOrderAttribute (string pCategoryOrder)
		{
			// A null argument throws here.
			fCategoryOrder = pCategoryOrder.Trim();
		}
	}

	/// <summary>
	/// Allows you to indicate a property's place in the Priority Order when using the OrderedPropertyTab.
	/// Remember that if you do not annotate an instrinic property, the OrderedPropertyTab uses
	/// an internal list to properly guess Importance levels for it.
	/// </summary>
	[AttributeUsage (AttributeTargets.Property, AllowMultiple = false, Inherited= true)]
	public class OrderedPropertyTabRulesAttribute : Attribute
	{
		/// <summary>
		/// enumeration value that defines the importance of this property
		/// </summary>
		public OrderedPropertyTabImportance  fImportance;
		/// <summary>
		/// An integer indicating this properties sort order relative to other properties
		/// </summary>
		public int fOrder = 0;
		/// <summary>
		/// A constructor to set the data members
		/// </summary>
		/// <param name="pImportance"></param>
		/// <param name="pOrder"></param>
		public OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance pImportance, int pOrder)
		{
			this.fImportance = pImportance;
			this.fOrder = pOrder;
		}
	}
}
