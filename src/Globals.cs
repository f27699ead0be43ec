using System;
using System.ComponentModel;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;
using System.Text;
using System.IO;

namespace GarlaNia.DES
{
	/// <summary>
	/// Globals defines static functions and properties that may apply thoughout the entire
	/// web application.
	/// </summary>
	public class Globals
	{
    #region Page

      /// <summary>
      /// The object that holds all the processing data for the Current Web Form.
      /// </summary>
      static public DESPage Page
      {
        get {
          return (GetDESPage());
        }
      }

      protected static DESPage DesignModeDESPage = null;
      protected static bool DesignModeDESPageNeedsConfig = true;

      /// <summary>
      /// Returns the DESPage for the current request, creating it on first use. With an HttpContext
      /// it is cached in HttpContext.Items under "DESPage", so each request gets its own object.
      /// Without one (design mode) a single static instance is shared.
      /// </summary>
      public static DESPage GetDESPage()
      {         

        // We only have to reset once per thread because when we do that, we carry over the 
        // object. We can only have one object at a time for the same thread.
        DESPage vDESPage = null;
        if (HttpContext.Current != null)
        {
          vDESPage = (DESPage) HttpContext.Current.Items["DESPage"];
          // A cached object is dropped when the handler is a Page other than its OwnerPage, as
          // happens after Server.Transfer. A locked owner, set by AfterServerTransfer or
          // UsingAltHttpHandler, keeps the object even when the handler differs.
          if (vDESPage != null && ! vDESPage.fOwnerPageLocked &&
            HttpContext.Current.CurrentHandler is Page &&
            vDESPage.OwnerPage != HttpContext.Current.CurrentHandler )
          {
            //remove the DESPage object. It will be created when we need it.
            HttpContext.Current.Items.Remove("DESPage");

            // dispose the page.
            // The OwnerPage is set to null. 
            // the fOwnerPageLocked is set to false
            vDESPage.Terminate();

            // Clearing the local makes the code below build a fresh object for the new page and
            // store it in Items.
            vDESPage = null;
          }
        } else
        {
          // in design mode for a control. HTTPContext.Current is null.
          vDESPage = DesignModeDESPage;
          // The design-mode object is created here, but its defaults are applied below only once
          // ADMESettings reports it has loaded.
          if (vDESPage == null)
          {
            DesignModeDESPage = new DESPage();
          }
          // delay applying ConfigSettings until we know the ADMESettings is properly setup. VS 2002 bug that sometimes doesn't have the .config defined
          if (! ADMESettings.ADMELoaded)
            DesignModeDESPageNeedsConfig = true;
          else if (DesignModeDESPageNeedsConfig)
          {
            // The flag is cleared before applying settings, so config values are applied once per
            // design-mode object. They are applied again only if ADMESettings is seen as not
            // loaded in between.
            DesignModeDESPageNeedsConfig = false;
            // first use of the object. We need to set its defaults to the Config values.
            Globals.ApplyConfigSettings(DesignModeDESPage);
          }
          return DesignModeDESPage;
        }
        // A new object gets the config defaults before it is stored, so every later reader of
        // Items sees a configured DESPage.
        if (vDESPage == null) {
          vDESPage = new DESPage();
          Globals.ApplyConfigSettings(vDESPage);
          // no scripts available at this point.
          if (HttpContext.Current != null) {
            HttpContext.Current.Items.Add("DESPage", vDESPage);
          } else
          {
            DesignModeDESPage = vDESPage;
          }
        }

        return vDESPage;

      } // end of GetDESPage
  
    /// <summary>
    /// Copies every app-wide default onto a DESPage. The config file is loaded first when it has
    /// not been yet. Properties set on the page afterwards override these values.
    /// </summary>
    protected static void ApplyConfigSettings(DESPage pDESPage)
    {
      if (fConfig == null)
        LoadDefaultsFromConfig();

      pDESPage.BlinkTime = DefaultBlinkTime;
      pDESPage.BlinkOnChange = DefaultBlinkOnChange;
      pDESPage.BlinkOnSubmit = DefaultBlinkOnSubmit;
      pDESPage.FocusOnChange = DefaultFocusOnChange;
      pDESPage.FocusOnSubmit = DefaultFocusOnSubmit;
      pDESPage.FocusAfterAlert = DefaultFocusAfterAlert;
      pDESPage.ShowAlertOnChange  = DefaultShowAlertOnChange;
      pDESPage.ShowAlertOnSubmit = DefaultShowAlertOnSubmit;
      pDESPage.DelayAlertOnSubmitCount = DefaultDelayAlertOnSubmitCount;
      pDESPage.AlertTemplate = DefaultAlertTemplate;
      pDESPage.AlertTemplateLookupID = DefaultAlertTemplateLookupID;
      pDESPage.AlertErrorLeadText = DefaultAlertErrorLeadText;
      pDESPage.AlertErrorListStyle = DefaultAlertErrorListStyle;
      pDESPage.AlertShowsSummaryMessage = DefaultAlertShowsSummaryMessage;
      pDESPage.ConfirmMessage = DefaultConfirmMessage;
      pDESPage.ConfirmMessageGroup = DefaultConfirmMessageGroup;
      pDESPage.ConfirmMessageLookupID = DefaultConfirmMessageLookupID;
      pDESPage.SubmitOrder = DefaultSubmitOrder;
      pDESPage.LabelTokenCssClass = DefaultLabelTokenCssClass;
      pDESPage.PropertyTokenCssClass = DefaultPropertyTokenCssClass;
      pDESPage.RuntimeTokenCssClass = DefaultRuntimeTokenCssClass;
      pDESPage.SummaryLabelTokenCssClass = DefaultSummaryLabelTokenCssClass;
      pDESPage.SummaryPropertyTokenCssClass = DefaultSummaryPropertyTokenCssClass;
      pDESPage.SummaryRuntimeTokenCssClass = DefaultSummaryRuntimeTokenCssClass;
      pDESPage.ChangeStyleOnControlsWithError = DefaultChangeStyleOnControlsWithError;
      pDESPage.ControlErrorCssClass = DefaultControlErrorCssClass;
      pDESPage.ListErrorCssClass = DefaultListErrorCssClass;
      pDESPage.CheckBoxErrorCssClass = DefaultCheckBoxErrorCssClass;
      pDESPage.CheckBoxECCMode = DefaultCheckBoxECCMode;
      pDESPage.ControlErrorCssClass_Alt = DefaultControlErrorCssClass_Alt;
      pDESPage.ListErrorCssClass_Alt = DefaultListErrorCssClass_Alt;
      pDESPage.CheckBoxErrorCssClass_Alt = DefaultCheckBoxErrorCssClass_Alt;
      pDESPage.HiliteFieldsNearbyError = DefaultHiliteFieldsNearbyError;
      pDESPage.TextHiliteFieldsCssClass = DefaultTextHiliteFieldsCssClass;
      pDESPage.NonTextHiliteFieldsCssClass = DefaultNonTextHiliteFieldsCssClass;
      pDESPage.DetectJavaScript = DefaultDetectJavaScript;
      pDESPage.ValueWhenBlankMode = DefaultValueWhenBlankMode;
      pDESPage.AutoDisableValidators = DefaultAutoDisableValidators;
      pDESPage.WarningsConfirmOnSubmit = DefaultWarningsConfirmOnSubmit;
      pDESPage.WarningsConfirmTemplate = DefaultWarningsConfirmTemplate;
      pDESPage.WarningsConfirmTemplateLookupID = DefaultWarningsConfirmTemplateLookupID;
      pDESPage.WarningsConfirmLeadText = DefaultWarningsConfirmLeadText;
    } // end of ApplyConfigSettings
        
      
      /// <summary>
      /// Before you make the ASP.Net HttpContext.Server.Transfer call, invoke this first!
      /// It ensures that the DESPage object is terminated and loaded for the new page.
      /// </summary>
      static public void BeforeServerTransfer()
      {
        // Removing the cached object makes the next GetDESPage call build a new one for the page
        // that Server.Transfer creates.
        if (HttpContext.Current != null)
        {
          HttpContext.Current.Items.Remove("DESPage");
        }
      }
      /// <summary>
      /// After the ASP.Net HttpContext.Server.Transfer call, invoke AfterServerTransfer(this),
      /// passing the new page as the parameter.
      /// This prepares DES for the new page.
      /// </summary>
      /// <param name="pNewPage">
      /// A reference to the page created after Server.Transfer was invoked.
      /// </param>
      static public void AfterServerTransfer(Page pNewPage)
      {
        // On a postback the transferred page is the handler itself, so the normal owner check in
        // GetDESPage already fits and nothing is locked.
        if (HttpContext.Current != null && ! pNewPage.IsPostBack)
        {
          // forces the creation of the DESPage object and ensures it
          // is setup for this new page.
          DESPage vDESPage = GetDESPage();
          if (HttpContext.Current.Trace.IsEnabled) {
            HttpContext.Current.Trace.Write("Called AfterServerTransfer with the page class "+pNewPage.GetType().FullName);
            vDESPage.EnableTrace = true;
          }
          // Locking the owner stops GetDESPage from discarding this object when CurrentHandler is
          // still the page that did the transfer.
          vDESPage.OwnerPage = pNewPage;
          vDESPage.fOwnerPageLocked = true;
        }        
      }
      /// <summary>
      /// For anyone implementing a custom HttpHandler. They must use this method after
      /// they do Page.ProcessRequest. First, it hands the DESPage object off to the new
      /// created page.
      /// </summary>
      /// <param name="pNewPage"></param>
      static public void UsingAltHttpHandler(Page pNewPage)
      {
        // could not find an easy way to detect an HTTP Handler. It trips up during Page-Init.
        // Code is duplicate to AfterServerTransfer without the IsPostBack 
        if (HttpContext.Current != null)
        {
          // forces the creation of the DESPage object and ensures it
          // is setup for this new page.
          DESPage vDESPage = GetDESPage();
          if (HttpContext.Current.Trace.IsEnabled) {
            HttpContext.Current.Trace.Write("Called UsingAltHttpHandler with the page class "+pNewPage.GetType().FullName);
            vDESPage.EnableTrace = true;
          }
          // Unlike AfterServerTransfer, this runs on postbacks too, because a custom handler is
          // never the CurrentHandler page.
          vDESPage.OwnerPage = pNewPage;
          vDESPage.fOwnerPageLocked = true;
        }        
      }

#endregion

      #region Licensing

      protected static string fSuite_LicenseKey = "";
      protected static string fProfessionalValidation_LicenseKey = "";
      protected static string fMoreValidators_LicenseKey = "";
      protected static string fTextBoxes_LicenseKey = "";
      protected static string fDateAndTime_LicenseKey = "";
      protected static string fInteractivePages_LicenseKey = "";
      protected static string fInputSecurity_LicenseKey = "";

      static public string Suite_LicenseKey
      {
        get {
          return fSuite_LicenseKey;
        }
        set {
          fSuite_LicenseKey = value;
        }
      }
      static public string ProfessionalValidation_LicenseKey
      {
        get {
          return fProfessionalValidation_LicenseKey;
        }
        set {
          fProfessionalValidation_LicenseKey = value;
        }
      }
      static public string MoreValidators_LicenseKey
      {
        get {
          return fMoreValidators_LicenseKey;
        }
        set {
          fMoreValidators_LicenseKey = value;
        }
      }
      static public string TextBoxes_LicenseKey
      {
        get {
          return fTextBoxes_LicenseKey;
        }
        set {
          fTextBoxes_LicenseKey = value;
        }
      }
      static public string DateAndTime_LicenseKey
      {
        get {
          return fDateAndTime_LicenseKey;
        }
        set {
          fDateAndTime_LicenseKey = value;
        }
      }
      static public string InteractivePages_LicenseKey
      {
        get {
          return fInteractivePages_LicenseKey;
        }
        set {
          fInteractivePages_LicenseKey = value;
        }
      }
      static public string InputSecurity_LicenseKey
      {
        get {
          return fInputSecurity_LicenseKey;
        }
        set {
          fInputSecurity_LicenseKey = value;
        }
      }
      #endregion

      #region ==== Config ====
      internal static ConfigFile fConfig = null;
      protected static string fConfigFilePath = "";
      private static string fDefaultDataType = "";

      /// <summary>
      /// The config is loaded lazily on first access. Later accesses re-read the files only when
      /// ReadFilesIfChanged reports a change.
      /// </summary>
      internal static ConfigFile Config 
      {
        get {
          if (fConfig == null)
          {
            // The default data type is "String" when no data types are defined or one named
            // "String" exists. Otherwise it is the first key. For example, types "Integer" and
            // "Date" with no "String" make "Integer" the default.
            fConfig = GetConfig();
        
            // this replaces the default when data types are defined. By default, its "STRING".
            // If you have data types, the first one defined in DES.config becomes the default.
            if (fConfig.DataTypes.Count == 0  || fConfig.DataTypes.Find("String") != null )
              fDefaultDataType = "String";
            else
              fDefaultDataType = fConfig.DataTypes.Keys[0];
          } else
          {
            // Reload when any file changed.
            try {
              // A successful reload recomputes the default data type, because the first key or the
              // presence of "String" may have changed.
              if (fConfig.ReadFilesIfChanged(ConfigFilePath))
              {
                if (fConfig.DataTypes.Count == 0  || fConfig.DataTypes.Find("String") != null )
                  fDefaultDataType = "String";
                else
                  fDefaultDataType = fConfig.DataTypes.Keys[0];
                // rebuild the lookups.
                if (HttpContext.Current == null) {
                  // Lookups are rebuilt here only when there is no HttpContext.
                  StringLookup.ReConfigure();
                }
              }
            } catch (Exception e)
            {
              // HandleADMESettingsException rethrows everything except the design-mode exception.
              // Only that exception reaches the null return.
              HandleADMESettingsException(e, true);
              // Callers such as LoadDefaultsFromConfig treat a null Config as a failure.
              return null;
            }
          }
          return fConfig;
        }
      }

      public static string ConfigFilePath 
      {
        get {
          // The empty string marks "not yet resolved". A failed resolution leaves it empty, so the
          // next read tries again.
          if (fConfigFilePath == "")
          {
            try {
              // The folder comes from the DES_ConfigVirtualPath app setting, then from
              // DES_ConfigFilePath, then defaults to ~/DES/. The result always ends with a
              // directory separator.
              fConfigFilePath = MakeFilePath("~/DES/", "DES_ConfigVirtualPath", "DES_ConfigFilePath");
            } catch (Exception e)
            {
              HandleADMESettingsException(e, true);
            }
          }
          return fConfigFilePath;          
        }
        set {
          // Assigning a path to an already loaded config re-reads all files from the new location
          // immediately. Before first load, the new path is simply used by GetConfig.
          fConfigFilePath = value.Trim();
          if (fConfig != null)
            fConfig.ReadAllFiles(fConfigFilePath);
        }
      }
      
      internal static ConfigFile GetConfig()
      {
        // A ConfigFile is returned even when reading fails with the design-mode exception, so
        // design mode works with an empty config instead of null.
        ConfigFile vConfigFile = new ConfigFile();
        try {
          vConfigFile.ReadAllFiles(ConfigFilePath);
        } catch (Exception e)
        {
          HandleADMESettingsException(e, true);
        }
        return vConfigFile;
      } // end of GetConfig
      
      // Ensures the DES.config file has been loaded.
      protected static void LoadDefaultsFromConfig()
      {
        // Reading Config triggers the lazy load. This only throws when that load returned null.
        if (Config == null)
          throw new Exception("Could not create the object which holds DES.config file.");
        
      }  // end of LoadDefaultsFromConfig

      /// <summary>
      /// Set pThrowOthers to false to swallow every exception. The design-mode exception, either
      /// directly or as the inner exception, is always swallowed.
      /// </summary>
      protected static void HandleADMESettingsException(Exception pE, bool pThrowOthers)
      {
        if (pE is DESVSDesignModeException ||
            (pE.InnerException != null && pE.InnerException is DESVSDesignModeException))
        {
          // ignore. This is a red herring because of a bug in VS 2002
          return;
        }
        if (pThrowOthers)
          throw pE;
      } // end of HandleADMESettingsExecption

      /// <summary>
      /// Check if pObject resides in GarlaNia.DES assembly AND is not the same type as
      /// pTypeFromTypeOf's assembly.
      /// If both are true, throws a DESVSDesignModeException describing the issue. Typically
      /// this is an issue with Visual Studio 2002. GarlaNia.DES assembly is being shared
      /// with other assemblies in the Design-Mode environment.
      /// </summary>
      public static void CheckForVSDesignModeBug(object pObject, Type pTypeFromTypeOf)
      {
        // The check runs only without an HttpContext, so it never throws during a real request.
        if (pObject != null && HttpContext.Current == null)
        {
          //very likely Design Mode
          string vFN = pObject.GetType().Assembly.Location;
          // The mismatch is detected by comparing the two assembly file locations
          // case-insensitively, with pObject coming from a file ending in garlania.des.dll.
          if (vFN.ToLower().EndsWith("garlania.des.dll")
            && CaseInsensitiveComparer.Default.Compare(pObject.GetType().Assembly.Location, pTypeFromTypeOf.Assembly.Location) != 0)
          {
            // The designer message is set before throwing, so the designer can show a readable
            // explanation while the exception is filtered by HandleADMESettingsException.
            BaseDESDesigner.fDesignModeErrorMessage = "Unable to load the custom.des.config file due to a problem with Visual Studio.\n\nThis is not a severe problem as it only affects design mode's ability to show features setup in custom.des.config. You can continue to work with it.\n\nIf you want a remedy, Visual Studio needs its caches cleared. Here's how:\n\n1. Switch all open forms from design mode to their HTML view.\n\n2. Run the Build;Clean Solution command.\n\n3. Restart Visual Studio.\n\n4. Run the Build;Rebuild Solution command.";

            throw new DESVSDesignModeException("Visual Studio needs its caches cleared through the Clean Solution command, a restart, and a Rebuild. Classtype: "+pTypeFromTypeOf.FullName);
          }
        }
      }
      #endregion

      #region  ==== DataTypes ====

      /// <summary>
      /// Return the collection of data types defined in the configuration settings.
      /// </summary>
      public static DESTypeConverterCollection DataTypes
      {
        get {
          return Config.DataTypes;
        }
      }
      /// <summary>
      /// Return a clone of the named DataType from the
      /// configuration settings. You can configure
      /// a default value for this property (ResidualValue on
      /// DataTypeCheck, Format on DataTypeString) and it will be
      /// applied to the cloned object.
      /// </summary>
      /// <returns>Null if the name can't be found.</returns>
      /// <param name="pName">A case-insensitive string.</param>
      public static DESTypeConverter GetDataTypeByName(string pName)
      {
        // Find is case-insensitive per the summary. The clone lets callers change the result
        // without altering the shared instance held by the config.
        DESTypeConverter vDT = DataTypes.Find(pName);
        if (vDT != null) {
          vDT = (DESTypeConverter) vDT.Clone();
        }
        return vDT;
      }
     
