using System;
using System.ComponentModel.Design;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarlaNia.DES
{
  /// <summary>
  /// Base class converter for the Date TextBoxes TypeConverters
  /// </summary>
  /// <remarks>
  /// This class defines all of the standard properties
  /// for configuring a date input, including the format. It has abstract
  /// members to deal with the idiosyncracies in the different date formats.
  /// </remarks>
  public abstract class BaseDateTextBoxesDESTypeConverter : BaseDateAndTimeTextBoxesDESTypeConverter
  {
//============================================================================
#region Fields

    protected EntryDateFormat fDateFormat;
    protected AllowMonthNames fAllowMonthNames;
    protected bool fMonthNamesUppercase = true;
    protected DateTimeFormatInfo fConversionFormatInfo;
    protected string[] fShortDatePartsA;
    protected DateTimeFormatInfo fAltConversionFormatInfo;
    /// <summary>
    /// MinValue means "not set"; ConvertWithFuzzyLogic then uses DateTime.Today, and
    /// AddCultureProperties sends no Today value to the client.
    /// </summary>
    protected System.DateTime fTodaysDate = System.DateTime.MinValue;
    /// <summary>
    /// True means the cached DateTimeFormatInfo objects are stale. DateFormat and AllowMonthNames
    /// set it on change, and SetupServerSideFormats clears it once it has rebuilt them.
    /// </summary>
    protected bool fSetupServerSideFormats = true;
    protected string fDateSeparator;

#endregion


//============================================================================
#region Constructors
    public BaseDateTextBoxesDESTypeConverter()
    {
      Init();
    }
    public BaseDateTextBoxesDESTypeConverter(string pName)
    {
      this.Name = pName;
      Init();
    }
    protected void Init()
    {
      this.DataType = typeof(System.DateTime);
      CSConvertFromFunction = "DES_DTBConv";
      CSConvertToFunction = "DES_DTBFmt";
      // The client side counts one day in milliseconds (24 * 60 * 60 * 1000), while the server
      // side counts one day in ticks.
      CSOneMultiplier = 86400000.0;
      OneMultiplier = (double) System.TimeSpan.TicksPerDay;
    }

#endregion

    /// <summary>
    /// Used by several routines to manage parsing and formatting of the 
    /// Short Date. Returns the date part that is not entered, or a space
    /// when all parts are entered.
    /// </summary>
    /// <returns></returns>
    protected internal abstract string GetUnneededShortDateCharacter();

//============================================================================
#region Properties
    /// <summary>
    /// The input format, as defined by the EntryDateFormat enum.
    /// </summary>
    /// <remarks>
    /// <LI>For the short format, the EntryDateFormat is Short. It supports fuzzy logic.
    /// <LI>For the abbreviated format, the EntryDateFormat is Abbreviated.
    /// <LI>For the long format, the EntryDateFormat is Long. The format is defined
    ///     based on the culture of the page.
    /// </remarks>
    public virtual EntryDateFormat DateFormat
    {
      get { return this.fDateFormat; }
      set
      {
        if (this.fDateFormat != value)
        {
          this.fDateFormat = value;
          // The cached patterns depend on the format, so the next conversion must rebuild them.
          fSetupServerSideFormats = true;
        }
      }
    }

    /// <summary>
    /// Controls whether month names will be part of the data entry string.
    /// </summary>
    /// <remarks>
    /// <LI><B>No</B> will make months be numbers where 1=Jan, 2=Feb, ..., 12=Dec
    ///     <BR></LI>
    /// <LI><B>Yes</B> allows the date text to have month names in it.</LI>
    /// <LI><B>Show</B> displays abbreviated month names in the short date format.</LI>
    /// </remarks>
    public virtual AllowMonthNames AllowMonthNames
    {
      get { return this.fAllowMonthNames; }
      set
      {
        if (this.fAllowMonthNames != value)
        {
          this.fAllowMonthNames = value;
          // Month-name handling changes the patterns, so the cache must be rebuilt.
          fSetupServerSideFormats = true;
        }
      }
    }

    /// <summary>
    /// Forces the month names into uppercase regardless of how they are entered.
    /// </summary>
    /// <value>Default=true</value>
    public virtual bool MonthNamesUppercase
    {
      get { return this.fMonthNamesUppercase; }
      set { this.fMonthNamesUppercase = value; }
    }
    /// <summary>
    /// Lets you specify the exact date used for today.
    /// </summary>
    /// <value>Default=DateTime.MinValue</value>
    /// <remarks>
    /// When DateTime.MinValue, the current date is used.
    /// </remarks>
    public virtual DateTime TodaysDate
    {
      get { return this.fTodaysDate; }
      set { this.fTodaysDate = value; }
    }

    /// <summary>
    /// True. This converter can configure an input control.
    /// </summary>
    /// <value></value>
    public override bool SupportsThirdPartyControl
    {
      get { return true; }
    }

    /// <summary>
    /// Confirms the control is supported.
    /// </summary>
    /// <param name="pControl"></param>
    /// <returns></returns>
    public override bool TestThirdPartyControl(Control pControl)
    {
      return (pControl is BaseDateTextBox);
    }

    /// <summary>
    /// Returns the control's value as native data.
    /// Can be null if the value is invalid
    /// </summary>
    /// <param name="pControl"></param>
    /// <param name="pTrimString">Some controls need to have their strings trimmed</param>
    /// <returns></returns>
    /// <exception cref="DESException">Value is blank</exception>
    public override Object GetControlValue(Control pControl, bool pTrimString)
    {
      BaseDateTextBox dateTextBox =
          (BaseDateTextBox) pControl;
      // Blank text throws rather than returning null, so callers can tell an empty entry from an
      // invalid one.
      if (dateTextBox.IsEmpty) throw new DESException("Value is blank. Cannot convert.");
      if (dateTextBox.IsValid)
        return dateTextBox.DateValue;
      return null;
    }

    /// <summary>
    /// Copies properties into the pAction's Condition from the control while
    /// it sits in auto-create mode.
    /// </summary>
    /// <param name="pControl"></param>
    /// <param name="pAction"></param>
    /// <param name="pControlCount">See base for details</param>
    /// <remarks>Detects MinDate and MaxDate and copies them to the condition</remarks>
    public override void TransferPropertiesFromControl(Control pControl, BaseValidatorAction pAction,
              int pControlCount)
    {
      BaseDateTextBox textbox =
          (BaseDateTextBox) pControl;
      if (pAction.Condition is BaseRangeCondition)
      {
        BaseRangeCondition condition =
            (BaseRangeCondition) pAction.Condition;
        // Only fills a limit the condition leaves blank, and treats a control date of MinValue as
        // "no limit".
        if (condition.Minimum.Length == 0 && textbox.MinDate != System.DateTime.MinValue)
          condition.MinimumAsNative = textbox.MinDate;
        if (condition.Maximum.Length == 0 && textbox.MaxDate != System.DateTime.MinValue)
          condition.MaximumAsNative = textbox.MaxDate;
      }
      else if (textbox.DataTypeCheckReportsRangeErrors &&
              pAction.Condition is BaseDataTypeCheckCondition)
      {
        BaseDataTypeCheckCondition condition =
            (BaseDataTypeCheckCondition)
                pAction.Condition;
        if (condition.Minimum.Length == 0 && textbox.MinDate != System.DateTime.MinValue)
          condition.MinimumAsNative = textbox.MinDate;
        if (condition.Maximum.Length == 0 && textbox.MaxDate != System.DateTime.MinValue)
          condition.MaximumAsNative = textbox.MaxDate;
      }
    }

    /// <summary>
    /// Sets up all the server side DateTimeFormatInfo properties
    /// </summary>
    protected void SetupServerSideFormats()
    {
      // Runs only when a property change or first use has marked the cache stale; every public
      // conversion calls it first.
      if (!fSetupServerSideFormats) return;

      DateTimeFormatInfo serverInfo;
      fAltConversionFormatInfo = null;

      serverInfo = Globals.Page.CultureInfo.DateTimeFormat;
      // Cloned so the pattern edits below never touch the page culture's own DateTimeFormatInfo.
      fConversionFormatInfo = (DateTimeFormatInfo) serverInfo.Clone();
      fDateSeparator = fConversionFormatInfo.DateSeparator;

      // ==========
      // For the abbreviated and long formats, build the short pattern
      // from the order of the date parts in the LongDatePattern.

      if (this.DateFormat != EntryDateFormat.Short)
      {
        // MUST BUILD OUR OWN PATTERN! Otherwise, if left to the CLR to build it,
        // we end up with unsupportable patterns.
        bool yearFound = false, monthFound = false, dayFound = false;
        string newPattern = "";
        // Weekday names are removed so that only the d, M and y letters decide the order of the
        // parts.
        string longDatePattern = this.fConversionFormatInfo.LongDatePattern.Replace("dddd", "").Replace("ddd", "");
        foreach (char c in longDatePattern)
        {
          switch (c)
          {
            case 'M':
              if (!monthFound)
                newPattern += "M"+this.fDateSeparator;
              monthFound = true;
              break;
            case 'd':
              if (!dayFound)
                newPattern += "d" + this.fDateSeparator;
              dayFound = true;
              break;
            case 'y':
              if (!yearFound)
                newPattern += "yyyy" + this.fDateSeparator;
              yearFound = true;
              break;
          }
        }
        // Example: a long pattern "dddd, MMMM d, yyyy" with separator "/" becomes "M/d/yyyy/"
        // here, and "M/d/yyyy" after the trailing separator is trimmed.
        this.fConversionFormatInfo.ShortDatePattern = newPattern.TrimEnd(this.fConversionFormatInfo.DateSeparator[0]);
      }

      // A space means all three parts are entered; otherwise this is the letter of the part the
      // user leaves out.
      string dayName = GetUnneededShortDateCharacter();
      if (dayName != " ")
      {
        // Remove the unneeded date part from the short pattern, along with
        // its separator.
        string shortPattern = serverInfo.ShortDatePattern.Replace(dayName, "");
        // Example: "M/d/yyyy" without "d" is "M//yyyy", which the Replace branch turns into
        // "M/yyyy". Without "M" it is "/d/yyyy", which loses its leading separator.
        if (shortPattern.StartsWith(fDateSeparator))
          shortPattern = shortPattern.Substring(1, (shortPattern.Length - 1));
        else if (shortPattern.EndsWith(fDateSeparator))
          shortPattern = shortPattern.Substring(0, (shortPattern.Length - 1));
        else
          shortPattern = shortPattern.Replace(fDateSeparator + fDateSeparator, 
                                fDateSeparator);

        this.fConversionFormatInfo.ShortDatePattern = shortPattern;

        // Now do the long version, leaving out the unneeded date part.
        string newPattern = "";
        bool yearFound = false, monthFound = false, dayFound = false;
        string longDatePattern = ClientSideCultureInfo.StripFromDatePattern(
                   this.fConversionFormatInfo.LongDatePattern, "w");
        foreach (char c in longDatePattern)
        {
          if (dayName != c.ToString())
          {
            switch (c)
            {
              case 'M':
                if (!monthFound)
                  newPattern += longDatePattern.IndexOf("MMMM") > -1 ? "MMMM " : "MMM ";
                monthFound = true;
                break;
              case 'd':
                if (!dayFound)
                  newPattern += longDatePattern.IndexOf("dd") > -1 ? "dd " : "d ";
                dayFound = true;
                break;
              case 'y':
                if (!yearFound)
                  newPattern += longDatePattern.IndexOf("yyyy") > -1 ? "yyyy " : "yy ";
                yearFound = true;
                break;
            }
          }
        }
        this.fConversionFormatInfo.LongDatePattern = newPattern.Trim();
      }

      // This reads the pattern after the edits above, so it also catches month names that came
      // from the culture's short pattern.
      if (this.fConversionFormatInfo.ShortDatePattern.IndexOf("MMM") > -1)
      {        // A short pattern with month names is converted to numeric months
        // and month names are shown instead.
        this.AllowMonthNames = AllowMonthNames.Show;  // validator needs to know to strip out month names
        this.fConversionFormatInfo.ShortDatePattern = 
                    fConversionFormatInfo.ShortDatePattern.Replace("MMM", "MM");
      }

      // The part codes are uppercased and split on the server separator, e.g. "M/d/yyyy" gives
      // {"M","D","YYYY"}. The fuzzy parser and GetMaxLength rely on this order.
      fShortDatePartsA = fConversionFormatInfo.ShortDatePattern.ToUpper().
                  Trim(serverInfo.DateSeparator[0]).Split(serverInfo.DateSeparator[0]);

      switch (this.DateFormat)
      {
        case EntryDateFormat.Short:
          fAltConversionFormatInfo = (DateTimeFormatInfo) fConversionFormatInfo.Clone();
          // A month-less entry has no month to show, so no month-name alternative is built for it.
          if (dayName != "M")
          {
            string newPattern = fAltConversionFormatInfo.ShortDatePattern;
            // The alternative pattern uses abbreviated month names.
            if (newPattern.IndexOf("MM") > -1)
            {
              fAltConversionFormatInfo.ShortDatePattern = newPattern.Replace("MM", "MMM");
            }
            else
            {
              fAltConversionFormatInfo.ShortDatePattern = 
                  newPattern.Replace("M", "MMM");
            }
          }
          break;
        case EntryDateFormat.Abbreviated:
          // The abbreviated format always names the month in short form. A numeric MM becomes MMM,
          // and the alternative pattern below accepts numeric months instead.
          fConversionFormatInfo.LongDatePattern = fConversionFormatInfo.LongDatePattern.Replace("MMMM", "MMM");
          if (fConversionFormatInfo.LongDatePattern.IndexOf("MMM") == -1)
          {
            fConversionFormatInfo.LongDatePattern = fConversionFormatInfo.LongDatePattern.Replace("MM", "MMM");
          }
          fConversionFormatInfo.LongDatePattern = ClientSideCultureInfo.StripFromDatePattern(fConversionFormatInfo.LongDatePattern, "w");
          fAltConversionFormatInfo = (DateTimeFormatInfo) fConversionFormatInfo.Clone();
          fAltConversionFormatInfo.LongDatePattern =
            fAltConversionFormatInfo.LongDatePattern.Replace("MMM", "MM");
          break;
        case EntryDateFormat.Long:
          if (fConversionFormatInfo.LongDatePattern.IndexOf("MMMM") == -1)
          {
            // There are older cultures with no long month name format.
            if (fConversionFormatInfo.LongDatePattern.IndexOf("MMM") == -1)
            {
              fConversionFormatInfo.LongDatePattern = 
                  fConversionFormatInfo.LongDatePattern.Replace("MM", "MMMM");
            }
            else
            {
              fConversionFormatInfo.LongDatePattern = 
                  fConversionFormatInfo.LongDatePattern.Replace("MMM", "MMMM");
            }
          }
          fConversionFormatInfo.LongDatePattern = ClientSideCultureInfo.
                 StripFromDatePattern(fConversionFormatInfo.LongDatePattern, "w");
          fAltConversionFormatInfo = (DateTimeFormatInfo) fConversionFormatInfo.Clone();
          // The alternative lets ConvertFrom accept a numeric month when the long month name fails
          // to parse.
          fAltConversionFormatInfo.LongDatePattern =
            fAltConversionFormatInfo.LongDatePattern.Replace("MMMM", "MM");
          break;
      }
      fSetupServerSideFormats = false;
    }

    /// <summary>
    /// Registers our Javascript in the page
    /// </summary>
    /// <param name="pPage"></param>
    public override void DefineJavaScript(DESPage pPage)
    {
      base.DefineJavaScript(pPage);

      pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.DateTimeCommon);
      pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.MoreTypeConverters);
    }

    /// <summary>
    /// Allows client side based converters one chance to put client side culture model information into the ScriptBuilder
    /// </summary>
    /// <param name="pCondition"></param>
    /// <param name="pScriptBuilder"></param>
    public override void AddCultureProperties(BaseCondition pCondition, ScriptBuilder pScriptBuilder)
    {
      base.AddCultureProperties(pCondition, pScriptBuilder);

      this.SetupServerSideFormats();

      string shortDayName = GetUnneededShortDateCharacter();
      ClientSideCultureInfo clientCulture = pCondition.DESPage.MoreCultureInfo;

      switch (this.DateFormat)
      {
        case EntryDateFormat.Short:
          clientCulture.Include(ClientSideCultureInfo.Feature.ShortDate);
          if (this.AllowMonthNames != GarlaNia.DES.AllowMonthNames.No)
          {
            clientCulture.Include(ClientSideCultureInfo.Feature.ShortDateAbbrevMonthNames);
          }
          break;
        case EntryDateFormat.Abbreviated:
          clientCulture.Include(ClientSideCultureInfo.Feature.AbbrevDate);
          break;
        case EntryDateFormat.Long:
          clientCulture.Include(ClientSideCultureInfo.Feature.LongDate);
          break;
      }

      // DPat is only sent for partial dates. Full dates leave the client to use the culture
      // features included above.
      if (shortDayName != " ")
      {
        string dpat = "";
        switch (this.DateFormat)
        {
          case EntryDateFormat.Short:
            if (this.AllowMonthNames != GarlaNia.DES.AllowMonthNames.Show)
              dpat = ClientSideCultureInfo.GetFmtDatePattern(fConversionFormatInfo.ShortDatePattern, false);
            else
              dpat = ClientSideCultureInfo.GetFmtDatePattern(fAltConversionFormatInfo.ShortDatePattern, true);
            break;
          case EntryDateFormat.Abbreviated:
          case EntryDateFormat.Long:
            dpat = ClientSideCultureInfo.GetFmtDatePattern(fConversionFormatInfo.LongDatePattern, false);
            break;
        }
        pScriptBuilder.RegisterValue("DPat", dpat);
      }

      pScriptBuilder.RegisterValue("DFmt", Convert.ToInt32(this.DateFormat));
      if (this.DateFormat == EntryDateFormat.Short)
      {
        if (this.AllowMonthNames != GarlaNia.DES.AllowMonthNames.No)
        {
          if (this.AllowMonthNames == GarlaNia.DES.AllowMonthNames.Yes)
            pScriptBuilder.RegisterValue("AlMN", 1);
          else if (this.AllowMonthNames == GarlaNia.DES.AllowMonthNames.Show)
            pScriptBuilder.RegisterValue("AlMN", 2);
          pScriptBuilder.RegisterTrueAsOne("MNU", this.MonthNamesUppercase);
        }
      }

      // The client receives the omitted part's letter in uppercase, or a space for a full date.
      pScriptBuilder.RegisterValue("UnDO", shortDayName.ToUpper());
      if (this.TodaysDate != DateTime.MinValue)
        pScriptBuilder.RegisterDate("Today", this.TodaysDate);

      pScriptBuilder.RegisterValue("RdIvl", 1);

    }

    public override void AddReformatterProperties(BaseCondition pCondition, ScriptBuilder pScriptBuilder)
    {
      base.AddReformatterProperties(pCondition, pScriptBuilder);
    }

