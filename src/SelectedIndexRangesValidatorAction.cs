/*
 * Supplies the validation action for SelectedIndexRangesValidator. It always creates a
 * SelectedIndexRangesCondition, refuses a replacement condition, and turns on ReportErrorsAfter
 * handling only for CheckBoxList and RadioButtonList controls.
 */
using System.Web.UI;

namespace GarlaNia.DES
{
	/// <summary>
	/// The ValidationAction that makes SelectedIndexRangesValidator work.
	/// </summary>
	public class SelectedIndexRangesValidatorAction : BaseOneFldValidatorAction
	{
		public SelectedIndexRangesValidatorAction () : base ()		{		}
		public SelectedIndexRangesValidatorAction (Control pOwner) : base (pOwner)		{		}
		public SelectedIndexRangesValidatorAction (Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
			string pErrorMessage, string pSummaryErrorMessage) :
			base (pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage)		{		}

		public SelectedIndexRangesValidatorAction (Control pOwner, BaseCondition pEnabler,
			BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage,
			string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,  string pGroup) :
			base (pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup)		{		}

		/// <summary>
		/// Fixed so that the validator's cast of Condition to SelectedIndexRangesCondition holds.
		/// </summary>
		public override bool CanSetCondition
		{
			get
			{
				return false;
			}
		}


		protected override BaseCondition CreateCondition()
		{
			return new SelectedIndexRangesCondition();
		}

		protected override bool UsesReportErrorsAfter
		{
			get
			{
				// Only a CheckBoxList or RadioButtonList returns true; a ListBox, a DropDownList
				// or a missing control returns false.
				Control control = ((BaseOneFieldCondition) Condition).ControlToEvaluate;
				if (control != null && (control is System.Web.UI.WebControls.CheckBoxList || control is System.Web.UI.WebControls.RadioButtonList))
					return true;
				return false;
			}
		}

	}
}
