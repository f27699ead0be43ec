/*
 * Defines the base text box designer and the plain text box designer that builds on it. The base
 * designer sets the license ID and hides the submit, hint and change-monitor properties when the
 * InteractivePages check fails. The plain designer's action list shows different entries depending
 * on the control's current TextMode and AutoPostBack state. It presents the two boolean properties
 * AutoPostBackValidates and CausesValidation as one three-way choice that reads and writes both of
 * them.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;

namespace GarlaNia.DES
{
  /// <summary>
  /// Common base for the text box designers; BaseNumberTextBoxDesigner and TextBoxDesigner derive
  /// from it.
  /// </summary>
  [System.Web.UI.Design.SupportsPreviewControl(true)]
  public class BaseTextBoxDesigner : BaseDESDesigner
  {
    public override int GetProductLicenseID(Control pControl)
    {
      return 3;
    }

    protected override void DesignTimePropertiesToHide(ArrayList pProperties)
    {
      base.DesignTimePropertiesToHide(pProperties);
      if (! ProductLicensing.InteractivePagesFound)
      {
        // Exclude this property if the InteractivePages team is NOT licensed.
        pProperties.Add("EnterSubmitsControlID");
        // Remove the Hint properties
        pProperties.Add("Hint");
        pProperties.Add("HintLookupID");
        pProperties.Add("HintHelp");
        pProperties.Add("HintHelpLookupID");
        pProperties.Add("SharedHintFormatterName");
        pProperties.Add("LocalHintFormatter");
        pProperties.Add("ChangeMonitorGroups");
      }
    }

    /// <summary>
    /// Adds nothing beyond the base filtering.
    /// </summary>
    protected override void PreFilterProperties(IDictionary pProperties)
    {
      base.PreFilterProperties(pProperties);
     
    }
  }

  public class TextBoxDesigner : BaseTextBoxDesigner
  {
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class TextBoxDesignerActionList : DESDesignerActionList
    {
      /// <summary>
      /// Cached once in the constructor from the designer's component, so every property below
      /// works on the same control instance.
      /// </summary>
      protected BaseTextBox fBaseTextBox;
      public TextBoxDesignerActionList(BaseDESDesigner pDesigner) : base(pDesigner)
      {
        fBaseTextBox = (BaseTextBox)pDesigner.Component;
      }

      protected override void AddCategoryNames(DesignerActionItemCollection pItems)
      {
        base.AddCategoryNames(pItems);
        pItems.Add(new DesignerActionHeaderItem("AutoPostBack", "AutoPostBack"));
      }
      protected override void AddPropertyItems(DesignerActionItemCollection pItems)
      {
        pItems.Add(new DesignerActionPropertyItem("TextMode", "TextMode", "Editing", "Determines if the textbox is single-line, multiline, or for password entry."));
        // MaxLength is offered only when the box is not multiline.
        if (((BaseTextBox)fControl).TextMode != TextBoxMode.MultiLine)
          pItems.Add(new DesignerActionPropertyItem("MaxLength", "MaxLength", "Editing", "The maximum number of characters allowed in the textbox"));
        pItems.Add(new DesignerActionPropertyItem("CssClass", "Style sheet class name", "Appearance", "(Propertyname:CssClass) The style sheet class name that defines the appearance."));
        pItems.Add(new DesignerActionPropertyItem("AutoPostBack", "AutoPostBack", "AutoPostBack", "Automatically post back to the server after the text is modified."));
        // Entries appear progressively: AutoPostBackValidates only once AutoPostBack is on, and
        // ValidationGroup only once the three-way choice is ValidationGroup.
        if (fBaseTextBox.AutoPostBack)
        {
          pItems.Add(new DesignerActionPropertyItem("AutoPostBackValidates", "AutoPostBack Validates", "AutoPostBack", "Fire validators and prevent postback if any are invalid. Control fires validators attached to the textbox. ValidationGroup fires all associated with the ValidationGroup property."));
          if (this.AutoPostBackValidates == GarlaNia.DES.AutoPostBackValidates.ValidationGroup)
            pItems.Add(new DesignerActionPropertyItem("ValidationGroup", "ValidationGroup", "AutoPostBack", "AutoPostBack fires all validators in the Validation Group. If all are valid, it will post back to the server."));
        }
      }

      public TextBoxMode TextMode
      {
        get
        {
          return fBaseTextBox.TextMode;
        }
        set
        {
          SetPropertyValue(fBaseTextBox, "TextMode", value);
        }
      }

      public int MaxLength
      {
        get
        {
          return fBaseTextBox.MaxLength;
        }
        set
        {
          SetPropertyValue(fBaseTextBox, "MaxLength", value);
        }
      }

      public string CssClass
      {
        get
        {
          return fBaseTextBox.CssClass;
        }
        set
        {
          SetPropertyValue(fBaseTextBox, "CssClass", value);
        }
      }

      public bool AutoPostBack
      {
        get
        {
          return fBaseTextBox.AutoPostBack;
        }
        set
        {
          SetPropertyValue(fBaseTextBox, "AutoPostBack", value);
        }
      }

      /// <summary>
      /// Maps two booleans to three states: AutoPostBackValidates false gives No whatever
      /// CausesValidation is; true with CausesValidation true gives ValidationGroup; true with
      /// CausesValidation false gives Control.
      /// </summary>
      public AutoPostBackValidates AutoPostBackValidates
      {
        get
        {
          if (fBaseTextBox.AutoPostBackValidates)
          {
            if (fBaseTextBox.CausesValidation)
              return AutoPostBackValidates.ValidationGroup;
            else
              return AutoPostBackValidates.Control;
          }
          else
            return AutoPostBackValidates.No;
        }
        set
        {
          // No writes only AutoPostBackValidates = false and leaves CausesValidation as it was,
          // which the getter ignores in that state. The other two cases write both properties as
          // separate changes.
          AutoPostBackValidates lValue = value;
          switch (lValue)
          {
            case AutoPostBackValidates.No:
              SetPropertyValue(fBaseTextBox, "AutoPostBackValidates", false);
              break;
            case AutoPostBackValidates.Control:
              SetPropertyValue(fBaseTextBox, "AutoPostBackValidates", true);
              SetPropertyValue(fBaseTextBox, "CausesValidation", false);
              break;
            case AutoPostBackValidates.ValidationGroup:
              SetPropertyValue(fBaseTextBox, "AutoPostBackValidates", true);
              SetPropertyValue(fBaseTextBox, "CausesValidation", true);
              break;
            default:
              break;
          }
        }
      }

      public string ValidationGroup
      {
        get
        {
          return fBaseTextBox.ValidationGroup;
        }
        set
        {
          SetPropertyValue(fBaseTextBox, "ValidationGroup", value);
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
      return new TextBoxDesignerActionList(pDesigner);
    }
  }
}
