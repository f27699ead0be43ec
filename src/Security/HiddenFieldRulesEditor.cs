using System;

namespace GarlaNia.DES.Security
{
	/// <summary>
	/// Collection editor for HiddenFieldRule items.
	///</summary>
  public class HiddenFieldRulesEditor : BaseCollectionEditor
  {
    public HiddenFieldRulesEditor(Type pType) : base(pType)
    {
    }
    /// <summary>
    /// Items added in the designer are created as HiddenFieldRule.
    /// </summary>
    protected override Type CreateCollectionItemType()
    {
      return typeof(HiddenFieldRule);
    }
  }
}
