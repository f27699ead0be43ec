using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using GarlaNia.DES;


namespace GarlaNia.DES {
  /// <summary>
  /// Delegate prototype needed for the <CODE>RegexCondition.PrepareProperties</CODE>, which
  /// can be called build <CODE>Regex.Expression</CODE>.
  /// It allows you to manually build the expression when the normal mechanism does not
  /// work or has performance concerns.
  /// </summary>
  public delegate void RegexPrepareProperties (RegexCondition pRegexCondition);

  /// <summary>
  /// The condition for comparing the text value of a selected control 
  /// using regular expressions that havve identical results on the server-side and client-side.
  /// Use the <CODE>Expression</CODE> property to define the regular expression.
  /// </summary>
  [
  Description ("Evaluates the textual value of a control against a Regular Expression defined in the Expressions property.")
  ]
  public class RegexCondition: BaseOneFieldCondition {
    
    /// <summary>
    /// Valid Constructor only sets the owner.
    /// </summary>
    public RegexCondition () {
    }

    /// <summary>
    /// Valid Constructor only sets the owner.
    /// </summary>
    /// <param name="pOwner">The owner.  This is required to allow Javascript
    /// to be generated and support third party container controls.  Normally
    /// this is the Page that the validator appears on.  If you are using this
    /// class to dynamically generate code, this can be null.</param>
    public RegexCondition (Control pOwner) : base (pOwner) {
    }
    
    /// <summary>
    /// Constructs a new condition with the specified control and its CssClass.
    /// The control must be on the page where the validator appears.
    /// </summary>
    /// <param name="pControlIDToEvaluate">The ID of the control for for this condition</param>
    public RegexCondition (String pControlIDToEvaluate) : base (pControlIDToEvaluate) {
    }

    /// <summary>
    /// Constructs a new condition with the specified control and owner and its CssClass.
    /// </summary>
    /// <param name="pOwner">The owner.  This is required to allow Javascript
    /// to be generated and support third party container controls.  Normally
    /// this is the Page that the validator appears on.  If you are using this
    /// class to dynamically generate code, this can be null.</param>
    /// <param name="pControlIDToEvaluate">The ID of the control for the condition</param>
    public RegexCondition (Control pOwner, String pControlIDToEvaluate) : base (pOwner, pControlIDToEvaluate) {
    }

    /// <summary>
    /// Constructs a new condition with the specified control and its CssClass.
    /// </summary>
    /// <param name="pOwner">The owner.  This is required to allow Javascript
    /// to be generated and support third party container controls.  Normally
    /// this is the Page that the validator appears on.  If you are using this
    /// class to dynamically generate code, this can be null.</param>
    /// <param name="pControlToEvaluate">The control for the condition</param>
    public RegexCondition (Control pOwner, Control pControlToEvaluate) : base (pOwner, pControlToEvaluate) {
    }

    /// <summary>
    /// Constructs a new condition with the specified control and its CssClass.
    /// The control must be on the page where the validator appears.
    /// </summary>
    /// <param name="pOwner">The owner.  This is required to allow Javascript
    /// to be generated and support third party container controls.  Normally
    /// this is the Page that the validator appears on.  If you are using this
    /// class to dynamically generate code, this can be null.</param>
    /// <param name="pControlIDToEvaluate">The ID of the control for for this condition</param>
    /// <param name="pExpression">The value to assign to property <CODE>Expression</CODE></param>
    public RegexCondition (Control pOwner, String pControlIDToEvaluate, String pExpression) : base (pOwner, pControlIDToEvaluate) {
      Expression = pExpression;
    }

    /// <summary>
    /// Constructs a new condition with the specified control and its CssClass.
    /// </summary>
    /// <param name="pOwner">The owner.  This is required to allow Javascript
    /// to be generated and support third party container controls.  Normally
    /// this is the Page that the validator appears on.  If you are using this
    /// class to dynamically generate code, this can be null.</param>
    /// <param name="pControlToEvaluate">The control for the condition</param>
    /// <param name="pExpression">The value to assign to property <CODE>Expression</CODE></param>
    public RegexCondition (Control pOwner, Control pControlToEvaluate, String pExpression) : base (pOwner, pControlToEvaluate) {
      Expression = pExpression;
    }

