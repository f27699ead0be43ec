using System.Collections;

namespace GarlaNia.DES {
  ///<summary>
  /// For internal use.
  /// Sorts RegisteredScripts by Group, then by the order they were registered.
  ///</summary>
  internal class RegisterScriptGroupOrder : IComparer {
    public RegisterScriptGroupOrder() {
    }

    public int Compare( object pRS1, object pRS2 ) {
      RegisteredScript rs1 = ( RegisteredScript )pRS1;
      RegisteredScript rs2 = ( RegisteredScript )pRS2;
      if ( rs1.Group < rs2.Group )
        return -1;
      if ( rs1.Group > rs2.Group )
        return 1;
      if ( rs1.Order < rs2.Order )
        return -1;
      if ( rs1.Order > rs2.Order )
        return 1;
      return 0;
    }
  }
}
