using System;

namespace GarlaNia.DES
{
  /// <summary>
  /// Can choose any DateTextBox that supports the CalendarID (basically, not the DropDownDateTextBox)
  /// </summary>
  public class BaseDateTextBoxConnectionTypeEditor : BaseControlConnectionTypeEditor {
    /// <exclude />
    protected override ControlConnection GetControlConnection(Object pInstance) {
      // The owner control is passed in, so pInstance must be a web Control or the cast throws.
      return new BaseDateTextBoxControlConnection(((System.Web.UI.Control)pInstance), true, "", null);
    }
  }

  /// <summary>
  /// Can choose any DateTextBox that supports the CalendarID (basically, not the DropDownDateTextBox)
  /// </summary>
  public class DateTextBoxConnectionTypeEditor : BaseControlConnectionTypeEditor {
    /// <exclude />
    protected override ControlConnection GetControlConnection(Object pInstance) {
      // Same as above, but with DateTextBoxControlConnection.
      return new DateTextBoxControlConnection(((System.Web.UI.Control)pInstance), true, "", null);
    }
  }
}
