using System.Security.Permissions;
using System.Web.UI.WebControls;
namespace GarlaNia.DES
{
	/// <summary>
	/// An internal exception for license expiration that automatically does cleanup.
	/// </summary>
	internal class LicenseExpiredException : LicenseContinueException
	{
		/// <summary>
		/// Passes the message on without a cleanup flag, so the base class's default cleanup
		/// behavior applies.
		/// </summary>
		internal LicenseExpiredException(string pMessage) : base(pMessage)
    {
    }
		/// <summary>
		/// pCleanupB is handed to the base class, which decides whether cleanup runs.
		/// </summary>
		internal LicenseExpiredException(string pMessage, bool pCleanupB) : base(pMessage, pCleanupB)
    {
    }
	}
}
