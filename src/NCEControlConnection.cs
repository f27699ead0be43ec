using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace GarlaNia.DES
{
  /// <summary>
  /// The ControlToExtend connection of a NativeControlExtender: the native or custom control
  /// that the extender adds DES features to.
  /// </summary>
  public class NCEControlConnection : ControlConnection
  {
    /// <summary>
    /// Constructor used by the NativeControlExtender. The control is required and the
    /// property is ControlIDToExtend.
    /// </summary>
    /// <param name="pOwner">The NativeControlExtender. May be null at design time.</param>
    public NCEControlConnection(Control pOwner)
      : base(pOwner, false, "ControlIDToExtend", pOwner as INamingObject)
    {
    }

    /// <summary>
    /// Constructor used by Clone.
    /// </summary>
    public NCEControlConnection(Control pOwner, bool pAllowNoControl, string pPropertyName, INamingObject pParentNamingObject)
      : base(pOwner, pAllowNoControl, pPropertyName, pParentNamingObject)
    {
    }

    /// <summary>
    /// Accepts web controls and HTML controls, whose ToolTip or Title the extender manages.
    /// </summary>
    public override bool IsValidControl(Control pControl)
    {
      return pControl is WebControl || pControl is HtmlControl;
    }
  }
}
