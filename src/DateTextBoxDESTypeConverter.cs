using GarlaNia.DES;
using System.ComponentModel;
using System.Resources;
using System.Web.UI;

namespace GarlaNia.DES {
  /// <summary>
  /// TypeConverter for the DateTextBox.
  /// </summary>
  /// <remarks>
  /// See the <see cref="BaseDateTextBoxesDESTypeConverter" /> class
  /// for details on  configuring the converter.
  /// </remarks>
  public class DateTextBoxDESTypeConverter : BaseDateTextBoxesDESTypeConverter
  {
    /// <summary>
    /// Used by several routines to manage parsing and formatting of the 
    /// Short Date.
    /// </summary>
    /// <remarks>
    /// Returns a space because all date parts are entered.
    /// </remarks>
    /// <value></value>
    protected internal override string GetUnneededShortDateCharacter()
    {
      // A space tells the base class that day, month and year are all entered, so no part is
      // removed from the patterns.
      return " ";
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public DateTextBoxDESTypeConverter()
    {
    }

  }
}
