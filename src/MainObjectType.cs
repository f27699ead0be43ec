using System;
using System.Web.UI;
using GarlaNia.DES;
using System.Globalization;

namespace GarlaNia.DES
{ 
  /// <summary>
  /// Identifies the Object type of your control. 
  /// </summary>
  public enum MainObjectType
  {
    /// <summary>Has no main object.</summary>
    None=0,
    /// <summary>A main object that uses initialization and disposal.</summary>
    UseInitDispose=1,
    /// <summary>A main object of type Menu.</summary>
    Menu=10,
    /// <summary>A main object of type Calendar.</summary>
    Calendar=11,
    /// <summary>A main object of type MonthYearPicker that has lots of years.</summary>
    MonthYearPicker_Many=12,
    /// <summary>A main object of type MonthYearPicker that has just a few years.</summary>
    MonthYearPicker_Few=13,
    /// <summary>A main object of type TimePicker.</summary>
    TimePicker=15,
  }
}
