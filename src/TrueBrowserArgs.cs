using System;
using System.Web;
using System.Web.UI;

namespace GarlaNia.DES {
	/// <summary>
	/// This class is fired when the Page must be reloaded due to the change in TrueBrowser object.
	/// </summary>
	public class TrueBrowserArgs : EventArgs {
		/// <summary>
		/// Protected so subclasses can set it; the constructor stores the reference as given, null
		/// included, with no check.
		/// </summary>
		protected TrueBrowser fTrueBrowser;
		public TrueBrowserArgs (TrueBrowser pTrueBrowser)
		{
			fTrueBrowser = pTrueBrowser;
		}
		/// <summary>
		/// Returns the new TrueBrowser object.
		/// </summary>
		public TrueBrowser TrueBrowser
		{
			// Returns the stored reference, so it is null when the constructor received null.
			get
			{
				return fTrueBrowser;
			}
		}
	}

}
