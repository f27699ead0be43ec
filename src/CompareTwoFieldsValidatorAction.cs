using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarlaNia.DES {
	#region CompareTwoFieldsValidatorAction Class
	/// <summary>
	/// The ValidatorAction component for validating the CompareTwoFields Condition.
	/// </summary>
	public class CompareTwoFieldsValidatorAction: BaseTwoFldValidatorAction {
		#region Constructors

		/// <summary>
		/// Default Constructor 
		/// </summary>
		public CompareTwoFieldsValidatorAction() : base() { }

		/// <summary>
		/// Constructor that is passed the Control that owns this
		/// </summary>
		/// <remarks>The Control must be in the Controls' collection 
		/// of the Page, or any other class that derives from
		/// <see cref="ValidationManager"/>.</remarks>
		public CompareTwoFieldsValidatorAction(Control pOwner) : base(pOwner) { }

		/// <summary>
		/// Constructor that is passed the Control that owns this, the Enabler, the ErrorFormatter and the error messages.
		/// </summary>
		public CompareTwoFieldsValidatorAction(Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage)
			: base(pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage) { }

		/// <summary>
		/// Constructor that is passed the Control that owns this, the Enabler, the ErrorFormatter, the error messages,
		/// their lookup IDs and the group.
		/// </summary>
		public CompareTwoFieldsValidatorAction(Control pOwner,
			BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup)
			: base(pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup) { }
		#endregion

		#region Properties

		/// <summary>
		/// Returns false for every instance. The condition type is fixed to the
		/// CompareTwoFieldsCondition from CreateCondition, and the constructors pass null as the
		/// condition to the base.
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
			// Builds a new CompareTwoFieldsCondition on each call. The base is the two-field
			// action, so it works with two fields instead of one.
			return new CompareTwoFieldsCondition(); 
		}  // CreateCondition
		#endregion
	}  // CompareTwoFieldsValidatorAction
	#endregion

}  // GarlaNia.DES
