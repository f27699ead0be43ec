using System;
using System.ComponentModel;

namespace GarlaNia.DES
{
	/// <summary>
	/// Represents a day on the calendar that repeats every year between MinYear and MaxYear.
	/// Use this class to load this object to SpecialDates.SpecialDatesCollection.
	/// </summary>
	public class SpecialAnnualDate : BaseSpecialDate
	{
    /// <summary>
    /// Day mode uses DayOffset. DayOfWeek mode uses DayOfWeek and WeekOffset. Fields for the mode
    /// not in use keep their values but are ignored.
    /// </summary>
    public enum AnnualDateMode {Day, DayOfWeek}
		/// <summary>
		/// These defaults match the DefaultValue attributes on the properties. fMaxYear starts at
		/// 9999, the same value that assigning 0 to MaxYear produces.
		/// </summary>
		protected short fMonth = 1, fDayOffset=1, fWeekOffset=1, fMaxYear=9999;
		protected AnnualDateMode fMode;
		protected DayOfWeek fDayOfWeek;
		/// <summary>
		/// fMinYear defaults to 0, which means the date has no starting year.
		/// </summary>
		protected short fMinYear;


		/// <summary>
		/// Construct an empty SpecialAnnualDate
		/// </summary>
		public SpecialAnnualDate()
		{
		}
		/// <summary>
		/// Construct an annual date that always repeats, representing a particular month and day throughout every year.
		/// </summary>
		/// <param name="pMonth">The month, between 1 (January) and 12 (December)</param>
		/// <param name="pDayOffset">The 1st day of the month is 1, and so on.</param>
		public SpecialAnnualDate (short pMonth, short pDayOffset)
			: base(DateTime.MinValue,DateTime.MinValue, SelectableState.Unselectable)
		{
			// The Month setter throws ArgumentException for values outside 1 to 12, so an invalid
			// month stops construction before any other field is set.
			Month = pMonth;
			DayOffset = pDayOffset;
			// Mode is set last. Before this line an instance is still in the Day mode default.
			Mode = AnnualDateMode.Day;
		}
		/// <summary>
		/// Construct an annual date that always repeats, representing a particular month and day throughout every year, and
		/// if it can be displayed on the calendar and selected.
		/// </summary>
		/// <param name="pMonth">The month, between 1 (January) and 12 (December)</param>
		/// <param name="pDayOffset">The 1st day of the month is 1, and so on.</param>
		/// <param name="pSelectable">Determines if this SpecialAnnualDate is displayed on the calendar and selectable.</param>
		public SpecialAnnualDate (short pMonth, short pDayOffset, SelectableState pSelectable)
			: base(DateTime.MinValue,DateTime.MinValue, pSelectable)
		{
			Month = pMonth;
			DayOffset = pDayOffset;
			Mode = AnnualDateMode.Day;
		}
		/// <summary>
		/// Construct an annual date that always repeats, representing a particular month and day throughout every year, and
		/// if it can be displayed on the calendar and selected.
		/// </summary>
		/// <param name="pMonth">The month, between 1 (January) and 12 (December)</param>
		/// <param name="pDayOffset">The 1st day of the month is 1, and so on.</param>
		/// <param name="pSelectable">Determines if this SpecialAnnualDate is displayed on the calendar and selectable.</param>
		/// <param name="pLabel">The label to display on the SpecialDateLegend and on the calendar</param>
		public SpecialAnnualDate (short pMonth, short pDayOffset, SelectableState pSelectable, String pLabel)
			: base(DateTime.MinValue,DateTime.MinValue, pSelectable,pLabel)
		{
			Month = pMonth;
			DayOffset = pDayOffset;
			Mode = AnnualDateMode.Day;
		}
		/// <summary>
		/// Construct an annual date that always repeats, representing a particular month and day throughout every year, and
		/// if it can be displayed on the calendar and selected.
		/// </summary>
		/// <param name="pMonth">The month, between 1 (January) and 12 (December)</param>
		/// <param name="pDayOffset">The 1st day of the month is 1, and so on.</param>
		/// <param name="pSelectable">Determines if this SpecialAnnualDate is displayed on the calendar and selectable.</param>
		/// <param name="pLabel">The label to display on the SpecialDateLegend and on the calendar</param>
		/// <param name="pCssClass">Use to give the cell a CSS class when it appears on the calendar. Overrides DefaultCssClass.</param>
		/// <param name="pOtherMonthCssClass">Use to give the cell a CSS class when it appears on a month that is not the calendar's current month</param>
		/// <param name="pDayCellFormatting">Use to apply special formatting to the cell. Note: Overrides DayFormatting.DefaultCssClass when on the current month.</param>
		public SpecialAnnualDate (short pMonth, short pDayOffset, SelectableState pSelectable, String pLabel, String pCssClass, String pOtherMonthCssClass, string pDayCellFormatting)
			: base(DateTime.MinValue,DateTime.MinValue, pSelectable,pLabel,pCssClass,pOtherMonthCssClass,pDayCellFormatting)
		{
			Month = pMonth;
			DayOffset = pDayOffset;
			Mode = AnnualDateMode.Day;
		}
		/// <summary>
		/// Construct an annual date that always repeats, representing a particular month and day throughout every year, and
		/// if it can be displayed on the calendar and selected.
		/// </summary>
		/// <param name="pMonth">The month, between 1 (January) and 12 (December)</param>
		/// <param name="pDayOffset">The 1st day of the month is 1, and so on.</param>
		/// <param name="pSelectable">Determines if this SpecialAnnualDate is displayed on the calendar and selectable.</param>
		/// <param name="pLabel">The label to display on the SpecialDateLegend and on the calendar</param>
		/// <param name="pDescription">The description to display on the SpecialDateLegend</param>
		/// <param name="pCssClass">Use to give the cell a CSS class when it appears on the calendar. Overrides DefaultCssClass.</param>
		/// <param name="pOtherMonthCssClass">Use to give the cell a CSS class when it appears on a month that is not the calendar's current month</param>
		/// <param name="pDayCellFormatting">Use to apply special formatting to the cell. Note: Overrides DayFormatting.DefaultCssClass when on the current month.</param>
		public SpecialAnnualDate (short pMonth, short pDayOffset, SelectableState pSelectable, String pLabel,
			String pDescription, String pCssClass, String pOtherMonthCssClass, string pDayCellFormatting)
			: base(DateTime.MinValue,DateTime.MinValue, pSelectable,pLabel,pDescription, pCssClass,pOtherMonthCssClass,pDayCellFormatting)
		{
			Month = pMonth;
			DayOffset = pDayOffset;
			Mode = AnnualDateMode.Day;
		}
		/// <summary>
		/// Construct an annual date that always repeats, representing a particular month, week and day-of-week throughout every year
		/// </summary>
		/// <param name="pMonth">The month, between 1 (January) and 12 (December)</param>
		/// <param name="pWeekOffset">Determines if its the first week of the month (1) or the last week of the month (-1). No other values permitted.</param>
		/// <param name="pDayOfWeek">The day-of-week.</param>
		public SpecialAnnualDate (short pMonth, short pWeekOffset, System.DayOfWeek pDayOfWeek)
			: base(DateTime.MinValue,DateTime.MinValue, SelectableState.Unselectable)
		{
			// The base receives DateTime.MinValue for both StartDate and EndDate because an annual
			// date has no fixed range. A WeekOffset of 0 throws here.
			Month = pMonth;
			WeekOffset = pWeekOffset;
			DayOfWeek = pDayOfWeek;
			// This overload and those below have a DayOfWeek parameter, which switches the
			// instance to DayOfWeek mode.
			Mode = AnnualDateMode.DayOfWeek;
		}
		/// <summary>
		/// Construct an annual date that always repeats, representing a particular month, week and day-of-week throughout every year
		/// </summary>
		/// <param name="pMonth">The month, between 1 (January) and 12 (December)</param>
		/// <param name="pWeekOffset">Determines if its the first week of the month (1) or the last week of the month (-1). No other values permitted.</param>
		/// <param name="pDayOfWeek">The day-of-week.</param>
		/// <param name="pSelectable">Determines if this SpecialDate is displayed on the calendar and selectable.</param>
		public SpecialAnnualDate (short pMonth, short pWeekOffset, System.DayOfWeek pDayOfWeek, SelectableState pSelectable)
			: base(DateTime.MinValue,DateTime.MinValue, pSelectable)
		{
			Month = pMonth;
			WeekOffset = pWeekOffset;
			DayOfWeek = pDayOfWeek;
			Mode = AnnualDateMode.DayOfWeek;
		}
		/// <summary>
		/// Construct an annual date that always repeats, representing a particular month, week and day-of-week throughout every year
		/// </summary>
		/// <param name="pMonth">The month, between 1 (January) and 12 (December)</param>
		/// <param name="pWeekOffset">Determines if its the first week of the month (1) or the last week of the month (-1). No other values permitted.</param>
		/// <param name="pDayOfWeek">The day-of-week.</param>
		/// <param name="pSelectable">Determines if this SpecialDate is displayed on the calendar and selectable.</param>
		/// <param name="pLabel">The label to display on the SpecialDateLegend and on the calendar</param>
		public SpecialAnnualDate (short pMonth, short pWeekOffset, System.DayOfWeek pDayOfWeek, SelectableState pSelectable, String pLabel)
			: base(DateTime.MinValue,DateTime.MinValue, pSelectable,pLabel)
		{
			Month = pMonth;
			WeekOffset = pWeekOffset;
			DayOfWeek = pDayOfWeek;
			Mode = AnnualDateMode.DayOfWeek;
		}
		/// <summary>
		/// Construct an annual date that always repeats, representing a particular month, week and day-of-week throughout every year
		/// </summary>
		/// <param name="pMonth">The month, between 1 (January) and 12 (December)</param>
		/// <param name="pWeekOffset">Determines if its the first week of the month (1) or the last week of the month (-1). No other values permitted.</param>
		/// <param name="pDayOfWeek">The day-of-week.</param>
		/// <param name="pSelectable">Determines if this SpecialDate is displayed on the calendar and selectable.</param>
		/// <param name="pLabel">The label to display on the SpecialDateLegend and on the calendar</param>
		/// <param name="pCssClass">Use to give the cell a CSS class when it appears on the calendar. Overrides DefaultCssClass.</param>
		/// <param name="pOtherMonthCssClass">Use to give the cell a CSS class when it appears on a month that is not the calendar's current month</param>
		/// <param name="pDayCellFormatting">Use to apply special formatting to the cell. Note: Overrides DayFormatting.DefaultCssClass when on the current month.</param>
		public SpecialAnnualDate (short pMonth, short pWeekOffset, System.DayOfWeek pDayOfWeek, SelectableState pSelectable, String pLabel, String pCssClass, String pOtherMonthCssClass, string pDayCellFormatting)
			: base(DateTime.MinValue,DateTime.MinValue, pSelectable,pLabel,pCssClass,pOtherMonthCssClass,pDayCellFormatting)
		{
			Month = pMonth;
			WeekOffset = pWeekOffset;
			DayOfWeek = pDayOfWeek;
			Mode = AnnualDateMode.DayOfWeek;
		}
		/// <summary>
		/// Construct an annual date that always repeats, representing a particular month, week and day-of-week throughout every year
		/// </summary>
		/// <param name="pMonth">The month, between 1 (January) and 12 (December)</param>
		/// <param name="pWeekOffset">Determines if its the first week of the month (1) or the last week of the month (-1). No other values permitted.</param>
		/// <param name="pDayOfWeek">The day-of-week.</param>
		/// <param name="pSelectable">Determines if this SpecialDate is displayed on the calendar and selectable.</param>
		/// <param name="pLabel">The label to display on the SpecialDateLegend and on the calendar</param>
		/// <param name="pDescription">The description to display on the SpecialDateLegend</param>
		/// <param name="pCssClass">Use to give the cell a CSS class when it appears on the calendar. Overrides DefaultCssClass.</param>
		/// <param name="pOtherMonthCssClass">Use to give the cell a CSS class when it appears on a month that is not the calendar's current month</param>
		/// <param name="pDayCellFormatting">Use to apply special formatting to the cell. Note: Overrides DayFormatting.DefaultCssClass when on the current month.</param>
		public SpecialAnnualDate (short pMonth, short pWeekOffset, System.DayOfWeek pDayOfWeek, SelectableState pSelectable, String pLabel,
			String pDescription, String pCssClass, String pOtherMonthCssClass, string pDayCellFormatting)
			: base(DateTime.MinValue,DateTime.MinValue, pSelectable,pLabel,pDescription, pCssClass,pOtherMonthCssClass,pDayCellFormatting)
		{
			Month = pMonth;
			WeekOffset = pWeekOffset;
			DayOfWeek = pDayOfWeek;
			Mode = AnnualDateMode.DayOfWeek;
		}

