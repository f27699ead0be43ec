using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarlaNia.DES {
	#region CompareToValueValidatorAction Class
	/// <summary>
	/// The ValidatorAction component for validating different aspects of a field against a value that
	/// is statically defined at design time.
	/// </summary>
	public class CompareToValueValidatorAction: BaseOneFldValidatorAction {
		#region Constructors

		/// <summary>
		/// Default Constructor 
		/// </summary>
		public CompareToValueValidatorAction() : base() { }

		/// <summary>
		/// Constructor that is passed the Control that owns this
		/// </summary>
		/// <remarks>The Control must be in the Controls' collection 
		/// of the Page, or any other class that derives from
		/// <see cref="ValidationManager"/>.</remarks>
		public CompareToValueValidatorAction(Control pOwner) : base(pOwner) { }

		/// <summary>
		/// Constructor that is passed the Control that owns this, the Enabler, the ErrorFormatter and the error messages.
		/// </summary>
		public CompareToValueValidatorAction(Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage)
			: base(pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage) { }
		
		/// <summary>
		/// Constructor that is passed the Control that owns this, the Enabler, the ErrorFormatter, the error messages,
		/// their lookup IDs and the group.
		/// </summary>
		public CompareToValueValidatorAction(Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup)
			: base(pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup) { }
		#endregion

		#region Properties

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
			return new CompareToValueCondition(); 
		}  // CreateCondition
		/// <summary>
		/// Base tokens are replaced before {VALUETOCOMPARE}. The cast throws InvalidCastException
		/// if Condition is not a CompareToValueCondition.
		/// </summary>
		public override string ReplaceMessageTokens(string pMsg, bool pApplyAllTokens, MessageType pMessageType) {
			pMsg= base.ReplaceMessageTokens(pMsg, pApplyAllTokens, pMessageType);
			CompareToValueCondition lCondition = (CompareToValueCondition) Condition; 
			// Unlike Range's {MINIMUM}, ValueToCompare goes to Internationalize without an
			// empty-length check first. Whatever Internationalize returns for it becomes the token
			// text.
			pMsg= ReplaceMessageToken(pMsg, "{VALUETOCOMPARE}", lCondition.DESTypeConverter.Internationalize(lCondition.ValueToCompare), TokenType.Property, pMessageType);
			return pMsg; 
		} // ReplaceMessageTokens
		
		/// <summary>
		/// Keep this list in step with the tokens replaced in ReplaceMessageTokens. The base list
		/// comes first, then {VALUETOCOMPARE}.
		/// </summary>
		public override void DescribeTokens(NameValueCollection pTokens) {
			base.DescribeTokens(pTokens);
			pTokens.Add("{VALUETOCOMPARE}", "The value of the ValueToCompare property.");
		} // DescribeTokens
		#endregion
	}  // CompareToValueValidatorAction
	#endregion

}  // GarlaNia.DES
