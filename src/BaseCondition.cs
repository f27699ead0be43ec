using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Microsoft.Win32;

namespace GarlaNia.DES
{
  /// <summary>
  /// Base class for conditions, objects that evaluate to a True or False. 
  /// </summary>
  /// <remarks>
  /// 
  /// Make a custom Condition by creating a class that inherits from this class. 
  /// 
  /// To register you condition class in design mode, add it to the
  /// [ConditionControlClasses] section of the config file. Registering is 
  /// not required to make it available to a DataValidatorCondition control.
  /// 
  /// Implement the methods EvaluateCondition, CanEvaluate and GetClientSideEvalFunctionName.
  /// Implement GetControl and GetControlID if you are using this in a CompareCondition.
  /// 
  /// Provide two constructors. One without parameters and one with a Control class
  /// parameter. The latter should call the base constructor with that same control. And 
  /// the first should NOT call the constructor without parameters.
  /// </remarks>
  public abstract class BaseCondition : BaseCA, ICloneable, IDESTypeConverter, IGetDataConnections
  {
    #region Evaluation results
    /// <summary>
    /// EvaluateCondition result: the condition matches.
    /// </summary>
    public const int EVALUATE_TRUE = 1;
    /// <summary>
    /// EvaluateCondition result: the condition does not match.
    /// </summary>
    public const int EVALUATE_FALSE = 0;
    /// <summary>
    /// EvaluateCondition result: the condition cannot evaluate, such as when its data is
    /// missing or cannot be converted.
    /// </summary>
    public const int EVALUATE_NOTSUPPORTED = -1;
    /// <summary>
    /// EvaluateCondition result: the condition matches. Same as EVALUATE_TRUE.
    /// </summary>
    public const int IsEvaluatedTrue = EVALUATE_TRUE;
    /// <summary>
    /// EvaluateCondition result: the condition does not match. Same as EVALUATE_FALSE.
    /// </summary>
    public const int IsEvaluatedFalse = EVALUATE_FALSE;
    /// <summary>
    /// EvaluateCondition result: the condition cannot evaluate. Same as EVALUATE_NOTSUPPORTED.
    /// </summary>
    public const int IsEvaluatedUnknown = EVALUATE_NOTSUPPORTED;
    #endregion

    #region Fields
    /// <summary>
    /// Controls the evaluation process when this object is a base condition (also used 
    /// in a compare). When false, the evaluation determines if this condition is valid. 
    /// When true, it returns invalid if  the condition is valid.
		/// Do not set this another object! It could change the results of an evaluation that
		/// has already occurred.
    /// </summary>
    protected bool fNotCondition = false;
    /// <summary>
    /// Name my be set on any Condition. and will show up in the Condition Editing.
    /// </summary>
    protected string fName = "";
    /// <summary>
    /// Determines if any ControlToEvaluate also sets up and onchange or onclick client-side
    /// event handler that runs the action.
    /// Used when the developer adds enough redundant controls or radio buttons that their
    /// client-side enable script doesn't handle them all.
    /// </summary>
    protected bool fEvaluateOnClickOrChange = true;
    /// <summary>
    /// This event runs at both client side and server side
    /// </summary>
    public ServerConditionEventHandler ServerCondition = null;
    /// <summary>
    /// When defining your own server side condition, this allows the selection of
    /// a client-side custom function name. Often used with ServerCondition.
    /// </summary>
    protected string fCustomEvalFunctionName = "";
    /// <summary>
    /// Overrides the client-side evaluation function with special ways to allow removing
    /// the error on post back. Useful when defining your own custom function.
    /// </summary>
    protected OverrideClientSideEvaluationType fOverrideClientSideEvaluation = OverrideClientSideEvaluationType.No;
    /// <summary>
    /// Indicates that the validation should occur after trimming lead and trailing spaces.
    /// </summary>
    protected bool fTrim = true;
    /// <summary>
    /// The content that converts a string into a value.
    /// </summary>
    protected DESTypeConverter fDESTypeConverter;
    /// <summary>
    /// Holds the results of the most recent time Evaluate was run.
    /// </summary>
    protected int fLastEvaluateResult = -1;
    /// <summary>
    /// When true, the validator has set OverrideClientSideEvaluation to Callback and
    /// it is running that way. 
    /// </summary>
    protected internal bool fUseCallBack = false;
    private InAJAXUpdateModified fInAJAXUpdateModified;

    #endregion

    #region Constructors


    /// <summary>
    /// Constructor for use when standalone.
    /// </summary>  
    public BaseCondition()
    {
    }
    /// <summary>
    /// Constructor when hooking up with a BaseDataValidator
    /// </summary>
    /// <param name="pOwner"></param>
    public BaseCondition(Control pOwner)
      : base(pOwner)
    {
    }
    #endregion

    #region Properties

    /// <summary>
    /// The name of the Condition. Used EXCLUSIVELY in design mode.
    /// </summary>
    [Browsable(false)]
    public virtual string Name
    {
      get
      {
        if (this.fName.Length == 0)
          return GetDefaultName();
        else
          return this.fName;
      }
      set
      {
        // Assigning the default name stores "", so the name keeps following GetDefaultName if a
        // subclass changes it.
        if (value != GetDefaultName())
        {
          this.fName = value;
        }
        else
        {
          this.fName = "";
        }
      }
    }

    /// <summary>
    /// The name of the Initialization function to run on every JS evaluate call for a
    /// control ends.
    /// Overridden by conditions.
    /// </summary>
    public override string InitFunctionName
    {
      get
      {
        return "DES_InitCond";
      }
    }

    /// <summary>
    /// The name of the JavaScript function that is used by this object on the client-side to remove
    /// error or canchange styles and not evaluate when the condition is disabled.
    /// Used by the base class to handle the OverrideClientSideEvaluation property for all conditions.
    /// </summary>
    /// <remarks>
    /// </remarks>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    protected virtual string ToDelFunctionName
    {
      get
      {
        return "DES_ToDelCond";
      }
    }

