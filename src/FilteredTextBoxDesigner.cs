/*
 * Supplies design-time support for a text box that filters which characters may be typed. Its
 * action list extends the plain text box list: it first adds all the inherited entries and
 * headers, then a "Character" group of flags and an other-characters string that together describe
 * the allowed set, with Exclude turning that set into a list of forbidden characters instead. Each
 * wrapper property reads through a cast to FilteredTextBox and writes through SetPropertyValue.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Design;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace GarlaNia.DES
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class FilteredTextBoxDesigner : TextBoxDesigner
  {
    /// <summary>
    /// Inheriting from TextBoxDesignerActionList brings in its TextMode, MaxLength, CssClass and
    /// AutoPostBack entries and its cached fBaseTextBox.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class FilteredTextBoxDesignerActionList : TextBoxDesigner.TextBoxDesignerActionList
    {
      public FilteredTextBoxDesignerActionList(BaseDESDesigner pDesigner) : base(pDesigner)
      {
      }
      protected override void AddCategoryNames(DesignerActionItemCollection pItems)
      {
        base.AddCategoryNames(pItems);
        // The header's category name "Character" is the key that the entries below use to group
        // under the "Character set" caption.
        pItems.Add(new DesignerActionHeaderItem("Character set", "Character"));
      }
      protected override void AddPropertyItems(DesignerActionItemCollection pItems)
      {
        // Base entries are added first, so the character entries appear after the general text box
        // entries.
        base.AddPropertyItems(pItems);
        pItems.Add(new DesignerActionPropertyItem("LettersUppercase", "Uppercase Letters", "Character", "Determines if uppercase letters are allowed."));
        pItems.Add(new DesignerActionPropertyItem("LettersLowercase", "Lowercase Letters", "Character", "Determines if lowercase letters are allowed."));
        pItems.Add(new DesignerActionPropertyItem("Digits", "Digits", "Character", "Determines if digits are allowed."));
        pItems.Add(new DesignerActionPropertyItem("Space", "Space", "Character", "Determines if the space character is allowed."));
        pItems.Add(new DesignerActionPropertyItem("Punctuation", "Punctuation", "Character", "Determines if certain punctuation characters are allowed."));
        pItems.Add(new DesignerActionPropertyItem("Enter", "Enter", "Character", "Determines if the Enter character is allowed."));
        // A free-form string of extra characters that joins the set built from the flags above.
        pItems.Add(new DesignerActionPropertyItem("OtherCharacters", "Other characters", "Character", "Enter any characters that are allowed."));
        // Per its description, when true the set built from the entries above becomes the excluded
        // characters rather than the allowed ones.
        pItems.Add(new DesignerActionPropertyItem("Exclude", "Exclude the above characters", "Character", "Determines if the characters determined above are excluded."));
      }

      public bool LettersUppercase
      {
        get
        {
          return ((FilteredTextBox)fControl).LettersUppercase;
        }
        set
        {
          SetPropertyValue(fControl, "LettersUppercase", value);
        }
      }

      public bool LettersLowercase
      {
        get
        {
          return ((FilteredTextBox)fControl).LettersLowercase;
        }
        set
        {
          SetPropertyValue(fControl, "LettersLowercase", value);
        }
      }

      public bool Digits
      {
        get
        {
          return ((FilteredTextBox)fControl).Digits;
        }
        set
        {
          SetPropertyValue(fControl, "Digits", value);
        }
      }

      public bool Space
      {
        get
        {
          return ((FilteredTextBox)fControl).Space;
        }
        set
        {
          SetPropertyValue(fControl, "Space", value);
        }
      }

      public bool Punctuation
      {
        get
        {
          return ((FilteredTextBox)fControl).Punctuation;
        }
        set
        {
          SetPropertyValue(fControl, "Punctuation", value);
        }
      }

      public bool Enter
      {
        get
        {
          return ((FilteredTextBox)fControl).Enter;
        }
        set
        {
          SetPropertyValue(fControl, "Enter", value);
        }
      }

      public string OtherCharacters
      {
        get
        {
          return ((FilteredTextBox)fControl).OtherCharacters;
        }
        set
        {
          SetPropertyValue(fControl, "OtherCharacters", value);
        }
      }

      public bool Exclude
      {
        get
        {
          return ((FilteredTextBox)fControl).Exclude;
        }
        set
        {
          SetPropertyValue(fControl, "Exclude", value);
        }
      }
    }
    /// <summary>
    /// Returns true, as the other text box designers do.
    /// </summary>
    protected override bool InBothFrameworks()
    {
      return true;
    }
    public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
    {
      return new FilteredTextBoxDesignerActionList(pDesigner);
    }      
  }
}