    /// <summary>
    /// Constructs a new condition with the specified control and its CssClass.
    /// The control must be on the page where the validator appears.
    /// </summary>
    /// <param name="pOwner">The owner.  This is required to allow Javascript
    /// to be generated and support third party container controls.  Normally
    /// this is the Page that the validator appears on.  If you are using this
    /// class to dynamically generate code, this can be null.</param>
    /// <param name="pControlIDToEvaluate">The ID of the control for for this condition</param>
    /// <param name="pExpression">The value to assign to property <CODE>Expression</CODE></param>
    /// <param name="pCaseInsensitive">The value to assign to property <CODE>CaseInsensitive</CODE></param>
    /// <param name="pMultiline">The value to assign to property <CODE>Multiline</CODE></param>
    public RegexCondition (Control pOwner, String pControlIDToEvaluate, 
     String pExpression, bool pCaseInsensitive, bool pMultiline) 
     : base (pOwner, pControlIDToEvaluate) {
      Expression = pExpression;
      CaseInsensitive = pCaseInsensitive;
      Multiline = pMultiline;
    }

    /// <summary>
    /// Constructs a new condition with the specified control and its CssClass.
    /// </summary>
    /// <param name="pOwner">The owner.  This is required to allow Javascript
    /// to be generated and support third party container controls.  Normally
    /// this is the Page that the validator appears on.  If you are using this
    /// class to dynamically generate code, this can be null.</param>
    /// <param name="pControlToEvaluate">The control for the condition</param>
    /// <param name="pExpression">The value to assign to property <CODE>Expression</CODE></param>
    /// <param name="pCaseInsensitive">The value to assign to property <CODE>CaseInsensitive</CODE></param>
    /// <param name="pMultiline">The value to assign to property <CODE>Multiline</CODE></param>
    public RegexCondition (Control pOwner, Control pControlToEvaluate, String pExpression,
     bool pCaseInsensitive, bool pMultiline)
      : base (pOwner, pControlToEvaluate) {
      Expression = pExpression;
      CaseInsensitive = pCaseInsensitive;
      Multiline = pMultiline;
    }


    /// <summary>
    /// The Regular Expression that is valid for both JavaScript and .Net RegEx parsers.
    /// </summary>
    [Category ("Condition"),DefaultValue (""), Description ("The Regular Expression that is valid for both JavaScript and .Net RegEx parsers.")]
    [Editor (typeof (RegExpressionTypeEditor), typeof (System.Drawing.Design.UITypeEditor))]
    public virtual String Expression { 
      // Changing the expression drops the cached Regex so it is rebuilt with the new pattern. The
      // value is trimmed, so leading or trailing whitespace in a pattern is lost. Null throws.
      set {fExpression = value.Trim (); fPreparedRegex = null;}
      get {return fExpression;}
    }			

    /// <summary>
    /// Determines if the expression is matched case insensitive or not. When true, its
    /// case insensitive.
    /// </summary>
    [Category ("Condition"), DefaultValue(true),Description ("Determines if the expression is matched case insensitive or not. When true, it's case insensitive.")]
    public virtual bool CaseInsensitive {
				// Each option is part of the compiled Regex, so changing it drops the cache.
				set { fCaseInsensitive = value; fPreparedRegex = null;}
				get { return fCaseInsensitive;}
		}

    /// <summary>
    /// Changes the meaning of ^ and $ so they match at the beginning
    /// and end, respectively, of any line, and not just the beginning and end 
    /// of the entire string.
    /// </summary>
    [Category ("Condition"), DefaultValue(false),Description ("Changes the meaning of ^ and $ so they match at the beginning and end, respectively, of any line, and not just the beginning and end of the entire string.")]
    public virtual bool Multiline {
      set { fMultiline = value;  fPreparedRegex = null;}
      get { return fMultiline;}
    }

