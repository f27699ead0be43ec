using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel.Design;

namespace GarlaNia.DES
{
  ///  <summary>The root designer for any control inside a control supporting BasePopupToggle, 
  ///  including popup panels for the Month/Year picker controls (MonthYearPicker and PopupPickMonthYear) 
  ///  and TimeSelector.
  ///  </summary>
  public class BasePopupPanelDesigner : BaseDESDesigner
  {
    /// <summary>
    /// Hides ChangeMonitorGroups on popup panel controls when the InteractivePages licence is
    /// missing.
    /// </summary>
    protected override void DesignTimePropertiesToHide(ArrayList pProperties) {
      base.DesignTimePropertiesToHide(pProperties);

      if (! ProductLicensing.InteractivePagesFound)
      {
        pProperties.Add ("ChangeMonitorGroups");
      }

    }

  }
}
