using System.Text;
using System.Web.UI;

namespace GarlaNia.DES {
  /// <summary>
  ///   The DES version of ClientScriptManager.
  /// </summary>
  /// <remarks>
  ///   This offers more capabilities:
  ///   1. Can handle both Client Script Blocks and Startup Scripts, 
  ///      with a public interface identical to the ASP.NET ClientScriptManager class.
  ///      The ASP.NET ClientScriptManager class only allows Client Script Blocks through
  ///      RegisterClientScriptBlock methods while the ClientScriptManager class
  ///      transfers the request to the appropriate class. Use the new ClientScripts
  ///      property on the Page class to access the instance.
  ///   2. IsRegistered methods can see client script blocks and startup scripts still in the cache.
  ///   3. Lets you control the Group they are in.
  ///      &lt;script> and &lt;/script> tags are naturally written in particular orders on the page.
  ///      This causes problems when some of your code needs to follow a rule about
  ///      what script goes first or not. This makes it possible to group your scripts on the
  ///      page into pre-defined zones. It does this by registering all client script blocks
  ///      with the same Group number in a single block.
  ///      Note that any client script block that uses </script> at the end of its script
  ///      won't work. The script writer will detect the client script block did that
  ///      and terminate the block prematurely.
  ///   4. Will let you set the characters used to create &lt;script> and &lt;/script>.
  ///   5. Will let you define the string used to separate scripts that are written into the
  ///      single client script block. By default, its a line feed.
  /// </remarks>

  public class ClientScriptManager {
    /// <summary>
    /// Group numbers for the pGroup parameter of RegisterClientScriptBlock and
    /// RegisterStartupScript, also used as the sort order of AJAXManager.AddScriptToCallback.
    /// </summary>
    public sealed class BlockOrder {
      /// <summary>
      /// After the scripts that define and initialize the page's arrays and objects, such as the
      /// actions (group 40). The same as AJAXManager.cLastOrder.
      /// </summary>
      public const int RegisterAfterArrays = AJAXManager.cLastOrder;
    }

    protected DESPage fDESPage;
    protected RegisteredScriptsList fClientScriptBlock;
    protected RegisteredScriptsList fStartupScript;
    protected bool fEnabled = true;
    private bool fTransferredToPage = false;
    private int fNextUniqueKeyNumber;
    protected static string fScriptSeparator = "\n";
    protected static string fStartScriptTag = "";
    protected static string fEndScriptTag = "";
    protected static int fDefaultGroup = 0;

    public ClientScriptManager( DESPage pDESPage ) {
      fDESPage = pDESPage;
    }

    /// <summary>
    ///   The collection of Client Script Blocks. 
    ///   DO NOT USE: This is for internal use only. 
    ///   Use RegisterClientScriptBlock to register scripts.
    /// </summary>
    public RegisteredScriptsList ClientScriptBlock {
      get {
        if ( fClientScriptBlock == null ) {
          fClientScriptBlock = new RegisteredScriptsList( this );
          // make sure it draws the list for the scripts to write it out
          fDESPage.RegisterWithPage();
        }
        return fClientScriptBlock;
      }
    }

    /// <summary>
    ///   The collection of Startup Scripts. 
    ///   DO NOT USE: This is for internal use only. 
    ///   Use RegisterStartupScript to register scripts.
    /// </summary>
    public RegisteredScriptsList StartupScript {
      get {
        if ( fStartupScript == null ) {
          fStartupScript = new RegisteredScriptsList( this );
          // make sure it draws the list for the scripts to write it out
          fDESPage.RegisterWithPage();
        }
        return fStartupScript;
      }
    }

    ///<summary>
    /// Set to false if you do not want the ClientScriptManager to do any processing.
    /// When not Enabled, all methods are forwarded directly to the page's ClientScriptManager
    /// without any overhead.
    ///</summary>
    public bool Enabled {
      get { return fEnabled; }
      set { fEnabled = value; }
    }

    ///<summary>
    /// This static property is a shortcut to the Current page's ClientScriptManager instance.
    /// It is the equivalent of calling DESPage.Current.ClientScripts.
    ///</summary>
    public static ClientScriptManager Current {
      get {
        return Globals.Page.ClientScripts;
      }
    }

