using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;

namespace GarlaNia.DES {
  //**************************************************************
  /// <summary>
  /// Defines the artifacts of design mode for the standard Calendar
  /// Extender.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  [SupportsPreviewControl(true)]
  public class CalendarDesigner : BasePopupPanelDesigner {
    //------------------------------------------------
    /// <summary>
    /// Returns the HTML to show the control in the design surface.
    /// The Calendar's Width is restored after the HTML is generated.
    /// </summary>
    /// <returns>The design time html</returns>
    public override string GetDesignTimeHtml() {
      // ViewControl is cast straight to BaseCalendar, so this designer only works where the view
      // control derives from it; a popup calendar wrapper would fail the cast here.
      BaseCalendar lCalendar = (BaseCalendar)ViewControl;
      // Generating the HTML and completing design time can change the Width, so the value is
      // captured first and put back in the finally block even if rendering throws.
      Unit lOldWidth = lCalendar.Width;
      string lResults;
      try {
        lResults = base.GetDesignTimeHtml();
        // Runs after the base HTML is built and inside the try, so any Width it changes is still
        // undone before returning.
        lCalendar.CompleteDesignTime();
      } finally {
        lCalendar.Width = lOldWidth;
      }
      return lResults;
    }
    /// <summary>
    /// Returns the SpecificGarlaNiaProduct enum for this extender, 
    /// Used by the CC's Activate command.
    /// </summary>
    /// <param name="pControl"></param>
    /// <returns></returns>
    public override int GetProductLicenseID(Control pControl) {
      // The enum value is returned as an int because the override signature is typed to int.
      return (int)SpecificGarlaNiaProduct.CalendarExtender;
    }
    //------------------------------
    /// <summary>
    /// This DES control will not allow the Designer to resize it via its sizing handles.
    /// </summary>
    public override bool AllowResize {
      // Always false, so the design surface shows no sizing handles for this control.
      get { return false; }
    }
    /// <summary>
    /// Hides the ability to modify certain properties in the Property Grid
    /// because they exist for the CC.
    /// </summary>
    /// <param name="pProperties">The current collection of property names to hide</param>
    protected override void DesignTimePropertiesToHide(ArrayList pProperties) {
      // The base list is filled first and names are only ever appended, so a name may appear more
      // than once; callers must treat the list as a set.
      base.DesignTimePropertiesToHide(pProperties);

      // When Interactive Pages is not licensed, every context menu and help button property is
      // hidden, because those features need it.
      if (!ProductLicensing.InteractivePagesFound) {
        // Remove the ability to edit Interactive Pages only properties, since they can't use it:
        pProperties.Add("EnableContextMenu");
        pProperties.Add("ContextMenu");
        pProperties.Add("HelpButtonHorzPlacement");
        pProperties.Add("HelpButtonVertPlacement");
        pProperties.Add("HelpButtonImageUrl");
        pProperties.Add("HelpButtonToolTip");
        pProperties.Add("HelpButtonToolTipLookupID");
        pProperties.Add("HelpButtonText");
        pProperties.Add("HelpButtonTextLookupID");
        pProperties.Add("HelpButtonCssClass");
        pProperties.Add("HelpPopupOnMouseOver");
        pProperties.Add("HelpPopupOnMouseOverDelay");
        pProperties.Add("HelpCommandKeys");
        pProperties.Add("HelpCommandKeysLookupID");
        pProperties.Add("HelpCommandName");
        pProperties.Add("HelpCommandNameLookupID");
				pProperties.Add("ToolTipUsesPopupViewName");
      }
      // If not external and the parent is not a popup calendar, 
      // remove the close button:
      Control lParent = ((Control)Component).Parent;
      // A null parent is treated like a popup parent and keeps the close button properties. Only a
      // known parent that is not a BasePopupCalendar hides them.
      if (lParent != null && !(lParent is BasePopupCalendar)) {
        pProperties.Add("CloseButtonCssClass");
        pProperties.Add("CloseButtonHorzPlacement");
        pProperties.Add("CloseButtonImageUrl");
        pProperties.Add("CloseButtonText");
        pProperties.Add("CloseButtonTextLookupID");
        pProperties.Add("CloseButtonToolTip");
        pProperties.Add("CloseButtonToolTipLookupID");
        pProperties.Add("CloseButtonVertPlacement");
        pProperties.Add("CloseCommandKeys");
        pProperties.Add("CloseCommandKeysLookupID");
        pProperties.Add("CloseCommandName");
        pProperties.Add("CloseCommandNameLookupID");
      }
    }
    //------------------------------------------------------
    #region Actions
    //----------------------------
    /// <summary>
    /// Called by menu command, this shows an image picker to let the developer
    /// select the images to show as buttons in the calendar.
    /// </summary>
    /// <param name="pSender"></param>
    /// <param name="pE"></param>
    public void OnEditNavButtons(Object pSender, System.EventArgs pE) {
      // The edit only runs when BeforeMultiPropertyChange agrees, and AfterMultiPropertyChange is
      // only paired with that success. If the component is neither calendar type, nothing is
      // edited but the change pair still completes.
      if (BeforeMultiPropertyChange((WebControl)Component)) {
        if (Component is BaseCalendar) {
          EditNavButtons((BaseCalendar)Component);
        } else if (Component is BasePopupCalendar) {
          // A popup calendar holds its images on the inner Calendar, so the editor is pointed at
          // that and not at the popup.
          EditNavButtons(((BasePopupCalendar)Component).Calendar);
        }
        AfterMultiPropertyChange((WebControl)Component);
      }
    }
    /// <summary>
    /// Used by both the verb and by alternative actions, it pops up the interactive
    /// editor for the calendar navigation buttons
    /// </summary>
    /// <param name="pCalendar"></param>
    public static void EditNavButtons(BaseCalendar pCalendar) {
      // The XML resource supplies the image choices. The last argument is the folder path passed
      // to the picker for the Date And Time images.
      ImagePickerComponentEditor lWindow = new ImagePickerComponentEditor("DesignMode.ImagePickerFiles.CalendarArrows.xml", "Select Navigation Button Images", "Date And Time/");
      lWindow.EditComponent(pCalendar);
    }
    #endregion
    /// <summary>
    /// Overriden to create a DesignerActionList that can show up for this adapter
    /// </summary>
    /// <param name="pDesigner"></param>
    /// <returns></returns>
    public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner) {
      return new CalDesignerActionList(pDesigner);
    }
    //**************************************************************
    /// <summary>
    /// Provides action items for the Designer Action Panel
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class CalDesignerActionList : DESDesignerActionList {
      /// <summary>
      /// Always the inner BaseCalendar, even when the designer's component is a popup calendar. All
      /// properties below read and write it.
      /// </summary>
      private BaseCalendar fCalendar;
      //----------------------------
      [EditorBrowsable(EditorBrowsableState.Never)]
      public enum ExtendedMYPFormat {
        None,
        ManyYears,
        FewYears
      }
      //-------------
      [EditorBrowsable(EditorBrowsableState.Never)]
      public enum ExtendedCurrentDateFormat {
        None,
        Short,
        Abbreviated,
        Long,
        ShortNoYear,
        AbbreviatedNoYear,
        LongNoYear
      }
      //----------------------------
      protected HeaderButtonHorzPlacement
         fJumpButtonHorzPlacement,
         fIncrementalButtonHorzPlacement = HeaderButtonHorzPlacement.Surround;
      //------------------------------------------------------------
      public CalDesignerActionList(BaseDESDesigner pParent) : base(pParent) {
        // Unwrap a popup calendar so that the action list edits the calendar the popup contains.
        if (pParent.Component is BasePopupCalendar) {
          fCalendar = ((BasePopupCalendar)pParent.Component).Calendar;
        } else {
          fCalendar = (BaseCalendar)pParent.Component;
        }
      }
      //-----------------------------------------------
      protected override void AddCategoryNames(DesignerActionItemCollection pItems) {
        AddCategoryNamesShared(this, pItems);
      }
      /// <summary>
      /// Adds the descriptive text for the Task Pane groups of items.
      /// Used in all classes of the Calendar sub-family including MultiSelectionCalendar.
      /// </summary>
      /// <param name="pDAL"></param>
      /// <param name="pItems"></param>
      protected internal static void AddCategoryNamesShared(System.ComponentModel.Design.DesignerActionList pDAL, DesignerActionItemCollection pItems) {
        // The second argument of each header is the category key used by the property and method
        // items, so those keys must stay the same as "Above", "Inside" and "Below".
        pItems.Add(new DesignerActionHeaderItem("Above The Calendar", "Above"));
        pItems.Add(new DesignerActionHeaderItem("Inside The Calendar", "Inside"));
        pItems.Add(new DesignerActionHeaderItem("Below The Calendar", "Below"));
      }
      protected override void AddPropertyItems(DesignerActionItemCollection pItems) {
        base.AddPropertyItems(pItems);
        AddPropertyItemsShared(this, pItems);
      }
      //-------------
      /// <summary>
      /// Adds the descriptive text for the Task Pane properties.
      /// Used in all classes of the Calendar sub-family including MultiSelectionCalendar.
      /// </summary>
      /// <param name="pDAL"></param>
      /// <param name="pItems"></param>
      protected internal static void AddPropertyItemsShared(System.ComponentModel.Design.DesignerActionList pDAL, DesignerActionItemCollection pItems) {
        // Each first argument must match a public property name on the action list that is passed
        // in, because the task panel binds to it by name.
        pItems.Add(new DesignerActionPropertyItem("IncrementalButtonHorzPlacement",
                                                  "Month Navigation Buttons",
                                                  "Above",
                                                  "Add and position buttons that jump by one month."));
        pItems.Add(new DesignerActionPropertyItem("JumpButtonHorzPlacement",
                                                  "Year Navigation Buttons",
                                                  "Above",
                                                  "Add and position buttons that jump by one year."));
        pItems.Add(new DesignerActionPropertyItem("MYPFormat",
                                                  "MonthYearPicker Format",
                                                  "Above",
                                                  "Select a format for the MonthYearPicker."));
        pItems.Add(new DesignerActionPropertyItem("ShowWeekNumberColumn",
                                          "Show Week Number Column",
                                          "Inside",
                                          "Add or remove the Week Number Column."));
        pItems.Add(new DesignerActionPropertyItem("SpecialDatesControlID",
                                          "Special Dates Control ID",
                                          "Inside",
                                          "The control that defines formatting and selectability in specific Day Cells."));
        pItems.Add(new DesignerActionPropertyItem("ShowTodayButton",
                                          "Show the Today button",
                                          "Below",
                                          "Add a button that selects Today's date."));
        pItems.Add(new DesignerActionPropertyItem("ShowClearButton",
                                          "Show the Clear button",
                                          "Below",
                                          "Add a button that clears the selected date(s)."));
        pItems.Add(new DesignerActionPropertyItem("CurrentDateFormat",
                                          "Current Date View",
                                          "Below",
                                          "Show and format the selected date in the Current Date View."));
      }
      protected override void AddCommands(DesignerActionItemCollection pItems) {
        // The shared calendar commands are added before the base commands, so they appear first in
        // the panel.
        AddCommandsShared(this, pItems);
        base.AddCommands(pItems);
      }
      /// <summary>
      /// Adds the actions. Used in all classes of the Calendar 
      /// sub-family including MultiSelectionCalendar.
      /// </summary>
      /// <param name="pDAL"></param>
      /// <param name="pItems"></param>
      protected internal static void AddCommandsShared(System.ComponentModel.Design.DesignerActionList pDAL, DesignerActionItemCollection pItems) {
        // The member name must match a public parameterless method on pDAL. The final true also
        // lists the item as a designer verb.
        pItems.Add(new DesignerActionMethodItem(pDAL,
                                                "EditNavButtons",
                                                "Select Navigation Button Images",
                                                "Above",
                                                "Change the images used for the Month and Year Navigation buttons.",
                                                true));
        pItems.Add(new DesignerActionMethodItem(pDAL,
                                                "EditDayCellFormatter",
                                                "Edit DayCellFormatter Properties",
                                                "Inside",
                                                "Set the formatting rules of Day Cells.",
                                                true));
        pItems.Add(new DesignerActionMethodItem(pDAL,
                                                "EditExpandedDateFormatter",
                                                            "Edit ExpandedDateFormatter properties",
                                                            "Inside",
                                                            "Add the Expanded Date View (popup on a Day Cell) and set its formatting rules.",
                                                            true));
      }
      //--------------------------------
      //------------------
      public void EditNavButtons() {
        // Single-property change bracket, unlike the multi-property bracket used by the menu verb.
        // AfterPropertyChange runs only if BeforePropertyChange allowed the edit.
        if (BeforePropertyChange(fCalendar)) {
          CalendarDesigner.EditNavButtons(fCalendar);
          AfterPropertyChange(fCalendar);
        }
      }
      //--------------------------
      /// <summary>
      /// Sets or returns the placement of the Jump buttons - a set of buttons that jump
      /// by calendar year.
      /// </summary>
      public HeaderButtonHorzPlacement JumpButtonHorzPlacement {
        get { return fCalendar.JumpButtonHorzPlacement; }
        set { SetPropertyValue(fCalendar, "JumpButtonHorzPlacement", value); }
      }
      /// <summary>
      /// Sets or returns the placement of the Incremental Buttons, a set of buttons that jump
      /// by calendar month.
      /// </summary>
      public HeaderButtonHorzPlacement IncrementalButtonHorzPlacement {
        get { return fCalendar.IncrementalButtonHorzPlacement; }
        set { SetPropertyValue(fCalendar, "IncrementalButtonHorzPlacement", value); }
      }
      /// <summary>
      /// Sets or returns the MonthYearPicker format setting
      /// </summary>
      public ExtendedMYPFormat MYPFormat {
        get { return GetMYPFormat(fCalendar); }
        set { SetMYPFormat(fCalendar, value, this); }
      }
      /// <summary>
      /// Returns the current MonthYearPicker format that combines which editor and the
      /// specific format into a single enum.
      /// </summary>
      /// <param name="pCalendar"></param>
      /// <returns></returns>
      public static ExtendedMYPFormat GetMYPFormat(BaseCalendar pCalendar) {
        // Two calendar settings fold into one value: a disabled picker gives None whatever its
        // Format, and any Format other than ManyYears is reported as FewYears.
        if (!pCalendar.EnableMonthYearPicker) {
          return ExtendedMYPFormat.None;
        } else {
          if (pCalendar.PopupMonthYearPicker.MonthYearPicker.Format == MonthYearPickerFormat.ManyYears) {
            return ExtendedMYPFormat.ManyYears;
          } else {
            return ExtendedMYPFormat.FewYears;
          }
        }
      }
      /// <summary>
      /// Changes the MonthYearPicker style encoded in a single enum
      /// </summary>
      /// <param name="pCalendar"></param>
      /// <param name="pFormat"></param>
      /// <param name="pDAL"></param>
      public static void SetMYPFormat(BaseCalendar pCalendar, ExtendedMYPFormat pFormat, DESDesignerActionList pDAL) {
        // None only disables the picker and leaves its Format unchanged, so switching it back on
        // brings the old format back unless a new one is chosen.
        if (pFormat == ExtendedMYPFormat.None) {
          pDAL.SetPropertyValue(pCalendar, "EnableMonthYearPicker", false);
          return;
        } else {
          pDAL.SetPropertyValue(pCalendar, "EnableMonthYearPicker", true);
          if (pFormat == ExtendedMYPFormat.ManyYears) {
            // Format is set on the nested MonthYearPicker object, not on the calendar, so the
            // change is recorded against that object.
            pDAL.SetPropertyValue(pCalendar.PopupMonthYearPicker.MonthYearPicker, "Format", MonthYearPickerFormat.ManyYears);
          } else {
            pDAL.SetPropertyValue(pCalendar.PopupMonthYearPicker.MonthYearPicker, "Format", MonthYearPickerFormat.FewYears);
          }
          return;
        }
      }
      //-------------------------------
      /// <summary>
      /// Sets or returns if the user can see the given column of Week Number Cells on the left side
      /// of the Calendar.
      /// </summary>
      public bool ShowWeekNumberColumn {
        get { return fCalendar.ShowWeekNumbers; }
        set { SetPropertyValue(fCalendar, "ShowWeekNumbers", value); }
      }
      /// <summary>
      /// ID of the SpecialDatesExtender to be used. This extender controls the selectability and
      /// style of Day Cells on a situation by situation basis.
      /// </summary>
      [Editor(typeof(SpecialDatesControlConnectionTypeEditor),
      typeof(UITypeEditor))]
      public string SpecialDatesControlID {
        get { return fCalendar.SpecialDatesControlID; }
        set { SetPropertyValue(fCalendar, "SpecialDatesControlID", value); }
      }
      //---------------
      /// <summary>
      /// Elicits the visual editor to edit the Day Cell Formatter.
      /// </summary>
      public void EditDayCellFormatter() {
        GarlaNia.DES.RunUITypeEditor.EditValue(fDesigner, fCalendar, "DayCellFormatter");
      }
      //-------------------
      /// <summary>
      /// Elicits the visual editor to edit the Expanded Date View's formatter
      /// </summary>
      public void EditExpandedDateFormatter() {
        GarlaNia.DES.RunUITypeEditor.EditValue(fDesigner, fCalendar, "ExpandedDateFormatter");
      }
      //---------------------
      /// <summary>
      /// True if the Today Button is to be shown.
      /// </summary>
      public bool ShowTodayButton {
        // A visible button means any placement except None. Turning the button on always places it
        // in FirstRow.
        get { return fCalendar.TodayButtonPlacement != FooterRowPlacement.None; }
        set { SetShowTodayButton(fCalendar, value, this); }
      }
      /// <summary>
      /// Changes the visibility of the Today button.
      /// </summary>
      /// <param name="pCalendar"></param>
      /// <param name="pShow"></param>
      /// <param name="pDAL"></param>
      public static void SetShowTodayButton(BaseCalendar pCalendar, bool pShow, DESDesignerActionList pDAL) {
        // Only acts when the state actually changes, so setting the current value does nothing and
        // leaves the date view alone.
        if (pShow && pCalendar.TodayButtonPlacement == FooterRowPlacement.None) {
          pDAL.SetPropertyValue(pCalendar, "TodayButtonPlacement", FooterRowPlacement.FirstRow);
          // A button added to FirstRow may crowd the Current Date View there, so its placement is
          // worked out again.
          if (pCalendar.CurrentDatePlacement == FooterRowPlacement.FirstRow) {
            CorrectCurrentDateViewPlacement(pCalendar, pCalendar.CurrentDateFormat, pDAL);
          }
        } else if (!pShow && pCalendar.TodayButtonPlacement != FooterRowPlacement.None) {
          pDAL.SetPropertyValue(pCalendar, "TodayButtonPlacement", FooterRowPlacement.None);
          // With a footer button removed, a date view in ThirdRow might now fit in FirstRow, so
          // its placement is rechecked.
          if (pCalendar.CurrentDatePlacement == FooterRowPlacement.ThirdRow) {
            CorrectCurrentDateViewPlacement(pCalendar, pCalendar.CurrentDateFormat, pDAL);
          }
        }
      }
      /// <summary>
      /// True if the Clear Button is to be shown.
      /// </summary>
      public bool ShowClearButton {
        get { return fCalendar.ClearButtonPlacement != FooterRowPlacement.None; }
        set { SetShowClearButton(fCalendar, value, this); }
      }
      /// <summary>
      /// Changes the visibility of the Clear button.
      /// </summary>
      /// <param name="pCalendar"></param>
      /// <param name="pShow"></param>
      /// <param name="pDAL"></param>
      public static void SetShowClearButton(BaseCalendar pCalendar, bool pShow, DESDesignerActionList pDAL) {
        if (pShow && pCalendar.ClearButtonPlacement == FooterRowPlacement.None) {
          pDAL.SetPropertyValue(pCalendar, "ClearButtonPlacement", FooterRowPlacement.FirstRow);
          // Same rules as the Today button: adding a button can push the date view out of
          // FirstRow, and removing one can pull it back from ThirdRow.
          if (pCalendar.CurrentDatePlacement == FooterRowPlacement.FirstRow) {
            CorrectCurrentDateViewPlacement(pCalendar, pCalendar.CurrentDateFormat, pDAL);
          }
        } else if (!pShow && pCalendar.ClearButtonPlacement != FooterRowPlacement.None) {
          pDAL.SetPropertyValue(pCalendar, "ClearButtonPlacement", FooterRowPlacement.None);
          if (pCalendar.CurrentDatePlacement == FooterRowPlacement.ThirdRow) {
            CorrectCurrentDateViewPlacement(pCalendar, pCalendar.CurrentDateFormat, pDAL);
          }
        }
      }
      /// <summary>
      /// The Current Date View format
      /// </summary>
      public ExtendedCurrentDateFormat CurrentDateFormat {
        get { return GetCurrentDateFormat(fCalendar); }
        set { SetCurrentDateFormat(fCalendar, value, this); }
      }
      /// <summary>
      /// Returns the current CurrentDateFormat format that combines which editor and the
      /// specific format into a single enum.
      /// </summary>
      /// <param name="pCalendar"></param>
      /// <returns></returns>
      public static ExtendedCurrentDateFormat GetCurrentDateFormat(BaseCalendar pCalendar) {
        // CurrentDatePlacement None means the view is hidden, whatever CurrentDateFormat holds.
        if (pCalendar.CurrentDatePlacement == FooterRowPlacement.None) {
          return ExtendedCurrentDateFormat.None;
        } else {
          switch (pCalendar.CurrentDateFormat) {
            case DateFormat.Abbreviated: return ExtendedCurrentDateFormat.Abbreviated;
            case DateFormat.AbbreviatedNoYear: return ExtendedCurrentDateFormat.AbbreviatedNoYear;
            case DateFormat.Long: return ExtendedCurrentDateFormat.Long;
            case DateFormat.LongNoYear: return ExtendedCurrentDateFormat.LongNoYear;
            case DateFormat.ShortNoYear: return ExtendedCurrentDateFormat.ShortNoYear;
            // Short and any DateFormat value not listed here both map to Short.
            default: return ExtendedCurrentDateFormat.Short;
          }
        }
      }
      /// <summary>
      /// Changes the CurrentDateFormat
      /// </summary>
      /// <param name="pCalendar"></param>
      /// <param name="pFormat"></param>
      /// <param name="pDAL"></param>
      public static void SetCurrentDateFormat(BaseCalendar pCalendar, ExtendedCurrentDateFormat pFormat, DESDesignerActionList pDAL) {
        if (pFormat == ExtendedCurrentDateFormat.None) {
          // Hiding the view keeps CurrentDateFormat, so choosing a format later reuses the
          // placement rules from scratch.
          pDAL.SetPropertyValue(pCalendar, "CurrentDatePlacement", FooterRowPlacement.None);
          return;
        } else {
          DateFormat lFormat = ConvertToDateFormat(pFormat);
          // The format must be stored before the placement is worked out, because the placement
          // depends on it.
          pDAL.SetPropertyValue(pCalendar, "CurrentDateFormat", lFormat);
          // An existing placement is kept; a default is only chosen when the view was hidden.
          if (pCalendar.CurrentDatePlacement == FooterRowPlacement.None) {
            CorrectCurrentDateViewPlacement(pCalendar, lFormat, pDAL);
          }
        }
      }
      /// <summary>
      /// This method is called when the user makes a change to the calendar to add or remove
      /// rows that effect the current date view's placement in the calendar. It knows
      /// that the rules on the Special, Clear, Today, and ShowSelection need correction.
      /// </summary>
      /// <param name="pCalendar"></param>
      /// <param name="pFormat"></param>
      /// <param name="pDAL"></param>
      public static void CorrectCurrentDateViewPlacement(BaseCalendar pCalendar, DateFormat pFormat, DESDesignerActionList pDAL) {
        // the default
        FooterRowPlacement lPlacement = FooterRowPlacement.ThirdRow;
        // Only the Short formats may share FirstRow; Abbreviated and Long always go to ThirdRow.
        if (pFormat == DateFormat.Short || pFormat == DateFormat.ShortNoYear) {
          // bottom row only has one or two buttons -- buttons that may not be visible.
          int lBottomButtons = 0;
          bool lMoreTopRowButtons = false;
          if (pCalendar.TodayButtonPlacement == FooterRowPlacement.FirstRow) {
            lBottomButtons += 1;
          } else if (pCalendar.TodayButtonPlacement != FooterRowPlacement.None) {
            lMoreTopRowButtons = true;
          }
          // only check for more buttons while none is placed in another row.
          if (!lMoreTopRowButtons) {
            if (pCalendar.ClearButtonPlacement == FooterRowPlacement.FirstRow) {
              lBottomButtons += 1;
            } else if (pCalendar.ClearButtonPlacement != FooterRowPlacement.None) {
              lMoreTopRowButtons = true;
            }
          }
          if (!lMoreTopRowButtons) {
            if (pCalendar.ShowSelectionButtonPlacement == FooterRowPlacement.FirstRow) {
              lBottomButtons += 1;
            } else if (pCalendar.ShowSelectionButtonPlacement != FooterRowPlacement.None) {
              lMoreTopRowButtons = true;
            }
          }
          if (!lMoreTopRowButtons) {
            if (pCalendar.SpecialButtonPlacement == FooterRowPlacement.FirstRow) {
              lBottomButtons += 1;
            } else if (pCalendar.SpecialButtonPlacement != FooterRowPlacement.None) {
              lMoreTopRowButtons = true;
            }
          }
          if (!lMoreTopRowButtons) {
            // Threshold is 2 for Short and 3 for ShortNoYear. For example, Today and Clear in
            // FirstRow count as 2 buttons: Short goes to ThirdRow, while ShortNoYear stays in
            // FirstRow.
            int lRequiredButtonsBottomRow = (pFormat == DateFormat.ShortNoYear) ? 3 : 2;
            if (lBottomButtons < lRequiredButtonsBottomRow) {
              lPlacement = FooterRowPlacement.FirstRow;
            }
          }
        }
        pDAL.SetPropertyValue(pCalendar, "CurrentDatePlacement", lPlacement);
      }
      /// <summary>
      /// A singlular converter.
      /// </summary>
      /// <param name="pFormat"></param>
      /// <returns></returns>
      public static DateFormat ConvertToDateFormat(ExtendedCurrentDateFormat pFormat) {
        switch (pFormat) {
          case ExtendedCurrentDateFormat.Abbreviated: return DateFormat.Abbreviated;
          case ExtendedCurrentDateFormat.AbbreviatedNoYear: return DateFormat.AbbreviatedNoYear;
          case ExtendedCurrentDateFormat.Long: return DateFormat.Long;
          case ExtendedCurrentDateFormat.LongNoYear: return DateFormat.LongNoYear;
          case ExtendedCurrentDateFormat.ShortNoYear: return DateFormat.ShortNoYear;
          // Short and any value not listed here both map to Short, which mirrors
          // GetCurrentDateFormat.
          default: return DateFormat.Short;
        }
      }
    }
  }
}
