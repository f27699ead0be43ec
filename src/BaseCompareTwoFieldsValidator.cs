using System.Web.UI;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace GarlaNia.DES
{
  /// <summary>
  /// Base validator for validating two fields using an operator.
  /// </summary>
  [Designer(typeof(BaseCompareTwoFieldsValidatorDesigner))]
  public abstract class BaseCompareTwoFieldsValidator : BaseTwoFldValidator
  {
    /// <summary>
    /// Equal is the default and matches the DefaultValue attribute on Operator; constructors
    /// without an operator keep it.
    /// </summary>
    protected ConditionOperator fOperator = ConditionOperator.Equal;

    //---------------------------------------------------------------
    //----------------------- Constructors -------------------------
    //---------------------------------------------------------------
    public BaseCompareTwoFieldsValidator()
    {
    }

    /// <summary>
    /// Constructor useful at design time to create the validator. Operator is needed for this version.
    /// </summary>
    public BaseCompareTwoFieldsValidator(string pErrorMessage, string pGroup,
      string pControlIDToEvaluate, string pSecondControlIDToEvaluate, ConditionOperator pOperator)
      : base(pErrorMessage, pGroup, pControlIDToEvaluate, pSecondControlIDToEvaluate)
    {
      // Set after the base constructor so the control IDs are in place first.
      Operator = pOperator;
    }

    /// <summary>
    /// For use in code to create the validator with all the basic properties. The Operator is
    /// defaulted to Equal.
    /// </summary>
    /// <param name="pEnabler"></param>
    /// <param name="pErrorFormatter"></param>
    /// <param name="pErrorMessage"></param>
    /// <param name="pSummaryErrorMessage"></param>
    /// <param name="pGroup"></param>
    public BaseCompareTwoFieldsValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
           string pErrorMessage, string pSummaryErrorMessage, string pGroup,
           string pControlIDToEvaluate, string pSecondControlIDToEvaluate)
      : base(pEnabler, pErrorFormatter,
             pErrorMessage, pSummaryErrorMessage, pGroup,
             pControlIDToEvaluate, pSecondControlIDToEvaluate)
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
    /// <param name="pOperator"></param>
    public BaseCompareTwoFieldsValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
           string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID, 
      string pSummaryErrorMessageLookupID, string pGroup,
           string pControlIDToEvaluate, string pSecondControlIDToEvaluate, ConditionOperator pOperator) 
      : base(pEnabler, pErrorFormatter,
             pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID,
             pGroup, pControlIDToEvaluate, pSecondControlIDToEvaluate)
    {
      Operator = pOperator;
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
    /// <param name="pOperator"></param>
    public BaseCompareTwoFieldsValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
           string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
           string pGroup,
           Control pControlToEvaluate, Control pSecondControlToEvaluate, ConditionOperator pOperator)
      : base(pEnabler, pErrorFormatter, 
             pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID,
             pGroup, pControlToEvaluate, pSecondControlToEvaluate)
    {
      Operator = pOperator;
    }


    //---------------------------------------------------------------
    //------------------ Property: Operator -------------------
    //---------------------------------------------------------------
    /// <summary>
    /// The comparison operator for matching the fields.
    /// </summary>
    [Category("Condition")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 100)]
    [Description("Determines how the two fields are compared.")]
    [DefaultValue( ConditionOperator.Equal)]
    public virtual ConditionOperator Operator
    {
      // Only stored here; the condition receives it in TransferProperties.
      get { return fOperator; }
      set { fOperator = value; }
    }

    protected override void TransferProperties()
    {
      base.TransferProperties();
      // The cast assumes the action's condition derives from BaseCompareTwoFieldsCondition; any
      // other condition type throws InvalidCastException here.
      BaseCompareTwoFieldsCondition lCondition = (BaseCompareTwoFieldsCondition) fValidatorAction.Condition;

      // Operator
      lCondition.Operator = Operator;
    }

  }
}
