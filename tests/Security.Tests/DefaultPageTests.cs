/*
 * Loads Default.aspx and checks the 200 status and the licence marker with TRIAL. It then posts an
 * empty and a filled NameBox to see the required message appear and go away.
 */
using Xunit;

namespace Security.Tests
{
  [Collection("Site")]
  public class DefaultPageTests
  {
    readonly Site fSite;
    public DefaultPageTests(Site pSite) { fSite = pSite; }

    [Fact]
    public void RequiredTextValidatorChecksThePostedField()
    {
      var lBrowser = new Browser(fSite);
      Reply lPage = lBrowser.Get("Default.aspx");
      Assert.Equal(200, lPage.Status);
      Assert.Contains("DESLIC:", lPage.Body);
      Assert.Contains("TRIAL", lPage.Body);

      lPage = lBrowser.PostBack("NameBox", "", "SubmitButton", "Submit");
      Assert.Contains("<span id='NameRequired_Txt'>Please enter a name.</span>", lPage.Body);

      lPage = lBrowser.PostBack("NameBox", "Joe", "SubmitButton", "Submit");
      // The posted value is rendered back into the field.
      Assert.Equal("Joe", lPage.Field("NameBox"));
      Assert.DoesNotContain("Please enter a name.", lPage.Body);
    }
  }
}
