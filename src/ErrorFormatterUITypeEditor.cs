using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace GarlaNia.DES
{
	/// <summary>
	/// Summary description for ErrorFormatterUITypeEditor.
	/// </summary>
	public class ErrorFormatterUITypeEditor : UITypeEditor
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
		/// Edits an error formatter on a clone. The new value is returned only when the dialog ends
		/// with OK; otherwise the original pValue is returned unchanged.
		/// </summary>
		public override Object EditValue(ITypeDescriptorContext pContext, IServiceProvider pProvider, Object pValue)
		{
			bool lSetOverride = false;

			if((pContext != null) && (pContext.Instance != null) && (pProvider != null))
			{
				try
				{
					// Claims OverrideContainer only if no outer editor already set it, and the
					// finally block clears it only when this call set it. This keeps nested
					// editors from wiping the outer editor's container.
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

						bool lHasSkinID = false;
						bool lPropertyValid = true;
						string lErrorFormatterSkinID = "";
						// lets see if SkinID is set. If it is, we should warn that they have to clear it
						if (pContext.Instance is BaseAnyValidator)
							// All Validators
							lErrorFormatterSkinID = ((BaseAnyValidator)pContext.Instance).ErrorFormatterSkinID;
						else if (pContext.Instance is CombinedErrorMessages)
							lErrorFormatterSkinID = ((CombinedErrorMessages)pContext.Instance).ErrorFormatterSkinID;

						// "{DEFAULT}" and an empty string both count as no skin. This assumes
						// ErrorFormatterSkinID is never null, and an instance of any other type
						// leaves it as "".
						lHasSkinID = lErrorFormatterSkinID.Length > 0 && lErrorFormatterSkinID != "{DEFAULT}";
						if (lHasSkinID)
						{
							// Find out if the current skin exists. This does not allow a case 
							// where the SkinID is said but the skin does not exist. 
							// We don't need to clear the SkinID if it doesn't exist!
							BaseErrorFormatter lFormatter = GarlaNia.DES.Globals.GetErrorFormatterByName(lErrorFormatterSkinID);
							if (lFormatter == null)
							{
								// cancel previous check and be truly valid
								lPropertyValid = true;
							}
							else
							{
								// edit the skin because its set rather than the new value
								// The skin as stored, without the {...} overrides of this SkinID, which OK would save into it.
								ErrorFormatterSkinForm tfrm = new ErrorFormatterSkinForm(GarlaNia.DES.Globals.GetErrorFormatterByName(lFormatter.Name));
								// When a named skin exists, that skin is edited first. Cancelling
								// this dialog skips editing the property value entirely.
								tfrm.ShowDialog();

								if (tfrm.DialogResult == DialogResult.OK)
								{
									lPropertyValid = true;
								}
								else
								{
									lPropertyValid = false;
								}
							}
						}
						if (lPropertyValid)
						{
							BaseErrorFormatter lErrorFormatter = (BaseErrorFormatter)pValue;
							// clone so we only replace the instance if have pressed OK for the dialog
							ErrorFormatterPropertyGridForm tfrm = new ErrorFormatterPropertyGridForm((BaseErrorFormatter)lErrorFormatter.Clone(),pContext.PropertyDescriptor.Name);
							tfrm.ShowDialog();

							if(tfrm.DialogResult == DialogResult.OK)
							{
								pValue = tfrm.ErrorFormatter;
								lAmDirty = true;
								if (lHasSkinID)
								{
									// The property is still replaced, but the skin ID overrides it
									// at runtime until the developer clears it by hand.
									System.Windows.Forms.MessageBox.Show(null, "The ErrorFormatterSkinID property must be cleared before your ErrorFormatter will be used. Unfortunately, Visual Studio.net cannot clear it for you. So please clear it after dismissing this messagebox.", "Clear the ErrorFormatterSkinID property", MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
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
