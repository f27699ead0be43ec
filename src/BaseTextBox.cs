using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Drawing;

namespace GarlaNia.DES {
  /// <summary>
  /// The shared code used by BaseValidatingTextBox, FilteredTextBox, NumericTextBox.
  /// and TextBoxOfType.
  /// </summary>
  [CategoryOrder("Control ID|Editing|Behavior|Appearance|Layout|Data|AutoPostBack|Value When Blank|ToolTip|Hint|Tab Rules|Client Side Functions|Accessibility")]
  [Designer( typeof(GarlaNia.DES.BaseTextBoxDesigner) ) ]
  public abstract class BaseTextBox : System.Web.UI.WebControls.TextBox, IControlSupportsAJAXPanels, IControlRequiresPreLoadInAJAX, IRenderAtDesignTime,
                                      IExpandedPropertiesEditor, INamingObject, IRenderOnDemand, IVisibleEdited, IViewStateMgr,
                                      ISupportsHints {

    protected bool fInDesignModeB;
    protected bool fInRenderAtDesignTimeB;
    protected DESPage fDESPage;
    protected bool fInAJAXUpdate;
    protected bool fPreLoadedForAJAX;
    internal bool fVisibleEdited;

    protected ViewStateMgr fViewStateMgr;

    protected ConvertCase fConvertCase;
    protected bool fDisableAutoComplete;
    protected bool fDisablePaste;

    protected ControlConnection fEnterSubmitsControlConnection;

    protected TextAlign fTextAlign;

    protected string fChangeMonitorGroups = "";


    protected ControlConnection fNextControlConnection;
    protected ControlConnection fPreviousControlConnection;
    protected bool fTabAtMaxLength = true;
    protected bool fTabByArrowKeys = true;
    protected bool fTabOnBackspace;
    protected bool fTabOnEnterKey;
    protected string fTabOnTheseKeys = "";
    protected string fValueWhenBlank = "";
    protected string fValueWhenBlankCssClass = "";
    protected string fCustomKeyDownFunctionName = "";
    protected string fCustomKeyPressFunctionName = "";


    protected string fToolTipLookupID = "";
    protected string fToolTipUsesPopupViewName = "{DEFAULT}";
    protected string fLookedupToolTip;

    protected bool fAutoPostBackValidates = true;
    // only applicable in AJAX updates
    protected bool fAutoPostBackTracksFocus;


    protected string fHint = "";
    protected string fHintLookupID = "";
    protected string fLookedupHint;
    protected string fHintHelp = "";
    protected string fHintHelpLookupID = "";
    protected string fLookedupHintHelp;

    protected string fSharedHintFormatterName = "{DEFAULT}";
    protected HintFormatterInControls fLocalHintFormatter;
    private bool fTextPropertyCleanedup;

    internal bool fRanOnPreRender;

    protected ScriptBuilder fAutoPostBackCode;
    protected ScriptBuilder fInitHintObject;

    private int fCanOutputClientSideScripts;
    private InAJAXUpdateModified fInAJAXUpdateModified;

    public BaseTextBox() {
      // This is true at design time, when no request context exists. The value is fixed at
      // construction.
      fInDesignModeB = (HttpContext.Current == null);
    }

    [Category("Control ID"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 0)]
    public override string ID {
      get { return base.ID; }
      set { base.ID = value; }
    }


    /// <summary>
    /// Indicates if the control is programmed to update under AJAX or not.
    /// </summary>
    [Category("Behavior"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 1),
    Description("When true, the TextBox will be part of a block of HTML that is being updated by an AJAX callback."),
    DefaultValue(false)]
    public virtual bool InAJAXUpdate {
      get { return fInAJAXUpdate; }
      set {
        fInAJAXUpdate = value;
      }
    }

    public virtual void PreLoadForAJAX() {
      PreLoadedForAJAX = true;
      // Visible is forced to true so that the Visible property gets written into ViewState, and
      // InAJAXUpdate marks the control as part of the callback region.
      Visible = true;  // force it on to assure ViewState encrypts the 
      //    Visible property
      InAJAXUpdate = true;

      if (ProductLicensing.InteractivePagesFound) {
        AJAXManager.PreregisterForAJAX(GarlaNia.DES.AJAXManager.FeatureList.Hints);
      }

      if (AutoPostBack) {
        AJAXManager.PreregisterForAJAX(GarlaNia.DES.AJAXManager.FeatureList.AutoPostBack);
      }
    }

    /// <summary>
    /// A control that is not loaded can't provide view state information.  This
    /// StateMgr will get the properties from the Application State and place them
    /// into View State.  This property is set internally when PreLoadForAJAX is called.
    /// 
    /// </summary>
    [Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool PreLoadedForAJAX {
      get { return fPreLoadedForAJAX; }
      set { fPreLoadedForAJAX = value; }
    }

    /// <summary>
    /// Indicates if the control is visible or not
    /// </summary>
    [Category("Behavior"), OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)]
    public override bool Visible {
      get { return base.Visible; }
      set {
        base.Visible = value;
        // The flag is set only once view state tracking has started and the value actually took.
        // Changes made during declarative setup are not marked as edits.
        if (IsTrackingViewState && base.Visible == value) {
          fVisibleEdited = true;
        }
      }
    }

    /// <summary>
    /// INTERNAL!
    /// 
    /// This exposes the flag that determines if Visible was changed, so it can be
    /// implemented correctly in AJAX for postbacks.
    /// 
    /// </summary>
    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool VisibleEdited {
      get { return fVisibleEdited; }
    }


    /// <summary>
    /// Indicates if the control is enabled or not
    /// </summary>
    [Category("Behavior"), OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20)]
    public override bool Enabled {
      get { return base.Enabled; }
      set { base.Enabled = value; }
    }


