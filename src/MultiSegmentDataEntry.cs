using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using System.Collections.Generic;

namespace GarlaNia.DES
{
    /// <summary>
    /// The MultiSegmentDataEntry control is a suite of data entry controls that are arranged in a series of segments.
    /// Think of entering a Purchase Order Number that has numbers, separators, and a letter. With 
    /// this control, you create as many segments as you need and define each.
    /// You may mix textboxes with one line of text with Radio Buttons or Selections.
    /// Supports PostBack, AJAX, themes and more.
    /// </summary>
    [DefaultProperty("Segments")]
    [System.Drawing.ToolboxBitmap(typeof(MultiSegmentDataEntry), "TextBoxes.MultiSegmentDataEntry.bmp")]
    [ToolboxData("<{0}:MultiSegmentDataEntry runat=\"server\"></{0}:MultiSegmentDataEntry>")]
    [ValidationProperty("ValidatorText")]
    [Designer(typeof(GarlaNia.DES.MultiSegmentDataEntryDesigner))]
    [ControlValueProperty("Text")]
    [CategoryOrder("Control ID|Segments|Data|Behavior|Tab Rules|Appearance|Layout|Hint|Accessibility")]
    public class MultiSegmentDataEntry : WebControl, IControlSupportsAJAXPanels, IRenderAtDesignTime, IGetThirdPartyControlDef,
        IExpandedPropertiesEditor, IRenderOnDemand, IVisibleEdited, IViewStateMgr, ITextControl
    {
        /// <summary>
        /// Initializes the class for use and defines where its controls are.
        /// </summary>
        public MultiSegmentDataEntry()
        {
            // The segment list keeps a reference to this control, so segments can read its ID and
            // settings; it is created once and the Segments property never replaces it.
            fSegments = new SegmentList(this);
        }

        #region Properties


        #region Control ID ---------------------------------------------------
        /// <summary>
        /// Sets the ID for this control and all child segments, which are built using this ID.
        /// </summary>
        [Category("Control ID")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 0)]
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
                base.ID = value;
                // Segment control IDs are derived from this control's ID, so every segment must
                // rebuild its IDs whenever the ID changes; otherwise the children keep IDs built
                // from the old value.
                foreach (BaseSegment sg in fSegments) sg.SetControlIDs();
            }
        }
        #endregion
        #region Segments ---------------------------------------------------
        /// <summary>
        /// The sequence of segments that are part of the control. 
        /// You must add at least one in order for this control to show anything on the
        /// page.
        /// </summary>
        [Category("Segments")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Editor(typeof(MultiSegmentCollectionEditor), typeof(UITypeEditor))]
        [Description("A collection of Segments. Each contains one data entry control. You must define at least one to have any controls shown.")]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(MultiSegmentConverter))]
        [MergableProperty(false)]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 1)]
        public virtual SegmentList Segments
        {
            get 
            {
                return fSegments;
            }
        }
        #endregion

        #region InAJAXUpdate ---------------------------------------------------
        /// <summary>
        /// When true, this control will only render the HTML when returning from the server during an AJAX callback.
        /// The control must be declared an AJAX panel using the AJAXManagerControl.RegisterAJAXPanel method.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("When true, the MultiSegmentDataEntry control will be part of a block of HTML that is being updated by an AJAX callback.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 1)]
        public virtual bool InAJAXUpdate
        {
            get
            {
                return fInAJAXUpdate;
            }
            set
            {
                fInAJAXUpdate = value;
            }
        }
        #endregion

        #region Visible ---------------------------------------------------
        /// <summary>
        /// When this is control is visible. Pass false if you want to hide it.
        /// </summary>
        [Category("Behavior")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)]
        public override bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
                // The flag is raised only once view state is being tracked, so values set
                // declaratively or during initialization do not count as an edit.
                if (this.IsTrackingViewState == true && base.Visible == value)
                {
                    this.fVisibleEdited = true;
                }
            }
        }
        /// <summary>
        /// When visibility is changed (see Visible), this is set to true. However, only if 
        /// the control previously had ViewState saved in it.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
            EditorBrowsable(EditorBrowsableState.Never) ]
        public bool VisibleEdited
        {
            get
            {
                return this.fVisibleEdited;
            }
        }
        #endregion

        #region Enabled ---------------------------------------------------
        /// <summary>
        /// Sets whether the control is enabled.
        /// </summary>
        [Category("Behavior")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20)]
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
        #endregion
        #region EnableViewState ---------------------------------------------------
        /// <summary>
        /// Turns the ViewState on or off.
        /// </summary>
        [Category("Behavior")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30)]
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

        #endregion
        #region AutoPostBack ---------------------------------------------------
        /// <summary>
        /// Your can register to catch the TextChanged event. This property determines when to post back using ASP.NET/.NET's standard method. See the OnChangeScript property for a JavaScript alternative.
        /// </summary>
        /// <remarks>
        /// With multiple segments, this control waits until the last one is entered and then posts back. If a user uses SHIFT+TAB to leave the control or backs up to edit a segment, it only posts back when the focus leaves that segment.
        /// If AutoPostBackValidates is set to true, MultiSegmentDataEntry controls, or anything that uses them, need to be checked before posting back.
        /// Change detection allows the posting back to be aborted, if nothing changed.
        /// </remarks>
        [Category("Behavior")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
        [DefaultValue(false)]
        [Description("When true, the control will post back when the control is found to have changed.")]
        public virtual bool AutoPostBack
        {
            get
            {
                return fAutoPostBack;
            }
            set
            {
                fAutoPostBack = value;
            }
        }
        #endregion
        #region AutoPostBackValidates ---------------------------------------------------
        /// <summary>
        /// Set to true when you want to validate segments in the MultiSegmentDataEntryControl before AutoPostBack occurs.
        /// </summary>
        [Category("Behavior")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 110)]
        [Description("When using AutoPostBack and this is true, it will only post back if this control is validated.")]
        [DefaultValue(true)]
        public virtual bool AutoPostBackValidates
        {
            get
            {
                return fAutoPostBackValidates;
            }
            set
            {
                fAutoPostBackValidates = value;
            }
        }
        #endregion
        #region ValidatorsUse ---------------------------------------------------
        /// <summary>
        /// Affects all validators, except for the MultiSegmentDataEntryValidator, that reference this control.
        /// It indicates whether the value on the server, when the validator 
        /// first checks the data, will be the Text - includes the separators, or TextNoSeparators - the user data only.
        /// </summary>
        /// <remarks>
        /// Client-side validators use ValidatorText, edited here, to get the value to validate. 
        /// The ValidatorsUse setting is not used with these validators; its ignored.<br />
        /// This sets the value passed to IValidatableControl.PreValidate.
        /// When using the MultiSegmentDataEntryValidator, the segment properties are always used.
        /// </remarks>
        [Category("Behavior")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 150)]
        [Description("Determines the format of text used by validators that access this control (aside from the MultiSegmentDataEntryValidator).")]
        [DefaultValue(ValidatorsUse.Text)]
        public virtual ValidatorsUse ValidatorsUse
        {
            get
            {
                return fValidatorsUse;
            }
            set
            {
                fValidatorsUse = value;
            }
        }
        #endregion
        #region EnterSubmitsControlID ---------------------------------------------------
        /// <summary>
        /// Replaces the default button that is determined by the browser with the control
        /// identified in this property. 
        /// The browser determines the default button to be the one closest to where the user is working on the form and that is a submit button (its INPUT type is SUBMIT). That overrides the default printable button in the form.
        /// The printable button is normally the one closest to the top in the form, which is defined in ASP.NET by the DefaultButton property of the FORM.
        /// You might want something else to be the button clicked, especially the ASP.NET Button and LinkButton controls.
        /// Use the mode that's in this control to achieve that by selecting the control by its ID.
        /// Read the white paper *Default, Cancel or KeyClick Button Management* for better understanding and other options for managing the default button control in a form.<br />
        /// Note: For VB.NET 2002 or 2003, use the EnterSubmitsControl property to set this up and use the Control Object
        /// Resolver before referencing this control.
        /// </summary>
        [Category("Behavior")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 250)]
        [Description("EnterSubmitsControlID points to a button or control that will be clicked when Enter is pressed. It overrides TabOnEnterKey and the browser's default rules for clicking Enter, which goes to a default button.")]
        [Editor(typeof(ControlConnectionTypeEditor), typeof(UITypeEditor))]
        [DefaultValue("")]
        public virtual string EnterSubmitsControlID
        {
            get
            {
#pragma warning disable 0618
                return EnterSubmitsControlConnection.ControlID;
#pragma warning restore 0618
            }
            set
            {
#pragma warning disable 0618
                EnterSubmitsControlConnection.ControlID = value;
#pragma warning restore 0618
            }
        }
        /// <summary>
        /// Replaces the default button that is determined by the browser with the control
        /// identified in this property. 
        /// The browser determines the default button to be the one closest to where the user is working on the form and that is a submit button (its INPUT type is SUBMIT). That overrides the default printable button in the form.
        /// The printable button is normally the one closest to the top in the form, which is defined in ASP.NET by the DefaultButton property of the FORM.
        /// You might want something else to be the button clicked, especially the ASP.NET Button and LinkButton controls.
        /// Use the mode that's in this control to achieve that by selecting the control by its ID.
        /// Read the white paper *Default, Cancel or KeyClick Button Management* for better understanding and other options for managing the default button control in a form.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Control EnterSubmitsControl
        {
            get
            {
                return EnterSubmitsControlConnection.ControlInstance;
            }
            set
            {
                EnterSubmitsControlConnection.ControlInstance = value;
            }
        }
        /// <summary>
        /// Gets the ControlConnection that connects directly to the TextBox control and lets you
        /// manage its ID. Makes it easier to manage control resolvers that you add when using VB.NET 2002/2003.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ControlConnection EnterSubmitsControlConnection
        {
            get
            {
                if (fEnterSubmitsControlConnection == null)
                    fEnterSubmitsControlConnection = new ControlConnection(this, true, "EnterSubmitsControlID", null);
                return fEnterSubmitsControlConnection;
            }
        }
        #endregion
        #region ChangeMonitorGroups ---------------------------------------------------
        /// <summary>
        /// Registers the control to various group names with the ChangeMonitor. Pass a pipe-delimited list of group
        /// names or "*" to match all groups.
        /// </summary>
        [Category("Behavior")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 300)]
        [Description("When using the ChangeMonitor, the group name(s) defined here are marked changed when this control is edited. For multiple groups, use a pipe delimited list. For all groups, use \"*\".")]
        [DefaultValue("")]
        public virtual string ChangeMonitorGroups
        {
            get
            {
                return fChangeMonitorGroups;
            }
            set
            {
                fChangeMonitorGroups = value.Trim();
            }
        }
        #endregion
        #region OnChangeScript ---------------------------------------------------
        /// <summary>
        /// Define some JavaScript here to be executed whenever the control is edited.
        /// </summary>
        [Category("Behavior")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 400)]
        [Description("Client-side javascript code that will be invoked when the control is found to have changed.")]
        [DefaultValue("")]
        [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
        public virtual string OnChangeScript
        {
            get
            {
                return fOnChangeScript;
            }
            set
            {
                fOnChangeScript = value.Trim();
            }
        }
        #endregion


        #region TabAtMaxLength ---------------------------------------------------
        /// <summary>
        /// When true, if the field supports the MaxLength behavior, the cursor will move to the same the next field after 
        /// that maximum is reached.   When false, the cursor doesn't move until the
        /// user presses some keypress that causes the segment to tab.
        /// </summary>
        [Category("Tab Rules")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)]
        [Description("When true, segments with a MaxLength will tab to the next segment after the limit is reached.")]
        [DefaultValue(true)]
        public virtual bool TabAtMaxLength
        {
            get
            {
                return fTabAtMaxLength;
            }
            set
            {
                fTabAtMaxLength = value;
            }
        }
        #endregion
        #region TabByArrowKeys ---------------------------------------------------
        /// <summary>
        /// When the user types a left or right arrow key inside a field (not a button or select), and the presses or holds that key.
        /// - When the field is at the end of the data value and the user types a right arrow, focus moves to the next field.
        /// - When the field is at the beginning of the data value and the user types a left arrow, focus moves to the previous field.<br />
        /// When focus goes to the next or previous TextBox through this mechanism, the text is selected. Set TextSelectedOnFocus to false to prevent this.
        /// </summary>
        [Category("Tab Rules")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20)]
        [Description("Focus will move to the next segment when the user types a right arrow at the end of the current text. Focus will move to previous segment when the user types a left arrow at the start of the current text.")]
        [DefaultValue(true)]
        public virtual bool TabByArrowKeys
        {
            get
            {
                return fTabByArrowKeys;
            }
            set
            {
                fTabByArrowKeys = value;
            }
        }
        #endregion
        #region TabOnBackspace ---------------------------------------------------
        /// <summary>
        /// When true, focus moves to the previous fields less than in situations where the user typed
        /// Backspaces into an empty textbox.
        /// </summary>
        [Category("Tab Rules")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30)]
        [Description("Focus will move to the previous segment when the user types a backspace into an empty textbox.")]
        [DefaultValue(true)]
        public virtual bool TabOnBackspace
        {
            get
            {
                return fTabOnBackspace;
            }
            set
            {
                fTabOnBackspace = value;
            }
        }
        #endregion
        #region TabOnEnterKey, EnterSubmitsControl ---------------------------------------------------
        /// <summary>
        /// This controls how the TabOnEnterKey is handled by the segments.
        /// </summary>
        [Category("Tab Rules")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 40)]
        [Description("When true, hitting ENTER will tab to the next segment.")]
        [DefaultValue(false)]
        public virtual bool TabOnEnterKey
        {
            get
            {
                return fTabOnEnterKey;
            }
            set
            {
                fTabOnEnterKey = value;
            }
        }
        #endregion

        #region Text ---------------------------------------------------
        /// <summary>
        /// The text that defines the value of this control, which is rendered by the segments.
        /// This is where the segment data is stored.<br />
        /// On the server, this value is a combination of the values from Segment.Text and the visible FormattingTextBefore and
        /// FormattingTextAfter properties.
        /// </summary>
        [Bindable(true)]
        [DefaultValue("")]
        [Category("Data")]
        [Description("Gets and sets the text that is used by the segments. When getting, it joins the text. When setting, it splits the text using rules on each segment. It always includes the formatting from Segment.FormattingTextBefore and FormattingTextAfter properties.")]
        [TypeConverter(typeof(TypelessTypeConverter))]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 10)]
        [MergableProperty(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string Text
        {
            get
            {
                return JoinText(true);
            }
            set
            {
                SplitText(value, true);
            }
        }
        #endregion
        #region TextNoSeparators ---------------------------------------------------
        /// <summary>
        /// Sometimes you need to access the data without the separators and formatting text. This allows you to do that.
        /// </summary>
        [Bindable(true)]
        [Category("Data")]
        [TypeConverter(typeof(TypelessTypeConverter))]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 20)]
        [Description("Gets and sets the text that is used by the segments. When getting, it joins the text. When setting, it splits the text using rules on each segment. It never includes the formatting from Segment.FormattingTextBefore and FormattingTextAfter properties.")]
        [DefaultValue("")]
        [MergableProperty(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string TextNoSeparators
        {
            get
            {
                return JoinText(false);
            }
            set
            {
                SplitText(value, false);
            }
        }
        /// <summary>
        /// For use by validators that cannot look at multiple segments. The IValidateableControl.ControlToValidate is set to this control
        /// and the PreValidate method makes the property available for validation functions.
        /// What it returns is determined by the ValidatorsUse property.<br />
        /// The validator ControlToValidate property should reference this control, not a specific segment.
        /// Read the help on Validators - Using Multiple Segments to understand this better.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string ValidatorText
        {
            get
            {
                if (this.fValidatorsUse == ValidatorsUse.Text)
                    return Text;
                else
                    return TextNoSeparators;
            }
        }
        #endregion

        #region CssClass ---------------------------------------------------
        /// <summary>
        /// The css class that defines the border, background and padding once the user is
        /// finished with the text control. Uses the same properties as the TextBox so
        /// you can convert a TextBox to this control without changing the style
        /// sheet references.<br />
        /// You will need to include the file _DESv3/Styles/textboxes.css to see these styles.
        /// </summary>
        [DefaultValue("")]
        [Category("Appearance")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)]
        [Description("The Cascading Style Sheet for the appearance of the border and background color. A suggested value, 'DESTBMultiSegContainer', is in the TextBoxes.css file.")]
        public override string CssClass
        {
            get
            {
                return base.CssClass;
            }
            set
            {
                base.CssClass = value;
            }
        }
        #endregion
        #region SkinID ---------------------------------------------------
        /// <summary>
        /// When using ASP.NET Themes, this determines which theme to use and is necessary
        /// to get the 'Container' stylesheet to load.
        /// </summary>
        [Category("Appearance")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20)]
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
        #endregion
        #region EnableTheming ---------------------------------------------------
        /// <summary>
        /// When true, ASP.NET's themes engine will 
        /// Note: If you set the Page's StyleSheetTheme property, then certain properties
        /// used in this control will be ignored. However, the FontInfo defaults will be used.
        /// Do not use both StyleSheetTheme with EnableTheming - you'll get strange results,
        /// mostly because ASP.NET will favor one and the other will be ignored.
        /// </summary>
        [Category("Appearance")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30)]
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
        #endregion

        #region EnclosedBy ---------------------------------------------------
        /// <summary>
        /// Determines the HTML tag that encloses this control.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(MSDEEnclosedBy.SPAN)]
        [Description("Determines if this control is enclosed by a SPAN or DIV tag. ")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 80)]
        public virtual MSDEEnclosedBy EnclosedBy
        {
            get
            {
                return fEnclosedBy;
            }
            set
            {
                fEnclosedBy = value;
            }
        }
        #endregion
        #region Font ---------------------------------------------------
        /// <summary>
        /// The Font settings in this control don't affect the appearance of the textbox! The stylesheet class
        /// that you assign to this controls CssClass property defines the border and background they have, instead.
        /// </summary>
        [Category("Appearance")]
        [Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the font.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 100)]
        public override FontInfo Font
        {
            get
            {
                return base.Font;
            }
        }
        #endregion
        #region BackColor ---------------------------------------------------
        /// <summary>
        /// The BackColor and other property settings in this control don't affect the appearance of the textbox! The stylesheet class
        /// that you assign to this controls CssClass property defines the border and background they have.
        /// </summary>
        [Category("Appearance")]
        [Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the background color.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 110)]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        #endregion
        #region ForeColor ---------------------------------------------------
        /// <summary>
        /// The border and foreground properties settings in this control don't affect the appearance of the textbox! The stylesheet class
        /// that you assign to this controls CssClass or Style property defines the border and background and font color they have.
        /// </summary>
        [Category("Appearance")]
        [Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the font color.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 120)]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }
        #endregion
        #region BorderStyle ---------------------------------------------------
        /// <summary>
        /// The border and foreground properties settings in this control don't affect the appearance of the textbox! The stylesheet class
        /// that you assign to this controls CssClass or Style property defines the border and background and font color they have.
        /// </summary>
        [Category("Appearance")]
        [Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 130)]
        public override System.Web.UI.WebControls.BorderStyle BorderStyle
        {
            get
            {
                return base.BorderStyle;
            }
            set
            {
                base.BorderStyle = value;
            }
        }
        #endregion
        #region BorderColor ---------------------------------------------------
        /// <summary>
        /// The border and foreground properties settings in this control don't affect the appearance of the textbox! The stylesheet class
        /// that you assign to this controls CssClass or Style property defines the border and background and font color they have.
        /// </summary>
        [Category("Appearance")]
        [Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 140)]
        public override Color BorderColor
        {
            get
            {
                return base.BorderColor;
            }
            set
            {
                base.BorderColor = value;
            }
        }
        #endregion
        #region BorderWidth ---------------------------------------------------
        /// <summary>
        /// The border and foreground properties settings in this control don't affect the appearance of the textbox! The stylesheet class
        /// that you assign to this controls CssClass or Style property defines the border and background and font color they have.
        /// </summary>
        [Category("Appearance")]
        [Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 150)]
        public override Unit BorderWidth
        {
            get
            {
                return base.BorderWidth;
            }
            set
            {
                base.BorderWidth = value;
            }
        }
        #endregion

        #region Width ---------------------------------------------------
        /// <summary>
        /// Sets the size of the control.
        /// </summary>
        [Category("Layout")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)]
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
        #endregion
        #region Zero HEIGHT ---------------------------------------------------
        /// <summary>
        /// Sets the size of the control. 
        /// </summary>
        [Category("Layout")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 20)]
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
        #endregion

        #region SharedHintFormatterName ---------------------------------------------------
        /// <summary>
        /// Selects which pre-defined formatting style defined in Globals.Page.HintManager.SharedHintFormatterHints
        /// to use for rendering.
        /// </summary>
        [Category("Hint")]
        [DefaultValue("{DEFAULT}")]
        [Description("The Globals.Page.HintManager.SharedHintFormatters defines various ways to display a hint. Select the desired HintFormatter by using its name here or leave it at {DEFAULT} to use the value from HintManager.DefaultSharedHintFormatterName. If you want to create a HintFormatter specific to this control, set this to \"\" and edit the properties of LocalHintFormatter.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30)]
        public virtual string SharedHintFormatterName
        {
            get
            {
                return fSharedHintFormatterName;
            }
            set
            {
                fSharedHintFormatterName = value.Trim();
            }
        }
        protected string fSharedHintFormatterName = "{DEFAULT}";
        #endregion
        #region LocalHintFormatter ---------------------------------------------------
        /// <summary>
        /// Defines how hints will present this control.
        /// </summary>
        [NotifyParentProperty(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.Attribute)]
        [Category("Hint")]
        [Description("When none of the HintFormatters defined in HintManager.SharedHintFormatters is appropriate, use this HintFormatter. You must set SharedHintFormatterName to \"\" for this to be used.")]
        [TypeConverter(typeof(HintFormatterConverter))]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
        public HintFormatterInControls LocalHintFormatter
        {
            get
            {
                if (fLocalHintFormatter == null)
                    fLocalHintFormatter = new HintFormatterInControls( this );
                return fLocalHintFormatter;
            }
        }

        #region Obsolete4.0
        /// <summary>
        /// Obsolete in v4: Use the LocalHintFormatter.HiddenOnError instead. This property is still functional, but will be removed at a later date.
        /// With hints rendered using absolute positioning, there may be an error when the browser tries to position them if this property is false
        /// and the control is not visible. That error will cause all the hints to not be initialized and not be visible. 
        /// This property is true by default to prevent that error.
        /// </summary>
        [System.Obsolete("New property name: LocalHintFormatter.HiddenOnError. This name still works except in ASP.NET Declarative Syntax.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool HintHiddenOnError
        {
            get
            {
                return this.LocalHintFormatter.HiddenOnError;
            }
            set
            {
                this.LocalHintFormatter.HiddenOnError = value;
            }
        }
        /// <summary>
        /// Obsolete in v4: Use the LocalHintFormatter.InStatusBar instead. This property is still functional, but will be removed at a later date.
        /// Causes hints to use the browser's status bar. This doesn't work on
        /// Netscape 6 or IE 5 for the Mac. Set ToolTip to blank if you use this.
        /// </summary>
        [System.Obsolete("New property name: LocalHintFormatter.InStatusBar. This name still works except in ASP.NET Declarative Syntax.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool HintInStatusBar
        {
            get
            {
                return this.LocalHintFormatter.InStatusBar;
            }
            set
            {
                this.LocalHintFormatter.InStatusBar = value;
            }
        }
        /// <summary>
        /// Obsolete in v4: Use LocalHintFormatter.InToolTip instead. This property is still functional, but will be removed at a later date.
        /// When true hint's text is recorded in a popup tooltip. The ToolTip
        /// property can be used to supply text for the ToolTip.<br />
        /// When both InToolTip and InToolTip can be set to true. The result is
        /// that you get two hints. Either ToolTip or Hint requires a value, so if
        /// you assign the same string to both of them, you'll have both types of hints.
        /// </summary>
        [System.Obsolete("New property name: LocalHintFormatter.InToolTip. This name still works except in ASP.NET Declarative Syntax.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool HintInToolTip
        {
            get
            {
                return this.LocalHintFormatter.InToolTip;
            }
            set
            {
                this.LocalHintFormatter.InToolTip = value;
            }
        }
        /// <summary>
        /// Obsolete in v4: Use the LocalHintFormatter.DisplayMode instead. This property is still functional, but will be removed at a later date.
        /// Determines how the hint is displayed:
        /// * PopupVisible - displays the hint in a popup window next to the parent control.
        /// * PopupInvisible - does not display the hint, instead its generated so other code that sets nothing on the web page can have hints.
        /// </summary>
        [System.Obsolete("New property name: LocalHintFormatter.DisplayMode. This name still works except in ASP.NET Declarative Syntax.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public virtual HintDisplayMode HintDisplayMode
        {
            get
            {
                return this.LocalHintFormatter.DisplayMode;
            }
            set
            {
                this.LocalHintFormatter.DisplayMode = value;
            }
        }
        /// <summary>
        /// Obsolete in v4: Use the LocalHintFormatter.HintControlID instead. This property is still functional, but will be removed at a later date.
        /// Specifies the control's ID that will display all of the Hints. Set this to a LABEL tag to get an unstyled placement that the user
        /// can locate to see the hint. Set to blank to make all controls appear next to the control that they describe.
        /// </summary>
        [System.Obsolete("New property name: LocalHintFormatter.HintControlID. This name still works except in ASP.NET Declarative Syntax.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public virtual string HintControlID
        {
            get
            {
                return this.LocalHintFormatter.HintControlID;
            }
            set
            {
                this.LocalHintFormatter.HintControlID = value;
            }
        }
        /// <summary>
        /// Obsolete in v4: Use the LocalHintFormatter.HintControl instead. This property is still functional, but will be removed at a later date.
        /// HintControl will set the HintControlID property to the clientID of this control provided it supports the INamingContainer interface.
        /// </summary>
        [System.Obsolete("New property name: LocalHintFormatter.HintControl. This name still works except in ASP.NET Declarative Syntax.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Control HintControl
        {
            get
            {
                return this.LocalHintFormatter.HintControl;
            }
            set
            {
                this.LocalHintFormatter.HintControl = value;
            }
        }
        /// <summary>
        /// Obsolete in v4: Use the LocalHintFormatter.FormatterFunctionName instead. This property is still functional, but will be removed at a later date.
        /// Only used when HintDisplayMode is set to Custom. Define the name of a JavaScript Function
        /// that will take the control ID and hint text as parameters: function (CtlID:String, Text:String).
        /// Pass a null value to get a blank property value.
        /// </summary>
        [System.Obsolete("New property name: LocalHintFormatter.FormatterFunctionName. This name still works except in ASP.NET Declarative Syntax.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public virtual string HintCustomFunctionName
        {
            get
            {
                return this.LocalHintFormatter.FormatterFunctionName;
            }
            set
            {
                this.LocalHintFormatter.FormatterFunctionName = value;
            }
        }
        #endregion
        #endregion

        #region TabIndex ---------------------------------------------------
        /// <summary>
        /// The tab index of the TextBox.
        /// </summary>
        [Category("Accessibility")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
        public override System.Int16 TabIndex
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
        #endregion
        #region Accesskey ---------------------------------------------------
        ///<summary>
        /// The access key for the control.
        ///</summary>
        [Category("Accessibility")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 120)]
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


        #endregion
        #endregion

        #region Virtual Properties and Special Getters
        /// <summary>
        /// Determines the HTML tag name that encloses the control when rendered.
        /// </summary>
        protected override string TagName
        {
            get
            {
                if (this.fEnclosedBy == MSDEEnclosedBy.DIV)
                    return "div";
                else
                    return "span";
            }
        }
        /// <summary>
        /// Determines the HTML tag name that encloses the control when rendered.
        /// </summary>
        protected override System.Web.UI.HtmlTextWriterTag TagKey
        {
            get
            {
                if (this.fEnclosedBy == MSDEEnclosedBy.DIV)
                    return HtmlTextWriterTag.Div;
                else
                    return HtmlTextWriterTag.Span;
            }
        }

        /// <summary>
        /// Determines if the control's value is valid.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsValid 
        {
            get
            {
                // within each segment, if
                //    one segment is not empty, the whole control isn't empty
                //    one segment is not valid, the whole control isn't valid

                bool lEmpty = true;
                bool lValid = true;
                foreach (BaseSegment s in fSegments)
                {
                    if (s.Visible)
                    {
                        // Only visible segments take part; hidden segments never affect emptiness
                        // or validity.
                        if (lEmpty && !s.IsEmpty) lEmpty = false;
                        if (lValid && !s.IsValid) 
                        {
                            lValid = false;
                            // The loop stops early only when a segment is both invalid and known
                            // to be non-empty, because at that point the result cannot change;
                            // otherwise it keeps scanning in case a later segment makes the
                            // control non-empty.
                            if (!lEmpty)
                                break;
                        }
                    }
                }
                // An invalid but entirely empty control is reported as valid, which leaves the
                // required-value rule to a separate validator. For example, a control whose only
                // visible segment is empty and invalid returns true, while one with a filled
                // segment and an invalid segment returns false.
                if (!lValid)
                    return lEmpty;
                else
                    return true;

            }
        }
        /// <summary>
        /// Determines if the control is empty.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsEmpty
        {
            get
            {
                foreach (BaseSegment s in fSegments)
                {
                    if (s.Visible)
                    {
                        if (!s.IsEmpty)
                            return false;
                    }
                }
                // When there are no visible segments at all, the control counts as empty.
                return true;
            }
        }
        #endregion

        #region ToolTip
        ///<summary>
        /// The HTML Tip for this element. Uses the special technique for popup DIV tips when 
        /// in HintDisplayMode.PopupVisible - otherwise uses existing HTML attribute
        /// to display a tip, which is implemented differently by each browser.
        /// When using ASP.NET v2 or another framework using ASP.NET 1.1 templates, 
        /// you can also use the optional STYLE tag, MODIFIEDPOPUPSTYLE. See the documentation
        /// for more information. Current stylesheet: DESForms_Tooltip
        ///</summary>
        [Category("Appearance")]
        [Description("Tooltip for this control.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 60)]
        [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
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
        #endregion

        #region ToolTipLookupID
        /// <summary>
        /// To use rather than ToolTip, the value for this property is used as a key to look up the value of ToolTip.
        /// The string is looked up from resource files, the DB, files or using the StringLookup event. The underlying
        /// code uses the StringLookup.StringIDLookup and the group: Hint.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue("")]
        [Description("Alternative to ToolTip used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: Hint")]
        [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 65)]
        public virtual string ToolTipLookupID
        {
            get
            {
                return fToolTipLookupID;
            }
            set
            {
                fToolTipLookupID = value;
            }
        }
        /// <summary>
        /// Returns the looked up ToolTip when ToolTipLookupID is set. Otherwise it gets ToolTip.
        /// ToolTip is the default value looked up.
        /// </summary>
        protected internal virtual string GetLookedUpToolTip()
        {
            // The looked-up tooltip is cached after the first call, so later changes to ToolTip or
            // ToolTipLookupID within the same request are not seen.
            if ( fLookedupToolTip == null )
                fLookedupToolTip = StringLookup.StringIDLookup(ToolTipLookupID, ToolTip, StringLookup.StringLookupGroup.Hints);

            return fLookedupToolTip;
        }
        #endregion
        #region ToolTipUsesPopupViewName
        /// <summary>
        /// When the value of ToolTip or ToolTipLookupID is displayed in a tooltip or hint, it can be displayed using a PopupView.
        /// This property defines that PopupView.
        /// </summary>
        [NotifyParentProperty(true)]
        [Category("Appearance")]
        [DefaultValue("{DEFAULT}")]
        [Description("When using a tooltip and you want the standard tooltip replaced by a PopupView, this determines which globally defined PopupView is used. Specify the name, \"\" to use the standard tooltip, or \"{DEFAULT}\" to select the name defined globally in DefaultToolTipPopupViewName. Tooltips are only converted to PopupViews based on the HintManager.EnableToolTipsUsePopupViews property.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 67)]
        [Editor(typeof(HintPopupViewTypeEditor), typeof(UITypeEditor))]
        public virtual string ToolTipUsesPopupViewName
        {
            get
            {
                return this.fToolTipUsesPopupViewName;
            }
            set
            {
                this.fToolTipUsesPopupViewName = value.Trim();
            }
        }
        #endregion
        #region Events ---------------------------------------------------
        /// <summary>
        /// When meeting all the requirements above, OnTextChanged gets called during post back so you can update your data sources.
        /// </summary>
        public event System.EventHandler TextChanged;
        #endregion
        #region Overridden Page Process ---------------------------------------------------
        /// <summary>
        /// Registers for control state and, on post back, initializes the data entry control of each segment.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            // Control state carries the original text that OnLoad compares against to raise
            // TextChanged, and it keeps working even when view state is turned off.
            Page.RegisterRequiresControlState(this);
            if (Page.IsPostBack)
            {
                // There's a problem with DropDownLists. The OnChange script started to modify
                // their .value even before the control set the selectedIndex (via the
                // LoadPostData process which is after the Pre-Render Event). That was jamming
                // up its processing. Once selectedIndex is set, .value is set to selectedIndex's
                // value. So must initialize on INIT event, but after the OnInit processing
                // so the properties are set.
                foreach (BaseSegment s in fSegments)
                {
                    // This runs before base.OnInit so that the segments' data entry controls exist
                    // before post data is loaded; the reason is given in the comment above.
                    s.InitDataEntryControl();
                }
            }
            base.OnInit(e);
        }
     #endregion

        #region OnDataBinding, OnLoad, OnPreRender & OnRender Page Events ---------------------------------------------------
       /// <summary>
        /// Data binds each visible segment.
        /// </summary>
        protected override void OnDataBinding(EventArgs e)
        {
            base.OnDataBinding(e);
            foreach (BaseSegment sg in fSegments)
            {
                if (sg.Visible) sg.DataBind();
            }
        }
        
        /// <summary>
        /// Processes data during post back including catching if the value of
        /// the control has changed.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            foreach (BaseSegment sg in fSegments)
            {
                if (sg.Visible) sg.OnLoad();
            }

            // detect change
            if (!fInDesignModeB && Page.IsPostBack && TextChanged != null && fOrigText != this.Text)
                OnTextChanged(EventArgs.Empty);
        }
        

        /// <summary>
        /// Performs pre-rendering steps of registering for scripts, setting attributes,
        /// etc. that the framework only allows before displaying the control.
        /// Note: A control can "decide" to not render if all segements are hidden, but
        /// haven't "decided" to hide itself.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            DESPage Page = Globals.Page;
            Page.RequiresTextBoxesControls();

            // When no segment is visible, the control hides itself and skips all script and style
            // registration. In design mode this step is skipped so the designer always draws
            // something.
            if (!fInDesignModeB && GetNextVisibleSegment(0) == null)
            {
                this.Visible = false;
                return;
            }

			Page.StyleSheetManager.Include(StyleSheetFiles.TextBoxes);

            if ( ! fInDesignModeB )
                CssClass = StyleSheetManager.PrepCssClassForBrowser(CssClass, this, Page);

            // Must detect if we're in an AJAX update before rendering
            if (System.Web.HttpContext.Current != null)
                Page.AJAXManager.ControlInAJAXUpdate(this);

            // A DIV wrapper is given an inline-style display so it lines up in text flow like the
            // SPAN wrapper; "inherit" is used when the browser reports no value.
            if (this.EnclosedBy == MSDEEnclosedBy.DIV)
                this.Style.Add("display", Page.Browser.MakeTableInlineUsingDisplayStyle.Length > 0 ? Page.Browser.MakeTableInlineUsingDisplayStyle : "inherit");
            this.Style.Add("vertical-align", "text-bottom");
            if (Page.Browser.MakeWhiteSpaceNoWrapValue.Length > 0)
                this.Style.Add("white-space", Page.Browser.MakeWhiteSpaceNoWrapValue);

            if (Page.Browser.AppleWebKit)
            {
                // Safari does not handle the horizontal line correctly.
                Style.Add("padding-top", "6px");
                Style.Add("padding-bottom", "1px");
            }

            // Segments are prerendered before the table container check below, which reads their
            // state.
            foreach (BaseSegment sg in fSegments)
                sg.PreRender();

            bool UsesTableContainer;
            // Widgets render on top of the segments with both Safari and Opera. 
            // If segments render without TABLE tags, then the height of the segments define
            // the height of the MSDE. On Safari and Opera, the tall widget increases the height of the segmentst
            // and slips over the top of the first segment (which uses a TABLE tag).
            // Solution: for Safari and Opera, create a TABLE tag in all the segments. 
            if ( Page.Browser.OperaPresto || Page.Browser.AppleWebKit ) {
                UsesTableContainer = false;
                foreach (BaseSegment sg in fSegments)
                {
                    if (sg.UsesTableContainer())
                    {
                        UsesTableContainer = true;
                        break;
                    }
                }
                // Once any segment uses a table container, every segment gets one, so that all
                // segments size alike on these browsers.
                if (UsesTableContainer == true)
                    foreach (BaseSegment sg in fSegments)
                    {
                        if (!sg.UsesTableContainer())
                            sg.AddTableContainer();
                    }
            }

            if ( ! fInDesignModeB )
            {
                
                // TabIndex on the wrapper is forced to 0; tab order among the segments is handled
                // by client script.
                TabIndex = 0; // intentionally disable because segments handle this
                // differently using script

                if (!fInDesignModeB && Page.Browser.SupportsJavaScript1_2 && Page.JavaScriptEnabled)
                {
                    Page.RegisterWithPage();

                    AJAXManager mgr = AJAXManager.Current;

                    // Prepare scripts that create each segment
                    ScriptBuilder lInitScript = new ScriptBuilder();
                    // During an AJAX callback the init data is built as a bare array and handed to
                    // the AJAX manager. On a full page load it becomes a DES_InitMSDE call that is
                    // emitted as a startup script.
                    if (mgr.InCallback)
                    {
                        fInitMSDEScript = lInitScript;
                        lInitScript.StartArray();
                    }
                    else
                        lInitScript.StartFunction("DES_InitMSDE");

                    lInitScript.RegisterValue(this.ClientID);
                    lInitScript.StartArray();

                    // Only visible segments are sent to the client, so the client-side segment
                    // order is the visible order.
                    foreach (BaseSegment sg in fSegments)
                        if (sg.Visible)
                            sg.DefineJavascript(lInitScript);

                    // The first end closes the segment array, and the second closes the outer
                    // function call or array that was opened above.
                    lInitScript.EndElement();
                    // extra end for multisegmentdataentry
                    lInitScript.EndElement();

                    if (mgr.InCallback)
                    {
                        if ( mgr.ControlInAJAXUpdate( this ) )
                            mgr.AddScriptToCallback(this, lInitScript, ScriptFunction.DES_InitMSDE, AJAXManager.cInitMSDEOrder);
                    }
                    else 
                    {
                        Page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Common);
                        Page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.MultiSegmentDataEntry);
                        Page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.TextBoxes); // uses the widgets
                        Page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.GroupedOnChange);
                        Page.ClientScripts.RegisterStartupScript(this.UniqueID + "_Init", lInitScript.GetScript(), true, -1);
                    }
                    if (fOnChangeScript.Length > 0 || fAutoPostBack == true)
                    {
                        string lScriptText = OnChangeScript;
                        if (fAutoPostBack == true)
                        {
                            // The validation guard is placed in front of the postback call, so
                            // that a failed DES_ValMSDE suppresses the postback statement that
                            // follows.
                            if ( fAutoPostBackValidates == true )
                                lScriptText += "if (DES_ValMSDE('" + this.ClientID + "'))";
                            
                            // Telerik RadAJAX posts back through its own API
                            if ( mgr.ControlInAJAXUpdate( this) &&
                                mgr.fFrameworkName == AJAXFrameworkName.TelerikRadAJAX)
                                lScriptText += AJAXManager.Current.fRadAJAXClientID + ".AjaxRequestWithTarget('" + this.UniqueID + "','');";
                            else
                                lScriptText += this.Page.ClientScript.GetPostBackEventReference(this, "") + ";";
                        }
                        if (mgr.InCallback)
                        {
                            if ( mgr.ControlInAJAXUpdate( this ) )
                            {
                                fAutoPostBackScript = new ScriptBuilder();
                                fAutoPostBackScript.StartArray();
                                fAutoPostBackScript.RegisterValue(this.ClientID);
                                fAutoPostBackScript.RegisterValue(lScriptText);
                                // extra end for initializing the setting
                                fAutoPostBackScript.EndElement();
                                mgr.AddScriptToCallback(this, fAutoPostBackScript, ScriptFunction.DES_GOCInitCstmOC, 25);
                            }
                        }
                        else
                        {
                            // Single quotes are escaped because the script is embedded as a
                            // single-quoted string literal passed to new Function.
                            lScriptText = "DES_GOCInitCstmOC('" + this.ClientID + "',new Function('" +
                                lScriptText.Replace("'", "\\'") + "'));\n";
                            Page.ClientScripts.RegisterStartupScript(this.UniqueID + "_OnChange", lScriptText, true, 2);
                        }
                    }

                    if (this.EnterSubmitsControl != null)
                    {
                        // The value 13 is the Enter key code, which sends Enter to the chosen
                        // control.
                        Page.RegisterKeyClicksControl(this, this.EnterSubmitsControl, 13, true);
                    }

                    Page.ChangeMonitor.RegisterForChanges(this, ChangeMonitorGroups);
                }
            }
        }
         /// <summary>
        /// OnRender is used to signal the AJAXManager to output scripts and connection information after all controls
        /// have finished setting up for rendering.
        /// </summary>
        /// <param name="pWriter"></param>
        protected override void Render(HtmlTextWriter pWriter)
        {
            base.Render(pWriter);
            if ( System.Web.HttpContext.Current != null )
                AJAXManager.Current.OutputScriptsFromRender(this, pWriter);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Takes a string, splits it up based on the Segments and their FormattingText properties.
        /// </summary>
        /// <param name="pValue">The string to split.</param>
        /// <param name="pUseSeparators">When true, must expect pValue to include FormattingTextBefore and FormattingTextAfter.
        /// If false, pValue must include only the user's text.
        /// </param>
        public virtual void SplitText(string pValue, bool pUseSeparators)
        {
            // Each visible segment consumes its part of the string and returns the rest for the
            // next segment, so segment order decides how the text is split. The pUseSeparators
            // argument is not passed to the segments here.
            foreach (BaseSegment sg in this.fSegments)
                if (sg.Visible)
                    pValue = sg.SetValue(pValue);
        }
        /// <summary>
        /// Takes the values of every segment and blends it into one string.
        /// </summary>
        /// <param name="pUseSeparators">True, include the FormattingTextBefore and FormattingTextAfter. False, only includes the user's text.</param>
        /// <returns></returns>
        public virtual string JoinText(bool pUseSeparators)
        {
            // An empty control yields "" even when separators are requested, so formatting text is
            // never returned on its own.
            if ( this.IsEmpty ) 
                return "";
            string lVal = "";
            foreach (BaseSegment sg in this.fSegments)
                if ( sg.Visible )
                    lVal += sg.GetValue( pUseSeparators );

            return lVal;
        }
        /// <summary>
        /// Retrieves the segment starting at pSegmentNumber that is visible.
        /// If it returns null, there are no more visible segments.
        /// </summary>
        /// <param name="pSegmentNumber">Defines the segment to start looking in the Segments property. Starts at 0.</param>
        /// <returns></returns>
        public BaseSegment GetNextVisibleSegment(int pSegmentNumber)
        {
            // Negative start indexes are rejected; a start index at or past Count returns null.
            if ( pSegmentNumber < 0 )
                throw new ArgumentException("Called GetNextVisibleSegment with a value less than 0.", "pSegmentNumber");

            for (int i = pSegmentNumber; i < fSegments.Count; i++ )
            {
                BaseSegment sg = (BaseSegment)fSegments[i];
                if ( sg.Visible )
                    return sg;
            }
            return null;
        }
        /// <summary>
        /// Returns the JavaScript necessary to emit a script block that puts the control in the empty state.
        /// </summary>
        /// <param name="pValidate">Pass true to Validate the Control after clearing it.</param>
        /// <returns></returns>
        public virtual string GetClearScript(bool pValidate)
        {
            string lRetCode = "DES_ClearMSDE('" + this.ClientID + "');";
            if (pValidate)
                lRetCode += "DES_ValMSDE('" + this.ClientID + "');";
            return lRetCode;
        }
        /// <summary>
        /// Returns the JavaScript necessary to emit a script block that sets the updated data value into the textboxes
        /// and related controls.
        /// </summary>
        /// <param name="pValidate">Pass true to Validate the Control after clearing it.</param>
        /// <returns></returns>
        public virtual string GetRestoreScript(bool pValidate)
        {
            string lRetCode = "DES_RestoreMSDE('" + this.ClientID + "');";
            if (pValidate)
                lRetCode += "DES_ValMSDE('" + this.ClientID + "');";
            return lRetCode;
        }
        /// <summary>
        /// Returns the JavaScript necessary to emit a script block that sets the data value into the data store
        /// from the updated textbox and related controls. You need to be peforming some server action so the 
        /// form is submitted. At the moment the form is submitted, call GetSaveScript.
        /// </summary>
        /// <returns></returns>
        public virtual string GetSaveScript()
        {
            return "DES_SaveMSDE('" + this.ClientID + "');";
        }
        /// <summary>
        /// Returns the JavaScript necessay to emit a script that validates the control. Example: OnClick="eval(TextBox.GetValidateScript())" works nicely.
        /// </summary>
        /// <returns></returns>
        public virtual string GetValidateScript()
        {
            return "DES_ValMSDE('" + this.ClientID + "')";
        }
        /// <summary>
        /// Called by the designer to cause the control to render without necessary children.
        /// </summary>
        public virtual void RenderAtDesignTime()
        {
            try
            {
                this.fInDesignModeB = true;
                // The children are rebuilt on every design-time render. Child indexes start at 1
                // and rise by one for each segment in list order.
                this.Controls.Clear();
                int lCurrentChildIndex = 1;
                foreach ( BaseSegment sg in fSegments ) {
                    sg.AttachToParent( this, lCurrentChildIndex );
                    lCurrentChildIndex++;
                }
                this.OnPreRender( EventArgs.Empty );
            }
            finally
            {
                // Design mode is always reset, even if prerendering throws, so that runtime paths
                // are not left skipping their work.
                this.fInDesignModeB = false;
            }
        }
        #endregion

        #region IViewState / IViewStateMgr
        protected ViewStateMgr fViewStateMgr = null;
        #region ViewStateMgr ---------------------------------------------------
        /// <summary>
        /// Allows a DES control to participate in view state while being contained by another
        /// control that does not support IViewState.
        /// Lower level containers like DataGrid and Repeater can't know
        /// to turn view state on/off for the controls its rendering.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual ViewStateMgr ViewStateMgr
        {
            get
            {
                if (fViewStateMgr == null)
                    fViewStateMgr = new ViewStateMgr(this, this.ViewState);
                return fViewStateMgr;
            }
        }
        #endregion
        #region Control State ---------------------------------------------------
        /// <summary>
        /// Looks for the value of control state, loaded from the ASPX page.
        /// </summary>
        protected override void LoadControlState(object pState)
        {
            // Any state that is not a string is ignored, and fOrigText keeps its default of "".
            if (pState != null && pState is string)
                fOrigText = (string)pState;
        }
        /// <summary>
        /// Saves the control state to the ASPX page for retrieval the next postback
        /// </summary>
        protected override object SaveControlState()
        {
            // Text is stored only when a TextChanged handler exists; otherwise null is saved and
            // no change detection happens on the next postback.
            if (TextChanged != null)
                return Text;
            else 
                return null;
        }
        #endregion

        #region View state
        protected override void LoadViewState(object pSavedState)
        {
            // Called at the time ViewState is being applied to the page.

            // pSavedState may be null - its a string otherwise.
            base.LoadViewState(this.ViewStateMgr.LoadViewState(pSavedState));

            // When put inside a control like ComboBox, Repeater or DataList,
            // the composite control has view state turned off, so that
            // the controls inside it never get their local view state posted back.
            // However, we want to take advantage of the Text property which needs
            // certain view state elements to work. For those situations,
            // we save the value of Text in ViewStateMgr and process it here.
            // These 4 lines of code allow us to set the values of segments and other properties when necessary.
            if (ViewStateMgr.ViewState["SavedText"] != null)
            {
                this.Text = ViewStateMgr.ViewState["SavedText"].ToString();
                // The entry is removed after it is applied, so a later save does not carry stale
                // text forward.
                ViewStateMgr.ViewState.Remove("SavedText");
            }
        }
        protected override object SaveViewState()
        {
            // Called at the time the ViewState is being saved before being serialized into the page.

            if (Visible == false)
                // When put inside a control like ComboBox, Repeater or DataList,
                // the composite control has view state turned off, so that
                // the controls inside it never get their local view state posted back.
                // However, we want to take advantage of the Text property which needs
                // certain view state elements to work. For those situations,
                // we save the value of Text in ViewStateMgr and process it in
                // LoadViewState.
                ViewStateMgr.ViewState["SavedText"] = this.Text;
            // The text is saved only while the control is hidden, which lets it be restored
            // through ViewStateMgr later.
            return this.ViewStateMgr.SaveViewState(base.SaveViewState());
        }
        #endregion
        #endregion


        // ********************************* PRIVATE *********************************************
        #region Events
        protected virtual void OnTextChanged(EventArgs pE)
        {
            if (TextChanged != null)
                TextChanged(this, pE);
        }
        #endregion


       
         #region IControlSupportsAJAXPanels,
        /// <summary>
        /// Call this recurively with the control's count = 0 to set all the child controls to be part of an AJAX Panel.
        /// </summary>
        public virtual void SetChildrenInAJAXUpdate()
        {
        }
        #endregion

        #region IControlSupportsAJAXPanels,  
        /// <summary>
        /// Returns a collection of IControlSupportsAJAXPanels for this control.
        /// </summary>
        public virtual void GetConnectedControls(UniqueControls pControls)
        {
        }
        #endregion

        #region Implementation - IControlSupportsAJAXPanels
        private InAJAXUpdateModified fInAJAXUpdateModified;
        /// <summary>
        /// Used by the RecordRewriteClientScript to determine whether it needs to re-edit the
        /// client-side script of this control.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
        public InAJAXUpdateModified InAJAXUpdateModified
        {
            get { return this.fInAJAXUpdateModified; }
            set { this.fInAJAXUpdateModified = value; }
        }
        #endregion

        #region Implementation - IGetThirdPartyControlDef
        /// <summary>
        /// Validators and other third-party code treat this control like a TextBox that reads its
        /// value from ValidatorText.
        /// </summary>
        private static ThirdPartyControlDef fThirdPartyControlDef = new ThirdPartyControlDef( typeof(TextBox), typeof( MultiSegmentDataEntry ).FullName, "ValidatorText" );
        public virtual ThirdPartyControlDef GetThirdPartyControlDef()
        {
            return fThirdPartyControlDef;
        }
        #endregion

        #region Implementation - IGetThirdPartyControlClientSideDef
        private static ThirdPartyControlClientSideDef fThirdPartyControlClientSideDef = 
                new ThirdPartyControlClientSideDef("", "[DES_GetChildMSDE]", "[DES_GetTextMSDE]", 
                    "", "", "", "");
        public virtual ThirdPartyControlClientSideDef GetThirdPartyControlClientSideDef()
        {
            return fThirdPartyControlClientSideDef;
        }
        #endregion
        #region Implementation - IExpandedPropertiesEditor
        public virtual ExpandedPropertiesEditorForm.ControlDescription GetExpandedPropertiesDescription()
        {
            return new ExpandedPropertiesEditorForm.ControlDescription( this.GetType().Name, "Textbox_Icon" );
        }
        #endregion
        #region Implementation - IRenderOnDemand
        public void RenderOnDemand(HtmlTextWriter pWriter)
        {
            this.EnsureChildControls();
            // Prerendering is forced here because on-demand rendering happens outside the normal
            // page lifecycle, so scripts and styles would otherwise never be registered.
            this.OnPreRender(EventArgs.Empty);
            this.RenderControl(pWriter);
        }
        #endregion

        #region Private fields

        internal bool fInDesignModeB;
        internal bool fVisibleEdited;
        protected SegmentList fSegments = null;
        protected string fChangeMonitorGroups = "";
        protected bool fAutoPostBack = false;
        protected bool fAutoPostBackValidates = true;
        protected string fOnChangeScript = "";
        protected bool fTabAtMaxLength = true;
        protected bool fTabByArrowKeys = true;
        protected bool fTabOnBackspace = true;
        protected ControlConnection fEnterSubmitsControlConnection;
        protected bool fTabOnEnterKey = false;
        protected bool fInAJAXUpdate = false;
        protected MSDEEnclosedBy fEnclosedBy = MSDEEnclosedBy.SPAN;
        protected HintFormatterInControls fLocalHintFormatter;
        protected string fToolTipUsesPopupViewName = "{DEFAULT}";
        protected string fToolTipLookupID = "";
        protected ValidatorsUse fValidatorsUse = ValidatorsUse.Text;
        protected string fLookedupToolTip = null;
        protected string fOrigText = "";
        private ScriptBuilder fInitMSDEScript = null;
        private ScriptBuilder fAutoPostBackScript = null;
        #endregion

    }
}
