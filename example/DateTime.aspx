<%@ Page Language="C#" %>
<%@ Register Assembly="GarlaNia.DES" Namespace="GarlaNia.DES" TagPrefix="des" %>
<script runat="server">
  void Page_Load(object pSender, EventArgs pE)
  {
    // Mono's page compiler cannot write DateTime attributes, so dated entries are added here.
    Sd1.Dates.Add(new SpecialSingleDate(new DateTime(2024, 3, 20), SelectableState.Unselectable, "Inventory day"));
    Sd1.Dates.Add(new SpecialDateRange(new DateTime(2024, 3, 25), new DateTime(2024, 3, 27), SelectableState.Unselectable, "Spring break"));
    Sd1.Dates.Add(new SpecialSingleDate(new DateTime(2024, 3, 10), SelectableState.Selectable, "Open Sunday"));
    Sd1.Dates.Add(new SpecialSingleDate(new DateTime(2025, 3, 8), SelectableState.Unselectable, "Stocktaking"));
    SpecialSingleDate lClass = new SpecialSingleDate(new DateTime(2024, 3, 14), SelectableState.Selectable, "Class");
    lClass.Rows.Add(new TimeRow(new TimeSpan(9, 0, 0)));
    Sd2.Dates.Add(lClass);
    // A nested tag inside a TextBox-derived control becomes its Text under Mono, so the times are added here.
    Todtb1.PopupTimePicker.AddTimes(new TimeSpan(9, 0, 0), new TimeSpan(11, 0, 0), 30);
    if (!IsPostBack)
    {
      Cal1.SelectedDate = new DateTime(2024, 3, 15);
      Msc1.InitialMonthView = new DateTime(2024, 3, 1);
      Msc1.TodaysDate = new DateTime(2024, 3, 20);
      Cal2.TodaysDate = new DateTime(2024, 3, 20);
      Cal2.SelectedDate = new DateTime(2024, 3, 12);
      Cal3.SelectedDate = new DateTime(2024, 3, 1);
      Myp1.MonthYearAsDateTime = new DateTime(2024, 3, 1);
    }
  }
  void Cal1_SelectedDateChanged(object pSender, EventArgs pE)
  {
    Events.Text += "Cal1 SelectedDateChanged " + Cal1.SelectedDate.ToString("yyyy-MM-dd") + ";";
  }
  void Cal1_MonthViewChanged(object pSender, MonthViewChangedEventArgs pE)
  {
    Events.Text += "Cal1 MonthViewChanged;";
  }
  void Myp1_SelectedDateChanged(object pSender, EventArgs pE)
  {
    Events.Text += "Myp1 SelectedDateChanged " + Myp1.Month + "/" + Myp1.Year + " " + Myp1.MonthYearAsDateTime.ToString("yyyy-MM-dd") + ";";
  }
  void Tp1_SelectedTimeChanged(object pSender, EventArgs pE)
  {
    Events.Text += "Tp1 SelectedTimeChanged " + Tp1.SelectedTime + ";";
  }
  void Msc1_SelectedDateChanged(object pSender, EventArgs pE)
  {
    Events.Text += "Msc1 " + Msc1.SelectedDates.Count + ":";
    foreach (DateTime lDate in Msc1.SelectedDates) Events.Text += " " + lDate.Day;
    Events.Text += ";";
  }
  void Qdm1_OnSelection(object pSender, EventArgs pE)
  {
    Events.Text += "Qdm1 OnSelection " + Qdm1.SelectedIndex + " " + Qdm1.SelectedName + ";";
  }
  void Cal2_SelectedDateChanged(object pSender, EventArgs pE)
  {
    Events.Text += "Cal2 SelectedDateChanged " + Cal2.SelectedDate.ToString("yyyy-MM-dd") + ";";
  }
  void Cal3_Command(object pSender, CommandEventArgs pE)
  {
    Events.Text += "Cal3 Command " + pE.CommandName + " " + pE.CommandArgument + ";";
  }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Date and time</title></head>
