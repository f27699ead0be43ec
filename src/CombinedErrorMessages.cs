/*
 * Collects the error messages of a list of validators and shows them in one place. A
 * CombinedErrorMessagesAction does the actual validating, formatting and client scripting. The
 * properties here live in plain fields. InitAction creates the action once, and when validators
 * exist it copies those fields into it through TransferProperties and calls Prepare. AddValidator
 * clears that prepared state, so the next InitAction copies everything again. OnPreRender runs
 * validation, adds the action to the page and, during an AJAX callback, sends a client init
 * script. RenderAtDesignTime and RenderOnDemand call OnPreRender directly, outside the normal page
 * lifecycle.
 */
namespace GarlaNia.DES
{
    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Collections;
    using System.Drawing;


    /// <summary>
    /// ParseChildren(true) with PersistChildren(false) makes inner markup map onto properties such
    /// as Validators and ErrorFormatterContainer rather than onto child controls. The base
    /// WebControl appearance properties are hidden from the designer further down but still pass
    /// through to the base class.
    /// </summary>
    [
    Designer(typeof(CombinedErrorMessagesDesigner)),
    ToolboxBitmap(typeof(CombinedErrorMessages), "Validation.CombinedErrorMessages.bmp"),
    CategoryOrder("Control ID|Validators|Behavior|Appearance"),
    ParseChildren(true),
    PersistChildren(false),
    DefaultProperty("Validators"),
    ControlBuilderAttribute(typeof(CombinedErrorMessagesControlBuilder))
    ]
    public class CombinedErrorMessages : WebControl, INamingObject, IControlSupportsAJAXPanels, IRenderAtDesignTime, IRenderOnDemand, IExpandedPropertiesEditor, IViewStateMgr, IVisibleEdited, IEnabledNotUsed
    {
        // structure fields
        protected bool fInDesignModeB = false;

        // triggers
        protected ValidatorControlConnectionCollection fValidators = null;

        // general display
        protected bool fShowRequiredFieldMarker = false;
        protected ArrayList fErrorFormatterContainer = new ArrayList();
        /// <summary>
        /// "{DEFAULT}" is a marker value that TransferProperties compares against. It means use the
        /// page's DefaultErrorFormatterSkinID when that is non-empty, otherwise clone the
        /// ErrorFormatter property.
        /// </summary>
        protected string fErrorFormatterSkinID = "{DEFAULT}";
        /// <summary>
        /// Stays null until the NoErrorFormatter getter first runs; TransferProperties reads it
        /// through that getter.
        /// </summary>
        protected NoErrorFormatter fNoErrorFormatter = null;

        // combining error messages
        protected bool fListStyle = false;
        /// <summary>
        /// Copied to the action's ListLeadText in TransferProperties; this control does not use it
        /// otherwise.
        /// </summary>
        protected string fListLeadText = "";
        /// <summary>
        /// Default is one space, so with paragraph style two messages come out joined by " ".
        /// </summary>
        protected string fParagraphSeparator = " ";
        /// <summary>
        /// Only stored and exposed through InAJAXUpdate; the AJAX checks in OnPreRender query the
        /// AJAXManager instead of this field.
        /// </summary>
        protected bool fInAJAXUpdate = false;
        /// <summary>
        /// Set only by the Visible setter and read through VisibleEdited; internal so code in the
        /// same assembly can read it too.
        /// </summary>
        internal bool fVisibleEdited = false;
        protected bool fShowFirstMsgOnly = false;

        // correcting and support for validation logics 
        protected CombinedErrorMessagesAction fAction = null;
        /// <summary>
        /// Copied to the action in TransferProperties.
        /// </summary>
        protected bool fEnableClientScript = true;
        /// <summary>
        /// Created only during an AJAX callback that includes this control, then handed to the
        /// AJAXManager.
        /// </summary>
        protected ScriptBuilder fOutputInitFunction = null;
        /// <summary>
        /// True once TransferProperties and Prepare have run for the current validator list;
        /// AddValidator sets it back to false.
        /// </summary>
        internal bool fActionSetup = false;
        /// <summary>
        /// Created on first use of the ViewStateMgr property, wrapping this control's ViewState.
        /// </summary>
        protected ViewStateMgr fViewStateMgr = null;

