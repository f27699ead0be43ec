/*
 * Decides whether a single-selection list's selected index lies inside any of a set of inclusive
 * ranges, both on the server and through generated client script. Ranges is created on first read
 * and is used by CanEvaluate, ValidateProperties, EvaluateCondition and DefineProperties. On the
 * server, EvaluateCondition passes the control to the collection's Match, which tests each range
 * in turn. On the client, DefineProperties writes the same ranges out as start and end pairs for
 * the script function that EvalFunctionName names.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;


namespace GarlaNia.DES
{
	[Description ("Compares the selectedIndex of a list to one or more ranges. Supports ListBox, DropDownList and RadioButtonList.")]
	public class SelectedIndexRangesCondition: BaseOneFieldCondition
	{
		protected SelectedIndexRangesCollection fRanges;

		public SelectedIndexRangesCondition()
		{
		}
		public SelectedIndexRangesCondition(Control pOwner) :
			base(pOwner)
		{}
		public SelectedIndexRangesCondition(string pControlIDToEvaluate) :
			base (pControlIDToEvaluate)
		{}
		public SelectedIndexRangesCondition(Control pOwner, string pControlIDToEvaluate) :
			 base(pOwner, pControlIDToEvaluate)
		{}
		public SelectedIndexRangesCondition(Control pOwner, Control pControlToEvaluate) :
			 base(pOwner, pControlToEvaluate)
		{}

		#region Properties
		[PersistenceMode(PersistenceMode.InnerProperty), Category("Condition"),
			Description("A list of ranges. You can define single element ranges by defining the StartIndex=EndIndex."),
			Editor(typeof(SelectedIndexRangeCollectionEditor), typeof(System.Drawing.Design.UITypeEditor)),
			MergableProperty(false), TypeConverter (typeof(SelectedIndexRangeTypeConverter)),
			DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
		public virtual SelectedIndexRangesCollection Ranges
		{
			// Created lazily so callers, designers and CopyFrom never get null; an empty
			// collection makes CanEvaluate return false.
			get
			{
				if (fRanges == null)
					fRanges = new SelectedIndexRangesCollection();
				return fRanges;
			}
		}

		// Appears behind the scenes. It's unused.
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override bool Trim
		{
			get
			{
				return base.Trim;
			}
			set
			{
				base.Trim = value;
			}
		}


		protected override string EvalFunctionName
		{
			get {
				return "DES_EvalSelIdxRngCond";
			}
		}

		protected internal override int ProductLicense
		{
			get
			{
				return 2;
			}
		}
		#endregion Properties

		#region Methods

		/// <summary>
		/// The returned connection limits ControlToEvaluate to a ListBox, DropDownList or
		/// RadioButtonList.
		/// </summary>
		protected override System.Type GetControlToEvaluateConnectionType()
		{
			return typeof (SingleSelectionListControlConnection);
		}

		public override bool CanEvaluate ()
		{
			bool result = base.CanEvaluate();
			// With no ranges there is nothing to compare, so the condition cannot evaluate even
			// when the base accepts the control.
			if (result) result = Ranges.Count > 0;
			return result;
		}

		public override void ValidateProperties()
		{
			base.ValidateProperties();
			int i = 0;
			// i tracks the position for the message, so a range with StartIndex 5 and EndIndex 2
			// at position 1 throws naming Ranges[1]. Equal values are allowed and match one index.
			foreach (SelectedIndexRange range in Ranges)
			{
				if (range.EndIndex < range.StartIndex)
					throw new DESException ("EndIndex < StartIndex in " + GetName() + "Ranges[" + i.ToString() + "]");
				i ++;
			}
		}

		public override int EvaluateCondition ()
		{
			if (Ranges.Count < 0) return -1;
			Control lControl = ControlToEvaluate;
			// Returns 1 when any range contains the index and 0 otherwise; with ranges 0-2 and 5,
			// index 5 gives 1 and index 3 gives 0.
			return Ranges.Match (lControl) ? 1 : 0;
		}


		public override void DefineJavaScript (DESPage pPage)
		{
			base.DefineJavaScript (pPage);
			pPage.ScriptFileManager.Register (ScriptFileManager.ScriptFiles.Validation3);
		}

		protected override void DefineProperties(ScriptBuilder pScriptBuilder)
		{
			base.DefineProperties (pScriptBuilder);
			// Writes Rngs as an array with one object per range holding SIdx and EIdx; the
			// EndElement after the loop closes that array.
			pScriptBuilder.StartArrayProperty ("Rngs");
			int i;
			SelectedIndexRange range;
			for (i = 0; i < Ranges.Count; i++)
			{
				range = (SelectedIndexRange) Ranges[i];
				range.DefineProperties (pScriptBuilder, this);
			}
			pScriptBuilder.EndElement();

			// GetSelIndex
			ThirdPartyControlClientSideDef lDef =  Globals.Config.ThirdPartyControls.FindClientSide (ControlToEvaluate);
			// A GetSelIdx method is registered only when configuration supplies a non-empty
			// selected-index script for this control, so the client can read its index.
			if (lDef != null && lDef.GetSelectedIndexScript.Length > 0)
				pScriptBuilder.RegisterMethod ("GetSelIdx", Globals.Page.RegisterThirdPartyFunction (ControlToEvaluate, lDef.GetSelectedIndexScript, "GetSelIndex") );

		}

		protected override string DescribeBody ()
		{
			return "Ranges defined: " + Ranges.Count.ToString();
		}

		// Copy Methods

		#region ICloneable support

		public override void CopyFrom(BaseCondition pSource)
		{
			base.CopyFrom (pSource);
			// Cloning the source's ranges keeps later edits to either condition's list from
			// reaching the other; the cast throws InvalidCastException if pSource is another
			// condition type.
			fRanges = (SelectedIndexRangesCollection) ((SelectedIndexRangesCondition) pSource).Ranges.Clone();
		}
		#endregion clearable support
		#endregion Methods
	}

}
