namespace GarlaNia.DES {
  using System;
  using System.ComponentModel;
  using System.ComponentModel.Design;
  using System.Web;
  using System.Web.UI;
  using System.Drawing;
  using System.Web.UI.WebControls;
  using GarlaNia.DES.Security;


  /// <summary>
  /// Validator that detects if the field contains SQL or Script injection attacks.
  /// </summary>
  /// <remarks>
  /// <para><b>Revision History</b>
  /// <list type="table">
  /// <listheader><term>Date</term><description>Description</description></listheader>
  /// <item><term>1/22/07</term><description>New Class.</description></item>
  /// <item><term>10/07</term><description>v4.0 - Added LogAndRespond properties. Modified how attacks are tracked.
  /// Removed HTMLEncode, that's on the interface.</description></item>
  /// </list>
  /// </para>
  /// </remarks>
  [ToolboxData("<{0}:FieldSecurityValidator runat=\"server\" ></{0}:FieldSecurityValidator>")]
  [Designer ( typeof ( FieldSecurityValidatorDesigner ) )]
  [ToolboxBitmap ( typeof ( FieldSecurityValidator ), 
   "Security.VISEToolIcon.bmp" )]
  public class FieldSecurityValidator:BaseOneFldValidator {
    #region Properties and Variables

    /// <summary>
    /// Used to indicate if SQL Injection errors are reported to the user, to the LogAndRespond engine or both.
    /// Defaults to Normal.  The settings of NoLogging and NoResponses lets you use the validator in unique ways that 
    /// are not about stopping attacks.
    /// </summary>
    // v4.0
    [Description ( "Used to indicate if SQL Injection errors are reported: to the user, to the LogAndRespond engine or both. The settings of NoLogging and NoResponse let you use the validator in some unique ways that are not about stopping attacks." ),
    DefaultValue (CommunicationMode.Normal ),
    Category("Behavior"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 50)
    ]
    public virtual CommunicationMode SQLCommunicationMode {
      get {
        return fSQLCommunicationMode;
      }
      set {
        fSQLCommunicationMode = value;
      }
    }
    protected CommunicationMode fSQLCommunicationMode;


    /// <summary>
    /// Used to indicate if Script Injection errors are reported: to the user, to the LogAndRespond engine or both.
    /// Defaults to Normal.  The settings of NoLogging and NoResponses lets you use the validator in unique ways that 
    /// are not about stopping attacks.
    /// </summary>
    // v4.0
    [Description ( "Used to indicate if Script Injection errors are reported: to the user, to the LogAndRespond engine or both. The settings of NoLogging and NoResponse let you use the validator in some unique ways that are not about stopping attacks." ),
    DefaultValue (CommunicationMode.Normal ),
    Category("Behavior"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 60)
    ]
    public virtual CommunicationMode ScriptCommunicationMode {
      get {
        return fScriptCommunicationMode;
      }
      set {
        fScriptCommunicationMode = value;
      }
    }
    protected CommunicationMode fScriptCommunicationMode;




    /// <summary>
    /// Enables detection of SQL Injection attacks.
    /// Defaults to true.
    /// </summary>
    [Description ( "Enables detection of SQL Injection attacks."), 
    DefaultValue ( true ),
    Category("Condition"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 100)
    ]
    public virtual bool DetectSQLInjection {
      get {
        return fDetectSQLInjection;
      }
      set {
        fDetectSQLInjection = value;
      }
    }
    protected bool fDetectSQLInjection = true;


    /// <summary>
    /// Determines how aggressive SQL Injection detection is.  
    /// Keep this on High, the default, even if SQL keywords are normal input to the Field.  But if you have to, to reduce False Alarms, set this to a lesser value.
    /// Defaults to High.
    /// </summary>
    [Description("Determines how aggressive testing for SQL injection is. Unless SQL keywords are supported in your field, set this to High."),
    DefaultValue ( SQLDetectionLevel.High),
    Category("Condition"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 110)
    ]
    public SQLDetectionLevel SQLDetectionLevel {
      get {
        return fSQLDetectionLevel;
      }
      set {
        fSQLDetectionLevel = value;
      }
    }
    protected SQLDetectionLevel fSQLDetectionLevel = SQLDetectionLevel.High;




    /// <summary>
    /// Use this to detect Script Injection attacks.
    /// Defaults to true.
    /// </summary>
    [Description ( "Use this to detect Script Injection attacks." ), 
    DefaultValue ( true ),
    Category("Condition"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 150)
    ]
    public virtual bool DetectScriptInjection {
      get {
        return fDetectScriptInjection;
      }
      set {
        fDetectScriptInjection = value;
      }
    }
    protected bool fDetectScriptInjection = true;


    /// <summary>
    /// Determines whether HTML tags in the text are logal or illegal.
    /// Works with the HTMLTags property.  
    /// </summary>
    [Description ( "Determines whether HTML tags in the text are legal or illegal. Determines how the HTMLTags property is used." ), 
    DefaultValue (HTMLTagMode.IllegalExceptTags ),
    Category("Condition"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 160)
    ]
    public virtual HTMLTagMode HTMLTagMode {
      get {
        return fHTMLTagMode;
      }
      set {
        fHTMLTagMode = value;
      }
    }
    protected HTMLTagMode fHTMLTagMode = HTMLTagMode.IllegalExceptTags;


