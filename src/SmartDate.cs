/*
 * Describes a date as a fixed value, as an offset from a caller-supplied today, or as blank, and
 * turns it into a DateTime or an English description. Setting ActualDate or PeriodType also
 * switches DateType, so whichever of those was assigned last decides the kind of date. GetDate
 * dispatches on DateType, and relative dates go through CalcRelativeDate. That method finds the
 * current period's start and moves PeriodOffset periods, then counts DayOffset forward from that
 * start, or backward from the next period's start when DayOffset is negative. The x-prefixed
 * properties forward their setters but their getters return a fixed default.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web;

namespace GarlaNia.DES
{
  public class SmartDate
  {
    [Category ("Data")]
    [DefaultValue (DateType.Relative)]
    [Description ("The type of date, either Actual, Relative to today's date, or Blank.")]
    public DateType DateType
    {
      get { return fDateType; }
      set { fDateType = value; }
    }
    /// <summary>
    /// Starts as Relative, so a new instance is relative until ActualDate or DateType is assigned.
    /// </summary>
    protected DateType fDateType = DateType.Relative;

    [Browsable (false), EditorBrowsable (EditorBrowsableState.Never)]
    [Obsolete ("New property name: DateType. This name still works for SET but not for GET.")]
    [DefaultValue (DateType.Relative)]
    public DateType xDateType
    { get { return DateType.Relative; } set { DateType = value; } }


    [Category ("Data")]
    [DefaultValue (typeof(DateTime), "")]
    [Description ("The actual date used when DateType is Actual.")]
    public DateTime ActualDate
    {
      get { return fActualDate; }
      set
      {
        fActualDate = value;
        // Assigning a date also makes the instance Actual, so it overrides any relative settings
        // made earlier.
        fDateType = DateType.Actual ;
      }
    }
    protected DateTime fActualDate = DateTime.MinValue;

    [Browsable (false), EditorBrowsable (EditorBrowsableState.Never)]
    [Obsolete ("New property name: ActualDate. This name still works for SET but not for GET.")]
    [DefaultValue (typeof (DateTime), "")]
    public DateTime xActualDate { get { return DateTime.MinValue; } set { ActualDate = value; } }


    protected PeriodType fPeriodType;

    [Category ("Data")]
    [DefaultValue (PeriodType.Today)]
    [Description ("The type of period for a relative date. Used when DateType=Relative.")]
    public PeriodType PeriodType
    {
      get { return fPeriodType; }
      set
      {
        fPeriodType = value;
        // Assigning a period makes the date Relative again, even if DateType was set to Actual or
        // Blank before.
        fDateType = DateType.Relative;
      }
    }
    [Browsable (false), EditorBrowsable (EditorBrowsableState.Never)]
    [Obsolete ("New property name: PeriodType. This name still works for SET but not for GET.")]
    [DefaultValue (PeriodType.Today)]
    public PeriodType xPeriodType { get { return PeriodType.Today; } set { PeriodType = value; } }

    protected short fPeriodOffset = 0;

    [Category ("Data")]
    [DefaultValue (typeof (Int16), "0")]
    [Description ("The number of periods relative to today. Negative goes back. Positive goes forward.")]
    public short PeriodOffset
    {
      get { return fPeriodOffset; }
      set
      {
        // Changing the offsets leaves DateType untouched.
        fPeriodOffset = value;
      }
    }
    [Browsable (false), EditorBrowsable (EditorBrowsableState.Never)]
    [Obsolete ("New property name: PeriodOffset. This name still works for SET but not for GET.")]
    [DefaultValue (typeof (Int16), "0")]
    public short xPeriodOffset { get { return 0; } set { PeriodOffset = value; } }


    protected short fDayOffset = 0;
    [Category ("Data")]
    [DefaultValue (typeof (Int16), "0")]
    [Description ("Determines which day into the period is selected. Negative goes back. Positive goes forward.")]
    public short DayOffset
    {
      get { return fDayOffset; }
      set
      {
        fDayOffset = value;
      }
    }

    [Browsable (false), EditorBrowsable (EditorBrowsableState.Never)]
    [Obsolete ("New property name: DayOffset. This name still works for SET but not for GET.")]
    [DefaultValue (typeof (Int16), "0")]
    public short xDayOffset { get { return 0; } set { DayOffset = value; } }



    /// <summary>
    /// Returns a DateTime for the date equivalent of these properties
    /// </summary>
    public DateTime GetDate (DateTime pToday)
    { // function
      // Blank gives DateTime.MinValue, which callers can treat as "no date".
      switch (DateType)
      { // switch
        case DateType.Actual :
          {
            return ActualDate;
          } // case
        case DateType.Relative :
          {
            return CalcRelativeDate (pToday);
          } // case
        case DateType.Blank:
          {
            return DateTime.MinValue;
          } // case
      } // switch
      // Reached for any DateType not handled above, such as NotSet.
      return DateTime.MinValue;
    } // method

    protected DateTime CalcRelativeDate (DateTime pToday)
    { // method
      // Starts at pToday, so a PeriodType not handled below returns today unchanged.
      DateTime fOut = pToday;
      switch (PeriodType)
      { // switch
        case PeriodType.Today :
          {
            // Only PeriodOffset counts here: -1 gives yesterday and 1 gives tomorrow, and
            // DayOffset is ignored.
            fOut = pToday.AddDays (PeriodOffset);
            break;
          } // case
        case PeriodType.Week:
          {
            int wDay = Convert.ToInt16 (pToday.DayOfWeek);
            // DayOfWeek counts Sunday as 0, so this is the number of days back to this week's
            // Sunday, shifted by whole weeks. On a Wednesday (3) with PeriodOffset 0 it gives -3.
            // DayOffset 0 then lands on that Sunday, and DayOffset -1 gives -3+7-1 = +3, the
            // Saturday.
            int toLastSunday = 0 - wDay + (7 * PeriodOffset);
            if (DayOffset >= 0)
              fOut = pToday.AddDays (toLastSunday + DayOffset);
            else
              fOut = pToday.AddDays (toLastSunday + 7 + DayOffset);

            break;
          } // case
        case PeriodType.Month:
          {
            if (DayOffset >= 0)
            {
              // For a non-negative DayOffset, counts forward from the first of the target month.
              DateTime currFirstMonth = new DateTime (pToday.Year, pToday.Month, 1);
              DateTime firstMonth = currFirstMonth.AddMonths (PeriodOffset);
              fOut = firstMonth.AddDays (DayOffset);
            }
            else
            {
              DateTime currFirstMonth = new DateTime (pToday.Year, pToday.Month, 1);
              
              // For a negative DayOffset, starts from the first day of the month after the target
              // month and subtracts. DayOffset -1 therefore gives the target month's last day,
              // whatever its length.
              DateTime firstMonth = currFirstMonth.AddMonths (PeriodOffset + 1);
              fOut = firstMonth.AddDays (DayOffset);
            }
            break;
          } // case
        case PeriodType.Quarter:
          {
            // Integer division finds the first month of the quarter: month 8 gives ((7/3)*3)+1 =
            // 7.
            int thisQuarterMonth = (((pToday.Month - 1) / 3) * 3) + 1;
            if (DayOffset >= 0)
            {
              DateTime currFirstQuarter = new DateTime (pToday.Year, thisQuarterMonth, 1);
              // Moves a whole quarter of three months per PeriodOffset.
              DateTime firstQuarter = currFirstQuarter.AddMonths (PeriodOffset * 3);
              fOut = firstQuarter.AddDays (DayOffset);
            }
            else
            {
              DateTime currFirstQuarter = new DateTime (pToday.Year, thisQuarterMonth, 1);
              
              // in this case, we go to the FIRST day of the NEXT QUARTER. Then we use a negative to subtract.
              DateTime firstQuarter = currFirstQuarter.AddMonths ( (PeriodOffset + 1)  * 3);
              // Mirrors the month case: DayOffset -1 gives the last day of the target quarter.
              fOut = firstQuarter.AddDays (DayOffset);
            }
            break;
          } // case
        case PeriodType.Year :
          {
            if (DayOffset >= 0)
            {
              // Throws if Year plus PeriodOffset falls outside the 1 to 9999 range that DateTime
              // allows.
              fOut = new DateTime (pToday.Year + PeriodOffset, 1, 1).AddDays (DayOffset);
            }
            else
            {
              // With a negative DayOffset, counts back from the next January 1, so -1 gives
              // December 31 of the target year.
              DateTime nextStartYear = new DateTime (pToday.Year + PeriodOffset + 1, 1, 1);
              fOut = nextStartYear.AddDays (DayOffset);
            }
            break;
          } // case
      } // switch
      return fOut;
    } // method


    /// <summary>
    /// Translate the SmartDate property into a string that is English and 
    /// shows how the date is calculated
    /// </summary>
    public string Describe ()
    {
      switch (DateType)
      {
        case DateType.Actual:
          {
            // MinValue is read as "never assigned" rather than shown as a date.
            if (ActualDate == DateTime.MinValue)
              return "Actual Date not set";
            else
              return ActualDate.ToShortDateString ();
          }
        case DateType.Relative:
          {
            string rel = "Relative:";
            if (this.PeriodType != PeriodType.Today)
            { // block
              // Builds text such as "Relative:-1 Months-1 days" for a Month period with
              // PeriodOffset -1 and DayOffset -1. The offset sign comes first, then the period
              // name, then the day offset.
              if (PeriodOffset > 0)
                rel = rel + "+" + PeriodOffset.ToString () + " ";
              else if (PeriodOffset < 0)
                rel = rel + PeriodOffset.ToString () + " ";
              else
                rel = rel + "current ";
              rel = rel + PeriodType.ToString ();
              // Adds a plural "s" unless the offset is exactly 1, so both 0 ("current Weeks") and
              // -1 are pluralised.
              if (PeriodOffset != 1)
                rel = rel + "s";
              if (DayOffset > 0)
                rel = rel + "+" + DayOffset.ToString ();
              else if (DayOffset < 0)
                rel = rel + DayOffset.ToString ();
              if (DayOffset != 0)
                if (DayOffset == 1)
                  rel = rel + " day";
                else
                  rel = rel + " days";
            } // block
            else
            { // block
              // In the Today case only PeriodOffset is described, matching CalcRelativeDate, which
              // ignores DayOffset for Today.
              rel = rel + "Today";
              if (PeriodOffset > 0)
                rel = rel + "+" + PeriodOffset.ToString () + " ";
              else if (PeriodOffset < 0)
                rel = rel + PeriodOffset.ToString () + " ";
              if (PeriodOffset != 0)
                if (PeriodOffset == 1)
                  rel = rel + " day";
                else
                  rel = rel + " days";
            } // block
            return rel;
          }
        case DateType.Blank:
          return "Blank";
      } // switch
      // Covers NotSet and any other DateType not handled in the switch.
      return "Not set";
    } // method
  } // class
} // namespace
