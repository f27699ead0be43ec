using System.Security;
using System.Security.Permissions;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Web.UI.HtmlControls;
namespace GarlaNia.DES {
  /// <summary>
  /// Validator that ensures the number of words in the text is within a certain size range.
  /// </summary>
  [
  ToolboxData("<{0}:WordCountValidator runat=\"server\" ></{0}:WordCountValidator>")
  ]
  public class WordCountValidator : BaseTextLengthValidator {

    /// <summary>
    /// Constructor
    /// </summary>
    public WordCountValidator() : base() {}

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
    public WordCountValidator(string pErrorMessage, string pGroup,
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
    public WordCountValidator(BaseCondition pEnabler, 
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
    public WordCountValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage,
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
    public WordCountValidator(BaseCondition pEnabler, 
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

    #region Validator Stuff
    /// <summary>
    /// Create and return the action object.
    /// </summary>
    protected override BaseValidatorAction CreateAction()
    {
      // This is the only member the class adds; the bounds and the blank-text flag come from the
      // base classes, and the action decides how words are counted.
      return new GarlaNia.DES.WordCountValidatorAction(this);
    }
    #endregion

  }

}
