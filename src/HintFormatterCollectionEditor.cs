namespace GarlaNia.DES
{
  using System;
  using System.ComponentModel;

  /// <summary>
  /// A CollectionEditor for the items inside the HintFormatters property.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class HintFormatterCollectionEditor : BaseCollectionEditor
  {
    public HintFormatterCollectionEditor (Type pType) : base (pType) {}
    protected override Type CreateCollectionItemType ()
    {
      // New items are default HintFormatter instances.
      return typeof(HintFormatter);
    }
  }
}
