<%@ Page Language="C#" %>
<%@ Register Assembly="GarlaNia.DES" Namespace="GarlaNia.DES" TagPrefix="des" %>
<script runat="server">
  protected void Page_Load(object pSender, EventArgs pE)
  {
    PageManager1.CultureName = Request.QueryString["culture"] ?? "en-US";
  }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>String lookup</title></head>
<body>
  <form id="form1" runat="server">
    <des:PageManager ID="PageManager1" runat="server" />
    <p>
      <des:LocalizableLabel ID="AmountLabel" runat="server" TextLookupID="AmountLabel" Text="Amount:" />
      <des:TextBox ID="AmountBox" runat="server" />
      <%-- Looked up in App_GlobalResources/DESErrorMessages(.de).resx --%>
      <des:RequiredTextValidator ID="AmountRequired" runat="server" ControlIDToEvaluate="AmountBox"
        ErrorMessageLookupID="AmountRequired" ErrorMessage="Enter an amount." />
      <%-- Looked up by the handler that Global.asax adds to StringLookup.OnLookupString --%>
      <des:RequiredTextValidator ID="AmountHandled" runat="server" ControlIDToEvaluate="AmountBox"
        ErrorMessageLookupID="FromHandler" ErrorMessage="Enter an amount, please." />
      <%-- Found nowhere: the plain ErrorMessage stays --%>
      <des:RequiredTextValidator ID="AmountMissing" runat="server" ControlIDToEvaluate="AmountBox"
        ErrorMessageLookupID="NoSuchID" ErrorMessage="An amount is needed." />
      <des:Button ID="SubmitButton" runat="server" Text="Submit" />
    </p>
  </form>
</body>
</html>