    /// <summary>
    /// The name of the JavaScript function that is used by this object on the client-side to evaluate itself.
    /// DataValidators can override this instead of implementing CreateClientSideScript.
    /// </summary>
    /// <remarks>
    /// The default behavior is to return empty string which indicates it CANNOT be run on the client side. 
    /// </remarks>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    protected virtual string EvalFunctionName
    {
      get
      {
        return "";
      }
    }

    /// <summary>
    /// Determines if any ControlToEvaluate also sets up and onchange or onclick client-side
    /// event handler that runs the action.
    /// Used when the developer adds enough redundant controls or radio buttons that their
    /// client-side enable script doesn't handle them all.
    /// </summary>
    [Description("Determines if any ControlToEvaluate also sets up an onchange or onclick client-side event handler that runs the action."),
      Category("When to use"), DefaultValue(true)]
    public virtual bool EvaluateOnClickOrChange
    {
      get { return this.fEvaluateOnClickOrChange; }
      set { this.fEvaluateOnClickOrChange = value; }
    }
    /// <summary>
    /// Controls the evaluation process when this object is a base condition (also used 
    /// in a compare). When false, the evaluation determines if this condition is valid. 
    /// When true, it returns invalid if the condition is valid.
		/// Do not set this another object! It could change the results of an evaluation that
		/// has already occurred.
    /// </summary>
    [Description("Reverses the result of the Evaluate method."), 
			DefaultValue(false),
			Category("Condition-Less Used Properties")]
    public virtual bool NotCondition
    {
      get { return this.fNotCondition; }
      set { this.fNotCondition = value; }
    }



    /// <summary>
    /// When defining your own server side condition, this allows the selection of
    /// the client-side custom function. Often used with ServerCondition.
    /// </summary>
    [Description("Override the default client-side evaluation function by assigning your own function's name here. Often used in association with the ServerCondition event handler."),
    Category("Client side evaluation"),
    DefaultValue(""), Browsable(false)]
    public virtual String CustomEvalFunctionName
    {
      get { return this.fCustomEvalFunctionName; }
      set { this.fCustomEvalFunctionName = value.Trim(); }
    }
    /// <summary>
    /// Overrides the client-side evaluation function with special ways to allow removing
    /// the error on post back. Useful when defining your own custom function.
    /// </summary>
    [Description("When not 'No', it overrides the client-side evaluation function with special ways to remove the error message on post back. Useful when writing server side custom evaluation functions."),
    Category("Client side evaluation"),
    DefaultValue(OverrideClientSideEvaluationType.No), Browsable(false)]
    public virtual OverrideClientSideEvaluationType OverrideClientSideEvaluation
    {
      get { return this.fOverrideClientSideEvaluation; }
      set { this.fOverrideClientSideEvaluation = value; }
    }
    /// <summary>
    /// The converter that converts a string of text into a value.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DESTypeConverter DESTypeConverter
    {
      get
      {
        // Built lazily on first read. A converter that supports third-party controls also rewires
        // the control connections at that moment, so the first read has side effects.
        if (this.fDESTypeConverter == null)
        {
          this.fDESTypeConverter = this.GetDESTypeConverter();
          if (this.fDESTypeConverter != null && this.fDESTypeConverter.SupportsThirdPartyControl)
            this.ConvertToThirdPartyControlConnection();
        }
        return this.fDESTypeConverter;
      }
      set
      {
        // Null is rejected because the getter would otherwise rebuild the default converter on the
        // next read, silently undoing the assignment.
        if (value == null)
          throw new ArgumentException("Cannot pass null to DESTypeConverter.");
        this.fDESTypeConverter = value;
        if (this.fDESTypeConverter.SupportsThirdPartyControl)
          this.ConvertToThirdPartyControlConnection();
      }
    }
    /// <summary>
    /// Returns true if the DESTypeConverter property has been assigned.
    /// Allows you to set the value, and still have the default converter applied.
    /// </summary>
    public bool HasDESTypeConverterAssigned()
    {
      return this.fDESTypeConverter != null;
    }
    /// <summary>
    /// Returns the DESTypeConverter associated with this condition.
    /// only override this if you do not implement IDataTypeProperty.
    /// </summary>
    /// <returns></returns>
    virtual protected DESTypeConverter GetDESTypeConverter()
    {
      if (this is IDataTypeProperty)
        return GetDESTypeConverterByName(((IDataTypeProperty)(this)).DataType, GetName() + "DataType");
      else
        return null;
    }

