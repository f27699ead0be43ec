using System.Web.UI;

namespace GarlaNia.DES
{
	/// <summary>
	/// BaseCondition.ControlToEvaluate must be a TimeTextBox subclass.
	/// </summary>
	/// <publish>None</publish>
	public class TimeTextBoxControlConnection: ControlConnection
	{
    /// <summary>
    /// Constructor that is called at design-time, which supplies additional parameters
    /// of the owner control.
    /// </summary>
    public TimeTextBoxControlConnection(Control pOwner, bool pAllowNoControl, string pPropertyName, INamingObject pParentNamingObject):
      base(pOwner, pAllowNoControl, pPropertyName, pParentNamingObject)
    {}
    /// <summary>
    /// Check that it is a TimeTextBox subclass.
    /// </summary>
    public override bool IsValidControl(Control pControl)
    {
      // Subclasses of BaseTimeTextBox are accepted too, since the test uses "is".
      return (pControl is BaseTimeTextBox);
    }
	}
}
