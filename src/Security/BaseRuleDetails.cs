/*
 * Builds the validator, SQL-injection and script-injection parts of a security report for one
 * input element. It looks up the element's rule by UniqueID in a rules collection that each
 * subclass picks through GetInputElementRules. The SQL and script evaluations start from no
 * rating, read the rule's data type, character filtering and injection detection settings, and
 * raise the rating step by step. Each step appends explanation lines to the detail lists shared
 * with the base class. A ProgrammerInfo, when present, can mark a low rating as revised or lift it
 * to its own higher rating.
 */
using System;

namespace GarlaNia.DES.Security
{
  /// <summary>
  ///  Holds information about an InputDataRule.
  /// </summary>
  public abstract class BaseRuleDetails : BaseFieldDetails
  {
    /// <summary>
    /// Subclasses return a collection taken from fPageSecurityCondition. The evaluation and heading
    /// methods call this only after checking that condition for null, while GetRule calls it
    /// without that check.
    /// </summary>
    public abstract InputElementRules GetInputElementRules();
    /// <summary>
    /// The returned name appears in headings, recommendations and the GetRule exception text.
    /// </summary>
    public abstract string GetInputElementRulesPropertyName();

    public BaseRuleDetails(SecurityAnalysisReport pOwner, string pUniqueID) : base (pOwner, pUniqueID)
    { }

    /// <summary>
    /// Given the UniqueID for this element, find the matching InputDataRule
    /// in the appropriate Rules collection.
    /// </summary>
    public virtual  BaseRule GetRule(string pName, ref int pPos)
    {
      InputElementRules rules = GetInputElementRules();
      for (int i = 0; i < rules.Count; i ++)
      {
        if ( string.Compare(((BaseRule)rules[i]).Name, UniqueID, true) == 0)
        {
          pPos = i;
            return (BaseRule)rules[i];
        }
      }

      throw new System.ArgumentException("Bug: The name " + pName + " was not found in " + GetInputElementRulesPropertyName() + ".");
    }

