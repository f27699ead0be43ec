namespace GarlaNia.DES
{
  /// <summary>
  /// Control builder of BaseAnyValidator and its subclasses, the same as that of BaseValidator.
  /// </summary>
  public class BaseAnyValidatorControlBuilder : BaseValidatorControlBuilder
  {
  }
}
