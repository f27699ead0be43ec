using System;
using System.Drawing;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Windows.Forms.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;

namespace GarlaNia.DES
{
    /// <summary>
    /// This enhanced button is AJAX compatible, exposes a local HintFormatter and shared
    /// HintFormatters, provides client side Required validation, has the ChangeMonitor control 
    /// automatically support it, and offers word lookups from a resource, database or custom
    /// mechanism.
    /// </summary>
    [ToolboxBitmap(typeof(System.Web.UI.WebControls.Button)),
    CategoryOrder("Control ID|Content|Appearance|Layout|Validation|Postback|Behavior|Hint|Change Monitor|Accessibility"),
    Designer(typeof(SubmitControlDesigner))]
    public class Button : System.Web.UI.WebControls.Button, IDESSubmitControl, IControlSupportsAJAXPanels, IExpandedPropertiesEditor, IChangeMonitorSubmitControl, IRenderOnDemand, ISupportsHints
    {
        public Button()
        {
            // This default text is used unless markup or code sets Text.
            Text = "Button";
        }

        [Category("Control ID"),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 0)]
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
                base.ID = value;
            }
        }

        protected string fGroup = "";
        /// <summary>
        /// Set this to validate all or a subset of the validation errors on the page.
        /// "" always validate.
        /// "+" combine the ClientID with the Group.
        /// "*" set to always validate all.
        /// Any other value is the group name.
        /// </summary>
        [ Description( "Runs validators whose Group property matches this one. Use '*' to run all validators on the page." ) ]
        [ Category( "Validation" ) ]
        [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
        [DefaultValue("")]
        [ OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
        public virtual string Group
        {
            // Group is read as it is at the time of each use. OnLoad rewrites a "+" in it, so
            // reads before OnLoad see the unexpanded value.
            get { return fGroup; }
            set
            {
                fGroup = value;
            }
        }

        protected TrueFalseDefault fSkipPostBackEventsWhenInvalid;
        [Category("Validation"), OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
        [DefaultValue(TrueFalseDefault.Default)]
        [Description("Determines if the button fires its server-side Click and Command events when IsValid is false. When CausesValidation = false, it always fires these events. When set to Default, it gets the value from the global setting DefaultSkipPostBackEventsWhenInvalid.")]
        public virtual TrueFalseDefault SkipPostBackEventsWhenInvalid
        {
            get { return fSkipPostBackEventsWhenInvalid; }
            set { fSkipPostBackEventsWhenInvalid = value; }
        }

        [Category("Postback"),
        Description("Gets or sets the URL of the page to post to from the current page when the Button control is clicked. Avoid using it when this button should validate because it will skip server side validation."),
        Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
        public override string PostBackUrl
        {
            get
            {
                return base.PostBackUrl;
            }
            set
            {
                base.PostBackUrl = value;
            }
        }

        ///////////////////////////////////////////
        // Appearance

        [ Category("Appearance"), OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10),
            Description("The Cascading Style Sheet for the appearance."),
            ]
        public override string CssClass
        {
            get { return base.CssClass; }
            set { base.CssClass = value; }
        }

        protected string fWhenDisabledCssClass = "";
        /// <summary>
        /// When rendering, this checks if the button is actually disabled.
        /// </summary>
        [ Category("Appearance"), OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 15) ]
        [ Description( "An alternative style sheet when the control is disabled." ) ]
        [ Editor( typeof(StringTypeEditor), typeof(UITypeEditor)) ]
        [ DefaultValue("") ]
        public virtual string WhenDisabledCssClass
        {
            get { return fWhenDisabledCssClass; }
            set
            {
                // The value is trimmed, so a null assignment throws. An all-space value becomes
                // "", which pre-render treats as no disabled class.
                fWhenDisabledCssClass = value.Trim( );
            }
        }

        /// <summary>
        /// Determines if the Skin Property Types will apply to this control.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20)]
        [Category("Appearance")]
        public override string SkinID
        {
            get
            {
                return base.SkinID;
            }
            set
            {
                base.SkinID = value;
            }
        }

        /// <summary>
        /// Determines if the control emits the Skin Property Types when rendering.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30)]
        [Category("Appearance")]
        public override bool EnableTheming
        {
            get
            {
                return base.EnableTheming;
            }
            set
            {
                base.EnableTheming = value;
            }
        }


        [Category("Appearance"),
        Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the font."),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 40)]
        public override FontInfo Font
        {
            get
            {
                return base.Font;
            }
        }

        /// <summary>
        /// Recommendation: use styles instead of the BackColor property.
        /// </summary>
        [Category("Appearance"),
        Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the background color."),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 45)]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        /// <summary>
        /// Recommendation: use styles instead of the ForeColor property.
        /// </summary>
        [Category("Appearance"),
        Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the font color."),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 50)]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }

        /// <summary>
        /// Recommendation: use styles instead of the BorderStyle property.
        /// </summary>
        [Category("Appearance"),
        Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders."),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 55)]
        public override BorderStyle BorderStyle
        {
            get { return base.BorderStyle; }
            set { base.BorderStyle = value; }
        }
        /// <summary>
        /// Recommendation: use styles instead of the BorderColor property.
        /// </summary>
        [Category("Appearance"),
        Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders."),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 56)]
        public override Color BorderColor
        {
            get { return base.BorderColor; }
            set { base.BorderColor = value; }
        }

        /// <summary>
        /// Recommendation: use styles instead of the BorderWidth property.
        /// </summary>
        [Category("Appearance"),
        Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders."),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 57)]
        public override Unit BorderWidth
        {
            get { return base.BorderWidth; }
            set { base.BorderWidth = value; }
        }

        /// <summary>
        /// Text to display when the mouse hovers over this control.
        /// 
        /// </summary>
        /// <remarks>When HintManager.EnableToolTipsUsePopupViews is set to true, this will determine if
        /// a PopupView will be used instead of HTML ToolTips.  See ToolTipUsesPopupViewName</remarks>
        [Category("Appearance"),
        Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 300)]
        public override string ToolTip
        {
            get
            {
                return base.ToolTip;
            }
            set
            {
                base.ToolTip = value;
            }
        }

        protected string fToolTipUsesPopupViewName = "{DEFAULT}";
        /// <summary>
        /// When a PopupView will be used instead of a ToolTip, this sets what it will be.
        /// Leave it at {DEFAULT}, "", or enter a name.
        /// </summary>
        /// <remarks>Tooltips do not appear as HTML properties inside the tags or when
        /// HintManager.EnableToolTipsUsePopupViews is "", so this setting has no affect.</remarks>
        [Category("Appearance"),
        Editor(typeof(GarlaNia.DES.HintPopupViewTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        DefaultValue("{DEFAULT}"),
        Description("When using a tooltip and you want the standard tooltip replaced by a PopupView, this determines which globally defined PopupView is used. Specify the name, \"\" to use the standard tooltip, or \"{DEFAULT}\" to select the name defined globally in DefaultToolTipPopupViewName. Tooltips are only converted to PopupViews based on the HintManager.EnableToolTipsUsePopupViews property."),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 305),
        NotifyParentProperty(true)]
        public virtual string ToolTipUsesPopupViewName
        {
            get { return fToolTipUsesPopupViewName; }
            // The value is trimmed, so whitespace around a name cannot turn a blank into a
            // non-blank name. A null assignment throws.
            set { fToolTipUsesPopupViewName = value.Trim(); }
        }

        [Category("Layout"),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)]
        public override Unit Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                base.Width = value;
            }
        }

        [Category("Layout"),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20)]
        public override Unit Height
        {
            get
            {
                return base.Height;
            }
            set
            {
                base.Height = value;
            }
        }


        /// <summary>
        /// When reacting to an OnAJAXUpdate, we are in the process of rendering an HTML block returned to the AJAX
        /// function. This is true then. The control may need this to rebuild dynamic content.
        /// </summary>
        [Category("Behavior"),
        Description("When true, the control will be part of a block of HTML that is being updated by an AJAX callback."),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10),
        DefaultValue(false)]
        public virtual bool InAJAXUpdate
        {
            get { return fInAJAXUpdate; }
            set
            {
                fInAJAXUpdate = value;
            }
        }


        /// <summary>
        /// Determines if the control is rendered.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 15)]
        [Category("Behavior")]
        public override bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }

        [Category("Behavior"), OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20)]
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }


        /// <summary>
        /// Determines if the control can save values across trips to the server.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30)]
        [Category("Behavior")]
        public override bool EnableViewState
        {
            get
            {
                return base.EnableViewState;
            }
            set
            {
                base.EnableViewState = value;
            }
        }


        [Category("Behavior"), OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 60)]
        public override bool UseSubmitBehavior
        {
            get
            {
                return base.UseSubmitBehavior;
            }
            set
            {
                base.UseSubmitBehavior = value;
            }
        }


        /// <summary>
        /// Optional message to display when the control is clicked.
        /// </summary>
        [ Category("Behavior"),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100),
        Description("Overrides the default Confirm message of GarlaNia.DES.Globals.Page.ConfirmMessage when assigned. Use this when individual buttons need different messages."),
        Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        DefaultValue("") ]
        public virtual string ConfirmMessage
        {
            get
            {
                return fConfirmMessage;
            }
            set
            {
                fConfirmMessage = value;
            }
        }
        protected string fConfirmMessage = "";

        [ Category("Behavior"),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 105),
        Description("Alternative to ConfirmMessage used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: ConfirmMessages"),
        Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        DefaultValue("") ]
        public virtual string ConfirmMessageLookupID
        {
            get
            {
                return fConfirmMessageLookupID;
            }
            set
            {
                fConfirmMessageLookupID = value;
            }
        }
        protected string fConfirmMessageLookupID = "";

        /// <summary>
        /// Looks up the Confirm message.  Override this if you need to use another method to
        /// lookup the value.
        /// </summary>
        /// <returns></returns>
        protected virtual string GetLookedUpConfirmMessage()
        {
            // The lookup result is cached for the life of this instance. Changing ConfirmMessage
            // or ConfirmMessageLookupID after the first call has no effect. A null from
            // StringIDLookup does not stick, so the lookup runs again on the next call.
            if (fLookedupConfirmMessage == null)
                fLookedupConfirmMessage = StringLookup.StringIDLookup(ConfirmMessageLookupID, ConfirmMessage, StringLookup.StringLookupGroup.ConfirmMessages);
            return fLookedupConfirmMessage;
        }

        /// <summary>
        /// Backing for GetLookedUpConfirmMessage
        /// </summary>
        protected string fLookedupConfirmMessage;


        protected bool fDisableOnSubmit;
        /// <summary>
        /// This is produced as script. When set to true, the button will be disabled.
        /// This is useful for submit buttons that could be clicked multiple times and
        /// cause problems on the server rather than having the user determine the
        /// state of the button.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 110),
        Category("Behavior"),
        Description("When true, the control will be disabled after the page submits."),
        DefaultValue(false)]
        public virtual bool DisableOnSubmit
        {
            get { return fDisableOnSubmit; }
            set { fDisableOnSubmit = value; }
        }


        protected bool fMayMoveOnClick;
        /// <summary>
        /// If the button uses :hover to change its appearance, the mousedown may move it.
        /// Setting this to true will keep the mouse flat.
        /// </summary>
        [Category("Behavior"),
        Description("If the button requires an extra click to submit the page, its because its position changes as the user clicks on it. Set this to true to avoid that extra click."),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 150),
        DefaultValue(false)]
        public virtual bool MayMoveOnClick
        {
            get { return fMayMoveOnClick; }
            set { fMayMoveOnClick = value; }
        }

        /// <summary>
        /// Control's position in the tab order.
        /// </summary>
        [Category("Accessibility"),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 100)]
        public override short TabIndex
        {
            get
            {
                return base.TabIndex;
            }
            set
            {
                base.TabIndex = value;
            }
        }


        /// <summary>
        /// Approach to associate a key to hit with focusing this control
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 120)]
        [Category("Accessibility")]
        public override string AccessKey
        {
            get
            {
                return base.AccessKey;
            }
            set
            {
                base.AccessKey = value;
            }
        }

        /// <summary>
        /// Supports the Hint and HintHelp display feature
        /// </summary>
        [ Category("Hint"),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10),
        Description("When using the Hint feature, this is the text of the hint. It can contain HTML. " +
        "If blank, the ToolTip will be used. Use HintLookupID to localize the hint."),
        Localizable(true),
        Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        DefaultValue("")]
        public virtual string Hint
        {
            get { return fHint; }
            // Trimming here means a Hint made only of spaces counts as blank. A null assignment
            // throws.
            set { fHint = value.Trim( ); }
        }
        protected string fHint = "";

        /// <summary>
        /// Overrides the value of Hint and any ToolTip with lookup features.  The ID is the Hints String
        /// Lookup Group.
        /// </summary>
        [ Category( "Hint" ), 
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20),
            Description("Alternative to Hint used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: Hint"),
            Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
                DefaultValue("") ]
        public virtual string HintLookupID
        {
            get
            {
                return fHintLookupID;
            }
            set
            {
                fHintLookupID = value;
            }
        }
        protected string fHintLookupID = "";

        /// <summary>
        /// Supports the HintButton feature when enabled in the HintPopupView.  
        /// </summary>
        /// <remarks>This will either be additional hint text, a replacement title text
        /// or a replacement for a token in a URL or Script defined in the HintPopupViewName.</remarks>
        [ Category("Hint"),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 25),
        Localizable(true),
        Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        Description( "Provides data for use by the Help Button or other feature on the Popup Hint box. Its use depends on HintPopupView.HintButtonAction. For Append and Replace, it is actual text to show in the box. For Title, it replaces the title. For HyperLink or Script, it replaces the token {0} in the HintPopupView's HyperlinkUrlForHelpButton or ScriptForHelpButton properties.")
        ,DefaultValue("")]
        public virtual string HintHelp
        {
            get { return fHintHelp; }
            set 
            {
                // The same trimming applies here. Null is not accepted.
                fHintHelp = value.Trim();
              }
        }
        protected string fHintHelp = "";

        /// <summary>
        /// Overrides the value of HintHelp with lookup features.  The ID is the Hints String
        /// Lookup Group.
        /// </summary>
        [Category("Hint"),DefaultValue(""),
        Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 27),
        Description("Alternative to HintHelp used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: Hint")]
        public virtual string HintHelpLookupID
        {
            get
            {
                return fHintHelpLookupID;
            }
            set
            {
                fHintHelpLookupID = value;
            }
        }
        protected string fHintHelpLookupID = "";

        /// <summary>
        /// Determines which Shared HintFormatter to use.
        /// </summary>
        /// <remarks>This can be blank to indicate the control will use its LocalHintFormatter
        /// property.</remarks>
        [ Category( "Hint" ),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30),
            Description("The Globals.Page.HintManager.SharedHintFormatters defines various ways to display a hint. Select the desired HintFormatter by using its name here or leave it at {DEFAULT} to use the value from HintManager.DefaultSharedHintFormatterName. If you want to create a HintFormatter specific to this control, set this to \"\" and edit the properties of LocalHintFormatter."),
        DefaultValue("{DEFAULT}")]
        public virtual string SharedHintFormatterName
        {
            get { return fSharedHintFormatterName; }
            // The value is trimmed, so " " counts as "", which selects LocalHintFormatter instead
            // of a shared one.
            set { fSharedHintFormatterName = value.Trim( ); }
        }
        protected string fSharedHintFormatterName = "{DEFAULT}";



        protected HintFormatterInControls fLocalHintFormatter;
        /// <summary>
        /// This contains the hint formatting for the control.  It is only used when SharedHintFormatterName
        /// is blank.
        /// </summary>
        [PersistenceMode(PersistenceMode.Attribute),
        TypeConverter(typeof(GarlaNia.DES.HintFormatterConverter)),
        Category("Hint"),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100),
        Description("When none of the HintFormatters defined in HintManager.SharedHintFormatters is appropriate, use this HintFormatter. You must set SharedHintFormatterName to \"\" for this to be used."),
        NotifyParentProperty(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public HintFormatterInControls LocalHintFormatter
        {
            get
            {
                // The formatter is created on first access so that the designer and the markup
                // parser always find an object to fill. It is bound to this control through its
                // constructor.
                if (fLocalHintFormatter == null)
                    fLocalHintFormatter = new HintFormatterInControls(this);
                return fLocalHintFormatter;
            }
        }

        /// <summary>
        /// Looks up the Hint.  Override this if you need to use another method to
        /// lookup the value.
        /// </summary>
        /// <returns></returns>
        protected virtual string GetLookedUpHint()
        {
            // This uses the same caching rule as the confirm message. The first result is kept, so
            // later changes to Hint or HintLookupID are ignored.
            if (fLookedupHint == null)
                fLookedupHint = StringLookup.StringIDLookup(HintLookupID, Hint, StringLookup.StringLookupGroup.Hints);
            return fLookedupHint;
        }
        public string GetHint()
        {
            return GetLookedUpHint();
        }
        protected string fLookedupHint;

        /// <summary>
        /// Looks up the HintHelp.  Override this if you need to use another method to
        /// lookup the value.
        /// </summary>
        /// <returns></returns>
        protected virtual string GetLookedUpHintHelp()
        {
            // This follows the same caching rule. HintHelp is looked up in the Hints group, the
            // same group used for Hint.
            if (fLookedupHintHelp == null)
                fLookedupHintHelp = StringLookup.StringIDLookup(HintHelpLookupID, HintHelp, StringLookup.StringLookupGroup.Hints);
            return fLookedupHintHelp;
        }
        public string GetHintHelp()
        {
            return GetLookedUpHintHelp();
        }
        protected string fLookedupHintHelp;

        public string GetToolTip()
        {
            return ToolTip;
        }

        /// <summary>
        /// Implemented per the Hints and HintHelp feature.
        /// Returns the control that displays the hint.
        /// </summary>
        /// <returns></returns>
        public Control GetControlShowingHint()
        {
            // The button shows its own hint, so it returns itself.
            return this;
        }

        #region ChangeManager effect

        /// <summary>
        /// When the ChangeMonitor is enabled, it bundles various form fields and submit controls together in groups.
        /// This submit control will be associated with the groups defined in this setting.
        /// </summary>
        [ Category("Change Monitor"),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100),
        DefaultValue(""),
        Description("Used by the ChangeMonitor system when its enabled to determine which group or groups this submit control is associated with.")]
        public virtual string ChangeMonitorGroups
        {
            get
            {
                return fChangeMonitorGroups;
            }
            set
            {
                // Groups are trimmed before use. A null assignment throws.
                fChangeMonitorGroups = value.Trim();
            }
        }
        protected string fChangeMonitorGroups = "";

        /// <summary>
        /// By default, ChangeMonitor enabling applies according to CausesValidation.
        /// </summary>
        protected ChangeMonitorEnablesSubmitControl fChangeMonitorEnables = ChangeMonitorEnablesSubmitControl.CausesValidationIsTrue;
        /// <summary>
        /// Determines if the ChangeMonitor will automatically enable and disable the submit control
        /// as the ChangeMonitorGroup is set or cleared.
        /// </summary>
        [Category("Change Monitor"),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 110),
        DefaultValue(ChangeMonitorEnablesSubmitControl.CausesValidationIsTrue),
        Description("Determines if the ChangeMonitor handles enabling and disabling this submit control as the changemonitor group is either set or cleared.")]
        public virtual ChangeMonitorEnablesSubmitControl ChangeMonitorEnables
        {
            get { return fChangeMonitorEnables; }
            set { fChangeMonitorEnables = value; }
        }

        protected ChangeMonitorUsesConfirm fChangeMonitorUsesConfirm = ChangeMonitorUsesConfirm.No;
        [Category("Change Monitor"),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 150),
        DefaultValue(ChangeMonitorUsesConfirm.No),
        Description("Determines if the Confirm message is shown only when the ChangeMonitor indicates it should. By default, the Confirm message shows on each click. With this, it can show only if there was changes or no changes.")]
        public virtual ChangeMonitorUsesConfirm ChangeMonitorUsesConfirm
        {
            get { return fChangeMonitorUsesConfirm; }
            set { fChangeMonitorUsesConfirm = value; }
        }


        #endregion


        protected override void OnLoad(EventArgs pE)
        {
            base.OnLoad(pE);
            // Each "+" in Group is replaced by the naming container's UniqueID. Buttons in
            // repeated containers then validate only their own row's group. For example, with
            // container UniqueID "grid$row1", the group "+Save" becomes "grid$row1Save". The
            // replacement runs on every OnLoad. The value assigned here contains no "+" unless the
            // UniqueID itself contains one, so later loads do not change it again.
            Group = Group.Replace("+", NamingContainer.UniqueID);
        }

        protected override void OnPreRender(EventArgs pE)
        {
            // At design time there is no HttpContext, and Globals.Page and the page managers are
            // not used. Only the base pre-render runs.
            if (HttpContext.Current == null)
            {
                base.OnPreRender(pE);
                return;
            }

            DESPage lPage = Globals.Page;
            // CssClass is rewritten in place, so the browser-prepared class is what gets rendered
            // and what is kept from here on.
            CssClass = StyleSheetManager.PrepCssClassForBrowser(CssClass, this, lPage);


            // As in Validate, a non-empty Group wins over ValidationGroup. This keeps the
            // client-side submit script on the same validators as the server side.
            string lGroup = Group.Length > 0 ? Group : ValidationGroup;
            // The confirm message is resolved here, so the lookup by ConfirmMessageLookupID
            // happens once and is then cached in fLookedupConfirmMessage.
            SubmitBehavior lSubmit = new SubmitBehavior(this, CausesValidation, lGroup,
                GetLookedUpConfirmMessage(), DisableOnSubmit,
                MayMoveOnClick, lPage.AJAXManager.ControlInAJAXUpdate(this),
                ChangeMonitorGroups, ChangeMonitorEnables);
            lSubmit.ChangeMonitorUsesConfirm = ChangeMonitorUsesConfirm;

            // The disabled-state class needs client script to swap it in. Interactive page support
            // is requested only when a class is actually set.
            if (WhenDisabledCssClass.Length > 0)
            {
                lSubmit.WhenDisabledCssClass = lPage.StyleSheetManager.PrepCssClassForBrowser(WhenDisabledCssClass, this);
                lPage.RequiresInteractivePages();
            }

            // Registration has to happen before base.OnPreRender, so the submit manager knows
            // about this control while page scripts are being prepared.
            lPage.SubmitPageManager.RegisterSubmitControl(lSubmit);

            // The hint is attached after base.OnPreRender, once child controls have finished their
            // own OnPreRender.
            base.OnPreRender(pE);

            // this needs to be when the child controls complete there rendering OnPreRender
            lPage.HintManager.AddHintToControl(this);
        }

        /// <summary>
        /// (Internal) Developers may subclass it, but must not change the value of this property.
        /// The value is set by a function in the Button that overrides OnClick that calls
        /// the shared method Validate.
        /// </summary>
        /// <remarks>This always returns the most recent value.</remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        public ButtonValidateState ButtonValidateState
        {
            get { return fButtonValidateState; }
        }
        protected ButtonValidateState fButtonValidateState;


        /// <summary>
        /// Always, always, always call base.OnClick!!!!!
        /// </summary>
        /// <param name="pE"></param>
        protected override void OnClick(EventArgs pE)
        {
            // Validate is shared with OnCommand and receives the same state field, so a click that
            // raises both Click and Command validates the page only once. The first call moves the
            // state out of No, and the second call only re-applies the skip rule. Overrides must
            // keep calling base.OnClick or the Click event never reaches handlers.
            if (Validate(this, ref fButtonValidateState))
                base.OnClick(pE);
        }

        /// <summary>
        /// Always, always, always call base.OnCommand!!!!!
        /// </summary>
        /// <param name="e"></param>
        protected override void OnCommand(CommandEventArgs e)
        {
            // The counterpart of OnClick. When OnClick has already validated, fButtonValidateState
            // is no longer No, so the page is not validated again. Only the skip rule runs on this
            // pass.
            if (Validate(this, ref fButtonValidateState))
                base.OnCommand(e);
        }


        /// <summary>
        /// (Internal) Validate as if its a button and apply SkipPostBackEventsWhenInvalid. This can be called by
        /// another control, which needs to call it at the right time.  CellColumnRadioButton for example.
        /// </summary>
        /// <returns>true if the Click and Command events should run, false if the should not run.</returns>
        public static bool Validate(IDESSubmitControl pControl, ref ButtonValidateState pButtonValidateState)
        {
            // The state acts as a once-per-request latch. No means nothing has validated yet.
            // Valid and ValidationOff fall through to true. Invalid re-checks the skip setting
            // without validating again. A caller that passes a fresh No state each time causes
            // validation to run on every call.
            switch (pButtonValidateState)
            {
                case ButtonValidateState.No:
                    if (pControl.CausesValidation)
                    {
                        DESPage lPage = Globals.Page;
                        string lGroup = pControl.Group;
                        // Group takes precedence. The standard ValidationGroup is used only when
                        // Group is null or empty and the control is an IButtonControl. Otherwise
                        // the group stays empty and ValidateGroup runs with it as given.
                        if (string.IsNullOrEmpty(lGroup) && pControl is IButtonControl)
                            lGroup = ((IButtonControl)pControl).ValidationGroup;
                        lPage.ValidateGroup(lGroup);

                        // IsValid reflects every validator run on the page so far in this request,
                        // not only the ones in lGroup. An earlier failure elsewhere can therefore
                        // make this button's state Invalid.
                        if (lPage.IsValid)
                            pButtonValidateState = ButtonValidateState.Valid;
                        else
                        {
                            pButtonValidateState = ButtonValidateState.Invalid;

                            // we only need to check SkipPostBackEventsWhenInvalid when IsValid is false.
                            if (pControl.SkipPostBackEventsWhenInvalid == TrueFalseDefault.True ||
                                    (pControl.SkipPostBackEventsWhenInvalid == TrueFalseDefault.Default &&
                                    Globals.ButtonsSkipPostBackEventsWhenInvalid))
                                return false;  // skip Click and Command events
                        }
                    }
                    else
                        pButtonValidateState = ButtonValidateState.ValidationOff;

                    break;
                case ButtonValidateState.Invalid:
                    // This repeats the skip test from the No branch. It lets the second event of
                    // the same postback be suppressed consistently with the first.
                    if (pControl.SkipPostBackEventsWhenInvalid == TrueFalseDefault.True ||
                                    (pControl.SkipPostBackEventsWhenInvalid == TrueFalseDefault.Default &&
                                    Globals.ButtonsSkipPostBackEventsWhenInvalid))
                        return false; // skip Click and Command events
                    break;
            }

            return true;
        }

        protected override void Render(HtmlTextWriter pWriter)
        {
            // Scripts queued for this control are written after its markup, so they can refer to
            // the rendered element. The step is skipped at design time.
            base.Render(pWriter);

            if (HttpContext.Current != null)
            {
                GarlaNia.DES.AJAXManager.Current.OutputScriptsFromRender(this, pWriter);
            }
        }



        #region IDESSubmitControl Members

        // this is made an instance method so it can be overriden by a derived class.
        public virtual void SetChildrenInAJAXUpdate()
        {
            // nothing to do
        }

        /// <summary>
        /// A plain button has no connected child controls to add.
        /// </summary>
        public virtual void GetConnectedControls(UniqueControls pControls)
        {
            // nothing to do.  Controls that have child interaction logic will override this.
        }
        #endregion

        #region IControlSupportsAJAXPanels Members

        protected bool fInAJAXUpdate;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public InAJAXUpdateModified InAJAXUpdateModified
        {
            get { return fInAJAXUpdateModified; }
            set { fInAJAXUpdateModified = value; }
        }
        private InAJAXUpdateModified fInAJAXUpdateModified;

        #endregion




        #region IExpandedPropertiesEditor Members

        public virtual GarlaNia.DES.ExpandedPropertiesEditorForm.ControlDescription GetExpandedPropertiesDescription()
        {
            return new ExpandedPropertiesEditorForm.ControlDescription(GetType().Name, "Button_Icon");
        }

        #endregion

        #region IRenderOnDemand Members

        /// <summary>
        /// Performs the same code as rendering, but doesn't expect to be contained
        /// in the page.
        /// </summary>
        /// <param name="pWriter"></param>
        public void RenderOnDemand(System.Web.UI.HtmlTextWriter pWriter)
        {
            // OnPreRender is called directly because a control rendered outside the page lifecycle
            // never gets it otherwise. The submit registration and hint set up there must exist
            // before RenderControl.
            EnsureChildControls();
            OnPreRender(EventArgs.Empty);
            RenderControl(pWriter);
        }

        #endregion
    }
}