    protected override string GetValidatorHeading()
    {
      string ValidatorHeading;
      // Falls back to the plain heading when there is no page security condition or no rule for
      // UniqueID. Otherwise it names the rule's location: a rule at index 2 of CookieRules, under
      // a validator whose UniqueID is PSV, gives "Validator is from PSV.CookieRules[2]".
      if (fPageSecurityCondition == null)
      {
        ValidatorHeading = "Validator";
      } else
      {
        InputElementRules rules = GetInputElementRules();

        BaseRule rule = rules.FindName(UniqueID);
        if (rule == null)
        {
          ValidatorHeading = "Validator";
        } else
        {
          // The index is that of the rule object FindName returned, found by a second search
          // through the same collection.
          int pos = rules.IndexOf(rule);
          ValidatorHeading = "Validator is from " + fPageSecurityCondition.Owner.UniqueID + "." + GetInputElementRulesPropertyName() + "[" + pos + "]";
        }
      }
      return ValidatorHeading;
    }
    protected override void EvaluateValidators()
    {
      // Tracks whether a rule was found. Together with HasOtherProtections, it decides the
      // unprotected recommendation at the end.
      bool defined = false;
      if (fPageSecurityCondition != null)
      {
        InputElementRules rules = GetInputElementRules();

        BaseRule rule = rules.FindName(UniqueID);
        if (rule != null)
        {
          defined = true;

          // The first detail line lists the injection-detection settings. SQLDetectionLevel and
          // HTMLTagMode are listed only when DetectInjection is on.
          string value = "DetectInjection = " + SecurityAnalysisReport.ColoredBool(rule.DetectInjection);
          if (rule.DetectInjection)
          {
            value += "; SQLDetectionLevel = " + (rule.SQLDetectionLevel).ToString();
            value += "; HTMLTagMode = " + (rule.HTMLTagMode).ToString();
            // The tag list is printed only for the two modes that name exception tags.
            if (rule.HTMLTagMode == HTMLTagMode.IllegalExceptTags || rule.HTMLTagMode == HTMLTagMode.LegalExceptTags)
            {
              value += "; HTMLTags = " + rule.HTMLTags;
            }
          }
          fValidatorDetails.Details.Add(value);

          // The second detail line lists the data-type constraints. A data type without a case
          // below still gets a line holding only its name.
          value = "DataType = " + (rule.DataType).ToString();
          switch (rule.DataType)
          {
            case InputDataType.Date:
              // An empty TypeFormatting is reported as the yyyy-MM-dd pattern.
              value += "; DatePattern: " + (rule.TypeFormatting.Length > 0 ? rule.TypeFormatting : "yyyy-MM-dd");
              break;

            case InputDataType.Integer:    // fall through
            case InputDataType.Decimal:
              // Integer and Decimal share the numeric bounds text, and an empty Minimum or Maximum
              // is left out.
              if (rule.Minimum.Length > 0)
              {
                value += "; Minimum = " + rule.Minimum;
              }
              if (rule.Maximum.Length > 0)
              {
                value += "; Maximum = " + rule.Maximum;
              }
              break;

            case InputDataType.Enumerated:
              value += "; Values allowed: " + rule.TypeFormatting;
              break;

            case InputDataType.String:
              if (rule.TypeFormatting.Length > 0 )
              {
                value += "; Regular expression used: " + rule.TypeFormatting;
              }
              if (rule.CharacterSetFiltering )
              {
                // The permit flags and the extra permitted characters are turned into one
                // description by GetCharSetDescription.
                string lDescript = GetCharSetDescription( rule.PermitLettersUppercase,
                  rule.PermitLettersLowercase, rule.PermitDigits, rule.PermitSpace, rule.PermitEnter,
                  rule.PermitTheseCharacters );

                value += "; CharacterSet = " + lDescript;
              }
              // For strings, Minimum and Maximum are reported as text lengths rather than values.
              if (rule.Minimum.Length > 0)
              {
                value += "; Minimum Text Length = " + rule.Minimum;
              }
              if (rule.Maximum.Length > 0)
              {
                value += "; Maximum Text Length = " + rule.Maximum;
              }
              break;
          }
          fValidatorDetails.Details.Add(value);
        }
        // Checked whether or not a rule exists, so a disabled validator is flagged even for
        // elements that have rules.
        if (!fPageSecurityCondition.Enabled)
        {
          fValidatorDetails.Details.Add("<span style='color:red;'>WARNING: PageSecurityValidator.Enabled=false. It provides no protection.</span>");
          AddRecommendation("Enable the PageSecurityValidator.");
        }
      }
      if (!defined && !HasOtherProtections() )
      {
        // For example, with a validator whose UniqueID is PSV and no cookie rule, the text asks to
        // define an entry within PSV.CookieRules. Without a condition, the word
        // PageSecurityValidator takes its place.
        fRecommendations.Details.Add("<span style='color:red'>This element is unprotected. Define an entry for it within " +
          ( fPageSecurityCondition != null ? fPageSecurityCondition.Owner.UniqueID : "PageSecurityValidator") + "." + GetInputElementRulesPropertyName() + ".</span>");
      }
    }
    /// <summary>
    /// Subclasses return true when protection comes from outside the rules collection, which
    /// suppresses the unprotected recommendation.
    /// </summary>
    protected virtual bool HasOtherProtections()
    {
      return false;
    }

