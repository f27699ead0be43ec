using System;
using System.Web.UI;
using System.Text;
using System.Configuration;

namespace GarlaNia.DES {
  /// <summary>
  /// Handles the details of tracking what script file dependencies are required for the controls added to a page.
  /// </summary>
  /// <remarks>
  /// DES uses dependency injection to reference a ScriptFileManager object without tightly integrating the classes.
  /// An example is, to use DES with the AJAX API, you would assign an instance of ScriptFileManagerForAJAX to 
  /// DESPage.ScriptFileManager (before generating controls.)
  /// </remarks>
  public class ScriptFileManager {
    /// <summary>
    /// List of all the Script Files.  These names correspond to both the actual file names and the 
    /// title for the SingleScriptFile JavaScript functions.  Do not change the numbers!
    /// </summary>
    /// <remarks>
    /// If you add a new file, you need to also add its name to the file name tables in SingleScriptFile.
    /// </remarks>
    public enum ScriptFiles {
      /// <summary>
      /// The numbers double as indexes into fIncludedFiles, and each name plus ".js" is the file
      /// name written to the page.
      /// </summary>
      Common = 0, Actions = 1, AJAX = 2, AutoPopup = 3, AutoPostBack = 4, Blink = 5, 
      Calendar = 6, CalendarCmds = 7, CalKeyboard = 8, CalculationController = 9, CallBack = 10, Callouts = 11, 
      ChangeMonitor = 12, CombinedErrorMessages = 13, Conditions1 = 14, DateTextBox = 15, 
      DataTypeTextBoxes = 16, DateTimeCommon=17, DayCellFmt=18, DynamicData=19, Effects=20,
      FewYearPicker = 21, FieldStateController = 22, Filter = 23, GroupedOnChange = 24, Hint = 25, 
      MainObj = 26, Menu = 27, MonthYearPicker = 28, MoreTypeConverters = 29, MouseOverPU = 30, MSCalendar = 31,
      MultiSegmentDataEntry = 32, MYPKeyboard = 33, PDPCompatible = 34, PDPtoDES = 35, Popup = 36, 
      PopupViews = 37, Sizing = 38, SpecialDates = 39, Spin = 40, Submit1 = 41, Submit2 = 42, TextBoxes = 43, TextCounter = 44,
      TimePicker = 45, TimeTextBox = 46, ToolTips = 47, Validation1 = 48, Validation2 = 49, Validation3 = 50,
      /// <summary>
      /// The list must stay numbered 0 to n without gaps. Otherwise Convert.ToInt16 of a value
      /// could fall outside fIncludedFiles, which is sized from the count of values.
      /// </summary>
      ValidationSummary1 = 51, ValidationSummary2 = 52, ValueWhenBlank = 53, VAMCompatible = 54};

    // This controls the base folder Url.  When null, it is initialized
    // by InitBaseFolderUrl().
    protected static string fBaseFolderUrl = null;

    // This controls the actual URL, which may be slightly different than base folder Url.
    // This is also copmuted when the base folder is set and applies Globals.ApplyAppPath
    // to it.
    protected static string fScriptFolderUrl = "";

    /// <summary>
    /// Contains the base folder URL where script files are stored and read from.
    /// Set this prior to adding any controls to a web page.
    /// </summary>
    /// <value>The string Url equivelent to the folder where to read the scripts from.  Must
    /// end in "/".</value>
    /// <remarks>
    /// Set this one time per application.
    /// If you do not set it,it uses "~/DES/Scripts/".  You can
    /// change it to anything without breaking your application.  Example: "~/ScriptFiles/DES/".  Keep in mind
    /// that as your sites get updated by new DES releases, which contain new files, that you'll have
    /// to copy the files into the different folders.  Unless you are caching the scripts. In that case, not
    /// a big deal because the browser will request them when needed.
    /// 
    /// There is a third way to set it and that is with the appSetting DES_ScriptVirtualPath in the
    /// web.config file.  Looks like this:  &lt;add key="DES_ScriptVirtualPath" value="/ scripts"/>.
    /// </remarks>
    public static string BaseFolderUrl {
      // The default is filled in lazily on first read. CreateScriptFolderUrl() must run with it so
      // that fScriptFolderUrl stays in step.
      get {
        if (fBaseFolderUrl == null) {
          fBaseFolderUrl = InitBaseFolderUrl();
          CreateScriptFolderUrl();
          }
        return fBaseFolderUrl;
        }
      set {
        // A null value throws NullReferenceException here rather than ArgumentException.
        if (value.Length == 0)
          throw new ArgumentException("Must provide a valid Url.");
        fBaseFolderUrl = value;
        CreateScriptFolderUrl();
        }
      }

