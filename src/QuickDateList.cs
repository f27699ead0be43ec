using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Collections;
using System.Web;
using System.Web.UI;

namespace GarlaNia.DES
{
  /// <summary>
  /// Descibes a list of QuickDateItems to create the Quick Date Range popup menu.
  /// </summary>
  [Editor(typeof(QuickDateListCollectionEditor), typeof(UITypeEditor))]
  [TypeConverter(typeof(QuickDateListCollectionConverter))]
  public class QuickDateList : ArrayList
  { // class
    /// <summary>
    /// Only QuickDateItem objects are accepted; anything else, null included, throws, so callers
    /// can cast each entry to QuickDateItem.
    /// </summary>
    public override int Add(object pItem)
    { // method
      if (pItem is QuickDateItem)
        return base.Add(pItem);
      else
        throw new ArgumentException("Can only add QuickDateItems to a QuickDateList.");
    } // method
    /// <summary>
    /// Capacity is hidden from designer serialization so that it is not written out with the list's
    /// contents.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override int Capacity
    {
      get { return base.Capacity; }
      set { base.Capacity = value; }
    }
  } // class
}