    /// <summary>
    /// Indicates that the validation should occur after trimming lead and trailing spaces.
    /// </summary>
    [Description("Indicates that the validation should occur after trimming lead and trailing spaces."),
    Category("Condition-Less Used Properties"), DefaultValue(true)]
    public virtual bool Trim
    {
      get { return this.fTrim; }
      set { this.fTrim = value; }
    }
    /// <summary>
    /// Holds the results of the most recent time Evaluate was run.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int LastEvaluateResult
    {
      get
      {
        return fLastEvaluateResult;
      }
      set
      {
        fLastEvaluateResult = value;
      }
    }
    /// <summary>
    /// Return the minimum plan level this type of object requires to run
    /// and to transition from DESignerLite to the professional license.
    /// </summary>
    /// <returns></returns>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    protected internal virtual int ProductLicense
    {
      get { return 0; }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Performs the evaluation itself.
    /// </summary>
    /// <returns>1 when the condition matches, 0 when it does not, -1 when it cannot evaluate.</returns>
    public abstract int EvaluateCondition();

    /// <summary>
    /// Retrieves the converter that matches the DataType property.
    /// </summary>
    protected override void PrepareBody()
    {
      base.PrepareBody();


      // by getting the value of DESTypeConverter, we force the creation of the object
      // which we need to define JS and determine CastTests during the OnLoad event.
      DESTypeConverter tc = this.DESTypeConverter;

      this.DESPage.CheckProductLicense(this.ProductLicense);

      if (fUseCallBack == false) // don't do this again
      {
        // The callback decision is made once and remembered in fUseCallBack. A browser without
        // callback support downgrades Callback to No and CallbackOrHide to Hide, and that
        // downgrade changes the property itself.
        if (fOverrideClientSideEvaluation == OverrideClientSideEvaluationType.Callback ||
              fOverrideClientSideEvaluation == OverrideClientSideEvaluationType.CallbackOrHide)
        {
          // only true on controls of ConditionalValidator, but it also hookups other types of
          // controls.
          if (GetControl(0) != null)
          {
            // Browser callback support is checked once, when callback mode is first decided.
            if (Globals.Page.Browser.SupportsCallbacks)
              fUseCallBack = true;
            else if (fOverrideClientSideEvaluation == OverrideClientSideEvaluationType.Callback)
              fOverrideClientSideEvaluation = OverrideClientSideEvaluationType.No;
            else
              fOverrideClientSideEvaluation = OverrideClientSideEvaluationType.Hide;
          }
        }
      }

    }

    /// <summary>
    /// Returns True if the condition passes evaluation (Such as IsNull passes when the value is empty, IsNotNull passes when it has a value.). 
    /// </summary>
    /// <remarks>
    /// Provides the algorithm used to validate the contents. It is also used in CompareCondition to evaluate the comparison.
    /// When ServerCondition is assigned, that event handler does the evaluation instead of EvaluateCondition.
    /// </remarks>
    public virtual bool Evaluate()
    {
      // Prepare runs before anything else so the converter and callback mode are settled before
      // this evaluation uses them.
      Prepare();
      // The result starts at -1 so an exception from CanEvaluate or the evaluation leaves the
      // cannot-evaluate value; every normal exit overwrites it.
      fLastEvaluateResult = -1;
      if (!(CanEvaluate()))
        throw new DESException("Attempted to call Evaluate when CanEvaluate is false.");

      bool lMatch = false;
      if (this.ServerCondition != null)
      {
        ConditionEventArgs args = GetConditionEventArgs();
        if (this.Owner is BaseAnyValidator)
          args.Validator = (BaseAnyValidator)this.Owner;
        ServerCondition(this, args);
        if (args.CannotEvaluate)
        {
          fLastEvaluateResult = -1;
          return true;
        }
        lMatch = args.IsMatch;
      }
      else
        switch (EvaluateCondition())
        {
          case 1:
            lMatch = true;
            break;

          case 0:
            lMatch = false;
            break;

          // -1 from EvaluateCondition is handled like CannotEvaluate: it returns true and skips
          // NotCondition. Any value other than 1, 0 or -1 leaves lMatch false.
          case -1:
            fLastEvaluateResult = -1;
            return true;
        }


      // The evaluation of the result occurs outside any evaluation algorithm
      // so that comparisons don't have to keep accounting for it.
      if (NotCondition)
        lMatch = !lMatch;

      fLastEvaluateResult = lMatch ? 1 : 0;
      return lMatch;
    }

    /// <summary>
    /// Returns if the condition is enabled and can safely Evaluate.
    /// </summary>
    /// <returns>False when it cannot evaluate due to disabled flags, NoControl, etc.</returns>
    /// <remarks>
    /// Used by the validator to skip running condition tests and the assoicated error message replacement.
    /// </remarks>
    public virtual bool CanEvaluate()
    {
      // The base rule is only Enabled; subclasses add their own checks, such as a missing control.
      return Enabled;
    }
    /// <summary>
    /// Return the JavaScript function name for this condition. It returns EvalFunctionName. Advanced condition classes
    /// may override this. 
    /// </summary>
    /// <returns>string</returns>
    /// <remarks>Used for a card of generating error messages. </remarks>
    public virtual string GetClientSideEvalFunctionName()
    {
      return EvalFunctionName;
    }
    /// <summary>
    /// Returns a new ConditionEventArgs object.
    /// </summary>
    /// <returns></returns>
    virtual protected ConditionEventArgs GetConditionEventArgs()
    {
      return new ConditionEventArgs();
    }
    /// <summary>
    /// Overridden by condition so it only looks at CanEvaluate.
    /// </summary>
    /// <returns></returns>
    public override bool CanEnableClientScript()
    {
      // Client script is enabled exactly when the condition could evaluate on the server.
      return this.CanEvaluate();
    }


    #region Client Side Script Emitters
    /// <summary>
    /// Define the server IDs of the control index fIndex. Used only by ConditionCompare.
    /// This is used when enabling the evaluation in JavaScript.
    /// </summary>
    /// <returns>Possibly blank</returns>
    public virtual string GetControlID(int pIndex)
    {
      return "";
    }

    /// <summary>
    /// Gets a reference to the control at fIndex. Used only by ConditionCompare.
    /// In ConditionCompare, if the control is a third party control, it returns it.
    /// </summary>
    public virtual Control GetControl(int pIndex)
    {
      return null;
    }

    /// <summary>
    /// Returns connections used to support disabling the Owner control.
    /// </summary>
    public virtual void GetDataConnections(List<BaseDataConnection> pConnections, bool pSearchEverywhere)
    {

    }
    /// <summary>
    /// Define the linkages during page init. This always must occur just once. 
    /// It is used to check all third party controls as page init, in order to 
    /// throw the errors before the page loads.
    /// </summary>
    virtual protected void EnsureControlConnections()
    {

    }
    /// <summary>
    /// Define the linkages during page load. It can be called multiple times.
    /// </summary>
    virtual protected void ConvertToThirdPartyControlConnection()
    {

    }

    /// <summary>
    /// Registers the main function
    /// </summary>
    /// <param name="pScriptBuilder"></param>
    protected override void RegisterMainFunction(ScriptBuilder pScriptBuilder)
    {
      string lFunctionName = "";
      // Priority is callback, then any other override, then a custom function, then the class
      // default. An empty name registers no EvalFnc, which leaves the condition without
      // client-side evaluation.
      if (fUseCallBack == true)
        lFunctionName = "DES_EvalCallBackCond";  // callback mode
      else if (this.OverrideClientSideEvaluation != OverrideClientSideEvaluationType.No)
        lFunctionName = "DES_EvalAltCS"; // Overrides the clientside function
      else
      {
        if (this.CustomEvalFunctionName != "")
          lFunctionName = CustomEvalFunctionName; // client-side function the developer defined
        else
          lFunctionName = this.EvalFunctionName; // default client-side evaluation function for this condition
      }

      if (lFunctionName.Length > 0)
        pScriptBuilder.RegisterMethod("EvalFnc", lFunctionName);
    }

    /// <summary>
    /// Defines most of the properties of this condition
    /// </summary>
    /// <param name="pScriptBuilder"></param>
    protected override void DefineProperties(ScriptBuilder pScriptBuilder)
    {
      #region condition state properties
      // The client applies Not only when no override is active. Under an override the client
      // function ignores the condition's own test, so inverting it would be meaningless.
      if (this.NotCondition && this.OverrideClientSideEvaluation == OverrideClientSideEvaluationType.No)
        // 0 doesn't need declaring
        pScriptBuilder.RegisterValue("Not", 1);

      if (this.Trim == false)
        // true doesn't need declaring
        pScriptBuilder.RegisterValue("Trim", this.Trim);

      // HUEvts is registered in a compact 1-for-true form; the client reads it to decide whether
      // change and click events run the action.
      pScriptBuilder.RegisterTrueAsOne("HUEvts", this.EvaluateOnClickOrChange);

      if (fUseCallBack == true)
      {
        // Callback mode hands the client a ready-made call that posts the string 'val' back to the
        // Owner and passes the Owner's ClientID as context to DES_CBResp, so the response can be
        // matched to the validator that asked.
        string lStr = Globals.Page.OwnerPage.ClientScript.GetCallbackEventReference(this.Owner, "'val'",
            "DES_CBResp", "'" + this.Owner.ClientID + "'", true) + ";";
        pScriptBuilder.RegisterValue("Callback", lStr);
      }
      else if (this.OverrideClientSideEvaluation != OverrideClientSideEvaluationType.No)
      {
        int ocse = 1;
        // OCSMode defaults to 1 and becomes 0 only for HideOnSubmit after a failed postback; Hide
        // and CallbackOrHide keep 1 either way.
        if (Globals.Page.IsPostBack && this.Owner is BaseValidator &&  ((BaseValidator)Owner).IsValid == false)
        {
          if (this.OverrideClientSideEvaluation == OverrideClientSideEvaluationType.Hide ||
              this.OverrideClientSideEvaluation == OverrideClientSideEvaluationType.CallbackOrHide)
            ocse = 1;
          else if (this.OverrideClientSideEvaluation == OverrideClientSideEvaluationType.HideOnSubmit)
            ocse = 0;
        }
        pScriptBuilder.RegisterValue("OCSMode", ocse);
      }
      // ToDel is registered only when the page uses callbacks, since it removes styles for content
      // replaced by an update.
      if (this.ToDelFunctionName.Length > 0 && AJAXManager.Current.PageUsesCallbacks)
        pScriptBuilder.RegisterMethod("ToDel", this.ToDelFunctionName);
      #endregion
    }

    /// <summary>
    /// Required override for unique Condition classes to emit any scripts.
    /// </summary>
    /// <param name="pPage">DESPage that the code is defined in.</param>
    /// <returns></returns>
    public override void DefineJavaScript(DESPage pPage)
    {
      base.DefineJavaScript(pPage);
      // Any override needs the callback script file on the client, not only callback mode.
      if (this.OverrideClientSideEvaluation != OverrideClientSideEvaluationType.No)
        pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.CallBack);
    }

