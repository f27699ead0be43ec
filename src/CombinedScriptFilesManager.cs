using System;
using System.IO;
using System.Reflection;
using System.Security.Permissions;
using System.Text;
using System.Web;

namespace GarlaNia.DES {
  /// <summary>
  /// Calculates the file that has the javascript code, using the Script manager
  /// to determine which files to combine into one response.
  /// 
  /// The file is cached.
  /// </summary>
  
  /// The versioning of the file takes two parts - the version of the software 
  /// and the last changes to any files we merge.
  public class CombinedScriptFilesManager : CombinedFilesManager {

    /// <summary>
    /// Set the value of this key in <appSettings> to affect the debug state.
    /// </summary>
    public const string cDebugKey = "DES_DebugScripts";

    /// <summary>
    /// When false, GetContents skips the Scripts folder and always loads from the embedded
    /// resources.
    /// </summary>
    protected bool fReadScriptsFromFile;
    private string fHeader;

    /// <summary>
    /// This is static, so one cache is shared by every instance and request. It is separate from
    /// the style sheet cache.
    /// </summary>
    static private CachedCombinedFiles fFiles = new CachedCombinedFiles();

    static private bool fDebug = false;
    static private bool fDebugReadFromAppSettings = false;
    static private string fVersion = null;
    static private string fGetScriptsUrl = null;

    public CombinedScriptFilesManager() {
    }

    /// <param name="pReadScriptsFromFile">When true, script files found in the 
    /// Scripts folder of the config file path are used instead of the 
    /// embedded resources.</param>
    public CombinedScriptFilesManager(bool pReadScriptsFromFile) {
      fReadScriptsFromFile = pReadScriptsFromFile;
    }

    /// <summary>
    /// Returns the array of files. It has already been internally locked.
    /// </summary>
    /// <returns></returns>
    protected override CachedCombinedFiles GetCachedCombinedFiles() {
      return fFiles;
    }

    /// <summary>
    /// The debug state shared by all instances.
    /// </summary>
    public static Boolean Debug {
      get { return fDebug; }
      set { fDebug = value;}
    }

    /// <summary>
    /// Returns true if Debug is set, via AppSettings or the property.
    /// </summary>
    /// <returns></returns>
    protected override Boolean GetDebug() {
      // The appSettings key is checked only on the first call. Its presence turns debug on
      // whatever its value, even if the Debug property was set to false earlier.
      if (!fDebugReadFromAppSettings && ADMESettings.AppSettings[cDebugKey] != null)
        fDebug = true;
      fDebugReadFromAppSettings = true;
      return fDebug;
    }

    /// <summary>
    /// Returns '// {0}' for scripts.
    /// </summary>
    /// <returns></returns>
    protected override String GetDebugTemplate() {
      return "// {0}";
    }

    /// <summary>
    /// Differs from its parent in that it replaces & with &amp; for XHTML break some
    /// browsers if left with &.
    /// </summary>
    /// <returns></returns>
    public override string GetQueryStringParameters() {
      string result = base.GetQueryStringParameters();
      // For browsers that take XHTML syntax, the query string is written with &amp; because it
      // goes into a markup attribute.
      if (Globals.Page.Browser.SupportsXHTMLSyntax) {
        result = result.Replace("&", "&amp;");
      }
      return result;
    }

    /// <summary>
    /// Override.
    /// It finds the file by its ID, gets its last modificaiton date, and loads 
    /// it.
    /// </summary>
    /// <param name="pID"></param>
    /// <returns></returns>
    protected override CachedCombinedFile GetContents(int pID) {
      // The ID is the numeric value of a ScriptFiles member, and the member name is the file name
      // without ".js".
      ScriptFileManager.ScriptFiles lFile = (ScriptFileManager.ScriptFiles)pID; 
      string lName = lFile.ToString();
      if (fReadScriptsFromFile) { 
      // If this file is missing, loading falls through to the embedded resource.
      string lFilePath = Globals.ConfigFilePath + "Scripts" + Path.DirectorySeparatorChar +
                          lName + ".js";
      if (System.IO.File.Exists(lFilePath)) {
        // Ticks are 100 nanosecond units, so dividing by 10,000,000 gives whole seconds. For
        // example, 25,000,000 ticks becomes 2.
        long lFileDateTime = System.Convert.ToInt64(File.GetLastWriteTime(lFilePath).Ticks / 10000000);
        string lContents = System.IO.File.ReadAllText(lFilePath);
	        return new CachedCombinedFile(pID, lName, lContents, lFileDateTime);
      }
      }                            
      // Load it from the resource file, compressed
      Type lType = typeof(CombinedScriptFilesManager);
      // This overload scopes the resource name to the namespace of CombinedScriptFilesManager, so
      // the name looked up is GarlaNia.DES.Compressed.<name>.js.
      Stream lResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(lType, "Compressed." + lName + ".js");
      if (lResourceStream == null)
        throw new ArgumentException("Resource not found: Compressed." + lName + ".js");
      byte[] bytes = new byte[lResourceStream.Length];
      lResourceStream.Read(bytes, 0, bytes.Length);
      string lContents2 = Encoding.ASCII.GetString(bytes, 0, bytes.Length);
      // A date of 0 means resource copies add nothing to the total of file dates used in the
      // version.
      return new CachedCombinedFile(pID, lName, lContents2.ToString(), 0);
    }

