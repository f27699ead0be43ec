using System;
using System.Web.UI;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Data.SqlTypes;


namespace GarlaNia.DES
{
  /// <summary>
  /// Inherits from TextBox, this adds properties and methods for working with the time of day. 
  /// It is not intended for use w/o inheritance.
  /// </summary>
  [Designer(typeof(BaseTimeTextBoxDesigner))]
  [CategoryOrder("Control ID|Data|Time Formatting|Appearance|Spinners|Time Picker|Context Menu|Help Button|Hint|Commands|Editing|AutoPostBack|Value When Blank|Tab To Next Control|Behavior|ToolTip|Layout|Client Side Functions|Accessibility")]
  [System.Web.UI.ControlValueProperty("DateTimeBindable")]
  [ToolboxBitmap(typeof(Calendar), "DateAndTime.TimeOfDayTextBox.bmp")]
  public abstract class BaseTimeTextBox : BaseDateAndTimeTextBoxes
  {

    private TimeSpan fTimeValue = TimeSpan.MinValue;
    /// <summary>
    /// Indicates if the current user input is legal or not.
    /// Primarily for use with databinding, this indicates if the textbox
    /// has a valid time value.  
    /// Blanks: its possible that the text is empty and IsValid = true. 
    /// It is also possible that the text has a value that is invalid, so IsValid = false.
    /// </summary>
    private bool fIsValid = true;
    private bool fUseTimeValue;
    /// <summary>
    /// Determines what DateTimeBindable returns.
    /// </summary>
    protected BindMode fDateTimeBindableMode;
    /// <summary>
    /// Defines the lowest time that is allowed
    /// </summary>
    protected TimeSpan fMinTime = TimeSpan.MinValue;
    /// <summary>
    /// Defines the maximum time that is allowed
    /// </summary>
    protected TimeSpan fMaxTime = TimeSpan.MinValue;
    /// <summary>
    /// Defines how seconds are shown. Default is NonZero.
    /// </summary>
    protected ShowSecondsMode fShowSeconds = ShowSecondsMode.NonZero;
    /// <summary>
    /// Defines how seconds are shown.
    /// </summary>
    public enum ShowSecondsMode
    {
      /// <summary>
      /// Never shows seconds: hmm.
      /// </summary>
      No,
      /// <summary>
      /// Always shows seconds: mss
      /// </summary>
      Yes,
      /// <summary>
      /// only shows seconds when they are not zero
      /// </summary>
      NonZero
    }

    /// <summary>
    /// Defines how the period character is used. Default is Decimal.
    /// </summary>
    protected TimeDecimalMode fDecimalMode = TimeDecimalMode.Decimal;
    /// <summary>
    /// Defines how period character is used.
    /// </summary>
    public enum TimeDecimalMode
    {
      /// <summary>
      /// The period character not usable and is illegal
      /// </summary>
      NotUsed,
      /// <summary>
      /// The period character is a decimal and will enter times like 12.3 = 12:30
      /// </summary>
      Decimal,
      /// <summary>
      /// The period character is time separator and will enter times like 12.30 = 12:30
      /// </summary>
      TimeSeparator
    }
    /// <summary>
    /// Defines the starting time used by the commands when the textbox is blank.
    /// </summary>
    /// <remarks>Be very careful adding more items to this Enum. It is displayed by the
    /// Expanded Properties Editor in a combobox. If it scrolls, the
    /// Parenting design-time code will likely change the properties to something else
    /// when you cancel the Expanded Properties editor.
    /// </remarks>
    public enum BlankStartsAtMode
    {
      /// <summary>
      /// Next Date uses the minimum value (if MinDate assigned), Previous Date uses the maximum (if MaxDate is assigned
      /// and Now as a fallback value.
      /// </summary>
      Directional,
      /// <summary>
      /// Uses the value assigned to BlankStartsAt.
      /// </summary>
      Value,
      /// <summary>
      /// Uses the current time right now.
      /// </summary>
      Now
    }

    /// <summary>
    /// Determines where the command buttons appear.
    /// </summary>
    public enum ShowCommandButtons
    {
      /// <summary>
      /// None are shown.
      /// </summary>
      None,
      /// <summary>
      /// Minutes buttons are shown.
      /// </summary>
      Minutes,
      /// <summary>
      /// Hour buttons are shown.
      /// </summary>
      Hours,
      /// <summary>
      /// Both hours and minutes buttons shown.
      /// </summary>
      Both,
      /// <summary>
      /// Hour, minutes and seconds buttons shown.
      /// </summary>
      HrMinSec
    }
    /// <summary>
    /// Defines if the TimePicker's popup is filled in automatically and uses 
    /// the given properties for it.
    /// </summary>
    public enum TimePickerFillMode
    {
      Manual,
      Auto
    }
    protected BlankStartsAtMode fBlankStartsAt = BlankStartsAtMode.Directional;
    /// <summary>
    /// Defines the minute based keystroke that work with the spinner. Generally it is a positive number.
    /// </summary>
    protected short fAddMinutes = 1;
    /// <summary>
    /// Defines the time to start spinning from when the time is blank.
    /// </summary>
    protected TimeSpan fBlankStartsAtValue = TimeSpan.MinValue;

    /// <summary>
    /// Defines the text for an extra menu item and tooltip. Default is "Next Minute".
    /// </summary>
    protected string fNextMinuteCommandName = "Next Minute";
    protected string fNextMinuteCommandNameLookupID = "";
    protected string fLookedupNextMinuteCommandName;

    /// <summary>
    /// Defines the keystrokes that do the command.
    /// </summary>
    private string fNextMinuteCommandKeys = "UP +";
    /// <summary>
    /// Looks up the Next Minute Command Keys string from the application file.
    /// </summary>
    protected string fNextMinuteCommandKeysLookupID = "";
    protected string fLookedupNextMinuteCommandKeys;

    /// <summary>
    /// Defines the text for an extra menu item and tooltip. Default is "Previous Minute".
    /// </summary>
    protected string fPrevMinuteCommandName = "Previous Minute";
    protected string fPrevMinuteCommandNameLookupID = "";
    protected string fLookedupPrevMinuteCommandName;

    /// <summary>
    /// Defines the keystrokes that do the command.
    /// </summary>
    private string fPrevMinuteCommandKeys = "DOWN -";
    protected string fPrevMinuteCommandKeysLookupID = "";
    protected string fLookedupPrevMinuteCommandKeys;

    /// <summary>
    /// Defines the text for an extra menu item and tooltip. Default is "Next Hour".
    /// </summary>
    protected string fNextHourCommandName = "Next Hour";
    protected string fNextHourCommandNameLookupID = "";
    protected string fLookedupNextHourCommandName;

    /// <summary>
    /// Defines the keystrokes that do the command.
    /// </summary>
    private string fNextHourCommandKeys = "PAGEUP";
    protected string fNextHourCommandKeysLookupID = "";
    protected string fLookedupNextHourCommandKeys;

    /// <summary>
    /// Defines the text for an extra menu item and tooltip. Default is "Previous Hour".
    /// </summary>
    protected string fPrevHourCommandName = "Previous Hour";
    protected string fPrevHourCommandNameLookupID = "";
    protected string fLookedupPrevHourCommandName;

    /// <summary>
    /// Defines the keystrokes that do the command.
    /// </summary>
    protected string fPrevHourCommandKeys = "PAGEDOWN";
    /// <summary>
    /// When true, commands will fix an illegal/blank textbox. False and commands fail when illegal.
    /// </summary>
    private bool fCommandsFixErrors;
    protected string fPrevHourCommandKeysLookupID = "";
    protected string fLookedupPrevHourCommandKeys;

    /// <summary>
    /// Deterines how many minutes the time's values are rounded to.
    /// </summary>
    protected short fRoundUpMinutes = 0;


    /// <summary>
    /// Determines which spin buttons are used.
    /// </summary>
    protected ShowCommandButtons fShowSpinners = ShowCommandButtons.None;

    /// <summary>
    /// Adds the popup TimePicker control next to the textbox.
    /// </summary>
    protected bool fShowPopupTimePicker = false;

    /// <summary>
    /// Determines how to fill the TimePicker popup with time values.
    /// </summary>
    protected BaseTimeTextBox.TimePickerFillMode fTimePickerFill = BaseTimeTextBox.TimePickerFillMode.Auto;

    /// <summary>
    /// When automatically filling the popup for the TimePicker, this is the starting time value to add to it.
    /// </summary>
    protected TimeSpan fTimePickerStartTime = TimeSpan.MinValue;
    /// <summary>
    /// When automatically filling the popup for the TimePicker, this is the ending time value to add to it.
    /// </summary>
    protected TimeSpan fTimePickerEndTime = TimeSpan.MinValue;
    /// <summary>
    /// When automatically filling the popup for the TimePicker, these are the number of minutes between time values.
    /// </summary>
    protected int fTimePickerIncrement = 30;
    /// <summary>
    /// When automatically filling the popup for the TimePicker, this is the label that appears at the start before the times.
    /// </summary>
    protected string fTimePickerTitle = "";
    /// <summary>
    /// Used for look up of the Time Picker Title.
    /// </summary>
    protected string fTimePickerTitleLookupID = "";
    /// <summary>
    /// Caches the loookup of the TimePickerTitle.
    /// </summary>
    protected string fLookedupTimePickerTitle;

    /// <summary>
    /// When automatically filling the popup for the TimePicker, this is the second label that appears at the time defined by TimePickerTitle2After.
    /// </summary>
    protected string fTimePickerTitle2 = "";
    /// <summary>
    /// Used for look up of the Time Picker Title 2.
    /// </summary>
    protected string fTimePickerTitle2LookupID = "";
    /// <summary>
    /// Caches the loookup of the TimePickerTitle2.
    /// </summary>
    protected string fLookedupTimePickerTitle2;

    /// <summary>
    /// When automatically filling the popup for the TimePicker, this is the time that TimePickerTitle2 should appear after.
    /// </summary>
    protected TimeSpan fTimePickerTitle2After = new TimeSpan(12, 0, 0);
    /// <summary>
    /// Creates the time textbox has the given width and set of spin buttons. 
    /// </summary>
    public BaseTimeTextBox()
      : base()
    {
      AutoHintEntryPattern = "Time format: {0}"; // override to change the default from DatePatternPicker to this.
    }

    [TypeConverter(typeof(DurationConverter))]
    [Category("Data")]
    [Description("The time value that you are editing, using a TimeSpan value.")]
    [Bindable(true)]
    [MergableProperty(false)]
    [DefaultValue(typeof(TimeSpan), "")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)]
    public virtual TimeSpan TimeValue
    {
      get
      {
        // A cached value is served once Text has been parsed or TimeValue assigned. Setting Text
        // clears the flag, so the next read parses again.
        if (fUseTimeValue)
          return fTimeValue;
        else
        {
          // GetValue returns null for text that cannot be parsed. That result is not cached, so
          // each read retries the parse.
          object vObject = GetValue();
          if (vObject != null)
          {
            fUseTimeValue = true;
            fTimeValue = (TimeSpan)vObject;
            fIsValid = true;
            return fTimeValue;
          }
          // Blank text also lands here with fIsValid set to false, even though IsValid may still
          // report the base result.
          fIsValid = false;
          return TimeSpan.MinValue;
        }
      }
      set
      {
        // TimeSpan.MinValue is the blank marker: it clears Text. Any other negative value throws
        // an exception.
        if (value != TimeSpan.MinValue)
        {
          if (value >= TimeSpan.Zero)
            SetValue(value);
          else
            throw new ArgumentException("Cannot pass a negative time value into this TextBox.");
        }
        else
          base.Text = "";
        // The value is cached after the text is written, because SetValue may change Text.
        fTimeValue = value;
        fUseTimeValue = true;
        fIsValid = true;
      }

    }
    /// <summary>
    /// Obsolete, see TimeValue.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [TypeConverter(typeof(DurationConverter))]
    [Obsolete("New property name: TimeValue. This name still works.")]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public TimeSpan xTimeSpan
    {
      get { return TimeValue; }
      set { TimeValue = value; }
    }

