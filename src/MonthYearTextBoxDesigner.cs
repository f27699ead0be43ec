/*
 * Supplies the designer for month-and-year text boxes, reusing the date text box action list and
 * renaming its popup to "MonthYearPicker" in inherited captions. It adds a Format item only while
 * the popup month-year picker is shown. The Format property reads and writes the picker nested
 * inside the popup rather than the text box itself.
 */
using System.Web.UI.WebControls;
using System.Drawing.Design;
using GarlaNia.DES;

namespace GarlaNia.DES
{
	[ System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never) ]
	public class MonthYearTextBoxDesigner : BaseDateTextBoxDesigner
	{
		public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
		{
			return new MonthYearTextBoxDesignerActionList(pDesigner);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public class MonthYearTextBoxDesignerActionList : BaseDateTextBoxDesignerActionList
		{
			protected MonthYearTextBox fMonthYearTextBox;
			public MonthYearTextBoxDesignerActionList(BaseDESDesigner pDesigner) : base(pDesigner)
			{
				fMonthYearTextBox = (MonthYearTextBox) pDesigner.Component;
			}
			/// <summary>
			/// Return the friendly control name to used in the Popup::ShowPanelInDesignMode property.
			/// </summary>
			/// <returns></returns>
			protected override string GetFriendlyControlName()
			{
				return "MonthYearPicker";
			}
			protected override void AddCategoryNames(System.ComponentModel.Design.DesignerActionItemCollection pItems)
			{
				base.AddCategoryNames (pItems);
			}
			protected override void AddPropertyItems(System.ComponentModel.Design.DesignerActionItemCollection pItems)
			{
				base.AddPropertyItems (pItems);
				// Other
				if (fMonthYearTextBox.ShowPopupMonthYearPicker)
					pItems.Add(new System.ComponentModel.Design.DesignerActionPropertyItem("Format",
						"MonthYearPicker Format", "Other",
						"Select a format for the MonthYearPicker."));
			}
			public MonthYearPickerFormat Format
			{ 
				get { 
					// Both accessors reach through PopupMonthYearPicker to its inner
					// MonthYearPicker, so SetPropertyValue records the change on that inner
					// object, not on the text box.
					return fMonthYearTextBox.PopupMonthYearPicker.MonthYearPicker.Format;
				} 
				set { 
					SetPropertyValue(fMonthYearTextBox.PopupMonthYearPicker.MonthYearPicker, "Format", value); 
				} 
			}
			
		}

	}
}
