using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;

namespace GarlaNia.DES {
  //**************************************************************
  /// <summary>
  /// Defines the artifacts of design mode for the MultiSelectionCalendar.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class MultiSelectionCalendarDesigner : CalendarDesigner {
    //------------------------------------------------
    #region Actions
    //----------------------------
    /// <summary>
    /// Called by menu command, this shows an image picker to let the developer
    /// select the images to show as buttons in the calendar.
    /// </summary>
    /// <param name="pSender"></param>
    /// <param name="pE"></param>
    public void OnEditMSButtons(Object pSender, System.EventArgs pE) {
      // The component is cast straight to MultiSelectionCalendar, so this designer must only be
      // attached to that control type or the cast throws.
      if (BeforeMultiPropertyChange((MultiSelectionCalendar)Component)) {
        EditMSButtons((MultiSelectionCalendar)Component);
        AfterMultiPropertyChange((MultiSelectionCalendar)Component);
      }
    }
    /// <summary>
    /// Used by both the verb and by alternative actions, it pops up the interactive
    /// editor for the calendar multiselection buttons
    /// </summary>
    /// <param name="pCalendar"></param>
    public static void EditMSButtons(MultiSelectionCalendar pCalendar) {
      // Same picker as the navigation buttons, but loaded from the multiselection button image
      // list.
      ImagePickerComponentEditor lWindow = new ImagePickerComponentEditor("DesignMode.ImagePickerFiles.MSCButtons.xml", "Edit Multiselection Buttons", "Date And Time/");
      lWindow.EditComponent(pCalendar);
    }
    #endregion
    /// <summary>
    /// Overriden to create a DesignerActionList that can show up for this adapter
    /// </summary>
    /// <param name="pDesigner"></param>
    /// <returns></returns>
    public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner) {
      return new MSCalDesignerActionList(pDesigner);
    }
    //**************************************************************
    /// <summary>
    /// Provides action items for the Designer Action Panel
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class MSCalDesignerActionList : CalDesignerActionList {
      private MultiSelectionCalendar fMSCalendar;
      /// <summary>
      /// These fields are never read; the properties below pass straight through to fMSCalendar.
      /// </summary>
      protected bool fSelectWeeks, fSelectMonth, fSelectDOW, fRangeMode;

      //------------------------------------------------------------
      public MSCalDesignerActionList(BaseDESDesigner pParent) : base(pParent) {
        // A direct cast with no popup unwrapping, unlike the base constructor, so the component
        // must itself be a MultiSelectionCalendar.
        fMSCalendar = (MultiSelectionCalendar)pParent.Component;
      }
      //-----------------------------------------------
      protected override void AddCategoryNames(DesignerActionItemCollection pItems) {
        // These are header items that create the group titles in the TaskPane
        pItems.Add(new DesignerActionHeaderItem("Selection Rules", "Selection"));
        // The property items below use the "Selection" key, so it must match the header key added
        // above.
        base.AddCategoryNames(pItems);
      }
      protected override void AddPropertyItems(DesignerActionItemCollection pItems) {
				base.AddPropertyItems(pItems);
				pItems.Add(new DesignerActionPropertyItem("SelectWeeks",
																						"Select by Week",
																						"Selection",
																						"Determines if the user can select an entire week row."));
        pItems.Add(new DesignerActionPropertyItem("SelectMonth",
                                        "Select by Month",
                                        "Selection",
                                        "Determines if the user can select an entire month."));
        pItems.Add(new DesignerActionPropertyItem("SelectDOW",
                                        "Select by Day of Week",
                                        "Selection",
                                        "Determines if the user can select a Day of Week column."));
        pItems.Add(new DesignerActionPropertyItem("RangeMode",
                                        "Range Mode",
                                        "Selection",
                                        "Determines if selections must be contiguous lists of dates or allow gaps between selections."));
      }
      /// <summary>
      /// Adds the actions to the task pane.
      /// </summary>
      /// <param name="pItems"></param>
      protected override void AddCommands(DesignerActionItemCollection pItems) {
        // define the actions that can show up in the task pane
        base.AddCommands(pItems);
        // Added after the base commands. The member name must match the public
        // EditSelectionButtons method below.
        pItems.Add(new DesignerActionMethodItem(this,
                                                "EditSelectionButtons",
                                                "Select Multiselection Images",
                                                "Inside",
                                                "Change the images used for the Month and Year Navigation buttons.",
                                                true));
      }
      //--------------------------------
      public virtual bool SelectWeeks {
        get { return fMSCalendar.SelectWeeks; }
        set { SetPropertyValue(fMSCalendar, "SelectWeeks", value); }
      }
      public virtual bool SelectMonth {
        get { return fMSCalendar.SelectMonth; }
        set { SetPropertyValue(fMSCalendar, "SelectMonth", value); }
      }
      public virtual bool SelectDOW {
        get { return fMSCalendar.SelectDOW; }
        set { SetPropertyValue(fMSCalendar, "SelectDOW", value); }
      }
      public virtual bool RangeMode {
        get { return fMSCalendar.RangeMode; }
        set { SetPropertyValue(fMSCalendar, "RangeMode", value); }
      }
      //---------------------
      public void EditSelectionButtons() {
        // Single-property change bracket on the multiselection calendar; nothing is committed if
        // BeforePropertyChange refuses.
        if (BeforePropertyChange(fMSCalendar)) {
          EditMSButtons(fMSCalendar);
          AfterPropertyChange(fMSCalendar);
        }
      }
    }
  }
}
