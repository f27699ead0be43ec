using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Text;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Configuration;
namespace GarlaNia.DES {
  /// <summary>
  /// This class manages which style sheets to output to a page. It includes the logic to find
  /// if a file has already been output, return the URL
  /// of the style sheets, write the &lt;link&gt; tags to the page, and other features.
  ///
  /// This class manages the 18 style sheet files that are used by DES and the User1-User10
  /// style sheet files. You write code to determine what files to use and where they are.
  /// The style sheet files are output once per page. They are output to each Page object.
  /// </summary>
  public class StyleSheetManager
  {
    // link tag for use with string.Format.  Argument 0 = URL
    private const string cLinkTag = "<link href='{0}' type='text/css' rel='stylesheet' >";
    // The XHTML permits a <link /> element without a close tag.
    private const string cLinkTagXHTML = "<link href='{0}' type='text/css' rel='stylesheet' />";
    // link tag for use with string.Format.  Argument 0 = URL
    private const string cLinkTagWithEnd = "<link href='{0}' type='text/css' rel='stylesheet' ></link>";

    // import tag for use with string.Format. Argument 0 = URL
    private const string cImportTag = "@import url('{0}');";
    /// <summary>
    /// Defines the AppSettings key to define the default for the 
    /// Compression property.
    /// </summary>
    public const string cCompressionKey = "DES_StyleSheetCompression";


    /// <summary>
    /// Defines the AppSettings key to define the default for the 
    /// EnableVAMCssClassNames property.
    /// </summary>
    public const string cEnableVAMCssClassNames = "DES_EnableConvertToVAMClassNames";
    /// <summary>
    /// Used to identify a custom link control for possibly setting the href
    /// because there is no Href property.
    /// We use a custom class because we do NOT want the browsers to load the URL as
    /// we're just duplicating the PreRender functionality.
    /// </summary>
    internal class ModifiedHtmlLink : HtmlControl
    {
      /// <summary>
      /// This is rendered as a self-closing &lt;link /&gt; and is only used to carry href, rel and
      /// type into the head.
      /// </summary>
      public ModifiedHtmlLink()
        : base("link") { }

      protected override void
      Render(HtmlTextWriter writer)
      {
        writer.WriteBeginTag(TagName);

        RenderAttributes(writer);
        writer.Write(" />");
      }

      /// <summary>
      /// Gets or sets the value of the href HTML attribute, which specifies the location
      /// of the linked resources.
      /// </summary>
      public virtual string Href
      {
        get
        {
          string s = Attributes["href"];
          if (s == null)
            return string.Empty;
          else
            return s;
        }
        set { Attributes["href"] = value; }
      }
    }

    /// <summary>
    /// Define a Style sheet file URL and other associated information.
    /// </summary>
    protected class StyleSheetDefinition
    {
      public StyleSheetDefinition(
        StyleSheetFiles pStyleSheetFile,
        string pUrl,
        string pAppSettingsKey)
      {
        fStyleSheetFile = pStyleSheetFile;
        fUrl = pUrl;
        fAppSettingsKey = pAppSettingsKey;
      }
      protected StyleSheetFiles fStyleSheetFile;
      /// <summary>
      /// Define the StyleSheetFile enumeration value
      /// </summary>
      public StyleSheetFiles StyleSheetFile
      {
        get { return fStyleSheetFile; }
        set { fStyleSheetFile = value; }
      }

      protected string fUrl = "";
      private bool fReadUrlFromAppSettings = true;
      /// <summary>
      /// Reads the URL for this style sheet file.
      /// 
      /// You can override this by reading from AppSettings (web.config). The setting's key
      /// is defined by the AppSettingsKey property.
      /// </summary>
      public string Url
      {
        get
        {
          if (fReadUrlFromAppSettings)
          {
            // The setting is read once, on the first get. A missing key keeps the constructor URL.
            // Once read, later configuration changes are ignored for this static definition.
            object s = ADMESettings.AppSettings[AppSettingsKey];
            if (s != null)
              fUrl = (string)s;
            fReadUrlFromAppSettings = false;
          }
          return fUrl;
        }
        set
        {
          // Setting the URL stops any later AppSettings read, so a value set in code beats
          // web.config.
          fUrl = value.Trim();
          fReadUrlFromAppSettings = false;
        }
      }
      protected string fAppSettingsKey = "";
      /// <summary>
      /// Defines the AppSettings key used to read the URL. The default is defined in the constructor.
      /// </summary>
      public string AppSettingsKey
      {
        get { return fAppSettingsKey; }
        set { fAppSettingsKey = value; }
      }
    }

