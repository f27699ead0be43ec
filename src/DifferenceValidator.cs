using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Web.UI;

namespace GarlaNia.DES
{
  /// <summary>
  /// This Condition (validator, linked condition) validates the difference between two inputs.
  /// 
  /// A typical case is when you have a start and end, calculate the difference and apply the value
  /// to another control.
  /// </summary>
  [ToolboxData("<{0}:DifferenceValidator runat=\"server\" ></{0}:DifferenceValidator>")]
  public class DifferenceValidator : BaseDifferenceValidator, IDataTypeProperty
  {
    /// <summary>
    /// Starts as an empty string although DefaultValue says "String", so a newly created control
    /// does not hold the value the designer treats as default.
    /// </summary>
    protected string fDataType = "";

    //---------------------------------------------------------------
    //----------------------- Constructors -------------------------
    //---------------------------------------------------------------
    public DifferenceValidator()
      : base()
    {
    }

    /// <summary>
    /// Constructor useful at design time to create this validator. DataType is needed for this version.
    /// </summary>
    public DifferenceValidator(string pErrorMessage, string pGroup,
      string pControlIDToEvaluate, string pSecondControlIDToEvaluate, ConditionOperator pOperator,
      double pDifferenceValue, string pDataType)
      : base(pErrorMessage, pGroup, pControlIDToEvaluate, pSecondControlIDToEvaluate, pOperator,
        pDifferenceValue)
    {
      // Set last, after the base constructors have assigned the operator and difference.
      DataType = pDataType;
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
    public DifferenceValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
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
    public DifferenceValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
           string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
           string pGroup,
           string pControlIDToEvaluate, string pSecondControlIDToEvaluate, ConditionOperator pOperator,
      double pDifferenceValue, string pDataType)
      : base(pEnabler, pErrorFormatter,
             pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID,
             pGroup,
             pControlIDToEvaluate, pSecondControlIDToEvaluate, pOperator,
             pDifferenceValue)
    {
      DataType = pDataType;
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
    public DifferenceValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
           string pErrorMessage, string pSummaryErrorMessage, 
      string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup,
           System.Web.UI.Control pControlToEvaluate, System.Web.UI.Control pSecondControlToEvaluate,
      ConditionOperator pOperator, double pDifferenceValue, string pDataType)
      : base(pEnabler, pErrorFormatter,
             pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, 
             pGroup, pControlToEvaluate, pSecondControlToEvaluate, 
             pOperator, pDifferenceValue)
    {
      DataType = pDataType;
    }

    //---------------------------------------------------------------
    //------------------ Property: DataType -------------------
    //---------------------------------------------------------------
    /// <summary>
    /// Specifies the how to interpret the controls as a number.
    /// </summary>
    [Category("Condition")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)]
    [Editor(typeof(DataType_TypeEditor), typeof(UITypeEditor))]
    [DefaultValue("String")]
    [Description("The datatype which the string value of the controls represent.")]
    public virtual string DataType
    {
      get { return fDataType; }
      set { fDataType = value; }
    }

      /// <summary>
      /// The action created here supplies the condition that the TransferProperties casts expect.
      /// </summary>
      protected override BaseValidatorAction CreateAction()
    {
      return new DifferenceValidatorAction(this);
    }

    /// <summary>
    /// Returns false to stop a different validation action from replacing the one built by
    /// CreateAction.
    /// </summary>
    protected override bool CanSetValidationAction
    {
      get
      {
        return false;
      }
    }



    protected override void TransferProperties()
    {
      base.TransferProperties();
      // The cast throws if the action's condition is not a DifferenceCondition; the DataType value
      // itself is not copied here.
      DifferenceCondition lCondition = ((DifferenceCondition)fValidatorAction.Condition);
    }

  }
}