#endregion

//============================================================================
#region General Functions

    /// <summary>
    /// Converts the Control's Value into native data.
    /// </summary>
    /// <param name="pValue"></param>
    /// <returns></returns>
    public override object ConvertFrom(object pValue)
    {
      if (!(pValue is string)) return null;

      string strValue;
      DateTime dateValue;

      strValue = ((string) pValue).Trim();
      // Blank text gives MinValue, which ConvertTo shows as blank, rather than null, which would
      // mean invalid.
      if (strValue.Length == 0) return DateTime.MinValue;

      try
      {
        // Check the server side event
        if (this.TextBox != null)
        {
          dateValue = ((BaseDateAndTimeTextBoxes) this.TextBox).OnServerParser(strValue);
          // A MinValue result from the server event means it did not parse the text, so the
          // built-in parsing continues.
          if (dateValue != DateTime.MinValue) return dateValue;
        }

        this.SetupServerSideFormats();

        string shortPattern = fConversionFormatInfo.ShortDatePattern;
        string altPattern = fAltConversionFormatInfo.ShortDatePattern;
        try
        {
          // A dash at index 4 reads as a leading four-digit year ("2024-..."). This is skipped
          // when the culture's own separator is "-", because its dates would match too.
          if (strValue.IndexOf("-") == 4 && fConversionFormatInfo.DateSeparator != "-")
          {
            // ISO format. No need for conversion logic.
            try
            {
              return DateTime.Parse(strValue);
            }
            catch (Exception ex)
            {
              // do nothing. Let the next section do its work
            }
          }
          if (this.DateFormat == EntryDateFormat.Short)
          {
            strValue = CleanupSeparators(strValue);
            if (!ValidChars(strValue))
            {
              // Null reports an invalid value; unlike ConvertWithFuzzyLogic, this method does not
              // throw for bad characters.
              return null;
            }
          }
          else
          {
            shortPattern = fConversionFormatInfo.LongDatePattern;
            altPattern = fAltConversionFormatInfo.LongDatePattern;
          }
          // Parse order: the exact main pattern, then the exact alternative pattern, then, for
          // non-short formats only, a lenient culture parse. Any failure along the way returns
          // null.
          return DateTime.ParseExact(strValue, shortPattern, this.fConversionFormatInfo);
        }
        catch (Exception ex)
        {
          try
          {
            return DateTime.ParseExact(strValue, altPattern, this.fAltConversionFormatInfo);
          }
          catch (Exception ex2)
          {
            try
            {
              if (this.DateFormat != EntryDateFormat.Short)
                return DateTime.Parse(strValue, this.fConversionFormatInfo);
            }
            catch (Exception ex3)
            {

            }
          }
        }
      }
      catch (Exception ex)
      {
        return null;
      }
      return null;
    }