    /// <summary>
    /// The copy is built through the constructor that matches the current Mode. Fields for the
    /// other mode are not copied, so they return to their defaults in the clone.
    /// </summary>
    public override object Clone()
    {
      // MinYear and MaxYear are not passed to either constructor. They reach the copy only if
      // CloneRemainder copies them.
      SpecialAnnualDate sad = null;
      if (Mode == AnnualDateMode.Day)
        sad = new SpecialAnnualDate(fMonth, fDayOffset, fSelectable, fLabel, fDescription, fCssClass, fOtherMonthCssClass, fDayCellFormatting);
      else
        sad = new SpecialAnnualDate(fMonth, fWeekOffset, fDayOfWeek, fSelectable, fLabel, fDescription, fCssClass, fOtherMonthCssClass, fDayCellFormatting);

      // The clone shares the same Owner instead of being detached from the collection that holds
      // this date.
      sad.Owner = Owner;
      // CloneRemainder fills in whatever base-class state the constructors above do not take.
      CloneRemainder(sad);
      return sad;
    }

    
		/// <summary>
		/// The month number of the annual date. It must be between 1 (January) and 12 (December).
		/// </summary>
    [Category("Data")]
    [DefaultValue(typeof(short), "1")]
    [Description("The month number of the annual date. It must be between 1 (January) and 12 (December).")]
		public virtual short Month
    {
      get { return fMonth; }
      set {
        // The upper bound is fixed at 12, and 13-month calendars are not accepted.
        if (value >= 1 && value <= 12)
          fMonth = value;
        else
          throw new ArgumentException("Month must be between 1 and 12.");
      }
    }

		
		/// <summary>
    /// Determines whether to use the DayOffset or DayOfWeek and WeekOffset properties.
		/// </summary>
    [Category("Data")]
    [DefaultValue(AnnualDateMode.Day)]
    [Description("Determines whether to use the DayOffset or DayOfWeek and WeekOffset properties.")]
		public virtual AnnualDateMode Mode
    {
      get { return fMode; }
      set { fMode = value; }
    }
    [Obsolete("New property name: Mode. This name still works for SET but not for GET.", false)]
    [DefaultValue(AnnualDateMode.Day)]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public AnnualDateMode xMode {
      // This obsolete alias always reads back Day, whatever was assigned. Only Mode reports the
      // real value.
      get { return AnnualDateMode.Day; }
      set { Mode = value; }
    }


