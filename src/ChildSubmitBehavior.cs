
namespace GarlaNia.DES
{
  /// <summary>
  /// Provides optional settings for confirmations and validation
  /// when there is no submit control to own them.
  /// </summary>
  /// <remarks>
  /// <u><b>Useage from Codebehind Files</b></u>
  /// <br/><br/>
  /// Create the submit behavior from codebehind as follows:<br/><br/>
  /// <code>ChildSubmitBehavior myCSB =</code><br/><code>
  /// new ChildSubmitBehavior("group1", "Are you sure you want to erase any changes you made?");</code>
  /// </remarks>
  public class ChildSubmitBehavior : BaseSubmitBehavior
  {
    /// <summary>
    /// Default Constructor
    /// </summary>
    public ChildSubmitBehavior() : base()
    { 
    }
    /// <summary>
    /// Validation group only. CausesValidation keeps the base class default.
    /// </summary>
    public ChildSubmitBehavior(string pValidationGroup) : base(pValidationGroup)
    {
    }
    public ChildSubmitBehavior(string pValidationGroup, string pConfirmMessage) : base(pValidationGroup, pConfirmMessage)
    {
    }
    /// <summary>
    /// CausesValidation is forced to false because there is no owning submit control to validate
    /// from.
    /// </summary>
    public ChildSubmitBehavior(string pValidationGroup, string pConfirmMessage, bool pDisableOnSubmit, bool pMayMoveOnClick, bool pInAJAXUpdate)
      : base(false, pValidationGroup, pConfirmMessage, pDisableOnSubmit, pMayMoveOnClick, pInAJAXUpdate)
    {
    }
     /// <summary>
     /// The chained base constructor does not set CausesValidation, so it keeps the base default.
     /// The remaining settings are assigned afterwards.
     /// </summary>
     public ChildSubmitBehavior(string pValidationGroup, string pConfirmMessage, bool pDisableOnSubmit, bool pMayMoveOnClick,
       bool pInAJAXUpdate, string pChangeMonitorGroups, ChangeMonitorEnablesSubmitControl pChangeMonitorEnables)
      : base(pValidationGroup, pConfirmMessage)
    {
      DisableOnSubmit = pDisableOnSubmit;
      MayMoveOnClick = pMayMoveOnClick;
      InAJAXUpdate = pInAJAXUpdate;
      ChangeMonitorGroups = pChangeMonitorGroups;
      ChangeMonitorEnables = pChangeMonitorEnables;
    }
    /// <summary>
    /// Do not use: "causesvalidation" must always be false
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public ChildSubmitBehavior(bool pCausesValidation, string pConfirmMessage) : base(pCausesValidation, pConfirmMessage)
    {
    }
    /// <summary>
    /// Convenience constructor that specifies the strings and bool values
    /// </summary>
    /// <param name="pConfirmMessage">Message to show in a confirmation when the target is clicked</param>
    /// <param name="pDisableOnSubmit">True to disable the submit control once its used.</param>
    /// <param name="pInAJAXUpdate">True if this submit control is involved in an AJAX update.</param>
    /// <remarks><u>CausesValidation must always be false</u></remarks>
    public ChildSubmitBehavior(string pConfirmMessage, bool pDisableOnSubmit, bool pInAJAXUpdate)
      : base(pConfirmMessage, pDisableOnSubmit, pInAJAXUpdate)
    {
    }
    /// <summary>
    /// DO NOT USE: Must always be false
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public override bool CausesValidation {
      // This override only forwards to the base class and keeps the property hidden from editors.
      // Callers are expected to leave it false.
      get
      {
        return base.CausesValidation;
      }
      set
      {
        base.CausesValidation = value;
      }
    }
  }
}