    ///<summary>
    /// This static field contains the string used to separate groups of script written out.
    /// Its a line feed character sequence by default.
    ///</summary>
    public static string ScriptSeparator {
      get {
        return fScriptSeparator;
      }
      set {
        fScriptSeparator = value;
      }
    }

    ///<summary>
    /// This static field determines how to the start of the script block.
    /// When empty, DES uses the current browser's style for the script block.
    ///</summary>
    public static string StartScriptTag {
      get {
        return fStartScriptTag;
      }
      set {
        fStartScriptTag = value;
      }
    }

    ///<summary>
    /// This static field determines how to the end of the script block.
    ///</summary>
    public static string EndScriptTag {
      get {
        return fEndScriptTag;
      }
      set {
        fEndScriptTag = value;
      }
    }

    ///<summary>
    /// A static field that stores the default value for the group parameter in the
    /// RegisterClientScriptBlock and RegisterStartupScript methods.
    /// The default is 0 indicating its the first group written out by the ClientScriptManager.
    ///</summary>
    public static int DefaultGroup {
      get {
        return fDefaultGroup;
      }
      set {
        fDefaultGroup = value;
      }
    }

    ///<summary>
    /// For internal use.
    /// This is called when the StartScriptTag and EndScriptTag properties are empty.
    /// It queries the browser file to see what script tag syntax is right.
    /// </summary>
    public string GetStartScriptTag() {
      if ( StartScriptTag.Length > 0 ) {
        return StartScriptTag;
      } else if ( fDESPage.Browser.SupportsXHTMLSyntax ) {
        return "<script type='text/javascript'>\n//<![CDATA[\n";
      } else {
        return "<script language='javascript'>\n<!--\n";
      }
    }

    ///<summary>
    /// For internal use.
    /// Returns EndScriptTag when it is assigned or the default end of the script block.
    /// </summary>
    public string GetEndScriptTag() {
			return ( EndScriptTag.Length > 0 ) ? EndScriptTag : "//]]>\n</script>\n";
    }

    ///<summary>
    /// Transfers the cached client script blocks and startup scripts to the page.
    ///</summary>
    public void TransferToPage() {
      if ( ! fTransferredToPage) {
        Page pg = fDESPage.OwnerPage;

        // Handle the ClientScriptBlock and StartupScript to transfer them to the Page instance!
        if ( fClientScriptBlock != null ) {
          if ( ! pg.ClientScript.IsClientScriptBlockRegistered("DES_ClientScripts") ) {
            StringBuilder sb = new StringBuilder( 2000 );
            fClientScriptBlock.WriteScripts( sb );
            AJAXManager.RegisterClientScriptBlock( pg, "DES_ClientScripts", sb.ToString(), false );  
          }
        }

        if ( fStartupScript != null ) {
          if ( ! pg.ClientScript.IsStartupScriptRegistered("DES_StartupScripts") ) {
            StringBuilder sb = new StringBuilder( 2000 );
            fStartupScript.WriteScripts( sb );
            AJAXManager.RegisterStartupScript( pg, "DES_StartupScripts", sb.ToString(), false );
          }
        }

        fTransferredToPage = true;

        AJAXManager.TransferCachedScripts( pg );
      }
    }

    ///<summary>
    /// Corresponds to the identically named method on Page.ClientScript, but checks
    /// to see if the ClientScriptManager has that client script block registered 
    /// but not yet transferred to the Page object.
    ///</summary>
    public bool IsClientScriptBlockRegistered( string pKey ) {
      if ( Enabled && ! fTransferredToPage )
        return ClientScriptBlock.IsRegistered( pKey );
      else
        return fDESPage.OwnerPage.ClientScript.IsClientScriptBlockRegistered( pKey );
    }

    ///<summary>
    /// For internal use. When dynamically generating an inline script, use RegisterClientScriptBlock
    /// instead of Page.RegisterClientScriptBlock so the ClientScriptManager can control when the scripts
    /// are written to the Form.
    ///</summary>
    public void RegisterClientScriptBlock( string pKey, string pScript ) {
      RegisterClientScriptBlock( pKey, pScript, false, fDefaultGroup );
    }

    ///<summary>
    /// Takes a key that will be used to access the key and the script.
    /// This overloads adds the boolean pAddScriptTags which 
    /// determines if <script language="javascript"> and </script>
    /// will be added around the script. Some scripts already include
    /// these tags. Earlier ASP.NET 1.x would pass these tags through
    /// directly while .NET 2.0 has the bug of ignoring the tags.
    /// </summary>
    public void RegisterClientScriptBlock( string pKey, string pScript, bool pAddScriptTags ) {
      RegisterClientScriptBlock( pKey, pScript, pAddScriptTags, fDefaultGroup );
    }

