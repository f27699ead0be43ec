namespace GarlaNia.DES
{
  /// <summary>
  /// Command ids of the up and down arrow keys of the number textboxes. They are kept apart from
  /// the ids of DateAndTimeConsts.
  /// </summary>
  public enum KeyCommands
  {
    /// <summary>
    /// Decreases the number by the increment.
    /// </summary>
    NumDec = 70,
    /// <summary>
    /// Increases the number by the increment.
    /// </summary>
    NumInc = 71
  }
}
