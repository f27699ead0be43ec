using System;
using System.Collections;
using System.Web.UI;

namespace GarlaNia.DES
{
  /// <summary>
  /// A list that is only creates for the purpose of containing a list of unique controls to update.
  /// It restricts the Add to controls and only accepts controls that are unique.
  /// Also protects against adding duplicates.
  /// </summary>
  public class UniqueControls : ArrayList
  {
    /// <summary>
    /// Adds the control if it doesn't exist in the collection, and if it is a Control.
    /// Returns at -1 on fail, else the position.
    /// </summary>
    /// <param name="pControl">whatever you are adding</param>
    /// <returns></returns>
    public override int Add (Object pControl) {
      // Null is silently refused with -1 instead of throwing, unlike a non-Control.
      if (pControl != null)
      {
        if (pControl is Control)
        {
          // A control already in the list returns -1, not its existing position.
          if (this.IndexOf (pControl) == -1)
            return base.Add (pControl);
        }
        else {
          throw new ArgumentException("Cannot add an object of type " + pControl.GetType().FullName);
        }
      }
      return -1;
    }
  }
}
