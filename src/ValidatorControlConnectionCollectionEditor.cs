namespace GarlaNia.DES
{
  using System;
  using System.Web;
  using System.Drawing.Design;

  /// <summary>
  /// A CollectionEditor for working with ValidatorConnection objects, which requires special
  /// handling when adding a new ValidatorConnection object to the collection.
  /// </summary>
  public class ValidatorControlConnectionCollectionEditor : BaseCollectionEditor
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public ValidatorControlConnectionCollectionEditor (Type pType) : base (pType) {}

    /// <summary>
    /// Create an instance of the type and return it to the caller.
    /// </summary>
    /// <param name="pType">Type</param>
    protected override object CreateInstance (Type pType)
    {
      // The property name passed here has to be the collection property being edited.
      return new ValidatorControlConnection ( null, true, "Validators",
                                            null);
    }

    /// <summary>
    /// Return the type of object being created.
    /// </summary>
    protected override Type CreateCollectionItemType ()
    {
      // This must match the object that CreateInstance builds above.
      return typeof(ValidatorControlConnection);
    }
  }
}
