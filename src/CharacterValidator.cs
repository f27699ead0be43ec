using System;
using System.Security;
using System.Security.Permissions;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using GarlaNia.DES;

namespace GarlaNia.DES
{
  /// <summary>
  /// Validates a text string in an ASP.NET Web Forms input control with the 
  /// features of <seealso cref="GarlaNia.DES.CharacterCondition">CharacterCondition</seealso>
  /// </summary>
  [
  ToolboxData("<{0}:CharacterValidator runat=\"server\" ></{0}:CharacterValidator>"),
  Designer(typeof(GarlaNia.DES.CharacterValidatorDesigner))
  ]
  public class CharacterValidator: BaseRegexValidator, ICharacterSetProperties
  {
    /// <summary>
    /// Each flag adds one character group to the set; all start false, so a fresh validator has an
    /// empty set until at least one flag or OtherCharacters is given.
    /// </summary>
    protected bool fLettersUppercase = false;
    protected bool fLettersLowercase = false;
    protected bool fDigits = false;
    protected bool fSpace = false;
    protected bool fDiacriticLetters = false;
    protected bool fCurrencySymbols = false;
    protected bool fPunctuation = false;
    protected bool fVariousSymbols = false;
    protected bool fEnclosureSymbols = false;
    protected bool fMathSymbols = false;

    /// <summary>
    /// Enter is kept apart from Space because a line break is a separate character from the space
    /// character and is allowed or forbidden on its own.
    /// </summary>
    protected bool fEnter = false;
    
    /// <summary>
    /// When true, the whole set built from the flags and OtherCharacters lists forbidden characters
    /// instead of allowed ones.
    /// </summary>
    protected bool fExclude = false;
    
    /// <summary>
    /// Starts as an empty string rather than null, so TransferProperties hands a string to the
    /// condition unless a caller assigns null.
    /// </summary>
    protected string fOtherCharacters = "";

    /// <summary>
    /// Constructor
    /// </summary>
    public CharacterValidator() : base()
    {
    }

    /// <summary>
    /// Constructor.
    /// Sets the initial validator properties.
    /// Use this for custom functions on a client-side-capable validator or when you are using a validator that 
    /// generates an error message for the user automatically, like CompareValidator, RangeValidator, 
    /// RegularExpressionValidator and RequiredFieldValidator.
    /// </summary>
    /// <param name="pErrorMessage">Error message to display when invalid</param>
    /// <param name="pGroup">Name of the validation group.</param>
    /// <param name="pControlIDToEvaluate">ID of the control to evaluate.</param>
    /// <param name="pLettersUppercase">Include uppercase letters</param>
    /// <param name="pLettersLowercase">Include lowercase letters</param>
    /// <param name="pDigits">Include Digits</param>
    /// <param name="pSpace">Include Space</param>
    /// <param name="pEnter">Include Enter</param>
    /// <param name="pOtherCharacters">Include a custom list of characters</param>
    public CharacterValidator(string pErrorMessage, string pGroup,
      string pControlIDToEvaluate, bool pLettersUppercase, 
      bool pLettersLowercase, bool pDigits, bool pSpace, 
      bool pEnter, string pOtherCharacters) : 
      base(pErrorMessage, pGroup, pControlIDToEvaluate)
    {
      // The constructors only set the properties here; nothing reaches the condition until
      // TransferProperties runs on the action.
      LettersUppercase = pLettersUppercase;
      LettersLowercase = pLettersLowercase;
      Digits = pDigits;
      Space = pSpace;
      Enter = pEnter;
      // OtherCharacters is copied as given, including null; the setter does no check.
      OtherCharacters = pOtherCharacters;
    }

