namespace GarlaNia.DES
{
  /// <summary>
  /// Command ids of the context menu of the date and time textboxes.
  /// </summary>
  public enum BaseDateAndTimeTextBoxesContextMenuCommands
  {
    /// <summary>
    /// The placeholder item that BaseDateTextBox adds where the special dates' items go; the
    /// special dates id of DateAndTimeConsts.
    /// </summary>
    Cmd_SetToUnselectable = DateAndTimeConsts.cSpecialDatesCommandId
  }
}
