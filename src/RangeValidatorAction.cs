using System;
using System.Collections.Specialized;  
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarlaNia.DES {
	#region RangeValidatorAction Class
	/// <summary>
	/// The ValidatorAction component for validating against the Range Condition.
	/// </summary>
	public class RangeValidatorAction: BaseOneFldValidatorAction {
		#region Constructors

		/// <summary>
		/// Default Constructor 
		/// </summary>
		public RangeValidatorAction() : base() { }

		/// <summary>
		/// Constructor that is passed the Control that owns this
		/// </summary>
		/// <remarks>The Control must be in the Controls' collection 
		/// of the Page, or any other class that derives from
		/// <see cref="ValidationManager"/>.</remarks>
		public RangeValidatorAction(Control pOwner) : base(pOwner) { }

		/// <summary>
		/// Constructor that is passed the Control that owns this, the Enabler, the ErrorFormatter and the error messages.
		/// </summary>
		public RangeValidatorAction(Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage)
			: base(pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage) { }
		
		/// <summary>
		/// Constructor that is passed the Control that owns this, the Condition, the Enabler, the ErrorFormatter, the error messages,
		/// their lookup IDs and the group.
		/// </summary>
		public RangeValidatorAction(Control pOwner, BaseCondition pCondition, 
					BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup)
			: base(pOwner, pCondition, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup) { }
		#endregion

		#region Properties

		/// <summary>
		/// Returns false for every instance. The five-argument constructor passes null as the
		/// condition, while the nine-argument constructor passes pCondition to the base.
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
			return new RangeCondition(); 
		}  // CreateCondition

		/// <summary>
		/// Base tokens are replaced first, then {MINIMUM} and {MAXIMUM}. An empty Minimum or
		/// Maximum replaces its token with "" without calling Internationalize. For example,
		/// Minimum "" in "at least {MINIMUM}" gives "at least ".
		/// </summary>
		public override string ReplaceMessageTokens(string pMsg, bool pApplyAllTokens, MessageType pMessageType) {
			pMsg= base.ReplaceMessageTokens(pMsg, pApplyAllTokens, pMessageType);
			// The cast throws InvalidCastException if Condition is not a RangeCondition.
			RangeCondition lCondition = (RangeCondition) Condition; 
			pMsg= ReplaceMessageToken(pMsg, "{MINIMUM}", lCondition.Minimum.Length>0 ? (lCondition.DESTypeConverter.Internationalize(lCondition.Minimum)) :"", TokenType.Property, pMessageType);
			pMsg= ReplaceMessageToken(pMsg, "{MAXIMUM}", lCondition.Maximum.Length>0 ? (lCondition.DESTypeConverter.Internationalize(lCondition.Maximum)) :"", TokenType.Property, pMessageType);
			return pMsg; 
		} // ReplaceMessageTokens

		/// <summary>
		/// Keep this list in step with the tokens replaced in ReplaceMessageTokens. It describes
		/// which tokens a message may use.
		/// </summary>
		public override void DescribeTokens(NameValueCollection pTokens) {
			base.DescribeTokens(pTokens);
			pTokens.Add("{MINIMUM}", "The value of the Minimum property.");
			pTokens.Add("{MAXIMUM}", "The value of the Maximum property.");
		} // DescribeTokens
		#endregion
	}  // RangeValidatorAction
	#endregion

}  // GarlaNia.DES
