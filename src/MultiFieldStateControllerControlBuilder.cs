namespace GarlaNia.DES
{
  /// <summary>
  /// Control builder of MultiFieldStateController, the same as that of the other
  /// FieldStateControllers.
  /// </summary>
  public class MultiFieldStateControllerControlBuilder : FieldStateControllerControlBuilder
  {
  }
}
