using System;
using System.ComponentModel;
using System.Web.UI;
using System.Text.RegularExpressions;
using GarlaNia.DES;


namespace GarlaNia.DES {
  /// <summary>
  /// This condition type evaluates the text of a TextBox against email address formats.
  /// It uses a Regular Expression to perform the work.
  /// 
  /// NOTE: This condition simply looks for a proper email format and determines if there is any
  /// extra text beyond the email address.  It does not do domain name checking.
  /// </summary>
  [Description ("Determines if a TextBox contains a valid email address format.")]
  public class EmailAddressCondition : RegexCondition {

    /// <summary>
    /// Allows you to plug into a third party email address validator.
    /// If assigned, it is called last when evaluating to see if the input is valid.
    /// </summary>
    [Category ("Condition"), Description ("Use this to hook up to a third party email address validator engine. Your method should process the EmailText passed in and return true if successful and false if not.")]
    public ExtendedEmailValidation OnEmailAddressValidate = null;

    /// <summary>
    /// Valid Constructor only sets the owner.
    /// </summary>
    public EmailAddressCondition () {
    }

    /// <summary>
    /// Valid Constructor only sets the owner.
    /// </summary>
    /// <param name="pOwner">The owner.  This is required to allow Javascript
    /// to be generated and support third party container controls.  Normally
    /// this is the Page that the validator appears on.  If you are using this
    /// class to dynamically generate code, this can be null.</param>
    public EmailAddressCondition (Control pOwner) : base (pOwner) {
    }
    

    /// <summary>
    /// Constructs a new condition with the specified control and its CssClass.
    /// The control must be on the page where the validator appears.
    /// </summary>
    /// <param name="pControlIDToEvaluate">The ID of the control for for this condition</param>
    public EmailAddressCondition (String pControlIDToEvaluate) : base (pControlIDToEvaluate) {
    }

    /// <summary>
    /// Constructs a new condition with the specified control and owner and its CssClass.
    /// </summary>
    /// <param name="pOwner">The owner.  This is required to allow Javascript
    /// to be generated and support third party container controls.  Normally
    /// this is the Page that the validator appears on.  If you are using this
    /// class to dynamically generate code, this can be null.</param>
    /// <param name="pControlIDToEvaluate">The ID of the control for the condition</param>
    public EmailAddressCondition (Control pOwner, String pControlIDToEvaluate) : base (pOwner, pControlIDToEvaluate) {
    }

