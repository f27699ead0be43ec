<%@ Page Language="C#" %>
<%@ Register Assembly="GarlaNia.DES" Namespace="GarlaNia.DES" TagPrefix="des" %>
<!DOCTYPE html>
<script runat="server">
  void Page_Load(object sender, EventArgs e)
  {
    // A native button validates group B once registered.
    Globals.Page.SubmitPageManager.RegisterSubmitControl(NativeB, "B", true);
    Globals.Page.ChangeStyleOnControlsWithError = true;
    Globals.Page.HiliteFieldsNearbyError = true;
    if (Request.QueryString["mode"] != null)
      Summary.DisplayMode = (GarlaNia.DES.ValidationSummaryDisplayMode)Enum.Parse(typeof(GarlaNia.DES.ValidationSummaryDisplayMode), Request.QueryString["mode"]);
  }

  void Page_PreRender(object sender, EventArgs e)
  {
    // After the buttons validate, which would otherwise mark the page valid again.
    if (IsPostBack && AddNote.Checked)
      Summary.AddMessage("Also read the note.");
  }

  void Clicked(object sender, EventArgs e)
  {
    ClickedBy.Text = ((Control)sender).ID + " clicked";
  }

  void ImageClicked(object sender, ImageClickEventArgs e)
  {
    ClickedBy.Text = ((Control)sender).ID + " clicked at " + e.X + "," + e.Y;
  }
</script>
<html>
<head runat="server"><title>Validation groups, formatters and summaries</title></head>
<body>
  <form id="form1" runat="server">
    <des:PageManager ID="PageManager1" runat="server" />
    <p>
      <asp:TextBox ID="NameA" runat="server" />
      <des:RequiredTextValidator ID="ValA" runat="server" ControlIDToEvaluate="NameA" Group="A" ErrorMessage="A is required." />
      <asp:TextBox ID="NameB" runat="server" />
      <des:RequiredTextValidator ID="ValB" runat="server" ControlIDToEvaluate="NameB" Group="B" ErrorMessage="B is required."
        ErrorFormatter-ForeColor="Blue" />
    </p>
    <p>
      <asp:TextBox ID="Styled" runat="server" />
      <des:RequiredTextValidator ID="FmtText" runat="server" ControlIDToEvaluate="Styled" ErrorFormatterSkinID="Text"
        ShowRequiredFieldMarker="true" NoErrorFormatter-Mode="Validated" NoErrorFormatter-Text="Looks good."
        NoErrorFormatter-ImageURL="" ErrorMessage="Text formatter." />
      <des:RequiredTextValidator ID="FmtAlert" runat="server" ControlIDToEvaluate="Styled"
        ErrorFormatterSkinID="Image with Alert Box" ErrorMessage="Alert formatter." />
      <des:RequiredTextValidator ID="FmtTip" runat="server" ControlIDToEvaluate="Styled"
        ErrorFormatterSkinID="Image with Tooltip" ErrorMessage="Tooltip formatter." />
      <des:RequiredTextValidator ID="FmtLink" runat="server" ControlIDToEvaluate="Styled"
        ErrorFormatterSkinID="Hyperlink with Alert Box {Display='Dynamic'}" ErrorMessage="Link formatter." />
      <des:Button ID="ButtonStyled" runat="server" Text="Check" />
    </p>
    <p>
      <asp:TextBox ID="FirstName" runat="server" />
      <des:RequiredTextValidator ID="FirstReq" runat="server" ControlIDToEvaluate="FirstName" Group="C" ErrorMessage="First name?">
        <HiliteFields><des:ControlConnection ControlID="LastName" /></HiliteFields>
      </des:RequiredTextValidator>
      <asp:TextBox ID="LastName" runat="server" />
      <des:RequiredTextValidator ID="LastReq" runat="server" ControlIDToEvaluate="LastName" Group="C" ErrorMessage="Last name?" />
      <des:CombinedErrorMessages ID="Combined" runat="server" ErrorFormatter-ForeColor="Green">
        <Validators>
          <des:ValidatorControlConnection ControlID="FirstReq" /><des:ValidatorControlConnection ControlID="LastReq" />
        </Validators>
      </des:CombinedErrorMessages>
      <des:Button ID="ButtonNames" runat="server" Text="Names" Group="C" />
    </p>
    <p>
      <asp:CheckBox ID="Contact" runat="server" Text="Contact me" />
      <asp:TextBox ID="ContactEmail" runat="server" />
      <des:RequiredTextValidator ID="ContactReq" runat="server" ControlIDToEvaluate="ContactEmail" Group="D" ErrorMessage="Your e-mail?">
        <EnablerContainer><des:CheckStateCondition ControlIDToEvaluate="Contact" Checked="true" /></EnablerContainer>
      </des:RequiredTextValidator>
      <asp:TextBox ID="Reason" runat="server" />
      <des:RequiredTextValidator ID="ReasonReq" runat="server" ControlIDToEvaluate="Reason" Group="D" ErrorMessage="Why not?">
        <EnablerContainer><des:CheckStateCondition ControlIDToEvaluate="Contact" Checked="true" NotCondition="true" /></EnablerContainer>
      </des:RequiredTextValidator>
      <des:Button ID="ButtonContact" runat="server" Text="Send" Group="D" />
    </p>
    <des:ValidationSummary ID="Summary" runat="server" Group="A" HeaderText="Please fix:" />
    <p>
      <asp:CheckBox ID="AddNote" runat="server" Text="Add a note" />
      <des:Button ID="ButtonAll" runat="server" Text="Save all" Group="*" />
      <des:Button ID="ButtonA" runat="server" Text="Save A" Group="A" OnClick="Clicked" />
      <des:Button ID="ButtonB" runat="server" Text="Save B" Group="B" SkipPostBackEventsWhenInvalid="False" OnClick="Clicked" />
      <des:LinkButton ID="LinkA" runat="server" Text="Link A" Group="A" OnClick="Clicked" />
      <des:ImageButton ID="ImageA" runat="server" ImageUrl="~/DES/Appearance/Shared/spacer.GIF" Group="A" OnClick="ImageClicked" />
      <des:HtmlInputButton ID="InputA" runat="server" type="submit" value="Input A" Group="A" OnServerClick="Clicked" />
      <asp:Button ID="NativeB" runat="server" Text="Native B" OnClick="Clicked" />
      <asp:Label ID="ClickedBy" runat="server" EnableViewState="false" />
    </p>
  </form>
</body>
</html>
