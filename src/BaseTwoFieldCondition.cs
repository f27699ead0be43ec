using System;
using System.Collections.Generic;
using System.Collections;
using System.Web.UI;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace GarlaNia.DES
{
  /// <summary>
  /// Base class for conditions that compare a user input value to another
  /// control's value in some fashon to get a TRUE (1) or FALSE (0) result.
  /// </summary>
  public abstract class BaseTwoFieldCondition : BaseOneFieldCondition
  {
    protected ControlConnection fSecondControlToEvaluateConnection;

    //-----------------------------------------------
    // Constructors
    //-----------------------------------------------

    /// <summary>
    /// Default constructor
    /// </summary>
    public BaseTwoFieldCondition() : base() { }


    /// <summary>
    /// Constructor that intializes the Owner property
    /// </summary>
    public BaseTwoFieldCondition(System.Web.UI.Control pOwner) :
      base(pOwner) { }



    /// <summary>
    /// Constructor that intializes the ControlIDToEvaluate and
    /// SecondControlIDToEvaluate property
    /// </summary>
    public BaseTwoFieldCondition(string pControlIDToEvaluate, string pSecondControlIDToEvaluate) :
      base(pControlIDToEvaluate)
    {
      SecondControlIDToEvaluate = pSecondControlIDToEvaluate;
    }

    /// <summary>
    /// Constructor that intializes the Owner, ControlIDToEvaluate and
    /// SecondControlIDToEvaluate properties
    /// </summary>
    public BaseTwoFieldCondition(System.Web.UI.Control pOwner, string pControlIDToEvaluate,
       string pSecondControlIDToEvaluate) :
      base(pOwner, pControlIDToEvaluate)
    {
      SecondControlIDToEvaluate = pSecondControlIDToEvaluate;
    }

    /// <summary>
    /// Constructor that intializes the Owner, ControlToEvaluate and
    /// SecondControlToEvaluate properties
    /// </summary>
    public BaseTwoFieldCondition(System.Web.UI.Control pOwner, System.Web.UI.Control pControlToEvaluate, System.Web.UI.Control pSecondControlToEvaluate) :
      base(pOwner, pControlToEvaluate) 
    {
      SecondControlToEvaluate = pSecondControlToEvaluate;
    }

    //-----------------------------------------------
    // Public Properties
    //-----------------------------------------------


    /// <summary>
    /// The second control whose value will be evaluated. Alternatively, you can programmatically
    /// assign a control instance to SecondControlToEvaluate.
    /// </summary>
    [Description("The second control whose value will be evaluated. Alternatively, you can programmatically assign a control instance to SecondControlToEvaluate.")]
    [DefaultValue("")]
    [Editor(typeof(ConditionSecondControlIDTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [Category("Condition")]
    public virtual string SecondControlIDToEvaluate
    {
      get
      {
        // Both ID and instance access go through the connection, which is created on first use.
        // Setting one of them therefore works even before Owner is known.
        return SecondControlToEvaluateConnection.ControlID;
      }
      set
      {
        SecondControlToEvaluateConnection.ControlID = value;
      }
    }

    /// <summary>
    /// The second control whose value will be evaluated. Alternatively, you can set the
    /// SecondControlIDToEvaluate property at runtime.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual System.Web.UI.Control SecondControlToEvaluate
    {
      get
      {
        return SecondControlToEvaluateConnection.ControlInstance;
      }
      set
      {
        SecondControlToEvaluateConnection.ControlInstance = value;
      }
    }

    /// <summary>
    /// Contains the ControlConnection used to provide assignment to SecondControlIDToEvaluate
    /// and SecondControlToEvaluate.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ControlConnection SecondControlToEvaluateConnection
    {
      get
      {
        EnsureControlConnections();
        return fSecondControlToEvaluateConnection;
      }
    }



    //-----------------------------------------------
    // Inherited Methods and Properties
    //-----------------------------------------------


    public override string InitFunctionName
    {
      get
      {
        return "DES_InitTwoFldCond";
      }
    }

    /// <summary>
    /// This is virtual so it can be overridden to change to False.
    /// </summary>
    protected virtual bool SecondControlIsRequired
    {
      // The value is inverted and passed as AllowNoControl when the connection is built. With the
      // default of true, a missing second control is an error.
      get { return true; }
    }

    /// <summary>
    /// Overridden to update fSecondControlToEvaluateConnection
    /// when Owner is assigned.
    /// </summary>
    /// <param name="pOwner"></param>
    protected override void SetOwner(System.Web.UI.Control pOwner)
    {
      base.SetOwner(pOwner);
      // Before the connection exists, there is nothing to update. EnsureControlConnections later
      // passes the current Owner to the constructor.
      if (fSecondControlToEvaluateConnection != null)
        fSecondControlToEvaluateConnection.Owner = pOwner;
    }


    /// <summary>
    /// Called to ensure that the ControlConnection(s) are in place to do their job.
    /// </summary>
    protected override void EnsureControlConnections()
    {
      base.EnsureControlConnections();
      if (fSecondControlToEvaluateConnection == null)
      {
        // Call the constructor of the connection type with the parameters
        object[] args = new object[4] { Owner, !SecondControlIsRequired, "SecondControlIDToEvaluate", this };
        // The connection type is chosen by a virtual method, so the constructor is found by
        // reflection. Any type returned by GetSecondControlToEvaluateConnectionType must have a
        // public constructor taking (Control, bool, string, this condition's type). Otherwise
        // CreateInstance throws.
        fSecondControlToEvaluateConnection = (ControlConnection)Activator.CreateInstance(GetSecondControlToEvaluateConnectionType(), args);
      }
    }

    protected override void ConvertToThirdPartyControlConnection()
    {
      base.ConvertToThirdPartyControlConnection();
      // This returns early if the connection has already been converted, so repeated calls do not
      // wrap it again.
      if (fSecondControlToEvaluateConnection != null && fSecondControlToEvaluateConnection is ThirdPartyControlConnection)
        return;

      if (fSecondControlToEvaluateConnection == null)
        fSecondControlToEvaluateConnection = new ThirdPartyControlConnection(Owner, !SecondControlIsRequired, "SecondControlIDToEvaluate", this, this.fDESTypeConverter);
      else
        fSecondControlToEvaluateConnection = new ThirdPartyControlConnection(fSecondControlToEvaluateConnection, this.fDESTypeConverter );
    }

    /// <summary>
    /// Called by EnsureControlConnections get the Type used to create
    /// fSecondControlToEvaluateConnection.
    /// </summary>
    /// <returns></returns>
    protected virtual Type GetSecondControlToEvaluateConnectionType()
    {
      return typeof(ValidationPropertyControlConnection);
    }

    protected override void DefineProperties(ScriptBuilder pScriptBuilder)
    {
      base.DefineProperties(pScriptBuilder);
      // "IDToEval2" is the name the browser script uses for the second control.
      RegisterControl(pScriptBuilder, SecondControlToEvaluate, "IDToEval2", true);
    }


    public override void GetDataConnections(List<BaseDataConnection> pConnections, bool pSearchEverywhere)
    {
      base.GetDataConnections(pConnections, pSearchEverywhere);
      // The property getter is used here, not the field, so the connection is created before it is
      // added and null is never added.
      pConnections.Add(SecondControlToEvaluateConnection);
    }


    /// <summary>
    /// Given an index, returns the ControlID value at that index. Useful for operations on multiple fields.
    /// </summary>
    /// <param name="pIndex">the index of the ControlID</param>
    /// <returns>the ControlID at that index</returns>
    public override string GetControlID(int pIndex)
    {
      if (pIndex == 0)
        return ControlIDToEvaluate;
      else if (pIndex == 1)
        return SecondControlIDToEvaluate;
      // Only indexes 0 and 1 exist here. Any other index gives "" and not an exception.
      return "";
    }


    /// <summary>
    /// Given an index, returns the ControlToEvaluate at that index. Useful for operations on multiple fields.
    /// </summary>
    /// <param name="pIndex">the index of the control</param>
    /// <returns>the control at that index</returns>
    public override Control GetControl(int pIndex)
    {
      if (pIndex == 1)
        return SecondControlToEvaluate;
      return base.GetControl(pIndex);
    }

    // Prepare not needed


    public override bool CanEvaluate()
    {
      if (!base.CanEvaluate())
        return false;

      Control MyCtrl = SecondControlToEvaluate;
      // A missing second control only blocks evaluation when the connection does not allow it to
      // be absent.
      bool OK = SecondControlToEvaluateConnection.AllowNoControl || MyCtrl != null;

      if (OK && MyCtrl != null)
      {
        // A hidden second control, or a hidden Owner, stops evaluation.
        if (!MyCtrl.Visible || !Owner.Visible)
          OK = false;
      }

      return OK;
    }

    protected override ConditionEventArgs GetConditionEventArgs()
    {
      Control MinCtrl = ControlToEvaluate;
      Control MaxCtrl = SecondControlToEvaluate;

      // A missing control is passed on as "" text together with a null control, and no exception
      // is thrown.
      string Val1Txt = MinCtrl == null ? "" : GetControlTextValue(MinCtrl, Trim);
      string Val2Txt = MaxCtrl == null ? "" : GetControlTextValue(MaxCtrl, Trim);

      return new ConditionTwoFieldEventArgs(Val1Txt, MinCtrl, Val2Txt, MaxCtrl);
    }

    /// <summary>
    /// Reads the second control to evaluate and returns its Text value.
    /// Returns "" when there is no value. The value is trimmed if required.
    /// </summary>
    /// <returns></returns>
    public virtual string GetSecondControlTextValue()
    {
      Control MyCtrl = SecondControlToEvaluate;
      if (MyCtrl == null)
        return "";
      else
      {
        string TxtVal = BaseCondition.GetControlTextValue(MyCtrl, Trim);
        if (TxtVal == null)
          return "";
        else
          return TxtVal;
      }
    }


    public override void ValidateProperties()
    {
      base.ValidateProperties();

      Control MaxCtrl = SecondControlToEvaluate;
    }

    /// <summary>
    /// Outputs a description of the SecondControlToEvaluate property.
    /// </summary>
    /// <returns></returns>
    public virtual string DescribeSecondControlToEvaluate()
    {
      if (SecondControlIDToEvaluate.Length > 0)
        return SecondControlIDToEvaluate;
      else if (SecondControlToEvaluateConnection.fControlInstance != null)
        return "UniqueID=\"" + SecondControlToEvaluateConnection.fControlInstance.UniqueID + "\"";
      else if (SecondControlIsRequired)
        return "[Unknown SecondControlIDToEvaluate]";
      else
        return "";
    }

    public override string GetDesignModeErrors()
    {
      // In design mode, a required second control with no ID is reported by adding
      // SecondControlIDToEvaluate="" to the base errors.
      if (!SecondControlToEvaluateConnection.AllowNoControl && SecondControlToEvaluateConnection.ControlID.Length == 0)
        return base.GetDesignModeErrors() + "SecondControlIDToEvaluate=\"\" ";

      return base.GetDesignModeErrors();
    }


    public override void CopyFrom(BaseCondition pSource)
    {
      base.CopyFrom(pSource);
      // pSource must be a BaseTwoFieldCondition. The connection's settings are copied into this
      // condition's own connection, so the two conditions do not share one connection object.
      if (((BaseTwoFieldCondition)pSource).SecondControlToEvaluateConnection != null)
        SecondControlToEvaluateConnection.CopyFrom(((BaseTwoFieldCondition)pSource).SecondControlToEvaluateConnection);
    }
    public override void SetChildrenInAJAXUpdate()
    {
      base.SetChildrenInAJAXUpdate();
      // The second control is marked together with the base controls, so an AJAX update refreshes
      // both of them.
      AJAXManager.MarkInAJAXUpdate(SecondControlToEvaluate);
    }
    #region IAJAXNested Members

    public override void GetConnectedControls(UniqueControls pControls)
    {
      // The base controls are added first, then the second control.
      base.GetConnectedControls(pControls);
      pControls.Add(SecondControlToEvaluate);
    }

    #endregion
  }



  /// <summary>
  /// Base class for conditions that compare two control's values to each other.
  /// </summary>
  public abstract class BaseCompareTwoFieldsCondition : BaseTwoFieldCondition
  {
    protected ConditionOperator fOperator;

    //-----------------------------------------------
    // Constructors
    //-----------------------------------------------

    /// <summary>
    /// Default constructor
    /// </summary>
    public BaseCompareTwoFieldsCondition() : base() { }


    public BaseCompareTwoFieldsCondition(System.Web.UI.Control pOwner) :
      base(pOwner) { }

    public BaseCompareTwoFieldsCondition(string pControlIDToEvaluate, string pSecondControlIDToEvaluate) :
      base(pControlIDToEvaluate, pSecondControlIDToEvaluate)
    { }

    public BaseCompareTwoFieldsCondition(System.Web.UI.Control pOwner, string pControlIDToEvaluate,
       string pSecondControlIDToEvaluate) :
      base(pOwner, pControlIDToEvaluate, pSecondControlIDToEvaluate)
    { }

    public BaseCompareTwoFieldsCondition(System.Web.UI.Control pOwner, System.Web.UI.Control pControlToEvaluate, System.Web.UI.Control pSecondControlToEvaluate) :
      base(pOwner, pControlToEvaluate, pSecondControlToEvaluate)
    {
    }

    /// <summary>
    /// Constructor that initializes the properties of the two fields
    /// and the operator which compares them.
    /// </summary>
    public BaseCompareTwoFieldsCondition(System.Web.UI.Control pOwner, string pControlIDToEvaluate,
       string pSecondControlIDToEvaluate, ConditionOperator pOperator) :
      base(pOwner, pControlIDToEvaluate, pSecondControlIDToEvaluate)
    {
      Operator = pOperator;
    }

    /// <summary>
    /// Constructor that initializes the properties of the two fields
    /// and the operator which compares them.
    /// </summary>
    public BaseCompareTwoFieldsCondition(System.Web.UI.Control pOwner, System.Web.UI.Control pControlToEvaluate, System.Web.UI.Control pSecondControlToEvaluate, ConditionOperator pOperator) :
      base(pOwner, pControlToEvaluate, pSecondControlToEvaluate) 
    {
      Operator = pOperator;
    }


    /// <summary>
    /// Determines how the two fields are compared.
    /// </summary>
    [Description("Determines how the two fields are compared.")]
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

    //-----------------------------------------------
    // Inherited Methods and Properties
    //-----------------------------------------------


    protected override string EvalFunctionName
    {
      get
      {
        return "DES_EvalComp2FldsCond";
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



    // PrepareBody isn't needed

    public override int EvaluateCondition()
    {
      try
      {

        object valObj = fDESTypeConverter.GetControlValue(ControlToEvaluate, Trim);
        object val2Obj = fDESTypeConverter.GetControlValue(SecondControlToEvaluate, Trim);

        // If either side has no value, the result is -1 ("cannot evaluate") and not 0.
        if (valObj == null || val2Obj == null)
          return -1;

        // The first control is the left operand. For example, with LessThan and values 3 and 5,
        // the result is 1.
        return EvalWithOperator(Operator, valObj, val2Obj, fDESTypeConverter.Comparer) ? 1 : 0;
      }
      catch (Exception)
      {
        return -1;       // Problem with the object format (i.e. it has the wrong DataType)
      }
    }


    protected override void DefineProperties(ScriptBuilder pScriptBuilder)
    {
      base.DefineProperties(pScriptBuilder);
      RegisterConverter(pScriptBuilder);
      RegisterComparer(pScriptBuilder);
      RegisterOperator(pScriptBuilder, Operator);
    }

    protected override string DescribeBody()
    {
      // For example, the description might read "Start" + the operator text + "End". The exact
      // operator text comes from DescribeOperator.
      return DescribeControlToEvaluate() + DescribeOperator(Operator) + DescribeSecondControlToEvaluate();
    }

    public override void CopyFrom(BaseCondition pSource)
    {
      base.CopyFrom(pSource);
      // pSource must be a BaseCompareTwoFieldsCondition; any other type throws
      // InvalidCastException.
      Operator = ((BaseCompareTwoFieldsCondition)pSource).Operator;
    }
  }

  /// <summary>
  /// Compares the values of two controls to each other using the Operator.
  /// </summary>
  [Description("Compares the textual values of two controls against each other. The comparision is determined by the Operator property.")]
  public class CompareTwoFieldsCondition : BaseCompareTwoFieldsCondition, IDataTypeProperty
  {
    protected string fDataType = "";

    /// <summary>
    /// Default constructor
    /// </summary>
    public CompareTwoFieldsCondition() : base() { }


    /// <summary>
    /// Constructor that intializes the Owner property
    /// </summary>
    public CompareTwoFieldsCondition(System.Web.UI.Control pOwner) :
      base(pOwner) { }



    /// <summary>
    /// Constructor that intializes the ControlIDToEvaluate and
    /// SecondControlIDToEvaluate property
    /// </summary>
    public CompareTwoFieldsCondition(string pControlIDToEvaluate, string pSecondControlIDToEvaluate) :
      base(pControlIDToEvaluate, pSecondControlIDToEvaluate)
    {
    }

    /// <summary>
    /// Constructor that intializes the Owner, ControlIDToEvaluate and
    /// SecondControlIDToEvaluate properties
    /// </summary>
    public CompareTwoFieldsCondition(System.Web.UI.Control pOwner, string pControlIDToEvaluate,
       string pSecondControlIDToEvaluate) :
      base(pOwner, pControlIDToEvaluate, pSecondControlIDToEvaluate)
    {
    }

    /// <summary>
    /// Constructor that intializes the Owner, ControlToEvaluate and
    /// SecondControlToEvaluate properties
    /// </summary>
    public CompareTwoFieldsCondition(System.Web.UI.Control pOwner, System.Web.UI.Control pControlToEvaluate, System.Web.UI.Control pSecondControlToEvaluate) :
      base(pOwner, pControlToEvaluate, pSecondControlToEvaluate) 
    {
    }


    /// <summary>
    /// Constructor that initializes the operator, datatype, and properties of the two fields.
    /// </summary>
    public CompareTwoFieldsCondition(System.Web.UI.Control pOwner, string pControlIDToEvaluate,
   string pSecondControlIDToEvaluate, ConditionOperator pOperator
   , string pDataType) :
      base(pOwner, pControlIDToEvaluate, pSecondControlIDToEvaluate, pOperator)
    {
      DataType = pDataType;
    }

    /// <summary>
    /// Constructor that initializes the operator, datatype, and properties of the two fields.
    /// </summary>
    public CompareTwoFieldsCondition(System.Web.UI.Control pOwner, System.Web.UI.Control pControlToEvaluate, System.Web.UI.Control pSecondControlToEvaluate, ConditionOperator pOperator,
      string pDataType) :
      base(pOwner, pControlToEvaluate, pSecondControlToEvaluate, pOperator) 
    {
      DataType = pDataType;
    }


    /// <summary>
    /// The datatype which the string value of the controls represent.
    /// </summary>
    [Description("The datatype which the string value of the controls represent.")]
    [DefaultValue("")]
    [Category("Condition")]
    [Editor(typeof(DataType_TypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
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
  /// PRIVATE: Provides a context for various converters to use.
  /// </summary>
  public class CDTCompareTwoFieldsCondition : BaseCompareTwoFieldsCondition
  {
    /// <summary>
    /// There is no DataType property. The supplied converter controls how both fields are converted
    /// and compared.
    /// </summary>
    public CDTCompareTwoFieldsCondition(DESTypeConverter pTCD) : base() { fDESTypeConverter = pTCD; }
    public CDTCompareTwoFieldsCondition(System.Web.UI.Control pOwner, DESTypeConverter pTCD) : base(pOwner) { fDESTypeConverter = pTCD; }

    public CDTCompareTwoFieldsCondition(string pControlIDToEvaluate, string pSecondControlIDToEvaluate, DESTypeConverter pTCD) :
      base(pControlIDToEvaluate, pSecondControlIDToEvaluate) { fDESTypeConverter = pTCD; }
    public CDTCompareTwoFieldsCondition(System.Web.UI.Control pOwner, string pControlIDToEvaluate,
       string pSecondControlIDToEvaluate, DESTypeConverter pTCD) :
      base(pOwner, pControlIDToEvaluate, pSecondControlIDToEvaluate) { fDESTypeConverter = pTCD; }



    public CDTCompareTwoFieldsCondition(System.Web.UI.Control pOwner, System.Web.UI.Control pControlToEvaluate,
      System.Web.UI.Control pSecondControlToEvaluate, DESTypeConverter pTCD) :
      base(pOwner, pControlToEvaluate, pSecondControlToEvaluate) { fDESTypeConverter = pTCD; }

    public CDTCompareTwoFieldsCondition(System.Web.UI.Control pOwner, string pControlIDToEvaluate,
       string pSecondControlIDToEvaluate, ConditionOperator pOperator, DESTypeConverter pTCD) :
      base(pOwner, pControlIDToEvaluate, pSecondControlIDToEvaluate,
      pOperator) { fDESTypeConverter = pTCD; }

    public CDTCompareTwoFieldsCondition(System.Web.UI.Control pOwner, System.Web.UI.Control pControlToEvaluate,
       System.Web.UI.Control pSecondControlToEvaluate, ConditionOperator pOperator, DESTypeConverter pTCD) :
      base(pOwner, pControlToEvaluate, pSecondControlToEvaluate, pOperator) { fDESTypeConverter = pTCD; }
  }
}
