using System.Web.UI;

namespace GarlaNia.DES
{
  /// <summary>
  /// Control builder of CombinedErrorMessages. Its child tags are properties (ParseChildren(true)),
  /// so it adds nothing to ControlBuilder.
  /// </summary>
  public class CombinedErrorMessagesControlBuilder : ControlBuilder
  {
  }
}
