<%@ Page Language="C#" %>
<%@ Register Assembly="GarlaNia.DES" Namespace="GarlaNia.DES" TagPrefix="des" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Menus and interactive pages</title></head>
<script runat="server">
  void Menu_MenuSelected(object pSender, GarlaNia.DES.MenuCommandIDEventArgs pArgs)
  {
    MenuResult.Text = ((Control)pSender).ID + " selected command " + pArgs.CommandID;
  }

  void Page_Load(object pSender, EventArgs pE)
  {
    // The PageManager hands its settings to the page at LoadComplete, after the buttons
    // validate; the change monitor must be on when the validator's ChangeMonitorCondition runs.
    PageManager1.TransferProperties();
    if (!IsPostBack)
      BindGrid();
  }

  void BindGrid()
  {
    Grid.DataSource = new[] { new { Name = "Ann" }, new { Name = "Bob" } };
    Grid.DataBind();
  }

  void Grid_RowCommand(object pSender, GridViewCommandEventArgs pArgs)
  {
    GridResult.Text = "Command " + pArgs.CommandName + " on row " + pArgs.CommandArgument;
  }

  void Grid_RowEditing(object pSender, GridViewEditEventArgs pArgs)
  {
    Grid.EditIndex = pArgs.NewEditIndex;
    BindGrid();
  }

  void Grid_EndEditing(object pSender, EventArgs pE)
  {
    Grid.EditIndex = -1;
    BindGrid();
  }

  void Page_PreRender(object pSender, EventArgs pE)
  {
    CmState.Text = "Contact changed: " + GarlaNia.DES.Globals.Page.ChangeMonitor.HasChanged("Contact");
  }