      /// <summary>
      /// Get the default data type, defined by the first data type
      /// listed in the DES.config, unless that type is "STRING". This
      /// value cannot be set.
      /// </summary>
      internal static string DefaultDataType
      {
        get {
          // Set only as a side effect of loading or reloading Config. It stays "" until Config has
          // been read once.
          return fDefaultDataType;
        }
      }
      
      #endregion
      
      #region ==== ErrorFormatters ====

      
      /// <summary>
      /// Return the collection of ErrorFormatters defined in the DES.config file
      /// </summary>
      public static ErrorFormatterCollection ErrorFormatters
      {
        get {
          return Config.ErrorFormatters;
        }
      }
      
      /// <summary>
      /// Creates a clone of the named BaseErrorFormatter and
      /// returns it. If not found, returns null.
      /// <param name="pName">An ErrorFormatterSkinID in the form of a property list (names="values")</param>
      /// </summary>
      public static BaseErrorFormatter GetErrorFormatterByName(string pName)
      {
        // First, do I have a Skin Id with overrides?
        string vOverrides = "";
        // The original text is kept for the error message, because pName is trimmed below.
        string vOrigErrorFormatterSkinID = pName;
        // match "Hyperlink {Text="Show error"}"
        if (pName.EndsWith("}"))
        {
          // Overrides are the text between the first '{' and the final '}'. For "Text {A='1'}"
          // (length 12) vI is 5, so Substring(6, 5) gives "A='1'" and the name becomes "Text"
          // after trimming spaces.
          int vI = pName.IndexOf('{');
          if (vI == -1)
            throw new ArgumentException("The ErrorFormatterSkinID "+pName+" is incorrectly formatted. It has a } at the end, but not a { prior to that.");
          vOverrides = pName.Substring(vI+1, pName.Length-(vI+2));
          // make pName exclude the {} and spaces at the end.
          pName = pName.Substring(0, vI);
          pName = pName.TrimEnd(' ') ;
        }
        // Formatters defined in the config file take precedence over the built-in names below, so
        // a config entry called "Text" replaces the built-in TextErrorFormatter.
        BaseErrorFormatter vEF = ErrorFormatters.Find(pName);
        if (vEF != null)
        {
          vEF = (BaseErrorFormatter)vEF.Clone();
        }
        else
        {
          // if named predefined objects, we will try that.
          switch (pName.ToLower())
          {
            // Built-in names are matched after lowercasing, so matching is case-insensitive. Each
            // formatter accepts both a friendly name and its class name.
            case "text":
            case "texterrorformatter":
              vEF = new TextErrorFormatter();
              break;
            case "image with alert box":          
            case "alertimageerrorformatter":    
              vEF = new AlertImageErrorFormatter();
              break;
            case "image with tooltip":
            case "tooltipimageerrorformatter":
              vEF = new TooltipImageErrorFormatter();
              break;
            case "hyperlink with alert box":
            case "hyperlinkerrorformatter":
              vEF = new HyperLinkErrorFormatter();
              break;
            case "popupview":
            case "popuperrorformatter":
            {
              // Without MoreValidatorsFound the popup names fall through with a null result, just
              // like an unknown name.
              if (ProductLicensing.MoreValidatorsFound)
                vEF = new PopupErrorFormatter();              
              break;
            }
          }
        }
        // Overrides are applied to the clone or new instance, never to the shared config object.
        // Errors are reported, so a bad override throws a DESException naming the skin ID.
        if (vEF != null && vOverrides.Length > 0) 
        {
          // apply the values in the overrides to the object
          ParseControlProperties(vEF, vOverrides, true, "the ErrorFormatterSkinID with the value \""+vOrigErrorFormatterSkinID+"\"");
          
        }
        return vEF;
      }    
      #endregion

      #region  ==== Conditions ====
      
      public static NamedConditionsCollection Conditions 
      {
        get {
          return Config.Conditions;
        }
      }

      /// <summary>
      /// Return the BaseCondition object built by the condition's ProjectItem, a NamedCondition.
      /// </summary>
      /// <param name="pName">The value of the ProjectItem property in the Condition object.</param>
      public static BaseCondition GetConditionByName(string pName)
      {
        // The clone keeps callers from changing the shared condition held by the config
        // collection.
        BaseCondition vBC = Config.Conditions.Find(pName);
        if (vBC != null) {
          vBC = (BaseCondition) vBC.Clone();
        }
        return vBC;
      }
      #endregion

      #region  ==== PopupViews ====

      /// <summary>
      /// A collection of ErrorMessagePopupViews found in DES.config
      /// </summary>
      public static PopupViewList ErrorMessagePopupViews
      {
        get {
          return Config.ErrorMessagePopupViews;
        }
      }
      /// <summary>
      /// Return the ErrorMessagePopupView instance which has the matching name.
      /// </summary>
      public static ErrorMessagePopupView GetErrorMessagePopupViewByName(string pName)
      {
        // Returns null both when the name is missing and when the entry is not an
        // ErrorMessagePopupView.
        return ErrorMessagePopupViews.Find(pName) as ErrorMessagePopupView;
      }
      /// <summary>
      /// A collection of HintPopupViews found in DES.config
      /// </summary>
      public static PopupViewList HintPopupViews
      {
        get {
          return Config.HintPopupViews;
        }
      }
      /// <summary>
      /// Return the HintPopupView instance which has the matching name.
      /// </summary>
      public static HintPopupView GetHintPopupViewByName(string pName)
      {
        // Returns null both when the name is missing and when the entry is not a HintPopupView.
        return HintPopupViews.Find(pName) as HintPopupView;
      }
      #endregion

      #region ==== CCs ====
      public static Hashtable CreditCards
      {
        get {
          return Config.CreditCards;
        }
      }
      #endregion

      #region ==== ControlServices ====
      public static ThirdPartyControls ThirdPartyControls {
        get
        {
          return Config.ThirdPartyControls;
        }
      }

      public static ArrayList ThirdPartyControlDataTypes 
      {
        get
        {
          return Config.ThirdPartyControlDataTypes;
        }

      }
      #endregion
        
      #region  ==== RegEx ====
      public static string FindRegExPattern(string pNameOfPattern) 
      {
        // Patterns are looked up by exact Hashtable key. A missing name yields "" rather than
        // null, so callers can test Length.
        string vItem = Config.RegExPatterns[pNameOfPattern];
        if (vItem == null)  return "";
         
        return vItem;
      }      
      #endregion
                
      #region ==== RSCs ====
      public static RequiredSelectionControls RequiredSelectionControls
      {
        get {
          return Config.RequiredSelectionControls;
        }
      }
      #endregion

      #region ==== ControlHookupMethods ====
      [Obsolete("Use GetChildMethods. This is no longer supported.", false)]
      public static Hashtable ControlHookupMethods
      {
        get {
          return Config.ControlHookupMethods;
        }
      }
      /// <summary>
      /// Retrieves the name of the Method defined in DES.config. This replaces
      /// the need for an if...then...else set of controls in our code.
      /// </summary>
      /// <param name="pControl">The control with the GetChildMethod we are looking for</param>
      /// <returns>The name of the method or "" if not found</returns>
      [Obsolete("Use FindGetChildMethod. This is no longer supported.", false)]
      public static string FindControlHookupMethod(Control pControl)
      {
        Hashtable vHash = ControlHookupMethods;
        // The lookup uses the exact runtime Type, so a subclass of a listed control does not
        // match.
        object vItem = vHash[pControl.GetType()];
        if ( vItem != null)
          return (string) vItem;
        return "";
      }
      #endregion

    protected static TypeCollection fControlsWithContainers = null;

    /// <summary>
    /// A collection of control types that group multiple WebControls and have a custom 
    /// container. This is built in.
    /// </summary>
    public static TypeCollection ControlsWithContainers 
    { 
          get { 
            // The list is built once on first use and shared afterwards.
            if (fControlsWithContainers == null) {
              fControlsWithContainers = new TypeCollection();
              fControlsWithContainers.Add(typeof(RadioButton));
              fControlsWithContainers.Add(typeof(CheckBox));
            }
            return fControlsWithContainers; 
          }    
    }
    
    /// <summary>
    /// Checks if pControl is represented by multiple WebControls and a custom 
    /// container around them.
    /// </summary>
    public static bool IsControlWithContainer(System.Web.UI.Control pControl) { 
      // Match decides, given the control's runtime type, whether the control is a RadioButton or
      // CheckBox style control with its own container.
      return ControlsWithContainers.Match(pControl.GetType());
    }

    
    #region  ==== GetChildMethods
    /// <summary>
    /// Gets the contents of the GetChildMethods collection defined in DES.config.
    /// Each key is the name of a control type. The value is the name of a method
    /// defined in DES.config. The method has the argument (Control pControl) and it returns
    /// the control that is actually within the Control pControl.
    /// This enables us to get to the child control inside the composite control
    /// so we can read and write properties to it.
    /// </summary>
    public static Hashtable GetChildMethods {
      get {
        return Config.GetChildMethods;
      }
    }
    /// <summary>
    /// Retrieves the name of the Method defined in DES.config. This replaces
    /// the need for an if...then...else set of controls in our code.
    /// </summary>
    /// <param name="pControl">The control with the GetChildMethod we are looking for</param>
    /// <returns>The name of the method or "" if not found</returns>
    public static string FindGetChildMethod(Control pControl)
    {
      Hashtable vHash = GetChildMethods;
      // Keys are Type objects, so matching is on the control's exact runtime type, not its base
      // classes. A missing entry yields "".
      object vItem = vHash[pControl.GetType()];
      if ( vItem != null)
        return (string) vItem;
      return "";
    }
    
    #endregion
  
      
      #region  ==== Defaults ====

      /// <summary>
      /// These fields hold the built-in defaults. Setters below replace them app-wide, and
      /// ApplyConfigSettings copies many of them onto each new DESPage.
      /// </summary>
      protected static int fDefaultBlinkTime = 1000;
      protected static BlinkMode fDefaultBlinkOnChange = BlinkMode.Off;
      protected static BlinkMode fDefaultBlinkOnSubmit = BlinkMode.Off;
      protected static bool fDefaultFocusOnChange = false;
      protected static bool fDefaultFocusOnSubmit = false;
      protected static bool fDefaultFocusAfterAlert = false;
      protected static bool fDefaultShowAlertOnChange = false;
      protected static bool fDefaultShowAlertOnSubmit = false;
      protected static int fDefaultDelayAlertOnSubmitCount = 0;
      protected static bool fDefaultChangeStyleOnControlsWithError = false;
      /// <summary>
      /// A leading "+" is part of the built-in value and is kept as is.
      /// </summary>
      protected static string fDefaultControlErrorCssClass = "+DESVALFieldWithError";
      protected static string fDefaultListErrorCssClass = "+DESVALListWithError";
      protected static string fDefaultCheckBoxErrorCssClass = "+DESVALCheckBoxWithError";
      protected static int fDefaultCheckBoxECCMode = 0;
      protected static string fDefaultControlErrorCssClass_Alt = "+DESVALFieldWithErrorAlt";
      protected static string fDefaultListErrorCssClass_Alt = "+DESVALListWithErrorAlt";
      protected static string fDefaultCheckBoxErrorCssClass_Alt = "+DESVALCheckBoxWithErrorAlt";
      protected static bool fDefaultHiliteFieldsNearbyError = false;
      protected static string fDefaultTextHiliteFieldsCssClass = "+DESVALTextHiliteFields";
      protected static string fDefaultNonTextHiliteFieldsCssClass = "+DESVALNonTextHiliteFields";
      protected static string fDefaultAlertTemplate = "Please correct these errors:\n{0}";
      protected static string fDefaultAlertTemplateLookupID = "";
      /// <summary>
      /// "#" and "*" in lead text are replaced with incrementing numbers, so "#. " produces "1. ",
      /// "2. " and so on.
      /// </summary>
      protected static string fDefaultAlertErrorLeadText = "#. ";
      protected static bool fDefaultAlertErrorListStyle = true;
      protected static bool fDefaultAlertShowsSummaryMessage = true;
      protected static bool fDefaultWarningsConfirmOnSubmit = false;
      protected static string fDefaultWarningsConfirmTemplate = "Are you sure you want to submit the page with these issues remaining?\n\n{0}";
      protected static string fDefaultWarningsConfirmTemplateLookupID = "";
      protected static string fDefaultWarningsConfirmLeadText = "#. ";
      protected static string fDefaultLabelTokenCssClass = "DESVALLabelToken";
      protected static string fDefaultPropertyTokenCssClass = "DESVALPropertyToken";
      protected static string fDefaultRuntimeTokenCssClass = "DESVALRuntimeToken";
      protected static string fDefaultSummaryLabelTokenCssClass = "DESVALSummaryLabelToken";
      protected static string fDefaultSummaryPropertyTokenCssClass = "DESVALSummaryPropertyToken";
      protected static string fDefaultSummaryRuntimeTokenCssClass = "DESVALSummaryRuntimeToken";
      protected static string fDefaultImageErrorFormatterImageURL = "{APPEARANCE}Validation/ValErrorIcon.GIF";
      protected static string fDefaultImageErrorFormatterImageAltText = "";
      protected static bool fDefaultAutoHideRequiredFieldMarkers = false;
      protected static string fDefaultRequiredFieldMarkerText = "&nbsp;{IMAGE}";
      protected static string fDefaultRequiredFieldImageURL = "{APPEARANCE}Validation/RequiredDot.GIF";
      protected static string fDefaultRequiredFieldImageAltText = "*";
      protected static string fDefaultRequiredFieldsDescriptionText = "Fields marked{MARKER} require an entry.";
      protected static string fDefaultRequiredFieldToolTip = "";
      protected static string fDefaultRequiredFieldMarkerTextLookupID = "";
      protected static string fDefaultRequiredFieldsDescriptionTextLookupID = "";
      protected static string fDefaultRequiredFieldToolTipLookupID = "";
      protected static string fDefaultConfirmMessage = "";
      protected static string fDefaultConfirmMessageLookupID = "";
      protected static string fDefaultConfirmMessageGroup = "";
      protected static SubmitOrderType fDefaultSubmitOrder = SubmitOrderType.ConfirmCustomValidate;
      protected static NoErrorFormatterMode fDefaultNoErrorFormatterMode = NoErrorFormatterMode.Off;
      protected static string fDefaultNoErrorFormatterText = "";
      protected static string fDefaultNoErrorFormatterTextLookupID = "";
      protected static string fDefaultNoErrorFormatterCssClass = "";
      protected static string fDefaultNoErrorFormatterImageURL = "";
      protected static string fDefaultNoErrorFormatterImageAltText = "";
      protected static string fDefaultErrorMessagePopupViewName = "LtRed-Small";
      protected static string fDefaultErrorMessagePopupViewBodyImageUrl = "{APPEARANCE}/Validation/BigValErrorIcon.GIF";
      protected static bool fDefaultDetectJavaScript = true;
      protected static string fDefaultValueWhenBlankCssClass = "";
      protected static ValueWhenBlankMode fDefaultValueWhenBlankMode = ValueWhenBlankMode.RemoveBoth;
      protected static HintsShowErrors fDefaultHintsShowErrors = HintsShowErrors.Hint;
      protected static string fDefaultHintsShowErrorsCssClass = "";
      protected static string fDefaultHintsShowErrorsCssClass2 = "";
      protected static string fDefaultHintsShowErrorsSeparator = "&nbsp;";
      protected static string fDefaultHintsShowTextCounterSeparator = "<br />";
      protected static string fDefaultHintPopupViewName = "LtYellow-Small";
      protected static string fDefaultHintPopupViewBodyImageUrl = "";
      protected static string fDefaultToolTipPopupViewName = "ToolTip-Small";
      protected static bool fDefaultToolTipsAsHints = true;
      protected static string fDefaultIncrementButtonURL = "{APPEARANCE}Shared/UpArrow1.GIF";
      protected static string fDefaultDecrementButtonURL = "{APPEARANCE}Shared/DnArrow1.GIF";
      protected static int fDefaultAutoRepeatSpeed1 = 500;
      protected static int fDefaultAutoRepeatSpeed2 = 250;
      protected static ClientSideCreatesHTML fDefaultClientSideCreatesHTMLOnPage = ClientSideCreatesHTML.EventScripts;
      protected static ClientSideCreatesHTML fDefaultClientSideCreatesHTMLPopup = ClientSideCreatesHTML.BrowserLoads;
      protected static int fDefaultPopupOnMouseOverDelay = 500;
      protected static bool fDefaultAutoDisableValidators = true;
      protected static bool fButtonsSkipPostBackEventsWhenInvalid = true;
      protected static int fMinimumOpaquePercent = 90;
      protected static int fMaximumOpaquePercent = 100;
      protected static int fOpaqueFadeDelay = 2000;
      protected static bool fDefaultEnableToolTipsUsePopupViews = false;
      protected static int fToolTipShowDelay = 500;
      protected static int fToolTipHideDelay = 300;
      protected static bool fToolTipHideOnClick = false;
      protected static bool fToolTipHideOnTyping = false;
      
      /// <summary>DefaultBlinkTime - Amount of time you want a blink effect to show</summary>
      public static int DefaultBlinkTime
      {
        get {
          // Reading a default first ensures the config is loaded, so a value set while loading the
          // config is returned instead of the built-in one.
          if (fConfig == null)
            LoadDefaultsFromConfig();
          return fDefaultBlinkTime;
        }
        set {
          fDefaultBlinkTime = value;
        }
      }
      
      /// <summary>DefaultBlinkOnChange - type of blink mode to use when the blink effect is in effect.</summary>
      public static BlinkMode DefaultBlinkOnChange 
      {
        get {
          if (fConfig == null)
            LoadDefaultsFromConfig();
          return fDefaultBlinkOnChange;
        }
        set {
          fDefaultBlinkOnChange = value;
        }
      }
      
      /// <summary>The Automatic Blink Mode when a submit happens. It applies to DESPage/BlinkOnSubmit</summary>
      public static BlinkMode DefaultBlinkOnSubmit 
      {
        get {
          if (fConfig == null)
            LoadDefaultsFromConfig();
          return fDefaultBlinkOnSubmit;
        }
        set {
          fDefaultBlinkOnSubmit = value;
        }
      }
      
      /// <summary>DefaultFocusOnChange - if true, the focus goes to the control that has changed.</summary>
      public static bool DefaultFocusOnChange 
      {
        get {
          if (fConfig == null)
            LoadDefaultsFromConfig();
          return fDefaultFocusOnChange;
        }
        set {
          fDefaultFocusOnChange = value;
        }
      }
      
