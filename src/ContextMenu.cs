using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GarlaNia.DES;

namespace GarlaNia.DES
{
	/// <summary>
	///   A popup menu where the event is the right-click of the mouse. This is the most widely
	///   used popup menu style and is the default for DES.
	/// </summary>
	[ToolboxData("<{0}:ContextMenu runat=\"server\" ></{0}:ContextMenu>")]
     [ToolboxBitmap(typeof(ContextMenu), "InteractivePages.ContextMenu.bmp")]
     [System.ComponentModel.ToolboxItem(typeof(System.Web.UI.Design.WebControlToolboxItem))]

	public class ContextMenu : PopupMenu
	{
		/// <summary>
		/// Adds no behaviour of its own; everything comes from PopupMenu, so this type exists
		/// mainly as the right-click variant for the toolbox and page markup.
		/// </summary>
		public ContextMenu()
		{
		}
	}
}
