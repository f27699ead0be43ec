/*
 * Applies the rule-based analysis to query string values: rules come from the condition's
 * QueryStringRules, the reported property name is QueryStringRules, and the input area is
 * QueryString.
 */
using System;

namespace GarlaNia.DES.Security
{
  /// <summary>
  ///  Holds information about a Query String value and its QueryStringDataRule.
  /// </summary>
  public class QueryStringDetails : BaseRuleDetails
  {
    public QueryStringDetails(SecurityAnalysisReport pOwner, string pUniqueID) : base (pOwner, pUniqueID)
    { }
    public override InputElementRules GetInputElementRules()
    {
      return fPageSecurityCondition.QueryStringRules;
    }

    public override string GetInputElementRulesPropertyName()
    {
      return "QueryStringRules";
    }
    public override InputArea GetInputArea()
    {
      return InputArea.QueryString;
    }
  }
}
