using System.Web.UI;

namespace GarlaNia.DES
{
  /// <summary>
  /// Control builder of CalculationController and ConditionCalcItem. Their child tags are properties,
  /// so it adds nothing to ControlBuilder.
  /// </summary>
  public class CalculationControlBuilder : ControlBuilder
  {
  }
}
