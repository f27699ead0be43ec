namespace GarlaNia.DES
{
  using System;
  using System.Web;
  using System.Drawing.Design;

  /// <summary>
  /// A CollectionEditor for creating a collection of conditions when ConditionRegistry is used
  /// to provide a palette of all conditions in the app using the named conditions collection.
  /// </summary>
  public class ConditionCollectionEditor : BaseMultiTypesCollectionEditor
  {
    public ConditionCollectionEditor (Type pType) : base (pType) {}

    protected override void FillInTypes ()
    {
      NamedConditionsCollection cond = Globals.Config.Conditions;
      // The types come from the configured named conditions; if that list is empty, fTypes is
      // empty and CreateCollectionItemType throws.
      fTypes = new Type[cond.Count];
      for (int p = 0; p < cond.Count; p++) {
        // Duplicate condition types appear more than once in the palette.
        fTypes[p] = cond[p].GetType();
      }
    }
  }

}
