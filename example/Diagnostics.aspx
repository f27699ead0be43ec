<%@ Page Language="C#" %>
<%@ Register Assembly="GarlaNia.DES" Namespace="GarlaNia.DES" TagPrefix="des" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Diagnostics</title></head>
<body>
  <form id="form1" runat="server">
    <des:PageManager ID="PageManager1" runat="server" />
    <p>
      Amount: <des:IntegerTextBox ID="AmountBox" runat="server" />
      <des:RequiredTextValidator ID="AmountRequired" runat="server" ControlIDToEvaluate="AmountBox"
        ErrorMessage="Please enter an amount." />
      <des:Button ID="SubmitButton" runat="server" Text="Submit" />
    </p>
  </form>
</body>
</html>
