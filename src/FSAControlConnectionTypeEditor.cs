/*
 * Offers, in the shared designer drop-down, only the control IDs that an owner-less
 * FSAControlConnection accepts through IsValidControl; the edited instance is not consulted.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace GarlaNia.DES
{
  /// <summary>
  /// A ControlConnectionEditor that takes a ActiveFormGroupID
  /// </summary>
  public class FSAControlConnectionTypeEditor : BaseControlConnectionTypeEditor
  {
    protected override ControlConnection GetControlConnection( Object pInstance )
    {
      return new FSAControlConnection( null, true, "", null );
    }
  }
}
