using System;
using System.Web.UI;
using System.ComponentModel;
using System.Web.UI.HtmlControls;

namespace GarlaNia.DES
{
	/// <summary>
	/// RequiredSelectionCondition will evaluate one control that supports selection such as
  /// a ListView.  Use it with the an Action and as the Condition on a
  /// RequiredSelectionValidator control to be performed client-side.
	/// </summary>
  [System.ComponentModel.Description("The RequiredSelectionValidator is for non-textual and non-list controls that display data, usually in a HTML table. Examples are ListView (SelectedIndex > -1), Calendar, MonthYearPicker, and TimePicker. ")]
	public class RequiredSelectionCondition : BaseOneFieldCondition
  {
    RequiredSelectionControl fRequiredSelectionControl;

    /// <summary>
    /// Simple Constructor
    /// </summary>
	  public RequiredSelectionCondition() : base()
    {
    }

    /// <summary>
    /// Required "Out" version Constructor
    /// </summary>
    /// <param name="pOwner">The control or page that owns this condition. Will throw
    /// an error if the owner is itself. If null is passed, it generates a dummy (and uninitialized)
    /// owner.</param>
    public RequiredSelectionCondition(Control pOwner) : base (pOwner)
    {
    }

    #region Constructors that set ControlIDToEvaluate
    /// <summary>
    /// Constructor version with ControlIDToEvaluate
    /// </summary>
    /// <param name="pControlIDToEvaluate">Set ControlIDToEvaluate with this value.</param>
    public RequiredSelectionCondition (string pControlIDToEvaluate) : base (pControlIDToEvaluate)
    {
    }
    /// <summary>
    /// Constructor version with ControlIDToEvaluate
    /// </summary>
    /// <param name="pOwner">The control or page that owns this condition. Will throw
    /// an error if the owner is itself. If null is passed, it generates a dummy (and uninitialized)
    /// owner.</param>
    /// <param name="pControlIDToEvaluate">Set ControlIDToEvaluate with this value.</param>
    public RequiredSelectionCondition(Control pOwner, string pControlIDToEvaluate): base (pOwner, pControlIDToEvaluate)
    {
    }
    /// <summary>
    /// Constructor version with ControlToEvaluate
    /// </summary>
    /// <param name="pOwner">The control or page that owns this condition. Will throw
    /// an error if the owner is itself. If null is passed, it generates a dummy (and uninitialized)
    /// owner.</param>
    /// <param name="pControlToEvaluate">Set ControlToEvaluate with this value.</param>
    public RequiredSelectionCondition (Control pOwner, Control pControlToEvaluate) : base (pOwner, pControlToEvaluate)
    {
    }
		#endregion

    #region Design-time overrides/information management
    /// <summary>
    /// This condition does not use the Trim property, so it is
    /// hidden from the designer.
    /// </summary>
		[EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)]
    public override bool Trim
    {
      get {return base.Trim;}
      set {base.Trim = value;}
    }

    #endregion Design-time overrides/information management

    #region Evaluation Properties/logic
    /// <summary>
    /// One of the EvaluateXXX values
    /// </summary>
    protected override string EvalFunctionName
    {
      // This name must match a function in the Validation3 script file, which DefineJavaScript
      // registers.
      get { return "DES_EvalReqSelCond"; }
    }

    /// <summary>
    /// The license feature level required for this condition
    /// </summary>
    protected internal override int ProductLicense
    {
      get {return 2;}
    }


    /// <summary>
    /// This condition uses a Required Selection Control object instance to manage its features for the
    /// type of control that gets evaluated.  This returns the instance.
    /// </summary>
    /// <remarks></remarks>
    protected RequiredSelectionControl RequiredSelectionControl
    {
      // The lookup runs once, on first use, and is then cached. It requires ControlToEvaluate to
      // be assigned, and it throws if no entry matches the control's type or a base type of it.
      get
      {
        if (fRequiredSelectionControl == null)
        {
          // find it
          fRequiredSelectionControl = Globals.Config.RequiredSelectionControls.Find (ControlToEvaluate.GetType());

          if (fRequiredSelectionControl == null)
            throw new DESException ("There is no RequiredSelectionControl object defined for the control class " + ControlToEvaluate.GetType() + ".");
        }

        return fRequiredSelectionControl;
      }
    }


    /// <summary>
    /// Use a RequiredSelectionControlConnection
    /// </summary>
    /// <returns></returns>
    protected override System.Type GetControlToEvaluateConnectionType()
    {
      // This connection limits ControlToEvaluate to the control types listed in
      // Globals.Config.RequiredSelectionControls.
      return typeof(RequiredSelectionControlConnection);
    }

    /// <summary>
    /// Ensures there is a function for it to work.
    /// </summary>
    /// <returns></returns>
    public override bool CanEnableClientScript()
    {
      // Client-side evaluation requires a selection function.
      return RequiredSelectionControl.SelectionFunctionName.Length > 0 && base.CanEnableClientScript ();
    }

    /// <summary>
    /// Evaluate the condition server-side and store the result in LastEvaluateResult
    /// </summary>
    /// <returns></returns>
    public override int EvaluateCondition()
    {
      // The result is 1 when there is a selection and 0 when there is none. This method never
      // returns -1 itself.
      if (! RequiredSelectionControl.HasSelection (ControlToEvaluate))
        return 0;
      else
        return 1;
    }
    #endregion Evaluation Properties/logic

    #region Client Methods
    /// <summary>
    /// Registers the script file needed for
    /// this condition.
    /// </summary>
    public override void DefineJavaScript(DESPage pPage)
    {
      base.DefineJavaScript(pPage);
			pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Validation3);
    }

    /// <summary>
		/// Register the extra properties this needs.
    /// </summary>
    /// <param name="pScriptBuilder"></param>
    protected override void DefineProperties(ScriptBuilder pScriptBuilder)
    {
      base.DefineProperties (pScriptBuilder);
      // With no client function name, "SelFnc" is not emitted, and CanEnableClientScript also
      // returns false.
      if (RequiredSelectionControl.SelectionFunctionName.Length > 0)
        pScriptBuilder.RegisterMethod("SelFnc", RequiredSelectionControl.SelectionFunctionName);
    }

    #endregion Client Methods
    #region Condition Implementation
    /// <summary>
    /// Describes the Selection setup.
    /// </summary>
    /// <returns></returns>
    protected override string DescribeBody()
    {
      return DescribeControlToEvaluate() + " requires a selection";
    }

    /// <summary>
    /// Copies the properties from another condition.
    /// </summary>
    /// <param name="pSource"></param>
    public override void CopyFrom(BaseCondition pSource)
    {
      base.CopyFrom (pSource);
    }
		#endregion Condition Implementation
	}
}