    /// <summary>
    /// Supplies the initial base folder Url.  It comes from the appSetting DES_ScriptVirtualPath
    /// in the web.config file.  When that setting is missing, it is "~/DES/Scripts/".
    /// </summary>
    public static string InitBaseFolderUrl() {
      // Only a missing key falls back to the default; an empty value is used as is.
      string tPath = ConfigurationManager.AppSettings["DES_ScriptVirtualPath"];
      if (tPath == null)
        return "~/DES/Scripts/";
      return tPath;
      }

    /// <summary>
    /// Computes fScriptFolderUrl from fBaseFolderUrl, ensuring it ends in "/" and
    /// applying the application path.
    /// </summary>
    protected static void CreateScriptFolderUrl() {
      // For example, "~/DES/Scripts" becomes "~/DES/Scripts/" before the application path is
      // applied.
      fScriptFolderUrl = fBaseFolderUrl;
      if (!fScriptFolderUrl.EndsWith("/"))
        fScriptFolderUrl += "/";
      fScriptFolderUrl = Globals.ApplyAppPath(fScriptFolderUrl);
      }

    /// <summary>
    /// Controls if the VAM/MS AJAX compatible script file should be referenced
    /// when on a page with these controls.
    /// </summary>
    /// <value>Set to True to use VAMCompatibleScripts.js. Default is False.  To force it to True 
    /// the script source will not be checking web.config.</value>
    /// <remarks>When False (default), the global value is determined by wehter the AppSettings parameter
    /// exists named "DES_VAMCompatibleScriptFile" in the web.config file.  If it exists, it will use this script file in the scripts produced.  You
    /// do not need to do anything to use the file.  If you set the UseVAMCompatibleScriptFile property, you
    /// control its value rather than depending on the presence of "DES_VAMCompatibleScriptFile" in the web.config file.
    /// You must set this property before any controls are rendered.
    /// 
    /// Example of web.config entry that needs going inside the &lt;appSettings&gt; element:    
    /// &lt;add key="DES_VAMCompatibleScriptFile" value="true"/&gt;
    /// So setting the UseVAMCompatibleScriptFile property is the same as setting the appSettings.
    /// </remarks>
    public static bool UseVAMCompatibleScriptFile {
      get {
        // web.config is read only once. The key's presence turns the flag on, and its value is
        // ignored.
        if (fUseVAMCompatibleScriptFileInWebConfig) {
          if (ConfigurationManager.AppSettings["DES_VAMCompatibleScriptFile"] != null)
            fUseVAMCompatibleScriptFile = true;
          fUseVAMCompatibleScriptFileInWebConfig = false;
          }
        return fUseVAMCompatibleScriptFile;
        }
      set {
        // Setting the property stops web.config from ever being consulted afterwards.
        fUseVAMCompatibleScriptFile = value;
        fUseVAMCompatibleScriptFileInWebConfig = false;
        }
      }
    // This is set to false when you modify the UseVAMCompatibleScriptFile property,
    // to be sure that changes in the web.config doesn't effect it ever.  When true, it will
    // check web.config when the UseVAMCompatibleScriptFile property is read.
    private static bool fUseVAMCompatibleScriptFileInWebConfig = true;
    // When True, use our VAMCompatibleScripts library.
    // Toggled by the web.config file, where if it exists, turns on.
    // But the UseVAMCompatibleScriptFile property can toggle it after that.
    // The web.config is read once, and it can be changed afterwards.
    protected static bool fUseVAMCompatibleScriptFile = false;

    // When True, use our PDPCompatibleScripts library.
    // Toggled by the web.config file or the UsePDPCompatibleScriptFile property.
    protected static bool fUsePDPCompatibleScriptFile = false;
    // This is set to false when you modify the UsePDPCompatibleScriptFile property.
    // When true, it will check web.config when the UsePDPCompatibleScriptFile property is read.
    private static bool fUsePDPCompatibleScriptFileInWebConfig = true;

