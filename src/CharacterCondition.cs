using System;
using System.ComponentModel;
using System.Web.UI;

namespace GarlaNia.DES {
  /// <summary>
  /// Confirms the control being evaluated contains only letters, digits, spaces or enter in its text.
  /// </summary>
  [Description("Confirms that a TextBox contains a specific set of characters, defined in the LettersUppercase, LettersLowercase, Digits, Space, Enter, and OtherCharacters properties.")]
  public class CharacterCondition : RegexCondition, ICharacterSetProperties {
/// <summary>
/// String containing the most common diacritic letters.
/// </summary>
    public const String cDiacriticLetters = "âäàáåÄÅæÆçÇêëèéÉƒïîìíñÑôöòóÖûùüúÜÿ";
/// <summary>
/// String containing the most common diacritic letters.
/// </summary>
    public const String cUnicodeDiacriticLetters = "ÀÁÂÃÄÅÆÇÈÉÊËÌÍÎÏÐÑÒÓÔÕÖØÙÚÛÜÝÞßàáâãäåæçèéêëìíîïðñòóôõöøùúûüýþÿ";
/// <summary>
/// String containing the standard punctuation characters.
/// </summary>
    public const String cPunctuation = ".,!?'\"-;:";
/// <summary>
/// String containing the most common symbol characters.
/// </summary>
    public const String cVariousSymbols = "_@#^&*~`¿¿¡\\/|¦§©®´";
/// <summary>
/// String containing the most common enclosure symbol characters.
/// </summary>
    public const String cEnclosureSymbols = "()[]{}";
/// <summary>
/// String containing the most common math symbol characters.
/// </summary>
    public const String cMathSymbols = "+-*/=()<>.%±×÷÷";
/// <summary>
/// String containing the most common currency symbol characters.
/// </summary>
    public const String cCurrencySymbols = "$¥¢£¤¥";

    #region Variables
    /// <summary>
    /// Each flag adds one group of characters to the generated regex in OnPrepareProperties. All
    /// false with an empty OtherCharacters is rejected by ValidateProperties.
    /// </summary>
    protected bool fLettersUppercase = false;
    protected bool fLettersLowercase = false;
    protected bool fDiacriticLetters = false;
    protected bool fPunctuation = false;
    protected bool fVariousSymbols = false;
    protected bool fEnclosureSymbols = false;
    protected bool fMathSymbols = false;
    protected bool fCurrencySymbols = false;
    protected bool fDigits = false;
    protected bool fSpace = false;
    protected bool fEnter = false;
    protected String fOtherCharacters = "";
    /// <summary>
    /// When true, the generated character class is negated with ^, so the listed characters become
    /// the forbidden ones.
    /// </summary>
    protected bool fExclude = false;

    #endregion this is all the Variables
    //=======================
    #region Creation

    /// <summary>
    /// Creates an unitialized instance.
    /// </summary>
    public CharacterCondition() : base() { }
    /// <summary>
    /// Creates an instance that can be bound using the DataBindings.
    /// </summary>
    /// <param name="pOwner">Specifies the DES object that owns this, which is either a Validator or other ConAgg.Condition. Pass null to create it as a stand alone condition.</param>
    public CharacterCondition(Control pOwner)
      : base(pOwner) { }
    /// <summary>
    /// Creates an initialized instance and can be bound using the DataBindings.
    /// </summary>
    /// <param name="pOwner">Specifies the DES object that owns this, which is either a Validator or other ConAgg.Condition. Pass null to create it as a stand alone condition.</param>
    /// <param name="pControlIDToEvaluate">Specifies the ID of the control to be evaluated.</param>
    public CharacterCondition(Control pOwner, String pControlIDToEvaluate)
      : base(pOwner, pControlIDToEvaluate) { }

    /// <summary>
    /// Creates an initialized instance and can be bound using the DataBindings.
    /// </summary>
    /// <param name="pOwner">Specifies the DES object that owns this, which is either a Validator or other ConAgg.Condition. Pass null to create it as a stand alone condition.</param>
    /// <param name="pControlToEvaluate">Specifies the control to be evaluated.</param>
    public CharacterCondition(Control pOwner, Control pControlToEvaluate)
      : base(pOwner, pControlToEvaluate) { }

