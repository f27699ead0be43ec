using System.Web.UI.WebControls;

namespace GarlaNia.DES
{
  /// <summary>
  /// Control builder of MonthYearTextBox. It keeps the parsing of TextBox, whose builder it
  /// replaces: child tags are properties, the inner text is Text, and white space is dropped.
  /// </summary>
  public class MonthYearTextBoxControlBuilder : TextBoxControlBuilder
  {
  }
}
