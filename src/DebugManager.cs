using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.Reflection;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Configuration;
using System.IO;
using System.Security;
using System.Security.Permissions;

namespace GarlaNia.DES
{
  /// <summary>
  /// Report on the current configuration of DES on the page.
  /// Also, hooks to allow debugging tools and help to be developed.
  /// You have control over how these commands are invoked by setting
  /// the ParameterName property.  For example, setting ParameterName
  /// = "DES", you would call these features by adding a HTTP Querystring 
  /// to the page URL of ?DES=NameofFeature.  For example:
  /// http://localhost/page.aspx?DES=Globals.  Note that it is case insensitive.
  /// Commands:
  /// Globals: An HTML format description of the GarlaNia.DES.Globals object properties.
  /// Page: An HTML format description of the GarlaNia.DES.Globals.Page object properties.
  /// Validate: An HTML format report of the IValidators, IValidatorTargets, ISubmitControls, IValidationControls and
  /// other related details.  You have to be on the PostBack to use this.
  /// AJAX: An HTML format report of the AJAXManager object properties and InAJAXUpdate on each control (if it is set).  
  /// You have to be on the PostBack to use this.
  /// Config: An HTML format description of the paths to the key DES support files and the
  /// status of all assemblies published by DES.
  /// Styles: An HTML format description of all style sheet attributes found in the application.
  /// Licenses: An HTML format dump of all licenses for products that were used on the page.
  /// Set the AllowedIPs to make this work on remote machines.  By default, only the local host is allowed
  /// to use these features.
  /// </summary>
  public class DebugManager
  {
    /// <summary>
    /// {0} is the assembly's simple name and {1} its version.
    /// </summary>
    public const string cDESQualifiedName = "{0}, Version={1}, Culture=neutral, PublicKeyToken=cb5182303c90db58";

    #region "Check"
    /// <summary>
    /// This should be called on each page's Page_Load event. Debugging is only activiated on the first call.
    /// </summary>
    /// <param name="pPage">Pass the aspx page object</param>
    /// <param name="pEarlyCheck">Set this to true if this is called in Page_Load() before the Globals.Page object
    /// has been bound to the current page to prevent premature activation.  The PageManager control is
    /// the only place that uses this.  Note that Globals.Page may be null</param>
    public static void Check(Page pPage, bool pEarlyCheck)
    {
      string lCheckCommandname = "";
      // If no debug command is on the querystring, then just leave this subroutine
      string lDebugValue = null;
      // The ParameterName getter loads AppSettings, so the configured name and allowed IPs are in
      // place before either querystring is read.
      if (ParameterName.Length > 0)
      {
				lCheckCommandname = ParameterName;
				lDebugValue = pPage.Request.QueryString[ParameterName];
				// If the custom parameter comes from a disallowed address, or no address regex
				// exists, the page runs normally. It produces no debug output and does not fall
				// back to DESDebug.
				if (lDebugValue != null && (fAllowedIPsRegex == null || fAllowedIPsRegex.IsMatch(pPage.Request.ServerVariables["REMOTE_ADDR"]) == false))
					return;
      }

      // Try again with checking AppSettings
      if (lDebugValue == null)
      {
        LoadAppSettings();

        // DESDebug is honoured only when an allowed-address regex exists. Without one, lDebugValue
        // stays null and the page runs normally.
        if (fAllowedIPsRegex != null)
				{
					lCheckCommandname = "DESDebug";
					lDebugValue = pPage.Request.QueryString["DESDebug"];
					if (lDebugValue != null)
					{
						// Make sure we have permissions
						if (fAllowedIPsRegex.IsMatch(pPage.Request.ServerVariables["REMOTE_ADDR"]) == false)
						  return;
					}
				}
      }

      if (lDebugValue == null)
        return;

      // Each command answers on exactly one of the two calls: config and page on the early call,
      // the rest on the later one. OutputToPage ends the response, so each report is written only
      // once.
      switch (lDebugValue.ToLower())
      {
        case "config":
          if (pEarlyCheck == false)
            return;
          // Config and styles output is plain text, so all of it is encoded.
          OutputToPage(GetConfigDescription(pPage), pPage, true, true);
          break;

        case "styles":
          if (pEarlyCheck == true)
            return;
          OutputToPage(GetStylesDescription(pPage), pPage, true, true);
          break;

        case "licenses":
          if (pEarlyCheck == true)
            return;
          OutputToPage(GetLicensesDescription(pPage), pPage, false, true);
          break;

        case "globals":
          if (pEarlyCheck == true)
            return;
          OutputToPage(GetGlobalsDescription(pPage), pPage, false, true);
          break;

        case "ajax":
          if (pEarlyCheck == true)
            return;
          // The AJAX and validate text carries "<i>" and "<br />" markup. It is left unencoded,
          // and spaces are kept so "<br />" is not broken.
          OutputToPage(GetAJAXDescription(pPage), pPage, false, false);
          break;

        case "page":
          if (pEarlyCheck == false)
            return;
          OutputToPage(GetPageDescription(pPage), pPage, false, true);
          break;

        case "validate":
          if (pEarlyCheck == true)
            return;
          OutputToPage(GetValidateDescription(pPage), pPage, false, false);
          break;

        // Provide some help to the developer by overriding this page with a command-driven 
        // help page.
        default:
          // Unknown values, including "Help", have no early/late guard, so the menu appears on
          // whichever call comes first. The menu is raw HTML, so it is neither encoded nor
          // space-converted, which would turn "<a href" into "<a&nbsp;href".
          OutputToPage(GetDebugHelp(pPage, lCheckCommandname, lDebugValue), pPage, false, false);
          break;

      }
    }


