/*
 * Provides the designer for a quick date menu, reporting the same license ID 6 as the date and
 * time designers. It hides ToolTipUsesPopupViewName when ProductLicensing.InteractivePagesFound is
 * false. Its action list groups everything under a "Setup" header: a DateTextBox connection chosen
 * through a type editor, a note about range setup, and a command that opens the editor for the
 * control's Items property.
 */
using System.Collections;
using System.ComponentModel;
using System.Web.UI;
using System.ComponentModel.Design;
using GarlaNia.DES;
using System.Drawing.Design;
using System.Web.UI.WebControls;

namespace GarlaNia.DES
{
	/// <summary>
	/// Summary description for QuickDateMenuDesigner.
	/// </summary>
	[ System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never) ]
	public class QuickDateMenuDesigner: BaseDESDesigner
	{

		public override int GetProductLicenseID(Control pControl)
		{
			return 6;
		}
		protected override void DesignTimePropertiesToHide(ArrayList pProperties)
		{
			base.DesignTimePropertiesToHide (pProperties);
			if (!ProductLicensing.InteractivePagesFound)
			{
				// used by the popup detail windows
        pProperties.Add ("ToolTipUsesPopupViewName");
			}
		}

		public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
		{
			return new QuickDateMenuDesignerActionList(pDesigner);
		}

		 [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never) ]
		public class QuickDateMenuDesignerActionList : DESDesignerActionList
		{
			public QuickDateMenuDesignerActionList(BaseDESDesigner pParent) : base(pParent)
			{
			}
			protected override void AddCategoryNames(DesignerActionItemCollection pItems)
			{
				base.AddCategoryNames (pItems);
				pItems.Add(new DesignerActionHeaderItem("Setup Menu",	"Setup"));        	
			}
			protected override void AddPropertyItems(DesignerActionItemCollection pItems)
			{
				base.AddPropertyItems (pItems);
				// Other
				pItems.Add(new DesignerActionPropertyItem("DateTextBoxControlID",	"DateTextBox ControlID", "Setup",
					"The DateTextBox that will receive the start date."));
        pItems.Add(new DesignerActionTextItem("NOTE: When using a range, setup the above DateTextBox's\nEndRangeControlID property to the end DateTextBox.", "Setup"));
      }
			/// <summary>
			/// The command is added before calling the base, so "Define Menu Items" comes ahead of
			/// any commands the base class contributes.
			/// </summary>
			protected override void AddCommands(DesignerActionItemCollection pItems)
			{
				pItems.Add(new DesignerActionMethodItem(this,
					"DefineMenuItems", "Define Menu Items", "Setup", "Define the dates to apply to the DateTextBox", true));
				base.AddCommands (pItems);
			}
			
			private void DefineMenuItems()
			{
				// Reached by the name "DefineMenuItems" from the method item added in AddCommands;
				// it hands the designer, the control and the property name "Items" to
				// RunUITypeEditor.
				RunUITypeEditor.EditValue(fDesigner, fControl, "Items");
			}
			/// <summary>
			/// The ControlConnection to a specific control.
			/// Requires InteractiveDataSuite license.
			/// </summary>
			[ Editor( typeof(QDMDTBConnectionTypeEditor),typeof(UITypeEditor)) ]
			public string DateTextBoxControlID
			{ 
				get { 
					return ((QuickDateMenu) fControl).DateTextBoxControlID; 
				} 
				set { 
					SetPropertyValue(fControl, "DateTextBoxControlID", value); 
				} 
			}
		}

		[ System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never) ]
		public class QDMDTBConnectionTypeEditor : BaseControlConnectionTypeEditor
		{
			protected override ControlConnection GetControlConnection(object pInstance)
			{
				// The editor attached to DateTextBoxControlID builds its connection as a new
				// BaseDateTextBoxControlConnection, the same kind the popup-calendar designer's
				// editor uses; pInstance is not consulted.
				return new BaseDateTextBoxControlConnection(null, true, "", null);
			}
		}
	}
}