        // AJAX related
        private InAJAXUpdateModified fInAJAXUpdateModified;


        /// <summary>
        /// Overridden only to attach designer ordering and category attributes.
        /// </summary>
        [
        OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 0),
        Category("Control ID"),
        ]
        public override string ID { get { return base.ID; } set { base.ID = value; } }


        // Validators
        [
        PersistenceMode(PersistenceMode.InnerProperty),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Editor(typeof(ValidatorControlConnectionCollectionEditor), typeof(UITypeEditor)),
        TypeConverter(typeof(ControlConnectionCollectionConverter)),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 10),
        Category("Validators"),
        Description("A list of Validation controls that contribute their error messages to this control instead of displaying it themselves."),
        MergableProperty(false),
        ]
        public virtual ValidatorControlConnectionCollection Validators
        {
            get
            {
                // Created lazily, so the getter never returns null. This control is passed as the
                // owner of the collection.
                if (fValidators == null)
                    fValidators = new ValidatorControlConnectionCollection(typeof(ValidatorControlConnection), this,
                        "Validators", true, this);
                return fValidators;
            }
        }

        [
        OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10),
        Category("Appearance"),
        Description("The class that handles formatting the error message. Click to change the class and edit its properties."),
        Editor(typeof(ErrorFormatterUITypeEditor), typeof(UITypeEditor)),
        TypeConverter(typeof(ErrorFormatterTypeConverter)),
        MergableProperty(false),
        ]
        public virtual BaseErrorFormatter ErrorFormatter
        {
            // Lazily fills the container with a copy of the first configured formatter, or a
            // TextErrorFormatter when none is configured. The container therefore holds at most
            // one entry, and this getter never returns null.
            get
            {
                if (fErrorFormatterContainer.Count == 0)
                {
                    // With no HttpContext (designer use), ADMESettings.SetDesignModeInfo is called
                    // with this control before Globals.Config is read.
                    if (HttpContext.Current == null) ADMESettings.SetDesignModeInfo(this);
                    BaseErrorFormatter lVal = null;
                    if (Globals.Config.ErrorFormatters.Count == 0)
                        lVal = new TextErrorFormatter();
                    else
                        lVal = (BaseErrorFormatter)((BaseErrorFormatter)Globals.Config.ErrorFormatters[0]).Clone();
                    fErrorFormatterContainer.Add(lVal);
                    return lVal;
                }
                else
                    return (BaseErrorFormatter)fErrorFormatterContainer[0];
            }
            set
            {
                // Assigning null leaves the container empty, so the next get builds a fresh
                // default formatter.
                fErrorFormatterContainer.Clear();
                if (value != null)
                {
                    fErrorFormatterContainer.Add(value);
                }
            }
        }

        [
        Browsable(false),
        PersistenceMode(PersistenceMode.InnerProperty),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        NotifyParentProperty(true),
        ]
        public virtual ArrayList ErrorFormatterContainer { get { return fErrorFormatterContainer; } }


        [
        DefaultValue("{DEFAULT}"),
        NotifyParentProperty(true),
        Editor(typeof(ErrorFormatterSkinIDTypeEditor), typeof(UITypeEditor)),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 50),
        Category("Appearance"),
        Description("When assigned, the ErrorFormatter object is retrieved at runtime by this name and overrides whatever you have set in the ErrorFormatter property. The ErrorFormatter must be defined in custom.DES.config file.")
        ]
        public virtual string ErrorFormatterSkinID
        {
            get { return fErrorFormatterSkinID; }
            // The value is trimmed, so " Red " is stored as "Red". A null value throws, because
            // Trim is called on it.
            set { fErrorFormatterSkinID = value.Trim(); }
        }

        [
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100),
        Category("Appearance"),
        Description("Adds a RequiredFieldMarker control to the left of the error message. It is always visible. Always place it on the leftmost validator."),
        DefaultValue(false)
        ]
        public virtual bool ShowRequiredFieldMarker
        {
            get { return fShowRequiredFieldMarker; }
            set { fShowRequiredFieldMarker = value; }
        }

        [
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 200),
        Category("Appearance"),
        Description("Optionally show some text and/or and image when all validators are valid."),
        TypeConverter(typeof(NoErrorFormatterTypeConverter)),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        NotifyParentProperty(true)
        ]
        public virtual NoErrorFormatter NoErrorFormatter
        {
            get
            {
                // Created lazily so the getter never returns null.
                if (fNoErrorFormatter == null)
                    fNoErrorFormatter = new NoErrorFormatter();
                return fNoErrorFormatter;
            }
        }

        [
        OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 500),
        Category("Appearance"),
        Description("Determines how to format multiple error messages. When true, a list style is used. When false, a paragraph style is used."),
        DefaultValue(false)
        ]
        public virtual bool ListStyle
        {
            get { return fListStyle; }
            set { fListStyle = value; }
        }

        [
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 510),
        Category("Appearance"),
        Description("This text precedes each error message when ListStyle is true and multiple error messages are shown."),
        Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        DefaultValue("")
        ]
        public virtual string ListLeadText
        {
            get { return fListLeadText; }
            set { fListLeadText = value; }
        }

        [
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 520),
        Category("Appearance"),
        Description("The string inserted between error messages when ListStyle is false."),
        Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        DefaultValue(" ")
        ]
        public virtual string ParagraphSeparator
        {
            get { return fParagraphSeparator; }
            set { fParagraphSeparator = value; }
        }
        [
        OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 1000),
        Category("Appearance"),
        ]
        public override string SkinID { get { return base.SkinID; } set { base.SkinID = value; } }

        [
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 1010),
        Category("Appearance"),
        ]
        public override bool EnableTheming { get { return base.EnableTheming; } set { base.EnableTheming = value; } }

        /// <summary>
        /// When true, this control, its Validators or the controls they evaluate are updated by an AJAX callback.
        /// </summary>
        [
        OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10),
        Category("Behavior"),
        Description("When true, the CombinedErrorMessages control, its Validators, or any control that they evaluate, will be part of a block of HTML that is being updated by an AJAX callback."),
        DefaultValue(false)
        ]
        public virtual bool InAJAXUpdate
        {
            set { fInAJAXUpdate = value; }
            get { return fInAJAXUpdate; }
        }