		/// <summary>
    /// Used when Mode = AnnualDateMode.Day. The day within the month where 1 is the first day of the month.
		/// </summary>
    [Category("Data")]
    [DefaultValue(typeof(short), "1")]
    [Description("Used when Mode = AnnualDateMode.Day. The day within the month where 1 is the first day of the month.")]
		public virtual short DayOffset
    {
      get { return fDayOffset; }
      set
      {
        if (value > 0 && value <= 31)
          fDayOffset = value;
        else
          throw new ArgumentException("DayOffset must be between 1 and 31.");
      }
    }
    [Obsolete("New property name: DayOffset. This name still works for SET but not for GET.", false)]
    [DefaultValue(typeof(short), "1")]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public short xDayOffset
    {
      // The obsolete getter always returns 1. Read DayOffset for the stored value.
      get { return 1; }
      set {DayOffset = value; }
    }

		/// <summary>
    /// Used when Mode = AnnualDateMode.DayOfWeek. It determines the week number where to find DayOfWeek. 1 is the first week. -1 is the last week. 0 is not used.
		/// </summary>
    [Category("Data")]
    [DefaultValue(typeof(short), "1")]
    [Description("Used when Mode = AnnualDateMode.DayOfWeek. It determines the week number where to find DayOfWeek. 1 is the first week. -1 is the last week. 0 is not used.")]
		public virtual short WeekOffset
    {
      get { return fWeekOffset; }
      set {
        // Only 0 is rejected. Any other positive or negative count is stored, even though the
        // documented values are 1 and -1.
        if (value != 0)
          fWeekOffset = value;
        else
          throw new ArgumentException("WeekOffset cannot be 0. Use 1 for the first week containing DayOfWeek. Use -1 for the last week containing DayOfWeek.");
      }
    }
    [Obsolete("New property name: WeekOffset. This name still works for SET but not for GET.", false)]
    [DefaultValue(typeof(short), "1")]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public short xWeekOffset
    {
      // The obsolete getter always returns 1 no matter what was assigned.
      get { return 1; }
      set { WeekOffset = value; }
    }

