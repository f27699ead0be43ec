using System;

namespace GarlaNia.DES
{
  /// <summary>
  /// Control builder of QuickDateMenu: its child tags are QuickDateItem objects.
  /// </summary>
  public class QuickDateMenuControlBuilder : ChildTagsControlBuilder
  {
    /// <summary>
    /// Maps QuickDateItem.
    /// </summary>
    protected override Type GetChildType(string pName)
    {
      return FindType(pName, typeof(QuickDateItem));
    }
  }
}