    /// <summary>
    /// Indicates if ViewState is being tracked or not.
    /// </summary>
    [Category("Behavior"), OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30)]
    public override bool EnableViewState {
      get { return base.EnableViewState; }
      set { base.EnableViewState = value; }
    }




    /// <summary>
    /// CHANGE MONITOR.  Supports Change Monitoring in the browser.
    /// This is the list of Groups that this control changes when edited.  Multiple
    /// groups are defined as a pipe delimited string --  ex. "G1|G2|G3".
    /// Empty means don't register with the ChangeMonitor.
    /// "*" means no groups -- all monitored groups will detect this change.
    /// </summary>
    [Category("Behavior"),
    Description("When using the ChangeMonitor, the group name(s) defined here are marked changed when this control is edited. For multiple groups, use a pipe delimited list. For all groups, use \"*\"."),
    DefaultValue(""),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
    public virtual string ChangeMonitorGroups {
      get { return fChangeMonitorGroups; }
      // Trimmed on set. A null value throws here, as in the other trimmed setters.
      set { fChangeMonitorGroups = value.Trim(); }
    }


    /// <summary>
    /// TEXTBOX CONTROL.  This is the StateMgr object responsible for the View State for 
    /// items not in the inherited TextBox class.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    Browsable(false)]
    public virtual ViewStateMgr ViewStateMgr {
      get {
        if (fViewStateMgr == null) {
          // Optimization is turned off for this manager; its entries are always written.
          fViewStateMgr = new ViewStateMgr(this, ViewState);
          fViewStateMgr.EnableOptimization = false;
        }
        return fViewStateMgr;
      }
    }

    [Category("Accessibility"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
    public override short TabIndex {
      get { return base.TabIndex; }
      set { base.TabIndex = value; }
    }


    [Category("Accessibility"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 120)]
    public override string AccessKey {
      get { return base.AccessKey; }
      set { base.AccessKey = value; }
    }



    /// <summary>
    /// TEXTBOX CONTROL.  What type of textbox - single line, multiline or password.
    /// </summary>
    [Category("Editing"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
    public override TextBoxMode TextMode {
      get { return base.TextMode; }
      set { base.TextMode = value; }
    }

    /// <summary>
    /// TEXTBOX CONTROL.  Indicates the maximum number of letters that can be typed in.
    /// If zero, this will not be rendered and there is no max length. Not used
    /// on MultiLine fields.
    /// </summary>
    [Category("Editing"),
    Description("Gets or sets the maximum number of characters allowed in the text box. Ignored when TextMode=Multiline. Use the TextLengthValidator in that case."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20)]
    public override int MaxLength {
      get { return base.MaxLength; }
      set { base.MaxLength = value; }
    }


    /// <summary>
    /// TEXTBOX CONTROL.  Sets the ReadOnly property, which doesn't allow the user
    /// to change fields.
    /// </summary>
    [Category("Editing"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 50)]
    public override bool ReadOnly {
      get { return base.ReadOnly; }
      set { base.ReadOnly = value; }
    }


    /// <summary>
    /// TEXTBOX CONTROL.  Converts the case as letters are typed in client side code.
    /// </summary>
    [Category("Editing"),
    Description("Converts the case of letters as they are typed on the client side. If client-side code is not running, the server side will still apply the correct case."),
    DefaultValue(ConvertCase.No),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 190)]
    public virtual ConvertCase ConvertCase {
      get { return fConvertCase; }
      set { fConvertCase = value; }
    }

    /// <summary>
    /// TEXTBOX CONTROL.  When true, turn off auto complete feature.
    /// </summary>
    [Category("Editing"),
    Description("When true, turn off Internet Explorer's AutoComplete and Safari's AutoFill feature on the textbox."),
    DefaultValue(false),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 200)]
    public virtual bool DisableAutoComplete {
      get { return fDisableAutoComplete; }
      set { fDisableAutoComplete = value; }
    }


    /// <summary>
    /// TEXTBOX CONTROL.  Tells browsers that support it to remember the entry and present 
    /// it whenever Personal Data is loaded as a suggestion.
    /// </summary>
    [Category("Editing"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 210)]
    public override AutoCompleteType AutoCompleteType {
      get { return base.AutoCompleteType; }
      set { base.AutoCompleteType = value; }
    }

    /// <summary>
    /// TEXTBOX CONTROL.  Turns off paste in this textbox when the browser supports it.
    /// </summary>
    [Category("Editing"),
    Description("Sets browsers that support the onpaste event (like IE) to prevent pasting."),
    DefaultValue(false),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 220)]
    public virtual bool DisablePaste {
      get { return fDisablePaste; }
      set { fDisablePaste = value; }
    }

    /// <summary>
    /// TEXTBOX CONTROL.  Identifies a button or control that should "click" when the Enter key is pressed.
    /// </summary>
    [Category("Editing"),
    Editor(typeof(ControlConnectionTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    Description("EnterSubmitsControlID points to a button or control that will be clicked when Enter is pressed. It overrides the browser's default rules for clicking Enter, which goes to a default button."),
    DefaultValue(""),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 250)]
    public virtual string EnterSubmitsControlID {
      get { return EnterSubmitsControlConnection.ControlID; }
      set { EnterSubmitsControlConnection.ControlID = value; }
    }

    /// <summary>
    /// This is the control that is clicked when the Enter key is pressed.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    Browsable(false)]
    public virtual Control EnterSubmitsControl {
      get { return EnterSubmitsControlConnection.ControlInstance; }
      set { EnterSubmitsControlConnection.ControlInstance = value; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    Browsable(false)]
    public ControlConnection EnterSubmitsControlConnection {
      get {
        if( fEnterSubmitsControlConnection == null )
        fEnterSubmitsControlConnection = new ControlConnection( this, true, "EnterSubmitsControlID", null );
        return fEnterSubmitsControlConnection;
      }
    }
    
    /// <summary>
    /// TEXTBOX CONTROL.  Property provided to expose the normal CssClass property when 
    /// using the Expanded Propeties form.
    /// </summary>
    [Category("Appearance"),
    Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    Description("The Cascading Style Sheet for the appearance of the textbox."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
    public override string CssClass {
      get { return base.CssClass; }
      set { base.CssClass = value; }
    }

    /// <summary>
    /// TEXTBOX CONTROL.  Establishes a justification for the actual text.
    /// </summary>
    [Category("Appearance"),
    Description("Sets up a style attribute that defines text justification. Set to 'Default' to use the text alignment from style sheets."),
    DefaultValue(TextAlign.Default),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 15)]
    public virtual TextAlign TextAlign {
      get { return fTextAlign; }
      set { fTextAlign = value; }
    }


    [Category("Appearance"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20)]
    public override string SkinID {
      get { return base.SkinID; }
      set { base.SkinID = value; }
    }

    [Category("Appearance"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30)]
    public override bool EnableTheming {
      get { return base.EnableTheming; }
      set { base.EnableTheming = value; }
    }

    /// <summary>
    /// TEXTBOX CONTROL.  Determines number of chars wide when TextMode=MultiLine.  Default
    /// browser value is 2.
    /// </summary>
    [Category("Appearance"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 50)]
    public override int Columns {
      get { return base.Columns; }
      set { base.Columns = value; }
    }


    /// <summary>
    /// TEXTBOX CONTROL.  Determines number of rows when TextMode=MultiLine.  Default
    /// browser value is 0.
    /// </summary>
    [Category("Appearance"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 60)]
    public override int Rows {
      get { return base.Rows; }
      set { base.Rows = value; }
    }

    /// <summary>
    /// TEXTBOX CONTROL.  Determines if text wraps when TextMode=MultiLine.  Default
    /// browser value is false.
    /// </summary>
    [Category("Appearance"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 70)]
    public override bool Wrap {
      get { return base.Wrap; }
      set { base.Wrap = value; }
    }


    /// <summary>
    /// TEXTBOX CONTROL.  Sets up Font styles in the control.
    /// </summary>
    [Category("Appearance"),
    Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the font."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 100)]
    public override FontInfo Font {
      get { return base.Font; }
    }




    /// <summary>
    /// TEXTBOX CONTROL.  Determines the background color of the textbox.
    /// </summary>
    [Category("Appearance"),
    Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the background color."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 110)]
    public override System.Drawing.Color BackColor {
      get { return base.BackColor; }
      set { base.BackColor = value; }
    }

    /// <summary>
    /// TEXTBOX CONTROL.  Determines the text color of the textbox.
    /// </summary>
    [Category("Appearance"),
    Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the font color."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 120)]
    public override System.Drawing.Color ForeColor {
      get { return base.ForeColor; }
      set { base.ForeColor = value; }
    }

    /// <summary>
    /// TEXTBOX CONTROL.  Determines the border style.
    /// </summary>
    [Category("Appearance"),
    Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 130)]
    public override BorderStyle BorderStyle {
      get { return base.BorderStyle; }
      set { base.BorderStyle = value; }
    }

    /// <summary>
    /// TEXTBOX CONTROL.  Determines the border color.
    /// </summary>
    [Category("Appearance"),
    Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 140)]
    public override System.Drawing.Color BorderColor {
      get { return base.BorderColor; }
      set { base.BorderColor = value; }
    }

    /// <summary>
    /// TEXTBOX CONTROL.  Determines the border width.
    /// </summary>
    [Category("Appearance"),
    Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 150)]
    public override Unit BorderWidth {
      get { return base.BorderWidth; }
      set { base.BorderWidth = value; }
    }




    /// <summary>
    /// TEXTBOX CONTROL.  Determines the width of the textbox.
    /// </summary>
    [Category("Layout"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)]
    public override Unit Width {
      get { return base.Width; }
      set { base.Width = value; }
    }

    /// <summary>
    /// TEXTBOX CONTROL.  Determines the height of the textbox.  Only used when TextMode=MultiLine, which is
    /// fine, since this property is ignored by other TextMode modes.
    /// </summary>
    [Category("Layout"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 20)]
    public override Unit Height {
      get { return base.Height; }
      set { base.Height = value; }
    }


    /// <summary>
    /// TEXTBOX CONTROL.
    /// The ID of the next control.  A focus is set to this control when the
    /// TextBox is completed.
    /// </summary>
    [Editor(typeof(ControlConnectionTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    Category("Tab Rules"),
    Description("Sets up auto tabbing. Specifies the ID to a control that will receive focus as the user fills this textbox to the MaxLength size. It must be in the same or a parent naming container."),
    NotifyParentProperty(true),
    DefaultValue(""),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)]
    public virtual string NextControlID {
      get { return NextControlConnection.ControlID; }
      set { NextControlConnection.ControlID = value; }
    }

    /// <summary>
    /// This is the control that is focused on when the user fills to the TabAtMaxLength size.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    Browsable(false)]
    public virtual System.Web.UI.Control NextControl {
      get { return NextControlConnection.ControlInstance; }
      set { NextControlConnection.ControlInstance = value; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    Browsable(false)]
    public ControlConnection NextControlConnection {
      get {
        if (fNextControlConnection == null)
          fNextControlConnection = new ControlConnection(this, true, ID + ".NextControlID", null);
        return fNextControlConnection;
      }
    }

    /// <summary>
    /// TEXTBOX CONTROL.
    /// The ID of the previous control.  A focus is set to this control when the
    /// TextBox is submitted and blank.
    /// </summary>
    [Editor(typeof(ControlConnectionTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    Category("Tab Rules"),
    Description("Identifies the previous control in the tab order. Used by TabOnBackspace and TabByArrowKeys properties. It must be in the same or a parent naming container."),
    NotifyParentProperty(true),
    DefaultValue(""),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 15)]
    public virtual string PreviousControlID {
      get { return PreviousControlConnection.ControlID; }
      set { PreviousControlConnection.ControlID = value; }
    }

    /// <summary>
    /// This is the control that is focused on when the user completes the TextBox and it is blank.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    Browsable(false)]
    public virtual System.Web.UI.Control PreviousControl {
      get { return PreviousControlConnection.ControlInstance; }
      set { PreviousControlConnection.ControlInstance = value; }
    }

    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
    Browsable( false)]
    public ControlConnection PreviousControlConnection {
      get {
        if( fPreviousControlConnection == null )
        fPreviousControlConnection = new ControlConnection( this, true, ID + ".PreviousControlID", null );
        return fPreviousControlConnection;
      }
    }
    
    /// <summary>
    /// TEXTBOX CONTROL.
    /// Indicates if the next control should receive focus when
    /// the Maxlength of the TextBox is reached.
    /// </summary>
    [Category("Tab Rules"),
    Description("When NextControlID is set, set focus to it as the number of characters entered reaches MaxLength. When PreviousControlID is set, set focus to that control when backspace is typed in a blank textbox. It only works on a SingleLine textbox. MaxLength must be > 0."),
    DefaultValue(true),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20)]
    public virtual bool TabAtMaxLength {
      get { return fTabAtMaxLength; }
      set { fTabAtMaxLength = value; }
    }

    /// <summary>
    /// TEXTBOX CONTROL.
    /// Indicates if the next control should receive focus when
    /// the End Arrow key is pressed and it is at the end of the text.
    /// </summary>
    [Category("Tab Rules"),
    Description("Focus will move to NextControlID when the user types a right arrow at the end of the current text. Focus will move to PreviousControlID when the user types a left arrow at the start of the current text. It only works on a SingleLine textbox."),
    DefaultValue(true),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 25)]
    public virtual bool TabByArrowKeys {
      get { return fTabByArrowKeys; }
      set { fTabByArrowKeys = value; }
    }


    /// <summary>
    /// TEXTBOX CONTROL.
    /// Indicates if the previous control should receive focus when
    /// the Backspace key is pressed and text is blank.
    /// </summary>
    [Category("Tab Rules"),
    Description("Focus will move to PreviousControlID when the user types a backspace into an empty textbox. It only works on a SingleLine textbox."),
    DefaultValue(false),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 27)]
    public virtual bool TabOnBackspace {
      get { return fTabOnBackspace; }
      set { fTabOnBackspace = value; }
    }

    /// <summary>
    /// TEXTBOX CONTROL.
    /// Indicates if the next control should receive focus when
    /// the Enter key is pressed.
    /// </summary>
    [Category("Tab Rules"), 
    Description("When NextControlID is set, press the Enter key to tab to NextControlID."), 
    DefaultValue(false),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30)]
    public virtual bool TabOnEnterKey
    {
      get { return fTabOnEnterKey; }
      set { fTabOnEnterKey = value; }
    }

    /// <summary>
    /// TEXTBOX CONTROL.
    /// Highlights the next control when a keyboard key from this list is pressed.
    /// </summary>
    [Category("Tab Rules"),
    Description("When NextControlID is set, set focus to it when any character in this property is pressed."),
    DefaultValue(""),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 40)]
    public virtual string TabOnTheseKeys {
      get { return fTabOnTheseKeys; }
      set { fTabOnTheseKeys = value; }
    }


    /// <summary>
    /// TEXTBOX CONTROL.  This is the value shown in the field when no text is actually
    /// entered.  When the form is submitted, it will be converted to string.empty.  The text
    /// property always returns string.empty when it equals ValueWhenBlank.
    /// </summary>
    [Category("Value When Blank"),
    Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    Description("Gets and sets the value shown in the textbox when the field is blank."),
    DefaultValue(""),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)]
    public virtual string ValueWhenBlank {
      get { return fValueWhenBlank; }
      set {
        fValueWhenBlank = value.Trim();
        // Changing the placeholder allows the blank cleanup to run again on the next load.
        fTextPropertyCleanedup = false;
      }
    }


    /// <summary>
    /// TEXTBOX CONTROL.  This is the name of a style sheet class that is used when
    /// the ValueWhenBlank value is shown.
    /// </summary>
    [Category("Value When Blank"),
    Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    Description("Establish a style sheet class name that is used when the textbox is blank. Use '{DEFAULT}' to use the DefaultValueWhenBlankCssClass property from the Global Settings Editor. Start with a plus character to merge with the control's existing style. "),
    DefaultValue(""),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30)]
    public virtual string ValueWhenBlankCssClass {
      get { return fValueWhenBlankCssClass; }
      set { fValueWhenBlankCssClass = value.Trim(); }
    }


    protected virtual bool KeepValueWhenBlank {
      get { return false; }
    }

    /// <summary>
    /// The client-side function's name that exists in the page to call when onkeydown fires on the client-side.
    /// </summary>
    [Category("Client Side Functions"),
    Description("Add code to the textbox's client-side onkeydown event handler. This must contain the name of a function to call. See the docs for the function's parameters."),
    DefaultValue(""),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 10)]
    public virtual string CustomKeyDownFunctionName {
      get { return fCustomKeyDownFunctionName; }
      set { fCustomKeyDownFunctionName = value.Trim(); }
    }

    /// <summary>
    /// The client-side function's name that exists in the page to call when onkeypress fires on the client-side.
    /// </summary>
    [Category("Client Side Functions"),
    Description("Add code to the textbox's client-side onkeypress event handler. This must contain the name of a function to call. See the docs for the function's parameters."),
    DefaultValue(""),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 30)]
    public virtual string CustomKeyPressFunctionName {
      get { return fCustomKeyPressFunctionName; }
      set { fCustomKeyPressFunctionName = value.Trim(); }
    }

    /// <summary>
    /// TEXTBOX CONTROL.  The text shown in the field.
    /// </summary>
    [Category("Data"),
    Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    Description("Textual representation of the value."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)]
    public override string Text {
      get { return base.Text; }
      set { base.Text = value; }
    }


    // --- ToolTips --------------------


    [Category("ToolTip"),
     Description("Tooltip for this textbox."),
     Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
     OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)]
    public override string ToolTip {
      get { return base.ToolTip; }
      set { base.ToolTip = value; }
    }


    [Category("ToolTip"),
    Description("Alternative to ToolTip used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: Hint"),
    DefaultValue(""),
    Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20)]
    public virtual string ToolTipLookupID {
      get { return fToolTipLookupID; }
      set { fToolTipLookupID = value; }
    }


    [Category("ToolTip"),
    Description("When using a tooltip and you want the standard tooltip replaced by a PopupView, this determines which globally defined PopupView is used. Specify the name, \"\" to use the standard tooltip, or \"{DEFAULT}\" to select the name defined globally in DefaultToolTipPopupViewName. Tooltips are only converted to PopupViews based on the HintManager.EnableToolTipsUsePopupViews property."),
    DefaultValue("{DEFAULT}"),
    Editor(typeof(HintPopupViewTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    NotifyParentProperty(true),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 50)]
    public virtual string ToolTipUsesPopupViewName {
      get { return fToolTipUsesPopupViewName; }
      set { fToolTipUsesPopupViewName = value.Trim(); }
    }

    // --- AutoPostBack --------------

    /// <summary>
    /// AUTO POST BACK.  When changed, causes an immediate post back as if the submit button was clicked.  Validations
    /// take place IF the validations are defined in CausesValidation. 
    /// 
    /// The specifics:  For the HTML onchange event to fire, the user must move focus away from the field.
    /// When the field is modified, the client side validations fire.  If they succeed, then it 
    /// auto posts back to the server.  If not, then the actions of validation take place (error
    /// messages shown and the server can detect that validation failed).
    /// </summary>
    [Category("AutoPostBack"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
    public override bool AutoPostBack {
      get { return base.AutoPostBack; }
      set { base.AutoPostBack = value; }
    }

    /// <summary>
    /// AUTO POST BACK.  Indicates if validation is needed when performing an auto post back.
    /// 
    /// NOTE:  This has no meaning unless AutoPostBack is also true.
    /// 
    /// Which validation is used?
    /// * If CausesValidation is true, it is based on ValidationGroup -- aka the validation
    /// group is validated.
    /// * If CausesValidation is false, then all validators assigned to this control are
    /// validated.
    /// </summary>
    [Category("AutoPostBack"),
    Description("When AutoPostBack and this are both true, it will only post back if validation succeeds. CausesValidation determines if it validates only this control or a ValidationGroup."),
    DefaultValue(true),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20)]
    public virtual bool AutoPostBackValidates {
      get { return fAutoPostBackValidates; }
      set { fAutoPostBackValidates = value; }
    }

    /// <summary>
    /// AUTO POST BACK.  
    /// 
    /// Only used in AJAX updates.  When an AJAX request occurs and this is enabled, the TextBox with focus
    /// will have its value kept (such as when validation fails) and focus immediately put back into the
    /// textbox.  
    /// </summary>
    [Category("AutoPostBack"),
    Description("When AutoPostBack and this are both true, restore focus to the control that had focus after auto post back completes."),
    DefaultValue(false),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30)]
    public virtual bool AutoPostBackTracksFocus {
      get { return fAutoPostBackTracksFocus; }
      set { fAutoPostBackTracksFocus = value; }
    }


    [Category("AutoPostBack"),
    Description("When AutoPostBack and AutoPostBackValidates are true, this determines how validates on the client-side. When true, it validates the group specified by ValidationGroup. When false, it validates only validators assigned to this TextBox."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
    public override bool CausesValidation {
      get { return base.CausesValidation; }
      set { base.CausesValidation = value; }
    }

    [Category("AutoPostBack"),
    Description("When AutoPostBack and AutoPostBackValidates and CausesValidation are true, this is the validation group that is validated before auto posting back."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 110)]
    public override string ValidationGroup {
      get { return base.ValidationGroup; }
      set { base.ValidationGroup = value; }
    }


    // -- Hint Properties ---

    [Category("Hint"),
    Description("When using the Hint feature, this is the text of the hint. It can contain HTML. If blank, the ToolTip will be used. Use HintLookupID to localize the hint."),
    DefaultValue(""),
    Localizable(true),
    Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)]
    public virtual string Hint {
      get { return fHint; }
      set { fHint = value.Trim(); }
    }


    [Category("Hint"),
    Description("Alternative to Hint used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: Hint"),
    DefaultValue(""),
    Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20)]
    public virtual string HintLookupID {
      get { return fHintLookupID; }
      set { fHintLookupID = value; }
    }


    [Category("Hint"),
    Description("Provides data for use by the Help Button or other feature on the Popup Hint box. Its use depends on HintPopupView.HintButtonAction. For Append and Replace, it is actual text to show in the box. For Title, it replaces the title. For HyperLink or Script, it replaces the token {0} in the HintPopupView's HyperlinkUrlForHelpButton or ScriptForHelpButton properties."),
    DefaultValue(""),
    Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    Localizable(true),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 25)]
    public virtual string HintHelp {
      get { return fHintHelp; }
      set { fHintHelp = value.Trim(); }
    }


    [Category("Hint"),
    Description("Alternative to HintHelp used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: Hint"),
    DefaultValue(""),
    Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 27)]
    public virtual string HintHelpLookupID {
      get { return fHintHelpLookupID;}
      set { fHintHelpLookupID = value; }
    }

    [Category("Hint"),
    Editor(typeof( StringTypeEditor ), typeof( System.Drawing.Design.UITypeEditor )),
    Description("The Globals.Page.HintManager.SharedHintFormatters defines various ways to display a hint. Select the desired HintFormatter by using its name here or leave it at {DEFAULT} to use the value from HintManager.DefaultSharedHintFormatterName. If you want to create a HintFormatter specific to this control, set this to \"\" and edit the properties of LocalHintFormatter."),
    DefaultValue("{DEFAULT}"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30)]
    public virtual string SharedHintFormatterName {
      get { return fSharedHintFormatterName; }
      set { fSharedHintFormatterName = value.Trim(); }
    }
    [
    Category("Hint"),
    Description( "When none of the HintFormatters defined in HintManager.SharedHintFormatters is appropriate, use this HintFormatter. You must set SharedHintFormatterName to \"\" for this to be used." ),
    DesignerSerializationVisibility( DesignerSerializationVisibility.Content ),
    PersistenceMode( PersistenceMode.Attribute ),
    NotifyParentProperty( true ),
    TypeConverter( typeof( HintFormatterConverter ) ),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)] 
    public HintFormatterInControls LocalHintFormatter {
        get {
          if (fLocalHintFormatter == null)
            fLocalHintFormatter = new HintFormatterInControls(this);
          return fLocalHintFormatter;
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)]
    [Obsolete("New property name: LocalHintFormatter.HiddenOnError. This name still works except in ASP.NET Declarative Syntax.")]
    public virtual bool HintHiddenOnError {
        get { return LocalHintFormatter.HiddenOnError; }
        set { LocalHintFormatter.HiddenOnError = value; }
    }
    
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)]
    [Obsolete("New property name: LocalHintFormatter.HiddenOnError. This name still works except in ASP.NET Declarative Syntax.")]
		public virtual bool HintInStatusBar
    {
			get { return LocalHintFormatter.InStatusBar; }
			set { LocalHintFormatter.InStatusBar = value; }
		}

    
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)]
    [Obsolete("New property name: LocalHintFormatter.InToolTip. This name still works except in ASP.NET Declarative Syntax.")]
    public virtual bool HintInToolTip
    {
      get { return LocalHintFormatter.InToolTip; }
      set { LocalHintFormatter.InToolTip = value; }
    }
    
    
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)]
    [Obsolete("New property name: LocalHintFormatter.DisplayMode. This name still works except in ASP.NET Declarative Syntax.")]
    public virtual HintDisplayMode HintDisplayMode {
      get { return LocalHintFormatter.DisplayMode; }
      set { LocalHintFormatter.DisplayMode = value; }
    }

    [EditorBrowsable(EditorBrowsableState.Never),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    Browsable(false)]
    [Obsolete("New property name: LocalHintFormatter.HintControlID. This name still works except in ASP.NET Declarative Syntax.")]
    public virtual string HintControlID {
      get { return LocalHintFormatter.HintControlID; }
      set { LocalHintFormatter.HintControlID = value; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)]
    [Obsolete("New property name: LocalHintFormatter.HintControl. This name still works except in ASP.NET Declarative Syntax.")]
    public virtual Control HintControl {
      get { return LocalHintFormatter.HintControl; }
      set { LocalHintFormatter.HintControl = value; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)]
    [Obsolete("New property name: LocalHintFormatter.FormatterFunctionName. This name still works except in ASP.NET Declarative Syntax.")]
    public virtual string HintCustomFunctionName {
        get { return LocalHintFormatter.FormatterFunctionName; }
        set { LocalHintFormatter.FormatterFunctionName = value; }
    }

    protected virtual bool UseSmartOnChange() {
      return true;
    }
    protected override void CreateChildControls() {
      if (null == fDESPage )
        fDESPage = Globals.Page;
      base.CreateChildControls();
    }


    protected override void OnLoad(EventArgs pArgs) {
      base.OnLoad(pArgs);

      if (null == fDESPage )
        fDESPage = Globals.Page;

      // Since viewstate isn't finished here but prior to Render, LoadPostData() doesn't
      // run cleanup.
      if (Page.IsPostBack && !fTextPropertyCleanedup) {
        fTextPropertyCleanedup = true;
        CleanupTextProperty();
      }
    }

    protected override void OnUnload(EventArgs e) {
      // This seems redundant, but we have scenarios where a control's OnLoad used to run but
      // now OnPreRender runs... they both set fDESPage,
      // yet OnUnload doesn't run.  The control ends up with a persistent instance to the prior
      // page.  This clears that problem.
      base.OnUnload(e);
      fDESPage = null;
    }
    
    /// <summary>
    /// Ensures that the text is correct form for server side processing and firing
    /// onchanged event.
    /// </summary>
    protected virtual void CleanupTextProperty() {
      // Cleans up client-side behaviors so the server-side runs as if focus left the control.
      if (ValueWhenBlank.Length > 0 
            && Comparer.Default.Compare( Text, ValueWhenBlank)==0
            && !KeepValueWhenBlank ) {
        Text = "";
      }

      // The case conversion repeats on the server what the client script does while typing, so the
      // result is the same when scripts did not run. ToUpper/ToLower use the current culture.
      switch (ConvertCase) {
        case ConvertCase.Upper:
          Text = Text.ToUpper();
          break;
        case ConvertCase.Lower:
          Text = Text.ToLower();
          break;
      }
    }//end CleanupTextProperty()

    protected override bool LoadPostData( string pPostKey, NameValueCollection pPostCollection ) {
      bool lResult = base.LoadPostData( pPostKey, pPostCollection );

      // This shares its flag with OnLoad, so CleanupTextProperty runs only once per request
      // however the post data arrives. Setting ValueWhenBlank clears the flag again.
      if (!fTextPropertyCleanedup) {
        fTextPropertyCleanedup = true;
        CleanupTextProperty();
      }

      return lResult;
    }

    /// <summary>
    /// Handles intermediate calculations prior to render.
    /// 
    /// Toggles between callback and regular rendering.
    /// </summary>
    protected override void OnPreRender( EventArgs pArgs ) {
      if (null == fDESPage )
        fDESPage = Globals.Page;

      // HttpContext.Current is null at design time. AJAXManager registration is done only for a
      // real request.
      if (HttpContext.Current != null)
        fDESPage.AJAXManager.ControlInAJAXUpdate( this );

      base.OnPreRender( pArgs );

      CheckModuleLicense();


      // This sets the StyleSheetFiles that are required to be rendered to the page.
      SetupStyleSheetFiles(fDESPage.StyleSheetManager);

      // RenderAtDesignTime calls CreateChildControls(), which won't detect IRenderAtDesignTime 
      // descendants.  
      CreateRemainingChildControls();
      
      // Let the inherited class apply styles and other property changes to controls
      // that only exist at runtime.
      ApplyPropertiesToControls();

      // Finalize CssClass to use.
      if (!fInDesignModeB) {
        CssClass = StyleSheetManager.PrepCssClassForBrowser(CssClass, this, fDESPage);
      }

      if (TextAlign != GarlaNia.DES.TextAlign.Default) {
        Style.Add("text-align", TextAlign.ToString().ToLower());
      }

      // The flag is set before the design-time return so Render does not call RenderAtDesignTime
      // again after this pass has already run.
      fRanOnPreRender = true;
      if (fInDesignModeB)
        return; //RenderAtDesignTime() will fire OnPreRender at design time

      if (CanOutputClientSideScripts()) {
        fDESPage.RegisterWithPage();
        RegisterScriptFiles(fDESPage.ScriptFileManager);

        AJAXManager lAJAXManager = fDESPage.AJAXManager;
        //--- Normal Mode
        if (PreLoadedForAJAX)
          SetupPreLoadForAJAX();
        else {
          if (UseSmartOnChange()) {
            fDESPage.RegisterTextBoxForSmartChanges(this, DisableAutoComplete);
          }
          SetupKeysObject(lAJAXManager);
          SetupHintScript(lAJAXManager);
          SetupAutoPostBackScript(lAJAXManager);
          SetupDisablePasteScript(lAJAXManager);

          fDESPage.AddValueWhenBlank(this);
          SetupOtherScripts(lAJAXManager);

          fDESPage.ChangeMonitor.RegisterForChanges(this, ChangeMonitorGroups);
        }
      } else
        RunWithoutScripts();
      // end of normal mode scripts


    }//end OnPreRender


    /// <summary>
    /// Override this to register script files
    /// </summary>
    protected virtual void RegisterScriptFiles(ScriptFileManager pScriptFileManager) {
      pScriptFileManager.Register(ScriptFileManager.ScriptFiles.Common);
      pScriptFileManager.Register(ScriptFileManager.ScriptFiles.TextBoxes);
    }

    /// <summary>
    /// Override this to declare style sheet files that will be
    /// included when the control is rendered.
    /// </summary>
    /// <param name="pStyleSheetManager"></param>
    protected virtual void SetupStyleSheetFiles(StyleSheetManager pStyleSheetManager) {
      pStyleSheetManager.Include(StyleSheetFiles.TextBoxes);
    }

    /// <summary>
    /// Override this to indicate this control is rendering in a web application.
    /// </summary>
    protected internal virtual void CheckModuleLicense() { 
      fDESPage.RequiresTextBoxesControls();
    }


    /// <summary>
    /// Override this to create child controls ONLY in non-design mode. Will correct a problem in AJAX where
    /// a child control is not created but is needed for things like inheriting
    /// style properties for Next and Previous.
    /// </summary>
    protected virtual void CreateRemainingChildControls() { }

    /// <summary>
    /// Override this to apply properties to the child controls that exist in the runtime environment
    /// but not in the codebehind/aspx/Webform designer environment.
    /// </summary>
    protected virtual void ApplyPropertiesToControls() { }

    /// <summary>
    /// True when:
    ///   Browser supports JavaScript.
    ///   JavaScript is enabled
    ///   The current control is programmed for scripting.
    ///   
    /// </summary>
    public virtual bool CanOutputClientSideScripts() {
      // Results are cached as a tri-state: 0 = not computed yet, 1 = scripts allowed, 2 = not
      // allowed. The browser and page checks then run only once per instance. Because of this
      // cache, later changes to JavaScriptEnabled are not seen.
      if (fCanOutputClientSideScripts == 0 )
        fCanOutputClientSideScripts = (fDESPage.JavaScriptEnabled && fDESPage.Browser.SupportsJavaScript1_2 
                                      && SupportsClientSideScripts()?1:2) ;
      return fCanOutputClientSideScripts == 1;
    }

    protected virtual bool SupportsClientSideScripts() {
      return true;
    }


    /// <summary>
    /// Script isn't working, but we need to run logic to compensate
    /// </summary>
    protected virtual void RunWithoutScripts() {
    }

    protected virtual void SetupOtherScripts(AJAXManager pAJAXManager) { }
    

    /// <summary>
    /// Inject the script that identifies auto-navigation and keyboard filtering.
    /// </summary>
    /// 
    protected virtual void SetupKeysObject(AJAXManager pAJAXManager) {
      if (fDESPage.Browser.SupportsKeyboardFiltering) {
        string lCharacterSetFilter = "";
        bool lAllowEnter = true;
        bool lExcludeCharacterSet = false;
        bool lFilterOn = GetDESKeyFilterParams(
            ref lCharacterSetFilter
            , ref lAllowEnter
            , ref lExcludeCharacterSet);
        // The key object is emitted only when some key feature is active. With no filter, no
        // targets, no case change and no custom handlers, no DES_InitKey script is written.
        if (lFilterOn || EnterSubmitsControl != null || NextControl != null || PreviousControl != null
          || ConvertCase != ConvertCase.No || CustomKeyDownFunctionName.Length>0 || CustomKeyPressFunctionName.Length>0) {
          ScriptBuilder lScript = new ScriptBuilder(50);
          lScript.StartObject();

          // Control Object Data
          lScript.RegisterValue("CID", this.ClientID);

          lScript.RegisterStringWhenAssigned("Fltr", lCharacterSetFilter);
          if (lAllowEnter)
            lScript.RegisterValue("Ent", 1);
          if (lExcludeCharacterSet)
            lScript.RegisterValue("Exc", 1);

          if (ConvertCase != ConvertCase.No)
            lScript.RegisterValue("Cse", (int)ConvertCase);

          // Keyboard Navigation Support  (Browser and Control)
          if (NextControl != null) {
            lScript.RegisterValue("NxtId", NextControl.ClientID);
            // Tab-at-max-length is sent only for single-line boxes with MaxLength > 0. MaxLength 0
            // means no limit, so there is no length to trip on.
            if (TabAtMaxLength && MaxLength > 0 && TextMode != TextBoxMode.MultiLine)
              lScript.RegisterValue("MxTab", 1);
            if (TabOnEnterKey)
              lScript.RegisterValue("ETab", 1);
            if (TabOnTheseKeys.Length > 0)
              lScript.RegisterValue("CTab", TabOnTheseKeys);
          }

          if (PreviousControl != null) {
            lScript.RegisterValue("PrvId", PreviousControl.ClientID);
            lScript.RegisterTrueAsOne("BTab", TabOnBackspace);
          }

          // Arrow-key tabbing is never sent for MultiLine, where the arrow keys must move within
          // the text.
          if (TextMode != TextBoxMode.MultiLine)
            lScript.RegisterTrueAsOne("ATab", TabByArrowKeys);

          if (KeyCommandFunctionName.Length > 0) {
            lScript.RegisterMethod("KCmd", KeyCommandFunctionName);

            MapKeyToCommand lMap = new MapKeyToCommand(fDESPage.Browser);
            MakeKeyCommandsString(lMap);
            lScript.RegisterStringWhenAssigned("KMap", lMap.GetCommandKeys());
          }
          if (EnterSubmitsControl != null) {
            lScript.RegisterValue("EBtn", EnterSubmitsControl.ClientID);
            fDESPage.RequiresInteractivePages();
          }

          if (CustomKeyDownFunctionName.Length > 0) {
            lScript.RegisterMethod("CstmKD", CustomKeyDownFunctionName);
          }
          if (CustomKeyPressFunctionName.Length > 0) {
            lScript.RegisterMethod("CstmKP", CustomKeyPressFunctionName);
          }


          // END of Object
          lScript.EndElement();


          // During a callback the script is queued only if this control is part of the AJAX
          // update. Otherwise it becomes a startup script keyed by ClientID, so each control
          // registers it at most once.
          if (pAJAXManager.InCallback) {
            if (pAJAXManager.ControlInAJAXUpdate(this))
              pAJAXManager.AddScriptToCallback(this, lScript,
                ScriptFunction.DES_InitKey, AJAXManager.cInitKeyOrder);
          } else {
            string lInitKeyScript = "DES_InitKey(" + lScript.GetScript() + ");";

            fDESPage.ClientScripts.RegisterStartupScript(this.ClientID + "DES_InitKey", lInitKeyScript, true, 2);
          }
        }//end key filtering is on
      }
    }//end SetupKeysObject()

    protected virtual string KeyCommandFunctionName {
      get { return ""; }
    }

    protected virtual void MakeKeyCommandsString(MapKeyToCommand pMap) {}


    protected virtual void SetupHintScript(AJAXManager pAJAXManager) {
      if (ProductLicensing.InteractivePagesFound) {
        fDESPage.HintManager.AddHintToControl(this);
      }
    }

    protected virtual void SetupDisablePasteScript(AJAXManager pAJAXManager) {
      if (DisablePaste) {
        if (fDESPage.Browser.SupportsDocument_All || fDESPage.Browser.SupportsGetElementById) {
          //--- Setup an ExpandoObject.
          if (pAJAXManager.InCallback) {
            if (pAJAXManager.ControlInAJAXUpdate(this)) {
              ScriptBuilder lScriptBuilder = new ScriptBuilder();
              lScriptBuilder.RegisterValue(ClientID);
              pAJAXManager.AddScriptToCallback(this, lScriptBuilder, ScriptFunction.DES_NoPaste, 110);
            }
          } else {
            string lScript = "DES_NoPaste(" + "'" + ClientID + "');";
            fDESPage.ClientScripts.RegisterStartupScript(ClientID + "OnPaste"
              , lScript, true, 2);
          }
        }
      }
    }


    protected virtual void SetupAutoPostBackScript(AJAXManager pAJAXManager) {
      if (!ProductLicensing.ProValidationFound)
        return;

      bool lDoAutoPostBack = false;
      // Scripts are handled in prior executions, but the callback needs to
      // recognize it had AutoPostBack set true
      if (ViewStateMgr.ViewState["APB"] != null)
        lDoAutoPostBack = true;
      else if (AutoPostBack) {
        lDoAutoPostBack = true;
        ViewStateMgr.ViewState.Add("APB", 1);
      }

      // AutoPostBackTracksFocus alone is enough to register. In that case validation stays No,
      // since there is no post back to validate.
      if (lDoAutoPostBack || AutoPostBackTracksFocus) {
        AutoPostBackValidates lAPBValidates = GarlaNia.DES.AutoPostBackValidates.No;
        if (lDoAutoPostBack) {
          // When AutoPostBackValidates is true, CausesValidation validates the whole ValidationGroup.
          // Otherwise AutoPostBackValidates chooses between this control's own validators and no validation.
          if (CausesValidation && AutoPostBackValidates)
            lAPBValidates = GarlaNia.DES.AutoPostBackValidates.ValidationGroup;
          else
            lAPBValidates = AutoPostBackValidates ? GarlaNia.DES.AutoPostBackValidates.Control :
                                       GarlaNia.DES.AutoPostBackValidates.No;
        }
        fDESPage.ExtendAutoPostBack(this, lAPBValidates, ValidationGroup, AutoPostBackTracksFocus, InAJAXUpdate );
      }
    }

    protected virtual void SetupPreLoadForAJAX() {
    }

    /// <summary>
    /// Override of normal rendering
    /// 
    /// Toggles between callback and regular render.
    /// </summary>
    protected override void Render( HtmlTextWriter pWriter ) {
      if ( null == fDESPage )
        fDESPage = Globals.Page;

      // Design mode is checked again here instead of reading fInDesignModeB, because the
      // constructor could have run in a different context than Render.
      bool lDesignMode = (HttpContext.Current == null);

      // Setup rendering at design time if this existed.
      if (lDesignMode && !fRanOnPreRender) {
        RenderAtDesignTime();
      }

      if (!fPreLoadedForAJAX) {
      // Determine if the container needs to rendered.
        string lBeforeText = "";
        string lMiddleTag = "";
        string lAfterText = "";
        Unit lSaveWidth = Unit.Empty;
        object lSaveStyleCollection = null;
        bool lEnclosed = false;
        ContainerMode lContainerMode = ContainerMode.Auto;
        // An enclosed box temporarily takes its width and styles onto a container. They are saved
        // here and restored after base.Render so the control's own properties are left unchanged
        // for later requests.
        if (TextBoxIsEnclosed(out lContainerMode)) {
          lSaveWidth = this.Width;
          lSaveStyleCollection = Globals.SaveStyleCollection(this, true);

          Globals.GetContainerForRender(this, lContainerMode, out lBeforeText,
                              out lMiddleTag, out lAfterText);
          lEnclosed = true;
        }

        if (lEnclosed) {
          if (lBeforeText.Length > 0)
            pWriter.Write(lBeforeText);
          RenderBeforeTextBox(pWriter, lMiddleTag, lDesignMode);
        }
        
        RenderModifyProperties(lDesignMode);

        base.Render( pWriter );
      
        if (lEnclosed) {
          this.Width = lSaveWidth;
          Globals.RestoreStyleCollection(this, lSaveStyleCollection);
        }

        if (lEnclosed) {
          RenderAfterTextBox(pWriter, lMiddleTag, lDesignMode);
          if (lAfterText.Length > 0)
            pWriter.Write(lAfterText);
        }

        RenderNonEnclosedControls(pWriter, lDesignMode);
      } else if(!lDesignMode) {
        // Receives special rendering that finilizes the preload.
        RenderForPreLoad(pWriter);
      }

      if ( !lDesignMode ) {
        fDESPage.AJAXManager.OutputScriptsFromRender( this, pWriter );
      }
    }// end Render

    protected virtual void RenderForPreLoad(HtmlTextWriter pWriter) {
    }

    /// <summary>
    /// Gives ascendant classes an opportunity to make 
    /// modifications to its properties prior to rendering.
    /// 
    /// For example, NumericTextBox can enable localization and setup
    /// the client-side math functions.
    /// </summary>
    protected virtual void RenderModifyProperties(bool pInDesignMode) {
      if (!pInDesignMode) {
        // Without scripts the client cannot show the placeholder, so it is written into Text for
        // display. On post back CleanupTextProperty turns it back into empty.
        if (!fDESPage.Browser.SupportsJavaScript1_2 || !fDESPage.JavaScriptEnabled) {
          // No scripts, we will need this.
          if (Text.Trim().Length == 0)
            Text = ValueWhenBlank;
        }
      }
    }

    protected virtual bool TextBoxIsEnclosed(out ContainerMode pContainerMode) {
      pContainerMode = ContainerMode.Auto;
      return false;
    }
    protected virtual void RenderBeforeTextBox(HtmlTextWriter pWriter, string pMiddleTag, bool pInDesignMode) { }
    protected virtual void RenderAfterTextBox(HtmlTextWriter pWriter, string pMiddleTag, bool pInDesignMode) { }
    protected virtual void RenderNonEnclosedControls(HtmlTextWriter pWriter, bool pInDesignMode) {   }


    /// <summary>
    /// Used internally to render the control in the Designer as a way to provide a preview.
    /// But you can call it in a loop to render several controls.
    /// </summary>
    public virtual void RenderAtDesignTime() {
      // The finally block makes sure fInRenderAtDesignTimeB is cleared even if the preview throws,
      // so later calls do not think they are still inside a preview.
      try {
        fInRenderAtDesignTimeB = true;
        CreateChildControls();
        OnPreRender(EventArgs.Empty);
       } finally {
        fInRenderAtDesignTimeB = false;
      }
    }

    /// <summary>
    /// For descendants that wish to validate a key at the server-side.
    /// </summary>
    /// 
    protected virtual bool GetDESKeyFilterParams(
        ref string pCharacterSetFilter
        , ref bool pAllowEnter
        , ref bool pExcludeCharacterSet ) {

      return false;
    }

    protected virtual string GetLookedUpHint() {
      // Each lookup result is cached on first use, keyed on nothing. Changing HintLookupID, Hint,
      // HintHelp or ToolTip after the first call does not refresh the cached value.
      if (fLookedupHint == null)
        fLookedupHint = StringLookup.StringIDLookup(HintLookupID, Hint,
                        StringLookup.StringLookupGroup.Hints);
      return fLookedupHint;
    }

    public string GetHint() {
      return GetLookedUpHint();
    }

    protected virtual string GetLookedUpHintHelp() {
      if (fLookedupHintHelp == null)
        fLookedupHintHelp = StringLookup.StringIDLookup(HintHelpLookupID, HintHelp,
                        StringLookup.StringLookupGroup.Hints);
      return fLookedupHintHelp;
    }

    public string GetHintHelp() {
      return GetLookedUpHintHelp();
    }

    protected virtual string GetLookedUpToolTip() {
      if (fLookedupToolTip == null)
        fLookedupToolTip = StringLookup.StringIDLookup(ToolTipLookupID, ToolTip,
                        StringLookup.StringLookupGroup.Hints);

      return fLookedupToolTip;
    }

    public string GetToolTip() {
      return GetLookedUpToolTip();
    }

    public Control GetControlShowingHint() {
      return this;
    }

    protected override void LoadViewState( object pSavedState ) {
      // ViewStateMgr separates its own entries from the saved state and passes the rest to the
      // TextBox base, which mirrors the nesting in SaveViewState.
      base.LoadViewState( ViewStateMgr.LoadViewState( pSavedState ));

    }

    /// <summary>
    /// Special ViewState save for a preload active.
    /// </summary>
    protected override object SaveViewState() {
      object lSavedState = null;
      if (PreLoadedForAJAX) {
        // If visible is true, it will be added to the ViewState.
        // When the callback transfers the saved ViewState variables, it explicitely
        // sets Visible.  If this is true, it will have two copies in the ViewState.
        // When Visible is false, the second one will override the first one with a value
        // of True, which is incorrect.
        bool lVisible = Visible;
        try {
          Visible = false;
          lSavedState = ViewStateMgr.SaveViewState(
                              base.SaveViewState());
        } finally {
          Visible = lVisible;
        }
      } else
        lSavedState = ViewStateMgr.SaveViewState(
                              base.SaveViewState());

      // Normalize to common mode.
      // Catch anything that was left behind during AJAX.
      if (ProductLicensing.ProValidationFound && AutoPostBackValidates && AutoPostBack
          && Globals.Page.Browser.SupportsClientSideValidators)
          AutoPostBack = false;
      // The resolved tooltip (the lookup if ToolTipLookupID finds one, else ToolTip) is written
      // back for rendering. It runs after the state is captured, so the looked-up text does not
      // become part of the saved ViewState.
      ToolTip = GetLookedUpToolTip();


      return lSavedState;
    }


    public virtual void SetChildrenInAJAXUpdate() { }

    public virtual void GetConnectedControls(UniqueControls pControls) { }

    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public InAJAXUpdateModified InAJAXUpdateModified
    {
      get { return fInAJAXUpdateModified; }
      set { fInAJAXUpdateModified = value; }
    }

    public virtual ExpandedPropertiesEditorForm.ControlDescription GetExpandedPropertiesDescription() {
      return new ExpandedPropertiesEditorForm.ControlDescription(GetType().Name, "Textbox_Icon");
    }


    public virtual string GetName() {
      // The trailing period lets callers append member names directly.
      return Globals.GetControlName(this) + ".";
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public INamingObject ParentNamingObject {
      get { return null; }
      set { /* no action */ }
    }

    public void RenderOnDemand( HtmlTextWriter pWriter) {
        this.EnsureChildControls();
        // This lets the control be rendered outside the normal page lifecycle by running its
        // pre-render step first. The registration and scripts in OnPreRender run again on every
        // call.
        this.OnPreRender(EventArgs.Empty);
        this.RenderControl( pWriter );
    }
 }
}
