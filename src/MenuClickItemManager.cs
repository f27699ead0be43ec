using System.Collections;

namespace GarlaNia.DES {
   /// <summary>
   /// Each BaseMenu object returns its list to the DESPage. It will take everything and
   /// merge it into a MenuClickItemManager object. It can then create the combined script once!
   /// </summary>
   internal class MenuClickItemManager {

      /// <summary>
      /// Menus are kept in the order they are added, and their scripts are produced in that order.
      /// </summary>
      private System.Collections.ArrayList fMenus = new System.Collections.ArrayList();
      private DESPage fOwner;

      public MenuClickItemManager(DESPage pOwner) {
         fOwner = pOwner;
      }

      public void AddMenu(BaseMenu pMenu) {
         fMenus.Add(pMenu);
      }

      /// <summary>
      /// This is called once after all menus are added, so each menu's click items are scripted
      /// together.
      /// </summary>
      public void CreateScripts() {
         AJAXManager lAjaxManager = fOwner.AJAXManager;
         foreach (BaseMenu menu in fMenus) {
            foreach (ClickItem item in menu.ClickList) {
               // During a callback, scripts go only to menus registered for AJAX and travel in the
               // callback response. Other menus get nothing.
               if (lAjaxManager.InCallback) {
                  if (AJAXManager.IsRegisteredForAJAX(menu)) {
                     ScriptBuilder sb = menu.GetClickItemScript(item);
                     // A null builder means the item has no script, so it is skipped.
                     if (sb != null)
                        lAjaxManager.AddScriptToCallback(
                             menu, sb, ScriptFunction.DES_ContextMenu, AJAXManager.cMenuClickItem
                             );
                  }
               } else {
                  ScriptBuilder sb = menu.GetClickItemScript(item);
                  // On a full page load, each item becomes its own startup call that wraps the
                  // builder's script.
                  if (sb != null) fOwner.ClientScripts.RegisterStartupScript("", "DES_InitCM(" + sb.GetScript() + ");", true, 100);
               }

            }
         }
      }
   }
}
