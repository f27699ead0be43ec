using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Security.Principal;

namespace GarlaNia.DES
{
    /// <summary>
    /// A popup calendar for the web that works on all browsers.
    /// 
    ///  BaseCalendar handles all the HTML generation.
    /// </summary>
    [
    DefaultEvent("DateChanged"),
    Designer(typeof(CalendarDesigner)),
    CategoryOrder("Control ID|Week Rows|Week Rows - Day Cell Layout|Week Rows - Day Cell Style|Overall Appearance|Header|Header - Month Navigation|Header - Month and Year|Header - Other Commands|Day Header|Command Area Appearance|Command Area Buttons|Current Date View|Footer|Multiple Months View|Week Number Column|Context Menu|Data|Special Dates|Month Viewed|Behavior|Shared Control|Postbacks and Callbacks|Client-Side Hooks|Commands|Keyboard|Accessibility"),
    ParseChildren(true), // property tags over "PersistChildren"
    PersistChildren(false),
    ControlBuilderAttribute( typeof( CalendarControlBuilder ) )
	]
    public abstract partial class BaseCalendar : BasePopupPanel, IPostBackEventHandler, IRenderAtDesignTime, IExpandedPropertiesEditor, IMouseOverEffect, IClientSideCreatesHTML, System.Web.UI.ICallbackEventHandler   
    {
        /// <summary>
        /// Added to the control's ID to name the month-view element.
        /// </summary>
        protected internal const string cMonthViewIDModifier = "_MV";
        /// <summary>
        /// Default width of the week number column. The day-cell width default sits beside it; the
        /// unit is not stated here.
        /// </summary>
        protected const int cDefaultWeekNumberColWidth = 20;
        protected const int cDefaultDayCellColWidth = 23;
        /// <summary>
        /// Default width of one character in the day header, kept with the other width defaults.
        /// </summary>
        protected const int cDefaultCharWidthInDayHeader = 10;
        #region private/protected fields
        protected MultiMonthOrdering fMultiMonthOrdering;
        protected bool fMultiMonthFullSpecialDateFormatting;
        protected bool fShowOutsideRangeDays;  
        protected bool fShowGridLines;
        protected bool fWeekendBackgroundOnSelectedCell;
        protected int fDayCellWidth;
        protected int fWeekRowsCellSpacing;

        protected string fLookedupDayCellFormatting;
        protected string fLookedupMYPButtonToolTip;
        protected bool fAbbreviatedMonths;
        protected string fLookedupPrevMonthButtonToolTip;
        protected string fLookedupNextMonthButtonToolTip;
        protected string fLookedupPrevMonthButtonText;
        protected string fLookedupNextMonthButtonText;
        protected HeaderButtonHorzPlacement fJumpButtonHorzPlacement;
        protected string fLookedupJumpBackButtonToolTip;
        protected string fLookedupJumpForwardButtonToolTip;
        protected string fLookedupJumpBackButtonText;
        protected string fLookedupJumpForwardButtonText;
        protected HeaderButtonHorzPlacement fHelpButtonHorzPlacement;
        protected HeaderButtonVertPlacement fHelpButtonVertPlacement;
        protected string fLookedupHelpButtonToolTip;
        protected string fLookedupHelpButtonText;
        protected bool fHelpPopupOnMouseOver;
        protected HeaderButtonHorzPlacement fCloseButtonHorzPlacement;
        protected HeaderButtonVertPlacement fCloseButtonVertPlacement;
        protected string fLookedupCloseButtonToolTip;
        protected string fLookedupCloseButtonText;
        protected int fTopGap;

