using System;
using System.Web.UI;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Security.Permissions;
using System.Web;

namespace GarlaNia.DES
{
  /// <summary>
  /// Performs and collects error messages from a matching set of validation controls. Once IsValid is called,
  /// you may ask for a collective error message (called ErrorMessage) or collecting the error message with 
  /// tokens replaced.
  /// </summary>
  public class CombinedErrorMessagesAction : BaseValidatorAction
  {
    protected ValidatorControlConnectionCollection fValidators;
    protected bool fListStyle;
    protected bool fShowFirstMsgOnly;
    protected string fListLeadText ="";
    protected string fParagraphSeparator = " ";


    public CombinedErrorMessagesAction() :base()
    {
    }

    public CombinedErrorMessagesAction(System.Web.UI.Control pOwner):base( pOwner )
    {
    }
    #region Properties
    /// <summary>
    /// Holds all Validators that will perform validation and contribute their error message to 
    /// this error messages control.
    /// </summary>
    [ Category("Behavior") ]
    [ Description("A list of Validation controls that contribute their error messages to this control instead of displaying it themselves.")]
    [ PersistenceMode( PersistenceMode.InnerProperty ) ]
    [ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
    [ TypeConverter( typeof( ControlConnectionCollectionConverter ) ) ]
    [ Editor( typeof( ValidatorControlConnectionCollectionEditor ), typeof( System.Drawing.Design.UITypeEditor ) ) ]
    [ MergableProperty( false ) ]
    public virtual ValidatorControlConnectionCollection Validators
    {
      get
      { 
        if (fValidators == null)
        { 
          fValidators = new ValidatorControlConnectionCollection( typeof(ValidatorControlConnection), this.Owner, "Validators", true, null );
        }
        return fValidators;
      }
    }

    [ Category("Appearance")]
    [ Description("Determines how to format multiple error messages. When true, a list style is used. When false, a paragraph style is used.")]
    [ DefaultValue(false) ]
    public virtual bool ListStyle
    {
      get { return fListStyle; }
      set { fListStyle = value; }
    }
    [ Category("Appearance")]
    [ Description("This text precedes each error message when ListStyle is true and multiple error messages are shown.")]
    [ DefaultValue("") ]
    [ Editor( typeof( StringTypeEditor ), typeof( System.Drawing.Design.UITypeEditor )) ]
    public virtual string ListLeadText
    {
      get { return fListLeadText; }
      set { fListLeadText = value; }
    }
    [ Category("Appearance")]
    [ Description("The string inserted between error messages when ListStyle is false.")]
    [ DefaultValue(" ") ]
    [ Editor( typeof( StringTypeEditor ), typeof( System.Drawing.Design.UITypeEditor )) ]
    public virtual string ParagraphSeparator
    {
      get { return fParagraphSeparator; }
      set { fParagraphSeparator = value; }
    }
    public virtual bool ShowFirstMsgOnly
    {
      get { return fShowFirstMsgOnly; }
      set { fShowFirstMsgOnly = value; }
    }
    #endregion

    #region BaseValidatorAction Methods
    /// <summary>
    /// Returns false as soon as any listed validator reports invalid, so later validators are not
    /// checked. Validators whose instance cannot be found are skipped, and when there is no
    /// HttpContext the result is always true. The setter ignores assignments; validity is always
    /// derived from the listed validators.
    /// </summary>
    public override bool IsValid
    {
      get
      {
        bool lvValid = true;
        if( HttpContext.Current != null )
        {
          foreach (ValidatorControlConnection lvValidator in Validators)
          {
            BaseAnyValidator lvValidator2 = (BaseAnyValidator) lvValidator.ControlInstance;
            if (lvValidator2 != null)
            {
              // Records that validation has happened if any listed validator has validated, even
              // when the loop stops early.
              if (lvValidator2.HasValidated)
                fHasValidated = true;
              if( ! lvValidator2.IsValid )
              {
                lvValid = false;
                break;
              }
            }
          }
        }
        return lvValid;
      }
      set{}
    }

    public override string GetActionType()
    {
      return "CEM";
    }
    public override string InitFunctionName
    {
      get
      {
        return "DES_InitValAction";
      }
    }

    protected override string ActionFunctionName
    {
      get { return "DES_DoValidate"; }
    }
    // JS is used anyway to manage the show/hide.
    public override bool CanSetCondition
    {
      get { return false; }
    }
    
    /// <summary>
    /// This is true if JavaScript is to be defined. It's false when a validator that evaluates
    /// a condition cannot do client-side script, or when none of the validators evaluates a condition.
    /// </summary>
    /// <returns></returns>
    public override bool CanEnableClientScript()
    {
      // NOTE: The fValidators do not have PrepareActionAndCondition called, yet. JavaScript will always
      // be rendered and any AJAX request will not gien us access to the update controls, if JavaScript
      // is disabled.

      bool lvValue = base.CanEnableClientScript () && this.Validators.Count > 0;

      // The per-validator check runs only once the owning control has set up its action. Before
      // that, the result depends only on the base check and on the list not being empty.
      if (lvValue && ( (CombinedErrorMessages) this.Owner) .fActionSetup )  
      {
        try
        {
          // We must make sure the validators can support JavaScript, too.
          int lvCount = 0;
          int lvSupported = 0;
          foreach (ValidatorControlConnection lvValidatorConnect in Validators)
          {
            // Each connection must point to this owner before ControlInstance can resolve the
            // validator.
            lvValidatorConnect.Owner = this.Owner;
            BaseAnyValidator lvValidator = (BaseAnyValidator) lvValidatorConnect.ControlInstance;
            if (lvValidator != null)
            {
              // A validator's condition is only known after PrepareActionAndCondition, so it is
              // prepared here on demand.
              if (! lvValidator.ValidatorAction.IsPrepared)
                lvValidator.PrepareActionAndCondition ();
              if (lvValidator.ValidatorAction.Condition.CanEvaluate())
              {			// the validator evaluates a condition
                // One validator that evaluates a condition but cannot run client script turns
                // script off for the whole combined message.
                if (!lvValidator.ValidatorAction.CanEnableClientScript ())
                {
                  lvValue = false;
                  break;
                }
              }
              else
                lvSupported++;
            }
            else 
              lvSupported++;
            lvCount++;
          }
          // Counts missing validators and ones with no condition as passive. If every entry is
          // passive there is nothing to track in the browser, so script is turned off. An
          // all-passive list of any length gives false.
          if (lvSupported == lvCount)
            lvValue = false;		// all the validators are passive and don't evaluate a condition
        }
        catch (Exception)
        {
        }
      }
      return lvValue;
    }
    /// <summary>
    /// Takes all the Validators property and Connects the properties what need to be set
    /// to work with this control.
    /// </summary>
    protected override void PrepareBody ()
    {
      base.PrepareBody ();
  		// Only at runtime is the owner registered for AJAX updates; design-time hosts have no
  		// HttpContext.
  		if (HttpContext.Current != null)
        Globals.Page.AJAXManager.ControlInAJAXUpdate( (IControlSupportsAJAXPanels) this.Owner );

      // Default text used when no validator contributes a message.
      this.ErrorMessage = "Messages from validators"; // in the case that the Validators collection is empty

      int lvCount=0;
  		if (HttpContext.Current != null)
      {
        foreach (ValidatorControlConnection lvValidator in this.Validators)
        {
          lvValidator.Owner = this.Owner;
          // Gives each connection an indexed property name, for example "Validators[0]",
          // "Validators[1]", matching its position in the collection.
          lvValidator.PropertyName = "Validators["+lvCount.ToString()+"]";
          BaseAnyValidator lvValidator2 = (BaseAnyValidator) lvValidator.ControlInstance;
          if (lvValidator2 != null)
          {
            // Protect my instance from running on the ErrorFormatter.
            lvValidator2.ErrorFormatter = (BaseErrorFormatter) lvValidator2.ErrorFormatter.Clone();
            lvValidator2.ErrorFormatter.fOverrideErrorFormatter = this.ErrorFormatter;
            if( lvValidator2.ValidatorAction != null && lvValidator2.ValidatorAction.ErrorFormatter != null )
              lvValidator2.ValidatorAction.ErrorFormatter.fOverrideErrorFormatter = this.ErrorFormatter;
            // Clears the skin ID so a skin does not replace the cloned formatter.
            lvValidator2.ErrorFormatterSkinID="";
            // Both the validator and its action must be found by ID in the browser, so the
            // combined script can look them up.
            lvValidator2.SupportClientSideLookupByID = true;
            lvValidator2.ValidatorAction.SupportClientSideLookupByID = true;
            if( ( (CombinedErrorMessages) this.Owner).InAJAXUpdate )
              lvValidator2.InAJAXUpdate = true;
          }
          lvCount++;
        }
      }
    }
    #endregion
    #region Client-Side overrides


    // Ok to override.
    public override string GetErrorMessage(
      bool pApplyAllTokens
      )
    {
      string lvLineBreak = this.ErrorFormatter.LineBreakText;
      // List style needs a line break; when LineBreakText is empty the messages are joined as a
      // paragraph instead.
      bool lvListStyle = this.fListStyle && lvLineBreak.Length > 0;
      string lvMessage = "";
      int lvCount = 0;
 			if (HttpContext.Current != null)
        foreach (ValidatorControlConnection lvConnect in fValidators)
        {
          BaseAnyValidator lvValidator = (BaseAnyValidator) lvConnect.ControlInstance;
          if (lvValidator != null)
          {
            if (!lvValidator.ValidatorAction.IsPrepared)
              lvValidator.PrepareActionAndCondition ();
            // Only invalid validators that evaluate a condition contribute; empty messages are
            // skipped and do not count.
            if( lvValidator.ValidatorAction.Condition.CanEvaluate() && ! lvValidator.IsValid )
            {
              string lvValMessage = lvValidator.ValidatorAction.GetErrorMessage (pApplyAllTokens);
              if (lvValMessage.Length > 0)
              {
                if (lvCount > 0)
                {
                  if (lvListStyle)
                  {
                    lvValMessage = this.fListLeadText + lvValMessage;
                    lvMessage += lvLineBreak;
                  }
                  else
                    lvMessage += this.fParagraphSeparator;
                }

                // The lead text is added to the first message once the second arrives, so one
                // message alone never gets a lead. With lead "- " and messages A and B the result
                // is "- A" + line break + "- B".
                if (lvCount == 1)
                // apply the lead to the first message, too.
                  if (lvListStyle)
                    lvMessage = this.fListLeadText + lvMessage;

                lvMessage += lvValMessage;
                lvCount++;
                // After the first non-empty message, the loop stops.
                if (this.ShowFirstMsgOnly)
                  break;
              }
            }
          }
        }
      
      return lvMessage; 
    }
    public override void DefineJavaScript( DESPage pPage )
    {
      base.DefineJavaScript (pPage);

      pPage.ScriptFileManager.Register( ScriptFileManager.ScriptFiles.Validation1 );
      pPage.ScriptFileManager.Register( ScriptFileManager.ScriptFiles.CombinedErrorMessages );
      this.NoErrorFormatter.DefineJavaScript( pPage );
    }
    protected override void DefineProperties(ScriptBuilder pScriptBuilder)
    {
      this.Condition.CreateClientSideObject (pScriptBuilder, "Cond");

      // for accessing during AJAX calls
      if( AJAXManager.Current.PageUsesCallbacks )
        pScriptBuilder.RegisterValue("CID", this.Owner.ClientID.ToUpper() );


      pScriptBuilder.RegisterValue("VT", this.GetActionType());
      System.Text.StringBuilder lvValidators = new System.Text.StringBuilder(2000);
      foreach (ControlConnection lvValidator in Validators)
      {
        BaseValidator lvValidator2 = (BaseValidator) lvValidator.ControlInstance;
        if (lvValidator2 != null)
        {
          // Only validators that evaluate a condition are listed for the browser. For two such
          // validators the array becomes {FID:'id1'},{FID:'id2'}. When none qualify, "Val" is not
          // registered at all.
          if (lvValidator2.ValidatorAction.Condition.CanEvaluate())
          {			// the validator evaluates a condition
            if (lvValidators.Length > 0)
              lvValidators.Append(",");
            lvValidators.Append("{FID:'" + lvValidator2.ClientID + "'}");
          }
        }
      }
      if (lvValidators.Length > 0)
        pScriptBuilder.RegisterValueFromCode("Val", "new Array(" + lvValidators.ToString() + ")");
      
      string lvLineBreak = this.ErrorFormatter.LineBreakText;
      // Must use the same list-style rule as GetErrorMessage so the server and browser formats
      // match.
      bool lvListStyle = this.fListStyle && lvLineBreak.Length > 0;

      pScriptBuilder.RegisterValue("LS", lvListStyle);
      if( lvListStyle )
      {
        pScriptBuilder.RegisterValue("LdTxt", this.ListLeadText );
        // In script the line break is sent as the {NEWLINE} token, not the formatter's own text.
        lvLineBreak = "{NEWLINE}";
        pScriptBuilder.RegisterValue("LnBk", lvLineBreak );
      }
      else
        pScriptBuilder.RegisterValue("PSep", this.ParagraphSeparator );

      pScriptBuilder.RegisterValue("IsValid", this.IsValid);
      this.ErrorFormatter.DefineProperties (this, pScriptBuilder);

      this.NoErrorFormatter.DefineProperties (pScriptBuilder, this);
      
      if (this.ShowFirstMsgOnly)
        pScriptBuilder.RegisterValue ("SOne", 1);
    }

    #endregion
    #region Server-Side overrides
    /// <summary>
    /// Creates this class's default condition, used when the author
    /// didn't specify one but wants us to auto-select it.
    /// Ok to override.
    /// </summary>
    protected override BaseCondition CreateCondition()
    {
      FixedResultCondition lvCond = new FixedResultCondition();
      // The control's own condition always reports success; the real result comes from the listed
      // validators in Validate.
      lvCond.Result = true;
      return lvCond;
   }
    public override void Validate()
    {
      // The evaluate result is stored as 1 for valid and 0 for invalid.
      this.Condition.LastEvaluateResult = this.IsValid ? 1 : 0;
    }
    #endregion

  }
  #region ValidatorControlConnection
  /// <summary>
  /// Used to hold a reference to a validator in a Validators collection.
  /// Extends ControlConnection to support choosing the subset that this control
  /// supports.
  /// </summary>
  /// <remarks>
  /// <p>Supports two-way binding.</p>
  /// <seealso cref="ValidatorControlConnectionCollection">ValidatorControlConnectionCollection Class</seealso>
  /// </remarks>
  public class ValidatorControlConnection : ControlConnection
  {
    public ValidatorControlConnection(System.Web.UI.Control pOwner, bool pAllowNoControl, string pPropertyName, INamingObject pParentNamingObject):base(pOwner, pAllowNoControl, pPropertyName, pParentNamingObject)
    {
    }
    public ValidatorControlConnection() :base( null, true, "Validators", null )
    {
    }
    public ValidatorControlConnection(string pControlID):base( null, true, "Validators", null )
    {
      this.ControlID = pControlID;
    }
    public ValidatorControlConnection( System.Web.UI.Control pControlInstance ):base( null, true, "Validators", null )
    {
      this.ControlInstance = pControlInstance;
    }