    /// <summary>
    /// Emits the client-side scripts to hook up the possible polymorphic types that a control
    /// can be hooked up as.
    /// Can be called multiple times from each Condition/Compare or Action.
    /// </summary>
    public virtual void RegisterControl(ScriptBuilder pScriptBuilder, Control pControl, string pIDPropertyName, 
                                              bool pAlternateNames)
    {
      ThirdPartyControlClientSideDef lDef = null;
      string lClientID = "";

      DESPage lPage = Globals.Page;
      if (pControl != null)
      {
        lClientID = pControl.ClientID;
        lDef = Globals.Config.ThirdPartyControls.FindClientSide(pControl);
        if (lDef != null && lDef.ClientIDTemplate.Length > 0)
          lClientID = lDef.ClientIDTemplate.Replace("{CLIENTID}", lClientID);
        if (lDef != null)
          lDef.InstallInitScript(pControl, lPage);
      }

      pScriptBuilder.RegisterValue(pIDPropertyName, lClientID);
      // Suffix "2" keeps the second control of a comparison from overwriting the first control's
      // registrations, e.g. GetText versus GetText2.
      string lSuffix = pAlternateNames ? "2" : "";

      if (pControl != null)
      {
        string lHUFncName = ""; // Default to no function to hookup the context
        string lHUChildFncName = "";
        // Plain TextBoxes without a third-party definition skip the child-control lookup, because
        // a TextBox has no child inputs to hook.
        if (lDef != null || (pControl is System.Web.UI.WebControls.TextBox) == false)
        {

          // Child-method sources are tried in order: third-party definition, converter, then the
          // global lookup. A found child method also selects the generic DES_HUGetChild hookup, so
          // the converter's own hookup method below is used only when no child method exists.
          if (lDef != null && lDef.GetChildHUMethodScript.Length > 0)
            lHUChildFncName = lPage.RegisterThirdPartyFunction(pControl, lDef.GetChildHUMethodScript, "GetChildHUMethod");
          else if (this.fDESTypeConverter != null)
            lHUChildFncName = fDESTypeConverter.GetChildMethod(pControl);
          if (lHUChildFncName.Length == 0)
            lHUChildFncName = Globals.FindGetChildMethod(pControl);

          if (lHUChildFncName.Length > 0)
          {
            pScriptBuilder.RegisterMethod("GetChild" + lSuffix, lHUChildFncName);
            lHUFncName = "DES_HUGetChild" + lSuffix + "Ctrls";
          }
        }

        if (lHUFncName.Length == 0 && fDESTypeConverter != null)
          // special parsing for this control
          lHUFncName = this.fDESTypeConverter.GetControlHookupMethod(pControl);
        if (lHUFncName.Length > 0)
          pScriptBuilder.RegisterMethod("HUCtrlFnc" + lSuffix, lHUFncName);
      }


      // Reading the property here, rather than the field, forces the converter to be created if it
      // has not been built yet.
      if (this.DESTypeConverter != null)
      {
        DESPage lDESPage = Globals.Page;
        fDESTypeConverter.DefineJavaScript(lDESPage);
        if (fDESTypeConverter.CSConvertFieldToValueFunction.Length > 0)
          pScriptBuilder.RegisterMethod("ConvVal" + lSuffix, this.fDESTypeConverter.CSConvertFieldToValueFunction);
      }

      if (lDef != null)
      {
        if (lDef.GetTextScript.Length > 0)
          pScriptBuilder.RegisterMethod("GetText" + lSuffix, lPage.RegisterThirdPartyFunction(pControl, lDef.GetTextScript, "GetTextScript"));
        if (lDef.GetSelectedIndexScript.Length > 0)
          pScriptBuilder.RegisterMethod("GetSelIdx" + lSuffix, lPage.RegisterThirdPartyFunction(pControl, lDef.GetSelectedIndexScript, "GetSelectedIndexScript"));

        if (lDef.IsSelectedIndxScript.Length > 0)
          pScriptBuilder.RegisterMethod("IsSelIdx" + lSuffix, lPage.RegisterThirdPartyFunction(pControl, lDef.IsSelectedIndxScript, "IsSelectedIndxScript"));

        if (lDef.GetCheckedScript.Length > 0)
          pScriptBuilder.RegisterMethod("GetChkd" + lSuffix, lPage.RegisterThirdPartyFunction(pControl, lDef.GetCheckedScript, "GetCheckedScript"));

        // DataValidator only:
        if (lDef.SetErrorStyleScript.Length > 0)
        {
          string lFunc = lPage.RegisterThirdPartyFunction(pControl, lDef.SetErrorStyleScript, "SetErrorStyleScript");
          // The startup script key includes the control's ClientID so each control registers its
          // error-style setter once, however many conditions share it.
          ClientScriptManager.Current.RegisterStartupScript("SetErrorStyleScript" + pControl.ClientID,
                "DES_GetById('" + lClientID + "').SetErrStyle = " + lFunc + ";", true, 100);
        }
      }
      else if (pControl != null)
      {
        // standard checkbox list and list box support. Always used a suffix since they are
        // never enumerated.
        if (pControl is System.Web.UI.WebControls.CheckBoxList ||
            pControl is System.Web.UI.WebControls.RadioButtonList)
        {
          pScriptBuilder.RegisterMethod("GetSelIdx" + lSuffix, "DES_CBLGetSelIdx");
          pScriptBuilder.RegisterMethod("IsSelIdx" + lSuffix, "DES_CBLIsSelIdx");
        }
      }
    }
    /// <summary>
    /// Registers the Converter ConvStr javascript function variable. 
    /// </summary>
    /// <param name="pScriptBuilder"></param>
    public void RegisterConverter(ScriptBuilder pScriptBuilder)
    {
      // Throws when the converter has no client-side conversion function, because comparisons on
      // the client cannot run without ConvStr.
      if (this.DESTypeConverter.CSConvertFromFunction != "")
      {
        pScriptBuilder.RegisterMethod("ConvStr", fDESTypeConverter.CSConvertFromFunction);
        fDESTypeConverter.AddCultureProperties(this, pScriptBuilder);
      }
      else
        throw new ArgumentException("Using a DESTypeConverter whose CSConvertFunction is blank. This is required.");
    }

