using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Design = System.Web.UI.Design;
using System.Text.RegularExpressions;
using Forms = System.Windows.Forms;

namespace GarlaNia.DES {
    public abstract partial class BaseCalendar : BasePopupPanel, IPostBackEventHandler, IRenderAtDesignTime, 
      IExpandedPropertiesEditor, 
       IMouseOverEffect, IClientSideCreatesHTML, 
      System.Web.UI.ICallbackEventHandler
    {
#region HEADER

      //======= HelpCommand

      /// <summary>
      /// The Url to an image within the Help Button in the header.
      /// </summary>
      /// <remarks>
      /// When HelpButtonImageUrl has a value, it takes the place of HelpButtonText.
      /// </remarks>
      [
      DescriptionAttribute("The Url to an image for the Help Button. Overrides HelpButtonText. See documentation for setting up Pressed and MouseOver effects."),
      Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(System.Drawing.Design.UITypeEditor)),
      UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx"),
      NotifyParentProperty(true),
      Category("Header - Other Commands"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10),
      DefaultValue("{APPEARANCE}/Shared/HelpCmd.GIF")
      ]
      public string HelpButtonImageUrl
      {
        get
        {
          return fHelpButtonImageUrl;
        }
        set
        {
          // Trim means " Help.gif " is stored as "Help.gif". A null value throws
          // NullReferenceException here, so clear the image with "" rather than null.
          fHelpButtonImageUrl = value.Trim();
        }
      }

      /// <summary>The Url to an image for the Help Button in the header.</summary>
      [
      DefaultValue(""), Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
      Obsolete("New property name: HelpButtonImageUrl. " +
              "This name still works for SET but not for GET.")
      ]
      public string xHelpButtonImageUrl
      {
        get
        {
          // The getter always returns "", which equals DefaultValue(""), so the designer treats
          // the alias as unchanged and never serializes it. Older markup that sets the old name
          // still reaches HelpButtonImageUrl through the setter, including its Trim.
          return "";  // write only
        }
        set
        {
          // Routing through the new property keeps one storage field and applies the same
          // trimming. Null input fails the same way as on the new name.
          HelpButtonImageUrl = value;
        }
      }

      /// <summary>
      /// A tool tip for the Help Button in the header. Can have a token: {0} that will be replaced with 
      /// the property HelpCommandName
      /// </summary>
      [
      DescriptionAttribute("A tool tip for the Help Button. HelpCommandName will replace the token {0}."),
      Category("Header - Other Commands"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20),

      Localizable(true),
      Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
      NotifyParentProperty(true),
      DefaultValue("{0} - show commands")
      ]
      public string HelpButtonToolTip
      {
        get
        {
          return fHelpButtonToolTip;
        }
        set
        {
          // Trimming removes leading and trailing spaces, so "  {0} - show commands " is stored
          // without them. Null throws NullReferenceException.
          fHelpButtonToolTip = value.Trim();
        }
      }

      /// <summary>A tool tip for the Help Button in the header.</summary>
      [
      DefaultValue(""), Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
      Obsolete("New property name: HelpButtonToolTip. " +
              "This name still works for SET but not for GET.")]
      public string xHelpButtonToolTip
      {
        get
        {
          // This is write-only for compatibility. Reading always gives "", which matches
          // DefaultValue, so the designer never persists this name.
          return "";    // write only
        }
        set
        {
          HelpButtonToolTip = value;
        }
      }

      /// <summary>
      /// Alternative to HelpButtonToolTip used to lookup from resources, database or files using the 
      /// key defined here. String must be stored in the String Lookup System Group: DateTime
      /// </summary>
      [
      Category("Header - Other Commands"),
      DefaultValue(""),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 21),

      Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
      Description("Alternative to HelpButtonToolTip used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
      NotifyParentProperty(true)
      ]
      public virtual string HelpButtonToolTipLookupID
      {
        get
        {
          return fHelpButtonToolTipLookupID;
        }
        set
        {
          // Unlike the display texts, the lookup key is stored as given, without Trim. So a null
          // or padded key reaches StringLookup unchanged.
          fHelpButtonToolTipLookupID = value;
        }
      }

