/*
 * Drives the DateTime.aspx page of the shared Site fixture through Browser objects and checks each
 * date and time control's markup, hidden fields and reported server events. Some Browsers are
 * plain and post back through __EVENTTARGET and __EVENTARGUMENT. Others are built with Site.Gecko,
 * get the scripted rendering and post the hidden fields that script would fill. Events reads the
 * page's Events element, where each event ends with a semicolon, so one assertion checks both
 * which events fired and their order. Each test first Gets the page, and later assertions depend
 * on the state left by earlier postbacks on the same Browser.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Security.Tests
{
  /// <summary>
  /// Joining the "Site" collection lets xUnit give the one Site fixture to every class in it, and
  /// stops those classes from running in parallel with each other.
  /// </summary>
  [Collection("Site")]
  public class DateTimeTests
  {
    readonly Site fSite;
    public DateTimeTests(Site pSite) { fSite = pSite; }

    /// <summary>
    /// Captures the text after id="Events"&gt; up to the next '&lt;'. Both an empty element and a
    /// missing one give "", which is what the tests expect when no event fires.
    /// </summary>
    static string Events(Reply pReply)
    {
      return Regex.Match(pReply.Body, "id=\"Events\">([^<]*)").Groups[1].Value;
    }

    [Fact]
    public void CalendarSelectsAndMovesTheMonth()
    {
      // A Browser built without a user agent gets the unscripted rendering, where each day is a
      // __doPostBack link.
      var lBrowser = new Browser(fSite);
      Reply lPage = lBrowser.Get("DateTime.aspx");
      // The link passes the date without zero padding (2024-3-20), while the event reports it as
      // yyyy-MM-dd (2024-03-20).
      Assert.Contains("<a style='text-decoration:none;' href=\"javascript:__doPostBack('Cal1','2024-3-20')\">20</a>", lPage.Body);

      lPage = lBrowser.PostBack("__EVENTTARGET", "Cal1", "__EVENTARGUMENT", "2024-3-20");
      Assert.Equal("Cal1 SelectedDateChanged 2024-03-20;", Events(lPage));
      // &#39; is the encoded quote that ends the date argument inside the selected cell's link.
      Assert.Matches("class=\"DES_CalDay DES_CalSelected\"[^>]*2024-3-20&#39;", lPage.Body);

      // Moving the month only raises MonthViewChanged; the selection survives, so _PrevMonth back
      // to March shows the 20th still marked.
      lPage = lBrowser.PostBack("__EVENTTARGET", "Cal1", "__EVENTARGUMENT", "_NextMonth");
      Assert.Equal("Cal1 MonthViewChanged;", Events(lPage));
      Assert.Contains("April 2024", lPage.Body);
      lPage = lBrowser.PostBack("__EVENTTARGET", "Cal1", "__EVENTARGUMENT", "_PrevMonth");
      Assert.Equal("Cal1 MonthViewChanged;", Events(lPage));
      Assert.Matches("class=\"DES_CalDay DES_CalSelected\"[^>]*2024-3-20&#39;", lPage.Body);

      // For the scripting browser the selection travels in the hidden field Cal1_SelDate as
      // year|month|day without padding, 2024|3|15 at first.
      var lGecko = new Browser(fSite, Site.Gecko);
      lPage = lGecko.Get("DateTime.aspx");
      Assert.Equal("2024|3|15", lPage.Field("Cal1_SelDate"));
      // ShowSelectedDateControlID names the DateTextBox Dtb1, which the calendar's script updates.
      Assert.Contains("OSC:DES_CALUpdateOther,C2UID:'Dtb1',DPC2U:'MM/dd/yyyy',DFC2U:0", lPage.Body);
      // DES_JSE is filled in by the page's script in a browser that runs it.
      lPage = lGecko.PostBack("DES_JSE", "1", "Cal1_SelDate", "2024|3|22", "Cal1_MonthView", "2024|5");
      // One postback that changes both fields raises both events, the selection first and then the
      // month view.
      Assert.Equal("Cal1 SelectedDateChanged 2024-03-22;Cal1 MonthViewChanged;", Events(lPage));
      Assert.Equal("2024|5", lPage.Field("Cal1_MonthView"));
    }

    [Fact]
    public void MonthYearPickerTakesThePostedMonthAndYear()
    {
      var lBrowser = new Browser(fSite);
      Reply lPage = lBrowser.Get("DateTime.aspx");
      // The month links pass a zero-based index: M6 gives July, reported as 7/2024 with the date
      // 2024-07-01.
      Assert.Contains("href=\"javascript:__doPostBack(&#39;Myp1&#39;,&#39;M6&#39;)\"", lPage.Body);
      lPage = lBrowser.PostBack("__EVENTTARGET", "Myp1", "__EVENTARGUMENT", "M6");
      Assert.Equal("Myp1 SelectedDateChanged 7/2024 2024-07-01;", Events(lPage));
      // Y2026 changes only the year and keeps July from the postback before.
      lPage = lBrowser.PostBack("__EVENTTARGET", "Myp1", "__EVENTARGUMENT", "Y2026");
      Assert.Equal("Myp1 SelectedDateChanged 7/2026 2026-07-01;", Events(lPage));

      var lGecko = new Browser(fSite, Site.Gecko);
      lPage = lGecko.Get("DateTime.aspx");
      // The scripted picker's hidden month is one-based: "3" for March, and posting 11 below gives
      // 11/2025.
      Assert.Equal("3", lPage.Field("Myp1_Month"));
      lPage = lGecko.PostBack("DES_JSE", "1", "Myp1_Year", "2025", "Myp1_Month", "11");
      Assert.Equal("Myp1 SelectedDateChanged 11/2025 2025-11-01;", Events(lPage));
    }

    [Fact]
    public void TimePickerTakesThePostedTime()
    {
      // The TimePicker renders only for a scripting browser.
      var lGecko = new Browser(fSite, Site.Gecko);
      Reply lPage = lGecko.Get("DateTime.aspx");
      // The cell text comes from the item's time of day, and Tp1_1 is the item whose value is
      // 09:30.
      Assert.Contains("<td id=\"Tp1_1\" class=\"DES_TPTimeCell\" align=\"right\" style=\"width:33%;\">09:30</td>", lPage.Body);
      // The argument is seconds since midnight: 34200 = 9 × 3600 + 30 × 60, which is 09:30:00.
      lPage = lGecko.PostBack("DES_JSE", "1", "__EVENTTARGET", "Tp1", "__EVENTARGUMENT", "34200");
      Assert.Equal("Tp1 SelectedTimeChanged 09:30:00;", Events(lPage));
      // The hidden Tp1_Time field keeps that seconds value, so a later post of the field alone can
      // change the time.
      Assert.Equal("34200", lPage.Field("Tp1_Time"));
      // This postback names no event target; the changed field alone raises the event, with 36000
      // = 10 × 3600 giving 10:00:00.
      lPage = lGecko.PostBack("Tp1_Time", "36000");
      Assert.Equal("Tp1 SelectedTimeChanged 10:00:00;", Events(lPage));
    }

    [Fact]
    public void MultiSelectionCalendarTogglesGroupsUpToTheMaximum()
    {
      // The page's script builds these arguments; MaximumSelectedDates is 8 and March 2024 is in view.
      var lGecko = new Browser(fSite, Site.Gecko);
      lGecko.Get("DateTime.aspx");
      // ToggleWeek with the 10th selects that week, the 10th to the 16th, which is 7 dates.
      Reply lPage = lGecko.PostBack("DES_JSE", "1", "__EVENTTARGET", "Msc1", "__EVENTARGUMENT", "ToggleWeek|2024|3|10");
      Assert.Equal("Msc1 7: 10 11 12 13 14 15 16;", Events(lPage));
      // ToggleDOW 5 toggles the Fridays of March in .NET's DayOfWeek numbering. Only the 1st is
      // added before the cap of 8 dates is reached; the 15th is already selected.
      lPage = lGecko.PostBack("__EVENTTARGET", "Msc1", "__EVENTARGUMENT", "ToggleDOW|2024|3|5");
      Assert.Equal("Msc1 8: 1 10 11 12 13 14 15 16;", Events(lPage));
      // _Clear empties the selection, and the event reports a count of 0 with no days.
      lPage = lGecko.PostBack("__EVENTTARGET", "Msc1", "__EVENTARGUMENT", "_Clear");
      Assert.Equal("Msc1 0:;", Events(lPage));
      // Toggling the whole month adds days from the 1st upward and stops at the eighth date.
      lPage = lGecko.PostBack("__EVENTTARGET", "Msc1", "__EVENTARGUMENT", "ToggleMonth|2024|3");
      Assert.Equal("Msc1 8: 1 2 3 4 5 6 7 8;", Events(lPage));
    }

    [Fact]
    public void QuickDateMenuPostsTheChosenItemOnce()
    {
      var lGecko = new Browser(fSite, Site.Gecko);
      Reply lPage = lGecko.Get("DateTime.aspx");
      // The hidden value is empty until a menu item's script writes "index|text" into it just
      // before posting OnSelection.
      Assert.Equal("", lPage.Field("Qdm1_Val"));
      // The quotes are escaped with backslashes because this script sits inside a string in the
      // rendered page.
      Assert.Contains("DES_GetById(\\'Qdm1_Val\\').value=\\'2|Tomorrow\\';__doPostBack(\\'Qdm1\\',\\'OnSelection\\')", lPage.Body);
      lPage = lGecko.PostBack("DES_JSE", "1", "Qdm1_Val", "2|Tomorrow", "__EVENTTARGET", "Qdm1", "__EVENTARGUMENT", "OnSelection");
      // The server splits the posted value at '|' into the item's index and text. Exactly one
      // event in the list shows the choice was raised once.
      Assert.Equal("Qdm1 OnSelection 2 Tomorrow;", Events(lPage));
    }

    [Fact]
    public void SpecialDatesShowAndUnselectableDatesAreRefused()
    {
      var lBrowser = new Browser(fSite);
      Reply lPage = lBrowser.Get("DateTime.aspx");
      // Unselectable special dates get class DES_SDUnselectable1, a title from their label and no
      // postback link. The 25th and 31st come from different entries, and the 22nd from the Sunday
      // rule.
      Assert.Contains("<td id=\"Cal2_25\" title=\"Inventory day\" class=\"DES_SDUnselectable1\"", lPage.Body);
      Assert.Contains("<td id=\"Cal2_31\" title=\"Spring break\" class=\"DES_SDUnselectable1\"", lPage.Body);
      Assert.Contains("<td id=\"Cal2_22\" title=\"Closed on Sundays\" class=\"DES_SDUnselectable1\"", lPage.Body);
      // A selectable special date keeps its __doPostBack link and uses the DES_SDSelectable2
      // class.
      Assert.Matches("<td id=\"Cal2_13\" title=\"Holiday\" class=\"DES_SDSelectable2\"[^>]*__doPostBack", lPage.Body);

      // Cal2's TodaysDate is the unselectable 2024-03-20; Cal1 has none, so its _Today is the real today.
      lPage = lBrowser.PostBack("__EVENTTARGET", "Cal2", "__EVENTARGUMENT", "_Today");
      // No event is raised, and the earlier selection 2024|3|12 stays in the hidden field.
      Assert.Equal("", Events(lPage));
      Assert.Equal("2024|3|12", lPage.Field("Cal2_SelDate"));
      lPage = lBrowser.PostBack("__EVENTTARGET", "Cal1", "__EVENTARGUMENT", "_Today");
      // StartsWith allows for more events after the first; the date is the test machine's current
      // day.
      Assert.StartsWith("Cal1 SelectedDateChanged " + System.DateTime.Today.ToString("yyyy-MM-dd") + ";", Events(lPage));

      // The 26th lies in the Spring break range (25th to 27th), so the validator names that label
      // in its message.
      lPage = lBrowser.PostBack("Dtb2", "3/26/2024", "Submit", "Submit");
      Assert.Contains("<span class='DESVALRuntimeToken'>Spring break</span> cannot be chosen.", lPage.Body);
      lPage = lBrowser.PostBack("Dtb2", "3/21/2024", "Submit", "Submit");
      // The message's closing spans are absent, so no refusal is rendered for the 21st.
      Assert.DoesNotContain("cannot be chosen.</span></span>", lPage.Body);
      // Sd1's DayOfWeekConflictRule is AlwaysDate, so the selectable date on Sunday the 10th wins over "Closed on Sundays".
      lPage = lBrowser.PostBack("Dtb2", "3/10/2024", "Submit", "Submit");
      Assert.DoesNotContain("cannot be chosen.</span></span>", lPage.Body);

      var lGecko = new Browser(fSite, Site.Gecko);
      lPage = lGecko.Get("DateTime.aspx");
      // A date range is written with SD and ED in year|month|day form, without padding, and
      // Sel:false marks it unselectable.
      Assert.Contains("{SD:'2024|3|25',ED:'2024|3|27',Sel:false,Lbl:'Spring break'}", lPage.Body);
      // The unselectable date on the annual Holiday of 2025 wins over it.
      Assert.Contains("{SD:'2025|3|8',Sel:false,Lbl:'Stocktaking'}", lPage.Body);
      // The client validator for Dtb2 points to the special dates Sd1, so the script can refuse
      // the same dates in the browser.
      Assert.Matches("IDToEval:'Dtb2'[^;]*SDId:'Sd1'", lPage.Body);
    }

    [Fact]
    public void PopupsRenderTheirToggleAndPanelAndTimesAreChecked()
    {
      var lGecko = new Browser(fSite, Site.Gecko);
      Reply lPage = lGecko.Get("DateTime.aspx");
      // Both DateTextBoxes open the one shared popup calendar.
      Assert.Contains("<img id=\"Dtb2_PU_TG\" class=\"DES_CalPopup\" onclick=\"javascript: DES_BDATPopup(&#39;Dtb2&#39;);\"", lPage.Body);
      Assert.Contains("<div id=\"Dtb1_PU_PN\" class=\"DES_CalControl\"", lPage.Body);
      Assert.Matches("IDToEval:'Dtb2'[^;]*PUID:'Dtb1_PU_PN'", lPage.Body);
      Assert.Contains("<img id=\"Mytb1_PU_TG\" class=\"DES_MYPPopup\"", lPage.Body);
      Assert.Contains("<div id=\"Mytb1_PU_PN\" class=\"DES_MYPControl\"", lPage.Body);
      Assert.Contains("<img id=\"Todtb1_PU_TG\" class=\"DES_TPPopup\"", lPage.Body);
      Assert.Contains("<div id=\"Todtb1_PU_PN\" class=\"DES_TPControl\"", lPage.Body);

      lPage = lGecko.PostBack("DES_JSE", "1", "Todtb1", "9:40 AM", "Submit", "Submit");
      Assert.Contains("<span style='visibility:inherit' class='DESVALErrorText'  id='Utv1'><span id='Utv1_Txt'>Pick a listed time.</span>", lPage.Body);
      // The picker lists only the page's times, 9:00 to 11:00.
      lPage = lGecko.PostBack("DES_JSE", "1", "Todtb1", "2:00 PM", "Submit", "Submit");
      Assert.Contains("<span style='visibility:inherit' class='DESVALErrorText'  id='Utv1'><span id='Utv1_Txt'>Pick a listed time.</span>", lPage.Body);
      lPage = lGecko.PostBack("Todtb1", "9:30 AM", "Submit", "Submit");
      Assert.Equal("09:30", lPage.Field("Todtb1"));
      Assert.Contains("<span style='visibility:hidden' class='DESVALErrorText'  id='Utv1'>", lPage.Body);
    }

    [Fact]
    public void FormatterColumnsRaiseTheCalendarCommand()
    {
      var lBrowser = new Browser(fSite);
      Reply lPage = lBrowser.Get("DateTime.aspx");
      // Each formatter column renders a button whose argument is "SDOC|command|value", and return
      // false keeps the button from submitting the form itself.
      Assert.Contains("<input type='submit' onclick='__doPostBack(&quot;Cal3&quot;,&quot;SDOC|Book|morning&quot;); return false;' value='Book'/>", lPage.Body);
      Assert.Contains("onclick='__doPostBack(&quot;Cal3&quot;,&quot;SDOC|Cancel|morning&quot;); return false;'", lPage.Body);
      // The header's alignment joins the style attribute of its tag, not a second one.
      Assert.Contains("<div style='text-align:center;width:100%;' >Slots</div>", lPage.Body);
      lPage = lBrowser.PostBack("__EVENTTARGET", "Cal3", "__EVENTARGUMENT", "SDOC|Book|morning");
      // The server splits that argument and raises Command with the command name and the value.
      Assert.Equal("Cal3 Command Book morning;", Events(lPage));
    }
  }
}