    protected override void EvaluateSQL()
    {
      // Reset on every call, so a repeated evaluation does not keep an earlier rating.
      fSQLRating = ReportRating.None;
      if (fPageSecurityCondition != null)
      {

        InputElementRules rules = GetInputElementRules();

        BaseRule rule = rules.FindName(UniqueID);
        // A disabled condition or a missing rule skips straight to the ProgrammerInfo override at
        // the end.
        if (rule != null && fPageSecurityCondition.Enabled)
        {
          // Look at the DataType:
          switch(rule.DataType)
          {
            case InputDataType.Integer:    // fall through
            case InputDataType.Decimal:    // fall through
            case InputDataType.Enumerated: // fall through
            case InputDataType.Date:       // fall through
              // Non-string types rate Excellent outright, which makes the method return before the
              // remaining checks.
              fSQLRating = ReportRating.Excellent;
              fSQLDetails.Details.Add("The DataType " + ((InputDataType) rule.DataType).ToString() + " is too restrictive for SQL injection to work.");
              break;

            case InputDataType.String:
              // A string rule rates Good only with character filtering on, SQL attack characters
              // not permitted, and no quote, minus or semicolon among the extra permitted
              // characters. For example, extra characters "_." qualify, but "-_" does not.
              if ( rule.CharacterSetFiltering && !rule.PermitSQLAttackChars &&
                 rule.PermitTheseCharacters.IndexOf("'") == -1 &&
                 rule.PermitTheseCharacters.IndexOf("-") == -1 &&
                 rule.PermitTheseCharacters.IndexOf(";") == -1
                 )
              {
                if (fSQLRating < ReportRating.Good) fSQLRating = ReportRating.Good;
                fSQLDetails.Details.Add("Does not allow any of these characters: single quote ('), minus (-), and semicolon (;)");
              }
              break;
          }

          // High detection rates Excellent whatever the data type.
          if ( rule.DetectInjection && rule.SQLDetectionLevel == SQLDetectionLevel.High)
          {
            fSQLRating = ReportRating.Excellent;
            fSQLDetails.Details.Add( "DetectInjection = true and SQLDetectionLevel = High" );
          }

          // Returning here also skips the ProgrammerInfo override at the end of the method.
          if (fSQLRating == ReportRating.Excellent) return;

          // MediumHigh detection and the anchored-regex check below both assign Good, so after an
          // earlier Good they only add detail lines.
          if ( rule.DetectInjection && rule.SQLDetectionLevel == SQLDetectionLevel.MediumHigh)
          {
            fSQLRating = ReportRating.Good;
            fSQLDetails.Details.Add( "DetectInjection = true and SQLDetectionLevel = MediumHigh" );
          }

          if ( rule.DataType == InputDataType.String &&
            rule.TypeFormatting.Length > 0 && RegexHasStartEnd(rule.TypeFormatting) )
          {
            fSQLRating = ReportRating.Good;
            fSQLDetails.Details.Add( "DataType=String uses a regular expression that looks through all characters of the input." );
          }

          // Below Good, DetectInjection alone gives Poor. SQLClean then marks the rating as
          // revised with the programmer's comment; without it, a recommendation is added.
          if (fSQLRating < ReportRating.Good)
          {
            if ( rule.DetectInjection )
            {
              fSQLRating = ReportRating.Poor;
              fSQLDetails.Details.Add( "DetectInjection=true. SQLDetectionLevel < MediumHigh");
            }

            if ( fProgrammerInfo != null && fProgrammerInfo.SQLClean == true)
            {
              fSQLDetails.RevisedRating = true;
              fSQLDetails.RevisedRatingComment = fProgrammerInfo.SQLCleanComment;
            }
            else
            {
              if (fSQLRating < ReportRating.Good) fRecommendations.Details.Add("If this element's data gets used or stored, confirm that SQL neutralization code is in effect on the data.");
            }
          }
        }
      }

      // The programmer's rating replaces the computed one only when it is greater, so it can raise
      // the rating but never lower it. It applies even when no condition or rule exists.
      if (fProgrammerInfo != null && fProgrammerInfo.SQLRating > fSQLRating )
      {
        fSQLRating = fProgrammerInfo.SQLRating;
        fSQLDetails.Details.Add("<span style='color:blue;'>Programmer defined a validation rule that raises the rating to " + fSQLRating + ".</span>");
      }
    }

