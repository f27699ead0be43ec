using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI.WebControls;
using GarlaNia.DES;
using System.Web.UI;

namespace GarlaNia.DES
{
    [System.Drawing.ToolboxBitmap(typeof(System.Web.UI.WebControls.ImageButton)), CategoryOrder("Control ID|Appearance|Layout|Validation|Postback|Behavior|Hint|Change Monitor|Accessibility"),
    Designer(typeof(SubmitControlDesigner))]
    public class ImageButton : System.Web.UI.WebControls.ImageButton, IDESSubmitControl, IControlSupportsAJAXPanels, IExpandedPropertiesEditor,
            IChangeMonitorSubmitControl, IRenderOnDemand, ISupportsHints
    {
        #region Fields

        /// <summary>
        /// Default defers to the global DefaultSkipPostBackEventsWhenInvalid setting.
        /// </summary>
        protected TrueFalseDefault fSkipPostBackEventsWhenInvalid;
        protected bool fMultipleImages;
        protected bool fInAJAXUpdate;
        /// <summary>
        /// A null value means not yet looked up. These three cache fields are filled lazily and
        /// never cleared.
        /// </summary>
        protected string fLookedupConfirmMessage;
        protected bool fDisableOnSubmit;
        protected bool fMayMoveOnClick;
        protected string fLookedupHint;
        protected string fLookedupHintHelp;
        protected HintFormatterInControls fLocalHintFormatter;
        protected ChangeMonitorUsesConfirm fChangeMonitorUsesConfirm;
        protected ButtonValidateState fButtonValidateState;

        protected string fGroup = "";
        protected string fWhenDisabledImageUrl = "";
        protected string fWhenDisabledCssClass = "";
        /// <summary>
        /// "{DEFAULT}" defers to the global popup view name, and "" keeps the standard tooltip.
        /// </summary>
        protected string fToolTipUsesPopupViewName = "{DEFAULT}";
        protected string fConfirmMessage = "";
        protected string fConfirmMessageLookupID = "";
        protected string fHint = "";
        protected string fHintLookupID = "";
        protected string fHintHelp = "";
        protected string fHintHelpLookupID = "";
        /// <summary>
        /// "{DEFAULT}" uses the HintManager default, and "" switches to LocalHintFormatter.
        /// </summary>
        protected string fSharedHintFormatterName = "{DEFAULT}";
        protected string fChangeMonitorGroups = "";
        /// <summary>
        /// By default the ChangeMonitor enables and disables the button only when CausesValidation
        /// is true.
        /// </summary>
        protected ChangeMonitorEnablesSubmitControl fChangeMonitorEnables = ChangeMonitorEnablesSubmitControl.CausesValidationIsTrue;

        private InAJAXUpdateModified fInAJAXUpdateModified;

        #endregion Fields

        #region Constructor

        public ImageButton()
        {
        }

        #endregion Constructor

        #region Properties

        #region ID and Validation

        /// <summary>
        /// Properties in the \"Control ID\" and \"Validation\" category.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 0),
        Category("Control ID")]
        public override string ID
        {
            get { return base.ID; }
            set { base.ID = value; }
        }

        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10), DefaultValue(""),
        Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        Category("Validation"), Description("Runs validators whose Group property matches this one. Use \'*\' to run all validators on the page.")]
        public virtual string Group
        {
            get { return fGroup; }
            set { fGroup = value; }
        }

        /// <summary>
        /// Gets or sets the URL of the page to post to from the current page when the
        /// Button control is clicked. Avoid using it when this button should validate
        /// because it will skip server side validation.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
        [Category("Postback"), Description("Gets or sets the URL of the page to post to from the current page when the Button control is clicked. Avoid using it when this button should validate because it will skip server side validation.")]
        [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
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

        /// <summary>
        /// Determines if the button fires its server-side Click and Command events when IsValid
        /// is false. When CausesValidation = false, it always
        /// fires these events. When set to Default, it gets the value from the
        /// global setting DefaultSkipPostBackEventsWhenInvalid.
        /// </summary>
        [DefaultValue(TrueFalseDefault.Default),
        Category("Validation"), Description("Determines if the button fires its server-side Click and Command events when IsValid is false. When CausesValidation = false, it always fires these events. When set to Default, it gets the value from the global setting DefaultSkipPostBackEventsWhenInvalid."),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
        public virtual TrueFalseDefault SkipPostBackEventsWhenInvalid
        {
            get { return fSkipPostBackEventsWhenInvalid; }
            set { fSkipPostBackEventsWhenInvalid = value; }
        }
        #endregion ID and Validation

        #region Appearance
        /// <summary>
        /// Properties in the \"Appearance\" category.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 10),
        Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        Category("Appearance")]
        public override string ImageUrl
        {
            get
            {
                return base.ImageUrl;
            }
            set
            {
                base.ImageUrl = value;
            }
        }

        /// <summary>
        /// The URL to the image file used when the button is disabled.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 15), DefaultValue(""),
        Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        Category("Appearance"), Description("The URL to the image file used when the button is disabled.")]
        public virtual string WhenDisabledImageUrl
        {
            get { return fWhenDisabledImageUrl; }
            // Trimmed on set, so a whitespace-only value becomes empty and counts as unassigned in
            // OnPreRender. Assigning null throws here.
            set { fWhenDisabledImageUrl = value.Trim(); }
        }

        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20),
        Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        Category("Appearance")]
        public override string AlternateText
        {
            get { return base.AlternateText; }
            set { base.AlternateText = value; }
        }

        /// <summary>
        /// When true, you have images for pressed and mouseover effects.
        /// The ImageUrl points to the normal graphic. Pressed and MouseOver are files in
        /// the same folder with the \"Pressed\" and \"MouseOver\" inserted
        /// in name, just before the file extension.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 30), DefaultValue(false),
        Category("Appearance"), Description("When true, you have images for pressed and mouseover effects. The ImageUrl points to the normal graphic. Pressed and MouseOver are files in the same folder with the \"Pressed\" and \"MouseOver\" inserted in name, just before the file extension.")]
        public virtual bool MultipleImages
        {
            get { return fMultipleImages; }
            set { fMultipleImages = value; }
        }
        
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100),
        Category("Appearance"), Description("The Cascading Style Sheet for the appearance.")]
        public override string CssClass
        {
            get { return base.CssClass; }
            set { base.CssClass = value; }
        }

        /// <summary>
        /// An alternative style sheet when the control is disabled. If assigned, the default
        /// behavior of using opacity to make it look
        /// disabled is turned off. If you want opacity, include it in your style sheet.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 105),
        Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        Category("Appearance"), DefaultValue(""), Description("An alternative style sheet when the control is disabled. If assigned, the default behavior of using opacity to make it look disabled is turned off. If you want opacity, include it in your style sheet.")]
        public virtual string WhenDisabledCssClass
        {
            get { return fWhenDisabledCssClass; }
            // Trimmed on set, so whitespace alone counts as no disabled class. Assigning null
            // throws.
            set { fWhenDisabledCssClass = value.Trim(); }
        }
        
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 110),
        Category("Appearance")]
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

        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 120),
        Category("Appearance")]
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
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 130),
        Category("Appearance")]
        public override ImageAlign ImageAlign
        {
            get
            {
                return base.ImageAlign;
            }
            set
            {
                base.ImageAlign = value;
            }
        }

        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 140),
        Category("Appearance"), Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the font.")]
        public override FontInfo Font
        {
            get
            {
                return base.Font;
            }
        }
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 145),
        Category("Appearance"), Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the background color.")]
        public override System.Drawing.Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 150),
        Category("Appearance"), Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the font color.")]
        public override System.Drawing.Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 155),
        Category("Appearance"), Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders.")]
        public override BorderStyle BorderStyle
        {
            get { return base.BorderStyle; }
            set { base.BorderStyle = value; }
        }
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 156),
        Category("Appearance"), Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders.")]
        public override System.Drawing.Color BorderColor
        {
            get { return base.BorderColor; }
            set { base.BorderColor = value; }
        }
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 157),
        Category("Appearance"), Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders.")]
        public override Unit BorderWidth
        {
            get { return base.BorderWidth; }
            set { base.BorderWidth = value; }
        }

        #region ToolTip
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 300),
        Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        Category("Appearance")]
        public override string ToolTip
        {
            get { return base.ToolTip; }
            set { base.ToolTip = value; }
        }
        
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 305),
            DefaultValue("{DEFAULT}"), NotifyParentProperty(true),
            Editor(typeof(HintPopupViewTypeEditor), typeof(UITypeEditor)), Category("Appearance"), Description("When using a tooltip and you want the standard tooltip replaced by a PopupView, this determines which globally defined PopupView is used. Specify the name, \"\" to use the standard tooltip, or \"{DEFAULT}\" to select the name defined globally in DefaultToolTipPopupViewName. Tooltips are only converted to PopupViews based on the HintManager.EnableToolTipsUsePopupViews property.")]
        public virtual string ToolTipUsesPopupViewName
        {
            get
            {
                return fToolTipUsesPopupViewName;
            }
            set
            {
                // Trimmed, so " {DEFAULT} " still matches the default name. Assigning null throws.
                fToolTipUsesPopupViewName = value.Trim();
            }
        }
        #endregion ToolTip
        #endregion Appearance

        #region Layout
        /// <summary>
        /// Properties in the \"Layout\" category.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10),
        Category("Layout")]
        public override System.Web.UI.WebControls.Unit Width
        {
            get { return base.Width; }
            set { base.Width = value; }
        }
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20),
        Category("Layout")]
        public override System.Web.UI.WebControls.Unit Height
        {
            get { return base.Height; }
            set { base.Height = value; }
        }

        #endregion Layout

        #region Behavior
        /// <summary>
        /// Properties in the \"Behavior\" category.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10), DefaultValue(false),
        Category("Behavior"), Description("When true, the control will be part of a block of HTML that is being updated by an AJAX callback.")]
        public virtual bool InAJAXUpdate
        {
            get { return fInAJAXUpdate; }
            set { fInAJAXUpdate = value; }
        }
        /// <summary>
        /// Properties in the \"Behavior\" category.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 15),
        Category("Behavior")]
        public override bool Visible
        {
            get { return base.Visible; }
            set { base.Visible = value; }
        }
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20),
        Category("Behavior")]
        public override bool Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30),
        Category("Behavior")]
        public override bool EnableViewState
        {
            get { return base.EnableViewState; }
            set { base.EnableViewState = value; }
        }
        /// <summary>
        /// Overrides the default Confirm message of Globals.Page.ConfirmMessage when
        /// assigned. Use this when individual buttons need different messages.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100),
        Category("Behavior"), DefaultValue(""),
        Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        Description("Overrides the default Confirm message of GarlaNia.DES.Globals.Page.ConfirmMessage when assigned. Use this when individual buttons need different messages.")]
        public virtual string ConfirmMessage
        {
            get { return fConfirmMessage; }
            set { fConfirmMessage = value; }
        }

        /// <summary>
        /// Alternative to ConfirmMessage used to lookup from resources, database or
        /// files using the key defined here. String must be stored in the
        /// String Lookup System Group: ConfirmMessages
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 105),
        Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        Category("Behavior"), DefaultValue(""),
        Description("Alternative to ConfirmMessage used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: ConfirmMessages")]
        public virtual string ConfirmMessageLookupID
        {
            get { return fConfirmMessageLookupID; }
            set { fConfirmMessageLookupID = value; }
        }
        /// <summary>
        /// Returns the Confirm message, by using both ConfirmMessage and ConfirmMessageLookupID.
        /// </summary>
        protected virtual string GetLookedUpConfirmMessage()
        {
            if (fLookedupConfirmMessage == null)
                fLookedupConfirmMessage = StringLookup.StringIDLookup(
                    ConfirmMessageLookupID,
                    ConfirmMessage,
                    StringLookup.StringLookupGroup.ConfirmMessages);
            return fLookedupConfirmMessage;
        }

        /// <summary>
        /// When true, the control will be disabled after the page submits.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 110), DefaultValue(false),
        Category("Behavior"), Description("When true, the control will be disabled after the page submits.")]
        public virtual bool DisableOnSubmit
        {
            get { return fDisableOnSubmit; }
            set { fDisableOnSubmit = value; }
        }

        /// <summary>
        /// If the button requires an extra click to submit the page, its because its position
        /// changes as the user clicks on it. Set this to true to avoid that extra click.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 150), DefaultValue(false),
        Category("Behavior"), Description("If the button requires an extra click to submit the page, its because its position changes as the user clicks on it. Set this to true to avoid that extra click.")]
        public virtual bool MayMoveOnClick
        {
            get { return fMayMoveOnClick; }
            set { fMayMoveOnClick = value; }
        }
        #endregion Behavior

        #region Accessibility

        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10),
        Category("Accessibility")]
        public override string DescriptionUrl
        {
            get
            {
                return base.DescriptionUrl;
            }
            set
            {
                base.DescriptionUrl = value;
            }
        }
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 100),
        Category("Accessibility")]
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

        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 120),
        Category("Accessibility")]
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
        #endregion Accessibility

        #region Hint
        /// <summary>
        /// Properties in the \"Hint\" category
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10),
        Category("Hint"), DefaultValue(""),
        Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        Description("When using the Hint feature, this is the text of the hint. It can contain HTML. If blank, the ToolTip will be used. Use HintLookupID to localize the hint."),
        Localizable(true)]
        public virtual string Hint
        {
            get { return fHint; }
            // Trimmed on set, and null is rejected by the Trim call.
            set { fHint = value.Trim(); }
        }

        /// <summary>
        /// Alternative to Hint used to lookup from resources, database or
        /// files using the key defined here. String must be stored in the
        /// String Lookup System Group: Hint
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20),
        Category("Hint"), DefaultValue(""),
        Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        Description("Alternative to Hint used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: Hint")]
        public virtual string HintLookupID
        {
            get { return fHintLookupID; }
            set { fHintLookupID = value; }
        }

        /// <summary>
        /// Provides data for use by the Help Button or other
        /// feature on the Popup Hint box. Its use depends on HintPopupView.HintButtonAction.
        /// For Append and Replace, it is actual text to show in the box. 
        /// For Title, it replaces the title. For HyperLink or Script, it replaces the token {0} in the HintPopupView's 
        /// HyperlinkUrlForHelpButton or ScriptForHelpButton properties.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 25),
        Category("Hint"), DefaultValue(""),
        Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        Description("Provides data for use by the Help Button or other feature on the Popup Hint box. Its use depends on HintPopupView.HintButtonAction. For Append and Replace, it is actual text to show in the box. For Title, it replaces the title. For HyperLink or Script, it replaces the token {0} in the HintPopupView's HyperlinkUrlForHelpButton or ScriptForHelpButton properties."),
        Localizable(true)]
        public virtual string HintHelp
        {
            get { return fHintHelp; }
            set { fHintHelp = value.Trim(); }
        }

        /// <summary>
        /// Alternative to HintHelp used to lookup from resources, database or
        /// files using the key defined here. String must be stored in the
        /// String Lookup System Group: Hint
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 27),
        Category("Hint"), DefaultValue(""),
        Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        Description("Alternative to HintHelp used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: Hint")]
        public virtual string HintHelpLookupID
        {
            get { return fHintHelpLookupID; }
            set { fHintHelpLookupID = value; }
        }

        /// <summary>
        /// The Globals.Page.HintManager.SharedHintFormatters defines
        /// various ways to display a hint. Select the desired HintFormatter
        /// by using its name here or leave it at {DEFAULT} to use the value from
        /// HintManager.DefaultSharedHintFormatterName.
        /// If you want to create a HintFormatter specific to this control, set this
        /// to "" and edit the properties of LocalHintFormatter.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30),
        Category("Hint"), DefaultValue("{DEFAULT}"),
        Description("The Globals.Page.HintManager.SharedHintFormatters defines various ways to display a hint. Select the desired HintFormatter by using its name here or leave it at {DEFAULT} to use the value from HintManager.DefaultSharedHintFormatterName. If you want to create a HintFormatter specific to this control, set this to \"\" and edit the properties of LocalHintFormatter.")]
        public virtual string SharedHintFormatterName
        {
            get { return fSharedHintFormatterName; }
            // Trimmed, so an all-space name becomes "", which selects LocalHintFormatter.
            set { fSharedHintFormatterName = value.Trim(); }
        }

        /// <summary>
        /// When none of the HintFormatters defined in HintManager.SharedHintFormatters is 
        /// appropriate, use this HintFormatter. You must set SharedHintFormatterName to ""
        /// for this to be used.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100),
            NotifyParentProperty(true)]
        [Category("Hint"),
        Description("When none of the HintFormatters defined in HintManager.SharedHintFormatters is appropriate, use this HintFormatter. You must set SharedHintFormatterName to \"\" for this to be used."),
        TypeConverter(typeof(HintFormatterConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.Attribute)]
        public HintFormatterInControls LocalHintFormatter
        {
            get
            {
                // The formatter is created on first read and bound to this control, so the getter
                // never returns null.
                if (fLocalHintFormatter == null)
                    fLocalHintFormatter = new HintFormatterInControls(this);
                return fLocalHintFormatter;
            }
        }
        /// <summary>
        /// Cached on first call, like the confirm message. Changing Hint or HintLookupID afterwards
        /// has no effect on this instance.
        /// </summary>
        protected virtual string GetLookedUpHint()
        {
            if (fLookedupHint == null)
                fLookedupHint = StringLookup.StringIDLookup(
                        HintLookupID,
                        Hint,
                        StringLookup.StringLookupGroup.Hints);
            return fLookedupHint;
        }
        public string GetHint()
        {
            return GetLookedUpHint();
        }

        /// <summary>
        /// Cached on first call. HintHelp is looked up in the Hints group, the same group used for
        /// Hint.
        /// </summary>
        protected virtual string GetLookedUpHintHelp()
        {
            if (fLookedupHintHelp == null)
                fLookedupHintHelp = StringLookup.StringIDLookup(
                        this.HintHelpLookupID,
                        HintHelp,
                        StringLookup.StringLookupGroup.Hints);
            return fLookedupHintHelp;
        }
        public string GetHintHelp()
        {
            return GetLookedUpHintHelp();
        }
        public string GetToolTip()
        {
            return ToolTip;
        }

        public System.Web.UI.Control GetControlShowingHint()
        {
            return this;
        }
        #endregion Hint

        #region Change Monitor
        /// <summary>
        /// Properties in the \"Change Monitor\" category.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100),
        Category("Change Monitor"), Description("Used by the ChangeMonitor system when its enabled to determine which group or groups this submit control is associated with."),
        DefaultValue("")]
        public virtual string ChangeMonitorGroups
        {
            get
            {
                return fChangeMonitorGroups;
            }
            set
            {
                // Trimmed on set. Assigning null throws.
                fChangeMonitorGroups = value.Trim();
            }
        }

        /// <summary>
        /// Determines if the ChangeMonitor handles enabling and disabling this submit control
        /// as the changemonitor group is either set or cleared.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 110),
        Category("Change Monitor"), Description("Determines if the ChangeMonitor handles enabling and disabling this submit control as the changemonitor group is either set or cleared."),
        DefaultValue(ChangeMonitorEnablesSubmitControl.CausesValidationIsTrue)]
        public virtual ChangeMonitorEnablesSubmitControl ChangeMonitorEnables
        {
            get
            {
                return fChangeMonitorEnables;
            }
            set
            {
                fChangeMonitorEnables = value;
            }
        }

        /// <summary>
        /// Determines if the Confirm message is shown only when the ChangeMonitor indicates it
        /// should. By default, the Confirm message shows on each click. With this, it can show
        /// only if there was changes or no changes.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 150),
            Category("Change Monitor"), Description("Determines if the Confirm message is shown only when the ChangeMonitor indicates it should. By default, the Confirm message shows on each click. With this, it can show only if there was changes or no changes."),
            DefaultValue(ChangeMonitorUsesConfirm.No)]
        public virtual ChangeMonitorUsesConfirm ChangeMonitorUsesConfirm
        {
            get
            {
                return fChangeMonitorUsesConfirm;
            }
            set
            {
                fChangeMonitorUsesConfirm = value;
            }
        }

        #endregion Change Monitor

        #endregion Properties

        #region Overriden Methods

        #region OnLoad

        /// <summary>
        /// Extends OnLoad to replace each "+" in Group with the UniqueID of the naming container.
        /// </summary>
        /// <param name="pE"></param>
        protected override void OnLoad(EventArgs pE)
        {
            base.OnLoad(pE);

            // Every "+" becomes the naming container's UniqueID, which scopes a group to one
            // container. For example, "+Edit" inside a container with UniqueID "ctl00$Grid"
            // becomes "ctl00$GridEdit". The replacement happens after base.OnLoad, and the result
            // is written back into Group. A control with no NamingContainer would throw here.
            Group = Group.Replace("+", NamingContainer.UniqueID);
        }
        #endregion OnLoad

        #region OnPreRender

        /// <summary>
        /// Extends OnPreRender to register the button effects, the submit behavior
        /// and the hint with the page.
        /// </summary>
        protected override void OnPreRender(EventArgs pE)
        {
            // Without an HTTP context, such as on a design surface, no page services exist. Only
            // the base runs here, so nothing is registered and CssClass is left unchanged.
            if (System.Web.HttpContext.Current == null)
            {
                base.OnPreRender(pE);
                return;
            }
            DESPage oPage = Globals.Page;
            // Overwrites CssClass with the browser-prepared value. Because OnPreRender can run
            // again through RenderOnDemand, the preparation is applied to an already prepared
            // value.
            this.CssClass = StyleSheetManager.PrepCssClassForBrowser(this.CssClass, this, oPage);

            // We need to load all the button effect images, 
            // because the client doesn't know the actual names. There is only 1 mouseover and pressed state allowed, shared
            // by all buttons.
            // If we just squirt in many files, the user must download it for ALL buttons
            // If we track them at the server, we only squirt it in for those buttons using them.
            int ibar = ImageUrl.IndexOf("|");
            bool flagbar = (ibar > -1);
            if (MultipleImages || flagbar)
            {
                oPage.RequiresInteractivePages();
                oPage.RegisterButtonEffect(this, ImageUrl, "", false);
            }

            // The site root conversion runs after the effect is registered, so
            // RegisterButtonEffect receives the URL as the developer wrote it. Moving this line
            // above the registration would change what the effect system is handed.
            ImageUrl = Globals.ConvertUrlWithSiteRoot(ImageUrl);

            // A non-empty Group takes priority over the inherited ValidationGroup. By this point
            // OnLoad has already expanded any "+" in Group.
            string sGroup = (Group.Length > 0) ? Group : ValidationGroup;
            SubmitBehavior oBehavior = new SubmitBehavior(
                this,
                CausesValidation,
                sGroup,
                GetLookedUpConfirmMessage(),
                DisableOnSubmit,
                MayMoveOnClick,
                oPage.AJAXManager.ControlInAJAXUpdate(this),
                ChangeMonitorGroups,
                ChangeMonitorEnables
            );
            oBehavior.ChangeMonitorUsesConfirm = ChangeMonitorUsesConfirm;

            // An empty WhenDisabledImageUrl leaves the behavior's value unset, so no disabled
            // image is swapped in.
            if (WhenDisabledImageUrl.Length > 0)
                oBehavior.WhenDisabledImageUrl = Globals.ConvertUrlWithSiteRoot(WhenDisabledImageUrl);
            // Interactive page support is requested only when a disabled style sheet class exists.
            // A disabled image URL alone does not request it here.
            if (WhenDisabledCssClass.Length > 0)
            {
                oBehavior.WhenDisabledCssClass = oPage.StyleSheetManager.PrepCssClassForBrowser(this.WhenDisabledCssClass, this);
                oPage.RequiresInteractivePages();
            }

            // The behavior is registered before base.OnPreRender, and the hint is added after it.
            // The registered behavior carries the confirm text looked up at this moment.
            oPage.SubmitPageManager.RegisterSubmitControl(oBehavior);


            base.OnPreRender(pE);

            // Runs last, after the base prerender, so the hint is attached once the control's own
            // prerender work is finished.
            oPage.HintManager.AddHintToControl(this);
        }
        #endregion OnPreRender

        #region OnClick & OnCommand

        /// <summary>
        /// The validation state recorded when the button was clicked.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ButtonValidateState ButtonValidateState { get { return fButtonValidateState; } }
        /// <summary>
        /// Extends OnClick to trigger a server side event. The event is only
        /// fired if validation allows it.
        /// </summary>
        protected override void OnClick(ImageClickEventArgs pE)
        {
            // The click event is raised only when Button.Validate returns true. The outcome is
            // also written into fButtonValidateState, which the ButtonValidateState property then
            // exposes.
            if (Button.Validate(this, ref fButtonValidateState))
                base.OnClick(pE);
        }

        /// <summary>
        /// Extends OnCommand to trigger a server side event. The event is only
        /// fired if validation allows it.
        /// </summary>
        protected override void OnCommand(CommandEventArgs e)
        {
            // This uses the same rule as OnClick. Command and Click each call Validate, and each
            // call overwrites fButtonValidateState.
            if (Button.Validate(this, ref fButtonValidateState))
                base.OnCommand(e);
        }




        #endregion  OnClick & OnCommand

        #region LoadPostData
        /// <summary>
        /// WORKAROUND for BUG with the ImageButton control in ASP.NET 1.1:
        /// override LoadPostData to check if the x and y value are empty
        /// because the page is posting with an OnClick event.
        /// If so, put fake x and y data into the parameters after the
        /// actual PostCollection is cloned.
        /// </summary>
        /// <param name="pPostDataKey"></param>
        /// <param name="pPostCollection"></param>
        /// <returns></returns>
        protected override bool LoadPostData(string pPostDataKey, NameValueCollection pPostCollection)
        {
            // When the x coordinate arrives as an empty string, the whole post collection is
            // replaced by a new one holding only x and y of "0", so the base sees a click at the
            // origin. Any other posted fields are not visible to the base call after this swap. A
            // missing key returns null, not "", so this branch only runs when the key was posted
            // with no value.
            if (pPostCollection[pPostDataKey + ".x"] == "")
            {
                // A fresh collection is built instead of writing into pPostCollection, so the
                // posted collection itself is never modified.
                pPostCollection = new NameValueCollection();
                pPostCollection.Add(pPostDataKey + ".x", "0");
                pPostCollection.Add(pPostDataKey + ".y", "0");
            }
            // The base decides from the .x and .y entries whether this button raised the postback,
            // so the fake "0" pair is what makes an empty-coordinate submit count as a click.
            return base.LoadPostData(pPostDataKey, pPostCollection);
        }
        #endregion LoadPostData

        #region Render
        protected override void Render(HtmlTextWriter pWriter)
        {
            // ImageURL may cause a crash.
            // So save it, clear it, and restore it at the end.
            string sUseImageUrl = ImageUrl;
            try
            {
                // An ImageUrl may hold several names separated by "|". Only the part before the
                // first bar is a real image URL, so the markup gets that part. For example
                // "Save.gif|Other.gif" renders src as "Save.gif".
                int ibar = ImageUrl.IndexOf("|");
                bool flagbar = (ibar > -1);
                if (flagbar)
                    ImageUrl = ImageUrl.Substring(0, ibar);

                // The base renders from the trimmed ImageUrl set just above, so the src attribute
                // holds only the first image.
                base.Render(pWriter);

                // When rendered in an AJAX callback, have scripts follow data.
                if (System.Web.HttpContext.Current != null)
                    AJAXManager.Current.OutputScriptsFromRender(this, pWriter);
            }
            finally
            {
                // The full value, bars included, is put back even when rendering throws, so later
                // reads of ImageUrl, ViewState and a second render through RenderOnDemand still
                // see every image name.
                ImageUrl = sUseImageUrl;
            }
        }

        #endregion Render
        #endregion Overriden Methods

        #region Public Methods

        /// <summary>
        /// Intentionally empty, as this control has no children to mark.
        /// </summary>
        public virtual void SetChildrenInAJAXUpdate()
        {
        }

        /// <summary>
        /// Adds nothing, since this button has no connected controls.
        /// </summary>
        public virtual void GetConnectedControls(UniqueControls pControls)
        {
        }

        /// <summary>
        /// Used by the AJAXManager component to detect that this property has been modified.
        /// This is impossible through normal events since when this property changes so
        /// does its value.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public InAJAXUpdateModified InAJAXUpdateModified
        {
            get { return fInAJAXUpdateModified; }
            set { fInAJAXUpdateModified = value; }
        }

        /// <summary>
        /// Describes this control for the expanded properties editor, using the runtime type name
        /// so that subclasses report their own name.
        /// </summary>
        public virtual ExpandedPropertiesEditorForm.ControlDescription GetExpandedPropertiesDescription()
        {
            return new ExpandedPropertiesEditorForm.ControlDescription(GetType().Name, "Button_Icon");
        }

        /// <summary>
        /// This renders the control in the current state, for when you
        /// want to use AJAX to change it on the browser. The control 
        /// must be set up with all the data it needs to show.
        /// </summary>
        /// <param name="pWriter"></param>
        public void RenderOnDemand(HtmlTextWriter pWriter)
        {
            this.EnsureChildControls();
            this.OnPreRender(EventArgs.Empty);
            RenderControl(pWriter);
        }

        #endregion







    }
}
