using System;
using System.Collections;
using System.Web.UI;

namespace GarlaNia.DES
{
	/// <summary>
  /// RequiredSelectionControls is a collection of RequiredSelectionControl object instances.
	/// </summary>
	public class RequiredSelectionControls : ArrayList
	{
    /// <summary>
    /// Simple Constructor
    /// </summary>
		public RequiredSelectionControls()
    {
    }

    /// <summary>
    /// Overrides ArrayList.Add to ensure only RequiredSelectionControl types are added.
    /// </summary>
    /// <param name="pValue"></param>
    /// <returns></returns>
    public override int Add(object pValue)
    {
      // Only RequiredSelectionControl is accepted, not other BaseRequiredSelectionControl
      // subclasses, because Find casts each item to that type.
      if (pValue is RequiredSelectionControl)
        return base.Add (pValue);
      else
        throw new ArgumentException ("Must pass RequiredSelectionControl type.");
    }

    /// <summary>
    /// Find the item that has the same ControlType or one derived from it.
    /// </summary>
    /// <param name="pControlType">The specialized Type of the control you want to find in the collection.</param>
    /// <returns>Null when there is no match, or a RequiredSelectionControl object.</returns>
    public RequiredSelectionControl Find (Type pControlType)
    {
      // Find the item first using an exact match
      foreach(RequiredSelectionControl lRequiredControl in this)
      {
        // The exact type match is tried first, so a specific entry wins over one for a base class,
        // whatever the list order.
        if (lRequiredControl.ControlType == pControlType)
          return lRequiredControl;
      }
      // Not found, now use IsAssignableFrom
      foreach(RequiredSelectionControl lRequiredControl in this)
      {
        // The second pass accepts entries for base classes, and the first one in list order wins.
        if (lRequiredControl.ControlType.IsAssignableFrom (pControlType))
          return lRequiredControl;
      }
      // still not found
      return null;
    }
	}
}
