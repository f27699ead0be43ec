using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace GarlaNia.DES {
	/// <summary>
	/// A HtmlGenericControl with AutoID functionality
	/// </summary>
	public class HtmlGenericControlAutoID : HtmlGenericControl
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public HtmlGenericControlAutoID () : base ()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public HtmlGenericControlAutoID (string pTagName) : base (pTagName)
		{
		}
	}
}
