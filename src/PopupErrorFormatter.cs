namespace GarlaNia.DES {
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Drawing.Design;
using System.ComponentModel;


/// <summary>Shows an image and a PopupView to contains the error message when it's activated.</summary>
[Description("Shows an image on the page. Displays the error message in a popup, either when the user clicks on the image, passes the mouse over it, or sets focus to the field.")]
public class PopupErrorFormatter : BaseImageErrorFormatter {

  /// <summary>
  /// Holds a caller-supplied popup view that takes precedence over PopupViewName whenever it is not
  /// null.
  /// </summary>
  protected ErrorMessagePopupView fOverriddenPopupView;
  /// <summary>
  /// The token "{DEFAULT}" is swapped for Globals.DefaultErrorMessagePopupViewName when the popup
  /// view is resolved in GetNamedPopupView.
  /// </summary>
  protected string                fPopupViewName = "{DEFAULT}";
  protected string                fErrorMessageHelp="";
  protected string                fErrorMessageHelpLookupID="";
  protected bool                  fPopupOnMouseOver = true;
  /// <summary>
  /// The value -1 means the global default delay is used. DefineProperties substitutes
  /// Globals.DefaultPopupOnMouseOverDelay for it.
  /// </summary>
  protected int                   fPopupOnMouseOverDelay = -1;
  protected bool                  fPopupOnFocus = true;
  protected int                   fPopupOnFocusDelay = 350;
  /// <summary>
  /// Caches the result of the help lookup. It stays null until the first call to
  /// GetLookedUpErrorMessageHelp.
  /// </summary>
  protected string                fLookedupErrorMessageHelp;
  protected bool                  fPopdownOnMouseExit;

  protected ControlConnection fTargetControlConnection;

 /// <summary>Constructor</summary>
 public PopupErrorFormatter():base() { }
 /// <summary>Constructor</summary> 
 public PopupErrorFormatter(String pName, ValidatorDisplay pDisplay):base(pName,pDisplay) { }

 /// <summary>Constructor</summary> 
 public PopupErrorFormatter(String pName, ValidatorDisplay pDisplay, string pPopupViewName):base(pName,pDisplay) { fPopupViewName = pPopupViewName; }
 /// <summary>Constructor</summary> 
 public PopupErrorFormatter(String pName, ValidatorDisplay pDisplay, ErrorMessagePopupView pPopupView):base(pName,pDisplay) { OverriddenPopupView = pPopupView; }
 /// <summary>Constructor</summary> 
 public PopupErrorFormatter(ValidatorDisplay pDisplay, int pGapBefore, GapType pGapBeforeType, Boolean pBlinkAllowed, string pImageURL, string pPopupViewName) : base(pDisplay, pGapBefore, pGapBeforeType, pBlinkAllowed, pImageURL) { 
        ImageURL = pImageURL;
        fPopupViewName = pPopupViewName;
 }
 /// <summary>Constructor</summary> 
 public PopupErrorFormatter(ValidatorDisplay pDisplay, int pGapBefore, GapType pGapBeforeType, Boolean pBlinkAllowed, string pImageURL, ErrorMessagePopupView pPopupView) : base(pDisplay, pGapBefore, pGapBeforeType, pBlinkAllowed, pImageURL) { 
        ImageURL = pImageURL;
        OverriddenPopupView = pPopupView;
 }
 /// <summary>Constructor</summary> 
 public PopupErrorFormatter(ValidatorDisplay pDisplay, Style pControlStyle, string pPopupViewName):base(pDisplay, pControlStyle) { 
        fPopupViewName = pPopupViewName;
 }
 /// <summary>Constructor</summary> 
 public PopupErrorFormatter(ValidatorDisplay pDisplay, Style pControlStyle, int pGapBefore, GapType pGapBeforeType, Boolean pBlinkAllowed, string pImageURL, string pPopupViewName) : base(pDisplay, pControlStyle, pGapBefore, pGapBeforeType, pBlinkAllowed, pImageURL) { 
        ImageURL = pImageURL;
        fPopupViewName = pPopupViewName;
 }

 /// <summary>Use a popup different than the one defined in DefaultErrorMessagePopupViewName by specifying its name.</summary>
 [Description("Determines which globally defined PopupView is used. Specify the name or use \"{DEFAULT}\" to select the name defined globally in DefaultErrorMessagePopupViewName.")]
 [DefaultValue("{DEFAULT}")]
 [Editor(typeof(ErrorMessagePopupViewTypeEditor), typeof(UITypeEditor))]
 [Category("Popup Content")]
 public virtual string PopupViewName {
  get { return fPopupViewName; }
  // Trim throws on a null value, so assign "" rather than null.
  set { fPopupViewName = value.Trim(); }
 }

 /// <summary>When a popup different globally defined one is needed, use this. It completely overrides assigning a name to PopupViewName.</summary>
 [Browsable(false)]
 [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
 public virtual ErrorMessagePopupView OverriddenPopupView {
  get { return fOverriddenPopupView; }
  set {
    // A static view is cloned so that later changes to this formatter's view do not alter the
    // shared instance.
    if (value != null && value.fStatic) { // clone if static.  Recommended for the Designer
      fOverriddenPopupView = ((ErrorMessagePopupView) value.Clone());
    } else {
      fOverriddenPopupView = value;
    }
  }
 }

 /// <value>Convert the popupview from the globals into an Overriden popupview for modification. Be sure to specify it.</value>
 public virtual HintPopupView GlobalToOverriddenPopupView(string pPopupViewName) {
    // The lookup by name goes through the global list. An unknown name throws an exception rather
    // than returning null.
    PopupView pv = Globals.ErrorMessagePopupViews.Find(pPopupViewName);
    if (pv == null) throw new ArgumentException("Could not find the PopupView named [" + pPopupViewName + "] in the PopupView definitions of the custom.des.config file.");
    OverriddenPopupView = ((ErrorMessagePopupView)pv);
    return (HintPopupView) pv;
 }




 /// <summary>Display a message to the user or use a button on the popup to provide help. If not specified, it uses the ErrorMessage property. If you don't want help specified, assign "" to it.</summary>
 [Category("Popup Content")]
 [Description("Provides data for use by the Help Button or other feature on the PopupView. Its use depends on ErrorMessagePopupView.HintButtonAction. For Append and Replace, it is actual text to show in the box. For Title, it replaces the title. For HyperLink or Script, it replaces the token {0} in the HintPopupView's HyperlinkUrlForHelpButton or ScriptForHelpButton properties.")]
 [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
 [DefaultValue("")]
 public virtual string ErrorMessageHelp {
  get { return fErrorMessageHelp; }
  // Trim throws on null. Assign "" to mean that no help is wanted.
  set { fErrorMessageHelp = value.Trim(); }
 }

 /// <summary>The display ErrorMessageHelp with replacement tokens applied</summary> 
 [Description("Alternative to ErrorMessageHelp used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: ErrorMessages")]
 [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
 [Category("Popup Content")]
 [DefaultValue("")]
 public virtual string ErrorMessageHelpLookupID {
  get { return fErrorMessageHelpLookupID; }
  set { fErrorMessageHelpLookupID = value; }
 }

 /// <returns>The string after the ID lookup has occurred. This is needed 
 /// for Design mode, so the design-time lookup can be different from
 /// run-time lookup.</returns>
 protected virtual string GetLookedUpErrorMessageHelp() {
    // The lookup runs once and is cached. Changing ErrorMessageHelp or ErrorMessageHelpLookupID
    // after the first call does not refresh the result.
    if (fLookedupErrorMessageHelp == null) 
      fLookedupErrorMessageHelp = StringLookup.StringIDLookup(ErrorMessageHelpLookupID, ErrorMessageHelp, StringLookup.StringLookupGroup.ErrorMessages);

    return fLookedupErrorMessageHelp;
 }



 /// <summary>When true, the Popup opens when the user moves the mouse over the error image on the page.</summary> 
 [Category("Behavior")]
 [Description("When true, if the user moves the mouse over the error formatter, it will popup after a delay defined in PopupOnMouseOverDelay. When false, the user must click on the error formatter to show the popup message box.")]
 [DefaultValue(true)]
 public virtual bool PopupOnMouseOver {
  get { return fPopupOnMouseOver; }
  set { fPopupOnMouseOver = value; }
 }

 /// <summary>When PopupOnMouseOver is true, this is the time delay between when the user moves the mouse over the toggle until it pops up. If 0, it pops up immediately.</summary> 
 [DefaultValue(-1)]
 [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 160)]
 [Description("When PopupOnMouseOver is true, this is the time delay between when the mouse moves over the toggle until it pops up. If 0, it pops up immediately. If -1, it uses the Global default. Value is in milliseconds.")]
 [Category("Behavior")]
 public virtual int PopupOnMouseOverDelay {
  get { return fPopupOnMouseOverDelay; }
  set {
    // Only -1 is accepted as a sentinel. For example, -2 throws, while 0 makes the popup open
    // immediately.
    if (value < -1) throw new ArgumentException("PopupOnMouseOverDelay must be -1 or higher. Use -1 to use the Global default.");
    fPopupOnMouseOverDelay = value;
  }
 }

 /// <summary>When PopupOnMouseOver is true, this determines if the Popup Window will pop down once the mouse is no longer over the Popup Window or the image.</summary> 
 [Category("Behavior")]
 [Description("Determines if PopupOnMouseOver will pop down the PopupView once the mouse moves off the error formatter.")]
 [DefaultValue(false)]
 public virtual bool PopdownOnMouseExit {
  get { return fPopdownOnMouseExit; }
  set { fPopdownOnMouseExit = value; }
 }

 /// <summary>When true, if the focus enters any data entry control assigned to the error 
 /// message in ControlIDToEvaluate and SecondControlIDToEvaluate properties.  
 /// It pops down when focus is lost.</summary> 
 [DefaultValue(true)]
 [Category("Behavior")]
 [Description("When true, if the focus enters any data entry control assigned to the error message in ControlIDToEvaluate and SecondControlIDToEvaluate properties. It pops down when focus is lost.")]
 public virtual bool PopupOnFocus {
  get { return fPopupOnFocus; }
  set { fPopupOnFocus = value; }
 }

 /// <summary>When PopupOnFocus is true, this is the time delay between when focus enters the control until it pops up. If 0, it pops up immediately.  Value is in milliseconds.</summary> 
 [Category("Behavior")]
 [DefaultValue(350)]
 [Description("When PopupOnFocus is true, this is the time delay between when focus enters the control until it pops up. If 0, it pops up immediately. Value is in milliseconds.")]
 [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 160)]
 public virtual int PopupOnFocusDelay {
  get { return fPopupOnFocusDelay; }
  set { 
    // No sentinel value is accepted here, so 0 is the smallest valid delay.
    if (value < 0) throw new ArgumentException("PopupOnFocusDelay must be 0 or higher.");
    fPopupOnFocusDelay = value;
  }
 }

 /// <summary>An ID to another control that specifies the exact control the popup is connected to.
 /// It must be in the same or a parent naming container.
 /// If not specified, it uses the last control it was assigned from the various 
 /// ControlIDToEvaluate and SecondControlIDToEvaluate properties.
 /// </summary> 
 [Category("Behavior")]
 [DefaultValue("")]
 [Description("An ID to another control that specifies the exact control which specifies where the popup appears. It must be in the same or a parent naming container.If not specified, it uses the last control it was assigned from the various ControlIDToEvaluate and SecondControlIDToEvaluate properties.")]
 [Editor(typeof(ControlConnectionTypeEditor), typeof(UITypeEditor))]
 [NotifyParentProperty(true)]
 public virtual string TargetControlID {
  get { return this.TargetControlConnection.ControlID; }
  set { this.TargetControlConnection.ControlID = value; }
 }
  /// <summary>Assign a control instance to TargetControl.
  /// Alternatively, use TargetControlID and specify the id of the control.
  /// If pTargetControl = null, no control is assigned.
  /// </summary>
  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public virtual Control TargetControl {
    get { return TargetControlConnection.ControlInstance; } 
    set { TargetControlConnection.ControlInstance = value; }
  }

  /// <summary>Manages the connectivity to the control assigned to TargetControlID / TargetControl</summary>
  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public ControlConnection TargetControlConnection {
   get {
      // The connection is created lazily, so TargetControlID and TargetControl can be used before
      // an owner exists. AddControls assigns the owner later.
      if (fTargetControlConnection == null) fTargetControlConnection = new ControlConnection((Control) null, true, "TargetControlID", (INamingObject) null);
      return fTargetControlConnection;
   }
  }

 /// <summary>Completely disabled on the PopupControl!</summary>
 [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
 [Browsable(false)]
 [EditorBrowsable(EditorBrowsableState.Never)]
 public override string ToolTip {
   get { return base.ToolTip; } 
   // Assignments are silently dropped, so the popup replaces the tooltip.
   set { }  // do nothing
 }

 [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
 [Browsable(false)]
 [EditorBrowsable(EditorBrowsableState.Never)]
 public override string ToolTipLookupID {
   get { return base.ToolTipLookupID; } 
   // Assignments are silently dropped for the same reason as ToolTip.
   set { }  // do nothing
 }
 [Browsable(false)]
 [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
 [EditorBrowsable(EditorBrowsableState.Never)]
 public override string ToolTipUsesPopupViewName {
   get { return base.ToolTipUsesPopupViewName; } 
   set { base.ToolTipUsesPopupViewName = value; }
 }




  public override string FormatterFunctionName {
   get { return "DES_PEFFmtter";  }
  }

  internal override int ProductLicense { get {   return 2; } }

  public override void AddControlsBody(System.Web.UI.Control pControl, BaseValidatorAction pAction, bool pVisible, string pParentID, string pParentClientID) {
    base.AddControlsBody(pControl, pAction, pVisible, pParentID, pParentClientID);
    // Each formatter reports its resolved view to the page so that the page can render every popup
    // view it needs.
    pAction.DESPage.UseErrorMessagePopupView(GetActivePopupView()); // give DESPage a chance to record the popup view it needs to render.
  }

 /// <summary>AddControls must be called before this is used or an exception is thrown.</summary> 
 public virtual ErrorMessagePopupView GetActivePopupView() {
    // A non-null override always wins over any named lookup.
    if (OverriddenPopupView != null) return OverriddenPopupView;
    return GetNamedPopupView(null);
 }

 public virtual ErrorMessagePopupView GetNamedPopupView(PopupViewList pPVList) {
     // A null list means the global ErrorMessagePopupViews is searched.
     if (pPVList == null) pPVList = Globals.ErrorMessagePopupViews;
     string  n = PopupViewName;
     if (n=="{DEFAULT}") n = Globals.DefaultErrorMessagePopupViewName;

    ErrorMessagePopupView pv = null;
    if (n.Length > 0) 
      pv = (ErrorMessagePopupView) pPVList.Find(n);

    // If the named view is missing, or the name is empty, resolution falls back to
    // "FACTORYDEFAULT" before giving up.
    if (pv == null)  
      pv = (ErrorMessagePopupView) pPVList.Find("FACTORYDEFAULT"); 

    // This is reached only when both the named view and "FACTORYDEFAULT" are missing. The message
    // then shows the resolved name.
    if (pv == null) throw new ArgumentException("Cannot find the name of the popup view, " + n +", in the Global list of ErrorMessagePopupViews.");
    return pv;
 }



  /// <summary>Override this to define any ScriptResource.axd files needed by the formatter.</summary> 
  public override void DefineJavaScript(DESPage pPage) {
    base.DefineJavaScript(pPage);
    pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.MouseOverPU);
  }

  /// <summary>Call this within OnPreRender or later to 
  /// write the properties needed for child classes to properly
  /// work with their client-side JavaScript files.</summary>
  /// <param name="pAction">the action the formatter can get data from.</param>
  /// <param name="pScriptBuilder">destination for the JavaScript object property assignments</param>
 public override void DefineProperties(BaseAction pAction, ScriptBuilder pScriptBuilder) {

    base.DefineProperties(pAction, pScriptBuilder);

    // A position of -1 means the view is not in a shared list. It gets its own client object under
    // an id ending in "_EMPV", plus its own scripts and style sheets.
    if (OverriddenPopupView != null && OverriddenPopupView.fPosInList == -1) { // Render it as its own instance, rather than using a static view and sharing it.
      OverriddenPopupView.CreateClientSideObject(pScriptBuilder, fClientID + "_EMPV", "EMPV");
      OverriddenPopupView.DefineJavaScript(pAction.DESPage); // tell it to register any javascript it needs
      OverriddenPopupView.SetupStyleSheetFiles(pAction.DESPage.StyleSheetManager);
    } else {
      // Named views are resolved against the page's list of static views used, so that "PIdx"
      // matches the index on the client side.
      ErrorMessagePopupView pv = (OverriddenPopupView == null? GetNamedPopupView(pAction.DESPage.fStaticErrorMessagePopupViewsUsed) : OverriddenPopupView);
      // Only the index is emitted, and the client reuses the shared view found at that position.
      pScriptBuilder.RegisterValue("PIdx", pv.fPosInList);
    }
    pScriptBuilder.RegisterStringWhenAssigned("Hlp", GetLookedUpErrorMessageHelp());
    // when false, no properties are needed
    pScriptBuilder.RegisterTrueAsOne("PUMO", PopupOnMouseOver); 
    // The delay and mouse-exit values are emitted only when mouse-over is on, because the client
    // does not need them otherwise.
    if (PopupOnMouseOver) {
      // For example, a delay of -1 with a global default of 500 emits 500, while 200 emits 200.
      pScriptBuilder.RegisterValue("Dly", this.PopupOnMouseOverDelay == -1 ? Globals.DefaultPopupOnMouseOverDelay : this.PopupOnMouseOverDelay);
      pScriptBuilder.RegisterValue("PUME", this.PopdownOnMouseExit);
    }
    
    pScriptBuilder.RegisterTrueAsOne("PUOF", this.PopupOnFocus);
    // A delay of 0 is not emitted, so the client default is used in that case.
    if (PopupOnFocus && this.PopupOnFocusDelay > 0) 
      pScriptBuilder.RegisterValue("PUOFDly", this.PopupOnFocusDelay);

    // "Tgt" is emitted only when a target resolves to a control.
    if (this.TargetControl != null)
      pScriptBuilder.RegisterStringWhenAssigned("Tgt", this.TargetControl.ClientID);


 }

 public override void AddControls(System.Web.UI.Control pControl, bool pVisible, BaseValidatorAction pAction) {
  // This has to be set AFTER the owner is set.  We don't do this in SetOwner, because
  // the naming object of the owner might not be available yet.  We need to
  // use the owner here, because at this time, designer mode can use the TargetControl property.
  // We are sure at this time that: 1) the owner is set and 2) the TargetControl reflects what
  // is in TargetControlID, even if there was a name change.
  TargetControlConnection.Owner  = pControl;
  // The owner must be assigned before base.AddControls runs, because the base code may read
  // TargetControl.
  base.AddControls(pControl, pVisible, pAction);
 }

 public override void AddDesignModeControls(System.Web.UI.Control pControl, BaseValidatorAction pAction) {
     base.AddDesignModeControls(pControl, pAction);
     // Design mode adds the style sheets of the active view itself, since DefineProperties is not
     // used to do so there.
     GetActivePopupView().SetupStyleSheetFiles(Globals.Page.StyleSheetManager);
 }

 public override string LineBreakText {
  get { 
    // Browsers without XHTML syntax get the non-self-closing form of the line break.
    if (!Globals.Page.Browser.SupportsXHTMLSyntax) return "<br>";
    return "<br />"; 
  }
 }
 /// <commentfrom cref="BaseErrorFormatter.Clone" />
 public override object Clone() {
    PopupErrorFormatter af = new PopupErrorFormatter();
    // Copy carries all popup settings, so a clone matches its source.
    af.Copy(this);
    return af;
  }

 /// <commentfrom cref="BaseErrorFormatter.Copy" />
 public override void Copy(BaseErrorFormatter pSource) {
  base.Copy(pSource);
  // Popup settings are copied only from another PopupErrorFormatter. Any other source yields only
  // the base settings.
  if (pSource is PopupErrorFormatter) {
    PopupViewName = ((PopupErrorFormatter) pSource).PopupViewName;
    // Copying through the property setter means a static view gets cloned rather than shared.
    OverriddenPopupView = ((PopupErrorFormatter) pSource).OverriddenPopupView;
    ErrorMessageHelp = ((PopupErrorFormatter) pSource).ErrorMessageHelp;
    ErrorMessageHelpLookupID = ((PopupErrorFormatter) pSource).ErrorMessageHelpLookupID;
    PopupOnMouseOver = ((PopupErrorFormatter) pSource).PopupOnMouseOver;
    PopupOnMouseOverDelay = ((PopupErrorFormatter) pSource).PopupOnMouseOverDelay;
    PopupOnFocus = ((PopupErrorFormatter) pSource).PopupOnFocus;
    PopupOnFocusDelay = ((PopupErrorFormatter) pSource).PopupOnFocusDelay;
    PopdownOnMouseExit = ((PopupErrorFormatter) pSource).PopdownOnMouseExit;
    this.TargetControlConnection.CopyFrom(((PopupErrorFormatter) pSource).TargetControlConnection);
  }
 }
  
}

}
