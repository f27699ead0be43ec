/*
 * Builds the server-side markup for a calendar's header, day-name row, week rows and footer as
 * nested ASP.NET Table controls. SetupHeader lays out up to three header tables through
 * CreateHeaderRow and AddCmdCell, which share ref variables for the button cells, so each
 * navigation, close or help button gets exactly one cell in the first header row whose placement
 * matches. SetupDayHeader and SetupWeekRows then style the per-month tables held in
 * fWeekRowsTables and fDayHeaders, which share one index per displayed month. SetupCommandsArea
 * and SetupFooter fill fFooterContainer, and both of them set that container's visibility.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GarlaNia.DES;

namespace GarlaNia.DES {
    /// <summary>
    /// BaseCalendar is the base control class that implements the functionality common to 
    /// Popup and Inline Calendar controls
    /// </summary>
    public abstract partial class BaseCalendar : BasePopupPanel, IPostBackEventHandler, IRenderAtDesignTime, IExpandedPropertiesEditor, IMouseOverEffect, IClientSideCreatesHTML, ICallbackEventHandler {
        /// <summary>
        /// Styles every row of every month table that is not that table's day-header row. It
        /// returns at once unless fServerSideHTML is set. Each row has eight cells: cell 0 is the
        /// week-number column and cells 1 to 7 are the days. Values that are the same for every
        /// cell are worked out once, before the loops.
        /// </summary>
        protected virtual void SetupWeekRows() {
            if (!fServerSideHTML)
                return;
            short FirstDayOfWeekPos = this.GetFirstDayOfWeekPos();

            // Mouse-over and spacing flags are computed once and passed to
            // SetupDayCellForClientSide for every day cell.
            bool MouseOverCssClass = (CanOutputClientSideScripts() && MouseOverBordersCssClass.Length > 0);
            bool AddSpacing = (WeekRowsCellSpacing != 0);

            Unit wUnit = Unit.Empty;
            if (fWeekRowCellHeight.Length > 0) 
                wUnit = new Unit(WeekRowCellHeight);

            Unit UnitWidth = new Unit((double)DayCellWidth, UnitType.Pixel);
            string wDayWidth = UnitWidth.ToString(); // used for max-width and min-width
            string CssClass = WeekRowsCssClass;
            string WeekNumberCssClass = this.WeekNumberCssClass;
            Unit WeekNumberUnit = new Unit((double)this.fWeekNumberCellWidth, UnitType.Pixel);

            // TableCounter is the position of the month table. It indexes fDayHeaders and offsets
            // the tab index and the ID prefix.
            short TableCounter = 0;
            foreach(Table wTable in this.fWeekRowsTables) {
                // The first month keeps the plain control ID, and later months append
                // cMonthViewIDModifier plus the counter. This keeps the week-number label IDs
                // unique across multi-month grids.
                string wCalendarIDLookup = (TableCounter == 0) ? ID : this.ID + cMonthViewIDModifier + TableCounter;
                
                wTable.CssClass = CssClass;
                // Tab indexes run one per month from TabIndex. For example, TabIndex 3 with three
                // months gives 3, 4 and 5.
                if (this.KeyboardControl || !this.fInDesignModeB)
                    wTable.Attributes.Add("tabindex", (this.TabIndex + TableCounter).ToString());
                if (this.ShowGridLines)
                    wTable.GridLines = GridLines.Both;
                wTable.CellSpacing = this.WeekRowsCellSpacing;
                wTable.CellPadding = this.WeekRowsCellPadding;

                // Counts only the data rows of this table, starting at 0. It is a row position,
                // not a calendar week number.
                short wWeekNumber = 0;
                foreach(TableRow wRow in wTable.Rows) {
                    // The object cast forces a reference comparison, so only this month's own
                    // day-header row is skipped and no week styling is applied to it.
                    if ((object)wRow == this.fDayHeaders[TableCounter])
                        continue;

                    if (fWeekRowCellHeight.Length > 0) 
                        wRow.Height = wUnit;

                    // The week-number cell gets an empty Label whose ID ends in "_WN" plus the row
                    // position. For example, row 2 of the first month becomes ID + "_WN2".
                    if (this.ShowWeekNumberColumn()) {
                        TableCell wWeekCell = wRow.Cells[0];
                        wWeekCell.Visible = true;
                        wWeekCell.CssClass = WeekNumberCssClass;
                        wWeekCell.HorizontalAlign = this.fWeekNumberHorizontalAlign;
                        wWeekCell.Width = WeekNumberUnit;
                        wWeekCell.Style.Add("max-width", WeekNumberUnit.ToString());
                        wWeekCell.Style.Add("min-width", WeekNumberUnit.ToString());
                        Label wWeekLabel = new Label();
                        wWeekLabel.ID = wCalendarIDLookup + "_WN" + wWeekNumber.ToString();
                        wWeekCell.Controls.Add(wWeekLabel);
                    }

                    // Day cells start at index 1 because cell 0 is always the week-number slot,
                    // even when that column is not shown.
                    for (short wCounter = 0; wCounter < 7; wCounter++) {
                        TableCell wCell = wRow.Cells[wCounter + 1];
                        wCell.HorizontalAlign = fDayHorizontalAlign;
                        wCell.VerticalAlign = fDayVerticalAlign;
                        if (!UnitWidth.IsEmpty) {
                            wCell.Width = UnitWidth;
                            // The max-width and min-width styles go only on the first data row's
                            // cells, and every other row gets just the Width attribute.
                            if (wWeekNumber == 0) {
                                wCell.Style.Add("max-width", wDayWidth);
                                wCell.Style.Add("min-width", wDayWidth);
                            }
                        }
                        // Client-side wiring for a cell is skipped in design mode and when client
                        // scripts cannot be output.
                        if (!fInDesignModeB && CanOutputClientSideScripts())
                            SetupDayCellForClientSide(wCell, wWeekNumber, wCounter, TableCounter, MouseOverCssClass, AddSpacing);
                    }
                    wWeekNumber++;
                }
                TableCounter++;
            }
        }


        /// <summary>
        /// Fills each month's day-header row with localized day names in first-day-of-week order.
        /// It optionally adds a week-number title cell and hides the two weekend columns. It does
        /// nothing unless server-side HTML is on and ShowDayHeader is true.
        /// </summary>
        protected virtual void SetupDayHeader() {
            if (this.fServerSideHTML && ShowDayHeader) {
                Unit dayUnit = new Unit((double)DayCellWidth, UnitType.Pixel);
                string wDayWidth = dayUnit.ToString(); // used for max-width and min-width
                // An empty title becomes a non-breaking space so the header cell still renders.
                string wNumberTitle = GetLookedUpWeekNumberColTitle();
                if (wNumberTitle.Length == 0)
                    wNumberTitle = "&nbsp;";
                string wCssClass = DayHeaderCellCssClass;
                short wFirstDayOfWeekPos = this.GetFirstDayOfWeekPos();
                // These are column positions, not day indexes. With the first day at position 0
                // (Sunday in DateTimeFormatInfo order), columns 0 and 6 are the weekend. With
                // position 1 (Monday first), they become columns 6 and 5.
                short wFirstHiddenDay = 0;
                short wSecondHiddenDay = 6;
                if (wFirstDayOfWeekPos != 0) {
                    wFirstHiddenDay = (short)(7 - wFirstDayOfWeekPos);
                    wSecondHiddenDay = (short)(6 - wFirstDayOfWeekPos);
                }
                
                foreach (TableRow wRow in this.fDayHeaders) {
                    wRow.Visible = true;
                    TableCell wCell;
                    if (this.ShowWeekNumberColumn()) {
                        wCell = wRow.Cells[0];
                        if (ShowWeekNumbers)
                            wCell.Controls.Add(new LiteralControl(wNumberTitle));
                        wCell.CssClass = wCssClass;
                        wCell.Width = new Unit((double)this.WeekNumberCellWidth, UnitType.Pixel);
                        wCell.Style.Add("max-width", wCell.Width.ToString());
                        wCell.Style.Add("min-width", wCell.Width.ToString());

                        wCell.HorizontalAlign = this.fWeekNumberHorizontalAlign;
                        wCell.VerticalAlign = this.fDayHeaderVerticalAlign;
                        wCell.Visible = true;
                    }

                    System.Globalization.DateTimeFormatInfo wDateTimeFormatInfo = fDESPage.CultureInfo.DateTimeFormat;
                    for (int wDay = 0; wDay < 7; wDay++) {
                        // Rotates the column into DateTimeFormatInfo's Sunday-based arrays. With
                        // first day 1, column 5 maps to index 6 (Saturday) and column 6 wraps to
                        // index 0 (Sunday).
                        int wArrayIndex = (wDay + wFirstDayOfWeekPos) % 7;

                        string wName = "";
                        switch (this.DayNameFormat) {
                            case DayNameFormat.FirstLetter:
                                wName = wDateTimeFormatInfo.DayNames[wArrayIndex].Substring(0, 1);
                                break;
                            case DayNameFormat.FirstTwoLetters:
                                wName = wDateTimeFormatInfo.DayNames[wArrayIndex].Substring(0, 2);
                                break;
                            case DayNameFormat.Full:
                                wName = wDateTimeFormatInfo.DayNames[wArrayIndex];
                                break;
                            case DayNameFormat.Short:
                                wName = wDateTimeFormatInfo.AbbreviatedDayNames[wArrayIndex];
                                break;
                        }
                        wCell = wRow.Cells[wDay + 1];
                        wCell.Controls.Add(new LiteralControl(wName));
                        wCell.CssClass = wCssClass;
                        wCell.VerticalAlign = this.fDayHeaderVerticalAlign;
                        wCell.HorizontalAlign = this.fDayHeaderHorizontalAlign;
                        wCell.Width = dayUnit;
                        wCell.Style.Add("max-width", wDayWidth);
                        wCell.Style.Add("min-width", wDayWidth);
                        // Weekend header cells are removed from layout with display:none rather
                        // than left out, so the eight-cell structure stays the same.
                        if (!this.fShowWeekendDays) {
                            if (wDay == wFirstHiddenDay || wDay == wSecondHiddenDay) {
                                wCell.Style.Add("visibility", "hidden");
                                wCell.Style.Add("display", "none");
                            }
                        }
                    }
                    wRow.CssClass = DayHeaderCssClass;
                    if (this.DayHeaderHeight != "")
                        wRow.Height = new Unit(this.DayHeaderHeight);
                }
            }
        }

        /// <summary>
        /// Builds the header in three stacked tables: above the month, next to the month, and below
        /// the month. The middle one is always created. The ref cell variables start null and are
        /// filled by whichever row places each button. The buttons are configured only after all
        /// rows exist, and row heights and CSS classes are applied last.
        /// </summary>
        protected virtual void SetupHeader() {
            if (!ShowHeader)
                return;
            fHeaderContainer.Visible = true;

            TableCell PrevCell = null;
            TableCell NextCell = null;
            TableCell JumpBackCell = null;
            TableCell JumpFwdCell = null;
            TableCell CloseCell = null;
            TableCell HelpCell = null;

            // The help button is treated as unplaced whenever the context menu is not supported,
            // so it neither forces a header row nor gets configured.
            HeaderButtonHorzPlacement wHelpButtonHorz = HelpButtonHorzPlacement;
            if (!SupportsContextMenu())
                wHelpButtonHorz = HeaderButtonHorzPlacement.None;
            
            // The above-month row is created only if some button is placed there with a horizontal
            // placement other than None. The close button only counts when the parent is a
            // BasePopupToggle.
            if (this.IncrementalButtonVertPlacement == HeaderButtonVertPlacement.AboveMonth && this.IncrementalButtonHorzPlacement != HeaderButtonHorzPlacement.None
                    || this.JumpButtonVertPlacement == HeaderButtonVertPlacement.AboveMonth && this.JumpButtonHorzPlacement != HeaderButtonHorzPlacement.None
                    || (this.Parent is BasePopupToggle && this.CloseButtonVertPlacement == HeaderButtonVertPlacement.AboveMonth && this.CloseButtonHorzPlacement != HeaderButtonHorzPlacement.None)
                    || (this.HelpButtonVertPlacement == HeaderButtonVertPlacement.AboveMonth && wHelpButtonHorz != HeaderButtonHorzPlacement.None)) {

                // The above-month row's centre cell has no label, so it gets a non-breaking space
                // as filler.
                TableCell wCell = CreateHeaderRow(this.fHeaderTable1, HeaderButtonVertPlacement.AboveMonth, ref PrevCell, ref NextCell, ref JumpBackCell, ref JumpFwdCell, ref CloseCell, ref HelpCell);
                wCell.Controls.Add(new LiteralControl("&nbsp;"));
            }

 
            // The centre cell of the always-present middle row carries the month/year label.
            TableCell MonthCell = CreateHeaderRow(this.fHeaderTable2, HeaderButtonVertPlacement.NextToMonth, ref PrevCell, ref NextCell, ref JumpBackCell, ref JumpFwdCell, ref CloseCell, ref HelpCell);

            AddMonthYearCell(MonthCell, "_MonthYearLabel");

            // The below-month row is needed either for a separate year label or for any button
            // placed below the month.
            if (this.ShowYear == ShowYear.BelowMonth
                    || (this.IncrementalButtonVertPlacement == HeaderButtonVertPlacement.BelowMonth && this.IncrementalButtonHorzPlacement != HeaderButtonHorzPlacement.None)
                    || (this.JumpButtonVertPlacement == HeaderButtonVertPlacement.BelowMonth && this.JumpButtonHorzPlacement != HeaderButtonHorzPlacement.None)
                    || (this.Parent is BasePopupToggle && this.CloseButtonVertPlacement == HeaderButtonVertPlacement.BelowMonth && this.CloseButtonHorzPlacement != HeaderButtonHorzPlacement.None)
                    || (this.HelpButtonVertPlacement == HeaderButtonVertPlacement.BelowMonth && wHelpButtonHorz != HeaderButtonHorzPlacement.None)) {
                TableCell wCell = CreateHeaderRow(this.fHeaderTable3, HeaderButtonVertPlacement.BelowMonth, ref PrevCell, ref NextCell, ref JumpBackCell, ref JumpFwdCell, ref CloseCell, ref HelpCell);
                if (this.ShowYear == ShowYear.BelowMonth) {
                    AddMonthYearCell(wCell, "_YearLabel");
                } else
                    wCell.Controls.Add(new LiteralControl("&nbsp;"));
            }

            

            // Jump buttons move by JumpBy months, negated for the backward button.
            ApplyMonthChangeButtonProperties(JumpBackCell, JumpButtonCssClass, GetLookedUpJumpBackCommandName(), 
                GetLookedUpJumpBackButtonText(), this.JumpBackButtonImageUrl, PrepToolTip(
                        GetLookedUpJumpBackButtonToolTip(), GetLookedUpJumpBackCommandKeys()),
                        -1*JumpBy, "_JumpBack", HorizontalAlign.Center);
            ApplyMonthChangeButtonProperties(JumpFwdCell, JumpButtonCssClass, GetLookedUpJumpForwardCommandName(), 
                GetLookedUpJumpForwardButtonText(), this.JumpForwardButtonImageUrl, PrepToolTip(
                    GetLookedUpJumpForwardButtonToolTip(), GetLookedUpJumpForwardCommandKeys()),
                JumpBy, "_JumpForward", HorizontalAlign.Center);


            // Prev and next move by a whole grid of months. For example, a 2-row by 3-column
            // multi-month view steps 6 months at a time.
            int wGridSize = this.fMultiMonthRowCount*this.fMultiMonthColumnCount;

            ApplyMonthChangeButtonProperties(PrevCell, IncrementalButtonCssClass, 
                GetLookedUpPrevMonthCommandName(), GetLookedUpPrevMonthButtonText(), 
                this.PrevMonthButtonImageUrl, PrepToolTip(GetLookedUpPrevMonthButtonToolTip(), 
                    GetLookedUpPrevMonthCommandKeys()), -1*wGridSize, "_PrevMonth", HorizontalAlign.Center);
            ApplyMonthChangeButtonProperties(NextCell, IncrementalButtonCssClass, 
                GetLookedUpNextMonthCommandName(), GetLookedUpNextMonthButtonText(), 
                this.NextMonthButtonImageUrl, PrepToolTip(GetLookedUpNextMonthButtonToolTip(), 
                GetLookedUpNextMonthCommandKeys()), wGridSize, "_NextMonth", HorizontalAlign.Center);
            // Help is configured only when it could have been placed. The CSS class is run through
            // PrepCssClassForBrowser first.
            if (wHelpButtonHorz != HeaderButtonHorzPlacement.None)
                ApplyButtonProperties(HelpCell, fDESPage.StyleSheetManager.PrepCssClassForBrowser(HelpButtonCssClass, this), 
                    GetLookedUpHelpCommandName(), 
                    GetLookedUpHelpButtonText(), this.HelpButtonImageUrl, PrepToolTip(
                    GetLookedUpHelpButtonToolTip(), GetLookedUpHelpCommandKeys()), "_Help", HorizontalAlign.Center, "");
            // The close button always gets the client-side DES_ClosePopup call as its script.
            ApplyButtonProperties(CloseCell, fDESPage.StyleSheetManager.PrepCssClassForBrowser(CloseButtonCssClass, this), 
                GetLookedUpCloseCommandName(), 
                GetLookedUpCloseButtonText(), this.CloseButtonImageUrl, PrepToolTip(
                    GetLookedUpCloseButtonToolTip(), GetLookedUpCloseCommandKeys()), "_Close", 
                HorizontalAlign.Center, "javascript: DES_ClosePopup();");

            // All three header tables share the same height, padding, spacing and CSS class,
            // whether or not they were made visible.
            Unit wRowHeight = new Unit(this.HeaderRowHeight);

            fHeaderContainer.CssClass = HeaderCssClass;

            this.fHeaderTable1.CellPadding = 0;
            this.fHeaderTable1.CellSpacing = 0;
            this.fHeaderTable1.Height = wRowHeight;
            this.fHeaderTable1.CssClass = HeaderRowsCssClass;

            this.fHeaderTable2.CellPadding = 0;
            this.fHeaderTable2.CellSpacing = 0;
            this.fHeaderTable2.Height = wRowHeight;
            this.fHeaderTable2.CssClass = HeaderRowsCssClass;

            this.fHeaderTable3.CellPadding = 0;
            this.fHeaderTable3.CellSpacing = 0;
            this.fHeaderTable3.Height = wRowHeight;
            this.fHeaderTable3.CssClass = HeaderRowsCssClass;

            // The help popup on mouse-over is wired only at run time, and only when a help cell
            // was actually created.
            if (!fInDesignModeB) {
                if (HelpCell != null)
                    Globals.SetupPopupOnMouseOver(this, this.ContextMenu, HelpCell, 
                        this.HelpPopupOnMouseOver,this.HelpPopupOnMouseOverDelay);
            }
        }

        /// <summary>
        /// Appends one row to pTable for the given vertical placement and lays cells out left to
        /// right. The order is: close and help (left), an inset gap, the left-side jump and
        /// incremental buttons, the returned centre cell, the right-side buttons, a second inset
        /// gap, and help and close (right). Because AddCmdCell only fills a null ref, a button
        /// already placed in an earlier header row is never placed again.
        /// </summary>
        protected virtual TableCell CreateHeaderRow(Table pTable, 
            HeaderButtonVertPlacement pVertPlacement, ref TableCell pPrevCmd, ref TableCell pNextCmd, 
            ref TableCell pJumpBackCmd, ref TableCell pJumpFwdCmd, ref TableCell pCloseCmd, 
            ref TableCell pHelpCmd) {
            TableRow wTableRow = new TableRow();
            pTable.Rows.Add(wTableRow);
            pTable.Visible = true;
            // The table sits inside a container that starts hidden, so the grandparent has to be
            // shown as well.
            pTable.Parent.Parent.Visible = true; // table is embedded in a div within another table


            // Close cells are considered only for popups, that is when the parent is a
            // BasePopupToggle.
            if (this.Parent is BasePopupToggle)
                AddCmdCell(wTableRow, ref pCloseCmd, CloseButtonHorzPlacement, HeaderButtonHorzPlacement.Left, CloseButtonVertPlacement, pVertPlacement);


            if (this.SupportsContextMenu()) 
                AddCmdCell(wTableRow, ref pHelpCmd, this.HelpButtonHorzPlacement, HeaderButtonHorzPlacement.Left, HelpButtonVertPlacement, pVertPlacement);
            bool Visible = false;
            // The left inset is added before the commands so it sits outermost. Its visibility is
            // fixed later, once it is known whether any command landed on this side.
            TableCell wInsetCell = AddGapCell(wTableRow, true, HeaderButtonInset);

            // Surround jump buttons can wrap an incremental pair placed on one side. With
            // incremental Left, the left side becomes jump back, prev, next, jump forward. With
            // incremental Right, the same sequence appears after the centre cell.
            bool SurroundJumpProcessed = (JumpButtonHorzPlacement == HeaderButtonHorzPlacement.Surround && IncrementalButtonHorzPlacement == HeaderButtonHorzPlacement.Left);
            bool SurroundIncrProcessed = (JumpButtonHorzPlacement == HeaderButtonHorzPlacement.Surround && IncrementalButtonHorzPlacement == HeaderButtonHorzPlacement.Right);

            // Surround jump back goes leftmost unless it is being moved to the right-side group.
            if (!SurroundIncrProcessed)
                Visible = AddCmdCell(wTableRow, ref pJumpBackCmd, JumpButtonHorzPlacement, HeaderButtonHorzPlacement.Surround, JumpButtonVertPlacement, pVertPlacement) || Visible;
            Visible = AddCmdCell(wTableRow, ref pJumpBackCmd, JumpButtonHorzPlacement, HeaderButtonHorzPlacement.Left, JumpButtonVertPlacement, pVertPlacement) || Visible;
            AddGapCell(wTableRow, JumpButtonVertPlacement == pVertPlacement && JumpButtonHorzPlacement == HeaderButtonHorzPlacement.Left, HeaderButtonPairGap);

            if (!SurroundJumpProcessed)
                Visible = AddCmdCell(wTableRow, ref pJumpFwdCmd, JumpButtonHorzPlacement, HeaderButtonHorzPlacement.Left, JumpButtonVertPlacement, pVertPlacement) || Visible;
            Visible = AddCmdCell(wTableRow, ref pPrevCmd, IncrementalButtonHorzPlacement, HeaderButtonHorzPlacement.Surround, IncrementalButtonVertPlacement, pVertPlacement) || Visible;
            Visible = AddCmdCell(wTableRow, ref pPrevCmd, IncrementalButtonHorzPlacement, HeaderButtonHorzPlacement.Left, IncrementalButtonVertPlacement, pVertPlacement) || Visible;
            AddGapCell(wTableRow, IncrementalButtonVertPlacement == pVertPlacement && IncrementalButtonHorzPlacement == HeaderButtonHorzPlacement.Left, HeaderButtonPairGap);
            AddCmdCell(wTableRow, ref pNextCmd, IncrementalButtonHorzPlacement, HeaderButtonHorzPlacement.Left, IncrementalButtonVertPlacement, pVertPlacement);

            // Completes the left-side wrap by putting jump forward after the next button.
            if (SurroundJumpProcessed)
                Visible = AddCmdCell(wTableRow, ref pJumpFwdCmd, JumpButtonHorzPlacement, HeaderButtonHorzPlacement.Surround, JumpButtonVertPlacement, pVertPlacement) || Visible;

            // The left inset cell is only hidden here, not removed, so the cell count stays the
            // same.
            if (wInsetCell != null)
                wInsetCell.Visible = Visible; // if no commands, don't show the gap cell



            // This centre cell is what the caller fills with the month/year label or a filler.
            TableCell OutputCell = new TableCell();
            wTableRow.Cells.Add(OutputCell);


            // Visible is reset so the right inset reflects only the commands added after the
            // centre cell.
            Visible = false;
            // With the incremental pair on the right, surround jump back opens the right-side
            // group before prev.
            if (SurroundIncrProcessed)
                Visible = AddCmdCell(wTableRow, ref pJumpBackCmd, JumpButtonHorzPlacement, HeaderButtonHorzPlacement.Surround, JumpButtonVertPlacement, pVertPlacement) || Visible;
            Visible = AddCmdCell(wTableRow, ref pPrevCmd, IncrementalButtonHorzPlacement, HeaderButtonHorzPlacement.Right, IncrementalButtonVertPlacement, pVertPlacement);
            AddGapCell(wTableRow, IncrementalButtonVertPlacement == pVertPlacement && IncrementalButtonHorzPlacement == HeaderButtonHorzPlacement.Right, HeaderButtonPairGap);
            Visible = AddCmdCell(wTableRow, ref pNextCmd, IncrementalButtonHorzPlacement, HeaderButtonHorzPlacement.Right, IncrementalButtonVertPlacement, pVertPlacement) || Visible;
            Visible = AddCmdCell(wTableRow, ref pNextCmd, IncrementalButtonHorzPlacement, HeaderButtonHorzPlacement.Surround, IncrementalButtonVertPlacement, pVertPlacement) || Visible;

            // With Surround, jump forward ends up as the last command, mirroring jump back at the
            // far left.
            Visible = AddCmdCell(wTableRow, ref pJumpBackCmd, JumpButtonHorzPlacement, HeaderButtonHorzPlacement.Right, JumpButtonVertPlacement, pVertPlacement) || Visible;
            AddGapCell(wTableRow, JumpButtonVertPlacement == pVertPlacement && JumpButtonHorzPlacement == HeaderButtonHorzPlacement.Right, HeaderButtonPairGap);
            Visible = AddCmdCell(wTableRow, ref pJumpFwdCmd, JumpButtonHorzPlacement, HeaderButtonHorzPlacement.Right, JumpButtonVertPlacement, pVertPlacement) || Visible;
            if (!SurroundJumpProcessed)
                Visible = AddCmdCell(wTableRow, ref pJumpFwdCmd, JumpButtonHorzPlacement, HeaderButtonHorzPlacement.Surround, JumpButtonVertPlacement, pVertPlacement) || Visible;

            // IE on the Mac makes changing the width of the inset gap for table not be changed. This value is used in the JS for measuring sizes.
            if (fDESPage.Browser.IE && fDESPage.Browser.Mac)
                Visible = true;

            // The right inset is added after the commands so it sits outermost. Unlike the left
            // inset, it is omitted entirely when not needed.
            AddGapCell(wTableRow, Visible, HeaderButtonInset);


            // Help and close on the right are appended last, so close is the outermost cell.
            if (this.SupportsContextMenu()) 
                AddCmdCell(wTableRow, ref pHelpCmd, this.HelpButtonHorzPlacement, HeaderButtonHorzPlacement.Right, HelpButtonVertPlacement, pVertPlacement);
            if (this.Parent is BasePopupToggle)
                AddCmdCell(wTableRow, ref pCloseCmd, CloseButtonHorzPlacement, HeaderButtonHorzPlacement.Right, CloseButtonVertPlacement, pVertPlacement);

            return OutputCell;
        }


        /// <summary>
        /// Adds a cell to the row if pHorzValue.pHorzLookingFor and pVertValue.CurrentPlacement is a match
        ///  to these Placement input values. 
        /// </summary>
        /// <returns>true when the cell was added</returns>
        protected virtual bool AddCmdCell(TableRow pTableRow, ref TableCell pCell, HeaderButtonHorzPlacement pHorzValue, HeaderButtonHorzPlacement pHorzLookingFor, HeaderButtonVertPlacement pVertValue, HeaderButtonVertPlacement pVertLookingFor) {
            if (pCell == null && pHorzValue == pHorzLookingFor && pVertValue == pVertLookingFor) {
                pCell = new TableCell();
                pTableRow.Cells.Add(pCell);
                pCell.Width = new Unit(this.HeaderButtonCellWidth);
                pCell.Wrap = false;
                pCell.VerticalAlign = HeaderVerticalAlign;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Adds a cell to pTableRow that is 'gap' sized. If pAddItB is false, it does nothing
        /// </summary>
        /// <returns>the added cell or null</returns>
        protected virtual TableCell AddGapCell(TableRow pTableRow, bool pAddItB, string pWidth) {
            // Nothing is added when the flag is false or the configured width string is empty, and
            // the caller gets null.
            if (pAddItB && pWidth.Length > 0) {
                TableCell wCell = new TableCell();
                pTableRow.Cells.Add(wCell);
                wCell.Width = new Unit(pWidth);
                wCell.Controls.Add(new LiteralControl("&nbsp;"));
                return wCell;
            } else
                return null;
        }

        /// <summary>
        /// Sets up the header cell that holds the month/year label or the separate year label. For
        /// the month/year cell, it also attaches or hides the popup month/year picker.
        /// </summary>
        protected virtual void AddMonthYearCell(TableCell pTableCell, string pIDName) {
            pTableCell.Wrap = false;
            pTableCell.HorizontalAlign = this.MonthYearHorizontalAlign;
            pTableCell.VerticalAlign = this.HeaderVerticalAlign;

            
            Label wLabel = new Label();
            wLabel.ID = ID + pIDName;
            // Label text is rendered without encoding, so this placeholder appears as a
            // non-breaking space.
            wLabel.Text = "&nbsp;";
            pTableCell.Controls.Add(wLabel);

            // Any suffix other than "_MonthYearLabel" is stored as the year label.
            if (pIDName == "_MonthYearLabel")
                fHeaderMonthLabel = wLabel;
            else
                fHeaderYearLabel = wLabel;

            if (pIDName == "_MonthYearLabel") {
                // The picker is attached only when it is enabled, the browser supports it,
                // JavaScript is on and client scripts are supported. Otherwise it is hidden,
                // except in design mode.
                if (this.EnableMonthYearPicker && fDESPage.Browser.SupportsMonthYearPicker 
                    && fDESPage.JavaScriptEnabled && SupportsClientSideScripts()) {
                    // Add PopupMonthYearPicker
                    pTableCell.Controls.Add(this.fPopupMonthYearPicker);
                    object wMonthYearPicker = fPopupMonthYearPicker.MonthYearPicker;
                    // At run time, clicking the label opens the picker. The prepared tooltip is
                    // used as a format string, with the command name filled into its placeholders.
                    if (!fInDesignModeB) {
                        wLabel.Attributes["onclick"] = fPopupMonthYearPicker.GetOnClickScript();

                        // Need to do this here because its Parent is null when used in a BasePopupPanel.
                        fPopupMonthYearPicker.ToolTip = string.Format(
                            PrepToolTip(GetLookedUpMYPButtonToolTip(), GetLookedUpMYPCommandKeys()), GetLookedUpMYPCommandName());
                    }
                } else {
                    // Hide PopupMonthYearPicker
                    if (!fInDesignModeB)
                        fPopupMonthYearPicker.Visible = false;
                }
            }
        }

        /// <summary>
        /// Builds up to three command rows in the footer. The footer container is shown only if at
        /// least one row was produced.
        /// </summary>
        protected virtual void SetupCommandsArea() {

            TableRow wTableRow1 = CreateFooterRow(this.fFooterTable1, FooterRowPlacement.FirstRow);
            TableRow wTableRow2 = CreateFooterRow(this.fFooterTable2, FooterRowPlacement.SecondRow);
            TableRow wTableRow3 = CreateFooterRow(this.fFooterTable3, FooterRowPlacement.ThirdRow);

            // This assigns Visible outright, so it can hide a container that SetupFooter has
            // already shown if it runs afterwards with no command rows.
            fFooterContainer.Visible = wTableRow1 != null || wTableRow2 != null || wTableRow3 != null;
            fFooterContainer.CssClass = this.CommandAreaCssClass;

            // The client script file for calendar commands is registered only when commands are
            // visible and not in design mode.
            if (!fInDesignModeB)
                if (fFooterContainer.Visible)
                    fDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.CalendarCmds);
        }
        /// <summary>
        /// Adds a footer message row when the looked-up footer text is non-empty, and nothing
        /// otherwise.
        /// </summary>
        protected virtual void SetupFooter() {
            string wFooterMessage = GetLookedUpFooterText();
            if (wFooterMessage.Length > 0) {
                fFooterContainer.Visible = true;
                // The message table is built hidden inside a new hidden row of the footer
                // container.
                Table wFooterTable = CreateHeaderOrFooterRow(fFooterContainer, "_FooterMsg");
                wFooterTable.Visible = true;
                // The nested table's parent is the new cell and its grandparent is the new row, so
                // this line shows the row that CreateHeaderOrFooterRow hid.
                wFooterTable.Parent.Parent.Visible = true; // table is embdedded in a div within another table

                TableRow wTableRow = new TableRow();
                wFooterTable.Rows.Add(wTableRow);

                TableCell wTableCell = new TableCell();

                wTableCell.HorizontalAlign = fFooterTextHorizontalAlign;
                wTableCell.CssClass = fCommandAreaCssClass; // this isn't a button
                StyleSheetManager.ApplyCssPlus(wTableCell, 
                    fDESPage.StyleSheetManager.PrepCssClassForBrowser(this.fFooterTextCssClassPlus, this));
                wTableRow.Cells.Add(wTableCell);
                // The footer text is written into the HTML as-is.
                wTableCell.Controls.Add(new LiteralControl(wFooterMessage));
            }

        }


        /// <summary>
        /// Collects every command whose placement equals pPlacement into a single row. They are
        /// added in a fixed order: Today, Special, Clear, ShowSelection, current date, Apply. The
        /// row is passed by ref so PrepFooterTableRow can supply it, and it stays null when nothing
        /// matches, which the caller uses to decide footer visibility.
        /// </summary>
        protected virtual TableRow CreateFooterRow(Table pFooterTable, FooterRowPlacement pPlacement) {
            TableRow wTableRow = null;
            
            // Each button gets a client-side script that calls a DES_CAL function with this
            // control's ClientID.
            if (this.TodayButtonPlacement == pPlacement) {
                PrepFooterTableRow(pFooterTable, ref wTableRow);
                TableCell wTableCell = AddFooterCmdCell(wTableRow, fCommandButtonCellWidth);

                ApplyButtonProperties(wTableCell, CommandButtonCssClass, 
                       GetLookedUpTodayCommandName(), GetLookedUpTodayButtonText(), 
                        TodayButtonImageUrl, PrepToolTip(GetLookedUpTodayButtonToolTip(), GetLookedUpTodayCommandKeys()), 
                        "_Today", HorizontalAlign.Center, "javascript: DES_CALShowToday('" + this.ClientID + "', true);");
            }

            if (this.SpecialButtonPlacement == pPlacement) {
                // The Special button appears only when SpecialDate has a value other than
                // DateTime.MinValue, except in design mode, where it always shows.
                if (SpecialDate != DateTime.MinValue || fInDesignModeB) {
                    PrepFooterTableRow(pFooterTable, ref wTableRow);
                    TableCell wTableCell = AddFooterCmdCell(wTableRow, fCommandButtonCellWidth);
                    
                    ApplyButtonProperties(wTableCell, CommandButtonCssClass, 
                            GetLookedUpSpecialCommandName(), GetLookedUpSpecialButtonText(), 
                            this.SpecialButtonImageUrl, PrepToolTip(GetLookedUpSpecialButtonToolTip(), 
                            GetLookedUpSpecialCommandKeys()), "_Special", 
                            HorizontalAlign.Center, "javascript: DES_CALShowSpecial('" + this.ClientID + "', true);");
                }
            }
            // Clear needs ClearCommandAllowed as well as a matching placement.
            if (ClearCommandAllowed && this.ClearButtonPlacement == pPlacement) {
                PrepFooterTableRow(pFooterTable, ref wTableRow);
                TableCell wTableCell = AddFooterCmdCell(wTableRow, fCommandButtonCellWidth);
                
                ApplyButtonProperties(wTableCell, CommandButtonCssClass, 
                        GetLookedUpClearCommandName(), GetLookedUpClearButtonText(), 
                        ClearButtonImageUrl, PrepToolTip(GetLookedUpClearButtonToolTip(), 
                        GetLookedUpClearCommandKeys()), "_Clear", 
                        HorizontalAlign.Center, "javascript: DES_CALSetNoSelection('" + this.ClientID + "', false, true)");
            }

            // Show Selection is added whenever its placement matches, with no further condition.
            if (this.ShowSelectionButtonPlacement == pPlacement) {
                PrepFooterTableRow(pFooterTable, ref wTableRow);
                TableCell wTableCell = AddFooterCmdCell(wTableRow, fCommandButtonCellWidth);

                    ApplyButtonProperties(wTableCell, CommandButtonCssClass, 
                            GetLookedUpShowSelectionCommandName(), GetLookedUpShowSelectionButtonText(), 
                            ShowSelectionButtonImageUrl, PrepToolTip(GetLookedUpShowSelectionButtonToolTip(), GetLookedUpShowSelectionCommandKeys()), "_ShowSelection", 
                            HorizontalAlign.Center, "javascript: DES_CALShowSelection('" + this.ClientID + "', true)");
            }
            // The current date is a label, not a button. Its cell wraps and takes
            // CurrentDateCellWidth when that is set.
            if (this.CurrentDatePlacement == pPlacement) {
                PrepFooterTableRow(pFooterTable, ref wTableRow);
                TableCell wTableCell = AddFooterCmdCell(wTableRow, fCurrentDateCellWidth);
                wTableCell.HorizontalAlign = HorizontalAlign.Center;
                fCurrentDateLabel = new Label();
                wTableCell.Controls.Add(fCurrentDateLabel);
                fCurrentDateLabel.ID = ID + "_CurrentDate";
                fCurrentDateLabel.CssClass = CurrentDateCssClass;
                if (this.CurrentDateCellWidth != "")
                    wTableCell.Width = new Unit(CurrentDateCellWidth);
                wTableCell.Wrap = true;
            }
            // Apply is offered only when client-side scripts are supported.
            if (SupportsClientSideScripts() && this.ApplyButtonPlacement == pPlacement) {
                PrepFooterTableRow(pFooterTable, ref wTableRow);
                TableCell wTableCell = AddFooterCmdCell(wTableRow, fCommandButtonCellWidth);
                
                    ApplyButtonProperties(wTableCell, CommandButtonCssClass, GetLookedUpApplyCommandName(), 
                            GetLookedUpApplyButtonText(), this.ApplyButtonImageUrl, 
                            PrepToolTip(GetLookedUpApplyButtonToolTip(), 
                            GetLookedUpApplyCommandKeys()), "_Apply", HorizontalAlign.Center, 
                            "javascript: DES_CALApply('" + this.ClientID + "')");
            }

            // Rows with more than two cells get a trailing inset gap. With one or two cells, the
            // first cell's width is cleared and a filler cell takes up the remaining space.
            if (wTableRow != null) {
                if (wTableRow.Cells.Count > 2)
                    AddGapCell(wTableRow, true, CommandButtonInset);
                else {
                    wTableRow.Cells[0].Width = new Unit("");
                    TableCell wEmptyCell = new TableCell();
                    wTableRow.Cells.Add(wEmptyCell);
                    wEmptyCell.Controls.Add(new LiteralControl("&nbsp;"));

                }
            }
            // The table height is applied even when no row was produced for this placement.
            if (this.CommandAreaRowHeight != "")
                pFooterTable.Height = new Unit(this.CommandAreaRowHeight);
            return wTableRow;
        }

        /// <summary>
        /// Adds a hidden row with one cell to pContainer and places a new, hidden, full-width table
        /// in that cell. The table's ID is the control ID plus pIDName. Callers have to make both
        /// the table and its grandparent row visible.
        /// </summary>
        protected virtual Table CreateHeaderOrFooterRow(Table pContainer, string pIDName) {
            TableRow wTableRow1 = new TableRow();
            wTableRow1.Visible = false;
            pContainer.Rows.Add(wTableRow1);
            TableCell wTableCell1 = new TableCell();
            wTableRow1.Cells.Add(wTableCell1);
            Table wTable = new Table();
            // View state is off, so this table's content must be rebuilt on every request.
            wTable.EnableViewState = false;
            wTableCell1.Controls.Add(wTable);
            wTable.Visible = false;

            wTable.ID = ID + pIDName;
            wTable.Width = new Unit("100%");
            return wTable;
        }
    }
}
