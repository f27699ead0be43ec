/*
 * Holds a control's list of special dates (single days, ranges, weekday rules and annual dates)
 * and turns it into data that a calendar can query on the server and in the browser. Entries come
 * from markup, from the Add methods and, at finalization, from the DataSource. FinalizeData then
 * groups their time rows by day and builds a token map, and CleanUpDates sorts the entries and
 * trims their overlaps into one date list and seven weekday lists, letting Precedence decide
 * between selectable and unselectable entries. FindDate and SequentialSearch read those lists, and
 * GetSpecialDatesScript turns them into a JavaScript object that is registered on the page or sent
 * in an AJAX callback. ApplyCache, called before finalization, replaces all of that work with a
 * saved CacheItem, and AddToCache names the entry that SaveCacheItem writes once the script is
 * built.
 */
using System;
using System.Collections;
using System.Globalization;
using System.ComponentModel;
using System.Web.UI;
using System.Drawing;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Text;
using System.Text.RegularExpressions;

namespace GarlaNia.DES {

      [ParseChildren(false), 
  NonVisualControl(), 
  Designer(typeof(GarlaNia.DES.SpecialDatesDesigner)), 
  ToolboxBitmap(typeof(GarlaNia.DES.SpecialDates), "DateAndTime.SpecialDates.bmp"), 
  ControlBuilder(typeof(SpecialDatesControlBuilder)),
  ToolboxData("<{0}:SpecialDates runat=\"server\"></{0}:SpecialDates>"),
  PersistChildren(false), CategoryOrder("Control ID|Data|Data from DataSource|Day Cell Appearance|Behavior|Caching")]
      public class SpecialDates : System.Web.UI.Control, System.Web.UI.IParserAccessor, IControlSupportsAJAXPanels, IDataSourceProperties, IExpandedPropertiesEditor {

      #region Files Level Constants
      /// <summary>
      /// Prefix put in front of every cache key, both when reading in ApplyCache and when writing
      /// in SaveCacheItem, so the two sides build the same key for the same ID.
      /// </summary>
      protected const string cCacheHead = "PDPSD";
      #endregion

      #region Public Interface
  #region Control Level Properties

