using System.Web.UI;

namespace GarlaNia.DES
{
  /// <summary>
  /// Control builder of the popup month and year pickers. Their child tags, such as
  /// &lt;MonthYearPicker&gt;, are properties (ParseChildren(true)), so it adds nothing to
  /// ControlBuilder.
  /// </summary>
  public class PopupMonthYearPickerControlBuilder : ControlBuilder
  {
  }
}
