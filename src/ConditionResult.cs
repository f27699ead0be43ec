namespace GarlaNia.DES
{
  /// <summary>
  /// Results of BaseCondition.EvaluateCondition, cast to int by the conditions that return them.
  /// The numbers are those of BaseCondition.EVALUATE_TRUE, EVALUATE_FALSE and
  /// EVALUATE_NOTSUPPORTED.
  /// </summary>
  public enum ConditionResult
  {
    /// <summary>
    /// The condition worked and was false.
    /// </summary>
    False = BaseCondition.EVALUATE_FALSE,
    /// <summary>
    /// The condition worked and was true.
    /// </summary>
    True = BaseCondition.EVALUATE_TRUE,
    /// <summary>
    /// The condition cannot evaluate; the validator then reports valid.
    /// </summary>
    N_A = BaseCondition.EVALUATE_NOTSUPPORTED
  }
}
