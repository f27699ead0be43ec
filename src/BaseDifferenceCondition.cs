using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;

namespace GarlaNia.DES {
  /// <summary>
  /// Confirms the numerical difference between two controls is within
  /// the range that is supplied. The form of this condition is:
  /// control - secondControl operator difference
  /// </summary>

  public abstract class BaseDifferenceCondition : BaseCompareTwoFieldsCondition {
    //=======================
    #region Variables
    protected double fDifferenceValue;
    internal double fDiffResult;
    #endregion this is all the Variables
    //=======================

    /// <summary>
    /// Creates an unitialized instance.
    /// </summary>
    public BaseDifferenceCondition() : base() { }
    /// <summary>
    /// Creates an instance that can be bound using the DataBindings.
    /// </summary>
    /// <param name="pOwner">Specifies the DES object that owns this, which is either a Validator or other ConAgg.Condition. Pass null to create it as a stand alone condition.</param>
    public BaseDifferenceCondition(Control pOwner)
      : base(pOwner) { }
    /// <summary>
    /// Creates an initialized instance and can be bound using the DataBindings.
    /// </summary>
    /// <param name="pControlIDToEvaluate">Specifies the ID of the primary control to be evaluated.</param>
    /// <param name="pSecondControlIDToEvaluate">Specifies the ID of the optional second control used to be evaluated.</param>
    public BaseDifferenceCondition(String pControlIDToEvaluate, String pSecondControlIDToEvaluate)
      : base(pControlIDToEvaluate, pSecondControlIDToEvaluate) { }

    /// <summary>
    /// Creates an initialized instance and can be bound using the DataBindings.
    /// </summary>
    /// <param name="pOwner">Specifies the DES object that owns this, which is either a Validator or other ConAgg.Condition. Pass null to create it as a stand alone condition.</param>
    /// <param name="pControlIDToEvaluate">Specifies the ID of the primary control to be evaluated.</param>
    /// <param name="pSecondControlIDToEvaluate">Specifies the ID of the optional second control used to be evaluated.</param>
    public BaseDifferenceCondition(Control pOwner, String pControlIDToEvaluate, String pSecondControlIDToEvaluate)
      : base(pOwner, pControlIDToEvaluate, pSecondControlIDToEvaluate) { }

    /// <summary>
    /// Creates an initialized instance and can be bound using the DataBindings.
    /// </summary>
    /// <param name="pOwner">Specifies the DES object that owns this, which is either a Validator or other ConAgg.Condition. Pass null to create it as a stand alone condition.</param>
    /// <param name="pControlToEvaluate">Specifies the primary control to be evaluated.</param>
    /// <param name="pSecondControlToEvaluate">Specifies the second control used to be evaluated.</param>
    public BaseDifferenceCondition(Control pOwner, Control pControlToEvaluate, Control pSecondControlToEvaluate)
      : base(pOwner, pControlToEvaluate, pSecondControlToEvaluate) { }
    /// <summary>
    /// Confirms the primary control is within a numerical x value or range of the second control, where range is defined by the operator and the compare values. 
    /// </summary>
    /// <param name="pOwner">Specifies the DES object that owns this, which is either a Validator or other ConAgg.Condition. Pass null to create it as a stand alone condition.</param>
    /// <param name="pControlIDToEvaluate">Specifies the ID of the primary control to be evaluated.</param>
    /// <param name="pSecondControlIDToEvaluate">Specifies the second control used to be evaluated.</param>
    /// <param name="pOperator">Specify the operator to apply to the difference and difference value.</param>
    /// <param name="pDifferenceValue">Specifies the value the difference will be compared to. Its form must be compatible with the DataType property.</param>
    public BaseDifferenceCondition(Control pOwner, String pControlIDToEvaluate, String pSecondControlIDToEvaluate, ConditionOperator pOperator, double pDifferenceValue)
      : base(pOwner, pControlIDToEvaluate, pSecondControlIDToEvaluate, pOperator) {
      // The setter rejects negative values, so a negative pDifferenceValue makes this constructor
      // throw ArgumentException.
      DifferenceValue = pDifferenceValue;
    }
    /// <summary>
    /// Confirms the primary control is within a numerical x value or range of the second control, where range is defined by the operator and the compare values. 
    /// </summary>
    /// <param name="pOwner">Specifies the DES object that owns this, which is either a Validator or other ConAgg.Condition. Pass null to create it as a stand alone condition.</param>
    /// <param name="pControlToEvaluate">Specifies the primary control to be evaluated.</param>
    /// <param name="pSecondControlToEvaluate">Specifies the second control used to be evaluated.</param>
    /// <param name="pOperator">Specify the operator to apply to the difference and difference value.</param>
    /// <param name="pDifferenceValue">Specifies the value the difference will be compared to. Its form must be compatible with the DataType property.</param>
    public BaseDifferenceCondition(Control pOwner, Control pControlToEvaluate, Control pSecondControlToEvaluate, ConditionOperator pOperator, double pDifferenceValue)
      : base(pOwner, pControlToEvaluate, pSecondControlToEvaluate, pOperator) {
      DifferenceValue = pDifferenceValue;
    }

