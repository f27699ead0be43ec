using System;

namespace GarlaNia.DES
{
  /// <summary>
  /// Control builder of TimePicker: its child tags are the items of TimePicker.Items.
  /// </summary>
  public class TimePickerBuilder : ChildTagsControlBuilder
  {
    /// <summary>
    /// Maps TimePickerTimeValue, TimePickerNoSelection, TimePickerTimeFiller and TimePickerTitle.
    /// </summary>
    protected override Type GetChildType(string pName)
    {
      return FindType(pName, typeof(TimePickerTimeValue), typeof(TimePickerNoSelection),
        typeof(TimePickerTimeFiller), typeof(TimePickerTitle));
    }
  }
}
