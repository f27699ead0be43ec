/*
 * Drives the TextBoxes.aspx page through a Browser built on the shared Site fixture and checks how
 * each text box control reformats, parses and validates what was posted. Each test first gets the
 * page, then posts field name/value pairs back. PostIn adds the Submit button pair so the submit
 * click runs. Span and Reply.Field read the page's answer back out of the HTML. Where the output
 * depends on the culture, expected texts are built from CultureInfo, so the asserts hold for both
 * en-US and de-DE. The last test compares the markup a scripting browser gets with what a plain
 * browser gets.
 */
using System;
using System.Globalization;
using Xunit;

namespace Security.Tests
{
  /// <summary>
  /// Joins the "Site" collection, so xUnit runs this class and the other classes in that collection
  /// one after another, never in parallel, against the one shared fixture.
  /// </summary>
  [Collection("Site")]
  public class TextBoxTests
  {
    /// <summary>
    /// The fixture every Browser in this class is built on; xUnit passes it in through the
    /// constructor.
    /// </summary>
    readonly Site fSite;
    public TextBoxTests(Site pSite) { fSite = pSite; }

    /// <summary>The text of the span with the id pId, as the page wrote it.</summary>
    static string Span(Reply pReply, string pId)
    {
      // Matches only a span whose text contains no '<', so a nested element makes the lookup fail
      // and return null. pId goes into the pattern unescaped, so it must be a plain id with no
      // regex characters.
      var lMatch = System.Text.RegularExpressions.Regex.Match(pReply.Body, "<span id=\"" + pId + "\">([^<]*)</span>");
      // HTML-decodes the captured text so asserts compare plain characters, e.g. "&amp;" becomes
      // "&". Null means the span was not found.
      return lMatch.Success ? System.Net.WebUtility.HtmlDecode(lMatch.Groups[1].Value) : null;
    }

    /// <summary>Gets the page (in pCulture when given), then posts pFields back with the Submit button.</summary>
    Reply Post(params string[] pFields) { return PostIn(null, pFields); }

    /// <summary>
    /// Each call starts a new Browser, so nothing carries over from an earlier post. The culture
    /// goes only on the query string of the first GET.
    /// </summary>
    Reply PostIn(string pCulture, params string[] pFields)
    {
      var lBrowser = new Browser(fSite);
      lBrowser.Get("TextBoxes.aspx" + (pCulture != null ? "?culture=" + pCulture : ""));
      // Two slots more than the caller's pairs, for the button. For example, 2 entries become 4:
      // name, value, "SubmitButton", "Submit".
      var lFields = new string[pFields.Length + 2];
      pFields.CopyTo(lFields, 0);
      lFields[pFields.Length] = "SubmitButton";
      lFields[pFields.Length + 1] = "Submit";
      return lBrowser.PostBack(lFields);
    }

    [Fact]
    public void IntegerTextBoxReformatsParsesAndChecksItsRange()
    {
      // A plain "1234" comes back grouped as "1,234", and both readings of the value agree on
      // 1234.
      Reply lPage = Post("IntegerBox", "1234");
      Assert.Equal("1,234", lPage.Field("IntegerBox"));
      Assert.Equal("1234 or 1234", Span(lPage, "IntegerResult"));
      Assert.Equal("changed", Span(lPage, "IntegerChanged"));
      Assert.DoesNotContain("Integer out of range.", lPage.Body);

      // Unparsable text yields "invalid" in the result span, with 0 as the second reading.
      lPage = Post("IntegerBox", "abc");
      Assert.Equal("invalid or 0", Span(lPage, "IntegerResult"));
      // The Bindable properties give null for unparsable text, as for blank text.
      Assert.Equal("null null null", Span(Post("IntegerBox", "abc", "DecimalBox", "x", "PercentBox", "y"), "BindableResult"));

      // 0 and 5001 both trip the range message, so the allowed range lies between them.
      Assert.Contains("Integer out of range.", Post("IntegerBox", "0").Body);
      Assert.Contains("Integer out of range.", Post("IntegerBox", "5001").Body);
    }
  
