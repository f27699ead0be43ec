using System;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web;
using System.Web.UI;

namespace GarlaNia.DES
{
    /// <summary>
    /// BaseCalendar is an abstract class. It is the base class of both the Calendar and the CalendarExtender controls.
    /// You should never create a class of that type. It is documented here because it is the location of all 
    /// of the methods and properties of these controls.
    /// </summary>
    public abstract partial class BaseCalendar : BasePopupPanel, IPostBackEventHandler, IRenderAtDesignTime, IExpandedPropertiesEditor, IMouseOverEffect, IClientSideCreatesHTML, System.Web.UI.ICallbackEventHandler
    {




        #region FooterTextHorizontalAlign
        /// <summary>
        /// Sets the horizontal alignment for the FooterText.
        /// </summary>
        [DefaultValue(HorizontalAlign.Center)]
        [NotifyParentProperty(true)]
        [Category("Footer")]
        [Description("The horizontal alignment for text within the FooterText row.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 20)]
        public HorizontalAlign FooterTextHorizontalAlign
        {
            get
            {
                return fFooterTextHorizontalAlign;
            }
            set
            {
                fFooterTextHorizontalAlign = value;
            }
        }
        /// <summary>
        /// FooterTextCSSClass is replaced by FooterTextCssClass. This property returns an empty string and does not save or restore the value.
        /// </summary>
        [Obsolete("New property name: FooterTextCssClass. This name still works for SET but not for GET.")]
        [DefaultValue("")]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public string xFooterTextCSSClass
        {
            get
            {
                // The obsolete names below are write-through aliases. A get returns a fixed value,
                // the declared default, and never the real setting, so reading back through an old
                // name does not round-trip.
                return "";
            }
            set
            {
                // A set is forwarded to the current property, so validation and trimming in that
                // property apply here too.
                this.FooterTextCssClass = value;
            }
        }
        /// <summary>
        /// Prior name to FooterTextHorizontalAlign. This property returns HorizontalAlign.Center and does not save or restore the value.
        /// </summary>
        [Obsolete("New property name: FooterTextHorizontalAlign. This name still works for SET but not for GET.")]
        [DefaultValue(HorizontalAlign.Center)]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public HorizontalAlign xFooterTextHorizontalAlign
        {
            get
            {
                return HorizontalAlign.Center;
            }
            set
            {
                this.FooterTextHorizontalAlign = value;
            }
        }
        #endregion

        #region WeekNumber properties
        /// <summary>
        /// Week Number Column, the column before the WeekRows table, which provides week numbers. This property determines if it is present or not.
        /// </summary>
        /// <value></value>
        [DefaultValue(false)]
        [Category("Week number column")]
        [NotifyParentProperty(true)]
        [Description("Adds a column to the left of the week rows table which shows the week numbers.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0)]
        public bool ShowWeekNumbers
        {
            get
            {
                return fShowWeekNumbers;
            }
            set
            {
                fShowWeekNumbers = value;
            }
        }
        /// <summary>
        /// Prior name to ShowWeekNumbers. This supports SET only so existing applications won't break.
        /// This returns false for a GET and does not save the value.
        /// </summary>
        /// <value></value>
        [DefaultValue(false)]
        [Browsable(false)]
        [Obsolete("New property name: ShowWeekNumbers. This name still works for SET but not for GET.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool xShowWeekNumbersB
        {
            get
            {
                return false;
            }
            set
            {
                this.ShowWeekNumbers = value;
            }
        }
        /// <summary>
        /// The title to the Week number column of the WeekRows table.
        /// </summary>
        /// <value></value>
        [DefaultValue("")]
        [Localizable(true)]
        [Category("Week number column")]
        [NotifyParentProperty(true)]
        [Description("The title to the Week number column of the WeekRows table.")]
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
        public string  WeekNumberColTitle
        {
            get
            {
                return fWeekNumberColTitle;
            }
            set
            {
                // Trimming here means a null assignment throws NullReferenceException. Leading and
                // trailing whitespace is never stored.
                fWeekNumberColTitle = value.Trim();
            }
        }
        /// <summary>
        /// Prior name to WeekNumberColTitle. This supports SET only so existing applications won't break.
        /// You are unlikely to ever see it.
        /// </summary>
        /// <value></value>
        [DefaultValue("")]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("New property name: WeekNumberColTitle. This name still works for SET but not for GET.")]
        public string xWeekNumberColTitle
        {
            get
            {
                return "";
            }
            set
            {
                this.WeekNumberColTitle = value;
            }
        }
        
        /// <summary>
        /// The key used to look up the week number column title through String Lookup.
        /// The other way, using the WeekNumberColTitle, displays the same value for all languages and cultures, which is not always what you want if you are providing support for multilingual applications. 
        /// </summary>
        /// <value></value>
        [Category("Week number column")]
        [Description("Alternative to WeekNumberColTitle used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [NotifyParentProperty(true)]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 11)]
      [DefaultValue("")]
        public virtual string WeekNumberColTitleLookupID
        {
            get
            {
                return fWeekNumberColTitleLookupID;
            }
            set
            {
                fWeekNumberColTitleLookupID = value;
            }
        }
        /// <summary>
        /// Returns the week number column title resolved through String Lookup in the DateTime
        /// group. It is keyed by WeekNumberColTitleLookupID, with WeekNumberColTitle passed as the
        /// other argument.
        /// </summary>
        public virtual string GetLookedUpWeekNumberColTitle()
        {
            // The looked-up title is cached after the first call, and null means "not yet looked
            // up". Later changes to WeekNumberColTitle or WeekNumberColTitleLookupID are not
            // reflected in this cache. If StringIDLookup returns null, the lookup is repeated on
            // every call.
            if (fLookedupWeekNumberColTitle == null)
                fLookedupWeekNumberColTitle = StringLookup.StringIDLookup(this.WeekNumberColTitleLookupID, this.WeekNumberColTitle,
                        StringLookup.StringLookupGroup.DateTime);
            return fLookedupWeekNumberColTitle;
        }
        
        /// <summary>
        /// Determines a width of the Week Number column of the week rows table. Its value is in pixels. If 0, the width is automatically calculated.
        /// </summary>
        /// <value></value>
        [DefaultValue(0)]
        [Category("Week number column")]
        [NotifyParentProperty(true)]
        [Description("Determines a width of the Week Number column of the week rows table. Its value is in pixels. If 0, the width is automatically calculated.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20)]
        public int WeekNumberCellWidth
        {
            get
            {
                return fWeekNumberCellWidth;
            }
            set
            {
                // Zero is allowed and means automatic width. Negative values throw
                // ArgumentException and leave the previous width unchanged.
                if (value >= 0)
                    fWeekNumberCellWidth = value;
                else
                    throw (new ArgumentException("WeekNumberCellWidth must be 0 or higher."));
            }
        }
        /// <summary>
        /// Prior name to WeekNumberCellWidth. This supports SET only so existing applications won't break.
        /// You are unlikely to ever see it.
        /// </summary>
        /// <value></value>
        [DefaultValue(0)]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("New property name: WeekNumberCellWidth. This name still works for SET but not for GET.")]
        public int xWeekNumberCellWidth
        {
            get
            {
                return 0;
            }
            set
            {
                this.WeekNumberCellWidth = value;
            }
        }
        /// <summary>
        /// The horizontal alignment for the week number cells and title cell.
        /// </summary>
        /// <value></value>
        [DefaultValue(HorizontalAlign.Right)]
        [Category("Week number column")]
        [NotifyParentProperty(true)]
        [Description("The horizontal alignment for text within each week number cell, including the title.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30)]
        public HorizontalAlign WeekNumberHorizontalAlign
        {
            get
            {
                return fWeekNumberHorizontalAlign;
            }
            set
            {
                fWeekNumberHorizontalAlign = value;
            }
        }

        /// <summary>
        /// Prior name to WeekNumberHorizontalAlign. This supports SET only so existing applications won't break.
        /// You are unlikely to ever see it.
        /// </summary>
        /// <value></value>
        [DefaultValue(HorizontalAlign.Right)]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("New property name: WeekNumberHorizontalAlign. This name still works for SET but not for GET.")]
        public HorizontalAlign xWeekNumberHorizontalAlign
        {
            get
            {
                return HorizontalAlign.Right;
            }
            set
            {
                this.WeekNumberHorizontalAlign = value;
            }
        }

        /// <summary>
        /// The Cascading Style Sheet class that is applied to the week number column rows in WeekRows.
        /// You need to handle the formatting backgrounds, not just the text colors.
        /// </summary>
        /// <value></value>
        [DefaultValue("DES_CalWeekNumbers")]
        [Category("Week number column")]
        [NotifyParentProperty(true)]
        [Description("The Cascading Style Sheet name that is applied to the week number column on the week rows table. The default \"DES_CalWeekNumbers\" is in Calendar.css.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 40)]
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string WeekNumberCssClass
        {
            get
            {
                return fWeekNumberCssClass;
            }
            set
            {
                // Trim makes a null assignment throw NullReferenceException. A whitespace-only
                // class name is stored as an empty string.
                fWeekNumberCssClass = value.Trim();
            }
        }
        /// <summary>
        /// Prior name to WeekNumberCssClass. This supports SET only so existing applications won't break.
        /// You are unlikely to ever see it.
        /// </summary>
        /// <value></value>
        [DefaultValue("")]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("New property name: WeekNumberCssClass. This name still works for SET but not for GET.")]
        public string xWeekNumberCssClass
        {
            get
            {
                return "";
            }
            set
            {
                this.WeekNumberCssClass = value;
            }
        }
        #endregion

        /// <summary>
        /// Executes the java script code when the selected date changes. 
        /// Use OnSelectionChangedScript.
        /// </summary>
        [Obsolete("New property name: OnSelectionChangedScript. This name still works for SET but not GET.")]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [DefaultValue("")]
        public string xOnSelectionChanged
        {
            get
            {
                return "";
            }
            set
            {
                this.OnSelectionChangedScript = value;
            }
        }

        #region OnSelectionChangedScript
        /// <summary>
        /// Executes the java script code when the selected date changes. 
        /// If not empty, the explicit code is run. It assumes that it includes a complete javascript statement.
        /// </summary>
        [DefaultValue("")]
        [Category("Client-Side Hooks")]
        [Description("Javascript that is called by the browser when the selected date changes. It should include a complete javascript statement.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 0)]
        [NotifyParentProperty(true)]
        [MergableProperty(false)]
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string OnSelectionChangedScript
        {
            get
            {
                return fOnSelectionChangedScript;
            }
            set
            {
                // The script is trimmed, so null is not accepted and surrounding whitespace is
                // dropped before the script is emitted.
                fOnSelectionChangedScript = value.Trim();
            }
        }   
        /// <summary>
        /// Prior name to OnSelectionChangedScript. This supports SET only so existing applications won't break.
        /// You are unlikely to ever see it.
        /// </summary>
        /// <value></value>
        [DefaultValue("")]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("New property name: OnSelectionChangedScript. This name still works for SET but not for GET.")]
        public string xOnSelectionChangedScript
        {
            get
            {
                return "";
            }
            set
            {
                this.OnSelectionChangedScript = value;
            }
        }
        #endregion

        /// <summary>
        /// Prior name to OnMonthViewChangedScript. This supports SET only so existing applications won't break.
        /// </summary>
        [Obsolete("New property name: OnMonthViewChangedScript. This name still works for SET but not for GET.")]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [DefaultValue("")]
        public string xOnMonthViewChangedScript
        { 
            get
            {
                return "";
            }
            set
            {
                this.OnMonthViewChangedScript = value;
            }
        }
        /// <summary>
        /// Executes the java script code when the current month viewed changes. 
        /// If not empty, the explicit code is run. It assumes that it includes a complete javascript statement.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)]
        [DefaultValue("")]
        [Category("Client-Side Hooks")]
        [Description("Javascript that is called by the browser when the current month viewed changes.")]
        [NotifyParentProperty(true)]
        [MergableProperty(false)]
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string OnMonthViewChangedScript
        {
            get
            {
                return fOnMonthViewChangedScript;
            }
            set
            {
                // Trimmed like OnSelectionChangedScript, so null is rejected.
                fOnMonthViewChangedScript = value.Trim();
            }

        }

        #region AllChangesNotify
        /// <summary>
        /// Determines when the OnSelectionChangedScript client side code gets executed.
        /// </summary>
        [DefaultValue(typeof(AllChangesNotify), "Auto")]
        [Category("Client-Side Hooks")]
        [Description("Determines when the OnSelectionChangedScript client side code is called.")]
        [NotifyParentProperty(true)]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
        public virtual AllChangesNotify AllChangesNotify
        {
            get
            {
                return fAllChangesNotify;
            }
            set
            {
                fAllChangesNotify = value;
            }
        }
        /// <summary>
        /// Prior name to AllChangesNotify. This property returns AllChangesNotify.Auto and does not save or restore the value.
        /// </summary>
        [Obsolete("New property name: AllChangesNotify. This name still works for SET but not for GET.")]
        [DefaultValue(typeof(AllChangesNotify), "Auto")]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public AllChangesNotify xAllChangesNotify
        {
            get
            {
                return AllChangesNotify.Auto;
            }
            set
            {
                this.AllChangesNotify = value;
            }
        }

        #endregion


        #region ClientSideCreatesHTML
        /// <summary>
        /// Determines if some of the HTML for the control is created on the client-side. 
        /// This results in a smaller page, but may slow down the initialization of the page
        /// or the first time the popup opens.
        /// </summary>
        [DefaultValue(ClientSideCreatesHTML.Default)]
        [Category("Behavior")]
        [Description("Determines if some of the HTML is created on the client-side. This reduces the size of the HTML output, but may slow down the initialization of the page or the time to first open the popup.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 110)]
        public virtual ClientSideCreatesHTML ClientSideCreatesHTML
        {
            get
            {
                return fClientSideCreatesHTML;
            }
            set
            {
                fClientSideCreatesHTML = value;
            }

        }

        /// <summary>
        /// Backward compatibility only. This has been replaced with the ClientSideCreatesHTML property.
        /// It always returns true upon get and does not save or restore.
        /// </summary>
        /// <value></value>
        [Obsolete("This property is ignored. Replaced by the ClientSideCreatesHTML property.")]
        [DefaultValue(true)]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool xFasterClientB
        {
            get
            {
                return true;
            }
            // Setting this has no effect. Use ClientSideCreatesHTML to control client-side HTML
            // creation.
            set
            {
                //ignore
            }
        }

        #endregion

        #region Visible
        /// <summary>
        /// Gets and sets whether the calendar will render itself.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 200)]
        [Category("Behavior")]
        public override bool Visible
        {
            // This override adds designer categorization only; storage and behavior come from the
            // base class.
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }
        #endregion

        #region Enabled
        /// <summary>
        /// Determines if the Calendar is Enabled or not.
        /// </summary>
        [Category("Behavior")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 210)]
        public override bool Enabled
        {
            // This override adds designer attributes only; state is kept by the base class.
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }
        #endregion

        /// <summary>
        /// Opts this control into change monitor groups. Without it, the ChangeMonitorGroups
        /// override would have no effect on the base behavior.
        /// </summary>
        protected override bool SupportsChangeMonitorGroups { get { return true; } }
        /// <summary>
        /// The override exists to make ChangeMonitorGroups visible and content-serialized in the
        /// designer. Its value is stored by the base class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always), Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public override String ChangeMonitorGroups
        {
            get
            {
                return base.ChangeMonitorGroups;
            }
            set
            {
                base.ChangeMonitorGroups = value;
            }
        }

        #region EnableContextMenu
        /// <summary>
        /// Determines if a right click on the calendar will popup a context menu. 
        /// </summary>
        [DefaultValue(true)]
        [Category("Context Menu")]
        [Description("Determines if a right click on the calendar will popup a context menu.")]
        [NotifyParentProperty(true)]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0)]
        public bool EnableContextMenu
        {
            get
            {
                return fEnableContextMenu;
            }
            set
            {
                fEnableContextMenu = value;
            }
        }
        /// <summary>
        /// EnableContextMenuB was replaced by EnableContextMenu. 
        /// This returns true and does not save or restore the value.
        /// </summary>
        [Obsolete("New property name: EnableContextMenu. This name still works for SET but not for GET.")]
        [DefaultValue(true)]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool xEnableContextMenuB
        {
            get
            {
                return true;
            }
            set
            {
                EnableContextMenu = value;
            }
        }
        #endregion

        #region ContextMenu
        /// <summary>
        /// The popup menu of commands offered on a right click and on the Help button.
        /// </summary>
        [TypeConverter(typeof(PropertyGridTypeConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Context Menu")]
        [Description("The popup menu of commands offered on a right click and on the Help button.")]
        [Editor(typeof(ExpandedPropertiesEditorTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [NotifyParentProperty(true)]
        [MergableProperty(false)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
        public ShareablePopupMenu ContextMenu
        {
            get
            {
                // Child controls are built before returning, because the menu field is filled
                // during child control creation. Without this call, early access could return
                // null.
                EnsureChildControls();
                return fContextMenu;
            }
        }

        /// <summary>
        /// Prior name  ContextMenu property.  This name still works except in ASP.NET Declarative Syntax.
        /// </summary>
        [Obsolete("New property name  ContextMenu property.  This name still works except in ASP.NET Declarative Syntax.")]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ShareablePopupMenu xContextMenu
        {
            get
            {
                // This returns the same instance as ContextMenu, including the EnsureChildControls
                // call. It has no setter, and it is hidden from designer serialization, so it is
                // not usable from declarative markup.
                return ContextMenu;
            }

        }
        #endregion

        #region SpecialDates


        #region SpecialDatesControlID
        /// <summary>
        /// The ID of the SpecialDates control that connects to this control, in order to satisfy the requests made by the DayCellFormatter. 
        /// </summary>
        [Category("Special Dates")]
        [Description("The SpecialDates control whose dates will customize the look and actions on days of the calendar.")]
        [MergableProperty(false)]
        [DefaultValue("")]
        [Editor(typeof(SpecialDatesControlConnectionTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [RefreshPropertiesAttribute(RefreshProperties.All)]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0)]
        public virtual string SpecialDatesControlID
        {
            get
            {
                // The ID is stored on the shared connection object rather than in a field, so
                // setting this also affects what SpecialDatesControl returns.
                return this.SpecialDatesConnection.ControlID;
            }
            set
            {
                this.SpecialDatesConnection.ControlID = value;
            }

        }
        /// <summary>
        /// Prior name to SpecialDatesControlID. This property is provided for backward
        /// compatibility only.  If you get, it always returns "". 
        /// </summary>
        [Obsolete("New property name: SpecialDatesControlID. This name still works for SET but not for GET.")]
        [DefaultValue("")]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public string xSpecialDatesControlID
        {
            get
            {
                return "";
            }
            set
            {
                this.SpecialDatesControlID = value;
            }
        }

        /// <summary>
        /// An alternative to SpecialDatesControlID, but this uses a reference to the SpecialDates control, rather than its ID.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Control SpecialDatesControl
        {
            get
            {
                return this.SpecialDatesConnection.ControlInstance;
            }
            set
            {
                // Assigning an instance goes through the same connection that holds
                // SpecialDatesControlID.
                this.SpecialDatesConnection.ControlInstance = value;
            }
        }

        /// <summary>
        /// Provides an object that connects or disconnects this control to the SpecialDates control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SpecialDatesControlConnection SpecialDatesConnection
        {
            get
            {
                // The connection is created lazily on first access. SpecialDatesControlID and
                // SpecialDatesControl both read and write through this one object, so the ID and
                // the instance reference stay in step.
                if (fSpecialDatesConnection == null)
                    fSpecialDatesConnection = new SpecialDatesControlConnection(this, true, "SpecialDatesControlID", this);
                return fSpecialDatesConnection;
            }
        }
        #endregion

        #region DayCellFormatter
        /// <summary>
        /// The formatting for rendering a Day Cell when it has a special date defined.
        /// </summary>
        [Category("Special Dates")]
        [Description("The formatting used inside the Day Cell when using the SpecialDates control and the date has a special date defined.")]
        [Editor(typeof(PropertyGridUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [NotifyParentProperty(true)]
        [TypeConverter(typeof(PropertyGridTypeConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
        public virtual CellSpecialDatesFormatter DayCellFormatter
        {
            get
            {
                
                // The formatter is created lazily, with this control as its owner.
                if (fDayCellFormatter == null)
                    fDayCellFormatter = new CellSpecialDatesFormatter(this);
                // A formatter can exist without an owner, for example one that lost its owner
                // after creation. This check re-attaches it on each get so it always reports back
                // to this control.
                if (fDayCellFormatter.Owner == null)
                    fDayCellFormatter.SetOwner(this);
                return fDayCellFormatter;
            }
        }
        /// <summary>
        /// Prior name  DayCellFormatter.  This name still works except in ASP.NET Declarative Syntax.
        /// </summary>
        [Obsolete("New property name  DayCellFormatter.  This name still works except in ASP.NET Declarative Syntax")]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CellSpecialDatesFormatter xDayCellFormatter
        {
            get
            {
                return DayCellFormatter;
            }

        }
        #endregion

        #region ExpandedDateFormatter
        /// <summary>
        /// The formatting for rendering a special date's Expanded Date View 
        /// </summary>
        [Category("Special Dates")]
        [Description("The formatting for the Expanded Date View, a popup that expands the information of a Day Cell. Requires the SpecialDates control and the date has a special date defined.")]
        [Editor(typeof(PropertyGridUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [NotifyParentProperty(true)]
        [TypeConverter(typeof(PropertyGridTypeConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 200)]
        public virtual ExpandedSpecialDatesFormatter ExpandedDateFormatter
        {
            get
            {

                // The formatter is created lazily and owned by this control. The owner check below
                // re-attaches a formatter whose Owner is null, so callers always receive an owned
                // instance.
                if (fExpandedDateFormatter == null)
                    fExpandedDateFormatter = new ExpandedSpecialDatesFormatter(this);
                if (fExpandedDateFormatter.Owner == null)
                    fExpandedDateFormatter.SetOwner(this);
                return fExpandedDateFormatter;
            }
        }
        /// <summary>
        /// Prior name  ExpandedDateFormatter.  This name still works except in ASP.NET Declarative Syntax.
        /// </summary>
        [Obsolete("New property name  ExpandedDateFormatter.  This name still works except in ASP.NET Declarative Syntax")]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ExpandedSpecialDatesFormatter xExpandedDateFormatter
        {
            get
            {
                return ExpandedDateFormatter;
            }

        }
        #endregion
        #endregion

        #region PostBacksAndCallBacks

        #region AutoPostBackOnSelectionChange
        /// <summary>
        /// Determines if a postback occurs when a selection occurs. 
        /// When true, a post back occurs and you can use the SelectedDateChanged event and the SelectedDate property.
        /// </summary>
        [Category("PostBacks and CallBacks")]
        [Description("Determines whether Selection changes post back.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0)]
        [DefaultValue(false)]
        public virtual bool AutoPostBackOnSelectionChange
        {
            get
            {
                return fAutoPostBackOnSelectionChange;
            }
            set
            {
                fAutoPostBackOnSelectionChange = value;
            }
        }
        /// <summary>
        /// AutoPostBackOnSelectionChangeB was replaced by AutoPostBackOnSelectionChange. 
        /// This returns false and does not save or restore the value.
        /// </summary>
        [Obsolete("New property name: AutoPostBackOnSelectionChange. This name still works for SET but not for GET.")]
        [DefaultValue(false)]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool xAutoPostBackOnSelectionChangeB
        {
            get
            {
                return false;
            }
            set
            {
                AutoPostBackOnSelectionChange = value;
            }
        }
        #endregion

        #region AutoPostBackOnMonthViewChange

        /// <summary>
        /// Determines if a postback occurs when the month viewed changes. 
        /// When true, a post back occurs and you can use the MonthViewChanged event and the MonthViewed property.
        /// </summary>
        [Category("PostBacks and CallBacks")]
        [Description("Determines if changes to the month viewed cause a post back.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
        [DefaultValue(false)]
        public virtual bool AutoPostBackOnMonthViewChange
        {
            get
            {
                return fAutoPostBackOnMonthViewChange;
            }
            set
            {
                fAutoPostBackOnMonthViewChange = value;
            }
        }
        /// <summary>
        /// AutoPostBackOnMonthViewChangeB was replaced by AutoPostBackOnMonthViewChange. 
        /// This returns false and does not save or restore the value.
        /// </summary>
        [Obsolete("New property name: AutoPostBackOnMonthViewChange. This name still works for SET but not for GET.")]
        [DefaultValue(false)]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool xAutoPostBackOnMonthViewChangeB
        {
            get
            {
                return false;
            }
            set
            {
                AutoPostBackOnMonthViewChange = value;
            }
        }
        #endregion

        /// <summary>
        /// Determines if when the month viewed changes, the code will use a callback to update the client-side HTML displaying the month or perform a full post back.
        /// </summary>
        [Category("PostBacks and CallBacks")]
        [Description("Used when AutoPostBackOnMonthViewChange is true. When true, it uses a client-side callback just to update the SpecialDates control through the MonthViewChanged event handler. When false, it is a full post back allowing you to update any controls on the page.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 110)]
        [DefaultValue(false)]
        public virtual bool CallbackOnMonthViewChange
        {
            get
            {
                return fCallbackOnMonthViewChange;
            }
            set
            {
                fCallbackOnMonthViewChange = value;
            }
        }
        /// <summary>
        /// CallbackOnMonthViewChangeB was replaced by CallbackOnMonthViewChange. 
        /// This returns false and does not save or restore the value.
        /// </summary>
        [Obsolete("New property name: CallbackOnMonthViewChange. This name still works for SET but not for GET.")]
        [DefaultValue(false)]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool xCallbackOnMonthViewChangeB
        {
            get
            {
                return false;
            }
            set
            {
                CallbackOnMonthViewChange = value;
            }
        }

        /// <summary>
        /// While waiting for the client side callback to complete, this HTML is displayed to the user.
        /// </summary>
        [Category("PostBacks and CallBacks")]
        [Description("When using CallbackOnMonthViewChange, this provides HTML that is shown during the callback to let the user know there is a brief delay. It can contain HTML tags like span and img to add visualization.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 120)]
        [DefaultValue("Updating")]
        [Localizable(true)]
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public virtual string CallbackStatusMsg
        {
            get
            {
                return fCallbackStatusMsg;
            }
            set
            {
                fCallbackStatusMsg = value;
            }
        }
        /// <summary>
        /// Prior name to CallbackStatusMsg. This supports SET only so existing applications won't break.
        /// It no longer stores the value, always returning an empty string.
        /// In your code, use the CallbackStatusMsg property.
        /// </summary>
        [Obsolete("New property name: CallbackStatusMsg. This name still works for SET but not for GET.")]
        [DefaultValue("")]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public string xCallbackStatusMsg
        {
            get
            {
                return "";
            }
            set
            {
                CallbackStatusMsg = value;
            }
        }

        /// <summary>
        /// Alternative to the CallbackStatusMsg property which is used to find the string inside the resources, database and files provided by String Lookup.
        /// </summary>
        [Category("PostBacks and CallBacks")]
        [Description("Alternative to CallbackStatusMsg used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 121)]
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        public virtual string CallbackStatusMsgLookupID
        {
            get
            {
                return fCallbackStatusMsgLookupID;
            }
            set
            {
                fCallbackStatusMsgLookupID = value;
            }
        }
        /// <summary>
        /// Returns the callback status HTML resolved through String Lookup in the DateTime group.
        /// It is keyed by CallbackStatusMsgLookupID, with CallbackStatusMsg passed as the other
        /// argument.
        /// </summary>
        public virtual string GetLookedUpCallbackStatusMsg()
        {
            // The result is cached the same way as the week number title. A null from the lookup
            // means it runs again on the next call, and later changes to CallbackStatusMsg or its
            // lookup ID are ignored once a value is cached.
            if (fLookedupCallbackStatusMsg == null)
                fLookedupCallbackStatusMsg = StringLookup.StringIDLookup(this.CallbackStatusMsgLookupID, this.CallbackStatusMsg,
                        StringLookup.StringLookupGroup.DateTime);
            return fLookedupCallbackStatusMsg;
        }

        #region AlwaysInvokeOnMonthViewChangedEvent
        /// <summary>
        /// When MonthViewChanged event is active, determines how frequently it runs.
        /// </summary>
        [Category("PostBacks and CallBacks")]
        [Description("When the MonthViewChanged event is setup, it is fired depending on the rules here. When true, it is fired with each page load. When false, it is only fired on a post back caused by a month change using the AutoPostBackOnMonthChanged property.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 150)]
        [DefaultValue(false)]
        public virtual bool AlwaysInvokeOnMonthViewChangedEvent
        {
            get
            {
                return fAlwaysInvokeOnMonthViewChangedEvent;
            }
            set
            {
                fAlwaysInvokeOnMonthViewChangedEvent = value;
            }
        }
        /// <summary>
        /// AlwaysInvokeOnMonthViewChangedEventB was replaced by AlwaysInvokeOnMonthViewChangedEvent. 
        /// This returns false and does not save or restore the value.
        /// </summary>
        [Obsolete("New property name: AlwaysInvokeOnMonthViewChangedEvent. This name still works for SET but not for GET.")]
        [DefaultValue(false)]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool xAlwaysInvokeOnMonthViewChangedEventB
        {
            get
            {
                return false;
            }
            set
            {
                AlwaysInvokeOnMonthViewChangedEvent = value;
            }
        }
        #endregion

        #region Events

        #region SelectedDateChanged
        /// <summary>
        /// Fires when a post back occurs and a new date is selected by the user.
        /// </summary>
        [Category("PostBacks and CallBacks")]
        [Description("Fires on post back when SelectedDate has changed.")]

        public event EventHandler SelectedDateChanged;
        /// <summary>
        /// This is the obsolete name for SelectedDateChanged. It is raised only when
        /// SelectedDateChanged has no subscribers.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("New property name  SelectedDateChanged. This event still works.")]
        public event EventHandler OnDateChanged;
        /// <summary>
        /// Raises the date-change event, using the flag shared by both event names to limit it to
        /// one invocation per instance. Clearing that flag is left to code outside this method, so
        /// nothing here resets it.
        /// </summary>
        virtual public void OnSelectedDateChanged()
        {

            // The shared fFiredOnSelectedDateChanged flag lets the event fire at most once per
            // instance, even if this method is called again. If a SelectedDateChanged handler
            // exists, the flag is set before the obsolete OnDateChanged check, so OnDateChanged
            // subscribers are never called when both events have handlers. OnDateChanged runs only
            // when SelectedDateChanged has no subscribers.
            if (SelectedDateChanged != null && !fFiredOnSelectedDateChanged)
            {
                // The flag is set before invoking the handler, so if the handler calls
                // OnSelectedDateChanged again, the nested call does nothing and cannot recurse.
                fFiredOnSelectedDateChanged = true;
                SelectedDateChanged(this, EventArgs.Empty);
            }
            // This is reached with the flag still clear only when SelectedDateChanged had no
            // handler or had already fired. OnDateChanged is therefore a fallback for pages that
            // subscribe only to the old event name.
            if (OnDateChanged != null && !fFiredOnSelectedDateChanged)
            {
                fFiredOnSelectedDateChanged = true;
                OnDateChanged(this, EventArgs.Empty);
            }

        }
        #endregion



        #endregion



        #endregion

    }
}
