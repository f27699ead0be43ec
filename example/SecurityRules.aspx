<%@ Page Language="C#" ValidateRequest="false" %>
<%@ Register Assembly="GarlaNia.DES" Namespace="GarlaNia.DES" TagPrefix="des" %>
<%@ Register Assembly="GarlaNia.DES" Namespace="GarlaNia.DES.Security" TagPrefix="des" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Input security: query string, cookie and hidden field rules</title></head>
<body>
  <form id="form1" runat="server">
    <des:PageManager ID="PageManager1" runat="server" />
    <%-- Open it as SecurityRules.aspx?id=1 (1 to 100). The query string may not change on post back.
         Request validation is off so that the validator judges tags in the query string. --%>
    <des:PageSecurityValidator ID="RulesGuard" runat="server" ErrorMessage="The request was refused." NoChangesToQueryString="true">
      <QueryStringRules>
        <des:ParameterRule Name="id" DataType="Integer" Minimum="1" Maximum="100" Required="true" />
        <des:ParameterRule Name="note" DataType="String" CharacterSetFiltering="true" PermitLettersUppercase="true"
          PermitLettersLowercase="true" PermitSpace="true" PermitEnter="true" />
      </QueryStringRules>
      <CookieRules>
        <des:CookieRule Name="theme" DataType="Enumerated" TypeFormatting="light;dark" />
      </CookieRules>
      <HiddenFieldRules>
        <des:HiddenFieldRule ControlID="OrderKey" />
      </HiddenFieldRules>
    </des:PageSecurityValidator>
    <input type="hidden" id="OrderKey" runat="server" />
    <des:Button ID="SubmitButton" runat="server" Text="Submit" />
  </form>
</body>
</html>
<script runat="server">
  void Page_Load(object pSender, EventArgs pArgs)
  {
    // A post back that brings OrderKey with another value is reported as tampering.
    if (!IsPostBack)
    {
      OrderKey.Value = "order" + Request.QueryString["id"];
      RulesGuard.SetOriginalValue(OrderKey);
    }
  }
</script>