    [Fact]
    public void DateTextBoxParsesByItsFormatAndThePageCulture()
    {
      // Both date boxes post the same date in different forms. The abbreviated box rewrites its
      // text in its own "Mar 7, 2024" form.
      Reply lPage = Post("DateBox", "3/7/2024", "AbbreviatedDateBox", "march 7 2024");
      Assert.Equal("3/7/2024", lPage.Field("DateBox"));
      Assert.Equal("2024-03-07", Span(lPage, "DateResult"));
      Assert.Equal("Mar 7, 2024", lPage.Field("AbbreviatedDateBox"));
      Assert.Equal("2024-03-07", Span(lPage, "AbbreviatedDateResult"));
      Assert.DoesNotContain("Date out of range.", lPage.Body);

      // Without separators "0307" splits as month and day; the year comes from TodaysDate (2024-06-15).
      lPage = Post("DateBox", "0307");
      Assert.Equal("3/7/2024", lPage.Field("DateBox"));
      Assert.Equal("2024-03-07", Span(lPage, "DateResult"));
      // The abbreviated box sets no TodaysDate, so a missing year is today's.
      Assert.Equal("Mar 7, " + DateTime.Today.Year, Post("AbbreviatedDateBox", "mar 7").Field("AbbreviatedDateBox"));

      // Text that is not a date is reported as invalid rather than out of range.
      Assert.Equal("invalid", Span(Post("DateBox", "abc"), "DateResult"));
      // The dates just either side of 2024, 12/31/2023 and 1/1/2025, fall out of the box's range.
      Assert.Contains("Date out of range.", Post("DateBox", "12/31/2023").Body);
      Assert.Contains("Date out of range.", Post("DateBox", "1/1/2025").Body);

      // With de-DE's own separator, the digits 3, 7, 2024 are read day first, giving 3 July rather
      // than 7 March.
      var lGerman = new CultureInfo("de-DE");
      lPage = PostIn("de-DE", "DateBox", "3" + lGerman.DateTimeFormat.DateSeparator + "7" + lGerman.DateTimeFormat.DateSeparator + "2024");
      // The expected text comes from the runtime's de-DE short date pattern, not a fixed literal,
      // so it matches whatever pattern that culture has.
      Assert.Equal(new DateTime(2024, 7, 3).ToString(lGerman.DateTimeFormat.ShortDatePattern, lGerman), lPage.Field("DateBox"));
      Assert.Equal("2024-07-03", Span(lPage, "DateResult"));
    }
  
    [Fact]
    public void DecimalCurrencyAndPercentBoxesFollowThePageCulture()
    {
      // Runs the same posts under each culture. Every input is built from that culture's decimal
      // separators, so the page reads them as the same numbers.
      foreach (string lName in new[] { "en-US", "de-DE" })
      {
        var lCulture = new CultureInfo(lName);
        NumberFormatInfo lFormat = lCulture.NumberFormat;
        Reply lPage = PostIn(lName, "DecimalBox", "1234" + lFormat.NumberDecimalSeparator + "5",
          "CurrencyBox", "-1234" + lFormat.CurrencyDecimalSeparator + "5",
          "WholeCurrencyBox", "1234" + lFormat.CurrencyDecimalSeparator + "56",
          "PercentBox", "12" + lFormat.PercentDecimalSeparator + "5");
        // Field texts are compared with .NET's own formatting of the expected value, e.g.
        // "1,234.5" for N1 under en-US. The result spans stay the same in both cultures.
        Assert.Equal(1234.5.ToString("N1", lCulture), lPage.Field("DecimalBox"));
        Assert.Equal("1234.5 1234.5", Span(lPage, "DecimalResult"));
        // The negative amount takes the culture's CurrencyNegativePattern, e.g. "($1,234.50)" under Mono's en-US.
        Assert.Equal((-1234.5m).ToString("C", lCulture), lPage.Field("CurrencyBox"));
        Assert.Equal("-1234.50", Span(lPage, "CurrencyResult"));
        // 1234.56 comes back as 1234, not 1235, so the fraction is cut off rather than rounded, in
        // both the text and the value.
        Assert.Equal("1234", lPage.Field("WholeCurrencyBox"));
        Assert.Equal("1234", Span(lPage, "WholeCurrencyResult"));
        // The box shows 0.125 as the culture's P1 text for 12.5 percent, while the result span
        // holds the percent number 12.5, not 0.125.
        Assert.Equal(0.125.ToString("P1", lCulture), lPage.Field("PercentBox"));
        Assert.Equal("12.5", Span(lPage, "PercentResult"));
      }
      // MaxDecimalPlaces="2" on the decimal box and "1" on the percent box.
      Reply lTooPrecise = Post("DecimalBox", "1.234", "PercentBox", "12.55");
      // "1.234" has three places against the decimal box's limit of two, and "12.55" has two
      // against the percent box's limit of one, so both fail.
      Assert.Equal("invalid", Span(lTooPrecise, "DecimalResult"));
      Assert.Equal("invalid", Span(lTooPrecise, "PercentResult"));

      // The PageManager's MoreCultureInfo adds "-" as a date separator and a CenturyBreak of 30.
      Assert.Equal("2024-03-05", Span(Post("DateBox", "3-5-24"), "DateResult"));
      // Year 31 lies past the break of 30 and lands in the 1900s. The year 24 in the line above
      // lands in the 2000s.
      Assert.Equal("1931-03-05", Span(Post("DateBox", "3-5-31"), "DateResult"));
    }
  
