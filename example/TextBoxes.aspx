<%@ Page Language="C#" %>
<%@ Register Assembly="GarlaNia.DES" Namespace="GarlaNia.DES" TagPrefix="des" %>
<script runat="server">
  void Page_PreRender(object pSender, EventArgs pArgs)
  {
    IntegerResult.Text = (IntegerBox.IsValid ? IntegerBox.IntegerValue.ToString() : "invalid") + " or " + IntegerBox.IntegerValueOrZero;
  }
  void IntegerBox_TextChanged(object pSender, EventArgs pArgs)
  {
    IntegerChanged.Text = "changed";
  }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Text boxes</title></head>
<body>
  <form id="form1" runat="server">
    <des:PageManager ID="PageManager1" runat="server" />
    <p>
      Integer: <des:IntegerTextBox ID="IntegerBox" runat="server" ShowThousandsSeparator="true" MinValue="1" MaxValue="5000"
        OnTextChanged="IntegerBox_TextChanged" />
      <des:RangeValidator ID="IntegerRange" runat="server" ControlIDToEvaluate="IntegerBox" ErrorMessage="Integer out of range." />
      <asp:Label ID="IntegerResult" runat="server" /> <asp:Label ID="IntegerChanged" runat="server" />
    </p>
    <des:Button ID="SubmitButton" runat="server" Text="Submit" />
  </form>
</body>
</html>