      /// <summary>
      /// Returns the text to use for the HelpButtonToolTip.
      /// </summary>
      public virtual string GetLookedUpHelpButtonToolTip()
      {
        // The looked-up text is computed on the first call and cached in the field. Later calls
        // return the cached string, even if HelpButtonToolTip or HelpButtonToolTipLookupID change
        // afterward, because neither setter clears the field. A null result from the lookup leaves
        // the field null, so the lookup then runs again on every call.
        if (fLookedupHelpButtonToolTip == null)
        {
          // HelpButtonTooltip is passed as the fallback text for the lookup in the DateTime group.
          // The {0} token is left in place here and is not replaced in this method.
          fLookedupHelpButtonToolTip =
            StringLookup.StringIDLookup(this.HelpButtonToolTipLookupID,
              this.HelpButtonToolTip,
              StringLookup.StringLookupGroup.DateTime
            );
        }
        return fLookedupHelpButtonToolTip;
      }

      [
      Category("Header - Other Commands"),      
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30),

      System.ComponentModel.Localizable(true), 
      DefaultValue("?"),
      NotifyParentProperty(true),
      Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
      Description("The text shown for the Help Button. HelpCommandName will replace the token {0}.")
      ]
      public string HelpButtonText
      {
        get
        {
          return fHelpButtonText;
        }
        set
        {
          // Trim means a Help Button text of " ? " is stored as "?". Null throws
          // NullReferenceException.
          fHelpButtonText = value.Trim();
        }
      }
      /// <summary>The text shown for the Help Button in the header.</summary>
      [
      DefaultValue(""), Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
      Obsolete("New property name: HelpButtonText. " +
              "This name still works for SET but not for GET.")]
      public string xHelpButtonText
      {
        get
        {
          // This always returns "", matching DefaultValue, so the old name is only ever written,
          // never read back or persisted.
          return "";    // write only
        }
        set
        {
          HelpButtonText = value;
        }
      }
      /// <summary>
      /// Alternative to HelpButtonText used to lookup from resources, database or files using the 
      /// key defined here. String must be stored in the String Lookup System Group: DateTime
      /// </summary>
      [Category("Header - Other Commands"),
      DefaultValue(""),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 31),

      NotifyParentProperty(true),
      Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
      Description("Alternative to HelpButtonText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
      public virtual string HelpButtonTextLookupID
      {
        get
        {
          return fHelpButtonTextLookupID;
        }
        set
        {
          // The key is stored untrimmed, and null is accepted here.
          fHelpButtonTextLookupID = value;
        }
      }

      /// <summary>
      /// Returns the text to use for the HelpButtonText.
      /// </summary>
      public virtual string GetLookedUpHelpButtonText()
      {
        // The same caching rule applies as for the tooltip. The first call fixes the result, and
        // changing HelpButtonText or HelpButtonTextLookupID afterward does not refresh it through
        // these setters.
        if (fLookedupHelpButtonText == null)
        {
          fLookedupHelpButtonText =
            StringLookup.StringIDLookup(this.HelpButtonTextLookupID,
              this.HelpButtonText,
              StringLookup.StringLookupGroup.DateTime
            );
        }
        return fLookedupHelpButtonText;
      }

      /// <summary>
      /// The Cascading Style Sheet name that is applied to the Help Button in the header.
      /// </summary>
      /// <remarks>
      /// The default value - "DES_CalHelpButton" - uses the styles defined in the file 
      /// Calendar.css
      /// </remarks>
      [
      DescriptionAttribute("The Cascading Style Sheet name that is applied to the Help Button in the header. The default \"DES_CalHelpButton\" is in Calendar.css."),
      Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 40),
      
      NotifyParentProperty(true),
      Category("Header - Other Commands"),
      DefaultValue("DES_CalHelpButton")
      ]
      public string HelpButtonCssClass
      {
        get
        {
          return fHelpButtonCssClass;
        }
        set
        {
          // Trim keeps a class name such as " DES_CalHelpButton " usable as a single class. Null
          // throws NullReferenceException.
          fHelpButtonCssClass = value.Trim();
        }
      }
      /// <summary>The CSS class to use on the Help Button in the header.</summary>
      [
      DefaultValue(""),
      Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
      Obsolete("New property name: HelpButtonCssClass. " +
              "This name still works for SET but not for GET.")]
      public string xHelpButtonCSSClass
      {
        get
        {
          // This is write-only. The fixed "" equals DefaultValue, so the designer does not
          // serialize the old name.
          return ""; // write only
        }
        set
        {
          HelpButtonCssClass = value;
        }
      }

      /// <summary>Obsolete. This property is ignored.</summary>
      [
      DefaultValue(""),
      Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
      Obsolete("This property is ignored. Replaced by additional functionality associated with the " + 
        "HelpButtonCssClass property. " + 
        "This property is ignored")]
      public string xHelpButtonPressedCSSClass
      {
        get
        {
          // This property has no storage. Reads always give "", and values set from older markup
          // are discarded without error.
          return ""; 
        }
        set
        {
        }
      } 

      /// <summary>
      /// When true, when the user moves the mouse over the Help button, it will popup the Help Menu after a delay
      /// defined in HelpPopupOnMouseOverDelay.
      /// </summary>
      [
      DescriptionAttribute("When true, when the user moves the mouse over the Help button, it will popup the Help Menu after a delay defined in HelpPopupOnMouseOverDelay."),
      Category("Header - Other Commands"),
      DefaultValue(false),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 50)
      ]
      public virtual bool HelpPopupOnMouseOver
      {
        get
        {
          return fHelpPopupOnMouseOver;
        }
        set
        {
          fHelpPopupOnMouseOver = value;
        }
      }
      /// <summary>
      /// When true, when the user moves the mouse over the Help button, it will popup the Help Menu after a delay
      /// defined in HelpPopupOnMouseOverDelay.
      /// </summary>
      [
      DefaultValue(false), 
      Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
      Obsolete("New property name: HelpPopupOnMouseOver. " +
              "This name still works for SET but not for GET.")]
      public bool xHelpPopupOnMouseOverB
      {
        get
        {
          // This always returns false, matching DefaultValue(false), so only HelpPopupOnMouseOver
          // is persisted. Setting it still changes HelpPopupOnMouseOver.
          return false;
        }
        set
        {
          HelpPopupOnMouseOver = value;
        }
      }
      /// <summary>
      /// When HelpPopupOnMouseOverB is true, this is the time delay between when the mouse moves over the toggle
      /// until it pops up. If 0, it pops up immediately. Value is in milliseconds.
      /// </summary>      
      [
      DescriptionAttribute("When HelpPopupOnMouseOverB is true, this is the time delay between when the mouse moves over the toggle until it pops up. If 0, it pops up immediately. Value is in milliseconds."),
      Category("Header - Other Commands"),
      DefaultValue(-1),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 60)
      ]
      public virtual int HelpPopupOnMouseOverDelay
      {
        get
        {
          return fHelpPopupOnMouseOverDelay;
        }
        set
        {
          // The allowed range is -1 and up. -1 means the global default, 0 pops up at once, and
          // larger values are a delay in milliseconds. For example, 750 waits three quarters of a
          // second, and -2 throws ArgumentException before the field changes.
          if (value < -1)
            throw new ArgumentException("HelpPopupOnMouseOverDelay must be -1 or higher. -1 means use Global default.");
          fHelpPopupOnMouseOverDelay = value;
        }
      }
      /// <summary>
      /// When HelpPopupOnMouseOverB is true, this is the time delay between when the mouse moves over the toggle
      /// until it pops up. If 0, it pops up immediately. Value is in milliseconds.
      /// </summary>      
      [
      DefaultValue(500),
      Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
      Obsolete("New property name: HelpPopupOnMouseOverDelay. " +
              "This name still works for SET but not for GET.")]
      public int xHelpPopupOnMouseOverDelay
      {
        get
        {
          return 500;
        }
        set
        {
          // This forwards to HelpPopupOnMouseOverDelay, so the same lower bound of -1 applies and
          // out-of-range values throw. The getter always returns 500, which matches this alias's
          // DefaultValue, so the old name is not written back into markup.
          HelpPopupOnMouseOverDelay = value;
        }
      }      
