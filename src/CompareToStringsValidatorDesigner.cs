/*
 * Designs a validator that compares a textbox against a list of strings. The data-field name given
 * to the base designer is "DataTextField", exposed as a property that forwards to the base
 * DataField. Its action list adds three Condition rows. One is a method row that opens the editor
 * for the Items collection, and the other two are property rows for the match rule and case
 * sensitivity.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Drawing.Design;

using System.Windows.Forms;
using System.Windows.Forms.Design;

using System.ComponentModel.Design;
using System.Data.Design;

namespace GarlaNia.DES
{
  /// <summary>
  /// Class:       CompareToStringsValidatorDesigner
  /// </summary>
  [ EditorBrowsable(EditorBrowsableState.Never) ]
  public class CompareToStringsValidatorDesigner : BaseValidatorDesigner
  {
    /// <summary>
    /// The returned name matches the DataTextField property declared below.
    /// </summary>
    protected override string GetDataFieldName()
    {
      return "DataTextField";
    }

    public String DataTextField
    {
        get { return DataField; }
        set { DataField = value; }
    }

    public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
    {
        return new CompareToStringsValidatorDesignerActionList(pDesigner);
    }

    [ EditorBrowsable(EditorBrowsableState.Never) ]
    public class CompareToStringsValidatorDesignerActionList : BaseValidatorDesigner.BaseValidatorDesignerActionList
    {
      public CompareToStringsValidatorDesignerActionList(BaseDESDesigner pDesigner) : base(pDesigner)
      {
      }

      protected override void AddConditionProperties(DesignerActionItemCollection pItems)
      {
        // The final true makes EditItems also appear as a designer verb; the string "EditItems"
        // must match the public method name.
        pItems.Add(new DesignerActionMethodItem(this, "EditItems", "Define the strings", "Condition",
                     "Strings that will be compared against the textbox.", true));

        pItems.Add(new DesignerActionPropertyItem("MatchTextRule", "How the strings are compared", 
                     "Condition", "(Propertyname: MatchTextRule) Determines how the strings are compared to the text in the textbox."));        

        pItems.Add(new DesignerActionPropertyItem("CaseInsensitive", "Case insensitive",
                     "Condition", "Determines if the strings use a case insensitive match."));        
      }

      public MatchTextRule MatchTextRule
      {
        get { return ((CompareToStringsValidator)fValidator).MatchTextRule; }
        set { SetPropertyValue(fValidator, "MatchTextRule", value); }
      }

      public bool CaseInsensitive
      {
        get { return ((CompareToStringsValidator)fValidator).CaseInsensitive; }
        set { SetPropertyValue(fValidator, "CaseInsensitive", value); }
      }

      /// <summary>
      /// The editor opens only when BeforePropertyChange returns true, and AfterPropertyChange is
      /// called only in that case, keeping the two calls paired.
      /// </summary>
      public void EditItems()
      {
        if (BeforePropertyChange(fValidator))
        {
          RunUITypeEditor.EditValue(fDesigner, fValidator, "Items");
          AfterPropertyChange(fValidator);
        }
      }

    }  // CompareToStringsValidatorDesignerActionList
  }  // CompareToStringsValidatorDesigner
}
