using System;
using System.Web; using System.Web.UI;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI.WebControls;
using System.Drawing.Design;
using System.Globalization;




namespace GarlaNia.DES {
   /// <summary>
   /// BaseCalendar provides an interactive calendar with many display and
   /// selection options in an AJAX enhanced environment.
   /// 
   /// 
   /// Nobody creates this control directly. All this control does is
   /// it provides properties and methods that Calendar uses. It makes
   /// it easier for developers to understand how to use the Calendar control
   /// and the individual properties.
   /// </summary>
   public abstract partial class BaseCalendar : BasePopupPanel, IPostBackEventHandler, IRenderAtDesignTime, IExpandedPropertiesEditor, IMouseOverEffect, IClientSideCreatesHTML, ICallbackEventHandler {
      /// <summary>
      /// Determines which lookup to use for the JumpForwardCommandKeys.
      /// Defaults to nothing. You must enable Jump Forward for this to have an effect. 
      /// This lookup will be used for all calendars that use it, overriding any 
      /// values in the Key properties. 
      /// </summary>
      [Category("Commands")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 36)]
      [NotifyParentProperty(true)]
      [Description("Alternative to JumpForwardCommandKeys used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
      [DefaultValue("")]
      public virtual string JumpForwardCommandKeysLookupID { get {
         return fJumpForwardCommandKeysLookupID;
      } set {
            fJumpForwardCommandKeysLookupID = value;
         }
      }
      /// <summary>
      /// Call this to get the final text that results from the 
      /// Lookup ID.
      /// </summary>
      public virtual string GetLookedUpJumpForwardCommandKeys() {
         // The first call fixes the result for the life of this instance. Setting
         // JumpForwardCommandKeysLookupID or JumpForwardCommandKeys afterwards changes nothing
         // this method returns, because the cached field is no longer null. Set both before the
         // first call.
         if (fLookedupJumpForwardCommandKeys == null) {
            // StringIDLookup gets the lookup ID, the property value to fall back on, and the
            // DateTime group. The lookup ID must name a string stored in that group.
            fLookedupJumpForwardCommandKeys = StringLookup.StringIDLookup(
               this.JumpForwardCommandKeysLookupID, this.JumpForwardCommandKeys, StringLookup.StringLookupGroup.DateTime);
         }
         return fLookedupJumpForwardCommandKeys;
      }

      /// <summary>
       /// The number of months moved when the Jump Forward and Jump Back 
       /// commands are used.
       /// </summary>
       [Category("Commands")]
      [NotifyParentProperty(true)]
      [DefaultValue((short)12)]
      [Description("The number of months moved when the Jump Forward and Jump Back commands are used.")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 40)]
      public short JumpBy {
         get { return fJumpBy; }
         // JumpBy is a short, so the accepted range is 1 to 32767 months.
         set {
            // Zero and negative values are rejected before assignment, so a failed set leaves the
            // previous value in place. The default of 12 moves the view by one year for each jump.
            if (value > 0) {
               fJumpBy = value;
            }
            else throw new ArgumentException("Cannot pass 0 or a negative value to JumpBy.");
         }
      }
      /// <summary>
      /// Retained as a way to read in the JumpBy property (if XLI 
      /// is set). New property name: JumpBy. This name still works for SET but not for GET.
      /// </summary>
      [Browsable(false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Obsolete("New property name: JumpBy. This name still works for SET but not for GET.")]
      [DefaultValue((short)12)]
      public short xJumpBy {
         // This getter always returns 12, which equals its DefaultValue. The designer serializer
         // therefore never writes the legacy name back out, and only JumpBy is persisted.
         get { return 12; }
         // The value is forwarded to JumpBy, so the same rule applies: zero or a negative value
         // throws ArgumentException.
         set { this.JumpBy = value; }
      }
#region month-year
      /// <summary>
      /// The popup Month Year Picker command that is shown in the list. It replaces 
      /// the token {0} in MYPButtonToolTip.
      /// </summary>
      [Category("Commands")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      [NotifyParentProperty(true)]
      [Description("The name for the popup Month Year Picker command. It replaces the token {0} in MYPButtonToolTip.")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 50)]
      [Localizable(true)]
      [DefaultValue("Month Year Picker")]
      public virtual string MYPCommandName {
         get { return fMYPCommandName; }
         // Trim runs on the incoming value, so assigning null throws NullReferenceException.
         // Surrounding spaces are dropped before the name replaces {0} in MYPButtonToolTip.
         set { fMYPCommandName = value.Trim(); }
      }
      /// <summary>
      /// Retained as a way to read in the MYPCommandName property 
      /// (if XLI is set).
      /// </summary>
      [Browsable(false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Obsolete("New property name: MYPCommandName. This name still works for SET but not for GET.")]
      [DefaultValue("")]
      public string xMYPCommandName {
         // Returns "", which equals its DefaultValue, so designer serialization never emits this
         // legacy name. Reads must use MYPCommandName.
         get { return ""; }
         // Forwards to MYPCommandName, so the same trimming applies.
         set { this.MYPCommandName = value; }
      }
      /// <summary>
      /// Determines which lookup to use for the MYPCommandName.
      /// Defaults to nothing. The Stage must be enabled.
      /// This lookup will be used for all calendars that use it, overriding any 
      /// values in the Name properties. 
      /// </summary>
      [Category("Commands")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 51)]
      [Description("Alternative to MYPCommandName used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
      [NotifyParentProperty(true)]
      [DefaultValue("")]
      public virtual string MYPCommandNameLookupID {
         get {
            return fMYPCommandNameLookupID;
         }
         set {
            fMYPCommandNameLookupID = value;
         }
      }
      /// <summary>
      /// Call this to get the final text that results from the 
      /// Lookup ID.
      /// </summary>
      public virtual string GetLookedUpMYPCommandName() {
         // The first call caches the result. Later changes to MYPCommandNameLookupID or
         // MYPCommandName are not seen by this instance. Only a null field triggers the lookup, so
         // a looked-up empty string stays cached too.
         if (fLookedupMYPCommandName == null) {
            fLookedupMYPCommandName = StringLookup.StringIDLookup(
               this.MYPCommandNameLookupID, this.MYPCommandName, StringLookup.StringLookupGroup.DateTime);
         }
         return fLookedupMYPCommandName;
      }

      /// <summary>
      /// A list of keystrokes that will invoke the Month Year Picker command.
      /// Separate each key with spaces. Aside 
      /// from letters, use these terms: ENTER, ESC, SPACE, 
      /// PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.
      /// </summary>
      [Category("Commands")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      [NotifyParentProperty(true)]
      [Description("One or more keystrokes that will invoke the Month Year Picker command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.")]
      [Localizable(true)]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 55)]
      [DefaultValue("M")]
      public virtual string MYPCommandKeys {
         get { return fMYPCommandKeys; }
         // Trimmed first and then uppercased with the current culture. For example, " m " is
         // stored as "M". Assigning null throws NullReferenceException.
         set { fMYPCommandKeys = value.Trim().ToUpper(); }
      }
      /// <summary>
      /// Retained as a way to read in the MYPCommandKeys property 
      /// (if XLI is set). 
      /// </summary>
      [Browsable(false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Obsolete("New property name: MYPCommandKeys. This name still works for SET but not for GET.")]
      [DefaultValue("")]
      public string xMYPCommandKeys {
         // Returns "", which matches DefaultValue, so the legacy name is never serialized.
         get { return ""; }
         // Forwards to MYPCommandKeys, so the same normalization applies.
         set { this.MYPCommandKeys = value; }
      }
      /// <summary>
      /// Determines which lookup to use for the MYPCommandKeys.
      /// Defaults to nothing. The Stage must be enabled.
      /// This lookup will be used for all calendars that use it, overriding any 
      /// values in the Key properties. 
      /// </summary>
      [Category("Commands")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 56)]
      [Description("Alternative to MYPCommandKeys used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
      [NotifyParentProperty(true)]
      [DefaultValue("")]
      public virtual string MYPCommandKeysLookupID {
         get {
            return fMYPCommandKeysLookupID;
         }
         set {
            fMYPCommandKeysLookupID = value;
         }
      }
      /// <summary>
      /// Call this to get the final text that results from the 
      /// Lookup ID.
      /// </summary>
      public virtual string GetLookedUpMYPCommandKeys() {
         // Cached on the first call, like the other GetLookedUp methods. Assign
         // MYPCommandKeysLookupID and MYPCommandKeys before anything reads the keys, or the
         // earlier values stay in effect.
         if (fLookedupMYPCommandKeys == null) {
            fLookedupMYPCommandKeys = StringLookup.StringIDLookup(
               this.MYPCommandKeysLookupID, this.MYPCommandKeys, StringLookup.StringLookupGroup.DateTime);
         }
         return fLookedupMYPCommandKeys;
      }


#endregion
#region help
      /// <summary>
      /// The Help command's name.
      /// Shown as the tooltip of the Help button when it is active and also used in the 
      /// Context menu.
      /// It replaces the token {0} in 
      /// HelpButtonToolTip and HelpButtonText.
      /// </summary>
      [Category("Commands")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      [NotifyParentProperty(true)]
      [Description("The name for the Help command. It replaces the token {0} in HelpButtonText and HelpButtonToolTip.")]
      [Localizable(true)]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
      [DefaultValue("Help")]
      public virtual string HelpCommandName {
         get { return fHelpCommandName; }
         // Trimmed before it is stored, so null throws. The stored text replaces {0} in
         // HelpButtonText and HelpButtonToolTip.
         set { fHelpCommandName = value.Trim();}
      }
      /// <summary>
      /// Retained as a way to read in the HelpCommandName property 
      /// (if XLI is set).
      /// </summary>
      [Browsable(false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Obsolete("New property name: HelpCommandName. This name still works for SET but not for GET.")]
      [DefaultValue("")]
      public string xHelpCommandName {
         // Always "", which equals DefaultValue, so only HelpCommandName is ever persisted.
         get { return ""; }
         set { this.HelpCommandName = value; }
      }
      /// <summary>
      /// Determines which lookup to use for the HelpCommandName.
      /// Defaults to nothing. The Stage must be enabled.
      /// This lookup will be used for all controls that use it, overriding any 
      /// values in the Message properties. 
      /// </summary>
      [Category("Commands")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 101)]
      [Description("Alternative to HelpCommandName used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
      [NotifyParentProperty(true)]
      [DefaultValue("")]
      public virtual string HelpCommandNameLookupID {
         get {
            return fHelpCommandNameLookupID;
         }
         set {
            fHelpCommandNameLookupID = value;
         }
      }
      /// <summary>
      /// Call this to get the final text that results from the 
      /// Lookup ID.
      /// </summary>
      public virtual string GetLookedUpHelpCommandName() {
         // The first call fixes the returned name. Changing HelpCommandNameLookupID or
         // HelpCommandName after that has no effect on this instance.
         if (fLookedupHelpCommandName == null) {
            fLookedupHelpCommandName = StringLookup.StringIDLookup(
               this.HelpCommandNameLookupID, this.HelpCommandName, StringLookup.StringLookupGroup.DateTime);
         }
         return fLookedupHelpCommandName;
      }


      /// <summary>
      /// A list of keystrokes that will invoke the Help command.
      /// Separate each key with spaces. Aside 
      /// from letters, use these terms: ENTER, ESC, SPACE, 
      /// PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.
      /// </summary>
      [Category("Commands")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      [NotifyParentProperty(true)]
      [Description("One or more keystrokes that will invoke the Help command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.")]
      [Localizable(true)]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 105)]
      [DefaultValue("?")]
      public virtual string HelpCommandKeys {
         get { return fHelpCommandKeys; }
         // Trimmed and uppercased with the current culture. The default "?" has no case, so it is
         // unchanged. Null throws NullReferenceException.
         set { fHelpCommandKeys = value.Trim().ToUpper(); }
      }
      /// <summary>
      /// Retained as a way to read in the HelpCommandKeys property 
      /// (if XLI is set). 
      /// </summary>
      [Browsable(false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Obsolete("New property name: HelpCommandKeys. This name still works for SET but not for GET.")]
      [DefaultValue("")]
      public string xHelpCommandKeys {
         // Always "". This keeps the legacy name out of serialized markup.
         get { return ""; }
         set { this.HelpCommandKeys = value; }
      }
      /// <summary>
      /// Determines which lookup to use for the HelpCommandKeys.
      /// Defaults to nothing. The Stage must be enabled.
      /// This lookup will be used for all controls that use it, overriding any 
      /// values in the Key properties. 
      /// </summary>
      [Category("Commands")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 106)]
      [Description("Alternative to HelpCommandKeys used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
      [NotifyParentProperty(true)]
      [DefaultValue("")]
      public virtual string HelpCommandKeysLookupID {
         get {
            return fHelpCommandKeysLookupID;
         }
         set {
            fHelpCommandKeysLookupID = value;
         }
      }
      /// <summary>
      /// Call this to get the final text that results from the 
      /// Lookup ID.
      /// </summary>
      public virtual string GetLookedUpHelpCommandKeys() {
         // The result is cached once computed. The fallback passed in is HelpCommandKeys as
         // already trimmed and uppercased by its setter.
         if (fLookedupHelpCommandKeys == null) {
            fLookedupHelpCommandKeys = StringLookup.StringIDLookup(
               this.HelpCommandKeysLookupID, this.HelpCommandKeys, StringLookup.StringLookupGroup.DateTime);
         }
         return fLookedupHelpCommandKeys;
      }
      #endregion
      #region close
      /// <summary>
       /// The Close command's name.
       /// Shown as the tooltip of the Close button when it is active and also used in the 
       /// Context menu.
       /// It replaces the token {0} in 
       /// CloseButtonToolTip and CloseButtonText.
       /// </summary>
       [Category("Commands")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      [NotifyParentProperty(true)]
      [Description("The name for the Close command. It replaces the token {0} in CloseButtonText and CloseButtonToolTip.")]
      [Localizable(true)]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 110)]
      [DefaultValue("Close")]
      public virtual string CloseCommandName {
         get { return fCloseCommandName; }
         // Trimmed on assignment, so null throws NullReferenceException. The stored text replaces
         // {0} in CloseButtonText and CloseButtonToolTip.
         set { fCloseCommandName = value.Trim(); }
      }
      /// <summary>
      /// Retained as a way to read in the CloseCommandName property 
      /// (if XLI is set). 
      /// </summary>
      [Browsable(false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Obsolete("New property name: CloseCommandName. This name still works for SET but not for GET.")]
      [DefaultValue("")]
      public string xCloseCommandName {
         // Returns "", the same as DefaultValue, so the serializer skips it.
         get { return ""; }
         set { this.CloseCommandName = value; }
      }
      /// <summary>
      /// Determines which lookup to use for the CloseCommandName.
      /// Defaults to nothing. The Stage must be enabled.
      /// This lookup will be used for all controls that use it, overriding any 
      /// values in the Message properties. 
      /// </summary>
      [Category("Commands")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 111)]
      [Description("Alternative to CloseCommandName used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
      [NotifyParentProperty(true)]
      [DefaultValue("")]
      public virtual string CloseCommandNameLookupID {
         get {
            return fCloseCommandNameLookupID;
         }
         set {
            fCloseCommandNameLookupID = value;
         }
      }
      /// <summary>
      /// Call this to get the final text that results from the 
      /// Lookup ID.
      /// </summary>
      public virtual string GetLookedUpCloseCommandName() {
         // The first call caches the name. Later assignments to CloseCommandNameLookupID or
         // CloseCommandName are not reflected here.
         if (fLookedupCloseCommandName == null) {
            fLookedupCloseCommandName = StringLookup.StringIDLookup(
               this.CloseCommandNameLookupID, this.CloseCommandName, StringLookup.StringLookupGroup.DateTime);
         }
         return fLookedupCloseCommandName;
      }

      /// <summary>
      /// A list of keystrokes that will invoke the Close command.
      /// Separate each key with spaces. Aside 
      /// from letters, use these terms: ENTER, ESC, SPACE, 
      /// PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.
      /// </summary>
      [Category("Commands")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      [NotifyParentProperty(true)]
      [Description("One or more keystrokes that will invoke the Close command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.")]
      [Localizable(true)]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 115)]
      [DefaultValue("ESC")]
      public string CloseCommandKeys {
         get { return fCloseCommandKeys; }
         // Normalized to trimmed upper case. For example, "esc " becomes "ESC", which is the
         // default. This property is not virtual, unlike the matching keys properties in the MYP
         // and Help regions.
         set { fCloseCommandKeys = value.Trim().ToUpper(); }
      }
      /// <summary>
      /// Retained as a way to read in the CloseCommandKeys property 
      /// (if XLI is set). 
      /// </summary>
      [Browsable(false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Obsolete("New property name: CloseCommandKeys. This name still works for SET but not for GET.")]
      [DefaultValue("")]
      public string xCloseCommandKeys {
         // Always "", matching DefaultValue, so it is never written out.
         get { return ""; }
         set { this.CloseCommandKeys = value; }
      }
      /// <summary>
      /// Determines which lookup to use for the CloseCommandKeys.
      /// Defaults to nothing. The Stage must be enabled.
      /// This lookup will be used for all controls that use it, overriding any 
      /// values in the Key properties. 
      /// </summary>
      [Category("Commands")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 116)]
      [Description("Alternative to CloseCommandKeys used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
      [NotifyParentProperty(true)]
      [DefaultValue("")]
      public virtual string CloseCommandKeysLookupID {
         get {
            return fCloseCommandKeysLookupID;
         }
         set {
            fCloseCommandKeysLookupID = value;
         }
      }
      /// <summary>
      /// Call this to get the final text that results from the 
      /// Lookup ID.
      /// </summary>
      public virtual string GetLookedUpCloseCommandKeys() {
         // Cached after the first call. The fallback is CloseCommandKeys, which its setter has
         // already normalized, so the default is "ESC".
         if (fLookedupCloseCommandKeys == null) {
            fLookedupCloseCommandKeys = StringLookup.StringIDLookup(
               this.CloseCommandKeysLookupID, this.CloseCommandKeys, StringLookup.StringLookupGroup.DateTime);
         }
         return fLookedupCloseCommandKeys;
      }
#endregion
#region context menu
      /// <summary>
      /// The Today command aka Name. Used in the Context menu and as the
      /// tooltip of the Today Day Cell.
      /// </summary>
      [Category("Commands")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      [NotifyParentProperty(true)]
      [Description("The Name shown of the Today command. Used in the Context menu. It replaces the {0} token in TodayButtonText and TodayButtonToolTip. It appears on the Today Day Cell as a tooltip.")]
      [Localizable(true)]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 200)]
      [DefaultValue("Today")]
      public string TodayCommandName {
         get { return fTodayCommandName; }
         // Trimmed on assignment, and null throws. The stored text replaces {0} in TodayButtonText
         // and TodayButtonToolTip, and it appears as the tooltip of the Today day cell.
         set { fTodayCommandName = value.Trim(); }
      }
      /// <summary>
      /// Retained as a way to read in the TodayCommandName property 
      /// (if XLI is set). 
      /// </summary>
      [Browsable(false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Obsolete("New property name: TodayCommandName. This name still works for SET but not for GET.")]
      [DefaultValue("")]
      public string xTodayCommandName {
         // Returns "", which equals DefaultValue, so the serializer skips it.
         get { return ""; }
         set { this.TodayCommandName = value; }
      }
      /// <summary>
      /// Determines which lookup to use for the TodayCommandName.
      /// Defaults to nothing. The Stage must be enabled.
      /// This lookup will be used for all controls that use it, overriding any 
      /// values in the Message properties. 
      /// </summary>
      [Category("Commands")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 201)]
      [Description("Alternative to TodayCommandName used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
      [NotifyParentProperty(true)]
      [DefaultValue("")]
      public virtual string TodayCommandNameLookupID {
         get {
            return fTodayCommandNameLookupID;
         }
         set {
            fTodayCommandNameLookupID = value;
         }
      }
      /// <summary>
      /// Call this to get the final text that results from the 
      /// Lookup ID.
      /// </summary>
      public virtual string GetLookedUpTodayCommandName() {
         if (fLookedupTodayCommandName == null) {
            // The first call fixes the Today name for this instance. Set TodayCommandNameLookupID
            // and TodayCommandName before it runs.
            fLookedupTodayCommandName = StringLookup.StringIDLookup(
               this.TodayCommandNameLookupID, this.TodayCommandName, StringLookup.StringLookupGroup.DateTime);
         }
         return fLookedupTodayCommandName;
      }

      /// <summary>
      /// A list of keystrokes that will invoke the Today command.
      /// Separate each key with spaces. Aside 
      /// from letters, use these terms: ENTER, ESC, SPACE, 
      /// PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.
      /// </summary>
      [Category("Commands")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      [NotifyParentProperty(true)]
      [Description("One or more keystrokes that will invoke the Today command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.")]
      [Localizable(true)]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 205)]
      [DefaultValue("T")]
      public string TodayCommandKeys {
         get { return fTodayCommandKeys; }
         // Trimmed and uppercased. For example, "t" becomes "T". Null throws
         // NullReferenceException.
         set { fTodayCommandKeys = value.Trim().ToUpper(); }
      }
      /// <summary>
      /// Retained as a way to read in the TodayCommandKeys property 
      /// (if XLI is set). 
      /// </summary>
      [Browsable(false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Obsolete("New property name: TodayCommandKeys. This name still works for SET but not for GET.")]
      [DefaultValue("")]
      public string xTodayCommandKeys {
         // Always "", so only TodayCommandKeys is persisted.
         get { return ""; }
         set { this.TodayCommandKeys = value; }
      }
      /// <summary>
      /// Determines which lookup to use for the TodayCommandKeys.
      /// Defaults to nothing. The Stage must be enabled.
      /// This lookup will be used for all controls that use it, overriding any 
      /// values in the Key properties. 
      /// </summary>
      [Category("Commands")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 206)]
      [Description("Alternative to TodayCommandKeys used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
      [NotifyParentProperty(true)]
      [DefaultValue("")]
      public virtual string TodayCommandKeysLookupID {
         get {
            return fTodayCommandKeysLookupID;
         }
         set {
            fTodayCommandKeysLookupID = value;
         }
      }
      /// <summary>
      /// Call this to get the final text that results from the 
      /// Lookup ID.
      /// </summary>
      public virtual string GetLookedUpTodayCommandKeys() {
         if (fLookedupTodayCommandKeys == null) {
            // Cached after the first call. Later changes to TodayCommandKeysLookupID or
            // TodayCommandKeys are not reflected.
            fLookedupTodayCommandKeys = StringLookup.StringIDLookup(
               this.TodayCommandKeysLookupID, this.TodayCommandKeys, StringLookup.StringLookupGroup.DateTime);
         }
         return fLookedupTodayCommandKeys;
      }
      /// <summary>
      /// The Special command. Shows up in the context menu.
       /// It replaces the token {0} in 
       /// SpecialButtonToolTip and SpecialButtonText.
      /// </summary>
      [Category("Commands")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      [NotifyParentProperty(true)]
      [Description("The Name shown of the Special command. Used in the Context menu. It replaces the {0} token in SpecialButtonText and SpecialButtonToolTip. It is a tooltip on the Special Day Cell of the calendar.")]
      [Localizable(true)]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 210)]
      [DefaultValue("Special")]
      public string SpecialCommandName {
         get { return fSpecialCommandName; }
         // Trimmed, and null throws. The stored text replaces {0} in SpecialButtonText and
         // SpecialButtonToolTip.
         set { fSpecialCommandName = value.Trim(); }
      }
      /// <summary>
      /// Retained as a way to read in the SpecialCommandName property 
      /// (if XLI is set). 
      /// </summary>
      [Browsable(false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Obsolete("New property name: SpecialCommandName. This name still works for SET but not for GET.")]
      [DefaultValue("")]
      public string xSpecialCommandName {
         // Returns "", matching DefaultValue, so the serializer skips it.
         get { return ""; }
         set { this.SpecialCommandName = value; }
      }
      /// <summary>
      /// Determines which lookup to use for the SpecialCommandName.
      /// Defaults to nothing. The Stage must be enabled.
      /// This lookup will be used for all controls that use it, overriding any 
      /// values in the Message properties. 
      /// </summary>
      [Category("Commands")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 211)]
      [Description("Alternative to SpecialCommandName used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
      [NotifyParentProperty(true)]
      [DefaultValue("")]
      public virtual string SpecialCommandNameLookupID {
         get {
            return fSpecialCommandNameLookupID;
         }
         set {
            fSpecialCommandNameLookupID = value;
         }
      }
      /// <summary>
      /// Call this to get the final text that results from the 
      /// Lookup ID.
      /// </summary>
      public virtual string GetLookedUpSpecialCommandName() {
         if (fLookedupSpecialCommandName == null) {
            // The first call caches the Special name. Changes made after that to its lookup ID or
            // to SpecialCommandName are not seen.
            fLookedupSpecialCommandName = StringLookup.StringIDLookup(
               this.SpecialCommandNameLookupID, this.SpecialCommandName, StringLookup.StringLookupGroup.DateTime);
         }
         return fLookedupSpecialCommandName;
      }


      /// <summary>
      /// A list of keystrokes that will invoke the Special command.
      /// Separate each key with spaces. Aside 
      /// from letters, use these terms: ENTER, ESC, SPACE, 
      /// PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.
      /// </summary>
      [Category("Commands")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      [NotifyParentProperty(true)]
      [Description("One or more keystrokes that will invoke the Special command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.")]
      [Localizable(true)]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 215)]
      [DefaultValue("S")]
      public string SpecialCommandKeys {
         get { return fSpecialCommandKeys; }
         // This setter only uppercases, using the current culture, and does not trim. For example,
         // " s" is stored as " S". Null throws NullReferenceException.
         set { fSpecialCommandKeys = value.ToUpper(); }
      }
      /// <summary>
      /// Retained as a way to read in the SpecialCommandKeys property 
      /// (if XLI is set). 
      /// </summary>
      [Browsable(false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Obsolete("New property name: SpecialCommandKeys. This name still works for SET but not for GET.")]
      [DefaultValue("")]
      public string xSpecialCommandKeys {
         // Always "", so the legacy name is never serialized.
         get { return ""; }
         // Forwards to SpecialCommandKeys, so surrounding spaces are kept here as well.
         set { this.SpecialCommandKeys = value; }
      }
      /// <summary>
      /// Determines which lookup to use for the SpecialCommandKeys.
      /// Defaults to nothing. The Stage must be enabled.
      /// This lookup will be used for all controls that use it, overriding any 
      /// values in the Key properties. 
      /// </summary>
      [Category("Commands")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 216)]
      [Description("Alternative to SpecialCommandKeys used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
      [NotifyParentProperty(true)]
      [DefaultValue("")]
      public virtual string SpecialCommandKeysLookupID {
         get {
            return fSpecialCommandKeysLookupID;
         }
         set {
            fSpecialCommandKeysLookupID = value;
         }
      }
      /// <summary>
      /// Call this to get the final text that results from the 
      /// Lookup ID.
      /// </summary>
      public virtual string GetLookedUpSpecialCommandKeys() {
         if (fLookedupSpecialCommandKeys == null) {
            // Cached after the first call. The fallback is SpecialCommandKeys exactly as its
            // setter stored it.
            fLookedupSpecialCommandKeys = StringLookup.StringIDLookup(
               this.SpecialCommandKeysLookupID, this.SpecialCommandKeys, StringLookup.StringLookupGroup.DateTime);
         }
         return fLookedupSpecialCommandKeys;
      }


      /// <summary>
       /// The Clear command aka Name.
       /// Shows up in the context menu.
       /// 
       /// It replaces the token {0} in 
       /// ClearButtonText AND ClearButtonToolTip.
       /// </summary>
      [Category("Commands")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      [NotifyParentProperty(true)]
      [Description("The Name shown of the Clear command. Used in the Context menu. It replaces the {0} token in ClearButtonText and ClearButtonToolTip.")]
      [Localizable(true)]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 220)]
      [DefaultValue("Clear")]
      public string ClearCommandName {
         get { return fClearCommandName; }
         // Trimmed, and null throws. The stored text replaces {0} in both ClearButtonText and
         // ClearButtonToolTip.
         set { fClearCommandName = value.Trim(); }
      }
      /// <summary>
      /// Retained as a way to read in the ClearCommandName property 
      /// (if XLI is set). 
      /// </summary>
      [Browsable(false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Obsolete("New property name: ClearCommandName. This name still works for SET but not for GET.")]
      [DefaultValue("")]
      public string xClearCommandName {
         // Returns "", which equals DefaultValue, so only ClearCommandName is persisted.
         get { return ""; }
         set { this.ClearCommandName = value; }
      }
      /// <summary>
      /// Determines which lookup to use for the ClearCommandName.
      /// Defaults to nothing. The Stage must be enabled.
      /// This lookup will be used for all controls that use it, overriding any 
      /// values in the Message properties. 
      /// </summary>
      [Category("Commands")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 221)]
      [Description("Alternative to ClearCommandName used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
      [NotifyParentProperty(true)]
      [DefaultValue("")]
      public virtual string ClearCommandNameLookupID {
         get {
            return fClearCommandNameLookupID;
         }
         set {
            fClearCommandNameLookupID = value;
         }
      }
      /// <summary>
      /// Call this to get the final text that results from the 
      /// Lookup ID.
      /// </summary>
      public virtual string GetLookedUpClearCommandName() {
         if (fLookedupClearCommandName == null) {
            // The first call caches the Clear name. Later changes to ClearCommandNameLookupID or
            // ClearCommandName have no effect on the result.
            fLookedupClearCommandName = StringLookup.StringIDLookup(
               this.ClearCommandNameLookupID, this.ClearCommandName, StringLookup.StringLookupGroup.DateTime);
         }
         return fLookedupClearCommandName;
      }

      /// <summary>
      /// A list of keystrokes that will invoke the Clear command.
      /// Separate each key with spaces. Aside 
      /// from letters, use these terms: ENTER, ESC, SPACE, 
      /// PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.
      /// </summary>
      [Category("Commands")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      [NotifyParentProperty(true)]
      [Description("One or more keystrokes that will invoke the Clear command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.")]
      [Localizable(true)]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 225)]
      [DefaultValue("DELETE")]
      public string ClearCommandKeys {
         get { return fClearCommandKeys; }
         // Trimmed and uppercased. For example, " delete" becomes "DELETE", the default key term.
         set { fClearCommandKeys = value.Trim().ToUpper(); }
      }
      /// <summary>
      /// Retained as a way to read in the ClearCommandKeys property 
      /// (if XLI is set). 
      /// </summary>
      [Browsable(false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Obsolete("New property name: ClearCommandKeys. This name still works for SET but not for GET.")]
      [DefaultValue("")]
      public string xClearCommandKeys {
         // Always "", matching DefaultValue, so it is never written out.
         get { return ""; }
         set { this.ClearCommandKeys = value; }
      }
      /// <summary>
      /// Determines which lookup to use for the ClearCommandKeys.
      /// Defaults to nothing. The Stage must be enabled.
      /// This lookup will be used for all controls that use it, overriding any 
      /// values in the Key properties. 
      /// </summary>
      [Category("Commands")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 226)]
      [Description("Alternative to ClearCommandKeys used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
      [NotifyParentProperty(true)]
      [DefaultValue("")]
      public virtual string ClearCommandKeysLookupID {
         get {
            return fClearCommandKeysLookupID;
         }
         set {
            fClearCommandKeysLookupID = value;
         }
      }
      /// <summary>
      /// Call this to get the final text that results from the 
      /// Lookup ID.
      /// </summary>
      public virtual string GetLookedUpClearCommandKeys() {
         if (fLookedupClearCommandKeys == null) {
            // Cached once computed. The fallback is ClearCommandKeys, which defaults to "DELETE".
            fLookedupClearCommandKeys = StringLookup.StringIDLookup(
               this.ClearCommandKeysLookupID, this.ClearCommandKeys, StringLookup.StringLookupGroup.DateTime);
         }
         return fLookedupClearCommandKeys;
      }
      /// <summary>
      /// A command just in Context Menu that lets the user know what date 
      /// is selected, 
      /// </summary>
      [Category("Commands")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      [NotifyParentProperty(true)]
      [Description("The Name shown of the Show Selection command. Used in the Context menu. It replaces the {0} token in ShowSelectionButtonText and ShowSelectionButtonToolTip.")]
      [Localizable(true)]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 230)]
      [DefaultValue("Show")]
      public string ShowSelectionCommandName {
         get { return fShowSelectionCommandName; }
         // Trimmed, and null throws NullReferenceException. The stored text replaces {0} in
         // ShowSelectionButtonText and ShowSelectionButtonToolTip.
         set { fShowSelectionCommandName = value.Trim(); }
      }
      /// <summary>
      /// Retained as a way to read in the ShowSelectionCommandName property 
      /// (if XLI is set). 
      /// </summary>
      [Browsable(false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Obsolete("New property name: ShowSelectionCommandName. This name still works for SET but not for GET.")]
      [DefaultValue("")]
      public string xShowSelectionCommandName {
         // Returns "", which equals DefaultValue, so the serializer never emits this legacy name.
         get { return ""; }
         set { this.ShowSelectionCommandName = value; }
      }
#endregion
   }
}
