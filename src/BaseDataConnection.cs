namespace GarlaNia.DES
{
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  /// <summary>
  /// Data-specific version of the ControlConnection object.
  /// </summary>
  public class BaseDataConnection
  {
    /// <summary>
    /// Holds no state or behavior of its own.
    /// </summary>
    public BaseDataConnection()
		{
		}
  }
}
