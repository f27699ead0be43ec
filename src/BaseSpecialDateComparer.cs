/*
 * Orders special dates by StartDate alone for IComparer sorts; equal start dates compare as 0,
 * without the Selectable tie-break that BaseSpecialDate.CompareTo adds.
 */
using System;
using System.Collections;


namespace GarlaNia.DES {

  /// <summary>
  ///=============================================
  /// Class:	BaseSpecialDateComparer
  /// Purpose:  sorts BaseSpecialDates
  /// </summary>
  public class BaseSpecialDateComparer : IComparer
  {

	  public int Compare( object pObj1, object pObj2 ) 	{
      BaseSpecialDate sd1 = (BaseSpecialDate)pObj1;
	    BaseSpecialDate sd2 = (BaseSpecialDate)pObj2;
      return sd1.StartDate.CompareTo( sd2.StartDate );
	  }
  }
}
