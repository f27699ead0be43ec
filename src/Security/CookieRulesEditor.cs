using System;

namespace GarlaNia.DES.Security
{
  /// <summary>
  /// Collection editor for CookieRule items.
  ///</summary>
	public class CookieRulesEditor : BaseCollectionEditor
	{
    public CookieRulesEditor(Type pType) : base(pType)
    {
    }
    /// <summary>
    /// Items added in the designer are created as CookieRule.
    /// </summary>
    protected override Type CreateCollectionItemType()
    {
      return typeof(CookieRule);
    }
	}
}