    /// <summary>
    /// Constructor.
    /// Sets everything possible about the validator.
    /// Use this for custom functions on a client-side-capable validator or when you are using a validator that 
    /// generates an error message for the user automatically, like CompareValidator, RangeValidator, 
    /// RegularExpressionValidator and RequiredFieldValidator.
    /// </summary>
    /// <param name="pEnabler">Provide an External and/or Format Masking condition object that will be used to enable the existing validation condition.</param>
    /// <param name="pErrorFormatter">Error Formatter provider.</param>
    /// <param name="pErrorMessage">Error message to display when invalid</param>
    /// <param name="pSummaryErrorMessage">Error message to display in the Validation Summary control.</param>
    /// <param name="pGroup">Name of the validation group.</param>
    /// <param name="pControlIDToEvaluate">ID of the control to evaluate.</param>
    /// <param name="pLettersUppercase">Include uppercase letters</param>
    /// <param name="pLettersLowercase">Include lowercase letters</param>
    /// <param name="pDigits">Include Digits</param>
    /// <param name="pSpace">Include Space</param>
    /// <param name="pEnter">Include Enter</param>
    /// <param name="pOtherCharacters">Include a custom list of characters</param>
    public CharacterValidator(BaseCondition pEnabler, 
      BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage, string pGroup,
      string pControlIDToEvaluate, bool pLettersUppercase, 
      bool pLettersLowercase, bool pDigits, bool pSpace, 
      bool pEnter, string pOtherCharacters) : 
      base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pGroup, 
      pControlIDToEvaluate)
    {
      // Same assignments as the shorter constructor; the extra settings go to the base class.
      LettersUppercase = pLettersUppercase;
      LettersLowercase = pLettersLowercase;
      Digits = pDigits;
      Space = pSpace;
      Enter = pEnter;
      OtherCharacters = pOtherCharacters;
    }