    /// <summary>
    /// Define all the style sheet files that can be read and written out.
    /// 
    /// The first 18 are built in DES files. The next 10 are for your use (User1-User10).
    /// </summary>
    protected static StyleSheetDefinition[] fDefinitions = new StyleSheetDefinition[] {
      new StyleSheetDefinition(StyleSheetFiles.Calendar,"{APPEARANCE}/Date And Time/Calendar.css","DES_StyleSheetCalendar"),
			new StyleSheetDefinition(StyleSheetFiles.DateAndTime,"{APPEARANCE}/Date And Time/DateAndTimeTextBoxes.css","DES_StyleSheetDateAndTimeTextBoxes"),
			new StyleSheetDefinition(StyleSheetFiles.InteractivePages,"{APPEARANCE}/Interactive Pages/InteractivePages.css","DES_StyleSheetInteractivePages"),
			new StyleSheetDefinition(StyleSheetFiles.Menu,"{APPEARANCE}/Interactive Pages/Menu.css","DES_StyleSheetMenu"),
			new StyleSheetDefinition(StyleSheetFiles.MonthYearPicker,"{APPEARANCE}/Date And Time/MonthYearPicker.css","DES_StyleSheetMonthYearPicker"),
			new StyleSheetDefinition(StyleSheetFiles.MultiSelectionCalendar,"{APPEARANCE}/Date And Time/MultiSelectionCalendar.css","DES_StyleSheetMultiSelectionCalendar"),
			new StyleSheetDefinition(StyleSheetFiles.PopupErrorFormatter,"{APPEARANCE}/Validation/PopupErrorFormatter.css","DES_StyleSheetPopupErrorFormatter"),
			new StyleSheetDefinition(StyleSheetFiles.PopupHints,"{APPEARANCE}/Interactive Pages/PopupHints.css","DES_StyleSheetPopupHints"),
			new StyleSheetDefinition(StyleSheetFiles.SpecialDates,"{APPEARANCE}/Date And Time/SpecialDates.css","DES_StyleSheetSpecialDates"),
			new StyleSheetDefinition(StyleSheetFiles.TextBoxes,"{APPEARANCE}/TextBoxes/TextBoxes.css","DES_StyleSheetTextBoxes"),
			new StyleSheetDefinition(StyleSheetFiles.TextCounter,"{APPEARANCE}/Interactive Pages/TextCounter.css","DES_StyleSheetTextCounter"),
			new StyleSheetDefinition(StyleSheetFiles.TimePicker,"{APPEARANCE}/Date And Time/TimePicker.css","DES_StyleSheetTimePicker"),
			new StyleSheetDefinition(StyleSheetFiles.Validation,"{APPEARANCE}/Validation/Validation.css","DES_StyleSheetValidation"),
			new StyleSheetDefinition(StyleSheetFiles.VAMCompatible,"","DES_StyleSheetVAMCompatible"),
      
      new StyleSheetDefinition(StyleSheetFiles.DESDynamicDataControls, "~/DynamicData/Content/DESDynamicDataControls.css", "DES_StyleSheetDESDynamicDataControls"),
      new StyleSheetDefinition(StyleSheetFiles.PatternTemplateNamedStyles, "~/DynamicData/Content/PatternTemplateNamedStyles.css","DES_StyleSheetPatternTemplateNamedStyles"),
      new StyleSheetDefinition(StyleSheetFiles.FieldTemplates, "~/DynamicData/Content/FieldTemplates.css", "DES_StyleSheetFieldTemplates"),
      new StyleSheetDefinition(StyleSheetFiles.FixSiteforDD1, "~/DynamicData/Content/FixSiteforDD1.css", "DES_StyleSheetFixSiteforDD1"),
      
			new StyleSheetDefinition(StyleSheetFiles.User1,"","DES_StyleSheetUser1"),
			new StyleSheetDefinition(StyleSheetFiles.User2,"","DES_StyleSheetUser2"),
			new StyleSheetDefinition(StyleSheetFiles.User3,"","DES_StyleSheetUser3"),
			new StyleSheetDefinition(StyleSheetFiles.User4,"","DES_StyleSheetUser4"),
			new StyleSheetDefinition(StyleSheetFiles.User5,"","DES_StyleSheetUser5"),
			new StyleSheetDefinition(StyleSheetFiles.User6,"","DES_StyleSheetUser6"),
			new StyleSheetDefinition(StyleSheetFiles.User7,"","DES_StyleSheetUser7"),
			new StyleSheetDefinition(StyleSheetFiles.User8,"","DES_StyleSheetUser8"),
			new StyleSheetDefinition(StyleSheetFiles.User9,"","DES_StyleSheetUser9"),
			new StyleSheetDefinition(StyleSheetFiles.User10,"","DES_StyleSheetUser10")
		};
    private DESPage fDESPage;
    /// <summary>
    /// If a file has been remapped for this page, these are the URLs of the remapped file.
    /// </summary>
    protected string[] fIncludedFiles;
    private bool fFinalized;
    protected bool fEnabled = true;

    public StyleSheetManager(DESPage pDESPage)
    {
      fDESPage = pDESPage;
      // Every slot starts as "" rather than null, so the Length checks elsewhere never see null.
      // The array size follows the enum count, not fDefinitions.
      int lnCount = Enum.GetValues(typeof(StyleSheetFiles)).Length;
      fIncludedFiles = new string[lnCount];
      for (int i = 0; i < lnCount; i++)
        fIncludedFiles[i] = "";
    }
    /// <summary>
    /// Returns the current StyleSheetManager object. That is the one tied to Page.
    /// </summary>
    public static StyleSheetManager Current
    {
      get { return Globals.Page.StyleSheetManager; }
    }
    /// <summary>
    /// If false, you disable DES from outputting any style sheet information.
    /// Defaults to true.
    /// </summary>
    
