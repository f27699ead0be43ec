using System.Security.Permissions;
using System.Web.UI.WebControls;
namespace GarlaNia.DES
{
	/// <summary>
	/// An internal exception for a missing license file that automatically does cleanup.
	/// </summary>
	internal class LicenseFileNotFoundException : LicenseContinueException
	{
		/// <summary>
		/// Only forwards the message, so cleanup follows whatever default LicenseContinueException
		/// uses.
		/// </summary>
		internal LicenseFileNotFoundException(string pMessage) : base(pMessage)
    {
    }
		/// <summary>
		/// The cleanup flag goes unchanged to LicenseContinueException, which acts on it.
		/// </summary>
		internal LicenseFileNotFoundException(string pMessage, bool pCleanupB) : base(pMessage, pCleanupB)
    {
    }
	}
}
