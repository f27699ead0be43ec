/*
 * Implements the server side of an ASP.NET date entry text box. It keeps the edited date as a
 * DateTime in which DateTime.MinValue means blank, and converts between that date and the box's
 * text through a type converter that each subclass supplies. The same value is also offered as a
 * nullable, as a bindable object and as a string. Most other members configure the keyboard
 * commands, context menu entries and hint text, each with a display name, a key list and a lookup
 * ID that is resolved once and then cached. ApplyPropertiesToControls fills a blank box, strips
 * colliding command keys and builds the hint before the menu and key map read those cached
 * strings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Security.Permissions;
using System.Text.RegularExpressions;
namespace GarlaNia.DES {
  /// <summary>
  /// Lists the property categories in the order the designer shows them; every Category attribute
  /// used in this class names one of these entries.
  /// </summary>
  [ CategoryOrder( "Control ID|Data|Date Formatting|Date Range|Appearance|Popup Calendar|Context Menu|Help Button|Hint|Commands|Editing|AutoPostBack|Value When Blank|Tab To Next Control|Behavior|ToolTip|Layout|Client Side Functions|Accessibility" ) ]
  [ System.Web.UI.ControlValueProperty("DateBindable")]
  [ System.ComponentModel.Designer( typeof( BaseDateTextBoxDesigner ))]
  [ ToolboxBitmap( typeof( Calendar ), "DateAndTime.DateTextBox.bmp" ) ] 
  public abstract class BaseDateTextBox : BaseDateAndTimeTextBoxes {
    /// <summary>
    /// Starts as true to match the DefaultValue(true) on MonthNamesUppercase; GetDataType copies it
    /// into the converter.
    /// </summary>
    protected bool fMonthNamesUppercase = true;
    #region fields
    /// <summary>
    /// Copied into the converter by GetDataType, so the DateFormat setter discards the cached
    /// converter when this changes.
    /// </summary>
    protected EntryDateFormat  fDateFormat;
    protected AllowMonthNames fAllowMonthNames;
    /// <summary>
    /// Cached date, valid only while fUseDateValue is true; MinValue is the blank sentinel
    /// everywhere in this class.
    /// </summary>
    private System.DateTime fDateValue = System.DateTime.MinValue;
    /// <summary>
    /// True when fDateValue is the current date. The Text setter clears it, so the next DateValue
    /// read parses the text again through GetValue instead of returning a stale date.
    /// </summary>
    private bool fUseDateValue;
    /// <summary>
    /// Chooses what DateBindable returns and how it treats dates at or below SqlDateTime.MinValue;
    /// Normal applies no SQL adjustment.
    /// </summary>
    protected BindMode fDateBindableMode;
    /// <summary>
    /// Set false when the text could not be turned into a date (the DateValue getter and
    /// CleanupTextProperty), and set true when a date is assigned or Text is replaced.
    /// </summary>
    private bool fIsValid = true;
    /// <summary>
    /// MinValue means no fixed today. ApplyPropertiesToControls then falls back to DateTime.Today
    /// for InitiallyBlankRule.Today.
    /// </summary>
    protected System.DateTime fTodaysDate = System.DateTime.MinValue;
    /// <summary>
    /// MinValue means no special date. The Special key command and its hint entry are then left
    /// out, and InitiallyBlankRule.Special leaves the box blank.
    /// </summary>
    protected System.DateTime fSpecialDate = System.DateTime.MinValue;
    /// <summary>
    /// For both bounds, MinValue turns off that side of the check in TestMinMaxRange.
    /// </summary>
    protected System.DateTime fMinDate = System.DateTime.MinValue;
    protected System.DateTime fMaxDate = System.DateTime.MinValue;
    protected InitiallyBlankRule fInitiallyBlankRule;
    
    /// <summary>
    /// Link back to the control whose range this box ends; set internally and exposed only through
    /// RangeStartControl.
    /// </summary>
    private BaseDateTextBox fRangeStartControl;
    /// <summary>
    /// Created on first use by the RangeEndConnection getter; read it through that property, since
    /// the field itself can still be null.
    /// </summary>
    protected BaseDateTextBoxControlConnection fRangeEndConnection;
    private short fRangeMinDays;
    protected bool fRangeFillInBlank;
    protected bool fRangeEndSetsMinDate;
    /// <summary>
    /// Matches the DefaultValue text on RangeMinErrorMsg, so the designer does not serialize the
    /// unchanged message.
    /// </summary>
    protected string fRangeMinErrorMsg = "The second date must not be set below the first date.";
    protected string fRangeMinErrorMsgLookupID = "";

    /// <summary>
    /// Display names for the commands. Each is paired with a LookupID, and both are handed to
    /// StringLookup by the matching GetLookedUp method.
    /// </summary>
    protected string fTodayCommandName = "Today";
    protected string fTodayCommandNameLookupID = "";
    protected string fSpecialCommandName = "Special";
    protected string fSpecialCommandNameLookupID = "";
    protected string fPrevDayCommandName = "Previous Day";
    protected string fPrevDayCommandNameLookupID = "";
    protected string fNextDayCommandName = "Next Day";
    protected string fNextDayCommandNameLookupID = "";
    protected string fPrevMonthCommandName = "Previous Month";
    protected string fPrevMonthCommandNameLookupID = "";
    protected string fNextMonthCommandName = "Next Month";
    protected string fNextMonthCommandNameLookupID = "";
    protected string fPrevYearCommandName = "Previous Year";
    protected string fPrevYearCommandNameLookupID = "";
    protected string fNextYearCommandName = "Next Year";
    protected string fNextYearCommandNameLookupID = "";
    protected string fPopupCommandName = "Calendar";
    protected string fPopupCommandNameLookupID = "";

    /// <summary>
    /// Default key lists: key names separated by spaces, with modifiers joined by a plus sign as in
    /// CTRL+T. Both year commands start with empty lists.
    /// </summary>
    private string fTodayCommandKeys = "T CTRL+T";
    protected string fTodayCommandKeysLookupID = "";
    private string fSpecialCommandKeys = "S CTRL+S";
    protected string fSpecialCommandKeysLookupID = "";
    private string fPrevDayCommandKeys = "DOWN , - <";
    protected string fPrevDayCommandKeysLookupID = "";
    private string fNextDayCommandKeys = "UP . + >";
    protected string fNextDayCommandKeysLookupID = "";
    private string fPrevMonthCommandKeys = "PAGEDOWN";
    protected string fPrevMonthCommandKeysLookupID = "";
    private string fNextMonthCommandKeys = "PAGEUP";
    protected string fNextMonthCommandKeysLookupID = "";
    private string fPrevYearCommandKeys = "";
    protected string fPrevYearCommandKeysLookupID = "";
    private string fNextYearCommandKeys = "";
    protected string fNextYearCommandKeysLookupID = "";
    protected string fPopupCommandKeys = "C";
    protected string fPopupCommandKeysLookupID = "";
    private bool fShowErrorOnPopupB = true;
    /// <summary>
    /// Caches filled on the first call of the matching GetLookedUp method; null means not yet
    /// looked up. Nothing in this class resets them, so a name, key list or LookupID changed after
    /// the first lookup does not reach later callers.
    /// </summary>
    protected string fLookedupRangeMinErrorMsg;
    protected string fLookedupTodayCommandName;
    protected string fLookedupSpecialCommandName;
    protected string fLookedupPrevDayCommandName;
    protected string fLookedupNextDayCommandName;
    protected string fLookedupPrevMonthCommandName;
    protected string fLookedupNextMonthCommandName;
    protected string fLookedupPrevYearCommandName;
    protected string fLookedupNextYearCommandName;
    protected string fLookedupPopupCommandName;
    protected string fLookedupTodayCommandKeys;
    protected string fLookedupSpecialCommandKeys;
    protected string fLookedupPrevDayCommandKeys;
    protected string fLookedupNextDayCommandKeys;
    protected string fLookedupPrevMonthCommandKeys;
    protected string fLookedupNextMonthCommandKeys;
    protected string fLookedupPrevYearCommandKeys;
    protected string fLookedupNextYearCommandKeys;
    protected string fLookedupPopupCommandKeys;
    #endregion

    /// <summary>
    /// Sets the entry-pattern text to the same value as the DefaultValue on AutoHintEntryPattern,
    /// so the designer sees it as unchanged.
    /// </summary>
    public BaseDateTextBox() : base() {
      this.AutoHintEntryPattern = "Date format: {0}";
    }


    [ Category( "Date Formatting"), OrderedPropertyTabRules( OrderedPropertyTabImportance.Recommended, 0),
      Description( "Determine whether to use the ShortDatePattern or LongDatePattern. If using the LongDatePattern, use abbreviated or full month names." ),
      DefaultValue( EntryDateFormat.Short ) ]
    public virtual EntryDateFormat DateFormat {
      get { return fDateFormat; }
      // Only a real change discards the cached converter. GetDataType copies DateFormat into the
      // converter, so keeping the old one would format with the previous setting.
      set { 
        if (value != fDateFormat ) { 
          fDateFormat = value;
          fDESTypeConverter = null;
        }
      }
    }

    /// <summary>
    /// Write-only alias for old markup: SET forwards to DateFormat, while GET returns Short
    /// whatever the current format is.
    /// </summary>
    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ) ]
    [ Obsolete( "New property name: DateFormat. This name still works for SET but not for GET." ) ]
    [ DefaultValue( EntryDateFormat.Short )]
    public EntryDateFormat xDateFormat {
      get { return EntryDateFormat.Short; }
      set { this.DateFormat = value; }
    }
    
    [ Category( "Date Formatting" ), OrderedPropertyTabRules( OrderedPropertyTabImportance.Recommended, 10),
      Description( "When DateFormat=Short, allow the entry and display of the month name." ),
      DefaultValue( AllowMonthNames.No ) ]
    public virtual AllowMonthNames AllowMonthNames {
      get { return fAllowMonthNames; }
      set { 
        // Same pattern as DateFormat: the converter gets a copy of this setting, so a change drops
        // the cached one.
        if (value != fAllowMonthNames ) { 
          fAllowMonthNames = value;
          fDESTypeConverter = null;
        }
      }
    }

    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ) ]
    [ Obsolete( "New property name: AllowMonthNames. This name still works for SET but not for GET." ) ]
    [ DefaultValue( AllowMonthNames.No )]
    public AllowMonthNames xAllowMonthNames {
      // GET returns AllowMonthNames.No regardless of state; only the setter reaches the real
      // property.
      get { return AllowMonthNames.No; }
      set { this.AllowMonthNames = value; }
    }


    [ Category( "Date Formatting" ), OrderedPropertyTabRules( OrderedPropertyTabImportance.RarelyUsed, 20),
      Description( "When AllowMonthNames=Show, this determines if the month names are shown in uppercase or normal." ),
      DefaultValue( true ) ]
    public virtual bool MonthNamesUppercase {
      get { return fMonthNamesUppercase; }
      set { 
        // A change drops the cached converter because GetDataType copies MonthNamesUppercase into
        // it.
        if (value != fMonthNamesUppercase ) { 
          fMonthNamesUppercase = value;
          fDESTypeConverter = null;
        }
      }
    }

    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ) ]
    [ Obsolete( "New property name: MonthNamesUppercase. This name still works for SET but not for GET." ) ]
    [ DefaultValue( true ) ]
    public Boolean xMonthNamesUppercaseB {
      get { return true; }
      set { this.MonthNamesUppercase = value; }
    }


    [ Category( "Data" ), OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 0),
      Description( "The date that you are editing. If DataBinding to the date, consider DateBindable." ),
      DefaultValue( typeof( System.DateTime ), "" ),
      MergableProperty( false ), Bindable( true ) ]
    public virtual System.DateTime DateValue {
      // Returns the cached date when there is one. Otherwise it asks the base GetValue to parse
      // the current text. A non-null result is cached and marked valid. A null result, whatever
      // its cause, reads as MinValue and marks the box invalid, so blank text and unreadable text
      // look the same to callers.
      get {
        if (fUseDateValue) 
          return fDateValue;
        else {
          object vValue = this.GetValue();
          if (vValue != null) {
            fUseDateValue = true;
            fDateValue = (DateTime)vValue;
            fIsValid = true;
            return fDateValue;
          }
          else {
            fIsValid = false;
            return System.DateTime.MinValue;
          }
        }
      }
      // Assigning MinValue blanks the text rather than formatting a date, which is how callers
      // clear the box. In both branches the value is cached, so the next read returns it without
      // parsing the text again.
      set  { 
        if (value != System.DateTime.MinValue) 
          this.SetValue( value );
        else 
          base.Text = "";
        fDateValue = value;
        fUseDateValue = true;
        fIsValid = true;
      }
    }

    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ) ]
    [ Obsolete( "New property name: DateValue. This name still works for SET and GET." ) ]
    [ DefaultValue( typeof( System.DateTime ), "" ) ]
    public System.DateTime xDate {
      // Unlike most aliases here, both GET and SET pass through to DateValue.
      get { return DateValue; }
      set {DateValue = value;}
    }

    
    [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ), Bindable( true ) ]
    public virtual System.Nullable<DateTime> DateNullable {
      // Maps the MinValue sentinel to null in both directions. A stored DateTime.MinValue
      // therefore reads back as null and cannot be told apart from a blank box.
      get {
        if (DateValue == System.DateTime.MinValue)
          return null;
        else
          return new Nullable<DateTime>( DateValue );
      }
      set  { 
        if (value.HasValue) 
          this.DateValue = value.Value;
        else 
          this.DateValue = System.DateTime.MinValue;
      }
    }
    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ),
    Obsolete( "New property name: DateNullable. This name still works for SET but not for GET." ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
    public System.Nullable<DateTime> xDateNullable {
      // Both accessors forward, so this alias still reads the current value.
      get { return DateNullable; }
      set { DateNullable = value; }
    }



    [ Category( "Data" ), OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 10),
      Description( "The date that you are editing. Use with databinding (DateBindable=<%# code %>) and programmatic assignment only. It allows multiple types: DateTime, SqlDateTime, null, string, or System.DbNull.Value." ),
      DefaultValue( typeof( System.DateTime ), "" ),
      TypeConverter( typeof( TypelessTypeConverter ) ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ), Bindable( true ) ]
    public virtual object DateBindable {
      get {
        // In SqlTypes mode a blank box reads as DBNull.Value; in Normal and TwoWay it reads as
        // null.
        if (DateValue == System.DateTime.MinValue) {
          if (fDateBindableMode == BindMode.SqlTypes)
            return System.DBNull.Value;
          else
            return null;
        } else {
          switch (fDateBindableMode) {
            case BindMode.Normal:
              return this.DateValue;
            case BindMode.TwoWay:
              // TwoWay still returns a DateTime but raises anything below SqlDateTime.MinValue to
              // that minimum's DateTime value, so a SQL datetime column can hold it. A date in
              // year 1700, for example, comes back as SqlDateTime.MinValue.Value.
              if (this.DateValue < System.Data.SqlTypes.SqlDateTime.MinValue.Value) 
                return System.Data.SqlTypes.SqlDateTime.MinValue.Value;
              else
                return this.DateValue;
            case BindMode.SqlTypes:
              // SqlTypes returns SqlDateTime structs. A date below the SQL range becomes
              // SqlDateTime.MinValue itself rather than its DateTime value.
              if (this.DateValue < System.Data.SqlTypes.SqlDateTime.MinValue.Value) 
                return System.Data.SqlTypes.SqlDateTime.MinValue;
              else  
                return new System.Data.SqlTypes.SqlDateTime( this.DateValue );
          }
          // Reached only for a mode value not named in the switch; it falls back to the plain
          // date.
          return this.DateValue;
        }
      }
      set {
        // The accepted inputs are null, DBNull.Value, DateTime, SqlDateTime and string; every
        // other type throws an ArgumentException naming the type.
        if (value == null || value == System.DBNull.Value)
          this.DateValue = System.DateTime.MinValue;
        else if (value is System.DateTime) { 
          // Outside Normal mode, a DateTime at or below SqlDateTime.MinValue counts as blank,
          // mirroring the getter. A value read in TwoWay mode as SqlDateTime.MinValue.Value
          // therefore clears the box when bound back, instead of storing that minimum date.
          if (fDateBindableMode != BindMode.Normal) {
            if ((System.DateTime)value <= System.Data.SqlTypes.SqlDateTime.MinValue.Value)
              this.DateValue = System.DateTime.MinValue;
            else
              this.DateValue = (System.DateTime)value;
          } else
            this.DateValue = (System.DateTime)value;
        } else if (value is System.Data.SqlTypes.SqlDateTime) {
          // A null SqlDateTime clears the box, as null and DBNull do.
          if (((System.Data.SqlTypes.SqlDateTime)value).IsNull)
            this.DateValue = System.DateTime.MinValue;
          else
            this.DateValue = ((System.Data.SqlTypes.SqlDateTime)value).Value;
        }
        else if (value is System.String) {
          // Surrounding spaces are dropped first, so a string of only spaces clears the box just
          // as an empty string does.
          string vValue = ((System.String)value).Trim();
          if (vValue.Length == 0)
            this.DateValue = System.DateTime.MinValue;
          else {
            try {
              // Parses with the page culture's DateTimeFormat, not with this control's converter,
              // so month-name settings and the converter's formats play no part here.
              this.DateValue = System.Convert.ToDateTime( vValue, Globals.Page.CultureInfo.DateTimeFormat );
            } catch (Exception) {
              // Any parse failure is replaced with an ArgumentException that quotes the trimmed
              // text and names DateBindable as the parameter.
              throw new System.ArgumentException("The string [" + vValue + "] cannot be converted to a date using the Globals.Page.CultureInfo.DateTimeFormat.ShortDatePattern.", "DateBindable" );
            }
          }
        } else {
          throw new System.ArgumentException( "Cannot use the type [" + value.GetType().FullName + "]. It must be a DateTime, SqlDateTime, null, string, or DbNull.Value", "DateBindable" );
        }
      }
    }

    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ),
      Obsolete( "New property name: DateBindable. This name still works for SET but not for GET." ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
    public virtual object xDateBindable {
      // Both accessors forward, despite the attribute text.
      get { return DateBindable; }
      set { DateBindable = value; }
    }

    [ Category( "Data" ), OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 20),
      Description( "Determines what values are returned by DateBindable. You determine if it returns DateTime or SqlDateTime (minimized to Jan 1, 1753) and when blank or illegal value, null or DBNull.Value." ),
      DefaultValue( BindMode.Normal ) ]
    public virtual BindMode DateBindableMode {
      get { return fDateBindableMode; }
      set { 
        // Stored without discarding the converter, because only DateBindable reads the mode.
        fDateBindableMode = value;
      }
    }

    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ) ]
    [ Obsolete( "New property name: DateBindableMode. This name still works for SET but not for GET." ) ]
    [ DefaultValue( BindMode.Normal ) ]
    public virtual BindMode xDateBindableMode {
      // GET returns Normal whatever mode is set.
      get { return BindMode.Normal; }
      set { this.DateBindableMode = value; }
    }


    public override bool IsValid {
      // A cached date counts as valid, including MinValue assigned to blank the box. Only when no
      // date is cached does the base decide from the text.
      get {
        if (fUseDateValue) {
          return true;
        }
        else 
          return base.IsValid;
      }
    }
    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ),
      Obsolete( "New property name: IsValid. This name still works." ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
    public virtual bool xIsValidDateB {
      // Read-only alias that returns IsValid.
      get { return this.IsValid; }
    }


    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), 
      Obsolete( "New property name: IsEmpty. This name still works." ) ]
    [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
    public virtual bool xIsEmpty {
      get { return this.IsEmpty; }
    }
  
    /// <summary>
    /// A blank box gives an empty string; any other date is formatted by the control's converter.
    /// </summary>
    public virtual string DateValueAsString() {
      if (DateValue == System.DateTime.MinValue)
        return "";
      else 
        return this.DESTypeConverter.ConvertTo( DateValue );
    }

    /// <summary>
    /// Formats any date through the converter. Unlike DateValueAsString, it has no MinValue check.
    /// </summary>
    public virtual string DateTimeToString( DateTime pDateTime ) {
      return this.DESTypeConverter.ConvertTo( pDateTime );
    }

    public virtual System.DateTime StringToDateTime( string pText ) {
      // The converter signals a failed parse by returning null, which is turned into an
      // ArgumentException quoting the text.
      object vDateTime = this.DESTypeConverter.ConvertFrom( pText );
      if (vDateTime != null) 
        return (DateTime)vDateTime;
      else
        throw new System.ArgumentException( "The value [" + pText + "] cannot be converted into a DateTime value using the formatting of this control." );
    }


    /// <summary>
    /// Delegates to Globals.NormalizeDate; this class adds nothing to its rules.
    /// </summary>
    public virtual System.DateTime ObjectToDateTime( object pDate ) {
      return Globals.NormalizeDate( pDate );
    }
    [ EditorBrowsable( EditorBrowsableState.Never ), Obsolete( "New method name: ObjectToDateTime. This name still works." ) ]
    public virtual System.DateTime NormalizeDate( object pDate ) {
      // Old name kept as a pass-through to ObjectToDateTime.
      return this.ObjectToDateTime( pDate );
    }


    [ Category( "Data" ), OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 100),
      Description( "The date for today. The user can use the Today command to instantly assign this value." ),
      DefaultValue( typeof( System.DateTime ), "" ) ]
    public virtual System.DateTime TodaysDate {
      get {return fTodaysDate;}
      // GetDataType copies TodaysDate into the converter, so a real change discards the cached
      // one.
      set  { 
        if (value != fTodaysDate) { 
          fTodaysDate = value;
          fDESTypeConverter = null;
        }
      }
    }
    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), 
      Obsolete( "New property name: TodaysDate. This name still works for SET but not for GET." ), DefaultValue( typeof( System.DateTime ), "" ) ]
    public System.DateTime xTodaysDate {
      get {return System.DateTime.MinValue;}
      set { this.TodaysDate = value; }
    }



    [ Category( "Data" ), OrderedPropertyTabRules( OrderedPropertyTabImportance.Recommended, 110),
      Description( "A date for an event on the calendar. The user can use the Special command to instantly assign this value." ),
      DefaultValue( typeof( System.DateTime ), "" ) ]
    public virtual System.DateTime SpecialDate {
      get {return fSpecialDate;}
      // Stored without dropping the converter, since GetDataType does not copy it. It only gates
      // the Special command and feeds InitiallyBlankRule.Special.
      set {fSpecialDate = value;}
    }
    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), 
      Obsolete( "New property name: SpecialDate. This name still works for SET but not for GET." ), DefaultValue( typeof( System.DateTime ), "" ) ]
    public System.DateTime xSpecialDate {
      get {return System.DateTime.MinValue;}
      set { this.SpecialDate = value; }
    }
    


    [ Category( "Data" ), OrderedPropertyTabRules( OrderedPropertyTabImportance.Recommended, 120),
      Description( "Determines a minimum date allowed in the text box. You must also add a RangeValidator to this text box to report errors and prevent page submission." ),
      DefaultValue( typeof( System.DateTime ), "" ) ]
    public virtual System.DateTime MinDate {
      get {return fMinDate;}
      // Stored only: TestMinMaxRange reads it and nothing in this class blocks typing a date below
      // it.
      set  { fMinDate = value; }
    }
    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), 
      Obsolete( "New property name: MinDate. This name still works for SET but not for GET." ), DefaultValue( typeof( System.DateTime ), "" ) ]
    public System.DateTime xMinDate {
      get {return System.DateTime.MinValue;}
      set { this.MinDate = value; }
    }



    [ Category( "Data" ), OrderedPropertyTabRules( OrderedPropertyTabImportance.Recommended, 130),
      Description( "Determines a maximum date allowed in the text box.  You must also add a RangeValidator to this text box to report errors and prevent page submission." ),
      DefaultValue( typeof( System.DateTime ), "" ) ]
    public virtual System.DateTime MaxDate {
      get {return fMaxDate;}
      // MinValue means no upper bound; TestMinMaxRange skips the check in that case.
      set  { fMaxDate = value; }
    }
    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), 
      Obsolete( "New property name: MaxDate. This name still works for SET but not for GET." ), DefaultValue( typeof( System.DateTime ), "" ) ]
    public System.DateTime xMaxDate {
      get {return System.DateTime.MinValue;}
      set { this.MaxDate = value; }
    }


    /// <summary>
    /// Overridden so that every text assignment drops the cached date. The next DateValue read then
    /// parses the new text, and fIsValid resets until that parse runs.
    /// </summary>
    public override string Text {
      get {
        return base.Text;
      }
      set {
        base.Text = value; 
        this.fUseDateValue = false;
        fIsValid = true;
      }
    }


 
    [ Category( "Data" ), OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 210),
      Description( "Determines how a blank text box is treated when it is initially shown." ),
      DefaultValue( InitiallyBlankRule.Blank ) ]
    public virtual InitiallyBlankRule InitiallyBlankRule {
      // Read by ApplyPropertiesToControls when the box is empty outside design mode: Today and
      // Special fill in a date, and any other rule leaves it blank.
      get {return fInitiallyBlankRule;}
      set  { fInitiallyBlankRule = value; }
    }

    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), 
      Obsolete( "New property name: InitiallyBlankRule. This name still works for SET but not for GET." ), DefaultValue( InitiallyBlankRule.Blank ) ]
    public InitiallyBlankRule xInitiallyBlankRule {
      get {return InitiallyBlankRule.Blank;}
      set { this.InitiallyBlankRule = value; }
    }


    [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
      Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ) ]
    internal virtual BaseDateTextBox RangeStartControl {
      // Internal so the range machinery can set it without exposing it to the designer or markup.
      get { return fRangeStartControl; }
      set { fRangeStartControl = value; }
    }

    [ Category( "Date Range" ), MergableProperty( false ), 
      Description( "Links to another DateTextBox control that reflects the end of a date range." ), 
      Editor(typeof(BaseDateTextBoxConnectionTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      DefaultValue( "" ), OrderedPropertyTabRules( OrderedPropertyTabImportance.Recommended, 0) ]
    public virtual string RangeEndControlID { 
      // Stored on the connection object, not on this control; reading it creates the connection if
      // needed.
      get { return this.RangeEndConnection.ControlID; }
      set { this.RangeEndConnection.ControlID = value; }
    }
    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), 
      Obsolete( "New property name: RangeEndControlID. This name still works for SET but not for GET." ), DefaultValue( "" )]
    public string xRangeEndControlID {
      get { return ""; }
      set { this.RangeEndControlID = value; }
    }

    [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    public virtual System.Web.UI.Control RangeEndControl {
      // Gives the linked control instance directly through the same lazily created connection.
      get { return this.RangeEndConnection.ControlInstance; }
      set { this.RangeEndConnection.ControlInstance = value; }
    }
    
    [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    public BaseDateTextBoxControlConnection RangeEndConnection { 
      // The connection is created on first access, with this control passed as both its first and
      // its last argument. Every later access returns the same object.
      get { 
        if (fRangeEndConnection == null) 
          fRangeEndConnection = new BaseDateTextBoxControlConnection( this, true, "RangeEndControlID", this );
        return fRangeEndConnection;
      }
    }
    
    [ Category( "Date Range" ),
      Description( "Determines the minimum number of days kept between the start and end range fields." ), 
      DefaultValue( typeof( short ), "0"),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.Recommended, 10) ]
    public virtual short RangeMinDays {
      get { return fRangeMinDays; }
      set { 
        // Zero is allowed and means no gap. A negative value throws and leaves the previous
        // setting in place; short caps the largest gap at 32767 days.
        if (value >= 0)
          fRangeMinDays = value;
        else
          throw new ArgumentException( "RangeMinDays requires 0 or a positive number." );
      }
    }
    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), 
      Obsolete( "New property name: RangeMinDays. This name still works for SET but not for GET."), DefaultValue( typeof( short ), "0") ]
    public short xRangeMinDays {
      get { return 0; }
      set { this.RangeMinDays = value; }
    }


       
    [ Category( "Date Range" ),
      Description( "When using ranges, an edit to one textbox will also edit the other when it is blank. The value is the same date + xRangeMinDays." ), 
      DefaultValue( false ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 20) ]
    public virtual bool RangeFillInBlank {
      // Plain stored flag; this class itself does not fill in the other box.
      get { return fRangeFillInBlank; }
      set { fRangeFillInBlank = value; }
    }

    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), 
      Obsolete( "New property name: RangeFillInBlank. This name still works for SET but not for GET." ), DefaultValue( false ) ]
    public Boolean xRangeFillInBlankB {
      get { return false; }
      set { this.RangeFillInBlank = value; }
    }


    [ Category( "Date Range" ),
      Description( "When true and using ranges, users cannot enter a date earlier than the start date." ), 
      DefaultValue( false ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 30) ]
    public virtual bool RangeEndSetsMinDate {
      // Plain stored flag; RangeMinErrorMsg holds the message shown when the rule is hit.
      get { return fRangeEndSetsMinDate; }
      set { fRangeEndSetsMinDate = value; }
    }

    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), 
      Obsolete( "New property name: ZZZ. This name still works for SET but not for GET." ), DefaultValue( false ) ]
    public bool xRangeEndSetsMinDateB {
      get { return false; }
      set { this.RangeEndSetsMinDate = value; }
    }
    
    [ Category( "Date Range" ),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "When using ranges with RangeEndSetsMinDate=true, if the user attempts to go below the end date's minimum, this text is shown in an alert box." ), 
      DefaultValue( "The second date must not be set below the first date." ),
      Localizable( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 50) ]
    public virtual string RangeMinErrorMsg {
      get { return fRangeMinErrorMsg; }
      // Trimmed on assignment. A null value throws a NullReferenceException from Trim instead of
      // being stored.
      set { fRangeMinErrorMsg = value.Trim(); }
    }

    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), 
      Obsolete( "New property name: RangeMinErrorMsg. This name still works for SET but not for GET." ), DefaultValue( "" ) ]
    public string xRangeMinErrorMsg {
      get { return ""; }
      set { this.RangeMinErrorMsg = value; }
    }
    
    [ Category( "Date Range" ),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "Alternative to RangeMinErrorMsg used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime" ), 
      DefaultValue( "" ), 
      NotifyParentProperty( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.RarelyUsed, 51) ]
    public virtual string RangeMinErrorMsgLookupID {
      get { return fRangeMinErrorMsgLookupID; }
      set { fRangeMinErrorMsgLookupID = value; }
    }
    public virtual string GetLookedUpRangeMinErrorMsg() {
      // Resolved once, from RangeMinErrorMsgLookupID with RangeMinErrorMsg passed alongside, then
      // cached in fLookedupRangeMinErrorMsg for every later call.
      if (fLookedupRangeMinErrorMsg == null )
        fLookedupRangeMinErrorMsg = StringLookup.StringIDLookup( this.RangeMinErrorMsgLookupID, this.RangeMinErrorMsg, StringLookup.StringLookupGroup.DateTime ); 
      return fLookedupRangeMinErrorMsg;
    }

    [ Description( "Assigns a hint and/or tooltip for you that identifies the date format and keystrokes." ) ]
    public override bool AutoHint {
      set { base.AutoHint = value; }
      get { return base.AutoHint; }
    }    

    [ DefaultValue( "Date format: {0}" ),
      Description( "When AutoHint is true, this describes the data entry pattern expected, such as y/m/d. It replaces the token {0} with the current culture's date pattern." ) ]
    public override string AutoHintEntryPattern {
      set { base.AutoHintEntryPattern = value; }
      get { return base.AutoHintEntryPattern; }
    }    

    [ EditorBrowsable( EditorBrowsableState.Never ), Browsable( false), 
    DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
    public override bool EnableViewState {
      // Setting false throws; setting true still goes through to the base. LoadViewState and
      // SaveViewState carry the additional date separators in view state, and that needs view
      // state to stay on.
      set { 
        if (!value)
          throw new ArgumentException("DateTextBox requires EnableViewState to be true."); 
        base.EnableViewState = true;
      }
      get { return base.EnableViewState; }
    }
    #region Command Related Properties
    [ Category( "Commands" ),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "The name for the Today command. It appears in the context menu, Help button menu, and the automatic hint." ), 
      DefaultValue( "Today" ),
      Localizable( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 0)]
    public virtual string TodayCommandName {
      get {return fTodayCommandName;}
      // Trimmed on assignment, like the other command names; null throws from Trim.
      set {fTodayCommandName = value.Trim();}
    }
    [ EditorBrowsable( EditorBrowsableState.Never ), Browsable( false ), 
    Obsolete( "New property name: TodayCommandName. This name still works for SET but not for GET." ), DefaultValue( "" )]
    public string xTodayCommandName {
      get {return "";}
      set { this.TodayCommandName = value; }
    }

    [ Category( "Commands" ),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "Alternative to TodayCommandName used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime" ), 
      DefaultValue( "" ), 
      NotifyParentProperty( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.RarelyUsed, 1)]
    public virtual string TodayCommandNameLookupID {
      get {return fTodayCommandNameLookupID;}
      set {fTodayCommandNameLookupID = value;}
    }
    public virtual string GetLookedUpTodayCommandName() {
      // The first call resolves the name from TodayCommandNameLookupID and TodayCommandName in the
      // DateTime lookup group. Later calls return that cached result even if either property has
      // changed since.
      if (fLookedupTodayCommandName == null )
        fLookedupTodayCommandName = StringLookup.StringIDLookup( this.TodayCommandNameLookupID, this.TodayCommandName, StringLookup.StringLookupGroup.DateTime ); 
      return fLookedupTodayCommandName;
    }


    [ Category( "Commands" ), 
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "A name for the special command as it will appear in the tooltip." ), 
      DefaultValue( "Special" ),
      Localizable( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 10) ]
    public virtual string SpecialCommandName {
      get {return fSpecialCommandName;}
      // Trimmed on assignment; the name appears only where SpecialDate is set, in the key map and
      // hint, while the context menu always includes the Special entry.
      set {fSpecialCommandName = value.Trim();}
    }
    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), 
      Obsolete( "New property name: SpecialCommandName. This name still works for SET but not for GET." ), DefaultValue( "" ) ]
    public string xSpecialCommandName {
      get {return "";}
      set { this.SpecialCommandName = value; }
    }

      [ Category( "Commands" ),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "Alternative to SpecialCommandName used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime" ), 
      DefaultValue( "" ), 
      NotifyParentProperty( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.RarelyUsed, 11)]
    public virtual string SpecialCommandNameLookupID {
      get {return fSpecialCommandNameLookupID;}
      set {fSpecialCommandNameLookupID = value;}
    }
    public virtual string GetLookedUpSpecialCommandName() {
      // Same one-time lookup and cache as the Today name.
      if (fLookedupSpecialCommandName == null )
        fLookedupSpecialCommandName = StringLookup.StringIDLookup( this.SpecialCommandNameLookupID, this.SpecialCommandName, StringLookup.StringLookupGroup.DateTime ); 
      return fLookedupSpecialCommandName;
    }

    [ Category( "Commands" ),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "The name for the Previous Day command. It appears in the context menu, Help button menu, and the automatic hint." ), 
      DefaultValue( "Previous Day" ),
      Localizable( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 20) ]
    public virtual string PrevDayCommandName {
      get {return fPrevDayCommandName;}
      // Each day, month and year name below follows the same trim-on-set rule.
      set {fPrevDayCommandName = value.Trim();}
    }
    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), 
      Obsolete( "New property name: PrevDayCommandName. This name still works for SET but not for GET." ), DefaultValue( "" )]
    public string xPrevDayCommandName {
      get {return "";}
      set {this.PrevDayCommandName = value;}
    }

    [ Category( "Commands" ), 
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "Alternative to PrevDayCommandName used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime" ), 
      DefaultValue( "" ), 
      NotifyParentProperty( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.RarelyUsed, 21)]
    public virtual string PrevDayCommandNameLookupID {
      get {return fPrevDayCommandNameLookupID;}
      set {fPrevDayCommandNameLookupID = value;}
    }
    public virtual string GetLookedUpPrevDayCommandName() {
      // Day, month and year names each resolve once through StringLookup and then return their own
      // cached field.
      if (fLookedupPrevDayCommandName == null )
        fLookedupPrevDayCommandName = StringLookup.StringIDLookup( this.PrevDayCommandNameLookupID, this.PrevDayCommandName, StringLookup.StringLookupGroup.DateTime ); 
      return fLookedupPrevDayCommandName;
    }

    [ Category( "Commands" ),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "The name for the Next Day command. It appears in the context menu, Help button menu, and the automatic hint." ), 
      DefaultValue( "Next Day" ),
      Localizable( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 30) ]
    public virtual string NextDayCommandName {
      get {return fNextDayCommandName;}
      set {fNextDayCommandName = value.Trim();}
    }
    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), 
      Obsolete( "New property name: NextDayCommandName. This name still works for SET but not for GET." ), DefaultValue( "" )]
    public string xNextDayCommandName {
      get {return "";}
      set { this.NextDayCommandName = value; }
    }

    [ Category( "Commands" ), 
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "Alternative to NextDayCommandName used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime" ), 
      DefaultValue( "" ), 
      NotifyParentProperty( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.RarelyUsed, 31)]
    public virtual string NextDayCommandNameLookupID {
      get {return fNextDayCommandNameLookupID;}
      set {fNextDayCommandNameLookupID = value;}
    }
    public virtual string GetLookedUpNextDayCommandName() {
      if (fLookedupNextDayCommandName == null )
        fLookedupNextDayCommandName = StringLookup.StringIDLookup( this.NextDayCommandNameLookupID, this.NextDayCommandName, StringLookup.StringLookupGroup.DateTime ); 
      return fLookedupNextDayCommandName;
    }


    [ Category( "Commands" ),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "The name for the Previous Month command. It appears in the context menu, Help button menu, and the automatic hint." ), 
      DefaultValue( "Previous Month" ),
      Localizable( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 40) ]
    public virtual string PrevMonthCommandName {
      get {return fPrevMonthCommandName;}
      set {fPrevMonthCommandName = value.Trim();}
    }
    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), 
      Obsolete( "New property name: PrevMonthCommandName. This name still works for SET but not for GET." ), DefaultValue( "" )]
    public string xPrevMonthCommandName {
      get {return "";}
      set {this.PrevMonthCommandName = value;}
    }

    [ Category( "Commands" ), 
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "Alternative to PrevMonthCommandName used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime" ), 
      DefaultValue( "" ), 
      NotifyParentProperty( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.RarelyUsed, 41)]
    public virtual string PrevMonthCommandNameLookupID {
      get {return fPrevMonthCommandNameLookupID;}
      set {fPrevMonthCommandNameLookupID = value;}
    }
    public virtual string GetLookedUpPrevMonthCommandName() {
      if (fLookedupPrevMonthCommandName == null )
        fLookedupPrevMonthCommandName = StringLookup.StringIDLookup( this.PrevMonthCommandNameLookupID, this.PrevMonthCommandName, StringLookup.StringLookupGroup.DateTime ); 
      return fLookedupPrevMonthCommandName;
    }

    [ Category( "Commands" ),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "The name for the Next Month command. It appears in the context menu, Help button menu, and the automatic hint." ), 
      DefaultValue( "Next Month" ),
      Localizable( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 50) ]
    public virtual string NextMonthCommandName {
      get {return fNextMonthCommandName;}
      set {fNextMonthCommandName = value.Trim();}
    }
    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), 
      Obsolete( "New property name: NextMonthCommandName. This name still works for SET but not for GET." ), DefaultValue( "" )]
    public string xNextMonthCommandName {
      get {return "";}
      set { this.NextMonthCommandName = value; }
    }

    [ Category( "Commands" ), 
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "Alternative to NextMonthCommandName used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime" ), 
      DefaultValue( "" ), 
      NotifyParentProperty( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.RarelyUsed, 51)]
    public virtual string NextMonthCommandNameLookupID {
      get {return fNextMonthCommandNameLookupID;}
      set {fNextMonthCommandNameLookupID = value;}
    }
    public virtual string GetLookedUpNextMonthCommandName() {
      if (fLookedupNextMonthCommandName == null )
        fLookedupNextMonthCommandName = StringLookup.StringIDLookup( this.NextMonthCommandNameLookupID, this.NextMonthCommandName, StringLookup.StringLookupGroup.DateTime ); 
      return fLookedupNextMonthCommandName;
    }


    [ Category( "Commands" ),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "The name for the Previous Year command. It appears in the context menu, Help button menu, and the automatic hint." ), 
      DefaultValue( "Previous Year" ),
      Localizable( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 60) ]
    public virtual string PrevYearCommandName {
      get {return fPrevYearCommandName;}
      set {fPrevYearCommandName = value.Trim();}
    }
    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), 
      Obsolete( "New property name: PrevYearCommandName. This name still works for SET but not for GET." ), DefaultValue( "" )]
    public string xPrevYearCommandName {
      get {return "";}
      set {this.PrevYearCommandName = value;}
    }

    [ Category( "Commands" ), 
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "Alternative to PrevYearCommandName used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime" ), 
      DefaultValue( "" ), 
      NotifyParentProperty( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.RarelyUsed, 61)]
    public virtual string PrevYearCommandNameLookupID {
      get {return fPrevYearCommandNameLookupID;}
      set {fPrevYearCommandNameLookupID = value;}
    }
    public virtual string GetLookedUpPrevYearCommandName() {
      if (fLookedupPrevYearCommandName == null )
        fLookedupPrevYearCommandName = StringLookup.StringIDLookup( this.PrevYearCommandNameLookupID, this.PrevYearCommandName, StringLookup.StringLookupGroup.DateTime ); 
      return fLookedupPrevYearCommandName;
    }

    [ Category( "Commands" ),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "The name for the Next Year command. It appears in the context menu, Help button menu, and the automatic hint." ), 
      DefaultValue( "Next Year" ),
      Localizable( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 70) ]
    public virtual string NextYearCommandName {
      get {return fNextYearCommandName;}
      set {fNextYearCommandName = value.Trim();}
    }
    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), 
      Obsolete( "New property name: NextYearCommandName. This name still works for SET but not for GET." ), DefaultValue( "" )]
    public string xNextYearCommandName {
      get {return "";}
      set {this.NextYearCommandName = value;}
    }

    [ Category( "Commands" ), 
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "Alternative to NextYearCommandName used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime" ), 
      DefaultValue( "" ), 
      NotifyParentProperty( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.RarelyUsed, 71)]
    public virtual string NextYearCommandNameLookupID {
      get {return fNextYearCommandNameLookupID;}
      set {fNextYearCommandNameLookupID = value;}
    }
    public virtual string GetLookedUpNextYearCommandName() {
      if (fLookedupNextYearCommandName == null )
        fLookedupNextYearCommandName = StringLookup.StringIDLookup( this.NextYearCommandNameLookupID, this.NextYearCommandName, StringLookup.StringLookupGroup.DateTime ); 
      return fLookedupNextYearCommandName;
    }

    [ Category( "Commands" ), 
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "The name for the Popup command. It appears in the context menu, Help button menu, and the automatic hint." ), 
      DefaultValue( "Calendar" ),
      Localizable( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 80) ]
    public virtual string PopupCommandName {
      get {return fPopupCommandName;}
      // Trimmed like the other names; it is only used when a subclass provides a popup command ID
      // and the popup can edit.
      set {fPopupCommandName = value.Trim();}
    }
    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), 
      Obsolete( "New property name: PopupCommandName. This name still works for SET but not for GET." ), DefaultValue( "" )]
    public string xPopupCommandName {
      get {return "";}
      set { this.PopupCommandName = value; }
    }

    [ Category( "Commands" ), 
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "Alternative to PopupCommandName used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime" ), 
      DefaultValue( "" ), 
      NotifyParentProperty( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.RarelyUsed, 81)]
    public virtual string PopupCommandNameLookupID {
      get {return fPopupCommandNameLookupID;}
      set {fPopupCommandNameLookupID = value;}
    }
    public virtual string GetLookedUpPopupCommandName() {
      // Cached like the other looked-up names. It is used both for the context menu entry and for
      // the hint.
      if (fLookedupPopupCommandName == null )
        fLookedupPopupCommandName = StringLookup.StringIDLookup( this.PopupCommandNameLookupID, this.PopupCommandName, StringLookup.StringLookupGroup.DateTime ); 
      return fLookedupPopupCommandName;
    }
    
    
    [ Category( "Commands" ),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "One or more keystrokes that will invoke the Today command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE." ), 
      DefaultValue( "T CTRL+T" ),
      Localizable( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 5)]
    public virtual string TodayCommandKeys {
      get {return fTodayCommandKeys;}
      // Trimmed and uppercased on assignment, so " t ctrl+t " is stored as "T CTRL+T".
      set {fTodayCommandKeys = value.Trim().ToUpper();}
    }
    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), 
      Obsolete( "New property name: TodayCommandKeys. This name still works for SET but not for GET." ), DefaultValue( "" )]
    public string xTodayCommandKeys {
      get {return "";}
      set { this.TodayCommandKeys = value; }
    }
    
    [ Category( "Commands" ),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "Alternative to TodayCommandKeys used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime" ), 
      DefaultValue( "" ), 
      NotifyParentProperty( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.RarelyUsed, 6)]
    public virtual string TodayCommandKeysLookupID {
      get {return fTodayCommandKeysLookupID;}
      set {fTodayCommandKeysLookupID = value;}
    }
    public virtual string GetLookedUpTodayCommandKeys() {
      // Resolves the key list once and caches it. Changing TodayCommandKeys after this first call
      // does not reach the key map or hint.
      if (fLookedupTodayCommandKeys == null )
        fLookedupTodayCommandKeys = StringLookup.StringIDLookup( this.TodayCommandKeysLookupID, this.TodayCommandKeys, StringLookup.StringLookupGroup.DateTime ); 
      return fLookedupTodayCommandKeys;
    }

    [ Category( "Commands" ),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "One or more keystrokes that will invoke the Special Date command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE." ), 
      DefaultValue( "S CTRL+S" ),
      Localizable( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 15) ]
    public virtual string SpecialCommandKeys 
    {
      get
      {
        return fSpecialCommandKeys;
      }
      set
      {
        // Only uppercased, without the Trim the other key lists get, so leading or trailing spaces
        // stay in the stored value.
        fSpecialCommandKeys = value.ToUpper();
      }
    }
    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), 
      Obsolete( "New property name: SpecialCommandKeys. This name still works for SET but not for GET." ), DefaultValue( "" )]
    public string xSpecialCommandKeys {
      get {return "";}
      set { this.SpecialCommandKeys = value; }
    }
    
    [ Category( "Commands" ),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "Alternative to SpecialCommandKeys used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime" ), 
      DefaultValue( "" ), 
      NotifyParentProperty( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.RarelyUsed, 16)]
    public virtual string SpecialCommandKeysLookupID {
      get {return fSpecialCommandKeysLookupID;}
      set {fSpecialCommandKeysLookupID = value;}
    }
    public virtual string GetLookedUpSpecialCommandKeys() {
      // Cached like the others. It is read for the key map and hint only when SpecialDate is set,
      // but always for the context menu.
      if (fLookedupSpecialCommandKeys == null )
        fLookedupSpecialCommandKeys = StringLookup.StringIDLookup( this.SpecialCommandKeysLookupID, this.SpecialCommandKeys, StringLookup.StringLookupGroup.DateTime ); 
      return fLookedupSpecialCommandKeys;
    }
    
    [ Category( "Commands" ),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "One or more keystrokes that will invoke the Previous Day command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE." ), 
      DefaultValue( "DOWN , - <" ),
      Localizable( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 25) ]
    public virtual string PrevDayCommandKeys {
      get {return fPrevDayCommandKeys;}
      // Default "DOWN , - <". With short dates and month names on, ApplyPropertiesToControls
      // passes "," and "-" to RemoveKeys, since they are also typed inside dates.
      set {fPrevDayCommandKeys = value.Trim().ToUpper();}
    }
    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), 
      Obsolete( "New property name: PrevDayCommandKeys. This name still works for SET but not for GET." ), DefaultValue( "" )]
    public string xPrevDayCommandKeys {
      get {return "";}
      set { this.PrevDayCommandKeys = value; }
    }
    
    [ Category( "Commands" ),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "Alternative to PrevDayCommandKeys used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime" ), 
      DefaultValue( "" ), 
      NotifyParentProperty( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.RarelyUsed, 26)]
    public virtual string PrevDayCommandKeysLookupID {
      get {return fPrevDayCommandKeysLookupID;}
      set {fPrevDayCommandKeysLookupID = value;}
    }
    public virtual string GetLookedUpPrevDayCommandKeys() {
      if (fLookedupPrevDayCommandKeys == null )
        fLookedupPrevDayCommandKeys = StringLookup.StringIDLookup( this.PrevDayCommandKeysLookupID, this.PrevDayCommandKeys, StringLookup.StringLookupGroup.DateTime ); 
      return fLookedupPrevDayCommandKeys;
    }

    [ Category( "Commands" ),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "One or more keystrokes that will invoke the Next Day command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE." ), 
      DefaultValue( "UP . + >" ),
      Localizable( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 35) ]
    public virtual string NextDayCommandKeys {
      get {return fNextDayCommandKeys;}
      // Default "UP . + >". The "." is among the characters ApplyPropertiesToControls passes to
      // RemoveKeys when month names or long dates are in use.
      set {fNextDayCommandKeys = value.Trim().ToUpper();}
    }
    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), 
      Obsolete( "New property name: NextDayCommandKeys. This name still works for SET but not for GET." ), DefaultValue( "" )]
    public string xNextDayCommandKeys {
      get {return "";}
      set { this.NextDayCommandKeys = value; }
    }
    
    [ Category( "Commands" ),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "Alternative to NextDayCommandKeys used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime" ), 
      DefaultValue( "" ), 
      NotifyParentProperty( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.RarelyUsed, 36)]
    public virtual string NextDayCommandKeysLookupID {
      get {return fNextDayCommandKeysLookupID;}
      set {fNextDayCommandKeysLookupID = value;}
    }
    public virtual string GetLookedUpNextDayCommandKeys() {
      if (fLookedupNextDayCommandKeys == null )
        fLookedupNextDayCommandKeys = StringLookup.StringIDLookup( this.NextDayCommandKeysLookupID, this.NextDayCommandKeys, StringLookup.StringLookupGroup.DateTime ); 
      return fLookedupNextDayCommandKeys;
    }

    [ Category( "Commands" ),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "One or more keystrokes that will invoke the Previous Month command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE." ), 
      DefaultValue( "PAGEDOWN" ),
      Localizable( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 45) ]
    public virtual string PrevMonthCommandKeys {
      get {return fPrevMonthCommandKeys;}
      // Trimmed and uppercased like the other key lists, so "pagedown" becomes "PAGEDOWN".
      set {fPrevMonthCommandKeys = value.Trim().ToUpper();}
    }
    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), 
      Obsolete( "New property name: PrevMonthCommandKeys. This name still works for SET but not for GET." ), DefaultValue( "" )]
    public string xPrevMonthCommandKeys {
      get {return "";}
      set { this.PrevMonthCommandKeys = value; }
    }
    
    [ Category( "Commands" ),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "Alternative to PrevMonthCommandKeys used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime" ), 
      DefaultValue( "" ), 
      NotifyParentProperty( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.RarelyUsed, 46)]
    public virtual string PrevMonthCommandKeysLookupID {
      get {return fPrevMonthCommandKeysLookupID;}
      set {fPrevMonthCommandKeysLookupID = value;}
    }
    public virtual string GetLookedUpPrevMonthCommandKeys() {
      if (fLookedupPrevMonthCommandKeys == null )
        fLookedupPrevMonthCommandKeys = StringLookup.StringIDLookup( this.PrevMonthCommandKeysLookupID, this.PrevMonthCommandKeys, StringLookup.StringLookupGroup.DateTime ); 
      return fLookedupPrevMonthCommandKeys;
    }

    [ Category( "Commands" ),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "One or more keystrokes that will invoke the Next Month command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE." ), 
      DefaultValue( "PAGEUP" ),
      Localizable( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 55) ]
    public virtual string NextMonthCommandKeys {
      get {return fNextMonthCommandKeys;}
      set {fNextMonthCommandKeys = value.Trim().ToUpper();}
    }
    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), 
      Obsolete( "New property name: NextMonthCommandKeys. This name still works for SET but not for GET." ), DefaultValue( "" )]
    public string xNextMonthCommandKeys {
      get {return "";}
      set { this.NextMonthCommandKeys = value; }
    }
    
    [ Category( "Commands" ),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "Alternative to NextMonthCommandKeys used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime" ), 
      DefaultValue( "" ), 
      NotifyParentProperty( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.RarelyUsed, 56)]
    public virtual string NextMonthCommandKeysLookupID {
      get {return fNextMonthCommandKeysLookupID;}
      set {fNextMonthCommandKeysLookupID = value;}
    }
    public virtual string GetLookedUpNextMonthCommandKeys() {
      if (fLookedupNextMonthCommandKeys == null )
        fLookedupNextMonthCommandKeys = StringLookup.StringIDLookup( this.NextMonthCommandKeysLookupID, this.NextMonthCommandKeys, StringLookup.StringLookupGroup.DateTime ); 
      return fLookedupNextMonthCommandKeys;
    }

    [ Category( "Commands" ),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "One or more keystrokes that will invoke the Previous Year command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE." ), 
      DefaultValue( "" ),
      Localizable( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 65) ]
    public virtual string PrevYearCommandKeys {
      get {return fPrevYearCommandKeys;}
      // Empty by default, so Previous Year has no key unless one is set or looked up.
      set {fPrevYearCommandKeys = value.Trim().ToUpper();}
    }
    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), 
      Obsolete( "New property name: PrevYearCommandKeys. This name still works for SET but not for GET." ), DefaultValue( "" )]
    public string xPrevYearCommandKeys {
      get {return "";}
      set { this.PrevYearCommandKeys = value; }
    }
    
    [ Category( "Commands" ), OrderedPropertyTabRules( OrderedPropertyTabImportance.RarelyUsed, 66),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "Alternative to PrevYearCommandKeys used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime" ), 
      DefaultValue( "" ), 
      NotifyParentProperty( true ) ]
    public virtual string PrevYearCommandKeysLookupID {
      get {return fPrevYearCommandKeysLookupID;}
      set {fPrevYearCommandKeysLookupID = value;}
    }
    public virtual string GetLookedUpPrevYearCommandKeys() {
      if (fLookedupPrevYearCommandKeys == null )
        fLookedupPrevYearCommandKeys = StringLookup.StringIDLookup( this.PrevYearCommandKeysLookupID, this.PrevYearCommandKeys, StringLookup.StringLookupGroup.DateTime ); 
      return fLookedupPrevYearCommandKeys;
    }

    [ Category( "Commands" ),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "One or more keystrokes that will invoke the Next Year command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE." ), 
      DefaultValue( "" ),
      Localizable( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 75) ]
    public virtual string NextYearCommandKeys {
      get {return fNextYearCommandKeys;}
      // Empty by default, like Previous Year.
      set {fNextYearCommandKeys = value.Trim().ToUpper();}
    }
    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), 
      Obsolete( "New property name: NextYearCommandKeys. This name still works for SET but not for GET." ), DefaultValue( "" )]
    public string xNextYearCommandKeys {
      get {return "";}
      set { this.NextYearCommandKeys = value; }
    }
    
    [ Category( "Commands" ), OrderedPropertyTabRules( OrderedPropertyTabImportance.RarelyUsed, 76),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "Alternative to NextYearCommandKeys used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime" ), 
      DefaultValue( "" ), 
      NotifyParentProperty( true ) ]
    public virtual string NextYearCommandKeysLookupID {
      get {return fNextYearCommandKeysLookupID;}
      set {fNextYearCommandKeysLookupID = value;}
    }
    public virtual string GetLookedUpNextYearCommandKeys() {
      if (fLookedupNextYearCommandKeys == null )
        fLookedupNextYearCommandKeys = StringLookup.StringIDLookup( this.NextYearCommandKeysLookupID, this.NextYearCommandKeys, StringLookup.StringLookupGroup.DateTime ); 
      return fLookedupNextYearCommandKeys;
    }

    [ Category( "Commands" ),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "One or more keystrokes that will invoke the Popup Calendar command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE." ), 
      DefaultValue( "C" ),
      Localizable( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 85) ]
    public virtual string PopupCommandKeys {
      get {return fPopupCommandKeys;}
      // Only uppercased, like SpecialCommandKeys; spaces around the value are kept.
      set {fPopupCommandKeys = value.ToUpper();}
    }
    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), 
      Obsolete( "New property name: PopupCommandKeys. This name still works for SET but not for GET." ), DefaultValue( "" )]
    public string xPopupCommandKeys {
      get {return "";}
      set { this.PopupCommandKeys = value; }
    }
    
    [ Category( "Commands" ),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
      Description( "Alternative to PopupCommandKeys used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime" ), 
      DefaultValue( "" ), 
      NotifyParentProperty( true ),
      OrderedPropertyTabRules( OrderedPropertyTabImportance.RarelyUsed, 86)]
    public virtual string PopupCommandKeysLookupID {
      get {return fPopupCommandKeysLookupID;}
      set {fPopupCommandKeysLookupID = value;}
    }
    public virtual string GetLookedUpPopupCommandKeys() {
      // The key list is looked up once; MakeKeyCommandsString registers it under
      // GetPopupCommandID, which is 0 in this class.
      if (fLookedupPopupCommandKeys == null )
        fLookedupPopupCommandKeys = StringLookup.StringIDLookup( this.PopupCommandKeysLookupID, this.PopupCommandKeys, StringLookup.StringLookupGroup.DateTime ); 
      return fLookedupPopupCommandKeys;
    }
    #endregion
   
    #region Obsolete Properties
    [ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), 
      Obsolete( "New property name: CommandsFireOnChangeFunction. This name still works for SET but not for GET." ), DefaultValue( false ) ]
    public Boolean xCommandsFireOnChangeFunctionB {
      get { return false; }
      // Setter forwards to the base CommandsFireOnChangeFunction; GET returns false whatever the
      // setting is.
      set { this.CommandsFireOnChangeFunction = value; }
    }
    
    [ Obsolete( "This property is ignored. Replaced by GarlaNia.DES.Globals.Page.MoreCultureInfo.CenturyBreak. Set it programmatically."), 
    Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), DefaultValue( (short)50 ) ]
    public virtual short xCenturyBreak {
      // Both accessors are inert: GET returns 50 and SET discards the value, because the century
      // break now lives on the page culture settings.
      get {return 50;}
      set {}
    }
    
    [ Obsolete( "This property is ignored. Replaced by GarlaNia.DES.Globals.Page.MoreCultureInfo.AdditionalDateSeparators. Set it programmatically." ),
    Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), DefaultValue( "" ) ]
    public virtual string xAdditionalDateSeparators {
      // Inert; additional separators come from MoreCultureInfo and travel through view state
      // instead.
      get {return "";}
      set {}
    }
    
    [ Obsolete( "This property is ignored. Replaced by the DES Validation system's property GarlaNia.DES.Globals.Page.ShowAlertOnChange together with a DataTypeCheckValidator. If you are not using the DES validation system, there is no equivalent functionality."),
    Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), DefaultValue( "" ) ]
    public virtual string xInvalidDateMsg {
      // Inert pair kept so old markup that sets it still loads.
      get {return "";}
      set {}
    }
    
    [ Obsolete( "This property is ignored. Replaced by the DES Validation system's property GarlaNia.DES.Globals.Page.ShowAlertOnChange together with a RangeValidator.  If you are not using the DES validation system, there is no equivalent functionality. "),
    Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), DefaultValue( "" ) ]
    public virtual string xOutOfRangeDateMsg {
      get {return "";}
      set {}
    }

    [ Obsolete( "This property is ignored. Replaced by the DES Validation system's property GarlaNia.DES.Globals.Page.ShowAlertOnChange.  If you are not using the DES validation system, there is no equivalent functionality. "),
    Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), DefaultValue( false ) ]
    public virtual bool xErrorAlertOnChangeB {
      // Inert pair: GET returns false and SET does nothing.
      get {return false;}
      set {}
    }
    [ Obsolete( "This property is ignored. Replaced by the DES Validation system's property GarlaNia.DES.Globals.Page.FocusOnChange.  If you are not using the DES validation system, there is no equivalent functionality. "),
    Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), DefaultValue( true ) ]
    public virtual bool xFocusOnErrorB {
      get {return true;}
      set {}
    }
 
    [ Obsolete( "This property is ignored. Replaced by the DES Validation system's property GarlaNia.DES.Globals.Page.ControlErrorCssClass. Set the color attribute of its style sheet class to this value. If you are not using the DES validation system, there is no equivalent functionality. "),
    Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), DefaultValue( typeof( System.Drawing.Color ), "" ) ]
    public virtual Color xErrorForeColor {
      // Inert pair returning Color.Empty; error colours are no longer applied by this control.
      get {return Color.Empty;}
      set {}
    }
    
    [ Obsolete( "This property is ignored. Replaced by the DES Validation system's property GarlaNia.DES.Globals.Page.ControlErrorCssClass. Set the background-color attribute of its style sheet class to this value. If you are not using the DES validation system, there is no equivalent functionality. "),
    Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), DefaultValue( typeof( System.Drawing.Color ), "" ) ]
    public virtual Color xErrorBackColor {
      get {return Color.Empty;}
      set {}
    }
   
    [ Obsolete( "This property is no longer offered. It always pops up when the text value is illegal so the user can fix it with the calendar." ),
    Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), DefaultValue( false ) ]
    public virtual bool xShowErrorOnPopupB {
      // Inert pair: GET returns false and SET discards the value.
      get {return false;}
      set {}
    }
    #endregion

    #region Mehtods

    /// <summary>
    /// Supplies the base class with the current date, including the MinValue sentinel for a blank
    /// box.
    /// </summary>
    protected override DateTime GetDateTime() {
      return this.DateValue;
    }

    /// <summary>
    /// The name argument is not used. Each call takes a new or reused converter from the subclass's
    /// GetTypeConverter, ties it to this box, and copies in the formatting settings and today's
    /// date. That is why the setters of those properties discard the cached converter.
    /// </summary>
    public override DESTypeConverter GetDataType( string pDataTypeName ) {
      BaseDateTextBoxesDESTypeConverter vConverter = this.GetTypeConverter();
      vConverter.TextBox = this;
      vConverter.DateFormat = this.DateFormat;
      vConverter.AllowMonthNames = this.AllowMonthNames;
      vConverter.MonthNamesUppercase = this.MonthNamesUppercase;
      vConverter.TodaysDate = this.TodaysDate;
      vConverter.ClientParserFunctionName = this.ClientParserFunctionName;
      
      return vConverter;
    }
    /// <summary>
    /// Builds the set of characters the browser lets the user type: the base filter, the first
    /// character of the culture's date separator, and any extra characters the format needs.
    /// </summary>
    protected override string GetKeyFilter() {
      string vFilter = base.GetKeyFilter();
      System.Globalization.CultureInfo culture = Globals.Page.CultureInfo;

      // Only the first character of the date separator is added, so a separator longer than one
      // character contributes just its first character.
      vFilter += culture.DateTimeFormat.DateSeparator[0];
      bool vMonthNames = false;
      // Short dates add the page's additional separators. Month letters are allowed when
      // AllowMonthNames is on or the short pattern contains "MMM", and French adds "." for
      // month-name entry. Long dates instead append the whole long pattern with its quote marks
      // removed, and always allow letters.
      if (this.DateFormat == EntryDateFormat.Short) {
        vFilter += Globals.Page.MoreCultureInfo.AdditionalDateSeparators;
        vMonthNames = (this.AllowMonthNames != AllowMonthNames.No);
        // Enable month names when the short date pattern uses month names
        vMonthNames = (this.AllowMonthNames != AllowMonthNames.No || culture.DateTimeFormat.ShortDatePattern.IndexOf("MMM") > -1);
        // French as a special case. It uses the ".", as the year separator between a month name and year.
        if (vMonthNames && culture.TwoLetterISOLanguageName == "fr")
          vFilter += ".";
      }
      else {
        // long format
        vFilter += culture.DateTimeFormat.LongDatePattern.Replace("'","");
        vMonthNames = true;
      }
      // Only the 52 unaccented ASCII letters are added. For example, with a short pattern of
      // dd/MM/yyyy and AllowMonthNames.No, no letters are added and only "/" and the additional
      // separators extend the base filter.
      if (vMonthNames) {
        // add month names. Don't worry about / - . , 
        vFilter += "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz"
          ;
      }

      return vFilter;
    }
    /// <summary>
    /// After the base cleanup, non-blank text is parsed leniently and rewritten in the control's
    /// own format, and the parsed date is cached. Blank text is left alone, which keeps any earlier
    /// cached date.
    /// </summary>
    protected override void CleanupTextProperty() {
      base.CleanupTextProperty();
      if (this.Text.Trim().Length > 0) {
        BaseDateTextBoxesDESTypeConverter vType = (BaseDateTextBoxesDESTypeConverter)this.GetDataType("");
        try {
          DateTime vDT = vType.ConvertWithFuzzyLogic( this.Text );
          // Writes base.Text rather than Text, because this class's Text setter would clear the
          // cache set just below.
          base.Text = vType.ConvertTo( vDT );
          fUseDateValue = true;
          fDateValue = vDT;
        } catch (System.Exception) {
          // On failure the text stays as typed and the box is marked invalid; the exception is not
          // passed on.
          fIsValid = false;
        } 
      }
    }

    #region BaseDateAndTimeTextBoxes overrides
		/// <summary>
		/// Adds the menu entries with "{0}" tokens that UpdateContextMenuItems fills in later. The
		/// converter's unneeded character drops pieces: "y" removes Today and both year commands,
		/// "d" removes the day pair, and "M" removes the month pair.
		/// </summary>
		protected override void CreateContextMenuItems(BaseDateAndTimeTextBoxesContextMenu pContextMenu) {
      string vUnneededChars = ((BaseDateTextBoxesDESTypeConverter)this.DESTypeConverter).GetUnneededShortDateCharacter();
      if (vUnneededChars != "y")
        pContextMenu.Items.AddCommand( DateAndTimeConsts.cTodayCommandId, "{0}", "{0}", "{0}");
      // The Special entry is always added here; the key map and hint add the Special command only
      // when SpecialDate is set.
      pContextMenu.Items.AddCommand( DateAndTimeConsts.cSpecialCommandId, "{0}", "{0}", "{0}");
      // The special dates item is a placeholder: DateTextBox puts the SpecialDates items at its
      // place, and CleanupContextMenu removes it again by the same ID.
      pContextMenu.Items.AddCommand( DateAndTimeConsts.cSpecialDatesCommandId, "Temp", "", "" );
      // With this class's GetPopupCommandID returning 0, no popup entry is added; a subclass
      // enables it by returning a positive ID.
      if (this.GetPopupCommandID() > 0)
        pContextMenu.Items.AddCommand( this.GetPopupCommandID(), "{0}", "{0}", "{0}");
      // The separator splits the set-a-date commands from the step commands. The order in which
      // items are added here is the order they appear in the menu.
      pContextMenu.Items.AddSeparator();
      if (vUnneededChars != "d") {
        pContextMenu.Items.AddCommand( DateAndTimeConsts.cPrevDayCommandId, "{0}", "{0}", "{0}");
        pContextMenu.Items.AddCommand( DateAndTimeConsts.cNextDayCommandId, "{0}", "{0}", "{0}");
      }
      if (vUnneededChars != "M") {
        pContextMenu.Items.AddCommand( DateAndTimeConsts.cPrevMonthCommandId, "{0}", "{0}", "{0}");
        pContextMenu.Items.AddCommand(DateAndTimeConsts.cNextMonthCommandId, "{0}", "{0}", "{0}");
      }
      if (vUnneededChars != "y") {
        pContextMenu.Items.AddCommand( DateAndTimeConsts.cPrevYearCommandId, "{0}", "{0}", "{0}");
        pContextMenu.Items.AddCommand( DateAndTimeConsts.cNextYearCommandId, "{0}", "{0}", "{0}");
      }
    }

    /// <summary>
    /// Fills the "{0}" tokens with the looked-up names and keys, skipping the same entries
    /// CreateContextMenuItems left out. It works on fContextMenu, not on the parameter.
    /// </summary>
    protected override void UpdateContextMenuItems(BaseDateAndTimeTextBoxesContextMenu pContextMenu) {
      string vUnneededChars = ((BaseDateTextBoxesDESTypeConverter)this.DESTypeConverter).GetUnneededShortDateCharacter();
    
      if (vUnneededChars != "y")
        this.fContextMenu.Items.UpdateMenuCommandTokens( DateAndTimeConsts.cTodayCommandId, this.GetLookedUpTodayCommandName(), this.GetLookedUpTodayCommandKeys(), "" );
      this.fContextMenu.Items.UpdateMenuCommandTokens( DateAndTimeConsts.cSpecialCommandId, this.GetLookedUpSpecialCommandName(), this.GetLookedUpSpecialCommandKeys(), "" );
      // The popup entry is filled only when a popup ID exists, the popup is shown and commands can
      // edit. Otherwise the entry with cPopupCalendarCommandId is removed.
      if (this.GetPopupCommandID() > 0 && this.ShowPopupControl() && this.CmdsCanEdit() )
        this.fContextMenu.Items.UpdateMenuCommandTokens( this.GetPopupCommandID(), this.GetLookedUpPopupCommandName(), this.GetLookedUpPopupCommandKeys(), "" );
      else
        this.fContextMenu.Items.RemoveByID( DateAndTimeConsts.cPopupCalendarCommandId );
      // Each guard repeats the matching check in CreateContextMenuItems; dropping one would update
      // tokens on an item that was never added.
      if (vUnneededChars != "d") {
        this.fContextMenu.Items.UpdateMenuCommandTokens( DateAndTimeConsts.cPrevDayCommandId, this.GetLookedUpPrevDayCommandName(), this.GetLookedUpPrevDayCommandKeys(), "" );
        this.fContextMenu.Items.UpdateMenuCommandTokens( DateAndTimeConsts.cNextDayCommandId, this.GetLookedUpNextDayCommandName(), this.GetLookedUpNextDayCommandKeys(), "" );
      }
      if (vUnneededChars != "M") {
        this.fContextMenu.Items.UpdateMenuCommandTokens( DateAndTimeConsts.cPrevMonthCommandId, this.GetLookedUpPrevMonthCommandName(), this.GetLookedUpPrevMonthCommandKeys(), "" );
        this.fContextMenu.Items.UpdateMenuCommandTokens( DateAndTimeConsts.cNextMonthCommandId, this.GetLookedUpNextMonthCommandName(), this.GetLookedUpNextMonthCommandKeys(), "" );
      }
      if (vUnneededChars != "y") {
        this.fContextMenu.Items.UpdateMenuCommandTokens( DateAndTimeConsts.cNextYearCommandId, this.GetLookedUpNextYearCommandName(), this.GetLookedUpNextYearCommandKeys(), "" );
        this.fContextMenu.Items.UpdateMenuCommandTokens( DateAndTimeConsts.cPrevYearCommandId, this.GetLookedUpPrevYearCommandName(), this.GetLookedUpPrevYearCommandKeys(), "" );
      }
    }
    /// <summary>
    /// Hook for subclasses with a popup calendar. Zero means no popup command, which turns off the
    /// popup menu entry.
    /// </summary>
    protected virtual short GetPopupCommandID() {
      return 0;
    }

    /// <summary>
    /// Removes the "Temp" placeholder added in CreateContextMenuItems, using the same ID.
    /// </summary>
    protected override void CleanupContextMenu( BaseDateAndTimeTextBoxesContextMenu pContextMenu ) {
      pContextMenu.Items.RemoveByID( DateAndTimeConsts.cSpecialDatesCommandId );
    }

    /// <summary>
    /// Name of the client script function that runs menu commands; it must match a function in the
    /// page scripts.
    /// </summary>
    protected override string GetProcessCommandFunctionName() {
      return "DES_DTBMenuCmd";
    }

    /// <summary>
    /// Name of the client script function that enables or disables menu items.
    /// </summary>
    protected override string GetEnableMenuItemsFunctionName() {
      return "DES_DTBEnableMenuItem";
    }
    
    /// <summary>
    /// Order matters. The base applies its properties first, then the min/max hook and the
    /// blank-fill rule run, then colliding keys are stripped, and the hint is built last from the
    /// cleaned key lists. None of these steps run in design mode except the base call.
    /// </summary>
    protected override void ApplyPropertiesToControls() {
      base.ApplyPropertiesToControls();
      if (!fInDesignModeB)
        this.CleanupMinMax();

      // The blank-fill step runs only for an empty box. It assigns through DateValue, so the new
      // date is both written to the text and cached.
      if (this.IsEmpty && !fInDesignModeB) {
        switch (this.InitiallyBlankRule) {
          // An unset TodaysDate (MinValue) falls back to the server's DateTime.Today.
          case InitiallyBlankRule.Today:
            if (this.TodaysDate == System.DateTime.MinValue)
              this.DateValue = System.DateTime.Today;
            else
              this.DateValue = this.TodaysDate;
            break;
          // Special fills the box only when SpecialDate is set; otherwise the box stays blank.
          case InitiallyBlankRule.Special:
            if (this.SpecialDate != System.DateTime.MinValue)
              this.DateValue = this.SpecialDate;
            break;
        }
      }
      // The keys are rewritten through their property setters, so the trim and uppercase rules
      // apply again. The GetLookedUp key methods cache on first call, so this rewrite only takes
      // effect if it runs before any of them.
      if (!fInDesignModeB) {
        // there can be collisions between the key commands and other tokens that cannot have keystroke commands.  So cleanup the old style.
        if (this.EnableKeystrokeCommands) {
          string vRemove = "";
          bool vRemoveMonthNames = false;

          // Short format removes the date separator and the additional separators. With month
          // names it also removes ",.-" and asks RemoveKeys to drop letter keys. With a "/"
          // separator, no extra separators and month names on, vRemove is "/,.-" and
          // vRemoveMonthNames is true.
          if (this.DateFormat == EntryDateFormat.Short) {
            vRemove = this.fDESPage.CultureInfo.DateTimeFormat.DateSeparator + this.fDESPage.MoreCultureInfo.AdditionalDateSeparators;
            if (this.AllowMonthNames != AllowMonthNames.No) {
              vRemoveMonthNames = true;
              vRemove += ",.-"; // these collide with AllowMonthNames
            }
          }
          else {
            // Long format always allows month names, so it always removes ",.-" and letter keys
            // along with the separator.
            vRemove = this.fDESPage.CultureInfo.DateTimeFormat.DateSeparator + ",.-"; // these collide with AllowMonthNames/LongFormat
            vRemoveMonthNames = true;
          }
          // Every command's key list, plus the help keys from the base, is passed through the same
          // removal with the same arguments.
          this.PopupCommandKeys = MapKeyToCommand.RemoveKeys( this.PopupCommandKeys, vRemoveMonthNames, vRemove );
          this.TodayCommandKeys  = MapKeyToCommand.RemoveKeys( this.TodayCommandKeys, vRemoveMonthNames, vRemove );
          this.SpecialCommandKeys  = MapKeyToCommand.RemoveKeys( this.SpecialCommandKeys, vRemoveMonthNames, vRemove );
          this.NextDayCommandKeys  = MapKeyToCommand.RemoveKeys( this.NextDayCommandKeys, vRemoveMonthNames, vRemove );
          this.NextMonthCommandKeys  = MapKeyToCommand.RemoveKeys( this.NextMonthCommandKeys, vRemoveMonthNames, vRemove );
          this.NextYearCommandKeys  = MapKeyToCommand.RemoveKeys( this.NextYearCommandKeys, vRemoveMonthNames, vRemove );
          this.PrevDayCommandKeys  = MapKeyToCommand.RemoveKeys( this.PrevDayCommandKeys, vRemoveMonthNames, vRemove );
          this.PrevMonthCommandKeys  = MapKeyToCommand.RemoveKeys( this.PrevMonthCommandKeys, vRemoveMonthNames, vRemove );
          this.PrevYearCommandKeys  = MapKeyToCommand.RemoveKeys( this.PrevYearCommandKeys, vRemoveMonthNames, vRemove );
          this.HelpCommandKeys = MapKeyToCommand.RemoveKeys( this.HelpCommandKeys, vRemoveMonthNames, vRemove );
        } else {
          // to make sure we don't mistake any commands, even though we don't install the manager, do this
          this.PopupCommandKeys = "";
          // With keystroke commands off, every key list is blanked so no typed character can be
          // taken as a command.
          this.TodayCommandKeys = "";
          this.SpecialCommandKeys = "";
          this.NextDayCommandKeys = "";
          this.NextMonthCommandKeys = "";
          this.NextYearCommandKeys = "";
          this.PrevDayCommandKeys = "";
          this.PrevMonthCommandKeys = "";
          this.PrevYearCommandKeys = "";
          this.HelpCommandKeys = "";
        }
      }
      // The hint is built only when AutoHint is on and the box is editable, after the key lists
      // above are final.
      if (this.AutoHint && !this.ReadOnly && !fInDesignModeB)
        this.BuildDescriptionForHint();
    }

    /// <summary>
    /// Name of the client script function that handles command keystrokes.
    /// </summary>
    protected override string KeyCommandFunctionName {
      get { return "DES_DTBKCmd"; }
    }
    /// <summary>
    /// Registers each looked-up key list under its command ID, but only while keystroke commands
    /// are enabled.
    /// </summary>
    protected override void MakeKeyCommandsString(MapKeyToCommand pMap) {
      if (this.EnableKeystrokeCommands) {
        pMap.AddCommandKeys( this.GetLookedUpTodayCommandKeys(), DateAndTimeConsts.cTodayCommandId );
        pMap.AddCommandKeys( this.GetLookedUpPrevMonthCommandKeys(), DateAndTimeConsts.cPrevMonthCommandId );
        pMap.AddCommandKeys( this.GetLookedUpNextMonthCommandKeys(), DateAndTimeConsts.cNextMonthCommandId );
        pMap.AddCommandKeys( this.GetLookedUpPrevDayCommandKeys(), DateAndTimeConsts.cPrevDayCommandId );
        pMap.AddCommandKeys( this.GetLookedUpNextDayCommandKeys(), DateAndTimeConsts.cNextDayCommandId );
        pMap.AddCommandKeys( this.GetLookedUpPrevYearCommandKeys(), DateAndTimeConsts.cPrevYearCommandId );
        pMap.AddCommandKeys( this.GetLookedUpNextYearCommandKeys(), DateAndTimeConsts.cNextYearCommandId );
        // Special keys are registered only when a special date exists; Help keys are always
        // registered.
        if (this.SpecialDate != System.DateTime.MinValue)
          pMap.AddCommandKeys( this.GetLookedUpSpecialCommandKeys(), DateAndTimeConsts.cSpecialCommandId );

        pMap.AddCommandKeys( this.GetLookedUpHelpCommandKeys(), DateAndTimeConsts.cHelpCommandId );

        // Popup keys are registered under GetPopupCommandID, which is 0 unless a subclass
        // overrides it.
        if (this.ShowPopupControl() && this.CmdsCanEdit() )
          pMap.AddCommandKeys( this.GetLookedUpPopupCommandKeys(), this.GetPopupCommandID() );
      }
    }
    #endregion
    /// <summary>
    /// Adds nothing to the base script setup.
    /// </summary>
    protected override void SetupOtherScripts( AJAXManager pAJAXManager ) {
      base.SetupOtherScripts( pAJAXManager );
    }
    public override void PreLoadForAJAX() {
      base.PreLoadForAJAX();
      // Registers the date text box feature with the AJAX manager after the base preload.
      AJAXManager.PreregisterForAJAX( AJAXManager.FeatureList.DateTextBoxes );
    }
    
    /// <summary>
    /// Empty hook called from ApplyPropertiesToControls outside design mode.
    /// </summary>
    protected virtual void CleanupMinMax() {
    }
    
    /// <summary>
    /// Throws ArgumentOutOfRangeException when a valid, non-empty date falls outside a set bound. A
    /// bound left at MinValue is skipped. With only MinDate set, a later date passes whatever its
    /// size, and an earlier one throws.
    /// </summary>
    public virtual void TestMinMaxRange() {
      bool vError = false;
      if (!this.IsEmpty && this.IsValid) {
        if (this.MinDate != System.DateTime.MinValue && DateValue < MinDate)
          vError = true;
        if (this.MaxDate != System.DateTime.MinValue && DateValue > MaxDate)
          vError = true;  
      }
      if (vError)
        throw new ArgumentOutOfRangeException("The date is out of range.");
    }

    /// <summary>
    /// Builds the command part of the hint. Today is always listed, and Special only with a special
    /// date set. Day, month and year pairs are left out by the same unneeded-character test as the
    /// menu, and the popup entry needs the same two conditions as its key registration.
    /// </summary>
    protected override void AddCommandsToHint( StringBuilder pCommands ) {
      this.GetCommandForHint( pCommands, this.GetLookedUpTodayCommandName(), this.GetLookedUpTodayCommandKeys() );
      if (this.SpecialDate != System.DateTime.MinValue)
        this.GetCommandForHint( pCommands, this.GetLookedUpSpecialCommandName(), this.GetLookedUpSpecialCommandKeys() );
      string vUnneededChars = ((BaseDateTextBoxesDESTypeConverter)this.DESTypeConverter).GetUnneededShortDateCharacter();
      if (vUnneededChars != "d") {
        this.GetCommandForHint( pCommands, this.GetLookedUpNextDayCommandName(), this.GetLookedUpNextDayCommandKeys() );
        this.GetCommandForHint( pCommands, this.GetLookedUpPrevDayCommandName(), this.GetLookedUpPrevDayCommandKeys() );
      }
      if (vUnneededChars != "M") {
        this.GetCommandForHint( pCommands, this.GetLookedUpNextMonthCommandName(), this.GetLookedUpNextMonthCommandKeys() );
        this.GetCommandForHint( pCommands, this.GetLookedUpPrevMonthCommandName(), this.GetLookedUpPrevMonthCommandKeys() );
      }
      if (vUnneededChars != "y") {
        this.GetCommandForHint( pCommands, this.GetLookedUpNextYearCommandName(), this.GetLookedUpNextYearCommandKeys() );
        this.GetCommandForHint( pCommands, this.GetLookedUpPrevYearCommandName(), this.GetLookedUpPrevYearCommandKeys() );
      }
      if (this.ShowPopupControl() && this.CmdsCanEdit() )
        this.GetCommandForHint( pCommands, this.GetLookedUpPopupCommandName(), this.GetLookedUpPopupCommandKeys() );
    }

    /// <summary>
    /// Widens the converter's format description for short dates. If DescribeFormat returns
    /// "M/D/Y", the Y replacement gives "M/D/YYYY", then "MM/D/YYYY", then "MM/DD/YYYY". Long
    /// formats are returned unchanged.
    /// </summary>
    public override string GetValueWhenBlankPattern() {
      string vPattern = ((BaseDateTextBoxesDESTypeConverter)this.DESTypeConverter).DescribeFormat();
      if (this.DateFormat == EntryDateFormat.Short) {
        vPattern = vPattern.Replace("Y","YYYY").Replace("M","MM").Replace("D","DD");
      }
      return vPattern;
    }

    #region New ViewState/SaveState processing
    /// <summary>
    /// Restores the additional date separators saved under "ADSep", unless the page's flag says
    /// they have already been set once, so a value set during this request is kept.
    /// </summary>
    protected override void LoadViewState( object pSavedState ) {
      base.LoadViewState( pSavedState );
      if (this.ViewState["ADSep"] != null)
        if (!Globals.Page.MoreCultureInfo.fAdditionalDateSeparatorsSetOnce)
          Globals.Page.MoreCultureInfo.AdditionalDateSeparators = (string)this.ViewState["ADSep"];      
    }
    /// <summary>
    /// Saves the separators only when there are any, and does so before the base call serializes
    /// the view state.
    /// </summary>
    protected override object SaveViewState() {
      if (this.fDESPage.MoreCultureInfo.AdditionalDateSeparators.Length > 0)
        this.ViewState["ADSep"] = this.fDESPage.MoreCultureInfo.AdditionalDateSeparators;

      return base.SaveViewState();
    }
    #endregion

    /// <summary>
    /// Name of the icon shown for the expanded properties view.
    /// </summary>
    protected override string GetExpandedPropertiesIconName() {
      return "DateTextBox_Icon";
    }
    #endregion
    
    /// <summary>
    /// Each subclass supplies its converter here; GetDataType then copies this control's formatting
    /// settings into it on every call.
    /// </summary>
    protected abstract BaseDateTextBoxesDESTypeConverter GetTypeConverter();
  }
}
