using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace GarlaNia.DES
{
	/// <summary>
	/// This pops up the MultiConditionActionForm for editing.
	/// </summary>
	public class MultiConditionTypeEditor : UITypeEditor
	{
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
		/// Edits the condition collection in place, inside a designer transaction that is committed
		/// on OK and cancelled otherwise. This lets undo treat the whole edit as one step.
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
					IWindowsFormsEditorService lEdSvc = 
						(IWindowsFormsEditorService)pProvider.GetService(typeof(IWindowsFormsEditorService));
					IDesignerHost lDesignerHost = 
						(IDesignerHost)pProvider.GetService(typeof(IDesignerHost));
					if(lEdSvc != null)
					{

						// check for multiple forms showing at the same time!
						// if the MultiCondition form is still open, show the error.
						if (MultiConditionForm.fIsOpen)
						{
							System.Windows.Forms.MessageBox.Show("You must close this form and use the MultiCondition form below it to edit this property.",
								"Cannot edit this way", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return pValue;
						}


						bool lAmDirty = false;
						DesignerTransaction lDesignerTransaction = null;
						if (lDesignerHost != null)
						{
							// do this to be safe -- OnComponentChanging not always gets the transaction needed.
							// this lets us properly cancel whatever occurs as a batch update (useful for UNDO)
							// CommitTransaction or CancelTransaction will only occur if this is non-null.
							// So its purely passive if the specs are not right.
							lDesignerTransaction = lDesignerHost.CreateTransaction("MultiConditionTypeEditorBatchUndo");
						}

						bool lOnComponentChanging;
						BaseMultiCondition lTestInstance;
						ConditionCollection lConditions;
						try
						{
							// If the designer refuses the change, no form is shown and pValue is
							// returned unchanged.
							lOnComponentChanging = pContext.OnComponentChanging();
							if (lOnComponentChanging)
							{
								lTestInstance = null;
								if (pContext.Instance is BaseMultiCondition)
									lTestInstance = (BaseMultiCondition)((BaseMultiCondition)pContext.Instance).Clone();
								else if (pContext.Instance is BaseMultiConditionValidator)
								{
									lTestInstance = (BaseMultiCondition)((BaseMultiConditionValidator)pContext.Instance).ValidatorAction.Condition.Clone();
									if (pContext.Instance is MultiConditionValidator)
										((MultiCondition)lTestInstance).Operator = ((MultiConditionValidator)pContext.Instance).Operator;
								}
								else
									throw new ArgumentException("MultiConditionTypeEditor was passed an unsupported instance. It must use instances subclassed from BaseMultiCondition or BaseMultiConditionValidator.");
								

								// The form edits the live collection, so a shallow copy is kept to
								// restore it on cancel. Conditions the form changed in place are
								// not reverted by this copy.
								lConditions = (ConditionCollection)((ConditionCollection)pValue).Clone();
								MultiConditionForm lFrm = new MultiConditionForm((ConditionCollection)pValue, lTestInstance);
								if (lFrm.ShowDialog() == DialogResult.OK)
								{
									lAmDirty = true;
								}

								if (lAmDirty)
								{
									pContext.OnComponentChanged();
								}
								else
								{
									// Remove and restore past items
									ConditionCollection lCurrent = (ConditionCollection)pValue;
									// Restores the original items into the same collection object,
									// because the property still references it.
									lCurrent.Clear();
									foreach (BaseCondition lCondition in lConditions)
									{
										lCurrent.Add(lCondition);
									}
								}
							}
						}
						finally
						{
							// decide on commit or cancel for UNDO purposes
							if (lDesignerTransaction != null)
							{
								if (lAmDirty)
									lDesignerTransaction.Commit();
								else
									lDesignerTransaction.Cancel();
							}
						}
					}
				}
				finally
				{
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
