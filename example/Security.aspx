<%@ Page Language="C#" ValidateRequest="false" %>
<%@ Register Assembly="GarlaNia.DES" Namespace="GarlaNia.DES" TagPrefix="des" %>
<%-- Request validation is off so that the PageSecurityValidator sees posted tags and reports them. --%>
<!DOCTYPE html>
<html>
<head runat="server"><title>Input security</title></head>
<body>
  <form id="form1" runat="server">
    <des:PageManager ID="PageManager1" runat="server" />
    <p><a href="SecurityRules.aspx?id=1">Query string, cookie and hidden field rules</a> |
      <a href="SecurityLogin.aspx">Slow-down of a sign-in page</a></p>
    <%-- Scans every posted field, except those with their own FieldSecurityValidator. --%>
    <des:PageSecurityValidator ID="PageGuard" runat="server" ErrorMessage="The page was refused: it contains an attack." />
    <p>Comment: <asp:TextBox ID="CommentBox" runat="server" /></p>
    <p>
      Name: <asp:TextBox ID="NameBox" runat="server" />
      <%-- SQL in the name is logged but accepted; script in it is refused without a log record. --%>
      <des:FieldSecurityValidator ID="NameGuard" runat="server" ControlIDToEvaluate="NameBox"
        SQLCommunicationMode="NoResponse" ScriptCommunicationMode="NoLogging" ErrorMessage="The name may not contain script." />
    </p>
    <p>Search (an attack here is answered with a redirect): <asp:TextBox ID="SearchBox" runat="server" /></p>
    <p>Message (an attack here is answered with an error page): <asp:TextBox ID="MessageBox" runat="server" /></p>
    <p>
      Biography: <asp:TextBox ID="BioBox" runat="server" />
      <%-- Counts the text as it is once SQL and script are cleaned up (HtmlEncode makes "<" four characters). --%>
      <des:TextLengthSecurityValidator ID="BioLength" runat="server" ControlIDToEvaluate="BioBox" Maximum="10"
        ErrorMessage="At most 10 characters." ErrorMessage2="At most 10 characters once encoded." />
    </p>
    <p>
      Text with HTML (cleaned up below, so not scanned): <asp:TextBox ID="HtmlBox" runat="server" /><br />
      CleanupInput: <asp:Label ID="CleanedLabel" runat="server" /><br />
      CleanupInputEncodeInvalidTags (b, i kept): <asp:Label ID="EncodedLabel" runat="server" /><br />
      CleanupInputRemoveInvalidTags (b, i kept): <asp:Label ID="RemovedLabel" runat="server" />
    </p>
    <p>
      <des:Button ID="SubmitButton" runat="server" Text="Submit" />
      <des:Button ID="FailButton" runat="server" Text="Fail" OnClick="FailButton_Click" />
    </p>
  </form>
</body>
</html>
<script runat="server">
  void Page_Load(object pSender, EventArgs pArgs)
  {
    PageGuard.ThisControlIsSafe(HtmlBox);
    if (IsPostBack)
    {
      CleanedLabel.Text = PageGuard.CleanupInput(HtmlBox.Text, true, true, HtmlBox, "");
      EncodedLabel.Text = PageGuard.CleanupInputEncodeInvalidTags(HtmlBox.Text, "b;i", HtmlBox, "");
      RemovedLabel.Text = PageGuard.CleanupInputRemoveInvalidTags(HtmlBox.Text, "b;i", HtmlBox, "");
    }
  }

  // Ends in Application_Error, which hands the exception to LogAndRespond.TrackException.
  void FailButton_Click(object pSender, EventArgs pArgs)
  {
    throw new InvalidOperationException("Example failure: " + CommentBox.Text);
  }
</script>
