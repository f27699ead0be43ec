namespace GarlaNia.DES
{
  /// <summary>
  /// Texts of the exceptions that the controls throw.
  /// </summary>
  public static class Messages
  {
    /// <summary>
    /// Thrown when an empty Width is assigned.
    /// </summary>
    public const string ArgumentErrorWidthRequired = "Width must be assigned a value. It cannot be empty.";
  }
}