    public virtual bool Enabled { get { return fEnabled; } set { fEnabled = value; } }
    /// <summary>
    /// Use this to remap which file DES loads from a single page. The URL 
    /// can start with the {APPEARANCE} token (to load from 
    /// the related support directories)
    /// and Convert to Site Root Syntax.
    /// 
    /// If StyleSheetManager.SiteRoot has been called, all URLs will be modified by it.
    /// 
    /// If this is called when this file has already been included on the page, that file 
    /// will be output as well as this one.
    /// 
    /// This method must be called before the &lt;head&gt; section of the HTML has been 
    /// written or it will have no effect.
    /// 
    /// </summary>
    public void OverrideDefaultUrl(StyleSheetFiles pStyleSheetFile, string pUrl)
    {
      // The enum value is used directly as an array index. This relies on StyleSheetFiles values
      // running from zero in the same order as fDefinitions. Reordering either one makes a file
      // map to the wrong URL.
      short lI = Convert.ToInt16(pStyleSheetFile);
      if (pUrl.Length > 0)
      {
        fIncludedFiles[lI] = Globals.ConvertUrlWithSiteRoot( pUrl);
        // The combined path in GetLinkTags and AutoOutputLinkTags passes only the index to
        // CombinedStyleSheetFilesManager, never the URL stored here. Switching to SeparateFiles is
        // what makes the overridden URL the one that gets written. An empty pUrl clears the entry
        // but leaves Compression as it is.
        Compression = StyleSheetCompression.SeparateFiles;
      }
      else
        fIncludedFiles[lI] = "";
    }

    
    
    /// <summary>
    /// Include a file on this page. If the file is written elsewhere, it will be 
    /// written again here.
    /// 
    /// The URL is determined through this rule.
    /// Use the URL defined in StyleSheetFileManager.SetDefaultUrl.  If nothing is
    /// defined, use AppSettings key to find the base directory. The URL can start with the 
    /// {APPEARANCE} token (to load from 
    /// the related support directories).
    /// 
    /// If StyleSheetManager.SiteRoot has been called, all URLs will be modified by it.
    /// 
    /// This method must be called before the &lt;head&gt; section of the HTML has been 
    /// written or it will have no effect.
    /// </summary>
    /// <param name="pStyleSheetFile"></param>
    public void Include( StyleSheetFiles pStyleSheetFile)
    {
      short lI = Convert.ToInt16(pStyleSheetFile);
      // An entry that is already set wins, so a URL from OverrideDefaultUrl is not replaced by the
      // default. The definition URL is only used when the slot is empty.
      if (!string.IsNullOrEmpty(fIncludedFiles[lI]))
        return; // already flagged this.

      // A definition with an empty URL leaves the slot empty, so IsIncluded stays false. This
      // applies to the User files and VAMCompatible until a URL is configured.
      string lsUrl= fDefinitions[lI].Url;
      if (lsUrl.Length > 0 )
        fIncludedFiles[lI] = Globals.ConvertUrlWithSiteRoot( lsUrl);
      else
        fIncludedFiles[lI] = "";
    }

    /// <summary>
    /// Remove this file on this page. All future controls on the page will not write that file.
    /// You may truly want to place the information into the head tag of the page.
    /// </summary>
    public void Remove(StyleSheetFiles pStyleSheetFile)
    {
      short lI = Convert.ToInt16(pStyleSheetFile);
      fIncludedFiles[lI] = "";
    }
    /// <summary>
    /// Returns true if the specified file will be included when the link tags are 
    /// output. This is based on having been Included and not removed.
    /// 
    /// If UseVAMCompatibleStyleSheets, the StyleSheetFiles.Validation and StyleSheetFiles.TextBoxes
    /// need to be converted to StyleSheetFiles.VAMCompatible
    /// </summary>
    public bool IsIncluded(StyleSheetFiles pStyleSheetFile)
    {
      short lI = Convert.ToInt16(pStyleSheetFile);
      return fIncludedFiles[lI].Length > 0;
    }
    /// <summary>
    /// Define the default URL for a specific style sheet file.
    /// 
    /// If nothing is defined, GetURL uses AppSettings key to find the base directory. 
    /// The URL can start with the {APPEARANCE} token (to load from 
    /// the related support directories)
    /// 
    /// This is set as static, so you call it once for all pages. You use 
    /// AppSettings to varify them on a page by page basis.
    /// 
    /// If StyleSheetManager.SiteRoot has been called, all URLs will be modified by it.
    /// </summary>
    public static void SetDefaultUrl(StyleSheetFiles pStyleSheetFile, string pUrl)
    {
      short lI = Convert.ToInt16(pStyleSheetFile);
      fDefinitions[lI].Url = pUrl;
      // Giving VAMCompatible a non-empty default URL turns UseVAMCompatibleStyleSheets on, and an
      // empty one turns it off. Both changes are static and affect all pages.
      if (pStyleSheetFile == StyleSheetFiles.VAMCompatible)
        UseVAMCompatibleStyleSheets = pUrl.Length > 0;

    }


    /// <summary>
    /// Remove the default URL for a specific control.
    /// </summary>
    public static void RemoveDefaultUrl(StyleSheetFiles pStyleSheetFile)
    {
      SetDefaultUrl(pStyleSheetFile, "");
    }
    protected static bool fUseVAMCompatibleStyleSheets = false;
      private static bool fReadVAMCompatibleAppSettings = true;
    public static bool UseVAMCompatibleStyleSheets
    {
      get
      {
        if (fReadVAMCompatibleAppSettings)
        {
          // Only the presence of the key matters; even an empty value turns the option on. This is
          // read once per AppDomain.
          fUseVAMCompatibleStyleSheets = ADMESettings.AppSettings["DES_StyleSheetVAMCompatible"] != null;
          fReadVAMCompatibleAppSettings = false;
        }
        return fUseVAMCompatibleStyleSheets;
      }
      set
      {
        fUseVAMCompatibleStyleSheets = value;
        fReadVAMCompatibleAppSettings = false;
      }
    }
    /// <summary>
    /// Returns the URL that was Included by a control or you called Remap, which reflects
    /// what the default will be if UseVAMCompatibleStyleSheets is true. 
    /// 
    /// Use this method within GetLinkTags on custom StyleSheetManager
    /// classes since FinalizeIncluded hasn't been called when writing out
    /// the link tags.
    /// </summary>
    public virtual string GetUrlForPage(StyleSheetFiles pStyleSheetFile)
    {
      short lI = Convert.ToInt16(pStyleSheetFile);
      return fIncludedFiles[lI];
    }

