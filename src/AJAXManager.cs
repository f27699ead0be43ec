using System;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Reflection;

namespace GarlaNia.DES
{
  /// <summary>
  /// Manages AJAX.
  /// </summary>
  public class AJAXManager
  {

    public AJAXManager() { }

    /// <summary>
    /// The current instance on the current page.
    /// </summary>
    public static AJAXManager Current
    {
      get
      {
        return Globals.Page.AJAXManager;
      }
    }

    /// <summary>
    /// True when an AJAX framework has been set up for this page.
    /// </summary>
    public bool PageUsesCallbacks
    {
      get { return fPageUsesCallbacks; }
    }

    /// <summary>
    /// How scripts are delivered during AJAX updates.
    /// </summary>
    public AJAXSystemType SystemType
    {
      get { return fSystemType; }
    }

    /// <summary>
    /// True when scripts are cached for output at the end instead of being registered.
    /// </summary>
    public bool UsingCachedScripts
    {
      // Non-null only when UsingAJAXUpdates ran with a system type other than RegisterScripts,
      // because only that path creates the StringBuilderList.
      get { return fSortedScripts != null; }
    }

    public const int cValidatorOrder = 10;
    public const int cCalcCntrlOrder = 15;
    public const int cFieldStateCtrlOrder = 13;
    public const int cDataTypeTextBoxOrder = 18;
    public const int cInitKeyOrder = 20;
    public const int cInitVWBOrder = 21;
    public const int cInitMSDEOrder = 25;
		public const int cInitSpinner = 30;
		public const int cCombinedErrorMessagesOrder = 15;
    public const int cValidationSummaryOrder = 20;
    public const int cPopupObject = 20;
    public const int cSpecialDates = 21;
    public const int cMainObject = 30;
    public const int cActionObject = 40;
    public const int cMenuClickItem = 100;
    public const int cDynDataExpView = 100;
    public const int cSubmitControlOrder = 100;
    public const int cChangeMonitorOrder = 140;
    public const int cSmartOnChangeOrder = 110;
    public const int cHintOrder = 120;
    public const int cToolTipReplacementsOrder = 125;
    public const int cAutoPostBackOrder = 130;
    public const int cTextCounterOrder = 200;
    public const int cLastOrder = 200;
    protected bool fPageUsesCallbacks;
    internal protected AJAXFrameworkName fFrameworkName = AJAXFrameworkName.Unknown;
    protected AJAXSystemType fSystemType;

    protected StringBuilderList fSortedScripts;
    protected bool fInCallback;
    protected int fEmbedFinishTimeDelay = 500;
    protected bool fReattachAllControls;
    protected bool fRestoreValidatorState = true;
    protected bool fDebugMode;
    protected bool fAllInAJAXUpdate;
    protected bool fSmartSetInAJAXUpdate = true;

    internal Type fAJAXContainerType;
    internal Type fAJAXContainerType2;
    internal bool[] fFeaturesUsed;

    private static string fSystemWebExtensionsName;
    internal Control fScriptManager;
    internal Control fControlInUpdatePanel;
    internal Control fMSAJAXUpdatePanel;
    internal bool fMSAJAXBestPanelFound;
    internal int fMSAJAXUpdatePanelCount;

    public enum AJAXSystemType
    {
      /// <summary>
      /// Developer has not specified it yet.
      /// </summary>
      Unknown,
      /// <summary>
      /// When using Atlas/MicrosoftAJAX, UpdatePanels, Callbacks and Scripts are registered during Page_LoadComplete 
      /// or later
      /// </summary>
      RegisterScripts,
      /// <summary>
      /// Callback, Scripts are output within render, but out of view from the XmlHTTPRequest (Internet Explorer)
      /// </summary>
      GetScriptsAtEnd,
      /// <summary>
      /// The same as GetScriptsAtEnd, but calls to initialize validation and other systems are called after OnLoad system occurs.
      /// </summary>
      EmbedScriptsUseFinish,
      /// <summary>
      /// Callback, Scripts are output within render but are hidden in the main output.
      /// </summary>
      EmbedScripts
    }

    /// <summary>
    /// Saves a reference to all the features when PreregisterForAJAX method 
    /// is called.  This is used by DescribeProperties.
    /// </summary>
    public enum FeatureList
    {
      Validators,
      ValidationSummary,
      CombinedErrorMessages,
      TextBoxes,
      MultiSegmentDataEntry,
      DateTextBoxes,
      TimeTextBoxes,
      Calendars,
      MultiSelectionCalendar,
      MonthYearPicker,
      TimePicker,
      SpecialDates,
      ContextMenu,
      Hints,
      FieldStateControllers,
      CalculationControllers,
      DisableOnSubmit,
      Popups,
      AutoPostBack,
      ChangeMonitor,
      SubmitControls,
      TextCounter,
      Spinners
    }

    /// <summary>
    /// Returns all of the cached scripts (such as the scripts found within the PageManager.RegisterScripts method)
    /// If scripts are not cached, returns an empty string.
    /// </summary>
    public static string GetCachedScripts()
    {
      AJAXManager aJAXManager = AJAXManager.Current;
      // Reaching this point with a null cache means the page used RegisterScripts or never set up
      // AJAX. In that case there is nothing to gather, so the method throws instead of returning
      // an empty string.
      if (aJAXManager.fSortedScripts == null)
        throw new Exception("Call GarlaNia.DES.AJAXManager.UsingAJAXUpdates or one of the related methods with the AJAXSystemType=GetScriptsAtEnd first.");
      // Outside a callback the scripts go into the page normally, so an empty string is returned
      // and callers such as TransferCachedScripts treat it as "nothing to send".
      if (!aJAXManager.InCallback)
        return "";

      // The order is fixed: the start call comes first, then the sorted control scripts, submit
      // and button scripts, and the finish call last. The client finish function must run after
      // every init call it finalizes.
      string[] results = new string[5];
      // Passing true makes the start call use a delay of 0, because these scripts run after the
      // callback response and not during page load. The start call is emitted only once per
      // request, guarded by fFirstScript.
      results[0] = aJAXManager.ScriptStartCallbackFunctionToOutput(true);
      results[1] = aJAXManager.fSortedScripts.GetScripts();
      results[2] = Globals.Page.SubmitPageManager.GetAlternativeSubmitControlScripts();
      results[3] = Globals.Page.GetRegisteredButtonEffectsScript();
      results[4] = aJAXManager.GetFinishCallback();
      return String.Concat(results);
    }


    /// <summary>
    /// When not all validators exist yet, null is passed in place of the validator count. The call
    /// then carries only the reattach flag, for example "DES_FinishCallback(null,1);".
    /// </summary>
    public static string GetFinishScript(bool pAllValidatorsCreated)
    {
      AJAXManager aJAXManager = AJAXManager.Current;
      if (pAllValidatorsCreated)
        return aJAXManager.GetFinishCallback();
      else
        return "DES_FinishCallback(null," + ((aJAXManager.ReattachAllControls) ? "1" : "0") + ");";
    }
    /// <summary>
    /// True if this page is producing an AJAX callback result, meaning that the scripts 
    /// are being produced to be sent back to the client, but not into the page.
    /// </summary>
    public bool InCallback
    {
      get { return fInCallback; }
    }
    /// <summary>
    /// The time delay between the embedded scripts and executing the finish function.
    /// The finish function is called after window.onLoad is called.
    /// Leave 0 to mean no delay is needed.  
    /// </summary>
    public int EmbedFinishTimeDelay
    {
      get { return fEmbedFinishTimeDelay; }
      set { fEmbedFinishTimeDelay = value; }
    }
    /// <summary>
    /// The main body calls events AFTER the callback function is called in the DES callback functions.
    /// Use this property to request that the framework remove all of its controls and recreate them.
    /// This is essential when using Telerik AJAX Callback where the body can be replaced, meaning you cannot
    /// remove all stored scripts or you will not have access to the main framework (Validation, Updates, etc...).
    /// You can avoid this by replacing specific areas of the form with each AJAX round-trip, 
    /// which is preferred.
    /// </summary>
    public bool ReattachAllControls
    {
      get { return fReattachAllControls; }
      set { fReattachAllControls = value; }
    }
    /// <summary>
    /// Restore the IsValid property on validators so that users don't have
    /// to click the submit button twice.
    /// TRUE means do. 
    /// Default is TRUE.
    /// Set to FALSE if you disable validation and do not need AJAX like functionality.
    /// </summary>
    public bool RestoreValidatorState
    {
      get { return fRestoreValidatorState; }
      set { fRestoreValidatorState = value; }
    }
    /// <summary>
    /// Set to true to output verbose debugging information in the JavaScript source when responding to
    /// a callback inside Page_LoadComplete.  Useful to help you fix your application, but not appropriate in 
    /// production use because it generates a LOT of comments.
    /// </summary>
    public bool DebugMode
    {
      get { return fDebugMode; }
      set { fDebugMode = value; }
    }
    /// <summary>
    /// Determines if its OK to output PageManager.RegisterScripts during Page_Load or if you must use the 
    /// GetScriptsAtEnd type.
    /// </summary>
    public bool CanOutputRegisterScripts()
    {
      if (!fInCallback)
        return true;
      return fSystemType == AJAXSystemType.RegisterScripts;
    }

    /// <summary>
    /// Returns true if we are using either of the EmbedScript types
    /// </summary>
    /// <returns></returns>
    public bool UsesEmbedScripts()
    {
      return (fSystemType == AJAXSystemType.EmbedScripts || fSystemType == AJAXSystemType.EmbedScriptsUseFinish);
    }
    /// <summary>
    /// Set to true to declare that ALL DES controls are inside an AJAX updating panel 
    /// e.g. an AJAX Web Extension UpdatePanel, thus sets InAJAXUpdate=true for all controls.
    /// Default is false.
    /// 
    /// You can set the InAJAXUpdate property on each Web Control directly, just make sure its true when it is inside
    /// an AJAX update panel.
    /// </summary>
    public bool AllInAJAXUpdate
    {
      get { return fAllInAJAXUpdate; }
      set { fAllInAJAXUpdate = value; }
    }
    /// <summary>
    /// Set to true to declare that ALL DES controls will set InAJAXUpdate to true if they are
    /// inside a control that uses AJAX, such as an UpdatePanel, RadAJaxPanel, CallbackPanel, etc...
    /// Default is true.  You can turn this off if you want performance and you will personally
    /// manage the InAJAXProperty on each control (BaseValidator, IControlSupportsAJAXPanels control) that appears inside an AJAX panel.
    /// </summary>
    public bool SmartSetInAJAXUpdate
    {
      get { return fSmartSetInAJAXUpdate; }
      set { fSmartSetInAJAXUpdate = value; }
    }