    /// <summary>
    /// Controls if the PDP compatible script file should be referenced
    /// when on a page with these controls.
    /// </summary>
    /// <value>Set to True to use PDPCompatibleScripts.js. Default is False.  To force it to true
    /// the script source will not be checking web.config.</value>
    /// <remarks>
    /// When False (default), the global value is determined by wehter the AppSettings parameter
    /// exists named "DES_PDPCompatibleScriptFile" in the web.config file.  If it exists, it will use this script file in the scripts produced.  You
    /// do not need to do anything to use the file.  If you set the UsePDPCompatibleScriptFile property, you
    /// control its value rather than depending on the presence of "DES_PDPCompatibleScriptFile" in the web.config file.
    /// You must set this property before any controls are rendered.
    /// 
    /// Example of web.config entry that needs going inside the &lt;appSettings&gt; element:    
    /// &lt;add key="DES_PDPCompatibleScriptFile" value="true"/&gt;
    /// So setting the UsePDPCompatibleScriptFile property is the same as setting the appSettings.
    /// </remarks>
    public static bool UsePDPCompatibleScriptFile {
      get {
        // Same read-once pattern as UseVAMCompatibleScriptFile, but for the PDP key.
        if (fUsePDPCompatibleScriptFileInWebConfig) {
          if (ConfigurationManager.AppSettings["DES_PDPCompatibleScriptFile"] != null)
            fUsePDPCompatibleScriptFile = true;
          fUsePDPCompatibleScriptFileInWebConfig = false;
          }
        return fUsePDPCompatibleScriptFile;
        }
      set {
        fUsePDPCompatibleScriptFile = value;
        fUsePDPCompatibleScriptFileInWebConfig = false;
        }
      }
    /// <summary>
    /// Controls where scripts should be combined into one script file or read individually from their own files.
    /// Normally, this value is false and all scripts are combined into one script file.
    /// </summary>
    /// <remarks>
    /// False: (default, defined as DefaultSeparateScripts)
    /// All the corresponding JavaScript files are combined into one script that may be cached on the client,
    /// which significantly reduces the performance hit if you have scripts turned off because then you only hit 
    /// the script one time on a page.  Use the SpecialScripts class to combine your own script files into this 
    /// single script file.  It will be saved in DES_Combined.js.
    /// 
    /// True:
    /// On every page which uses the controls, each file must be located ahead.  This is a little heavier
    /// to send to the client than a combined file, but allows developers to individually cache each file,
    /// fewer things to change when editing the JavaScript by hand, and easier monitoring of each script
    /// when debugging.
    /// 
    /// This property must be set before any controls are rendered, typically in the Page_Init or you can control
    /// it in the web.config using the AppSetting named "DES_SeparateScripts" in the AppSettings section:
    /// &lt;add key="DES_SeparateScripts" value="1"/> 
    /// </remarks>
    public bool SeparateScripts {
      get {
        // The instance value is copied from the static default on first read unless a value was
        // already set. Changing the default afterwards does not affect this instance.
        if (!fSSUsedDefault)
          fSeparateScripts = DefaultSeparateScripts;
        fSSUsedDefault = true;
        return fSeparateScripts;
        }
      set {
        fSeparateScripts = value;
        fSSUsedDefault = true;
        }
      }
    /// <summary>
    /// Contains the DefaultSeparateScripts default.  Default false: that means combine scripts
    /// 
    /// You can also change this value in the AppSettings section of the web.config file to control it without
    /// any code changes (other than the code you added if it doesn't exist, of course.)  Use:
    /// &lt;add key="DES_SeparateScripts" value="1"/> 
    /// This is only tested for existance.  Its value is completely ignored.
    /// </summary>
    public static bool DefaultSeparateScripts {
      get {
        if (!fSSReadFromAppSettings) {
          // Only the key's presence counts, so value="0" also turns separate scripts on.
          if (ADMESettings.AppSettings[cSeparateScriptsKey] != null)
            fDefaultSeparateScripts = true;
          fSSReadFromAppSettings = true;
          }
        return fDefaultSeparateScripts;
        }
      set {
        fDefaultSeparateScripts = value;
        fSSReadFromAppSettings = true;
        }
      }
    /// <summary>
    /// The appSettings key in the web.config file that controls the value of the DefaultSeparateScripts static property.
    /// If your web.config file contains this key, the value of the DefaultSeparateScripts static property is ignored.
    /// </summary>
    /// <remarks>
    /// If your web.config file does not contain this key, the value of the DefaultSeparateScripts static property is referenced unless it's
    /// explicitly overridden by setting a control's SeparateScripts property.
    /// </remarks>
    public const string cSeparateScriptsKey = "DES_SeparateScripts";


