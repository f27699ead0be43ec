using System;
using System.ComponentModel;
using System.Globalization;
using System.Text;

namespace GarlaNia.DES
{
  /// <summary>
  /// Culture values that .NET's CultureInfo does not define (AdditionalDateSeparators, CenturyBreak)
  /// together with the culture data that the page sends to the browser as gDES_CultureInfo.
  /// Controls call Include() for each Feature they need; GetScript() then writes a JavaScript object
  /// whose property names are the names of the included features.
  /// The static members turn the page's CultureInfo into the templates and patterns that the
  /// server-side converters use, so the server and the browser format alike.
  /// </summary>
  /// <remarks>
  /// The page's instance is DESPage.MoreCultureInfo. A PageManager keeps its own instance, set in
  /// markup, and copies what was assigned there onto the page's instance through
  /// TransferPropertiesToRealMoreCultureInfo.
  /// </remarks>
  public class ClientSideCultureInfo
  {
    /// <summary>
    /// The groups of culture data that GetScript can write.
    /// </summary>
    public enum Feature
    {
      /// <summary>Every feature below.</summary>
      All,
      /// <summary>AbbrevMonthNames: array of the 12 abbreviated month names.</summary>
      AbbrevMonthNames,
      /// <summary>LongMonthNames: array of the 12 month names.</summary>
      LongMonthNames,
      /// <summary>AbbrevWeekDays: array of the 7 abbreviated day names, Sunday first.</summary>
      AbbrevWeekDays,
      /// <summary>LongWeekDays: array of the 7 day names, Sunday first.</summary>
      LongWeekDays,
      /// <summary>ShortDate: {Pat: short date pattern, Sep: date separator, AddSep: AdditionalDateSeparators,
      /// CentBrk: century break in effect}.</summary>
      ShortDate,
      /// <summary>WeekRules: {FDay: first day of the week (0 = Sunday), Rule: CalendarWeekRule as a number}.</summary>
      WeekRules,
      /// <summary>ShortDateAbbrevMonthNames: the short date pattern with the month as an abbreviated name.
      /// Also includes ShortDate and AbbrevMonthNames.</summary>
      ShortDateAbbrevMonthNames,
      /// <summary>AbbrevDate: the abbreviated date pattern. Also includes AbbrevMonthNames and AbbrevWeekDays.</summary>
      AbbrevDate,
      /// <summary>LongDate: the long date pattern. Also includes LongMonthNames and LongWeekDays.</summary>
      LongDate,
      /// <summary>Number: {Dec, Grp, GrpSz, Digits, Neg: negative number template}.</summary>
      Number,
      /// <summary>Currency: {Sym, Dec, Grp, GrpSz, Digits, Pos, Neg: currency templates}.</summary>
      Currency,
      /// <summary>Percent: {Sym, Dec, Grp, GrpSz, Digits, Pos, Neg: percent templates}.</summary>
      Percent,
      /// <summary>ShortDuration: {Pat: hours and minutes, Sep: time separator}.</summary>
      ShortDuration,
      /// <summary>LongDuration: {Pat: hours, minutes and seconds, Sep: time separator}.</summary>
      LongDuration,
      /// <summary>ShortTime: {Pat: short time pattern, Sep: time separator, AM, PM}.</summary>
      ShortTime,
      /// <summary>LongTime: {Pat: long time pattern, Sep: time separator, AM, PM}.</summary>
      LongTime
    }

    protected DESPage fDESPage;
    protected bool[] fIncluded = new bool[Enum.GetValues(typeof(Feature)).Length];
    protected string fAdditionalDateSeparators = "";
    protected int fCenturyBreak = -1;

    /// <summary>
    /// True once AdditionalDateSeparators has been assigned on this instance. BaseDateTextBox
    /// restores the separators from its view state only while this is false, so a value the page
    /// set is not overwritten.
    /// </summary>
    internal bool fAdditionalDateSeparatorsSetOnce = false;

    #region Constructors

    /// <summary>
    /// Creates an instance not tied to a page, such as the one a PageManager fills from markup.
    /// </summary>
    public ClientSideCultureInfo()
    {
    }

