/*
 * Edits a single condition property in up to two modal steps. When the value is null, the user
 * first picks a condition type; any non-null value, whether picked or existing, then opens in a
 * property-grid form. The shared BaseDropDownListTypeEditor.OverrideContainer slot is filled and
 * released as in the other editors. OnComponentChanged is raised when either step ends with OK.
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
	/// Edits a single condition.
	/// </summary>
	public class OneConditionUITypeEditor : UITypeEditor
	{
		/// <summary>
		/// Only tested for null to confirm the host supports Windows Forms editing; finally resets
		/// it.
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
					lSetOverride = BaseDropDownListTypeEditor.OverrideContainer == null;
					if (lSetOverride)
					{
						BaseDropDownListTypeEditor.OverrideContainer = pContext.Container;	
					}
					fEdSvc = (IWindowsFormsEditorService)pProvider.GetService(typeof(IWindowsFormsEditorService));
					if(fEdSvc != null)
					{
						bool lAmDirty = false;
						// Raised before either form opens, whatever the outcome; the matching
						// changed notification comes only when a step returns OK.
						pContext.OnComponentChanging();

						if (pValue == null)
						{
							// If no condition, let them pick one
							PickConditionForm lFrm = new PickConditionForm(null, pContext.PropertyDescriptor.Name);
							if(lFrm.ShowDialog() == DialogResult.OK)
							{
								// If the picker is cancelled, pValue stays null, the grid step is
								// skipped and null is returned.
								pValue = lFrm.Condition;
								lAmDirty = true;
							}
						}

						// If a condition, let them edit it
						if (pValue != null)
						{
							// The condition itself is handed to the grid, not a clone.
							OneConditionPropertyGridForm lFrm = new OneConditionPropertyGridForm( (BaseCondition)pValue, pContext.PropertyDescriptor.Name);
							if(lFrm.ShowDialog() == DialogResult.OK)
							{
								// After a pick followed by a Cancel in the grid, lAmDirty is still
								// true, so the picked condition is returned and OnComponentChanged
								// still fires.
								pValue = lFrm.propertyGrid1.SelectedObject;
								lAmDirty = true;
							}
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
