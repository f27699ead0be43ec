namespace GarlaNia.DES
{
  /// <summary>
  /// Command ids of the calendar's keyboard commands. They are the ids of DateAndTimeConsts that
  /// the calendar's context menu uses, so a key and its menu item run the same client command.
  /// </summary>
  public enum CalendarCommand
  {
    /// <summary>
    /// Shows the previous month.
    /// </summary>
    DecrEmMonth = DateAndTimeConsts.cPrevMonthCommandId,
    /// <summary>
    /// Shows the next month.
    /// </summary>
    IncrEmMonth = DateAndTimeConsts.cNextMonthCommandId,
    /// <summary>
    /// Jumps back by JumpBy months.
    /// </summary>
    JumpBackwardMonth = DateAndTimeConsts.cJumpBackCommandId,
    /// <summary>
    /// Jumps forward by JumpBy months.
    /// </summary>
    JumpForwardMonth = DateAndTimeConsts.cJumpForwardCommandId,
    /// <summary>
    /// Shows today's month.
    /// </summary>
    Today = DateAndTimeConsts.cTodayCommandId,
    /// <summary>
    /// Clears the selection.
    /// </summary>
    ClearSelection = DateAndTimeConsts.cClearCommandId,
    /// <summary>
    /// Shows the month of the selection.
    /// </summary>
    ShowSelection = DateAndTimeConsts.cShowSelectionCommandId,
    /// <summary>
    /// Applies the selection.
    /// </summary>
    Apply = DateAndTimeConsts.cApplyCommandId,
    /// <summary>
    /// Shows the special date.
    /// </summary>
    SpecialDate = DateAndTimeConsts.cSpecialCommandId,
    /// <summary>
    /// Closes the popup calendar.
    /// </summary>
    Close = DateAndTimeConsts.cCloseCommandId,
    /// <summary>
    /// Shows the help.
    /// </summary>
    Help = DateAndTimeConsts.cHelpCommandId,
    /// <summary>
    /// Opens the month and year picker.
    /// </summary>
    MonthYear = DateAndTimeConsts.cMYPCommandId
  }
}