    /// <summary>
    /// Constructs a new condition with the specified control and its CssClass.
    /// </summary>
    /// <param name="pOwner">The owner.  This is required to allow Javascript
    /// to be generated and support third party container controls.  Normally
    /// this is the Page that the validator appears on.  If you are using this
    /// class to dynamically generate code, this can be null.</param>
    /// <param name="pControlToEvaluate">The control for the condition</param>
    public EmailAddressCondition (Control pOwner, Control pControlToEvaluate) : base (pOwner, pControlToEvaluate) {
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
    /// <param name="pIgnoreBlankText">The value to assign to property <CODE>IgnoreBlankText</CODE></param>
    public EmailAddressCondition (Control pOwner, String pControlIDToEvaluate, bool pIgnoreBlankText) : base (pOwner, pControlIDToEvaluate) {
      IgnoreBlankText = pIgnoreBlankText;
    }

    /// <summary>
    /// Constructs a new condition with the specified control and its CssClass.
    /// </summary>
    /// <param name="pOwner">The owner.  This is required to allow Javascript
    /// to be generated and support third party container controls.  Normally
    /// this is the Page that the validator appears on.  If you are using this
    /// class to dynamically generate code, this can be null.</param>
    /// <param name="pControlToEvaluate">The control for the condition</param>
    /// <param name="pIgnoreBlankText">The value to assign to property <CODE>IgnoreBlankText</CODE></param>
    public EmailAddressCondition (Control pOwner, Control pControlToEvaluate, bool pIgnoreBlankText)
      : base (pOwner, pControlToEvaluate) {
      IgnoreBlankText = pIgnoreBlankText;
    }


    /// <summary>
    /// Not supported by this class.  Internally sets the regular expression that
    /// describes a valid email address format.
    /// </summary>
    [Browsable (false), EditorBrowsable (EditorBrowsableState.Never),	
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override String Expression { 
      // Delegates to the base setter, so trimming and cache clearing still apply.
      set {base.Expression = value;}
      get {return base.Expression;}
    }			

    /// <summary>
    /// Not supported by this class.  Internally sets the CaseInsensitive.
    /// </summary>
    [Browsable (false), EditorBrowsable (EditorBrowsableState.Never),	
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override bool CaseInsensitive {
				// This override assigns the field only and does not clear fPreparedRegex, unlike
				// the base setter. Callers that change the option after a Regex is built keep the
				// old one.
				set { fCaseInsensitive = value;}
				get { return fCaseInsensitive;}
		}

    /// <summary>
    /// Not supported by this class.  Internally sets multiline.
    /// </summary>
    [Browsable (false), EditorBrowsable (EditorBrowsableState.Never),	
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override bool Multiline {
      set { fMultiline = value;}
      get { return fMultiline;}
    }

    /// <summary>
    /// normally, the email address will only allow one complete address.
    /// When this is true, it allows additional characters after a full email
    /// address is added.
    /// </summary>
    [Category ("Condition-Less Used Properties"), DefaultValue(false),Description ("Normally the email address will only allow one complete address. When this is true, it allows additional characters after a full email address is added.")]
    public virtual bool AllowExtraText {
      set { fAllowExtraText = value;}
      get { return fAllowExtraText;}
    }

    /// <summary>
    /// Determines if multiple addresses are allowed.  If so, it must be
    /// separated by the delimiter.
    /// </summary>
    [Category ("Condition"), DefaultValue(false),Description ("Determines if the user can enter multiple email addresses, separated by the delimiter character defined in DelimiterCharacter and optionally followed by a space, when DelimiterAllowsSpaces is true.")]
    public virtual bool MultipleAddressesAllowed {
      set { fMultipleAddressesAllowed = value;}
      get { return fMultipleAddressesAllowed;}
    }

    /// <summary>
    /// When the above is true, this determines the delimiter as a string.
    /// Normally this is ";"
    /// </summary>
    [Category ("Condition"),DefaultValue(";"),Description ("When using MultipleAddressesAllowed, this is the delimiter between the addresses. It allows a single character, including a space.")]
    public virtual String DelimiterCharacter {
      set {
        // The delimiter must be exactly one character because it is escaped and inserted once into
        // the pattern, and the designer describes it as a single character.
        if (value.Length == 0 || value.Length > 1) {
          throw new System.ArgumentException("DelimiterCharacter property must be assigned to a single character.");
        }
        fDelimiterCharacter = value;
      }
      get { return fDelimiterCharacter;}
    }

    /// <summary>
    /// When using multiple addresses, this determines if the user can type as
    /// many spaces as they want between the delimiter and the next email address.
    /// </summary>
    [Category ("Condition"), Description ("When using MultipleAddressesAllowed, if the user can type one or more spaces after the delimiter, set this to true."), DefaultValue (false)]
    public virtual bool DelimiterAllowsSpaces {
      set {fDelimiterAllowsSpaces = value;}
      get {return fDelimiterAllowsSpaces;}
    }
 
    /// <summary>
    /// Adds features to globally storing the regex.
    /// </summary>
    protected override void PrepareBody() {
      // The default name depends on MultipleAddressesAllowed, so single- and multi-address
      // patterns are cached under separate Application entries. Other settings such as the
      // delimiter or AllowExtraText are not part of the name, so instances that differ only in
      // those share the first cached pattern.
      if (GlobalStorageName.Length == 0)
        GlobalStorageName = MultipleAddressesAllowed ? "DESMultiEmailAddressRegEx" : "DESEmailAddressRegEx";

      base.PrepareBody();
    }

    /// <summary>
    /// Clears the GlobalStorageName cache and ensures its being cleared from
    /// the global default names.
    /// </summary>
    public override void ClearGlobalStorageCache () {
      // This picks the same default name as PrepareBody so the entries it cached are the ones
      // removed.
      if (GlobalStorageName.Length == 0)
        GlobalStorageName = MultipleAddressesAllowed ? "DESMultiEmailAddressRegEx" : "DESEmailAddressRegEx";
      
      base.ClearGlobalStorageCache();
      // The name is reset to empty so the next PrepareBody picks the default name again from the
      // current MultipleAddressesAllowed.
      GlobalStorageName = "";
    }

    /// <summary>
    /// Calls the <CODE>PrepareProperties</CODE> method, if its assigned.
    /// Your PrepareProperties callback method should assign <CODE>Expression</CODE>
    /// and <CODE>CaseInsensitive</CODE>, if needed.
    /// </summary>
    public override void OnPrepareProperties () {
      base.OnPrepareProperties();
      // The built-in pattern is only used when the callback has not supplied an expression.
      if (Expression.Length == 0) {
        Expression = Globals.EmailAddressValidationRegEx;
        // With E as the global pattern, delimiter ";" and spaces allowed, the result is E + "(;[
        // ]*" + E' + ")*", where E' has its leading "^(" replaced by "(" so that only the start of
        // the whole text is anchored.
        if (MultipleAddressesAllowed) {
          // When spaces are not allowed, this stays empty and no space is permitted after the
          // delimiter.
          string sSpaces = "";
          if (DelimiterAllowsSpaces)
            sSpaces = "[ ]*";
          // just add it in for both, its a little more efficient.
          Expression += "(" + Regex.Escape(DelimiterCharacter) + sSpaces + Expression.Replace("^(", "(") + ")*";
        }

        // Without the trailing $, text after the last full address still matches.
        if (AllowExtraText == false)
          Expression += "$";
      }
      // These are forced off after the callback, so a callback cannot turn on case-insensitive or
      // multiline matching for this class.
      CaseInsensitive = false;
      Multiline = false;
    }

    /// <summary>
    /// When validating true, it can invoke a third party validation
    /// method.
    /// </summary>
    /// <returns></returns>
    public override int EvaluateCondition () {
      // The base result covers blank handling and the regex match. The external validator only
      // runs after the regex has already passed.
      int iResult = base.EvaluateCondition();
      
      // A Failed or Ignored result from the regex is returned unchanged without calling the hook.
      // The hook receives the raw control text, not a trimmed or split value.
      if (iResult == (int) ConditionalExpressions.BooleanEvaluationResult.Satisfied && OnEmailAddressValidate != null) {
        if (OnEmailAddressValidate (this, GetControlTextValue ()) == false)
          return (int) ConditionalExpressions.BooleanEvaluationResult.Failed;
        return (int) ConditionalExpressions.BooleanEvaluationResult.Satisfied;
      } else
        return iResult;
    }

    /// <summary>
    /// This class only uses controls that act like TextBoxes.
    /// </summary>
    /// <returns></returns>
    protected override Type GetControlToEvaluateConnectionType () {
      return typeof(GarlaNia.DES.TextBoxOnlyControlConnection);
    }

    /// <summary>
    /// Returns a string describing the "evaluation body", the portion
    /// unique to this evaluation type.
    /// </summary>
    /// <returns></returns>
    protected override string DescribeBody () {
      string sResult = DescribeControlToEvaluate ();

      sResult += " must be an email address.";
      return sResult;
    }

    /// <summary>
    /// Copies all the properties appearing in the source to this instance.
    /// </summary>
    /// <param name="pSource"></param>
    public override void CopyFrom (BaseCondition pSource) {
      base.CopyFrom (pSource);
      // The base CopyFrom already copies IgnoreBlankText, and this assigns it again. A source that
      // is not an EmailAddressCondition throws on these casts.
      IgnoreBlankText = ((EmailAddressCondition) pSource).IgnoreBlankText;
      OnEmailAddressValidate = ((EmailAddressCondition) pSource).OnEmailAddressValidate;
      AllowExtraText = ((EmailAddressCondition) pSource).AllowExtraText;
      MultipleAddressesAllowed = ((EmailAddressCondition) pSource).MultipleAddressesAllowed;
      // This goes through the setter, so a source delimiter that is not exactly one character
      // throws here.
      DelimiterCharacter = ((EmailAddressCondition) pSource).DelimiterCharacter;
      DelimiterAllowsSpaces = ((EmailAddressCondition) pSource).DelimiterAllowsSpaces;
    }

    /// <summary>
    /// The default is ";", which Regex.Escape leaves unchanged. A delimiter such as "." is escaped
    /// so it matches only a literal dot.
    /// </summary>
    protected String fDelimiterCharacter = ";";
    protected bool fAllowExtraText = false;
    protected bool fMultipleAddressesAllowed = false;
    protected bool fDelimiterAllowsSpaces = false;
  
	}

}
