using System;
using System.Runtime;
using System.Web;
using System.Web.UI;
using System.Drawing.Design;

namespace GarlaNia.DES
{
	///<summary>
	/// All of the static methods you can use from DES
	///</summary>
	/// <remarks>
	/// This class is obsolete. It remains for back compatabiity.
	/// <seealso cref="T:GarlaNia.DES.Globals" />
	/// </remarks>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class CommonFunctions : GarlaNia.DES.Globals
	{
		///<summary>
		/// This method is obsolete. You should use StyleSheetManager.GetLinkTags
		///</summary>
		[Obsolete("Replaced by GarlaNia.DES.StyleSheetManager.GetLinkTags(). This method still works.")]
		static public string GetStyleSheetLinkTags (Page pPage)
		{
			// The page argument is ignored; the link tags come only from StyleSheetManager, so any
			// page gives the same result.
			return StyleSheetManager.GetLinkTags();
		}

		///<summary>
		/// This method is obsolete. You should use the TrueBrowser. Browser property.
		///</summary>
		[Obsolete("Replaced by the property GarlaNia.DES.Globals.Page.Browser. This method still works.")]
		static public TrueBrowser GetTrueBrowser(Page pPage)
		{
			// Unlike the method above, this one still passes the page through, so a null page goes
			// straight to TrueBrowser.GetTrueBrowser.
			return TrueBrowser.GetTrueBrowser(pPage);
		}

	}
}
