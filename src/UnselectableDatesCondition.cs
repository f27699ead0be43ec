using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using GarlaNia.DES;


namespace GarlaNia.DES
{
  public class UnselectableDatesCondition : BaseOneFieldCondition
  {
    /// <summary>
    /// Set only when EvaluateCondition fails on an unselectable date. A later pass does not clear
    /// it, so it keeps the last failing date's label.
    /// </summary>
    protected string fSpecialDatesLabel = "";

    /// <summary>
    /// Default Constructor
    /// </summary>
    public UnselectableDatesCondition() : base() { }

    /// <summary>
    /// Constructor when you want to set the Owner object.
    /// </summary>
    /// <param name="pOwner"></param>
    public UnselectableDatesCondition(Control pOwner) : base (pOwner) {}
    
    /// <summary>
    /// Constructor when you want to set the ControlIDToEvaluate.
    /// </summary>
    /// <param name="pControlIDToEvaluate"></param>
    public UnselectableDatesCondition(string pControlIDToEvaluate) : base(pControlIDToEvaluate) {}
    
    /// <summary>
    /// Constructor when you want to set the ControlIDToEvaluate and the Owner.
    /// </summary>
    /// <param name="pOwner"></param>
    /// <param name="pControlIDToEvaluate"></param>
    public UnselectableDatesCondition(Control pOwner, string pControlIDToEvaluate) : base (pOwner, pControlIDToEvaluate) {}

    /// <summary>
    /// Constructor when you want to set the ControlToEvaluate and Owner
    /// </summary>
    /// <param name="pOwner"></param>
    /// <param name="pControlToEvaluate"></param>
    public UnselectableDatesCondition(Control pOwner, Control pControlToEvaluate) : base(pOwner, pControlToEvaluate) {}

    protected override string EvalFunctionName
    {
      get { return "DES_EvalUnselDateCond"; }
    }


    [Browsable(false), 
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string SpecialDatesLabel
    {
      get { return fSpecialDatesLabel; }
    }
    
    /// <summary>
    /// Limits ControlToEvaluate to DateTextBox, which every DateTextBox cast in this class relies
    /// on.
    /// </summary>
    protected override Type GetControlToEvaluateConnectionType()
    {
      return typeof(DateTextBoxControlConnection);
    }
    
    public override void ValidateProperties()
    {
      base.ValidateProperties();
      // Missing SpecialDatesControl is reported here as a DESException with the control's ID. That
      // way DefineProperties never reaches a null SpecialDatesControl.
      DateTextBox lDTB = (DateTextBox) ControlToEvaluate;
      if (lDTB.SpecialDatesControl == null)
        throw new DESException(lDTB.ID + " does not have SpecialDatesControlID assigned or it cannot be found on the page. The UnselectableDatesValidator requires a valid setting.");
    }

    public override void DefineJavaScript(DESPage pPage)
    {
      pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Validation3);
    }

    protected override void DefineProperties(ScriptBuilder pScriptBuilder)
    {
      base.DefineProperties(pScriptBuilder);
      // get references to the associated controls
      DateTextBox lDTB = (DateTextBox) ControlToEvaluate;
      // Culture settings let the client parse the date the same way as the server.
      lDTB.DESTypeConverter.AddCultureProperties(this, pScriptBuilder);
      // The client evaluation finds the special dates control through this ID.
      pScriptBuilder.RegisterValue("SpecDateId", lDTB.SpecialDatesControl.ClientID);
    }

    /// <summary>
    /// Returns 1 for pass, 0 for fail and -1 for an evaluation error.
    /// </summary>
    public override int EvaluateCondition()
    {
      DateTextBox lDTB = (DateTextBox) ControlToEvaluate;
      if (lDTB.SpecialDatesControl != null)
      {
        try
        {
          // Empty or unparsable text passes, so only a valid date can fail here.
          if (!lDTB.IsEmpty && lDTB.IsValid)  // let the required fields on another validator object take care of this
          {
            DateTime lDate = lDTB.DateValue;
            BaseSpecialDate lDate2 = lDTB.SpecialDatesControl.FindDate(lDate);
            // A date with no special-date entry passes. So does an entry in any state other than
            // Unselectable.
            if (lDate2 == null || lDate2.Selectable != SelectableState.Unselectable)
              return 1;  // Passed!
            else
            {
              fSpecialDatesLabel = lDate2.Label;
              return 0;  // Failed
            }
          }
          else
            return 1;    // Success! You don't have to be sure that the date is valid
        }
        catch (Exception)
        {
          // Any exception during lookup is reported as -1, not as a failure.
          return -1;    // Error!
        }
      }
      else
        return -1;  // Error! (validate should have Thrown Exception though)
    }
  }



  /// <summary>
  /// DateTextBoxControlConnection
  /// 
  /// Requires a DateTextBox as the control.
  /// </summary>
  public class DateTextBoxControlConnection : ControlConnection
  {
    public DateTextBoxControlConnection(Control pOwner, bool pAllowNoControl, string pPropertyName, INamingObject pParentNamingObject) : 
            base(pOwner, pAllowNoControl, pPropertyName, pParentNamingObject) {}

    /// <summary>
    /// Only a DateTextBox is accepted as the control to evaluate.
    /// </summary>
    public override bool IsValidControl(System.Web.UI.Control pControl)
    {
      return pControl is DateTextBox;
    }
  }
}
