using System;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Drawing.Design;
using GarlaNia.DES;

namespace GarlaNia.DES
{
	/// <summary>
	/// Used by BaseTimeTextBox for Design-time support.
	/// </summary>
	public class BaseTimeTextBoxDesigner : BaseDateAndTimeTextBoxDesigner
	{
		public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
		{
			return new BaseTimeTextBoxDesignerActionList(pDesigner);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never) ]
		public class BaseTimeTextBoxDesignerActionList : BaseDateAndTimeTextBoxDesignerActionList
		{
			protected BaseTimeTextBox fBaseTimeTextBox;
			public BaseTimeTextBoxDesignerActionList(BaseDESDesigner pDesigner) : base(pDesigner)
			{
				fBaseTimeTextBox = (BaseTimeTextBox) pDesigner.Component;
			}
			/// <summary>
			/// Return the friendly control name to used in the Popup::ShowPanelInDesignMode property.
			/// </summary>
			/// <returns></returns>
			protected override string GetFriendlyControlName()
			{
				return "TimePicker";
			}
			protected override void AddCategoryNames(System.ComponentModel.Design.DesignerActionItemCollection pItems)
			{
				base.AddCategoryNames (pItems);
				// Adds a "TimePicker" header whose key matches both GetPopupCategory and the items
				// below.
				pItems.Add(new System.ComponentModel.Design.DesignerActionHeaderItem("TimePicker",
					"TimePicker"));
			}
			protected override void AddPropertyItems(System.ComponentModel.Design.DesignerActionItemCollection pItems)
			{
				base.AddPropertyItems (pItems);
				// editing
				if (fControl is TimeOfDayTextBox)
					pItems.Add(new System.ComponentModel.Design.DesignerActionPropertyItem("TimeFormat",
						"Time Format", "Editing",
						"Determines whether to show 24 or 12 hour time formats."));
				pItems.Add(new System.ComponentModel.Design.DesignerActionPropertyItem("ShowSeconds",
					"Show Seconds", "Editing",
					"Determines how seconds are shown."));

				// other
				if (fControl is TimeOfDayTextBox)
					pItems.Add(new System.ComponentModel.Design.DesignerActionPropertyItem("DateTextBoxControlID",
						"DateTextBox ControlID", "Other",
						"Links to DateTextBox control that contains the date portion of a DateTime structure."));
				pItems.Add(new System.ComponentModel.Design.DesignerActionPropertyItem("ShowSpinners",
					"Show Spinners", "Other",
					"Determines if the spinners are visible and which segments of time they modify."));
            
				// timepicker
				if (fBaseTimeTextBox.ShowPopupControl())
				{
					pItems.Add(new System.ComponentModel.Design.DesignerActionPropertyItem("StartTime",
						"Start time for the TimePicker", "TimePicker",
						"(Propertyname: TimePickerStartTime) The start time to fill in the TimePicker. Enter in hh:mm format."));
					pItems.Add(new System.ComponentModel.Design.DesignerActionPropertyItem("EndTime",
						"End time for the TimePicker", "TimePicker",
						"(Propertyname: TimePickerEndTime) The end time to fill in the TimePicker. Enter in hh:mm format."));
					pItems.Add(new System.ComponentModel.Design.DesignerActionPropertyItem("Increment",
						"TimePicker Increment", "TimePicker",
						"The number of minutes between each time value in the TimePicker."));
				}
			}
			/// <summary>
			/// Return the category name used for the EditPopupPanel.
			/// </summary>
			/// <returns></returns>
			protected override string GetPopupCategory()
			{
				// The edit or add popup command is grouped with the TimePicker items rather than
				// under "Other".
				return "TimePicker";
			}

			/// <summary>
			/// The ControlConnection to a specific control.
			/// Requires InteractiveDataSuite license.
			/// </summary>
			[ Editor( typeof(DTBConnectionTypeEditor),typeof(UITypeEditor)) ]
			public string DateTextBoxControlID
			{ 
				get { 
					// This throws InvalidCastException unless the control is a TimeOfDayTextBox.
					return ((TimeOfDayTextBox) fBaseTimeTextBox).DateTextBoxControlID; 
				} 
				set { 
					SetPropertyValue(fBaseTimeTextBox, "DateTextBoxControlID", value); 
				} 
			}
			/// <summary>
			/// Controls whether the time is entered in standard mode (12 hour) or military mode
			/// (24 hour).
			/// </summary>
			public TimeFormat TimeFormat 
			{ 
				get { 
					return ((TimeOfDayTextBox) fBaseTimeTextBox).TimeFormat; 
				} 
				set { 
					SetPropertyValue(fBaseTimeTextBox, "TimeFormat", value); 
				} 
			}
			/// <summary>
			/// Show Seconds is designed to provide finer control over how seconds are shown and
			/// recognized.
			/// </summary>
			public BaseTimeTextBox.ShowSecondsMode ShowSeconds 
			{ 
				get { 
					return fBaseTimeTextBox.ShowSeconds; 
				} 
				set { 
					SetPropertyValue(fBaseTimeTextBox, "ShowSeconds", value); 
				} 
			}
			/// <summary>
			///  Toggles whether the control displays spinners to increment and decrement values
			///  in the control.
			/// </summary>
			public BaseTimeTextBox.ShowCommandButtons ShowSpinners 
			{ 
				get { 
					return fBaseTimeTextBox.ShowSpinners; 
				} 
				set { 
					SetPropertyValue(fBaseTimeTextBox, "ShowSpinners", value); 
				} 
			}
			/// <summary>
			/// The start time to fill in the TimePicker.
			/// </summary>
			[ TypeConverter( typeof(DurationConverter))]
			[ System.ComponentModel.DefaultValue(typeof(TimeSpan), "") ]
			public TimeSpan StartTime 
			{ 
				get { 
					return fBaseTimeTextBox.TimePickerStartTime; 
				} 
				set { 
					SetPropertyValue(fBaseTimeTextBox, "TimePickerStartTime", value); 
				} 
			}
			/// <summary>
			///  The end time to fill in the TimePicker.
			/// </summary>
			[ TypeConverter( typeof(DurationConverter))]
			[ System.ComponentModel.DefaultValue(typeof(TimeSpan), "") ]
			public TimeSpan EndTime 
			{ 
				get { 
					return fBaseTimeTextBox.TimePickerEndTime; 
				} 
				set { 
					SetPropertyValue(fBaseTimeTextBox, "TimePickerEndTime", value); 
				} 
			}
			/// <summary>
			///  The number of minutes between each time value in the TimePicker.
			/// </summary>
			public int Increment 
			{ 
				get { 
					return fBaseTimeTextBox.TimePickerIncrement; 
				} 
				set { 
					// This maps to TimePickerIncrement, the number of minutes between times in the
					// picker; no range check is done here.
					SetPropertyValue(fBaseTimeTextBox, "TimePickerIncrement", value); 
				} 
			}

			[ System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never) ]
			public class DTBConnectionTypeEditor : BaseControlConnectionTypeEditor
			{
				protected override ControlConnection GetControlConnection(object pInstance)
				{
					// Unlike the calendar designer's editor, this one builds a
					// DateTextBoxControlConnection.
					return new DateTextBoxControlConnection(null, true, "", null);
				}
			}
		}

	}
}