    protected override void  EvaluateScript()
    {
      // Reset on every call, like the SQL rating.
      fScriptRating = ReportRating.None;
      if (fPageSecurityCondition != null)
      {

        InputElementRules rules = GetInputElementRules();

        BaseRule rule = rules.FindName(UniqueID);
        if (rule != null && fPageSecurityCondition.Enabled)
        {
          // Look at the DataType:
          switch(rule.DataType)
          {
            case InputDataType.Integer:    // fall through
            case InputDataType.Decimal:    // fall through
            case InputDataType.Enumerated: // fall through
            case InputDataType.Date:       // fall through
              fScriptRating = ReportRating.Excellent;
              fScriptDetails.Details.Add("The DataType " + ((InputDataType) rule.DataType).ToString() + " is too restrictive for Script injection to work.");
              break;

            case InputDataType.String:
              // Unlike the SQL check, which gives Good, this character-filter check gives
              // Excellent outright. It requires that none of <, >, period or semicolon be
              // permitted.
              if ( rule.CharacterSetFiltering && !rule.PermitScriptAttackChars &&
                 rule.PermitTheseCharacters.IndexOf("<") == -1 &&
                 rule.PermitTheseCharacters.IndexOf(">") == -1 &&
                 rule.PermitTheseCharacters.IndexOf(".") == -1 &&
                 rule.PermitTheseCharacters.IndexOf(";") == -1
                 )
              {
                fScriptRating = ReportRating.Excellent;
                fScriptDetails.Details.Add("Does not allow any of these characters: <, >, period (.) and semicolon (;).");
              }
              break;
          }


          // The tag flags start from the owner report's fields. ReviewRequiredTags receives them
          // by ref, and its return value replaces foundAll only when DetectInjection is on.
          bool hasScript = fOwner.fHasScriptTag;
          bool hasObject = fOwner.fHasObjectTag;
          bool hasEmbed = fOwner.fHasEmbedTag;
          bool hasApplet = fOwner.fHasAppletTag;
          bool foundAll = hasScript && hasObject && hasEmbed && hasApplet;

          if (rule.DetectInjection)
          {
            foundAll = ReviewRequiredTags( rule.HTMLTagMode, rule.HTMLTags,
               ref hasScript, ref hasObject, ref hasEmbed, ref hasApplet);

            if ( foundAll == true)
            {
              fScriptRating = ReportRating.Excellent;
              fScriptDetails.Details.Add("DetectInjection = true; these tags are never permitted: script, object, embed, applet");
            }
          }

          // Returning here also skips the ProgrammerInfo override at the end.
          if (fScriptRating == ReportRating.Excellent) return;

          if (rule.DetectInjection)
          {
            // hasScript is read after ReviewRequiredTags may have updated it. Blocking only the
            // script tag rates Good.
            if (hasScript )
            {
              fScriptRating = ReportRating.Good;
              fScriptDetails.Details.Add("DetectInjection = true; the script tag is never permitted. However, these tags may be: object, embed, applet");
            }
          }

          if (fScriptRating < ReportRating.Good)
          {
            // A weaker filter that excludes only < and > gives Poor. The DetectInjection check
            // below can also give Poor, and each adds its own line.
            if ( rule.DataType == InputDataType.String && rule.CharacterSetFiltering
               && !rule.PermitScriptAttackChars && rule.PermitTheseCharacters.IndexOf("<") == -1
               && rule.PermitTheseCharacters.IndexOf(">") == -1
            )
            {
              fScriptRating = ReportRating.Poor;
              fScriptDetails.Details.Add("Does not allow any of these characters: < and >.");
            }

            if (rule.DetectInjection )
            {
              fScriptRating = ReportRating.Poor;
              fScriptDetails.Details.Add("DetectInjection = true; It does not block the script tag.");
            }

            // ScriptClean marks a below-Good rating as revised instead of adding a recommendation,
            // as SQLClean does for SQL.
            if ( fProgrammerInfo != null && fProgrammerInfo.ScriptClean == true)
            {
              fScriptDetails.RevisedRating = true;
              fScriptDetails.RevisedRatingComment = fProgrammerInfo.ScriptCleanComment;
            }
            else
            {
              if (fScriptRating < ReportRating.Good) fRecommendations.Details.Add("If this element's data gets used or stored, confirm that script neutralization code is in effect on the data.");
            }
          }
        }
      }

      // Raises the computed rating, never lowers it, and runs also when no condition or rule
      // exists.
      if (fProgrammerInfo != null && fProgrammerInfo.ScriptRating > fScriptRating )
      {
        fScriptRating = fProgrammerInfo.ScriptRating;
        fScriptDetails.Details.Add("<span style='color:blue;'>Programmer defined a validator that raises the rating to " + fScriptRating + ".</span>");
      }
    }
    /// <summary>
    /// Rule-based elements add no recommendations at this stage.
    /// </summary>
    protected override void OtherRecommendations() {}

  }
}