    /// <summary>
    /// Registers the proper Op variable
    /// </summary>
    /// <param name="pScriptBuilder"></param>
    /// <param name="pOperator"></param>
    public void RegisterOperator(ScriptBuilder pScriptBuilder, ConditionOperator pOperator)
    {
      // These codes must match the switch in the client-side comparer. An operator not listed
      // falls back to 0 (Equal).
      int ico = 0;
      switch (pOperator)
      {
        case ConditionOperator.Equal:
          ico = 0;
          break;
        case ConditionOperator.NotEqual:
          ico = 1;
          break;
        case ConditionOperator.GreaterThan:
          ico = 2;
          break;
        case ConditionOperator.GreaterThanEqual:
          ico = 3;
          break;
        case ConditionOperator.LessThan:
          ico = 4;
          break;
        case ConditionOperator.LessThanEqual:
          ico = 5;
          break;
      }
      pScriptBuilder.RegisterValue("Op", ico);
    }
    /// <summary>
    /// Registers the Comparer function variable
    /// </summary>
    public void RegisterComparer(ScriptBuilder pScriptBuilder)
    {
      string lFn = "DES_Comparer";
      // An empty CSComparerFunction falls back to DES_Comparer. fDESTypeConverter must already
      // exist, because the field is read directly.
      if (fDESTypeConverter.CSComparerFunction != "")
        lFn = fDESTypeConverter.CSComparerFunction;

      pScriptBuilder.RegisterValueFromCode("Comparer", lFn);

    }

    #endregion

    /// <summary>
    /// Returns a description of the condition that starts with a word that can follow the name of the control.
    /// Preceded by a "Not" if NotCondition is true.
    /// </summary>
    /// <returns></returns>
    public virtual string Describe()
    {
      string lDesc = "";
      if (NotCondition)
        lDesc = "not (" + DescribeBody() + ")";
      else
        lDesc = DescribeBody();

      // A blank DataType is described as "string", matching the String fallback in
      // GetDESTypeConverterByName.
      if (this is IDataTypeProperty)
        lDesc += " [" + (((IDataTypeProperty)(this)).DataType.Length > 0 ? ((IDataTypeProperty)(this)).DataType : "string") + "]";
      return lDesc;
    }

    /// <summary>
    /// Returns the Describe without the NOT noted.
    /// </summary>
    /// <returns></returns>
    protected virtual string DescribeBody()
    {
      return "";
    }

    /// <summary>
    /// Returns blank if all needed properties are set up, or an error message if not.
    /// Only useful at design-time.
    /// </summary>
    /// <returns></returns>
    public virtual string GetDesignModeErrors()
    {
      return "";
    }

    #endregion

