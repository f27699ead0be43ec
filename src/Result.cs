namespace GarlaNia.DES
{
  /// <summary>
  /// Results of BaseCondition.EvaluateCondition, cast to int by the conditions that return them.
  /// The numbers are those of BaseCondition.EVALUATE_TRUE, EVALUATE_FALSE and
  /// EVALUATE_NOTSUPPORTED.
  /// </summary>
  public enum Result
  {
    /// <summary>
    /// The condition does not match.
    /// </summary>
    Failed = BaseCondition.EVALUATE_FALSE,
    /// <summary>
    /// The condition matches.
    /// </summary>
    Passed = BaseCondition.EVALUATE_TRUE,
    /// <summary>
    /// The condition cannot evaluate.
    /// </summary>
    CannotEvaluate = BaseCondition.EVALUATE_NOTSUPPORTED
  }
}
