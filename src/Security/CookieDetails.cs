/*
 * Applies the rule-based analysis to cookies: rules come from the condition's CookieRules, the
 * reported property name is CookieRules, and the input area is Cookie.
 */
namespace GarlaNia.DES.Security
{
  /// <summary>
  ///  Holds information about a Cookie and its CookieDataRule.
  /// </summary>
  public class CookieDetails : BaseRuleDetails
  {
    public CookieDetails(SecurityAnalysisReport pOwner, string pUniqueID) : base (pOwner, pUniqueID)
    { }

    public override InputElementRules GetInputElementRules()
    {
      return fPageSecurityCondition.CookieRules;
    }
    public override string GetInputElementRulesPropertyName()
    {
      return "CookieRules";
    }
    public override InputArea GetInputArea()
    {
      return InputArea.Cookie;
    }

  }
}