    #region Static Methods
    /// <summary>
    /// Used by Name, returns the display name of this condition. Does not include the name of the validator besides.
    /// </summary>
    /// <returns>String for use only by the designer.</returns>
    public virtual string GetDefaultName()
    {
      return this.GetType().Name;
    }
    /// <summary>
    /// Returns a copy of this object. Override if your object has a base object that also must be cloned.
    /// </summary>
    /// <returns></returns>
    public virtual object Clone()
    {
      // Activator requires a public parameterless constructor on every subclass; CopyFrom then
      // fills in the state.
      BaseCondition lCondition = (BaseCondition)Activator.CreateInstance(this.GetType());
      lCondition.CopyFrom(this);
      return lCondition;
    }
    /// <summary>
    /// Clones this object and optionally clears the Owner's value.
    /// </summary>
    /// <param name="pKeepOwner"></param>
    /// <returns>BaseCondition</returns>
    public BaseCondition Clone(bool pKeepOwner)
    {
      BaseCondition lClone = (BaseCondition)Clone();
      if (!pKeepOwner)
        lClone.SetOwner(null);
      return lClone;
    }
    /// <summary>
    /// Copy the source's properties into this instance.
    /// Override this if you add more properties.
    /// </summary>
    /// <param name="pSource"></param>
    public virtual void CopyFrom(BaseCondition pSource)
    {
      this.fCustomEvalFunctionName = pSource.CustomEvalFunctionName;
      this.fEnabled = pSource.Enabled;
      this.fNotCondition = pSource.NotCondition;
      // The owner and the converter are shared by reference, not copied; Clone(false) and
      // CopyFrom(source, false) clear only the owner afterwards.
      this.fOwner = pSource.Owner;

      this.ServerCondition = pSource.ServerCondition;
      this.fTrim = pSource.Trim;
      this.fDESTypeConverter = pSource.DESTypeConverter;
      // Setting through Name keeps the rule that a default name is stored as "".
      this.Name = pSource.Name;
      this.EvaluateOnClickOrChange = pSource.EvaluateOnClickOrChange;
      // Casting this to IDataTypeProperty assumes the target is the same kind of class as the
      // source, as it is when called from Clone.
      if (pSource is IDataTypeProperty) ((IDataTypeProperty)(this)).DataType = ((IDataTypeProperty)(pSource)).DataType;
    }
    /// <summary>
    /// Copies pSource and optionally resets the owner to null.
    /// </summary>
    /// <param name="pSource"></param>
    /// <param name="pKeepOwner"></param>
    public void CopyFrom(BaseCondition pSource, bool pKeepOwner)
    {
      CopyFrom(pSource);
      if (!pKeepOwner) Owner = null;
    }
    /// <summary>
    /// Static method that performs the evaluation for condition or comparison value.
    /// Takes each side's values and a ConditionOperator and returns if they pass 
    /// comparison test (left Operator right).
    /// </summary>
    /// <remarks>
    /// BaseEvaluate calls this to determine if the condition passes. Since 
    /// the CompareCondition object can test against other conditions, it too must
    /// match these operators.
    /// </remarks>
    /// <returns>True if conditions pass</returns>
    static public bool EvalWithOperator(ConditionOperator pOperator, object pLeftValue, object pRightValue, IComparer pComparer)
    {
      int lResult = 0;


      // A supplied comparer wins over IComparable. A left value that is not IComparable and has no
      // comparer throws, and this includes a null left value.
      if (pComparer != null)
        lResult = pComparer.Compare(pLeftValue, pRightValue);
      else if (pLeftValue is IComparable)
        lResult = ((IComparable)pLeftValue).CompareTo(pRightValue);
      else
        throw new DESException("Cannot compare the value. The value must implement the IComparable interface or supply an IComparer object.");


      // this switch matches the client compare's switch also.

      bool lMatch = false;
      // Order is left Operator right: a result > 0 means left is greater. For example,
      // CompareTo(5, 3) > 0 makes GreaterThan true. An operator not listed here yields false.
      switch (pOperator)
      {
        case ConditionOperator.Equal:
          lMatch = (lResult == 0);
          break;

        case ConditionOperator.NotEqual:
          lMatch = (lResult != 0);
          break;

        case ConditionOperator.GreaterThan:
          lMatch = (lResult > 0);
          break;

        case ConditionOperator.GreaterThanEqual:
          lMatch = (lResult >= 0);
          break;

        case ConditionOperator.LessThan:
          lMatch = (lResult < 0);
          break;

        case ConditionOperator.LessThanEqual:
          lMatch = (lResult <= 0);
          break;
      }
      return lMatch;

    }

    /// <summary>
    /// Attempts to retrieve a value from the specified control to compare as a text value.
    /// Used by GetControlTextValue and GetControlCheckedValue
    /// </summary>
    /// <param name="pControl"></param>
    /// <param name="pSameAs"></param>
    /// <returns></returns>
    static public object GetThirdPartyControlValue(Control pControl, Type pSameAs)
    {
      // Returns null at once when no third-party controls are registered, so callers can test for
      // null and fall through to the standard handling.
      if (Globals.Config.ThirdPartyControls.Count == 0)
        return null; // never execute the loop below, since the results are fixed. 

      ThirdPartyControlDef lDef = Globals.Config.ThirdPartyControls.Find(pControl, pSameAs);
      if (lDef != null)
      {
        PropertyDescriptorCollection lProps = TypeDescriptor.GetProperties(pControl);
        PropertyDescriptor lProp = lProps[lDef.PropertyName];
        // A registered definition naming a property the class does not have is a configuration
        // error, so this throws instead of returning null.
        if (lProp != null)
          return lProp.GetValue(pControl);
        else
          throw new DESException("An entry in the <ThirdPartyControls> section of custom.DES.config defines the class " +
            pControl.GetType().FullName + " with the property " + lDef.PropertyName + ". The property doesn't exist on the class.");
      }
      return null;
    }

