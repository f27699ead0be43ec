using System;
using System.Collections;
using System.Text;
using System.Web.UI;

namespace GarlaNia.DES {
  ///<summary>
  /// Holds Registered Scripts that ClientScriptBlock or StartupScript.
  ///</summary>
  /// <remarks>
  /// It keeps track of the order of registered scripts, 
  /// keeps array of keys which automatically ignores duplicates,
  /// and has Group support making it possible to wrap each group in script tags.
  /// </remarks>
  public class RegisteredScriptsList : AutoSortArrayList {
    protected ClientScriptManager fClientScriptManager;
    protected AutoSortArrayList fAutoSortArrayList;  // holds the RegisteredScripts used to detect duplicate keys
                                                     // use Keys instead of this field
    protected int fNextOrder;                        // used to track the order of the RegisteredScripts

    ///<summary>
    /// For internal use.
    ///</summary>
    public RegisteredScriptsList( ClientScriptManager pClientScriptManager ) {
      IComparer = new RegisterScriptGroupOrder();
      fClientScriptManager = pClientScriptManager;
    }

    ///<summary>
    /// For internal use.
    ///</summary>
    public AutoSortArrayList Keys {
      get {
        if ( fAutoSortArrayList == null ) {
          fAutoSortArrayList = new AutoSortArrayList();
        }
        return fAutoSortArrayList;
      }
    }

    /// <summary>
    /// For internal use.
    /// Checks to see if the key was been used in a RegisterClientScriptBlock call that has not transferred.
    /// </summary>
    public virtual bool IsRegistered( string pKey ) {
      if ( pKey.Trim().Length == 0 )
        throw new ArgumentException( "The Key is an empty string. It must be assigned some text." );

      return Keys.Contains( new RegisteredScript( pKey ) );
    }

    ///<summary>
    /// For internal use.
    /// Registers a script that has not been transferred.
    ///</summary>
    public virtual void Register( string pKey, string pScript, bool pAddScriptTags, int pGroup ) {
      if ( !IsRegistered( pKey ) ) {
        RegisteredScript r = new RegisteredScript( pKey, pScript, pAddScriptTags, pGroup, fNextOrder = fNextOrder + 1 );
        Keys.Add( r );
        Add( r );
      }
    }

    public override int Add( object pItem ) {
      if ( pItem is RegisteredScript ) {
        return base.Add( pItem );
      }
      throw new ArgumentException( "The Item must be a GarlaNia.DES.RegisteredScript instance." );
    }

    ///<summary>
    /// Add a scriptBlock to be written at the end of the form tag.
    /// scriptBlock holds the StringBuilder being built.
    ///</summary>
    public virtual void WriteScripts( StringBuilder pScriptBlock ) {
      bool ScriptTagIsBeingWritten = false;

      for ( int i = 0; i < Count; i++ ) {
        RegisteredScript rs = ( RegisteredScript )this[ i ];

        if ( !ScriptTagIsBeingWritten && rs.AddScriptTags ) {
          pScriptBlock.Append( fClientScriptManager.GetStartScriptTag() );
        } else if ( ScriptTagIsBeingWritten && !rs.AddScriptTags )
          pScriptBlock.Append( fClientScriptManager.GetEndScriptTag() );

        ScriptTagIsBeingWritten = rs.AddScriptTags;


        pScriptBlock.Append( rs.Script );

        if ( rs.Script.Length > 0 ) {
          switch ( rs.Script[ rs.Script.Length - 1 ] ) {
            case '\r':
            case '\n':
              break;
            default:
              pScriptBlock.Append( "\n" );
              break;
          }
        }
      }

      if ( ScriptTagIsBeingWritten ) {
        pScriptBlock.Append( fClientScriptManager.GetEndScriptTag() );
      }
    }
  }
}
