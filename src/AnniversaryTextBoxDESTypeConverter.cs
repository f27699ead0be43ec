using System.ComponentModel;
using System.Resources;
using System.Web.UI;
using GarlaNia.DES;

namespace GarlaNia.DES
{
  /// <summary>
  /// TypeConverter for the AnniversaryTextBox
  /// </summary>
  /// <remarks>
  /// See the <see cref="BaseDateTextBoxesDESTypeConverter" /> class
  /// for details on  configuring the converter.
  /// </remarks>
  public class AnniversaryTextBoxDESTypeConverter : BaseDateTextBoxesDESTypeConverter
  {
    /// <summary>
    /// Used by several routines to manage parsing and formatting of the 
    /// Short Date.
    /// </summary>
    /// <value></value>
    protected internal override string GetUnneededShortDateCharacter()
    {
      // The year is left out of entry, and parsed dates take today's year (or TodaysDate when
      // set).
      return "y";
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public AnniversaryTextBoxDESTypeConverter()
    {
    }

  }
}
