namespace GarlaNia.DES
{
  /// <summary>
  /// Where a text counter shows its message.
  /// </summary>
  public enum TextCounterDisplayMode
  {
    /// <summary>
    /// Shows the message in the place the TextCounter placed itself.</summary>
    Here = 0,
    /// <summary>
    /// Shows the message as a hint.</summary>
    Hint = 1,
    /// <summary>
    /// Shows the message both in place and as a hint.</summary>
    Both = 2
  };
}
