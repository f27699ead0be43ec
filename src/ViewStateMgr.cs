using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Security.Permissions;

namespace GarlaNia.DES
{
	/// <summary>
	/// Handles the view state management for a contained class that needs viewstate management. It
	/// saves:
	/// 1) A single byte that remembers the primary visible, enabled and readonly settings.
	/// 2) The contents of its own ViewState.
	/// 3) The properties assigned with the TrackProperty method.
	/// 
	/// This only saves the data for properties defined with ViewState properties. It does not
	/// save what happens to the backing StateBag collection, so pass in the owner control's
	/// OwnerViewState during initialization. 
	/// </summary>
	public class ViewStateMgr
	{
		 
		/// <summary>
		/// Bit flags packed into the single byte from CompactPrimaryBooleans; each must stay a
		/// distinct power of two so they can be OR'ed together and tested apart.
		/// </summary>
		internal const byte cCVSInvisible = 1;
		internal const byte cCVSDisabled = 2;
		internal const byte cCVSReadOnly = 4;
		/// <summary>
		/// Visible is only restored when this bit is set, so a control that never marked its
		/// visibility as edited keeps whatever Visible the page markup gives it.
		/// </summary>
		internal const byte cCVSVisibleEdited = 8;

		protected StateBag fViewState;
		protected StateBag fOwnerViewState;
		protected ArrayList fPropertiesTracked;
		protected Control fOwner;
		/// <summary>
		/// Set by SaveViewState; after that, TrackProperty and RemoveProperty do nothing, because
		/// the tracked list has already been written for this request.
		/// </summary>
		private bool fSavedOnce;
		protected bool fEnableOptimization = true;

		public ViewStateMgr(Control pOwner, System.Web.UI.StateBag pOwnerViewState)
		{
			fOwner = pOwner;
			fOwnerViewState = pOwnerViewState;
		}

		/// <summary>
		/// If true, saving view state will try to address visible and the primary boolean properties
		/// separately.
		/// If false, the parent state passed to SaveViewState is saved as well.
		/// </summary>
		[Category("ViewState"), DefaultValue(true), Description("Determines if the ViewState is stored in an optimized form or with all elements.")]
		public bool EnableOptimization
		{
			get
			{
				return fEnableOptimization;
			}
			set
			{
				fEnableOptimization = value;
			}
		}

		/// <summary>
		/// Use this for the backing ViewState store. Will be for the contained class, not the Owner.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual StateBag ViewState
		{
			get
			{
				if (fViewState == null)
					fViewState = new StateBag(true);
				return fViewState;
			}
		}

		/// <summary>
		/// The System.Web.UI.StateBag for the owning control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public virtual StateBag OwnerViewState
		{
			get
			{
				if (fOwnerViewState == null)
					fOwnerViewState = new StateBag(true);
				return fOwnerViewState;
			}
		}

		public Control Owner
		{
			get
			{
				return fOwner;
			}
		}

		/// <summary>
		/// Tracks a property by name. Do not track properties that already handle their own
		/// viewstate, such as Validation Actions and Error Indicators.
		///  Don't do anything after SaveViewState was called.
		///
		/// You can also use a dotted extension to get at sub-properties, such as:
		/// SomeCondition.Image.ImageUrl
		/// 
		/// </summary>
		/// <param name="pPropertyName"></param>
		public virtual void TrackProperty(string pPropertyName)
		{
			if (fSavedOnce) return;

			// Tracked properties travel in the owner's view state, so the owner must have view
			// state enabled or nothing tracked comes back on postback.
			Owner.EnableViewState = true;
			if (fPropertiesTracked == null)
				fPropertiesTracked = new ArrayList();
			// Duplicates are not checked; tracking the same name twice saves and restores it
			// twice.
			fPropertiesTracked.Add(pPropertyName);
		}

