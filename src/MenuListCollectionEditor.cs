namespace GarlaNia.DES
{
  using System;
  using System.Web;
  using System.Drawing.Design;
  using System.ComponentModel;

  /// <summary>
  /// A CollectionEditor for working with MenuItem and its subclasses.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class MenuListCollectionEditor : BaseMultiTypesCollectionEditor
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public MenuListCollectionEditor (Type pType) : base (pType) {}

    protected override void FillInTypes ()
    {
      // MenuCommandItem is listed first, so it is the default new item.
      fTypes = new Type[] {
                  typeof (MenuCommandItem),
                  typeof (MenuHint),
                  typeof (MenuCommandSeparator)};
    }
  }
}
