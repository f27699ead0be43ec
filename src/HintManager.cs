using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarlaNia.DES
{
  #region HintManager
  /// <summary>
  /// The HintManager class controls the Helper Messages and Tool Tips for the page.
  /// </summary>
  [TypeConverter(typeof(GarlaNia.DES.PageManagerDesigner.AssignGlobalSettingsTypeConverter))]
  [CategoryOrder("Hints")]
  public class HintManager
  {
    #region Classes
    /// <summary>
    /// Defines a validator that participates in the replacement of the {~} hint text argument
    /// </summary>
    /// <remarks>
    /// The control class must implement GetHintTokenControl so it returns the control participating
    /// in the {~} replacement feature. This must match the ControlToValidate. Validation Extenders
    /// use the Validation Control for this output.
    /// </remarks> 
    public interface IHintTokenControl
    {
      /// <summary>
      /// Returns the control used with TextCounters
      /// </summary>
      /// <remarks>
      /// This cannot be the form hosting this control. It should be the control the user entered
      /// the text into.
      /// </remarks>
      Control GetHintTokenControl();
    }

    /// <summary>
    /// Receives requests to add a hint. 
    /// </summary>
    /// <remarks>
    /// Methods of the HintManager class add a FormFieldEntry to the collection which is saved
    /// in this page until the end of the phase.
    /// </remarks>
    protected class HintDefinition
    {
      #region Properties
      protected Control fFocusControl;
      /// <summary>
      /// The control ID of the control that has hint.
      /// </summary>
      /// <remarks>
      /// If Control is assigned, this is its UniqueID. 
      /// </remarks> 
      public Control FocusControl
      {
        get { return fFocusControl; }
        set { fFocusControl = value; }
      }

      protected string fHTMLTagID = "";
      /// <summary>
        /// The ID of the HTML tag that is focusable that has this hint.
      /// </summary>
      public string HTMLTagID
      {
        get { return fHTMLTagID; }
        set { fHTMLTagID = value.Trim(); }
      }

      protected string fHintText = "";
      /// <summary>
      /// The hint to display by default
      /// </summary>
      public string HintText
      {
        get { return fHintText; }
        set { fHintText = value; }
      }

      protected string fHintHelp = "";
      /// <summary>
      /// The Help hint
      /// </summary>
      public string HintHelp
      {
        get { return fHintHelp; }
        set { fHintHelp = value; }
      }

      protected HintFormatter fHintFormatter = null;
      /// <summary>
      /// The HintFormatter to use - this has priority over SharedHintFormatterName if returns a value.
      /// </summary>
      public HintFormatter HintFormatter
      {
        get { return fHintFormatter; }
        set { fHintFormatter = value; }
      }

      protected string fSharedHintFormatterName = "";
      /// <summary>
      /// The name of a HintFormatter in HintManager.SharedHintFormatters
      /// </summary>
      public string SharedHintFormatterName
      {
        get { return fSharedHintFormatterName; }
        set { fSharedHintFormatterName = value.Trim(); }
      }

      protected Control fOverrideHintControl = null;
      /// <summary>
      /// Overrides the HintControlID
      /// </summary>
      public Control OverrideHintControl
      {
        get { return fOverrideHintControl; }
        set { fOverrideHintControl = value; }
      }

      #endregion
      #region Constructors
      /// <summary>
      /// Constructs entry using a UniqueID and HintFormatter. 
      /// </summary>
      public HintDefinition(Control pFocusControl, string pHintText, string pHintHelp, HintFormatter pHintFormatter, Control pOverrideHintControl)
      {
        if (pFocusControl == null)
          throw new ArgumentException("pFocusControl parameter must contain a control.");
        if (pHintFormatter == null)
          throw new System.ArgumentException("pHintFormatter parameter must be assigned a HintFormatter.");

        FocusControl = pFocusControl;
        HintText = pHintText;
        HintHelp = pHintHelp;
        HintFormatter = pHintFormatter;
        OverrideHintControl = pOverrideHintControl;
      }
      /// <summary>
      /// Constructs entry using a UniqueID and shared HintFormatter name
      /// </summary>
      public HintDefinition(Control pFocusControl, string pHintText, string pHintHelp, string pSharedHintFormatterName, Control pOverrideHintControl)
      {
        if (pFocusControl == null)
          throw new ArgumentException("pFocusControl parameter must contain a control.");
        if (pSharedHintFormatterName.Length == 0)
          throw new System.ArgumentException("pSharedHintFormatterName parameter must contain the name of a HintFormatter.");

        FocusControl = pFocusControl;
        HintText = pHintText;
        HintHelp = pHintHelp;
        SharedHintFormatterName = pSharedHintFormatterName;
        OverrideHintControl = pOverrideHintControl;
      }
      /// <summary>
      /// Constructs entry using an HTMLTagID and HintFormatter. 
      /// </summary>
      public HintDefinition(string pHTMLTagID, string pHintText, string pHintHelp, HintFormatter pHintFormatter)
      {
        if (pHTMLTagID.Length == 0)
          throw new ArgumentException("pHTMLTagID parameter must contain an ID to an HTML tag.");
        if (pHintFormatter == null)
          throw new System.ArgumentException("pHintFormatter parameter must be assigned a HintFormatter.");

        HTMLTagID = pHTMLTagID;
        HintText = pHintText;
        HintHelp = pHintHelp;
        HintFormatter = pHintFormatter;
      }
      /// <summary>
      /// Constructs entry using an HTMLTagID and shared HintFormatter name
      /// </summary>
      public HintDefinition(string pHTMLTagID, string pHintText, string pHintHelp, string pSharedHintFormatterName)
      {
        if (pHTMLTagID.Length == 0)
          throw new ArgumentException("pHTMLTagID parameter must contain an ID to an HTML tag.");
        if (pSharedHintFormatterName.Length == 0)
          throw new System.ArgumentException("pSharedHintFormatterName parameter must contain the name of a HintFormatter.");

        HTMLTagID = pHTMLTagID;
        HintText = pHintText;
        HintHelp = pHintHelp;
        SharedHintFormatterName = pSharedHintFormatterName;
      }
      #endregion
    }
    /// <summary>
    /// Receives requests to add a tool tip on a control
    /// </summary>
    /// <remarks>
    /// Methods of the HintManager class add a ToolTipDefinition to the collection which is saved
    /// in this page until the end of the phase.
    /// </remarks>
    protected class ToolTipDefinition
    {
      protected Control fControlWithToolTip;
      /// <summary>
      /// The Control with the tool tip
      /// </summary>
      public Control ControlWithToolTip
      {
        get { return fControlWithToolTip; }
      }

      protected string fClientID = "";
      /// <summary>
      /// The Control's ClientID, in case ControlWithToolTip is null.
      /// </summary>
      public string ControlWithToolTipClientID
      {
        get { return fClientID; }
      }

      protected HintPopupView fOverriddenPopupView = null;
      /// <summary>
      /// A PopupView object in the form's object structure to use for this one, if 
      /// PopupViewName is blank.
      /// </summary>
      public HintPopupView OverriddenPopupView
      {
        get { return fOverriddenPopupView; }
      }


      protected string fPopupViewName = "";
      /// <summary>
      /// The name of the PopupView to use for the tool tip.
      /// </summary>
      public string PopupViewName
      {
        get { return fPopupViewName; }
      }
      /// <summary>
      /// Constructs entry using HintPopupView by name
      /// </summary>
      public ToolTipDefinition(Control pControlWithToolTip, string pPopupViewName)
      {
        fControlWithToolTip = pControlWithToolTip;
        fClientID = fControlWithToolTip.ClientID;
        fPopupViewName = pPopupViewName;
      }

      /// <summary>
      /// Constructs entry using a specific object of HintPopupView
      /// </summary>
      public ToolTipDefinition(Control pControlWithToolTip, HintPopupView pOverriddenPopupView)
      {
        fControlWithToolTip = pControlWithToolTip;
        fClientID = fControlWithToolTip.ClientID;
        fOverriddenPopupView = pOverriddenPopupView;
      }

      /// <summary>
      /// Constructs entry using HintPopupView by name
      /// </summary>
      public ToolTipDefinition(string pControlWithToolTipClientID, string pPopupViewName)
      {
        fControlWithToolTip = null;
        fClientID = pControlWithToolTipClientID;
        fPopupViewName = pPopupViewName;
      }
    }
    #endregion
    private ArrayList fHintDefinitions = new ArrayList();

    private DESPage fDESPage = null;

    protected Control fOwner = null;
    /// <summary>
    /// The control that owns this HintManager.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public Control Owner
    { get { return fOwner; } }


    bool fEnabled = true;
    /// <summary>
    /// True when the hint system should output its JavaScript and key HTML tags.
    /// </summary>
    /// <remarks>
    /// This is true if the DESPage determines JavaScript is turned on.
    /// </remarks>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public bool Enabled
    { get { return fEnabled; } }

    HintFormattersList fSharedHintFormatters = null;
    /// <summary>
    /// Returns an Array of HintFormatters that are shared by any control on the page. 
    /// </summary>
    /// <seealso cref="HintFormatter"/>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
    [Category("Hints")]
    [Description("A list of HintFormatters shared by the controls on this page. Controls can specify their own HintFormatter or request one from this list.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    [Editor(typeof(GarlaNia.DES.HintFormatterCollectionEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(GarlaNia.DES.HintFormattersListCollectionConverter))]
    [NotifyParentProperty(true)]
    public HintFormattersList SharedHintFormatters
    {
      get
      {
        if (fSharedHintFormatters == null)
          fSharedHintFormatters = new HintFormattersList(Owner);
        return fSharedHintFormatters;
      }
    }



    protected string fDefaultSharedHintFormatterName = "";
    /// <summary>
    /// When using shared HintFormatters, this can be used to reference the default one.
    /// </summary>
    /// <remarks>
    /// This is the same as setting HintFormatter.Default to True on one of the HintFormatters in the 
    /// SharedHintFormatters collection. If there is more than one HintFormatter assigned to a control,
    /// only the latest one assigned works.
    /// </remarks>
    [Category("Hints")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20)]
    [DefaultValue("")]
    [Description("When the SharedHintFormatterName is the text \"{DEFAULT}\", it is replaced by this value. It allows a page-level default.")]
		[NotifyParentProperty(true)]
    [Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor))]
    public virtual string DefaultSharedHintFormatterName
    {
      get { return fDefaultSharedHintFormatterName; }
      set { fDefaultSharedHintFormatterName = value.Trim(); }
    }


    protected TrueFalseDefault fToolTipsAsHints = TrueFalseDefault.Default;
    /// <summary>
    /// When true, and the Control.ToolTip property is assigned but not the Control.Hint 
    /// or local HintFormatter.HintText property, the tool tip is placed inside
    /// the HintControlID instead of the ToolTip property. 
    /// </summary>
    /// <remarks>
    /// <para>
    /// ToolTips are browser dependent, so where it appears vary per browser. The
    /// safest place for hint text is inside an HTML control. </para>
    /// </remarks>
    [DefaultValue(TrueFalseDefault.Default)]
    [Category("Hints")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 50)]
    [Description("When a control has its ToolTip property assigned and its Hint property unassigned, setup a Hint with the same text as the ToolTip.\nWhen set to Default, the page uses this global setting: {0}.")]
    [NotifyParentProperty(true)]
    public virtual TrueFalseDefault ToolTipsAsHints
    {
      get { return fToolTipsAsHints; }
      set { fToolTipsAsHints = value; }
    }

    public bool GetToolTipsAsHints()
    {
      switch (fToolTipsAsHints)
      {
        case TrueFalseDefault.True: return true;
        case TrueFalseDefault.False: return false;
        // Default defers to the global setting, and an unknown value counts as true.
        case TrueFalseDefault.Default: return Globals.DefaultToolTipsAsHints;
        default: return true;
      }
    }

    protected HintsShowErrors fHintsShowErrors = HintsShowErrors.Default;
    /// <summary>
    /// When using the Hint feature on any control, use this to merge one or all validation errors currently 
    /// shown on that control with the Hint text.
    /// </summary>
    [Category("Hints")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
    [DefaultValue(HintsShowErrors.Default)]
    [Description("When using the Hint feature on any control, use this to merge one or all validation errors currently shown on that control with the Hint text.\nWhen set to Default, the page uses this global setting: {0}.")]
    [NotifyParentProperty(true)]
    public virtual HintsShowErrors HintsShowErrors
    {
      get { return fHintsShowErrors; }
      set { fHintsShowErrors = value; }
    }

    protected string fHintsShowErrorsCssClass = "";
    /// <summary>
    /// When using the Hint feature on any control and validation error, apply this style sheet class name 
    /// to the HintControlID to make it stand out.
    /// </summary>
    [DefaultValue("")]
    [Category("Hints")]
    [Description("When HintManager.HintsShowErrors is set to show errors and a validation error is detected, this style sheet class name is applied to the HintControlID to make it stand out.\nWhen blank, the page uses this global setting: \"{0}\".")]
    [NotifyParentProperty(true)]
    [Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor))]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 110)]
    public virtual string HintsShowErrorsCssClass
    {
      get { return fHintsShowErrorsCssClass; }
      set { fHintsShowErrorsCssClass = value.Trim(); }
    }
    protected string fHintsShowErrorsCssClass2 = "";

    /// <summary>
    /// When using the Hint feature on any control and validation error, apply this style sheet class name to individual error messages in the
    /// hint area.
    /// </summary>
    [Category("Hints")]
    [DefaultValue("")]
    [Description("When HintManager.HintsShowErrors is set to show errors and a validation error is detected, this style sheet class name is applied to individual error messages shown in the hint control without affecting the overall HintControl or the Hint's text.\nWhen blank, the page uses this global setting: \"{0}\".")]
    [NotifyParentProperty(true)]
    [Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor))]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 120)]
    public virtual string HintsShowErrorsCssClass2
    {
      get { return fHintsShowErrorsCssClass2; }
      set { fHintsShowErrorsCssClass2 = value.Trim(); }
    }

    protected string fHintsShowErrorsSeparator = "&nbsp;";
    /// <summary>
    /// When using the Hint feature on any control and validation error, this text is inserted between the 
    /// fields first error message and the hint text. 
    /// </summary>
    /// <remarks> 
    /// You generally want to use the &lt;br/&gt; tag so that the hint
    /// text begins on a new line.
    /// </remarks>
    [NotifyParentProperty(true)]
    [Category("Hints")]
    [DefaultValue("&nbsp;")]
    [Description("When HintManager.HintsShowErrors is set to show errors and a validation error is detected, this text is inserted between each error message and the hint. It can include HTML tags.\nWhen \"&nbsp;\", the page uses this global setting: {0}.")]
    [Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor))]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 130)]
    public virtual string HintsShowErrorsSeparator
    {
      get { return fHintsShowErrorsSeparator; }
      set { fHintsShowErrorsSeparator = value; }
    }

    protected string fHintsShowTextCounterSeparator = "<br />";
    /// <summary>
    /// When using the Hint feature on any control and TextCounter added the message, this text is inserted 
    /// between the Hint text and the TextCounter message. 
    /// </summary>
    /// <remarks> 
    /// You generally want to use the &lt;br/&gt; tag so that the TextCounter
    /// text begins on a new line.
    /// </remarks>
    [NotifyParentProperty(true)]
    [Category("Hints")]
    [DefaultValue("<br />")]
    [Description("When the TextCounter will add its text into the Hint, this text is inserted between each the hint and textcounter message so long as the hint has text. It can include HTML tags.\nWhen \"&nbsp;\", the page uses this global setting: {0}.")]
    [Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor))]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 180)]
    public virtual string HintsShowTextCounterSeparator
    {
      get { return fHintsShowTextCounterSeparator; }
      set { fHintsShowTextCounterSeparator = value; }
    }


    private bool fAllowBlankHints = false;
    /// <summary>
    /// Enables the feature of ignoring empty hints, so the text property can be filled in by the
    /// client-side function.
    /// </summary>
    [Category("Hints")]
    [NotifyParentProperty(true)]
    [DefaultValue(false)]
    [Description("Normally hints are not created if the hint text is blank. This creates the hint when blank. Used when you use the HintTextFunctionName property.")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 200)]
    public bool AllowBlankHints
    {
      get { return fAllowBlankHints; }
      set { fAllowBlankHints = value; }
    }

    protected int fPopupOnFocusDelay = 350;
    /// <summary>
    /// Enables a delay in DynamicPopup - only used when PopupOnFocus = true
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 300)]
    [Category("Hints")]
    [DefaultValue(350)]
    [Description("When PopupOnFocus is true, this is the time delay between when focus enters the control until it pops up. If 0, it pops up immediately. Value is in milliseconds.")]
    public virtual int PopupOnFocusDelay
    {
      get { return fPopupOnFocusDelay; }
      set
      {
        // Zero means the popup shows immediately. Negative delays are rejected.
        if (value < 0)
          throw new System.ArgumentException("PopupOnFocusDelay must be 0 or higher.");

        fPopupOnFocusDelay = value;
      }
    }

    private bool fDisableHintOnLabel = false;

    protected TrueFalseDefault fEnableToolTipsUsePopupViews = TrueFalseDefault.Default;
    /// <summary>
    /// Overrides the Globals.DefaultEnableToolTipsUsePopupViews.
    /// </summary>
    [Description("Enables switching tooltips to PopupViews. When enabled, controls that are using hints, tooltips or the NativeControlExtender can switch from the standard browser tooltip to a PopupView defined in the Hints system.")]
    [DefaultValue(TrueFalseDefault.Default)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 400)]
    [Category("Hints")]
    public virtual TrueFalseDefault EnableToolTipsUsePopupViews
    {
      get { return fEnableToolTipsUsePopupViews; }
      set { fEnableToolTipsUsePopupViews = value; }
    }
    protected bool IsToolTipsUsePopupViewsEnabled()
    {
      switch (EnableToolTipsUsePopupViews)
      {
        case TrueFalseDefault.True:
          return true;
        case TrueFalseDefault.False:
          return false;
        default:
          return Globals.DefaultEnableToolTipsUsePopupViews;
      }
    }

    protected ArrayList fRequiredHintTokens = null;

    protected ArrayList fToolTipDefinitions = null;

    public HintManager(DESPage pDESPage)
    {
      // The page-backed manager turns itself off when the page disables JavaScript or the browser
      // lacks reliable scripting.
      fDESPage = pDESPage;
      fOwner = pDESPage.OwnerPage;
      TrueBrowser lBrowser = pDESPage.Browser;
      fEnabled = fDESPage.JavaScriptEnabled && lBrowser.SupportsJavaScript1_2 && lBrowser.ReliableScripting;

      // Hints on labels also need DIV visibility, DIV containment and innerHTML support. When
      // these are missing, AddHintFormattersScript hides the formatters' hint controls.
      fDisableHintOnLabel = !fEnabled || !lBrowser.DIVSupportsStyleVisibility || !lBrowser.DIVGoodContainer || !lBrowser.SupportsInnerHTML;
    }


    /// <summary>
    /// Constructs a HintManager object that is not associated with a DESPage object.
    /// </summary>
    /// <remarks>
    /// This is for the case of Global.Config.ServerSideHint.LocalHintFormatter and another control
    /// having the same instance of that object.
    /// 
    /// You cannot do much with this object, but it now has an Owner so that Local HintFormatters
    /// work.
    /// </remarks>
    public HintManager(System.Web.UI.Control pOwner)
    {
      // fDESPage stays null here. Any method that touches the page throws a NullReferenceException
      // on this instance.
      fOwner = pOwner;
    }


    /// <summary>
    /// Prepares for client-side manipulation of the hints and tool tips. To be called during PreRender.
    /// </summary>
    public void AddScriptsToPage()
    {
      // This repeats the Enabled test live against fDESPage instead of using the cached fEnabled.
      if (fDESPage.JavaScriptEnabled && fDESPage.Browser.ReliableScripting && fDESPage.Browser.SupportsJavaScript1_2)
      {
        if (fHintDefinitions.Count > 0)
        {
          // Hint globals are written before the formatters and the definitions, because both
          // depend on gDES_HG being defined.
          DefineHintGlobals();
          AddHintFormattersScript();
          AddHintDefinitionsScript();
        }
        else if (fDESPage.fForceClientSideToolkitGlobals && !fDESPage.fInCallback)
          DefineHintGlobals();

        DefineToolTipGlobals();
        if (fToolTipDefinitions != null)
          AddToolTipDefinitionsScript();
      }
    }
    /// <summary>
    /// Adds to JavaScript the HintFormatter locale and path where needed
    /// </summary>
    protected void AddHintFormattersScript()
    {
      if (SharedHintFormatters.Count > 0)
      {
        // During a callback the formatter array is not sent again. The hiding of hint controls
        // below still runs.
        if (!fDESPage.AJAXManager.InCallback)
        {
          int lNumAdded = 0; // hints disabled or not visible
          bool lEnableToolTipsUsePopupViews = IsToolTipsUsePopupViewsEnabled();

          ScriptBuilder pBuilder = new ScriptBuilder();
          pBuilder.StartElement("var gDES_HFmts=", ";");


          pBuilder.StartArray();
          foreach (HintFormatter lHintFormatter in SharedHintFormatters)
            if (lHintFormatter.GetClientSideScript(pBuilder, "", fDESPage, fDisableHintOnLabel, lEnableToolTipsUsePopupViews))
              lNumAdded++;
          pBuilder.EndElement();
          pBuilder.EndElement();

          // The block is registered only when at least one formatter produced script. A list that
          // is entirely disabled leaves gDES_HFmts undefined.
          if (lNumAdded > 0)
            fDESPage.ClientScripts.RegisterClientScriptBlock("gDES_HFmts", pBuilder.GetScript(), true, 20);
        }

        if (fDisableHintOnLabel)
          foreach (HintFormatter lHintFormatter in SharedHintFormatters)
            if (lHintFormatter.HintControl != null)
              lHintFormatter.HintControl.Visible = false;
      }
    }

    /// <summary>
    /// Adds to JavaScript the definition of every hint on the page
    /// </summary>
    protected void AddHintDefinitionsScript()
    {
      ScriptBuilder pBuilder = new ScriptBuilder();
      pBuilder.StartArray();

      foreach (HintDefinition lHintDefinition in fHintDefinitions)
        GetHintDefinitionScript(lHintDefinition, pBuilder);
      pBuilder.EndElement();

      string lScript;
      if (!fDESPage.AJAXManager.InCallback)
      {
        fDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Hint);
        lScript = "DES_InitHints(" + pBuilder.GetScript() + ");\n";

        fDESPage.ClientScripts.RegisterStartupScript("HintDefs", lScript, true, 20);
      }
      else
      {
        fDESPage.AJAXManager.AddScriptToCallback(fDESPage.OwnerPage, pBuilder, ScriptFunction.DES_InitHint, AJAXManager.cHintOrder);
      }

    }

    /// <summary>
    /// Computes a single hint definition, that corresponds to a HintArray entry
    /// </summary>
    /// <param name="pHintDefinition"></param>
    /// <param name="pScript"></param>
    protected void GetHintDefinitionScript(HintDefinition pHintDefinition, ScriptBuilder pScript)
    {
      HintFormatter lHintFormatter = null;
      // A shared name takes priority over a local formatter. A name that cannot be found is a
      // configuration error and throws.
      if (pHintDefinition.SharedHintFormatterName.Length > 0)
      {
        lHintFormatter = SharedHintFormatters.GetByName(pHintDefinition.SharedHintFormatterName);
        if (lHintFormatter == null)
          throw new DESException("When setting up Hints, a HintFormatter named ["
            + pHintDefinition.SharedHintFormatterName + "] for use with ["
            + pHintDefinition.FocusControl.UniqueID + "] does not exist in GarlaNia.DES.Globals.Page.SharedHintFormatters.");
      }
      else
        lHintFormatter = pHintDefinition.HintFormatter;

      // Formatters that are not set up, blank hints without a text function, and popups on
      // browsers without popups are left out of the array.
      if (!lHintFormatter.IsSetup(true))
        return;

      if (lHintFormatter.TextFunctionName.Length == 0 && pHintDefinition.HintText.Length == 0 && !fAllowBlankHints)
        return;

      if (lHintFormatter.DisplayMode == HintDisplayMode.Popup && !fDESPage.Browser.SupportsPopups)
        return;

      string lFindMethodName = "";
      string lFocusControlID = "";

      if (pHintDefinition.FocusControl != null)
      {
        lFocusControlID = pHintDefinition.FocusControl.ClientID;
        ThirdPartyControlClientSideDef lThirdPartyConfig = Globals.Config.ThirdPartyControls.FindClientSide(pHintDefinition.FocusControl);

        // The init script has to be installed before ClientIDTemplate is applied, because it may
        // change the ID.
        if (lThirdPartyConfig != null)
          // register any init script before we get the FindControlID. The Init Script may modify that ID
          lThirdPartyConfig.InstallInitScript(pHintDefinition.FocusControl, fDESPage);

        if (lThirdPartyConfig != null && lThirdPartyConfig.ClientIDTemplate.Length > 0)
          lFocusControlID = lThirdPartyConfig.ClientIDTemplate.Replace("{CLIENTID}", lFocusControlID);

        if (lThirdPartyConfig != null && lThirdPartyConfig.GetChildHUMethodScript.Length > 0)
          lFindMethodName = Globals.Page.RegisterThirdPartyFunction(pHintDefinition.FocusControl, lThirdPartyConfig.GetChildHUMethodScript, "GetChildHUMethod");
        // Third-party configuration comes first. The generic child-method lookup is used only when
        // it produced no name.
        if (lFindMethodName.Length == 0)
          lFindMethodName = Globals.FindGetChildMethod(pHintDefinition.FocusControl);
      }
      else
        lFocusControlID = pHintDefinition.HTMLTagID;


      pScript.StartObject();
      pScript.RegisterValue("CID", lFocusControlID);
      // Carriage returns are turned into "{NEWLINE}" so the text survives as a script string. Line
      // feeds are left as they are.
      pScript.RegisterValue("H", pHintDefinition.HintText.Replace("\r", "{NEWLINE}"));
      pScript.RegisterStringWhenAssigned("Hlp", pHintDefinition.HintHelp.Replace("\r", "{NEWLINE}"));

      if (pHintDefinition.SharedHintFormatterName.Length > 0)
        pScript.RegisterValue("Idx", lHintFormatter.Offset);
      else
        pHintDefinition.HintFormatter.GetClientSideScript(pScript, "Fmt", fDESPage, fDisableHintOnLabel, IsToolTipsUsePopupViewsEnabled());

      if (pHintDefinition.OverrideHintControl != null)
        pScript.RegisterValue("OvID", pHintDefinition.OverrideHintControl.ClientID);
      if (lFindMethodName.Length > 0)
        pScript.RegisterMethod("GCM", lFindMethodName);

      pScript.RegisterValue("PUDly", PopupOnFocusDelay);
      pScript.EndElement();
    }

    /// <summary>
    /// Adds to JavaScript the defintion of global hint settings
    /// </summary>
    public void DefineHintGlobals()
    {
      // server-side: defaults to Hint.
      if (this.HintsShowErrors == HintsShowErrors.Default)
        fHintsShowErrors = HintsShowErrors.Hint;

      if (Enabled && !fDESPage.AJAXManager.InCallback)
      {
        // don't bother sending this if hints with errors is disabled
        if (fDESPage.fForceClientSideToolkitGlobals || HintsShowErrors != HintsShowErrors.Hint)
        {
          ScriptBuilder lBuilder = new ScriptBuilder();
          lBuilder.StartElement("var gDES_HG=", ";");
          lBuilder.StartObject();

          lBuilder.RegisterValue("HSE", Convert.ToInt32(HintsShowErrors));
          lBuilder.RegisterValue("ECss", StyleSheetManager.PrepCssClassForBrowser(HintsShowErrorsCssClass, null, fDESPage));
          lBuilder.RegisterValue("ECss2", StyleSheetManager.PrepCssClassForBrowser(HintsShowErrorsCssClass2, null, fDESPage));
          lBuilder.RegisterValue("ESep", HintsShowErrorsSeparator);

          lBuilder.EndElement();
          lBuilder.EndElement();

          // register script
          fDESPage.ClientScripts.RegisterClientScriptBlock("DES_HintGlobals", lBuilder.GetScript(), true, 19);
        }
      }
    }


    /// <summary>
    /// Add to JavaScript the tooltip global settings
    /// </summary>
    public void DefineToolTipGlobals()
    {
      if (Enabled && !fDESPage.AJAXManager.InCallback)
      {
        if (fDESPage.fForceClientSideToolkitGlobals || this.IsToolTipsUsePopupViewsEnabled())
        {
          ScriptBuilder lBuilder = new ScriptBuilder();
          lBuilder.StartElement("var gDES_TTG=", ";");
          lBuilder.StartObject();

          lBuilder.RegisterValue("DlyS", Globals.ToolTipShowDelay);
          lBuilder.RegisterValue("DlyH", Globals.ToolTipHideDelay);
          lBuilder.RegisterTrueAsOne("HOC", Globals.ToolTipHideOnClick);
          lBuilder.RegisterTrueAsOne("HOT", Globals.ToolTipHideOnTyping);

          lBuilder.EndElement();
          lBuilder.EndElement();

          // register script
          fDESPage.ClientScripts.RegisterClientScriptBlock("DES_TTGlobals", lBuilder.GetScript(), true, 19);
          fDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.ToolTips);
        }
      }
    }


    /// <summary>
    /// Adds to JavaScript the definition of every tooltip added
    /// </summary>
    protected void AddToolTipDefinitionsScript()
    {
      ScriptBuilder pBuilder = new ScriptBuilder();
      pBuilder.StartArray();

      foreach (ToolTipDefinition lToolTipDefinition in fToolTipDefinitions)
        GetToolTipDefinitionScript(lToolTipDefinition, pBuilder);
      pBuilder.EndElement();

      string lScript;
      if (!fDESPage.AJAXManager.InCallback)
      {
        fDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.ToolTips);
        lScript = "DES_TTInitTROs(" + pBuilder.GetScript() + ");\n";

        fDESPage.ClientScripts.RegisterStartupScript("ToolTipDefs", lScript, true, 21);
      }
      else
        fDESPage.AJAXManager.AddScriptToCallback(fDESPage.OwnerPage, pBuilder, ScriptFunction.DES_InitToolTipReplace, AJAXManager.cToolTipReplacementsOrder);
    }

    /// <summary>
    /// Computes a single tooltip definition, that corresponds to a ToolTipArray entry
    /// </summary>
    /// <param name="pToolTipDefinition"></param>
    /// <param name="pScript"></param>
    protected void GetToolTipDefinitionScript(ToolTipDefinition pToolTipDefinition, ScriptBuilder pScript)
    {
      // A hidden control is dropped. A definition made from a client ID has no control and is
      // always processed.
      if (pToolTipDefinition.ControlWithToolTip != null && !pToolTipDefinition.ControlWithToolTip.Visible)
        // no need to process when invisible
        return;

      // A definition needs either a popup view object or a view name. Otherwise it adds nothing to
      // the array.
      if (pToolTipDefinition.OverriddenPopupView == null && pToolTipDefinition.PopupViewName.Length == 0)
        // nothing to do, do not process.
        return;

      pScript.StartObject();
      pScript.RegisterValue("CID", pToolTipDefinition.ControlWithToolTipClientID);

      HintPopupView lPopupView = (pToolTipDefinition.OverriddenPopupView == null 
        ? HintFormatter.GetNamedPopupView(pToolTipDefinition.PopupViewName, null, Globals.DefaultToolTipPopupViewName)
        : pToolTipDefinition.OverriddenPopupView);

      // need to account for this PopupView's static HintPopupViews it uses.
      fDESPage.UseHintPopupView(lPopupView);

      HintPopupView lOverriddenPopupView = pToolTipDefinition.OverriddenPopupView;
      // A fPosInList of -1 means the view is not in the page's static list. It is then written
      // inline with an ID built from the ClientID plus "_TTPV".
      if (lOverriddenPopupView != null && lOverriddenPopupView.fPosInList == -1)
      {
        // output it now
        lOverriddenPopupView.CreateClientSideObject(pScript,
          pToolTipDefinition.ControlWithToolTipClientID + "_TTPV", "PV");
        lOverriddenPopupView.DefineJavaScript(fDESPage);
        lOverriddenPopupView.SetupStyleSheetFiles(fDESPage.StyleSheetManager);
      }
      else
      {
        // we only need its index
        lPopupView = (lOverriddenPopupView == null
          ? HintFormatter.GetNamedPopupView(pToolTipDefinition.PopupViewName, fDESPage.fStaticHintPopupViewsUsed, Globals.DefaultToolTipPopupViewName)
          : lOverriddenPopupView);
        // A listed view is sent only by its index into the page's static popup views.
        pScript.RegisterValue("Idx", lPopupView.fPosInList);
        fDESPage.UseHintPopupView(lPopupView);
      }
      pScript.EndElement();
    }


    /// <summary>
    /// Before prerender, the DESPage has this object. It can access settings into itself for later
    /// </summary>
    /// <param name="pDESPage"></param>
    internal void TransferPropertiesToRealHintManager(DESPage pDESPage)
    {
      // Each setting is copied only when it differs from its default, so values already set on the
      // page's manager are kept.
      HintManager lRealHint = pDESPage.HintManager;

      // these dependecies are settable at this point
      if (this.AllowBlankHints)
        lRealHint.AllowBlankHints = this.AllowBlankHints;
      if (this.DefaultSharedHintFormatterName.Length > 0)
        lRealHint.DefaultSharedHintFormatterName = this.DefaultSharedHintFormatterName;
      if (this.HintsShowErrors != HintsShowErrors.Default)
        lRealHint.HintsShowErrors = this.HintsShowErrors;
      if (this.HintsShowErrorsCssClass.Length > 0)
        lRealHint.HintsShowErrorsCssClass = this.HintsShowErrorsCssClass;
      if (this.HintsShowErrorsCssClass2.Length > 0)
        lRealHint.HintsShowErrorsCssClass2 = this.HintsShowErrorsCssClass2;
      if (this.HintsShowErrorsSeparator != "&nbsp;")
        lRealHint.HintsShowErrorsSeparator = this.HintsShowErrorsSeparator;
      if (this.HintsShowTextCounterSeparator != "<br />")
        lRealHint.HintsShowTextCounterSeparator = this.HintsShowTextCounterSeparator;
      // always output these. Takes too little memory to test.
      lRealHint.EnableToolTipsUsePopupViews = this.EnableToolTipsUsePopupViews;
      lRealHint.ToolTipsAsHints = this.ToolTipsAsHints;
      lRealHint.PopupOnFocusDelay = PopupOnFocusDelay;

      // any HintFormatters defined on the external Hint Manager need to move up to the page's
      if (fSharedHintFormatters != null && fSharedHintFormatters.Count > 0)
      {
        // The page's shared list is replaced as a whole. Adding without validation skips the name
        // and control checks, which were met earlier.
        lRealHint.SharedHintFormatters.Clear();

        foreach (HintFormatter lFmt in this.SharedHintFormatters)
          lRealHint.SharedHintFormatters.Add(lFmt, false);
      }
    }
    #region Public Methods

    /// <summary>
    /// Returns true if the name given refers to a HintFormatter within this Page's control structure
    /// </summary>
    /// <param name="pName">The name of the HintFormatter to find.</param>
    /// <remarks>
    /// This name must be specified in HintFormatter.Name during design-time for the object.<br>&nbsp;</br>
    /// If the name is blank, this method always returns false.
    /// </remarks> 
    public virtual bool IsDefined(string pName)
    {
      // "{DEFAULT}" maps to the page default. An empty result is never treated as defined.
      if (pName == "{DEFAULT}")
        pName = DefaultSharedHintFormatterName;

      if (pName.Length == 0)
        return false;
      return (fSharedHintFormatters != null && fSharedHintFormatters.GetByName(pName) != null);
    }

    /// <summary>
    /// Returns the local HintFormatter, the named one or the default one (determined by
    /// DefaultSharedHintFormatterName).
    /// </summary>
    /// <remarks>
    /// <para>
    /// This name must be specified in HintFormatter.Name during design-time for each object.</para>
    /// <para>If "{DEFAULT}" is passed into pName, it is replace with the value of
    /// DefaultSharedHintFormatterName.</para>
    /// <para>If the name is blank, this method returns the pDefault paramater. If the requested named
    /// object does not exist, it returns the HintFormatter object.</para>
    /// </remarks> 
    /// <seealso cref="HintFormatter">HintFormatter object</seealso> 
    public virtual HintFormatter GetHintFormatter(string pName, HintFormatter pDefault)
    {
      if (pName == "{DEFAULT}")
        pName = DefaultSharedHintFormatterName;

      if (pName.Length == 0)
        return pDefault;

      // When the list has never been created, every name returns the fallback, and no empty list
      // is built.
      if (fSharedHintFormatters == null)
        return pDefault;
      HintFormatter lHintSettings = fSharedHintFormatters.GetByName(pName);
      if (lHintSettings == null)
        return pDefault;
      return lHintSettings;
    }



    /// <summary>
    /// Indicates that the specified Control can use hints and (possibly) tool tips.
    /// Use this for Validators, Validation Extenders and the NativeControlExtender.
    /// </summary>
    /// <remarks>
    /// Checks the pHintHelp to decide if HintManager.Enabled is turned on.
    /// 
    /// After calling this method, any updates made to properties are ignored.
    /// </remarks>
    public virtual void AddHintToControl(ISupportsHints pHintControl)
    {

      string lToolTip = pHintControl.GetToolTip();
      HintFormatter lHintFormatter = 
        GetHintFormatter(pHintControl.SharedHintFormatterName, (HintFormatter)pHintControl.LocalHintFormatter);

      if (lHintFormatter != null)
      {
        // A formatter that is not a popup and is still tied to the page is rebound to this
        // control. This mutates the formatter, so every later user of the same instance sees the
        // new owner.
        if (lHintFormatter.DisplayMode != HintDisplayMode.Popup && pHintControl is Control &&
          lHintFormatter.HintControlConnection.Owner == fDESPage.OwnerPage)
        {
          // assume validation control has been passed. Otherwise, there is no
          // validation control for the date picker when using a validator
          lHintFormatter.HintControlConnection.Owner = (Control)pHintControl;
        }

        if (lHintFormatter.IsSetup(true))
        {
          string lHint = pHintControl.GetHint();

          if (pHintControl is Control)
          {
            // The tooltip is copied into the hint before the token is applied. A hint taken from
            // the tooltip can therefore still get the "{~}" counter.
            ApplyToolTipToHint(lToolTip, ref lHint, (Control)pHintControl);
          }

          if (pHintControl is Control)
          {
            ApplyHintToken((Control)pHintControl, ref lHint);
          }

          // in JavaScript, apply the Hint/label's Help property to the Hint property
          // if there is a ToolTip audience. Do it at the last moment so as to not interfere
          // with the gToolHints code.
          if (lToolTip.Length > 0 && this.IsToolTipsUsePopupViewsEnabled())
          {
            // When only the tooltip is set up, or no hint text is left, the tooltip is shown in a
            // popup view instead of a hint being registered.
            if (lHintFormatter.OnlyToolTipIsSetup() || lHint.Length == 0)
            {
              // An explicit view name other than "{DEFAULT}" bypasses the formatter entirely.
              if (pHintControl is Control && pHintControl.ToolTipUsesPopupViewName.Length > 0 && pHintControl.ToolTipUsesPopupViewName != "{DEFAULT}")
              {
                // skip the HintFormatter, directly create tooltip view without the Shared HintFormatter.
                AddToolTipPopupViewToControl(
                  pHintControl.GetControlShowingHint(),
                  pHintControl.ToolTipUsesPopupViewName);
              }
              else
                AddToolTipPopupViewToControl(
                  pHintControl.GetControlShowingHint(),
                  pHintControl.SharedHintFormatterName,
                  (HintFormatter)pHintControl.LocalHintFormatter
                );
            }
            else
              AddHintToControl(pHintControl.GetControlShowingHint(), lHint, 
                pHintControl.GetHintHelp(), pHintControl.SharedHintFormatterName, 
                (HintFormatter)pHintControl.LocalHintFormatter);
          }
          else
            AddHintToControl(pHintControl.GetControlShowingHint(), lHint, 
              pHintControl.GetHintHelp(), pHintControl.SharedHintFormatterName, 
              (HintFormatter)pHintControl.LocalHintFormatter);
          // Once a formatter is set up, the method ends here, so the fallback below runs only when
          // there is no usable formatter.
          return;
        }
      }

      // this handles the situation where the hints aren't setup, but the tooltip
      // can use a popup view. ex. DateTextBox. 
      // The Validation Control can setup these tool tips.
      if (lToolTip.Length > 0 && IsToolTipsUsePopupViewsEnabled() && pHintControl is Control && pHintControl.ToolTipUsesPopupViewName.Length>0 )
      {
        // "{DEFAULT}" resolves to the global tooltip view. Any other value is used as given.
        string lUseThisView = pHintControl.ToolTipUsesPopupViewName == "{DEFAULT}" 
          ? Globals.DefaultToolTipPopupViewName : pHintControl.ToolTipUsesPopupViewName;
        AddToolTipPopupViewToControl(pHintControl.GetControlShowingHint(), lUseThisView);
      }
    }

    /// <summary>
    /// Allows controls to override their tooltip functionality when processing these properies for Hints.
    /// </summary>
    public virtual void ApplyToolTipToHint(string pToolTip, ref string pHint, Control pControl)
    {
      // reflect ToolTips as Hints, BUT do it in a way that doesn't hurt the validation control
      // not for Labels. TextBoxes and dropdowns, however are another story
      if (pHint.Length == 0 && pToolTip.Length > 0 && GetToolTipsAsHints())
      {
        // Only input-like controls, or controls that have a validation property, take the tooltip
        // as their hint. Labels and similar controls keep their tooltip.
        bool lUseAsHints =
          pControl is TextBox || pControl is ListControl || pControl is CheckBox; 
        
        if (!lUseAsHints && BaseCondition.GetValidationProperty(pControl)!=null)
          lUseAsHints = true;

        if (lUseAsHints)
          pHint = pToolTip;
      }
    }

    /// <summary>
    /// Indicates that the specified Control can use hints and (possibly) tool tips.
    /// </summary>
    /// <param name="pFocusControl">The control that can receive the UniqueID value of the control.</param>
    /// <param name="pHintText">Hint text to display if the pointer points to the control.</param>
    /// <param name="pHintHelp">Help text used by some hints.</param>
    /// <param name="pSharedHintFormatterName">If blank, the global HintFormatter is used. Otherwise, the name of the HintFormatter.</param>
    /// <param name="pHintFormatter">The local HintFormatterto use with this control. May not be shared across controls.</param>
    /// <remarks>
    /// Checks the pHintHelp to decide if HintManager.Enabled is turned on.
    /// </remarks>
    public void AddHintToControl(Control pFocusControl, string pHintText, string pHintHelp, string pSharedHintFormatterName, HintFormatter pHintFormatter)
    {
        // "{DEFAULT}" is resolved here before the choice between shared and local is made. An
        // empty default means the local formatter is used.
        if (pSharedHintFormatterName == "{DEFAULT}")
          pSharedHintFormatterName = DefaultSharedHintFormatterName;


      if (pSharedHintFormatterName.Length > 0)
      {
        Control lControl = null;
        // With a shared name, only the local formatter's HintControl is kept, and it is used as
        // the override target.
        if (pHintFormatter != null)
          lControl = pHintFormatter.HintControl; 
        AddHintToControl(pFocusControl, pHintText, pHintHelp, pSharedHintFormatterName, lControl);
      }
      else
        AddHintToControl(pFocusControl, pHintText, pHintHelp, pHintFormatter, null);
    }

    /// <summary>
    /// Indicates that the specified Control can use hints and (possibly) tool tips.
    /// </summary>
    /// <param name="pFocusControl">The control that can receive the UniqueID value of the control.</param>
    /// <param name="pHintText">Hint text to display if the pointer points to the control.</param>
    /// <param name="pHintHelp">Help text used by some hints.</param>
    /// <param name="pHintFormatter">The local HintFormatterto use with this control. May not be shared across controls.</param>
    /// <param name="pOverrideHintControl">Overrides the HintControl used with the HintFormatter. May be null.</param>
    /// <remarks>
    /// Checks the pHintHelp to decide if HintManager.Enabled is turned on.
    /// </remarks>
    public void AddHintToControl(Control pFocusControl, string pHintText, string pHintHelp, HintFormatter pHintFormatter, Control pOverrideHintControl)
    {
      // Static and Dynamic modes need somewhere to write the hint. This fails at registration time
      // rather than later when scripts are built.
      if (pHintFormatter.HintControl == null && pOverrideHintControl == null &&
          (pHintFormatter.DisplayMode == HintDisplayMode.Static || pHintFormatter.DisplayMode == HintDisplayMode.Dynamic))
        throw new DESException(pFocusControl.UniqueID + ".HintControlID and HintControl properties have not been setup. The HintFormatter.DisplayMode setting requires it.");

      // Without reliable script support, the hint control is hidden so no stale placeholder is
      // rendered.
      if (!Enabled)
      {
        // When no JavaScript, the hints system goes away so only the HintControl is made invisible.
        if (pHintFormatter.HintControl!=null)
          pHintFormatter.HintControl.Visible = false;
        return;
      }
      // An empty hint is skipped unless AllowBlankHints is set. In that case the client-side text
      // function supplies the text.
      if (pHintText.Length > 0 || AllowBlankHints)
      {
        // in some situations, the HintFormatter is unused.
        fDESPage.RequiresInteractivePages();
        fDESPage.RegisterWithPage();
        if (fDESPage.AJAXManager.PageUsesCallbacks)
          AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.Hints);
        fHintDefinitions.Add(new HintDefinition(pFocusControl, pHintText, pHintHelp, pHintFormatter, pOverrideHintControl));
      }
      else if (pHintFormatter.HintControl != null)
        pHintFormatter.HintControl.Visible = false;
    }

    /// <summary>
    /// Indicates that the specified Control can use hints and (possibly) tool tips.
    /// </summary>
    /// <param name="pFocusControl">The control that can receive the UniqueID value of the control.</param>
    /// <param name="pHintText">Hint text to display if the pointer points to the control.</param>
    /// <param name="pHintHelp">Help text used by some hints.</param>
    /// <param name="pSharedHintFormatterName">The name of a HintFormatter in HintManager.SharedHintFormatters</param>
    /// <param name="pOverrideHintControl">Overrides the HintControl used with the HintFormatter. May be null.</param>
    /// <remarks>
    /// Checks the pHintHelp to decide if HintManager.Enabled is turned on.
    /// </remarks>
    public void AddHintToControl(Control pFocusControl, string pHintText, string pHintHelp, string pSharedHintFormatterName, Control pOverrideHintControl)
    {
      // When disabled, the shared-name overload hides nothing, because the shared formatter's
      // control is handled in AddHintFormattersScript.
      if (!Enabled)
        // nothing to do with hint formatters in this case. we do nothing
        // isn't dynamic or static. It uses none.
        return;

      if (pHintText.Length > 0 || AllowBlankHints)
      {
        fDESPage.RequiresInteractivePages();
        fDESPage.RegisterWithPage();
        if (fDESPage.AJAXManager.PageUsesCallbacks)
          AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.Hints);

        if (pSharedHintFormatterName == "{DEFAULT}")
          pSharedHintFormatterName = DefaultSharedHintFormatterName;

        // This creates a formatter on demand when the name only matches a global HintPopupView.
        // Without it, GetHintDefinitionScript would throw for the missing name.
        if (pSharedHintFormatterName.Length > 0)
          SharedHintFormatters.AddAsPopupView(pSharedHintFormatterName);

        fHintDefinitions.Add(new HintDefinition(pFocusControl, pHintText, pHintHelp, pSharedHintFormatterName, pOverrideHintControl));
      }
    }

    /// <summary>
    /// Indicates that the specified HTML Tag can use hints and (possibly) tool tips.
    /// </summary>
    /// <param name="pHTMLTagID">The HTML tag ID. Doesn't have to be ASP.NET.</param>
    /// <param name="pHintText">Hint text to display if the pointer points to the control.</param>
    /// <param name="pHintHelp">Help text used by some hints.</param>
    /// <param name="pHintFormatter">The HintFormatter to use for the hint. May not be shared across controls.</param>
    /// <remarks>
    /// Checks the pHintHelp to decide if HintManager.Enabled is turned on.
    /// </remarks>
    public void PrepareHintForHTMLTag(string pHTMLTagID, string pHintText, string pHintHelp, HintFormatter pHintFormatter)
    {
      // The HTML tag overloads do not skip empty hint text, unlike the Control overloads.
      if (!Enabled)
      {
        // When no JavaScript, the hints system goes away so only the HintControl is made invisible.
        if (pHintFormatter.HintControl!=null)
          pHintFormatter.HintControl.Visible = false;
        return;
      }

      // in some situations, the HintFormatter is unused.
      fDESPage.RequiresInteractivePages();
      fDESPage.RegisterWithPage();
      if (fDESPage.AJAXManager.PageUsesCallbacks)
        AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.Hints);
      fHintDefinitions.Add(new HintDefinition(pHTMLTagID, pHintText, pHintHelp, pHintFormatter));
    }

    /// <summary>
    /// Indicates that the specified HTML Tag can use hints and (possibly) tool tips.
    /// </summary>
    /// <param name="pHTMLTagID">The HTML tag ID. Doesn't have to be ASP.NET.</param>
    /// <param name="pHintText">Hint text to display if the pointer points to the control.</param>
    /// <param name="pHintHelp">Help text used by some hints.</param>
    /// <param name="pSharedHintFormatterName">The name of a HintFormatter in HintManager.SharedHintFormatters. May not be shared across controls.</param>
    /// <remarks>
    /// Checks the pHintHelp to decide if HintManager.Enabled is turned on.
    /// </remarks>
    public void PrepareHintForHTMLTag(string pHTMLTagID, string pHintText, string pHintHelp, string pSharedHintFormatterName)
    {
      // When disabled, this overload does nothing at all and does not hide any control.
      if (Enabled)
      {
        fDESPage.RequiresInteractivePages();
        fDESPage.RegisterWithPage();
        if (fDESPage.AJAXManager.PageUsesCallbacks)
          AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.Hints);

        if (pSharedHintFormatterName == "{DEFAULT}")
          pSharedHintFormatterName = DefaultSharedHintFormatterName;

        if (pSharedHintFormatterName.Length > 0)
          SharedHintFormatters.AddAsPopupView(pSharedHintFormatterName);

        fHintDefinitions.Add(new HintDefinition(pHTMLTagID, pHintText, pHintHelp, pSharedHintFormatterName));
      }
    }

    /// <summary>
    /// Adds a named HintFormatter for use anywhere on the page.
    /// </summary>
    /// <param name="pName">The key for looking up the HintFormatter object.</param>
    /// <param name="pDefault">True if this is the default hint formatter.</param>
    /// <param name="pHintControl">The control to display the hint.</param>
    /// <param name="pDisplayMode">The display mode to use.</param>
    /// <param name="pInStatusBar">True if the hint should be placed in the browser's status bar.</param>
    /// <param name="pInTooltip">True to place the hint inside the tooltip.</param>
    /// <param name="pHiddenOnError">True to automatically hide the pHintControl on an error.</param>
    /// <returns>The HintFormatter created.</returns>
    /// <remarks>This cannot be called with pDisplayMode set to Popup or None.</remarks>
    public HintFormatter AddSharedHintOnPage(string pName, bool pDefault, Control pHintControl, HintDisplayMode pDisplayMode, bool pInStatusBar, bool pInTooltip, bool pHiddenOnError)
    {
      // Popup and None formatters need no HintControl, so they are routed to the other add
      // methods, which do not require one.
      if (pDisplayMode == HintDisplayMode.Popup)
        throw new System.ArgumentException("Use AddSharedHintPopupView when pDisplayMode = Popup.");
      if (pDisplayMode == HintDisplayMode.None)
        throw new System.ArgumentException("Use AddSharedHintFormatter when pDisplayMode = None.");
      if (pHintControl == null)
        throw new System.ArgumentException("pHintControl must be assigned to a Label or Panel. It cannot be null.");

      HintFormatter lHintFormatter = new HintFormatter(pName);
      lHintFormatter.DisplayMode = pDisplayMode;
      lHintFormatter.HintControl = pHintControl;
      lHintFormatter.InStatusBar = pInStatusBar;
      lHintFormatter.InToolTip = pInTooltip;
      lHintFormatter.HiddenOnError = pHiddenOnError;
      AddSharedHintFormatter(lHintFormatter, pDefault);
      return lHintFormatter;
    }

    /// <summary>
    /// Adds a named HintFormatter for use anywhere on the page. Targets the InToolTip option.
    /// </summary>
    /// <param name="pName">The key for looking up the HintFormatter object.</param>
    /// <param name="pDefault">True if this is the default hint formatter.</param>
    /// <param name="pHintControl">The control to display the hint.</param>
    /// <param name="pDisplayMode">The display mode to use.</param>
    /// <param name="pHiddenOnError">True to automatically hide the pHintControl on an error.</param>
    /// <remarks>This cannot be called with pDisplayMode set to Popup or None.</remarks>
    public HintFormatter AddSharedHintOnPage(string pName, bool pDefault, Control pHintControl, HintDisplayMode pDisplayMode, bool pHiddenOnError)
    {
      return AddSharedHintOnPage(pName, pDefault, pHintControl, pDisplayMode, false, true, pHiddenOnError);
    }

    /// <summary>
    /// Adds a named HintPopupView object. Targets the InToolTip option.
    /// </summary>
    /// <param name="pName">The key for looking up the HintFormatter object.</param>
    /// <param name="pDefault">True if this is the default hint formatter.</param>
    /// <param name="pPopupViewName">The name of the PopupView to use in HintManager.PopupViews.</param>
    /// <returns>The HintFormatter created.</returns>
    public HintFormatter AddSharedHintPopupView(string pName, bool pDefault, string pPopupViewName)
    {
      return AddSharedHintPopupView(pName, pDefault, pPopupViewName, false, true);
    }

    /// <summary>
    /// Adds a named HintPopupView object.
    /// </summary>
    /// <param name="pName">The key for looking up the HintFormatter object.</param>
    /// <param name="pDefault">True if this is the default hint formatter.</param>
    /// <param name="pPopupViewName">The name of the PopupView to use in HintManager.PopupViews.</param>
    /// <param name="pInStatusBar">True if the hint should be placed in the browser's status bar.</param>
    /// <param name="pInTooltip">True to place the hint inside the tooltip.</param>
    /// <returns>The HintFormatter created.</returns>
    public HintFormatter AddSharedHintPopupView(string pName, bool pDefault, 
      string pPopupViewName, bool pInStatusBar, bool pInTooltip)
    {
      if (pPopupViewName.Trim().Length == 0)
        throw new ArgumentException("Must provide a PopupView name in the pPopupViewName parameter.");
      
      // A blank name falls back to the view name, so a popup view can be referenced by its own
      // name.
      if (pName.Trim().Length == 0)
        pName = pPopupViewName;

      HintFormatter lHintFormatter = new HintFormatter(pName);
      lHintFormatter.DisplayMode = HintDisplayMode.Popup;
      lHintFormatter.PopupViewName = pPopupViewName;
      lHintFormatter.InStatusBar = pInStatusBar;
      lHintFormatter.InToolTip = pInTooltip;
      AddSharedHintFormatter(lHintFormatter, pDefault);
      return lHintFormatter;
    }

    /// <summary>
    /// Adds a HintFormatter object to the list of shared ones in the page
    /// </summary>
    /// <param name="pHintFormatter"></param>
    public void AddSharedHintFormatter(HintFormatter pHintFormatter, bool pDefault)
    {
      if (pHintFormatter.Name.Trim().Length == 0)
        throw new ArgumentException("Must provide a name for the HintFormatter.");
      
      // The first formatter flagged as default wins. Later defaults do not replace an existing
      // DefaultSharedHintFormatterName.
      if (pDefault && DefaultSharedHintFormatterName.Length == 0)
        DefaultSharedHintFormatterName = pHintFormatter.Name;
      SharedHintFormatters.Add(pHintFormatter);
    }

    /// <summary>
    /// Creates a HintFormatter and applies HintPopupView settings on that control's tool tip text.
    /// </summary>
    /// <param name="pControlWithToolTip">The control with the tool tip to override.</param>
    /// <param name="pSharedHintFormatterName">The name of a HintFormatter in HintManager.SharedHintFormatters.</param>
    /// <param name="pHintFormatter">The local HintFormatter to use when pSharedHintFormatterName is blank.</param>
    public void AddToolTipPopupViewToControl(Control pControlWithToolTip, string pSharedHintFormatterName, HintFormatter pHintFormatter)
    {
      if (IsToolTipsUsePopupViewsEnabled())
      {
        // ignore if there is no tooltip
        if (pControlWithToolTip is WebControl && ((WebControl)pControlWithToolTip).ToolTip.Length == 0)
          return;

        fDESPage.RequiresInteractivePages();
        fDESPage.RegisterWithPage();


        if (pSharedHintFormatterName == "{DEFAULT}")
          pSharedHintFormatterName = DefaultSharedHintFormatterName;

        HintFormatter lHintFormatter = null;
        if (pSharedHintFormatterName.Length > 0)
        {
          lHintFormatter = SharedHintFormatters.GetByName(pSharedHintFormatterName);
          if (lHintFormatter == null)
            throw new DESException("When setting up Hints, a HintFormatter named ["
              + pSharedHintFormatterName + "] for use with ["
              + pControlWithToolTip.UniqueID + "] does not exist in GarlaNia.DES.Globals.Page.SharedHintFormatters.");
        }
        else
          lHintFormatter = pHintFormatter;

        // Locally defined tool tips are never turned off by this setting, because
        // they are specified on something that can hold a shared hint formatter name. 
        // That means they intentionally desired the ToolTip.

        if (lHintFormatter.InToolTip)
        {
          if (fToolTipDefinitions == null)
            fToolTipDefinitions = new ArrayList();

          // convert shared hint formatter name to the PopupViewName
          if (lHintFormatter.OverriddenPopupView != null)
            fToolTipDefinitions.Add(new ToolTipDefinition(pControlWithToolTip, 
              lHintFormatter.OverriddenPopupView)); 
          else
            fToolTipDefinitions.Add(new ToolTipDefinition(pControlWithToolTip, 
              lHintFormatter.PopupViewName));
        }
      }
    }

    /// <summary>
    /// Applies a HintPopupView to the control in the InToolTip option of that object.
    /// </summary>
    /// <param name="pControlWithToolTip"></param>
    /// <param name="pPopupViewName"></param>
    public void AddToolTipPopupViewToControl(Control pControlWithToolTip, 
      string pPopupViewName)
    {
      // The global default view name replaces only an empty name. Here "{DEFAULT}" is passed
      // through as a literal view name.
      if (pPopupViewName.Length == 0)
        pPopupViewName = Globals.DefaultToolTipPopupViewName;

      if (pPopupViewName.Length > 0 && IsToolTipsUsePopupViewsEnabled())
      {
        // ignore if there is no tooltip
        if (pControlWithToolTip is WebControl && ((WebControl)pControlWithToolTip).ToolTip.Length == 0)
          return;

        fDESPage.RequiresInteractivePages();
        fDESPage.RegisterWithPage();

        if (fToolTipDefinitions == null)
          fToolTipDefinitions = new ArrayList();
        fToolTipDefinitions.Add(new ToolTipDefinition(pControlWithToolTip, pPopupViewName));
      }
    }
    /// <summary>
    /// Applies a HintPopupView to the control in the InToolTip option of that object.
    /// </summary>
    /// <param name="pControlWithToolTipClientID"></param>
    /// <param name="pPopupViewName"></param>
    public void AddToolTipPopupViewToControl(string pControlWithToolTipClientID, string pPopupViewName)
    {
      // The client ID overload has no control to check, so it registers even when there is no
      // tooltip.
      if (IsToolTipsUsePopupViewsEnabled())
      {
        fDESPage.RequiresInteractivePages();
        fDESPage.RegisterWithPage();

        if (fToolTipDefinitions == null)
          fToolTipDefinitions = new ArrayList();
        fToolTipDefinitions.Add(new ToolTipDefinition(pControlWithToolTipClientID, pPopupViewName));
      }
    }

    /// <summary>
    /// Allows you to specify a HintPopupView object as the method for displaying a tooltip.
    /// </summary>
    /// <param name="pControlWithToolTip"></param>
    /// <param name="pPopupView"></param>
    public void AddToolTipPopupViewToControl(Control pControlWithToolTip,
      HintPopupView pPopupView)
    {
      if (pPopupView == null)
        throw new ArgumentException("Must pass a PopupView object.");

      if (IsToolTipsUsePopupViewsEnabled())
      {
        // ignore if there is no tooltip
        if (pControlWithToolTip is WebControl && ((WebControl)pControlWithToolTip).ToolTip.Length == 0)
          return;

        fDESPage.RequiresInteractivePages();
        fDESPage.RegisterWithPage();

        if (fToolTipDefinitions == null)
          fToolTipDefinitions = new ArrayList();
        fToolTipDefinitions.Add(new ToolTipDefinition(pControlWithToolTip, pPopupView));
      }
    }


    /// <summary>
    /// Applies a HintPopupView to the control always, even with AddToolTipsUsePopupViews is false.
    /// </summary>
    /// <seealso cref="AddToolTipPopupViewToControl"/>
    /// <param name="pControlWithToolTip"></param>
    /// <param name="pPopupViewName"></param>
    public void AlwaysAddToolTipPopupViewToControl(Control pControlWithToolTip, 
      string pPopupViewName)
    {
      // This overload ignores EnableToolTipsUsePopupViews. Only an empty resolved view name or an
      // empty tooltip stops it.
      if (pPopupViewName == "{DEFAULT}")
        pPopupViewName = Globals.DefaultToolTipPopupViewName;

      if (pPopupViewName.Length > 0)
      {
        // ignore if there is no tooltip
        if (pControlWithToolTip is WebControl && ((WebControl)pControlWithToolTip).ToolTip.Length == 0)
          return;

        fDESPage.RequiresInteractivePages();
        fDESPage.RegisterWithPage();

        if (fToolTipDefinitions == null)
          fToolTipDefinitions = new ArrayList();
        fToolTipDefinitions.Add(new ToolTipDefinition(pControlWithToolTip, pPopupViewName));
      }
    }

    /// <summary>
    /// Implement this for validators/validation extenders that receive input from the user.
    /// </summary>
    /// <param name="pControl"></param>
    public virtual void RequiresHintToken(IHintTokenControl pControl)
    {
      // The list is created on first use. The same control can be added more than once, and only
      // its first entry is checked by ApplyHintToken.
      if (fRequiredHintTokens == null)
        fRequiredHintTokens = new ArrayList();
      fRequiredHintTokens.Add(pControl);
    }


    /// <summary>
    /// Replaces {~} with the needed value.
    /// </summary>
    /// <param name="pControl"></param>
    /// <param name="pHintText"></param>
    protected virtual void ApplyHintToken(Control pControl, ref string pHintText)
    {
      if (fRequiredHintTokens != null)
      {
        foreach (IHintTokenControl lControl in fRequiredHintTokens)
        {
          // Controls are matched by reference against each registered token control's
          // GetHintTokenControl. Only the first match is used.
          if (pControl == lControl.GetHintTokenControl())
          {
            // A hidden token control leaves the hint unchanged. It is also the only branch that
            // stops the search before a "{~}" is added.
            if (! ((Control)lControl).Visible )
              return;   // don't bother, nothing will happen

            // With an empty hint, the token alone becomes the hint and no separator is used.
            if (pHintText.Length == 0)
              pHintText = "{~}";
            else
              if (HintsShowTextCounterSeparator.IndexOf("{~}") == -1)
                // does not contain "{~}", so append it
                pHintText += HintsShowTextCounterSeparator + "{~}";
              else if (HintsShowTextCounterSeparator.StartsWith("{~}"))
                pHintText = HintsShowTextCounterSeparator + pHintText;
              else
                pHintText += HintsShowTextCounterSeparator;
            return;
          }
        }
      }
    }
    #endregion
    #region Supporting Classes

    /// <summary>
    /// The data structure for storing the list of HintFormatters available for any Hint or ToolTip
    /// object
    /// </summary>
    public class HintFormattersList : ArrayList
    {
      protected System.Web.UI.Control fOwner = null;
      /// <summary>
      /// Provide this object with a reference to the DESPage object for the page holding the
      /// items in this array.
      /// </summary>
      public HintFormattersList(System.Web.UI.Control pOwner)
      {
        fOwner = pOwner;
      }

      /// <summary>
      /// Returns the page that owns this Collection.
      /// </summary>
      public System.Web.UI.Control Owner
      { get { return fOwner; } }


      /// <summary>
      /// Provides fast access to HintFormatter named items if added by the programmer at runtime.
      /// </summary>
      Hashtable fByName = new Hashtable();




      /// <summary>
      /// Adds another HintFormatter to the end of the collection.
      /// </summary>
      /// <param name="pName">The name of the HintFormatter. Must be unique. Used by the classes Hint and ToolTip.</param>
      /// <param name="pHintControl">The HTML object - displayed when the display mode is Static or dynamic.</param>
      /// <param name="pDisplayMode">The mode to use.</param>
      /// <param name="pInStatusBar">True to execute this Hint in the Browser's status bar.</param>
      /// <param name="pInTooltip">True to execute this in the Browser's tool tip.</param>
      /// <param name="pHideOnError">Use to hide this control when a validation error occurs.</param>
      /// <returns>The HintFormatter object. Use it to specify other attributes, such as colors.</returns>
      public HintFormatter Add(string pName, System.Web.UI.Control pHintControl, HintDisplayMode pDisplayMode, bool pInStatusBar, bool pInTooltip, bool pHideOnError)
      {
        HintFormatter lNew = new HintFormatter(pName);
        lNew.HintControl = pHintControl;
        lNew.DisplayMode = pDisplayMode;
        lNew.InStatusBar = pInStatusBar;
        lNew.InToolTip = pInTooltip;
        lNew.HiddenOnError = pHideOnError;
        lNew.Owner = fOwner;
        this.Add(lNew);
        return lNew;
      }

      /// <summary>
      /// Adds another HintFormatter to the end of the collection.
      /// </summary>
      /// <param name="pHintFormatter"></param>
      public void Add(HintFormatter pHintFormatter)
      {
        Add(pHintFormatter, true);
      }

      /// <summary>
      /// Add another HintFormatter
      /// </summary>
      /// <param name="pHintFormatter"></param>
      /// <param name="pValidateEntry">Verifies the name matches the requirements and the HintControlID refers to a control</param>
      internal void Add(HintFormatter pHintFormatter, bool pValidateEntry)
      {
        pHintFormatter.Owner = fOwner;
        if (pValidateEntry && pHintFormatter.Owner is Page)
        {
          if (pHintFormatter.Name.Length == 0)
            throw new ArgumentException("The HintFormatter.Name property must be assigned.");

          // Names are compared in lower case. A formatter named "Main" therefore clashes with one
          // already added as "main", and GetByName finds either spelling.
          if (fByName[pHintFormatter.Name.ToLower()] != null)
            throw new ArgumentException("The HintFormatter named [" + pHintFormatter.Name +
                        "] already exists in HintManager.SharedHintFormatters.");
          if (pHintFormatter.DisplayMode != HintDisplayMode.None && pHintFormatter.DisplayMode != HintDisplayMode.Popup && pHintFormatter.HintControl == null)
            throw new DESException("The HintFormatter named [" + pHintFormatter.Name + "] has nothing assigned to HintControlID or HintControl properties. The DisplayMode setting requires it.");
        }
        else
        {
          // When not validating, or when the owner is not a Page, a blank name becomes
          // "HintFormatter" followed by the new count. Example: with 2 items already in the list,
          // the name is "HintFormatter3".
          if (pHintFormatter.Name.Length == 0)
            pHintFormatter.Name = "HintFormatter" + Convert.ToString(this.Count + 1);
        }
        // Offset is the position the formatter is about to take in the list, and the client-side
        // gDES_HFmts array is written in the same order. Hints that use a shared formatter send
        // only this number as "Idx". Example: with two formatters already in the list, a third
        // gets Offset 2. Insert and RemoveAt are blocked so these offsets cannot drift away from
        // the real positions.
        pHintFormatter.Offset = Count;
        base.Add(pHintFormatter);
        // Only formatters whose owner is a Page are indexed by name. Any other formatter is still
        // in the list and keeps its Offset, but GetByName returns null for it.
        if (pHintFormatter.Owner is Page)
          fByName.Add(pHintFormatter.Name.ToLower(), pHintFormatter);
      }

      /// <summary>
      /// If the specified key is not found in this collection, but is a 
      /// known HintPopupView in the Globals.HintPopupViews object, 
      /// this creates a HintFormatter with that key value and the HintFormatter
      /// uses that HintPopupView
      /// </summary>
      /// <param name="pSharedHintFormatterName"></param>
      public virtual bool AddAsPopupView(string pSharedHintFormatterName)
      {
        // Nothing is added when a formatter with this name already exists, or when
        // Globals.HintPopupViews has no view with this name. The caller can tell from the return
        // value.
        HintFormatter lHintFormatter = GetByName(pSharedHintFormatterName);
        if (lHintFormatter == null && Globals.HintPopupViews.Find(pSharedHintFormatterName) != null)
        {
          lHintFormatter = new HintFormatter(pSharedHintFormatterName);
          lHintFormatter.DisplayMode = HintDisplayMode.Popup;
          lHintFormatter.PopupViewName = pSharedHintFormatterName;
          lHintFormatter.HiddenOnError = false;
          lHintFormatter.Owner = fOwner;
          // This goes through the validating Add. The owner must already be set so the Page checks
          // and the name index apply to the new formatter.
          Add(lHintFormatter);
          return true;
        }
        return false;
      }
      /// <summary>
      /// Return the HintFormatter with the given name. The pName must be a unique name. Or the HintFormatter.IndexByName property set.
      /// </summary>
      /// <param name="pName">The name of the HintFormatter to locate</param>
      /// <returns>The HintFormatter or null.</returns>
      public HintFormatter GetByName(string pName)
      {
        return (HintFormatter)fByName[pName.ToLower()];
      }
      #region Overrides
      /// <summary>
      /// Use the Add() method without a return paramater instead.
      /// </summary>
      /// <param name="pValue"></param>
      /// <returns></returns>
      public override int Add(object pValue)
      {
        // Due to cross page validation issues, don't support trying to use add to the array at
        // runtime. Only works at design time. 
        if (HttpContext.Current == null)
        {
          // Design-time
          if (pValue is HintFormatter)
          {
            HintFormatter lHint = (HintFormatter)pValue;
            // At design time an item is not indexed by name, but it still gets a generated name so
            // error messages can refer to it.
            if (lHint.Name.Length == 0)
             // we don't index it by name, but have to have something for 
             // error messages.
             lHint.Name = "HintFormatter" + Convert.ToString(this.Count + 1);
            return base.Add(pValue);
          }
          else throw new ArgumentException("Cannot add to the HintFormattersList. The object class must be a HintFormatter.");
        }
        else throw new NotSupportedException("Use the Add method that does not return a value.");
      }

      public override void Insert(int index, object value)
      {
        // Inserting in the middle would shift positions and break the Offset values that have
        // already been sent.
        throw new NotSupportedException("");
      }

      public override void RemoveAt(int index)
      {
        throw new NotSupportedException("If you need to remove an item, please use the Clear() method and add the items again.");
      }

      /// <summary>
      /// Removes all HintFormatters, and their names from the name index.
      /// </summary>
      public override void Clear()
      {
        base.Clear();
        fByName.Clear();
      }
      #endregion

    }
    #endregion Generated Support Classes
  }
  #endregion
}
