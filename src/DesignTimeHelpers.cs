/*
 * Type converters that give the design-time property grid its one-line text for collection and
 * formatter values. Each ConvertTo handles only a string target and its own value type; any other
 * target, any other type or a null value falls through to the base converter. The collection
 * converters build a count with "1" as the only singular case, and the formatter converters take
 * their text from the formatter's GetTypeConverterText.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace GarlaNia.DES
{
  public class TRColumnCollectionConverter : CollectionConverter
  {
    public override object ConvertTo(ITypeDescriptorContext pContext, CultureInfo pCulture, object pValue, Type pDestinationType)
    {
      if (pDestinationType == typeof(String) && pValue is TRColumnCollection)
      {
        // Only a count of exactly one is singular; zero gives "0 columns" and three gives "3
        // columns".
        if (((TRColumnCollection)pValue).Count == 1)
          return "1 column";
        else
          return ((TRColumnCollection)pValue).Count.ToString() + " columns";
      }
      // Reached for non-string targets or when pValue is not a TRColumnCollection, including null,
      // since the is test fails on null.
      return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
    }
  }

  [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
  public class DayCellFormatterConverter : ExpandableObjectConverter
  {
    public override object ConvertTo(ITypeDescriptorContext pContext, CultureInfo pCulture, object pValue, Type pDestinationType)
    {
      // The formatter supplies its own summary text, so each formatter type controls what the grid
      // shows beside its expand box.
      if (pDestinationType == typeof(string) && pValue is BaseDayCellFormatter)
        return ((BaseDayCellFormatter)pValue).GetTypeConverterText();

      return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
    }
  }

  [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
  public class HintFormattersListCollectionConverter : CollectionConverter
  {
    public override object ConvertTo(ITypeDescriptorContext pContext, CultureInfo pCulture, object pValue, Type pDestinationType)
    {
      if (pDestinationType == typeof(string) && pValue is HintManager.HintFormattersList)
      {
        HintManager.HintFormattersList lList = ((HintManager.HintFormattersList)pValue);
        // Same rule as the other counts: 1 gives "1 item", 0 gives "0 items".
        if (lList.Count == 1)
          return "1 item";
        else
          return lList.Count.ToString() + " items";
      }
      return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
    }
  }
  [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
  public class HintFormatterConverter : ExpandableObjectConverter
  {
    public override object ConvertTo(ITypeDescriptorContext pContext, CultureInfo pCulture, object pValue, Type pDestinationType)
    {
      if (pDestinationType == typeof(string) && pValue is HintFormatter)
        return ((HintFormatter)pValue).GetTypeConverterText();

      return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
    }
  }

  public class RequiredControlsToEvaluateConverter : CollectionConverter
  {
    public RequiredControlsToEvaluateConverter() : base() { }
    public override object ConvertTo(ITypeDescriptorContext pContext, CultureInfo pCulture, object pValue, Type pDestinationType)
    {
      if (pDestinationType == typeof(string) && pValue is RequiredControlsToEvaluate)
      {
        RequiredControlsToEvaluate lRequired = (RequiredControlsToEvaluate)pValue;
        // A RequiredControlsToEvaluate with two entries shows as "2 controls".
        if (lRequired.Count == 1)
          return "1 control";
        else
          return lRequired.Count.ToString() + " controls";
      }

      return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
    }
  }
}