#endregion
#region LAYOUT

      /// <summary>Specifies where the close button should be positioned horizontally.</summary>
      /// <remarks>
      /// By default, this is None.
      /// </remarks>
      [
      Category("Header - Other Commands"),
      DefaultValue(HeaderButtonHorzPlacement.None),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100),
      NotifyParentProperty(true),
      Description("Adds and positions the Close/Cancel Button to the header.")
      ]
      public HeaderButtonHorzPlacement CloseButtonHorzPlacement
      {
        get
        {
          return fCloseButtonHorzPlacement;
        }
        set
        {
          // Surround is not kept for the close button and is stored as Right instead. So the
          // getter never returns Surround, and setting Surround then reading gives Right.
          if (value == HeaderButtonHorzPlacement.Surround)
            fCloseButtonHorzPlacement = HeaderButtonHorzPlacement.Right;
          else
            fCloseButtonHorzPlacement = value;
        }
      }
      /// <summary>Obsolete. New property name: CloseButtonHorzPlacement.</summary>
      [
      DefaultValue(HeaderButtonHorzPlacement.None), Browsable(false), EditorBrowsable(EditorBrowsableState.Never), 
      Obsolete("New property name: CloseButtonHorzPlacement. " + 
              "This name still works for SET but not for GET.")]
      public GarlaNia.DES.HeaderButtonHorzPlacement xCloseButtonHorzPlacement
      {
        get
        {
          // This always returns None, matching its DefaultValue. Setting it goes through
          // CloseButtonHorzPlacement, so Surround becomes Right here too.
          return HeaderButtonHorzPlacement.None;
        }
        set
        {
          CloseButtonHorzPlacement = value;
        }
      }

      /// <summary>
      /// If the header has a close button, this allows you to position it above the month and year or
      /// below it. By default, it will be placed above the month and year.
      /// </summary>
      [
      Category("Header - Other Commands"),
      DefaultValue(HeaderButtonVertPlacement.AboveMonth),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 105),
      NotifyParentProperty(true),
      Description("Positions the Close Button in the header relative to the month and year label, either above, below or on the same row.")
      ]
      public HeaderButtonVertPlacement CloseButtonVertPlacement
      {
        get
        {
          return fCloseButtonVertPlacement;
        }
        set
        {
          // Any enum value is stored as given. No mapping or check is applied, unlike the
          // horizontal placement.
          fCloseButtonVertPlacement = value;
        }
      }
      [
      DefaultValue(HeaderButtonVertPlacement.AboveMonth), Browsable(false), EditorBrowsable(EditorBrowsableState.Never), 
      Obsolete("New property name: CloseButtonVertPlacement. " +
              "This name still works for SET but not for GET.")]
      public HeaderButtonVertPlacement xCloseButtonVertPlacement
      {
        get
        {
          // This always returns GarlaNia.DES.HeaderButtonVertPlacement.AboveMonth, matching
          // DefaultValue, so the old name is never written back.
          return HeaderButtonVertPlacement.AboveMonth;
        }
        set
        {
          CloseButtonVertPlacement = value;
        }
      }

      /// <summary>The Url to an image within the Close Button in the header.</summary>
      /// <remarks>
      /// When CloseButtonImageUrl has a value, it takes the place of CloseButtonText.
      /// </remarks>
      [
      DescriptionAttribute("A Url to an image for the Close Button. Overrides CloseButtonText. See documentation for setting up Pressed and MouseOver effects."),
      Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(System.Drawing.Design.UITypeEditor)),
      UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx"),
      NotifyParentProperty(true),
      Category("Header - Other Commands"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 110),
      DefaultValue("{APPEARANCE}/Shared/CloseCmd.GIF")
      ]
      public string CloseButtonImageUrl
      {
        get
        {
          return fCloseButtonImageUrl;
        }
        set
        {
          // Trim applies to the image Url. An empty string gives no image Url, and null throws
          // NullReferenceException.
          fCloseButtonImageUrl = value.Trim();
        }
      }
      /// <summary>The Url to an image for the Close Button in the header.</summary>
      [
      DefaultValue(""), Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
      Obsolete("New property name: CloseButtonImageUrl. " +
              "This name still works for SET but not for GET.")
      ]
      public string xCloseButtonImageUrl
      {
        get
        {
          // This is write-only. The fixed "" keeps the designer from persisting the old name.
          return "";  // write only
        }
        set
        {
          CloseButtonImageUrl = value;
        }
      }

      /// <summary>A tool tip for the Close Button. Can have a token: {0} that will be replaced with CloseCommandName.</summary>
      [
      DescriptionAttribute("A tool tip for the Close Button. CloseCommandName will replace the token {0}."),
      Category("Header - Other Commands"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 120),

      Localizable(true),
      Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
      NotifyParentProperty(true),
      DefaultValue("{0} without applying the selection")
      ]
      public string CloseButtonToolTip
      {
        get
        {
          return fCloseButtonToolTip;
        }
        set
        {
          // The stored tooltip has surrounding spaces removed. Null throws NullReferenceException.
          fCloseButtonToolTip = value.Trim();
        }
      }

      /// <summary>Obsolete. New property name: CloseButtonToolTip.</summary>
      [
      DefaultValue(""), Browsable(false), EditorBrowsable(EditorBrowsableState.Never), 
      Obsolete("New property name: CloseButtonToolTip. " +
              "This name still works for SET but not for GET.")]
      public string xCloseButtonToolTip
      {
        get
        {
          // This always returns "", equal to DefaultValue, so only CloseButtonToolTip is
          // persisted.
          return "";    // write only
        }
        set
        {
          CloseButtonToolTip = value;
        }
      }
      /// <summary>
      /// Alternative to CloseButtonToolTip used to lookup from resources, database or files using the 
      /// key defined here. String must be stored in the String Lookup System Group: DateTime
      /// </summary>

      [
      DescriptionAttribute("Alternative to CloseButtonToolTip used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
      Category("Header - Other Commands"),
      DefaultValue(""),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 121),

      Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
      NotifyParentProperty(true)
      ]
      public virtual string CloseButtonToolTipLookupID
      {
        get
        {
          return fCloseButtonToolTipLookupID;
        }
        set
        {
          // The key is kept exactly as assigned, with no Trim, so null and padded keys are passed
          // on as they are.
          fCloseButtonToolTipLookupID = value;
        }
      }

      /// <summary>
      /// Returns the text to use for the CloseButtonToolTip.
      /// </summary>
      public virtual string GetLookedUpCloseButtonToolTip()
      {
        // The Close Button tooltip is cached on the first call, like the Help Button texts. Later
        // changes to CloseButtonToolTip or CloseButtonToolTipLookupID are not seen through these
        // setters. A null lookup result causes a new lookup on each call.
        if (fLookedupCloseButtonToolTip == null)
        {
          fLookedupCloseButtonToolTip =
            StringLookup.StringIDLookup(this.CloseButtonToolTipLookupID,
              this.CloseButtonToolTip,
              StringLookup.StringLookupGroup.DateTime
            );
        }
        return fLookedupCloseButtonToolTip;
      }
      /// <summary>
      /// The text shown for the Close Button in the header.
      /// </summary>
      [
      DescriptionAttribute("The text shown for the Close Button. CloseCommandName will replace the token {0}."),
      Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
      Localizable(true),
      NotifyParentProperty(true),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 130),
      Category("Header - Other Commands"),
      DefaultValue("[x]")
      ]
      public string CloseButtonText
      {
        get
        {
          return fCloseButtonText;
        }
        set
        {
          // " [x] " is stored as "[x]". Null throws NullReferenceException.
          fCloseButtonText = value.Trim();
        }
      }
      [
      DefaultValue(""), Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
      Obsolete("New property name: CloseButtonText. " +
              "This name still works for SET but not for GET.")]
      public string xCloseButtonText
      {
        get
        {
          // This is write-only. Reading gives "", matching DefaultValue.
          return "";    // write only
        }
        set
        {
          CloseButtonText = value;
        }
      }
      /// <summary>
      /// Alternative to CloseButtonText used to lookup from resources, database or files using the 
      /// key defined here. String must be stored in the String Lookup System Group: DateTime
      /// </summary>
      [
      DescriptionAttribute("Alternative to CloseButtonText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
      Category("Header - Other Commands"),
      DefaultValue(""),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 131),

      Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
      NotifyParentProperty(true)]
      public virtual string CloseButtonTextLookupID
      {
        get
        {
          return fCloseButtonTextLookupID;
        }
        set
        {
          // This is stored untrimmed, and null is accepted.
          fCloseButtonTextLookupID = value;
        }
      }

      /// <summary>
      /// Returns the text to use for the CloseButtonText.
      /// </summary>
      public virtual string GetLookedUpCloseButtonText()
      {
        // The first call caches the looked-up Close Button text. Changing CloseButtonText or
        // CloseButtonTextLookupID later does not reset fLookedupCloseButtonText in these setters.
        if (fLookedupCloseButtonText == null)
        {
          fLookedupCloseButtonText =
            StringLookup.StringIDLookup(this.CloseButtonTextLookupID,
              this.CloseButtonText,
              StringLookup.StringLookupGroup.DateTime
            );
        }
        return fLookedupCloseButtonText;
      }
      /// <summary>
      /// The Cascading Style Sheet name that is applied to the Close Button in the header.
      /// </summary>
      /// <remarks>
      /// The default "DES_CalCloseButton" uses the styles defined in the file Calendar.css
      /// </remarks>
      [
      Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
      DescriptionAttribute("The Cascading Style Sheet name that is applied to the Close Button in the header. The default \"DES_CalCloseButton\" is in Calendar.css."),
      Category("Header - Other Commands"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 140),

      NotifyParentProperty(true),

      DefaultValue("DES_CalCloseButton")]
      public string CloseButtonCssClass
      {
        get
        {
          return fCloseButtonCSSClass;
        }
        set
        {
          // Trim applies to the class name. Null throws NullReferenceException.
          fCloseButtonCSSClass = value.Trim();
        }
      }
      [DefaultValue(""), Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
      Obsolete("New property name: CloseButtonCssClass. " +
              "This name still works for SET but not for GET.")]
      public string xCloseButtonCSSClass
      {
        get
        {
          // This always returns "", so the designer never serializes the old name. Setting it
          // reaches CloseButtonCssClass.
          return "";   // write only
        }
        set
        {
          CloseButtonCssClass = value;
        }
      }

      /// <summary>Obsolete. This property is ignored.</summary>
      [DefaultValue(""), Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
      Obsolete("This property is ignored. Replaced by additional functionality associated with the " +
        "CloseButtonCssClass property, which defaults to \"DES_CalCloseButton\" in the file Calendar.css. " +
        "Create another class of the same name + \"Pressed\" for the pressed effect " +
        "and the same name + \"MouseOver\" for the mouseover effect.")]
      public string xCloseButtonPressedCSSClass
      {
        get
        {
          // This has no storage. Assigned values are dropped, and reads always give "".
          return "";
        }
        set
        {
        }
      }
