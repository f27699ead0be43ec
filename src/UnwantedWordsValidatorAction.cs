/*
 * Defines two validator actions for regular-expression checks. RegexValidatorAction creates a
 * RegexCondition as its condition. UnwantedWordsValidatorAction derives from it, creates an
 * UnwantedWordsCondition instead, registers the Validation3 script and handles an {UNWANTED}
 * message token. When all tokens are applied, the token becomes the condition's MatchTextValue,
 * which is the word found by the last EvaluateCondition.
 */
namespace GarlaNia.DES {
		using System.Drawing.Design;
		using System.Web.UI;
		using System.Web.UI.WebControls;
		using System.Collections.Specialized;

	public class RegexValidatorAction : BaseOneFldValidatorAction {

		public RegexValidatorAction() : base() {}
	  public RegexValidatorAction (Control pOwner) : base(pOwner) {}

		public RegexValidatorAction(Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage,
		  string pSummaryErrorMessage) :
		  base(pOwner, null, pEnabler, pErrorFormatter, pErrorMessage,
		  pSummaryErrorMessage) {
		}

		public RegexValidatorAction(Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage,
		  string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
		  string pGroup) :

		  base(pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, 
		  pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup) {
		}

		/// <summary>
		/// Both actions report false here and create their own condition in CreateCondition.
		/// </summary>
		public override bool CanSetCondition { get { return false; } }
		protected override BaseCondition CreateCondition() {
			return new RegexCondition();
		}

	}
		public class UnwantedWordsValidatorAction : RegexValidatorAction {

			public UnwantedWordsValidatorAction() : base() {}
		  public UnwantedWordsValidatorAction (Control pOwner) : base(pOwner) {}

		  public UnwantedWordsValidatorAction(Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage,
			  string pSummaryErrorMessage) :
			  base(pOwner, pEnabler, pErrorFormatter, pErrorMessage,
			  pSummaryErrorMessage) {
			  }

		  public UnwantedWordsValidatorAction(Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage,
			  string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
			  string pGroup) :

			  base(pOwner, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup) {
			}

			  public override bool CanSetCondition { get { return false; } }
			/// <summary>
			/// Names the client-side function used for token replacement, which goes with the
			/// {UNWANTED} token handled below.
			/// </summary>
			public override string TokenReplacementFunctionName {
			  get { return "DES_BadWordsReplToken"; }
			}

		  protected override BaseCondition CreateCondition() {
			  return new UnwantedWordsCondition();
		  }

			public override void DefineJavaScript(DESPage pPage) {
				base.DefineJavaScript(pPage);
				pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Validation3);
			}

			public override string ReplaceMessageTokens(string pMsg, bool pApplyAllTokens, MessageType pMessageType) {
				pMsg = base.ReplaceMessageTokens(pMsg, pApplyAllTokens, pMessageType);
				if (pApplyAllTokens) {
					// The cast requires Condition to be an UnwantedWordsCondition, as
					// CreateCondition makes it. The token is empty if the last evaluation found no
					// word.
					pMsg = ReplaceMessageToken(pMsg, "{UNWANTED}", ((UnwantedWordsCondition)Condition).MatchTextValue, TokenType.Runtime, pMessageType);
				} else {
					// When not all tokens are applied, the placeholder is written back as itself,
					// so the message still contains {UNWANTED}.
					pMsg = ReplaceMessageToken(pMsg, "{UNWANTED}", "{UNWANTED}", TokenType.Runtime, pMessageType);
				}
			  return pMsg;
			}

			public override void DescribeTokens(NameValueCollection pTokens) {
				base.DescribeTokens(pTokens);
				// Adds the token's name and description after the tokens from the base.
				pTokens.Add("{UNWANTED}", "The unwanted text that was entered.");
			}

		   }
}