    [Editor( typeof( GarlaNia.DES.ValidatorControlConnectionTypeEditor ), typeof( System.Drawing.Design.UITypeEditor ))]
  	public override string ControlID
    {
      get
      {
        return base.ControlID;
      }
      set
      {
        base.ControlID = value;
      }
    }

    public override bool IsValidControl( System.Web.UI.Control pControl )
    {
      // Any validator can be chosen except another CombinedErrorMessages control.
      return pControl is BaseAnyValidator && ! (pControl is CombinedErrorMessages);
    }
  }
  /// <summary>
  /// A collection of ControlConnections. Typically used in all the Group validator controls.
  /// Part of the Two-way design-time control database support.
  /// </summary>
  /// <remarks>
  /// <p>Supports two-way binding.</p>
  /// </remarks>
  public class ValidatorControlConnectionCollection : ControlConnectionCollection
  {
    public ValidatorControlConnectionCollection(
      System.Type pControlConnectionType, 
      System.Web.UI.Control pOwner, 
      string pPropertyName, 
      bool pAllowNoControl, 
      INamingObject pParentNamingObject 
      ) : base (pControlConnectionType, pOwner, pPropertyName, pAllowNoControl, pParentNamingObject)
    {
    }
    /// <summary>
    /// searches for a BaseAnyValidator control whose type matches the given type.
    /// </summary>
    /// <param name="pTypeOfValidator">type to find</param>
    /// <returns>a instance of the class or null if it was not found.</returns>
    public BaseAnyValidator FindValidator( Type pTypeOfValidator )
    {
      foreach (ControlConnection lvControl in this )
      {
        BaseAnyValidator lvValidator = lvControl.ControlInstance as BaseAnyValidator;
        // Matches the exact runtime type only, so subclasses of the requested type are not
        // returned.
        if (lvValidator != null && lvValidator.GetType() == pTypeOfValidator)
          return lvValidator;
      }
      return null;
    }

  }
  #endregion
}
