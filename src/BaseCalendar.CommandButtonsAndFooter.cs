/*
 * Declares the designer-visible properties for the calendar's footer: the Clear, Show Selection
 * and Apply command buttons, the current date label, and a free-form footer row, plus the lookup
 * key for the special button tooltip. Each property stores straight into a backing field, and most
 * string setters trim, so assigning null to them throws. Display strings are resolved lazily by
 * the GetLookedUp methods, which pass a lookup key and the typed text to
 * StringLookup.StringIDLookup in the DateTime group and cache the first non-null result. Nothing
 * in these setters clears those caches, so a property change made after the first resolve is not
 * seen by the cached value. Each x-prefixed property is a hidden, obsolete alias whose setter
 * forwards to the current property while its getter returns a fixed default.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace GarlaNia.DES
{
   public abstract partial class BaseCalendar: BasePopupPanel, IPostBackEventHandler, IRenderAtDesignTime, IExpandedPropertiesEditor, IMouseOverEffect, IClientSideCreatesHTML, ICallbackEventHandler
   {

      #region Properties

      #region Command Area Buttons

      /// <summary>
      /// Hidden alias for SpecialButtonToolTip. Browsable(false) and EditorBrowsableState.Never
      /// keep it out of the property grid and IntelliSense, while markup that still uses the old
      /// name keeps binding through the setter.
      /// </summary>
      [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue("")]
      [Obsolete("New property name: SpecialButtonToolTip. This name still works for SET but not for GET.")]
      public string xSpecialButtonToolTip
      {
         // Reading this alias always yields "", whatever SpecialButtonToolTip holds, so the alias
         // always equals its DefaultValue of "". Code that needs the real value must read
         // SpecialButtonToolTip.
         get { return ""; }
         // Assigning through the property rather than the backing field runs the new property's
         // setter, so its rules apply to values set through the old name too.
         set { this.SpecialButtonToolTip = value; }
      }

      /// <summary>
      /// The key is stored exactly as given, with no trimming, so null and surrounding spaces reach
      /// StringIDLookup unchanged. Unlike the text and tooltip properties, it is not marked
      /// Localizable.
      /// </summary>
      [Category("Command Area Buttons")]
      [NotifyParentProperty(true)]
      [DefaultValue("")]
      [Description("Alternative to SpecialButtonToolTip used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"), OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 231), Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public virtual string SpecialButtonToolTipLookupID
      {
         get { return fSpecialButtonToolTipLookupID; }
         set { fSpecialButtonToolTipLookupID = value; }
      }

      /// <summary>
      /// Provides the tooltip configured by SpecialButtonToolTip and SpecialButtonToolTipLookupID,
      /// and looks up the resource.
      /// </summary>
      public virtual string GetLookedUpSpecialButtonToolTip()
      {
         // A null field means the tooltip has not been resolved yet. The first call resolves and
         // stores it, and later calls return the stored string without calling StringIDLookup
         // again. If StringIDLookup returns null, the field stays null and the lookup repeats on
         // every call.
         if (fLookedupSpecialButtonToolTip == null)
         {
            // Both the key and the direct SpecialButtonToolTip value are handed over, and
            // StringIDLookup decides which one wins. The result is a snapshot: changing either
            // property after this first call does not reset fLookedupSpecialButtonToolTip.
            fLookedupSpecialButtonToolTip = StringLookup.StringIDLookup(SpecialButtonToolTipLookupID, SpecialButtonToolTip, StringLookup.StringLookupGroup.DateTime);
         }
         return fLookedupSpecialButtonToolTip;
      }

      /// <summary>
      /// Placement defaults to FooterRowPlacement.None. The ordering number 300 opens the Clear
      /// group, and its siblings use 310 to 340, with each lookup ID one above its text or tooltip
      /// (311, 331).
      /// </summary>
      [Category("Command Area Buttons")]
      [NotifyParentProperty(true)]
      [DefaultValue(FooterRowPlacement.None)]
      [Description("Adds and positions the Clear Button is shown in the footer."), OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 300)]
      public FooterRowPlacement ClearButtonPlacement
      {
         get { return fClearButtonPlacement; }
         set { fClearButtonPlacement = value; }
      }
      [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue(FooterRowPlacement.None)]
      [Obsolete("New property name: ClearButtonPlacement. This name still works for SET but not for GET.")]
      public FooterRowPlacement xClearButtonPlacement
      {
         // Reading the alias always gives None, even after ClearButtonPlacement has been set
         // through it.
         get { return FooterRowPlacement.None; }
         set { this.ClearButtonPlacement = value; }
      }

      /// <summary>
      /// Localizable(true) lets the designer keep this text in page resources per culture. The {0}
      /// token in the default stays in the stored string, because this setter only trims.
      /// </summary>
      [Category("Command Area Buttons")]
      [NotifyParentProperty(true)]
      [DefaultValue("&nbsp;{0}&nbsp;")]
      [Localizable(true)]
      [Description("The text shown of the Clear Button. ClearCommandName will replace the token {0}."), OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 310)]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public string ClearButtonText
      {
         get { return fClearButtonText; }
         set
         {
            // Trim throws on null, so callers must pass a string (use "" for none). Only ordinary
            // whitespace is removed. The "&nbsp;" entities in the default "&nbsp;{0}&nbsp;" are
            // not whitespace characters, so the padding survives.
            fClearButtonText = value.Trim();
         }
      }
      [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue("")]
      [Obsolete("New property name: ClearButtonText. This name still works for SET but not for GET.")]
      public string xClearButtonText
      {
         // The alias getter ignores ClearButtonText and always returns "".
         get { return ""; }
         // Because assignment goes through ClearButtonText, a null passed under the old name
         // throws in the same Trim call.
         set { this.ClearButtonText = value; }
      }

      /// <summary>
      /// The key is not trimmed, so a value of "  key " is passed to StringIDLookup with its
      /// spaces.
      /// </summary>
      [Category("Command Area Buttons")]
      [NotifyParentProperty(true)]
      [DefaultValue("")]
      [Description("Alternative to ClearButtonText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"), OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 311), Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public virtual string ClearButtonTextLookupID
      {
         get { return fClearButtonTextLookupID; }
         set { fClearButtonTextLookupID = value; }
      }

      /// <summary>
      /// Provides the text configured by ClearButtonText and ClearButtonTextLookupID,
      /// and looks up the resource.
      /// </summary>
      public virtual string GetLookedUpClearButtonText()
      {
         // Lazy cache for the button text. Only the first successful resolve is kept, and a null
         // result is retried on the next call.
         if (fLookedupClearButtonText == null)
         {
            // The fallback is the already-trimmed ClearButtonText. For example, assigning "
            // &nbsp;{0}&nbsp; " stores "&nbsp;{0}&nbsp;", and that is what is passed here. This
            // method does not substitute the {0} token, so the cached string still contains it.
            fLookedupClearButtonText = StringLookup.StringIDLookup(ClearButtonTextLookupID, ClearButtonText, StringLookup.StringLookupGroup.DateTime);
         }
         return fLookedupClearButtonText;
      }

      /// <summary>
      /// The UrlProperty filter restricts the designer's image picker to the listed extensions. An
      /// empty default means no image is configured.
      /// </summary>
      [Category("Command Area Buttons")]
      [NotifyParentProperty(true)]
      [DefaultValue("")]
      [Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(UITypeEditor))]
      [UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx")]
      [Description("The Url to an image for the Clear Button. Overrides ClearButtonText."), OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 320)]
      public string ClearButtonImageUrl
      {
         get { return fClearButtonImageUrl; }
         set
         {
            // Trim only strips whitespace around the URL, so " ~/img/clear.gif " becomes
            // "~/img/clear.gif". No path resolution or validation happens here, and null throws.
            fClearButtonImageUrl = value.Trim();
         }
      }
      [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue("")]
      [Obsolete("New property name: ClearButtonImageUrl. This name still works for SET but not for GET.")]
      public string xClearButtonImageUrl
      {
         get { return ""; }
         set { this.ClearButtonImageUrl = value; }
      }

      /// <summary>
      /// The default tooltip "{0} the selection" keeps its token. The setter trims it, so null
      /// throws.
      /// </summary>
      [Category("Command Area Buttons")]
      [NotifyParentProperty(true)]
      [DefaultValue("{0} the selection")]
      [Localizable(true)]
      [Description("The tooltip for the Clear Button. ClearCommandName will replace the token {0}."), OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 330)]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public string ClearButtonToolTip
      {
         get { return fClearButtonToolTip; }
         set { fClearButtonToolTip = value.Trim(); }
      }
      [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue("")]
      [Obsolete("New property name: ClearButtonToolTip. This name still works for SET but not for GET.")]
      public string xClearButtonToolTip
      {
         // The getter is fixed at "", so reading the old name never reflects ClearButtonToolTip.
         get { return ""; }
         set { this.ClearButtonToolTip = value; }
      }
      /// <summary>
      /// The key is stored untrimmed and may be null.
      /// </summary>
      [Category("Command Area Buttons")]
      [NotifyParentProperty(true)]
      [DefaultValue("")]
      [Description("Alternative to ClearButtonToolTip used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"), OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 331), Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public virtual string ClearButtonToolTipLookupID
      {
         get { return fClearButtonToolTipLookupID; }
         set { fClearButtonToolTipLookupID = value; }
      }

      /// <summary>
      /// Provides the tooltip configured by ClearButtonToolTip and ClearButtonToolTipLookupID,
      /// and looks up the resource.
      /// </summary>
      public virtual string GetLookedUpClearButtonToolTip()
      {
         // The tooltip is cached on first resolve and is not refreshed when ClearButtonToolTip or
         // its lookup ID changes later.
         if (fLookedupClearButtonToolTip == null)
         {
            // The trimmed ClearButtonToolTip is the fallback paired with the key in the DateTime
            // lookup group.
            fLookedupClearButtonToolTip = StringLookup.StringIDLookup(ClearButtonToolTipLookupID, ClearButtonToolTip, StringLookup.StringLookupGroup.DateTime);
         }
         return fLookedupClearButtonToolTip;
      }

      /// <summary>
      /// Plain flag with default true. This setter performs no other action when the value changes.
      /// </summary>
      [Category("Command Area Buttons")]
      [NotifyParentProperty(true)]
      [DefaultValue(true)]
      [Description("Determines if the user is allowed to clear the selection. When used, it prevents an calendar with no selections."), OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 340)]
      public bool ClearCommandAllowed
      {
         get { return fClearCommandAllowed; }
         set { fClearCommandAllowed = value; }
      }
      /// <summary>
      /// The alias name ends in "B", unlike the new ClearCommandAllowed, so markup must use the
      /// exact old spelling to bind here.
      /// </summary>
      [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue(true)]
      [Obsolete("New property name: ClearCommandAllowed. This name still works for SET but not for GET.")]
      public bool xClearCommandAllowedB
      {
         // Reading the alias always returns true, even after false has been assigned through it.
         get { return true; }
         set { this.ClearCommandAllowed = value; }
      }

      /// <summary>
      /// Defaults to None. The ordering number 400 opens the Show Selection group, which runs up to
      /// 431.
      /// </summary>
      [Category("Command Area Buttons")]
      [NotifyParentProperty(true)]
      [DefaultValue(FooterRowPlacement.None)]
      [Description("Adds and positions the Show Selection Button is shown in the footer."), OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 400)]
      public FooterRowPlacement ShowSelectionButtonPlacement
      {
         get { return fShowSelectionButtonPlacement; }
         set { fShowSelectionButtonPlacement = value; }
      }

      [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue(FooterRowPlacement.None)]
      [Obsolete("New property name: ShowSelectionButtonPlacement. This name still works for SET but not for GET.")]
      public FooterRowPlacement xShowSelectionButtonPlacement
      {
         // The fixed None return means the alias never reports the current placement.
         get { return FooterRowPlacement.None; }
         set { this.ShowSelectionButtonPlacement = value; }
      }

      /// <summary>
      /// Localizable(true) lets this text vary by culture. Its default uses the same
      /// "&amp;nbsp;{0}&amp;nbsp;" padding pattern as the Clear and Apply buttons.
      /// </summary>
      [Category("Command Area Buttons")]
      [NotifyParentProperty(true)]
      [DefaultValue("&nbsp;{0}&nbsp;")]
      [Localizable(true)]
      [Description("The text shown of the Show Selection Button. ShowSelectionCommandName will replace the token {0}."), OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 410)]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public string ShowSelectionButtonText
      {
         get { return fShowSelectionButtonText; }
         set
         {
            // A null value throws. Surrounding spaces are dropped, but "&nbsp;" padding stays
            // because it is an entity, not whitespace.
            fShowSelectionButtonText = value.Trim();
         }
      }
      [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue("")]
      [Obsolete("New property name: ShowSelectionButtonText. This name still works for SET but not for GET.")]
      public string xShowSelectionButtonText
      {
         // Reading the old name always gives "", whatever the button text is.
         get { return ""; }
         set { this.ShowSelectionButtonText = value; }
      }

      /// <summary>
      /// The key is stored without trimming, unlike ShowSelectionButtonText.
      /// </summary>
      [Category("Command Area Buttons")]
      [NotifyParentProperty(true)]
      [DefaultValue("")]
      [Description("Alternative to ShowSelectionButtonText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"), OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 411), Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public virtual string ShowSelectionButtonTextLookupID
      {
         get { return fShowSelectionButtonTextLookupID; }
         set { fShowSelectionButtonTextLookupID = value; }
      }

      /// <summary>
      /// Provides the text configured by ShowSelectionButtonText and ShowSelectionButtonTextLookupID,
      /// and looks up the resource.
      /// </summary>
      public virtual string GetLookedUpShowSelectionButtonText()
      {
         // The text is resolved once per instance and then served from the field. A null lookup
         // result is retried on the next call.
         if (fLookedupShowSelectionButtonText == null)
         {
            // The trimmed ShowSelectionButtonText is passed as the fallback together with the key.
            fLookedupShowSelectionButtonText = StringLookup.StringIDLookup(ShowSelectionButtonTextLookupID, ShowSelectionButtonText, StringLookup.StringLookupGroup.DateTime);
         }
         return fLookedupShowSelectionButtonText;
      }

      /// <summary>
      /// The designer picker accepts the same image extensions as the other button URLs. The
      /// default "" means no image.
      /// </summary>
      [Category("Command Area Buttons")]
      [NotifyParentProperty(true)]
      [DefaultValue("")]
      [Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(UITypeEditor))]
      [UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx")]
      [Description("The Url to an image for the Show Selection Button. Overrides ShowSelectionButtonText."), OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 420)]
      public string ShowSelectionButtonImageUrl
      {
         get { return fShowSelectionButtonImageUrl; }
         set
         {
            // Surrounding whitespace is removed, and null throws NullReferenceException.
            fShowSelectionButtonImageUrl = value.Trim();
         }
      }
      [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue("")]
      [Obsolete("New property name: ShowSelectionButtonImageUrl. This name still works for SET but not for GET.")]
      public string xShowSelectionButtonImageUrl
      {
         get { return ""; }
         set { this.ShowSelectionButtonImageUrl = value; }
      }

      /// <summary>
      /// Unlike the Clear and Apply tooltips, this default has no {0} token, so its wording does
      /// not depend on any command name.
      /// </summary>
      [Category("Command Area Buttons")]
      [NotifyParentProperty(true)]
      [DefaultValue("Show the selected date")]
      [Localizable(true)]
      [Description("The tooltip for the Show Selection Button. ShowSelectionCommandName will replace the token {0}."), OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 430)]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public string ShowSelectionButtonToolTip
      {
         get { return fShowSelectionButtonToolTip; }
         // Trimmed on assignment, so "  Show  " is stored as "Show". Inner spaces are kept.
         set { fShowSelectionButtonToolTip = value.Trim(); }
      }
      [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue("")]
      [Obsolete("New property name: ShowSelectionButtonToolTip. This name still works for SET but not for GET.")]
      public string xShowSelectionButtonToolTip
      {
         get { return ""; }
         set { this.ShowSelectionButtonToolTip = value; }
      }
      /// <summary>
      /// The lookup key is not trimmed and may be null.
      /// </summary>
      [Category("Command Area Buttons")]
      [NotifyParentProperty(true)]
      [DefaultValue("")]
      [Description("Alternative to ShowSelectionButtonToolTip used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"), OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 431), Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public virtual string ShowSelectionButtonToolTipLookupID
      {
         get { return fShowSelectionButtonToolTipLookupID; }
         set { fShowSelectionButtonToolTipLookupID = value; }
      }

      /// <summary>
      /// Provides the tooltip configured by ShowSelectionButtonToolTip and ShowSelectionButtonToolTipLookupID,
      /// and looks up the resource.
      /// </summary>
      public virtual string GetLookedUpShowSelectionButtonToolTip()
      {
         // The cached tooltip is not reset when ShowSelectionButtonToolTip or its key changes
         // after the first call.
         if (fLookedupShowSelectionButtonToolTip == null)
         {
            // The trimmed tooltip text and the raw key are passed together. StringIDLookup chooses
            // the result.
            fLookedupShowSelectionButtonToolTip = StringLookup.StringIDLookup(ShowSelectionButtonToolTipLookupID, ShowSelectionButtonToolTip, StringLookup.StringLookupGroup.DateTime);
         }
         return fLookedupShowSelectionButtonToolTip;
      }

      /// <summary>
      /// Defaults to None. The ordering number 500 opens the Apply group, whose members use 510 to
      /// 531.
      /// </summary>
      [Category("Command Area Buttons")]
      [NotifyParentProperty(true)]
      [DefaultValue(FooterRowPlacement.None)]
      [Description("Adds and positions the Apply Button is shown in the footer."), OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 500)]
      public FooterRowPlacement ApplyButtonPlacement
      {
         get { return fApplyButtonPlacement; }
         set { fApplyButtonPlacement = value; }
      }
      [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue(FooterRowPlacement.None)]
      [Obsolete("New property name: ApplyButtonPlacement. This name still works for SET but not for GET.")]
      public FooterRowPlacement xApplyButtonPlacement
      {
         // Reading this alias always gives None.
         get { return FooterRowPlacement.None; }
         set { this.ApplyButtonPlacement = value; }
      }

      /// <summary>
      /// Localizable text whose default "&amp;nbsp;{0}&amp;nbsp;" keeps the token in the stored
      /// value.
      /// </summary>
      [Category("Command Area Buttons")]
      [NotifyParentProperty(true)]
      [DefaultValue("&nbsp;{0}&nbsp;")]
      [Localizable(true)]
      [Description("The text shown of the Apply Button. ApplyCommandName will replace the token {0}."), OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 510)]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public string ApplyButtonText
      {
         get { return fApplyButtonText; }
         set
         {
            // Null throws. Whitespace is trimmed, but "&nbsp;" padding is kept.
            fApplyButtonText = value.Trim();
         }
      }

      [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue("")]
      [Obsolete("New property name: ApplyButtonText. This name still works for SET but not for GET.")]
      public string xApplyButtonText
      {
         // The getter ignores ApplyButtonText and returns "".
         get { return ""; }
         // Forwarding through ApplyButtonText means the trim and the null failure also apply to
         // the old name.
         set { this.ApplyButtonText = value; }
      }

      /// <summary>
      /// The key is not trimmed.
      /// </summary>
      [Category("Command Area Buttons")]
      [NotifyParentProperty(true)]
      [DefaultValue("")]
      [Description("Alternative to ApplyButtonText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"), OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 511), Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public virtual string ApplyButtonTextLookupID
      {
         get { return fApplyButtonTextLookupID; }
         set { fApplyButtonTextLookupID = value; }
      }

      /// <summary>
      /// Provides the text configured by ApplyButtonText and ApplyButtonTextLookupID,
      /// and looks up the resource.
      /// </summary>
      public virtual string GetLookedUpApplyButtonText()
      {
         // The text is cached after the first non-null resolve and then reused unchanged.
         if (fLookedupApplyButtonText == null)
         {
            // The fallback is the trimmed ApplyButtonText.
            fLookedupApplyButtonText = StringLookup.StringIDLookup(ApplyButtonTextLookupID, ApplyButtonText, StringLookup.StringLookupGroup.DateTime);
         }
         return fLookedupApplyButtonText;
      }


      /// <summary>
      /// Same image filter as the Clear and Show Selection URLs. An empty default means no image.
      /// </summary>
      [Category("Command Area Buttons")]
      [NotifyParentProperty(true)]
      [DefaultValue("")]
      [Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(UITypeEditor))]
      [UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx")]
      [Description("The Url to an image for the Apply Button. Overrides ApplyButtonText."), OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 520)]
      public string ApplyButtonImageUrl
      {
         get { return fApplyButtonImageUrl; }
         set
         {
            // Only leading and trailing whitespace is removed. Null throws.
            fApplyButtonImageUrl = value.Trim();
         }
      }
      [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue("")]
      [Obsolete("New property name: ApplyButtonImageUrl. This name still works for SET but not for GET.")]
      public string xApplyButtonImageUrl
      {
         get { return ""; }
         set { this.ApplyButtonImageUrl = value; }
      }

      /// <summary>
      /// The default "{0} the selected date" keeps its token for later substitution. The setter
      /// trims it.
      /// </summary>
      [Category("Command Area Buttons")]
      [NotifyParentProperty(true)]
      [DefaultValue("{0} the selected date")]
      [Localizable(true)]
      [Description("The tooltip for the Apply Button. ApplyCommandName will replace the token {0}."), OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 530)]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public string ApplyButtonToolTip
      {
         get { return fApplyButtonToolTip; }
         set { fApplyButtonToolTip = value.Trim(); }
      }
      [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue("")]
      [Obsolete("New property name: ApplyButtonToolTip. This name still works for SET but not for GET.")]
      public string xApplyButtonToolTip
      {
         // The old name always reads as "".
         get { return ""; }
         set { this.ApplyButtonToolTip = value; }
      }
      /// <summary>
      /// The lookup key is not trimmed and may be null.
      /// </summary>
      [Category("Command Area Buttons")]
      [NotifyParentProperty(true)]
      [DefaultValue("")]
      [Description("Alternative to ApplyButtonToolTip used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"), OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 531), Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public virtual string ApplyButtonToolTipLookupID
      {
         get { return fApplyButtonToolTipLookupID; }
         set { fApplyButtonToolTipLookupID = value; }
      }

      /// <summary>
      /// Provides the tooltip configured by ApplyButtonToolTip and ApplyButtonToolTipLookupID,
      /// and looks up the resource.
      /// </summary>
      public virtual string GetLookedUpApplyButtonToolTip()
      {
         // A null field means the tooltip is not yet resolved. Once set, it is returned without a
         // further lookup.
         if (fLookedupApplyButtonToolTip == null)
         {
            // The trimmed ApplyButtonTooltip value and the raw key go to StringIDLookup in the
            // DateTime group.
            fLookedupApplyButtonToolTip = StringLookup.StringIDLookup(ApplyButtonToolTipLookupID, ApplyButtonToolTip, StringLookup.StringLookupGroup.DateTime);
         }
         return fLookedupApplyButtonToolTip;
      }


      #endregion

      #region Current Date View

      /// <summary>
      /// Defaults to None. The ordering number 0 puts it first in its category. The current date
      /// label has no text or lookup pair, only placement, format, width and CSS class.
      /// </summary>
      [Category("Current Date View")]
      [NotifyParentProperty(true)]
      [DefaultValue(FooterRowPlacement.None)]
      [Description("Adds and positions the current date label in the footer."), OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0)]
      public FooterRowPlacement CurrentDatePlacement
      {
         get { return fCurrentDatePlacement; }
         set { fCurrentDatePlacement = value; }
      }
      [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue(FooterRowPlacement.None)]
      [Obsolete("New property name: CurrentDatePlacement. This name still works for SET but not for GET.")]
      public FooterRowPlacement xCurrentDatePlacement
      {
         get { return FooterRowPlacement.None; }
         set { this.CurrentDatePlacement = value; }
      }

      /// <summary>
      /// Defaults to DateFormat.Abbreviated. The obsolete alias getter returns that same constant.
      /// </summary>
      [Category("Current Date View")]
      [NotifyParentProperty(true)]
      [DefaultValue(DateFormat.Abbreviated)]
      [Description("Determines how to format a current date shown in the footer."), OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
      public DateFormat CurrentDateFormat
      {
         get { return fCurrentDateFormat; }
         set { fCurrentDateFormat = value; }
      }
      [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue(DateFormat.Abbreviated)]
      [Obsolete("New property name: CurrentDateFormat. This name still works for SET but not for GET.")]
      public DateFormat xCurrentDateFormat
      {
         // Reading the alias always returns Abbreviated, even after another format has been
         // assigned.
         get { return DateFormat.Abbreviated; }
         set { this.CurrentDateFormat = value; }
      }

      /// <summary>
      /// Stored as a raw string with no trimming or parsing, and null is accepted, unlike the
      /// trimmed siblings. An invalid width such as "wide" is not rejected by this setter.
      /// </summary>
      [Category("Current Date View")]
      [NotifyParentProperty(true)]
      [DefaultValue("")]
      [Description("Determines a width of the Current Date label optionally shown in the footer. As a string, it can be any value compatible with the Unit structure such as \"100px\" or \"5%\"."), OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 200)]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public string CurrentDateCellWidth
      {
         get { return fCurrentDateCellWidth; }
         set { fCurrentDateCellWidth = value; }
      }
      [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue("")]
      [Obsolete("New property name: CurrentDateCellWidth. This name still works for SET but not for GET.")]
      public string xCurrentDateCellWidth
      {
         // The alias getter always returns "".
         get { return ""; }
         set { this.CurrentDateCellWidth = value; }
      }

      /// <summary>
      /// Trimmed on set, so null throws. Unlike FooterTextCssClass, no "+"-to-space form is kept
      /// for this class name.
      /// </summary>
      [Category("Current Date View")]
      [NotifyParentProperty(true)]
      [DefaultValue("DES_CalCurrentDateLabel")]
      [Description("The Cascading Style Sheet name that is applied to the current date label in the command area. The default \"DES_CalCurrentDateLabel\" is in Calendar.css."), OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 210)]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public string CurrentDateCssClass
      {
         get { return fCurrentDateCssClass; }
         set
         {
            // Trim removes only surrounding whitespace. A class list such as "a b" keeps its inner
            // space.
            fCurrentDateCssClass = value.Trim();
         }
      }
      [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue("")]
      [Obsolete("New property name: CurrentDateCssClass. This name still works for SET but not for GET.")]
      public string xCurrentDateCSSClass
      {
         get { return ""; }
         set { this.CurrentDateCssClass = value; }
      }

      #endregion 

      #region Footer 

      /// <summary>
      /// Holds HTML for an extra footer row. Localizable(true) lets its content vary by culture.
      /// </summary>
      [Category("Footer")]
      [NotifyParentProperty(true)]
      [DefaultValue("")]
      [Localizable(true)]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      [Description("Adds a row to the footer containing the HTML entered here."), OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 0)]
      public string FooterText
      {
         get { return fFooterText; }
         set
         {
            // Leading and trailing whitespace around the HTML is dropped, so "\n<b>Note</b>\n" is
            // stored as "<b>Note</b>". Null throws.
            fFooterText = value.Trim();
         }
      }
      [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue("")]
      [Obsolete("New property name: FooterText. This name still works for SET but not for GET.")]
      public string xFooterText
      {
         // The old name always reads as "".
         get { return ""; }
         set { this.FooterText = value; }
      }

      /// <summary>
      /// The key is stored untrimmed and may be null.
      /// </summary>
      [Category("Footer")]
      [NotifyParentProperty(true)]
      [DefaultValue("")]
      [Description("Alternative to FooterText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"), OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 1), Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public virtual string FooterTextLookupID
      {
         get { return fFooterTextLookupID; }
         set { fFooterTextLookupID = value; }
      }

      /// <summary>
      /// Provides the text configured by FooterText and FooterTextLookupID,
      /// and looks up the resource.
      /// </summary>
      public virtual string GetLookedUpFooterText()
      {
         // The footer text is resolved once per instance and cached. A null result leaves the
         // field null, so the lookup runs again next time.
         if (fLookedupFooterText == null)
         {
            // When FooterText is left at its "" default, "" is the fallback passed alongside the
            // key.
            fLookedupFooterText = StringLookup.StringIDLookup(FooterTextLookupID, FooterText, StringLookup.StringLookupGroup.DateTime);
         }
         return fLookedupFooterText;
      }

      /// <summary>
      /// The setter keeps two forms of the class name. The getter returns the form as typed, with
      /// any "+" still in it.
      /// </summary>
      [Category("Footer")]
      [NotifyParentProperty(true)]
      [DefaultValue("DES_CalFooter")]
      [Description("The Cascading Style Sheet name that is applied to the footer text defined in FooterText. The default \"DES_CalFooter\" is in Calendar.css."), OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public string FooterTextCssClass
      {
         get { return fFooterTextCssClass; }
         set
         {
            // Trimming happens first, so the derived form below is built from the trimmed value.
            fFooterTextCssClass = value.Trim();
            // Every "+" becomes a space, so "DES_CalFooter+Wide" yields "DES_CalFooter Wide",
            // which is two class names in an HTML class attribute. "a++b" gives "a  b". Only this
            // setter updates fFooterTextCssClassPlus, so the two fields stay paired only when
            // assignment goes through this property.
            fFooterTextCssClassPlus = fFooterTextCssClass.Replace("+", " ");
         }
      }

      #endregion


      #endregion
   }
}
