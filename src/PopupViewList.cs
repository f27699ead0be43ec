/*
 * Keeps a named collection of PopupView objects. On every add or replace it pushes the list's
 * static flag onto each member and rejects values that are not PopupViews. AddGlobalArrayToPage
 * turns the list into a client JavaScript array: it lets the first view register its script and
 * style sheet, builds the array through CreateClientSideObjectsArray, sends it to the AJAX
 * callback or to a page script block, and then calls AddPopupGlobalsToPage. AddPopupGlobalsToPage
 * writes the page-wide opacity and fade settings once per page, tracked by the page's
 * fPopupGlobalsAddedToPage flag.
 */
using System;
using System.Collections;
using System.Resources;
using System.Web.UI;
using GarlaNia.DES;

namespace GarlaNia.DES {
   /// <summary>
   /// List of PopupView objects for a Formatter's HintPopupViews and PopupErrorMessagesView properties.
   /// </summary>
   public class PopupViewList : NameObjectCollection {

      /// <summary>
      /// The type that ValidateType accepts, either exactly or through a subclass. The rejection
      /// messages also quote it.
      /// </summary>
      internal Type fType;
      /// <summary>
      /// The flag only ever moves members from false to true, so a view that is already static
      /// stays static even in a non-static list.
      /// </summary>
      internal bool fStatic;	// if true, its children are PopupView allowing static instances

     #region Constructor
      public PopupViewList(Type pType, bool pStatic) {
         this.fType = pType;
         this.fStatic = pStatic;
      }
     #endregion

     #region Methods and Properties
      /// <summary>
      /// Keys the view by its current Name, whereas the name-taking overload overwrites Name with
      /// the key.
      /// </summary>
      public virtual void Add (PopupView pValue) {
         if (! pValue.fStatic ) {
            pValue.fStatic = this.fStatic;
         }
         base.Add(pValue.Name, pValue);
      }

      /// <summary>
      /// Any value that is not a PopupView, including null, goes to the else branch and ends in an
      /// exception.
      /// </summary>
      public override void Add(String pName, Object pValue) {
         if (pValue is PopupView) {
            PopupView lColumn = (PopupView) pValue;
            if (! lColumn.fStatic ) {
               lColumn.fStatic = fStatic;
            }
            // Setting Name to the key keeps each view's Name equal to the key it is stored under.
            lColumn.Name = pName;
            base.Add(pName, lColumn);
         }
         else {
            Globals.CheckForVSDesignModeBug(pValue, typeof(PopupView));
            throw new ArgumentException("Cannot add the class "+pValue.GetType().FullName+" to the PopupViewList. It only allows "+fType.FullName+".");
         }
      }

      /// <summary>
      /// Replacing by index leaves the view's Name as it was, so Name and key can differ after this
      /// call.
      /// </summary>
      public override void Set(int pIndex, Object pValue) {
         if (pValue is PopupView) {
            PopupView lColumn = (PopupView) pValue;
            if (! lColumn.fStatic ) {
               lColumn.fStatic = fStatic;
            }
            base.Set(pIndex, lColumn);
         }
         else {
            Globals.CheckForVSDesignModeBug(pValue, typeof(PopupView));
            throw new ArgumentException("Cannot add the class "+pValue.GetType().FullName+" to the PopupViewList. It only allows "+fType.FullName+".");
         }
      }

      /// <summary>
      /// Replacing by name rewrites the view's Name to pName, as Add does.
      /// </summary>
      public override void Set(String pName, Object pValue) {
         if (pValue is PopupView) {
            PopupView lColumn = (PopupView) pValue;
            if (! lColumn.fStatic ) {
               lColumn.fStatic = fStatic;
            }
            lColumn.Name = pName;
            base.Set(pName, lColumn);
         }
         else {
            Globals.CheckForVSDesignModeBug(pValue, typeof(PopupView));
            throw new ArgumentException("Cannot add the class "+pValue.GetType().FullName+" to the PopupViewList. It only allows "+fType.FullName+".");
         }
      }

      /// <summary>
      /// Locates and returns a PopupView by its name. Null if not found.
      /// </summary>
      /// <param name="pName"></param>
      /// <returns></returns>
      public PopupView Find(string pName) {
         Object ret = this[pName];
         if (ret != null)
            return (PopupView) ret;
         else
            return null;
      }

      protected override void ValidateType(Object pValue) {
         Type pType = pValue.GetType();
         // Subclasses pass and siblings fail. For example, with fType = HintPopupView an
         // ErrorMessagePopupView is rejected, even though both derive from BaseMessagePopupView.
         if (pType != this.fType && !pType.IsSubclassOf(this.fType))
            throw new ArgumentException("Cannot add an object of type " + pValue.GetType().FullName + " to the PopupViewList class. Requires the type: " + this.fType.FullName);
      }

