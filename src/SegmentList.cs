using System;
using System.Collections;

namespace GarlaNia.DES
{
  /// <summary>
  /// This ArrayList is used to control the order of the segments.
  /// They are presented on the page in the same order.
  /// </summary>
  public class SegmentList : ArrayList
  {
    internal MultiSegmentDataEntry fParent;

    public SegmentList(MultiSegmentDataEntry pParent)
      : base()
    {
      if (pParent == null) {
        throw new ArgumentException("Supplied null to the SegmentList constructor. It requires a MultiSegmentDataEntry object." );
      }
      fParent = pParent;
    }

    public override int Add(object pSegment)
    {
      if (pSegment is BaseSegment) {
        // Each segment is attached with a one-based number equal to its index plus one; segments
        // rely on this numbering to find their neighbours.
        int intIndex = base.Add(pSegment);
        ((BaseSegment)pSegment).AttachToParent(fParent, intIndex + 1);
        return intIndex;
      }
      else {
        // Adding null throws NullReferenceException while building this message, not
        // ArgumentException.
        throw new ArgumentException("Must add a BaseSegment subclass to a SegmentList collection. Attempted to add this class: " + pSegment.GetType().FullName);
      }
    }
  }
}
