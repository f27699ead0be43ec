using System;
using System.Globalization;
using Xunit;

namespace Security.Tests
{
  [Collection("Site")]
  public class TextBoxTests
  {
    readonly Site fSite;
    public TextBoxTests(Site pSite) { fSite = pSite; }

    /// <summary>The text of the span with the id pId, as the page wrote it.</summary>
    static string Span(Reply pReply, string pId)
    {
      var lMatch = System.Text.RegularExpressions.Regex.Match(pReply.Body, "<span id=\"" + pId + "\">([^<]*)</span>");
      return lMatch.Success ? System.Net.WebUtility.HtmlDecode(lMatch.Groups[1].Value) : null;
    }

    Reply Post(params string[] pFields)
    {
      var lBrowser = new Browser(fSite);
      lBrowser.Get("TextBoxes.aspx");
      var lFields = new string[pFields.Length + 2];
      pFields.CopyTo(lFields, 0);
      lFields[pFields.Length] = "SubmitButton";
      lFields[pFields.Length + 1] = "Submit";
      return lBrowser.PostBack(lFields);
    }

    [Fact]
    public void IntegerTextBoxReformatsParsesAndChecksItsRange()
    {
      Reply lPage = Post("IntegerBox", "1234");
      Assert.Equal("1,234", lPage.Field("IntegerBox"));
      Assert.Equal("1234 or 1234", Span(lPage, "IntegerResult"));
      Assert.Equal("changed", Span(lPage, "IntegerChanged"));
      Assert.DoesNotContain("Integer out of range.", lPage.Body);

      lPage = Post("IntegerBox", "abc");
      Assert.Equal("invalid or 0", Span(lPage, "IntegerResult"));

      Assert.Contains("Integer out of range.", Post("IntegerBox", "0").Body);
      Assert.Contains("Integer out of range.", Post("IntegerBox", "5001").Body);
    }
  }
}
