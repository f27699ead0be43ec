using System;
using System.Collections;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarlaNia.DES
{
    /// <summary>
    /// For SelectedIndexRangesCollection objects. This defines one range and its the members
    /// and methods.
    /// Don't support the comparison range "ListCtl.SelectedIndex NOT IN " found at the server side
    /// on the SelectedItemRangeCondition. Client-side can't handle that low tech stuff.
    /// ListCtl.SelectedIndex IN (0,1,2,3) is the same as ListCtl.SelectedIndex IN (0-3)
    /// </summary>
    [DefaultProperty ("StartIndex")]
	public class SelectedIndexRange : System.ICloneable
	{
		/// <summary>
		/// The defaults of -1 to 9999 cover no selection (-1) and any realistic index, so a new
		/// range matches everything.
		/// </summary>
		protected int fStartIndex = -1;
		/// <summary>
		/// The DefaultValue on EndIndex says 999 while the field starts at 9999, so the designer
		/// treats 9999 as non-default and writes it out.
		/// </summary>
		protected int fEndIndex = 9999;
		[Browsable (false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Name
		{
			get
			{
				return "Range: " + StartIndex.ToString() + " - " + EndIndex.ToString();
			}
		}

		/// <summary>
		/// Used in MSDEVELOP.
		/// </summary>
		public SelectedIndexRange()
		{}

		public SelectedIndexRange (int pIndex)
		{
			StartIndex = pIndex;
			EndIndex = pIndex;
		}

		public SelectedIndexRange (int pStartIndex, int pEndIndex)
		{
			StartIndex = pStartIndex;
			EndIndex = pEndIndex;
		}


		[Description("The lower value in the range. It can be -1 or higher."),
			DefaultValue(-1), Category ("Condition")]
		public virtual int StartIndex
		{
			get
			{
				return fStartIndex;
			}
			set
			{
				// -1 is allowed because it means that nothing is selected.
				if (value < -1)
					throw new ArgumentException ("Cannot set StartIndex < -1", "StartIndex");
				fStartIndex = value;
			}
		}

		[DefaultValue(999), Category ("Condition"),
		Description ("The higher value in the range. It can be -1 or higher. If you are matching to a single index, this should match the StartIndex.")]
		public virtual int EndIndex
		{
			get
			{
				return fEndIndex;
			}
			set
			{
				if (value < -1)
					throw new ArgumentException ("Cannot set EndIndex < -1", "EndIndex");
				fEndIndex = value;
			}
		}

		/// <summary>
		/// Compares the SelectedIndex property of the ListControl toward this range.
		/// </summary>
		/// <param name="pListControl"></param>
		/// <returns></returns>
		public virtual bool Match (System.Web.UI.Control pListControl)
		{
			int index = BaseCondition.GetControlSelectedIndexValue (pListControl);
			// Both ends are inclusive.
			return StartIndex <= index && EndIndex >= index;
		}

		public virtual void DefineProperties (ScriptBuilder pScriptBuilder, SelectedIndexRangesCondition pCondition)
		{
			pScriptBuilder.StartObject ();
			pScriptBuilder.RegisterValue("SIdx", StartIndex.ToString() );
			pScriptBuilder.RegisterValue("EIdx", EndIndex.ToString() );
			pScriptBuilder.EndElement();
		}

		#region ICloneable support

		public virtual object Clone()
		{
			SelectedIndexRange clone = new SelectedIndexRange();
			clone.CopyFrom (this);
			return clone;
		}

		public void CopyFrom (SelectedIndexRange pSource)
		{
			StartIndex = pSource.StartIndex;
			EndIndex = pSource.EndIndex;
		}
		#endregion clearable support
	}

	/// <summary>
	/// Holds a set of SelectedIndexRange objects that defines multiple ranges.
	/// Inherits ICloneable.
	/// </summary>
	public class SelectedIndexRangesCollection: System.Collections.ArrayList, System.ICloneable
	{
		/// <summary>
		/// Used in MSDEVELOP.
		/// </summary>
		public SelectedIndexRangesCollection()
		{}

		/// <summary>
		/// Use this with an object that is one of the GarlaNia.SelectedIndexRange objects
		/// or a descendant of it.
		/// </summary>
		/// <param name="pSelectedIndexRange"></param>
		/// <returns></returns>
		public override int Add(object pSelectedIndexRange)
		{
			if (pSelectedIndexRange is SelectedIndexRange)
			{
				SelectedIndexRange obj = (SelectedIndexRange) pSelectedIndexRange;
				return base.Add (obj);
			}
			else
				throw new System.ArgumentException("Attempting to add an object to SelectedIndexRangesCollection that is not a GarlaNia.DES.SelectedIndexRange object.");
		}


		/// <summary>
		/// Create a new SelectedIndexRange using these values and add it to the collection.
		/// </summary>
		/// <param name="pIndex"></param>
		/// <returns></returns>
		public int Add (int pIndex)
		{
			return Add (new SelectedIndexRange (pIndex));
		}

		/// <summary>
		/// Create a new SelectedIndexRange using these values and add it to the collection.
		/// </summary>
		/// <param name="pStartIndex"></param>
		/// <param name="pEndIndex"></param>
		/// <returns></returns>
		public int Add (int pStartIndex, int pEndIndex)
		{
			return Add (new SelectedIndexRange (pStartIndex, pEndIndex));
		}

		#region ICloneable support
		public override object Clone()
		{
			SelectedIndexRangesCollection col = new SelectedIndexRangesCollection();
			foreach (SelectedIndexRange item in this)
			{
				col.Add (item.Clone());
			}
			return col;
		}

		/// <summary>
		/// Appends the same range instances without cloning and without clearing the existing
		/// ranges.
		/// </summary>
		public virtual void CopyFrom (SelectedIndexRangesCollection pCol)
		{
			foreach (object item in pCol)
			{
				Add (item);
			}
		}
		#endregion clearable support

		/// <summary>
		/// Checks the SelectedIndex property of pListControl to see if it lies within
		/// one of the ranges defined. Returns true if a match.
		/// </summary>
		/// <param name="pListControl"></param>
		/// <returns></returns>
		public virtual bool Match (System.Web.UI.Control pListControl)
		{
			// The ranges are ORed together: the first range that matches wins, and an empty
			// collection never matches.
			foreach (SelectedIndexRange range in this)
			{
				if (range.Match (pListControl))
					return true;
			}
			return false;
		}


	}
}
