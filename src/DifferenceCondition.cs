using System;
using System.ComponentModel;
using System.Web.UI;
using System.Drawing.Design;

namespace GarlaNia.DES {
  /// <summary>
  /// Confirms the numerical difference between two controls is within
  /// the range that is supplied. The form of this condition is:
  /// control - secondControl operator difference
  /// </summary>

  [Description("Compares the numerical difference between two TextBoxes. The Operator and DifferenceValue to determine the comparison.")]
  public class DifferenceCondition : BaseDifferenceCondition, IDataTypeProperty {
    //=======================
    #region Variables

    protected String fDataType = "";
    #endregion this is all the Variables
    //=======================

    /// <summary>
    /// Creates an unitialized instance.
    /// </summary>
    public DifferenceCondition() : base() { }
    /// <summary>
    /// Creates an instance that can be bound using the DataBindings.
    /// </summary>
    /// <param name="pOwner">Specifies the DES object that owns this, which is either a Validator or other ConAgg.Condition. Pass null to create it as a stand alone condition.</param>
    public DifferenceCondition(Control pOwner)
      : base(pOwner) { }
    /// <summary>
    /// Creates an initialized instance and can be bound using the DataBindings.
    /// </summary>
    /// <param name="pControlIDToEvaluate">Specifies the ID of the primary control to be evaluated.</param>
    /// <param name="pSecondControlIDToEvaluate">Specifies the ID of the optional second control used to be evaluated.</param>
    public DifferenceCondition(String pControlIDToEvaluate, String pSecondControlIDToEvaluate)
      : base(pControlIDToEvaluate, pSecondControlIDToEvaluate) { }

    /// <summary>
    /// Creates an initialized instance and can be bound using the DataBindings.
    /// </summary>
    /// <param name="pOwner">Specifies the DES object that owns this, which is either a Validator or other ConAgg.Condition. Pass null to create it as a stand alone condition.</param>
    /// <param name="pControlIDToEvaluate">Specifies the ID of the primary control to be evaluated.</param>
    /// <param name="pSecondControlIDToEvaluate">Specifies the ID of the optional second control used to be evaluated.</param>
    public DifferenceCondition(Control pOwner, String pControlIDToEvaluate, String pSecondControlIDToEvaluate)
      : base(pOwner, pControlIDToEvaluate, pSecondControlIDToEvaluate) { }

    /// <summary>
    /// Creates an initialized instance and can be bound using the DataBindings.
    /// </summary>
    /// <param name="pOwner">Specifies the DES object that owns this, which is either a Validator or other ConAgg.Condition. Pass null to create it as a stand alone condition.</param>
    /// <param name="pControlToEvaluate">Specifies the primary control to be evaluated.</param>
    /// <param name="pSecondControlToEvaluate">Specifies the second control used to be evaluated.</param>
    public DifferenceCondition(Control pOwner, Control pControlToEvaluate, Control pSecondControlToEvaluate)
      : base(pOwner, pControlToEvaluate, pSecondControlToEvaluate) { }
    /// <summary>
    /// Confirms the primary control is within a numerical x value or range of the second control, where range is defined by the operator and the compare values. 
    /// </summary>
    /// <param name="pOwner">Specifies the DES object that owns this, which is either a Validator or other ConAgg.Condition. Pass null to create it as a stand alone condition.</param>
    /// <param name="pControlIDToEvaluate">Specifies the ID of the primary control to be evaluated.</param>
    /// <param name="pSecondControlIDToEvaluate">Specifies the second control used to be evaluated.</param>
    /// <param name="pOperator">Specify the operator to apply to the difference and difference value.</param>
    /// <param name="pDifferenceValue">Specifies the value the difference will be compared to. Its form must be compatible with the DataType property.</param>
    /// <param name="pDataType">Enter the name of one of the FieldDataTypes objects in DataTypes which describes the data format of the string in the textboxes. Examples: Text, Numeric, Date, Year.</param>
    public DifferenceCondition(Control pOwner, String pControlIDToEvaluate, String pSecondControlIDToEvaluate, ConditionOperator pOperator, double pDifferenceValue, String pDataType)
      : base(pOwner, pControlIDToEvaluate, pSecondControlIDToEvaluate, pOperator, pDifferenceValue) {
      // The name is stored without checking it. An unknown or empty name only matters when a type
      // converter is later resolved from it.
      DataType = pDataType;
    }
    /// <summary>
    /// Confirms the primary control is within a numerical x value or range of the second control, where range is defined by the operator and the compare values. 
    /// </summary>
    /// <param name="pOwner">Specifies the DES object that owns this, which is either a Validator or other ConAgg.Condition. Pass null to create it as a stand alone condition.</param>
    /// <param name="pControlToEvaluate">Specifies the primary control to be evaluated.</param>
    /// <param name="pSecondControlToEvaluate">Specifies the second control used to be evaluated.</param>
    /// <param name="pOperator">Specify the operator to apply to the difference and difference value.</param>
    /// <param name="pDifferenceValue">Specifies the value the difference will be compared to. Its form must be compatible with the DataType property.</param>
    /// <param name="pDataType">Enter the name of one of the FieldDataTypes objects in DataTypes which describes the data format of the string in the textboxes. Examples: Text, Numeric, Date, Year.</param>
    public DifferenceCondition(Control pOwner, Control pControlToEvaluate, Control pSecondControlToEvaluate, ConditionOperator pOperator, double pDifferenceValue, String pDataType)
      : base(pOwner, pControlToEvaluate, pSecondControlToEvaluate, pOperator, pDifferenceValue) {
      // As with the ID-based overload, the data type name is assigned after the base constructor
      // has already set the operator and DifferenceValue.
      DataType = pDataType;
    }

    #region Properties =========
    /// <summary>
    /// Defines the fields as the specified data type.
    /// </summary>
    [DefaultValue("")]
    [Category("Condition")]
    [Description("The datatype which the string value of the control represents.")]
    [Editor(typeof(GarlaNia.DES.DataType_TypeEditor), typeof(UITypeEditor))]
    public virtual String DataType {
      // An empty string is the default and means no data type has been named on this condition.
      get { return fDataType; }
      set { fDataType = value; }
    }
    #endregion Properties
  }
}
