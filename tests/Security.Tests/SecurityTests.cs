/*
 * Drives the example site's security pages through Browser against the shared Site host, and
 * checks both the rendered page and what the site writes under App_Data. Most tests post a unique
 * marker from Mark along with their input, then find their own log record by that marker among the
 * records that other tests wrote. Record splits the joined daily log files at the end-of-record
 * line, Code reads the "Error Code" number from the matching record, and RuleCode does a GET and
 * both checks in one call. Shows tells whether a validator's error is visible by reading its
 * inline visibility style.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Security.Tests
{
  /// <summary>Input security on Security.aspx, SecurityRules.aspx and SecurityLogin.aspx (settings in Global.asax, web.config and DES/Security Config Files/).</summary>
  [Collection("Site")]
  public class SecurityTests
  {
    /// <summary>
    /// One host is shared by every class in the "Site" collection, so the logs, the attack counts
    /// and the reports also hold what other tests caused.
    /// </summary>
    readonly Site fSite;
    public SecurityTests(Site pSite) { fSite = pSite; }

    /// <summary>A value no other test posts, to find this test's record among the others.</summary>
    static string Mark() { return "mk" + Guid.NewGuid().ToString("N").Substring(0, 10); }

    /// <summary>True when the validator with this ID shows its error.</summary>
    static bool Shows(Reply pPage, string pValidatorID)
    {
      // The pattern needs visibility:inherit ahead of the id inside the same tag; a validator
      // whose error is hidden renders visibility:hidden and does not match. The ID goes into the
      // pattern unescaped, so it must be a plain identifier.
      return Regex.IsMatch(pPage.Body, "visibility:inherit'[^>]*id='" + pValidatorID + "'");
    }

    /// <summary>Text of the files that match pPattern in the App_Data folder pFolder, each opened while the site may write.</summary>
    string ReadFiles(string pFolder, string pPattern)
    {
      // If the site has not created the folder yet, callers get "" and so see no records, instead
      // of an exception.
      string lFolder = Path.Combine(fSite.SiteFolder, "App_Data", pFolder);
      if (!Directory.Exists(lFolder))
        return "";
      // The files are joined in the order GetFiles returns them, with nothing added between them.
      return string.Concat(Directory.GetFiles(lFolder, pPattern).Select(lFile =>
      {
        // FileShare.ReadWrite lets the open succeed while the site still holds the log open for
        // writing; an open that allows only other readers would conflict with that writer.
        using (var lStream = new FileStream(lFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        using (var lReader = new StreamReader(lStream))
          return lReader.ReadToEnd();
      }));
    }

    /// <summary>The log record (Log&lt;yyyyMMdd&gt;.txt in App_Data/Logs) that holds pMark, or null.</summary>
    string Record(string pMark)
    {
      // Returns the first piece that contains the marker, or null when none does; the NoLogging
      // case relies on that null.
      return Regex.Split(ReadFiles("Logs", "Log????????.txt"), "--- END OF RECORD ---").FirstOrDefault(lRecord => lRecord.Contains(pMark));
    }

    /// <summary>The error code of the log record that holds pMark.</summary>
    int Code(string pMark)
    {
      // With no record, or no "Error Code:" line, the group is empty and int.Parse throws, so the
      // test fails here instead of comparing a made-up code.
      return int.Parse(Regex.Match(Record(pMark) ?? "", @"Error Code: (\d+)").Groups[1].Value);
    }

    /// <summary>GETs pPath and tells whether RulesGuard refused it, with the error code of its record.</summary>
    int RuleCode(Browser pBrowser, string pPath)
    {
      string lMark = Mark();
      // The marker travels as an extra m parameter, joined with "&" or "?" depending on whether
      // the path already has a query string.
      Reply lPage = pBrowser.Get(pPath + (pPath.Contains("?") ? "&" : "?") + "m=" + lMark);
      // The refusal must show on the page before the code is read, so a rule that logs without
      // refusing still fails the test.
      Assert.True(Shows(lPage, "RulesGuard"));
      return Code(lMark);
    }

    [Fact]
    public void PageSecurityValidatorFindsInjectionInAnyPostedField()
    {
      var lBrowser = new Browser(fSite, Site.Gecko);
      lBrowser.Get("Security.aspx");
      // PostBack resends the hidden fields of the last reply, so each postback continues from the
      // page the previous one returned.
      Reply lPage = lBrowser.PostBack("CommentBox", "x' or 1=1 --", "SubmitButton", "Submit");
      Assert.True(Shows(lPage, "PageGuard"));
      Assert.Contains("The page was refused: it contains an attack.", lPage.Body);
      lPage = lBrowser.PostBack("CommentBox", "<script>alert(1)</script>", "SubmitButton", "Submit");
      Assert.True(Shows(lPage, "PageGuard"));
      lPage = lBrowser.PostBack("CommentBox", "Ordinary text", "SubmitButton", "Submit");
      Assert.Equal(200, lPage.Status);
      Assert.DoesNotContain("The page was refused", lPage.Body);
    }

    [Fact]
    public void AttacksAndErrorsAreLoggedToTheDailyFileAndTheEventLog()
    {
      string lMark = Mark();
      var lBrowser = new Browser(fSite, Site.Gecko);
      lBrowser.Get("Security.aspx");
      lBrowser.PostBack("CommentBox", "x' or 1=1 -- " + lMark, "SubmitButton", "Submit");
      string lRecord = Record(lMark);
      Assert.NotNull(lRecord);
      Assert.Contains("SQL Injection Attack", lRecord);
      Assert.Contains("IP Address: 127.0.0.1", lRecord);
      Assert.Contains("Field: CommentBox", lRecord);
      Assert.Contains("Error Code: 201", lRecord);
      Assert.Contains("Error Details: Common hacking pattern", lRecord);
      Assert.Contains("x' or 1=1 -- " + lMark, lRecord);
      // Site points Mono's EventLog at this folder, which gets one file per entry; Single demands
      // exactly one entry that holds the marker.
      string lEvent = Directory.GetFiles(Path.Combine(fSite.SiteFolder, "App_Data", "EventLog"), "*.log", SearchOption.AllDirectories)
        .Select(File.ReadAllText).Single(lText => lText.Contains(lMark));
      Assert.Contains("Source: Security example", lEvent);
      Assert.Contains("Error Code: 201", lEvent);

      // Application_Error hands the page's exception to LogAndRespond.TrackException.
      lMark = Mark();
      // FailButton makes the page throw. Its record is found by the exception text "Example
      // failure: " plus the marker, not by the posted field.
      Reply lPage = lBrowser.PostBack("CommentBox", lMark, "FailButton", "Fail");
      Assert.Equal(500, lPage.Status);
      lRecord = Record("Example failure: " + lMark);
      Assert.NotNull(lRecord);
      Assert.Contains("Error on ", lRecord);
      Assert.Contains("An error of type System.InvalidOperationException was thrown.", lRecord);
    }

    [Fact]
    public void AttackIsAnsweredByRedirectOrErrorPageOnceCountBeforeResponseIsReached()
    {
      foreach (string lField in new[] { "SearchBox", "MessageBox" })
      {
        // The count "since app started" is shared by all tests and both fields, so the first
        // attack may already reach the threshold. For example, if a read gives 1, PageGuard must
        // show and the loop runs again; if the next read gives 2, the response is checked and the
        // loop ends.
        bool lResponded = false;
        // CountBeforeResponse is 2: attacks from this address below that count get no response.
        for (int i = 0; i < 2 && !lResponded; i++)
        {
          string lMark = Mark();
          // A new Browser for each attempt starts from a fresh GET with no cookies.
          var lBrowser = new Browser(fSite, Site.Gecko);
          lBrowser.Get("Security.aspx");
          Reply lPage = lBrowser.PostBack(lField, "x' or 1=1 -- " + lMark, "SubmitButton", "Submit");
          // The attack's record must exist; otherwise the match fails and int.Parse throws.
          int lTotal = int.Parse(Regex.Match(Record(lMark), @"since app started: (\d+)").Groups[1].Value);
          lResponded = lTotal >= 2;
          if (!lResponded)
            Assert.True(Shows(lPage, "PageGuard"));
          else if (lField == "SearchBox")
          {
            Assert.Equal(302, lPage.Status);
            Assert.EndsWith("/Default.aspx?refused=1", lPage.Headers["Location"]);
          }
          else
          {
            Assert.Equal(500, lPage.Status);
            Assert.Contains("The message was refused.", lPage.Body);
            // The response is deliberate: no error record follows the attack's.
            string[] lRecords = Regex.Split(ReadFiles("Logs", "Log????????.txt"), "--- END OF RECORD ---");
            // Checks the piece that directly follows the attack's record in the joined logs.
            Assert.DoesNotContain("SecurityResponseException", lRecords[Array.FindIndex(lRecords, lRecord => lRecord.Contains(lMark)) + 1]);
          }
        }
        // Fails if neither attempt reached the count at which a response is given.
        Assert.True(lResponded);
      }
    }
  

    [Fact]
    public void QueryStringCookieAndHiddenFieldRulesReportEachFault()
    {
      var lBrowser = new Browser(fSite, Site.Gecko);
      // id=5 is the baseline that passes, and the later cases keep it, so only the part each case
      // adds or changes is at fault.
      Assert.False(Shows(lBrowser.Get("SecurityRules.aspx?id=5"), "RulesGuard"));
      Assert.Equal(2002, RuleCode(lBrowser, "SecurityRules.aspx?id=abc"));
      Assert.Equal(2004, RuleCode(lBrowser, "SecurityRules.aspx?id=500"));
      Assert.Equal(2001, RuleCode(lBrowser, "SecurityRules.aspx"));
      // Each case breaks one rule and expects the code of its own log record, so a wrong code
      // shows which rule fired.
      Assert.Equal(1000, RuleCode(lBrowser, "SecurityRules.aspx?id=5&x=a%00"));
      Assert.Equal(2301, RuleCode(lBrowser, "SecurityRules.aspx?id=5&x=%3Cb%3E"));
      // note permits letters, spaces and line breaks: every line must keep to them.
      Assert.False(Shows(lBrowser.Get("SecurityRules.aspx?id=5&note=Two%0D%0Alines%0D%0A"), "RulesGuard"));
      // Same text as the passing case, but with a "?" at the end of the last line.
      Assert.Equal(2007, RuleCode(lBrowser, "SecurityRules.aspx?id=5&note=Two%0D%0Alines%3F"));
      lBrowser.Cookies["theme"] = "purple";
      Assert.Equal(2010, RuleCode(lBrowser, "SecurityRules.aspx?id=5"));
      // Resets the cookie to an accepted value, so the cookie rule does not refuse the order-key
      // requests that follow.
      lBrowser.Cookies["theme"] = "dark";

      // The hidden OrderKey keeps the value the page gave it, and the query string stays as it was.
      string lMark = Mark();
      // The first reply is kept so that its hidden fields can be replayed unchanged below.
      Reply lFirst = lBrowser.Get("SecurityRules.aspx?id=5");
      // Only OrderKey differs from what the page sent, so the expected code concerns the hidden
      // field alone.
      Reply lPage = lBrowser.PostBack("OrderKey", "order6" + lMark, "SubmitButton", "Submit");
      Assert.True(Shows(lPage, "RulesGuard"));
      Assert.Equal(2120, Code(lMark));
      lMark = Mark();
      var lFields = new List<KeyValuePair<string, string>>();
      foreach (string lName in new[] { "__VIEWSTATE", "__EVENTVALIDATION", "DES_Group", "OrderKey" })
        lFields.Add(new KeyValuePair<string, string>(lName, lFirst.Field(lName)));
      lFields.Add(new KeyValuePair<string, string>("SubmitButton", "Submit"));
      // The fields are the first page's own, but the path asks for id=6 instead of id=5, so only
      // the query string differs from what the page was given.
      lPage = lBrowser.Post("SecurityRules.aspx?id=6&m=" + lMark, lFields);
      Assert.True(Shows(lPage, "RulesGuard"));
      Assert.Equal(2300, Code(lMark));
    }

    [Fact]
    public void CookieRuleChecksTheValuesOfSubKeys()
    {
      var lBrowser = new Browser(fSite, Site.Gecko);
      // The cookie's value is itself a name=value pair, and the rule judges the part after "=".
      lBrowser.Cookies["theme"] = "shade=dark";
      Assert.False(Shows(lBrowser.Get("SecurityRules.aspx?id=5"), "RulesGuard"));
      lBrowser.Cookies["theme"] = "shade=purple";
      Assert.Equal(2010, RuleCode(lBrowser, "SecurityRules.aspx?id=5"));
    }
  

    [Fact]
    public void FieldSecurityValidatorTakesOverItsFieldWithItsCommunicationModes()
    {
      // SQLCommunicationMode NoResponse: logged, the page stays valid (the page-wide validator skips the field).
      string lMark = Mark();
      var lBrowser = new Browser(fSite, Site.Gecko);
      lBrowser.Get("Security.aspx");
      // NameBox has its own guard, so this injection does not trip PageGuard. NoResponse leaves
      // the page without an error, but the record below still names the field.
      Reply lPage = lBrowser.PostBack("NameBox", "x' or 1=1 -- " + lMark, "SubmitButton", "Submit");
      Assert.False(Shows(lPage, "NameGuard"));
      Assert.DoesNotContain("The page was refused", lPage.Body);
      Assert.Contains("Field: NameBox", Record(lMark));

      // ScriptCommunicationMode NoLogging: the error shows, no record is written.
      lMark = Mark();
      lPage = lBrowser.PostBack("NameBox", "<script>" + lMark + "</script>", "SubmitButton", "Submit");
      Assert.True(Shows(lPage, "NameGuard"));
      Assert.Contains("The name may not contain script.", lPage.Body);
      Assert.False(Shows(lPage, "PageGuard"));
      // A null record proves that nothing was logged for this script text.
      Assert.Null(Record(lMark));
    }
  

    [Fact]
    public void CleanupNeutralisesSqlAndScriptAndTheLengthValidatorCountsTheCleanedText()
    {
      var lBrowser = new Browser(fSite, Site.Gecko);
      lBrowser.Get("Security.aspx");
      Reply lPage = lBrowser.PostBack("HtmlBox", "<b>hi</b><script>x()</script> it's -- ok", "BioBox", "<<<<<<<<", "SubmitButton", "Submit");
      // Returns the text of the first span with that id, matched non-greedily up to its first
      // closing tag.
      Func<string, string> lLabel = pID => Regex.Match(lPage.Body, "<span id=\"" + pID + "\">(.*?)</span>").Groups[1].Value;
      // "it's" comes back as "it''s", and "-- " is dropped, which leaves two spaces before "ok".
      // All the markup is encoded.
      Assert.Equal("&lt;b&gt;hi&lt;/b&gt;&lt;script&gt;x()&lt;/script&gt; it&#39;&#39;s  ok", lLabel("CleanedLabel"));
      Assert.Equal("<b>hi</b>&lt;script&gt;x()&lt;/script&gt; it&#39;s -- ok", lLabel("EncodedLabel"));
      Assert.Equal("<b>hi</b>x() it&#39;s -- ok", lLabel("RemovedLabel"));
      Assert.False(Shows(lPage, "PageGuard"));
      // Eight "<" are 32 characters once encoded.
      Assert.True(Shows(lPage, "BioLength"));
      Assert.Contains("At most 10 characters once encoded.", lPage.Body);
      // Eleven plain characters exceed 10 without any encoding, which gives the plain message.
      // Exactly ten, below, is the largest length that passes.
      lPage = lBrowser.PostBack("BioBox", "12345678901", "SubmitButton", "Submit");
      Assert.Contains(">At most 10 characters.<", lPage.Body);
      lPage = lBrowser.PostBack("BioBox", "1234567890", "SubmitButton", "Submit");
      Assert.False(Shows(lPage, "BioLength"));
    }
  

    /// <summary>The names of the report files in App_Data/Reports written since pSince that hold pMark.</summary>
    string[] Reports(DateTime pSince, string pMark)
    {
      // Only files written at or after pSince count. DirectoryInfo.GetFiles throws if the Reports
      // folder does not exist.
      return new DirectoryInfo(Path.Combine(fSite.SiteFolder, "App_Data", "Reports")).GetFiles("*.html")
        .Where(lFile => lFile.LastWriteTimeUtc >= pSince && File.ReadAllText(lFile.FullName).Contains(pMark))
        .Select(lFile => lFile.Name).ToArray();
    }

    [Fact]
    public void SecurityReportIsWrittenForThePageUnlessTheQueryStringOptsOut()
    {
      // Going back two seconds means a report is still found when its file time is a little
      // earlier than the test's clock reading.
      DateTime lStart = DateTime.UtcNow.AddSeconds(-2);
      string lMark = Mark();
      var lBrowser = new Browser(fSite, Site.Gecko);
      lBrowser.Get("Security.aspx?note=" + lMark);
      string lName = Assert.Single(Reports(lStart, lMark));
      // The name is the page, an eight-digit stamp, a six-digit stamp and GET, with an optional
      // "a" before ".html".
      Assert.Matches(@"^Security\.aspx \d{8} \d{6} GETa?\.html$", lName);
      string lReport = File.ReadAllText(Path.Combine(fSite.SiteFolder, "App_Data", "Reports", lName));
      foreach (string lPart in new[] { "Visible Controls", "CommentBox", "NameGuard", "Hidden Fields", "Query String Parameters", "Cookies", "Rating:&nbsp;Excellent" })
        Assert.Contains(lPart, lReport);

      lMark = Mark();
      // The same page with DES_EnableReport=0 must write no report that holds this marker.
      lBrowser.Get("Security.aspx?DES_EnableReport=0&note=" + lMark);
      Assert.Empty(Reports(lStart, lMark));
    }
  

    [Fact]
    public void SlowDownRuleBlocksTheAttackingAddressOnly()
    {
      // The trial licence serves two client addresses per run: 127.0.0.1 and, only here, 127.0.0.2.
      int lLogLength = ReadFiles("Logs", "Log????????.txt").Length;
      var lAttacker = new Browser(fSite, Site.Gecko) { ForwardedFor = "127.0.0.2" };
      Reply lPage = lAttacker.Get("SecurityLogin.aspx");
      // The "login" rule of IP.config starts at the third attack.
      for (int i = 1; i <= 2; i++)
      {
        lPage = lAttacker.PostBack("UserBox", "x' or 1=1 --", "SignInButton", "Sign in");
        Assert.True(Shows(lPage, "LoginGuard"));
      }
      lPage = lAttacker.PostBack("UserBox", "x' or 1=1 --", "SignInButton", "Sign in");
      // The third attack from the same address gets the slow-down redirect instead of the
      // validator error.
      Assert.Equal(302, lPage.Status);
      Assert.EndsWith("/Default.aspx?slowdown=1", lPage.Headers["Location"]);
      // A plain GET with no attack is also redirected: the block follows the address.
      lPage = lAttacker.Get("SecurityLogin.aspx");
      Assert.Equal(302, lPage.Status);
      Assert.EndsWith("/Default.aspx?slowdown=1", lPage.Headers["Location"]);
      // Only log text written after lLogLength is searched, so older "Repeated Attempts" records
      // don't break Single.
      string lRecord = Regex.Split(ReadFiles("Logs", "Log????????.txt").Substring(lLogLength), "--- END OF RECORD ---")
        .Single(lText => lText.Contains("Repeated Attempts"));
      Assert.Contains("IP Address: 127.0.0.2", lRecord);
      Assert.Contains("Error Code: 3000", lRecord);

      lPage = new Browser(fSite, Site.Gecko).Get("SecurityLogin.aspx");
      Assert.Equal(200, lPage.Status);
      Assert.Contains("UserBox", lPage.Body);
    }
  }
}
