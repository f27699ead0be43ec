/*
 * Opens a modal multi-line text form for a string property, labelled with the property's name and
 * description and with any declared default value. It returns the form's text on OK and the
 * untouched value otherwise. While the form is open, the context's container goes into the shared
 * static BaseDropDownListTypeEditor.OverrideContainer if no other editor holds it, and the finally
 * block releases it.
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
	/// Summary description for StringTypeEditor -- pops up a multi-lined string form
	/// </summary>
	public class StringTypeEditor : UITypeEditor
	{
		/// <summary>
		/// Only checked for null to confirm the host supports Windows Forms editing; cleared in
		/// finally.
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
						// Raised before the form opens, even when the user later cancels;
						// OnComponentChanged follows only on OK.
						pContext.OnComponentChanging();
						StringEditorForm tfrm = new StringEditorForm();						
						
						// set the label on the form for it
						string lPropertyName = pContext.PropertyDescriptor.Name;
						// The description comes from the property's metadata, so an undocumented
						// property gives an empty or null label text.
						string lPropertyDescription = pContext.PropertyDescriptor.Description;
						string lDefaultValue = null;
						// A missing attribute and an attribute whose value is null both leave
						// lDefaultValue null; for example, a default of 5 is passed as "5".
						DefaultValueAttribute lDefaultAttribute = 
							(DefaultValueAttribute)pContext.PropertyDescriptor.Attributes[typeof(DefaultValueAttribute)];
						if (lDefaultAttribute != null && lDefaultAttribute.Value != null)
						{
							lDefaultValue = lDefaultAttribute.Value.ToString();
						}
						// The incoming value must be non-null, since its ToString text becomes the
						// form's starting text.
						tfrm.Configure(lPropertyName, pValue.ToString(), 
							lPropertyDescription, lDefaultValue);
						
						tfrm.ShowDialog();
						if(tfrm.DialogResult == DialogResult.OK)
						{
							// MessageData holds the edited text, and it replaces the value only on
							// OK.
							pValue = tfrm.MessageData;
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
					// Reset even if the form throws, as is the override slot below.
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
