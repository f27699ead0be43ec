using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarlaNia.DES {
	#region RequiredTextValidatorAction Class
	/// <summary>
	/// The ValidatorAction component for validating that a TextBox field has text.
	/// </summary>
	public class RequiredTextValidatorAction: BaseOneFldValidatorAction {
		#region Constructors

		/// <summary>
		/// Default Constructor 
		/// </summary>
		public RequiredTextValidatorAction() : base() { }

		/// <summary>
		/// Constructor that is passed the Control that owns this
		/// </summary>
		/// <remarks>The Control must be in the Controls' collection 
		/// of the Page, or any other class that derives from
		/// <see cref="ValidationManager"/>.</remarks>
		public RequiredTextValidatorAction(Control pOwner) : base(pOwner) { }

		/// <summary>
		/// Constructor that is passed the Control that owns this, the Enabler, the ErrorFormatter and the error messages.
		/// </summary>
		public RequiredTextValidatorAction(Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage)
			: base(pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage) { }
		
		/// <summary>
		/// Constructor that is passed the Control that owns this, the Enabler, the ErrorFormatter, the error messages,
		/// their lookup IDs and the group.
		/// </summary>
		public RequiredTextValidatorAction(Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup)
			: base(pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup) { }
		#endregion

		#region Properties

		/// <summary>
		/// Returns false for every instance. The constructors pass null as the condition to the
		/// base, and the condition type for this action is the RequiredTextCondition from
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
			// Builds a new RequiredTextCondition on each call. Nothing is cached in this class.
			return new RequiredTextCondition(); 
		}  // CreateCondition
		#endregion
	}  // RequiredTextValidatorAction
	#endregion

}  // GarlaNia.DES
