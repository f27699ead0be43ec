namespace GarlaNia.DES
{
  using System;
  using System.Web;
  using System.Drawing.Design;
  using System.ComponentModel;

  /// <summary>
  /// A CollectionEditor that allows the user to select from multiple types.
  /// </summary>
  public abstract class BaseMultiTypesCollectionEditor : BaseCollectionEditor
  {
    protected Type[] fTypes;
    /// <summary>
    /// Fill in the fTypes array that contains a list of types.
    /// </summary>
    protected abstract void FillInTypes ();

    public BaseMultiTypesCollectionEditor (Type pType) : base (pType) {
      // FillInTypes is called from this constructor, so it runs before the subclass constructor
      // body and must not rely on subclass fields.
      FillInTypes();
    }

    /// <summary>
    /// Return the types this Collection Editor is allowed to work with.
    /// </summary>
    protected override Type[] CreateNewItemTypes ()
    {
      return fTypes;
    }

    protected override Type CreateCollectionItemType ()
    {
      // The first entry is the default item type, so fTypes must hold at least one type or this
      // indexing throws.
      return fTypes[0];
    }
  }
}
