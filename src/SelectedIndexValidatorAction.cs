using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarlaNia.DES {
	#region SelectedIndexValidatorAction Class
	/// <summary>
	/// The ValidatorAction component for validating whether a selection has been made on a list control, 
	/// such as a DropDownList.
	/// </summary>
	public class SelectedIndexValidatorAction: BaseOneFldValidatorAction {
		#region Constructors

		/// <summary>
		/// Default Constructor 
		/// </summary>
		public SelectedIndexValidatorAction() : base() { }

		/// <summary>
		/// Constructor that is passed the Control that owns this
		/// </summary>
		/// <remarks>The Control must be in the Controls' collection 
		/// of the Page, or any other class that derives from
		/// <see cref="ValidationManager"/>.</remarks>
		public SelectedIndexValidatorAction(Control pOwner) : base(pOwner) { }

		/// <summary>
		/// Constructor that is passed the Control that owns this, the Enabler, the ErrorFormatter and the error messages.
		/// </summary>
		public SelectedIndexValidatorAction(Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage)
			: base(pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage) { }
		
		/// <summary>
		/// Constructor that is passed the Control that owns this, the Enabler, the ErrorFormatter, the error messages,
		/// their lookup IDs and the group.
		/// </summary>
		public SelectedIndexValidatorAction(Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup)
			: base(pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup) { }
		#endregion

		#region Properties

		/// <summary>
		/// Returns false for every instance. The condition type is fixed to the
		/// SelectedIndexCondition from CreateCondition.
		/// </summary>
		public override bool CanSetCondition {
			get {
				return false;
			}
		}  // CanSetCondition

		#endregion

		#region Methods

		/// <summary>
		/// Create the valid condition that works with this type of ValidatorAction.
		/// </summary>
		/// <returns></returns>
		protected override BaseCondition CreateCondition() {
			return new SelectedIndexCondition(); 
		}  // CreateCondition

		/// <summary>
		/// Returns true only for CheckBoxList and RadioButtonList, the same rule as
		/// RequiredListValidatorAction. The cast throws InvalidCastException if Condition is not a
		/// BaseOneFieldCondition.
		/// </summary>
		protected override bool UsesReportErrorsAfter {
			get {
				Control lControlToEvaluate = ((BaseOneFieldCondition) Condition).ControlToEvaluate;
				// With no ControlToEvaluate set, the result is false.
				if (lControlToEvaluate!=null) {
					if (lControlToEvaluate is CheckBoxList || lControlToEvaluate is RadioButtonList) {
						return true; 
					} // if
				} //if
				return false;
			} // get
		}  // UsesReportErrorsAfter
		#endregion
	}  // SelectedIndexValidatorAction

	#endregion
}
