using System.Web.UI;

namespace GarlaNia.DES
{
	/// <summary>
	/// Holds one error message collected on the server side for a summary.
	/// </summary>
	internal class ServerSideSummaryMessage
	{
		/// <summary>
		/// The control whose validation produced the message; the constructor accepts it as given,
		/// including null.
		/// </summary>
		public System.Web.UI.Control fControl;
		public string fMsg = "";
		public string fGroup = "";

		// ===============================================================================
		public ServerSideSummaryMessage(string pMsg, System.Web.UI.Control pControl, string pGroup)
		{
			fMsg = pMsg;
			fControl = pControl;
			fGroup = pGroup;
		}
	}
}
