using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarlaNia.DES
{
  /// <summary>
  /// This component formats the error and hint for most server controls. Instead of associating each server control to its own format object,
  /// multiple controls points to this component by name.
  /// </summary>
  [CategoryOrder("HintFormatter")]
  public class HintFormatter
  {
    #region Fields
    public HintFormatter()
    {
      
    }
    public HintFormatter(string pName)
    {
      this.Name = pName;
    }
    public HintFormatter(Control pOwner)
    {
      this.Owner = pOwner;
    }

    private Control fOwner = null;
    protected ControlConnection fHintControlConnection = null;
    
    protected string fName = "";

    /// <summary>
    /// Popup is the default, so IsSetup returns true for a new formatter even with no other
    /// settings.
    /// </summary>
    protected HintDisplayMode fDisplayMode = HintDisplayMode.Popup;
    
    
    
    protected string fFormatterFunctionName = "";
    
    
    /// <summary>
    /// "{DEFAULT}" is a marker that GetNamedPopupView replaces with the global default view name.
    /// </summary>
    protected string fPopupViewName = "{DEFAULT}";
 
    protected HintPopupView fOverriddenPopupView = null;

    protected bool fInToolTip = true;
    protected bool fInStatusBar = false;
    protected bool fHiddenOnError = false;

    protected string fTextFunctionName = "";
    protected string fInitFunctionName = "";

    /// <summary>
    /// Starts at -1; it is not used by any of the code in this class.
    /// </summary>
    internal int Offset = -1;


    #endregion

    #region Properties
    /// <summary>
    /// Hints are set on Owner.
    /// Needed for ControlConnection.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal virtual Control Owner
    {
      // The connection getter runs here, so setting Owner always creates the connection if it is
      // missing and passes the owner on.
      set
      {
        this.fOwner = value;
        this.HintControlConnection.Owner = value;
      }
      get
      {
        return this.fOwner;
      }
    }
    /// <summary>
    /// The name of the HintFormatter. Required when shared, ignored when embedded in a control.
    /// </summary>
    [
      Category("HintFormatter"),
      Description("A unique name for this ErrorFormatter. It is required. This name is used in the textbox's SharedHintFormatterName property."),
      NotifyParentProperty(true),
      DefaultValue(""),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 1)
    ]
    public virtual string Name
    {
      get
      {
        return fName;
      }
      set
      {
        // A null value throws here; text is stored trimmed, so " x " becomes "x".
        // FormatterFunctionName, PopupViewName, TextFunctionName and InitFunctionName work the
        // same way.
        this.fName = value.Trim();
      }
    }

    /// <summary>
    /// Determines how the hint is displayed: on screen or in a popup
    /// </summary>
    [
      Category("HintFormatter"),
      Description("Determines how the hint is displayed: on screen or in a popup. Use Static or Dynamic + the HintControlID for an on screen control."),
      DefaultValue(HintDisplayMode.Popup),
      NotifyParentProperty(true),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 30)
    ]
    public virtual HintDisplayMode DisplayMode
    {
      get
      {
        return fDisplayMode;
      }
      set
      {
        fDisplayMode = value;
      }
    }

    /// <summary>
    /// The control that will display the hint.
    /// </summary>
    [
      Category("HintFormatter"),
      DefaultValue(""),
      Description("HintControlID is the control where the hint will be shown on the page. It must be setup when DisplayMode is set to Static or Dynamic. If the control is NOT in the same or a parent naming container, assign it programmatically to the HintControl property."),
      Editor(typeof(InnerHTMLControlConnectionTypeEditor), typeof(UITypeEditor)),
      NotifyParentProperty(true),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 50)
    ]
    public virtual string HintControlID
    {
      get
      {
        return this.HintControlConnection.ControlID;
      }
      set
      {
        this.HintControlConnection.ControlID = value;
      }
    }

    [
    Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    ]
    public virtual Control HintControl
    {
      get
      {
        return this.HintControlConnection.ControlInstance;
      }
      set
      {
        this.HintControlConnection.ControlInstance = value;
      }
    }

    /// <summary>
    /// The instance of the HintControlConnection
    ///</summary>
    [
    Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    ]
    public ControlConnection HintControlConnection
    {
      get
      {
        if (this.fHintControlConnection == null)
        {
          // Created on first use with whatever Owner holds at that moment; the Owner setter keeps
          // it up to date afterwards.
          this.fHintControlConnection = new InnerHTMLControlConnection(this.Owner, true,
            "HintControlID", null);
        }
        return this.fHintControlConnection;
      }
    }



    /// <summary>
    /// The name of a javascript function that formats the hint. It adds or overrides the formatting performed by DisplayMode.
    /// </summary>
    [
      Category("HintFormatter"),
      Description("This is the name of a javascript function that shows and hides the hint. When assigned, it overrides or augments the DisplayMode. Not used when DisplayMode is a PopupStyle."),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      DefaultValue(""),
      NotifyParentProperty(true),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 90)
    ]
    public virtual string FormatterFunctionName
    {
      get
      {
        return fFormatterFunctionName;
      }
      set
      {
        fFormatterFunctionName = value.Trim();
      }
    }
    /// <summary>
    /// Determines the popup view to use from DefaultHintPopupView or DefaultToolTipPopupView
    /// </summary>
    [
      Category("HintFormatter"),
      Editor(typeof(HintPopupViewTypeEditor), typeof(UITypeEditor)),
      Description("Determines which globally defined PopupView is used. Specify the name or use \"{DEFAULT}\" to select the name defined globally in DefaultHintPopupViewName or DefaultToolTipPopupViewName (for tooltips when hints are not associated with the control)."),
      DefaultValue("{DEFAULT}"),
      NotifyParentProperty(true),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)
    ]
    public virtual string PopupViewName
    {
      get{
        return fPopupViewName;
      }
      set{
        fPopupViewName = value.Trim();
      }
    }
    /// <summary>
    /// Overrides the PopupView instance completely.
    ///</summary>
    [
    Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    ]
    public virtual HintPopupView OverriddenPopupView
    {
      get
      {
        return fOverriddenPopupView;
      }
      set
      {
        // Shared static views are cloned, so later changes on this formatter do not alter the
        // global instance; other views are stored by reference.
        if (value != null && value.fStatic == true)
        {
          // assigning a clone of the value prevets the static version from being dirty.
          fOverriddenPopupView = (HintPopupView)value.Clone();
        }
        else
        {
          fOverriddenPopupView = value;
        }
      }
    }
    public virtual HintPopupView GlobalToOverriddenPopupView(string pPopupViewName)
    {
      PopupView tGlobalPV = Globals.HintPopupViews.Find(pPopupViewName);
      if (tGlobalPV == null)
        throw new ArgumentException("Could not find the PopupView named [" + pPopupViewName + "] in the PopupView definitions of the custom.des.config file.");
      // Goes through the setter, so a static global view is stored as a clone while the uncloned
      // global view is returned.
      OverriddenPopupView = (HintPopupView)tGlobalPV;
      
      return (HintPopupView)tGlobalPV;
    }
    /// <summary>
    /// When true, the message appears in the Browser's StatusBar.
    ///</summary>
    [
      Category("HintFormatter"),
      Description("Show the Hint in the browser's status bar."),
      NotifyParentProperty(true),
      DefaultValue(false),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 120)
    ]
    public virtual bool InStatusBar
    {
      get
      {
        return fInStatusBar;
      }
      set
      {
        fInStatusBar = value;
      }
    }

    /// <summary>
    /// When true, shows the hint in a ToolTip if the ToolTip is not already assigned.
    ///</summary>
    [
      Category("HintFormatter"),
      Description("Show the Hint as the Tooltip, but only if the Tooltip is unassigned."),
      DefaultValue(true),
      NotifyParentProperty(true),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 130)
    ]

    public virtual bool InToolTip
    {
      get
      {
        return fInToolTip;
      }
      set
      {
        fInToolTip = value;
      }
    }
    /// <summary>
    /// Hint only works when there are no validators attached detecting an error.
    /// Only works with HintControlID, but not a Popup.
    /// </summary>
    [
      Category("HintFormatter"),
      Description("Do not show the hint in the HintControl when any validator attached to this control reports an error."),
      DefaultValue(false),
      NotifyParentProperty(true),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 140)
    ]
    public virtual bool HiddenOnError
    {
      get
      {
        return fHiddenOnError;
      }
      set
      {
        fHiddenOnError = value;
      }
    }
    /// <summary>
    /// The name of a javascript function that returns the text property of the Error object or null to disable the hint.
    /// </summary>
    [
      Category("HintFormatter"),
      Description("This is the name of a javascript function that customizes the hint text or disables the hint by returning null."),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      DefaultValue(""),
      NotifyParentProperty(true),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 200)
    ]
    public virtual string TextFunctionName
    {
      get
      {
        return fTextFunctionName;
      }
      set
      {
        fTextFunctionName = value.Trim();
      }
    }
    /// <summary>
    /// The name of a javascript function that will be called when init is called
    ///</summary>
    [
      Category("HintFormatter"),
      Description("This is the name of a javascript function that shows and hides the hint. When assigned, it overrides or augments the DisplayMode. Not used when DisplayMode is a PopupStyle."),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      DefaultValue(""),
      NotifyParentProperty(true),
     OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 210)
    ]
    public virtual string InitFunctionName
    {
      get
      {
        return fInitFunctionName;
      }
      set
      {
        fInitFunctionName = value.Trim();
      }
    }

    #endregion

    /// <summary>
    /// Returns true when the hint is active. That can be caused by the HintControl being
    /// set, the FormatFunctionName being used, DisplayMode being Popup, InStatusBar being true,
    /// or InToolTip being true.
    ///</summary>
    /// <param name="pTestTooltip">when false, InToolTip is ignored</param>
    public bool IsSetup(bool pTestTooltip)
    {
      // Passing true means Static or Dynamic counts as active only when a HintControl or a
      // FormatterFunctionName is present.
      return this.IsHintOnPageSetup(true) || this.DisplayMode == HintDisplayMode.Popup ||
        this.fInStatusBar || ( pTestTooltip && this.fInToolTip);
    }
    /// <summary>
    /// True when the only active feature is InToolTip.
    ///</summary>
    public bool OnlyToolTipIsSetup()
    {
      if (InToolTip)
      {
        bool tNotOnly = this.IsHintOnPageSetup(true) || this.DisplayMode == HintDisplayMode.Popup ||
          this.fInStatusBar;
        return !tNotOnly;
      }
      return false;
    }

    /// <summary>
    /// Returns true when the on page display is used: HintDisplayMode other than Popup and/or a FormatFunctionName defined.
    ///</summary>
    /// <param name="pTestHintControl">when true, also evaluates the HintControl and returns false when not defined, </param>
    public bool IsHintOnPageSetup(bool pTestHintControl)
    {
      // In Static or Dynamic mode with pTestHintControl false, on-page display counts as set up
      // even without a target control.
      if (this.DisplayMode == HintDisplayMode.Static || DisplayMode == HintDisplayMode.Dynamic)
      {
        if (pTestHintControl && this.HintControl == null && this.FormatterFunctionName.Length == 0)
        {
          return false;
        }
        else
          return true;
      }
      // In Popup or other modes, a formatter function alone is enough to make on-page display
      // active.
      if (this.FormatterFunctionName.Length > 0)
        return true;
      return false;
    }
    /// <summary>
    /// Test if the asciend popup styl support the HintHelpProeprty feature
    ///</summary>
    /// <returns>true if it does, false if it does not</returns>
    public virtual bool SupportsHintHelpProperty()
    {
      PopupView tPV = this.GetActivePopupView();
      return tPV != null && tPV.TextualHelpFeatureSupported();
    }

    /// <summary>
    /// Determines which PopupView to use. Checks the OverRiddenPopupView, then PopupViewName, then fDefaultHintPopupViewName.
    /// </summary>
    /// <returns>The right popupview from the available choices</returns>
    public virtual HintPopupView GetActivePopupView()
    {
      // Outside Popup mode there is no active view, even when OverriddenPopupView is assigned.
      if (this.DisplayMode != HintDisplayMode.Popup)
        return null;
      if (OverriddenPopupView != null)
        return OverriddenPopupView;

      return GetNamedPopupView(this.PopupViewName, null, Globals.DefaultHintPopupViewName);
    }
    /// <summary>
    /// Gets the hint popup view with the provided name, looking in the specified global popup view list, and then falling back to a default global popup view.
    /// </summary>
    /// <param name="pPopupViewName">The name of the popup view to get</param>
    /// <param name="pPVList">The global popup view list to search if you are searching a list that is not the default list</param>
    /// <param name="pGlobalDefault">The name of the default global popup view if the real one can't be found</param>
    /// <returns></returns>
    public static HintPopupView GetNamedPopupView(string pPopupViewName,
      PopupViewList pPVList, string pGlobalDefault)
    {
      if (pPVList == null)
        pPVList = Globals.HintPopupViews;

      string tName = pPopupViewName;
      // Only this exact marker text is swapped; any other name is looked up as written.
      if (tName == "{DEFAULT}")
        tName = pGlobalDefault;

      HintPopupView tPopupView = null;
      // Lookup order: the named view, then "FACTORYDEFAULT", and if neither is found an exception
      // is thrown, so a null result is never returned.
      if (tName.Length > 0)
        tPopupView = (HintPopupView)pPVList.Find(tName);
      if (tPopupView == null)
        tPopupView = (HintPopupView)pPVList.Find("FACTORYDEFAULT");
      if (tPopupView == null)
        throw new ArgumentException("Cannot find the name of the popup view, " + tName +
          ", in the Global list of HintPopupViews.");

      return tPopupView;
    }
    /// <summary>
    /// Generates the javascript that will define it on the browser.
    /// </summary>
    /// <returns>true if a difference is noted and thus it should persist </returns>
    public bool GetClientSideScript(ScriptBuilder pScript, string pPropertyName,
      DESPage pDESPage, bool pDisableHintOnLabel, bool pEnableToolTipsUsePopupViews)
    {
      // start from assuming using the virtual gets
      int tDisplayMode = (int)this.DisplayMode;
      string tHintControlID = "";
      string tFormatterFunctionName = this.FormatterFunctionName;
      bool tHiddenOnError = this.HiddenOnError;

      // In Popup mode a formatter function is never sent, and browsers without popup support get
      // no script and a false return.
      if (DisplayMode == HintDisplayMode.Popup)
      {
        if (!pDESPage.Browser.SupportsPopups)
        {
          return false;
        }
        tFormatterFunctionName = "";
      }
      else
      {
        // An invisible hint control is not referenced, because it is not rendered and its client
        // ID would point to nothing.
        if (this.HintControl != null && this.HintControl.Visible == true)
        {
          tHintControlID = this.HintControl.ClientID;
        }
      }
      // Disabling the hint on the label hides the hint control on the server; only the status bar
      // output can remain.
      if (pDisableHintOnLabel)
      {
        if (HintControl != null)
        {
          HintControl.Visible = false;
        }
        if (this.InStatusBar == false)
        {
          return false;
        }
        else
        {
          // Mode 0 with no ID, function or hide-on-error leaves only the status bar flag in effect
          // on the client.
          tDisplayMode = 0; // None
          tHintControlID = "";
          tHiddenOnError = false;
          tFormatterFunctionName = "";
        }

      }
      if (pPropertyName.Length > 0)
        pScript.StartObjectProperty(pPropertyName);
      else
        pScript.StartObject(); // no prefix

      // Values 10 and above are never written as "Md"; the client then falls back to its own
      // default.
      if (tDisplayMode < 10) 
        pScript.RegisterValue("Md", tDisplayMode);

      if (DisplayMode == HintDisplayMode.Popup || pEnableToolTipsUsePopupViews)
      {
        HintPopupView tPopupView = OverriddenPopupView;
        if (tPopupView == null)
        {
          tPopupView = GetNamedPopupView(PopupViewName,
            null, Globals.DefaultHintPopupViewName);
        }
        pDESPage.UseHintPopupView(tPopupView);

        // A position of -1 means the view is not in a shared list, so its full client object,
        // script and style sheets are sent inline.
        if (this.OverriddenPopupView != null
          && this.OverriddenPopupView.fPosInList == -1)
        {
          OverriddenPopupView.CreateClientSideObject(pScript, this.Owner.ClientID + "_HPV", "HPV");
          OverriddenPopupView.DefineJavaScript(pDESPage);
          OverriddenPopupView.SetupStyleSheetFiles(pDESPage.StyleSheetManager);
        }
        else
        {

          // Shared views are passed by their index ("PIdx") in the page's static list instead of
          // being sent in full.
          tPopupView = (this.OverriddenPopupView == null) ?
            GetNamedPopupView(PopupViewName,
            pDESPage.fStaticHintPopupViewsUsed, Globals.DefaultHintPopupViewName) :
            this.OverriddenPopupView;
          pScript.RegisterValue("PIdx", tPopupView.fPosInList);
          pDESPage.UseHintPopupView(tPopupView);
        }
        // 1 means popup only, 2 means tooltips use popup views, and 3 means both.
        int tPopupViewMode = 0;
        if (pEnableToolTipsUsePopupViews && this.DisplayMode == HintDisplayMode.Popup)
          tPopupViewMode = 3;
        else if (pEnableToolTipsUsePopupViews)
          tPopupViewMode = 2;
        else
          tPopupViewMode = 1;
        pScript.RegisterValue("PVMd", tPopupViewMode);
      }

      pScript.RegisterStringWhenAssigned("ID", tHintControlID);
      pScript.RegisterTrueAsOne("SB", InStatusBar);
      pScript.RegisterTrueAsOne("TT", InToolTip);
      pScript.RegisterTrueAsOne("E", tHiddenOnError);
      if (tFormatterFunctionName.Length > 0)
        pScript.RegisterMethod("FF", tFormatterFunctionName);

      if (TextFunctionName.Length > 0)
        pScript.RegisterMethod("HTF", TextFunctionName);
      if (InitFunctionName.Length > 0)
        pScript.RegisterMethod("IF", InitFunctionName);
      pScript.EndElement();
      return true;
    }

    /// <summary>
    /// Copies the properties of the specified HintFromatter instance into this instance.
    /// </summary>
    ///<remarks>This allows copying collections of HintFormatters because ICloneable is not often
    ///not implemented or does not act as desired.</remarks>
    public virtual void CopyFrom(HintFormatter pHintFormatter)
    {
      this.DisplayMode = pHintFormatter.DisplayMode;
      this.FormatterFunctionName = pHintFormatter.FormatterFunctionName;
      this.HiddenOnError = pHintFormatter.HiddenOnError;
      // The control link is copied through the connection, keeping this instance's owner.
      this.HintControlConnection.CopyFrom(pHintFormatter.HintControlConnection);
      this.TextFunctionName = pHintFormatter.TextFunctionName;
      this.InitFunctionName = pHintFormatter.InitFunctionName;
      this.PopupViewName = pHintFormatter.PopupViewName;
      // Goes through the setter, so a static view is cloned instead of shared.
      this.OverriddenPopupView = pHintFormatter.OverriddenPopupView;
      this.InStatusBar = pHintFormatter.InStatusBar;
      this.InToolTip = pHintFormatter.InToolTip;

      // The name is copied last. Offset is never copied.
      this.Name = pHintFormatter.Name;
      
    }

    #region Type Converter Support

    /// <summary>
    /// Return a string that describes the most interesting information.
    ///</summary>
    /// <returns>the string</returns>
    internal string GetTypeConverterText()
    {
      // For example, Static with no control gives "DisplayMode: Static ControlID: [not assigned]".
      string tText = "DisplayMode: " + (this.DisplayMode).ToString();
      if (this.DisplayMode == HintDisplayMode.Dynamic ||
       this.DisplayMode == HintDisplayMode.Static)
      {
        tText += " ControlID: ";
        if (this.HintControlID.Length > 0)
        {
          tText += this.HintControlID;
        }
        else
          tText += "[not assigned]";
      }
      else if (this.DisplayMode == HintDisplayMode.Popup)
      {
        tText += " PopupViewName: " + this.PopupViewName;
      }
      return tText;
    }
    #endregion


  }
}
