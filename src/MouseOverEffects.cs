namespace GarlaNia.DES
{
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    /// <summary>
    /// Static helpers that attach client-side mouseover CSS effects to controls.
    /// </summary>
    public class MouseOverEffects
    {

  /// <summary>
  /// Called by Client-side Mouseover support to assign specific JavaScript properties to the Client.
  /// </summary>
		public static void AddClientSideProperties(IMouseOverEffect pControl, ScriptBuilder pScriptBuilder)
		{
			// Nothing is registered when button image effects are disabled for the whole page.
			if (Globals.Page.EnableButtonImageEffects == EnableButtonImageEffects.None)
				return;
      Globals.Page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Effects);

      // Specify the MouseOverCssClass only if it has been set (the function will look for the static
      // value if its missing)
			if (pControl.MouseOverCssClass.Length > 0)
  			pScriptBuilder.RegisterValue("MOCss", StyleSheetManager.PrepCssClassForBrowser(pControl.GetMouseOverCssClass(), (Control) pControl, null));
		}

  /// <summary>
  /// Registers the attributes onmouseover and onmouseout on the display object. This uses DES_MouseOver and DES_MouseOut
  /// unless a different name is specified.
  /// </summary>
		public static void AddEventsToControl(Control pControlToChange, IMouseOverEffect pControl, string pAltFunctionName)
		{
			// With no class to apply, neither the script file nor the event handlers are added.
			if (pControl.MouseOverCssClassPlus.Length == 0)
				return;  // no need to register events.
      Globals.Page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Effects);

			// Only the mouseover function can be replaced. Mouseout always calls DES_MouseOut.
			if (pAltFunctionName.Length == 0) 
				pAltFunctionName = "DES_MouseOver";

			// Any control that is not a WebControl is cast to HtmlControl, so other Control types
			// throw InvalidCastException.
			if (pControlToChange is WebControl)
			{
				WebControl wc = (WebControl) pControlToChange;
				wc.Attributes.Add("onmouseover", 
					pAltFunctionName + "('" + pControlToChange.ClientID + "','" + 
					StyleSheetManager.PrepCssClassForBrowser(pControl.GetMouseOverCssClass(), (Control) pControl, null) + "');");
				
				wc.Attributes.Add("onmouseout", "DES_MouseOut('" + pControlToChange.ClientID + "');");
			}
			else
			{
				HtmlControl hc = (HtmlControl) pControlToChange;
				hc.Attributes.Add("onmouseover", 
					pAltFunctionName + "('" + pControlToChange.ClientID + "','" + 
					StyleSheetManager.PrepCssClassForBrowser(pControl.GetMouseOverCssClass(), (Control) pControl, null) + "');");
				
				hc.Attributes.Add("onmouseout", "DES_MouseOut('" + pControlToChange.ClientID + "');");
			}

		}
    }
}