    /// <summary>
    /// Creates the instance of a page.
    /// </summary>
    public ClientSideCultureInfo(DESPage pDESPage)
    {
      fDESPage = pDESPage;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Characters that are accepted as date separators in addition to the culture's DateSeparator
    /// when a date is typed in the short format. Each one is converted into the culture's separator
    /// before parsing. For example, "-." lets "5-3-2024" and "5.3.2024" be typed under "M/d/yyyy".
    /// </summary>
    [DefaultValue(""), NotifyParentProperty(true),
    Description("Characters accepted as date separators in addition to the culture's date separator.")]
    public string AdditionalDateSeparators
    {
      get { return fAdditionalDateSeparators; }
      set
      {
        fAdditionalDateSeparators = (value != null) ? value : "";
        fAdditionalDateSeparatorsSetOnce = true;
      }
    }

    /// <summary>
    /// Decides the century of a two-digit year: years below it are in the 2000s, the others in
    /// the 1900s. 0 puts every two-digit year in the 2000s. -1 (the default) takes the break from
    /// the culture's calendar (Calendar.TwoDigitYearMax).
    /// </summary>
    [DefaultValue(-1), NotifyParentProperty(true),
    Description("Two-digit years below this value are in the 2000s, others in the 1900s. -1 uses the culture's calendar.")]
    public int CenturyBreak
    {
      get { return fCenturyBreak; }
      set { fCenturyBreak = value; }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Asks for the culture data of pFeature to be written by GetScript.
    /// </summary>
    public void Include(Feature pFeature)
    {
      if (pFeature == Feature.All)
      {
        for (int i = 0; i < fIncluded.Length; i++)
          fIncluded[i] = true;
        return;
      }
      fIncluded[(int)pFeature] = true;
      switch (pFeature)
      {
        case Feature.ShortDateAbbrevMonthNames:
          fIncluded[(int)Feature.ShortDate] = true;
          fIncluded[(int)Feature.AbbrevMonthNames] = true;
          break;
        case Feature.AbbrevDate:
          fIncluded[(int)Feature.AbbrevMonthNames] = true;
          fIncluded[(int)Feature.AbbrevWeekDays] = true;
          break;
        case Feature.LongDate:
          fIncluded[(int)Feature.LongMonthNames] = true;
          fIncluded[(int)Feature.LongWeekDays] = true;
          break;
      }
    }

    /// <summary>
    /// Copies the properties assigned on this instance (the PageManager's, set in markup) onto the
    /// page's own instance, DESPage.MoreCultureInfo.
    /// </summary>
    public void TransferPropertiesToRealMoreCultureInfo(DESPage pDESPage)
    {
      ClientSideCultureInfo lReal = pDESPage.MoreCultureInfo;
      if (lReal == null || lReal == this)
        return;
      if (fAdditionalDateSeparatorsSetOnce)
        lReal.AdditionalDateSeparators = fAdditionalDateSeparators;
      if (fCenturyBreak != -1)
        lReal.CenturyBreak = fCenturyBreak;
    }

    /// <summary>
    /// Returns a JavaScript object literal holding the data of each included feature, under the
    /// feature's name, taken from pCultureInfo. Returns "" when no feature is included.
    /// </summary>
    public string GetScript(CultureInfo pCultureInfo)
    {
      bool lAny = false;
      for (int i = 0; i < fIncluded.Length; i++)
        if (fIncluded[i])
          lAny = true;
      if (!lAny)
        return "";

      DateTimeFormatInfo lDTFI = pCultureInfo.DateTimeFormat;
      NumberFormatInfo lNFI = pCultureInfo.NumberFormat;
      ScriptBuilder lSB = new ScriptBuilder();
      lSB.StartObject();

      if (IsIncluded(Feature.AbbrevMonthNames))
        AddNames(lSB, Feature.AbbrevMonthNames, lDTFI.AbbreviatedMonthNames, 12);
      if (IsIncluded(Feature.LongMonthNames))
        AddNames(lSB, Feature.LongMonthNames, lDTFI.MonthNames, 12);
      if (IsIncluded(Feature.AbbrevWeekDays))
        AddNames(lSB, Feature.AbbrevWeekDays, lDTFI.AbbreviatedDayNames, 7);
      if (IsIncluded(Feature.LongWeekDays))
        AddNames(lSB, Feature.LongWeekDays, lDTFI.DayNames, 7);
      if (IsIncluded(Feature.ShortDate))
      {
        lSB.StartObjectProperty(Feature.ShortDate.ToString());
        lSB.RegisterValue("Pat", lDTFI.ShortDatePattern);
        lSB.RegisterValue("Sep", lDTFI.DateSeparator);
        lSB.RegisterValue("AddSep", AdditionalDateSeparators);
        // the same break that BaseDateTextBoxesDESTypeConverter uses for two-digit years
        lSB.RegisterValue("CentBrk", (CenturyBreak == -1) ? lDTFI.Calendar.TwoDigitYearMax % 1000 : CenturyBreak);
        lSB.EndElement();
      }
      if (IsIncluded(Feature.WeekRules))
      {
        lSB.StartObjectProperty(Feature.WeekRules.ToString());
        lSB.RegisterValue("FDay", Convert.ToInt32(lDTFI.FirstDayOfWeek));
        lSB.RegisterValue("Rule", Convert.ToInt32(lDTFI.CalendarWeekRule));
        lSB.EndElement();
      }
      if (IsIncluded(Feature.ShortDateAbbrevMonthNames))
        lSB.RegisterValue(Feature.ShortDateAbbrevMonthNames.ToString(), GetFmtDatePattern(lDTFI.ShortDatePattern, true));
      if (IsIncluded(Feature.AbbrevDate))
        lSB.RegisterValue(Feature.AbbrevDate.ToString(), GetDateFormatPattern(DateFormat.Abbreviated, lDTFI));
      if (IsIncluded(Feature.LongDate))
        lSB.RegisterValue(Feature.LongDate.ToString(), GetDateFormatPattern(DateFormat.Long, lDTFI));
      if (IsIncluded(Feature.Number))
      {
        lSB.StartObjectProperty(Feature.Number.ToString());
        AddNumberValues(lSB, lNFI.NumberDecimalSeparator, lNFI.NumberGroupSeparator, lNFI.NumberGroupSizes, lNFI.NumberDecimalDigits);
        lSB.RegisterValue("Neg", GetNegNumberTemplate(pCultureInfo));
        lSB.EndElement();
      }
      if (IsIncluded(Feature.Currency))
      {
        lSB.StartObjectProperty(Feature.Currency.ToString());
        lSB.RegisterValue("Sym", lNFI.CurrencySymbol);
        AddNumberValues(lSB, lNFI.CurrencyDecimalSeparator, lNFI.CurrencyGroupSeparator, lNFI.CurrencyGroupSizes, lNFI.CurrencyDecimalDigits);
        lSB.RegisterValue("Pos", GetPosCurrencyTemplate(pCultureInfo));
        lSB.RegisterValue("Neg", GetNegCurrencyTemplate(pCultureInfo));
        lSB.EndElement();
      }
      if (IsIncluded(Feature.Percent))
      {
        lSB.StartObjectProperty(Feature.Percent.ToString());
        lSB.RegisterValue("Sym", lNFI.PercentSymbol);
        AddNumberValues(lSB, lNFI.PercentDecimalSeparator, lNFI.PercentGroupSeparator, lNFI.PercentGroupSizes, lNFI.PercentDecimalDigits);
        lSB.RegisterValue("Pos", GetPosPercentTemplate(pCultureInfo));
        lSB.RegisterValue("Neg", GetNegPercentTemplate(pCultureInfo));
        lSB.EndElement();
      }
      if (IsIncluded(Feature.ShortDuration))
        AddTimeValues(lSB, Feature.ShortDuration, "H" + lDTFI.TimeSeparator + "mm", lDTFI, false);
      if (IsIncluded(Feature.LongDuration))
        AddTimeValues(lSB, Feature.LongDuration, "H" + lDTFI.TimeSeparator + "mm" + lDTFI.TimeSeparator + "ss", lDTFI, false);
      if (IsIncluded(Feature.ShortTime))
        AddTimeValues(lSB, Feature.ShortTime, lDTFI.ShortTimePattern, lDTFI, true);
      if (IsIncluded(Feature.LongTime))
        AddTimeValues(lSB, Feature.LongTime, lDTFI.LongTimePattern, lDTFI, true);

      // EndScript leaves the outermost element open, so the object is closed here.
      lSB.EndElement();
      return lSB.GetScript();
    }

    /// <summary>
    /// True when pFeature was included.
    /// </summary>
    protected bool IsIncluded(Feature pFeature)
    {
      return fIncluded[(int)pFeature];
    }

    /// <summary>
    /// Writes pFeature: new Array('name',...) with the first pCount names.
    /// </summary>
    protected static void AddNames(ScriptBuilder pSB, Feature pFeature, string[] pNames, int pCount)
    {
      pSB.StartArrayProperty(pFeature.ToString());
      for (int i = 0; i < pCount && i < pNames.Length; i++)
        pSB.RegisterValue(pNames[i]);
      pSB.EndElement();
    }

    /// <summary>
    /// Writes the separators and digits shared by Number, Currency and Percent.
    /// </summary>
    protected static void AddNumberValues(ScriptBuilder pSB, string pDecimalSeparator, string pGroupSeparator, int[] pGroupSizes, int pDigits)
    {
      pSB.RegisterValue("Dec", pDecimalSeparator);
      pSB.RegisterValue("Grp", pGroupSeparator);
      pSB.RegisterValue("GrpSz", (pGroupSizes.Length > 0) ? pGroupSizes[0] : 3);
      pSB.RegisterValue("Digits", pDigits);
    }

    /// <summary>
    /// Writes pFeature: {Pat, Sep} and, for times of day, AM and PM.
    /// </summary>
    protected static void AddTimeValues(ScriptBuilder pSB, Feature pFeature, string pPattern, DateTimeFormatInfo pDTFI, bool pTimeOfDay)
    {
      pSB.StartObjectProperty(pFeature.ToString());
      pSB.RegisterValue("Pat", pPattern);
      pSB.RegisterValue("Sep", pDTFI.TimeSeparator);
      if (pTimeOfDay)
      {
        pSB.RegisterValue("AM", pDTFI.AMDesignator);
        pSB.RegisterValue("PM", pDTFI.PMDesignator);
      }
      pSB.EndElement();
    }

    #endregion

    #region Number templates

    /// <summary>
    /// Template of a negative number under NumberFormatInfo.NumberNegativePattern, with "{0}"
    /// standing for the digits of the absolute value. For example "-{0}" (en-US) or "({0})".
    /// </summary>
    public static string GetNegNumberTemplate(CultureInfo pCultureInfo)
    {
      NumberFormatInfo lNFI = pCultureInfo.NumberFormat;
      string n = lNFI.NegativeSign;
      switch (lNFI.NumberNegativePattern)
      {
        case 0: return "({0})";
        case 2: return n + " {0}";
        case 3: return "{0}" + n;
        case 4: return "{0} " + n;
        default: return n + "{0}";
      }
    }

    /// <summary>
    /// Template of a positive amount under NumberFormatInfo.CurrencyPositivePattern, holding the
    /// currency symbol, with "{0}" standing for the digits. For example "${0}" (en-US) or "{0} €" (de-DE).
    /// </summary>
    public static string GetPosCurrencyTemplate(CultureInfo pCultureInfo)
    {
      NumberFormatInfo lNFI = pCultureInfo.NumberFormat;
      string s = lNFI.CurrencySymbol;
      switch (lNFI.CurrencyPositivePattern)
      {
        case 1: return "{0}" + s;
        case 2: return s + " {0}";
        case 3: return "{0} " + s;
        default: return s + "{0}";
      }
    }

    /// <summary>
    /// Template of a negative amount under NumberFormatInfo.CurrencyNegativePattern, holding the
    /// currency symbol and the negative sign or parentheses, with "{0}" standing for the digits of
    /// the absolute value. For example "-{0} €" (de-DE) or "(${0})".
    /// </summary>
    public static string GetNegCurrencyTemplate(CultureInfo pCultureInfo)
    {
      NumberFormatInfo lNFI = pCultureInfo.NumberFormat;
      string s = lNFI.CurrencySymbol;
      string n = lNFI.NegativeSign;
      switch (lNFI.CurrencyNegativePattern)
      {
        case 0: return "(" + s + "{0})";
        case 2: return s + n + "{0}";
        case 3: return s + "{0}" + n;
        case 4: return "({0}" + s + ")";
        case 5: return n + "{0}" + s;
        case 6: return "{0}" + n + s;
        case 7: return "{0}" + s + n;
        case 8: return n + "{0} " + s;
        case 9: return n + s + " {0}";
        case 10: return "{0} " + s + n;
        case 11: return s + " {0}" + n;
        case 12: return s + " " + n + "{0}";
        case 13: return "{0}" + n + " " + s;
        case 14: return "(" + s + " {0})";
        case 15: return "({0} " + s + ")";
        case 16: return s + n + " {0}";
        default: return n + s + "{0}";
      }
    }

    /// <summary>
    /// Template of a positive percentage under NumberFormatInfo.PercentPositivePattern, holding the
    /// percent symbol, with "{0}" standing for the digits. For example "{0} %" or "{0}%".
    /// </summary>
    public static string GetPosPercentTemplate(CultureInfo pCultureInfo)
    {
      NumberFormatInfo lNFI = pCultureInfo.NumberFormat;
      string p = lNFI.PercentSymbol;
      switch (lNFI.PercentPositivePattern)
      {
        case 1: return "{0}" + p;
        case 2: return p + "{0}";
        case 3: return p + " {0}";
        default: return "{0} " + p;
      }
    }

    /// <summary>
    /// Template of a negative percentage under NumberFormatInfo.PercentNegativePattern, holding the
    /// percent symbol and the negative sign, with "{0}" standing for the digits of the absolute value.
    /// For example "-{0} %" or "-{0}%".
    /// </summary>
    public static string GetNegPercentTemplate(CultureInfo pCultureInfo)
    {
      NumberFormatInfo lNFI = pCultureInfo.NumberFormat;
      string p = lNFI.PercentSymbol;
      string n = lNFI.NegativeSign;
      switch (lNFI.PercentNegativePattern)
      {
        case 1: return n + "{0}" + p;
        case 2: return n + p + "{0}";
        case 3: return p + n + "{0}";
        case 4: return p + "{0}" + n;
        case 5: return "{0}" + n + p;
        case 6: return "{0}" + p + n;
        case 7: return n + p + " {0}";
        case 8: return "{0} " + p + n;
        case 9: return p + " {0}" + n;
        case 10: return p + " " + n + "{0}";
        case 11: return "{0}" + n + " " + p;
        default: return n + "{0} " + p;
      }
    }

    #endregion

    #region Date and time patterns

    /// <summary>
    /// Returns the .NET date pattern of pDateFormat in the culture of pDTFI: the short or long date
    /// pattern, or for Abbreviated the long pattern with abbreviated month and day names. The NoYear
    /// formats leave out the year and its separator.
    /// </summary>
    public static string GetDateFormatPattern(DateFormat pDateFormat, DateTimeFormatInfo pDTFI)
    {
      switch (pDateFormat)
      {
        case DateFormat.Short:
          return pDTFI.ShortDatePattern;
        case DateFormat.Abbreviated:
          return pDTFI.LongDatePattern.Replace("MMMM", "MMM").Replace("dddd", "ddd");
        case DateFormat.ShortNoYear:
          return StripFromDatePattern(GetDateFormatPattern(DateFormat.Short, pDTFI), "y");
        case DateFormat.AbbreviatedNoYear:
          return StripFromDatePattern(GetDateFormatPattern(DateFormat.Abbreviated, pDTFI), "y");
        case DateFormat.LongNoYear:
          return StripFromDatePattern(GetDateFormatPattern(DateFormat.Long, pDTFI), "y");
        default:
          return pDTFI.LongDatePattern;
      }
    }

    /// <summary>
    /// Adds two values to pScriptBuilder: pPatternName with the pattern of GetDateFormatPattern,
    /// so the client formats as the server does, and pFormatName with pDateFormat as a number.
    /// </summary>
    public static void AddDateFormatToScriptBuilder(DateFormat pDateFormat, string pPatternName, string pFormatName,
      ScriptBuilder pScriptBuilder, DateTimeFormatInfo pDTFI)
    {
      pScriptBuilder.RegisterValue(pPatternName, GetDateFormatPattern(pDateFormat, pDTFI));
      pScriptBuilder.RegisterValue(pFormatName, Convert.ToInt32(pDateFormat));
    }

    /// <summary>
    /// Returns the date pattern that the client-side date formatter and parser use: pPattern without
    /// the day name (as StripFromDatePattern with "w"). When pAlt is true, the pattern is the
    /// alternative one that shows the month as an abbreviated name, so a numeric or full month
    /// becomes "MMM".
    /// </summary>
    public static string GetFmtDatePattern(string pPattern, bool pAlt)
    {
      string lPattern = StripFromDatePattern(pPattern, "w");
      if (pAlt)
      {
        if (lPattern.IndexOf("MMMM") > -1)
          lPattern = lPattern.Replace("MMMM", "MMM");
        else if (lPattern.IndexOf("MMM") == -1)
        {
          if (lPattern.IndexOf("MM") > -1)
            lPattern = lPattern.Replace("MM", "MMM");
          else
            lPattern = lPattern.Replace("M", "MMM");
        }
      }
      return lPattern;
    }

    /// <summary>
    /// Removes date parts from a .NET date pattern, along with the text that joins each to its
    /// neighbor. pChars lists the parts by letter: "w" the day name (ddd, dddd), "d" the day number,
    /// "M" the month, "y" the year. For example, "dddd, MMMM d, yyyy" without "w" is
    /// "MMMM d, yyyy", and "dd.MM.yyyy" without "y" is "dd.MM".
    /// Quoted literal text is kept as it is.
    /// </summary>
    public static string StripFromDatePattern(string pPattern, string pChars)
    {
      if (pPattern == null || pPattern.Length == 0 || pChars == null || pChars.Length == 0)
        return pPattern;

      // Split into tokens (runs of one pattern letter) and the literal text between them.
      System.Collections.ArrayList lParts = new System.Collections.ArrayList();
      System.Collections.ArrayList lIsToken = new System.Collections.ArrayList();
      StringBuilder lLiteral = new StringBuilder();
      int i = 0;
      while (i < pPattern.Length)
      {
        char c = pPattern[i];
        if (cPatternLetters.IndexOf(c) > -1)
        {
          if (lLiteral.Length > 0)
          {
            lParts.Add(lLiteral.ToString());
            lIsToken.Add(false);
            lLiteral.Length = 0;
          }
          int lStart = i;
          while (i < pPattern.Length && pPattern[i] == c)
            i++;
          lParts.Add(pPattern.Substring(lStart, i - lStart));
          lIsToken.Add(true);
          continue;
        }
        if (c == '\'' || c == '"')
        {
          // quoted literal, up to the matching quote
          int lEnd = pPattern.IndexOf(c, i + 1);
          if (lEnd == -1)
            lEnd = pPattern.Length - 1;
          lLiteral.Append(pPattern, i, lEnd - i + 1);
          i = lEnd + 1;
          continue;
        }
        if (c == '\\' && i + 1 < pPattern.Length)
        {
          lLiteral.Append(pPattern, i, 2);
          i += 2;
          continue;
        }
        lLiteral.Append(c);
        i++;
      }
      if (lLiteral.Length > 0)
      {
        lParts.Add(lLiteral.ToString());
        lIsToken.Add(false);
      }

      for (int lPos = 0; lPos < lParts.Count; )
      {
        if (!(bool)lIsToken[lPos] || !IsStripped((string)lParts[lPos], pChars))
        {
          lPos++;
          continue;
        }
        bool lTokenBefore = false;
        for (int j = 0; j < lPos; j++)
          if ((bool)lIsToken[j])
            lTokenBefore = true;
        bool lTokenAfter = false;
        for (int j = lPos + 1; j < lParts.Count; j++)
          if ((bool)lIsToken[j])
            lTokenAfter = true;

        if (lTokenBefore && !lTokenAfter)
        {
          // the last part: drop the text before it
          if (!(bool)lIsToken[lPos - 1])
          {
            lParts.RemoveAt(lPos - 1);
            lIsToken.RemoveAt(lPos - 1);
            lPos--;
          }
        }
        else if (lPos + 1 < lParts.Count && !(bool)lIsToken[lPos + 1])
        {
          // the first or a middle part: drop the text after it
          lParts.RemoveAt(lPos + 1);
          lIsToken.RemoveAt(lPos + 1);
        }
        lParts.RemoveAt(lPos);
        lIsToken.RemoveAt(lPos);
      }

      StringBuilder lResult = new StringBuilder(pPattern.Length);
      foreach (string lPart in lParts)
        lResult.Append(lPart);
      return lResult.ToString().Trim();
    }

    /// <summary>
    /// Letters that .NET date and time patterns treat as format codes.
    /// </summary>
    private const string cPatternLetters = "dMygHhmsftzK";

    /// <summary>
    /// True when the token pToken is one of the parts named by pChars.
    /// </summary>
    private static bool IsStripped(string pToken, string pChars)
    {
      char c = pToken[0];
      if (c == 'd')
      {
        if (pToken.Length >= 3)
          return pChars.IndexOf('w') > -1;
        return pChars.IndexOf('d') > -1;
      }
      return pChars.IndexOf(c) > -1;
    }

    /// <summary>
    /// Returns the number that tells the client-side time formatter which pattern to use:
    /// the TimePickerTimeFormat value times two, plus one when seconds are shown.
    /// So 0/1 are the culture's short/long time, 2/3 the 12 hour clock, 4/5 the 24 hour clock and
    /// 6/7 a duration, each without/with seconds.
    /// </summary>
    public static int GetFmtTimePatternID(TimePickerTimeFormat pTimeFormat, bool pShowSeconds)
    {
      return Convert.ToInt32(pTimeFormat) * 2 + (pShowSeconds ? 1 : 0);
    }

    #endregion
  }
}