#endregion

    /// <summary>
    /// Converts native data into text string
    /// </summary>
    /// <remarks>
    /// Also works with the client-side complementary function, DES_DTBFmt
    /// </remarks>
    /// <returns>Value in string format, ready for display</returns>
    public override string ConvertTo(object pValue)
    {
      DateTimeFormatInfo info = Globals.Page.CultureInfo.DateTimeFormat;

      System.DateTime dateValue = System.DateTime.MinValue;

      // Native values can arrive as tick counts (see ConvertNativeToDouble), so longs are treated
      // as ticks.
      if (pValue is long)
        dateValue = new DateTime( (long) pValue );
      else
        dateValue = (System.DateTime)pValue;

      // MinValue is the empty value and displays as an empty string.
      if (dateValue == System.DateTime.MinValue)
        return "";

      this.SetupServerSideFormats();

      try
      {
        switch (this.DateFormat)
        {
          case EntryDateFormat.Short:
            if (this.AllowMonthNames != GarlaNia.DES.AllowMonthNames.Show)
            {
              // No IFormatProvider is passed here, so month text and separators come from the
              // current thread culture, not the page culture.
              return dateValue.ToString(fConversionFormatInfo.ShortDatePattern);
            }
            else
            {
              // Show the date with abbreviated month names.
              string dt = dateValue.ToString(fAltConversionFormatInfo.ShortDatePattern, info);
              if (this.MonthNamesUppercase)
                dt = dt.ToUpper();

              return dt;
            }
          case EntryDateFormat.Abbreviated:
            return dateValue.ToString(fConversionFormatInfo.LongDatePattern, info);
          case EntryDateFormat.Long:
            return dateValue.ToString(fConversionFormatInfo.LongDatePattern, info);
        }
      }
      catch (Exception ex)
      {
        return null;
      }
      return "";
    }
    /// <summary>
    /// Returns true if it can convert pValue into a native object
    /// </summary>
    /// <param name="pValue"></param>
    /// <returns>True if it can </returns>
    public override bool CanConvertTo(object pValue)
    {
      if (pValue is System.DateTime) return true;
      if (pValue is long) return true;
      return false;
    }

    public override double ConvertNativeToDouble(object pValue)
    {
      if (pValue is DateTime) return ((DateTime) pValue).Ticks;
      return base.ConvertNativeToDouble(pValue);
    }

    /// <summary>
    /// Performs the conversion like the client side.
    /// </summary>
    /// <param name="pValue">Date String</param>
    /// <remarks>
    /// If no month or year is given, the ones of today are used. If no day is given,
    /// 1 is used when the day is not part of the entry, otherwise today's day.<P>
    /// In the short format without date separators, the separators are inserted
    /// based on the culture's short date pattern. Month names are accepted in place of
    /// month numbers.
    /// </remarks>
    /// <returns>DateTime value</returns>
    public virtual DateTime ConvertWithFuzzyLogic(string pValue)
    {
      // A TodaysDate set by the page overrides the real date, e.g. to make the fuzzy defaults
      // repeatable.
      DateTime todayValue = this.fTodaysDate != DateTime.MinValue ?
                            fTodaysDate : DateTime.Today;

      // Check the server side event
      if (this.TextBox != null)
      {
        DateTime dateValue = ((BaseDateAndTimeTextBoxes) this.TextBox).OnServerParser(pValue);
        if (dateValue != DateTime.MinValue) return dateValue;
      }

      this.SetupServerSideFormats();

      ClientSideCultureInfo culture = Globals.Page.MoreCultureInfo;

      // PRE-PARSE ===============================================================
      // 1) Convert any valid date separator into the CultureInfo's date separator.
      // 2) Check for any illegal characters. only valid combinations are letters(month name),
      // numbers, and any of the date separator chars.
      // 3) If no date separators are present, insert them based on culture specs
      // ==============================================================
      if (fDateSeparator != "-" && pValue.IndexOf("-") == 4)
      {
        // Try the ISO format first
        try
        {
          return DateTime.ParseExact(pValue, "yyyy-MM-dd", Globals.Page.CultureInfo);
        }
        catch (Exception ex)
        {
          // Fall through to the conversion below.
        }
      }


      if (this.DateFormat == EntryDateFormat.Short)
      {
        pValue = CleanupSeparators(pValue);

        if (!ValidChars(pValue))
        {
          throw new ArgumentException("Contains illegal characters.");
        }

        // Only text of 3 or more characters without separators is split, e.g. "0312" under
        // "M/d/yyyy" becomes "03/12".
        if (pValue.Length > 2 && pValue.IndexOf(fDateSeparator) == -1)
          pValue = AutoFillInDateSeparators(fConversionFormatInfo, pValue);

      }

      // ====================================================
      // Determine the date parts.
      int day = 0, month = 0, year = 0;
      string[] dateParts;

      if (this.DateFormat == EntryDateFormat.Short)
      {
        dateParts = pValue.Split(fConversionFormatInfo.DateSeparator[0]);
      }
      else
      {
        // Remove anything in quotes
        Match quoteTest = Regex.Match(fConversionFormatInfo.LongDatePattern, @"['""]([^'""]+)['""][^'""]+(['""]([^'""]+)['""])?");
        if (quoteTest.Success)
        {
          pValue = pValue.Replace(quoteTest.Groups[1].Value, " ");
          if (quoteTest.Groups.Count > 3 && quoteTest.Groups[3].Value.Length > 0)
            pValue = pValue.Replace(quoteTest.Groups[3].Value, " ");
        }
        dateParts = new string[3];
        Regex regEx = new Regex(@"([A-Za-z\u00C0-\u7FFF]+)|(\d+)", RegexOptions.IgnoreCase);
        MatchCollection digits = regEx.Matches(pValue);
        if (digits.Count == 0)
          throw new System.ArgumentOutOfRangeException("No letters or digits entered.");
        for (int i = 0; i < digits.Count && i < 3; i++)
        {
          dateParts[i] = digits[i].Groups[0].Value;
        }
      }

      // Part codes are walked in the culture's order. digitIndex only moves on when a part is
      // used, and month and year are each read at most once.
      for (int shortIndex = 0, digitIndex = 0; 
           shortIndex < fShortDatePartsA.Length && digitIndex < dateParts.Length; 
           shortIndex++)
      {
        // A fourth, empty part is ignored.
        if (shortIndex == 3 && dateParts[3].Trim().Length == 0)
          break;
        
        // More than three date parts is an error.
        if (shortIndex >= 3)
          throw new System.ArgumentOutOfRangeException("Too many Date Separators");

        switch (fShortDatePartsA[shortIndex][0])
        {
          case 'D':
            // An empty part here makes Convert.ToInt32 throw, so an empty day is never taken from
            // today.
            day = Convert.ToInt32(dateParts[digitIndex]);
            if (day > 0)
              digitIndex++;
            else throw new System.ArgumentOutOfRangeException("Day out of range.");
            break;
          case 'M':
            if (month == 0)
            {
              // An empty month or year part, e.g. "3//2024", falls back to today's value.
              if (dateParts[digitIndex] == "")
                month = todayValue.Month;
              else
                month = ConvertToMonthNumber(dateParts[digitIndex]);
              if (month <= 12 && month >= 1)
                digitIndex++;
              else throw new System.ArgumentOutOfRangeException("Month out of range.");
            }
            break;
          case 'Y':
            if (year == 0)
            {
              if (String.IsNullOrEmpty(dateParts[digitIndex]))
                year = todayValue.Year;
              else
                year = Convert.ToInt32(dateParts[digitIndex]);
              if (year <= 9999)
              {
                if (year < 100)
                {
                  int centuryBreak = culture.CenturyBreak;
                  // -1 means the client culture sets no break, so the calendar's TwoDigitYearMax
                  // is used. With 2029: 2029 % 1000 = 29, so "28" becomes 2028 and "29" becomes
                  // 1929.
                  if (centuryBreak == -1)
                    centuryBreak = this.fConversionFormatInfo.Calendar.TwoDigitYearMax % 1000;
                  // A break of 0 puts every two-digit year in the 2000s.
                  if (centuryBreak == 0 || year < centuryBreak)
                  {
                    year += 2000;
                  }
                  else
                  {
                    year += 1900;
                  }
                }
                digitIndex++;
              }
              else
              {
                throw new System.ArgumentOutOfRangeException("Year exceeds the limit of " +
                    DateTime.MaxValue.Year.ToString() + ".");
              }
            }
            break;
        }
      }

      // Set defaults if no parts were entered
      if (month == 0) month = todayValue.Month;
      if (day == 0)
      {
        // A month-and-year entry stands for the first of the month; any other entry without a day
        // uses today's day.
        if (GetUnneededShortDateCharacter() == "d")
          day = 1;
        else
          day = todayValue.Day;
      }
      if (year == 0) year = todayValue.Year;

      // Convert to DateTime object
      try
      {
        // Example: 31 for month 4 throws here and is reported as a day that does not exist in that
        // month.
        return new DateTime(year, month, day);
      }
      catch (Exception ex)
      {
        throw new System.ArgumentOutOfRangeException("Specified day is not legal for the given month.");
      }
    }

    /// <summary>
    /// Converts specific characters, allowed in date strings, into the
    /// date separator used in this culture.
    /// </summary>
    /// <param name="pText"></param>
    /// <returns></returns>
    protected string CleanupSeparators(string pText)
    {
      string customSeparators = Globals.Page.MoreCultureInfo.AdditionalDateSeparators;
      if (customSeparators.Length > 0)
        pText = Regex.Replace(pText, "[" + Regex.Escape(customSeparators) + "]",
                              fDateSeparator, RegexOptions.IgnoreCase);

      return pText;
    }
    /// <summary>
    /// Returns true if pText contains characters valid in a date text value, disregarding all
    /// fuzzy logic
    /// </summary>
    /// <param name="pText"></param>
    /// <returns></returns>
    protected bool ValidChars(string pText)
    {
      StringBuilder pattern = new StringBuilder();
      pattern.Append(@"^[");
      pattern.Append(Regex.Escape(fDateSeparator));
      // French abbreviated month names end in a period, so a period is allowed when month names
      // are on.
      if (this.AllowMonthNames != AllowMonthNames.No &&
          Globals.Page.CultureInfo.TwoLetterISOLanguageName == "fr")
        pattern.Append(@"\.");
      pattern.Append(@"0-9a-zA-Z\u00C0-\u7FFF]+$");

      return Regex.IsMatch(pText, pattern.ToString());
    }
    /// <summary>
    /// If the string starts with a digit, it is converted as an integer,
    /// otherwise it is matched against the month names
    /// </summary>
    /// <param name="pMonthString">integer or a month name string</param>
    /// <returns></returns>
    /// <exception cref="ArgumentException">The month name is invalid</exception>
    protected virtual int ConvertToMonthNumber(string pMonthString)
    {
      // Only the first character is checked, so "1a" reaches Convert.ToInt32, which throws a
      // FormatException.
      if (Char.IsDigit(pMonthString[0]))
        return Convert.ToInt32(pMonthString);
      int pL = pMonthString.Length;
      pMonthString = pMonthString.ToUpper();
      string[] monthNames = this.DateFormat == EntryDateFormat.Short ? 
                            fConversionFormatInfo.AbbreviatedMonthNames : 
                            fConversionFormatInfo.MonthNames;
      // Pass 0 matches either string as a prefix of the other. Pass 1 retries with only the first
      // two letters. The abbreviated format reads full month names in pass 0 and abbreviations in
      // pass 1.
      for (int pass = 0; pass <= 1; pass++)
      {
        for (int pI = 0; pI < monthNames.Length; pI++)
        {
          string fullMonthName = monthNames[pI].ToUpper();
          // Empty entries are skipped, such as the thirteenth name that Gregorian cultures leave
          // blank.
          if (fullMonthName.Length > 0)
          {
            if (pL >= fullMonthName.Length)
            {
              // see if the month name's that long match
              if (pMonthString.StartsWith(fullMonthName))
                return pI + 1;
            }
            else
            {
              // see if the month string's that long match
              if (fullMonthName.StartsWith(pMonthString))
                return pI + 1;
            }
          }
        }
        // For the short and long formats, text of 2 or fewer letters was already tried in full, so
        // a second pass would repeat pass 0.
        if (pL <= 2 && this.DateFormat != EntryDateFormat.Abbreviated)
          break;
        pL = 2;
        if (pMonthString.Length > 2)
          pMonthString = pMonthString.Substring(0, 2);
        if (this.DateFormat == EntryDateFormat.Abbreviated)
          monthNames = fConversionFormatInfo.AbbreviatedMonthNames;
      }

      throw new ArgumentException(pMonthString + " is not recognized as a valid month.");
    }
    /// <summary>
    /// Modifies pOriginalText to contain date separators in the date text,
    /// based on the ShortDatePattern.
    /// </summary>
    /// <param name="pDateTimeFormatInfo"></param>
    /// <param name="pOriginalText"></param>
    public static string AutoFillInDateSeparators(DateTimeFormatInfo pDateTimeFormatInfo,
                                                string pOriginalText)
    {
      string dateSeparator = pDateTimeFormatInfo.DateSeparator[0].ToString();
      string[] dateParts = pDateTimeFormatInfo.ShortDatePattern.ToUpper().
                           Split(pDateTimeFormatInfo.DateSeparator[0]);
      int monthAlphaLength = 0;
      bool alphaStarted = false;
      int i;
      for (i = 0; i < pOriginalText.Length; i++)
      {
        if (Char.IsLetter(pOriginalText, i))
        {
          monthAlphaLength++;
          alphaStarted = true;
        }
        else
        {
          if (alphaStarted)
            break;
        }
      }
      // the number of characters expected in each of the 2 parts.
      int[] partsLength = new int[2];
      // Only the first two parts get lengths; the third takes whatever remains.
      int maxParts = dateParts.Length < 2 ? dateParts.Length : 2;
      for (i = 0; i < maxParts; i++)
      {
        switch (dateParts[i][0])
        {
          case 'D':
            partsLength[i] = 2;
            break;
          case 'M':
            if (monthAlphaLength != 0)
              partsLength[i] = monthAlphaLength;
            else
            {
              // Example under M/d/yyyy: 7 characters "3122024" take a 1-digit month, giving
              // "3/12/2024"; 8 characters "03122024" take 2 digits.
              if (pOriginalText.Length % 2 == 0)
                partsLength[i] = 2;
              else 
                partsLength[i] = 1;
            }
            break;
          case 'Y':
            if (dateParts.Length == 3)
            {
              // With three parts and fewer than 5 characters, the year gets length 0, so no
              // separator is inserted after it.
              if (pOriginalText.Length >= 5)
              {
                if (pOriginalText.Length >= 7)
                  partsLength[i] = 4;
                else
                  partsLength[i] = 2;
              }
            }
            else
            {
              if (pOriginalText.Length >= 5)
                partsLength[i] = 4;
              else
                partsLength[i] = 2;
            }
            break;
        }
      }

      int index = 0;
      for (i = 0; i < dateParts.Length-1; i++)
      {
        if (partsLength[i] != 0)
        {
          index += partsLength[i];
          // The separator is added only when text follows it, so short input never ends with a
          // separator.
          if (index < pOriginalText.Length)
            pOriginalText = pOriginalText.Insert(index, dateSeparator);
          index+=1;
        }
      }
      return pOriginalText;
    }

    /// <summary>
    /// Returns number representing the maximum number of characters 
    /// are legal in the editor.
    /// </summary>
    /// <returns></returns>
    public override int GetMaxLength()
    {
      this.SetupServerSideFormats();

      int maxLength = 0;
      string shortDateAwareness = GetUnneededShortDateCharacter();

      if (this.DateFormat == EntryDateFormat.Short)
      {
        // Starts with one character for each separator between the parts.
        maxLength = this.fShortDatePartsA.Length - 1;
        for (int i = 0; i < this.fShortDatePartsA.Length; i++)
        {
          if (this.AllowMonthNames != GarlaNia.DES.AllowMonthNames.No && this.fShortDatePartsA[i][0] == 'M')
          {
            int maxMonthNameLength = 0;
            string[] monthNames = this.fConversionFormatInfo.AbbreviatedMonthNames;
            for (int j = 0; j < monthNames.Length; j++)
              if (monthNames[j].Length > maxMonthNameLength)
                maxMonthNameLength = monthNames[j].Length;
            maxLength += maxMonthNameLength;
          }
          else
          {
            // dd.Length==1 means its not "dd" so a 1 and 2 digit are allowed, bringing the max digits to 2
            maxLength += this.fShortDatePartsA[i].Length == 1 ? 2 : this.fShortDatePartsA[i].Length;
          }
        }
        // yy = 2 position. Need to add 2 positions if we ran into an "Abbreviate Year" culture
        if (this.fConversionFormatInfo.ShortDatePattern.IndexOf("yyyy") == -1 &&
          shortDateAwareness != "y")
          maxLength += 2;
      }
      else
      {
        maxLength = this.fConversionFormatInfo.LongDatePattern.Replace("'", "").Length;
        // yy = 2 position. Need to add 2 positions if we ran into an "Abbreviate Year" culture
        if (this.fConversionFormatInfo.LongDatePattern.IndexOf("yyyy") == -1 &&
          shortDateAwareness != "y")
          maxLength += 2;
        // d = 1 position, dd = 2 positions. Need to add 1 position if we ran into a "Single day" culture.
        if (this.fConversionFormatInfo.LongDatePattern.IndexOf("dd") == -1 &&
          shortDateAwareness != "d")
          maxLength++;
        int maxMonthNameLength = 0;
        string[] monthNames = this.DateFormat == EntryDateFormat.Abbreviated ? 
                              this.fConversionFormatInfo.AbbreviatedMonthNames : 
                              this.fConversionFormatInfo.MonthNames;
        for (int j = 0; j < monthNames.Length; j++)
          if (monthNames[j].Length > maxMonthNameLength)
            maxMonthNameLength = monthNames[j].Length;
        // The month placeholder's own characters (MMM or MMMM) were already counted, so only the
        // extra name length is added.
        maxLength += maxMonthNameLength - (this.DateFormat == EntryDateFormat.Abbreviated ? 3 : 4);
      }
      return maxLength;
    }

    /// <summary>
    /// Used by the FormatEditor to describe the date format
    /// </summary>
    /// <returns></returns>
    public override string DescribeFormat()
    {
      this.SetupServerSideFormats();

      string description = "";
      if (this.DateFormat == EntryDateFormat.Short)
      {
        // Each part is described by its first letter, e.g. parts {"M","D","YYYY"} with separator
        // "/" give "M/D/Y".
        char delim = this.fShortDatePartsA[0][0];
        description = delim.ToString();
        for (int i = 1; i < this.fShortDatePartsA.Length; i++)
        {
          if (this.fShortDatePartsA[i].Length > 0)
            description +=
              this.fDateSeparator + this.fShortDatePartsA[i].Trim()[0].ToString();
        }
      }
      else
      {
        description = this.fConversionFormatInfo.LongDatePattern.Replace("'", "").ToUpper();
      }
      return description;
    }

    /// <summary>
    /// Used by the designer to transfer properties from one instance to another
    /// </summary>
    /// <param name="pSource"></param>
    public override void CopyFrom(DESTypeConverter pSource)
    {
      base.CopyFrom(pSource);
      this.AllowMonthNames = ((BaseDateTextBoxesDESTypeConverter) pSource).AllowMonthNames;
      this.DateFormat = ((BaseDateTextBoxesDESTypeConverter) pSource).DateFormat;
      this.TodaysDate = ((BaseDateTextBoxesDESTypeConverter) pSource).TodaysDate;
      this.MonthNamesUppercase = ((BaseDateTextBoxesDESTypeConverter) pSource).MonthNamesUppercase;
    }

    /// <summary>
    /// Used by the [High,Low]ValueNativeToString methods to return a string appropriate for the units
    /// </summary>
    /// <returns></returns>
    public override string GetDifferenceUnitsLabel()
    {
      return "Day";
    }
  }
}