    /// <summary>
    /// Indicates if the time textbox contains a valid time.  
    /// </summary>
    public override bool IsValid
    {
      get
      {
        // The value came from a successful parse or an assignment, so it is valid without asking
        // the base.
        if (fUseTimeValue)
          return true;
        else
          return (base.IsValid);
      }
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Bindable(true)]
    public virtual Nullable<System.TimeSpan> TimeNullable
    {
      get
      {
        return (TimeValue == System.TimeSpan.MinValue ? (Nullable<System.TimeSpan>)null : (Nullable<System.TimeSpan>)(this.TimeValue));
      }
      set
      {
        if (value.HasValue)
          TimeValue = value.Value;
        else
          TimeValue = System.TimeSpan.MinValue;
      }
    }

    /// <summary>
    /// Obsolete, see TimeNullable.
    /// </summary>
    [Obsolete("New property name: TimeNullable. This name still works.")]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Nullable<System.TimeSpan> xTimeSpanNullable
    {
      get { return TimeNullable; }
      set { TimeNullable = value; }
    }

    /// <summary>
    /// Reads and writes the time of day for the team value. Reading will only return the time portion
    /// of the DateTime value. Saving it uses todays date for it.
    /// </summary>
    [MergableProperty(false)]
    [Category("Data")]
    [Description("The time value that you are editing, using a DateTime value. The time is in DateTime.TimeOfDay property.")]
    [Bindable(true)]
    [DefaultValue(typeof(System.DateTime), "")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 50)]
    public virtual System.DateTime DateTimeValue
    {
      get
      {
        object newValue;
        DateTime dtPart, newDateTime;
        try
        {
          // The time is parsed from Text directly on every read rather than taken from the
          // TimeValue cache. DateTime.MinValue stands for blank or unparsable text, and any
          // exception is caught to give that result.
          newValue = this.DESTypeConverter.ConvertFrom(this.Text);
          if (newValue == null || ((TimeSpan)newValue) == TimeSpan.MinValue)
            newDateTime = DateTime.MinValue;
          else
          {
            // The date comes from GetDatePart, and subclasses supply it. The base returns today,
            // so for example "2:30 PM" becomes today at 14:30.
            dtPart = GetDatePart().Date;
            if (dtPart != DateTime.MinValue)
              newDateTime = dtPart.AddSeconds(((TimeSpan)newValue).TotalSeconds);
            else
              newDateTime = DateTime.MinValue;
          }
        }
        catch (Exception)
        {
          newDateTime = DateTime.MinValue;
        }
        return newDateTime;
      }
      set
      {
        try
        {
          // DateTime.MinValue clears the text. Any other value writes its time of day and passes
          // its date to SetDatePart.
          if (value != DateTime.MinValue)
          {
            base.Text = this.DESTypeConverter.ConvertTo(value.TimeOfDay);
            SetDatePart(value.Date);
          }
          else
            base.Text = "";
        }
        catch (Exception)
        {
          base.Text = "";
        }
      }
    }
    /// <summary>
    /// Override in the subclass to provide a stored DateTime value.
    /// </summary>
    protected virtual DateTime GetDatePart()
    {
      return DateTime.Today; // not optimal, but intended as a reminder.
    }
    /// <summary>
    /// Override in the subclass to save the given datetime value.
    /// Do not save other parts, just the date portion.
    /// The default class does nothing.
    /// </summary>
    protected virtual void SetDatePart(System.DateTime pDateTime)
    { }

    /// <summary>
    /// Obsolete property name but still works.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Obsolete("New property name: DateTimeValue. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual System.DateTime xDateTime
    {
      get { return DateTimeValue; }
      set { DateTimeValue = value; }
    }

    /// <summary>
    /// The time you are editing as a nullable DateTime. Null when DateTimeValue is DateTime.MinValue.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Bindable(true)]
    public virtual Nullable<DateTime> DateTimeNullable
    {
      get
      {
        return (DateTimeValue == DateTime.MinValue ? (Nullable<DateTime>)null : (Nullable<DateTime>)(this.DateTimeValue));
      }
      set
      {
        if (value.HasValue)
          DateTimeValue = value.Value;
        else
          DateTimeValue = DateTime.MinValue;
      }
    }

    /// <summary>
    /// Supports conversions with DateTime, SqlDateTime, string, and DBNull.Value.
    /// SqlDateTime is the recommended when using SQL connections.
    /// Can also use NULL to assign null to the value.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Bindable(true)]
    [Category("Data")]
    [Description("The time value that you are editing. Use with databinding (DateTimeBindable=<%# code %>) and programmatic assignment only. It allows multiple types: DateTime, SqlDateTime, null, string, or System.DbNull.Value.")]
    [MergableProperty(false)]
    [DefaultValue(typeof(System.DateTime), "")]
    [TypeConverter(typeof(GarlaNia.DES.TypelessTypeConverter))]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 60)]
    public virtual object DateTimeBindable
    {
      get
      {
        // A blank value is returned as DBNull.Value only in SqlTypes mode; all other modes return
        // null.
        if (DateTimeValue == DateTime.MinValue)
          if (fDateTimeBindableMode == BindMode.SqlTypes)
            return System.DBNull.Value;
          else
            return null;
        else
        {
          switch (fDateTimeBindableMode)
          {
            case BindMode.Normal: return DateTimeValue;
            case BindMode.TwoWay:
              // SqlDateTime cannot hold dates before its minimum, so TwoWay mode raises such dates
              // to that minimum.
              if (DateTimeValue < System.Data.SqlTypes.SqlDateTime.MinValue.Value)
                return System.Data.SqlTypes.SqlDateTime.MinValue.Value;
              else
                return DateTimeValue;
            case BindMode.SqlTypes:
              if (DateTimeValue < System.Data.SqlTypes.SqlDateTime.MinValue.Value)
                return System.Data.SqlTypes.SqlDateTime.MinValue;
              else
                return new System.Data.SqlTypes.SqlDateTime(DateTimeValue);
            default: return DateTimeValue;
          }
        }
      }
      set
      {
        if (value == null || value == System.DBNull.Value)
          DateTimeValue = DateTime.MinValue;
        else if (value is System.DateTime)
        {
          if (fDateTimeBindableMode != BindMode.Normal)
          {
            // Outside Normal mode, a date at or below the SqlDateTime minimum is taken as blank,
            // so the returned minimum comes back as blank after a round trip.
            if (((DateTime)value) <= System.Data.SqlTypes.SqlDateTime.MinValue.Value)
            {
              DateTimeValue = DateTime.MinValue;
              // jump ship here.
              return;
            }
          }
          DateTimeValue = (System.DateTime)value;
        }
        else if (value is System.Data.SqlTypes.SqlDateTime)
        {
          // A null SqlDateTime clears the box, as null and DBNull do.
          if (((System.Data.SqlTypes.SqlDateTime)value).IsNull)
            DateTimeValue = DateTime.MinValue;
          else
            DateTimeValue = ((System.Data.SqlTypes.SqlDateTime)value).Value;
        }
        else if (value is string)
        {
          string newValue = ((string)value).Trim();
          if (newValue.Length == 0)
            DateTimeValue = DateTime.MinValue;
          else
          {
            try
            {
              // The string is parsed with the page culture's date format, and a failure is turned
              // into an ArgumentException that names the property.
              DateTimeValue = System.Convert.ToDateTime(newValue, Globals.Page.CultureInfo.DateTimeFormat);
            }
            catch (System.Exception)
            {
              throw new System.ArgumentException("The string [" + newValue + "] cannot be converted to a datetime using GarlaNia.DES.Globals.Page.CultureInfo.DateTimeFormat.ShortTimePattern.", "DateTimeBindable");
            }
          }
        }
        else
          throw new System.ArgumentException("Cannot use the type [" + value.GetType().FullName + "]. It must be a DateTime, SqlDateTime, null, string, or DbNull.Value");
      }
    }
    /// <summary>
    /// Obsolete, see DateTimeBindable.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Obsolete("New property name: DateTimeBindable. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public object xDateTimeBindable
    {
      get { return DateTimeBindable; }
      set { DateTimeBindable = value; }
    }
    /// <summary>
    /// Determines what DateTimeBindable property returns.
    /// </summary>
    [DefaultValue(BindMode.Normal)]
    [Category("Data")]
    [Description("Determines what values are returned by DateTimeBindable. You determine if it returns DateTime or SqlDateTime (minimized to Jan 1, 1753) and when blank or illegal value, null or DBNull.Value.")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 65)]
    public virtual BindMode DateTimeBindableMode
    {
      get { return fDateTimeBindableMode; }
      set { fDateTimeBindableMode = value; }
    }

    /// <summary>
    /// Obsolete, do not use. It is a wrongly named property. Use DateTimeBindableMode instead.
    /// </summary>
    [Obsolete("New property name: DateTimeBindableMode. This name still works to SET but not to GET.")]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    [DefaultValue(BindMode.Normal)]
    public BindMode xDateTimeBindableMode
    {
      // The getter always returns Normal, whatever mode is set. Only the setter passes through.
      get { return BindMode.Normal; }
      set { DateTimeBindableMode = value; }
    }
    
    /// <summary>
    /// Overriden to return the full DateTime.
    /// </summary>
    protected override DateTime GetDateTime()
    {
      return DateTimeValue;
    }

    /// <summary>
    /// The total seconds from midnight to this time.
    /// </summary>
    [Category("Data")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Description("The time represented in total seconds using a Long Integer. When -1, the textbox is blank or invalid.")]
    [Bindable(true)]
    [MergableProperty(false)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30)]
    [DefaultValue(typeof(long), "-1")]
    public long TimeAsSeconds
    {
      get
      {
        if (TimeValue != System.TimeSpan.MinValue)
          return TimeValue.Ticks / 10000000;
        else
          return -1;
      }
      set
      {
        // -1 means blank. Any other negative value throws an exception.
        if (value == -1)
          TimeValue = System.TimeSpan.MinValue;
        else if (value < 0)
          throw new ArgumentException("Cannot use a negative value for TimeAsSeconds.");
        else
          TimeValue = System.TimeSpan.FromSeconds(System.Convert.ToDouble(value));
      }
    }    
    /// <summary>
    /// Obsolete, see TimeAsSeconds
    /// </summary>
    [Obsolete("New property name: TimeAsSeconds. This name still works.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public long xTotalSeconds
    {
      get { return this.TimeAsSeconds; }
      set { TimeAsSeconds = value; }
    }

    /// <summary>
    /// The time represented as a double.
    /// </summary>
    [Category("Data")]
    [Description("The time represented in hours as a double. Use -1 for an empty textbox.")]
    [Bindable(true)]
    [MergableProperty(false)]
    [DefaultValue(typeof(double), "-1")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 40)]
    public double TimeAsHours
    {
      get
      {
        if (TimeValue != System.TimeSpan.MinValue)
          return TimeValue.TotalHours;
        else
          return -1;
      }
      set
      {
        // An exact -1 means blank. Other negatives throw an exception.
        if (value == -1)
          TimeValue = System.TimeSpan.MinValue;
        else if (value < 0)
          throw new ArgumentException("Cannot use a negative value for TimeAsHours.");
        else
          TimeValue = System.TimeSpan.FromHours(value);
      }
    }  
    /// <summary>
    /// Obsolete, see TimeAsHours
    /// </summary>
    [Obsolete("New property name: TimeAsHours. This name still works.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public double xTimeDouble
    {
      get { return this.TimeAsHours; }
      set { TimeAsHours = value; }
    }

    /// <summary>
    /// When this property is assigned, the class must reparse the date and update DateTime.
    /// </summary>
    /// <example>
    /// <code lang="C#">
    /// TimeTextBox1.Text = "2:00PM";
    /// </code>
    /// </example>
    public override string Text
    {
      get
      {
        return base.Text;
      }
      set
      {
        // The cache is dropped, so TimeValue parses this text again on its next read.
        base.Text = value;
        fUseTimeValue = false;
        fIsValid = true;
      }
    }


    /// <summary>
    /// Obsolete, see IsValid.
    /// </summary>
    [Obsolete("New property name: IsValid. This name still works.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool xIsValidTimeB
    {
      get { return IsValid; }
    }

    /// <summary>
    /// Obsolete and ignored.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [DefaultValue("")]
    [Obsolete("This property is ignored. Replaced by the DES Validation system's property GarlaNia.DES.Globals.Page.ShowAlertOnChange together with the DataTypeCheckValidator.  If you are not using the DES validation system, there is no equivalent functionality. ")]

    public virtual string xInvalidTimeMsg
    {
      get { return ""; }
      set { }
    }

    /// <summary>
    /// Obsolete and ignored.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [DefaultValue("")]
    [Obsolete("This property is ignored. Replaced by the DES Validation system's property GarlaNia.DES.Globals.Page.ShowAlertOnChange together with the RangeValidator.  If you are not using the DES validation system, there is no equivalent functionality. ")]
    public virtual string xOutOfRangeTimeMsg
    {
      get { return ""; }
      set { }
    }

    /// <summary>
    /// Obsolete and ignored.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [DefaultValue(false)]
    [Obsolete("This property is ignored. Replaced by the DES Validation system's property GarlaNia.DES.Globals.Page.ShowAlertOnChange.  If you are not using the DES validation system, there is no equivalent functionality. ")]
    public virtual bool xErrorAlertOnChangeB
    {
      get { return (false); }
      set { }
    }

    /// <summary>
    /// Obsolete, no direct replacement.  Please see the Validation system for replacements.
    /// </summary>
    [Obsolete("This property is ignored. Replaced by the DES Validation system's property GarlaNia.DES.Globals.Page.FocusOnChange.  If you are not using the DES validation system, there is no equivalent functionality. ")]
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [DefaultValue(true)]
    public virtual bool xFocusOnErrorB
    {
      get { return (true); }
      set { }
    }

    /// <summary>
    /// Obsolete and ignored.
    /// </summary>
    [Obsolete("This property is ignored. Replaced by the DES Validation system's property GarlaNia.DES.Globals.Page.ControlErrorCssClass. Set the color attribute of its style sheet class to this value. If you are not using the DES validation system, there is no equivalent functionality. ")]
    [DefaultValue(typeof(Color), "")]
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public virtual Color xErrorForeColor
    {
      get { return (Color.Empty); }
      set { }
    }

    /// <summary>
    /// Obsolete and ignored.
    /// </summary>
    [Obsolete("This property is ignored. Replaced by the DES Validation system's property GarlaNia.DES.Globals.Page.ControlErrorCssClass. Set the background-color attribute of its style sheet class to this value. If you are not using the DES validation system, there is no equivalent functionality. ")]
    [DefaultValue(typeof(Color), "")]
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public virtual Color xErrorBackColor
    {
      get { return (Color.Empty); }
      set { }
    }

    /// <summary>
    /// Indicates if the textbox is blank (empty).
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("New property name: IsEmpty. This name still works.")]
    public virtual bool xIsEmpty
    {
      get { return (IsEmpty); }
    }

    /// <summary>
    /// When TimeValue is not MinValue, it returns its value as a string using the current format.
    /// ALWAYS use this for a current snapshot of the date, since TimeValue is not synchronized with Text.
    /// </summary>
    public virtual string TimeValueAsString()
    {
      if (TimeValue == TimeSpan.MinValue)
        return "";
      else
        return this.DESTypeConverter.ConvertTo(this.TimeValue);
    }

    /// <summary>
    /// Formats the TimeSpan in pTimeSpan and returns a properly formatted string. 
    /// </summary>
    public virtual string TimeSpanToString(TimeSpan pTimeSpan)
    {
      return this.DESTypeConverter.ConvertTo(pTimeSpan);
    }
    /// <summary>
    /// Parses the string in pText and returns a TimeSpan representation.
    /// </summary>
    public virtual TimeSpan StringToTimeSpan(string pText)
    {
      object val = this.DESTypeConverter.ConvertFrom(pText);
      if (val != null)
        return ((TimeSpan)val);
      else
        throw new ArgumentException("The value [" + pText + "] cannot be converted into a TimeSpan value using the formatting of this control.");
    }


    /// <summary>
    /// Converts a string, TimeSpan, or SQLDate Time into a time span without a date portion which is  usabley for
    /// comparing to MinTime and MaxTime. You can also use it as a shortcut for nullable cases like this:
    /// <code lang="C#">
    /// TimeSpan time = TimeSpan.MinValue;
    /// if (col_time != DBNull.Value)
    /// time = GarlaNia.DES.Globals.NormalizeTime(col_Time);
    /// </code>
    /// </summary>
    /// <param name="pTime">Can be a TimeSpan, DateTime, SQL DateTime, or a String. Null and SQL DBNull.Value returns MinValue.</param>
    /// <returns>When null, SQL DBNull.Value or String.Empty, returns MinValue.</returns>
    public virtual TimeSpan ObjectToTimeSpan(Object pTime)
    {
      return Globals.NormalizeTime(pTime);
    }
    /// <summary>
    /// Obsolete method, see ObjectToTimeSpan.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("New method name: ObjectToTimeSpan. This name still works.")]
    public virtual TimeSpan NormalizeTime(Object pTime)
    {
      return ObjectToTimeSpan(pTime);
    }
    /// <summary>
    /// Converts the time in hours, minutes and seconds to a TimeSpan.
    /// </summary>
    public virtual TimeSpan ConvertToTimeSpan(int pHours, int pMinutes, int pSeconds)
    {
      return Globals.ConvertToTimeSpan(pHours, pMinutes, pSeconds);
    }

    /// <summary>
    /// Minimum time to accept as a legal value. This has the lowest precedence when both MinTime and
    /// MinDate are assigned. If it is MinValue and the MinDate has a time, that time is used as the minimum.<br/>
    /// Zero is a legal value.
    /// </summary>
    /// <example>
    /// <code lang="C#">
    /// TimeTextBox1.MinTime = new TimeSpan(8,15,0);
    /// </code>
    /// </example>
    [DefaultValue(typeof(TimeSpan), "")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 200)]
    [Category("Data")]
    [Description("Determines a minimum time span allowed in the text box.  Use hh:mm:ss format. You must also add a RangeValidator to this text box to report errors and prevent page submission.")]
    [TypeConverter(typeof(DurationConverter))]
    public virtual TimeSpan MinTime
    {
      get { return fMinTime; }
      set { fMinTime = value; }
    }

    /// <summary>
    /// Obsolete property name but still works on SET but not on GET.
    /// </summary>
    [Obsolete("New property name: MinTime. This name still works to SET but not to GET.")]
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [DefaultValue(typeof(TimeSpan), "0:00:00")]
    [TypeConverter(typeof(DurationConverter))]
    public TimeSpan xMinTime
    {
      get { return TimeSpan.Zero; }
      set { MinTime = value; }
    }

    /// <summary>
    /// Maximum time to accept as a legal value. This takes lower precedence than MaxDate. To override
    /// this, have the MaxDate the same day and give it a time.
    /// </summary>
    /// <example>
    /// <code lang="C#">
    /// TimeTextBox1.MaxTime = new TimeSpan(19,15,0);
    /// </code>
    /// </example>
    [Description("Determines a maximum time span allowed in the text box.  Use hh:mm:ss format. You must also add a RangeValidator to this text box to report errors and prevent page submission.")]
    [DefaultValue(typeof(TimeSpan), "")]
    [Category("Data")]
    [TypeConverter(typeof(DurationConverter))]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 210)]
    public virtual TimeSpan MaxTime
    {
      get { return fMaxTime; }
      set { fMaxTime = value; }
    }

    /// <summary>
    /// Obsolete property name but still works on SET but not on GET.
    /// </summary>
    [DefaultValue(typeof(TimeSpan), "0:00:00")]
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [Obsolete("New property name: MaxTime. This name still works to SET but not to GET.")]
    [TypeConverter(typeof(DurationConverter))]
    public TimeSpan xMaxTime
    {
      get { return TimeSpan.Zero; }
      set { MaxTime = value; }
    }

    /// <summary>
    /// Determins how seconds are shown.
    /// </summary>
    [Category("Time Formatting")]
    [DefaultValue(ShowSecondsMode.NonZero)]
    [Description("Determines how seconds are shown.")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
    public virtual ShowSecondsMode ShowSeconds
    {
      get { return fShowSeconds; }
      set { fShowSeconds = value; }
    }
    /// <summary>
    /// Obsolete, see ShowSeconds
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    [DefaultValue(ShowSecondsMode.NonZero)]
    [Obsolete("New property name: ShowSeconds. This name still works to SET but not to GET.")]
    public ShowSecondsMode xShowSeconds
    {
      get { return ShowSecondsMode.NonZero; }
      set { ShowSeconds = value; }
    }

    /// <summary>
    /// When above 0, time values are are automatically rounded up to the nearest number of minutes when 
    /// validation occurs. Use 0 to disable this rounding. When not 0, AddMinutes must be the same as
    /// RoundUpMinutes or a multiple of it.
    /// </summary>
    [DefaultValue(typeof(short), "0"), Category("Editing")]
    [Description("Allows the time validation round times up to the nearest X minutes.")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20)]
    public virtual short RoundUpMinutes
    {
      get { return fRoundUpMinutes; }
      set
      {
        if (value >= 0)
          fRoundUpMinutes = value;
        else
          throw new ArgumentException("RoundUpMinutes must be greater than or equal to 0.");
      }
    }
    /// <summary>
    /// Obsolete, see RoundUpMinutes
    /// </summary>
    [Obsolete("New property name: RoundUpMinutes. This name still works to SET but not to GET.")]
    [DefaultValue(typeof(short), "0")]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public short xRoundUpMinutes
    {
      get { return (0); }
      set { RoundUpMinutes = value; }
    }    
    /// <summary>
    /// Defines if the period is used as a decimal or time separator, or if its not used at all.
    /// </summary>
    [Description("Time entry optionally permits the period character to be used in two ways: allow decimal numbers for hours and minutes (1.5 = 1:30) or it is an alternative for the timeseparator (1.30 = 1:30). It can also be turned off.")]
    [Category("Editing"), DefaultValue(TimeDecimalMode.Decimal)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 40)]
    public virtual TimeDecimalMode DecimalMode
    {
      get { return (fDecimalMode); }
      set { fDecimalMode = value; }
    }
    /// <summary>
    /// Obsolete, see DecimalMode
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    [DefaultValue(TimeDecimalMode.Decimal)]
    [Obsolete("New property name: DecimalMode. This name still works to SET but not to GET.")]
    public TimeDecimalMode xDecimalMode
    {
      get { return TimeDecimalMode.Decimal; }
      set { DecimalMode = value; }
    }

    /// <summary>
    /// Determines the value added/subtracted by the Next Minute and Previous Minute commands.
    /// </summary>
    [Category("Commands")]
    [DefaultValue(typeof(short), "1")]
    [Description("The number of minutes to add or subtract when using the Next Minute or Prev Minute command.")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)]
    public virtual short AddMinutes
    {
      get { return fAddMinutes; }
      set
      {
        if (value > 0)
          fAddMinutes = value;
        else
          throw new ArgumentException("AddMinutes must be greater than 0.");
      }
    }
    /// <summary>
    /// Obsolete, see AddMinutes
    /// </summary>
    [Obsolete("New property name: AddMinutes. This name still works to SET but not to GET.")]
    [DefaultValue(typeof(short), "1")]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public short xAddMinutes
    {
      get { return 1; }
      set { AddMinutes = value; }
    }

    /// <summary>
    /// Determines the starting time for the time up/down when the time is blank.
    /// </summary>
    [Category("Commands")]
    [DefaultValue(BlankStartsAtMode.Directional)]
    [Description("When the textbox is blank and the user uses the Next or Previous Hour or Minutes commands, this defines the initial time to display.")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 50)]
    public virtual BlankStartsAtMode BlankStartsAt
    {
      get { return fBlankStartsAt; }
      set { fBlankStartsAt = value; }
    }
    /// <summary>
    /// Obsolete, see BlankStartsAt
    /// </summary>
    [Obsolete("New property name: BlankStartsAt. This name still works to SET but not to GET.")]
    [DefaultValue(BlankStartsAtMode.Directional)]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public BlankStartsAtMode xBlankStartsAt
    {
      get { return BlankStartsAtMode.Directional; }
      set { BlankStartsAt = value; }
    }

    /// <summary>
    /// Determines the value for BlankStartsAt when it is 'Value'
    /// </summary>
    [Category("Commands")]
    [DefaultValue(typeof(TimeSpan), "")]
    [Description("Used when BlankStartsAt=Value. Supply the initial time to use in a blank textbox when the Next or Previous Hours or Minutes command is used.")]
    [TypeConverter(typeof(DurationConverter))]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 55)]
    public virtual TimeSpan BlankStartsAtValue
    {
      get { return fBlankStartsAtValue; }
      set { fBlankStartsAtValue = value; }
    }
    /// <summary>
    /// Obsolete, see BlankStartsAtValue
    /// </summary>
    [Obsolete("New property name: BlankStartsAtValue. This name still works to SET but not to GET.")]
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [DefaultValue(typeof(TimeSpan), "0:00:00")]
    [TypeConverter(typeof(DurationConverter))]
    public TimeSpan xBlankStartsAtValue
    {
      get { return System.TimeSpan.Zero; }
      set { BlankStartsAtValue = value; }
    }

    /// <summary>
    /// Defines the text for the menu item and tooltip for next minute command.
    /// </summary>
    /// <remarks>You must support context menu to include this item.</remarks>
    [Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor))]
    [Category("Commands")]
    [Description("The name for the Next Minute command as it will appear in the context menu and default tooltip.")]
    [DefaultValue("Next Minute")]
    [Localizable(true)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
    public virtual string NextMinuteCommandName
    {
      get { return fNextMinuteCommandName; }
      set { fNextMinuteCommandName = value.Trim(); }
    }
    /// <summary>
    /// Obsolete, see NextMinuteCommandName
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    [DefaultValue("")]
    [Obsolete("New property name: NextMinuteCommandName. This name still works for SET but not for GET.")]
    public string xNextMinuteCommandName
    {
      get { return ""; }
      set { NextMinuteCommandName = value; }
    }

    /// <summary>
    /// String found in the Globals.ApplicationStringFile to use in place of NextMinuteCommandName. The string is stored
    /// in the String Lookup System so that it is easy to translate to other languages. String must be stored in the
    /// String Lookup System Group: DateTime
    /// </summary>
    [Category("Commands")]
    [DefaultValue("")]
    [Description("Alternative to NextMinuteCommandName used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
    [Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor)), NotifyParentProperty(true)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 101)]
    public virtual string NextMinuteCommandNameLookupID
    {
      get { return (fNextMinuteCommandNameLookupID); }
      set { fNextMinuteCommandNameLookupID = value; }
    }

    /// <summary>
    /// Obtains the value for next command's name.
    /// </summary>
    public virtual string GetLookedUpNextMinuteCommandName()
    {
      // Each lookup is cached on first use, so later changes to the name or LookupID do not affect
      // it.
      if (fLookedupNextMinuteCommandName == null)
        fLookedupNextMinuteCommandName = StringLookup.StringIDLookup(NextMinuteCommandNameLookupID, NextMinuteCommandName, StringLookup.StringLookupGroup.DateTime);
      return (fLookedupNextMinuteCommandName);
    }

    /// <summary>
    /// Defines the keystroke(s) to perform the command. Must be the numpad plus on extended keyboards. Value is trimmmed and uppercased.
    /// </summary>
    [Category("Commands"),
    Localizable(true),
    DefaultValue("UP +"),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor)),
    Description("One or more keystrokes that will invoke the Next Minute command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 200)]
    public virtual string NextMinuteCommandKeys
    {
      get { return fNextMinuteCommandKeys; }
      // Keys are stored trimmed and in upper case so they match the key names used in the command
      // map.
      set { fNextMinuteCommandKeys = value.Trim().ToUpper(); }
    }
    /// <summary>
    /// Obsolete, see NextMinuteCommandKeys
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    [DefaultValue("")]
    [Obsolete("New property name: NextMinuteCommandKeys. This name still works for SET but not for GET.")]
    public string xNextMinuteCommandKeys
    {
      get { return ""; }
      set { NextMinuteCommandKeys = value; }
    }

    /// <summary>
    /// String found in the Globals.ApplicationStringFile to use in place of NextMinuteCommandKeys. The string is stored
    /// in the String Lookup System so that it is easy to translate to other languages. String must be stored in the
    /// String Lookup System Group: DateTime
    /// </summary>
    [Category("Commands")]
    [DefaultValue("")]
    [Description("Alternative to NextMinuteCommandKeys used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
    [Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor)), NotifyParentProperty(true)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 201)]
    public virtual string NextMinuteCommandKeysLookupID
    {
      get { return (fNextMinuteCommandKeysLookupID); }
      set { fNextMinuteCommandKeysLookupID = value; }
    }

    /// <summary>
    /// Obtains the value for next minute command.
    /// </summary>
    public virtual string GetLookedUpNextMinuteCommandKeys()
    {
      if (fLookedupNextMinuteCommandKeys == null)
        fLookedupNextMinuteCommandKeys = StringLookup.StringIDLookup(NextMinuteCommandKeysLookupID, NextMinuteCommandKeys, StringLookup.StringLookupGroup.DateTime);
      return (fLookedupNextMinuteCommandKeys);
    }


    /// <summary>
    /// Defines the text for the menu item and tooltip for previous command.
    /// </summary>
    /// <remarks>You must support context menu to include this item.</remarks>
    [Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor))]
    [Localizable(true)]
    [DefaultValue("Previous Minute")]
    [Category("Commands")]
    [Description("The name for the Previous Minute command as it will appear in the context menu and default tooltip.")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 110)]
    public virtual string PrevMinuteCommandName
    {
      get { return fPrevMinuteCommandName; }
      set { fPrevMinuteCommandName = value.Trim(); }
    }
    /// <summary>
    /// Obsolete, see PrevMinuteCommandName
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    [DefaultValue("")]
    [Obsolete("New property name: PrevMinuteCommandName. This name still works for SET but not for GET.")]
    public string xPrevMinuteCommandName
    {
      get { return ""; }
      set { PrevMinuteCommandName = value; }
    }

    /// <summary>
    /// String found in the Globals.ApplicationStringFile to use in place of PrevMinuteCommandName. The string is stored
    /// in the String Lookup System so that it is easy to translate to other languages. String must be stored in the
    /// String Lookup System Group: DateTime
    /// </summary>
    [Category("Commands")]
    [DefaultValue("")]
    [Description("Alternative to PrevMinuteCommandName used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
    [Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor)), NotifyParentProperty(true)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 111)]
    public virtual string PrevMinuteCommandNameLookupID
    {
      get { return (fPrevMinuteCommandNameLookupID); }
      set { fPrevMinuteCommandNameLookupID = value; }
    }
  
    /// <summary>
    /// Obtains the value for previous minute command.
    /// </summary>
    public virtual string GetLookedUpPrevMinuteCommandName()
    {
      if (fLookedupPrevMinuteCommandName == null)
        fLookedupPrevMinuteCommandName = StringLookup.StringIDLookup(PrevMinuteCommandNameLookupID, PrevMinuteCommandName, StringLookup.StringLookupGroup.DateTime);
      return (fLookedupPrevMinuteCommandName);
    }
    /// <summary>
    /// Defines the keystroke(s) to perform the command. Must be the numpad minus on extended keyboards. Value is trimmmed and uppercased.
    /// </summary>
    [Category("Commands"),
    Localizable(true),
    DefaultValue("DOWN -"),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor)),
    Description("One or more keystrokes that will invoke the Previous Minute command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 210)]
    public virtual string PrevMinuteCommandKeys
    {
      get { return fPrevMinuteCommandKeys; }
      set { fPrevMinuteCommandKeys = value.Trim().ToUpper(); }
    }
    /// <summary>
    /// Obsolete, see PrevMinuteCommandKeys
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    [DefaultValue("")]
    [Obsolete("New property name: PrevMinuteCommandKeys. This name still works for SET but not for GET.")]
    public string xPrevMinuteCommandKeys
    {
      get { return ""; }
      set { PrevMinuteCommandKeys = value; }
    }

    /// <summary>
    /// String found in the Globals.ApplicationStringFile to use in place of PrevMinuteCommandKeys. The string is stored
    /// in the String Lookup System so that it is easy to translate to other languages. String must be stored in the
    /// String Lookup System Group: DateTime
    /// </summary>
    [Category("Commands")]
    [DefaultValue("")]
    [Description("Alternative to PrevMinuteCommandKeys used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
    [Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor)), NotifyParentProperty(true)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 211)]
    public virtual string PrevMinuteCommandKeysLookupID
    {
      get { return (fPrevMinuteCommandKeysLookupID); }
      set { fPrevMinuteCommandKeysLookupID = value; }
    }
   
    /// <summary>
    /// Obtains the value for previous minute command keys.
    /// </summary>
    public virtual string GetLookedUpPrevMinuteCommandKeys()
    {
      if (fLookedupPrevMinuteCommandKeys == null)
        fLookedupPrevMinuteCommandKeys = StringLookup.StringIDLookup(PrevMinuteCommandKeysLookupID, PrevMinuteCommandKeys, StringLookup.StringLookupGroup.DateTime);
      return (fLookedupPrevMinuteCommandKeys);
    }
  
    /// <summary>
    /// Defines the text for the menu item and tooltip for next hour command.
    /// </summary>
    /// <remarks>You must support context menu to include this item.</remarks>
    [Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor))]
    [Localizable(true)]
    [DefaultValue("Next Hour")]
    [Category("Commands")]
    [Description("The name for the Next Month command as it will appear in the context menu and default tooltip."), OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 120)]
    public virtual string NextHourCommandName
    {
      get { return fNextHourCommandName; }
      set { fNextHourCommandName = value.Trim(); }
    }
    /// <summary>
    /// Obsolete, see NextHourCommandName
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [DefaultValue("")]
    [Obsolete("New property name: NextHourCommandName. This name still works for SET but not for GET.")]
    public string xNextHourCommandName
    {
      get { return ""; }
      set { NextHourCommandName = value; }
    }
    /// <summary>
    /// String found in the Globals.ApplicationStringFile to use in place of NextHourCommandName. The string is stored
    /// in the String Lookup System so that it is easy to translate to other languages. String must be stored in the
    /// String Lookup System Group: DateTime
    /// </summary>
    [Category("Commands")]
    [DefaultValue("")]
    [Description("Alternative to NextHourCommandName used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
    [Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor)), NotifyParentProperty(true)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 121)]
    public virtual string NextHourCommandNameLookupID
    {
      get { return (fNextHourCommandNameLookupID); }
      set { fNextHourCommandNameLookupID = value; }
    }

    /// <summary>
    /// Obtains the value for next hour command.
    /// </summary>
    public virtual string GetLookedUpNextHourCommandName()
    {
      if (fLookedupNextHourCommandName == null)
        fLookedupNextHourCommandName = StringLookup.StringIDLookup(NextHourCommandNameLookupID, NextHourCommandName, StringLookup.StringLookupGroup.DateTime);
      return (fLookedupNextHourCommandName);
    }
    /// <summary>
    /// Defines the keystroke(s) to perform the command. Value is trimmmed and uppercased.
    /// </summary>
    [Category("Commands"),
    Localizable(true),
    DefaultValue("PAGEUP"),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor)),
    Description("One or more keystrokes that will invoke the Next Hour command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 220)]
    public virtual string NextHourCommandKeys
    {
      get { return fNextHourCommandKeys; }
      set { fNextHourCommandKeys = value.Trim().ToUpper(); }
    }
    /// <summary>
    /// Obsolete, see NextHourCommandKeys
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    [DefaultValue("")]
    [Obsolete("New property name: NextHourCommandKeys. This name still works for SET but not for GET.")]
    public string xNextHourCommandKeys
    {
      get { return ""; }
      set { NextHourCommandKeys = value; }
    }

    /// <summary>
    /// String found in the Globals.ApplicationStringFile to use in place of NextHourCommandKeys. The string is stored
    /// in the String Lookup System so that it is easy to translate to other languages. String must be stored in the
    /// String Lookup System Group: DateTime
    /// </summary>
    [Category("Commands")]
    [DefaultValue("")]
    [Description("Alternative to NextHourCommandKeys used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
    [Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor)), NotifyParentProperty(true)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 221)]
    public virtual string NextHourCommandKeysLookupID
    {
      get { return (fNextHourCommandKeysLookupID); }
      set { fNextHourCommandKeysLookupID = value; }
    }
    /// <summary>
    /// Obtains the value for next hour command keys.
    /// </summary>
    public virtual string GetLookedUpNextHourCommandKeys()
    {
      if (fLookedupNextHourCommandKeys == null)
        fLookedupNextHourCommandKeys = StringLookup.StringIDLookup(NextHourCommandKeysLookupID, NextHourCommandKeys, StringLookup.StringLookupGroup.DateTime);
      return (fLookedupNextHourCommandKeys);
    }

    /// <summary>
    /// Defines the text for the menu item and tooltip for previous command.
    /// </summary>
    /// <remarks>You must support context menu to include this item.</remarks>
    [Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor))]
    [Localizable(true)]
    [DefaultValue("Previous Hour")]
    [Category("Commands")]
    [Description("The name for the Previous Month command as it will appear in the context menu and default tooltip.")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 130)]
    public virtual string PrevHourCommandName
    {
      get { return fPrevHourCommandName; }
      set { fPrevHourCommandName = value.Trim(); }
    }
    /// <summary>
    /// Obsolete, see PrevHourCommandName
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    [DefaultValue("")]
    [Obsolete("New property name: PrevHourCommandName. This name still works for SET but not for GET.")]
    public string xPrevHourCommandName
    {
      get { return ""; }
      set { PrevHourCommandName = value; }
    }

    /// <summary>
    /// String found in the Globals.ApplicationStringFile to use in place of PrevHourCommandName. The string is stored
    /// in the String Lookup System so that it is easy to translate to other languages. String must be stored in the
    /// String Lookup System Group: DateTime
    /// </summary>
    [Category("Commands")]
    [DefaultValue("")]
    [Description("Alternative to PrevHourCommandName used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
    [Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor)), NotifyParentProperty(true)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 131)]
    public virtual string PrevHourCommandNameLookupID
    {
      get { return (fPrevHourCommandNameLookupID); }
      set { fPrevHourCommandNameLookupID = value; }
    }
  
    /// <summary>
    /// Obtains the value for previous hour command.
    /// </summary>
    public virtual string GetLookedUpPrevHourCommandName()
    {
      if (fLookedupPrevHourCommandName == null)
        fLookedupPrevHourCommandName = StringLookup.StringIDLookup(PrevHourCommandNameLookupID, PrevHourCommandName, StringLookup.StringLookupGroup.DateTime);
      return (fLookedupPrevHourCommandName);
    }
    /// <summary>
    /// Defines the keystroke(s) to perform the command. Value is trimmmed and uppercased.
    /// </summary>
    [Category("Commands"),
    Localizable(true),
    DefaultValue("PAGEDOWN"),
    Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor)),
    Description("One or more keystrokes that will invoke the Previous Hour command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 230)]
    public virtual string PrevHourCommandKeys
    {
      get { return fPrevHourCommandKeys; }
      set { fPrevHourCommandKeys = value.Trim().ToUpper(); }
    }
    /// <summary>
    /// Obsolete, see PrevHourCommandKeys
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    [DefaultValue("")]
    [Obsolete("New property name: PrevHourCommandKeys. This name still works for SET but not for GET.")]
    public string xPrevHourCommandKeys
    {
      get { return ""; }
      set { PrevHourCommandKeys = value; }
    }

    /// <summary>
    /// String found in the Globals.ApplicationStringFile to use in place of PrevHourCommandKeys. The string is stored
    /// in the String Lookup System so that it is easy to translate to other languages. String must be stored in the
    /// String Lookup System Group: DateTime
    /// </summary>
    [Category("Commands")]
    [DefaultValue("")]
    [Description("Alternative to PrevHourCommandKeys used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
    [Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor)), NotifyParentProperty(true)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 231)]
    public virtual string PrevHourCommandKeysLookupID
    {
      get { return (fPrevHourCommandKeysLookupID); }
      set { fPrevHourCommandKeysLookupID = value; }
    }
  
    /// <summary>
    /// Obtains the value for previous hour command keys.
    /// </summary>
    public virtual string GetLookedUpPrevHourCommandKeys()
    {
      if (fLookedupPrevHourCommandKeys == null)
        fLookedupPrevHourCommandKeys = StringLookup.StringIDLookup(PrevHourCommandKeysLookupID, PrevHourCommandKeys, StringLookup.StringLookupGroup.DateTime);
      return (fLookedupPrevHourCommandKeys);
    }

    /// <summary>
    /// Determines how to handled an invalid date or time (such as Feb 31) when a spinner id clicked or time time or date period or arrow keys are used. 
    /// Before it would just refuse to update the date. Now it updates it based on the BlankStartAt rules.
    /// </summary>
    [Category("Error Handling"), DefaultValue(false)]
    [Description("When true, commands will replace an invalid or out of range time using the BlankStartsAt rule. When false, commands cannot edit invalid or out of range values.")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 300)]
    public virtual bool CommandsFixErrors
    {
      get { return fCommandsFixErrors; }
      set { fCommandsFixErrors = value; }
    }
    /// <summary>
    /// Obsolete property
    /// </summary>
    [Obsolete("New property name: CommandsFixErrors. This name still works to SET but not to GET.")]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    [DefaultValue(false)]
    public bool xCommandsFixErrorsB
    {
      get { return false; }
      set { CommandsFixErrors = value; }
    }
    
    /// <summary>
    /// Determines which spin buttons should be included and which segments they modify.
    /// </summary>
    [Category("Spinners"), DefaultValue(ShowCommandButtons.None)]
    [Description("Determines if the spinners are visible and which segments of time they modify.")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0)]
    public ShowCommandButtons ShowSpinners
    {
      get { return (fShowSpinners); }
      set { fShowSpinners = value; }
    }
    /// <summary>
    /// Obsolete, see ShowSpinners
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    [DefaultValue(ShowCommandButtons.None)]
    [Obsolete("New property name: ShowSpinners. This name still works to SET but not to GET.")]
    public ShowCommandButtons xShowCommandButtons
    {
      get { return ShowCommandButtons.None; }
      set { ShowSpinners = value; }
    }

    /// <summary>
    /// Obsolete. Replaced by GarlaNia.DES.Globals.Page.SpinnerManager.AutoRepeatSpeed1
    /// </summary>
    [Obsolete("This property is ignored. Replaced by the GarlaNia.DES.Globals.Page.SpinnerManager.AutoRepeatSpeed1 property. ")]
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DefaultValue(0)]
    public virtual int xAutoRepeatSpeed1
    {
      get { return 0; }
      set { }
    }

    /// <summary>
    /// Obsolete. Replaced by GarlaNia.DES.Globals.Page.SpinnerManager.AutoRepeatSpeed2
    /// </summary>
    [Obsolete("This property is ignored. Replaced by the GarlaNia.DES.Globals.Page.SpinnerManager.AutoRepeatSpeed2 property. ")]
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DefaultValue(0)]
    public virtual int xAutoRepeatSpeed2
    {
      get { return 0; }
      set { }
    }

    /// <summary>
    /// Obsolete, see GarlaNia.DES.Globals.Page.SpinnerManager.NextCommandImageUrl
    /// </summary>
    [Obsolete("This property is ignored. Replaced by the GarlaNia.DES.Globals.Page.SpinnerManager.NextCommandImageUrl property. ")]
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DefaultValue("")]
    public virtual string xNextCommandImageUrl
    {
      get { return ""; }
      set { }
    }

    /// <summary>
    /// Obsolete, see GarlaNia.DES.Globals.Page.SpinnerManager.PrevCommandImageUrl
    /// </summary>
    [Obsolete("This property is ignored. Replaced by the GarlaNia.DES.Globals.Page.SpinnerManager.PrevCommandImageUrl property. ")]
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DefaultValue("")]
    public virtual string xPrevCommandImageUrl
    {
      get { return ""; }
      set { }
    }

    /// <summary>
    /// Determines if a popup TimePicker control should be added next to the textbox.
    /// You must also assign data to PopupTimePicker.TimePicker.Items for it to show.
    /// If you do not want to manually fill it, you can set it to always show and
    /// TimeTextBox will automatically fill it for you with times between MinTime and
    /// MaxTime.
    /// </summary>
    /// <remarks>* Its best to assign values in the constructor of the page 
    /// since InitComplete is too late.</remarks>
    [Category("Time Picker"), DefaultValue(false)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0)]
    [Description("Adds the popup TimePicker button to the right of the textbox. You must still define a list of time values for it to show.")]
    public virtual bool ShowPopupTimePicker
    {
      get { return (fShowPopupTimePicker); }
      set { fShowPopupTimePicker = value; }
    }
    /// <summary>
    /// Obsolete, see ShowPopupTimePicker
    /// </summary>
    [Obsolete("New property name: ShowPopupTimePicker. This name still works to SET but not to GET.")]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    [DefaultValue(false)]
    public  bool xShowTimePickerB
    {
      get { return false; }
      set { ShowPopupTimePicker = value; }
    }

    /// <summary>
    /// Avoid using in databinding.  Its ViewState is handled by TimeTextBox so manipulating
    /// this copy could cause unintended effects.  Use its events as an alternative.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Category("Time Picker")]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    [Editor(typeof(ExpandedPropertiesEditorTypeEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(PropertyGridTypeConverter))]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
    [NotifyParentProperty(true)]
    [Description("A popup TimePicker to quickly select from a predefined list of times. Use ShowPopupTimePicker=true to show this control.")]
    [MergableProperty(false)]
    public PopupTimePickerForTimeTextBox PopupTimePicker
    {
      get
      {
        this.EnsureChildControls();
        // The popup control is created as a child control. A different popup type placed here
        // throws an exception rather than returning null.
        if (fPopupControl is PopupTimePickerForTimeTextBox)
          return (PopupTimePickerForTimeTextBox)fPopupControl;
        else
          throw new Exception("PopupTimePicker is not a PopupTimePickerForTimeTextBox class.");
      }
    }
    /// <summary>
    /// Obsolete property name but still works. And useful for programmers.  Not for ASP declarative
    /// syntax.
    /// </summary>
    [Obsolete("New property name  PopupTimePicker.  This name still works except in ASP.NET Declarative Syntax.")]
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public PopupTimePickerForTimeTextBox xPopupTimePicker
    {
      get
      {
        return this.PopupTimePicker;
      }
    }
    /// <summary>
    /// Overriden to allow TimePicker to pop up.
    /// </summary>
    [Category("Time Picker")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30)]
    [Description("Pops up the TimePicker when focus is set to the textbox.")]
    public override bool AutoPopupOnFocus
    {
      get
      {
        return base.AutoPopupOnFocus;
      }
      set
      {
        base.AutoPopupOnFocus = value;
      }
    }

    /// <summary>
    /// Determines how to fill the TimePicker popup with times.
    /// </summary>
    [Description("Determines how to fill in the TimePicker with times. When Manual, add times to PopupTimePicker.TimePicker.Items.")]
    [Category("Time Picker"), DefaultValue(BaseTimeTextBox.TimePickerFillMode.Auto)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
    public virtual BaseTimeTextBox.TimePickerFillMode TimePickerFill
    {
      get { return (fTimePickerFill); }
      set { fTimePickerFill = value; }
    }
    /// <summary>
    /// Obsolete, see TimePickerFill
    /// </summary>
    [Obsolete("New property name: TimePickerFill. This name still works to SET but not to GET.")]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue(BaseTimeTextBox.TimePickerFillMode.Auto)]
    public BaseTimeTextBox.TimePickerFillMode xTimePickerFill
    {
      get { return BaseTimeTextBox.TimePickerFillMode.Auto; }
      set { TimePickerFill = value; }
    }

    /// <summary>
    /// Starting time for the TimePicker. 
    /// </summary>
    [Description("When TimePickerFill=Auto, this is the start time to fill in the TimePicker. Use hh:mm format.")]
    [Category("Time Picker"), DefaultValue(typeof(System.TimeSpan), "")]
    [TypeConverter(typeof(DurationConverter))]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 110)]
    public virtual TimeSpan TimePickerStartTime
    {
      get { return fTimePickerStartTime; }
      set { fTimePickerStartTime = value; }
    }
    /// <summary>
    /// Obsolete, see TimePickerStartTime
    /// </summary>
    [Obsolete("New property name: TimePickerStartTime. This name still works to SET but not to GET.")]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue(typeof(System.TimeSpan), "0:00:00")]
    [TypeConverter(typeof(DurationConverter))]
    public System.TimeSpan xTimePickerStartTime
    {
      get { return System.TimeSpan.Zero; }
      set { TimePickerStartTime = value; }
    }
    /// <summary>
    /// Ending time for the TimePicker.
    /// </summary>
    [Description("When TimePickerFill=Auto, this is the end time to fill in the TimePicker. Use hh:mm format.")]
    [Category("Time Picker"), DefaultValue(typeof(System.TimeSpan), "")]
    [TypeConverter(typeof(DurationConverter))]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 120)]
    public virtual TimeSpan TimePickerEndTime
    {
      get { return fTimePickerEndTime; }
      set { fTimePickerEndTime = value; }
    }
    /// <summary>
    /// Obsolete, see TimePickerEndTime
    /// </summary>
    [Obsolete("New property name: TimePickerEndTime. This name still works to SET but not to GET.")]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue(typeof(System.TimeSpan), "0:00:00")]
    [TypeConverter(typeof(DurationConverter))]
    public System.TimeSpan xTimePickerEndTime
    {
      get { return System.TimeSpan.Zero; }
      set { TimePickerEndTime = value; }
    }
    /// <summary>
    /// The increment in times to add.
    /// </summary>
    [Description("When TimePickerFill=Auto, this is the number of minutes between each time value in the TimePicker.")]
    [Category("Time Picker"), DefaultValue(30)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 130)]
    public virtual int TimePickerIncrement
    {
      get { return fTimePickerIncrement; }
      set
      {
        if (value < 1)
          throw new ArgumentException("Cannot use a value below 1.");
        fTimePickerIncrement = value;
      }
    }
    /// <summary>
    /// Obsolete, see TimePickerincrement
    /// </summary>
    [Obsolete("New property name: TimePickerIncrement. This name still works to SET but not to GET.")]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue(30)]
    public int xTimePickerIncrement
    {
      get { return 30; }
      set { TimePickerIncrement = value; }
    }
    /// <summary>
    /// Title that appears first when being filled.
    /// </summary>
    [Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor))]
    [Localizable(true)]
    [Category("Time Picker"), DefaultValue("")]
    [Description("When TimePickerFill=Auto, this forms a title row as the first row of the TimePicker. It is often used to put in text like \"Morning\".")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 200)]
    public virtual string TimePickerTitle
    {
      get { return fTimePickerTitle; }
      set { fTimePickerTitle = value.Trim(); }
    }
    /// <summary>
    /// Obsolete, see TimePickerTitle
    /// </summary>
    [Obsolete("New property name: TimePickerTitle. This name still works to SET but not to GET.")]
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DefaultValue("")]
    public string xTimePickerTitle
    {
      get { return ""; }
      set { this.TimePickerTitle = value; }
    }

    /// <summary>
    /// String found in the Globals.ApplicationStringFile to use in place of TimePickerTitle. The string is stored
    /// in the String Lookup System so that it is easy to translate to other languages. String must be stored in the
    /// String Lookup System Group: DateTime
    /// </summary>
    [Category("Time Picker")]
    [DefaultValue("")]
    [Description("Alternative to TimePickerTitle used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
    [Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor)), NotifyParentProperty(true)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 201)]
    public virtual string TimePickerTitleLookupID
    {
      get { return (fTimePickerTitleLookupID); }
      set { fTimePickerTitleLookupID = value; }
    }

    /// <summary>
    /// Obtains the value for the TimePicker title.
    /// </summary>
    public virtual string GetLookedUpTimePickerTitle()
    {
      if (fLookedupTimePickerTitle == null)
        fLookedupTimePickerTitle = StringLookup.StringIDLookup(TimePickerTitleLookupID, this.TimePickerTitle, StringLookup.StringLookupGroup.DateTime);
      return (fLookedupTimePickerTitle);
    }
    /// <summary>
    /// Second Title that appears after a specific time.
    /// </summary>
    [Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor))]
    [Localizable(true)]
    [Category("Time Picker"), DefaultValue("")]
    [Description("When TimePickerFill=Auto, this forms a second title row to the TimePicker that appears after TimePickerTitle2After.")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 210)]
    public virtual string TimePickerTitle2
    {
      get { return fTimePickerTitle2; }
      set { fTimePickerTitle2 = value.Trim(); }
    }
    /// <summary>
    /// Obsolete, see TimePickerTitle2
    /// </summary>
    [Obsolete("New property name: TimePickerTitle2. This name still works to SET but not to GET.")]
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DefaultValue("")]
    public string xTimePickerTitle2
    {
      get { return ""; }
      set { TimePickerTitle2 = value; }
    }

    /// <summary>
    /// String found in the Globals.ApplicationStringFile to use in place of TimePickerTitle2. The string is stored
    /// in the String Lookup System so that it is easy to translate to other languages. String must be stored in the
    /// String Lookup System Group: DateTime
    /// </summary>
    [Category("Time Picker")]
    [DefaultValue("")]
    [Description("Alternative to TimePickerTitle2 used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
    [Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor)), NotifyParentProperty(true)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 211)]
    public virtual string TimePickerTitle2LookupID
    {
      get { return (fTimePickerTitle2LookupID); }
      set { fTimePickerTitle2LookupID = value; }
    }
    /// <summary>
    /// Obtains the value for the second TimePicker title.
    /// </summary>
    public virtual string GetLookedUpTimePickerTitle2()
    {
      if (fLookedupTimePickerTitle2 == null)
        fLookedupTimePickerTitle2 = StringLookup.StringIDLookup(TimePickerTitle2LookupID, TimePickerTitle2, StringLookup.StringLookupGroup.DateTime);
      return (fLookedupTimePickerTitle2);
    }

    /// <summary>
    /// Defines the time that the second title appears after.
    /// </summary>
    [Category("Time Picker"), DefaultValue(typeof(System.TimeSpan), "12:00:00")]
    [TypeConverter(typeof(DurationConverter))]
    [Description("When TimePickerTitle2 is assigned, this must be a valid time. The title will be added as the automatic fill feature reaches this time.")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 220)]
    public virtual TimeSpan TimePickerTitle2After
    {
      get { return fTimePickerTitle2After; }
      set { fTimePickerTitle2After = value; }
    }
    /// <summary>
    /// Obsolete, see TimePickerTitle2After
    /// </summary>
    [Obsolete("New property name: TimePickerTitle2After. This name still works to SET but not to GET.")]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue(typeof(System.TimeSpan), "0:00:00")]
    [TypeConverter(typeof(DurationConverter))]
    public System.TimeSpan xTimePickerTitle2After
    {
      get { return System.TimeSpan.Zero; }
      set { TimePickerTitle2After = value; }
    }

    /// <summary>
    /// Overriden to redefine for date and time controls.
    /// </summary>
    [Description("Assigns a hint and/or tooltip for you that identifies the date format and keystrokes.")]
    public override bool AutoHint
    {
      get
      {
        return base.AutoHint;
      }
      set
      {
        base.AutoHint = value;
      }
    }

    /// <summary>
    /// Overriden to redefine for date and time controls.
    /// </summary>
    [Description("When AutoHint is true, this describes the data entry pattern expected, such as h:m:s. It replaces the token {0} with the current culture's time pattern.")]
    [DefaultValue("Time format: {0}")]
    public override string AutoHintEntryPattern
    {
      get { return base.AutoHintEntryPattern; }
      set { base.AutoHintEntryPattern = value; }
    }
    /// <summary>
    /// Obsolete: Please leave as empty string
    /// </summary>
    [Obsolete("No longer used. The automatic hint feature creates different text that does not require 12 and 24 hour formats.")]
    [DefaultValue("")]
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public virtual string xAutoToolTip24HrExplanation
    {
      get { return ""; }
      set { }
    }
    /// <summary>
    /// Obsolete: Please leave as empty string
    /// </summary>
    [Obsolete("No longer used. The automatic hint feature creates different text that does not require 12 and 24 hour formats.")]
    [DefaultValue("")]
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public virtual string xAutoToolTip12HrExplanation
    {
      get { return ""; }
      set { }
    }
          
    /// <summary>
    /// Creates the BaseTimeTextBoxAction which is the default DataTypeTextBoxAction for this control.
    /// </summary>
    protected override DataTypeTextBoxAction GetDataTypeTextBoxAction()
    {
      return new BaseTimeTextBoxAction(this, this.DESTypeConverter);
    }

    /// <summary>
    /// Overriden to add the allowed keys for time entry.
    /// </summary>
    protected override string GetKeyFilter()
    {
      string vReturn = base.GetKeyFilter();

      CultureInfo vCulture = Globals.Page.CultureInfo;
      // Only the first character of the culture's time separator is allowed as a key.
      vReturn += vCulture.DateTimeFormat.TimeSeparator[0].ToString();
      // The period is allowed in both Decimal and TimeSeparator modes, but GetIllegalCommandKeys
      // strips it from command keys only in Decimal mode.
      if (DecimalMode != TimeDecimalMode.NotUsed)
        vReturn += ".";

      return vReturn;
    }

    /// <summary>
    /// Overriden to process a valid date
    /// </summary>
    protected override void CleanupTextProperty()
    {
      base.CleanupTextProperty();
      // The user may have entered invalid text. You don't get here if the text property changed in the code.
      // Try to fix the issue
      if (Text.Trim().Length > 0)
      {
        // The converter is cast to the time converter type. Any other converter type throws an
        // InvalidCastException here, outside the try block.
        BaseTimeTextBoxesDESTypeConverter _converter = (BaseTimeTextBoxesDESTypeConverter)GetDataType("");
        try
        {
          // The fuzzy parse lets loose entries be accepted, and the text is then rewritten in the
          // standard format.
          TimeSpan vTimeSpan = _converter.ConvertWithFuzzyLogic(Text);
          // The newly formatted time may change Text if it was missing characters, such as 28 becomes 2:08
          base.Text = _converter.ConvertTo(vTimeSpan);
          // The parsed value is cached so TimeValue does not parse the rewritten text again.
          fUseTimeValue = true;
          fTimeValue = vTimeSpan;
        }
        catch (System.Exception)
        {
          // ignore it.
          fIsValid = false;
        }
      }
    }
    
    protected override void ApplyPropertiesToControls()
    {
      // Checked before anything else runs. For example, RoundUpMinutes 15 with AddMinutes 10
      // throws, since 10 % 15 is 10; AddMinutes 30 passes.
      if (RoundUpMinutes > 0 && AddMinutes % RoundUpMinutes != 0)
        throw new ArgumentException("With RoundUpMinutes assigned, AddMinutes must be the same or a multiple of RoundUpMinutes on control ID " + ID + ".");

      // The base runs before the min/max cleanup and the time picker setup, so those steps see the
      // properties the base has applied.
      base.ApplyPropertiesToControls();
      // The min/max cleanup is skipped at design time.
      if (!fInDesignModeB)
        CleanupMinMax();
      SetupTimePicker();

      // With keystroke commands enabled, the time separator (and, in Decimal mode, the period) is
      // removed from every command key list so that typing a time never fires a command. With them
      // disabled, all lists are emptied.
      if (EnableKeystrokeCommands)
      {
        string vIllegalCommandKeys = GetIllegalCommandKeys();
        // The filtered lists are written back to the properties, so the filtering persists and the
        // Get...Keys lookups read the filtered values.
        NextHourCommandKeys = MapKeyToCommand.RemoveKeys(NextHourCommandKeys, false, vIllegalCommandKeys);
        NextMinuteCommandKeys = MapKeyToCommand.RemoveKeys(NextMinuteCommandKeys, false, vIllegalCommandKeys);
        PrevHourCommandKeys = MapKeyToCommand.RemoveKeys(PrevHourCommandKeys, false, vIllegalCommandKeys);
        PrevMinuteCommandKeys = MapKeyToCommand.RemoveKeys(PrevMinuteCommandKeys, false, vIllegalCommandKeys);
        HelpCommandKeys = MapKeyToCommand.RemoveKeys(HelpCommandKeys, false, vIllegalCommandKeys);
      }
      else
      {
        NextHourCommandKeys = "";
        NextMinuteCommandKeys = "";
        PrevHourCommandKeys = "";
        PrevMinuteCommandKeys = "";
        HelpCommandKeys = "";
      }
      // The hint is built last, after the key lists have been trimmed, so it only describes keys
      // that still work.
      if (AutoHint && !this.ReadOnly && !fInDesignModeB)
        BuildDescriptionForHint();
    }

    public override void PreLoadForAJAX()
    {
      base.PreLoadForAJAX();
      AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.TimeTextBoxes);
      if (ShowPopupTimePicker)
        AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.TimePicker);
    }
    /// <summary>
    /// Returns the characters that cannot be command keys: the time separator and, in Decimal mode, the period.
    /// </summary>
    protected virtual string GetIllegalCommandKeys()
    {
      // The full separator string is used here, while GetKeyFilter uses only its first character.
      string vReturn = fDESPage.CultureInfo.DateTimeFormat.TimeSeparator;
      if (DecimalMode == TimeDecimalMode.Decimal)
        vReturn += ".";
      return vReturn;
    }
    /// <summary>
    /// Override to remove the decimal and time separator
    /// </summary>
    protected virtual void RemoveIllegalCommandKeys(string pIllegalCommandKeys)
    {

    }
    /// <summary>
    /// Override to clean up the min and max values.
    /// </summary>
    protected virtual void CleanupMinMax()
    {
    }
    /// <summary>
    /// Adds commands to the ContextMenuItems.
    /// </summary>
    /// <remarks>
    /// These commands only appear in the context menu and toolbar if you reference
    /// TimeCommand: NextMinute PrevMinute NextHour PrevHour
    /// </remarks>
    protected override void CreateContextMenuItems(BaseDateAndTimeTextBoxesContextMenu pContextMenu)
    {
      // create a default name, keystroke and tooltip. We will update these whenever ContextMenu is assigned
      // or when the page goes into InitComplete and we know the ContextMenu assigned and ToolTip status.
      // (because the user may change the language or DateTimeFormat during Page_Load or Page_Init)
      fContextMenu.Items.AddCommand(Enum_DataTypeCommand.PrevMinute, "{0}", "{0}", "{0}");
      fContextMenu.Items.AddCommand(Enum_DataTypeCommand.NextMinute, "{0}", "{0}", "{0}");
      fContextMenu.Items.AddCommand(Enum_DataTypeCommand.PrevHour, "{0}", "{0}", "{0}");
      fContextMenu.Items.AddCommand(Enum_DataTypeCommand.NextHour, "{0}", "{0}", "{0}");
    }
    /// <summary>
    /// Updates the name and keys for the context menu and tooltips.
    /// </summary>
    protected override void UpdateContextMenuItems(BaseDateAndTimeTextBoxesContextMenu pContextMenu)
    {
      fContextMenu.Items.UpdateMenuCommandTokens(Enum_DataTypeCommand.PrevMinute, GetLookedUpPrevMinuteCommandName(), GetLookedUpPrevMinuteCommandKeys(), "");
      fContextMenu.Items.UpdateMenuCommandTokens(Enum_DataTypeCommand.NextMinute, GetLookedUpNextMinuteCommandName(), GetLookedUpNextMinuteCommandKeys(), "");
      fContextMenu.Items.UpdateMenuCommandTokens(Enum_DataTypeCommand.PrevHour, GetLookedUpPrevHourCommandName(), GetLookedUpPrevHourCommandKeys(), "");
      fContextMenu.Items.UpdateMenuCommandTokens(Enum_DataTypeCommand.NextHour, GetLookedUpNextHourCommandName(), GetLookedUpNextHourCommandKeys(), "");
    }
    /// <summary>
    /// Overriden to handle the time menu commands.
    /// </summary>
    protected override string GetProcessCommandFunctionName()
    {
      return "DES_TMTBMenuCmd";
    }
    /// <summary>
    /// Overriden to handle the Time command context menu events.
    /// </summary>
    protected override string GetEnableMenuItemsFunctionName()
    {
      return "";
    }
    /// <summary>
    /// Overriden to handle the time keystroke commands.
    /// </summary>
    protected override string KeyCommandFunctionName
    {
      get { return "DES_TMTBKCmd"; }
    }
    /// <summary>
    /// Adds the keystrokes of the time commands and the help command to the map.
    /// </summary>
    protected override void MakeKeyCommandsString(MapKeyToCommand pMap)
    {
      if (EnableKeystrokeCommands)
      {
        pMap.AddCommandKeys(GetLookedUpNextMinuteCommandKeys(), Enum_DataTypeCommand.NextMinute);
        pMap.AddCommandKeys(GetLookedUpPrevMinuteCommandKeys(), Enum_DataTypeCommand.PrevMinute);
        pMap.AddCommandKeys(GetLookedUpNextHourCommandKeys(), Enum_DataTypeCommand.NextHour);
        pMap.AddCommandKeys(GetLookedUpPrevHourCommandKeys(), Enum_DataTypeCommand.PrevHour);
        pMap.AddCommandKeys(GetLookedUpHelpCommandKeys(), Enum_DataTypeCommand.ShowHelp);

      }
    }

    /// <summary>
    /// Adds the Spinner control when ShowSpinners is true and the textbox is interactive.
    /// </summary>
    protected override void CreateRemainingChildControls()
    {
      base.CreateRemainingChildControls();
      SetupSpinner();
    }
    protected override System.Web.UI.WebControls.WebControl CreateExtraControl()
    {
      return new Spinner(this);
    }
    /// <summary>
    /// Sets up the spinner control.
    /// </summary>
    protected virtual void SetupSpinner()
    {
      Spinner mSpinner = (Spinner)fExtraControl;
      if (fInDesignModeB)
      {
        // no spinners
        mSpinner.Visible = false;
        mSpinner.Column1Increment = 0;
        mSpinner.Column2Increment = 0;
        mSpinner.Column3Increment = 0;
      }
      // The spinner is set up only when spinners are requested and the commands can edit the
      // textbox.
      if (fShowSpinners != ShowCommandButtons.None && CmdsCanEdit())
      {
        mSpinner.ID = ID + "_Spin";
        mSpinner.Visible = true;
        mSpinner.SpinnerFunction = SpinnerFunction.Time;
        // Support the various segments and set default increments of 3600 for hours, 60 for minutes and 1 for seconds.
        if (fShowSpinners == ShowCommandButtons.Hours || fShowSpinners == ShowCommandButtons.Both ||
          fShowSpinners == ShowCommandButtons.HrMinSec)
          mSpinner.Column1Increment = 3600; // hour
        if (fShowSpinners == ShowCommandButtons.Minutes || fShowSpinners == ShowCommandButtons.Both ||
          fShowSpinners == ShowCommandButtons.HrMinSec)
          mSpinner.Column2Increment = 60 * AddMinutes;  // support AddMinutes
        // The seconds column is added only in HrMinSec mode while seconds are being shown.
        if (fShowSpinners == ShowCommandButtons.HrMinSec && ShowSeconds != ShowSecondsMode.No)
          mSpinner.Column3Increment = 1;  // second
      }
    }

    /// <summary>
    /// Overriden to support popup control.
    /// </summary>
    public override bool ShowPopupControl()
    {
      return (fShowPopupTimePicker && fDESPage.Browser.SupportsTimePicker && fDESPage.Browser.SupportsPopups);
    }
    /// <summary>
    /// Creates the popup TimePicker
    /// </summary>
    protected override BasePopupToggle CreatePopupControl()
    {
      return new PopupTimePickerForTimeTextBox(this);
    }
    /// <summary>
    /// Overriden to provide its property name.
    /// </summary>
    protected internal override string GetPopupPropertyName()
    {
      return "PopupTimePicker";
    }
    /// <summary>
    /// Returns the time format used by the TimePicker.
    /// </summary>
    protected abstract TimePickerTimeFormat GetTimePickerFormat();
    /// <summary>
    /// Populates the Time Picker.
    /// </summary>
    protected virtual void SetupTimePicker()
    {
      // The picker is hidden when the browser does not support it or when the commands cannot edit
      // the textbox.
      if (ShowPopupControl() && CmdsCanEdit())
      {
        BasePopupTimePicker mTimePickerGlue = (BasePopupTimePicker)fPopupControl;
        // Only do this when the picker is not a shared control or we are looking at the first instance of this
        // control.
        BasePopupPanel vSharedCtl = BasePopupPanel.GetSharedControl(mTimePickerGlue.TimePicker);
        // Only the instance that owns a shared TimePicker fills it, so a picker shared by several
        // textboxes is not filled more than once.
        if (!fInDesignModeB && vSharedCtl == mTimePickerGlue.TimePicker)
        {
          mTimePickerGlue.TimePicker.TimeFormat = this.GetTimePickerFormat();
          if (TimePickerFill == TimePickerFillMode.Auto)
          {
            TimeSpan vMin, vMax;
            // The range falls back from TimePickerStartTime/EndTime, to MinTime/MaxTime, to the
            // whole day, 0:00 to 23:59:59.
            if (TimePickerStartTime != TimeSpan.MinValue)
              vMin = TimePickerStartTime;
            else if (MinTime != TimeSpan.MinValue)
              vMin = MinTime;
            else
              vMin = new TimeSpan(0, 0, 0);
            if (TimePickerEndTime != TimeSpan.MinValue)
              vMax = TimePickerEndTime;
            else if (MaxTime != TimeSpan.MinValue)
              vMax = MaxTime;
            else
              vMax = new TimeSpan(23, 59, 59);

            mTimePickerGlue.AddTimes(vMin, vMax, TimePickerIncrement, GetLookedUpTimePickerTitle(), GetLookedUpTimePickerTitle2(), TimePickerTitle2After);
          }
          // A picker with no items is hidden. This happens in Manual mode when nothing has been
          // added.
          if (mTimePickerGlue.TimePicker.Items.Count == 0)
            mTimePickerGlue.Visible = false;
        }
      }
      else
        fPopupControl.Visible = false;
    }
    /// <summary>
    /// Overriden to handle PopupTimePickerForTimeTextBox and its LiteralControls
    /// </summary>
    /// <param name="pObject"></param>
    /// <remarks>
    /// Parsing: LiteralControl between tags &lt;, PopupTimePickerForTimeTextBox ..., &lt;/.
    /// </remarks>
    protected override void AddParsedSubObject(object pObject)
    {
      // Whitespace and layout literals between the inner tags are dropped.
      if (pObject is LiteralControl)
        // litterals of carriage returns, white space and layout tags. Ignore them.
        return;
      else if (pObject is PopupTimePickerForTimeTextBox)
      {
        // The first parsed picker is kept; later ones only have their ID changed on the kept
        // control.
        if (fPopupControl == null)
          fPopupControl = (PopupTimePickerForTimeTextBox)pObject;
        fPopupControl.ID = ID + "_PU";
        // Do not assign the ButtonImages here.
      }
      else
        base.AddParsedSubObject(pObject);
    }

    /// <summary>
    /// Indicates if the Time Picker has the given time (if showing it).
    /// If this textbox is filled in the automatically filled in manor, this
    /// returns true if the given time is within the range and is properly rounded after 
    /// removing the MinTime minutes.
    /// </summary>
    public virtual bool IsTimeInTimePicker()
    {
      // Blank or invalid text returns true, so this test never flags a value it cannot read.
      if (!IsValid || IsEmpty)  // we cant test it, so give it the benefit of the doubt.
        return true;
      if (this.PopupTimePicker == null)
        return true;
      TimeSpan vTimeSpan = this.TimeValue;
      if (this.PopupTimePicker.TimePicker.Items.ContainsTime(vTimeSpan))
        return true;
      // Items added by hand are only found through the ContainsTime check above. The arithmetic
      // test applies only to the Auto fill mode.
      if (this.TimePickerFill == TimePickerFillMode.Auto && this.fTimePickerIncrement > 0)
      {
        long vStart, vEnd, vTimeLong;
        
        // The start and end fall back in the same order as SetupTimePicker: the picker's own time,
        // then MinTime or MaxTime, then 0:00 or 23:59:59. Both places must change together, or
        // this test will disagree with the list that is shown.
        if (TimePickerStartTime != TimeSpan.MinValue)
          vStart = System.Convert.ToInt64(TimePickerStartTime.TotalSeconds);
        else if (MinTime != TimeSpan.MinValue)
          vStart = System.Convert.ToInt64(MinTime.TotalSeconds);
        else
          vStart = 0;
        if (TimePickerEndTime != TimeSpan.MinValue)
          vEnd = System.Convert.ToInt64(TimePickerEndTime.TotalSeconds);
        else if (MaxTime != TimeSpan.MinValue)
          vEnd = System.Convert.ToInt64(MaxTime.TotalSeconds);
        else
          vEnd = System.Convert.ToInt64((new TimeSpan(23, 59, 59)).TotalSeconds);

        vTimeLong = System.Convert.ToInt64(vTimeSpan.TotalSeconds);
        // Both ends of the range are inclusive.
        if (vTimeLong >= vStart && vTimeLong <= vEnd)
        {
          long vRemainder;
          // The picker's offset from its start is measured, not the offset from midnight. For
          // example, start 8:15 with increment 30 gives 9:45 (5400 seconds past the start), which
          // is a multiple of 1800 and so is accepted; 9:30 is not.
          vRemainder = vTimeLong - vStart;
          if (vRemainder % (fTimePickerIncrement * 60) == 0)
            return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Indicates if the time is an even increment from either the the minutes of MinTime or from midnight.
    /// </summary>
    /// <param name="pIncrement">Increment in minutes.</param>
    /// <param name="pFromMinTime">Only works when MinTime is assigned.</param>
    public virtual bool IsTimeAnEvenIncrement(int pIncrement, bool pFromMinTime)
    {
      // Blank or invalid text returns true.
      if (!IsValid || IsEmpty)  // we cant test it, so give it the benefit of the doubt.
        return true;
      long vMin, vTime, vDiff; 
      // The offset is taken from MinTime only when pFromMinTime is true and MinTime is assigned;
      // otherwise it is taken from midnight.
      if (pFromMinTime && MinTime != TimeSpan.MinValue)
        vMin = System.Convert.ToInt64(MinTime.TotalSeconds);
      else
        vMin = 0;
      vTime = System.Convert.ToInt64(TimeValue.TotalSeconds);
      vDiff = vTime - vMin;
      // pIncrement is compared against a difference counted in seconds, and no multiplication by
      // 60 is done here, unlike IsTimeInTimePicker.
      return vDiff % pIncrement == 0;
    }
    /// <summary>
    /// Overidden to add the other four commands.
    /// </summary>
    protected override void AddCommandsToHint(StringBuilder pCommands)
    {
      GetCommandForHint(pCommands, GetLookedUpNextMinuteCommandName(), GetLookedUpNextMinuteCommandKeys());
      GetCommandForHint(pCommands, GetLookedUpPrevMinuteCommandName(), GetLookedUpPrevMinuteCommandKeys());
      GetCommandForHint(pCommands, GetLookedUpNextHourCommandName(), GetLookedUpNextHourCommandKeys());
      GetCommandForHint(pCommands, GetLookedUpPrevHourCommandName(), GetLookedUpPrevHourCommandKeys());
    }

    /// <summary>
    /// Returns the name of the icon that will be assigned to this instance.
    /// </summary>
    protected override string GetExpandedPropertiesIconName()
    {
      return "TimeTextBox_Icon";
    }

    /// <summary>
    /// Overriden to describe the time format.  VERY IMPORTANT. Describe in English.
    /// </summary>
    public override string GetValueWhenBlankPattern()
    {
      return ((BaseTimeTextBoxesDESTypeConverter)(this.DESTypeConverter)).DescribeFormat();
    }

    /// <summary>
    /// Tests the MinTime and MaxTime range. Will generate an ArgumentException if it isn't passed.
    /// </summary>
    public virtual void TestMinMaxRange()
    {
      bool vIsOutOfRange = false;

      // Blank text is never out of range. An unassigned MinTime or MaxTime (MinValue) skips its
      // check.
      if (!IsEmpty)
      {
        if (MinTime != TimeSpan.MinValue)
          if (TimeValue < MinTime)
            vIsOutOfRange = true;
        if (MaxTime != TimeSpan.MinValue)
          if (TimeValue > MaxTime)
            vIsOutOfRange = true;
      }
      if (vIsOutOfRange)
        throw new ArgumentException("The time is out of range.");
    }
    /// <summary>
    /// Rounds up the time for the RoundUpMinutes values.
    /// </summary>
    public void ApplyRounding()
    {
      // Blank or invalid text is never rounded, because TimeAsSeconds would be -1 there.
      if (!IsEmpty && IsValid && this.fRoundUpMinutes > 0)
      {
        // TimeAsSeconds drops any fraction of a second, so rounding always works on whole seconds.
        // Writing TimeAsSeconds back goes through TimeValue, which sets both Text and the cached
        // value.
        long vTotal = this.TimeAsSeconds;
        long vRound = fRoundUpMinutes * 60;
        // Rounds up to the next multiple of RoundUpMinutes counted from midnight. For example,
        // with RoundUpMinutes 15, 9:07 is 32820 seconds; 32820 % 900 = 420, so 480 is added to
        // give 33300, which is 9:15. An exact multiple is left alone.
        long vRem = vTotal % vRound;
        if (vRem != 0)
          this.TimeAsSeconds = vTotal + (vRound - vRem);
      }
    }
  }
}
