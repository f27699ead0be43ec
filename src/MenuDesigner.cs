/*
 * Designer for BaseMenu controls. It returns a fixed license ID and shows an empty-control notice
 * until the menu has at least one item. It also adds two smart-tag commands that open the UI type
 * editors for the Items and ClickList properties.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI;

namespace GarlaNia.DES {
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class MenuDesigner: BaseDESDesigner {

    public override int GetProductLicenseID (Control pControl) {
      return 4;
    }

    /// <summary>
    /// Returns an empty string when Items has one or more entries. With zero entries it returns
    /// formatted placeholder text reading 'No items defined.'.
    /// </summary>
    protected override string GetNotEnoughToOutput(Control pControl) {
      if (((BaseMenu)pControl).Items.Count>0)
        return "";
      else
        return FormatEmptyControl (pControl, "No items defined.", true);
    }

    public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner) {
      return new MenuDesignerActionList (pDesigner);
    }

    public class MenuDesignerActionList : DESDesignerActionList {
      public MenuDesignerActionList(BaseDESDesigner pParent) : base (pParent) {
      }


      /// <summary>
      /// The two menu commands are added before the base commands are appended to the same
      /// collection.
      /// </summary>
      protected override void AddCommands(DesignerActionItemCollection pItems) {

          pItems.Add(new DesignerActionMethodItem (this, "DefineMenuItems", "Define Menu Items", "", "Define the commands, separators, and hints shown in the menu.", true));
          pItems.Add(new DesignerActionMethodItem (this, "DefineClickItems", "Controls that popup the Menu", "", "Define a list of controls that will popup the menu.", true));

          base.AddCommands(pItems);
      }


      private void DefineMenuItems()
      {
        RunUITypeEditor.EditValue (fDesigner, fControl, "Items");
      }
      private void DefineClickItems()
      {
        RunUITypeEditor.EditValue (fDesigner, fControl, "ClickList");
      }
    }

  }
}
