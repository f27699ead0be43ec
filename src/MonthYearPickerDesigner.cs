/*
 * Design-time support for MonthYearPicker and for PopupMonthYearPicker, which wraps one, building
 * on the popup designer. When the component is the popup form, both the designer and its action
 * list reach through its MonthYearPicker property. As a result, Format and the navigation button
 * images are read and written on the inner picker. The navigation images are chosen with an image
 * picker editor loaded from an embedded XML resource. That edit is bracketed by change
 * notifications in both the event handler and the smart-tag command.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing; // Size
using System.Drawing.Design; // UITypeEditor
using System.Drawing.Drawing2D; // GraphicsPath
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.ComponentModel.Design;

namespace GarlaNia.DES
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  [ SupportsPreviewControl (true) ]
  public class MonthYearPickerDesigner : BasePopupDesigner
  {
    public override int GetProductLicenseID(Control pControl)
    {
      return 6;
    }

    public override bool AllowResize
    {
      get { return true; }
    }

    /// <summary>
    /// Adds ChangeMonitorGroups under the same licensing check the base popup designer uses for
    /// ToolTipUsesPopupViewName.
    /// </summary>
    protected override void DesignTimePropertiesToHide(ArrayList pProperties) {
      base.DesignTimePropertiesToHide(pProperties);

      if (! ProductLicensing.InteractivePagesFound)
      {
        pProperties.Add ("ToolTipUsesPopupViewName");
        pProperties.Add ("ChangeMonitorGroups");
      }

    }


    /// <summary>
    /// Event-handler entry point that resolves the inner picker when the component is a
    /// PopupMonthYearPicker. The edit runs only when BeforeMultiPropertyChange returns true, and
    /// AfterMultiPropertyChange is called only on that path.
    /// </summary>
    public void OnEditNavButtons(Object pSender, EventArgs pE) {
      if (BeforeMultiPropertyChange((WebControl)this.Component))
      {
        if (this.Component is PopupMonthYearPicker)
          EditNavButtons (((PopupMonthYearPicker)this.Component).MonthYearPicker);
        else
          EditNavButtons ((MonthYearPicker)this.Component);
        AfterMultiPropertyChange ((WebControl)this.Component);
      }
    }

    /// <summary>
    /// Static so the designer's handler and the action list's command share a single editing path
    /// for the navigation images.
    /// </summary>
    public static void EditNavButtons (MonthYearPicker pMYP) {
      ImagePickerComponentEditor lImagePicker = new ImagePickerComponentEditor ("DesignMode.ImagePickerFiles.MonthYearPickerArrows.xml",
        "Select Navigation Button Images", "Date And Time/");
      lImagePicker.EditComponent (pMYP);
    }

    public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner) {
      return new MYPDesignerActionList (pDesigner);
    }


    [EditorBrowsable(EditorBrowsableState.Never)]
    public class MYPDesignerActionList : BasePopupDesigner.BasePopupDesignerActionList  {
      private MonthYearPicker fMonthYearPicker;

      /// <summary>
      /// Resolves the picker once. A PopupMonthYearPicker yields its inner MonthYearPicker, and any
      /// other component is cast directly, which throws if it is neither type.
      /// </summary>
      public MYPDesignerActionList(BaseDESDesigner pParent) : base (pParent) {
        if (pParent.Component is PopupMonthYearPicker)
          fMonthYearPicker = ((PopupMonthYearPicker)pParent.Component).MonthYearPicker;
        else
          fMonthYearPicker = (MonthYearPicker)pParent.Component;
      }

      protected override string GetFriendlyControlName() {
        return "MonthYearPicker";
      }

      protected override void AddPropertyItems(DesignerActionItemCollection pItems) {
        base.AddPropertyItems(pItems);
        pItems.Add (new DesignerActionPropertyItem ("Format", "Format", "", "Select a format."));
        
      }

      protected override void AddCommands(DesignerActionItemCollection pItems) {
        pItems.Add(new DesignerActionMethodItem (this, "EditNavButtons", "Select Navigation Button Images", "", "Change the images used for the Year Navigation buttons.", true ));

        base.AddCommands(pItems);
      }


      /// <summary>
      /// Written on the resolved picker rather than on fControl, so for the popup form the new
      /// Format lands on the inner control.
      /// </summary>
      public MonthYearPickerFormat Format
      {
        get {return fMonthYearPicker.Format;}
        set {SetPropertyValue (fMonthYearPicker, "Format", value);}
      }

      public void EditNavButtons() {
        if (BeforePropertyChange(fMonthYearPicker))
        {
          MonthYearPickerDesigner.EditNavButtons (fMonthYearPicker);
          AfterPropertyChange(fMonthYearPicker);
        }
      }


    }



  
  } // class

} // Namespace