    /// <summary>
    /// Determines the list of HTML tags that are legal, or illegal, based on the value of HTMLTagMode.
    /// No tags in the list means ALL tags should be treated as illegal (HMTLTagMode is Illegal) or 
    /// are legal (HTMLTagMode is Legal).
    /// Note: Do not include the < and > or / characters. Use the format: tag1;tag2;tag3
    /// </summary>
    [Description ( "When detecting script injection attacks, this can contain a list of HTML tag names. The HTMLTagMode property determines how to use this property. Omit the < and > characters. Separate each with semicolons." ), 
    DefaultValue (""),
    Category("Condition"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 170)
    ]
    public virtual string HTMLTags {
      get {
        return fHTMLTags;
      }
      set {
        // Stored lowercased; a null value throws NullReferenceException.
        fHTMLTags = value.ToLower();
      }
    }
    protected string fHTMLTags = "";

    
    /// <summary>
    /// Returns the results of the SQL injection attack, for use in scripting an error message.
    /// Null means no SQL attack and a valid field.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public AttackResults SQLAttackResults {
      get {
        // Null before the action exists, and null when the condition is missing, so reading these
        // results before validation returns null rather than throwing.
        if ( fValidatorAction != null ) {
          FieldSecurityCondition condition = (FieldSecurityCondition)fValidatorAction.Condition;
          if ( condition != null ) 
            return condition.SQLAttackResults;
          else 
            return null;
        } else
          return null;
      }
    }

    
    /// <summary>
    /// Returns the results of the Script injection attack, for use in scripting an error message.
    /// Null means no Script attack and a valid field.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public AttackResults ScriptAttackResults {
      get {
        if ( fValidatorAction != null ) {
          FieldSecurityCondition condition = (FieldSecurityCondition)fValidatorAction.Condition;
          if ( condition != null ) 
            return condition.ScriptAttackResults;
          else 
            return null;
        } else
          return null;
      }
    }


    /// <summary>
    /// Returns true if a security attack was detected.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool AttackDetected {
      get {
        // True only after an evaluation that found an attack; both results are cleared at the
        // start of each evaluation.
        return SQLAttackResults != null || ScriptAttackResults != null;
      }
    }

    #endregion

    #region Constructors

    public FieldSecurityValidator() : base() {}

    /// <summary>
    /// Constructs the class
    /// </summary>
    /// <param name="pErrorMessage"></param>
    /// <param name="pGroup"></param>
    /// <param name="pControlIDToEvaluate"></param>
    public FieldSecurityValidator(string pErrorMessage, string pGroup, string pControlIDToEvaluate) 
      : base(pErrorMessage, pGroup, pControlIDToEvaluate) {}
    public FieldSecurityValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, 
      string pErrorMessage, string pSummaryErrorMessage, string pGroup, string pControlIDToEvaluate) 
      : base(pEnabler, pErrorFormatter, 
        pErrorMessage, pSummaryErrorMessage, pGroup, pControlIDToEvaluate) {}
    public FieldSecurityValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, 
      string pErrorMessage, string pSummaryErrorMessage, 
      string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, 
      string pGroup, string pControlIDToEvaluate, 
      bool pDetectSQLInjection, SQLDetectionLevel pSQLDetectionLevel,
      bool pDetectScriptInjection, HTMLTagMode pHTMLTagMode, 
      string pHTMLTags
      ) 
      : base(pEnabler, pErrorFormatter, 
        pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID,
        pGroup, pControlIDToEvaluate) {
      DetectSQLInjection = pDetectSQLInjection;
      SQLDetectionLevel = pSQLDetectionLevel;
      DetectScriptInjection = pDetectScriptInjection;
      HTMLTagMode = pHTMLTagMode;
      // The communication modes are not constructor parameters, so they keep their defaults unless
      // set afterwards.
      HTMLTags = pHTMLTags;
    }
    public FieldSecurityValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, 
      string pErrorMessage, string pSummaryErrorMessage,
      string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
      string pGroup, Control pControlToEvaluate, 
      bool pDetectSQLInjection, SQLDetectionLevel pSQLDetectionLevel,
      bool pDetectScriptInjection, HTMLTagMode pHTMLTagMode, 
      string pHTMLTags
      ) 
      : base(pEnabler, pErrorFormatter, 
        pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID,
        pGroup, pControlToEvaluate) {
      DetectSQLInjection = pDetectSQLInjection;
      SQLDetectionLevel = pSQLDetectionLevel;
      DetectScriptInjection = pDetectScriptInjection;
      HTMLTagMode = pHTMLTagMode;
      HTMLTags = pHTMLTags;
      }

    #endregion

    #region Overridden Properties w/ Overridden defaults

    /// <summary>
    /// Hidden because the condition reports that it cannot produce client script, so client-side
    /// settings do not apply to this validator.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never),
      Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override bool EnableClientScript {
      get {
        return base.EnableClientScript;
      }
      set {
        base.EnableClientScript = value;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never),
      Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override ValidationEvents EventsThatValidate {
      get {
        return base.EventsThatValidate;
      }
      set {
        base.EventsThatValidate = value;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never),
      Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override OverrideClientSideEvaluationType OverrideClientSideEvaluation {
      get {
        return base.OverrideClientSideEvaluation;
      }
      set {
        base.OverrideClientSideEvaluation = value;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never),
      Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override bool SupportClientSideLookupByID {
      get {
        return base.SupportClientSideLookupByID;
      }
      set {
        base.SupportClientSideLookupByID = value;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never),
      Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override string CustomEvalFunctionName {
      get {
        return base.CustomEvalFunctionName;
      }
      set {
        // Every assignment throws because this validator has no client-side evaluation; the getter
        // still returns the base value.
        throw new ArgumentException("CustomEvalFunctionName is not supported as there is no client-side UI to this validator.");
      }
    }


    /// <summary>
    /// Hidden from the designer because the condition forces Trim to false before every evaluation,
    /// so a value set here has no effect on detection.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never),
      Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override bool Trim {
      get {
        return base.Trim;
      }
      set {
        base.Trim = value;
      }
    }

    //===============================================================================
    // v4.0 - never show the Extra Controls. Users should use the PageValidator instead.
    [EditorBrowsable(EditorBrowsableState.Never),
      Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override ControlConnectionCollection ExtraControlsToRunThisAction {
      // Hidden so extra controls are not attached to this validator.
      get {
        return base.ExtraControlsToRunThisAction;
      }
    }

    #endregion


    #region Abstract Member Implementation


    #region ProtectedPropertiesAndMethods

    protected override BaseValidatorAction CreateAction() {
      return new FieldSecurityValidatorAction(this);
    }
    
    /// <summary>
    /// Returning false keeps the action fixed to FieldSecurityValidatorAction, which the casts to
    /// FieldSecurityCondition depend on.
    /// </summary>
    protected override bool CanSetValidationAction {
      get {
        return false;
      }
    }



    /// <summary>
    /// Virtual method to transfer the public properties to the condition object.
    /// Must be overriden in derived classes to transfer the specialized properties.
    /// </summary>
    protected override void TransferProperties() {
      base.TransferProperties ();
			// The cast holds because CreateAction and CreateCondition always produce a
			// FieldSecurityValidatorAction and a FieldSecurityCondition.
			FieldSecurityCondition condition = (FieldSecurityCondition)fValidatorAction.Condition;
      condition.DetectSQLInjection = DetectSQLInjection;
      condition.SQLDetectionLevel = SQLDetectionLevel;
      condition.DetectScriptInjection = DetectScriptInjection;
      condition.HTMLTagMode = HTMLTagMode;
      condition.HTMLTags = HTMLTags;
      // Both communication modes must be copied too; otherwise the condition keeps its own
      // defaults and logs or blocks differently from what the validator shows.
      condition.ScriptCommunicationMode = ScriptCommunicationMode;
      condition.SQLCommunicationMode = SQLCommunicationMode;
    }

    #endregion
    #endregion


    #region Support methods for Attacks

    /// <summary>
    /// This method is called in User Interface Error Response to provide details about the data in the Validator
    /// to log. It returns a message that reports that it was called, the ClientID and UniqueID of this validator
    /// on top of the TrackMsg value supplied.
    /// </summary>
    /// <param name="pLocation"></param>
    /// <returns></returns>
    /// <remarks>
    /// Call this method from a Log error response to track down the data that the attack put into the system.
    /// pLocation should describe where in the code this was called from to make it easy to track down.
    /// 
    /// If the <see cref="AttackDetected">AttackDetected</see> is false, then no message will be produced.
    /// </remarks>
    public virtual void LogDataInfo ( string pLocation ) {
      // Does nothing when no attack was found in the last evaluation, so it can be called
      // unconditionally after saving data.
      if ( AttackDetected ) {
        string Msg = "Data from an attack stored or used due to the settings on the SQLCommunicationMode and ScriptCommunicationMode properties of [" + this.UniqueID + "].\n";
        Msg += "Use this notification to track down where the data was written to let you review the data further.\n\n";

        if ( SQLAttackResults != null ) {
          // Only error codes are logged, never the attacking text itself; pLocation is what points
          // to where the data was stored.
          Msg += "SQL injection attack error code: " + SQLAttackResults.ErrorCode + "\n";
        }
        if ( ScriptAttackResults != null ) {
          Msg += "Script injection attack error code: " + ScriptAttackResults.ErrorCode + "\n";
        }
        Msg += "Location: " + pLocation;


        TrackErrorArgs TrackErrorArgs = LogAndRespond.Current.GetTrackErrorArgs ( true );
        // Logging is forced on and responses are turned off, so this records where the data went
        // without triggering any response to the user.
        TrackErrorArgs.EnableLogging = true;
        TrackErrorArgs.NoResponses ();

        // The 0 is passed as the error code argument of TrackError.
        LogAndRespond.Current.TrackError ( this.Page, Msg, 0, TrackErrorArgs);
      }
    }

    #endregion
  }
}
