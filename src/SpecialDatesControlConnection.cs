using System.Web.UI;

namespace GarlaNia.DES
{
	/// <summary>
	/// SpecialDatesControlConnection is for pointing to a SpecialDates object.
	/// </summary>
  public class SpecialDatesControlConnection : ControlConnection
  {
    /// <summary>
    /// required Constructor
    /// </summary>
    /// <param name="pOwner">The BaseControl object that created this object.</param>
    /// <param name="pAllowNoControl">True if NoControl is allowable, false if it is not.</param>
    /// <param name="pPropertyName">The property name this instance is managing.</param>
    /// <param name="pParentNamingObject"></param>
    public SpecialDatesControlConnection(Control pOwner, bool pAllowNoControl, string pPropertyName, INamingObject pParentNamingObject) : base (pOwner, pAllowNoControl,pPropertyName, pParentNamingObject)
    {
    }


    /// <summary>
    /// We only want the SpecialDates object.
    /// </summary>
    /// <param name="pControl"></param>
    /// <returns></returns>
    public override bool IsValidControl(System.Web.UI.Control pControl)
    {
      // Only SpecialDates controls can be chosen for this connection; any other control is
      // rejected.
      return pControl is SpecialDates;
    }
  }
}
