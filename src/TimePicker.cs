using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Globalization;

namespace GarlaNia.DES {
  /// <summary>
  /// Displays a grid of time values the user selects from. Works perfectly with BasePopupTimePicker.
  /// </summary>
  [PersistChildren(false),
    ControlBuilder(typeof(GarlaNia.DES.TimePickerBuilder)),
    ToolboxData("<{0}:TimePicker runat=\"server\"></{0}:TimePicker>"),
    ToolboxBitmap(typeof(TimePicker), "DateAndTime.TimePicker.bmp"),
    ParseChildren(false),
    CategoryOrder("Control ID|Data|Header|Body|Footer|Overall Appearance|Editing|Behavior|Accessibility"),
    Designer(typeof(TimePickerDesigner))]
  public class TimePicker : BasePopupPanel,
    IPostBackEventHandler, IParserAccessor, IExpandedPropertiesEditor, IMouseOverEffect,
    IRenderAtDesignTime, IClientSideCreatesHTML {
    protected TimePickerCollection fItems = new TimePickerCollection();
    protected TimeSpan fSelectedTime = TimeSpan.MinValue;
    protected string fHeaderTitle = "";
    protected string fLookedupHeaderTitle;
    protected string fHeaderTitleLookupID = "";
    protected string fHeaderTitleCssClass = "DES_TPHeader";
    protected HorizontalAlign fHeaderHorizontalAlign = HorizontalAlign.Left;
    protected TimePickerTimeFormat fTimeFormat = TimePickerTimeFormat.AutoTimeOfDay;
    protected int fNumColumns = 3;
    protected int fMaxRows = 20;
    protected Unit fBodyHeight = Unit.Empty;
    protected int fCellSpacing = 2;
    protected string fTimeValueCssClass = "DES_TPTimeCell";
    protected string fSelectedTimeValueCssClass = "DES_TPSelected";
    protected string fFillerCssClass = "DES_TPFillerCell";
    protected string fTitleCssClass = "DES_TPTitle";
    protected HorizontalAlign fTitleHorizontalAlign = HorizontalAlign.Center;
    protected string fDefaultFiller = "&nbsp;";
    protected string fLookedupDefaultFiller;
    protected string fDefaultFillerLookupID = "";
    protected String fMouseOverCssClass = "+DES_TPMouseOver";
    protected internal String fMouseOverCssClassPlus = " DES_TPMouseOver";
    protected string fFooterButtonCellWidth = "50px";
    protected string fFooterCssClass = "DES_TPFooter";
    protected HorizontalAlign fFooterHorizontalAlign = HorizontalAlign.Center;
    protected string fCloseButtonText = "Close";
    protected string fLookedupCloseButtonText;
    protected string fCloseButtonTextLookupID = "";
    protected string fFooterButtonCssClass = "DES_TPCommandButton";
    protected string fCloseButtonToolTip = "Close without applying the selection";
    protected string fLookedupCloseButtonToolTip;
    protected string fCloseButtonToolTipLookupID = "";
    protected string fCloseButtonImageUrl = "";
    protected string fOnSelectionChangedScript = "";
    internal bool fPostBackVisibleState = true;
    protected ClientSideCreatesHTML fClientSideCreatesHTML;

    protected HtmlGenericControl fContainerDiv;
    protected Table fOuterTable;

    private bool fDataLoaded = false;
    private bool fFiredOnSelectedTimeChanged;


    protected internal override void CheckModuleLicense() {
      fDESPage.RequiresDateAndTimeControls();
    }
    [Obsolete("No longer used for licensing. See the Installing Licenses section of the Installation Guide."),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false),
    DefaultValue("")]
    public virtual string xLicensing {
      get {
        return "";
      }
      set {
      }
    }
    #region Data Properties
    /// <summary>
    /// A list of the TimePickerTimeValue and TimePickerTitle objects that are the values the user sees in 
    /// the control.
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0),
    Category("Data"),
    Description("A list of the TimePickerTimeValue, TimePickerTitle, and TimePickerFiller objects that are the data the user sees in the control."),
    PersistenceMode(PersistenceMode.InnerDefaultProperty),
    MergableProperty(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public virtual TimePickerCollection Items {
      get {
        return fItems;
      }
    }
    [Obsolete("New property name: Items. This name still works for GET."),
    Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public TimePickerCollection xItems {
      get {
        return Items;
      }
    }

    /// <summary>
    /// The time that has been selected by the user.
    /// </summary>
    [Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual TimeSpan SelectedTime {
      // EnsureChildControls and LoadDataOnPostBack run first so a read before OnLoad still sees
      // the posted value.
      get {
        EnsureChildControls();
        LoadDataOnPostBack();
        return fSelectedTime;
      }
      // The setter bypasses loading, so a value set before OnLoad on a postback can be replaced by
      // the posted form value when it is later loaded.
      set {
        fSelectedTime = value;
      }
    }
    [Obsolete("New property name: SelectedTime. This name still works for SET but not for GET."),
    Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public TimeSpan xSelectedTime {
      get {
        return TimeSpan.Zero;
      }
      set {
        SelectedTime = value;
      }
    }
    /// <summary>
    /// Determines if the selected time is empty.
    /// </summary>
    [Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual bool IsEmpty {
      get {
        // TimeSpan.MinValue marks "no selection"; SetEmpty and the hidden field's empty value both
        // map to it.
        return SelectedTime == TimeSpan.MinValue;
      }
    }
    [Obsolete("New property name: IsEmpty. This name still works."),
    Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool xIsEmptyB {
      get {
        return IsEmpty;
      }
    }

    /// <summary>
    /// Returns the selected time in a formatted string using .TimeFormat.
    /// </summary>
    [Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string FormattedSelectedTime {
      get {
        // Returns an empty string for no selection rather than formatting MinValue.
        if (SelectedTime != TimeSpan.MinValue) {
          if (TimeFormat != TimePickerTimeFormat.Duration) {
            bool hrLeadZero = false, minLeadZero = false;

            // Builds and caches the pattern; the out flags are not needed here.
            string timePattern = PrepareTimePattern(out hrLeadZero, out minLeadZero);
            // Clears the cache so the next caller rebuilds from the culture and TimeFormat as they
            // are then.
            fTimePattern = null;
            return FormatAsTime(SelectedTime, timePattern);
          } else {
            return FormatAsDuration(SelectedTime);
          }
        } else
          return "";
      }
    }
    [Obsolete("New property name: IsEmpty. This name still works."),
    Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string xFormattedSelectedTime {
      get {
        return FormattedSelectedTime;
      }
    }

    /// <summary>
    /// Text shown in the header.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10),
    Localizable(true),
    Category("Header"),
    Description(@"Text shown in the header. When blank, no header is shown. It supports HTML."),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    NotifyParentProperty(true),
    DefaultValue("")]
    public virtual string HeaderTitle {
      get {
        return fHeaderTitle;
      }
      set {
        // Trim throws on null; the same applies to every setter here that trims its value.
        fHeaderTitle = value.Trim();
      }
    }
    [Browsable(false),
    Obsolete("New property name: HeaderTitle. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never),
    DefaultValue("")]
    public string xHeaderTitle {
      get {
        return "";
      }
      set {
        HeaderTitle = value;
      }
    }

    /// <summary>
    /// Alternative to HeaderTitle used to lookup from resources, database or files using the key
    /// defined here. String must be stored in the String Lookup System Group: DateTime
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 1),
    Category("Header"),
    Description("Alternative to HeaderTitle used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    NotifyParentProperty(true),
    DefaultValue("")]
    public virtual string HeaderTitleLookupID {
      get {
        return fHeaderTitleLookupID;
      }
      set {
        fHeaderTitleLookupID = value;
      }
    }

    /// <summary>
    /// Retrieves the value of HeaderTitle using HeaderTitleLookupID to retrieve it from
    /// the String Lookup System. When HeaderTitleLookupD is blank, HeaderTitle is used.
    /// When the key is defined but not found, HeaderTitle is used.
    /// </summary>
    public virtual string GetLookedUpHeaderTitle() {
      // Cached after the first call, so later changes to HeaderTitle or its lookup ID are not seen
      // by this instance; the same holds for the other GetLookedUp methods.
      if (fLookedupHeaderTitle == null) {
        fLookedupHeaderTitle = StringLookup.StringIDLookup(
          this.HeaderTitleLookupID, this.HeaderTitle, StringLookup.StringLookupGroup.DateTime);
      }
      return fLookedupHeaderTitle;
    }

    /// <summary>
    /// The Cascading Style Sheet name that is applied to the header.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 20),
    Category("Header"),
    Description("The Cascading Style Sheet name that is applied to the header. The default \"DES_TPHeader\" is in TimePicker.css."),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    NotifyParentProperty(true),
    DefaultValue("DES_TPHeader")]
    public virtual string HeaderTitleCssClass {
      get {
        return fHeaderTitleCssClass;
      }
      set {
        fHeaderTitleCssClass = value.Trim();
      }
    }
    [Browsable(false),
    Obsolete("New property name: HeaderTitleCssClass. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never),
    DefaultValue("")]
    public string xHeaderTitleCSSClass {
      get {
        return "";
      }
      set {
        HeaderTitleCssClass = value;
      }
    }

    /// <summary>
    /// The alignment of the contents of the  header.
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30),
    Category("Header"),
    Description("The alignment of the contents of the header."),
    NotifyParentProperty(true),
    DefaultValue(HorizontalAlign.Left)]
    public virtual HorizontalAlign HeaderHorizontalAlign {
      get {
        return fHeaderHorizontalAlign;
      }
      set {
        fHeaderHorizontalAlign = value;
      }
    }
    [Browsable(false),
    Obsolete("New property name: HeaderHorizontalAlign. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never),
    DefaultValue(HorizontalAlign.Left)]
    public HorizontalAlign xHeaderHorizonalAlign {
      get {
        return HorizontalAlign.Left;
      }
      set {
        HeaderHorizontalAlign = value;
      }
    }

    /// <summary>
    /// Determines how to format the TimePickerTimeValue objects.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10),
    Category("Body"),
    Description("Determines how to format the time value, as a time of day or duration."),
    NotifyParentProperty(true),
    DefaultValue(TimePickerTimeFormat.AutoTimeOfDay)]
    public virtual TimePickerTimeFormat TimeFormat {
      get {
        return fTimeFormat;
      }
      set {
        fTimeFormat = value;
      }
    }
    [Browsable(false),
    Obsolete("New property name: TimeFormat. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never),
    DefaultValue(TimePickerTimeFormat.AutoTimeOfDay)]
    public TimePickerTimeFormat xTimeFormat {
      get {
        return TimePickerTimeFormat.AutoTimeOfDay;
      }
      set {
        this.TimeFormat = value;
      }
    }

    /// <summary>
    /// Determines the number of columns for the body.
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100),
    Category("Body"),
    Description("Determines the number of columns for the body. Must be between 1 and 20."),
    NotifyParentProperty(true),
    DefaultValue(3)]
    public virtual int NumColumns {
      get {
        return fNumColumns;
      }
      set {
        // Only 1 to 20 is accepted; SetupBody divides 100 by this value, so zero would fail there.
        if (value > 0 && value <= 20) {
          fNumColumns = value;
        } else
          throw new ArgumentException("NumColumns only allows between 1 and 20.");
      }
    }
    [Browsable(false),
    Obsolete("New property name: TimeFormat. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never),
    DefaultValue(3)]
    public int xNumColumns {
      get {
        return 3;
      }
      set {
        NumColumns = value;
      }
    }

    /// <summary>
    /// Determines the maximum number of rows to be shown.
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 110),
    Category("Body"),
    Description("Determines the maximum number of rows to be shown. No matter how many items are defined, this is the limit to show."),
    NotifyParentProperty(true),
    DefaultValue(20)]
    public virtual int MaxRows {
      get {
        return fMaxRows;
      }
      set {
        // Only 1 to 100 is accepted.
        if (value > 0 && value < 101) {
          fMaxRows = value;
        } else
          throw new ArgumentException("MaxRows must be a value from 1 to 100.");
      }
    }
    [Browsable(false),
    Obsolete("New property name: MaxRows. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never),
    DefaultValue(20)]
    public int xMaxRows {
      get {
        return 20;
      }
      set {
        MaxRows = value;
      }
    }

    /// <summary>
    /// Determines the height of the body. When set, it activates scrolling.
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 120),
    Category("Body"),
    Description("When assigned to a height, the body table is limited to this height and offers a vertical scrollbar to reveal more of the body."),
    NotifyParentProperty(true),
    DefaultValue(typeof(System.Web.UI.WebControls.Unit), "")]
    public virtual Unit BodyHeight {
      get {
        return fBodyHeight;
      }
      set {
        fBodyHeight = value;
      }
    }
    [Browsable(false),
    Obsolete("New property name: BodyHeight. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never),
    DefaultValue(typeof(System.Web.UI.WebControls.Unit), "")]
    public Unit xBodyHeight {
      get {
        return System.Web.UI.WebControls.Unit.Empty;
      }
      set {
        BodyHeight = value;
      }
    }

    /// <summary>
    /// The amount of space between the cells as used by the TABLE element.
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 130),
    Category("Body"),
    Description("The body table uses this to establish cell spacing - gaps between cells."),
    NotifyParentProperty(true),
    DefaultValue(2)]
    public virtual int CellSpacing {
      get {
        return fCellSpacing;
      }
      set {
        if (value >= 0) {
          fCellSpacing = value;
        } else
          throw new ArgumentException("Cannot use a value below 0.");
      }
    }
    [Browsable(false),
    Obsolete("New property name: CellSpacing. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never),
    DefaultValue(2)]
    public int xCellSpacing {
      get {
        return 2;
      }
      set {
        CellSpacing = value;
      }
    }

    /// <summary>
    /// The Cascading Style Sheet name that is applied to each cell in the TABLE in the body.
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 200),
    Category("Body"),
    Description("The Cascading Style Sheet name that is applied to selectable cells. The default \"DES_TPTimeCell\" is in TimePicker.css."),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    NotifyParentProperty(true),
    DefaultValue("DES_TPTimeCell")]
    public virtual string TimeValueCssClass {
      get {
        return fTimeValueCssClass;
      }
      set {
        fTimeValueCssClass = value.Trim();
      }
    }
    [Browsable(false),
    Obsolete("New property name: TimeValueCssClass. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never),
    DefaultValue("")]
    public string xTimeSpanCSSClass {
      get {
        return "";
      }
      set {
        TimeValueCssClass = value;
      }
    }

    /// <summary>
    /// The Cascading Style Sheet name that is applied to the cell that represents the selected time.
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 210),
    Category("Body"),
    Description("The Cascading Style Sheet name that is applied to the selected cell. The default \"DES_TPSelected\" is in TimePicker.css."),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    NotifyParentProperty(true),
    DefaultValue("DES_TPSelected")]
    public virtual string SelectedTimeValueCssClass {
      get {
        return fSelectedTimeValueCssClass;
      }
      set {
        fSelectedTimeValueCssClass = value.Trim();
      }
    }
    [Browsable(false),
    Obsolete("New property name: SelectedTimeValueCssClass. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never),
    DefaultValue("")]
    public string xSelectedTimeSpanCSSClass {
      get {
        return "";
      }
      set {
        SelectedTimeValueCssClass = value;
      }
    }

    /// <summary>
    /// The Cascading Style Sheet name that is applied to the row with TimePickerFiller and DefaultFiller.
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 220),
    Category("Body"),
    Description("The Cascading Style Sheet name that is applied to the cells showing a TimePickerFiller object or the DefaultFiller. The default \"DES_TPFillerCell\" is in TimePicker.css."),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    NotifyParentProperty(true),
    DefaultValue("DES_TPFillerCell")]
    public virtual string FillerCssClass {
      get {
        return fFillerCssClass;
      }
      set {
        fFillerCssClass = value.Trim();
      }
    }
    [Browsable(false),
    Obsolete("New property name: FillerCssClass. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never),
    DefaultValue("")]
    public string xFillerCSSClass {
      get {
        return "";
      }
      set {
        FillerCssClass = value;
      }
    }

    /// <summary>
    /// The Cascading Style Sheet name that is applied to the rows showing a TimePickerTitle object.
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 240),
    Category("Body"),
    Description("The Cascading Style Sheet name that is applied to the rows showing a TimePickerTitle object. The default \"DES_TPTitle\" is in TimePicker.css."),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    NotifyParentProperty(true),
    DefaultValue("DES_TPTitle")]
    public virtual string TitleCssClass {
      get {
        return fTitleCssClass;
      }
      set {
        fTitleCssClass = value.Trim();
      }
    }
    [Browsable(false),
    Obsolete("New property name: TitleCssClass. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never),
    DefaultValue("")]
    public string xTitleCSSClass {
      get {
        return "";
      }
      set {
        TitleCssClass = value;
      }
    }

    /// <summary>
    /// The alignment of the content of the title rows.
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 300),
    Category("Body"),
    Description("The horizontal alignment for text within the Title row."),
    NotifyParentProperty(true),
    DefaultValue(HorizontalAlign.Center)]
    public HorizontalAlign TitleHorizontalAlign {
      get {
        return fTitleHorizontalAlign;
      }
      set {
        fTitleHorizontalAlign = value;
      }
    }
    [Browsable(false),
    Obsolete("New property name: TitleHorizontalAlign. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never),
    DefaultValue(HorizontalAlign.Center)]
    public HorizontalAlign xTitleHorizontalAlign {
      get {
        return HorizontalAlign.Center;
      }
      set {
        TitleHorizontalAlign = value;
      }
    }

    /// <summary>
    /// Determines the html text to be shown for blank cells.
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 310),
    Category("Body"),
    Description("When a cell is left blank, this is the text assigned to it. It handles when TimePickerTimeFiller has no text or time value and when a row lacks enough cells to complete it."),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    NotifyParentProperty(true),
    Localizable(true),
    DefaultValue("&nbsp;")]
    public string DefaultFiller {
      get {
        return fDefaultFiller;
      }
      set {
        fDefaultFiller = value.Trim();
      }
    }
    [Browsable(false),
    Obsolete("New property name: DefaultFiller. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never),
    DefaultValue("")]
    public string xDefaultFiller {
      get {
        return "";
      }
      set {
        DefaultFiller = value;
      }
    }

    /// <summary>
    /// Alternative to DefaultFiller used to lookup from resources, database or files using the key
    /// defined here. String must be stored in the String Lookup System Group: DateTime
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 1),
    Category("Header"),
    Description("Alternative to DefaultFiller used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    NotifyParentProperty(true),
    DefaultValue("")]
    public virtual string DefaultFillerLookupID {
      get {
        return fDefaultFillerLookupID;
      }
      set {
        fDefaultFillerLookupID = value;
      }
    }

    /// <summary>
    /// Retrieves the value of DefaultFiller using DefaultFillerLookupID to retrieve it from
    /// the String Lookup System. When DefaultFillerLookupID is blank, DefaultFiller is used.
    /// When the key is defined but not found, DefaultFiller is used.
    /// </summary>
    public virtual string GetLookedUpDefaultFiller() {
      if (fLookedupDefaultFiller == null) {
        fLookedupDefaultFiller = StringLookup.StringIDLookup(
          this.DefaultFillerLookupID, this.DefaultFiller, StringLookup.StringLookupGroup.DateTime);
      }
      return fLookedupDefaultFiller;
    }
    #endregion

    #region Pseudo 'Events'
    /// <summary>
    /// The Cascading Style Sheet name that is applied when the mouse moves over a cell.
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 110),
    Category("Overall Appearance"),
    Description("The Cascading Style Sheet name that creates the mouse over effect. Put a + character first to allow this class to merge with the existing class. Without +, this will replace the existing class.  The default \"DES_MYPMouseOver\" is in MonthYearPicker.css."),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    NotifyParentProperty(true),
    DefaultValue("+DES_TPMouseOver")]
    public String MouseOverCssClass {
      get {
        return fMouseOverCssClass;
      }
      set {
        fMouseOverCssClass = value.Trim();
        fMouseOverCssClassPlus = fMouseOverCssClass.Replace("+", " ");
      }
    }
    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public String MouseOverCssClassPlus {
      get {
        return fMouseOverCssClassPlus;
      }
    }
    /// <summary>
    /// Calculates the CssClass to use to signify the mouse is over. It is usually MouseOverCssClass except when its "+"
    /// prefixed so the CssClass is added to the CssClass of the control.
    /// </summary>
    public String GetMouseOverCssClass() {
      return MouseOverCssClassPlus;
    }

    #endregion

    #region Header
    /// <summary>
    /// An obsolete property to set the Border Color to use for the outer table.
    ///	</summary>
    [Obsolete("This property is ignored. Replaced by MouseOverCssClass property and the style sheet \"DES_TPMouseOver\" in TimePicker.css."),
    Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never),
    DefaultValue(typeof(System.Drawing.Color), "")]
    public Color xMouseOverBorderColor {
      get {
        return Color.Empty;
      }
      set {
      }
    }
    /// <summary>
    /// An obsolete property to set the font color to use for the outer table.
    ///	</summary>
    [Obsolete("This property is ignored. Replaced by MouseOverCssClass property and the style sheet \"DES_TPMouseOver\" in TimePicker.css. "),
    Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never),
    DefaultValue(typeof(System.Drawing.Color), "")]
    public Color xMouseOverFontColor {
      get {
        return Color.Empty;
      }
      set {
      }
    }

    #endregion

    #region Footer
    /// <summary>
    /// The width of the Close button in the Footer.
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 5),
    Category("Footer"),
    Description("Determines a width of the Close button in the footer. Use strings compatible with the Unit structure."),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    NotifyParentProperty(true),
    DefaultValue("50px")]
    public string FooterButtonCellWidth {
      get {
        return fFooterButtonCellWidth;
      }
      set {
        fFooterButtonCellWidth = value;
      }
    }
    [Browsable(false),
    Obsolete("New property name: FooterButtonCellWidth. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never),
    DefaultValue("")]
    public string xFooterButtonCellWidth {
      get {
        return "";
      }
      set {
        FooterButtonCellWidth = value;
      }
    }

    /// <summary>
    /// The Cascading Style Sheet name that is applied to the Footer.
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 7),
    Category("Footer"),
    Description("The Cascading Style Sheet name that is applied to the overall footer. The default \"DES_TPFooter\" is in TimePicker.css."),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    NotifyParentProperty(true),
    DefaultValue("DES_TPFooter")]
    public string FooterCssClass {
      get {
        return fFooterCssClass;
      }
      set {
        fFooterCssClass = value.Trim();
      }
    }

    /// <summary>
    /// The alignment of the content of the footer cell.
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10),
    Category("Footer"),
    Description("The horizontal alignment for buttons within the Footer row."),
    NotifyParentProperty(true),
    DefaultValue(HorizontalAlign.Center)]
    public HorizontalAlign FooterHorizontalAlign {
      get {
        return fFooterHorizontalAlign;
      }
      set {
        fFooterHorizontalAlign = value;
      }
    }
    [Browsable(false),
    Obsolete("New property name: FooterHorizontalAlign. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never),
    DefaultValue(HorizontalAlign.Center)]
    public HorizontalAlign xFooterHorizontalAlign {
      get {
        return HorizontalAlign.Center;
      }
      set {
        FooterHorizontalAlign = value;
      }
    }

    /// <summary>
    /// The text shown for the Close Button.
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20),
    Localizable(true),
    Category("Footer"),
    Description("The text shown for the Close Button."),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    NotifyParentProperty(true),
    DefaultValue("Close")]
    public string CloseButtonText {
      get {
        return fCloseButtonText;
      }
      set {
        fCloseButtonText = value.Trim();
      }
    }
    [Browsable(false),
    Obsolete("New property name: CloseButtonText. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never),
    DefaultValue("")]
    public string xCloseButtonText {
      get {
        return "";
      }
      set {
        CloseButtonText = value;
      }
    }


    /// <summary>
    /// Alternative to CloseButtonText used to lookup from resources, database or files using the key
    /// defined here. String must be stored in the String Lookup System Group: DateTime
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 111),
    Category("Footer"),
    Description("Alternative to CloseButtonText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    NotifyParentProperty(true),
    DefaultValue("")]
    public virtual string CloseButtonTextLookupID {
      get {
        return fCloseButtonTextLookupID;
      }
      set {
        fCloseButtonTextLookupID = value;
      }
    }

    /// <summary>
    /// Retrieves the value of CloseButtonText using CloseButtonTextLookupID to retrieve it from
    /// the String Lookup System. When CloseButtonTextLookupID is blank, CloseButtonText is used.
    /// When the key is defined but not found, CloseButtonText is used.
    /// </summary>
    public virtual string GetLookedUpCloseButtonText() {
      if (fLookedupCloseButtonText == null) {
        fLookedupCloseButtonText = StringLookup.StringIDLookup(
          this.CloseButtonTextLookupID, this.CloseButtonText, StringLookup.StringLookupGroup.DateTime);
      }
      return fLookedupCloseButtonText;
    }


    /// <summary>
    /// The Cascading Style Sheet name that is applied to the Close Button.
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 30),
    Category("Footer"),
    Description("The Cascading Style Sheet name that is applied to the Close button. The default \"DES_TPCommandButton\" is in TimePicker.css."),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    NotifyParentProperty(true),
    DefaultValue("DES_TPCommandButton")]
    public string FooterButtonCssClass {
      get {
        return fFooterButtonCssClass;
      }
      set {
        fFooterButtonCssClass = value.Trim();
      }
    }

    [Browsable(false),
    Obsolete("New property name: FooterButtonCssClass. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never),
    DefaultValue("")]
    public string xFooterButtonCSSClass {
      get {
        return "";
      }
      set {
        FooterButtonCssClass = value;
      }
    }

    [Obsolete("This property is ignored. Replaced by additional functionality in FooterButtonCssClass."),
    Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never),
    DefaultValue("")]
    public string xFooterButtonPressedCSSClass {
      get {
        return "";
      }
      set {
      }
    }

    /// <summary>
    /// The tool tip for the Close Button.
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 50),
    Category("Footer"),
    Description("A tool tip for the Close Button."),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    NotifyParentProperty(true),
    Localizable(true),
    DefaultValue("Close without applying the selection")]
    public string CloseButtonToolTip {
      get {
        return fCloseButtonToolTip;
      }
      set {
        fCloseButtonToolTip = value.Trim();
      }
    }

    [Browsable(false),
    Obsolete("New property name: CloseButtonToolTip. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never),
    DefaultValue("")]
    public string xCloseButtonToolTip {
      get {
        return "";
      }
      set {
        CloseButtonToolTip = value;
      }
    }

    /// <summary>
    /// Alternative to CloseButtonToolTip used to lookup from resources, database or files using the key
    /// defined here. String must be stored in the String Lookup System Group: DateTime
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 111),
    Category("Footer"),
    Description("Alternative to CloseButtonToolTip used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    NotifyParentProperty(true),
    DefaultValue("")]
    public virtual string CloseButtonToolTipLookupID {
      get {
        return fCloseButtonToolTipLookupID;
      }
      set {
        fCloseButtonToolTipLookupID = value;
      }
    }

    /// <summary>
    /// Retrieves the value of CloseButtonToolTip using CloseButtonToolTipLookupID to retrieve it from
    /// the String Lookup System. When CloseButtonToolTipLookupID is blank, CloseButtonToolTip is used.
    /// When the key is defined but not found, CloseButtonToolTip is used.
    /// </summary>
    public virtual string GetLookedUpCloseButtonToolTip() {
      if (fLookedupCloseButtonToolTip == null) {
        fLookedupCloseButtonToolTip = StringLookup.StringIDLookup(
          this.CloseButtonToolTipLookupID, this.CloseButtonToolTip, StringLookup.StringLookupGroup.DateTime);
      }
      return fLookedupCloseButtonToolTip;
    }

    /// <summary>
    /// The URL to the image used for the close button.
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100),
    Category("Footer"),
    Description("A Url to an image for the Close Button. Overrides CloseButtonText."),
    Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(System.Drawing.Design.UITypeEditor)),
    NotifyParentProperty(true),
    UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx"),
    DefaultValue("")]
    public String CloseButtonImageUrl {
      get {
        return fCloseButtonImageUrl;
      }
      set {
        fCloseButtonImageUrl = value.Trim();
      }
    }
    [Browsable(false),
    Obsolete("New property name: CloseButtonImageUrl. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never),
    DefaultValue("")]
    public String xCloseButtonImageUrl {
      get {
        return "";
      }
      set {
        CloseButtonImageUrl = value;
      }
    }

    #endregion

    [Obsolete("Replaced by GarlaNia.DES.Globals.Page.CultureInfo.DateTimeFormat. You can GET its value but not SET it. If you are setting it, use GarlaNia.DES.Globals.Page.CultureInfo.DateTimeFormat instead."),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)]
    public DateTimeFormatInfo xDateTimeFormatInfo {
      get {
        return Globals.Page.CultureInfo.DateTimeFormat;
      }
      set {
      }
    }

    /// <summary>
    /// A string representing client side javascript that is called when the selection changes on the client side.
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 0),
    Category("Editing"),
    Description("A string representing client side javascript that is called when the selection changes on the client side."),
    MergableProperty(false),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    DefaultValue(""),
    NotifyParentProperty(true)]
    public string OnSelectionChangedScript {
      get {
        return fOnSelectionChangedScript;
      }
      set {
        fOnSelectionChangedScript = value.Trim();
      }
    }
    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never),
    DefaultValue(""),
    Obsolete("New property name: OnSelectionChangedScript. This name still works for SET but not for GET.")]
    public string xOnSelectionChangedScript {
      get {
        return "";
      }
      set {
        OnSelectionChangedScript = value;
      }
    }

    #region Events
    /// <summary>
    /// Event that fires when the selection changes.
    ///	</summary>
    [Category("Editing"),
    Description("Fires on post back when SelectedTime has changed.")]
    public event EventHandler SelectedTimeChanged;
    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never),
    Obsolete("New property name SelectedTimeChanged. This event still works.")]
    public event EventHandler OnTimeChanged;

    /// <summary>
    /// Same rules as SelectedTimeChanged and OnTimeChanged but safe from multiple events firing.
    /// </summary>
    public virtual void OnSelectedTimeChanged() {
      // SelectedTimeChanged and OnTimeChanged share one flag: once either fires, the other is
      // skipped, and neither fires again on this instance.
      if (SelectedTimeChanged != null && !fFiredOnSelectedTimeChanged) {
        fFiredOnSelectedTimeChanged = true;
        SelectedTimeChanged(this, EventArgs.Empty);
      }
      // Reached with the flag already set when SelectedTimeChanged had a handler, so OnTimeChanged
      // handlers run only when SelectedTimeChanged has none.
      if (OnTimeChanged != null && !fFiredOnSelectedTimeChanged) {
        fFiredOnSelectedTimeChanged = true;
        OnTimeChanged(this, EventArgs.Empty);
      }
    }
    #endregion

    #region Properties
    /// <summary>
    /// The Cascading Style Sheet for the overall control. It supplies the background, borders,
    /// and fonts (except those inside tables).
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 0),
    Category("Overall Appearance"),
    Description("The Cascading Style Sheet for the overall control. It supplies the background, borders, and fonts (except those inside tables). The default \"DES_TPControl\" is in TimePicker.css."),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    DefaultValue("DES_TPControl"),
    NotifyParentProperty(true)]
    public override string CssClass {
      get {
        return base.CssClass;
      }
      set {
        base.CssClass = value;
      }
    }
    /// <summary>
    /// The overall width of the control.
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10),
    Category("Overall Appearance"),
    NotifyParentProperty(true),
    DefaultValue(typeof(System.Web.UI.WebControls.Unit), "150px")]
    public override Unit Width {
      get {
        return base.Width;
      }
      set {
        base.Width = value;
      }
    }
    /// <summary>
    /// The height of the control. Pixels are the most common value.
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 15),
    Category("Overall Appearance"),
    NotifyParentProperty(true)]
    public override Unit Height {
      get {
        return base.Height;
      }
      set {
        base.Height = value;
      }
    }
    /// <summary>
    /// Recommendation: Do not override the default SkinID
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 30),
    Category("Overall Appearance")]
    public override string SkinID {
      get {
        return base.SkinID;
      }
      set {
        base.SkinID = value;
      }
    }
    /// <summary>
    /// Recommendation: Do not override the default EnableTheming
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 35),
    Category("Overall Appearance")]
    public override bool EnableTheming {
      get {
        return base.EnableTheming;
      }
      set {
        base.EnableTheming = value;
      }
    }
    /// <summary>
    /// Image file used for the background. The image tiles to fill the area.
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 70),
    Category("Overall Appearance"),
    NotifyParentProperty(true)]
    public override string BackImageUrl {
      get {
        return base.BackImageUrl;
      }
      set {
        base.BackImageUrl = value;
      }
    }
    /// <summary>
    /// This property doesn't apply to the TimePicker.
    ///	</summary>
    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override string GroupingText {
      get {
        return base.GroupingText;
      }
      set {
        base.GroupingText = value;
      }
    }
    /// <summary>
    /// The way scrollbars are shown around the TimePicker. The scroll bars occur on the body containing the grid.
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 1000),
    Category("Overall Appearance")]
    public override ScrollBars ScrollBars {
      get {
        return base.ScrollBars;
      }
      set {
        base.ScrollBars = value;
      }
    }
    /// <summary>
    /// The flow of language, such as English (Left to Right) and Arabic (Right to left).
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 1010),
    Category("Overall Appearance")]
    public override ContentDirection Direction {
      get {
        return base.Direction;
      }
      set {
        base.Direction = value;
      }
    }
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 100),
    Category("Overall Appearance"),
    NotifyParentProperty(true),
    Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the font.")]
    public override FontInfo Font {
      get {
        return base.Font;
      }
    }
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 110),
    Category("Overall Appearance"),
    NotifyParentProperty(true),
    Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the background color.")]
    public override Color BackColor {
      get {
        return base.BackColor;
      }
      set {
        base.BackColor = value;
      }
    }
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 120),
    Category("Overall Appearance"),
    NotifyParentProperty(true),
    Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the font color.")]
    public override Color ForeColor {
      get {
        return base.ForeColor;
      }
      set {
        base.ForeColor = value;
      }
    }
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 130),
    Category("Overall Appearance"),
    NotifyParentProperty(true),
    Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders.")]
    public override BorderStyle BorderStyle {
      get {
        return base.BorderStyle;
      }
      set {
        base.BorderStyle = value;
      }
    }
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 131),
    Category("Overall Appearance"),
    NotifyParentProperty(true),
    Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders.")]
    public override Color BorderColor {
      get {
        return base.BorderColor;
      }
      set {
        base.BorderColor = value;
      }
    }
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 132),
    Category("Overall Appearance"),
    NotifyParentProperty(true),
    Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders.")]
    public override Unit BorderWidth {
      get {
        return base.BorderWidth;
      }
      set {
        base.BorderWidth = value;
      }
    }

    /// <summary>
    /// The tool tip that is used in the interface.
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 140),
    Category("Overall Appearance"),
    NotifyParentProperty(true)]
    public override String ToolTip {
      get {
        return base.ToolTip;
      }
      set {
        base.ToolTip = value;
      }
    }
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 145)]
    public override String ToolTipUsesPopupViewName {
      get {
        return base.ToolTipUsesPopupViewName;
      }
      set {
        base.ToolTipUsesPopupViewName = value;
      }
    }
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 150),
    Category("Overall Appearance"),
    NotifyParentProperty(true)]
    public override HorizontalAlign HorizontalAlign {
      get {
        return base.HorizontalAlign;
      }
      set {
        base.HorizontalAlign = value;
      }
    }
    /// <summary>
    /// Controls how much of the HTML is created on the client-side. The TimePicker benefits by many portions of its HTML created
    /// on the client side.
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 300),
    Category("Behavior"),
    Description("Determines if some of the HTML is created on the client-side. This reduces the size of the HTML output, but may slow down the initialization of the page or the time to first open the popup."),
    DefaultValue(GarlaNia.DES.ClientSideCreatesHTML.Default)]
    public virtual ClientSideCreatesHTML ClientSideCreatesHTML {
      get {
        return fClientSideCreatesHTML;
      }
      set {
        fClientSideCreatesHTML = value;
      }
    }
    /// <summary>
    /// In design mode, controls whether the control is shown (true) or hidden (false). At run-time, use the Visible method to display or hide the entire object.
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 200),
    Category("Behavior")]
    public override bool Visible {
      get {
        return base.Visible;
      }
      set {
        base.Visible = value;
      }
    }
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 350),
    Category("Behavior")]
    public override bool Enabled {
      get {
        return base.Enabled;
      }
      set {
        base.Enabled = value;
      }
    }

    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 400),
    Category("Accessibility")]
    public override short TabIndex {
      get {
        return base.TabIndex;
      }
      set {
        base.TabIndex = value;
      }
    }
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 420),
    Category("Accessibility")]
    public override string AccessKey {
      get {
        return base.AccessKey;
      }
      set {
        base.AccessKey = value;
      }
    }

    /// <summary>
    /// The unique identifier for the server control.
    ///	</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 0),
    Category("Control ID")]
    public override string ID {
      get {
        return base.ID;
      }
      set {
        base.ID = value;
      }
    }
    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never)]
    public override bool EnableViewState {
      get {
        return base.EnableViewState;
      }
      set {
        base.EnableViewState = value;
      }
    }
    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never)]
    public override bool Wrap {
      get {
        return base.Wrap;
      }
      set {
        base.Wrap = value;
      }
    }
    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override string DefaultButton {
      get {
        return base.DefaultButton;
      }
      set {
        base.DefaultButton = value;
      }
    }
    [Browsable(false),
    NotifyParentProperty(true)]
    public override Unit Left {
      get {
        return base.Left;
      }
      set {
        base.Left = value;
      }
    }
    [Browsable(false),
    NotifyParentProperty(true)]
    public override Positioning Positioning {
      get {
        return base.Positioning;
      }
      set {
        base.Positioning = value;
      }
    }
    [Browsable(false),
    NotifyParentProperty(true)]
    public override Unit Top {
      get {
        return base.Top;
      }
      set {
        base.Top = value;
      }
    }
    [Browsable(false),
    NotifyParentProperty(true)]
    public override int ZOrder {
      get {
        return base.ZOrder;
      }
      set {
        base.ZOrder = value;
      }
    }

    #endregion


    #region Constructors
    /// <summary>
    /// Standard constructor to assign starting properties.
    ///	</summary>
    public TimePicker()
      : base() {
      this.CssClass = "DES_TPControl";
      Width = new Unit("150px");

    }
    #endregion

    #region Page Life Cycle Events
    protected override void OnLoad(System.EventArgs e) {
      base.OnLoad(e);

      this.EnsureChildControls();

      LoadDataOnPostBack();


    }
    /// <summary>
    /// Called from OnLoad and SelectedTime prop to get the post back data.
    ///	</summary>
    protected virtual void LoadDataOnPostBack() {
      // Data is loaded when visibility does not matter, or when the control is visible now and was
      // visible when its view state was loaded; a hidden popup body therefore keeps its prior
      // selection.
      bool mustLoad = !LoadDataMustBeVisible() || (Visible && fPostBackVisibleState);
      //Assign data only on POST BACK so we don't consume CPU doing it twice.
      if (!fDataLoaded && Page != null && Context != null && (Page.IsPostBack || Page.IsCallback) &&
        mustLoad) {
        // Set before GetSelectionOnPostBack runs because that method reads SelectedTime, whose
        // getter calls back into this method; the flag stops the recursion.
        fDataLoaded = true;
        GetSelectionOnPostBack();
      }
      // Set even when nothing was loaded, so a later call in the same request (for example from
      // the SelectedTime getter) never reads the form after OnLoad has passed.
      fDataLoaded = true;
    }
    /// <summary>
    /// In BasePopupPanel, it determines that when Visible is false on postback, data should not be loaded.
    /// This feature helps the popup. 
    /// 
    /// When this class is used as a base for BasePopupPanel, don't do this. Just
    /// reload it when needed.
    /// </summary>
    protected virtual bool LoadDataMustBeVisible() {
      return true;
    }
    /// <summary>
    /// Loads the selected time from the posted form data and assigns it to SelectedTime.
    ///	</summary>
    protected virtual void GetSelectionOnPostBack() {
      // Read through the property, so this call re-enters LoadDataOnPostBack, which returns at
      // once because fDataLoaded is already true.
      TimeSpan priorTime = SelectedTime;
      // The hidden field is named UniqueID + "_Time", matching RenderHiddenFields; it holds whole
      // seconds, e.g. "34200" for 9:30.
      string vSelected = Page.Request.Form[this.UniqueID + "_Time"];
      // A missing field (null) leaves SelectedTime as restored from view state; only an empty
      // string clears it.
      if (vSelected != null) {
        if (vSelected.Length > 0) {
          try {
            SelectedTime = System.TimeSpan.FromSeconds(Convert.ToDouble(vSelected));
          } catch (Exception e) {
            throw new Exception("An illegal selected time value was passed to " + this.UniqueID + ". This could be the result of an attempted hack by the user.", e);
          }
        } else { // No selection made
          SetEmpty();
        }
      }
      // Compares against the value before the form was read, so the event fires only for a real
      // change, including a change to empty.
      if (SelectedTime != priorTime) {
        OnSelectedTimeChanged();
      }
    }
    /// <summary>
    /// Clears the selection so that SelectedTime returns TimeSpan.MinValue.
    ///	</summary>
    public virtual void SetEmpty() {
      SelectedTime = TimeSpan.MinValue;
    }
    protected override void OnPreRender(System.EventArgs e) {
      if (fDESPage == null)
        fDESPage = GarlaNia.DES.Globals.Page;

      if (!fInDesignModeB) {
        // With no items, or when client scripts cannot be output, the control hides itself and
        // skips base prerendering; design mode still renders.
        if (!CanOutputClientSideScripts() || Items.Count == 0) {
          this.Visible = false;
          return;
        }
      }
      base.OnPreRender(e);
    }
    #endregion

    #region Control Building Methods
    protected override void CreateRemainingChildControls() {

      SetupHeader();

      fContainerDiv = new HtmlGenericControlAutoID("div");
      fContainerDiv.ID = this.ID + "_Con";
      this.Controls.Add(fContainerDiv);

      // The body table is built on the server only in this mode; otherwise the client script
      // builds the grid from the values registered in SetupMainObjectProperties.
      if (fServerSideHTML) {
        fOuterTable = new Table();
        fOuterTable.EnableViewState = false;
        fContainerDiv.Controls.Add(fOuterTable);
        fOuterTable.CellSpacing = this.CellSpacing;
        fOuterTable.ID = this.ID + "_OuterTable";

        fOuterTable.Width = new Unit(100, UnitType.Percentage);
        fOuterTable.BackColor = this.BackColor;
        fOuterTable.Font.MergeWith(this.Font);
        fOuterTable.ForeColor = this.ForeColor;
      }

    }
    protected override void ApplyPropertiesToControls() {
      base.ApplyPropertiesToControls();
      SetupBody();
      // The footer with its close button is only added when the direct parent is a
      // BasePopupTimePicker.
      if (Parent is BasePopupTimePicker) {
        // Only add Footer when inside a popup.
        SetupFooter();
      }
    }
    protected override void SetupStyleSheetFiles(GarlaNia.DES.StyleSheetManager pStyleSheetManager) {
      base.SetupStyleSheetFiles(pStyleSheetManager);
      pStyleSheetManager.Include(StyleSheetFiles.TimePicker);
    }
    protected override void RegisterScriptFiles(ScriptFileManager pScriptFileManager) {
      base.RegisterScriptFiles(pScriptFileManager);
      pScriptFileManager.Register(ScriptFileManager.ScriptFiles.TimePicker);
      pScriptFileManager.Register(ScriptFileManager.ScriptFiles.Sizing);
    }
    protected override void SetupOtherScripts(AJAXManager pAJAXManager) {
      base.SetupOtherScripts(pAJAXManager);
    }
    /// <summary>
    /// Used to identify the object type on the client and case when
    /// this needs to be enforced.
    ///	</summary>
    protected override MainObjectType GetMainObjectType() {
      return MainObjectType.TimePicker;
    }
    protected override void SetupMainObjectProperties(ScriptBuilder pScriptBuilder) {
      base.SetupMainObjectProperties(pScriptBuilder);
      pScriptBuilder.RegisterValue("TPat", ClientSideCultureInfo.GetFmtTimePatternID(TimeFormat, false));
      pScriptBuilder.RegisterValue("FCSS", FillerCssClass);
      pScriptBuilder.RegisterValue("TCss", TimeValueCssClass);
      pScriptBuilder.RegisterValue("SelTCss", SelectedTimeValueCssClass);

      // These layout values are only needed when the client builds the grid; in server mode the
      // table already carries them.
      if (!fServerSideHTML) {
        pScriptBuilder.RegisterValue("ClSp", CellSpacing);
        pScriptBuilder.RegisterValue("NC", NumColumns);
        pScriptBuilder.RegisterValue("MxRw", MaxRows);
        pScriptBuilder.RegisterValue("TlCSS", TitleCssClass);
        if (TitleHorizontalAlign != HorizontalAlign.NotSet) {
          pScriptBuilder.RegisterValue("TlHA", TitleHorizontalAlign.ToString().ToLower());
        }
        pScriptBuilder.RegisterValue("DFl", GetLookedUpDefaultFiller());
      }

      // Every item is sent to the client, including those past MaxRows that the server-built table
      // leaves out.
      pScriptBuilder.StartArrayProperty("Items");
      foreach (BaseTimePickerItem timePickerObj in Items) {
        timePickerObj.AddScript(this, pScriptBuilder, fServerSideHTML);
      }
      pScriptBuilder.EndElement();

      pScriptBuilder.RegisterStringWhenAssigned("OnSelChg", fOnSelectionChangedScript);

    }
    protected override void FixCssClassProperties() {
      base.FixCssClassProperties();
      // Each class name is passed through the style sheet manager once, and the processed value is
      // stored back in the property.
      FillerCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(FillerCssClass, this);
      FooterButtonCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(FooterButtonCssClass, this);
      HeaderTitleCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(HeaderTitleCssClass, this);
      SelectedTimeValueCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(SelectedTimeValueCssClass, this);
      TimeValueCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(TimeValueCssClass, this);
      TitleCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(TitleCssClass, this);
    }
    protected override bool SupportsClientSideScripts() {
      return fDESPage.Browser.SupportsTimePicker;
    }
    /// <summary>
    /// Assigns the header if needed.
    ///	</summary>
    protected virtual void SetupHeader() {
      string headerTitle = GetLookedUpHeaderTitle();
      // Tests HeaderTitle instead of the looked-up text, so a lookup ID alone with a blank
      // HeaderTitle produces no header.
      if (HeaderTitle.Length > 0) {
        // <div id="myid_Header" align="center">Header Title</div>
        HtmlGenericControl hdr = new HtmlGenericControlAutoID("div");
        hdr.ID = this.ID + "_Header";
        if (HeaderHorizontalAlign != HorizontalAlign.NotSet) {
          hdr.Style.Add("text-align", this.HeaderHorizontalAlign.ToString().ToLower());
        }
        hdr.Style.Add("width", "100%");
        hdr.InnerHtml = headerTitle;
        // Without a CSS class, a small inline padding replaces what the style sheet would supply.
        if (HeaderTitleCssClass.Length > 0) {
          hdr.Attributes.Add("class", HeaderTitleCssClass);
        } else {
          hdr.Style.Add("padding-left", "2px");
          hdr.Style.Add("padding-right", "2px");
        }
        this.Controls.Add(hdr);
      }
    }
    /// <summary>
    /// For each TimePickerTimeValue or TimePickerTitle object, create a new cell to display it.
    /// </summary>
    protected virtual void SetupBody() {

      Unit bodyHeight = BodyHeight;

      // Scrolling is set on the container div and only when the browser supports overflow styles;
      // otherwise BodyHeight is ignored.
      if (!bodyHeight.IsEmpty && fDESPage.Browser.SupportsOverflowStyle) {
        fContainerDiv.Style.Add("overflow", "auto");
        fContainerDiv.Style.Add("height", BodyHeight.ToString());
      }

      // In client-built mode only the scroll settings above apply; the rows are produced in
      // script.
      if (!fServerSideHTML)
        return;

      // assign a width when the Table element is used
      Unit valueCellWidth = new Unit(100 / NumColumns, UnitType.Percentage);

      // Called only to fill the pattern cache before items format their cells; the returned
      // pattern and flags are unused here.
      bool hrLeadZero = false, minLeadZero = false;
      PrepareTimePattern(out hrLeadZero, out minLeadZero);

      int curRowCount = 0;
      int curColCount = 0;
      TableRow row = null;
      // curRowCount counts rows already started, and this test runs before a new row starts, so up
      // to MaxRows + 1 rows can appear. E.g. with MaxRows 20, a 21st row starts while 20 exist.
      for (int i = 0; i < Items.Count && curRowCount <= MaxRows; i++) {
        BaseTimePickerItem timePicker = (BaseTimePickerItem)fItems[i];
        // A title always starts a new row: the current row is padded with filler first, and the
        // title does not use up a column.
        if (timePicker is TimePickerTitle) {
          // Always Title at the beginning of the row.
          FillInRemainingCells(row, curColCount);
          curColCount = 0;
        } else {
          // Value and filler items wrap to a new row once NumColumns cells are used.
          if (curColCount >= NumColumns)
            curColCount = 0;
        }
        if (curColCount == 0) {
          // new row
          row = new TableRow();
          fOuterTable.Rows.Add(row);
          curRowCount++;
        }
        TableCell cell = new TableCell();
        // The cell ID uses the item's index in Items, not its grid position, so the client can map
        // a cell back to its item.
        cell.ID = this.ID + "_" + i.ToString();
        row.Cells.Add(cell);
        timePicker.ApplyCellProperties(cell, this, valueCellWidth);

        // A title takes a full row, so the count stays at 0 and the next item starts a new row.
        if (!(timePicker is TimePickerTitle))
          curColCount++;
      }
      // Finish up the last row and fill in the empty cells with the default filler.
      FillInRemainingCells(row, curColCount);
    }
    /// <summary>
    /// Insert <TD>s of default filler until curCol >= NumColumns.
    /// </summary>
    /// <param name="pRow"></param>
    /// <param name="pCurColCount"></param>
    private void FillInRemainingCells(TableRow pRow, int pCurColCount) {

      // Nothing is added for no row, a row just ended by a title (count 0), or a full row.
      if (pRow != null && pCurColCount > 0 && pCurColCount < NumColumns) {
        String fillerClass = FillerCssClass;
        string defaultFiller = GetLookedUpDefaultFiller();
        for (int i = pCurColCount; i < NumColumns; i++) {
          TableCell cell = new TableCell();
          cell.Text = defaultFiller;
          cell.CssClass = fillerClass;
          pRow.Cells.Add(cell);
        }
      }
    }
    internal protected string FormatAsTime(TimeSpan pTimeValue, string pTimePattern) {
      // Only hours and minutes are kept; seconds and whole days are dropped, so 25:30 formats as
      // 1:30 and 9:30:45 as 9:30. The date part is unused.
      DateTime pretendADate = new DateTime(2000, 1, 1, pTimeValue.Hours, pTimeValue.Minutes, 0);
      return pretendADate.ToString(pTimePattern);
    }
    internal protected string FormatAsDuration(TimeSpan pTimeValue) {
      // Hours carry no leading zero while minutes are padded to two digits, e.g. 1:05 using the
      // culture's first time-separator character. TimeSpan.Hours excludes days, so 26 hours shows
      // as 2:00.
      return pTimeValue.Hours.ToString() + fDESPage.CultureInfo.DateTimeFormat.TimeSeparator[0] +
        (pTimeValue.Minutes < 10 ? "0" : "") + pTimeValue.Minutes.ToString();
    }

    string fTimePattern = null;
    bool fHrLeadZero;
    bool fMinLeadZero;
    /// <summary>
    /// The result is cached in fTimePattern and the lead-zero flags; changing TimeFormat or the
    /// culture afterwards has no effect until fTimePattern is set back to null.
    /// </summary>
    internal protected string PrepareTimePattern(out bool pHrLeadZero, out bool pMinLeadZero) {
      if (fTimePattern == null) {
        string timePattern = fDESPage.CultureInfo.DateTimeFormat.ShortTimePattern;
        // Locate the H and reformat it to active
        pHrLeadZero = timePattern.IndexOf("HH") > -1 ? true : timePattern.IndexOf("hh") > -1;
        pMinLeadZero = timePattern.IndexOf("mm") > -1;
        switch (this.TimeFormat) {
          case TimePickerTimeFormat.AutoTimeOfDay:
            break;
          case TimePickerTimeFormat.Hr12:
            // Only a 24-hour culture pattern (with "H") is rewritten; a pattern already in 12-hour
            // form is used as it is. For example "HH:mm" becomes "hh:mm tt".
            if (timePattern.IndexOf("H") > -1) {
              // its a 24 hour, so convert it to 12 hour with tt.
              timePattern = (pHrLeadZero ? "hh" : "h") + fDESPage.CultureInfo.DateTimeFormat.TimeSeparator[0] +
                (pMinLeadZero ? "mm" : "m") + " tt";
            }
            break;
          case TimePickerTimeFormat.Hr24:
            // Converts a 12-hour culture pattern to 24-hour, dropping its AM/PM part; e.g. "h:mm
            // tt" becomes "H:mm".
            if (timePattern.IndexOf("h") > -1)
              timePattern = (pHrLeadZero ? "HH" : "H") + fDESPage.CultureInfo.DateTimeFormat.TimeSeparator[0] +
                (pMinLeadZero ? "mm" : "m");
            break;
          case TimePickerTimeFormat.Duration:
            break;
        }
        fTimePattern = timePattern;
        fHrLeadZero = pHrLeadZero;
        fMinLeadZero = pMinLeadZero;
      } else {
        pHrLeadZero = fHrLeadZero;
        pMinLeadZero = fMinLeadZero;
      }
      return fTimePattern;
    }
    /// <summary>
    /// Assigns the footer that holds the Close button when in a popup.
    ///	</summary>
    protected virtual void SetupFooter() {
      string closeButtonText = GetLookedUpCloseButtonText();
      if (Parent is BasePopupTimePicker) {
        // The footer is skipped when there is neither text nor an image, so a blank
        // CloseButtonText with no image removes the close button.
        if (closeButtonText.Length > 0 || CloseButtonImageUrl.Length > 0) {
          // Only the Control is contained in a Popup show the footer
          Panel footer = new Panel();
          footer.EnableViewState = false;
          footer.ID = this.ID + "_Footer";
          this.Controls.Add(footer);
          footer.HorizontalAlign = FooterHorizontalAlign;
          footer.CssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(FooterCssClass, this);

          Panel cont = new Panel();
          // FooterButtonCellWidth is parsed by Unit here; an invalid string throws while the
          // controls are being built.
          cont.Width = new Unit(FooterButtonCellWidth);
          footer.Controls.Add(cont);
          ApplyButtonProperties(cont, FooterButtonCssClass, closeButtonText, closeButtonText,
            CloseButtonImageUrl, GetLookedUpCloseButtonToolTip(),
            "_Close", HorizontalAlign.Center, "DES_ClosePopup();");
          // Left and right auto margins position the button box: left alignment keeps only the
          // right margin, right keeps only the left, and center sets both.
          if (FooterHorizontalAlign == HorizontalAlign.Left ||
            FooterHorizontalAlign == HorizontalAlign.Center) {
            cont.Style.Add("margin-right", "auto");
          }
          if (FooterHorizontalAlign == HorizontalAlign.Right ||
            FooterHorizontalAlign == HorizontalAlign.Center) {
            cont.Style.Add("margin-left", "auto");
          }
        }
      }
    }
    #endregion

    #region IPostBackEventHandler interface
    /// <summary>
    /// Fills the SelectedTime property with the selected time.
    ///	</summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void RaisePostBackEvent(string pEventArgument) {
      try {
        TimeSpan priorTime = SelectedTime;
        // The argument is whole seconds; a non-numeric value throws here and is rewrapped by the
        // catch below.
        int secs = Convert.ToInt32(pEventArgument);
        // Negative seconds are rejected; there is no upper bound, so values of a day or more are
        // accepted as they are.
        if (secs < 0) {
          throw new Exception("Time was under 0 seconds.");
        }
        SelectedTime = System.TimeSpan.FromSeconds(secs);
        // Same change test as GetSelectionOnPostBack; OnSelectedTimeChanged also guards against
        // firing twice in one request.
        if (priorTime != SelectedTime) {
          OnSelectedTimeChanged();
        }
      } catch (Exception e) {
        // Any failure, including one thrown from an event handler, is wrapped in this message.
        throw new Exception("An illegal argument was passed to " + this.UniqueID + ". This could be the result of an attempted hack by the user.", e);
      }
    }
    #endregion

    #region State Management
    /// <summary>
    /// Runs before OnLoad, so the posted form value read afterwards takes precedence over the
    /// view-state value.
    /// </summary>
    protected override void LoadViewState(object pSavedState) {
      if (pSavedState != null) {
        base.LoadViewState(pSavedState);
        if (this.ViewStateMgr.ViewState["Sel"] != null)
          SelectedTime = (System.TimeSpan)this.ViewStateMgr.ViewState["Sel"];
        // Records visibility as restored from view state; LoadDataOnPostBack then skips reading
        // the form for a control that was hidden on the previous render.
        fPostBackVisibleState = this.Visible;
      }
    }
    protected override object SaveViewState() {
      // Written only the first time state is saved, so a second SaveViewState call does not
      // overwrite "Sel".
      if (!this.ViewStateMgr.SavedOnce)
        this.ViewStateMgr.ViewState["Sel"] = SelectedTime;

      return base.SaveViewState();
    }
    #endregion

    #region Hidden Values
    /// <summary>
    /// Create the hidden field for TIME
    ///	</summary>
    protected override void RenderHiddenFields(HtmlTextWriter pWriter) {
      // Empty value means no selection (TimeSpan.MinValue); otherwise whole seconds, e.g. 9:30
      // becomes "34200". GetSelectionOnPostBack reads this back as seconds.
      pWriter.Write(String.Format("<input type='hidden' id='{0}_Time' name='{1}_Time' value='{2}' />\n",
        this.ClientID, this.UniqueID, SelectedTime == TimeSpan.MinValue ? "" : Convert.ToInt32(SelectedTime.TotalSeconds).ToString()));
    }

    #endregion

    /// <summary>
    /// The TimePicker Class implements this method to support outputing more control
    /// of how the style sheets are applied. The control is created as a part of another control and we need
    /// to take control over assigning the style sheets.
    /// 
    /// The outer table is assigned the CSS properties.
    /// </summary>
    /// <param name="pClearStyleNames">Clears out all CSS class properties so the style properties here are the only
    /// ones used to format the control.</param>
    /// <param name="pOuterFontName">Overrides the Font.Name of the control with a comma-separated list of font names for the outer table.</param>
    /// <param name="pOuterFontSize">Overrides the Font.Size of the control with a font size for the outer table.</param>
    /// <param name="pOuterBorderColor">Overrides the BorderColor of the control with a color to outline the outer table with.</param>
    public virtual void OverrideStyles(bool pClearStyleNames, string pOuterFontName, string pOuterFontSize, Color pOuterBorderColor) {
      this.EnsureChildControls();
      // Clears every class so only the colors and fonts given here style the control; a blank
      // background becomes white so the control is not see-through.
      if (pClearStyleNames) {
        this.CssClass = "";
        this.HeaderTitleCssClass = "";
        this.FooterButtonCssClass = "";
        this.SelectedTimeValueCssClass = "";
        this.TimeValueCssClass = "";
        this.TitleCssClass = "";
        this.FillerCssClass = "";
        if (this.BackColor.IsEmpty) {
          this.BackColor = Color.White;
        }
      }
      // Font names are split on commas without trimming, so "Arial, Tahoma" keeps the leading
      // space in " Tahoma".
      if (pOuterFontName != "") {
        this.Font.Names = pOuterFontName.Split(',');
      }
      if (pOuterFontSize != "") {
        this.Font.Size = new FontUnit(pOuterFontSize);
      }
      if (!pOuterBorderColor.IsEmpty) {
        this.BorderColor = pOuterBorderColor;
        this.BorderWidth = new Unit("1pt");
        this.BorderStyle = BorderStyle.Solid;
        this.Attributes["border"] = "1";
      }
    }

    #region IRenderAtDesignTime Members
    public void RenderAtDesignTime() {
      bool vis = InitiallyVisible;
      InitiallyVisible = true;
      ClientSideCreatesHTML css = this.ClientSideCreatesHTML;
      this.ClientSideCreatesHTML = ClientSideCreatesHTML.None;
      // Sample hours from 9:00 to 17:00 are added only when Items is empty, and removed again in
      // the finally block so design-time rendering leaves the collection as it was.
      bool addedItems = (Items.Count == 0);
      if (addedItems) Items.AddTimes(new TimeSpan(9, 0, 0), new TimeSpan(17, 0, 0), 60, "Sample Data", "Set Items property to customize", new TimeSpan(12, 0, 0));
      try {
        // Set so OnPreRender does not hide the control for lacking client-script support during
        // design-time rendering.
        this.fInDesignModeB = true;
        CreateChildControls();
        OnPreRender(EventArgs.Empty);
      }
      finally {
        fInDesignModeB = false;
        InitiallyVisible = vis;
        this.ClientSideCreatesHTML = css;
        if (addedItems)
          Items.Clear();
      }
    }
    #endregion

    protected override void AddParsedSubObject(Object pObj) {
      // This occurs when line feeds between controls are assigned, that
      // we don't want parsed.
      if (pObj is LiteralControl) return;
      Items.Add(pObj);
    }
    #region IExpandedPropertiesEditor Members
    public virtual ExpandedPropertiesEditorForm.ControlDescription
      GetExpandedPropertiesDescription() {
      return new ExpandedPropertiesEditorForm.ControlDescription(
        "TimePicker", "TimePicker_Icon");
    }
    #endregion

    public override void PreLoadForAJAX() {
      base.PreLoadForAJAX();

      AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.TimePicker);
    }
  }
}
