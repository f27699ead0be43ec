using System;

namespace GarlaNia.DES.Security
{
  /// <summary>
  /// Collection editor for ParameterRule items.
  ///</summary>
  public class ParameterRulesEditor : BaseCollectionEditor
  {
    public ParameterRulesEditor(Type pType) : base(pType)
    {
    }
    /// <summary>
    /// Tells the collection editor which item type to create when Add is pressed.
    /// </summary>
    protected override Type CreateCollectionItemType()
    {
      return typeof(ParameterRule);
    }
  }
}
