namespace GarlaNia.DES
{
  using System;
  using System.Web;
  using System.Drawing.Design;

  /// <summary>
  /// A CollectionEditor for working with the segment types of a multi-segment control.
  /// </summary>
  public class MultiSegmentCollectionEditor : BaseMultiTypesCollectionEditor
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public MultiSegmentCollectionEditor (Type pType) : base (pType) {}

    protected override void FillInTypes ()
    {
      fTypes  = new Type[3];
      // TextSegment is listed first, so it is the default segment type.
      fTypes[0] = typeof(TextSegment);
      fTypes[1] = typeof(IntegerTextSegment);
      fTypes[2] = typeof(DropDownListSegment);
    }
  }
}
