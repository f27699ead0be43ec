using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace GarlaNia.DES
{
  /// <summary>
  /// Base validator for running a regular expression against a control's text value.
  /// </summary>
  public abstract class BaseRegexValidator : BaseOneFldValidator
  {
    /// <summary>
    /// Starts empty; the Expression setter trims whatever is assigned.
    /// </summary>
    protected string fExpression = "";
    /// <summary>
    /// Matching is case insensitive unless turned off.
    /// </summary>
    protected bool fCaseInsensitive = true;
    protected bool fMultiline = false;
    /// <summary>
    /// A blank text is skipped rather than failed unless turned off.
    /// </summary>
    protected bool fIgnoreBlankText = true;
    /// <summary>
    /// Empty by default, so the compiled regex is not cached unless a name is given.
    /// </summary>
    protected string fGlobalStorageName = "";
    protected GarlaNia.DES.RegexPrepareProperties fPrepareProperties = null;

    //---------------------------------------------------------------
    //----------------------- Constructors -------------------------
    //---------------------------------------------------------------
    public BaseRegexValidator()
      : base()
    {
    }

    /// <summary>
    /// Constructor useful at design time to create the validator.
    /// </summary>
    public BaseRegexValidator(string pErrorMessage, string pGroup,
      string pControlIDToEvaluate)
      : base(pErrorMessage, pGroup, pControlIDToEvaluate)
    {
    }

    /// <summary>
    /// For use in code to create the validator with all the basic properties.
    /// </summary>
    /// <param name="pEnabler"></param>
    /// <param name="pErrorFormatter"></param>
    /// <param name="pErrorMessage"></param>
    /// <param name="pSummaryErrorMessage"></param>
    /// <param name="pGroup"></param>
    public BaseRegexValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
           string pErrorMessage, string pSummaryErrorMessage, string pGroup,
           string pControlIDToEvaluate)
      : base(pEnabler, pErrorFormatter,
             pErrorMessage, pSummaryErrorMessage, pGroup, pControlIDToEvaluate)
    {
    }



    /// <summary>
    /// For use in code to create the validator with all the basic properties.
    /// </summary>
    /// <param name="pEnabler"></param>
    /// <param name="pErrorFormatter"></param>
    /// <param name="pErrorMessage"></param>
    /// <param name="pSummaryErrorMessage"></param>
    /// <param name="pGroup"></param>
    public BaseRegexValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
           string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID,
           string pSummaryErrorMessageLookupID, string pGroup,
           string pControlIDToEvaluate)
      : base(pEnabler, pErrorFormatter,
             pErrorMessage, pSummaryErrorMessage, 
             pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup,
             pControlIDToEvaluate)
    {
    }


    /// <summary>
    /// For use in code to create the validator with all the basic properties.
    /// </summary>
    /// <param name="pEnabler"></param>
    /// <param name="pErrorFormatter"></param>
    /// <param name="pErrorMessage"></param>
    /// <param name="pSummaryErrorMessage"></param>
    /// <param name="pGroup"></param>
    /// <param name="pControlToEvaluate"></param>
    public BaseRegexValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
           string pErrorMessage, string pSummaryErrorMessage, 
  string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
      string pGroup,
           System.Web.UI.Control pControlToEvaluate)
      : base(pEnabler, pErrorFormatter,
             pErrorMessage, pSummaryErrorMessage,
      pErrorMessageLookupID, pSummaryErrorMessageLookupID,
      pGroup, pControlToEvaluate)
    {
    }

    //---------------------------------------------------------------
    //------------------ Property: Expression -------------------
    //---------------------------------------------------------------
    /// <summary>
    /// The Regular Expression to validate.
    /// </summary>
    [Category("Condition")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 100)]
    [Description("The Regular Expression that is valid for both JavaScript and .Net RegEx parsers.")]
    [Editor(typeof(RegExpressionTypeEditor), typeof(UITypeEditor))]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DefaultValue("")]
    public virtual string Expression
    {
      get { return fExpression; }
      // Trimmed on assignment, so leading or trailing spaces meant as part of the pattern are
      // dropped. A null value throws NullReferenceException.
      set { fExpression = value.Trim(); }
    }

    //---------------------------------------------------------------
    //------------------ Property: CaseInsensitive -------------------
    //---------------------------------------------------------------
    /// <summary>
    /// When true, the comparison is case insensitive. Its True by default.
    /// </summary>
    [Category("Condition")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 500)]
    [Description("Determines if the expression is matched case insensitive or not. When true, it's case insensitive.")]
    [DefaultValue(true)]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual bool CaseInsensitive
    {
      get { return fCaseInsensitive; }
      set { fCaseInsensitive = value; }
    }

    //-------------------------------------------------
    //---------------Property: Multiline---------------------
    //-------------------------------------------------
    /// <summary>
    /// Changes the meaning of ^ and $ so they match at the beginning and end, respectively, of any line, and not just the 
    /// beginning and end of the entire string.
    /// </summary>
    [Category("Condition")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 510)]
    [Description("Changes the meaning of ^ and $ so they match at the beginning and end, respectively, of any line, and not just the beginning and end of the entire string.")]
    [DefaultValue(false)]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual bool Multiline
    {
      get { return fMultiline; }
      set { fMultiline = value; }
    }

    //---------------------------------------------------------------
    //------------------ Property: IgnoreBlankText -------------------
    //---------------------------------------------------------------
    /// <summary>
    /// When true, nothing is validated when the text is blank. When false, the validation fails when the text is blank.
    /// </summary>
    [Category("Condition")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 520)]
    [DefaultValue(true)]
    [Description("Determines how the condition operates when the text is blank. When true, the condition cannot evaluate. When false, the condition evaluates as 'failed'.")]
    public virtual bool IgnoreBlankText
    {
      get { return fIgnoreBlankText; }
      set { fIgnoreBlankText = value; }
    }

    //---------------------------------------------------------------
    //------------------ Property: GlobalStorageName-------------------
    //---------------------------------------------------------------
    /// <summary>
    /// Provides a name used to cache the Regex object in the Application collection.
    /// </summary>
    [Category("Behavior")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 50)]
    [DefaultValue("")]
    [Description("If the properties that determine the condition do not change for the duration of this application, you can set this to a name that will cache the behind-the-scenes Regex object in the Application collection. It will improve performance.")]
    public virtual string GlobalStorageName
    {
      get { return fGlobalStorageName; }
      set { fGlobalStorageName = value; }
    }

    //---------------------------------------------------------------
    //------------------ Property: PrepareProperties-------------------
    //---------------------------------------------------------------
    /// <summary>
    /// Provides a delegate to a method that is called to let your code assign the condition's
    /// properties, generally when using GlobalStorageName.
    /// </summary>
    [Category("Behavior")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    [Description("A delegate to a method. Called to allow you to assign properties their values. Generally its used when using the GlobalStorageName property to let you do the work to build the expression only once.")]
    public virtual RegexPrepareProperties PrepareProperties
    {
      get { return fPrepareProperties; }
      set { fPrepareProperties = value; }
    }


    /// <summary>
    /// The action created here supplies the RegexCondition that TransferProperties and
    /// ClearGlobalStorageCache cast to.
    /// </summary>
    protected override BaseValidatorAction CreateAction()
    {
      return new RegexValidatorAction(this);
    }

    /// <summary>
    /// Returns false so the regex action is kept and cannot be swapped for another.
    /// </summary>
    protected override bool CanSetValidationAction
    {
      get
      {
        return false;
      }
    }


    /// <summary>
    /// All regex settings are copied on each transfer, so later property changes reach the
    /// condition the next time this runs.
    /// </summary>
    protected override void TransferProperties()
    {
      base.TransferProperties();
      RegexCondition lCondition = (RegexCondition)fValidatorAction.Condition;

      lCondition.Expression = Expression;
      lCondition.CaseInsensitive = CaseInsensitive;
      lCondition.Multiline = Multiline;
      lCondition.IgnoreBlankText = IgnoreBlankText;
      // The condition keys its cached regex by this name; changing other properties while keeping
      // the name needs ClearGlobalStorageCache.
      lCondition.GlobalStorageName = GlobalStorageName;
      // The delegate is passed along as is, so the condition can call it to fill in properties
      // before building the expression.
      lCondition.PrepareProperties = PrepareProperties;
    }

    /// <summary>
    /// Clears the server-side global cache of the Regex object. Use this when you change the condition
    /// properties but the GlobalStorageName does not change.
    /// </summary>
    public virtual void ClearGlobalStorageCache()
    {
      ((RegexCondition)fValidatorAction.Condition).GlobalStorageName = GlobalStorageName;
      ((RegexCondition)fValidatorAction.Condition).ClearGlobalStorageCache();
    }

  }
}