      /// <summary>The Automatic Focus when a submit happens. DefaultFocusOnSubmit.</summary>
      public static bool DefaultFocusOnSubmit 
      {
        get {
          if (fConfig == null)
            LoadDefaultsFromConfig();
          return fDefaultFocusOnSubmit;
        }
        set {
          fDefaultFocusOnSubmit = value;
        }
      }
      
      /// <summary>The focus switches to a field after the alert has appeared. Only happens if ShowAlertOnSubmit is true.</summary>
      public static bool DefaultFocusAfterAlert 
      {
        get {
          if (fConfig == null)
            LoadDefaultsFromConfig();
          return fDefaultFocusAfterAlert;
        }
        set {
          fDefaultFocusAfterAlert = value;
        }
      }
      
      /// <summary>ShowAlertOnChange - Shows the alert as the user enters data that has an error</summary>
      public static bool DefaultShowAlertOnChange 
      {
        get {
          if (fConfig == null)
            LoadDefaultsFromConfig();
          return fDefaultShowAlertOnChange;
        }
        set {
          fDefaultShowAlertOnChange = value;
        }
      }
      
      /// <summary>After the Submit button is pushed, DES.js is able to show an alert containing a list of the errors that were found.</summary>
      public static bool DefaultShowAlertOnSubmit 
      {
        get {
          if (fConfig == null)
            LoadDefaultsFromConfig();
          return fDefaultShowAlertOnSubmit;
        }
        set {
          fDefaultShowAlertOnSubmit = value;
        }
      }
      /// <summary>DefaultDelayAlertOnSubmitCount - once in the validation process after the submit, the alert and focus only happens once. ShowAlertOnSubmitCount defines the number of times submit validation occurs before the alert and focus shift gets shown.</summary>
      public static int DefaultDelayAlertOnSubmitCount
      {
        get {
          if (fConfig == null)
            LoadDefaultsFromConfig();
          return fDefaultDelayAlertOnSubmitCount;
        }
        set {
          fDefaultDelayAlertOnSubmitCount = value;
        }
      }
      
      public static bool DefaultChangeStyleOnControlsWithError {
        get {
          // Unlike most getters here, this one does not force the config to load.
          return fDefaultChangeStyleOnControlsWithError;
        }
        set {
          fDefaultChangeStyleOnControlsWithError = value;
        }
      }
      public static string DefaultControlErrorCssClass {
        get {
          if (fConfig == null)
            LoadDefaultsFromConfig();
          return fDefaultControlErrorCssClass;
        }
        set {
          // Class names are trimmed, so stray spaces in config or code do not end up in the class
          // attribute.
          fDefaultControlErrorCssClass= value.Trim();
        }
      }
      public static string DefaultListErrorCssClass {
        get {
          if (fConfig == null)
            LoadDefaultsFromConfig();
          return fDefaultListErrorCssClass;
        }
        set {
          fDefaultListErrorCssClass= value.Trim();
        }
      }
      public static string DefaultCheckBoxErrorCssClass {
        get {
          if (fConfig == null)
            LoadDefaultsFromConfig();
          return fDefaultCheckBoxErrorCssClass;
        }
        set {
          fDefaultCheckBoxErrorCssClass= value.Trim();
        }
      }
      
      /// <summary>How the CSS apply to CheckBoxLists. 0 = apply to all controls, 1 = apply just the one that's calling it. 2 = try to apply to one - unless there is only one CheckBox in a group, then apply to all.</summary>
      public static int DefaultCheckBoxECCMode {
        get {
          if (fConfig == null)
            LoadDefaultsFromConfig();
          return fDefaultCheckBoxECCMode;
        }
        set {
          // Values outside 0 to 2 are ignored without an error, and the previous mode stays in
          // effect.
          if (value >=0 && value <= 2)
            fDefaultCheckBoxECCMode = value;
        }
      }
      
      public static string DefaultControlErrorCssClass_Alt {
        get {
          if (fConfig == null)
            LoadDefaultsFromConfig();
          return fDefaultControlErrorCssClass_Alt;
        }
        set {
          fDefaultControlErrorCssClass_Alt= value.Trim();
        }
      }
      public static string DefaultListErrorCssClass_Alt {
        get {
          if (fConfig == null)
            LoadDefaultsFromConfig();
          return fDefaultListErrorCssClass_Alt;
        }
        set {
          fDefaultListErrorCssClass_Alt= value.Trim();
        }
      }
      public static string DefaultCheckBoxErrorCssClass_Alt {
        get {
          if (fConfig == null)
            LoadDefaultsFromConfig();
          return fDefaultCheckBoxErrorCssClass_Alt;
        }
        set {
          fDefaultCheckBoxErrorCssClass_Alt= value.Trim();
        }
      }
      public static bool DefaultHiliteFieldsNearbyError {
        get {
          return fDefaultHiliteFieldsNearbyError;
        }
        set {
          fDefaultHiliteFieldsNearbyError = value;
        }
      }
      public static string DefaultTextHiliteFieldsCssClass {
        get {
          if (fConfig == null)
            LoadDefaultsFromConfig();
          return fDefaultTextHiliteFieldsCssClass;
        }
        set {
          fDefaultTextHiliteFieldsCssClass = value.Trim();
        }
      }
      
      public static string DefaultNonTextHiliteFieldsCssClass {
        get {
          if (fConfig == null)
            LoadDefaultsFromConfig();
          return fDefaultNonTextHiliteFieldsCssClass;
        }
        set {
          fDefaultNonTextHiliteFieldsCssClass = value.Trim();
        }
      }
      
      /// <summary>Use {0} for the list of errors.</summary>
      public static string DefaultAlertTemplate
      {
        get {
          if (fConfig == null)
            LoadDefaultsFromConfig();
          return fDefaultAlertTemplate;
        }
        set {
          // Not trimmed, so leading or trailing newlines in the template are kept.
          fDefaultAlertTemplate = value;
        }
      }
      
      public static string DefaultAlertTemplateLookupID
      {
        get {
          if (fConfig == null)
            LoadDefaultsFromConfig();
          return fDefaultAlertTemplateLookupID;
        }
        set {
          fDefaultAlertTemplateLookupID = value.Trim();
        }
      }
      
      // Examples: "#. "  comes out as "1. ", "2. ", etc. "• " makes dots.
      // Actually, the # and * get replaced with incrementing numbers.  Otherwise its used literally
      public static string DefaultAlertErrorLeadText
      {
        get {
          if (fConfig == null)
            LoadDefaultsFromConfig();
          return fDefaultAlertErrorLeadText;
        }
        set {
          // Not trimmed, because trailing spaces separate the number from the message, as in "#.
          // ".
          fDefaultAlertErrorLeadText = value;
        }
      }
      
      public static bool DefaultAlertErrorListStyle
      {
        get {
          if (fConfig == null)
            LoadDefaultsFromConfig();
          return fDefaultAlertErrorListStyle;
        }
        set {
          fDefaultAlertErrorListStyle = value;
        }
      }
      
      // The summary message comes at the front of the list of errors.
      public static bool DefaultAlertShowsSummaryMessage
      {
        get {
          if (fConfig == null)
            LoadDefaultsFromConfig();
          return fDefaultAlertShowsSummaryMessage;
        }
        set {
          fDefaultAlertShowsSummaryMessage = value;
        }
      }
      
      /// <summary>
      /// Indicates the Form should be submitted only if there are no issues with any fields.
      /// Uses DefaultWarningsConfirmXXX properties.
      /// </summary>
      public static bool DefaultWarningsConfirmOnSubmit
        {
        get {
          return fDefaultWarningsConfirmOnSubmit;
        }
        set {
          fDefaultWarningsConfirmOnSubmit = value;
        }
      }
      /// <summary>
      /// When DefaultWarningsConfirmOnSubmit is true, presents this message along with a list
      /// of all warnings.
      /// </summary>
      public static string DefaultWarningsConfirmTemplate
        {
        get {
          return fDefaultWarningsConfirmTemplate;
        }
        set {
          fDefaultWarningsConfirmTemplate = value.Trim();
        }
      }
      public static string DefaultWarningsConfirmTemplateLookupID
        {
        get {
          return fDefaultWarningsConfirmTemplateLookupID;
        }
        set {
          fDefaultWarningsConfirmTemplateLookupID = value.Trim();
        }
      }
      
      /// <summary>
      /// Defines the lead text used whenever showing a list of error warnings.
      /// If it contains "*" or "#", is replaced with an automatic list.
      /// </summary>
      public static string DefaultWarningsConfirmLeadText
      {
        get {
          return fDefaultWarningsConfirmLeadText;
        }
        set {
          // Not trimmed, for the same reason as DefaultAlertErrorLeadText.
          fDefaultWarningsConfirmLeadText = value;
        }
      }
      
      /// <summary>A CSS class defined in a style sheet for the token with "LABEL:"</summary>
      public static string DefaultLabelTokenCssClass
      {
        get {
          return fDefaultLabelTokenCssClass;
        }
        set {
          fDefaultLabelTokenCssClass = value.Trim();
        }
      }
      
      /// <summary>A CSS class defined in a style sheet for the token with "PROPERTY:"</summary>
      public static string DefaultPropertyTokenCssClass
      {
        get {
          return fDefaultPropertyTokenCssClass;
        }
        set {
          fDefaultPropertyTokenCssClass = value.Trim();
        }
      }
      
      /// <summary>A CSS class defined in a style sheet for the token with "RUNTIMEDATA:"</summary>
      public static string DefaultRuntimeTokenCssClass
      {
        get {
          return fDefaultRuntimeTokenCssClass;
        }
        set {
          fDefaultRuntimeTokenCssClass = value.Trim();
        }
      }

      /// <summary>DefaultSummaryLabelTokenCssClass - A CSS class defined in a style sheet for the token with "LABEL:" in summary messages</summary>
      public static string DefaultSummaryLabelTokenCssClass
      {
        get {
          return fDefaultSummaryLabelTokenCssClass;
        }
        set {
          fDefaultSummaryLabelTokenCssClass = value.Trim();
        }
      }
      /// <summary>A CSS class defined in a style sheet for the token with "PROPERTY:" in summary messages</summary>
      public static string DefaultSummaryPropertyTokenCssClass
      {
        get {
          return fDefaultSummaryPropertyTokenCssClass;
        }
        set {
          fDefaultSummaryPropertyTokenCssClass = value.Trim();
        }
      }

      /// <summary>A CSS class defined in a style sheet for the token with "RUNTIMEDATA:" in summary messages</summary>
      public static string DefaultSummaryRuntimeTokenCssClass
      {
        get {
          return fDefaultSummaryRuntimeTokenCssClass;
        }
        set {
          fDefaultSummaryRuntimeTokenCssClass = value.Trim();
        }
      }

      public static string DefaultImageErrorFormatterImageURL 
      {
        get {
          return fDefaultImageErrorFormatterImageURL;
        }
        set {
          fDefaultImageErrorFormatterImageURL = value.Trim();
        }
      }
      
      public static string DefaultImageErrorFormatterImageAltText
      {
        get {
          return fDefaultImageErrorFormatterImageAltText;
        }
        set {
          fDefaultImageErrorFormatterImageAltText = value.Trim();
        }
      }
      
      /// <summary>True if the Required Field Markers should be hidden when the Controls Formatted have the Visible property set to false.</summary>
      public static bool DefaultAutoHideRequiredFieldMarkers
      {
        get {
          return fDefaultAutoHideRequiredFieldMarkers;
        }
        set {
          fDefaultAutoHideRequiredFieldMarkers = value;
        }
      }
      
      /// <summary>How &lt;% RFM %&gt; &lt;% RFI %&gt; should render.</summary>
      public static string DefaultRequiredFieldMarkerText
      {
        get {
          if (fConfig == null) LoadDefaultsFromConfig();
          return fDefaultRequiredFieldMarkerText;
        }
        set {
          fDefaultRequiredFieldMarkerText = value.Trim();
        }
      }
      
      public static string DefaultRequiredFieldImageURL
      {
        get {
          if (fConfig == null) LoadDefaultsFromConfig();
          return fDefaultRequiredFieldImageURL;
        }
        set {
          fDefaultRequiredFieldImageURL = value.Trim();
        }
      }
      
      public static string DefaultRequiredFieldImageAltText
      {
        get {
          if (fConfig == null) LoadDefaultsFromConfig();
          return fDefaultRequiredFieldImageAltText;
        }
        set {
          fDefaultRequiredFieldImageAltText = value.Trim();
        }
      }
      
      public static string DefaultRequiredFieldsDescriptionText
      {
        get {
          if (fConfig == null) LoadDefaultsFromConfig();
          return fDefaultRequiredFieldsDescriptionText;
        }
        set {
          fDefaultRequiredFieldsDescriptionText = value.Trim();
        }
      }
      
      public static string DefaultRequiredFieldToolTip
      {
        get {
          if (fConfig == null) LoadDefaultsFromConfig();
          return fDefaultRequiredFieldToolTip;
        }
        set {
          fDefaultRequiredFieldToolTip = value.Trim();
        }
      }
      
      /// <summary>The lookup ID into the StringLookup class to find the DefaultRequiredFieldMarkerText text.</summary>
      public static string DefaultRequiredFieldMarkerTextLookupID
      {
        get {
          if (fConfig == null) LoadDefaultsFromConfig();
          return fDefaultRequiredFieldMarkerTextLookupID;
        }
        set {
          fDefaultRequiredFieldMarkerTextLookupID = value.Trim();
        }
      }
      
      /// <summary>The lookup ID into the StringLookup class to find the DefaultRequiredFieldsDescriptionText text.</summary>
      public static string DefaultRequiredFieldsDescriptionTextLookupID
      {
        get {
          if (fConfig == null) LoadDefaultsFromConfig();
          return fDefaultRequiredFieldsDescriptionTextLookupID;
        }
        set {
          fDefaultRequiredFieldsDescriptionTextLookupID = value.Trim();
        }
      }
      
      /// <summary>The lookup ID into the StringLookup class to find the DefaultRequiredFieldToolTip text.</summary>
      public static string DefaultRequiredFieldToolTipLookupID
      {
        get {
          if (fConfig == null) LoadDefaultsFromConfig();
          return fDefaultRequiredFieldToolTipLookupID;
        }
        set {
          fDefaultRequiredFieldToolTipLookupID = value.Trim();
        }
      }
      
      /// <summary>
      /// DefaultConfirmMessage - if not "", presents a confirm dialog when the Submit button is pushed. This is the template for the message.
      /// Cancel prevents the form submittal. OK accepts it.
      /// </summary>
      public static string DefaultConfirmMessage
      {
        get {
          if (fConfig == null) LoadDefaultsFromConfig();
          return fDefaultConfirmMessage;
        }
        set {
          fDefaultConfirmMessage = value.Trim();
        }
      }
      /// <summary>
      /// DefaultConfirmMessageLookupID - The lookup ID into the StringLookup class to find the message. If this is "", then we use DefaultConfirmMessage. But if this is not "" and the lookup text is found, we use that text..
      /// </summary>
      public static string DefaultConfirmMessageLookupID
      {
        get {
          if (fConfig == null) LoadDefaultsFromConfig();
          return fDefaultConfirmMessageLookupID;
        }
        set {
          fDefaultConfirmMessageLookupID = value.Trim();
        }
      }
      
      public static string DefaultConfirmMessageGroup
      {
        get {
          if (fConfig == null) LoadDefaultsFromConfig();
          return fDefaultConfirmMessageGroup;
        }
        set {
          fDefaultConfirmMessageGroup = value.Trim();
        }
      }
            
      public static SubmitOrderType DefaultSubmitOrder
      {
        get {
          if (fConfig == null) LoadDefaultsFromConfig();
          return fDefaultSubmitOrder;
        }
        set {
          fDefaultSubmitOrder = value;
        }
      }
      
      #region  NoErrorFormatters
      public static NoErrorFormatterMode DefaultNoErrorFormatterMode
      {
        get {
          return fDefaultNoErrorFormatterMode;
        }
        set {
          // a conversion
          if (value == NoErrorFormatterMode.Default)
            fDefaultNoErrorFormatterMode = NoErrorFormatterMode.Off;
          else
            fDefaultNoErrorFormatterMode = value;
        }
      }
      
      public static string DefaultNoErrorFormatterText
      {
        get {
          return fDefaultNoErrorFormatterText;
        }
        set {
          fDefaultNoErrorFormatterText = value.Trim();
        }
      }
      public static string DefaultNoErrorFormatterTextLookupID
      {
        get {
          return fDefaultNoErrorFormatterTextLookupID;
        }
        set {
          fDefaultNoErrorFormatterTextLookupID = value.Trim();
        }
      }
      public static string DefaultNoErrorFormatterCssClass
      {
        get {
          return fDefaultNoErrorFormatterCssClass;
        }
        set {
          fDefaultNoErrorFormatterCssClass = value.Trim();
        }
      }
      public static string DefaultNoErrorFormatterImageURL 
      {
        get {
          return fDefaultNoErrorFormatterImageURL;
        }
        set {
          fDefaultNoErrorFormatterImageURL = value.Trim();
        }
      }
      public static string DefaultNoErrorFormatterImageAltText
      {
        get {
          return fDefaultNoErrorFormatterImageAltText;
        }
        set {
          fDefaultNoErrorFormatterImageAltText = value.Trim();
        }
      }
      #endregion
      
      #region  Popups
      
      public static string DefaultErrorMessagePopupViewName
      {
        get {
          return fDefaultErrorMessagePopupViewName;
        }
        set {
          fDefaultErrorMessagePopupViewName = value.Trim();
        }
      }
      
      public static string DefaultErrorMessagePopupViewBodyImageUrl
      {
        get {
          return fDefaultErrorMessagePopupViewBodyImageUrl;
        }
        set {
          fDefaultErrorMessagePopupViewBodyImageUrl = value.Trim();
        }
      }
      #endregion
      
      #region  ValueWhenBlank
      public static bool DefaultDetectJavaScript 
      {
        get {
          return fDefaultDetectJavaScript;
        }
        set {
          fDefaultDetectJavaScript = value;
        }
      }
      /// <summary>CSS class to apply to the controls when the prompt value is in effect</summary>
      public static string DefaultValueWhenBlankCssClass
      {
        get {
          return fDefaultValueWhenBlankCssClass;
        }
        set {
          fDefaultValueWhenBlankCssClass = value.Trim();
        }
      }    
      /// <summary>Remove the ValueWhenBlank value when what mode during postback?</summary>
      public static ValueWhenBlankMode DefaultValueWhenBlankMode
      {
        get {
          return fDefaultValueWhenBlankMode;
        }
        set {
          fDefaultValueWhenBlankMode = value;
        }
      }    
      
