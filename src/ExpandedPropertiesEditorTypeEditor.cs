using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace GarlaNia.DES
{
  /// <summary>
  /// This type editor is a placeholder.  Its purpose is to simply be another place to
  /// click to pop-up the dialog editor.
  /// </summary>
  public class ExpandedPropertiesEditorTypeEditor: UITypeEditor
  {
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext pContext)
    {
      // The "..." button is offered only when there is an instance to edit.
      if (pContext != null && pContext.Instance != null)
        return UITypeEditorEditStyle.Modal;
      return base.GetEditStyle(pContext);
    }

    public override object EditValue(ITypeDescriptorContext pContext, IServiceProvider pProvider, object pValue)
    {
      // When a dialog is already open, this only selects pValue in that dialog and returns it
      // unchanged.
      if (ExpandedPropertiesEditorForm.gThisForm != null)
      { // somehow the form is still open -- JUST SWITCH TO THIS PROPERTY
        ExpandedPropertiesEditorForm.gThisForm.SelectObject(pValue);
        return pValue; // do not allow it to double-display
      }
      bool lCreatedContainer = false;
      IWindowsFormsEditorService edSvc = null;
      if (pContext!=null && pContext.Instance!=null && pProvider!=null) 
      {
        try
        {
          // This sets OverrideContainer only if nobody else has, and clears it in finally only
          // when this call set it. An outer owner's value is left intact.
          lCreatedContainer = BaseDropDownListTypeEditor.OverrideContainer == null;
          if (lCreatedContainer)
          {
            BaseDropDownListTypeEditor.OverrideContainer = pContext.Container;
          }

          edSvc = pProvider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
          if (edSvc != null)
          {
            bool lChanged = false;
            // Changing is announced before the dialog opens. Changed is raised only when the user
            // presses OK.
            pContext.OnComponentChanging();

            ExpandedPropertiesEditorForm lForm = new ExpandedPropertiesEditorForm();
            lForm.Configure( pValue );

            if (lForm.ShowDialog() == DialogResult.OK)
              lChanged = true;

            if (lChanged)
              pContext.OnComponentChanged();

          }
        }
        finally
        {
          edSvc = null;
          if (lCreatedContainer)
          {
            BaseDropDownListTypeEditor.OverrideContainer = null;
          }
        }
      }
      // The same instance is always returned, because the dialog edits pValue in place.
      return pValue;
    }

  }
}
