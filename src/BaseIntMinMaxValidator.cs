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
namespace GarlaNia.DES {
  #region BaseIntMinMaxValidator
  /// <summary>
  /// A base class for validators that works with positive integers
  /// </summary>
  [
  Designer(typeof(BaseIntMinMaxValidatorDesigner))
  ]
  public abstract class BaseIntMinMaxValidator: BaseTwoFldValidator {

    #region FIELDS
    /// <summary>
    /// Zero means no limit; both bounds start at zero, so with no settings neither a minimum nor a
    /// maximum is checked.
    /// </summary>
    protected int fMinimum = 0;
    protected int fMaximum = 0;
    #endregion

    /// <summary>
    /// Constructor
    /// </summary>
    public BaseIntMinMaxValidator() : base() 
    {
      // Errors are reported after each edit by default; every constructor sets this because the
      // base class default differs, and the ReportErrorsAfter override declares EachEdit as its
      // default.
      fReportErrorsAfter = GarlaNia.DES.ReportErrorsAfter.EachEdit;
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
    /// <param name="pMinimum">The minimum of the range. If 0, no minimum is used.</param>
    /// <param name="pMaximum">The maximum of the range. If 0, no maximum is used.</param>
    public BaseIntMinMaxValidator(string pErrorMessage, string pGroup,
      string pControlIDToEvaluate, int pMinimum, int pMaximum) : 
      base(pErrorMessage, pGroup, pControlIDToEvaluate, "")
    {
      // Report timing is set before Minimum and Maximum; a negative bound makes the setter throw
      // and the constructor fails.
      fReportErrorsAfter = GarlaNia.DES.ReportErrorsAfter.EachEdit;
      Minimum = pMinimum;
      Maximum = pMaximum;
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
    public BaseIntMinMaxValidator(BaseCondition pEnabler, 
      BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage, string pGroup, 
      string pControlIDToEvaluate, 
      int pMinimum, int pMaximum) : 
      base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pGroup, 
      pControlIDToEvaluate, "")
    {
      // The empty string passed to the base means no second control to evaluate.
      fReportErrorsAfter = GarlaNia.DES.ReportErrorsAfter.EachEdit;
      Minimum = pMinimum;
      Maximum = pMaximum;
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
    /// <param name="pErrorMessageLookupID">A key to be used with localized string tables and controls that support this.</param>
    /// <param name="pSummaryErrorMessageLookupID">A key to be used with localized string tables and controls that support this.</param>
    /// <param name="pGroup">Name of the validation group.</param>
    /// <param name="pControlIDToEvaluate">ID of the control to evaluate.</param>
    /// <param name="pSecondControlIDToEvaluate">ID of the second control to evaluate.</param>
    /// <param name="pMinimum">The minimum of the range. If 0, no minimum is used.</param>
    /// <param name="pMaximum">The maximum of the range. If 0, no maximum is used.</param>
    public BaseIntMinMaxValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage,
      string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, 
      string pGroup, string pControlIDToEvaluate, string pSecondControlIDToEvaluate, 
      int pMinimum, int pMaximum) : 
      base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup, 
      pControlIDToEvaluate, pSecondControlIDToEvaluate)
    {
      // This overload passes a second control ID so the base two-field validator can also read
      // that control.
      fReportErrorsAfter = GarlaNia.DES.ReportErrorsAfter.EachEdit;
      Minimum = pMinimum;
      Maximum = pMaximum;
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
    public BaseIntMinMaxValidator(BaseCondition pEnabler, 
      BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage,
      string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, 
      string pGroup, Control pControlToEvaluate, Control pSecondControlToEvaluate, 
      int pMinimum, int pMaximum) : 
      base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
      pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup, 
      pControlToEvaluate, pSecondControlToEvaluate)
    {
      // Same set-up as the other constructors, with control objects passed instead of IDs.
      fReportErrorsAfter = GarlaNia.DES.ReportErrorsAfter.EachEdit;
      Minimum = pMinimum;
      Maximum = pMaximum;
    }
    
    #region Properties

    /// <summary>
    /// The minimum of the range. If 0, no minimum is used.
    /// </summary>

    [
    
    Category("Condition"),
    Description("The minimum of the range. If 0, no minimum is used."),
    OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance.Required, 100),
    DefaultValue(0)
    ]
    public virtual int Minimum 
    {
      get { return fMinimum; }
      set { 
        // Only non-negative values are stored; a negative one throws ArgumentException and the old
        // value stays. No check keeps Minimum at or below Maximum, so 5 and 3 are both accepted.
        if (value >= 0)
          fMinimum = value; 
        else
          throw new ArgumentException("Minimum must be greater or equal to 0.");
      }
    } 

    /// <summary>
    /// The maximum of the range. If 0, no maximum is used.
    /// </summary>
    [
    Category("Condition"),
    Description("The maximum of the range. If 0, no maximum is used."),
    OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance.Required, 110),
    DefaultValue(0)
    ]
    public virtual int Maximum 
    {
      get { return fMaximum; }
      set { 
        // Zero is a valid value and means no maximum; for example Minimum 2 with Maximum 0 needs
        // at least 2 and sets no upper limit.
        if (value >= 0)
          fMaximum = value; 
        else
          throw new ArgumentException("Maximum must be greater or equal to 0.");
      }
    }

    /// <summary>
    /// overridden.
    /// </summary>
    [
    OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance.SometimesUsed, 20)
    ]
    public override string SecondControlIDToEvaluate {
      get {
        // Overridden only to change the property grid order and importance; get and set pass
        // straight to the base.
        return base.SecondControlIDToEvaluate;
      }
      set {
        base.SecondControlIDToEvaluate = value;
      }
    }

    /// <summary>
    /// overridden
    /// </summary>
    [DefaultValue(GarlaNia.DES.ReportErrorsAfter.EachEdit)]
    public override ReportErrorsAfter ReportErrorsAfter {
      get {
        // Overridden to declare EachEdit as the default so the designer does not save that value
        // in markup; storage stays in the base.
        return base.ReportErrorsAfter;
      }
      set {
        base.ReportErrorsAfter = value;
      }
    }


    #endregion
    #region Validator Stuff

    /// <summary>
    /// not used.
    /// </summary>
    protected override bool CanSetValidationAction {
      get {
        // False blocks another action from being set, since the condition must be a
        // BaseIntMinMaxCondition for TransferProperties.
        return false;
      }
    }

    /// <summary>
    /// Transfer the properties to the action.Condition
    /// </summary>
    protected override void TransferProperties() 
    {
      base.TransferProperties();
      // Throws if the action's condition is not a BaseIntMinMaxCondition; every subclass's action
      // must supply one.
      BaseIntMinMaxCondition acond = (BaseIntMinMaxCondition)fValidatorAction.Condition;
      // Both bounds are copied on every call, so later changes to the properties reach the
      // condition the next time this runs.
      acond.Minimum = Minimum;
      acond.Maximum = Maximum;
    }
    #endregion
  }
  #endregion
}