      #endregion
      
      #region  WebControl and HintFormatter
      public static HintsShowErrors DefaultHintsShowErrors {
        get {
            return fDefaultHintsShowErrors;
        }
        set {
            fDefaultHintsShowErrors = value;
        }
      }
      
      public static string DefaultHintsShowErrorsCssClass {
        get {
            return fDefaultHintsShowErrorsCssClass;
        }
        set {
            fDefaultHintsShowErrorsCssClass = value.Trim();
        }
      }
      public static string DefaultHintsShowErrorsCssClass2 {
        get {
            return fDefaultHintsShowErrorsCssClass2;
        }
        set {
            fDefaultHintsShowErrorsCssClass2 = value.Trim();
        }
      }
      public static string DefaultHintsShowErrorsSeparator {
        get {
          return fDefaultHintsShowErrorsSeparator;
        }
        set {
          // Not trimmed, so a separator made of spaces or markup is kept exactly.
          fDefaultHintsShowErrorsSeparator = value;
        }
      }
      public static string DefaultHintsShowTextCounterSeparator {
        get {
          return fDefaultHintsShowTextCounterSeparator;
        }
        set {
          fDefaultHintsShowTextCounterSeparator = value;
        }
      }
      public static string DefaultHintPopupViewName {
        get {
            return fDefaultHintPopupViewName;
        }
        set {
            fDefaultHintPopupViewName = value.Trim();
        }
      }
      public static string DefaultHintPopupViewBodyImageUrl {
        get {
            return fDefaultHintPopupViewBodyImageUrl;
        }
        set {
            fDefaultHintPopupViewBodyImageUrl = value.Trim();
        }
      }      
      #endregion ToolTip
      #region  WebControl and ToolTipFormatter

      public static string DefaultToolTipPopupViewName {
        get {
            return fDefaultToolTipPopupViewName;
        }
        set {
            fDefaultToolTipPopupViewName = value.Trim();
        }
      }

      public static bool DefaultToolTipsAsHints {
        get {
            return fDefaultToolTipsAsHints;
        }
        set {
            fDefaultToolTipsAsHints = value;
        }
      }
      
      #endregion
      
      #region  Spin
      
      public static string DefaultIncrementButtonURL
      {
        get {
            return fDefaultIncrementButtonURL;
        }
        set {
            fDefaultIncrementButtonURL = value.Trim();
        }
      }

      public static string DefaultDecrementButtonURL
      {
        get {
            return fDefaultDecrementButtonURL;
        }
        set {
            fDefaultDecrementButtonURL = value.Trim();
        }
      }
      
    /// <summary>In milliseconds, the amount of time before the speed repeating mouse gesture switches to the faster speed</summary>
    public static int DefaultAutoRepeatSpeed1
    {
      get {
        return fDefaultAutoRepeatSpeed1;
      }
      set {
        // Zero and negative values throw, because these are repeat intervals in milliseconds.
        if (value > 0)
          fDefaultAutoRepeatSpeed1 = value;
        else
          throw new System.ArgumentException("DefaultAutoRepeatSpeed1 must be greater than 0.");
      }
    }

    /// <summary>In milliseconds, the second speed of the speed repeating mouse gesture</summary>
    public static int DefaultAutoRepeatSpeed2
    {
      get {
        return fDefaultAutoRepeatSpeed2;
      }
      set {
        if (value > 0)
          fDefaultAutoRepeatSpeed2 = value;
        else
          throw new System.ArgumentException("DefaultAutoRepeatSpeed2 must be greater than 0.");
      }
    }

    #endregion
       
    #region Serverside
      
      /// <summary> Indicates whether the browser should generate the HTML in response to an event or at page load- together with the JavaScript or in multiple events</summary>
      public static ClientSideCreatesHTML DefaultClientSideCreatesHTMLOnPage {
        get {
          return fDefaultClientSideCreatesHTMLOnPage;
        }
        set {
          fDefaultClientSideCreatesHTMLOnPage = value;
        }
      }

      /// <summary> Indicates whether the browser should generate the HTML in response to an event- together with the JavaScript or in multiple events</summary>
      public static ClientSideCreatesHTML DefaultClientSideCreatesHTMLPopup {
        get {
          return fDefaultClientSideCreatesHTMLPopup;
        }
        set {
          fDefaultClientSideCreatesHTMLPopup = value;
        }
      }

      /// <summary> The millisecond value of how long to wait after the mouse makes `mouseover` before popping up ErrorMessagePopupViews and HintPopupViews when property PopupStyle is UseMouseOver.</summary>
      public static int DefaultPopupOnMouseOverDelay
      {
        get {
          return fDefaultPopupOnMouseOverDelay;
        }
        set {
          // Zero is allowed and means no delay. Negative values throw.
          if (value <0)
            throw new System.ArgumentException("DefaultPopupOnMouseOverDelay must be 0 or higher.");
          fDefaultPopupOnMouseOverDelay = value;
        }
      }
    #endregion
    
    #region Validation
    /// <summary>
    /// If true, DES will automatically disable (turn host property Enabled to false) any validator
    /// that is disabled by the Validator Action's RequestToDo property being BeingEnabled is False. This 
    /// guarantees disabled validators will not be found by IsValid and Page.Validate.
    /// </summary>
    public static bool DefaultAutoDisableValidators {
      get {
        return fDefaultAutoDisableValidators;
      }
      set {
        fDefaultAutoDisableValidators = value;
      }
    }
    /// <summary>
    /// If true, Buttons which respond to server-side 
    /// events (not just Submit and Image controls) will run server-side 
    /// OnClick and OnCommand events if the page is Valid.
    /// </summary>
    public static bool ButtonsSkipPostBackEventsWhenInvalid {
      get {
        return fButtonsSkipPostBackEventsWhenInvalid;
      }
      set {
        fButtonsSkipPostBackEventsWhenInvalid = value;
      }
    }
    #endregion
    #region Opaque Popups
    /// <summary>
    /// A value used to globally define the minimum opacity of popup panels and tooltips. Individual objects can set their own
    /// values as well. 90 = 90% opaque.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100), Category("Effects"),
    DefaultValue(90),
    Description("When UseOpaqueEffect is true, this is the value of opacity used. Opacity has a range between 10 and 99, which represents a percentage of opacity. 100 is solid. 0 is transparent.")]
    public static int MinimumOpaquePercent {
      get {
        return fMinimumOpaquePercent;
      }
      set {
        // The minimum must be 10 to 99 and the maximum 10 to 100. The setters do not check that
        // the minimum stays below the maximum.
        if (value > 99 || value < 10)
          throw new System.ArgumentException("MinimumOpaquePercent must be between 10 and 99. 100 is solid.");        
        fMinimumOpaquePercent = value;
      }
    }
    /// <summary>
    /// A value used to globally define the maximum opacity of popup panels and tooltips. Individual objects can set their own
    /// values as well. 100 = solid, opaque, no transparency
    /// </summary>      
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100), Category("Effects"),
    DefaultValue(100),
    Description("When UseOpaqueEffect is true, this is the value of opacity used. Opacity has a range between 10 and 99, which represents a percentage of opacity. 100 is solid. 0 is transparent.")]
    public static int MaximumOpaquePercent {
      get {
        return fMaximumOpaquePercent;
      }
      set {
        if (value > 100 || value < 10)
          throw new System.ArgumentException("MaximumOpaquePercent must be between 10 and 100. 100 is solid.");
        fMaximumOpaquePercent = value;
      }
    }
    /// <summary>
    /// A value used to know how long the transition should be going to solid in MaximumOpaquePercent mode.
    /// </summary>
    public static int OpaqueFadeDelay {
      get {
        return fOpaqueFadeDelay;
      }
      set {
        // A value of 0 is allowed.
        if (value < 0)
          throw new System.ArgumentException("OpaqueFadeDelay must be 0 or higher.");        
        fOpaqueFadeDelay = value;
      }
    }
    #endregion
    #region ToolTip
    public static bool DefaultEnableToolTipsUsePopupViews {
      get {
        return fDefaultEnableToolTipsUsePopupViews;
      }
      set {
        fDefaultEnableToolTipsUsePopupViews = value;
      }
    }
    public static int ToolTipShowDelay {
      get {
        return fToolTipShowDelay;
      }
      set {
        if (value < 0)
          throw new System.ArgumentException("The ToolTipShowDelay property must be 0 or higher.");
        fToolTipShowDelay = value;
      }
    }
    public static int ToolTipHideDelay {
      get {
        return fToolTipHideDelay;
      }
      set {
        if (value < 0)
          throw new System.ArgumentException("The ToolTipHideDelay property must be 0 or higher.");
        fToolTipHideDelay = value;
      }
    }
    /// <summary>
    /// True to make tooltips hide when the user clicks the mouse. This has no effect if ClientSideCreatesHTMLOnPage is Server.
    /// </summary>
    public static bool ToolTipHideOnClick {
      get {
        return fToolTipHideOnClick;
      }
      set {
        fToolTipHideOnClick = value;
      }
    }
    /// <summary>
    /// True to make tooltips hide when the user types a keyboard letter
    /// </summary>
    public static bool ToolTipHideOnTyping {
      get {
        return fToolTipHideOnTyping;
      }
      set {
        fToolTipHideOnTyping = value;
      }
    }
    #endregion
    #region Form Data Change Monitor
    static protected bool fDefaultChangeMonitorEnabled = false;
    public static bool DefaultChangeMonitorEnabled {
      get {
        return fDefaultChangeMonitorEnabled;
      }
      set {
        fDefaultChangeMonitorEnabled = value;
      }
    }
    static protected bool fDefaultChangeMonitorUseValidationGroups = true;
    public static bool DefaultChangeMonitorUseValidationGroups {
      get {
        return fDefaultChangeMonitorUseValidationGroups;
      }
      set {
        fDefaultChangeMonitorUseValidationGroups = value;
      }
    }
    static protected bool fDefaultChangeMonitorClearIfAllValid = false;
    public static bool DefaultChangeMonitorClearIfAllValid {
      get {
        return fDefaultChangeMonitorClearIfAllValid;
      }
      set {
        fDefaultChangeMonitorClearIfAllValid = value;
      }
    }
    static protected string fEmailAddressValidationRegEx = @"^([\w\.!#\$%\-+.'_]+@[A-Za-z0-9\-]+(\.[A-Za-z0-9\-]{2,})+)";
    public static string EmailAddressValidationRegEx {
      get {
        return fEmailAddressValidationRegEx;
      }
      set {
        fEmailAddressValidationRegEx = value;
      }
    }
    #endregion
    #region AutoHint
    static protected bool fDefaultChangeMonitor_MonitorKeystrokes = true;

    public static bool DefaultChangeMonitor_MonitorKeystrokes {
      get {
        return fDefaultChangeMonitor_MonitorKeystrokes;
      }
      set {
        fDefaultChangeMonitor_MonitorKeystrokes = value;
      }
    }
    /// <summary>
    /// Identifies the default mode DataEntry controls should use with their AutoHint property if
    /// the default mode ("") is applied.
    /// Both are really activated by the AutoHint object.
    /// </summary>
    static AutoHintStyle fDefaultAutoHintStyle = AutoHintStyle.HintFormatter;
    public static AutoHintStyle DefaultAutoHintStyle {
      get {
        return fDefaultAutoHintStyle;
      }
      set {
        //a conversion
        if (value == AutoHintStyle.Default)
          fDefaultAutoHintStyle = AutoHintStyle.HintFormatter;
        else
          fDefaultAutoHintStyle = value;
      }
    }
    #endregion

#endregion

