<%@ Page Language="C#" %>
<%@ Register Assembly="GarlaNia.DES" Namespace="GarlaNia.DES" TagPrefix="des" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Security example</title></head>
<body>
  <form id="form1" runat="server">
    <des:PageManager ID="PageManager1" runat="server" />
    <p>
      Name: <asp:TextBox ID="NameBox" runat="server" />
      <des:RequiredTextValidator ID="NameRequired" runat="server" ControlIDToEvaluate="NameBox"
        ErrorMessage="Please enter a name." />
      <des:Button ID="SubmitButton" runat="server" Text="Submit" />
    </p>
    <ul>
      <li><a href="Validation.aspx">Validation</a> (<a href="Validation2.aspx">groups, formatters and summaries</a>,
        <a href="RepeaterValidation.aspx">in a Repeater</a>)</li>
      <li><a href="Security.aspx">Input security</a></li>
      <li><a href="TextBoxes.aspx">Text boxes</a></li>
      <li><a href="DateTime.aspx">Date and time</a></li>
      <li><a href="Interactive.aspx">Menus and interactive pages</a></li>
      <li><a href="Diagnostics.aspx">Page settings and diagnostics</a> (<a href="Lookup.aspx">string lookup</a>,
        <a href="Ajax.aspx">AJAX</a>)</li>
    </ul>
  </form>
</body>
</html>
