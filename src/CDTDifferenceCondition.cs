using System;
using System.ComponentModel;

namespace GarlaNia.DES {
  /// <summary>
  /// Confirms the numerical difference between two controls is within
  /// the range that is supplied. The form of this condition is:
  /// control - secondControl operator difference
  /// </summary>
  /// <remarks>
  /// This class has NO design-time support. Don't put it on the form's designer.
  /// </remarks>

  public class CDTDifferenceCondition : BaseDifferenceCondition {
    //=======================

    /// <summary>
    /// Creates an instance and assigns its TypeConverter from pTCD.
    /// </summary>
    /// <param name="pTCD">Specifies the CustomDataType object attached to this condition.</param>
    public CDTDifferenceCondition(DESTypeConverter pTCD) : base() {
      // The supplied converter is assigned directly instead of being resolved from a DataType
      // name, so this class has no DataType property. A converter with OneMultiplier 0 is still
      // rejected in PrepareBody.
      fDESTypeConverter = pTCD;
    }
    /// <summary>
    /// Creates an instance that can be bound using the DataBindings.
    /// </summary>
    /// <param name="pOwner">Specifies the DES object that owns this, which is either a Validator or other ConAgg.Condition. Pass null to create it as a stand alone condition.</param>
    /// <param name="pTCD">Specifies the CustomDataType object attached to this condition.</param>
    public CDTDifferenceCondition(System.Web.UI.Control pOwner, DESTypeConverter pTCD)
      : base(pOwner) {
      // Assigned after the base constructor runs, so the base constructors must not depend on
      // fDESTypeConverter.
      fDESTypeConverter = pTCD;
    }
    /// <summary>
    /// Creates an initialized instance, assigns a TypeConverter based upon pTCD, and can be bound using the DataBindings.
    /// </summary>
    /// <param name="pControlIDToEvaluate">Specifies the ID of the primary control to be evaluated.</param>
    /// <param name="pSecondControlIDToEvaluate">Specifies the ID of the optional second control used to be evaluated.</param>
    /// <param name="pTCD">Specifies the CustomDataType object attached to this condition.</param>
    public CDTDifferenceCondition(String pControlIDToEvaluate, String pSecondControlIDToEvaluate, DESTypeConverter pTCD)
      : base(pControlIDToEvaluate, pSecondControlIDToEvaluate) {
      fDESTypeConverter = pTCD;
    }

    /// <summary>
    /// Creates an initialized instance, assigns a TypeConverter based upon pTCD, and can be bound using the DataBindings.
    /// </summary>
    /// <param name="pOwner">Specifies the DES object that owns this, which is either a Validator or other ConAgg.Condition. Pass null to create it as a stand alone condition.</param>
    /// <param name="pControlIDToEvaluate">Specifies the ID of the primary control to be evaluated.</param>
    /// <param name="pSecondControlIDToEvaluate">Specifies the ID of the optional second control used to be evaluated.</param>
    /// <param name="pTCD">Specifies the CustomDataType object attached to this condition.</param>
    public CDTDifferenceCondition(System.Web.UI.Control pOwner, String pControlIDToEvaluate, String pSecondControlIDToEvaluate, DESTypeConverter pTCD)
      : base(pOwner, pControlIDToEvaluate, pSecondControlIDToEvaluate) {
      // Each overload assigns the converter last, after the base constructor has finished its own
      // setup.
      fDESTypeConverter = pTCD;
    }

    /// <summary>
    /// Creates an initialized instance, assigns a TypeConverter based upon pTCD, and can be bound using the DataBindings.
    /// </summary>
    /// <param name="pOwner">Specifies the DES object that owns this, which is either a Validator or other ConAgg.Condition. Pass null to create it as a stand alone condition.</param>
    /// <param name="pControlToEvaluate">Specifies the primary control to be evaluated.</param>
    /// <param name="pSecondControlToEvaluate">Specifies the second control used to be evaluated.</param>
    /// <param name="pTCD">Specifies the CustomDataType object attached to this condition.</param>
    public CDTDifferenceCondition(System.Web.UI.Control pOwner, System.Web.UI.Control pControlToEvaluate, System.Web.UI.Control pSecondControlToEvaluate, DESTypeConverter pTCD)
      : base(pOwner, pControlToEvaluate, pSecondControlToEvaluate) {
      fDESTypeConverter = pTCD;
    }
    /// <summary>
    /// Confirms the primary control is within a numerical x value or range of the second control, where range is defined by the operator and the compare values. 
    /// </summary>
    /// <param name="pOwner">Specifies the DES object that owns this, which is either a Validator or other ConAgg.Condition. Pass null to create it as a stand alone condition.</param>
    /// <param name="pControlIDToEvaluate">Specifies the ID of the primary control to be evaluated.</param>
    /// <param name="pSecondControlIDToEvaluate">Specifies the second control used to be evaluated.</param>
    /// <param name="pOperator">Specify the operator to apply to the difference and difference value.</param>
    /// <param name="pDifferenceValue">Specifies the value the difference will be compared to. Its form must be compatible with the DataType property.</param>
    /// <param name="pTCD">Specifies the CustomDataType object attached to this condition.</param>
    public CDTDifferenceCondition(System.Web.UI.Control pOwner, String pControlIDToEvaluate, String pSecondControlIDToEvaluate, ConditionOperator pOperator, double pDifferenceValue, DESTypeConverter pTCD)
      : base(pOwner, pControlIDToEvaluate, pSecondControlIDToEvaluate, pOperator, pDifferenceValue) {
      // pDifferenceValue is checked by the base constructor before this runs, so a negative value
      // throws before the converter is stored.
      fDESTypeConverter = pTCD;
    }
    /// <summary>
    /// Confirms the primary control is within a numerical x value or range of the second control, where range is defined by the operator and the compare values. 
    /// </summary>
    /// <param name="pOwner">Specifies the DES object that owns this, which is either a Validator or other ConAgg.Condition. Pass null to create it as a stand alone condition.</param>
    /// <param name="pControlToEvaluate">Specifies the primary control to be evaluated.</param>
    /// <param name="pSecondControlToEvaluate">Specifies the second control used to be evaluated.</param>
    /// <param name="pOperator">Specify the operator to apply to the difference and difference value.</param>
    /// <param name="pDifferenceValue">Specifies the value the difference will be compared to. Its form must be compatible with the DataType property.</param>
    /// <param name="pTCD">Specifies the CustomDataType object attached to this condition.</param>
    public CDTDifferenceCondition(System.Web.UI.Control pOwner, System.Web.UI.Control pControlToEvaluate, System.Web.UI.Control pSecondControlToEvaluate, ConditionOperator pOperator, double pDifferenceValue, DESTypeConverter pTCD)
      : base(pOwner, pControlToEvaluate, pSecondControlToEvaluate, pOperator, pDifferenceValue) {
      // A null pTCD is stored as given. Evaluation would then fail, and EvaluateCondition's catch
      // turns that failure into -1.
      fDESTypeConverter = pTCD;
    }

  }
}