    /// <summary>
    /// Controls if the combined script file will be read from disk during startup.  This is ignored if the
    /// SeparateScripts property is true.
    /// </summary>
    /// <remarks>
    /// When False (default), each file is read independently each time it is needed.  This is not efficient however
    /// it is good for debugging purposes if changes are being made to DES JavaScript files.
    /// 
    /// When True, it will be more efficient because it will import all the scripts during startup
    /// and assume they don't change.
    /// 
    /// Setting this to True when SeperateScripts is False provides very efficient scripts at the cost of if any
    /// of the script changed on disk, the web application must restart in order to use them.  (The scripts are cached
    /// in memory.)  It also means its very deployment-dependent (it has to be at the same path as when deployed.)
    /// 
    /// This property must be set before any controls are rendered, typically in the Page_Init or you can control
    /// it in the web.config using the AppSetting named "DES_ReadScriptsFromFile" in the AppSettings section:
    /// &lt;add key="DES_ReadScriptsFromFile" value="1"/> 
    /// 
    /// This property has no effect if the SeparateScripts property is true.
    /// </remarks>
    public bool ReadScriptsFromFile {
      get {
        // Same first-read rule as SeparateScripts: the static default is captured once per
        // instance.
        if (!fRSUsedDefault)
          fReadScriptsFromFile = DefaultReadScriptsFromFile;
        fRSUsedDefault = true;
        return fReadScriptsFromFile;
        }
      set {
        fReadScriptsFromFile = value;
        fRSUsedDefault = true;
        }
      }
    /// <summary>
    /// Contains the DefaultReadScriptsFromFile default.  Default false: that means read scripts
    /// from file in realtime.
    /// 
    /// You can also change this value in the AppSettings section of the web.config file to control it without
    /// any code changes (other than the code you added if it doesn't exist, of course.)  Use:
    /// &lt;add key="DES_ReadScriptsFromFile" value="1"/> 
    /// This is only tested for existance.  Its value is completely ignored.
    /// 
    /// Has no effect if the SeparateScripts property is true.
    /// 
    /// This property must be set before any controls are rendered, typically in the Page_Init or you can control
    /// it in the web.config using the AppSetting named "DES_ReadScriptsFromFile" in the AppSettings section:
    /// &lt;add key="DES_ReadScriptsFromFile" value="1"/> 
    /// </summary>
    public static bool DefaultReadScriptsFromFile {
      get {
        if (!fRSReadFromAppSettings) {
          // Presence-only check, as with cSeparateScriptsKey.
          if (ADMESettings.AppSettings[cReadScriptsFromFileKey] != null)
            fDefaultReadScriptsFromFile = true;
          fRSReadFromAppSettings = true;
          }
        return fDefaultReadScriptsFromFile;
        }
      set {
        fDefaultReadScriptsFromFile = value;
        fRSReadFromAppSettings = true;
        }
      }
    /// <summary>
    /// The appSettings key in the web.config file that controls the value of the DefaultReadScriptsFromFile static property.
    /// If your web.config file contains this key, the value of the DefaultReadScriptsFromFile static property is ignored.
    /// </summary>
    /// <remarks>
    /// If your web.config file does not contain this key, the value of the DefaultReadScriptsFromFile static property is referenced unless it's
    /// explicitly overridden by setting a control's ReadScriptsFromFile property.
    /// </remarks>
    public const string cReadScriptsFromFileKey = "DES_ReadScriptsFromFile";

    /// <summary>
    /// Indexed by the ScriptFiles number; true means the file still has to be written to the page.
    /// </summary>
    protected bool[] fIncludedFiles = null;
    protected Array fScriptFilesList = null;
    /// <summary>
    /// Set once a file that needs the VAM-compatible script is registered, so later registrations
    /// skip the switch.
    /// </summary>
    protected bool fMayNeedVAMCompatible = false;
    protected bool fMayNeedPDPCompatible = false;
    protected DESPage fOwner;
    // Speed improvements to get the value by caching the first time we check them
    private bool fSSUsedDefault = false;
    private bool fRSUsedDefault = false;
    // Local values, they may use the static values.
    private bool fSeparateScripts = true;
    private bool fReadScriptsFromFile = true;

