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
	/// Summary description for TokenInTextTypeEditor.
	/// </summary>
	public class TokenInTextTypeEditor : UITypeEditor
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

		/// <summary>
		/// Opens the token editor for a string property. pValue must not be null. The form is
		/// labelled with the property's name, description and default value, if it has one.
		/// </summary>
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
						pContext.OnComponentChanging();

						TokenInTextForm tfrm = new TokenInTextForm();
						tfrm.MessageData = pValue.ToString();

						// set the label on the form for it
						string lPropertyName = pContext.PropertyDescriptor.Name;
						string lPropertyDescription = pContext.PropertyDescriptor.Description;
						string lDefaultValue = null;
						DefaultValueAttribute lDefaultAttribute = 
							(DefaultValueAttribute)pContext.PropertyDescriptor.Attributes[typeof(DefaultValueAttribute)];
						if (lDefaultAttribute != null && lDefaultAttribute.Value != null)
						{
							// A DefaultValueAttribute whose value is null leaves no default label.
							lDefaultValue = lDefaultAttribute.Value.ToString();
						} 
						tfrm.Configure(lPropertyName, GetDescribeTokensClass(pContext.Instance),
							lPropertyDescription, GetTokenDescriptionLabel(), lDefaultValue);

						tfrm.ShowDialog();

						if(tfrm.DialogResult == DialogResult.OK)
						{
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
					fEdSvc = null;		
					if (lSetOverride)
					{
						BaseDropDownListTypeEditor.OverrideContainer = null;
					}
				}
			}
			return pValue;
		}

		/// <summary>
		/// A Virtual method to return the IDescribeTokens class that will be passed to the form.
		/// The form uses this to know what Token Format classes to show under each token button.
		/// The default uses the instance when it implements IDescribeTokens. Override it to supply another.
		/// </summary>
		/// <param name="pInstance"></param>
		/// <returns></returns>
		protected virtual IDescribeTokens GetDescribeTokensClass (object pInstance)
		{			
			return pInstance as IDescribeTokens;
		}

		/// <summary>
		/// A Virtual method to return the custom label that goes above the token buttons. 
		/// The default returns an empty string.
		/// </summary>
		/// <returns></returns>
		protected virtual string GetTokenDescriptionLabel ()
		{
			return string.Empty;
		}
	}
}
