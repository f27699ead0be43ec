using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Globalization;
using System.Resources;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace GarlaNia.DES
{
   // Summary:
   //    The core object for using DES in an ASP.NET project. It must have one instance on each page.
   //
   public class DESPage
   {
      // Summary: Constants for strings used internally
      protected const string cJavaScriptEnabledSessionName = "DES_JSE";
      protected const string cJavaScriptEnabledFieldName = "DES_JSE";

      protected bool fInDesignMode;


      // Summary: Constructor.
      public DESPage ()
      {
        // With no HttpContext, the object is used by a designer, so page hooks and script output
        // are skipped.
        fInDesignMode = HttpContext.Current == null;
        // A handler that is not a Page leaves fOwnerPage null until OwnerPage is assigned.
        if (! fInDesignMode && HttpContext.Current.CurrentHandler is System.Web.UI.Page)
          fOwnerPage = (System.Web.UI.Page) HttpContext.Current.CurrentHandler;
      }


      // Summary: Returns the DESPage object for the current request.
      public static DESPage Current
      {
        get { return Globals.GetDESPage(); }
      }


      ////////////////////////////////////////////////////////////////////
      // Produce a description of all the properties in this object.
      //
      // Inputs:  pHTML - True to output in HTML suitable for Trace
      // Returns:  A string containing a description of the properties.
      //
      public string DescribeProperties(bool pHTML)
      {

        StringBuilder lSB = new StringBuilder(2000);
        // generate self description
        DescribeProperties(this, "", pHTML, lSB);

        DescribeProperties(this.HintManager, "HintManager.", pHTML, lSB);
        DescribeProperties(this.SpinnerManager, "SpinnerManager.", pHTML, lSB);
        DescribeProperties(this.MoreCultureInfo, "MoreCultureInfo.", pHTML, lSB);
        DescribeProperties(this.ScriptFileManager, "ScriptFileManager", pHTML, lSB);
        DescribeProperties(this.SubmitPageManager, "SubmitPageManager", pHTML, lSB);

        return lSB.ToString();
      }


      ///////////////////////////////////////////////////////////////////////////////
      // Describes the published properties on the object.
      //
      // Inputs:  pObject - the object to describe the properties of
      //          pTitle - added to the front of the property name so to indicate what pObject is
      //          pHTML - true to output as HTML. 
      //          pSB - where output goes
      //
      protected void DescribeProperties(Object pObject, string pTitle, bool pHTML, StringBuilder pSB)
      {
        // The sub-managers passed from the public overload return null at design time, and GetType
        // would then throw.
        System.Reflection.PropertyInfo[] lProps = pObject.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);

        if (pHTML)
        {
          // TRACE:
          pSB.Append("<table>");
          foreach (System.Reflection.PropertyInfo lProperty in lProps)
          {
            // Only read/write properties are listed, and any property whose name contains
            // "LicenseKey" is left out of the output.
            if (lProperty.CanRead && lProperty.CanWrite &&
                lProperty.Name.IndexOf("LicenseKey") == -1)
            {
              pSB.Append("<tr><td>");
              Object lObj = lProperty.GetValue(pObject, null);
              pSB.Append(pTitle + lProperty.Name);
              pSB.Append("</td><td>");
              if (lObj != null)
                pSB.Append(HttpUtility.HtmlEncode(lObj.ToString()));
              else
                pSB.Append("null");
              pSB.Append("</td></tr>");
            }

          }
          pSB.Append("</table>");
        } else
        {
          // PRECISE
          foreach (System.Reflection.PropertyInfo lProperty in lProps)
          {
            if (lProperty.CanRead && lProperty.CanWrite &&
                lProperty.Name.IndexOf("LicenseKey") == -1)
            {
              Object lObj = lProperty.GetValue(pObject, null);
              pSB.Append(pTitle + lProperty.Name);
              pSB.Append(": ");
              if (lObj != null)
                pSB.Append(HttpUtility.HtmlEncode(lObj.ToString()));
              else
                pSB.Append("null");
              pSB.Append("\n");
            }
          }
        }

      }






      ///////////////////////////////////////////////////////////////////////////////


      // Summary: Gets/sets the Evaluate License Key for the Suite of Products (both Professional and More Validators).
      public string Suite_LicenseKey
      {
        get { return fSuite_LicenseKey; }
        set { fSuite_LicenseKey = value; }
      }
      protected string fSuite_LicenseKey = "";



      // Summary: Gets/sets the Evaluate License Key for the Professional Validation Suite.
      public string ProfessionalValidation_LicenseKey
      {
        get { return fProfessionalValidation_LicenseKey; }
        set { fProfessionalValidation_LicenseKey = value; }
      }
      protected string fProfessionalValidation_LicenseKey = "";


      // Summary: Gets/sets the Evaluate License Key for the More Validators Suite.
      public string MoreValidators_LicenseKey
      {
        get { return fMoreValidators_LicenseKey; }
        set { fMoreValidators_LicenseKey = value; }
      }
      protected string fMoreValidators_LicenseKey = "";


      // Summary: Gets/sets the Evaluate License Key for the TextBoxes Web Control Suite.
      public string TextBoxes_LicenseKey
      {
        get { return fTextBoxes_LicenseKey; }
        set { fTextBoxes_LicenseKey = value; }
      }
      protected string fTextBoxes_LicenseKey = "";


      // Summary: Gets/sets the Evaluate License Key for the Date and Time Web Control Suite.
      public string DateAndTime_LicenseKey
      {
        get { return fDateAndTime_LicenseKey; }
        set { fDateAndTime_LicenseKey = value; }
      }
      protected string fDateAndTime_LicenseKey = "";


      // Summary: Gets/sets the Evaluate License Key for the Interactive Pages Suite.
      public string InteractivePages_LicenseKey
      {
        get { return fInteractivePages_LicenseKey; }
        set { fInteractivePages_LicenseKey = value; }
      }
      protected string fInteractivePages_LicenseKey = "";



      // Summary: Gets/sets the Evaluate License Key for the Input Security Suite.
      public string InputSecurity_LicenseKey
      {
        get { return fInputSecurity_LicenseKey; }
        set { fInputSecurity_LicenseKey = value; }
      }
      protected string fInputSecurity_LicenseKey = "";

      internal string fLicenseDescriptionOnPage = "";



      // Summary: Returns list of Actions to process for conditions and Validator Controls

      public virtual ActionCollection Actions
      {
        get { return fActions; }
      }
      protected ActionCollection fActions = new ActionCollection();


      // Summary: Collection of Validators, which are only validator objects, not ValidationSummaries.
      public virtual ValidatorCollection Validators
      {
        get { return fValidators; }
      }
      protected ValidatorCollection fValidators = new ValidatorCollection();


      // Summary: Information about the browser making this request.
      public TrueBrowser Browser
      {
        get
        {
          if (fBrowser == null)
            fBrowser = TrueBrowser.GetTrueBrowser(fOwnerPage);
          return fBrowser;
        }
      }
      protected TrueBrowser fBrowser;


      // Summary: The AJAXManager for this page. Returns null at design time.
      public AJAXManager AJAXManager
      {
        get
        {
          if (fAJAXManager == null)
          {
            if (HttpContext.Current == null)
              return null;
            fAJAXManager = new AJAXManager();
          }
          return fAJAXManager;
        }
      }
      protected AJAXManager fAJAXManager;


      // Summary: The ScriptFileManager for this page. Returns null at design time.
      public ScriptFileManager ScriptFileManager
      {
        get
        {
          if (fScriptFileManager == null)
          {
            if (HttpContext.Current == null)
              return null;
            fScriptFileManager = new ScriptFileManager(this);
          }
          return fScriptFileManager;
        }
      }
      protected ScriptFileManager fScriptFileManager;


      // Summary: Collects the scripts that DES outputs to the page. Returns null at design time.
      public ClientScriptManager ClientScripts
      {
        get
        {
          if (fClientScripts == null)
          {
            if (HttpContext.Current == null)
              return null;
            fClientScripts = new ClientScriptManager(this);
          }
          return fClientScripts;
        }
      }
      protected ClientScriptManager fClientScripts;


      // Summary: The StyleSheetManager for this page.
      public StyleSheetManager StyleSheetManager
      {
        get
        {
          if (fStyleSheetManager == null)
            fStyleSheetManager = new StyleSheetManager(this);
          return fStyleSheetManager;
        }
      }
      protected StyleSheetManager fStyleSheetManager;


      // Summary: Culture information that is sent to the client-side. Returns null at design time.
      public ClientSideCultureInfo MoreCultureInfo
      {
        get
        {
          if (fClientSideCultureInfo == null)
          {
            if (HttpContext.Current == null)
              return null;
            fClientSideCultureInfo = new ClientSideCultureInfo(this);
          }
          return fClientSideCultureInfo;
        }
      }
      protected ClientSideCultureInfo fClientSideCultureInfo;


      internal MenuClickItemManager MenuClickItemManager
      {
        get
        {
          if (fMenuClickItemManager == null)
          {
            if (HttpContext.Current == null)
              return null;
            fMenuClickItemManager = new MenuClickItemManager(this);
          }
          return fMenuClickItemManager;
        }
      }
      internal MenuClickItemManager fMenuClickItemManager;


      // Summary: The HintManager for this page. It is initialized from the defaults in Globals.
      public HintManager HintManager
      {
        get
        {
          if (fHintManager == null)
          {
            fHintManager = new HintManager(this);
            // A new HintManager takes its starting values from the Globals defaults. Page-level
            // changes made afterwards apply only to this page.
            fHintManager.HintsShowErrors = Globals.DefaultHintsShowErrors;
            fHintManager.HintsShowErrorsCssClass = Globals.DefaultHintsShowErrorsCssClass;
            fHintManager.HintsShowErrorsCssClass2 = Globals.DefaultHintsShowErrorsCssClass2;
            fHintManager.HintsShowErrorsSeparator = Globals.DefaultHintsShowErrorsSeparator;
            fHintManager.HintsShowTextCounterSeparator = Globals.DefaultHintsShowTextCounterSeparator;
          }
          return fHintManager;
        }
      }
      protected HintManager fHintManager;


      // Summary: The ChangeMonitor for this page.
      public ChangeMonitor ChangeMonitor
      {
        get
        {
          if (fChangeMonitor == null)
            fChangeMonitor = new ChangeMonitor(this);
          return fChangeMonitor;
        }
      }
      protected ChangeMonitor fChangeMonitor;


      // Summary: The SpinnerManager for this page. It is initialized from the defaults in Globals.
      public SpinnerManager SpinnerManager
      {
        get
        {
          if (fSpinnerManager == null)
          {
            fSpinnerManager = new SpinnerManager(this);
            fSpinnerManager.IncrementButtonURL = Globals.DefaultIncrementButtonURL;
            fSpinnerManager.DecrementButtonURL = Globals.DefaultDecrementButtonURL;
            fSpinnerManager.AutoRepeatSpeed1 = Globals.DefaultAutoRepeatSpeed1;
            fSpinnerManager.AutoRepeatSpeed2 = Globals.DefaultAutoRepeatSpeed2;
          }
          return fSpinnerManager;
        }
      }
      protected SpinnerManager fSpinnerManager;


      // Summary: The SubmitPageManager for this page.
      public SubmitPageManager SubmitPageManager
      {
        get
        {
          if (fSubmitPageManager == null)
            fSubmitPageManager = new SubmitPageManager(this);
          return fSubmitPageManager;
        }
      }
      protected SubmitPageManager fSubmitPageManager;


      // Summary: The ValidationReport for this page.
      public ValidationReport ValidationReport
      {
        get
        {
          if (fValidationReport == null)
            fValidationReport = new ValidationReport();
          return fValidationReport;
        }
      }
      protected ValidationReport fValidationReport;


      // Summary: When true, DES disables validators on the client side when they need to be
      // updated, and restores them when validation runs again.
      public virtual bool AutoDisableValidators
      {
        get { return fAutoDisableValidators; }
        set { fAutoDisableValidators = value; }
      }
      protected bool fAutoDisableValidators = true;


      // Summary: Value for the property SubmitHidesOtherValidationGroups that is used by script.
      public bool SubmitHidesOtherValidationGroups
      {
        get { return fSubmitHidesOtherValidationGroups; }
        set { fSubmitHidesOtherValidationGroups = value; }
      }
      protected bool fSubmitHidesOtherValidationGroups = true;


      // Summary: When true, the change of style on controls with errors also applies to the extra
      // controls that DES has associated with them.
      public bool ChangeStyleOnControlsWithErrorIncludesExtraControls
      {
        get { return fChangeStyleOnControlsWithErrorIncludesExtraControls; }
        set { fChangeStyleOnControlsWithErrorIncludesExtraControls = value; }
      }
      protected bool fChangeStyleOnControlsWithErrorIncludesExtraControls;


      //////////////////////////////////////////////////////////////////////
      // Forces the validation globals to be output to the page.
      //
      public void ValidationGlobalsRequired()
      {
        fHasValidatorAction = true;
      }

      protected bool fHasValidatorAction;
      protected bool fHasAutoRunActions;
      protected bool fHasFieldStateActions;
      protected bool fHasValueWhenBlank;
      protected Hashtable fTextBoxesWithValueWhenBlank = new Hashtable();



      // Summary: Timing value used by the blink operator. It is the time in milliseconds between each 
      // transition. The default is 1000. 
      public virtual int BlinkTime
      {
        get { return fBlinkTime; }
        set { fBlinkTime = value; }
      }
      protected int fBlinkTime = 1000;

      // Summary: Defines the style of blink when someone changes the value of a field with an errors. 
      public virtual BlinkMode BlinkOnChange
      {
        get { return fBlinkOnChange; }
        set { fBlinkOnChange = value; }
      }
      protected BlinkMode fBlinkOnChange;


      // Summary: Defines the style of blink when someone attempts to submit a page that has an error on it. 
      public virtual BlinkMode BlinkOnSubmit
      {
        get { return fBlinkOnSubmit; }
        set { fBlinkOnSubmit = value; }
      }
      protected BlinkMode fBlinkOnSubmit;


      // Summary: Focus on the control that can be corrected when someone changes a field that has an error. Validators 
      //  must have their EventsThatValidate be set to OnChange, OnChangeAndSubmit, or Both. 
      public virtual bool FocusOnChange
      {
        get { return fFocusOnChange; }
        set { fFocusOnChange = value; }
      }
      protected bool fFocusOnChange;


      // Summary: Focus on the control that can be corrected when someone attempts to submit the page with errors on it. 
      public virtual bool FocusOnSubmit
      {
        get { return fFocusOnSubmit; }
        set { fFocusOnSubmit = value; }
      }
      protected bool fFocusOnSubmit;


      // Summary: Focus on the control that can be corrected when an error occurs after you change those values. 
      public virtual bool FocusAfterAlert
      {
        get { return fFocusAfterAlert; }
        set { fFocusAfterAlert = value; }
      }
      protected bool fFocusAfterAlert;


      // Summary: Show the alert message when someone changes the value of a field with an error.
      public virtual bool ShowAlertOnChange
      {
        get { return fShowAlertOnChange; }
        set { fShowAlertOnChange = value; }
      }
      protected bool fShowAlertOnChange;


      // Summary: Show the alert message when someone attempts to submit the page.
      public virtual bool ShowAlertOnSubmit
      {
        get { return fShowAlertOnSubmit; }
        set { fShowAlertOnSubmit = value; }
      }
      protected bool fShowAlertOnSubmit;



      // Summary: The number of times the page has to be submitted before Show Alert on Submit will run.
      // Throws ArgumentException if value < 0.
      public virtual int DelayAlertOnSubmitCount
      {
        get { return fDelayAlertOnSubmitCount; }
        set
        {
          if (value < 0)
            throw new System.ArgumentException("DelayAlertOnSubmitCount must be 0 or higher.");
          fDelayAlertOnSubmitCount = value;
        }
      }
      protected int fDelayAlertOnSubmitCount;


      // Summary: Show a JavaScript confirm dialog when someone attempts to submit the page while warnings
      // remain. OK will allow the submit button's action to run. Cancel abandons the submit.
      public virtual bool WarningsConfirmOnSubmit
      {
        get { return fWarningsConfirmOnSubmit; }
        set { fWarningsConfirmOnSubmit = value; }
      }
      protected bool fWarningsConfirmOnSubmit;


      // Summary: Template string used as a message when prompting to submit the page with warnings
      // remaining. The {0} will be replaced with a comma-separated list of the messages.
      public virtual string WarningsConfirmTemplate
      {
        get { return fWarningsConfirmTemplate; }
        set { fWarningsConfirmTemplate = value.Trim(); }
      }
      protected string fWarningsConfirmTemplate = "Are you sure you want to submit the page with these issues remaining?\n\n{0}";


      // Summary: If using the Localization Service, this identifies the lookup string ID used to define the Text
      // that is placed in WarningsConfirmTemplate.
      // Default: "", causing WarningsConfirmTemplate to be used. 
      public string WarningsConfirmTemplateLookupID
      {
        get { return fWarningsConfirmTemplateLookupID; }
        set { fWarningsConfirmTemplateLookupID = value.Trim(); }
      }
      protected string fWarningsConfirmTemplateLookupID = "";


      // Summary: Text placed before each item in the list of warnings shown to the user.
      // Defaults to "#. "
      public virtual string WarningsConfirmLeadText
      {
        get { return fWarningsConfirmLeadText; }
        set { fWarningsConfirmLeadText = value; }
      }
      protected string fWarningsConfirmLeadText = "#. ";


      // Summary: Set to true to change the control's appearance when it has an error.
      // Use the properties CheckBoxErrorCssClass, ListErrorCssClass and ControlErrorCssClass to assign CSS class
      // names to have different behaviors based on the type of control.
      public virtual bool ChangeStyleOnControlsWithError
      {
        get { return fChangeStyleOnControlsWithError; }
        set
        {
          fChangeStyleOnControlsWithError = value;
          SetUsingErrorCssClass(false);
          SetUsingErrorCssClass_Alt(false);
        }
      }
      protected bool fChangeStyleOnControlsWithError;


      // Summary: The CSS Class used for controls that are flagged as in error. Set to "" to
      // not use this. Use + before the name to append to the existing name.
      public virtual string ControlErrorCssClass
      {
        get { return fControlErrorCssClass; }
        set
        {
          fControlErrorCssClass = value.Trim();
          // Every "+" becomes a space, so "+DESVALFieldWithError" becomes " DESVALFieldWithError".
          // The leading space is what the Plus fields carry for appending to an existing class.
          fControlErrorCssClassPlus = fControlErrorCssClass.Replace("+", " ");
          SetUsingErrorCssClass(false);
        }
      }
      protected string fControlErrorCssClass = "+DESVALFieldWithError";
      protected internal string fControlErrorCssClassPlus = " DESVALFieldWithError";


      // Summary: The CSS Class used for Lists controls that are flagged as in error. Set to "" to
      // not use this. Use + before the name to append to the existing name. 
      public virtual string ListErrorCssClass
      {
        get { return fListErrorCssClass; }
        set
        {
          fListErrorCssClass = value.Trim();
          fListErrorCssClassPlus = fListErrorCssClass.Replace("+", " ");
          SetUsingErrorCssClass(false);
        }
      }
      protected string fListErrorCssClass = "+DESVALListWithError";
      protected internal string fListErrorCssClassPlus = " DESVALListWithError";


      // Summary: The CSS Class used for CheckBox controls that are flagged as in error. Set to "" to
      // not use this. Use + before the name to append to the existing name. 
      public virtual string CheckBoxErrorCssClass
      {
        get { return fCheckBoxErrorCssClass; }
        set
        {
          fCheckBoxErrorCssClass = value.Trim();
          fCheckBoxErrorCssClassPlus = fCheckBoxErrorCssClass.Replace("+", " ");

          SetUsingErrorCssClass(false);
        }
      }
      protected string fCheckBoxErrorCssClass = "+DESVALCheckBoxWithError";
      /// <summary>
      /// Unlike the other Plus defaults, this one has no leading space. It only gains one once
      /// CheckBoxErrorCssClass is assigned through its setter.
      /// </summary>
      protected internal string fCheckBoxErrorCssClassPlus = "DESVALCheckBoxWithError";



      //////////////////////////////////////////////////////////////////////
      // Controls fUsingErrorCssClass. It is set to false if all CSS class names are "";
      // pFirstTime set to true to calculate it only the first time.
      //
      protected virtual void SetUsingErrorCssClass(bool pFirstTime)
      {
        // With pFirstTime true, this returns early once the value has been computed. Setters pass
        // false so that every assignment recomputes it.
        if (pFirstTime && ! fUsingErrorCssClassSetFirstTime)
          return;

        // The flag is false whenever ChangeStyleOnControlsWithError is off, even if class names
        // are set. It is also false when all three names are "".
        fUsingErrorCssClass = ChangeStyleOnControlsWithError &&
                              (fControlErrorCssClass.Length > 0 || fListErrorCssClass.Length > 0 || fCheckBoxErrorCssClass.Length > 0);
        fUsingErrorCssClassSetFirstTime = false;
      }
      bool fUsingErrorCssClassSetFirstTime = true;
      protected bool fUsingErrorCssClass; // Set in the property, which will recompute it each time a value is assigned. 





      // Summary: Mode passed to the client-side for applying the error CSS class to checkboxes.
      // Throws ArgumentException if not 0, 1 or 2.
      public virtual int CheckBoxECCMode
      {
        get { return fCheckBoxECCMode; }
        set
        {
          if (value<0 || value>2)
            throw new System.ArgumentException("Values must be between 0 and 2.", "CheckBoxECCMode");
          fCheckBoxECCMode = value;
        }
      }

      protected int fCheckBoxECCMode;




      // Summary: The Alternative CSS Class used for controls that are flagged as in error. Set to "" to not use this. Use + before
      // the name to append to the existing name.
      public virtual string ControlErrorCssClass_Alt
      {
        get { return fControlErrorCssClass_Alt; }
        set
        {
          fControlErrorCssClass_Alt = value.Trim();
          fControlErrorCssClass_AltPlus = fControlErrorCssClass_Alt.Replace("+", " ");
          SetUsingErrorCssClass_Alt(false);
        }
      }
      protected string fControlErrorCssClass_Alt = "+DESVALFieldWithErrorAlt";
      protected internal string fControlErrorCssClass_AltPlus = " DESVALFieldWithErrorAlt";


      // Summary: The Alternative CSS Class used for Lists controls that are flagged as in error. Set to "" to not use this.  Use + before
      // the name to append to the existing name.
      public virtual string ListErrorCssClass_Alt
      {
        get { return fListErrorCssClass_Alt; }
        set
        {
          fListErrorCssClass_Alt = value.Trim();
          fListErrorCssClass_AltPlus = fListErrorCssClass_Alt.Replace("+", " ");
          SetUsingErrorCssClass_Alt(false);
        }
      }
      protected string fListErrorCssClass_Alt = "+DESVALListWithErrorAlt";
      protected internal string fListErrorCssClass_AltPlus = " DESVALListWithErrorAlt";


      // Summary: The Alternative CSS Class used for CheckBox controls that are flagged as in error. Set to "" to not use this. Use + before
      // the name to append to the existing name.
      public virtual string CheckBoxErrorCssClass_Alt
      {
        get { return fCheckBoxErrorCssClass_Alt; }
        set
        {
          fCheckBoxErrorCssClass_Alt = value.Trim();
          fCheckBoxErrorCssClass_AltPlus = fCheckBoxErrorCssClass_Alt.Replace("+", " ");
          SetUsingErrorCssClass_Alt(false);
        }
      }
      protected string fCheckBoxErrorCssClass_Alt = "+DESVALCheckBoxWithErrorAlt";
      /// <summary>
      /// Like the main checkbox default, this starts without the leading space until the setter
      /// runs.
      /// </summary>
      protected internal string fCheckBoxErrorCssClass_AltPlus = "DESVALCheckBoxWithErrorAlt";


      //////////////////////////////////////////////////////////////////////
      // Controls fUsingErrorCssClass_Alt. It is set to false if all APPLIED CSS class names are "";
      // pFirstTime set to true to calculate it only the first time.
      //
      protected virtual void SetUsingErrorCssClass_Alt(bool pFirstTime)
      {
        if (pFirstTime && ! fUsingErrorCssClass_AltSetFirstTime)
          return;

        // Only the _Alt class names are checked here, but the same ChangeStyleOnControlsWithError
        // switch gates the result.
        fUsingErrorCssClass_Alt = ChangeStyleOnControlsWithError &&
                              (fControlErrorCssClass_Alt.Length > 0 || fListErrorCssClass_Alt.Length > 0 || fCheckBoxErrorCssClass_Alt.Length > 0);
        fUsingErrorCssClass_AltSetFirstTime = false;
      }
      bool fUsingErrorCssClass_AltSetFirstTime = true;
      protected bool fUsingErrorCssClass_Alt; // Set in the property, which will recompute it each time a value is assigned. 




      // Summary: When set to true, this hilites fields near an error, causing the CSS Class
      // names for the property TextHiliteFieldsCssClass or NonTextHiliteFieldsCssClass to be applied based on the type of
      // control.
      public virtual bool HiliteFieldsNearbyError
      {
        get { return fHiliteFieldsNearbyError; }
        set { fHiliteFieldsNearbyError = value; }
      }
      protected bool fHiliteFieldsNearbyError;




      // Summary: The CSS Class name applied to text elements when HiliteFieldsNearbyError is on.
      // Like with other CSS Class names, you can use the + to mean append to the existing CSS Class name
      // rather than replace the CSS Class name.
      public virtual string TextHiliteFieldsCssClass
      {
        get { return fTextHiliteFieldsCssClass; }
        set
        {
          fTextHiliteFieldsCssClass = value.Trim();
          fTextHiliteFieldsCssClassPlus = fTextHiliteFieldsCssClass.Replace("+", " ");
        }
      }
      protected string fTextHiliteFieldsCssClass = "+DESVALTextHiliteFields";
      protected internal string fTextHiliteFieldsCssClassPlus = " DESVALTextHiliteFields";



      // Summary: The CSS Class name applied to non-text elements when HiliteFieldsNearbyError is on.
      // Like with other CSS Class names, you can use the + to mean append to the existing CSS Class name
      // rather than replace the CSS Class name.
      public virtual string NonTextHiliteFieldsCssClass
      {
        get { return fNonTextHiliteFieldsCssClass; }
        set
        {
          fNonTextHiliteFieldsCssClass = value.Trim();
          fNonTextHiliteFieldsCssClassPlus = fNonTextHiliteFieldsCssClass.Replace("+", " ");
        }
      }
      protected string fNonTextHiliteFieldsCssClass = "+DESVALNonTextHiliteFields";
      protected internal string fNonTextHiliteFieldsCssClassPlus = " DESVALNonTextHiliteFields";




      // Summary: The template string displayed in the alert that displays when there are errors.
      // The {0} is replaced with the list of error messages.
      public virtual string AlertTemplate
      {
        get { return fAlertTemplate; }
        set { fAlertTemplate = value; }
      }
      protected string fAlertTemplate = "Please correct these errors:\n{0}";


      // Summary: If using the Localization Service, this identifies the lookup string ID used to define the Text
      // that is placed in AlertTemplate.
      // Default: "", causing AlertTemplate to be used.
      public string AlertTemplateLookupID
      {
        get { return fAlertTemplateLookupID; }
        set { fAlertTemplateLookupID = value.Trim(); }
      }
      protected string fAlertTemplateLookupID = "";


      // Summary: Text placed before each item in the list of errors shown to the user.
      // Defaults to "#. " Requires AlertErrorListStyle = true.
      public virtual string AlertErrorLeadText
      {
        get { return fAlertErrorLeadText; }
        set { fAlertErrorLeadText = value; }
      }
      protected string fAlertErrorLeadText = "#. ";


      // Summary: When true, the alert message will show a list of messages instead of just one message.
      public virtual bool AlertErrorListStyle
      {
        get { return fAlertErrorListStyle; }
        set { fAlertErrorListStyle = value; }
      }
      protected bool fAlertErrorListStyle = true;


      // Summary: When true, the alert shows the summary messages from the validators.
      public virtual bool AlertShowsSummaryMessage
      {
        get { return fAlertShowsSummaryMessage; }
        set { fAlertShowsSummaryMessage = value; }
      }
      protected bool fAlertShowsSummaryMessage = true;


      // Summary: CSS Class used for the tokens in the error messages that are associated with the Label property of the control in error.
      public virtual string LabelTokenCssClass
      {
        get { return fLabelTokenCssClass; }
        set { fLabelTokenCssClass = value.Trim(); }
      }
      protected string fLabelTokenCssClass = "DESVALLabelToken";


      // Summary: CSS Class used for the tokens in the error messages that are associated with the PropertyDisplayName property.
      public virtual string PropertyTokenCssClass
      {
        get { return fPropertyTokenCssClass; }
        set { fPropertyTokenCssClass = value.Trim(); }
      }
      protected string fPropertyTokenCssClass = "DESVALPropertyToken";


      // Summary: CSS Class used for other tokens in error messages. Examples are {min}, {max}.
      public virtual string RuntimeTokenCssClass
      {
        get { return fRuntimeTokenCssClass; }
        set { fRuntimeTokenCssClass = value.Trim(); }
      }
      protected string fRuntimeTokenCssClass = "DESVALRuntimeToken";


      // Summary: CSS Class used for tokens in the summary messages that are associated with the Label property of the control in error.
      public virtual string SummaryLabelTokenCssClass
      {
        get { return fSummaryLabelTokenCssClass; }
        set { fSummaryLabelTokenCssClass = value.Trim(); }
      }
      protected string fSummaryLabelTokenCssClass = "DESVALSummaryLabelToken";


      // Summary: CSS Class used for tokens in the summary messages that are associated with the PropertyDisplayName property.
      public virtual string SummaryPropertyTokenCssClass
      {
        get { return fSummaryPropertyTokenCssClass; }
        set { fSummaryPropertyTokenCssClass = value.Trim(); }
      }
      protected string fSummaryPropertyTokenCssClass = "DESVALSummaryPropertyToken";


      // Summary: CSS Class used for other tokens in the summary messages. Examples are {min}, {max}.
      public virtual string SummaryRuntimeTokenCssClass
      {
        get { return fSummaryRuntimeTokenCssClass; }
        set { fSummaryRuntimeTokenCssClass = value.Trim(); }
      }
      protected string fSummaryRuntimeTokenCssClass = "DESVALSummaryRuntimeToken";




      // Summary: The validation group that validators also belong to when their Group property is not set
      public virtual string DefaultGroup
      {
        get { return fDefaultGroup; }
        set { fDefaultGroup = value.Trim(); }
      }
      protected string fDefaultGroup = "";



      // Summary: Identifies a control to receive focus when there is nothing else for focus to be set.
      public virtual Control InitialFocusControl
      {
        get { return fInitialFocusControl; }
        set
        {
          fInitialFocusControl = value;
          // Setting a focus control needs the Interactive Pages license and a page hookup so that
          // the focus script is emitted. Assigning null clears it without either.
          if (value != null)
          {
            RequiresInteractivePages();
            RegisterWithPage();
          }
        }
      }
      protected Control fInitialFocusControl;





      // Summary: If the application needs a confirm dialog before submitting the page, this holds the message
      // to display upon submitting.
      public virtual string ConfirmMessage
      {
        get { return fConfirmMessage; }
        set
        {
          fConfirmMessage = value.Trim();
          if (fConfirmMessage.Length > 0)
            RequiresInteractivePages();
        }
      }
      protected string fConfirmMessage = "";


      // Summary: If using the Localization Service, this identifies the lookup string ID used to define the Text
      // that is placed in ConfirmMessage.
      // Default: "", causing ConfirmMessage to be used.
      public string ConfirmMessageLookupID
      {
        get { return fConfirmMessageLookupID; }
        set
        {
          fConfirmMessageLookupID = value.Trim();
          if (fConfirmMessageLookupID.Length > 0)
            RequiresInteractivePages();
        }
      }
      protected string fConfirmMessageLookupID = "";


      // Summary: If the application needs a confirm dialog before submitting the page, but only if the submit button
      // (or link or menu option) using the ConfirmMessageGroup, this holds the group name.
      public virtual string ConfirmMessageGroup
      {
        get { return fConfirmMessageGroup; }
        set
        {
          fConfirmMessageGroup = value.Trim();
        }
      }
      protected string fConfirmMessageGroup = "";

      // Summary: The name of your custom script function that takes over the submit script and performs its
      // own actions instead.
      public virtual string CustomSubmitFunctionName
      {
        get { return fCustomSubmitFunctionName; }
        set { fCustomSubmitFunctionName = value.Trim(); }
      }
      protected string fCustomSubmitFunctionName = "";


      // Summary: Determines the order in which validation, the confirm dialog and the custom submit function run.
      public virtual SubmitOrderType SubmitOrder
      {
        get { return fSubmitOrder; }
        set { fSubmitOrder = value; }
      }
      protected SubmitOrderType fSubmitOrder;



      // Summary: (Deprecated by HintDisplay and HintAssociatedDisplay) Indicates the where the hint should be shown.
      [EditorBrowsable(EditorBrowsableState.Never)]
      public virtual HintsShowErrors HintsShowErrors
      {
        get { return HintManager.HintsShowErrors; }
        set { HintManager.HintsShowErrors = value; }
      }

      // Summary: (Deprecated by HintDisplay and HintAssociatedDisplay) CSS Class name assigned to the span/label associated with the control when the property HintsShowErrors is set to Label. Requires JavaScript.
      [EditorBrowsable(EditorBrowsableState.Never)]
      public virtual string HintsShowErrorsCssClass
      {
        get { return HintManager.HintsShowErrorsCssClass; }
        set { HintManager.HintsShowErrorsCssClass = value; }
      }


      // Summary: (Deprecated by HintDisplay and HintAssociatedDisplay) Second CSS Class name used when showing hints.
      [EditorBrowsable(EditorBrowsableState.Never)]
      public virtual string HintsShowErrorsCssClass2
      {
        get { return HintManager.HintsShowErrorsCssClass2; }
        set { HintManager.HintsShowErrorsCssClass2 = value; }
      }


      // Summary: (Deprecated by HintDisplay and HintAssociatedDisplay) Text used to separate hints.
      [EditorBrowsable(EditorBrowsableState.Never)]
      public virtual string HintsShowErrorsSeparator
      {
        get { return HintManager.HintsShowErrorsSeparator; }
        set { HintManager.HintsShowErrorsSeparator = value; }
      }



      // Summary: This object uses the form's OnReset event handler to force the page to look as it
      // did when it loaded when someone clicks a button of type Input Reset or code calls the Form Reset method.
      //
      // Set this to False if you write your own event handler.
      public virtual bool UseOnResetEventHandler
      {
        get { return fUseOnResetEventHandler; }
        set { fUseOnResetEventHandler = value; }
      }
      protected bool fUseOnResetEventHandler = true;


      // Summary: Required field markers are automatically hidden on the client side, so you don't have to work
      // at hiding them when validation is disabled.
      public virtual bool AutoHideRequiredFieldMarkers
      {
        get { return fAutoHideRequiredFieldMarkers; }
        set { fAutoHideRequiredFieldMarkers = value; }
      }
      protected bool fAutoHideRequiredFieldMarkers = false;


      // Summary: JavaScript to be ran after DES finished all validations and before control
      // is passed to setting the focus.
      public virtual string PostValidationUpdateScript
      {
        get { return fPostValidationUpdateScript; }
        set { fPostValidationUpdateScript = value.Trim(); }
      }
      protected string fPostValidationUpdateScript = "";


      // Summary: The name of a custom JavaScript function to run after DES performed basic
      // validation.
      public virtual string PostPageValidationFunctionName
      {
        get { return fPostPageValidationFunctionName; }
        set { fPostPageValidationFunctionName = value.Trim(); }
      }
      protected string fPostPageValidationFunctionName = "";


      // Summary: The name of a custom JavaScript function that takes over setting the focus.
      public virtual string SetFocusFunctionName
      {
        get { return fSetFocusFunctionName; }
        set { fSetFocusFunctionName = value.Trim(); }
      }
      protected string fSetFocusFunctionName = "";


      // Summary: Determines what to do with the ValueWhenBlank setting.
      public virtual ValueWhenBlankMode ValueWhenBlankMode
      {
        get { return fValueWhenBlankMode; }
        set { fValueWhenBlankMode = value; }
      }
      protected ValueWhenBlankMode fValueWhenBlankMode = ValueWhenBlankMode.RemoveBoth;


      // Summary: Determines how much the HTML of the button is changed when it is clicked.
      // Defaults to Auto.
      public virtual EnableButtonImageEffects EnableButtonImageEffects
      {
        get { return fEnableButtonImageEffects; }
        set { fEnableButtonImageEffects = value; }
      }
      protected EnableButtonImageEffects fEnableButtonImageEffects = EnableButtonImageEffects.Auto;


      // Summary: Message displayed when the user clicks a button while the
      // page was not completely loaded.  Defaults to: "Page is loading. Please wait."
      public virtual string PageIsLoadingMsg
      {
        get { return fPageIsLoadingMsg; }
        set { fPageIsLoadingMsg = value.Trim(); }
      }
      protected string fPageIsLoadingMsg = cPageIsLoadingMsg;
      private const string cPageIsLoadingMsg = "Page is loading. Please wait.";


      // Summary: No longer used.
      [Obsolete("No longer used. To turn off auto style sheets on this page, set EnableAutoStyleSheets=false. To change paths, use the StyleSheetManager class.")]
      public virtual string StyleSheetFileUrl
      {
        get { return fStyleSheetFileUrl; }
        set { fStyleSheetFileUrl = value.Trim(); }
      }
      protected string fStyleSheetFileUrl = "";


      // Summary: When true, DES uses StyleSheetManager to output the style sheets it needs
      // to make itself work.  
      public virtual bool EnableAutoStyleSheets
      {
        get { return fEnableAutoStyleSheets; }
        set { fEnableAutoStyleSheets = value; }
      }
      protected bool fEnableAutoStyleSheets = true;



      // Summary: The skinID of the default formatter used by DisplayErrorMessage controls when its ErrorFormatterSkinID
      // is empty.
      public virtual string DefaultErrorFormatterSkinID
      {
        get { return fDefaultErrorFormatterSkinID; }
        set { fDefaultErrorFormatterSkinID = value.Trim(); }
      }
      protected string fDefaultErrorFormatterSkinID = "";





      // Summary: Returns true if all validators are valid.
      // Note: this does not reflect validators that are set to WarningMode. Those validators produce a warning, not an error.
      public bool IsValid
      {
        get { return fIsValid; }
        set { fIsValid = value; }
      }
      protected bool fIsValid = true;



      // Summary: Returns true if Validate was called first.
      public bool HasValidated
      {
        get { return fHasValidated; }
      }
      protected bool fHasValidated;




      public void ValidationSummariesRequired()
      {
        fHasValidationSummaries = true;
      }
      protected bool fHasValidationSummaries;
      protected ArrayList fFieldStateControllers;


      // Summary: Gives any user class a convenient way to association name/value pairs with a DESPage object.
      // Use this instead of subclassing DESPage to attach new properties.
      public Hashtable Items
      {
        get
        {
          if (fItems == null)
            fItems = new Hashtable();
          return fItems;
        }
      }
      protected Hashtable fItems;



      // Summary: Internal object holding controls by name permitting them to share data with each other.
      internal Hashtable SharedControls
      {
         get
         {
            if (fSharedControls == null)
               fSharedControls = new Hashtable();
            return fSharedControls;
         }
      }
      protected Hashtable fSharedControls;




      // Summary: TRUE causes more information to be sent to the HttpTrace console. For debugging mostly.
      public bool EnableTrace
      {
        get { return fEnableTrace; }
        set
        {
          fEnableTrace = value;
          if (fEnableTrace && fOwnerPage != null)
            fOwnerPage.Trace.Write("EnableTrace set to true. There are " + Actions.Count + " Action objects already defined on this page.");
        }
      }
      protected bool fEnableTrace;


      // Summary: Returns true if the browser has JavaScript enabled. This only detects it if DetectJavaScript is true.
      // DES will not know about JavaScript until the page has had at least one
      // post back. 
      public virtual bool JavaScriptEnabled
      {
         get
         {
            // The result is computed once per DESPage and cached. The setter also marks it as
            // checked, so an assigned value is never recomputed.
            if (!fCheckedJavaScript)
            {
               fCheckedJavaScript = true;
               // if the browser doesn't do reliable scripting, then
               // work like they have JS disabled.
               if (!Browser.ReliableScripting)
               {
                  fJavaScriptEnabled = false;
                  // stop here.
                  return false;
               }
               // Without detection, or without a page, the default of true stands.
               if (fDetectJavaScript && fOwnerPage != null)
               {
                  Object lVal = null;
                  try
                  {
                     // Reading Session throws when session state is unavailable. Detection is then
                     // turned off both here and in the global default, and JavaScript is assumed
                     // to be on.
                     lVal = fOwnerPage.Session[cJavaScriptEnabledSessionName];
                  }
                  catch (System.Exception)
                  {
                     // Session State is disabled somehow.
                     // disable javascript detection
                     DetectJavaScript = false;
                     // reflect the global value
                     Globals.DefaultDetectJavaScript = false;
                     fJavaScriptEnabled = true;
                     return true;
                  }

                  // On the first request there is neither a session value nor a hidden field, so
                  // fJavaScriptEnabled keeps its default of true until a postback carries the
                  // DES_JSE field.
                  if (lVal == null)
                  {
                     // no idea if its there.
                     if (fOwnerPage.IsPostBack && fOwnerPage.Request.Form[cJavaScriptEnabledFieldName] != null)
                     {
                        // found the hidden field.  use it.
                        fJavaScriptEnabled = (fOwnerPage.Request.Form[cJavaScriptEnabledFieldName].ToString().Length > 0);
                        // The value is stored in the session so that later requests skip reading
                        // the form field. A non-empty field means the script ran and set its
                        // value.
                        fOwnerPage.Session.Add(cJavaScriptEnabledSessionName, fJavaScriptEnabled);
                     }
                  } else if (lVal is bool)
                  {
                     // it was found in the session.
                     fJavaScriptEnabled = (bool) lVal;
                  } else if (lVal is string)
                  {
                     // it was found in the session.
                     fJavaScriptEnabled = ((string) lVal != "False");
                  }
                  else
                  {
                     // disable javascript detection
                     DetectJavaScript = false;

                     // reflect the global value
                     Globals.DefaultDetectJavaScript = false;

                     fJavaScriptEnabled = true;
                  }
               }
            }
            return fJavaScriptEnabled;
         }
         set
         {
            fJavaScriptEnabled = value;
            fCheckedJavaScript = true;
         }
      }
      private bool fJavaScriptEnabled = true;
      private bool fCheckedJavaScript;


      // Summary: TRUE enables testing for JavaScript.
      // Defaults to true.
      public bool DetectJavaScript
      {
        get { return fDetectJavaScript; }
        set { fDetectJavaScript = value; }
      }
      protected bool fDetectJavaScript = true;


      /////////////////////////////////////////////////////////////
      // Internal functions for conditions to call
      //

      internal void RequiresProValidators()
      {
        fLicenseEVRequired = true;
      }

      internal void RequiresMoreValidators()
      {
        fLicenseMVRequired = true;
      }


      internal void RequiresTextBoxesControls()
      {
        fLicenseDECRequired = true;
      }


      internal void RequiresDateAndTimeControls()
      {
        fLicenseDATRequired = true;
      }


      internal void RequiresInteractivePages()
      {
        fLicenseIPRequired = true;
      }


      internal void RequiresInputSecurity()
      {
        fLicenseISRequired = true;
      }

      internal bool fLicenseEVRequired, fLicenseMVRequired, fLicenseDECRequired, fLicenseDATRequired, fLicenseIPRequired, fLicenseISRequired;


      // Summary: Informs the DESPage what product license keys where used.
      internal void CheckProductLicense(int pProductLicense)
      {
        switch (pProductLicense)
        {
          case ProductLicensing.ProductLicense.Professional:
            RequiresProValidators();
            break;

          case ProductLicensing.ProductLicense.More:
            RequiresMoreValidators();
            break;

          case ProductLicensing.ProductLicense.TextBoxes:
            RequiresTextBoxesControls();
            break;

          case ProductLicensing.ProductLicense.InteractivePages:
            RequiresInteractivePages();
            break;

          case ProductLicensing.ProductLicense.InputSecurity:
            RequiresInputSecurity();
            break;
        }
      }




      // Summary: Obsolete.
      [Obsolete("The locations of scripts have changed from VAM to DES. Contact tech support to determine the name, file, and setup for a particular script.", true)]
      public void RegisterGlobalScriptFile()
      {
      }


      // Summary: Obsolete.
      [Obsolete("The locations of scripts have changed from VAM to DES. Contact tech support to determine the name, file, and setup for a particular script.", true)]
      public void RegisterExtendedValidationScriptFile()
      {
      }

      // Summary: Obsolete.
      [Obsolete("The locations of scripts have changed from VAM to DES. Contact tech support to determine the name, file, and setup for a particular script.", true)]
      public void RegisterFieldStateScriptFile()
      {
      }


      // Summary: Obsolete.
      [Obsolete("The locations of scripts have changed from VAM to DES. Contact tech support to determine the name, file, and setup for a particular script.", true)]
      public void RegisterDataTypeTextBoxScriptFile()
      {
      }


      // Summary: Obsolete.
      [Obsolete("The locations of scripts have changed from VAM to DES. Contact tech support to determine the name, file, and setup for a particular script.", true)]
      public void RegisterSpinScriptFile()
      {
      }


      // Summary: Obsolete.
      [Obsolete("The locations of scripts have changed from VAM to DES. Contact tech support to determine the name, file, and setup for a particular script.", true)]
      public void RegisterSpecialValidationScriptFile()
      {
      }


      // Summary: Obsolete.
      [Obsolete("The locations of scripts have changed from VAM to DES. Contact tech support to determine the name, file, and setup for a particular script.", true)]
      public void RegisterMultiSegDataEntryScriptFile()
      {
      }


      // Summary: Obsolete.
      [Obsolete("The locations of scripts have changed from VAM to DES. Contact tech support to determine the name, file, and setup for a particular script.", true)]
      public void RegisterHintScriptFile()
      {
      }


      // Summary: Obsolete.
      [Obsolete("The locations of scripts have changed from VAM to DES. Contact tech support to determine the name, file, and setup for a particular script.", true)]
      public void RegisterBlinkScriptFile()
      {
      }


      // Summary: Obsolete.
      [Obsolete("The locations of scripts have changed from VAM to DES. Contact tech support to determine the name, file, and setup for a particular script.", true)]
      public void RegisterCalcScriptFile()
      {
      }

      // Summary: Obsolete.
      [Obsolete("The locations of scripts have changed from VAM to DES. Contact tech support to determine the name, file, and setup for a particular script.", true)]
      public void RegisterCallbackScriptFile()
      {
      }

      // Summary: Registers an Action object with this page
      public virtual void AddAction(BaseAction pAction)
      {
        if (!fInDesignMode)
        {
          Actions.Add(pAction);
          // Flags gathered here decide later whether AddToPage runs auto actions.
          if (pAction.AutoRunAction)
            fHasAutoRunActions = true;
          if (pAction is BaseFieldStateAction)
            fHasFieldStateActions = true;

          if (EnableTrace)
            fOwnerPage.Trace.Write("Added the Action class " + pAction.GetType().FullName + " associated with the control ClientID " +  pAction.Owner.ClientID + " and class " + pAction.Owner.GetType().FullName + ".");
        }
      }
      // Summary: Tells the DESPage that it needs to setup for Validation Summary processing.
      public virtual void AddValidationSummary(BaseValidationSummary pValidationSummaryControl)
      {
        RequiresProValidators();
        fHasValidationSummaries = true;
        if (!fInDesignMode)
          RegisterWithPage();
      }

      public virtual void AddFieldStateControllers(BaseFieldStateController pFSController)
      {
        if (fFieldStateControllers == null)
          fFieldStateControllers = new ArrayList();
        fFieldStateControllers.Add(pFSController);
          
        RequiresInteractivePages();
      }



      // Summary: Registers a Validator control with this page.
      internal void AddValidator(BaseValidator pValidator)
      {
        fHasValidatorAction = true;
        // Only BaseAnyValidator instances are tracked in Validators, but any validator turns on
        // the validation globals.
        if (pValidator is BaseAnyValidator)
          Validators.Add(pValidator);
      }

      // Summary: Removes a Validator control from being verified.
      internal void RemoveValidator(BaseValidator pValidator)
      {
        Validators.Remove(pValidator);
      }

      internal void Terminate()
      {
        // Marking the page as both registered and already rendered blocks any later hookup or
        // output after termination.
        fRegisteredWithPage = true;
        fAddToPageRun = true;
        if (fOwnerPage != null)
          fOwnerPage.PreRenderComplete -= new EventHandler(PagePreRegister);
      }
      
      protected Page fOwnerPage;
      internal bool fOwnerPageLocked;

	  /////////////////////////////////////////////////////////////
      // Summary: The instance of the ASP.NET Page object being used.
      // By default, its set to the Page object that handles the current request. If you are using an alternative
      // handler, you have to assign this property with an instance of the actual Page class.
      public Page OwnerPage
      {
        get { return fOwnerPage; }
        set
        {
          // Changing the page does not move registrations or event hooks already made on the old
          // page.
          fOwnerPage = value;
          if (EnableTrace)
            fOwnerPage.Trace.Write(
                "DESPage.fOwnerPage was changed. Any scripts and controls added to the page previously assigned are abandoned. The new page class is " +
                fOwnerPage.GetType().FullName + ".");
        }
      }
	  /////////////////////////////////////////////////////////////


      // Summary: Sets or gets if the Page is in a post back.
      //   This is equivalent to Page.IsPostBack, but it allows you to override the value.
      public bool IsPostBack
      {
        get
        {
          if (HttpContext.Current == null)
             return false;
          // The value is read from the page once and then cached. An assigned value always
          // overrides it. At design time, this is always false.
          if (!fIsPostBackSet)
             fIsPostBack = fOwnerPage.IsPostBack;
		  fIsPostBackSet = true;
          return fIsPostBack;
        }
        set
        {
          fIsPostBackSet = true;
          fIsPostBack = value;
        }
      }
      protected bool fIsPostBack;
      bool fIsPostBackSet = false;

      private bool fRegisteredWithPage;
      protected HtmlForm fForm;
      private bool fAddToPageRun;
      internal bool fInCallback;



      // Summary: Registers this object with the Page object. It uses OwnerPage to find the page it should be
      // connected with.
      public void RegisterWithPage()
      {
        if (!fInDesignMode && !fRegisteredWithPage)
        {
          // Without a page, nothing can be hooked, so registration fails with guidance instead of
          // a null reference.
          if (fOwnerPage == null)
            throw new DESException("DES does not know what the current Page object is. Please call GarlaNia.DES.Globals.UsingAltHttpHandler(Page) as the first line of your Page_Load method.");

          // Register with the page
          fOwnerPage.PreRenderComplete += new EventHandler(PagePreRegister);
          fForm = fOwnerPage.Form;


          if (fForm == null && fEnableTrace)
            fOwnerPage.Trace.Write("The Page.Form property is null. The page class assigned is " + fOwnerPage.GetType().FullName + ". If this class is an alternative HttpHandler, call GarlaNia.VAM.Globals.UsingAltHttpHandler with the real page object.");

          // Setting this flag makes later calls no-ops, so the event handler is never attached
          // twice.
          fRegisteredWithPage = true;
          if (EnableTrace)
             fOwnerPage.Trace.Write("DES registered PreRenderCompleted event");
        }
      }

      public void PagePreRegister(object pSender, EventArgs pArgs)
      {
        AddToPage();
      }
      // Summary: Outputs all scripts and settings DES needs to the page. Runs only once.
      //
      // End Users must call this or use RegisterWithPage.
      public void AddToPage()
      {
         // run it just once!
         if (fAddToPageRun)
            return;
         fAddToPageRun = true;

         if (!fInDesignMode)
         {
            if (fOwnerPage == null)
               throw new DESException("DES does not know what the current Page object is. Please call GarlaNia.DES.Globals.UsingAltHttpHandler(Page) as the first line of your Page_Load method.");

            // In an AJAX callback, the license script, debug checks, action definitions and common
            // script files are skipped, because the full page already has them.
            fInCallback = AJAXManager.Current.InCallback;
            if (! fInCallback)
               DebugManager.Check(fOwnerPage, true);
            if (EnableTrace) fOwnerPage.Trace.Write("DESPage is rendering its scripts.");
            if (! fInCallback)
            {
               try
               {
                  string lScript = ProductLicensing.CheckLicense(fLicenseEVRequired, fLicenseMVRequired, fLicenseDECRequired, fLicenseDATRequired, fLicenseIPRequired, fLicenseISRequired);
                  if (lScript.Length > 0)
                     ClientScripts.RegisterStartupScript("DESPageLic", lScript, false, -1);
               }
               catch (Exception e)
               {
                  if (! fInCallback)
                  {
                     fLicenseDescriptionOnPage = fLicenseDescriptionOnPage + "\nException thrown: " + e.Message + "\n";
                     DebugManager.Check(fOwnerPage, false);
                  }
                  // Rethrowing with "throw e" resets the exception's stack trace to this line.
                  throw e;
               }
            }

            // remove those Action classes that have bad controls.
            // Any that remain are on the page.
            for (int I = 0; I < Actions.Count; )
            {
               BaseAction lAction = (BaseAction) Actions[I];
               if (!lAction.SetupComplete || !lAction.Owner.Visible || lAction.Owner.Page == null)
                  Actions.RemoveAt(I);
               else
                  I++;
            }

            SetupJavascriptDetection();

            // pick the control to receive focus
            if (fOwnerPage.Request.Form[cInitialFocusID] != null)
            {
               try
               {
                 InitialFocusControl = fOwnerPage.FindControl(fOwnerPage.Request.Form[cInitialFocusID]);
               }
               catch (Exception)
               {
                 // the control isn't there. ignore the hidden value.
               }
            }


            // add validation to the page
            if (fHasValidatorAction)
               DefineValidation();

            // Auto Run Action objects.
            if (fHasAutoRunActions)
               AutoRunActions();

            // Add Client side Action System
            DefineClientSideActions();

            this.SubmitPageManager.AddSubmitInfoObjectsScripts();

            // When validation is defined, DefineValidation has already registered the
            // DES_ValOnSubmit statement. Otherwise the submit manager adds its own on-submit
            // statement.
            if (! fHasValidatorAction)
               this.SubmitPageManager.AddToOnSubmitStatement();

            DefineClientSideCultureInfo();

            if (UseOnResetEventHandler)
               SetupOnResetEvent(fForm);

            DefineValueWhenBlank();
            AddAutoPostBackToPage();

            // Error classes collected by PrepControlErrorCssClass during validation are applied
            // here, after validation, so they end up in the rendered output.
            ApplyControlErrorCssClass();

            this.MenuClickItemManager.CreateScripts();
            DefineSpecialDatesObjects();

            this.HintManager.AddScriptsToPage();
            this.ChangeMonitor.AddScriptsToPage();
            this.SpinnerManager.AddScriptsToPage(this);

            if (fStaticErrorMessagePopupViewsUsed != null)
               fStaticErrorMessagePopupViewsUsed.AddGlobalArrayToPage(this, (int)PopupViewArrayType.StaticErrorMessages);
            if (fStaticHintPopupViewsUsed != null)
               fStaticHintPopupViewsUsed.AddGlobalArrayToPage(this, (int)PopupViewArrayType.StaticHints);

            if (fForceClientSideToolkitGlobals)
               PopupViewList.AddPopupGlobalsToPage(this);


            if (!fInCallback)
               DebugManager.Check(fOwnerPage, false);

            this.AJAXManager.OutputDescriptionToPage();
            if (fValidationReport != null)
               this.ValidationReport.OutputDescriptionToPage();

            DefineCommonJavaScript();

            this.StyleSheetManager.AutoOutputLinkTags();

            if (EnableTrace) fOwnerPage.Trace.Write("RegisterScripts is outputting scripts.");
            // All collected scripts move to the page in this single step, so every registration
            // must come before it.
            ClientScripts.TransferToPage();
            AJAXManager.ShowInAJAXUpdatesInTrace(fOwnerPage);
         }
      }



      protected virtual void DefineCommonJavaScript()
      {
         if (!fInCallback || this.AJAXManager.DebugMode)
            this.ScriptFileManager.AddToPage();
      }


      //////////////////////////////////////////////////////////////////////
      // Add the validation script to the page, including the validation globals
      //
      protected virtual void DefineValidation()
      {
        // Validation scripts are skipped entirely for browsers without reliable scripting or with
        // JavaScript detected as off.
        if (!Browser.ReliableScripting || !JavaScriptEnabled)
          return;

        // Common Validation Code
        if (!fInCallback)
        {
          ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Validation1);
          fOwnerPage.ClientScript.RegisterHiddenField(cPageValidationGroup, fDefaultGroup.ToUpper());
          fOwnerPage.ClientScript.RegisterOnSubmitStatement(typeof(DESPage), "DES_ValOnSubmit", "if (!DES_ValOnSubmit())return false;");
        }

        // Validation globals
        if (!fInCallback)
           ClientScripts.RegisterClientScriptBlock("DES_ValGlobals", "var gDES_VG=" + GetValidationGlobals() + ";", true);

        // Server side summary messages
        if (AJAXManager.Current.CanOutputRegisterScripts())
        {
          string lMsgs = GetServerSideSummaryMsgArray();
          if (lMsgs.Length > 0)
            ClientScripts.RegisterClientScriptBlock("SSMsgs", "var gDES_SSMsgs=" + lMsgs + ";", true, 20);
        }

        // Focus Lookup
        if (FocusOnSubmit)
        {
          // Automatic focus on the first invalid control happens only on postbacks or callbacks,
          // only when nothing else has chosen a focus control, and only when the Interactive Pages
          // license flag is set.
          if (IsPostBack || fInCallback)
          {
            if (fInitialFocusControl == null && fLicenseIPRequired)
            {
              foreach (BaseAnyValidator Validator in Validators)
              {
                if (!Validator.IsValid && Validator.Enabled)
                { // validator is bad
                  Control lControl = Validator.ValidatorAction.Condition.GetControl(0);
                  if (lControl != null && lControl.Visible)
                  {
                    InitialFocusControl = lControl;
                    break;
                  }
                }
              }
            }
          }
        }

        // disable focus on a post back if something else already did.
        //
        if (fInitialFocusControl != null &&
            fOwnerPage.IsPostBack &&
            fOwnerPage.Request.Form["__LASTFOCUS"] != null &&
            fOwnerPage.Request.Form["__LASTFOCUS"].Length > 0)
          InitialFocusControl = null;
      }


      protected const string cPageValidationGroup = "DES_Group";
      protected const string cInitialFocusID = "__DESLF";


      //////////////////////////////////////////////////////////////////////
      // Returns a JSON like string with the validation globals.
      protected virtual string GetValidationGlobals()
      {
        // Passing true recomputes fUsingErrorCssClass only if no property setter has done so yet.
        // After any setter has run, the cached value stands.
        SetUsingErrorCssClass(true); // just in case someone changed pieces.;
        
        bool lHiliteControls = HiliteFieldsNearbyError && (TextHiliteFieldsCssClass.Length > 0 || NonTextHiliteFieldsCssClass.Length > 0);

        ScriptBuilder lBuilder = new ScriptBuilder();
        lBuilder.StartObject();

        lBuilder.RegisterValue("VCnt", Validators.Count);

        // Events to focus and alert
        bool lNeedsPOC = FocusOnChange || ShowAlertOnChange || fUsingErrorCssClass || fUsingErrorCssClass_Alt || lHiliteControls;
        // The client-side "process on change" block is needed whenever anything reacts to a field
        // change: focus, alert, error CSS (main or alternate) or hiliting. FOC and AOC are only
        // sent when this block is present.
        if (lNeedsPOC)
        {
          lBuilder.RegisterValue("POC", 1);
          lBuilder.RegisterValue("FOC", FocusOnChange);
          lBuilder.RegisterValue("AOC", ShowAlertOnChange);
        }
        // Submit processing is also forced on when validation summaries exist, so that they are
        // filled even when no focus or alert is wanted. Unlike the on-change test, the alternate
        // error CSS is not part of this condition.
        bool lNeedsPOS = FocusOnSubmit || ShowAlertOnSubmit || fUsingErrorCssClass || fHasValidationSummaries || lHiliteControls;
        if (lNeedsPOS)
        {
          lBuilder.RegisterValue("POS", 1);
          lBuilder.RegisterValue("FOS", FocusOnSubmit);
          lBuilder.RegisterValue("AOS", ShowAlertOnSubmit);
          // DES_ValOnSubmit decrements the count before it checks it, so the value sent is one
          // higher than the property. For example, a DelayAlertOnSubmitCount of 2 is sent as
          // DAOS=3. When the count is 0, the key is omitted entirely.
          if (ShowAlertOnSubmit && DelayAlertOnSubmitCount > 0)
            // Note: logic in DES_ValOnSubmit: Decremented before it runs, so need to add 1
            lBuilder.RegisterValue("DAOS", DelayAlertOnSubmitCount + 1);
        }

        // Special Change Styles on Controls with Errors

        if (fUsingErrorCssClass)
        {
          lBuilder.RegisterValue("ErrCtlCss", StyleSheetManager.PrepCssClassForBrowser(fControlErrorCssClassPlus, null, this));
          lBuilder.RegisterValue("ErrLstCss", StyleSheetManager.PrepCssClassForBrowser(fListErrorCssClassPlus, null, this));
          lBuilder.RegisterValue("ErrChkCss", StyleSheetManager.PrepCssClassForBrowser(fCheckBoxErrorCssClassPlus, null, this));
        }
        if (fUsingErrorCssClass_Alt)
        {
          lBuilder.RegisterValue("ErrCtlCss2", StyleSheetManager.PrepCssClassForBrowser(fControlErrorCssClass_AltPlus, null, this));
          lBuilder.RegisterValue("ErrLstCss2", StyleSheetManager.PrepCssClassForBrowser(fListErrorCssClass_AltPlus, null, this));
          lBuilder.RegisterValue("ErrChkCss2", StyleSheetManager.PrepCssClassForBrowser(fCheckBoxErrorCssClass_AltPlus, null, this));
        }
        if (fUsingErrorCssClass || fUsingErrorCssClass_Alt)
        {
          lBuilder.RegisterValue("CBECCMd", CheckBoxECCMode);
        }

        if (lHiliteControls)
        {
          // Change Styles on Hilite Controls
          lBuilder.RegisterValue("THltCss", StyleSheetManager.PrepCssClassForBrowser(fTextHiliteFieldsCssClassPlus, null, this));
          lBuilder.RegisterValue("NTHltCss", StyleSheetManager.PrepCssClassForBrowser(fNonTextHiliteFieldsCssClassPlus, null, this));
        }



        // Alert

        if (ShowAlertOnChange || ShowAlertOnSubmit)
        {
          string lVal = StringLookup.StringIDLookup(AlertTemplateLookupID, AlertTemplate, StringLookup.StringLookupGroup.ValidationMisc);
          // Both the literal two-character sequence "\n" and real newlines become {NEWLINE}, so
          // the template can be embedded in the script as a single-line string.
          lBuilder.RegisterValue("AltTmpt", lVal.Replace("\\n", "{NEWLINE}").Replace("\n", "{NEWLINE}"));
          lBuilder.RegisterValue("AltLdTxt", AlertErrorLeadText.Replace("\\n", "{NEWLINE}").Replace("\n", "{NEWLINE}"));
          lBuilder.RegisterValue("AltLstStl", AlertErrorListStyle);
          lBuilder.RegisterTrueAsOne("ASEM", !AlertShowsSummaryMessage);
        } else
        {
          // When no alert is shown, empty templates are still sent so that the client-side globals
          // always define these keys.
          lBuilder.RegisterValue("AltTmpt", "");
          lBuilder.RegisterValue("AltLdTxt", "");
          lBuilder.RegisterValue("AltLstStl", true);
        }

        // Blink

        lBuilder.RegisterValue("BlkT", BlinkTime);
        lBuilder.RegisterValue("BlkOC", BlinkModeToInt(BlinkOnChange));
        lBuilder.RegisterValue("BlkOS", BlinkModeToInt(BlinkOnSubmit));

        if (BlinkOnChange != BlinkMode.Off || BlinkOnSubmit != BlinkMode.Off)
          ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Blink);

        // Confirms

        string lConfirmVal = StringLookup.StringIDLookup(ConfirmMessageLookupID, ConfirmMessage, StringLookup.StringLookupGroup.ConfirmMessages);
        if (lConfirmVal.Length > 0)
        {
          lBuilder.RegisterValue("CnfM", lConfirmVal.Replace("\\n", "{NEWLINE}").Replace("\n", "{NEWLINE}"));
          lBuilder.RegisterValue("CnfG", ConfirmMessageGroup.ToUpper());
        }

        if (CustomSubmitFunctionName.Length > 0)
          lBuilder.RegisterValue("CSFN", CustomSubmitFunctionName);

        // Each order is sent as an array of step numbers: 0 is validate, 1 is confirm, 2 is the
        // custom function. For example, ConfirmValidateCustom gives (1,0,2). An unmatched
        // SubmitOrder leaves the value "", which is emitted as code.
        string lOrderVal = "";
        switch (SubmitOrder)
        {
          case SubmitOrderType.ConfirmCustomValidate:
            lOrderVal = "new Array(1,2,0)";
            break;
          case SubmitOrderType.ConfirmValidateCustom:
            lOrderVal = "new Array(1,0,2)";
            break;
          case SubmitOrderType.CustomConfirmValidate:
            lOrderVal = "new Array(2,1,0)";
            break;
          case SubmitOrderType.CustomValidateConfirm:
            lOrderVal = "new Array(2,0,1)";
            break;
          case SubmitOrderType.ValidateConfirmCustom:
            lOrderVal = "new Array(0,1,2)";
            break;
          case SubmitOrderType.ValidateCustomConfirm:
            lOrderVal = "new Array(0,2,1)";
            break;
        }
        lBuilder.RegisterValueFromCode("SOrd", lOrderVal);

        if (FocusAfterAlert)
          lBuilder.RegisterValue("FAA", 1);

        if (SetFocusFunctionName.Length>0)
          lBuilder.RegisterValue("FocF", SetFocusFunctionName);

        if (PostValidationUpdateScript.Length > 0)
          lBuilder.RegisterValue("VUpdF", this.PostValidationUpdateScript);

        lBuilder.RegisterStringWhenAssigned("PPVFN", this.PostPageValidationFunctionName);

        lBuilder.RegisterTrueAsOne("ADVal", this.AutoDisableValidators); 

        // Special methods that makes it easy to confirm the submit of a page in case there is
        // a warning
        if (WarningsConfirmOnSubmit)
        {
          string lTemplateVal = StringLookup.StringIDLookup(WarningsConfirmTemplateLookupID, WarningsConfirmTemplate, StringLookup.StringLookupGroup.ConfirmMessages);

          // If the template has no {0} placeholder, the list of warnings is appended on a new
          // line. This means the list is always shown.
          if (lTemplateVal.IndexOf("{0}") == -1)
            lTemplateVal += "\n{0}";
          lTemplateVal = lTemplateVal.Replace("\\n", "{NEWLINE}").Replace("\n", "{NEWLINE}");
          // This guard only matters for an empty template. Because "\n{0}" was appended above, the
          // value is never empty at this point.
          lBuilder.RegisterValue("WCMsg", lTemplateVal.Length>0 ? lTemplateVal : "{0}");
          ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Validation2);
          lBuilder.RegisterValue("WCLdTxt", WarningsConfirmLeadText.Replace("\\n", "{NEWLINE}").Replace("\n", "{NEWLINE}"));
        }

        lBuilder.RegisterTrueAsOne("AHRFM", AutoHideRequiredFieldMarkers);
        lBuilder.RegisterTrueAsOne("SKVG", !SubmitHidesOtherValidationGroups);
        lBuilder.RegisterTrueAsOne("EXHF", ChangeStyleOnControlsWithErrorIncludesExtraControls);

        lBuilder.EndElement();
        return lBuilder.GetScript();
      }

		protected internal string GetServerSideSummaryMsgArray()
		{
			if (fServerSideSummaryMessages != null)
			{
            ScriptBuilder lBuilder = new ScriptBuilder();
				lBuilder.StartArray();
				foreach (ServerSideSummaryMessage lMsg in fServerSideSummaryMessages)
				{
					lBuilder.StartObject();
					lBuilder.RegisterValue("Msg", lMsg.fMsg);
					if (lMsg.fControl == null)
						lBuilder.RegisterValueFromCode("FldId", "null");
					else
						lBuilder.RegisterValue("FldId", lMsg.fControl.ClientID);
					lBuilder.RegisterValue("Grp", lMsg.fGroup);

					lBuilder.EndElement();
				}
				lBuilder.EndElement();

            if (ShowAlertOnSubmit)
            {
            // On a postback or callback with ShowAlertOnSubmit, the messages are emitted as a
            // startup script that shows the alert at once. The method then returns "", so the
            // caller registers no second copy.
            if (this.IsPostBack || AJAXManager.Current.InCallback)
            {
              ClientScripts.RegisterStartupScript("DelayedAlert", "var gDES_SSMsgs=" + lBuilder.GetScript() + ";gDES_ValErrMsgs=gDES_SSMsgs;\nDES_PostValidateAction(null, false, true);\n", true, 9);
              return "";
            }
            }
				return lBuilder.GetScript();
			}
			return "";
		}
      protected ArrayList fServerSideSummaryMessages;


      // Summary: Adds a summary message created on the server side so it can be shown on the client side.
      internal void AddServerSideSummaryMessage(string pSummaryMessage, Control pControl, string pGroup)
      {
        // Messages that are blank after trimming are dropped. A null message would throw here.
        if (pSummaryMessage.Trim().Length == 0)
          return;
        if (fServerSideSummaryMessages == null)
          fServerSideSummaryMessages = new ArrayList();
        fServerSideSummaryMessages.Add(new ServerSideSummaryMessage(pSummaryMessage, pControl, pGroup));
      }





      // Summary: Common code for adding a script to the client to detect when
      // JavaScript is in the browser.
      protected void SetupJavascriptDetection()
      {
        // Setup client-side script that can detect if JavaScript is supported
        if (fInCallback)
          return;
        try
        {
          // The hidden field and its script are emitted only until the session has a recorded
          // answer. After that, JavaScriptEnabled reads the session instead.
          if (fDetectJavaScript &&
            fJavaScriptEnabled &&
            Browser.ReliableScripting &&
            fOwnerPage.Session[cJavaScriptEnabledSessionName] == null)
          {
            ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Common);
            StringBuilder lBuilder = new StringBuilder();
            lBuilder.Append("<input type='hidden' id='");
            lBuilder.Append(cJavaScriptEnabledFieldName);
            lBuilder.Append("' name='");
            lBuilder.Append(cJavaScriptEnabledFieldName);
            lBuilder.Append("' value='' />\n");
            lBuilder.Append(ClientScripts.GetStartScriptTag());
            lBuilder.Append("\nvar vJDHF = document.getElementById ? document.getElementById('");
            lBuilder.Append(cJavaScriptEnabledFieldName);
            lBuilder.Append("') : (document.all ? document.all['");
            lBuilder.Append(cJavaScriptEnabledFieldName);
            lBuilder.Append("'] : null);");
            // The script sets the hidden field to "1". A browser without script posts it back
            // empty, which JavaScriptEnabled reads as disabled.
            lBuilder.Append("\nif (vJDHF){vJDHF.value='1';}\n");
            lBuilder.Append(ClientScripts.GetEndScriptTag());
            ClientScripts.RegisterClientScriptBlock(cJavaScriptEnabledFieldName, lBuilder.ToString(), false, -100);
          }
        }
        catch (System.Exception)
        {
           // If Session access throws, detection is switched off for this page and as the global
           // default.
           DetectJavaScript = false;
           Globals.DefaultDetectJavaScript = false;
        }
      }


      // Summary: Returns the integer equal blink mode.
      protected int BlinkModeToInt(BlinkMode pBlinkMode)
      {
        // Enum values not listed here, including None, map to 0. On is sent as -1.
        int lValue = 0;
        switch (pBlinkMode)
        {
          case BlinkMode.On:
            lValue = -1;
            break;
          case BlinkMode.One:
            lValue = 1;
            break;
          case BlinkMode.Two:
            lValue = 2;
            break;
          case BlinkMode.Three:
            lValue = 3;
            break;
          case BlinkMode.Five:
            lValue = 5;
            break;
          case BlinkMode.Ten:
            lValue = 10;
            break;
        }
        return lValue;
      }


      // Summary: Code to loop through all registered Actions
      protected virtual void AutoRunActions()
      {
        // IsOnPage is checked again here, because actions may have been hidden since they were
        // registered.
        for (int I = 0; I < Actions.Count; I++)
        {
          BaseAction lAction = (BaseAction) Actions[I];
          if (lAction.IsOnPage() && lAction.AutoRunAction)
            lAction.DoAction();
        }
      }


      // Summary: Code to loops through all registered Actions that have client-side versions,
      // create those versions for the page, using the Javascript Object Notation (JSON)
      protected virtual void DefineClientSideActions()
      {
        if (!Browser.ReliableScripting || !JavaScriptEnabled)
          return;

        const string cActions = "gDES_Actions";

        // Define Actions

        // In a callback, we don't need to redefine existing Actions.
        if (!fInCallback)
        {
          bool lActionScriptExists = false;
          ScriptBuilder lBuilder = new ScriptBuilder();
          // find those Actions that have client-side coding
          // and register them.
          for (int I = 0; I < Actions.Count; I++)
          {
            BaseAction lAction = (BaseAction) Actions[I];
            if (lAction.IsOnPage())
            {
              lBuilder.Reset();
              if (lAction.CanEnableClientScript())
              {
                lAction.CreateClientSideObject(lBuilder, "");
                if (lBuilder.ScriptLength > 0)
                {
                  OwnerPage.ClientScript.RegisterArrayDeclaration(cActions, lBuilder.GetScript());
                  lActionScriptExists = true;
                }
                // and ask the Action to define its own JS methods
                lAction.DefineJavaScript(this);
              }
            }
          }
          // DES_InitActions is scheduled once, and only if at least one action produced a
          // client-side object.
          if (lActionScriptExists && !ClientScripts.IsStartupScriptRegistered("DES" + cActions))
            ClientScripts.RegisterStartupScript("DES" + cActions, "DES_InitActions();\n", true, 40);
        } else
          AJAXManager.Current.OutputFinishCallback(fOwnerPage);

        bool lAJAXCanOutput = AJAXManager.Current.CanOutputRegisterScripts();

        this.SubmitPageManager.AddAlternativeSubmitControlScriptsToPage();

        // Add event to initialize gDES_BE
        if (lAJAXCanOutput)
        {
          string lInitBEO = GetRegisteredButtonEffectsScript();
          if (lInitBEO.Length > 0)
            ClientScripts.RegisterStartupScript("DES_BtnEffects", lInitBEO, true, 10);
        }

        if (fInitialFocusControl != null)
        {
           if (lAJAXCanOutput)
              ClientScripts.RegisterStartupScript("DES_InitialFocus", "DES_SetFocus('" + fInitialFocusControl.ClientID + "');\n", true, 100);
        }

        // Page is loading msg override
        if (PageIsLoadingMsg != cPageIsLoadingMsg)
        {
          if (lAJAXCanOutput)
            ClientScripts.RegisterClientScriptBlock("DES_PageIsLoading", "window.gDES_PgLd='" + Globals.PrepJavaScriptString(PageIsLoadingMsg) + "';\n", true, -50);
        }

      }

      // Summary: Generates a JavaScript class with culture information that can be used by the
      // client-side.
      protected virtual void DefineClientSideCultureInfo()
      {
        // fAJAXManager is read directly. It is assumed to have been created by the AJAXManager
        // property earlier in AddToPage.
        if (Browser.ReliableScripting && JavaScriptEnabled && !fAJAXManager.InCallback)
        {
          string lScript = MoreCultureInfo.GetScript(CultureInfo);
          if (lScript.Length>0)
            ClientScripts.RegisterClientScriptBlock("gDES_CultureInfo", "var gDES_CultureInfo=" + lScript + ";", true, 10);
        }
      }










      ////////////////////////////////////////////////////////////////////////
      // Perform Validation
      ////////////////////////////////////////////////////////////////////////



      // Summary: An event that is ran before the validation begins.
      public event EventHandler BeforeValidation;



      // Summary: Runs the validators on the page that participate in pGroup and
      // updates IsValid.
      //
      public virtual void ValidateGroup(string pGroup)
      {
        if (BeforeValidation != null)
          BeforeValidation(this, EventArgs.Empty);
        // First, run all the FSC  Actions  -- they may need to change the error messages
        ArrayList lTempActions = null;
        if (fFieldStateControllers != null)
        {
          // Only actions added after this point, by PrepForValidation, are run and later reverted.
          // Actions that existed before are left untouched.
          int lStart = Actions.Count;
          foreach (BaseFieldStateController lEachFSC in fFieldStateControllers)
            lEachFSC.PrepForValidation();
             
          for (int I = lStart; I < Actions.Count; I++)
          {
            BaseAction lAction = (BaseAction)Actions[I];
            if (lAction.IsOnPage())
            {
              // A MultiAction counts as a field-state action when its first sub-action is one. All
              // of its sub-actions are then reverted later.
              if (lAction is BaseFieldStateAction ||  // Field State Action
                  (lAction is MultiAction && ((MultiAction) lAction).Actions.Count > 0 && ((MultiAction) lAction).Actions[0] is BaseFieldStateAction))
              {
                lAction.DoAction();
                // we have to reverse this later.
                if (lTempActions == null)
                  lTempActions = new ArrayList();
                if (lAction is BaseFieldStateAction)
                  lTempActions.Add(lAction);
                else
                  foreach (BaseAction lSubAction in ((MultiAction) lAction).Actions)
                    lTempActions.Add(lSubAction);
              }
            }
          }
        }


        // START VALIDATION:
        fOverrideGroup = pGroup;


        // Validators in WarningMode can fail without making the page invalid.
        IsValid = true;
        foreach (BaseAnyValidator Validator in Validators)
        {
          Validator.ValidateGroup(pGroup);
          if (!Validator.IsValid && Validator.EventsThatValidate != ValidationEvents.WarningMode)
            IsValid = false;
        }
        fHasValidated = true;
        // reverse the changes done by Field State Controls
        if (lTempActions != null)
        {
          // The field-state changes are undone after validating, so they only affect validation
          // and not the rendered page.
          foreach (FieldStateAction lEach in lTempActions)
            lEach.RevertStateChange();
          foreach (BaseFieldStateController lEachFSC in fFieldStateControllers)
            lEachFSC.RemoveActions();
        }
      }
      /// <summary>
      /// Once any ValidateGroup has run, GetSubmitGroup returns this group for the rest of the
      /// request.
      /// </summary>
      private string fOverrideGroup;

      public virtual void Validate(string pGroup)
      {
        ValidateGroup(pGroup);
      }
      public virtual void Validate()
      {
        ValidateGroup(GetSubmitGroup());
      }

      
      // Summary: Returns a string containing the validation group that caused the postback.
      //   This can also be called DURING Validate to return the group that it will handle.
      public virtual string GetSubmitGroup()
      {
         if (fOverrideGroup != null)
            return fOverrideGroup;

         string lGroup = fOwnerPage.Request.Form[cPageValidationGroup];
         // With no posted group field, for example on a first load or a non-DES postback, "*" is
         // used, which means every group.
         if (lGroup == null)
            lGroup = "*";
         return lGroup;
      }






      ////////////////////////////////////////////////////////////////////////
      // Support for ChangeStyleOnControlsWithError and attached CSS class names
      ////////////////////////////////////////////////////////////////////////


      // Summary: Use this to have the page apply the CSS Class name to the control's
      // CssClass property.  This is intended to be used at ServerValidate time.
      public virtual void PrepControlErrorCssClass(Control pControl, bool pIsValid, OtherStyles pOtherStyles)
      {
        SetUsingErrorCssClass(true);   // just in case someone messed with it.
        // Only postbacks are styled. On a first load, nothing is recorded or changed.
        if (fUsingErrorCssClass && IsPostBack)
        {
          if (!pIsValid)
          {
            // add the control, but only if its not already there.
            int lPos = fControlsWithErrors.IndexOf(pControl);
            // fControlsWithErrors is an AutoSortArrayList, and ControlErrorCssClassDefinition
            // compares to a Control by ClientID. That is what lets IndexOf find a definition from
            // the control itself.
            ControlErrorCssClassDefinition lDefinition = (lPos > -1 ? (ControlErrorCssClassDefinition)fControlsWithErrors[lPos] : null);
            if (lDefinition == null)
              fControlsWithErrors.Add(new ControlErrorCssClassDefinition(pControl, pOtherStyles));
            else
            {
              // A later call with Normal does not overwrite an alternate style that was
              // already recorded.
              if (pOtherStyles != OtherStyles.Normal)
                lDefinition.fOtherStyles = pOtherStyles;
            }
          }

          // remove the error css class from the CssClass property if its there.
          // This keeps UpdatePanels from accumulating css classes.
          if (pControl is WebControl)
          {
            WebControl lControl = (WebControl)pControl;
            // The class the control had before any error styling is kept in the "OrigCss" style
            // entry, with " " standing for empty. It is used to undo the error class on a repeat
            // pass, such as an UpdatePanel refresh.
            string lOrigCss = lControl.Style["OrigCss"];
            if (lOrigCss != null)
            {
              // previously applied an error css class.  Remove it. If it doesn't
              // remain, restore from the OrigCss style.
              string lErrorCssClass = GetErrorCssClass(pControl, pOtherStyles);
              // The error class is removed by substring replacement. If nothing is left, the saved
              // original class is restored.
              lControl.CssClass = lControl.CssClass.Replace(lErrorCssClass.Trim(), "").Trim();
              if (lControl.CssClass.Length == 0)
                lControl.CssClass = lOrigCss;
            } else
            {
              // not set. store the current value
              lControl.Style["OrigCss"] = (lControl.CssClass.Length>0 ? lControl.CssClass : " ");
            }

          } else if (pControl is HtmlControl)
          {
            HtmlControl lControl = (HtmlControl)pControl;
            string lOrigCss = lControl.Style["OrigCss"];
            if (lOrigCss != null)
            {
              // previously applied an error css class.  Remove it. If it doesn't
              // remain, restore from the OrigCss style.
              string lCssClass = lControl.Attributes["class"];
              if (lCssClass == null)
                lCssClass = "";
              string lErrorCssClass = GetErrorCssClass(pControl, pOtherStyles);
              lCssClass = lCssClass.Replace(lErrorCssClass.Trim(), "").Trim();
              if (lCssClass.Length == 0)
                lCssClass = lOrigCss;
              // Unlike the WebControl branch, the "class" attribute is always set back to OrigCss
              // here. The stripped lCssClass computed above is not used.
              lControl.Attributes["class"] = lOrigCss;

            } else
            {
              // not set. store the current value
              string lCssClass = lControl.Attributes["class"];
              if (lCssClass == null)
                lCssClass = "";
              lControl.Style["OrigCss"] = (lCssClass.Length>0 ? lCssClass : " ");
            }
          }
        }
      }
      protected AutoSortArrayList fControlsWithErrors = new AutoSortArrayList();

      // Summary: Called by AddToPage to adjust the Css Class on all controls flagged as having an error.
      protected virtual void ApplyControlErrorCssClass()
      {
        foreach (ControlErrorCssClassDefinition lDefinition in fControlsWithErrors)
        {
          StyleSheetManager.ApplyCssPlus(lDefinition.fControl, GetErrorCssClass(lDefinition.fControl, lDefinition.fOtherStyles));
        }
      }

      // Summary: Determines the error Css class that should be used for the
      // given control.
      protected virtual string GetErrorCssClass(Control pControl, OtherStyles pOtherStyles)
      {
        string lNewCss = "";
        if (pControl is WebControl)
        {
          if (pControl is ListBox  || pControl is DropDownList)
            lNewCss = (pOtherStyles == OtherStyles.Normal ? fListErrorCssClassPlus : fListErrorCssClass_AltPlus);
          else if (pControl is CheckBox)
            lNewCss = (pOtherStyles == OtherStyles.Normal ? fCheckBoxErrorCssClassPlus : fCheckBoxErrorCssClass_AltPlus);
        } else if (pControl is HtmlControl)
        {
          if (pControl is HtmlSelect)
            lNewCss = (pOtherStyles == OtherStyles.Normal ? fListErrorCssClassPlus : fListErrorCssClass_AltPlus);
          else if ((pControl is HtmlInputRadioButton) || (pControl is HtmlInputCheckBox))
            lNewCss = (pOtherStyles == OtherStyles.Normal ? fCheckBoxErrorCssClassPlus : fCheckBoxErrorCssClass_AltPlus);
        }

        // Any control that is not a list or checkbox, including non-web and non-HTML controls,
        // gets the general field error class.
        if (lNewCss.Length == 0)
          lNewCss = (pOtherStyles == OtherStyles.Normal ? fControlErrorCssClassPlus : fControlErrorCssClass_AltPlus);
        return StyleSheetManager.PrepCssClassForBrowser(lNewCss, pControl, this);
      }

      // Summary: support for HiliteFieldsNearbyError
      // Returns true if there are any error msgs or summary messages to be shown to the user.
      internal bool UsesSummaryErrorMessages()
      {
        return ShowAlertOnSubmit || fHasValidationSummaries || this.AJAXManager.InCallback;
      }


      // Support for HiliteFields
      // Summary: Returns true if the given control has already been associated with HiliteFields
      internal bool HF_ControlIsInvalid(Control pControl)
      {
        if (fControlsReflectingHilitedFields == null)
          return false;

        if (fControlsReflectingHilitedFields.IndexOf(pControl) > -1)
          return true;

        return false;
      }

      private ArrayList fControlsReflectingHilitedFields;

      // Summary: Adds the given control to the list of controls associated with HiliteFields
      internal void HF_SetControlInvalid(Control pControl)
      {
        if (fControlsReflectingHilitedFields == null)
          fControlsReflectingHilitedFields = new ArrayList();
        fControlsReflectingHilitedFields.Add(pControl);
      }






      ////////////////////////////////////////////////////////////////////////
      // Registering Controls to Validate on Submit
      ////////////////////////////////////////////////////////////////////////

      [Obsolete("Use Globals.Page.SubmitPageManager.RegisterSubmitControl. This function still works to support conversion from VAM.")]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public virtual void RegisterSubmitControl(Control pControl, string pGroup)
      {
        this.SubmitPageManager.RegisterSubmitControl(pControl, pGroup);
      }

      [Obsolete("Use Globals.Page.SubmitPageManager.RegisterSubmitControl. This function still works to support conversion from VAM.")]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public virtual void RegisterSubmitControl(Control pControl, string pGroup, string pAltConfirmMessage)
      {
        this.SubmitPageManager.RegisterSubmitControl(pControl, pGroup, pAltConfirmMessage);
      }


      [Obsolete("Use Globals.Page.SubmitPageManager.RegisterSubmitControl. This function still works to support conversion from VAM.")]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public virtual void RegisterSubmitControl(Control pControl, string pGroup, bool pSetupServerValidate, bool pInPreRender)
      {
        this.SubmitPageManager.RegisterSubmitControl(pControl, pGroup, pSetupServerValidate);
      }




      [Obsolete("Use Globals.Page.SubmitPageManager.RegisterSubmitControl. This function still works to support conversion from VAM.")]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public virtual void RegisterSubmitControl(Control pControl, string pGroup, bool pSetupServerValidate, bool pInPreRender, string pAltConfirmMessage)
      {
        this.SubmitPageManager.RegisterSubmitControl(pControl, pGroup, pAltConfirmMessage, pSetupServerValidate);
      }

      [Obsolete("Use Globals.Page.SubmitPageManager.RegisterSubmitControl. This function still works to support conversion from VAM.")]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public virtual void RegisterSubmitControl(Control pControl, string pGroup, bool pSetupServerValidate, bool pInPreRender, string pAltConfirmMessage, string pDeleteID)
      {
        SubmitBehavior lSubmitBehavior = new SubmitBehavior(pControl, pGroup, pAltConfirmMessage);
        lSubmitBehavior.DeleteID = pDeleteID;

        if (pControl is IControlSupportsAJAXPanels)
          lSubmitBehavior.InAJAXUpdate = ((IControlSupportsAJAXPanels)pControl).InAJAXUpdate;
        else
          lSubmitBehavior.InAJAXUpdate = true;

        this.SubmitPageManager.RegisterSubmitControl(lSubmitBehavior, pSetupServerValidate);
        
      }


      [Obsolete("Use Globals.Page.SubmitPageManager.RegisterChildSubmitControls. This function still works to support conversion from VAM.")]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public virtual void RegisterChildSubmitControls(Control pParentControl, string pGroup, bool pSetupServerValidate, bool pInPreRender, bool pShallowSearch)
      {
        this.SubmitPageManager.RegisterChildSubmitControls(pParentControl, new ChildSubmitBehavior(pGroup), pSetupServerValidate, pShallowSearch, "");
      }

      [Obsolete("Use Globals.Page.SubmitPageManager.RegisterChildSubmitControls. This function still works to support conversion from VAM.")]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public virtual void RegisterChildSubmitControls(Control pParentControl, string pGroup, bool pSetupServerValidate, bool pInPreRender, bool pShallowSearch, string pDeleteID)
      {
        this.SubmitPageManager.RegisterChildSubmitControls(pParentControl, new ChildSubmitBehavior(pGroup), pSetupServerValidate, pShallowSearch, pDeleteID);
      }

      [Obsolete("Use Globals.Page.SubmitPageManager.RegisterChildSubmitControls. This function still works to support conversion from VAM.")]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public virtual void RegisterChildSubmitControls(Control pParentControl, ChildSubmitBehavior pSubmitBehavior, bool pSetupServerValidate, bool pShallowSearch, string pDeleteID)
      {
        this.SubmitPageManager.RegisterChildSubmitControls(pParentControl, pSubmitBehavior, pSetupServerValidate, pShallowSearch, pDeleteID);
      }


      [Obsolete("Replaced by Globals.Page.SubmitPageManager.RegisterSubmitControl methods. This is still supported for VAM conversion.")]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public virtual void RegisterSubmitButtonToDisable(Control pControl)
      {
        if (!fInDesignMode)
        {
          RequiresInteractivePages();
          RegisterWithPage();
          SubmitBehavior lFound = SubmitPageManager.FindRegisteredSubmitBehavior(pControl);
          // if we haven't found another reason to setup this control,
          // register it.
          if (lFound == null)
            this.SubmitPageManager.RegisterSubmitControl(new SubmitBehavior(pControl, "", true, true));
          else
            lFound.DisableOnSubmit = true;
        }
      }





      // Summary: Registers a menu control so that its client-side events
      // do validation and confirmation before posting back.
      //
      // Inputs:  Control pControl: the menu control
      //          string pGroup: Validation group
      //          bool pAllScripts: if true, then all items in the hierarchical menu get
      //                            code to post back to the page
      //          MenuClickEventType pEventType: when post back occurs
      //          bool pInPreRender - Must be passed false when called from PreRender
      [Obsolete("Replaced by Globals.Page.SubmitPageManager.RegisterMenuControl methods. This is still supported for VAM conversion.")]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public virtual void RegisterMenuControl(Control pControl, string pGroup, bool pAllScripts, MenuClickEventType pEventType, bool pInPreRender)
      {
        this.SubmitPageManager.RegisterMenuControl(pControl, pGroup, pAllScripts, pEventType, pInPreRender);
      }


      // Summary: Registers a BulletedList control with DES so it can call validation
      // when the user clicks on a hyperlink in the BulletedList.
      [Obsolete("Replaced by Globals.Page.SubmitPageManager.RegisterBulletedListControl methods. This is still supported for VAM conversion.")]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public virtual void RegisterBulletedListControl(BulletedList pBulletedList)
      {
        this.SubmitPageManager.RegisterBulletedListControl(pBulletedList, "", false);
      }


      // Summary: Registers a BulletedList control with DES so it can call validation
      // when the user clicks on a hyperlink in the BulletedList.
      //
      // Parameters: 
      // pConfirmMsg is the message that fires when the link clicks and is to be confirmed
      //             use "" to prevent confirmation

      [Obsolete("Replaced by Globals.Page.SubmitPageManager.RegisterBulletedListControl methods. This is still supported for VAM conversion.")]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public virtual void RegisterBulletedListControl(BulletedList pBulletedList, string pConfirmMsg, bool pInPreRender)
      {
        this.SubmitPageManager.RegisterBulletedListControl(pBulletedList, pConfirmMsg, pInPreRender);
      }

      
      // Summary: Registers a control that uses a callback.
      [Obsolete("Replaced by Globals.Page.SubmitPageManager.RegisterBulletedListControl methods. This is still supported for VAM conversion.")]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public virtual void RegisterCallbackControl(Control pControl, string pGroup, string pConfirmMessage)
      {
        this.SubmitPageManager.RegisterCallbackControl(pControl, pGroup, pConfirmMessage);
      }








      ////////////////////////////////////////////////////////////////////////
      // User Functions
      ////////////////////////////////////////////////////////////////////////

      // Summary: Returns the JavaScript script to validate just the group indicated in
      // pGroupName.
      public virtual string GetValidateGroupScript(string pGroupName)
      {
        return "DES_ValOnSubWGrp('" + pGroupName.ToUpper() + "')";
      }


      // Summary: Replaces Page.GetPostBackEventReference with a version that works with
      // GetValidateGroupScript.
      public virtual string GetPostBackEventReference(Control pControl, string pGroupName)
      {
        return GetPostBackEventReference(pControl, "", pGroupName, "");
      }

      public virtual string GetPostBackEventReference(Control pControl, string pArgument, 
                                                     string pGroupName)
      {
        return GetPostBackEventReference(pControl, pArgument, pGroupName, "");
      }
      public virtual string GetPostBackEventReference(Control pControl, string pArgument, 
                                                      string pGroupName, 
                                                      string pAltConfirmMessage)
      {

        // must register this to be accepted at the server.
        AddEventValidationToRegister(pControl.ID, pArgument);

        // Without the Professional validation license, a plain ASP.NET postback reference is
        // returned and no validation is done.
        if (!ProductLicensing.ProValidationFound)
          // Validation is not available, so work without it
          return OwnerPage.ClientScript.GetPostBackEventReference(pControl, pArgument);

        pGroupName = pGroupName.ToUpper();
        return "DES_ValOnClick('" + pGroupName + "','" + pAltConfirmMessage + "');" +
                "if (DES_ValOnSubWGrp('" + pGroupName + "')) { " +
                 OwnerPage.ClientScript.GetPostBackEventReference(pControl, pArgument) + "}";
      }

      private ArrayList fEventsToRegister;
      internal class EventToRegister
      {
        public EventToRegister(string pUniqueID, string pArgument)
        {
          this.fUniqueID = pUniqueID;
          this.fArgument = pArgument;
        }
        public string fUniqueID;
        public string fArgument;
      }

      public void AddEventValidationToRegister(string pUniqueID, string pArgument)
      {

        // Only postbacks with a non-empty argument are queued. They are registered for event
        // validation in SaveStateComplete, when ASP.NET accepts RegisterForEventValidation calls.
        if (pArgument.Length>0)
        {
          if (fEventsToRegister == null)
          {
            fEventsToRegister = new System.Collections.ArrayList();
            // The handler is attached once, when the list is first created.
            fOwnerPage.SaveStateComplete += new EventHandler(OutputEventsToRegister);
          }
          fEventsToRegister.Add(new EventToRegister(pUniqueID, pArgument));
        }
      }


      public void OutputEventsToRegister(object pSender, EventArgs pArgs)
      {
        // Register the name/argument required
        if (fEventsToRegister != null)
          foreach (EventToRegister lEvent in fEventsToRegister)
            fOwnerPage.ClientScript.RegisterForEventValidation(lEvent.fUniqueID, lEvent.fArgument);
      }



      // Summary: Behaves like Page.GetPostBackEventReference except that it enables the possiblity
      // of cancelling validation depending on the pCausesValidation value.
      // The versions without pAltConfirmMessage uses the page's confirmmessage, if available, or does not
      // confirm.
      public virtual string GetPostBackEventReference(Control pControl, string pArgument, string pGroupName, 
                                                      bool pCausesValidation)
      {
        return GetPostBackEventReference(pControl, pArgument, pGroupName, pCausesValidation, ""); // uses the page's
      }


      public virtual string GetPostBackEventReference(Control pControl, string pArgument, string pGroupName, 
                                                      bool pCausesValidation, string pAltConfirmMessage)
      {
       if (pCausesValidation)
       {
         return GetPostBackEventReference(pControl, pArgument, pGroupName, pAltConfirmMessage);
       } else
       {
         AddEventValidationToRegister(pControl.ID, pArgument);
         // Setting gDES_CauseVal to false tells the client script to skip validation for this
         // postback.
         string lNoVal = "gDES_CauseVal = false;" + OwnerPage.ClientScript.GetPostBackEventReference(pControl, pArgument) + ";";
         if (pAltConfirmMessage.Length > 0 && ProductLicensing.InteractivePagesFound)
           return "if (confirm('" + Globals.PrepJavaScriptString(pAltConfirmMessage) + "')){" + lNoVal + "}";
         else
           return lNoVal;
       }
      }

      


      // Summary: Returns a complete "javascript:" link that posts back with validation.
      public virtual string GetPostBackClientHyperlink(Control pControl, string pArgument, string pGroupName)
      {
        return "javascript:" + GetPostBackEventReference(pControl, pArgument, pGroupName);
      }








      // Summary: Replaces Page.GetPostBackEventReference with a version that works with validation.
      // Uses PostBackOptions and all of its settings, but utilizes the auto validation features.
      public virtual string GetPostBackEventReference(PostBackOptions pOptions)
      {
        string lGroup = pOptions.ValidationGroup.ToUpper();
        bool lRequiresJavaScriptProtocol = pOptions.RequiresJavaScriptProtocol;
        // The javascript: prefix is removed while building the inner reference, then added once to
        // the whole result.
        pOptions.RequiresJavaScriptProtocol = false;
        string lReturn;
        if (pOptions.PerformValidation)
          lReturn = "DES_ValOnClick('" + lGroup + "');" +
                       "if (DES_ValOnSubWGrp('" + lGroup + "','')) { " +
                        OwnerPage.ClientScript.GetPostBackEventReference(pOptions) + "}";
        else
          lReturn = "gDES_CauseVal = false;" + OwnerPage.ClientScript.GetPostBackEventReference(pOptions) + ";";

        if (lRequiresJavaScriptProtocol)
          lReturn = "javascript:" + lReturn;
        return lReturn;
      }



      // Summary: Adds the necessary client side code to make an AutoPostBack control function correctly
      // as an AutoPostBack control.
      //
      // Inputs:  pControlToPostBack - the control
      //          pAutoPostBackValidates - determines how to do validation when the post back occurs.
      //          pValidationGroup - when AutoPostBackValidates is ValidationGroup, the validation group name
      //          pAutoPostBackTracksFocus - when true, focus is tracked
      //          pInAJAXUpdate-  true if the control is in an AJAX Update
      //
      // Returns: true if registered the auto post back event
      public virtual bool ExtendAutoPostBack(Control pControlToPostBack, AutoPostBackValidates pAutoPostBackValidates, 
        string pValidationGroup, bool pAutoPostBackTracksFocus, bool pInAJAXUpdate)
      {
        RegisterWithPage();

        // An IButtonControl determines validation from its CausesValidation property.
        if (pControlToPostBack is IButtonControl)
            pAutoPostBackValidates = ((IButtonControl) pControlToPostBack).CausesValidation ? AutoPostBackValidates.ValidationGroup : AutoPostBackValidates.No;

        if (fAutoPostBackControls == null)
          fAutoPostBackControls = new ArrayList();

        fAutoPostBackControls.Add(new AutoPostBackControl(pControlToPostBack, pAutoPostBackValidates, pValidationGroup, pAutoPostBackTracksFocus, pInAJAXUpdate));

        // Stop the control from doing its AutoPostBack.
        System.Reflection.PropertyInfo lAP = pControlToPostBack.GetType().GetProperty("AutoPostBack");
        // The control's own AutoPostBack is switched off by reflection, because the DES client
        // script now performs the postback. Controls without that property are left alone.
        if (lAP != null)
          lAP.SetValue(pControlToPostBack, false, null);

        return true;
      }

      //
      // Summary: Supports AutoPostBack by creating all the client-side arrays and code.
      //
      protected virtual void AddAutoPostBackToPage()
      {
        // fBrowser is read directly, not through Browser. This relies on the Browser property
        // having been read earlier in AddToPage.
        if (fAutoPostBackControls == null || ! fBrowser.SupportsJavaScript1_2 || !fBrowser.ReliableScripting)
          return;

        ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Validation1);
        ScriptFileManager.Register(ScriptFileManager.ScriptFiles.AutoPostBack);

        // The result is discarded. The call makes ASP.NET emit its postback script (__doPostBack),
        // which the auto-postback script depends on.
        OwnerPage.ClientScript.GetPostBackEventReference(this.OwnerPage, "");

        // Build the command
        ScriptBuilder lBuilder = new ScriptBuilder();

        AJAXManager lAJAXManager = this.AJAXManager;
        if (lAJAXManager.InCallback)          
        {
          GetAutoPostBackScript(lBuilder);
          lAJAXManager.AddScriptToCallback(OwnerPage, lBuilder, ScriptFunction.DES_AutoPostBack, AJAXManager.cAutoPostBackOrder);

        } else
        {
          if (lAJAXManager.PageUsesCallbacks && lAJAXManager.fFrameworkName == AJAXFrameworkName.TelerikRadAJAX)
          {
            lBuilder.Append("gDES_APB.RAId='");
            lBuilder.Append(this.AJAXManager.fRadAJAXClientID);
            lBuilder.Append("';\n");
          }

          lBuilder.StartFunction("DES_APBInitList");
          GetAutoPostBackScript(lBuilder);
          lBuilder.EndElement();

          ClientScripts.RegisterStartupScript("APBInitList", lBuilder.GetScript(), true, 100);
        }
      }


      protected virtual void GetAutoPostBackScript(ScriptBuilder pScript)
      {
        if (fAutoPostBackControls != null)
        {
          bool lWithAJaXPanelIDs = this.AJAXManager.PageUsesCallbacks && this.AJAXManager.fFrameworkName == AJAXFrameworkName.TelerikRadAJAX;
          bool lInCallback = this.AJAXManager.InCallback;
          pScript.StartArray();

          foreach (AutoPostBackControl lControl in fAutoPostBackControls)
          {
            Control lControlToPostBack = lControl.ControlToPostBack;
            if (lControlToPostBack.Visible)
            {
              bool lInAJAXUpdate = this.AJAXManager.ControlInAJAXUpdate(lControlToPostBack, lControl.InAJAXUpdate);
              // In a callback, only controls inside the AJAX update are sent, because the rest of
              // the page is not re-rendered.
              if (!lInCallback || lInAJAXUpdate)
              {
                pScript.StartObject();
                pScript.RegisterValue("CID", lControlToPostBack.ClientID);
                if (lControl.AutoPostBackValidates == AutoPostBackValidates.ValidationGroup)
                   pScript.RegisterValue("Grp", lControl.Group);
                if (lControl.AutoPostBackValidates == AutoPostBackValidates.Control)
                  pScript.RegisterValue("One", 1);
                pScript.RegisterTrueAsOne("TF", lControl.TrackFocus);
                if (lWithAJaXPanelIDs)
                {
                   if (lInAJAXUpdate)
                     pScript.RegisterValue("AJ",  1);
                }

                string lLookupGetChildHUMethodName = "";
                ThirdPartyControlClientSideDef lThirdPartyClientSide = Globals.Config.ThirdPartyControls.FindClientSide(lControlToPostBack);
                if (lThirdPartyClientSide != null && lThirdPartyClientSide.GetChildHUMethodScript.Length > 0)
                {
                  lLookupGetChildHUMethodName = Globals.Page.RegisterThirdPartyFunction(lControlToPostBack, lThirdPartyClientSide.GetChildHUMethodScript, "GetChildHUMethod");
                }
                // A configured third-party child-lookup script takes precedence.
                // Globals.FindGetChildMethod is used only when none is registered.
                if (lLookupGetChildHUMethodName.Length == 0)
                   lLookupGetChildHUMethodName = Globals.FindGetChildMethod(lControlToPostBack);
                if (lLookupGetChildHUMethodName.Length > 0)
                  pScript.RegisterMethod("GC", lLookupGetChildHUMethodName);
                pScript.EndElement();
              }
            }
          }

          pScript.EndElement();
        }
      }




      protected ArrayList fAutoPostBackControls;

      protected class AutoPostBackControl
      {
        public AutoPostBackControl(Control pControlToPostBack, 
                                   AutoPostBackValidates pAutoPostBackValidates, 
                                   string pGroup,
                                   bool pTrackFocus,
                                   bool pInAJAXUpdate)
        {
          fControlToPostBack = pControlToPostBack;
          fAutoPostBackValidates = pAutoPostBackValidates;
          fGroup = pGroup;
          fTrackFocus = pTrackFocus;
          fInAJAXUpdate = pInAJAXUpdate;
        }

        protected Control fControlToPostBack;
        public Control ControlToPostBack
        { get { return fControlToPostBack; } }

        protected AutoPostBackValidates fAutoPostBackValidates = GarlaNia.DES.AutoPostBackValidates.Control;
        public AutoPostBackValidates AutoPostBackValidates
        { get {return fAutoPostBackValidates;} }

        protected string fGroup = "";
        public string Group
        { get {return fGroup;} }

        protected bool fTrackFocus;
        public bool TrackFocus
        { get {return fTrackFocus;} }

        protected bool fInAJAXUpdate;
        public bool InAJAXUpdate
        { get { return fInAJAXUpdate; } }

      }





      ////////////////////////////////////////////////////////////////////////
      // OnReset Support
      ////////////////////////////////////////////////////////////////////////


      // Summary: Registers an OnReset handler for the entire form.
      // This is used to reset the page back to the beginning when a reset button is pressed or the
      // form's reset method is called.
      //
      // Inputs: pForm: can be null. Will try to find the real form.
      public virtual void SetupOnResetEvent(HtmlForm pForm)
      {
        if (fInCallback)
          return;
        if (pForm == null)
          pForm = fOwnerPage.Form;

        if (pForm == null)
          pForm = FindHtmlForm(fOwnerPage);

        if (pForm == null)
           return;

        if (Browser.ReliableScripting && JavaScriptEnabled)
        {
          if (pForm == null)
            throw new DESException("This page does not have a <form runat=server> tag properly setup. The <form> tag is required.");

          string lOnResetVal = pForm.Attributes["onreset"];
          try
          {
            // If DES_OnReset is already present, only the postback flag is switched to true.
            // Otherwise the handler is prefixed to any existing onreset code. IndexOf > 0 means a
            // match at position 0 is treated as absent.
            if (lOnResetVal != null && lOnResetVal.IndexOf("DES_OnReset") > 0)
            {
              // the form is aware that its a post back
              if (IsPostBack)
                pForm.Attributes["onreset"] = lOnResetVal.Replace("DES_OnReset(false);", "DES_OnReset(true);");
              return;
            }
            else
            {
              if (lOnResetVal == null)
                 lOnResetVal = "";
              // The reset runs after a delay of 100 ms so that the browser finishes restoring
              // field values before DES_OnReset re-applies the page state.
              pForm.Attributes["onreset"] = "if (window.setTimeout) window.setTimeout('DES_OnReset(" + IsPostBack.ToString().ToLower() + ");', 100);" + lOnResetVal;
            }
          }
          catch (ArgumentException)
          {
            // at times the form doesn't let us set it. Ignore.
          }
        } else
         pForm.Attributes.Remove("onreset");
      }



      // Summary: Recursive function to locate the first HtmlForm in a control's children.
      protected HtmlForm FindHtmlForm(Control pControl)
      {
        foreach (Control lControl in pControl.Controls)
        {
          if (lControl is HtmlForm)
            return (HtmlForm) lControl;
          else if (lControl.Controls.Count > 0)
          {
            HtmlForm lTest = FindHtmlForm(lControl);
            if (lTest != null)
              return lTest;
          }
        }
        return null;
      }




      public virtual string GetRunAllFSCScript()
      {
        return "DES_RunAllFSC(false);";
      }


      ////////////////////////////////////////////////////////////////////////
      // Extra events to run scripts on certain events
      ////////////////////////////////////////////////////////////////////////
      

      // Summary: Given some code to run, it will attach it to the
      // browser's event handler for the given event.
      //
      public virtual void AttachCodeToEvent(Control pControl, string pEventName, string pCode, bool pFirst)
      {
        string lScript = GetAttachCodeToEventScript(pControl, pEventName, pCode, pFirst);
        ClientScripts.RegisterStartupScript(pControl.UniqueID + "_" + pEventName, lScript, true, 20);

        RegisterWithPage();

      }
      public virtual string GetAttachCodeToEventScript(Control pControl, string pEventName, string pCode, bool pFirst)
      {
        return "DES_AttachEvent('" + pControl.ClientID + "','" + pEventName + "','"
                  + pCode.Replace("'", @"\'") + "'," + ((pFirst) ? "true" : "false") + ");";
      }




      // Summary: Enables/Disables all validators in the specified group. Use "*" for all groups.
      public virtual void EnableValidators(string pGroup, bool pEnabled)
      {
        foreach (BaseValidator Validator in Validators)
        {
          // With "*", or for a validator that is not a BaseAnyValidator, the validator is always
          // changed. Groups are compared without regard to case.
          if (pGroup == "*" || !(Validator is BaseAnyValidator))
            Validator.Enabled = pEnabled;
          else
          {
            if (CaseInsensitiveComparer.Default.Compare(pGroup, ((BaseAnyValidator) Validator).Group) == 0)
              Validator.Enabled = pEnabled;
          }

          // allow Actions to see the change
          Validator.ValidatorAction.Enabled = Validator.Enabled;
        }
      }

      // Summary: Enables/Disables the EnableClientScript property for all validators in the specified
      // group.
      public virtual void EnableClientScriptValidators(string pGroup, bool pEnabled)
      {
        foreach (BaseValidator Validator in Validators)
        {
          if (Validator is BaseAnyValidator)
          {
            // The outer "*" test is undone by the inner comparison, so only an exact group match,
            // ignoring case, ever changes EnableClientScript.
            if (pGroup == "*" || CaseInsensitiveComparer.Default.Compare(pGroup, ((BaseAnyValidator) Validator).Group) == 0)
            {
              if (CaseInsensitiveComparer.Default.Compare(pGroup, ((BaseAnyValidator) Validator).Group) == 0)
                ((BaseAnyValidator) Validator).EnableClientScript = pEnabled;
            }
          }
        }
      }






      // Summary: Returns true if DES has already registered a script of this name.
      public virtual bool IsScriptBlockRegistered(string pKey)
      {
        return ClientScripts.IsClientScriptBlockRegistered(pKey);
      }

      // Summary: Registers the given script as a code block at the top of the page.
      // You can register your own code.
      public virtual void RegisterScriptBlock(string pKey, string pScript)
      {
        // A script starting with "<" is assumed to carry its own script tags. Any other script is
        // wrapped in them.
        bool lAddScriptTags = ! pScript.StartsWith("<");
        ClientScripts.RegisterClientScriptBlock(pKey, pScript, lAddScriptTags, 20);
      }

      // Summary: Registers the given URL to a script as a Javascript file
      // at the top of the page.
      public virtual void RegisterScriptFile(string pKey, string pURL)
      {
        string lScript = "<script " + ((Browser.SupportsXHTMLSyntax) ? "type='text/javascript'" : "language='javascript'") +
                               " src='" + Globals.ApplyAppPath(pURL) + "'></script>\r\n";
        ClientScripts.RegisterClientScriptBlock(pKey, lScript, false, 1);
      }


      // Summary: Registers code that runs a special function in a third party web control.
      // Inputs: pControl - the third party control adding the script
      //         pScript - the script, either a function declared in JavaScript or a function name
      //                   surrounded with [ and ].
      //         pScriptType - A name that combines with the class name of pControl to register pScript.
      // Returns the name of the function to call.
      public virtual string RegisterThirdPartyFunction(Control pControl, string pScript, string pScriptType)
      {
        // The key combines the control type and the script type, so each kind of script is
        // registered once per control class on the page.
        string lKey = pControl.GetType().FullName + "|" + pScriptType;
        if (!ClientScripts.IsClientScriptBlockRegistered(lKey))
        {
          // "[name]" refers to an existing function, and the name is returned as is. Nothing is
          // registered under the key, so later calls reach Add again. NameValueCollection.Add
          // appends, which makes the lookup at the end return comma-joined names.
          if (pScript.StartsWith("[") && pScript.EndsWith("]"))
          {
            string lRealScript = pScript.Substring(1, pScript.Length - 2);
            fThirdPartyFunctionNames.Add(lKey, lRealScript);
            return lRealScript;
          }
          // Otherwise a unique name DES_TPCS0, DES_TPCS1, ... replaces whatever comes before the
          // first "(". For example, "function(a){}" becomes "function DES_TPCS0(a){}".
          string lName = "DES_TPCS" + fThirdPartyFunctionCounter.ToString();

          fThirdPartyFunctionCounter++;
          fThirdPartyFunctionNames.Add(lKey, lName);

          int lNameStart = pScript.IndexOf("(");
          if (lNameStart == -1)
            throw new DESException("The <ThirdPartyControl> definition for the control type " + pControl.GetType().FullName + " contains a script that does not define a function.");
          pScript = "function " + lName + pScript.Remove(0, lNameStart);


          ClientScripts.RegisterClientScriptBlock(lKey, pScript, true, 150);
          return lName;
        }

        return fThirdPartyFunctionNames[lKey];
      }
      protected int fThirdPartyFunctionCounter;
      protected NameValueCollection fThirdPartyFunctionNames = new NameValueCollection();


      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public virtual System.Globalization.CultureInfo CultureInfo
      {
        get
        {
          if (fCultureInfo == null)
          {
            // The current culture is cloned so that the separator and pattern edits in
            // CleanupCultureInfo never alter the thread's shared culture object.
            fCultureInfo = (CultureInfo)CultureInfo.CurrentCulture.Clone();
            CleanupCultureInfo();
          }

          return fCultureInfo;
        }
        set
        {
          // A read-only culture is cloned because CleanupCultureInfo writes to DateTimeFormat. A
          // writable culture passed in is used as given and is edited in place.
          if (value.IsReadOnly)
            fCultureInfo = (CultureInfo)value.Clone();
          else
            fCultureInfo = value;

          CleanupCultureInfo();
        }
      }
      protected System.Globalization.CultureInfo fCultureInfo;


      ////////////////////////////////////////////////////////////////////////
      // INTERNALS:
      ////////////////////////////////////////////////////////////////////////

      protected void CleanupCultureInfo()
      {
        // An empty date separator becomes " "
        DateTimeFormatInfo lDateTimeFormat = fCultureInfo.DateTimeFormat;
        if (lDateTimeFormat.DateSeparator.Length == 0)
          lDateTimeFormat.DateSeparator = " ";

        // only a single character separator is supported

        string lDateSeparator = lDateTimeFormat.DateSeparator[0].ToString();
        if (lDateTimeFormat.DateSeparator.Length > 1)
        {
          lDateTimeFormat.ShortDatePattern = lDateTimeFormat.ShortDatePattern.Replace(lDateTimeFormat.DateSeparator, lDateSeparator);
        }
        if (lDateSeparator != " ")
        {
          lDateTimeFormat.ShortDatePattern = lDateTimeFormat.ShortDatePattern.Replace(" ", "");
        }
        
        // remove any quote groupings or double quote grouping.
        if (lDateSeparator != "'" && lDateTimeFormat.ShortDatePattern.IndexOf("'") > -1)
        {
          lDateTimeFormat.ShortDatePattern = Regex.Replace(lDateTimeFormat.ShortDatePattern, "'.*'", "");
        }
        else
          if (lDateSeparator != "\"" && lDateTimeFormat.ShortDatePattern.IndexOf("\"") > -1)
          {
            lDateTimeFormat.ShortDatePattern = Regex.Replace(lDateTimeFormat.ShortDatePattern, "\".*\"", "");
          }
      }


      // Summary: Sets up a textbox so that the client-side detects changes as the user types.
      public virtual void RegisterTextBoxForSmartChanges(Control pControl, bool pDisableAutoComplete)
      {
        RequiresTextBoxesControls();
        // Hidden controls are still set up when the page uses callbacks, because a later callback
        // may reveal them.
        if (pControl.Visible || this.AJAXManager.PageUsesCallbacks)
        {
          if (JavaScriptEnabled && Browser.SupportsJavaScript1_2 && Browser.SupportsKeyboardFiltering)
          {
            // AppleWebKit browsers get autocomplete="off" on the element itself, and the
            // client-side script is then told not to disable autocomplete again.
            if (pDisableAutoComplete && Browser.AppleWebKit)
            {
              if (pControl is WebControl)
                ((WebControl)pControl).Attributes.Add("autocomplete", "off");
              else if (pControl is HtmlControl)
                ((HtmlControl)pControl).Attributes.Add("autocomplete", "off");
              pDisableAutoComplete = false;
            }
            string lClientID = pControl.ClientID;
            ThirdPartyControlClientSideDef lThirdPartyClientSide = Globals.Config.ThirdPartyControls.FindClientSide(pControl);
            if (lThirdPartyClientSide != null && lThirdPartyClientSide.ClientIDTemplate.Length > 0)
              lClientID = lThirdPartyClientSide.ClientIDTemplate.Replace("{CLIENTID}", lClientID);

            if (!this.AJAXManager.InCallback)
            {
              ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Common);
              ScriptFileManager.Register(ScriptFileManager.ScriptFiles.TextBoxes);
              ClientScripts.RegisterStartupScript(pControl.UniqueID + "_DC",
                "DES_InitSOC('" + lClientID + "'," + (pDisableAutoComplete ? "true" : "false") + ");\n", true, 1);
              return;
            }
            ScriptBuilder lBuilder = new ScriptBuilder(50);
            lBuilder.StartArray();
            lBuilder.RegisterValue(lClientID);
            lBuilder.RegisterValue(pDisableAutoComplete);
            lBuilder.EndElement();
            this.AJAXManager.AddScriptToCallback(pControl, lBuilder, ScriptFunction.DES_InitSOC, AJAXManager.cSmartOnChangeOrder);
          }
        }
      }


      // Summary: Adds a hint to the given control.
      public virtual void AddHintToControl(Control pControl, string pHint, bool pInStatusBar, HintDisplayMode pHintDisplayMode, Control pHintControl, bool pHideOnError, string pFormatterFunctionName)
      {
        HintFormatter lFormatter = new HintFormatter();
        lFormatter.HintControl = pHintControl;
        lFormatter.InStatusBar = pInStatusBar;
        lFormatter.DisplayMode = pHintDisplayMode;
        lFormatter.HiddenOnError = pHideOnError;
        lFormatter.FormatterFunctionName = pFormatterFunctionName;
        this.HintManager.AddHintToControl(pControl, pHint, "", lFormatter, null);
      }


      // Summary: When the user presses the key pKeyCode in pControlToMonitor, pControlToClick is clicked.
      // Throws ArgumentException if either control is null.
      public virtual void RegisterKeyClicksControl(Control pControlToMonitor, Control pControlToClick, int pKeyCode, bool pSetFocus)
      {
        if (pControlToClick == null)
          throw new System.ArgumentException("Do not pass null", "pControlToClick");
        if (pControlToMonitor == null)
          throw new System.ArgumentException("Do not pass null", "pControlToMonitor");
        RequiresInteractivePages();
        if (JavaScriptEnabled && Browser.SupportsJavaScript1_2 && Browser.ReliableScripting)
        {
          RegisterWithPage();
          ScriptBuilder lBuilder = new ScriptBuilder();
          lBuilder.StartFunction("DES_InitKTB");
          lBuilder.RegisterValue(pControlToMonitor.ClientID);
          lBuilder.RegisterValue(pKeyCode);
          lBuilder.RegisterValue(pControlToClick.ClientID);
          lBuilder.RegisterValue(pSetFocus);
          lBuilder.EndElement();
          AJAXManager lAJAXManager = AJAXManager.Current;
          if (lAJAXManager.InCallback)
          {
            lAJAXManager.AddScriptToCallback(pControlToMonitor, lBuilder, ScriptFunction.AnyScript, 20);
            return;
          }
          ScriptFileManager.Register(ScriptFileManager.ScriptFiles.TextBoxes);
          ClientScripts.RegisterStartupScript(pControlToMonitor.ClientID + pControlToClick.ClientID + pKeyCode.ToString(), lBuilder.GetScript(), true, 100);
        }
      }


      // Summary: Registers a textbox that uses ValueWhenBlank or ValueWhenBlankCssClass.
      internal void AddValueWhenBlank(BaseTextBox pTextBox)
      {
        if (pTextBox.ValueWhenBlank.Length > 0 || pTextBox.ValueWhenBlankCssClass.Length > 0)
        {
          // The textbox is keyed by ClientID. Hashtable.Add throws if the same ClientID is
          // registered twice.
          fTextBoxesWithValueWhenBlank.Add(pTextBox.ClientID, pTextBox);
          if (!fHasValueWhenBlank)
            fHasValueWhenBlank = true;
        }
      }


      // Summary: Outputs the scripts for the textboxes that use ValueWhenBlank.
      protected void DefineValueWhenBlank()
      {
        if (fHasValueWhenBlank && JavaScriptEnabled && Browser.SupportsJavaScript1_2 && Browser.ReliableScripting)
        {
          ScriptBuilder lBuilder = new ScriptBuilder();
          AJAXManager lAJAXManager = AJAXManager.Current;
          if (!lAJAXManager.InCallback)
          {
            ScriptFileManager.Register(ScriptFileManager.ScriptFiles.ValueWhenBlank);
            lBuilder.StartFunction("DES_VWBInit");
            lBuilder.RegisterValue(Convert.ToInt32(this.ValueWhenBlankMode));
            bool lHasScript = GetValueWhenBlankScript(lBuilder);
            lBuilder.EndElement();
            if (lHasScript)
              ClientScripts.RegisterStartupScript("DES_VWBInit", lBuilder.GetScript(), true, 20);
          }
          else
          {
            lBuilder.StartArray();
            lBuilder.RegisterValue(Convert.ToInt32(this.ValueWhenBlankMode));
            bool lHasScript = GetValueWhenBlankScript(lBuilder);
            lBuilder.EndElement();
            if (lHasScript)
              lAJAXManager.AddScriptToCallback(fOwnerPage, lBuilder, ScriptFunction.DES_VWBInit, AJAXManager.cInitVWBOrder);
          }
        }
      }


      // Summary: Adds an array describing the textboxes that use ValueWhenBlank.
      // Returns true if at least one textbox was added.
      protected internal virtual bool GetValueWhenBlankScript(ScriptBuilder pScriptBuilder)
      {
        if (fTextBoxesWithValueWhenBlank.Count == 0)
          return false;
        AJAXManager lAJAXManager = AJAXManager.Current;
        bool lFound = false;
        pScriptBuilder.StartArray();
        foreach (string lClientID in fTextBoxesWithValueWhenBlank.Keys)
        {
          BaseTextBox lTextBox = (BaseTextBox)fTextBoxesWithValueWhenBlank[lClientID];
          if (lTextBox.Visible)
          {
            // In a callback, only textboxes inside the AJAX update are included. If none
            // qualifies, the method returns false and the caller emits no script.
            if (!lAJAXManager.InCallback || lAJAXManager.ControlInAJAXUpdate(lTextBox))
            {
              pScriptBuilder.StartObject();
              pScriptBuilder.RegisterValue("CID", lClientID);
              pScriptBuilder.RegisterValue("VWB", lTextBox.ValueWhenBlank);
              string lCss = StyleSheetManager.PrepCssClassForBrowser(lTextBox.ValueWhenBlankCssClass.Replace("{DEFAULT}", Globals.DefaultValueWhenBlankCssClass).Replace("+", " "), lTextBox, this);
              pScriptBuilder.RegisterValue("Css", lCss);
              pScriptBuilder.EndElement();
              lFound = true;
            }
          }
        }
        pScriptBuilder.EndElement();
        return lFound;
      }


      internal PopupViewList fStaticErrorMessagePopupViewsUsed;
      internal PopupViewList fStaticHintPopupViewsUsed;
      internal bool fPopupGlobalsAddedToPage;
      internal bool fForceClientSideToolkitGlobals;


      // Summary: Records that the popup view is used on this page.
      internal void UseErrorMessagePopupView(ErrorMessagePopupView pPopupView)
      {
        // Only static or named popup views are collected into the shared list. Any other popup
        // view, null included, just requires the popup globals.
        if (pPopupView != null && (pPopupView.fStatic || pPopupView.Name.Length > 0))
        {
          if (fStaticErrorMessagePopupViewsUsed == null)
            fStaticErrorMessagePopupViewsUsed = new PopupViewList(typeof(ErrorMessagePopupView), false);
          // A view that already has a position, or whose name is already listed, is not added
          // again.
          if (pPopupView.fPosInList == -1 && fStaticErrorMessagePopupViewsUsed.Find(pPopupView.Name) == null)
          {
            // A static view is cloned before its fPosInList is set, so the shared static instance
            // keeps its -1 marker.
            if (pPopupView.fStatic)
              pPopupView = (ErrorMessagePopupView)pPopupView.Clone();
            pPopupView.fPosInList = fStaticErrorMessagePopupViewsUsed.Count;
            fStaticErrorMessagePopupViewsUsed.Add(pPopupView);
          }
          return;
        }
        PopupViewList.AddPopupGlobalsToPage(this);
      }


      // Summary: Records that the popup view is used on this page.
      internal void UseHintPopupView(HintPopupView pPopupView)
      {
        if (pPopupView != null && (pPopupView.fStatic || pPopupView.Name.Length > 0))
        {
          if (fStaticHintPopupViewsUsed == null)
            fStaticHintPopupViewsUsed = new PopupViewList(typeof(HintPopupView), false);
          if (pPopupView.fPosInList == -1 && fStaticHintPopupViewsUsed.Find(pPopupView.Name) == null)
          {
            if (pPopupView.fStatic)
              pPopupView = (HintPopupView)pPopupView.Clone();
            pPopupView.fPosInList = fStaticHintPopupViewsUsed.Count;
            fStaticHintPopupViewsUsed.Add(pPopupView);
          }
          return;
        }
        PopupViewList.AddPopupGlobalsToPage(this);
      }


      // Summary: Returns a new ID, unique on this page.
      public string GetNextControlID()
      {
        // The counter is incremented first, so IDs start at "ID1".
        fNextControlID++;
        return "ID" + fNextControlID.ToString();
      }
      protected int fNextControlID;


      // Summary: Registers a button to use the button effects given by the image url and css class.
      public void RegisterButtonEffect(Control pButtonControl, string pImageUrl, string pCssClass, bool pCssToParent)
      {
        // Button effects need getElementById and JavaScript enabled. Without them, or with effects
        // set to None, the button is not recorded.
        if (!JavaScriptEnabled || !Browser.SupportsGetElementById)
          return;
        if (this.EnableButtonImageEffects == EnableButtonImageEffects.None)
          return;
        if (pImageUrl.Length == 0 && pCssClass.Length == 0)
          return;
        ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Effects);
        if (fRegisteredBEODefs == null)
        {
          fRegisteredBEODefs = new Hashtable();
          fRegisteredBEOButtons = new ArrayList();
        }
        int lPos = -1;
        // Buttons sharing the same image, CSS class and parent flag reuse one definition. Each
        // button then stores only that definition's index.
        string lKey = pImageUrl + "|" + pCssClass + "|" + (pCssToParent ? "1" : "0");
        if (fRegisteredBEODefs[lKey] != null)
          lPos = ((RegisteredBEODef)fRegisteredBEODefs[lKey]).fPosInList;
        else
        {
          // Positions are assigned in order of insertion, from 0 to Count-1. This lets the script
          // builder put the definitions back in order even though Hashtable enumeration is
          // unordered.
          lPos = fRegisteredBEODefs.Count;
          fRegisteredBEODefs.Add(lKey, new RegisteredBEODef(pImageUrl, pCssClass, pCssToParent, lPos));
        }
        fRegisteredBEOButtons.Add(new RegisteredBEOButton(pButtonControl, lPos));
      }
      private Hashtable fRegisteredBEODefs;
      private ArrayList fRegisteredBEOButtons;


      protected internal string GetRegisteredButtonEffectsScript()
      {
         if (fRegisteredBEODefs != null)
         {
            RegisteredBEODef[] lDefs = new RegisteredBEODef[fRegisteredBEODefs.Count];
            RegisteredBEODef lDE;

            foreach (string lKey in fRegisteredBEODefs.Keys)
            {
               lDE = (RegisteredBEODef)fRegisteredBEODefs[lKey];
               // Definitions are placed by their stored index, so the emitted array matches the
               // "p" indexes written for each button.
               lDefs[lDE.fPosInList] = lDE;
            }

            ScriptBuilder lBuilder = new ScriptBuilder();
            lBuilder.StartFunction("DES_BEOInitList");

            lBuilder.StartArray();
            foreach (RegisteredBEODef lDef in lDefs)
            {
               ButtonEffects.CreateBEOScript(lBuilder, "", lDef.fImageUrl, lDef.fCssClass, lDef.fCssToParent, this);
            }
            lBuilder.EndElement();
            lBuilder.StartArray();
            foreach (RegisteredBEOButton lB in fRegisteredBEOButtons)
            {
               // Hidden buttons are left out. Their definitions are still emitted.
               if (lB.fButtonControl.Visible)
               {
                  lBuilder.StartObject();
                  lBuilder.RegisterValue("i",lB.fButtonControl.ClientID);
                  lBuilder.RegisterValue("p", lB.fBEOPosInList);
                  lBuilder.EndElement();
               }
            }
            lBuilder.EndElement();

            lBuilder.EndElement();

            return lBuilder.GetScript();

         }

         return "";

      }


      // Summary: Registers a SpecialDates object whose client-side script is created by this page.
      internal void AddSpecialDateControl(SpecialDates pSpecialDates)
      {
        if (fActiveSpecialDates == null)
          fActiveSpecialDates = new ArrayList();
        fActiveSpecialDates.Add(pSpecialDates);
      }
      internal ArrayList fActiveSpecialDates;


      internal void DefineSpecialDatesObjects()
      {
        if (fActiveSpecialDates != null)
        {
          foreach (SpecialDates lSpecialDates in fActiveSpecialDates)
            lSpecialDates.SetupSpecialDateObjectScript(this.AJAXManager);
        }
      }


      protected class ControlErrorCssClassDefinition : IComparable
      {
         public Control fControl;
         public OtherStyles fOtherStyles;
         public ControlErrorCssClassDefinition(Control pControl, OtherStyles pOtherStyles)
         {
            this.fControl = pControl;
            this.fOtherStyles = pOtherStyles;
         }

         /// <summary>
         /// Comparison is by ClientID so that the sorted error list can be searched with either a
         /// Control or a definition. Any other type throws.
         /// </summary>
         public int CompareTo(object pObject)
         {
            if (pObject is Control)
               return Comparer.Default.Compare(fControl.ClientID, ((Control)pObject).ClientID);
            if (pObject is ControlErrorCssClassDefinition)
               return Comparer.Default.Compare(fControl.ClientID, ((ControlErrorCssClassDefinition)pObject).fControl.ClientID);
            throw new ArgumentException("ControlErrorCssClassDefinition must be compared using Control or ControlErrorCssClassDefinition definitions.");
         }
      }


      internal class RegisteredBEOButton
      {
         public Control fButtonControl;
         public int fBEOPosInList;
         public RegisteredBEOButton(Control pButtonControl, int pBEOPosInList)
         {
            this.fButtonControl = pButtonControl;
            this.fBEOPosInList = pBEOPosInList;
         }
      }
      internal class RegisteredBEODef
      {
         public string fImageUrl;
         public string fCssClass;
         public bool fCssToParent;
         public int fPosInList;
         public RegisteredBEODef(string pImageUrl, string pCssClass, bool pCssToParent, int pPosInList)
         {
            this.fImageUrl = pImageUrl;
            this.fCssClass = pCssClass;
            this.fCssToParent = pCssToParent;
            this.fPosInList = pPosInList;
         }
      }




   }
}