    // Speed improvements to get the value by caching the first time we check them.
    // These are static because these settings are to be treated as global.
    private static bool fDefaultSeparateScripts = false;
    private static bool fSSReadFromAppSettings = false;
    private static bool fDefaultReadScriptsFromFile = false;
    private static bool fRSReadFromAppSettings = false;
    
    /// <summary>
    /// Constructor.  Not for public or custom use.  Typically called by the
    /// DESPage class's constructor.
    /// </summary>
    /// <param name="pOwner"></param>
    public ScriptFileManager(DESPage pOwner) {
      fOwner = pOwner;
      // The list is in ascending numeric order, which sets the order in which files are output.
      fScriptFilesList = Enum.GetValues(typeof(ScriptFiles));
      int tCount = fScriptFilesList.Length;
      fIncludedFiles = new bool[tCount];
      for (int index = 0; index < tCount; index++) {
        // The array starts all false already; this loop only spells that out.
        fIncludedFiles[index] = false;
        }
      }

    //constant values
    private short fCommonPos = Convert.ToInt16(ScriptFiles.Common);
    private short fConditions1Pos = Convert.ToInt16(ScriptFiles.Conditions1);
    private short fVAMCompatiblePos = Convert.ToInt16(ScriptFiles.VAMCompatible);
    private short fPDPCompatiblePos = Convert.ToInt16(ScriptFiles.PDPCompatible);