    /// <summary>
    /// Reads the URL for this file and control. It pays attention to Included files, the
    /// StyleSheetFileManager.SiteRoot property and {PDEAPPEARANCE}.
    /// </summary>
    public virtual string GetUrl(StyleSheetFiles pStyleSheetFile)
    {
      short lI = Convert.ToInt16(pStyleSheetFile);
      // An empty slot falls back to the default definition URL. That URL is returned as stored,
      // without the site-root conversion that Include applies.
      string lsResult = fIncludedFiles[lI];
      if (lsResult.Length == 0)
        return fDefinitions[lI].Url;
      else
        return lsResult;
    }
    /// <summary>
    /// Lets you force all future includes of StyleSheetFiles.Validation and StyleSheetFiles.TextBoxes
    /// to be replaced by StyleSheetFiles.VAMCompatible. This must be defined before all controls are loaded.
    ///
    /// Also, when a page uses StyleSheetFiles.Validation, it gets converted to StyleSheetFiles.VAMCompatible.
    /// This way a page doesn't attempt to load two validation classes in the CSS.
    /// </summary>
    protected virtual void FinalizeIncluded()
    {
      if (!fFinalized)
      {
        // This runs at most once per manager. Validation and TextBoxes are both removed as soon as
        // either one is included. VAMCompatible is then included through Include, so it only
        // appears if its definition has a non-empty URL.
        if (UseVAMCompatibleStyleSheets  || IsIncluded(StyleSheetFiles.VAMCompatible))
        {
          if (IsIncluded(StyleSheetFiles.Validation) || IsIncluded(StyleSheetFiles.TextBoxes))
          {
            Remove(StyleSheetFiles.Validation);
            Remove(StyleSheetFiles.TextBoxes);
            Include(StyleSheetFiles.VAMCompatible);
          }
        }
        fFinalized = true;
      }
    }


    private bool fLinkTagsAdded;

    /// <summary>
    /// Gets the link tags for a page.  This causes the tags to 
    /// stop being added from now on.
    /// 
    /// Call this from the &lt;head&gt; tag on the pages using DES loaded controls:
    /// &lt;head&gt;
    /// &lt;% =StyleSheetManager.Current.GetLinkTags() %&gt;
    /// &lt;/head&gt;
    /// </summary>
    /// <remarks>
    /// This allows you to call this once per request, even in a master page and page
    /// scenario.
    /// </remarks>
    public static string GetLinkTags()
    {
      StyleSheetManager lssm = StyleSheetManager.Current;
      // The flag makes only the first call per request return tags. For example, a master page and
      // a content page both calling this get the tags once. It also makes a later
      // AutoOutputLinkTags return without adding anything.
      if (!lssm.fLinkTagsAdded) // else already added.
      {
        string lsCode = lssm.GetLinkTags(false);
        lssm.fLinkTagsAdded = true;
        return lsCode;
      }
      else
        return "";
    }
    /// <summary>
    /// The version with the page argument is marked as Obsolete in .NET 2.0.
    /// We need to mark the replacement as Editor browsable to keep pages writing using
    /// either call.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static string GetLinkTags(Page pPage) {
      return GetLinkTags();
    }

