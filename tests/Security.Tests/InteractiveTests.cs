using Xunit;

namespace Security.Tests
{
  [Collection("Site")]
  public class InteractiveTests
  {
    readonly Site fSite;
    public InteractiveTests(Site pSite) { fSite = pSite; }

    [Fact]
    public void CalculationControllerShowsTheResultOrInvalid()
    {
      var lBrowser = new Browser(fSite);
      lBrowser.Get("Interactive.aspx");
      // (10 * (2 + 3) + 5 + 100) / 3 = 51.666…, truncated to two places.
      Reply lPage = lBrowser.PostBack("CalcA", "10", "CalcChk", "on", "CalcList", "five", "CalcB", "3", "CalcButton", "Calculate");
      Assert.Contains(">51.66</span>", lPage.Body);
      Assert.DoesNotContain("The calculation has no result.", lPage.Body);

      lPage = lBrowser.PostBack("CalcA", "10", "CalcB", "0", "CalcButton", "Calculate");
      Assert.Matches("<span id=\"CalcResult\" class=\"DES_CalcInvalid\"[^>]*>Cannot divide by zero</span>", lPage.Body);
      Assert.Contains("<span id='CalcRequired_Txt'>The calculation has no result.</span>", lPage.Body);
    }
  }
}
