/*
 * Gives date-entry text boxes a designer whose smart-tag action list extends the shared
 * date-and-time list with a Date Format item and, only when the short format is chosen, an
 * AllowMonthNames item. The action list's properties read from the cast control and write through
 * SetPropertyValue on fControl, so edits go through the base action list's change handling rather
 * than being assigned directly.
 */
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using GarlaNia.DES;

namespace GarlaNia.DES
{
	/// <summary>
	/// Used by BaseDateTextBox for Design-time support.
	/// </summary>
	public class BaseDateTextBoxDesigner : BaseDateAndTimeTextBoxDesigner
	{

		public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
		{
			return new BaseDateTextBoxDesignerActionList(pDesigner);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public class BaseDateTextBoxDesignerActionList : BaseDateAndTimeTextBoxDesignerActionList
		{
			protected BaseDateTextBox fBaseDateTextBox;
			public BaseDateTextBoxDesignerActionList(BaseDESDesigner pDesigner) : base(pDesigner)
			{
				fBaseDateTextBox = (BaseDateTextBox) pDesigner.Component;
			}
			protected override void AddCategoryNames(System.ComponentModel.Design.DesignerActionItemCollection pItems)
			{
				base.AddCategoryNames (pItems);
			}
			protected override void AddPropertyItems(System.ComponentModel.Design.DesignerActionItemCollection pItems)
			{
				base.AddPropertyItems (pItems);
				// editing
				pItems.Add(new System.ComponentModel.Design.DesignerActionPropertyItem("DateFormat",
					"Date Format", "Editing",
					"Enter dates in short, abbreviated or long date format."));
				// The AllowMonthNames item is offered only while DateFormat is Short; with any
				// other format it is left out of the list, though the AllowMonthNames property
				// below can still be read and set.
				if (fBaseDateTextBox.DateFormat == EntryDateFormat.Short)
					pItems.Add(new System.ComponentModel.Design.DesignerActionPropertyItem("AllowMonthNames",	"Allow entry using the abbreviated month name", "Editing",
						"(Propertyname: AllowMonthNames) When None, enter only digits. When Yes and Show, they can be entered. When Show, they are shown instead of digits."));
			}

			public EntryDateFormat DateFormat { 
				get { 
					return fBaseDateTextBox.DateFormat; 
				} 
				set { 
					SetPropertyValue(fControl, "DateFormat", value); 
				} 
			}
			public AllowMonthNames AllowMonthNames { 
				get { 
					return fBaseDateTextBox.AllowMonthNames; 
				} 
				set { 
					SetPropertyValue(fControl, "AllowMonthNames", value); 
				} 
			}
		}
		
	}
}
