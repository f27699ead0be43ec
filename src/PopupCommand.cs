namespace GarlaNia.DES
{
  /// <summary>
  /// Command ids of the popup commands of the date textboxes, from DateAndTimeConsts.
  /// </summary>
  public enum PopupCommand
  {
    /// <summary>
    /// Shows the popup calendar.
    /// </summary>
    Calendar = DateAndTimeConsts.cPopupCalendarCommandId
  }
}
