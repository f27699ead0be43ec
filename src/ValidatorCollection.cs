namespace GarlaNia.DES{
  /// <summary>
  /// A collection of BaseValidator objects
  /// Created 10/13/06
  /// Modified 1/11/07 -added Doc
  /// </summary>
  [System.Serializable]
  public class ValidatorCollection : System.Collections.ArrayList{

    /// <summary>
    /// Must be a BaseValidator object
    /// </summary>
    override public int Add(object pValidator){
      // Only the one-item Add is checked; AddRange, Insert and the indexer setter are not
      // overridden and can still store other types.
      if( pValidator is BaseValidator) {
        return base.Add(pValidator);
      } else {
        throw new System.ArgumentException("Attempting to add an object to ValidatorCollection that is not a subclass of GarlaNia.DES.BaseValidator.");
      }
    }
  }
  
  
}
