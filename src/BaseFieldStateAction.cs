/*
 * Changes a target control's visibility, enabled state and read-only state according to whether a
 * condition succeeded. It does this on the server and also hands the same settings to a
 * client-side script. Two StateSettings objects hold the state for the true and false outcomes,
 * and a lazily created FSAControlConnection locates the target by ID or by instance. On the
 * server, DoActionBody forwards to OnStateChange, which applies only the properties whose true and
 * false values differ and then raises StateChange; RevertStateChange resets those same properties.
 * DefineProperties writes to the ScriptBuilder only values that differ from their defaults, plus
 * validation options and child-lookup details, and SetOwner hooks the page's PreRender so that
 * Prepare runs late in the page cycle.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace GarlaNia.DES
{
	public abstract class BaseFieldStateAction : BaseAction
	{
		#region Fields

		/// <summary>
		/// Stays null until ControlToChangeConnection is first read; SetOwner pushes a new owner
		/// into it only once it exists.
		/// </summary>
		protected FSAControlConnection fControlToChangeConnection;
		/// <summary>
		/// Used when the condition evaluates to true
		/// </summary>
		protected StateSettings fConditionTrue;
		/// <summary>
		/// Used when the condition evaluates to false
		/// </summary>
		protected StateSettings fConditionFalse;

		/// <summary>
		/// Invoked at the end of every OnStateChange call with the target control and the condition
		/// result; it is left null when nobody subscribes.
		/// </summary>
		public ChangeStateEventHandler StateChange;
		#endregion

		#region Construction

		public BaseFieldStateAction() : base() { }
		
    /// <summary>
    /// Constructs the object
    /// </summary>
		/// <param name="pOwner">Pass Me</param>		
    public BaseFieldStateAction( Control pOwner ) : base( pOwner )
		{
		}
    /// <summary>
    /// Constructs the object
    /// </summary>
    /// <param name="pCondition">Condition for this action</param>    
    public BaseFieldStateAction(BaseCondition pCondition )  : base( pCondition )
		{
		
		}
    /// <summary>
    /// Constructs the object
    /// </summary>
		/// <param name="pOwner">The control to examine to evaluate the Condition</param>
    /// <param name="pCondition">Condition for this action</param>    
    public BaseFieldStateAction( Control pOwner, BaseCondition pCondition  )  : base( pOwner, pCondition)
		{
		
		}
    /// <summary>
    /// Constructs the object
    /// </summary>
		/// <param name="pOwner">The control to examine to evaluate the Condition</param>
    /// <param name="pCondition">Condition for this action</param>
		/// <param name="pControlIDToChange">The ID of the Control to change. Resolved at runtime. <see cref="ControlIDToChange"/></param>
    public BaseFieldStateAction( Control pOwner, BaseCondition pCondition, string pControlIDToChange )  : base( pOwner, pCondition)
		{
      // Assigning through the property creates the connection with the Owner that the base
      // constructor has just set.
      ControlIDToChange = pControlIDToChange;		
		}
    /// <summary>
    /// Constructs the object
    /// </summary>
		/// <param name="pOwner">The control to examine to evaluate the Condition</param>
    /// <param name="pCondition">Condition for this action</param>
		/// <param name="pControlToChange">The Control to change. <see cref="ControlToChange">ControlToChange</see></param>
    public BaseFieldStateAction( Control pOwner, BaseCondition pCondition, Control pControlToChange )  : base( pOwner, pCondition)
		{
			ControlToChange = pControlToChange;		
		}
		#endregion Construction

		#region Properties

    #region Condition Group
		/// <summary>
    /// The ID of the control whose field state will be changed.
    /// </summary>
		[Category("Condition"), DefaultValue("")]
		[Description("The control whose state will be changed. Alternatively, you can programmatically assign a control instance to ControlToChange.")]
    [Editor(typeof(FSAControlConnectionTypeEditor), typeof(UITypeEditor))]
    public virtual string ControlIDToChange
    {
      // The ID and the instance live on the same connection object, so setting either one goes
      // through the single lazily created connection.
      get { return ControlToChangeConnection.ControlID; }
      set { ControlToChangeConnection.ControlID = value ; }
    }
    /// <summary>
    /// The control whose field state will be changed.
    /// </summary>    
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
     Browsable(false)]
    public virtual Control ControlToChange
    {
      // May be null when neither an ID nor an instance has been supplied; CanDoAction returns
      // false in that case and DefineProperties throws.
      get { return ControlToChangeConnection.ControlInstance; }
      set { ControlToChangeConnection.ControlInstance = value; }
    }
    
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
			Browsable( false ) ]
		public virtual FSAControlConnection ControlToChangeConnection
		{
			get
			{
        // The connection captures the Owner at first access; if the owner changes later, SetOwner
        // updates the connection.
        if (fControlToChangeConnection == null)
          fControlToChangeConnection = new FSAControlConnection(Owner, true, "ControlIDToChange", this);
        return fControlToChangeConnection;

			}
      }
    #endregion Condition Group
    #region Behavior
    [Category("Behavior"),
     DefaultValue(true),
     Description("Determines if a control takes up space on the page when its invisible.")]
    public virtual bool InvisiblePreservesSpace
    {
      get { return fInvisiblePreservesSpace; }
      set { fInvisiblePreservesSpace = value; }
    }

		/// <summary>
		/// Defaults to true; only a false value is emitted, as InvPS.
		/// </summary>
		protected bool fInvisiblePreservesSpace = true;


    [Category("Behavior"), DefaultValue(""),
    Description( "Defines the name of an optional function to call to handle the state change." )]
    public virtual string RunFunctionName
    {
      get { return fRunFunctionName; }
      // Trimmed on assignment, so a null value throws. An empty name means no function, and RunFnc
      // is registered only when the length is greater than zero.
      set { fRunFunctionName = value.Trim(); }
    }
		protected string fRunFunctionName = "";
		#endregion Behavior

    #region Attributes To Change Group
    [Description("Contains the state settings for ControlIDToChange when the Condition evaluates as true."),
          Category("Behavior"),
          DesignerSerializationVisibility(DesignerSerializationVisibility.Content), TypeConverter(typeof(StateSettingsTypeConverter)), NotifyParentProperty(true)]
    public virtual StateSettings ConditionTrue
    {
      get
      {
        // Created through the virtual CreateStateSettings so a subclass can supply extended
        // settings; the getter never returns null.
        if ( fConditionTrue == null )
          fConditionTrue = CreateStateSettings();
        return fConditionTrue;
      }
    }
    [Description("Contains the state settings for ControlIDToChange when the Condition evaluates as False."),
          Category("Behavior"),
          DesignerSerializationVisibility(DesignerSerializationVisibility.Content), TypeConverter(typeof(StateSettingsTypeConverter)), NotifyParentProperty(true)]
    public virtual StateSettings ConditionFalse
    {
      get
      {
        // Same lazy pattern as ConditionTrue; each outcome gets its own separate instance.
        if (fConditionFalse == null)
          fConditionFalse = CreateStateSettings();
        return fConditionFalse;
      }
    }
    #endregion Attributes To Change Group


    #region Validation Group
    [Description("When true, validators whose Group matches ValidatorGroup are rerun after the field state has changed. Use this to remove validators which depend on the field state."),
     Category("Behavior"),
     DefaultValue(false)]
    public virtual bool UseValidationGroup
    {
      get { return fUseValidationGroup; }
      set { fUseValidationGroup = value; }
    }

    [Category("Behavior"),
    Description("When UseValidatorGroup is true, this is the group name of all validators that will run after the field state has changed.")]
    [DefaultValue("")]
    public virtual string ValidationGroup
    {
      get { return fValidationGroup; }
      // Stored trimmed but otherwise unchanged; DefineProperties upper-cases it and emits it only
      // when UseValidationGroup is true.
      set { fValidationGroup = value.Trim(); }
    }
    [Description("When true, validate the ControlToChange after applying changes."), DefaultValue(false), Category("Behavior")]
    public virtual bool ValidateChangedControls
    {
      get { return fValidateChangedControls; }
      set { fValidateChangedControls = value; }
    }
    [Description("When using either ValidateChangedControls or UseValidationGroup properties, this determines if all validators are evaluated or just those that were already evaluated once."),
    DefaultValue(true),
    Category("Update Validators")]
    public virtual bool RevalidateOnly
    {
      // Unlike most options, this one is always emitted, as RVal through RegisterTrueAsOne.
      get { return fRevalidateOnly; }
      set { fRevalidateOnly = value; }
    }
    #endregion Validation Group


		#region Miscellaneous
		protected bool fUseValidationGroup;
		protected bool fValidateChangedControls;
		protected string fValidationGroup = "";
		protected bool fRevalidateOnly = true;
    #endregion

		#region OnPageLoad
    [Category("Behavior"), DefaultValue(true),
    Description("When true, apply the field state based on the condition as the page is loading. This establishes an initial appearance.")]
    public virtual bool RunOnPageLoad
    {
      get { return fRunOnPageLoad; }
      set { fRunOnPageLoad = value; }
    }
		/// <summary>
		/// A single flag drives both AutoRunAction and CSAutoRunAction.
		/// </summary>
		protected bool fRunOnPageLoad = true;
    #endregion OnPageLoad
    #region UpdateWhileEditing
    [Category("Behavior"), DefaultValue(false),
    Description("Determines if typing in a control that is evaluated by the condition will fire the FieldStateController. When false, it does not and waits until focus leaves the control.  When true, it does.")]
    public virtual bool UpdateWhileEditing
    {
      get { return fUpdateWhileEditing; }
      set { fUpdateWhileEditing = value; }
    }
    protected bool fUpdateWhileEditing;
		
    #endregion
    /// <summary>
    /// Names of the client-side functions that the base action machinery invokes for
    /// initialization, execution and removal.
    /// </summary>
    public override string InitFunctionName { get { return "DES_InitFieldState"; } }
    protected override string ActionFunctionName { get { return "DES_ChangeFieldState"; } }
    protected override string ToDelFunctionName { get { return "DES_ToDelFSC"; } }
    /// <summary>
    /// Indicates whether to run the action on startup. 
    /// </summary>
    public override bool AutoRunAction { get{ return fRunOnPageLoad; } }
    /// <summary>
    /// Indicates whether to run the action on startup. 
    /// Different from <see cref="AutoRunAction" /> because
    /// it is the ClientSide evaluation that is affected.
    /// </summary>
    public override bool CSAutoRunAction { get { return fRunOnPageLoad; } }

		#endregion Properties

		#region Methods

		public override string GetActionType() { return "FS";  }
    /// <summary>
    /// The server-side change requires the base checks, a resolved target, and client-script
    /// capability, including browser support for field state controllers.
    /// </summary>
    public override bool CanDoAction() { return base.CanDoAction() && ControlToChange != null && CanEnableClientScript(); }
    public override bool CanEnableClientScript()
    {
      return base.CanEnableClientScript() && DESPage.Browser.SupportsFieldStateControllers;
    }
		/// <summary>
		/// The base machinery supplies the condition result; all of the work happens in the virtual
		/// OnStateChange.
		/// </summary>
		public override void DoActionBody( bool pSuccess )
		{
			OnStateChange( pSuccess );
		}
		/// <summary>
		/// Applies the appropiate attribute based on its value from true or false.
		/// </summary>
		/// <param name="pSuccess"></param>
    public virtual void OnStateChange(bool pSuccess)
    {
      var c = ControlToChange;

      // can't handle any children which have their own getChild.
      if (Globals.FindGetChildMethod(c).Length > 0)
        return;

      // Each attribute is touched only when the true and false settings differ. If both say
      // Visible=true, for example, the control keeps whatever state its markup gave it.
      if (ConditionTrue.Visible != ConditionFalse.Visible)
      {
        // Server-side Visible is forced on so the control still renders; hiding is done with CSS
        // visibility:hidden instead.
        c.Visible = true;
        // Example: with pSuccess false and ConditionFalse.Visible false, v is false, so the style
        // visibility:hidden is added; the opposite case removes that style.
        bool v =  pSuccess ? ConditionTrue.Visible : ConditionFalse.Visible;
        if (!v)
        {
          if (c is WebControl)
            ((WebControl)c).Style["visibility"] = "hidden";
          else if (c is HtmlControl)
            ((HtmlControl)c).Style["visibility"] = "hidden";
        }
        else
          if (c is WebControl)
            ((WebControl)c).Style.Remove("visibility");
          else if (c is HtmlControl)
            ((HtmlControl)c).Style.Remove("visibility");
      }
      if (ConditionTrue.Enabled != ConditionFalse.Enabled)
      {
        // WebControl exposes Enabled, while HtmlControl exposes the inverted Disabled; any other
        // control type is left as it is.
        bool v = pSuccess ? ConditionTrue.Enabled : ConditionFalse.Enabled;
        if (c is WebControl)
          ((WebControl)c).Enabled = v;
        else if (c is HtmlControl)
          ((HtmlControl)c).Disabled = !v;
      }
      if (ConditionTrue.ReadOnly != ConditionFalse.ReadOnly)
      {
        // Only TextBox and HtmlInputText are handled; the HTML input uses a ReadOnly attribute
        // that is added or removed.
        bool v = pSuccess ? ConditionTrue.ReadOnly : ConditionFalse.ReadOnly;
        if ( c is System.Web.UI.WebControls.TextBox)
          ((System.Web.UI.WebControls.TextBox)c).ReadOnly = v;
        else if (c is HtmlInputText)
        {
          if (v)
            ((HtmlInputText)c).Attributes["ReadOnly"] = "true";
          else
            ((HtmlInputText)c).Attributes.Remove("ReadOnly");
        }
      }

      // Raised even when none of the three properties differed, so handlers see every evaluation.
      if (StateChange != null)
        StateChange(this, new ChangeStateEventArgs(c, pSuccess));
    }

    /// <summary>
    /// Called by ClientSideAction to remove any display modifications 
    /// made by OnStateChange. This will be followed up with a client side
    /// evaluation.
    /// </summary>
    public virtual void RevertStateChange()
    {
      // Uses the same test of differing true/false values as OnStateChange, but resets to visible,
      // enabled and editable rather than to earlier values. It leaves the server Visible property,
      // which OnStateChange set to true, unchanged.
      var c = ControlToChange;
      // can't handle any children which have their own getChild.
      if (Globals.FindGetChildMethod( c ).Length > 0)
        return;
      if (c is WebControl)
      {
        var wc = (WebControl)c;
        if (ConditionTrue.Visible != ConditionFalse.Visible)
          wc.Style.Remove("visibility");
        if (ConditionTrue.Enabled != ConditionFalse.Enabled)
          wc.Enabled = true;
        if (ConditionTrue.ReadOnly != ConditionFalse.ReadOnly &&
              wc is System.Web.UI.WebControls.TextBox)
        {
          ((System.Web.UI.WebControls.TextBox)wc).ReadOnly = false;
        }
      } else if (c is HtmlControl)
      {
        var hc = (HtmlControl)c;
        if (ConditionTrue.Visible != ConditionFalse.Visible)
          hc.Style.Remove("visibility");
        if (ConditionTrue.Enabled != ConditionFalse.Enabled)
          hc.Disabled = false;
        // For HtmlControl the ReadOnly attribute is removed from any element type, not only from
        // HtmlInputText.
        if (ConditionTrue.ReadOnly != ConditionFalse.ReadOnly)
          hc.Attributes.Remove("ReadOnly");
      }
    }

    /// <summary>
    /// Overide this to return your own StateSettings which may include more
    /// properties.
    /// </summary>
    /// <returns></returns>
    public virtual StateSettings CreateStateSettings()
    {
      // Used by both the ConditionTrue and ConditionFalse getters the first time each is read.
      return new StateSettings();
    }
    public override void DefineJavaScript(DESPage pPage)
    {
      base.DefineJavaScript(pPage);

      // Adds the field state controller script file after whatever the base class registers.
      pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.FieldStateController);
    }
    
    protected override void DefineProperties(ScriptBuilder pScriptBuilder)
    {
			base.DefineProperties( pScriptBuilder );

      Control c = ControlToChange;
      // DefineProperties cannot continue without a target, because every emitted value refers to
      // the target's client ID.
      if (c == null)
        throw new DESException(Globals.GetControlName(Owner) + ".ControlIDToChange is not assigned. It must be assigned.");            // cannot be empty.
      pScriptBuilder.RegisterValue("IDToChg", c.ClientID);


      // Only non-default values are emitted: Visible, Enabled and Checked only when false, and
      // ReadOnly only when true. An absent key therefore corresponds to the StateSettings default.
      if (ConditionTrue.Visible == false) pScriptBuilder.RegisterValue("CT_Vis", false);
      if (ConditionFalse.Visible == false) pScriptBuilder.RegisterValue("CF_Vis", false);
      if (ConditionTrue.Enabled == false) pScriptBuilder.RegisterValue("CT_Enab", false);
      if (ConditionFalse.Enabled == false) pScriptBuilder.RegisterValue("CF_Enab", false);
      if (ConditionTrue.ReadOnly == true) pScriptBuilder.RegisterValue("CT_RO", true);
      if (ConditionFalse.ReadOnly == true) pScriptBuilder.RegisterValue("CF_RO", true);
      // The "{ORIG}" token means "leave unchanged" and is not emitted; any other class name passes
      // through PrepCssClassForBrowser first.
      if (ConditionTrue.CssClass != "{ORIG}")
        pScriptBuilder.RegisterValue("CT_Css", StyleSheetManager.PrepCssClassForBrowser(ConditionTrue.CssClass, null, null));
      if (ConditionFalse.CssClass != "{ORIG}")
        pScriptBuilder.RegisterValue("CF_Css", StyleSheetManager.PrepCssClassForBrowser(ConditionFalse.CssClass, null, null));

      if (ConditionTrue.FieldValue != "{ORIG}")
        pScriptBuilder.RegisterValue("CT_Val", ConditionTrue.FieldValue);
      if (ConditionFalse.FieldValue != "{ORIG}")
        pScriptBuilder.RegisterValue("CF_Val", ConditionFalse.FieldValue);

      if (ConditionTrue.InnerHTML != "{ORIG}")
        pScriptBuilder.RegisterValue("CT_Html", ConditionTrue.InnerHTML);
      
      if (ConditionFalse.InnerHTML != "{ORIG}")
        pScriptBuilder.RegisterValue("CF_Html", ConditionFalse.InnerHTML);

      
      if ( ConditionTrue.Checked == false) pScriptBuilder.RegisterValue("CT_Chk", false );
      if (ConditionFalse.Checked == false) pScriptBuilder.RegisterValue("CF_Chk", false);

      // An empty URL means no change; a non-empty one is passed through Globals.ApplyAppPath
      // before registration.
      if (ConditionTrue.URL.Length > 0)
        pScriptBuilder.RegisterValue("CT_URL", Globals.ApplyAppPath(ConditionTrue.URL));
      if (ConditionFalse.URL.Length > 0)
        pScriptBuilder.RegisterValue("CF_URL", Globals.ApplyAppPath(ConditionFalse.URL));

      // The name gets a "style." prefix for style attributes. A String value is wrapped in double
      // quotes with any inner quotes backslash-escaped, so a"b becomes "a\"b". A Boolean value is
      // lower-cased and must be true or false, so "True" passes and "yes" throws. Any other type
      // is emitted as written.
      if (ConditionTrue.Other.AttributeName.Length > 0)
      {
        pScriptBuilder.RegisterValue("CT_OName", (ConditionTrue.Other.AttributeType == AttributeType.Style ? "style." : "") + ConditionTrue.Other.AttributeName);
        string val = ConditionTrue.Other.Value;
        if (ConditionTrue.Other.DataType == AttributeDataType.String)
          val = '"' + ConditionTrue.Other.Value.Replace("\"", "\\\"") + '"';     // put escape chars in front of any other "
        else if (ConditionTrue.Other.DataType == AttributeDataType.Boolean)
        {
          val = val.ToLower();
          if (val != "false" && val != "true")
            throw new DESException("Assigned an illegal value to the " + GetName() + "ConditionTrue.Other property whose AttributeName is " + ConditionTrue.Other.AttributeName + ". Since you have defined its DataType as a boolean, you must assign the value to 'false' or 'true'.");
        }
        pScriptBuilder.RegisterValue("CT_OVal", val);
      }
      if (ConditionFalse.Other.AttributeName.Length > 0)
      {
        // Example: if the true and false settings both use the name "title", or the true setting
        // has no Other, the keys are CF_OName and CF_OVal. If the true setting uses "title" and
        // the false setting uses "alt", the keys become CF_O2Name and CF_O2Val.
        string varId;
        // these may be the same. If so, can't clash with Other False.
        if (ConditionTrue.Other.AttributeName.Length == 0 ||
            ConditionTrue.Other.AttributeName == ConditionFalse.Other.AttributeName)
        {
          varId = "CF_O";
        } else
          varId = "CF_O2";
        pScriptBuilder.RegisterValue(varId + "Name", (ConditionFalse.Other.AttributeType == AttributeType.Style ? "style." : "") + ConditionFalse.Other.AttributeName);
        string val = ConditionFalse.Other.Value;
        if (ConditionFalse.Other.DataType == AttributeDataType.String)
          val = '"' + ConditionFalse.Other.Value.Replace("\"", "\\\"") + '"';     // put escape chars in front of any other "
        else if (ConditionFalse.Other.DataType == AttributeDataType.Boolean)
        {
          val = val.ToLower();
          if (val != "false" && val != "true")
            throw new DESException("Assigned an illegal value to the " + GetName() + "ConditionFalse.Other property whose AttributeName is " + ConditionFalse.Other.AttributeName + ". Since you have defined its DataType as a boolean, you must assign the value to 'false' or 'False'.");
        }
        pScriptBuilder.RegisterValue(varId + "Val", val);
      }

      if (InvisiblePreservesSpace == false ) 
				pScriptBuilder.RegisterValue( "InvPS", false );
      
      if (RunFunctionName.Length > 0)
        pScriptBuilder.RegisterMethod("RunFnc", RunFunctionName);

      // The group name is upper-cased, so "Billing" is sent as "BILLING".
      if (UseValidationGroup == true)
        pScriptBuilder.RegisterValue("VGrp", ValidationGroup.ToUpper());
    
      if (ValidateChangedControls == true)
        pScriptBuilder.RegisterValue("ValC", true );
			
			// RVal and KB are always registered, whatever their values.
			pScriptBuilder.RegisterTrueAsOne("RVal", RevalidateOnly );
      pScriptBuilder.RegisterTrueAsOne("KB", UpdateWhileEditing);

      



      // Register methods to get the child controls.
      string getChildMethod = "";
      // The child lookup first tries a matching third-party definition, whose init script is
      // installed whenever a match exists. Its own getChild script is used when non-empty;
      // otherwise the code falls back to Globals.FindGetChildMethod, and GetChild is registered
      // only when some name was found.
      var defThirdParty = Globals.Config.ThirdPartyControls.FindClientSide(c);
      
      if (defThirdParty != null)
        defThirdParty.InstallInitScript(c, Globals.Page);

      if (defThirdParty != null && defThirdParty.GetChildHUMethodScript.Length > 0)
        // Has its own unique getChild.  Register it, but make it apply 
        // once per scriptmanager
        getChildMethod = Globals.Page.RegisterThirdPartyFunction(c, defThirdParty.GetChildHUMethodScript, "GetChildHUMethod");
      
      if (getChildMethod.Length == 0)
        getChildMethod = Globals.FindGetChildMethod( c );
      if (getChildMethod.Length > 0)
        pScriptBuilder.RegisterMethod("GetChild", getChildMethod);
      
      // CWC is emitted as 1 only for targets that Globals.IsControlWithContainer reports as having
      // a container.
      if ( Globals.IsControlWithContainer( c ) )
        pScriptBuilder.RegisterValue("CWC", 1);
    }
    
    /// <summary>
    /// Called when the page is about to render to prepare
    /// the action
    /// </summary>
    protected virtual void RegisterOnPreRender(object pSender, EventArgs pArgs)
    {
      // Runs Prepare during PreRender, the handler that SetOwner attaches.
      Prepare();
    }


 
    protected override void SetOwner(Control pControl) 
    {
      base.SetOwner(pControl);
      // pControl.Page must be non-null here, because the handler is attached to the page at the
      // moment the owner is set.
      pControl.Page.PreRender += new EventHandler(RegisterOnPreRender); // try to get the validators as late in the cycle as possible.
      // A connection created later reads the current Owner on its own, so only an existing
      // connection needs updating.
      if (fControlToChangeConnection != null) 
        fControlToChangeConnection.Owner = pControl;
    }
		#endregion
	}
}