#region Visible/VisibleEdited/Enabled

        [
        Category("Behavior"),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20),
        Description("When false, this control is not used.")
        ]
        public override bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
                // The flag is set only while view state is tracked, which is after initialization.
                // The assignment must also have taken effect, which the base.Visible == value
                // check confirms. A Visible set during markup parsing does not count as edited.
                if (IsTrackingViewState && base.Visible == value)
                    fVisibleEdited = true;
            }
        }
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        public bool VisibleEdited
        {
            // Read-only view of fVisibleEdited; nothing here resets it back to false.
            get { return fVisibleEdited; }
        }
        [
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30),
        ]
        public override bool EnableViewState
        {
            get { return base.EnableViewState; }
            set { base.EnableViewState = value; }
        }

        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
        [Category("Behavior")]
        [Description("When true, only show the error message of the first validator that is invalid.")]
        [DefaultValue(false)]
        public virtual bool ShowFirstMsgOnly
        {
            set { fShowFirstMsgOnly = value; }
            get { return fShowFirstMsgOnly; }
        }

        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 110)]
        [Category("Behavior")]
        [Description("Determines if client-side functionality is setup.")]
        [DefaultValue(true)]
        public virtual bool EnableClientScript
        {
            get { return fEnableClientScript; }
            set { fEnableClientScript = value; }
        }


