/*
 * Adds design-time support for date text boxes that have a popup calendar. Rendering goes through
 * the inherited design-time HTML path, after which the calendar's design-time completion step runs
 * even if rendering throws. The action list names the popup "Calendar" in inherited item captions.
 * For DateTextBox controls only, it adds a SpecialDates connection and, when the popup calendar is
 * shown, a MonthYearPicker format. That format is read and written through static helpers of
 * CalendarDesigner's action list, applied to the popup's calendar.
 */
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Drawing.Design;
using GarlaNia.DES;

namespace GarlaNia.DES
{
	/// <summary>
	/// Support class for BaseDateTextBoxWithPopupCalendar.
	/// </summary>
	[ System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never) ]
	public class BaseDateTextBoxWithPopupCalendarDesigner : BaseDateTextBoxDesigner
	{
		public override string GetDesignTimeHtml()
		{
			try
			{
				return base.GetDesignTimeHtml (); 
			}
			finally
			{
				// clean up property changes normally done during PreRender to make code robust
				// enough to run in DesignTime.
				BasePopupCalendar lPop = ((BaseDateTextBoxWithPopupCalendar) GetControl()).PopupCalendar;
				// Running in finally means the calendar's design-time cleanup happens whether base
				// rendering returns or throws; the null check skips it when the popup holds no
				// calendar object.
				if (lPop.Calendar != null)
					lPop.Calendar.CompleteDesignTime();
			}
		}

		public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
		{
			return new BaseDateTextBoxWPCDesignerActionList(pDesigner);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public class BaseDateTextBoxWPCDesignerActionList : BaseDateTextBoxDesignerActionList
		{
			protected BaseDateTextBoxWithPopupCalendar fBaseDateTextBoxWPC;
			public BaseDateTextBoxWPCDesignerActionList(BaseDESDesigner pDesigner) : base(pDesigner)
			{
				fBaseDateTextBoxWPC = (BaseDateTextBoxWithPopupCalendar) pDesigner.Component;
			}
			/// <summary>
			/// Return the friendly control name to used in the Popup::ShowPanelInDesignMode property.
			/// </summary>
			/// <returns></returns>
			protected override string GetFriendlyControlName()
			{
				// Replaces the base word "Popup", so inherited captions read, for example,
				// "Display the Calendar control in Design View" and "Edit the Calendar".
				return "Calendar";
			}
			protected override void AddCategoryNames(System.ComponentModel.Design.DesignerActionItemCollection pItems)
			{
				base.AddCategoryNames (pItems);
			}
			protected override void AddPropertyItems(System.ComponentModel.Design.DesignerActionItemCollection pItems)
			{
				base.AddPropertyItems (pItems);
				// Other
				if (fControl is DateTextBox)
				{
					// MYPFormat is listed only while the popup calendar is shown, whereas
					// SpecialDatesControlID is listed for every DateTextBox regardless of the
					// popup.
					if (fBaseDateTextBoxWPC.ShowPopupCalendar)
						pItems.Add(new System.ComponentModel.Design.DesignerActionPropertyItem("MYPFormat",
							"MonthYearPicker Format", "Other",
							"Select a format for the MonthYearPicker."));
					pItems.Add(new System.ComponentModel.Design.DesignerActionPropertyItem("SpecialDatesControlID",
						"SpecialDates ControlID", "Editing",
						"Defines the appearance of date cells in the calendar. Add the UnselectableDatesValidator to prevent entry of unselectable dates."));
				}
			}

			/// <summary>
			/// The ControlConnection to a specific control.
			/// Requires InteractiveDataSuite license.
			/// </summary>
			[ Editor( typeof(SpecialDatesControlConnectionTypeEditor),typeof(UITypeEditor)) ]
			public string SpecialDatesControlID
			{ 
				get { 
					// The cast succeeds only for DateTextBox instances, which matches
					// AddPropertyItems listing this property only when the control is a
					// DateTextBox.
					return ((DateTextBox) fBaseDateTextBoxWPC).SpecialDatesControlID; 
				} 
				set { 
					SetPropertyValue(fBaseDateTextBoxWPC, "SpecialDatesControlID", value);
				} 
			}
			public CalendarDesigner.CalDesignerActionList.ExtendedMYPFormat MYPFormat
			{ 
				get { 
					return CalendarDesigner.CalDesignerActionList.GetMYPFormat(fBaseDateTextBoxWPC.PopupCalendar.Calendar);
				} 
				set { 
					CalendarDesigner.CalDesignerActionList.SetMYPFormat(fBaseDateTextBoxWPC.PopupCalendar.Calendar, value, this);
				} 
			}


			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			public class DTBConnectionTypeEditor : BaseControlConnectionTypeEditor
			{
				protected override ControlConnection GetControlConnection(object pInstance)
				{
					return new BaseDateTextBoxControlConnection(null, true, "", null);
				}
			}
		}
	}

}