#endregion

      #region DAY HEADER

      /// <summary>
      /// Specifies if the Day Header (with Sun, Mon, Tue...) appears at all.
      /// </summary>
      [
      Category("Day header"),
      DescriptionAttribute("Determines whether the Day header, with days of weeks, is shown."),
      DefaultValue(true),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 0),
      NotifyParentProperty(true)]
      public bool ShowDayHeader
      {
        get
        {
          return fShowDayHeader;
        }
        set
        {
          // This is a plain boolean with no side effect in the setter.
          fShowDayHeader = value;
        }
      }
      [
      Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
      DefaultValue(true),
      Obsolete("New property name: ShowDayHeader. " +
              "This name still works for SET but not for GET.")]
      public bool xShowDayHeaderB
      {
        get
        {
          // This always returns true, matching DefaultValue(true), so setting false here still
          // changes ShowDayHeader but the alias is never persisted.
          return true;
        }
        set
        {
          ShowDayHeader = value;
        }
      }


      /// <summary>
      /// Specifies how the day of the week is shown in the Day Header - A normal week
      /// has 7 headers at the top to label each week.
      /// </summary>
      [
      Category("Day header"),
      DefaultValue(DayNameFormat.Short),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10),
      NotifyParentProperty(true),
      Description("Determines the format of days of weeks shown in the Day Header.")
      ]
      public System.Web.UI.WebControls.DayNameFormat DayNameFormat
      {
        get
        {
          return fDayNameFormat;
        }
        set
        {
          // The value is one of the DayNameFormat enum values from System.Web.UI.WebControls,
          // stored as given.
          fDayNameFormat = value;
        }
      }
      /// <summary>Obsolete DayNameFormat.</summary>
      [
      DefaultValue(DayNameFormat.Short), Browsable(false), EditorBrowsable(EditorBrowsableState.Never), 
      Obsolete("New property name: HorizontalAlign. " +
              "This name still works for SET but not for GET.")]
      public System.Web.UI.WebControls.DayNameFormat xDayNameFormat
      {
        get
        {
          // This always returns DayNameFormat.Short, matching its DefaultValue, so only
          // DayNameFormat is persisted. The setter forwards the value.
          return DayNameFormat.Short;   // write only
        }
        set
        {
          DayNameFormat = value;
        }
      }

      /// <summary>
      /// Specifies how the day of the week is horizontally positioned inside the cell in the
      /// Day Header - A normal week has 7 headers at the top to label each week.
      /// </summary>
      [
      Category("Day header"),
      DefaultValue(HorizontalAlign.Center),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 20),
      NotifyParentProperty(true),
      Description("The horizontal alignment for text within a cell of the Day Header.")
      ]
      public System.Web.UI.WebControls.HorizontalAlign DayHeaderHorizontalAlign
      {
        get
        {
          return fDayHeaderHorizontalAlign;
        }
        set
        {
          fDayHeaderHorizontalAlign = value;
        }
      }
      /// <summary>Old HorizontalAlign in the Day Header</summary>
      [
      DefaultValue(HorizontalAlign.Center), 
      Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
      Obsolete("New property name: DayHeaderHorizontalAlign. " +
              "This name still works for SET but not for GET.")]
      public System.Web.UI.WebControls.HorizontalAlign xDayHeaderHorizontalAlign
      {
        get
        {
          // This always returns HorizontalAlign.Center, equal to its DefaultValue, so the designer
          // does not write this old name.
          return HorizontalAlign.Center;
        }
        set
        {
          DayHeaderHorizontalAlign = value;
        }
      }
      /// <summary>
      /// Specifies how the day of the week is vertically positioned inside the cell in the
      /// Day Header - A normal week has 7 headers at the top to label each week.
      /// </summary>
      [
      Category("Day header"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 25),
      DefaultValue(VerticalAlign.Middle),
      NotifyParentProperty(true),
      Description("The vertical alignment for text within a cell of the Day Header.")
      ]
      public System.Web.UI.WebControls.VerticalAlign DayHeaderVerticalAlign
      {
        get
        {
          return fDayHeaderVerticalAlign;
        }
        set
        {
          fDayHeaderVerticalAlign = value;
        }
      }
      /// <summary>Obsolete DayHeaderVerticalAlign</summary>
      [
      DefaultValue(VerticalAlign.Middle), Browsable(false), EditorBrowsable(EditorBrowsableState.Never), 
      Obsolete("New property name: DayHeaderVerticalAlign. " +
              "This name still works for SET but not for GET.")]
      public System.Web.UI.WebControls.VerticalAlign xDayHeaderVerticalAlign
      {
        get
        {
          // This always returns VerticalAlign.Middle, equal to DefaultValue, and it is write-only
          // in effect.
          return VerticalAlign.Middle;
        }
        set
        {
          DayHeaderVerticalAlign = value;
        }
      }
      /// <summary>Old padding in the Day Header. Removed.</summary>
      [
      Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
      Obsolete("DayHeader uses cell space from WeekRowsCellPadding. " +
                "If needed, copy this value to WeekRowsCellPadding."),
      DefaultValue(2)]
      public int xDayHeaderCellPadding
      {
        get
        {
          // This always returns 2, matching DefaultValue(2), and the setter discards its value.
          // Any padding from older markup has no effect here.
          return 2;
        }
        set
        {
        }
      }
      /// <summary>Old spacing for the Day Header. Deleted</summary>
      [
      Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
      Obsolete("DayHeader uses cell space from WeekRowsCellSpacing. " +
                "If needed, copy this value to WeekRowsCellSpacing."),
      DefaultValue(0)]
      public int xDayHeaderCellSpacing
      {
        get
        {
          // This always returns 0, matching DefaultValue(0). The assigned spacing is discarded.
          return 0;
        }
        set
        {
        }
      }

