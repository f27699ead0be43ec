using System;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace GarlaNia.DES
{
  /// <summary>
  /// Determine which server controls can be connected to
  /// A ShowValue object
  /// </summary>
  public class ShowValueControlConnection : ControlConnection
  {
    public ShowValueControlConnection( Control pOwner, bool pAllowNoControl, String pPropertyName, INamingObject pParentNamingObject ) : 
      base( pOwner, pAllowNoControl, pPropertyName, pParentNamingObject )
    {
    }


    /// <summary>
    /// Override and set which server controls are valid to connect to.
    /// </summary>
    /// <param name="pControl">Control being questioned</param>
    /// <returns>True if control is valid</returns>
    public override bool IsValidControl( Control pControl )
    {
      // Only BaseNumberTextBox and Label controls are offered; anything else is left out of the
      // designer's list.
      return (pControl is BaseNumberTextBox || pControl is Label);
    }

  }
}
