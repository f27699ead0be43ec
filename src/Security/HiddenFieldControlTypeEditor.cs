using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Web.UI;
using GarlaNia.DES;

namespace GarlaNia.DES.Security
{
  /// <summary>
  /// Type editor that selects hidden field controls.
  ///</summary>
  public class HiddenFieldControlTypeEditor : BaseControlConnectionTypeEditor
  {
    /// <summary>
    /// Returns a fresh connection with no owner, and pInstance is ignored; it is used only to
    /// decide which controls the editor offers.
    /// </summary>
    protected override ControlConnection GetControlConnection(object pInstance)
    {
      return new HiddenFieldControlConnection(null, true, "", null);
    }
  }
}