    private bool fTraceInfoWritten = false;
    public string GetLinkTags(bool pForce) {
      // These early returns happen before fLinkTagsAdded is set, so a later call in the same
      // request can still output the tags.
      if (fDESPage.AJAXManager.InCallback && !fDESPage.AJAXManager.DebugMode)
        return "";
      if (!fDESPage.Browser.SupportsStyleSheets)
        return ""; // some browsers don't use style sheets, so ignore them.

      // The static GetLinkTags passes false, so that path neither checks Enabled nor sets the flag
      // here; the static wrapper sets the flag itself.
      if (pForce)
      {
        if (fLinkTagsAdded) return ""; // Already added, so return.
        fLinkTagsAdded = true;

        // This option allows you to scan the Included array, process it, but not output it.
        if (!Enabled) return "";
      }
      

      FinalizeIncluded();
      // If user has removed all the Included, there is a chance that CombinedStyleSheetFilesManager will output an empty link,
      // so loop and detect this and avoid that.
      // also lets us wrap them if Compression.
      System.Text.StringBuilder lsCode = new System.Text.StringBuilder();
      bool lbUsed;
      if ( Compression== StyleSheetCompression.SeparateFiles  )
      {
        foreach(string ls in fIncludedFiles)
        {
          if (ls != null && ls.Length > 0)
          {
	          lsCode.AppendFormat(cLinkTag, ls);
	          lsCode.Append(Environment.NewLine);
          }
        }
      }
      else {
        lbUsed = false;
        CombinedStyleSheetFilesManager lcsffm = new CombinedStyleSheetFilesManager( Compression);
        // The loop bounds assume Calendar is the first enum value and User10 the last. Any value
        // added outside that range is skipped here but still written by the SeparateFiles loop.
        for (StyleSheetFiles i = StyleSheetFiles.Calendar; i <= StyleSheetFiles.User10; i ++)
        {
          short lnI = Convert.ToInt16(i);
          if (fIncludedFiles[lnI].Length > 0)
          {
            lcsffm.Request(lnI);
            lbUsed = true;
          }
        }
        if (lbUsed)
        {
	       // The combined URL can carry a query string joined by '&'. In XHTML that must be
	       // written as &amp;. For example, "a?x=1&y=2" becomes "a?x=1&amp;y=2".
	       if ( fDESPage.Browser.SupportsXHTMLSyntax)
            lsCode.AppendFormat(cLinkTagXHTML, 
              // In the case of Wrapped Style Sheets, it returns an URL with an
              // embedded query string that requires & which must be converted
              // to &amp; in valid XHTML
              lcsffm.GetTagForPage().Replace("&", "&amp;")
            );
          else
          lsCode.AppendFormat(cLinkTag, 
              lcsffm.GetTagForPage()
            );
	        lsCode.Append(Environment.NewLine);

        }

      }

      return lsCode.ToString();
    }
    /// <summary>
    /// For internal use because it must be public, this directly writes out the link tags
    /// at the end of the page.
    /// </summary>
    public void AutoOutputLinkTags()
    {
      if (fLinkTagsAdded) return;

      // The flag is set before any output so that reentrant or later calls stop early. It is
      // cleared again on failure so that another control can retry, for example after the head tag
      // gains runat=server.
      fLinkTagsAdded = true;
      // This option allows you to scan the Included array, process it, but not output it.
      // EnableAutoStyleSheets is the traditional method.
      if (!Enabled || !fDESPage.EnableAutoStyleSheets || (fDESPage.AJAXManager.InCallback && !fDESPage.AJAXManager.DebugMode))
        return;

      Page lPage = fDESPage.OwnerPage;
      if (lPage == null)
				throw new DESException("DES does not know what the current Page object is. Please call GarlaNia.DES.Globals.UsingAltHttpHandler(Page) as the first line of your Page_Load method.");


      FinalizeIncluded();
      // If user has removed all the Included, there is a chance that CombinedStyleSheetFilesManager will output an empty link,
      // so loop and detect this and avoid that.
      // also lets us wrap them if Compression.

      if (Compression == StyleSheetCompression.SeparateFiles)
      {
        foreach (string ls in fIncludedFiles)
        {
          if (ls != null && ls.Length > 0)
            if (!OutputStyleSheetLink(lPage, ls))
            {
              // If it fails, probably due to having a Header tag that is not set to runat=server
              // we want to be sure that other controls still call it. So undo some flags.
              fLinkTagsAdded = false;
              return;
            }
        }
      }
      else
      {
       CombinedStyleSheetFilesManager lcsffm = new CombinedStyleSheetFilesManager(Compression);
        for (StyleSheetFiles i = StyleSheetFiles.Calendar; i <= StyleSheetFiles.User10; i++)
        {
          short lnI = Convert.ToInt16(i);
          if (fIncludedFiles[lnI].Length > 0)
          {
            lcsffm.Request(lnI);
          }
        }
         // This runs even when no file was requested. If GetTagForPage then returns an empty
         // string, OutputStyleSheetLink returns false and the flag is cleared.
         if (!OutputStyleSheetLink(lPage, lcsffm.GetTagForPage()))
          {
            // If it fails, probably due to having a Header tag that is not set to runat=server
            // we want to be sure that other controls still call it. So undo some flags.
            fLinkTagsAdded = false;
            return;
          }

      }
    }
    /// <summary>
    /// Attempts to add a link tag for the specified style sheet file.  
    /// if the head tag uses <% %>, the head tag is not found, so 
    /// we put it at the end of the form tag.
    /// </summary>
    /// <param name="pPage"></param>
    /// <param name="pUrl"></param>
    /// <returns>true if successful</returns>
    protected bool OutputStyleSheetLink(Page pPage, string pUrl)
    {
      bool lbProcessed = false;
      string lsMessage = "";

      // The URL check comes first, but an empty URL with a missing Header still falls into the
      // runat=server message branch below.
      if (pUrl.Length > 0 && pPage.Header != null && pPage.Header != null)
      {
        // Must use an HtmlControl, only they will be permitted in the head tag.
        ModifiedHtmlLink l = new ModifiedHtmlLink();
        // URLs starting with DESGetFiles are passed through unresolved. Every other URL, such as
        // "~/x.css", is resolved relative to the page.
        if (!pUrl.StartsWith("DESGetFiles"))
          // The Wrapped Style Sheet queries start this way and they are already absolute,
          // so don't resolve them.
	        pUrl = pPage.ResolveClientUrl(pUrl);
        l.Href = pUrl;
        l.Attributes.Add("rel", "stylesheet");
        l.Attributes.Add("type", "text/css");

        try
        {
          // When the head contains <% %> blocks, ASP.NET refuses changes to its Controls
          // collection and throws HttpException. The catch below handles that case by registering
          // the link as a script block inside the form instead.
          pPage.Header.Controls.Add(l);
          lsMessage = "Data Entry Suite added style sheet files to the head tag ";
          lbProcessed = true;
          pPage.Header.Controls.Add(new LiteralControl(Environment.NewLine));
        }
				catch (HttpException)
				{
					// The key includes the URL, so registering the same URL twice emits only one
					// link. The close tag is used because this markup lands in the body rather
					// than the head.
					pPage.ClientScript.RegisterClientScriptBlock(pPage.Header.GetType(), "DESLink" + pUrl, cLinkTagWithEnd.Replace("{0}", pUrl), false);
          lsMessage = "Data Entry Suite added the style sheet files into the form tag because the head tag contains the <% %> symbols.";
          lbProcessed = true;
        }
      }
      else if (pPage.Header == null)
      {
        lsMessage = "Data Entry Suite did not add a link to the style sheet files because the head tag does not include runat=server. Either add the runat=server attribute or add <% =GarlaNia.NordabexDatePackage.CommonFunctions.GetLinkTags(Page) %> into the <head> tag.";
      }
      else
      {
        lsMessage = "Data Entry Suite did not add a link to the style sheet file because no URL was supplied.";
      }

      // Only the first message per manager goes to the trace; the outcomes of later links are not
      // recorded.
      if (!fTraceInfoWritten)
      {
        pPage.Trace.Write( lsMessage);
        fTraceInfoWritten = true;
      }
      return lbProcessed;
    }
    /// <summary>
    /// Works with DesignMode, this creates and maintains a style sheet for correct layout of 
    /// controls at design time. This is not run at run time.
    /// </summary>
    /// <returns></returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static string GetStyleSheetForDesignMode()
    {
      // A null HttpContext is taken to mean design time. The result is cached in a static field
      // after the first build, and an empty result is not cached.
      if (HttpContext.Current == null)
      {
        // At design time, so write the link information.
        if (fDesignModeStyle.Length > 0)
          return fDesignModeStyle;
        else
        {
          // Create it.
          bool lbUsed = false;
          StringBuilder lsCode = new StringBuilder();
          lsCode.Append("<style type='text/css'>");
          foreach (StyleSheetDefinition lssd in fDefinitions)
          {
            if (lssd.Url.Length > 0)
            {
              // If UseVAMCompatibleStyleSheets is on, StyleSheetFiles.Validation and
              // StyleSheetFiles.TextBoxes cannot exist anymore, as they have converted
              // to StyleSheetFiles.VAMCompatible.
              if (
                (lssd.StyleSheetFile == StyleSheetFiles.TextBoxes ||
                lssd.StyleSheetFile == StyleSheetFiles.Validation) &&
                UseVAMCompatibleStyleSheets)
              {
                // Either ignore or let StyleSheetFiles.VAMCompatible write it.
              }
              else
              {
                string lsUrl = ADMESettings.ResolveClientUrl(Globals.ConvertUrlWithSiteRoot(lssd.Url));
                lsCode.AppendFormat(cImportTag, lsUrl);
                lsCode.Append(Environment.NewLine);
                lbUsed = true;
              }
            }
          }
          // When no definition has a URL, an empty string is returned instead of an empty style
          // block.
          if (!lbUsed) return "";
          lsCode.Append("</style>");
          fDesignModeStyle = lsCode.ToString();
          return fDesignModeStyle;
        }
      }
      else
        throw new Exception("Do not call GetStyleSheetForDesignMode from runtime code.");
    }

