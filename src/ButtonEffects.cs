using System;
using System.Web.UI;

namespace GarlaNia.DES
{
    /// <summary>
    /// This is a helper class that can be used by the GarlaNia.DES.ButtonImage class to 
    /// creation a button effects script.
    /// </summary>
  public class ButtonEffects
    {
    /// <summary>
    /// Creates an object that represents the ButtonEffects class in script language through a ScriptBuilder instance.
    /// </summary>
    /// <param name="pScript">The ScriptBuilder instance</param>
    /// <param name="pPropertyName">The object property name to assign the object when used in a parent value.
    /// When an empty string, the object will be assigned to an anonymous variable.</param>
    /// <param name="pUrl">The Url to assign the Url property</param>
    /// <param name="pCssClass">The CSS class to assign the Css property.</param>
    /// <param name="pCssToParent">The value to assign Par</param>
    /// <param name="pDESPage">The instance of the DESPage object.</param>
    /// <returns>true when the object was rendered. False if a script is not necessary.</returns>
    public static bool CreateBEOScript(ScriptBuilder pScript, string pPropertyName, 
      string pUrl, string pCssClass, bool pCssToParent,
      DESPage pDESPage)
    {
      // No script object is written when both the URL and the CSS class are empty, and the caller
      // gets false so it can skip the property entirely.
      if (pUrl.Length == 0 &&
        pCssClass.Length == 0)
        return false;

      // The effects script file must be registered before any object refers to it, otherwise the
      // browser would receive an object with no code to act on it.
      pDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Effects);

      // A named property nests the object in a parent value; an empty name makes it an anonymous
      // object.
      if (pPropertyName.Length > 0)
        pScript.StartObjectProperty(pPropertyName);
      else
        pScript.StartObject();
      pScript.RegisterStringWhenAssigned("Css", pCssClass);
      // Par is only meaningful alongside a CSS class, so it is omitted when there is none.
      if (pCssClass.Length > 0)
        pScript.RegisterTrueAsOne("Par", pCssToParent);

      if (pUrl.Length > 0)
      {
        // A pipe after the first character means the value lists normal, pressed and mouse-over
        // URLs, as "a.gif|aP.gif|aM.gif". A leading pipe gives IndexOf 0, so that value falls
        // through to the single-URL branch.
        if (pUrl.IndexOf("|") > 0)
        {
          // Protect against syntax errors!
          string[] lUrl = pUrl.Split('|');
          // Without a normal URL nothing is registered, even if pressed or mouse-over URLs follow.
          if (lUrl[0].Length > 0)
          {
            pScript.RegisterValue("Url", Globals.ConvertUrlWithSiteRoot(lUrl[0]));
            if (lUrl.Length > 1)
            {
              if (lUrl[1].Length > 0)
                pScript.RegisterValue("PUrl", Globals.ConvertUrlWithSiteRoot(lUrl[1]));
              if (lUrl.Length > 2 && lUrl[2].Length > 0)
                pScript.RegisterValue("MUrl", Globals.ConvertUrlWithSiteRoot(lUrl[2]));
            }
          }
        }
        else
        {
          pUrl = Globals.ConvertUrlWithSiteRoot(pUrl);
          pScript.RegisterValue("Url", pUrl);
          switch (pDESPage.EnableButtonImageEffects)
          {
            case EnableButtonImageEffects.None:
              break;
            case EnableButtonImageEffects.Always:
              pScript.RegisterValue("PU", 1);
              pScript.RegisterValue("MU", 1);
              break;
            case EnableButtonImageEffects.Pressed:
              pScript.RegisterValue("PU", 1);
              break;
            case EnableButtonImageEffects.MouseOver:
              pScript.RegisterValue("MU", 1);
              break;
            // Auto probes for sibling files named by inserting a suffix before the extension, so
            // "btn.gif" is checked as "btnPressed.gif" and "btnMouseOver.gif".
            case EnableButtonImageEffects.Auto:
              // check for Pressed and MouseOver image files, by manipulating the name
              string lFileNoExt = System.IO.Path.GetFileNameWithoutExtension(pUrl);
              // Replace acts on every occurrence of the name plus a dot, so a folder with the same
              // name would also be altered.
              if (Globals.HasImageUrl(pUrl.Replace(lFileNoExt + ".", lFileNoExt + "Pressed.")))
                pScript.RegisterValue("PU", 1);
              if (Globals.HasImageUrl(pUrl.Replace(lFileNoExt + ".", lFileNoExt + "MouseOver.")))
                pScript.RegisterValue("MU", 1);
              break;
          }
        }
      }
      // Closes the object or property opened above on every path past the early return.
      pScript.EndElement();
      return true;
    }
  }
}
