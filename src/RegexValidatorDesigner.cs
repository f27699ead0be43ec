/*
 * Adds regular-expression settings to the Condition section of the designer action panel for a
 * RegexValidator, including a dropdown of named patterns from Globals.Config.RegExPatterns.
 * PredefinedRegexTypeConverter fills that dropdown with cCustom followed by each pattern key. The
 * action list keeps the chosen key in fPredefinedExpression. AddConditionProperties sets it to the
 * key whose pattern equals the current Expression, and the PredefinedExpression setter copies a
 * chosen key's pattern into Expression.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace GarlaNia.DES
{
  /// <summary>
  /// Provide an extension component for the designer of RegexValidator.
  /// 
  /// DevelopmentLife: RegexValidator.sdm
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)] // hides all the inherited properties
  public class RegexValidatorDesigner : BaseValidatorDesigner
  {
    /// <summary>
    /// Serves as the first dropdown entry and the default selection; choosing it leaves Expression
    /// untouched.
    /// </summary>
    const string cCustom = "  Custom";

    public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
    {
      return new RegexValidatorDesignerActionList(pDesigner);
    }

    /// <summary>
    /// Support DesignerActivities such as linking to Help, Version and support online. .NET 2.0 only.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class RegexValidatorDesignerActionList : BaseValidatorDesignerActionList
    {
      /// <summary>
      /// This state belongs to the action list, not the validator. It starts at cCustom and changes
      /// only in AddConditionProperties and the PredefinedExpression setter.
      /// </summary>
      private string fPredefinedExpression = cCustom;

      public RegexValidatorDesignerActionList(BaseDESDesigner pDesigner) :
          base(pDesigner) { }

      protected override void AddConditionProperties(DesignerActionItemCollection pItems)
      {
        pItems.Add(new DesignerActionPropertyItem("PredefinedExpression",
          "Pick a predefined expression", "Condition", "A selection here will assign the Expression property."));

        pItems.Add(new DesignerActionPropertyItem("Expression", "Enter a Regular Expression",
            "Condition", "Click the button for a regular expression editing tool."));
        pItems.Add(new DesignerActionPropertyItem("CaseInsensitive", "Case Insensitive",
              "Condition", "Determines if the expression is matched case insensitive or not."));
        pItems.Add(new DesignerActionPropertyItem("IgnoreBlankText", "Ignore blank text",
              "Condition", "Determines how the condition operates when the text is blank."));

        // After the items are added, the patterns are scanned so the dropdown reflects the current
        // Expression. For example, if key K maps to exactly the text in Expression,
        // fPredefinedExpression becomes K. The comparison is exact string equality, and the first
        // matching key wins. With no match, the field keeps its previous value.
        NameValueCollection lList = Globals.Config.RegExPatterns;
        string lValue;
        foreach (string lKey in lList.Keys)
        {
          // The NameValueCollection indexer joins several values stored under one key with commas,
          // so such a key matches only an Expression equal to that joined text.
          lValue = lList[lKey];
          if (lValue == ((RegexValidator)fValidator).Expression)
          {
            fPredefinedExpression = lKey;
            break;
          }
        }
      }

      [Editor(typeof(RegExpressionTypeEditor), typeof(UITypeEditor))]
      public string Expression
      {
        get {
          return ((RegexValidator)fValidator).Expression;
        }
        set {
          SetPropertyValue(fValidator, "Expression", value);
        }
      }
      public bool CaseInsensitive
      {
        get {
          return ((RegexValidator)fValidator).CaseInsensitive;
        }
        set {
          SetPropertyValue(fValidator, "CaseInsensitive", value);
        }
      }
      public bool IgnoreBlankText
      {
        get {
          return ((RegexValidator)fValidator).IgnoreBlankText;
        }
        set {
          SetPropertyValue(fValidator, "IgnoreBlankText", value);
        }
      }

      /// <summary>
      /// Provide a dropdownlist for the predefined expressions in Condition.xml
      /// </summary>
      [TypeConverter(typeof(PredefinedRegexTypeConverter))]
      public string PredefinedExpression
      {
        get {
          return fPredefinedExpression;
        }
        // Values come from the exclusive dropdown, so normally they are either cCustom or a
        // pattern key.
        set {
          if (value == cCustom)
          {
            // Don't do anything, leave the Expression value alone. The user or next
            // default regex value may be what the use wants.
            fPredefinedExpression = cCustom;
          }
          else
          {
            NameValueCollection lList = Globals.Config.RegExPatterns;
            foreach (string lKey in lList.Keys)
            {
              // A value that matches no key changes neither fPredefinedExpression nor Expression.
              if (lKey == value)
              {
                fPredefinedExpression = lKey;
                SetPropertyValue(fValidator, "Expression", lList[lKey]);
                break;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Pull in the predefined Regular Expressions and display them in a TypeConverter style dropdownlist
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class PredefinedRegexTypeConverter : DropDownListTypeConverter
    {

      public override void FillInList(ArrayList pList)
      {
        pList.Add(cCustom);
        NameValueCollection lList = Globals.Config.RegExPatterns;
        foreach (string lKey in lList.Keys)
          pList.Add(lKey);
      }
    }

  }
}
