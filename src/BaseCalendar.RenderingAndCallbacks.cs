using System;
using System.Text;
using System.ComponentModel;
using System.Globalization;
using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace GarlaNia.DES
{
  /// <summary>
  /// Top-Level class for Calendar controls
  /// </summary>
  public abstract partial class BaseCalendar : BasePopupPanel, IPostBackEventHandler, IRenderAtDesignTime, IExpandedPropertiesEditor, IMouseOverEffect, IClientSideCreatesHTML, ICallbackEventHandler
  {
    /// <summary>
    /// Raises the month view changed events for the month currently viewed.
    /// When the special dates are not cleared, a cached set of special dates for that
    /// month is applied instead of raising the events, if one is available.
    /// </summary>
    /// <param name="pAlways">When false, the events are raised only once.</param>
    /// <param name="pClearSpecialDates">When true, the special dates are cleared first.</param>
    /// <returns>false when nothing was done.</returns>
    public virtual bool InvokeMonthViewChanged(bool pAlways, bool pClearSpecialDates)
    {
      // Without a handler there is nothing to raise. When pAlways is false, a second call in the
      // same request is skipped through fInvokedOnMonthViewChanged.
      if (! this.HasViewChangedEvent || 
          (!pAlways && fInvokedOnMonthViewChanged ) )
        return false;

      SpecialDates lSpecialDates = (SpecialDates) this.SpecialDatesConnection.ControlInstance ;
      if (pClearSpecialDates && lSpecialDates != null )
        lSpecialDates.Dates.Clear();

      DateTime lViewing = this.CurrentMonthViewed;
      bool lInvoke = true;
      string lCacheID = "";
      if (!pClearSpecialDates && lSpecialDates != null)
      {
        // The cache key covers the first to the last day of the viewed month. If the cache
        // applies, the handlers are not raised at all.
        lCacheID = lSpecialDates.MakeCacheID(lViewing, lViewing.AddMonths(1).AddDays(-1));
        lInvoke = !lSpecialDates.ApplyCache(lCacheID);
      }
      if (lInvoke)
      {
        if (fMonthViewChangedEvent != null)
          fMonthViewChangedEvent(this, new MonthViewChangedEventArgs(this, lViewing.Month, lViewing.Year, lViewing.Month, lViewing.Year));
        if (fOnMonthViewChangedEvent != null)
          fOnMonthViewChangedEvent(this, new MonthViewChangedEventArgs(this, lViewing.Month, lViewing.Year, lViewing.Month, lViewing.Year));

        // The key is empty when the special dates were cleared or none are connected, so only a
        // cache-checked run adds its result to the cache.
        if (lCacheID.Length > 0)
          lSpecialDates.AddToCache(lCacheID);
      }

      // The flag is set even when the cache answered, so a later non-forced call does nothing.
      fInvokedOnMonthViewChanged = true;

      return true;
    }

    [Obsolete("New property name  InvokeMonthViewChanged. This method still works."), EditorBrowsable(EditorBrowsableState.Never)]
    public virtual bool InvokeOnMonthViewChanged(bool pAlways, bool pClearSpecialDates)
    {
      return InvokeMonthViewChanged(pAlways, pClearSpecialDates);
    }

    protected override void LoadViewState(object pSavedState)
    {
      if (pSavedState != null)
      {
        base.LoadViewState(pSavedState);
        if (this.ViewStateMgr.ViewState["TD"] != null)
          this.TodaysDate = (DateTime)this.ViewStateMgr.ViewState["TD"];
        if (this.ViewStateMgr.ViewState["SD"] != null)
          this.SpecialDate = (DateTime)this.ViewStateMgr.ViewState["SD"];
        if (this.ViewStateMgr.ViewState["Mn"] != null)
          this.MinDate = (DateTime)this.ViewStateMgr.ViewState["Mn"];
        if (this.ViewStateMgr.ViewState["Mx"] != null)
          this.MaxDate = (DateTime)this.ViewStateMgr.ViewState["Mx"];
        if (this.ViewStateMgr.ViewState["LM"] != null)
          this.fLastMonthViewed = (short)this.ViewStateMgr.ViewState["LM"];
        if (this.ViewStateMgr.ViewState["LY"] != null)
          this.fLastYearViewed = (short)this.ViewStateMgr.ViewState["LY"];

        // Record visibility as loaded from the posted page, before any later change in this
        // request.
        fPostBackVisibleState = this.Visible;

      } // end of if saved state is not nothing -- we are loading from the web page, not another source
    }

    protected override object SaveViewState()
    {
      // The date entries are written only on the first save. Dates at MinValue count as unset and
      // are left out, so LoadViewState keeps its defaults for them.
      if (! this.ViewStateMgr.SavedOnce )
      {
        if (TodaysDate != System.DateTime.MinValue)
          this.ViewStateMgr.ViewState["TD"] = TodaysDate;
        if (SpecialDate != System.DateTime.MinValue)
          this.ViewStateMgr.ViewState["SD"] = SpecialDate;
        if (MinDate != System.DateTime.MinValue)
          this.ViewStateMgr.ViewState["Mn"] = MinDate;
        if (MaxDate != System.DateTime.MinValue)
          this.ViewStateMgr.ViewState["Mx"] = MaxDate;
        this.ViewStateMgr.ViewState["LM"] = this.fLastMonthViewed;
        this.ViewStateMgr.ViewState["LY"] = this.fLastYearViewed;
      }

      return base.SaveViewState(); //accumulates and returns the ViewState object.
    }

    /// <summary>
    /// Called to render the basic UI at design time.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void RenderAtDesignTime()
    {
      fInDesignModeB = true;
      int lDayCellWidth = this.DayCellWidth;
      int lWeekNumberCellWidth = this.WeekNumberCellWidth;
      ClientSideCreatesHTML lCliCreates = this.ClientSideCreatesHTML;
      // Client script output is turned off while drawing the design-time preview. It is restored
      // in finally along with the cell widths, which the drawing may change.
      this.ClientSideCreatesHTML = ClientSideCreatesHTML.None; // do not output client script code, that hurts desgin time.
      try
      {
        CreateChildControls();
        // PreRender does not run at design time, so its final settings are applied by hand before
        // the cells are filled.
        this.OnPreRender(EventArgs.Empty); // because PreRender does not run. We need to do final settings which occur there.
        FillInMonth(false);
        if (EnableMonthYearPicker)
        {
          fPopupMonthYearPicker.Controls.Clear();
          fPopupMonthYearPicker.RenderAtDesignTime();
        }
      }
      finally
      {
        fInDesignModeB = false;
        DayCellWidth = lDayCellWidth;
        WeekNumberCellWidth = lWeekNumberCellWidth;
        this.ClientSideCreatesHTML = lCliCreates;

        // dispose of table objects since they are no longer used.
        if (fWeekRowsTables != null)
          fWeekRowsTables.Clear();
        // The tables are dropped after the preview, so they are rebuilt on the next
        // CreateChildControls.
        fWeekRowsTables = null;
        if (fDayHeaders != null)
          fDayHeaders.Clear();
        fDayHeaders = null;
      }
    }
    /// <summary>
    /// Called to remove all current design time modifications and leave
    /// the control child controls empty and uncreated.
    /// </summary>
    public void CompleteDesignTime()
    {
      if (this.fContextMenu != null) 
      {
        this.ContextMenu.Items.Clear();
        this.ContextMenu.ClickList.Clear();
      }
      this.Controls.Clear();
      this.PopupMonthYearPicker.Controls.Clear();
      // Resetting this flag makes the next access build the child controls again.
      this.ChildControlsCreated = false;
    }
    /// <summary>
    /// This is called by RenderAtDesignTime and also by Prerender
    /// Basically, this method takes the structure we built in createchildcontrols
    /// and fills all the cells with dates.
    /// </summary>
    /// <param name="pForBrowserB" ></param>
    protected void FillInMonth(bool pForBrowserB)
    {
      // Only server-side HTML is filled here.
      if (!fServerSideHTML) return;

      bool lClientScriptsOn = CanOutputClientSideScripts();

      int lMonth = 0;
      int lYear = 0;
      DateTime now = DateTime.Today;
      if (TodaysDate != System.DateTime.MinValue)
        now = TodaysDate;

      DateTime lComputedToday = now;
      // MinDate and MaxDate could change between PostBacks, which could adjust the current date.
      // Optimized the code by processing it once, then using the variable.
      if (lComputedToday < this.MinDate)
        lComputedToday = this.MinDate;
      // MinValue marks an unset MaxDate, so today is only clamped against a MaxDate that was
      // actually given.
      if (this.MaxDate != DateTime.MinValue && lComputedToday > this.MaxDate)
        lComputedToday = this.MaxDate;

      // -1 means no view was restored from the last post. Any restored month and year win over
      // InitialMonthViewMode.
      if (fLastMonthViewed != -1)		// we have the settings from last post, so do not override them
      {
        lMonth = fLastMonthViewed;
        lYear = fLastYearViewed;
      }
      else
      {
        switch (this.InitialMonthViewMode)
        {
          case InitialMonthViewMode.InitialMonthView:				// InitialView or InitialMonthView
            lMonth = this.InitialMonthView.Month;
            lYear = this.InitialMonthView.Year ;
            break;
          case InitialMonthViewMode.Selected:				// choose the month of SelectedDate
            if (! this.IsEmpty)
            {
              lMonth = this.SelectedDate.Month;
              lYear = this.SelectedDate.Year;
            }
            else
            {
              lMonth = lComputedToday.Month ;
              lYear = lComputedToday.Year ;
            }
            break;
          case InitialMonthViewMode.Today:				// use today
            lMonth = lComputedToday.Month;
            lYear = lComputedToday.Year;
            break;
          default:
            break;
        }
      }

      // The chosen view is stored as short so that it round-trips through view state as the
      // "LM"/"LY" entries. LoadViewState casts those entries back to short.
      fLastMonthViewed = Convert.ToInt16(lMonth);
      fLastYearViewed = Convert.ToInt16(lYear);

			SpecialDates lSpecialDatesList = null;
			if (! fInDesignModeB)
				lSpecialDatesList = (SpecialDates) this.SpecialDatesConnection.ControlInstance;

      // determines if we should put the day of the month first in the
      // day header, thus forcing a two-char day regardless of the 
      // cDefaultCharWidthInDayHeader.
      bool lDayFirstB = (this.fDESPage.CultureInfo.DateTimeFormat.ShortDatePattern.IndexOf("dd") > -1);
      Unit lFullWith = new Unit("100%");
      short i, j;

      short lTrailingCalCellsStart;
      short lTrailingCalCellsEnd;
      short lFirstDayNumberPos = GetFirstDayOfWeekPos();
      if (lFirstDayNumberPos == 0)
      {
        lTrailingCalCellsStart = 0;
        lTrailingCalCellsEnd = 6;
      }
      else
      {
        // With the first day of the week at column position p, Sunday falls in column 7-p and
        // Saturday in column 6-p. For example, with Monday first (p=1), column 6 is Sunday and
        // column 5 is Saturday; with Sunday first (p=0), the weekend is columns 0 and 6, handled
        // above.
        lTrailingCalCellsStart = Convert.ToInt16(7 - lFirstDayNumberPos);
        lTrailingCalCellsEnd = Convert.ToInt16(6 - lFirstDayNumberPos);
      }

      bool[] lPutBreakBefore = new bool[] { true, true, true, true, true, true, true };
      // Only horizontal and vertical borders will surround individual cells if
      // using cell spacing. Otherwise, they will render sequentially (in series)
      // since cells will be no where near each other.
      bool lCellSpacingOn = WeekRowsCellSpacing != 0;
      bool lHorizontalsOnly = this.DayCellBorderSides == DayCellBorderSides.Horizontal ||
                              this.DayCellBorderSides == DayCellBorderSides.Vertical;
      DayCellBorderSides lDayCellBorderSidesLocal =  (lCellSpacingOn) && fDayCellBorderSides != DayCellBorderSides.None ? DayCellBorderSides.Both : fDayCellBorderSides;
      // Week numbers always come from the Gregorian calendar, using the page culture's
      // CalendarWeekRule and the configured first weekday.
      GregorianCalendar lGregCal = new GregorianCalendar();
      string lSelectedCIdLocal = "";
      int lMultiViewCntr = 0;
      Unit lCustomCellHeight = new Unit("0px");

      // chose the correct table in fWeekRowsTable to show the multiple calendar months.
      foreach (Table lTable in fWeekRowsTables)
      {
        int lDay = 1;
        int lShownMonth = lMonth; // used for initial CSS Class determination
        int lShownYear = lYear; // used for initial CSS Class determination
        int lDisplayMonth;
        // lYear/lMonth hold the shown month at this point, so this is day 1 of the month this
        // table displays.
        DateTime lFirstDate = new DateTime(lYear, lMonth, lDay);
        short lFirstDateDayNum = Convert.ToInt16(lFirstDate.DayOfWeek);

        // Deal with the case when a Next navigates to a month that has the first
        // date of the month on mid-week since a specified start day.
        // In this situation, we need to back the lFirstDate up to the
        // right sunday or first day of week so all dates are properly 
        // produced for this month.
        if (lFirstDateDayNum != lFirstDayNumberPos)
        {
          // Back up to the nearest earlier first-day-of-week so the grid's first row starts on the
          // configured weekday. For example, with Monday first (1) and a month starting Wednesday
          // (3), this moves back 2 days. With Monday first and a month starting Sunday (0), it
          // moves back 1-0-7 = -6 days to the previous Monday.
          if (lFirstDayNumberPos > lFirstDateDayNum)
            lFirstDate = lFirstDate.AddDays(lFirstDayNumberPos - lFirstDateDayNum - 7);
          else
            lFirstDate = lFirstDate.AddDays(lFirstDayNumberPos - lFirstDateDayNum);
          // adjusts the current month/year to be displayed/used on the first day
          // of the week.
          lMonth = lFirstDate.Month;
          lYear = lFirstDate.Year;
          lDay = lFirstDate.Day;
          // Leading cells belong to the previous month, so the display month starts one below the
          // shown month. It is raised back to the shown month when the loop reaches day 1. In
          // January this gives 0, which still compares as "before" the shown month.
          lDisplayMonth = lShownMonth - 1;

        }
        else
          lDisplayMonth = lShownMonth;

        // convert today and min and max dates to long, so we can do
        // ranged comparisons.
        long lTodayTicks = now.Ticks; 
        long lCurrDateTicks = lFirstDate.Ticks;
        // A MinDate of MinValue means no lower bound. -1 is below every real tick count, so no
        // date is cut off.
        long lMinTicks = -1;
        if (this.MinDate != DateTime.MinValue) 
          lMinTicks = this.MinDate.Ticks;
        // A MaxDate of MinValue means no upper bound, so every date passes the upper-range test.
        long lMaxTicks = DateTime.MaxValue.Ticks;
        if (this.MaxDate != DateTime.MinValue) 
          lMaxTicks = this.MaxDate.Ticks;

        // special date
        long lSpecialDateTicks = -1;
        if (this.SpecialDate != System.DateTime.MinValue)
          lSpecialDateTicks = this.SpecialDate.Ticks;

        if (lSpecialDatesList != null)
          lSpecialDatesList.InitSequentialSearch();
        BaseSpecialDate lFeaturedSpecialDate = null;  // obj for SD on the current date
        short lComputedPopupRows = 0;
        short lShownRows = 0;
        bool lCollapseRow = false;
        System.DayOfWeek lDOW = (DayOfWeek) lFirstDayNumberPos; // default to 0 if the user did not specify one, which is sunday
      
        // fill in 6 rows for each WeekRows table
        for (j = 0; j < 6; j++)
        {
          TableRow lRow = lTable.Rows[j + 1];
          if (lRow.Visible)
            lComputedPopupRows++;
          lRow.Visible = true;
          // A row counts as shown while it holds no cell past the shown month. Rows that start
          // after the month has ended are collapsed when ShowOtherMonthWeeks is off.
          if (lDisplayMonth <= lShownMonth)
            lShownRows ++;
          else if (! ShowOtherMonthWeeks)
          {
            // With client script available, the row stays in the output but is hidden by style, so
            // script can show it again. Otherwise the row is not rendered at all.
            if (pForBrowserB && SupportsClientSideScripts() )
              // Client side script will show this row, not rendering
              // it on subsequent pagloads.
              lRow.Style["display"] = "none";
            else
              lRow.Visible = false;
            lCollapseRow = true;
          }

          // ShowWeekNumber off creates a theoretical 8th column, so
          // all cells are 1 column to the right. The lFirst... math is
          // adjusted for this, but there is no cell 0.
          if (this.ShowWeekNumberColumn())
          {
            TableCell lWnumCell = lRow.Cells[0];
            if (ShowWeekNumbers)
            {
              int lWeekNumber = lGregCal.GetWeekOfYear(lFirstDate, this.fDESPage.CultureInfo.DateTimeFormat.CalendarWeekRule, lDOW);
              // The calendar may report week 53 for a week that the rule treats as week 1 of the
              // new year. If the following week reports 2, this one is relabelled 1.
              if (lWeekNumber == 53)
              {
                // Look for the same week in the next calendar week.
                // If the week is 2, then this is actually the first
                // week of the calendar week and it is not shared with 
                // the previous year.
                int lWeekNumberNext = lGregCal.GetWeekOfYear(lFirstDate.AddDays(7), this.fDESPage.CultureInfo.DateTimeFormat.CalendarWeekRule, lDOW);
                if (lWeekNumberNext == 2)
                  lWeekNumber = 1;
              }
              if (lClientScriptsOn)
              {
                Label lLbl = ((Label) lWnumCell.Controls[0]);
                lLbl.Text = lWeekNumber.ToString();
              }
              else
                lWnumCell.Controls.Add(new LiteralControl(lWeekNumber.ToString()));
            }

            this.AddControlToWeekNumberColumn(lWnumCell, lFirstDate, j, lMultiViewCntr);
          }

          for (i = 0; i < 7; i++)
          {
            TableCell lCell = lRow.Cells[i + 1];
            string lDayFormatting = fDayCellFormatting;  // DayCellFormatting is an object with "{0}"

            // Setup the cell so we can render the contents over it.
            bool lUseFormatting = true;
            bool lInsertLabel = true;
            bool lSetBackground = false;
            // Dates outside the MinDate..MaxDate tick range get no normal day styling in the
            // branches below.
            bool lCellClassFinished = ( lCurrDateTicks < lMinTicks || lCurrDateTicks > lMaxTicks) ;
            bool lIsOutsideRangeDay = false;
            bool lIsSelectedDate = IsSelectedDate(lFirstDate);
            bool lShowCssOnlyOnRealMonths = ( lShownMonth == lMonth || fWeekRowsTables.Count == 1 );
            bool lHasEntireCellCSS = false;
            string lDayNumberText = "";

            lDay = lFirstDate.Day;

            // If we need to, prepare the day number to appear with a leading 0.
            if ( lDayFirstB && lDay < cDefaultCharWidthInDayHeader)
              lDayNumberText = "0" + lDay.ToString();
            else
              lDayNumberText = lDay.ToString();

            // We must reset this cell -- in the case of switch months, it might not be set correctly.
            lCell.BackColor = System.Drawing.Color.Empty;
            lCell.ToolTip = "";

            // if the month is a collapseable month because 
            // ShowOtherMonthWeeks==false, 
            // hide this whole row using JavaScript.
            string lCssClass = "";
            // Cells in a collapsed row stay empty but keep their place, so the week number column
            // stays aligned.
            if (lCollapseRow)
            {
              lCssClass = "";
              lDayNumberText = "";
              lCell.Height = lCustomCellHeight;  // We rely on this empty cell to keep week numbers aligned properly.
              lInsertLabel = false;
              lUseFormatting = false;
            } 
            // the date is disabled because of MinDate or MaxDate
            else if (lCellClassFinished)
            {
              // Out-of-range days get OutsideRangeCssClass only when ShowOutsideRangeDays is on
              // and the day is in the shown month, or other-month days are shown. Otherwise they
              // become a blank, unclickable cell.
              if (fShowOutsideRangeDays)
              {
                if (fShowOtherMonthDays || lMonth == lShownMonth)
                {
                  lCell.CssClass = this.OutsideRangeCssClass;
                  lInsertLabel = false;
                  lIsOutsideRangeDay = true;
                }
              }
              if (!lIsOutsideRangeDay)
              {
                lCssClass = "";
                // A non-breaking space keeps the blank cell from collapsing in the browser.
                lDayNumberText = "&nbsp;";
                lInsertLabel = false;
                lUseFormatting = false;
              }
            } 
            // If we are hiding other month days instead of continuing their numbers.
            else if (lMonth != lShownMonth && ! fShowOtherMonthDays)
            {
              lCssClass = DayCssClass;
              lSetBackground = false;
              lDayNumberText = "&nbsp;";
              lInsertLabel = false;
              lUseFormatting = false;
            }

            if (lUseFormatting && ! lIsOutsideRangeDay)
            {
              // Compare the date against all Special Dates.
              if ( lSpecialDatesList != null && 
                   (! lCellClassFinished) &&
                   ( ! lCollapseRow ) )
              {
                // SequentialSearch is called in ascending date order after InitSequentialSearch
                // for each table, so dates must be visited in order.
                lFeaturedSpecialDate = lSpecialDatesList.SequentialSearch(lFirstDate, false);
                if (lFeaturedSpecialDate != null)
                {
                  // An unselectable special date still gets its styling, but it gets no click
                  // link.
                  if (lFeaturedSpecialDate.Selectable == SelectableState.Unselectable)
                    lInsertLabel = false;

                  // In multi-month views, special-date formatting is applied to other-month days
                  // only when MultiMonthFullSpecialDateFormatting is set.
                  if ( lShowCssOnlyOnRealMonths  || MultiMonthFullSpecialDateFormatting )
                  {
                    lCell.ToolTip = lFeaturedSpecialDate.Label;

                    // set the HTML formatting
                    string lFeaturedHTML =  DayCellFormatter.GetHTMLFormatting(lSpecialDatesList, lFeaturedSpecialDate, lFirstDate);

                    if (lFeaturedHTML.Length > 0)
                      lDayFormatting = lFeaturedHTML;

                    // use the CSS class featured in the Special Date.
                    lCssClass = this.fDESPage.StyleSheetManager.PrepCssClassForBrowser(lDisplayMonth == lShownMonth ? lSpecialDatesList.GetCssClass(lFeaturedSpecialDate) : lSpecialDatesList.GetOtherMonthCssClass(lFeaturedSpecialDate), this);

                    if (lCssClass.Length > 0 )
                      lSetBackground = this.WeekendBackgroundOnSpecialCell;
                  }
                }
              } // end of if date is in special dates collection

              // When no Special Date supplied a CSS class, use the normal class.
              if (lCssClass.Length == 0)
              {
                if (lMonth != lShownMonth)
                {
                  lCssClass = this.OtherMonthDayCssClass;
                  lSetBackground = WeekendBackgroundOnOtherMonths;
                }
                else
                {
                  lCssClass = this.DayCssClass;
                  lSetBackground = true;
                }
              }
              else
                lHasEntireCellCSS = true;

              // Apply SpecialCssClass and TodayCssClass unless a Special Date
              // supplied the CSS class of the cell.
              if ( lShowCssOnlyOnRealMonths && ! lHasEntireCellCSS)
              {
                // SpecialDate's CssClass
                // If there is a special date day already formatted with a 
                // cssclass, then add our css class in front ( cust + SD ).
                // This makes the application of css compatible with 
                // inheritance.
                if (fSpecialCssClassPlus.Length > 0 &&
                        lSpecialDateTicks == lCurrDateTicks)
                {
                  // When a special dates list is connected, the special class is merged here only
                  // if it holds more than one class name.
                  if (lSpecialDatesList == null ||
                      fSpecialCssClassPlus.IndexOf(" ") > -1 )
                  {
                    lCssClass = StyleSheetManager.MergeOrOverrideCss(lCssClass, fSpecialCssClassPlus);
                    lSetBackground = this.WeekendBackgroundOnSpecialCell;
                  }
                } // end of special date cell

                // Indicate that it is the current date by applying the 
                // TodayCssClass
                if (fTodayCssClassPlus.Length > 0 &&
                        lCurrDateTicks == lTodayTicks)
                {
                  // The same rule applies to TodayCssClass: it is merged only with no special
                  // dates list, or when it holds several class names.
                  if ( lSpecialDatesList==null || 
                       fTodayCssClassPlus.IndexOf(" ") > -1 )
                  {
                    lCssClass = StyleSheetManager.MergeOrOverrideCss(lCssClass, fTodayCssClassPlus);
                    lSetBackground = this.WeekendBackgroundOnTodayCell;
                  }
                } // end of current date cell
              }

              // Indicate the currently Selected day
              if (lShowCssOnlyOnRealMonths  ) 
              { 
                if (lIsSelectedDate) 
                {
                    lCssClass =  StyleSheetManager.MergeOrOverrideCss(lCssClass, fSelectedCssClassPlus);
                    lSetBackground = this.WeekendBackgroundOnSelectedCell ;
                    // Only the last selected cell seen across all tables is kept. It is stored at
                    // the end of this method for a second call.
                    lSelectedCIdLocal = lCell.ID;
                }
              }

              lCell.CssClass = lCssClass;
              // A tooltip set from a special date entry takes priority over the SpecialDate and
              // today command names.
              if (lCell.ToolTip.Length == 0)
              {
                if (lCurrDateTicks == lSpecialDateTicks)
                  lCell.ToolTip = GetLookedUpSpecialCommandName();
                else if (lCurrDateTicks == lTodayTicks)
                  lCell.ToolTip = GetLookedUpTodayCommandName();
              }

              // if the day is in one of the two weekend cells, apply the weekend background color
              if (lSetBackground)
              {
                if (! this.WeekendBackground.IsEmpty)
                {
                  // Only the two weekend columns get WeekendBackground, and only when the cell's
                  // styling path allowed a background.
                  if (lTrailingCalCellsStart == i || lTrailingCalCellsEnd == i)
                    lCell.BackColor = this.WeekendBackground;
                }
              }
            } // all entire cell items MinDate, MaxDate, AND month range.

            if (!lUseFormatting)
            {
              lDayFormatting = "";
              lCell.ToolTip = "";
            }

            // Now output date numbers into cells
            LiteralControl lLbl = (LiteralControl) lCell.Controls[0];
            if (! lClientScriptsOn )
            {
              if (lInsertLabel)
              {
                // The postback argument is year-month-day, built from the cell's own month and
                // year so that other-month cells post their real date. The day part is the
                // displayed text, which may carry a leading zero.
                string lPostBackArg = lYear.ToString() + "-" + lMonth.ToString() + "-" + lDayNumberText;
                lDayNumberText = "<a style='text-decoration:none;' href=\"" + Page.ClientScript.GetPostBackClientHyperlink(this, lPostBackArg) + "\">" + lDayNumberText + "</a>";
                lCell.Attributes["onclick"] = Page.ClientScript.GetPostBackEventReference(this, lPostBackArg);
              }
            }

            // determine the custom HTML formatting.
            if (lDayFormatting.Length == 0)
              lLbl.Text = lDayNumberText;
            else
            {
              // use try/catch in case { or } are placed in the formatting (with no index number)
              try
              {
                lLbl.Text = lDayFormatting.Replace("{0}", lDayNumberText).Trim();
              }
              catch (Exception)
              {
                lLbl.Text = lDayNumberText;
              }
            }

            // Runat='server' With ClientScripts ON -> we insert the HTML and formatting client side.
            // Runat='server' With ClientScripts OFF -> we rely completely upon this code to set the
            //        formatting that client-side script would have done for us. 
            //        We don't set the formatting on the Day Header through code since it is always
            //        textual and we can surround text with ASP.Net controls.
            if (!lClientScriptsOn)
            {
              // Borders are set here only when client script is off. With script on, the client
              // side draws them.
              if (lDayCellBorderSidesLocal != DayCellBorderSides.None)
              {
                // Clearing removes styles from earlier settings, so border styles from a previous
                // month do not carry over to this cell.
                lCell.Style.Clear(); // remove any styles loaded from settings.
                // Set the Bordering Values
                short lBorderCode = 0;
                if (lCellClassFinished)
                  lBorderCode = 14;
                else if (lCollapseRow)
                  lBorderCode = 13;
                else if (!lInsertLabel)
                  lBorderCode = 12;
                else if (lCurrDateTicks == lTodayTicks)
                  lBorderCode = 2;
                else if (lDisplayMonth > lShownMonth)
                  lBorderCode = 11;
                else if (lDisplayMonth < lShownMonth)
                  lBorderCode = cDefaultCharWidthInDayHeader;
                else if (i == lTrailingCalCellsStart || i == lTrailingCalCellsEnd)
                  lBorderCode = 1;

                // With cell spacing, each formatted cell is separate and needs all four borders.
                if (lCellSpacingOn)
                {
                  if (lUseFormatting)
                  {
                    lCell.Style.Add("border-left-width", "1px");
                    lCell.Style.Add("border-left-style", "solid");
                    lCell.Style.Add("border-right-width", "1px");
                    lCell.Style.Add("border-right-style", "solid");
                    lCell.Style.Add("border-top-width", "1px");
                    lCell.Style.Add("border-top-style", "solid");
                    lCell.Style.Add("border-bottom-width", "1px");
                    lCell.Style.Add("border-bottom-style", "solid");
                  }
                }
                else
                {
                  // Without cell spacing, neighbouring cells share edges. Top and right borders
                  // are added only where no neighbour supplies them: the top on the first row or
                  // after a break, the right on the last column or at MaxDate.
                  if (lBorderCode < 12 || lIsOutsideRangeDay || (!lUseFormatting && lHorizontalsOnly) )
                  {
                    if (!lUseFormatting && lCell.CssClass.Length == 0 )
                      lCell.CssClass = this.OutsideRangeCssClass;
                    if (lDayCellBorderSidesLocal != DayCellBorderSides.Vertical)
                    {
                      lCell.Style.Add("border-bottom-width", "1px");
                      lCell.Style.Add("border-bottom-style", "solid");
                      if (! lPutBreakBefore[i] || j == 0)
                      {
                        lCell.Style.Add("border-top-width", "1px");
                        lCell.Style.Add("border-top-style", "solid");
                      }

                    }
                    if (lDayCellBorderSidesLocal != DayCellBorderSides.Horizontal)
                    {
                      lCell.Style.Add("border-left-width", "1px");
                      lCell.Style.Add("border-left-style", "solid");
                      if (i == 6 || lCurrDateTicks == lMaxTicks)
                      {
                        lCell.Style.Add("border-right-width", "1px");
                        lCell.Style.Add("border-right-style", "solid");
                      }
                    }
                    // Record that the cell below in this column must not draw its top border,
                    // because this cell already drew the bottom.
                    lPutBreakBefore[i] = true;
                  }
                  else if (lDisplayMonth < lShownMonth)
                    lPutBreakBefore[i] = false;
                  else if (lPutBreakBefore[i] && lDisplayMonth >= lShownMonth)
                  {
                    if (lDayCellBorderSidesLocal != DayCellBorderSides.Horizontal && i > 0 && lPutBreakBefore[i - 1])
                    {
                      // should be safe, since Breaking before the day cell says that the day before has been in a month shown or collapsable.
                      lCell.Style.Add("border-left-width", "1px");
                      lCell.Style.Add("border-left-style", "solid");
                    }
                    
                    // After the first bordered cell, all columns reset so the flags do not leak
                    // into later rows.
                    for (int jj = 0; jj < 7; jj++)
                      lPutBreakBefore[jj] = false; // reset for next selected day in case its wrong.
                  }

                } // draw cell borders since there is no cell spacing
              } // determine if we are to draw cell borders
            } // use 100% IIS method or JS method to draw and hide borders

            // hide weekend cells if ShowWeekendDays is false
            if ( !this.fShowWeekendDays )
            {
              // hide the first and last cells of a week
              if (i == lTrailingCalCellsStart || i == lTrailingCalCellsEnd)
              {
                lCell.Style.Add("visibility", "hidden");
                lCell.Style.Add("display", "none");
              }
            } // end of hide weekend cells with ShowWeekendDays is false

            // The month, year and day follow the running date. When the date wraps to day 1, the
            // display month advances, so later cells are treated as next-month days.
            lFirstDate = lFirstDate.AddDays(1);
            lCurrDateTicks = lFirstDate.Ticks;

            // When month is at the end, switch the rows
            lMonth = lFirstDate.Month;
            lYear = lFirstDate.Year;
            lDay = lFirstDate.Day;
            if (lDay == 1)
              lDisplayMonth ++;
          } // end of 7 days in a week
        } // end of 6 week rows

        // Only the first table sets the main header. FillInMonthHeader itself adds the last month
        // of a multi-month view.
        if (lMultiViewCntr == 0)
          FillInMonthHeader(lShownYear, lShownMonth);

        // setup headers for MultiMonth so they only show the month name
        if ( this.fMultiMonthViewHeaders.Count > 0)
          FillInMultiMonthHeader(lMultiViewCntr, lShownYear, lShownMonth);

        // Only enter the following block for tables whose Day Header rows are visible
        TableRow row = lTable.Rows[0];
        if (row.Visible)
        {
          // Fill in the Day Header
          AddControlsToDayOfWeekHeader(row, lShownYear, lShownMonth, lMultiViewCntr);

        } // end of visible row block:  Used with lDayHeaderVisible

        // increase month counter so we can use a different setting when a 
        // WeekRows table is finished displaying its dates
        lMultiViewCntr++;
        lTable.Width = lFullWith;

        // Advance the displayed month/year by one. This way we can test against it.
        // It starts at the current month shown. Thus, Current + 1.
        lShownMonth++;
        if (lShownMonth > 12)
        {
          lShownYear++;
          lShownMonth = 1;
        }
        // Reset the running month and year to the next table's month, because the loop left them
        // on the last grid cell.
        lMonth = lShownMonth;
        lYear = lShownYear;
      } // end of for each WeekRows table

      // setup the current date field, only for AVS Rich Client and ASP.Net HTML4.0
      if ( fInDesignModeB || ! lClientScriptsOn)
      {
        if (this.fCurrentDateLabel != null)
          this.fCurrentDateLabel.Text = this.MakeCurrentDateFieldLabel();
      }

      // set the width of each label to 100% so they take up whatever space was left over
      fHeaderTable1.Width = lFullWith;
      fHeaderTable2.Width = lFullWith;
      fHeaderTable3.Width = lFullWith;
      fFooterTable1.Width = lFullWith;
      fFooterTable2.Width = lFullWith;
      fFooterTable3.Width = lFullWith;
      fHeaderContainer.Width = lFullWith;
      fFooterContainer.Width = lFullWith;

      // save for a second call to this method
      fSelCIdFromFillInMonth = lSelectedCIdLocal;
    } // end function FillInMonth


    /// <summary>
    /// Fills the header's month and year labels for the month shown,
    /// including the last month when multiple months are shown.
    /// </summary>
    protected void FillInMonthHeader(int pYear, int pMonth)
    {
      string lMonthNameCombined = "";
      string lYearStr = pYear.ToString();
      DateTimeFormatInfo mInfo = this.fDESPage.CultureInfo.DateTimeFormat;

      if (this.fAbbreviatedMonths)
        lMonthNameCombined = mInfo.AbbreviatedMonthNames[pMonth - 1];
      else
        lMonthNameCombined = mInfo.MonthNames[pMonth - 1];

      // The number of months shown is rows times columns. Above 1, the header shows a range.
      int lMultiViewsCnt = fMultiMonthRowCount * fMultiMonthColumnCount;

      // if multiple views are on, compute the month/year in the last shown
      // month.
      string lMultiLastMonthNameCombined = "";
      string lMultiLastYearStr = "";
      if (lMultiViewsCnt > 1)
      {
        // The last month shown is the first month plus the count minus one. For example, month 11
        // with 4 views gives month 2 of the following year.
        DateTime lLastShownMonth = new DateTime(pYear, pMonth, 1).AddMonths(lMultiViewsCnt - 1);
        if (this.fAbbreviatedMonths)
          lMultiLastMonthNameCombined = mInfo.AbbreviatedMonthNames[lLastShownMonth.Month - 1];
        else
          lMultiLastMonthNameCombined = mInfo.MonthNames[lLastShownMonth.Month - 1];
        lMultiLastYearStr = lLastShownMonth.Year.ToString();
      }

      switch (this.ResolveShowYear())
      {
        case ShowYear.RightOfMonth:
          // merge Header1 & Header2 into 1 label
          lMonthNameCombined = lMonthNameCombined + " " + lYearStr;
          if (lMultiViewsCnt > 1)
            lMonthNameCombined = lMonthNameCombined + this.fMultipleMonthsSeparator + lMultiLastMonthNameCombined + " " + lMultiLastYearStr;

          break;
        case ShowYear.LeftOfMonth:
          // merge Header1 & Header2 into 1 label
          lMonthNameCombined = lYearStr + " " + lMonthNameCombined;
          if (lMultiViewsCnt > 1)
            lMonthNameCombined = lMonthNameCombined + this.fMultipleMonthsSeparator + lMultiLastYearStr + " " + lMultiLastMonthNameCombined;
          break;
        case ShowYear.BelowMonth:
          // put the year in the year label
          if (this.fHeaderYearLabel != null)
          {
            // In the year-below layout, both years appear only when the range crosses a year
            // boundary.
            if (lMultiViewsCnt > 1 && lMultiLastYearStr != lYearStr)
              this.fHeaderYearLabel.Text = lYearStr + this.fMultipleMonthsSeparator + lMultiLastYearStr;
            else
              this.fHeaderYearLabel.Text = lYearStr;
          }
          if (lMultiViewsCnt > 1)
            lMonthNameCombined = lMonthNameCombined + this.fMultipleMonthsSeparator + lMultiLastMonthNameCombined;

          break;
        case ShowYear.No:
          if (lMultiViewsCnt > 1)
            lMonthNameCombined = lMonthNameCombined + this.fMultipleMonthsSeparator + lMultiLastMonthNameCombined;

          break;
      } // end of switch( this.ShowYear )

      if (this.fHeaderMonthLabel != null)
        this.fHeaderMonthLabel.Text = lMonthNameCombined;

  } // end of function FillInMonthHeader

  /// <summary>
  /// Creates and hooks up the controls that are used to display the Multimonth header
  /// values.
  /// </summary>
  /// <param name="pMonthView" ></param>
  /// <returns></returns>
    protected virtual Control CreateMultiMonthHeader( int pMonthView ) {
      
      // Create id for the container and the label.
      string lID = pMonthView == 0 ? this.ID : (this.ID + cMonthViewIDModifier + pMonthView.ToString());
      
      // Create the container as a <DIV> element using the Panel widget
      Panel lPanel = new Panel();
      lPanel.ID = lID + "_MMVP";
      this.fMultiMonthViewHeaders.Add(lPanel);
      
      // Create a <SPAN> element using the Label widget
      Label lLabel = new Label();
      lLabel.ID = lID + "_MMVL";
      lPanel.Controls.Add(lLabel);
          
      return lPanel;
    }

    /// <summary>
    /// Sets up the multiple month headers with generic properites.
    /// </summary>
    protected virtual void SetupMultiMonthHeaders()
    {
      foreach (Panel lCtrl in fMultiMonthViewHeaders)
      {
        lCtrl.CssClass = MultiMonthHeaderCssClass;
        lCtrl.HorizontalAlign = MultiMonthHeaderHorizontalAlign;
        lCtrl.Width = new Unit(100, UnitType.Percentage);
        
        lCtrl.Font.MergeWith(this.Font);
        if (!this.ForeColor.IsEmpty)
          lCtrl.ForeColor = ForeColor;
      }
    }

    /// <summary>
    /// Fills in the multiple month header.
    /// </summary>
    /// <param name="pMonthView" ></param>
    /// <param name="pYear" ></param>
    /// <param name="pMonth"></param>
    protected virtual void FillInMultiMonthHeader(int pMonthView, int pYear, int pMonth)
    {
      if (this.MultiMonthTitleFormat != MultiMonthTitleFormat.None)
      {
        if (fMultiMonthViewHeaders.Count >= pMonthView)
        {
          Panel lPanel = (Panel)fMultiMonthViewHeaders[pMonthView];
          string lDate = "";
          switch (this.MultiMonthTitleFormat)
          {
            case MultiMonthTitleFormat.AbbrMonthOnly:
            case MultiMonthTitleFormat.Abbreviated:
              lDate = fDESPage.CultureInfo.DateTimeFormat.AbbreviatedMonthNames[pMonth - 1];
              break;
            case MultiMonthTitleFormat.MonthOnly:
            case MultiMonthTitleFormat.Full:
              lDate = fDESPage.CultureInfo.DateTimeFormat.MonthNames[pMonth - 1];
              break;
          }
          switch (this.MultiMonthTitleFormat)
          {
            case MultiMonthTitleFormat.Abbreviated:
            case MultiMonthTitleFormat.Full:
              if (ResolveShowYear() == ShowYear.LeftOfMonth)
                lDate = pYear.ToString() + " " + lDate;
              else
                lDate = lDate + " " + pYear.ToString();
              break;
          } // end of multi views show the year setting

          Label lLbl = (Label)lPanel.Controls[0];

          lLbl.Text = lDate;
        }
      } // end of render it
    } // end of function FillInMultiMonthHeader

    protected string ConvertDateToCurrentDateFormat(System.DateTime pDate)
    {
      return pDate.ToString(ClientSideCultureInfo.GetDateFormatPattern(this.CurrentDateFormat, this.fDESPage.CultureInfo.DateTimeFormat));
    }

    protected override void RenderHiddenFields(HtmlTextWriter pWriter)
    {
      ConvertPropertyToFormField(pWriter);
    }

    public override void RenderPopupControls(HtmlTextWriter pWriter, bool pNeedPreRender)
    {
      if( fContextMenu.Visible ) 
        fContextMenu.RenderControl(pWriter);
      
      fPopupMonthYearPicker.RenderPopupControl(pWriter);
      
      if (this.fExpandedDateFormatPopup != null)
        fExpandedDateFormatPopup.RenderControl(pWriter);
    }

    /// <summary>
    /// Returns the script for the callback recorded by RaiseCallbackEvent.
    /// </summary>
    /// <returns ></returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public string GetCallbackResult()
    {
      string lEventArg = this.fCallbackArgument;
      // The format is "sdmc|year|month": index 1 is the year and index 2 is the month.
      string[] lCmds = lEventArg.Split('|');

      // process "sdmc" - a month changed callback
      if (lCmds[0] == "sdmc")
      {
        // Update Panels will not load the property connection.
        // Make sure the connect has this control serving it.
        if (this is NestedCalendar)
        {
          // After a partial-page update the nested calendar has no connection of its own. It
          // borrows the special dates of the DateTextBox two levels up.
          this.SpecialDatesConnection.ControlInstance = ((DateTextBox)this.Parent.Parent).SpecialDatesConnection.ControlInstance;
        }
        SpecialDates lSpecialDatesList = (SpecialDates)this.SpecialDatesConnection.ControlInstance;
        if (lSpecialDatesList == null) return "";


        // sdmc|<year>|<month>
        // The year & month viewed.
        this.fLastMonthViewed = Convert.ToInt16(lCmds[2]);
        this.fLastYearViewed = Convert.ToInt16(lCmds[1]);

        // The events are forced, and special dates are kept so the cache can answer. The month
        // actually viewed may differ from the one requested, so it is echoed back to the client.
        this.InvokeMonthViewChanged(true, false);

        // We must output the current month & year, since we don't always change to a requested
        // month with a month changed callback.
        StringBuilder lSb = new StringBuilder();  

        DateTime lCurrentViewDate = this.CurrentMonthViewed;
        lSb.Append("window.gCUD_MonthShown=" );
        lSb.Append( lCurrentViewDate.Month.ToString() );
        lSb.Append(";");
        lSb.Append("window.gCUD_YearShown=" );
        lSb.Append( lCurrentViewDate.Year.ToString() );
        lSb.Append(";");

        lSb.Append("var vSDO=");
        lSb.Append( lSpecialDatesList.GetCallbackScript() );
        return lSb.ToString();

      }
      return "";

    } // end of function GetCallbackResult

    /// <summary>
    /// Records the arg from JS
    /// </summary>
    /// <param name="pEventArgument" ></param>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void RaiseCallbackEvent(string pEventArgument)
    {
      // The argument is only stored here. GetCallbackResult does the work later in the callback.
      this.fCallbackArgument = pEventArgument;
    }

    public virtual ExpandedPropertiesEditorForm.ControlDescription GetExpandedPropertiesDescription()
    {
      ExpandedPropertiesEditorForm.ControlDescription lControlDescriptor = new ExpandedPropertiesEditorForm.ControlDescription("Calendar", "Calendar_Icon");
      bool lShowChildren = true;

      //  don't show the children in the AVS, because we control their settings
      // in the ConnectedDateEdit for the New UI
      if (ExpandedPropertiesEditorForm.GetCurrentFormMainObject() is AnniversaryTextBox)
      {
        lShowChildren = false;
      }

      if (lShowChildren)
      {
        lControlDescriptor.AddChildProperty("PopupMonthYearPicker", this.PopupMonthYearPicker);
      }
      if (ProductLicensing.InteractivePagesFound)
        lControlDescriptor.AddChildProperty("ContextMenu", this.ContextMenu);
      return lControlDescriptor;
    }

    /// <summary>
    /// Invoked by OnPreRender for all controls prior to ManageScripts.
    /// </summary>
    public override void PreLoadForAJAX()
    {
      base.PreLoadForAJAX();
      AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.Calendars);
    }
  } // end of class BaseCalendar
} // end of namespace GarlaNia.DES
