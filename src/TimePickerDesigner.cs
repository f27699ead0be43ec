/*
 * Gives a time picker its design-time behavior, whether it stands alone or sits inside a popup.
 * The designer turns off resizing and hides two properties when
 * ProductLicensing.InteractivePagesFound is false. Its OnAddToTimePicker handler opens the
 * add-range form inside a multi-property change. The nested action list settles the target
 * TimePicker once, in its constructor. It then exposes TimeFormat and NumColumns, an items editor
 * and the add-range form.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Xml.Schema;
using System.Drawing.Design;
using System.Resources;

namespace GarlaNia.DES {
  [SupportsPreviewControl(true)]
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class TimePickerDesigner : BasePopupDesigner {
    public override int GetProductLicenseID(Control pControl) {
      return 6;
    }
    protected override string GetNotEnoughToOutput(Control pControl) {
    // Returns the base result unchanged.
    return base.GetNotEnoughToOutput (pControl);
    }
    public override bool AllowResize {
      get {
        return false;
      }
    }

    protected override void DesignTimePropertiesToHide(ArrayList pProperties) {
      base.DesignTimePropertiesToHide (pProperties);
      // Both names are added only when the flag is false; otherwise the base list stands as is.
      if (! ProductLicensing.InteractivePagesFound) {
        pProperties.Add("ToolTipUsesPopupViewName");
        pProperties.Add("ChangeMonitorGroups");
      }
    }

      
    /// <summary>
    /// The form runs only when BeforeMultiPropertyChange returns true. A PopupTimePicker hands over
    /// its inner TimePicker, and any other component is cast to TimePicker directly.
    /// </summary>
    public void OnAddToTimePicker(Object pSender, EventArgs pE) {
      if (BeforeMultiPropertyChange((WebControl)Component)) {
        if (Component is PopupTimePicker) {
          AddToTimePickerForm.AddToTimePicker(((PopupTimePicker)Component).TimePicker);
        } else {
          AddToTimePickerForm.AddToTimePicker((TimePicker)Component);
        }
        AfterMultiPropertyChange((WebControl)Component);
      }
    }


    public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner) {
      return new TimePickerDesignerActionList(pDesigner);
    }
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class TimePickerDesignerActionList : BasePopupDesigner.BasePopupDesignerActionList {
      private TimePicker fTimePicker;
      public TimePickerDesignerActionList(BaseDESDesigner pParent) : base(pParent) {
        // A popup's inner TimePicker is used; otherwise the component itself must be a TimePicker,
        // or the cast throws.
        if (pParent.Component is BasePopupTimePicker) {
          fTimePicker = ((BasePopupTimePicker)Component).TimePicker;
        } else {
          fTimePicker = (TimePicker)pParent.Component;
        }
      }

      protected override string GetFriendlyControlName() {
        return "TimePicker";
      }
      protected override void AddCategoryNames(DesignerActionItemCollection pItems) {
        base.AddCategoryNames(pItems);
        pItems.Add(new DesignerActionHeaderItem("Data", "Data"));
        pItems.Add(new DesignerActionHeaderItem("Appearance", "Appearance"));
      }

      protected override void AddCommands(DesignerActionItemCollection pItems) {
        base.AddCommands (pItems);
        // Both method items name public methods below, which are called by their names.
        pItems.Add(new DesignerActionMethodItem(this,  
          "AddToTimePicker", "Add a series of times", "Data",
          "Add a range of times to the Items property of the TimePicker.", true));
        pItems.Add(new DesignerActionMethodItem(this,  
          "EditItems", "Edit the list of times", "Data",
          "Edit the list of times and titles shown in the control.", true));
      }
      protected override void AddPropertyItems(DesignerActionItemCollection pItems) {
        base.AddPropertyItems (pItems);
        pItems.Add(new DesignerActionPropertyItem("TimeFormat",
          "TimeFormat", "Appearance", "Determines how to format the TimeSpan, as a time of day or duration."));
        pItems.Add(new DesignerActionPropertyItem("NumColumns",
          "Number of columns", "Appearance", "Determines the number of columns for the body. Must be between 1 and 20."));
      }

      public TimePickerTimeFormat TimeFormat {
        get {
          return fTimePicker.TimeFormat;
        }
        set {
        SetPropertyValue(fTimePicker, "TimeFormat", value);
        }
      }
      public int NumColumns {
        get {
          return fTimePicker.NumColumns;
        }
        set {
        SetPropertyValue(fTimePicker, "NumColumns", value);
        }
      }
      public void EditItems() {
        // Editing of Items happens only when BeforePropertyChange accepts fTimePicker, and
        // AfterPropertyChange closes the change on the same object.
        if (BeforePropertyChange(fTimePicker)) {
          RunUITypeEditor.EditValue(fDesigner, fTimePicker, "Items");
          AfterPropertyChange(fTimePicker);
        }
      }
      public void AddToTimePicker() {
        // Unlike EditItems, this passes null to both change calls, not the time picker.
        if (BeforePropertyChange(null)) {
          AddToTimePickerForm.AddToTimePicker(fTimePicker);
          AfterPropertyChange(null);
        }
      }
    }

  }
}
