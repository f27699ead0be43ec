namespace GarlaNia.DES
{
  using System;
  using System.Web;
  using System.Drawing.Design;
  using System.ComponentModel;

  /// <summary>
  /// A CollectionEditor for working with the special date types.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class SpecialDatesCollectionEditor : BaseMultiTypesCollectionEditor
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public SpecialDatesCollectionEditor (Type pType) : base (pType) {}

    protected override void FillInTypes ()
    {
      // The first entry, SpecialSingleDate, is the default type for new items.
      fTypes = new Type[] {
                  typeof(SpecialSingleDate),
                  typeof(SpecialDateRange),
                  typeof(SpecialDayOfWeek),
                  typeof(SpecialAnnualDate) };
    }
  }
}