    private static string fDesignModeStyle = "";

    private static StyleSheetCompression fDefaultCompression = StyleSheetCompression.Comments;

    /// <summary>
    /// Reads the default value for Compression for all controls. An AppSettings element
    /// named DES_StyleSheetCompression defines this default. This is used to initialize
    /// the property. It accepts one of the following values
    /// 	<item>None</item>
    /// 	<item>SeparateFiles</item>
    /// 	<item>Comments</item>
    /// 	<item>Full</item>
    /// </summary>
    public static StyleSheetCompression DefaultCompression
    {
      get
      {
        if (!fRCReadFromAppSettings)
        {
          string lsSetting = ADMESettings.AppSettings[cCompressionKey];
          if (lsSetting != null && lsSetting.Length > 0)
          {
            // Only the first letter is tested, case-insensitively. For example, "Full" and "f"
            // both select Full. An unknown or empty value keeps Comments, and the setting is read
            // only once.
            switch (lsSetting.ToLower()[0])
            {
              case 's':
                fDefaultCompression = StyleSheetCompression.SeparateFiles;
                break;
              case 'n':
                fDefaultCompression = StyleSheetCompression.None;
                break;
              case 'c':
                fDefaultCompression = StyleSheetCompression.Comments;
                break;
              case 'f':
                fDefaultCompression = StyleSheetCompression.Full;
                break;
            }
          }
          fRCReadFromAppSettings = true;
        }
        return fDefaultCompression;
      }
      set
      {
        fDefaultCompression = value;
        fRCReadFromAppSettings = true;
      }
    }
    private static bool fRCReadFromAppSettings = false;

    private StyleSheetCompression fCompression = StyleSheetCompression.Comments;
    bool fRSUsedDefault = false;
    /// <summary>
    /// Defines the kind of compression being used for the style sheet files.
    /// 
    /// When we are using a Wrapped Style Sheet approach, _all_ style sheet files are sent to the 
    /// CombinedStyleSheetFilesManager class.
    /// </summary>
    public StyleSheetCompression Compression {
      get {
        // The first read copies DefaultCompression. After that, changes to DefaultCompression do
        // not affect this page, and neither does a value assigned here.
        if (!fRSUsedDefault)
          fCompression = DefaultCompression;
        fRSUsedDefault = true;
        return fCompression;
      }
      set { fCompression = value; fRSUsedDefault = true; }
    }