        protected string fLookedupPrevMonthCommandName;
        protected string fLookedupPrevMonthCommandKeys;
        protected string fLookedupNextMonthCommandName;
        protected string fLookedupNextMonthCommandKeys;
        protected string fLookedupJumpBackCommandName;
        protected string fLookedupJumpBackCommandKeys;
        protected string fLookedupJumpForwardCommandName;
        protected string fLookedupJumpForwardCommandKeys;
        protected string fLookedupMYPCommandName;
        protected string fLookedupMYPCommandKeys;
        protected string fLookedupHelpCommandName;
        protected string fLookedupHelpCommandKeys;
        protected string fLookedupCloseCommandName;
        protected string fLookedupCloseCommandKeys;
        protected string fLookedupTodayCommandName;
        protected string fLookedupTodayCommandKeys;
        protected string fLookedupSpecialCommandName;
        protected string fLookedupSpecialCommandKeys;
        protected string fLookedupClearCommandName;
        protected string fLookedupClearCommandKeys;
        protected string fLookedupShowSelectionCommandName;
        protected string fLookedupShowSelectionCommandKeys;
        protected string fLookedupApplyCommandName;
        protected string fLookedupApplyCommandKeys;
        protected string fLookedupKeyToolTipTemplate;

        protected FooterRowPlacement fTodayButtonPlacement;
        protected string fLookedupTodayButtonText;
        protected string fLookedupTodayButtonToolTip;
        protected FooterRowPlacement fSpecialButtonPlacement;
        protected string fLookedupSpecialButtonText;
        protected string fLookedupSpecialButtonToolTip;
        protected FooterRowPlacement fClearButtonPlacement;
        protected string fLookedupClearButtonText;
        protected string fLookedupClearButtonToolTip;
        protected FooterRowPlacement fShowSelectionButtonPlacement;
        protected string fLookedupShowSelectionButtonText;
        protected string fLookedupShowSelectionButtonToolTip;
        protected FooterRowPlacement fApplyButtonPlacement;
        protected string fLookedupApplyButtonText;
        protected string fLookedupApplyButtonToolTip;

        protected FooterRowPlacement fCurrentDatePlacement;
        protected string fLookedupFooterText;

        protected bool fShowWeekNumbers;
        protected string fLookedupWeekNumberColTitle;
        protected int fWeekNumberCellWidth;


        protected ClientSideCreatesHTML fClientSideCreatesHTML;


        protected SpecialDatesControlConnection fSpecialDatesConnection;
        protected CellSpecialDatesFormatter fDayCellFormatter;
        protected ExpandedSpecialDatesFormatter fExpandedDateFormatter;
        protected bool fAutoPostBackOnSelectionChange;
        protected bool fAutoPostBackOnMonthViewChange;
        protected bool fCallbackOnMonthViewChange;
        protected string fLookedupCallbackStatusMsg;
        protected bool fAlwaysInvokeOnMonthViewChangedEvent;


        #region Events
        /// <summary>
        /// Starts false. It is a private per-instance flag, so each control starts with it cleared.
        /// </summary>
        bool fFiredOnSelectedDateChanged=false;
        EventHandler fDayCreatedEvent, fHeaderCreatedEvent;
        MonthViewChangedEventHandler fMonthViewChangedEvent;
        MonthViewChangedEventHandler fOnMonthViewChangedEvent;
        MonthViewChangedEventHandler fOnMonthViewChangedReRenderEvent;
        CommandEventHandler fCommandEvent;

        #endregion
        #endregion
        #region internal fields
        protected short fTabIndex;

        protected ArrayList fWeekRowsTables;
        protected ArrayList fDayHeaders;
        protected ArrayList fMultiMonthViewHeaders;
        protected Table fHeaderTable1;
        protected Table fHeaderTable2;
        protected Table fHeaderTable3;
        protected Table fHeaderContainer;
        protected Table fFooterContainer;
        protected Table fFooterTable1;
        protected Table fFooterTable2;
        protected Table fFooterTable3;

        protected Label fHeaderYearLabel;
        protected Label fHeaderMonthLabel;
        protected Label fCurrentDateLabel;

        protected ShareablePopupMenu fContextMenu;
        protected PopupMonthYearPickerForCalendar fPopupMonthYearPicker;
        protected Panel fCallbackStatusPanel;

        /// <summary>
        /// Starts true. Being protected, it can be set by derived classes.
        /// </summary>
        protected bool fLastViewUpdated=true;
        protected bool fIgnorePostBack;
        #endregion
        private bool fDataLoaded;
        ExpandedDateFormatPopup fExpandedDateFormatPopup;
        /// <summary>
        /// Private per-instance flag, false until set.
        /// </summary>
        private bool fInvokedOnMonthViewChanged;
        #region Properties

