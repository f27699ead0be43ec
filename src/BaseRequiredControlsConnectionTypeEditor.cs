using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel.Design;

namespace GarlaNia.DES
{
  /// <summary>
  /// Chooses the control for a required-field entry, based on its type
  /// (check state, text or list).
  /// </summary>
  public class BaseRequiredControlsConnectionTypeEditor : BaseControlConnectionTypeEditor
  {
    protected override ControlConnection GetControlConnection( Object pInstance )
    {
      // pInstance must be a BaseRequiredControls; its owner becomes the connection's owner.
      Control lValidator = ((BaseRequiredControls)pInstance).Owner;
      if ( pInstance is RequiredCheckStateControl )
      {
        return new CheckStateControlConnection(lValidator, true, "", null);
      }
      else if (pInstance is RequiredTextControl)
      {
        return new ValidationPropertyControlConnection(lValidator, true, "", null);
      }
      else
      { // lists
        // Any other required type is treated as a list.
        return new RequiredListConditionControlConnection(lValidator, true, "", null);
      }
    }
  }
}