    #endregion

    #region "Support Methods and Properties"

    protected static string fParameterName = "";

    /// <summary>
    /// Set the name of the HTTP querystring parameter that you will be using with the Check() method.
    /// You can include this in the web.config file with the property name DES_DebugParameterName as 
    /// a key in the AppSettings section.  This lets you upload a file to the production server and
    /// use it as your signal that issues a debugging report as a developer.
    /// Set this to an empty string to prevent using the ?DES querystring.
    /// </summary>
    /// <value>By default, an empty string</value>
    public static string ParameterName
    {
      get
      {
        LoadAppSettings();
        return fParameterName;
      }
      set
      {
        // Loading first means a value set in code is never overwritten by the one-time AppSettings
        // read on a later get.
        LoadAppSettings();
        fParameterName = value;
      }
    }

    private static bool fReadFromAppSettings = false;

    protected static string fAllowedIPs = "";

    /// <summary>
    /// A semi-colon-separated list of IP addresses that are allowed
    /// to make debug requests. Default is "127.0.0.1" (the local machine).
    /// Allowed IPs can ALWAYS use the command: "?DESDebug=Help" to see how to
    /// use debugging.
    /// To allow a range of IP addresses, specify the "starting part".  For example,
    /// "127.0" allows all ip addresses that start with "127.0".
    /// Can be provided from AppSettings with DES_DebugAllowedIPs key.
    /// Note that 127.0.0.1 also allows a match to ::1.  This is an IPV6 address that
    /// ASP.NET sometimes return for the local machine.
    /// </summary>
    public static string AllowedIPs
    {
      get
      {
        LoadAppSettings();
        return fAllowedIPs;
      }
      set
      {
        // Loads AppSettings first for the same reason as ParameterName, then rebuilds the regex
        // from the new list.
        LoadAppSettings();
        fAllowedIPs = value;
        PrepareAllowedIPsRegex();
      }
    }

