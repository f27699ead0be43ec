/*
 * Defines the design-time properties of the abstract calendar base that shape day cells in week
 * rows and the header, including month and year text, the previous and next month buttons and the
 * month/year picker. Each public property reads and writes a private backing field; most string
 * setters trim their input, WeekRowAutoCellHeightLimit rejects negatives, and DayCellFormatting
 * also swaps double quotes for single ones. Three GetLookedUp methods resolve a lookup ID against
 * the stored text through StringLookup on first call and keep the result in a field for later
 * calls. Each x-prefixed obsolete alias forwards its setter to the current property, while its
 * getter returns a fixed value equal to its own DefaultValue, so designers treat it as unchanged
 * and hide it. PopupMonthYearPicker forces child control creation before it hands back the picker.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Drawing.Design;


namespace GarlaNia.DES
{
/// <summary>
/// This is the base class for both SingleMonthCalendar and MultipleMonthCalendar derived classes.
/// This class manages the headers, footers and day cell rendering.
/// </summary>
public abstract partial class BaseCalendar : BasePopupPanel, IPostBackEventHandler,
                    IRenderAtDesignTime, IExpandedPropertiesEditor,
                    IMouseOverEffect, IClientSideCreatesHTML, ICallbackEventHandler
   {

   #region Layout Properties

#region "Week Rows - Day Cell Layout"

#region WeekRowCellHeight - PROPERTY

   /// <summary>
   /// Minimum height of day cells as a Unit-compatible string. An empty string is the default and
   /// means no explicit height, so WeekRowAutoCellHeightLimit governs instead. The value is kept as
   /// text and is not parsed here, so an invalid Unit string is only detected wherever it is later
   /// converted.
   /// </summary>
   [DefaultValue("")]
   [NotifyParentProperty(true)]
   [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
   [Description("Determines a minimum Height of any cell within a week row. As a string, it can be any value compatible with the Unit structure such as \"100px\" or \"5%\".")]
   [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 110)]
   [Category("Week rows - Day Cell Layout")]
   public string WeekRowCellHeight {
      get {
         return fWeekRowCellHeight;
      }
      set {
         // Trim removes surrounding whitespace, so " 20px " is stored as "20px". Assigning null
         // throws a NullReferenceException from Trim, so callers must pass an empty string to
         // clear the height.
         fWeekRowCellHeight = value.Trim();
      }
   }

   /// <summary>
   /// Obsolete alias kept so older markup and code that set xWeekRowCellHeight still work. The
   /// getter returns "", matching its DefaultValue, so the designer sees it as default and never
   /// writes it back into markup; reading it gives no information about the real height.
   /// </summary>
   [Browsable(false)]
   [EditorBrowsable(EditorBrowsableState.Never)]
   [Obsolete("New property name: WeekRowCellHeight. This name still works for SET but not for GET.")]
   [DefaultValue("")]
   public string xWeekRowCellHeight {
      get {
         return "";
      }
      set {
         this.WeekRowCellHeight = value;
      }
   }

#endregion
#region WeekRowAutoCellHeightLimit - PROPERTY

   /// <summary>
   /// Pixel cap used when WeekRowCellHeight is empty. DefaultValue only tells the designer which
   /// value to leave out of markup; the starting value is whatever the backing field holds before
   /// any assignment.
   /// </summary>
   [DefaultValue(30)]
   [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 120)]
   [NotifyParentProperty(true)]
   [Category("Week rows - Day Cell Layout")]
   [Description("When WeekRowCellHeight is not used, row heights are calculated based on the height of the first row to look consistent. If this value is exceeded, its used as the height of rows. This value is in pixels.")]
   public int WeekRowAutoCellHeightLimit {
      get {
         return fWeekRowAutoCellHeightLimit;
      }
      set {
         // Zero passes this check and is stored; only values below zero, for example -1, raise
         // ArgumentException, and in that case the previous value stays unchanged.
         if (value < 0)
            throw new ArgumentException("WeekRowAutoCellHeightLimit must be 0 or higher.");
         fWeekRowAutoCellHeightLimit = value;
      }
   }

   /// <summary>
   /// The getter returns the constant 30, the same as its DefaultValue, so the designer treats the
   /// alias as untouched; the setter goes through WeekRowAutoCellHeightLimit and therefore through
   /// its negative check as well.
   /// </summary>
   [Browsable(false)]
   [EditorBrowsable(EditorBrowsableState.Never)]
   [DefaultValue(30)]
   [Obsolete("New property name: WeekRowAutoCellHeightLimit. This name still works for SET but not for GET.")]
   public int xWeekRowAutoCellHeightLimit {
      get {
         return 30;
      }
      set {
         this.WeekRowAutoCellHeightLimit = value;
      }
   }

#endregion
#region WeekRowsCellPadding - PROPERTY

   /// <summary>
   /// Cell padding for day cells in pixels. Unlike WeekRowAutoCellHeightLimit, this setter has no
   /// range check, so any int, including negatives, is stored as given.
   /// </summary>
   [DefaultValue(2)]
   [NotifyParentProperty(true)]
   [Description("Assigns the cell padding to Day Cells. Padding is the amount of space between the contents and the cell border.")]
   [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 150)]
   [Category("Week rows - Day Cell Layout")]
   public int WeekRowsCellPadding {
      get {
         return fWeekRowsCellPadding;
      }
      set {
         fWeekRowsCellPadding = value;
      }
   }

   /// <summary>
   /// The setter forwards to WeekRowsCellPadding; the getter returns 2 to match its DefaultValue
   /// rather than the current padding.
   /// </summary>
   [Browsable(false)]
   [EditorBrowsable(EditorBrowsableState.Never)]
   [DefaultValue(2)]
   [Obsolete("New property name: WeekRowsCellPadding. This name still works for SET but not for GET.")]
   public int xWeekRowsCellPadding {
      get {
         return 2;
      }
      set {
         this.WeekRowsCellPadding = value;
      }
   }

#endregion
#region WeekRowsCellSpacing - PROPERTY

   /// <summary>
   /// Space between adjacent day cells in pixels, stored without validation in the same way as the
   /// padding.
   /// </summary>
   [DefaultValue(0)]
   [NotifyParentProperty(true)]
   [Description("Assigns the cell spacing to Day Cells. Cell spacing is the amount of space between any two cells.")]
   [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 160)]
   [Category("Week rows - Day Cell Layout")]
   public int WeekRowsCellSpacing {
      get {
         return fWeekRowsCellSpacing;
      }
      set {
         fWeekRowsCellSpacing = value;
      }
   }

   /// <summary>
   /// The getter returns 0, equal to its DefaultValue, so reading the alias never reflects the
   /// spacing that was assigned through it.
   /// </summary>
   [Browsable(false)]
   [EditorBrowsable(EditorBrowsableState.Never)]
   [DefaultValue(0)]
   [Obsolete("New property name: WeekRowsCellSpacing. This name still works for SET but not for GET.")]
   public int xWeekRowsCellSpacing {
      get {
         return 0;
      }
      set {
         this.WeekRowsCellSpacing = value;
      }
   }

#endregion
#region DayCellFormatting - PROPERTY

   /// <summary>
   /// HTML template for each day cell, with the date placed at {0}. It is marked Localizable, so
   /// the page's localization support can supply a value per culture. An empty string means only
   /// the date is shown.
   /// </summary>
   [DefaultValue("")]
   [NotifyParentProperty(true)]
   [Description("Supply HTML to each day cell. If blank, only the date is shown. When assigned, the date is inserted in to the token {0}. This must contain valid HTML.")]
   [EditorAttribute(typeof(StringTypeEditor), typeof(UITypeEditor))]
   [Localizable(true)]
   [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 300)]
   [Category("Week rows - Day Cell Layout")]
   public string DayCellFormatting {
      get {
         return fDayCellFormatting;
      }
      set {
         // After trimming, every double quote becomes a single quote, so the stored text never
         // contains a double-quote character. For example, <span class="d">{0}</span> is stored as
         // <span class='d'>{0}</span>. Null input throws from Trim before the replacement runs.
         fDayCellFormatting = value.Trim().Replace("\"", "'");
      }
   }

   /// <summary>
   /// The setter passes through DayCellFormatting, so the trimming and quote replacement apply to
   /// values set by this alias too; the getter returns "" to match DefaultValue.
   /// </summary>
   [Browsable(false)]
   [EditorBrowsable(EditorBrowsableState.Never)]
   [Obsolete("New property name: DayCellFormatting. This name still works for SET but not for GET.")]
   [DefaultValue("")]
   public string xDayCellFormatting {
      get {
         return "";
      }
      set {
         this.DayCellFormatting = value;
      }
   }

#endregion
#region DayCellFormattingLookupID - PROPERTY


   /// <summary>
   /// Key looked up in the DateTime group of the string lookup system as an alternative to
   /// DayCellFormatting. The setter neither trims nor changes the key, and it does not clear the
   /// cached result built by GetLookedUpDayCellFormatting.
   /// </summary>
   [DefaultValue("")]
   [NotifyParentProperty(true)]
   [Description("Alternative to DayCellFormatting used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
   [EditorAttribute(typeof(StringTypeEditor), typeof(UITypeEditor))]
   [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 301)]
   [Category("Week rows - Day Cell Layout")]
   public virtual string DayCellFormattingLookupID {
      get {
         return fDayCellFormattingLookupID;
      }
      set {
         fDayCellFormattingLookupID = value;
      }
   }

   /// <summary>
   /// Returns the effective day cell template. It calls StringLookup.StringIDLookup with the lookup
   /// ID, DayCellFormatting as the second argument, and the DateTime group, then keeps the result
   /// in fLookedupDayCellFormatting.
   /// </summary>
   public virtual string GetLookedUpDayCellFormatting() {
      // The null test makes the lookup run only until it produces a non-null result; after that,
      // later changes to DayCellFormatting or DayCellFormattingLookupID have no effect through
      // this method because these members never reset the cached field. A null result is not
      // cached, so the lookup repeats on the next call.
      if (fLookedupDayCellFormatting == null) fLookedupDayCellFormatting = StringLookup.StringIDLookup(this.DayCellFormattingLookupID, this.DayCellFormatting, StringLookup.StringLookupGroup.DateTime);
      return fLookedupDayCellFormatting;
   }

#endregion

#endregion

   #endregion

   #region Properties for Header ---

#region "Header - Month Navigation"

#region ShowHeader - PROPERTY

   

   /// <summary>
   /// Turns the whole header on or off: month and year text, movement buttons, help and close
   /// controls. When it is false, the header settings below have nothing to apply to.
   /// </summary>
   [DefaultValue(true)]
   [NotifyParentProperty(true)]
   [Description("Determines if a header is shown. The header includes the month, year, movement controls, help control, and close button.")]
   [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 0)]
   [Category("Header")]
   public bool ShowHeader {
      get {
         return fShowHeader;
      }
      set {
         fShowHeader = value;
      }
   }

   /// <summary>
   /// The getter returns true, equal to its DefaultValue, so the designer treats the alias as
   /// unset; the setter assigns ShowHeader directly.
   /// </summary>
   [Browsable(false)]
   [EditorBrowsable(EditorBrowsableState.Never)]
   [DefaultValue(true)]
   [Obsolete("New property name: ShowHeader. This name still works for SET but not for GET.")]
   public bool xShowHeaderB {
      get {
         return true;
      }
      set {
         ShowHeader = value;
      }
   }



#endregion
#region PrevMonthButtonImageUrl - PROPERTY


   /// <summary>
   /// Image for the previous month button, which takes precedence over PrevMonthButtonText. The
   /// default contains an {APPEARANCE} token that is stored as text and not resolved here.
   /// UrlProperty lets the designer offer a URL picker filtered to the listed image extensions.
   /// </summary>
   [DefaultValue("{APPEARANCE}/Date And Time/LeftCmd_3DBlue.GIF")]
   [NotifyParentProperty(true)]
   [Editor(typeof(GarlaNia.DES.CalendarImagePickerTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
   [Description("A Url to an image for the Previous Month Button. It overrides PrevMonthButtonText. See documentation for setting up Pressed and MouseOver effects.")]
   [UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx")]
   [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20)]
   [Category("Header - Month Navigation")]
   public string PrevMonthButtonImageUrl {
      get {
         return fPrevMonthButtonImageUrl;
      }
      set {
         // Only surrounding whitespace is removed; the token and path are stored otherwise
         // unchanged, and null input throws from Trim.
         fPrevMonthButtonImageUrl = value.Trim();
      }
   }

   /// <summary>
   /// The alias's DefaultValue is "", not the image path of the current property, and its getter
   /// returns "" to match, so designers always see it as default.
   /// </summary>
   [Browsable(false)]
   [EditorBrowsable(EditorBrowsableState.Never)]
   [Obsolete("New property name: PrevMonthButtonImageUrl. This name still works for SET but not for GET.")]
   [DefaultValue("")]
   public string xPrevMonthButtonImageUrl {
      get {
         return "";
      }
      set {
         this.PrevMonthButtonImageUrl = value;
      }
   }


#endregion
#region NextMonthButtonImageUrl - PROPERTY

   
   /// <summary>
   /// Image for the next month button, taking precedence over NextMonthButtonText. It mirrors
   /// PrevMonthButtonImageUrl, including the unresolved {APPEARANCE} token in its default.
   /// </summary>
   [DefaultValue("{APPEARANCE}/Date And Time/RightCmd_3DBlue.GIF")]
   [NotifyParentProperty(true)]
   [UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx")]
   [Editor(typeof(GarlaNia.DES.CalendarImagePickerTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
   [Description("A Url to an image for the Next Month Button. Overrides NextMonthButtonText. See documentation for setting up Pressed and MouseOver effects.")]
   [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 25)]
   [Category("Header - Month Navigation")]
   public string NextMonthButtonImageUrl {
      get {
         return fNextMonthButtonImageUrl;
      }
      set {
         fNextMonthButtonImageUrl = value.Trim();
      }
   }

   /// <summary>
   /// The setter forwards to NextMonthButtonImageUrl and its trimming; the getter returns "",
   /// matching this alias's own DefaultValue.
   /// </summary>
   [Browsable(false)]
   [EditorBrowsable(EditorBrowsableState.Never)]
   [Obsolete("New property name: NextMonthButtonImageUrl. This name still works for SET but not for GET.")]
   [DefaultValue("")]
   public string xNextMonthButtonImageUrl {
      get {
         return "";
      }
      set {
         this.NextMonthButtonImageUrl = value;
      }
   }


#endregion
#region PrevMonthButtonToolTip - PROPERTY

   
   /// <summary>
   /// Tool tip text for the previous month button in which PrevMonthCommandName fills the {0}
   /// token. The default "{0}" shows the command name alone. It is Localizable, so it can vary by
   /// culture.
   /// </summary>
   [DefaultValue("{0}")]
   [NotifyParentProperty(true)]
   [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
   [Description("A tool tip for the Previous Month Button. PrevMonthCommandName will replace the token {0}.")]
   [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30)]
   [Localizable(true)]
   [Category("Header - Month Navigation")]
   public string PrevMonthButtonToolTip {
      get {
         return fPrevMonthButtonToolTip;
      }
      set {
         fPrevMonthButtonToolTip = value.Trim();
      }
   }

   /// <summary>
   /// The getter returns "", which differs from the current property's "{0}" default but matches
   /// this alias's own DefaultValue, so the alias is never persisted.
   /// </summary>
   [Browsable(false)]
   [EditorBrowsable(EditorBrowsableState.Never)]
   [Obsolete("New property name: PrevMonthButtonToolTip. This name still works for SET but not for GET.")]
   [DefaultValue("")]
   public string xPrevMonthButtonToolTip {
      get {
         return "";
      }
      set {
         this.PrevMonthButtonToolTip = value;
      }
   }


#endregion
#region PrevMonthButtonToolTipLookupID - PROPERTY


   /// <summary>
   /// Lookup key in the DateTime group that GetLookedUpPrevMonthButtonToolTip resolves against
   /// PrevMonthButtonToolTip. Changing it after a successful lookup does not refresh the cached
   /// tool tip.
   /// </summary>
   [NotifyParentProperty(true)]
   [Description("Alternative to PrevMonthButtonToolTip used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
   [EditorAttribute(typeof(StringTypeEditor), typeof(UITypeEditor))]
   [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 31)]
   [Category("Header - Month Navigation")]
   [DefaultValue("")]
   public virtual string PrevMonthButtonToolTipLookupID {
      get {
         return fPrevMonthButtonToolTipLookupID;
      }
      set {
         fPrevMonthButtonToolTipLookupID = value;
      }
   }

   /// <summary>
   /// Lazily resolves the previous month tool tip through StringIDLookup, passing
   /// PrevMonthButtonToolTip as the second argument. Once fLookedupPrevMonthButtonToolTip holds a
   /// non-null value it is returned on every later call without another lookup.
   /// </summary>
   public virtual string GetLookedUpPrevMonthButtonToolTip() {
      if (fLookedupPrevMonthButtonToolTip == null) fLookedupPrevMonthButtonToolTip = StringLookup.StringIDLookup(this.PrevMonthButtonToolTipLookupID, this.PrevMonthButtonToolTip, StringLookup.StringLookupGroup.DateTime);
      return fLookedupPrevMonthButtonToolTip;
   }

#endregion
#region NextMonthButtonToolTip - PROPERTY


   /// <summary>
   /// Tool tip text for the next month button, with NextMonthCommandName substituted at {0}. Unlike
   /// the previous month tool tip, no lookup ID or GetLookedUp method for it appears in this part
   /// of the class.
   /// </summary>
   [Localizable(true)]
   [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
   [NotifyParentProperty(true)]
   [DefaultValue("{0}")]
   [Description("A tool tip for the Next Month Button. NextMonthCommandName will replace the token {0}.")]
   [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 35)]
   [Category("Header - Month Navigation")]
   public string NextMonthButtonToolTip {
      get {
         return fNextMonthButtonToolTip;
      }
      set {
         fNextMonthButtonToolTip = value.Trim();
      }
   }

   /// <summary>
   /// The setter applies NextMonthButtonToolTip's trimming; the getter returns the fixed "" that
   /// matches DefaultValue.
   /// </summary>
   [Browsable(false)]
   [EditorBrowsable(EditorBrowsableState.Never)]
   [Obsolete("New property name: NextMonthButtonToolTip. This name still works for SET but not for GET.")]
   [DefaultValue("")]
   public string xNextMonthButtonToolTip {
      get {
         return "";
      }
      set {
         this.NextMonthButtonToolTip = value;
      }
   }


#endregion

#endregion

#region "Header"
#region HeaderCssClass - PROPERTY

   /// <summary>
   /// CSS class for the header area containing the month, year and movement commands. The default
   /// names a class expected in Calendar.css; an empty string is stored as given after trimming.
   /// </summary>
   [DefaultValue("DES_CalHeader")]
   [NotifyParentProperty(true)]
   [Description("The Cascading Style Sheet name that is applied the header area which shows the month, year and movement commands. The default \"DES_CalHeader\" is in Calendar.css.")]
   [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
   [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)]
   [Category("Header")]
   public string HeaderCssClass {
      get {
         return fHeaderCssClass;
      }
      set {
         fHeaderCssClass = value.Trim();
      }
   }

   /// <summary>
   /// The alias spells CSS in capitals, xHeaderCSSClass, unlike the current HeaderCssClass; it
   /// still forwards to HeaderCssClass and returns "" when read.
   /// </summary>
   [Browsable(false)]
   [EditorBrowsable(EditorBrowsableState.Never)]
   [DefaultValue("")]
   [Obsolete("New property name: HeaderCssClass. This name still works for SET but not for GET.")]
   public string xHeaderCSSClass {
      get {
         return "";
      }
      set {
         this.HeaderCssClass = value;
      }
   }

#endregion
#region HeaderRowsCssClass - PROPERTY

   /// <summary>
   /// CSS class applied to each row inside the header, separate from HeaderCssClass, which applies
   /// to the header area as a whole.
   /// </summary>
   [DefaultValue("DES_CalHeaderRows")]
   [NotifyParentProperty(true)]
   [Description("The Cascading Style Sheet name that is applied to the rows contained within the header. The default \"DES_CalHeaderRows\" is in Calendar.css.")]
   [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
   [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20)]
   [Category("Header")]
   public string HeaderRowsCssClass {
      get {
         return fHeaderRowsCssClass;
      }
      set {
         fHeaderRowsCssClass = value.Trim();
      }
   }

   /// <summary>
   /// The setter forwards to HeaderRowsCssClass; the getter returns "" to match DefaultValue.
   /// </summary>
   [Browsable(false)]
   [EditorBrowsable(EditorBrowsableState.Never)]
   [DefaultValue("")]
   [Obsolete("New property name: HeaderRowsCssClass. This name still works for SET but not for GET.")]
   public string xHeaderRowsCSSClass {
      get {
         return "";
      }
      set {
         this.HeaderRowsCssClass = value;
      }
   }

#endregion
#region HeaderVerticalAlign - PROPERTY

   /// <summary>
   /// Vertical alignment used for text in header cells; it is stored as the VerticalAlign enum with
   /// no range check.
   /// </summary>
   [DefaultValue(VerticalAlign.Middle)]
   [NotifyParentProperty(true)]
   [Description("The vertical alignment for text within a cell of the Header.")]
   [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 50)]
   [Category("Header")]
   public VerticalAlign HeaderVerticalAlign {
      get {
         return fHeaderVerticalAlign;
      }
      set {
         fHeaderVerticalAlign = value;
      }
   }

   /// <summary>
   /// The getter returns VerticalAlign.Middle, matching DefaultValue, whatever was last assigned
   /// through the alias.
   /// </summary>
   [Browsable(false)]
   [EditorBrowsable(EditorBrowsableState.Never)]
   [DefaultValue(VerticalAlign.Middle)]
   [Obsolete("New property name: HeaderVerticalAlign. This name still works for SET but not for GET.")]
   public VerticalAlign xHeaderVerticalAlign {
      get {
         return VerticalAlign.Middle;
      }
      set {
         this.HeaderVerticalAlign = value;
      }
   }

#endregion

#region HeaderRowHeight - PROPERTY
   
   /// <summary>
   /// Minimum height of the header table as a Unit-compatible string such as "100px" or "5%". An
   /// empty string means no minimum, and the value is stored unparsed after trimming.
   /// </summary>
   [DefaultValue("")]
   [NotifyParentProperty(true)]
   [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
   [Description("Determines a minimum height of the Header table. As a string, it can be any value compatible with the Unit structure such as \"100px\" or \"5%\".")]
   [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 100)]
   [Category("Header")]
   public string HeaderRowHeight {
      get {
         return fHeaderRowHeight;
      }
      set {
         fHeaderRowHeight = value.Trim();
      }
   }

   /// <summary>
   /// The setter assigns HeaderRowHeight and so gets its trimming; the getter returns "" as the
   /// designer default.
   /// </summary>
   [Browsable(false)]
   [EditorBrowsable(EditorBrowsableState.Never)]
   [DefaultValue("")]
   [Obsolete("New property name: HeaderRowHeight. This name still works for SET but not for GET.")]
   public string xHeaderRowHeight {
      get {
         return "";
      }
      set {
         HeaderRowHeight = value;
      }
   }

#endregion
#endregion

#region Header-Month and Year and MYP

#region EnableMonthYearPicker - PROPERTY

   /// <summary>
   /// Controls whether the header offers the month/year picker. It is independent of
   /// PopupMonthYearPicker, which still exists and can be configured when this is false.
   /// </summary>
   [NotifyParentProperty(true)]
   [DefaultValue(true)]
   [Description("Determines if the MonthYearPicker is offered in the header.")]
   [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0)]
   [Category("Header - Month and Year")]
   public bool EnableMonthYearPicker {
      get {
         return fEnableMonthYearPicker;
      }
      set {
         fEnableMonthYearPicker = value;
      }
   }

   /// <summary>
   /// The getter returns true to match DefaultValue; the setter assigns EnableMonthYearPicker.
   /// </summary>
   [Browsable(false)]
   [EditorBrowsable(EditorBrowsableState.Never)]
   [DefaultValue(true)]
   [Obsolete("New property name: EnableMonthYearPicker. This name still works for SET but not for GET.")]
   public bool xEnableMonthYearPickerB {
      get {
         return true;
      }
      set {
         EnableMonthYearPicker = value;
      }
   }

#endregion
#region PopupMonthYearPicker - PROPERTY

   /// <summary>
   /// Read-only property whose inner settings are persisted as nested markup.
   /// PersistenceMode.InnerProperty with Content serialization makes the page parser and designer
   /// set properties on the existing picker object rather than replace it, which is why there is no
   /// setter.
   /// </summary>
   [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
   [PersistenceModeAttribute(PersistenceMode.InnerProperty)]
   [NotifyParentProperty(true)]
   [TypeConverterAttribute(typeof(PropertyGridTypeConverter))]
   [Editor(typeof(ExpandedPropertiesEditorTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
   [Description("The popup that lets the user quickly jump to a month and year using the PopupMonthYearPicker contro.")]
   [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
   [MergableProperty(false)]
   [Category("Header - Month and Year")]
   public BasePopupMonthYearPicker PopupMonthYearPicker {
      get {
         // EnsureChildControls runs CreateChildControls if it has not yet run, so reading the
         // picker early, for example while nested markup is applied, creates the child controls
         // first rather than returning the field before they exist.
         EnsureChildControls();
         return fPopupMonthYearPicker;
      }
   }

   /// <summary>
   /// Read-only alias that returns the same picker object. Hidden serialization keeps the designer
   /// from writing it as a second copy of the picker's settings, and declarative syntax must use
   /// the new name.
   /// </summary>
   [Browsable(false)]
   [Obsolete("New property name: PopupMonthYearPicker. This name still works except in ASP.NET Declarative Syntax.")]
   [EditorBrowsable(EditorBrowsableState.Never)]
   [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
   public BasePopupMonthYearPicker xPopupMonthYearPicker {
      get {
         return this.PopupMonthYearPicker;
      }
   }
#endregion
#region MYPButtonToolTip - PROPERTY

   /// <summary>
   /// Tool tip text for the month/year picker button, with MYPCommandName substituted at {0}; the
   /// default "{0}" shows the command name alone.
   /// </summary>
   [DefaultValue("{0}")]
   [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
   [NotifyParentProperty(true)]
   [Description("The tool tip for the Month Year Picker Button. MYPCommandName will replace the token {0}.")]
   [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20)]
   [Category("Header - Month and Year")]
   [Localizable(true)]
   public string MYPButtonToolTip {
      get {
         return fMYPButtonToolTip;
      }
      set {
         fMYPButtonToolTip = value.Trim();
      }
   }

   /// <summary>
   /// The getter returns "", matching this alias's DefaultValue rather than the "{0}" default of
   /// MYPButtonToolTip.
   /// </summary>
   [Browsable(false)]
   [EditorBrowsable(EditorBrowsableState.Never)]
   [Obsolete("New property name: MYPButtonToolTip. This name still works for SET but not for GET.")]
   [DefaultValue("")]
   public string xMYPButtonToolTip {
      get {
         return "";
      }
      set {
         this.MYPButtonToolTip = value;
      }
   }

#endregion
#region MYPButtonToolTipLookupID - PROPERTY

   /// <summary>
   /// Lookup key in the DateTime group for the picker button tool tip, stored without trimming.
   /// Changing it after GetLookedUpMYPButtonToolTip has cached a value has no effect on that
   /// method's result.
   /// </summary>
   [DefaultValue("")]
   [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
   [NotifyParentProperty(true)]
   [Description("Alternative to MYPButtonToolTip used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
   [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 21)]
   [Category("Header - Month and Year")]
   public virtual string MYPButtonToolTipLookupID {
      get {
         return fMYPButtonToolTipLookupID;
      }
      set {
         fMYPButtonToolTipLookupID = value;
      }
   }

   /// <summary>
   /// Resolves the picker tool tip once from the lookup ID, with MYPButtonToolTip as the second
   /// argument to StringIDLookup, then returns the cached fLookedupMYPButtonToolTip until that
   /// field is null again.
   /// </summary>
   public virtual string GetLookedUpMYPButtonToolTip() {
      if (fLookedupMYPButtonToolTip == null) fLookedupMYPButtonToolTip= StringLookup.StringIDLookup(this.MYPButtonToolTipLookupID, this.MYPButtonToolTip, StringLookup.StringLookupGroup.DateTime);
      return fLookedupMYPButtonToolTip;
   }

#endregion


#region AbbreviatedMonths - PROPERTY

   /// <summary>
   /// Chooses between abbreviated and full month names in the header; false, the DefaultValue,
   /// selects full names.
   /// </summary>
   [DefaultValue(false)]
   [NotifyParentProperty(true)]
   [Description("Determines if the month is shown abbreviated or complete.")]
   [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
   [Category("Header - Month and Year")]
   public bool AbbreviatedMonths {
      get {
         return fAbbreviatedMonths;
      }
      set {
         fAbbreviatedMonths = value;
      }
   }

   /// <summary>
   /// The getter returns false, matching DefaultValue; the setter assigns AbbreviatedMonths.
   /// </summary>
   [Browsable(false)]
   [EditorBrowsable(EditorBrowsableState.Never)]
   [DefaultValue(false)]
   [Obsolete("New property name: AbbreviatedMonths. This name still works for SET but not for GET.")]
   public bool xAbbreviatedMonthsB {
      get {
         return false;
      }
      set {
         AbbreviatedMonths = value;
      }
   }

#endregion
#region ShowYear - PROPERTY

   /// <summary>
   /// Chooses how the year appears in the header through the ShowYear enum. The property shares its
   /// name with its type, so inside this class ShowYear.NextToMonth resolves to the enum member.
   /// </summary>
   [DefaultValue(ShowYear.NextToMonth)]
   [NotifyParentProperty(true)]
   [Description("Determines how the Year appears in the header of the calendar.")]
   [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 110)]
   [Category("Header - Month and Year")]
   public ShowYear ShowYear {
      get {
         return fShowYear;
      }
      set {
         fShowYear = value;
      }
   }

   /// <summary>
   /// The getter returns ShowYear.NextToMonth to match DefaultValue, so reading the alias never
   /// reports the assigned placement.
   /// </summary>
   [DefaultValue(ShowYear.NextToMonth)]
   [Browsable(false)]
   [EditorBrowsable(EditorBrowsableState.Never)]
   [Obsolete("New property name: ShowYear. This name still works for SET but not for GET.")]
   public ShowYear xShowYear {
      get {
         return ShowYear.NextToMonth;
      }
      set {
         this.ShowYear = value;
      }
   }

#endregion
#region MonthYearHorizontalAlign - PROPERTY

   /// <summary>
   /// Horizontal alignment of the header cell that holds the month and year, stored as the
   /// HorizontalAlign enum without validation.
   /// </summary>
   [DefaultValue(HorizontalAlign.Center)]
   [NotifyParentProperty(true)]
   [Description("The horizontal alignment for text within the header cell containing the month and year.")]
   [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 200)]
   [Category("Header - Month and Year")]
   public HorizontalAlign MonthYearHorizontalAlign {
      get {
         return fMonthYearHorizontalAlign;
      }
      set {
         fMonthYearHorizontalAlign = value;
      }
   }

   /// <summary>
   /// The getter returns HorizontalAlign.Center, equal to DefaultValue; the setter assigns
   /// MonthYearHorizontalAlign.
   /// </summary>
   [DefaultValue(HorizontalAlign.Center)]
   [Browsable(false)]
   [EditorBrowsable(EditorBrowsableState.Never)]
   [Obsolete("New property name: MonthYearHorizontalAlign. This name still works for SET but not for GET.")]
   public HorizontalAlign xMonthYearHorizontalAlign {
      get {
         return HorizontalAlign.Center;
      }
      set {
         MonthYearHorizontalAlign = value;
      }
   }

#endregion


#region MultipleMonthsSeparator - PROPERTY

   /// <summary>
   /// Text placed between the first and last month names when several months are shown, for example
   /// a range such as "January - March". The default uses non-breaking space entities around the
   /// dash. The property is virtual, so derived calendars can override it.
   /// </summary>
   [DefaultValue("&nbsp;-&nbsp;")]
   [NotifyParentProperty(true)]
   [Description("When showing multiple months, this text separates the first and last month shown.")]
   [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 150)]
   [Category("Header - Month and Year")]
   public virtual string MultipleMonthsSeparator {
      get {
         return fMultipleMonthsSeparator;
      }
      set {
         // Trimming only removes real whitespace. Entity spaces such as &nbsp; survive, so spacing
         // must be written as entities.
         fMultipleMonthsSeparator = value.Trim();
      }
   }

   /// <summary>
   /// The alias's DefaultValue is "", while the current property defaults to a separator with
   /// entities; the getter returns "" to keep the alias at its own default.
   /// </summary>
   [Browsable(false)]
   [EditorBrowsable(EditorBrowsableState.Never)]
   [DefaultValue("")]
   [Obsolete("New property name: MultipleMonthsSeparator. This name still works for SET but not for GET.")]
   public string xMultipleMonthsSeparator {
      get {
         return "";
      }
      set {
         MultipleMonthsSeparator = value;
      }
   }

#endregion
#endregion

#region "Header - Month Navigation"

#region IncrementalButtonHorzPlacement - PROPERTY

   /// <summary>
   /// Decides whether the next and previous month buttons are added and where they sit
   /// horizontally; Surround is the default.
   /// </summary>
   [Description("Adds and positions the Next Month and Previous Month Buttons in the header.")]
   [NotifyParentProperty(true)]
   [DefaultValue(HeaderButtonHorzPlacement.Surround)]
   [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 0)]
   [Category("Header - Month Navigation")]
   public HeaderButtonHorzPlacement IncrementalButtonHorzPlacement {
      get {
         return fIncrementalButtonHorzPlacement;
      }
      set {
         fIncrementalButtonHorzPlacement = value;
      }
   }

   /// <summary>
   /// The getter returns HeaderButtonHorzPlacement.Surround, matching DefaultValue; the setter
   /// assigns IncrementalButtonHorzPlacement.
   /// </summary>
   [Browsable(false)]
   [EditorBrowsable(EditorBrowsableState.Never)]
   [DefaultValue(HeaderButtonHorzPlacement.Surround)]
   [Obsolete("New property name: IncrementalButtonHorzPlacement. This name still works for SET but not for GET.")]
   public HeaderButtonHorzPlacement xIncrementalButtonHorzPlacement {
      get {
         return HeaderButtonHorzPlacement.Surround;
      }
      set {
         IncrementalButtonHorzPlacement = value;
      }
   }

#endregion
#region IncrementalButtonVertPlacement - PROPERTY

   /// <summary>
   /// Vertical position of the previous and next month buttons within the header; NextToMonth is
   /// the default.
   /// </summary>
   [DefaultValue(HeaderButtonVertPlacement.NextToMonth)]
   [NotifyParentProperty(true)]
   [Description("Positions the Previous Month and Next Month Buttons in the header.")]
   [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
   [Category("Header - Month Navigation")]
   public HeaderButtonVertPlacement IncrementalButtonVertPlacement {
      get {
         return fIncrementalButtonVertPlacement;
      }
      set {
         fIncrementalButtonVertPlacement = value;
      }
   }

   /// <summary>
   /// Like the other aliases, the getter returns the fixed NextToMonth default so the designer
   /// leaves it out, while the setter passes the value to IncrementalButtonVertPlacement.
   /// </summary>
   [Browsable(false)]
   [EditorBrowsable(EditorBrowsableState.Never)]
   [DefaultValue(HeaderButtonVertPlacement.NextToMonth)]
   [Obsolete("New property name: IncrementalButtonVertPlacement. This name still works for SET but not for GET.")]
   public HeaderButtonVertPlacement xIncrementalButtonVertPlacement {
      get {
         return HeaderButtonVertPlacement.NextToMonth;
      }
      set {
         IncrementalButtonVertPlacement = value;
      }
   }

#endregion

#endregion

   #endregion

   }
}
