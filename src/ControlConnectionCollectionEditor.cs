namespace GarlaNia.DES
{
  using System;
  using System.Web;
  using System.Drawing.Design;

  /// <summary>
  /// A CollectionEditor for working with ControlConnection objects, which requires special
  /// handling when adding a new ControlConnectionobject to the collection.
  /// </summary>
  public class ControlConnectionCollectionEditor : BaseCollectionEditor
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public ControlConnectionCollectionEditor (Type pType) : base (pType) {}

    /// <summary>
    /// Create an instance of the type and return it to the caller.
    /// </summary>
    /// <param name="pType">Type</param>
    protected override object CreateInstance (Type pType)
    {
      // ExtraControlsToRunThisAction is a real property not used by FSASettings.  That class knows
      // what attribute it is using for this property.
      return new ControlConnection ( null, true, "ExtraControlsToRunThisAction",
                                            null);
    }
    /// <summary>
    /// Return the type of object being created.
    /// </summary>
    protected override Type CreateCollectionItemType ()
    {
      // CreateInstance ignores its type argument, so this must stay the type that CreateInstance
      // builds.
      return typeof(ControlConnection);
    }
  }

  /// <summary>
  /// A CollectionEditor for working with FSAControlConnection objects, which requires special
  /// handling when adding a new ControlConnectionobject to the collection.
  /// </summary>
  public class MultiFSACollectionEditor : BaseCollectionEditor
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public MultiFSACollectionEditor (Type pType) : base (pType) {}

    /// <summary>
    /// Create an instance of the type and return it to the caller.
    /// </summary>
    /// <param name="pType">Type</param>
    protected override object CreateInstance (Type pType)
    {
      // ControlIDToChange is a real property not used by FSASettings.  That class knows
      // what attribute it is using for this property.
      return new FSAControlConnection ( null, true, "ControlIDToChange",
                                              null);
    }
    /// <summary>
    /// Return the type of object being created.
    /// </summary>
    protected override Type CreateCollectionItemType ()
    {
      // This must match the type built by CreateInstance, which ignores its argument.
      return typeof(FSAControlConnection);
    }
  }
}
