namespace GarlaNia.DES {
  using System;
  using System.Data;
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.HtmlControls;
  using System.Drawing.Design;
  using System.Web.UI.WebControls;
  using System.ComponentModel;
  using System.ComponentModel.Design;
  using GarlaNia.DES.Security;

  /// <summary>
  /// Condition that detects Security issues such as SQL injection strings and Script injection.
  /// </summary>
  public class FieldSecurityCondition : BaseOneFieldCondition {

    #region Properties and Variables

    /// <summary>
    /// Used to indicate if SQL Injection errors are reported to the user, to the LogAndRespond engine or both.
    /// Defaults to Normal.  The settings of NoLogging and NoResponses lets you use the validator in unique ways that 
    /// are not about stopping attacks.
    /// </summary>
    // v4.0
    [Description ( "Used to indicate if SQL Injection errors are reported to the user, to the LogAndRespond engine or both. The settings of NoLogging and NoResponse let you use the validator in some unique ways that are not about stopping attacks." ),
    DefaultValue (CommunicationMode.Normal ),
    Category("Behavior")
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
    /// Used to indicate if Script Injection errors are reported to the user, the LogAndRespond engine or both.
    /// Defaults to Normal.  The settings of NoLogging and NoResponses lets you use the validator in unique ways that 
    /// are not about stopping attacks.
    /// </summary>
    // v4.0
    [Description ( "Used to indicate if Script Injection errors are reported to the user, to the LogAndRespond engine or both. The settings of NoLogging and NoResponse let you use the validator in some unique ways that are not about stopping attacks." ),
    DefaultValue (CommunicationMode.Normal ),
    Category("Behavior")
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
    /// Use this to detect SQL Injection attacks.
    /// Defaults to true.
    /// </summary>
    [Description ( "Use this to detect SQL Injection attacks." ), 
    DefaultValue ( true ),
    Category("Condition")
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
    Category("Condition")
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
    Category("Condition")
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
    Category("Condition")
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
    Category("Condition")
    ]
    public virtual string HTMLTags {
      get {
        return fHTMLTags;
      }
      set {
        // Lowercased when stored so tag comparisons need not consider case; a null value throws
        // NullReferenceException.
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
        return fSQLAttackResults;
      }
    }
    protected AttackResults fSQLAttackResults;


    /// <summary>
    /// Returns the results of the Script injection attack, for use in scripting an error message.
    /// Null means no Script attack and a valid field.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public AttackResults ScriptAttackResults {
      get {
        return fScriptAttackResults;
      }
    }
    protected AttackResults fScriptAttackResults;

    #endregion

    #region Constructors

    /// <summary>
    /// Constructs the class
    /// </summary>
    public FieldSecurityCondition() {
      // Every constructor registers the new instance with PageSecurityCondition, so a constructor
      // added later must make the same call.
      PageSecurityCondition.RegisterSecurityCondition(this);
    }

    /// <summary>
    /// Constructs the class
    /// </summary>
    public FieldSecurityCondition ( Control pOwner ) : base ( pOwner ) {
      PageSecurityCondition.RegisterSecurityCondition(this);
    }

    public FieldSecurityCondition ( Control pOwner, 
      string pControlIDToEvaluate, 
      bool pDetectSQLInjection, SQLDetectionLevel pSQLDetectionLevel,
      bool pDetectScriptInjection, HTMLTagMode pHTMLTagMode, 
      string pHTMLTags) : base ( pOwner, pControlIDToEvaluate ) {
      DetectSQLInjection = pDetectSQLInjection;
      SQLDetectionLevel = pSQLDetectionLevel;
      DetectScriptInjection = pDetectScriptInjection;
      HTMLTagMode = pHTMLTagMode;
      // The HTMLTags setter lowercases the value and calls ToLower on it, so passing null throws
      // NullReferenceException.
      HTMLTags = pHTMLTags;

      PageSecurityCondition.RegisterSecurityCondition(this);

    }

    #endregion

    #region Abstract Methods

    #region PublicProperties

    //================================================================================
    // Must be v4.0

    protected internal override int ProductLicense {
      get {
        return 5;
      }
    }

    #endregion

    #region PublicMethods


    /// <summary>
    /// Called in Validate() to determine if the condition evaluates.
    /// It may raise an exception based on the validity of <see cref="ControlToEvaluate">ControlToEvaluate</see>.
    /// </summary>
    /// <returns>
    /// <para>ConditionResult.True       - the condition worked and was true</para>
    /// <para>ConditionResult.False      - the condition worked and was false</para>
    /// <para>ConditionResult.N_A        - the validator's validation will return a true result no matter what.</para>
    /// </returns>
    public override int EvaluateCondition() {
      // Trimming is switched off before reading the text so leading and trailing whitespace stays
      // part of the input passed to the detectors.
      Trim = false;
      string Text = GetControlTextValue ();

      // Both results are cleared on every evaluation so values from an earlier evaluation never
      // survive; they stay null unless this run finds an attack.
      fSQLAttackResults = null;
      fScriptAttackResults = null;

      if ( DetectSQLInjection ) {
        fSQLAttackResults = Security.Globals.FindSQLInjection ( Text, SQLDetectionLevel );
        if ( fSQLAttackResults != null ) {
          // NoLogging fails the field as soon as an attack is found and skips tracking, so nothing
          // is sent to LogAndRespond.
          if ( SQLCommunicationMode == CommunicationMode.NoLogging )
            return (int)ConditionResult.False;

          // With MinorErrorsShowErrorMsg a non-severe attack only shows the error message without
          // tracking; a severe one falls through to be tracked and still fails.
          if ( SQLCommunicationMode == CommunicationMode.MinorErrorsShowErrorMsg &&
            !fSQLAttackResults.Severe )
            return (int)ConditionResult.False;

          TrackAttackArgs TrackAttackArgs = LogAndRespond.Current.GetTrackAttackArgs (true);

          // NoResponse always suppresses responses; MinorErrorsNoResponse suppresses them only for
          // non-severe attacks, so severe attacks still get the normal response and fail.
          bool DoNotShowResponse = SQLCommunicationMode == CommunicationMode.NoResponse ||
            (SQLCommunicationMode == CommunicationMode.MinorErrorsNoResponse && !fSQLAttackResults.Severe);
          if ( DoNotShowResponse )
            TrackAttackArgs.NoResponses ();

          // The attack is tracked before deciding the result, so it is logged even when the field
          // is then accepted as valid.
          PageSecurityValidator.TrackAttack ( new AttackDetails ( AttackType.SQLInjection, AttackInputType.Field,
            ControlToEvaluate.ClientID,
            Text, fSQLAttackResults ), TrackAttackArgs );
          if ( DoNotShowResponse )
            return (int)ConditionResult.True; // this is about logging, not preventing an attack, so allow it as valid.

          return (int)ConditionResult.False;
        }
      }
      // Script detection runs only when no SQL attack was found, because every SQL detection path
      // above returns; a field with both attacks reports only the SQL one.
      if ( DetectScriptInjection ) {
        fScriptAttackResults = Security.Globals.FindScriptInjection(Text, HTMLTagMode, HTMLTags);
        if ( fScriptAttackResults != null ) {
          // Same rules as the SQL branch, applied with ScriptCommunicationMode and the script
          // results.
          if ( ScriptCommunicationMode == CommunicationMode.NoLogging )
            return (int)ConditionResult.False;

          if ( ScriptCommunicationMode == CommunicationMode.MinorErrorsShowErrorMsg &&
            !fScriptAttackResults.Severe )
            return (int)ConditionResult.False;

          TrackAttackArgs TrackAttackArgs = LogAndRespond.Current.GetTrackAttackArgs (true);

          bool DoNotShowResponse = ScriptCommunicationMode == CommunicationMode.NoResponse ||
            (ScriptCommunicationMode == CommunicationMode.MinorErrorsNoResponse && !fScriptAttackResults.Severe);
          if ( DoNotShowResponse )
            TrackAttackArgs.NoResponses ();

          PageSecurityValidator.TrackAttack ( new AttackDetails ( AttackType.ScriptInjection, 
            AttackInputType.Field,
            ControlToEvaluate.ClientID,
            Text, fScriptAttackResults ), TrackAttackArgs );
          if ( DoNotShowResponse )
            return (int)ConditionResult.True; // this is about logging, not preventing an attack, so allow it as valid.

          return (int)ConditionResult.False;
        }
      }
      // Reached when detection is off or nothing was found, so the field is valid and both attack
      // results are null.
      return (int)ConditionResult.True;
    }
    #endregion

    #region ProtectedMethods


    /// <summary>
    /// Description of the body of the condition
    /// </summary>
    /// <returns></returns>
    protected override string DescribeBody() {
      // Builds text such as "Detect SQL Injection, Script Injection", or "Detection is OFF" when
      // both flags are false.
      string results = "";
      if ( fDetectSQLInjection ) {
        results += "SQL Injection";
      }
      if ( fDetectScriptInjection ) {
        if ( results.Length > 0 )
          results += ", ";
        results += "Script Injection";
      }
      if ( results.Length > 0 ) {
        results = "Detect " + results;
      } else {
        results = "Detection is OFF";
      }

      return results;
    }

    #endregion

    #endregion

    #region Maintenance Methods

    #region PublicMethods

    /// <summary>
    /// Copy all properties and members over from source object.
    /// </summary>
    /// <param name="pSource"></param>
    public override void CopyFrom ( BaseCondition pSource ) {
      base.CopyFrom (pSource);
      // Each line casts pSource; a source that is not a FieldSecurityCondition throws after the
      // base properties have already been copied.
      DetectSQLInjection = ((FieldSecurityCondition)pSource).DetectSQLInjection;
      SQLDetectionLevel = ((FieldSecurityCondition)pSource).SQLDetectionLevel;
      DetectScriptInjection = ((FieldSecurityCondition)pSource).DetectScriptInjection;
      HTMLTagMode = ((FieldSecurityCondition)pSource).HTMLTagMode;
      HTMLTags = ((FieldSecurityCondition)pSource).HTMLTags;
      ScriptCommunicationMode = ((FieldSecurityCondition)pSource).ScriptCommunicationMode;
      SQLCommunicationMode = ((FieldSecurityCondition)pSource).SQLCommunicationMode;
    }

    /// <summary>
    /// Detection runs only on the server, so this condition never produces client-side script.
    /// </summary>
    public override bool CanEnableClientScript() {
      return false;
    }

    #endregion
    #endregion
  }

}
