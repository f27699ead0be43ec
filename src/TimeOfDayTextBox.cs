/*
 * Provides a time textbox for clock times, whose value counts as valid only when it is below 24
 * hours. It can be linked to a date textbox, which then supplies and receives the date part. It
 * adds a Now command whose menu name and keys are resolved through StringLookup and cached on
 * first use. The same cached values feed the context menu, the keystroke map and the hint text.
 * The culture's AM and PM designator letters are appended to both the key filter and the illegal
 * command keys. Illegal keys are stripped from NowCommandKeys. GetDataType chooses between a
 * combined time-and-date converter and a time-only converter, and GetDataTypeTextBoxAction
 * supplies the TimeOfDayTextBoxAction that sends the settings to the client.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls; // provides the WebControl

namespace GarlaNia.DES {
  ///#BEGINDOC
  /// <summary>Capture the TimeSpan that represents a 24 hour clock time, optionally with a small drop down above and below its textbox showing common times of day.</summary>
  /// <remarks>
  /// <p>TimeOfDayTextBox works with TimeSpan to capture a time of day used for day planners, morning/afternoon shifts, etc. Since it stores a TimeSpan, the DateValue is irrelevant.</p>
  /// <p>It can display either a 24 hour clock (when PM is less than 12:00) or a 12 hour clock (when PM starts at 1:00 or greater). Although the value is reported in 24 hour clock, all extra data can be entered in either clock. TimeFormat determines which is preferred when displaying the data. By default, it uses the Auto mode where it uses either based on CultureInfo.DateTimeFormat.ShortTimePattern's "h" and "H" letters.</p>
  /// <p>Pair this with a DateTextBox which can tie in the date to fully describe a DateTime context. See the <b>DateTextBoxControlID</b> property.</p>
  /// </remarks>
  ///#ENDDOC
  [ToolboxData("<{0}:TimeOfDayTextBox runat=\"server\"></{0}:TimeOfDayTextBox>")]
  [ControlValueProperty("DateTimeBindable")]
  public class TimeOfDayTextBox : BaseTimeTextBox {
    /// <summary>
    /// These titles match the DefaultValue attributes on the TimePickerTitle overrides below.
    /// </summary>
    public TimeOfDayTextBox() {
      TimePickerTitle = "Morning";
      TimePickerTitle2 = "Afternoon";
    }
    protected TimeFormat fTimeFormat;
    ///#BEGINDOC
    /// <seealso cref="TimeFormat"/>
    ///#ENDDOC
    [Category("Time Formatting"),
     Description(@"Determines whether to show 24 or 12 hour time formats. When Auto, it uses the case of the H character in CultureInfo.DateTimeFormat.ShortTimePattern."),
     DefaultValue(TimeFormat.Auto),
     OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0)]
    public virtual TimeFormat TimeFormat {
      get { return fTimeFormat; }
      set { fTimeFormat = value; }
    }
    /// <summary>Obsolete</summary>
    /// <seealso cref="TimeFormat"/>
    [EditorBrowsable(EditorBrowsableState.Never),
     DefaultValue(TimeFormat.Auto),
     Obsolete(@"New property name: TimeFormat. This name still works to SET but not to GET."),
     Browsable(false)]
    public TimeFormat xTimeFormat {
      // Reading always returns Auto, whatever was set; only the setter reaches TimeFormat.
      get { return TimeFormat.Auto; }
      set { TimeFormat = value; }
    }

    ///#BEGINDOC
    /// <remarks>Only valid if it is less than 24 hours.</remarks>
    ///#ENDDOC
    public override bool IsValid {
      get {
        if (!base.IsValid) return false;
        // Besides the base checks, the value must be under 24 hours: 23:59:59 passes, while 24:00
        // and above fail.
        return (TimeValue.TotalHours < 24);
      }
    }

    protected DateTextBoxControlConnection fDateTextBoxConnection;
    [Category("Behavior"),
     MergableProperty(false),
     DefaultValue(""),
     Editor(typeof(DateTextBoxConnectionTypeEditor), typeof(UITypeEditor)),
     OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 50),
     Description(@"Links to DateTextBox control that contains the date portion of a DateTime structure.")]
    public virtual string DateTextBoxControlID {
      // Both the ID and the instance go through DateTextBoxConnection, which is created on first
      // access.
      get { return DateTextBoxConnection.ControlID; }
      set { DateTextBoxConnection.ControlID = value; }
    }

    /// <summary>Obsolete</summary>
    /// <seealso cref="DateTextBoxControlID"/>
    [EditorBrowsable(EditorBrowsableState.Never),
     DefaultValue(""),
     Obsolete(@"New property name: DateTextBoxControlID. This name still works for SET but not for GET."),
     Browsable(false)]
    public string xDateTextBoxControlID {
      get { return ""; }
      set { DateTextBoxControlID = value; }
    }
    [Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual DateTextBox DateTextBoxControl {
      // The connected instance is cast to DateTextBox, so a different connected control type
      // throws here.
      get { return (DateTextBox)DateTextBoxConnection.ControlInstance; }
      set { DateTextBoxConnection.ControlInstance = value; }
    }
    [Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DateTextBoxControlConnection DateTextBoxConnection {
      get {
        if (fDateTextBoxConnection == null) {
          // Built once with this control as both arguments and with the name of the ID property;
          // every later access returns the same object.
          fDateTextBoxConnection = new DateTextBoxControlConnection(this, true, "DateTextBoxControlID", this);
        }
        return fDateTextBoxConnection;
      }
    }

    ///#BEGINDOC
    /// <seealso cref="DataTypeCheckReportsRangeErrors"/>
    ///#ENDDOC
    [Description(@"When MinTime and MaxTime are setup, a RangeValidator should be used on this control. If you consider an out of range error to be just a data type check error, set this to true and omit the RangeValidator.")]
    public override bool DataTypeCheckReportsRangeErrors {
      get { return base.DataTypeCheckReportsRangeErrors; }
      set { base.DataTypeCheckReportsRangeErrors = value; }
    }

    ///#BEGINDOC
    /// <seealso cref="NowCommandName"/>
    /// <seealso cref="NowCommandNameLookupID"/>
    ///#ENDDOC
    protected string fNowCommandName = "Now";
    protected string fNowCommandNameLookupID = "";

    [Category("Commands"),
    Localizable(true),
    DefaultValue("Now"),
    Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
     OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 140),
    Description(@"The name for the Now command as it will appear in the context menu and default tooltip.")]
    public virtual string NowCommandName {
      get { return fNowCommandName; }
      // Trimmed on set; assigning null throws.
      set { fNowCommandName = value.Trim(); }
    }
    /// <summary>Obsolete</summary>
    /// <seealso cref="NowCommandName"/>
    [EditorBrowsable(EditorBrowsableState.Never),
     DefaultValue(""),
     Obsolete(@"New property name: NowCommandName. This name still works for SET but not for GET."),
     Browsable(false)]
    public string xNowCommandName {
      get { return ""; }
      set { NowCommandName = value; }
    }

    [Category("Commands"),
     DefaultValue(""),
     Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
     NotifyParentProperty(true),
     OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 141),
     Description(@"Alternative to NowCommandName used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
    public virtual String NowCommandNameLookupID {
      get { return fNowCommandNameLookupID; }
      set { fNowCommandNameLookupID = value; }
    }
    protected string fLookedupNowCommandName;
    public virtual string GetLookedUpNowCommandName() {
      // Resolved from the lookup ID with NowCommandName as the fallback, then cached. Once cached,
      // later changes to either property do not change the returned text.
      if (fLookedupNowCommandName == null) {
        fLookedupNowCommandName = StringLookup.StringIDLookup(NowCommandNameLookupID, NowCommandName, StringLookup.StringLookupGroup.DateTime);
      } // else, already loaded and cached it.

      return fLookedupNowCommandName;
    }


    protected string fLookedupNowCommandKeys;
    /// <summary>
    /// Default keystroke for the Now command.
    /// </summary>
    private string fNowCommandKeys = "CTRL+N";
    protected string fNowCommandKeysLookupID = "";
    ///#BEGINDOC
    /// <seealso cref="NowCommandKeys"/>
    /// <seealso cref="NowCommandKeysLookupID"/>
    ///#ENDDOC
    [Category("Commands"),
    Description(@"One or more keystrokes that will invoke the Now command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE."),
    Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
    Localizable(true),
    DefaultValue("CTRL+N"),
     OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 240)]
    public virtual string NowCommandKeys {
      get { return fNowCommandKeys; }
      // Normalized on set, so " ctrl+n " is stored as "CTRL+N".
      set { fNowCommandKeys = value.Trim().ToUpper(); }
    }
    /// <summary>Obsolete</summary>
    /// <seealso cref="NowCommandKeys"/>
    [EditorBrowsable(EditorBrowsableState.Never),
     DefaultValue(""),
     Obsolete(@"New property name: NowCommandKeys. This name still works for SET but not for GET."),
     Browsable(false)]
    public string xNowCommandKeys {
      get { return ""; }
      set { NowCommandKeys = value; }
    }
    [Category("Commands"),
    DefaultValue(""),
    Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
    NotifyParentProperty(true),
     OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 241),
    Description(@"Alternative to NowCommandKeys used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
    public virtual string NowCommandKeysLookupID {
      get { return fNowCommandKeysLookupID; }
      set { fNowCommandKeysLookupID = value; }
    }
    public virtual string GetLookedUpNowCommandKeys() {
      if (fLookedupNowCommandKeys == null) {
        // Same caching as the name: it is resolved once from the lookup ID with NowCommandKeys as
        // the fallback.
        fLookedupNowCommandKeys = StringLookup.StringIDLookup(NowCommandKeysLookupID, NowCommandKeys, StringLookup.StringLookupGroup.DateTime);
      } // else, already loaded and cached it.

      return fLookedupNowCommandKeys;
    }
    #region Overridden Methods and Properties
    [DefaultValue("Morning")]
    public override string TimePickerTitle {
      get {
        return base.TimePickerTitle;
      }
      set {
        base.TimePickerTitle = value;
      }
    }
    [DefaultValue("Afternoon")]
    public override string TimePickerTitle2 {
      get {
        return base.TimePickerTitle2;
      }
      set {
        base.TimePickerTitle2 = value;
      }
    }

    /// <summary>
    /// Supplies the time-of-day action, which also sends the TOD flag and the linked date box ID to
    /// the client.
    /// </summary>
    protected override DataTypeTextBoxAction GetDataTypeTextBoxAction() {
      return new TimeOfDayTextBoxAction(this, DESTypeConverter);
    }

    protected override string GetKeyFilter() {
      string illegalKeys = base.GetKeyFilter();

      System.Globalization.CultureInfo objCulture = Globals.Page.CultureInfo;
      // Joins the AM and PM designators. For "AM" and "PM" this appends " ampmAMPM" to the base
      // filter.
      string PM = objCulture.DateTimeFormat.AMDesignator + objCulture.DateTimeFormat.PMDesignator;

      illegalKeys += " " + PM.ToLower() + PM.ToUpper();

      return illegalKeys;
    }

    public override DESTypeConverter GetDataType(string pDataTypeName) {
      // The combined time-and-date converter is chosen only when the data type name matches
      // "DateTime" or "PDP:Time + Date" (ignoring case) and a date textbox is linked. That
      // converter gets none of the settings copied below.
      if ((CaseInsensitiveComparer.Default.Compare(pDataTypeName, "DateTime") == 0
        || CaseInsensitiveComparer.Default.Compare(pDataTypeName, "PDP:Time + Date") == 0)
        && DateTextBoxControl != null) {
        return new TimeAndDateTextBoxesDESTypeConverter();
      } // else, create as though its time only

      // The time-only converter receives this box and copies of its parsing, seconds, rounding and
      // time format settings.
      TimeOfDayTextBoxDESTypeConverter objTCD = new TimeOfDayTextBoxDESTypeConverter();

      objTCD.TextBox = this;
      objTCD.ClientParserFunctionName = this.ClientParserFunctionName;
      objTCD.DecimalMode = this.DecimalMode;

      objTCD.ShowSeconds = this.ShowSeconds;
      objTCD.RoundUpMinutes = this.RoundUpMinutes;

      objTCD.TimeFormat = TimeFormat;

      return objTCD;
    }

    protected override string GetIllegalCommandKeys() {
      string illegalKeys = base.GetIllegalCommandKeys();

      System.Globalization.CultureInfo objCulture = Globals.Page.CultureInfo;
      // Appends the same designator letters as GetKeyFilter, but to the illegal command key list.
      string PM = objCulture.DateTimeFormat.AMDesignator + objCulture.DateTimeFormat.PMDesignator;

      illegalKeys += " " + PM.ToLower() + PM.ToUpper();

      return illegalKeys;
    }

    protected override void RemoveIllegalCommandKeys(string pIllegalCommandKeys) {
      // Removes the illegal keys from NowCommandKeys and stores the result back through the
      // normalizing setter.
      NowCommandKeys = MapKeyToCommand.RemoveKeys(NowCommandKeys, false, pIllegalCommandKeys);
    }

    protected override void CleanupMinMax() {
      // Caps MaxTime at 23:59:59. An unset MaxTime (MinValue) or any larger value is replaced with
      // that cap; MinTime is left as it is.
      TimeSpan maxDate = new TimeSpan(0, 23, 59, 59, 0);
      if (MaxTime == TimeSpan.MinValue || MaxTime > maxDate)
        MaxTime = maxDate;
    }

    protected override DateTime GetDatePart() {
      // Without a linked date textbox, the date part defaults to today.
      if (DateTextBoxControl != null)
        return DateTextBoxControl.DateValue;
      else
        return DateTime.Today;
    }

    protected override void SetDatePart(DateTime pDateTime) {
      // Without a linked date textbox, the date is dropped.
      if (DateTextBoxControl != null)
        DateTextBoxControl.DateValue = pDateTime;
    }

    protected override void CreateContextMenuItems(BaseDateAndTimeTextBoxesContextMenu pContextMenu) {
      // set tokens later
      fContextMenu.Items.AddCommand(DateAndTimeConsts.cNowCommandId, "{0}", "{0}", "{0}");
      base.CreateContextMenuItems(pContextMenu);
    }
    protected override void UpdateContextMenuItems(BaseDateAndTimeTextBoxesContextMenu pContextMenu) {
      base.UpdateContextMenuItems(pContextMenu);
      // Fills the Now item's placeholders with the looked-up name and keys, and an empty string
      // for the third token.
      fContextMenu.Items.UpdateMenuCommandTokens(DateAndTimeConsts.cNowCommandId, GetLookedUpNowCommandName(), GetLookedUpNowCommandKeys(), "");
    }
    protected override void MakeKeyCommandsString(MapKeyToCommand pMap) {
      base.MakeKeyCommandsString(pMap);

      // The Now keys are added to the map only when keystroke commands are enabled.
      if (EnableKeystrokeCommands) {
        pMap.AddCommandKeys(GetLookedUpNowCommandKeys(), DateAndTimeConsts.cNowCommandId);
      }
    }

    protected override TimePickerTimeFormat GetTimePickerFormat() {
      // Maps each TimeFormat to its picker format; any value outside the three cases falls back to
      // AutoTimeOfDay.
      switch (TimeFormat) {
        case TimeFormat.Auto: return TimePickerTimeFormat.AutoTimeOfDay;
        case TimeFormat.Hr12: return TimePickerTimeFormat.Hr12;
        case TimeFormat.Hr24: return TimePickerTimeFormat.Hr24;
      }
      return TimePickerTimeFormat.AutoTimeOfDay;
    }

    protected override void AddCommandsToHint(System.Text.StringBuilder pCommands) {
      base.AddCommandsToHint(pCommands);

      // Adds the Now command to the hint using the same cached name and keys as the menu.
      GetCommandForHint(pCommands, GetLookedUpNowCommandName(), GetLookedUpNowCommandKeys());

    }

    #endregion

  }

}
