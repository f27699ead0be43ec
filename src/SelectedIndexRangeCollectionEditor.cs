namespace GarlaNia.DES
{
  using System;
  using System.Web;
  using System.Drawing.Design;

  /// <summary>
  /// A CollectionEditor for working with SelectedIndexRange objects.
  /// </summary>
  public class SelectedIndexRangeCollectionEditor : BaseCollectionEditor
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public SelectedIndexRangeCollectionEditor (Type pType) : base (pType) {}

    protected override Type CreateCollectionItemType ()
    {
      // There is only one item type, created by Activator.
      return typeof(SelectedIndexRange);
    }
  }
  
  /// <summary>
  /// A CollectionEditor for working with UnwantedWordsItem objects.
  /// </summary>
  public class UnwantedWordsCollectionEditor : BaseCollectionEditor
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public UnwantedWordsCollectionEditor (Type pType) : base (pType) {}

    protected override Type CreateCollectionItemType ()
    {
      // New entries are UnwantedWordsItem instances with default values.
      return typeof(UnwantedWordsItem);
    }
  }
}
