<%@ Page Language="C#" %>
<%@ Register Assembly="GarlaNia.DES" Namespace="GarlaNia.DES" TagPrefix="des" %>
<script runat="server">
  void Page_Load(object pSender, EventArgs pE)
  {
    if (!IsPostBack)
    {
      Cal1.SelectedDate = new DateTime(2024, 3, 15);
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
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Date and time</title></head>
<body>
  <form id="form1" runat="server">
    <des:PageManager ID="PageManager1" runat="server" />
    <des:Calendar ID="Cal1" runat="server" OnSelectedDateChanged="Cal1_SelectedDateChanged"
      OnMonthViewChanged="Cal1_MonthViewChanged" />
    <asp:Label ID="Events" runat="server" EnableViewState="false" />
  </form>
</body>
</html>
