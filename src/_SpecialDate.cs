/*
 * Models calendar entries that mark dates as unselectable, selectable or suggested, and carry
 * display text, CSS classes, formatting HTML and time rows. BaseSpecialDate holds the shared
 * fields and the sort order, and three subclasses cover a single date, a start-to-end range, and a
 * weekday with an optional range. Sorting reads Owner, the SpecialDates instance that holds the
 * entry, to break ties between equal start dates by Selectable. Each x-prefixed property is an
 * obsolete alias of the property without the prefix. xRows, xIsSetupB and xDataSourceRow read
 * through to that property; the other aliases return a fixed default on get, and their setters
 * forward to it.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
namespace GarlaNia.DES {

	/// <summary>
	///=============================================
	/// Class: BaseSpecialDate
	/// Purpose: The datatype used in the datasource passed in SpecialDates.DataSource. Supports sorting.
	///=============================================
	/// </summary>
	public abstract class BaseSpecialDate : IComparable, ICloneable {

    /// <summary>
    /// The SpecialDates instance that owns this object.
    /// </summary>
    internal SpecialDates Owner;

    #region IComparable methods

    /// <summary>
    /// CompareTo
    /// Will compare this BaseSpecialDate instance with another based on the StartDate.
    /// </summary>
    public virtual int CompareTo( object pOtherDate ) {
      //Error checking
     //A NULL OBJECT IS NEVER LESS THAN A DATETIME.  IF THIS IS NULL, RETURN 1
     if (pOtherDate == null)
       return 1;  //THIS IS NEVER LESS AND COULD BE BIGGER IF STARTDATE IS NOT EMPTY (0) < (>0)

      // The cast requires a BaseSpecialDate of any subclass, and any other type throws
      // InvalidCastException. Start dates decide the order first, and Selectable is consulted only
      // when the start dates are equal.
      BaseSpecialDate other = (BaseSpecialDate)pOtherDate;
      if (StartDate > other.StartDate) return 1;
      if (StartDate < other.StartDate) return -1;
      // Equal start dates and equal Selectable give 0, which Equals treats as equality even when
      // labels, end dates or days of week differ.
      if (Selectable == other.Selectable) return 0;
      // Owner.fUnselectablePrecedenceB sets the direction of the tie-break, so Owner must be
      // assigned before two entries with equal start dates are compared. When the flag is true,
      // the entry whose Selectable has the lower integer value compares as greater and sorts after
      // the other in an ascending sort. When the flag is false, the higher integer value sorts
      // after. Example: tied entries with values 0 and 2 and the flag true give 1 for the 0 entry,
      // so it sorts last.
      if (Owner.fUnselectablePrecedenceB &&
          ((int)Selectable) < ((int)other.Selectable)) return 1;
      if (!Owner.fUnselectablePrecedenceB &&
          ((int)Selectable) > ((int)other.Selectable)) return 1;
      // Reached when the Selectable values differ and the active rule above did not apply, so this
      // entry sorts before the other.
      return -1;
    }
    
    /// <summary>
    /// Simple hashcode generator based on the StartDate
    /// </summary>
    public override int GetHashCode() {
      // Entries that are equal under Equals share a StartDate and therefore a DayOfYear, which
      // keeps hash codes consistent with Equals. Dates in different years with the same day number
      // share a hash.
      return StartDate.DayOfYear;
    }

    /// <summary>
    /// ICloneable support.
    /// </summary>
    public abstract object Clone();
    /// <summary>
    /// Finishes a subclass Clone after that subclass's constructor has copied the dates, Selectable
    /// and text fields. It adds each TimeRow of this entry to the new entry's Rows and copies
    /// Enabled. If this entry never created its Rows, the clone's Rows is not created either.
    /// DataSourceRow and IsSetup are not carried over here.
    /// </summary>
    protected void CloneRemainder( BaseSpecialDate pNewBSD ) {
      if (fRows!=null) {
        foreach (TimeRow tr in fRows) {
          pNewBSD.Rows.Add( tr );
        }
      }
      pNewBSD.Enabled = Enabled;
    }

    /// <summary>
    /// Wraps CompareTo
    /// </summary>
    public override bool Equals( object pOtherDate ) {
      // Equality follows the sort order rather than comparing every field. A null argument is
      // never equal, because CompareTo returns 1 for it.
      return CompareTo( pOtherDate ) == 0;
    }
    #endregion

    #region Properties

    /// <summary>
    /// The StartDate.
    /// </summary>
    [ Category("Data"),
      DefaultValue( typeof( DateTime ), ""),
      Description( "The start date.")
    ]
    public virtual DateTime StartDate {
      get { return fStartDate; }
      set {
         fStartDate = value;
      }
    }
    /// <summary>
    ///  [Include in API Documentation]
    /// </summary>
    [ DefaultValue( typeof( DateTime ), ""),
      Browsable( false ),
      Obsolete( "New property name: StartDate. This name still works for SET but not for GET.") ,
      EditorBrowsable( EditorBrowsableState.Never )
    ]
    public DateTime xStartDate {
      // Reads as DateTime.MinValue whatever is stored, and only the setter reaches StartDate, so
      // code that needs the value must read StartDate.
      get { return DateTime.MinValue; }
      set { StartDate = value; }
    }
    
    /// <summary>
    /// The EndDate.
    /// </summary>
    [ Category("Data"),
      DefaultValue( typeof( DateTime ), ""),
      Description( "The end date.")]
    public virtual DateTime EndDate {
      get { return fEndDate; }
      set {
         fEndDate = value;
      }
    }
    /// <summary>
    /// [Include in API Documentation]
    /// </summary>
    [ DefaultValue( typeof( DateTime ), ""),
      Browsable( false ),
      Obsolete( "New property name: EndDate. This name still works for SET but not for GET."),
      EditorBrowsable( EditorBrowsableState.Never )
    ]
    public DateTime xEndDate {
      get { return DateTime.MinValue; }
      set { EndDate = value;  }
    }

    /// <summary>
    /// Selectable. Set it to Unselectable, Selectable or Suggested. Suggested only support in SpecialSingleDate class. 
    /// </summary>
    [ Category("Behavior"),
      DefaultValue( SelectableState.Unselectable ),
      Description( "Determines whether the dates are off limits, selectable, or selectable and on the context menu.")
    ]
    public virtual SelectableState Selectable {
      get { return fSelectable; }
      set { fSelectable = value; }
    }
    /// <summary>
    /// [Include in API Documentation]
    /// </summary>
    [ DefaultValue( SelectableState.Unselectable ),
      Browsable( false ),
      Obsolete( "New property name: Selectable. This name still works for SET but not for GET."),
      EditorBrowsable( EditorBrowsableState.Never )
    ]
    public SelectableState xSelectable {
      // Returns Unselectable whatever is stored, and only the setter forwards to Selectable.
      get { return SelectableState.Unselectable; }
      set { Selectable = value; }
    }

    /// <summary>
    /// Label.  If its not empty, its used as the tooltip.
    /// </summary>
    [ Localizable( true ),
      Category("Day Cell Appearance"),
      DefaultValue( "" ),
      Description( "An optional label for the date. If assigned, it is used as a tooltip on a Day Cell, in the {LABEL} token for a Day Cell, part of UnselectableDatesValidator's ErrorMessage and as the name in the Context Menu."),
      Editor( typeof( StringTypeEditor ), typeof( UITypeEditor ) )
    ]
    public virtual string Label {
      get { return fLabel; }
      // Trims leading and trailing whitespace, so "  Holiday " is stored as "Holiday". Name and
      // any caller testing Label.Length see the trimmed text.
      set { fLabel = value.Trim(); }
    }
    /// <summary>
    /// [Include in API Documentation]
    /// </summary>
    [ DefaultValue( "" ),
      Browsable( false ),
      Obsolete( "New property name: Label. This name still works for SET but not for GET."),
      EditorBrowsable(EditorBrowsableState.Never)
    ]
    public string xLabel {
      get { return ""; }
      set { Label = value; }
    }

    /// <summary>
    /// Description. See the explaination for the Description property of the DayCellFormatter and ExpandedDateFormatter.
    /// </summary>
    [ Localizable( true ),
      Category("Day Cell Appearance"),
      DefaultValue( "" ),
      Description( "An optional Description for the date shown in the formatted date cell. Appears when using the Format property of a DayCellFormatter or ExpandedDateFormatter is \"Description\" and in the {DESC} token of formatted date cells."),
      Editor( typeof( StringTypeEditor ), typeof( UITypeEditor ) )
    ]
    public virtual string Description {
      get { return fDescription; }
      // Trimmed like Label. MergeDescriptions appends to this value through the same setter, so
      // the merged result is trimmed as a whole.
      set { fDescription = value.Trim(); }
    }
    /// <summary>
    /// [Include in API Documentation]
    /// </summary>
    [ DefaultValue( "" ),
      Browsable( false ),
      Obsolete( "New property name: Description. This name still works for SET but not for GET."),
      EditorBrowsable(EditorBrowsableState.Never)
    ]
    public string xDescription {
      get { return ""; }
      set { Description = value; }
    }
    
    
    /// <summary>
    /// CssClass. If not set, calls Format.CssClass(DateState) to get the CssClass used
    /// for this date.
    /// </summary>
    [ DefaultValue( "" ),
      Category("Day Cell Appearance"),
      Description( "The style sheet class name of a Day cell when the date is in the current month viewed. Several styles are predefined in SpecialDates.css: DES_SDSelectable1, DES_SDSelectable2, DES_SDUnselectable1, and DES_SDUnselectable2."),
      Editor( typeof( StringTypeEditor ), typeof( UITypeEditor ) )
    ]
    public virtual string CssClass {
      get { return fCssClass; }
      set { fCssClass = value; }
    }
    /// <summary>
    /// [Include in API Documentation]
    /// </summary>
    [ DefaultValue( "" ),
      Browsable( false ),
      Obsolete( "New property name: CssClass. This name still works for SET but not for GET."),
      EditorBrowsable(EditorBrowsableState.Never)
    ]
    public string xCssClass {
      get { return ""; }
      set { CssClass = value; }
    }


    /// <summary>
    /// OtherMonthCssClass. If not set, calls Format.CssClass( DateState.OtherMonthDay ) to get the CssClass used
    /// for this date.
    /// </summary>
    [ DefaultValue( "" ),
      Category("Day Cell Appearance"),
      Description( "The style sheet class name of a Day cell when the date is not in the current month viewed.  Several styles are predefined in SpecialDates.css: DES_SDSelectableOM1, DES_SDSelectableOM2, DES_SDUnselectableOM1, and DES_SDUnselectableOM2."),
      Editor( typeof( StringTypeEditor ), typeof( UITypeEditor ) )
    ]
    public virtual string OtherMonthCssClass {
      get { return fOtherMonthCssClass; }
      set { fOtherMonthCssClass = value; }
    }
    /// <summary>
    /// [Include in API Documentation]
    /// </summary>
    [ DefaultValue( "" ),
      Browsable( false ),
      Obsolete( "New property name: OtherMonthCssClass. This name still works for SET but not for GET."),
      EditorBrowsable(EditorBrowsableState.Never)
    ]
    public string xOtherMonthCssClass {
      get { return ""; }
      set { OtherMonthCssClass = value; }
    }


    /// <summary>
    /// DayCellFormatting. If its assigned, its used for formatting (ignore all others).
    /// Ignored when format=DateFormat or Description.
    /// Contains an HTML fragment including {0} and {1} for the replacement tokens
    /// </summary>
    [ Localizable( true ),
      Category("Day Cell Appearance"),
      DefaultValue( "" ),
      Description( "Supply HTML formatting for this date. Also see Calendar.DayCellFormatter and Calendar.ExpandedDateFormatter.. When assigned, the calendar day is inserted in to the token {0}. Label is inserted into the token {1}. This must contain valid HTML."),
      Editor( typeof( StringTypeEditor ), typeof( UITypeEditor ) )
    ]
    public virtual string DayCellFormatting {
      get { return fDayCellFormatting; }
      set {
        // Trims the text and turns every double quote into a single quote, so <span
        // class="x">{0}</span> is stored as <span class='x'>{0}</span>.
        fDayCellFormatting = value.Trim().Replace( "\"", "'" );
      }
    }
    /// <summary>
    /// [Include in API Documentation]
    /// </summary>
    [ DefaultValue( "" ),
      Browsable( false ),
      Obsolete("New property name: DayCellFormatting. This name still works for SET but not for GET."),
      EditorBrowsable(EditorBrowsableState.Never)
    ]
    public string xDayCellFormatting {
      get { return ""; }
      set { DayCellFormatting = value; }
    }

    /// <summary>
    /// TimeSpecial instances.
    /// </summary>
    [ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
      Browsable( false )
    ]
    public TimeRowCollection Rows {
      get {
        // Created on first read, so reading Rows on an entry with no time rows allocates an empty
        // collection. RowsIsEmpty and CloneRemainder test fRows instead, which avoids that
        // allocation.
        if (fRows==null) fRows = new TimeRowCollection();
        return fRows;
      }
    }

    /// <summary>
    /// [Include in API Documentation]
    /// </summary>
    [ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
      Browsable( false ),
      Obsolete( "New property name: Rows. This name still works."),
      EditorBrowsable(EditorBrowsableState.Never)
    ]
    public TimeRowCollection xRows {
      // Unlike most of the x-aliases, this getter reads through to Rows, so it also creates the
      // collection on first read.
      get { return Rows; }
    }
    
    /// <summary>
    /// RowsIsEmpty. True if Rows is empty or doesn't exist.
    /// </summary>
    protected internal bool RowsIsEmpty {
      // Tests the field rather than Rows, so the check never creates the collection.
      get { return fRows == null || fRows.Count == 0; }
    }
    
    /// <summary>
    /// IsSetup returns true if the instance has been initialized.
    /// </summary>
    [ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    Browsable( false )
  ]
    public virtual bool IsSetup {
      get { return fIsSetup; }
      // The setter ignores the assigned value and stores true, so through this property or
      // xIsSetupB the flag can only go from false to true.
      set { fIsSetup = true; }
    }
    /// <summary>
    /// [Include in API Documentation]
    /// </summary>
    [ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
      Browsable( false ),
      Obsolete( "New property name: IsSetup. This name still works."),
      EditorBrowsable(EditorBrowsableState.Never)
    ]
    public bool xIsSetupB {
      // Reads through to IsSetup. Its setter, like IsSetup's, stores true whatever value is
      // assigned.
      get { return IsSetup; }
      set { IsSetup = true; }
    }

    /// <summary>
    /// Is this entry enabled? Default is True.
    /// </summary>
    [ Browsable( false ),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
    public virtual bool Enabled {
      get { return fEnabled; }
      set { fEnabled = value; }
    }
    
    /// <summary>
    /// If a row is loaded from a DataSource, this holds the row.
    /// Otherwise, its null.
    /// </summary>
    [ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
      Browsable( false )
    ]
    public virtual object DataSourceRow {
      get { return fDataSourceRow; }
      set { fDataSourceRow = value; }
    }
    /// <summary>
    /// [Include in API Documentation]
    /// </summary>
    [ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
      Browsable( false ),
      Obsolete( "New property name: DataSourceRow. This name still works."),
      EditorBrowsable(EditorBrowsableState.Never)
    ]
    public object xDataSourceRow {
      get { return DataSourceRow; }
      set { DataSourceRow = value; }
    }

    /// <summary>
    /// Name. The display name of this special date in an editor.
    /// Derived classes can provide their own versions of this, especially if they
    /// don't have an EndDate
    /// </summary>
    [ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
      Browsable( false ),
      EditorBrowsable( EditorBrowsableState.Never )
    ]
    public virtual string Name {
      // Builds the editor text from the parts that are set. It starts with StartDate as a
      // current-culture short date, then adds "- " and EndDate when EndDate is set and differs
      // from StartDate, then adds Label. A range with a label gives "start - end Label". An entry
      // with no start date and no label gives [Assign a date].
      get {
        //Include the StartDate and EndDate if they are set.
        string s = "";
        // DateTime.MinValue serves as the unset marker, matching the field defaults below. An
        // unset StartDate also hides EndDate from the name.
        if (StartDate!=DateTime.MinValue) {
          s += StartDate.ToShortDateString() + " ";
          if (EndDate!=DateTime.MinValue &&
              StartDate!=EndDate)
           s += "- " + EndDate.ToShortDateString() + " ";
        }
        // Label is already trimmed by its setter, so a label made only of whitespace adds nothing
        // here.
        if (Label.Length>0)
          s += Label;

        if (s.Length==0)
          return "[Assign a date]";
        return s;
      }
    }
    #endregion Properties

    #region Fields
    /// <summary>
    /// MinValue means no date has been assigned, and Name relies on that meaning.
    /// </summary>
    protected DateTime fStartDate = DateTime.MinValue;
    protected DateTime fEndDate = DateTime.MinValue;
    /// <summary>
    /// Matches the DefaultValue attributes on Selectable and its alias.
    /// </summary>
    protected SelectableState fSelectable = SelectableState.Unselectable;
    protected string fLabel = "";
    protected string fDescription = "";
    protected string fCssClass = "";
    protected string fOtherMonthCssClass = "";
    protected string fDayCellFormatting = "";

    // These are not the same as what ListControls can have. Those play a
    // role with data binding.
    protected TimeRowCollection fRows;

    //has been initialized with runtime overrides
    //used internally!
    //Don't allow any design-time persistence of its value
    protected bool fIsSetup=false;
    /// <summary>
    /// New entries start enabled, and CloneRemainder copies this flag to clones.
    /// </summary>
    protected bool fEnabled = true;

    // holds the row from a datasource, if assigned.
    protected object fDataSourceRow = null;
    
    #endregion
    #region Methods

    /// <summary>
    /// Constructors
    /// </summary>
    public BaseSpecialDate() {
    }
    public BaseSpecialDate(DateTime pStartDate,
                                 DateTime pEndDate,
                                 SelectableState pSelectable) {
      // Values are assigned through the virtual properties, so a subclass override, such as the
      // Suggested check in SpecialDateRange and SpecialDayOfWeek, already runs while this base
      // constructor executes.
      StartDate = pStartDate;
      EndDate = pEndDate;
      Selectable = pSelectable;
    }
    public BaseSpecialDate(DateTime pStartDate,
                                 DateTime pEndDate,
                                 SelectableState pSelectable,
                                 string pLabel) {
      StartDate = pStartDate;
      EndDate = pEndDate;
      Selectable = pSelectable;
      // The Label setter trims its input, so the stored label can differ from pLabel.
      Label = pLabel;
    }
    public BaseSpecialDate(DateTime pStartDate,
                                 DateTime pEndDate,
                                 SelectableState pSelectable,
                                 string pLabel, string pCssClass,
                                string pOtherMonthCssClass,
                                string pDayCellFormatting){
      StartDate = pStartDate;
      EndDate = pEndDate;
      Selectable = pSelectable;
      Label = pLabel;
      CssClass = pCssClass;
      OtherMonthCssClass = pOtherMonthCssClass;
      DayCellFormatting = pDayCellFormatting;
    }
    public BaseSpecialDate(DateTime pStartDate,
                            DateTime pEndDate,
                            SelectableState pSelectable,
                            string pLabel,
                            string pDescription, string pCssClass, 
                            string pOtherMonthCssClass,
                            string pDayCellFormatting){
      StartDate = pStartDate;
      EndDate = pEndDate;
      Selectable = pSelectable;
      Label = pLabel;
      Description = pDescription;
      CssClass = pCssClass;
      OtherMonthCssClass = pOtherMonthCssClass;
      DayCellFormatting = pDayCellFormatting;
    }

    /// <summary>
    /// MergeDescriptions
    /// Handles merging descriptions.
    /// </summary>
    /// <param name="pNewDescription"></param>
    public virtual void MergeDescriptions( string pNewDescription ) {
      // Joins descriptions with the {|} separator. Merging B into an empty Description gives B,
      // and merging C after that gives B{|}C. An empty new description leaves Description
      // unchanged.
      if (pNewDescription.Length>0) {
        if (Description.Length==0)
          Description = pNewDescription;
        else
          Description += "{|}" + pNewDescription;
      }
    }

    
    /// <summary>
    /// AddTimeRow - adds a row to this Special Date instance.
    /// You can supply:
    /// 0 to 3 tokens and their values.
    /// 1. a TimeSpan or DateTime variable
    ///
    /// Get the TimeRow so you can use it for future reference in GetTimeRow.
    /// </summary>
    public virtual TimeRow AddTimeRow( TimeSpan pTime,
                                      string pTimeDataToken1, object pTimeDataValue1,
                                      string pTimeDataToken2, object pTimeDataValue2,
                                      string pTimeDataToken3, object pTimeDataValue3 ) {
      // A token/value pair is stored only when the token is non-empty and the value non-null. The
      // shorter overloads use this rule to skip unused pairs by passing an empty token and null.
      TimeRow tr = new TimeRow(pTime);
      if (pTimeDataToken1.Length>0 && pTimeDataValue1!=null)
        tr.SetValue( pTimeDataToken1, pTimeDataValue1 );
      if (pTimeDataToken2.Length>0 && pTimeDataValue2!=null)
        tr.SetValue( pTimeDataToken2, pTimeDataValue2 );
      if (pTimeDataToken3.Length>0 && pTimeDataValue3!=null)
        tr.SetValue( pTimeDataToken3, pTimeDataValue3 );

      // Added through Rows, which creates the collection on first use.
      Rows.Add( tr );
      return tr;
    }
    public virtual TimeRow AddTimeRow( TimeSpan pTime,
                                      string pTimeDataToken1, object pTimeDataValue1,
                                      string pTimeDataToken2, object pTimeDataValue2 ) {
      // Fills the third pair with an empty token and null, so AddTimeRow skips it.
      return AddTimeRow(pTime, pTimeDataToken1, pTimeDataValue1,
                        pTimeDataToken2, pTimeDataValue2,
                        "",null );
    }
    public virtual TimeRow AddTimeRow( TimeSpan pTime,
                                      string pTimeDataToken1, object pTimeDataValue1 ) {
      // Both unused pairs are passed as an empty token and null, so only the first pair can be
      // stored.
      return AddTimeRow(pTime, pTimeDataToken1, pTimeDataValue1,
                        "",null,
                        "", null );
    }
    public virtual TimeRow AddTimeRow( DateTime pDateTime,
                                        string pTimeDataToken1, object pTimeDataValue1,
                                        string pTimeDataToken2, object pTimeDataValue2,
                                        string pTimeDataToken3, object pTimeDataValue3 ) {
      // Only the time of day is kept and the date part of pDateTime is dropped, so 3:30 PM on any
      // day becomes a TimeSpan of 15:30.
      return AddTimeRow(pDateTime.TimeOfDay, pTimeDataToken1, pTimeDataValue1,
                        pTimeDataToken2, pTimeDataValue2, 
                        pTimeDataToken3,pTimeDataValue3 );
    }
    public virtual TimeRow AddTimeRow( DateTime pDateTime,
                                        string pTimeDataToken1, object pTimeDataValue1,
                                        string pTimeDataToken2, object pTimeDataValue2 ) {
      return AddTimeRow(pDateTime.TimeOfDay, pTimeDataToken1, pTimeDataValue1,
                        pTimeDataToken2, pTimeDataValue2,
                        "",null );
    }
    public virtual TimeRow AddTimeRow( DateTime pDateTime,
                                        string pTimeDataToken1, object pTimeDataValue1) {
      return AddTimeRow(pDateTime.TimeOfDay, pTimeDataToken1, pTimeDataValue1,
                        "",null,
                        "", null );
    }


    /// <summary>
    /// GetTimeRow
    /// 
    /// based on the token name and value,
    /// return the TimeRow instance.
    /// </summary>
    public virtual TimeRow GetTimeRow( string pTokenName, object pValue, int pMatchIndex ) {
      // Delegates to the collection's FindByValue and passes pMatchIndex through unchanged.
      // Reading Rows here creates an empty collection if none exists.
      return Rows.FindByValue( pTokenName, pValue, pMatchIndex );
    }
    public virtual TimeRow GetTimeRow( string pTokenName, object pValue ) {
      // The same lookup with a match index of 0.
      return Rows.FindByValue( pTokenName, pValue, 0 );
    }
    #endregion Methods

  }



  /// <summary>
  ///=============================================
  /// Class: SpecialSingleDate
  /// Purpose: A SpecialDate for a single date.
  ///=============================================
  /// </summary>
  public class SpecialSingleDate : BaseSpecialDate {


    /// <summary>
    /// Overrides the base class and makes it fully design time persistable.
    /// </summary>
    [ DefaultValue( typeof( DateTime ), ""),
      Category("Data"),
      Description("The date.")
    ]
    public DateTime DateValue {
      get { return fStartDate; }
      // Writes both fields directly, which keeps the start and end dates equal. This is the
      // persisted form of the date, while StartDate and EndDate are hidden from serialization
      // below.
      set {
         fStartDate = value;
         fEndDate = value;
      }
    }
    /// <summary>
    /// [Include in API Documentation]
    /// </summary>
    [ DefaultValue( typeof( DateTime ), ""),
      Browsable( false ),
      Obsolete( "New property name: DateValue. This name still works for SET but not for GET."),
      EditorBrowsable(EditorBrowsableState.Never)
    ]
    public DateTime xDate {
      // Reads as MinValue like the other obsolete aliases, and only its setter reaches DateValue.
      get { return DateTime.MinValue; }
      set { DateValue = value; }
    }

    /// <summary>
    /// Hide the base class since it can't be persistable.
    /// </summary>
    [ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
      Browsable( false ),
      EditorBrowsable(EditorBrowsableState.Never)
    ]
    public override DateTime StartDate {
      get { return base.StartDate; }
      // Setting StartDate alone leaves EndDate unchanged, unlike setting DateValue.
      set { base.StartDate = value; }
    }
    
    /// <summary>
    /// Hide the base class since it can't be persistable.
    /// </summary>
    [ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
      Browsable( false ),
      EditorBrowsable(EditorBrowsableState.Never)
    ]
    public override DateTime EndDate {
      get { return base.EndDate; }
      set { base.EndDate = value;  }
    }


    /// <summary>
    /// Leaves both dates at MinValue until DateValue is set.
    /// </summary>
    public SpecialSingleDate() {
    }

    /// <summary>
    /// Constructors
    /// </summary>
    public SpecialSingleDate( DateTime pDate)
      : base(pDate, pDate, SelectableState.Unselectable) {
    }
    public SpecialSingleDate( SpecialDates pOwner, DateTime pDate) 
      : base(pDate, pDate, SelectableState.Unselectable) {
      // Within this class only this constructor assigns Owner. Entries built with the other
      // constructors need Owner set before CompareTo meets a tie on start date.
      this.Owner = pOwner;
    }
    public SpecialSingleDate( DateTime pDate, SelectableState pSelectable)
      : base(pDate, pDate, pSelectable) {
    }
    public SpecialSingleDate( DateTime pDate,
                              SelectableState pSelectable,
                              string pLabel )
      : base(pDate, pDate, pSelectable, pLabel) {
    }
    public SpecialSingleDate( DateTime pDate,
                      SelectableState pSelectable,
                      string pLabel,
                      string pCssClass,
                     string pOtherMonthCssClass,
                      string pDayCellFormatting )
        : base(pDate, pDate, pSelectable, pLabel, 
             pCssClass, pOtherMonthCssClass, 
             pDayCellFormatting) {

    }
    public SpecialSingleDate( DateTime pDate,
                              SelectableState pSelectable,
                              string pLabel,
                              string pDescription,
                              string pCssClass,
                         string pOtherMonthCssClass,
                              string pDayCellFormatting )
      : base(pDate, pDate, pSelectable, pLabel, pDescription,
           pCssClass, pOtherMonthCssClass,
           pDayCellFormatting) {
    }



    public override object Clone() {
      // Rebuilds the clone from fStartDate only, so the clone's EndDate equals its StartDate even
      // if EndDate was set separately on this entry. Owner is then copied, and CloneRemainder adds
      // the rows and Enabled.
      SpecialSingleDate newSSD = new SpecialSingleDate( fStartDate, fSelectable, fLabel,
                                                          fDescription,
                                                        fCssClass, fOtherMonthCssClass,
                                                        fDayCellFormatting);
      newSSD.Owner = Owner;
      CloneRemainder( newSSD );
      return newSSD;
    }

  }

  /// <summary>
  ///=============================================
  /// Class: SpecialDateRange
  /// Purpose: A SpecialDate that holds a range of two dates.
  ///=============================================
  /// </summary>
  public class SpecialDateRange : BaseSpecialDate {
    /// <summary>
    /// Override to remove the Suggest option
    /// </summary>
    public override SelectableState Selectable {
      get { return fSelectable; }
      // Suggested is rejected with ArgumentException. Because the base constructors assign through
      // this property, passing Suggested to any SpecialDateRange constructor throws as well.
      set { if (value!=SelectableState.Suggested) fSelectable = value;
            else throw new ArgumentException( "SpecialDateRange does not support the value SelectableState.Suggested.");}
    }

    /// <summary>
    /// Leaves both dates at MinValue and Selectable at Unselectable.
    /// </summary>
    public SpecialDateRange() {
    }

    /// <summary>
    /// Constructors
    /// </summary>
    public SpecialDateRange( DateTime pStartDate, DateTime pEndDate)
      : base( pStartDate, pEndDate, SelectableState.Unselectable) {
    }
    public SpecialDateRange( DateTime pStartDate, DateTime pEndDate,
                              SelectableState pSelectable)
      : base( pStartDate, pEndDate, pSelectable) {
    }
    public SpecialDateRange( DateTime pStartDate, DateTime pEndDate,
                              SelectableState pSelectable,
                              string pLabel )
      : base( pStartDate, pEndDate, pSelectable, pLabel) {
    }
    public SpecialDateRange( DateTime pStartDate, DateTime pEndDate,
                      SelectableState pSelectable,
                      string pLabel,
                      string pCssClass,
                      string pOtherMonthCssClass,
                      string pDayCellFormatting)
        : base( pStartDate, pEndDate, pSelectable, pLabel,
           pCssClass, pOtherMonthCssClass,
           pDayCellFormatting) {

    }
    public SpecialDateRange( DateTime pStartDate, DateTime pEndDate,
                              SelectableState pSelectable,
                              string pLabel,
                              string pDescription,
                              string pCssClass,
                              string pOtherMonthCssClass,
                              string pDayCellFormatting )
      : base(pStartDate, pEndDate, pSelectable, pLabel, pDescription,
           pCssClass, pOtherMonthCssClass, pDayCellFormatting) {
    }

    public override object Clone() {
      // Copies both dates, so unlike SpecialSingleDate the clone keeps its own EndDate.
      SpecialDateRange newSDR = new SpecialDateRange( fStartDate, fEndDate,
                                                      fSelectable, fLabel,
                                                      fDescription,
                                                      fCssClass, fOtherMonthCssClass,
                                                      fDayCellFormatting);
      newSDR.Owner = Owner;
      CloneRemainder( newSDR );
      return newSDR;
    }
  }


  /// <summary>
  ///=============================================
  /// Class: SpecialDayOfWeek
  /// Purpose: applies to specific days of the week (Saturday and Sunday)
  ///  within a date range (optional).
  ///=============================================
  /// </summary>
  public class SpecialDayOfWeek : BaseSpecialDate {
    /// <summary>
    /// Defaults to Sunday, the same value the obsolete xDayOfWeek getter returns.
    /// </summary>
    protected DayOfWeek fDayOfWeek = DayOfWeek.Sunday;

    /// <summary>
    /// Override to remove the Suggest option
    /// </summary>
    public override SelectableState Selectable {
      get { return fSelectable; }
      // Applies the same rule as SpecialDateRange, and it also runs during the base constructor
      // calls below.
      set { if (value!=SelectableState.Suggested) fSelectable = value;
            else throw new ArgumentException( "SpecialDayOfWeek does not support the value SelectableState.Suggested.");}
    }
 
    /// <summary>
    /// DayOfWeek
    /// </summary>
    [ Category("Data"),
      Description( "The day of the week.")
    ]

    public DayOfWeek DayOfWeek {
      get { return fDayOfWeek; }
      set { fDayOfWeek = value; }
    }
    /// <summary>
    /// [Include in API Documentation]
    /// </summary>
    [ DefaultValue( DayOfWeek.Sunday ),
      Browsable( false ),
      Obsolete( "New property name: DayOfWeek. This name still works for SET but not for GET."),
      EditorBrowsable(EditorBrowsableState.Never)
    ]
    public DayOfWeek xDayOfWeek {
      get { return DayOfWeek.Sunday; }
      set { DayOfWeek = value; }
    }


    public SpecialDayOfWeek() {
    }

    /// <summary>
    /// Constructors
    /// </summary>
    public SpecialDayOfWeek( DayOfWeek pDayOfWeek) {
      // Uses the base default constructor, so the dates stay at MinValue and Selectable stays
      // Unselectable.
      this.DayOfWeek = pDayOfWeek;
    }
    public SpecialDayOfWeek( DayOfWeek pDayOfWeek,
                              SelectableState pSelectable)
      : base( DateTime.MinValue, DateTime.MinValue, pSelectable) {
      // Passing MinValue for both dates stores no range. CompareTo then ties all such weekday
      // entries on StartDate and orders them by Selectable only.
      this.DayOfWeek = pDayOfWeek;
    }
    public SpecialDayOfWeek( DayOfWeek pDayOfWeek,
                              SelectableState pSelectable,
                              string pLabel )
      : base( DateTime.MinValue, DateTime.MinValue, pSelectable, pLabel) {
      this.DayOfWeek = pDayOfWeek;
    }
    public SpecialDayOfWeek( DayOfWeek pDayOfWeek,
                      SelectableState pSelectable,
                      string pLabel,
                      string pCssClass,
                      string pOtherMonthCssClass,
                      string pDayCellFormatting)
        : base( DateTime.MinValue, DateTime.MinValue, pSelectable, pLabel,
           pCssClass, pOtherMonthCssClass,
           pDayCellFormatting) {
      this.DayOfWeek = pDayOfWeek;
    }
    public SpecialDayOfWeek( DayOfWeek pDayOfWeek,
                              SelectableState pSelectable,
                              string pLabel,
                              string pDescription,
                              string pCssClass,
                              string pOtherMonthCssClass,
                              string pDayCellFormatting )
      : base(DateTime.MinValue, DateTime.MinValue, pSelectable, pLabel, pDescription,
           pCssClass, pOtherMonthCssClass, pDayCellFormatting) {
      this.DayOfWeek = pDayOfWeek;
    }
	
    // The range versions
    public SpecialDayOfWeek( DayOfWeek pDayOfWeek, DateTime pStartDate, DateTime pEndDate)
    : base( pStartDate, pEndDate, SelectableState.Unselectable) {
      // These overloads differ from the ones above only in storing pStartDate and pEndDate instead
      // of MinValue.
      this.DayOfWeek = pDayOfWeek;
    }
    public SpecialDayOfWeek( DayOfWeek pDayOfWeek, DateTime pStartDate, DateTime pEndDate,
                              SelectableState pSelectable)
      : base( pStartDate, pEndDate, pSelectable) {
      this.DayOfWeek = pDayOfWeek;
    }
    public SpecialDayOfWeek( DayOfWeek pDayOfWeek, DateTime pStartDate, DateTime pEndDate,
                              SelectableState pSelectable,
                              string pLabel )
      : base( pStartDate, pEndDate, pSelectable, pLabel) {
      this.DayOfWeek = pDayOfWeek;
    }
    public SpecialDayOfWeek( DayOfWeek pDayOfWeek, DateTime pStartDate, DateTime pEndDate,
                      SelectableState pSelectable,
                      string pLabel,
                      string pCssClass,
                      string pOtherMonthCssClass,
                      string pDayCellFormatting)
        : base( pStartDate, pEndDate, pSelectable, pLabel,
           pCssClass, pOtherMonthCssClass,
           pDayCellFormatting) {
      this.DayOfWeek = pDayOfWeek;
    }
    public SpecialDayOfWeek( DayOfWeek pDayOfWeek, DateTime pStartDate, DateTime pEndDate,
                              SelectableState pSelectable,
                              string pLabel,
                              string pDescription,
                              string pCssClass,
                              string pOtherMonthCssClass,
                              string pDayCellFormatting )
      : base(pStartDate, pEndDate, pSelectable, pLabel, pDescription,
           pCssClass, pOtherMonthCssClass, pDayCellFormatting) {
      this.DayOfWeek = pDayOfWeek;
    }




    public override object Clone() {
      // Copies the weekday and both dates, so weekday entries with and without a range clone the
      // same way.
      SpecialDayOfWeek newSDoW = new SpecialDayOfWeek( fDayOfWeek,
                                                        fStartDate, fEndDate,
                                                       fSelectable, fLabel,
                                                        fDescription,
                                                      fCssClass, fOtherMonthCssClass,
                                                      fDayCellFormatting);
      newSDoW.Owner = Owner;
      CloneRemainder( newSDoW );
      return newSDoW;
    }

    /// <summary>
    /// Name
    /// For SpecialDayOfWeek
    /// </summary>
    public override string Name {
      get {
        // Replaces the date-based base name. DayOfWeek.Saturday with the label Closed gives
        // Saturday Closed, and an empty label leaves a trailing space. Dates never appear, and
        // neither does [Assign a date].
        return DayOfWeek.ToString() + " " + Label;
      }
    }
  }
}
