namespace GarlaNia.DES
{
  /// <summary>
  /// Holds the BooleanEvaluationResult enum.
  /// </summary>
  public static class ConditionalExpressions
  {
    /// <summary>
    /// Results of BaseCondition.EvaluateCondition, cast to int by the conditions that return
    /// them. The numbers are those of BaseCondition.EVALUATE_TRUE, EVALUATE_FALSE and
    /// EVALUATE_NOTSUPPORTED.
    /// </summary>
    public enum BooleanEvaluationResult
    {
      /// <summary>
      /// The condition does not match.
      /// </summary>
      Failed = BaseCondition.EVALUATE_FALSE,
      /// <summary>
      /// The condition matches.
      /// </summary>
      Satisfied = BaseCondition.EVALUATE_TRUE,
      /// <summary>
      /// The condition was not evaluated, such as blank text that is ignored.
      /// </summary>
      Ignored = BaseCondition.EVALUATE_NOTSUPPORTED
    }
  }
}
