using System;

namespace GarlaNia.DES
{
	///<summary>
	/// The Command ids for the Date and/or Time validator
	///</summary>
	public sealed class DateAndTimeConsts
	{
		///<summary>
		/// The ID that indicates the OnCommand event was not triggered by a command object (normal Web Control).
		///</summary>
		public const  Int16 cNoCommandId      = 0;
		///<summary>
		/// Responsible for showing the help message.
		///</summary>
		public const  Int16 cHelpCommandId    = 1;
		///<summary>
		/// Responsible for showing today's month.
		///</summary>
		public const  Int16 cTodayCommandId   = 2;
		///<summary>
		/// Responsible for showing today's month, plus to show special dates defined by special dates object.
		///</summary>
		public const  Int16 cSpecialCommandId = 3;
		///<summary>
		/// Responsible for showing the previous day.
		///</summary>
		public const  Int16 cPrevDayCommandId = 10;
		///<summary>
		/// Responsible for showing the next day.
		///</summary>
		public const  Int16 cNextDayCommandId = 11;
		///<summary>
		/// Responsible for showing the previous month.
		///</summary>
		public const  Int16 cPrevMonthCommandId = 12;
		///<summary>
		/// Responsible for showing the next month.
		///</summary>
		public const  Int16 cNextMonthCommandId = 13;
		///<summary>
		/// Responsible for jumping to the Month Year Picker.
		///</summary>
		public const  Int16 cMYPCommandId     = 14;
		///<summary>
		/// Responsible for jumping to previous year.
		///</summary>
		public const  Int16 cPrevYearCommandId = 15;
		///<summary>
		/// Responsible for jumping to next year.
		///</summary>
		public const  Int16 cNextYearCommandId  = 16;
		///<summary>
		/// Responsible for showing the calendar. Used by any widget that supports popup.
		///</summary>
		public const  Int16 cPopupCalendarCommandId = 20;
		///<summary>
		/// Responsible for posting back and setting the input control to the current shown value.
		///</summary>
		public const  Int16 cApplyCommandId   = 30;
		///<summary>
		/// Closes the calendar.
		///</summary>
		public const  Int16 cCloseCommandId   = 31;
		///<summary>
		/// Clears the currently select value.
		///</summary>
		public const  Int16 cClearCommandId   = 32;
		///<summary>
		/// Toggles the currently shown value when a month change occurs.
		///</summary>
		public const  Int16 cShowSelectionCommandId = 33;
		///<summary>
		/// Jumps back.
		///</summary>
		public const  Int16 cJumpBackCommandId = 34;
		///<summary>
		/// Jumps forward.
		///</summary>
		public const  Int16 cJumpForwardCommandId = 35;
		///<summary>
		/// Jumps to the current time
		///</summary>
		public const  Int16 cNowCommandId     = 50;
		///<summary>
		/// Jumps to the previous minute
		///</summary>
		public const  Int16 cPrevMinuteCommandId = 60;
		///<summary>
		/// Jumps to the next minute
		///</summary>
		public const  Int16 cNextMinuteCommandId = 61;
		///<summary>
		/// Jumps to the previous hour
		///</summary>
		public const  Int16 cPrevHourCommandId = 62;
		///<summary>
		/// Jumps to the next hour
		///</summary>
		public const  Int16 cNextHourCommandId = 63;
		///<summary>
		/// The special date to show.
		///</summary>
		public const  Int16 cSpecialDatesCommandId = 100;
	}
}