    /// <summary>
    /// Determines if this control lies inside a container that is AJAX enabled
    /// OR if this control is connected to another control that is AJAX enabled.
    /// Also calls the control's DetermineInAJAX to determine if that single
    /// control lies in an AJAX enabled panel.
    /// 
    /// Set the SmartSetInAJAXUpdate property to turn this off.
    /// 
    /// OR its just one-way:  if this is in ajax, so ones connected to it.
    /// This is because the connected one doesnt change and neither does this
    /// connected one.
    /// </summary>
    public bool ControlInAJAXUpdate(IControlSupportsAJAXPanels pControl)
    {
      // The order matters. The two cheap flags come first, then Unknown framework returns false
      // before any walk up the control tree is done.
      if (fAllInAJAXUpdate)
        return true;
      if (pControl.InAJAXUpdate) 
        return true;
      if (fFrameworkName == AJAXFrameworkName.Unknown)
        return false;
      
      if (fSmartSetInAJAXUpdate)
      {
        // The control is walked up to the root and compared with both container types on each
        // ancestor.
        if (IsInAJAXContainer((System.Web.UI.Control)pControl))
        {
          pControl.InAJAXUpdate = true;
          // The reason is recorded so DescribeProperties can show how InAJAXUpdate became true.
          pControl.InAJAXUpdateModified = InAJAXUpdateModified.InAJAXContainerControl;
          return true;
        }
        else if (IsConnectedControlInAJAXUpdate(pControl))
        {
          pControl.InAJAXUpdate = true;
          pControl.InAJAXUpdateModified = InAJAXUpdateModified.Connected;
          return true;
        }
      }
        
      return false;
    }
    /// <summary>
    /// Determines if this control lies inside a container that is AJAX enabled
    /// This overload is called when you are trying to set up InAJAXUpdate on
    /// controls that are NOT DES.
    /// </summary>
    /// <param name="pControl">The native ASP.NET control to connect</param>
    /// <param name="pInAJAXUpdate"></param>
    public bool ControlInAJAXUpdate(System.Web.UI.Control pControl, Boolean pInAJAXUpdate)
    {
      if (fAllInAJAXUpdate || pInAJAXUpdate)
        return true;
      if (fFrameworkName == AJAXFrameworkName.Unknown)
        return false;

      if (pControl != null && fSmartSetInAJAXUpdate && IsInAJAXContainer(pControl)) 
        return true;
      return false;
    }

    /// <summary>
    /// Indicates this control is in an AJAX update panel. This also sets the read-only property on the control
    /// </summary>
    /// <param name="pControl"></param>
    [Obsolete("Replaced by the InAJAXUpdate property on the control. This still works by setting InAJAXUpdate to true.")]
    public static void RegisterForAJAX(System.Web.UI.WebControls.WebControl pControl)
    {
      // No more smart setting since there is no internal flag to compare
      // against.

      if (!(pControl is IControlSupportsAJAXPanels))
        throw new Exception("Must implement IControlSupportsAJAXPanels on " + pControl.GetType().FullName);
      ((IControlSupportsAJAXPanels)pControl).InAJAXUpdate = true;

    }
    /// <summary>
    /// Determines if a DES control is in an AJAX framework, either through the AllInAJAXUpdate
    /// property, the controls InAJAXUpdate property or is in an AJAX framework container control.
    /// </summary>
    /// <param name="pControl"></param>
    public static bool IsRegisteredForAJAX(System.Web.UI.WebControls.WebControl pControl)
    {
      AJAXManager aJAXManager = AJAXManager.Current;
      if (aJAXManager.fFrameworkName == AJAXFrameworkName.Unknown)
        return false;
      if (aJAXManager.AllInAJAXUpdate)
        return true;
      // The walk up the parents stops at the first parent that does not support AJAX panels. A
      // parent marked InAJAXUpdate passes the flag down to the control.
      for(WebControl parent = pControl; parent is IControlSupportsAJAXPanels && parent != null; parent = (WebControl)parent.Parent)
      {
        if (((IControlSupportsAJAXPanels)parent).InAJAXUpdate)
        {
          ((IControlSupportsAJAXPanels)pControl).InAJAXUpdate = true;
          ((IControlSupportsAJAXPanels)pControl).InAJAXUpdateModified = InAJAXUpdateModified.ContainedIn;
          return true;
        }
        // No need to check when Parent is not a WebControl.  The InAJAXUpdate property is never active
        // for non-DES controls.  At that point, scan for an AJax container.
        if (!(parent.Parent is WebControl))
          break;
      }

      if (aJAXManager.SmartSetInAJAXUpdate)
      {
        if (aJAXManager.IsInAJAXContainer(pControl))
        {
          // A control found inside a container that does not support the interface still returns
          // true, but there is nothing to mark on it.
          if (pControl is IControlSupportsAJAXPanels)
          {
            ((IControlSupportsAJAXPanels)pControl).InAJAXUpdate = true;
            ((IControlSupportsAJAXPanels)pControl).InAJAXUpdateModified = InAJAXUpdateModified.InAJAXContainerControl;
          }
          return true;
        }
        else 
          if (pControl is IControlSupportsAJAXPanels 
           && aJAXManager.IsConnectedControlInAJAXUpdate((IControlSupportsAJAXPanels)pControl))
        {
          ((IControlSupportsAJAXPanels)pControl).InAJAXUpdate = true;
          ((IControlSupportsAJAXPanels)pControl).InAJAXUpdateModified = InAJAXUpdateModified.Connected;
          return true;
        }

      }
      return false;
    }
    /// <summary>
    /// Returns TRUE when this control is contained in an AJAX update panel.
    /// </summary>
    public bool IsInAJAXContainer(System.Web.UI.Control pControl)
    {
      // With no container type set, nothing is ever inside a container, whatever the framework.
      if (fAJAXContainerType != null)
      {
        Type type;
        while (pControl != null)
        {
          type = pControl.GetType();
          if (fAJAXContainerType.IsAssignableFrom(type))
            return true;
          if (fAJAXContainerType2 != null && fAJAXContainerType2.IsAssignableFrom(type))
            return true;

          pControl = pControl.Parent;
        }
      }
      return false;
    }

    /// <summary>
    /// Determines if any other DES control that is connected to this control is in an AJAX update panel. This
    /// widens the scope of a control subscribing to IControlSupportsGroupedValidation because another
    /// DES control connected to it might be in an AJAX update panel.
    /// </summary>
    public bool IsConnectedControlInAJAXUpdate(IControlSupportsAJAXPanels pControl)
    {
      // A control already marked returns false here. Callers check InAJAXUpdate first, so this
      // path only answers for unmarked controls.
      if (!pControl.InAJAXUpdate)
      {
        UniqueControls connectedControls = new UniqueControls();
        pControl.GetConnectedControls(connectedControls);
        // Two passes are made: first the cheap flag check on every connected control, then the
        // tree walk on each one.
        foreach (Control aControl in connectedControls)
          if ( (aControl is IControlSupportsAJAXPanels) && ((IControlSupportsAJAXPanels)aControl).InAJAXUpdate)
            return true;
        foreach (Control aControl in connectedControls)
          if (IsInAJAXContainer(aControl))
            return true;
      }
      return false;
    }
    /// <summary>
    /// Iterates through the specified container up to a specified level depth, marking all of the controls that
    /// support the IControlSupportsAJAXPanels interface as InAJAXUpdateContainer.
    /// If a control is found that qualifies, it will not check children on that control, since we
    /// don't check for other AJAX panels within AJAX panels.
    /// 
    /// 
    /// This method is primarily intended to be called in Page_LoadComplete to have an easy,
    /// performing way to indicate that all DES controls should be considered in the AJAX framework.
    /// 
    /// 'Usually' calling this will start at the 'level=2' control within the Web Form. 
    /// A Level 1 control is the Web Form itself, a level 2 
    /// is the HtmlForm control. A level 3 control could be an UpdatePanel and a level 4 could be 
    /// the ContentTemplateContainer. Children of an UpdatePanel are put into a special container
    /// that lies at level 4. You will most likely start iterating from 2
    /// and use maxDepth of 3 or 4.
    /// </summary>
    /// <param name="pContainer"></param>
    /// <param name="pMaxDepth"></param>
    public static void SetChildrenInAJAXUpdate(System.Web.UI.Control pContainer, int pMaxDepth)
    {
      // The depth counts down by one per level. A depth of 1 checks only the container itself, and
      // 0 or less does nothing.
      if (pMaxDepth <= 0)
        return; // We DID search too deep

      // A marked control hands the rest to its own SetChildrenInAJAXUpdate, and this walk does not
      // go further into it.
      if (MarkInAJAXUpdate(pContainer))
      {
        ((IControlSupportsAJAXPanels)pContainer).SetChildrenInAJAXUpdate();
        return;
      }
      
      // descend
      foreach (Control child in pContainer.Controls)
      {
        SetChildrenInAJAXUpdate(child, pMaxDepth - 1);
      }
    }

    internal static bool MarkInAJAXUpdate(System.Web.UI.Control pControl)
    {
      if (pControl != null && pControl is IControlSupportsAJAXPanels)
      {
        IControlSupportsAJAXPanels control = (IControlSupportsAJAXPanels)pControl;
        // The trace line is written only when the flag actually changes from false to true.
        if (pControl.Page.Trace.IsEnabled && !control.InAJAXUpdate)
          pControl.Page.Trace.Write("SetChildrenInAJAXUpdate", pControl.UniqueID + ".InAJAXUpdate set true");
        control.InAJAXUpdate = true;
        return true;
      }
      return false;
    }

    /// <summary>
    /// Shows the status of all DES controls and their InAJAXUpdate property in the trace when trace is enabled on the page;
    /// Only outputs info when AJAX is used.
    /// </summary>
    public static void ShowInAJAXUpdatesInTrace(System.Web.UI.Page pPage)
    {
      if (pPage.Trace.IsEnabled && Current.PageUsesCallbacks)
      {
        pPage.Trace.Write("DES controls settings for their InAJAXUpdate property follow: ");
        ShowInTrace(pPage);
      }
    }
    /// <summary>
    /// Iterate through the controls, recursively, showing the DES controls and
    /// their InAJAXUpdate property in the trace.
    /// </summary>
    private static void ShowInTrace(System.Web.UI.Control pParent)
    {
      foreach (System.Web.UI.Control child in pParent.Controls)
      {
        if (child != null)
        {
          if (child is IControlSupportsAJAXPanels)
          {
            if (((IControlSupportsAJAXPanels)child).InAJAXUpdate)
              pParent.Page.Trace.Write(child.UniqueID + ".InAJAXUpdate = True");
            else
              pParent.Page.Trace.Write(child.UniqueID + ".InAJAXUpdate = False");
          }
          ShowInTrace(child);
        }
      }
    }
    
    /// <summary>
    /// Pre-loads scripts when using AJAX to register features in AJAX callbacks,
    /// which makes it faster.  If cannot pre-load or happens too late, you 
    /// may need to use AllInAJAXUpdate or specify the appropriate controls with
    /// InAJAXUpdate set to true.
    /// 
    /// Call this in Page_Load.
    /// </summary>
    public static void PreregisterForAJAX(FeatureList pFeature)
    {
      DESPage page = Globals.Page;
      
      AJAXManager aJAXManager = page.AJAXManager;
      // The flag array is sized from the enum's value count and indexed by the enum value. It
      // assumes the values run from 0 with no gaps.
      if (aJAXManager.fFeaturesUsed == null)
        aJAXManager.fFeaturesUsed = new bool[Enum.GetValues(typeof(FeatureList)).Length];
      else 
        if (aJAXManager.fFeaturesUsed[(int)pFeature]) 
          return;
      // The feature is marked before its dependencies are registered. Features that call each
      // other (for example DateTextBoxes, Calendars and MonthYearPicker) therefore stop recursing
      // on the second visit.
      aJAXManager.fFeaturesUsed[(int)pFeature] = true;
      page.MoreCultureInfo.Include(ClientSideCultureInfo.Feature.All);

      page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Common);
      page.RegisterWithPage();

