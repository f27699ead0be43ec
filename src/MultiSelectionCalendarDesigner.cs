using System.Drawing.Design;
using System.Drawing.Imaging;
using GarlaNia.DES;
using System;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;

namespace GarlaNia.DES
{
  /// <summary>
  /// Provides an ImageButton type editor.
  /// </summary>
  public abstract class ImagePickerTypeEditor : UITypeEditor
  {
    /// <summary>
    /// Called to actually show UI.
    /// </summary>
    public abstract void ShowComponentEditor(object pControl);

    /// <summary>
    /// Returns what edit style to use.
    /// </summary>
    /// <param name="pContext"></param>
    /// <returns></returns>
    public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext pContext)
    {
      // A modal dialog is offered only when an instance is being edited; otherwise the base style
      // applies, which for UITypeEditor normally means no button.
      if (pContext != null && pContext.Instance != null) 
      {
        return UITypeEditorEditStyle.Modal;
      }
      return base.GetEditStyle(pContext);      
    }

    /// <summary>
    /// Opens the window.
    /// </summary>
    /// <param name="pContext"></param>
    /// <param name="pProvider"></param>
    /// <param name="pValue"></param>
    /// <returns></returns>
    public override object EditValue(System.ComponentModel.ITypeDescriptorContext pContext, IServiceProvider pProvider, object pValue)
    {
      // The editor edits the component itself, not the property value, so the incoming value is
      // always returned unchanged and the designer sees no change.
      if (pContext != null && pContext.Instance != null && pProvider != null)
      {
        ShowComponentEditor(pContext.Instance);
      }
      return pValue;
    }

  }

  /// <summary>
  /// Type Editor for MultiSelectionCalendar
  /// </summary>
  public class MSCalImagePickerTypeEditor: ImagePickerTypeEditor
  {
    /// <summary>
    /// Shows the UI.
    /// </summary>
    public override void ShowComponentEditor(object pControl)
    {
      // The cast throws InvalidCastException when this editor is attached to anything other than a
      // MultiSelectionCalendar.
      MultiSelectionCalendarDesigner.EditMSButtons((MultiSelectionCalendar) pControl);
    }
  }
}
