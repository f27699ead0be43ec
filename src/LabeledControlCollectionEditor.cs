namespace GarlaNia.DES
{
  using System;
  using System.Web;
  using System.Drawing.Design;

  /// <summary>
  /// A CollectionEditor for working with LabeledControl objects.
  /// This is NOT for editing a collection of Labels on a NumberedManager or
  /// SelectedListCountManager - it is only for the special FormLabel on their
  /// Advanced.
  /// </summary>
  public class LabeledControlCollectionEditor : BaseCollectionEditor
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public LabeledControlCollectionEditor (Type pType) : base (pType) {}

    protected override Type CreateCollectionItemType ()
    {
      // There is only one item type, so new items are always LabeledControl.
      return typeof(LabeledControl);
    }
  }
}
