#region Using directives

using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Reflection;
using System.Web.UI.WebControls;

#endregion

namespace GarlaNia.DES
{
  public abstract class BaseAction : BaseCA, System.Web.UI.IParserAccessor, IDisposable
  {

    public BaseAction()
    {

      // With no owner yet, the condition's owner is filled in later by SetOwner.
      fCondition = CreateCondition();
      if (fCondition != null)
        NameChild(fCondition, "Condition");
      // Every constructor registers the action with its page. Dispose removes it again.
      this.DESPage.AddAction(this);
    }

    public BaseAction(Control pOwner)
    : base(pOwner)
    {
      fCondition = CreateCondition();
      if (fCondition != null)
        fCondition.Owner = pOwner;
      if (fCondition != null)
        NameChild(fCondition, "Condition");

      this.DESPage.AddAction(this);
    }

    public BaseAction(BaseCondition pCondition)
    {
      Condition = pCondition;

      this.DESPage.AddAction(this);
    }
    public BaseAction(Control pOwner, BaseCondition pCondition)
    : base(pOwner)
    {
      Condition = pCondition;

      this.DESPage.AddAction(this);
    }

    public BaseAction(BaseCondition pCondition, BaseCondition pEnabler)
    {
      // A null condition falls back to CreateCondition and skips the setter, so CanSetCondition is
      // not consulted.
      if (pCondition == null)
        fCondition = CreateCondition();
      else
        Condition = pCondition;

      Enabler = pEnabler;

      this.DESPage.AddAction(this);
    }
    public BaseAction(Control pOwner, BaseCondition pCondition, BaseCondition pEnabler)
    : base(pOwner)
    {
      if (pCondition == null)
      {
        // The created condition needs the owner before use, because the setter, which normally
        // copies it, is bypassed here.
        fCondition = CreateCondition();
        if (fCondition != null)
          fCondition.Owner = pOwner;
      }
      else
        Condition = pCondition;

      Enabler = pEnabler;
      this.DESPage.AddAction(this);
    }



    #region Fields

    protected bool fSetupComplete;
    protected BaseCondition fCondition;
    protected BaseCondition fEnabler;
    protected bool fSupportClientSideLookupByID;
    protected ControlConnectionCollection fExtraControlsToRunThisAction;
    protected bool fEnableClientScript = true;
    private bool fIncludeConditionInJavaScript = true;
    #endregion


