/*
 * Builds the calendar's client-side configuration, registers its script files, prepares its CSS
 * class names and creates its server-side control tree. SetupMainObjectProperties passes short
 * keyed values and method names to a ScriptBuilder. RegisterScriptFiles picks script files on
 * conditions that match some of those values. CreateCalendarControls builds header and footer
 * containers, one week-rows holder per month view and a callback status panel.
 * SetupMainObjectProperties later writes into that panel, so the controls must exist before it
 * runs whenever a callback status message is set. fServerSideHTML decides whether full day tables
 * are built on the server or the client receives the layout values and fills empty div holders.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Globalization;

namespace GarlaNia.DES {
   /// <summary>
   /// Provides a customizable, linkable calendar for months and years.
   /// </summary>
   public abstract partial class BaseCalendar : BasePopupPanel, IPostBackEventHandler, IRenderAtDesignTime, IExpandedPropertiesEditor, IMouseOverEffect, IClientSideCreatesHTML, ICallbackEventHandler {

      #region "Client Side Creation"

      /// <summary>
      /// Calls the base setup first, then registers this calendar's values under short keys. Many
      /// values are registered only when a related option is on or has a value, so the client gets
      /// a reduced set for simpler setups.
      /// </summary>
      protected override void SetupMainObjectProperties(ScriptBuilder pScriptBuilder) {
         base.SetupMainObjectProperties(pScriptBuilder);

         TrueBrowser lBrowser = fDESPage.Browser;
         // Number of month views shown, as rows times columns; for example 2 rows by 3 columns
         // gives 6. Any count above 1 also turns on the multi-month keys MVTF, MMSp and MMFSDF.
         int lMonthViewCount = this.fMultiMonthRowCount * this.fMultiMonthColumnCount;

         //-------------- register properties ---------------------
         pScriptBuilder.RegisterValue("MV", lMonthViewCount);
         pScriptBuilder.RegisterValue("MCC", this.fMultiMonthColumnCount);

         //------------- Register methods -----------------
         pScriptBuilder.RegisterMethod("IsSelD", GetMethodName_IsSelD());
         // Each short key is paired with the client function name returned by the matching
         // GetMethodName_ helper.
         pScriptBuilder.RegisterMethod("SetDV", GetMethodName_SetDV());
         pScriptBuilder.RegisterMethod("GetDV", GetMethodName_GetDV());
         pScriptBuilder.RegisterMethod("GetDL", GetMethodName_GetDL());
         pScriptBuilder.RegisterMethod("HasClSl", GetMethodName_HasClSl());
         pScriptBuilder.RegisterMethod("IsClSl", GetMethodName_IsClSl());
         pScriptBuilder.RegisterMethod("SetClSl", GetMethodName_SetClSl());
         pScriptBuilder.RegisterMethod("ClearClSl", GetMethodName_ClearClSl());
         pScriptBuilder.RegisterMethod("FirstClSl", GetMethodName_FirstClSl());

         //------------ CSS Styles ----------------------
         pScriptBuilder.RegisterValue("WDCSS", DayCssClass);
         pScriptBuilder.RegisterValue("OMCSS", OtherMonthDayCssClass);
         // The Plus fields are the ones FixCssClassProperties passes through
         // PrepCssClassForBrowser, so the client receives whatever that method returned for them.
         pScriptBuilder.RegisterValue("SelCSS", fSelectedCssClassPlus);
         pScriptBuilder.RegisterStringWhenAssigned("SelOMCSS", fSelectedOtherMonthCssClassPlus);
         pScriptBuilder.RegisterValue("TCSS", fTodayCssClassPlus);
         pScriptBuilder.RegisterValue("SpCSS", fSpecialCssClassPlus);
         pScriptBuilder.RegisterValue("ORCSS", OutsideRangeCssClass);
         pScriptBuilder.RegisterValue("WEBG", Globals.GetWebColor(this.WeekendBackground));
         pScriptBuilder.RegisterTrueAsOne("WEBGOM", this.WeekendBackgroundOnOtherMonths);
         pScriptBuilder.RegisterTrueAsOne("WEBGSelC", this.WeekendBackgroundOnSelectedCell);
         pScriptBuilder.RegisterTrueAsOne("WEBGTC", this.WeekendBackgroundOnTodayCell);
         pScriptBuilder.RegisterTrueAsOne("WEBGSpC", this.WeekendBackgroundOnSpecialCell);

         // The day-header, week-number and cell-layout values below are only needed when the
         // client builds the day table, so they are skipped when the server renders it.
         if (!fServerSideHTML) {
            if (fShowDayHeader ) {
               System.Globalization.DateTimeFormatInfo lFormatInfo = fDESPage.CultureInfo.DateTimeFormat;
               short lDayStartsAt = GetFirstDayOfWeekPos();
               string lDayNames = "";
               // Builds a pipe-separated list of seven names that starts at the first day of the
               // week. DayNames index 0 is Sunday, so with lDayStartsAt = 1, i = 0 picks index 1
               // and i = 6 wraps to (6 + 1) % 7 = 0. With FirstTwoLetters in an English culture
               // the result is "Mo|Tu|We|Th|Fr|Sa|Su".
               for (int i = 0; i < 7; i++) {
                  // 0-6 like Sunday-Saturday
                  int lOrderedDay = (i + lDayStartsAt) % 7;
                  // The separator goes before every name except the first, so there is no leading
                  // or trailing pipe.
                  if (lDayNames.Length > 0) lDayNames += "|";
                  switch (DayNameFormat) {
                     case System.Web.UI.WebControls.DayNameFormat.FirstLetter:
                        lDayNames += lFormatInfo.DayNames[lOrderedDay].Substring(0, 1);
                        break;
                     case System.Web.UI.WebControls.DayNameFormat.FirstTwoLetters:
                         lDayNames += lFormatInfo.DayNames[lOrderedDay].Substring(0, 2);
                        break;
                     case System.Web.UI.WebControls.DayNameFormat.Full:
                         lDayNames += lFormatInfo.DayNames[lOrderedDay];
                        break;
                     case System.Web.UI.WebControls.DayNameFormat.Short:
                         lDayNames += lFormatInfo.AbbreviatedDayNames[lOrderedDay];
                        break;
                  }
               }
               pScriptBuilder.RegisterValue("DHNm", lDayNames);
               // Alignment is sent only when it is explicitly set, as the lowercased enum name;
               // for example HorizontalAlign.Center becomes "center".
               if (DayHeaderHorizontalAlign != HorizontalAlign.NotSet)
                  pScriptBuilder.RegisterValue("DHHA", DayHeaderHorizontalAlign.ToString().ToLower());
               if (DayHeaderVerticalAlign != VerticalAlign.NotSet)
                  pScriptBuilder.RegisterValue("DHVA", DayHeaderVerticalAlign.ToString().ToLower());
               pScriptBuilder.RegisterStringWhenAssigned("DHHgt", Globals.GetDimensionValue(DayHeaderHeight));
               pScriptBuilder.RegisterStringWhenAssigned("DHCss", DayHeaderCssClass);
               pScriptBuilder.RegisterStringWhenAssigned("DHCCss", DayHeaderCellCssClass);
            }

            if (this.ShowWeekNumbers) {
               pScriptBuilder.RegisterValue("WNOn", 1);
               pScriptBuilder.RegisterStringWhenAssigned("WNTl", GetLookedUpWeekNumberColTitle());
               pScriptBuilder.RegisterValue("WNCW", WeekNumberCellWidth);
               if (WeekNumberHorizontalAlign != HorizontalAlign.NotSet)
                  pScriptBuilder.RegisterValue("WNHA", WeekNumberHorizontalAlign.ToString().ToLower());
               pScriptBuilder.RegisterStringWhenAssigned("WNCss", WeekNumberCssClass);
            }

            pScriptBuilder.RegisterValue("WRCss", WeekRowsCssClass);

            pScriptBuilder.RegisterValue("WRCW", this.DayCellWidth);
            pScriptBuilder.RegisterValue("WRCH", Globals.GetDimensionValue(this.WeekRowCellHeight));

            // A value of -1 or less means the spacing or padding is unspecified and the key is
            // left out, while 0 is still sent.
            if (WeekRowsCellSpacing > -1)
               pScriptBuilder.RegisterValue("WRCSp", WeekRowsCellSpacing);
            if (WeekRowsCellPadding > -1)
               pScriptBuilder.RegisterValue("WRCPd", WeekRowsCellPadding);

            // WRTI is always registered. It takes the control's own tab index when that is
            // positive, and otherwise the fixed fallback value.
            if (TabIndex > 0)
               pScriptBuilder.RegisterValue("WRTI", (int)TabIndex);
            else
               pScriptBuilder.RegisterValue("WRTI", 9876);

            if (DayHorizontalAlign != HorizontalAlign.NotSet)
               pScriptBuilder.RegisterValue("WRHA", DayHorizontalAlign.ToString().ToLower());
            if (DayVerticalAlign != VerticalAlign.NotSet)
               pScriptBuilder.RegisterValue("WRVA", DayVerticalAlign.ToString().ToLower());
         }
         // The focus border colour only matters with keyboard navigation, so it is sent only when
         // key commands are supported.
         if (fSupportsKeyCommandsB) {
            pScriptBuilder.RegisterValue("FBrdC", Globals.GetWebColor(FocusBorderColor));
         }

         // Effects are sent only to browsers that support filter styles. RegisterScriptFiles loads
         // the Filter script under the same condition. The shadow flag is withheld when the parent
         // is a BasePopupCalendar.
         if ((this.UseMonthChangeEffect || this.UseShadowEffect) && lBrowser.SupportsFilterStyles) {
            pScriptBuilder.RegisterTrueAsOne("MCFX", this.UseMonthChangeEffect);
            if (!(this.Parent is BasePopupCalendar))
               pScriptBuilder.RegisterTrueAsOne("SdFX", this.UseShadowEffect);
         }
         if ( fDayCellBorderSides != DayCellBorderSides.None) {
            // The flags enum is sent to the client as its numeric value. When the spacing is
            // positive, the Horizontal and Vertical values are both replaced by 1.
            short lBorder = Convert.ToInt16(fDayCellBorderSides);

            // fix the problem when CellSpacing is more than zero.
            if (WeekRowsCellSpacing > 0) {
               if (fDayCellBorderSides == DayCellBorderSides.Horizontal ||
                   fDayCellBorderSides == DayCellBorderSides.Vertical)
                  lBorder = 1;
            }

            pScriptBuilder.RegisterValue("DCBrd", (int)lBorder);
         }

         pScriptBuilder.RegisterStringWhenAssigned("DCFmt", GetLookedUpDayCellFormatting());
         pScriptBuilder.RegisterValue("WRAH", this.WeekRowAutoCellHeightLimit);
         pScriptBuilder.RegisterValue("SpDtTT", GetLookedUpSpecialCommandName());
         pScriptBuilder.RegisterValue("TodayTT", GetLookedUpTodayCommandName());
         pScriptBuilder.RegisterValue("FDOW",(int)GetFirstDayOfWeekPos());
         pScriptBuilder.RegisterTrueAsOne("WkNm",ShowWeekNumbers);
         pScriptBuilder.RegisterTrueAsOne("NoWk", !fShowWeekendDays);
         if (lMonthViewCount > 1)
            pScriptBuilder.RegisterValue("MVTF", Convert.ToInt32(this.fMultiMonthTitleFormat));
         // DateTime.MinValue is treated as "not set" here and for the special, minimum and maximum
         // dates below. An unset today falls back to the server's current date, while the other
         // three are left out entirely.
         DateTime lTodaysDateToUse = System.DateTime.Today;
         if (this.TodaysDate != System.DateTime.MinValue)
            lTodaysDateToUse = this.TodaysDate;
         DateTime lMonthViewed = this.CurrentMonthViewed;
         // The month is sent zero-based, so March is sent as 2, while the year is sent unchanged.
         pScriptBuilder.RegisterValue("Month", lMonthViewed.Month - 1);
         pScriptBuilder.RegisterValue("Year", lMonthViewed.Year);
         pScriptBuilder.RegisterTrueAsOne("KeyB", fSupportsKeyCommandsB);

         if (this.UseCallbackOnMonthChange()) {
             // ASP.NET builds the client call that raises ICallbackEventHandler on this control.
             // The call takes the argument expression 'sdmc|{0}', the client handler
             // DES_SDCallback, the quoted ClientID as context, and true for an asynchronous call.
             string lSDC = Page.ClientScript.GetCallbackEventReference(this, "'sdmc|{0}'", "DES_SDCallback", "'" + ClientID + "'", true);
            pScriptBuilder.RegisterValue("Callback", lSDC + ";");
            // A control with Visible = false is not rendered at all. The panel is therefore made
            // visible on the server but hidden with display:none, so it exists in the page for the
            // client to show during a callback.
            if (GetLookedUpCallbackStatusMsg().Length > 0) {
               fCallbackStatusPanel.Visible = true;
               fCallbackStatusPanel.Style.Add("display", "none");
               fCallbackStatusPanel.Style.Add("width", "100%");
               fCallbackStatusPanel.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
               fCallbackStatusPanel.Controls.Add(new LiteralControl(GetLookedUpCallbackStatusMsg()));
            }
         }

         pScriptBuilder.RegisterUTCDate("Today", lTodaysDateToUse);
         if (this.SpecialDate != System.DateTime.MinValue)
            pScriptBuilder.RegisterUTCDate("Spcl", this.SpecialDate);
         if (this.MinDate != System.DateTime.MinValue)
            pScriptBuilder.RegisterUTCDate("Min", this.MinDate);
         if (this.MaxDate != System.DateTime.MinValue)
            pScriptBuilder.RegisterUTCDate("Max", this.MaxDate);
         pScriptBuilder.RegisterTrueAsOne("OMDays", ShowOtherMonthDays);
         pScriptBuilder.RegisterTrueAsOne("OMWks", ShowOtherMonthWeeks);
         // Leading zeros follow the culture's short date pattern. "dd/MM/yyyy" contains "dd" and
         // gives 1, while "M/d/yyyy" does not and gives 0.
         bool lLeadingZeros = (fDESPage.CultureInfo.DateTimeFormat.ShortDatePattern.IndexOf("dd") > -1);
         pScriptBuilder.RegisterTrueAsOne("LZDays", lLeadingZeros);
         pScriptBuilder.RegisterTrueAsOne("ORDays", ShowOutsideRangeDays);

         if (fSupportsKeyCommandsB) {
            pScriptBuilder.RegisterValue("LRMd", Convert.ToInt32(this.LeftRightArrowKeyMode));
            pScriptBuilder.RegisterValue("UDMd", Convert.ToInt32(this.UpDownArrowKeyMode));
            // Maps the configured key lists to CalendarCommand numbers. Close, Clear, Help and
            // MonthYear are added only when the parent, the options or the browser make that
            // command available.
            MapKeyToCommand lKeys = new MapKeyToCommand(lBrowser);
            lKeys.AddCommandKeys(GetLookedUpPrevMonthCommandKeys(), (int)CalendarCommand.DecrEmMonth);
            lKeys.AddCommandKeys(GetLookedUpNextMonthCommandKeys(), (int)CalendarCommand.IncrEmMonth);
            lKeys.AddCommandKeys(GetLookedUpJumpBackCommandKeys(), (int)CalendarCommand.JumpBackwardMonth);
            lKeys.AddCommandKeys(GetLookedUpJumpForwardCommandKeys(), (int)CalendarCommand.JumpForwardMonth);
            lKeys.AddCommandKeys(GetLookedUpTodayCommandKeys(), (int)CalendarCommand.Today);
            if (this.ClearCommandAllowed)
               lKeys.AddCommandKeys(GetLookedUpClearCommandKeys(), (int)CalendarCommand.ClearSelection);
            lKeys.AddCommandKeys(GetLookedUpShowSelectionCommandKeys(), (int)CalendarCommand.ShowSelection);
            lKeys.AddCommandKeys(GetLookedUpApplyCommandKeys(), (int)CalendarCommand.Apply);
            lKeys.AddCommandKeys(GetLookedUpSpecialCommandKeys(), (int)CalendarCommand.SpecialDate);
            if (this.Parent is BasePopupToggle)
               lKeys.AddCommandKeys(GetLookedUpCloseCommandKeys(), (int)CalendarCommand.Close);
            if (HelpButtonHorzPlacement != HeaderButtonHorzPlacement.None)
               lKeys.AddCommandKeys(GetLookedUpHelpCommandKeys(), (int)CalendarCommand.Help);

            if (this.EnableMonthYearPicker && lBrowser.SupportsMonthYearPicker && SupportsClientSideScripts())
               lKeys.AddCommandKeys(GetLookedUpMYPCommandKeys(), (int)CalendarCommand.MonthYear);

            pScriptBuilder.RegisterValue("CmdKeys", lKeys.GetCommandKeys());
         }
         pScriptBuilder.RegisterValue("JBy", (int)JumpBy);
         // Apply mode is on whenever an apply button is placed in the footer.
         bool lApplyMode = !(this.ApplyButtonPlacement == FooterRowPlacement.None);
         pScriptBuilder.RegisterTrueAsOne("ApMd", lApplyMode);
         pScriptBuilder.RegisterValue("SYr", Convert.ToInt16(ResolveShowYear()));
         pScriptBuilder.RegisterValue("AMN", AbbreviatedMonths ? 1 : 0);
         if (lMonthViewCount > 1) {
            pScriptBuilder.RegisterValue("MMSp", MultipleMonthsSeparator);
            pScriptBuilder.RegisterTrueAsOne("MMFSDF", MultiMonthFullSpecialDateFormatting);
         }
         if (this.CurrentDatePlacement != FooterRowPlacement.None)
            ClientSideCultureInfo.AddDateFormatToScriptBuilder(this.CurrentDateFormat, "CurDPat", "CurDFmt", pScriptBuilder, fDESPage.CultureInfo.DateTimeFormat);
         pScriptBuilder.RegisterValue("SelCell", fSelCIdFromFillInMonth);

         // The selection-change script is the user's own script, followed by a postback with
         // argument "_SelectDate" when auto postback is on. It is registered with a "javascript: "
         // prefix only when the result is not empty.
         string lChg = this.fOnSelectionChangedScript;
         if (this.AutoPostBackOnSelectionChange)
             lChg += this.Page.ClientScript.GetPostBackEventReference(this, "_SelectDate") + ";";
         if (lChg.Length > 0)
            pScriptBuilder.RegisterValue("OnSelChg", "javascript: " + lChg);

         lChg = this.fOnMonthViewChangedScript;
         // Month changes post back with "_MoveMonth" only when callbacks are not used for month
         // changes. The assignment vStop=true is placed ahead of the postback call.
         if (this.AutoPostBackOnMonthViewChange && !this.UseCallbackOnMonthChange())
             lChg += "vStop=true;" + this.Page.ClientScript.GetPostBackEventReference(this, "_MoveMonth") + ";";
         if (lChg.Length > 0)
            pScriptBuilder.RegisterValue("OnMVChg", "javascript: " + lChg);

         // Always gives 1 and ApplyCmd gives 0. Auto gives 1 only when there is no apply button,
         // because otherwise changes are reported through the Apply command. The initial true
         // covers any other enum value.
         bool lNotifyChanges = true;
         switch (this.AllChangesNotify) {
            case GarlaNia.DES.AllChangesNotify.Always:
               lNotifyChanges = true;
               break;
            case AllChangesNotify.ApplyCmd:
               lNotifyChanges = false;
               break;
            case AllChangesNotify.Auto:
               lNotifyChanges = (ApplyButtonPlacement == GarlaNia.DES.FooterRowPlacement.None);
               break;
         }
         pScriptBuilder.RegisterTrueAsOne("AChgN", lNotifyChanges);

         // The connected SpecialDates control is read through an object cast. When one is present,
         // its client ID and any non-empty client formatter objects are sent, and ExPU is set
         // whenever an expanded format is chosen.
         SpecialDates lSD = (SpecialDates)(Object) this.SpecialDatesConnection.ControlInstance;
         if (lSD != null) {
            pScriptBuilder.RegisterValue("SDId", lSD.ClientID);
            string lDateFormatter = this.DayCellFormatter.GetClientSideObject(lSD);
            if (lDateFormatter.Length > 0)
               pScriptBuilder.RegisterValueFromCode("DCFmtter", lDateFormatter);
            if (ExpandedDateFormatter.Format != DayCellFormatType.None)
               pScriptBuilder.RegisterValue("ExPU", 1);
            lDateFormatter = this.ExpandedDateFormatter.GetClientSideObject(lSD);
            if (lDateFormatter.Length > 0)
               pScriptBuilder.RegisterValueFromCode("ExpFmtter", lDateFormatter);
         }
         // ClrCmd is inverted and is registered as 1 when clearing is not allowed.
         pScriptBuilder.RegisterTrueAsOne("ClrCmd", !this.ClearCommandAllowed);
         // The month/year picker ID is sent only when the popup picker is attached to a page.
         // GetSharedControl resolves the picker instance whose ClientID is used.
         if (this.PopupMonthYearPicker.Page != null) {
            MonthYearPicker lMYP = (MonthYearPicker) (Object) GetSharedControl(this.PopupMonthYearPicker.MonthYearPicker);
            pScriptBuilder.RegisterValue("MYPId", lMYP.ClientID);
         }

         if (this.fExpandedDateFormatPopup != null) {
            ExpandedDateFormatPopup lEFP = (ExpandedDateFormatPopup) (Object) GetSharedControl(this.fExpandedDateFormatPopup);
            pScriptBuilder.RegisterValue("EFPId", lEFP.ClientID);
         }

         // The parent's SelectionChangeCloses value is sent as the lowercase text "true" or
         // "false".
         if (this.Parent is BasePopupCalendar)
            pScriptBuilder.RegisterValue("SelChgC", ((BasePopupCalendar)Parent).SelectionChangeCloses.ToString().ToLower());
         // InitEv is sent only when the client is not creating any HTML.
         if (this.ClientSideCreatesHTML == ClientSideCreatesHTML.None)
            pScriptBuilder.RegisterValue("InitEv", 1);
      }

      /// <summary>
      /// The Calendar, DateTimeCommon and Sizing scripts are always registered here, and the others
      /// depend on options. The Filter condition must stay identical to the MCFX/SdFX condition in
      /// SetupMainObjectProperties, so that the effect values never reach a page without the script
      /// that reads them.
      /// </summary>
      protected override void RegisterScriptFiles(ScriptFileManager pScriptFileManager) {
         base.RegisterScriptFiles(pScriptFileManager);

         TrueBrowser lBrowser = fDESPage.Browser;
         pScriptFileManager.Register(ScriptFileManager.ScriptFiles.Calendar);
         if (fDESPage.EnableButtonImageEffects != EnableButtonImageEffects.None)
            pScriptFileManager.Register(ScriptFileManager.ScriptFiles.Effects);
         pScriptFileManager.Register(ScriptFileManager.ScriptFiles.DateTimeCommon);
         if (fSupportsKeyCommandsB) 
               pScriptFileManager.Register(ScriptFileManager.ScriptFiles.CalKeyboard);

         //------------------- Sizing ---------------------------
         pScriptFileManager.Register(ScriptFileManager.ScriptFiles.Sizing);

         if ((this.UseMonthChangeEffect || this.UseShadowEffect) && lBrowser.SupportsFilterStyles)
            pScriptFileManager.Register(ScriptFileManager.ScriptFiles.Filter);
      }

      /// <summary>
      /// Each CSS class property is replaced by the version PrepCssClassForBrowser returns for this
      /// control. SetupMainObjectProperties reads these same properties, so their prepared values
      /// reach the client if this runs first.
      /// </summary>
      protected override void FixCssClassProperties() {
         base.FixCssClassProperties ();
         DayCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(DayCssClass, this);
         OtherMonthDayCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(OtherMonthDayCssClass, this);
         fSelectedCssClassPlus = fDESPage.StyleSheetManager.PrepCssClassForBrowser(fSelectedCssClassPlus, this);
         fSelectedOtherMonthCssClassPlus = fDESPage.StyleSheetManager.PrepCssClassForBrowser(fSelectedOtherMonthCssClassPlus, this);
         fTodayCssClassPlus = fDESPage.StyleSheetManager.PrepCssClassForBrowser(fTodayCssClassPlus, this);
         fSpecialCssClassPlus = fDESPage.StyleSheetManager.PrepCssClassForBrowser(fSpecialCssClassPlus, this);
         OutsideRangeCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(OutsideRangeCssClass, this);
         WeekRowsCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(WeekRowsCssClass, this);
         WeekNumberCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(WeekNumberCssClass, this);
         JumpButtonCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(JumpButtonCssClass, this);
         IncrementalButtonCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(IncrementalButtonCssClass, this);
         DayHeaderCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(DayHeaderCssClass, this);
         DayHeaderCellCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(DayHeaderCellCssClass, this);
         HeaderCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(HeaderCssClass, this);
         HeaderRowsCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(HeaderRowsCssClass, this);
         CommandAreaCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(CommandAreaCssClass, this);
         CommandButtonCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(CommandButtonCssClass, this);
      }
      #endregion

      #region "Main Control Logic"

      /// <summary>
      /// The license check here consists of telling the page that the date and time controls are
      /// required.
      /// </summary>
      protected internal override void CheckModuleLicense() {
         fDESPage.RequiresDateAndTimeControls ();
      }

      /// <summary>
      /// Client-side scripting depends on whether the browser supports the calendar. The month/year
      /// picker key above is also tied to this result.
      /// </summary>
      protected override bool SupportsClientSideScripts() {
         return (fDESPage.Browser.SupportsCalendar);
      }
      #endregion

      #region "Server Side HTML Creation"
      /// <summary>
      /// Returns the stored option by default; subclasses can override it to decide the week number
      /// column differently.
      /// </summary>
      protected virtual bool ShowWeekNumberColumn() {
         return fShowWeekNumbers;
      }

      /// <summary>
      /// Empty hooks that let subclasses add controls to a week-number cell or to the day-of-week
      /// header row.
      /// </summary>
      protected virtual void AddControlToWeekNumberColumn(TableCell pCell, DateTime pFirstDate, int pRowCount, int pMonthViewOffset) {}
      protected virtual void AddControlsToDayOfWeekHeader(TableRow pDayOfWeekRow, int pYear, int pMonth, int pMonthViewOffset) {}

      /// <summary>
      /// During a request, the method returns at once if the header container already exists, so
      /// repeated calls do not add duplicate children. Without an HttpContext, such as at design
      /// time, it rebuilds on every call. The controls are added in this order: header container,
      /// week rows (directly or inside a layout table), callback panel, footer container.
      /// </summary>
      protected virtual void CreateCalendarControls() {
         if (System.Web.HttpContext.Current != null && fHeaderContainer != null)
            return;

         fHeaderContainer = new Table();
         fHeaderContainer.ID = ID + "_HeaderContainer";
         fHeaderContainer.EnableViewState = false;
         fHeaderContainer.Visible = false;
         fHeaderContainer.CellPadding = 0;   // can be overriden by the child control
         fHeaderContainer.CellSpacing = 0;
         fHeaderContainer.Width = new Unit("100%");
         this.Controls.Add(fHeaderContainer);

         // Creates three header rows and, further down, three footer rows through
         // CreateHeaderOrFooterRow, each identified by its ID suffix.
         fHeaderTable1 = CreateHeaderOrFooterRow(fHeaderContainer, "_Header1");
         fHeaderTable2 = CreateHeaderOrFooterRow(fHeaderContainer, "_Header2");
         fHeaderTable3 = CreateHeaderOrFooterRow(fHeaderContainer, "_Header3");

         // Both lists receive one entry per month view, in view order, and the layout loop indexes
         // them by view number. fDayHeaders exists only in server mode, because only
         // CreateWeekRows adds to it.
         fMultiMonthViewHeaders = new ArrayList();
         fWeekRowsTables = new ArrayList();
         if (fServerSideHTML)
            fDayHeaders = new ArrayList();

         int lMonthViewCount = this.fMultiMonthRowCount * this.fMultiMonthColumnCount;
         // This loop does it 2 ways:
         // 0: Columns, which adds one child HTML table per multi-month view in a layout optimized for columns
         // 1: Rows, adds one child HTML table per multi-month view in a layout optimized for rows
         // Both approach create a strange relationship between the child tables, the LayoutLookUp arrays
         // and the published properties.  
         for (int pMonthCount = 0; pMonthCount < lMonthViewCount; pMonthCount++) {
            if (fServerSideHTML)
               CreateWeekRows(pMonthCount);
            else {
               // The first view keeps the control's ID as its prefix. Each later view appends
               // cMonthViewIDModifier and its index, and the holder div's ID ends in "_WRPH".
               String lIDPrefix = pMonthCount == 0 ? ID : ID + cMonthViewIDModifier + pMonthCount.ToString();
               HtmlGenericControl lTable = new HtmlGenericControlAutoID("div");
               lTable.ID = lIDPrefix + "_WRPH";
               fWeekRowsTables.Add(lTable);
            }
            // The layout loop indexes fMultiMonthViewHeaders by view number, so each
            // CreateMultiMonthHeader call must add exactly one entry, in view order.
            if (lMonthViewCount > 1)
               CreateMultiMonthHeader(pMonthCount);
         }

         // A single view is added straight to the control. Several views are placed in a grid
         // table whose cells each hold one view's header and week rows.
         if (lMonthViewCount == 1)
            this.Controls.Add((Control)fWeekRowsTables[0]);
         else {
            // create a parent HTML Table that handles the ordering of the multi-month views.
            Table lWeekRowParent = new Table();
            lWeekRowParent.ID = ID + "_WRC";
            this.Controls.Add(lWeekRowParent);
            for (int rows = 0; rows < fMultiMonthRowCount; rows++) {
               TableRow lRow = new TableRow();
               lWeekRowParent.Rows.Add(lRow);
               for (int columns = 0; columns < fMultiMonthColumnCount; columns++) {
                  TableCell lCell = new TableCell();
                  lCell.VerticalAlign = System.Web.UI.WebControls.VerticalAlign.Top;
                  lCell.CssClass = fMultiMonthContainerCssClass;
                  lRow.Cells.Add(lCell);
                  int lMonthViewNumber;
                  // Maps a grid cell to a view number; take 2 rows by 3 columns as an example.
                  // Columns ordering fills downward first: row 0 gets views 0, 2, 4 and row 1 gets
                  // 1, 3, 5. Rows ordering fills across: row 0 gets 0, 1, 2 and row 1 gets 3, 4,
                  // 5.
                  if (this.MultiMonthOrdering == MultiMonthOrdering.Columns)
                     lMonthViewNumber = rows + columns * fMultiMonthRowCount;
                  else
                     lMonthViewNumber = columns + rows * fMultiMonthColumnCount;

                  // add the multi-month view header (if specified) and the week rows for the month view
                  lCell.Controls.Add((Control)fMultiMonthViewHeaders[lMonthViewNumber]);
                  lCell.Controls.Add((Control)fWeekRowsTables[lMonthViewNumber]);
               }
            }
         }

         // Create the callback holder
         fCallbackStatusPanel = new Panel();
         fCallbackStatusPanel.ID = ID + "_CBS";
         fCallbackStatusPanel.Visible = false;
         fCallbackStatusPanel.EnableViewState = false;
         this.Controls.Add(fCallbackStatusPanel);

         // The footer container mirrors the header container, with no view state, hidden by
         // default, no padding or spacing, and full width.
         fFooterContainer = new Table();
         fFooterContainer.ID = ID + "_FooterContainer";
         fFooterContainer.EnableViewState = false;
         fFooterContainer.Visible = false;
         fFooterContainer.CellPadding = 0;   // can be overriden by the child control
         fFooterContainer.CellSpacing = 0;
         fFooterContainer.Width = new Unit("100%");
         this.Controls.Add(fFooterContainer);

         fFooterTable1 = CreateHeaderOrFooterRow(fFooterContainer, "_Footer1");
         fFooterTable2 = CreateHeaderOrFooterRow(fFooterContainer, "_Footer2");
         fFooterTable3 = CreateHeaderOrFooterRow(fFooterContainer, "_Footer3");

      }

      /// <summary>
      /// Centres the content only when the browser treats a DIV as a good container, and otherwise
      /// left-aligns it. Each gap adds pixel padding; for example SideGaps = 4 sets both left and
      /// right padding to "4px". Zero or negative gaps add no padding.
      /// </summary>
      protected virtual void SetupOverall() {
         if (fDESPage.Browser.DIVGoodContainer)
            HorizontalAlign = HorizontalAlign.Center;
         else
            HorizontalAlign = HorizontalAlign.Left;
 
         if (SideGaps > 0) {
            string lPixelSize = SideGaps.ToString() + "px";
            this.Style.Add("padding-left", lPixelSize);
            this.Style.Add("padding-right", lPixelSize);
         }
         if (TopGap > 0)
            this.Style.Add("padding-top", TopGap.ToString() + "px");
         if (BottomGap > 0)
            this.Style.Add("padding-bottom", BottomGap.ToString() + "px");
      }

      /// <summary>
      /// Builds one month view's server-side table: a hidden day-header row, then six week rows.
      /// The auto left and right margins centre the table, and its IDs use the same prefix scheme
      /// as the client-mode div holders.
      /// </summary>
      protected virtual void CreateWeekRows(int pMonthCount) {
         String lIDPrefix = pMonthCount == 0 ? ID : ID + cMonthViewIDModifier + pMonthCount.ToString();
         Table lTable = new Table();
         lTable.EnableViewState = false;
         lTable.Style.Add("margin-left", "auto");
         lTable.Style.Add("margin-right", "auto");
         fWeekRowsTables.Add(lTable);

         lTable.ID = lIDPrefix + "_WeekRows";

         TableRow lDayRow = new TableRow();
         fDayHeaders.Add(lDayRow);
         lDayRow.Visible = false;
         lDayRow.ID = lIDPrefix + "_DayHeader";
         lTable.Rows.Add(lDayRow);
         // The header row starts with a hidden DH0 cell, above the week-number column, followed by
         // DH1 through DH7 for the seven days.
         TableHeaderCell lCell = new TableHeaderCell();
         lCell.ID = lIDPrefix + "_DH0";
         lCell.Visible = false;
         lDayRow.Cells.Add(lCell);
         for (int week_days = 0; week_days <= 6; week_days++) {
            TableHeaderCell lHeaderCell = new TableHeaderCell();
            lHeaderCell.ID = lIDPrefix + "_DH" + Convert.ToString(week_days + 1);
            lDayRow.Cells.Add(lHeaderCell);
         }

         // Day cells are numbered 1 to 42 across all six weeks rather than per row. For example,
         // weeks = 2 begins at cell 15 and ends at 21.
         int lCellNum = 1;
         for (int weeks = 0; weeks <= 5; weeks++) {
            TableRow lRow = new TableRow();
            lTable.Rows.Add(lRow);
            TableCell lWeekCell = new TableCell();
            lRow.Cells.Add(lWeekCell);
            // Each week row starts with a hidden week-number cell named WK0 through WK5, ahead of
            // its seven day cells.
            lWeekCell.ID = lIDPrefix + "_WK" + Convert.ToString(weeks);
            lWeekCell.Visible = false;
            for (int week_days = 0; week_days <= 6; week_days++) {
               TableCell lCell2 = new TableCell();
               lRow.Cells.Add(lCell2);
               lCell2.ID = lIDPrefix + "_" + Convert.ToString(lCellNum);
               // Every day cell is created holding the literal text "99" as its initial content.
               lCell2.Controls.Add(new LiteralControl("99"));
               lCellNum++;
            }
         }
      }
      #endregion
   }
}
