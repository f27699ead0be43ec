/*
 * Holds dates as an auto-sorted list that takes only DateTime values; SelectedDatesComparer orders
 * them by date part alone, so times on the same day count as duplicates under the Discard mode.
 */
using System;
using System.Collections;

namespace GarlaNia.DES
{
  [Serializable]
  public class SelectedDatesCollection: AutoSortArrayList
  {
    public SelectedDatesCollection () {
      AutoSort = true;
      IComparer = new GarlaNia.DES.SelectedDatesComparer();
      DuplicatesMode = AutoSortDuplicatesMode.Discard;
    }

    public override int Add(object pDate) 
    {
      // Non-DateTime input is rejected here, before it reaches SelectedDatesComparer, whose casts
      // to DateTime would fail.
      if (pDate is DateTime) 
      {
        return base.Add(pDate);
      } 
      else 
      {
        throw new ArgumentException("SelectedDatesCollection.Add only allows DateTime objects.");
      }
    }
    public override bool Contains (object pDate) 
    {
      if (pDate is DateTime) 
      {
        return base.Contains(pDate);
      } 
      else 
      {
        throw new ArgumentException("Requires a DateTime structure.");
      }
    }
  }
}
