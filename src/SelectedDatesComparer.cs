using System;
using System.Collections;

namespace GarlaNia.DES
{
  /// <summary>
  /// Compares two DateTime values by their date part only.
  /// </summary>
  [Serializable()]
  internal class SelectedDatesComparer: IComparer
  {
    /// <summary>
    /// Time of day is ignored: 5 May 09:00 and 5 May 23:59 compare as equal, which is what lets the
    /// collection discard same-day repeats. A non-DateTime argument throws InvalidCastException.
    /// </summary>
    public int Compare(object pFirst, object pSecond) 
    {
      DateTime lFirst = (DateTime) pFirst;
      DateTime lSecond= (DateTime) pSecond;
      return lFirst.Date.CompareTo(lSecond.Date);
    }
  }
}
