namespace GarlaNia.DES
{
  using System;
  using System.Web;
  using System.Drawing.Design;
  using System.ComponentModel;

  /// <summary>
  /// A CollectionEditor for working with ClickItem objects.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class ClickListCollectionEditor : BaseCollectionEditor
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public ClickListCollectionEditor (Type pType) : base (pType) {}

    protected override Type CreateCollectionItemType ()
    {
      // ClickItem needs a parameterless constructor for CreateInstance.
      return typeof(ClickItem);
    }
  }
}
