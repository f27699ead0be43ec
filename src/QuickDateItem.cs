using System;
using System.ComponentModel;
using Microsoft.Win32;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Drawing.Design;

namespace GarlaNia.DES
{
	/// <summary>
	/// A single entry in a quick date menu: a label plus a start and end SmartDate, which a
	/// QuickRange preset can fill in. An empty label makes the entry a separator.
	/// </summary>
	public class QuickDateItem
	{ // class
		#region "Constructors"

	  public QuickDateItem ()
		{
			#region "Normal Code"
		#endregion
		} // method
		#endregion

		#region "Public Properties"
    protected string fLabel = "";
    /// <summary>
    /// The label on the command
    /// </summary>
    [Category("Appearance"), DefaultValue("")]
    [Editor (typeof(StringTypeEditor), typeof(UITypeEditor)), Localizable(true)]
    [Description("The label to assign to the menu command. If it is blank, a menu separator is generated.")]
    public string Label
    {
      get { return fLabel; }
      set { fLabel = value; }
    } // method

    protected string fLabelLookupID = "";
    /// <summary>
    /// A unique identifier that is used instead of Label to lookup the value from an IStringLookup object registered in the page.
    /// </summary>
    [Category ("Appearance")]
    [DefaultValue ("")]
    [Description ("Alternative to Label used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
    [Editor ( typeof (StringTypeEditor), typeof (UITypeEditor))]
    [NotifyParentProperty(true)]
    [OrderedPropertyTabRules (OrderedPropertyTabImportance.RarelyUsed, 11)]
    public virtual string LabelLookupID {
      get { return fLabelLookupID; }
      set { fLabelLookupID = value; }
    }

    /// <summary>
    /// Gets the Label or the Label after a lookup occurs.
    /// </summary>
    /// <remarks>
    /// IStringLookup objects always return a value, even if it is the empty string. Therefore, the lookup
    /// always occurs even if LookupID is an empty string
    /// </remarks>
    protected string fLookedupLabel;
    public virtual string GetLookedUpLabel ()
    {
      // The lookup result is cached on first call, so later changes to Label or LabelLookupID are
      // not seen by this method.
      if (fLookedupLabel == null)
        fLookedupLabel = StringLookup.StringIDLookup (LabelLookupID, Label, StringLookup.StringLookupGroup.DateTime);
      return fLookedupLabel;
    } // method


    /// <summary>
    /// This name was never in a released product.
    /// </summary>
    [Browsable (false), DefaultValue(""), EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("New property name: Label. This name still works for SET but not for GET.")]
    public string xName { get { return ""; } set { Label = value; } } // method



    protected QuickRange fQuickRange = QuickRange.NotSet;
		/// <summary>
		/// Get/Set Assigns a QuickRange options to calculate the start and end dates. The
    /// dates assigned by QuickRange calculations are only when the dialog is shown to the user.
		/// </summary>
    [Category("Behavior")]
    [Description("Sets a relative range from a pre-defined definition. Leave it as NotSet when assigning xStartDate or xEndDate manually.")]
    [DefaultValue(QuickRange.NotSet)]
		public QuickRange QuickRange
		{
			get { return fQuickRange; }
			set 
			{
				fQuickRange = value;
        // Clearing the flag makes the next SetupQuickRange rewrite StartDate and EndDate for the
        // new preset.
        fQuickRangeApplied = false;
      } // set
		} // property QuickRange


    /// <summary>
    /// This name was never in a released product.
    /// </summary>
    [Browsable(false), DefaultValue(QuickRange.NotSet), EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("New property name: QuickRange. This name still works for SET but not for GET.")]
    public QuickRange xQuickRange
    {
      // The obsolete name only forwards writes; reading it always gives NotSet, whatever
      // QuickRange holds.
      get { return GarlaNia.DES.QuickRange.NotSet; }
      set { this.QuickRange = value; }
    } // method




    protected SmartDate fStartDate = new SmartDate();
		/// <summary>
		/// Get/Set Returns the SmartDate property assigned to QuickRange Start
		/// </summary>
		/// <remarks>
		/// <para>Override this property to return one of your SmartDate properties </para>
		/// </remarks>

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Category("Data"), Description("The date to be assigned to the start date TextBox.")]
    [NotifyParentProperty(true)]
    [TypeConverter(typeof(SmartDateTypeConverter))]
    [PersistenceMode(System.Web.UI.PersistenceMode.Attribute)]
		public SmartDate StartDate
		{
			get { return fStartDate; }
		} // property StartDate

		
    /// <summary>
    /// This name was never in a released product.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete("New property name: StartDate. This name still works except in ASP.NET Declarative Syntax.")]
    public SmartDate xStartDate { 
      get { return StartDate; }
    } // method



    protected SmartDate fEndDate = new SmartDate ();
		/// <summary>
		/// Get/Set Returns the SmartDate property assigned to QuickRange End
		/// </summary>
		/// <remarks>
		/// <para>Override this property to return one of your SmartDate properties </para>
		/// </remarks>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Category("Data"), Description("The date to be assigned to the end date TextBox. Only used when there is a date range setup.")]
    [NotifyParentProperty(true)]
    [TypeConverter(typeof(SmartDateTypeConverter))]
    [PersistenceMode(System.Web.UI.PersistenceMode.Attribute)]
		public SmartDate EndDate
		{
			get { return fEndDate; }
		} // property EndDate


		/// <summary>
		/// This name was never in a released product.
		/// </summary>
    [Browsable (false), EditorBrowsable (EditorBrowsableState.Never)]
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
    [Obsolete("New property name: EndDate. This name still works except in ASP.NET Declarative Syntax.")]
		public SmartDate xEndDate { 
      get { return EndDate; }
		} // method

		
		#endregion

		#region "Public and Internal Methods"
		#region Quick Ranges

		/// <summary>
		/// Determines how the dates are setup for QuickRange menu item
		/// </summary>
		protected bool fQuickRangeApplied = false;
    /// <summary>
    /// Prior to display of the dialog, the values of StartDate and EndDate are calculated
    /// similar to Quick Range.
    /// </summary>
		public virtual void SetupQuickRange ()
		{ // method
			// if QuickRange happens,
			if (!fQuickRangeApplied & this.QuickRange != QuickRange.NotSet)
			{ // block
					// prepare default start and end dates.
			  xStartDate.DateType = DateType.Relative;
			  // Every preset starts from today with no offsets, so each case below only sets what
			  // differs; leftover values from a manual setup are overwritten.
			  xStartDate.PeriodType = PeriodType.Today;
			  xStartDate.PeriodOffset = 0;
        xStartDate.DayOffset = 0;
			  xEndDate.DateType = DateType.Relative;
			  xEndDate.PeriodType = PeriodType.Today;
			  xEndDate.PeriodOffset = 0;
        xEndDate.DayOffset = 0;
				switch (this.QuickRange)
				{ // switch
					case QuickRange.Today:
            break;
					case QuickRange.Tomorrow:
						// With PeriodType.Today, PeriodOffset counts days, so +1 is tomorrow and
						// -1 is yesterday.
						xStartDate.PeriodOffset = 1;
						xEndDate.PeriodOffset = 1;
            break;
					case QuickRange.Yesterday:
						xStartDate.PeriodOffset = -1;
						xEndDate.PeriodOffset = -1;
            break;
					case QuickRange.ThisWeek:
						xStartDate.PeriodType = PeriodType.Week;
						xEndDate.PeriodType = PeriodType.Week;
            // A DayOffset of -1 counts back from the start of the next week, so the end date is
            // the last day of the week. For a Wednesday, Sunday to Saturday.
            xEndDate.DayOffset = -1;
						break;
					case QuickRange.LastWeek:
						xStartDate.PeriodType = PeriodType.Week;
						// Both ends move back one week. The end still uses DayOffset -1, so it
						// lands on the Saturday of that earlier week.
						xStartDate.PeriodOffset = -1;
						xEndDate.PeriodType = PeriodType.Week;
						xEndDate.PeriodOffset = -1;
            xEndDate.DayOffset = -1;
            break;
					case QuickRange.NextWeek:
						xStartDate.PeriodType = PeriodType.Week;
						xStartDate.PeriodOffset = 1;
						xEndDate.PeriodType = PeriodType.Week;
						xEndDate.PeriodOffset = 1;
            xEndDate.DayOffset = -1;
            break;
					case QuickRange.WeekToDate:
						// To-date presets move only the start to the period's first day; the end
						// stays at today.
						xStartDate.PeriodType = PeriodType.Week;
            break;
					case QuickRange.ThisMonth:
						xStartDate.PeriodType = PeriodType.Month;
						xEndDate.PeriodType = PeriodType.Month;
            // A -1 day offset from the first of the next month gives the last day of this month,
            // whatever its length. For 15 February 2024 this is 29 February.
            xEndDate.DayOffset = -1;
            break;
					case QuickRange.LastMonth:
						xStartDate.PeriodType = PeriodType.Month;
						xStartDate.PeriodOffset = -1;
						xEndDate.PeriodType = PeriodType.Month;
						xEndDate.PeriodOffset = -1;
            xEndDate.DayOffset = -1;
            break;
					case QuickRange.NextMonth:
						xStartDate.PeriodType = PeriodType.Month;
						xStartDate.PeriodOffset = 1;
						xEndDate.PeriodType = PeriodType.Month;
						xEndDate.PeriodOffset = 1;
            xEndDate.DayOffset = -1;
            break;
					case QuickRange.MonthToDate:
						xStartDate.PeriodType = PeriodType.Month;
            break;
          // Quarters begin in January, April, July and October, as CalcRelativeDate works them
          // out.
          case QuickRange.ThisQuarter:
						xStartDate.PeriodType = PeriodType.Quarter;
						xEndDate.PeriodType = PeriodType.Quarter;
            xEndDate.DayOffset = -1;
            break;
					case QuickRange.LastQuarter:
						xStartDate.PeriodType = PeriodType.Quarter;
						xStartDate.PeriodOffset = -1;
						xEndDate.PeriodType = PeriodType.Quarter;
						xEndDate.PeriodOffset = -1;
            xEndDate.DayOffset = -1;
            break;
					case QuickRange.NextQuarter:
						xStartDate.PeriodType = PeriodType.Quarter;
						xStartDate.PeriodOffset = 1;
						xEndDate.PeriodType = PeriodType.Quarter;
						xEndDate.PeriodOffset = 1;
            xEndDate.DayOffset = -1;
            break;
          case QuickRange.QuarterToDate:
						xStartDate.PeriodType = PeriodType.Quarter;
            break;
					case QuickRange.ThisYear:
						xStartDate.PeriodType = PeriodType.Year;
						xEndDate.PeriodType = PeriodType.Year;
            // The end is 31 December: 1 January of the next year minus one day.
            xEndDate.DayOffset = -1;
            break;
					case QuickRange.LastYear:
						xStartDate.PeriodType = PeriodType.Year;
						xStartDate.PeriodOffset = -1;
						xEndDate.PeriodType = PeriodType.Year;
						xEndDate.PeriodOffset = -1;
            xEndDate.DayOffset = -1;
            break;
					case QuickRange.NextYear:
						xStartDate.PeriodType = PeriodType.Year;
						xStartDate.PeriodOffset = 1;
						xEndDate.PeriodType = PeriodType.Year;
						xEndDate.PeriodOffset = 1;
            xEndDate.DayOffset = -1;
            break;
					case QuickRange.YearToDate:
						xStartDate.PeriodType = PeriodType.Year;
            break;
					case QuickRange.EarliestToEnd:
						// Blank dates become DateTime.MinValue, which GetOneDateScript can turn
						// into null or, for an end date, into 31 December 9999.
						xStartDate.DateType = DateType.Blank;
		  			xEndDate.DateType = DateType.Blank;
            break;
					case QuickRange.EarliestToToday:
						// Only the start is blank; the end stays at today.
						xStartDate.DateType = DateType.Blank;
            break;
					case QuickRange.TodayToEnd:
            xEndDate.DateType = DateType.Blank;
            break;
        }
			} // If QuickRange
    } // method SetupQuickRange



    /// <summary>
    /// Generates the JavaScript to execute the QuickRange command on the client
    /// </summary>
    /// <param name="pToday">A DateTime from the server (or equivalent) that establishes today's date</param>
    /// <param name="pStartCtrlID">The Client ID of the input field for the start date</param>
    /// <param name="pEndCtrlID">The Client ID of the input field for the end date</param>
    /// <param name="pMinMaxDatesAreBlank">If true, DatePicker <see cref="DatePickerWin.MinDate" /> and <see cref="DatePickerWin.MaxDate" /> are replaced with a blank. If false, the legal min and max date are assigned.</param>
    public virtual string GetScript (DateTime pToday, string pStartCtrlID, string pEndCtrlID,  bool pMinMaxDatesAreBlank)
    {
      // SetupQuickRange runs first so that the preset is applied before the dates are read; it
      // does nothing once applied or when QuickRange is NotSet.
      SetupQuickRange();
      // The script calls DES_DTBQDMCmd(start, end), where each argument is a {Y,M,D} object or
      // null. Null is passed when that SmartDate's DateType is NotSet.
      string script = "DES_DTBQDMCmd(";
      if (xStartDate.DateType != DateType.NotSet)
        script += GetOneDateScript(pToday, xStartDate, "1", pMinMaxDatesAreBlank, true);
      else
        script += "null";
      script += ",";
      if (xEndDate.DateType != DateType.NotSet)
        script += GetOneDateScript(pToday, xEndDate, "2", pMinMaxDatesAreBlank, false);
      else
        script += "null";
      script = script + ");";
      return script;
    } // method


    internal virtual string GetMultiSelectionCalendarScript (MultiSelectionCalendar pCalendar, int pAction)
    {
      SetupQuickRange();
      if (xStartDate.DateType == DateType.NotSet)
        throw new ArgumentException("The QuickDateMenu.StartDate.DateType must be assigned. It is currently DateType.NotSet.");
      // A TodaysDate of DateTime.MinValue means the calendar has none, so the server date is used.
      DateTime fToday = (pCalendar.TodaysDate != DateTime.MinValue ? pCalendar.TodaysDate : DateTime.Today);
      DateTime fStartDate = xStartDate.GetDate(fToday);
      DateTime fEndDate;
      // With no end date set, the range is the single start date.
      if (xEndDate.DateType != DateType.NotSet)
        fEndDate = xEndDate.GetDate(fToday);
      else
        fEndDate = fStartDate;
      return pCalendar.GetSelectRangeScript (fStartDate, fEndDate, pAction);
    } // method 

		/// <summary>
		/// Create a JavaScript Date object for one of the Start or EndDates
		/// </summary>
    /// <returns>If the date is .NET's DateTime.MinValue or DateTime.MaxValue and pMinMaxDatesAreBlank is true, it returns the string null. Otherwise, it returns a string similar to a JSON encoded structure for the date.  The structure is { Y:pYear, M:pMonth, D:day }.</returns>
    protected virtual string GetOneDateScript(DateTime pToday, SmartDate pSmartDate, string pSharedTokenNumber, bool pMinMaxDatesAreBlank, bool pIsStartDate)
		{ // method
      DateTime fDate = pSmartDate.GetDate(pToday);
			if (pMinMaxDatesAreBlank)
			{ // block
				// When blanks are allowed, both the minimum and the maximum DateTime show as an
				// empty field.
				if (fDate == DateTime.MinValue | fDate == DateTime.MaxValue)
					return "null";
			} // block
      // For an end date this is only reached when blanks are not allowed, and a blank end becomes
      // 31 December 9999, the latest date the script accepts.
      if (!pIsStartDate)
      { // block
        // range must end before 10000
        if (fDate == DateTime.MinValue || fDate > new DateTime(9999, 12, 31))
        { // block
          fDate = new DateTime(9999, 12, 31);
        } // block
      } // block
			// The month is a 1-based .NET month and is written without any change.
			return "{Y:" + fDate.Year + ",M:" + Convert.ToString (fDate.Month) + ",D:"  + fDate.Day + "}";
    } // method
  
		#endregion

			

		#endregion

    #region "Override Methods"
    /// <summary>
    /// The name associated with this item
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string Name
    {
      get
      {
        // An unset label reads as a separator, matching what the menu builds for it.
        if (fLabel.Length == 0)
        {
          return "[Separator (Label unassigned)]";
        }
        else
        {
          return fLabel;
        }
      }
    } // method
		#endregion

  } // class
} // namespace