		/// <summary>
    /// Used when Mode = AnnualDateMode.DayOfWeek. It determines the day of week.
		/// </summary>
    [Category("Data")]
    [DefaultValue(DayOfWeek.Sunday)]
    [Description("Used when Mode = AnnualDateMode.DayOfWeek. It determines the day of week.")]
		public virtual DayOfWeek DayOfWeek
    {
      get { return fDayOfWeek; }
      set { fDayOfWeek = value; }
    }
    [Obsolete("New property name: DayOfWeek. This name still works for SET but not for GET.", false)]
    [DefaultValue(DayOfWeek.Sunday)]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public DayOfWeek xDayOfWeek
    {
      // The obsolete getter always returns Sunday no matter what was assigned.
      get { return DayOfWeek.Sunday; }
      set { DayOfWeek = value; }
    }


		/// <summary>
		/// The starting year for this annual event. Use 0 to indicate its existance from the beginning of time
		/// </summary>
    [Category("Behavior")]
    [DefaultValue(typeof(short), "0")]
    [Description("The starting year for this annual event. Use 0 to indicate its existance from the beginning of time")]
		public virtual short MinYear
    {
      get { return fMinYear; }
      set {
        // A value of 0 means no lower bound. Negative years throw ArgumentException.
        if (value >= 0)
          fMinYear = value;
        else
          throw new ArgumentException("MinYear must be 0 or higher.");
      }
    }
    [Obsolete("New property name: MinYear. This name still works for SET but not for GET.", false)]
    [DefaultValue(typeof(short), "0")]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public short xMinYear
    {
      // The obsolete getter always returns 0 no matter what was assigned.
      get { return 0; }
      set { MinYear = value; }
    }

