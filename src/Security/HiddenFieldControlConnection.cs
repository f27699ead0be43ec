/*
 * Restricts a control connection to hidden input fields, so a property linked through it accepts
 * only an HtmlInputHidden control.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


namespace GarlaNia.DES.Security
{
  /// <summary>
  /// Connection for HiddenField
  ///</summary>
  public class HiddenFieldControlConnection : ControlConnection
  {
    public HiddenFieldControlConnection(Control pOwner, bool pAllowNoControl, string pPropertyName, INamingObject pParentNamingObject)
      : base(pOwner, true, pPropertyName, pParentNamingObject)
    {
    }
    public override bool IsValidControl(Control pControl)
    {
      // Any other control type is rejected, and so is null, because the is test fails on null.
      return pControl is HtmlInputHidden;
    }
  }
}
