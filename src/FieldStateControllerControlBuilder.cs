using System.Web.UI;

namespace GarlaNia.DES
{
  /// <summary>
  /// Control builder of the FieldStateControllers. Their child tags are properties
  /// (ParseChildren(true)), so it adds nothing to ControlBuilder.
  /// </summary>
  public class FieldStateControllerControlBuilder : ControlBuilder
  {
  }
}
