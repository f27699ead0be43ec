using System.Design;
using System.Web;
using System.Web.UI;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Web.UI.Design;
using System.Drawing;


namespace GarlaNia.DES
{
	/// <summary>
	/// This is the designer that shows a little icon on the Form Designer which lets the developer
	/// drag, drop and adjust the control.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class CommonMultiFieldStateControllerDesigner : BaseNoHTMLDesigner
	{
	
		// -------------------------------------------------------------

		/// <summary>
		/// Get the background Color
		/// </summary>
		protected override Color GetBackgroundColor()
		{
			return Color.LightYellow;
		}


		// ------------------------------------------------------------- 

		/// <summary>
		/// Called Visual Studio .NET to return the icon to display on the Visual Studio
		/// form designer
		/// </summary>
		protected override string GetImageURL()
		{
			return "Interactive Pages/FSADesignMode.bmp";
		}

		// ------------------------------------------------------------- 

		/// <summary>
		/// Called Visual Studio .NET to return the embedded resource namespace that contains the 
		/// icon to display on the Visual Studio form designer
		/// </summary>
		protected override string GetResourceName()
		{
			return "DesignMode.NoHTMLControlIcons.FSADesignMode.bmp";
		}
		// -------------------------------------------------------------

		public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
		{
			return new CommonMultiFieldStateControllerDesignerActionList(pDesigner);
		}

		// -------------------------------------------------------------

		[EditorBrowsable(EditorBrowsableState.Never)]
		public class CommonMultiFieldStateControllerDesignerActionList : DESDesignerActionList
		{
			/// <summary>
			/// Held as MultiFieldStateController so both the condition-based and on-command multi
			/// lists share ControlConnections and the condition pair.
			/// </summary>
			protected MultiFieldStateController fMFSC;

			public CommonMultiFieldStateControllerDesignerActionList(BaseDESDesigner pDesigner)
				: base(pDesigner)
			{
				// The cast throws for any component that is not a MultiFieldStateController, so
				// this list must only be created for such controls.
				fMFSC = (MultiFieldStateController)pDesigner.Component; 
			}

			protected override void AddCategoryNames(DesignerActionItemCollection pItems)
			{
				base.AddCategoryNames(pItems);
				// The category keys "Controls", "Attributes" and "Invoke" must match the category
				// strings used by the items added in the subclasses.
				pItems.Add(new DesignerActionHeaderItem("Controls whose attributes will change", "Controls"));
				pItems.Add(new DesignerActionHeaderItem("Attributes to Change", "Attributes"));
				pItems.Add(new DesignerActionHeaderItem("What invokes the change", "Invoke"));
			}

			protected override void AddPropertyItems(DesignerActionItemCollection pItems)
			{
				base.AddPropertyItems(pItems);
				// Controls
				pItems.Add(new DesignerActionMethodItem(this, "EditControlList", "Define the controls to change", "Controls", "The controls whose state will be changed."));
			}

			/// <summary>
			/// The target list is edited as a whole through its UI type editor rather than as a
			/// single ID field, because several controls can be connected.
			/// </summary>
			public void EditControlList()
			{
				// When BeforePropertyChange refuses, neither the editor nor AfterPropertyChange
				// runs, which keeps the two calls paired.
				if (BeforePropertyChange(fMFSC))
				{
					RunUITypeEditor.EditValue(fDesigner, fMFSC, "ControlConnections");
					AfterPropertyChange(fMFSC);
				}
			} // end EditControlList


		} // end CommonMultiFieldStateControllerDesignerActionList
	}
}
