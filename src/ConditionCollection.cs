using System;

namespace GarlaNia.DES {
  /// <summary>
  /// A collection of BaseCondition objects
  /// Created 10/13/06
  /// Modified 1/11/07 -added Doc
  /// </summary>
  [Serializable()]
  public class ConditionCollection : System.Collections.ArrayList {

     /// <summary>
     ///   Must be a BaseCondition object
     /// </summary>
    public override int Add(object pObj) {
      // A null argument fails the is-test, so nulls can never be added through this method.
      if (pObj is BaseCondition) {
        return base.Add(pObj);
      } else {
        throw new System.ArgumentException("The object passed is not a subclass of BaseCondition.");
      }

    }

    /// <summary>
    /// Clone each endtry in the My collection.
    /// </summary>
    /// <returns>A new ConditionCollection</returns>
    public override object Clone() {
      // A deep copy: each condition is cloned, so edits to the copy never reach conditions in this
      // collection.
      ConditionCollection lNewCollection = new ConditionCollection();

      // Throws InvalidCastException if a non-BaseCondition entry got in through Insert or the
      // indexer, which skip the Add check.
      foreach ( BaseCondition p in this) {
        // The cloned object is re-checked by Add, so a Clone override that returns another type
        // throws here.
        lNewCollection.Add( p.Clone() );
      }
      return lNewCollection;

    }
  }
}
