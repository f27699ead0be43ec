using System;
using System.Collections;

namespace GarlaNia.DES
{
  /// <summary>
  /// SortedTimeRowValueComparer sorts TimeRow Objects in a SortedList using the tokens we specify.
  /// FOR INTERNAL USE ONLY
  /// </summary>
  internal class SortedTimeRowValueComparer : IComparer
  {
    public string fPrimarySortToken = "";
    public string fSecondarySortToken = "";
    public SortedTimeRowValueComparer (string pPrimarySortToken, string pSecondarySortToken)
		{
	    fPrimarySortToken = pPrimarySortToken;
	    fSecondarySortToken = pSecondarySortToken;
		}


    /// <summary>
    /// Primary token decides the order; ties fall to the secondary token, or to add order when no
    /// secondary token is set, so equal keys never compare as 0 unless fAddPosition matches too.
    /// </summary>
    public int Compare (Object pObj1, Object pObj2)
		{
	    Object lValue1 = ((TimeRow)pObj1).GetValue(fPrimarySortToken);
	    Object lValue2 = ((TimeRow)pObj2).GetValue(fPrimarySortToken);
	    int lResult = CompareBody (lValue1, lValue2);
	    if (0 == lResult)
		  {
		    if (fSecondarySortToken.Length > 0)
				{
		      lValue1 = ((TimeRow)pObj1).GetValue(fSecondarySortToken);
		      lValue2 = ((TimeRow)pObj2).GetValue(fSecondarySortToken);
					lResult = CompareBody (lValue1, lValue2);
					if (0 == lResult)
						lResult = ((TimeRow)pObj1).fAddPosition.CompareTo(((TimeRow)pObj2).fAddPosition);
		    }
		    else
		    {
		      // if no secondary sort method, then assume sorting in add order
					lResult = ((TimeRow)pObj1).fAddPosition.CompareTo(((TimeRow)pObj2).fAddPosition);
				}
	    }
	    return lResult;
		}


	  /// <summary>
	  /// A missing value sorts before any present value, and two missing values compare equal. The
	  /// type of pObj1 picks the rule, so both values are expected to be of the same type.
	  /// </summary>
	  public int CompareBody(Object pObj1, Object pObj2)
		{
	    // one or two could be missing
	    if (pObj1 == null || pObj2 == null)
			{
        if (null  == pObj1)
				{
          if (null == pObj2)
		        return 0;
					else
		        return -1;
				}
				else
		      return 1;
	    }

      // Use CaseInsensitiveComparer for strings, else just compare using the sorted objects
	    if (pObj1 is String)
		    return CaseInsensitiveComparer.Default.Compare(pObj1, pObj2);
	    else if (pObj1 is IComparable)
	      return ((IComparable)pObj1).CompareTo(pObj2);
	    else
        return Comparer.Default.Compare (pObj1.ToString(), pObj2.ToString());
		}


	}
}