    /// <summary>
    /// Creates an initialized instance and can be bound using the DataBindings.
    /// </summary>
    /// <param name="pOwner">Specifies the DES object that owns this, which is either a Validator or other ConAgg.Condition. Pass null to create it as a stand alone condition.</param>
    /// <param name="pControlIDToEvaluate">Specifies the ID of the control to be evaluated.</param>
    /// <param name="pLettersUppercase">Specifies if all uppercase letters are included.</param>
    /// <param name="pLettersLowercase">Specifies if all lowercase letters are included.</param>
    /// <param name="pDigits">Specifies if all digits are included.</param>
    /// <param name="pSpace">Specifies if the space character is included.</param>
    /// <param name="pEnter">Specifies if the Enter character is included.</param>
    /// <param name="pOtherCharacters">Enter a set of characters that are valid. Do not enter any characters already defined with the other booleans.</param>
    public CharacterCondition(Control pOwner, String pControlIDToEvaluate, bool pLettersUppercase, bool pLettersLowercase, bool pDigits, bool pSpace, bool pEnter, String pOtherCharacters)
      : base(pOwner, pControlIDToEvaluate) {
      LettersUppercase = pLettersUppercase;
      LettersLowercase = pLettersLowercase;
      Digits = pDigits;
      Space = pSpace;
      Enter = pEnter;
      // A null argument keeps the empty default, which ValidateProperties and DescribeBody rely on
      // when they read .Length.
      if (pOtherCharacters != null) {
        OtherCharacters = pOtherCharacters;
      }
    }

    /// <summary>
    /// Creates an initialized instance and can be bound using the DataBindings.
    /// </summary>
    /// <param name="pOwner">Specifies the DES object that owns this, which is either a Validator or other ConAgg.Condition. Pass null to create it as a stand alone condition.</param>
    /// <param name="pControlToEvaluate">Specifies the control to be evaluated.</param>
    /// <param name="pLettersUppercase">Specifies if all uppercase letters are included.</param>
    /// <param name="pLettersLowercase">Specifies if all lowercase letters are included.</param>
    /// <param name="pDigits">Specifies if all digits are included.</param>
    /// <param name="pSpace">Specifies if the space character is included.</param>
    /// <param name="pEnter">Specifies if the Enter character is included.</param>
    /// <param name="pOtherCharacters">Enter a set of characters that are valid. Do not enter any characters already defined with the other booleans.</param>
    public CharacterCondition(Control pOwner, Control pControlToEvaluate, bool pLettersUppercase, bool pLettersLowercase, bool pDigits, bool pSpace, bool pEnter, String pOtherCharacters)
      : base(pOwner, pControlToEvaluate) {
      LettersUppercase = pLettersUppercase;
      LettersLowercase = pLettersLowercase;
      Digits = pDigits;
      Space = pSpace;
      Enter = pEnter;
      // A null argument keeps the existing value rather than storing null.
      if (pOtherCharacters != null) {
        OtherCharacters = pOtherCharacters;
      }
    }

