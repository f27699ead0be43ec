using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Design;

namespace GarlaNia.DES
{
   /// <summary>
   /// Displays a Month and Year.
   /// </summary>
   [
   ToolboxData("<{0}:MonthYearTextBox runat=\"server\"></{0}:MonthYearTextBox>"),
   ControlBuilder( typeof( MonthYearTextBoxControlBuilder ) ),
   Designer(typeof(MonthYearTextBoxDesigner))
   ]
   public class MonthYearTextBox : BaseDateTextBox
   {
      #region Fields / Initialization
      /// <summary>
      /// Created on first read of ConnectToMonthYearPickerConnection, so it stays null until a
      /// picker connection is touched.
      /// </summary>
      protected MonthYearPickerControlConnection fConnectToMonthYearPickerConnection;
      /// <summary>
      /// Only one of the conditions in ShowPopupControl; the browser must also support the picker
      /// and popups.
      /// </summary>
      protected bool fShowPopupMonthYearPicker = true;

      /// <summary>
      /// Initializations
      /// </summary>
      public MonthYearTextBox() : base()
      {
         // The defaults set here must match the DefaultValue attributes on the overriding
         // properties, or the designer will persist values that equal the real default.
         EnableContextMenu = false;
         // assign different default commands
         TodayCommandName = "This Month";
         // Day stepping makes no sense for a month-year value, so only month and year keys get new
         // defaults; the day keys are hidden below.
         PopupCommandName = "Month Year Picker";
         PrevMonthCommandKeys = "DOWN , - <";
         NextMonthCommandKeys = "UP . + >";
         PrevYearCommandKeys = "PAGEDOWN";
         NextYearCommandKeys = "PAGEUP";

             // A letter key, so the popup can be opened with a single keystroke while typing.
             PopupCommandKeys = "M";
      }
      #endregion
      #region Properties
      #region Popup MonthYearPicker
      /// <summary>
      /// Indicates that the Button for the popup MonthYearPicker control is visible and running
      /// </summary>
      [DefaultValue( true )]
      [Category("Popup MonthYearPicker")]
      [Description("Adds the popup MonthYearPicker button to the right of the textbox.")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,0)]
      public virtual bool ShowPopupMonthYearPicker
      {
          // Reading this alone does not tell whether the popup will show; ShowPopupControl also
          // checks the browser.
          get { return fShowPopupMonthYearPicker; }
          set {fShowPopupMonthYearPicker = value;}
      }

      /// <summary>
      /// OBSOLETE version
      /// </summary>
      [Obsolete("New property name: ShowPopupMonthYearPicker. This name still works for SET but not for GET.")]
      [Browsable(false), DefaultValue(true), EditorBrowsable(EditorBrowsableState.Never)]
      public bool xShowPopupB
      {
         // Always reports true whatever was set, so code that reads this name never sees a false
         // assignment.
         get{return true;}
         set {ShowPopupMonthYearPicker = value;}
      }


      /// <summary>
      /// Supplies access to the popup MonthYearPicker control and its properties.
      /// </summary>
      [Category("Popup MonthYearPicker")]
      [Description("The popup MonthYearPicker control.")]
      [PersistenceMode(System.Web.UI.PersistenceMode.InnerProperty)]
      [Editor(typeof(ExpandedPropertiesEditorTypeEditor), typeof( System.Drawing.Design.UITypeEditor))]
      [TypeConverter(typeof(PropertyGridTypeConverter))]
      [MergableProperty(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Required,10)]
      public virtual PopupMonthYearPickerForMYTextBox PopupMonthYearPicker
      {
         get
         {
            // fPopupControl is created or taken from markup during child control creation, so it
            // must run before the type check.
            EnsureChildControls();
            // The base class holds the popup as a general type; anything other than the month-year
            // popup here means the markup or CreatePopupControl supplied the wrong class.
            if (fPopupControl is PopupMonthYearPickerForMYTextBox)
            {
               return (PopupMonthYearPickerForMYTextBox)fPopupControl;
            }
            else
               throw new System.Exception("PopupMonthYearPicker is not a PopupMonthYearPickerForMYTextBox class.");
         }
      }

      /// <summary>
      /// OBSOLETE version
      /// </summary>
      [Obsolete("New property name: PopupMonthYearPicker. This name still works except in ASP.NET Declarative Syntax.")]
      [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
      public PopupMonthYearPickerForMYTextBox xPopupMonthYearPicker
      {
         // Forwards to the new property, so the same instance and the same exception apply.
         get{return PopupMonthYearPicker;}
      }
      #endregion
      #region Behavior
      /// <summary>
      /// Overridden only to move the property into the popup category and give it month-year
      /// wording in the designer.
      /// </summary>
      [Category("Popup MonthYearPicker")]
      [Description("Pops up the MonthYearPicker when focus is set to the textbox.")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,100)]
      public override bool AutoPopupOnFocus
      {
          // Behaviour is unchanged from the base class; only the attributes differ.
          get { return base.AutoPopupOnFocus; }
          set { base.AutoPopupOnFocus = value; }
      }