        [EditorBrowsable(EditorBrowsableState.Never), Obsolete("No longer used for licensing. See the Installing Licenses section of the Installation Guide."), DefaultValue(""), Browsable(false)]
        /// @exclude
        public virtual string xLicensing { get { return ""; } set { } }

        /// <summary>
        /// Date that is selected.
        /// </summary>
        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: SelectedDate. This name still works."), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public DateTime xSelectedDate { get { return SelectedDate; } set { SelectedDate = value; } }
        /// <summary>
        /// True when no formatting, ready to select first date.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public bool IsEmpty { get { return SelectedDate == DateTime.MinValue; } }

        /// <summary>
        /// True when no formatting, ready to select first date.
        /// </summary>
        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: IsEmpty. This name still works."), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public bool xIsEmpty { get { return IsEmpty; } }

        /// <summary>
        /// The date for today. The user can press a button to 
        /// set the calendar to this day.
        /// </summary>
        [
        Category("Data"),
        DefaultValue(typeof(DateTime), ""),
        OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance.SometimesUsed, 200),
	    Description("The date for today. The user can use the Today command to instantly assign this value.")
        ]
        public virtual DateTime TodaysDate
        {
            get { return fTodaysDate; }
            set { fTodaysDate = value; }
        }
        /// <summary>
        /// The date for today. The user can press a button to 
        /// set the calendar to this day.
        /// </summary>
        /// <exclude />
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("New property name: TodaysDate. This name still works for SET but not for GET."), DefaultValue(typeof(DateTime), "")]
        public DateTime xTodaysDate { get { return DateTime.MinValue; } set { TodaysDate = value; } }
        /// <summary>
        /// Date for a day that is special. The user can press a button to 
        /// set the calendar to this day.
        /// </summary>
        [
        Category("Data"),
        DefaultValue(typeof(DateTime), ""),
        OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance.SometimesUsed, 210),
	    Description("A date for an event on the calendar. The user can use the Special command to instantly assign this value. Also consider using the SpecialDates control for more powerful control over individual date formatting and selectability.")
        ]
        public virtual DateTime SpecialDate
        {
            get { return fSpecialDate; }
            set { fSpecialDate = value; }
        }
        /// <summary>
        /// Date for a day that is special. The user can press a button to 
        /// set the calendar to this day.
        /// </summary>
        /// <exclude />
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("New property name: SpecialDate. This name still works for SET but not for GET."), DefaultValue(typeof(DateTime), "")]
        public DateTime xSpecialDate { get { return DateTime.MinValue; } set { SpecialDate = value; } }

        /// <summary>
        /// The minimum date allowed in the calendar.
        /// </summary>
        [
        Category("Data"),
        DefaultValue(typeof(DateTime), ""),
        OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance.Recommended, 100),
	    Description("Determines a minimum date allowed in the calendar. Dates before MinDate are either blank or use the style OutsideRangeCssClass, depending on ShowOutsideRangeDays.")
        ]
        public virtual DateTime MinDate 
        {
            get { return fMinDate; }
            set { fMinDate = value; }
        }
        /// <summary>
        /// The minimum date allowed in the calendar.
        /// </summary>
        /// <exclude />
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("New property name: MinDate. This name still works for SET but not for GET."), DefaultValue(typeof(DateTime), "")]
        public DateTime xMinDate { get { return DateTime.MinValue; } set { MinDate = value; } }

        /// <summary>
        /// The maximum date allowed in the calendar.
        /// </summary>
        [
        Category("Data"),
        DefaultValue(typeof(DateTime), ""),
        OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance.Recommended, 110),
	    Description("Determines a maximum date allowed in the calendar. Dates before MaxDate are either blank or use the style OutsideRangeCssClass, depending on ShowOutsideRangeDays.")
        ]
        public virtual DateTime MaxDate 
        {
            get { return fMaxDate; }
            set { fMaxDate = value; }
        }
        /// <summary>
        /// The maximum date allowed in the calendar.
        /// </summary>
        /// <exclude />
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("New property name: MaxDate. This name still works for SET but not for GET."), DefaultValue(typeof(DateTime), "")]
        public DateTime xMaxDate { get { return DateTime.MinValue; } set { MaxDate = value; } }

        /// <summary>
        /// The day to display for the first day of the week. As
        /// an optimization, we cast it to the server's enum to avoid casting.
        /// </summary>
        [
        Category("Data"),
        DefaultValue(FirstDayOfWeek.Default),
        OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance.SometimesUsed, 300),
	    Description("Determines the day to display for the first day of the week.")
        ]
        public FirstDayOfWeek FirstDayOfWeek
        {
            get { return fFirstDayOfWeek; }
            set { fFirstDayOfWeek = value; }
        }
        /// <summary>
        /// The day to display for the first day of the week. As
        /// an optimization, we cast it to the server's enum to avoid casting.
        /// </summary>
        /// <exclude />
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("New property name: HorizontalAlign. This name still works for SET but not for GET."), DefaultValue(FirstDayOfWeek.Default)]
        public FirstDayOfWeek xFirstDayOfWeek { get { return FirstDayOfWeek.Default; } set { FirstDayOfWeek = value; } }
        /// <summary>
        /// What DateTimeFormatInfo to use. By default, it uses the current server thread's
        /// CultureInfo.Current object. 
        /// Read-Only - deprecated.
        /// Replaced by GarlaNia.DES.Globals.Page.CultureInfo.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Replaced by GarlaNia.DES.Globals.Page.CultureInfo.DateTimeFormat. You can GET its value but not SET it. If you are setting it, use GarlaNia.DES.Globals.Page.CultureInfo.DateTimeFormat instead.")]
        public DateTimeFormatInfo xDateTimeFormatInfo { get { return Globals.Page.CultureInfo.DateTimeFormat; } set { } }
        #endregion
        #region Methods
        /// <summary>
        /// Call this to remove any assigned date.
        /// </summary>
        public void SetEmpty()
        {
            // DateTime.MinValue is the empty marker: IsEmpty tests for it, and CurrentMonthViewed
            // then falls back to today or the clamped date.
            SelectedDate = DateTime.MinValue;
        }
        #endregion
        #region Virtual Methods

        /// <summary>
        /// This converts a DateTime to string using the curent date format. That is the ShortDatePattern
        /// as of version 3. The ASP.NET Calendar used the FullDatePattern.
        /// </summary>
        /// <param name="pDateTime"></param>
        /// <returns></returns>
        public virtual string DateTimeToString(DateTime pDateTime)
        {
            // Formats with the page culture's ShortDatePattern and passes that culture as the
            // provider, so month names and separators follow the page culture and not the thread
            // culture.
            return pDateTime.ToString(Globals.Page.CultureInfo.DateTimeFormat.ShortDatePattern, Globals.Page.CultureInfo);
        }

        /// @exclude
        public virtual DateTime ObjectToDateTime(object pDate) { return Globals.NormalizeDate(pDate); }
        /// <summary>
        /// Normalizes the value from Text Box, Cookie, DateTime or DateTimeOffset.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Obsolete("New method name: ObjectToDateTime. This name still works.")]
        /// @exclude
        public virtual DateTime NormalizeDate(object pDate) { return ObjectToDateTime(pDate); }
        #endregion
        #region Properties

        /// <summary>
        /// The month and year that is displayed inside the header.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual DateTime CurrentMonthViewed
        {
            // Picks the first day of the month shown in the header (or the first of several months
            // in Multiple Months View). The result is always day 1, so it can be compared to other
            // month starts and shifted with AddMonths without drifting.
            get
            {
                int month=0, year=0;
                // fLastMonthViewed of -1 means no view has been kept from an earlier request. Any
                // other value wins over InitialMonthViewMode, so once the user has moved to
                // another month, changing the mode or the selected date does not move the view.
                if (fLastMonthViewed != -1)
                {   // view preserved from last time, use that regardless of the InitialMonthViewMode
                    month = fLastMonthViewed;
                    // fLastYearViewed is read only together with fLastMonthViewed; both must be
                    // set as a pair, or the DateTime built below may pair a kept month with a
                    // wrong or zero year.
                    year = fLastYearViewed;
                }
                else
                {
                    DateTime firstView;
                    // firstView is the fallback month for every mode: TodaysDate when it is set,
                    // else the server's DateTime.Today, then clamped into the MinDate..MaxDate
                    // range.
                    firstView = DateTime.Today;
                    if (this.TodaysDate != DateTime.MinValue)
                    {
                        firstView = this.TodaysDate;
                    }
                    // MinDate needs no "is set" test: its unset value is DateTime.MinValue, and no
                    // date is earlier than that, so this clamp does nothing while MinDate is
                    // empty.
                    if (firstView < this.MinDate)
                    {
                        firstView =  this.MinDate;
                    }
                    // MaxDate does need the "is set" test: its unset value is DateTime.MinValue,
                    // and every date is later than that. Without the check, an empty MaxDate would
                    // drag the view back to year 1. For example, MaxDate 2010-03-15 with today in
                    // 2012 gives firstView 2010-03-15, so March 2010 is shown.
                    if (this.MaxDate != DateTime.MinValue && firstView > this.MaxDate)
                    {
                        firstView =  this.MaxDate;
                    }

                    // Each case sets month and year. If InitialMonthViewMode holds a value not
                    // listed here, both stay 0, and new DateTime(0, 0, 1) throws
                    // ArgumentOutOfRangeException.
                    switch (this.InitialMonthViewMode)
                    {
                        case InitialMonthViewMode.Today:
                            month = firstView.Month;
                            year = firstView.Year;
                            break;
                        case InitialMonthViewMode.Selected:
                            // With Selected mode and nothing selected (IsEmpty), the view falls
                            // back to the clamped firstView. The selected date itself is not
                            // clamped, so a selection outside MinDate..MaxDate still shows its own
                            // month.
                            if (!this.IsEmpty)
                            {
                                month = this.SelectedDate.Month;
                                year = this.SelectedDate.Year;
                            }
                            else
                            {
                                month = firstView.Month;
                                year = firstView.Year;
                            }
                            break;
                        case InitialMonthViewMode.InitialMonthView:
                            // DateTime.MinValue marks InitialMonthView as unset; in that case the
                            // clamped firstView is used. A date that is set here is taken as is,
                            // without clamping to MinDate or MaxDate.
                            if (this.InitialMonthView != DateTime.MinValue)
                            {
                                month = this.InitialMonthView.Month;
                                year = this.InitialMonthView.Year;
                            }
                            else
                            {
                                month = firstView.Month;
                                year = firstView.Year;
                            }
                            break;
                    }
                }
                // Only the month and year are kept and the day is forced to 1, so the time of day
                // and the day of the month in the source dates do not reach the caller.
                return new DateTime(year, month, 1);
            }
        }
        /// <summary>
        /// The month and year that is displayed inside the header.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: CurrentMonthViewed. This name still works."), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        /// @exclude
        public DateTime xCurrentMonthViewed { get { return CurrentMonthViewed; } }
        #endregion
        #region Methods
        /// <summary>
        /// Tells whether pMonthYear lies in one of the months drawn right now. The span covers
        /// MultiMonthColumnCount * MultiMonthRowCount months, starting at CurrentMonthViewed.
        /// </summary>
        public virtual bool InVisibleMonth(DateTime pMonthYear)
        {
            DateTime monthStart, monthEnd;
            monthStart  = this.CurrentMonthViewed;
            // monthEnd is the first day after the last visible month, so the range is half-open.
            // For example, with a March start and a 2 x 3 layout, monthEnd is September 1, and the
            // months March through August count as visible.
            monthEnd = monthStart.AddMonths(this.fMultiMonthColumnCount * this.fMultiMonthRowCount);
            // monthStart is midnight on day 1, so any time on the first day still counts. Because
            // the upper bound is exclusive, a date on monthEnd itself is outside the view.
            return (monthStart <= pMonthYear && monthEnd > pMonthYear);
        }
        #endregion
        #region Month Viewed
        /// <summary>
        /// When displaying the calendar, this determines what the initial month that is displayed.
        /// </summary>
        [
        Category("Month Viewed"),
        DefaultValue(InitialMonthViewMode.Selected),
        OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance.SometimesUsed, 0),
	    NotifyParentProperty(true),
	    Description("Determines what month is shown initially.")
        ]
        public virtual InitialMonthViewMode InitialMonthViewMode
        {
            get { return fInitialMonthViewMode; }
            set { fInitialMonthViewMode = value; }
        }
        /// <summary>
        /// If one month is sufficient, this can be used to declaritively default
        /// the initial view.
        /// To choose it dynamically per page request, use InitialMonthViewMode property.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: InitialMonthViewMode. This name still works for SET but not for GET."), DefaultValue(InitialMonthViewMode.Selected)]
        public InitialMonthViewMode xInitialMonthViewMode { get { return InitialMonthViewMode.Selected; } set { this.InitialMonthViewMode = value; } }
        /// <summary>
        /// When InitialMonthViewMode=InitialMonthView, this is the date whose month and year
        /// are displayed initially.
        /// If one month is sufficient, this can be used to declaritively default
        /// the initial view.
        /// To choose it dynamically per page request, use InitialMonthViewMode property.
        /// </summary>
        [
        Category("Month Viewed"),
        DefaultValue(typeof(DateTime), ""),
        OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance.SometimesUsed, 10),
	    NotifyParentProperty(true),
	    Description("When InitialMonthViewMode=InitialMonthView, this is the date whose month and year are displayed initially.")
        ]
        public virtual DateTime InitialMonthView
        {
            get { return fInitialMonthView; }
            set
            {
                fInitialMonthView = value;
                // Setting a real date here also switches InitialMonthViewMode to InitialMonthView.
                // That way, setting only this property in markup is enough to take effect. Setting
                // DateTime.MinValue leaves the mode as it was.
                if (value != DateTime.MinValue)
                    fInitialMonthViewMode = InitialMonthViewMode.InitialMonthView;
            }
        }
        /// <summary>
        /// When InitialMonthViewMode=DateSpecified, this is the date whose month and year
        /// are displayed initially.
        /// If one month is sufficient, this can be used to declaritively default
        /// the initial view.
        /// To choose it dynamically per page request, use InitialMonthViewMode property.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: InitialMonthView. This name still works for SET but not for GET."), DefaultValue(typeof(DateTime), "")]
        public DateTime xInitialMonthView { get { return DateTime.MinValue; } set { InitialMonthView = value; } }
        /// <summary>
        /// When in multiple month view, this determines the number of rows to show from top
        /// to bottom.
        /// </summary>
        [
        Category("Multiple Months View"),
        DefaultValue(1),
        OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance.Recommended, 10),
	    NotifyParentProperty(true),
	    Description("Number of months shown stacked top to bottom.")
        ]
        public virtual int MultiMonthRowCount
        {
            get { return this.fMultiMonthRowCount; }
            set
            {
                // The limit of 1 to 6 keeps the month count in InVisibleMonth and the layout
                // between 1 and 36 months. Values outside it throw, and the stored value is not
                // changed.
                if (value < 1 || value > 6)
                    throw new System.ArgumentException("Must be between 1 and 6");
                this.fMultiMonthRowCount = value;
            }
        }
        /// <summary>
        /// When in multiple month view, this determines the number of rows to show from top
        /// to bottom.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: MultiMonthRowCount. This name still works for SET but not for GET."), DefaultValue(1)]
        public int xMultiMonthRowCount { get { return 1; } set { MultiMonthRowCount = value; } }
        /// <summary>
        /// When in multiple month view, this determines the number of columns across 
        /// </summary>
        [
        Category("Multiple Months View"),
        DefaultValue(1),
        OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance.Recommended, 20),
	    NotifyParentProperty(true),
	    Description("Number of months shown side-by-side.")
        ]
        public virtual int MultiMonthColumnCount
        {
            get { return this.fMultiMonthColumnCount; }
            set
            {
                // Same range as MultiMonthRowCount, from 1 to 6; invalid values throw, and the
                // stored value is kept.
                if (value < 1 || value > 6)
                    throw new System.ArgumentException("Must be between 1 and 6");
                this.fMultiMonthColumnCount = value;
            }
        }
        /// <summary>
        /// When in multiple month view, this determines the number of columns across 
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: MultiMonthColumnCount. This name still works for SET but not for GET."), DefaultValue(1)]
        public int xMultiMonthColumnCount { get { return 1; } set { MultiMonthColumnCount = value; } }
        /// <summary>
        /// Determines order of months.
        /// </summary>
        [
        Category("Multiple Months View"),
        OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance.SometimesUsed, 30),
	    NotifyParentProperty(true),
	    Description("Determines the order months draw within the rows and column. When Rows, they fill each row first. When Columns, they are fill each column first."),
        DefaultValue(MultiMonthOrdering.Rows)
        ]
        public virtual MultiMonthOrdering MultiMonthOrdering
        {
            get { return fMultiMonthOrdering; }
            set { fMultiMonthOrdering = value; }
        }
        /// <summary>
        /// Determines order of months.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: MultiMonthOrdering. This name still works for SET but not for GET."), DefaultValue(MultiMonthOrdering.Rows)]
        public MultiMonthOrdering xMultiMonthOrdering { get { return MultiMonthOrdering.Rows; } set { this.MultiMonthOrdering = value; } }


        /// <summary>
        /// The class name that is applied to the container that surrounds the 
        /// title, day headers and week rows of calendar month. Default - DES_CALMultiMonthContainer which is in calendar.css.
        /// </summary>
        [
        Category("Multiple Months View"),
        DefaultValue("DES_CalMultiMonthContainer"),
        OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance.RarelyUsed, 50),
	    NotifyParentProperty(true),
        Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
	    Description("The Cascading Style Sheet name that is applied to the container around each month in Multiple Month View, including header, days of the week and week rows.  The default \"DES_CALMultiMonthContainer\" is in Calendar.css.")
        ]
        public virtual string MultiMonthContainerCssClass
        {
            get { return fMultiMonthContainerCssClass; }
            // The value is trimmed before it is stored, so spaces around it never reach the
            // rendered class attribute. Assigning null throws NullReferenceException, because Trim
            // is called on the value.
            set { fMultiMonthContainerCssClass = value.Trim(); }
        }
        /// <summary>
        /// The class name that is applied to the container that surrounds the 
        /// title, day headers and week rows of calendar month. Default - DES_CALMultiMonthContainer which is in calendar.css.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: MultiMonthContainerCssClass. This name still works for SET but not for GET."), DefaultValue("")]
        public string xMultiMonthContainerCSSClass { get { return ""; } set { MultiMonthContainerCssClass = value; } }

        /// <summary>
        /// The format to use for the month and year displayed above each 
        /// month in a multi month view. The default is Full.
        /// </summary>
        [
        Category("Multiple Months View"),
        DefaultValue(MultiMonthTitleFormat.Full),
        OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance.SometimesUsed, 100),
	    NotifyParentProperty(true),
	    Description("When in multi month view, this is the format of the month and year shown above each calendar.")
        ]
        public virtual MultiMonthTitleFormat MultiMonthTitleFormat
        {
            get { return fMultiMonthTitleFormat; }
            set { fMultiMonthTitleFormat = value; }
        }
        /// <summary>
        /// The format to use for the month and year displayed above each 
        /// month in a multi month view. The default is Full.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: MultiMonthTitleFormat. This name still works for SET but not for GET."), DefaultValue(MultiMonthTitleFormat.Full)]
        public MultiMonthTitleFormat xMultiMonthTitleFormat { get { return MultiMonthTitleFormat.Full; } set { this.MultiMonthTitleFormat = value; } }

        /// <summary>
        /// Supplies the class name that can be applied to the text
        /// containing the Month Year above each month viewed in a 
        /// multi month view. Default is DES_CalMultiMonthHeader.
        /// </summary>
        [
        Category("Multiple Months View"),
        DefaultValue("DES_CalMultiMonthHeader"),
        OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance.RarelyUsed, 110),
        Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
	    NotifyParentProperty(true),
	    Description("The Cascading Style Sheet name that is applied to the headers that show the month and year above each month in a Multiple Month View. The default \"DES_CALMultiMonthHeader\" is in Calendar.css.")
        ]
        public virtual string MultiMonthHeaderCssClass
        {
            get { return fMultiMonthHeaderCssClass; }
            // Trimmed like MultiMonthContainerCssClass, and a null value throws for the same
            // reason.
            set { fMultiMonthHeaderCssClass = value.Trim(); }
        }
        /// <summary>
        /// Supplies the class name that can be applied to the text
        /// containing the Month Year above each month viewed in a 
        /// multi month view. Default is DES_CalMultiMonthHeader.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: MultiMonthHeaderCssClass. This name still works for SET but not for GET."), DefaultValue("")]
        public string xMultiMonthHeaderCSSClass { get { return ""; } set { MultiMonthHeaderCssClass = value; } }
        /// <summary>
        /// Determines the alignment of the text in the header above each month 
        /// in the multi month view.
        /// </summary>
        [
        Category("Multiple Months View"),
        DefaultValue(HorizontalAlign.Center),
        OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance.SometimesUsed, 120),
	    NotifyParentProperty(true),
	    Description("The alignment of text inside the header above each month in the Multiple Month View.")
        ]
        public virtual HorizontalAlign MultiMonthHeaderHorizontalAlign
        {
            get { return fMultiMonthHeaderHorizontalAlign; }
            set { fMultiMonthHeaderHorizontalAlign = value; }
        }
        /// <summary>
        /// Determines the horizontal alignment of the text in the header above each month 
        /// in the multi month view.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: MultiMonthHeaderHorizontalAlign. This name still works for SET but not for GET."), DefaultValue(HorizontalAlign.Center)]
        public HorizontalAlign xMultiMonthHeaderHorizontalAlign { get { return HorizontalAlign.Center; } set { MultiMonthHeaderHorizontalAlign = value; } }

        /// <summary>
        /// determines if partial months are fully formatted by the SpecialDatesControl (ie MultiMonthOrder or MaxRecordCount is applied)
        /// </summary>
        [
        Category("Multiple Months View"),
        DefaultValue(false),
        OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance.SometimesUsed, 130),
	    NotifyParentProperty(true),
	    Description("When using SpecialDates to format Day Cells, this determines what happens to Day Cells shown on one month but a part of another month that is also shown. When false, those cells do not use the SpecialDates formatting. When true, they do.")
        ]
        public virtual bool MultiMonthFullSpecialDateFormatting
        {
            get { return fMultiMonthFullSpecialDateFormatting; }
            set { fMultiMonthFullSpecialDateFormatting = value; }
        }
        /// <summary>
        /// determines if partial months are fully formatted by the SpecialDatesControl (ie MultiMonthOrder or MaxRecordCount is applied)
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: MultiMonthFullSpecialDateFormatting. This name still works for SET but not for GET."), DefaultValue(false)]
        public bool xMultiMonthFullSpecialDateFormattingB { get { return false; } set { MultiMonthFullSpecialDateFormatting = value; } }
        #endregion
        #region Virtual Methods
        protected abstract string GetHiddenDataFields();
        protected abstract void SetupDayCellForClientSide(TableCell pDayCell, int pRowCount, int pDayCount, int pMonthViewOffset, bool pMouseOverActive, bool pCellsHaveSpacing);
        protected abstract string GetMethodName_IsSelD();
        protected abstract string GetMethodName_SetDV();
        protected abstract string GetMethodName_GetDV();
        protected abstract string GetMethodName_GetDL();
        protected abstract string GetMethodName_HasClSl();
        protected abstract string GetMethodName_IsClSl();
        protected abstract string GetMethodName_SetClSl();
        protected abstract string GetMethodName_ClearClSl();
        protected abstract string GetMethodName_FirstClSl();
        protected abstract bool PostBackOn_SelectDate( ref DateTime pViewedMonth );
        protected abstract bool PostBackOn_DateChange( DateTime pSelectedDate );
        protected abstract string MakeCurrentDateFieldLabel();
        #endregion
        #region Abstract Methods
        /// <summary>
        /// Date that is selected.
        /// </summary>
        [
        MergableProperty(false),
        OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance.Recommended, 0),
        Category("Data"),
        NotifyParentProperty(true),
        Bindable(true),
        DefaultValue(typeof(DateTime), "")
        ]
        public abstract DateTime SelectedDate { get; set; }

        /// <summary>
        /// returns true if the date is selected
        /// </summary>
        /// <param name="pDateToEvaluate"></param>
        /// <returns></returns>
        public abstract bool IsSelectedDate(DateTime pDateToEvaluate);
        #endregion
    }
}
