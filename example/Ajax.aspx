<%@ Page Language="C#" %>
<%@ Register Assembly="GarlaNia.DES" Namespace="GarlaNia.DES" TagPrefix="des" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>AJAX</title></head>
<body>
  <form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <des:PageManager ID="PageManager1" runat="server" AJAXFramework="MicrosoftAJAX" />
    <asp:UpdatePanel ID="Panel1" runat="server">
      <ContentTemplate>
        Name: <des:TextBox ID="NameBox" runat="server" />
        <des:RequiredTextValidator ID="NameRequired" runat="server" ControlIDToEvaluate="NameBox"
          ErrorMessage="Please enter a name." />
        Note: <asp:TextBox ID="NoteBox" runat="server" />
        <des:Button ID="SubmitButton" runat="server" Text="Submit" />
      </ContentTemplate>
    </asp:UpdatePanel>
    <des:TextCounter ID="NoteCounter" runat="server" TextBoxControlID="NoteBox" Maximum="10" />
  </form>
</body>
</html>