    [Fact]
    public void TextBoxAppliesConvertCaseAndValueWhenBlankToThePostedText()
    {
      Reply lPage = Post("NameBox", "abc");
      // The posted "abc" is upper-cased both in the re-rendered value and in the text code reads.
      // The match also pins maxlength at 5.
      Assert.Contains("value=\"ABC\" maxlength=\"5\" name=\"NameBox\"", lPage.Body);
      Assert.Equal("[ABC]", Span(lPage, "TextResult"));

      // A browser without scripts posts the ValueWhenBlank text back; code sees a blank box, the page shows it again.
      lPage = Post("NameBox", "(code)");
      Assert.Equal("[]", Span(lPage, "TextResult"));
      Assert.Equal("(code)", lPage.Field("NameBox"));
    }
  
    [Fact]
    public void FilteredTextBoxIsValidFollowsItsCharacterSet()
    {
      // PhoneBox allows Digits and OtherCharacters "-"; NoDigitsBox excludes Digits.
      Assert.Equal("True True", Span(Post("PhoneBox", "555-1234", "NoDigitsBox", "Joe"), "FilteredResult"));
      // 'x' is outside PhoneBox's set and '3' is a digit, which NoDigitsBox excludes, so both
      // report False.
      Assert.Equal("False False", Span(Post("PhoneBox", "555x", "NoDigitsBox", "Jo3"), "FilteredResult"));
    }
  
    [Fact]
    public void TimeOfDayAndDurationBoxesGiveTimeValueAndTimeAsHours()
    {
      Reply lPage = Post("TimeBox", "2:30 pm", "DurationBox", "1:30");
      // The time box re-renders 14:30 in the en-US short time form. The duration "1:30" reads as
      // 1.5 hours.
      Assert.Equal(new DateTime(2024, 1, 1, 14, 30, 0).ToString("t", new CultureInfo("en-US")), lPage.Field("TimeBox"));
      Assert.Equal("14:30:00", Span(lPage, "TimeResult"));
      Assert.Equal("1:30", lPage.Field("DurationBox"));
      Assert.Equal("01:30:00 1.5", Span(lPage, "DurationResult"));

      // A period in a duration is a decimal fraction of hours; a time of day must stay under 24 hours.
      lPage = Post("TimeBox", "25:00", "DurationBox", "2.5");
      Assert.Equal("invalid", Span(lPage, "TimeResult"));
      // 2.5 hours is written back in the hours:minutes form as "2:30".
      Assert.Equal("2:30", lPage.Field("DurationBox"));
      Assert.Equal("02:30:00 2.5", Span(lPage, "DurationResult"));

      // The period stays the decimal point where the culture groups thousands with it.
      lPage = PostIn("de-DE", "TimeBox", "9.5", "DurationBox", "2.5");
      // Under de-DE, "9.5" is read as nine and a half hours (09:30), not as the grouped number 95.
      Assert.Equal("09:30:00", Span(lPage, "TimeResult"));
      Assert.Equal("02:30:00 2.5", Span(lPage, "DurationResult"));
    }
  
