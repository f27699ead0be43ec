namespace GarlaNia.DES
{
  /// <summary>
  /// Which global array of popup views PopupViewList.AddGlobalArrayToPage writes.
  /// </summary>
  public enum PopupViewArrayType
  {
    /// <summary>
    /// The popup views of hints.
    /// </summary>
    StaticHints = 0,
    /// <summary>
    /// The popup views of error messages.
    /// </summary>
    StaticErrorMessages = 1
  }
}
