using System.Collections.Generic;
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

      // On a postback, validate reports the validators as evaluated.
      Reply lPage = lAllowed.Get("Diagnostics.aspx");
      lPage = lAllowed.Post("Diagnostics.aspx?DESDebug=validate", new List<KeyValuePair<string, string>> {
        new KeyValuePair<string, string>("__VIEWSTATE", lPage.Field("__VIEWSTATE")),
        new KeyValuePair<string, string>("__EVENTVALIDATION", lPage.Field("__EVENTVALIDATION")),
        new KeyValuePair<string, string>("AmountBox", ""), new KeyValuePair<string, string>("SubmitButton", "Submit") });
      Assert.Contains("Validated: True<br />IsValid: False", lPage.Body);

      // 127.0.0.1 is not allowed: the page renders as usual.
      lPage = new Browser(fSite).Get("Diagnostics.aspx?DESDebug=config");
      Assert.Contains("id=\"AmountBox\"", lPage.Body);
      Assert.DoesNotContain("Debug DES", lPage.Body);
    }
  }
}
