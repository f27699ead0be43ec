namespace GarlaNia.DES {
  /// <summary>
  /// A collection of BaseAction objects
  /// Created 10/30/2006
  /// </summary>
  [System.Serializable()]
  public class ActionCollection : System.Collections.ArrayList {

    /// <summary>
    /// Must be a BaseAction object
    /// </summary>
    public override int Add(object pObj) {
      // Subclasses of BaseAction pass the check; a null argument fails it and throws.
      if (pObj is BaseAction) {
        return base.Add(pObj);
      } else {
        throw new System.ArgumentException("The object passed is not a subclass of BaseAction.");
      }

    }


  }
}