		/// <summary>
		/// Removes a tracked property. Handy when something turns out not to be useful.
		/// Don't do anything after SaveViewState was called.
		/// </summary>
		/// <param name="pPropertyName"></param>
		public virtual void RemoveProperty(string pPropertyName)
		{
			if (fSavedOnce) return;

			if (fPropertiesTracked != null)
			{
				for (int i = 0; i < fPropertiesTracked.Count; i++)
				{
					string name = (string)fPropertiesTracked[i];
					if (name == pPropertyName)
					{
						// Only the first matching entry is removed, so a name added twice needs
						// two calls.
						fPropertiesTracked.RemoveAt(i);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Allows the owning control to know if it's viewstate will be changed. Ie. need to wait
		/// until the next postback to handle it.
		/// </summary>
		public bool SavedOnce
		{
			get
			{
				return fSavedOnce;
			}

		}


		public virtual object SaveViewState(object pParentState)
		{
			// Set before any early return so that every path blocks later tracking changes.
			fSavedOnce = true;
			// Short form: with nothing in the local bag, no tracked properties, and the parent
			// state either ignored (optimization on) or empty, only the flag byte is saved.
			// LoadViewState reads a one-element array the same way as a full one.
			if (ViewState.Count == 0 && (EnableOptimization || OwnerViewState.Count == 0))
			{
				
				if (fPropertiesTracked == null)
				{
					object[] result1 = new object[1];
					result1[0] = CompactPrimaryBooleans(Owner);
					return result1;
				}
			}

			// The tracked prop ID will always be last.
			int count = 3;
			// The parent state goes in slot 3 only when optimization is off; LoadViewState returns
			// ar[3] for the owner to pass on to its base class.
			int propParentIdx = -1;
			if (!EnableOptimization)
			{
				// pParentState could be item zero so we have to be safe!
				propParentIdx = count;
				count++;
			}
			object[] result = new object[count];
			result[0] = CompactPrimaryBooleans(Owner);
			result[1] = ConvertFromViewState(ViewState);
			result[2] = ConvertFromTrackedProperties();
			if (!EnableOptimization)
				result[propParentIdx] = pParentState;

			return result;
		}

		public virtual object LoadViewState(object pState)
		{
			if (pState != null)
			{
				// Slots are read by position: 0 = flag byte, 1 = local bag Pair, 2 =
				// tracked-property Pair, 3 = parent state. The length checks let the one-element
				// short form load too.
				object[] ar = (object[])pState;
				if (ar.Length > 0 && ar[0] != null)
					RestorePrimaryBooleans(Owner, (byte)ar[0]);

				if (ar.Length > 1 && ar[1] != null)
					ConvertToViewState(ar[1], ViewState);

				if (ar.Length > 2 && ar[2] != null)
					ConvertToTrackedProperties(ar[2]);
				if (ar.Length > 3 && ar[3] != null)
					return ar[3];
			}
			
			// Null also when optimization was on, so the owner gets no parent state back in that
			// mode.
			return null;
		}






		#region protected

		/// <summary>
		/// Expects the Pair of parallel name and value lists built by ConvertFromViewState; the
		/// names and values must line up index for index.
		/// </summary>
		protected void ConvertToViewState(object pState, StateBag pStateBag)
		{
			if (pState != null)
			{
				Pair values = (Pair)pState;
				ArrayList names = (ArrayList)values.First;
				ArrayList vals = (ArrayList)values.Second;
				for (int i = 0; i < names.Count; i++)
				{
					pStateBag.Add((string)names[i], vals[i]);
				}


			}
		}

		// returns Pair object (first & second are both an ArrayList), or null if no items
		// in the StateBag
		protected object ConvertFromViewState(StateBag pStateBag)
		{
            if (pStateBag.Count > 0)
			{
				ArrayList names = null;
				ArrayList vals = null;
								
                IDictionaryEnumerator e = pStateBag.GetEnumerator();
                while (e.MoveNext())
				{
                    StateItem item = (StateItem) e.Value;
                    if (names == null)
					{
						names = new ArrayList (5);
						vals = new ArrayList (5);
					}
					names.Add (e.Key);
					vals.Add (item.Value);
				}
				if (names != null)
					return new Pair ((object) names, (object) vals);
			}
			return null;
		}

		

		/// <summary>
		/// Values that read back as null are skipped, so on load those properties keep the value
		/// they were constructed with.
		/// </summary>
		protected virtual object ConvertFromTrackedProperties ()
		{
			if (fPropertiesTracked != null)
			{
				ArrayList names = null;
				ArrayList vals = null;
				
				foreach (string name in fPropertiesTracked)
				{
					try
					{
						object val = GetPropValue (name, Owner);
						if (val != null)
						{
							if (names == null)
							{
								names = new ArrayList(5);
								vals = new ArrayList(5);
							}
							names.Add (name);
							vals.Add (val);
						}
					}
					catch (Exception e)
					{
						// Rethrows the toolkit's own exceptions so their specific message is kept;
						// any other failure is replaced by a general message naming the property.
						if (e is DESException)
							throw e;
						else
							throw new DESException("The value '" + name + "' assigned with the TrackProperties method cannot be used. It may be unknown, not-public, or not convertable into view state data.");
					}
				}
				if (names != null)
					return new Pair ((object) names, (object) vals);
			}
			return null;
		}




		/// <summary>
		/// Walks a dotted path such as "A.B" or "A[2].B" by reflection. Only an enum, a primitive
		/// or a string is returned as is; other value types go through their TypeConverter as a
		/// string, and a class-typed leaf is rejected.
		/// </summary>
		protected virtual object GetPropValue(string pPropertyNames, object pObject)
		{
			int idxOfDot = pPropertyNames.IndexOf (".");
			if (idxOfDot == -1)
			{			
				// GetProperty with no binding flags is a case-sensitive lookup of public
				// properties only.
				System.Reflection.PropertyInfo prop = pObject.GetType().GetProperty(pPropertyNames);
				if (prop == null) 
					throw new DESException("The value '" + pPropertyNames + "' assigned with the TrackProperties method cannot be used. It does not match the name of a property. It must match case insensitively.");
				object result = prop.GetValue(pObject, null);
				// A null value ends the walk with no error, and the property is then left out of
				// the saved state.
				if (result == null) return null;
				if (prop.PropertyType.IsEnum ||
		            prop.PropertyType.IsPrimitive || prop.PropertyType == typeof(System.String))
					return result;
				else if (prop.PropertyType.IsClass)
					throw new DESException("The value '" + pPropertyNames + "' assigned with the TrackProperties method cannot be used. It references an object. You may reference a child property of that object like this: " + pPropertyNames + ".property");

				System.ComponentModel.TypeConverter tc = System.ComponentModel.TypeDescriptor.GetConverter(prop.PropertyType);
				if (tc == null)
					throw new DESException("The value '" + pPropertyNames + "' assigned with the TrackProperties method cannot be used. It cannot be converted into a data type that can be stored in the view state.");

				else 
					return tc.ConvertTo(result, typeof(string));
			}
			else
			{
				// Support the following
				// PropertyName.x
				// PropertyName[x].
				// PropertyName[x]
				// If there are any "." characters within brackets, nothing will work.

				// Find the [
				string propName = "";
				propName = pPropertyNames.Substring(0, idxOfDot);
				int idxOfBracket = propName.IndexOf("[");
				string arrIndex = "";
				if (idxOfBracket > -1)
				{
					// For "Items[3].Text" with the dot at 8 and the bracket at 5, this takes the
					// substring (6, 1) = "3", and Remove(5, 3) leaves "Items".
					arrIndex = propName.Substring (idxOfBracket + 1, idxOfDot - (idxOfBracket + 2));
					propName = propName.Remove (idxOfBracket, idxOfDot - idxOfBracket);
				}

				System.Reflection.PropertyInfo prop = pObject.GetType().GetProperty(propName);
				if (prop == null) 
					throw new DESException("The value '" + pPropertyNames + "' assigned with the TrackProperties method cannot be used. It does not match the name of a property. It must match case insensitively.");
				object result = prop.GetValue(pObject, null);
				if (result == null) return null;

				if (arrIndex.Length > 0)
				{
					if (!(result is IList))
						throw new DESException("The value '" + pPropertyNames + "' assigned with the TrackProperties method cannot be used. The property it references is not an object with child properties.");
					try
					{
						int idx = Convert.ToInt32 (arrIndex);
						// The DESException thrown here is caught by the catch below, so every
						// index failure ends up with the "must be a number" message.
						if ( ((IList) result).Count < idx)
							throw new DESException("The value '" + pPropertyNames + "' assigned with the TrackProperties method cannot be used. The count in the brackets is higher than the count on the array property.");
						result = ((IList) result)[idx];
					}
					catch (Exception)
					{
						throw new DESException("The value '" + pPropertyNames + "' assigned with the TrackProperties method cannot be used. The contents of the brackets must be a number starting at 0.");
					}
				}
					// If brackets were not used, then this is either an ICollection object or refers to it's children
				else if (!prop.PropertyType.IsClass || prop.PropertyType == typeof(System.String))
                    throw new DESException("The value '" + pPropertyNames + "' assigned with the TrackProperties method cannot be used. The property it references is not an object with child properties.");

				// Recurses on the text after the first dot, one path segment per call.
				return GetPropValue(pPropertyNames.Substring(idxOfDot + 1, pPropertyNames.Length - idxOfDot - 1), result);
			}
			
		}

		protected virtual void ConvertToTrackedProperties(object pState)
		{
			if (pState != null)
			{
				Pair values = (Pair)pState;
				ArrayList names = (ArrayList)values.First;
				ArrayList vals = (ArrayList)values.Second;
				for (int i = 0; i < names.Count; i++)
				{
					SetPropValue((string) names[i], vals[i], Owner);
					// Re-tracks each restored name so it is saved again on the next request even
					// if the page does not call TrackProperty again.
					if (fPropertiesTracked == null || !fPropertiesTracked.Contains(names[i]))
						TrackProperty((string) names[i]);
				}
			}
		}

		/// <summary>
		/// Mirror of GetPropValue: it follows the same path and writes the leaf. Non-primitive
		/// value types are rebuilt with ConvertFrom from the string GetPropValue saved.
		/// </summary>
		protected virtual void SetPropValue(string pPropertyNames, object pValue, object pDestination)
		{
			int idxOfDot = pPropertyNames.IndexOf (".");
			if (idxOfDot == -1)
			{			
				System.Reflection.PropertyInfo prop = pDestination.GetType().GetProperty(pPropertyNames);
				if (prop == null) 
					throw new DESException("The value '" + pPropertyNames + "' assigned with the TrackProperties method cannot be used. It does not match the name of a property. It must match case insensitively.");

				if (prop.PropertyType.IsEnum ||
					prop.PropertyType.IsPrimitive || prop.PropertyType == typeof(System.String))
					prop.SetValue(pDestination, pValue, null);
				else if (prop.PropertyType.IsClass)
					throw new DESException("The value '" + pPropertyNames + "' assigned with the TrackProperties method cannot be used. It references an object. You may reference a child property of that object like this: " + pPropertyNames + ".property");
				else
				{
					System.ComponentModel.TypeConverter tc = System.ComponentModel.TypeDescriptor.GetConverter(prop.PropertyType);
					if (tc == null)
						throw new DESException("The value '" + pPropertyNames + "' assigned with the TrackProperties method cannot be used. It cannot be converted into a data type that can be stored in the view state.");
					object convertedValue = tc.ConvertFrom(pValue);
					prop.SetValue(pDestination, convertedValue, null);
				}
			}
			else
			{
				// Support the following
				// PropertyName.x
				// PropertyName[x].
				// PropertyName[x]
				// If there are any "." characters within brackets, nothing will work.

				// Find the [
				string propName = "";
				propName = pPropertyNames.Substring (0, idxOfDot);
				int idxOfBracket = propName.IndexOf ("[");
				string arrIndex = "";
				if (idxOfBracket > -1)
				{
					arrIndex = propName.Substring (idxOfBracket + 1, idxOfDot - (idxOfBracket + 2));
					propName = propName.Remove (idxOfBracket, idxOfDot - idxOfBracket);
				}
				System.Reflection.PropertyInfo prop = pDestination.GetType().GetProperty(propName);
				if (prop == null) 
					throw new DESException("The value '" + pPropertyNames + "' assigned with the TrackProperties method cannot be used. It does not match the name of a property. It must match case insensitively.");
				object result = prop.GetValue(pDestination, null);
				// Unlike the getter, a null intermediate object is an error here, because there is
				// nothing to set the value on.
				if (result == null) 
					throw new DESException("The value '" + pPropertyNames + "' assigned with the TrackProperties method cannot be used. It does not reference an existing property.");

				if (arrIndex.Length > 0)
				{
					if (!(result is IList))
						throw new DESException("The value '" + pPropertyNames + "' assigned with the TrackProperties method cannot be used. The property it references is not an object with child properties.");
					try
					{
						int idx = Convert.ToInt32 (arrIndex);
						if ( ((IList) result).Count < idx)
							throw new DESException("The value '" + pPropertyNames + "' assigned with the TrackProperties method cannot be used. The count in the brackets is higher than the count on the array property.");
						result = ((IList) result)[idx];
					}
					catch (Exception)
					{
						throw new DESException("The value '" + pPropertyNames + "' assigned with the TrackProperties method cannot be used. The contents of the brackets must be a number starting at 0.");
					}
				}
					// If brackets were not used, then this is either an ICollection object or refers to it's children
				else if (!prop.PropertyType.IsClass || prop.PropertyType == typeof(System.String))
					throw new DESException("The value '" + pPropertyNames + "' assigned with the TrackProperties method cannot be used. The property it references is not an object with child properties.");

				SetPropValue(pPropertyNames.Substring(idxOfDot + 1, pPropertyNames.Length - idxOfDot - 1), pValue, result);
			}
		}

		#endregion protected

		#region internal

		/// <summary>
		/// Saves a primary boolean property into a single byte.
		/// </summary>
		/// <param name="pControl"></param>
		/// <returns></returns>
		internal static byte CompactPrimaryBooleans(Control pControl)
		{
			// Example: an edited, hidden, disabled TextBox gives 8|1|2|4 = 15.
			int result = 0;
			bool isVisEd = false;
			if (pControl is IVisibleEdited)
				isVisEd = ((IVisibleEdited) pControl).VisibleEdited;

			if (isVisEd)
			{
				result |= cCVSVisibleEdited;
				if (!pControl.Visible)
					result |= cCVSInvisible;
			}
			else if (pControl is IControlRequiresPreLoadInAJAX && ((IControlRequiresPreLoadInAJAX) pControl).PreLoadedForAJAX)
				// Handle PreLoadedForAJAX 
				result |= cCVSInvisible;
	
			
			if (pControl is WebControl && !(pControl is IEnabledNotUsed) && !((WebControl) pControl).Enabled)
			{
				result |= cCVSDisabled;
			}
			if (pControl is TextBox && ((TextBox) pControl).ReadOnly)
			{
				result |= cCVSReadOnly;
			}
			return Convert.ToByte(result);
		}

		/// <summary>
		/// Takes a compacted primary booleans and applies it to a control.
		/// </summary>
		/// <param name="pControl"></param>
		/// <param name="pCompactData"></param>
		internal static void RestorePrimaryBooleans(Control pControl, byte pCompactData)
		{
			// Enabled and ReadOnly are always written back from their bits, unlike Visible.
			if ((pCompactData & cCVSVisibleEdited) != 0)
				pControl.Visible = (pCompactData & cCVSInvisible) == 0;
			if (pControl is WebControl && !(pControl is IEnabledNotUsed) )
				((WebControl) pControl).Enabled = (pCompactData & cCVSDisabled) == 0;
			if (pControl is TextBox)
				((TextBox) pControl).ReadOnly = !( (pCompactData & cCVSReadOnly) == 0 );
		}


		#endregion internal
	}


}
