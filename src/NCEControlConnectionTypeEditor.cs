using System;
using System.ComponentModel.Design;
using System.Web.UI;

namespace GarlaNia.DES
{
  /// <summary>
  /// A module to change a NextControlConnection - for moving to the Next Control
  /// </summary>
  public class NCEControlConnectionTypeEditor : BaseControlConnectionTypeEditor
  {
    protected override ControlConnection GetControlConnection(Object pInstance)
    {
      // This connection is built from one owner argument; null is passed since it only filters
      // candidates.
      return new NCEControlConnection(null);
    }
  }

}
