using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarlaNia.DES
{
  /// <summary>
  /// Defines where the Year Table should appear in relation to the Month string.
  /// </summary>
  public enum YearTablePosition
  {
    /// <summary>Let Javascript decide</summary>
    Auto = 0,
    /// <summary>The Year Table appears to the left of that Month string.</summary>
    Left = 1,
    /// <summary>The Year Table appears to the right of that Month string.</summary>
    Right = 2
  };
}
