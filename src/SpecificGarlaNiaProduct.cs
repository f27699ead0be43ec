namespace GarlaNia.DES
{
  /// <summary>
  /// Product licence ids that designers return from GetProductLicenseID, as numbered by
  /// BaseDESDesigner.CheckProductLicenseInfo.
  /// </summary>
  public enum SpecificGarlaNiaProduct
  {
    /// <summary>
    /// The calendar, licensed by the Date and Time module.
    /// </summary>
    CalendarExtender = 6
  }
}