      /// <summary>
      /// Overridden only to reword the designer description.
      /// </summary>
      [Description("Links to another MonthYearTextBox control that reflects the end of a date range.")]
      public override string RangeEndControlID
      {
          get { return base.RangeEndControlID; }
          set { base.RangeEndControlID = value; }
      }
      /// <summary>
      /// Identifies the MonthYearPicker to fill with the date entered into this control.
      /// </summary>
      [Category("Behavior")]
      [Description("Connects this control to a MonthYearPicker. Use it when the PopupMonthYearPicker control isn't enabled on this control.")]
      [DefaultValue("")]
      [MergableProperty(false)]
      [Editor(typeof(MonthYearPickerControlConnectionTypeEditor), typeof( System.Drawing.Design.UITypeEditor))]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed,210)]
      public virtual string ConnectToMonthYearPickerControlID
      {
         // Reading this creates the connection object on first use.
         get{return ConnectToMonthYearPickerConnection.ControlID;}
         set{ConnectToMonthYearPickerConnection.ControlID = value;}
      }

      /// <summary>
      /// OBSOLETE version
      /// </summary>
      [Obsolete("New property name: ConnectToMonthYearPickerControlID. This name still works for SET but not for GET.")]
      [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue("")]
      public string xAutoTransferToMYPickerID
      {
         // Always returns an empty string, so the value set through this name can only be read
         // back through ConnectToMonthYearPickerControlID.
         get {return "";}
         set {ConnectToMonthYearPickerControlID = value;}
      }

      /// <summary>
      /// Identifies the control to automatically fill with the date entered into this control.  Assign this only in the code.
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
      public virtual MonthYearPicker ConnectToMonthYearPickerControl
      {
          // The cast throws if the connection resolves to a control that is not a MonthYearPicker.
          get { return (MonthYearPicker)ConnectToMonthYearPickerConnection.ControlInstance; }
          set { ConnectToMonthYearPickerConnection.ControlInstance = value; }
      }

      /// <summary>
      /// Use this when you want to connect to a MonthYearPicker that doesn't exist at design time or you want to
      /// change it at runtime. Don't hold onto this object, because it'll be revised across postbacks.
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
      public MonthYearPickerControlConnection ConnectToMonthYearPickerConnection
      {
         // Lazy creation keeps one connection per control instance; passing true lets the
         // connection have no control at all.
         get
         {
            if (fConnectToMonthYearPickerConnection == null)
               fConnectToMonthYearPickerConnection = new MonthYearPickerControlConnection(this, true, "ConnectToMonthYearPickerControlID", this);
            return fConnectToMonthYearPickerConnection;
         }
      }
      #endregion
      #region Commands
      /// <summary>
      /// Describes the Today keystroke or button's action.  By default, it is "This Month".
      /// </summary>
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,0)]
      [Category("Commands"), DefaultValue("This Month")]
      public override string TodayCommandName
      {
          // Overridden only so the designer shows "This Month" as the default, matching the
          // constructor.
          get { return base.TodayCommandName; }
          set { base.TodayCommandName = value; }
      }

      /// <summary>
      /// Moving the next day is not supported on this control.
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
      public override string NextDayCommandName
      {
        // Hidden from the designer and from IntelliSense because day stepping does not apply; the
        // value still passes through to the base.
        get { return base.NextDayCommandName; }
        set { base.NextDayCommandName = value; }
      }

      /// <summary>
      /// LookupID alias property for NextDayCommandName
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
      public override string NextDayCommandNameLookupID
      {
        get { return base.NextDayCommandNameLookupID; }
        set { base.NextDayCommandNameLookupID = value; }
      }
      /// <summary>
      /// Moving the prev day is not supported on this control.
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
      public override string PrevDayCommandName
      {
        get { return base.PrevDayCommandName; }
        set { base.PrevDayCommandName = value; }
      }

      /// <summary>
      /// LookupID alias property for PrevDayCommandName
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
      public override string PrevDayCommandNameLookupID
      {
        get { return base.PrevDayCommandNameLookupID; }
        set { base.PrevDayCommandNameLookupID = value; }
      }

      /// <summary>
      /// Used in the ContextMenu of the popup control.  Identifies the name of the option to open to the popup MonthYearPicker
      /// </summary>
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,80)]
      [Category("Commands"), DefaultValue("Month Year Picker")]
      public override string PopupCommandName
      {
        get { return base.PopupCommandName; }
        set { base.PopupCommandName = value; }
      }

      /// <summary>
      /// Moving the next day is not supported on this control.
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
      public override string NextDayCommandKeys
      {
        get { return base.NextDayCommandKeys; }
        set { base.NextDayCommandKeys = value; }
      }

      /// <summary>
      /// LookupID alias for NextDayCommandKeys
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
      public override string NextDayCommandKeysLookupID
      {
          get { return base.NextDayCommandKeysLookupID; }
          set { base.NextDayCommandKeysLookupID = value; }
      }

      /// <summary>
      /// Moving the prev day is not supported on this control.
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
      public override string PrevDayCommandKeys
      {
        get { return base.PrevDayCommandKeys; }
        set { base.PrevDayCommandKeys = value; }
      }

      /// <summary>
      /// LookupID alias for PrevDayCommandKeys
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
      public override string PrevDayCommandKeysLookupID
      {
          get { return base.PrevDayCommandKeysLookupID; }
          set { base.PrevDayCommandKeysLookupID = value; }
      }

      /// <summary>
      /// List of keys associated with displaying the previous month from a popup calendar.
      /// Separate each key with spaces.  Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END,
      /// F1..F12, DELETE
      /// </summary>
      [DefaultValue("DOWN , - <")]
      [Category("Commands")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,45)]
      public override string PrevMonthCommandKeys
      {
          get { return base.PrevMonthCommandKeys; }
          set { base.PrevMonthCommandKeys = value; }
      }

      /// <summary>
      /// List of keys associated with displaying the next month from a popup calendar.
      /// Separate each key with spaces.  Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END,
      /// F1..F12, DELETE
      /// </summary>
      [DefaultValue("UP . + >")]
      [Category("Commands")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,55)]
      public override string NextMonthCommandKeys
      {
          get { return base.NextMonthCommandKeys; }
          set { base.NextMonthCommandKeys = value; }
      }

      /// <summary>
      /// List of keys associated with displaying the previous year from a popup calendar.
      /// Separate each key with spaces.  Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END,
      /// F1..F12, DELETE
      /// </summary>
      [DefaultValue("PAGEDOWN")]
      [Category("Commands")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,65)]
      public override string PrevYearCommandKeys
      {
          get { return base.PrevYearCommandKeys; }
          set { base.PrevYearCommandKeys = value; }
      }

      /// <summary>
      /// List of keys associated with displaying the next year from a popup calendar.
      /// Separate each key with spaces.  Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END,
      /// F1..F12, DELETE
      /// </summary>
      [DefaultValue("PAGEUP")]
      [Category("Commands")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,75)]
      public override string NextYearCommandKeys
      {
          get { return base.NextYearCommandKeys; }
          set { base.NextYearCommandKeys = value; }
      }

      /// <summary>
      /// List of keys for popping up the drop down month year picker
      /// Separate each key with spaces.  Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END,
      /// F1..F12, DELETE
      /// </summary>
      [DefaultValue("M")]
      [Category("Commands")]
      [Description("One or more keystrokes that will invoke the Popup MonthYearPicker command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,85)]
      public override string PopupCommandKeys
      {
          get { return base.PopupCommandKeys; }
          set { base.PopupCommandKeys = value; }
      }
      #endregion
      #region Date Range
      /// <summary>
      /// Limits the minimum days from the select date.  Allowed values: between 0 and 180.
      /// </summary>
      [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
      public override short RangeMinDays
      {
          get { return base.RangeMinDays; }
          set { base.RangeMinDays = value; }
      }
      /// <summary>
        /// When tabbing off this control, if the textbox is blank, the value in the RangeStartControl will be transferred
      /// to this control.
      /// </summary>
      [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
      public override bool RangeFillInBlank
      {
          get { return base.RangeFillInBlank; }
          set { base.RangeFillInBlank = value; }
      }
      #endregion
      #region Context Menu
      /// <summary>
      /// Recommended importance places this near the top of the property grid; the default is false
      /// because the constructor turns the menu off.
      /// </summary>
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended,0)]
      [DefaultValue(false), Category("Context Menu")]
      public override bool EnableContextMenu
      {
          get { return base.EnableContextMenu; }
          set { base.EnableContextMenu = value; }
      }
      #endregion
      #endregion
      #region Methods
         #region Overridden Method Implementations
         /// <summary>
         /// Returns a class instance that can format a date into month, month name, year, short year, etc.
         /// </summary>
         protected override BaseDateTextBoxesDESTypeConverter GetTypeConverter()
         {
             // A new converter on each call; the caller owns it.
             return new MonthYearTextBoxDESTypeConverter();
         }

         /// <summary>
         /// Returns an object instance responsible for handling Web Server Processing.
         /// </summary>
         protected override DataTypeTextBoxAction GetDataTypeTextBoxAction()
         {
             // Passes this control's current converter, so the action formats dates the same way
             // the textbox does.
             return new MonthYearTextBoxAction(this, this.DESTypeConverter);
         }

      /// <summary>
      /// Identifies the PopupMonthYearPicker and initializes it.
      /// </summary>
      /// <param name="pObject"></param>
      protected override void AddParsedSubObject(object pObject)
      {
         // Whitespace between child tags reaches here as LiteralControl and is dropped, not added
         // as a child.
         if (pObject is LiteralControl)
             return; // we are not interested in white spaces between sub-elements.
         else if (pObject is PopupMonthYearPickerForMYTextBox)
         {
            // The first parsed popup wins; a later one is not stored, yet the ID below still goes
            // to the popup already held.
            if (fPopupControl == null)
                fPopupControl = (PopupMonthYearPickerForMYTextBox)pObject;
            // The ID is built from the owner's ID, so it must be set here, after this control has
            // its ID. For example "StartMY" gives "StartMY_PU".
            fPopupControl.ID = ID + "_PU";
            ((PopupMonthYearPickerForMYTextBox)pObject).fOwner = this;
         }
         else
            base.AddParsedSubObject(pObject);
      }

      /// <summary>
      /// Returns the a new instance of the class defining the PopupMonthYearPicker.
      /// </summary>
      /// <returns></returns>
      protected override BasePopupToggle CreatePopupControl()
      {
         // Must return the same class that the PopupMonthYearPicker getter checks for, or that
         // getter throws.
         return new PopupMonthYearPickerForMYTextBox(this);
      }
      public override bool ShowPopupControl()
      {
          // All three must hold: the property is on, and the browser supports both the month-year
          // picker and popups.
          return fShowPopupMonthYearPicker && fDESPage.Browser.SupportsMonthYearPicker && fDESPage.Browser.SupportsPopups;
      }

      /// <summary>
      /// Names the property that holds the popup, given as a string for use by the base class.
      /// </summary>
      protected internal override string GetPopupPropertyName()
      {
          return "PopupMonthYearPicker";
      }


      /// <summary>
      /// Command number that the client script uses for the popup command of this control.
      /// </summary>
      protected override short GetPopupCommandID()
      {
          return DateAndTimeConsts.cMYPCommandId;
      }
      protected override void ApplyPropertiesToControls()
      {
          base.ApplyPropertiesToControls();
          // The connected picker is resolved only at runtime; the designer has no client IDs to
          // wire together.
          if (!fInDesignModeB)
          {
              if (ConnectToMonthYearPickerControl != null)
              {
                  // Connect this DataTypeTextBox to the control.  Equip the MYP to use us in connecting back and forth.
                  // MYP will copy the date into our textbox when it changes (only if our edit box in focus).
                  // We will copy the date into the MYP when the user tabs away.
                  MonthYearPicker lMYP = ConnectToMonthYearPickerControl;
                  // Appended rather than replaced, so any handler script the picker already has
                  // still runs first. The final 0 is passed to the client function as shown.
                  lMYP.OnSelectionChangedScript = lMYP.OnSelectionChangedScript + "DES_DTBFromMYP('" + this.ClientID + "', '"
                      + lMYP.ClientID + "',0);";
                  // Without this, a change that the keyboard makes to the special date would not
                  // raise the selection script above.
                  lMYP.AllChangesNotify = true; // insure that DESSelectedMonthYear is called when the keyboard sets the
                  // speical date.
              }
          }
      }

      /// <summary>
      /// Widens the limits to whole months: Min moves back to the 1st, and Max moves forward to the
      /// month's last day.
      /// </summary>
      protected override void CleanupMinMax()
      {
         // DateTime.MinValue means no limit, so it is left alone.
         if (MinDate != DateTime.MinValue )
            MinDate = new DateTime( MinDate.Year, MinDate.Month, 1);
         if (MaxDate != DateTime.MinValue)
         {
            // Going one month on and then back by that month's day number lands on the last day of
            // MaxDate's month. For example, 15 Feb 2024 gives 15 Mar, and minus 15 days gives 29
            // Feb 2024.
            DateTime lNext = MaxDate.AddMonths(1);
            MaxDate = lNext.AddDays( -lNext.Day );
         }
      }
      #endregion
      #endregion
   }
}