#endregion

        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public virtual bool IsValid
        {
            get
            {
                // Returns false at the first connected validator whose IsValid is false.
                // Connections whose ControlInstance is null are skipped, and an empty list yields
                // true. Each instance is cast to BaseValidator.
                foreach (ValidatorControlConnection lC in Validators)
                {
                    if (lC.ControlInstance != null && !((BaseValidator)lC.ControlInstance).IsValid)
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Like the overrides below, it keeps the base behavior but hides the property from the
        /// property grid and from designer serialization.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        public override Color BorderColor
        {
            get { return base.BorderColor; }
            set { base.BorderColor = value; }
        }
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        public override BorderStyle BorderStyle
        {
            get { return base.BorderStyle; }
            set { base.BorderStyle = value; }
        }
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        public override Unit BorderWidth
        {
            get { return base.BorderWidth; }
            set { base.BorderWidth = value; }
        }
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        public override string CssClass
        {
            get { return base.CssClass; }
            set { base.CssClass = value; }
        }
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        public override FontInfo Font
        {
            get { return base.Font; }
        }
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        public override Unit Height
        {
            get { return base.Height; }
            set { base.Height = value; }
        }
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        public override Unit Width
        {
            get { return base.Width; }
            set { base.Width = value; }
        }
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        public override string ToolTip
        {
            get { return base.ToolTip; }
            set { base.ToolTip = value; }
        }
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        public override string AccessKey
        {
            get { return base.AccessKey; }
            set { base.AccessKey = value; }
        }
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        public override short TabIndex
        {
            get { return base.TabIndex; }
            set { base.TabIndex = value; }
        }
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        ]
        public override bool Enabled
        {
            get
            {
                // Always reads true, whatever was assigned.
                return true;
            }
            set
            {
                // Assigning false at runtime throws. At design time, with no HttpContext, it is
                // silently ignored, and assigning true is ignored everywhere.
                if (value == false && HttpContext.Current!=null)
                    throw new ArgumentException("The Enabled property should not be used on this control. Use the Visible property to shut it off.");
            }
        }

        protected override void OnLoad(EventArgs pE)
        {
            base.OnLoad(pE);
            // Running InitAction during Load lets the action be prepared before validation happens
            // later in the page cycle.
            InitAction();
        }

        /// <summary>
        /// The action is created once per control instance. The transfer step is skipped while
        /// Validators is empty, and OnPreRender calls this again so validators added after Load are
        /// still picked up.
        /// </summary>
        protected virtual void InitAction()
        {
            if (fAction == null)
            {
                fAction = new CombinedErrorMessagesAction(this);
                // Runs only when the action is first created, so the page is told once per
                // control.
                Globals.Page.RequiresMoreValidators();
            }
            // Both conditions are needed: fActionSetup stops repeated copying, and the count check
            // leaves an empty control unprepared.
            if (!fActionSetup && Validators.Count > 0)
            {
                TransferProperties();
                fAction.Prepare();
                fActionSetup = true;
            }
        }
        /// <summary>
        /// Appends the validator and clears the setup flag and the action's prepared state. For
        /// example, a validator added after OnLoad is copied into the action when OnPreRender calls
        /// InitAction.
        /// </summary>
        public virtual void AddValidator(BaseValidator pValidator)
        {
            Validators.Add(pValidator);
            fActionSetup = false;
            if (fAction != null)
                fAction.ClearPrepared();
        }

        /// <summary>
        /// Order matters here: register with the AJAX manager, finish setting up the action, then
        /// validate and add it to the page. Only after that is the action marked complete and, in a
        /// callback, the client init script built.
        /// </summary>
        protected override void OnPreRender(EventArgs pE)
        {
            if (HttpContext.Current != null)
            {
                // Registration happens only at runtime; the designer path via RenderAtDesignTime
                // has no HttpContext.
                Globals.Page.AJAXManager.ControlInAJAXUpdate(this);
            }

            InitAction();
            base.OnPreRender(pE);
            // With no validators it returns before SetupComplete is set, so the action is created
            // but never validated or added to the page.
            if (Validators.Count == 0)
                return;

            // In design mode the ProperlySetup check is bypassed so the designer can always show
            // output.
            if (fInDesignModeB || fAction.ProperlySetup())
            {
                fAction.Validate();
                fAction.AddToPage(fInDesignModeB);
            }

            // Set even when ProperlySetup returned false and nothing was added to the page.
            fAction.SetupComplete = true;

            if (!fInDesignModeB)
            {
                AJAXManager lMan = AJAXManager.Current;
                // The init script is built only when a callback is in progress and this control is
                // part of the updated block.
                if (lMan.InCallback && lMan.ControlInAJAXUpdate(this))
                {
                    fOutputInitFunction = new ScriptBuilder();
                    foreach (ValidatorControlConnection lCon in Validators)
                    {
                        // Each validator prepares its own action and condition before the combined
                        // client-side object is created from them.
                        if (lCon.ControlInstance != null)
                            ((BaseValidator)lCon.ControlInstance).PrepareActionAndCondition();
                    }

                    // The empty string is passed as the second argument to CreateClientSideObject.
                    fAction.CreateClientSideObject(fOutputInitFunction, "");
                    // cCombinedErrorMessagesOrder sets where this script falls among other
                    // callback scripts.
                    lMan.AddScriptToCallback(this, fOutputInitFunction, ScriptFunction.DES_InitActionCB,
                        AJAXManager.cCombinedErrorMessagesOrder);
                }
            }
        }
        protected override void Render(HtmlTextWriter pWriter)
        {
            // Because RenderBeginTag and RenderEndTag are empty, the base render writes only the
            // contents, with no wrapping element.
            base.Render(pWriter);
            // AJAX scripts are written right after the contents, and only at runtime.
            if (HttpContext.Current != null)
                AJAXManager.Current.OutputScriptsFromRender(this, pWriter);
        }
        /// <summary>
        /// Copies this control's settings, validator list, formatter and HTML attributes into
        /// fAction. It runs from InitAction only while fActionSetup is false.
        /// </summary>
        protected virtual void TransferProperties()
        {
            // simple nuts and bolts
            fAction.EnableClientScript = fEnableClientScript;
            fAction.ShowRequiredFieldMarker = fShowRequiredFieldMarker;
            fAction.ListStyle = fListStyle;
            fAction.ListLeadText = fListLeadText;
            fAction.ParagraphSeparator = fParagraphSeparator;
            fAction.ShowFirstMsgOnly = fShowFirstMsgOnly;
            // Copies field values into the action's own NoErrorFormatter instead of replacing that
            // object.
            fAction.NoErrorFormatter.CopyFrom(NoErrorFormatter);

            // Clearing first means a rerun after AddValidator replaces the list instead of
            // appending duplicates.
            fAction.Validators.Clear();
            fAction.Validators.CopyFrom(Validators);

            BaseErrorFormatter lFor = null;
            string lDefaultErrorFormatterSkinID = Globals.Page.DefaultErrorFormatterSkinID;
            // There are four cases. Skin "{DEFAULT}" with page default "Blue" looks up "Blue" and
            // throws if it is absent. "{DEFAULT}" with an empty page default clones
            // ErrorFormatter. A name such as "Red" is looked up and throws if absent. An empty
            // skin ID clones ErrorFormatter.
            bool lDesignMode = ErrorFormatterSkinID == "{DEFAULT}";
            if (lDesignMode && lDefaultErrorFormatterSkinID.Length > 0)
            {
                // A lookup result of null means the name is not in the ErrorFormatters section,
                // and that is turned into a DESException.
                lFor = Globals.GetErrorFormatterByName(lDefaultErrorFormatterSkinID);
                if (lFor == null)
                    throw new DESException(GetName() + "ErrorFormatterSkinID is using the default ErrorFormatterSkinID [" +
                        lDefaultErrorFormatterSkinID + "]. This value cannot be found in the ErrorFormatters section " +
                        "of custom.DES.config. Check for a typo or missing entry in custom.DES.config. The default " +
                        "ErrorFormatterSkinID is set on GarlaNia.DES.Globals.Page.DefaultErrorFormatterSkinID or " +
                        "PageManager.DefaultErrorFormatterSkinID.");
            }
            else
            {
                // The !lDesignMode test keeps "{DEFAULT}" from being looked up as a literal name
                // when the page default is empty.
                if (ErrorFormatterSkinID.Length > 0 && !lDesignMode)
                {
                    lFor = Globals.GetErrorFormatterByName(ErrorFormatterSkinID);
                    if (lFor == null) throw new DESException(GetName() + "ErrorFormatterSkinID contains [" +
                        ErrorFormatterSkinID + "]. This value cannot be found in the ErrorFormatters section " +
                        "of custom.DES.config. Check for a typo or missing entry in custom.DES.config.");
                }
                else
                    lFor = (BaseErrorFormatter)this.ErrorFormatter.Clone();
            }
                
            // Assigned before the attribute copy below, which works on the same lFor object.
            fAction.ErrorFormatter = lFor;

            string lName;
            // Every attribute except "style", compared without regard to case, goes onto the
            // formatter's Attributes. Style entries are copied one key at a time in the next loop
            // instead.
            foreach (string lKey in Attributes.Keys)
            {
                if (CaseInsensitiveComparer.Default.Compare(lKey,"style")!=0)
                {
                    lName = Attributes[lKey];
                    lFor.Attributes[lKey] = lName;
                }
            }
            string lColor;
            // Each CSS entry of this control's Style collection is written into the formatter's
            // Style, overwriting any key it already had.
            foreach (string lKey in Style.Keys)
            {
                lColor = Style[lKey];
                lFor.Style[lKey] = lColor;
            }
        }
        /// <summary>
        /// Left empty so no outer element is written around the rendered content.
        /// </summary>
        public override void RenderBeginTag(HtmlTextWriter pWriter) { }
        public override void RenderEndTag(HtmlTextWriter pWriter)
        {
        }

#region IViewStateMgr Members

        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        ]
        public virtual ViewStateMgr ViewStateMgr
        {
            get
            {
                // Created lazily over this control's ViewState. The load and save overrides below
                // always go through this getter.
                if (fViewStateMgr == null)
                    fViewStateMgr  = new ViewStateMgr(this, ViewState);
                return fViewStateMgr;
            }
        }
        protected override void LoadViewState(object pSavedState)
        {
            // ViewStateMgr first unwraps the saved state, then the base class loads the remainder.
            base.LoadViewState(ViewStateMgr.LoadViewState(pSavedState));
        }
        protected override object SaveViewState()
        {
            // The base state is saved first and then wrapped by ViewStateMgr, the reverse of the
            // order in LoadViewState.
            return ViewStateMgr.SaveViewState(base.SaveViewState());
        }
#endregion

#region IRenderAtDesignTime Members

        /// <summary>
        /// Runs the prerender pipeline with fInDesignModeB set, which skips AJAX work and the
        /// ProperlySetup check. The finally block resets the flag even when OnPreRender throws.
        /// </summary>
        public void RenderAtDesignTime()
        {
            try
            {
                fInDesignModeB = true;
                // Clears child controls first so that repeated designer renders do not pile up
                // output.
                Controls.Clear();
                OnPreRender(EventArgs.Empty);
            }
            finally { fInDesignModeB = false; }
        }


#endregion

#region INamingObject Members

        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        ]
        public INamingObject ParentNamingObject
        {
            // Always null; assignments are discarded.
            get { return null; }
            set { }
        }

        public virtual string GetName()
        {
            // Used as a message prefix, so a control named "Errors" produces exception text that
            // begins "Errors.ErrorFormatterSkinID".
            return Globals.GetControlName(this) + ".";
        }

        public virtual void SetChildrenInAJAXUpdate()
        {
            // Marks each connected validator instance as being inside the AJAX update along with
            // this control.
            foreach (ValidatorControlConnection lC in Validators)
                AJAXManager.MarkInAJAXUpdate(lC.ControlInstance);
        }
        public virtual void GetConnectedControls(UniqueControls pControls)
        {
            foreach (ValidatorControlConnection lC in Validators)
            {
                // Sets this control as Owner of each connection as a side effect before adding its
                // instance.
                lC.Owner = this;
                pControls.Add(lC.ControlInstance);
            }
        }
#endregion

        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        public InAJAXUpdateModified InAJAXUpdateModified
        {
            // Stored and returned as is; nothing else here reads it.
            set { fInAJAXUpdateModified = value; }
            get { return fInAJAXUpdateModified; }
        }

#region IExpandedPropertiesEditor Members

        public virtual ExpandedPropertiesEditorForm.ControlDescription GetExpandedPropertiesDescription()
        {
            // Describes the control by its runtime type name together with the "Validator_Icon"
            // image key.
            return new ExpandedPropertiesEditorForm.ControlDescription(this.GetType().Name, "Validator_Icon");
        }

#endregion

        /// <summary>
        /// Child controls are ensured and OnPreRender is run directly before RenderControl, so
        /// output can be produced outside the normal lifecycle.
        /// </summary>
        public void RenderOnDemand(HtmlTextWriter pWriter)
        {
            this.EnsureChildControls();
            OnPreRender(EventArgs.Empty);
            this.RenderControl(pWriter);
        }
    }
}