		/// <summary>
		/// The ending year for this annual event. Assigning 0 sets it to 9999.
		/// </summary>
    [Category("Behavior")]
    [DefaultValue(typeof(short), "9999")]
    [Description("The starting year for this annual event. Use 0 to indicate its existance from the beginning of time")]
    public virtual short MaxYear
    {
      get { return fMaxYear; }
      set {
        // Positive values are stored as given. 0 becomes 9999, so the range has no upper bound.
        // Negative values throw ArgumentException.
        if (value > 0)
          fMaxYear = value;
        else
          if (value == 0)
          fMaxYear = 9999;
        else
          throw new ArgumentException("MaxYear must be 0 or higher.");
      }
    }
    [Obsolete("New property name: MaxYear. This name still works for SET but not for GET.", false)]
    [DefaultValue(typeof(short), "9999")]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public short xMaxYear
    {
      // The obsolete getter always returns 9999 no matter what was assigned.
      get { return 9999; }
      set { MaxYear = value; }
    }

    
    /// <summary>
    /// The start date for this range. This value is always DateTime.MinValue since ranges are annual.
    /// </summary>
    [Browsable(false),  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
		public override System.DateTime StartDate
		{
			// This override only hides the property from the designer and from serialization. The
			// value still lives in the base class.
			get {return base.StartDate;}
			set {base.StartDate = value;}
		}

    /// <summary>
    /// This value is always DateTime.MinValue since ranges are annual.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
		public override System.DateTime EndDate
		{
			get {return base.EndDate;}
			set {base.EndDate = value;}
		}

    /// <summary>
    /// Returns the name of the date. Use this in SpecialDateLegend to get the date's formatted name. This uses Label.
    /// </summary>
    public override string Name
    {
      get
      {
        if (Mode ==  AnnualDateMode.Day)
        {
          try
          {
            // Year 2000 is a leap year, so February 29 formats correctly. A day the month lacks,
            // such as April 31, throws, and the catch then returns a placeholder. Example: Month 1
            // with DayOffset 5 gives "Jan 5 " followed by Label, where the month abbreviation
            // follows the current culture.
            DateTime dt = new DateTime(2000, Month, DayOffset);
            return dt.ToString("MMM d") + " " + Label;
          }
          catch
          {
            // The catch handles any exception from the DateTime constructor, including a day past
            // the end of the month.
            return "[Not setup]";
          }
        }
        else
        {
          // Negative offsets count back from the end of the month, and the sign is dropped for
          // display. Example: Month 5 with WeekOffset -1 on Monday gives "End of Month: 5 - weeks:
          // 1 on: Monday ".
          if (WeekOffset > 0)
            return "Month: " + Month + " + weeks: " + WeekOffset + " on: " + DayOfWeek + " " + Label;
          else
            return "End of Month: " + Month + " - weeks: " + Convert.ToString(-WeekOffset) + " on: " + DayOfWeek + " " + Label;
        }
      }
    }
	}
}
