<%@ Page Language="C#" %>
<%@ Import Namespace="System.Globalization" %>
<%@ Register Assembly="GarlaNia.DES" Namespace="GarlaNia.DES" TagPrefix="des" %>
<script runat="server">
  // The culture comes from ?culture= (en-US when absent), so one page shows each culture's formats.
  protected override void InitializeCulture()
  {
    Culture = Request.QueryString["culture"] ?? "en-US";
    base.InitializeCulture();
  }
  // Set before the posted text is parsed; DateTime attributes in markup fail Mono's code generator.
  void Page_Init(object pSender, EventArgs pArgs)
  {
    DateBox.TodaysDate = new DateTime(2024, 6, 15);
    AnniversaryBox.TodaysDate = new DateTime(2024, 6, 15);
    DateBox.MinDate = new DateTime(2024, 1, 1);
    DateBox.MaxDate = new DateTime(2024, 12, 31);
  }
  void Page_PreRender(object pSender, EventArgs pArgs)
  {
    TextResult.Text = "[" + NameBox.Text + "]";
    FilteredResult.Text = PhoneBox.IsValid + " " + NoDigitsBox.IsValid;
    IntegerResult.Text = (IntegerBox.IsValid ? IntegerBox.IntegerValue.ToString() : "invalid") + " or " + IntegerBox.IntegerValueOrZero;
    DateResult.Text = DateBox.IsValid ? DateBox.DateValue.ToString("yyyy-MM-dd") : "invalid";
    AbbreviatedDateResult.Text = AbbreviatedDateBox.IsValid ? AbbreviatedDateBox.DateValue.ToString("yyyy-MM-dd") : "invalid";
    DecimalResult.Text = DecimalBox.IsValid ? DecimalBox.DoubleValue.ToString(CultureInfo.InvariantCulture) + " " + DecimalBox.DecimalValue.ToString(CultureInfo.InvariantCulture) : "invalid";
    CurrencyResult.Text = CurrencyBox.IsValid ? CurrencyBox.DecimalValue.ToString(CultureInfo.InvariantCulture) : "invalid";
    WholeCurrencyResult.Text = WholeCurrencyBox.IsValid ? WholeCurrencyBox.DecimalValue.ToString(CultureInfo.InvariantCulture) : "invalid";
    PercentResult.Text = PercentBox.IsValid ? PercentBox.DoubleValue.ToString(CultureInfo.InvariantCulture) : "invalid";
    BindableResult.Text = Bound(() => IntegerBox.IntegerBindable) + " " + Bound(() => DecimalBox.DoubleBindable) + " " + Bound(() => PercentBox.IntegerBindable);
    TimeResult.Text = TimeBox.IsValid ? TimeBox.TimeValue.ToString() : "invalid";
    DurationResult.Text = DurationBox.IsValid ? DurationBox.TimeValue + " " + DurationBox.TimeAsHours.ToString(CultureInfo.InvariantCulture) : "invalid";
    AnniversaryResult.Text = AnniversaryBox.IsValid ? AnniversaryBox.DateValue.ToString("MM-dd") : "invalid";
    MonthYearResult.Text = MonthYearBox.IsValid ? MonthYearBox.DateValue.ToString("yyyy-MM") : "invalid";
    PhoneResult.Text = "[" + PhoneEntry.Text + "] [" + PhoneEntry.TextNoSeparators + "]";
  }
  // What a data source would read from a Bindable property (or the exception it would meet).
  static string Bound(Func<object> pGet)
  {
    try { return (pGet() ?? "null").ToString(); }
    catch (Exception lE) { return lE.GetType().Name; }
  }
  void FillPhoneButton_Click(object pSender, EventArgs pArgs)
  {
    PhoneEntry.Text = "+44 (800) 555-0199";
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
    <des:PageManager ID="PageManager1" runat="server">
      <MoreCultureInfo AdditionalDateSeparators="-" CenturyBreak="30" />
    </des:PageManager>
    <p>
      <des:LocalizableLabel ID="NameLabel" runat="server" AssociatedControlID="NameBox" Text="Code:" />
      <des:TextBox ID="NameBox" runat="server" MaxLength="5" ConvertCase="Upper" ValueWhenBlank="(code)" />
      <des:TextCounter ID="NameCounter" runat="server" TextBoxControlID="NameBox" />
      <asp:Label ID="TextResult" runat="server" />
    </p>
    <p>
      Digits and dashes: <des:FilteredTextBox ID="PhoneBox" runat="server" Digits="true" OtherCharacters="-" />
      No digits: <des:FilteredTextBox ID="NoDigitsBox" runat="server" Digits="true" Exclude="true" />
      <asp:Label ID="FilteredResult" runat="server" />
    </p>
    <p>
      Integer: <des:IntegerTextBox ID="IntegerBox" runat="server" ShowThousandsSeparator="true" ShowSpinner="true" MinValue="1" MaxValue="5000"
        OnTextChanged="IntegerBox_TextChanged" />
      <des:RangeValidator ID="IntegerRange" runat="server" ControlIDToEvaluate="IntegerBox" ErrorMessage="Integer out of range." />
      <asp:Label ID="IntegerResult" runat="server" /> <asp:Label ID="IntegerChanged" runat="server" />
    </p>
    <p>
      Date: <des:DateTextBox ID="DateBox" runat="server" />
      <des:RangeValidator ID="DateRange" runat="server" ControlIDToEvaluate="DateBox" ErrorMessage="Date out of range." />
      <asp:Label ID="DateResult" runat="server" />
      <des:DateTextBox ID="AbbreviatedDateBox" runat="server" DateFormat="Abbreviated" />
      <asp:Label ID="AbbreviatedDateResult" runat="server" />
    </p>
    <p>
      Decimal: <des:DecimalTextBox ID="DecimalBox" runat="server" ShowThousandsSeparator="true" MaxDecimalPlaces="2" />
      <asp:Label ID="DecimalResult" runat="server" />
      Currency: <des:CurrencyTextBox ID="CurrencyBox" runat="server" UseCurrencySymbol="true" ShowThousandsSeparator="true" />
      <asp:Label ID="CurrencyResult" runat="server" />
      <des:CurrencyTextBox ID="WholeCurrencyBox" runat="server" WholeNumbersOnly="true" />
      <asp:Label ID="WholeCurrencyResult" runat="server" />
      Percent: <des:PercentTextBox ID="PercentBox" runat="server" UsePercentSymbol="true" WholeNumbersOnly="false" MaxDecimalPlaces="1" />
      <asp:Label ID="PercentResult" runat="server" />
      <asp:Label ID="BindableResult" runat="server" />
    </p>
    <p>
      Anniversary: <des:AnniversaryTextBox ID="AnniversaryBox" runat="server" />
      <asp:Label ID="AnniversaryResult" runat="server" />
      Month and year: <des:MonthYearTextBox ID="MonthYearBox" runat="server" />
      <asp:Label ID="MonthYearResult" runat="server" />
    </p>
    <p>
      Time: <des:TimeOfDayTextBox ID="TimeBox" runat="server" />
      <asp:Label ID="TimeResult" runat="server" />
      Duration: <des:DurationTextBox ID="DurationBox" runat="server" />
      <asp:Label ID="DurationResult" runat="server" />
    </p>
    <p>
      Phone: <des:MultiSegmentDataEntry ID="PhoneEntry" runat="server">
        <Segments>
          <des:DropDownListSegment FormattingTextAfter=" " OtherCharacters="+" MaxLength="3">
            <Items><asp:ListItem Value="+1" /><asp:ListItem Value="+44" /></Items>
          </des:DropDownListSegment>
          <des:IntegerTextSegment MaxLength="3" MinLength="3" FormattingTextBefore="(" FormattingTextAfter=") " />
          <des:TextSegment MaxLength="3" MinLength="3" FormattingTextAfter="-" />
          <des:TextSegment MaxLength="4" MinLength="4" />
        </Segments>
      </des:MultiSegmentDataEntry>
      <des:MultiSegmentDataEntryValidator ID="PhoneValidator" runat="server" ControlIDToEvaluate="PhoneEntry" ErrorMessage="Phone incomplete." />
      <asp:Label ID="PhoneResult" runat="server" />
      <des:Button ID="FillPhoneButton" runat="server" Text="Fill phone" CausesValidation="false" OnClick="FillPhoneButton_Click" />
    </p>
    <des:Button ID="SubmitButton" runat="server" Text="Submit" />
  </form>
</body>
</html>
