using System;
using System.Web.UI;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel;

namespace GarlaNia.DES
{
  /// <summary>
  /// Base validator for calculating the difference between two fields and validating it against a value.
  /// </summary>
  [Designer(typeof(BaseDifferenceValidatorDesigner))]
  public abstract class BaseDifferenceValidator : BaseCompareTwoFieldsValidator
  {
    /// <summary>
    /// Zero is the default and the smallest value the DifferenceValue setter accepts.
    /// </summary>
    protected double fDifferenceValue = 0;

    //---------------------------------------------------------------
    //----------------------- Constructors -------------------------
    //---------------------------------------------------------------
    public BaseDifferenceValidator()
      : base()
    {
    }

    /// <summary>
    /// Constructor useful at design time to create the validator. Operator is needed for this version.
    /// </summary>
    public BaseDifferenceValidator(string pErrorMessage, string pGroup,
      string pControlIDToEvaluate, string pSecondControlIDToEvaluate, ConditionOperator pOperator,
      double pDifferenceValue)
      : base(pErrorMessage, pGroup, pControlIDToEvaluate, pSecondControlIDToEvaluate, pOperator)
    {
      // Goes through the setter so a negative value throws during construction.
      DifferenceValue = pDifferenceValue;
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
    public BaseDifferenceValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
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
    /// <param name="pDifference"></param>
    public BaseDifferenceValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
           string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID, 
      string pSummaryErrorMessageLookupID, string pGroup,
           string pControlIDToEvaluate, string pSecondControlIDToEvaluate, ConditionOperator pOperator, 
      double pDifferenceValue)
      : base(pEnabler, pErrorFormatter,
             pErrorMessage, pSummaryErrorMessage, 
      pErrorMessageLookupID, pSummaryErrorMessageLookupID,
      pGroup,
             pControlIDToEvaluate, pSecondControlIDToEvaluate, pOperator)
    {
      DifferenceValue = pDifferenceValue;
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
    /// <param name="pDifference"></param>
    public BaseDifferenceValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
           string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID, 
      string pSummaryErrorMessageLookupID, string pGroup,
           Control pControlToEvaluate, Control pSecondControlToEvaluate,
      ConditionOperator pOperator, double pDifferenceValue)
      : base(pEnabler, pErrorFormatter,
             pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID,
             pGroup, pControlToEvaluate, pSecondControlToEvaluate, pOperator)
    {
      DifferenceValue = pDifferenceValue;
    }


    //---------------------------------------------------------------
    //------------------ Property: DifferenceValue -------------------
    //---------------------------------------------------------------
    /// <summary>
    /// The value to compare to the difference between the two values. Must be 0 or higher.
    /// </summary>
    [Category("Condition")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 120)]
    [DefaultValue(0)]
    [Description("A the value to be compared to the difference between the two values. Its format must be compatible with the DataType property.")]
    public virtual double DifferenceValue
    {
      get { return fDifferenceValue; }
      set {
        // Negative values are rejected with ArgumentException and the stored value is unchanged;
        // zero is allowed.
        if (value >= 0)
          fDifferenceValue = value;
        else
          throw new ArgumentException("DifferenceValue must be 0 or higher.");
      }
    }

    protected override void TransferProperties()
    {
      base.TransferProperties();
      // Runs after base.TransferProperties, so the operator and both connections are already on
      // the condition. The cast assumes a BaseDifferenceCondition.
      BaseDifferenceCondition lCondition = (BaseDifferenceCondition)fValidatorAction.Condition;

      lCondition.DifferenceValue = DifferenceValue;
    }

  }
}
