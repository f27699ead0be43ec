/*
 * A date textbox whose popup calendar has no year display and no year-level commands, and whose
 * date range is confined to one year. The constructor turns off the context menu and clears the
 * today, next-year and previous-year command names and keys. CleanupMinMax sets MinDate and
 * MaxDate to January 1 and December 31 of the year taken from TodaysDate, or of the current date
 * when TodaysDate is unset. ApplyPropertiesToControls lets the base class configure the popup
 * first and then removes the year, today and jump features from its calendar. Parsing and
 * validation go to the anniversary-specific converter and action.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Design;

using System.Resources;


namespace GarlaNia.DES
{
    [System.Web.UI.ToolboxData("<{0}:AnniversaryTextBox runat=\"server\"></{0}:AnniversaryTextBox>")]
    public class AnniversaryTextBox : BaseDateTextBoxWithPopupCalendar
    {
        public AnniversaryTextBox()
            : base()
        {
            // The context menu is off by default here, and the EnableContextMenu override below
            // declares DefaultValue(false) to match, so the designer treats false as the default
            // rather than as a changed value.
            this.EnableContextMenu = false;

            // Empty names and keys leave the textbox with no today or year-step commands;
            // ApplyPropertiesToControls clears the same commands on the popup calendar.
            this.TodayCommandName = "";
            this.TodayCommandKeys = "";
            this.NextYearCommandName = "";
            this.NextYearCommandKeys = "";
            this.PrevYearCommandName = "";
            this.PrevYearCommandKeys = "";
        }

        /// <summary>
        /// A pass-through override whose only job is to restate the default as false and give the
        /// property its place in the ordered property tab.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0)]
        [DefaultValue(false)]
        public override bool EnableContextMenu
        {
            get
            {
                return base.EnableContextMenu;
            }
            set
            {
                base.EnableContextMenu = value;
            }
        }


        /// <summary>
        /// Hidden from the property grid and from designer serialization because CleanupMinMax
        /// assigns both MinDate and MaxDate itself, replacing any value set here whenever it runs.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override DateTime MinDate
        {
            get
            {
                return base.MinDate;
            }
            set
            {
                base.MinDate = value;
            }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override DateTime MaxDate
        {
            get
            {
                return base.MaxDate;
            }
            set
            {
                base.MaxDate = value;
            }
        }

        /// <summary>
        /// Hidden from designers, yet CleanupMinMax still reads it: its year picks the year of the
        /// allowed range unless it is DateTime.MinValue.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override DateTime TodaysDate
        {
            get
            {
                return base.TodaysDate;
            }
            set
            {
                base.TodaysDate = value;
            }
        }


        /// <summary>
        /// This and the following command name, key and lookup-ID overrides only pass through to
        /// the base class; they exist to hide properties that the constructor empties and that have
        /// no use on this control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string NextYearCommandName
        {
            get
            {
                return base.NextYearCommandName;
            }
            set
            {
                base.NextYearCommandName = value;
            }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string NextYearCommandNameLookupID
        {
            get
            {
                return base.NextYearCommandNameLookupID;
            }
            set
            {
                base.NextYearCommandNameLookupID = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override string PrevYearCommandName
        {
            get
            {
                return base.PrevYearCommandName;
            }
            set
            {
                base.PrevYearCommandName = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string PrevYearCommandNameLookupID
        {
            get
            {
                return base.PrevYearCommandNameLookupID;
            }
            set
            {
                base.PrevYearCommandNameLookupID = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override string NextYearCommandKeys
        {
            get
            {
                return base.NextYearCommandKeys;
            }
            set
            {
                base.NextYearCommandKeys = value;
            }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string NextYearCommandKeysLookupID
        {
            get
            {
                return base.NextYearCommandKeysLookupID;
            }
            set
            {
                base.NextYearCommandKeysLookupID = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override string PrevYearCommandKeys
        {
            get
            {
                return base.PrevYearCommandKeys;
            }
            set
            {
                base.PrevYearCommandKeys = value;
            }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string PrevYearCommandKeysLookupID
        {
            get
            {
                return base.PrevYearCommandKeysLookupID;
            }
            set
            {
                base.PrevYearCommandKeysLookupID = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string TodayCommandName
        {
            get
            {
                return base.TodayCommandName;
            }
            set
            {
                base.TodayCommandName = value;
            }
        }


        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override string TodayCommandNameLookupID
        {
            get
            {
                return base.TodayCommandNameLookupID;
            }
            set
            {
                base.TodayCommandNameLookupID = value;
            }
        }


        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string TodayCommandKeys
        {
            get
            {
                return base.TodayCommandKeys;
            }
            set
            {
                base.TodayCommandKeys = value;
            }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string TodayCommandKeysLookupID
        {
            get
            {
                return base.TodayCommandKeysLookupID;
            }
            set
            {
                base.TodayCommandKeysLookupID = value;
            }
        }

        /// <summary>
        /// Paired with GetDataTypeTextBoxAction, which hands the control's DESTypeConverter to the
        /// anniversary action, so the converter and the action of this control match.
        /// </summary>
        protected override BaseDateTextBoxesDESTypeConverter GetTypeConverter()
        {
            return new AnniversaryTextBoxDESTypeConverter();
        }

        protected override DataTypeTextBoxAction GetDataTypeTextBoxAction()
        {
            return new AnniversaryTextBoxAction(this, this.DESTypeConverter);
        }

        /// <summary>
        /// Confines the range to one calendar year: a TodaysDate in year Y gives MinDate January 1
        /// of Y and MaxDate December 31 of Y, whatever month and day TodaysDate holds.
        /// </summary>
        protected override void CleanupMinMax()
        {
            DateTime baseDate = this.TodaysDate;
            // DateTime.MinValue marks an unset TodaysDate; without this fallback the range would
            // be January 1 to December 31 of year 1.
            if (baseDate == DateTime.MinValue)
                baseDate = DateTime.Today;
            this.MinDate = new DateTime(baseDate.Year, 1, 1);
            // Both bounds have no time part, so MaxDate is midnight at the start of December 31.
            this.MaxDate = new DateTime(baseDate.Year, 12, 31);
        }

        /// <summary>
        /// The base call runs first so that the calendar settings below overwrite whatever the base
        /// class applied to the popup.
        /// </summary>
        protected override void ApplyPropertiesToControls()
        {
            base.ApplyPropertiesToControls();
            // this sets the PopupCalendar to what we need.
            if (!this.fInDesignModeB)
            {
                // The cast requires the popup control to derive from BasePopupCalendar and to
                // exist; otherwise it throws at run time.
                Calendar cal = ((BasePopupCalendar)this.fPopupControl).Calendar;
                cal.SetSharedOwnerName("Anniv");
                // These settings remove the year display, the month-year picker, the today button
                // and the jump buttons from the popup. For each command they clear the name and
                // keys and set the placement to None, matching the textbox commands cleared in the
                // constructor.
                cal.CurrentDatePlacement = FooterRowPlacement.None;
                cal.EnableMonthYearPicker = false;
                cal.ShowYear = ShowYear.No;
                cal.TodayCommandName = "";
                cal.TodayCommandKeys = "";
                cal.TodayButtonPlacement = FooterRowPlacement.None;
                cal.JumpBackCommandName = "";
                cal.JumpBackCommandKeys = "";
                cal.JumpForwardCommandName = "";
                cal.JumpForwardCommandKeys = "";
                cal.JumpButtonHorzPlacement = HeaderButtonHorzPlacement.None;
            }
        }

    }
}
