/*
 * Provides design-time support for a control that gathers several validators' error messages into
 * one display. The action list exposes the error formatter, display mode and list style, plus
 * method entries that open UI type editors for the Validators and ErrorFormatter properties; each
 * editor call is bracketed by BeforePropertyChange and AfterPropertyChange. Display is read from
 * and written to the control's current ErrorFormatter rather than to the control itself, so
 * swapping formatters has to carry Display across. GetControlHtml renders the preview after
 * temporarily replacing the RequiredFieldMarker child's text with its prepared text, then restores
 * it.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI.Design;

namespace GarlaNia.DES
{
  [SupportsPreviewControl(true), EditorBrowsable(EditorBrowsableState.Never)]
  public class CombinedErrorMessagesDesigner : BaseDESDesigner
  {
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class CombinedErrorMessagesDesignerActionList : DESDesignerActionList
    {
      protected string fErrorFormatterNames = "";

      public CombinedErrorMessagesDesignerActionList(BaseDESDesigner pDesigner) : base(pDesigner)
      {
      }

      protected override void AddCategoryNames(DesignerActionItemCollection pItems)
      {
        // Two headers are added without calling the base, so this list defines its categories
        // itself.
        pItems.Add(new DesignerActionHeaderItem("Validators"));
        pItems.Add(new DesignerActionHeaderItem("Appearance"));
      }

      protected override void AddPropertyItems(DesignerActionItemCollection pItems)
      {
        // The formatter dropdown is offered only when configuration defines at least one error
        // formatter; the editor method entry below is added either way.
        if (Globals.Config.ErrorFormatters.Count > 0)
          pItems.Add(new DesignerActionPropertyItem("ErrorFormatterNames", "Error Formatter", "Appearance", "Determines the formatting the error message, such as textual or image with a popup message."));

        pItems.Add(new DesignerActionPropertyItem("Display", "Display", "Appearance", "Determines if the ErrorMessage is shown and when shown, if it preallocates space on the page or not."));
        pItems.Add(new DesignerActionMethodItem(this, "SetErrorFormatter", "ErrorFormatter Editor", "Appearance", "There are many properties associated with the ErrorFormatter to further customize its appearance.", true));
        pItems.Add(new DesignerActionPropertyItem("ListStyle", "Show error messages as a list", "Appearance", "(Propertyname: ListStyle) Determines how to format multiple error messages. When true, a list style is used. When false, a paragraph style is used."));
        pItems.Add(new DesignerActionPropertyItem("ShowRequiredFieldMarker", "Show the RequiredFieldMarker", "Appearance", "Adds a RequiredFieldMarker control to the left of the error message."));
      }
      /// <summary>
      /// The type converter supplies the dropdown of known formatter names for this string
      /// property.
      /// </summary>
      [TypeConverter(typeof(BaseValidatorDesigner.ErrorFormatterTypeConverter))]
      public string ErrorFormatterNames
      {
        get
        {
          return ((CombinedErrorMessages)fControl).ErrorFormatter.Name;
        }
        set
        {
          // Setting a name installs a clone of the configured formatter, so the control owns its
          // own copy. If the name is unknown, a message box is shown and the control is left
          // unchanged.
          BaseErrorFormatter lNew = Globals.Config.ErrorFormatters.Find(value);
          if (lNew != null)
          {
            // Choosing the name that is already in use does nothing, which keeps any customised
            // settings on the current formatter.
            if (lNew.Name != ((CombinedErrorMessages)fControl).ErrorFormatter.Name)
            {
              // Display lives on the formatter, so it is captured before the swap and written onto
              // the new clone afterwards. For example, if the old formatter had Display Dynamic,
              // the new one also ends with Dynamic instead of its configured default.
              ValidatorDisplay oldDisplay = ((CombinedErrorMessages)fControl).ErrorFormatter.Display;

              SetPropertyValue(fControl, "ErrorFormatter", lNew.Clone());
              SetPropertyValue(((CombinedErrorMessages)fControl).ErrorFormatter, "Display", oldDisplay);
            }
          }
          else
            System.Windows.Forms.MessageBox.Show("The name [" + value + "] is not a known ErrorFormatter. Use the dropdownlist on this field to select a known ErrorFormatter.");
        }
      }

      /// <summary>
      /// Reads and writes Display on the current ErrorFormatter, so the value follows whichever
      /// formatter is installed.
      /// </summary>
      public ValidatorDisplay Display
      {
        get
        {
          return ((CombinedErrorMessages)fControl).ErrorFormatter.Display;
        }
        set
        {
          SetPropertyValue(((CombinedErrorMessages)fControl).ErrorFormatter, "Display", value);
        }
      }
      public bool ListStyle
      {
        get
        {
          return ((CombinedErrorMessages)fControl).ListStyle;
        }
        set
        {
          SetPropertyValue(fControl, "ListStyle", value);
        }
      }

      public bool ShowRequiredFieldMarker
      {
        get
        {
          return ((CombinedErrorMessages)fControl).ShowRequiredFieldMarker;
        }
        set
        {
          SetPropertyValue(fControl, "ShowRequiredFieldMarker", value);
        }
      }

      protected override void AddCommands(DesignerActionItemCollection pItems)
      {
        base.AddCommands(pItems);
        pItems.Add(new DesignerActionMethodItem(this, "EditValidators", "Select the Validators", "Validators", "A list of validators whose error messages will be used by this control.", true));
      }

      public void EditValidators()
      {
        // The editor is run only when BeforePropertyChange returns true, and AfterPropertyChange
        // is called only in that case, so each begun change is closed.
        if (BeforePropertyChange(fControl))
        {
          RunUITypeEditor.EditValue(fDesigner, fControl, "Validators");
          AfterPropertyChange(fControl);
        }
      }
      public void SetErrorFormatter()
      {
        if (BeforePropertyChange(fControl))
        {
          RunUITypeEditor.EditValue(fDesigner, fControl, "ErrorFormatter");
          AfterPropertyChange(fControl);
        }
      }
    }

    public override int GetProductLicenseID(Control pControl)
    {
      return 2;
    }

    /// <summary>
    /// Renders the preview with the marker showing its prepared text. The marker is found by the ID
    /// convention of the control's ID plus "_RFM"; with an ID of "Errors1" that is "Errors1_RFM".
    /// The original Text and TextLookupID are saved first and restored in finally, so the
    /// design-time values are not left changed even if rendering throws.
    /// </summary>
    protected override string GetControlHtml(System.Web.UI.Control pControl)
    {
      CombinedErrorMessages lControl = (CombinedErrorMessages)pControl;
      string lRenderedOutput = "";
      RequiredFieldMarker lMarker = (RequiredFieldMarker)Globals.FindChildControlByID(lControl, lControl.ID + "_RFM");
      string lText = lMarker != null ? lMarker.Text : "";
      string lLookupID = lMarker != null ? lMarker.TextLookupID : "";
      try
      {
        if (lMarker != null)
          lMarker.Text = lMarker.PrepareText();
        lRenderedOutput = base.GetControlHtml(pControl);
      }
      finally
      {
        if (lMarker != null)
        {
          lMarker.Text = lText;
          lMarker.TextLookupID = lLookupID;
        }
      }
      return lRenderedOutput;
    }

    /// <summary>
    /// The designer reports that the control cannot be resized on the design surface.
    /// </summary>
    public override bool AllowResize
    {
      get
      {
        return false;
      }
    }
    public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
    {
      return new CombinedErrorMessagesDesignerActionList(pDesigner);
    }


  }
}
