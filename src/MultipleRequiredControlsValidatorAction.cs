/*
 * Supplies the action that MultipleRequiredControlsValidator builds in CreateAction. Beyond the
 * base class, its job is to create a fresh MultipleRequiredControlsCondition in CreateCondition,
 * which the validator's TransferProperties then fills with Mode and the control list.
 * CanSetCondition returns false and UsesReportErrorsAfter returns true.
 */
using System.Web.UI;
using System.Drawing.Design;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;




namespace GarlaNia.DES {
	public class MultipleRequiredControlsValidatorAction : BaseValidatorAction {
		#region Constructors 
		public MultipleRequiredControlsValidatorAction(){}
		public MultipleRequiredControlsValidatorAction(Control pOwner) : base (pOwner) {}
		public MultipleRequiredControlsValidatorAction(Control pOwner,BaseCondition pEnabler,BaseErrorFormatter pErrorFormatter,string pErrorMessage,string pSummaryErrorMessage) : base (pOwner,null,pEnabler,pErrorFormatter,pErrorMessage,pSummaryErrorMessage) {}
		public MultipleRequiredControlsValidatorAction(Control pOwner,BaseCondition pEnabler,BaseErrorFormatter pErrorFormatter,string pErrorMessage,string pSummaryErrorMessage,string pErrorMessageLookupID,string pSummaryErrorMessageLookupID,string pGroup) : base (pOwner,null,pEnabler,pErrorFormatter,pErrorMessage,pSummaryErrorMessage,pErrorMessageLookupID,pSummaryErrorMessageLookupID,pGroup) { }

		#endregion
		#region Virtual/Abstract Members

		public override bool CanSetCondition {get {return false;}}
		protected override BaseCondition CreateCondition() {
			return new MultipleRequiredControlsCondition();
		}

		protected override bool UsesReportErrorsAfter {get {return true;}}

		#endregion
	}
}
