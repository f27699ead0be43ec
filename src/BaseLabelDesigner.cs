/*
 * Renders design-time HTML for label controls and supplies the smart-tag panels for two label
 * designers. BaseLabelDesigner.GetControlHtml swaps the label's Text for the result of
 * PrepareText. It then draws either a placeholder or the base rendering, and restores Text,
 * TextLookupID and ToolTip in a finally block. LocalizableLabelDesigner and
 * BaseRequiredMarkerDesigner each return an action list. That list's AddPropertyItems chooses the
 * rows and their categories, and its properties read from the designed control and write back by
 * name through SetPropertyValue. Each row's member-name string must match a public property on its
 * list, since the panel binds to it by name.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Drawing.Design;


using System.Diagnostics;
using System.Data.Design;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Web;

namespace GarlaNia.DES
{
  /// <summary>
  /// Class:       BaseLabelDesigner
  /// </summary>
  public class BaseLabelDesigner : BaseDESDesigner
  {
    /// <summary>
    /// Labels report license ID 1, the same value ValidationSummaryDesigner returns.
    /// </summary>
    public override int GetProductLicenseID(System.Web.UI.Control pControl)
    {
      return 1;
    }

    /// <summary>
    /// Works on the live component, so every property it changes is put back before returning;
    /// exceptions from PrepareText or the base rendering still propagate after that.
    /// </summary>
    protected override String GetControlHtml(System.Web.UI.Control pControl)
    {
        String htmlOut = "";
        BaseLabel label = (BaseLabel) pControl;
        Debug.Assert(label != null);
        // These three values are captured before anything is changed, so the finally block can
        // return the label to the state it had before rendering.
        String saveText = label.Text;
        String saveID = label.TextLookupID;
        String saveTT = label.ToolTip;
        try
        {
            // Base rendering reads Text, so the prepared text is written into it first; the
            // designer then shows the resolved text rather than the raw property.
            label.Text = label.PrepareText();
            // With nothing to show, a placeholder appears instead. For example, TextLookupID
            // "Greeting" with an empty prepared text gives a placeholder carrying " LookupID:
            // Greeting", and an empty lookup ID gives one with no extra text.
            if (label.Text.Length == 0)
            {
                // no output
                if (saveID.Length > 0)
                    htmlOut = FormatEmptyControl(label, " LookupID: " + saveID, true);
                else
                    htmlOut = FormatEmptyControl(label, "", true);
            }
            else
                htmlOut = base.GetControlHtml(label);
        }
        finally
        {
            // Runs even when rendering throws, so the component never keeps the prepared text in
            // place of what the user entered.
            label.Text = saveText;
            label.TextLookupID = saveID;
            label.ToolTip = saveTT;
        }
        return htmlOut;
    }
  }

  [ EditorBrowsable(EditorBrowsableState.Never) ]
  public class LocalizableLabelDesigner : BaseLabelDesigner
  {
    protected override bool InBothFrameworks() { return true; }

    public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
    {
        return new LocalizableLabelDesignerActionList(pDesigner);
    }

    [ EditorBrowsable(EditorBrowsableState.Never) ]
    public class LocalizableLabelDesignerActionList : DESDesignerActionList
    {


      public LocalizableLabelDesignerActionList(BaseDESDesigner pDesigner) : base(pDesigner)
      {
      }

      /// <summary>
      /// Lists four rows: Text and TextLookupID under Content, CssClass under Appearance, and
      /// AssociatedControlID with an empty category.
      /// </summary>
      protected override void AddPropertyItems(DesignerActionItemCollection pItems)
      {
        pItems.Add(new DesignerActionPropertyItem("Text", "Text", "Content", GetTextDescription()));
        pItems.Add(new DesignerActionPropertyItem("TextLookupID", "LookupID (alternative to Text)", 
            "Content", "Lookup the text from the String Lookup System using this LookupID."));
        pItems.Add(new DesignerActionPropertyItem("CssClass", "Style sheet class name", "Appearance", "The Cascading Style Sheet for the appearance."));
        pItems.Add(new DesignerActionPropertyItem("AssociatedControlID", "Associated Control", "",
                                                  "Another control for which this is the label."));

      }
      /// <summary>
      /// Subclass lists can override this to change the description shown for the Text row without
      /// rewriting AddPropertyItems.
      /// </summary>
      protected virtual String GetTextDescription()
      {
        return "The default text of the label. It can be overridden by the LookupID property.";
      }

      [Description("The default text of the label. It can be overridden by the LookupID property.")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public virtual string Text
      {
          // The cast throws InvalidCastException if the designed control is not a
          // LocalizableLabel; the other getters in this list share that requirement.
          get { return ((LocalizableLabel)fControl).Text; }
          set { SetPropertyValue(fControl, "Text", value); }
      }
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      [Description("Lookup the text from the String Lookup System using this LookupID. It uses the Label group.")]
      public string TextLookupID
      {
          get { return ((LocalizableLabel)fControl).TextLookupID; }
          set { SetPropertyValue(fControl, "TextLookupID", value); }
      }
      public string CssClass
      {
          get { return ((LocalizableLabel)fControl).CssClass; }
          set { SetPropertyValue(fControl, "CssClass", value); }
      }
      [Editor(typeof(ControlConnectionTypeEditor), typeof(UITypeEditor))]
      public string AssociatedControlID
      {
        get { return ((LocalizableLabel)fControl).AssociatedControlID; }
        set { SetPropertyValue(fControl, "AssociatedControlID", value); }
      }

      protected override int UserGuideID()
      {
        return 0;
      }
    } // LocalizableLabelDesignerActionList
  }  // LocalizableLabelDesigner


  [ EditorBrowsable(EditorBrowsableState.Never) ]
  public class BaseRequiredMarkerDesigner : BaseLabelDesigner
  {
    public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
    {
        return new BaseRequiredMarkerDesignerActionList(pDesigner);
    }

    [ EditorBrowsable(EditorBrowsableState.Never) ]
    public class BaseRequiredMarkerDesignerActionList : DESDesignerActionList
    {


      public BaseRequiredMarkerDesignerActionList(BaseDESDesigner pDesigner) : base(pDesigner)
      {
      }

      /// <summary>
      /// Both rows go under Content; unlike the localizable label, no lookup ID, CSS class or
      /// associated-control row is offered.
      /// </summary>
      protected override void AddPropertyItems(DesignerActionItemCollection pItems)
      {
        pItems.Add(new DesignerActionPropertyItem("Text", "Text", "Content", "The textual label for this field. Use '{DEFAULT}' to use the value in the Global Settings Editor."));
        pItems.Add(new DesignerActionPropertyItem("RequiredFieldImageURL", "Image URL", "Content", "The URL to an image. Use '{DEFAULT}' to use the value in the Global Settings Editor."));
      }

      [Description("The textual label for this field. It can include HTML. Use '{DEFAULT}' to use the DefaultRequiredFieldMarkerText or DefaultRequiredFieldsDescriptionText value from the Global Settings Editor. Use '{IMAGE}' to insert the image defined by RequiredFieldImageURL.")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public string Text
      {
        // The designed control must be a BaseRequiredMarker, or this cast and the one in
        // RequiredFieldImageURL throw.
        get { return ((BaseRequiredMarker)fControl).Text; }
        set { SetPropertyValue(fControl, "Text", value); }
      }

      [Description("The URL to an image. Use '{DEFAULT}' to use the DefaultRequiredFieldImageURL value from the Global Settings Editor. The Text property must use '{IMAGE}' to show this image." )]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public string RequiredFieldImageURL
      {
        get { return ((BaseRequiredMarker)fControl).RequiredFieldImageURL; }
        set { SetPropertyValue(fControl, "RequiredFieldImageURL", value); }
      }
      protected override int UserGuideID()
      {
        return 1;
      }

    } // BaseRequiredMarkerDesignerActionList
  }  // BaseRequiredMarkerDesigner
}
