using System;
using System.ComponentModel;
using System.Globalization;


namespace GarlaNia.DES.Security
{
  /// <summary>
  /// Describes a collection of input element rules by its count.
  ///</summary>
  public class InputElementRulesCollectionConverter : CollectionConverter
  {
    public InputElementRulesCollectionConverter()
    {
    }

    /// <summary>
    /// Converts the instance to a string description.
    ///</summary>
    /// <returns>A string describing the contents of the collection.</returns>
    public override object ConvertTo(ITypeDescriptorContext pContext,
      System.Globalization.CultureInfo pCulture, object pValue, Type pDestinationType)
    {

      // Only InputElementRules going to a string get the count text; every other conversion goes
      // to CollectionConverter.
      if (pDestinationType == typeof(System.String) && pValue is InputElementRules)
      {
        InputElementRules tIERColl = ((InputElementRules)pValue);
        // Singular only for exactly one, so zero gives "0 rules".
        return (tIERColl.Count == 1) ? "1 rule" : tIERColl.Count.ToString() + " rules";
      }
      return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
    }
  }
}