    /// <summary>
    /// Determines how the condition operates when the text is blank.  When
    /// true, the condition cannot evaluate.  When false, the condition
    /// evaluates as 'failed'.
    /// </summary>
    [Category ("Condition"), DefaultValue(true),Description ("Determines how the condition operates when the text is blank. When true, the condition cannot evaluate. When false, the condition evaluates as 'failed'.")]
		public virtual bool IgnoreBlankText {
			set {fIgnoreBlankText = value;}
			get {return fIgnoreBlankText;}
		}

    /// <summary>
    /// If the Expression does not change for the duration of this application, you can
    /// set this to cache a behind-the-scenes Regex object in the Application collection
    /// to avoid parsing the regex expression each request.
    /// </summary>
    [Category ("Behavior"), DefaultValue("")]
    [Description ("If the properties that determine the condition do not change for the duration of this application, you can set this to a name that will cache the behind-the-scenes Regex object in the Application collection. It will improve performance.")]
    public virtual string GlobalStorageName { 
      set { fGlobalStorageName = value;}
      get { return fGlobalStorageName;}
    }

    /// <summary>
    /// This can be assigned to a method to provide the code to assign properties
    /// during PrepareBody, except that this assignment is governed by the
    /// <CODE>GlobalStorageName</CODE> property behavior. If 
    /// <CODE>GlobalStorageName</CODE> finds a value in the HttpApplication 
    /// collection, this is NOT called.
    /// </summary>
    [Category ("Behavior"),
    Description ("Called to allow you to assign properties their values. Generally its used when using the GlobalStorageName property to let you do the work to build the expression only once."),
    DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden),
    Browsable (false)]
    public virtual RegexPrepareProperties PrepareProperties { 
      set {fPrepareProperties = value;}
      get {return fPrepareProperties;}
    }

    /// <summary>
    /// The name of the function in Validation.js evaluates an instance of
    /// this condition type.
    /// </summary>
    protected override string EvalFunctionName {
      get {return "DES_EvalRegexCond";}
    }

    /// <summary>
    /// When true, the condition is "licensed, configured and configured properly" and
    /// should generate javascript. To be "configured properly", the Expression
    /// must be assigned.
    /// </summary>
    protected virtual bool CanEvaluateNeedsExpressionAssigned {
      get { return true;}
    }

    /// <summary>
    /// Returns the normal product license.
    /// </summary>
    protected internal override int ProductLicense {
      get{return 1;}
    }

    /// <summary>
    /// Overrides CanEvaluate to return false if Expression is not assigned.
    /// </summary>
    /// <returns></returns>
    public override bool CanEvaluate () {
      // When CanEvaluateNeedsExpressionAssigned is true, an empty Expression makes the condition
      // unable to evaluate, which prevents an empty pattern from matching every text.
      return base.CanEvaluate () && 
       (!CanEvaluateNeedsExpressionAssigned || Expression.Length > 0);
    }

