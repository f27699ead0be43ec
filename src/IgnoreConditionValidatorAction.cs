using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarlaNia.DES {
	#region IgnoreConditionValidatorAction Class
	/// <summary>
	/// The ValidatorAction component uses the FixedResultCondition Condition to Ignore evaluation.
	/// </summary>
	public class IgnoreConditionValidatorAction: ValidatorAction {
		#region Constructors

		/// <summary>
		/// Default Constructor 
		/// </summary>
		public IgnoreConditionValidatorAction() : base() { }

		/// <summary>
		/// Constructor that is passed the Control that owns this
		/// </summary>
		/// <remarks>The Control must be in the Controls' collection 
		/// of the Page, or any other class that derives from
		/// <see cref="ValidationManager"/>.</remarks>
		public IgnoreConditionValidatorAction(Control pOwner) : base(pOwner) { }

		/// <summary>
		/// Constructor that is passed the Control that owns this, the Enabler, the ErrorFormatter and the error messages.
		/// </summary>
		public IgnoreConditionValidatorAction(Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage)
			: base(pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage) { }
		
		/// <summary>
		/// Constructor that is passed the Control that owns this, the Enabler, the ErrorFormatter, the error messages,
		/// their lookup IDs and the group.
		/// </summary>
		public IgnoreConditionValidatorAction(Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup)
			: base(pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup) { }
		#endregion

		#region Properties
		/// <summary>
		/// Setting false also sets Globals.Page.IsValid to false. Setting true leaves the page flag
		/// untouched, so once the page is marked invalid, this setter never marks it valid again.
		/// </summary>
		public override bool IsValid {
			get {
				return base.IsValid;
			} // get

			set {									
				base.IsValid = value;
				if (!value)
				    Globals.Page.IsValid = false;
			} // set
		}  // IsValid

		/// <summary>
		/// Returns false for every instance. The condition is always the FixedResultCondition from
		/// CreateCondition.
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
			return new FixedResultCondition(); 
		}  // CreateCondition

		/// <summary>
		/// This must be overridden to perform any processing prior to ValidateBody() being called.
		/// Called by Validate().
		/// </summary>
		protected override void PrepareBody() {
			// The fixed result is copied from IsValid after base preparation. Evaluation therefore
			// returns whatever IsValid holds at that moment.
			base.PrepareBody();
			((FixedResultCondition) Condition).Result = IsValid;
		}  // PrepareBody
		
		/// <summary>
		/// Apart from the base rules, only ForceServerSide on the condition turns client script
		/// off.
		/// </summary>
		public override bool CanEnableClientScript()
		{
			return Condition.OverrideClientSideEvaluation != OverrideClientSideEvaluationType.ForceServerSide &&
				base.CanEnableClientScript(); // theoritically nothing can fail the client.
		} // CanEnableClientScript
		#endregion
	}  // IgnoreConditionValidatorAction
	#endregion

}  // GarlaNia.DES
