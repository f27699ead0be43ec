/*
 * Provides the smart-tag panel for FieldStateController, where each attribute is stored as a pair
 * of booleans on ConditionTrue and ConditionFalse rather than as one value. The action list folds
 * each pair into a three-way FSCAttributeType for display through GetFSCAttributeType, and it
 * unfolds a chosen value back into the pair through SetFSCAttributeType. Both helpers are public
 * and static, so other action lists can share the same mapping. AddPropertyItems also describes
 * the current Condition and builds a Summary section that either explains both outcomes or lists
 * what must still be set. EditCondition opens the Condition editor between the before and after
 * change calls.
 */
using System;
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
	public class FieldStateControllerDesigner : CommonFieldStateControllerDesigner
	{

		// -------------------------------------------------------------

		/// <summary>
		/// Create the DesignerActionList object.
		/// </summary>
		public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
		{
			return new FieldStateControllerDesignerActionList(pDesigner);
		}
		// -------------------------------------------------------------

		[EditorBrowsable(EditorBrowsableState.Never)]
		public class FieldStateControllerDesignerActionList : CommonFieldStateControllerDesignerActionList
		{

			public FieldStateControllerDesignerActionList(BaseDESDesigner pDesigner)
				: base(pDesigner)
			{
			}

			/// <summary>
			/// Adds a Summary header on top of the inherited headers, so the summary text items
			/// have a category to appear under.
			/// </summary>
			protected override void AddCategoryNames(DesignerActionItemCollection pItems)
			{
				base.AddCategoryNames(pItems);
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
				// The space option appears only when the two condition states differ on Visible,
				// which is exactly when VisibleState reads as something other than Ignore.
				if (fFSC.ConditionTrue.Visible != fFSC.ConditionFalse.Visible)
					pItems.Add(new DesignerActionPropertyItem("InvisiblePreservesSpace",
						"Invisible preserves space",
						"Attributes",
						"Determines whether the control is visible or not."));
				pItems.Add(new DesignerActionPropertyItem("EnabledState",
					"Enabled state",
					"Attributes",
					"Determines whether the control is enabled or not."));
				pItems.Add(new DesignerActionPropertyItem("CheckedState",
					"Check mark state",
					"Attributes",
					"Determines whether a checkbox or radiobutton is marked or not."));
				pItems.Add(new DesignerActionTextItem("NOTE: There are more attributes in the Properties Editor.", "Attributes"));
				// Invoke
				pItems.Add(new DesignerActionMethodItem(this, "EditCondition", "Condition to invoke the change", "Invoke", "Define the condition that invokes the change based on some state of the page.", false));
				// Condition is read through fControl. A null Condition gets a warning line instead
				// of a call to Describe.
				if (((BaseFieldStateController)fControl).Condition == null)
					pItems.Add(new DesignerActionTextItem("Current value: No condition defined. One must be assigned.", "Invoke"));
				else
					pItems.Add(new DesignerActionTextItem("Current value: " + ((BaseFieldStateController)fControl).Condition.Describe(), "Invoke"));
				// Summary
				if (((FieldStateController)fFSC).ControlIDToChange.Length > 0 && fFSC.Condition != null)
				{
					// Reached only when a target ID and a Condition both exist. The four lines
					// pair each outcome with the Describe text of its state object.
					pItems.Add(new DesignerActionTextItem("When the Condition is true, change " + ControlIDToChange + " like this:", "Summary"));
					pItems.Add(new DesignerActionTextItem(fFSC.ConditionTrue.Describe(), "Summary"));
					pItems.Add(new DesignerActionTextItem("When the Condition is false, change like this:", "Summary"));
					pItems.Add(new DesignerActionTextItem(fFSC.ConditionFalse.Describe(), "Summary"));
				}
				else
				{
					// Otherwise each missing piece gets its own note, so when neither is set both
					// notes appear.
					if (((FieldStateController)fFSC).ControlIDToChange.Length == 0)
						pItems.Add(new DesignerActionTextItem("Must assign the Control ID of the Control to change", "Summary"));
					if (fFSC.Condition == null)
						pItems.Add(new DesignerActionTextItem("Must assign the Condition", "Summary"));
				}

			}

			public FSCAttributeType VisibleState {
				get {
					// ConditionFalse is passed first to match the helper's parameter order.
					// Swapping the two arguments would show True as False and False as True in the
					// panel.
					return GetFSCAttributeType(fFSC.ConditionFalse.Visible, fFSC.ConditionTrue.Visible);
				}
				set
				{
					SetFSCAttributeType(this, fFSC, "Visible", value);
					
				}
			}
			public FSCAttributeType EnabledState
			{
				get
				{
					return GetFSCAttributeType(fFSC.ConditionFalse.Enabled, fFSC.ConditionTrue.Enabled);
				}
				set
				{
					SetFSCAttributeType(this, fFSC, "Enabled", value);
				}
			}

			public FSCAttributeType CheckedState
			{
				get
				{
					return GetFSCAttributeType(fFSC.ConditionFalse.Checked, fFSC.ConditionTrue.Checked);
				}
				set
				{
					SetFSCAttributeType(this, fFSC, "Checked", value);
				}
			}
			public bool InvisiblePreservesSpace
			{
				get { return fFSC.InvisiblePreservesSpace; }
				set { SetPropertyValue(fControl, "InvisiblePreservesSpace", value); }
			}
			
			/// <summary>
			/// Insert this static function here for convenience.
			/// It takes the value of a ConditionTrue and ConditionFalse and converts them
			/// into an FSC Attribute Type.
			/// </summary>
			public static FSCAttributeType GetFSCAttributeType(bool pConditionFalseValue, bool pConditionTrueValue)
			{
				// Equal values mean the attribute does not change with the condition, so it shows
				// as Ignore. Otherwise the ConditionTrue value decides. ConditionFalse true with
				// ConditionTrue false gives False, and ConditionFalse false with ConditionTrue
				// true gives True.
				if (pConditionFalseValue == pConditionTrueValue)
					return FSCAttributeType.Ignore;
				if (!pConditionTrueValue)
					return FSCAttributeType.False;
				return FSCAttributeType.True;
			}

			/// <summary>
			/// This sets the ConditionFalse and ConditionTrue attribute states for the
			/// given control and causes a refresh.
			/// </summary>
			public static void SetFSCAttributeType(DESDesignerActionList pDAL, BaseFieldStateController pControl, string pPropertyName, FSCAttributeType pType)
			{
				// Both values start true, which is what Ignore writes. Choosing False clears only
				// ConditionTrue, and choosing True clears only ConditionFalse. For example, True
				// leaves ConditionFalse false and ConditionTrue true, which GetFSCAttributeType
				// reads back as True. Choosing Ignore turns a pair that was both false into both
				// true.
				bool lConditionTruePropValue = true;
				bool lConditionFalsePropValue = true;

				switch (pType)
				{
					case FSCAttributeType.False:
						lConditionTruePropValue = false;
						break;
					case FSCAttributeType.True:
						lConditionFalsePropValue = false;
						break;
				}

				// Both halves are written by name through the action list's SetPropertyValue.
				// pPropertyName names the boolean on the state objects, such as Visible.
				pDAL.SetPropertyValue(pControl.ConditionFalse, pPropertyName, lConditionFalsePropValue);
				pDAL.SetPropertyValue(pControl.ConditionTrue, pPropertyName, lConditionTruePropValue);
			}
			// ----------------------------------------

			protected override void AddCommands(DesignerActionItemCollection pItems)
			{
				base.AddCommands(pItems);
			}
			// --------------------------------

			public void EditCondition()
			{
				// The editor runs only if BeforePropertyChange returns true, and
				// AfterPropertyChange is called only on that path.
				if (BeforePropertyChange(fFSC))
				{
					RunUITypeEditor.EditValue(fDesigner, fFSC, "Condition");
					AfterPropertyChange(fFSC);
				}
			} // end EditCondition

			/// <summary>
			/// The options for the FSC and MFSC
			/// </summary>
			[EditorBrowsable(EditorBrowsableState.Never)]
			public enum FSCAttributeType
			{
				/// <summary>
				/// The numbers order the options as Ignore, False, True. GetFSCAttributeType and
				/// SetFSCAttributeType compare by name, not by these values.
				/// </summary>
				Ignore = 0,
				False = 1,
				True = 2
				
			}

		}// end FieldStateControllerDesignerActionList
	}
}
