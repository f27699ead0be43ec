namespace GarlaNia.DES {
  using System;
  using System.Web;
  using System.Web.UI;
  using System.Drawing.Design;
  using System.Web.UI.WebControls;
  using System.ComponentModel;
  using System.ComponentModel.Design;
  using System.Design;
  using System.Data.Odbc;

  /// <summary>
  /// Condition based on the state of the MultiSegmentDataEntry control.
  /// </summary>
  /// <remarks>
  /// <para><b>Revision History</b>
  /// <list type="table">
  /// <listheader><term>Date</term><description>Description</description></listheader>
  /// <item><term>1/22/07</term><description>New Class</description></item>
  /// </list>
  /// </para>
  /// </remarks>

  [Description("Determines if the MultiSegmentDataEntry control is valid or not.")]
  public class MultiSegmentDataEntryCondition: BaseOneFieldCondition {

    #region Properties and Variables

    /// <summary>
    /// Determines whether a blank text entry results in True or N/A as the result.
    /// Defaults to True.
    /// </summary>
    /// <remarks>
    /// This relates to the ConditionResult.True result.  
    /// </remarks>
    // V2.02.1
    [DefaultValue ( true ),
    Category("Condition"),
    Description ( "Determines how the condition operates when the text is blank. When true, the condition cannot evaluate. When false, the condition evaluates as 'failed'." )]
    public virtual bool IgnoreBlankText {
      get {
        return fIgnoreBlankText;
      }
      set {
        fIgnoreBlankText = value;
      }
    }
    protected bool fIgnoreBlankText = true;

    #endregion

    #region Constructors

    /// <summary>
    /// Constructs the class
    /// </summary>
    public MultiSegmentDataEntryCondition() : base() { }

    /// <summary>
    /// Constructs the class
    /// </summary>
    public MultiSegmentDataEntryCondition(Control pOwner ): base(pOwner) { }

    /// <summary>
    /// Constructs the class 
    /// </summary>
    /// <param name="pControlIDToEvaluate"></param>
    public MultiSegmentDataEntryCondition(string pControlIDToEvaluate): base(pControlIDToEvaluate) { }

    public MultiSegmentDataEntryCondition(Control pOwner, string pControlIDToEvaluate): base(pOwner, pControlIDToEvaluate) {}
    public MultiSegmentDataEntryCondition(Control pOwner, Control pControlToEvaluate): base(pOwner, pControlToEvaluate) {}

    #endregion

    #region Abstract Member Implementation


    #region PublicProperties

    public override string InitFunctionName {
      get {
        return "DES_InitCondMSDE";
      }
    }

    /// <summary>
    /// Return the name of the evaluation javascript function.
    /// It receives:  index into ValidationManager.arrMSDEConditions.  (condition state)
    ///   boolean flag if this evaluation is immediate (true) or on the leave of the field (false)
    /// </summary>
    /// <remarks>
    /// This function must not have any references to the DOM structure without first checking
    /// that the reference is valid. This is needed to work with SingleEvaluator.
    /// </remarks>
    protected override string EvalFunctionName {
      get {
        return "DES_EvalCondMSDE";
      }
    }

    //===========================================================================================================================
    // Must be v4.0
    protected internal override int ProductLicense {
      get {
        return 3;
      }
    }

    #endregion

    #region OtherProtectedProperties

    /// <summary>
    /// Ties ControlToEvaluate to MultiSegmentDEControlConnection, whose IsValidControl accepts only
    /// MultiSegmentDataEntry, which is what lets EvaluateCondition cast without checking.
    /// </summary>
    protected override System.Type GetControlToEvaluateConnectionType() {
      return typeof ( MultiSegmentDEControlConnection );
    }

    #endregion

    #region ProtectedAndPrivateMethods

    /// <summary>
    /// Called in Validate() to determine if the condition evaluates.
    /// It may raise an exception based on the validity of <see cref="ControlToEvaluate">ControlToEvaluate</see>.
    /// </summary>
    /// <returns>
    /// <para>ConditionResult.True       - the condition worked and was true</para>
    /// <para>ConditionResult.False      - the condition worked and was false</para>
    /// <para>ConditionResult.N_A        - the validator's validation will return a true result without checking the Operator or ValueToCompare.</para>
    /// </returns>
    /// <exception cref="EConditionCompare">An error occurred when comparing the data.</exception>
    /// <exception cref="EDataTypeCheck">An error occurred when converting data.</exception>
    /// <exception cref="EConditionEvaluate">General problem evaluating the condition.</exception>
    public override int EvaluateCondition() {
      // The direct cast relies on the control connection only accepting MultiSegmentDataEntry
      // controls; a control of another type would throw InvalidCastException here.
      MultiSegmentDataEntry MSDE = (MultiSegmentDataEntry)ControlToEvaluate;
      // An empty entry never reaches the IsValid test, so IgnoreBlankText alone decides the result
      // for blank input: N/A when true, False when false.
      if ( MSDE.IsEmpty ) {
        if (fIgnoreBlankText) {
          return (int)ConditionResult.N_A;
        } else {
          return (int)ConditionResult.False;
        }
      }
      // Reached only with a non-empty entry; any content the control reports as invalid fails the
      // condition.
      if ( !MSDE.IsValid )
        return (int)ConditionResult.False;
      
      return (int)ConditionResult.True;
    }
    
    protected override void DefineProperties(ScriptBuilder pScriptBuilder) {
      base.DefineProperties (pScriptBuilder);
      // The client script receives the flag as a number, -1 for true and 0 for false, under the
      // key "IBT", so the client evaluation function must read it with the same encoding.
      pScriptBuilder.RegisterValue ( "IBT" , IgnoreBlankText ? -1 : 0);
    }

    /// <summary>
    /// Copy all properties and members over from source object.
    /// </summary>
    /// <param name="pSource"></param>
    public override void CopyFrom ( BaseCondition pSource ) {
      base.CopyFrom (pSource);
      // The cast assumes pSource is a MultiSegmentDataEntryCondition; any other condition type
      // throws InvalidCastException after the base properties have already been copied.
      IgnoreBlankText = ((MultiSegmentDataEntryCondition)pSource).IgnoreBlankText;
    }


    #endregion

    #endregion

  }

  /// <summary>
  /// Control connection that restricts the evaluated control to a MultiSegmentDataEntry, rejecting
  /// any other control type.
  /// </summary>
  public class MultiSegmentDEControlConnection:ControlConnection {
    public MultiSegmentDEControlConnection ( Control pOwner, bool pAllowNoControl, string pPropertyName, INamingObject pParentNamingObject )
      : base ( pOwner, pAllowNoControl, pPropertyName, pParentNamingObject) {
    }

    /// <summary>
    /// A null control fails this test because the "is" operator returns false for null.
    /// </summary>
    public override bool IsValidControl(Control pControl) {
      return pControl is MultiSegmentDataEntry;
    }

  }
}
