namespace GarlaNia.DES
{
  using System;
  using System.Web;
  using System.Drawing.Design;

  /// <summary>
  /// A CollectionEditor for working with ConstantForSelectedIndex objects.
  /// </summary>
  public class ConstantsForSelectedIndexesCollectionEditor : BaseCollectionEditor
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public ConstantsForSelectedIndexesCollectionEditor (Type pType) : base (pType) {}

    protected override Type CreateCollectionItemType ()
    {
      // Each new entry starts with default values from its parameterless constructor.
      return typeof(ConstantForSelectedIndex);
    }
  }

}
