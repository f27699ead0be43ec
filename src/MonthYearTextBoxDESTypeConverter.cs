using System.ComponentModel;
using System.Resources;
using System.Web.UI;
using GarlaNia.DES;

namespace GarlaNia.DES
{
  /// <summary>
  /// TypeConverter for the MonthYearTextBox
  /// </summary>
  /// <remarks>
  /// See the <see cref="BaseDateTextBoxesDESTypeConverter" /> class
  /// for details on  configuring the converter.
  /// </remarks>
  public class MonthYearTextBoxDESTypeConverter : BaseDateTextBoxesDESTypeConverter
  {

    /// <summary>
    /// Used by several routines to manage parsing and formatting of the 
    /// Short Date.
    /// </summary>
    /// <value></value>
    protected internal override string GetUnneededShortDateCharacter()
    {
      // The day is left out of patterns and entry, and parsed dates fall on the first of the
      // month.
      return "d";
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public MonthYearTextBoxDESTypeConverter()
    {
    }

  }
}
