using System;

namespace GarlaNia.DES {
  /// <summary>
  /// This class interfaces with the efficiency settings to expedite
  /// development at design-time.
  /// </summary>
  public class ADMESettings {

    // for .NET Framework Version property in the designer
    // Introduced: DES v2.5
    // Cached here to reduce BaseDESDesigner from doing it more than once
    internal static object fNetVersion3_5 = null;
    /// <summary>
    /// Shared static cache, compared against the designer's target framework version.
    /// </summary>
    internal static System.Version cNETVersion3_5 = new Version(3, 5);

    // track the application and the page that is currently being evaluated.
    protected static System.Web.UI.Design.IWebApplication fCurrentWebApp = null;
    /// <summary>
    /// Set only when the root project item name holds no slash; CurrentPage and ResolveClientUrl
    /// depend on it.
    /// </summary>
    protected static System.Web.UI.Control fCurrentControl = null;

    /// <summary>
    /// Set false whenever the web app changes and set true only once AppSettings have been read.
    /// </summary>
    protected static bool fADMELoaded = false;

    internal static string fAppRootFolder = ""; // to get the AppRelativeUrl for design-time
    internal static string fUrlToWebApp = ""; // gets the URL to the web app at design-time as if it were executing in a browser
    internal static System.Collections.Specialized.NameValueCollection fAppSettings = new System.Collections.Specialized.NameValueCollection();

    /// <summary>
    /// Default constructor.
    /// </summary>
    public ADMESettings() {
    }

    /// <summary>
    /// If the WebApp has shifted, we load new information.  If we loaded new info
    /// then we return true, else we return false.  We want false because it means everything
    /// might still be loaded correctly.
    /// </summary>
    internal static bool SetDesignModeInfo(System.Web.UI.Control pControl) {

      // The doubled semicolon is an empty statement and does nothing.
      System.Web.UI.Design.IWebApplication lCurrentWebApp = null;;
      if (pControl.Site != null) {
        lCurrentWebApp = (System.Web.UI.Design.IWebApplication)(pControl.Site.GetService(typeof(System.Web.UI.Design.IWebApplication)));
      } else if ( pControl.Page != null && pControl.Page.Site != null ) {
        lCurrentWebApp = (System.Web.UI.Design.IWebApplication)(pControl.Page.Site.GetService(typeof(System.Web.UI.Design.IWebApplication)));
      } else {
        // With no site there is no way to get IWebApplication, so the cached state is left as it
        // is.
        return false;  // no change
      }
      // Reference compare: reloading happens only when the designer reports a different
      // IWebApplication, or null after one.
      if (lCurrentWebApp != fCurrentWebApp) {
        fCurrentWebApp = lCurrentWebApp;
        fADMELoaded = false;

        if( lCurrentWebApp != null ) {

          // Ensured to end with the separator so MapPath can join it to the rest of a "~/" path.
          fAppRootFolder = lCurrentWebApp.RootProjectItem.PhysicalPath;
          if ( ! ( fAppRootFolder.EndsWith( System.IO.Path.DirectorySeparatorChar.ToString() ) ) ) {
            fAppRootFolder = fAppRootFolder + System.IO.Path.DirectorySeparatorChar;
          }
          fUrlToWebApp = lCurrentWebApp.RootProjectItem.Name;
          // if ... is there, then we can't get the URL
          // if there is a parent, then it means this is a sub-project and we can't get the URL
          // if no / or \ are there, then it means this is the root of the web project, and URLs to wrong.
          if (fUrlToWebApp.IndexOf("...") > -1) {
            // For these cases the folder path stands in for the URL, and UrlToWebApp will end it
            // with a backslash.
            fUrlToWebApp = fAppRootFolder;
          } else if (lCurrentWebApp.RootProjectItem.Parent != null) {
            fUrlToWebApp = fAppRootFolder;
          } else if ( fUrlToWebApp.IndexOf( "/") == -1 && fUrlToWebApp.IndexOf( "\\") == -1) {
            // A bare name means the project root, so the app-relative URL is used and the control
            // is kept for resolving URLs.
            fUrlToWebApp = lCurrentWebApp.RootProjectItem.AppRelativeUrl;
            fCurrentControl = pControl;
          }

          // Efficiency: Now let's open the Web Config and read AppSettings.
          System.Configuration.Configuration lConfig = lCurrentWebApp.OpenWebConfiguration(true);
          // A new collection rather than clearing the old one, so readers holding the previous one
          // are not affected.
          fAppSettings = new System.Collections.Specialized.NameValueCollection();
          foreach ( string lKey in lConfig.AppSettings.Settings.AllKeys ) {
            fAppSettings.Add( lKey, lConfig.AppSettings.Settings[ lKey ].Value );
          }
          fADMELoaded = true;

          // Need to setup events for tracking page swaps in the shell
          System.ComponentModel.Design.IDesignerHost lHost = (System.ComponentModel.Design.IDesignerHost)(pControl.Site != null ? pControl.Site : pControl.Page.Site).GetService(typeof(System.ComponentModel.Design.IDesignerHost));
          // Removing first keeps one subscription per host when this runs again for the same host.
          lHost.Activated -= new EventHandler(Host_Activated);
          lHost.Activated += new EventHandler(Host_Activated);

          lHost.LoadComplete -= new EventHandler(Host_LoadComplete);
          lHost.LoadComplete += new EventHandler(Host_LoadComplete);

          lHost.TransactionOpening -= new EventHandler(Host_TransactionOpening);
          lHost.TransactionOpening += new EventHandler(Host_TransactionOpening);

          // True tells the caller that fresh info was loaded.
          return true;


        }

        // The app was lost, so the cached values are reset to empty.
        fAppRootFolder = ""; // to get the AppRelativeUrl for design-time
        fUrlToWebApp = ""; // gets the URL to the web app at design-time as if it were executing in a browser
        fAppSettings = new System.Collections.Specialized.NameValueCollection();

      }
      return false;
    }

