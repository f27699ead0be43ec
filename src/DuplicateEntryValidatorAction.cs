/*
 * Runs duplicate-entry validation through a DuplicateEntryCondition that the action builds itself,
 * then fills error messages from what that condition recorded. Every constructor hands the base a
 * null condition, and CreateCondition supplies the DuplicateEntryCondition instead, which goes
 * with CanSetCondition returning false. ReplaceMessageTokens and DescribeTokens together define
 * and document three extra message tokens.
 */
namespace GarlaNia.DES {
using System.Collections.Specialized;
using System.Web.UI;

/// <summary>Provides validation for a DuplicateEntryCondition. It uses the 
/// parameterless constructor and adds a new DuplicateEntryCondition instance to
/// its Condition property. It is backwards compatible.  Assign 
/// DuplicateEntryCondition exactly as you always did!</summary> 
public class DuplicateEntryValidatorAction : BaseValidatorAction {

  /// <summary>Constructor</summary>
  public DuplicateEntryValidatorAction():base() {}

  /// <commentfrom cref="BaseValidatorAction.ctor2" />
  public DuplicateEntryValidatorAction(System.Web.UI.Control pOwner):base(pOwner) {}
  /// <commentfrom cref="BaseValidatorAction.ctor3" />
  public DuplicateEntryValidatorAction(System.Web.UI.Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage) : base(pOwner, (BaseCondition) null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage) {}
  /// <commentfrom cref="BaseValidatorAction.ctor4" />
  public DuplicateEntryValidatorAction(System.Web.UI.Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup) : base(pOwner, (BaseCondition) null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup) {}
 
 public override bool CanSetCondition { get { return false; } }

 protected override bool UsesReportErrorsAfter { get { return true; } }

 /// <summary>
 /// The casts in ReplaceMessageTokens rely on Condition being of this DuplicateEntryCondition type.
 /// </summary>
 protected override BaseCondition CreateCondition() { return new DuplicateEntryCondition(); }


  public override string TokenReplacementFunctionName {
    get { return "DES_DupEntryReplToken"; }
  }


  /// <commentfrom cref="BaseAction.ReplaceMessageTokens" />
  public override string ReplaceMessageTokens(string pMsg, bool pApplyAllTokens, MessageType pMessageType) {
     pMsg = base.ReplaceMessageTokens(pMsg, pApplyAllTokens, pMessageType);

     if (pApplyAllTokens) {
        // These values come from the last EvaluateCondition call, which clears all three to empty
        // first and sets them only when a duplicate is found; MatchTextValue stays empty in
        // SelectedIndex mode, so {TEXTVALUE} becomes empty there.
        pMsg = ReplaceMessageToken(pMsg, "{TEXTVALUE}", ((DuplicateEntryCondition) Condition).MatchTextValue,  TokenType.Runtime, pMessageType);
        pMsg = ReplaceMessageToken(pMsg, "{LABEL1}", ((DuplicateEntryCondition) Condition).MatchLabel1, TokenType.Label, pMessageType);
        pMsg = ReplaceMessageToken(pMsg, "{LABEL2}", ((DuplicateEntryCondition) Condition).MatchLabel2, TokenType.Label, pMessageType);
     } else {
        // Without all tokens applied, each token is passed as its own replacement, so the text
        // keeps {TEXTVALUE}, {LABEL1} and {LABEL2} while ReplaceMessageToken still receives each
        // token's TokenType.
        pMsg = ReplaceMessageToken(pMsg, "{TEXTVALUE}", "{TEXTVALUE}", TokenType.Runtime, pMessageType);
        pMsg = ReplaceMessageToken(pMsg, "{LABEL1}", "{LABEL1}", TokenType.Label, pMessageType);
        pMsg = ReplaceMessageToken(pMsg, "{LABEL2}", "{LABEL2}", TokenType.Label, pMessageType);
     }
     return pMsg;
  }


 /// <summary>
 /// These entries are added after the base's own, so the inherited tokens come first in the
 /// collection.
 /// </summary>
 public override void DescribeTokens(NameValueCollection pTokens) {
  base.DescribeTokens(pTokens);
  pTokens.Add ("{TEXTVALUE}", "The current textual value found in matching controls.");
  pTokens.Add ("{LABEL1}", "The label of the first matching control.");
  pTokens.Add ("{LABEL2}", "The label of the second matching control.");
 }

} // Class DuplicateEntryValidatorAction

}
