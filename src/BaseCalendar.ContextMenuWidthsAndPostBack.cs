using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarlaNia.DES {
  /// <summary>
  /// This is a Base class for the calendar. It is abstract, and the descendants include
  /// the Calendar, MiniCalendar and PopupCalendar.
  /// </summary>
  /// <seealso cref="Calendar"/>
  /// <seealso cref="MiniCalendar"/>
  /// <seealso cref="PopupCalendar"/>
  public abstract partial class BaseCalendar : BasePopupPanel, IPostBackEventHandler, IRenderAtDesignTime,
           IExpandedPropertiesEditor, IMouseOverEffect, IClientSideCreatesHTML, ICallbackEventHandler {



    /// <summary>
    /// Prep a TableRow for the command buttons or as a spacer.
    /// </summary>
    protected virtual void PrepFooterTableRow(Table pFooterTable,ref TableRow pTableRow) {
      
      // A null row means the footer is unused so far. The table, its grandparent container and a
      // leading gap cell are set up once. Later calls only add a spacer cell to the same row.
      if (pTableRow == null) {
        pTableRow = new TableRow();
        pFooterTable.Rows.Add(pTableRow);
        pFooterTable.Visible = true;
        pFooterTable.Parent.Parent.Visible = true;
        pFooterTable.CssClass = this.CommandAreaCssClass;
        pFooterTable.CellPadding = 1;
        pFooterTable.CellSpacing = 2;
        this.AddGapCell(pTableRow,true, this.CommandButtonInset);
      } else {
        TableCell cell = new TableCell();
        pTableRow.Cells.Add(cell);
        cell.Controls.Add(new LiteralControl("&nbsp;"));
      }        
    }
    /// <summary>
    /// add a cell that holds a single command button to the pTableRow
    /// </summary>
    /// <param name="pTableRow"></param>
    /// <param name="pCellWidth"></param>
    /// <returns></returns>
    protected virtual TableCell AddFooterCmdCell(TableRow pTableRow, string pCellWidth) {
      TableCell cell = new TableCell();
      pTableRow.Cells.Add(cell);
      cell.Wrap = false;
      cell.VerticalAlign = this.CommandButtonVerticalAlign;
      // An empty width string leaves the width to the browser. A non-empty one must parse as a
      // Unit, or the constructor throws.
      if (pCellWidth.Length > 0)
        cell.Width = new Unit(pCellWidth);
      return cell;      
    }
    /// <summary>
    /// Add the necessary controls to the month change cell and setup the attributes it needs
    /// </summary>
    /// <param name="pCmdCell"></param>
    /// <param name="pCSSClass"></param>
    /// <param name="pCommandName"></param>
    /// <param name="pButtonText"></param>
    /// <param name="pToolTip"></param>
    /// <param name="pMonthCount"></param>
    /// <param name="pIDName"></param>
    protected virtual void ApplyMonthChangeButtonProperties(
                                      TableCell pCmdCell,
                                      string pCSSClass,
                                      string pCommandName,
                                      string pButtonText,
                                      string pImageUrl,
                                      string pToolTip,
                                      int pMonthCount,
                                      string pIDName,
                                      HorizontalAlign pHorizontalAlign) {
      if (pCmdCell != null) {
        // The button text and command name show the count without a sign. The sign of pMonthCount
        // still sets the direction of the client-side script.
        string count = Convert.ToString(Math.Abs(pMonthCount));
        pCommandName = string.Format(pCommandName,"", count);
        pCmdCell.ID = this.ID + pIDName;
        pCmdCell.CssClass = base.fDESPage.StyleSheetManager.PrepCssClassForBrowser(pCSSClass, this);
        pCmdCell.HorizontalAlign = pHorizontalAlign;
        pImageUrl = Globals.ValidateImageUrl(pImageUrl, base.fDESPage.Browser);
        // Without client script the button is a postback hyperlink, and the argument is the
        // pIDName suffix that RaisePostBackEvent switches on.
        if (!this.CanOutputClientSideScripts()) {
          HyperLink link = new HyperLink();
          if (pImageUrl == "") {
            link.Text = string.Format(this.Page.Server.HtmlDecode(pButtonText),pCommandName);
          } else {
            link.ImageUrl = Globals.ConvertUrlWithSiteRoot(pImageUrl);
            link.Text = string.Format(pToolTip, pCommandName);            
          }
          pCmdCell.Controls.Add(link);
          link.NavigateUrl = this.Page.ClientScript.GetPostBackClientHyperlink(this, pIDName);
          link.Style["text-decoration"] = "none";
          // Uses the raw class name here, replacing the browser-adjusted one set above.
          pCmdCell.CssClass = pCSSClass;
          pCmdCell.Attributes["onclick"] = this.Page.ClientScript.GetPostBackEventReference(this, pIDName);
          base.fDESPage.RegisterButtonEffect(link, "", pCSSClass, true);
          return;
        } else {
          if (pImageUrl != "") {
            System.Web.UI.WebControls.Image img = new System.Web.UI.WebControls.Image();
            img.EnableViewState = false;
            img.ImageUrl = Globals.ConvertUrlWithSiteRoot(pImageUrl);
            pCmdCell.Controls.Add(img);
            // Fixes the image ID so ClientID is final before the button effect is registered.
            img.ID = img.UniqueID;
            string cId = img.ClientID;
            if (!this.fInDesignModeB) {
              img.GenerateEmptyAlternateText = true;
              img.AlternateText = this.Page.Server.HtmlDecode(pButtonText);
              img.ToolTip = string.Format(pToolTip, pCommandName);
              base.fDESPage.RegisterButtonEffect(img, pImageUrl, pCSSClass, false);
            }
          } else {
            // An empty text would leave the cell collapsed, so a non-breaking space is used.
            if (pButtonText == "")
              pButtonText = "&nbsp;";
            pCmdCell.Controls.Add(new LiteralControl(string.Format(pButtonText,pCommandName)));
            if (!this.fInDesignModeB)
              base.fDESPage.RegisterButtonEffect(pCmdCell, "", pCSSClass, false);
          }
          // Work with MouseOverEffectType independantly
          pCmdCell.ToolTip = string.Format(pToolTip,pCommandName);
          // A zero month count adds no month-change script to the cell.
          if (!this.fInDesignModeB && this.CanOutputClientSideScripts() && pMonthCount != 0) {
              pCmdCell.Attributes["onclick"] = "javascript: DES_CALOnClickMonthChgCmds('" + 
                   this.ClientID + "','" + pCmdCell.ClientID + "', " + pMonthCount.ToString() + ");";

          }
        }
      }      
    }
    /// <summary>
    /// Do processing for key commands in the tool tip.
    /// </summary>
    /// <param name="pToolTip"></param>
    /// <param name="pCommandKeys"></param>
    /// <returns></returns>
    protected virtual string PrepToolTip(string pToolTip,string pCommandKeys) {
      // Nothing is added when key commands are off, no keys are given, or no key is legal for this
      // browser.
      if (this.fSupportsKeyCommandsB && pCommandKeys != "") {
        // Create the tooltip
        string toolTipInstructions = GetLookedUpKeyToolTipTemplate();
        // With an empty tooltip the instructions start the text, so leading whitespace is trimmed.
        if (pToolTip == "")
          toolTipInstructions = toolTipInstructions.TrimStart();
        // Browsers without multi-line tooltips get a space between the lines instead of a carriage
        // return.
        string lineSeparator = this.fDESPage.Browser.SupportsMultilineTooltip ? "\r" : " ";

        string lookedupKeys = MapKeyToCommand.GetFirstLegalCommandKey(pCommandKeys,fDESPage.Browser);
        if (lookedupKeys != "") {
          toolTipInstructions = string.Format(toolTipInstructions, lookedupKeys, lineSeparator);
          pToolTip += toolTipInstructions;
        }        
      }
      return pToolTip;
    }

    /// <summary>
    /// Determines if this control supports the ContextMenu.
    /// </summary>
    /// <returns></returns>
    private bool SupportsContextMenu() {
      // The menu needs client script, browser support and the licensing check to pass.
      return this.SupportsClientSideScripts() 
                    && base.fDESPage.Browser.SupportsContextMenu
                    && ProductLicensing.InteractivePagesFound;
    } // end method

    /// <summary>
    /// Add commands into the Shared Context Menu
    /// </summary>
    protected virtual void CreateContextMenu() {
      if (!fInDesignModeB) {
        ArrayList savedItems = null;
        // The menu may already have items added by others. They are cloned and cleared so the
        // calendar commands come first, then added back through SmartAdd.
        if (fContextMenu == null) {
          fContextMenu = new CalendarContextMenu();
        } else {
          savedItems = (ArrayList)fContextMenu.Items.Clone();
          fContextMenu.Items.Clear();
        }

        fContextMenu.SharedOwnerName = this.GetType().Name;
        // Order by Category.

        fContextMenu.Items.AddCommand(DateAndTimeConsts.cApplyCommandId,
                "{0}", "{0}", "{0}");

        // Command 31 (Close) exists only inside a popup calendar. SetupContextMenu removes it
        // again in the other cases.
        if (this.Parent is BasePopupCalendar) {
          fContextMenu.Items.AddCommand(DateAndTimeConsts.cCloseCommandId,
                  "{0}", "{0}", "{0}");
        }

        fContextMenu.Items.AddSeparator();
        fContextMenu.Items.AddCommand(DateAndTimeConsts.cTodayCommandId,
                "{0}", "{0}", "{0}");
        fContextMenu.Items.AddCommand(DateAndTimeConsts.cClearCommandId,
                "{0}", "{0}", "{0}");
        fContextMenu.Items.AddCommand(DateAndTimeConsts.cSpecialCommandId,
                "{0}", "{0}", "{0}");
        // I know this is a SpecialDateCommand, but its positioned in Command Navigation
        // because it shows selection.
        fContextMenu.Items.AddCommand(DateAndTimeConsts.cSpecialDatesCommandId,
          "{0}", "{0}", "{0}");
        fContextMenu.Items.AddCommand(DateAndTimeConsts.cShowSelectionCommandId,
                "{0}", "{0}", "{0}");

        fContextMenu.Items.AddSeparator();
        // Command Navigation
        fContextMenu.Items.AddCommand(DateAndTimeConsts.cPrevMonthCommandId,
                "{0}", "{0}", "{0}");
        fContextMenu.Items.AddCommand(DateAndTimeConsts.cNextMonthCommandId,
                "{0}", "{0}", "{0}");
        fContextMenu.Items.AddCommand(DateAndTimeConsts.cJumpBackCommandId,
                "{0}", "{0}", "{0}");
        fContextMenu.Items.AddCommand(DateAndTimeConsts.cJumpForwardCommandId,
                "{0}", "{0}", "{0}");
        fContextMenu.Items.AddCommand(DateAndTimeConsts.cMYPCommandId,
                "{0}", "{0}", "{0}");

        // Add back in anything that was there previously.
        if (savedItems != null) {
          foreach (object anItem in savedItems)
            fContextMenu.SmartAdd(anItem);
        } // end if

      } // end if
    } // end method

    /// <summary>
    /// Called during PreRender, this function sets up the Shared Context Menu
    /// so the clicks are active. It also enables or disables the menu commands
    /// based on their need.
    /// </summary>
    protected virtual void SetupContextMenu() {
      if (!fInDesignModeB) {
        if (SupportsContextMenu() && (this.EnableContextMenu || this.HelpButtonHorzPlacement != HeaderButtonHorzPlacement.None)
                        ) {
          // customize it                  
          BaseMenu sharedMenu = (BaseMenu)BasePopupPanel.GetSharedControl(fContextMenu);
          // Only owner does the setup
          if (sharedMenu == fContextMenu) {            
            fContextMenu.Items.UpdateMenuCommandTokens(DateAndTimeConsts.cApplyCommandId, this.GetLookedUpApplyCommandName(),
                                  PrepCMKeys(this.GetLookedUpApplyCommandKeys()), "");
            if (this.Parent is BasePopupCalendar)
              fContextMenu.Items.UpdateMenuCommandTokens(DateAndTimeConsts.cCloseCommandId, this.GetLookedUpCloseCommandName(),
                                    PrepCMKeys(this.GetLookedUpCloseCommandKeys()), "");
            else
              fContextMenu.Items.RemoveByID(DateAndTimeConsts.cCloseCommandId);
             
            fContextMenu.Items.UpdateMenuCommandTokens(DateAndTimeConsts.cTodayCommandId, this.GetLookedUpTodayCommandName(),
                                        PrepCMKeys(this.GetLookedUpTodayCommandKeys()),"");
              
            fContextMenu.Items.UpdateMenuCommandTokens(DateAndTimeConsts.cClearCommandId, this.GetLookedUpClearCommandName(),
                                        PrepCMKeys(this.GetLookedUpClearCommandKeys()), "");

            fContextMenu.Items.UpdateMenuCommandTokens(DateAndTimeConsts.cSpecialCommandId, this.GetLookedUpSpecialCommandName(),
                                         PrepCMKeys(this.GetLookedUpSpecialCommandKeys()), "");

            // Each special date's Selectability will create an entry. 
            int pos = fContextMenu.Items.FindPosByID(DateAndTimeConsts.cSpecialDatesCommandId);
            fContextMenu.Items.RemoveByID(DateAndTimeConsts.cSpecialDatesCommandId);
            SpecialDates specialDates = (SpecialDates)this.SpecialDatesConnection.ControlInstance;
            if (pos > -1 && specialDates != null)            
              specialDates.UpdateContextMenu(fContextMenu, pos, "DES_CALSetDate(gDES_Menu.Token1, {0},{1},{2},true,false)", -1);
            fContextMenu.Items.UpdateMenuCommandTokens(DateAndTimeConsts.cShowSelectionCommandId, this.GetLookedUpShowSelectionCommandName(),
                                         PrepCMKeys(this.GetLookedUpShowSelectionCommandKeys()), "");

            string count;
            fContextMenu.Items.UpdateMenuCommandTokens(DateAndTimeConsts.cPrevMonthCommandId, this.GetLookedUpPrevMonthCommandName(),
                                        PrepCMKeys(this.GetLookedUpPrevMonthCommandKeys()), "");
            fContextMenu.Items.UpdateMenuCommandTokens(DateAndTimeConsts.cNextMonthCommandId, this.GetLookedUpNextMonthCommandName(),
                                        PrepCMKeys(this.GetLookedUpNextMonthCommandKeys()), "");

            // Both jump entries show the absolute JumpBy count in the name's {1} slot. Index {0}
            // gets an empty string.
            count = Convert.ToString(Math.Abs(JumpBy));
            fContextMenu.Items.UpdateMenuCommandTokens(DateAndTimeConsts.cJumpBackCommandId, 
                                    string.Format(this.GetLookedUpJumpBackCommandName(),"",count),
                                        PrepCMKeys(this.GetLookedUpJumpBackCommandKeys()), "");
            fContextMenu.Items.UpdateMenuCommandTokens(DateAndTimeConsts.cJumpForwardCommandId, 
                                    string.Format(this.GetLookedUpJumpForwardCommandName(), "", count),
                                    PrepCMKeys(this.GetLookedUpJumpForwardCommandKeys()), "");
            
            // remove the MYP if not supports MYP or no JavaScript
            if (fDESPage.Browser.SupportsMonthYearPicker && this.SupportsClientSideScripts()) {
              fContextMenu.Items.UpdateMenuCommandTokens(DateAndTimeConsts.cMYPCommandId, this.GetLookedUpMYPCommandName(),
                                          PrepCMKeys(this.GetLookedUpMYPCommandKeys()), "");
            } else
              fContextMenu.Items.RemoveByID(DateAndTimeConsts.cMYPCommandId);
            // Fixes a default menu width only when none was set.
            if (fContextMenu.Width.IsEmpty)
              fContextMenu.Width = new Unit("180px");

            sharedMenu.EnableItemsFunctionName = "DES_CALEnableMenuItem";
            sharedMenu.ProcessCommandFunctionName = "DES_CALMenuCmd";
            base.fDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.CalendarCmds);
          } // end if
          if (EnableContextMenu)
            sharedMenu.ClickList.Add(this,MouseButtonType.Right, this.ClientID,null);

          if (this.HelpButtonHorzPlacement != HeaderButtonHorzPlacement.None)
            sharedMenu.ClickList.Add(this.FindControl(this.ID + "_Help"), MouseButtonType.Left, this.ClientID, null);
        } else {
          // Without script or context-menu support, or with neither the menu nor Help enabled, the
          // menu is hidden.
          fContextMenu.Visible = false;
        } // end if   
        
      }// end if

    } // end method

    /// <summary>
    /// If we're not at SupportsKeyCommands because of bad Browser or too many special view
    /// commands, then any key command that appears will be at first glance on them
    /// (and obviously be incorrect). Scan for those situations and remove the shortcut.
    /// </summary>
    /// <param name="pKeys"></param>
    /// <returns></returns>
    protected virtual string PrepCMKeys(string pKeys) {
      // Key hints are dropped when key commands are off, so the menu never shows shortcuts that do
      // not work.
      if (this.fSupportsKeyCommandsB)
        return pKeys;
      else
        return "";
    } // end method

    /// <summary>
    /// Given the ShowYear option (including its default implementation), return
    /// the specific value as this position.
    /// </summary>
    protected virtual ShowYear ResolveShowYear() {
      ShowYear showYearStyle = this.ShowYear;
      if (showYearStyle == GarlaNia.DES.ShowYear.NextToMonth) {
        // Year and month order come from the culture's long date pattern. If a month appears
        // before the year, the year goes right of the month. IndexOf gives -1 when a letter is
        // absent, which changes the result.
        int posOfY = this.fDESPage.CultureInfo.DateTimeFormat.LongDatePattern.IndexOf("y");
        int posOfMM = this.fDESPage.CultureInfo.DateTimeFormat.LongDatePattern.IndexOf("M");
        if (posOfMM < posOfY)
          showYearStyle = GarlaNia.DES.ShowYear.RightOfMonth;
        else
          showYearStyle = GarlaNia.DES.ShowYear.LeftOfMonth;
      } // end if
      return showYearStyle;
    } // end method

    /// <summary>
    /// Create the Expanded Date Formatter control and set it up
    /// </summary>
    protected virtual void SetupExpandedFormatterPopup() {
      // The popup is created only when client script can be output and a format is chosen.
      if (CanOutputClientSideScripts() && this.ExpandedDateFormatter.Format != DayCellFormatType.None) {
        ExpandedDateFormatPopup detailPopup = new ExpandedDateFormatPopup(ExpandedDateFormatter);
        detailPopup.ID = ID + "_Exp";
        this.Controls.Add(detailPopup);
        this.fExpandedDateFormatPopup = detailPopup;
      }
    } // end method

    /// <summary>
    /// Called from CreateChildControls, call this to confirm the Width value can fit
    /// when Day Cell Width and Side Gaps is 0. If it doesn't, it sets those properties.
    /// Also, it calculates the needed extra width for fDayCellWidth
    /// so it can be added to WeekNumberCellWidth when no space is free
    /// (otherwise the space gets divided by 7)
    /// </summary>
    protected virtual void PrepareWidths() {
      // Capture this first, because CalcWidth overwrites fDayCellWidth when it is 0.
      int cachedDayCellWidth = this.fDayCellWidth;
      int minimumTotalCalendarWidth = this.CalcWidth();

      if (Width == Unit.Empty) {
        Width = new Unit((double)minimumTotalCalendarWidth,UnitType.Pixel);
      } else {
        // The Width
        // See if it is defined in pixels. I can't handle percentages
        // Adjust fDayCellWidth and/or fSideGap to distribute the extra space
        // if the width > minimumTotalCalendarWidth
        //
        if (this.Width.Type == UnitType.Pixel) {
          // A pixel width below the minimum is raised to it, so the day cells are never squeezed.
          if (this.Width.Value < minimumTotalCalendarWidth) {
            Width = new Unit((double)minimumTotalCalendarWidth,UnitType.Pixel);
            return;
          }

          int extraSpace = Convert.ToInt32(this.Width.Value) - minimumTotalCalendarWidth;
          if (extraSpace == 0) {
            return;
            // we're good.
          }
          // This uses the value from before CalcWidth, which fills in fDayCellWidth from the
          // default. Zero here means the width was never set explicitly.
          if (cachedDayCellWidth == 0) {
            // Increase the fDayCellWidth, we can have different sizes for each day cell
            // and look nice.
            int dayColCount = this.ShowWeekendDays ? 7 : 5;
            // Extra pixels are spread over the day columns: 5 when weekends are hidden, otherwise
            // 7. Example: extraSpace 35 with 7 columns adds 5 to each day cell.
            int addjustment = Convert.ToInt32(Math.Ceiling((double)(extraSpace / dayColCount)));
            this.fDayCellWidth += addjustment;
          } else {
            // When a day width is set explicitly, the extra space goes to the side gaps, half on
            // each side. Example: extraSpace 20 adds 10 per side.
            this.fSideGaps += Convert.ToInt32(Math.Ceiling((double)(extraSpace / 2)));
            // Add it to the left and the right
          }
        } // end if
      } // end if
    } // end method

    /// <summary>
    /// Calculate the width of the calendar, only account for the day cells, the 
    /// weeknumber cell. This is your width.
    /// </summary>
    /// <returns></returns>
    protected virtual int CalcWidth() {
      int totalWidth = 0;
      int dayColCount = this.ShowWeekendDays ? 7 : 5;
      // Fills in the field itself, so later calls see a nonzero width.
      this.fDayCellWidth = this.fDayCellWidth > 0 ? this.fDayCellWidth : this.DefaultDayCellWidth();
      totalWidth += dayColCount * this.fDayCellWidth;
      this.fWeekNumberCellWidth = this.fWeekNumberCellWidth > 0 ? 
                  this.fWeekNumberCellWidth : this.DefaultWeekNumberColWidth();
      totalWidth += this.fWeekNumberCellWidth;

      // Day and week-number widths repeat for each month column. The side gaps are added only
      // once. Example: 7×20+25=165, times 2 columns is 330, plus 2×5 gaps gives 340.
      totalWidth *= this.fMultiMonthColumnCount;
      totalWidth += this.SideGaps*2;
      return totalWidth;
    } // end method

    /// <summary>
    /// calculates the appropriate default width for DayCell, based upon the header
    /// items.
    /// </summary>
    /// <returns></returns>
    protected virtual int DefaultDayCellWidth() {
      int totalWidth = this.WeekRowsCellSpacing + cDefaultDayCellColWidth;
      if (!fInDesignModeB) {
        SpecialDates specialDates = (SpecialDates)this.SpecialDatesConnection.ControlInstance;
        if (specialDates != null)
          if (DayCellFormatter.GetDayCellFormatter() != null)
            totalWidth += DayCellFormatter.GetDayCellFormatter().GetExtraDayCellWidth();
      }

      if (this.ShowDayHeader) {
        int colWidth = 0;
        switch (this.DayNameFormat) {
          case DayNameFormat.FirstLetter:
            colWidth = 1;
            break;
          case DayNameFormat.FirstTwoLetters:
            colWidth = 2;
            break;
          case DayNameFormat.Short:
            colWidth = 3;
            break;
          // For full day names the longest name in the current culture sets the width.
          default:
            // Calculated from the dayNames
            // Calculate width of header
            string[] dayNames = this.fDESPage.CultureInfo.DateTimeFormat.DayNames;
            foreach (string dayName in dayNames)
              if (dayName.Length > colWidth)
                colWidth = dayName.Length;
            break;
        } // end switch
        // Header text width can only widen the cell, never shrink it below the spacing plus
        // default width. Example: Short format, 3 characters × 8 = 24.
        if (colWidth * cDefaultCharWidthInDayHeader > totalWidth)
          totalWidth = colWidth * cDefaultCharWidthInDayHeader;
      } // end if
      return totalWidth;
    } // end method

    /// <summary>
    /// Calculate the width of the WeekNumberColumn
    /// </summary>
    /// <returns></returns>
    protected virtual int DefaultWeekNumberColWidth() {
      int totalWidth = 0;
      if (this.ShowWeekNumbers) {
        string title = this.GetLookedUpWeekNumberColTitle();
        // The week-number column grows only when its title is wider than the default width. It is
        // 0 when week numbers are hidden.
        if (title.Length * cDefaultCharWidthInDayHeader > cDefaultWeekNumberColWidth)
          totalWidth = title.Length * cDefaultCharWidthInDayHeader;
        else
          totalWidth = cDefaultWeekNumberColWidth;
      } // end if
      return totalWidth;
    } // end function
    /// <summary>
    /// If the user selects a font, we need to modify the Tables' font properties directly.
    /// Take the path that minimizes the need for tags on the page.
    /// </summary>
    protected virtual void CopyFontsIntoNestedControls() {
      if (!this.ForeColor.IsEmpty) {
        foreach (Table table in this.fWeekRowsTables)
          table.ForeColor = this.ForeColor;
        this.fHeaderTable1.ForeColor = this.ForeColor;
        this.fHeaderTable2.ForeColor = this.ForeColor;
        this.fHeaderTable3.ForeColor = this.ForeColor;
        this.fFooterTable1.ForeColor = this.ForeColor;
        this.fFooterTable2.ForeColor = this.ForeColor;
        this.fFooterTable3.ForeColor = this.ForeColor;
        this.fHeaderContainer.ForeColor = this.ForeColor;
        this.fFooterContainer.ForeColor = this.ForeColor;            
      }

      // Any set font property triggers the merge. MergeWith keeps values already set on the inner
      // tables.
      if (this.Font.Size.IsEmpty == false || this.Font.Names.Length > 0
          || this.Font.Bold || this.Font.Italic || this.Font.Underline 
          || this.Font.Name.Length > 0 || this.Font.Underline
          || this.Font.Overline || this.Font.Strikeout) {
        // Only do the WeekRows for server-side HTML. Otherwise, the rows will be cut-off
        // and that is ugly.
        if (this.fServerSideHTML)
          foreach (Table table in this.fWeekRowsTables)
            table.Font.MergeWith(this.Font);
        this.fHeaderTable1.Font.MergeWith(this.Font);
        this.fHeaderTable2.Font.MergeWith(this.Font);
        this.fHeaderTable3.Font.MergeWith(this.Font);
        this.fFooterTable1.Font.MergeWith(this.Font);
        this.fFooterTable2.Font.MergeWith(this.Font);
        this.fFooterTable3.Font.MergeWith(this.Font);
        this.fHeaderContainer.Font.MergeWith(this.Font);
        this.fFooterContainer.Font.MergeWith(this.Font);
      }     
    } // end method

    /// <summary>
    /// If the user selects Width, we need to modify the Table width properties directly so the
    /// header, week rows and footer only have to tend to their "calendar portion" and overflow
    /// if small. If we didn't do this, then the tables are sized by their contents and are not
    /// aligned horizonally.
    /// </summary>
    protected virtual void CopyWidthsIntoNestedControls() {
      if (!this.Width.IsEmpty) {
        // Let the client-side render it.
        if (!this.fInDesignModeB && !this.CanOutputClientSideScripts()) {
          this.fHeaderTable1.Width = this.Width;
          this.fHeaderTable2.Width = this.Width;
          this.fHeaderTable3.Width = this.Width;
          this.fFooterTable1.Width = this.Width;
          this.fFooterTable2.Width = this.Width;
          this.fFooterTable3.Width = this.Width;
          this.fHeaderContainer.Width = this.Width;
          this.fFooterContainer.Width = this.Width;
          // For browsers that ignore a style width on tables, the width is also written as an HTML
          // attribute.
          if (!this.fDESPage.Browser.TABLESupportsStyleWidth) {
            string pixWidth = this.Width.ToString();
            this.Attributes["Width"] = pixWidth;
            this.fHeaderTable1.Attributes["Width"] = pixWidth;
            this.fHeaderTable2.Attributes["Width"] = pixWidth;
            this.fHeaderTable3.Attributes["Width"] = pixWidth;
            this.fFooterTable1.Attributes["Width"] = pixWidth;
            this.fFooterTable2.Attributes["Width"] = pixWidth;
            this.fFooterTable3.Attributes["Width"] = pixWidth;
            this.fHeaderContainer.Attributes["Width"] = pixWidth;
            this.fFooterContainer.Attributes["Width"] = pixWidth;
          } // if table doesn't support width
        } // end if        
      } // end if      
    } // end method

    /// <summary>
    /// Apply overrides to a specific part of the calendar.
    /// </summary>
    /// <param name="pOuterFontName"></param>
    /// <param name="pOuterFontSize"></param>
    /// <param name="pOuterBorderColor"></param>
    /// <param name="pWeekRowsFontName"></param>
    /// <param name="pWeekRowsFontSize"></param>
    /// <param name="pWeekRowsBorderColor"></param>
    /// <param name="pDayHeaderFontName"></param>
    /// <param name="pDayHeaderFontSize"></param>
    /// <param name="pDayHeaderBackgroundColor"></param>
    public virtual void OverrideStyles(
              bool pClearStyleNames,
              string pOuterFontName, string pOuterFontSize,
              Color pOuterBorderColor,
              string pWeekRowsFontName, string pWeekRowsFontSize,
              Color pWeekRowsBorderColor,
              string pDayHeaderFontName, string pDayHeaderFontSize, Color pDayHeaderBackgroundColor) {
      // Child controls must exist before their styles can be set.
      this.EnsureChildControls(); // Need it created to set properties
      this.CreateCalendarControls();
      if (pClearStyleNames) {
        this.CssClass = "";
        this.DayCssClass = "";
        this.DayHeaderCellCssClass = "";
        this.DayHeaderCssClass = "";
        this.CommandAreaCssClass = "";
        this.CloseButtonCssClass = "";
        this.CurrentDateCssClass = "";
        this.CommandButtonCssClass = "";
        this.HeaderCssClass = "";
        this.HeaderRowsCssClass = "";
        this.HelpButtonCssClass = "";
        this.IncrementalButtonCssClass = "";
        this.JumpButtonCssClass = "";
        this.OtherMonthDayCssClass = "";
        this.SelectedCssClass = "";
        this.SpecialCssClass = "";
        this.TodayCssClass = "";
        this.WeekRowsCssClass = "";
        // After the classes are cleared, a white background stands in for the styled one.
        if (this.BackColor == Color.Empty)
          this.BackColor = Color.White;
      }
      string[] fontNames;
      FontUnit fontSize;
      if (pOuterFontName != "") {
        this.Font.Names = pOuterFontName.Split(',');
      }
      if (pOuterFontSize != "")
        this.Font.Size = new FontUnit(pOuterFontSize);

      if (pOuterBorderColor != Color.Empty) {
        this.BorderColor = pOuterBorderColor;
        this.BorderWidth = new Unit("1pt");
        this.BorderStyle = BorderStyle.Solid;
        // The border attribute also gives a visible border where CSS borders are not applied.
        this.Attributes["border"] = "1";
      }
      // Split and FontUnit run even when the arguments are empty. The empty checks below decide
      // whether they are applied.
      fontNames = pWeekRowsFontName.Split(',');
      fontSize = new FontUnit(pWeekRowsFontSize);
      if (this.fServerSideHTML) {
        foreach (Table aWeekRowsTable in this.fWeekRowsTables) {
          if (pWeekRowsFontName != "") {
            aWeekRowsTable.Font.Names = fontNames;
          }
          if (pWeekRowsFontSize != "")
            aWeekRowsTable.Font.Size = fontSize;
          if (pWeekRowsBorderColor != Color.Empty) {
            aWeekRowsTable.BorderColor = pWeekRowsBorderColor;
            aWeekRowsTable.BorderWidth = new Unit("1pt");
            aWeekRowsTable.BorderStyle = BorderStyle.Solid;
          }
        }
      }
      fontNames = pDayHeaderFontName.Split(',');
      fontSize = new FontUnit(pDayHeaderFontSize);
      if (this.fDayHeaders != null)
        foreach (TableRow aDayHeader in this.fDayHeaders) {
          if (pDayHeaderFontName != "")
            aDayHeader.Font.Names = fontNames;
          if (pDayHeaderFontSize != "")
            aDayHeader.Font.Size = fontSize;
          if (pDayHeaderBackgroundColor != Color.Empty)
            aDayHeader.BackColor = pDayHeaderBackgroundColor;
        }
    } // end method

    /// <summary>
    /// If CallbackOnMonthViewChange is true and a SpecialDates object is hooked up,
    /// add the Javascript handler that does a callback.
    /// </summary>
    protected internal bool UseCallbackOnMonthChange() {
      // A callback needs special dates to refresh, a view-change handler and browser callback
      // support. All four must hold.
      return this.CallbackOnMonthViewChange && this.SpecialDatesConnection.ControlInstance != null &&
                          this.HasViewChangedEvent && this.fDESPage.Browser.SupportsCallbacks;
    } // end method

    /// <summary>
    /// Figure out what the user wants for first day of week, if not specified, take from
    /// Culture.
    /// </summary>
    /// <returns></returns>
    public virtual short GetFirstDayOfWeekPos() {
      if (FirstDayOfWeek == FirstDayOfWeek.Default)
        return Convert.ToInt16(this.fDESPage.CultureInfo.DateTimeFormat.FirstDayOfWeek);
      else
        return Convert.ToInt16(this.FirstDayOfWeek);
    } // end method
    /// <summary>
    /// From a date, go either forward or back a few days to get on the first day of
    /// week for that week. Return the date
    /// </summary>
    /// <param name="pDate"></param>
    /// <returns></returns>
    public virtual DateTime GetFirstDateOfWeek(DateTime pDate) {
      short firstday = this.GetFirstDayOfWeekPos();
      short curday = Convert.ToInt16(pDate.DayOfWeek);
      if (curday != firstday) {
        // Always moves back to the start of the week. Example: with Monday (1) as the first day, a
        // Sunday (0) moves back 6 days, by 1-0-7.
        if (firstday > curday)
          pDate = pDate.AddDays(firstday - curday - 7);
        else
          pDate = pDate.AddDays(firstday - curday);
      } // end if
      return pDate;
    } // end method

    /// <summary>
    /// This gets called when the server responds to postback for control
    /// or for the Page (when AutoPostBack=true) and you have an event handler
    /// hooked up.
    /// </summary>
    /// <param name="pEventArgument">The argument from the event. This is the algorithm that
    /// identifies when and what to respond to.
    /// Here are the possible values</param>
    /// <returns>void</returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void RaisePostBackEvent(string pEventArgument) {
      try {
        // Determine if the selected date has changed. This works on the postback
        // info to see.
        bool DateChanged = false;
        // ' Begin with the most recent info. Use DateTime.MinValue to indicate it is empty
        // ' This does not change in the main calendar unless its in EnablePerMonthEventHandling mode.
        // ' The popup calendars will change it when the calendar is redisplayed.
        // ' The Mini Calendar doesn't have options to change the date view, it is fixed.
        System.DateTime DateToView = this.fLastMonthViewed != -1 ? new System.DateTime((int)this.fLastYearViewed, (int)this.fLastMonthViewed, 1) : System.DateTime.MinValue;
        switch (pEventArgument) {
          case "_PrevMonth":
            DateToView = DateToView.AddMonths(-1);
            break;
          case "_NextMonth":
            DateToView = DateToView.AddMonths(1);
            break;
          case "_JumpForward":
            DateToView = DateToView.AddMonths(this.JumpBy);
            break;
          case "_JumpBack":
            DateToView = DateToView.AddMonths(-this.JumpBy);
            break;
          case "_MYP":
            // retrieve hidden state info
            int year = Convert.ToInt16(this.Page.Request.Form[this.UniqueID + "_MYP_PN_Year"]);
            int month = Convert.ToInt16(this.Page.Request.Form[this.UniqueID + "_MYP_PN_Month"]);
            DateToView = new DateTime(year, month, 1);
            break;
          case "_Special":
            // MinValue means no special date was chosen, so nothing is selected.
            if (this.SpecialDate != System.DateTime.MinValue) {
              SpecialDates specialDatesSpecial = (SpecialDates)(object)this.SpecialDatesConnection.ControlInstance;
              if (specialDatesSpecial != null) {
                BaseSpecialDate sdateSpecial = specialDatesSpecial.FindDate(this.SpecialDate);
                // An unselectable special date ends the case at once. The selection and the view
                // stay as they were.
                if (sdateSpecial != null)
                  if (sdateSpecial.Selectable == SelectableState.Unselectable)
                    break;
              }
              this.SelectedDate = this.SpecialDate;
              // ' If not in visible month, then set date view to 1st of month
              if (!this.InVisibleMonth(this.SelectedDate))
                DateToView = this.SelectedDate;
              DateChanged = true;
            } // end if
            break;
          case "_Today":
            // MinValue for TodaysDate means use the server's current date. Otherwise the
            // configured TodaysDate is used. Both branches apply the same Unselectable check.
            if (this.TodaysDate == System.DateTime.MinValue) {
              System.DateTime ActualToday = System.DateTime.Today;
              System.DateTime Todays = ActualToday;
              SpecialDates specialDatesToday = (SpecialDates)(object)this.SpecialDatesConnection.ControlInstance;
              if (specialDatesToday != null) {
                BaseSpecialDate sdateToday = specialDatesToday.FindDate(Todays);
                if (sdateToday != null)
                  if (sdateToday.Selectable == SelectableState.Unselectable)
                    break;
              }
              this.SelectedDate = Todays;
              // ' If not in visible month, then set date view to 1st of month
              if (!this.InVisibleMonth(Todays))
                DateToView = this.SelectedDate;
              DateChanged = true;
            } else {
              System.DateTime Todays = this.TodaysDate;
              SpecialDates specialDatesToday = (SpecialDates)(object)this.SpecialDatesConnection.ControlInstance;
              if (specialDatesToday != null) {
                BaseSpecialDate sdateToday = specialDatesToday.FindDate(Todays);
                if (sdateToday != null)
                  if (sdateToday.Selectable == SelectableState.Unselectable)
                    break;
              }
              this.SelectedDate = Todays;
              // ' If not in visible month, then set date view to 1st of month
              if (!this.InVisibleMonth(Todays))
                DateToView = this.SelectedDate;
              DateChanged = true;
            }
            break;
          case "_Clear":
            this.SetEmpty();
            DateChanged = true;
            break;
          case "_ShowSelection":
            // With no selection there is nothing to show, so the view stays where it is.
            if (this.IsEmpty)
              break;
            DateToView = this.SelectedDate;
            break;
          case "_SelectDate":
            // If the newly selected date is already in a visible month, the old view is kept so
            // the grid does not jump to that date's month.
            System.DateTime keepDateToView = DateToView;
            DateChanged = this.PostBackOn_SelectDate(ref DateToView);
            if (this.InVisibleMonth(DateToView))
              DateToView = keepDateToView;
            break;
          case "_MoveMonth":
          case "_Help":
          case "_Close":
          case "_Apply":
            break;
          default:
            // Expected format is "SDOC|commandName|argument". Any other piece count throws, and
            // the catch below wraps it.
            if (pEventArgument.StartsWith("SDOC|")) {
              string[] pieces = pEventArgument.Split('|');
              if (pieces.Length == 3) {
                this.OnCommand(new CommandEventArgs(pieces[1], pieces[2]));
              } else
                throw new Exception("OnCommand argument does not have 3 values.");
            } else if (this.PostBackOn_ToggleGroup(pEventArgument, ref DateChanged))
              // do nothing
              ;
            else {
              // Anything not handled above must parse as a date. A string that does not parse
              // throws and is wrapped by the catch.
              System.DateTime dt = Convert.ToDateTime(pEventArgument);
              DateChanged = this.PostBackOn_DateChange(dt);
            }
            // The other commands do not result in a specified date, but simply
            // change the view.
            break;
        } // end switch
        
        // ' ==================================
        // ' Verify the month to show is within range
        if (this.MinDate != System.DateTime.MinValue && DateToView < this.MinDate) {
          DateToView = this.MinDate;
        } else if (this.MaxDate != System.DateTime.MinValue) {
          int monthChangeBy = this.fMultiMonthColumnCount * this.fMultiMonthRowCount;
          if (monthChangeBy == 1) {
            if (DateToView > this.MaxDate)
              DateToView = this.MaxDate;
          } else {
            // With several months shown, the test uses the last visible month, not the first.
            // Example: a 3-month view starting in October reaches December, so it is checked
            // against MaxDate rather than October alone.
            System.DateTime testDT = DateToView.AddMonths(monthChangeBy - 1);
            if (testDT > this.MaxDate) {
              // Shift the start back so the last of the monthChangeBy visible months ends on
              // MaxDate's month. Example: MaxDate 2024-12-15 with a 2x2 grid gives AddMonths(-3),
              // so the view starts at 2024-09-15 and shows September through December.
              DateToView = this.MaxDate.AddMonths(-monthChangeBy + 1);
              // Pulling the view back from MaxDate can push it below MinDate when the allowed
              // range is shorter than the grid; MinDate wins in that case.
              if (this.MinDate != System.DateTime.MinValue && DateToView < this.MinDate)
                DateToView = this.MinDate;
            }
          } // end if
        } // end if
        // Keep the old month and year before they are overwritten, so MonthViewChanged can report
        // both the old and the new view.
        int lastMonthViewed = this.fLastMonthViewed, lastYearViewed = this.fLastYearViewed;
        this.fLastMonthViewed = Convert.ToInt16(DateToView.Month);
        this.fLastYearViewed = Convert.ToInt16(DateToView.Year);
        this.fLastViewUpdated = true;
        if (DateChanged)
          this.OnSelectedDateChanged();
        // invoke the event, but only in the new mode
        if (this.HasViewChangedEvent) {
          if (lastMonthViewed != this.fLastMonthViewed || lastYearViewed != this.fLastYearViewed) {
            // -1 means no month was stored yet. The old view is rebuilt the same way the first
            // render picks it: Today or TodaysDate, then InitialMonthView or SelectedDate,
            // depending on InitialMonthViewMode.
            if (lastMonthViewed == -1) {
              System.DateTime baseToday = System.DateTime.Today;
              if (this.TodaysDate != System.DateTime.MinValue)
                baseToday = this.TodaysDate;
              lastMonthViewed = baseToday.Month;
              lastYearViewed = baseToday.Year;
              switch (this.InitialMonthViewMode) {
                case InitialMonthViewMode.InitialMonthView:
                  if (this.InitialMonthView != System.DateTime.MinValue) {
                    lastMonthViewed = this.InitialMonthView.Month;
                    lastYearViewed = this.InitialMonthView.Year;
                  } // end if
                  break;
                case InitialMonthViewMode.Selected:
                  if (!this.IsEmpty) {
                    lastMonthViewed = this.SelectedDate.Month;
                    lastYearViewed = this.SelectedDate.Year;
                  } // end if
                  break;
              } // end switch
            } // end if
            if (this.fOnMonthViewChangedEvent != null)
              this.fOnMonthViewChangedEvent(this, new MonthViewChangedEventArgs(
                                          this, this.fLastMonthViewed, this.fLastYearViewed,
                                          lastMonthViewed, lastYearViewed));
            if (this.fMonthViewChangedEvent != null)
              this.fMonthViewChangedEvent(this, new MonthViewChangedEventArgs(
                                        this, this.fLastMonthViewed, this.fLastYearViewed,
                                        lastMonthViewed, lastYearViewed));
            // Records that the view-change event already fired in this request.
            this.fInvokedOnMonthViewChanged = true;
          } // end if
        } // end if
      } // end try
      catch (Exception ex) {
        throw new Exception("An illegal argument was passed to " + this.UniqueID + ". This could be the result of an attempted hack by the user.",ex);
      }// end try
    } // end method

    /// <summary>
    /// Raise an OnCommand event if it has one.
    /// </summary>
    /// <param name="pE"></param>
    public virtual void OnCommand(CommandEventArgs pE) {
      if (this.fCommandEvent != null)
        this.fCommandEvent(this, pE);
    }

    /// <summary>
    /// Override this function to do the special parsing necessary for
    /// your ToggleGroup enumerations and fire events if necessary
    /// </summary>
    /// <param name="pArgument"></param>
    /// <param name="pDateChanged"></param>
    /// <returns></returns>
    protected virtual bool PostBackOn_ToggleGroup(string pArgument, ref bool pDateChanged) {
      // Returning false lets RaisePostBackEvent treat the argument as a date.
      return false;
    } // end method
  } // end class
} // end namespace
