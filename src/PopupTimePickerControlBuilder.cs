using System.Web.UI;

namespace GarlaNia.DES
{
  /// <summary>
  /// Control builder of the popup time pickers. Their child tags, such as &lt;TimePicker&gt;, are
  /// properties (ParseChildren(true)), so it adds nothing to ControlBuilder.
  /// </summary>
  public class PopupTimePickerControlBuilder : ControlBuilder
  {
  }
}
