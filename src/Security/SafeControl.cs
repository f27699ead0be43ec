/*
 * Pairs a control type with a unique ID string, both held as public fields.
 */
using System;

namespace GarlaNia.DES.Security
{
  internal class SafeControl
  {
    public Type fControlType;
    public string fUniqueID;
    public SafeControl( Type pControlType, string pUniqueID)
    {
      fControlType = pControlType;
      fUniqueID = pUniqueID;
    }
  }
}
