/*
 * Wraps SelectedIndexRangesCondition as a validator. The validator keeps its own Ranges collection
 * for pages and designers, creates a SelectedIndexRangesValidatorAction whose condition cannot be
 * replaced, and copies the ranges into that condition in TransferProperties. Each constructor sets
 * ReportErrorsAfter to AllEdits, and the overridden property declares the same default.
 */
using System.Web.UI;
using System.ComponentModel;

namespace GarlaNia.DES
{
	/// <summary>
	/// Compares the SelectedIndex value of a list against one or more inclusive ranges. Supports ListBox, DropDownList and 
	/// RadioButtonList.
	/// 
	/// To have the error appear correctly, set your ErrorIndicator's ClientSideDisplay to ClosestToControlCell.
	/// </summary>
	[ToolboxData ("<{0}:SelectedIndexRangesValidator runat=\"server\" ></{0}:SelectedIndexRangesValidator>"), 
		Designer (typeof(SelectedIndexRangesValidatorDesigner))]
	public class SelectedIndexRangesValidator : BaseOneFldValidator
	{
		protected SelectedIndexRangesCollection fRanges;
		/// <summary>
		/// The body runs after the base constructor, so AllEdits replaces any value the base
		/// assigned; the DefaultValue on ReportErrorsAfter must stay equal to it.
		/// </summary>
		public SelectedIndexRangesValidator() : base()
		{ fReportErrorsAfter = ReportErrorsAfter.AllEdits; }
		public SelectedIndexRangesValidator(string pErrorMessage, string pGroup, string pControlIDToEvaluate) : 
			base(pErrorMessage, pGroup, pControlIDToEvaluate)
		{ fReportErrorsAfter = ReportErrorsAfter.AllEdits; }
		public SelectedIndexRangesValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, 
			string pErrorMessage, string pSummaryErrorMessage, string pGroup, string pControlIDToEvaluate) :
			base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pGroup, pControlIDToEvaluate)
		{ fReportErrorsAfter = ReportErrorsAfter.AllEdits; }
		public SelectedIndexRangesValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, 
			string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
			string pGroup, string pControlIDToEvaluate) :
			base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup, pControlIDToEvaluate)
		{ fReportErrorsAfter = ReportErrorsAfter.AllEdits; }
		public SelectedIndexRangesValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, 
			string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
			string pGroup, System.Web.UI.Control pControlToEvaluate) :
			base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup, pControlToEvaluate)
		{ fReportErrorsAfter = ReportErrorsAfter.AllEdits; }


		#region Properties
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Content),
			PersistenceMode (PersistenceMode.InnerProperty), Category("Condition"),
			Description("A list of ranges. You can define single element ranges by defining the StartIndex=EndIndex."),
			TypeConverter (typeof(SelectedIndexRangeTypeConverter)),
			Editor (typeof(SelectedIndexRangeCollectionEditor), typeof(System.Drawing.Design.UITypeEditor)),
			MergableProperty (false), OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 100)]
		public virtual SelectedIndexRangesCollection Ranges
		{
			get
			{
				// Kept separate from the condition's own Ranges; the condition only sees these
				// ranges after TransferProperties runs.
				if (fRanges == null)
					fRanges = new SelectedIndexRangesCollection();
				return fRanges;
			}
		}

		/// <summary>
		/// Matches the value every constructor assigns, so the designer treats AllEdits as
		/// unchanged and does not persist it.
		/// </summary>
		[DefaultValue(GarlaNia.DES.ReportErrorsAfter.AllEdits)]
		public override GarlaNia.DES.ReportErrorsAfter ReportErrorsAfter
		{
			get
			{
				return base.ReportErrorsAfter;
			}
			set
			{
				base.ReportErrorsAfter = value;
			}
		}

		#endregion Properties

		#region Methods
		/// <summary>
		/// Builds the ranges-specific action with this validator as owner; that action creates a
		/// SelectedIndexRangesCondition, which the cast in TransferProperties relies on.
		/// </summary>
		protected override BaseValidatorAction CreateAction()
		{
			return new SelectedIndexRangesValidatorAction ((System.Web.UI.Control) this);	
		}

		/// <summary>
		/// False because CreateAction fixes both the action and its condition type.
		/// </summary>
		protected override bool CanSetValidationAction
		{
			get
			{
				return false;
			}
		}

		protected override void TransferProperties()
		{
			base.TransferProperties();
			SelectedIndexRangesCondition condition = (SelectedIndexRangesCondition) fValidatorAction.Condition;
			// Clearing first keeps repeated transfers from stacking ranges: with two ranges, two
			// transfers without Clear would leave four. CopyFrom adds the same range objects
			// rather than clones, so the validator and the condition share them.
			condition.Ranges.Clear();
			condition.Ranges.CopyFrom (Ranges);
		}

		#endregion Methods

	}
}
