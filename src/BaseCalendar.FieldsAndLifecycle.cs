namespace GarlaNia.DES {
  using System;
  using System.ComponentModel;
  using System.ComponentModel.Design;
  using System.Drawing.Design;
  using System.Globalization;
  using System.Xml.Serialization;
  using System.Drawing;
  using System.Web.UI;
  using System.Web.UI.HtmlControls;
  using System.Web.UI.WebControls;

    /*
   * This is the shared base class for DES Calendar and DES PopupCalendar.
   *
   */
  /// <summary>
  /// This is a user selectable calendar.  It is a composite of HTML tags and buttons cooperating
  /// to offer navigation among and the selection of dates.
  /// <br/>
  /// The user can show the following commands:
  /// Move to next and previous month. Move to the previous {JumpBy} months - or all by years.
  /// Move to the next {JumpBy} months - or all by year. 
  /// Move to the next and previous year.
  /// Show the Year and Month in a popup picker where the user can change them.
  /// Select today's date.
  /// <br/>
  /// Runs client-side when possible to offer additional features.
  /// </summary>
  abstract public partial class BaseCalendar : BasePopupPanel, IPostBackEventHandler, IRenderAtDesignTime,
    IExpandedPropertiesEditor, IMouseOverEffect, IClientSideCreatesHTML, ICallbackEventHandler
  {
    protected DateTime fTodaysDate = DateTime.MinValue;
    
    protected DateTime fSpecialDate = DateTime.MinValue;
    protected DateTime fMinDate=DateTime.MinValue;
    protected DateTime fMaxDate=DateTime.MinValue;
    protected FirstDayOfWeek fFirstDayOfWeek = FirstDayOfWeek.Default;
    protected InitialMonthViewMode fInitialMonthViewMode = InitialMonthViewMode.Selected;
    protected DateTime fInitialMonthView = DateTime.MinValue;
    protected int fMultiMonthRowCount = 1;
    protected int fMultiMonthColumnCount = 1;
    protected string fMultiMonthContainerCssClass = "DES_CalMultiMonthContainer";
    protected MultiMonthTitleFormat fMultiMonthTitleFormat = MultiMonthTitleFormat.Full;
    protected string fMultiMonthHeaderCssClass = "DES_CalMultiMonthHeader";
    protected HorizontalAlign fMultiMonthHeaderHorizontalAlign = HorizontalAlign.Center;
    protected bool fShowOtherMonthDays = true;
    protected bool fShowOtherMonthWeeks = true;
    protected bool fShowWeekendDays = true;
    protected Color fFocusBorderColor = Color.Empty;
    protected string fWeekRowsCssClass = "!DES_CalWeekRowsTable";
    protected string fDayCssClass = "DES_CalDay";
    protected string fOtherMonthDayCssClass = "DES_CalOtherMonthDay";
    protected string fSelectedCssClass = "+DES_CalSelected";
    protected internal string fSelectedCssClassPlus = " DES_CalSelected";
    protected string fSelectedOtherMonthCssClass = "";
    protected internal string fSelectedOtherMonthCssClassPlus = "";
    protected string fTodayCssClass = "+DES_CalToday";
    protected internal string fTodayCssClassPlus = " DES_CalToday";
    protected string fSpecialCssClass = "+DES_CalSpecialDay";
    protected internal string fSpecialCssClassPlus = " DES_CalSpecialDay";
    protected string fOutsideRangeCssClass = "DES_CalOutsideRangeDay";
    protected Color fWeekendBackground = Color.Empty;
    protected bool fWeekendBackgroundOnOtherMonths = true;
    protected bool fWeekendBackgroundOnTodayCell = true;
    protected bool fWeekendBackgroundOnSpecialCell = true;
    protected DayCellBorderSides fDayCellBorderSides = DayCellBorderSides.Both;
    protected string fMouseOverCssClass = "+DES_CalMouseOver";
    protected internal string fMouseOverCssClassPlus = " DES_CalMouseOver";
    protected string fMouseOverBordersCssClass = "DES_CalMouseOverBorders";
    protected HorizontalAlign fDayHorizontalAlign = HorizontalAlign.Right;
    protected VerticalAlign fDayVerticalAlign = VerticalAlign.Middle;
    protected string fWeekRowCellHeight = "";
    protected int fWeekRowAutoCellHeightLimit = 30;
    protected int fWeekRowsCellPadding = 2;
    protected string fDayCellFormatting = "";
    protected string fDayCellFormattingLookupID = "";

    protected bool fShowHeader = true;
    protected string fHeaderCssClass = "DES_CalHeader";
    protected string fHeaderRowsCssClass = "DES_CalHeaderRows";
    protected VerticalAlign fHeaderVerticalAlign = VerticalAlign.Middle;
    protected string fHeaderRowHeight = "";
    protected bool fEnableMonthYearPicker = true;
    protected string fMYPButtonToolTip = "{0}";
    protected string fMYPButtonToolTipLookupID = "";
    protected ShowYear fShowYear = ShowYear.NextToMonth;
    protected HorizontalAlign fMonthYearHorizontalAlign = HorizontalAlign.Center;
    protected string fMultipleMonthsSeparator = "&nbsp;-&nbsp;";
    protected HeaderButtonHorzPlacement fIncrementalButtonHorzPlacement = HeaderButtonHorzPlacement.Surround;
    protected HeaderButtonVertPlacement fIncrementalButtonVertPlacement = HeaderButtonVertPlacement.NextToMonth;
    protected string fPrevMonthButtonImageUrl = "{APPEARANCE}/Date And Time/LeftCmd_3DBlue.GIF";
    protected string fNextMonthButtonImageUrl = "{APPEARANCE}/Date And Time/RightCmd_3DBlue.GIF";
    protected string fPrevMonthButtonToolTip = "{0}";
    protected string fPrevMonthButtonToolTipLookupID = "";
    protected string fNextMonthButtonToolTip = "{0}";
    protected string fNextMonthButtonToolTipLookupID = "";
    protected string fPrevMonthButtonText = "&lt;";
    protected string fPrevMonthButtonTextLookupID = "";
    protected string fNextMonthButtonText = "&gt;";
    protected string fNextMonthButtonTextLookupID = "";
    protected string fIncrementalButtonCssClass = "DES_CalMonthButton";
    protected HeaderButtonVertPlacement fJumpButtonVertPlacement = HeaderButtonVertPlacement.NextToMonth;
    protected string fJumpBackButtonImageUrl = "{APPEARANCE}/Date And Time/LeftCmd2_3DBlue.GIF";
    protected string fJumpForwardButtonImageUrl = "{APPEARANCE}/Date And Time/RightCmd2_3DBlue.GIF";
    protected string fJumpBackButtonToolTip = "{0}";
    protected string fJumpBackButtonToolTipLookupID = "";
    protected string fJumpForwardButtonToolTip = "{0}";
    protected string fJumpForwardButtonToolTipLookupID = "";
    protected string fJumpBackButtonText = "&lt;&lt;";
    protected string fJumpBackButtonTextLookupID = "";
    protected string fJumpForwardButtonText = "&gt;&gt;";
    protected string fJumpForwardButtonTextLookupID = "";
    protected string fJumpButtonCssClass = "DES_CalYearButton";
    protected string fHeaderButtonCellWidth = "15px";
    protected string fHeaderButtonInset = "3px";
    protected string fHeaderButtonPairGap = "5px";
    protected string fHelpButtonImageUrl = "{APPEARANCE}/Shared/HelpCmd.GIF";
    protected string fHelpButtonToolTip = "{0} - show commands";
    protected string fHelpButtonToolTipLookupID = "";
    protected string fHelpButtonText = "?";
    protected string fHelpButtonTextLookupID = "";
    protected string fHelpButtonCssClass = "DES_CalHelpButton";
    protected int fHelpPopupOnMouseOverDelay = -1;
    protected string fCloseButtonImageUrl = "{APPEARANCE}/Shared/CloseCmd.GIF";
    protected string fCloseButtonToolTip = "{0} without applying the selection";
    protected string fCloseButtonToolTipLookupID = "";
    protected string fCloseButtonText = "[x]";
    protected string fCloseButtonTextLookupID = "";
    protected string fCloseButtonCSSClass = "DES_CalCloseButton";

    protected bool fShowDayHeader = true;
    protected DayNameFormat fDayNameFormat = DayNameFormat.Short;
    protected HorizontalAlign fDayHeaderHorizontalAlign = HorizontalAlign.Center;
    protected VerticalAlign fDayHeaderVerticalAlign = VerticalAlign.Middle;
    protected string fDayHeaderHeight = "";
    protected string fDayHeaderCssClass = "DES_CalDayHeader";
    protected string fDayHeaderCellCssClass = "DES_CalDayHeaderCell";

    protected int fSideGaps = 1;
    protected int fBottomGap = 1;
    protected bool fUseMonthChangeEffect = true;
    protected bool fUseShadowEffect = true;
    protected bool fKeyboardControl = true;
    protected ArrowKeyMode fLeftRightArrowKeyMode = ArrowKeyMode.ChangeAtBorders;
    protected ArrowKeyMode fUpDownArrowKeyMode = ArrowKeyMode.StopAtBorders;
    protected string fPrevMonthCommandName = "Previous Month";
    protected string fPrevMonthCommandNameLookupID = "";
    protected string fPrevMonthCommandKeys = "PAGEDOWN";
    protected string fPrevMonthCommandKeysLookupID = "";
    protected string fNextMonthCommandName = "Next Month";
    protected string fNextMonthCommandNameLookupID = "";
    protected string fNextMonthCommandKeys = "PAGEUP";
    protected string fNextMonthCommandKeysLookupID = "";
    protected string fJumpBackCommandName = "Back {1} months";
    protected string fJumpBackCommandNameLookupID = "";
    protected string fJumpBackCommandKeys = "END";
    protected string fJumpBackCommandKeysLookupID = "";
    protected string fJumpForwardCommandName = "Forward {1} months";
    protected string fJumpForwardCommandNameLookupID = "";
    protected string fJumpForwardCommandKeys = "HOME";
    protected string fJumpForwardCommandKeysLookupID = "";
    public short fJumpBy = 12;
    protected string fMYPCommandName = "Month Year Picker";
    protected string fMYPCommandNameLookupID = "";
    protected string fMYPCommandKeys = "M";
    protected string fMYPCommandKeysLookupID = "";
    protected string fHelpCommandName = "Help";
    protected string fHelpCommandNameLookupID = "";
    protected string fHelpCommandKeys = "?";
    protected string fHelpCommandKeysLookupID = "";
    protected string fCloseCommandName = "Close";
    protected string fCloseCommandNameLookupID = "";
    protected string fCloseCommandKeys = "ESC";
    protected string fCloseCommandKeysLookupID = "";
    protected string fTodayCommandName = "Today";
    protected string fTodayCommandNameLookupID = "";
    protected string fTodayCommandKeys = "T";
    protected string fTodayCommandKeysLookupID = "";
    protected string fSpecialCommandName = "Special";
    protected string fSpecialCommandNameLookupID = "";
    private string fSpecialCommandKeys = "S";
    protected string fSpecialCommandKeysLookupID = "";
    protected string fClearCommandName = "Clear";
    protected string fClearCommandNameLookupID = "";
    protected string fClearCommandKeys = "DELETE";
    protected string fClearCommandKeysLookupID = "";
    protected string fShowSelectionCommandName = "Show";
    protected string fShowSelectionCommandNameLookupID = "";
    protected string fShowSelectionCommandKeys = "SPACE";
    protected string fShowSelectionCommandKeysLookupID = "";
    protected string fApplyCommandName = "Apply";
    protected string fApplyCommandNameLookupID = "";
    protected string fApplyCommandKeys = "ENTER";
    protected string fApplyCommandKeysLookupID = "";
    protected string fKeyToolTipTemplate = "{1}(Keyboard shortcut: {0})";
    protected string fKeyToolTipTemplateLookupID = "";
    protected string fCommandAreaCssClass = "DES_CalCommands";
    protected string fCommandButtonCellWidth = "60px";
    protected string fCommandButtonCssClass = "DES_CalCommandButton";
    protected string fCommandButtonInset = "3px";
    protected string fCommandAreaRowHeight = "";
    protected VerticalAlign fCommandButtonVerticalAlign = VerticalAlign.Middle;
    protected string fTodayButtonText = "&nbsp;{0}&nbsp;";
    protected string fTodayButtonTextLookupID = "";
    protected string fTodayButtonImageUrl = "";
    protected string fTodayButtonToolTip = "Select today's date";
    protected string fTodayButtonToolTipLookupID = "";
    protected string fSpecialButtonText = "&nbsp;{0}&nbsp;";
    protected string fSpecialButtonTextLookupID = "";
    protected string fSpecialButtonImageUrl = "";
    protected string fSpecialButtonToolTip = "Select the {0} date";
    protected string fSpecialButtonToolTipLookupID = "";
    protected string fClearButtonText = "&nbsp;{0}&nbsp;";
    protected string fClearButtonTextLookupID = "";
    protected string fClearButtonImageUrl = "";
    protected string fClearButtonToolTip = "{0} the selection";
    protected string fClearButtonToolTipLookupID = "";
    protected bool fClearCommandAllowed = true;
    protected string fShowSelectionButtonText = "&nbsp;{0}&nbsp;";
    protected string fShowSelectionButtonTextLookupID = "";
    protected string fShowSelectionButtonImageUrl = "";
    protected string fShowSelectionButtonToolTip = "Show the selected date";
    protected string fShowSelectionButtonToolTipLookupID = "";
    protected string fApplyButtonText = "&nbsp;{0}&nbsp;";
    protected string fApplyButtonTextLookupID = "";
    protected string fApplyButtonImageUrl = "";
    protected string fApplyButtonToolTip = "{0} the selected date"; 
    protected string fApplyButtonToolTipLookupID = "";
    protected DateFormat fCurrentDateFormat = DateFormat.Abbreviated;
    protected string fCurrentDateCellWidth = "";
    protected string fCurrentDateCssClass = "DES_CalCurrentDateLabel";
    protected string fFooterText = "";
    protected string fFooterTextLookupID = "";
    protected string fFooterTextCssClass = "DES_CalFooter";
    protected internal string fFooterTextCssClassPlus = " DES_CalFooter";
    protected HorizontalAlign fFooterTextHorizontalAlign = HorizontalAlign.Center;
    protected string fWeekNumberColTitle="";
    protected string fWeekNumberColTitleLookupID="";
    protected HorizontalAlign fWeekNumberHorizontalAlign = HorizontalAlign.Right;
    protected string fWeekNumberCssClass="DES_CalWeekNumbers";
    protected string fOnSelectionChangedScript = "";
    protected string fOnMonthViewChangedScript = "";
    protected AllChangesNotify fAllChangesNotify = AllChangesNotify.Auto;


    protected bool fEnableContextMenu = true;
    protected string fCallbackStatusMsg = "Updating";
    protected string fCallbackStatusMsgLookupID = "";

    protected short fLastMonthViewed = -1;
    protected short fLastYearViewed = -1;
    protected bool fSupportsKeyCommandsB = true;
    internal bool fPostBackVisibleState = true;

    private string fSelCIdFromFillInMonth = "";
    private string fCallbackArgument = "";

    public BaseCalendar() {
      CssClass = "DES_CalControl";
    }

    // process the sub objects when they parse us
    protected override void AddParsedSubObject(object pObject) {
      // Literal text between the inner tags is dropped rather than added as a child.
      if (pObject is System.Web.UI.LiteralControl) {
        return;
      }
      if (pObject is CalendarContextMenu) {
        // Only the first context menu, picker or formatter found is kept; later duplicates of the
        // same type are ignored.
        if (fContextMenu == null)
          fContextMenu = (CalendarContextMenu)pObject;	
        return;
      } else if (pObject is PopupMonthYearPickerForCalendar) {
        if (fPopupMonthYearPicker == null)
          fPopupMonthYearPicker = (PopupMonthYearPickerForCalendar)pObject;
        // The owner is set on every picker seen, including a duplicate that is not kept.
        fPopupMonthYearPicker.fOwner = this;
        return;
      } else if (pObject is CellSpecialDatesFormatter) {
        if (fDayCellFormatter == null)
          fDayCellFormatter = (CellSpecialDatesFormatter)pObject;
      } else if (pObject is ExpandedSpecialDatesFormatter) {
        if (fExpandedDateFormatter == null)
          fExpandedDateFormatter = (ExpandedSpecialDatesFormatter)pObject;
       } else
          base.AddParsedSubObject(pObject);
    }

  #region -------------- Public Properties/Methods -----------------

    /// <summary>
    /// Forgets the month viewed and ignores the data posted back to the calendar.
    /// </summary>
    public virtual void IgnorePostBack() {
      // -1 marks the month and year as unknown, which also keeps the month view change check from
      // firing on this request.
      fLastMonthViewed = -1;
      fLastYearViewed = -1;
      fIgnorePostBack = true;
    }

    bool HasViewChangedEvent {
      get {
        // Either the current or the obsolete event name counts, since both back the same
        // notification.
        return fMonthViewChangedEvent != null || fOnMonthViewChangedEvent != null;
      } // get
    } // HasViewChangedEvent
	
	/// <value>Called whenever the Month View changes.
	/// </value>	
    [
    Description("Fires on post back when the month view has changed."), 
    Category("PostBacks and CallBacks")
    ]
    public event GarlaNia.DES.MonthViewChangedEventHandler MonthViewChanged {
      add { fMonthViewChangedEvent += value; }
      remove { fMonthViewChangedEvent -= value; }
    }
    /// <value>
    /// Old event name for compatiblity.
    /// </value>
    [ Obsolete ("New property name  MonthViewChanged. This event still works."),
    EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public event MonthViewChangedEventHandler OnMonthViewChanged {
      add { fOnMonthViewChangedEvent += value; }
      remove { fOnMonthViewChangedEvent -= value; }
    }
	/// <value>Called when one of the Commands is invoked.
	/// </value>		
	[
    Description("Used by buttons added to the DayCellFormatter and ExpandedDateFormatter that uses the Format=Table."), 
	Category("PostBacks and CallBacks")
	]
    public event CommandEventHandler Command {
      add { fCommandEvent += value; }
      remove { fCommandEvent -= value; }
    }

	/// <summary>
	/// The access key of the calendar.
	/// </summary>
    [
    Category("Accessibility"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 10)
  ]
    public override string AccessKey {
	  get {return base.AccessKey;}
	  set {
          base.AccessKey=value;
        }
	}
	/// <summary>
	/// The tab index of the calendar.
	/// </summary>
    [
    Category("Accessibility"),
    DefaultValue(typeof(short), "0"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 20),
    NotifyParentProperty(true)
    ]
    public override short TabIndex {
	  get {return fTabIndex;}
	  set {fTabIndex = value;}
	}
    /// <summary>
    /// The id of this control.  
    /// </summary>
    [
    Category("Control ID"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 0)
    ]
    public override string ID {
      get { return base.ID; }
      set {
        base.ID = value;
        // Child IDs follow the calendar ID, e.g. "Cal1" gives "Cal1_CM" and "Cal1_MYP", so they
        // are renamed whenever the ID changes.
        if (fContextMenu != null) {
          fContextMenu.ID = ID + "_CM";
        }
        if (fPopupMonthYearPicker != null) {
          fPopupMonthYearPicker.ID = ID + "_MYP";
        }
      }
    }

    /// <summary>
    /// Calendar requires ViewState be set, so this overrides base behavior to make sure it is always set 
    /// </summary>
	[
	Browsable(false),
	EditorBrowsable(EditorBrowsableState.Never),
	]
    public override bool EnableViewState {
      get { return base.EnableViewState; } 
      set {
        // Setting false throws; any assignment stores true.
        if (value == false ) throw new ArgumentException("Calendar requires EnableViewState to be true.");
        base.EnableViewState = true;
      }
    }

    /// <summary>
    /// Wrap never works on Popup Calendars so we are hiding the property.
    /// </summary>
    [
    Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    ]
    public override bool Wrap {
      get {
        return base.Wrap;
      } set {
        base.Wrap = value;
      }
    }

    /// <summary>
    /// Default Button never works on Popup Calendars so we are hiding the property.
    /// </summary>
	[
	DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
	Browsable(false),
	EditorBrowsable(EditorBrowsableState.Never),
	]
    public override string DefaultButton {
      get {
        return base.DefaultButton;
      } 
      set {
        base.DefaultButton = value;
      }
    } // DefaultButton


    #endregion

    #region ----------------- Server-side ------------------------------------------

	#region Server-side Control Lifecycle
    /// <summary>
    /// Creates child objects that will be used to read/write to.
    /// </summary>
    protected override void CreateChildControls() {
      base.CreateChildControls();
      // The flag is set here because this override would otherwise leave it unset and
      // EnsureChildControls would run this again.
      ChildControlsCreated = true; // override causes this to be necessary
      
      CreateContextMenu();

      // Popup Month Year Picker is a special control that always exists
      // to support: a) expanded days, and b) MonthYearPicker
      if (fPopupMonthYearPicker == null) {
        fPopupMonthYearPicker = new PopupMonthYearPickerForCalendar(this);
      }
	} // CreateChildControls

    /// <summary>
    /// Arranges the loading of data
    /// </summary>
    /// <param name="e"></param>
    protected override void OnLoad(System.EventArgs e) {
      base.OnLoad (e);
      // Children must exist before posted data is read into them.
      EnsureChildControls();
      LoadDataOnPostBack();
    } // OnLoad
    /// <value>
    /// Loads in data from the Request.Form, and any other persisted date to recreate the view before changes.
    /// This only does work once, no matter how many times its invoked.  Invoked in OnLoad and when any controls
    /// are invoked that need access.
    /// </value>
    protected virtual void LoadDataOnPostBack() {
      // When a subclass says visibility does not matter, data is always read; otherwise both the
      // current Visible flag and the visible state from the last postback must be true.
      bool lMustVisible = !LoadDataMustBeVisible() || (Visible && fPostBackVisibleState);
      // Be very careful about low level data validations for Visible, EditMode, Enabled, etc.
      // They can cause loops where EnsureChildControls is called again by properties.
      // This is a special method to retrieve form data and not normal work for code.

      if (!fDataLoaded && Page != null && this.Context != null) { // LoadPostBackData won't work without them.
        if (lMustVisible && (Page.IsPostBack || Page.IsCallback)) {
          // don't check Enabled property since an overriding may be disabling.
          if (!fIgnorePostBack) {
            // The flag is set before reading so that any property access during the read that
            // calls back into this method returns without reading twice.
            fDataLoaded = true;
            GetSelectionOnPostBack();
          }
        }
      }
      // Set on every path, so later calls do nothing even when nothing was read because of a
      // non-postback, an invisible control or IgnorePostBack.
      fDataLoaded = true;

    }
    /// <value>Subclasses of BaseCalendar should override to determine when it can
	/// read any hidden data that is on the form (not in the POST data).
    /// </value>
    protected virtual bool LoadDataMustBeVisible() {
      return true;
    }
    /// <summary>
    /// Get the Date Selection and use it to setup state.
    /// </summary>
    protected virtual void GetSelectionOnPostBack() {

      // The previous view is captured before the form field overwrites it, so the two can be
      // compared once the new view is read.
      int lCurrentMonth = fLastMonthViewed;
      int lCurrentYear = fLastYearViewed;
      bool lNewSelectionB = ConvertFormFieldToProperty();
      if (lNewSelectionB) OnSelectedDateChanged(); 

      // Invoke OnMonthViewChanged if the month viewed changed.
      if (lCurrentMonth != -1 && HasViewChangedEvent) {
	    if (lCurrentMonth != fLastMonthViewed || lCurrentYear != fLastYearViewed ) InvokeMonthViewChanged(false, false);
      }
    }
    /// <summary>
    /// Called on PostBack to update the Date from the Postback data
    /// from the client.
    /// </summary>
    protected virtual bool ConvertFormFieldToProperty() {
      if (! CanOutputClientSideScripts()) return false;

      // Grabbing the data.
      string lMonthYearView=Page.Request.Form[UniqueID + "_MonthView"];
      // If the hidden field is missing, don't process!
      
      if (lMonthYearView != null && lMonthYearView.Length > 0) {
        // Break down the _MonthView field
        try {
          // The view arrives as "year|month", e.g. "2024|3"; any other shape, or a part that does
          // not fit a short, is rethrown as an illegal modification of the field.
          string[] lValues = lMonthYearView.Split('|');
          if (lValues.Length != 2)
            throw new Exception("_MonthView field incorrectly defined.");
          fLastYearViewed = Convert.ToInt16(lValues[0]);
          fLastMonthViewed = Convert.ToInt16(lValues[1]);
          fLastViewUpdated = true;  // reset since we got a new view.
        } catch (Exception e) {
          throw new Exception("The user has illegally modified the _MonthView field in the Calendar that was passed back to the server.", e);
        }
      } else return false;

      // Reading the month view never counts as a new selection, so this returns false on every
      // path; callers only raise the selection change event when a subclass override reports one.
      return false;
    }
    /// <summary>
    /// Writes the hidden data fields and the hidden field holding the month viewed.
    /// </summary>
    /// <param name="pWriter"></param>
	protected virtual void ConvertPropertyToFormField(HtmlTextWriter pWriter) {
      // Hidden data fields are written first, ahead of the month view field.
      pWriter.Write(this.GetHiddenDataFields());

      System.DateTime ltxDateTime = CurrentMonthViewed;

	  // The value is written as "year|month", e.g. "2024|3", which is the exact shape
	  // ConvertFormFieldToProperty splits on '|' when posted back.
	  pWriter.Write(string.Format("<input type='hidden' id='{0}_MonthView' name='{1}_MonthView' value='{2}' />\n", 
        this.ClientID, this.UniqueID, ltxDateTime.Year.ToString() + "|" + ltxDateTime.Month.ToString() ));
    }
    /// <summary>
    /// Calendar needs this flag on so hidden data is available.  Also, overriding sub-controls need it on.
    /// </summary>
    protected override void OnPreRender(System.EventArgs pEventArgs) {
      // Checked again at render time since the setter alone cannot cover a false value reaching
      // the base; design mode is exempt.
      if (! fInDesignModeB && ! EnableViewState) {
        throw new System.InvalidOperationException(GetName() + " requires EnableViewState = true on itself and controls that own it.");
      }
      base.OnPreRender (pEventArgs); 	  
    }

    /// <summary>
    /// This routine is where you create all your child objects that you will be 
    /// rendering along with this object. You class may not result in HTML
    /// that needs children.  It may be combining them all together. It therefore
    /// may have children from the parent class that you don't want. 
    /// 
    /// First call the super class before adding anything.
    /// Next, create the various controls based on the setup of the DrawState.  If
    /// the DrawState doesn't require a control, don't create it.
    /// Next, then set is RenderVisibility to either true or false.
    /// 
    /// Do Not to set text, or add the controls to the control collection. That occurs
    /// in ApplyPropertiesToControls.
    /// </summary>
    protected override void CreateRemainingChildControls() {
      base.CreateRemainingChildControls();
      
	    // Recall: fPopupMonthYearPicker is created in CreateChildControls
      if (fPopupMonthYearPicker != null) {
        // Renamed again here in case the ID was set before the picker existed.
        fPopupMonthYearPicker.ID = ID + "_MYP";
      }

      CreateCalendarControls();

      // In VS.NET, making it a child WebControl causes problems with the Designer, so we create it on the fly
      // and don't cause VS.NET problems either.
      if (! fInDesignModeB && fContextMenu != null) {    
        fContextMenu.ID = ID + "_CM";
        Controls.Add(fContextMenu);
      }
    } // CreateRemainingChildControls
	
    /// <summary>
    /// This sets all the semi-static properties in all the child objects.
    /// These are things that can generally go in an ECMA style sheet.
    /// 
    /// These are typically properties that can't be set in ApplyPropertiesToChildControls because
    /// the sub controls are not yet created.  They aren't control properties themselves.
    /// </summary>
    protected override void ApplyPropertiesToControls() {
      base.ApplyPropertiesToControls();
      // Setup controls that cannot be controlled by CSS
	  if (! fInDesignModeB) {
        // Keyboard commands need client scripts, event attachment, and either focus support on
        // tables or a popup calendar parent.
        fSupportsKeyCommandsB = KeyboardControl && CanOutputClientSideScripts() &&
          fDESPage.Browser.SupportsAttachEventOrAddEventListener &&
          (fDESPage.Browser.SupportsFocusOnTable || (Parent is BasePopupCalendar));
      
        // If the OnMonthViewChanged event must be invoked then
        // read the value before we show the first view!
        if (AlwaysInvokeOnMonthViewChangedEvent || UseCallbackOnMonthChange()) InvokeMonthViewChanged(false, false);
        
        // Preset any value only to a Date that won't be modified on LoadPostBackData
        // which changes if the previous month was shown.
        if (fLastMonthViewed != -1 && ! fLastViewUpdated && ! IsEmpty && ! AutoPostBackOnMonthViewChange ) {
            fLastMonthViewed = Convert.ToInt16(SelectedDate.Month);
            fLastYearViewed = Convert.ToInt16(SelectedDate.Year);
        }
      }

      // Widths are prepared before the sections are set up, and fonts and widths are copied into
      // nested controls only after every section exists.
      PrepareWidths();
      SetupOverall();
		  SetupHeader();
      SetupDayHeader();
	    SetupWeekRows();
      SetupMultiMonthHeaders();
      SetupCommandsArea();
      SetupFooter();
      SetupContextMenu();
      
		// copy the styles to the sub controls
      CopyFontsIntoNestedControls();
	  CopyWidthsIntoNestedControls();


      if (! fInDesignModeB) {
        if (InitiallyVisible) {
          // Init the dates for the calendar. This also sets the selected cell!
          FillInMonth(true);
        }
        
        SetupExpandedFormatterPopup();
      }    
    } // ApplyPropertiesToControls

    protected override void SetupClientSideCultureInfo(ClientSideCultureInfo pClientSideCultureInfo) {
      fDESPage.MoreCultureInfo.Include(ClientSideCultureInfo.Feature.AbbrevMonthNames);
      fDESPage.MoreCultureInfo.Include(ClientSideCultureInfo.Feature.LongMonthNames);
      fDESPage.MoreCultureInfo.Include(ClientSideCultureInfo.Feature.AbbrevWeekDays);
      fDESPage.MoreCultureInfo.Include(ClientSideCultureInfo.Feature.LongWeekDays);
      fDESPage.MoreCultureInfo.Include(ClientSideCultureInfo.Feature.ShortDate);
      fDESPage.MoreCultureInfo.Include(ClientSideCultureInfo.Feature.WeekRules);
    }
    protected override void SetupStyleSheetFiles(StyleSheetManager pStyleSheetManager)	{
      pStyleSheetManager.Include(StyleSheetFiles.Calendar);
      if (!fInDesignModeB) {
        // The special dates style sheet is included only when a special dates control is
        // connected.
        SpecialDates ls = (SpecialDates)SpecialDatesConnection.ControlInstance;
        if (ls != null) pStyleSheetManager.Include(StyleSheetFiles.SpecialDates);
      }
	  }
    protected override MainObjectType GetMainObjectType() {
      return MainObjectType.Calendar;
    } 
	#endregion
	
    #endregion

  } // Interface of BaseCalendar
} // namespace