      /// <summary>
      /// Instructs the style sheet manager to include the selected style sheet.
      /// Creates a global JavaScript array of PopupView objects and instructs the FormatterList to create them at the client.
      /// </summary>
      /// <param name="pDESPage"></param>
      public void AddGlobalArrayToPage(DESPage pDESPage, int pPopupType) {
         // If popups are unsupported, JavaScript is off or the list is empty, nothing is emitted,
         // and AddPopupGlobalsToPage is skipped too.
         if (pDESPage.Browser.SupportsPopups && pDESPage.JavaScriptEnabled
             && this.Count > 0 )
         {
            string lJSFunctionName = "";
            string lJSArrayName = "";
            ScriptFunction lInCallbackFuncToUse;

            // register the view objects
            switch(pPopupType) {
               // Type 0 builds the DES_HintPV array for DES_PVInitHPVs and DES_PVInitH, and type 1
               // builds DES_PEFSTYLE for DES_PVInitPEF. Any other value throws.
               case 0:
                  lJSFunctionName = "DES_PVInitHPVs";
                  lJSArrayName = "DES_HintPV";
                  lInCallbackFuncToUse = ScriptFunction.DES_PVInitH;
                  break;
               case 1:
                  lJSFunctionName = "DES_PVInitPEFPVs";
                  lJSArrayName = "DES_PEFSTYLE";
                  lInCallbackFuncToUse = ScriptFunction.DES_PVInitPEF;
                  break;
               default:
                 throw new ArgumentException("Passed illegal value to pPopupType parameter.");
            }

            // Only the first view registers script and style sheets, so the sheet included follows
            // that view's class. For example, a first HintPopupView includes PopupHints.
            PopupView pPopupView = (PopupView) this[0];  // picks first item
            pPopupView.DefineJavaScript(pDESPage);
            pPopupView.SetupStyleSheetFiles(pDESPage.StyleSheetManager);

            ScriptBuilder lScript = new ScriptBuilder();
            this.CreateClientSideObjectsArray(lScript, lJSArrayName);
            // During a callback the array goes into the callback response through AJAXManager.
            // Otherwise it becomes a script block keyed by the array name, shaped like
            // DES_PVInitHPVs([...]).
            if (pDESPage.fInCallback) {
               pDESPage.AJAXManager.AddScriptToCallback(pDESPage.OwnerPage, lScript, lInCallbackFuncToUse, 10);
            }
            else {
               pDESPage.ClientScripts.RegisterClientScriptBlock(lJSArrayName, lJSFunctionName + "(" + lScript.GetScript() + ")", true);
            }
            PopupViewList.AddPopupGlobalsToPage(pDESPage);
         }
      }

      public static void AddPopupGlobalsToPage(DESPage pDESPage) {
         // Once the flag is set, later calls for the same page do nothing.
         if (!pDESPage.fPopupGlobalsAddedToPage
             && pDESPage.Browser.SupportsPopups
             && pDESPage.JavaScriptEnabled)
         {
            // The script files are registered only outside a callback and only when
            // fForceClientSideToolkitGlobals is set.
            if (! pDESPage.fInCallback && pDESPage.fForceClientSideToolkitGlobals) {
               // We can't tell which validator they use at this point, thus, include this.
               pDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.PopupViews);
               pDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Effects);
               pDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Popup);
               pDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Sizing);
            }

            ScriptBuilder lScript = new ScriptBuilder();
            lScript.StartObject();

            // Min is always sent. Max is sent only when it is not 100 and is at least Min, so Min
            // 20 with Max 100 sends just Min, and Min 50 with Max 30 also omits Max. Dly is
            // omitted when it equals 2000.
            lScript.RegisterValue("Min", Globals.MinimumOpaquePercent);
            if (Globals.MaximumOpaquePercent != 100
                && Globals.MaximumOpaquePercent >= Globals.MinimumOpaquePercent)
            {
               lScript.RegisterValue("Max", Globals.MaximumOpaquePercent);
            }
            if ( Globals.OpaqueFadeDelay != 2000) {
               lScript.RegisterValue("Dly", Globals.OpaqueFadeDelay);
            }
            lScript.EndElement();

            if (pDESPage.fInCallback) {
               pDESPage.AJAXManager.AddScriptToCallback(pDESPage.OwnerPage, lScript, ScriptFunction.DES_PVInit, 900);
            }
            else {
               pDESPage.ClientScripts.RegisterClientScriptBlock("DES_POPUPVIEWINIT", "DES_PVInit(" + lScript.GetScript() + ");", true, 1000);
            }
            // The flag is set after either branch, so the globals are emitted once whether the
            // page is in a callback or not.
            pDESPage.fPopupGlobalsAddedToPage = true;
         }
      }

       /// <summary>
       /// Instructs each PopupView to create themselves with DESPage.ClientSideScripts.
       /// </summary>
       /// <param name="pScript">Script object to populate</param>
       /// <param name="pElementID">ID of the element to eventually create as a global variable in JavaScript. This is being appended to to form the unique global variable.</param>
       public virtual void CreateClientSideObjectsArray(ScriptBuilder pScript, string pElementID) {
         pScript.StartArray();
         // Views are written in fPosInList order, not in key order. Positions must be unique,
         // because Hashtable.Add throws on a duplicate, and the loop looks up 0 to Count-1. The
         // element IDs come out as, for example, DES_HintPV_0 and DES_HintPV_1.
         Hashtable lPVs = new Hashtable();
         foreach(String lKey in this) {
            PopupView lPopupView = (PopupView) this[lKey];
            lPVs.Add(lPopupView.fPosInList, lPopupView);
         }
         for (int i = 0; i < lPVs.Count; i++) {
            PopupView lPopupView = (PopupView) lPVs[i];
            lPopupView.CreateClientSideObject(pScript, pElementID +"_"+i.ToString());
         }
         pScript.EndElement();
      }

      #endregion
   }
}
