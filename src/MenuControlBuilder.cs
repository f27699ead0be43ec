using System;

namespace GarlaNia.DES
{
  /// <summary>
  /// Control builder of the menus: their child tags are the objects that BaseMenu.SmartAdd takes.
  /// </summary>
  public class MenuControlBuilder : ChildTagsControlBuilder
  {
    /// <summary>
    /// Maps ClickItem, MenuCommandItem, MenuCommandSeparator and MenuHint.
    /// </summary>
    protected override Type GetChildType(string pName)
    {
      return FindType(pName, typeof(ClickItem), typeof(MenuCommandItem), typeof(MenuCommandSeparator),
        typeof(MenuHint));
    }
  }
}
