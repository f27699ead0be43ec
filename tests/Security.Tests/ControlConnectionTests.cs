/*
 * Posts the repeater page with an empty box in the first row and text in the second, and checks
 * that only the first row's required validator shows its message.
 */
using Xunit;

namespace Security.Tests
{
  [Collection("Site")]
  public class ControlConnectionTests
  {
    readonly Site fSite;
    public ControlConnectionTests(Site pSite) { fSite = pSite; }

    [Fact]
    public void ValidatorInARepeaterRowEvaluatesTheTextBoxOfItsOwnRow()
    {
      var lBrowser = new Browser(fSite);
      lBrowser.Get("RepeaterValidation.aspx");
      Reply lPage = lBrowser.PostBack("Rows$ctl00$RowBox", "", "Rows$ctl01$RowBox", "x", "SubmitButton", "Submit");
      Assert.Contains("id='Rows_ctl00_RowRequired_0_Txt'>This row needs a value.", lPage.Body);
      Assert.DoesNotContain("Rows_ctl01_RowRequired_1_Txt", lPage.Body);
    }
  }
}
