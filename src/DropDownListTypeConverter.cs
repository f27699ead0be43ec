using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Web.UI.Design;
using System.Globalization;

namespace GarlaNia.DES
{
  /// <summary>
  /// This is an abstract class. Create a child class, implementing the child classes
  /// you need for the ConverterStandardValuesSupported and ConverterStandardValues
  /// methods, and set the converter in the property by just making it public and adding .
  /// [TypeConverter(typeof(myConverter))] above the property. This will make the property
  /// dropdownlist-enabled.
  /// </summary>
  public abstract class DropDownListTypeConverter : TypeConverter
  {

    /// <summary>
    /// In this case, the dev must provide any values and cannot type anything else.
    /// </summary>
    /// <param name="pContext"></param>
    /// <returns></returns>
    public override bool GetStandardValuesExclusive(ITypeDescriptorContext pContext)
    {
      // Exclusive values restrict the property grid to the dropdown, so free text is not accepted.
      return true;
    }
    public override bool GetStandardValuesSupported(ITypeDescriptorContext pContext)
    {
      return true;
    }
    public override bool CanConvertFrom(ITypeDescriptorContext pContext, Type pSourceType)
    {
      if (pSourceType == typeof(string))
        return true;
      else
        return base.CanConvertFrom(pContext, pSourceType);
    }
    public override object ConvertFrom(ITypeDescriptorContext pContext, CultureInfo pCulture, object pValue)
    {
      // We only have a string, by definition.
      if (pValue is string)
      {
        // Non-empty text is resolved as a type name, and Type.GetType returns null if no type
        // matches; empty text converts to null.
        if (((string)pValue).Length > 0)
          return Type.GetType((string)pValue);
        else
          return null;
      }
      else
        return base.ConvertFrom(pContext, pCulture, pValue);
    }

    /// <summary>
    /// A null value becomes "" so the grid shows blank instead of failing.
    /// </summary>
    public override object ConvertTo(ITypeDescriptorContext pContext, CultureInfo pCulture, object pValue, Type destinationType)
    {
      if (destinationType == typeof(string))
      {
        if (pValue is string)
          return pValue;
        else if (pValue == null)
          return "";
        else
          return pValue.ToString();
      }
      else
        return base.ConvertFrom(pContext, pCulture, pValue);
    }

    /// <summary>
    /// One of the members of the DropDownListTypeConverter class.
    /// </summary>
    /// <param name="pContext"></param>
    /// <returns></returns>
    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext pContext)
    {
      // The list is rebuilt on every call, so configuration changes show up the next time the
      // dropdown opens.
      ArrayList lList = new ArrayList();
      FillInList(lList);
      return new StandardValuesCollection(lList);
    }

    /// <summary>
    /// Call Child classes to fill the list.
    /// </summary>
    /// <param name="pList"></param>
    public abstract void FillInList(ArrayList pList);

  }
}
