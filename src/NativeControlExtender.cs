namespace GarlaNia.DES
{
  using System;
  using System.ComponentModel;
  using System.ComponentModel.Design;
  using System.Drawing;
  using System.Drawing.Design;
  using System.Reflection;
  using System.Web;
  using System.Web.SessionState;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;
  /// <summary>
  /// The base control used by other DES controls to extend native and custom controls with their features. You rarely work with this control directly.
  /// </summary>
  [
    ToolboxBitmap(typeof(NativeControlExtender), "NativeControlExtender.bmp"),
    NonVisualControl(),
    ParseChildren(true),
    PersistChildren(false),
    ToolboxData("<{0}:NativeControlExtender runat=\"server\"></{0}:NativeControlExtender>"),
    Designer(typeof(NativeControlExtenderDesigner)),
    CategoryOrder("Control ID|Control To Extend|Submit the Page|Hint|ToolTip|Behavior")
  ]
  public class NativeControlExtender : Control, INamingObject, IControlSupportsAJAXPanels, INoHTMLControl, IExpandedPropertiesEditor, IViewStateMgr, ISupportsHints
  {
#region Constants
#endregion
#region Variables
    protected string fHint = "";
    protected string fHintLookupID = "";
    protected string fHintHelp = "";
    protected string fHintHelpLookupID = "";
    protected string fSharedHintFormatterName = "{DEFAULT}";
    protected string fToolTip = "";
    protected string fToolTipLookupID = "";
    protected string fToolTipUsesPopupViewName = "{DEFAULT}";
    protected string fGroup = "";
    protected AutoPostBackValidates fAutoPostBackValidates = AutoPostBackValidates.Control;
    protected string fConfirmMessage = "";
    protected string fConfirmMessageLookupID = "";
    protected bool fEnabled = true;
    protected string fChangeMonitorGroups = "";
    protected ChangeMonitorEnablesSubmitControl fChangeMonitorEnables = ChangeMonitorEnablesSubmitControl.CausesValidationIsTrue;

    protected NCEControlConnection fControlToExtendConnection = null;

    protected string fLookedupHint = null;
    protected string fLookedupHintHelp = null;
    protected HintFormatterInControls fLocalHintFormatter = null;
    protected string fLookedupToolTip = null;
    protected bool fAutoPostBackTracksFocus = false;
    protected string fLookedupConfirmMessage = null;
    protected bool fDisableOnSubmit = false;
    protected bool fMayMoveOnClick = false;
    protected ControlConnection fEnterSubmitsControlConnection = null;

    protected bool fInAJAXUpdate = false;
    private InAJAXUpdateModified fInAJAXUpdateModified;

    protected ViewStateMgr fViewStateMgr = null;
#endregion
#region Properties

    [
      Category("Control ID"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 0)
    ]
    public override string ID 
    {
      get { return base.ID; }
      set { base.ID = value; }
    }

    /// <summary>
    /// The property to work with ControlToExtend. But you can also programmatically assign ControlToExtend instead.
    /// </summary>
    [
      Category("Control To Extend"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 10),
      Editor(typeof(NCEControlConnectionTypeEditor), typeof(UITypeEditor)),
      DefaultValue(""),
      Description("The control to extend with DES features. Alternatively, you can programmatically assign a control instance to ControlToExtend.")
    ]
    public virtual string ControlIDToExtend 
    {
      get {
        return ControlToExtendConnection.ControlID;
      }
      set {
        ControlToExtendConnection.ControlID = value;
      }
      
    }

    /// <summary>
    /// Returns the control instance that this references or null if ControlIDToExtend = "". 
    /// </summary>
    [
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
      Browsable(false)
    ]
    public virtual Control ControlToExtend 
    {
      get {
        return ControlToExtendConnection.ControlInstance;
      }
      set {
        ControlToExtendConnection.ControlInstance = value;
      }
    }

    [
      Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ]
    public NCEControlConnection ControlToExtendConnection
    {
      get {
        // Created on first access so ControlIDToExtend can be assigned during markup parsing.
        if (fControlToExtendConnection == null )
        {
          fControlToExtendConnection = new NCEControlConnection(this);
        }
        return fControlToExtendConnection;
      }
    }


    /// <summary>
    /// The text of a hint 
    /// </summary>
    [
      Category("Hint"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      DefaultValue(""),
      Localizable(true),
      Description("When using the Hint feature, this is the text of the hint. It can contain HTML. If blank, the Control to extend's ToolTip will be used. Use HintLookupID to localize the hint.")
    ]
    public virtual string Hint 
    {
      get {
        return fHint;
      }
      set {
        // Setters that call Trim throw on null input.
        fHint = value.Trim();
      }
    }


    /// <summary>
    /// Can be used instead of Hint to provide text for the hint based on resources, database or files. This value is used if the lookup finds nothing.
    /// </summary>
    [
      Category("Hint"),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20),
      DefaultValue(""),
      Description("Alternative to Hint used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: Hint")
    ]
    public virtual string HintLookupID {
      get {
        return fHintLookupID;
      }
      set {
        fHintLookupID = value;
      }
    }

    /// <summary>
    /// text to be provided to the Help Button inside a popup hint box
    /// </summary>
    [
      Category("Hint"),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 25),
      Localizable(true),
      DefaultValue(""),
      Description("Provides data for use by the Help Button or other feature on the Popup Hint box. Its use depends on HintPopupView.HintButtonAction. For Append and Replace, it is actual text to show in the box. For Title, it replaces the title. For HyperLink or Script, it replaces the token {0} in the HintPopupView's HyperlinkUrlForHelpButton or ScriptForHelpButton properties.")
    ]
    public virtual string HintHelp {
      get {
        return fHintHelp;
      }
      set {
        fHintHelp = value.Trim();
      }
    }

    /// <summary>
    /// Can be used instead of HintHelp to provide text for the hint based on resources, database or files. This value is used if the lookup finds nothing.
    /// </summary>
    [
      Category("Hint"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 27),
      DefaultValue(""),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      Description("Alternative to HintHelp used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: Hint")
    ]
    public virtual string HintHelpLookupID {
      get {
        return fHintHelpLookupID;
      }
      set {
        fHintHelpLookupID = value;
      }
    }

    /// <summary>
    /// Selects the HintFormatter to show the hint's appearance. This is a name of an item in the HintManager's SharedHintFormatters collection.
    /// </summary>
    [
      Category("Hint"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30),
      DefaultValue("{DEFAULT}"),
      Description("The Globals.Page.HintManager.SharedHintFormatters defines various ways to display a hint. Select the desired HintFormatter by using its name here or leave it at {DEFAULT} to use the value from HintManager.DefaultSharedHintFormatterName. If you want to create a HintFormatter specific to this control, set this to \"\" and edit the properties of LocalHintFormatter.")
    ]
    public virtual string SharedHintFormatterName {
      get {
        return fSharedHintFormatterName;
      }
      set {
        fSharedHintFormatterName = value.Trim();
      }
    }

    /// <summary>
    /// Provides a hint formatter local to this object. 
    /// </summary>
    [
      Category("Hint"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100),
      Description("When none of the HintFormatters defined in HintManager.SharedHintFormatters is appropriate, use this HintFormatter. You must set SharedHintFormatterName to \"\" for this to be used."),
      PersistenceMode(PersistenceMode.Attribute),
      TypeConverter(typeof(HintFormatterConverter)),
      NotifyParentProperty(true),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
    ]
    public HintFormatterInControls LocalHintFormatter {
      get {
        if (fLocalHintFormatter == null )
        {
          fLocalHintFormatter = new HintFormatterInControls(this);
        }
        return fLocalHintFormatter;
      }
    }

    /// <summary>
    /// The ToolTip for the Control to Extend.
    /// </summary>
    [
      Category("ToolTip"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      DefaultValue(""),
      Description("Provides a ToolTip for the Control to Extend. It can be used as a traditional tooltip or with a PopupView tooltip box by using TooltipPopupViewName and setting HintManager.EnableToolTipsUsePopupViews to True.")
    ]
    public virtual string ToolTip {
      get { return fToolTip; }
      set { fToolTip = value; }
    }

    /// <summary>
    /// A Resource breakdown to lookup the ToolTip. ToolTip is used only if the lookup finds nothing.
    /// </summary>
    [
      Category("ToolTip"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 15),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      DefaultValue(""),
      Description("Alternative to ToolTip used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: Hint")
    ]
    public virtual string ToolTipLookupID {
      get {
        return fToolTipLookupID;
      }
      set {
        fToolTipLookupID = value.Trim();
      }
    }

    /// <summary>
    /// Looks up the tooltip text and memorizes it.
    /// </summary>
    protected virtual string GetLookedUpToolTip() 
    {
      // The looked-up tooltip is cached for the life of this instance, so later changes to ToolTip
      // or ToolTipLookupID are not seen once this has run. Precedence is lookup result, then
      // ToolTip, then the extended control's own ToolTip or Title attribute.
      if (fLookedupToolTip == null )
      {
        string tempDefaultToolTip = this.ToolTip;
        if (tempDefaultToolTip.Length == 0)
        {
          // Only a non-empty WebControl ToolTip is taken; an HtmlControl Title is taken when
          // present, even if it is empty.
          if (ControlToExtend is WebControl && ((WebControl) ControlToExtend).ToolTip.Length > 0)
          {
            tempDefaultToolTip = ((WebControl) ControlToExtend).ToolTip;
          }
          else if (ControlToExtend is HtmlControl && ((HtmlControl) ControlToExtend).Attributes["Title"] != null)
          {
            tempDefaultToolTip = ((HtmlControl) ControlToExtend).Attributes["Title"];
          }
        }
        fLookedupToolTip = StringLookup.StringIDLookup(this.ToolTipLookupID, tempDefaultToolTip, StringLookup.StringLookupGroup.Hints);
      }
      return fLookedupToolTip;
    }

    /// <summary>
    /// The name of the PopupView to replace standard tooltips. Requires HintManager.EnableToolTipsUsePopupViews to be True to be used.
    /// </summary>
    [
      Category("ToolTip"),
      Description("When using a tooltip and you want the standard tooltip replaced by a PopupView, this determines which globally defined PopupView is used. Specify the name, \"\" to use the standard tooltip, or \"{DEFAULT}\" to select the name defined globally in DefaultToolTipPopupViewName. Tooltips are only converted to PopupViews based on the HintManager.EnableToolTipsUsePopupViews property."),
      DefaultValue("{DEFAULT}"),
      Editor(typeof(HintPopupViewTypeEditor), typeof(UITypeEditor)),
      NotifyParentProperty(true),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 650)
    ]
    public virtual string ToolTipUsesPopupViewName {
      get { return fToolTipUsesPopupViewName; }
      set {
        fToolTipUsesPopupViewName = value.Trim();
      }
    }

    /// <summary>
    /// The validation group to use with the ControlIDToExtend. Has no effect for non-button controls.
    /// </summary>
    [
      Category("Submit the Page"),
      Description("Runs validators whose Group property matches this one when the Control To Extend attempts to submit the page. Use '*' to run all validators on the page."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      DefaultValue("")
    ]
    public virtual string Group {
      get { return fGroup; }
      set { fGroup = value; }
    }

    /// <summary>
    /// How to handle validation during the AutoPostBack if this is true.
    /// </summary>
    [
      Category("Submit the Page"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20),
      Description("When ControlToExtend is using AutoPostBack, this determines if validation must succeed to post back."),
      DefaultValue(AutoPostBackValidates.Control)
    ]
    public virtual AutoPostBackValidates AutoPostBackValidates {
      get {
        return fAutoPostBackValidates;
      }
      set {
        fAutoPostBackValidates = value;
      }
    }

    /// <summary>
    /// When AutoPostBack and this are both true, restore focus to the last control with focus after auto post back completes.
    /// </summary>
    [
      Category("Submit the Page"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30),
      Description("When AutoPostBack and this are both true, restore focus to the last control with focus after auto post back completes."),
      DefaultValue(false)
    ]
    public virtual bool AutoPostBackTracksFocus {
      get {
        return fAutoPostBackTracksFocus;
      }
      set {
        fAutoPostBackTracksFocus = value;
      }
    }

    /// <summary>
    /// Prompts the user before submitting a button 
    /// </summary>
    [
      Category("Submit the Page"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      DefaultValue(""),
      Description("Prompts to confirm that you want to submit the page. Overrides the default Confirm message of GarlaNia.DES.Globals.Page.ConfirmMessage when assigned. Use this when individual buttons need different messages.")
    ]
    public virtual string ConfirmMessage {
      get {
        return fConfirmMessage;
      }
      set {
        fConfirmMessage = value;
      }
    }

    /// <summary>
    /// A Resource breakdown to lookup a ConfirmMessage. ConfirmMessage is used only if the lookup finds nothing.
    /// </summary>
    [
      Category("Submit the Page"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 105),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      DefaultValue(""),
      Description("Alternative to ConfirmMessage used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: ConfirmMessages")
    ]
    public virtual string ConfirmMessageLookupID {
      get {
        return fConfirmMessageLookupID;
      }
      set {
        fConfirmMessageLookupID = value;
      }
    }

    /// <summary>
    /// Looks up the Confirm message and memorizes it.
    /// </summary>
    protected virtual string GetLookedUpConfirmMessage() 
    {
      if (fLookedupConfirmMessage == null )
      {
        // Cached after the first call; the ConfirmMessage property is the fallback when the lookup
        // finds nothing.
        fLookedupConfirmMessage = StringLookup.StringIDLookup(this.ConfirmMessageLookupID, this.ConfirmMessage, StringLookup.StringLookupGroup.ConfirmMessages);
      }
      return fLookedupConfirmMessage;
    }

    /// <summary>
    /// If true, the button or link will be disabled when clicked to submit the page. Use this to prevent a user from clicking submit twice and causing an extra round trip to the server.
    /// 
    /// This property has no effect with other controls.
    /// </summary>
    [
      Category("Submit the Page"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 110),
      DefaultValue(false),
      Description("When true and ControlToExtend is a button, the control will be disabled after the page submits.")
    ]
    public virtual bool DisableOnSubmit {
      get {
        return fDisableOnSubmit;
      }
      set {
        fDisableOnSubmit = value;
      }
    }

    /// <summary>
    /// Set to true when the button's position may change as the user clicks on it, to avoid requiring an extra click to submit the page.
    /// </summary>
    [
      Category("Submit the Page"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 150),
      Description("If the button requires an extra click to submit the page, its because its position changes as the user clicks on it. Set this to true to avoid that extra click."),
      DefaultValue(false)
    ]
    public virtual bool MayMoveOnClick {
      get {
        return fMayMoveOnClick;
      }
      set {
        fMayMoveOnClick = value;
      }
    }

    /// <summary>
    /// ID of a button control or control whose click will be executed when the user clicks Enter. This overrides the browser's default button.
    /// </summary>
    [
      Category("Submit the Page"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 200),
      Editor(typeof(ControlConnectionTypeEditor), typeof(UITypeEditor)),
      DefaultValue(""),
      Description("EnterSubmitsControlID points to a button or control that will be clicked when Enter is pressed. It overrides the browser's default rules for clicking Enter, which goes to a default button.")
    ]
    public virtual string EnterSubmitsControlID {
      get {
        return EnterSubmitsControlConnection.ControlID;
      }
      set {
        EnterSubmitsControlConnection.ControlID = value;
      }
    }

    /// <summary>
    /// The control to be clicked when the user clicks Enter. Alternative to EnterSubmitsControlID to assign a control instance programmatically.
    /// </summary>
    [
      Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ]
    public virtual Control EnterSubmitsControl {
      get {
        return EnterSubmitsControlConnection.ControlInstance;
      }
      set {
        EnterSubmitsControlConnection.ControlInstance = value;
      }
    }

    [
      Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ]
    public ControlConnection EnterSubmitsControlConnection {
      get {
        // The connection is created on first access and bound to the EnterSubmitsControlID
        // property name.
        if (fEnterSubmitsControlConnection == null )
        {
          fEnterSubmitsControlConnection = new ControlConnection(this, true, "EnterSubmitsControlID", null);
        }
        return fEnterSubmitsControlConnection;
      }
    }

    [
      Category("Behavior"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10),
      DefaultValue(true),
      Description("Determines if the control is used or not.")
    ]
    public virtual bool Enabled {
      get {
        return fEnabled;
      }
      set {
        fEnabled = value;
      }
    }

    /// <summary>
    /// When true, the ControlIDToExtend is being updated by an AJAX callback.
    /// </summary>
    [
      Category("Behavior"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20),
      DefaultValue(false),
      Description("When true, the ControlIDToExtend is being updated by an AJAX callback.")
    ]
    public virtual bool InAJAXUpdate
    {
      get {
        return fInAJAXUpdate;
      }
      set {
        fInAJAXUpdate = value;
      }
    }

    /// <summary>
    /// The ChangeMonitor group names marked changed when this control is edited.
    /// </summary>
    [
      Category("Behavior"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 200),
      DefaultValue(""),
      Description("When using the ChangeMonitor, the group name(s) defined here are marked changed when this control is edited. For multiple groups, use a pipe delimited list. For all groups, use \"*\".")
    ]
    public virtual string ChangeMonitorGroups
    {
      get {
        return fChangeMonitorGroups;
      }
      set {
        fChangeMonitorGroups = value.Trim();
      }
    }

    /// <summary>
    /// When ControlIDToExtend is a button, determines if the ChangeMonitor enables and disables it.
    /// </summary>
    [
      Category("Behavior"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 210),
      DefaultValue(ChangeMonitorEnablesSubmitControl.CausesValidationIsTrue),
      Description("Determines if the ChangeMonitor handles enabling and disabling this submit control as the changemonitor group is either set or cleared.")
    ]
    public virtual ChangeMonitorEnablesSubmitControl ChangeMonitorEnables
    {
      get {
        return fChangeMonitorEnables;
      }
      set {
        fChangeMonitorEnables = value;
      }
    }

    /// <summary>
    /// Do not use Visible. Use Enabled instead.
    /// </summary>
    [
      Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
      EditorBrowsable(EditorBrowsableState.Never)
    ]
    public override bool Visible
    {
      get {
        return base.Visible;
      }
      set {
        base.Visible = value;
      }
    }

    [
      Category("Behavior"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 30)
    ]
    public override bool EnableViewState
    {
      get {
        return base.EnableViewState;
      }
      set {
        base.EnableViewState = value;
      }
    }


#endregion
#region Implementing INamingObject

    /// <summary>
    /// INamingObject is really for the helper controls, but it would help to provide it here.
    /// </summary>
    [
      Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ]
    public INamingObject ParentNamingObject 
    {
      get {
        // This control is never nested under another naming object; assignments are ignored.
        return null;
      }
      set {
        // do nothing
      }
    }

#endregion
    /// <summary>
    /// All registration with the page happens here and only when Enabled and running under an HTTP
    /// request, so the design surface and disabled extenders add nothing. The steps assume
    /// ControlToExtend is set; a null control fails at the GetType calls below.
    /// </summary>
    protected override void OnPreRender(EventArgs e) {
      base.OnPreRender(e);

      if (Enabled && HttpContext.Current != null )
      {
        Control theControl = this.ControlToExtend;
        WebControl theWebControl = theControl as WebControl;
        DESPage theDESPage = Globals.Page;
        // The page must be registered before the hint, change monitor and submit managers are
        // used.
        theDESPage.RegisterWithPage();

        SetupToolTip();
        // Hints and change monitoring are only wired when the interactive pages feature is
        // licensed.
        if (ProductLicensing.InteractivePagesFound)
        {
          theDESPage.HintManager.AddHintToControl((ISupportsHints) this);

          theDESPage.ChangeMonitor.RegisterForChanges(theControl, this.ChangeMonitorGroups, this.Group);
        }

        // An explicit Group wins; otherwise the extended control's own ValidationGroup is found by
        // reflection, so any control type with that string property works.
        string theValGroup = this.Group;
        if (theValGroup.Length == 0)
        {
          PropertyInfo thePI = theControl.GetType().GetProperty("ValidationGroup");
          if (thePI != null)
          {
            object theValue = thePI.GetValue(theControl, null);
            if (theValue != null && ((string)theValue).Length > 0)
            {
              theValGroup = (string) theValue;
            }
          }
        }

        if (ProductLicensing.ProValidationFound)
        {
          // AutoPostBack is read by reflection so any control exposing a bool AutoPostBack can be
          // extended.
          PropertyInfo thePI = theControl.GetType().GetProperty("AutoPostBack");
          if (thePI != null )
          {
            bool isABP = false;
            // The "ABP" marker in view state keeps AutoPostBack treated as on in later requests,
            // even if the control's property no longer reports it.
            if (this.ViewStateMgr.ViewState["ABP"] != null)
            {
              isABP = true;
            }
            else
            {
              object theValue = thePI.GetValue(theControl, null);
              if (theValue != null && (bool) theValue)
              {
                isABP = true;
                // remember that AutoPostBack was on for later requests.
                this.ViewStateMgr.ViewState.Add("ABP", 1);
              }
            }
            if (isABP)
            {
              theDESPage.ExtendAutoPostBack(theControl, this.AutoPostBackValidates, theValGroup, this.AutoPostBackTracksFocus, this.InAJAXUpdate);
            }
          }
        }

        // Runs whether or not the features above are licensed; licensing is checked again inside.
        this.SetupSubmitControl(theDESPage, theValGroup);

        if (this.EnterSubmitsControl != null)
        {
          // When the user clicks Enter, this control's click method will
          // get executed
          theDESPage.RegisterKeyClicksControl(theControl, this.EnterSubmitsControl, 13, true);
        }

        // Smart change handling applies only to TextBox and only when that feature is licensed.
        if (theControl is System.Web.UI.WebControls.TextBox && ProductLicensing.TextBoxesFound)
        {
          theDESPage.RegisterTextBoxForSmartChanges(theControl, false);
        }

      }
    }
    /// <summary>
    /// Returns if ControlToExtend is any of our supported button types
    /// </summary>    
    public virtual bool IsControlToExtendAButton()
    {
      // Null when no control is assigned, in which case it is never treated as a button.
      Control theCout = this.ControlToExtend;
      if (theCout == null)
      {
        return false;
      }

      // IButtonControl covers Button, LinkButton and ImageButton; the HTML types are listed
      // separately because they do not implement it.
      if (theCout is IButtonControl || theCout is HtmlButton || theCout is HtmlInputButton || theCout is HtmlInputImage)
      {
        return true;
      }
      return false;
    }

    protected virtual void SetupToolTip()
    {
      Control theControl = this.ControlToExtend;
      // "OTT" holds the extended control's tooltip as it was before this extender first changed
      // it. On later requests the control is reset to that value first, so the looked-up tooltip
      // is not treated as the control's own.
      if (this.ViewStateMgr.ViewState["OTT"] != null)
      {
        string theOriginalToolTip = (string) this.ViewStateMgr.ViewState["OTT"];
        if (theControl is WebControl)
        {
          ((WebControl) theControl).ToolTip = theOriginalToolTip;
        }
        else if (theControl is HtmlControl)
        {
          // An empty saved value removes the Title attribute rather than writing an empty one.
          if (theOriginalToolTip.Length >0 )
          {
            ((HtmlControl) theControl).Attributes["Title"] = theOriginalToolTip;
          }
          else
          {
            ((HtmlControl) theControl).Attributes.Remove("Title");
          }
        }
      } 
      else
      {
        // First request: record the control's own tooltip. For an HtmlControl with no Title this
        // stores null, which later reads back as a missing "OTT" key and is captured again.
        string theOriginalToolTip = "";
        if (theControl is WebControl)
        {
          theOriginalToolTip = ((WebControl)theControl).ToolTip;
        }
        else if (theControl is HtmlControl)
        {
          theOriginalToolTip = ((HtmlControl)theControl).Attributes["Title"];
        }
        this.ViewStateMgr.ViewState.Add("OTT", theOriginalToolTip);
      }


      // now change it
      string theToolTip = this.GetLookedUpToolTip();
      // Runs on every request, after the original value has been restored or saved.
      if (theControl is WebControl)
      {
        ((WebControl) theControl).ToolTip = theToolTip;
      }
      else if (theControl is HtmlControl)
      {
        ((HtmlControl) theControl).Attributes["Title"] = theToolTip;
      }

    }

    /// <summary>
    /// Looks up the hint text and memorizes it.
    /// </summary>
    protected virtual string GetLookedUpHint() {
      if (fLookedupHint == null )
      {
        // Cached after the first call; later changes to Hint or HintLookupID are not seen.
        fLookedupHint = StringLookup.StringIDLookup(this.HintLookupID, this.Hint, StringLookup.StringLookupGroup.Hints);
      }
      return fLookedupHint;
    }

    /// <summary>
    /// Returns the hint for the control in fLookedupHint after looking up using a string lookup.
    /// </summary>
    public string GetHint()
    {
      return this.GetLookedUpHint();
    }

    /// <summary>
    /// Looks up the hint Help text and memorizes it.
    /// </summary>
    protected virtual string GetLookedUpHintHelp() {
      if (fLookedupHintHelp == null )
      {
        // Cached after the first call, with HintHelp as the fallback.
        fLookedupHintHelp = StringLookup.StringIDLookup(this.HintHelpLookupID, this.HintHelp, StringLookup.StringLookupGroup.Hints);
      }
      return fLookedupHintHelp;
    }

    /// <summary>
    /// Returns the HintHelp for the control in fLookedupHintHelp after looking up using a string lookup.
    /// </summary>
    public string GetHintHelp()
    {
      return this.GetLookedUpHintHelp();
    }

    public string GetToolTip()
    {
      // Returns the extended control's current tooltip, not the looked-up text; never null.
      Control theControl = ControlToExtend;
      if ( theControl is WebControl)
      {
        return ((WebControl)theControl).ToolTip;
      }
      else if ( theControl is HtmlControl)
      {
        string theToolTip = ((HtmlControl)theControl).Attributes["Title"];
        if (theToolTip != null)
        {
          return theToolTip;
        }
        else
        {
          return "";
        }
      }
      else
      {
        return "";
      }
    }

    /// <summary>
    /// Returns the control showing the hint.
    /// </summary>
    public Control GetControlShowingHint() 
    {
      return this.ControlToExtend;
    }

    protected virtual void SetupSubmitControl(DESPage pDESPage, string pValidationGroup) 
    {
      Control theControl;

      theControl = this.ControlToExtend;

      // see if this control causes validation.
      SubmitPageManager theSPM = pDESPage.SubmitPageManager;
      // Validation and confirmation are each forced off when their feature is not licensed, so an
      // unlicensed build registers no SubmitBehavior.
      bool CC = theSPM.ControlCausesValidation(theControl);
      if (!ProductLicensing.ProValidationFound)
        CC = false;
      string theConfirmMessage = GetLookedUpConfirmMessage();
      if (!ProductLicensing.InteractivePagesFound)
        theConfirmMessage = "";

      // Only plain buttons not already implementing IDESSubmitControl get a SubmitBehavior; those
      // controls handle submit themselves. The return skips the Menu, BulletedList and TreeView
      // handling.
      if (CC == true || theConfirmMessage.Length > 0)
      {
        if (!(theControl is IDESSubmitControl) && this.IsControlToExtendAButton())
        {
          // register for Submit handling
          SubmitBehavior theObj = new SubmitBehavior(theControl, CC, pValidationGroup, theConfirmMessage, this.DisableOnSubmit, this.MayMoveOnClick, this.InAJAXUpdate, this.ChangeMonitorGroups, this.ChangeMonitorEnables);
          theSPM.RegisterSubmitControl(theObj);
          return;
        }
      }

      // Menu, BulletedList or TreeView
      if (theControl is Menu)
      {
        theSPM.PrepareMicrosoftMenuControl((Menu) theControl, theConfirmMessage);
      }
      else if (theControl is BulletedList)
      {
        theSPM.RegisterBulletedListControl((BulletedList) theControl, theConfirmMessage, true);
      }
      else if (theControl is TreeView)
      {
        theSPM.PrepareMicrosoftTreeViewControl((TreeView) theControl, pValidationGroup);
      }

    }
    public virtual string GetName() 
    {
      // The trailing period lets callers append a member name.
      return Globals.GetControlName(this) + ".";
    }

    public virtual ExpandedPropertiesEditorForm.ControlDescription GetExpandedPropertiesDescription()
    {
      return new ExpandedPropertiesEditorForm.ControlDescription(this.GetType().Name, "NCE_Icon");
    }

    public virtual void SetChildrenInAJAXUpdate()
    {
      // nothing
    }

    public virtual void GetConnectedControls(UniqueControls pControls)
    {
      // nothing
    }
    /// <summary>
    /// Marks this control as having different settings for the InAJAXUpdate property during the latest ASP.NET render (via InAJAXUpdate).
    /// </summary>
    [
    Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    EditorBrowsable(EditorBrowsableState.Never)
    ]
    public InAJAXUpdateModified InAJAXUpdateModified
    {
      get {
        return fInAJAXUpdateModified;
      }
      set {
        fInAJAXUpdateModified = value;
      }
    }


    [
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    Browsable(false)
    ]
    public virtual ViewStateMgr ViewStateMgr
    {
      get {
        if (fViewStateMgr == null)
        {
          // Optimization is turned off so the "ABP" and "OTT" entries are saved with view state.
          fViewStateMgr = new ViewStateMgr(this, this.ViewState);
          fViewStateMgr.EnableOptimization = false;
        }
        return fViewStateMgr;
      }
    }

    protected override void LoadViewState(object pSavedState)
    {
      // ViewStateMgr unwraps its own data before the base class loads the rest, matching the
      // wrapping order in SaveViewState.
      base.LoadViewState(this.ViewStateMgr.LoadViewState(pSavedState));
    }

    protected override object SaveViewState()
    {
      return this.ViewStateMgr.SaveViewState(base.SaveViewState());
    }
  }
}
