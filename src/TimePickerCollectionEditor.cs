/*
 * Collection editor for TimePicker entries that offers four item types.
 * BaseMultiTypesCollectionEditor's constructor fills the list.
 */
namespace GarlaNia.DES
{
  using System;
  using System.Web;
  using System.Drawing.Design;
  using System.ComponentModel;

  /// <summary>
  /// A CollectionEditor for working with TimePicker TimeEntries.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class TimePickerCollectionEditor : BaseMultiTypesCollectionEditor
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public TimePickerCollectionEditor (Type pType) : base (pType) {}

    protected override void FillInTypes ()
    {
      // The first type, TimePickerTimeValue, becomes the default item type; the array order sets
      // the order of the types offered.
      fTypes = new Type[] {
                  typeof(TimePickerTimeValue),
                  typeof(TimePickerTitle),
                  typeof(TimePickerTimeFiller),
                  typeof(TimePickerNoSelection) };
    }
  }
}