#region DAYHEADER - HEIGHT

      /// <summary>
      /// Assign a height for the header.
      /// </summary>
      [
      Category("Day header"),
      NotifyParentProperty(true),
      DefaultValue(""),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 40),
      Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
      Description("Determines a minimum height of the Day Header. As a string, it can be any value compatible with the Unit structure such as \"100px\" or \"5%\".")
      ]
      public string DayHeaderHeight
      {
        get
        {
          return fDayHeaderHeight;
        }
        set
        {
          // This is stored as text rather than Unit, with Trim applied. It should be a
          // Unit-compatible string such as "100px" or "5%". "" keeps the default height, and null
          // throws NullReferenceException.
          fDayHeaderHeight = value.Trim();
        }
      }
      [
      DefaultValue(""), Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
      Obsolete("New property name: DayHeaderHeight. " +
              "This name still works for SET but not for GET.")]
      public string xDayHeaderHeight
      {
        get
        {
          // This always returns "", matching DefaultValue, so the old name is never persisted.
          return "";  // write only
        }
        set
        {
          DayHeaderHeight = value;
        }
      }

#endregion

      /// <summary>
      /// The style used for the Day Header.
      /// </summary>
      [
      Category("Day header"),
      NotifyParentProperty(true),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 100),
      DefaultValue("DES_CalDayHeader"),
      Description("The Cascading Style Sheet name that is applied to Day Header. The default \"DES_CalDayHeader\" is in Calendar.css.")
      ]
      public string DayHeaderCssClass
      {
        get
        {
          return fDayHeaderCssClass;
        }
        set
        {
          // Trim keeps the stored class name free of surrounding spaces. Null throws
          // NullReferenceException.
          fDayHeaderCssClass = value.Trim();
        }
      }
      [
      DefaultValue(""), Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
      Obsolete("New property name: DayHeaderCssClass. " +
              "This name still works for SET but not for GET.")]
      public string xDayHeaderCSSClass
      {
        get
        {
          // This is write-only, and the fixed "" means the designer never serializes the old name.
          return "";    // write only
        }
        set
        {
          DayHeaderCssClass = value;
        }
      }

      /// <summary>
      /// The style used for cells in the Day Header, where the names of the days appear.
      /// </summary>
      [
      Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
      Category("Day header"),
      NotifyParentProperty(true),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 110),
      DescriptionAttribute("The Cascading Style Sheet name that is applied to the cells of the Day Header. The default \"DES_CalDayHeaderCell\" is in Calendar.css."),
      DefaultValue("DES_CalDayHeaderCell")]
      public string DayHeaderCellCssClass
      {
        get
        {
          return fDayHeaderCellCssClass;
        }
        set
        {
          // " DES_CalDayHeaderCell " is stored as "DES_CalDayHeaderCell". Null throws
          // NullReferenceException.
          fDayHeaderCellCssClass = value.Trim();
        }
      }
      [
      DefaultValue(""),
      Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
      Obsolete("New property name: DayHeaderCellCssClass. " +
              "This name still works for SET but not for GET.")]
      public string xDayHeaderCellCSSClass
      {
        get
        {
          // This always returns "", matching DefaultValue, so only DayHeaderCellCssClass is
          // persisted.
          return "";    // write only
        }
        set
        {
          DayHeaderCellCssClass = value;
        }
      }