    protected static void LoadAppSettings()
    {
      // Runs once per application domain. The static flag is set only after both settings and the
      // regex are ready.
      if (fReadFromAppSettings == false)
      {
        string lStr;
        lStr = ConfigurationManager.AppSettings["DES_DebugParameterName"];
        // A missing or empty key leaves any name already assigned in place.
        if (lStr !=null && lStr.Length>0)
          fParameterName = lStr;

        fAllowedIPs = ConfigurationManager.AppSettings["DES_DebugAllowedIPs"];
        // A missing or empty key falls back to loopback, so local debugging works with no
        // configuration.
        if (fAllowedIPs == null || fAllowedIPs.Length == 0)
          fAllowedIPs = "127.0.0.1";
        PrepareAllowedIPsRegex();
        fReadFromAppSettings = true;
      }
    }

    private static Regex fAllowedIPsRegex = null;

    private static void PrepareAllowedIPsRegex()
    {
      if( fAllowedIPs.Length>0 )
			{
				// Stringify the list of allowed IPs in a regular express that matches them
				string lRegEx="";
				bool lLocalHost = false;
				foreach (string lIP in fAllowedIPs.Split(';'))
				{
					// Empty entries from doubled or trailing semicolons are skipped. If no entry
					// remains, no regex is built here.
					if (lIP.Length == 0)
						continue;
					if( lLocalHost == false && lIP=="127.0.0.1" )
						lLocalHost = true;

					if( lRegEx.Length>0 )
						lRegEx += "|";
					string[] lParts = lIP.Split( '.' );
					if (lParts.Length == 4 && lParts[3] != "")
						lRegEx += lIP + "$";
					else
					if (lParts.Length < 4 && lParts[lParts.Length-1] != "")
						lRegEx += lIP + ".";
					else
						lRegEx += lIP;
				}

				lRegEx = lRegEx.Replace(".", @"\.");

				// create
        if (lRegEx.Length > 0)
				{
					// If the local host, also allow "::1".  127.0.0.1 and ::1 are both used to refer to loopback addresses and
					// ASP.NET sometimes returns ::1.
          if (lLocalHost)
            lRegEx = lRegEx + "|" + @"(^" + Regex.Escape("::1") + "$)";
          // The leading "^(" anchors every alternative at the start, so each entry is matched as a
          // prefix of REMOTE_ADDR.
          fAllowedIPsRegex = new Regex("^(" + lRegEx + ")", RegexOptions.Compiled);
				}
      }
    }

    /// <summary>
    /// This formats a string with HTML tags for a reader to view.
    /// </summary>
    /// <param name="pTextToOutput">Plain text to output to the web page</param>
    /// <param name="pEncode">Encodes HTML entities such as <,> to there coded equivalent.  Use false if we want HTML in our Response.Write.</param>
    /// <param name="pConvertSpaces">Converts "normal spaces" to "space entities" for displaying</param>
    public static void OutputToPage(string pTextToOutput, Page pPage, bool pEncode, bool pConvertSpaces)
    {
      // Encoding must come before the &nbsp; and <br /> substitutions, or those entities and tags
      // would themselves be shown as text.
      if (pEncode)
        pTextToOutput = pPage.Server.HtmlEncode(pTextToOutput);

      // Insert proper HTML. 
      if (pConvertSpaces)
        pTextToOutput = pTextToOutput.Replace(" ", "&nbsp;");

      pTextToOutput = pTextToOutput.Replace(Environment.NewLine, "<br />");

      // Discards anything the page has already buffered, so only the report is sent.
      pPage.Response.Clear();
      pPage.Response.Write("<html><head><title>Debug DES</title></head><body style='font-family:arial;font-size:smaller;'>");
      pPage.Response.Write(pTextToOutput);
      pPage.Response.Write("</body></html>");
      // Stops the rest of the page lifecycle, including a later Check call.
      pPage.Response.End();
    }

    #endregion

    #region "Debug Commands"

