using System;
using System.Collections.Generic;
using System.Web.UI;
using System.ComponentModel;
using System.Drawing.Design;


namespace GarlaNia.DES
{
  /// <summary>
  /// Base class for conditions that compare the value of an input control
  /// value to a converted VALUE using an Operator.
  /// </summary>
  public abstract class BaseCompareToValueCondition : BaseOneFieldCondition
  {
    protected ConditionOperator fOperator;
    protected string fValueToCompare = "";
    protected object fValueObj;

    #region Constructors
    //-----------------------------------------------
    // Public Methods
    //-----------------------------------------------

    /// <summary>
    /// Default constructor
    /// </summary>
    public BaseCompareToValueCondition() : base() { }



    /// <summary>
    /// Constructor that intializes the Owner property
    /// </summary>
    public BaseCompareToValueCondition(System.Web.UI.Control pOwner) :
      base(pOwner) { }

    /// <summary>
    /// Constructor that intializes the ControlIDToEvaluate property
    /// </summary>
    public BaseCompareToValueCondition(string pControlIDToEvaluate) :
      base(pControlIDToEvaluate)
    { }

    /// <summary>
    /// Constructor that intializes the Owner and ControlIDToEvaluate properties
    /// </summary>
    public BaseCompareToValueCondition(System.Web.UI.Control pOwner, string pControlIDToEvaluate) :
      base(pOwner, pControlIDToEvaluate)
    { }


    /// <summary>
    /// Constructor that intializes the Owner and ControlToEvaluate properties
    /// </summary>
    public BaseCompareToValueCondition(System.Web.UI.Control pOwner, System.Web.UI.Control pControlToEvaluate) :
      base(pOwner, pControlToEvaluate) 
    { }

    /// <summary>
    /// Constructor that intializes the Owner, ControlIDToEvaluate,
    /// Operator, and ValueToCompare properties.
    /// </summary>
    public BaseCompareToValueCondition(System.Web.UI.Control pOwner, string pControlIDToEvaluate, ConditionOperator pOperator,
      string pValueToCompare) :
      base(pOwner, pControlIDToEvaluate)
    {
      Operator = pOperator;
      ValueToCompare = pValueToCompare;
    }

    /// <summary>
    /// Constructor that intializes the Owner, ControlToEvaluate,
    /// Operator, and ValueToCompare properties.
    /// </summary>
    public BaseCompareToValueCondition(System.Web.UI.Control pOwner, System.Web.UI.Control pControlToEvaluate, ConditionOperator pOperator,
      string pValueToCompare) :
      base(pOwner, pControlToEvaluate) 
    {
      Operator = pOperator;
      ValueToCompare = pValueToCompare;
    }

    #endregion
    //-----------------------------------------------
    // Public Properties
    //-----------------------------------------------

    /// <summary>
    /// Determines how the field is compared to ValueToCompare.
    /// </summary>
    [Description("Determines how the field is compared to ValueToCompare.")]
    [DefaultValue(ConditionOperator.Equal)]
    [Category("Condition")]
    public virtual ConditionOperator Operator
    {
      get
      {
        return fOperator;
      }
      set
      {
        fOperator = value;
      }
    }

    /// <summary>
    /// A string representing the value to be compared. Its format must be compatible with the  DataType property. 
    /// </summary>
    [Description("A string representing the value to be compared. Its format must be compatible with the DataType property.")]
    [DefaultValue("")]
    [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
    [Category("Condition")]
    public virtual string ValueToCompare
    {
      get
      {
        return fValueToCompare;
      }
      set
      {
        fValueToCompare = value;
      }
    }


    /// <summary>
    /// Same as ValueToCompare except it is automatically converted to and from 
    /// native to .NET when the property is set and read.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual object ValueToCompareAsNative
    {
      get
      {
        return DESTypeConverter.ConvertFrom(ValueToCompare);
      }
      set
      {
        try
        {
          ValueToCompare = DESTypeConverter.NativeToString(this, value);
        }
        catch (Exception)
        {
          throw new ArgumentException("Cannot assign the value [" + value.ToString() + "] to " + GetName() + "ValueToCompareAsNative. The DataType may be incorrectly setup.");
        }
      }
    }

    //-----------------------------------------------
    // Inherited Methods and Properties
    //-----------------------------------------------

    public override string InitFunctionName
    {
      get
      {
        return "DES_InitCompValCond";
      }
    }

    protected override string EvalFunctionName
    {
      get
      {
        return "DES_EvalCompValCond";
      }
    }


    /// <summary>
    /// PRIVATE: Used by the Trial and Release messages
    /// </summary>
    protected internal override int ProductLicense
    {
      get
      {
        return 1;
      }
    }



    protected override void PrepareBody()
    {
      base.PrepareBody();
      // An empty ValueToCompare is not converted. CanEvaluate blocks evaluation in that case, so
      // fValueObj is never used while empty.
      if (ValueToCompare.Length > 0)
      {
        fValueObj = fDESTypeConverter.ConvertFrom(ValueToCompare);
        ValidatePropertyMatchesDataType(fValueObj, GetName() + "ValueToCompare", ValueToCompare, fDESTypeConverter.Name);
      }
    }

    public override bool CanEvaluate()
    {
      // With no ValueToCompare, the condition cannot be evaluated at all, so it does not give a
      // true or false result.
      return base.CanEvaluate() && ValueToCompare.Length>0;
    }

    public override int EvaluateCondition()
    {
      try
      {
        object valObj = fDESTypeConverter.GetControlValue(ControlToEvaluate, Trim);
        if (valObj == null)
          return -1;

        // The control value is the left operand. For example, with GreaterThan and a
        // ValueToCompare of "5", an input of 7 gives 1.
        return EvalWithOperator(Operator, valObj, fValueObj, fDESTypeConverter.Comparer) ? 1 : 0;
      }
      catch (Exception)
      {
        // Any exception during conversion or comparison gives -1 and is not thrown.
        return -1;       // Problem with the object format (i.e. it has the wrong DataType)
      }
    }

    protected override void DefineProperties(ScriptBuilder pScriptBuilder)
    {
      base.DefineProperties(pScriptBuilder);
      RegisterConverter(pScriptBuilder);
      RegisterComparer(pScriptBuilder);
      RegisterOperator(pScriptBuilder, Operator);
      // Unlike the range bounds, ValTxt is always registered, even when it is empty.
      pScriptBuilder.RegisterValue("ValTxt", ValueToCompare);
    }

    protected override string DescribeBody()
    {
      return DescribeControlToEvaluate() + DescribeOperator(Operator) + ValueToCompare;
    }

    public override void CopyFrom(BaseCondition pSource)
    {
      base.CopyFrom(pSource);
      // pSource must be a BaseCompareToValueCondition; any other type throws InvalidCastException.
      // fValueObj is not copied, and PrepareBody rebuilds it.
      Operator = ((BaseCompareToValueCondition)pSource).Operator;
      ValueToCompare = ((BaseCompareToValueCondition)pSource).ValueToCompare;
    }


  }
}
