using System;
using System.Collections;
using System.ComponentModel;
using System.Web.UI;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace GarlaNia.DES
{
  /// <summary>
  /// A TypeConverter for format strings that provides a DropDown to show
  /// example format strings.
  /// </summary>
  /// <remarks>Used only by TextBoxNumberField and RepeaterDataBoundNumber
  /// since the property is provided through a design-time variable.  Its magic.
  /// </remarks>
  [EditorBrowsable( EditorBrowsableState.Never )]
  public class FormatStringTypeEditor : BaseDropDownListTypeEditor
  {
    /// <summary>
    /// Each row is the format code, a space and a label; EditValue keeps only the code.
    /// </summary>
    protected override void FillInList(ITypeDescriptorContext pContext, IServiceProvider pProvider, ListBox pListBox)
    {
      pListBox.Items.Add("C Currency");
      pListBox.Items.Add("N Number");
      pListBox.Items.Add("N0 Integer");
      pListBox.Items.Add("N1 Number 1dp");
      pListBox.Items.Add("N2 Number 2dp");
      pListBox.Items.Add("d ShortDatePattern");
      pListBox.Items.Add("D LongDatePattern");
      pListBox.Items.Add( "t ShortTimePattern" );
      pListBox.Items.Add( "T LongTimePattern" );
    }

    public override object EditValue(ITypeDescriptorContext pContext, IServiceProvider pProvider, object pValue)
    {
      // Keeps the text before the first space, so "N2 Number 2dp" gives "N2"; a typed value with
      // no space stays as is.
      pValue = base.EditValue(pContext, pProvider, pValue);
      if (pValue != null)
      {
        String lValue = (String)pValue;
        String[] lParts = lValue.Split(' ');
        pValue = lParts[0];
      }
      return pValue;
    }
  }

  /// <summary>
  /// A TypeConveter to edit a string with a list-only DropDownList in
  /// in the PropertyGrid
  /// </summary>
  /// <remarks>Used only by TextBoxRegExpField, since cultures a complex 
  /// to get right in a inplace textbox.</remarks>
  public class CultureNamesTypeEditor : BaseDropDownListTypeEditor
  {
    /// <exclude />
    protected override void FillInList(ITypeDescriptorContext pContext, IServiceProvider pProvider, ListBox pListBox)
    {
      // Sorted by name so the list appears in alphabetical order; specific culture names are
      // unique, so Add will not meet a duplicate key.
      SortedList lSorted = new SortedList();
      System.Globalization.CultureInfo[] lCultures = System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.SpecificCultures);
      foreach (System.Globalization.CultureInfo lCulture in lCultures)
      {
        lSorted.Add(lCulture.Name, lCulture.Name);
      }

      foreach (String lName in lSorted.Keys)
      {
        pListBox.Items.Add(lName);
      }
    }

  }
}