    /// <summary>
    /// Provides instructions on how to use debugging
    /// </summary>
    public static string GetDebugHelp(Page pPage, string pDebugParameter, string pDebugValue)
    {
      // The current "name=value" pair is replaced with "name={0}" so that each link below fills in
      // its own command through AppendFormat. The match ignores case and escapes the pair, because
      // the querystring lookup is case-insensitive and the value may hold regex characters.
      // Example: "/p.aspx?DES=Help" becomes "/p.aspx?DES={0}", then "/p.aspx?DES=globals".
      string lBaseUrl = pPage.Request.RawUrl;
      
      // replace the querystring with {0};
      lBaseUrl = Regex.Replace(lBaseUrl, Regex.Escape(pDebugParameter + "=" + pDebugValue),
        pDebugParameter + "={0}", RegexOptions.IgnoreCase);
      // Encoded because the URL goes into single-quoted href attributes.
      lBaseUrl = HttpUtility.HtmlAttributeEncode(lBaseUrl);
      
      StringBuilder lOutput = new StringBuilder();

      lOutput.Append("<h2>Alex's Data Entry Suite Debug Menu</h2><br />");
      lOutput.AppendFormat("<a href='" + lBaseUrl + "'>Global Settings: custom.des.config file and GarlaNia.DES.Globals object</a><br />", "globals");
      lOutput.AppendFormat("<a href='" + lBaseUrl + "'>Page-level Settings: PageManager control and GarlaNia.DES.Globals.Page object</a><br />", "page");
      lOutput.AppendFormat("<a href='" + lBaseUrl + "'>Validation: validators, submit controls, and other validation controls</a><br />", "validate");
      lOutput.AppendFormat("<a href='" + lBaseUrl + "'>AJAX: The AJAXManager settings and InAJAXUpdate property on individual controls</a><br />", "ajax");
      lOutput.AppendFormat("<a href='" + lBaseUrl + "'>Paths to support files</a><br />", "config");
      lOutput.AppendFormat("<a href='" + lBaseUrl + "'>Licenses</a><br />", "licenses");
      lOutput.AppendFormat("<a href='" + lBaseUrl + "'>Style sheet definitions that are loaded</a><br />", "styles");

      return lOutput.ToString();
    }

    public static string GetConfigDescription(Page pPage)
    {
      StringBuilder lOutput = new StringBuilder();

      GetHeader(pPage, lOutput, "configuration");

      lOutput.Append(Environment.NewLine);
      lOutput.Append("IMPORTANT FILE PATHS AND URLS");
      lOutput.Append(Environment.NewLine);
      lOutput.Append("Configuration Files Folder: ");
      lOutput.Append(Globals.ConfigFilePath);
      lOutput.Append(Environment.NewLine);
      lOutput.Append("URL to Appearance Folder: ");
      lOutput.Append(Globals.ConvertUrlWithSiteRoot(Globals.AppearancePath));
      lOutput.Append(Environment.NewLine);

      lOutput.Append("Licenses Folder: ");
      lOutput.Append(Globals.LicenseFilePath);
      lOutput.Append(Environment.NewLine);

      lOutput.Append("Url to GetFiles.aspx form: ");
      lOutput.Append(Globals.GetFilesWebFormUrl);
      lOutput.Append(Environment.NewLine);
      lOutput.Append(Environment.NewLine);

      lOutput.Append("ASSEMBLIES");
      lOutput.Append(Environment.NewLine);

      #region Get size and Version for each DLL
      GetAssemblyInfo(lOutput, "GarlaNia.DES", true);
      GetAssemblyInfo(lOutput, "GarlaNia.DES.NativeToDES", false);
			GetAssemblyInfo(lOutput, "GarlaNia.DES.NativeValidators", false);
			GetAssemblyInfo(lOutput, "GarlaNia.PDPtoDES", false);

      lOutput.Append(Environment.NewLine);
      #endregion

      lOutput.Append("ENTRIES TO APPSETTINGS SECTION OF WEB.CONFIG FILE");
      lOutput.Append(Environment.NewLine);
      bool lFound = false;
      foreach (string lKey in ConfigurationManager.AppSettings.AllKeys)
      {
        // Lists every DES_ key except the debug parameter name.
        if (lKey.StartsWith("DES_") && lKey.ToLower() != "des_debugparametername")
        {
          lOutput.Append("key=\"");
          lOutput.Append(lKey);
          lOutput.Append("\"   value=\"");
          lOutput.Append(ConfigurationManager.AppSettings[lKey]);
          lOutput.Append("\"" + Environment.NewLine);
          lFound = true;
        }
      }
      if (lFound == false)
        lOutput.Append("None defined");




      return lOutput.ToString();

    }

