using System;

namespace GarlaNia.DES
{
  /// <summary>
  /// Control a CanChangeValueControlConnection
  /// </summary>
  public class CanChangeValueControlConnectionTypeEditor : BaseControlConnectionTypeEditor
  {
    protected override ControlConnection GetControlConnection(Object pInstance)
    {
      // Lists controls whose value can be changed, as CanChangeValueControlConnection decides.
      return new CanChangeValueControlConnection(null, true, "", null);
    }
  }

  /// <summary>
  /// Chooses the control that a label is attached to, using a ValidationPropertyControlConnection.
  /// </summary>
  public class LabeledControl_ControlIDTypeEditor : BaseControlConnectionTypeEditor
  {
    protected override ControlConnection GetControlConnection(Object pInstance)
    {
      // Uses the same connection type as ValidationPropertyControlConnectionTypeEditor.
      return new ValidationPropertyControlConnection(null, true, "", null);
    }
  }
}
