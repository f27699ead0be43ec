using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Drawing;
using System.Drawing.Design;
using System.Web;
using System.Security.Policy;
using System.Xml.Serialization;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using GarlaNia.DES.Security;
using WebColor = System.Drawing.Color;
using SWF = System.Windows.Forms;
namespace GarlaNia.DES
{
    /// <summary>
    /// This Validator does not use your input controls. Instead, it validates the entire page against case base scenarios
    /// that are used in hacker attacks. Its goal is to counter and quickly detect attempts to break into the site.
    /// It detects script, SQL injection attacks, the existence of the server controls __VIEWSTATE and __EVENTVALIDATION
    /// not modified from the original, query strings, cookies and hidden fields. It also allows you to
    /// add rules to query string parameters, cookies and hidden fields.
    /// </summary>
    [ToolboxData("<{0}:PageSecurityValidator runat=\"server\" ></{0}:PageSecurityValidator>")]
    [ToolboxBitmap(typeof(PageSecurityValidator), "Security.VISEToolIcon.bmp")]
    [Designer(typeof(GarlaNia.DES.PageSecurityValidatorDesigner))]
    [CategoryOrder("Control ID|Visible and Hidden Fields|Query String Parameters|Cookies|Error Messages|Appearance|Behavior|When to use")]
    public class PageSecurityValidator : BaseAnyValidator
    {
        #region - Constructors - 

        public PageSecurityValidator() : base()
        {

        }

