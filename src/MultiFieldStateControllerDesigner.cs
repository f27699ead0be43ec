/*
 * Provides the smart-tag panel for MultiFieldStateController, which changes a list of controls
 * from one Condition. The action list reuses FieldStateControllerDesigner's FSCAttributeType and
 * its static get and set helpers. Each attribute here is therefore the same pair of booleans on
 * ConditionTrue and ConditionFalse, shown as Ignore, False or True. AddPropertyItems adds the
 * attribute pickers, the Condition command with a description of its current value, and a Summary
 * that depends on both the ControlConnections count and whether a Condition exists. EditCondition
 * opens the Condition editor between the before and after change calls.
 */
using System.Design;
using System.Web;
using System.Web.UI;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Web.UI.Design;


namespace GarlaNia.DES
{
	/// <summary>
	/// This is the designer that shows a little icon on the Form Designer which lets the developer
	/// drag, drop and adjust the control.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class MultiFieldStateControllerDesigner : CommonMultiFieldStateControllerDesigner
	{
		
		public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
		{
			return new MultiFieldStateControllerDesignerActionList(pDesigner);
		}

		// -------------------------------------------------------------

		[EditorBrowsable(EditorBrowsableState.Never)]
		public class MultiFieldStateControllerDesignerActionList : CommonMultiFieldStateControllerDesignerActionList
		{

			public MultiFieldStateControllerDesignerActionList(BaseDESDesigner pDesigner)
				: base(pDesigner)
			{
			} 

			/// <summary>
			/// The Summary header is added only when ControlConnections holds at least one entry.
			/// </summary>
			protected override void AddCategoryNames(DesignerActionItemCollection pItems)
			{
				base.AddCategoryNames(pItems);
				if (fMFSC.ControlConnections.Count > 0)
					pItems.Add(new DesignerActionHeaderItem("Summary", "Summary"));
			}

			protected override void AddPropertyItems(DesignerActionItemCollection pItems)
			{
				base.AddPropertyItems(pItems);
				// Attributes
				pItems.Add(new DesignerActionPropertyItem("VisibleState",
					"Visible state",
					"Attributes",
					"Determines whether the control is visible or not."));
				if (fMFSC.ConditionTrue.Visible != fMFSC.ConditionFalse.Visible)
					pItems.Add(new DesignerActionPropertyItem("InvisiblePreservesSpace",
						"Invisible preserves space",
						"Attributes",
						"Determines whether the control is visible or not."));
				pItems.Add(new DesignerActionPropertyItem("EnabledState",
					"Enabled state",
					"Attributes",
					"Determines whether the control is enabled or not."));
				pItems.Add(new DesignerActionPropertyItem("CheckedState",
					"Check mark state ",
					"Attributes",
					"Determines whether a checkbox or radiobutton is marked or not."));
				pItems.Add(new DesignerActionTextItem("NOTE: There are more attributes in the Properties Editor.", "Attributes"));
				// Invoke
				pItems.Add(new DesignerActionMethodItem(this, "EditCondition", "Condition to invoke the change", "Invoke", "Define the condition that invokes the change based on some state of the page.", false));
				// A null Condition gets a warning line. Otherwise its Describe text is shown as
				// the current value.
				if (((BaseFieldStateController)fControl).Condition == null)
					pItems.Add(new DesignerActionTextItem("Current value: No condition defined. One must be assigned.", "Invoke"));
				else
					pItems.Add(new DesignerActionTextItem("Current value: " + ((BaseFieldStateController)fControl).Condition.Describe(), "Invoke"));
				// Summary
				if (fMFSC.ControlConnections.Count > 0 && fMFSC.Condition != null)
				{
					// Reached only with at least one connection and a Condition. Each outcome is
					// described once for all listed controls, not once per control.
					pItems.Add(new DesignerActionTextItem("When the Condition is true, change the controls like this:", "Summary"));
					pItems.Add(new DesignerActionTextItem(fMFSC.ConditionTrue.Describe(), "Summary"));
					pItems.Add(new DesignerActionTextItem("When the Condition is false, change the controls like this:", "Summary"));
					pItems.Add(new DesignerActionTextItem(fMFSC.ConditionFalse.Describe(), "Summary"));
				}
				else
				{
					// Each missing piece adds its own note, so an empty list with no Condition
					// yields both notes.
					if (fMFSC.ControlConnections.Count == 0)
						pItems.Add(new DesignerActionTextItem("The Controls to Change list is empty", "Summary"));
					if (fMFSC.Condition == null)
						pItems.Add(new DesignerActionTextItem("Must assign the Condition", "Summary"));
				}
				
				


			}

			public FieldStateControllerDesigner.FieldStateControllerDesignerActionList.FSCAttributeType VisibleState
			{
				get
				{
					// ConditionFalse goes first, matching the helper's parameter order. For
					// example, ConditionFalse.Visible false and ConditionTrue.Visible true reads
					// as True.
					return FieldStateControllerDesigner.FieldStateControllerDesignerActionList.GetFSCAttributeType(fMFSC.ConditionFalse.Visible, fMFSC.ConditionTrue.Visible);
				}
				set
				{
					// The shared setter writes both the ConditionFalse and the ConditionTrue
					// Visible values on fMFSC in one call.
					FieldStateControllerDesigner.FieldStateControllerDesignerActionList.SetFSCAttributeType(this, fMFSC, "Visible", value);

				}
			}
			public FieldStateControllerDesigner.FieldStateControllerDesignerActionList.FSCAttributeType EnabledState
			{
				get
				{
					return FieldStateControllerDesigner.FieldStateControllerDesignerActionList.GetFSCAttributeType(fMFSC.ConditionFalse.Enabled, fMFSC.ConditionTrue.Enabled);
				}
				set
				{
					FieldStateControllerDesigner.FieldStateControllerDesignerActionList.SetFSCAttributeType(this, fMFSC, "Enabled", value);
				}
			}

			public FieldStateControllerDesigner.FieldStateControllerDesignerActionList.FSCAttributeType CheckedState
			{
				get
				{
					return FieldStateControllerDesigner.FieldStateControllerDesignerActionList.GetFSCAttributeType(fMFSC.ConditionFalse.Checked, fMFSC.ConditionTrue.Checked);
				}
				set
				{
					FieldStateControllerDesigner.FieldStateControllerDesignerActionList.SetFSCAttributeType(this, fMFSC, "Checked", value);
				}
			}
			public bool InvisiblePreservesSpace
			{
				get { return fMFSC.InvisiblePreservesSpace; }
				set { SetPropertyValue(fControl, "InvisiblePreservesSpace", value); }
			}


			/// <summary>
			/// Works like the single-control EditCondition: the Condition editor runs only when
			/// BeforePropertyChange allows it, and AfterPropertyChange follows.
			/// </summary>
			public void EditCondition()
			{
				if (BeforePropertyChange(fMFSC))
				{
					RunUITypeEditor.EditValue(fDesigner, fMFSC, "Condition");
					AfterPropertyChange(fMFSC);
				}
			} // end EditCondition
		}

	}
}
