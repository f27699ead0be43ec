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
namespace GarlaNia.DES {
  #region BaseTextLengthValidator
  /// <summary>
  /// A base class for validators that evaluate the length of text
  /// </summary>
  public abstract class BaseTextLengthValidator: BaseIntMinMaxValidator {


    /// <summary>
    /// False by default, so blank text is checked against the minimum like any other text; a
    /// minimum above zero then fails it.
    /// </summary>
    protected bool fIgnoreBlankText = false;


    /// <summary>
    /// Constructor
    /// </summary>
    public BaseTextLengthValidator() : base() {}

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
    /// <param name="pMinimum">The minimum of the range. If 0, no minimum is used.</param>
    /// <param name="pMaximum">The maximum of the range. If 0, no maximum is used.</param>
    public BaseTextLengthValidator(string pErrorMessage, string pGroup,
      string pControlIDToEvaluate, int pMinimum, int pMaximum) : 
      base(pErrorMessage, pGroup, pControlIDToEvaluate, pMinimum, pMaximum)
    {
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
    /// <param name="pMinimum">The minimum of the range. If 0, no minimum is used.</param>
    /// <param name="pMaximum">The maximum of the range. If 0, no maximum is used.</param>
    public BaseTextLengthValidator(BaseCondition pEnabler, 
      BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage, string pGroup, 
      string pControlIDToEvaluate, 
      int pMinimum, int pMaximum) : 
      base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pGroup, 
      pControlIDToEvaluate, pMinimum, pMaximum)
    {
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
    /// <param name="pSecondControlIDToEvaluate">ID of the second control to evaluate.</param>
    /// <param name="pMinimum">The minimum of the range. If 0, no minimum is used.</param>
    /// <param name="pMaximum">The maximum of the range. If 0, no maximum is used.</param>
    public BaseTextLengthValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage,
      string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, 
      string pGroup, string pControlIDToEvaluate, string pSecondControlIDToEvaluate, 
      int pMinimum, int pMaximum) : 
      base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup, 
      pControlIDToEvaluate, pSecondControlIDToEvaluate, 
      pMinimum, pMaximum)
    {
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
    /// <param name="pSecondControlToEvaluate">ID of the second control to evaluate.</param>
    /// <param name="pMinimum">The minimum of the range. If 0, no minimum is used.</param>
    /// <param name="pMaximum">The maximum of the range. If 0, no maximum is used.</param>
    public BaseTextLengthValidator(BaseCondition pEnabler, 
      BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage,
      string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, 
      string pGroup, Control pControlToEvaluate, Control pSecondControlToEvaluate, 
      int pMinimum, int pMaximum) : 
      base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
      pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup, 
      pControlToEvaluate, pSecondControlToEvaluate, 
      pMinimum, pMaximum)
    {
    }
    #region Properties
    /// <summary>
    /// When the text to be evaluated is blank and this is true, it is valid.
    /// </summary>
    [
    DefaultValue(false),
    Category("Condition"),
    Description("When the text to be evaluated is blank and this is true, it is valid."),
    OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance.SometimesUsed, 200)
    ]
    public virtual bool IgnoreBlankText {
      // When true, blank text passes whatever the minimum is; the check itself is made by the
      // condition.
      get {return fIgnoreBlankText;}
      set {fIgnoreBlankText = value;}

    }
    /// <summary>
    /// overridden.
    /// </summary>
    [
    OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance.SometimesUsed, 20)
    ]
    public override string SecondControlIDToEvaluate {
      // Overridden to give the property a place in the property grid; storage stays in the base.
      get {
        return base.SecondControlIDToEvaluate;
      }
      set {
        base.SecondControlIDToEvaluate = value;
      }
    }


    #endregion

    #region Validator Stuff
    /// <summary>
    /// Transfer the properties to the action.Condition
    /// </summary>
    protected override void TransferProperties() 
    {
      // Minimum and Maximum are copied by the base call before IgnoreBlankText is added here.
      base.TransferProperties();
      // The condition must be a BaseTextLengthCondition; a subclass action holding any other
      // condition makes this cast throw.
      BaseTextLengthCondition acond = (BaseTextLengthCondition)fValidatorAction.Condition;
      // Copied on every transfer so the condition always has the current value.
      acond.IgnoreBlankText = IgnoreBlankText;
    }
    #endregion

  }
  #endregion
}
