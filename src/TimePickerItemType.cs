namespace GarlaNia.DES
{
  /// <summary>
  /// Item ids that BaseTimePickerItem.GetItemID sends to the client. A time value is 0
  /// (TimePickerTimeValue).
  /// </summary>
  public enum TimePickerItemType
  {
    /// <summary>
    /// A filler cell.
    /// </summary>
    Filler = 1,
    /// <summary>
    /// A title cell.
    /// </summary>
    Title = 2
  }
}
