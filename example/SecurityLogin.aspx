<%@ Page Language="C#" %>
<%@ Register Assembly="GarlaNia.DES" Namespace="GarlaNia.DES" TagPrefix="des" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Input security: slow-down</title></head>
<body>
  <form id="form1" runat="server">
    <des:PageManager ID="PageManager1" runat="server" />
    <%-- The "login" rule of DES/Security Config Files/IP.config: after 3 attacks on this page a client is
         redirected to Default.aspx?slowdown=1 for 5 minutes; other clients are not. --%>
    <des:PageSecurityValidator ID="LoginGuard" runat="server" SlowDownRuleGroup="login" ErrorMessage="The sign-in was refused." />
    <p>User: <asp:TextBox ID="UserBox" runat="server" /></p>
    <p>Password: <asp:TextBox ID="PasswordBox" runat="server" TextMode="Password" /></p>
    <des:Button ID="SignInButton" runat="server" Text="Sign in" />
  </form>
</body>
</html>
