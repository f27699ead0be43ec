/*
 * Editors here plug different ControlConnection kinds into the shared drop-down in
 * BaseControlConnectionTypeEditor. Each override builds a fresh connection with no owner. The base
 * class calls it from GatherIDs on every list fill, including each tab switch, and uses the
 * connection's IsValidControl test to decide which control IDs appear. None of the overrides read
 * pInstance, so the candidates depend only on the connection type, not on the property owner.
 */
using System;

namespace GarlaNia.DES
{
  /// <summary>
  /// Control a NumericTextBoxControlConnection
  /// </summary>
  public class NTBControlConnectionTypeEditor : BaseControlConnectionTypeEditor
  {
    /// <summary>
    /// pInstance is ignored; the null owner is enough because the base class uses the connection
    /// only as the IsValidControl filter passed to AddMatchingControls.
    /// </summary>
    protected override ControlConnection GetControlConnection(Object pInstance)
    {
      return new NumericTextBoxControlConnection(null, true, "", null);
    }
  }

  /// <summary>
  /// Control a DataTypeTextBoxControlConnection
  /// </summary>
  public class DTTBControlConnectionTypeEditor : BaseControlConnectionTypeEditor
  {
    protected override ControlConnection GetControlConnection(Object pInstance)
    {
      return new DataTypeTextBoxControlConnection(null, true, "", null);
    }
  }

  /// <summary>
  /// Control a CalendarControlConnection
  /// </summary>
  public class CalendarControlConnectionTypeEditor : BaseControlConnectionTypeEditor
  {
    protected override ControlConnection GetControlConnection(Object pInstance)
    {
      return new CalendarControlConnection(null, true, "", null);
    }
  }

  /// <summary>
  /// Control a MonthYearPickerControlConnection
  /// </summary>
  public class MonthYearPickerControlConnectionTypeEditor : BaseControlConnectionTypeEditor
  {
    protected override ControlConnection GetControlConnection(Object pInstance)
    {
      return new MonthYearPickerControlConnection(null, true, "", null);
    }
  }


  /// <summary>
  /// Control a ShowValue Expression
  /// </summary>
  public class ShowValueControlConnectionTypeEditor : BaseControlConnectionTypeEditor
  {
    protected override ControlConnection GetControlConnection(Object pInstance)
    {
      // ShowValueControlConnection.IsValidControl accepts only BaseNumberTextBox and Label
      // controls, so only their IDs are offered; the true argument is its pAllowNoControl.
      return new ShowValueControlConnection(null, true, "", null);
    }
  }

  /// <summary>
  /// Control a CalcControllerControlConnection
  /// </summary>
  public class CalcControlConnectionTypeEditor : BaseControlConnectionTypeEditor
  {
    protected override ControlConnection GetControlConnection(Object pInstance)
    {
      return new CalcControllerControlConnection(null, true, "", null);
    }
  }


  /// <summary>
  /// Control a CheckStateWithListControlConnection
  /// </summary>
  public class CheckStateWithListConnectionTypeEditor : BaseControlConnectionTypeEditor
  {
    protected override ControlConnection GetControlConnection(Object pInstance)
    {
      return new CheckStateWithListControlConnection(null, true, "", null);
    }
  }

  public class OneSelListControlConnectionTypeEditor : BaseControlConnectionTypeEditor
  {
    protected override ControlConnection GetControlConnection(Object pInstance)
    {
      // The list contents are decided entirely by OneSelListControlConnection's IsValidControl.
      return new OneSelListControlConnection(null, true, "", null);
    }
  }


  /// <summary>
  /// Control a SpecialDatesControlConnectionTypeEditor
  /// </summary>
  public class SpecialDatesControlConnectionTypeEditor : BaseControlConnectionTypeEditor
  {
    protected override ControlConnection GetControlConnection(Object pInstance)
    {
      return new SpecialDatesControlConnection(null, true, "", null);
    }
  }


}
