using System;
using System.Globalization;

namespace GarlaNia.DES
{
  /// <summary>
  /// Control builder of the popup calendars: the &lt;Calendar&gt; child tag, which holds the
  /// properties of the calendar, is the calendar object that BasePopupCalendar.AddParsedSubObject
  /// installs as the popup panel.
  /// </summary>
  public class PopupCalendarControlBuilder : ChildTagsControlBuilder
  {
    /// <summary>
    /// The type created for the &lt;Calendar&gt; tag.
    /// </summary>
    protected virtual Type CalendarType
    {
      get { return typeof(NestedCalendar); }
    }

    /// <summary>
    /// Maps Calendar to CalendarType.
    /// </summary>
    protected override Type GetChildType(string pName)
    {
      if (String.Compare(pName, "Calendar", true, CultureInfo.InvariantCulture) == 0)
        return CalendarType;
      return null;
    }
  }
}
