<%@ Page Language="C#" %>
<%@ Register Assembly="GarlaNia.DES" Namespace="GarlaNia.DES" TagPrefix="des" %>
<script runat="server">
  protected void Page_Load(object pSender, EventArgs pE)
  {
    // DefaultGroup reaches Globals.Page here, before CheckButton_Click validates.
    PageManager1.TransferProperties();
    if (!IsPostBack)
      AmountBox.DoubleValue = 1234.5;
    else
      AmountValue.Text = AmountBox.DoubleValueOrZero.ToString(System.Globalization.CultureInfo.InvariantCulture);
  }

  // A postback of a control outside the library: it posts DES_Group as the page wrote it ("MAIN").
  protected void CheckButton_Click(object pSender, EventArgs pE)
  {
    GarlaNia.DES.Globals.Page.Validate();
  }

  protected void LockButton_Click(object pSender, EventArgs pE)
  {
    // Kept across postbacks by each control's ViewStateMgr (its compact byte of visible, enabled and read-only).
    NoteBox.ReadOnly = true;
    CodeBox.Enabled = false;
    HintBox.Visible = false;
    AmountRange.Enabled = false;
  }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Diagnostics</title></head>
<body>
  <form id="form1" runat="server">
    <des:PageManager ID="PageManager1" runat="server" CultureName="de-DE" DefaultGroup="Main"
      DefaultErrorFormatterSkinID="HyperLink with alert box">
      <MoreCultureInfo AdditionalDateSeparators="-" CenturyBreak="40" />
    </des:PageManager>
    <p>
      Amount: <des:DecimalTextBox ID="AmountBox" runat="server" />
      <des:RequiredTextValidator ID="AmountRequired" runat="server" ControlIDToEvaluate="AmountBox"
        ErrorMessage="Please enter an amount." />
      <des:RangeValidator ID="AmountRange" runat="server" ControlIDToEvaluate="AmountBox" DataType="Double"
        Minimum="2,5" ErrorMessage="At least 2,5." ErrorFormatterSkinID="Text" />
      <asp:Label ID="AmountValue" runat="server" />
    </p>
    <p>Date: <des:DateTextBox ID="DateBox" runat="server" /></p>
    <p>
      Note: <des:TextBox ID="NoteBox" runat="server" Text="Fixed" />
      Code: <des:TextBox ID="CodeBox" runat="server" />
      Hint: <des:TextBox ID="HintBox" runat="server" />
      <des:Button ID="LockButton" runat="server" Text="Lock" CausesValidation="false" OnClick="LockButton_Click" />
    </p>
    <des:Button ID="SubmitButton" runat="server" Text="Submit" />
    <des:Button ID="OtherButton" runat="server" Text="Other" Group="Other" />
    <asp:Button ID="CheckButton" runat="server" Text="Check" OnClick="CheckButton_Click" />
  </form>
</body>
</html>
