using System;

namespace GarlaNia.DES
{
  /// <summary>
  /// Control builder of PopupCalendarForDateTextBox: its &lt;Calendar&gt; tag creates the
  /// calendar of a date textbox.
  /// </summary>
  public class PopupCalendarForDateTextBoxControlBuilder : PopupCalendarControlBuilder
  {
    /// <summary>
    /// NestedCalendarForDateTextBox, the calendar that PopupCalendarForDateTextBox installs.
    /// </summary>
    protected override Type CalendarType
    {
      get { return typeof(NestedCalendarForDateTextBox); }
    }
  }
}
