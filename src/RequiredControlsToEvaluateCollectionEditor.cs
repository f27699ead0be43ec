namespace GarlaNia.DES
{
  using System;
  using System.Web;
  using System.Drawing.Design;
  using System.ComponentModel;

  /// <summary>
  /// A CollectionEditor for working with the required control types to evaluate.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class RequiredControlsToEvaluateCollectionEditor : BaseMultiTypesCollectionEditor
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public RequiredControlsToEvaluateCollectionEditor (Type pType) : base (pType) {}

    protected override void FillInTypes ()
    {
      // RequiredTextControl is listed first, so it is the default type.
      fTypes = new Type[] { typeof(RequiredTextControl),
                            typeof(RequiredListControl),
                            typeof(RequiredCheckStateControl) };
    }
  }
}