    /// <summary>
    /// Gets this page's ScriptFileManager object.
    /// </summary>
    public static ScriptFileManager Current {
      get {
        return Globals.Page.ScriptFileManager;
        }
      }
    /// <summary>
    /// Call this to establish that the script file is registered to be referenced
    /// in the client output.
    /// </summary>
    /// <param name="pScriptFile"></param>
    /// <remarks>
    /// This is where we inspect the script file and its dependents.
    /// </remarks>
    public void Register(ScriptFiles pScriptFile) {
      // ToInt16 throws OverflowException for an enum value beyond the short range rather than
      // wrapping.
      short tPos = Convert.ToInt16(pScriptFile); //must be signed because we use it to index into the arrays
      // Returning early also skips RegisterWithPage(), so a page is registered only on the first
      // new file. A file marked only as a dependency, such as Common, is still registered when
      // requested directly, because its flag is already true here.
      if (fIncludedFiles[tPos]) {
        // Already included.. don't bother going further
        return;
        }
      // Registration with the page happens before the flag is set, so an exception there leaves
      // the file unregistered and the call can be retried.
      fOwner.RegisterWithPage();
      fIncludedFiles[tPos] = true;   // Remember if we included it the first time

      // Do dependency detection here.
      if (pScriptFile != ScriptFiles.Common) {
        // Every file other than Common depends on Common.
        fIncludedFiles[fCommonPos] = true;
        }
      if (pScriptFile == ScriptFiles.Actions) {
        // Actions also needs Conditions1.
        fIncludedFiles[fConditions1Pos] = true;
        }
      // Once any listed file has triggered this, the switch is skipped for all later registrations
      // on this page.
      if (!fMayNeedVAMCompatible && UseVAMCompatibleScriptFile) {
        // We only do this once.. every time a control is registered, this just
        // gets skipped.
        switch (pScriptFile) {
          case ScriptFiles.Actions: // used to dynamically create spin controls
          case ScriptFiles.CalculationController:
          case ScriptFiles.FieldStateController:
          case ScriptFiles.Hint: // Uses _onsubmit to reset itself
          case ScriptFiles.MultiSegmentDataEntry:
          case ScriptFiles.Spin: // uses sys.addhandler
          case ScriptFiles.Submit2:  // uses _onsubmit
          case ScriptFiles.TextBoxes:
          case ScriptFiles.Validation1: // uses sys.addhandler
          case ScriptFiles.Validation2:
          case ScriptFiles.ValidationSummary1: // uses sys.addhandler
            fMayNeedVAMCompatible = true;
            fIncludedFiles[fVAMCompatiblePos] = true;
            break;
          }
        }
      if (!fMayNeedPDPCompatible && UsePDPCompatibleScriptFile) {
        // We only do this once.. every time a control is registered, this just
        // gets skipped.
        switch (pScriptFile) {
          case ScriptFiles.Calendar:
          case ScriptFiles.CalKeyboard:
          case ScriptFiles.DateTextBox:
          case ScriptFiles.DateTimeCommon:
          case ScriptFiles.DayCellFmt:
          case ScriptFiles.FewYearPicker:
          case ScriptFiles.Filter:
          case ScriptFiles.Menu:
          case ScriptFiles.MonthYearPicker:
          case ScriptFiles.MSCalendar: // uses function names in DateTextBox
          case ScriptFiles.MYPKeyboard:
          case ScriptFiles.SpecialDates:
          case ScriptFiles.TimePicker:
          case ScriptFiles.TimeTextBox:
            fMayNeedPDPCompatible = true;
            fIncludedFiles[fPDPCompatiblePos] = true;
            break;
          }
        }
      }
    /// <summary>
    /// Checks if the script will be referenced in the client's output.  You can use this to
    /// determine if you need to reference the script in your code or not.  Example:
    /// if (fScriptFileManager.IsRegistered(ScriptFiles.ChangeMonitor)) eventually use the Csv parameter.
    /// </summary>
    /// <param name="pScriptFile"></param>
    /// <returns></returns>
    public virtual bool IsRegistered(ScriptFiles pScriptFile) {
      short tPos = Convert.ToInt16(pScriptFile);
      return fIncludedFiles[tPos];
      }
    /// <summary>
    /// Adds the scripting for the ScriptFiles to the script string.
    /// </summary>
    /// <param name="pScriptFile"></param>
    /// <param name="pHTML"></param>
    public void AddToOutput(ScriptFiles pScriptFile, StringBuilder pHTML) {
      int tType = Convert.ToInt16(pScriptFile);
      // Unregistered files, and files already written once, produce no output.
      if (fIncludedFiles[tType]) {
        pHTML.Append("<script ");
        // Browsers that accept XHTML syntax get the type attribute; others get the language
        // attribute.
        if (fOwner.Browser.SupportsXHTMLSyntax) {
          pHTML.Append("type='text/javascript' src='");
          } else {
          pHTML.Append("language='javascript' src='");
          }
        if (fBaseFolderUrl == null) {
          // Reading the property forces the lazy initialisation, so fScriptFolderUrl is filled in
          // before it is used.
          string t = BaseFolderUrl;
          }
        pHTML.Append(fScriptFolderUrl);
        pHTML.Append(pScriptFile.ToString());
        pHTML.Append(".js'></script>\n");
        // Clearing the flag ensures a second call for the same file writes nothing. It also means
        // IsRegistered() then reports false for this file.
        fIncludedFiles[tType] = false; //do not add again!
        }
      }
    /// <summary>
    /// Prepares script for the client's output (the page HTML) that includes the
    /// list of scripts referenced or a script inserted into the middle.
    /// </summary>
    public void AddToPage() {
      // Nothing is written when the browser's scripting is unreliable or JavaScript is off. The
      // registered flags stay set in that case.
      if (fOwner.Browser.ReliableScripting && fOwner.JavaScriptEnabled) {
        // Since registering VAM Compatible is a rare event, we need to handle it at the time
        // of output.
        if (fMayNeedVAMCompatible && UseVAMCompatibleScriptFile)
          fIncludedFiles[Convert.ToInt16(ScriptFileManager.ScriptFiles.VAMCompatible)] = true;
        StringBuilder tScript = new StringBuilder();
        if (SeparateScripts) {
          // Separate files are written in enum order, so Common (0) always comes before the files
          // that depend on it.
          foreach (ScriptFiles tScriptFile in fScriptFilesList) {
            if (fIncludedFiles[Convert.ToInt16(tScriptFile)])
              AddToOutput(tScriptFile, tScript);
            }
          } else {
          CombinedScriptFilesManager tCombinedScripts = new CombinedScriptFilesManager(ReadScriptsFromFile);
          foreach (ScriptFiles tScriptFile in fScriptFilesList) {

            // The combined manager receives numeric positions, so those numbers must match its own
            // file tables.
            short tPos = Convert.ToInt16(tScriptFile);
            if (fIncludedFiles[tPos])
              tCombinedScripts.Request(tPos);
            }
          tScript.Append(tCombinedScripts.GetTagForPage());
          }
        // Registration is skipped when no tags were produced; the block is keyed "DES_ScriptFiles"
        // with the ordering argument -10.
        if (tScript.Length > 0)
          fOwner.ClientScripts.RegisterClientScriptBlock("DES_ScriptFiles", tScript.ToString(), false, -10);
        }
      }
    }
}