    ///<summary>
    /// Takes a key that will be used to access the key and the script.
    /// This overloads adds the integer pGroup 
    /// which controls the order in which these scripts appear.
    /// Client Script block
    /// are grouped together under the same script tags so
    /// that they are not blocked. This also minimizes the number
    /// of script blocks being sent back, which improves
    /// performance.
    /// This overloads adds the boolean pAddScriptTags which 
    /// determines if <script language="javascript"> and </script>
    /// will be added around the script. Some scripts already include
    /// these tags. Earlier ASP.NET 1.x would pass these tags through
    /// directly while .NET 2.0 has the bug of ignoring the tags.
    /// </summary>
    public void RegisterClientScriptBlock( string pKey, string pScript, bool pAddScriptTags, int pGroup ) {
      // Generate a key if its empty
      if ( pKey.Length == 0 )
        pKey = GetUniqueKey();
      if ( Enabled && ! fTransferredToPage ) {
        ClientScriptBlock.Register( pKey, pScript, pAddScriptTags, pGroup );
      } else {
        if ( pAddScriptTags ) {
          pScript = GetStartScriptTag() + pScript + GetEndScriptTag();
        }
        fDESPage.OwnerPage.ClientScript.RegisterClientScriptBlock( typeof( Page ), pKey, pScript );
      }
    }

    ///<summary>
    /// Corresponds to the identically named method on Page.ClientScript, but checks
    /// to see if the ClientScriptManager has that startup script registered 
    /// but not yet transferred to the Page object.
    /// </summary>
    public bool IsStartupScriptRegistered( string pKey ) {
      if ( Enabled && ! fTransferredToPage )
        return StartupScript.IsRegistered( pKey );
      else
        return fDESPage.OwnerPage.ClientScript.IsStartupScriptRegistered( pKey );
    }

    ///<summary>
    /// For internal use. When dynamically generating an inline script, use RegisterStartupScript
    /// instead of Page.RegisterStartupScript so the ClientScriptManager can control when the scripts
    /// are written to the Form.
    /// </summary>
    public void RegisterStartupScript( string pKey, string pScript ) {
      RegisterStartupScript( pKey, pScript, false, fDefaultGroup );
    }

    ///<summary>
    /// Takes a key that will be used to access the key and the script.
    /// This overload adds the boolean pAddScriptTags which 
    /// determines if <script language="javascript"> and </script>
    /// will be added around the script. Some scripts already include
    /// these tags. Earlier ASP.NET 1.x would pass these tags through
    /// directly while .NET 2.0 has the bug of ignoring the tags.
    /// </summary>
    public void RegisterStartupScript( string pKey, string pScript, bool pAddScriptTags ) {
      RegisterStartupScript( pKey, pScript, pAddScriptTags, fDefaultGroup );
    }

    ///<summary>
    /// Takes a key that will be used to access the key and the script.
    /// This overloads adds the integer pGroup 
    /// which controls the order in which these scripts appear.
    /// This overloads adds the boolean pAddScriptTags which 
    /// determines if <script language="javascript"> and </script>
    /// will be added around the script. Some scripts already include
    /// these tags. Earlier ASP.NET 1.x would pass these tags through
    /// directly while .NET 2.0 has the bug of ignoring the tags.
    /// </summary>
    public void RegisterStartupScript( string pKey, string pScript, bool pAddScriptTags, int pGroup ) {
      // Generate a key if its empty
      if ( pKey.Length == 0 )
        pKey = GetUniqueKey();
      if ( Enabled && ! fTransferredToPage )
        StartupScript.Register( pKey, pScript, pAddScriptTags, pGroup );
      else {
        if ( pAddScriptTags ) {
          pScript = GetStartScriptTag() + pScript + GetEndScriptTag();
        }

        fDESPage.OwnerPage.ClientScript.RegisterStartupScript( typeof( Page ), pKey, pScript );
      }
    }

    protected string GetUniqueKey() {
      fNextUniqueKeyNumber++;
      return ("DES_Key_" + fNextUniqueKeyNumber);
    }
  }
}
