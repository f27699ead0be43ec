using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarlaNia.DES {
	#region CustomValidatorAction Class
	/// <summary>
	/// The ValidatorAction component for validating the Custom Condition.
	/// </summary>
	public class CustomValidatorAction: BaseTwoFldValidatorAction {
		#region Constructors

		/// <summary>
		/// Default Constructor 
		/// </summary>
		public CustomValidatorAction() : base() { }

		/// <summary>
		/// Constructor that is passed the Control that owns this
		/// </summary>
		/// <remarks>The Control must be in the Controls' collection 
		/// of the Page, or any other class that derives from
		/// <see cref="ValidationManager"/>.</remarks>
		public CustomValidatorAction(Control pOwner) : base(pOwner) { }

		/// <summary>
		/// Constructor that is passed the Control that owns this, the Enabler, the ErrorFormatter and the error messages.
		/// </summary>
		public CustomValidatorAction(Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage)
			: base(pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage) { }
		
		/// <summary>
		/// Constructor that is passed the Control that owns this, the Enabler, the ErrorFormatter, the error messages,
		/// their lookup IDs and the group.
		/// </summary>
		public CustomValidatorAction(Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup)
			: base(pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup) { }
		#endregion

		#region Properties

		/// <summary>
		/// Returns false for every instance. The condition type is fixed to the CustomCondition
		/// from CreateCondition.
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
			return new CustomCondition(); 
		}  // CreateCondition
		
		/// <summary>
		/// Client script is allowed when a client function name is set or evaluation is not forced
		/// to the server, and the base must also allow it. An empty CustomEvalFunctionName together
		/// with ForceServerSide turns client script off.
		/// </summary>
		public override bool CanEnableClientScript()
		{
			return (((CustomCondition) Condition).CustomEvalFunctionName.Length > 0 ||
				((CustomCondition) Condition).OverrideClientSideEvaluation != OverrideClientSideEvaluationType.ForceServerSide) &&
				base.CanEnableClientScript();
		} // CanEnableClientScript
		#endregion
	}  // CustomValidatorAction
	#endregion

}  // GarlaNia.DES