    /// <summary>
    /// Acquires the control's property values that hold data
    /// </summary>
    /// <param name="pControl"></param>
    /// <param name="pTrim">When true and it works with a string, it applies Trim</param>
    /// <returns></returns>
    static public string GetControlTextValue(Control pControl, bool pTrim)
    {
      if (pControl is HtmlInputHidden)
      {
        if (pTrim)
          return ((HtmlInputHidden)pControl).Value.Trim();
        else
          return ((HtmlInputHidden)pControl).Value;
      }
      else if (pControl is HiddenField)
      {
        if (pTrim)
          return ((HiddenField)pControl).Value.Trim();
        else
          return ((HiddenField)pControl).Value;
      }
      else if (pControl is CheckBox)
      {
        // A checkbox reads as "1" when checked and "" when not, so text conditions such as
        // emptiness tests work on it.
        if (((CheckBox)pControl).Checked == false) return "";
        else return "1";
      }
      else
      {
        // See if a custom handler matches first
        object lVal = GetThirdPartyControlValue(pControl, typeof(TextBox));
        if (lVal != null)
        {
          string lTextVal;
          // Dates are formatted with the page's culture so the text matches what the culture-aware
          // converter parses.
          if (lVal is DateTime)
          {
            lTextVal = ((DateTime)lVal).ToString(Globals.Page.CultureInfo);
          }
          else
            lTextVal = lVal.ToString();

          if (pTrim == true) lTextVal = lTextVal.Trim();
          return lTextVal;
        }
        else
        {
          // Checks associated with the Validation Control Attributes were always put here
          // without checking Global.TextTypes. PropertyDescriptors are the best candidate
          // to get those values. No other need to check this class.
          PropertyDescriptor lValidPDesc = GetValidationProperty(pControl);

          // When there is no validation property, the method returns null.
          if (lValidPDesc == null) return null;

          object lPDVal = lValidPDesc.GetValue(pControl);
          // List controls expose their selected ListItem; its Value, not its Text, is compared.
          if (lPDVal is System.Web.UI.WebControls.ListItem)
          {
            System.Web.UI.WebControls.ListItem lListItem = (System.Web.UI.WebControls.ListItem)lPDVal;
            string lTextVal = lListItem.Value;
            if (pTrim == true) lTextVal = lTextVal.Trim();
            return lTextVal;
          }
          else if (lPDVal != null)
          {
            // normal textbox property
            string lTextVal = lPDVal.ToString();
            if (pTrim == true) lTextVal = lTextVal.Trim();
            return lTextVal;
          }
          else
            return String.Empty;
        }     // end of else
      }     // end of else      

    }
    /// <summary>
    /// Acquires the control's property values that indicates that it is checked or selected.
    /// </summary>
    /// <param name="pControl"></param>
    /// <returns></returns>
    static public bool GetControlCheckedValue(Control pControl)
    {
      if (pControl is CheckBox)
        return ((CheckBox)pControl).Checked;
      else if (pControl is HtmlInputCheckBox)
        return ((HtmlInputCheckBox)pControl).Checked;
      else if (pControl is HtmlInputRadioButton)
        return ((HtmlInputRadioButton)pControl).Checked;
      else
      {
        // See if a custom handler matches first
        object lVal = GetThirdPartyControlValue(pControl, typeof(CheckBox));
        // The CheckBox definition is tried first, then RadioButton. Only a bool value is accepted;
        // anything else throws.
        if (lVal == null)
          // See if a custom handler matches first
          lVal = GetThirdPartyControlValue(pControl, typeof(RadioButton));

        if (lVal != null && lVal is bool)
          return (bool)lVal;

        throw new DESException("The control " + pControl.ID + " of the class " +
               pControl.GetType().FullName + " is not a checkbox or radiobutton. You can register it as one in the custom.DES.config file.");
      }
    }

    /// <summary>
    /// Acquires the control's property values that indicates what index the value has been selected in a list.
    /// </summary>
    /// <param name="pControl"></param>
    /// <returns></returns>
    static public int GetControlSelectedIndexValue(Control pControl)
    {
      if (pControl is ListControl)
        return ((ListControl)pControl).SelectedIndex;
      else if (pControl is HtmlSelect)
        return ((HtmlSelect)pControl).SelectedIndex;
      else
      {
        // See if a custom handler matches first
        object lVal = GetThirdPartyControlValue(pControl, typeof(ListControl));
        // Only an int value counts as a selected index; anything else throws.
        if (lVal != null && lVal is int)
          return (int)lVal;

        throw new DESException("The control " + pControl.ID + " of the class " +
               pControl.GetType().FullName + " is not a list style control. You can register it as one in the custom.DES.config file.");
      }
    }

