/*
 * Declares delegate signatures for callbacks and events. Each ends with an argument object that
 * carries its data, and some also pass a sender or the object the call is about.
 */
using System;

namespace GarlaNia.DES
{
  public delegate void LookupStringHandler(LookupStringHandlerArgs pArgs);

  public delegate void MenuCommandID(object pSender, MenuCommandIDEventArgs pArgs);

  public delegate void MonthViewChangedEventHandler(object pSource, MonthViewChangedEventArgs pArgs);

  /// <summary>
  /// Hands over the SpecialDates collection together with the event data for each item.
  /// </summary>
  public delegate void ReviewSpecialDateItem(SpecialDates pSpecialDates, ReviewSpecialDatesEventArgs pArg);

  [Serializable]
  public delegate void ServerConditionEventHandler(BaseCondition pSourceCondition, ConditionEventArgs pArgs);

  public delegate void TrueBrowserCustomizer(TrueBrowserArgs pArgs);
}
