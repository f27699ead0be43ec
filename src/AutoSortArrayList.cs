using System;
using System.Collections;

namespace GarlaNia.DES
{
  /// <summary>
  /// An ArrayList that keeps its items sorted as they are added, using the IComparer property
  /// or, when that is null, the items' own IComparable implementation.
  /// DuplicatesMode decides what Add does with an item that compares equal to one already present.
  /// IndexOf, Contains and Remove find items through the same comparison, so a key of another
  /// type can be passed when the comparer (or the stored item's CompareTo) accepts it.
  /// The stored item is always the first argument of the comparison and the key the second.
  /// </summary>
  [Serializable]
  public class AutoSortArrayList : ArrayList
  {
    protected bool fAutoSort = true;
    protected IComparer fIComparer = null;
    protected AutoSortDuplicatesMode fDuplicatesMode = AutoSortDuplicatesMode.Exception;

    #region Constructors

    /// <summary>
    /// Creates a list that sorts itself by the items' IComparable implementation.
    /// Duplicates throw an InvalidOperationException.
    /// </summary>
    public AutoSortArrayList() : base()
    {
    }

    /// <summary>
    /// Creates a list that sorts itself by the items' IComparable implementation when pAutoSort is true,
    /// or keeps the order items are added when false. Duplicates throw an InvalidOperationException.
    /// </summary>
    public AutoSortArrayList(bool pAutoSort) : base()
    {
      fAutoSort = pAutoSort;
    }

    /// <summary>
    /// Creates a list that sorts itself with pIComparer. Duplicates throw an InvalidOperationException.
    /// </summary>
    public AutoSortArrayList(IComparer pIComparer) : base()
    {
      fIComparer = pIComparer;
    }

    /// <summary>
    /// Creates a list with all of its settings.
    /// </summary>
    /// <param name="pAutoSort">When true, items are kept sorted.</param>
    /// <param name="pIComparer">The comparer. When null, the items' IComparable implementation is used.</param>
    /// <param name="pDuplicatesMode">What Add does with an item equal to one already in the list.</param>
    public AutoSortArrayList(bool pAutoSort, IComparer pIComparer, AutoSortDuplicatesMode pDuplicatesMode) : base()
    {
      fAutoSort = pAutoSort;
      fIComparer = pIComparer;
      fDuplicatesMode = pDuplicatesMode;
    }

    #endregion

    #region Properties

    /// <summary>
    /// When true, Add inserts each item at its sorted position and lookups use a binary search.
    /// When false, Add appends and lookups scan the list.
    /// Turning it on sorts the items already present. Defaults to true.
    /// </summary>
    public bool AutoSort
    {
      get { return fAutoSort; }
      set
      {
        if (value && !fAutoSort && Count > 1)
          Sort(fIComparer);
        fAutoSort = value;
      }
    }

    /// <summary>
    /// Compares two items, or a stored item (first argument) with a lookup key (second argument).
    /// When null, the items' IComparable implementation is used.
    /// Assigning it while AutoSort is on sorts the items already present.
    /// </summary>
    public IComparer IComparer
    {
      get { return fIComparer; }
      set
      {
        fIComparer = value;
        if (fAutoSort && Count > 1)
          Sort(fIComparer);
      }
    }

    /// <summary>
    /// What Add does with an item that compares equal to one already in the list:
    /// Allow adds it after the equal items, Discard skips it and Exception throws an
    /// InvalidOperationException. Defaults to Exception.
    /// </summary>
    public AutoSortDuplicatesMode DuplicatesMode
    {
      get { return fDuplicatesMode; }
      set { fDuplicatesMode = value; }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Adds the item at its sorted position (or at the end when AutoSort is false),
    /// applying DuplicatesMode. Returns the position of the item. When a duplicate is discarded,
    /// returns the position of the equal item already in the list.
    /// </summary>
    public override int Add(object pValue)
    {
      int lPos;
      if (fDuplicatesMode != AutoSortDuplicatesMode.Allow)
      {
        lPos = IndexOf(pValue);
        if (lPos > -1)
        {
          if (fDuplicatesMode == AutoSortDuplicatesMode.Discard)
            return lPos;
          throw new InvalidOperationException("The list already contains an item equal to the one being added.");
        }
      }
      if (!fAutoSort)
        return base.Add(pValue);

      // insert after any equal items, so equal items keep the order they were added in.
      lPos = UpperBound(pValue);
      base.Insert(lPos, pValue);
      return lPos;
    }

    /// <summary>
    /// Returns the position of an item that compares equal to pValue, or -1.
    /// When several items are equal, the one that is the same object as pValue (or Equals it) is preferred.
    /// </summary>
    public override int IndexOf(object pValue)
    {
      if (!fAutoSort)
      {
        int lFirst = -1;
        for (int i = 0; i < Count; i++)
        {
          object lItem = this[i];
          if (Object.ReferenceEquals(lItem, pValue))
            return i;
          if (lFirst == -1 && IsMatch(lItem, pValue))
            lFirst = i;
        }
        return lFirst;
      }

      int lPos = LowerBound(pValue);
      if (lPos >= Count || Compare(this[lPos], pValue) != 0)
        return -1;
      for (int i = lPos; i < Count && Compare(this[i], pValue) == 0; i++)
      {
        object lItem = this[i];
        if (Object.ReferenceEquals(lItem, pValue) || (lItem != null && lItem.Equals(pValue)))
          return i;
      }
      return lPos;
    }

    /// <summary>
    /// Determines if an item that compares equal to pValue is in the list.
    /// </summary>
    public override bool Contains(object pValue)
    {
      return IndexOf(pValue) > -1;
    }

    /// <summary>
    /// Removes the item found by IndexOf, if any.
    /// </summary>
    public override void Remove(object pValue)
    {
      int lPos = IndexOf(pValue);
      if (lPos > -1)
        RemoveAt(lPos);
    }

    /// <summary>
    /// Compares a stored item (pItem) with another item or a lookup key (pValue).
    /// </summary>
    protected virtual int Compare(object pItem, object pValue)
    {
      if (fIComparer != null)
        return fIComparer.Compare(pItem, pValue);
      return Comparer.Default.Compare(pItem, pValue);
    }

    /// <summary>
    /// Matching used when AutoSort is false: the comparison when one is possible, else Equals.
    /// </summary>
    private bool IsMatch(object pItem, object pValue)
    {
      if (fIComparer != null || pItem is IComparable || pValue is IComparable || pItem == null || pValue == null)
        return Compare(pItem, pValue) == 0;
      return pItem.Equals(pValue);
    }

    /// <summary>
    /// First position whose item is not less than pValue.
    /// </summary>
    private int LowerBound(object pValue)
    {
      int lLow = 0;
      int lHigh = Count;
      while (lLow < lHigh)
      {
        int lMid = lLow + (lHigh - lLow) / 2;
        if (Compare(this[lMid], pValue) < 0)
          lLow = lMid + 1;
        else
          lHigh = lMid;
      }
      return lLow;
    }

    /// <summary>
    /// First position whose item is greater than pValue.
    /// </summary>
    private int UpperBound(object pValue)
    {
      int lLow = 0;
      int lHigh = Count;
      while (lLow < lHigh)
      {
        int lMid = lLow + (lHigh - lLow) / 2;
        if (Compare(this[lMid], pValue) <= 0)
          lLow = lMid + 1;
        else
          lHigh = lMid;
      }
      return lLow;
    }

    #endregion
  }
}