    [Fact]
    public void AnniversaryAndMonthYearBoxesTakeMonthAndDayOrMonthAndYear()
    {
      // Four digits with no separator split into two pairs. 0307 becomes month 3, day 7. 0324
      // becomes month 3 and two-digit year 24, which gives 2024.
      Reply lPage = Post("AnniversaryBox", "0307", "MonthYearBox", "0324");
      Assert.Equal("3/7", lPage.Field("AnniversaryBox"));
      Assert.Equal("03-07", Span(lPage, "AnniversaryResult"));
      Assert.Equal("3/2024", lPage.Field("MonthYearBox"));
      Assert.Equal("2024-03", Span(lPage, "MonthYearResult"));

      // February has no 30th day and there is no month 13, so both boxes report invalid.
      lPage = Post("AnniversaryBox", "2/30", "MonthYearBox", "13/2024");
      Assert.Equal("invalid", Span(lPage, "AnniversaryResult"));
      Assert.Equal("invalid", Span(lPage, "MonthYearResult"));
    }
  
    [Fact]
    public void MultiSegmentDataEntryJoinsSplitsAndValidatesItsSegments()
    {
      // The four segments are joined with separators for display and without them as raw text:
      // "+44", "800", "555", "0199" give "+44 (800) 555-0199" and "+448005550199".
      Reply lPage = Post("PhoneEntry_1", "+44", "PhoneEntry_2", "800", "PhoneEntry_3", "555", "PhoneEntry_4", "0199");
      Assert.Equal("[+44 (800) 555-0199] [+448005550199]", Span(lPage, "PhoneResult"));
      Assert.DoesNotContain("Phone incomplete.", lPage.Body);

      // The last segment has MinLength 4 and is left blank.
      lPage = Post("PhoneEntry_1", "+1", "PhoneEntry_2", "800", "PhoneEntry_3", "555", "PhoneEntry_4", "");
      Assert.Contains("Phone incomplete.", lPage.Body);

      // The button's code sets Text = "+44 (800) 555-0199", which fills each segment.
      var lBrowser = new Browser(fSite);
      lBrowser.Get("TextBoxes.aspx");
      lPage = lBrowser.PostBack("FillPhoneButton", "Fill phone");
      // The first segment renders as a drop-down, so its value shows as the selected option rather
      // than a field value.
      Assert.Contains("<option selected=\"selected\" value=\"+44\">", lPage.Body);
      Assert.Equal("800", lPage.Field("PhoneEntry_2"));
      Assert.Equal("555", lPage.Field("PhoneEntry_3"));
      Assert.Equal("0199", lPage.Field("PhoneEntry_4"));
    }
  
    [Fact]
    public void ScriptingBrowserGetsKeyFilterSpinnerPopupCalendarAndCounter()
    {
      // A Browser made with Site.Gecko gets the script calls and extra markup that each control
      // adds. The asserts pin them by their exact text.
      string lBody = new Browser(fSite, Site.Gecko).Get("TextBoxes.aspx").Body;
      // IntegerBox's key filter allows digits, the minus sign and the comma.
      Assert.Contains("DES_InitKey({CID:'IntegerBox',Fltr:'1234567890-,'", lBody);
      Assert.Contains("<table id='IntegerBox_Spin' class='DES_SpinnerTable'", lBody);
      Assert.Contains("DES_InitSpinners(new Array({CID:'IntegerBox',SID:'IntegerBox_Spin'", lBody);
      Assert.Contains("id=\"DateBox_PU_TG\" class=\"DES_CalPopup\" onclick=\"javascript: DES_BDATPopup(&#39;DateBox&#39;);\"", lBody);
      Assert.Contains("<span id=\"NameCounter\" class=\"DES_TCCNormal\"></span>", lBody);
      Assert.Contains("DES_TCOInit({id:'NameCounter',Tid:'NameBox'", lBody);
      Assert.Contains("<label for=\"NameBox\" id=\"NameLabel\">Code:</label>", lBody);

      // Without scripts there is no spinner, popup or counter; the label stays.
      lBody = new Browser(fSite).Get("TextBoxes.aspx").Body;
      Assert.DoesNotContain("IntegerBox_Spin", lBody);
      Assert.DoesNotContain("DateBox_PU_TG", lBody);
      Assert.DoesNotContain("NameCounter", lBody);
      // The label does not depend on scripts, so it renders in both pages.
      Assert.Contains("<label for=\"NameBox\" id=\"NameLabel\">Code:</label>", lBody);
    }
  }
}