    /// <summary>
    /// Since some browser may care about spaces are not, since it may support old style
    /// css class names, we don't want the rest of the code to worry about it.
    /// 
    /// Later we can use this method to support convert new standardized css names to 
    /// earlier VAM names.
    ///
    /// A CSS control starting with the ! character assumes multiple CSS classes. 
    /// The CheckCssClass event or the browser will determine the best possible DES substitute.
    /// </summary>
    public string PrepCssClassForBrowser(string pCssClass, Control pControl)
    {
      if (pCssClass.Length == 0)
        return "";
      bool lbLeftSpace, lbRightSpace;
      // Leading and trailing spaces are recorded before trimming and put back at the end.
      // MergeOrOverrideCss treats an edge space as a placement marker, so " x" must stay " x".
      lbLeftSpace = pCssClass[0] == ' ';
      lbRightSpace = pCssClass[pCssClass.Length - 1] == ' ';
      pCssClass = pCssClass.Trim();
      // A leading '!' marks a name whose handling depends on the browser. It is removed before the
      // handler or the built-in logic sees the name.
      if (pCssClass.StartsWith("!"))
      {
        pCssClass = pCssClass.Remove(0, 1);
        TrueBrowser lb = fDESPage.Browser;
        
        bool lbProcessed = true;
        if (CheckCssClass != null)
        {
          string lsResult = CheckCssClass(pCssClass, pControl, lb);
          if (lsResult != null)
          {
            pCssClass = lsResult;
            // A non-null handler result replaces the name and skips the built-in browser logic. A
            // null result keeps the built-in logic.
            lbProcessed = false; 
          }
        }
        if (lbProcessed && pControl != null)
        {
          string lsCheck = pCssClass.ToLower();
          // version 3.3.10: Hack to get NS 7.0 calendar to work
          // NS 7.0 has a bug with tables where a div squeezed into cells causes row heights
          // to be ignored. So eliminate the height property on the _main_ table and then write
          // seperate files to give other browsers the height property by removing the !.

          if (lb.NetscapeMoz70x && pControl is BaseCalendar && pControl.Parent is BasePopupToggle)
          {
            // The match uses the lower-cased copy, but the suffix is appended to the original
            // casing. For example, "DES_CalWeekRowsTable" becomes "DES_CalWeekRowsTable_NS70".
            switch (lsCheck) {
              case "des_calweekrowstable":
                pCssClass += "_NS70"; break;
          }
          }
        }

      }
      else
        pCssClass = ConvertToVAMClassName(pCssClass); 

      if (lbLeftSpace)
        pCssClass = " " + pCssClass;
      if (lbRightSpace)
        pCssClass += " ";

      return pCssClass;
    }

    /// <summary>
    /// Since some browser may care about spaces are not, since it may support old style
    /// css class names, we don't want the rest of the code to worry about it.
    /// 
    /// Later we can use this method to support convert new standardized css names to 
    /// earlier VAM names.
    /// </summary>
    public static string PrepCssClassForBrowser(string pCssClass, Control pControl, DESPage pDESPage)
    {
      // With a null page, the manager of the current page from Globals is used.
      if (pDESPage == null)
        pDESPage = Globals.Page;
      return pDESPage.StyleSheetManager.PrepCssClassForBrowser(pCssClass, pControl);
    }


