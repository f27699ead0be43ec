using System;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;

namespace GarlaNia.DES
{
   //*******************************************************
   /// <summary>
   /// This is a customized calendar panel control that is nested inside the 
   /// BaseDateTextBoxWithPopupCalendar control.
   /// </summary>
   [CategoryOrder("Control ID|Toggle Control|Popup Panel|Popup Behavior|Behavior|Appearance|Data")]
   [System.Web.UI.ControlBuilderAttribute(typeof(PopupCalendarForDateTextBoxControlBuilder))]
   [ToolboxItem(false)]
   [EditorBrowsable(EditorBrowsableState.Never)]
   public class PopupCalendarForDateTextBox : NestedPopupCalendar
   {
      /// <summary>
      /// When true, the PopupCalendarForDateTextBox control copies the following command names from the DateTextBox to the Calendar when it
      /// renders: TodayCommandName, SpecialCommandName, NextMonthCommandName and PrevMonthCommandName.
      /// The default value is true.
      /// </summary>
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 400)]
      [DefaultValue(true)]
      [Category("Behavior")]
      [Description("Determines if the following command names are copied from DateTextBox to the Calendar: TodayCommandName, SpecialCommandName, NextMonthCommandName, PrevMonthCommandName, and HelpCommandCommandName.")]
      public bool CopyNamesToCalendar
      {
         get { return fCopyNamesToCalendar; }
         set
         {
            fCopyNamesToCalendar = value;
         }
      }
      /// <summary>
      /// Obsolete
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Browsable(false)]
      [DefaultValue(true)]
      [Obsolete("New property name: CopyNamesToCalendar. This name still works for SET but not for GET.")]
      public bool xCopyNamesToCalendarB
      {
         // The getter always returns true whatever was set. Only the setter forwards to
         // CopyNamesToCalendar.
         get { return true; }
         set { CopyNamesToCalendar = value; }
      }

      /// <summary>
      /// When true, the PopupCalendarForDateTextBox control copies the following keyboard shortcuts from the DateTextBox to the Calendar when it
      /// renders: TodayCommandKeys, SpecialCommandKeys, NextMonthCommandKeys, PrevMonthCommandKeys, and HelpCommandCommandKeys.
      /// The default value is true.
      /// </summary>
      [Category("Behavior")]
      [DefaultValue(true)]
      [Description("Determines if the following keyboard shortcuts are copied from DateTextBox to the Calendar: TodayCommandKeys, SpecialCommandKeys, NextMonthCommandKeys, PrevMonthCommandKeys, and HelpCommandCommandKeys.")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 410)]
      public bool CopyKeysToCalendar
      {
         get { return fCopyKeysToCalendar; }
         set
         {
            fCopyKeysToCalendar = value;
         }
      }

      /// <summary>
      /// Obsolete
      /// </summary>
      [Obsolete("This property is ignored. Replaced by the SharedGroup property. ")]
      [Browsable(false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [DefaultValue("")]
      public string xSharedCalendarDateTextBoxID
      {
         // Reads always return an empty string and writes are discarded, so old markup still
         // parses.
         get { return ""; }
         set
         {
         }
      }
      /// <summary>
      /// Obsolete
      /// </summary>
      [Obsolete("This property is ignored. Replaced by the SharedGroup property. ")]
      [Browsable(false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public Control xSharedCalendarDateTextBox
      {
         // Always null. The setter ignores its value.
         get { return null; }
         set
         {
         }
      }

      /// <summary>
      /// Obsolete
      /// </summary>
      [Obsolete("This property is ignored. Replaced by the SharedGroup property. By default all DateTextBox calendars are shared. Edit SharedGroup if you have formatting differences between calendars. ")]
      [Browsable(false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [DefaultValue(false)]
      public virtual bool xAutoSharedCalendarB
      {
         // Always false. The setter ignores its value.
         get { return false; }
         set
         {
         }
      }

      /// <summary>
      /// Set this value to configure a Url to an image for the toggle button. 
      /// </summary>
      [Category("Toggle Control")]
      [Description("A Url to an image for the toggle button.")]
      [DefaultValue("{APPEARANCE}/Date And Time/Calendar.jpg")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 60)]
      public override string ToggleImageUrl
      {
         get { return base.ToggleImageUrl; }
         set
         {
            base.ToggleImageUrl = value;
         }
      }
      /// <summary>
      /// Set this value to configure the type of control used for the toggle.  
      /// </summary>
      [Category("Toggle Control")]
      [Description("Selects the type of control used for the toggle.")]
      [DefaultValue(ToggleType.Image)]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0)]
      public override ToggleType ToggleType
      {
         get { return base.ToggleType; }
         set
         {
            base.ToggleType = value;
         }
      }

      /// <summary>
      /// This is never visible or needed. The RenderProperties are used to determine control visibility.
      /// </summary>
      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public override bool Visible
      {
         get { return base.Visible;  }
         set
         {
             base.Visible = value;
         }
      }
      /// <summary>
      /// Hide Base property
      /// </summary>
      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public override bool Enabled
      {
          get { return base.Enabled; }
         set
         {
             base.Enabled = value;
         }
      }
      /// <summary>
      /// Hide Base property
      /// </summary>
      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public override string AccessKey
      {
         get { return base.AccessKey; }
         set
         {
            base.AccessKey = value;
         }
      }
      /// <summary>
      /// Hide Base property
      /// </summary>
      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public override short TabIndex
      {
         get { return base.TabIndex; }
         set
         {
            base.TabIndex = value;
         }
      }
      /// <summary>
      /// Hide Base property
      /// </summary>
      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public override string SkinID
      {
         get { return base.SkinID; }
         set
         {
            base.SkinID = value;
         }
      }
      /// <summary>
      /// Hide Base property
      /// </summary>
      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public override bool EnableTheming
      {
         get { return base.EnableTheming; }
         set
         {
            base.EnableTheming = value;
         }
      }

      // Constructor
      public PopupCalendarForDateTextBox(): base()
      {
         // These values must match the DefaultValue attributes on the overrides, otherwise the
         // designer would serialize them as changed.
         ToggleType = ToggleType.Image;
         ToggleImageUrl = "{APPEARANCE}/Date And Time/Calendar.jpg";
      }


      #region Private Fields

      /// <summary>
      /// Both copy flags default to true, matching their DefaultValue attributes.
      /// </summary>
      protected bool fCopyNamesToCalendar = true;
      protected bool fCopyKeysToCalendar = true;

      #endregion
      #region Methods



      protected override void OnLoad(EventArgs e)
      {
         base.OnLoad(e);

         // Check that is nested inside a DateTextBox    
         if (!(Parent is BaseDateTextBoxWithPopupCalendar))
            throw new System.Exception("Cannot use PopupCalendarForDateTextBox here. The Parent control must be a DateTextBox.");

      }
      /// <summary>
      /// Carefully rendering. We need to know when the browser doesn't support HTML Div layers.
      /// </summary>
      /// <param name="e">An EventArgs</param>
      protected override void OnPreRender(System.EventArgs e)
      {
         // Fetch the page wrapper lazily on first pre-render. Later calls reuse the field instead
         // of asking Globals again.
         if(fDESPage == null)
            fDESPage = Globals.Page;
         // Check browser support before calling base.OnPreRender. When popups are unsupported, the
         // control hides itself and returns early, so the base pre-render and the copying below
         // never run for that request.
         if (!fDESPage.Browser.SupportsPopupCalendar)
         {  // don't render
            // Setting Visible to false here stops the toggle and calendar from rendering. Every
            // other property is left as it is.
            Visible = false;
            return;
         }

         // The base pre-render runs before the Visible test below, so that test sees any
         // visibility change the base makes.
         base.OnPreRender(e);
         // Nothing is copied at design time or when hidden. The Parent cast below relies on OnLoad
         // having already checked the parent type.
         if (!fInDesignModeB && Visible)
         {
            Calendar calendar = Calendar;

            // OnLoad throws for any other parent, so this cast cannot fail at runtime.
            BaseDateTextBoxWithPopupCalendar db = (BaseDateTextBoxWithPopupCalendar)Parent;
            if(CopyKeysToCalendar)
            { 
               // The month and year keys overwrite the calendar only when the DateTextBox has a
               // non-empty value. An empty value leaves the calendar's own shortcut in place.
               if (db.NextMonthCommandKeys.Length > 0)
                  calendar.NextMonthCommandKeys = db.NextMonthCommandKeys;
               if (db.PrevMonthCommandKeys.Length > 0)
                  calendar.PrevMonthCommandKeys = db.PrevMonthCommandKeys;
               if (db.NextYearCommandKeys.Length > 0)
                  calendar.JumpForwardCommandKeys = db.NextYearCommandKeys;
               if (db.PrevYearCommandKeys.Length > 0)
                  calendar.JumpBackCommandKeys = db.PrevYearCommandKeys;
               // The Today, Special and Help keys are copied unconditionally. An empty value on
               // the DateTextBox therefore clears the calendar's shortcut.
               calendar.TodayCommandKeys = db.TodayCommandKeys;
               calendar.SpecialCommandKeys = db.SpecialCommandKeys;
               calendar.HelpCommandKeys = db.HelpCommandKeys;
            }
             if (CopyNamesToCalendar)
             {
                 // All command names are copied unconditionally, empty values included, whenever
                 // CopyNamesToCalendar is true.
                 calendar.NextMonthCommandName = db.NextMonthCommandName;
                 calendar.PrevMonthCommandName = db.PrevMonthCommandName;
                 // The DateTextBox's year commands map onto the calendar's JumpForward and
                 // JumpBack commands.
                 calendar.JumpForwardCommandName = db.NextYearCommandName;
                 calendar.JumpBackCommandName = db.PrevYearCommandName;
                 calendar.SpecialCommandName = db.SpecialCommandName;
                 calendar.TodayCommandName = db.TodayCommandName;
                 calendar.HelpCommandName = db.HelpCommandName;
             }
         }

      }
      /// <summary>
      /// Implements the abstract method InstallPopupPanel in NestedPopupCalendar for
      /// the PopupCalendarForDateTextBox control.
      /// </summary>
      protected override IBasePopupPanel InstallPopupPanel()
      {
         // Reuse a Calendar that already exists so that repeated installs do not create a second
         // nested calendar.
         if (Calendar != null)
            return Calendar;

         NestedCalendarForDateTextBox calendar;
         calendar = new NestedCalendarForDateTextBox();
         return calendar;
      }

      /// <summary>
      /// Returns the javascript to open the popup with the PopupCalendarForDateTextBox control.
      /// </summary>
      public override string GetOnClickScript()
      {
         // The script is keyed to the parent DateTextBox's ClientID, not to this control. The
         // parent owns the popup logic on the client.
         return "DES_BDATPopup('" + Parent.ClientID + "');";
      }

      #endregion
      #region Cross-Component Methods

      /// <summary>
      /// Helper function to transfer to and from the popup calendar and the DateTextBox.
      /// Not used in this component, which uses a method on the DateTextBox.
      /// Those component use a static method.
      /// </summary>
      /// <returns></returns>
      protected override string GetTransferDataToCalendarFunction()
      {
         // An empty string means no transfer function is emitted. Data flows into the calendar
         // through DES_BDATPopup instead.
         return "";
      }

      /// <summary>
      /// Helper function to transfer the date from the popup calendar to the DateTextBox.
      /// </summary>
      /// <returns></returns>
      protected override string GetTransferDataToOtherControlFunction()
      {
         // Does a master implementation
         BasePopupPanel cal = BasePopupPanel.GetSharedControl(Calendar);

         // The null first argument and the trailing 1 are passed as they stand to the client
         // function DES_DTBFromCal.
         return "DES_DTBFromCal(null,'" + cal.ClientID + "',1);";
      }



      #endregion
   }

   /// <summary>
   /// This is a variation of Calendar that fixes problems when the Calendar 
   /// is nested inside another control - like PopupCalendarFor_Control.
   /// </summary>
   [ToolboxItem(false)]
   [EditorBrowsable(EditorBrowsableState.Never)]
   public class NestedCalendar : Calendar
   {
      /// <summary>
      /// Redefined from Control
      /// </summary>		
      /// <exclude/>
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public override string ID
      {
          get
          {
              return base.ID;
          }
          set
          {
              base.ID = value;
          }
      }
      /// <summary>
      /// This is not a valid property for this control.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Never)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public override bool Visible
      {
          get { return base.Visible; }
         set
         {
             base.Visible = value;
         }
      }
      /// <summary>
      /// This is not a valid property for this control.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Never)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public override bool Enabled
      {
          get { return base.Enabled; }
         set
         {
             base.Enabled = value;
         }
      }
      /// <summary>
      /// This is not a valid property for this control.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Never)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public override string AccessKey
      {
         get { return base.AccessKey; }
         set
         {
             base.AccessKey = value;
         }
      }
      /// <summary>
      /// This is not a valid property for this control.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Never)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public override short TabIndex
      {
         get { return base.TabIndex; }
         set
         {
             base.TabIndex = value;
         }
      }
      /// <summary>
      /// This is not a valid property for this control.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Never)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public override string SkinID
      {
         get { return base.SkinID; }
         set
         {
             base.SkinID = value;
         }
      }
      /// <summary>
      /// This is not a valid property for this control.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Never)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public override bool EnableTheming
      {
         get { return base.EnableTheming; }
         set
         {
             base.EnableTheming = value;
         }
      }

      /// <summary>
      /// Use this optional property to share custom rendering properties between multiple 
      /// controls. Each shared group has a name that you provide. All properties that start
      /// with "Render" are shared and are done after all of this control's RenderXXXXX properties are
      /// copied their default values.
      /// <br/>A shared group name can contain any alphabetic 
      /// characters and symbols. The shared properties are prefixed with the shared group name. 
      /// The first name in the list establishes what object the property comes from (can be empty),
      /// and other commas list inherited groups. A shared group can inherit properties from
      /// already defined shared groups, to "layer" properties.  If you take this approach, list
      /// "inherited groups" first and first group last. 
      /// <br/>For example, if SharedGroup="Special1,Special2", then you look for Special1.RenderXXXXX  first. If that 
      /// is not defined, you then look at Special2.RenderXXXXX. You can chain along multiple comma separated
      /// words. 
      /// <br/>You can also
      /// specify more than one comma separated shared group if you want to reuse multiple sets of properties
      /// for a single control. 
      /// <br/>None of the published properties can be shared.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Always)]
      [Browsable(true)]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 90)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
      public override string SharedGroup
      {
         get { return fSharedGroup; }
         set
         {
            fSharedGroup = value;
         }
      }

      /// <summary>
      /// Exposes the internal flag below as the base class's shared-group switch.
      /// </summary>
      protected override bool EnableSharedGroup
      {
         get { return fEnableSharedGroup; }
      }
      /// <summary>
      /// Internal so that code in this assembly can switch shared-group support off for a given
      /// nested calendar. It defaults to on.
      /// </summary>
      internal bool fEnableSharedGroup = true;


      /// <summary>
      /// Hide Base property
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public override string SpecialDatesControlID
      {
         get { return base.SpecialDatesControlID;  }
         set
         {
            base.SpecialDatesControlID = value ;
         }
      }

      /// <summary>
      /// Hide Base property
      /// </summary>
      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public override Control SpecialDatesControl
      {
         get { return base.SpecialDatesControl; }
         set
         {
            base.SpecialDatesControl = value;
         }
      }

      /// <summary>
      /// Hide Base property
      /// </summary>
      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public override bool UseShadowEffect
      {
         get { return base.UseShadowEffect; }
         set
         {
            base.UseShadowEffect = value;
         }
      }
   }

   /// <summary>
   /// This is a variation of the customized Calendar control to be 
   /// used with PopupCalendarForDateTextBox.
   /// </summary>
   public class NestedCalendarForDateTextBox : NestedCalendar
   {
      #region Defintion of Inherited Properties
      /// <summary>
      /// Hide base property
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Never)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public override System.DateTime SelectedDate
      {
          get { return base.SelectedDate; }
         set
         {
             base.SelectedDate = value;
         }
      }
      /// <summary>
      /// Hide base property
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Browsable(false)]
      public override System.Nullable<System.DateTime> SelectedDateNullable
      {
          get { return base.SelectedDateNullable; }
         set
         {
             base.SelectedDateNullable = value;
         }
      }

      /// <summary>
      /// Hide Base property
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Browsable(false)]
      public override Object SelectedDateBindable
      {
          get { return base.SelectedDateBindable; }
         set
         {
             base.SelectedDateBindable = value;
         }
      }

      /// <summary>
      /// Hide Base property
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Browsable(false)]
      public override BindMode SelectedDateBindableMode
      {
         get { return base.SelectedDateBindableMode; }
         set
         {
            base.SelectedDateBindableMode = value;
         }
      }
      /// <summary>
      /// Hide Base property
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Browsable(false)]
      public override System.DateTime TodaysDate
      {
          get { return base.TodaysDate; }
         set
         {
             base.TodaysDate = value;
         }
      }

      /// <summary>
      /// Hide Base property
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Browsable(false)]
      public override System.DateTime SpecialDate
      {
         get { return base.SpecialDate; }
         set
         {
             base.SpecialDate = value;
         }
      }
      /// <summary>
      /// Hide base property
      /// </summary>
      [Browsable(false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      // we don't support this property, tell Visual Studio to not serialize it
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public override DateTime MinDate
      {
         // The getter and setter use the local fMinDate field, not the base property.
         get { return fMinDate; }
         set
         {
            fMinDate = value;
         }
      }
      /// <summary>
      /// Hide Base property
      /// </summary>
      [Browsable(false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      // we don't support this property, tell Visual Studio to not serialize it
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public override DateTime MaxDate
      {
         get { return base.MaxDate; }
         set
         {
            base.MaxDate = value;
         }
      }
      #endregion


   }
   /// <summary>
   /// This version is made to be a nested Calendar in a PopupCalendar control.
   /// It must always correctly read all properties even if they define nothing in their view state.
   /// </summary>
   public class NestedCalendarForPopupCalendar : NestedCalendar
   {
      /// <summary>
      /// When the popup hasn't been displayed, we need to not extract SelectedDate
      /// from DateTextBox. Instead we save its value. When a new value is set
      /// that will indicate "used" and the stored view state values is used.
      /// </summary>
      public override DateTime SelectedDate
      {
         get
         {
            // With no HttpContext, as in the designer, there is no parent PopupCalendar state to
            // read, so the local field is returned.
            if (HttpContext.Current == null)
               return fSelectedDate;
            // At runtime the selected date lives on the parent PopupCalendar. This property only
            // forwards to it, so the parent must be a PopupCalendar or the cast throws.
            return ((PopupCalendar)Parent).SelectedDate;
         }
         set
         {
            // Child controls are ensured before the parent is written, so the parent's structure
            // exists when the value arrives.
            EnsureChildControls();
            ((PopupCalendar)Parent).SelectedDate = value;
         }
      }

      /// <summary>
      /// OnLoadViewState since we need to handle when there is no view state
      /// </summary>
      protected override void LoadViewState(object pSavedState)
      {
         // With no saved state, the base load and the snapshot are both skipped.
         // fSavedSelectedDate then stays at DateTime.MinValue.
         if (pSavedState != null)
         {
            base.LoadViewState(pSavedState);
            // Snapshot the date restored from view state. ConvertFormFieldToProperty compares
            // against it to detect a later change.
            fSavedSelectedDate = SelectedDate;

            // we are after the Load in DateTextBox. So it has already loaded the view state.
            // we need to reload them in the Calendar even though the values match. To do this,
            // something must change. We know the Calendar will load next, after this. So we tell
            // DateTextBox to feed us SelectedDate from its Text property.
            ((PopupCalendar)Parent).fSelectedDateSet = false;
         }
      }
      /// <summary>
      /// Need to exclude the SelectedDate property when the view state didn't modify it.
      /// </summary>
      protected override bool ConvertFormFieldToProperty()
      {
         // Returns true only when SelectedDate differs from the view-state snapshot. An unchanged
         // date is therefore not treated as a form value.
         return fSavedSelectedDate != SelectedDate;
      }
      /// <summary>
      /// Data is loaded even when the control is not visible.
      /// </summary>
      protected override bool LoadDataMustBeVisible()
      {
         // Returning false lets data load while the popup is hidden, which is the normal state
         // before it opens.
         return false;
      }

      /// <summary>
      /// MinValue marks "no snapshot taken". A selected date that equals MinValue is
      /// indistinguishable from no snapshot.
      /// </summary>
      private DateTime fSavedSelectedDate = System.DateTime.MinValue;

   }

}
