using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.Design.WebControls; 
using System.Web.UI.WebControls;
using GarlaNia.DES;

namespace GarlaNia.DES
{
  /// <summary>
  /// Determines when a TimeTextBox is set to a time that cannot be in the time picker or isn't at a correct
  /// increment.
  /// </summary>
  public class UnselectableTimesValidator: BaseOneFldValidator
  {
    /// <summary>
    /// These mirror the same-named fields on UnselectableTimesCondition and are copied onto it in
    /// TransferProperties.
    /// </summary>
    protected int fTimeIncrement;
    protected bool fFromMinTime;
    protected bool fUseTimePickerTimes= true;


    public UnselectableTimesValidator():base()
		{}
    public UnselectableTimesValidator(string pErrorMessage, string pGroup, string pControlIDToEvaluate): base(pErrorMessage, pGroup, pControlIDToEvaluate)
		{}
    public UnselectableTimesValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage, string pGroup, string pControlIDToEvaluate): base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pGroup, pControlIDToEvaluate)
    {}

    /// <summary>
    /// When true and the textbox uses the TimePicker, times found in the TimePicker's Items collection are valid.
    /// </summary>
    [Category("Condition")]
    [DefaultValue(true)]
    [Description ("When true and the textbox uses the TimePicker, times found in the TimePicker's Items collection are valid.")]
    public bool UseTimePickerTimes 
    {
      get { return fUseTimePickerTimes; }
      set { fUseTimePickerTimes= value; }
    }
    /// <summary>
    /// The number of seconds for increments of time calculations, either starting from 0:00:00 or TimeTextBox.MinTime, depending on FromMinTime.
    /// </summary>
    [Category("Condition")]
    [DefaultValue(0)]
    [Description ("The number of seconds for increments of time calculations, either starting from 0:00:00 or TimeTextBox.MinTime, depending on FromMinTime.")]
    public int TimeIncrement
    {
      get {return fTimeIncrement;}
      // Zero means no increment check; negative values are rejected here rather than at validation
      // time.
      set 
      {
        if (value < 0)
        {
          throw new ArgumentException("Requires a value of 0 or higher.");
        }
        fTimeIncrement = value;
      }
    }

    /// <summary>
    /// When true, time increments start from TimeTextBox.MinTime. When false, time increments from 0:00:00.
    /// </summary>
    [Category("Condition")]
    [DefaultValue(false)]
    [Description ("When true, time increments start from TimeTextBox.MinTime. When false, time increments from 0:00:00.")]
    public bool FromMinTime
    {
      get {return fFromMinTime;}
      set {fFromMinTime= value;}
    }


    /// <summary>
    /// Creates UnselectableTimesAction.
    /// </summary> 
    protected override BaseValidatorAction CreateAction()
    {
      return new UnselectableTimesAction(this);
    }

    //************************************************
    // This always uses UnselectableTimesCondition, so this should be disabled
    /// <summary>
    /// Indicates if the subclass allows the ValidationAction property to be set in the Designer.
    /// </summary>
    protected override bool CanSetValidationAction
    {
      // The action always creates UnselectableTimesCondition, so letting the designer swap the
      // validation action would break the cast in TransferProperties.
      get { return false; }
    }

    // Overriden to supply the properties defined on this object to the condition
    protected override void TransferProperties()
    {
      // Must run after the base call, which is expected to set up fValidatorAction; the casts
      // assume CreateAction returned an UnselectableTimesAction with its own condition.
      base.TransferProperties();
      UnselectableTimesAction lAction = (UnselectableTimesAction) fValidatorAction;
      UnselectableTimesCondition lCnd = (UnselectableTimesCondition) lAction.Condition;
      lCnd.UseTimePickerTimes= UseTimePickerTimes;
      lCnd.TimeIncrement= TimeIncrement;
      lCnd.FromMinTime= FromMinTime;
    }

  }

}