    /// <summary>
    /// Occurs when DES is processing a CssClass property and there is an exclamation point
    /// as the first character.
    /// 
    /// You can allow your own logic to override the logic DES uses. If pCssClass is returned with a
    /// string, this new string will be used and ignore the logic DES uses to determine browser
    /// capabilities. Return null to use that logic.
    /// </summary>
    public static event CheckCssClassHandler CheckCssClass;
    #region Supporting for VAM compatible Style Sheets
    /// <summary>
    /// When true, then DES will convert css class names that are known to 
    /// ConvertToVAMClassName into their VAM equivalents.
    /// 
    /// This permits you to use newer VAM CSS class names inside the CSS for most
    /// things like TextBoxes and Validation.
    /// 
    /// This defaults to false, it is turned on by the AppSettings key defined in cEnableVAMCssClassNames, and is turned on
    /// by setting it to true.
    /// </summary>
    public static bool EnableVAMCssClassNames
    {
      get
      {
        TestForEnableVAMCssClassNames();
        return fEnableVAMCssClassNames;
      }
      set
      {
        fEnableVAMCssClassNames = value;
        // The map is built the first time the option is turned on and is kept afterwards. Turning
        // the option off leaves it built, and ConvertToVAMClassName checks the flag before using
        // it.
        if (value && fConvertToVAMClassNames == null)
        {
          fConvertToVAMClassNames = new Hashtable();
          fConvertToVAMClassNames.Add("DESTBMultiSegContainer", "VAMMultiSegContainer");
          fConvertToVAMClassNames.Add("DESTBMultiSegTextBox", "VAMMultiSegTextBox");
          fConvertToVAMClassNames.Add("DESVALErrorText", "VAMErrorText");
          fConvertToVAMClassNames.Add("DESVALBlinkText", "VAMBlinkText");
          fConvertToVAMClassNames.Add("DESVALFieldWithError", "VAMFieldWithError");
          fConvertToVAMClassNames.Add("DESVALValSummary", "VAMValSummary");
          fConvertToVAMClassNames.Add("DESVALValSummaryErrors", "VAMValSummaryErrors");
          fConvertToVAMClassNames.Add("DESVALValSummaryFooter", "VAMValSummaryFooter");
          fConvertToVAMClassNames.Add("DESVALValSummaryHeader", "VAMValSummaryHeader");
          fConvertToVAMClassNames.Add("DESVALRequiredFieldMarker", "VAMRequiredFieldMarker");
          fConvertToVAMClassNames.Add("DESVALRequiredFieldsDescription", "VAMRequiredFieldsDescription");
          fConvertToVAMClassNames.Add("DESVALTextHiliteFields", "VAMTextHiliteFields");
          fConvertToVAMClassNames.Add("DESVALNonTextHiliteFields", "VAMNonTextHiliteFields");
          fConvertToVAMClassNames.Add("DESVALValSummaryAltRows", "VAMValSummaryAltRows");
        }
      }
    }
    protected static bool fEnableVAMCssClassNames = false;
    private static Hashtable fConvertToVAMClassNames = null;
    private static bool fTestForEnableVAMCssClassNames = false;
    /// <summary>
    /// When EnableVAMCssClassNames is converting a CSS class name attribute, use this method
    /// to convert the name. This defaults to DES style CSS names that are known to be
    /// written inside DES and an app dealing with VAM and DES.
    /// 
    /// It reads EnableVAMCssClassNames.
    /// </summary>
    public static string ConvertToVAMClassName(string pCssClass)
    {
      TestForEnableVAMCssClassNames();
      // Hashtable lookups are case-sensitive by default, so only exact names are mapped. For
      // example, "desvalerrortext" stays unchanged.
      if (pCssClass.Length > 0 && fEnableVAMCssClassNames)
      {
				object lo = fConvertToVAMClassNames[pCssClass];
        if (lo == null)
          return pCssClass;
        else
          return (string)lo;
			}
      else
        return pCssClass;
    }
    private static void TestForEnableVAMCssClassNames() 
    {
      if (!fTestForEnableVAMCssClassNames)
      {
        // Only the presence of the key is checked, once per AppDomain. A value set in code before
        // this first check is overridden to true if the key exists.
        if (ConfigurationManager.AppSettings[cEnableVAMCssClassNames] != null)
          EnableVAMCssClassNames = true;
        fTestForEnableVAMCssClassNames = true;
      }
    }
    #endregion
    #region Apply Css Plus
    /// <summary>
    /// Applies a CSS class name to a control that already has a CSS class name.
    /// </summary>
    /// <param name="pControl"></param>
    /// <param name="pPlusCssClass"></param>
    public static void ApplyCssPlus(Control pControl, string pPlusCssClass)
    {
      if (pControl is WebControl)
      {
        WebControl lwc = (WebControl)pControl;
        // This is a substring test, so any class that contains pPlusCssClass counts as already
        // applied.
        if (lwc.CssClass.IndexOf(pPlusCssClass) > -1)
          return; // Already applied.
        lwc.CssClass = MergeOrOverrideCss(lwc.CssClass, pPlusCssClass);
      }
            else if (pControl is HtmlControl )
      {
        // Gettting style sheets into non System.Web.UI.WebControls is 
        // always a bit tricky.
        HtmlControl lc = (HtmlControl)pControl;
        // HtmlControls have no CssClass property, so the class attribute is read and written
        // directly, with a missing attribute treated as "".
        string lsClass = lc.Attributes["class"];
        if (lsClass == null)
          lsClass = "";
        if (lsClass.IndexOf(pPlusCssClass) > -1)
          return; // Already applied
        lc.Attributes["class"] = MergeOrOverrideCss(lsClass, pPlusCssClass);
      }
    }
    /// <summary>
    /// Merges two CSS Classes together. Check internal comments for more details.
    /// </summary>
    public static string MergeOrOverrideCss(string pOriginalCssClass, string pPlusCssClass)
    {
      if (pPlusCssClass.Length == 0)
        return pOriginalCssClass;
      // With no original class, the '+' markers and spaces are trimmed off. For example, "+b"
      // gives "b".
      if (pOriginalCssClass.Length == 0)
        return pPlusCssClass.Trim(' ', '+');

      // The problem here is that between ASP.NET 1.1 and ASP.NET 2.0 on
      // Windows XP and Vista, there is a change in behavior when multiple CSS
      // classes are set.
      // ASP.NET 1.1 outputs class='css1 css2', while ASP.NET 2.0 outputs class='css2 css1'
      // No explantion is available. THe issue is that DES requires the order
      // to stay in the order they are written.
      //
      // Solution is to identify the css class coming from DES and move it
      // accordingly. Solve this by using '+' to identify the CSS class coming from DES.
      pPlusCssClass = pPlusCssClass.Replace("+", " ");
      // If the + is on the left, put the specified CSS class first, followed by th
      // original class. If the + is on the right, then put the original CSS class
      // first, followed by the specified CSS class. 
      //
      // If neither, just use the new class on its own and ignore the original.
      if (pPlusCssClass[0] == ' ')
        return pOriginalCssClass + pPlusCssClass;
      else if (pPlusCssClass[pPlusCssClass.Length - 1] == ' ')
        return pPlusCssClass + pOriginalCssClass;
      else
        return pPlusCssClass;
    }
    #endregion
  }

  


}
