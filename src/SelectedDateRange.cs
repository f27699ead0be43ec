using System.ComponentModel;
using System;

namespace GarlaNia.DES
{
  /// <summary>
  /// This class defines a range of dates used by MultiSelectionCalendar.
  /// </summary>
  public class SelectedDateRange
  {
    /// <summary>
    /// Start and End are stored exactly as given; nothing checks that Start is on or before End.
    /// </summary>
    protected DateTime fStart;
    protected DateTime fEnd;

    /// <summary>
    /// This is the default constructor, which takes the start and end date of the range. 
    /// </summary>
    public SelectedDateRange (DateTime pStart, DateTime pEnd) 
    {
      fStart = pStart;
      fEnd = pEnd;
    }
    /// <summary>
    /// The start date of the range.
    /// </summary>
    public DateTime Start 
    {
      get { return fStart; }
      set { fStart = value; }
    }
    /// <summary>
    /// The start date of the range.
    /// </summary>
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable (EditorBrowsableState.Never)]
    [Browsable (false)] 
    [Obsolete ("New property name: Start. This name still works")]
    public DateTime xStart 
    {
      get { return Start; }
      set { Start = value; }
    }
    /// <summary>
    /// The end date of the range.
    /// </summary>
    public DateTime End 
    {
      get { return fEnd; }
      set { fEnd = value; }
    }
    /// <summary>
    /// The end date of the range.
    /// </summary>
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable (EditorBrowsableState.Never)]
    [Browsable (false)] 
    [Obsolete ("New property name: End. This name still works")]
    public DateTime xEnd
    {
      get { return End; }
      set { End = value; }
    }
  }
}
