/*
 * Defines a link-style submit control that adds validation grouping, a confirm prompt,
 * disable-on-submit, change-monitor wiring, hints and AJAX-aware rendering on top of the standard
 * ASP.NET LinkButton. During OnLoad, a "+" in Group is expanded to the naming container's ID.
 * OnPreRender gathers the group, confirm text and related settings into a SubmitBehavior,
 * registers it with the page's SubmitPageManager, and then hands the control to the HintManager.
 * OnClick and OnCommand raise their events only when Button.Validate returns true; that call
 * shares the fButtonValidateState field by reference. Hint and confirm texts are resolved through
 * StringLookup on first use and cached for the life of the instance.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Resources;
using GarlaNia.DES;
using System.Drawing;

namespace GarlaNia.DES
{
    #region LinkButton

    /// <summary>
    /// Attributes for the designer and property grid only: the category list sets the tab order of
    /// the groups that the properties below name, and the toolbox reuses the framework LinkButton's
    /// icon.
    /// </summary>
    [Designer(typeof(SubmitControlDesigner))]
	[CategoryOrder("Control ID|Content|Appearance|Layout|Validation|Postback|Behavior|Hint|Change Monitor|Accessibility")]
    [ToolboxBitmap(typeof(System.Web.UI.WebControls.LinkButton))]
    public class LinkButton : System.Web.UI.WebControls.LinkButton, GarlaNia.DES.IDESSubmitControl, IControlSupportsAJAXPanels, IExpandedPropertiesEditor, IChangeMonitorSubmitControl, IRenderOnDemand, GarlaNia.DES.ISupportsHints
    {

        #region Fields
        /// <summary>
        /// Backing store for SkipPostBackEventsWhenInvalid. It starts at the enum's zero value
        /// because no initializer is given.
        /// </summary>
        protected TrueFalseDefault fSkipPostBackEventsWhenInvalid;
        protected bool fInAJAXUpdate;
        /// <summary>
        /// Cache for GetLookedUpConfirmMessage. Null means the lookup has not run yet; after the
        /// first call it holds the result, and later changes to ConfirmMessage or
        /// ConfirmMessageLookupID are not seen.
        /// </summary>
        protected string fLookedupConfirmMessage;
        protected string fGroup = "";
        protected string fWhenDisabledCssClass = "";
        /// <summary>
        /// The literal token "{DEFAULT}" is kept as text and matches the DefaultValue attribute on
        /// ToolTipUsesPopupViewName, so the designer does not persist it.
        /// </summary>
        protected string fToolTipUsesPopupViewName = "{DEFAULT}";
        protected string fConfirmMessage = "";
        protected string fConfirmMessageLookupID = "";
        protected bool fDisableOnSubmit;
        protected bool fMayMoveOnClick;
        protected string fHint = "";
        protected string fHintLookupID = "";
        /// <summary>
        /// Cache for GetLookedUpHint, filled on first call and reused afterward, in the same way as
        /// fLookedupConfirmMessage.
        /// </summary>
        protected string fLookedupHint;
        protected string fHintHelp = "";
        protected string fHintHelpLookupID = "";
        /// <summary>
        /// Cache for GetLookedUpHintHelp. Null until the first lookup runs.
        /// </summary>
        protected string fLookedupHintHelp;
        /// <summary>
        /// Starts as the "{DEFAULT}" token, in line with the DefaultValue on
        /// SharedHintFormatterName.
        /// </summary>
        protected string fSharedHintFormatterName = "{DEFAULT}";
        /// <summary>
        /// Created lazily by the LocalHintFormatter getter, so it stays null until that property is
        /// first read.
        /// </summary>
        protected HintFormatterInControls fLocalHintFormatter;
        protected string fChangeMonitorGroups = "";
        /// <summary>
        /// This initializer must stay equal to the DefaultValue attribute on ChangeMonitorEnables.
        /// If they differ, the designer persists a value that only looks like the default.
        /// </summary>
        protected ChangeMonitorEnablesSubmitControl fChangeMonitorEnables = ChangeMonitorEnablesSubmitControl.CausesValidationIsTrue;
        protected ChangeMonitorUsesConfirm fChangeMonitorUsesConfirm;
        /// <summary>
        /// Passed by reference to Button.Validate in OnClick and OnCommand, so that call can create
        /// or replace it. It is exposed read-only through ButtonValidateState.
        /// </summary>
        protected ButtonValidateState fButtonValidateState;
        #endregion


        #region Constructor
        public LinkButton()
        {
            // Markup attributes are applied after the constructor runs, so any Text set in the
            // page replaces this value.
            this.Text = "LinkButton"; // visual only while in design
        }
        #endregion

        #region Properties

        #region Common Non-Hidden (sometimes hidden in Visual Studio.NET)

        #region Control ID
        /// <summary>
        /// Like most overrides in this region, this one only passes through to base. It exists to
        /// attach the Category and OrderedPropertyTabRules attributes that place it in the property
        /// grid.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 0)]
        [Category("Control ID")]
        public override string ID
        {
            get { return base.ID; }
            set { base.ID = value; }
        }
        #endregion

        #region Validation
        #region Group
        /// <summary>
        /// Group is the grouping this control uses first. OnPreRender falls back to the inherited
        /// ValidationGroup only when Group is empty. OnLoad also rewrites any "+" in it.
        /// </summary>
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Validation")]
        [Description("Runs validators whose Group property matches this one. Use '*' to run all validators on the page.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
        [DefaultValue("")]
        public virtual string Group
        {
            // Returns the value as stored. After OnLoad, any "+" has already been replaced by the
            // naming container's UniqueID.
            get { return fGroup; }
            set { fGroup = value; }
        }
        #endregion

        #region SkipPostBackEventsWhenInvalid
        [Description("Determines if the button fires its server-side Click and Command events when IsValid is false. When CausesValidation = false, it always fires these events. When set to Default, it gets the value from the global setting DefaultSkipPostBackEventsWhenInvalid.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
        [Category("Validation")]
        [DefaultValue(TrueFalseDefault.Default)]
        public virtual TrueFalseDefault SkipPostBackEventsWhenInvalid
        {
            // Not read anywhere in this class. Any use of it happens outside this class, for
            // example through the interfaces this control implements.
            get { return fSkipPostBackEventsWhenInvalid; }
            set { fSkipPostBackEventsWhenInvalid = value; }
        }
        #endregion
        #endregion

        #region Postback
        #region PostBackUrl
        /// <summary>
        /// Pass-through override that only moves the inherited property into the Postback category.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
        [Description("Gets or sets the URL of the page to post to from the current page when the Button control is clicked. Avoid using it when this button should validate because it will skip server side validation.")]
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Postback")]
        public override string PostBackUrl
        {
            get { return base.PostBackUrl; }
            set { base.PostBackUrl = value; }
        }
        #endregion
        #endregion

        #region Content
        #endregion

        #region Appearance
        #region CssClass
        /// <summary>
        /// Pass-through. OnPreRender overwrites CssClass with the result of
        /// StyleSheetManager.PrepCssClassForBrowser, so the rendered class can differ from the one
        /// set here.
        /// </summary>
        [Category("Appearance")]
        [Description("The Cascading Style Sheet for the appearance.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
        public override string CssClass
        {
            get { return base.CssClass; }
            set { base.CssClass = value; }
        }
        #endregion

        #region WhenDisabledCssClass
        /// <summary>
        /// We can't indicate its disabled verse enabled WITHOUT differentiating the contents of the HTML tag VIA css.
        /// So use this as an alternative when its disabled
        /// </summary>
        [Description("An alternative style sheet when the control is disabled.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 15)]
        [Category("Appearance")]
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue("")]
        public virtual string WhenDisabledCssClass
        {
            get { return fWhenDisabledCssClass; }
            set
            {
                // The value is trimmed before storage, so "  off " is stored as "off". Assigning
                // null throws a NullReferenceException from Trim. An all-whitespace value becomes
                // empty, and OnPreRender then skips it.
                fWhenDisabledCssClass = value.Trim();
            }
        }
        #endregion

        #region SkinID
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20)]
        [Category("Appearance")]
        public override string SkinID
        {
            get { return base.SkinID; }
            set { base.SkinID = value; }
        }
        #endregion

        #region EnableTheming
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30)]
        [Category("Appearance")]
        public override bool EnableTheming
        {
            get { return base.EnableTheming; }
            set { base.EnableTheming = value; }
        }
        #endregion

        #region Font
        /// <summary>
        /// Has no setter because the inherited FontInfo object is changed in place instead of
        /// replaced.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 40)]
        [Category("Appearance")]
        [Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the font.")]
        public override System.Web.UI.WebControls.FontInfo Font
        {
            get { return base.Font; }
        }
        #endregion

        #region BackColor
        [Category("Appearance")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 45)]
        [Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the background color.")]
        public override System.Drawing.Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }
        #endregion


        #region ForeColor
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 50)]
        [Category("Appearance")]
        [Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the font color.")]
        public override System.Drawing.Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }
        #endregion

        #region BorderStyle
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 55)]
        [Category("Appearance")]
        [Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders.")]
        public override BorderStyle BorderStyle
        {
            get { return base.BorderStyle; }
            set { base.BorderStyle = value; }
        }
        #endregion

        #region BorderColor
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 56)]
        [Category("Appearance")]
        [Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders.")]
        public override System.Drawing.Color BorderColor
        {
            get { return base.BorderColor; }
            set { base.BorderColor = value; }
        }
        #endregion

        #region BorderWidth
        /// <summary>
        /// Archaic and not compatible with more modern browsers.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 57)]
        [Category("Appearance")]
        [Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders.")]
        public override Unit BorderWidth
        {
            get { return base.BorderWidth; }
            set { base.BorderWidth = value; }
        }
        #endregion

        #region ToolTip Property
        /// <summary>
        /// This lets the HintManager know its a tooltip
        /// </summary>
        [Category("Appearance")]
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 300)]
        public override string ToolTip
        {
            get { return base.ToolTip; }
            set { base.ToolTip = value; }
        }
        #endregion

        #region ToolTipUsesPopupViewName
        /// <summary>
        /// Only the text is stored here. The special values "" and "{DEFAULT}" are described for
        /// the HintManager; this class does not interpret them.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue("{DEFAULT}")]
        [Description("When using a tooltip and you want the standard tooltip replaced by a PopupView, this determines which globally defined PopupView is used. Specify the name, \"\" to use the standard tooltip, or \"{DEFAULT}\" to select the name defined globally in DefaultToolTipPopupViewName. Tooltips are only converted to PopupViews based on the HintManager.EnableToolTipsUsePopupViews property.")]
        [Editor(typeof(GarlaNia.DES.HintPopupViewTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 305)]
        [NotifyParentProperty(true)]
        public virtual string ToolTipUsesPopupViewName
        {
            get { return fToolTipUsesPopupViewName; }
            // Trimmed on assignment, so a null value throws here.
            set { fToolTipUsesPopupViewName = value.Trim(); }
        }
        #endregion

        #endregion

        #region Layout
        #region Width
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)]
        [Category("Layout")]
        public override System.Web.UI.WebControls.Unit Width
        {
            get { return base.Width; }
            set { base.Width = value; }
        }
        #endregion

        #region Height
        [Category("Layout")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20)]
        public override System.Web.UI.WebControls.Unit Height
        {
            get { return base.Height; }
            set { base.Height = value; }
        }
        #endregion

        #endregion

        #region Behavior

        #region InAJAXUpdate
        /// <summary>
        /// The control is part of a block of HTML that is to be updated
        /// by AJax.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
        [Category("Behavior")]
        [Description("When true, the control will be part of a block of HTML that is being updated by an AJAX callback.")]
        [DefaultValue(false)]
        public virtual bool InAJAXUpdate
        {
            // Plain flag for designer use. OnPreRender does not read it; it asks
            // page.AJAXManager.ControlInAJAXUpdate(this) instead.
            get { return fInAJAXUpdate; }
            set { fInAJAXUpdate = value;}
        }
        #endregion

        #region Visible
        /// <summary>
        /// Pass-through override that only moves the inherited property into the Behavior category.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 15)]
        [Category("Behavior")]
        public override bool Visible
        {
            get { return base.Visible; }
            set { base.Visible = value; }
        }
        #endregion

        #region Enabled
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20)]
        [Category("Behavior")]
        public override bool Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }
        #endregion

        #region EnableViewState
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30)]
        [Category("Behavior")]
        public override bool EnableViewState
        {
            get { return base.EnableViewState; }
            set { base.EnableViewState = value; }
        }
        #endregion


        #region ConfirmMessage
        /// <summary>
        /// Custom Message for the confirm dialog
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
        [Category("Behavior")]
        [DefaultValue("")]
        [Description("Overrides the default Confirm message of GarlaNia.DES.Globals.Page.ConfirmMessage when assigned. Use this when individual buttons need different messages.")]
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public virtual string ConfirmMessage
        {
            // Used as the fallback text passed to StringLookup in GetLookedUpConfirmMessage. It is
            // not trimmed, unlike the hint properties.
            get { return fConfirmMessage; }
            set { fConfirmMessage = value; }
        }
        #endregion

        #region ConfirmMessageLookupID
        /// <summary>
        /// You can store the confirm message in any standard .NET Resource site
        /// and pass the key on here.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 105)]
        [Category("Behavior")]
        [DefaultValue("")]
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Alternative to ConfirmMessage used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: ConfirmMessages")]
        public virtual string ConfirmMessageLookupID
        {
            // Key passed to StringLookup in the ConfirmMessages group. It is not trimmed, so
            // surrounding spaces become part of the key.
            get { return fConfirmMessageLookupID; }
            set { fConfirmMessageLookupID = value; }
        }
        #endregion

        /// <summary>
        /// Resolves the confirm text once: it calls StringLookup with the lookup ID, the literal
        /// ConfirmMessage as fallback and the ConfirmMessages group, then caches the result.
        /// OnPreRender passes the result to SubmitBehavior. Subclasses can override this to supply
        /// the text another way.
        /// </summary>
        protected virtual string GetLookedUpConfirmMessage()
        {
            // The cache is keyed only on null, so a lookup that returns null runs again on every
            // call.
            if (fLookedupConfirmMessage == null)
                fLookedupConfirmMessage = StringLookup.StringIDLookup(ConfirmMessageLookupID, ConfirmMessage,
                    StringLookup.StringLookupGroup.ConfirmMessages);
            return fLookedupConfirmMessage;
        }

        #region DisableOnSubmit
        /// <summary>
        /// For Validating buttons, it will disable after is gets the onclick
        /// for the page. For SkipPostBackEvents buttons, it will disable after
        /// it is clicked. Both tells the page not to fire and click and command 
        /// events for this button again.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 110)]
        [Category("Behavior")]
        [Description("When true, the control will be disabled after the page submits.")]
        [DefaultValue(false)]
        public virtual bool DisableOnSubmit
        {
            // Only stored here. OnPreRender passes it to SubmitBehavior, which handles the
            // disabling.
            get { return fDisableOnSubmit; }
            set { fDisableOnSubmit = value; }
        }
        #endregion

        #region MayMoveOnClick
        [Category("Behavior")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 150)]
        [Description("If the button requires an extra click to submit the page, its because its position changes as the user clicks on it. Set this to true to avoid that extra click.")]
        [DefaultValue(false)]
        public virtual bool MayMoveOnClick
        {
            // Forwarded unchanged to SubmitBehavior in OnPreRender.
            get { return this.fMayMoveOnClick; }
            set { this.fMayMoveOnClick = value; }
        }
        #endregion

        #endregion

        #region Accessibility

        #region TabIndex
        [Category("Accessibility")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 100)]
        public override short TabIndex
        {
            // Pass-through override that only places the inherited property in the Accessibility
            // category.
            get { return base.TabIndex; }
            set { base.TabIndex = value; }
        }
        #endregion

        #region AccessKey
        [Category("Accessibility")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 120)]
        public override string AccessKey
        {
            get { return base.AccessKey; }
            set { base.AccessKey = value; }
        }
        #endregion
        #endregion

        #region Hint
        #region Hint
        /// <summary>
        /// This is the text string for the hint.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)]
        [Category("Hint")]
        [Description("When using the Hint feature, this is the text of the hint. It can contain HTML. If blank, the ToolTip will be used. Use HintLookupID to localize the hint.")]
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Localizable(true)]
        [DefaultValue("")]
        public virtual string Hint
        {
            // The HintManager reads this through GetHint, which sends it to StringLookup as the
            // fallback for HintLookupID.
            get { return fHint; }
            // Trimmed on assignment, so a null value throws and leading or trailing spaces around
            // HTML are dropped.
            set { fHint = value.Trim(); }
        }
        #endregion

        #region HintLookupID
        /// <summary>
        /// You can store the Hint message in any standard .NET Resource site
        /// and pass the key on here.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20)]
        [Category("Hint")]
        [DefaultValue("")]
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Alternative to Hint used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: Hint")]
        public virtual string HintLookupID
        {
            // Key for the Hints lookup group. It is stored untrimmed.
            get { return fHintLookupID; }
            set { fHintLookupID = value; }
        }
        #endregion


        #region HintHelp
        /// <summary>
        /// This is the text string for the HintHelp.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 25)]
        [Category("Hint")]
        [Description("Provides data for use by the Help Button or other feature on the Popup Hint box. Its use depends on HintPopupView.HintButtonAction. For Append and Replace, it is actual text to show in the box. For Title, it replaces the title. For HyperLink or Script, it replaces the token {0} in the HintPopupView's HyperlinkUrlForHelpButton or ScriptForHelpButton properties.")]
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Localizable(true)]
        [DefaultValue("")]
        public virtual string HintHelp
        {
            // Reaches the HintManager through GetHintHelp, with HintHelpLookupID tried first.
            get { return fHintHelp; }
            // Trimmed on assignment, so a null value throws.
            set { fHintHelp = value.Trim(); }
        }
        #endregion

        #region HintHelpLookupID
        /// <summary>
        /// You can store the HintHelp message in any standard .NET Resource site
        /// and pass the key on here.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 27)]
        [Category("Hint")]
        [DefaultValue("")]
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Alternative to HintHelp used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: Hint")]
        public virtual string HintHelpLookupID
        {
            // Shares the Hints lookup group with HintLookupID, so keys must not collide between
            // the two properties.
            get { return fHintHelpLookupID; }
            set { fHintHelpLookupID = value; }
        }
        #endregion

        #region SharedHintFormatterName
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30)]
        [Category("Hint")]
        [DefaultValue("{DEFAULT}")]
        [Description("The Globals.Page.HintManager.SharedHintFormatters defines various ways to display a hint. Select the desired HintFormatter by using its name here or leave it at {DEFAULT} to use the value from HintManager.DefaultSharedHintFormatterName. If you want to create a HintFormatter specific to this control, set this to \"\" and edit the properties of LocalHintFormatter.")]
        public virtual string SharedHintFormatterName
        {
            // Trimmed on assignment. Per the description, the empty string selects
            // LocalHintFormatter instead of a shared formatter.
            get { return fSharedHintFormatterName; }
            set { fSharedHintFormatterName = value.Trim(); }
        }
        #endregion

        /// <summary>
        /// Read-only property whose object is built on demand.
        /// DesignerSerializationVisibility.Content makes the designer save the formatter's own
        /// properties rather than replace the instance.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
        [Category("Hint")]
        [Description("When none of the HintFormatters defined in HintManager.SharedHintFormatters is appropriate, use this HintFormatter. You must set SharedHintFormatterName to \"\" for this to be used.")]
        [TypeConverter(typeof(HintFormatterConverter)), NotifyParentProperty(true), PersistenceMode(PersistenceMode.Attribute), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public HintFormatterInControls LocalHintFormatter
        {
            get
            {
                // Passing this ties the formatter to the owning control. The getter never returns
                // null, because the first read creates the object.
                if (fLocalHintFormatter == null) fLocalHintFormatter = new HintFormatterInControls(this);
                return fLocalHintFormatter;
            }
        }
        #endregion

        #region GetHint/HintHelp/ToolTip/ControlShowingHint
        /// <summary>
        /// Return the text from Hint. Needed by HintManager to get the Hint
        /// text, choosing between Hint and ToolTip.
        /// </summary>
        protected virtual string GetLookedUpHint()
        {
            // Uses the same cache-on-null pattern as GetLookedUpConfirmMessage, with HintLookupID
            // as key, Hint as fallback and the Hints group.
            if (fLookedupHint == null)
                fLookedupHint = StringLookup.StringIDLookup(HintLookupID, Hint, StringLookup.StringLookupGroup.Hints);
            return fLookedupHint;
        }
        /// <summary>
        /// Public entry point required by the hint interface. It delegates to the protected virtual
        /// method so subclasses can change the lookup without changing the interface member.
        /// </summary>
        public string GetHint() { return GetLookedUpHint(); }

        /// <summary>
        /// Resolves HintHelp through StringLookup with HintHelpLookupID as key, then caches the
        /// result in fLookedupHintHelp.
        /// </summary>
        protected virtual string GetLookedUpHintHelp()
        {
            if (fLookedupHintHelp == null)
                fLookedupHintHelp = StringLookup.StringIDLookup(HintHelpLookupID,HintHelp, StringLookup.StringLookupGroup.Hints);
            return fLookedupHintHelp;
        }
         /// <summary>
         /// Public wrapper over GetLookedUpHintHelp, in the same way GetHint wraps GetLookedUpHint.
         /// </summary>
         public string GetHintHelp() { return GetLookedUpHintHelp(); }


        /// <summary>
        /// Return the text from ToolTip. Needed by HintManager to get the Hint.
        /// </summary>
        public string GetToolTip() { return ToolTip; }

        /// <summary>
        /// HintManager may have the Hint display near the input control but
        /// not on it. This method lets it lookup the reference.
        /// </summary>
        /// <returns></returns>
        public System.Web.UI.Control GetControlShowingHint()
        {
            // This control shows its own hint, so it returns itself rather than a separate target
            // element.
            return this;
        }
        #endregion

        #region Change Monitor

        #region ChangeMonitorGroups
        /// <summary>
        /// The Change Monitor feature lets you handle a submit control that
        /// only appears viable when some form field or set of form fields
        /// has changed.
        /// This lets you assign one or more Change Monitor Groups. When the
        /// change monitor is told that any of these groups have changed
        /// in the past round-trip to the server, it will do what it is 
        /// assigned to do: un-hide it, or just enable it.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
        [Category("Change Monitor")]
        [DefaultValue("")]
        [Description("Used by the ChangeMonitor system when its enabled to determine which group or groups this submit control is associated with.")]
        public virtual string ChangeMonitorGroups
        {
            // Stored as one trimmed string and passed unchanged to SubmitBehavior. Any splitting
            // into several groups happens there.
            get { return fChangeMonitorGroups; }
            // Trimmed on assignment, so a null value throws.
            set {  fChangeMonitorGroups = value.Trim(); }
        }
        #endregion

        #region ChangeMonitorEnables
        /// <summary>
        /// The Change Monitor feature lets you handle a submit control that
        /// only appears viable when some form field or set of form fields
        /// has changed.
        /// This determines if the Change Monitor should show the submit
        /// control when its enabled.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 110)]
        [Category("Change Monitor")]
        [DefaultValue(ChangeMonitorEnablesSubmitControl.CausesValidationIsTrue)]
        [Description("Determines if the ChangeMonitor handles enabling and disabling this submit control as the changemonitor group is either set or cleared.")]
        public virtual ChangeMonitorEnablesSubmitControl ChangeMonitorEnables
        {
            // Forwarded to the SubmitBehavior constructor in OnPreRender.
            get { return fChangeMonitorEnables; }
            set { fChangeMonitorEnables = value; }
        }
        #endregion


        #region ChangeMonitorUsesConfirm
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 150)]
        [Category("Change Monitor")]
        [Description("Determines if the Confirm message is shown only when the ChangeMonitor indicates it should. By default, the Confirm message shows on each click. With this, it can show only if there was changes or no changes.")]
        [DefaultValue(GarlaNia.DES.ChangeMonitorUsesConfirm.No)]
        public virtual ChangeMonitorUsesConfirm ChangeMonitorUsesConfirm
        {
            // Not part of the SubmitBehavior constructor. OnPreRender copies it onto the behavior
            // right after construction.
            get { return fChangeMonitorUsesConfirm; }
            set { fChangeMonitorUsesConfirm = value; }
        }
        #endregion

        #endregion


        #endregion
        #endregion

        #region Methods

        #region OnLoad
        /// <summary>
        /// Runs base.OnLoad first, then expands "+" in Group. For example, with a naming container
        /// whose UniqueID is "ctl00$Grid", the Group "+Rows" becomes "ctl00$GridRows". An empty
        /// Group stays empty.
        /// </summary>
        protected override void OnLoad(EventArgs pE)
        {
            base.OnLoad(pE);
            // This writes back through the virtual Group setter, so the expanded value is what
            // OnPreRender later reads.
            Group = Group.Replace("+", this.NamingContainer.UniqueID);
        }
        #endregion

        #region OnPreRender
        /// <summary>
        /// This routine calls the PrepCssClassForBrowser which is a cool feature that handles the
        /// conversion of any style sheet names redefined in the SSM.
        /// </summary>
        protected override void OnPreRender(EventArgs pE)
        {
            // Design Mode will have HttpContext.Current as null. No need to do any of this.
            if (System.Web.HttpContext.Current == null)
            {
                // In design mode, base.OnPreRender still runs, but no page services are touched
                // because Globals.Page and its managers are not used on this path.
                base.OnPreRender(pE);
                return;
            }

            DESPage page = Globals.Page;
            // Replaces CssClass in place with the browser-specific name. RenderOnDemand calls
            // OnPreRender directly, so on that path the already prepared value is prepared again.
            CssClass = StyleSheetManager.PrepCssClassForBrowser(CssClass, this, page);

            // Group wins whenever it is non-empty. For example, Group "" and ValidationGroup
            // "Order" give "Order", while Group "Save" and ValidationGroup "Order" give "Save".
            string groupname = this.Group.Length > 0 ? this.Group : this.ValidationGroup;

            // Collects every client-side submit setting into one object. It captures the real
            // CausesValidation here, before AddAttributesToRender temporarily clears it during
            // rendering.
            SubmitBehavior behavior = new SubmitBehavior(this, CausesValidation, groupname
                , GetLookedUpConfirmMessage()
                , DisableOnSubmit, MayMoveOnClick, page.AJAXManager.ControlInAJAXUpdate(this),
                ChangeMonitorGroups, ChangeMonitorEnables);
            // Set after construction because the constructor has no parameter for it.
            behavior.ChangeMonitorUsesConfirm = ChangeMonitorUsesConfirm;
            
            // An empty string skips both the CSS preparation and the interactive-pages
            // requirement.
            if (WhenDisabledCssClass.Length > 0)
            {
                behavior.WhenDisabledCssClass = page.StyleSheetManager.PrepCssClassForBrowser(WhenDisabledCssClass, this);
                // Switching to a disabled style at run time needs page-level scripting, so the
                // page is told to include it only when such a class exists.
                page.RequiresInteractivePages();
            }


            // Registration happens before base.OnPreRender and only after all behavior properties
            // are set, so the manager receives a complete object.
            page.SubmitPageManager.RegisterSubmitControl(behavior);

            base.OnPreRender(pE);

            // Runs after base.OnPreRender. By this point the ToolTip and the looked-up hint are
            // final for this request.
            page.HintManager.AddHintToControl(this);

        }
        #endregion

        #region ButtonValidateState
        /// <summary>
        /// Used by post-event validating buttons. Contains a state object that
        /// stores the point in time validation results for this button.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ButtonValidateState ButtonValidateState { get { return fButtonValidateState; } }
        #endregion

        #region OnClick
        /// <summary>
        /// Override's the LinkButton's method and check for IsValid
        /// </summary>
        protected override void OnClick(EventArgs pE)
        {
            // Button.Validate decides whether the click counts, and it may update
            // fButtonValidateState. When it returns false, no Click event reaches subscribers.
            if (Button.Validate(this, ref fButtonValidateState))
                base.OnClick(pE);
        }
        #endregion

        #region OnCommand
        /// <summary>
        /// Applies the same gate as OnClick, so the Command event is suppressed on the same
        /// condition.
        /// </summary>
        protected override void OnCommand(CommandEventArgs e)
        {
            // Validate is called again here, separately from OnClick, and both calls share
            // fButtonValidateState.
            if (Button.Validate(this, ref fButtonValidateState))
                base.OnCommand(e);
        }
        #endregion

        #region AddAttributesToRender
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            // We need this to NOT fire the Validation stuff first. The OnClient
            // event for validation does not run unless click already fired.
            // this prevents the validation client from kicking in
            bool oldCausesValidation = CausesValidation;
            // Clearing CausesValidation keeps base.AddAttributesToRender from writing the standard
            // client validation call into the link. Client validation is left to the registered
            // SubmitBehavior.
            CausesValidation = false;
            try
            {
                base.AddAttributesToRender(writer);
            }
            finally
            {
                // The finally block restores the flag even if base rendering throws. Without it,
                // later OnClick and OnCommand checks would see CausesValidation as false.
                CausesValidation = oldCausesValidation;
            }
        }
        #endregion

        #region Render
        /// <summary>
        /// The standard link markup is written first, and AJAX scripts for this control are
        /// appended after it.
        /// </summary>
        protected override void Render(HtmlTextWriter pWriter)
        {
            base.Render(pWriter);

            // Skipped in design mode, where there is no HttpContext and no current AJAXManager is
            // used.
            if (System.Web.HttpContext.Current != null)
                AJAXManager.Current.OutputScriptsFromRender(this, pWriter);
        }
        #endregion

        #region SetChildrenInAJAXUpdate
        /// <summary>
        /// Gets called just before prerender when ControlInAJAXUpdate() returns true
        /// for this control.
        /// </summary>
        public virtual void SetChildrenInAJAXUpdate()
        {
        }
        #endregion

        #region GetConnectedControls
        /// <summary>
        /// DES design requires that InAJAXUpdate and Validation work together.
        /// Validation MUST choose between do javascript validation and not based
        /// on if these controls are in an AJAX update. So the control must
        /// report its client side control to the validation system.
        /// </summary>
        public virtual void GetConnectedControls(UniqueControls pControls)
        {
        }
        #endregion

        #endregion
        #region IControlSupportsAJAXPanels

        #region InAJAXUpdateModified
        /// <summary>
        /// This is set and cleared by the page in the OnPreRender phase. 
        /// Everything in Render() can use this instead of setting, which can
        /// cause confusion
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
        public InAJAXUpdateModified InAJAXUpdateModified
        {
            // Plain getter and setter over a private field, hidden from the designer and from
            // IntelliSense.
            get { return fInAJAXUpdateModified; }
            set { fInAJAXUpdateModified = value; }
        }
        private InAJAXUpdateModified fInAJAXUpdateModified;
        #endregion
        #endregion
        #region IExpandedPropertiesEditor Members

        public virtual ExpandedPropertiesEditorForm.ControlDescription  GetExpandedPropertiesDescription()
        {
 	            // Uses GetType().Name rather than a fixed string, so a subclass reports its own
 	            // class name while keeping the "Button_Icon" key.
 	            return new ExpandedPropertiesEditorForm.ControlDescription( this.GetType().Name,"Button_Icon");
        }

        #endregion

        #region IRenderOnDemand
        /// <summary>
        /// Drives a partial lifecycle by hand to produce markup outside the normal page render.
        /// Child controls are ensured, then OnPreRender runs, registering the SubmitBehavior and
        /// hint again, and then the control renders.
        /// </summary>
        public void RenderOnDemand(HtmlTextWriter pWriter)
        {
            this.EnsureChildControls();
            // OnPreRender is called directly rather than through the page, so the PreRender event
            // it raises fires again for any subscribers.
            this.OnPreRender(EventArgs.Empty);
            this.RenderControl(pWriter);
        }
        #endregion
    }
    #endregion

    
}
