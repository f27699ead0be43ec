/*
 * Opens a modal regular-expression editor form seeded with the property's current text. It returns
 * the edited expression string on OK and the original value otherwise. While the form is open, the
 * context's container is published in the shared static
 * BaseDropDownListTypeEditor.OverrideContainer when that slot is empty.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;
using System.Windows.Forms.Design;
using GarlaNia.DES;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace GarlaNia.DES
{
	/// <summary>
	/// Summary description for ExpressionTypeEditor.
	/// </summary>
	public class RegExpressionTypeEditor : UITypeEditor
	{
		private IWindowsFormsEditorService fEdSvc = null;
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext pContext)
		{
			// defines the editorstyle we want in the property window
			if(pContext != null && pContext.Instance != null)
			{
				return UITypeEditorEditStyle.Modal;
			}
			return base.GetEditStyle(pContext) ;
		}

		public override Object EditValue(ITypeDescriptorContext pContext, IServiceProvider pProvider, Object pValue)
		{
			bool lSetOverride = false;

			if((pContext != null) && (pContext.Instance != null) && (pProvider != null))
			{
				try
				{
					// Recorded so that finally clears the static slot only when this call set it.
					lSetOverride = BaseDropDownListTypeEditor.OverrideContainer == null;
					if (lSetOverride)
					{
						BaseDropDownListTypeEditor.OverrideContainer = pContext.Container;	
					}
					// Held only for the null check below; finally resets it to null.
					fEdSvc = (IWindowsFormsEditorService)pProvider.GetService(typeof(IWindowsFormsEditorService));
					if(fEdSvc != null)
					{
						bool lAmDirty = false;
						pContext.OnComponentChanging();
						RegExEditorForm tfrm = new RegExEditorForm();
						// The value must be non-null here, because its ToString text seeds the
						// form.
						tfrm.fExpression = pValue.ToString();

						tfrm.ShowDialog();
						if(tfrm.DialogResult == DialogResult.OK)
						{
							// The result is always a string, even if the incoming value was
							// another type.
							pValue = tfrm.fExpression;
							lAmDirty = true;
						}

						if (lAmDirty)
						{
							pContext.OnComponentChanged();
						}

					}
				}
				finally
				{
					fEdSvc = null;					
					if (lSetOverride)
					{
						BaseDropDownListTypeEditor.OverrideContainer = null;
					}
				}
			}
			return pValue;
		}
	}
}
