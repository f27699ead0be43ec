using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace GarlaNia.DES {
  /// <summary>
  /// Calculates the file that has the style sheets, using the style sheet manager
  /// to determine which files to combine into one response.
  /// 
  /// The file is cached.
  /// </summary>
  public class CombinedStyleSheetFilesManager : CombinedFilesManager {

    /// <summary>
    /// Set the value of this key in <appSettings> to affect the debug state.
    /// </summary>
    public const string cDebugKey = "DES_DebugStyleSheets";

    /// <summary>
    /// By default comments are stripped and whitespace is kept.
    /// </summary>
    protected StyleSheetCompression fCompression = StyleSheetCompression.Comments;
    static private CachedCombinedFiles fFiles = new CachedCombinedFiles();
    static private bool fDebug = false;
    static private bool fDebugReadFromAppSettings = false;
    protected static Regex fRemoveComments = new Regex(@"/\*[\s\S]*?\*/",
         RegexOptions.Multiline | RegexOptions.IgnoreCase);
    static private string fGetScriptsUrl = null;

    public CombinedStyleSheetFilesManager() {
    }

    public CombinedStyleSheetFilesManager(StyleSheetCompression pCompression) {
      fCompression = pCompression;
    }

    /// <summary>
    /// Returns the array of files. It has already been internally locked.
    /// </summary>
    /// <returns></returns>
    protected override CachedCombinedFiles GetCachedCombinedFiles() {
      return fFiles;
    }

    /// <summary>
    /// The debug state shared by all instances. When true, full compression keeps the new lines.
    /// </summary>
    public static Boolean Debug {
      get { return fDebug; }
      set { fDebug = value; 
            // Setting the property marks appSettings as already read, so an explicit value wins
            // over the DES_DebugStyleSheets key.
            fDebugReadFromAppSettings = true; }
    }

    /// <summary>
    /// Returns true if Debug is set, via AppSettings or the property.
    /// </summary>
    /// <returns></returns>
    protected override Boolean GetDebug() {
      SetupDebug();
      return fDebug;
    }

    /// <summary>
    /// Checks the debug setting from appSettings
    /// </summary>
    protected void SetupDebug() {
      // The key's presence turns debug on whatever its value. It is checked only once.
      if (!fDebugReadFromAppSettings) {
        if (ADMESettings.AppSettings[cDebugKey] != null)
          fDebug = true;
        fDebugReadFromAppSettings = true;
      }
    }

    /// <summary>
    /// Returns the CSS comment: /* {0} */
    /// </summary>
    /// <returns></returns>
    protected override String GetDebugTemplate() {
      return "/* {0} */";
    }

    /// <summary>
    /// Finds the file by its ID, gets its path, last modified time and loads the
    /// contents, using GarlaNia.DES.StyleSheetManager.GetUrlForPage
    /// </summary>
    /// <param name="pID"></param>
    /// <returns></returns>
    protected override CachedCombinedFile GetContents(int pID) {
      StyleSheetFiles lFile = (StyleSheetFiles)pID;
      string lFilePath = StyleSheetManager.Current.GetUrlForPage(lFile);
      // An empty URL means the page has no such style sheet, and the caller gets null.
      if (lFilePath.Length == 0)
        return null;
      // A file: URL becomes a local path and http or https is rejected. Anything else, such as ~/
      // or a relative path, is mapped through the current request.
      if (lFilePath.StartsWith(Uri.UriSchemeFile)) {
        Uri lUri = new Uri(lFilePath);
        lFilePath = lUri.LocalPath;
      } else if (lFilePath.StartsWith(Uri.UriSchemeHttp) || 
                 lFilePath.StartsWith(Uri.UriSchemeHttps)) {
        throw new DESException("The web.config file specifies a virtual URL to the Appearance folder using the DES_AppearanceVirtualPath key. The URL starts with http or https. This is not compatible with DES's ability to merge style sheet files. You have two options: change the URLs of style sheet files to use a relative URL (usually starting with ~) or output style sheets individually by adding this key to the <appSettings> section of web.config: <add key=\"DES_StyleSheetCompression\" value=\"None\" />. Both of these solutions are in the \"Using Style Sheets\" section of the General Features Guide.");
      } else
        lFilePath = HttpContext.Current.Request.MapPath(lFilePath);
    
      if (System.IO.File.Exists(lFilePath)) {
        // Whole seconds since DateTime.MinValue. For example, 30,000,000 ticks becomes 3.
        long lFileDateTime = Convert.ToInt64(System.IO.File.GetLastWriteTime(lFilePath).Ticks / 10000000);
        string lContents = System.IO.File.ReadAllText(lFilePath);
        // CompressStyleSheetFile reads Debug, which reflects the appSettings key only after
        // SetupDebug has run.
        SetupDebug();
        lContents = CompressStyleSheetFile(lContents, fCompression);
        return new CachedCombinedFile(pID, lFile.ToString(), lContents, lFileDateTime);
      }
      // A missing file still yields CSS, a comment naming the path. Its date of 0 leaves the
      // version unchanged.
      return new CachedCombinedFile(pID, lFile.ToString(), 
             "/* Cannot load the style sheet file " + lFilePath + "*/" + System.Environment.NewLine, 0);
    }

    /// <summary>
    /// Replaces ~/ with the site root to allow the merged control and framework's root folder
    /// style sheet files to load its URLs relative to this URL.
    /// 
    /// Then, compresses out the bytes it can and returns a new string.
    /// </summary>
    /// <param name="pTextToCompress"></param>
    /// <param name="pCompression"></param>
    /// <returns></returns>
    public static string CompressStyleSheetFile(string pTextToCompress, StyleSheetCompression pCompression) {
      // URL replacement runs before the None check, so even uncompressed sheets get site-rooted
      // URLs. Every "~/" in the text is replaced, including any inside comments.
      pTextToCompress = pTextToCompress.Replace("~/", Globals.ConvertUrlWithSiteRoot("~/"));
      pTextToCompress = pTextToCompress.Replace("{APPEARANCE}", Globals.ConvertUrlWithSiteRoot("{APPEARANCE}"));

      if (pCompression == StyleSheetCompression.None)
        return pTextToCompress;

      //remove comments:
      // NOTE: replacing with blank, versus a space in case a space would break something.
      pTextToCompress = fRemoveComments.Replace(pTextToCompress, "");

      if (pCompression == StyleSheetCompression.Full) {
        // remove tabs, spaces, new lines, etc
        pTextToCompress = pTextToCompress.Replace('\t', ' ');
        // Tabs were turned into spaces first, so they collapse too. A run such as "a   b" becomes
        // "a b", and a single space is kept.
        System.Text.RegularExpressions.Regex lRegex = new System.Text.RegularExpressions.Regex(@"([ ]{2,})", RegexOptions.Multiline);
        pTextToCompress = lRegex.Replace(pTextToCompress, " ");

        // Only Environment.NewLine sequences are removed. Where that is "\r\n", a lone "\n" stays.
        if (!Debug) {
          pTextToCompress = pTextToCompress.Replace(System.Environment.NewLine, "");
        }
      }
      return pTextToCompress;
    }


    /// <summary>
    /// Returns /* The files= parameter was tampered with. No files were returned. */
    /// </summary>
    /// <returns></returns>
    protected override string GetOutputErrorMessage() {
      return "/* The files= parameter was tampered with. No files were returned. */";
    }

    /// <summary>
    /// Appends nothing. Some source file headers contain styles that must be part of this file,
    /// so they cannot be appended at the end as is done for JavaScript.
    /// </summary>
    /// <param name="pOutput"></param>
    protected override void GetOutputHeader(StringBuilder pOutput) {
      // Do Nothing
    }

    /// <summary>
    /// Returns the total date time value from all the files loaded.
    /// </summary>
    /// <returns></returns>
    protected override string GetVersion() {
      // The version is only the sum of file dates. It is "0" when no sheet was read from disk.
      return GetTotalFileDateTimes().ToString();
    }

    /// <summary>
    /// Returns styles
    /// </summary>
    /// <returns></returns>
    protected override string GetTypeParameter() {
      return "styles";
    }

    /// <summary>
    /// Returns the URL of the get files handler followed by '?{0}'.
    /// </summary>
    /// <returns></returns>
    protected override string GetTagTemplate() {
      if (fGetScriptsUrl == null) {
        fGetScriptsUrl = Globals.GetFilesWebFormUrl;
      }
      // Unlike scripts, this returns only the URL, not a whole tag.
      return fGetScriptsUrl + "?{0}";
    }
    /// <summary>
    /// Returns text/css
    /// </summary>
    /// <returns></returns>
    protected override string GetContentType() {
      return "text/css";
    }

    /// <summary>
    /// Returns text with a CSS comment for 'attempted to load the style sheets and encountered this error: ' + the error
    /// </summary>
    /// <param name="pE"></param>
    /// <returns></returns>
    public override object GetOutputForError(Exception pE) {
      // The message is HTML-encoded, so "<" appears as "&lt;" inside the comment.
      return "/* STYLE SHEET LOADING ERROR. DES attempted to load the style sheets and encountered this error: " +
          HttpUtility.HtmlEncode(pE.Message) + " */";
    }

    /// <summary>
    /// Returns text/css
    /// </summary>
    /// <returns></returns>
    public override string GetContentTypeForError() {
      return "text/css";
    }
  }
}
