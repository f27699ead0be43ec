/*
 * Holds per-control settings for a server control: its group, an alternate confirm message, a
 * control type and menu click options. Each constructor fills a different subset and leaves the
 * rest at their field defaults.
 */
namespace GarlaNia.DES
{
  internal class AlternativeControlBehavior
  {

    public System.Web.UI.Control fControl;
    public bool fPreRendered = false;
    public enum ControlType { Menu, LinkButtonMenu, Callback };
    public AlternativeControlBehavior.ControlType fControlType = ControlType.Menu;

    public bool fAllScripts = false;
    /// <summary>
    /// Stays at the enum's default value unless the five-argument constructor sets it.
    /// </summary>
    public MenuClickEventType fEventType; 

    public string fGroup = "";
    public string fAltConfirmMessage = "";
    public string fDeleteID = "";

    public AlternativeControlBehavior(System.Web.UI.Control pControl, string pGroup, string pAltConfirmMessage)
    {
      fControl = pControl;
      fGroup = pGroup; fAltConfirmMessage = pAltConfirmMessage;
    }

    public AlternativeControlBehavior(System.Web.UI.Control pControl, string pGroup, string pAltConfirmMessage, ControlType pControlType)
    {
      fControl = pControl;
      fGroup = pGroup; fAltConfirmMessage = pAltConfirmMessage;
      fControlType = pControlType;
    }

    public AlternativeControlBehavior(System.Web.UI.Control pControl, string pGroup, string pAltConfirmMessage, bool pAllScripts, MenuClickEventType pEventType) : this (pControl, pGroup, pAltConfirmMessage)
    {
      fAllScripts = pAllScripts; 
      fEventType = pEventType; 
      fControlType = ControlType.Menu;
    }

    /// <summary>
    /// Sets no confirm message, so fAltConfirmMessage keeps its empty default; a false
    /// pCausesValidation stores a null group rather than pGroup.
    /// </summary>
    public AlternativeControlBehavior(System.Web.UI.Control pControl, string pGroup, bool pCausesValidation) 
    {
      fControl = pControl;
      fGroup = pCausesValidation ? pGroup : null;
      fControlType = ControlType.LinkButtonMenu;
    }

  }
}
