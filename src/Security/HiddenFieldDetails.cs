/*
 * Analyzes hidden fields with the rules in HiddenFieldRules and adds page-wide injection detection
 * on top. When an enabled condition has DetectSQLInjection or DetectScriptInjection and no rule
 * exists for the field, the base result is replaced by a rating taken from the condition itself.
 * The same page-wide detection counts as protection, so a field without a rule is not reported as
 * unprotected.
 */
using System;
using System.Web.UI;

namespace GarlaNia.DES.Security
{
  /// <summary>
  ///  Holds information about a HiddenField and its HiddenFieldDataRule.
  /// </summary>
  public class HiddenFieldDetails : BaseRuleDetails
  {
    public HiddenFieldDetails(SecurityAnalysisReport pOwner, string pUniqueID) : base (pOwner, pUniqueID)
    { }
    public override InputElementRules GetInputElementRules()
    {
      return fPageSecurityCondition.HiddenFieldRules;
    }

    public override string GetInputElementRulesPropertyName()
    {
      return "HiddenFieldRules";
    }
    public override InputArea GetInputArea()
    {
      return InputArea.Hidden;
    }

    protected override void EvaluateSQL()
    {
      // The base evaluation runs first. When no rule exists, page-wide SQL detection then sets
      // Excellent, replacing whatever the base produced, including a ProgrammerInfo rating.
      base.EvaluateSQL();

      if (fPageSecurityCondition != null)
      {
        if ( fPageSecurityCondition.DetectSQLInjection && fPageSecurityCondition.Enabled)
        {
          BaseRule rule = GetInputElementRules().FindName(UniqueID);
          if (rule == null)
          {
            fSQLRating = ReportRating.Excellent;
            fSQLDetails.Details.Add(GetValidatorName(fPageSecurityCondition) + ".DetectSQLInjection=true. (Always uses SQLDetectionLevel=High.)");
          }
        }
      }
    }
    protected override void EvaluateScript()
    {
      base.EvaluateScript();
      if (fPageSecurityCondition != null)
      {
        if ( fPageSecurityCondition.DetectScriptInjection && fPageSecurityCondition.Enabled)
        {
          BaseRule rule = GetInputElementRules().FindName(UniqueID);
          if (rule == null)
          {
            bool hasScript = fOwner.fHasScriptTag;
            bool hasObject = fOwner.fHasObjectTag;
            bool hasEmbed = fOwner.fHasEmbedTag;
            bool hasApplet = fOwner.fHasAppletTag;
            bool foundAll = hasScript && hasObject && hasEmbed && hasApplet;

              // Uses the condition's own tag mode and tag list, since there is no rule to supply
              // them.
              foundAll = ReviewRequiredTags( fPageSecurityCondition.HTMLTagMode, fPageSecurityCondition.HTMLTags,
                 ref hasScript, ref hasObject, ref hasEmbed, ref hasApplet);

            if ( foundAll == true)
            {
              fScriptRating = ReportRating.Excellent;
              fScriptDetails.Details.Add(GetValidatorName(fPageSecurityCondition) + ".DetectScriptInjection=true");
            }
            else
            {
              // Without the full tag set, blocking the script tag alone gives Good. Otherwise the
              // base rating is left unchanged.
              if (hasScript )
              {
                fScriptRating = ReportRating.Good;
                fScriptDetails.Details.Add(GetValidatorName(fPageSecurityCondition) + ".DetectScriptInjection=true");
                fScriptDetails.Details.Add("It blocks the &lt;script&gt; tag but not one or more of this list: embed, object, applet.");
              }
            }
          }
        }
      }
    }

    protected virtual string GetValidatorName(BaseCondition pCondition)
    {
      // Because the UniqueID is (the PageSecurityValidator UniqueID).Condition.(the protection rules property name)
      // Return only the PageSecurityValidator portion.
      return pCondition.GetName().Replace(".Condition.", ".").TrimEnd('.');
    }
    protected override bool HasOtherProtections()
    {
      // True only for an existing, enabled condition with at least one page-wide detection
      // switched on.
      return (fPageSecurityCondition != null) &&
        fPageSecurityCondition.Enabled &&
        (fPageSecurityCondition.DetectScriptInjection || fPageSecurityCondition.DetectSQLInjection);
    }
  }
}
