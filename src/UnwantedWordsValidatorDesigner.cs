/*
 * Provides design-time support for a validator that checks text against a list of unwanted
 * strings. Its action list adds entries to the Condition group of the base validator list: a
 * method entry that opens an editor for the Items property inside a
 * BeforePropertyChange/AfterPropertyChange bracket, plus three matching flags. The designer also
 * names its data field DataTextField and exposes a property of that name that forwards to
 * DataField.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Design;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace GarlaNia.DES
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class UnwantedWordsValidatorDesigner : BaseValidatorDesigner
  {

    [EditorBrowsable(EditorBrowsableState.Never)]
    public class UnwantedWordsValidatorDesignerActionList : BaseValidatorDesigner.BaseValidatorDesignerActionList
    {
      public UnwantedWordsValidatorDesignerActionList(BaseDESDesigner pDesigner) : base(pDesigner)
      {
      }

      /// <summary>
      /// Overrides only the condition entries; the other groups come from the base validator action
      /// list.
      /// </summary>
      protected override void AddConditionProperties(System.ComponentModel.Design.DesignerActionItemCollection pItems)
      {
        pItems.Add(new DesignerActionMethodItem(this, "EditItems", "Define the strings", "Condition", "Strings that will be compared against the textbox.", true));
        pItems.Add(new DesignerActionPropertyItem("WholeWord", "Whole word", "Condition", "Determines if the strings must match to a whole word."));
        pItems.Add(new DesignerActionPropertyItem("BrokenWords", "Broken words", "Condition", "Look for a word whose characters are broken up by non-letter characters."));
        pItems.Add(new DesignerActionPropertyItem("CaseInsensitive", "Case insensitive", "Condition", "Determines if the strings use a case insensitive match."));
      }

      /// <summary>
      /// The three flag properties cast fValidator, the validator held by the base list, rather
      /// than fControl.
      /// </summary>
      public bool WholeWord
      {
        get
        {
          return ((UnwantedWordsValidator)fValidator).WholeWord;
        }
        set
        {
          SetPropertyValue(fValidator, "WholeWord", value);
        }
      }

      public bool BrokenWords
      {
        get
        {
          return ((UnwantedWordsValidator)fValidator).BrokenWords;
        }
        set
        {
          SetPropertyValue(fValidator, "BrokenWords", value);
        }
      }

      public bool CaseInsensitive
      {
        get
        {
          return ((UnwantedWordsValidator)fValidator).CaseInsensitive;
        }
        set
        {
          SetPropertyValue(fValidator, "CaseInsensitive", value);
        }
      }

      public void EditItems()
      {
        // The editor runs, and AfterPropertyChange is called, only when BeforePropertyChange
        // returns true.
        if (BeforePropertyChange(fValidator))
        {
          RunUITypeEditor.EditValue(fDesigner, fValidator, "Items");
          AfterPropertyChange(fValidator);
        }
      }
    }
    /// <summary>
    /// The returned name matches the DataTextField property below, which forwards reads and writes
    /// to the base designer's DataField.
    /// </summary>
    protected override string GetDataFieldName()
    {
      return "DataTextField";
    }
    public string DataTextField
    {
      get
      {
        return DataField;
      }
      set
      {
        DataField = value;
      }
    }
    public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
    {
      return new UnwantedWordsValidatorDesignerActionList(pDesigner);
    }
  }
}
