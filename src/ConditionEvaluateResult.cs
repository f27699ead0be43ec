namespace GarlaNia.DES
{
  /// <summary>
  /// Values of BaseCondition.LastEvaluateResult as int constants, so they can be used as case
  /// labels when switching on that int.
  /// </summary>
  public sealed class ConditionEvaluateResult
  {
    /// <summary>
    /// The condition matches.
    /// </summary>
    public const int True = BaseCondition.EVALUATE_TRUE;
    /// <summary>
    /// The condition does not match.
    /// </summary>
    public const int False = BaseCondition.EVALUATE_FALSE;
    /// <summary>
    /// The condition cannot evaluate.
    /// </summary>
    public const int CannotEvaluate = BaseCondition.EVALUATE_NOTSUPPORTED;
  }
}