    /// <summary>
    /// Adds functionality to assign properties if not done using Global Strategies.
    /// </summary>
    protected override void PrepareBody() {
      base.PrepareBody();
      // This runs only when no Regex is prepared yet. After the first preparation in this
      // instance, later calls do nothing.
      if (fPreparedRegex == null) {
        // An empty GlobalStorageName means no application-wide caching: PrepareProperties runs
        // again on each new instance.
        if (GlobalStorageName.Length > 0) {
          // Look for the name, and if not present, add it in a thread-safe lock
          if (HttpContext.Current.Application[GlobalStorageName] != null) {
            // Work is already done, grab Expression and PreparedRegex from the application data.
            Expression = (string) HttpContext.Current.Application [GlobalStorageName];
            // Two Application entries are used. One is the pattern text, stored under the name,
            // and the other is the Regex, under the name plus "_RE". The pattern text is assigned
            // first because assigning Expression clears fPreparedRegex.
            fPreparedRegex = (System.Text.RegularExpressions.Regex) 
              HttpContext.Current.Application[GlobalStorageName + "_RE"];
            return;
          }

          // The lock is on the type, so all RegexCondition instances, subclasses included,
          // serialize the first build. The entry is checked again inside the lock because another
          // request may have added it while this one waited.
          lock (typeof (RegexCondition)) {

            // We need to perform work, since it could have been done while we were
            // waiting for the lock....
            if (HttpContext.Current.Application[GlobalStorageName] == null) {

              // The callback must run before the expression is stored, so the stored text is the
              // one it built.
              OnPrepareProperties();
              // Application.Add stores the pattern text under GlobalStorageName. The Regex is
              // built and stored under the name plus "_RE" only after this line.
              HttpContext.Current.Application.Add (GlobalStorageName, Expression);

              // store the prepared Regex info in the application data
              fPreparedRegex = GetRegex (true);

              // This Regex is built with RegexOptions.Compiled. It is kept for the life of the
              // application, or until ClearGlobalStorageCache removes it.
              HttpContext.Current.Application.Add (GlobalStorageName + "_RE", fPreparedRegex);

            } else {
              // Work is already done, grab Expression and PreparedRegex from the application data.
              Expression = (string) HttpContext.Current.Application [GlobalStorageName];
              fPreparedRegex = (System.Text.RegularExpressions.Regex) 
                HttpContext.Current.Application[GlobalStorageName + "_RE"];
              return;
            }

          }
        } else {
          // No optimization has been suggested, we're doing work...
          OnPrepareProperties ();
        }
      }
    }

    /// <summary>
    /// Calls the <CODE>PrepareProperties</CODE> method, if its assigned.
    /// Your PrepareProperties callback method should assign <CODE>Expression</CODE>
    /// and <CODE>CaseInsensitive</CODE>, if needed.
    /// </summary>
    public virtual void OnPrepareProperties () {
      
      if (PrepareProperties != null)
        PrepareProperties (this);
    }
    /// <summary>
    /// Creates an instance of the Regex class.
    /// </summary>
    /// <returns>the regex class</returns>
    protected virtual System.Text.RegularExpressions.Regex GetRegex (bool pCompiled) {
		  // Retrieving or creating regular object which holds results is too much
		  // overhead for each validation. However, the other inefficiency of being
      // created, when we know that the properties do not change for this request.
      if (fPreparedRegex == null) {
        // The options start from None on every build, so a flag that has been turned off does not
        // linger.
        System.Text.RegularExpressions.RegexOptions eOptions = System.Text.RegularExpressions.RegexOptions.None;
        // IgnoreCase is assigned here, not OR-ed in, which is fine because the options are still
        // None at this point. The OR for Multiline and Compiled depends on this line coming first.
        if (CaseInsensitive) 
          eOptions = RegexOptions.IgnoreCase;
        if (Multiline)
          eOptions |= RegexOptions.Multiline;
        if (pCompiled)
          eOptions |= RegexOptions.Compiled;
        // The pattern is not anchored unless the expression itself contains ^ or $, so a match
        // anywhere in the text satisfies the condition. An invalid pattern throws
        // ArgumentException here.
        fPreparedRegex = new System.Text.RegularExpressions.Regex (Expression, eOptions);
      }
      return fPreparedRegex;
    }

    /// <summary>
    /// Clears the value of the global storage, forcing the expression to be rebuilt.
    /// </summary>
    public virtual void ClearGlobalStorageCache () {
      if (GlobalStorageName.Length > 0) {
        // Both Application entries are removed. Instances that already hold fPreparedRegex keep
        // using it until they are recreated.
        HttpContext.Current.Application.Remove (GlobalStorageName);
        HttpContext.Current.Application.Remove (GlobalStorageName + "_RE");
      }
    }

