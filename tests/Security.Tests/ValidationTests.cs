/*
 * Posts forms to Validation.aspx and Validation2.aspx through a Browser on the shared Site fixture
 * and checks what the page renders: validator messages, summaries, CSS classes and click results.
 * Error pulls one validator's message out of its "_Txt" span, so most asserts compare plain text
 * or null. Each test GETs a page, then reuses the same Browser for one or more postbacks given as
 * field name/value pairs. The group test checks which validators each submit control runs and
 * whether its click still fires on an invalid page. Other tests cover summary modes, error
 * formatters, enablers and the validation callback.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Security.Tests
{
  /// <summary>
  /// Shares the "Site" collection with the text box tests, so these classes never run in parallel
  /// against the one fixture.
  /// </summary>
  [Collection("Site")]
  public class ValidationTests
  {
    readonly Site fSite;
    public ValidationTests(Site pSite) { fSite = pSite; }

    /// <summary>The text in the validator's error span (tokens' own spans stripped), or null when it shows none.</summary>
    static string Error(Reply pReply, string pValidator)
    {
      // The lazy (.*?) runs to the first "</span></span>", which closes both the text span and its
      // outer span. Inner token spans therefore do not end the match early. The id is written with
      // single quotes, the way the validators render it.
      Match lSpan = Regex.Match(pReply.Body, "<span id='" + pValidator + "_Txt'>(.*?)</span></span>");
      // Strips every tag from the captured text, e.g. "<span>1</span> characters" becomes "1
      // characters". Null means the validator rendered no error span.
      return lSpan.Success ? Regex.Replace(lSpan.Groups[1].Value, "<[^>]*>", "") : null;
    }

    [Fact]
    public void EachValidatorKindChecksItsRuleOnPostBack()
    {
      var lBrowser = new Browser(fSite);
      lBrowser.Get("Validation.aspx");
      // One post breaks every rule at once. Fields left out, such as SelList, Agree, Phone and
      // Mobile, are not posted at all, so the required and count checks fire.
      Reply lPage = lBrowser.PostBack("Submit", "Submit", "ReqText", "none", "ReqList", "", "Size", "Huge", "ItemCount", "5",
        "Zip", "12a", "Code", "ab!", "Fruit", "Plum", "Comment", "oh darn it", "Email", "joe@", "Card", "1234",
        "Routing", "123456789", "Qty", "abc", "Age", "70", "Price", "150.00", "Low", "30", "High", "5", "Title", "a",
        "Summary", "one two three four", "Toppings$0", "Cheese", "Toppings$1", "Ham", "Toppings$2", "Olives",
        "CustomBox", "abc", "IgnoreBox", "taken", "First", "x", "Second", "x");
      // Pairs of a validator id followed by its expected message. The loop below steps through
      // them two at a time.
      string[] lExpected = {
        "ReqTextVal", "Required text.", "ReqListVal", "Pick a colour.", "ReqSelVal", "Select an item.",
        "CheckVal", "You must agree.", "IndexVal", "Huge is sold out.", "RangesVal", "Choose Medium or Large.",
        "ListSizeVal", "The list needs 1 to 3 items.", "RegexVal", "A zip code has 5 digits.",
        "CharVal", "Only capitals and digits.", "StringsVal", "Apple or Pear only.", "WordsVal", "Mind your language.",
        "EmailVal", "Not an e-mail address.", "CardVal", "Not a card number.", "AbaVal", "Not a routing number.",
        "TypeVal", "Quantity must be a whole number.", "RangeVal", "Age must be 18 to 65.", "ValueVal", "At most 100.00.",
        "TwoVal", "Low must be below High.", "DiffVal", "At most 10 apart.", "LengthVal", "1 characters; use 2 to 10.",
        "WordCountVal", "4 words; at most 3.", "CountVal", "Choose 1 or 2 toppings.", "MultiReqVal", "Give a phone number.",
        "MultiCondVal", "Phone or mobile must be digits.", "CountTrueVal", "Both numbers are needed.",
        "CustomVal", "Use an even number of characters.", "IgnoreVal", "That name is taken.", "DupVal", "The entries must differ." };
      // Assert.True with a message names the failing validator and what it actually showed, which
      // a bare Assert.Equal would not.
      for (int i = 0; i < lExpected.Length; i += 2)
        Assert.True(lExpected[i + 1] == Error(lPage, lExpected[i]), lExpected[i] + " showed: " + Error(lPage, lExpected[i]));
      // The Result span stays empty, so the submit click did not run on an invalid page.
      Assert.Contains("<span id=\"Result\"></span>", lPage.Body);

      // The second post on the same Browser corrects every field, e.g. "011000015" passes the
      // routing check and "4111111111111111" the card check.
      lPage = lBrowser.PostBack("Submit", "Submit", "ReqText", "abc", "ReqList", "Red", "SelList", "One", "Agree", "on",
        "Size", "Medium", "ItemCount", "2", "Zip", "12345", "Code", "AB12", "Fruit", "Apple", "Comment", "nice one",
        "Email", "joe@example.com", "Card", "4111111111111111", "Routing", "011000015", "Qty", "12", "Age", "30",
        "Price", "99.50", "Low", "5", "High", "12", "Title", "Hello", "Summary", "two words", "Toppings$0", "Cheese",
        "Phone", "555", "Mobile", "666", "CustomBox", "ab", "IgnoreBox", "free", "First", "x", "Second", "y");
      // No validator renders an error span at all.
      Assert.DoesNotContain("_Txt'>", lPage.Body);
      Assert.Contains("<span id=\"Result\">Valid</span>", lPage.Body);
    }

    [Fact]
    public void RoutingNumberInFullWidthDigitsIsNotARoutingNumberRatherThanAnError()
    {
      var lBrowser = new Browser(fSite);
      lBrowser.Get("Validation.aspx");
      // 011000015 in the digits an East Asian input method types (U+FF10 to U+FF19).
      Reply lPage = lBrowser.PostBack("Submit", "Submit", "Routing", "\uFF10\uFF11\uFF11\uFF10\uFF10\uFF10\uFF10\uFF11\uFF15");
      // Status 200 shows the full-width digits produce a validation message rather than a server
      // error.
      Assert.Equal(200, lPage.Status);
      Assert.Equal("Not a routing number.", Error(lPage, "AbaVal"));
    }

    [Fact]
    public void GroupsValidateOnlyTheirOwnValidatorsAndInvalidPagesSkipClick()
    {
      var lBrowser = new Browser(fSite);
      lBrowser.Get("Validation2.aspx");
      // Each row: the fields posted (the submit control and NameA), then the error shown and the click text.
      string[][] lCases = {
        new[] { "ButtonA", "Save A", "NameA", "", "ValA", "" },
        new[] { "ButtonA", "Save A", "NameA", "x", null, "ButtonA clicked" },
        new[] { "ButtonB", "Save B", "NameA", "", "ValB", "ButtonB clicked" },  // SkipPostBackEventsWhenInvalid False
        new[] { "__EVENTTARGET", "LinkA", "NameA", "", "ValA", "" },
        new[] { "__EVENTTARGET", "LinkA", "NameA", "x", null, "LinkA clicked" },
        new[] { "ImageA.x", "3", "ImageA.y", "4", "NameA", "", "ValA", "" },
        new[] { "ImageA.x", "3", "ImageA.y", "4", "NameA", "x", null, "ImageA clicked at 3,4" },
        new[] { "InputA", "Input A", "NameA", "", "ValA", "" },
        new[] { "InputA", "Input A", "NameA", "x", null, "InputA clicked" },
        new[] { "NativeB", "Native B", "NameA", "", "ValB", "NativeB clicked" } };
      foreach (string[] lCase in lCases)
      {
        // Drops the last two entries, the expected error and the click text, and posts the rest.
        // The first row, for example, posts four entries.
        string[] lFields = new string[lCase.Length - 2];
        System.Array.Copy(lCase, lFields, lFields.Length);
        Reply lPage = lBrowser.PostBack(lFields);
        // Null in this slot means no validator error. "ValA" or "ValB" names the one expected.
        string lShown = lCase[lCase.Length - 2];
        // Both validators are checked in every row, so a row also fails when the other group's
        // validator shows.
        Assert.Equal(lShown == "ValA" ? "A is required." : null, Error(lPage, "ValA"));
        Assert.Equal(lShown == "ValB" ? "B is required." : null, Error(lPage, "ValB"));
        // An empty click text means the click handler did not run.
        Assert.Contains("<span id=\"ClickedBy\">" + lCase[lCase.Length - 1] + "</span>", lPage.Body);
      }
    }

    /// <summary>
    /// Each display mode changes only the list markup after the header. The same two messages
    /// appear in every mode.
    /// </summary>
    [Theory]
    [InlineData("", "<br><ul type='disc' class='DESVALSummaryErrors'><li>A is required.</li><li>Also read the note.</li></ul>")]
    [InlineData("?mode=List", "<br><p class='DESVALSummaryErrors'>A is required.<br>Also read the note.<br></p>")]
    [InlineData("?mode=SingleParagraph", "&nbsp;<span class='DESVALSummaryErrors'>A is required. Also read the note.</span>")]
    public void SummaryListsItsGroupsMessagesOnlyOnAnInvalidPostBack(string pQuery, string pList)
    {
      // The summary's hidden markup, expected on the first GET and again after a valid post.
      const string cHidden = "<div id=\"Summary\" class=\"DESVALSummary\" style=\"visibility:hidden;display:none;\">";
      var lBrowser = new Browser(fSite);
      Assert.Contains(cHidden, lBrowser.Get("Validation2.aspx" + pQuery).Body);
      // Save all validates groups A and B; the summary shows group A's message and the added one, not B's.
      Reply lPage = lBrowser.PostBack("ButtonAll", "Save all", "AddNote", "on", "NameA", "", "NameB", "");
      Assert.Equal("B is required.", Error(lPage, "ValB"));
      // The exact whitespace "\r\n\t" between the div and its header is part of the match, so a
      // change in rendering breaks this assert.
      Assert.Contains("<div id=\"Summary\" class=\"DESVALSummary\">\r\n\t<span class='DESVALSummaryHeader'>Please fix:</span>" + pList, lPage.Body);
      // A valid Save A hides the summary again.
      Assert.Contains(cHidden, lBrowser.PostBack("ButtonA", "Save A", "NameA", "x").Body);
      // On a valid post the added note still shows, after the button's validation.
      lPage = lBrowser.PostBack("ButtonA", "Save A", "NameA", "x", "AddNote", "on");
      Assert.Contains("ButtonA clicked", lPage.Body);
      Assert.Contains("Also read the note.", lPage.Body);
    }

    [Fact]
    public void ErrorFormattersRenderTheirMessageAndNoErrorFormatterShowsWhenValid()
    {
      // Uses the Site.Gecko browser, under which the no-error formatter is already in the first
      // page, hidden.
      var lBrowser = new Browser(fSite, Site.Gecko);
      Reply lPage = lBrowser.Get("Validation2.aspx");
      Assert.Contains("<span id=\"FmtText_RFM\" class=\"DESVALRequiredFieldMarker\">", lPage.Body);
      Assert.Contains("<span id='FmtText_NEF' style='visibility:hidden;display:none' >Looks good.</span>", lPage.Body);

      // Styled is blank, so each formatter shows its own form: text, an alert image, a tooltip
      // image and a link.
      lPage = lBrowser.PostBack("ButtonStyled", "Check", "Styled", "");
      Assert.Equal("Text formatter.", Error(lPage, "FmtText"));
      Assert.Contains("id='FmtAlert'><img id=\"FmtAlert_Img\" title=\"Click here for details.\" onclick=\"javascript:alert(&#39;Alert formatter.&#39;);\"", lPage.Body);
      Assert.Contains("id='FmtTip'><img id=\"FmtTip_Img\" title=\"Tooltip formatter.\"", lPage.Body);
      // {Display='Dynamic'} in the skin ID overrides the formatter's Display.
      Assert.Contains("<span style='visibility:inherit;display:inline' class='DESVALErrorText'  id='FmtLink'><a id=\"FmtLink_Link\" href=\"javascript: alert(&#39;Link formatter.&#39;);\">", lPage.Body);

      // Once Styled has text, only the no-error formatter is left, now without its hidden style.
      lPage = lBrowser.PostBack("ButtonStyled", "Check", "Styled", "x");
      Assert.Contains("<span id='FmtText_NEF' >Looks good.</span>", lPage.Body);
      // Removing that one id first means any other id starting with 'Fmt' fails the check.
      Assert.DoesNotContain("id='Fmt", lPage.Body.Replace("id='FmtText_NEF'", ""));
    }

    [Fact]
    public void ErrorFormatterSettingsOfOneControlDoNotReachTheOthers()
    {
      var lBrowser = new Browser(fSite);
      lBrowser.Get("Validation2.aspx");
      // ValB and Combined set their default formatter's ForeColor in markup; the others keep the default red.
      Reply lPage = lBrowser.PostBack("ButtonAll", "Save all", "NameA", "", "NameB", "", "FirstName", "", "LastName", "");
      Assert.Contains("color:Red' class='DESVALErrorText'  id='ValA'>", lPage.Body);
      Assert.Contains("color:Blue' class='DESVALErrorText'  id='ValB'>", lPage.Body);
      Assert.Contains("color:Green' class='DESVALErrorText'  id='Combined'>", lPage.Body);
      Assert.Contains("color:Red' class='DESVALErrorText'  id='ReasonReq'>", lPage.Body);
    }

    [Fact]
    public void CombinedErrorMessagesShowsItsValidatorsMessagesInOneSpan()
    {
      var lBrowser = new Browser(fSite);
      lBrowser.Get("Validation2.aspx");
      // With both names blank, the combined span holds both messages joined by a space, and the
      // two individual validators render no spans of their own.
      Reply lPage = lBrowser.PostBack("ButtonNames", "Names", "FirstName", "", "LastName", "");
      Assert.Equal("First name? Last name?", Error(lPage, "Combined"));
      Assert.DoesNotContain("id='FirstReq", lPage.Body);
      Assert.DoesNotContain("id='LastReq", lPage.Body);
      // With only the first name blank, only its message remains.
      Assert.Equal("First name?", Error(lBrowser.PostBack("ButtonNames", "Names", "FirstName", "", "LastName", "y"), "Combined"));
      // With both names filled, the combined span is not rendered at all.
      Assert.DoesNotContain("id='Combined", lBrowser.PostBack("ButtonNames", "Names", "FirstName", "x", "LastName", "y").Body);
    }

    [Fact]
    public void FieldsWithErrorsGetTheErrorClassAndHiliteFieldsTheTextClass()
    {
      var lBrowser = new Browser(fSite);
      lBrowser.Get("Validation2.aspx");
      Reply lPage = lBrowser.PostBack("ButtonNames", "Names", "FirstName", "", "LastName", "y");
      // FirstName, whose validator failed, gets the error class.
      Assert.Contains("id=\"FirstName\" class=\"DESVALFieldWithError\"", lPage.Body);
      // LastName is in FirstReq's HiliteFields: a text box takes the text class.
      Assert.Contains("id=\"LastName\" class=\"DESVALTextHiliteFields\"", lPage.Body);
      lPage = lBrowser.PostBack("ButtonNames", "Names", "FirstName", "x", "LastName", "y");
      // On a valid post neither box gets any class.
      Assert.DoesNotMatch("id=\"(FirstName|LastName)\" class=", lPage.Body);
    }

    [Fact]
    public void EnablerConditionSwitchesValidatorsOnAndNotConditionInvertsIt()
    {
      var lBrowser = new Browser(fSite);
      lBrowser.Get("Validation2.aspx");
      // Posting Contact checks the box, which enables ContactReq. The NOT condition turns
      // ReasonReq off at the same time.
      Reply lPage = lBrowser.PostBack("ButtonContact", "Send", "Contact", "on", "ContactEmail", "", "Reason", "");
      Assert.Equal("Your e-mail?", Error(lPage, "ContactReq"));
      Assert.Null(Error(lPage, "ReasonReq"));
      // Without Contact the box is unchecked, so the two roles swap.
      lPage = lBrowser.PostBack("ButtonContact", "Send", "ContactEmail", "", "Reason", "");
      Assert.Null(Error(lPage, "ContactReq"));
      Assert.Equal("Why not?", Error(lPage, "ReasonReq"));
    }

    [Fact]
    public void CallbackValidatesOneValidatorAndAnswersResultAndMessages()
    {
      var lBrowser = new Browser(fSite);
      lBrowser.Get("Validation2.aspx");
      // The answer holds the evaluation result (0 no match, 1 match), the error message and the summary message.
      Reply lReply = lBrowser.PostBack("__CALLBACKID", "ValA", "__CALLBACKPARAM", "val", "NameA", "");
      Assert.Equal(200, lReply.Status);
      // U+0014 separates the three parts. Here they are 0, then the error message, then the
      // summary message, both "A is required.".
      Assert.Contains("0\u0014A is required.\u0014A is required.", lReply.Body);
      lBrowser.Get("Validation2.aspx");
      // With NameA filled, the evaluation result is 1.
      Assert.Contains("1\u0014A is required.", lBrowser.PostBack("__CALLBACKID", "ValA", "__CALLBACKPARAM", "val", "NameA", "x").Body);
    }
  }
}
