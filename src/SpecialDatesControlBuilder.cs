using System;

namespace GarlaNia.DES
{
  /// <summary>
  /// Control builder of SpecialDates: its child tags are the special dates, TokenDefinition and
  /// DataFieldWithToken objects that SpecialDates.AddParsedSubObject takes.
  /// </summary>
  public class SpecialDatesControlBuilder : ChildTagsControlBuilder
  {
    /// <summary>
    /// Maps SpecialSingleDate, SpecialDateRange, SpecialDayOfWeek, SpecialAnnualDate,
    /// TokenDefinition and DataFieldWithToken.
    /// </summary>
    protected override Type GetChildType(string pName)
    {
      return FindType(pName, typeof(SpecialSingleDate), typeof(SpecialDateRange), typeof(SpecialDayOfWeek),
        typeof(SpecialAnnualDate), typeof(TokenDefinition), typeof(DataFieldWithToken));
    }
  }
}