    /// <summary>
    /// Returns // The files= parameter was tampered with. No files were returned.
    /// </summary>
    /// <returns></returns>
    protected override string GetOutputErrorMessage() {
      return "// The files= parameter was tampered with. No files were returned.";
    }

    /// <summary>
    /// Appends the copyright header.
    /// </summary>
    /// <param name="pOutput"></param>
    protected override void GetOutputHeader(StringBuilder pOutput) {
      // fVersion is static and read once. The header is built once per instance.
      if (fHeader == null) {
        SetupVersion();
        fHeader = "// Data Entry Suite Release " + fVersion + System.Environment.NewLine +
                        "// Copyright 2002 - 2008 Sample Vendor, All Rights Reserved, www.sample-vendor.example" +
                        System.Environment.NewLine;
      }
      if (fHeader.Length > 0)
        pOutput.Append(fHeader);
    }

    /// <summary>
    /// Returns the SDK version MAJOR_MINOR_BUILD_REVISION_sum(File date/times).
    /// This will make it clear which software version this belongs too and also
    /// support changes to the core files that may be localized for one web page.
    /// </summary>
    /// <returns></returns>
    protected override string GetVersion() {
      SetupVersion();
      long lTotalFileDateTimes = GetTotalFileDateTimes();
      if (lTotalFileDateTimes > 0)
        return fVersion + "_" + lTotalFileDateTimes.ToString();
      else
        return fVersion;
    }

    /// <summary>
    /// Loads the assembly version, using 4.0.0.0 if it cannot be read.
    /// </summary>
    [AspNetHostingPermission(System.Security.Permissions.SecurityAction.LinkDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    protected void SetupVersion() {
      // The assembly version is read once for the whole application. The fixed fallback is used
      // only when reading it throws.
      if (fVersion == null) {
        try {
          Assembly lAssembly = Assembly.GetExecutingAssembly();
          fVersion = lAssembly.GetName().Version.ToString();;
        } catch (Exception) {
          fVersion = "4.0.0.0";
        }
      }
    }

    /// <summary>
    /// Returns scripts
    /// </summary>
    /// <returns></returns>
    protected override string GetTypeParameter() {
      return "scripts";
    }

    /// <summary>
    /// Returns '<script language="javascript" type="text/javascript" src="{0}"></script>\n'.
    /// </summary>
    /// <returns></returns>
    protected override string GetTagTemplate() {
      // The handler URL is cached statically after the first call. {0} is filled with the query
      // string parameters.
      if (fGetScriptsUrl == null)
        fGetScriptsUrl = Globals.GetFilesWebFormUrl;
      if (Globals.Page.Browser.SupportsXHTMLSyntax) {
        return "<script type='text/javascript' src='" + fGetScriptsUrl + "?{0}'></script>\n";
      } else {
        return "<script language='javascript' type='text/javascript' src='" + fGetScriptsUrl + "?{0}'></script>\n";
      }
    }

    /// <summary>
    /// Returns text/javascript.
    /// </summary>
    /// <returns></returns>
    protected override string GetContentType() {
      return "text/javascript";
    }

    /// <summary>
    /// Returns a javascript alert that reports the error.
    /// </summary>
    /// <param name="pE"></param>
    /// <returns></returns>
    public override Object GetOutputForError(Exception pE) {
      // The message is URL-encoded before it is put in the alert, so a message "File missing"
      // shows as "File+missing".
      return "alert('DES attempted to load its client-side files and encountered this error, which may result in further page errors: " +
              Globals.PrepJavaScriptString(HttpUtility.UrlEncode(pE.Message)) + "');";
    }

    /// <summary>
    /// Returns text/javascript
    /// </summary>
    /// <returns></returns>
    public override string GetContentTypeForError() {
      return "text/javascript";
    }
  }
}
