using System;
using System.ComponentModel;
namespace GarlaNia.DES
{
  /// <summary>
  /// Provides details about the month being shown by the calendar.
  /// </summary>
  public class MonthViewChangedEventArgs : EventArgs {
    protected BaseCalendar fCalendar;
    protected int fMonth;
    protected int fYear;
    protected int fPrevMonth;
    protected int fPrevYear;

    /// <summary>
    /// Month and year values are not range-checked here; an invalid month only fails later, when
    /// FirstDayOfMonth builds a DateTime.
    /// </summary>
    public MonthViewChangedEventArgs (BaseCalendar pCalendar, int pMonth, int pYear, int pPrevMonth, int pPrevYear) {
      fCalendar = pCalendar;
      if (fCalendar == null) {
        throw new ArgumentException("The pCalendar parameter cannot be null.", "pCalendar");
      }
      fMonth = pMonth;
      fYear = pYear;
      fPrevMonth = pPrevMonth;
      fPrevYear = pPrevYear;
    }
    
    /// <summary>
    /// The calendar producing this event.
    /// </summary>
    public BaseCalendar Calendar {
      get { return fCalendar;}
    }
    [EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: Calendar. This name still works.")]
    public BaseCalendar xCalendar{get{return Calendar;}}
    /// <summary>
    ///Accesses the SpecialDates control instance, if one exist for this calendar.
    /// </summary>
    public SpecialDates SpecialDates {
      // Returns whatever the connection holds cast to SpecialDates, which may be null when no
      // control is connected.
      get { return (SpecialDates) fCalendar.SpecialDatesConnection.ControlInstance;}
    }
    [Obsolete("New property name: SpecialDates. This name still works."), EditorBrowsable(EditorBrowsableState.Never)]
    public SpecialDates xSpecialDates{get{return SpecialDates;}}
    /// <summary>
    /// The month that the calendar is currently showing.
    /// </summary>
    public int Month {
      get { return fMonth;}
    }
    [Obsolete("New property name: Month. This name still works."), EditorBrowsable(EditorBrowsableState.Never)]
    public int xMonth{get{return Month;}}
    /// <summary>
    /// The year that the calendar is currently showing.
    /// </summary>
    public int Year {
      get { return fYear;}
    }
    [Obsolete("New property name: Year. This name still works."), EditorBrowsable(EditorBrowsableState.Never)]
    public int xYear{get{return Year;}}
    /// <summary>
    /// The previous month that the calendar was showing.  If this is the first change, it is set to the same as Month.
    /// </summary>
    public int PrevMonth {
      get { return fPrevMonth;}
    }
    [EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: PrevMonth. This name still works.")]
    public int xPrevMonth{get{return PrevMonth;}}
    /// <summary>
    /// The previous year that the calendar was showing.  If this is the first chanage, it is set to the same as Year.
    /// </summary>
    public int PrevYear {
      get { return fPrevYear;}
    }
    [EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: PrevYear. This name still works.")]
    public int xPrevYear{get{return PrevYear;}}
    /// <summary>
    /// The number of months the calendar is currently showing at once.  Takes into account
    /// the MultiMonthRowCount and MultiMonthColumnCount properties.
    /// </summary>
    public int MonthsViewed {
      // For example, 2 columns by 3 rows gives 6 months.
      get { return fCalendar.MultiMonthColumnCount * fCalendar.MultiMonthRowCount;}
    }
    [EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: MonthsViewed. This name still works.")]
    public int xMonthsViewed{get{return MonthsViewed;}}
    /// <summary>
    /// The date of the first day of the month.
    /// </summary>
    public DateTime FirstDayOfMonth {
      get { return new DateTime (fYear, fMonth, 1) ;}
    }
    [EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: FirstDayOfMonth. This name still works.")]
    public DateTime xFirstDayOfMonth{get{return FirstDayOfMonth;}}
    /// <summary>
    /// The first date that the calendar is displaying.  This reflects the first date
    /// in the calendar that is shown, including previous month days if ShowOtherMonthDays is true.
    /// Pay special attention to the value when MultiMonthColumnCount is greater than 1.  The other
    /// columns in the calendar display the dates for the other months, which may include other-month dates.
    /// When MinDate is later, it returns MinDate instead, which is always the first date enabled.
    /// </summary>
    public DateTime FirstDateShown {
      get {
        DateTime first = FirstDayOfMonth;
        if (fCalendar.ShowOtherMonthDays) {
          first = fCalendar.GetFirstDateOfWeek(new DateTime (fYear, fMonth, 1));
        }
        // MinDate clamps the start, so dates before it are never reported.
        if (fCalendar.MinDate > first) {
          return fCalendar.MinDate;
        } else {
          return first;
        }
      }
    }
    [EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: FirstDateShown. This name still works.")]
    public DateTime xFirstDateShown{get{return FirstDateShown;}}
    /// <summary>
    /// The last date of the month.
    /// </summary>
    public DateTime LastDayOfMonth {
      // This spans every month viewed, not just one. Starting at March 2024 with 3 months viewed,
      // it gives May 31, 2024.
      get { return (new DateTime (fYear, fMonth, 1)).AddMonths(MonthsViewed).AddDays(-1) ;}
    }
    [EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: LastDayOfMonth. This name still works.")]
    public DateTime xLastDayOfMonth{get{return LastDayOfMonth;}}

    /// <summary>
    /// The last date that the calendar is displaying.  This reflects the last date
    /// in the calendar that is shown, including next month days if ShowOtherMonthDays is true.
    /// Pay special attention to the value when MultiMonthColumnCount is greater than 1.  The other
    /// columns in the calendar display the dates for the other months, which may include other-month dates.
    /// When MaxDate is assigned and earlier, it returns MaxDate instead.
    /// </summary>
    public DateTime LastDateShown {
      get {
        DateTime last = LastDayOfMonth;
        if (fCalendar.ShowOtherMonthDays) {
          last = fCalendar.GetFirstDateOfWeek(last);
          // GetFirstDateOfWeek gives the start of the week, and adding 6 gives the week's last
          // day.
          last = last.AddDays(6); // add 6 to reflect the last date of the week (BaseCalendar shows 0 to 6 )
          if (fCalendar.ShowOtherMonthWeeks) {
            // check to see if only 5 weeks are shown.
            DateTime max = FirstDayOfMonth;
            // use the first day of the last of the multiple months shown
            if (MonthsViewed > 1) {
              // Moves to the last month in the grid, so the 6-week test measures the final month
              // shown. With 3 months from March, max becomes May 1.
              max = max.AddMonths(MonthsViewed -1);
              }
            max = fCalendar.GetFirstDateOfWeek(max);
            // Fewer than 35 days from that week start to the last date means only 5 weeks are
            // drawn, so a 6th week of 7 days is added to give a uniform 6-week grid.
            if (last.Subtract(max).Days < 35) { // 35 = 7 days * 5 weeks. Any value less than this means only 5 weeks are shown, so add a 6th.
              last = last.AddDays(7);
            }
          }
        }
        // LastDayOfMonth already reflects MultiMonthColumnCount
        if (fCalendar.MaxDate != DateTime.MinValue && fCalendar.MaxDate < last) {
          return fCalendar.MaxDate;
        } else {
          return last;
        }
      }
    }
    [EditorBrowsable(EditorBrowsableState.Never), Obsolete("New property name: LastDateShown. This name still works.")]
    public DateTime xLastDateShown{get{return LastDateShown;}}

  }
}
