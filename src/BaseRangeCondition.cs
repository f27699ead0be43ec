using System;
using System.Collections.Generic;
using System.Web.UI;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace GarlaNia.DES
{
  /// <summary>
  /// Base class for conditions that compare a user input value to 
  /// two boundaries, minimum and maximum
  /// </summary>
  public abstract class BaseRangeCondition : BaseOneFieldCondition
  {
    /// <summary>
    /// Converted forms of Minimum and Maximum, filled by PrepareBody. A null entry means that bound
    /// is not in use.
    /// </summary>
    protected object fMinObj;
    protected object fMaxObj;
    protected string fMinimum = "";
    protected string fMaximum = "";

    /// <summary>
    /// Default constructor
    /// </summary>
    public BaseRangeCondition() : base() { }

    /// <summary>
    /// Constructor initializing the Owner property
    /// </summary>
    public BaseRangeCondition(System.Web.UI.Control pOwner) : base(pOwner) { }

    /// <summary>
    /// Constructor initializing ControlIDToEvaluate property
    /// </summary>
    public BaseRangeCondition(string pControlIDToEvaluate) : base(pControlIDToEvaluate) { }

    /// <summary>
    /// Constructor initializing the Owner and ControlIDToEvaluate properties
    /// </summary>
    public BaseRangeCondition(System.Web.UI.Control pOwner, string pControlIDToEvaluate) : base(pOwner, pControlIDToEvaluate) { }

    /// <summary>
    /// Constructor initializing the Owner and ControlToEvaluate properties
    /// </summary>
    public BaseRangeCondition(System.Web.UI.Control pOwner, System.Web.UI.Control pControlToEvaluate) : base(pOwner, pControlToEvaluate) { }

    /// <summary>
    /// Constructor that initialized the Owner, ControlIDToEvaluate, Minimum, and Maximum properties.
    /// </summary>
    public BaseRangeCondition(System.Web.UI.Control pOwner, string pControlIDToEvaluate, string pMinimum, string pMaximum) : base(pOwner, pControlIDToEvaluate)
    {
      Minimum = pMinimum;
      Maximum = pMaximum;
    }

    /// <summary>
    /// Constructor that initialized the Owner, ControlToEvaluate, Minimum, and Maximum properties.
    /// </summary>
    public BaseRangeCondition(System.Web.UI.Control pOwner, System.Web.UI.Control pControlToEvaluate, string pMinimum, string pMaximum) : base(pOwner, pControlToEvaluate) 
    {
      Minimum = pMinimum;
      Maximum = pMaximum;
    }

    /// <summary>
    /// A string representing the minimum value of the range. Its format must be compatible with the DataType property. 
    /// Leave blank to use no minimum.
    /// </summary>
    [DefaultValue("")]
    [Description("A string representing the minimum value of the range. Its format must be compatible with the DataType property. Leave blank to use no minimum.")]
    [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
    [Category("Condition")]
    public virtual string Minimum
    {
      get
      {
        return fMinimum;
      }
      set
      {
        fMinimum = value;
      }
    }

    /// <summary>
    /// Same as Minimum except it is automatically converted to and from 
    /// native to .NET when the property is set and read.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public virtual object MinimumAsNative
    {
      get
      {
        return DESTypeConverter.ConvertFrom(Minimum);
      }
      set
      {
        try
        {
          Minimum = DESTypeConverter.NativeToString(this, value);
        }
        catch (Exception)
        {
          throw new ArgumentException("Cannot assign the value [" + value.ToString() + "] to " + GetName() + "MinimumAsNative. The DataType may be incorrectly setup.");
        }
      }
    }

    /// <summary>
    /// A string representing the maximum value of the range. Its format must be compatible with the DataType property. 
    /// Leave blank to use no maximum.
    /// </summary>
    [Category("Condition")]
    [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
    [Description("A string representing the maximum value of the range. Its format must be compatible with the DataType property. Leave blank to use no maximum.")]
    [DefaultValue("")]
    public virtual string Maximum
    {
      get
      {
        return fMaximum;
      }
      set
      {
        fMaximum = value;
      }
    }

    /// <summary>
    /// Same as Maximum except it is automatically converted to and from 
    /// native to .NET when the property is set and read.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual object MaximumAsNative
    {
      get
      {
        return DESTypeConverter.ConvertFrom(Maximum);
      }
      set
      {
        try
        {
          Maximum = DESTypeConverter.NativeToString(this, value);
        }
        catch (Exception)
        {
          throw new ArgumentException("Cannot assign the value [" + value.ToString() + "] to " + GetName() + "MaximumAsNative. The DataType may be incorrectly setup.");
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
        return "DES_InitRangeCond";
      }
    }

    protected override string EvalFunctionName
    {
      get
      {
        return "DES_EvalRangeCond";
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
      // An empty Minimum means there is no lower bound, so it is neither converted nor checked
      // against the DataType.
      if (Minimum.Length > 0)
      {
        fMinObj = fDESTypeConverter.ConvertFrom(Minimum);
        // This checks that the bound text could be read as the DataType, so a bad setting is
        // reported here and is not silently treated as a failed evaluation later.
        ValidatePropertyMatchesDataType(fMinObj, GetName() + "Minimum", Minimum, fDESTypeConverter.Name);
      }
      else
        fMinObj = null;

      // The same rule applies to Maximum: an empty string leaves the range open above.
      if (Maximum.Length > 0)
      {
        fMaxObj = fDESTypeConverter.ConvertFrom(Maximum);
        ValidatePropertyMatchesDataType(fMaxObj, GetName() + "Maximum", Maximum, fDESTypeConverter.Name);
      }
      else
        fMaxObj = null;
    }


    public override int EvaluateCondition()
    {
      try
      {
        // A null value means the control has nothing that can be evaluated, which gives -1
        // ("cannot evaluate") and not 0 ("false").
        object valObj = fDESTypeConverter.GetControlValue(ControlToEvaluate, Trim);
        if (valObj == null)
          return -1;

        // The bounds are inclusive, and the converted bound is the left operand: min <= value and
        // max >= value. For example, with Minimum "1" and Maximum "10", the values 1 and 10 both
        // give 1 and 11 gives 0. An empty bound is skipped, so with no bounds at all any non-null
        // value gives 1. This relies on PrepareBody having run, because fMinObj and fMaxObj are
        // only set there.
        if ((Minimum.Length == 0 || EvalWithOperator(ConditionOperator.LessThanEqual, fMinObj, valObj, fDESTypeConverter.Comparer))
            && (Maximum.Length == 0 || EvalWithOperator(ConditionOperator.GreaterThanEqual, fMaxObj, valObj, fDESTypeConverter.Comparer)))
          return 1;
        else
          return 0;

      }
      catch (Exception)
      {
        // Any exception, such as a value or comparer that does not fit the DataType, is reported
        // as -1 and not thrown.
        return -1;       // Problem with the object format (i.e. it has the wrong DataType)
      }
    }

    protected override void DefineProperties(ScriptBuilder pScriptBuilder)
    {
      base.DefineProperties(pScriptBuilder);
      RegisterConverter(pScriptBuilder);
      RegisterComparer(pScriptBuilder);
      // An empty bound is not registered, so the browser script sees that property as absent,
      // which matches the server's handling of an empty bound.
      if (Minimum.Length > 0)
        pScriptBuilder.RegisterValue("MinTxt", Minimum);
      if (Maximum.Length > 0)
        pScriptBuilder.RegisterValue("MaxTxt", Maximum);
    }


    protected override string DescribeBody()
    {
      string MyName = DescribeControlToEvaluate();
      // The wording follows the inclusive comparison, for example "Qty between 1 and 10" or "Qty
      // greater than or equal 1".
      if (Minimum.Length > 0 && Maximum.Length > 0)
        MyName += " between " + Minimum + " and " + Maximum;
      else if (Minimum.Length > 0)
        MyName += " greater than or equal " + Minimum;
      else if (Maximum.Length > 0)
        MyName += " less than or equal " + Maximum;
      return MyName;
    }

    /// <summary>
    /// pSource must be a BaseRangeCondition; any other type throws InvalidCastException. Only the
    /// text settings are copied. The converted bounds are rebuilt by PrepareBody.
    /// </summary>
    public override void CopyFrom(BaseCondition pSource)
    {
      base.CopyFrom(pSource);
      this.Minimum = ((BaseRangeCondition)pSource).Minimum;
      this.Maximum = ((BaseRangeCondition)pSource).Maximum;
    }
  }


  /// <summary>
  /// Evaluates a control for a value that falls inside a range defined by
  /// a minimum and a maximum.
  /// </summary>
  [Description("Compares the value of any text field to a range determined by the Minimum and Maximum properties.")]
  public class RangeCondition : BaseRangeCondition, IDataTypeProperty
  {
    protected string fDataType = "";

    /// <summary>
    /// Default constructor
    /// </summary>
    public RangeCondition() : base() { }

    /// <summary>
    /// Constructor that intializes the Owner property
    /// </summary>
    public RangeCondition(System.Web.UI.Control pOwner) : base(pOwner) { }

    /// <summary>
    /// Constructor that intializes the ControlIDToEvaluate property
    /// </summary>
    public RangeCondition(string pControlIDToEvaluate) : base(pControlIDToEvaluate) { }

    /// <summary>
    /// Constructor that intializes the Owner and ControlIDToEvaluate properties
    /// </summary>
    public RangeCondition(System.Web.UI.Control pOwner, string pControlIDToEvaluate) : base(pOwner, pControlIDToEvaluate) { }

    /// <summary>
    /// Constructor that intializes the Owner and ControlToEvaluate properties
    /// </summary>
    public RangeCondition(System.Web.UI.Control pOwner, System.Web.UI.Control pControlToEvaluate) : base(pOwner, pControlToEvaluate) { }

    /// <summary>
    /// Constructor that intializes the Owner, ControlIDToEvaluate, Minimum,
    /// Maximum, and DataType properties.
    /// </summary>
    public RangeCondition(System.Web.UI.Control pOwner, string pControlIDToEvaluate,
      string pMinimum, string pMaximum,
      string pDataType) : base(pOwner, pControlIDToEvaluate, pMinimum, pMaximum)
    {
      DataType = pDataType;
    }

    /// <summary>
    /// Constructor that intializes the Owner, ControlToEvaluate, Minimum,
    /// Maximum, and DataType properties.
    /// </summary>
    public RangeCondition(System.Web.UI.Control pOwner, System.Web.UI.Control pControlToEvaluate,
      string pMinimum, string pMaximum,
      string pDataType) : base(pOwner, pControlToEvaluate, pMinimum, pMaximum)
    {
      DataType = pDataType;
    }

    //-----------------------------------------------
    // Public Properties
    //-----------------------------------------------


    /// <summary>
    /// The datatype which the string value of the control represents.
    /// </summary>
    [Editor(typeof(DataType_TypeEditor), typeof(UITypeEditor))]
    [Description("The datatype which the string value of the control represents.")]
    [DefaultValue("")]
    [Category("Condition")]
    public virtual string DataType
    {
      get
      {
        return fDataType;
      }
      set
      {
        fDataType = value;
      }
    }

  }



  /// <summary>
  /// PRIVATE: Evaluates a control with a context of the given
  /// converter and comparer for a range of values.
  /// </summary>
  public class CDTRangeCondition : BaseRangeCondition
  {

    /// <summary>
    /// Constructor that provides the initialized DESTypeConverter to use for conversions..
    /// </summary>
    public CDTRangeCondition(DESTypeConverter pTCD) : base()
    {
      // This subclass has no DataType property. The caller supplies the converter directly, and
      // that converter sets the conversion and the comparison for this condition.
      fDESTypeConverter = pTCD;
    }

    /// <summary>
    /// Constructor that provides the initialized DESTypeConverter to use for conversions..
    /// </summary>
    public CDTRangeCondition(System.Web.UI.Control pOwner, DESTypeConverter pTCD) : base(pOwner)
    {
      fDESTypeConverter = pTCD;
    }


    /// <summary>
    /// Constructor that provides the initialized DESTypeConverter to use for conversions..
    /// </summary>
    public CDTRangeCondition(string pControlIDToEvaluate, DESTypeConverter pTCD) : base(pControlIDToEvaluate)
    {
      fDESTypeConverter = pTCD;
    }


    /// <summary>
    /// Constructor that provides the initialized DESTypeConverter to use for conversions..
    /// </summary>
    public CDTRangeCondition(System.Web.UI.Control pOwner, string pControlIDToEvaluate, DESTypeConverter pTCD) : base(pOwner, pControlIDToEvaluate)
    {
      fDESTypeConverter = pTCD;
    }


    /// <summary>
    /// Constructor that provides the initialized DESTypeConverter to use for conversions..
    /// </summary>
    public CDTRangeCondition(System.Web.UI.Control pOwner, System.Web.UI.Control pControlToEvaluate, DESTypeConverter pTCD) : 
      base(pOwner, pControlToEvaluate) 
    {
      fDESTypeConverter = pTCD;
    }


    /// <summary>
    /// Constructor that provides the initialized DESTypeConverter to use for conversions..
    /// </summary>
    public CDTRangeCondition(System.Web.UI.Control pOwner, string pControlIDToEvaluate, string pMinimum, string pMaximum, DESTypeConverter pTCD) :
      base(pOwner, pControlIDToEvaluate, pMinimum, pMaximum)
    {
      fDESTypeConverter = pTCD;
    }


    /// <summary>
    /// Constructor that provides the initialized DESTypeConverter to use for conversions..
    /// </summary>
    public CDTRangeCondition(System.Web.UI.Control pOwner, System.Web.UI.Control pControlToEvaluate, string pMinimum, string pMaximum, DESTypeConverter pTCD) :
      base(pOwner, pControlToEvaluate, pMinimum, pMaximum) 
    {
      fDESTypeConverter = pTCD;
    }

  }

}