    /// <summary>
    /// Fired when the designer is activated, which means the page is changing or showing for the first time.
    /// </summary>
    /// <param name="pSender"></param>
    /// <param name="pArgs"></param>
    protected static void Host_Activated(object pSender, EventArgs pArgs) {
      // All three handlers set the same flag, so whichever host event comes first sets it.
      BaseDESDesigner.fFirstControlOnPage = true;
    }
    /// <summary>
    /// Fired when the page has been fully loaded.
    /// </summary>
    /// <param name="pSender"></param>
    /// <param name="pArgs"></param>
    protected static void Host_LoadComplete(object pSender, EventArgs pArgs) {
      BaseDESDesigner.fFirstControlOnPage = true;
    }

    /// <summary>
    /// Fired on the first change we make after a new page has become active.
    /// </summary>
    /// <param name="pSender"></param>
    /// <param name="pArgs"></param>
    protected static void Host_TransactionOpening(object pSender, EventArgs pArgs) {
      BaseDESDesigner.fFirstControlOnPage = true;
    }

    /// <summary>
    /// The page of the control that was recorded by SetDesignModeInfo.
    /// Returns null when no control was recorded or the control has no page.
    /// </summary>
    public static System.Web.UI.Page CurrentPage {
      get {

        // Null before SetDesignModeInfo has recorded a control, and also at run-time.
        if (fCurrentControl == null) {
          return null;
        }
        if (fCurrentControl.Page == null) {
          return null;
        }

        return fCurrentControl.Page;

      }
    }

    /// <summary>
    /// This is true when retrieval of the web config settings has been achieved
    /// at design-time.
    /// </summary>
    /// <returns>System.Boolean</returns>
    public static bool ADMELoaded {
      get { return fADMELoaded; }
    }


