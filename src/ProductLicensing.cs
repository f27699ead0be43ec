namespace GarlaNia.DES
{
  using System;
  using System.Web;
  using System.Web.UI;
  using System.Runtime.InteropServices;
  using System.ComponentModel;
  using System.Web.UI.WebControls;
  using System.Drawing.Design;
  using System.ComponentModel.Design;
  using System.Windows;
  using GarlaNia.DES;
	  using System.Text;


  /// <summary>
	/// DES - Data Entry Suite
	/// ProductLicensing class - The wrapper class for managing all LicenseMgr subclasses
	/// as well as for creating a license description report for the user.
  /// </summary>
	internal class ProductLicensing
  {
    /// <summary>
    /// Module ids that conditions and formatters return from ProductLicense and that
    /// DESPage.CheckProductLicense switches on. The numbers are those of
    /// BaseDESDesigner.CheckProductLicenseInfo.
    /// </summary>
    internal sealed class ProductLicense
    {
      /// <summary>
      /// Professional Validation.
      /// </summary>
      public const int Professional = 1;
      /// <summary>
      /// More Validators.
      /// </summary>
      public const int More = 2;
      /// <summary>
      /// TextBoxes.
      /// </summary>
      public const int TextBoxes = 3;
      /// <summary>
      /// Interactive Pages.
      /// </summary>
      public const int InteractivePages = 4;
      /// <summary>
      /// Input Security.
      /// </summary>
      public const int InputSecurity = 5;
      /// <summary>
      /// The data entry textboxes, including those for dates and times; they run under the
      /// TextBoxes module, as BaseTextBox.CheckModuleLicense does.
      /// </summary>
      public const int DataEntryAndDisplay = TextBoxes;
    }

    /// <summary>
    /// Static managers shared by every request in the application; InitLicenseMgrs creates them
    /// once.
    /// </summary>
    public static DESLicenseMgr fSuiteLicenseMgr = null;
    public static DESLicenseMgr fProValLicenseMgr = null;
    public static DESLicenseMgr fMoreValLicenseMgr = null;
    public static DESLicenseMgr fTextBoxesLicenseMgr = null;
    public static DESLicenseMgr fInteractivePagesLicenseMgr = null;
    public static DESLicenseMgr fVISELicenseMgr = null;
    public static DESLicenseMgr fDateAndTimeLicenseMgr = null;

    private static bool fProValidationFound = false;
    private static bool fMoreValidatorsFound = false;
    private static bool fTextBoxesFound = false;
    private static bool fInteractivePagesFound = false;
    private static bool fInputSecurityFound = false;
    private static bool fDateAndTimeFound = false;
    /// <summary>
    /// Each Found property runs the lazy initialization before reading its flag, so callers never
    /// see the default false from an unbuilt manager.
    /// </summary>
    public static bool ProValidationFound
    {
      get
      {
        InitLicenseMgrs();
        return fProValidationFound;
      }
    }
    public static bool MoreValidatorsFound
    {
      get
      {
        InitLicenseMgrs();
        return fMoreValidatorsFound;
      }
    }
    public static bool TextBoxesFound
    {
      get
      {
        InitLicenseMgrs();
        return fTextBoxesFound;
      }
    }
    public static bool InteractivePagesFound
    {
      get
      {
        InitLicenseMgrs();
        return fInteractivePagesFound;
      }
    }
    public static bool InputSecurityFound
    {
      get
      {
        InitLicenseMgrs();
        return fInputSecurityFound;
      }
    }
    public static bool DateAndTimeFound
    {
      get
      {
        InitLicenseMgrs();
        return fDateAndTimeFound;
      }
    }

    /// <summary>
    /// The primary method that a runtime control calls to verify it can use the license
    /// specified on the page.  It will throw a license exception if no license
    /// can be found.  It will return a text string that should be written to the resulting page
    /// as HTML within comments.  
    /// </summary>
    /// <param name="pRequiresEV">Pass true if the caller uses features from Professional Validation, false if not</param>
    /// <param name="pRequiresSV">Pass true if the caller uses features from More Validators, false if not</param>
    /// <param name="pRequiresDEC">Pass true if the caller uses features from TextBoxes, false if not</param>
    /// <param name="pRequiresDAT">Pass true if the caller uses features from Date and Time, false if not</param>
    /// <param name="pRequiresCST">Pass true if the caller uses features from Interactive Pages, false if not</param>
    /// <param name="pRequiresVISE">Pass true if the caller uses features from Input Security, false if not</param>
    /// <returns>License comment to write to the page as a Literal control. It is an empty string
    /// when the licenses in use need no description. You should always include this Literal control on your page.
    /// Otherwise, it describes the licenses in use, with HTML comment tags around the information.
    /// If in trial mode, a yellow mark-off appears.</returns>
    public static string CheckLicense(bool pRequiresEV,
      bool pRequiresSV, bool pRequiresDEC, bool pRequiresDAT, bool pRequiresCST,
      bool pRequiresVISE)
    {
      // Builds the license managers on first use, so every check in this method sees them in
      // place.
      InitLicenseMgrs();
      DESPage lPage = Globals.Page;
      string lStr = "";
      string lSuiteDescr = lStr;
      // Number of requested modules; compared later with how many module licenses were found, to
      // decide whether the suite description still belongs on the page.
      int lCountRequested = 0;
      if (pRequiresEV)  lCountRequested++;
      if (pRequiresSV)  lCountRequested++;
      if (pRequiresDEC)  lCountRequested++;
      if (pRequiresDAT)  lCountRequested++;
      if (pRequiresCST)  lCountRequested++;
      if (pRequiresVISE)  lCountRequested++;

      LicenseData lSuiteLicense = null;
      try
      {
        // An empty page key falls back to the global key; the second argument tells the manager
        // which of the two was used.
        if (lPage.Suite_LicenseKey.Length == 0)
          lSuiteLicense = fSuiteLicenseMgr.ValidateLicense(Globals.Suite_LicenseKey, false);
        else
          lSuiteLicense = fSuiteLicenseMgr.ValidateLicense(lPage.Suite_LicenseKey, true);
        lStr = DescribeLicense(lSuiteLicense, "SUITE", lStr);

        // A suite license of type None or Consultant is not enough by itself. Its description is
        // kept aside in lSuiteDescr while the per-module licenses are tried, and only modules
        // whose files include a paid license are checked here.
        if( lSuiteLicense.xLicenseType == LicenseType.None || lSuiteLicense.xLicenseType == LicenseType.Consultant)
        {
          lSuiteDescr = lStr;
          lStr = "";

          // no luck. Now try the indivdual DES Product licenses and see if they are using those.
          int lFoundLocal = 0;

          if (pRequiresEV && fProValLicenseMgr.CheckLicenseFiles() == BestLicenseClass.Paid)
            lStr = CheckProductLicense(fProValLicenseMgr, Globals.ProfessionalValidation_LicenseKey,
              lPage.ProfessionalValidation_LicenseKey, "PV", lStr,
              ref lFoundLocal);
          if (pRequiresSV && fMoreValLicenseMgr.CheckLicenseFiles() == BestLicenseClass.Paid)
            lStr = CheckProductLicense(fMoreValLicenseMgr, Globals.MoreValidators_LicenseKey,
              lPage.MoreValidators_LicenseKey, "MV", lStr,
              ref lFoundLocal);
          if (pRequiresDEC && fTextBoxesLicenseMgr.CheckLicenseFiles() == BestLicenseClass.Paid)
            lStr = CheckProductLicense(fTextBoxesLicenseMgr, Globals.TextBoxes_LicenseKey,
              lPage.TextBoxes_LicenseKey, "TB", lStr,
              ref lFoundLocal);
          if (pRequiresDAT && fDateAndTimeLicenseMgr.CheckLicenseFiles() == BestLicenseClass.Paid)
            lStr = CheckProductLicense(fDateAndTimeLicenseMgr, Globals.DateAndTime_LicenseKey,
              lPage.DateAndTime_LicenseKey, "DT", lStr,
              ref lFoundLocal);
          if (pRequiresCST && fInteractivePagesLicenseMgr.CheckLicenseFiles() == BestLicenseClass.Paid)
            lStr = CheckProductLicense(fInteractivePagesLicenseMgr, Globals.InteractivePages_LicenseKey,
              lPage.InteractivePages_LicenseKey, "IP", lStr,
              ref lFoundLocal);
          if (pRequiresVISE && fVISELicenseMgr.CheckLicenseFiles() == BestLicenseClass.Paid)
            lStr = CheckProductLicense(fVISELicenseMgr, Globals.InputSecurity_LicenseKey,
              lPage.InputSecurity_LicenseKey, "IS", lStr,
              ref lFoundLocal);

          // Every requested module had a license other than None, so the suite text is dropped.
          // Example: EV and DEC requested (count 2) and both module licenses found (2), so
          // lSuiteDescr becomes empty.
          if (lFoundLocal == lCountRequested)  // found licenses for all the features
            lSuiteDescr = "";
        }

      }
      catch (LicenseContinueException e)
      {
        // suite license is missing or invalid.
        // If they are using different key setups, try the page License keys instead for validation.
        // I always check all first to get an HTML comment describing everything.  This way, we can still fail outright
        // if any of the ones checked are improperly used.
        try
        {
          // Here every requested module is validated whether or not it has paid files, so the
          // comment lists all of them and any improperly used key throws.
          int lFoundLocal = 0;
          if (pRequiresEV)
            lStr = CheckProductLicense(fProValLicenseMgr, Globals.ProfessionalValidation_LicenseKey,
              lPage.ProfessionalValidation_LicenseKey, "PV", lStr,
              ref lFoundLocal);
          if (pRequiresSV)
            lStr = CheckProductLicense(fMoreValLicenseMgr, Globals.MoreValidators_LicenseKey,
              lPage.MoreValidators_LicenseKey, "MV", lStr,
              ref lFoundLocal);
          if (pRequiresDEC)
            lStr = CheckProductLicense(fTextBoxesLicenseMgr, Globals.TextBoxes_LicenseKey,
              lPage.TextBoxes_LicenseKey, "TB", lStr,
              ref lFoundLocal);
          if (pRequiresDAT)
            lStr = CheckProductLicense(fDateAndTimeLicenseMgr, Globals.DateAndTime_LicenseKey,
              lPage.DateAndTime_LicenseKey, "DT", lStr,
              ref lFoundLocal);
          if (pRequiresCST)
            lStr = CheckProductLicense(fInteractivePagesLicenseMgr, Globals.InteractivePages_LicenseKey,
              lPage.InteractivePages_LicenseKey, "IP", lStr,
              ref lFoundLocal);
          if (pRequiresVISE)
            lStr = CheckProductLicense(fVISELicenseMgr, Globals.InputSecurity_LicenseKey,
              lPage.InputSecurity_LicenseKey, "IS", lStr,
              ref lFoundLocal);

          if (lFoundLocal == lCountRequested)  // found licenses for all the features
            lSuiteDescr = "";
        }
        catch (LicenseFileNotFoundException e2)
        {
          // The suite license file was not found either: fail when there is no suite description.
          if (e is LicenseFileNotFoundException)
          {
            // When the suite failure was a missing file, the module failure is rethrown only if
            // there is no suite description to fall back on. Any other suite failure is rethrown
            // as is.
            if (lSuiteDescr.Length == 0 || e2 == null)
              throw e2;
          }
          else  // validation failure
            throw e;
        }

        // When no features were requested, try the page licenses one by one
        // and fail only when none of them can be used.
        if (lCountRequested == 0)
        {
          // Tries PV, MV, TB, DT and IP in that order and stops at the first that validates. If
          // all five throw, the original suite exception is rethrown. Input Security is not part
          // of this chain.
          int lFoundLocal = 0;
          try  { lStr = CheckProductLicense(fProValLicenseMgr, Globals.ProfessionalValidation_LicenseKey,
                   lPage.ProfessionalValidation_LicenseKey, "PV", lStr, ref lFoundLocal); }
          catch (LicenseException)  
          {
            try  { lStr = CheckProductLicense(fMoreValLicenseMgr, Globals.MoreValidators_LicenseKey,
                     lPage.MoreValidators_LicenseKey, "MV", lStr, ref lFoundLocal); }
            catch (LicenseException)  
            {
              try  { lStr = CheckProductLicense(fTextBoxesLicenseMgr, Globals.TextBoxes_LicenseKey,
                    lPage.TextBoxes_LicenseKey, "TB", lStr, ref lFoundLocal); }
              catch (LicenseException)  
              {
                try  { lStr = CheckProductLicense(fDateAndTimeLicenseMgr, Globals.DateAndTime_LicenseKey,
                      lPage.DateAndTime_LicenseKey, "DT", lStr, ref lFoundLocal); }
                catch (LicenseException)  
                {
                  try 
                  { 
                    lStr = CheckProductLicense(fInteractivePagesLicenseMgr, Globals.InteractivePages_LicenseKey,
                        lPage.InteractivePages_LicenseKey, "IP", lStr, ref lFoundLocal); 
                    // The suite text is cleared only when this last step finds a license.
                    if (lFoundLocal > 0) lSuiteDescr = "";
                  }
                  catch (LicenseException)  
                  {
                    throw e;
                  }
                }
              }
            }
          }

        }
        // done doing the checks on the page licenses - they passed if we got here

      }

      // But wait! could the product be in trial mode?
      // put together the suite string.
      if (lSuiteDescr.Length > 0)
      {
        // lSuiteLicense stays null when the suite validation threw, so the data check runs only on
        // a suite license that was actually returned.
        if (lSuiteLicense != null)
          if (lSuiteLicense.xLicenseType == LicenseType.None || lSuiteLicense.xLicenseType == LicenseType.Consultant)
            // check for tampering and throw an exception if so
            fSuiteLicenseMgr.ValidateLicenseData(lSuiteLicense);
        // Example result: "SUITE=CONSULTANT-NOT FOR USE ON PRODUCTION SERVERS; PV=DEVELOPMENT".
        lStr = lSuiteDescr + "; " + lStr;
      }

      
      if (lStr.Length > 0)
      {
        // Stored without the comment tags so that GetLicenseDescription can show it as plain text.
        lPage.fLicenseDescriptionOnPage = lStr;
        lStr = "<!-- DESLIC: " + lStr + " -->\n";
        // The trial marker is shown only when the suite text is still present and the suite
        // license is of type None with no expiration date.
        if (lSuiteDescr.Length > 0 && lSuiteLicense.xLicenseType == LicenseType.None && lSuiteLicense.xExpirationDate == DateTime.MinValue)
        {
          lStr += GetTrialHTML();
          lPage.fLicenseDescriptionOnPage += "&nbsp;Showing trial mode marker";
        }
      }
      return lStr;
    }

    /// <summary>
    /// A page key takes precedence over the global key. Any license type other than None counts as
    /// found, and exceptions from ValidateLicense reach the caller.
    /// </summary>
    protected static string CheckProductLicense(DESLicenseMgr pLicenseMgr, string pGlobalLicenseKey,
      string pPageLicenseKey, string pShortName, string pCurrentDesc, ref int pFoundCount)
    {
      LicenseData lLicenseData = null;
      if (pPageLicenseKey.Length == 0)
        lLicenseData = pLicenseMgr.ValidateLicense(pGlobalLicenseKey, false);
      else
        lLicenseData = pLicenseMgr.ValidateLicense(pPageLicenseKey, true);
      if (lLicenseData.xLicenseType != LicenseType.None)
        pFoundCount++;
      return DescribeLicense(lLicenseData, pShortName, pCurrentDesc);
    }

    /// <summary>
    /// Adds a text description of this license for the page comment
    /// </summary>
    protected static string DescribeLicense(LicenseData pLicense, string pShortName, string pCurrentDesc)
    {
      // Only Trial, Development and Consultant licenses add an entry; any other type returns
      // pCurrentDesc unchanged. Example: "PV=TRIAL" plus a Development license for "TB" gives
      // "PV=TRIAL; TB=DEVELOPMENT".
      string lDesc = pShortName + "=";
      if (pCurrentDesc.Length > 0)
        lDesc = pCurrentDesc + "; " + lDesc;
      switch (pLicense.xLicenseType)
      {
        case LicenseType.Trial:
          lDesc += "TRIAL";
            break;
        case LicenseType.Development:
          lDesc += "DEVELOPMENT";
          break;
        case LicenseType.Consultant:
          lDesc += "CONSULTANT-NOT FOR USE ON PRODUCTION SERVERS";
          break;
        default:
          lDesc = pCurrentDesc;
          break;
      }
      return lDesc;
    }

    protected static void InitLicenseMgrs()
    {
      // The outer check skips the lock once the managers exist; the inner check keeps a second
      // waiting thread from building them again.
      if (fSuiteLicenseMgr == null)
        lock(typeof(ProductLicensing))
        {
          if (fSuiteLicenseMgr == null)
          {
            string lFolderPath = Globals.LicenseFilePath;
            fSuiteLicenseMgr = new DESLicenseMgr("600", lFolderPath, "Contoso's Data Entry Suite", "Suite_LicenseKey");
            fProValLicenseMgr = new DESLicenseMgr("610", lFolderPath + @"Professional Validation\", "Contoso's Professional Validation", "ProfessionalValidation_LicenseKey");
            fMoreValLicenseMgr = new DESLicenseMgr("620", lFolderPath + @"More Validators\", "Contoso's More Validators", "MoreValidators_LicenseKey");
            fTextBoxesLicenseMgr = new DESLicenseMgr("630", lFolderPath + @"Textboxes\", "Contoso's TextBoxes", "TextBoxes_LicenseKey");
            fDateAndTimeLicenseMgr = new DESLicenseMgr("640", lFolderPath + @"Date And Time\", "Contoso's Date and Time", "DateAndTime_LicenseKey");
            fInteractivePagesLicenseMgr = new DESLicenseMgr("650", lFolderPath + @"Interactive Pages\", "Contoso's Interactive Pages", "InteractivePages_LicenseKey");
            fVISELicenseMgr = new DESLicenseMgr("660", lFolderPath + @"Input Security\", "Contoso's Input Security", "InputSecurity_LicenseKey");

            // Determine if the development mode trial is active.
            BestLicenseClass lInUse = BestLicenseClass.None;
            // A failure to read the suite files leaves lInUse at None, so the per-module files
            // decide.
            try
            {
              lInUse = fSuiteLicenseMgr.CheckLicenseFiles();
            }
            catch (Exception)  { }
            
            // Suite files of any class other than None or Trial mark every module as found without
            // reading the module folders.
            if (lInUse !=  BestLicenseClass.None && lInUse != BestLicenseClass.Trial)
            {
              fProValidationFound = fMoreValidatorsFound = fTextBoxesFound =
                fInteractivePagesFound = fInputSecurityFound = fDateAndTimeFound = true;
            }
            else
            {
              // Each module is checked separately, so one unreadable folder leaves only that
              // module's flag false.
              try
              {
                fProValidationFound = fProValLicenseMgr.CheckLicenseFiles() == BestLicenseClass.Paid;
              }
              catch (Exception)  { }
              try
              {
                fMoreValidatorsFound = fMoreValLicenseMgr.CheckLicenseFiles() == BestLicenseClass.Paid;
              }
              catch (Exception)  { }
              try
              {
                fTextBoxesFound = fTextBoxesLicenseMgr.CheckLicenseFiles() == BestLicenseClass.Paid;
              }
              catch (Exception)  { }
              try
              {
                fDateAndTimeFound = fDateAndTimeLicenseMgr.CheckLicenseFiles() == BestLicenseClass.Paid;
              }
              catch (Exception)  { }
              try
              {
                fInteractivePagesFound = fInteractivePagesLicenseMgr.CheckLicenseFiles() == BestLicenseClass.Paid;
              }
              catch (Exception)  { }
              try
              {
                fInputSecurityFound = fVISELicenseMgr.CheckLicenseFiles() == BestLicenseClass.Paid;
              }
              catch (Exception)  { }

              // A suite trial marks every module as found only when no module has paid files. A
              // single paid module license turns this off, and the other modules then report
              // false.
              if (lInUse == BestLicenseClass.Trial && 
                !fProValidationFound && !fMoreValidatorsFound && !fTextBoxesFound && !fInteractivePagesFound && 
                !fInputSecurityFound && !fDateAndTimeFound)
                fProValidationFound = fMoreValidatorsFound = fTextBoxesFound =
                  fInteractivePagesFound = fInputSecurityFound = fDateAndTimeFound = true;
            }
            
          }
        }
    }

    protected static string GetTrialHTML()
    {
      return "<div style='visibility:inherit;display:inline;color:green;background-color:yellow;font-family:arial;font-size:8pt;font-weight:bold;position:relative;top:10px;left:0px;width:70px;height:10px;z-index:100000;text-align:center;' class='DES' " +
      "title=\"Contoso's Data Entry Suite in Trial Mode. Some features in use are not covered by a license. If you need a trial license file, email licensing@vendor.example. Click to hide.\" onclick=\"this.style.display='none';\">DES-Feature(s) not covered by a license</div>";
    }

    public static string GetLicenseDescription(System.Web.UI.Page pPage)
    {
      StringBuilder lSB = new StringBuilder();
      DebugManager.GetHeader(pPage, lSB, "licenses");
      lSB.Append("<i>Reminder: Restart your web application each time you modify the contents of the Licenses folders or a LicenseKey.</i>");
      lSB.Append(Environment.NewLine);
      lSB.Append(Environment.NewLine);
      // Write something about what the page itself said.  This gives more feedback
      // to the page's dev if they are having trouble.
      if (Globals.Page.fLicenseDescriptionOnPage.Length > 0)
      {
        lSB.Append("<h3>Licensing information written to the page</h3>");
        lSB.Append(Globals.Page.fLicenseDescriptionOnPage);
        lSB.Append(Environment.NewLine);
      }

      // load all the licenses
      StringBuilder lLoadInfo = new StringBuilder();
      // The suite is always reported; a production suite license skips the per-module sections, so
      // only the suite appears in the setup listing.
      ReportLicenseType lSuiteLT = GetModuleDescription(fSuiteLicenseMgr, Globals.Suite_LicenseKey, Globals.Page.Suite_LicenseKey,
        lLoadInfo);
      if (lSuiteLT != ReportLicenseType.Production)
      {
        ReportLicenseType lProValLT = GetModuleDescription(fProValLicenseMgr, Globals.ProfessionalValidation_LicenseKey, Globals.Page.ProfessionalValidation_LicenseKey,
          lLoadInfo);
        ReportLicenseType lMoreValLT = GetModuleDescription(fMoreValLicenseMgr, Globals.MoreValidators_LicenseKey, Globals.Page.MoreValidators_LicenseKey,
          lLoadInfo);
        ReportLicenseType lTextBoxesLT = GetModuleDescription(fTextBoxesLicenseMgr, Globals.TextBoxes_LicenseKey, Globals.Page.TextBoxes_LicenseKey,
          lLoadInfo);
        ReportLicenseType lDateAndTimeLT = GetModuleDescription(fDateAndTimeLicenseMgr, Globals.DateAndTime_LicenseKey, Globals.Page.DateAndTime_LicenseKey,
          lLoadInfo);
        ReportLicenseType lInteractivePagesLT = GetModuleDescription(fInteractivePagesLicenseMgr, Globals.InteractivePages_LicenseKey, Globals.Page.InteractivePages_LicenseKey,
          lLoadInfo);
        ReportLicenseType lInputSecurityLT = GetModuleDescription(fVISELicenseMgr, Globals.InputSecurity_LicenseKey, Globals.Page.InputSecurity_LicenseKey,
          lLoadInfo);

        lSB.Append("<h3>Modules requested by this page</h3>");
        AddModuleUsedInfo("Contoso's Professional Validation", lSB, Globals.Page.fLicenseEVRequired,
          lProValLT, lSuiteLT);
        AddModuleUsedInfo("Contoso's More Validators", lSB, Globals.Page.fLicenseMVRequired,
          lMoreValLT, lSuiteLT);
        AddModuleUsedInfo("Contoso's TextBoxes", lSB, Globals.Page.fLicenseDECRequired,
          lTextBoxesLT, lSuiteLT);
        AddModuleUsedInfo("Contoso's Date and Time", lSB, Globals.Page.fLicenseDATRequired,
          lDateAndTimeLT, lSuiteLT);
        AddModuleUsedInfo("Contoso's Interactive Pages", lSB, Globals.Page.fLicenseIPRequired,
          lInteractivePagesLT, lSuiteLT);
        AddModuleUsedInfo("Contoso's Input Security", lSB, Globals.Page.fLicenseISRequired,
          lInputSecurityLT, lSuiteLT);

      }

      lSB.Append("<hr/><h3>LicenseKey and file setup</h3>");
      lSB.Append(lLoadInfo.ToString());
      return lSB.ToString();
    }

    protected static void AddModuleUsedInfo(string pTitle, StringBuilder pHTML, bool pRequired,
      ReportLicenseType pLT, ReportLicenseType pSuiteLT)
    {
      // maintain long lines to make it easy to see what the final HTML is creating
      pHTML.Append(pTitle); pHTML.Append(": ");
      if (pRequired == false)
        pHTML.Append("No");
      else
      {
        pHTML.Append("Yes&nbsp;&nbsp;");
        switch (pLT)
        {
          // A module with no license of its own is described as running under the suite when the
          // suite has any license, and as trial mode otherwise.
          case ReportLicenseType.None:
            if (pSuiteLT == ReportLicenseType.None)
              pHTML.Append("<i>Status: No license setup. Features of this module are operating in trial mode and cannot be used on a production server.</i>");
            else
              pHTML.Append("Status: Using the Suite's non-production (development) server license.");
            break;
          case ReportLicenseType.NonProduction:
            pHTML.Append("Status: Using the non-production (development) server license assigned to this module.");
            break;
          case ReportLicenseType.Production:
            pHTML.Append("Status: Using the production (live site) server license assigned to this module.");
            break;
        }
      }
      pHTML.Append(Environment.NewLine);
    }

    protected static ReportLicenseType GetModuleDescription(DESLicenseMgr pLicMgr,
      string pGlobalKey, string pPageKey, StringBuilder pHTML)
    {
      // Reloads the files so the report reflects the current folder contents.
      pLicMgr.LoadLicenseFiles();

      ReportLicenseType lRT = ReportLicenseType.None;

      string lLF = Environment.NewLine;
      pHTML.Append("<b>"); pHTML.Append(pLicMgr.fProductName); pHTML.Append("</b>");
      pHTML.Append(lLF);
      pHTML.Append("License folder: "); pHTML.Append(pLicMgr.fLicenseFilePath);
      pHTML.Append(lLF);
      pHTML.Append("GarlaNia.DES.Globals.");
      pHTML.Append(pLicMgr.fLicenseKeyPropertyName); pHTML.Append(": ");
      if (pGlobalKey.Length == 0)
        pHTML.Append("<i>Not assigned</i>");
      else
        pHTML.Append(pGlobalKey);
      pHTML.Append(lLF);
      pHTML.Append("GarlaNia.DES.Globals.Page."); pHTML.Append(pLicMgr.fLicenseKeyPropertyName);
      pHTML.Append(": ");
      if (pPageKey.Length == 0)
        pHTML.Append("<i>Not assigned</i>");
      else
        pHTML.Append(pPageKey);
      pHTML.Append("  (Used by Redistribution licenses)");
      pHTML.Append(lLF); pHTML.Append(lLF);
      // A synthetic trial license has no file behind it, so the file list is replaced by the trial
      // note; its limit of 2 matches lIPAddressLimit set in ActivateTrialLicense.
      if (pLicMgr.fUsingFakeTrialLicense)
        pHTML.Append("<i>Trial mode is active for any controls not covered by any license listed below.<br>The page will show a symbol indicating trial mode when an unlicensed feature is used. This trial mode is restricted to 2 IP addresses.</i>");
      else
      {
        pHTML.Append("License files found:"); pHTML.Append(lLF);
        if (pLicMgr.fLicenses.Count == 0)
          pHTML.Append("<i>None</i>");
        else
        {
          foreach(LicenseData lLic in pLicMgr.fLicenses)
          {
            pHTML.Append("Filename: "); pHTML.Append(lLic.fFileName); pHTML.Append(lLF);
            pHTML.Append("In use: "); pHTML.Append(lLic.fInUse ? "YES" : "NO"); pHTML.Append(lLF);
            pHTML.Append("Type: "); pHTML.Append(lLic.xLicenseType.ToString());
            switch (lLic.xLicenseType)
            {
              case LicenseType.Trial: case LicenseType.Development: case LicenseType.Consultant:
                pHTML.Append("&nbsp;&nbsp;(For non-production servers only)");
                break;
              default:
                pHTML.Append("&nbsp;&nbsp;(For production servers)");
                break;
            }
            pHTML.Append(lLF);
            if (lLic.xRegistrationCode.Length > 0)
            {
              pHTML.Append("Serial number: "); pHTML.Append(lLic.xRegistrationCode);
              pHTML.Append(lLF);
            }
            if (lLic.xIPAddressLimit > 0)
            { 
              pHTML.Append("IP address limit: "); 
              pHTML.Append( lLic.xIPAddressLimit.ToString());
              pHTML.Append(lLF);
            }
            if (lLic.xExpirationDate != DateTime.MinValue)
            { 
              pHTML.Append("Expiration date: "); 
              pHTML.Append(lLic.xExpirationDate.ToShortDateString());
              pHTML.Append(lLF);
            }
            // When several files are in use, the last one in the list sets the summary type.
            if (lLic.fInUse)
              switch (lLic.xLicenseType)
              {
                case LicenseType.Trial: case LicenseType.Development: case LicenseType.Consultant:
                  lRT = ReportLicenseType.NonProduction;
                  break;
                default:
                  lRT = ReportLicenseType.Production;
                  break;
              }
          }
        }
        switch (lRT)
        {
          case ReportLicenseType.NonProduction:
            pHTML.Append(lLF);
            pHTML.Append("SUMMARY: Covered by a non-production server license");
            break;
          case ReportLicenseType.Production:
            pHTML.Append(lLF);
            pHTML.Append("SUMMARY: Covered by a production server license");
            break;
        }
      }
      pHTML.Append("<hr/>"); pHTML.Append(lLF);
      return lRT;
    }

    protected enum ReportLicenseType
    {
      None,
      NonProduction,
      Production
    }

    internal class DESLicenseMgr : LicenseMgr
    {
      internal bool fUsingFakeTrialLicense = false;

      public DESLicenseMgr(string pProductCode, string pLicenseFilePath, string pProductName,
        string pLicenseKeyPropertyName) : 
        base (pProductCode, pLicenseFilePath, pProductName, pLicenseKeyPropertyName)
      {
        xConvertSingleToSiteAt = 5;
        xRequireUniqueCodesB = true;  // Always true for the DES
      }

      protected override void GetKeyAndIV(out byte[] pKey, out byte[] pIV)
      {
        pKey = new byte[16];  // placeholder key
        pIV = new byte[16];  // placeholder IV
      }

      protected override void AddPrivateLicenses()
      {
        // Runs after the license files are loaded, so fLicenses.Count reflects the files found.
        ActivateTrialLicense();
      }
      

      /// <summary>
      /// Called by LoadLicenseFiles() after all license files are loaded as well as when no
      /// license is available for a LicenseMgr (Suite license mode).
      /// Inheriting classes can create any number of special licenses.  This is used for
      /// trial mode.
      /// </summary>
      protected void ActivateTrialLicense()
      {
        // Applies only to the suite manager, with no license key requested and no license files
        // loaded.
        if (fIsSuite &&
          fRequestedLicenseKey.Length == 0 && fLicenses.Count == 0)
        {
          // If we are the suite manager, and the license key wasn't requested,
          // and no license was loaded, we turn on a trial license.
          // This applies to only dev mode (trial use).
          LicenseData lLic = new LicenseData();
          lLic.xLicenseType = LicenseType.Trial;
          lLic.xIPAddressLimit = 2;
          lLic.xData.Add("ProdCode", fProductCode);
          fLicenses.Add(lLic);
          // Tells GetModuleDescription that the only license is synthetic. The else branch clears
          // the flag when a later load finds files or a key.
          fUsingFakeTrialLicense = true;
        }
        else
          fUsingFakeTrialLicense = false;
      }
    }

  }
}
