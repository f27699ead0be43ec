namespace GarlaNia.DES
{
  using System;
  using System.ComponentModel;

  /// <summary>
  /// A CollectionEditor for the items inside the ListQuickDates property.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class QuickDateListCollectionEditor : BaseCollectionEditor
  {
    public QuickDateListCollectionEditor (Type pType) : base (pType) {}
    protected override Type CreateCollectionItemType ()
    {
      // There is only one item type; instances are made by Activator.
      return typeof(QuickDateItem);
    }
  }
}