</script>
<body>
  <form id="form1" runat="server">
    <des:PageManager ID="PageManager1" runat="server" ChangeMonitor-Enabled="True">
      <HintManager DefaultSharedHintFormatterName="OnPage">
        <SharedHintFormatters>
          <des:HintFormatter Name="OnPage" DisplayMode="Static" HintControlID="HintArea" />
        </SharedHintFormatters>
      </HintManager>
    </des:PageManager>
    <h2>Menus</h2>
    <p>
      <asp:Label ID="MenuTarget" runat="server" Text="Right-click here" />
      <des:ContextMenu ID="Menu" runat="server" OnMenuSelected="Menu_MenuSelected">
        <des:ClickItem ControlID="MenuTarget" MouseButtonType="Right" />
        <des:MenuCommandItem CommandID="1" CommandLabel="Copy" PostBack="true" />
        <des:MenuCommandItem CommandID="2" CommandLabel="Paste" PostBack="true" />
      </des:ContextMenu>
      <asp:Label ID="MenuResult" runat="server" />
    </p>
    <h2>Calculation</h2>
    <p>
      (<des:DecimalTextBox ID="CalcA" runat="server" Text="10" />
      * (2 + <asp:CheckBox ID="CalcChk" runat="server" Text="+3" />)
      + <asp:DropDownList ID="CalcList" runat="server"><asp:ListItem Text="none" /><asp:ListItem Text="one" /><asp:ListItem Text="five" /></asp:DropDownList>
      + (checked ? 100 : 0))
      / <des:DecimalTextBox ID="CalcB" runat="server" Text="3" />
      = <asp:Label ID="CalcResult" runat="server" Text="?" />
      <des:CalculationController ID="Calc" runat="server" ShowValueControlID="CalcResult"
        RoundMode="Truncate" DecimalPlaces="Decimal2" InvalidValueLabel="Cannot divide by zero">
        <Expression>
          <des:NumericTextBoxCalcItem TextBoxControlID="CalcA" />
          <des:ParenthesisCalcItem Operator="Multiply">
            <Expression>
              <des:ConstantCalcItem Constant="2" />
              <des:CheckStateCalcItem CheckStateControlID="CalcChk" ValueWhenChecked="3" />
            </Expression>
          </des:ParenthesisCalcItem>
          <des:ListConstantsCalcItem ListControlID="CalcList">
            <ConstantsForSelectedIndexes>
              <des:ConstantForSelectedIndex StartIndex="1" Constant="1" />
              <des:ConstantForSelectedIndex StartIndex="2" Constant="5" />
            </ConstantsForSelectedIndexes>
          </des:ListConstantsCalcItem>
          <des:ConditionCalcItem>
            <ConditionContainer>
              <des:CheckStateCondition ControlIDToEvaluate="CalcChk" />
            </ConditionContainer>
            <ExpressionWhenTrue>
              <des:ConstantCalcItem Constant="100" />
            </ExpressionWhenTrue>
          </des:ConditionCalcItem>
          <des:NumericTextBoxCalcItem Operator="Divide" TextBoxControlID="CalcB" />
        </Expression>
      </des:CalculationController>
      <des:RequiredTextValidator ID="CalcRequired" runat="server" ControlIDToEvaluate="Calc"
        ErrorMessage="The calculation has no result." />
      <des:Button ID="CalcButton" runat="server" Text="Calculate" />
    </p>
    <h2>Field state</h2>
    <p>
      <asp:CheckBox ID="FscChk" runat="server" Text="I have a nickname" />
      <asp:TextBox ID="FscNick" runat="server" />
      <des:RequiredTextValidator ID="FscNickRequired" runat="server" ControlIDToEvaluate="FscNick"
        ErrorMessage="Please enter the nickname.">
        <EnablerContainer>
          <des:VisibleCondition ControlIDToEvaluate="FscNick" />
        </EnablerContainer>
      </des:RequiredTextValidator>
      <des:FieldStateController ID="Fsc" runat="server" ControlIDToChange="FscNick"
        ConditionFalse-Visible="false" ConditionFalse-Enabled="false">
        <ConditionContainer>
          <des:CheckStateCondition ControlIDToEvaluate="FscChk" />
        </ConditionContainer>
      </des:FieldStateController>
      <des:Button ID="FscButton" runat="server" Text="Save" />
    </p>
    <h2>Several fields and commands</h2>
    <p>
      <asp:CheckBox ID="MfscChk" runat="server" Text="Ship elsewhere" />
      <asp:TextBox ID="MfscStreet" runat="server" />
      <asp:TextBox ID="MfscCity" runat="server" />
      <des:MultiFieldStateController ID="Mfsc" runat="server" ConditionFalse-Enabled="false" ConditionFalse-ReadOnly="true">
        <ControlConnections>
          <des:FSAControlConnection ControlID="MfscStreet" />
          <des:FSAControlConnection ControlID="MfscCity" />
        </ControlConnections>
        <ConditionContainer>
          <des:CheckStateCondition ControlIDToEvaluate="MfscChk" />
        </ConditionContainer>
      </des:MultiFieldStateController>
      <input type="button" id="CmdEdit" runat="server" value="Edit" />
      <asp:TextBox ID="CmdNotes" runat="server" />
      <des:FSCOnCommand ID="FscCmd" runat="server" ControlIDToRunThisAction="CmdEdit"
        ControlIDToChange="CmdNotes" VisibleState="True" />
      <asp:TextBox ID="CmdFirst" runat="server" />
      <asp:TextBox ID="CmdLast" runat="server" />
      <des:MultiFSCOnCommand ID="MfscCmd" runat="server" ControlIDToRunThisAction="CmdEdit"
        EnabledState="True">
        <ControlConnections>
          <des:FSAControlConnection ControlID="CmdFirst" />
          <des:FSAControlConnection ControlID="CmdLast" />
        </ControlConnections>
      </des:MultiFSCOnCommand>
    </p>
    <h2>Required field markers</h2>
    <p>
      Name<des:RequiredFieldMarker ID="NameMarker" runat="server" ToolTip="Required" />
      City<des:RequiredFieldMarker ID="CityMarker" runat="server" Text="(required)" />
      <des:RequiredFieldsDescription ID="RequiredDescription" runat="server" />
    </p>
    <h2>Change monitor</h2>
    <p>
      <des:TextBox ID="CmName" runat="server" ChangeMonitorGroups="Contact" />
      <des:RequiredTextValidator ID="CmNameRequired" runat="server" ControlIDToEvaluate="CmName"
        ErrorMessage="You changed the contact; enter a name.">
        <EnablerContainer>
          <des:ChangeMonitorCondition ChangeMonitorGroups="Contact" />
        </EnablerContainer>
      </des:RequiredTextValidator>
      <asp:Label ID="CmState" runat="server" />
      <des:Button ID="CmButton" runat="server" Text="Save contact" />
    </p>
    <h2>Native control extender and hints</h2>
    <p>
      <asp:TextBox ID="NceBox" runat="server" ToolTip="Plain tooltip" />
      <des:NativeControlExtender ID="Nce" runat="server" ControlIDToExtend="NceBox"
        ToolTip="Your phone number" Hint="Digits only, with the area code." />
      <asp:Label ID="HintArea" runat="server" />
    </p>
    <h2>Grid commands</h2>
    <asp:GridView ID="Grid" runat="server" AutoGenerateColumns="false" OnRowCommand="Grid_RowCommand"
      OnRowEditing="Grid_RowEditing" OnRowUpdating="Grid_EndEditing" OnRowCancelingEdit="Grid_EndEditing">
      <Columns>
        <asp:BoundField DataField="Name" HeaderText="Name" />
        <des:CommandField ShowEditButton="true" ButtonType="Button" Group="Grid" />
        <des:ButtonField CommandName="Pick" Text="Pick" ButtonType="Button" ValidationGroup="Grid" />
      </Columns>
    </asp:GridView>
    <asp:Label ID="GridResult" runat="server" />
  </form>
</body>
</html>
