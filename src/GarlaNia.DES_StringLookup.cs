/*
 * Resolves localized strings by lookup ID and group through one static delegate, OnLookupString,
 * and returns the caller's default whenever nothing is found. On the first lookup, Configure picks
 * that delegate: a nonempty connection string from configuration installs DatabaseLookupHandler,
 * and otherwise any non-null resource manager loaded from the resource assembly installs
 * ResourceManagerLookupHandler. UseDatabase and UseResourceManager only assign while the delegate
 * is null, so whichever runs first wins and later setters keep it. All state is static and shared
 * by every caller; ReConfigure clears most of it so the next lookup configures again. UseVAMNames
 * changes resource names, the stored procedure and the error message group, and lets some groups
 * fall back to Misc.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Web.Configuration;
using System.Resources;
using System.Reflection;
using System.Configuration;

namespace GarlaNia.DES {
  /// <summary>
  /// Description: Define string constants and lookup localized strings.
  /// </summary>
  public class StringLookup {

    #region Constants

    public const string cErrorMessageGroupName = "ERRORMSG";
    /// <summary>
    /// "MESSAGE" still maps to ErrorMessages in the string-based StringIDLookup.
    /// DatabaseLookupHandler also sends it as the group for error messages when UseVAMNames is on.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [Obsolete("Replaced by the value of GarlaNia.DES.StringLookup.cErrorMessageGroupName. This still works.")]
    public const string cMessageGroupName = "MESSAGE";
    public const string cLabelGroupName = "LABEL";
    public const string cValidationMiscGroupName = "VALMISC";
    public const string cContextMenuGroupName = "MENU";
    public const string cDateTimeGroupName = "DATETIME";
    public const string cHintGroupName = "HINT";
    public const string cConfirmMessagesGroupName = "CONFIRM";
    public const string cPopupViewGroupName = "POPUPVIEW";
    public const string cTextCounterGroupName = "COUNTER";
    public const string cMiscGroupName = "MISC";

    #endregion

    #region Methods for controls

    /// <summary>
    /// Replaced by a new method below which uses StringLookupGroup instead of a string
    /// for the group.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [Obsolete("Replaced by the same method which takes a StringLookup.StringLookupGroup instead of a string as the last parameter.")]
    public static string StringIDLookup(string pLookupID, string pDefault, string pStringGroup) {
      // Misc is only a starting value. Any name that matches no case hits the default branch and
      // returns pDefault without calling a handler. The string switch is case-sensitive, so
      // "label" returns pDefault while "LABEL" maps to Labels.
      StringLookupGroup wGroup = StringLookupGroup.Misc;
      switch (pStringGroup) {
        case cConfirmMessagesGroupName:
          wGroup = StringLookupGroup.ConfirmMessages;
          break;
        case cContextMenuGroupName:
          wGroup = StringLookupGroup.ContextMenus;
          break;
        case cDateTimeGroupName:
          wGroup = StringLookupGroup.DateTime;
          break;
        // The obsolete and current error message names both map to the same enum member.
        case cMessageGroupName :
        case cErrorMessageGroupName:
          wGroup = StringLookupGroup.ErrorMessages;
          break;
        case cHintGroupName:
          wGroup = StringLookupGroup.Hints;
          break;
        case cLabelGroupName :
          wGroup = StringLookupGroup.Labels;
          break;
        case cMiscGroupName:
          wGroup = StringLookupGroup.Misc;
          break;
        case cPopupViewGroupName:
          wGroup = StringLookupGroup.PopupViews;
          break;
        case cValidationMiscGroupName:
          wGroup = StringLookupGroup.ValidationMisc;
          break;
        case cTextCounterGroupName:
          wGroup = StringLookupGroup.TextCounter;
          break;
        default:
          return pDefault;
      }
      // Hands off to the enum overload, which does the configuration, the handler call and the
      // Misc fallback.
      return StringIDLookup(pLookupID, pDefault, wGroup);
    }


    /// <summary>
    /// Each member maps to one resource manager in ResourceManagerLookupHandler and to one group
    /// name constant in LookupStringHandlerArgs.StringGroup.
    /// </summary>
    public enum StringLookupGroup { ErrorMessages, Labels, ValidationMisc, DateTime, ConfirmMessages, PopupViews, Hints, ContextMenus, TextCounter, Misc };

    /// <summary>
    /// This is the single handler used by every lookup. It stays null until Configure or a setter
    /// installs a built-in handler, and code may assign its own. While it is null, StringIDLookup
    /// returns the default.
    /// </summary>
    public static LookupStringHandler OnLookupString = null;

    public static string StringIDLookup(string pLookupID, string pDefault, StringLookupGroup pGroup) {
      // An empty lookup ID skips configuration entirely and returns pDefault.
      if (pLookupID.Length > 0) {
        if (System.Web.HttpContext.Current == null) {
          // Web.HttpContext is not available through the IDE environment.
          // Force the configuration to be read for the Design mode to work.
          object wConfig = Globals.Config;
        }
        // fConfigured becomes true even when Configure returned early, for example without an
        // HttpContext and with DesignModeOn not "true". Configuration is then not retried until
        // ReConfigure.
        if (!fConfigured) {
          Configure();
          fConfigured = true;
        }
        // If neither configuration path installed a handler, this is false and the default is
        // returned.
        if (OnLookupString != null) {
          LookupStringHandlerArgs wArgs= new LookupStringHandlerArgs(pLookupID, pDefault, pGroup);
          OnLookupString(wArgs);
          // Found is true when the handler assigned Result, because the Result setter sets it,
          // unless the handler reset it afterward.
          if (wArgs.Found) {
            return wArgs.Result;
	        }
          else if (UseVAMNames) {
            // when UseVAMNames is true, it stops looking at "DESMisc" and instead moves its
            // strings into "VAMMisc", "VAMMessages" (via ErrorMessageGroupName) and "VAMLabels" (LabelGroupName) files.
            // Error Messages are moved, because they represent a complete change from default DES Messages.
            // Label were moved because they move with the error message.
            // We need to "borrow" those DES MISC strings to fill in the gaps in the VAM translations.
            switch(pGroup) {
              // Only these three groups get a second lookup in Misc. For example, a Hints lookup
              // of "X" that fails is retried as Misc "X", and that result is returned if found.
              // Every other group falls through to the default.
              case StringLookupGroup.ValidationMisc:
              case StringLookupGroup.ConfirmMessages:
              case StringLookupGroup.Hints:
                LookupStringHandlerArgs wArgsMisc= new LookupStringHandlerArgs(pLookupID, pDefault, StringLookupGroup.Misc);
                OnLookupString(wArgsMisc);
                if (wArgsMisc.Found) {
                  return wArgsMisc.Result;
                }
                break;
            }
	        }
        }
      }
      // Reached when the ID is empty, no handler is installed, or neither lookup found the string.
      return pDefault;
    }

    /// <summary>
    /// This represents a switch that tells the library to prepare itself to serve
    /// VAM strings from the VAM Resource Files and database.
    /// VAM names are "VAMMisc", "VAMMessages" and "VAMLabels".
    /// </summary>
    public static bool UseVAMNames {
      // App settings are read once, on the first get. The key's presence alone turns the switch
      // on, whatever its value, so configuration can only enable it. After that first read, or
      // after any set, only the field decides.
      get {
        if (fUseVAMNamesFromWebConfig) {
          if (ConfigurationManager.AppSettings["DES_VAMNamesInStringLookup"] != null) {
            fUseVAMNames = true;
          }
          fUseVAMNamesFromWebConfig = false;
        }

        return fUseVAMNames;
      }
      set {
        // once this has been set, stop looking at web.config
        fUseVAMNamesFromWebConfig = false;

        fUseVAMNames = value;
      }
    }
    /// <summary>
    /// Backing value, used only after the web.config check has run or been cancelled by the setter.
    /// </summary>
    protected static bool fUseVAMNames = false;
    private static bool fUseVAMNamesFromWebConfig= true; // so we can set UseVAMNames from web.config or code

    /// <summary>
    /// Sets up the default lookup handler, first from the database settings, then from
    /// the resource files.
    /// Without an HttpContext, this only happens when the DesignModeOn setting is "true".
    /// </summary>
    public static void Configure() {
      // Outside a request, configuration goes on only when the StringLookup DesignModeOn setting
      // equals "true", compared without case. A missing setting stops here.
      if (System.Web.HttpContext.Current == null) {
        // I'm not in a context. Is the config setting asking us to override this
        string wTest = Globals.Config.StringLookup["DesignModeOn"];
        Boolean wDesignModeOn = (wTest != null && String.Compare(wTest, "true", true) == 0);
        if (!wDesignModeOn) return;
      }

      // is the default lookup handler for resources? Or database?
      if (OnLookupString == null) {
        // The database is tried first. It installs its handler only if a nonempty Sql or OleDb
        // connection string is found.
        ConfigureForDatabase();
      }
      // Resource files are used only when neither the database path nor the caller installed a
      // handler.
      if (OnLookupString == null) {
        ConfigureForResources();
      }
    }

    /// <summary>
    /// Each manager is loaded only while it is still null, so managers assigned in code are kept.
    /// Each non-null result installs the resource handler through its setter. UseVAMNames changes
    /// only the default names for error messages, labels and misc.
    /// </summary>
    public static void ConfigureForResources() {
      // resources
      if (ErrorMessagesResourceManager == null) {
        // Once one GetResourceManager call fails, the later calls in this method also return null,
        // leaving those groups without a manager.
        ErrorMessagesResourceManager = GetResourceManager("ErrorMessagesResXFile", UseVAMNames ? "VAMMessages" : "DESErrorMessages");
      }
      if (LabelsResourceManager == null) {
        LabelsResourceManager = GetResourceManager("LabelResXFile", UseVAMNames ? "VAMLabels" : "DESLabels");
      }
      if (ValidationMiscResourceManager == null) {
        ValidationMiscResourceManager = GetResourceManager("ValMiscResXFile", "DESValidationMisc");
      }
      if (DateTimeResourceManager == null) {
        DateTimeResourceManager = GetResourceManager("DateTimeResXFile", "DESDateTime");
      }
      if (HintResourceManager == null) {
        HintResourceManager = GetResourceManager("HintResXFile", "DESHints");
      }
      if (ConfirmMessagesResourceManager == null) {
        ConfirmMessagesResourceManager = GetResourceManager("ConfirmResXFile", "DESConfirmMessages");
      }
      if (PopupViewResourceManager == null) {
        PopupViewResourceManager = GetResourceManager("PopupViewResXFile", "DESPopupViews");
      }
      if (ContextMenuResourceManager == null) {
        ContextMenuResourceManager = GetResourceManager("ContextMenuResXFile", "DESContextMenu");
      }
      if (TextCounterResourceManager == null) {
        TextCounterResourceManager = GetResourceManager("TextCounterResXFile", "DESTextCounter");
      }
      if (MiscResourceManager == null) {
        MiscResourceManager = GetResourceManager("MiscResXFile", UseVAMNames ? "VAMMisc" : "DESMisc");
      }
    }

    /// <summary>
    /// A named connection string from the connection strings section takes priority. An empty or
    /// SqlClient provider, compared without case, makes it a Sql string; any other provider makes
    /// it an OleDb string.
    /// </summary>
    public static void ConfigureForDatabase() {
      // database connection
      // a special configuration where I can share the connection string defined by Web.Config
      string wConnectionStringName = Globals.Config.StringLookup["ConnectionStringName"];
      if (wConnectionStringName != null && wConnectionStringName.Trim().Length > 0) {
        ConnectionStringSettings wSetting = WebConfigurationManager.ConnectionStrings[wConnectionStringName];
        if (wSetting != null && wSetting.ConnectionString.Length > 0) {
          // An empty ProviderName is treated as SqlClient.
          if (wSetting.ProviderName.Length == 0 || String.Compare(wSetting.ProviderName, "System.Data.SqlClient", true) == 0) {
            // I have to assume its a SqlConnection
            SqlConnectionString = wSetting.ConnectionString;
          } else {
            // it must have a provider= in it or I must create one
            if (wSetting.ConnectionString.ToLower().Contains("provider=")) {
              OleDbConnectionString = wSetting.ConnectionString;
            } else {
              // For example, ProviderName "P" with connection string "Data Source=a" gives
              // "provider=P;Data Source=a".
              OleDbConnectionString = "provider=" + wSetting.ProviderName + ";" + wSetting.ConnectionString;
            }
          }
        }
      }
      // The direct StringLookup keys are read only when the named connection string supplied
      // nothing. A missing key leaves the property empty, because its setter ignores null.
      if (SqlConnectionString.Length == 0) {
        SqlConnectionString = Globals.Config.StringLookup["SqlConnectionString"];
        if (SqlConnectionString == null) {
          SqlConnectionString = "";
        }
      }
      // Both strings can end up set. DatabaseLookupHandler then uses only the Sql one.
      if (OleDbConnectionString.Length == 0) {
        OleDbConnectionString = Globals.Config.StringLookup["OleDbConnectionString"];
        if (OleDbConnectionString == null) {
          OleDbConnectionString = "";
        }
      }
    }

    /// <summary>
    /// Clears the handler, connection strings, resource managers and assembly so the next
    /// StringIDLookup runs Configure again. Null and empty assignments here do not reinstall a
    /// handler, because the setters only install on non-null managers or nonempty strings.
    /// fConnectionStringFailed and the UseVAMNames fields are left as they are.
    /// </summary>
    public static void ReConfigure() {
      fConfigured = false;
      ResourceAssembly = null;
      ResAssemblyName = "";
      ErrorMessagesResourceManager = null;
      LabelsResourceManager = null;
      ValidationMiscResourceManager = null;
      DateTimeResourceManager = null;
      HintResourceManager = null;
      ConfirmMessagesResourceManager = null;
      PopupViewResourceManager = null;
      ContextMenuResourceManager = null;
      TextCounterResourceManager = null;
      MiscResourceManager = null;
      fResourceSetupFailed = false;
      SqlConnectionString = "";
      OleDbConnectionString = "";
      // Cleared after the setters above, so no handler survives.
      OnLookupString = null;
    }

    /// <summary>
    /// Only assigns when no handler exists, so a database or custom handler already in place is
    /// kept.
    /// </summary>
    protected static void UseResourceManager() {
      if (OnLookupString == null) {
        OnLookupString = new LookupStringHandler(ResourceManagerLookupHandler);
      }
    }
    /// <summary>
    /// Same first-wins rule as UseResourceManager.
    /// </summary>
    protected static void UseDatabase() {
      if (OnLookupString == null) {
        OnLookupString = new LookupStringHandler(DatabaseLookupHandler);
      }
    }
    #endregion

    #region Properties
    /// <summary>
    /// When this is null, GetResourceManager loads the assembly by name and stores it here, so
    /// later managers share it.
    /// </summary>
    public static System.Reflection.Assembly ResourceAssembly {
      get { return fResourceAssembly; }
      set { fResourceAssembly = value; }
    }
    
    public static string ResAssemblyName {
      get { return fResAssemblyName; }
      set { fResAssemblyName = value; }
    }
    
    /// <summary>
    /// Assigning any non-null manager, here or in the setters below, installs
    /// ResourceManagerLookupHandler if no handler is set. Assigning null only clears this group.
    /// </summary>
    public static ResourceManager ErrorMessagesResourceManager {
      get { return fErrorMessagesResourceManager; }
      set {
        fErrorMessagesResourceManager = value;
        if (value != null) UseResourceManager();
      }
    }
    /// <summary>
    /// Replaced by ErrorMessagesResourceManager.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [Obsolete("Replaced by ErrorMessagesResourceManager. This still works.")]
    public static ResourceManager MessagesResourceManager {
      // Reads and writes the same backing field as ErrorMessagesResourceManager.
      get { return ErrorMessagesResourceManager; }
      set { ErrorMessagesResourceManager = value; }
    }
    
    
    public static ResourceManager LabelsResourceManager {
      get { return fLabelsResourceManager; }
      set {
        fLabelsResourceManager = value;
        if (value != null) UseResourceManager();
      }
    }

    public static ResourceManager ValidationMiscResourceManager {
      get { return fValidationMiscResourceManager; }
      set {
        fValidationMiscResourceManager = value;
        if (value != null) UseResourceManager();
      }
    }

    public static ResourceManager ContextMenuResourceManager {
      get { return fContextMenuResourceManager; }
      set {
        fContextMenuResourceManager = value;
        if (value != null) UseResourceManager();
      }
    }

    public static ResourceManager TextCounterResourceManager {
      get { return fTextCounterResourceManager; }
      set {
        fTextCounterResourceManager = value;
        if (value != null) UseResourceManager();
      }
    }

    public static ResourceManager DateTimeResourceManager {
      get { return fDateTimeResourceManager; }
      set {
        fDateTimeResourceManager = value;
        if (value != null) UseResourceManager();
      }
    }

    public static ResourceManager HintResourceManager {
      get { return fHintResourceManager; }
      set {
        fHintResourceManager = value;
        if (value != null) UseResourceManager();
      }
    }

    public static ResourceManager ConfirmMessagesResourceManager {
      get { return fConfirmMessagesResourceManager; }
      set {
        fConfirmMessagesResourceManager = value;
        if (value != null) UseResourceManager();
      }
    }

    public static ResourceManager PopupViewResourceManager {
      get { return fPopupViewResourceManager; }
      set {
        fPopupViewResourceManager = value;
        if (value != null) UseResourceManager();
      }
    }

    public static ResourceManager MiscResourceManager {
      get { return fMiscResourceManager; }
      set {
        fMiscResourceManager = value;
        if (value != null) UseResourceManager();
      }
    }

    #endregion

    //***********************************************************
    #region built in handlers
    public static void ResourceManagerLookupHandler(LookupStringHandlerArgs pArgs) {
      // Picks the manager for the requested group. A null manager leaves Found unchanged, which
      // lets StringIDLookup fall back or return the default.
      ResourceManager wResourceManager= null;
      switch(pArgs.Group) {
        case StringLookupGroup.ErrorMessages:
          wResourceManager= fErrorMessagesResourceManager;
          break;
        case StringLookupGroup.Labels:
          wResourceManager= fLabelsResourceManager;
          break;
        case StringLookupGroup.ValidationMisc :
          wResourceManager= fValidationMiscResourceManager;
          break;
        case StringLookupGroup.DateTime :
          wResourceManager= fDateTimeResourceManager;
          break;
        case StringLookupGroup.Hints:
          wResourceManager= fHintResourceManager;
          break;
        case StringLookupGroup.ConfirmMessages :
          wResourceManager= fConfirmMessagesResourceManager;
          break;
        case StringLookupGroup.PopupViews :
          wResourceManager= fPopupViewResourceManager;
          break;
        case StringLookupGroup.ContextMenus :
          wResourceManager= fContextMenuResourceManager;
          break;
        case StringLookupGroup.TextCounter :
          wResourceManager= fTextCounterResourceManager;
          break;
        case StringLookupGroup.Misc:
          wResourceManager= fMiscResourceManager;
          break;
      }
      if (wResourceManager != null) {
        try {
          // uses the current page culture.
          pArgs.Result= wResourceManager.GetString(pArgs.LookupID, Globals.Page.CultureInfo);
          // GetString returns null for a missing key, but the Result setter has already set Found
          // to true. This line resets Found so a missing key counts as not found.
          pArgs.Found = (pArgs.Result != null);
        } catch(Exception) {
          // Any exception from the resource lookup, such as missing resources for the culture, is
          // treated as not found.
          pArgs.Found= false;
        }
      }
    }
    /// <summary>
    /// Builds a ResourceManager for one group. The file name comes from the StringLookup setting
    /// pConfigName, or pDefaultName when that setting is absent. For example, ResAssemblyName
    /// "MyRes" with no LabelResXFile setting and VAM off gives the base name "MyRes.DESLabels".
    /// </summary>
    protected static ResourceManager GetResourceManager(string pConfigName, string pDefaultName) {
      // After one failure, every call returns null until ReConfigure clears the flag.
      if (fResourceSetupFailed) return null;

      try {
        if (ResourceAssembly == null) {
          // first, ask for the precompiled resources assembly name
          if (fResAssemblyName.Length == 0) {
            fResAssemblyName = Globals.Config.StringLookup["ResAssemblyName"];
          }
          // Fall back to the default
          if (fResAssemblyName == null || fResAssemblyName.Length == 0) {
            // With no configured name, the ASP.NET global resources assembly name is used.
            fResAssemblyName = "app_GlobalResources";
          }
          // Assembly.Load throws when the assembly cannot be found, which reaches the catch and
          // sets the failure flag.
          Assembly wAssembly = Assembly.Load(new AssemblyName(fResAssemblyName));
          ResourceAssembly = wAssembly;
          if (wAssembly == null) {
            fResourceSetupFailed = true;
            return null;
          }
        }
        // determine which resource file
        string wResourceFileName = Globals.Config.StringLookup[pConfigName];
        if (wResourceFileName == null || wResourceFileName.Length == 0) {
          // We didn't find a config entry, so use the default resource file name
          wResourceFileName = (pDefaultName);
        }

        // ... and return it
        // We only include the namespace if its not the app_GlobalResources
        if (String.Compare(fResAssemblyName, "app_GlobalResources", true) == 0) {
          // For app_GlobalResources, compared without case, the base name starts with "resources."
          // instead of the assembly name.
          return new ResourceManager("resources." + wResourceFileName, ResourceAssembly);
        }
        else {
          return new ResourceManager(fResAssemblyName + "." + wResourceFileName, ResourceAssembly);
        }
      }
      catch(Exception) {
        // Any failure, including a load or name error, disables resource setup for later calls.
        fResourceSetupFailed= true;
        return null;
      }
    }

    #region SqlConnectionString, OleDbConnectionString
    /// <summary>
    /// Values are trimmed and null is ignored. A nonempty value installs DatabaseLookupHandler if
    /// no handler exists, so ConfigureForDatabase works just by assigning here.
    /// </summary>
    public static string SqlConnectionString {
      get { return fSqlConnectionString; }
      set {
        if (value != null) {
          value= value.Trim();
          fSqlConnectionString = value;
          if (value.Length > 0) UseDatabase();
        }
      }
    }
    public static string OleDbConnectionString {
      get { return fOleDbConnectionString; }
      set {
        if (value != null) {
          value= value.Trim();
          fOleDbConnectionString = value;
          if (value.Length > 0) UseDatabase();
        }
      }
    }
    #endregion

    /// <summary>
    /// Looks up one string through a stored procedure and caches hits in the ASP.NET cache for one
    /// hour of sliding expiration. Cache.Add does not replace an existing entry.
    /// </summary>
    public static void DatabaseLookupHandler(LookupStringHandlerArgs pArgs) {
      // stop trying after a connection has failed
      if (fConnectionStringFailed) return;
     
      // use VAMMessages when in VAM Mode
      if (UseVAMNames && pArgs.Group == StringLookupGroup.ErrorMessages) {
        // Overrides the StringGroup derived from Group, so VAM error messages are sent as
        // "MESSAGE" rather than "ERRORMSG".
        pArgs.StringGroup= cMessageGroupName;
      }

      // The parts are joined without separators. For example, "LABEL", "en-US" and "Title" give
      // "LABELen-USTitle", and this key is also used when storing a hit.
      string wCacheKey= pArgs.StringGroup + pArgs.CultureName + pArgs.LookupID;

      // The cache is only used when an HttpContext exists. Without one, every lookup goes to the
      // database.
      if (System.Web.HttpContext.Current != null) {
        // only user cache bcause I can limit its time.
        string wCheck = (string)System.Web.HttpContext.Current.Cache[wCacheKey];
        if (wCheck != null) {
          pArgs.Found = true;
          pArgs.Result = wCheck;
          return;
        }
      }

      // VAM Stored procedures
      string wStoredProcName = UseVAMNames ? "VAMLookupString" : "DESLookupString";

      // A Sql connection string takes precedence. The OleDb string is used only when the Sql one
      // is empty.
      if (SqlConnectionString.Length > 0) {
        try {
          SqlConnection wCon = new SqlConnection(SqlConnectionString);
          SqlCommand wCmd = new SqlCommand (wStoredProcName, wCon);
          wCmd.Parameters.AddWithValue ("@CultureName", pArgs.CultureName);
          wCmd.Parameters.AddWithValue ("@StrGroup", pArgs.StringGroup);
          wCmd.Parameters.AddWithValue ("@LookupID", pArgs.LookupID);
          SqlParameter wPLocalizedText= wCmd.Parameters.Add("@LocalizedText", SqlDbType.VarChar, 4000);
          wPLocalizedText.Direction = ParameterDirection.Output;
          // The procedure signals a hit by returning 1. Any other value leaves Found false, and
          // the @LocalizedText output is ignored.
          SqlParameter wPReturn= wCmd.Parameters.Add("RETURN", SqlDbType.BigInt);
          wPReturn.Direction = ParameterDirection.ReturnValue;
          int wReturnValue= -1;

          wCmd.CommandType = CommandType.StoredProcedure;
          try {
            wCon.Open ();
            wCmd.ExecuteNonQuery ();
            wReturnValue= Convert.ToInt32(wPReturn.Value);
            if (wReturnValue == 1) {
	            pArgs.Result= wPLocalizedText.Value.ToString();
	            pArgs.Found= true;
	          }
          } finally {
            // Closes the connection whether or not the call succeeded, before any exception is
            // handled below.
            wCon.Close ();
          }
        } catch (SqlException wException) {
          // when the page is processing, report the exception.
          // Otherwise, just indicate that something is wrong and don't try again.
          if (System.Web.HttpContext.Current != null) {
            // During a request, database errors reach the caller. Only SqlException is caught
            // here, so other exception types always propagate.
            throw wException;
          }
          else {
            // Outside a request, the first failure stops all later database lookups. ReConfigure
            // does not clear this flag.
            fConnectionStringFailed= true;
          }
        }  // only time I need to catch an exception
      }
      else if (OleDbConnectionString.Length > 0) {
        try {
          OleDbConnection wCon= new OleDbConnection(OleDbConnectionString);
          OleDbCommand wCmd= new OleDbCommand (wStoredProcName, wCon);
          // OleDb binds stored procedure parameters by position rather than name, so the return
          // value is added first and the inputs follow in the procedure's order.
          OleDbParameter wPReturn= wCmd.Parameters.Add("RETURN_VALUE", OleDbType.Integer, 4);
          wPReturn.Direction = ParameterDirection.ReturnValue;

          wCmd.Parameters.AddWithValue ("@CultureName", pArgs.CultureName);
          wCmd.Parameters.AddWithValue ("@StrGroup", pArgs.StringGroup);
          wCmd.Parameters.AddWithValue ("@LookupID", pArgs.LookupID);
          OleDbParameter wPLocalizedText= wCmd.Parameters.Add("@LocalizedText", OleDbType.VarChar, 4000);
          wPLocalizedText.Direction = ParameterDirection.Output;

          wCmd.CommandType = CommandType.StoredProcedure;
          int wReturnValue= -1;
          try {
            wCon.Open ();
            wCmd.ExecuteNonQuery ();
            wReturnValue= Convert.ToInt32(wPReturn.Value);
            if (wReturnValue == 1) {
	            pArgs.Result= wPLocalizedText.Value.ToString();
	            pArgs.Found= true;
	          }
          } finally {
            wCon.Close ();
          }
        } catch (OleDbException wException) {
          // when the page is processing, report the exception.
          // Otherwise, just indicate that something is wrong and don't try again.
          if (System.Web.HttpContext.Current != null) {
            // Same rule as the Sql branch: rethrow during a request, otherwise disable further
            // database lookups.
            throw wException;
          }
          else {
            fConnectionStringFailed= true;
          }
        }  // only time I need to catch an exception
      }
      // cache if in context and if it worked.
      if (System.Web.HttpContext.Current != null && pArgs.Found) {
        // add to App Cache
        System.Web.HttpContext.Current.Cache.Add(
          wCacheKey
          , pArgs.Result,
                  null,
                  System.Web.Caching.Cache.NoAbsoluteExpiration,
                  new System.TimeSpan(0,1,0,0),  // active for one hour
                  System.Web.Caching.CacheItemPriority.Low,
                  null);
      }
    }
    #endregion

    //***********************************************************
    #region protected fields
    protected static bool fConfigured= false;

    protected static System.Reflection.Assembly fResourceAssembly= null;
    protected static string fResAssemblyName= String.Empty;
    /// <summary>
    /// Set by GetResourceManager on any failure and cleared only by ReConfigure.
    /// </summary>
    protected static bool fResourceSetupFailed= false;

    protected static ResourceManager fErrorMessagesResourceManager= null;
    protected static ResourceManager fLabelsResourceManager= null;
    protected static ResourceManager fValidationMiscResourceManager= null;
    protected static ResourceManager fContextMenuResourceManager= null;
    protected static ResourceManager fTextCounterResourceManager= null;
    protected static ResourceManager fDateTimeResourceManager= null;
    protected static ResourceManager fHintResourceManager = null;
    protected static ResourceManager fConfirmMessagesResourceManager= null;
    protected static ResourceManager fPopupViewResourceManager= null;
    protected static ResourceManager fMiscResourceManager= null;

    protected static string fSqlConnectionString= "";
    protected static string fOleDbConnectionString= "";
    /// <summary>
    /// Set only when a database call fails outside a request. Once set, DatabaseLookupHandler
    /// returns at once and nothing in this class resets it.
    /// </summary>
    protected static bool fConnectionStringFailed= false;
    
    #endregion

  } // end class

} // end namespace