    #endregion Creation
    #region Properties =========
    /// <summary>
    /// Determines if all uppercase letters are included in the set of characters.
    /// </summary>
    [Category("Condition")]
    [Description("Determines if all uppercase letters are included in the set of characters.")]
    [DefaultValue(false)]
    public virtual bool LettersUppercase {
      get { return fLettersUppercase; }
      set { fLettersUppercase = value; }
    }
    /// <summary>
    /// Determines if all lowercase letters are included in the set of characters.
    /// </summary>
    [Category("Condition")]
    [Description("Determines if all lowercase letters are included in the set of characters.")]
    [DefaultValue(false)]
    public virtual bool LettersLowercase {
      get { return fLettersLowercase; }
      set { fLettersLowercase = value; }
    }
    /// <summary>
    /// Determines if the diacritic letters are included in the set of characters. Examples of diacritics: â ë ì Ö Ü æ ñ
    /// </summary>
    [Category("Condition")]
    [Description("Determines if the diacritic letters are included in the set of characters. Examples of diacritics: â ë ì Ö Ü æ ñ")]
    [DefaultValue(false)]
    public virtual bool DiacriticLetters {
      get { return fDiacriticLetters; }
      set { fDiacriticLetters = value; }
    }
    /// <summary>
    /// Determines if the standard punctuation characters are included in the set of characters. They are: period, comma, exclamation point, question mark, single quote, double quote, dash, semicolon, colon.
    /// </summary>
    [Category("Condition")]
    [Description("Determines if the standard punctuation characters are included in the set of characters. They are: period, comma, exclamation point, question mark, single quote, double quote, dash, semicolon, colon.")]
    [DefaultValue(false)]
    public virtual bool Punctuation {
      get { return fPunctuation; }
      set { fPunctuation = value; }
    }
    /// <summary>
    /// Determines if various symbol characters are included in the set of characters. They are: _ @ # ^ &amp; * ~ ` ¿ ¡ \ / | ¦ § © ® ´
    /// </summary>
    [Category("Condition")]
    [Description("Determines if various symbol characters are included in the set of characters. They are: _ @ # ^ & * ~ ` ¿ ¡ \\ / | ¦ § © ® ´")]
    [DefaultValue(false)]
    public virtual bool VariousSymbols {
      get { return fVariousSymbols; }
      set { fVariousSymbols = value; }
    }
    /// <summary>
    /// Determines if enclosure symbol characters are included in the set of characters. They are: ( ) [ ] { }
    /// </summary>
    [Category("Condition")]
    [Description("Determines if enclosure symbol characters are included in the set of characters. They are: ( ) [ ] { }")]
    [DefaultValue(false)]
    public virtual bool EnclosureSymbols {
      get { return fEnclosureSymbols; }
      set { fEnclosureSymbols = value; }
    }
    /// <summary>
    /// Determines if math symbol characters are included in the set of characters. They are: + - * / = ( ) &lt; &gt; . % × ÷ ±
    /// </summary>
    [Category("Condition")]
    [Description("Determines if math symbol characters are included in the set of characters. They are: + - * / = ( ) < > . % × ÷ ±")]
    [DefaultValue(false)]
    public virtual bool MathSymbols {
      get { return fMathSymbols; }
      set { fMathSymbols = value; }
    }
    /// <summary>
    /// Determines if Currency symbol characters are included in the set of characters. They are: $ ¥ ¢ £ ¤
    /// </summary>
    [Category("Condition")]
    [Description("Determines if Currency symbol characters are included in the set of characters. They are: $ ¥ ¢ £ ¤")]
    [DefaultValue(false)]
    public virtual bool CurrencySymbols {
      get { return fCurrencySymbols; }
      set { fCurrencySymbols = value; }
    }
    /// <summary>
    /// Determines if all digits are included in the set of characters.
    /// </summary>
    [Category("Condition")]
    [Description("Determines if all digits are included in the set of characters.")]
    [DefaultValue(false)]
    public virtual bool Digits {
      get { return fDigits; }
      set { fDigits = value; }
    }
    /// <summary>
    /// Determines if the space character is included in the set of characters.
    /// </summary>
    [Category("Condition")]
    [Description("Determines if the space character is included in the set of characters.")]
    [DefaultValue(false)]
    public virtual bool Space {
      get { return fSpace; }
      set { fSpace = value; }
    }
    /// <summary>
    /// Determines if the Enter character is included in the set of characters.
    /// </summary>
    [Category("Condition")]
    [Description("Determines if the Enter character is included in the set of characters.")]
    [DefaultValue(false)]
    public virtual bool Enter {
      get { return fEnter; }
      set { fEnter = value; }
    }
    /// <summary>
    /// Enter a set of characters that are valid. Do not enter any characters already defined with the other properties on this condition.
    /// </summary>
    [Category("Condition")]
    [Description("Enter a set of characters that are valid. Do not enter any characters already defined with the other properties on this condition.")]
    [DefaultValue("")]
    public virtual String OtherCharacters {
      get { return fOtherCharacters; }
      set { fOtherCharacters = value; }
    }
    /// <summary>
    /// Determines if the character set specified in the other properties are the characters that are included or excluded.
    /// </summary>
    [Category("Condition")]
    [Description("Determines if the character set specified in the other properties are the characters that are included or excluded.")]
    [DefaultValue(false)]
    public virtual bool Exclude {
      get { return fExclude; }
      set { fExclude = value; }
    }
    /// <summary>
    /// Determines if the value is valid if it does not match the condition setup. Note that this is a phony property. This class ignores it.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
    public override bool NotCondition {
      get {
        return base.NotCondition;
      }
      set {
        base.NotCondition = value;
      }
    }
    /// <summary>
    /// Specifies the regular expression to evaluate. This is ignored. This class generates this based upon the other properties.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
    public override String Expression {
      get {
        return base.Expression;
      }
      set {
        base.Expression = value;
      }
    }
    /// <summary>
    /// ignored. It is always false.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
    public override bool CaseInsensitive {
      get { return base.fCaseInsensitive; }
      // PrepareBody forces this back to false, so a value set here does not survive preparation.
      set { fCaseInsensitive = value; }
    }
    /// <summary>
    /// Specifies if this can validate. This class does not require an Expression. It generates it.
    /// </summary>
    override protected bool CanEvaluateNeedsExpressionAssigned {
      get {
        // False because OnPrepareProperties builds Expression itself, so an unset Expression must
        // not block evaluation.
        return false;
      }
    }
    /// <summary>
    /// The product license this class is part of.
    /// </summary>
    protected internal override int ProductLicense {
      get {
        return 2;
      }
    }
    //=========================
    #endregion this is all the properties
    #region Methods
    /// <summary>
    /// Checks the properties to see if they are ready to put the rule into operation.
    /// </summary>
    override public void ValidateProperties() {
      base.ValidateProperties();

      Control lControlToEvaluate = this.ControlToEvaluate;
      // A filtered text box supplies its own character set, so this condition's flags are not
      // required to be set.
      if (lControlToEvaluate != null && lControlToEvaluate is BaseFilteredTextBox) {
        return;
      }
      // With no character groups and no other characters, the generated class would be "^[]+$",
      // which is not a usable pattern.
      if (!LettersUppercase && !LettersLowercase && !Digits
        && !Space && !Enter && !Punctuation && !EnclosureSymbols && !MathSymbols
        && !VariousSymbols && !CurrencySymbols && !DiacriticLetters
        && OtherCharacters.Length == 0) {
        throw new DESException(
          this.GetName().TrimEnd('.') + " is not correctly set up. No characters are permitted. Assign some characters.");
      }
    }
    //================