#endregion

      #region Overrides

      /// <summary>
      /// Used to set the CSS class.
      /// </summary>
      [
      Category("Overall Appearance"),
      NotifyParentProperty(true),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 0),
      DefaultValue("DES_CalControl"),
      DescriptionAttribute("The Cascading Style Sheet for the overall control. It supplies the background, borders, and fonts (except those inside tables). The default \"DES_CalControl\" is in Calendar.css.")]
      public override string CssClass
      {
        get
        {
          // This is a pass-through override that exists to attach the category, order and
          // DefaultValue("DES_CalControl") attributes. Storage and behavior are those of the base
          // class.
          return base.CssClass;
        }
        set
        {
          base.CssClass = value;
        }
      }
      [
      Category("Overall Appearance"),
      NotifyParentProperty(true),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10),
      DefaultValue(typeof(Unit), "")
      ]
      public override Unit Width
      {
        get
        {
          // This is a pass-through to base.Width. Only the attributes change, and
          // DefaultValue(typeof(Unit), "") marks an empty Unit as the unpersisted default.
          return base.Width;
        }
        set
        {
          base.Width = value;
        }
      }
      [
      Category("Overall Appearance"),
      NotifyParentProperty(true),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 15)
      ]
      public override Unit Height
      {
        get
        {
          // This is a pass-through to base.Height. It carries no DefaultValue, so the designer's
          // persistence of Height follows the base class rules.
          return base.Height;
        }
        set
        {
          base.Height = value;
        }
      }
      /// <summary>
      /// Identifies which skin to apply when Page.Theme is used.
      /// </summary>
      [
      Category("Overall Appearance"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 30)
      ]
      public override string SkinID
      {
        get
        {
          // This is a pass-through to base.SkinID that only places the property in the Overall
          // Appearance category.
          return base.SkinID;
        }
        set
        {
          base.SkinID = value;
        }
      }
      /// <summary>
      /// Determines if the Page.Theme specifies a CSS Stylesheet for use.
      /// </summary>
      [
      Category("Overall Appearance"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 35)
      ]
      public override bool EnableTheming
      {
        get
        {
          // This is a pass-through to base.EnableTheming that only adds the category and order
          // attributes.
          return base.EnableTheming;
        }
        set
        {
          base.EnableTheming = value;
        }
      }
      #endregion
    }
}