#region  ==== Paths ====
    
    static protected BaseDESDesigner.DESBmpMode fShowDESBmp = BaseDESDesigner.DESBmpMode.All;
    static public BaseDESDesigner.DESBmpMode ShowDESBmp
    {
      get {
        return fShowDESBmp;
      }
      set {
        fShowDESBmp = value;
      }
    }
    /// <summary>
    /// Lists every public static property that is both readable and writable. Read-only and
    /// write-only properties and anything whose name contains "LicenseKey" are left out, so keys
    /// never appear in the report.
    /// </summary>
    static public string DescribeProperties(bool pHTML) {
      StringBuilder vReport = new StringBuilder(2000);
      PropertyInfo[] vProps = typeof(Globals).GetProperties(BindingFlags.Static| BindingFlags.Public);
      object vValue;
      if (pHTML) {
        vReport.Append("<table>");
        foreach (PropertyInfo vProp in vProps) {
          if (vProp.CanRead && vProp.CanWrite && vProp.Name.IndexOf("LicenseKey") == -1) {
            vReport.Append("<tr><td>");
            // Getters run here, so building the report can trigger the lazy config load.
            vValue = vProp.GetValue(null, null);
            vReport.Append(vProp.Name);
            vReport.Append("</td><td>");
            if (vValue != null)
              vReport.Append(HttpUtility.HtmlEncode(vValue.ToString()));
            else
              vReport.Append("null");
            vReport.Append("</td></tr>");
          }
        }
        vReport.Append("</table>");
      } else {
        foreach (PropertyInfo vProp in vProps) {
          if (vProp.CanRead && vProp.CanWrite && vProp.Name.IndexOf("LicenseKey") == -1) {
            vValue = vProp.GetValue(null, null);
            vReport.Append(vProp.Name);
            vReport.Append(": ");
            // Values are HTML-encoded in the plain-text format too, so "<br />" shows as "&lt;br
            // /&gt;".
            if (vValue != null)
              vReport.Append(HttpUtility.HtmlEncode(vValue.ToString()));
            else
              vReport.Append("null");
            vReport.Append("\n");
          }
        }
      }
      return vReport.ToString();
    }

      /// <summary>
      /// No longer used. Use StyleSheetManager.DefaultStyleSheetVAMCompatible. 
      /// This still work this as a SET operation, assigning the value to DefaultStyleSheetVAMCompatible. 
      /// It always returns "" when performing a GET operation.
      /// </summary>
      [Obsolete("Replaced by StyleSheetManager.DefaultStyleSheetVAMCompatible. This name still works for SET but not for GET.", false)]
      public static string DefaultStyleSheetFileUrl {
        get {
          // The getter always returns "". Only the setter still has an effect.
          return "";
        }
        set {
          StyleSheetManager.SetDefaultUrl(StyleSheetFiles.VAMCompatible, value);
        }
      }

      [Obsolete("The locations of scripts have changed from VAM to DES. Contact tech support to determine the name, file, and setup for a particular script.", true)]
      public static void RegisterGlobalScriptFile(System.Web.UI.Page pPage)
      {
      } // end of RegisterGlobalScriptFile

      [Obsolete("The locations of scripts have changed from VAM to DES. Contact tech support to determine the name, file, and setup for a particular script.", true)]
      public static void RegisterExtendedValidationScriptFile(System.Web.UI.Page pPage)
      {
      } // end of RegisterExtendedValidationScriptFile
      
      [Obsolete("The locations of scripts have changed from VAM to DES. Contact tech support to determine the name, file, and setup for a particular script.", true)]
      public static void RegisterFieldStateScriptFile(System.Web.UI.Page pPage)
      {
      } // end of RegisterFieldStateScriptFile

      [Obsolete("The locations of scripts have changed from VAM to DES. Contact tech support to determine the name, file, and setup for a particular script.", true)]
      public static void RegisterDataTypeTextBoxScriptFile(System.Web.UI.Page pPage)
      {
      } // end of RegisterDataTypeTextBoxScriptFile
      
      [Obsolete("The locations of scripts have changed from VAM to DES. Contact tech support to determine the name, file, and setup for a particular script.", true)]
      public static void RegisterSpinScriptFile(System.Web.UI.Page pPage)
      {
      } // end of RegisterSpinScriptFile
      
      [Obsolete("The locations of scripts have changed from VAM to DES. Contact tech support to determine the name, file, and setup for a particular script.", true)]
      public static void RegisterSpecialValidationScriptFile(System.Web.UI.Page pPage)
      {
      } // end of RegisterSpecialValidationScriptFile
      
      [Obsolete("The locations of scripts have changed from VAM to DES. Contact tech support to determine the name, file, and setup for a particular script.", true)]
      public static void RegisterMultiSegDataEntryScriptFile(System.Web.UI.Page pPage)
      {
      } // end of RegisterDSMultiSegDataEntryScriptFile
      
      [Obsolete("The locations of scripts have changed from VAM to DES. Contact tech support to determine the name, file, and setup for a particular script.", true)]
      public static void RegisterHintScriptFile(System.Web.UI.Page pPage)
      {
      } // end of RegisterHintScriptFile
      
      [Obsolete("The locations of scripts have changed from VAM to DES. Contact tech support to determine the name, file, and setup for a particular script.", true)]
      public static void RegisterBlinkScriptFile(System.Web.UI.Page pPage)
      {
      } // end of RegisterBlinkScriptFile
      
      [Obsolete("The locations of scripts have changed from VAM to DES. Contact tech support to determine the name, file, and setup for a particular script.", true)]
      public static void RegisterCalcScriptFile(System.Web.UI.Page pPage)
      {
      } // end of RegisterCalcScriptFile

      [Obsolete("The locations of scripts have changed from VAM to DES. Contact tech support to determine the name, file, and setup for a particular script.", true)]
      public static void RegisterCallbackScriptFile(System.Web.UI.Page pPage)
      {
      } // end of RegisterCallbackScriptFile
      
      [Obsolete("The locations of scripts have changed from VAM to DES. Contact tech support to determine the name, file, and setup for a particular script.", true)]
      public static void RegisterAJAXScriptFile(System.Web.UI.Page pPage)
      {
      } // end of RegisterAJAXScriptFile
      #region  Paths

      /// <summary>
      /// Only URLs starting with "~" are changed. "~/x" becomes UrlToWebApp + "x". An app path
      /// containing a backslash is treated as a file path: slashes become backslashes and "~\" is
      /// replaced.
      /// </summary>
      public static string ApplyAppPath(string pURL)
      {
        // if its virtual path, use the apppath
        if (pURL.StartsWith("~")) {
          string vAppPath = (ADMESettings.UrlToWebApp);
          if (vAppPath.IndexOf("\\") != -1) {
            // in desktop app, we use backslashes for file access hence we need to replace backslashes as well
            pURL = pURL.Replace("/", "\\");
            pURL = pURL.Replace("~\\", vAppPath);
          } else
            pURL = pURL.Replace("~/", vAppPath);
          return pURL;
        } else
          return pURL;
      }
      
      /// <summary>
      /// Returns a physical directory ending with a separator. The pVirtualKey setting is mapped
      /// first. If it is absent, pFilePathKey is used as is, and if that is also absent,
      /// pDefaultAppUrl is mapped.
      /// </summary>
      public static string MakeFilePath(string pDefaultAppUrl, string pVirtualKey, string pFilePathKey)
      {
        string vVirtualPath = ADMESettings.AppSettings[pVirtualKey];
        if (vVirtualPath == null)
        {
          vVirtualPath = ADMESettings.AppSettings[pFilePathKey];
          if (vVirtualPath == null)
            vVirtualPath = ADMESettings.MapPath(pDefaultAppUrl);
        } else {
          if ( HttpContext.Current != null  ) {
            // A file: URI is turned into a local path, because Server.MapPath expects a virtual
            // path.
            if (vVirtualPath.StartsWith(Uri.UriSchemeFile)) {
              Uri vUri = new Uri(vVirtualPath);
              vVirtualPath = vUri.LocalPath;
            } else
              vVirtualPath = HttpContext.Current.Server.MapPath(vVirtualPath);
          } else {
            // built into code
            if (vVirtualPath.StartsWith(Uri.UriSchemeFile)) {
              Uri vUri = new Uri(vVirtualPath);
              vVirtualPath = vUri.LocalPath;
            }
            // Without an HttpContext, even a path converted from a file: URI is passed on to
            // ADMESettings.MapPath.
            vVirtualPath = ADMESettings.MapPath(vVirtualPath);
          }
        }

        string vResult = vVirtualPath;
        // A trailing separator lets callers append file names directly.
        if (!vResult.EndsWith(Path.DirectorySeparatorChar.ToString()))
          vResult += Path.DirectorySeparatorChar.ToString();

        return vResult;
      }

      public const string cDefaultToken = "{DEFAULT}";
      public const string cDataEntrySuiteFolderName = "DES";
      public const string cDefaultAppearancesPath = "~/DES/Appearance/";
      public const string cAppearanceToken = "{APPEARANCE}";
      
      private static string fAppearancePath = null;
      /// <summary>
      /// Specify an entire URL pointing towards the base of the appearance structure. Its used when you use app-wide
      /// customizations this way. To support appearance-based customization, this value
      /// overrides what's in Appearance property in most cases.
      /// This is defined in the application config file
      /// </summary>
      public static string AppearancePath
      {
        get {
          // Null means "not yet read". When the app setting is absent, "" is cached, so the
          // setting is read only once.
          if (fAppearancePath == null)
          {
            string vAppearancePath = ADMESettings.AppSettings["DES_AppearanceVirtualPath"];
            if (vAppearancePath != null)
            {
              // Goes through the setter so a trailing "/" is added. For example "~/Skins" becomes
              // "~/Skins/".
              AppearancePath = vAppearancePath;
            }
            else
            {
              fAppearancePath = "";
            }
          }
          return fAppearancePath;
        }
        set {
          if (value.EndsWith("/"))
            fAppearancePath = value;
          else
            fAppearancePath = value + "/";
        }
      }

      /// <summary>
      /// The regex matches cDefaultAppearancesPath at the start of a URL, case-insensitively, so
      /// ConvertUrlWithSiteRoot can swap in AppearancePath.
      /// </summary>
      private static Regex fDefaultAppearancesPathRE = new Regex("^"+Regex.Escape(cDefaultAppearancesPath), RegexOptions.IgnoreCase);

      /// <summary>
      /// Generates the url for GetFiles.aspx. See GetFilesWebFormUrl. Don't use this.
      /// </summary>
      protected static string fGetFilesWebFormUrl = "";
      /// <summary>
      /// Once true, the GetFiles URL comes from settings or code rather than the built-in handler,
      /// and the web.config handler check is skipped.
      /// </summary>
      internal static bool fCustomGetFilesWebFormUrl = false;
      /// <summary>
      /// Find the actual url that should be used to generate a URL for GetFiles.aspx.
      /// This variable is readonly unless DES_UsingHttpHandler appsetting is true.
      /// It is cached and not meant to change per user request. Any changes should
      /// be done by setting the AppSettings value or IDENTIFYING DES_UsingHttpHandler
      /// = false during application startup.
      /// </summary>
      public static string GetFilesWebFormUrl
      {
        // Resolved once and cached. An empty value triggers the resolution again.
        get {
          //fCustomGetFilesWebFormUrl is required. Otherwise if the developer alters GetFilesWebFormUrl,
          //the HttpHandler is turned off and the above code runs again. Bug.
          if (fGetFilesWebFormUrl == null || fGetFilesWebFormUrl.Length == 0)
          {
            try {
              // An explicit DES_GetFilesVirtualPath setting wins over everything else and is made
              // absolute with ApplyAppPath.
              fGetFilesWebFormUrl = ADMESettings.AppSettings["DES_GetFilesVirtualPath"];
              if (fGetFilesWebFormUrl == null)
              {
                // AJAXWorker will be asked to create GetFiles.aspx. We have to make sure the developer
                // hasn't customized GetFilesVirutalPath
                if (!fCustomGetFilesWebFormUrl && ADMESettings.AppSettings["DES_DisableHttpHandlerCheck"] == null)
                {
                  try {
                    bool vHandlerFound = false;
                    string vHandlerName = GetFilesHandlerName;
                    object vSection = System.Web.Configuration.WebConfigurationManager.GetSection("system.web/httpHandlers");
                    if (vSection != null && vSection is System.Web.Configuration.HttpHandlersSection)
                    {
                      System.Web.Configuration.HttpHandlersSection vHSection = (System.Web.Configuration.HttpHandlersSection) vSection;
                      if (vHSection != null) 
                      {
                        //in case the web.config has some <remove path="xyz"> commands
                        foreach (System.Web.Configuration.HttpHandlerAction vItem in vHSection.Handlers) 
                        {
                          // Paths are compared exactly, including case.
                          if (vItem.Path == vHandlerName)
                          {
                            vHandlerFound = true;
                            break;
                          }
                        }
                      }
                    }
                    // When no handler is registered, the code falls back to a GetFiles.aspx file
                    // instead of the handler name.
                    if (! vHandlerFound)
                    {
                      // switch to old mode - expect the developer to set it to a new GetFiles.aspx
                      fCustomGetFilesWebFormUrl = true;
                    }
                  } catch (System.Security.SecurityException)
                  {
                    // If reading configuration is not permitted, the handler is assumed to be
                    // present.
                    fCustomGetFilesWebFormUrl = false;
                  }            
                }
                if (! fCustomGetFilesWebFormUrl)
                {
                  // The handler URL is the handler name under the app root. For example
                  // "DESGetFiles.aspx" becomes UrlToWebApp + "DESGetFiles.aspx".
                  fGetFilesWebFormUrl = ApplyAppPath("~/"+GetFilesHandlerName);
                  fUsingHttpHandler = true;
                }  else
                {
                  // In fallback mode, GetFiles.aspx is expected in the DES config folder, or in
                  // ~/DES/ when no folder is configured.
                  fGetFilesWebFormUrl = ADMESettings.AppSettings["DES_ConfigVirtualPath"];
                  if (fGetFilesWebFormUrl != null)
                  {
                    if (!fGetFilesWebFormUrl.EndsWith("/"))
                      fGetFilesWebFormUrl += "/";
                    fGetFilesWebFormUrl = ApplyAppPath(fGetFilesWebFormUrl+"GetFiles.aspx");
                    fCustomGetFilesWebFormUrl = true;
                  } else {
                    fGetFilesWebFormUrl = ApplyAppPath("~/DES/GetFiles.aspx");
                  }
                }
              }
              else {
                // we must force an absolute URL. ADMS in some cases has a host alias
                // like http://localhost/40228x/ 
                fGetFilesWebFormUrl = Globals.ApplyAppPath(fGetFilesWebFormUrl);
                fCustomGetFilesWebFormUrl = true;              
              }
            } catch (Exception e)
            {
              HandleADMESettingsException(e, true);
            }
          }
          return fGetFilesWebFormUrl;
        }
        set {
          // Any assigned value marks the URL as custom, so the handler check never overrides it.
          fGetFilesWebFormUrl = value.Trim() ;
          fCustomGetFilesWebFormUrl = true;
        }
      }

      /// <summary>
      /// Generates the name for the GetFiles HttpHandler. See GetFilesHandlerName. Don't use this.
      /// </summary>      
      protected static string fGetFilesHandlerName = null;
      /// <summary>
      /// Return the name of the HttpHandler that supports GetFilesWebFormUrl.
      /// </summary>
      public static string GetFilesHandlerName
      {
        get {
          if (fGetFilesHandlerName == null)
          {
            // The DES_GetFilesHandlerName app setting overrides the built-in name
            // "DESGetFiles.aspx". The value is read once and cached.
            fGetFilesHandlerName = ADMESettings.AppSettings["DES_GetFilesHandlerName"];
            if (fGetFilesHandlerName == null)
              fGetFilesHandlerName = "DESGetFiles.aspx";
          }
          return fGetFilesHandlerName;                 
        }
        set {
          fGetFilesHandlerName = value.Trim();
        }
      }
      private static bool fUsingHttpHandler = false;      
      /// <summary>See GetFilesHandlerName. Don't use this.</summary>
      public static bool UsingHttpHandler {
        // True only after GetFilesWebFormUrl has resolved to the handler URL. It stays false until
        // that getter runs.
        get { return fUsingHttpHandler; }
      }
      
      /// <summary>
      /// Defines the directory that contains the license files. The default location is ~/DES/Licenses/.
      /// </summary>
      protected static string fLicenseFilePath = "";
      /// <summary>
      /// Get the actual directory path with a trailing separator
      /// </summary>
      public static string LicenseFilePath 
      {
        get {
          // Resolved lazily. The DES_LicenseVirtualPath setting is tried first, then
          // DES_LicenseFilePath, then ~/DES/Licenses/.
          if (fLicenseFilePath.Length == 0)
            fLicenseFilePath = MakeFilePath("~/DES/Licenses/", "DES_LicenseVirtualPath", "DES_LicenseFilePath");

          return fLicenseFilePath;
        }
        set {
          fLicenseFilePath = value.Trim();
        }
      }
      #endregion

      /// <summary>
      /// "" stays "". Anything after "|" (a stashed pixel size) is removed. "{APPEARANCE}" becomes
      /// "~/DES/Appearance/", then a custom AppearancePath replaces that prefix, and finally "~" is
      /// resolved. For example "{APPEARANCE}Validation/X.GIF" becomes
      /// "~/DES/Appearance/Validation/X.GIF" before the app path is applied.
      /// </summary>
      public static string ConvertUrlWithSiteRoot(string pUrl)
      {
        if (pUrl.Length == 0)
          return "";
        // remove any custom pixel sizing of the image (when there is one, we stash the value in the URL).
        int vI = pUrl.IndexOf("|");
        if (vI > -1)
          pUrl = pUrl.Substring(0, vI);
        // replace the {APPEARANCE} token with the default appearance path
        if (pUrl.IndexOf(cAppearanceToken) > -1)
        {
          pUrl = pUrl.Replace(cAppearanceToken, Globals.cDefaultAppearancesPath);
          // The token may already be followed by "/", which produces a double slash, so every "//"
          // is collapsed to "/".
          if (pUrl.IndexOf("//") >-1)
            pUrl = pUrl.Replace("//", "/");
        }
        // this check improves performance
        if (AppearancePath.Length >0)
          pUrl = fDefaultAppearancesPathRE.Replace(pUrl, AppearancePath);         
        return ApplyAppPath(pUrl);
      }

      public static string GetDefaultAppearancePath()
      {
        // Reads the field directly, so the DES_AppearanceVirtualPath setting is not consulted
        // unless AppearancePath has been read before.
        if (fAppearancePath == null || fAppearancePath.Length == 0)
          return ADMESettings.UrlToWebApp + "DES/appearance/";
        else
          return fAppearancePath;
      }

      public static string FindID(Control pControl, string pID)
      {
        // id's that reside in another naming container always require the entire server ID.
        // In other cases, ASP.NET uses the ID directly, but
        // we require the ClientID. Why? Because ClientIDs conform directly to how the IDs
        // are written out to the HTML source. We tried to be consistent and use ClientIDs all the time.
        // And the more we used ClientIDs, we couldn't support one without the other.
        string vResult = "";
        // An empty ID yields "" without searching. An ID that cannot be found also yields "".
        if (pID != "")
        {
          Control vParent = FindControlByID(pControl, pID);
          if (vParent != null)
            vResult = vParent.ClientID;
        }
        return vResult;
      }
      
      public static Control FindControlByID(Control pControl, string pID)
      {
        // if the desktop app is being run, at least the first time on the current web page,
        // we cannot detect the current namingcontainer.
        // BaseControl.FindControl calls us now.
        Control vResult = null;
        if (pID != "")
        {
          // The search starts at pControl's naming container, or at the Page when there is none.
          // It then walks outward one naming container at a time until FindControl succeeds or the
          // top is reached.
          Control vParent = pControl.NamingContainer;
          if (vParent == null)
          {
            vParent = pControl.Page;
          }
          while (vResult == null && vParent != null)
          {            
            Control vFound = vParent.FindControl(pID);
            if (vFound !=  null)
              vResult = vFound; // ignore if same, just go with it.
            else
            {
              vParent = vParent.Parent;
              // if its a naming container, treat it as the new parent. Otherwise use its naming container.
              if (vParent != null && ! (vParent is INamingContainer))
                vParent = vParent.NamingContainer;
            }
          }
        }
        return vResult;
      }
      
      /// <summary>
      /// Similar to Control.FindControl except it takes a parent control instead of a
      /// NamingContainer control and pID can be to a non-Server Control object.
      /// </summary>
      public static Control FindChildControlByID(Control pParentControl, string pID)
      {
        // Only direct children are searched, and IDs are compared case-insensitively. The first
        // match wins.
        foreach(Control iControl in pParentControl.Controls)
        {
          //don't use the indexer on the ControlCollection. it ignores non-ServerControls.
          if (CaseInsensitiveComparer.Default.Compare(pID, iControl.ID) == 0)
            return iControl;
        }
        return null;
      }

      /// <summary>
      /// Escapes single quotes so the string can be used inside a JavaScript string
      /// delimited by single quotes.
      /// </summary>
      public static string PrepJavaScriptString(string pOrig)
      {
        // Only single quotes are escaped. Backslashes and line breaks are left as they are.
        return pOrig.Replace("'", @"\'");
      }
      
      /// <summary>
      /// Convert a color enum value to its string value.
      /// </summary>
      /// <param name="pColor">A color, usually from a ControlStyle object</param>
      public static string GetWebColor(Color pColor)
      {
        // An empty color yields "", so callers can skip the style entirely.
        if (pColor.IsEmpty)
          return "";
        // This is the HTML name for the color, which Color.Name spells "LightGray".
        if (pColor == Color.LightGray)
          return "LightGrey";
        else if (pColor.IsNamedColor)
          return pColor.Name;
        else 
          return "#"+pColor.Name.ToUpper().Substring(2,6);
      }
      
      /// <summary>
      /// Using a ControlStyle, this returns a value suitable for applying to the
      /// Style property. 
      /// Individual items are seperated by semicolons.
      /// </summary>
      /// <param name="pControlStyle">A ControlStyle object</param>
      public static string GetStyles(Style pControlStyle)
      {
        StringBuilder vResult = new StringBuilder(200);
        // Each entry is preceded by the delimiter, which stays "" until the first entry is
        // written, so the result never starts or ends with ";". For example
        // "color:Red;width:100px".
        string vDelim = "";
        if (pControlStyle.BackColor != Color.Empty)
        {
          vResult.Append("background-color:");
          vResult.Append(GetWebColor(pControlStyle.BackColor));
          vDelim = ";";
        }
        if (pControlStyle.BorderColor != Color.Empty)
        {
          vResult.Append(vDelim);
          vResult.Append("border-color:");
          vResult.Append(GetWebColor(pControlStyle.BorderColor));
          vDelim = ";";
        }
        if (pControlStyle.BorderStyle != BorderStyle.NotSet)
        {
          vResult.Append(vDelim);
          vResult.Append("border-style:");
          vResult.Append(pControlStyle.BorderStyle.ToString().ToLower());
          vDelim = ";";
        }
        if (pControlStyle.BorderWidth != Unit.Empty)
        {
          vResult.Append(vDelim);
          vResult.Append("border-width:");
          vResult.Append(pControlStyle.BorderWidth.ToString());
          vDelim = ";";
        }
        
        FontInfo vF = pControlStyle.Font;
        if (vF.Bold)
        {
          vResult.Append(vDelim);
          vResult.Append("font-weight:bold");
          vDelim = ";";
        }
        if (vF.Italic)
        {
          vResult.Append(vDelim);
          vResult.Append("font-style:italic");
          vDelim = ";";
        }
        if (vF.Names.Length> 0)
        {
          vResult.Append(vDelim);
          vResult.Append("font-family:");
          for (int vI=0; vI < vF.Names.Length; vI ++)
          {
            if (vI>0) vResult.Append(",");
            vResult.Append(vF.Names[vI]);
          }
          vDelim = ";";
        }
        
        // Only one text-decoration is written, in the order underline, then overline, then
        // strikeout.
        if (vF.Underline)
        {
          vResult.Append(vDelim);
          vResult.Append("text-decoration:underline");
          vDelim = ";";
        }
        else if (vF.Overline)
        {
          vResult.Append(vDelim);
          vResult.Append("text-decoration:overline");
          vDelim = ";";
        }          
        else if (vF.Strikeout)
        {
          vResult.Append(vDelim);
          vResult.Append("text-decoration:line-through");
          vDelim = ";";
        }
        
        if (vF.Size != FontUnit.Empty)
        {
          vResult.Append(vDelim);
          vResult.Append("font-size:");
          vResult.Append(vF.Size.ToString());
          vDelim = ";";
        }
        
        if (pControlStyle.ForeColor != Color.Empty)
        {
          vResult.Append(vDelim);
          vResult.Append("color:");
          vResult.Append(GetWebColor(pControlStyle.ForeColor));
          vDelim = ";";
        }
      
        if (pControlStyle.Height != Unit.Empty)
        {
          vResult.Append(vDelim);
          vResult.Append("height:");
          vResult.Append(pControlStyle.Height.ToString());
          vDelim = ";";
        }
        if (pControlStyle.Width != Unit.Empty)
        {
          vResult.Append(vDelim);
          vResult.Append("width:");
          vResult.Append(pControlStyle.Width.ToString());
          vDelim = ";";
        }
        return vResult.ToString();
      }
      
      public static string GetStyleValue(Control pControl, string pKey)
      {     
        // Getting Unknown differences between WebControl.Style and HtmlControl.Style. Treating them
        // both as the same CssStyleCollection causes an Unknown exception - get_StyleBuilder
        CssStyleCollection vStyle = null;
        // Each control type's own Style property is read separately instead of through one shared
        // cast.
        if (pControl is WebControl)
          vStyle = (pControl as WebControl).Style;
        else if (pControl is HtmlControl)
          vStyle = (pControl as HtmlControl).Style;
        else
          return null;
          
        string vResult;
        // Keys are compared case-insensitively. The result is null when the key is missing or the
        // control is neither a WebControl nor an HtmlControl.
        foreach (String vKey in vStyle.Keys)
        {
          if (CaseInsensitiveComparer.Default.Compare(vKey, pKey) == 0)
          {
            vResult =  vStyle[vKey];
            return vResult; 
          }
        }

        return null;
      }

      /// <summary>
      /// When working with controls that will have their attributes setup during OnInit, this will
      /// save the defined styles in a object. RestoreStyleCollection provides the opposite operation.
      /// </summary>
      /// <param name="pControl">The WebControl or reference to the HtmlControl.</param>
      /// <param name="pDesignModeOnly">True to only save the collection if the page is in design mode.</param>
      public static object SaveStyleCollection(System.Web.UI.WebControls.WebControl pControl, bool pDesignModeOnly) 
      {
        // With pDesignModeOnly, nothing is saved while a request is running.
        if (pDesignModeOnly && System.Web.HttpContext.Current != null)
          return null;
        // Null stands for an empty collection. RestoreStyleCollection treats null as "clear all
        // styles".
        if (pControl.Style.Count == 0)
          return null;

        ArrayList vArray = new ArrayList(pControl.Style.Count);

        string vValue;
        foreach (string vKey in pControl.Style.Keys) {
          vValue = pControl.Style[vKey];
          vArray.Add(new DictionaryEntry(vKey, vValue));
        }
        return vArray;
      }
      public static void RestoreStyleCollection(System.Web.UI.WebControls.WebControl pControl, object pStyle) 
      {
        if (pStyle != null) {
          // Only the ArrayList of DictionaryEntry built by SaveStyleCollection is accepted.
          if (! (pStyle is ArrayList))
            throw new ArgumentException("Must pass a ArrayList defined by SaveStyleCollection.");
          // The existing styles are cleared first, so the result is exactly the saved set.
          pControl.Style.Clear();
          foreach(DictionaryEntry vEntry in (ArrayList) pStyle)
          {
            pControl.Style.Add(vEntry.Key.ToString(), vEntry.Value.ToString());
          }
        } else
          pControl.Style.Clear();
      }

      /// <summary>
      /// Given a string for the length of the style size, adds a px if the string ends with a 
      /// number, indicating that its unitless.
      /// </summary>
      public static string GetDimensionValue(string pDimension)
      {
        if (pDimension.Length == 0)
          return "";
        // Only the last character is checked. "12" becomes "12px", while "12em" and "50%" are
        // unchanged.
        if (char.IsDigit(pDimension[pDimension.Length-1]))
          return pDimension+"px";
        return pDimension;
      }
      
      /// <summary>
      /// If the ImageAlign is set, we remove it and make an update 
      /// a style
      /// </summary>
      public static void FixImageAlignProperty(System.Web.UI.WebControls.Image pImageControl)
      {
        // Each alignment is turned into the matching CSS and the property is reset. AbsMiddle and
        // Middle both map to "middle", and Left and Right become floats.
        if (pImageControl.ImageAlign != ImageAlign.NotSet)
        {
          switch (pImageControl.ImageAlign) {
            case ImageAlign.AbsBottom:
              pImageControl.Style.Add("vertical-align", "bottom");
              break;
            case ImageAlign.AbsMiddle:
              pImageControl.Style.Add("vertical-align", "middle");
              break;
            case ImageAlign.Baseline:
              pImageControl.Style.Add("vertical-align", "baseline");
              break;
            case ImageAlign.Bottom:
              pImageControl.Style.Add("vertical-align", "text-bottom");
              break;
            case ImageAlign.Left:
              pImageControl.Style.Add("float", "left");
              break;
            case ImageAlign.Middle:
              pImageControl.Style.Add("vertical-align", "middle");
              break;
            case ImageAlign.Right:
              pImageControl.Style.Add("float", "right");
              break;
            case ImageAlign.TextTop:
              pImageControl.Style.Add("vertical-align", "text-top");
              break;
            case ImageAlign.Top:
              pImageControl.Style.Add("vertical-align", "top");
              break;
          }
          pImageControl.ImageAlign = ImageAlign.NotSet;
        }
      }
      
      public static void FixClientIDMode(Control pControl) {
        // needed for .NET 4 support. ClientIDMode is an enum type, but we don't
        // know the full name of it. So this gets the PropertyInfo for it.
        PropertyInfo piClientIDMode = pControl.GetType().GetProperty("ClientIDMode");
        // ClientIDMode is looked up by name so this compiles against frameworks without it. Where
        // the property is missing, the call does nothing.
        if (piClientIDMode != null ) {
          // set to ClientIDMode.Static NUMERIC VALUE
          int vStatic = 1;
          // The number is passed as an int, relying on SetValue to accept it for the enum
          // property. 1 is the Static member.
          piClientIDMode.SetValue(pControl, vStatic, null);
        }
      }
      
      /// <summary>
      /// BIG client-side issue. If the browser doesn't support PNG semi-transparency, then
      /// use an error formatter without a picture- its going to look ugly!
      /// </summary>
      /// <param name="pImageUrl">The URL, may be a PNG image file</param>
      /// <param name="pTrueBrowser">A TrueBrowser object</param>
      public static string ValidateImageUrl(string pImageUrl, TrueBrowser pTrueBrowser)
      {
        if (pTrueBrowser.SupportsPNGImages)
          return pImageUrl;
        else
        {
          // When the browser lacks PNG support, a ".png" URL (any case) returns "", so the caller
          // shows no image.
          if (pImageUrl.ToLower().EndsWith(".png"))
            return "";
          else
            return pImageUrl;
        }
      }
      
      /// <summary>
      /// Where there are specific state images, in addition to the generic ones,
      /// this method can be used to find the companion. The convention is
      /// name_state.gif, such as small_red.gif and white_checked.png.
      /// </summary>
      /// <param name="pImageUrl">The base of the filename</param>
      /// <param name="pExtraName">Incorporate into the filename, such as question_answered.gif</param>
      public static string GetCompanionImageUrl(string pImageUrl, string pExtraName)
      {
        string vResult = "";
        // The extra name goes before the last ".", so "small.gif" with "_red" becomes
        // "small_red.gif". The result is "" when there is no dot or the file does not exist.
        int vI = pImageUrl.LastIndexOf(".");
        if (vI > -1)
        {
          vResult = pImageUrl.Substring(0, vI);
          vResult += pExtraName;
          vResult += pImageUrl.Substring(vI, pImageUrl.Length-vI);
          if (!HasImageUrl(vResult))
            vResult = "";
        }
        return vResult;
      
      }

      /// <summary>
      /// Return true if the image exists. We use this to determine if the companion image exists.
      /// This returns false if request is not in an HttpContext.
      /// </summary>
      /// <param name="pImageUrl"></param>
      /// <returns></returns>
      public static bool HasImageUrl(string pImageUrl)
      {
        if (HttpContext.Current == null)
          return false; // design mode, we really can't tell
        try {
          // Only local files can be checked. URLs with another scheme or with a query string
          // return false. Any mapping error also returns false.
          if (pImageUrl.StartsWith(Uri.UriSchemeFile+"://"))
          {
            // MapPath can't handle a file:// URL, so fix this.
            Uri vUri = new Uri(pImageUrl);
            pImageUrl = vUri.LocalPath; // using the local path translates it to a file URL.
            return File.Exists(pImageUrl);
          } else if (pImageUrl.IndexOf("://") >-1)
            return false; // can't map those passthru URLs.
          else if (pImageUrl.IndexOf("?") > -1)
            return false; // passthru URL
          else
            return File.Exists(HttpContext.Current.Server.MapPath(pImageUrl));
        } catch (Exception)
        {
          // ignore - mapped URLs can error 
        }
        return false;
      }

      #region ==== Image Buttons ====

      /// <summary>
      /// Creates the control that acts as a button inside pBtnContainer. When scripts cannot be output,
      /// it is a HyperLink that posts back. Otherwise it is an Image when pImageUrl is assigned
      /// or text when it is not.
      /// </summary>
      /// <returns>The control that acts as the button. Null when pBtnContainer is null.</returns>
      public static WebControl ApplyButtonProperties(DESPage pDESPage, bool pCanOutputScriptsB, WebControl pOwnerControl,
        Control pBtnContainer, string pCSSClass, string pCommandName, string pButtonText, string pImageUrl,
        string pToolTip, string pIDName, HorizontalAlign pHorizontalAlign, string pOnClickScript)
      {
        // Adds a button control to pBtnContainer in one of three forms. Without scripts it is a
        // posting HyperLink. With an image URL it is an Image. Otherwise it is text in a Label, or
        // in the container itself when the container is a WebControl.
        if (pBtnContainer == null)
          return null;
        bool vDesignMode = HttpContext.Current == null;
        WebControl vContainer = null;
        // When the container is a WebControl, it carries the CSS class, tooltip and ID. Otherwise
        // the created control does.
        if (pBtnContainer is WebControl)
          vContainer = (WebControl) pBtnContainer;
        if (pBtnContainer is TableCell)
          ((TableCell) pBtnContainer).HorizontalAlign = pHorizontalAlign;
        else if (pBtnContainer is Panel)
          ((Panel) pBtnContainer).HorizontalAlign = pHorizontalAlign;

        if (pImageUrl.Length > 0)
        {
          pImageUrl = ConvertUrlWithSiteRoot(pImageUrl);
          // The URL is resolved first, then dropped to "" for PNGs on browsers without PNG
          // support, which switches the button to text.
          pImageUrl = ValidateImageUrl(pImageUrl, pDESPage.Browser);
        }

        if (! pCanOutputScriptsB)
        {
          // no scripts. Use a hyperlink that posts back.
          HyperLink vLink = new HyperLink();
          if (vContainer == null)
            vContainer = vLink;
          // IDs are the owner ID plus pIDName, for example "Spin1" + "_Up" gives "Spin1_Up".
          // pIDName is also the postback argument.
          vLink.ID = pOwnerControl.ID + pIDName;
          if (pImageUrl == "")
            vLink.Text = String.Format(pBtnContainer.Page.Server.HtmlDecode(pButtonText), pCommandName);
          else
          {
            vLink.ImageUrl = pImageUrl;
            vLink.Text = String.Format(pToolTip, pCommandName);
          }
          pBtnContainer.Controls.Add(vLink);
          vLink.NavigateUrl = pBtnContainer.Page.ClientScript.GetPostBackClientHyperlink(pOwnerControl, pIDName);
          vLink.Style["text-decoration"] = "none";
          vContainer.CssClass = pCSSClass;
          vContainer.Attributes["onclick"] = pBtnContainer.Page.ClientScript.GetPostBackEventReference(pOwnerControl, pIDName);
          if (! vDesignMode)
            pDESPage.RegisterButtonEffect(vLink, "", pCSSClass, true);
          return vLink;
        }

        if (pImageUrl.Length > 0)
        {
          System.Web.UI.WebControls.Image vImage = new System.Web.UI.WebControls.Image();
          if (vContainer == null)
            vContainer = vImage;
          vImage.EnableViewState = false;
          vImage.ImageUrl = pImageUrl;
          vContainer.ToolTip = String.Format(pToolTip, pCommandName);
          vImage.CssClass = pCSSClass;
          pBtnContainer.Controls.Add(vImage);
          vImage.ID = pOwnerControl.ID + pIDName;
          if (! vDesignMode)
          {
            // An empty alt text is still written when the formatted text is blank.
            vImage.GenerateEmptyAlternateText = true;
            vImage.AlternateText = pBtnContainer.Page.Server.HtmlDecode(String.Format(pButtonText, pCommandName));
            // When the container holds the tooltip, the image copies it so hovering over the image
            // shows it too.
            if (vImage != vContainer)
              vImage.ToolTip = vContainer.ToolTip;
            vImage.Attributes["onclick"] = pOnClickScript;
            pDESPage.RegisterButtonEffect(vImage, pImageUrl, pCSSClass, true);
          }
          return vImage;
        }

        // text only
        if (vContainer == null)
        {
          // Text-only mode with no WebControl container wraps the text in a Label, so there is an
          // element to carry the class, ID and onclick.
          Label vLabel = new Label();
          vContainer = vLabel;
          vLabel.Text = String.Format(pButtonText, pCommandName);
          pBtnContainer.Controls.Add(vContainer);
        }
        else
          pBtnContainer.Controls.Add(new LiteralControl(String.Format(pButtonText, pCommandName)));
        vContainer.CssClass = pCSSClass;
        vContainer.ToolTip = String.Format(pToolTip, pCommandName);
        vContainer.ID = pOwnerControl.ID + pIDName;
        vContainer.Style.Add("white-space", "nowrap");
        if (! vDesignMode)
        {
          vContainer.Attributes["onclick"] = pOnClickScript;
          pDESPage.RegisterButtonEffect(vContainer, "", pCSSClass, false);
        }
        return vContainer;
      }

      #endregion
      /// <summary>
      /// Prime the client browser to not server up an image by
      /// creating a hidden graphic of it.
      /// </summary>
      public static void PreLoadImage(string pUrl)
      {
        // An empty key is passed, so every call registers its own preload script.
        Page.ClientScripts.RegisterStartupScript("", "DES_Preload('"+
            Globals.ConvertUrlWithSiteRoot(pUrl) + "');", true);
      }
      
      /// <summary>
      /// To position particular controls absolutely, we use the style position:absolute.
      /// However, to make layouts easy, we need to define it as a block element. But when
      /// it has display:block, it starts to run into other elements.
      /// So we have to wrap it around an element that will define it as an inline element.
      /// This returns the proper open and close tags for the current browser so any control
      /// can use make them inline elements when needed.
      /// </summary>
      /// <param name="pControl">The WebControl that needs this fix</param>
      /// <param name="pContainerMode">The control needs to use a Span or Table in a POS span. Auto will
      /// decide this based on what's the best for the current browser.</param>
      /// <param name="pStartTag">Outputs the start tag. Put this before the controls image</param>
      /// <param name="pEndTag">Outputs the start tag. Put this after the control</param>
      /// <param name="pMiddleTag">If the control has an image before and after it, this is a tag to provide that defines code between it. This is typically opening the table cell or a font attribute.</param>
      public static void GetContainerForRender(WebControl pControl, 
          ContainerMode pContainerMode, out string pStartTag, out string pMiddleTag, out string pEndTag)
      {
        pStartTag = "";
        pMiddleTag = "";
        pEndTag = "";
      
        // Design mode always uses the table wrapper.
        if (HttpContext.Current == null)
          pContainerMode = ContainerMode.Table;

        if (pContainerMode == ContainerMode.None)
          return;
          
        TrueBrowser vTrueBrowser = Globals.Page.Browser;
        // An inline "position:...absolute" style is moved from the control to the wrapper, so the
        // wrapper is positioned and the control stays inline. Any other style stays on the
        // control.
        string vStyle = pControl.Attributes["style"];
        if (vStyle != null) {
          vStyle = vStyle.ToLower();
          // we have to convert "absolute" to look more "inline", so it doesn't use absolute.
          int vI = vStyle.IndexOf("position:");
          int vJ = vStyle.IndexOf("absolute");
          if (vI > -1 && vJ > -1 && vJ > vI) {
            pControl.Attributes.Remove("style");
            if (!vStyle.EndsWith(";"))
              vStyle += ";";
          } else
            vStyle = "";
        } else
          vStyle = "";

        if (!pControl.Width.IsEmpty)
        {
          // With a percentage width on a browser that inlines tables through a display style, the
          // width moves to the wrapper. For example Width=50% puts "width:50%;" on the wrapper and
          // clears the control's width.
          if (pControl.Width.Type == UnitType.Percentage  && vTrueBrowser.MakeTableInlineUsingDisplayStyle.Length > 0)
          {
            // tables can't handle the percentage. It tries to inline the table, and can't find its parent's width.
            // so it thinks its 0 and the control just ignores the width property. So we handle it.
            vStyle += "width:"+pControl.Width.Value+"%;";
            pControl.Width = new Unit("");
            // Opera 9.5 needs the table to have the same width.
            if (! vTrueBrowser.OperaPresto)
            {
              pControl.Style.Add("width", "100%");
              pContainerMode = ContainerMode.Table;
            }
          }
        }

        // The wrapper is a nowrap span when a table is not required and the browser has a nowrap
        // value. Next comes the inline table when a span is not required and the browser supports
        // inline tables. Otherwise a plain span is used. Every wrapper has the id ClientID +
        // "_CONT".
        if ((pContainerMode != ContainerMode.Table) && (vTrueBrowser.MakeWhiteSpaceNoWrapValue.Length > 0))
        {
          pStartTag = "<span id='"+pControl.ClientID+"_CONT' style='white-space:"
            +vTrueBrowser.MakeWhiteSpaceNoWrapValue+
            ";vertical-align:text-bottom;"+vStyle+"'>";
          pEndTag = "</span>";
        } else if ((pContainerMode != ContainerMode.Span) && (vTrueBrowser.MakeTableInlineUsingDisplayStyle.Length >0))
        {
          // vertical-align for the table (not TD) nice on FF, Opera, and Webkit
          string vAlign = "middle";
          if (HttpContext.Current == null && pControl is BaseDateAndTimeTextBoxes) {
            // If we are attached to an expandable popup panel,
            // pin its maximum height to the top. Otherwise, middle alignment means that
            // the expanded popup expands upwards away from the control.
            BasePopupToggle vToggle = ((BaseDateAndTimeTextBoxes)pControl).GetPopupControl();
            if (vToggle != null && ! vToggle.fDesignModeHidesPopupsB ) {
              vAlign = "top";
            }
          }
        
          pStartTag = @"<table id='"+pControl.ClientID+"_CONT' cellspacing='0' cellpadding='0' style='display:"+
             vTrueBrowser.MakeTableInlineUsingDisplayStyle+";vertical-align:text-bottom;"+vStyle+
             "'><tr><td style='vertical-align:"+vAlign+";padding-left:0px;padding-right:0px;padding-top:0px;padding-bottom:0px;margin-left:0px;margin-right:0px;margin-top:0px;margin-bottom:0px;'>";
          // pMiddleTag is set only for the table form. For spans it stays "".
          pMiddleTag = "</td><td style='vertical-align:"+vAlign+";padding-left:0px;padding-right:0px;padding-top:0px;padding-bottom:0px;margin-left:0px;margin-right:0px;margin-top:0px;margin-bottom:0px;'>";
          pEndTag = "</td></tr></table>";
        } 
        else {
          pStartTag = "<span id='"+pControl.ClientID+"_CONT' style='vertical-align:text-bottom;"+vStyle+"'>";
          pEndTag = "</span>";
        }
      }  // end of GetContainerForRender
      
      /// <summary>
      /// Pulls in the code when PopupOnMouseOver is true in ErrorPopupFormatter and HintPopupFormatter
      /// </summary>
      /// <remarks>
      /// Think of Imagebutton setup to pop up a message window when the mouse goes over it 
      /// If pControlToPopup is a SharedControl, then it must add to the ViewState
      /// so it can handle IDs.
      /// </remarks>
      public static void SetupPopupOnMouseOver(WebControl pOwnerControl, BasePopupPanel pControlToPopup, Control pToggleControl, bool pPopupOnMouseOver, int pPopupDelay)
      {
        if (pPopupOnMouseOver)
        {
          // -1 means use DefaultPopupOnMouseOverDelay.
          if (pPopupDelay == -1)
            pPopupDelay = Globals.DefaultPopupOnMouseOverDelay;
          DESPage vPage = Globals.Page;
          string vShareControlIDInCallback = "";
          // Get a control up the chain that is attached to the ViewStateMgr. It should be
          // the PageOwner
          Control vRootParentWithViewState = pOwnerControl;
          // The loop climbs to the outermost ancestor in the unbroken chain of IViewStateMgr
          // parents. That control's ViewState carries the shared popup's ClientID between
          // requests.
          while (vRootParentWithViewState.Parent is IViewStateMgr) {
            vRootParentWithViewState = vRootParentWithViewState.Parent; 
          }
          
          AJAXManager vAJAXManager = vPage.AJAXManager;
          // During a callback the shared control may not exist, so its ClientID is read from
          // ViewState key "PUMOCI". When that key is missing, the setup is skipped.
          if (vAJAXManager.InCallback) {
            // need the control's ClientID, which has been calculated for us and is stored in the
            // ViewState
            vShareControlIDInCallback = ((IViewStateMgr) vRootParentWithViewState).ViewStateMgr.
              ViewState["PUMOCI"] as string;
            if (vShareControlIDInCallback == null)
              return; // skip it to prevent a JavaScript error
          } else {
            BasePopupPanel vSharedControl = BasePopupPanel.GetSharedControl(pControlToPopup);
            if (vSharedControl != null) {
              vShareControlIDInCallback = vSharedControl.ClientID;
              // The ID is stored only when the page uses callbacks and the owner is registered for
              // AJAX, because only those pages run the callback branch later.
              if (vAJAXManager.PageUsesCallbacks && AJAXManager.IsRegisteredForAJAX(pOwnerControl)) {
                 ((IViewStateMgr)vRootParentWithViewState).ViewStateMgr.ViewState.Add("PUMOCI", vShareControlIDInCallback);
              }
            }
            else
              return; // try again during PostBack when the EScript is registered
          }
          
          vPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.MouseOverPU);

          ClientScriptManager vCSM = vPage.ClientScripts;
          // The key includes the owner's UniqueID, so each owner registers its init script once
          // per page.
          vCSM.RegisterStartupScript("PUMO_"+pOwnerControl.UniqueID,
              "PUMO_InitToggle('"+pToggleControl.ClientID+
              "','"+vShareControlIDInCallback+"'," +
              pPopupDelay.ToString()+");\n",
              true, 100);
        }
      }

      /// <summary>
      /// Notes: Had to put an image in the filter to get it to work in Vista-IE7. It didn't
      /// like the filter I was passing in Transition: but it loved Transition:progid:DXImageTransform.Microsoft.Barn()
      /// </summary>
      /// <param name="pPage"></param>
      /// <param name="pEffect"></param>
      /// <param name="pValue"></param>
      public static void SetupEffect(System.Web.UI.Page pPage, EffectMode pEffect, string pValue)
      {
        // The effect's numeric value is both the script argument and part of the registration key,
        // so each effect is set up once per page.
        string vEffectKey = Convert.ToInt32(pEffect).ToString();
        // An empty value becomes a BasicImage filter, except for MonthChangeColor, which keeps "".
        if (pValue.Length == 0 && pEffect != EffectMode.MonthChangeColor)
          pValue = "progid:DXImageTransform.Microsoft.BasicImage()";
        string vKey = "DESEffect"+vEffectKey;
        DESPage        vDESPage = Globals.Page;
        if (! vDESPage.ClientScripts.IsStartupScriptRegistered(vKey))
        {
          ClientScriptManager vCSM = vDESPage.ClientScripts;
          vCSM.RegisterStartupScript(vKey, "DES_SetupTrans("+vEffectKey+",'"+
            pValue.Replace("'", @"\'")+"');", true, 100);
        }
      } // end of SetupEffect
      
      public static string GetControlName(Control pControl)
      {
        // Falls back to the type name in brackets when there is no ID, for use in messages.
        if (pControl.ID != null && pControl.ID.Length > 0)
          return pControl.ID;
        return "["+pControl.GetType()+"]";
      }

      /// <summary>
      /// To avoid having to select DataTextField and DataValueField, this gets
      /// the data source and resolves it to a data list that has a single field
      /// in each row and returns it to the calling program so it can use it.
      /// Allows for one list control to bind to another.
      /// Initiates an exception if it cannot figure out what to do.
      /// </summary>
      /// <param name="pDataSource">The data source created by DataSource</param>
      /// <param name="pDataMember">Used if DataSource is a collection with an inner collection.</param>
      /// <returns>A IEnumerable. Typically its an IList</returns>
      public static System.Collections.IEnumerable GetResolvedDataSource(object pDataSource, string pDataMember)
      {
        if (pDataSource == null)
          return null;
          
        // An IListSource that is not a list of lists is returned directly. For a list of lists,
        // pDataMember picks the member by name (ignoring case), "" picks the first one, and the
        // member's value is read from the first row.
        if (pDataSource is IListSource)
        {
          IListSource vListSource = (IListSource) pDataSource;
          IList vDataMgr = vListSource.GetList();
          if (! vListSource.ContainsListCollection)
            return vDataMgr;
          else if (vDataMgr is ITypedList)
          {
            ITypedList vTypedList = (ITypedList) vDataMgr;
            PropertyDescriptorCollection vPropDescCol = vTypedList.GetItemProperties(new PropertyDescriptor[0]);
            PropertyDescriptor vPropDesc = null;
            if (vPropDescCol != null && vPropDescCol.Count > 0) {
              if (pDataMember != null) {
                if (pDataMember.Length > 0)
                  vPropDesc = vPropDescCol.Find(pDataMember, true);
                else
                  // select off the first one.
                  vPropDesc = vPropDescCol[0];
              }
              if (vPropDesc != null) {
                object vCompositeList = vPropDesc.GetValue(vDataMgr[0]);
                if (vCompositeList != null && vCompositeList is IEnumerable)
                  return (IEnumerable) vCompositeList;
              }
              // Reached when pDataMember is null, not found, or names a value that is not
              // IEnumerable.
              throw new Exception("The DataMember property specified ["+pDataMember+"]. This member was not found in your DataSource.");
            }
            else
              throw new Exception("The selected data source did not contain any data members to bind to.");
          }
        }
        else if (pDataSource is IEnumerable)
          return (IEnumerable)pDataSource;
        
        // Null is returned for a null source and for a source that is neither an IListSource nor
        // an IEnumerable.
        return null;
      }

      public static string ConvertToStringByDataType(string pDataType, object pValue)
      {
        return DESTypeConverter.NativeToString(pDataType, pValue);
      }
