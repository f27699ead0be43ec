/*
 * Implements a server control for picking a month and a year, shown in one of two layouts.
 * ManyYears shows a month grid beside a pageable grid of ten years. FewYears shows a short run of
 * years, each followed by rows of month cells. The selection lives in fMonth and fYear, where 0
 * means none. It travels through view state and two hidden form fields, and LoadDataOnPostBack
 * reads it back once per postback. Child controls are created in CreateRemainingChildControls and
 * filled by ApplyPropertiesToControls. SetupMainObjectProperties hands the same settings to client
 * script, and postbacks return through RaisePostBackEvent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlTypes;

namespace GarlaNia.DES {
    /// <summary>
    /// A popup-capable panel whose selection is a month and year pair rather than a full date. It
    /// handles its own postback arguments and supplies a design-time rendering. The attribute order
    /// string sets the order of the designer's property categories.
    /// </summary>
    [ToolboxData("<{0}:MonthYearPicker runat=\"server\"></{0}:MonthYearPicker>")]
    [ToolboxBitmap(typeof(MonthYearPicker), "DateAndTime.MonthYearPicker.bmp")]
    [Designer(typeof(MonthYearPickerDesigner))]
    [CategoryOrder("Control ID|Overall Appearance|Data|Header|Month Selection Table|Year Selection Table|ManyYears Footer|FewYears Appearance|FewYears Body|FewYears Footer|Editing|Behavior|Accessibility")]
    public class MonthYearPicker : BasePopupPanel, IPostBackEventHandler, IRenderAtDesignTime, IExpandedPropertiesEditor, IMouseOverEffect, IClientSideCreatesHTML {
        #region Private Fields  ==========================================================

        /// <summary>
        /// Selected month, 1 to 12, or 0 for no selection. It is restored from view state under "M"
        /// and then overwritten by the posted hidden field, so it is the value the page last
        /// rendered until LoadDataOnPostBack runs. SetupHiddenFields writes -1 as "0".
        /// </summary>
        protected short fMonth;
        /// <summary>
        /// Selected four-digit year, or 0 for no selection, kept under "Y" in view state. Code that
        /// needs a complete selection checks both fields for a value above zero, as IsEmpty and the
        /// MonthYearAsDateTime getter do.
        /// </summary>
        protected short fYear;
        protected BindMode fMonthYearBindableMode;
        protected HorizontalAlign fMonthCellHorizontalAlign;
        protected YearTablePosition fYearTablePosition;
        /// <summary>
        /// Each fLookedup field caches the result of one StringLookup call. A null value means the
        /// lookup has not run yet. After the first GetLookedUp call, later changes to the matching
        /// Text or LookupID property have no effect on that instance.
        /// </summary>
        protected string fLookedupPrevYearsButtonText = null;
        protected string fLookedupNextYearsButtonText = null;
        protected MonthYearPickerFormat fFormat;
        protected string fLookedupHeaderTitle = null;
        protected string fLookedupOKButtonText = null;
        protected string fLookedupCancelButtonText = null;
        protected int fFirstYear;
        protected bool fReverseYearOrder;
        protected string fLookedupCloseButtonText = null;
        protected string fLookedupCloseButtonToolTip = null;
        protected bool fAllChangesNotify;
        /// <summary>
        /// Backing delegate for the OnDateChanged event. OnSelectedDateChanged invokes it only when
        /// SelectedDateChanged did not already fire.
        /// </summary>
        private EventHandler fOnDateChanged = null;
        /// <summary>
        /// Set by the first change notification so that a request which reaches
        /// OnSelectedDateChanged from both GetSelectionOnPostBack and RaisePostBackEvent fires the
        /// event only once.
        /// </summary>
        private bool fFiredOnSelectedDateChanged = false;
        /// <summary>
        /// DateTime.MinValue in fMinDate, fMaxDate or fTodaysDate means "not set". Each reader
        /// checks for it: no lower bound, no upper bound, or use DateTime.Today.
        /// </summary>
        protected DateTime fMinDate = DateTime.MinValue;
        protected DateTime fMaxDate = DateTime.MinValue;
        protected DateTime fTodaysDate = DateTime.MinValue;
        protected ClientSideCreatesHTML fClientSideCreatesHTML = ClientSideCreatesHTML.Default;
        protected string fMonthCellsCssClass = "DES_MYPMonthCell";
        protected string fSelectedMonthCellsCssClass = "DES_MYPSelectedMonthCell";
        protected string fMonthTableCssClass = "DES_MYPMonthTable";
        /// <summary>
        /// Position in the ten-cell year grid where the selected year first appears. With 5 and a
        /// selected year Y, the grid starts at Y - 5, so Y sits in cell 5, the top of the second
        /// column.
        /// </summary>
        protected short fInitialYearOffset = 5;
        /// <summary>
        /// Sent to the client script as "MYBy" and used in the scripted Prev/Next commands. The
        /// server-side "_NextYears" and "_PrevYears" postbacks step by a fixed 10 instead.
        /// </summary>
        protected short fMoveYearsBy = 10;
        protected string fYearCellsCssClass = "DES_MYPYearCell";
        protected string fSelectedYearCellsCssClass = "DES_MYPSelectedYearCell";
        protected string fYearTableCssClass = "DES_MYPYearTable";
        protected string fPrevYearsButtonImageUrl = "{APPEARANCE}/Date And Time/LeftCmd_3DBlue.GIF";
        protected string fPrevYearsButtonText = "&lt;";
        protected string fPrevYearsButtonTextLookupID = "";
        protected string fNextYearsButtonImageUrl = "{APPEARANCE}/Date And Time/RightCmd_3DBlue.GIF";
        protected string fNextYearsButtonText = "&gt;";
        protected string fNextYearsButtonTextLookupID = "";
        protected string fMoveYearsButtonsCssClass = "DES_MYPYearButton";
        protected string fOutOfRangeCellsCssClass = "DES_MYPOutOfRangeCell";
        /// <summary>
        /// The public setting, where a leading "+" asks to merge with the existing class.
        /// fMouseOverCssClassPlus holds the same text with "+" turned into a space, ready to append
        /// to an existing class attribute.
        /// </summary>
        protected string fMouseOverCssClass = "+DES_MYPMouseOver";
        protected internal string fMouseOverCssClassPlus = " DES_MYPMouseOver";
        protected string fHeaderTitle = "";
        protected string fHeaderTitleLookupID = "";
        protected string fHeaderCssClass = "DES_MYPHeader";
        protected HorizontalAlign fHeaderHorizontalAlign = HorizontalAlign.Left;
        protected string fOKButtonText = " OK ";
        protected string fOKButtonTextLookupID = "";
        protected string fCancelButtonText = "Cancel";
        protected string fCancelButtonTextLookupID = "";
        protected HorizontalAlign fButtonsHorizontalAlign = HorizontalAlign.Right;
        protected string fOKCancelButtonsCssClass = "DES_MYPOKCancel";
        protected int fNumColumns = 6;
        protected int fMaxYears = 2;
        protected YearRangeRule fYearRangeRule = YearRangeRule.TodayMiddle;
        protected Unit fBodyHeight = Unit.Empty;
        protected bool fHideRowsOutOfRange = true;
        protected string fYearTitleCssClass = "DES_FYPYearTitle";
        protected int fCellSpacing = 2;
        protected HorizontalAlign fYearTitleHorizontalAlign = HorizontalAlign.Center;
        protected string fCloseButtonText = "Close";
        protected string fCloseButtonTextLookupID = "";
        protected string fCloseButtonToolTip = "Close without applying the selection";
        protected string fCloseButtonToolTipLookupID = "";
        protected string fCloseButtonImageUrl = "";
        protected string fFooterButtonCellWidth = "50px";
        protected string fFooterCssClass = "DES_FYPFooter";
        protected string fFooterButtonCssClass = "DES_FYPFooterButton";
        protected HorizontalAlign fFooterHorizontalAlign = HorizontalAlign.Center;
        protected string fOnSelectionChangedScript = "";
        protected bool fKeyboardControl = true;
        /// <summary>
        /// First year shown in the ManyYears year grid, or -1 before it has been computed. It is
        /// saved under "LY" so that server-side paging through RaisePostBackEvent survives between
        /// requests.
        /// </summary>
        protected short fLastYearStart = -1;
        /// <summary>
        /// Child controls built in CreateRemainingChildControls. fOuterTable exists only for
        /// ManyYears or when fServerSideHTML is set. fMonthTable and fYearTable are built only in
        /// server-side ManyYears rendering.
        /// </summary>
        protected HtmlGenericControl fContainerDiv;
        protected Table fOuterTable;
        protected Table fMonthTable;
        protected Table fYearTable;
        /// <summary>
        /// Client IDs of the selected month and year cells, returned by SetupMonthTable and
        /// SetupYearTable. They are passed to script as "MSelCId" and "YSelCId", and stay empty
        /// when those tables are not built or nothing is selected.
        /// </summary>
        protected string fSelectedMonthId = "";
        protected string fSelectedYearId = "";
        /// <summary>
        /// Copy of Visible taken in LoadViewState. LoadDataOnPostBack reads form data only if the
        /// control is visible now and was visible when its state was restored, so a control that
        /// was not rendered cannot have its selection cleared by absent fields.
        /// </summary>
        internal bool fPostBackVisibleState = true;
        /// <summary>
        /// Guard so posted form values are applied at most once per request. It is set before
        /// GetSelectionOnPostBack runs, because that method uses the Year and Month setters, which
        /// call LoadDataOnPostBack again.
        /// </summary>
        private bool fDataLoaded = false;
      
        #endregion
        #region Public Interface  ========================================================

        /// <summary>
        /// Sets the defaults that the CssClass, Width and EnableViewState attributes declare.
        /// EnableViewState must be true here because its setter throws on false and the selection
        /// depends on view state.
        /// </summary>
        public MonthYearPicker() : base() {
            this.CssClass = "DES_MYPControl";
            this.Width = new Unit("115px");
            this.EnableViewState = true;
            
        } // MonthYearPicker

        #region xLicensing --------------------------------------------------
        [EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false),
        Obsolete("No longer used for licensing. See the Installing Licenses section of the Installation Guide."),
        DefaultValue("")]
        public virtual string xLicensing { set { } get { return ""; } }
        #endregion

        #region Month/Year, Date ------------------------------------------------
        [Category("Data"),
        Description("The value for the month that is selected on the calendar. 0 for no selection."),
        DefaultValue((short)0),
        MergableProperty(false),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0),
        ]
        public virtual short Month {
            // Loads posted data before assigning, so the value set in code wins. If the assignment
            // came first, a later LoadDataOnPostBack would overwrite it with the form value.
            // EnsureChildControls runs first so child creation cannot happen after the value is
            // set.
            set {
                this.EnsureChildControls();
                LoadDataOnPostBack();
                fMonth = value;
            }
            // Forces the posted selection to be read before returning it. A read during postback
            // then sees the user's choice even before OnLoad has run.
            get { 
                this.EnsureChildControls();
                LoadDataOnPostBack();
                return fMonth;
            }
        } // property Month

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: Month. This name still works."),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public short xMonth {
            // Forwards in both directions through Month, so it shares Month's loading and ordering
            // behavior.
            get { return this.Month; }
            set { this.Month = value; }
        }

        [Category("Data"),
        Description("The value for the Year that is selected on the calendar. 0 for no selection."),
        DefaultValue((short)0),
        MergableProperty(false),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10),
        ]
        public virtual short Year {
            // Same order as Month: build the children, apply any posted value, then store the year
            // from code.
            set {
                this.EnsureChildControls();
                LoadDataOnPostBack();
                fYear = value;
            }
            get { 
                this.EnsureChildControls();
                LoadDataOnPostBack();
                return fYear;
            }
        } // property Year

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: Year. This name still works."),
         DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public short xYear {
            get { return this.Year; }
            set { this.Year = value; }
        }

        [Category("Data"),
        Description("Gets and sets the month and year using a DateTime structure. It is an alternative to using Month and Year."),
        DefaultValue(typeof(DateTime), ""),
        MergableProperty(false),
        DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20),
        NotifyParentProperty(true)
        ]
        public virtual DateTime MonthYearAsDateTime {
            // DateTime.MinValue clears both parts. Any other value keeps only its month and year;
            // the day and time are dropped. For example, a value on the 15th reads back from the
            // getter as the 1st of the same month.
            set {
                LoadDataOnPostBack();
                if (value == DateTime.MinValue) {
                    this.Month = 0; this.Year = 0;
                }
                else {
                    this.Month = (short)value.Month;
                    this.Year = (short)value.Year;
                }
            }
            // Returns the first day of the selected month. It returns DateTime.MinValue when
            // either part is 0, so a month without a year reads as empty.
            get {
                LoadDataOnPostBack();
                if (fMonth > 0 && fYear > 0) {
                    return new DateTime(fYear, fMonth, 1);
                }
                return DateTime.MinValue;
            }
        } // DateTime

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: MonthYearAsDateTime. This name still works."),
         DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public DateTime xDateTime {
            get { return this.MonthYearAsDateTime; }
            set { this.MonthYearAsDateTime = value; }
        }

        [Browsable(false), Bindable(true),
        DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public virtual DateTime? MonthYearAsDateTimeNullable {
            // Maps null to DateTime.MinValue and back, so an empty selection reads as null for
            // binding.
            set {
                if (value.HasValue) this.MonthYearAsDateTime = value.Value;
                else this.MonthYearAsDateTime = DateTime.MinValue;
            }
            get { 
                if (this.MonthYearAsDateTime == DateTime.MinValue)
                    return null;
                return this.MonthYearAsDateTime;
            }
        } // DateTimeBindable

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: MonthYearAsDateTimeNullable. This name still works."),
         DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public DateTime? xDateNullable {
            get { return this.MonthYearAsDateTimeNullable; }
            set { this.MonthYearAsDateTimeNullable = value; }
        }


        [Category("Data"),
        Description("The month and year that you are editing, represented as a DateTime. Use with databinding (MonthYearAsDateTimeBindable=<%# code %>) and programmatic assignment only. It allows multiple types: DateTime, SqlDateTime, null, string, or System.DbNull.Value."),
        DefaultValue(typeof(DateTime), ""),
        MergableProperty(false),
        Bindable(true),
        TypeConverter(typeof(TypelessTypeConverter)),
        DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 25)
        ]
        public virtual object MonthYearAsDateTimeBindable {
            // An empty selection returns DBNull.Value in SqlTypes mode and null in every other
            // mode. Non-empty values are shaped by fMonthYearBindableMode in the switch below.
            get { 
                if (this.MonthYearAsDateTime == DateTime.MinValue) {
                    if (fMonthYearBindableMode == BindMode.SqlTypes) {
                        return DBNull.Value;
                    }
                    else {
                        return null;
                    }
                }
                switch (fMonthYearBindableMode) {
                    case BindMode.Normal:
                        return this.MonthYearAsDateTime;
                    case BindMode.TwoWay:
                        // TwoWay still returns a DateTime, but raises values below the smallest
                        // SqlDateTime up to that minimum so they can be stored in a SQL datetime
                        // column.
                        if ((this.MonthYearAsDateTime < SqlDateTime.MinValue.Value)) {
                            return SqlDateTime.MinValue.Value;
                        }
                        else {
                            return this.MonthYearAsDateTime;
                        }
                    // SqlTypes returns a SqlDateTime boxed as object, using the same floor as
                    // TwoWay.
                    case BindMode.SqlTypes:
                        if ((this.MonthYearAsDateTime < SqlDateTime.MinValue.Value)) {
                            return SqlDateTime.MinValue;
                        }
                        else {
                            return new SqlDateTime(this.MonthYearAsDateTime);
                        }
                }
                return this.MonthYearAsDateTime;
            }
            set { 
                // Both null and DBNull.Value clear the selection, which lets database nulls bind
                // straight to an empty picker.
                if (value == null || value == DBNull.Value) {
                    this.MonthYearAsDateTime = DateTime.MinValue;
                    return;
                }
                if (value is DateTime) {
                    // Outside Normal mode, a DateTime at or below the smallest SqlDateTime counts
                    // as empty. This mirrors the getter, which returns that minimum for such
                    // values.
                    if (fMonthYearBindableMode != BindMode.Normal) {
                        if ((DateTime)value <= SqlDateTime.MinValue.Value) {
                            this.MonthYearAsDateTime = DateTime.MinValue;
                            return;
                        }
                    }
                    this.MonthYearAsDateTime = (DateTime)value;
                    return;
                }
                if (value is SqlDateTime) {
                    // A null SqlDateTime clears the selection, as null and DBNull do.
                    if (((SqlDateTime)value).IsNull)
                        this.MonthYearAsDateTime = DateTime.MinValue;
                    else
                        this.MonthYearAsDateTime = ((SqlDateTime)value).Value;
                    return;
                }
                // Strings are trimmed. Empty or blank text clears the selection; other text is
                // parsed with the page culture's date format, so the accepted order of day, month
                // and year follows that culture.
                if (value is string) {
                    string S;
                    S = ((string)value).Trim();
                    if (S.Length == 0) {
                        this.MonthYearAsDateTime = DateTime.MinValue;
                    }
                    else {
                        try {
                            // A parse failure is turned into an ArgumentException that names this
                            // property and shows the trimmed text. Only the month and year of a
                            // successful parse are kept.
                            this.MonthYearAsDateTime = Convert.ToDateTime(S, fDESPage.CultureInfo.DateTimeFormat);
                        }
                        catch (Exception) {
                            throw new System.ArgumentException("The string [" + S + "] cannot be converted to a date using the CultureInfo.DateTimeFormat.ShortDatePattern.", "MonthYearAsDateTimeBindable");
                        }
                    }
                }
                else {
                    // Any other type, such as an int, is rejected rather than converted.
                    throw new System.ArgumentException("Cannot use the type [" + value.GetType().FullName + "]. It must be a DateTime, SqlDateTime, null, string, or DbNull.Value", "MonthYearAsDateTimeBindable");
                }
            }
        } // var MonthYearAsDateTimeBindable

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: MonthYearAsDateTimeBindable. This name still works."),
         DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public object xMonthYearAsDateTimeBindable {
            get { return this.MonthYearAsDateTimeBindable; }
            set { this.MonthYearAsDateTimeBindable = value; }
        }

        [Category("Data"),
        Description("Determines what values are returned by MonthYearAsDateTimeBindable. You determine if it returns DateTime or SqlDateTime (minimized to Jan 1, 1753) and when blank or illegal value, null or DBNull.Value."),
        DefaultValue(BindMode.Normal),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20)
        ]
        public virtual BindMode MonthYearBindableMode {
            set { fMonthYearBindableMode = value; }
            get { return fMonthYearBindableMode; }
        } // vars Bindable

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: MonthYearBindableMode. This name still works for SET but not for GET."),
         DefaultValue(BindMode.Normal)]
        public BindMode xDateTimeBindableMode {
            // The setter forwards to MonthYearBindableMode. The getter always returns Normal, not
            // the stored mode.
            set { this.MonthYearBindableMode = value; }
            get { return BindMode.Normal; }
        }

        [Browsable(false),
        DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public bool IsEmpty {
            // Reads the fields directly without LoadDataOnPostBack. Before OnLoad on a postback,
            // it therefore reflects the view-state value rather than the posted one.
            get { 
                return fMonth == 0 || fYear == 0;
            }
        } // var IsEmpty

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: IsEmpty. This name still works."),
         DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public bool xIsEmpty {
            get { return this.IsEmpty; }
        }

        /// <summary>
        /// Goes through the property setters, so a posted value is applied first and then cleared
        /// rather than arriving afterwards.
        /// </summary>
        public void SetEmpty() {
            this.Month = 0; this.Year = 0;
        } // method SetEmpty
        #endregion
        #region MinDate, MaxDate, TodaysDate --------------------------------------
        [Category("Data"),
        Description("The minimum date allowed."),
        DefaultValue(typeof(DateTime), ""),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)
        ]
        public DateTime MinDate {
            // Only the Month and Year of MinDate and MaxDate are used by the ManyYears grids. The
            // FewYears cells compare whole dates against the first of each month, so a MinDate on
            // the 15th excludes that whole month there.
            set { fMinDate = value; }
            get { return fMinDate; }
        } // property MinDate

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: MinDate. This name still works for SET but not for GET."),
         DefaultValue(typeof(DateTime), "")]
        public DateTime xMinDate {
            // Getter returns DateTime.MinValue regardless of MinDate; only the setter forwards.
            get { return DateTime.MinValue; }
            set { this.MinDate = value; }
        }

        [Category("Data"),
        Description("The maximum date allowed."),
        DefaultValue(typeof(DateTime), ""),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 110)
        ]
        public DateTime MaxDate {
            set { fMaxDate = value; }
            get { return fMaxDate; }
        } // property MaxDate

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: MaxDate. This name still works for SET but not for GET."),
         DefaultValue(typeof(DateTime), "")]
        public DateTime xMaxDate {
            get { return DateTime.MinValue; }
            set { this.MaxDate = value; }
        }

        [Category("Data"),
        Description("The date for today. Used by Format=FewYears for its YearRangeRule."),
        DefaultValue(typeof(DateTime), ""),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 200)
        ]
        public DateTime TodaysDate {
            // Replaces DateTime.Today as "today" both for the FewYears range rules in GetYearRange
            // and for the "Today" value sent to the client.
            set { fTodaysDate = value; }
            get { return fTodaysDate; }
        } // property TodaysDate

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: TodaysDate. This name still works for SET but not for GET."),
         DefaultValue(typeof(DateTime), "")]
        public DateTime xTodaysDate {
            get { return DateTime.MinValue; }
            set { this.TodaysDate = value; }
        }
        #endregion
        #region Misc -----------------------------------------
        // READ ONLY
        [Obsolete("Replaced by GarlaNia.DES.Globals.Page.CultureInfo.DateTimeFormat. You can GET its value but not SET it. If you are setting it, use GarlaNia.DES.Globals.Page.CultureInfo.DateTimeFormat instead."),
         Browsable(false),
         DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden),
         EditorBrowsable(EditorBrowsableState.Never)]
        public DateTimeFormatInfo xDateTimeFormatInfo {
            // Reads the page-wide culture; the setter ignores assignments.
            get { return Globals.Page.CultureInfo.DateTimeFormat; }
            set { }
        }
        #endregion
        #region Month Area ------------------------------------------------
        #region CSS properties ----------------------
        [Category("Month Selection Table"),
        Description("The Cascading Style Sheet name that is applied to the cells of the month area. The default \"DES_MYPMonthCell\" is in MonthYearPicker.css."),
        DefaultValue("DES_MYPMonthCell"),
        NotifyParentProperty(true),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 100)
        ]
        public string MonthCellsCssClass {
            // Trimmed on set, so a null value throws from Trim; assign an empty string instead. An
            // empty class makes the server-built cells fall back to inline colors where the code
            // provides them.
            set { fMonthCellsCssClass = value.Trim(); }
            get { return fMonthCellsCssClass; }
        } // property MonthCellsCssClass

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: MonthCellsCssClass. This name still works for SET but not for GET."),
        DefaultValue("")]
        public string xMonthCellsCSSClass {
            get { return ""; }
            set { this.MonthCellsCssClass = value; }
        }


        [Category("Month Selection Table"),
        Description("The Cascading Style Sheet name that is applied to the selected cell of the month area. The default \"DES_MYPSelectedMonthCell\" is in MonthYearPicker.css."),
        DefaultValue("DES_MYPSelectedMonthCell"),
        NotifyParentProperty(true),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 110),
        ]
        public string SelectedMonthCellsCssClass {
            set { fSelectedMonthCellsCssClass = value.Trim(); }
            get { return fSelectedMonthCellsCssClass; }
        } // property SelMonthCellCSS

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: SelectedMonthCellsCssClass. This name still works for SET but not for GET."),
        DefaultValue("")]
        public string xSelectedMonthCellsCSSClass {
            get { return ""; }
            set { this.SelectedMonthCellsCssClass = value; }
        }
        
        [Category("Month Selection Table"),
        Description("The Cascading Style Sheet name that is applied to the entire month area. The default \"DES_MYPMonthTable\" is in MonthYearPicker.css."),
        DefaultValue("DES_MYPMonthTable"),
        NotifyParentProperty(true),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 120),
        ]
        public string MonthTableCssClass {
            set { fMonthTableCssClass = value.Trim(); }
            get { return fMonthTableCssClass; }
        } // property MonthTableCSS

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: MonthTableCssClass. This name still works for SET but not for GET."),
        DefaultValue("")]
        public string xMonthTableCSSClass {
            get { return ""; }
            set { this.MonthTableCssClass = value; }
        }

        #endregion ------------------------------------------------

        [Category("Month Selection Table"),
        Description("Aligns the month name text within each month cell."),
        DefaultValue(HorizontalAlign.NotSet),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 130),
        NotifyParentProperty(true)
        ]
        public virtual HorizontalAlign MonthCellHorizontalAlign {
            // NotSet leaves alignment to CSS. For client-built HTML, only values other than NotSet
            // are sent, lower-cased, as "MTHA".
            get { return fMonthCellHorizontalAlign; }
            set { fMonthCellHorizontalAlign = value; }
        } // property MonthCellHorizAlign

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: MonthCellHorizontalAlign. This name still works for SET but not for GET."),
         DefaultValue(HorizontalAlign.NotSet)]
        public HorizontalAlign xMonthCellHorizontalAlign {
            get { return HorizontalAlign.NotSet; }
            set { this.MonthCellHorizontalAlign = value; }
        }// var MonthCellHorizAlign
        #endregion

        #region Year Area ------------------------
        [Category("Year Selection Table"),
        Description("The cell number within the years columns which displays the currently selected year when the year is first assigned."),
        DefaultValue((short)5),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)
        ]
        public short InitialYearOffset {
            // Used both server-side in SetupYearTable and client-side as "InitYO". A value larger
            // than the year can give a negative starting year.
            set { fInitialYearOffset = value; }
            get { return fInitialYearOffset; }
        } // var InitialYearOffset

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: InitialYearOffset. This name still works for SET but not for GET."),
         DefaultValue((short)5)]
        public short xInitialYearOffset {
            get { return 5; }
            set { this.InitialYearOffset = value; }
        }

        [Category("Year Selection Table"),
        Description("The number of years that change when the Previous Years and Next Years commands are used."),
        DefaultValue((short)10),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 110)
,
        NotifyParentProperty(true)
        ]
        public short MoveYearsBy {
            // Only affects the scripted commands, through the generated DES_MYPFillInYearTable
            // calls and "MYBy".
            set { fMoveYearsBy = value; }
            get { return fMoveYearsBy; }
        } // property MoveYearBy

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: MoveYearsBy. This name still works for SET but not for GET."),
        DefaultValue((short)10)]
        public short xMoveYearsBy {
            get { return 10; }
            set { this.MoveYearsBy = value; }
        }

        [Category("Year Selection Table"),
        Description("Determines if the year table is to the left or right of the month table."),
        DefaultValue(YearTablePosition.Auto),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 120),
        NotifyParentProperty(true)
        ]
        public YearTablePosition YearTablePosition {
            // Auto is resolved in SetupManyYearsFormat from the culture's LongDatePattern. Left
            // and Right are used as given.
            set { fYearTablePosition = value; }
            get { return fYearTablePosition; }
        } // property YearTablePosition

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: YearTablePosition. This name still works for SET but not for GET."),
         DefaultValue(YearTablePosition.Auto)]
        public YearTablePosition xYearTablePosition {
            get { return GarlaNia.DES.YearTablePosition.Auto; }
            set { this.YearTablePosition = value; }
        }// var YearTablePosition


        #region CSS properties ----------------------
        [Category("Year Selection Table"),
        Description("The Cascading Style Sheet name that is applied to the cells of the Year area. The default \"DES_MYPYearCell\" is in MonthYearPicker.css."),
        DefaultValue("DES_MYPYearCell"),
        NotifyParentProperty(true),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 200)
        ]
        public string YearCellsCssClass {
            set { fYearCellsCssClass = value.Trim(); }
            get { return fYearCellsCssClass; }
        } // property YearCellsCssClass

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: YearCellsCssClass. This name still works for SET but not for GET."),
        DefaultValue("")]
        public string xYearCellsCSSClass {
            get { return ""; }
            set { this.YearCellsCssClass = value; }
        }

        [Category("Year Selection Table"),
        Description("The Cascading Style Sheet name that is applied to the selected cell in the Year area. The default \"DES_MYPSelectedYearCell\" is in MonthYearPicker.css."),
        DefaultValue("DES_MYPSelectedYearCell"),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 210),
        ]
        public string SelectedYearCellsCssClass {
            set { fSelectedYearCellsCssClass = value.Trim(); }
            get { return fSelectedYearCellsCssClass; }
        } // property SelYearCellsCssClass

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: SelectedYearCellsCssClass. This name still works for SET but not for GET."),
        DefaultValue("")]
        public string xSelectedYearCellsCSSClass {
            get { return ""; }
            set { this.SelectedYearCellsCssClass = value; }
        }

        [Category("Year Selection Table"),
        Description("The Cascading Style Sheet name that is applied to the entire Year area. The default \"DES_MYPYearTable\" is in MonthYearPicker.css."),
        DefaultValue("DES_MYPYearTable"),
        NotifyParentProperty(true),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 220),
        ]
        public string YearTableCssClass {
            set { fYearTableCssClass = value.Trim(); }
            get { return fYearTableCssClass; }
        } // property YearTableCSSClass

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: YearTableCssClass. This name still works for SET but not for GET."),
        DefaultValue("")]
        public string xYearTableCSSClass {
            get { return ""; }
            set { this.YearTableCssClass = value; }
        }
        #endregion

        #region Move Commands ---------------------------------
        [Category("Year Selection Table"),
        Description("A Url to an image for the Previous Years Command. Overrides PrevYearsButtonText. See documentation for setting up Pressed and MouseOver effects."),
        DefaultValue("{APPEARANCE}/Date And Time/LeftCmd_3DBlue.GIF"),
        Editor(typeof(MonthYearPickerImagePickerTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx"),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 300),
        NotifyParentProperty(true)
        ]
        public string PrevYearsButtonImageUrl {
            // When non-empty, it is passed to ApplyButtonProperties and ButtonEffects together
            // with the text, and the property description says it overrides the text.
            set { fPrevYearsButtonImageUrl = value.Trim(); }
            get { return fPrevYearsButtonImageUrl; }
        } // property PrevYearsButtonImageUrl

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: PrevYearsButtonImageUrl. This name still works for SET but not for GET."),
        DefaultValue("")]
        public string xPrevYearsButtonImageUrl {
            get { return ""; }
            set { this.PrevYearsButtonImageUrl = value; }
        }

        [Category("Year Selection Table"),
        Description("The text shown for the Previous Years command when a Url is not specified in PrevYearsButtonImageUrl.."),
        DefaultValue("&lt;"),
        Localizable(true),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 310),
        NotifyParentProperty(true)
        ]
        public string PrevYearsButtonText {
            set { fPrevYearsButtonText = value.Trim(); }
            get { return fPrevYearsButtonText; }
        } // var PrevYearsButtonText

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: PrevYearsButtonText. This name still works for SET but not for GET."),
        DefaultValue("")]
        public string xPrevYearsButtonText {
            get { return ""; }
            set { this.PrevYearsButtonText = value; }
        }

        [Category("Year Selection Table"),
        Description("Alternative to PrevYearsButtonText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
        DefaultValue(""),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 311),
        NotifyParentProperty(true)
        ]
        public virtual string PrevYearsButtonTextLookupID {
            // Not trimmed, unlike the text properties. It is passed as the key to
            // StringLookup.StringIDLookup with PrevYearsButtonText as the fallback.
            set { fPrevYearsButtonTextLookupID = value; }
            get { return fPrevYearsButtonTextLookupID; }
        }

        /// <summary>
        /// Looks the text up once per instance and caches it. The lookup takes the LookupID key,
        /// the plain property as fallback, and the DateTime string group, and the cached result
        /// feeds both the server-built button and the "PBT" script value.
        /// </summary>
        public virtual string GetLookedUpPrevYearsButtonText() {
            if (fLookedupPrevYearsButtonText == null) {
                fLookedupPrevYearsButtonText = StringLookup.StringIDLookup(this.PrevYearsButtonTextLookupID, this.PrevYearsButtonText, StringLookup.StringLookupGroup.DateTime);
            }
            return fLookedupPrevYearsButtonText;
        }

        [Category("Year Selection Table"),
        Description("A Url to an image for the Next Years Command. Overrides NextYearsButtonText. See documentation for setting up Pressed and MouseOver effects."),
        DefaultValue("{APPEARANCE}/Date And Time/RightCmd_3DBlue.GIF"),
        Editor(typeof(MonthYearPickerImagePickerTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx"),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 350)
        ]
        public string NextYearsButtonImageUrl {
            set { fNextYearsButtonImageUrl = value.Trim(); }
            get { return fNextYearsButtonImageUrl; }
        } // property NextYearsButtonImageUrl

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: NextYearsButtonImageUrl. This name still works for SET but not for GET."),
        DefaultValue("")]
        public string xNextYearsButtonImageUrl {
            get { return ""; }
            set { this.NextYearsButtonImageUrl = value; }
        }

        [Category("Year Selection Table"),
        Description("The text shown for the Next Years command."),
        DefaultValue("&gt;"),
        Localizable(true),
        NotifyParentProperty(true),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 360)
        ]
        public string NextYearsButtonText {
            set { fNextYearsButtonText = value.Trim(); }
            get { return fNextYearsButtonText; }
        } // var NextYearsButtonText

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: NextYearsButtonText. This name still works for SET but not for GET."),
        DefaultValue("")]
        public string xNextYearsButtonText {
            get { return ""; }
            set { this.NextYearsButtonText = value; }
        }

        [Category("Year Selection Table"),
        Description("Alternative to NextYearsButtonText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
        DefaultValue(""),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 361),
        NotifyParentProperty(true)
        ]
        public virtual string NextYearsButtonTextLookupID {
            set { fNextYearsButtonTextLookupID = value; }
            get { return fNextYearsButtonTextLookupID; }
        }

        /// <summary>
        /// Same cached lookup pattern as GetLookedUpPrevYearsButtonText, for the Next Years command
        /// ("NBT").
        /// </summary>
        public virtual string GetLookedUpNextYearsButtonText() {
            if (fLookedupNextYearsButtonText == null) {
                fLookedupNextYearsButtonText = StringLookup.StringIDLookup(this.NextYearsButtonTextLookupID, this.NextYearsButtonText, StringLookup.StringLookupGroup.DateTime);
            }
            return fLookedupNextYearsButtonText;
        }

        [Category("Year Selection Table"),
        Description("The Cascading Style Sheet name that is applied to the Previous and Next Years commands. The default \"DES_MYPYearButton\" is in MonthYearPicker.css."),
        DefaultValue("DES_MYPYearButton"),
        NotifyParentProperty(true),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 400)
        ]
        public string MoveYearsButtonsCssClass {
            set { fMoveYearsButtonsCssClass = value.Trim(); }
            get { return fMoveYearsButtonsCssClass; }
        } // property MoveYearsButtonsCssClass

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("This property is ignored. Replaced by additional functionality associated with the MoveYearsButtonsCssClass property, which defaults to \"DES_MYPYearButton\" in the file MonthYearPicker.css. Create another class of the same name + \"Pressed\" for the pressed effect and the same name + \"MouseOver\" for the mouseover effect."),
        DefaultValue("")]
        public string xMoveYearsButtonsPressedCSSClass {
            get { return ""; }
            set { }
        }
        #endregion

        #endregion
        #region Format and Appearance ----------------------
        [Category("Overall Appearance"),
        Description("Determines the format of the MonthYearPicker. Use ManyYears for large ranges of years and FewYears for very short ranges, usually less than 5."),
        DefaultValue(MonthYearPickerFormat.ManyYears),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0),
        NotifyParentProperty(true)
        ]
        public virtual MonthYearPickerFormat Format {
            // Decides which setup path, script files, client object type and shared owner name are
            // used. Changing it after child controls exist does not rebuild the outer table
            // created in CreateRemainingChildControls.
            set { fFormat = value; }
            get { return fFormat; }
        } // property Format

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: Format. This name still works for SET but not for GET."),
        DefaultValue(MonthYearPickerFormat.ManyYears)]
        public MonthYearPickerFormat xFormat {
            get { return MonthYearPickerFormat.ManyYears; }
            set { this.Format = value; }
        }


        [Category("Overall Appearance"),
        Description("The Cascading Style Sheet for the overall control. It supplies the background, borders, and fonts (except those inside tables). The default \"DES_MYPControl\" is in MonthYearPicker.css."),
        DefaultValue("DES_MYPControl"), 
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)
        ]
        public override string CssClass {
            // Overridden only to attach designer metadata; storage stays in the base class.
            get { return base.CssClass; }
            set { base.CssClass = value; }
        } // property CssClass

        [DefaultValue(typeof(Unit), "115px"),
        Category("Overall Appearance"),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20),
        NotifyParentProperty(true)
        ]
        public override Unit Width {
            get { return base.Width; }
            set { base.Width = value; }
        }

        [Category("Overall Appearance"),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 25),
        NotifyParentProperty(true)
        ]
        public override Unit Height {
            get { return base.Height; }
            set { base.Height = value; }
        }


        [Category("Overall Appearance"),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 30)]
        public override string SkinID {
            get { return base.SkinID; }
            set { base.SkinID = value; }
        }

        [Category("Overall Appearance"),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 35)]
        public override bool EnableTheming {
            get { return base.EnableTheming; }
            set { base.EnableTheming = value; }
        }


        [Category("Overall Appearance"),
        Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the font."),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 40)
        ]
        public override FontInfo Font {
            get {
                return base.Font;
            }
        }

        [Category("Overall Appearance"),
        Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the background color."),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 45)
        ]
        public override Color BackColor {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        } // property BackColor

        [Category("Overall Appearance"),
        Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the font color."),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 50)
        ]
        public override Color ForeColor {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        } // property ForeColor

        [Category("Overall Appearance"),
        Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders."),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 55)
        ]
        public override BorderStyle BorderStyle {
            get { return base.BorderStyle; }
            set { base.BorderStyle = value; }
        } // property BorderStyle

        [Category("Overall Appearance"),
        Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders."),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 56)
        ]
        public override Color BorderColor {
            get { return base.BorderColor; }
            set { base.BorderColor = value; }
        } // property BorderColor

        [Category("Overall Appearance"),
        Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders."),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 57)
        ]
        public override Unit BorderWidth {
            set { base.BorderWidth = value; }
            get { return base.BorderWidth; }
        } // BorderWidth

        [Category("Overall Appearance"),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 65)]
        public override string BackImageUrl {
            get { return base.BackImageUrl; }
            set { base.BackImageUrl = value; }
        } // property BackImageUrl

        [Category("Overall Appearance"),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 70)
        ]
        public override string ToolTip {
            get { return base.ToolTip; }
            set { base.ToolTip = value; }
        } // property ToolTip

        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 75)]
        public override string ToolTipUsesPopupViewName {
            get { return base.ToolTipUsesPopupViewName; }
            set { base.ToolTipUsesPopupViewName = value; }
        }

        [Category("Overall Appearance"),
        DefaultValue(HorizontalAlign.NotSet),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 80)
        ]
        public override HorizontalAlign HorizontalAlign {
            get { return base.HorizontalAlign; }
            set { base.HorizontalAlign = value; }
        } // property HorizontalAlign

        [Category("Overall Appearance"),
        Description("The Cascading Style Sheet name that is applied to the cells of the month and year areas that are out of range when using MinDate and MaxDate. The default \"DES_MYPOutOfRangeCell\" is in MonthYearPicker.css."),
        DefaultValue("DES_MYPOutOfRangeCell"),
        NotifyParentProperty(true),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 100)
        ]
        public string OutOfRangeCellsCssClass {
            set { fOutOfRangeCellsCssClass = value.Trim(); }
            get { return fOutOfRangeCellsCssClass; }
        } // property OutOfRangeCellsCssClass
        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: OutOfRangeCellsCssClass. This name still works for SET but not for GET."),
        DefaultValue("")]
        public string xOutOfRangeCellsCSSClass {
            get { return ""; }
            set { this.OutOfRangeCellsCssClass = value; }
        }


        [Category("Overall Appearance"),
        Description("The Cascading Style Sheet name that creates the mouse over effect. Put a + character first to allow this class to merge with the existing class. Without +, this will replace the existing class.  The default \"DES_MYPMouseOver\" is in MonthYearPicker.css."),
        DefaultValue("+DES_MYPMouseOver"),
        NotifyParentProperty(true),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 110)
        ]
        public string MouseOverCssClass {
            // Keeps the two fields in step. "+Foo" becomes " Foo" for appending to an existing
            // class, while "Foo" without a plus is stored unchanged, with no leading space.
            set { 
                fMouseOverCssClass = value.Trim(); 
                fMouseOverCssClassPlus = fMouseOverCssClass.Replace("+", " ");
            }
            get { return fMouseOverCssClass; }
        } // property MouseOverCssClass

        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public string MouseOverCssClassPlus {
            get {
                return fMouseOverCssClassPlus;
            }
        }

        /// <summary>
        /// Returns the space-prefixed form kept in fMouseOverCssClassPlus, not the raw property
        /// value.
        /// </summary>
        public string GetMouseOverCssClass() {
            return MouseOverCssClassPlus;
        }

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("This property is ignored. Replaced by MouseOverCssClass property and the style sheet \"DES_MYPMouseOver\" in MonthYearPicker.css. "),
        DefaultValue(typeof(Color), "")]
        public Color xMouseOverBorderColor {
            get { return Color.Empty; }
            set { }
        }

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("This property is ignored. Replaced by MouseOverCssClass property and the style sheet \"DES_MYPMouseOver\" in MonthYearPicker.css. "),
        DefaultValue(typeof(Color), "")]
        public Color xMouseOverFontColor {
            get { return Color.Empty; }
            set { }
        }

        [Category("Header"),
        Description("Text shown in the header. When blank, no header is shown. It supports HTML."),
        DefaultValue(""),
        NotifyParentProperty(true),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        Localizable(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0)
        ]
        public string HeaderTitle {
            // Assigned as raw InnerHtml by SetupHeader, so markup is rendered as HTML. An empty
            // looked-up result suppresses the header div.
            set { fHeaderTitle = value.Trim(); }
            get { return fHeaderTitle; }
        } // property HeaderTitle

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: HeaderTitle. This name still works for SET but not for GET."),
        DefaultValue("")]
        public string xHeaderTitle {
            get { return ""; }
            set { this.HeaderTitle = value; }
        }

        [Category("Header"),
        Description("Alternative to HeaderTitle used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
        DefaultValue(""),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 1)
        ]
        public virtual string HeaderTitleLookupID {
            set { fHeaderTitleLookupID = value; }
            get { return fHeaderTitleLookupID; }
        } // var HeaderTitleLookupID

        /// <summary>
        /// Cached lookup of the header text. SetupHeader uses the result, and its length decides
        /// whether a header is created at all.
        /// </summary>
        public virtual string GetLookedUpHeaderTitle() {
            if (fLookedupHeaderTitle == null) {
                fLookedupHeaderTitle = StringLookup.StringIDLookup(this.HeaderTitleLookupID, this.HeaderTitle, StringLookup.StringLookupGroup.DateTime);
            }
            return fLookedupHeaderTitle;
        }


        [Category("Header"),
        Description("The Cascading Style Sheet name that is applied to the header. The default \"DES_MYPHeader\" is in MonthYearPicker.css."),
        DefaultValue("DES_MYPHeader"),
        NotifyParentProperty(true),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 100)
        ]
        public virtual string HeaderCssClass {
            set { fHeaderCssClass = value.Trim(); }
            get { return fHeaderCssClass; }
        } // property HeaderCssClass

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: HeaderCssClass. This name still works for SET but not for GET."),
        DefaultValue("")]
        public string xHeaderCSSClass {
            get { return ""; }
            set { this.HeaderCssClass = value; }
        }

        [Category("Header"),
        Description("The alignment of the contents of the header."),
        DefaultValue(HorizontalAlign.Left),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 110)
        ]
        public virtual HorizontalAlign HeaderHorizontalAlign {
            set { fHeaderHorizontalAlign = value; }
            get { return fHeaderHorizontalAlign; }
        } // property HeaderHorizontalAlign

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: HeaderHorizontalAlign. This name still works for SET but not for GET."),
        DefaultValue(HorizontalAlign.Left)]
        public HorizontalAlign xHeaderHorizonalAlign {
            get { return HorizontalAlign.Left; }
            set { this.HeaderHorizontalAlign = value; }
        }

        [Category("ManyYears Footer"),
        Description("The label for the OK button shown on the bottom of popup mode."),
        DefaultValue(" OK "),
        Localizable(true),
        NotifyParentProperty(true),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)
        ]
        public string OKButtonText {
            set { fOKButtonText = value.Trim(); }
            get { return fOKButtonText; }
        } // property OKButtonText

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: OKButtonText. This name still works for SET but not for GET."),
        DefaultValue("")]
        public string xOKButtonText {
            get { return ""; }
            set { this.OKButtonText = value; }
        }

        [Category("ManyYears Footer"),
        Description("Alternative to OKButtonText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
        DefaultValue(""),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 101)
        ]
        public virtual string OKButtonTextLookupID {
            set { fOKButtonTextLookupID = value; }
            get { return fOKButtonTextLookupID; }
        } // var OKButtonTextLookupID

        /// <summary>
        /// Cached lookup for the OK button label; the same pattern applies to Cancel below.
        /// </summary>
        public virtual string GetLookedUpOKButtonText() {
            if (fLookedupOKButtonText == null) {
                fLookedupOKButtonText = StringLookup.StringIDLookup(this.OKButtonTextLookupID, this.OKButtonText, StringLookup.StringLookupGroup.DateTime);
            }
            return fLookedupOKButtonText;
        }

        [Category("ManyYears Footer"),
        Description("The label for the Cancel button shown on the bottom of popup mode."),
        DefaultValue("Cancel"),
        Localizable(true),
        NotifyParentProperty(true),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 110)
        ]
        public string CancelButtonText {
            set { fCancelButtonText = value.Trim(); }
            get { return fCancelButtonText; }
        } // property CancelButtonText

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: CancelButtonText. This name still works for SET but not for GET."),
        DefaultValue("")]
        public string xCancelButtonText {
            get { return ""; }
            set { this.CancelButtonText = value; }
        }

        [Category("ManyYears Footer"),
        Description("Alternative to CancelButtonText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
        DefaultValue(""),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 111)
        ]
        public virtual string CancelButtonTextLookupID {
            set { fCancelButtonTextLookupID = value; }
            get { return fCancelButtonTextLookupID; }
        } // var CancelButtonTextLookupID

        public virtual string GetLookedUpCancelButtonText() {
            if (fLookedupCancelButtonText == null) {
                fLookedupCancelButtonText = StringLookup.StringIDLookup(this.CancelButtonTextLookupID, this.CancelButtonText, StringLookup.StringLookupGroup.DateTime);
            }
            return fLookedupCancelButtonText;
        }


        [Category("ManyYears Footer"),
        Description("Determines how the OK and Cancel buttons are positioned in the footer of the MonthYearPicker when it is in a popup."),
        DefaultValue(HorizontalAlign.Right),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 120),
        NotifyParentProperty(true)
        ]
        public HorizontalAlign ButtonsHorizontalAlign {
            // Applied to the single cell spanning both columns that holds the OK and Cancel
            // buttons in SetupOKCancelCommands.
            set { fButtonsHorizontalAlign = value; }
            get { return fButtonsHorizontalAlign; }
        } // property ButtonsHorizontalAlign

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: ButtonsHorizontalAlign. This name still works for SET but not for GET."),
        DefaultValue(HorizontalAlign.Right)]
        public HorizontalAlign xButtonsHorizontalAlign {
            get { return HorizontalAlign.Right; }
            set { this.ButtonsHorizontalAlign = value; }
        }

        [Category("ManyYears Footer"),
        Description("The Cascading Style Sheet name that is applied to the OK and Cancel buttons. The default \"DES_MYPOKCancel\" is in MonthYearPicker.css."),
        DefaultValue("DES_MYPOKCancel"),
        NotifyParentProperty(true),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 150)
        ]
        public string OKCancelButtonsCssClass {
            set { fOKCancelButtonsCssClass = value.Trim(); }
            get { return fOKCancelButtonsCssClass; }
        } // property OKCancelButtonsCSSClass

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: OKCancelButtonsCssClass. This name still works for SET but not for GET."),
        DefaultValue("")]
        public string xOKCancelButtonsCssClass {
            get { return ""; }
            set { this.OKCancelButtonsCssClass = value; }
        }

        [Category("FewYears Appearance"),
        Description("Determines the number of columns for the months. Only legal values are 3, 4, 6, and 12."),
        DefaultValue(6),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0)
        ]
        public virtual int NumColumns {
            // Only divisors of 12 are allowed, so 12 / NumColumns is exact: 3, 4, 6 and 12 columns
            // give 4, 3, 2 and 1 rows of months per year in SetupFewYears_AddYear.
            set {
                if (value == 3 || value == 4 || value == 6 || value == 12) {
                    fNumColumns = value;
                }
                else {
                    throw new ArgumentException("NumColumns only allows the following values: 3, 4, 6, and 12.");
                }
            }
            get { return fNumColumns; }
        } // var NumColumns

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: NumColumns. This name still works for SET but not for GET."),
        DefaultValue(6)]
        public int xNumColumns {
            get { return 6; }
            set { this.NumColumns = value; }
        }

        [Category("FewYears Appearance"),
        Description("Determines the maximum number of years that can be shown. Values must be between 1 and 10."),
        DefaultValue(2),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)
        ]
        public virtual int MaxYears {
            // Accepts 1 to 10 inclusive; 0 or 11 throws. It sets the length of the range computed
            // in GetYearRange.
            set { 
                if (value > 0 && value < 11) {
                    fMaxYears = value;
                }
                else {
                    throw new System.ArgumentException("MaxYears must be a value from 1 to 10.");
                }
            }
            get { return fMaxYears; }
        } // var MaxYears

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: MaxYears. This name still works for SET but not for GET."),
        DefaultValue(2)]
        public int xMaxYears {
            get { return 2; }
            set { this.MaxYears = value; }
        }

        [Category("FewYears Appearance"),
        Description("Determines the starting and ending years shown when Format=FewYears."),
        DefaultValue(YearRangeRule.TodayMiddle),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20)
        ]
        public virtual YearRangeRule YearRangeRule {
            // Read by GetYearRange, which falls back from Selection-, FirstYear- and bound-based
            // rules to Today-based ones when the needed value is unset.
            set { fYearRangeRule = value; }
            get { return fYearRangeRule; }
        } // property YearRangeRule

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: YearRangeRule. This name still works for SET but not for GET."),
        DefaultValue(YearRangeRule.TodayMiddle)]
        public YearRangeRule xYearRangeRule {
            get { return YearRangeRule.TodayMiddle; }
            set { this.YearRangeRule = value; }
        }


        [Category("FewYears Appearance"),
        Description("When YearRangeRule = FirstYearProperty, this is the year for the first row. When 0, YearRangeRule uses Today.Middle."),
        DefaultValue(0),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 30)
        ]
        public virtual int FirstYear {
            // 0 means unset, so GetYearRange treats FirstYearProperty as TodayMiddle. Values above
            // 9999 or below 0 throw.
            set {
                if (value > 9999 || value < 0)
                    throw new System.ArgumentException("FirstYear must be between 0 and 9999.");
                fFirstYear = value;
            }
            get { return fFirstYear; }
        } // var FirstYear

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: FirstYear. This name still works for SET but not for GET."),
        DefaultValue(0)]
        public int xFirstYear {
            get { return 0; }
            set { this.FirstYear = value; }
        }

        [Category("FewYears Appearance"),
        Description("Normally the years are shown earlier to later order. When true, reverse that order where later years are shown before earlier years."),
        DefaultValue(false),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)
        ]
        public virtual bool ReverseYearOrder {
            // Only the server-side FewYears loop and the "RYO" script flag read it. Row numbering
            // still starts at 0 for the top year in both orders.
            set { fReverseYearOrder = value; }
            get { return fReverseYearOrder; }
        } // property ReverseYearOrder

        [Category("FewYears Body"),
        Description("When assigned to a height, the body - years and months section - is limited to this height and offers a vertical scrollbar to reveal more of the body."),
        DefaultValue(typeof(Unit), ""),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)
        ]
        public virtual Unit BodyHeight {
            // Takes effect only when the browser supports overflow styles. The container div then
            // gets a fixed height with overflow:auto, and the script is told "SBar".
            set { fBodyHeight = value; }
            get { return fBodyHeight; }
        } // property BodyHeight

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: BodyHeight. This name still works for SET but not for GET."),
        DefaultValue(typeof(Unit), "")]
        public Unit xBodyHeight {
            get { return Unit.Empty; }
            set { this.BodyHeight = value; }
        }

        [Category("FewYears Body"),
        Description("When a row of months is entirely unselectable because its outside the MinDate and MaxDate range, the row will be hidden. Set to false to keep the row visible."),
        DefaultValue(true),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 120)
        ]
        public virtual bool HideRowsOutOfRange {
            // Checked row by row in SetupFewYears_AddYear. When false, the client is sent
            // "SRowOOR" so its own rendering also keeps such rows visible.
            set { fHideRowsOutOfRange = value; }
            get { return fHideRowsOutOfRange; }
        } // property HideRowsOutOfRange

        [Category("FewYears Body"),
        Description("The Cascading Style Sheet name that is applied to the rows showing the year when Format=FewYears. The default \"DES_FYPYearTitle\" is in MonthYearPicker.css."),
        DefaultValue("DES_FYPYearTitle"),
        NotifyParentProperty(true),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 200)
        ]
        public virtual string YearTitleCssClass {
            set { fYearTitleCssClass = value.Trim(); }
            get { return fYearTitleCssClass; }
        } // property YearTitleCssClass

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: YearTitleCssClass. This name still works for SET but not for GET."),
        DefaultValue("")]
        public string xYearTitleCSSClass {
            get { return ""; }
            set { this.YearTitleCssClass = value; }
        }

        [Category("FewYears Body"),
        Description("The body table uses this to establish cell spacing - gaps between cells."),
        DefaultValue(2),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 210)
        ]
        public virtual int CellSpacing {
            // Negative values throw. The value feeds the outer table's CellSpacing in FewYears and
            // "ClSp" for client-built HTML.
            set { 
                if (value < 0) {
                    throw new System.ArgumentException("Cannot use a value below 0.");
                }
                fCellSpacing = value;
            }
            get { return fCellSpacing; }
        } // var CellSpacing

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: CellSpacing. This name still works for SET but not for GET."),
        DefaultValue(2)]
        public int xCellSpacing {
            get { return 2; }
            set { this.CellSpacing = value; }
        }

        [Category("FewYears Body"),
        Description("The alignment of the year shown in the Year Title area when Format=FewYears."),
        DefaultValue(HorizontalAlign.Center),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 220)
        ]
        public virtual HorizontalAlign YearTitleHorizontalAlign {
            set { fYearTitleHorizontalAlign = value; }
            get { return fYearTitleHorizontalAlign; }
        } // var YearTitleHorizAlign

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: YearTitleHorizontalAlign. This name still works for SET but not for GET."),
        DefaultValue(HorizontalAlign.Center)]
        public HorizontalAlign xYearTitleHorizontalAlign {
            get { return HorizontalAlign.Center; }
            set { this.YearTitleHorizontalAlign = value; }
        }


        [Category("FewYears Footer"),
        Description("The text shown for the Close Button."),
        DefaultValue("Close"),
        Localizable(true),
        NotifyParentProperty(true),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)
        ]
        public string CloseButtonText {
            set { fCloseButtonText = value.Trim(); }
            get { return fCloseButtonText; }
        } // property CloseButtonText

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: CloseButtonText. This name still works for SET but not for GET."),
        DefaultValue("")]
        public string xCloseButtonText {
            get { return ""; }
            set { this.CloseButtonText = value; }
        }

        [Category("FewYears Footer"),
        Description("Alternative to CloseButtonText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
        DefaultValue(""),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 111)
        ]
        public virtual string CloseButtonTextLookupID {
            set { fCloseButtonTextLookupID = value; }
            get { return fCloseButtonTextLookupID; }
        } // var CloseButtonTextLookupID

        /// <summary>
        /// Cached lookup for the Close label. SetupFewYearsFooter uses it as both the button text
        /// and its alternate text.
        /// </summary>
        public virtual string GetLookedUpCloseButtonText() {
            if (fLookedupCloseButtonText == null) {
                fLookedupCloseButtonText = StringLookup.StringIDLookup(this.CloseButtonTextLookupID, this.CloseButtonText, StringLookup.StringLookupGroup.DateTime);
            }
            return fLookedupCloseButtonText;
        }



        [Category("FewYears Footer"),
        Description("The tool tip for the Close Button."),
        DefaultValue("Close without applying the selection"),
        Localizable(true),
        NotifyParentProperty(true),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 110)
        ]
        public string CloseButtonToolTip {
            set { fCloseButtonToolTip = value.Trim(); }
            get { return fCloseButtonToolTip; }
        } // property CloseButtonToolTip

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: CloseButtonToolTip. This name still works for SET but not for GET."),
        DefaultValue("")]
        public string xCloseButtonToolTip {
            get { return ""; }
            set { this.CloseButtonToolTip = value; }
        }

        [Category("FewYears Footer"),
        Description("Alternative to CloseButtonToolTip used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
        DefaultValue(""),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 111)
        ]
        public virtual string CloseButtonToolTipLookupID {
            set { fCloseButtonToolTipLookupID = value; }
            get { return fCloseButtonToolTipLookupID; }
        } // var CloseButtonToolTipLookupID

        public virtual string GetLookedUpCloseButtonToolTip() {
            if (fLookedupCloseButtonToolTip == null) {
                fLookedupCloseButtonToolTip = StringLookup.StringIDLookup(this.CloseButtonToolTipLookupID, this.CloseButtonToolTip, StringLookup.StringLookupGroup.DateTime);
            }
            return fLookedupCloseButtonToolTip;
        }


        [Category("FewYears Footer"),
        Description("A Url to an image for the Close Button. Overrides CloseButtonText."),
        DefaultValue(""),
        Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(System.Drawing.Design.UITypeEditor)),
        UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx"),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 120)
        ]
        public string CloseButtonImageUrl {
            set { fCloseButtonImageUrl = value.Trim(); }
            get { return fCloseButtonImageUrl; }
        } // property CloseButtonImageUrl

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: CloseButtonImageUrl. This name still works for SET but not for GET."),
        DefaultValue("")]
        public string xCloseButtonImageUrl {
            get { return ""; }
            set { this.CloseButtonImageUrl = value; }
        }

        [Category("FewYears Footer"),
        Description("Determines a width of all Buttons shown in the footer. Use strings compatible with the Unit structure."),
        DefaultValue("50px"),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 130)
        ]
        public string FooterButtonCellWidth {
            // Stored as a string and parsed only when SetupFewYearsFooter builds new Unit(...). A
            // value that Unit cannot parse throws at that point, not here.
            set { fFooterButtonCellWidth = value; }
            get { return fFooterButtonCellWidth; }
        } // property ButtonAreaWidth

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: FooterButtonCellWidth. This name still works for SET but not for GET."),
        DefaultValue("")]
        public string xFooterButtonCellWidth {
            get { return ""; }
            set { this.FooterButtonCellWidth = value; }
        }


        [Category("FewYears Footer"),
        Description("The Cascading Style Sheet name that is applied to the overall footer. The default \"DES_FYPFooter\" is in MonthYearPicker.css."),
        DefaultValue("DES_FYPFooter"),
        NotifyParentProperty(true),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 150)
        ]
        public string FooterCssClass {
            set { fFooterCssClass = value.Trim(); }
            get { return fFooterCssClass; }
        } // property FooterCssClass

        [Category("FewYears Footer"),
        Description("The Cascading Style Sheet name that is applied to the Close button. The default \"DES_FYPFooterButton\" is in MonthYearPicker.css."),
        DefaultValue("DES_FYPFooterButton"),
        NotifyParentProperty(true),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 200)
        ]
        public string FooterButtonCssClass {
            set { fFooterButtonCssClass = value.Trim(); }
            get { return fFooterButtonCssClass; }
        } // property FooterButtonCSSClass

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: FooterButtonCssClass. This name still works for SET but not for GET."),
        DefaultValue("")]
        public string xFooterButtonCSSClass {
            get { return ""; }
            set { this.FooterButtonCssClass = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false),
         Obsolete("This property is ignored. Replaced by additional functionality associated with the FooterButtonCssClass property. This property is ignored"),
        DefaultValue("")]
        public string xFooterButtonPressedCSSClass {
            get { return ""; }
            set { }
        }

        [Category("FewYears Footer"),
        Description("The horizontal alignment for buttons within the FooterText row."),
        DefaultValue(HorizontalAlign.Center),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 220)
        ]
        public HorizontalAlign FooterHorizontalAlign {
            set { fFooterHorizontalAlign = value; }
            get { return fFooterHorizontalAlign; }
        } // property FooterHorizontalAlign

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: FooterHorizontalAlign. This name still works for SET but not for GET."),
        DefaultValue(HorizontalAlign.Center)]
        public HorizontalAlign xFooterHorizontalAlign {
            get { return HorizontalAlign.Center; }
            set { this.FooterHorizontalAlign = value; }
        }

        #endregion
        #region Editing ---------------------
        [Category("Editing"),
        Description("Javascript that is called when the selection changes on the client side. "),
        DefaultValue(""),
        NotifyParentProperty(true),
        MergableProperty(false),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)
        ]
        public string OnSelectionChangedScript {
            // Trimmed and sent to script as "OnSelChg" with a "javascript: " prefix. An empty
            // string sends nothing.
            set { fOnSelectionChangedScript = value.Trim(); }
            get { return fOnSelectionChangedScript; }
        } // property OnSelectionChangedScript

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: OnSelectionChangedScript. This name still works for SET but not for GET."),
        DefaultValue("")]
        public string xOnSelectionChangedScript {
            get { return ""; }
            set { this.OnSelectionChangedScript = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: xOnSelectionChangedScript. This name still works for SET but not GET."),
        DefaultValue("")]
        public string xOnSelectionChanged {
            get { return ""; }
            set { this.OnSelectionChangedScript = value; }
        }//  property OnIndexChanged

        [Category("Editing"),
        Description("Determines when selection changes call the OnSelectionChangeScript code. Used when Format=ManyYears only."),
        DefaultValue(false),
        NotifyParentProperty(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 200)
        ]
        public bool AllChangesNotify {
            // Always sent as "AChgN" whatever the format, though the description limits its use to
            // ManyYears.
            set { fAllChangesNotify = value; }
            get { return fAllChangesNotify; }
        } // property AllChangesNotify


        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: AllChangesNotify. This name still works for SET but not for GET."),
        DefaultValue(false)]
        public bool xAllChangesNotifyB {
            set {
                this.AllChangesNotify = value;
            }
            get { return false; }
        }


        [Category("Editing"),
        Description("The user can use the keyboard to edit the monthyearpicker when focus is on it. Only used in Format=ManyYears."),
        DefaultValue(true),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 300)
        ]
        public virtual bool KeyboardControl {
            // Only one of the conditions checked by UseKeyboard. The browser must also support
            // event attachment and either table focus or a PopupMonthYearPicker parent.
            set { fKeyboardControl = value; }
            get { return fKeyboardControl; }
        } // property KeyboardControl

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         Obsolete("New property name: KeyboardControl. This name still works for SET but not for GET."),
        DefaultValue(false)]
        public bool xKeyboardControlB {
            set {
                this.KeyboardControl = value;
            }
            get { return false; }
        }


        /// <summary>
        /// Raised at most once per request by OnSelectedDateChanged, either from
        /// GetSelectionOnPostBack when the posted hidden fields differ from the restored state, or
        /// from RaisePostBackEvent.
        /// </summary>
        [Category("PostBacks and CallBacks"),
        Description("Fires on post back when the selected Month or Year has changed.")]
        public event EventHandler SelectedDateChanged = null;

        [Browsable(false),
         Obsolete("New property name SelectedDateChanged. This event still works."),
         EditorBrowsable(EditorBrowsableState.Never)]
        public event EventHandler OnDateChanged {
            // Adds to a separate delegate from SelectedDateChanged, so the two events have
            // independent subscriber lists.
            add { fOnDateChanged += value; }
            remove { fOnDateChanged -= value; }
        }

        /// <summary>
        /// The shared flag limits the request to one notification. Once SelectedDateChanged has
        /// subscribers and fires, the flag is set, and handlers added through OnDateChanged are
        /// then not called for that request. A second call in the same request does nothing.
        /// </summary>
        public virtual void OnSelectedDateChanged() {
            if (SelectedDateChanged != null && !fFiredOnSelectedDateChanged) {
                fFiredOnSelectedDateChanged = true;
                SelectedDateChanged(this, EventArgs.Empty);
            }
            if (fOnDateChanged != null && !fFiredOnSelectedDateChanged) {
                fFiredOnSelectedDateChanged = true;
                fOnDateChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Behavior
        [Category("Behavior"),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0)]
        public override bool Visible {
            get { return base.Visible; }
            set { base.Visible = value; }
        }

        [Category("Behavior"),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 10)
        ]
        public override bool Enabled {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        [Category("Behavior"),
        Description("Determines if some of the HTML is created on the client-side. This reduces the size of the HTML output, but may slow down the initialization of the page or the time to first open the popup."),
        DefaultValue(ClientSideCreatesHTML.Default),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 300)
        ]
        public virtual ClientSideCreatesHTML ClientSideCreatesHTML {
            // Any value other than None makes SetupClientSideCultureInfo include abbreviated month
            // names for the client. None is also the value under which server-built cells get
            // onclick and mouse-over handlers.
            set { fClientSideCreatesHTML = value; }
            get { return fClientSideCreatesHTML; }
        }

        [EditorBrowsable(EditorBrowsableState.Always),
        Browsable(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public override string ChangeMonitorGroups {
            get {
                return base.ChangeMonitorGroups;
            }
            set {
                base.ChangeMonitorGroups = value;
            }
        }

        // used by the base ChangeMonitorGroups property to know 
        // if we're going to allow its use properly
        protected override bool SupportsChangeMonitorGroups {
            get {
                return true;
            }
        }
        #endregion

        #region Accessibility -------------------
        [Category("Accessibility"),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 400)
        ]
        public override short TabIndex {
            get { return base.TabIndex; }
            set { base.TabIndex = value; }
        } // property TabIndex

        [Category("Accessibility"),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 420)
        ]
        public override string AccessKey {
            get { return base.AccessKey; }
            set { base.AccessKey = value; }
        } // property AccessKey

        [Browsable(false)]
        public override Unit Left {
            set { base.Left = value; }
            get { return base.Left; }
        } // property Left

        [Browsable(false)]
        public override Positioning Positioning {
            set { base.Positioning = value; }
            get { return base.Positioning; }
        } // property Position

        [Browsable(false)]
        public override Unit Top {
            set { base.Top = value; }
            get { return base.Top; }
        }

        [Browsable(false)]
        public override int ZOrder {
            set { base.ZOrder = value; }
            get { return base.ZOrder; }
        }
        #endregion
        #region Control ID ------------------
        [Category("Control ID"),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 0)]
        public override string ID {
            get {
                return base.ID;
            }
            set {
                base.ID = value;
            }
        }
        #endregion
        #region hidden Properties

        // Allowing the following properties to be set can allow the user to sabotage the control.
        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
         DefaultValue(true)
        ]
        public override bool EnableViewState {
            // Rejects false with an ArgumentException, because the selection, bounds and year-grid
            // start are carried only in view state between requests.
            set {
                if (value == false) {
                    throw new ArgumentException("MonthYearPicker requires EnableViewState to be true.");
                }
                base.EnableViewState = true;
           }
            get {
                return base.EnableViewState;
            }
        } // property EnableViewState

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool Wrap {
            get {
                return base.Wrap;
            }
            set {
                base.Wrap = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string DefaultButton {
            set {
                base.DefaultButton = value;
            }
            get {
                return base.DefaultButton;
            }
        }
        #endregion
        #endregion
        #region methods ---------------------







        /// <summary>
        /// After the base load, builds the children and applies posted values. This makes the
        /// posted selection available to page code from Page_Load onward, even when no property was
        /// read earlier.
        /// </summary>
        protected override void OnLoad(System.EventArgs e) {
            base.OnLoad(e);
            this.EnsureChildControls();
            LoadDataOnPostBack();
        }

        /// <summary>
        /// Runs the form read only once, only with a Page and Context, and only on a postback or
        /// callback. By default it also requires the control to be visible now and to have been
        /// visible when view state loaded. The first request never reads the form.
        /// </summary>
        protected virtual void LoadDataOnPostBack() {
            bool allow = !this.LoadDataMustBeVisible() || (this.Visible && fPostBackVisibleState);
            if (!fDataLoaded && this.Page != null && this.Context != null) {
                if (this.Page.IsPostBack || this.Page.IsCallback) {
                    if (allow) {
                        fDataLoaded = true;
                        GetSelectionOnPostBack();
                    }
                }
            }
        }

        /// <summary>
        /// Subclasses can return false so that form data is read even when the control is hidden.
        /// </summary>
        protected virtual bool LoadDataMustBeVisible() {
            return true;
        }

        /// <summary>
        /// Keeps the view-state values so it can tell whether the posted hidden fields changed the
        /// selection.
        /// </summary>
        protected virtual void GetSelectionOnPostBack() {
            short lastYear = fYear;
            short lastMonth = fMonth;
            try {
                // A missing field or "0" leaves the current value alone, so a posted 0 never
                // clears the selection here. Assigning through Year re-enters LoadDataOnPostBack,
                // which returns at once because fDataLoaded is already set.
                if (this.Page.Request.Form[this.UniqueID + "_Year"] != null &&
                    this.Page.Request.Form[this.UniqueID + "_Year"] != "0") {
                    this.Year = Convert.ToInt16(this.Page.Request.Form[this.UniqueID + "_Year"]);
                }
                if (this.Page.Request.Form[this.UniqueID + "_Month"] != null &&
                    this.Page.Request.Form[this.UniqueID + "_Month"] != "0") {
                    this.Month = Convert.ToInt16(this.Page.Request.Form[this.UniqueID + "_Month"]);
                }
            }
            catch (Exception E) {
                // A conversion failure, such as non-numeric text or a number beyond the range of
                // short, is rethrown as a general Exception. The message names the UniqueID and
                // the original error is kept as the inner exception.
                throw new System.Exception("An illegal selected month/year value was passed to " + this.UniqueID + ". This could be the result of an attempted hack by the user.", E);
            }
            // Because the comparison is against the previous render's state, a postback that posts
            // back the same values does not raise the event.
            if (fYear != lastYear || fMonth != lastMonth) {
                // selection has changed
                this.OnSelectedDateChanged();

            }
        }

        /// <summary>
        /// Adds nothing to the base; RenderAtDesignTime calls it directly after
        /// CreateChildControls.
        /// </summary>
        protected override void OnPreRender(EventArgs e) {
            base.OnPreRender(e);
        }

        /// <summary>
        /// Calls RequiresDateAndTimeControls on the page object, the check this control needs for
        /// its module.
        /// </summary>
        protected internal override void CheckModuleLicense() {
            fDESPage.RequiresDateAndTimeControls();
        }

        #region LoadViewState/SaveViewState  ----------
        /// <summary>
        /// Restores the bounds, the year-grid start and the selection only when saved state exists.
        /// "Mn" and "Mx" are absent when the bound was unset, so the field default stays. Casting
        /// "LY", "M" and "Y" to short relies on SaveViewState having stored them as short fields.
        /// </summary>
        protected override void LoadViewState(object pSavedState) {
            if (pSavedState != null) {
                base.LoadViewState(pSavedState);
                if (this.ViewStateMgr.ViewState["Mn"] != null) {
                    MinDate = (DateTime)this.ViewStateMgr.ViewState["Mn"];
                }
                if (this.ViewStateMgr.ViewState["Mx"] != null) {
                    MaxDate = (DateTime)this.ViewStateMgr.ViewState["Mx"];
                }
                if (this.ViewStateMgr.ViewState["LY"] != null) {
                    fLastYearStart = (short)this.ViewStateMgr.ViewState["LY"];
                }
                if (this.ViewStateMgr.ViewState["M"] != null) {
                    fMonth = (short) this.ViewStateMgr.ViewState["M"];
                }
                if (this.ViewStateMgr.ViewState["Y"] != null) {
                    fYear = (short)this.ViewStateMgr.ViewState["Y"];
                }


                // Records whether the control is visible at restore time, for the visibility test
                // in LoadDataOnPostBack.
                fPostBackVisibleState = this.Visible;
            }
        } // method LoadViewState

        /// <summary>
        /// Writes the entries only while ViewStateMgr.SavedOnce is false, then lets the base
        /// serialize everything. The bounds are skipped when unset, so an unset bound adds nothing
        /// to the page.
        /// </summary>
        protected override object SaveViewState() {
            if (!this.ViewStateMgr.SavedOnce) {
                if (this.MinDate != DateTime.MinValue) {
                    this.ViewStateMgr.ViewState["Mn"] = this.MinDate;
                }
                if (this.MaxDate != DateTime.MinValue) {
                    this.ViewStateMgr.ViewState["Mx"] = this.MaxDate;
                }
                // Saved even while it is -1, so a later request can tell whether the year grid was
                // ever laid out.
                this.ViewStateMgr.ViewState["LY"] = fLastYearStart;
                this.ViewStateMgr.ViewState["M"] = fMonth;
                this.ViewStateMgr.ViewState["Y"] = fYear;
            }
            return base.SaveViewState();
        }
        #endregion

        /// <summary>
        /// Order matters: the header div is added before the container div, so it renders above the
        /// body. The later setup methods add rows to fOuterTable and expect it to exist in the
        /// cases it is created.
        /// </summary>
        protected override void CreateRemainingChildControls() {
            base.CreateRemainingChildControls();
            this.SetupHeader();

            fContainerDiv = new HtmlGenericControlAutoID("div");
            fContainerDiv.ID = this.ID + "_Con";
            this.Controls.Add(fContainerDiv);


            if (fFormat == MonthYearPickerFormat.ManyYears || fServerSideHTML) {
                // these only need set up for ManyYears format, however any format may 
                // create them if fServerSideHTML
                fOuterTable = new Table();
                // Excluded from view state, so the table and all its rows are rebuilt each request
                // from the restored fields rather than from saved control state.
                fOuterTable.EnableViewState = false;
                fContainerDiv.Controls.Add(fOuterTable);

                // Starts with spacing 2. SetupFewYearsFormat replaces it with CellSpacing, while
                // ManyYears keeps 2.
                fOuterTable.CellSpacing = 2;
                fOuterTable.ID = this.ID + "_OuterTable";
                fOuterTable.BackColor = this.BackColor;
                fOuterTable.Font.MergeWith(this.Font);
                fOuterTable.ForeColor = this.ForeColor;
            }

        } // method CreateRemainingChildControls

        /// <summary>
        /// ManyYears relies on fOuterTable, which CreateRemainingChildControls always makes for
        /// that format. FewYears checks for it itself.
        /// </summary>
        protected override void ApplyPropertiesToControls() {
            base.ApplyPropertiesToControls();
            if (fFormat == MonthYearPickerFormat.ManyYears) {
                SetupManyYearsFormat();
            }
            else {
                SetupFewYearsFormat();
            }
        }

        /// <summary>
        /// Rewrites six class properties through PrepCssClassForBrowser so later readers, including
        /// SetupFewYears_FillInMonthCell and the script values, get browser-ready names.
        /// </summary>
        protected override void FixCssClassProperties() {
            base.FixCssClassProperties();
            this.OutOfRangeCellsCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(this.OutOfRangeCellsCssClass, this);
            this.MonthCellsCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(this.MonthCellsCssClass, this);
            this.SelectedMonthCellsCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(this.SelectedMonthCellsCssClass, this);
            this.YearCellsCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(this.YearCellsCssClass, this);
            this.SelectedYearCellsCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(this.SelectedYearCellsCssClass, this);
            this.MoveYearsButtonsCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(this.MoveYearsButtonsCssClass, this);
        }

        /// <summary>
        /// Client-built HTML needs the culture's abbreviated month names to label the month cells,
        /// so they are added only when the client creates HTML.
        /// </summary>
        protected override void SetupClientSideCultureInfo(ClientSideCultureInfo pClientSideCultureInfo) {
            if (this.ClientSideCreatesHTML != ClientSideCreatesHTML.None) {
                fDESPage.MoreCultureInfo.Include(ClientSideCultureInfo.Feature.AbbrevMonthNames);
            }
        }

        protected override void SetupStyleSheetFiles(StyleSheetManager pStyleSheetManager) {
            pStyleSheetManager.Include(StyleSheetFiles.MonthYearPicker);
        } // method SetupStyleSheetFiles

        /// <summary>
        /// Client scripts are used only when the page's browser object reports MonthYearPicker
        /// support. Otherwise the server-built cells use postback hyperlinks.
        /// </summary>
        protected override bool SupportsClientSideScripts() {
            return fDESPage.Browser.SupportsMonthYearPicker;
        }

        /// <summary>
        /// ManyYears loads its main script, the keyboard script only if UseKeyboard allows it, and
        /// the effects script. FewYears loads a single script of its own.
        /// </summary>
        protected override void RegisterScriptFiles(ScriptFileManager  pScriptFileManager) {
            base.RegisterScriptFiles(pScriptFileManager);
            if (this.fFormat == MonthYearPickerFormat.ManyYears) {
                pScriptFileManager.Register(ScriptFileManager.ScriptFiles.MonthYearPicker);
                if (this.UseKeyboard()) {
                    pScriptFileManager.Register(ScriptFileManager.ScriptFiles.MYPKeyboard);
                }
                pScriptFileManager.Register(ScriptFileManager.ScriptFiles.Effects);
            }
            else {
                pScriptFileManager.Register(ScriptFileManager.ScriptFiles.FewYearPicker);
            }
        }

        /// <summary>
        /// The client object type follows Format, matching the script file chosen in
        /// RegisterScriptFiles.
        /// </summary>
        protected override MainObjectType GetMainObjectType() {
            if (this.fFormat == MonthYearPickerFormat.ManyYears) {
                return MainObjectType.MonthYearPicker_Many;
            }
            else {
                return MainObjectType.MonthYearPicker_Few;
            }
        }


        /// <summary>
        /// Sends settings to the client object under short keys that the client scripts read. Keys
        /// shared by both formats come first, then format-specific ones, then the editing and range
        /// values.
        /// </summary>
        protected override void SetupMainObjectProperties(ScriptBuilder pScriptBuilder) {
            pScriptBuilder.RegisterBoolAsInt("Format", this.Format == MonthYearPickerFormat.ManyYears);
            pScriptBuilder.RegisterValue("OORCSS", this.OutOfRangeCellsCssClass);
            pScriptBuilder.RegisterValue("MCSS", this.MonthCellsCssClass);
            pScriptBuilder.RegisterValue("SelMCSS", this.SelectedMonthCellsCssClass);
            if (this.fFormat == MonthYearPickerFormat.ManyYears) {
                pScriptBuilder.RegisterValue("YCSS", this.YearCellsCssClass);
                pScriptBuilder.RegisterValue("SelYCSS", this.SelectedYearCellsCssClass);
                // InitYO and the selected-cell IDs let the client position its year grid and
                // highlight cells. The IDs are empty unless server-side tables were built with a
                // selection.
                pScriptBuilder.RegisterValue("InitYO", (int)this.InitialYearOffset);
                pScriptBuilder.RegisterValue("MSelCId", fSelectedMonthId);
                pScriptBuilder.RegisterValue("YSelCId", fSelectedYearId);
                pScriptBuilder.RegisterValue("MYBy", (int)this.MoveYearsBy);
                if (this.UseKeyboard()) {
                    pScriptBuilder.RegisterValue("KeyB", 1);
                }
                // When the client builds the HTML, it also needs the table classes, alignment,
                // button image effects and Prev/Next texts. Server-side HTML already carries
                // these, so they are skipped. An empty looked-up text is not sent.
                if (fServerSideHTML == false) {
                    pScriptBuilder.RegisterValue("MTCss", fDESPage.StyleSheetManager.PrepCssClassForBrowser(this.MonthTableCssClass, this));
                    if (this.MonthCellHorizontalAlign != HorizontalAlign.NotSet) {
                        pScriptBuilder.RegisterValue("MTHA", this.MonthCellHorizontalAlign.ToString().ToLower());
                    }

                    pScriptBuilder.RegisterValue("YTCss", fDESPage.StyleSheetManager.PrepCssClassForBrowser(this.YearTableCssClass, this));
                    // Prepares the image-effect data under "PBEO" and "NBEO" from the image URL
                    // and button class, for the client-built Prev and Next buttons.
                    GarlaNia.DES.ButtonEffects.CreateBEOScript(pScriptBuilder, "PBEO", this.PrevYearsButtonImageUrl, 
                        this.MoveYearsButtonsCssClass, false, fDESPage);
                    GarlaNia.DES.ButtonEffects.CreateBEOScript(pScriptBuilder, "NBEO", this.NextYearsButtonImageUrl, 
                        this.MoveYearsButtonsCssClass, false, fDESPage);
                    string S;
                    S = this.GetLookedUpPrevYearsButtonText();
                    if ((S).Length > 0) {
                        pScriptBuilder.RegisterValue("PBT", S);
                    }
                    S = this.GetLookedUpNextYearsButtonText();
                    if ((S).Length > 0) {
                        pScriptBuilder.RegisterValue("NBT", S);
                    }
                }
            }
            else  {
                // Sends the enum as its integer value, so the client must use the same numbering
                // as YearRangeRule. FirstYear is sent only when set.
                pScriptBuilder.RegisterValue("YRR", Convert.ToInt32(this.YearRangeRule));
                if (this.FirstYear > 0) {
                    pScriptBuilder.RegisterValue("FstY", this.FirstYear);
                }
                pScriptBuilder.RegisterValue("NCol", this.NumColumns);
                pScriptBuilder.RegisterValue("MxYr", this.MaxYears);
                // Matches the server-side test in SetupFewYearsFormat, so the scrollbar flag is
                // sent only when the container div really gets overflow:auto.
                if (this.BodyHeight.IsEmpty == false && fDESPage.Browser.SupportsOverflowStyle) {
                    pScriptBuilder.RegisterValue("SBar", 1);
                }
                if (!this.HideRowsOutOfRange) {
                    pScriptBuilder.RegisterValue("SRowOOR", 1);
                }
                pScriptBuilder.RegisterTrueAsOne("RYO", this.ReverseYearOrder);
                if (fServerSideHTML == false) {
                    pScriptBuilder.RegisterValue("YTCss", fDESPage.StyleSheetManager.PrepCssClassForBrowser(this.YearTitleCssClass, this));
                    if (this.YearTitleHorizontalAlign != HorizontalAlign.NotSet) {
                        pScriptBuilder.RegisterValue("YTHA", this.YearTitleHorizontalAlign.ToString().ToLower());
                    }
                    if (this.MonthCellHorizontalAlign != HorizontalAlign.NotSet) {
                        pScriptBuilder.RegisterValue("MTHA", this.MonthCellHorizontalAlign.ToString().ToLower());
                    }
                    pScriptBuilder.RegisterValue("ClSp", this.CellSpacing);
                }
            }
            // The script is wrapped as a "javascript: " string for the client to run when the
            // selection changes.
            if (this.fOnSelectionChangedScript.Length > 0) {
                pScriptBuilder.RegisterValue("OnSelChg", "javascript: " + this.fOnSelectionChangedScript);
            }
            pScriptBuilder.RegisterValue("AChgN", this.AllChangesNotify);
            // TodaysDate overrides the server's DateTime.Today, so client "today" can be fixed for
            // every user.
            DateTime Today = this.TodaysDate != DateTime.MinValue ? this.TodaysDate : DateTime.Today;
            pScriptBuilder.RegisterDate("Today", Today);
            // Each bound is sent as month and year, with 0 and 0 meaning no bound. For example,
            // MinDate in March of year Y sends MinM=3 and MinY=Y.
            if (this.MinDate != DateTime.MinValue) {
                pScriptBuilder.RegisterValue("MinM", this.MinDate.Month);
                pScriptBuilder.RegisterValue("MinY", this.MinDate.Year);
            }
            else {
                pScriptBuilder.RegisterValue("MinM", 0);
                pScriptBuilder.RegisterValue("MinY", 0);
            }
            if (this.MaxDate != DateTime.MinValue) {
                pScriptBuilder.RegisterValue("MaxM", this.MaxDate.Month);
                pScriptBuilder.RegisterValue("MaxY", this.MaxDate.Year);
            }
            else {
                pScriptBuilder.RegisterValue("MaxM", 0);
                pScriptBuilder.RegisterValue("MaxY", 0);
            }

        }



        /// <summary>
        /// Builds the header only when the looked-up title is non-empty, and adds it directly to
        /// the control rather than the container div.
        /// </summary>
        protected virtual void SetupHeader() {
            string S = this.GetLookedUpHeaderTitle();
            if (S.Length > 0) {
                HtmlGenericControl H = new HtmlGenericControlAutoID("div");
                H.ID = this.ID + "_Header";
                if (this.HeaderHorizontalAlign != HorizontalAlign.NotSet) {
                    H.Style.Add("text-align", this.HeaderHorizontalAlign.ToString().ToLower());
                }
                // InnerHtml is set without encoding, which is why HeaderTitle supports HTML
                // markup.
                H.InnerHtml = S;
                // A named class supplies the styling. Without one, inline width and padding give
                // the header a basic layout.
                if (this.HeaderCssClass.Length > 0)
                {

                    H.Attributes.Add("class", fDESPage.StyleSheetManager.PrepCssClassForBrowser(this.HeaderCssClass, this));
                }
                else {
                    H.Style.Add("width", "100%");
                    H.Style.Add("padding-left", "2px");
                    H.Style.Add("padding-right", "2px");
                }
                this.Controls.Add(H);
            }
        }

        /// <summary>
        /// Adds one row with two top-aligned cells to fOuterTable. Their order comes from
        /// YearTablePosition, and the month and year tables are added only when the server builds
        /// the HTML. The OK and Cancel row is considered in every case.
        /// </summary>
        protected virtual void SetupManyYearsFormat() {
            TableRow R = new TableRow();
            fOuterTable.Rows.Add(R);
            YearTablePosition Pos = this.YearTablePosition; // local variable so we can change it.
            string MonthConName = "_MonthCon";
            string YearConName = "_YearCon";
            int firstY, firstM;
            if (Pos == YearTablePosition.Auto) {
                // evaluate the LongDatePattern to see if the Month section is first
                firstY = fDESPage.CultureInfo.DateTimeFormat.LongDatePattern.IndexOf("y");
                firstM = fDESPage.CultureInfo.DateTimeFormat.LongDatePattern.IndexOf("M");
                // A month before the year in the long date pattern puts the year table on the
                // right. For example, "MMMM d, yyyy" gives firstM 0, which is less than firstY, so
                // Right. A pattern starting "yyyy" gives Left. If either letter is missing,
                // IndexOf returns -1, and that side counts as coming first.
                if (firstM < firstY) {
                    Pos = YearTablePosition.Right;
                } else {
                    Pos = YearTablePosition.Left;
                }
            }
            // For Left, the two ID suffixes swap so that the first cell is named "_YearCon" and,
            // in the server branch below, holds the year table. Each cell's ID then matches its
            // content.
            if (Pos == YearTablePosition.Left) {
                MonthConName = "_YearCon";
                YearConName = "_MonthCon";
            }
            TableCell MonthCon = new TableCell();
            MonthCon.ID = this.ID + MonthConName;
            MonthCon.VerticalAlign = VerticalAlign.Top;
            R.Cells.Add(MonthCon);
            TableCell YearCon = new TableCell();
            YearCon.ID = this.ID + YearConName;
            YearCon.VerticalAlign = VerticalAlign.Top;
            R.Cells.Add(YearCon);

            // Server-built tables are used in both popup and embedded modes. Otherwise the
            // container cells stay empty for the client script to fill.
            if (fServerSideHTML) {
                // in both popup mode and embedded mode
                //Setup the Month and Year tables.
                fMonthTable = new Table();
                fMonthTable.CellSpacing = 1;
                fMonthTable.ID = this.ID + "_MonthTable";

                fYearTable = new Table();
                fYearTable.CellSpacing = 1;
                fYearTable.ID = this.ID + "_YearTable";
                if (Pos == YearTablePosition.Right) {
                    MonthCon.Controls.Add(fMonthTable);
                    YearCon.Controls.Add(fYearTable);
                }
                else {
                    MonthCon.Controls.Add(fYearTable);
                    YearCon.Controls.Add(fMonthTable);
                }

                // Both setup calls return the selected cell's client ID, or an empty string, for
                // SetupMainObjectProperties to pass on.
                fSelectedMonthId = this.SetupMonthTable();
                fSelectedYearId = this.SetupYearTable();

                this.SetupMovementCommands();
            }

            // Called for both HTML modes; the method itself limits the buttons to popups with
            // client script.
            this.SetupOKCancelCommands();
        }

        protected virtual void SetupHiddenFields(HtmlTextWriter pWriter) {

            // These fields carry the selection back to GetSelectionOnPostBack under UniqueID +
            // "_Month" and "_Year". The id attribute uses ClientID for script access, while the
            // name uses UniqueID for form posting. -1 is written as "0", which the reader ignores.
            pWriter.Write(string.Format("<input type='hidden' id='{0}_Month' name='{1}_Month' value='{2}' />\n", this.ClientID, this.UniqueID,  (fMonth == -1 ? "0" : fMonth.ToString())));
            pWriter.Write(string.Format("<input type='hidden' id='{0}_Year' name='{1}_Year' value='{2}' />\n", this.ClientID, this.UniqueID, (fYear == -1 ? "0" : fYear.ToString())));
        }

        #region Setup for ManyYears Format ==============================
        /// <summary>
        /// Builds a 6-row by 2-column grid of abbreviated month names. Each cell is classed as out
        /// of range, selected or normal, and the method returns the selected cell's client ID.
        /// </summary>
        protected virtual string SetupMonthTable() {
            fMonthTable.Font.MergeWith(this.Font);
            fMonthTable.BackColor = this.BackColor;
            fMonthTable.ForeColor = this.ForeColor;
            fMonthTable.CssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(this.MonthTableCssClass, this);
            string SelCell = "";
            for (int i = 0; i < 6; i++) {
                TableRow R = new TableRow();
                fMonthTable.Rows.Add(R);
                for (int j = 0; j < 2; j++) {
                    TableCell C = new TableCell();
                    R.Cells.Add(C);
                    // Months run down each column. Row i, column j holds zero-based month i + 6j,
                    // so row 0 shows January and July, and row 5 shows June and December.
                    int Num = i + j * 6;
                    C.ID = this.ID + "_MC_" + Num.ToString();
                    C.HorizontalAlign = this.MonthCellHorizontalAlign;
                    bool InRange = true;
                    // Without a selected year, every month counts as in range. With one, months
                    // before MinDate in MinDate's year, or after MaxDate in MaxDate's year, are
                    // excluded. For example, fYear equal to MinDate.Year with MinDate.Month 3
                    // marks Num 0 and 1 (Jan and Feb) out of range.
                    if (fYear > 0) {
                        if (fMinDate != DateTime.MinValue) {
                            InRange = fYear > fMinDate.Year ||
                                (fYear == fMinDate.Year && ((Num + 1) >= fMinDate.Month));
                        }
                        if (InRange && fMaxDate != DateTime.MinValue)
                        {
                            InRange = fYear< fMaxDate.Year ||
                                (fYear == fMaxDate.Year && ((Num +1) <= fMaxDate.Month));
                        }
                    }
                    // Out-of-range cells, and every cell when client script runs, get plain text.
                    // Only the no-script case needs a postback link.
                    if (this.CanOutputClientSideScripts() || !InRange) {
                        LiteralControl L = new LiteralControl(fDESPage.CultureInfo.DateTimeFormat.AbbreviatedMonthNames[Num]);
                        C.Controls.Add(L);
                    }
                    else {
                        HyperLink L = new HyperLink();
                        L.Text = fDESPage.CultureInfo.DateTimeFormat.AbbreviatedMonthNames[Num];
                        // The argument is "M" plus the zero-based month, which RaisePostBackEvent
                        // turns back into 1 to 12.
                        L.NavigateUrl = this.Page.ClientScript.GetPostBackClientHyperlink(this, "M" + Num.ToString());
                        L.Style["text-decoration"] = "none";
                        C.Controls.Add(L);
                    }

                    // Out-of-range wins over selected, so a selected month outside the bounds is
                    // never shown as selected. When PrepCssClassForBrowser returns "", inline gray
                    // or gold colors stand in for the class.
                    if (!InRange) {
                        C.CssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(fOutOfRangeCellsCssClass, this);
                        if (C.CssClass == "") {
                            C.ForeColor = Color.Gray;
                        }
                    }
                    else if (fMonth > 0 && (Num + 1 == fMonth)) {
                        C.CssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(fSelectedMonthCellsCssClass, this);
                        if (C.CssClass == "") {
                            C.BackColor = Color.Gold;
                        }
                        SelCell = C.ClientID;
                    }
                    else {
                        C.CssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(fMonthCellsCssClass, this);
                    }

                    // Click and mouse-over handlers are attached server-side only at run time,
                    // with script available, and when the client is not building HTML itself.
                    if (!fInDesignModeB && CanOutputClientSideScripts() && this.ClientSideCreatesHTML == ClientSideCreatesHTML.None) {
                        // Tie clicking to the month/year picker
                        MouseOverEffects.AddEventsToControl(C, this, "DES_MYPMouseOver");
                        C.Attributes["onclick"] = "javascript: DES_MYPMonthOnClick('" + this.ClientID + "','" + C.ClientID + "');";
                    }
                }
            }
            return SelCell;
        }

        /// <summary>
        /// Serious5Mac is true for IE on a Mac at version 5.1 or later. It adds an extra empty cell
        /// to each year row, as the comment in the loop explains.
        /// </summary>
        protected virtual string SetupYearTable() {
            bool Serious5Mac = fDESPage.Browser.IE && fDESPage.Browser.Mac && 
                !(fDESPage.Browser.Version.CompareTo(new Version(5,1)) < 0);
                
        
            string SelCell = "";
            fYearTable.Font.MergeWith(this.Font);
            fYearTable.BackColor = this.BackColor;
            fYearTable.ForeColor = this.ForeColor;
            fYearTable.CssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(this.YearTableCssClass, this);
             
            short Year = 0;
            // Recomputes the grid start on each render when client script runs, or the first time.
            // Otherwise it reuses fLastYearStart so server-side paging sticks. For example, fYear
            // Y with offset 5 starts at Y - 5; with no selection, today's year minus 5.
            if (this.CanOutputClientSideScripts() || fLastYearStart == -1) {
                if (this.fYear != 0) {
                    // Set the year first to the current year minus the initial Offset
                    Year = (short)(this.fYear - this.InitialYearOffset);
                }
                else {
                    Year = (short)(DateTime.Today.Year - this.InitialYearOffset);
                }
                fLastYearStart = Year;
            }
            else {
                Year = fLastYearStart;
            }

            for (int i = 0; i < 5; i++) {
                TableRow R = new TableRow();
                fYearTable.Rows.Add(R);
                for (int j = 0; j < 2; j++) {
                    TableCell C = new TableCell();
                    R.Cells.Add(C);
                    // Years run down each column: row i, column j holds start + i + 5j. A start of
                    // S gives S to S+4 in the first column and S+5 to S+9 in the second.
                    int Num = i + j * 5;
                    int YearOfCell = Year + Num;
                    C.ID = this.ID + "_YC_" + Num.ToString();
                    // With MinDate unset its Year is 1, so every positive year passes this test.
                    // The upper check only applies when MaxDate is set.
                    bool InRange = YearOfCell >= (fMinDate.Year);
                    if (InRange && fMaxDate != DateTime.MinValue) {
                        InRange = YearOfCell <= fMaxDate.Year;
                    }
                    if (this.CanOutputClientSideScripts() || !InRange) {
                        LiteralControl L = new LiteralControl(YearOfCell.ToString());
                        C.Controls.Add(L);
                    }
                    else {
                        HyperLink L = new HyperLink();
                        L.Text = YearOfCell.ToString();
                        L.NavigateUrl = this.Page.ClientScript.GetPostBackClientHyperlink(this, "Y" + YearOfCell.ToString());
                        L.Style["text-decoration"] = "none";
                        C.Controls.Add(L);
                    }
                    // Same precedence as the month grid: out of range, then selected, then normal,
                    // with inline colors when the class comes back empty.
                    if (!InRange) {
                        C.CssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(fOutOfRangeCellsCssClass, this);
                        if (C.CssClass == "") {
                            C.ForeColor = Color.Gray;
                        }
                    }
                    else if (fYear > 0 && YearOfCell == fYear) {
                        C.CssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(fSelectedYearCellsCssClass, this);
                        if (C.CssClass == "") {
                            C.BackColor = Color.Gold;
                        }
                        SelCell = C.ClientID;
                    }
                    else {
                        C.CssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(fYearCellsCssClass, this);
                    }
                    if (!fInDesignModeB && CanOutputClientSideScripts() && this.ClientSideCreatesHTML == ClientSideCreatesHTML.None) {
                        // Tie clicking to the month/year picker
                        MouseOverEffects.AddEventsToControl(C, this, "DES_MYPMouseOver");
                        C.Attributes["onclick"] = "DES_MYPYearOnClick('" + this.ClientID + "','" + C.ClientID + "');";    
                    }
                }
                if (Serious5Mac) {
                    // MAC IE/5 Moves the table up into the year cell if there is no
                    // cell here.  Putting a third empty table cell here prevents
                    // this problem.   
                    TableCell C = new TableCell();
                    R.Cells.Add(C);
                }
            }
            return SelCell;
        }



        /// <summary>
        /// Adds a row under the year cells with Prev and Next commands. Their scripted actions move
        /// the grid by MoveYearsBy, and they are hidden server-side when the grid is already at a
        /// bound.
        /// </summary>
        protected virtual void SetupMovementCommands() {
            // Place is under the year cells
            TableRow R = new TableRow();
            fYearTable.Rows.Add(R);
            TableCell C = new TableCell();
            R.Cells.Add(C);
            ApplyButtonProperties(C, this.MoveYearsButtonsCssClass, "", this.GetLookedUpPrevYearsButtonText(),
                this.PrevYearsButtonImageUrl, "", "_PrevYears", HorizontalAlign.Center, "javascript: DES_MYPFillInYearTable('" + this.ClientID + "', -" +
                this.MoveYearsBy.ToString() + ");");

            // Without client script, hides the Prev control when MinDate's year is at or after the
            // grid's first year, since earlier years would be out of range. C.Controls[0] is the
            // control that ApplyButtonProperties added to the cell.
            if (this.CanOutputClientSideScripts() == false && this.MinDate != DateTime.MinValue) {
                DateTime D = MinDate;
                if (D.Year >= fLastYearStart) {
                    // Too old!  Disable the control
                    C.Controls[0].Visible = false;
                }
            }

            C = new TableCell();
            R.Cells.Add(C);
            ApplyButtonProperties(C, this.MoveYearsButtonsCssClass, "", this.GetLookedUpNextYearsButtonText(),
                this.NextYearsButtonImageUrl, "", "_NextYears", HorizontalAlign.Center, "javascript: DES_MYPFillInYearTable('" + this.ClientID + "', " +
                this.MoveYearsBy.ToString() + ");");

            // Hides Next when MaxDate's year is at or before the start plus 10. For example, a
            // start of S and MaxDate in year S+9 hides it.
            if (this.CanOutputClientSideScripts() == false && this.MaxDate != DateTime.MinValue) {
                if (this.MaxDate.Year <= (fLastYearStart + 10)) {
                    // Too new!  Disable the control
                    C.Controls[0].Visible = false;
                }
            }
        }



        /// <summary>
        /// Adds the OK and Cancel row only for a popup, where the control is not initially visible,
        /// and only when client script can run DES_MYPApply and DES_MYPCancel.
        /// </summary>
        protected virtual void SetupOKCancelCommands() {
            // only do this when its a popup window
            if (this.InitiallyVisible == false && this.CanOutputClientSideScripts()) {
                TableRow R = new TableRow();
                fOuterTable.Rows.Add(R);
                TableCell C = new TableCell();
                C.ColumnSpan = 2;
                R.Cells.Add(C);
                C.HorizontalAlign = this.ButtonsHorizontalAlign;
                HtmlInputButton B = new HtmlInputButton("button");
                B.ID =  this.ID + "_OK";
                B.Value = GetLookedUpOKButtonText();
                B.Attributes["onclick"] = "DES_MYPApply('" + this.ClientID + "');";
                if (this.fOKCancelButtonsCssClass.Length > 0) {
                    B.Attributes.Add("class", fDESPage.StyleSheetManager.PrepCssClassForBrowser(this.OKCancelButtonsCssClass, this));
                }
                else {
                    B.Style["font-size"] = "8pt";
                    B.Style["height"] = "20px";
                }
                C.Controls.Add(B);

                C.Controls.Add(new LiteralControl("&nbsp;"));

                B = new HtmlInputButton("button");
                B.ID =  this.ID + "_Cancel";
                B.Value = GetLookedUpCancelButtonText();
                B.Attributes["onclick"] = "DES_MYPCancel('" + this.ClientID + "');";
                if (this.fOKCancelButtonsCssClass.Length > 0)
                {
                    B.Attributes.Add("class", fDESPage.StyleSheetManager.PrepCssClassForBrowser(this.OKCancelButtonsCssClass, this));
                }
                else
                {
                    B.Style["font-size"] = "8pt";
                    B.Style["height"] = "20px";
                }
                C.Controls.Add(B);

            }
        }




        #endregion


        #region Setup for FewYears Format =========================
        /// <summary>
        /// Stretches the outer table, if present, and the container to full width. When the server
        /// builds the HTML, it adds one block per year from GetYearRange, then applies the body
        /// height and footer.
        /// </summary>
        protected virtual void SetupFewYearsFormat() {
            if (fOuterTable != null) {
                fOuterTable.Width = new Unit(100, UnitType.Percentage);
                fOuterTable.CellSpacing = this.CellSpacing;
            }
            fContainerDiv.Style.Add("width", "100%");

            // The end year from GetYearRange is exclusive. For example, a range from T-1 to T+2
            // adds T-1, T and T+1 with counts 0, 1 and 2.
            if (fServerSideHTML) {
                // Add the years server-side
                int firstYear = 0, endYear = 0;
                GetYearRange(ref firstYear, ref endYear);
                if (ReverseYearOrder == false) {
                    for (int i = firstYear; i < endYear; i++) {
                        SetupFewYears_AddYear(i, i - firstYear);
                    }
                }
                else {
                    // The reversed loop runs from the last year down and numbers them from 0. The
                    // top year keeps count 0, so row and cell IDs follow display order, not year
                    // order.
                    for (int i = endYear - 1; i >= firstYear; i--) {
                        SetupFewYears_AddYear(i, endYear - i - 1);
                    }
                }

            }
            // Scrolling is applied only when the browser supports overflow; otherwise the body
            // grows to full height.
            Unit BH = this.BodyHeight;
            if (BH.IsEmpty == false && fDESPage.Browser.SupportsOverflowStyle) {
                fContainerDiv.Style.Add("overflow", "auto");
                fContainerDiv.Style.Add("height", this.BodyHeight.ToString());
            }
            this.SetupFewYearsFooter();
        }


        /// <summary>
        /// Adds a year title row followed by 12 / NumColumns month rows to fOuterTable. pCount is
        /// the year's display position and makes the row and cell IDs unique.
        /// </summary>
        protected virtual void SetupFewYears_AddYear(int pYear, int pCount) {
            bool hideYear = false;
            // An unset MinDate has year 1, so only a real bound hides a year. Hiding the title
            // here and each row below hides the whole year block.
            if (this.MinDate.Year > pYear) {
                hideYear = true;
            }
            else if (this.MaxDate != DateTime.MinValue) {
                if (this.MaxDate.Year < pYear) {
                    hideYear = true;
                }
            }
            // Integer division gives each column a whole percentage: 6 columns give 16%, 4 give
            // 25%, 12 give 8%.
            Unit ColWidth = new Unit(100 / NumColumns, UnitType.Percentage);
            // create heading for the year
            SetupFewYears_AddYearTitle(pYear, hideYear, pCount);
            string sCount = pCount.ToString();
            int NumRows = Convert.ToInt32(12 / NumColumns);
            int Monthnum = 1;
            for (int iRow = 0; iRow < NumRows; iRow++) {
                TableRow R = new TableRow();
                R.ID = this.ID + "_MR" + sCount + "_" + iRow.ToString();
                fOuterTable.Rows.Add(R);
                bool hideRow = false;
                if (HideRowsOutOfRange) {
                    // A row is hidden when even its last month starts before MinDate, or its first
                    // month starts after MaxDate. For example, with 4 columns, row 0 covers months
                    // 1 to 4 and is hidden only if April 1 of that year is before MinDate.
                    if ((new DateTime(pYear, Monthnum + this.NumColumns - 1, 1)) < this.MinDate) {
                        hideRow = true;
                    }
                    else if (this.MaxDate != DateTime.MinValue && 
                        (new DateTime(pYear, Monthnum, 1)) > this.MaxDate) {
                        hideRow = true;
                    }
                }
                // Both display:none and visibility:hidden are set on hidden rows.
                if (hideYear || hideRow) {
                    R.Style.Add("display", "none");
                    R.Style.Add("visibility", "hidden");
                }
                for (int iCol = 0; iCol < NumColumns; iCol++) {
                    TableCell C = new TableCell();
                    // Cell IDs number months across all shown years as pCount * 12 + month - 1.
                    // For example, March of the year at position 1 is "_M_14".
                    C.ID = this.ID + "_M_" + Convert.ToString((pCount * 12) + (Monthnum - 1));
                    C.Width = ColWidth;
                    R.Cells.Add(C);
                    SetupFewYears_FillInMonthCell(C, pYear, Monthnum);
                    Monthnum++;
                }
            }
        }


        /// <summary>
        /// Writes the year number in a single cell spanning all NumColumns month columns, with its
        /// own class and alignment. The title row gets the same hiding styles as month rows when
        /// the year is outside the bounds.
        /// </summary>
        protected virtual void SetupFewYears_AddYearTitle(int pYear, bool pHidden, int pCount) {
            TableRow R = new TableRow();
            R.ID = this.ID + "_RYT" + pCount.ToString();
            fOuterTable.Rows.Add(R);

            TableCell C = new TableCell();
            C.ID = this.ID + "_CYT" + pCount.ToString();
            C.ColumnSpan = NumColumns;
            C.CssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(YearTitleCssClass, this);
            C.HorizontalAlign = YearTitleHorizontalAlign;

            C.Width = new Unit(100, UnitType.Percentage);
            R.Cells.Add(C);
            C.Text = pYear.ToString();
            if (pHidden) {
                R.Style.Add("display", "none");
                R.Style.Add("visibility", "hidden");
            }
        }

        /// <summary>
        /// The selected month is checked before the bounds, so a selection outside MinDate or
        /// MaxDate still shows as selected. Comparing the first of the month with MinDate means a
        /// MinDate after the 1st excludes its own month.
        /// </summary>
        protected virtual void SetupFewYears_FillInMonthCell(TableCell pCell, int pYear, int pMonthNum) {
            if (pYear == this.fYear && pMonthNum == this.fMonth) {
                pCell.CssClass = this.SelectedMonthCellsCssClass;
            }
            else {
                DateTime D = new DateTime(pYear, pMonthNum, 1);
                if (this.MinDate != DateTime.MinValue && D < this.MinDate) {
                    pCell.CssClass = this.OutOfRangeCellsCssClass;
                }
                else if (this.MaxDate != DateTime.MinValue && D > this.MaxDate) {
                    pCell.CssClass = this.OutOfRangeCellsCssClass;
                }
                else {
                    pCell.CssClass = this.MonthCellsCssClass;
                }
            }
            pCell.HorizontalAlign = this.MonthCellHorizontalAlign;
            // With client script, the cell holds plain text. Click and mouse-over handlers are
            // added only at run time when the client is not building HTML itself.
            if (this.CanOutputClientSideScripts()) {
                pCell.Text = fDESPage.CultureInfo.DateTimeFormat.AbbreviatedMonthNames[pMonthNum - 1];
                if (!fInDesignModeB && this.ClientSideCreatesHTML == ClientSideCreatesHTML.None) {
                    // Tie clicking to the month/year picker
                    pCell.Attributes.Add("onclick", "DES_FYPClickMonth('" + this.ClientID + "','" + pCell.ClientID + "');");
                    MouseOverEffects.AddEventsToControl(pCell, this, "DES_FYPMouseOver");
                }
            }
            else {
                HyperLink L = new HyperLink();
                L.Text = fDESPage.CultureInfo.DateTimeFormat.AbbreviatedMonthNames[pMonthNum - 1];

                // The postback argument "D|year|month" carries a one-based month and is split by
                // RaisePostBackEvent.
                L.NavigateUrl = this.Page.ClientScript.GetPostBackClientHyperlink(this, "D|" + pYear.ToString() + "|" + pMonthNum.ToString());
                L.Style["text-decoration"] = "none";
                pCell.Controls.Add(L);
            }
        }

        /// <summary>
        /// Computes the FewYears range as pFirstYear inclusive and pLastYear exclusive, spanning
        /// MaxYears years. Rules that need an unset value switch YRR to a Today-based rule and loop
        /// again. For example, SelectionMiddle with no selection becomes TodayMiddle, and with
        /// MaxYears 3 and today's year T it gives T-1 to T+2.
        /// </summary>
        public virtual void GetYearRange(ref int pFirstYear, ref int pLastYear) {
            YearRangeRule YRR = this.YearRangeRule;
            int NumYears = this.MaxYears;
            DateTime Today = this.TodaysDate != DateTime.MinValue ? this.TodaysDate : DateTime.Today;
            pFirstYear = 0;
            // The loop repeats until some case assigns a non-zero first year. The fallback cases
            // only change YRR and break, so the next pass uses the Today-based rule.
            while (pFirstYear == 0) {
                // process unresolved settings
                switch (YRR) {
                    case YearRangeRule.SelectionFirst:
                        if (this.fYear > 0) {
                            pFirstYear = this.fYear;
                            pLastYear = pFirstYear + NumYears;
                        }
                        else {
                            YRR = YearRangeRule.TodayFirst;
                        }
                        break;
                    case YearRangeRule.SelectionMiddle:
                        if (this.fYear > 0) {
                            // Integer division centers the range. With 2 years, first = fYear - 1
                            // and last = fYear + 1; with 3, first = fYear - 1 and last = fYear +
                            // 2.
                            pFirstYear = this.fYear - Convert.ToInt32(NumYears / 2);
                            pLastYear = pFirstYear + NumYears;
                        }
                        else {
                            YRR = YearRangeRule.TodayMiddle;
                        }
                        break;
                    case YearRangeRule.SelectionLast:
                        if (this.fYear > 0) {
                            pLastYear = this.fYear;
                            pFirstYear = pLastYear - NumYears;
                        }
                        else {
                            YRR = YearRangeRule.TodayLast;
                        }
                        break;
                    case YearRangeRule.TodayFirst:
                        pFirstYear = Today.Year;
                        pLastYear = pFirstYear + NumYears;
                        break;
                    case YearRangeRule.TodayMiddle:
                        pFirstYear = Today.Year - Convert.ToInt32(NumYears / 2);
                        pLastYear = pFirstYear + NumYears;
                        break;
                    case YearRangeRule.TodayLast:
                        pLastYear = Today.Year;
                        pFirstYear = pLastYear - NumYears;
                        break;
                    case YearRangeRule.FirstYearProperty:
                        if (this.FirstYear > 0) {
                            pFirstYear = this.FirstYear;
                            pLastYear = pFirstYear + NumYears;
                        }
                        else {
                            YRR = YearRangeRule.TodayMiddle;
                        }
                        break;
                    case YearRangeRule.MinDateFirst:
                        if (this.MinDate != DateTime.MinValue) {
                            pFirstYear = this.MinDate.Year;
                            pLastYear = pFirstYear + NumYears;
                        }
                        else {
                            YRR = YearRangeRule.TodayFirst;
                        }
                        break;
                    case YearRangeRule.MaxDateLast:
                        if (this.MaxDate != DateTime.MinValue) {
                            pLastYear = this.MaxDate.Year;
                            pFirstYear = pLastYear - NumYears;
                        }
                        else {
                            YRR = YearRangeRule.TodayLast;
                        }
                        break;
                }
            } //  while not resolved

        }

        /// <summary>
        /// Adds a Close footer only when the parent is a BasePopupMonthYearPicker and there is text
        /// or an image. Its button runs DES_FYPCancel, which closes without applying the selection.
        /// </summary>
        protected virtual void SetupFewYearsFooter() {
            string S = this.GetLookedUpCloseButtonText();
            // An embedded FewYears picker has nothing to close, so no footer is created there.
            if (this.Parent is BasePopupMonthYearPicker) {
                if (S.Length > 0 || this.CloseButtonImageUrl.Length > 0) {
                    Panel Footer = new Panel();
                    Footer.EnableViewState = false;
                    Footer.ID = this.ID + "_Footer";
                    this.Controls.Add(Footer);
                    Footer.HorizontalAlign = this.FooterHorizontalAlign;
                    Footer.CssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(this.FooterCssClass, this);
                    Panel C = new Panel();
                    C.Width = new Unit(this.FooterButtonCellWidth);
                    Footer.Controls.Add(C);
                    ApplyButtonProperties(C, this.FooterButtonCssClass, S, S,
                        this.CloseButtonImageUrl, this.GetLookedUpCloseButtonToolTip(), "_Close", HorizontalAlign.Center, "DES_FYPCancel('" + this.ClientID + "');");
                    // The inner panel has a fixed width from FooterButtonCellWidth. Auto margins
                    // place it: Left uses only margin-right:auto, Right only margin-left:auto, and
                    // Center uses both.
                    if (this.FooterHorizontalAlign == HorizontalAlign.Left || this.FooterHorizontalAlign == HorizontalAlign.Center) {
                        C.Style.Add("margin-right", "auto");
                    }
                    if (this.FooterHorizontalAlign == HorizontalAlign.Right || this.FooterHorizontalAlign == HorizontalAlign.Center) {
                        C.Style.Add("margin-left", "auto");
                    }
                }
            }
        }



        #endregion

        #endregion

        #region IPostBackEventHandler Members

        /// <summary>
        /// Handles five argument forms: "_NextYears", "_PrevYears", "Y&lt;year&gt;",
        /// "M&lt;zero-based month&gt;" and "D|&lt;year&gt;|&lt;month&gt;". Each updates the fields
        /// directly rather than through the properties, and the change event is raised at most once
        /// at the end.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void RaisePostBackEvent(string pEventArgument) {
            try {
                bool notifyDateChange = false;
                switch (pEventArgument) {
                    // Moves the server-side year grid forward by a fixed 10. If the first of the
                    // selected month (January when none) in the new start year is after MaxDate,
                    // the start is pulled back to MaxDate's year. The selected year then becomes
                    // the new start.
                    case "_NextYears":
                        fLastYearStart = (short)(fLastYearStart + 10);
                        if (this.MaxDate != DateTime.MinValue) {
                            short Month = fMonth;
                            if (Month == 0) {
                                Month = 1;
                            }
                            // Building the date throws for a start year outside 1 to 9999; the
                            // catch below turns that into a general exception.
                            DateTime Start = new DateTime(fLastYearStart, Month, 1);
                            if (Start > this.MaxDate) {
                                this.fLastYearStart = (short)MaxDate.Year;
                            }
                        }
                        this.fYear = fLastYearStart;
                        notifyDateChange = true;
                        break;
                    case "_PrevYears":
                        // Mirror of the Next case: back 10 years, clamped up to MinDate's year
                        // when the first of the month in the new start year is earlier than
                        // MinDate.
                        fLastYearStart = (short)(fLastYearStart - 10);
                        if (this.MinDate != DateTime.MinValue) {
                            short Month = fMonth;
                            if (Month == 0) {
                                Month = 1;
                            }
                            DateTime Start = new DateTime(fLastYearStart, Month, 1);
                            if (Start < this.MinDate) {
                                this.fLastYearStart = (short)MinDate.Year;
                            }
                        }
                        this.fYear = fLastYearStart;
                        notifyDateChange = true;
                        break;
                    default:
                        // The Next and Prev cases are matched first, so these prefix tests only
                        // see other arguments. The year text after "Y" is parsed as a short.
                        if (pEventArgument.StartsWith("Y")) {
                            short lastY = fYear;
                            this.fYear = Convert.ToInt16(pEventArgument.Substring(1, pEventArgument.Length - 1));
                            notifyDateChange = (fYear != lastY);
                        }
                        else if (pEventArgument.StartsWith("M")) {
                            short lastM = fMonth;
                            // The posted number is zero-based, as written by SetupMonthTable, so
                            // "M2" stores month 3, March.
                            this.fMonth = Convert.ToInt16(pEventArgument.Substring(1, pEventArgument.Length - 1));
                            this.fMonth++; // was a zero based value
                            notifyDateChange = (fMonth != lastM);
                        }
                        else if (pEventArgument.StartsWith("D")) {
                            // Splits "D|Y|M" into three parts. A missing part throws
                            // IndexOutOfRangeException and text that is not a number throws
                            // FormatException; both are caught below. The month is already
                            // one-based here.
                            string[] L = pEventArgument.Split('|');
                            short Y = 0; short M = 0;
                            Y = Convert.ToInt16(L[1]);
                            M = Convert.ToInt16(L[2]);
                            notifyDateChange = (this.fMonth != M || fYear != Y);
                            if (notifyDateChange) {
                                fYear = Y;
                                fMonth = M;
                            }
                        }
                        break;
                }
                // Notifies only when something changed. The two paging cases always notify, even
                // if clamping left the year unchanged.
                if (notifyDateChange) {
                    this.OnSelectedDateChanged();
                }
            }
            catch (Exception E) {
                // Every failure in parsing or date building is rethrown as a general Exception
                // naming the control's UniqueID, with the original error kept as the inner
                // exception.
                throw new System.Exception("An illegal argument was passed to " + this.UniqueID + ". This could be the result of an attempted hack by the user.", E);
            }
        }

        #endregion

        #region Protected methods =======================

        /// <summary>
        /// Writes the two hidden inputs that carry the selection to the next postback.
        /// </summary>
        protected override void RenderHiddenFields(System.Web.UI.HtmlTextWriter pWriter) {
            this.SetupHiddenFields(pWriter);
        }

       

        
        #endregion

        #region Public Methods ------------------------------------
        /// <summary>
        /// Restyles for pages that do not use the style sheet. Clearing class names makes the
        /// server-built cells fall back to their inline colors. Empty font arguments and
        /// Color.Empty leave the current settings alone.
        /// </summary>
        public virtual void OverrideStyles(bool pClearStyleNames, string pOuterFontName, string pOuterFontSize,
            Color pOuterBorderColor) {
            this.EnsureChildControls();
            if (pClearStyleNames) {
                this.CssClass = "";
                this.MonthCellsCssClass = "";
                this.MonthTableCssClass = "";
                this.MoveYearsButtonsCssClass = "";
                this.OutOfRangeCellsCssClass = "";
                this.SelectedMonthCellsCssClass = "";
                this.SelectedYearCellsCssClass = "";
                // With the outer class cleared, a white background replaces whatever the style
                // sheet would have supplied, unless a color is already set.
                if (this.BackColor.IsEmpty) {
                    this.BackColor = Color.White;
                }
                this.YearTitleCssClass = "";
            }
            if (pOuterFontName != "") {
                // A comma-separated list such as "Arial,Verdana" becomes a font-family list.
                this.Font.Names = pOuterFontName.Split(',');
            }
            if (pOuterFontSize != "") {
                this.Font.Size = new FontUnit(pOuterFontSize);
            }
            // Sets a solid 1pt border and also adds the HTML border attribute.
            if (!pOuterBorderColor.IsEmpty) {
                this.BorderColor = pOuterBorderColor;
                this.BorderWidth = new Unit("1pt");
                this.BorderStyle = BorderStyle.Solid;
                this.Attributes["border"] = "1";
            }
        }

        #endregion

        #region IRenderAtDesignTime Members

        
        /// <summary>
        /// Builds and pre-renders the control for the designer with the popup footer off and all
        /// HTML built server-side. The three settings it changes are restored in the finally block,
        /// even if building throws.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void RenderAtDesignTime() {
            bool SaveInitiallyVisible = this.InitiallyVisible;
            this.InitiallyVisible = true;
            ClientSideCreatesHTML SaveFormat = this.ClientSideCreatesHTML;
            this.ClientSideCreatesHTML = ClientSideCreatesHTML.None;
            try {
                fInDesignModeB = true;
                // With InitiallyVisible forced true, SetupOKCancelCommands adds no OK/Cancel row.
                // ClientSideCreatesHTML None combined with the design-mode flag skips the client
                // click handlers.
                this.CreateChildControls();
                this.OnPreRender(EventArgs.Empty);
            }
            finally {
                fInDesignModeB = false;
                this.InitiallyVisible = SaveInitiallyVisible;
                this.ClientSideCreatesHTML = SaveFormat;
            }
        }

        #endregion

        #region AllowKeyboard ==============

        /// <summary>
        /// The keyboard is used only when all of these hold: KeyboardControl is on, client script
        /// can run, the browser supports event attachment, and the table can take focus or the
        /// parent is a PopupMonthYearPicker.
        /// </summary>
        protected internal bool UseKeyboard() {
            return this.KeyboardControl && CanOutputClientSideScripts() && 
                fDESPage.Browser.SupportsAttachEventOrAddEventListener && 
                (fDESPage.Browser.SupportsFocusOnTable || this.Parent is PopupMonthYearPicker);
        }


        #endregion

        #region IExpandedPropertiesEditor Members

        /// <summary>
        /// Returns the name and icon resource key that the expanded properties editor shows for
        /// this control.
        /// </summary>
        public virtual ExpandedPropertiesEditorForm.ControlDescription GetExpandedPropertiesDescription() {
            return new ExpandedPropertiesEditorForm.ControlDescription("MonthYearPicker",
                "MonthYearPicker_Icon");
        }

        /// <summary>
        /// Appends "_FEW" for FewYears so the two formats get different shared owner names;
        /// ManyYears keeps the base name.
        /// </summary>
        protected internal override string GetSharedOwnerName() {
            string result = base.GetSharedOwnerName();
            if (this.Format == MonthYearPickerFormat.FewYears) {
                result = result + "_FEW";
            }
            return result;
        } // method GetSharedOwnerName

        #endregion

        /// <summary>
        /// Besides the base work, pre-registers the MonthYearPicker feature with AJAXManager.
        /// </summary>
        public override void PreLoadForAJAX()
        {
            base.PreLoadForAJAX();
            AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.MonthYearPicker);
        }


    } // class MonthYearPicker
} // namespace
