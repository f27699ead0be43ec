using System;
using System.ComponentModel;
using System.Web.UI;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using GarlaNia.DES;

namespace GarlaNia.DES
{
  /// <summary>
  /// A TypeConveter to edit a string of an ErrorFormatterSkinID with a list-only DropDownList.
  /// It shows a selection of the ErrorFormatters currently defined in 
  /// <see cref="Globals.Config.ErrorFormatters"/> plus other items for PageManager and
  /// validators that don't have ErrorFormatters.  Its sets the ErrorFormatterSkinID.
  /// </summary>
  /// <remarks>The UI draws the ListBox and then can be sorted.  
  /// The property value is set to the selected text in the box if it is in the list.
  /// If it is not in the list, the original value is restored.
  /// </remarks>
  public class ErrorFormatterSkinIDTypeEditor : BaseDropDownListTypeEditor
  {
    /// <summary>
    /// Draws the list with a sorted keys from <see cref="Globals.Config.ErrorFormatters"/>.
    /// </summary>
    /// <param name="pContext">Context object for asking questions about the designer</param>
    /// <param name="pProvider">Provider to get access to the Designer surface</param>
    /// <param name="pListBox">ListBox to fill in</param>
    /// <remarks>Subclasses use the pListBox and ListBox.Add methods to create the 
    /// choice list.</remarks>
    protected override void FillInList(ITypeDescriptorContext pContext, IServiceProvider pProvider, ListBox pListBox)
    {
      ErrorFormatterCollection lList = Globals.Config.ErrorFormatters;
      // "{DEFAULT}" is only offered to validators.
      if (pContext.Instance is BaseValidator)
        pListBox.Items.Add("{DEFAULT}");

      BaseErrorFormatter lFormatter;
      foreach (String lString in lList.Keys)
      {
        lFormatter = (BaseErrorFormatter)lList[lString];
        // Only formatters read from the config file are listed; built-in ones come from the fixed
        // rows below.
        if (!lFormatter.fFromConfigFile) continue;

        pListBox.Items.Add(lString);
      }
      
      // Because some of these names may change with updates, we do not store them in the
      // config file.
      pListBox.Items.Add("Text {Display='Dynamic'}");
      pListBox.Items.Add("Text {Display='None'}");
      pListBox.Items.Add("Image with Alert Box {Display='Dynamic'}");
      pListBox.Items.Add("Image with Tooltip {Display='Dynamic'}");
      pListBox.Items.Add("Hyperlink with Alert Box {Display='Dynamic'}");

      // Only show this if the correct .Net Framework/Licensing for this Addon is installed.
      if (ProductLicensing.MoreValidatorsFound)
      {
        pListBox.Items.Add("PopupErrorFormatter {Display='Dynamic'}");
      }
    }

    /// <summary>
    /// After a new, non-empty ErrorFormatterSkinID is chosen on a PageManager,
    /// tells the user how validators will use it.
    /// </summary>
    /// <param name="pContext">Context object for asking questions about the designer</param>
    /// <param name="pProvider">Provider to get access to the Designer surface</param>
    /// <param name="pValue">The current value of the Property</param>
    /// <returns>The edited value</returns>
    public override object EditValue(ITypeDescriptorContext pContext, IServiceProvider pProvider, object pValue)
    {
      object lReturn = base.EditValue(pContext, pProvider, pValue);
      // Warns only for a PageManager whose value changed to non-empty; lReturn is taken to be a
      // string here.
      if (pContext.Instance is PageManager && !lReturn.Equals(pValue) && ((String)lReturn).Length > 0)
      {
        MessageBox.Show(
          "By default, validators will use this ErrorFormatterSkinID instead of their own ErrorFormatter property.\n" +
              "For any validators that should use their own ErrorFormatter, you must change their ErrorFormatterSkinID from \"{DEFAULT}\" to \"\".",
            "Update your Validators",
           MessageBoxButtons.OK,
           MessageBoxIcon.Asterisk );
      }

      return lReturn;
    }

  }

}
