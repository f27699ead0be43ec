using System;
using System.Web;
using System.Web.UI;

namespace GarlaNia.DES {
  /// <summary>
  /// A list of CachedCombinedFiles.
  /// </summary>
  public class CachedCombinedFiles : AutoSortArrayList {

    /// <summary>
    /// Add is available only as a method to add an array element. The subclass checks
    /// the datatype.
    /// </summary>
    /// <param name="pValue"></param>
    /// <returns></returns>
    public override int Add(object pValue) {
      // Only CachedCombinedFile items are accepted, because Find's binary search compares items
      // through CachedCombinedFile.CompareTo. Any other type throws.
      if (pValue is CachedCombinedFile) {
        return base.Add(pValue);
      }
      throw new ArgumentException("CachedCombinedFiles.Add requires CachedCombineFile type.");
    }

    /// <summary>
    /// Returns the position of the item with the ID you provided.
    /// Returns a negative number if not found.
    /// </summary>
    /// <param name="pID"></param>
    /// <returns></returns>
    public int Find(int pID) {
      // BinarySearch hands the int to CachedCombinedFile.CompareTo, which compares it with each
      // item's ID. The result is only correct while the items stay in ID order.
      return this.BinarySearch(pID);
    }
  }

  /// <summary>
  /// A file that is part of a combined file. This includes an ID that 
  /// is used to access it.
  /// </summary>
  public class CachedCombinedFile : IComparable {
    protected int fID;
    protected long fFileDateTime;
    protected string fName = "";
    protected string fContents = "";

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="pID"></param>
    /// <param name="pName"></param>
    /// <param name="pContents"></param>
    /// <param name="pFileDateTime"></param>
    public CachedCombinedFile(int pID, string pName, string pContents,
          long pFileDateTime) {
      // The constructor assigns fID directly, so only the ID setter checks the 0 to 99 range.
      fID = pID;
      fName = pName;
      fContents = pContents;
      fFileDateTime = pFileDateTime;
    }

    /// <summary>
    /// ID for identifying it.
    /// </summary>
    public int ID {
      get { return fID; }
      set {
        // Valid IDs run from 0 through 99 inclusive.
        if (value < 0)
          throw new ArgumentException("Must be a positive number");
        if (value > 99)
          throw new ArgumentException("Must be a less than 100.");

        fID = value;
      }
    }

    /// <summary>
    /// Name of the file. Because different web pages can 
    /// change the contents and different pages merge a different set of files, 
    /// the names aren't unique. When testing to find an existing entry, 
    /// you must compare on ID.
    /// </summary>
    public string Name {
      get { return fName; }
      set {
        fName = value;
      }
    }

    /// <summary>
    /// Returns the contents of the file.
    /// </summary>
    public string Contents {
      get { return fContents; }
      set { fContents = value; }
    }

    /// <summary>
    /// The last modification date of a file that it was loaded from. 
    /// Used as part of merged file name to determine if the contents are different.
    /// </summary>
    public long FileDateTime {
      get { return fFileDateTime; }
      set { fFileDateTime = value; }
    }

    /// <summary>
    /// Implements IComparable based on the ID.
    /// </summary>
    /// <param name="pOther"></param>
    /// <returns></returns>
    public int CompareTo(object pOther) {
      if (pOther is CachedCombinedFile) {
        // Order depends on ID alone. Two entries with the same ID but different names or contents
        // compare as equal.
        return fID.CompareTo(((CachedCombinedFile)pOther).ID);
      }
      else if (pOther is int) {
        // An int argument lets Find search by ID without building a temporary entry.
        return fID.CompareTo((int)pOther);
      }
      throw new ArgumentException("CachedCombinedFile.CompareTo requires another CachedCombinedFile or integer.");
    }
  }
}
