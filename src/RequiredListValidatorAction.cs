using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarlaNia.DES {
	#region RequiredListValidatorAction Class
	/// <summary>
	/// The ValidatorAction component for validating the RequiredList Condition.
	/// </summary>
	public class RequiredListValidatorAction: BaseOneFldValidatorAction {
		#region Constructors

		/// <summary>
		/// Default Constructor 
		/// </summary>
		public RequiredListValidatorAction() : base() { }

		/// <summary>
		/// Constructor that is passed the Control that owns this
		/// </summary>
		/// <remarks>The Control must be in the Controls' collection 
		/// of the Page, or any other class that derives from
		/// <see cref="ValidationManager"/>.</remarks>
		public RequiredListValidatorAction(Control pOwner) : base(pOwner) { }

		/// <summary>
		/// Constructor that is passed the Control that owns this, the Enabler, the ErrorFormatter and the error messages.
		/// </summary>
		public RequiredListValidatorAction(Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage)
			: base(pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage) { }
		
		/// <summary>
		/// Constructor that is passed the Control that owns this, the Enabler, the ErrorFormatter, the error messages,
		/// their lookup IDs and the group.
		/// </summary>
		public RequiredListValidatorAction(Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup)
			: base(pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup) { }
		#endregion

		#region Properties

		/// <summary>
		/// Returns false for every instance. The condition type is fixed to the
		/// RequiredListCondition that CreateCondition builds.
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
			return new RequiredListCondition(); 
		}  // CreateCondition

		/// <summary>
		/// Returns true only when the evaluated control is a CheckBoxList or a RadioButtonList. The
		/// cast throws InvalidCastException if Condition is not a BaseOneFieldCondition.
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
	}  // RequiredListValidatorAction
	#endregion

}  // GarlaNia.DES