    protected override void PrepareBody() {
      base.PrepareBody();

      // UAB switches case sensitivity around - turn it off so we have full control
      CaseInsensitive = false;
    }
    override public void OnPrepareProperties() {
      base.OnPrepareProperties();
      // These characters are escaped with a backslash inside the character class, which keeps
      // ranges, negation and brackets from being misread. For example, "-" becomes "\-".
      String lUnsupportedInRegex = "\\^$*+?.():=!|{},[]-";

      String lExpression = "^[";
      String lChars;
      char lChar;

      Control lControlToEvaluate = this.ControlToEvaluate;
      if (lControlToEvaluate != null && lControlToEvaluate is BaseFilteredTextBox) {
        // A FilteredTextBox that does not filter keystrokes gets an empty Expression, which turns
        // off the character check.
        if (lControlToEvaluate is FilteredTextBox &&
          !((FilteredTextBox)lControlToEvaluate).UseKeyboardFiltering) {
          this.Expression = "";
          return;
        }
        if (((BaseFilteredTextBox)lControlToEvaluate).ExcludeCharacterSet()) {
          lExpression += "^";
        }
        lChars = ((BaseFilteredTextBox)lControlToEvaluate).GetCharacterSet();
        // With no characters and no Enter allowed, an empty Expression is used instead of the
        // invalid class "^[]+$".
        if (lChars.Length == 0 && ! ((BaseFilteredTextBox)lControlToEvaluate).AllowEnter()) {
          this.Expression = "";
          return;
        }
        foreach(char lChar2 in lChars) {
          lChar = lChar2;
          if (lUnsupportedInRegex.IndexOf(lChar) > -1) {
            lExpression += "\\" + lChar.ToString();
          }
          else {
            lExpression += lChar.ToString();
          }
        }
        if (((BaseFilteredTextBox)lControlToEvaluate).AllowEnter()) {
          // Enter is represented as form feed, newline and carriage return, so both CR/LF and lone
          // LF line breaks match.
          lExpression += "\\f\\n\\r";
        }
      }
      else {
        if (fExclude) {
          lExpression += "^";
        }
        if (fLettersUppercase) {
          // Letter and digit ranges are added as literal range text and never escaped. Only the
          // collected lChars characters pass through the escaping loop below.
          lExpression += "A-Z";
        }
        if (fLettersLowercase) {
          lExpression += "a-z";
        }
        if (fDigits) {
          lExpression += "0-9";
        }
        if (fSpace) {
          lExpression += " ";
        }
        if (fEnter) {
          lExpression += "\\f\\n\\r";
        }
        if (fDiacriticLetters) {
          // Both strings are appended without escaping; the duplicate letters between them only
          // repeat members of the same class.
          lExpression += cDiacriticLetters + cUnicodeDiacriticLetters;
        }

        // OtherCharacters comes first and the symbol groups follow. The order does not affect
        // which characters match, only the text of the pattern.
        lChars = fOtherCharacters;
        if (fEnclosureSymbols) {
          lChars += cEnclosureSymbols;
        }
        if (fMathSymbols) {
          lChars += cMathSymbols;
        }
        if (fPunctuation) {
          lChars += cPunctuation;
        }
        if (fVariousSymbols) {
          lChars += cVariousSymbols;
        }
        if (fCurrencySymbols) {
          lChars += cCurrencySymbols;
        }
        foreach (char lChar2 in lChars) {
          lChar = lChar2;
          if (lUnsupportedInRegex.IndexOf(lChar) > -1) {
            lExpression += "\\" + lChar.ToString();
          }
          else {
            lExpression += lChar.ToString();
          }
        }
      }
      // The "+" requires at least one character, and the anchors force every character to belong
      // to the class. For example, with only Digits set the pattern is "^[0-9]+$".
      lExpression += "]+$";
      this.Expression = lExpression;
    }
    override protected String DescribeBody() {
      Control lControlToEvaluate;

      // Without an Owner, the filtered-textbox shortcut is skipped and the description is built
      // from this condition's own flags.
      if (this.Owner != null) {
        lControlToEvaluate = this.ControlToEvaluate;
        if (lControlToEvaluate != null && lControlToEvaluate is BaseFilteredTextBox) {
          return DescribeControlToEvaluate() + " supplies the character set.";
        }
      }
      String lChars="";
      if (fLettersUppercase) {
        lChars += "A-Z";
      }
      if (fLettersLowercase) {
        if (lChars.Length > 0) {
          lChars += ", ";
        }
        lChars += "a-z";
      }

      if (fDiacriticLetters) {
        if (lChars.Length > 0) {
          lChars += ", ";
        }
        lChars += "diacritics";
      }

      if (fCurrencySymbols) {
        if (lChars.Length > 0) {
          lChars += ", ";
        }
        lChars += "currency";
      }
      if (fEnclosureSymbols) {
        if (lChars.Length > 0) {
          lChars += ", ";
        }
        lChars += "enclosures";
      }
      if (fMathSymbols) {
        if (lChars.Length > 0) {
          lChars += ", ";
        }
        lChars += "math";
      }
      if (fPunctuation) {
        if (lChars.Length > 0) {
          lChars += ", ";
        }
        lChars += "punctuation";
      }
      if (fVariousSymbols) {
        if (lChars.Length > 0) {
          lChars += ", ";
        }
        lChars += "various";
      }
      if (fDigits) {
        if (lChars.Length > 0) {
          lChars += ", ";
        }
        lChars += "0-9";
      }
      if (fSpace) {
        if (lChars.Length > 0) {
          lChars += ", ";
        }
        lChars += "space";
      }
      if (fEnter) {
        if (lChars.Length > 0) {
          lChars += ", ";
        }
        lChars += "enter";
      }
      // Assumes OtherCharacters is not null. The constructors skip null, but the property setter
      // accepts it.
      if (fOtherCharacters.Length>0) {
        if (lChars.Length > 0) {
          lChars += ", ";
        }
        lChars += "other characters: " + fOtherCharacters;
      }
      return DescribeControlToEvaluate() + " contains only these characters: " + lChars;
    }
    /// <summary>
    /// The cast throws InvalidCastException when pSource is not a CharacterCondition. Every
    /// character-set property, including Exclude, is copied.
    /// </summary>
    public override void CopyFrom(BaseCondition pSource) {
      base.CopyFrom(pSource);
      LettersUppercase = ((CharacterCondition)pSource).LettersUppercase;
      LettersLowercase = ((CharacterCondition)pSource).LettersLowercase;
      Digits = ((CharacterCondition)pSource).Digits;
      Space = ((CharacterCondition)pSource).Space;
      Enter = ((CharacterCondition)pSource).Enter;
      OtherCharacters = ((CharacterCondition)pSource).OtherCharacters;
      DiacriticLetters = ((CharacterCondition)pSource).DiacriticLetters;
      Punctuation = ((CharacterCondition)pSource).Punctuation;
      EnclosureSymbols = ((CharacterCondition)pSource).EnclosureSymbols;
      MathSymbols = ((CharacterCondition)pSource).MathSymbols;
      VariousSymbols = ((CharacterCondition)pSource).VariousSymbols;
      CurrencySymbols = ((CharacterCondition)pSource).CurrencySymbols;
      Exclude = ((CharacterCondition)pSource).Exclude;
    }
    #endregion this is all Methods
  }
}
