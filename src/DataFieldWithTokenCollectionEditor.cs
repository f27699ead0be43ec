namespace GarlaNia.DES
{
  using System;
  using System.Web;
  using System.Drawing.Design;
  using System.ComponentModel;

  /// <summary>
  /// A CollectionEditor for working with DataFieldWithToken objects.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class DataFieldWithTokenCollectionEditor : BaseCollectionEditor
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public DataFieldWithTokenCollectionEditor (Type pType) : base (pType) {}

    protected override Type CreateCollectionItemType ()
    {
      // DataFieldWithToken is created with its parameterless constructor.
      return typeof(DataFieldWithToken);
    }
  }
}
