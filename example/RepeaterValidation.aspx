<%@ Page Language="C#" %>
<%@ Register Assembly="GarlaNia.DES" Namespace="GarlaNia.DES" TagPrefix="des" %>
<script runat="server">
  protected void Page_Load(object sender, EventArgs e)
  {
    if (!IsPostBack)
    {
      Rows.DataSource = new string[] { "first", "second" };
      Rows.DataBind();
    }
  }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Validators in a Repeater</title></head>
<body>
  <form id="form1" runat="server">
    <asp:Repeater ID="Rows" runat="server">
      <ItemTemplate>
        <p>
          <asp:TextBox ID="RowBox" runat="server" />
          <des:RequiredTextValidator ID="RowRequired" runat="server" ControlIDToEvaluate="RowBox"
            ErrorMessage="This row needs a value." />
        </p>
      </ItemTemplate>
    </asp:Repeater>
    <des:Button ID="SubmitButton" runat="server" Text="Submit" />
  </form>
</body>
</html>
