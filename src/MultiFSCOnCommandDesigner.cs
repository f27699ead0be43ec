/*
 * Supplies the smart-tag panel for MultiFSCOnCommand, the many-controls counterpart of
 * FSCOnCommand. The designer keeps the inherited icon and background colour and returns
 * MultiFSCOnCommandDesignerActionList, which extends the common multi-control list. That base
 * already adds the command for editing the ControlConnections list, so this list adds the
 * attribute pickers and the ID of the triggering control after it. Getters read from fMFSC cast to
 * MultiFSCOnCommand, so the designed component must be of that type. Setters pass each change by
 * property name to SetPropertyValue.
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
	public class MultiFSCOnCommandDesigner : CommonMultiFieldStateControllerDesigner
	{
		// -------------------------------------------------------------

		/// <summary>
		/// Create the DesignerActionList object.
		/// </summary>
		public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
		{
			return new MultiFSCOnCommandDesignerActionList(pDesigner);
		}
		// -------------------------------------------------------------

		[EditorBrowsable(EditorBrowsableState.Never)]
		public class MultiFSCOnCommandDesignerActionList : CommonMultiFieldStateControllerDesignerActionList
		{

			public MultiFSCOnCommandDesignerActionList(BaseDESDesigner pDesigner)
				: base(pDesigner)
			{
			}

			/// <summary>
			/// Calling the base first keeps the edit-controls command ahead of the attribute items
			/// in the panel.
			/// </summary>
			protected override void AddPropertyItems(DesignerActionItemCollection pItems)
			{
				base.AddPropertyItems(pItems);
				// Attributes
				pItems.Add(new DesignerActionPropertyItem("VisibleState",
					"Visible state",
					"Attributes",
					"Determines whether the control is visible or not."));
				// The space option is listed only when ConditionTrue and ConditionFalse differ on
				// Visible. Otherwise it is left out of this build of the list.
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
				pItems.Add(new DesignerActionPropertyItem("ControlIDToRunThisAction",
					"Control ID",
					"Invoke",
					"(Propertyname: ControlIDToRunThisAction) The control that applies the state settings when clicked."));

			}

			public TrueFalseIgnore VisibleState
			{
				get { return ((MultiFSCOnCommand)fMFSC).VisibleState; }
				set { SetPropertyValue(fMFSC, "VisibleState", value); }
			}
			public TrueFalseIgnore EnabledState
			{
				get { return ((MultiFSCOnCommand)fMFSC).EnabledState; }
				set { SetPropertyValue(fMFSC, "EnabledState", value); }
			}
			/// <summary>
			/// The panel name is CheckedState, but the component property read and written is
			/// Checked.
			/// </summary>
			public TrueFalseIgnore CheckedState
			{
				get { return ((MultiFSCOnCommand)fMFSC).Checked; }
				set { SetPropertyValue(fMFSC, "Checked", value); }
			}
			public bool InvisiblePreservesSpace
			{
				get { return fMFSC.InvisiblePreservesSpace; }
				set { SetPropertyValue(fMFSC, "InvisiblePreservesSpace", value); }
			}

			/// <summary>
			/// The attribute attaches the same connection editor type used for the
			/// control-to-change ID, so the designer can pick the triggering control's ID with that
			/// editor.
			/// </summary>
			[Editor(typeof(FSAControlConnectionTypeEditor), typeof(UITypeEditor))]
			public string ControlIDToRunThisAction
			{
				get { return fMFSC.ControlIDToRunThisAction; }
				set { SetPropertyValue(fMFSC, "ControlIDToRunThisAction", value); }
			}



		}// end MultiFSCOnCommandDesignerActionList
	}
}