    /// <summary>
    /// Constructor.
    /// Sets everything possible about the validator.
    /// Use this for custom functions on a client-side-capable validator or when you are using a validator that 
    /// generates an error message for the user automatically, like CompareValidator, RangeValidator, 
    /// RegularExpressionValidator and RequiredFieldValidator.
    /// </summary>
    /// <param name="pEnabler">Provide an External and/or Format Masking condition object that will be used to enable the existing validation condition.</param>
    /// <param name="pErrorFormatter">Error Formatter provider.</param>
    /// <param name="pErrorMessage">Error message to display when invalid</param>
    /// <param name="pSummaryErrorMessage">Error message to display in the Validation Summary control.</param>
    /// <param name="pErrorMessageLookupID">A key to be used with localized string tables and controls that support this</param>
    /// <param name="pSummaryErrorMessageLookupID">A key to be used with localized string tables and controls that support this.</param>
    /// <param name="pGroup">Name of the validation group.</param>
    /// <param name="pControlIDToEvaluate">ID of the control to evaluate.</param>
    /// <param name="pLettersUppercase">Include uppercase letters</param>
    /// <param name="pLettersLowercase">Include lowercase letters</param>
    /// <param name="pDigits">Include Digits</param>
    /// <param name="pSpace">Include Space</param>
    /// <param name="pEnter">Include Enter</param>
    /// <param name="pOtherCharacters">Include a custom list of characters</param>
    public CharacterValidator(BaseCondition pEnabler, 
      BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage,
      string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup,
      string pControlIDToEvaluate, bool pLettersUppercase, 
      bool pLettersLowercase, bool pDigits, bool pSpace, 
      bool pEnter, string pOtherCharacters) : 
      base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup, 
      pControlIDToEvaluate)
    {
      // Same assignments as the other constructors; only the localized lookup keys are new, and
      // the base class takes them.
      LettersUppercase = pLettersUppercase;
      LettersLowercase = pLettersLowercase;
      Digits = pDigits;
      Space = pSpace;
      Enter = pEnter;
      OtherCharacters = pOtherCharacters;
    }


    /// <summary>
    /// Constructor.
    /// Sets everything possible about the validator.
    /// Use this for custom functions on a client-side-capable validator or when you are using a validator that 
    /// generates an error message for the user automatically, like CompareValidator, RangeValidator, 
    /// RegularExpressionValidator and RequiredFieldValidator.
    /// </summary>
    /// <param name="pEnabler">Provide an External and/or Format Masking condition object that will be used to enable the existing validation condition.</param>
    /// <param name="pErrorFormatter">Error Formatter provider.</param>
    /// <param name="pErrorMessage">Error message to display when invalid</param>
    /// <param name="pSummaryErrorMessage">Error message to display in the Validation Summary control.</param>
    /// <param name="pErrorMessageLookupID">A key to be used with localized string tables and controls that support this</param>
    /// <param name="pSummaryErrorMessageLookupID">A key to be used with localized string tables and controls that support this.</param>
    /// <param name="pGroup">Name of the validation group.</param>
    /// <param name="pControlToEvaluate">ID of the control to evaluate.</param>
    /// <param name="pLettersUppercase">Include uppercase letters</param>
    /// <param name="pLettersLowercase">Include lowercase letters</param>
    /// <param name="pDigits">Include Digits</param>
    /// <param name="pSpace">Include Space</param>
    /// <param name="pEnter">Include Enter</param>
    /// <param name="pOtherCharacters">Include a custom list of characters</param>
    public CharacterValidator(BaseCondition pEnabler, 
      BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage,
      string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup,
      Control pControlToEvaluate, bool pLettersUppercase, 
      bool pLettersLowercase, bool pDigits, bool pSpace, 
      bool pEnter, string pOtherCharacters) : 
      base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup, 
      pControlToEvaluate)
    {
      // This overload takes the control object itself rather than its ID; the character settings
      // are assigned the same way.
      LettersUppercase = pLettersUppercase;
      LettersLowercase = pLettersLowercase;
      Digits = pDigits;
      Space = pSpace;
      Enter = pEnter;
      OtherCharacters = pOtherCharacters;
    }

    #region Property Overrides
    /// <summary>
    /// Determines if all uppercase letters are included in the set of characters.
    /// </summary>
    [
    Category("Condition"),
    Description("Determines if all uppercase letters are included in the set of characters."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 150),
    DefaultValue(false)
    ]
    public virtual bool LettersUppercase 
    {
      // Plain field access; the value only reaches the condition when TransferProperties copies
      // the field.
      get { return fLettersUppercase; }
      set { fLettersUppercase = value; }
    }
    /// <summary>
    /// Determines if all lowercase letters are included in the set of characters.
    /// </summary>
    [
    Category("Condition"),
    Description("Determines if all lowercase letters are included in the set of characters."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 155),
    DefaultValue(false)
    ]
    public virtual bool LettersLowercase 
    {
      get { return fLettersLowercase; }
      set { fLettersLowercase = value; }
    }
    /// <summary>
    /// Determines if all digits are included in the set of characters.
    /// </summary>
    [
    Category("Condition"),
    Description("Determines if all digits are included in the set of characters."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 160),
    DefaultValue(false)
    ]
    public virtual bool Digits 
    {
      get { return fDigits; }
      set { fDigits = value; }
    }
    /// <summary>
    /// Determines if the space character is included in the set of characters.
    /// </summary>
    [
    Category("Condition"),
    Description("Determines if the space character is included in the set of characters."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 165),
    DefaultValue(false)
    ]
    public virtual bool Space
    {
      get { return fSpace; }
      set { fSpace = value; }
    }

    /// <summary>
    /// Determines if the diacritic letters are included in the set of characters. Examples of diacritics: â ë ì Ö Ü æ ñ
    /// </summary>
    [
    Description("Determines if the diacritic letters are included in the set of characters. Examples of diacritics: â ë ì Ö Ü æ ñ"),
    Category("Condition"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 170),
    DefaultValue(false)
    ]
    public virtual bool DiacriticLetters {
        // DiacriticLetters, CurrencySymbols, Punctuation, VariousSymbols, EnclosureSymbols and
        // MathSymbols are not taken by any constructor; they are set only through these
        // properties.
        get {return fDiacriticLetters;}
        set {fDiacriticLetters = value;}
    }

    /// <summary>
    /// Determines if Currency symbol characters are included in the set of characters. They are: $ ¥ ¢ £ ¤
    /// </summary>
    [
    Description("Determines if Currency symbol characters are included in the set of characters. They are: $ ¥ ¢ £ ¤"),
    Category("Condition"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 172),    
    DefaultValue(false)
    ]
    public virtual bool CurrencySymbols {
        get {return fCurrencySymbols;}
        set {fCurrencySymbols = value;}
    }

    /// <summary>
    /// Determines if the standard punctuation characters are included in the set of characters. They are: period, comma, exclamation point, question mark, single quote, double quote, dash, semicolon, colon.
    /// </summary>
    [
    Description("Determines if the standard punctuation characters are included in the set of characters. They are: period, comma, exclamation point, question mark, single quote, double quote, dash, semicolon, colon."),
    Category("Condition"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 174),
    DefaultValue(false)
    ]
    public virtual bool Punctuation {
        get {return fPunctuation;}
        set {fPunctuation = value;}
    }

    /// <summary>
    /// Determines if various symbol characters are included in the set of characters. They are: _ @ # ^ & * ~ ` ¿ ¡ \ / | ¦ § © ® ´
    /// </summary>
    [
    Description(@"Determines if various symbol characters are included in the set of characters. They are: _ @ # ^ & * ~ ` ¿ ¡ \ / | ¦ § © ® ´"),
    Category("Condition"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 176),
    DefaultValue(false)
    ]
    public virtual bool VariousSymbols {
        get {return fVariousSymbols;}
        set {fVariousSymbols = value;}
    }

    /// <summary>
    /// Determines if enclosure symbol characters are included in the set of characters. They are: ( ) [ ] { }
    /// </summary>
    [
    Description("Determines if enclosure symbol characters are included in the set of characters. They are: ( ) [ ] { }"),
    Category("Condition"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 178),
    DefaultValue(false)
    ]
    public virtual bool EnclosureSymbols {
        // Some characters belong to more than one group here, such as parentheses in both
        // enclosure and math symbols, so turning off one group does not forbid a character another
        // enabled group still covers.
        get {return fEnclosureSymbols;}
        set {fEnclosureSymbols = value;}
    }

    /// <summary>
    /// Determines if math symbol characters are included in the set of characters. They are: + - = ( ) < > . / × ÷ ± 
    /// </summary>
    [
    Description("Determines if math symbol characters are included in the set of characters. They are: + - = ( ) < > . / × ÷ ± "),
    Category("Condition"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 180),
    DefaultValue(false)
    ]
    public virtual bool MathSymbols {
        get {return fMathSymbols;}
        set {fMathSymbols = value;}
    }

    /// <summary>
    /// Determines if the Enter character is included in the set of characters.
    /// </summary>
    [
    Category("Condition"),
    Description("Determines if the Enter character is included in the set of characters."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 185),
    DefaultValue(false)
    ]
    public virtual bool Enter
    {
      get { return fEnter; }
      set { fEnter = value; }
    }

    /// <summary>
    /// Enter a set of characters that are valid. Do not enter any characters already defined with the other properties on this condition.
    /// </summary>
    [
    Category("Condition"),
    Description("Enter a set of characters that are valid. Do not enter any characters already defined with the other properties on this condition."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 190),
    DefaultValue("")
    ]
    public virtual string OtherCharacters
    {
      get { return fOtherCharacters; }
      set { fOtherCharacters = value; }
    }

    /// <summary>
    /// Determines if the character set specified in the other properties are the characters that are included or excluded.
    /// </summary>
    [
    Category("Condition"),
    Description("Determines if the character set specified in the other properties are the characters that are included or excluded."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 195),
    DefaultValue(false)
    ]
    public virtual bool Exclude 
    {
      // Exclude is not taken by any constructor, so code that builds this validator must set it
      // through the property.
      get { return fExclude; }
      set { fExclude = value; }
    }

    /// <summary>
    /// Not used, always false.
    /// </summary>
    [
    Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ]
    public override bool NotCondition 
    {
      // NotCondition is hidden from the designer and its serialization; the Exclude flag covers
      // the inverse case for this validator.
      get { return base.NotCondition; }
      set { base.NotCondition = value; }
    }
    #endregion

    #region Action Creation and Transfer

    /// <summary>
    /// Create and return the correct action
    /// </summary>
    /// <returns>the action</returns>
    protected override BaseValidatorAction CreateAction()
    {
      // The action is built from this validator; its Condition must be a CharacterCondition, since
      // TransferProperties casts to that type.
      return new GarlaNia.DES.CharacterValidatorAction(this);
    }

    /// <summary>
    /// Not used.
    /// </summary>
    protected override bool CanSetValidationAction {
      get {
        // Returning false keeps users from swapping in another action, which would break the cast
        // in TransferProperties.
        return false;
      }
    }

    /// <summary>
    /// Transfer all the properties to the Condition.
    /// </summary>
    protected override void TransferProperties() 
    {
      // The base copy runs first so shared settings are on the condition before the character
      // settings go on top.
      base.TransferProperties();
      
      // fValidatorAction must already be created and hold a CharacterCondition; otherwise the cast
      // throws InvalidCastException or NullReferenceException.
      CharacterCondition acond = (CharacterCondition)fValidatorAction.Condition;

      // Every flag is copied on each call, so the condition always matches the current properties
      // whatever state it held before.
      acond.LettersUppercase = fLettersUppercase;
      acond.LettersLowercase = fLettersLowercase;
      acond.Digits = fDigits;
      acond.Space = fSpace;
      acond.Enter = fEnter;
      acond.OtherCharacters = fOtherCharacters;
      // Exclude is copied with the rest; without it the condition would keep its own value and
      // could treat the set the other way round.
      acond.Exclude = fExclude;
      acond.DiacriticLetters = fDiacriticLetters;
      acond.EnclosureSymbols = fEnclosureSymbols;
      acond.MathSymbols = fMathSymbols;
      acond.Punctuation = fPunctuation;
      acond.VariousSymbols = fVariousSymbols;
      acond.CurrencySymbols = fCurrencySymbols;
    }
    #endregion
      

  }
}