    /// <summary>
    /// Support VS.NET and run-time.  Returns on-disk physical path to the app.
    /// At design-time, it returns the value fetched by the previous call
    /// to SetDesignModeInfo.
    /// </summary>
    /// <returns>System.String</returns>
    public static string AppRootFolder
    {
      get {
        // No HttpContext means design-time, so the cached folder is used; it is "" before
        // SetDesignModeInfo loads.
        if ( System.Web.HttpContext.Current == null ) {
          return fAppRootFolder;
        } else {
          return System.Web.HttpRuntime.AppDomainAppPath;
        }
      }
    }

    /// <summary>
    /// The URL to the web app, always ending with a slash.
    /// At design-time, it returns the value fetched by the previous call
    /// to SetDesignModeInfo. At run-time, it is the app's virtual path.
    /// </summary>
    /// <returns>System.String</returns>
    public static string UrlToWebApp
    {
      get {
        if ( System.Web.HttpContext.Current == null ) {
          // An empty cached URL stays empty, since AddTrailingURLSlash adds nothing to "".
          return AddTrailingURLSlash(fUrlToWebApp);
        } else {
          return AddTrailingURLSlash(System.Web.HttpRuntime.AppDomainAppVirtualPath);
        }
      }
    }

    /// <summary>
    /// The AppSettings of the web.config. At design-time, these are the ones
    /// read by SetDesignModeInfo.
    /// </summary>
    /// <returns></returns>
    public static System.Collections.Specialized.NameValueCollection AppSettings
    {
      get {
        if ( System.Web.HttpContext.Current == null )
          return fAppSettings;
        // At run-time the live web.config settings are used.
        return System.Configuration.ConfigurationManager.AppSettings;
      }
    }

    /// <summary>
    /// Converts a URL containing "~/" to a path in the file system
    /// by replacing "~/" with AppRootFolder and each "/" with the
    /// directory separator.
    /// </summary>
    /// <param name="pURL"></param>
    /// <returns>string</returns>
    public static string MapPath(string pURL) {
      string lPath;
      // Every "~/" is replaced, not only a leading one. Example: root C:\Site\ and "~/img/a.gif"
      // gives C:\Site\img\a.gif.
      lPath = pURL.Replace("~/", AppRootFolder );
      // Replaced after "~/" because AppRootFolder may contain slashes of its own.
      lPath = lPath.Replace("/", System.IO.Path.DirectorySeparatorChar.ToString() );
      return lPath;
    }

    /// <summary>
    /// Takes a URL that may contain the character ~ to specify the root directory of the
    /// application and returns a URL that the browser can use, resolved by CurrentPage.
    /// </summary>
    /// <param name="pUrl">(string) The URL that may contain ~.  If there is no CurrentPage, it will be
    /// returned without any processing</param>
    /// <returns>(string)</returns>
    public static string ResolveClientUrl(string pUrl) {
      // At run-time CurrentPage is usually null, so the URL comes back unchanged, with any ~ left
      // in.
      if (CurrentPage == null)
        return pUrl;
      return CurrentPage.ResolveClientUrl(pUrl);
    }

    /// <summary>
    /// Adds a / or \ slash to a folder path that doesn't have it.
    /// Note that it uses \ when the path contains a \ and / otherwise.
    /// So, if you are using this with a \ character it best to pass a path with \, and if you are using
    /// it with a URL, it will use /.
    /// </summary>
    public static string AddTrailingURLSlash(string pUrlPath) {
      // Example: "/App" gives "/App/", "C:\Site" gives "C:\Site\". A null argument throws.
      string lSlash = (pUrlPath.IndexOf("\\") == -1 ? "/" : "\\");
      // An empty string is returned unchanged, with no slash added.
      if (pUrlPath.Length > 0 && !(pUrlPath.EndsWith(lSlash))) {
        return pUrlPath + lSlash;
      }
      return pUrlPath;

    }


  }
}
