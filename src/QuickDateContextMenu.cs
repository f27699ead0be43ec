/*
 * A hidden popup menu, kept out of the toolbox, that shares the owner name "QDM" and checks its
 * license through fDESPage.RequiresDateAndTimeControls.
 */
using System.ComponentModel;

namespace GarlaNia.DES
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  [ToolboxItem(false)]
  internal class QuickDateContextMenu : ShareablePopupMenu
  {
    protected internal override string GetSharedOwnerName() { return "QDM"; }

    protected internal override void CheckModuleLicense()
    {
      fDESPage.RequiresDateAndTimeControls();
    } // method
  } // class

}
