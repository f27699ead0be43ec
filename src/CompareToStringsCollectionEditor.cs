/*
 * Designer collection editor for lists of CompareToStringsItem; BaseCollectionEditor creates each
 * added item through Activator, so that type needs a public parameterless constructor.
 */
namespace GarlaNia.DES
{
  using System;
  using System.Web;
  using System.Drawing.Design;

  /// <summary>
  /// A CollectionEditor for CompareToStringsItem objects.
  /// </summary>
  public class CompareToStringsCollectionEditor : BaseCollectionEditor
  {
    public CompareToStringsCollectionEditor (Type pType) : base (pType) {}

    protected override Type CreateCollectionItemType ()
    {
      return (typeof(CompareToStringsItem));
    }
  }
}