        /// <summary>
        /// Prepares the part of this instance that is used for the server validation
        /// </summary>
        /// <param name="pErrorMessage">Text to return to the page for the failed validation test. 
        /// Can contain place holders.</param>
        /// <param name="pGroup">Assigns this input control to a specified group. If the Group property equals a group name used in the Button.CausesValidation
        /// property of a button control, this Validation control will only validate when that button triggers validation. Provide 
        /// empty string, an emptry string if no group to use.</param>
        public PageSecurityValidator(string pErrorMessage, string pGroup)
            : base(pErrorMessage, pGroup)
        {
        }
        /// <summary>
        /// Prepares the part of this instance that is used for the server validation
        /// </summary>
        /// <param name="pEnabler">The condition that acts as an enabler.</param>
        /// <param name="pErrorFormatter">A formatter that applies rich text gormatting.</param>
        /// <param name="pErrorMessage">Text to return to the page for the failed validation test. 
        /// Can contain place holders.</param>
        /// <param name="pSummaryErrorMessage">Text to appear in the error message summary
        /// if it is active. Can contain place holders. If omitted, pErrorMessage is used.</param>
        /// <param name="pGroup">Assigns this input control to a specified group. If the Group property equals a group name used in the Button.CausesValidation
        /// property of a button control, this Validation control will only validate when that button triggers validation. Provide 
        /// empty string, an emptry string if no group to use.</param>
        public PageSecurityValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage, string pGroup) : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pGroup)
        {
        }
        /// <summary>
        /// Prepares the part of this instance that is used for the server validation
        /// </summary>
        /// <param name="pEnabler">The condition that acts as an enabler.</param>
        /// <param name="pErrorFormatter">A formatter that applies rich text gormatting.</param>
        /// <param name="pErrorMessage">Text to return to the page for the failed validation test. 
        /// Can contain place holders.</param>
        /// <param name="pSummaryErrorMessage">Text to appear in the error message summary
        /// if it is active. Can contain place holders. If omitted, pErrorMessage is used.</param>
        /// <param name="pErrorMessageLookupID">Key used to find the Error Message in the default ResourceManager for validators or the ResourceManager
        /// in the ResourceManager property. Default value is the value of the pErrorMessage property.</param>
        /// <param name="pSummaryErrorMessageLookupID">Key used to find the Error Message in the Summary in the default ResourceManager for validators or the ResourceManager
        /// in the ResourceManager property. Default value is the value of the pSummaryErrorMessage property.</param>
        /// <param name="pGroup">Assigns this input control to a specified group. If the Group property equals a group name used in the Button.CausesValidation
        /// property of a button control, this Validation control will only validate when that button triggers validation. Provide 
        /// empty string, an emptry string if no group to use.</param>
        /// <param name="pDetectSQLInjection">True to detect an attempt to use a SQL Injection attack.</param>
        /// <param name="pDetectScriptInjection">True to detect an attempt to inject dangerous scripts.</param>
        /// <param name="pHTMLTagMode">Determine if report HTML tags are only allowed or they are not allowed. If allowed,
        /// the pHTMLTags parameter is the list of allowed tags (or disallowed tags).</param>
        /// <param name="pHTMLTags">A semicolon separated list of HTML tags to look for. Do not include the &lt;. Case insensitive.</param>
        /// <param name="pNoChangesToQueryString">True to detect changes to the QueryString after post back.</param>
        public PageSecurityValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup, bool pDetectSQLInjection, bool pDetectScriptInjection, HTMLTagMode pHTMLTagMode, string pHTMLTags, bool pNoChangesToQueryString) :
            base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup)
        {
            // The rest of the detection settings keep their field defaults; only these five are
            // set by this constructor.
            this.DetectSQLInjection = pDetectSQLInjection;
            this.DetectScriptInjection = pDetectScriptInjection;
            this.HTMLTags = pHTMLTags;
            this.HTMLTagMode = pHTMLTagMode;
            this.NoChangesToQueryString = pNoChangesToQueryString;
        }
        #endregion

        #region fields
        /// <summary>
        /// Field defaults match the DefaultValue attributes on the properties, so markup that omits
        /// a property gets the same value the designer shows.
        /// </summary>
        protected bool fDetectSQLInjection = true;

        protected bool fDetectScriptInjection = true;

        /// <summary>
        /// With this default and an empty tag list, no HTML tag is treated as legal.
        /// </summary>
        protected HTMLTagMode fHTMLTagMode = Security.HTMLTagMode.IllegalExceptTags;

        protected string fHTMLTags = "";

        protected Security.InputElementRules fQueryStringRules;

        protected bool fNoChangesToQueryString = false;

        protected bool fDetectInjectionSymbolsInQueryString = true;

        protected bool fDetectDatabaseElementNamesInQueryString = true;

        protected Security.InputElementRules fCookieRules;

        protected Security.InputElementRules fHiddenFieldRules;

        protected bool fEnableSecurityReport = true;
        
        protected bool fReportIsActive;

        private bool fReportInited = false;

        private bool fIsPreparedOnPage = false;

        private bool fTransferred = false;
        #endregion

        #region Public Properties

                #region - General - 
        /// <summary>
        /// Use this to detect SQL Injection attacks on visible and hidden fields, except those with a FieldSecurityValidator or in the 
        /// HiddenFieldRules property.
        /// </summary>
        [Category("Visible and Hidden Fields")]
        [Description("Use this to detect SQL Injection attacks on visible and hidden fields, except those with a FieldSecurityValidator or in the " +
            "HiddenFieldRules property.")]
        [DefaultValue(true)]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 10)]
        public virtual bool DetectSQLInjection
        {
            get { return fDetectSQLInjection; }
            set { fDetectSQLInjection = value; }
        }

        /// <summary>
        /// Use this to detect Script Injection attacks on visible and hidden fields, except those with a FieldSecurityValidator 
        /// or in the  HiddenFieldRules property.
        /// </summary>
        [Category("Visible and Hidden Fields")]
        [Description("Use this to detect Script Injection attacks on visible and hidden fields, except those with a FieldSecurityValidator " +
            "or in the HiddenFieldRules property.")]
        [DefaultValue(true)]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 20)]
        public virtual bool DetectScriptInjection
        {
            get { return fDetectScriptInjection; }
            set { fDetectScriptInjection = value; }
        }

        /// <summary>
        /// When detecting script injection attacks, this determines how the HTMLTags property is used.
        /// </summary>
        [Category("Visible and Hidden Fields")]
        [DefaultValue(HTMLTagMode.IllegalExceptTags)]
        [Description("Determines whether HTML tags in the text are legal or illegal. Determines how the HTMLTags property is used.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 50)]
        public virtual HTMLTagMode HTMLTagMode
        {
            get { return fHTMLTagMode; }
            set { fHTMLTagMode = value; }
        }


        /// <summary>
        /// When detecting script injection attacks, this can contain a list of HTML tag names.
        /// The HTMLTagMode property determines how to use this property.
        /// </summary>
        [Category("Visible and Hidden Fields")]
        [DefaultValue("")]
        [Description("When detecting script injection attacks, this can contain a list of HTML tag names. The " +
            "HTMLTagMode property determines how to use this property. Omit the < and > characters. Separate each with semicolons.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 60)]
        public virtual string HTMLTags
        {
            get { return fHTMLTags; }
            set
            {
                // save as lower case to make it easier to perform string comparisions in the rule.
                fHTMLTags = value.ToLower();
            }
        }

        /// <summary>
        /// Rules to detect injection attacks and tampering on query string parameters.
        /// If the parameter is not defined here, it is not validated.
        /// </summary>
        [Category("Query String Parameters")]
        [Description("Rules to detect injection attacks and tampering on query string parameters. If the parameter is not defined here, it is not validated.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TypeConverter(typeof(GarlaNia.DES.Security.InputElementRulesCollectionConverter))]
        [System.ComponentModel.Editor(typeof(Security.ParameterRulesEditor), typeof(UITypeEditor))]
        [MergableProperty(false)]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
        public virtual Security.InputElementRules QueryStringRules
        {
            get
            {
                // Created on first access so the collection always exists for the designer and for
                // TransferProperties, which copies from it. Each collection is typed with its own
                // rule class.
                if (fQueryStringRules == null)
                    fQueryStringRules = new Security.InputElementRules(typeof(GarlaNia.DES.Security.ParameterRule));
                return fQueryStringRules;
            }
        }

        /// <summary>
        /// When True, detect changes to the QueryString after post back.
        /// </summary>
        [Category("Query String Parameters")]
        [Description("Detect changes to the QueryString after post back. Requires the ViewState to be enabled.")]
        [DefaultValue(false)]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20)]
        public virtual bool NoChangesToQueryString
        {
            get { return fNoChangesToQueryString; }
            set { fNoChangesToQueryString = value; }
        }

        /// <summary>
        /// Look in the entire querystring for illegal symbols: <, >, single quote
        /// </summary>
        [Category("Query String Parameters")]
        [Description("Look at the entire querystring for any of these symbols: <, >, single quote, and --. Still consider using the QueryStringRules property on individual parameters for addition protection.")]
        [DefaultValue(true)]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 30)]
        public virtual bool DetectInjectionSymbolsInQueryString
        {
            get { return fDetectInjectionSymbolsInQueryString; }
            set { fDetectInjectionSymbolsInQueryString = value; }
        }

        /// <summary>
        /// Determine if the querystring contains any database element names.
        /// Considers these to be illegal.
        /// </summary>
        [Category("Query String Parameters")]
        [Description("When true, look at the entire query string for any value defined in the <databaseelementnames> node of the master.config file and report an error if found.")]
        [DefaultValue(true)]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 40)]
        public virtual bool DetectDatabaseElementNamesInQueryString
        {
            get { return fDetectDatabaseElementNamesInQueryString; }
            set { fDetectDatabaseElementNamesInQueryString = value; }
        }

        /// <summary>
        /// Rules to detect injection attacks and tampering on cookies.
        /// If the cookie is not defined here, it is not validated.
        /// </summary>
        [Category("Cookies")]
        [Description("Rules to detect injection attacks and tampering on cookies. If the cookie is not defined here, it is not validated.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TypeConverter(typeof(GarlaNia.DES.Security.InputElementRulesCollectionConverter))]
        [System.ComponentModel.Editor(typeof(Security.CookieRulesEditor), typeof(UITypeEditor))]
        [MergableProperty(false)]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
        public virtual Security.InputElementRules CookieRules
        {
            get
            {
                // Created on first access with CookieRule as the item type, so this getter never
                // returns null.
                if (fCookieRules == null)
                    fCookieRules = new Security.InputElementRules(typeof(GarlaNia.DES.Security.CookieRule));
                return fCookieRules;
            }
        }


        /// <summary>
        /// Rules to detect injection attacks and tampering on hidden fields.
        /// If the field is not defined here, the Validator has properties for default rules
        /// </summary>
        [Category("Visible and Hidden Fields")]
        [Description("Rules to detect injection attacks and tampering on hidden fields. If the field is not defined here, the Validator has properties for default rules.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TypeConverter(typeof(GarlaNia.DES.Security.InputElementRulesCollectionConverter))]
        [System.ComponentModel.Editor(typeof(Security.HiddenFieldRulesEditor), typeof(UITypeEditor))]
        [MergableProperty(false)]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
        public virtual Security.InputElementRules HiddenFieldRules
        {
            get
            {
                // Created on first access with HiddenFieldRule as the item type. LoadViewState,
                // SaveViewState and SetOriginalValue cast items to HiddenFieldRule.
                if (fHiddenFieldRules == null)
                    fHiddenFieldRules = new Security.InputElementRules(typeof(GarlaNia.DES.Security.HiddenFieldRule));
                return fHiddenFieldRules;
            }
        }

        /// <summary>
        /// When True, the pages will be analyzed while running to determine if they are properly protected.
        /// You must ALSO enable this at the application level in the web.config file to use this.
        /// </summary>
        [Category("Behavior")]
        [Description("Allows this page to generate a Security Analysis Report. The report has other settings, within web.config, that determine if it runs.")]
        [DefaultValue(true)]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 50)]
        public bool EnableSecurityReport
        {
            get { return fEnableSecurityReport; }
            set { fEnableSecurityReport = value; }
        }

        /// <summary>
        /// An instance of the report object that holds the data needed for the security report.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SecurityAnalysisReport Report
        {
            get { return fReport; }
        }
        /// <summary>
        /// The report object exists from construction, so Report never returns null.
        /// </summary>
        protected SecurityAnalysisReport fReport = new SecurityAnalysisReport();

        /// <summary>
        /// Checks on the security report mechanism. Returns true if its controls are all on this page or it can't find its parts.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ReportIsActive
        {
            get
            {
                // IsActive is asked only once per instance and the answer is cached, since it
                // inspects the page. The error text it returns is not used here.
                if (fReportInited == false)
                {
                    string lErrorText = "";
                    fReportIsActive = SecurityAnalysisReport.IsActive(this.Page, ref lErrorText);
                    fReportInited = true;
                }
                return fReportIsActive;

            }
        }

        /// <summary>
        /// Gets a reference to the Current PageSecurityValidator. Allows other parts of your
        /// application to call methods on it. Returns null if there is no such object.
        /// </summary>
        public static PageSecurityValidator Current
        {
            get
            {
                // Reads the instance PrepareOnPage registered. Returns null if no
                // PageSecurityValidator prepared on this page yet, for example before OnLoad.
                return (PageSecurityValidator)Globals.Page.Items["PageSecurityValidator"];
            }
        }

        /// <summary>
        /// When using the Slow Down Mode feature, this defines which rule group is associated with this page
        /// </summary>
        [Category("Behavior")]
        [Description("When using the Slow Down Mode feature, this defines which rule group is associated with this page.")]
        [DefaultValue("")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20)]
        public virtual string SlowDownRuleGroup
        {
            get { return fSlowDownRuleGroup; }
            // Trimmed so stray spaces in markup do not name a different rule group. Null is not
            // accepted, because Trim is called on it.
            set { fSlowDownRuleGroup = value.Trim(); }
        }
        protected string fSlowDownRuleGroup = "";
        #endregion

        // those properties that don't apply to this validator
        #region - Unusable Functionality -


        /// <summary>
        /// No use for NOT to apply to this test.
        /// </summary>
        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool NotCondition
        {
            get
            {
                return base.NotCondition;
            }
            set
            {
                base.NotCondition = value;
            }
        }

        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Group
        {
            get
            {
                return base.Group;
            }
            set
            {
                base.Group = value;
            }
        }

        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string CustomEvalFunctionName
        {
            get
            {
                return base.CustomEvalFunctionName;
            }
            set
            {
                // There is no client-side evaluation for this validator, so setting a custom
                // client function always throws instead of being ignored.
                throw new ArgumentException("CustomEvalFunctionName is not supported as there is no client-side UI to this validator.");
            }
        }

        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override OverrideClientSideEvaluationType OverrideClientSideEvaluation
        {
            get
            {
                return base.OverrideClientSideEvaluation;
            }
            set
            {
                base.OverrideClientSideEvaluation = value;
            }
        }

        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool EnableClientScript
        {
            get
            {
                return base.EnableClientScript;
            }
            set
            {
                base.EnableClientScript = value;
            }
        }

        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override ValidationEvents EventsThatValidate
        {
            get
            {
                return base.EventsThatValidate;
            }
            set
            {
                base.EventsThatValidate = value;
            }
        }

        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool SupportClientSideLookupByID
        {
            get
            {
                return base.SupportClientSideLookupByID;
            }
            set
            {
                base.SupportClientSideLookupByID = value;
            }
        }

        /// <summary>
        /// Trim has no effect on this validator. You must do that in the QueryStringRules.
        /// </summary>
        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool Trim
        {
            get
            {
                return base.Trim;
            }
            set
            {
                base.Trim = value;
            }
        }

        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override ControlConnectionCollection ExtraControlsToRunThisAction
        {
            get
            {
                return base.ExtraControlsToRunThisAction;
            }
        }

        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override ControlConnectionCollection HiliteFields
        {
            get
            {
                return base.HiliteFields;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool ShowRequiredFieldMarker
        {
            get
            {
                return base.ShowRequiredFieldMarker;
            }
            set
            {
                base.ShowRequiredFieldMarker = value;
            }
        }

        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override BaseCondition Enabler
        {
            get
            {
                return base.Enabler;
            }
            set
            {
                base.Enabler = value;
            }
        }
        


        #endregion

        #endregion

        #region Protected Properties

        public override bool IsValid
        {
            set
            {
                base.IsValid = value;
            }
            get
            {
                // On a first request nothing has validated yet, so reading IsValid validates on
                // demand when query string rules exist. Without this, code that checks IsValid
                // before PreRender would see the base value without the query string rules having
                // run.
                if (!this.Page.IsPostBack && HasValidated == false  && this.QueryStringRules.Count > 0)
                    Validate();
                return base.IsValid;
            }
        }


        #endregion

        #region Overrides
        /// <summary>
        /// Create the page validation mechanism that this control uses.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Preparation follows the base OnLoad so the control is fully loaded before it
            // registers on the page.
            PrepareOnPage();
        }

        /// <summary>
        /// Called once during control initilization.
        /// </summary>
        protected virtual void PrepareOnPage()
        {
            // PrepareOnPage can be reached from both OnLoad and Validate, and validation may run
            // before OnLoad. This flag keeps the registration and the block attempt to once per
            // instance.
            if (!fIsPreparedOnPage )
            {

                // Only the first PageSecurityValidator to prepare is registered in Page.Items
                // under this key, and Current and TrackAttack both read that entry. Any later
                // instance only writes a trace warning and leaves the first registration in place.
                if (Globals.Page.Items["PageSecurityValidator"] != null)
                    Page.Trace.Warn("More than one PageSecurityValidator is on this page. The one with this unique ID will be returned in the PageSecurityValidator.Current property: " + Current.UniqueID +
                        ". You should disable any other PageSecurityValidator using Enabled=false because only one should handle the entire page.");
                else
                    Globals.Page.Items.Add("PageSecurityValidator", this);

                // Blocking is attempted on every page that carries this control, before any
                // validation, so a client already in slow down mode is held back before its input
                // is looked at.
                SlowDownMgr.Current.TryToBlock(Page);
                fIsPreparedOnPage = true;
            }

        }

        #endregion

        #region Private Properties

        protected override BaseValidatorAction CreateAction()
        {
            // The action's condition must be a PageSecurityCondition, since TransferProperties
            // casts it to that type.
            return new PageSecurityValidatorAction(this);

        }
        protected override bool CanSetValidationAction
        {
            // The action is always the one created by CreateAction, because TransferProperties
            // casts its condition to PageSecurityCondition.
            get { return false; }
        }
        #endregion 

        #region Methods
        protected override void TransferProperties()
        {
            base.TransferProperties();
            // The condition is created by CreateAction as a PageSecurityCondition, which makes
            // this cast hold. Every setting that affects detection is copied from the control to
            // the condition here, so a new detection property must also be copied or the condition
            // keeps its own default.
            PageSecurityCondition lCond = (PageSecurityCondition)this.fValidatorAction.Condition;
            lCond.DetectSQLInjection = this.DetectSQLInjection;
            lCond.DetectScriptInjection = this.DetectScriptInjection;
            lCond.HTMLTags = this.HTMLTags;
            lCond.HTMLTagMode = this.HTMLTagMode;
            // Each rule collection is cleared before copying so that a second transfer does not
            // leave duplicate or stale rules in the condition.
            lCond.QueryStringRules.Clear();
            lCond.QueryStringRules.CopyFrom(this.QueryStringRules);
            lCond.NoChangesToQueryString = this.NoChangesToQueryString;
            lCond.CookieRules.Clear();
            lCond.CookieRules.CopyFrom(this.CookieRules);
            lCond.HiddenFieldRules.Clear();
            lCond.HiddenFieldRules.CopyFrom(this.HiddenFieldRules);
            lCond.DetectInjectionSymbolsInQueryString = this.DetectInjectionSymbolsInQueryString;
            lCond.DetectDatabaseElementNamesInQueryString = this.DetectDatabaseElementNamesInQueryString;
            // PrintReport checks this flag so that the report, which reads the condition's
            // settings, gets them even when no validation ran on this request.
            fTransferred = true;
        }


        protected override void OnPreRender(EventArgs e)
        {
            bool lIsDesignTime = HttpContext.Current == null;
            // Pages that are not posted back never run the normal postback validation, so checks
            // that apply to a first request (query string rules, cookie rules, query string scans)
            // run here instead. HasValidated keeps this from repeating a validation that IsValid
            // or other code already triggered, and a null HttpContext marks design time, where
            // there is no request to inspect.
            if (!lIsDesignTime && this.Page.IsPostBack == false && HasValidated == false)
            {
                if (this.QueryStringRules.Count > 0 || this.CookieRules.Count > 0 ||
                    (this.Page.Request.QueryString.Count > 0 && DetectInjectionSymbolsInQueryString || DetectDatabaseElementNamesInQueryString))
                    Validate();
            }
            base.OnPreRender(e);
        }

        // 2.2 change: added the report
        protected override void Render(HtmlTextWriter pWriter)
        {
            // The report is printed before the base render so it reflects everything the page
            // recorded up to rendering, including calls made from PreRender handlers.
            PrintReport();
            base.Render(pWriter);
        }
        // ver 2.2: Added support for HiddenFieldRules
        protected override void LoadViewState(object pSavedState)
        {
            base.LoadViewState(pSavedState);
            // Rules loaded from markup lose their owner and original value between requests. The
            // owner is set again here and each original value is restored from view state, where
            // SaveViewState stored it.
            foreach (HiddenFieldRule lRule in this.HiddenFieldRules)
            {
                lRule.Owner = this;
                // The key joins "OV" with the rule's unique ID. SaveViewState must build the same
                // key, or the original value is not found on postback and tampering cannot be
                // compared.
                string lKey = "OV" + lRule.GetUniqueID();
                if (this.ViewStateMgr.ViewState[lKey] != null)
                    lRule.OriginalValue = (string)this.ViewStateMgr.ViewState[lKey];
            }
        }

        // ver 2.2: Added support for HiddenFieldRules
        protected override object SaveViewState()
        {
            foreach (HiddenFieldRule lRule in this.HiddenFieldRules)
            {
                // Only rules given an original value are saved. A rule without one gets no entry,
                // and LoadViewState then leaves its OriginalValue unset.
                if (lRule.OriginalValue != null)
                {
                    string lKey = "OV" + lRule.GetUniqueID();
                    // This runs before base.SaveViewState, so the added entries are part of the
                    // state the base method returns.
                    this.ViewStateMgr.ViewState.Add(lKey, lRule.OriginalValue);
                }
            }
            return base.SaveViewState();
        }

        // implemented here so that it is called for each call to ValidateGroup, which originally is just
        // on Page_Load.
        /// <summary>
        /// Performs validation for a specific group.
        /// </summary>
        /// <overloads>Performs validation for a specific group. It triggers Validate().</overloads>
        /// <param name="pGroup">The string representing which group to validate.</param>
        public override void ValidateGroup(string pGroup)
        {
            // since we have no UI, there isn't a case where the pGroup value would prevent this validation from occurring.
            base.ValidateGroup("*");
        }

        /// <summary>
        /// Performs server-side validation against the entire page.
        /// </summary>
        public override void Validate()
        {
            // Validate can be called before OnLoad, for example from IsValid or OnPreRender, so
            // the page registration and slow down check are made sure of here too.
            PrepareOnPage();
            base.Validate();
        }


        /// <summary>
        /// Call this whenever you have detected that someone is attacking your site.
        /// It will execute the rules for analyzing the attack type.
        /// </summary>
        /// <param name="pAttackDetails">Describes the characteristics of the attack.</param>
        /// <param name="pArgs">Optional. Used for special methods in this object for setting some of its behavior</param>
        public static void TrackAttack(AttackDetails pAttackDetails, TrackAttackArgs pArgs)
        {
            // This is static so code outside the control can report attacks. It finds the page's
            // validator through Page.Items, the same key PrepareOnPage registers.
            Page lPage = Globals.Page.OwnerPage;
            PageSecurityValidator lObj = (PageSecurityValidator)Globals.Page.Items["PageSecurityValidator"];
            if (lObj != null)
            {
                string lSlowDownRuleGroup = lObj.SlowDownRuleGroup;
                // The attack is logged with the slow down manager first so it can decide whether
                // this client has passed its limit. The block is attempted only after
                // LogAndRespond has recorded the attack, so the response rules still run for the
                // request that crosses the limit.
                bool lBlock = SlowDownMgr.Current.LogAttack(lPage, lSlowDownRuleGroup);

                Security.LogAndRespond.Current.TrackAttack(lPage, pAttackDetails, pArgs);
                if (lBlock)
                    SlowDownMgr.Current.TryToBlock(lPage);

            }
            else
                Security.LogAndRespond.Current.TrackAttack(lPage, pAttackDetails, pArgs);
        }

        /// <summary>
        /// Call this whenever you have detected that someone is attacking your site.
        /// It will execute the rules for analyzing the attack type.
        /// </summary>
        /// <param name="pAttackDetails">Describes the characteristics of the attack.</param>
        public static void TrackAttack(AttackDetails pAttackDetails)
        {
            TrackAttack(pAttackDetails, null);
        }



        /// <summary>
        /// Override this method to change when the report occurs. This version calls TransferProperties
        /// to make sure the Report object has all the right information.
        /// </summary>
        public virtual void PrintReport()
        {
            if (this.EnableSecurityReport)
            {
                // When validation did not run on this request, TransferProperties has not been
                // called yet, and the report would describe the condition with its defaults
                // instead of this control's settings.
                if (!fTransferred)
                    TransferProperties();
                Report.Print(this.Page);


                // HttpContext.Current is null at design time, so the trace is only touched at run
                // time with tracing on.
                if (HttpContext.Current != null && Page.Trace.IsEnabled)
                {
                    // On the Trace log, mention the Report or where to find it on the server
                    if (Report.fDidNotRunInfo.Length > 0)
                        Page.Trace.Warn("Visual Input Security",
                            "Report did not run: " + Report.fDidNotRunInfo);
                    else
                    {
                        // An empty virtual path means the report was written where no URL leads to
                        // it, so the trace gives the server file name instead.
                        if (Report.fVirtualFilePath.Length == 0)
                            Page.Trace.Write("Visual Input Security",
                                "Security Analysis Report is on the server in file: " + Report.fReportFileName + ".");
                        else
                            Page.Trace.Write("Visual Input Security",
                                "Security Analysis Report is in " + Report.fVirtualFilePath +
                                ". (Copy this URL into a browser to view.)");
                    }
                }
            }
        }

        /// <summary>
        /// Use when you assigned original values to hidden fields and you want to be able
        /// to detect tampering during post back.
        /// </summary>
        /// <param name="pName">The name of the field to detect tampering on.</param>
        /// <param name="pValue">The value to assign. It is compared later to the posted field
        /// to detect tampering.</param>
        /// <returns>true if a hidden field rule exists to support this name. False if not found.</returns>
        public bool SetOriginalValue(string pName, string pValue)
        {
            // The rule is found by name. Returns false and changes nothing when no hidden field
            // rule has this name.
            HiddenFieldRule lRule = (HiddenFieldRule)this.HiddenFieldRules.FindName(pName);
            if (lRule != null)
            {
                lRule.OriginalValue = pValue;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Use when you assigned original values to hidden fields and you want to be able
        /// to detect tampering during post back.
        /// </summary>
        /// <param name="pHiddenControl">The hidden control object.</param>
        /// <returns>true if a hidden field rule exists to support this name. False if not found.</returns>
        public bool SetOriginalValue(HtmlInputHidden pHiddenControl)
        {
            // Rules are matched by the control instance, not by name, so the owner is set on each
            // rule first for it to find its control on the page. The first matching rule gets the
            // hidden field's current value, and false means no rule covers this control.
            foreach (HiddenFieldRule lRule in this.HiddenFieldRules)
            {
                lRule.Owner = this;
                if (lRule.ControlInstance == pHiddenControl)
                {
                    lRule.OriginalValue = pHiddenControl.Value;
                    return true;
                }
            }
            return false;
        }



        /// <summary>
        /// Call this method to identify where you have cleared input to protect against SQL Injection in the SecurityAnalysisReport class.
        /// </summary>
        /// <param name="pInputArea">Region in the HTML page the input element exists</param>
        /// <param name="pName">Unique ID of the input element that is safe, encoded or filtered.</param>
        /// <param name="pComment">Comments on what was done</param>
        public virtual void SQLNeutralized(InputArea pInputArea, String pName, string pComment)
        {

            // Every report call below does nothing unless the report is enabled on this control
            // and IsActive found it usable for this page.
            if (this.EnableSecurityReport && this.ReportIsActive)
                Report.SQLNeutralized(pInputArea, pName, pComment);
        }

        /// <summary>
        /// Call this method to identify where you have cleared input to protect against SQL Injection in the SecurityAnalysisReport class.
        /// </summary>
        /// <param name="pControl">The control that is safe.</param>
        /// <param name="pComment">Comments on what was done</param>
        public virtual void SQLNeutralized(Control pControl, string pComment)
        {

            if (this.EnableSecurityReport && this.ReportIsActive)
            {
                // Only HtmlInputHidden counts as a hidden field; every other control is recorded
                // as a visible field, under its UniqueID.
                InputArea lArea = (pControl is HtmlInputHidden ? InputArea.Hidden : InputArea.Visible);
                Report.SQLNeutralized(lArea, pControl.UniqueID, pComment);

            }
        }

        /// <summary>
        /// Call this method to identify where you have cleared input to protect against Script Injection in the SecurityAnalysisReport class.
        /// </summary>
        /// <param name="pInputArea">Region in the HTML page the input element exists</param>
        /// <param name="pName">Unique ID of the input element that is safe, encoded or filtered.</param>
        /// <param name="pComment">Comments on what was done</param>
        public virtual void ScriptNeutralized(InputArea pInputArea, String pName, string pComment)
        {

            if (this.EnableSecurityReport && this.ReportIsActive)
                Report.ScriptNeutralized(pInputArea, pName, pComment);
        }

        /// <summary>
        /// Call this method to identify where you have cleared input to protect against Script Injection in the SecurityAnalysisReport class.
        /// </summary>
        /// <param name="pControl">The control that is safe.</param>
        /// <param name="pComment">Comments on what was done</param>
        public virtual void ScriptNeutralized(Control pControl, string pComment)
        {

            if (this.EnableSecurityReport && this.ReportIsActive)
            {
                // Same rule as SQLNeutralized: HtmlInputHidden goes under hidden fields, any other
                // control under visible fields.
                InputArea lArea = (pControl is HtmlInputHidden ? InputArea.Hidden : InputArea.Visible);
                Report.ScriptNeutralized(lArea, pControl.UniqueID, pComment);

            }
        }
        /// <summary>
        /// Add comments to an existing element row in the Analysis Report.
        /// </summary>
        /// <param name="pInputArea">The area in the HTML page, QueryString, Visible Field, Hidden Field, and Cookie are valid.</param>
        /// <param name="pName">The unique ID of that control or name of the parameter.</param>
        /// <param name="pComment">Comments to add.</param>
        public virtual void AddCommentToElement(InputArea pInputArea, String pName, string pComment)
        {
            if (this.EnableSecurityReport && this.ReportIsActive)
                Report.AddCommentToElement(pInputArea, pName, pComment);
        }

        /// <summary>
        /// Add comments to an existing element row in the Analysis Report.
        /// </summary>
        /// <param name="pControl">The control to add comments for.</param>
        /// <param name="pComment">The comments to add.</param>
        public virtual void AddCommentToElement(Control pControl, string pComment)
        {
            if (this.EnableSecurityReport && this.ReportIsActive)
            {
                // The area is picked from the control type the same way as in the neutralized
                // methods, so comments land on the same report row.
                InputArea lArea = (pControl is HtmlInputHidden ? InputArea.Hidden : InputArea.Visible);
                Report.AddCommentToElement(lArea, pControl.UniqueID, pComment);
            }
        }

        /// <summary>
        /// Add comments to the page at a specific location.
        /// </summary>
        /// <param name="pComment">The comments.</param>
        public virtual void AddCommentToPage(string pComment)
        {
            if (this.EnableSecurityReport && this.ReportIsActive)
                Report.AddCommentToPage(pComment);
        }

        /// <summary>
        /// Clarifies the ratings for SQL Injection and Script Injection.
        /// </summary>
        /// <param name="pInputArea">The area in the HTML page.</param>
        /// <param name="pName">The ID of the control.</param>
        /// <param name="pSQLRating">Rating for SQL</param>
        /// <param name="pScriptRating"></param>
        /// <param name="pDescription"></param>
        public void DescribeValidator(InputArea pInputArea, string pName, ReportRating pSQLRating, ReportRating pScriptRating, string pDescription)
        {
            if (this.EnableSecurityReport && this.ReportIsActive)
                Report.DescribeValidator(pInputArea, pName, pSQLRating, pScriptRating, pDescription);

        }
        /// <summary>
        /// For C# users. Clarifies the ratings for SQL Injection and Script Injection.
        /// This detects the locations to apply ratings by looking at the control and its ValidatorIDsInUse property.
        /// </summary>
        /// <param name="pControl">The main control being protected by the validator to apply ratings to.</param>
        /// <param name="pValidator">The Validator that is protecting the control.</param>
        /// <param name="pSQLRating">New rating for SQL</param>
        /// <param name="pScriptRating">New Rating for Script</param>
        /// <param name="pDescription">Comments on how the control is protected.</param>
        public void DescribeValidator(Control pControl, BaseValidator pValidator, ReportRating pSQLRating, ReportRating pScriptRating, string pDescription)
        {
            if (this.EnableSecurityReport && this.ReportIsActive)
                Report.DescribeValidator(pControl, pValidator, pSQLRating, pScriptRating, pDescription);
        }
        #endregion
        #region - Neutralizers - 

        #region CleanupInput
        /// <summary>
        /// cleanup input for SQL and script injection, a specified length, pad and trim the text. Encode script tags.
        /// Converting text back to normal, call .NET's HttpUtility::HtmlDecode(getEncodedString) (If you use other encoding than UTF8/ASCII
        /// you'll also need to convert it: HttpUtility::UrlEncode(ret, Encoding.Default));
        /// </summary>
        /// <remarks>
        /// You cannot call this method on uploaded files.
        /// 
        /// Specifying a length cannot be relied upon to prevent SQL injection attacks, although it provides an extra layer or security. 
        /// Encoding the output stops this type of attack. (http://authors.aspalliance.com/aspxtreme/sql/sqlwrdsfilter3.aspx)
        /// </remarks>
        /// <param name="pOriginal">The original text</param>
        /// <param name="pCleanupSQL">True to cleanup SQL keywords/symbols</param>
        /// <param name="pCleanupScript">True to encode script tags. It also works well with HtmlInputHidden: (</param>
        /// <param name="pMaxLength">Maximum Length allowed. Use -1 if there is no max.</param>
        /// <param name="pLengthFailure">Determine what to do if the text does not fit the length.</param>
        /// <param name="pInputArea">Specify the source of the data. Used in the security report.</param>
        /// <param name="pName">Specify the unique ID. Used in the security report. Case-sensitive</param>
        /// <param name="pComment">Optional.Message about this use of the method.</param>
        /// <returns>returns string if input does not comeback as something odd or null if it fails length tests. Has added pad and trim. </returns>
        public virtual string CleanupInput(string pOriginal, bool pCleanupSQL, bool pCleanupScript, int pMaxLength, LengthFailure pLengthFailure, InputArea pInputArea, string pName, string pComment)
        {
            string lResult = Security.Globals.CleanupInput(pOriginal, pCleanupSQL, pCleanupScript, pMaxLength, pLengthFailure);
            // A null result means the text failed the length test, so nothing is reported as
            // neutralized. Only script cleanup is reported; SQL cleanup alone adds no report
            // entry.
            if (lResult != null)
            {
                // pComment must not be null, because its Length is read; pass an empty string to
                // get the default report text.
                if (pCleanupScript)
                    ScriptNeutralized(pInputArea, pName, pComment.Length>0 ? pComment : "PageSecurityValidator.CleanupInput applied HtmlEncode.");
            }
            return lResult;
        }
        /// <summary>
        /// cleanup input of SQL and Script injection. Encody script tags.
        /// Converting text back to normal, call HttpUtility.HtmlDecode(getEncodedString) (If you use other encoding than UTF8/ASCII
        /// you'll also need to convert it: HttpUtility.UrlEncode(ret, Encoding.Default));
        /// </summary>
        /// <remarks>You cannot call this method on uploaded files. </remarks>
        /// <param name="pOriginal">The original text</param>
        /// <param name="pCleanupSQL">True if you want to cleanup SQL keywords/symbols </param>
        /// <param name="pCleanupScript">True to encode script text. It works well with HtmlInputHidden: </param>
        /// <param name="pInputArea">Specify the source of the data. Used in the security report.</param>
        /// <param name="pName">Specify the unique id of the control. Used in the security report. Case-sensitive.</param>
        /// <param name="pComment">Optional.Message about this use of the method.</param>
        /// <returns></returns>
        public virtual string CleanupInput(string pOriginal, bool pCleanupSQL, bool pCleanupScript, InputArea pInputArea, string pName, string pComment)
        {
            
            // Same as the length-checked overload: null is returned unchanged and script cleanup
            // alone reaches the report.
            string lResult = Security.Globals.CleanupInput(pOriginal, pCleanupSQL, pCleanupScript);
            if (lResult != null)
            {
                if (pCleanupScript)
                    ScriptNeutralized(pInputArea, pName, pComment.Length > 0 ? pComment : "PageSecurityValidator.CleanupInput applied HtmlEncode.");
            }
            return lResult;
        }

        /// <summary>
        /// cleanup input for SQL and script injection. Pad and Trim the text. Encode script tags.
        /// Converting text back to normal, call HttpUtility.HtmlDecode(getEncodedString) (If you use other encoding than UTF8/ASCII
        /// you'll also need to convert it: HttpUtility.UrlEncode(ret, Encoding.Default));
        /// </summary>
        /// <remarks>
        /// You cannot call this method on uploaded files. 
        /// 
        /// Specifying a length cannot be relied upon to prevent SQL injection attacks, although it provides an extra layer or security. 
        /// Encoding the output stops this type of attack. (http://authors.aspalliance.com/aspxtreme/sql/sqlwrdsfilter3.aspx)
        /// </remarks>
        /// <param name="pOriginal">The original text</param>
        /// <param name="pCleanupSQL">True to cleanup SQL keywords/symbols</param>
        /// <param name="pCleanupScript">True to encode script tags. It also works well with HtmlInputHidden: </param>
        /// <param name="pMaxLength">Maximum Length allowed. Use -1 if there is no max.</param>
        /// <param name="pLengthFailure">Determine what to do if the text does not fit the length.</param>
        /// <param name="pControl">The control holding the original value. Used in the security report.</param>
        /// <param name="pComment">Optional.Message about this use of the method.</param>
        /// <returns>returns text if input does not comeback as something odd or null if it fails length tests</returns>
        public virtual string CleanupInput(string pOriginal, bool pCleanupSQL, bool pCleanupScript, int pMaxLength, LengthFailure pLengthFailure, Control pControl, string pComment)
        {
            // The control overload reports under the control's UniqueID and area instead of a
            // given name.
            string lResult = Security.Globals.CleanupInput(pOriginal, pCleanupSQL, pCleanupScript, pMaxLength, pLengthFailure);
            if (lResult != null)
            {
                if (pCleanupScript)
                    ScriptNeutralized(pControl, pComment.Length > 0 ? pComment : "PageSecurityValidator.CleanupInput applied HtmlEncode.");
            }
            return lResult;
        }

        /// <summary>
        /// cleanup input for SQL and script injection and Encode script tags.
        /// Converting text back to normal, call HttpUtility.HtmlDecode(getEncodedString) (If you use other encoding than UTF8/ASCII
        /// you'll also need to convert it: HttpUtility.UrlEncode(ret, Encoding.Default));
        /// </summary>
        /// <remarks>You cannot call this method on uploaded files. </remarks>
        /// <param name="pOriginal">The original text</param>
        /// <param name="pCleanupSQL">True if you want to cleanup SQL keywords/symbols</param>
        /// <param name="pCleanupScript">True to encode script tags. It also works well with HtmlInputHidden: </param>
        /// <param name="pControl">The control holding the original value. Used in the security report.</param>
        /// <param name="pComment">Optional.Message about this use of the method.</param>
        /// <returns></returns>
        public virtual string CleanupInput(string pOriginal, bool pCleanupSQL, bool pCleanupScript, Control pControl, string pComment)
        {
            string lResult = Security.Globals.CleanupInput(pOriginal, pCleanupSQL, pCleanupScript);
            if (lResult != null)
            {
                if (pCleanupScript)
                    ScriptNeutralized(pControl, pComment.Length > 0 ? pComment : "PageSecurityValidator.CleanupInput applied HtmlEncode.");
            }
            return lResult;
        }
        #endregion

        #region CleanupInputKeepingTags
        /// <summary>
        /// Converts the string to encode HTML tags. Specify a list of valid tags to allow, encoding the invalid ones.
        /// This removes HTML comments too.
        /// Converting text back to normal, call .NET's HttpUtility::HtmlDecode(getEncodedString) (If you use other encoding than UTF8/ASCII
        /// you'll also need to convert it: HttpUtility::UrlEncode(ret, Encoding.Default));
        /// </summary>
        /// <param name="pOriginal">The original text</param>
        /// <param name="pValidTags">Example: "B;I;U;P;BR". Do not include the lesser sign. No quotes of any kind. This is an invalid list of tags to let through.
        /// That means anything can pass through except these values. Do not include the &gt;.</param>
        /// <param name="pInputArea">Specify the source of the data. Used in the security report.</param>
        /// <param name="pName">Specify the unique id of the control. Used in the security report. Case-sensitive.</param>
        /// <param name="pComment">Optional.Message about this use of the method.</param>
        /// <returns>The results of the method.</returns>
        public virtual string CleanupInputEncodeInvalidTags(string pOriginal, string pValidTags, InputArea pInputArea, string pName, string pComment)
        {
            // Unlike CleanupInput, the result is not checked, so the report entry is made on every
            // call. pComment must not be null.
            string lResult = Security.Globals.CleanupInputKeepingTags(pOriginal, pValidTags, CleanupTagRule.EncodeTag);
            ScriptNeutralized(pInputArea, pName, pComment.Length > 0 ? pComment : "PageSecurityValidator.CleanupInputEncodeInvalidTags applied HtmlEncode on all text except these tags: " + pValidTags +
                ". Any valid tag with attributes found illegal was also encoded.");
            return lResult;
        }

        /// <summary>
        /// Converts the string to encode HTML tags. Specify a list of valid tags to allow, encoding the invalid ones.
        /// This removes HTML comments too.
        /// Converting text back to normal, call .NET's HttpUtility::HtmlDecode(getEncodedString) (If you use other encoding than UTF8/ASCII
        /// you'll also need to convert it: HttpUtility::UrlEncode(ret, Encoding.Default));
        /// </summary>
        /// <param name="pOriginal">The original text</param>
        /// <param name="pValidTags">Example: "B;I;U;P;BR". Do not include the lesser sign. No quotes of any kind. This is an invalid list of tags to let through.
        /// That means anything can pass through except these values. Do not include the &gt;.</param>
        /// <param name="pControl">The control holding the original value. Used in the security report. </param>
        /// <param name="pComment">Optional.Message about this use of the method.</param>
        /// <returns>The results of the method.</returns>
        public virtual string CleanupInputEncodeInvalidTags(string pOriginal, string pValidTags, Control pControl, string pComment)
        {
            // The report entry is made on every call, with the area taken from the control type.
            string lResult = Security.Globals.CleanupInputKeepingTags(pOriginal, pValidTags, CleanupTagRule.EncodeTag);
            ScriptNeutralized(pControl, pComment.Length > 0 ? pComment : "PageSecurityValidator.CleanupInputEncodeInvalidTags applied HtmlEncode on all text except these tags: " + pValidTags +
                ". Any valid tag with attributes found illegal was also encoded.");
            return lResult;

        }
        /// <summary>
        /// Converts the string to remove any HTML tags except for those on the valid tag list.
        /// This removes HTML comments too.
        /// Converting text back to normal, call .NET's HttpUtility::HtmlDecode(getEncodedString) (If you use other encoding than UTF8/ASCII
        /// you'll also need to convert it: HttpUtility::UrlEncode(ret, Encoding.Default));
        /// </summary>
        /// <param name="pOriginal">The original text</param>
        /// <param name="pValidTags">Example: "B;I;U;P;BR". Do not include the lesser sign. No quotes of any kind. Do not include the &gt;.</param>
        /// <param name="pInputArea">Specify the source of the data. Used in the security report.</param>
        /// <param name="pName">Specify the unique id of the control. Used in the security report. Case-sensitive.</param>
        /// <param name="pComment">Optional.Message about this use of the method.</param>
        /// <returns>The results of the method.</returns>
        public virtual string CleanupInputRemoveInvalidTags(string pOriginal, string pValidTags, InputArea pInputArea, string pName, string pComment)
        {
            // Invalid tags are removed instead of encoded; the report entry is always made.
            string lResult = Security.Globals.CleanupInputKeepingTags(pOriginal, pValidTags, CleanupTagRule.RemoveTag);
            ScriptNeutralized(pInputArea, pName, pComment.Length > 0 ? pComment : "PageSecurityValidator.CleanupInputRemoveInvalidTags applied HtmlEncode on all text except these tags: " + pValidTags +
                ". Any tag not on the list was removed. Any valid tag with attributes found illegal was also removed.");
            return lResult;
        }

        /// <summary>
        /// Converts the string to remove any HTML tags except for those on the valid tag list.
        /// This removes HTML comments too.
        /// Converting text back to normal, call HttpUtility::HtmlDecode(getEncodedString) (If you use other encoding than UTF8/ASCII
        /// you'll also need to convert it: HttpUtility::UrlEncode(ret, Encoding.Default));
        /// </summary>
        /// <param name="pOriginal">The original text</param>
        /// <param name="pValidTags">Example: "B;I;U;P;BR". Do not include the lesser sign. No quotes of any kind. Do not include the &gt;.</param>
        /// <param name="pControl">The control holding the original value. Used in the security report. </param>
        /// <param name="pComment">Optional.Message about this use of the method.</param>
        /// <returns>The results of the method.</returns>
        public virtual string CleanupInputRemoveInvalidTags(string pOriginal, string pValidTags, Control pControl, string pComment)
        {
            string lResult = Security.Globals.CleanupInputKeepingTags(pOriginal, pValidTags, CleanupTagRule.RemoveTag);
            ScriptNeutralized(pControl, pComment.Length > 0 ? pComment : "PageSecurityValidator.CleanupInputRemoveInvalidTags applied HtmlEncode on all text except these tags: " + pValidTags +
                ". Any tag not on the list was removed. Any valid tag with attributes found illegal was also removed.");
            return lResult;

        }
        #endregion

        #region CleanupInputKeepingTags2
        /// <summary>
        /// Converts the string to encode invalid HTML tags. Specify a list of invalid tags to encode, keeping the rest.
        /// This removes HTML comments too.
        /// Converting text back to normal, call .NET's HttpUtility::HtmlDecode(getEncodedString) (If you use other encoding than UTF8/ASCII
        /// you'll also need to convert it: HttpUtility::UrlEncode(ret, Encoding.Default));
        /// </summary>
        /// <param name="pOriginal">The original text</param>
        /// <param name="pInvalidTags">Example: "B;I;U;P;BR". Do not include the lesser sign. No quotes of any kind. This is valid string can contains
        /// a list of these invalid tags. Do not include the &gt;.</param>
        /// <param name="pAddIllegalTags">True to add additional invalid tags which is extra protection. It handles some additional HTML injection attacks.</param>
        /// <param name="pInputArea">Specify the source of the data. Used in the security report.</param>
        /// <param name="pName">Specify the unique id of the control. Used in the security report. Case-sensitive.</param>
        /// <param name="pComment">Optional.Message about this use of the method.</param>
        /// <returns>The results of the method.</returns>
        public virtual string CleanupInputEncodeInvalidTags2(string pOriginal, string pInvalidTags, bool pAddIllegalTags, InputArea pInputArea, string pName, string pComment)
        {
            // Here the list names tags to treat as invalid, the reverse of
            // CleanupInputEncodeInvalidTags, where it names tags to keep.
            string lResult = Security.Globals.CleanupInputKeepingTags2(pOriginal, pInvalidTags, pAddIllegalTags, CleanupTagRule.EncodeTag);
            ScriptNeutralized(pInputArea, pName, pComment.Length > 0 ? pComment : "PageSecurityValidator.CleanupInputEncodeInvalidTags2 encoded these tags: " + pInvalidTags +
                ". It encoded all text not contained in a tag. Any valid tag with attributes found illegal was also encoded.");
            return lResult;

        }

        /// <summary>
        /// Converts the string to encode invalid HTML tags. Specify a list of invalid tags to encode, keeping the rest.
        /// This removes HTML comments too.
        /// Converting text back to normal, call .NET's HttpUtility::HtmlDecode(getEncodedString) (If you use other encoding than UTF8/ASCII
        /// you'll also need to convert it: HttpUtility::UrlEncode(ret, Encoding.Default));
        /// </summary>
        /// <param name="pOriginal">The original text</param>
        /// <param name="pInvalidTags">Example: "B;I;U;P;BR". Do not include the lesser sign. No quotes of any kind. This is valid string can contains
        /// a list of these invalid tags. Do not include the &gt;.</param>
        /// <param name="pAddIllegalTags">True to add additional invalid tags which is extra protection. It handles some additional HTML injection attacks.</param>
        /// <param name="pControl">The control holding the original value. Used in the security report. </param>
        /// <param name="pComment">Optional.Message about this use of the method.</param>
        /// <returns>The results of the method.</returns>
        public virtual string CleanupInputEncodeInvalidTags2(string pOriginal, string pInvalidTags, bool pAddIllegalTags, Control pControl, string pComment)
        {
            string lResult = Security.Globals.CleanupInputKeepingTags2(pOriginal, pInvalidTags, pAddIllegalTags, CleanupTagRule.EncodeTag);
            ScriptNeutralized(pControl, pComment.Length > 0 ? pComment : "PageSecurityValidator.CleanupInputEncodeInvalidTags2 encoded these tags: " + pInvalidTags +
                ". It encoded all text not contained in a tag. Any valid tag with attributes found illegal was also encoded.");
            return lResult;

        }


        /// <summary>
        /// Converts the string to remove any invalid HTML tags. Specify a list of invalid tags to encode, keeping the rest. 
        /// This removes HTML comments too.
        /// Converting text back to normal, call HttpUtility::HtmlDecode(getEncodedString) (If you use other encoding than UTF8/ASCII
        /// you'll also need to convert it: HttpUtility::UrlEncode(ret, Encoding.Default));
        /// </summary>
        /// <param name="pOriginal">The original text</param>
        /// <param name="pInvalidTags">Example: "B;I;U;P;BR". Do not include the lesser sign. No quotes of any kind. This is valid string can contains
        /// a list of these invalid tags. Do not include the &gt;.</param>
        /// <param name="pAddIllegalTags">True to add additional invalid tags which is extra protection. It handles some additional HTML injection attacks.</param>
        /// <param name="pInputArea">Specify the source of the data. Used in the security report.</param>
        /// <param name="pName">Specify the unique id of the control. Used in the security report. Case-sensitive.</param>
        /// <param name="pComment">Optional.Message about this use of the method.</param>
        /// <returns>The results of the method.</returns>
        public virtual string CleanupInputRemoveInvalidTags2(string pOriginal, string pInvalidTags, bool pAddIllegalTags, InputArea pInputArea, string pName, string pComment)
        {
            // The list names tags to remove; pAddIllegalTags extends it before cleanup.
            string lResult = Security.Globals.CleanupInputKeepingTags2(pOriginal, pInvalidTags, pAddIllegalTags, CleanupTagRule.RemoveTag);
            ScriptNeutralized(pInputArea, pName, pComment.Length > 0 ? pComment : "PageSecurityValidator.CleanupInputRemoveInvalidTags2 removed these tags: " + pInvalidTags +
                ". It encoded all text not contained in a tag. Any valid tag with attributes found illegal was also removed.");
            return lResult;

        }

        /// <summary>
        /// Converts the string to remove any invalid HTML tags. Specify a list of invalid tags to encode, keeping the rest. 
        /// This removes HTML comments too.
        /// Converting text back to normal, call .NET's HttpUtility::HtmlDecode(getEncodedString) (If you use other encoding than UTF8/ASCII
        /// you'll also need to convert it: HttpUtility::UrlEncode(ret, Encoding.Default));
        /// </summary>
        /// <param name="pOriginal">The original text (no encoding)</param>
        /// <param name="pInvalidTags">Example: "B;I;U;P;BR". Do not include the lesser sign. No quotes of any kind. This is valid string can contains
        /// a list of these invalid tags. Do not include the &gt;.</param>
        /// <param name="pAddIllegalTags">True to add additional invalid tags which is extra protection. It handles some additional HTML injection attacks.</param>
        /// <param name="pControl">The control holding the original value. Used in the security report. </param>
        /// <param name="pComment">Optional.Message about this use of the method.</param>
        /// <returns>The results of the method.</returns>
        public virtual string CleanupInputRemoveInvalidTags2(string pOriginal, string pInvalidTags, bool pAddIllegalTags, Control pControl, string pComment)
        {
            string lResult = Security.Globals.CleanupInputKeepingTags2(pOriginal, pInvalidTags, pAddIllegalTags, CleanupTagRule.RemoveTag);
            ScriptNeutralized(pControl, pComment.Length > 0 ? pComment : "PageSecurityValidator.CleanupInputRemoveInvalidTags2 removed these tags: " + pInvalidTags +
                ". It encoded all text not contained in a tag. Any valid tag with attributes found illegal was also removed.");
            return lResult;

        }
        #endregion

        #region HTMLDecodePreserveTags

        /// <summary>
        /// Decode text that was encoded using HttpUtility.HtmlEncode, while preserving the HTML encoding for tags.
        /// If you are working with action values from Query Strings, I recommend using HttpUtility.UrlDecode.
        /// </summary>
        /// <param name="pEncodedText">The original text. No HTML or URL decoding at this point.</param>
        /// <returns>The decoded HTML, with the tags still encoded.</returns>
        public virtual string HTMLDecodePreserveTags(string pEncodedText)
        {
            return Security.Globals.HTMLDecodePreserveTags(pEncodedText);
        }
        #endregion
        #endregion

        #region - Clarify the safety of controls - 
        /// <summary>
        /// Call this method to specify that you know this control is safe. The PageSecurityValidator will not scan this control for attacks.
        /// It does not include your own FieldSecurityValidator or any other Validator by default.
        /// Be sure to call this AFTER the control exists in the page. For example, within a handler for Page.Load, Now or later.
        /// </summary>
        /// <param name="pControl">The control that is safe.</param>
        public virtual void ThisControlIsSafe(Control pControl)
        {
            // The unique ID is recorded on the condition through a static call, not on this
            // instance. The control must already exist so that its UniqueID is final, which is why
            // this must come after the control is added to the page.
            PageSecurityCondition.IgnoreUniqueID(pControl.UniqueID);
            
            // The report is told separately, and only when it is enabled and active, while the
            // scan exclusion above always applies.
            if (this.EnableSecurityReport && this.ReportIsActive)
                Report.ThisControlIsSafe(pControl);
        }

        #endregion
    }
}
