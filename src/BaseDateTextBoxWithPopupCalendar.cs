/*
 * An abstract date textbox that attaches a popup calendar. The popup is either built by
 * CreatePopupControl or taken from parsed markup in AddParsedSubObject, is kept in the inherited
 * fPopupControl, and is exposed through PopupCalendar, which first ensures the child controls
 * exist. ShowPopupControl allows the popup only when ShowPopupCalendar is set and the browser
 * supports both calendars and popup calendars. During callbacks, OnLoad adds the popup back into
 * Controls when its calendar requests callbacks on month-view changes. The obsolete x-prefixed
 * properties forward sets to their replacements but return fixed values on get.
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
    [Designer(typeof(BaseDateTextBoxWithPopupCalendarDesigner))]
    [ControlBuilder(typeof(BaseDateTextBoxWithPopupCalendarControlBuilder))]
    public abstract class BaseDateTextBoxWithPopupCalendar : BaseDateTextBox
    {
        /// <summary>
        /// Starts true to match the DefaultValue(true) on ShowPopupCalendar, so designers persist
        /// only a change to false.
        /// </summary>
        protected bool fShowPopupCalendar = true;

        /// <summary>
        /// DateTime.MinValue means no date is assigned; the property's DefaultValue of an empty
        /// string converts to the same value, so an unassigned date is not serialized.
        /// </summary>
        protected DateTime fBlankMonthYearOnPopup = DateTime.MinValue;

        public BaseDateTextBoxWithPopupCalendar()
            : base()
        {
        }

        /// <summary>
        /// When true (default), it shows the popup calendar.
        /// When false, no popup is available.
        /// </summary>        
        [Description("Adds the popup calendar button to the right of the textbox.")]
        [Category("Popup Calendar")]
        [DefaultValue(true)]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 0)]
        public virtual bool ShowPopupCalendar
        {
            get
            {
                return this.fShowPopupCalendar;
            }
            set
            {
                this.fShowPopupCalendar = value;
            }
        }


        /// <summary>
        /// Replaced by ShowPopupCalendar.  Still listed for backward versions.  
        /// </summary>
        [DefaultValue(true)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("New property name: ShowPopupCalendar. This name still works for SET but not for GET.")]
        public bool xShowPopupB
        {
            // The getter reports true whatever ShowPopupCalendar holds; read ShowPopupCalendar for
            // the real setting.
            get
            {
                return true;
            }
            set
            {
                this.ShowPopupCalendar = value;
            }
        }


        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        [Editor(typeof(ExpandedPropertiesEditorTypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(PropertyGridTypeConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Popup Calendar")]
        [Description("The popup calendar control. Shown when ShowPopupCalendar is true.")]
        [MergableProperty(false)]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
        public virtual PopupCalendarForDateTextBox PopupCalendar
        {
            get
            {
                // Child controls are ensured first so that their creation can fill fPopupControl
                // before the type check. A null popup also fails the check and throws.
                this.EnsureChildControls();
                if (this.fPopupControl is PopupCalendarForDateTextBox)
                    return (PopupCalendarForDateTextBox)this.fPopupControl;
                else
                    throw new Exception("PopupCalendar is not a PopupCalendarForDateTextBox class.");
            }
        }

        /// <summary>
        /// Replaced by PopupCalendar.  Still listed for backward versions.  
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Obsolete("New property name: PopupCalendar. This name still works except in ASP.NET Declarative Syntax.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public PopupCalendarForDateTextBox xPopupCalendar
        {
            get
            {
                return this.PopupCalendar;
            }
        }

        /// <summary>
        /// Shows the month and year in the calendar popup when the textbox is blank.  
        /// Useful for date of birth dialogs where the user typically interacts with the popup calendar first.
        /// </summary>
        [Category("Popup Calendar")]
        [DefaultValue(typeof(DateTime), "")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20)]
        [Description("When assigned, the popup calendar will show the month and year of this date if the textbox is blank.")]
        public virtual DateTime BlankMonthYearOnPopup
        {
            get
            {
                return this.fBlankMonthYearOnPopup;
            }
            set
            {
                this.fBlankMonthYearOnPopup = value;
            }
        }


        /// <summary>
        /// Replaced by BlankMonthYearOnPopup.  Still listed for backward versions.  
        /// </summary>
        [DefaultValue(typeof(DateTime), "")]
        [Obsolete("New property name: BlankMonthYearOnPopup. This name still works for SET but not for GET.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public DateTime xBlankMonthYearOnPopup
        {
            // Always returns DateTime.MinValue; the stored value is read through
            // BlankMonthYearOnPopup.
            get
            {
                return DateTime.MinValue;
            }
            set
            {
                this.BlankMonthYearOnPopup = value;
            }
        }

        /// <summary>
        /// Only adds designer category, ordering and description; behavior comes from the base
        /// class.
        /// </summary>
        [Category("Popup Calendar")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
        [Description("Pops up the calendar when focus is set to the textbox.")]
        public override bool AutoPopupOnFocus
        {
            get
            {
                return base.AutoPopupOnFocus;
            }
            set
            {
                base.AutoPopupOnFocus = value;
            }
        }


        public override bool ShowPopupControl()
        {
            // All three conditions must hold: turning off ShowPopupCalendar or a browser lacking
            // either capability suppresses the popup.
            return this.fShowPopupCalendar && 
                   this.fDESPage.Browser.SupportsCalendar && 
                   this.fDESPage.Browser.SupportsPopupCalendar;
        }


        protected override BasePopupToggle CreatePopupControl()
        {
            return new PopupCalendarForDateTextBox();
        }

        /// <summary>
        /// Must equal the name of the PopupCalendar property above; renaming that property means
        /// changing this string.
        /// </summary>
        protected internal override string GetPopupPropertyName()
        {
            return "PopupCalendar";
        }
        protected override short GetPopupCommandID()
        {
            return (short)PopupCommand.Calendar;
        }


        protected override void AddParsedSubObject(object pObject)
        {
            // Literal controls, such as whitespace between tags in the markup, are dropped rather
            // than added as children.
            if (pObject is LiteralControl)
            {
                // we ignore literal controls.
                return;
            }
            // Only the first parsed popup calendar is kept; a later one is discarded, but the kept
            // popup still gets the ID. A control with ID "Birth" gets a popup with ID "Birth_PU",
            // and a null ID yields "_PU".
            if (pObject is PopupCalendarForDateTextBox)
            {
                if (this.fPopupControl == null)
                    this.fPopupControl = (PopupCalendarForDateTextBox)pObject;
                this.fPopupControl.ID = this.ID + "_PU";
                return;
            }
            base.AddParsedSubObject(pObject);
        }
        /// <summary>
        /// For AJAX callbacks, this needs to make sure the PopupCalendar is created.
        /// </summary>
        protected override void OnLoad(EventArgs pE)
        {
            // During a callback, when the calendar requests callbacks on month-view changes, the
            // popup is given the same "_PU" ID and added to Controls. This puts it back in the
            // control tree for the callback request. Outside callbacks, or when there is no popup
            // or calendar, nothing is added.
            base.OnLoad(pE);
            // IsCallback tips us off if we are during a callback.
            if (this.Page.IsCallback
                && this.fPopupControl != null
                && ((BasePopupCalendar)this.fPopupControl).Calendar != null
                && ((BasePopupCalendar)this.fPopupControl).Calendar.CallbackOnMonthViewChange)
            {
                this.fPopupControl.ID = this.ID + "_PU";
                this.Controls.Add(fPopupControl);
            }
        }

    }
}
