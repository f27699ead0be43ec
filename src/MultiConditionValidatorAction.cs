using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarlaNia.DES {
	#region MultiConditionValidatorAction Class
	/// <summary>
	/// The ValidatorAction component that allows validation against MultiCondition
	/// </summary>
	public class MultiConditionValidatorAction: BaseMultiConditionValidatorAction {
		#region Constructors

		/// <summary>
		/// Default Constructor 
		/// </summary>
		public MultiConditionValidatorAction() : base() { }

		/// <summary>
		/// Constructor that is passed the Control that owns this
		/// </summary>
		/// <remarks>The Control must be in the Controls' collection 
		/// of the Page, or any other class that derives from
		/// <see cref="ValidationManager"/>.</remarks>
		public MultiConditionValidatorAction(Control pOwner) : base(pOwner) { }

		/// <summary>
		/// Constructor that is passed the Control that owns this, the Enabler, the ErrorFormatter and the error messages.
		/// </summary>
		public MultiConditionValidatorAction(Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage)
			: base(pOwner, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage) { }
		
		/// <summary>
		/// Constructor that is passed the Control that owns this, the Enabler, the ErrorFormatter, the error messages,
		/// their lookup IDs and the group.
		/// </summary>
		public MultiConditionValidatorAction(Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup)
			: base(pOwner, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup) { }

		#endregion

		#region Properties

		/// <summary>
		/// Returns false for every instance. The constructors pass no condition argument, and the
		/// condition comes from CreateCondition.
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
			// Builds a new MultiCondition on each call. The base is
			// BaseMultiConditionValidatorAction, not a one- or two-field action.
			return new MultiCondition(); 
		}  // CreateCondition
		#endregion
	}  // MultiConditionValidatorAction
	#endregion

}  // GarlaNia.DES