      [Category("Control ID")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 0)]
    public override string ID {
        get {
          return base.ID;
        }
        set {
          base.ID = value;
        }
      }
      #endregion
      #region Data
      /// <summary>
      /// Sorted, overlap-free copy of the single dates and ranges, with annual dates expanded into
      /// single dates, built by CleanUpDates or taken from a cache item. Null means not yet built,
      /// and FinalizeData uses that to decide whether to build it.
      /// </summary>
      protected SpecialDatesCollection fCleanedUpDates = null;
      /// <summary>
      /// The raw list from markup, the Add methods and the DataSource. It is created in the
      /// constructor with this control as owner and is only ever mutated, never replaced, so
      /// references handed out by Dates stay valid.
      /// </summary>
      protected SpecialDatesCollection fDates;
      [Category("Data"),
    Description("A list of the SpecialSingleDate, SpecialDateRange, SpecialDayOfWeek, and SpecialAnnualDate objects."),
    PersistenceMode(PersistenceMode.InnerDefaultProperty),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Required,0)]
    public SpecialDatesCollection Dates {
      get {
        return fDates;
      }
    }
    /// <summary>
    /// The x-prefixed members in this class keep their old names working: each either returns the
    /// same object as its replacement or forwards writes to the replacement, while its getter
    /// returns a fixed default instead of the live value.
    /// </summary>
    [Obsolete("New property name: Dates. This name still works."),
    Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public SpecialDatesCollection xDates  {
      get {
        return Dates;
      }
    }

    /// <summary>
    /// Overlap-free weekday items, one collection per DayOfWeek with Sunday at index 0, filled by
    /// CleanUpDates or by a cache item. FindDate and SequentialSearch index it with the converted
    /// DayOfWeek of the date they look up.
    /// </summary>
    protected SpecialDatesCollection[] fCleanedUpDaysOfWeekA = new SpecialDatesCollection[7];
    /// <summary>
    /// Created on the first read of TimeRowTokens. CreateTokenMap reads it through the property, so
    /// it exists once the token map has been built.
    /// </summary>
    protected TokenDefinitionCollection fTimeRowTokens = null;
    [Category("Data"),
    Description("For tokens whose values are numbers, dates, and times, use this to provide that token with a .Net Format String."),
    PersistenceMode(PersistenceMode.InnerProperty),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended,100)]
    public virtual TokenDefinitionCollection TimeRowTokens {
      get
      {
        if (fTimeRowTokens == null)
        {
          fTimeRowTokens = new TokenDefinitionCollection();
        }
        return fTimeRowTokens;
      }
    }
    [Obsolete("New property name: TimeRowTokens. This name still works."),
    Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public TokenDefinitionCollection xTimeRowTokens  {
      get
      {
        return TimeRowTokens;
      }
    }

    /// <summary>
    /// First-level sort token handed to each FinalizedTimeRowsByDate that FinalizeTimeRows creates,
    /// so a change after finalization does not reorder rows that are already grouped.
    /// </summary>
    protected string fPrimaryTimeRowsSortToken = "TIME";
    [Category("Data"), 
    Description("Determines the sort order to display the TimeRow objects in the HTML output. Supply the name of a token that will sort. Use 'TIME' for the TimeOfDay. TimeRow objects are maintained in the Rows property of SpecialSingleDate and SpecialDateRange objects."),
    Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    DefaultValue("TIME"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,200)]
    public virtual string PrimaryTimeRowsSortToken { 
      get {
        return fPrimaryTimeRowsSortToken;
      }
      set
      {
        // An empty name skips validation. Any other name must match fValidTokenName, so values
        // such as 1ST or START-TIME throw. A null value throws at the Length access.
        if (value.Length > 0 && 
            !fValidTokenName.IsMatch(value))
        {
          throw new System.ArgumentException("A token name must be only letters, digits, and underscores. You passed in: " + value + ".");
        }
        fPrimaryTimeRowsSortToken = value.Trim();
      }
    }
    /// <summary>
    /// Writes go through PrimaryTimeRowsSortToken and its validation, while reads always give the
    /// empty string.
    /// </summary>
    [Obsolete("New property name: PrimaryTimeRowsSortToken. This name still works for SET but not for GET."),
    Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never),
    DefaultValue("")]
    public string xPrimaryTimeRowsSortToken { 
      get {
        return "";
      }
      set
      {
        PrimaryTimeRowsSortToken = value;
      }
    }

    /// <summary>
    /// Empty by default, meaning no second level of sorting. It is validated the same way as the
    /// primary token.
    /// </summary>
    protected string fSecondaryTimeRowsSortToken = "";
    [Category("Data"), 
    Description("Provides a second level of sorting on the TimeRow objects in the HTML output. Supply the name of a token that will sort. Use 'TIME' for the TimeOfDay."),
    Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    DefaultValue(""),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,210)]
    public virtual string SecondaryTimeRowsSortToken { 
      get {
        return fSecondaryTimeRowsSortToken;
      }
      set
      {
        if (value.Length > 0 && 
            !fValidTokenName.IsMatch(value))
        {
          throw new System.ArgumentException("A token name must be only letters, digits, and underscores. You passed in: " + value + ".");
        }
        fSecondaryTimeRowsSortToken = value.Trim();
      }
    }
    [Obsolete("New property name: SecondaryTimeRowsSortToken. This name still works for SET but not for GET."),
    Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never),
    DefaultValue("")]
    public string xSecondaryTimeRowsSortToken { 
      get {
        return "";
      }
      set
      {
        SecondaryTimeRowsSortToken = value;
      }
    }
      #endregion
      #region Data from DataSource
    /// <summary>
    /// A plain field with view state off for this control, so it must be assigned on every request
    /// before FinalizeData runs if its rows are wanted.
    /// </summary>
    protected object fDataSource;
    [Bindable(true), 
    Category("Data from DataSource"), 
    DefaultValue(null),
    Description("Gets or sets the data source that populates the Dates. Do not use DataBind. It automatically converts the data during the PreRender stage, appending it to any existing items in Dates."),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended,0)]
    public virtual object DataSource { 
        get
        {
            return fDataSource;
        }
      set
      {
        // Null clears the source, and anything else must be an IListSource or an IEnumerable. A
        // string passes this check because it is IEnumerable, but AppendDataSourceToDates skips
        // string items.
        if (value != null &&
            !(value is IListSource) &&
            !(value is IEnumerable) 
        )
        {
          throw new ArgumentException("The object does not implement IListSource or IEnumerable. It cannot be used here.");
        }

        fDataSource = value;
      }
    }
    protected string fDataMember = "";
    [Category("Data from DataSource"), 
    DefaultValue(""),
    Description("Gets or sets the specific table in the DataSource that contains values for DataDateField, DataTimeField, DataLabelField and DataTimeRowDescriptionField."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended,10)]
        public virtual string DataMember
        {
            get
            {
                return fDataMember;
            }
            set
            {
                fDataMember = value;
            }
        }

    /// <summary>
    /// Required whenever DataSource is set, because AppendDataSourceToDates throws when this is
    /// empty. The value it gives for each row becomes the start date, or the only date when no
    /// end-date field is set.
    /// </summary>
    protected string fDataDateField = "";
    [Category("Data from DataSource"), 
    DefaultValue(""),
    Description("Gets or sets the field of the DataSource that provides the Date or StartDate property used in a SpecialSingleDate or SpecialDateRange object."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended,100)]
        public virtual string DataDateField
        {
            get
            {
                return fDataDateField;
            }
            set
            {
                fDataDateField = value;
            }
        }

    /// <summary>
    /// When empty, each row's end date equals its start date, so every row yields a single date
    /// rather than a range.
    /// </summary>
    protected string fDataEndDateField = "";
        [Category("Data from DataSource"), 
    DefaultValue(""),
    Description("Gets or sets the field of the DataSource that provides end date used in a SpecialDateRange object."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended,110)]
        public virtual string DataEndDateField
        {
            get
            {
                return fDataEndDateField;
            }
            set
            {
                fDataEndDateField = value;
            }
        }

    protected string fDataLabelField = "";
    [Category("Data from DataSource"),
    DefaultValue(""),
    Description("Gets or sets the field of the DataSource that provides the text for the Label property of a SpecialSingleDate or SpecialDateRange object. "),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended,120)]
    public virtual string DataLabelField
    {
      get
      {
        return fDataLabelField;
      }
      set
      {
        fDataLabelField = value;
      }
    }

    /// <summary>
    /// Its text reaches the item through MergeDescriptions. Duplicate rows therefore add their
    /// descriptions only when DataDiscardDuplicates is false, because in Discard mode AddDate
    /// returns before merging.
    /// </summary>
    protected string fDataDescriptionField = "";
    [Category("Data from DataSource"), 
    DefaultValue(""),
    Description("Gets or sets the field of the DataSource that provides the text for the {DESC} token used in the header and footer of the formatted date cell. "),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended,130)]
        public virtual string DataDescriptionField
    {
      get
      {
        return fDataDescriptionField;
      }
      set
      {
        fDataDescriptionField = value;
      }
    }

    /// <summary>
    /// A value that Globals.NormalizeTime turns into TimeSpan.MinValue counts as absent. Any usable
    /// value makes the row add a TimeRow.
    /// </summary>
    protected string fDataTimeField = "";
    [Category("Data from DataSource"), 
    DefaultValue(""),
    Description("Gets or sets the field of the DataSource that provides time of day used in a TimeRow of a SpecialSingleDate or SpecialDateRange object. "),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended,200)]
        public virtual string DataTimeField
        {
            get
            {
                return fDataTimeField;
            }
            set
            {
                fDataTimeField = value;
            }
        }

    protected string fDataEndTimeField = "";
    [Category("Data from DataSource"), 
    DefaultValue(""),
    Description("Gets or sets the field of the DataSource that provides end time used in a TimeRow of a SpecialSingleDate or SpecialDateRange object. "),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended,210)]
        public virtual string DataEndTimeField
        {
            get
            {
                return fDataEndTimeField;
            }
            set
            {
                fDataEndTimeField = value;
            }
        }

    /// <summary>
    /// Integer values (int or Int16 only) are multiplied by DataDurationFieldMultiplier and read as
    /// seconds. Values of any other type go through Globals.NormalizeTime.
    /// </summary>
    protected string fDataDurationField = "";
    [Category("Data from DataSource"),
    DefaultValue(""),
    Description("Gets or sets the field of the DataSource that provides duration between start and end times used in a TimeRow of a SpecialSingleDate or SpecialDateRange object. "),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended,220)]
        public virtual string DataDurationField
        {
            get
            {
                return fDataDurationField;
            }
            set
            {
                fDataDurationField = value;
            }
        }

    /// <summary>
    /// Seconds per unit of an integer duration. With 60, a stored 90 becomes 5400 seconds, which is
    /// 1.5 hours. The setter rejects values below 1.
    /// </summary>
    protected int fDataDurationFieldMultiplier = 1;
    [Category("Data from DataSource"), 
    DefaultValue(1),
    Description("When using the DataDurationField and you supply an integer, this determines how to convert your number into the actual number of seconds it represents."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended,230)]
        public virtual int DataDurationFieldMultiplier
        {
            get
            {
                return fDataDurationFieldMultiplier;
            }
            set
            {
                if (value < 1)
                {
                    throw new System.ArgumentException("Value must be 1 or higher.");
                }
                fDataDurationFieldMultiplier = value;
            }
        }

    /// <summary>
    /// A non-empty value forces a TimeRow even when the row has no time fields. The text is stored
    /// under TimeRow.TimeDescTokenName.
    /// </summary>
    protected string fDataTimeRowDescriptionField = "";
    [Category("Data from DataSource"), 
    DefaultValue(""),
    Description("Gets or sets the field of the DataSource that provides the text for a description on one TimeRow of of a SpecialSingleDate or SpecialDateRange object. "),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended,240)]
        public virtual string DataTimeRowDescriptionField
        {
            get
            {
                return fDataTimeRowDescriptionField;
            }
            set
            {
                fDataTimeRowDescriptionField = value;
            }
        }

    /// <summary>
    /// State given to each date or range created from the DataSource. When duplicates are allowed,
    /// it also overwrites the state of an item that already exists for that date.
    /// </summary>
    protected SelectableState fDataSelectableState = SelectableState.Unselectable;
    [
    Category("Data from DataSource"), 
    DefaultValue(SelectableState.Unselectable),
    Description("Determines the value for the Selectable property on each SpecialSingleDate and SpecialDateRange object created by items from the DataSource."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended,250)]
        public virtual SelectableState DataSelectableState
        {
            get
            {
                return fDataSelectableState;
            }
            set
            {
                fDataSelectableState = value;
            }
        }
    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: DataSelectableState. This name still works for SET but not for GET."),
    DefaultValue(SelectableState.Unselectable)]
    public SelectableState xDataSelectableState
    {
      get {
        return SelectableState.Unselectable;
      }set {
        DataSelectableState = value;
      }
    }

      /// <summary>
      /// True maps to AutoSortDuplicatesMode.Discard and false to Allow. With Discard, a row whose
      /// date already exists gets the existing item back unchanged, yet its time row and additional
      /// fields are still added to that item.
      /// </summary>
      protected bool fDataDiscardDuplicates = true;
      [Category("Data from DataSource"), 
    DefaultValue(true),
    Description("When using a DataSource and there are duplicate dates found, this determines if descriptions are merged or the duplicates have their description discarded."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,260)]
    public virtual bool DataDiscardDuplicates {
      get
      {
        return fDataDiscardDuplicates;
      }
      set
      {
        fDataDiscardDuplicates = value;
      }
    }
    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: DataDiscardDuplicates. This name still works for SET but not for GET."),
    DefaultValue(false)]
    public bool xDataDiscardDuplicatesB
    {
      get {
        return false;
      }set {
        DataDiscardDuplicates = value;
      }
    }


    /// <summary>
    /// CreateTokenMap and AppendDataSourceToDates read the field rather than the property, so a
    /// null field just means there are no extra fields. Both skip entries whose DataField is empty.
    /// </summary>
    protected DataFieldWithTokenCollection fAdditionalTimeRowDataFields;
    [Category("Data from DataSource"), 
    PersistenceMode(PersistenceMode.InnerProperty),
    Description("Additional datafields to be shown in the TimeRows on a date cell of the calendar. They will be retrieved from the DataSource."),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended,300)]
        public virtual DataFieldWithTokenCollection AdditionalTimeRowDataFields  {
      get
      {
        if (fAdditionalTimeRowDataFields == null)
        {
          fAdditionalTimeRowDataFields = new DataFieldWithTokenCollection();
        }
        return fAdditionalTimeRowDataFields;
      }
    }
    [Obsolete("New property name: AdditionalTimeRowDataFields. This name still works."),
    Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DataFieldWithTokenCollection xAdditionalTimeRowDataFields  {
      get
      {
        return AdditionalTimeRowDataFields;
      }
    }



      /// <summary>
      /// Backing delegate for the event. AppendDataSourceToDates checks it once, before its loop,
      /// to decide whether items are linked to their source rows.
      /// </summary>
      private ReviewSpecialDateItem fReviewSpecialDateItem;
      [Category("Data from DataSource"), 
      Description("Called after the DataSource is loaded to allow the user to explore the records in Dates so they can modify them or even disable them.")]
      public event GarlaNia.DES.ReviewSpecialDateItem ReviewSpecialDateItem
      {
        // MethodImplOptions.Synchronized locks on this instance while the delegate is combined or
        // removed.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add {
          fReviewSpecialDateItem += value;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove {
          fReviewSpecialDateItem -= value;
        }
      }

      /// <summary>
      /// When true, the label, the description, the TimeRow description and any additional field
      /// whose value is a string go through Server.HtmlEncode. DateTime, TimeSpan and other
      /// non-string values are not encoded.
      /// </summary>
      protected bool fHTMLEncodeDataFields = true;
   [Category("Data from DataSource"), 
   DefaultValue(true),
   Description("When using a DataSource, this determines if HtmlEncoding is applied to string type fields like Label and Description."),
   OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,400)]
      public virtual bool HTMLEncodeDataFields
      {
        get
        {
          return fHTMLEncodeDataFields;
        }
        set
        {
          fHTMLEncodeDataFields = value;
        }
      }
    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: HTMLEncodeDataFields. This name still works for SET but not for GET."),
    DefaultValue(true)]
      public bool xHTMLEncodeDataFieldsB
      {
        get
        {
          return true;
        }
        set
        {
          HTMLEncodeDataFields = value;
        }
      }


      /// <summary>
      /// GetDayCellFormatting falls back to this for items that have no formatting of their own and
      /// are not Unselectable. It is sent to the client as SelFmt.
      /// </summary>
      protected string fSelectableDayCellFormatting = "";
  [Category("Day Cell Appearance"), 
  DefaultValue(""),
  Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
  Description("When the calendar's DayCellFormatter or ExpandedDateFormatter uses the Format of Standard, this customizes the formatting of a Day Cell within the calendar for selectable dates. It must contain valid HTML."),
  OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,0),
  Localizable(true)]
    public virtual string SelectableDayCellFormatting
    {
      get
      {
        return fSelectableDayCellFormatting;
      }
      set
      {
        // Trims the value and turns each double quote into a single quote, so class="x" is stored
        // as class='x'. A null value throws here.
        fSelectableDayCellFormatting = value.Trim().Replace("\"", "'");
      }
    }
    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: SelectableDayCellFormatting. This name still works for SET but not for GET."),
    DefaultValue("")]
    public string xSelectableDayCellFormatting
    {
      get
      {
        return "";
      }
      set
      {
        SelectableDayCellFormatting = value;
      }
  }

      /// <summary>
      /// GetCssClass returns this for Selectable or Suggested items that have no CssClass of their
      /// own. The client object receives it as SelCss after PrepCssClassForBrowser.
      /// </summary>
      protected string fSelectableCssClass = "DES_SDSelectable1";
  /// <summary>
  /// The style sheet class name used on the day cell the date is selectable and is in the current month viewed. It overrides the default CssClass on Calendar. The default "DES_SDSelectable1" is in SpecialDates.css. 
  /// </summary>
  [Category("Day Cell Appearance"), 
  Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
  DefaultValue("DES_SDSelectable1"),
  Description("The style sheet class name used on the day cell the date is selectable and is in the current month viewed. It overrides the default CssClass on Calendar. The default \"DES_SDSelectable1\" is in SpecialDates.css."),
  OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed,10)]
    public virtual string SelectableCssClass
    {
      get
      {
        return fSelectableCssClass;
      }
      set
      {
        fSelectableCssClass = value;
      }
    }
    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: SelectableCssClass. This name still works for SET but not for GET."),
    DefaultValue("")]
    public string xSelectableCssClass
    {
      get
      {
        return "";
      }
      set
      {
        SelectableCssClass = value;
      }
    }

      /// <summary>
      /// GetOtherMonthCssClass returns this for non-Unselectable items that have no class of their
      /// own. It is sent to the client as SelOMCss.
      /// </summary>
      protected string fSelectableOtherMonthCssClass = "DES_SDSelectableOM1";
  /// <summary>
  /// The style sheet class name used on the day cell the date is selectable and is not in the current month viewed. It overrides the default CssClass on Calendar. The default "DES_SDSelectableOM1" is in SpecialDates.css. 
  /// </summary>
  [Category("Day Cell Appearance"),
  Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
  DefaultValue("DES_SDSelectableOM1"),
  Description("The style sheet class name used on the day cell the date is selectable and is not in the current month viewed. It overrides the default CssClass on Calendar. The default \"DES_SDSelectableOM1\" is in SpecialDates.css."),
  OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed,20)]
    public virtual string SelectableOtherMonthCssClass
    {
      get
      {
        return fSelectableOtherMonthCssClass;
      }
      set
      {
        fSelectableOtherMonthCssClass = value;
      }
    }
    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: SelectableOtherMonthCssClass. This name still works for SET but not for GET."),
    DefaultValue("")]
    public string xSelectableOtherMonthCssClass
    {
      get
      {
        return "";
      }
      set
      {
        SelectableOtherMonthCssClass = value;
      }
    }

      /// <summary>
      /// Used by GetDayCellFormatting for Unselectable items that have no formatting of their own,
      /// and sent to the client as UnselFmt. The setter trims and swaps quotes like the selectable
      /// version.
      /// </summary>
      protected string fUnselectableDayCellFormatting = "";
      [Category("Day Cell Appearance"),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
      DefaultValue(""), 
      Description("When the calendar's DayCellFormatter or ExpandedDateFormatter uses the Format of Standard, this customizes the formatting of a Day Cell within the calendar for unselectable dates. It must contain valid HTML."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,100),
      Localizable(true)]
    public virtual string UnselectableDayCellFormatting
    {
      get
      {
        return fUnselectableDayCellFormatting;
      }
      set
      {
        fUnselectableDayCellFormatting = value.Trim().Replace("\"", "'");
      }
    }
    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: UnselectableDayCellFormatting. This name still works for SET but not for GET."),
    DefaultValue("")]
    public string xUnselectableDayCellFormatting
    {
      get
      {
        return "";
      }
      set
      {
        UnselectableDayCellFormatting = value;
      }
  }

      /// <summary>
      /// GetCssClass returns this for Unselectable items that have no CssClass of their own. It is
      /// sent to the client as UnselCss.
      /// </summary>
      protected string fUnselectableCssClass = "DES_SDUnselectable1";
  /// <summary>
  /// The style sheet class name used on the day cell the date is unselectable and is in the current month viewed. It overrides the default CssClass on Calendar. The default "DES_SDUnselectable1" is in SpecialDates.css. 
  /// </summary>
  [Category("Day Cell Appearance"), 
  Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
  DefaultValue("DES_SDUnselectable1"), 
  Description("The style sheet class name used on the day cell the date is unselectable and is in the current month viewed. It overrides the default CssClass on Calendar. The default \"DES_SDUnselectable1\" is in SpecialDates.css."),
  OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed,110)]
    public virtual string UnselectableCssClass
    {
      get
      {
        return fUnselectableCssClass;
      }
      set
      {
        fUnselectableCssClass = value;
      }
    }
    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: UnselectableCssClass. This name still works for SET but not for GET."),
    DefaultValue("")]
    public string xUnselectableCssClass
    {
      get
      {
        return "";
      }
      set
      {
        UnselectableCssClass = value;
      }
    }

      /// <summary>
      /// GetOtherMonthCssClass returns this for Unselectable items that have no class of their own.
      /// It is sent to the client as UnselOMCss.
      /// </summary>
      protected string fUnselectableOtherMonthCssClass = "DES_SDUnselectableOM1";
  /// <summary>
  /// The style sheet class name used on the day cell the date is unselectable and is not in the current month viewed. It overrides the default CssClass on Calendar. The default "DES_SDUnselectableOM1" is in SpecialDates.css.
  /// </summary>
  [Category("Day Cell Appearance"),
  Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
  DefaultValue("DES_SDUnselectableOM1"), 
  Description("The style sheet class name used on the day cell the date is unselectable and is not in the current month viewed. It overrides the default CssClass on Calendar. The default \"DES_SDUnselectableOM1\" is in SpecialDates.css."),
  OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed,120)]
    public virtual string UnselectableOtherMonthCssClass
    {
      get
      {
        return fUnselectableOtherMonthCssClass;
      }
      set
      {
        fUnselectableOtherMonthCssClass = value;
      }
    }
    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: UnselectableOtherMonthCssClass. This name still works for SET but not for GET."),
    DefaultValue("")]
    public string xUnselectableOtherMonthCssClass
    {
      get
      {
        return "";
      }
      set
      {
        UnselectableOtherMonthCssClass = value;
      }
  }

    /// <summary>
    /// Decides which state wins overlaps. The setter keeps fUnselectablePrecedenceB in step, and
    /// ProcessFixItem and ResolveDOWConflict read only that flag, so assigning fPrecedence directly
    /// in a subclass leaves them on the old rule.
    /// </summary>
    protected SelectableState fPrecedence = SelectableState.Unselectable;
    /// <summary>
    /// True while Precedence is Unselectable. In that case overlap handling treats the higher
    /// SelectableState value as the winner; otherwise the lower value wins.
    /// </summary>
    internal bool fUnselectablePrecedenceB = true;
    [Category("Behavior"), 
    DefaultValue(SelectableState.Unselectable),
    Description("Determines whether selectable or unselectable dates take precedence when there are overlapping special dates in the list."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,100)]
    public virtual SelectableState Precedence {
      get {
        return fPrecedence;
      }
      set {
        // Suggested is rejected, leaving Unselectable and Selectable as the only precedences that
        // can be set.
        if (value == SelectableState.Suggested) {
          throw new System.ArgumentException("Cannot assign Suggested to Precedence. Please choose between Unselectable and Selectable.");
        }
        fPrecedence = value;
        fUnselectablePrecedenceB = (value == SelectableState.Unselectable);
      }
    }
    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: Precedence. This name still works for SET but not for GET."),
    DefaultValue(SelectableState.Unselectable)]
    public SelectableState xPrecedence
    {
      get {
        return SelectableState.Unselectable;
      }set {
        Precedence = value;
      }
    }

      /// <summary>
      /// Read by FindDate, SequentialSearch and ResolveDOWConflict, and sent to the client as the
      /// integer DOWC.
      /// </summary>
      protected DayOfWeekConflictRule fDayOfWeekConflictRule = DayOfWeekConflictRule.UsePrecedenceProperty;
    [Category("Behavior"), 
    DefaultValue(DayOfWeekConflictRule.UsePrecedenceProperty),
    Description("Determines what happens when both a SpecialDayOfWeek and any other SpecialDate item share the same date. One of the two must be selected based on this rule."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,110)]
    public virtual DayOfWeekConflictRule DayOfWeekConflictRule
    {
      get
      {
        return fDayOfWeekConflictRule;
      }
      set
      {
        fDayOfWeekConflictRule = value;
      }
    }

      /// <summary>
      /// When true, a lookup that finds nothing returns a shared Unselectable item instead of null,
      /// and the client object gets UDAUn set to 1.
      /// </summary>
      protected bool fUnknownDatesAreUnselectable = false;
      [Category("Behavior"), 
      DefaultValue(false),
      Description("When true, if a date is requested and there is nothing corresponding to it in Dates, that date should be unselectable."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,150)]
    public virtual bool UnknownDatesAreUnselectable {
      get
      {
        return fUnknownDatesAreUnselectable;
      }
      set
      {
        fUnknownDatesAreUnselectable = value;
      }
    }
    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: UnknownDatesAreUnselectable. This name still works for SET but not for GET."),
    DefaultValue(false)]
    public bool xUnknownDatesAreUnselectableB
    {
      get {
        return false;
      }set {
        UnknownDatesAreUnselectable = value;
      }
    }

      /// <summary>
      /// Added to DateTime.Today.Year in TranslateHoliday. With the defaults of -5 and a count of
      /// 10, annual dates cover the five years before the current one, the current year and the
      /// four years after it.
      /// </summary>
      protected short fAnnualDateFirstYearOffset = -5;
  [Category("Behavior"),
  DefaultValue(typeof(short), "-5"),
  Description("Defines the first year that can show dates of SpecialAnnualDate objects. This value is an offset from DateTime.Today.Year. It can be negative. 0 is this year. -1 is last year."),
  OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,200)]
      public virtual short AnnualDateFirstYearOffset
    {
      get
      {
        return fAnnualDateFirstYearOffset;
      }
      set
      {
        fAnnualDateFirstYearOffset = value;
      }
    }
    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: AnnualDateFirstYearOffset. This name still works for SET but not for GET."),
    DefaultValue(typeof(short), "-5")]
    public short xAnnualDateFirstYearOffset
    {
      get
      {
        return -5;
      }set {
        AnnualDateFirstYearOffset = value;
      }
    }

      /// <summary>
      /// Number of consecutive years expanded for each annual date, so each SpecialAnnualDate
      /// yields at most this many single dates. Zero or negative values throw.
      /// </summary>
      protected short fAnnualDateYearCount = 10;
  [Category("Behavior"), 
  DefaultValue(typeof(short), "10"),
  Description("The number of sequential years that show dates of SpecialAnnualDate objects. The first year is defined in AnnualDateFirstYearOffset."),
  OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,210)]
      public virtual short AnnualDateYearCount
    {
      get
      {
        return fAnnualDateYearCount;
      }
      set
      {
        if (value > 0)
        {
          fAnnualDateYearCount = value;
        }
        else
          throw new System.ArgumentException("AnnualDateYearCount must be greater than zero. ");
      }
    }
    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: AnnualDateYearCount. This name still works for SET but not for GET."),
    DefaultValue(typeof(short), "10")]
    public short xAnnualDateYearCount
    {
      get
      {
        return 10;
      }set {
        AnnualDateYearCount = value;
      }
    }
      
      #endregion
      #region Caching
      /// <summary>
      /// None turns off both ApplyCache and SaveCacheItem. Global uses Page.Cache, and any other
      /// value uses Session.
      /// </summary>
      protected CacheLocation fEnableCache = CacheLocation.None;
      [Category("Caching"), 
      DefaultValue(CacheLocation.None),
      Description("Determines if caching is used and its location when on."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended,0)]
    public virtual CacheLocation EnableCache {
      get
      {
        return fEnableCache;
      }
      set
      {
        fEnableCache = value;
      }
    }
    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: EnableCache. This name still works for SET but not for GET."),
    DefaultValue(CacheLocation.None)]
    public CacheLocation xEnableCache
    {
      get
      {
        return CacheLocation.None;
      }set {
        EnableCache = value;
      }
    }

      /// <summary>
      /// Leads every ID that MakeCacheID builds, so controls showing different data for the same
      /// span of dates need different names. The value is trimmed on set, and null throws.
      /// </summary>
      protected string fCacheCategoryName = "";
      [Category("Caching"), 
      DefaultValue(""),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description("Defines a category for this cache. Categories let you have multiple caches, where calendars show different data. For example, different user roles."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,50)]
    public virtual string CacheCategoryName
    {
      get
      {
        return fCacheCategoryName;
      }
      set
      {
        fCacheCategoryName = value.Trim();
      }
    }
    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: CacheCategoryName. This name still works for SET but not for GET."),
    DefaultValue("")]
    public string xCacheCategoryName
    {
      get
      {
        return "";
      }
      set
      {
        CacheCategoryName = value;
      }
    }

      /// <summary>
      /// Sets both the fExpiration stamp checked in ApplyCache and the absolute or sliding
      /// expiration given to Page.Cache.
      /// </summary>
      protected int fCacheExpirationSeconds = 60;
      [Category("Caching"), DefaultValue(60),
      Description("Entries cached in the cache expire after this many seconds."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,100)]
      public virtual int CacheExpirationSeconds
      {
        get
        {
          return fCacheExpirationSeconds;
        }
        set
        {
          if (value < 1) 
            throw new System.ArgumentException("CacheExpirationSeconds requires a value of 1 or higher.");
          fCacheExpirationSeconds = value;
        }
      }
      [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: CacheExpirationSeconds. This name still works for SET but not for GET."),
      DefaultValue(60)]
      public int xCacheExpirationSeconds
      {
        get
        {
          return 60;
        }set {
          CacheExpirationSeconds = value;
        }
      }

      /// <summary>
      /// With Page.Cache this becomes a sliding expiration in Insert. In both locations ApplyCache
      /// also moves fExpiration forward on each hit.
      /// </summary>
      protected bool fCacheSlidingExpiration = false;
      [Category("Caching"), 
      DefaultValue(false),
      Description("Determines if the expiration time (CacheExpirationSeconds) resets each time the item is retrieved from the cache."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,120)]
      public virtual bool CacheSlidingExpiration
      {
        get
        {
          return fCacheSlidingExpiration;
        }
        set
        {
          fCacheSlidingExpiration = value;
        }
      }
      [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: CacheSlidingExpiration. This name still works for SET but not for GET."),
      DefaultValue(false)]
      public bool xCacheSlidingExpirationB
      {
        get
        {
          return false;
        }set {
          CacheSlidingExpiration = value;
        }
      }

      /// <summary>
      /// Passed only to Page.Cache.Insert and ignored when the item is stored in Session.
      /// </summary>
      protected System.Web.Caching.CacheItemPriority fGlobalCachePriority = System.Web.Caching.CacheItemPriority.Normal;
      [Category("Caching"), 
      DefaultValue(System.Web.Caching.CacheItemPriority.Normal),
      Description("When using the Global cache, this is the priority to preserve the data when the cache needs more memory."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,130)]
    public virtual System.Web.Caching.CacheItemPriority GlobalCachePriority
    {
      get
      {
        return fGlobalCachePriority;
      }
      set
      {
        fGlobalCachePriority = value;
      }
    }
    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: GlobalCachePriority. This name still works for SET but not for GET."),
    DefaultValue(System.Web.Caching.CacheItemPriority.Normal)]
    public System.Web.Caching.CacheItemPriority xGlobalCachePriority
    {
      get
      {
        return System.Web.Caching.CacheItemPriority.Normal;
      }set {
        GlobalCachePriority = value;
      }
    }
      #endregion
      #region AJAX Support
      protected bool fInAJAXUpdate = false;
      [Category("Behavior"), 
      DefaultValue(false),
      Description("When true, the control will be part of a block of HTML that is being updated by an AJAX callback."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended,15)]
    public virtual bool InAJAXUpdate {
      get {
        return fInAJAXUpdate;
      }
      set {
        fInAJAXUpdate = value;
      }
    }
      public void SetChildrenInAJAXUpdate()
      {
      }
      public virtual void GetConnectedControls(UniqueControls pControls)
      {
      }
      private InAJAXUpdateModified fInAJAXUpdateModified;
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
      public InAJAXUpdateModified InAJAXUpdateModified {
        get {
          return fInAJAXUpdateModified;
        }
        set {
          fInAJAXUpdateModified = value;
        }
      }
      #endregion

      #region AJAX Overrides
      [EditorBrowsable(EditorBrowsableState.Never), Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override bool Visible {
      get {
        return base.Visible;
      }set {
        base.Visible = value;
      }
    }
    /// <summary>
    /// View state is always reported as off and assignments are ignored. Every property this
    /// control needs therefore has to be set again on each request.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override bool EnableViewState {
      get {
        return false;
      }set {
      }
    }
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    Obsolete("Replaced by the GarlaNia.DES.Globals.Page.Browser property. This name still works.")]
    public TrueBrowser xTrueBrowser {
      get {
        return Globals.Page.Browser;
      }
    }
      #endregion
    #endregion
      #region Nested type: CacheItem
      ///<summary>
      /// Used to store data in the session or global cache
      ///</summary>
        public class CacheItem {
        /// <summary>
        /// Holds references to the finalized collections, the token map and the script, not copies
        /// of them. SaveCacheItem fills it and ApplyCache assigns the same objects back to the
        /// control, so every request that hits the entry shares them.
        /// </summary>
        public string fScript = "";
        protected string fCacheID;
        public string CacheID { get { return fCacheID; } set {fCacheID = value.Trim();}}

        internal FinalizedTimeRowsCollection fFinalizedTimeRows;
        public SpecialDatesCollection fCleanedUpDates;
        public SpecialDatesCollection[] fCleanedUpDaysOfWeekA;
        public System.Collections.Hashtable fTimeRowTokenMap;
        /// <summary>
        /// The entry's own expiry stamp, checked by ApplyCache apart from any expiry that
        /// Page.Cache or Session applies.
        /// </summary>
        public System.DateTime fExpiration;
      }

      #endregion

  #region Exposed methods
      /// <summary>
      /// Dates exists from construction with this control as its owner, so markup parsing and the
      /// Add methods can use it at once.
      /// </summary>
      public SpecialDates() {
      fDates = new SpecialDatesCollection(this);
          
    }
    /// <summary>
    /// Strips the time of day before searching, so any time on the same day finds the same
    /// SpecialSingleDate. When none exists, a new one with default settings is appended to Dates.
    /// </summary>
    public virtual SpecialSingleDate GetDate(DateTime pDate)
    {
      pDate = pDate.Date;
      SpecialSingleDate sd = fDates.FindSpecialSingleDate(pDate);
      if (sd == null)
      {
        sd = new SpecialSingleDate(pDate);
        fDates.Add(sd);
      }
      return sd;
    }
    /// <summary>
    /// Finds only a range with exactly the same start and end days. A range that overlaps but
    /// differs is not returned, and a new range is appended instead.
    /// </summary>
    public virtual SpecialDateRange GetDateRange(DateTime pStartDate, DateTime pEndDate)
    {
      pStartDate = pStartDate.Date;
      pEndDate = pEndDate.Date;
      SpecialDateRange sd = fDates.FindSpecialDateRange(pStartDate, pEndDate);
      if (sd == null)
      {
        sd = new SpecialDateRange(pStartDate, pEndDate);
        fDates.Add(sd);
      }
      return sd;

    }
        /// <summary>
        /// The date is looked up by its day alone, but the full DateTime, time included, goes to
        /// AddTimeRow. Calling this for 09:00 and for 14:00 on one day therefore gives one date
        /// with two rows.
        /// </summary>
        public virtual SpecialSingleDate AddDateTime(DateTime pDateTime, string pTimeDataToken1, object pTimeDataValue1, string pTimeDataToken2, object pTimeDataValue2, string pTimeDataToken3, object pTimeDataValue3) {
          SpecialSingleDate sd = GetDate(pDateTime);
          sd.AddTimeRow(pDateTime, pTimeDataToken1, pTimeDataValue1, pTimeDataToken2, pTimeDataValue2, pTimeDataToken3, pTimeDataValue3);
          return sd;
    }
        /// <summary>
        /// Unused token slots are passed as an empty name with a null value.
        /// </summary>
        public virtual SpecialSingleDate AddDateTime(DateTime pDateTime, string pTimeDataToken1, object pTimeDataValue1, string pTimeDataToken2, object pTimeDataValue2)
    {
      return this.AddDateTime(pDateTime, pTimeDataToken1, pTimeDataValue1, pTimeDataToken2, pTimeDataValue2, "", null);
    }
    public virtual SpecialSingleDate AddDateTime(DateTime pDateTime, string pTimeDataToken1, object pTimeDataValue1)
    {
                return this.AddDateTime(pDateTime, pTimeDataToken1, pTimeDataValue1, "", null, "", null);
    }
        /// <summary>
        /// For a date that already exists, Discard returns the existing item untouched and
        /// Exception throws. Allow, or any other value, falls through and overwrites state, label,
        /// CSS classes and formatting with the new arguments, while MergeDescriptions combines the
        /// description.
        /// </summary>
        public virtual SpecialSingleDate AddDate(DateTime pDate, SelectableState pSelectable, string pLabel, string pDescription, string pCssClass, string pOtherMonthCssClass, string pDayCellFormatting, AutoSortDuplicatesMode pDuplicatesMode) {
      pDate = pDate.Date;
      SpecialSingleDate sd = fDates.FindSpecialSingleDate(pDate);
      if (sd == null)
      {
        sd = new SpecialSingleDate(pDate);
        fDates.Add(sd);
      }
      else
      {
        switch (pDuplicatesMode) {
                    case AutoSortDuplicatesMode.Allow:
          break;
        case AutoSortDuplicatesMode.Discard:
          return sd;
        case AutoSortDuplicatesMode.Exception:
          throw new Exception("A SpecialSingleDate object already exists for " + pDate.ToShortDateString() + " in [" + this.UniqueID + "].Dates.");
        default:
          break;
        }
      }
      sd.Selectable = pSelectable;
      sd.Label = pLabel;
      sd.CssClass = pCssClass;
      sd.OtherMonthCssClass = pOtherMonthCssClass;
      sd.DayCellFormatting = pDayCellFormatting;
      sd.MergeDescriptions(pDescription);
      return sd;
    }
        public virtual SpecialSingleDate AddDate(DateTime pDate, SelectableState pSelectable, string pLabel, string pDescription, AutoSortDuplicatesMode pDuplicatesMode) {
      return this.AddDate(pDate, pSelectable, pLabel, pDescription, "", "", "", pDuplicatesMode);
    }
    public virtual SpecialSingleDate AddDate(DateTime pDate, SelectableState pSelectable, AutoSortDuplicatesMode pDuplicatesMode) {
      return this.AddDate(pDate, pSelectable, "", "", "", "", "", pDuplicatesMode);
    }
    /// <summary>
    /// Without a state argument the date is created as Unselectable.
    /// </summary>
    public virtual SpecialSingleDate AddDate(DateTime pDate, AutoSortDuplicatesMode pDuplicatesMode) {
        return this.AddDate(pDate, SelectableState.Unselectable, "", "", "", "", "", pDuplicatesMode);
    }
    /// <summary>
    /// Finds only a range with the same start and end days. Duplicates follow the same mode rules
    /// as AddDate, and a new item is appended when there is no exact match.
    /// </summary>
    public virtual SpecialDateRange AddDateRange(DateTime pStartDate, DateTime pEndDate, SelectableState pSelectable, string pLabel, string pDescription, string pCssClass, string pOtherMonthCssClass, string pDayCellFormatting, AutoSortDuplicatesMode pDuplicatesMode) {
      pStartDate = pStartDate.Date;
      pEndDate = pEndDate.Date;
      SpecialDateRange sd = fDates.FindSpecialDateRange(pStartDate, pEndDate);
      if (sd == null)
      {
        sd = new SpecialDateRange(pStartDate, pEndDate);
        fDates.Add(sd);
      }
      else
      {
        switch (pDuplicatesMode) {
                    case AutoSortDuplicatesMode.Allow:
          break;
        case AutoSortDuplicatesMode.Discard:
          return sd;
        case AutoSortDuplicatesMode.Exception:
          throw new Exception("A SpecialDateRange object already exists for " + pStartDate.ToShortDateString() + " - " + pEndDate.ToShortDateString() + " in [" + this.UniqueID + "].Dates.");
        default:
          break;
        }
      }
      sd.Selectable = pSelectable;
      sd.Label = pLabel;
      sd.CssClass = pCssClass;
      sd.OtherMonthCssClass = pOtherMonthCssClass;
      sd.DayCellFormatting = pDayCellFormatting;
      sd.MergeDescriptions(pDescription);
      return sd;
    }
        public virtual SpecialDateRange AddDateRange(DateTime pStartDate, DateTime pEndDate, SelectableState pSelectable, string pLabel, string pDescription, AutoSortDuplicatesMode pDuplicatesMode) {
      return this.AddDateRange(pStartDate, pEndDate, pSelectable, pLabel, pDescription, "", "", "", pDuplicatesMode);
    }
    public virtual SpecialDateRange AddDateRange(DateTime pStartDate, DateTime pEndDate, SelectableState pSelectable, AutoSortDuplicatesMode pDuplicatesMode)
    {
      return this.AddDateRange(pStartDate, pEndDate, pSelectable, "", "", "", "", "", pDuplicatesMode);
    }
    public virtual SpecialDateRange AddDateRange(DateTime pStartDate, DateTime pEndDate, AutoSortDuplicatesMode pDuplicatesMode)
    {
      return this.AddDateRange(pStartDate, pEndDate, SelectableState.Unselectable, "", "", "", "", "", pDuplicatesMode);
    }
   
    /// <summary>
    /// Weekday items are appended with no duplicate check. Overlapping weekday items are resolved
    /// later, in their own list, by CleanUpDates.
    /// </summary>
    public virtual SpecialDayOfWeek AddDayOfWeek(DayOfWeek pDayOfWeek, DateTime pStartDate, DateTime pEndDate, SelectableState pSelectable, string pLabel, string pDescription, string pCssClass, string pOtherMonthCssClass, string pDayCellFormatting)
    {
      SpecialDayOfWeek dow = new SpecialDayOfWeek(pDayOfWeek, pStartDate, pEndDate, pSelectable, pLabel, pDescription, pCssClass, pOtherMonthCssClass, pDayCellFormatting);
      fDates.Add(dow);
      return dow;
    }
    public virtual SpecialDayOfWeek AddDayOfWeek(DayOfWeek pDayOfWeek, SelectableState pSelectable, string pLabel, string pDescription, string pCssClass, string pOtherMonthCssClass, string pDayCellFormatting)
    {
            SpecialDayOfWeek dow = new SpecialDayOfWeek(pDayOfWeek, pSelectable, pLabel, pDescription, pCssClass, pOtherMonthCssClass, pDayCellFormatting);
      fDates.Add(dow);
      return dow;

    }
    public virtual SpecialDayOfWeek AddDayOfWeek(DayOfWeek pDayOfWeek, DateTime pStartDate, DateTime pEndDate, SelectableState pSelectable, string pLabel)
    {
      SpecialDayOfWeek dow = new SpecialDayOfWeek(pDayOfWeek, pStartDate, pEndDate, pSelectable, pLabel);
      fDates.Add(dow);
      return dow;
    }

    public virtual SpecialDayOfWeek AddDayOfWeek(DayOfWeek pDayOfWeek, SelectableState pSelectable, string pLabel)
    {
      SpecialDayOfWeek dow = new SpecialDayOfWeek(pDayOfWeek, pSelectable, pLabel);
      fDates.Add(dow);
      return dow;

    }
        public virtual SpecialDayOfWeek AddDayOfWeek(DayOfWeek pDayOfWeek, DateTime pStartDate, DateTime pEndDate, SelectableState pSelectable) {
            SpecialDayOfWeek dow = new SpecialDayOfWeek(pDayOfWeek, pStartDate, pEndDate, pSelectable);
            fDates.Add(dow);
            return dow;
        }

    public virtual SpecialDayOfWeek AddDayOfWeek(DayOfWeek pDayOfWeek, SelectableState pSelectable)
    {
      SpecialDayOfWeek dow = new SpecialDayOfWeek(pDayOfWeek, pSelectable);
      fDates.Add(dow);
      return dow;

    }
    /// <summary>
    /// Week-based annual date: TranslateHoliday counts pWeekOffset weeks of pDayOfWeek from the
    /// start of the month when it is positive and from the end otherwise. Year limits of zero or
    /// less are not assigned, so the SpecialAnnualDate's own limits stay in place.
    /// </summary>
    public virtual SpecialAnnualDate AddAnnualDate(short pMonth, short pWeekOffset, DayOfWeek pDayOfWeek, short pMinYear, short pMaxYear, SelectableState pSelectable, string pLabel, string pDescription, string pCssClass, string pOtherMonthCssClass, string pDayCellFormatting)
    {
      SpecialAnnualDate sad = new SpecialAnnualDate(pMonth, pWeekOffset, pDayOfWeek, pSelectable, pLabel, pDescription, pCssClass, pOtherMonthCssClass, pDayCellFormatting);
      if (pMinYear > 0) { sad.MinYear = pMinYear; }
      if (pMaxYear > 0) { sad.MaxYear = pMaxYear; }
      fDates.Add(sad);
      return sad;

    }
    public virtual SpecialAnnualDate AddAnnualDate(short pMonth, short pWeekOffset, DayOfWeek pDayOfWeek, short pMinYear, short pMaxYear, SelectableState pSelectable, string pLabel, string pDescription)
    {
      return this.AddAnnualDate(pMonth, pWeekOffset, pDayOfWeek, pMinYear, pMaxYear, pSelectable, pLabel, pDescription, "", "", "");

    }
    public virtual SpecialAnnualDate AddAnnualDate(short pMonth, short pWeekOffset, DayOfWeek pDayOfWeek, short pMinYear, short pMaxYear, SelectableState pSelectable, string pLabel)
    {
      return this.AddAnnualDate(pMonth, pWeekOffset, pDayOfWeek, pMinYear, pMaxYear, pSelectable, pLabel, "", "", "", "");

    }
    public virtual SpecialAnnualDate AddAnnualDate(short pMonth, short pWeekOffset, DayOfWeek pDayOfWeek, short pMinYear, short pMaxYear, SelectableState pSelectable)
    {
      return this.AddAnnualDate(pMonth, pWeekOffset, pDayOfWeek, pMinYear, pMaxYear, pSelectable, "", "", "", "", "");
    }



    /// <summary>
    /// Day-based annual date: pDayOffset is read as the day of the month when TranslateHoliday sees
    /// the item in Day mode. Years in which that day does not exist yield no date.
    /// </summary>
    public virtual SpecialAnnualDate AddAnnualDate(short pMonth, short pDayOffset, short pMinYear, short pMaxYear, SelectableState pSelectable, string pLabel, string pDescription, string pCssClass, string pOtherMonthCssClass, string pDayCellFormatting)
    {
      SpecialAnnualDate sad = new SpecialAnnualDate(pMonth, pDayOffset, pSelectable, pLabel, pDescription, pCssClass, pOtherMonthCssClass, pDayCellFormatting);
      if (pMinYear > 0) { sad.MinYear = pMinYear; }
      if (pMaxYear > 0) { sad.MaxYear = pMaxYear; }
      fDates.Add(sad);
      return sad;

    }
    public virtual SpecialAnnualDate AddAnnualDate(short pMonth, short pDayOffset, short pMinYear, short pMaxYear, SelectableState pSelectable, string pLabel, string pDescription)
    {
      return this.AddAnnualDate(pMonth, pDayOffset, pMinYear, pMaxYear, pSelectable, pLabel, pDescription, "", "", "");

    }
    public virtual SpecialAnnualDate AddAnnualDate(short pMonth, short pDayOffset, short pMinYear, short pMaxYear, SelectableState pSelectable, string pLabel)
    {
      return this.AddAnnualDate(pMonth, pDayOffset, pMinYear, pMaxYear, pSelectable, pLabel, "", "", "", "");

    }
    public virtual SpecialAnnualDate AddAnnualDate(short pMonth, short pDayOffset, short pMinYear, short pMaxYear, SelectableState pSelectable)
    {
      return this.AddAnnualDate(pMonth, pDayOffset, pMinYear, pMaxYear, pSelectable, "", "", "", "", "");
    }

      #region ASP.NET Server control Overrides
        /// <summary>
        /// Routes each parsed child object by its type into Dates, TimeRowTokens or
        /// AdditionalTimeRowDataFields. Any other parsed object, such as literal text between tags,
        /// is dropped.
        /// </summary>
        protected override void AddParsedSubObject(object pObj) {
          if (pObj is BaseSpecialDate)
          {
            this.fDates.Add(pObj);
          }
          else if (pObj is TokenDefinition) {
            this.TimeRowTokens.Add(pObj);
          }
          else if (pObj is DataFieldWithToken) {
            this.AdditionalTimeRowDataFields.Add(pObj);
          }
      }
      /// <summary>
      /// Keeps the page wrapper for this request. OnUnload clears it, and OnPreRender fetches it
      /// again if it is missing.
      /// </summary>
      protected override void OnInit(EventArgs e) {
        fDESPage = Globals.Page;
        base.OnInit(e);
      }
      protected override void OnUnload(EventArgs e) {
        base.OnUnload(e);
        fDESPage = null;
      }
        /// <summary>
        /// Registers the client script files and enrolls this control with the page through
        /// AddSpecialDateControl, but only when the browser and the page both allow JavaScript.
        /// </summary>
        protected override void OnPreRender(EventArgs pE) {
          if (fDESPage == null) { this.fDESPage = Globals.Page; }

          base.OnPreRender(pE);

          if (SupportsClientSideScripts()) {
            this.fDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.SpecialDates);
            this.fDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.DateTimeCommon);
            this.fDESPage.AddSpecialDateControl(this);
        }
      }
      #endregion
  #endregion
      #region Protected/Friend code

      /// <summary>
      /// Set in OnInit and cleared in OnUnload. The methods that emit script or CSS read it, so
      /// they fail with a null reference when it is not set.
      /// </summary>
      protected DESPage fDESPage;
      /// <summary>
      /// Cursor state for SequentialSearch: the index and item last reached in fCleanedUpDates,
      /// plus one index and one item for each weekday collection. InitSequentialSearch resets all
      /// of them to -1 and null.
      /// </summary>
      private int fLastSearchPos = -1;
      private BaseSpecialDate fLastSearchBSD;
      private int[] fLastSearchPosDOWA = new int[7];
      private BaseSpecialDate[] fLastSearchBSDDOWA = new BaseSpecialDate[7];
      /// <summary>
      /// One Unselectable item shared by every lookup that finds nothing while
      /// UnknownDatesAreUnselectable is true. It keeps the date of the first such lookup.
      /// </summary>
      private SpecialSingleDate fUnselectableDate;
      /// <summary>
      /// Set by AddToCache. SaveCacheItem stores nothing while it is empty.
      /// </summary>
      protected string fCurrentCacheID = "";
      /// <summary>
      /// Set by ApplyCache on a hit. While it is non-null, FinalizeData builds nothing and
      /// GetSpecialDatesScript may reuse the cached script.
      /// </summary>
      protected CacheItem fCurrentCacheItem = null;
      protected string fCurrentScript = "";
      /// <summary>
      /// Time rows grouped by day and split into sorted selectable and unselectable sets, built by
      /// FinalizeTimeRows or taken from a cache item.
      /// </summary>
      internal FinalizedTimeRowsCollection fFinalizedTimeRows;

      /// <summary>
      /// Finalizes the data, builds the client object and then either hands it to the AJAX callback
      /// or adds it to the DES_SDOs array with one DES_SDInitAll startup call. SaveCacheItem runs
      /// last so that the stored item includes the script just built.
      /// </summary>
      protected internal virtual void SetupSpecialDateObjectScript(AJAXManager pAJAXManager) {
      this.FinalizeData();
      string scriptV = GetSpecialDatesScript();
	  // In a callback that updates this control, the object goes into the callback response
	  // instead of being registered on the page.
	  if (pAJAXManager.InCallback && pAJAXManager.ControlInAJAXUpdate(this))
      {
          ScriptBuilder scr = new ScriptBuilder();
          scr.Append(scriptV);
          pAJAXManager.AddScriptToCallback(this, scr, ScriptFunction.DES_SpecialDates, AJAXManager.cSpecialDates);
	  }
	  else
	  {
	    Page.ClientScript.RegisterArrayDeclaration("DES_SDOs", scriptV);
          // The startup call is registered only once, however many controls add entries to the
          // array.
          if (!fDESPage.ClientScripts.IsStartupScriptRegistered("DES_SDInitAll")) {
            fDESPage.ClientScripts.RegisterStartupScript("DES_SDInitAll", "DES_SDInitAll();", true, -1);
          }
	  }
        SaveCacheItem();
    }

      /// <summary>
      /// Requires both the browser's JavaScript 1.2 support and the page's JavaScript switch, and
      /// needs fDESPage to be set.
      /// </summary>
      protected virtual bool SupportsClientSideScripts() {
      return fDESPage.Browser.SupportsJavaScript1_2 && fDESPage.JavaScriptEnabled;

    }

      /// <summary>
      /// Turns each non-string item of the resolved DataSource into a date or range with an
      /// optional TimeRow, then raises the item event once for all of them. Items are appended, so
      /// entries from markup and code remain.
      /// </summary>
      public virtual void AppendDataSourceToDates()
    {
      if (this.DataDateField.Length == 0)
        throw new Exception("DataDateField must be assigned when using the DataSource.");

      AutoSortDuplicatesMode dsDuplicateMode;
      if (fDataDiscardDuplicates)
        dsDuplicateMode = AutoSortDuplicatesMode.Discard;
      else
        dsDuplicateMode = AutoSortDuplicatesMode.Allow;

      // Globals.GetResolvedDataSource picks the enumerable for DataSource and DataMember. A null
      // result leaves Dates unchanged and raises no event.
      System.Collections.IEnumerable validNames = Globals.GetResolvedDataSource(DataSource, DataMember);
      if (validNames != null)
      {
        // The page culture is passed to each Globals.NormalizeDate and NormalizeTime call below.
        System.Globalization.CultureInfo ci = this.fDESPage.CultureInfo;
        // Evaluated once, so a handler attached during the loop does not cause rows to be linked.
        bool hasReview = (this.fReviewSpecialDateItem != null);
        foreach (object Item in validNames)
        {
          // String items are skipped, so a source that is a string or a list of strings adds
          // nothing.
          if (Item is string)
          {
            continue;
          }

          DateTime startDate = DateTime.MinValue, endDate = DateTime.MinValue;
          string label = "";
          // TimeSpan.MinValue marks a time value that was not supplied. EndTime and Duration are
          // copied onto the row below only when they differ from it.
          TimeSpan timeOfDay = System.TimeSpan.MinValue, endTime = System.TimeSpan.MinValue, duration = System.TimeSpan.MinValue;
          string rowDescription = ""; string description = "";
          // Set by any usable time, end time or duration, or by a non-empty row description. When
          // it stays false, a row appears only if an additional field supplies a value.
          bool addTimeRow = false;
          object val = GetColumnFromDataSource(Item, this.DataDateField);
          startDate = Globals.NormalizeDate(val, ci);
          if (DataEndDateField.Length > 0) {
            val = GetColumnFromDataSource(Item, this.DataEndDateField);
            endDate = Globals.NormalizeDate(val, ci);
          }
          else
            endDate = startDate;
          if (this.DataLabelField.Length > 0)
          {
            val = GetColumnFromDataSource(Item, this.DataLabelField);
            if (val != null && val != System.DBNull.Value)
            {
              label = val.ToString();
            }
          }
          if (this.DataDescriptionField.Length > 0)
          {
            val = GetColumnFromDataSource(Item, this.DataDescriptionField);
            if (val != null && val != System.DBNull.Value)
            {
              description = val.ToString();
            }
          }
          if (this.DataTimeField.Length > 0)
          {
            val = GetColumnFromDataSource(Item, this.DataTimeField);
            if (val != null && val != System.DBNull.Value)
            {
              TimeSpan toTimeSpan = Globals.NormalizeTime(val, ci);
              if (toTimeSpan != System.TimeSpan.MinValue)
              {
                timeOfDay = toTimeSpan;
                addTimeRow = true;
              }
            }
          }
          if (this.DataEndTimeField.Length > 0)
          {
            val = GetColumnFromDataSource(Item, this.DataEndTimeField);
            if (val != null && val != System.DBNull.Value)
            {
              TimeSpan toTimeSpan = Globals.NormalizeTime(val, ci);
              if (toTimeSpan != System.TimeSpan.MinValue)
              {
                endTime = toTimeSpan;
                addTimeRow = true;
              }
            }
          }
          if (this.DataDurationField.Length > 0)
          {
            val = GetColumnFromDataSource(Item, this.DataDurationField);
            if (val != null && val != System.DBNull.Value)
            {
              // Only int and Int16 are read as a count of units, so a long or a decimal goes
              // through NormalizeTime instead. For example, 45 with a multiplier of 60 gives
              // TimeSpan.FromSeconds(2700), which is 45 minutes.
              if (val is int || val is Int16)
              {
                int v = Convert.ToInt32(val);
                duration = System.TimeSpan.FromSeconds(v * this.fDataDurationFieldMultiplier);
                addTimeRow = true;
              }
              else
              {
                TimeSpan toTimeSpan = Globals.NormalizeTime(val, ci);
                if (toTimeSpan != System.TimeSpan.MinValue)
                {
                  duration = toTimeSpan;
                  addTimeRow = true;
                }
              }
            }
          }
          if (this.DataTimeRowDescriptionField.Length > 0)
          {
            val = GetColumnFromDataSource(Item, this.DataTimeRowDescriptionField);
            if (val != null && val != System.DBNull.Value)
            {
              rowDescription = val.ToString();
              if (rowDescription.Length > 0)
              {
                addTimeRow = true;
              }
            }
          }

          // Encoding happens after the values are read and before the item is created, so the
          // stored Label and Description hold encoded text.
          if (this.HTMLEncodeDataFields)
          {
            label = this.Page.Server.HtmlEncode(label);
            description = this.Page.Server.HtmlEncode(description);
            rowDescription = this.Page.Server.HtmlEncode(rowDescription);
          }
          BaseSpecialDate bsd = null;
          // A row whose start and end fall on the same day becomes a single date; any other row
          // goes to AddDateRange.
          if (startDate == endDate)
          {
              bsd = this.AddDate(startDate, this.fDataSelectableState, label, description, "", "", "", dsDuplicateMode);
          }
          else
          {
            bsd = this.AddDateRange(startDate, endDate, this.fDataSelectableState, label, description, "", "", "", dsDuplicateMode);
          }
          // Only the first source row linked to an item is kept. A later duplicate row that lands
          // on the same item does not replace it.
          if (hasReview && bsd.DataSourceRow == null)
          {
            bsd.DataSourceRow = Item;
          }


          TimeRow tr = null;
          if (addTimeRow)
          {
            // The row starts at timeOfDay, which stays TimeSpan.MinValue when the row gave only an
            // end time, a duration or a description.
            tr = bsd.AddTimeRow(timeOfDay, TimeRow.TimeDescTokenName, rowDescription);
            if (endTime != System.TimeSpan.MinValue)
              tr.EndTime = endTime;
            if (duration != System.TimeSpan.MinValue)
              tr.Duration = duration;
          }
          if (this.fAdditionalTimeRowDataFields != null)
            {
              foreach (DataFieldWithToken df in this.fAdditionalTimeRowDataFields)
              {
                if (df.DataField.Length == 0) { continue; }

                object tokenValue = null;
                val = GetColumnFromDataSource(Item, df.DataField);
                if (val != null && val != System.DBNull.Value)
                {
                  // TimeSpan and DateTime values are normalized and kept typed so that
                  // TokenDefinition formatting applies later. A TimeSpan that normalizes to
                  // MinValue counts as absent.
                  if (val is System.TimeSpan)
                  {
                    TimeSpan toTimeSpan = Globals.NormalizeTime(val, ci);
                    if (toTimeSpan != System.TimeSpan.MinValue)
                    {
                      tokenValue = toTimeSpan;
                    }
                  }
                  else if (val is System.DateTime)
                  {
                    tokenValue = Globals.NormalizeDate(val, ci);
                  }
                  else
                  {
                    tokenValue = val;
                    if (this.HTMLEncodeDataFields && tokenValue is string)
                    {
                      tokenValue = this.Page.Server.HtmlEncode((string)tokenValue);
                    }
                  }
                  // A TimeRow is created on demand when the row had no time data, so an item can
                  // gain rows that carry only additional-field tokens.
                  if (tokenValue != null) {
                    if (tr == null)
                    {
                      tr = new TimeRow();
                      bsd.Rows.Add(tr);
                      if (hasReview && tr.DataSourceRow == null)
                      {
                        tr.DataSourceRow = Item;
                      }
                    }
                    // Falls back to the DataField name, the same rule CreateTokenMap uses, so the
                    // token is always in the map.
                    string tokenName = df.TokenName.Length > 0 ? df.TokenName : df.DataField;
                    tr.SetValue(tokenName, tokenValue);
                  }
                }
              }
            }

        }
        // Raised once after all items have been added, not once per row.
        OnReviewSpecialDateItem();
      }
    }
      /// <summary>
      /// Any failure from DataBinder.GetPropertyValue is rethrown with the field name attached and
      /// the original exception kept as the inner exception.
      /// </summary>
      private object GetColumnFromDataSource(object pItem, string pDataFieldName)
      {
        try
        {
          return DataBinder.GetPropertyValue(pItem, pDataFieldName);
        }
        catch (System.Exception e)
        {
          throw new System.Exception("Could not find the datafield named [" + pDataFieldName + "] in the DataSource assigned to the SpecialDates control. Check the spelling and make sure your query has added that column.", e);
        }

      }
    /// <summary>
    /// Reuses one event-args object and changes its item before each call, so a handler that keeps
    /// the args object sees it change. Only items linked to a source row are passed, and links
    /// exist only when a handler was attached before AppendDataSourceToDates ran.
    /// </summary>
    public virtual void OnReviewSpecialDateItem()
    {
      if (this.fReviewSpecialDateItem != null)
      {
           ReviewSpecialDatesEventArgs e = new ReviewSpecialDatesEventArgs();
           foreach (BaseSpecialDate sd in fDates) {
              e.fItem = sd;
              // only pay attention to BSD objects from the DataSource. Don't include those created individually at load time
              if (sd.DataSourceRow != null) {
          fReviewSpecialDateItem(this, e);
              }
        }
      }
    }
      /// <summary>
      /// Returns just the Special Dates in Script format.
      /// During processing of this, the script is cached.
      /// </summary>
      /// <returns>Javascript expression with array of objects</returns>
      public virtual string GetSpecialDatesScript() {
      // A stored script is reused only after ApplyCache found a cache item. Otherwise the object
      // is built again on every call.
      if (fCurrentCacheItem != null && fCurrentScript.Length > 0) {
        return fCurrentScript;
      }

      ScriptBuilder scriptObj = new ScriptBuilder();
          scriptObj.StartObject();
      scriptObj.RegisterValue("id", this.ClientID);
          scriptObj.RegisterTrueAsOne("Prc", Precedence == SelectableState.Unselectable);
          if (fUnknownDatesAreUnselectable) {
            scriptObj.RegisterValue("UDAUn", 1);
          }
          scriptObj.RegisterValue("DOWC", (int)DayOfWeekConflictRule);
      scriptObj.RegisterValue("SelCss", fDESPage.StyleSheetManager.PrepCssClassForBrowser(this.SelectableCssClass, this));
      scriptObj.RegisterValue("UnselCss", fDESPage.StyleSheetManager.PrepCssClassForBrowser(this.UnselectableCssClass, this));
      scriptObj.RegisterValue("SelOMCss", fDESPage.StyleSheetManager.PrepCssClassForBrowser(this.SelectableOtherMonthCssClass, this));
      scriptObj.RegisterValue("UnselOMCss", fDESPage.StyleSheetManager.PrepCssClassForBrowser(this.UnselectableOtherMonthCssClass, this));
          scriptObj.RegisterValue("SelFmt", this.SelectableDayCellFormatting);
          scriptObj.RegisterValue("UnselFmt", this.UnselectableDayCellFormatting);

    // Dates holds the overlap-free list, and DOW holds seven arrays, Sunday first, in the same
    // order as fCleanedUpDaysOfWeekA.
    scriptObj.StartArrayProperty("Dates");
          AddDatesToScript(scriptObj, this.fCleanedUpDates);
      scriptObj.EndElement();
    scriptObj.StartArrayProperty("DOW");
    for (int i = 0; i < 7; i++)
    {
      scriptObj.StartArray();
      AddDatesToScript(scriptObj, this.fCleanedUpDaysOfWeekA[i]);
      scriptObj.EndElement();
    }
    scriptObj.EndElement();

    // Map, TRRE and Times are written only when a token map exists, which FinalizeTimeRows or a
    // cache item provides. Map links each upper-case token name to its short script name, for
    // example Tk0 for the first token registered on a fresh instance.
    if (fTimeRowTokenMap != null)
    {
      scriptObj.StartObjectProperty("Map");
      foreach (string tokenKey in fTimeRowTokenMap.Keys)
      {
        TokenDefinition td = (TokenDefinition)fTimeRowTokenMap[tokenKey];
              scriptObj.RegisterValue(td.TokenName, "Tk" + td.fTokenMapOffset.ToString());
      }
              scriptObj.EndElement();
      scriptObj.RegisterValue("TRRE", GetTimeRowTokenRegex());
      scriptObj.StartArrayProperty("Times");
      AddTimesToScript(scriptObj);
      scriptObj.EndElement();
    }
              scriptObj.EndElement();
      fCurrentScript = scriptObj.GetScript();
      return fCurrentScript;
    }

      /// <summary>
      /// Writes each item as an object with SD, with ED only when the item spans more than one day,
      /// and with Sel. Label, description, CSS classes and formatting are written only when they
      /// are non-empty.
      /// </summary>
      protected virtual void AddDatesToScript(ScriptBuilder pScript, SpecialDatesCollection pList)
      {
        bool safari = this.fDESPage.Browser.Safari;
        foreach (BaseSpecialDate bsd in pList)
        {
          pScript.StartObject();
          if (safari)
          {
            // For Safari, end dates past 2037 are clamped to the end of 2037, and the start is
            // pulled back to match when needed. The change is made on the collection's own
            // objects, so later lookups and any cache item saved afterwards see the clamped dates.
            if (bsd.EndDate.Year > 2037)
            {
              bsd.EndDate = new DateTime(2037, 12, 31);
              if (bsd.EndDate < bsd.StartDate)
                bsd.StartDate = bsd.EndDate;
            }
          }

          // Dates are written as year|month|day without zero padding, so the seventh of March in
          // year Y becomes Y|3|7.
          pScript.RegisterValue("SD", bsd.StartDate.ToString("yyyy|M|d"));
          if (bsd.StartDate != bsd.EndDate)
          {
            pScript.RegisterValue("ED", bsd.EndDate.ToString("yyyy|M|d"));
          }

          // Sel is true for Suggested items as well as Selectable ones.
          pScript.RegisterValue("Sel", bsd.Selectable != SelectableState.Unselectable);
          if (bsd.Label.Length > 0)
          {
            pScript.RegisterStringConvertCR("Lbl", bsd.Label);
          }
          if (bsd.Description.Length > 0)
          {
            pScript.RegisterStringConvertCR("Dsc", bsd.Description);
          }
          if (bsd.CssClass.Length > 0)
          {
            pScript.RegisterValue("Css", fDESPage.StyleSheetManager.PrepCssClassForBrowser(bsd.CssClass, this));
          }
          if (bsd.OtherMonthCssClass.Length > 0)
          {
            pScript.RegisterValue("OMCss", fDESPage.StyleSheetManager.PrepCssClassForBrowser(bsd.OtherMonthCssClass, this));
          }
          if (bsd.DayCellFormatting.Length > 0)
          {
            pScript.RegisterValue("Fmt", bsd.DayCellFormatting);
          }
          pScript.EndElement();

        }
      }
    /// <summary>
    /// Walks fFinalizedTimeRows with a freshly reset sequential search and, for each day that
    /// resolves to an item, writes the row set matching that item's state. Days with no item are
    /// left out. The skipping search relies on the days arriving in ascending order.
    /// </summary>
    protected virtual void AddTimesToScript(ScriptBuilder pScript)
    {
      this.InitSequentialSearch();

      bool safari = this.fDESPage.Browser.Safari;
      foreach (FinalizedTimeRowsByDate frb in this.fFinalizedTimeRows) {
        SortedTimeRowCollection rows = null;
        BaseSpecialDate bsd = SequentialSearch(frb.fDate, true);
        if (bsd != null) {

        // For Safari, days after 2037 are skipped, in line with the clamping in AddDatesToScript.
        if (safari && frb.fDate.Year > 2037)
          continue;
        if (bsd.Selectable != SelectableState.Unselectable)
        {
          rows = frb.fSelectableTimeRows;
        }
        else
        {
          rows = frb.fUnselectableTimeRows;
        }
        if (rows != null && rows.Count > 0)
        {
          pScript.StartObject();
          pScript.RegisterUTCDate("D", frb.fDate);
          pScript.StartArrayProperty("Rows");
          foreach (TimeRow tr in rows)
          {
            // Marks the current position. If nothing but the object's opening gets written after
            // it, the length check below detects that and Undo removes the empty row object.
            pScript.MarkForUndo();
            pScript.StartObject();
            pScript.RegisterStringWhenAssigned("Css", tr.CssClass);
            AddTimeRowValue(pScript, TimeRow.TimeTokenName, tr.Time, true);
            AddTimeRowValue(pScript, TimeRow.EndTimeTokenName, tr.EndTime, true);
            AddTimeRowValue(pScript, TimeRow.DurationTokenName, tr.Duration, false);
            // Every other token on the row is written through the token map, and a name missing
            // from the map throws in AddTimeRowValue.
            foreach (string key in tr.Values.Keys)
            {
              AddTimeRowValue(pScript, key, tr.Values[key], false);
            }
            if (pScript.UndoLength == pScript.Length - 1)
            {
              pScript.Undo();
            }
            else
            {
              pScript.EndElement();
            }
          }
          pScript.EndElement();
          pScript.EndElement();
        }
      }
      }

    }
    /// <summary>
    /// Used to build the script. 
    /// </summary>
    /// <param name="pTokenName">name of token</param>
    /// <param name="pValue">value of token</param>
    /// <param name="pIsTimeOfDayB">TOD needs this, because it isn't DateTime.</param>
    protected virtual void AddTimeRowValue(ScriptBuilder pScript, string pTokenName, object pValue, bool pIsTimeOfDayB)
    {
      // FinalizeTimeRows builds the map, so script building must come after finalization.
      if (fTimeRowTokenMap == null)
        throw new InvalidOperationException("Must call FinalizeTimeRows first.");
      pTokenName = pTokenName.ToUpper(); // stored in the scriptMap in Uppercase
      TokenDefinition td = (TokenDefinition)fTimeRowTokenMap[pTokenName];
      if (td == null)
        throw new GarlaNia.DES.DESException("A TimeRow in a SpecialDate object contains the token named [" + pTokenName + "]. It has not be defined in the " + ID + ".TimeRowTokens collection. Add it. You can leave the FormatString property blank.");
      // Empty formatted values are omitted, so a row whose values all format to nothing can be
      // rolled back by the caller.
      string valStr = td.GetFormattedString(pValue, pIsTimeOfDayB);
      if (valStr.Length > 0)
      {
        pScript.RegisterStringConvertCR("Tk" + td.fTokenMapOffset.ToString(), valStr);
      }
    }

    /// <summary>
    /// Returns the row set for the day that matches the item's state, where anything other than
    /// Unselectable uses the selectable set. It returns null when the day has no rows for that
    /// state.
    /// </summary>
    internal SortedTimeRowCollection GetFinalizedTimeRowsByDate(BaseSpecialDate pBSD, DateTime pDate) {
      if (fFinalizedTimeRows == null)
        throw new InvalidOperationException("Must call FinalizeTimeRows first.");
      FinalizedTimeRowsByDate frb = fFinalizedTimeRows.FindByDate(pDate);
      if (frb != null)
      {
        SortedTimeRowCollection rows = null;
        if (pBSD.Selectable != SelectableState.Unselectable)
        {
          rows = frb.fSelectableTimeRows;
        }
        else
        {
          rows = frb.fUnselectableTimeRows;
        }
        if (rows != null && rows.Count > 0)
        {
          return rows;
        }
      }
      return null;
    }
    /// <summary>
    /// Joins all map keys into an alternation inside braces: keys A and B give \{(A|B)\}, in
    /// hashtable order. The keys are upper case, so the pattern matches upper-case tokens only
    /// unless the caller adds case-insensitivity.
    /// </summary>
    protected internal virtual string GetTimeRowTokenRegex() 
    {
      if (fTimeRowTokenMap == null)
        throw new InvalidOperationException("Must call FinalizeTimeRows first.");
      StringBuilder expr = new StringBuilder("\\{(");
      bool isFirst = true;

      foreach (string tokenKey in fTimeRowTokenMap.Keys)
      {
        if (!isFirst)
        {
          expr.Append("|");
        }
        isFirst = false;
        expr.Append(tokenKey);
      }

      expr.Append(")\\}");
      return expr.ToString();
    }
    /// <summary>
    /// For use by Callbacks
    /// </summary>
    protected internal virtual TokenDefinition GetFinalizedTokenDefinition(string pTokenName) {
      if (fTimeRowTokenMap == null)
        throw new InvalidOperationException("Must call FinalizeTimeRows first.");

            // Unlike AddTimeRowValue, this does not upper-case the name, so callers must pass it
            // in the map's upper-case form.
            TokenDefinition td = (TokenDefinition)fTimeRowTokenMap[pTokenName];
            if (td == null)
              throw new GarlaNia.DES.DESException("A TimeRow in a SpecialDate object contains the token named [" + pTokenName + "]. It has not be defined in the " + ID + ".TimeRowTokens collection. Add it. You can leave the FormatString property blank.");
            return td;
    }
      /// <summary>
      ///  For use by the Callbacks/
      /// </summary>
      protected internal virtual string GetCallbackScript() {
        // Runs the same steps as SetupSpecialDateObjectScript but registers nothing on the page:
        // it returns the script for the callback and saves the cache item.
        this.FinalizeData();
        string script = GetSpecialDatesScript();
        SaveCacheItem();
        return script;
    }
    /// <summary>
    /// Used for debugging purposes during Design Mode. NOT INTENDED FOR PRODUCTION CODE.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual string PrintDesignModeDebugDates() {
      // Calls CleanUpDates directly, so this output contains no DataSource rows and no finalized
      // time rows.
      this.CleanUpDates();
      string r = PrintDates(this.fCleanedUpDates, "SpecialSingleDate and SpecialDateRanges");
      for (DayOfWeek dow = DayOfWeek.Sunday; dow <= DayOfWeek.Saturday; dow++) {
        r += PrintDates(this.fCleanedUpDaysOfWeekA[Convert.ToInt32(dow)], "Day of Week: " + dow.ToString());
      }
      return r;
    }
    /// <summary>
    /// Lists a collection only when it is not empty, one line per item with start, end, state and
    /// label.
    /// </summary>
    protected virtual string PrintDates(SpecialDatesCollection pList, string pTitle) {
      string r = "";
      if (pList.Count > 0) {
        r = "[" + pTitle + "]\n";
        for (int i = 0; i < pList.Count; i++) {
          BaseSpecialDate bsd = (BaseSpecialDate)pList[i];
          r = r + bsd.StartDate.ToShortDateString() + " " + bsd.EndDate.ToShortDateString() + " " + bsd.Selectable.ToString() +
              "       Label: " + bsd.Label + "\n";
        }
        r+= "\n";
      }

      return r;
    }
      /// <summary>
      /// used by the HTML designer only
      /// </summary>
      public virtual string GetFinalizedDataInHTML()
      {
        // FinalizeData has to run first because the time-row loop below reads fFinalizedTimeRows.
        this.FinalizeData();
        StringBuilder html = new StringBuilder(5000);
        this.PrintDatesInHTML(html, this.fCleanedUpDates, "SpecialSingleDate and SpecialDateRanges");
        for (DayOfWeek dow = DayOfWeek.Sunday; dow <= DayOfWeek.Saturday; dow++)
        {
          this.PrintDatesInHTML(html, this.fCleanedUpDaysOfWeekA[Convert.ToInt32(dow)], "Day of Week: " + dow.ToString());
        }
        foreach (FinalizedTimeRowsByDate frb in this.fFinalizedTimeRows)
        {
          if (frb.fSelectableTimeRows != null)
            this.PrintTimesInHTML(html, frb.fSelectableTimeRows, frb.fDate.ToShortDateString() + " Selectable");

          if (frb.fUnselectableTimeRows != null)
            this.PrintTimesInHTML(html, frb.fUnselectableTimeRows, frb.fDate.ToShortDateString() + " Unselectable");

        }

        return html.ToString();
      }

    protected virtual void PrintTimesInHTML(System.Text.StringBuilder pHTML, ArrayList pList, string pTitle)
    {
      pHTML.Append("<b>");
      pHTML.Append(pTitle);
      pHTML.Append("</b><br/><table><tr><td>Orig Pos</td><td>Time</td><td>Values</td></tr>");
      for (int i = 0; i < pList.Count; i++)
      {
        TimeRow tr = (TimeRow)pList[i];
        pHTML.Append("<tr><td>");
        pHTML.Append(tr.fAddPosition.ToString());
        pHTML.Append("</td><td>");
        FormatKey(pHTML, TimeRow.TimeTokenName, tr.GetValue(TimeRow.TimeTokenName)); 
        FormatKey(pHTML, TimeRow.EndTimeTokenName, tr.GetValue(TimeRow.EndTimeTokenName));
        FormatKey(pHTML, TimeRow.DurationTokenName, tr.GetValue(TimeRow.DurationTokenName));
        pHTML.Append("</td><td>");

        foreach (string key in tr.Values.Keys)
        {
          FormatKey(pHTML, key, tr.Values[key]);
        }
        pHTML.Append("&nbsp;</td></tr>");
      }
      pHTML.Append("</table>");
    }
    private void FormatKey(System.Text.StringBuilder pHTML, string pKey, object pVal)
    {
      pHTML.Append(pKey);
      pHTML.Append(" = ");
      // MinValue marks an unset time or date and is printed as a blank.
      if (pVal is System.TimeSpan && (TimeSpan)pVal == TimeSpan.MinValue) {
        pHTML.Append("&nbsp;");
      } else if (pVal is System.DateTime && (DateTime)pVal == DateTime.MinValue) {
        pHTML.Append("&nbsp;");
      } else {
        pHTML.Append(pVal);
      }
      pHTML.Append("; ");

    }

      protected virtual void PrintDatesInHTML(System.Text.StringBuilder pHTML, SpecialDatesCollection pList, string pTitle)
      {
        if (pList.Count > 0)
        {
          pHTML.Append("<b>");
          pHTML.Append(pTitle);
          pHTML.Append("</b><br/><table><tr><td>StartDate</td><td>EndDate</td><td>State</td><td>Label</td><td>Description</td></tr>");
          for (int i = 0; i < pList.Count; i++)
          {
            BaseSpecialDate bsd = (BaseSpecialDate)pList[i];
            pHTML.Append("<tr><td>");
            pHTML.Append(bsd.StartDate.ToShortDateString());
            pHTML.Append("</td><td>");
            pHTML.Append(bsd.EndDate.ToShortDateString());
            pHTML.Append("</td><td>");
            pHTML.Append(bsd.Selectable.ToString());
            pHTML.Append("</td><td>");
            pHTML.Append(bsd.Label.ToString());
            pHTML.Append("</td><td>");
            pHTML.Append(bsd.Description);
            pHTML.Append("</td></tr>");
          }
          pHTML.Append("</table>");
        }

      }
      private bool fDataFinalized = false;
      /// <summary>
      /// Runs at most once per control instance. When a cache item was applied nothing is built;
      /// otherwise DataSource rows are appended before FinalizeTimeRows and CleanUpDates so that
      /// their time rows and dates are included.
      /// </summary>
      public virtual void FinalizeData() {
      if (fDataFinalized) { return; }

      if (this.fCurrentCacheItem == null) {
        if (this.DataSource != null) {
          this.AppendDataSourceToDates();
        }

        // A non-null fCleanedUpDates means the lists were already built, so time-row grouping and
        // cleanup are skipped together.
        if (fCleanedUpDates == null) {
          FinalizeTimeRows();
          CleanUpDates();
        }
      }
      fDataFinalized = true;
    }
    /// <summary>
    /// Groups the time rows of enabled single dates and ranges by day. A range gives its rows to
    /// each day from start to end, so a three-day range adds the same rows to three day entries.
    /// Items of other types add none, and Dates itself is read rather than the cleaned lists.
    /// </summary>
    protected virtual void FinalizeTimeRows()
    {
      // The token map is rebuilt first, so each call works from the current token settings.
      this.CreateTokenMap();
      if (fFinalizedTimeRows == null)
        fFinalizedTimeRows = new FinalizedTimeRowsCollection();
      else
        fFinalizedTimeRows.Clear();

      foreach (BaseSpecialDate bsd in fDates)
      {
        if (!bsd.Enabled) { continue; }
        if (bsd is SpecialDateRange)
        {
          if (bsd.RowsIsEmpty == false)
          {
            // add a FinalizedTimeRowsByDate for each day
            for (DateTime dt = bsd.StartDate; dt <= bsd.EndDate; dt = dt.AddDays(1.0)) {
              FinalizedTimeRowsByDate frbsd = this.fFinalizedTimeRows.FindByDate(dt);
              if (frbsd == null) {
                frbsd = new FinalizedTimeRowsByDate(dt, this.PrimaryTimeRowsSortToken, this.SecondaryTimeRowsSortToken);
                this.fFinalizedTimeRows.Add(frbsd);
              }
              frbsd.AddTimeRows(bsd);
            }
          }
        }
        else if (bsd is SpecialSingleDate && bsd.RowsIsEmpty == false)
        {
          FinalizedTimeRowsByDate frbsd = this.fFinalizedTimeRows.FindByDate(bsd.StartDate);
          if (frbsd == null) {
            frbsd = new FinalizedTimeRowsByDate(bsd.StartDate, this.PrimaryTimeRowsSortToken, this.SecondaryTimeRowsSortToken);
            this.fFinalizedTimeRows.Add(frbsd);
          }
          frbsd.AddTimeRows(bsd);
        }
      }
    }

    /// <summary>
    /// Maps an upper-case token name to its TokenDefinition, whose fTokenMapOffset gives the short
    /// Tk name used in the client script.
    /// </summary>
    private System.Collections.Hashtable fTimeRowTokenMap;
    /// <summary>
    /// Next offset to hand out. The Clear in CreateTokenMap does not reset it, so a rebuild on the
    /// same instance continues the numbering.
    /// </summary>
    private int fTokenMapOffsetCount = 0;
    protected virtual void CreateTokenMap()
    {
      if (fTimeRowTokenMap == null)
      {
        fTimeRowTokenMap = new System.Collections.Hashtable();
      }
      else
      {
        fTimeRowTokenMap.Clear();
      }
      // Built-in tokens go in first, with the time and end-time tokens flagged as times of day,
      // then the additional fields, then TimeRowTokens. AddToTokenMap merges each later entry into
      // any earlier one with the same name.
      AddToTokenMap(TimeRow.TimeTokenName, "", true);
      AddToTokenMap(TimeRow.EndTimeTokenName, "", true);
      AddToTokenMap(TimeRow.DurationTokenName, "", false);
      AddToTokenMap(TimeRow.TimeDescTokenName, "", false);
      if (this.fAdditionalTimeRowDataFields != null)
      {
        foreach (DataFieldWithToken df in this.fAdditionalTimeRowDataFields)
        {
          if (df.DataField.Length == 0) { continue; }
          string tokenName = df.TokenName.Length > 0 ? df.TokenName : df.DataField;

          AddToTokenMap(tokenName, "", false);
        }
      }
      foreach (TokenDefinition td in this.TimeRowTokens)
      {
        AddToTokenMap(td.TokenName, td.FormatString, false);
      }
    }
    /// <summary>
    /// Adds a new definition or merges into an existing one: a format string is taken only if none
    /// is set yet, and the time-of-day flag can be turned on but never off. A TimeRowTokens entry
    /// for the time token therefore fills in the empty format that the built-in call registered.
    /// </summary>
    protected virtual void AddToTokenMap(string pTokenName, string pFormatString, bool pIsTimeOfDayB)
    {
      pTokenName = pTokenName.ToUpper(); // all tokens normalized to uppercase
      TokenDefinition td = (TokenDefinition)fTimeRowTokenMap[pTokenName];
      if (td == null)
      {
        td = new TokenDefinition(pTokenName, fTokenMapOffsetCount);
        td.FormatString = pFormatString;
        td.fIsTimeOfDayB = pIsTimeOfDayB;
        fTokenMapOffsetCount++;
        fTimeRowTokenMap.Add(pTokenName, td);
        return;
      }
      if (pFormatString.Length > 0 && td.FormatString.Length == 0)
        td.FormatString = pFormatString;
      if (pIsTimeOfDayB)
      {
        td.fIsTimeOfDayB = pIsTimeOfDayB;
      }
    }

    /// <summary>
    /// Processes fDates and fCleanedUpDates, overwriting fCleanedUpDates with the new list that has dates sorted and consolidated
    /// </summary>
    protected virtual void CleanUpDates()
    {
      AutoSortArrayList list = new AutoSortArrayList(true); // will compare StartDates in BaseSpecialDates
      list.DuplicatesMode = AutoSortDuplicatesMode.Allow;
      AutoSortArrayList[] dayOfWeekA = new AutoSortArrayList[7];
      for (int i = 0; i < 7; i++)
      {
        dayOfWeekA[i] = new AutoSortArrayList(true); // will compare StartDates in BaseSpecialDates
        dayOfWeekA[i].DuplicatesMode = AutoSortDuplicatesMode.Allow;
      }
      // Only enabled items are taken, and each is cloned, so the trimming and splitting below
      // never changes the objects in Dates.
      for (int i = 0; i < fDates.Count; i++)
      {
        BaseSpecialDate bsd;
        if (((BaseSpecialDate)fDates[i]).Enabled) {
          bsd = (BaseSpecialDate)((BaseSpecialDate)fDates[i]).Clone();
          // An unset end date means open-ended, so it becomes DateTime.MaxValue and the item
          // covers every later day.
          if (bsd.EndDate == System.DateTime.MinValue) {
            bsd.EndDate = System.DateTime.MaxValue;
          }
          // Weekday items go to their own list by day number, annual dates are expanded into
          // single dates in the main list, and all other items join the main list directly.
          if (bsd is SpecialDayOfWeek)
          {
            int iDayOfWeek = Convert.ToInt32(((SpecialDayOfWeek)bsd).DayOfWeek);
            dayOfWeekA[iDayOfWeek].Add(bsd);
          }
          else if (bsd is SpecialAnnualDate)
          {
            this.TranslateHoliday(list, (SpecialAnnualDate)bsd);
          }
          else
          {
            list.Add(bsd);
          }
        }
      }

      // Each list is resolved on its own, so weekday items never trim date items. Conflicts
      // between the two kinds are settled at lookup time by ResolveDOWConflict.
      this.fCleanedUpDates = this.FixOverlaps(list);

      for (int i = 0; i < 7; i++)
      {
        this.fCleanedUpDaysOfWeekA[i] = this.FixOverlaps(dayOfWeekA[i]);
      }

    }

    /// <summary>
    /// Processes the sorted list front to back. ProcessFixItem removes or re-inserts only entries
    /// after the current position, which is why the loop reads Count afresh on every pass.
    /// </summary>
    protected virtual SpecialDatesCollection FixOverlaps(AutoSortArrayList pSortedList)
    {
      SpecialDatesCollection newList = new SpecialDatesCollection(this);
      for (int i = 0; i < pSortedList.Count; i++)
      {
        this.ProcessFixItem(i, pSortedList, newList);
      }

      return newList;
    }

    /// <summary>
    /// Processes the bsd of pSortedList at pPos and moves it to pFinalList, adjusting start and end dates as needed to
    /// handle Unselectable/Selectable overlaps in dates.
    /// </summary>
    protected virtual void ProcessFixItem(int pPos, AutoSortArrayList pSortedList, SpecialDatesCollection pFinalList)
    {
      // lastInArray is bsd1's end before any trimming, so the first loop removes everything nested
      // inside bsd1's original span.
      BaseSpecialDate bsd1 = (BaseSpecialDate)pSortedList[pPos];
      DateTime lastInArray = bsd1.EndDate;

      // first, remove any other items that exist within this one and are lower in precedence.
      // they can safely be thrown out
      for (int search = pPos + 1; search < pSortedList.Count; )
      {
        BaseSpecialDate bsd2 = (BaseSpecialDate)pSortedList[search];
        // The list is sorted by start, so bsd2 starts no earlier than bsd1. If it also ends no
        // later than bsd1, it lies inside bsd1 and is dropped unless its state beats bsd1's; ties
        // are dropped.
        if (this.fUnselectablePrecedenceB && bsd2.Selectable <= bsd1.Selectable &&
            bsd2.EndDate <= lastInArray)
        {
          pSortedList.RemoveAt(search);
        }
        else if (!this.fUnselectablePrecedenceB && bsd2.Selectable >= bsd1.Selectable &&
            bsd2.EndDate <= lastInArray)
        {
          pSortedList.RemoveAt(search);
        }
        else
        {
          search++;
        }
      }

      // Now, search the rest of the dates for overlaps. We are left with overlaps we have to solve
      bool wentThroughAListAdjust = false;
      // Only the next neighbour is compared. The loop repeats whenever that neighbour was removed
      // or pushed later, so that the new neighbour gets checked too.
      do
      {
        wentThroughAListAdjust = false;
        if (pPos < pSortedList.Count - 1)
        {
          BaseSpecialDate bsd2 = (BaseSpecialDate)pSortedList[pPos + 1];
          if (bsd1.EndDate >= bsd2.StartDate)
          {
            // bsd1 loses to bsd2 here, so bsd1 is cut back around bsd2.
            if (this.fUnselectablePrecedenceB && bsd1.Selectable < bsd2.Selectable ||
                !this.fUnselectablePrecedenceB && bsd1.Selectable > bsd2.Selectable)
            {
              // Remove the date range that has precedence
              if (bsd1.EndDate > bsd2.EndDate)
              {
                // It is bigger than the end range. We need to split it off
                BaseSpecialDate newBsd = (BaseSpecialDate)bsd1.Clone();
                // For example, bsd1 covers days 1 to 10 and loses to bsd2, which covers days 4 to
                // 6. The clone becomes days 7 to 10 and is sorted back into the list, while bsd1
                // is cut to days 1 to 3.
                newBsd.StartDate = bsd2.EndDate.AddDays(1.0);
                pSortedList.Add(newBsd);
                bsd1.EndDate = bsd2.StartDate.AddDays(-1.0);
              }
              else if (bsd1.StartDate < bsd2.StartDate)
              {
                // bsd1 starts first and ends inside bsd2, so it now stops the day before bsd2
                // starts.
                bsd1.EndDate = bsd2.StartDate.AddDays(-1.0);
              }
              else
              {
                pSortedList.RemoveAt(pPos + 1);
                bsd2 = null;
                wentThroughAListAdjust = true;
              }
            }
            else
            {
              // merge them by extending the end range and copying any label
              // if bsd1 ends on or after bsd2, we just need to delete bsd2
              if (bsd1.EndDate >= bsd2.EndDate)
              {
                // bsd1 wins or ties and covers bsd2 entirely. Only bsd2's label can survive, and
                // only when bsd1 has none.
                if (bsd1.Label.Length == 0)
                {
                  bsd1.Label = bsd2.Label;
                }
                pSortedList.RemoveAt(pPos + 1);
                bsd2 = null;
              }
              else
              {
                // For example, bsd1 covers days 1 to 5 and bsd2 days 3 to 8. bsd2 becomes days 6
                // to 8 and is sorted back into the list, keeping its own state for those days.
                bsd2.StartDate = bsd1.EndDate.AddDays(1.0);
                pSortedList.RemoveAt(pPos + 1);
                pSortedList.Add(bsd2);
                if (bsd1.Label.Length == 0)
                {
                  bsd1.Label = bsd2.Label;
                }
              }


              wentThroughAListAdjust = true;

            }
          }
        }

      } while (wentThroughAListAdjust);

      // Appended to the result in processing order, which follows the sorted start dates.
      pFinalList.Add(bsd1);

    }
    /// <summary>
    /// Expands one annual date into single dates, one for each year in the configured window that
    /// also lies within its MinYear and MaxYear. Each date is owned by this control and added to
    /// the main sorted list.
    /// </summary>
    protected virtual void TranslateHoliday(AutoSortArrayList pList, SpecialAnnualDate pSpecialAnnualDate)
    {
      System.Globalization.Calendar cal = new System.Globalization.GregorianCalendar();
      for (int i = 0; i < AnnualDateYearCount; i++)
      {
        // With offset -5 and count 10, i = 0 gives the current year minus 5 and i = 9 the current
        // year plus 4.
        int year = System.DateTime.Today.Year + AnnualDateFirstYearOffset + i;
        if (year >= pSpecialAnnualDate.MinYear && year <= pSpecialAnnualDate.MaxYear)
        {
          try
          {
            DateTime dt;
            if (pSpecialAnnualDate.Mode == SpecialAnnualDate.AnnualDateMode.Day)
            {
              // In Day mode, DayOffset is the day of the month. A combination that does not
              // exist in a year, such as the 29th of February in a non-leap year, throws and is
              // skipped by the catch below.
              dt = new System.DateTime(year, (int)pSpecialAnnualDate.Month, (int)pSpecialAnnualDate.DayOffset);
            }
            else
            {
              // Positive week offsets count from the first day of the month, all others from the
              // last day.
              if (pSpecialAnnualDate.WeekOffset > 0)
                dt = new System.DateTime(year, (int)pSpecialAnnualDate.Month, 1);
              else
                dt = new System.DateTime(year, (int)pSpecialAnnualDate.Month, cal.GetDaysInMonth(year, (int)pSpecialAnnualDate.Month));
              int startDayOfWeek = Convert.ToInt32(dt.DayOfWeek);
              int targetDayOfWeek = Convert.ToInt32(pSpecialAnnualDate.DayOfWeek);
              if (pSpecialAnnualDate.WeekOffset > 0)
              {
                // Moves forward to the first target weekday. If the 1st is a Thursday (4) and the
                // target is Monday (1), it adds 7 + 1 - 4 = 4 days and reaches the 5th.
                if (startDayOfWeek > targetDayOfWeek)
                {
                  dt = dt.AddDays(7 + targetDayOfWeek - startDayOfWeek);
                }
                else if (startDayOfWeek < targetDayOfWeek)
                {
                  dt = dt.AddDays(targetDayOfWeek - startDayOfWeek);
                }
              }
              else
              {
                // Moves back to the last target weekday. In a 31-day month ending on a Tuesday (2)
                // with Friday (5) as the target, it adds -7 + 5 - 2 = -4 days and reaches the
                // 27th.
                if (startDayOfWeek < targetDayOfWeek)
                {
                  dt = dt.AddDays(-7 + targetDayOfWeek - startDayOfWeek);
                }
                else if (startDayOfWeek > targetDayOfWeek)
                {
                  dt = dt.AddDays(targetDayOfWeek - startDayOfWeek);
                }
              }

              // Adds the weeks after the first. In the Monday example, an offset of 3 adds 14 days
              // and reaches the 19th, and an offset of -2 moves one week back from the last match.
              // Offsets 1, 0 and -1 add nothing, so 0 acts like -1.
              if (pSpecialAnnualDate.WeekOffset > 1)
              {
                dt = dt.AddDays((pSpecialAnnualDate.WeekOffset - 1) * 7);
              }
              else if (pSpecialAnnualDate.WeekOffset < -1)
              {
                dt = dt.AddDays((pSpecialAnnualDate.WeekOffset + 1) * 7);
              }
            }
            // The generated date copies the annual item's state, label, description, CSS classes
            // and formatting.
            SpecialSingleDate parsedDate = new SpecialSingleDate(dt, pSpecialAnnualDate.Selectable, pSpecialAnnualDate.Label, pSpecialAnnualDate.Description, pSpecialAnnualDate.CssClass, pSpecialAnnualDate.OtherMonthCssClass, pSpecialAnnualDate.DayCellFormatting);
            parsedDate.Owner = this;
            pList.Add(parsedDate);
          }
          catch (Exception)
          {
            // can happen on an invalid date.
          }
        }
      }
    }
    /// <summary>
    /// Finalizes the data if needed, then looks up the weekday list and the date list separately
    /// and combines the results.
    /// </summary>
    public virtual BaseSpecialDate FindDate(DateTime pDate)
    {
      this.FinalizeData();
      int iDayOfWeek = Convert.ToInt32(pDate.DayOfWeek);

      // Unless the AlwaysDate rule is set, a weekday item that already holds the Precedence state
      // wins outright, so the date list is not searched.
      BaseSpecialDate dowBsd = this.FindOne(pDate, this.fCleanedUpDaysOfWeekA[iDayOfWeek]);
      if (dowBsd !=null && dowBsd.Selectable == Precedence && this.DayOfWeekConflictRule != GarlaNia.DES.DayOfWeekConflictRule.AlwaysDate)
      {
        return dowBsd;
      }

      BaseSpecialDate fullDate = this.FindOne(pDate, this.fCleanedUpDates);

      // Both lists hold an item for the day, so the conflict rule decides between them.
      if (dowBsd != null && fullDate != null)
      {
        return this.ResolveDOWConflict(dowBsd, fullDate);
      }
      else if (fullDate != null)
      {
        return fullDate;
      }
      else if (dowBsd != null)
      {
        return dowBsd;
      }
      else
      {
        if (fUnknownDatesAreUnselectable)
        {
          // Created on the first miss; later misses return this same object.
          if (this.fUnselectableDate == null) {
            this.fUnselectableDate = new SpecialSingleDate(pDate, SelectableState.Unselectable);
          }
          return this.fUnselectableDate;
        }
        else
          return null;
      }
    }

    /// <summary>
    /// AlwaysDOW and AlwaysDate decide outright. DOWSelectable and DOWUnselectable pick the weekday
    /// item only when its state matches and otherwise fall through. The fallback, also used for
    /// UsePrecedenceProperty, compares states the same way ProcessFixItem does, and a tie goes to
    /// the date item.
    /// </summary>
    protected virtual BaseSpecialDate ResolveDOWConflict(BaseSpecialDate pDayOfWeek, BaseSpecialDate pDate)
    {
      switch (this.DayOfWeekConflictRule)
      {
        case GarlaNia.DES.DayOfWeekConflictRule.AlwaysDOW:
          return pDayOfWeek;
        case GarlaNia.DES.DayOfWeekConflictRule.AlwaysDate:
          return pDate;
        case GarlaNia.DES.DayOfWeekConflictRule.DOWSelectable:
          if (pDayOfWeek.Selectable == SelectableState.Selectable)
          {
            return pDayOfWeek;
          }
          break;
        case GarlaNia.DES.DayOfWeekConflictRule.DOWUnselectable:
          if (pDayOfWeek.Selectable == SelectableState.Unselectable)
          {
            return pDayOfWeek;
          }
          break;
      }
      bool dateWins = this.fUnselectablePrecedenceB ? pDate.Selectable >= pDayOfWeek.Selectable : pDate.Selectable <= pDayOfWeek.Selectable;
      return dateWins ? pDate : pDayOfWeek;
    }

    /// <summary>
    /// Binary search by start date over a list with no overlaps: an exact start match is returned,
    /// and otherwise the item just before the insertion point is returned if it still covers the
    /// date. With items on days 1 to 5 and day 10, day 3 finds item 0, while day 7 falls in the gap
    /// and gives null.
    /// </summary>
    protected virtual BaseSpecialDate FindOne(DateTime pDate, SpecialDatesCollection pList)
    {
      int pos = pList.BinarySearch(new SpecialSingleDate(this, pDate), new BaseSpecialDateComparer());
      if (pos > -1)
      {
        return (BaseSpecialDate)pList[pos];
      }
      int priorPos = ~pos - 1;
      if (priorPos >= 0 && priorPos < pList.Count)
      {
        BaseSpecialDate candidate = (BaseSpecialDate)pList[priorPos];
        if (candidate.StartDate <= pDate && candidate.EndDate >= pDate)
        {
          return candidate;
        }
      }
      return null;
    }

    /// <summary>
    /// Must be called before each run of SequentialSearch calls, and it finalizes the data as well.
    /// </summary>
    public virtual void InitSequentialSearch()
    {
      this.FinalizeData();
      fLastSearchPos = -1;
      fLastSearchBSD = null;
      for (int i = 0; i < 7; i++)
      {
        fLastSearchPosDOWA[i] = -1;
        fLastSearchBSDDOWA[i] = null;
      }
    }

    /// <summary>
    /// Looks up dates in ascending order, reusing cursors instead of running a fresh full search
    /// each time. The weekday list is consulted only when there is no date item or the date item
    /// does not already hold the Precedence state.
    /// </summary>
    public virtual BaseSpecialDate SequentialSearch(DateTime pDate, bool pCanSkip)
    {
      BaseSpecialDate found = SequentialSearchOne(pDate, this.fCleanedUpDates, ref fLastSearchPos, ref fLastSearchBSD, pCanSkip);
      if (found == null || found.Selectable != Precedence)
      {
        int iDayOfWeek = Convert.ToInt32(pDate.DayOfWeek);
        BaseSpecialDate dowBsd = SequentialSearchOne(pDate, this.fCleanedUpDaysOfWeekA[iDayOfWeek], ref fLastSearchPosDOWA[iDayOfWeek], ref fLastSearchBSDDOWA[iDayOfWeek], pCanSkip);
        if (dowBsd != null)
        {
          found = (found != null) ? this.ResolveDOWConflict(dowBsd, found) : dowBsd;
        }
      }
      if (found == null && fUnknownDatesAreUnselectable)
      {
        if (this.fUnselectableDate == null) {
          this.fUnselectableDate = new SpecialSingleDate(pDate, SelectableState.Unselectable);
        }
        found = this.fUnselectableDate;
      }
      return found;
    }

    /// <summary>
    /// With pCanSkip, each call binary-searches from the item after the cursor and lands on the
    /// item at or just before the date. Without it, the cursor moves at most one item per call, so
    /// the dates must come day by day. pPos of -1 marks the start of a run, and pPos past the end
    /// marks an exhausted list.
    /// </summary>
    protected virtual BaseSpecialDate SequentialSearchOne(DateTime pDate, SpecialDatesCollection pList, ref int pPos, ref BaseSpecialDate pBSD, bool pCanSkip)
    {
      if (pList.Count == 0)
      {
        return null;
      }
      if (pPos == -1 || pCanSkip)
      {
        SpecialSingleDate key = new SpecialSingleDate(this, pDate);
        if (pPos == -1)
        {
          pPos = pList.BinarySearch(key, new BaseSpecialDateComparer());
        }
        else if (pPos >= pList.Count)
        {
          return null;
        }
        else
        {
          int from = pPos + 1;
          pPos = pList.BinarySearch(from, pList.Count - from, key, new BaseSpecialDateComparer());
        }
        if (pPos > -1)
        {
          pBSD = (BaseSpecialDate)pList[pPos];
        }
        else
        {
          // There is no exact start match, so the cursor steps back to the item before the
          // insertion point, which may cover the date. For example, when from is 4 and the
          // insertion point is 4, the cursor goes back to item 3.
          pPos = ~pPos - 1;
          if (pPos == -1)
          {
            // The date comes before every item, so the cursor sits on item 0 and later dates can
            // still reach it.
            pPos = 0;
          }
          if (pPos < pList.Count)
          {
            pBSD = (BaseSpecialDate)pList[pPos];
          }
        }
      }
      if (pBSD == null)
      {
        return null;
      }
      if (pBSD.StartDate <= pDate && pBSD.EndDate >= pDate)
      {
        return pBSD;
      }
      // The cursor item ended before the date, so the cursor advances once and the next item is
      // tested.
      if (pBSD.EndDate < pDate)
      {
        pPos++;
        if (pPos >= pList.Count)
        {
          pBSD = null;
          return null;
        }
        pBSD = (BaseSpecialDate)pList[pPos];
        if (pBSD.StartDate <= pDate && pBSD.EndDate >= pDate)
        {
          return pBSD;
        }
      }
      return null;
    }

    /// <summary>
    /// Returns null when no control has the ID, but throws when the ID belongs to a control of
    /// another type.
    /// </summary>
    public static SpecialDates GetSpecialDatesControl(System.Web.UI.Control pCaller, string pID)
    {
      System.Web.UI.Control control = Globals.FindControlByID(pCaller, pID);
      if (control == null)
      {
        return null;
      }
      SpecialDates specialDates = control as SpecialDates;
      if (specialDates == null)
      {
        throw new DESException("SpecialDatesControlID is assigned to an ID that is not a SpecialDates control.");
      }
      return specialDates;
    }

    /// <summary>
    /// Inserts one command for each Suggested single date that has a label, starting at pPos and
    /// keeping Dates order. pFunction is a format string that receives the year, the month plus
    /// pMonthShift and the day as {0}, {1} and {2}. Each command id is -(1000 + index), so the item
    /// at index 3 gets -1003.
    /// </summary>
    public  virtual  void UpdateContextMenu(BaseMenu pContextMenu, int pPos, string pFunction, short pMonthShift)
    {
      for (int i = 0; i < this.Dates.Count; i++)
      {
        BaseSpecialDate bsd = (BaseSpecialDate)this.Dates[i];
        if (bsd is SpecialSingleDate && bsd.Selectable == SelectableState.Suggested && bsd.Label.Length > 0)
        {
          string script = string.Format(pFunction, bsd.StartDate.Year, bsd.StartDate.Month + pMonthShift, bsd.StartDate.Day);
          pContextMenu.Items.InsertCommand(pPos, (short)(-(1000 + i)), bsd.Label, "", script);
          pPos++;
        }
      }
    }
    /// <summary>
    /// Precedence: Bsd, CssClass, Calendar
    /// </summary>
    public  virtual  string GetCssClass(BaseSpecialDate pBSD)
    {
      // The item's own class wins. Otherwise Unselectable items get UnselectableCssClass, and
      // Selectable or Suggested items get SelectableCssClass.
      if (pBSD.CssClass.Length > 0)
        return pBSD.CssClass;
      if (pBSD.Selectable == SelectableState.Unselectable)
      {
        return this.UnselectableCssClass;
      }
      else
      {
        return this.SelectableCssClass;
      }

    }
    /// <summary>
    /// Precedence: Bsd, CssClass, Calendar
    /// </summary>
    public  virtual  string GetOtherMonthCssClass(BaseSpecialDate pBSD)
    {
      // Same order as GetCssClass, using the other-month classes.
      if (pBSD.OtherMonthCssClass.Length > 0)
        return pBSD.OtherMonthCssClass;
      if (pBSD.Selectable == SelectableState.Unselectable)
      {
        return this.UnselectableOtherMonthCssClass;
      }
      else
      {
        return this.SelectableOtherMonthCssClass;
      }

    }
    public virtual string GetDayCellFormatting(BaseSpecialDate pBSD)
    {
      // Same order again: the item's own formatting, then the control's formatting for its state.
      if (pBSD.DayCellFormatting.Length > 0)
      {
        return pBSD.DayCellFormatting;
      }
      if (pBSD.Selectable == SelectableState.Unselectable)
      {
        return this.UnselectableDayCellFormatting;
      }
      else
      {
        return this.SelectableDayCellFormatting;
      }
    }
      /// <summary>
      /// It provides details about the control for the Expanded Properties editor systems. 
      /// Do not call it directly. Do not modify it. 
      /// </summary>
      public virtual ExpandedPropertiesEditorForm.ControlDescription GetExpandedPropertiesDescription() {
      return new ExpandedPropertiesEditorForm.ControlDescription("SpecialDates", "Calendar_Icon");
    }
      #region Caching
      /// <summary>
      /// Looks up cCacheHead + pCacheID in Page.Cache or Session. An entry past its own fExpiration
      /// is removed and counts as a miss, while a hit copies the finalized lists, token map, time
      /// rows and script into this control. Call it before FinalizeData, which builds nothing
      /// whenever a cache item is set.
      /// </summary>
      public virtual bool ApplyCache(string pCacheID) {
      if (this.EnableCache != CacheLocation.None) {
        string cacheName = cCacheHead + pCacheID;
        if (EnableCache == CacheLocation.Global) {
          fCurrentCacheItem = (CacheItem)this.Page.Cache[cacheName];
        } else {
          fCurrentCacheItem = (CacheItem)this.Page.Session[cacheName];
        }
          if (fCurrentCacheItem != null)
          {
            if (fCurrentCacheItem.fExpiration < System.DateTime.Now) {
              if (EnableCache == CacheLocation.Global) {
                this.Page.Cache.Remove(cacheName);
              } else {
                this.Page.Session.Remove(cacheName);
              }
            fCurrentCacheItem = null;
              return false;
            }
          // Sliding expiry is applied by moving the stored stamp forward on each hit, which
          // changes the shared item for every later reader.
          if (this.CacheSlidingExpiration) {
            fCurrentCacheItem.fExpiration = System.DateTime.Now.AddSeconds(this.CacheExpirationSeconds);
          }
          // It was found, now apply it.
          this.fCleanedUpDates = fCurrentCacheItem.fCleanedUpDates;
          this.fCleanedUpDaysOfWeekA = fCurrentCacheItem.fCleanedUpDaysOfWeekA;
          this.fCurrentScript = fCurrentCacheItem.fScript;
          this.fTimeRowTokenMap = fCurrentCacheItem.fTimeRowTokenMap;
          this.fFinalizedTimeRows = fCurrentCacheItem.fFinalizedTimeRows;
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// The category, a bar, then both dates as yyyyMMdd with no separator, so the category Staff
    /// gives Staff| followed by 16 digits. Different spans of dates therefore use different
    /// entries.
    /// </summary>
    public virtual string MakeCacheID(DateTime pStartDate, DateTime pEndDate)
    {
      return this.CacheCategoryName + "|" + pStartDate.ToString("yyyyMMdd") + pEndDate.ToString("yyyyMMdd");
    }

    /// <summary>
    /// Only records the ID. SaveCacheItem writes the item after the script is built.
    /// </summary>
    public virtual void AddToCache(string pCacheID) {
      fCurrentCacheID = pCacheID.Trim();
    }


    /// <summary>
    /// Does nothing unless caching is on and AddToCache supplied an ID. Page.Cache gets either a
    /// sliding or an absolute expiration, never both, while Session entries rely on fExpiration
    /// alone. Insert and Add replace any existing entry under the same key.
    /// </summary>
    protected virtual void SaveCacheItem() {
      if (this.EnableCache != CacheLocation.None && fCurrentCacheID.Length > 0)
      {
        CacheItem item = new CacheItem();
        item.CacheID = this.fCurrentCacheID;
        item.fScript = this.fCurrentScript;
        item.fFinalizedTimeRows = this.fFinalizedTimeRows;
        item.fCleanedUpDates = this.fCleanedUpDates;
        item.fCleanedUpDaysOfWeekA = this.fCleanedUpDaysOfWeekA;
        item.fTimeRowTokenMap = this.fTimeRowTokenMap;
        item.fExpiration = System.DateTime.Now.AddSeconds(this.CacheExpirationSeconds);

        try {
          if (EnableCache == CacheLocation.Global) {
            System.DateTime absoluteExpiration = System.Web.Caching.Cache.NoAbsoluteExpiration;
            System.TimeSpan slidingExpiration = System.Web.Caching.Cache.NoSlidingExpiration;
            if (this.CacheSlidingExpiration) {
              slidingExpiration = System.TimeSpan.FromSeconds(this.CacheExpirationSeconds);
            } else {
              absoluteExpiration = System.DateTime.Now.AddSeconds(this.CacheExpirationSeconds);
            }
            this.Page.Cache.Insert(cCacheHead + fCurrentCacheID, item, null,
              absoluteExpiration, 
              slidingExpiration,
              this.GlobalCachePriority, null);
          } else {
            this.Page.Session.Add(cCacheHead + fCurrentCacheID, item);
          }
        } catch (Exception) {
          //Eat this one. It is a known side effect of how we use the cache to not worry about threads
        }
      }
    }
      #endregion

      #endregion

    /// <summary>
    /// A letter first, then letters, digits or underscores; in .NET, \w also matches non-ASCII
    /// letters and digits. The field is static, so the compiled matcher is shared by all instances.
    /// </summary>
    internal static Regex fValidTokenName = new Regex("^[A-Za-z]\\w*$", RegexOptions.Compiled);
      }
    }