#endregion

#region Misc
      public static bool PrepareMenuItem(Menu pMenu, string pValuePath, bool pCausesValidation, string pValidationGroup)
      {
        return PrepareMenuItem(pMenu, pMenu.FindItem(pValuePath), pCausesValidation, pValidationGroup);
      }
      public static bool PrepareMenuItem(Menu pMenu, MenuItem pMenuItem, bool pCausesValidation,  string pValidationGroup)
      {
        if (pMenu == null || pMenuItem == null)
          return false;
          
        // The value path is rebuilt with "\" as the separator, the form used as the postback
        // argument.
        string vValuePath = pMenuItem.ValuePath.Replace(pMenu.PathSeparator.ToString(), @"\");
        string vDoPostBackOrig;
        if (pCausesValidation)
        {
          // Preserve the JavaScript if any javascript appears, such as when DES.js is loaded.
          vDoPostBackOrig = Regex.Replace(pMenuItem.NavigateUrl, "^javascript", "javascript", RegexOptions.IgnoreCase);
          // A NavigateUrl that is a real URL cannot be combined with the postback, so it throws.
          if (vDoPostBackOrig.Length > 0 && ! vDoPostBackOrig.StartsWith("javascript:"))
            throw new DESException("PrepareMenuItem for MenuItem valuePath='"+pMenuItem.ValuePath+"' has the NavigateUrl property set to a URL. DES Validation also uses NavigateUrl. Either NavigateUrl must be empty or contain javascript.");
          pMenuItem.NavigateUrl = Globals.Page.GetPostBackClientHyperlink(pMenu, vValuePath, pValidationGroup);
          if (vDoPostBackOrig.Length >0)
            pMenuItem.NavigateUrl = pMenuItem.NavigateUrl.Replace("javascript:", vDoPostBackOrig+"{")+"}";
        } else {
          // No validation requested. Then make sure the validation is turned off. The ValidationGroup
          // no longer applies.
          // This is most important for a submit scenario where the ValidationGroup property is set. We
          // don't want it to check validation. But if we don't remove the ValidationGroup, it will.
          pMenuItem.NavigateUrl = "javascript: gDES_CauseVal = false;" + pMenu.Page.ClientScript.GetPostBackEventReference(pMenu, vValuePath);
        }
        return true;
      }

      public static bool IsMenuItemClickValid(object pSender, MenuEventArgs pE) {
        if (pSender is Menu)
          return IsMenuItemClickValid((Menu) pSender, pE.Item);
        else
          throw new ArgumentException("Sender parameter must be a System.Web.UI.WebControls.Menu control.");
      }
      /// <summary>
      /// Determine if a the MenuItem in the event should be cancelled because
      /// a ValidationGroup was defined along with the link that causes a validation to occur.
      /// </summary>
      public static bool IsMenuItemClickValid(Menu pMenu, MenuItem pMenuItem )
      {
        //The IndexOf(DES_ValOnSubWGrp is used in preference to an order test because the order may be rearranged.
        int vIndex;
        // The group name is read from the NavigateUrl between "DES_ValOnSubWGrp('" and the next
        // "'". A NavigateUrl without that call counts as valid.
        vIndex = pMenuItem.NavigateUrl.IndexOf("DES_ValOnSubWGrp");
        if (vIndex > -1)
        {
          vIndex += "DES_ValOnSubWGrp('".Length;
          int vIndex2 = pMenuItem.NavigateUrl.IndexOf("'", vIndex);
          // Get Validation Group
          string vValidationGroup = pMenuItem.NavigateUrl.Substring(vIndex, vIndex2-vIndex);
          // Runs server validation for that group only, then reports the page state.
          Page.ValidateGroup(vValidationGroup);
          return Page.IsValid;
        }
        return true;
      }

      /// <summary>
      /// Cram small properties into an unused byte in ViewState
      /// </summary>
      [Obsolete("Use ViewStateMgr.CompactPrimaryBooleans")]
      internal static byte CompactViewState(WebControl pControl, bool pVisibleEdited)
      {
        return ViewStateMgr.CompactPrimaryBooleans(pControl);
      }

      [Obsolete("Use ViewStateMgr.RestorePrimaryBooleans")]
      internal static void RestoreViewState(WebControl pControl, byte pCompactData)
      {
        ViewStateMgr.RestorePrimaryBooleans(pControl, pCompactData);
      }
      
      /// <summary>
      /// Convert pDate to a real .NET DateTime object. Strings are converted using
      /// pCultureInfo. Returns DateTime.MinValue when it cannot be converted.
      /// </summary>
      public static DateTime NormalizeDate(object pDate, CultureInfo pCultureInfo)
      {
        // DateTime.MinValue is the "no date" result: for null, blank strings, unparsable strings
        // and any type other than DateTime or string.
        DateTime vDate = DateTime.MinValue;
        if (pDate != null)
        {
          if (pDate is DateTime)
            vDate = (DateTime) pDate;
          else if (pDate is string) {
            string vValue = ((string)pDate).Trim();
            if (vValue != "") {
              try {
                // Strings are parsed with pCultureInfo's date format. For example "31/12/2024"
                // parses under a day-first culture but not under en-US.
                vDate = Convert.ToDateTime(pDate, pCultureInfo.DateTimeFormat);
              } catch (Exception)
              {}
            }
          }
        }
      
        return vDate;
      }

      public static DateTime NormalizeDate(object pDate)
      {
        return NormalizeDate(pDate, Globals.Page.CultureInfo);
      }
      /// <summary>
      /// Deprecated version of NormalizeDate
      /// </summary>
      [Obsolete("Remove the second parameter, DateTimeFormatInfo. It is no longer used.")] 
      public static DateTime NormalizeDate(object pDate, DateTimeFormatInfo pDateTimeFormatInfo)
      {
        return NormalizeDate(pDate, Globals.Page.CultureInfo);
      }

      /// <summary>
      /// Convert pTime to a TimeSpan representing the time of day or a duration.
      /// Returns TimeSpan.MinValue when it cannot be converted.
      /// </summary>
      /// <param name="pTime"></param>
      /// <param name="pCultureInfo"></param>
      /// <returns></returns>
      public static TimeSpan NormalizeTime(object pTime, CultureInfo pCultureInfo)
      {
        // TimeSpan.MinValue is the "no time" result. Null, DateTime.MinValue, null SqlDateTime,
        // negative numbers and unparsable strings all return it.
        TimeSpan vTimeSpan = TimeSpan.MinValue;
        if (pTime != null)
        {
          if (pTime is DateTime )
          {
            if (((DateTime)pTime) != DateTime.MinValue) {
              DateTime vDate = (DateTime) pTime;
              vTimeSpan = vDate.TimeOfDay;
            }
          }
          else if (pTime is System.Data.SqlTypes.SqlDateTime )
          {
            System.Data.SqlTypes.SqlDateTime vDate = (System.Data.SqlTypes.SqlDateTime) pTime;
            if (! vDate.IsNull)
              vTimeSpan = ((System.Data.SqlTypes.SqlDateTime) pTime).Value.TimeOfDay;
          }
          else if (pTime is TimeSpan )
          {
            if (((TimeSpan)pTime)>= TimeSpan.Zero)
              vTimeSpan = (TimeSpan) pTime;
          }
          else if (pTime is double)
          {
            // double and decimal are hours, so 1.5 becomes 1:30:00.
            double vTime = (double) pTime;
            if (vTime >= 0.0)
              vTimeSpan = TimeSpan.FromHours(vTime);
          }
          else if (pTime is decimal)
          {
            double vTime = Convert.ToDouble(pTime);
            if (vTime >= 0.0)
              vTimeSpan = TimeSpan.FromHours(vTime);
          }
          else if (pTime is int || pTime is short || pTime is long)
          {
            // Integer types are seconds, so 90 becomes 0:01:30.
            vTimeSpan = TimeSpan.FromSeconds(Convert.ToDouble(pTime));
          }
          else if (pTime is string)
          {
            string vTime = ((string)pTime).Trim();
            if (vTime != "")
            {
              try {
                // A string containing "." is read as decimal hours unless the culture's time
                // separator is ".". For example "2.25" gives 2:15:00.
                if (vTime.IndexOf(".")>-1 && 
                    pCultureInfo.DateTimeFormat.TimeSeparator[0] != '.')
                {
                  // decimal - its a duration in hours
                  double vDouble = Convert.ToDouble(vTime, CultureInfo.InvariantCulture);
                  if (vDouble >= 0.0)
                    return TimeSpan.FromHours(vDouble);
                } else {
                  // Other strings are parsed as a date/time and only the time of day is kept. For
                  // example "14:30" gives 14:30:00.
                  DateTime vDateTime = Convert.ToDateTime(pTime, pCultureInfo.DateTimeFormat);
                  if (vDateTime.TimeOfDay >= TimeSpan.Zero)
                    return (vDateTime.TimeOfDay);
                }
              } catch (Exception) { }
            }
          }
        }

        return vTimeSpan;        
      } // end of NormalizeTime
      
      public static TimeSpan NormalizeTime(object pTime)
      {
        return NormalizeTime(pTime, Globals.Page.CultureInfo);
      }

      /// <summary>
      /// Deprecated. It returns a date by combining today with the time.
      /// </summary>
      [Obsolete("Remove the second parameter, DateTimeFormatInfo. It is no longer used. It also now returns a TimeSpan, not a DateTime.")] 
      public static DateTime NormalizeTime(object pTime, DateTimeFormatInfo pDateTimeFormatInfo)
      {
        // Combines today's date with the time. An unconvertible value stays DateTime.MinValue.
        return ConvertTimeSpanToDateTime(NormalizeTime(pTime, Globals.Page.CultureInfo));
      } // end of NormalizeTime
      
      public static void ConvertDecimalToHMS(decimal pDecimal, out int pHours, out int pMinutes, out  int pSeconds)
      {
        // Whole hours first, then the fraction in seconds, truncated. For example 1.75 gives 1 h,
        // and 0.75 × 3600 = 2700 s gives 45 min 0 s.
        pHours = Convert.ToInt32(decimal.Truncate(pDecimal));
        decimal vSeconds = (pDecimal-pHours) * 3600;
        int vSec = Convert.ToInt32(decimal.Truncate(vSeconds));
        pMinutes = Convert.ToInt32(vSec / 60);
        pSeconds = Convert.ToInt32(vSec % 60);
      }

      /// <summary>Bridge between NormalizeTime, which returns TimeSpan, and older code that needs the DateTime object.</summary>      
      public static DateTime ConvertTimeSpanToDateTime(TimeSpan pTimeSpan)
      {
        // MinValue is passed through as DateTime.MinValue, so the "no time" result survives the
        // conversion.
        if (pTimeSpan == TimeSpan.MinValue)
          return DateTime.MinValue;
        else
          return DateTime.Today.AddSeconds(pTimeSpan.TotalSeconds);
      }
      

      /// <summary>This converts an import property, Duration, from a string to the new format.
      /// The string is one of these formats. Seperator between hours, minutes, and seconds is the time seperator
      /// from system language
      /// H
      /// H:M
      /// H:M:S
      /// </summary>
      public static TimeSpan ConvertStringToDuration(string pTime, CultureInfo pCultureInfo)
      {
        // Blank input returns TimeSpan.MinValue.
        string vTime = pTime.Trim();
        if (vTime.Length == 0)
          return TimeSpan.MinValue;
        // It may just be a double. Convert it.
        if (vTime.IndexOf(".")>-1 && 
            pCultureInfo.DateTimeFormat.TimeSeparator[0] != '.')
        {
          // decimal - its a duration in hours
          double vDouble = Convert.ToDouble(vTime, CultureInfo.InvariantCulture);
          return TimeSpan.FromHours(vDouble);
        }
        int vHour = 0, vMin = 0,  vSec = 0;
        
        // The string is split on the first character of the culture's time separator. Missing or
        // empty parts count as 0, so "2" gives 2:00:00 and "2::15" gives 2:00:15.
        string[] vTimePart = vTime.Split(new char[]{pCultureInfo.DateTimeFormat.TimeSeparator[0]});
        if (vTimePart.Length > 0 && (vTimePart[0].Length >0))
        {
          vHour = Convert.ToInt32(vTimePart[0]);
          // Hours may be 0 to 999 and minutes 0 to 59. Out-of-range values throw
          // ArgumentException, and non-numeric parts throw from Convert.ToInt32.
          if (vHour < 0 || vHour >999)
            throw new ArgumentException("Hours must be 0 to 999.");
        }
        if (vTimePart.Length > 1 && (vTimePart[1].Length > 0))
        {
          vMin = Convert.ToInt32(vTimePart[1]);
          if (vMin < 0 || vMin >59)
            throw new ArgumentException("Minutes must be 0 to 59");
        }
        if (vTimePart.Length > 2   && (vTimePart[2].Length > 0))
        {
          vSec = Convert.ToInt32(vTimePart[2]);
          if (vSec < 0 && vSec > 59)
            throw new ArgumentException("Seconds must be 0 to 59");
        }
       
        // Hours of 24 or more become days, because the TimeSpan constructor takes days separately.
        // For example "26:30" gives 1 day, 2 h and 30 min.
        int vDays = Convert.ToInt32 (vHour/24);
        vHour %=24;
        return new TimeSpan(vDays,vHour,vMin,vSec);
      }

      public static TimeSpan ConvertStringToDuration(string pTime)
      {
        return ConvertStringToDuration(pTime, Globals.Page.CultureInfo);
      }
      /// <summary>
      /// Deprecated version of ConvertStringToDuration.
      /// </summary>
      [Obsolete("Remove the second parameter, DateTimeFormatInfo. It is no longer used.")] 
      public static TimeSpan ConvertStringToDuration(string pTime, DateTimeFormatInfo pDTFI)
      {
        return ConvertStringToDuration(pTime, Globals.Page.CultureInfo);
      }
      
      public static TimeSpan ConvertToTimeSpan(int pHours, int pMinutes, int pSeconds)
      {
        // Same split as above. For example (49, 0, 0) gives 2 days and 1 hour. Minutes and seconds
        // are passed on unchanged.
        int vDays = Convert.ToInt32 (pHours/24);
        pHours %=24;
        return new TimeSpan(vDays,pHours, pMinutes, pSeconds,0);
      }
      
      /// <summary>
      /// This event occurs to allow the developer to adjust the setup to the browser that is
      /// running. This browser information may come from Page.Preferences or TrueBrowserMap.
      /// Defining this property overrides the built-in code. Simply do a += to define this to
      /// add your own and the built-in code continues to run. Do it once (or look if it has not been
      /// defined yet), otherwise you will get called more than once.
      /// </summary>
      /// <example>Example in VB.NET
      /// Page.OnAdjustValidatorActionToBrowser += AddressOf MyRoutine
      /// where AddressOf MyRoutine actually has an argument with a type of BaseValidatorAction
      /// 
      /// You can use C# too.
      /// </example>
      protected static AdjustValidatorActionToBrowser fOnAdjustValidatorActionToBrowser = new AdjustValidatorActionToBrowser(DefaultAdjustVAToBrowser);

      /// <summary>
      /// Starts as DefaultAdjustVAToBrowser. Assigning replaces it, while += adds a handler after
      /// it, so the built-in code keeps running.
      /// </summary>
      public static AdjustValidatorActionToBrowser OnAdjustValidatorActionToBrowser 
      {
        get {
          return fOnAdjustValidatorActionToBrowser;
        }
        set {
          fOnAdjustValidatorActionToBrowser = value;
        }
      }
      
      /// <summary>
      /// Use this to have an unusual error formatter behavior when DES.js is
      /// missing (no JavaScript) or if client-side JavaScript isn't turned on. Useful
      /// for AlertImageErrorFormatter and HyperLinkErrorFormatter
      /// </summary>
      protected static BaseErrorFormatter fErrorFormatterWhenNoJavaScript = null;
      /// <summary>
      /// Use this to have an unusual error formatter behavior when the
      /// browser doesn't support JavaScript tooltips. Useful for the
      /// TooltipImageErrorFormatter.
      /// </summary>
      protected static BaseErrorFormatter fErrorFormatterWhenNoTooltip = new AlertImageErrorFormatter();
      /// <summary>
      /// Use this to have an unusual error formatter behavior when the
      /// browser doesn't support popups or popups are turned off. Useful
      /// for PopupErrorFormatter
      /// </summary>
      protected static BaseErrorFormatter fErrorFormatterWhenNoPopup = new AlertImageErrorFormatter();


      public static BaseErrorFormatter ErrorFormatterWhenNoJavaScript
      {
        get {
          return fErrorFormatterWhenNoJavaScript;
        }
        set {
          fErrorFormatterWhenNoJavaScript = value;
        }
      }
      public static BaseErrorFormatter ErrorFormatterWhenNoTooltip
      {
        get {
          return fErrorFormatterWhenNoTooltip;
        }
        set {
          fErrorFormatterWhenNoTooltip = value;
        }
      }
      public static BaseErrorFormatter ErrorFormatterWhenNoPopup
      {
        get {
          return fErrorFormatterWhenNoPopup;
        }
        set {
          fErrorFormatterWhenNoPopup = value;
        }
      }

      /// <summary>
      /// Sets the style for a ControlStyle with the ForeColor set to Red (as an example of what matches
      /// in DES.css) for the case when the browser doesn't support applying class names derived from
      /// CSSClass on ErrorFormatters.
      /// </summary>
      protected static Style fNoStyleSheetErrorFormatterControlStyle = null;
      /// <summary>
      /// Created once on first read and shared. Its ForeColor is red.
      /// </summary>
      public static System.Web.UI.WebControls.Style NoStyleSheetErrorFormatterControlStyle
      {
        get {
          if (fNoStyleSheetErrorFormatterControlStyle == null) {
            fNoStyleSheetErrorFormatterControlStyle = new Style();
            fNoStyleSheetErrorFormatterControlStyle.ForeColor = Color.Red;
          }
          return fNoStyleSheetErrorFormatterControlStyle;
        }
      }
      
      /// <summary>
      /// Processes TrueBrowser checks for each validator action then applies the
      /// Globals.ErrorFormatterWhenNoXXX values if the browser doesn't support
      /// the feature or if JavaScript is turned off.
      /// </summary>
      public static void DefaultAdjustVAToBrowser(BaseValidatorAction pAction)
      {
        // Each fallback clones the replacement and then copies the current formatter's settings
        // into it, so the shared Globals instance is never changed. A null replacement leaves the
        // formatter as is.
        TrueBrowser vTB = Globals.Page.Browser;
        
        // If there is no popup support, we need to change the error formatter
        if (! vTB.SupportsPopups && pAction.ErrorFormatter is PopupErrorFormatter)
        {
          BaseErrorFormatter vBEF = Globals.ErrorFormatterWhenNoPopup;
          if (vBEF != null)
          {
            vBEF = (BaseErrorFormatter) vBEF.Clone();
            vBEF.Copy(pAction.ErrorFormatter);
            pAction.ErrorFormatter = vBEF;
          }
        }        
        
        // If there is no tooltip support, we need to change the error formatter
        if (! vTB.SupportsTooltip && pAction.ErrorFormatter is TooltipImageErrorFormatter)
        {
          BaseErrorFormatter vBEF = Globals.ErrorFormatterWhenNoTooltip;
          if (vBEF != null)
          {
            vBEF = (BaseErrorFormatter) vBEF.Clone();
            vBEF.Copy(pAction.ErrorFormatter);
            pAction.ErrorFormatter = vBEF;
          }
        }
        
        // AlertImage and HyperLink formatters depend on the client-side alert, so they are
        // replaced when JavaScript 1.2 is missing or JavaScript is turned off for the page.
        if ((! vTB.SupportsJavaScript1_2) || (! Globals.Page.JavaScriptEnabled))
        {
          // If there is no JavaScript support, the centralized alert dialog is not used.
          // HyperLink and AlertImage depend on it.
          
          if (pAction.ErrorFormatter is AlertImageErrorFormatter || pAction.ErrorFormatter is HyperLinkErrorFormatter)
          {
            BaseErrorFormatter vBEF = Globals.ErrorFormatterWhenNoJavaScript;
            if (vBEF != null)
            {
              vBEF = (BaseErrorFormatter) vBEF.Clone();
              vBEF.Copy(pAction.ErrorFormatter);
              pAction.ErrorFormatter = vBEF;
            }          
          }
        }
        // Last effort. Apply the CSS class if supported. Otherwise apply style similar to the CSS class.
        if (! vTB.SupportsClassName && pAction.ErrorFormatter.CssClass.Length > 0)
        {
          // On browsers without class-name support, a formatter with a CssClass gets the fallback
          // inline style merged in. MergeWith does not overwrite values that are already set.
          pAction.ErrorFormatter.ControlStyle.MergeWith(Globals.NoStyleSheetErrorFormatterControlStyle);
        }
      } // end of AdjustVAToBrowser
      
      /// <summary>
      /// ParseControlProperties is designed to take the style strings in CustomSettings
      /// properties. It reads in properties of any type, even bool and enum types. 
      /// It supports subproperties like Strings-TerminateValue and Style.BackColor.
      /// 
      /// Sample valid values:
      /// 'Strings-TerminateValue="Other"'
      /// 'IsRequired="true"'
      /// 'ControlStyle-Style.BackColor="Red"'
      /// 
      /// Note the single quotes are optional, and recommended
      /// Note you cannot nest the same type of quote mark - use single quotes around double quotes
      /// or vice versa.
      /// </summary>
      /// <param name="pObjectToUpdate"></param>
      /// <param name="pPropertyList"></param>
      public static void ParseControlProperties(object pObjectToUpdate, string pPropertyList, bool pReportErrors, string pErrorDetails)
      {
        // An empty list does nothing, even when pObjectToUpdate is null.
        if (pPropertyList.Length == 0)
          return;
        if (pObjectToUpdate == null)
          throw new ArgumentException("Cannot pass null", "ObjectToUpdate");
        // The list becomes the attributes of a temporary XML element, so each name='value' pair is
        // one property. For example 'IsRequired="true" Strings-TerminateValue="Other"' sets two
        // properties. Duplicate names fail as invalid XML.
        string vXMLLine = "<temp "+pPropertyList+"/>";
        try {
          System.Xml.XmlDocument vXML = new System.Xml.XmlDocument();
          try {
            vXML.LoadXml(vXMLLine);
          } catch (Exception)
          {
            // The inner message is replaced by a hint about the expected format. With
            // pReportErrors it is wrapped again below, together with pErrorDetails.
            throw new Exception("The format must be a space delimited list of PropertyName='Value'. Typical error: quotes are missing around the value and an ampersand (&) that isn't written as '&amp;'.");
          }
          System.Xml.XmlNode vTempNode = vXML.FirstChild;
          if (vTempNode != null)
          {
            // Attribute values arrive already unescaped by the XML parser, so "&amp;" becomes "&".
            foreach (System.Xml.XmlAttribute vAttrib in vTempNode.Attributes)
              ApplyValueToProperty(pObjectToUpdate, vAttrib.Name, vAttrib.Value, pReportErrors);
          }

          return;
        } catch( Exception vE)
        {
          // With pReportErrors false, every parse or property error is ignored and the properties
          // applied so far stay set.
          if (pReportErrors) {
            throw new DESException("Could not parse \""+pPropertyList+"\" from "+pErrorDetails+". Details: "+vE.Message);
          }
        }
      }
      /// <summary>
      /// Supports a sub property, using a dash to seperate the parent property from the sub property.
      /// </summary>
      /// <param name="pObjectToUpdate"></param>
      /// <param name="pPropertyName"></param>
      /// <param name="pValue"></param>
      /// <param name="pReportErrors">true to generate exceptions when there's a problem</param>
      /// <returns></returns>
      public static bool ApplyValueToProperty(object pObjectToUpdate, string pPropertyName, object pValue, bool pReportErrors)
      {
        bool vResult = false;
        try {
          // Check for sub properties using this syntax:
          // [parent]-[sub property]
          // then recursively update the property.
          int vI = pPropertyName.IndexOf("-");
          if (vI > -1)
          {
            string vSubPropertyName = pPropertyName.Substring(vI+1);
            string vTarget = pPropertyName.Substring(0, vI );
            PropertyInfo vPropInfo = pObjectToUpdate.GetType().GetProperty(vTarget, BindingFlags.Instance | BindingFlags.Public);
            
            if (vPropInfo == null) {
              if (pReportErrors || HttpContext.Current.Trace.IsEnabled) {
                throw new Exception("The Property name ["+pPropertyName+"] is not defined in the class " +pObjectToUpdate.GetType().Name+". Property names are case sensitive. Also look for a typo in the name.");
              } else
                return false;
            }

            vResult = true;
            object vParentObject = vPropInfo.GetValue(pObjectToUpdate, null);
            // A null parent object is skipped, yet the call still returns true.
            if (vParentObject != null) 
            {
              // Value types are refused, because setting a property on a boxed copy would not
              // change the parent.
              if (! vParentObject.GetType().IsClass)
                throw new Exception("The Property name ["+pPropertyName+"] specifies a property that is not a class with child properties.");              
              ApplyValueToProperty(vParentObject, vSubPropertyName, pValue, pReportErrors); // recursive call
            }
            
          } else
          {
            PropertyInfo vPropInfo = pObjectToUpdate.GetType().GetProperty(pPropertyName, BindingFlags.Instance | BindingFlags.Public);
            if (vPropInfo == null) {
              // A missing property is checked in this order: design mode returns false, an enabled
              // trace records a warning and returns false, and only then does pReportErrors throw.
              if (HttpContext.Current == null) {
                // Design mode - good enough
                return false;
              } else if (HttpContext.Current.Trace.IsEnabled) {
                HttpContext.Current.Trace.Warn("The Property name ["+pPropertyName+"] is not defined in the class " +pObjectToUpdate.GetType().Name+". Property names are case sensitive. Also look for a typo in the name.");
                // don't need report errors - just the trace
                return false;
              } else if (pReportErrors) {
                throw new Exception("The Property name ["+pPropertyName+"] is not defined in the class " +pObjectToUpdate.GetType().Name+". Property names are case sensitive. Also look for a typo in the name.");
              } else
                return false;
            }
            
            vResult = true;
            ApplyValueToPropertyInfo(pObjectToUpdate, vPropInfo, pValue);
          }          
        } catch (Exception e)
        {
          // Any exception in design mode just returns false. With a request, pReportErrors
          // rethrows it, otherwise it is traced when tracing is on.
          if (HttpContext.Current == null)
            vResult = false;  // design mode, let it go.
          else
          {
            if (pReportErrors)
              throw e;
            if (HttpContext.Current.Trace.IsEnabled) {
              HttpContext.Current.Trace.Write(e.Message);
            }
          }
        }
        return vResult;
      }
      
      /// <summary>
      /// Sets an object's sub property, a PropertyInfo object, to value pValue.
      /// pValue may be the same type as the property or a string.
      /// </summary>
      public static void ApplyValueToPropertyInfo(Object pObjectToUpdate, PropertyInfo pPropertyInfo, object pValue)
      {
        if (pPropertyInfo.PropertyType == typeof(System.Type))
        {
          // treat this as a request to load a type by type name, accounting for multiple assemblies
          if (pValue is string)
          {
            // Type names are resolved case-insensitively without throwing. Types outside this
            // assembly need an assembly-qualified name. A non-string value for a Type property is
            // ignored.
            Type vT = Type.GetType((string)pValue, false, true);
            if (vT != null)
              pPropertyInfo.SetValue(pObjectToUpdate, vT, null);
            else
              throw new Exception("The Property name ["+pPropertyInfo.Name
                +"] supplied the type ["+pValue+"]. That type cannot be found. "+
                "Type names are case sensitive. Look for a typo in the name. "+
                "If the type is not in the GarlaNia.DES assembly, provide a fully qualified type name.");
          }
        } else if (pValue != null)
        {
          if (pValue is string)
          {
            // Turn a string into a subvalue.
            TypeConverter vConverter = TypeDescriptor.GetConverter(pPropertyInfo.PropertyType);
            if (vConverter == null)
              throw new Exception("The property ["+pPropertyInfo.Name+"] has a VALUE that is not supported by the type "+pPropertyInfo.PropertyType.FullName+".");
            
            object vResult = null;
            try {
              vResult = vConverter.ConvertFrom(pValue);
              if (vResult != null)
                pPropertyInfo.SetValue(pObjectToUpdate, vResult, null);
              else
                throw new Exception();
            } catch (Exception)
            {
              throw new Exception("The value ["+pValue+"] cannot be converted from a string to the type "+pPropertyInfo.PropertyType.FullName+" on the property \""+pPropertyInfo.Name+"\".");
            }
            
          } else
          {
            // A value of another type is converted with Convert.ChangeType, using the underlying
            // type for Nullable properties. For example an int 5 for a Nullable<double> property
            // becomes 5.0.
            if (pValue.GetType() != pPropertyInfo.PropertyType)
            {
              // We are going to get an exception in SetValue - lets catch it and describe the
              // incoming error in detail.
              // Force to the target type.
              try {
                Type vNullType = Nullable.GetUnderlyingType(pPropertyInfo.PropertyType);
                if (vNullType != null) {
                  pValue = Convert.ChangeType(pValue, vNullType);
                } else {
                  pValue = Convert.ChangeType(pValue, pPropertyInfo.PropertyType);
                }
              } catch (Exception)
              {
                throw new Exception("The value ["+pValue.ToString()+"] cannot be converted to the type "+pPropertyInfo.PropertyType.FullName+" on the property \""+pPropertyInfo.Name+"\".");              
              }
            }
            // A null value sets the property to null without any conversion.
            pPropertyInfo.SetValue(pObjectToUpdate, pValue, null);
          }
        } else
          pPropertyInfo.SetValue(pObjectToUpdate, null, null);
      }
      #endregion
    }
}
