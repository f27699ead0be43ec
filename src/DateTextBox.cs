/*
 * A date textbox with a popup calendar that can also be linked to a SpecialDates control and to a
 * separate Calendar. Each link lives in a connection object created on first use, and both the ID
 * properties and the instance properties read and write through it. ApplyPropertiesToControls
 * appends a script call to a connected Calendar's selection-changed handler that passes the client
 * IDs of this textbox and the calendar. SetupStyleSheetFiles adds the SpecialDates stylesheet when
 * the popup can be used for editing. CleanupContextMenu replaces the unselectable-date command
 * with menu items supplied by the SpecialDates control.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Design;

using System.Resources;


namespace GarlaNia.DES
{
    [System.Web.UI.ToolboxData("<{0}:DateTextBox runat=\"server\"></{0}:DateTextBox>")]
    [ToolboxBitmapAttribute(typeof(DateTextBox), "DateAndTime.DateTextBox.bmp")]
    public class DateTextBox : BaseDateTextBoxWithPopupCalendar
    {
        /// <summary>
        /// Created lazily by SpecialDatesConnection and never null once that getter has run; the
        /// properties use the getter rather than this field.
        /// </summary>
        protected SpecialDatesControlConnection fSpecialDatesConnection;

        /// <summary>
        /// Created lazily by ConnectToCalendarConnection, in the same way as the SpecialDates
        /// connection.
        /// </summary>
        protected CalendarControlConnection fConnectToCalendarConnection;

        public DateTextBox()
            : base()
        {
        }

        [Editor(typeof(SpecialDatesControlConnectionTypeEditor), typeof(UITypeEditor))]
        [DefaultValue("")]
        [Category("Behavior")]
        [Description("The SpecialDates control defines the appearance of date cells in the calendar and with the UnselectableDatesValidator, prevents entering unselectable dates.")]
        [RefreshProperties(RefreshProperties.All)]
        [MergableProperty(false)]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 200)]
        public virtual String SpecialDatesControlID
        {
            get
            {
                return this.SpecialDatesConnection.ControlID;
            }
            set
            {
                this.SpecialDatesConnection.ControlID = value;
            }
        }


        /// <summary>
        /// Replaced by SpecialDatesControlID.  Still listed for backward versions. 
        /// </summary>
        [Obsolete("New property name: SpecialDatesControlID. This name still works for SET but not for GET.")]
        [DefaultValue("")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual string xSpecialDatesControlID
        {
            // Always returns an empty string; the stored ID is read through SpecialDatesControlID.
            get
            {
                return "";
            }
            set
            {
                this.SpecialDatesControlID = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual SpecialDates SpecialDatesControl
        {
            get
            {
                // The instance resolved by the connection is cast to SpecialDates, so a connected
                // control of any other non-null type throws here.
                return (SpecialDates)this.SpecialDatesConnection.ControlInstance;
            }
            set
            {
                this.SpecialDatesConnection.ControlInstance = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SpecialDatesControlConnection SpecialDatesConnection
        {
            get
            {
                // Built on first access with this control as owner and the string
                // "SpecialDatesControlID", which must stay in step with the property of that name.
                if (this.fSpecialDatesConnection == null)
                    this.fSpecialDatesConnection = new SpecialDatesControlConnection(this, true, "SpecialDatesControlID", this);
                return this.fSpecialDatesConnection;
            }
        }




        [Editor(typeof(CalendarControlConnectionTypeEditor), typeof(UITypeEditor))]
        [Category("Behavior")]
        [Description("Connects this control to a Calendar. Use it when the PopupCalendar control isn't enabled on this control.")]
        [DefaultValue("")]
        [MergableProperty(false)]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 210)]
        public virtual string ConnectToCalendarControlID
        {
            get
            {
                return this.ConnectToCalendarConnection.ControlID;
            }
            set
            {
                this.ConnectToCalendarConnection.ControlID = value;
            }
        }

        /// <summary>
        /// Replaced by ConnectToCalendarControlID.  Still listed for backward versions. 
        /// </summary>
        [DefaultValue("")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("New property name: ConnectToCalendarControlID. This name still works for SET but not for GET.")]
        public string xAutoTransferToCalendarID
        {
            get
            {
                // Always returns an empty string; the stored ID is read through
                // ConnectToCalendarControlID.
                return "";
            }
            set
            {
                this.ConnectToCalendarControlID = value;
            }
        }


        [Browsable(false)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public virtual System.Web.UI.Control ConnectToCalendarControl
        {
            get
            {
                return this.ConnectToCalendarConnection.ControlInstance;
            }
            set
            {
                this.ConnectToCalendarConnection.ControlInstance = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public CalendarControlConnection ConnectToCalendarConnection
        {
            get
            {
                // Built on first access, like the SpecialDates connection, with the name of the
                // ConnectToCalendarControlID property.
                if (this.fConnectToCalendarConnection == null)
                    this.fConnectToCalendarConnection = new CalendarControlConnection(this, true, "ConnectToCalendarControlID", this);
                return this.fConnectToCalendarConnection;
            }
        }


        /// <summary>
        /// Overridden only to attach a description; the value is kept by the base class.
        /// </summary>
        [Description("When MinDate and MaxDate are setup, a RangeValidator should be used on this control. If you consider an out of range error to be just a data type check error, set this to true and omit the RangeValidator.")]
        public override bool DataTypeCheckReportsRangeErrors
        {
            get
            {
                return base.DataTypeCheckReportsRangeErrors;
            }
            set
            {
                base.DataTypeCheckReportsRangeErrors = value;
            }
        }

        /// <summary>
        /// Paired with GetDataTypeTextBoxAction, which passes the control's DESTypeConverter to the
        /// date action.
        /// </summary>
        protected override BaseDateTextBoxesDESTypeConverter GetTypeConverter()
        {
            return new DateTextBoxDESTypeConverter();
        }

        protected override DataTypeTextBoxAction GetDataTypeTextBoxAction()
        {
            return new DateTextBoxAction(this, this.DESTypeConverter);
        }

        protected override void ApplyPropertiesToControls()
        {
            base.ApplyPropertiesToControls();
            // Skipped in design mode and when no calendar is connected; otherwise the connected
            // control is required to be a Calendar, and the cast throws if it is not.
            if (!this.fInDesignModeB &&
                this.ConnectToCalendarControl != null)
            {
                Calendar cal = (Calendar)this.ConnectToCalendarControl;
                Calendar calLast = cal;
                // Appends to the existing script instead of replacing it, so handlers already on
                // the calendar still run. With ClientID "DateTextBox1" and a calendar ClientID
                // "Calendar1", it appends DES_DTBFromCal('DateTextBox1','Calendar1',0);.
                calLast.OnSelectionChangedScript = calLast.OnSelectionChangedScript + "DES_DTBFromCal('" + ClientID + "','" + cal.ClientID + "',0);";
            }
        }

        protected override void SetupStyleSheetFiles( StyleSheetManager pStyleSheetManager)
		{
			base.SetupStyleSheetFiles(pStyleSheetManager);
            // The SpecialDates stylesheet is included only outside design mode and only when the
            // popup is shown, the commands allow editing and a SpecialDates control is connected.
            if (!fInDesignModeB &&
                this.ShowPopupControl() &&
                this.CmdsCanEdit() &&
                this.SpecialDatesControl != null)
                pStyleSheetManager.Include(StyleSheetFiles.SpecialDates);

		}


        protected override void CleanupContextMenu(BaseDateAndTimeTextBoxesContextMenu pContextMenu)
        {
            // support for SpecialDatesControl
            int iAddAfterPos = pContextMenu.Items.FindPosByID((short)BaseDateAndTimeTextBoxesContextMenuCommands.Cmd_SetToUnselectable);
            // The unselectable-date command is always removed. Its earlier position is recorded
            // first, because removal would lose it and it tells where replacement items go.
            pContextMenu.Items.RemoveByID((short)BaseDateAndTimeTextBoxesContextMenuCommands.Cmd_SetToUnselectable);
            SpecialDates specDates = this.SpecialDatesControl;
            // FindPosByID gives -1 when the command was absent, and then nothing is inserted.
            // Otherwise the SpecialDates control adds its own items at that position, filling the
            // three placeholders of the script template.
            if (iAddAfterPos > -1 && specDates != null)
            {
                specDates.UpdateContextMenu(this.fContextMenu, iAddAfterPos, "DES_DTBSetDate(gDES_Menu.Token1,{0},{1},{2},false);", 0);
            }
        }

    }


}
