<%@ Page Language="C#" %>
<%@ Register Assembly="GarlaNia.DES" Namespace="GarlaNia.DES" TagPrefix="des" %>
<!DOCTYPE html>
<script runat="server">
  void Page_Load(object sender, EventArgs e)
  {
    // The list's size follows the posted count, as a page that adds and removes items would.
    int lCount;
    int.TryParse(ItemCount.Text, out lCount);
    SizeList.Items.Clear();
    for (int i = 0; i < lCount; i++)
      SizeList.Items.Add("Item " + i);
    // A check the page makes itself, such as a look-up, marks the validator invalid before validation.
    if (IsPostBack && IgnoreBox.Text == "taken")
      IgnoreVal.IsValid = false;
    CustomVal.ServerCondition = new GarlaNia.DES.ServerConditionEventHandler(EvenLength);
  }

  void EvenLength(GarlaNia.DES.BaseCondition pCondition, GarlaNia.DES.ConditionEventArgs pArgs)
  {
    pArgs.IsMatch = CustomBox.Text.Length % 2 == 0;
  }

  void Submit_Click(object sender, EventArgs e)
  {
    Result.Text = Globals.Page.IsValid ? "Valid" : "Invalid";
  }
</script>
<html>
<head runat="server"><title>Validation</title></head>
<body>
  <form id="form1" runat="server">
    <des:PageManager ID="PageManager1" runat="server" />
    <p><a href="Validation2.aspx">Groups, formatters and summaries</a></p>
    <p>
      <asp:TextBox ID="ReqText" runat="server" />
      <des:RequiredTextValidator ID="ReqTextVal" runat="server" ControlIDToEvaluate="ReqText"
        UnassignedValues="|none|n/a" ErrorMessage="Required text." />
    </p>
    <p>
      <asp:DropDownList ID="ReqList" runat="server">
        <asp:ListItem Value="" Text="-- pick --" /><asp:ListItem>Red</asp:ListItem><asp:ListItem>Blue</asp:ListItem>
      </asp:DropDownList>
      <des:RequiredListValidator ID="ReqListVal" runat="server" ControlIDToEvaluate="ReqList" UnassignedIndex="0" ErrorMessage="Pick a colour." />
    </p>
    <p>
      <asp:ListBox ID="SelList" runat="server"><asp:ListItem>One</asp:ListItem><asp:ListItem>Two</asp:ListItem></asp:ListBox>
      <des:RequiredSelectionValidator ID="ReqSelVal" runat="server" ControlIDToEvaluate="SelList" ErrorMessage="Select an item." />
    </p>
    <p>
      <asp:CheckBox ID="Agree" runat="server" Text="I agree" />
      <des:CheckStateValidator ID="CheckVal" runat="server" ControlIDToEvaluate="Agree" Checked="true" ErrorMessage="You must agree." />
    </p>
    <p>
      <asp:DropDownList ID="Size" runat="server">
        <asp:ListItem>Small</asp:ListItem><asp:ListItem>Medium</asp:ListItem><asp:ListItem>Large</asp:ListItem><asp:ListItem>Huge</asp:ListItem>
      </asp:DropDownList>
      <des:SelectedIndexValidator ID="IndexVal" runat="server" ControlIDToEvaluate="Size" Index="3" Selected="false"
        ErrorMessage="Huge is sold out." />
      <des:SelectedIndexRangesValidator ID="RangesVal" runat="server" ControlIDToEvaluate="Size" ErrorMessage="Choose Medium or Large.">
        <Ranges><des:SelectedIndexRange StartIndex="1" EndIndex="2" /></Ranges>
      </des:SelectedIndexRangesValidator>
    </p>
    <p>
      <asp:TextBox ID="ItemCount" runat="server" Text="0" />
      <asp:ListBox ID="SizeList" runat="server" EnableViewState="false" />
      <des:ListSizeValidator ID="ListSizeVal" runat="server" ControlIDToEvaluate="SizeList" Minimum="1" Maximum="3"
        ErrorMessage="The list needs 1 to 3 items." />
    </p>
    <p>
      <asp:TextBox ID="Zip" runat="server" />
      <des:RegexValidator ID="RegexVal" runat="server" ControlIDToEvaluate="Zip" Expression="^\d{5}$" ErrorMessage="A zip code has 5 digits." />
      <asp:TextBox ID="Code" runat="server" />
      <des:CharacterValidator ID="CharVal" runat="server" ControlIDToEvaluate="Code" LettersUppercase="true" Digits="true"
        ErrorMessage="Only capitals and digits." />
    </p>
    <p>
      <asp:TextBox ID="Fruit" runat="server" />
      <des:CompareToStringsValidator ID="StringsVal" runat="server" ControlIDToEvaluate="Fruit" ErrorMessage="Apple or Pear only.">
        <Items><des:CompareToStringsItem Value="Apple" /><des:CompareToStringsItem Value="Pear" /></Items>
      </des:CompareToStringsValidator>
      <asp:TextBox ID="Comment" runat="server" />
      <des:UnwantedWordsValidator ID="WordsVal" runat="server" ControlIDToEvaluate="Comment" ErrorMessage="Mind your language.">
        <Items><des:UnwantedWordsItem Value="darn" /></Items>
      </des:UnwantedWordsValidator>
    </p>
    <p>
      <asp:TextBox ID="Email" runat="server" />
      <des:EmailAddressValidator ID="EmailVal" runat="server" ControlIDToEvaluate="Email" ErrorMessage="Not an e-mail address." />
      <asp:TextBox ID="Card" runat="server" />
      <des:CreditCardNumberValidator ID="CardVal" runat="server" ControlIDToEvaluate="Card" ErrorMessage="Not a card number." />
      <asp:TextBox ID="Routing" runat="server" />
      <des:ABARoutingNumberValidator ID="AbaVal" runat="server" ControlIDToEvaluate="Routing" ErrorMessage="Not a routing number." />
    </p>
    <p>
      <asp:TextBox ID="Qty" runat="server" />
      <des:DataTypeCheckValidator ID="TypeVal" runat="server" ControlIDToEvaluate="Qty" DataType="Integer"
        ErrorMessage="{LABEL} must be a whole number." Label-Text="Quantity" />
      <asp:TextBox ID="Age" runat="server" />
      <des:RangeValidator ID="RangeVal" runat="server" ControlIDToEvaluate="Age" DataType="Integer" Minimum="18" Maximum="65"
        ErrorMessage="Age must be {MINIMUM} to {MAXIMUM}." />
      <asp:TextBox ID="Price" runat="server" />
      <des:CompareToValueValidator ID="ValueVal" runat="server" ControlIDToEvaluate="Price" DataType="Price"
        Operator="LessThanEqual" ValueToCompare="100.00" ErrorMessage="At most 100.00." />
    </p>
    <p>
      <asp:TextBox ID="Low" runat="server" /> <asp:TextBox ID="High" runat="server" />
      <des:CompareTwoFieldsValidator ID="TwoVal" runat="server" ControlIDToEvaluate="Low" SecondControlIDToEvaluate="High"
        DataType="Integer" Operator="LessThan" ErrorMessage="Low must be below High." />
      <des:DifferenceValidator ID="DiffVal" runat="server" ControlIDToEvaluate="Low" SecondControlIDToEvaluate="High"
        DataType="Integer" Operator="LessThanEqual" DifferenceValue="10" ErrorMessage="At most 10 apart." />
    </p>
    <p>
      <asp:TextBox ID="Title" runat="server" />
      <des:TextLengthValidator ID="LengthVal" runat="server" ControlIDToEvaluate="Title" Minimum="2" Maximum="10"
        ErrorMessage="{COUNT} characters; use {MINIMUM} to {MAXIMUM}." />
      <asp:TextBox ID="Summary" runat="server" />
      <des:WordCountValidator ID="WordCountVal" runat="server" ControlIDToEvaluate="Summary" Minimum="1" Maximum="3"
        ErrorMessage="{COUNT} words; at most {MAXIMUM}." />
    </p>
    <p>
      <asp:CheckBoxList ID="Toppings" runat="server">
        <asp:ListItem>Cheese</asp:ListItem><asp:ListItem>Ham</asp:ListItem><asp:ListItem>Olives</asp:ListItem>
      </asp:CheckBoxList>
      <des:CountSelectionsValidator ID="CountVal" runat="server" ControlIDToEvaluate="Toppings" Minimum="1" Maximum="2"
        ErrorMessage="Choose 1 or 2 toppings." />
    </p>
    <p>
      <asp:TextBox ID="Phone" runat="server" /> <asp:TextBox ID="Mobile" runat="server" />
      <des:MultipleRequiredControlsValidator ID="MultiReqVal" runat="server" Mode="AtLeastOne" ErrorMessage="Give a phone number.">
        <ControlsToEvaluate>
          <des:RequiredTextControl ControlIDToEvaluate="Phone" /><des:RequiredTextControl ControlIDToEvaluate="Mobile" />
        </ControlsToEvaluate>
      </des:MultipleRequiredControlsValidator>
      <des:MultiConditionValidator ID="MultiCondVal" runat="server" Operator="OR" ErrorMessage="Phone or mobile must be digits.">
        <Conditions>
          <des:RegexCondition ControlIDToEvaluate="Phone" Expression="^\d+$" />
          <des:RegexCondition ControlIDToEvaluate="Mobile" Expression="^\d+$" />
        </Conditions>
      </des:MultiConditionValidator>
      <des:CountTrueConditionsValidator ID="CountTrueVal" runat="server" Minimum="2" Maximum="2" ErrorMessage="Both numbers are needed.">
        <Conditions>
          <des:RequiredTextCondition ControlIDToEvaluate="Phone" />
          <des:RequiredTextCondition ControlIDToEvaluate="Mobile" />
        </Conditions>
      </des:CountTrueConditionsValidator>
    </p>
    <p>
      <asp:TextBox ID="CustomBox" runat="server" />
      <des:CustomValidator ID="CustomVal" runat="server" ErrorMessage="Use an even number of characters." />
      <asp:TextBox ID="IgnoreBox" runat="server" />
      <des:IgnoreConditionValidator ID="IgnoreVal" runat="server" ErrorMessage="That name is taken." />
    </p>
    <p>
      <asp:TextBox ID="First" runat="server" /> <asp:TextBox ID="Second" runat="server" />
      <des:DuplicateEntryValidator ID="DupVal" runat="server" ErrorMessage="The entries must differ.">
        <ControlsToMatch><des:LabeledControl ControlID="First" /><des:LabeledControl ControlID="Second" /></ControlsToMatch>
      </des:DuplicateEntryValidator>
    </p>
    <p>
      <des:Button ID="Submit" runat="server" Text="Submit" OnClick="Submit_Click" />
      <asp:Label ID="Result" runat="server" />
    </p>
  </form>
</body>
</html>
