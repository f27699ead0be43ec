/*
 * Collection editor that offers six TRColumn types for new items. BaseMultiTypesCollectionEditor's
 * constructor calls FillInTypes, and the entry at index 0 becomes the default item type.
 */
namespace GarlaNia.DES
{
  using System;
  using System.Web;
  using System.Drawing.Design;
  using System.ComponentModel;

  /// <summary>
  /// A CollectionEditor for working with the TRColumn types.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class TRColumnCollectionEditor : BaseMultiTypesCollectionEditor
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public TRColumnCollectionEditor (Type pType) : base (pType) {}

    protected override void FillInTypes ()
    {
      // The array order sets the order of the offered types; moving an entry to index 0 changes
      // the default type.
      fTypes = new Type[] {
                  typeof(LabelTRColumn),
                  typeof(ButtonTRColumn),
                  typeof(ImageButtonTRColumn),
                  typeof(LinkButtonTRColumn),
                  typeof(HyperlinkTRColumn),
                  typeof(ImageTRColumn) };
    }
  }
}
