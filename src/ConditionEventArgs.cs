namespace GarlaNia.DES {

  /// <summary>
  /// The parent of specialized event arguments that are passed to the Condition
  /// Evaluation events.
  /// Created 12/27/06
  /// </summary>
  public class ConditionEventArgs : System.EventArgs {

    /// <summary>
    /// This is set by the event handler to specify whether this Condition
    /// is a match or not.
    /// </summary>
    protected bool fIsMatch = false;
    /// <summary>
    /// This is set by the event handler to specify whether it was unable
    /// to evaluate the condition because of missing data or some other reason.
    /// This is useful when developing advanced Custom Conditions, but is not
    /// used by any of the Conditions.
    /// </summary>
    protected bool fCannotEvaluate = false;

    /// <summary>
    /// The validator that is evaluating the Condition
    /// </summary>
    protected BaseAnyValidator fValidator = null;

    /// <summary>
    /// Has no parameters
    /// </summary>
    public ConditionEventArgs() {}

    /// <summary>
    /// This is set by the event handler to specify whether this Condition
    /// is a match or not.
    /// </summary>
    public bool IsMatch {
      // Starts false, so a handler that never sets it reports no match.
      get { return fIsMatch; }
      set { fIsMatch = value; }
    }

    /// <summary>
    /// This is set by the event handler to specify whether it was unable
    /// to evaluate the condition because of missing data or some other reason.
    /// This is useful when developing advanced Custom Conditions, but is not
    /// used by any of the Conditions.
    /// </summary>
    public bool CannotEvaluate {
      // Starts false; only handlers set it, and nothing in these classes reads it.
      get { return fCannotEvaluate; }
      set { fCannotEvaluate = value; }
    }

    /// <summary>
    /// The validator that is evaluating the condition.
    /// </summary>
    /// <exception cref="System.ArgumentException">If an attempt is made to set this property after it has been assigned.</exception>
    public BaseAnyValidator Validator {
      get { return fValidator; }
      set {
          // Write-once: the first assignment is kept and any later one throws, even with the same
          // validator.
          if (fValidator == null) {
            // Assigning null leaves the field null, so the property can still be set again
            // afterwards.
            fValidator = value;
          } else {
            throw new System.ArgumentException("Validator only supports getting, not setting.");
          }
        }
    }
  }


  /// <summary>
  /// This is passed when the condition uses just one control.  This is used for OneFieldConditionDelegates.
  /// Created 11/17/06
  /// </summary>
  public class ConditionOneFieldEventArgs : ConditionEventArgs {

    /// <summary>
    /// Backs the ControlToEvaluate property.
    /// This is the control that we are using for the primary element of the condition.
    /// </summary>
    protected System.Web.UI.Control fControlToEvaluate = null;
    /// <summary>
    ///  Backs the Value property.
    /// This is the string value used for the primary element of the condition.
    /// </summary>
    protected string fValue = "";

    /// <summary>
    /// The constructor.  All properties will become read-only when this happens.
    /// </summary>
    /// <param name="pValue">Value property, which is the string used in the Condition</param>
    /// <param name="pControlToEvaluate">ControlToEvaluate property, which is the control used in the Condition</param>
    public ConditionOneFieldEventArgs(string pValue, System.Web.UI.Control pControlToEvaluate) {
      // Stored as given; a null here replaces the "" default, so Value can return null.
      fValue = pValue;
      fControlToEvaluate = pControlToEvaluate;
    }

    /// <summary>
    /// This is a read-only property.
    /// This is the string value used for the primary element of the condition.
    /// </summary>
    /// <returns>System.String</returns>
    public string Value {
      // No setter and the field is only written in the constructor, so handlers can read the value
      // but not replace it.
      get { return fValue; }
    }
    /// <summary>
    /// This is a read-only property.
    /// The control that is used in the condition
    /// </summary>
    /// <returns>Control</returns>
    public System.Web.UI.Control ControlToEvaluate {
      get { return fControlToEvaluate; }
    }

  }

  /// <summary>
  /// This is passsed when the condition uses two controls and qualifying values.  This is used for TwoFieldConditionDelegates
  /// Created 11/17/06
  /// </summary>
  public class ConditionTwoFieldEventArgs : ConditionOneFieldEventArgs {

    /// <summary>
    /// Backs the SecondControlToEvaluate property.
    /// This is the control that we are using for the second element of the condition.
    /// </summary>
    protected System.Web.UI.Control fSecondControlToEvaluate = null;
    /// <summary>
    ///  Backs the SecondValue property.
    /// This is the string value used for the second element of the condition.
    /// </summary>
    protected string fSecondValue = "";

    /// <summary>
    /// The constructor.  All parameters become read-only after this
    /// </summary>
    /// <param name="pValue">The Value property, which is used in the Condition as the first value control</param>
    /// <param name="pControlToEvaluate">The ControlToEvaluate property, which is used in the Condition as the first control</param>
    /// <param name="pSecondValue">The SecondValue property, which is used in the Condition as the second value control</param>
    /// <param name="pSecondControlToEvaluate">The SecondControlToEvaluate property, which is used in the Condition as the second control</param>
    public ConditionTwoFieldEventArgs(string pValue, System.Web.UI.Control pControlToEvaluate, string pSecondValue, System.Web.UI.Control pSecondControlToEvaluate)
      : base(pValue, pControlToEvaluate) {

      // Set after the base constructor has stored the first value and control, so both pairs are
      // filled before any handler runs.
      fSecondValue = pSecondValue;
      fSecondControlToEvaluate = pSecondControlToEvaluate;
    }

    /// <summary>
    /// This is a read-only property.
    /// This string value used for the second element of the condition.
    /// </summary>
    public string SecondValue {
      // Like Value, this is null when null was passed to the constructor.
      get { return fSecondValue; }
    }

    /// <summary>
    /// This is a read-only property.
    /// The second control that is used in the condition.
    /// </summary>
    public System.Web.UI.Control SecondControlToEvaluate {
      get { return fSecondControlToEvaluate; }
    }


  }

}