    /// <summary>
    /// Callers must hold at least Minimal ASP.NET hosting permission.
    /// </summary>
    [AspNetHostingPermission(SecurityAction.LinkDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    protected static void GetAssemblyInfo(StringBuilder pOutput, string pFileName, bool pRequired)
    {
      pOutput.Append("Assembly: ");
      pOutput.Append(pFileName);
      pOutput.Append(Environment.NewLine);
      try
      {
        Assembly lTempAssembly = Assembly.GetExecutingAssembly();
        string lVerThis = lTempAssembly.GetName().Version.ToString();

        // Companion assemblies are loaded by strong name at this assembly's own version, with the
        // fixed public key token.
        Assembly lAsm = Assembly.Load(string.Format(cDESQualifiedName, pFileName, lVerThis));
        // Unlikely but safe.
        if (lAsm == null)
          throw new Exception();

        string lVer = lAsm.GetName().Version.ToString();
        pOutput.Append("File Version: ");
        pOutput.Append(lVer);
        if (pFileName != "GarlaNia.ADME")
        {
          object[] lAttrs = lAsm.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
          if (lAttrs.Length > 0)
          {
            string lDesc = ((AssemblyDescriptionAttribute)lAttrs[0]).Description;
            if (lDesc.IndexOf("1.x") > -1)
              pOutput.Append("   for ASP.NET 1.x");
            else
              pOutput.Append("   for ASP.NET 2.0 and higher");
          }
        }

        pOutput.Append(Environment.NewLine);
        pOutput.Append("Location: ");
        if (lAsm.GlobalAssemblyCache)
          pOutput.Append("Global Assembly Cache");
        else
          pOutput.Append("bin folder");

        pOutput.Append(Environment.NewLine);

        // The load asked for this assembly's version, so a different loaded version means the
        // binding was redirected.
        if (pFileName != "GarlaNia.DES" && lVerThis != lVer)
        {
          pOutput.Append("This file is using an <assemblyBinding> policy to let it work with GarlaNia.DES.");
          pOutput.Append(Environment.NewLine);
        }

      }
      catch (SecurityException)
      {
        // SecurityException is caught before the general handler so restricted trust gets its own
        // message. Any other failure is reported as not found.
        pOutput.Append("ASP.NET security has prevented this report from reading the details about the \\bin folder.");
        pOutput.Append(Environment.NewLine);
      }
      catch (Exception)
      {
        pOutput.Append("Not found in the \\bin folder and cannot be loaded from the Global Assembly Cache. ");
        // pRequired only changes the wording of the message.
        if (pRequired == false)
          pOutput.Append("This file is NOT required for general operation.");

        pOutput.Append(Environment.NewLine);
      }
    }

    public static string GetStylesDescription(Page pPage)
    {
      StringBuilder lOutput = new StringBuilder();

      GetHeader(pPage, lOutput, "styles");


      StyleSheetManager lStyleSheetManager = Globals.Page.StyleSheetManager;

      lOutput.Append(Environment.NewLine);
      lOutput.Append("SETTINGS");
      lOutput.Append(Environment.NewLine);
      lOutput.Append("Compression: ");
      lOutput.Append(lStyleSheetManager.Compression.ToString());
      lOutput.Append(Environment.NewLine);
      if (lStyleSheetManager.Compression != StyleSheetManager.DefaultCompression)
      {
        lOutput.Append("Default Compression: ");
        lOutput.Append(StyleSheetManager.DefaultCompression.ToString());
        lOutput.Append(Environment.NewLine);
      }

      if (StyleSheetManager.UseVAMCompatibleStyleSheets || lStyleSheetManager.IsIncluded(StyleSheetFiles.VAMCompatible))
      {
        lOutput.Append("VAM Style Sheet overrides standard style sheets for Validation and TextBoxes");
        lOutput.Append(StyleSheetManager.DefaultCompression.ToString());
        lOutput.Append(Environment.NewLine);
      }


      if (lStyleSheetManager.Enabled == false)
      {
        lOutput.Append("Style Sheet support has been disabled on this page. GarlaNia.DES.Globals.Page.StyleSheetManager.Enabled = false");
        lOutput.Append(Environment.NewLine);
      }

      if (StyleSheetManager.EnableVAMCssClassNames)
      {
        lOutput.Append("VAM Style Sheet class names will automatically replace their DES equivalents.");
        lOutput.Append(Environment.NewLine);
      }
      lOutput.Append(Environment.NewLine);

      lOutput.Append("INFORMATION ABOUT ALL STYLE SHEET FILES");
      lOutput.Append(Environment.NewLine);
      // Walks every enum value numerically between Calendar and VAMCompatible.
      for (StyleSheetFiles i = StyleSheetFiles.Calendar; i <= StyleSheetFiles.VAMCompatible; i++)
      {
        lOutput.Append("Purpose: ");
        lOutput.Append(i.ToString());
        lOutput.Append(Environment.NewLine);

        // URL
        string lHref = Globals.ConvertUrlWithSiteRoot(lStyleSheetManager.GetUrl(i));
        lOutput.Append("URL: ");
        lOutput.Append(lHref);
        lOutput.Append(Environment.NewLine);
        if (lHref.Length > 0)
        {
          lOutput.Append("File path: ");
          try
          {
            string lFilePath = "";
            // file: URLs are converted through Uri, because MapPath accepts only virtual paths.
            // Anything MapPath rejects ends up in the catch below.
            if (lHref.StartsWith(Uri.UriSchemeFile))
            {
              Uri lUri = new Uri(lHref);
              lFilePath = lUri.LocalPath;
            }
            else
              lFilePath = pPage.MapPath(lHref);

            lOutput.Append(lFilePath);
            lOutput.Append(Environment.NewLine);

            if (!File.Exists(lFilePath))
            {
              // Tells a missing file apart from a missing or unreadable folder.
              if (!Directory.Exists(Path.GetDirectoryName(lFilePath)))
                lOutput.Append("ERROR. Could not find the directory containing this file. This may be a RIGHTS issue.");
              else
                lOutput.Append("ERROR. Could not find the file but its directory exists.");
              lOutput.Append(Environment.NewLine);
            }
          }
          catch (Exception)
          {
            lOutput.Append("ERROR. Could not convert the URL to a file path.");
          }
        }
      }

      lOutput.Append(Environment.NewLine);
      lOutput.Append("MERGED FILE CONTENTS REQUESTED BY THIS PAGE");
      lOutput.Append(Environment.NewLine);
      // With no compression there is no merged body to show.
      if (lStyleSheetManager.Compression == StyleSheetCompression.None)
      {
        lOutput.Append("Files are not merged. Individual <link> tags are used to retrieve files by their URLs.");
        lOutput.Append(Environment.NewLine);
      }
      else
      { 
        ArrayList lFileList = new ArrayList();
        CombinedStyleSheetFilesManager lCombined = new CombinedStyleSheetFilesManager(lStyleSheetManager.Compression);

        for( StyleSheetFiles i = StyleSheetFiles.Calendar; i <= StyleSheetFiles.VAMCompatible; i++ )
        {
          // Each file is requested by its numeric code. The same codes, as strings, select what
          // the merged body contains.
          short lCode = Convert.ToInt16(i);
          string lURL = lStyleSheetManager.GetUrlForPage(i);
          if (lURL.Length > 0)
          {
            lCombined.Request(lCode);
            lFileList.Add(lCode.ToString());
          }          
        }

        if (lFileList.Count > 0)
          lCombined.GetOutputBody(lOutput, (string[]) lFileList.ToArray(typeof(string)));
        else
          lOutput.Append("No style sheet files were requested by this page.");

      }

      return lOutput.ToString();
    }

    public static string GetLicensesDescription(Page pPage)
    {
      return ProductLicensing.GetLicenseDescription(pPage);
    }

    public static string GetGlobalsDescription(Page pPage)
    {
      StringBuilder lOutput = new StringBuilder();

      AppendEncodedHeader(pPage, lOutput, "globals");

      lOutput.Append(Environment.NewLine);
      lOutput.Append(Globals.DescribeProperties(true));
      return lOutput.ToString();
    }

    public static string GetPageDescription(Page pPage)
    {
      StringBuilder lOutput = new StringBuilder();

      AppendEncodedHeader(pPage, lOutput, "page");


      lOutput.Append(Environment.NewLine);
      lOutput.Append(Globals.Page.DescribeProperties(true));
      return lOutput.ToString();
    }



    public static string GetValidateDescription(Page pPage)
    {
      StringBuilder lOutput = new StringBuilder();

      AppendEncodedHeader(pPage, lOutput, "validate");

      lOutput.Append("<i>Note: To show this information on a postback, add a Label control to your page. " +
        "Then call GarlaNia.DES.Globals.Page.ValidationReport.OutputDescription(Label1) in Page_Load().</i><br />");
      lOutput.Append(Environment.NewLine);
      lOutput.Append(ValidationReport.Describe());
      return lOutput.ToString();
    }
    public static string GetAJAXDescription(Page pPage)
    {
      StringBuilder lOutput = new StringBuilder();

      AppendEncodedHeader(pPage, lOutput, "AJAX");

      lOutput.Append("<i>Note: To show this information on a postback or callback, add a Label control to your page. " +
        "Then call GarlaNia.DES.Globals.Page.AJAXManager.OutputDescription(Label1) in Page_Load(). Include the Label in your AJAX callback.</i><br />");
      lOutput.Append(Environment.NewLine);
      lOutput.Append(AJAXManager.DescribeProperties(pPage));
      return lOutput.ToString();
    }

    private static void AppendEncodedHeader(Page pPage, StringBuilder pOutput, string pCommand)
    {
      StringBuilder lHeader = new StringBuilder();
      GetHeader(pPage, lHeader, pCommand);
      // Only the header is encoded here. Callers append their body unencoded and call OutputToPage
      // with pEncode false.
      pOutput.Append(pPage.Server.HtmlEncode(lHeader.ToString()));
    }

    public static void GetHeader(Page pPage, StringBuilder pOutput, string pCommand)
    {
      pOutput.Append("===== DES DEBUG INFORMATION FOR ");
      pOutput.Append(pCommand.ToUpper());
      pOutput.Append(" COMMAND ====");
      pOutput.Append(Environment.NewLine);

      Assembly lTempAssembly = Assembly.GetExecutingAssembly();
      string lVerThis = lTempAssembly.GetName().Version.ToString();
      pOutput.Append("DES Version: ");
      pOutput.Append(lVerThis);
      pOutput.Append(Environment.NewLine);

      pOutput.Append("URL to Page: ");
      pOutput.Append(pPage.Request.RawUrl);
      pOutput.Append(Environment.NewLine);
      pOutput.Append("File path to web application root folder: ");
      // A failure reading the path is reported inline instead of ending the report.
      try
      {
        pOutput.Append(pPage.Request.PhysicalApplicationPath);
      }
      catch (Exception)
      {
        pOutput.Append(" ERROR: Could not convert MapPath(\"~/\")");
      }

      pOutput.Append(Environment.NewLine);
      pOutput.Append("Server name: ");
      pOutput.Append(Environment.MachineName);
      pOutput.Append(Environment.NewLine + Environment.NewLine);
    }

    #endregion
  }
}