    #region Properties
    /// <summary>
    /// True when Setup has ran. It will only run once so that properties are only set one time.
    /// </summary>
    [Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual bool SetupComplete
    {
      get { return fSetupComplete; }
      set { fSetupComplete = value; }
    }

    [Category("Condition"),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public BaseCondition Condition
    {
      get { return fCondition; }
      set
      {
        // Write code since abstract properties cannot have overrides on types (unless you implement interfaces)
        if ( (CanSetCondition) || ((fCondition != null) && (value.GetType().IsAssignableFrom(fCondition.GetType()))) ) 
        {
        fCondition = value;
        // The owner is copied only when this action already has one. SetOwner passes it on later
        // if it is assigned afterwards.
        if ((fCondition != null) && (fOwner != null))
          fCondition.Owner = fOwner;
          if (fCondition != null)
            NameChild(fCondition, "Condition");
        }
        else
          throw new DESException("The class " + this.GetType().FullName + " does not permit changing the Condition property.");
      }
    }

    [Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    virtual public bool CanSetCondition { get { return true; } }

    [Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    virtual public BaseCondition Enabler
    {
      get { return fEnabler; }
      set
      {
        fEnabler = value;
        if ((fEnabler != null) && (fOwner != null))
          fEnabler.Owner = fOwner;

        if (fEnabler != null)
          NameChild(fEnabler, "Enabler");
      }
    }

    [Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    virtual protected string ActionFunctionName { get { return ""; } }

    [Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    virtual protected string ToDelFunctionName { get { return "DES_ToDel"; } }

    [Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    virtual protected string CanRunFunctionName { get { return "DES_CanRunActn"; } }

    /// <summary>
    /// Enables Client-Side event handling (assuming that conditions can be converted
    /// to JavaScript) and outputting to the HTML of the client.
    /// </summary>
    [Description("Determines if client-side functionality is setup."),
    Category("When to use"),
    DefaultValue(true)]
      public virtual bool EnableClientScript
    {
      get { return fEnableClientScript; }
      set { fEnableClientScript = value; }
    }


    [Description("Prepares this action for use with the client-side DES_FindAOById function."),
    DefaultValue(false),
    Category("Behavior")]
    public virtual bool SupportClientSideLookupByID
    {
      get { return fSupportClientSideLookupByID; }
      set { fSupportClientSideLookupByID = value; }
    }

    [Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual bool AutoRunAction { get { return false; } }

    [Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual bool CSAutoRunAction { get { return false; } }

    [Category("When to use"),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
    PersistenceMode(PersistenceMode.InnerProperty),
    Description("A list of controls that also run this action in addition to those already identified in the Condition."),
    MergableProperty(false),
    Editor(typeof(ControlConnectionCollectionEditor), typeof(System.Drawing.Design.UITypeEditor)),
    TypeConverter(typeof(ControlConnectionCollectionConverter))]
    public virtual ControlConnectionCollection ExtraControlsToRunThisAction
    {
      get
      {
        // The collection is created on first read using the current Owner, so reading this
        // property never yields null.
        if (fExtraControlsToRunThisAction == null)
          fExtraControlsToRunThisAction = new ControlConnectionCollection(typeof(ControlConnection), Owner, "ExtraControlsToRunThisAction", true, null);
        return fExtraControlsToRunThisAction;
      }
    }


    #endregion

    #region Methods

    /// <summary>
    /// Performs the action's work, given the result of the condition.
    /// </summary>
    public abstract void DoActionBody(bool pSuccess);

    /// <summary>
    /// Identifies the action type for the client-side object.
    /// </summary>
    public abstract string GetActionType();

    public bool IsOnPage()
    {
      return ((fOwner != null) && (fOwner.Page != null));
    }


    public override void ClearPrepared()
    {
      base.ClearPrepared();
      if (fCondition != null)
        fCondition.ClearPrepared();
    }



    protected override void PrepareBody()
    {
      base.PrepareBody();

      // Without an HTTP context (for example at design time), the condition is neither prepared
      // nor validated. The page is still registered.
      if (HttpContext.Current != null)
      {
        if (Condition == null)
          throw new DESException(this.GetName() + "Condition property has not been assigned.");
        Condition.Prepare();

        // Callback conditions are found on the client by ID, so lookup support is forced on. That
        // also keeps the client object emitted while the action is disabled.
        if (Condition.fUseCallBack)
          fSupportClientSideLookupByID = true;


        if (CanEnableClientScript())
        {
          // In ajax callbacks, having a null owner is valid where clientside only evaluates
          if ((fSupportClientSideLookupByID) || (Enabled))
          {
            ValidateProperties();
            Condition.ValidateProperties();
          }
        }
      }

      DESPage.RegisterWithPage();

    }

    protected override void SetOwner(Control pControl)
    {
      base.SetOwner(pControl);

      // The owner is pushed down so Condition and Enabler resolve controls in the same naming
      // container as the action.
      if (Condition != null)
        Condition.Owner = pControl;

      if (Enabler != null)
        Enabler.Owner = pControl;
    }


    protected void NameChild(INamingObject pChild, string pPropertyName)
    {
      pChild.ParentNamingObject = this;
      ((BaseCA)pChild).ParentCallsThis = pPropertyName;
    }

    public override void DefineJavaScript(DESPage pPage)
    {
      base.DefineJavaScript(pPage);
      if (fIncludeConditionInJavaScript)
        Condition.DefineJavaScript(pPage);

      if (fEnabler != null)
        fEnabler.DefineJavaScript(pPage);
    }

    public void CreateClientSideObjectNoCondition(ScriptBuilder pScriptBuilder , string pPropertyName)
    {
      // This is a shadow to CreateClientSideObject with one difference:
      //   no condition definition is needed on the client side.
      // This is outside the Object Validation Rules template.
      // This allows a CallBackController to shortcut an ActionsManager.
      try
      {
        // The flag is cleared only for this one call. The finally block restores it, so later
        // CreateClientSideObject and DefineJavaScript calls include the condition again even if
        // script building throws.
        fIncludeConditionInJavaScript = false;
        CreateClientSideObject(pScriptBuilder, pPropertyName);
      }
      finally { fIncludeConditionInJavaScript = true; }
    }

    //========================
    /// <summary>
    /// Override to provide and create a condition for the Condition property. Return null
    /// if the child class does not assign a condition to this property.
    /// </summary>
    /// <returns></returns>
    protected virtual BaseCondition CreateCondition() { return null; }

    /// <summary>
    /// Runs the action when conditions are valid.
    /// This is a call you can make to evaluate your actions based on the conditions.
    /// Keep in mind that all calls assign from the Conditions one time, so if something
    /// changed the original source of information in the mean time, it will not be reflected.
    /// 
    /// Good time for this call in an AJAX call back.
    /// </summary>
    public virtual void DoAction()
    {
      // Prepare runs first so CanDoAction and Evaluate see the prepared condition. Its values are
      // read once, as the summary notes.
      Prepare();
      if (CanDoAction())
        if (Condition.CanEvaluate())
        {
          // Default behavior is to success only. Appropriate for a ServValid controller page.
          Boolean vSuccess = Condition.Evaluate();
          DoActionBody(vSuccess);
        }
    }

    /// <summary>
    /// Tells if the action can be done.
    /// </summary>
    /// <returns></returns>
    public virtual bool CanDoAction()
    {
      bool vCanDo = ((Enabled) && (ProperlySetup()));
      // The Enabler can only veto. If it is absent or cannot evaluate, the Enabled and
      // ProperlySetup result stands.
      if (vCanDo && Enabler != null && Enabler.CanEvaluate())
        vCanDo = Enabler.Evaluate();
      return vCanDo;
    }

    /// <summary>
    ///  Compares what is needed for both PerformAction and Execute to do their work.
    ///  Override it for these classes if needed.
    /// </summary>
    /// <returns></returns>
    public virtual bool ProperlySetup()
    {
      // An owner alone is not enough. It must sit in a naming container that is on a page. Before
      // that, the action cannot run and emits no script.
      if ((Owner == null) || (Owner.NamingContainer == null) || (Owner.NamingContainer.Page == null))
        return false;
      
      return ((fCondition != null) && (fCondition.CanEvaluate()));
    }

  

    public override void CreateClientSideObject(ScriptBuilder pScriptBuilder, string pPropertyName)
    {
      if (!CanEnableClientScript()) return;
      // Disabled actions still get a client object when lookup by ID is on, so client code can
      // find them.
      if (!fSupportClientSideLookupByID)
      {
        if (!Enabled) return;
      }
      base.CreateClientSideObject(pScriptBuilder, pPropertyName);
    }

    protected override void RegisterMainFunction(ScriptBuilder pScriptBuilder)
    {
     // An empty name means this action has no client function, so ActnFnc is not registered.
     if (ActionFunctionName.Length > 0 )
      pScriptBuilder.RegisterMethod("ActnFnc", ActionFunctionName);
    }
 
    protected override void DefineProperties(ScriptBuilder pScriptBuilder)
    {

      // The condition is required: the script object always embeds it or refers to it.
      if (Condition == null)
        throw new DESException(this.GetName() + "Condition property has not been assigned.");

      base.DefineProperties(pScriptBuilder);

      // The owner's client ID is sent upper-cased under CID. It is always sent on pages that use
      // callbacks.
      if ((fSupportClientSideLookupByID) || (AJAXManager.Current.PageUsesCallbacks)) // always register when you use ajax callback
        pScriptBuilder.RegisterValue("CID", Owner.ClientID.ToUpper());


      // Enabler goes before Cond. Both are left out when CreateClientSideObjectNoCondition is
      // building the object.
      if (fIncludeConditionInJavaScript)
      {
         if (Enabler != null)
           Enabler.CreateClientSideObject(pScriptBuilder, "Enabler");

        Condition.CreateClientSideObject(pScriptBuilder, "Cond");
      }
      if (CanRunFunctionName.Length > 0)
        pScriptBuilder.RegisterMethod("CanRun", CanRunFunctionName);

      pScriptBuilder.RegisterValue("VT", GetActionType());
      if (CSAutoRunAction)
        pScriptBuilder.RegisterValue("AutoRun", true);

      // Nothing is emitted for an empty list. Entries that are null, or whose control instance is
      // null, are skipped, so the array can end up shorter than Count.
      if (ExtraControlsToRunThisAction.Count > 0)
      {
        pScriptBuilder.StartArrayProperty("ExHU");  // ExHU = Extra Hookup
        for (int vcnOn = 0; vcnOn < ExtraControlsToRunThisAction.Count; vcnOn++)
        {
          ControlConnection vccnOn = (ControlConnection)ExtraControlsToRunThisAction[vcnOn];
          if (vccnOn != null && vccnOn.ControlInstance != null)
          {
            pScriptBuilder.RegisterValue("", vccnOn.ControlInstance.ClientID);
          }
        }
        pScriptBuilder.EndElement();
      }

      // ajax callback requires some functions to have objects defined at a certain time.
      if (ToDelFunctionName.Length > 0 && AJAXManager.Current.PageUsesCallbacks)
        pScriptBuilder.RegisterMethod("ToDel", ToDelFunctionName);

    }

    /// <summary>
    /// This cannot depend upon actions being enabled or the conditions working.
    /// </summary>
    /// <returns></returns>
    public override bool CanEnableClientScript()
    {
      // This never checks Enabled. ProperlySetup comes last, so its owner and page checks run only
      // after the cheaper flags pass.
      return base.CanEnableClientScript() && (EnableClientScript) 
        && (fCondition != null) && fCondition.CanEnableClientScript() && ProperlySetup();
    }

    /// <summary>
    /// Useful for error messages and the GUI design time
    /// </summary>
    /// <returns></returns>
    public override string GetName()
    {
      string vsAnswer = "";
      // The owner's name is used when there is one, so error messages identify the control on the
      // page.
      if (fOwner != null)
        vsAnswer = ((INamingObject)fOwner).GetName();
      else
        vsAnswer = base.GetName();

      return vsAnswer;
    }



    public void Dispose()
    {
      base.Dispose();
      this.DESPage.Actions.Remove(this);
      fExtraControlsToRunThisAction = null;
    }
    #endregion

    public virtual void AddParsedSubObject(object pObj)
    {
      if (pObj is BaseCondition)
      {
        // Markup may supply only one condition. A second parsed condition throws, and other parsed
        // objects are ignored.
        if (this.Condition == null)
          this.Condition = (BaseCondition)pObj;
        else
          throw new ArgumentException("Cannot add more than one condition to " + this.GetName() + "Condition. Assign a MultiCondition and add conditions to it.");
      }
    }
  }
}