    #region Properties =========

    /// <summary>
    /// A the value to be compared to the difference between the two values. Its format must be compatible with the DataType property. 
    /// </summary>
    [Category("Condition")]
    [Description("A the value to be compared to the difference between the two values. Its format must be compatible with the DataType property.")]
    [DefaultValue(0)]
    public virtual double DifferenceValue {
      get {
        return fDifferenceValue;
      }
      set {
        // Zero is allowed; negatives are refused because the difference is always compared as an
        // absolute value, so a negative limit could never be meaningful.
        if (value >= 0.0) {
          fDifferenceValue = value;
        }
        else throw new System.ArgumentException("DifferenceValue must be 0 or higher.");
      }
    }
    //=========
    override protected String EvalFunctionName {
      get {
        return "DES_EvalDiffCond";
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
    #endregion Properties

    #region Methods

    protected override void PrepareBody() {
      base.PrepareBody();
      // A converter whose OneMultiplier is zero has no unit for a difference, so this condition
      // fails during preparation rather than producing a meaningless result later.
      if (fDESTypeConverter.OneMultiplier == 0) {
        throw new DESException("Cannot use a DifferenceCondition with the datatype [" + fDESTypeConverter.Name + "]. Correct the " + GetName() + "DataType property or GetDESTypeConverter() method.");
      }
    }

    /// <summary>
    /// Returns 1 when the comparison holds, 0 when it fails, and -1 when it cannot be evaluated:
    /// either value is missing or any step throws.
    /// </summary>
    public override int EvaluateCondition() {
      try {
        Object c1 = fDESTypeConverter.GetControlValue(this.ControlToEvaluate, Trim);
        Object c2 = fDESTypeConverter.GetControlValue(this.SecondControlToEvaluate, Trim);

        // An empty or unconvertible field yields null here; -1 leaves the decision to the caller
        // instead of reporting a failure.
        if (c1 == null || c2 == null) {
          return -1;
        }
        else {
          // The order of the two controls does not matter because the absolute value is taken. For
          // example, 10 and 25 give 15 either way.
          double lResult = Math.Abs(fDESTypeConverter.ConvertNativeToDouble(c1) - fDESTypeConverter.ConvertNativeToDouble(c2));
          // Divides the raw difference into units of the data type. For example, a raw difference
          // of 7200 with OneMultiplier 3600 becomes 2. A multiplier of 1 is skipped because
          // dividing by it changes nothing.
          if (fDESTypeConverter.OneMultiplier != 0 && fDESTypeConverter.OneMultiplier != 1) {
            lResult = lResult / fDESTypeConverter.OneMultiplier;
          }
          // Stored only so DefineProperties can send the computed difference to the client after a
          // failed evaluation.
          fDiffResult = lResult;
          return EvalWithOperator(this.Operator, lResult, this.DifferenceValue, fDESTypeConverter.Comparer) ? 1 : 0;
        }
      }
      catch (Exception) {
        return -1;
      }
    }

    /// <summary>
    /// The client-side evaluation function named in EvalFunctionName is expected to be in the
    /// Validation3 script file, so it is registered here alongside whatever the base class
    /// registers.
    /// </summary>
    public override void DefineJavaScript(DESPage pPage) {
      base.DefineJavaScript(pPage);
      pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Validation3);
    }

    override protected void DefineProperties(ScriptBuilder pScriptBuilder) {
      base.DefineProperties(pScriptBuilder);

      // A whole number is sent as an int so the script receives 5 rather than 5.0. Values beyond
      // the Int32 range would make Convert.ToInt32 throw.
      if (Math.Round(DifferenceValue) == DifferenceValue) {
        pScriptBuilder.RegisterValue("Diff", Convert.ToInt32(DifferenceValue));
      }
      else {
        pScriptBuilder.RegisterValue("Diff", DifferenceValue);
      }
      // The client receives the converter's client-side multiplier, which may differ from
      // OneMultiplier used on the server.
      pScriptBuilder.RegisterValue("OneMult", fDESTypeConverter.CSOneMultiplier);

      // The last difference is only sent when the previous evaluation failed (0). After a pass or
      // a -1, fDiffResult may be stale and is not sent.
      if (this.LastEvaluateResult == 0) {
        pScriptBuilder.RegisterValue("DiffRes", fDiffResult);
      }
    }
    override protected String DescribeBody() {
      return DescribeControlToEvaluate() + " minus " + DescribeSecondControlToEvaluate() + BaseCondition.DescribeOperator(this.Operator) + this.DifferenceValue;
    }
    public override void CopyFrom(BaseCondition pSource) {
      base.CopyFrom(pSource);
      // The cast throws InvalidCastException when pSource is not a BaseDifferenceCondition.
      DifferenceValue = ((BaseDifferenceCondition)pSource).DifferenceValue;
    }
    #endregion

  }
}
