/*
 * Pairs a StringBuilder with an integer sort order so script blocks can be ordered when a list
 * combines them.
 */
using System;
using System.Text;

namespace GarlaNia.DES
{
  /// <summary>
  /// Manage a StringBuilder and an integer SortOrder to determine a script block's output order.
  /// </summary>
  public class SortedStringBuilder : System.IComparable
  {
    #region Members

    internal int fSortOrder;
    protected StringBuilder fStringBuilder;

    #endregion

    #region Constructors

    public SortedStringBuilder( int pSortOrder ) {
      fSortOrder = pSortOrder;
      fStringBuilder = new StringBuilder();
    }

    public SortedStringBuilder( int pSortOrder, int pCapacity ) {
      fSortOrder = pSortOrder;
      fStringBuilder = new StringBuilder( pCapacity );
    }

    #endregion

    #region Properties

    public StringBuilder StringBuilder {
      get { return fStringBuilder; }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Accepts either a boxed int or another SortedStringBuilder, so a plain sort order can be
    /// compared to an instance; for example order 5 against 10 gives a negative result, and any
    /// other argument, null included, throws.
    /// </summary>
    public int CompareTo (object pObj) {
      if (pObj is int)
        return fSortOrder.CompareTo (pObj);
      else if (pObj is SortedStringBuilder)
        return fSortOrder.CompareTo (((SortedStringBuilder) pObj).fSortOrder);
      // shouldn't be reached
      throw new Exception( "Must compare to integer or SortedStringBuilder.");
    }

    #endregion
  }
}
