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
	public class CommonFieldStateControllerDesigner : BaseNoHTMLDesigner
	{
		// -------------------------------------------------------------
		
		/// <summary>
		/// Get the background Color
		/// </summary>
		protected override Color GetBackgroundColor()
		{
			return Color.LightBlue;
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

		/// <summary>
		/// Create the DesignerActionList object.
		/// </summary>
		public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
		{
			return new CommonFieldStateControllerDesignerActionList(pDesigner);
		
		}
		// -------------------------------------------------------------

		/// <summary>
		/// This is a shared DesignerActionList for the FSC and MFSC controls
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public class CommonFieldStateControllerDesignerActionList : DESDesignerActionList
		{
			/// <summary>
			/// Held as the shared base type so the FSC and FSCOnCommand lists can both read it;
			/// subclasses cast it to their concrete type when they need more.
			/// </summary>
			protected BaseFieldStateController fFSC;

			public CommonFieldStateControllerDesignerActionList(BaseDESDesigner pDesigner)
				: base(pDesigner)
			{
				// The cast throws if this list is attached to a component that is not a
				// BaseFieldStateController, so only designers for such controls should create it.
				fFSC = (BaseFieldStateController)pDesigner.Component;
			}

			protected override void AddCategoryNames(DesignerActionItemCollection pItems)
			{
				base.AddCategoryNames(pItems);
				// The second argument is the category key; property and text items elsewhere must
				// use exactly "Control To Change", "Attributes" or "Invoke" to land under these
				// headers.
				pItems.Add(new DesignerActionHeaderItem("Control whose attributes will change", "Control To Change"));
				pItems.Add(new DesignerActionHeaderItem("Attributes to Change", "Attributes"));
				pItems.Add(new DesignerActionHeaderItem("What invokes the change", "Invoke"));
				
			}

			protected override void AddPropertyItems(DesignerActionItemCollection pItems)
			{
				base.AddPropertyItems(pItems);
				// Control To Change
				pItems.Add(new DesignerActionPropertyItem("ControlIDToChange",
					"Control ID",
					"Control To Change",
					"The control whose state will be changed."));
			}

			[Editor(typeof(FSAControlConnectionTypeEditor), typeof(UITypeEditor))]
			public string ControlIDToChange
			{
				// Reads through a FieldStateController cast even though fFSC is declared as the
				// base type, so this getter only works when the component is a
				// FieldStateController.
				get { return ((FieldStateController)fFSC).ControlIDToChange; }
				// Goes through SetPropertyValue rather than assigning directly so the change is
				// recorded by the designer instead of bypassing it.
				set { SetPropertyValue(fControl, "ControlIDToChange", value); }
			}
		


		} // end CommonFieldStateControllerDesignerActionList
	}
}
