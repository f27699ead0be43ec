/*
 * Supplies the smart-tag panel for FSCOnCommand controls. The designer keeps the inherited icon
 * and background colour and only swaps in FSCOnCommandDesignerActionList. That list builds on the
 * common list, which already places the Control ID to change under its headers, and then adds the
 * attribute pickers and the ID of the control that runs the action. Each getter reads straight
 * from the component cast to FSCOnCommand, so the designed component must be of that type. Each
 * setter passes the new value by property name to SetPropertyValue.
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
	public class FSCOnCommandDesigner : CommonFieldStateControllerDesigner
	{

		// -------------------------------------------------------------

		/// <summary>
		/// Create the DesignerActionList object.
		/// </summary>
		public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
		{
			return new FSCOnCommandDesignerActionList(pDesigner);
		}
		// -------------------------------------------------------------

		[EditorBrowsable(EditorBrowsableState.Never)]
		public class FSCOnCommandDesignerActionList : CommonFieldStateControllerDesignerActionList
		{

			public FSCOnCommandDesignerActionList(BaseDESDesigner pDesigner)
				: base(pDesigner)
			{
			}

			/// <summary>
			/// Calling the base first keeps the Control ID to change item ahead of the attribute
			/// items. The category names used here must match the headers added by the inherited
			/// AddCategoryNames.
			/// </summary>
			protected override void AddPropertyItems(DesignerActionItemCollection pItems)
			{
				base.AddPropertyItems(pItems);
				// Attributes
				pItems.Add(new DesignerActionPropertyItem("VisibleState",
					"Visible state",
					"Attributes",
					"Determines whether the control is visible or not."));
				// The space option is offered only when ConditionTrue and ConditionFalse disagree
				// on Visible. When both are equal, it is left out of this build of the list.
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
				get { return ((FSCOnCommand) fFSC).VisibleState; }
				set { SetPropertyValue(fFSC, "VisibleState", value); }
			}
			public TrueFalseIgnore EnabledState
			{
				get { return ((FSCOnCommand)fFSC).EnabledState; }
				set { SetPropertyValue(fFSC, "EnabledState", value); }
			}
			/// <summary>
			/// The panel shows this as CheckedState, but the component property it reads and writes
			/// is Checked.
			/// </summary>
			public TrueFalseIgnore CheckedState
			{
				get { return ((FSCOnCommand)fFSC).Checked; }
				set { SetPropertyValue(fFSC, "Checked", value); }
			}
			public bool InvisiblePreservesSpace
			{
				get { return fFSC.InvisiblePreservesSpace; }
				set { SetPropertyValue(fFSC, "InvisiblePreservesSpace", value); }
			}
			

			[Editor(typeof(FSAControlConnectionTypeEditor), typeof(UITypeEditor))]
			public string ControlIDToRunThisAction
			{
				get { return fFSC.ControlIDToRunThisAction; }
				set { SetPropertyValue(fFSC, "ControlIDToRunThisAction", value); }
			}
		
			

		}// end FSCOnCommandDesignerActionList
	}
}