      switch (pFeature)
      {
        case FeatureList.Validators:
          // Unlicensed features return early. The flag stays true and the common scripts are
          // already registered, so DescribeProperties still lists the feature as preloaded.
          if (!ProductLicensing.ProValidationFound)
            return;
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Actions);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Validation1);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Validation2);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Conditions1);
					page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Submit1);
					page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.MoreTypeConverters);

          if (ProductLicensing.MoreValidatorsFound)
          {
            page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Validation3);
            page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.PopupViews);
            page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.MouseOverPU);
            page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Callouts);
            PreregisterForAJAX(FeatureList.Popups);
            page.StyleSheetManager.Include(StyleSheetFiles.PopupErrorFormatter);
          }

					page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Blink);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.CallBack);
					page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.AutoPostBack);
          page.ValidationGlobalsRequired();
          page.StyleSheetManager.Include(StyleSheetFiles.Validation);
          break;

        case FeatureList.ValidationSummary:
          if (!ProductLicensing.ProValidationFound)
            return;
          page.ValidationSummariesRequired();
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.ValidationSummary1);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.ValidationSummary2);
          break;

        case FeatureList.CombinedErrorMessages:
          if (!ProductLicensing.MoreValidatorsFound)
            return;
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.CombinedErrorMessages);
          PreregisterForAJAX(FeatureList.Validators);
          break;

        case FeatureList.TextBoxes:
					if (!ProductLicensing.TextBoxesFound)
						return;
					page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Actions);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.TextBoxes);
					page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.DataTypeTextBoxes);
					page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.MoreTypeConverters);
					PreregisterForAJAX(FeatureList.Spinners);
					page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Effects);
          page.StyleSheetManager.Include(StyleSheetFiles.TextBoxes);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Conditions1);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.ValueWhenBlank);
          break;

				// Spinners, Popups, AutoPostBack and SubmitControls have no license check. They
				// are dependencies of licensed features.
				case FeatureList.Spinners:
					page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Spin);
					page.SpinnerManager.SpinnerManagerRequired();
					break;

        case FeatureList.MultiSegmentDataEntry:
          if (!ProductLicensing.TextBoxesFound)
            return;
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.MultiSegmentDataEntry);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.GroupedOnChange);
          PreregisterForAJAX(FeatureList.TextBoxes);
          break;

        case FeatureList.Hints:
          if (!ProductLicensing.InteractivePagesFound)
            return;
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Actions);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Validation1);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Hint);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.PopupViews);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.MouseOverPU);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Callouts);
          PreregisterForAJAX(FeatureList.Popups);
          page.fForceClientSideToolkitGlobals = true;
          page.StyleSheetManager.Include(StyleSheetFiles.PopupHints);
          break;

        case FeatureList.FieldStateControllers:
          if (!ProductLicensing.InteractivePagesFound)
            return;
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Actions);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.FieldStateController);
          break;

        case FeatureList.CalculationControllers:
          if (!ProductLicensing.InteractivePagesFound)
            return;
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Actions);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.CalculationController);
          page.StyleSheetManager.Include(StyleSheetFiles.InteractivePages);
          break;

        case FeatureList.DisableOnSubmit:
          if (!ProductLicensing.InteractivePagesFound)
            return;
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Submit2);
          page.SubmitPageManager.fForceDisableOnSubmit = true;
          PreregisterForAJAX(FeatureList.SubmitControls);
          break;

        case FeatureList.Popups:
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Popup);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Sizing);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Effects);
          break;

        case FeatureList.DateTextBoxes:
          if (!ProductLicensing.DateAndTimeFound)
            return;
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.MainObj);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.DateTextBox);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.DateTimeCommon);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Actions);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.TextBoxes);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.DataTypeTextBoxes);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.MoreTypeConverters);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Effects);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Conditions1);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.ValueWhenBlank);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.AutoPopup);
          PreregisterForAJAX(FeatureList.ContextMenu);
          PreregisterForAJAX(FeatureList.Calendars);
          PreregisterForAJAX(FeatureList.Popups);
          page.StyleSheetManager.Include(StyleSheetFiles.DateAndTime);
          break;

        case FeatureList.TimeTextBoxes:
          if (!ProductLicensing.DateAndTimeFound)
            return;
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.MainObj);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.TimeTextBox);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.DateTimeCommon);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.AutoPopup);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Actions);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Conditions1);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.TextBoxes);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.DataTypeTextBoxes);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.MoreTypeConverters);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Effects);
          PreregisterForAJAX(FeatureList.ContextMenu);
          PreregisterForAJAX(FeatureList.Popups);
          page.StyleSheetManager.Include(StyleSheetFiles.DateAndTime);
          break;

        case FeatureList.Calendars:
          if (!ProductLicensing.DateAndTimeFound)
            return;
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.MainObj);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Calendar);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.DateTimeCommon);
          PreregisterForAJAX(FeatureList.MonthYearPicker);
          PreregisterForAJAX(FeatureList.ContextMenu);
          PreregisterForAJAX(FeatureList.Popups);
          page.StyleSheetManager.Include(StyleSheetFiles.Calendar);
          break;

        case FeatureList.MonthYearPicker:
          if (!ProductLicensing.DateAndTimeFound)
            return;
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.MainObj);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.MonthYearPicker);
          PreregisterForAJAX(FeatureList.Popups);
          page.StyleSheetManager.Include(StyleSheetFiles.MonthYearPicker);
          break;

        case FeatureList.TimePicker:
          if (!ProductLicensing.DateAndTimeFound)
            return;
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.MainObj);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.TimePicker);
          PreregisterForAJAX(FeatureList.Popups);
          page.StyleSheetManager.Include(StyleSheetFiles.TimePicker);
          break;
        case FeatureList.MultiSelectionCalendar:
          if (!ProductLicensing.DateAndTimeFound)
            return;
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.MainObj);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.MSCalendar);
          PreregisterForAJAX(FeatureList.Calendars);
          page.StyleSheetManager.Include(StyleSheetFiles.MultiSelectionCalendar);
          break;

        case FeatureList.SpecialDates:
          if (!ProductLicensing.DateAndTimeFound)
            return;
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.MainObj);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.SpecialDates);
          page.StyleSheetManager.Include(StyleSheetFiles.SpecialDates);
          break;

        case FeatureList.ContextMenu:
          if (!ProductLicensing.InteractivePagesFound)
            return;
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.MainObj);
          PreregisterForAJAX(FeatureList.Popups);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Menu);
          page.StyleSheetManager.Include(StyleSheetFiles.Menu);
          break;

        case FeatureList.AutoPostBack:
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.AutoPostBack);
          break;

        case FeatureList.ChangeMonitor:
          if (!ProductLicensing.InteractivePagesFound)
            return;
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.ChangeMonitor);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Validation1);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Actions);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Conditions1);
          page.ChangeMonitor.fForceGlobals = true;
          PreregisterForAJAX(FeatureList.SubmitControls);
          break;

        case FeatureList.SubmitControls:
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Submit1);
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Submit2);
          break;

        case FeatureList.TextCounter:
          if (!ProductLicensing.InteractivePagesFound)
            return;
          page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.TextCounter);
          page.StyleSheetManager.Include(StyleSheetFiles.TextCounter);
          break;

        default:
          // never get here
          break;
      }

    }
    /// <summary>
    /// The params version of the PreregisterForAJAX
    /// </summary>
    public static void PreregisterForAJAX(AJAXManager.FeatureList[] pFeatures)
    {
      foreach (FeatureList feature in pFeatures)
        PreregisterForAJAX(feature);     
    }

    protected internal void UsingSpecifiedAJAX(System.Web.UI.Control pPageManager, string pMainControlID, 
                          AJAXFrameworkName pFramework)
    {
      // First, we need to find the control if one has been specified.  If pMainControlID is "", then
      // we have no "main" control.  This is true for MicrosoftAJAX and Magic AJAX, since they do not
      // set a property indicating that we are in a callback.
      System.Web.UI.Control mainControl = null;
      // An empty ID means there is no main control. In that case only the Microsoft AJAX setup
      // looks for the ScriptManager itself; the other setup methods receive null and throw.
      if (pMainControlID.Length > 0) {
        mainControl = Globals.FindControlByID(pPageManager, pMainControlID);
        if (mainControl == null)
          throw new DESException("PageManager.AJAXControlID property refers to a control that cannot be found in this page or an ancestor. If the ID [" + pMainControlID + "] is correct, switch to setting AJAX up programmatically occuring to the directions in the \"Using AJAX with these Controls\" section of the User's Guide.");
      }

      switch(pFramework)
      {
        case AJAXFrameworkName.MicrosoftAJAX:
          if (mainControl == null) {
            UsingMicrosoftAJAX();
          } else {
            UsingMicrosoftAJAX(mainControl, null);
          }
          break;
        case AJAXFrameworkName.MicrosoftAtlas:
          UsingAtlas(mainControl);
          break;
        case AJAXFrameworkName.TelerikRadAJAX:
          UsingRadAJAX(mainControl);
          break;
        case AJAXFrameworkName.TelerikRadCallback:
          UsingRadCallback(mainControl);
          break;
        case AJAXFrameworkName.MagicAJAX:
          UsingMagicAjax(mainControl);
          break;
        case AJAXFrameworkName.InfragisticsAJAX:
          UsingInfragisticsAJAX(mainControl);
          break;
        case AJAXFrameworkName.ComponentArtCallback:
          UsingComponentArtCallback(mainControl);
          break;
        default: // None - Won't allow us to even call this method in the firsrt place
          break;
      }
    }

    #region UsingAJAX methods
    /// <summary>
    /// This keeps UsingAJAXCallbacks from hitting twice on the same page - this would happen if both Microsoft AJAX AND Atlas 
    /// call this which can happen if they work with the class that extracts the ScriptManager on the page.
    /// Also this changes the fSystemType to RegisterScripts or GetScriptsAtEnd depending on how its respondning, so
    /// that those wrappers call the best set of functions.
    /// </summary>
    public static void UsingAJAXUpdates(System.Web.UI.Page pPage, AJAXManager.AJAXSystemType pSystemType, bool pInCallback)
    {
      AJAXManager aJAXManager = AJAXManager.Current;

      // A later call cannot change the system type set by the first one. It can only turn
      // InCallback on, and it never turns InCallback back off.
      if (aJAXManager.fPageUsesCallbacks)
      {
        // We only allow a second entrance to this method, when a callback was already
        // in effect.  We don't allow changing the AJAXSystemType once it has been defined.
        // So we just verify that the first call defined pInCallback AND we don't
        // add ScriptFileManager the second time
        if (pInCallback)
          aJAXManager.fInCallback = true;
      }
      else
      {
        // During a callback the page is forced to JavaScriptEnabled so that controls still produce
        // their scripts.
        if (pInCallback)
          Globals.Page.JavaScriptEnabled = true;

        aJAXManager.fPageUsesCallbacks = true;
        aJAXManager.fSystemType = pSystemType;

        // RegisterScripts hands each script straight to the script manager, so only the other
        // system types need the sorted cache. GetCachedScripts, AddScriptToCallback and
        // OutputScriptsFromRender rely on this list existing for those types.
        if (pSystemType != AJAXManager.AJAXSystemType.RegisterScripts)
          aJAXManager.fSortedScripts = new StringBuilderList();

        if (pInCallback)
          aJAXManager.fInCallback = true;

        // The AJAX script file is registered only on a full page load, or in debug mode. During a
        // callback the client already has it from the first load.
        if (!pInCallback || aJAXManager.DebugMode)
        {
          ScriptFileManager.Current.Register(ScriptFileManager.ScriptFiles.AJAX);
        }
      }
    }
    /// <summary>
    /// Sets up the engine for doing AJAX Callbacks for a production build where its not running in a
    /// callback or with AJAXSystemType.GetScriptsAtEnd.
    /// 
    /// Deprecated.
    /// </summary>
    public static void DebugAJAXCallbacks(System.Web.UI.Page pPage, AJAXManager.AJAXSystemType pSystemType)
    {
      // Call this before UsingAJAXUpdates
      AJAXManager.Current.DebugMode = true;
      UsingAJAXUpdates(pPage, pSystemType, pPage.IsPostBack);
    }


    public static void UsingRadCallback(System.Web.UI.Control pCallbackPanel)
    {
      if (pCallbackPanel == null) throw new ArgumentException("Cannot pass a null value.");
      Type type = pCallbackPanel.GetType();
      // Only the exact CallbackPanel type is accepted, because its IsAsyncRequest property is read
      // by name.
      if (type.FullName != "Telerik.WebControls.CallbackPanel")
        throw new ArgumentException("The control parameter does not contain a Telerik.WebControls.CallbackPanel.");
      PropertyInfo prop = type.GetProperty("IsAsyncRequest");
      if (prop == null)
        throw new ArgumentException("The control passed in is not compatible with this method. Use UsingAJAXUpdates instead.");
      bool isCallback = (bool)prop.GetValue(pCallbackPanel,null);
      // Telerik callbacks always use EmbedScripts. The scripts are written inside the rendered
      // markup of the last registering control.
      AJAXManager.UsingAJAXUpdates(pCallbackPanel.Page, AJAXManager.AJAXSystemType.EmbedScripts, isCallback);      
      Current.fFrameworkName = AJAXFrameworkName.TelerikRadCallback;
    }

    /// <summary>
    /// Declares that this page is using an AJAX framework,
    /// </summary>
    public static void UsingRadAJAX(System.Web.UI.Control pAJAXControl)
    {
      if (pAJAXControl == null) throw new ArgumentException("Cannot pass a null value.");
      Type type = pAJAXControl.GetType();
      // Any control whose type name contains "ScriptManager" is handed over to the Microsoft AJAX
      // setup as the ScriptManager.
      if (type.FullName.Contains("ScriptManager"))
      {
        UsingMicrosoftAJAX(pAJAXControl, null);
        return;
      }
      else 
        if (type.FullName.StartsWith("Telerik.Web.UI"))
      {
        UsingMicrosoftAJAX(null);
        if (fRadAJAXPanelType == null)              // Prime the cache
          fRadAJAXPanelType = pAJAXControl.GetType().Assembly.GetType("Telerik.Web.UI.RadAjaxPanel");
        Current.fAJAXContainerType2 = fRadAJAXPanelType;

        // Subscribers are raised only for the newer RadAjaxManager, and after the Microsoft AJAX
        // setup has run.
        if (type.FullName == "Telerik.Web.UI.RadAjaxManager" && AJAXConnections != null)
          AJAXConnections(pAJAXControl, new CancelEventArgs());
        return;
      }
      else
      if (type.FullName != "Telerik.WebControls.RadAjaxManager"
       && type.FullName != "Telerik.WebControls.RadAjaxPanel")
        throw new ArgumentException("The control parameter does not contain a Telerik.WebControls.RadAjaxManager or Telerik.WebControls.RadAjaxPanel.");

      PropertyInfo prop = type.GetProperty("IsAjaxRequest");
      if (prop == null)
        throw new ArgumentException("The control passed in is not compatible with this method. Use UsingAJAXUpdates instead.");
      bool isCallback = (bool)prop.GetValue(pAJAXControl,null);
      // EnableOutsideScripts is forced on before any script is produced, so scripts in the
      // callback response are executed on the client.
      prop = type.GetProperty("EnableOutsideScripts");
      if (prop == null)
        throw new ArgumentException("The control passed in is not compatible with this method. Use UsingAJAXUpdates instead.");
      prop.SetValue(pAJAXControl, true, null);
      AJAXManager aJAXManager = AJAXManager.Current;
      if (type.FullName == "Telerik.WebControls.RadAjaxPanel")
      {
        // Remember the first one we find and use that 
        if (aJAXManager.fRadAJAXPanel == null)
        {
          AJAXManager.UsingAJAXUpdates(pAJAXControl.Page, AJAXSystemType.GetScriptsAtEnd, isCallback);
          aJAXManager.fRadAJAXPanel = pAJAXControl;
        }
        else
          if (!aJAXManager.fInCallback && isCallback)
        {
          aJAXManager.fRadAJAXPanel = pAJAXControl;
          aJAXManager.fInCallback = true;
        }
      }
      else
        AJAXManager.UsingAJAXUpdates(pAJAXControl.Page, AJAXSystemType.RegisterScripts, isCallback);
      Current.fFrameworkName = AJAXFrameworkName.TelerikRadAJAX;
      Current.fRadAJAXClientID = pAJAXControl.ClientID;
    }
    internal string fRadAJAXClientID = "";
    internal Control fRadAJAXPanel;
    static internal Type fRadAJAXPanelType;
    static EventHandler AJAXConnections;
    /// <summary>
    /// Raised when an AJAX framework connects using UsingRadAJAX. This provides a CancelEventArgs object.
    /// A handler can read CancelEventArgs.Cancel or write to it to specify how the FrameworkConnection class
    /// should behave when making its connection.
    /// 
    /// For Telerik AJAX, some controls connect with the RadAJAXManager control. By using this event,
    /// you can determine how to connect. The e.Cancel parameter can be set to prevent enhancing the
    /// manager control with DES scripts, which occurs to enable partial RadCallback functionality
    /// for all DES controls.
    /// </summary>
    public static event EventHandler RadAJAXConnections
    {
      add
      {
        AJAXConnections += value;
      }
      remove
      {
        AJAXConnections -= value;
      }
    }

    /// <summary>
    /// Hands the cached scripts to the RadAjaxPanel or the Infragistics WARP control
    /// that handles the current callback.
    /// </summary>
    internal static void TransferCachedScripts(System.Web.UI.Page pPage)
    {
      AJAXManager aJAXManager = AJAXManager.Current;
      // RadAjaxPanel is checked first. When both it and a WARP control are set, only the panel
      // receives the scripts.
      if (aJAXManager.InCallback && aJAXManager.fRadAJAXPanel != null)
      {
        string scripts = AJAXManager.GetCachedScripts();
        // An empty result means nothing is delivered. GetCachedScripts still throws when no cache
        // exists.
        if (scripts.Length == 0)
          return;
        PropertyInfo prop = aJAXManager.fRadAJAXPanel.GetType().GetProperty("ResponseScripts");
        if (prop == null)
          throw new Exception("This version of radAJAX does not have a ResponseScripts property on the radAJAXPanel control.");
        object responseScripts = prop.GetValue(aJAXManager.fRadAJAXPanel, null);
        if (responseScripts == null)
          throw new Exception("The radAJAXPanel.ResponseScripts property is null. It must be defined.");
        MethodInfo method = responseScripts.GetType().GetMethod("Add");
        if (method == null)
          throw new Exception("This version of radAJAX does not allow adding scripts to the ResponseScripts property.");
        // The Add method found by reflection is called with one string. It is the first public
        // method named Add.
        object[] invokeparams = new object[] { scripts };
        method.Invoke(responseScripts, invokeparams);
        return;
      }
      if (aJAXManager.InCallback && aJAXManager.fWARPControl != null)
      {
        string scripts = AJAXManager.GetCachedScripts();
        if (scripts.Length == 0)
          return;
        object[] invokeparams = new object[] { aJAXManager.fWARPControl.Page, aJAXManager.fWARPControl, scripts };
        // The static AddScriptBlock is called with the page, the control and the scripts. It is
        // found by reflection in UsingInfragisticsAJAX, only on a callback.
        fWARPAddScriptBlockMethod.Invoke(null, invokeparams);
      }
    }

    /// <summary>
    /// Using Microsoft MS ASP.NET 2.0 AJAX Library with DES controls. 
    /// We look for the first ScriptManager control we find and get the EnablePartialRendering
    /// property.
    /// 
    /// This does NOT handle pages that do not contain an UpdatePanel. 
    /// Under these circumstances, you must call 
    /// PageManager.RegisterScripts() on each control it applies to in your OnLoadComplete method.
    /// </summary>
    public static void UsingMicrosoftAJAX()
    {
      UsingMicrosoftAJAX(null);
    }
    /// <summary>
    /// Using Microsoft MS ASP.NET 2.0 AJAX Library with DES controls. 
    /// We look for the first ScriptManager control we find and get the EnablePartialRendering
    /// property.  If the pUpdatePanel is not null, we register it for AJAX.
    /// 
    /// This does NOT handle pages that do not contain an UpdatePanel. 
    /// Under these circumstances, if you do not pass an UpdatePanel, you must call 
    /// PageManager.RegisterScripts() on each control it applies to in your OnLoadComplete method.
    /// </summary>
    /// <param name="pUpdatePanel">The UpdatePanel instance that we the client controls are under, so we know how to create the scripts. Pass null if there is no UpdatePanel in the page.</param>
    public static void UsingMicrosoftAJAX(System.Web.UI.Control pUpdatePanel)
    {
      AJAXManager aJAXManager = AJAXManager.Current;
      // When a ScriptManager is already known, the search is skipped and only the panel, if given,
      // is registered. This is also the path taken when EnablePartialRendering was false.
      if (aJAXManager.fScriptManager != null)
      {
        if (pUpdatePanel != null)
        {
          // An empty panel is rejected because RegisterUpdatePanel needs a child control to own
          // the registered scripts.
          if (pUpdatePanel.Controls.Count == 0)
            throw new ArgumentException("The UpdatePanel contains no child controls. A child control is required.");
          RegisterUpdatePanel(pUpdatePanel);
        }
        return;
      }
 
      System.Web.UI.Control scriptManager = null;
      // Find the ScriptManager - if pUpdatePanel is not null, then we're assured the
      // fScriptManager property is properly set.  UsingMicrosoftAJAX(control) is always
      // called AFTER this method IF pUpdatePanel is not null (see end of this method).
      // So, we can count on it.

      Assembly assem = null;
      System.Web.UI.Page page = null;
      if (pUpdatePanel == null)
      {
        // The assembly's full name is cached in a static, so every later page loads
        // System.Web.Extensions by name without reading configuration again.
        if (fSystemWebExtensionsName != null)
        {
          assem = Assembly.Load(fSystemWebExtensionsName);
          page = Globals.Page.OwnerPage;  // should be the same
        }
        else
        {
          System.Web.Configuration.CompilationSection configinfo =
                     (System.Web.Configuration.CompilationSection)System.Web.Configuration.WebConfigurationManager.GetSection("system.web/compilation");
          foreach (System.Web.Configuration.AssemblyInfo info in configinfo.Assemblies)
          {
            // The trailing comma matches only the exact assembly name followed by its version
            // details. A longer name such as System.Web.Extensions.Design does not match.
            if (info.Assembly.StartsWith("System.Web.Extensions,"))
            {
              try
              {
                assem = Assembly.Load(info.Assembly);
                page = Globals.Page.OwnerPage;  // should be the same
                break;
              }
              catch (Exception)
              {
                // A load failure stops the search. The null check after the loop then throws with
                // a message asking for the ScriptManager.
                break;
              }
            }
          }
        }
        if (assem == null)
          throw new DESException("Could not find the System.Web.Extensions assembly to assist in locating your ScriptManager control. Please specify the ScriptManager control to setup AJAX with DES.");
      }
      else
      {
        assem = pUpdatePanel.GetType().Assembly;
        page = pUpdatePanel.Page;
      }


      if (fSystemWebExtensionsName == null)
        fSystemWebExtensionsName = assem.FullName;
      // The type is looked up on whichever assembly was found. When a panel is passed, that is the
      // panel's own assembly.
      Type type = assem.GetType("System.Web.UI.ScriptManager");
      if (type == null)
        throw new ArgumentException("The control passed in is not compatible with this method. If you are using Microsoft Atlas (CTP releases), call UsingAtlas() instead.");
      MethodInfo method = type.GetMethod("GetCurrent");
      if (method == null)
        throw new Exception("This version of MicrosoftAJAX does not offer the ScriptManager.GetCurrent method.");
      object[] invokeparams = new object[] {page};
      // GetCurrent returns null when the page has no ScriptManager, so that case is turned into an
      // explicit exception.
      scriptManager = (System.Web.UI.Control)method.Invoke(null,invokeparams);

      if (scriptManager == null)
        throw new Exception("There is no ScriptManager control on this page. It is required when using Microsoft ASP.NET AJAX with DES.");

      UsingMicrosoftAJAX(scriptManager, pUpdatePanel);

      // if UsingMicrosoftAJAX decided to NOT have AJAX enabled (because EnablePartialRendering = false),
      // the framework will be Unknown status, so we won't cache the UpdatePanel type so make sure the usual
      // methods return no AJAX support.
      if(aJAXManager.fFrameworkName == AJAXFrameworkName.Unknown)
        return;

      // fUpdatePanelType is static. If it was already set, this block is skipped, which leaves
      // fAJAXContainerType to the assignment inside the two-argument overload.
      if (fUpdatePanelType == null)
      {
        fUpdatePanelType = assem.GetType("System.Web.UI.UpdatePanel");
        aJAXManager.fAJAXContainerType = fUpdatePanelType;
      }
        
    }
    internal static Type fUpdatePanelType;
    /// <summary>
    /// Using Microsoft MS ASP.NET 2.0 AJAX Library with DES controls. 
    /// If pUpdatePanel is not null, we register it for AJAX.
    /// 
    /// This does NOT handle pages that do not contain an UpdatePanel. 
    /// Under these circumstances, if you do not pass an UpdatePanel, you must call 
    /// PageManager.RegisterScripts() on each control it applies to in your OnLoadComplete method.
    /// Requires: Page.ScriptManager must have EnablePartialRendering set to true.
    /// </summary>
    /// <param name="pUpdatePanel">The UpdatePanel instance that we the client controls are under, so we know how to create the scripts. Pass null if there is no UpdatePanel in the page.</param>
    public static void UsingMicrosoftAJAX(System.Web.UI.Control pScriptManager, System.Web.UI.Control pUpdatePanel)
    {
      if (pScriptManager == null) 
        throw new ArgumentException("Cannot pass a null value for the ScriptManager. Use ScriptManager.GetCurrent(Page) if the control is in another area of the page.");      
      Type type = pScriptManager.GetType();

      AJAXManager aJAXManager = AJAXManager.Current;
      // Needed 2nd entry to set UpdatePanel even when 1st entry in Atlas mode set ScriptManager      

      if (aJAXManager.fScriptManager == null)
      {
        PropertyInfo prop = type.GetProperty("IsInAsyncPostBack");
        if (prop == null)
          throw new ArgumentException("The control passed in is not compatible with this method. If you are using Microsoft Atlas (CTP releases), call UsingAtlas() instead.");

        bool doesCallback = (bool)prop.GetValue(pScriptManager,null);

        prop = type.GetProperty("EnablePartialRendering");
        if (prop == null)
          throw new ArgumentException("The control passed in is not compatible with this method. Use UsingAJAXUpdates instead.");

        bool enablePartialRendering = (bool)prop.GetValue(pScriptManager,null);
        // Partial rendering being off is not an error. The ScriptManager is stored so
        // DescribeProperties can explain why AJAX is ignored, and the framework stays Unknown.
        if (!enablePartialRendering) {
          if (pScriptManager.Page.Trace.IsEnabled)
            pScriptManager.Page.Trace.Write("DES AJAX features are disabled because ScriptManager.EnablePartialRendering is false.");
          aJAXManager.fScriptManager = pScriptManager;
          return;
        }

				// This call must come before fScriptManager is set. RegisterStartupScript checks
				// InCallback together with the framework name, and both are set here.
				AJAXManager.UsingAJAXUpdates(pScriptManager.Page, AJAXManager.AJAXSystemType.RegisterScripts, doesCallback);
				aJAXManager.fFrameworkName = AJAXFrameworkName.MicrosoftAJAX;
				aJAXManager.fScriptManager = pScriptManager;
        if (fUpdatePanelType == null)
          fUpdatePanelType = pScriptManager.GetType().Assembly.GetType("System.Web.UI.UpdatePanel");
        aJAXManager.fAJAXContainerType = fUpdatePanelType;
      }

      if (pUpdatePanel != null)
      {
        if (pUpdatePanel.Controls.Count == 0)
          throw new ArgumentException("The UpdatePanel contains no child controls. A child control is required.");
        RegisterUpdatePanel(pUpdatePanel);
      }

    }
    /// <summary>
    /// Using Microsoft MS ASP.NET 2.0 AJAX Library with DES controls. 
    /// Registers the UpdatePanel for AJAX.
    /// </summary>
    /// <param name="pControl">The UpdatePanel instance that we the client controls are under, so we know how to create the scripts.</param>
    public static void RegisterUpdatePanel(System.Web.UI.Control pControl)
    {
      if (pControl == null)
        throw new ArgumentException("Must pass an UpdatePanel. You passed null.");
      Type type = pControl.GetType();
      AJAXManager aJAXManager = AJAXManager.Current;
      if (aJAXManager.fFrameworkName == AJAXFrameworkName.MicrosoftAtlas)
        throw new ArgumentException("Do not call GarlaNia.VAM.AJAXManager.RegisterUpdatePanel() when using Atlas. It is only for use with Microsoft ASP.NET AJAX.");

      // The count goes up on every call, even when the panel is not chosen below.
      aJAXManager.fMSAJAXUpdatePanelCount++;
      // Panel choice stops once a panel with UpdateMode value 0 has supplied a child. Until then,
      // later panels are still examined.
      if (aJAXManager.fControlInUpdatePanel == null || !aJAXManager.fMSAJAXBestPanelFound)
      {


        PropertyInfo prop = type.GetProperty("UpdateMode");
        if (prop == null) throw new ArgumentException("The UpdatePanel passed in is not compatible with this method. If you are using Microsoft Atlas (CTP releases), call UsingAtlas() instead.");
        object result = prop.GetValue(pControl, null);
        // UpdateMode is read through reflection as a boxed enum, and its integer value 0 counts as
        // the best choice.
        int updateModeInt = Convert.ToInt16(result);
        prop = type.GetProperty("IsInPartialRendering");
        if (prop == null) throw new ArgumentException("The UpdatePanel passed in is not compatible with this method. If you are using Microsoft Atlas (CTP releases), call UsingAtlas() instead.");
        result = prop.GetValue(pControl, null);
        bool inPartialRendering = Convert.ToBoolean(result);
        foreach (System.Web.UI.Control control in pControl.Controls)
          if (control != null)
          {
            // Once some panel is already recorded, a later panel with UpdateMode not 0 that is not
            // part of this partial render cannot replace it.
            if (aJAXManager.fMSAJAXUpdatePanel != null && updateModeInt != 0 && !inPartialRendering)
              break;
            // The first non-null child becomes the owner control for ScriptManager registrations.
            // The loop always ends after inspecting that one child.
            aJAXManager.fMSAJAXBestPanelFound = updateModeInt == 0;
            aJAXManager.fControlInUpdatePanel = control;
            aJAXManager.fMSAJAXUpdatePanel = pControl;
            break;
          }
      }
    }

    /// <summary>
    /// Called by ClientScriptManager when its doing RegisterStartupScript
    /// to check if we're running an AJAX script during an UpdatePanel partial render.
    /// If so, then it directs ScriptManager.RegisterStartupScript instead.
    /// </summary>
    internal static void RegisterStartupScript(System.Web.UI.Page pPage, string pKey, string pScript, bool pAddScriptTags)
    {
      // An empty script is dropped before anything is registered, so no dummy key is reserved with
      // ClientScriptManager either.
      if (pScript.Length == 0)
        return;

      // Used only if UpdatePanel is in use.
      AJAXManager aJAXManager = AJAXManager.Current;
      // Only Microsoft AJAX partial renders need ScriptManager registration. Scripts sent through
      // ClientScript during an async postback are not carried in the partial response.
      if (aJAXManager.InCallback && aJAXManager.fFrameworkName == AJAXFrameworkName.MicrosoftAJAX)
      {
        if (aJAXManager.fScriptManager == null)
          throw new Exception("Programmer's error: did not setup fScriptManager");
        // With no UpdatePanel registered, the page itself becomes the owner control. This
        // assignment stays for the rest of the request, so a later RegisterUpdatePanel will not
        // replace it.
        if (aJAXManager.fControlInUpdatePanel == null)
          aJAXManager.fControlInUpdatePanel = pPage;
        // The five-argument overload (Control, Type, key, script, addTags) is chosen by exact
        // parameter types, looked up by reflection because System.Web.Extensions is not referenced
        // directly.
        Type[] argTypes = 
        new Type[5] { typeof(System.Web.UI.Control), typeof(Type),  typeof(string), typeof(string), typeof(bool)};
        MethodInfo method = aJAXManager.fScriptManager.GetType().GetMethod("RegisterStartupScript",
                                             System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy,
                                             null,
                                             argTypes,
                                             null);
        if (method == null)
          throw new Exception("This version of MicrosoftAJAX does not offer the ScriptManager.RegisterStartupScript method.");

        if (Globals.Page.Browser.AppleWebKit)
        {
          // WebKit browsers do not like these script treatments.  Clean them up here
          pScript = pScript.Replace("<!--\n", "").Replace("// -->\n", "");
          pScript = pScript.Replace("//<![CDATA[\n", "").Replace("//]]>\n", "");

        }

        object[] invokeParams = new object[] { aJAXManager.fControlInUpdatePanel,
                                        aJAXManager.fControlInUpdatePanel.GetType(), pKey, pScript,
                                        pAddScriptTags };
        method.Invoke(null, invokeParams);

        // Add a dummy to 'register' the key with the ClientScriptManager so there is no
        // error
        pPage.ClientScript.RegisterStartupScript(aJAXManager.fControlInUpdatePanel.GetType(), pKey, "");
      }
      else
        pPage.ClientScript.RegisterStartupScript(pPage.GetType(), pKey, pScript, pAddScriptTags);

    }
    /// <summary>
    /// Called by ClientScriptManager when its doing RegisterClientScriptBlock
    /// to check if we're running an AJAX script during an UpdatePanel partial render.
    /// If so, then it directs ScriptManager.Register... instead.
    /// </summary>
    internal static void RegisterClientScriptBlock(System.Web.UI.Page pPage, string pKey, string pScript, bool pAddScriptTags)
    {
      if (pScript.Length == 0)
        return;

      // Used only if UpdatePanel is in use.
      AJAXManager aJAXManager = AJAXManager.Current;
      if (aJAXManager.InCallback && aJAXManager.fFrameworkName == AJAXFrameworkName.MicrosoftAJAX)
      {
        if (aJAXManager.fScriptManager == null)
          throw new Exception("Programmer's error: did not setup fScriptManager");
        // This is the same fallback as in RegisterStartupScript: the page becomes the owner when
        // no panel control was recorded.
        if (aJAXManager.fControlInUpdatePanel == null)
          aJAXManager.fControlInUpdatePanel = pPage;
        Type[] argTypes = 
        new Type[5] { typeof(System.Web.UI.Control), typeof(Type),  typeof(string), typeof(string), typeof(bool)};
        MethodInfo method = aJAXManager.fScriptManager.GetType().GetMethod("RegisterClientScriptBlock",
                                             System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy,
                                             null,
                                             argTypes,
                                             null);
        if (method == null)
          throw new Exception("This version of MicrosoftAJAX does not offer the ScriptManager.RegisterClientScriptBlock method.");

        if (Globals.Page.Browser.AppleWebKit)
        {
          // WebKit browsers do not like these script treatments.  Clean them up here
          pScript = pScript.Replace("<!--\n", "").Replace("// -->\n", "");
          pScript = pScript.Replace("//<![CDATA[\n", "").Replace("//]]>\n", "");

        }


        object[] invokeParams = new object[] { aJAXManager.fControlInUpdatePanel,
                                        aJAXManager.fControlInUpdatePanel.GetType(), pKey, pScript,
                                        pAddScriptTags };
        method.Invoke(null, invokeParams);

        // Add a dummy to 'register' the key with the ClientScriptManager so there is no
        // error
        pPage.ClientScript.RegisterClientScriptBlock(aJAXManager.fControlInUpdatePanel.GetType(), pKey, "");
      }
      else
        pPage.ClientScript.RegisterClientScriptBlock(pPage.GetType(), pKey, pScript, pAddScriptTags);

    }

    /// <summary>
    /// Using Microsoft MS ASP.NET 2.0 ATLAS with DES controls. 
    /// We use the pScriptManager passed in to determine the EnablePartialRendering property.
    /// 
    /// This does NOT handle pages that do not contain an UpdatePanel. 
    /// Under these circumstances, if you do not pass an UpdatePanel, you must call 
    /// PageManager.RegisterScripts() on each control it applies to in your OnLoadComplete method.
    /// </summary>
    /// <param name="pScriptManager">Pass the ScriptManager on the page that has the property EnablePartialRendering=true.</param>
    public static void UsingAtlas(System.Web.UI.Control pScriptManager)
    {
      if (pScriptManager == null) throw new ArgumentException("Cannot pass a null value.");
      Type type = pScriptManager.GetType();
      // Atlas needs partial rendering. Unlike Microsoft AJAX, it throws when partial rendering is
      // off instead of quietly switching off.
      if (type.FullName != "Microsoft.Web.UI.ScriptManager")
        throw new ArgumentException("The control parameter does not contain a Microsoft.Web.UI.ScriptManager.");
      PropertyInfo prop = type.GetProperty("IsInPartialRenderingMode");
      if (prop == null)
        throw new ArgumentException("The control passed in is not compatible with this method. If you are using Microsoft AJAX Library (beta 1 or higher), call UsingMicrosoftAJAX() instead.");
      bool renderMode = (bool)prop.GetValue(pScriptManager,null);

      prop = type.GetProperty("EnablePartialRendering");
      if (prop == null)
        throw new ArgumentException("The control passed in is not compatible with this method. Use UsingAJAXUpdates instead.");
      bool enablePartialRendering = (bool)prop.GetValue(pScriptManager,null);
      if (!enablePartialRendering)
        throw new ArgumentException("The ScriptManager.EnablePartialRendering property must be set to true. Either do this on the Declarative Definition or in the Page.PreInit event.");
        
      AJAXManager.UsingAJAXUpdates(pScriptManager.Page, AJAXManager.AJAXSystemType.RegisterScripts, renderMode);
      Current.fFrameworkName = AJAXFrameworkName.MicrosoftAtlas;

    }


    /// <summary>
    /// Specifies that the page is using MagicAJAX.NET and the DES controls on the pages.
    /// Pass the ajaxPanel so we can hook up to its Callback event.
    /// </summary>
    public static void UsingMagicAjax(System.Web.UI.Control pAjaxPanel)
    {
      bool doesCallback = false;
      if (pAjaxPanel == null) throw new ArgumentException("Cannot pass a null value.");
      Type panelType = pAjaxPanel.GetType();
      if (panelType.FullName != "MagicAjax.UI.Controls.AjaxPanel")
        throw new ArgumentException("The control parameter does not contain a MagicAjax.UI.Controls.AjaxPanel.");
      Assembly assem = pAjaxPanel.GetType().Assembly;
      if (assem != null)
      {
        Type context = assem.GetType("MagicAjax.MagicAjaxContext");
        if (context == null)
          throw new Exception("This version of MagicAjax does not offer an MagicAjaxContext class.");
        PropertyInfo prop = context.GetProperty("Current");
        if (prop == null)
          throw new Exception("This version of MagicAjax does not offer an MagicAjaxContext.Current property.");
        object current = prop.GetValue(null,null);
        MethodInfo method = context.GetMethod("IsAjaxCallForPage");
        if (method == null)
          throw new Exception("This version of MagicAjax does not offer an MagicAjaxContext.IsAjaxCallForPage method.");
        object[] invokeparams = new object[] {pAjaxPanel.Page};
        object result = method.Invoke(current,invokeparams);
        // Any result that is not a boolean counts as no callback, so a full page load is assumed.
        if (result is bool && ((bool)result))
          doesCallback = true;
      }
      else 
        throw new Exception("Cannot locate the MagicAjax assembly.");
      AJAXManager.UsingAJAXUpdates(pAjaxPanel.Page, AJAXManager.AJAXSystemType.GetScriptsAtEnd, doesCallback);
      // The end-of-callback handler is attached only on a callback. On a full load the cached
      // scripts are not written through MagicAjax.
      if (doesCallback) 
      {
        EventInfo e = panelType.GetEvent("AjaxCallEnd");
        if (e == null)
          throw new Exception("This version of AjaxPanel does not declare the AjaxCallEnd event.");
        e.AddEventHandler(pAjaxPanel, new EventHandler(MagicAjax_CallbackEnd));
      }
      Current.fFrameworkName = AJAXFrameworkName.MagicAJAX;
      // The panel's own type becomes the container type, so controls inside an AjaxPanel count as
      // being in an AJAX update.
      Current.fAJAXContainerType = panelType;
    }
    /// <summary>
    /// Raised during MagicAJAX Callbacks when e.IsCallback is true.  This writes the buffered scripts
    /// to the output
    /// </summary>
    /// <param name="pSender"></param>
    /// <param name="pE"></param>
    public static void MagicAjax_CallbackEnd(object pSender, EventArgs pE)
    {
      if (pSender is System.Web.UI.Control)
      {
        Assembly assem = pSender.GetType().Assembly;
        if (assem != null)
        {
          // This runs at the end of a MagicAjax call. The cached scripts are written with
          // AjaxCallHelper.Write, so they travel in the callback response.
          string scripts = AJAXManager.GetCachedScripts();
          Type helper = assem.GetType("MagicAjax.AjaxCallHelper");
          if (helper == null)
            throw new Exception("This version of MagicAjax does not offer an AjaxCallHelper class.");
          MethodInfo method = helper.GetMethod("Write");
          if (method == null)
            throw new Exception("This version of MagicAjax does not offer an AjaxCallHelper.Write method.");
          object[] invokeparams = new object[] { scripts };
          method.Invoke(null, invokeparams);
        }
      }
    }


    /// <summary>
    /// Using Infragistics WARP AJAX Framework with the DES controls.
    /// This finds the first WARPControl that is in a callback and registers scripts for DES controls.
    /// It does not have to find the WARPControl that invokes the Callback, since that is calling the
    /// DES control.
    /// </summary>
    public static void UsingInfragisticsAJAX(System.Web.UI.Control pWARPControl)
    {
      if (pWARPControl == null) throw new ArgumentException("Cannot pass a null value.");
      Type type = pWARPControl.GetType();
      if (!type.FullName.StartsWith("Infragistics.WebUI"))
        throw new ArgumentException("The control parameter does not contain an Infragistics ASP.NET Control.");
      PropertyInfo prop = type.GetProperty("IsAsyncPostBack");
      if (prop == null)
        throw new ArgumentException("The control passed in does not support Infragistics WARP. It must have an IsAsyncPostBack property.");
      bool isCallback = (bool)prop.GetValue(pWARPControl,null);

      AJAXManager aJAXManager = AJAXManager.Current;
      // Only the first WARP control sets up AJAX with GetScriptsAtEnd. Later ones can only turn
      // InCallback on.
      if (aJAXManager.fFrameworkName == AJAXFrameworkName.Unknown)
      {
        AJAXManager.UsingAJAXUpdates(pWARPControl.Page, AJAXManager.AJAXSystemType.GetScriptsAtEnd, isCallback);
        Current.fFrameworkName = AJAXFrameworkName.InfragisticsAJAX;
      }
      else
        if (!aJAXManager.InCallback && isCallback)
        aJAXManager.fInCallback = true;
      if (isCallback)
      {
        // The first WARP control that is in a callback is the one used to deliver scripts. Later
        // ones are ignored.
        if (aJAXManager.fWARPControl == null)
          aJAXManager.fWARPControl = pWARPControl;
        if (fWARPAddScriptBlockMethod == null)
        {
          // Find the assembly containing the callbackmanager
          AssemblyName[] assemNames = type.Assembly.GetReferencedAssemblies();
          Type managerType;
          MethodInfo method;
          Assembly assem;
          foreach (AssemblyName assemName in assemNames)
          {
            // The method is searched for only in referenced assemblies whose names start with
            // "Infragistics" and contain "WebUI.Shared". If none match, the static stays null and
            // is searched for again on the next callback.
            if (assemName.FullName.StartsWith("Infragistics") && assemName.FullName.IndexOf("WebUI.Shared") > -1)
            {
              assem = Assembly.Load(assemName);
              if (assem == null)
                throw new Exception("Cannot find the assembly " + assemName.FullName + ". It is required.");
              managerType = assem.GetType("Infragistics.WebUI.Shared.CallBackManager");
              if (managerType == null)
                throw new Exception("This version of InfragisticsWARP does not support the Infragistics.WebUI.Shared.CallBackManager class. It is required.");
              method = managerType.GetMethod("AddScriptBlock");
              if (method == null)
                throw new Exception("This version of InfragisticsWARP does not support the CallBackManager.AddScriptBlock() method. It is required.");
              fWARPAddScriptBlockMethod = method;
              break;

            }
          }

        }
      }

    }
    private static MethodInfo fWARPAddScriptBlockMethod;
    private Control fWARPControl;

    /// <summary>
    /// Using ComponentArt Callback AJAX Framework with the DES controls.
    /// This finds the first CallBack control that has IsCallback = true so we can
    /// respond to it and writes its scripts before the output of the callback.
    /// </summary>
    public static void UsingComponentArtCallback(System.Web.UI.Control pCallbackControl)
    {
      if (pCallbackControl == null) throw new ArgumentException("Cannot pass a null value.");
      Type type = pCallbackControl.GetType();
      if (type.FullName != "ComponentArt.Web.UI.CallBack")
        throw new ArgumentException("The control parameter does not contain an ComponentArt Callback Control.");
      PropertyInfo prop = type.GetProperty("IsCallback");
      if (prop == null)
        throw new ArgumentException("The control passed in does not support ComponentArt Callback. It must have an IsCallback property.");
      bool isCallback = (bool)prop.GetValue(pCallbackControl, null);
      prop = type.GetProperty("PostState");
      if (prop == null)
        throw new ArgumentException("The control passed in does not support ComponentArt Callback. It must have a PostState property.");
      // PostState is forced to true on the callback control before AJAX is set up.
      prop.SetValue(pCallbackControl, true, null);

      AJAXManager aJAXManager = AJAXManager.Current;
      // Only the first CallBack control sets up AJAX. Later ones can only turn InCallback on.
      if (aJAXManager.fFrameworkName == AJAXFrameworkName.Unknown)
      {
        AJAXManager.UsingAJAXUpdates(pCallbackControl.Page, AJAXManager.AJAXSystemType.GetScriptsAtEnd, isCallback);
        Current.fFrameworkName = AJAXFrameworkName.ComponentArtCallback;
      }
      else
        if (!aJAXManager.InCallback && isCallback)
        aJAXManager.fInCallback = true;
    }
    /// <summary>
    /// For ComponentArt Callback - call this on the same page as where the
    /// callback is detected. ComponentArt allows special scripts to be output
    /// BEFORE the callback - we do this here.
    /// </summary>
    public static void OutputToComponentArtCallback(System.Web.UI.HtmlTextWriter pWriter)
    {
      AJAXManager aJAXManager = AJAXManager.Current;
      if (aJAXManager.fFrameworkName != AJAXFrameworkName.ComponentArtCallback)
        throw new DESException("Do not call OutputToComponentArtCallback unless UsingComponentArtCallback is first called in Page_Load.");

      // The guard makes sure the script block is written at most once per request, even when
      // several CallBack controls render.
      if (!aJAXManager.fCalledOutputToComponentArtCallback)
      {
        pWriter.Write("<script type='text/javascript' language='javascript'>");
        // GetCachedScripts returns "" outside a callback. An empty script element is then written.
        pWriter.Write(AJAXManager.GetCachedScripts());
        pWriter.Write("</script>");
        aJAXManager.fCalledOutputToComponentArtCallback = true;
      }
    }
    internal bool fCalledOutputToComponentArtCallback;
    #endregion

    /// <summary>
    /// Performs the steps performed by the Key.Attach functions of validators
    /// except for the steps required for local execution.  This also feeds the
    /// script to the callback or cached scripts.
    /// </summary>
    public virtual void AddScriptToCallback(Control pControl, ScriptBuilder pScriptBuilder,
                        ScriptFunction pScriptFunction, int pSortOrder)
    {
      // An empty script produces no init call at all. For RegisterScripts this also means no start
      // or finish call is registered because of this control.
      if (pScriptBuilder.ScriptLength == 0)
        return;

      AJAXManager aJAXManager = AJAXManager.Current;

      // Pages that never called UsingAJAXUpdates keep SystemType Unknown. They return here, so the
      // switch below never sees Unknown with a null fSortedScripts.
      if(!aJAXManager.PageUsesCallbacks && !aJAXManager.InCallback)
        return;

      Page page = pControl.Page;
      string scriptAlone;

      switch (aJAXManager.SystemType)
      {
        case AJAXSystemType.RegisterScripts:
          // The start call gets order 0, and each control's init gets 50 plus its sort order. The
          // finish call gets 1000, which places it after the largest constant here (cLastOrder
          // 200, giving 250).
          scriptAlone = ScriptStartCallbackFunctionToOutput(true);
          if (scriptAlone.Length > 0)
            ClientScriptManager.Current.RegisterStartupScript("", scriptAlone, true, 0);
          ClientScriptManager.Current.RegisterStartupScript("", ScriptInitFunctionToOutput(pScriptBuilder,
                      pScriptFunction, false), true, 50 + pSortOrder);
          OutputFinishCallback(page);

          break;

        case AJAXSystemType.GetScriptsAtEnd:
          StringBuilder scriptSB = fSortedScripts.GetSortedStringBuilder(pSortOrder);
          scriptSB.Append(ScriptInitFunctionToOutput(pScriptBuilder, pScriptFunction, false));
          break;

        case AJAXSystemType.EmbedScriptsUseFinish:
        case AJAXSystemType.EmbedScripts:
          // Only WebControl and HtmlControl owners are remembered. The last one seen before render
          // is the one whose Render writes the whole cached block in OutputScriptsFromRender.
          if (pControl is WebControl || pControl is System.Web.UI.HtmlControls.HtmlControl)
            fLastControlInPreRender = pControl;
          scriptSB = fSortedScripts.GetSortedStringBuilder(pSortOrder);
          // Embedded types use the pre-init form, DES_CallbackPreInit. Those calls are written
          // inside the rendered markup, not run by the update framework.
          scriptSB.Append(ScriptInitFunctionToOutput(pScriptBuilder, pScriptFunction, true));
          break;
      }
    }

    private bool fCalledOutputFinishCallback;
    /// <summary>
    /// Outputs a script to complete the AJAX callback.  It must appear after all scripts are output.
    /// </summary>
    internal virtual void OutputFinishCallback(Page pPage)
    {
      // This registers once per request, and only for RegisterScripts. The other types add the
      // finish call themselves through GetCachedScripts or the client.
      if (SystemType == AJAXSystemType.RegisterScripts && !fCalledOutputFinishCallback)
      {
        ClientScriptManager.Current.RegisterStartupScript("DES_FinishCallback", GetFinishCallback(), true, 1000);
        fCalledOutputFinishCallback = true;
      }
    }
    /// <summary>
    /// The finish callback function call.  It is a string because FillInCodeBehindAndValidationGroupAJAXCallback
    /// inserts this when it is embbedding all script inline.
    /// </summary>
    public string GetFinishCallback()
    {
      // Example: with 3 validators, ReattachAllControls false and RestoreValidatorState true, this
      // yields "DES_FinishCallback(3,0,1);".
      string[] results = new string[7];
      results[0] = "DES_FinishCallback(";
      results[1] = Globals.Page.Validators.Count.ToString();
      results[2] = ",";
      results[3] = (ReattachAllControls) ? "1" : "0";
      results[4] = ",";
      results[5] = (RestoreValidatorState) ? "1" : "0";
      results[6] = ");";
      return String.Concat(results);
    }

    private Control fLastControlInPreRender;
    /// <summary>
    /// Outputs the cached scripts in the Render method.
    /// </summary>
    internal virtual void OutputScriptsFromRender(Control pControl, System.Web.UI.HtmlTextWriter pWriter)
    {
      if (pControl == null)
        throw new ArgumentException("Did not pass a control instance to AJAXManager.OutputScriptsFromRender.");

      // Scripts are written only when the control that registered last renders, so all cached
      // scripts are written once, in a single script tag, after every control has added its own.
      if (pControl == fLastControlInPreRender)
      {
        pWriter.Write(ClientScriptManager.Current.GetStartScriptTag());
        // For EmbedScriptsUseFinish the start call gets delay 0. For plain EmbedScripts it carries
        // EmbedFinishTimeDelay.
        string functionStart = ScriptStartCallbackFunctionToOutput(SystemType == AJAXSystemType.EmbedScriptsUseFinish);
        if (functionStart.Length > 0)
          pWriter.Write(functionStart);

        pWriter.Write(fSortedScripts.GetScripts());
        pWriter.Write(ClientScriptManager.Current.GetEndScriptTag());

        // In debug mode the finish call is also registered as a startup script with order 1000, so
        // it runs after the embedded block.
        if (DebugMode && SystemType == AJAXSystemType.EmbedScriptsUseFinish)
          ClientScriptManager.Current.RegisterStartupScript("DES_FinishCallback_Debug", GetFinishCallback(), true, 1000);


        // Clearing the marker stops the block from being written again if the same control renders
        // a second time.
        fLastControlInPreRender = null;
      }
    }


    internal bool fFirstScript;
    /// <summary>
    /// Returns the function call to indicate this is a callback and will calls the callback
    /// function.
    /// </summary>
    /// <returns></returns>
    internal virtual string ScriptStartCallbackFunctionToOutput(bool pUseDelay)
    {
      // Only the first call in a request returns the start call; every later call returns "". Both
      // callers can therefore call it freely without writing DES_StartCallback twice.
      if (!fFirstScript)
      {
        // cInitMSDEOrder (25) is only used here as the initial capacity of the builder, not as a
        // sort order.
        StringBuilder result = new StringBuilder(cInitMSDEOrder);

        if (fDebugMode) {
          result.Append("// AJAXManager SystemType: ");
					result.Append(SystemType.ToString());
          result.Append("\n");
        }
        result.Append("DES_StartCallback(");
        result.Append(Globals.Page.Validators.Count.ToString());
        result.Append(",");
        // The argument is inverted: pUseDelay true writes 0, and false writes
        // EmbedFinishTimeDelay. For example, with the default 500 and pUseDelay false you get
        // "DES_StartCallback(4,500,0);" for 4 validators.
        if (!pUseDelay)
          result.Append(EmbedFinishTimeDelay.ToString());
        else
          result.Append("0");
        result.Append(",");
        result.Append((ReattachAllControls) ? "1" : "0");
        result.Append(");");
        fFirstScript = true;
        return result.ToString();
      }
      else
        return "";
    }
    /// <summary>
    /// Returns the DES_init... function with the given parameters.
    /// </summary>
    internal virtual string ScriptInitFunctionToOutput(ScriptBuilder pScriptBuilder, ScriptFunction pScriptFunction, bool pUseDelay)
    {
      // cInitKeyOrder (20) is used only as spare capacity for the wrapper text around the script.
      StringBuilder result = new StringBuilder(pScriptBuilder.ScriptLength + cInitKeyOrder);
      if (pUseDelay)
        result.Append("DES_CallbackPreInit(");
      else
        result.Append("DES_CallbackInit(");

      // An AnyScript body is passed as a JavaScript string literal. Newlines are removed and
      // double quotes escaped so the text stays on one line inside "...". Backslashes are not
      // escaped, so a script that already contains one is passed through as is.
      if (pScriptFunction == ScriptFunction.AnyScript)
      {
        result.Append("\"");
        string script;
        script = pScriptBuilder.GetScript().Replace("\n", "");
        script = script.Replace("\"", "\\\"");
        result.Append(script);
        result.Append("\"");
      }
      else
        result.Append(pScriptBuilder.GetScript());
      result.Append(",");
      // The ScriptFunction enum value is written as its integer, so the client side must match the
      // enum's numeric order.
      result.Append(Convert.ToInt32(pScriptFunction).ToString());
      result.Append(");");
      return result.ToString();
    }
    #region Describe Properties
    /// <summary>
    /// Used by the unit tests and the QA utility to determine what the settings are.
    /// </summary>
    public static string DescribeProperties(System.Web.UI.Page pPage)
    {
      AJAXManager aJAXManager = Globals.Page.AJAXManager;
      StringBuilder result = new StringBuilder();

      result.Append("<i>To use DES with AJAX, see the \"Using These Controls With AJAX\" section of the General Features Guide.</i><br /><br />");
      result.Append("<h3>AJAXManager Properties</h3>");
      // An Unknown framework is reported the same as None, which includes a ScriptManager with
      // partial rendering off.
      AJAXFrameworkName ajxName = aJAXManager.fFrameworkName;
      if (ajxName == AJAXFrameworkName.Unknown) ajxName = AJAXFrameworkName.None;
      if (ajxName != AJAXFrameworkName.None)
      {
        result.Append("AJAXFramework: " + ajxName.ToString() + "<br />");
        result.Append("AllInAJAXUpdate: " + aJAXManager.AllInAJAXUpdate.ToString() + "<br />");
        if (aJAXManager.fAJAXContainerType != null)
          result.Append("SmartSetInAJAXUpdate: " + aJAXManager.SmartSetInAJAXUpdate.ToString() + "<br />");
        result.Append("RestoreValidatorState: " + aJAXManager.RestoreValidatorState.ToString() + "<br />");
        result.Append("ReattachAllControls: " + aJAXManager.ReattachAllControls.ToString() + "<br />");

        result.Append("<br /><h3>Preloaded Features</h3>");
        if (aJAXManager.fFeaturesUsed != null)
        {
          bool used = false;
          Array values = Enum.GetValues(typeof(FeatureList));
          foreach (FeatureList value in values)
          {
            // The array is indexed by the enum's integer value, the same way PreregisterForAJAX
            // sets it.
            if (aJAXManager.fFeaturesUsed[(int)value])
            {
              if (used) result.Append("; ");
              result.Append(value.ToString());
              used = true;
            }
          }
          if (!used)
            result.Append("<i>None</i>");
        }
        else
          result.Append("<i>None</i>");

        if (aJAXManager.AllInAJAXUpdate)
          result.Append("<br /><br />Individual controls are not listed because AllInAJAXUpdate=true.<br />");
        else
        {
          result.Append("<br /><br /><h3>The state of the InAJAXUpdate property on all DES controls currently on the page</h3><br />");
          result.Append("<table border='1'><tr><th>UniqueID</th><th>Type</th><th>InAJAXUpdate</th>");
          result.Append("<th>Modified*</th>");      
          result.Append("<th>Notes</th></tr>");

          AddControlsToDescribeProperties(result, pPage, "", aJAXManager);

          result.Append("</table>");
          if (aJAXManager.SmartSetInAJAXUpdate && !aJAXManager.AllInAJAXUpdate)
            result.Append("<span style='color:red;'>* Modified means:</span> SmartSetInAJAXUpdate property or SetChildrenInAJAXUpdate method changed the InAJAXUpdate property to true. This can be optimized by setting InAJAXUpdate directly on the control.<br />");


        }


      }
      else
      {
        result.Append("<i>No AJAX Framework defined on this page.</i><br />");
        if (aJAXManager.fScriptManager != null)
        {
          PropertyInfo prop = aJAXManager.fScriptManager.GetType().GetProperty("EnablePartialRendering");
          if (prop != null)
          {
            bool enablePartialRendering = (bool)prop.GetValue(aJAXManager.fScriptManager, null);
            if (!enablePartialRendering)
            {
              result.Append("<br /><b>The ScriptManager control has EnablePartialRendering=false, which disables AJAX and causes DES to ignore your AJAX setup.</b><br />");
            }
          }
        }


      }

      return result.ToString();
    }

    /// <summary>
    /// Enter recursively from DescribeProperties, Adding information for all DES controls.
    /// </summary>
    private static void AddControlsToDescribeProperties(StringBuilder pOutput, System.Web.UI.Control pControl,
                                                string pNesting, AJAXManager pAJAXManager)
    {
      if (pControl != null)
      {
        foreach (System.Web.UI.Control child in pControl.Controls)
        {
          if (child is IControlSupportsAJAXPanels)
          {
            // Do not bother giving any notes for controls that were explicitly set.
            // If you rewrite a control so it is deriving from IIndicateInAJAXUpdate,
            // remove the bool and just use the property.  You lose the ability
            // to be set by the container, but gain the ability to be set
            // directly on the control or by the container.  Since we are inheriting,
            // there is little advantage to the bool.
            bool explicitlySet = false;
            bool isInAJAXContainer = false;
            // A control whose flag was set by this manager is not checked against containers, so
            // it gets no container notes.
            if (((IControlSupportsAJAXPanels)child).InAJAXUpdateModified != InAJAXUpdateModified.No)
              explicitlySet = true;
            else
              isInAJAXContainer = pAJAXManager.IsInAJAXContainer(child);

            bool preloadUsed = child is IControlRequiresPreLoadInAJAX && ((IControlRequiresPreLoadInAJAX)child).PreLoadedForAJAX;

						// "correct" means the control was marked true directly, not by one of the
						// automatic paths.
						bool correct = !explicitlySet && ((IControlSupportsAJAXPanels)child).InAJAXUpdate;

						pOutput.Append("<tr><td>");
						pOutput.Append(pNesting);
						pOutput.Append(child.UniqueID);
            pOutput.Append("</td><td>");
            pOutput.Append(child.GetType().Name);
            pOutput.Append("</td><td>");
            if (!preloadUsed)
            {
              // The value is shown in red only when it was not set directly and the control sits
              // inside a container.
              if (!correct)
                if (isInAJAXContainer)
                  pOutput.Append("<span style='color:red;'>");
              pOutput.Append(((IControlSupportsAJAXPanels)child).InAJAXUpdate.ToString());
              if (!correct)
                if (isInAJAXContainer)
                  pOutput.Append("</span>");
            }
            else
              pOutput.Append("Preloaded");

            pOutput.Append("</td><td>");
            if (!pAJAXManager.SmartSetInAJAXUpdate)
              pOutput.Append("&nbsp;");
            else
            {
              if (preloadUsed)
                pOutput.Append("&nbsp;");
              else
                switch (((IControlSupportsAJAXPanels)child).InAJAXUpdateModified)
              {
                case InAJAXUpdateModified.No:
                  pOutput.Append("&nbsp;");
                  break;
                case InAJAXUpdateModified.InAJAXContainerControl:
                  pOutput.Append("In AJAX Container Control");
                  break;
                case InAJAXUpdateModified.Connected:
                  pOutput.Append("Connected");
                  break;
                case InAJAXUpdateModified.SetChildren:
                  pOutput.Append("SetChildrenInAJAXUpdate");
                  break;
                case InAJAXUpdateModified.ContainedIn:
                  pOutput.Append("Contained in another");
                  break;
              }
            }

            pOutput.Append("</td><td>");

            bool notesSet = false;
            if (isInAJAXContainer)
            {
              if (preloadUsed)
                pOutput.Append("&nbsp;");
              else
                if (correct)
                pOutput.Append("Contained in an UpdatePanel. Correctly setup with InAJAXUpdate=true");
              else
                if (explicitlySet)
                pOutput.Append("<i>Contained in an UpdatePanel. When optimizing, change InAJAXUpdate to true.</i>");
              else
                pOutput.Append("<i>Contained in an UpdatePanel. <span style='color:red;'>InAJAXUpdate must be changed to true.</span></i>");
              notesSet = true;
            }

            if (!notesSet)
              pOutput.Append("&nbsp;");
            pOutput.Append("</td></tr>");
          }
          else
          {
            // Dive in
            AddControlsToDescribeProperties(pOutput, child, pNesting + "&nbsp;&nbsp;", pAJAXManager);
          }
        }
      }
    }
    private Literal fOutputLiteral;
    private Label fOutputLabel;

    /// <summary>
    /// Uses this literal control to write the output of showing PageManager properties
    /// when the page renders.  The contents of the literal after Render are not changed.
    /// </summary>
    public void OutputDescription(Literal pLiteral)
    {
      fOutputLiteral = pLiteral;
    }
    /// <summary>
    /// Uses this label control to write the output of showing PageManager properties
    /// when the page renders. The contents of the label after Render are not changed.
    /// </summary>
    public void OutputDescription(Label pLabel)
    {
      fOutputLabel = pLabel;
    }

    internal void OutputDescriptionToPage()
    {
      // If a Literal was given it takes priority, and the Label is ignored. A hidden target is
      // skipped without building the description.
      if (fOutputLiteral != null)
      {
        if (fOutputLiteral.Visible)
          fOutputLiteral.Text = "<br />" + DescribeProperties(fOutputLiteral.Page);
        return;
      }
      if (fOutputLabel != null)
      {
        if (fOutputLabel.Visible)
          fOutputLabel.Text = "<br />" + DescribeProperties(fOutputLabel.Page);
        return;
      }
    }
    #endregion


  }
}
