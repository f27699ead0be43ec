using System;
using System.Text;

namespace GarlaNia.DES
{
  /// <summary>
  /// A sorted list of SortedStringBuilder objects.
  /// It knows how to combine the script blocks of the SortedStringBuilder objects, taking the
  /// SortOrder into account.
  /// </summary>
  public class StringBuilderList : AutoSortArrayList 
  {
    #region Constructors
    
    /// <summary>
    /// Create a StringBuilderList.
    /// </summary>
    public StringBuilderList() : base() {}

    #endregion  

    #region Methods

    /// <summary>
    /// Add a GarlaNia.DES.SortedStringBuilder to this collection.
    /// </summary>
    /// <param name="pSortedStringBuilder"></param>
    /// <returns></returns>
    public override int Add (Object pSortedStringBuilder) {
      // Rejecting other types keeps every element comparable, which the sorted list and
      // GetScripts' cast both rely on.
      if (! (pSortedStringBuilder is SortedStringBuilder) )
        throw new Exception("StringBuilderList only accepts GarlaNia.ObviVia.SortedStringBuilder objects.");
      return base.Add (pSortedStringBuilder);
    }

    /// <summary>
    /// Gets the script from all the SortedStringBuilder objects in the list.
    /// </summary>
    /// <returns></returns>
    virtual public string GetScripts () {
      // Blocks come out in ascending sort order because the base list keeps them sorted, so order
      // of creation does not matter.
      StringBuilder sb = new StringBuilder();
      foreach (SortedStringBuilder ssb in this){
        sb.Append( ssb.StringBuilder.ToString() );
      }
      return sb.ToString();
    }

    /// <summary>
    /// Determines if there are any members in the list.
    /// </summary>
    /// <returns></returns>
    virtual public bool IsEmpty () {
      // True for a list with no blocks, even though GetScripts would then return an empty string.
      if (Count == 0)
        return true;
      else
        return false;
    }

    /// <summary>
    /// Finds a SortedStringBuilder object for the sortOrder, adding a new one if it
    /// can't be found. Returns the StringBuilder property.
    /// </summary>
    /// <param name="pSortOrder"></param>
    /// <param name="pCapacity"></param>
    /// <returns></returns>
    virtual public StringBuilder GetSortedStringBuilder ( int pSortOrder, int pCapacity ) {
      SortedStringBuilder ssb = null;
      // Searching with the int works through SortedStringBuilder.CompareTo accepting an int, so
      // each sort order maps to at most one builder.
      int index = IndexOf (pSortOrder);
      if (index >= 0) {
        ssb = (SortedStringBuilder) this[index];
      } else{
        // A capacity of zero or less falls back to the default StringBuilder size.
        if (pCapacity > 0)
          ssb = new SortedStringBuilder( pSortOrder, pCapacity);
        else
          ssb = new SortedStringBuilder( pSortOrder );
        // Callers keep appending to the returned builder, so later calls with the same order add
        // to this same block.
        Add (ssb);
      }
      return ssb.StringBuilder;
    }

    /// <summary>
    /// Finds a SortedStringBuilder object for the sortOrder, adding a new one if it
    /// can't be found. Returns the StringBuilder property.
    /// </summary>
    virtual public StringBuilder GetSortedStringBuilder ( int pSortOrder) {
      return GetSortedStringBuilder (pSortOrder, 0 );
    }

    #endregion
  }
}