    /// <summary>
    /// Reading the Items property, it checks the items with indexes associated with the specified index value
    /// to determine if ANY of them are NOT selected.
    /// When pIndex is -1, it looks at the field defined by PropertyName.
    /// </summary>
    /// <param name="pControl"></param>
    /// <param name="pIndex"></param>
    static public bool GetListItemsSelectedValue(Control pControl, int pIndex)
    {
      if (pControl is ListControl)
      {
        // pIndex is used directly as the Items index here, so -1 or an index past the end throws
        // from the collection.
        return ((ListControl)pControl).Items[pIndex].Selected;
      }
      else
      {
        ThirdPartyControlDef lDef =
          Globals.Config.ThirdPartyControls.Find(pControl, typeof(ListControl));
        if (lDef != null)
        {
          // Without an Items property, or when pIndex < 0, selection is read as an equality
          // between the single selected-index property and pIndex.
          if (pIndex < 0 || lDef.ItemsPropertyName.Length == 0)
          {
            PropertyDescriptorCollection lProps = TypeDescriptor.GetProperties(pControl);
            PropertyDescriptor lProp = lProps[lDef.PropertyName];
            if (lProp != null)
            {
              object val = lProp.GetValue(pControl);
              if (val != null && val is int)
              {
                int lVal2 = (int)val;
                return (lVal2 == pIndex);
              }
            }
            else
              throw new DESException("An entry in the <ThirdPartyControls> section of custom.DES.config defines the class " +
               pControl.GetType().FullName + " with the property " + lDef.PropertyName + ". The property doesn't exist on the class.");
          }
          else
          {
            PropertyDescriptorCollection lProps = TypeDescriptor.GetProperties(pControl);
            PropertyDescriptor lItemsProp = lProps[lDef.ItemsPropertyName];
            if (lItemsProp != null)
            {
              object val = lItemsProp.GetValue(pControl);
              if (val != null && val is System.Collections.IEnumerable)
              {
                int lCount = 0;
                foreach (object lItem in ((System.Collections.IEnumerable)val))
                {
                  // The items are walked by position until pIndex. An item whose selected property
                  // is not a bool breaks out, and an index past the end leaves the loop; both
                  // reach the throw below.
                  if (lCount == pIndex)
                  {
                    // got the item. Use the property descriptors to get the
                    // selected value.
                    PropertyDescriptorCollection lItemProps = TypeDescriptor.GetProperties(lItem);
                    PropertyDescriptor lItemSelectedProp =
                      lItemProps[lDef.ItemsSelectedPropertyName];
                    object lItemSelected = lItemSelectedProp.GetValue(lItem);
                    if (lItemSelected is bool)
                    {
                      return (bool)lItemSelected;
                    }
                    else
                      break;
                  }
                  else
                    lCount++;
                }
              }
            }
          }
        }
        throw new DESException("The control " + pControl.ID + " of the class " +
               pControl.GetType().FullName + " is not a list style control that supports multiple selections. You can register it as one in the custom.DES.config file.");

      }
    }
    /// <summary>
    /// Given a control, it uses the ValidationPropertyAttribute to determine what the control's
    /// text property is.
    /// </summary>
    /// <param name="pControl">The control object</param>
    /// <returns>A PropertyDescriptor that returns null if the control has no ValidationProperty.</returns>
    /// <remarks>Since this is a web control and the attribute is inherated, we can
    /// always finds something the [ValidationPropertyAttribute]</remarks>
    static public PropertyDescriptor GetValidationProperty(object pControl)
    {
      ValidationPropertyAttribute lAttrib =
        (ValidationPropertyAttribute)TypeDescriptor.GetAttributes(pControl)[typeof(ValidationPropertyAttribute)];
      if (lAttrib != null && lAttrib.Name != null)
      {
        return TypeDescriptor.GetProperties(pControl)[lAttrib.Name];
      }
      else
        return null;
    }
    /// <summary>
    /// Uses Global.DataTypes to resolve pName into a DESTypeConverter.
    /// </summary>
    /// <param name="pName">The name of the converter.</param>
    /// <param name="pContainingProperty"></param>
    /// <returns></returns>
    /// <remarks>
    /// Throws an error when not found
    /// </remarks>
    static public DESTypeConverter GetDESTypeConverterByName(string pName, string pContainingProperty)
    {
      // A blank or whitespace-only name resolves to the String converter.
      if (pName.Trim().Length == 0)
        pName = "String";

      DESTypeConverter lConv = null;
      lConv = Globals.DataTypes.Find(pName);
      if (lConv != null)
        return lConv;

      // Error! Did not find it. Collect a list of the registered DataTypes and throw an error
      string lConvList = "";
      // The error lists every registered name, quoted and separated by "; ", to help spot a
      // misspelling.
      foreach (object lKey in Globals.DataTypes.Keys)
      {
        if (lConvList.Length > 0) lConvList += "; ";
        lConvList += "'" + lKey.ToString() + "'";
      }

      // Names prefixed "PDP:" get a message about the assembly that supplies them instead of the
      // spelling hint.
      if (pName.StartsWith("PDP:"))
        throw new DESException("The " + pContainingProperty + " property contains the name [" + pName +
          "]. This name comes from the GarlaNia.PDPToDES.dll assembly file. It was not found in the bin folder or GAC.");
      else
        throw new DESException("The " + pContainingProperty + " property contains the name [" + pName +
          "]. This name is not found in the files DES.config or custom.DES.config in their <DataTypes> sections. Check the spelling.\nThe following names are defined:\n" +
          lConvList);
    }

    /// <summary>
    /// Checks if pConvertedObject is null and then throws an appropriate DESException
    /// </summary>
    /// <param name="pConvertedObject"></param>
    /// <param name="pPropertyName"></param>
    /// <param name="pPropertyValue"></param>
    /// <param name="pDataTypeName"></param>
    static public void ValidatePropertyMatchesDataType(object pConvertedObject, string pPropertyName, string pPropertyValue, string pDataTypeName)
    {
      if (pConvertedObject == null)
        throw new DESException("The property " + pPropertyName + " contains a value of [" + pPropertyValue + "]. It cannot be converted into the datatype " + pDataTypeName + ".");
    }
    #endregion

    #region Utility Methods
    /// <summary>
    /// Returns a string that describes the operation.  
    /// It is certain to begin and end with a space.
    /// </summary>
    /// <returns></returns>
    public static string DescribeOperator(ConditionOperator pOperator)
    {
      // Every text begins and ends with a space so callers can join it between two operands. An
      // operator not listed here yields "".
      string lStr = "";
      switch (pOperator)
      {
        case ConditionOperator.Equal:
          lStr += " equals ";
          break;
        case ConditionOperator.GreaterThan:
          lStr += " is greater than ";
          break;
        case ConditionOperator.GreaterThanEqual:
          lStr += " is greater than or equal to ";
          break;
        case ConditionOperator.LessThan:
          lStr += " is less than ";
          break;
        case ConditionOperator.LessThanEqual:
          lStr += " is less than or equal to ";
          break;
        case ConditionOperator.NotEqual:
          lStr += " is not equal to ";
          break;
      }
      return lStr;
    }
    #endregion


    #region IGlobalizable Members

    public virtual void SetChildrenInAJAXUpdate()
    {
    }
    /// <summary>
    /// Adds the controls connected to this condition to pControls. Overridden by subclasses.
    /// </summary>
		public virtual void GetConnectedControls( UniqueControls pControls )
		{
		}

    /// <summary>
    /// Flag indicates that the InAJAXUpdate values were modified. Contains the old values
    /// when this flag is true.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
    public InAJAXUpdateModified InAJAXUpdateModified
    {
      get { return fInAJAXUpdateModified; }
      set { fInAJAXUpdateModified = value; }
    }
    #endregion
  }

}
