using System;
using System.Collections;

namespace GarlaNia.DES.Security {
  /// <summary>
  /// Compares longs in descending order
  /// </summary>
  /// <remarks>
  /// ArrayList.Sort, Array.Sort and ArrayList.BinarySearch,
  /// Array.BinarySearch cannot accept a delegate as
  /// an argument.  In particular, you cannot delegate a function that
  /// compares structure members because the framework can only pass
  /// objects or primitive types.
  /// <para>
  /// The solution is to build a class that implements
  /// IComparer for the structure to be sorted.
  /// </para>
  /// </remarks>
  public  class LongDescComparer : IComparer {
    #region IComparer Members

    public int Compare(object pX, object pY) {

      // The larger value sorts first, so 5 comes before 3. Both arguments must be boxed longs; a
      // boxed int throws InvalidCastException.
      if ((long) pX > (long) pY)
        return -1;
      else if ((long) pX < (long) pY)
        return 1;
      else
        // If they are equal, don't rely on the Sort or BinarySearch
        // methods to place them in the same order in the list as
        // they fed to the sort/search algorithm.
        return 0;
    }

    #endregion
  }

  public  class SDIPLastAttackComparer : IComparer {
    #region IComparer Members

    public int Compare(object pX, object pY) {

      // Ascending by LastAttack, so index 0 holds the least recently active IP. Eviction relies on
      // that order.
      if (((SlowDownIP) pX).LastAttack < (((SlowDownIP) pY).LastAttack))
        return -1;
      else if ((((SlowDownIP) pX).LastAttack) > ((SlowDownIP) pY).LastAttack)
        return 1;
      else
        return 0;
    }

    #endregion
  }
  public  class SDURLLastAttackComparer : IComparer {
    #region IComparer Members

    public int Compare(object pX, object pY) {

      // Ascending by LastAttack, so DeleteOldURLs can stop at the first URL that is still fresh.
      if (((SlowDownURL) pX).LastAttack < (((SlowDownURL) pY).LastAttack))
        return -1;
      else if ((((SlowDownURL) pX).LastAttack) > ((SlowDownURL) pY).LastAttack)
        return 1;
      else
        return 0;
    }

    #endregion
  }
}
