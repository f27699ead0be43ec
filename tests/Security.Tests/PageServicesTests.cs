using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Security.Tests
{
  /// <summary>Page-level services on example/Diagnostics.aspx and its neighbours: diagnostics, combined files,
  /// PageManager settings, compact view state, string lookup and AJAX.</summary>
  [Collection("Site")]
  public class PageServicesTests
  {
    readonly Site fSite;
    public PageServicesTests(Site pSite) { fSite = pSite; }

    [Fact]
    public void DebugCommandsAnswerOnlyTheAllowedAddress()
    {
      // web.config allows 127.0.0.2 (DES_DebugAllowedIPs); the host takes X-Forwarded-For as the remote address.
      var lAllowed = new Browser(fSite) { ForwardedFor = "127.0.0.2" };
      var lExpected = new Dictionary<string, string> {
        { "help", "Debug Menu" }, { "config", "Licenses Folder:" }, { "page", "FOR PAGE COMMAND" },
        { "styles", "INFORMATION ABOUT ALL STYLE SHEET FILES" }, { "licenses", "SUITE=TRIAL" },
        { "globals", "ConfigFilePath" }, { "ajax", "AJAXManager Properties" }, { "validate", "AmountRequired" } };
      foreach (var lCommand in lExpected)
      {
        string lBody = lAllowed.Get("Diagnostics.aspx?DESDebug=" + lCommand.Key).Body.Replace("&nbsp;", " ");
        Assert.StartsWith("<html><head><title>Debug DES</title>", lBody);
        Assert.Contains(lCommand.Value, lBody);
        Assert.DoesNotContain("AmountBox", lBody);
      }
      Assert.Contains("License folder: " + fSite.SiteFolder, lAllowed.Get("Diagnostics.aspx?DESDebug=licenses").Body.Replace("&nbsp;", " "));

      // On a postback, validate reports the validators as evaluated. With DefaultGroup="Main" the ungrouped validators
      // belong to "" and to MAIN: the ungrouped SubmitButton validates them, and so does CheckButton (outside the
      // library, validated by Globals.Page.Validate() for the posted DES_Group) with MAIN but not with OTHER;
      // OtherButton (Group="Other") doesn't.
      Reply lPage = lAllowed.Get("Diagnostics.aspx");
      foreach (string[] lCase in new[] { new[] { "SubmitButton", "MAIN", "False" }, new[] { "CheckButton", "MAIN", "False" },
        new[] { "CheckButton", "OTHER", "True" }, new[] { "OtherButton", "MAIN", "True" } })
        Assert.Contains("Validated: True<br />IsValid: " + lCase[2], lAllowed.Post("Diagnostics.aspx?DESDebug=validate", new List<KeyValuePair<string, string>> {
          new KeyValuePair<string, string>("__VIEWSTATE", lPage.Field("__VIEWSTATE")),
          new KeyValuePair<string, string>("__EVENTVALIDATION", lPage.Field("__EVENTVALIDATION")),
          new KeyValuePair<string, string>("DES_Group", lCase[1]),
          new KeyValuePair<string, string>("AmountBox", ""), new KeyValuePair<string, string>(lCase[0], "x") }).Body);

      // web.config also names the parameter DES (DES_DebugParameterName).
      Assert.Contains("Licenses Folder:", lAllowed.Get("Diagnostics.aspx?DES=config").Body.Replace("&nbsp;", " "));

      // 127.0.0.1 is not allowed, under either parameter: the page renders as usual.
      foreach (string lQuery in new[] { "DESDebug=config", "DES=config" })
      {
        lPage = new Browser(fSite).Get("Diagnostics.aspx?" + lQuery);
        Assert.Contains("id=\"AmountBox\"", lPage.Body);
        Assert.DoesNotContain("Debug DES", lPage.Body);
      }
    }

    [Fact]
    public void GetFilesHandlerServesThePageStyleSheetsCombined()
    {
      // web.config registers GetFilesHandler as DESGetFiles.aspx, so pages link it there.
      var lBrowser = new Browser(fSite);
      string lHref = WebUtility.HtmlDecode(Regex.Match(lBrowser.Get("Default.aspx").Body, "<link href=\"([^\"]*)\"").Groups[1].Value);
      Assert.StartsWith("/DESGetFiles.aspx?type=styles&", lHref);
      Assert.EndsWith("&files=12", lHref);
      Reply lCss = lBrowser.Get(lHref);
      Assert.Equal(200, lCss.Status);
      Assert.StartsWith("text/css", lCss.Headers["Content-Type"]);
      Assert.Contains(".DESVALErrorText { color: red; }", lCss.Body);
      Assert.DoesNotContain("/*", lCss.Body);

      var lRequest = (HttpWebRequest)WebRequest.Create(fSite.Root + lHref.TrimStart('/'));
      lRequest.UserAgent = Site.Gecko;
      lRequest.Headers["Accept-Encoding"] = "gzip";
      using (var lResponse = (HttpWebResponse)lRequest.GetResponse())
      using (var lReader = new StreamReader(new GZipStream(lResponse.GetResponseStream(), CompressionMode.Decompress)))
      {
        Assert.Equal("gzip", lResponse.Headers["Content-Encoding"]);
        Assert.Equal(lCss.Body, lReader.ReadToEnd());
      }

      Assert.Equal(406, lBrowser.Get("DESGetFiles.aspx?type=other&files=12").Status);
    }

    [Fact]
    public void PageManagerSettingsReachThePage()
    {
      // Diagnostics.aspx: PageManager CultureName="de-DE", DefaultGroup="Main",
      // DefaultErrorFormatterSkinID="HyperLink with alert box", MoreCultureInfo AdditionalDateSeparators="-" CenturyBreak="40".
      var lBrowser = new Browser(fSite, Site.Gecko);
      Reply lPage = lBrowser.Get("Diagnostics.aspx");
      Assert.Equal("1234,5", lPage.Field("AmountBox"));
      Assert.Equal("MAIN", lPage.Field("DES_Group"));
      Assert.Contains("ShortDate:{Pat:'dd.MM.yyyy',Sep:'.',AddSep:'-',CentBrk:40}", lPage.Body);
      Assert.Contains("Number:{Dec:',',Grp:'.'", lPage.Body);
      // AmountRequired keeps the page's default formatter, AmountRange sets its own ("Text").
      Assert.Contains("id='AmountRequired'><a id=\"AmountRequired_Link\">", lPage.Body);
      Assert.Contains("id='AmountRange'><span id='AmountRange_Txt'>", lPage.Body);

      // "1,5" is 1.5 in de-DE and below the range's Minimum "2,5"; "1234,5" is above it.
      // DES_JSE is the field that the page's script sets to 1 in a scripting browser.
      lPage = lBrowser.PostBack("DES_JSE", "1", "AmountBox", "1,5", "SubmitButton", "Submit");
      Assert.Contains("<span id=\"AmountValue\">1.5</span>", lPage.Body);
      Assert.Contains("'visibility:inherit' class='DESVALErrorText'  id='AmountRange'", lPage.Body);
      lPage = lBrowser.PostBack("AmountBox", "1234,5", "SubmitButton", "Submit");
      Assert.Contains("<span id=\"AmountValue\">1234.5</span>", lPage.Body);
      Assert.Contains("'visibility:hidden' class='DESVALErrorText'  id='AmountRange'", lPage.Body);
    }

    [Fact]
    public void StateSetInCodeSurvivesPostBacks()
    {
      // LockButton makes NoteBox read-only, CodeBox disabled, HintBox invisible and the AmountRange validator disabled.
      var lBrowser = new Browser(fSite);
      lBrowser.Get("Diagnostics.aspx");
      lBrowser.PostBack("LockButton", "Lock");
      Reply lPage = lBrowser.PostBack("AmountBox", "1,5", "SubmitButton", "Submit");
      Assert.Contains("<span id=\"AmountValue\">1.5</span>", lPage.Body);
      Assert.Matches("<input [^>]*readonly=\"ReadOnly\" name=\"NoteBox\"", lPage.Body);
      Assert.Matches("<input [^>]*name=\"CodeBox\" disabled=\"disabled\"", lPage.Body);
      Assert.DoesNotContain("HintBox", lPage.Body);
      Assert.DoesNotContain("AmountRange", lPage.Body);
    }

    [Fact]
    public void LookupIDsResolveFromResourcesAndTheLookupHandler()
    {
      // App_GlobalResources holds DESErrorMessages/DESLabels (.resx and .de.resx); Global.asax adds a handler for "FromHandler".
      var lBrowser = new Browser(fSite, Site.Gecko);
      string lEnglish = lBrowser.Get("Lookup.aspx?culture=en-US").Body;
      Assert.Contains("<span id=\"AmountLabel\">Amount (from the resource file):</span>", lEnglish);
      Assert.Contains("<span id='AmountRequired_Txt'>Please enter an amount (from the resource file).</span>", lEnglish);
      Assert.Contains("<span id='AmountHandled_Txt'>Amount from code.</span>", lEnglish);
      Assert.Contains("<span id='AmountMissing_Txt'>An amount is needed.</span>", lEnglish);

      string lGerman = lBrowser.Get("Lookup.aspx?culture=de-DE").Body;
      Assert.Contains("<span id=\"AmountLabel\">Betrag:</span>", lGerman);
      Assert.Contains("<span id='AmountRequired_Txt'>Bitte einen Betrag eingeben.</span>", lGerman);
      Assert.Contains("<span id='AmountHandled_Txt'>Betrag aus dem Code.</span>", lGerman);
      Assert.Contains("<span id='AmountMissing_Txt'>An amount is needed.</span>", lGerman);
    }

    [Fact]
    public void AsyncPostBackValidatesInsideTheUpdatePanel()
    {
      // Ajax.aspx: ScriptManager, PageManager AJAXFramework="MicrosoftAJAX", UpdatePanel Panel1 holding NameBox,
      // NameRequired, NoteBox and SubmitButton; NoteCounter, outside the panel, counts NoteBox.
      var lBrowser = new Browser(fSite, Site.Gecko);
      Reply lPage = lBrowser.Get("Ajax.aspx");
      var lFields = new List<KeyValuePair<string, string>>();
      foreach (string lName in new[] { "__VIEWSTATE", "__EVENTVALIDATION" })
        lFields.Add(new KeyValuePair<string, string>(lName, lPage.Field(lName)));
      string[] lAsync = { "ScriptManager1", "Panel1|SubmitButton", "__ASYNCPOST", "true", "DES_JSE", "1", "NameBox", "", "SubmitButton", "Submit" };
      for (int i = 0; i < lAsync.Length; i += 2)
        lFields.Add(new KeyValuePair<string, string>(lAsync[i], lAsync[i + 1]));
      Reply lDelta = lBrowser.Post("Ajax.aspx", lFields, new Dictionary<string, string> { { "X-MicrosoftAjax", "Delta=true" } });
      Assert.Equal(200, lDelta.Status);
      Assert.Matches(@"^\d+\|updatePanel\|Panel1\|", lDelta.Body);
      Assert.Contains("<span style='visibility:inherit' class='DESVALErrorText'  id='NameRequired'><span id='NameRequired_Txt'>Please enter a name.</span>", lDelta.Body);
      Assert.Contains("DES_StartCallback(", lDelta.Body);
      // The counter's box is redrawn with the panel, so the counter is set up again in the reply.
      Assert.Contains("DES_CallbackInit({id:\\u0027NoteCounter\\u0027,Tid:\\u0027NoteBox\\u0027,", lDelta.Body);
      Assert.DoesNotContain("<html", lDelta.Body);
    }
  }
}
