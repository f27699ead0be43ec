using System;

namespace GarlaNia.DES
{
  /// <summary>
  /// Command ids of the time textbox's context menu and keyboard commands, from
  /// DateAndTimeConsts. Constants rather than an enum, because they are passed as short.
  /// </summary>
  public sealed class Enum_DataTypeCommand
  {
    /// <summary>
    /// Shows the help.
    /// </summary>
    public const Int16 ShowHelp = DateAndTimeConsts.cHelpCommandId;
    /// <summary>
    /// Goes to the previous minute.
    /// </summary>
    public const Int16 PrevMinute = DateAndTimeConsts.cPrevMinuteCommandId;
    /// <summary>
    /// Goes to the next minute.
    /// </summary>
    public const Int16 NextMinute = DateAndTimeConsts.cNextMinuteCommandId;
    /// <summary>
    /// Goes to the previous hour.
    /// </summary>
    public const Int16 PrevHour = DateAndTimeConsts.cPrevHourCommandId;
    /// <summary>
    /// Goes to the next hour.
    /// </summary>
    public const Int16 NextHour = DateAndTimeConsts.cNextHourCommandId;
  }
}