    /// <summary>
    /// This evaluates against a RegEx expression.  It returns false if the control
    /// value doesn't match.
    /// </summary>  
    /// <returns></returns>
		public override int EvaluateCondition () {
      string sText = GetControlTextValue();
      // Only exactly empty text is treated as blank. Whitespace-only text goes on to the regex.
      if (sText == "") {
        if (IgnoreBlankText == false)
          return (int) ConditionalExpressions.BooleanEvaluationResult.Failed;
        else 
          return (int) ConditionalExpressions.BooleanEvaluationResult.Ignored;
      }

      // The non-compiled option is passed here, but an fPreparedRegex set by PrepareBody is
      // returned as it is, so the compiled instance from global storage is reused.
      System.Text.RegularExpressions.Regex oRequiredCharsRegex = GetRegex (false);
      
      if (!oRequiredCharsRegex.IsMatch(sText))
        return (int) ConditionalExpressions.BooleanEvaluationResult.Failed;

      return (int) ConditionalExpressions.BooleanEvaluationResult.Satisfied;
		}

    /// <summary>
    /// Called to allow the class to register its properties with the ScriptBuilder.
    /// This asserts that the standard ones are done and then asks ScriptBuilder to
    /// generate numeric record that holds CaseInsensitive and Multiline information.
    /// </summary>
    /// <param name="pScriptBuilder">The ScriptBuilder object being assigned he properties.
    /// </param>
    /// <returns></returns>
    protected override void DefineProperties (ScriptBuilder pScriptBuilder) {
      base.DefineProperties(pScriptBuilder);

      // The same pattern text goes to the client, which is why it must parse the same way in
      // JavaScript and .NET.
      pScriptBuilder.RegisterValue ("Expr", Expression);
      
      // Flags use JavaScript letters: for example, CaseInsensitive plus Multiline gives "im", only
      // Multiline gives "m", and neither gives "".
      string sFlags = "";
      if (CaseInsensitive)
        sFlags = "i";

      if (Multiline)
        sFlags += "m";

      pScriptBuilder.RegisterValue ("Flags", sFlags);
      // The client receives -1 when blank text is ignored and 0 when blank text fails.
      pScriptBuilder.RegisterValue ("IBT", IgnoreBlankText ? -1 : 0);
    }

    /// <summary>
    /// Returns a string describing the "evaluation body", the portion
    /// unique to this evaluation type.
    /// </summary>
    /// <returns></returns>
    protected override string DescribeBody () {
      // If the expression equals one of the configured named patterns exactly, the description
      // shows that pattern's name instead of the raw regex. This is an ordinal string comparison
      // on the trimmed expression.
      NameValueCollection oRegExCol = Globals.Config.RegExPatterns;

      for (int nPtr=0; nPtr < oRegExCol.Count; nPtr++) {
        String sPattern = oRegExCol[nPtr].ToString ();
        // The first match wins, so with duplicate patterns the earlier key gives the name.
        if (fExpression == sPattern) {
          return DescribeControlToEvaluate () + " is " + oRegExCol.Keys [nPtr];
        }
      }
      return DescribeControlToEvaluate () + " matches this expression: " + fExpression;
    }

    /// <summary>
    /// Copies all the properties appearing in the source to this instance.
    /// </summary>
    /// <param name="pSource"></param>
    public override void CopyFrom (BaseCondition pSource) {
      base.CopyFrom (pSource);
      // A source that is not a RegexCondition throws an InvalidCastException on this cast. Setting
      // Expression also resets the prepared Regex.
      Expression = ((RegexCondition) pSource).Expression;
      CaseInsensitive = ((RegexCondition) pSource).CaseInsensitive;
      Multiline = ((RegexCondition) pSource).Multiline;
      IgnoreBlankText = ((RegexCondition) pSource).IgnoreBlankText;
      GlobalStorageName = ((RegexCondition) pSource).GlobalStorageName;
      PrepareProperties = ((RegexCondition) pSource).PrepareProperties;
    }

    protected bool fMultiline = false;
    protected string fExpression = "";
    protected bool fCaseInsensitive = true;
    protected bool fIgnoreBlankText = true;
    
    protected string fGlobalStorageName = "";
    protected RegexPrepareProperties fPrepareProperties;
    /// <summary>
    /// This is shared with the Regex stored in the Application collection when global storage is
    /// used, so the Regex must not be changed per request.
    /// </summary>
    protected Regex fPreparedRegex = null; // once its prepared, this avoids intense
                                           // overhead.  
  
	}

}