<body>
  <form id="form1" runat="server">
    <des:PageManager ID="PageManager1" runat="server" />
    <des:Calendar ID="Cal1" runat="server" ShowSelectedDateControlID="Dtb1" OnSelectedDateChanged="Cal1_SelectedDateChanged"
      OnMonthViewChanged="Cal1_MonthViewChanged" />
    <des:MultiSelectionCalendar ID="Msc1" runat="server" SelectWeeks="true" SelectMonth="true" SelectDOW="true"
      MaximumSelectedDates="8" InitialMonthViewMode="InitialMonthView" OnSelectedDateChanged="Msc1_SelectedDateChanged" />
    <des:MonthYearPicker ID="Myp1" runat="server" OnSelectedDateChanged="Myp1_SelectedDateChanged" />
    <des:TimePicker ID="Tp1" runat="server" OnSelectedTimeChanged="Tp1_SelectedTimeChanged">
      <des:TimePickerTimeValue TimeValue="9:00" />
      <des:TimePickerTimeValue TimeValue="9:30" />
      <des:TimePickerTimeValue TimeValue="10:00" />
    </des:TimePicker>
    <des:DateTextBox ID="Dtb1" runat="server" />
    <des:QuickDateMenu ID="Qdm1" runat="server" DateTextBoxControlID="Dtb1" PostBackValues="true" AutoPostBack="true"
      OnOnSelection="Qdm1_OnSelection">
      <des:QuickDateItem Label="Today" QuickRange="Today" />
      <des:QuickDateItem Label="" />
      <des:QuickDateItem Label="Tomorrow" QuickRange="Tomorrow" />
    </des:QuickDateMenu>
    <des:SpecialDates ID="Sd1" runat="server" DayOfWeekConflictRule="AlwaysDate">
      <des:SpecialDayOfWeek DayOfWeek="Sunday" Selectable="Unselectable" Label="Closed on Sundays" />
      <des:SpecialAnnualDate Month="3" DayOffset="8" Selectable="Selectable" Label="Holiday" CssClass="DES_SDSelectable2" />
    </des:SpecialDates>
    <des:Calendar ID="Cal2" runat="server" SpecialDatesControlID="Sd1" OnSelectedDateChanged="Cal2_SelectedDateChanged" />
    <des:DateTextBox ID="Dtb2" runat="server" SpecialDatesControlID="Sd1" ShowPopupCalendar="true" />
    <des:UnselectableDatesValidator ID="Udv1" runat="server" ControlIDToEvaluate="Dtb2" ErrorMessage="{DATELABEL} cannot be chosen." />
    <des:MonthYearTextBox ID="Mytb1" runat="server" ShowPopupMonthYearPicker="true" />
    <des:TimeOfDayTextBox ID="Todtb1" runat="server" ShowPopupTimePicker="true" TimePickerFill="Manual" />
    <des:UnselectableTimesValidator ID="Utv1" runat="server" ControlIDToEvaluate="Todtb1" ErrorMessage="Pick a listed time." />
    <des:SpecialDates ID="Sd2" runat="server" />
    <des:Calendar ID="Cal3" runat="server" SpecialDatesControlID="Sd2" OnCommand="Cal3_Command">
      <DayCellFormatter Format="Table">
        <TableFormatter Header="Slots" HeaderHorizontalAlign="Center">
          <Columns>
            <des:ButtonTRColumn Text="Book" CommandName="Book" CommandArgument="morning" />
            <des:LinkButtonTRColumn Text="Cancel" CommandName="Cancel" CommandArgument="morning" />
          </Columns>
        </TableFormatter>
      </DayCellFormatter>
    </des:Calendar>
    <des:Button ID="Submit" runat="server" Text="Submit" />
    <asp:Label ID="Events" runat="server" EnableViewState="false" />
  </form>
</body>
</html>
