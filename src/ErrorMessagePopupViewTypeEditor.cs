using System;
using System.ComponentModel;
using System.Web.UI;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace GarlaNia.DES
{
  /// <summary>
  /// A TypeConveter to edit a string of an PopupView with a list-only DropDownList.
  /// It shows a selection of the PopupViews currently defined in 
  /// <see cref="Globals.Config.ErrorMessagePopupViews"/>.  It sets the GroupName for the
  /// PopupErrorFormatter.
  /// </summary>
  /// <remarks>The UI draws the ListBox and then can be sorted.  
  /// The property value is set to the selected text in the box.</remarks>
  public class ErrorMessagePopupViewTypeEditor : BaseDropDownListTypeEditor
  {
    /// <summary>
    /// Draws the list with a sorted keys from <see cref="Globals.Config.ErrorMessagePopupViews"/>.
    /// </summary>
    /// <param name="pContext">Context object for asking questions about the designer</param>
    /// <param name="pProvider">Provider to get access to the Designer surface</param>
    /// <param name="pListBox">ListBox to fill in</param>
    /// <remarks>Subclasses use the pListBox and ListBox.Add methods to create the 
    /// choice list.</remarks>
    protected override void FillInList(ITypeDescriptorContext pContext, IServiceProvider pProvider, ListBox pListBox)
    {
      PopupViewList lList = Globals.Config.ErrorMessagePopupViews;
      // "{DEFAULT}" is always first, and the built-in "FACTORYDEFAULT" entry is hidden.
      pListBox.Items.Add("{DEFAULT}");
      foreach (String lString in lList.Keys)
      {
        if (lString != "FACTORYDEFAULT")
          pListBox.Items.Add(lString);
      }


    }
  }

}
