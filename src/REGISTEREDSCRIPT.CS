using System;

namespace GarlaNia.DES {
  ///<summary>
  /// For internal use.
  /// One script registered with the ClientScriptManager.
  /// Instances are equal when their keys match, ignoring case.
  ///</summary>
  internal class RegisteredScript : IComparable {
    protected string fKey = "";
    protected string fScript = "";
    protected bool fAddScriptTags;
    protected int fGroup;
    protected int fOrder;

    ///<summary>
    /// Registers the full script.
    ///</summary>
    public RegisteredScript( string pKey, string pScript, bool pAddScriptTags, int pGroup, int pOrder ) {
      Key = pKey;
      Script = pScript;
      AddScriptTags = pAddScriptTags;
      Group = pGroup;
      Order = pOrder;
    }

    ///<summary>
    /// Used to look up a script by its key.
    ///</summary>
    public RegisteredScript( string pKey ) {
      Key = pKey;
    }

    ///<summary>
    /// The key used to register the script.
    ///</summary>
    public string Key {
      get { return fKey; }
      set { fKey = value; }
    }

    ///<summary>
    /// The script text.
    ///</summary>
    public string Script {
      get { return fScript; }
      set { fScript = value; }
    }

    ///<summary>
    /// When true, script tags are written around the script.
    ///</summary>
    public bool AddScriptTags {
      get { return fAddScriptTags; }
      set { fAddScriptTags = value; }
    }

    ///<summary>
    /// The group the script is written in.
    ///</summary>
    public int Group {
      get { return fGroup; }
      set { fGroup = value; }
    }

    ///<summary>
    /// The order of registration within all scripts.
    ///</summary>
    public int Order {
      get { return fOrder; }
      set { fOrder = value; }
    }

    ///<summary>
    /// Compares the keys, ignoring case.
    ///</summary>
    public virtual int CompareTo( object pObj ) {
      return String.Compare( Key, ( ( RegisteredScript )pObj ).Key, true );
    }

    public override bool Equals( object pObj ) {
      return CompareTo( pObj ) == 0;
    }

    public override int GetHashCode() {
      return StringComparer.CurrentCultureIgnoreCase.GetHashCode( Key );
    }
  }
}
