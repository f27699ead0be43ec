using System;

using System.ComponentModel;
using System.Web.UI;
using System.Drawing.Design;


namespace GarlaNia.DES
{
  /// <summary>
  /// Determines when a TimeTextBox is set to a time that cannot be in the time picker or isn't at a correct
  /// increment.
  /// </summary>
  /// <publish>None</publish>
  public class UnselectableTimesCondition: BaseOneFieldCondition
  {
    /// <summary>
    /// Defaults: UseTimePickerTimes true and TimeIncrement 0, so out of the box only picker items
    /// count as valid times.
    /// </summary>
    protected int fTimeIncrement;
    protected bool fFromMinTime;
    protected bool fUseTimePickerTimes= true;

    /// <summary>
    /// Default constructor.
    /// </summary>
    public UnselectableTimesCondition():base()
    {}

    /// <summary>
    /// Constructor for use on a Control designed to dynamically create this,
    /// supplying that control's instance.
    /// </summary>
    public UnselectableTimesCondition(Control pOwner):base(pOwner)
    {}

    /// <summary>
    /// Constructor for the ControlToEvaluateCondition classes. ControlToEvaluate does not exist yet.
    /// The control's instance is undefined. Use this to support control name changes in the designer.
    /// Use OverrideAssignControl to set the instance.
    /// </summary>
    public UnselectableTimesCondition(string pControlIDToEvaluate):base(pControlIDToEvaluate)
    {}

    /// <summary>
    /// Constructor for the ControlToEvaluateCondition classes.
    /// Use this to support a control instance designed to dynamically create this,
    /// supplying the Control instance of the control and the control to evaluate's ID
    /// </summary>
    public UnselectableTimesCondition(Control pOwner, string pControlIDToEvaluate):base(pOwner, pControlIDToEvaluate)
    {}

    /// <summary>
    /// Constructor for the ControlToEvaluateCondition classes.
    /// Use this to support a control instance designed to dynamically create this,
    /// supplying the Control instance of the control and the control to evaluate.
    /// </summary>
    public UnselectableTimesCondition(Control pOwner, Control pControlToEvaluate):base(pOwner, pControlToEvaluate)
    {}
    
    /// <summary>
    /// When true and the textbox uses the TimePicker, times found in the TimePicker's Items collection are valid.
    /// </summary>
    [Category("Condition")]
    [DefaultValue(true)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 50)]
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
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 60)]
    [Description ("The number of seconds for increments of time calculations, either starting from 0:00:00 or TimeTextBox.MinTime, depending on FromMinTime.")]
    public int TimeIncrement
    {
      get {return fTimeIncrement;}
      // 0 turns the increment test off; ValidateProperties then requires UseTimePickerTimes to be
      // true.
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
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 70)]
    [Description ("When true, time increments start from TimeTextBox.MinTime. When false, time increments from 0:00:00.")]
    public bool FromMinTime
    {
      get {return fFromMinTime;}
      set {fFromMinTime= value;}
    }


    /// <summary>
    /// The name of the server-control lookup function on the client-side
    /// </summary>
    protected override string EvalFunctionName
    {
      // Names the client-side evaluation function; it must match the script, which reads the UT,
      // TI and UM values registered in DefineProperties.
      get {return "DES_TMTBEvalUnselTimeCond";}
    }

    /// <summary>
    /// Returns the ControlConnection type that requires a TimeTextBox.
    /// </summary>
    protected override Type GetControlToEvaluateConnectionType()
    {
      // Limits ControlToEvaluate to BaseTimeTextBox subclasses, which the cast in
      // EvaluateCondition relies on.
      return typeof(TimeTextBoxControlConnection);
    }

    /// <summary>
    /// Make sure the properties are valid.
    /// </summary>
    public override void ValidateProperties()
    {
      base.ValidateProperties ();
      // With both tests off no time could ever pass, so this setup is rejected.
      if (!UseTimePickerTimes && TimeIncrement == 0)
      {
        throw new DESException("Must set at least one of these properties on [" + GetName() + "]: UseTimePickerTimes or TimeIncrement"); 
      } 
    }

    /// <summary>
    /// Adds the properties of this Condition that control the output.
    /// </summary>
    protected override void DefineProperties(ScriptBuilder pScript)
    {
      base.DefineProperties(pScript);
      pScript.RegisterTrueAsOne("UT",UseTimePickerTimes);
      // TI and UM are written only for a positive increment; with 0 the client receives neither
      // and relies on UT alone.
      if (TimeIncrement > 0)
      {
        pScript.RegisterValue("TI",TimeIncrement);
        pScript.RegisterTrueAsOne("UM",FromMinTime);
      }
    }

    // Evaluates the condition.
    // Return a 1 if controls evaluations found to be true, 0 if found to be false,
    // -1 if found to be Not Valid
    /// <summary>
    /// Performs the condition's evaluation. Only called when the evaluation hasn't been canceled.
    /// Uses the ControlToEvaluate property of the condition.
    /// </summary>
    /// <returns>1 - That the condition is satisfied, 0 - false, -1 when the input is an invalid format.</returns>
    public override int EvaluateCondition()
    {
      // Empty or unparsable text returns -1 so the field is left to required and data type
      // validators rather than being reported here.
      BaseTimeTextBox lTTB = (BaseTimeTextBox) ControlToEvaluate;
      if (lTTB.IsEmpty || !lTTB.IsValid)
        return -1;
      // Test for Evenly divisble by increment.
      if (fTimeIncrement > 0)
      {
        // The two tests are alternatives: a time passes if it is on the increment or listed in the
        // picker. Example: with an increment of 900 seconds from 0:00:00, 10:15 passes and 10:20
        // fails unless the picker lists it.
        if (lTTB.IsTimeAnEvenIncrement(fTimeIncrement, fFromMinTime))
          return 1;
      }
      // Test for in TimePicker's list of times
      if (UseTimePickerTimes && lTTB.IsTimeInTimePicker())
      {
        return 1;
      }
      return 0;
    }
  }
}
