/*
 * Lets a designer edit a condition property in a modal property-grid form that works on a copy of
 * the current value, so the stored value is replaced only when the user presses OK. While the form
 * is open, the context's container is published in the shared static
 * BaseDropDownListTypeEditor.OverrideContainer, and the finally block releases it again.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace GarlaNia.DES
{
	/// <summary>
	/// Pops up an Enabler Condition UI Type Editor.
	/// </summary>
	public class EnablerConditionUITypeEditor : UITypeEditor
	{
		/// <summary>
		/// Set on each call and cleared in finally; it only confirms that the host offers Windows
		/// Forms editing, because the form itself is shown with ShowDialog.
		/// </summary>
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
					// The static slot is claimed only when it is empty, so an editor opened inside
					// another keeps the outer container, and finally clears only a slot that this
					// call filled.
					lSetOverride = BaseDropDownListTypeEditor.OverrideContainer == null;
					if (lSetOverride)
					{
						BaseDropDownListTypeEditor.OverrideContainer = pContext.Container;	
					}
					fEdSvc = (IWindowsFormsEditorService)pProvider.GetService(typeof(IWindowsFormsEditorService));
					if(fEdSvc != null)
					{
						bool lAmDirty = false;
						pContext.OnComponentChanging();
						BaseCondition lCondition = (BaseCondition)pValue;
						// A null value passes null to the form; otherwise a clone is passed, so
						// Cancel leaves the original condition untouched.
						EnablerConditionPropertyGridForm lFrm = 
							new EnablerConditionPropertyGridForm(lCondition == null ? null : (BaseCondition)lCondition.Clone(), pContext.PropertyDescriptor.Name);
						
						if(lFrm.ShowDialog() == DialogResult.OK)
						{
							pValue = lFrm.Condition;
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
