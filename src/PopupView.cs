using System;
using System.Web;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Collections;

namespace GarlaNia.DES {
  /// <summary>
  /// Base class for PopupViews. It provides the core functionality to build custom PopupViews.
  /// </summary>
	[CategoryOrder("Name|Appearance|Header|Body|Footer|Callouts|Effects")]
  [DefaultPropertyAttribute("CssClass")]
  public abstract class PopupView : IPopupSetupPosition, IPopupSupportsCallouts, IComparable {
    /// <summary>
    /// When true, the lookups skip caching and query StringLookup on every call. This keeps a
    /// shared instance from holding onto the first result it resolved.
    /// </summary>
    internal bool fStatic = false;
    internal int fPosInList = -1;

    // lookup values. Storing locally avoids calling the database or XML files more than once.
    // populated with the getLookup methods.
    protected string fLookedupHeaderTitle = null;
    protected string fLookedupCloseButtonText = null;
    protected string fLookedupCloseButtonToolTip = null;
    protected string fLookedupHTMLBefore = null;
    protected string fLookedupHTMLAfter = null;
    protected string fLookedupHelpButtonText = null;

    protected VertPosition fVertPosition;

    protected string fName = "";
    /// <summary>
    /// This default must stay in step with the DefaultValue("200px") attribute on Width. Otherwise
    /// designers serialize the value even when it has not changed.
    /// </summary>
    protected Unit fWidth = new Unit(200, UnitType.Pixel);
    protected string fCssClass = "";

    protected string fHeaderTitle = "";
    protected string fHeaderTitleLookupID = "";
    protected HorizontalAlign fHeaderHorizontalAlign = HorizontalAlign.Left;
    protected string fHeaderCssClass = "";

    protected bool fShowCloseButton = true;
    /// <summary>
    /// The {APPEARANCE} token is left unresolved here and is passed as-is to
    /// ButtonEffects.CreateBEOScript.
    /// </summary>
    protected string fCloseButtonImageUrl = "{APPEARANCE}/Shared/CloseCmd.GIF";
    protected string fCloseButtonText = "[x]";
    protected string fCloseButtonTextLookupID = "";
    protected string fCloseButtonCSSClass = "";
    protected string fCloseButtonToolTip = "Close";
    protected string fCloseButtonToolTipLookupID = "";


    protected string fBodyCssClass = "";
    protected string fHTMLBefore = "";
    protected string fHTMLBeforeLookupID = "";
    protected string fHTMLAfter = "";
    protected string fHTMLAfterLookupID = "";

    protected string fHelpButtonImageUrl = "";
    protected string fHelpButtonText = "More";
    protected string fHelpButtonTextLookupID = "";
    protected string fHelpButtonCssClass = "";

    protected string fFooterCssClass = "";
    protected HorizontalAlign fFooterHorizontalAlign = HorizontalAlign.Right;

    protected PopupViewPosition fDefaultPosition = PopupViewPosition.BottomRightSidesAlign;
    protected HorizPosition fHorizPosition = HorizPosition.RightSidesAlign;
    protected short fHorizPositionOffset = 5;
    protected short fVertPositionOffset = 5;

    protected bool fEnableCallouts = true;
    protected string fCalloutUrlFolder = "";
    protected Size fCalloutLeftRightSize = new Size(19, 12);
    protected Size fCalloutTopBottomSize = new Size(12, 19);
    protected int fCalloutOffsetIntoAnchorPercent = 50;
    protected int fCalloutOffsetAlongSide = 10;

    protected bool fUseOpaqueEffect = true;
    protected bool fUsePopupEffect = true;
    protected bool fUseShadowEffect = true;

    protected HelpBehavior fHelpBehavior = HelpBehavior.ButtonAppends;
    /// <summary>
    /// A bare "{0}" as the URL means the help link goes straight to the substituted text.
    /// </summary>
    protected string fHyperlinkUrlForHelpButton = "{0}";
    protected string fScriptForHelpButton = "";
    protected string fAppendHelpSeparator = "<hr />";

    protected PopupViewDraggable fDraggable = PopupViewDraggable.Header;

    protected bool fIEFixPopupOverList = true;

    public PopupView() {
    }
    internal PopupView(bool pStatic) {
      fStatic = pStatic;
    }

    /// <summary>
    /// Name of the PopupView. Helps identify the object in the source, editors and logging.
    /// </summary>
    [Browsable(false)]
    [DefaultValue("")]
    public virtual string Name {
      get { return fName; }
      // Like the other trimmed setters, this throws NullReferenceException when given null.
      // Callers must pass "" instead.
      set { fName = value.Trim(); }
    }

    /// <summary>
    /// Defines the width of the displayed text message box
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
		[Description("The width of the control.")]
		[NotifyParentProperty(true)]
		[DefaultValue(typeof(Unit), "200px")]
		[Category("Appearance")]
    public virtual Unit Width {
      set {
        // An empty Unit is rejected, so fWidth always holds a usable width. This covers both the
        // constructor default and every later assignment.
        if (value.IsEmpty) {
          throw new ArgumentException(Messages.ArgumentErrorWidthRequired);
        }
        fWidth = value;
      }
      get { return fWidth; }
    }

    /// <summary>
    /// The Cascading Style Sheet (CSS) Class that applies to the PopupView 
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 20)]
    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty(true)]
		[Description("The Cascading Style Sheet name that is applied to the overrall message.")]
		[Category("Appearance")]
		[DefaultValue("")]
    public virtual string CssClass {
      set { fCssClass = value.Trim(); }
      get { return fCssClass; }
    }

    /// <summary>
    /// Defines the Title text to display in the header area
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
    [Localizable(true)]
    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty(true)]
		[Category("Header")]
		[DefaultValue("")]
		[Description("Text shown in the header. It supports HTML.")]
    public virtual string HeaderTitle {
      set { fHeaderTitle = value.Trim(); }
      get { return fHeaderTitle; }
    }

    /// <summary>
    /// Lookup the HeaderTitle from resources, a configuration item,
    /// an inline data source or a file
    /// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 1)]
		[Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty(true)]
		[Description("Alternative to HeaderTitleLookupID used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: PopupView")]
		[Category("Header")]
		[DefaultValue("")]
    public virtual string HeaderTitleLookupID {
      // Unlike most string setters here, the LookupID setters for HeaderTitle, CloseButtonText,
      // CloseButtonToolTip and HelpButtonText store the value untrimmed and accept null.
      set { fHeaderTitleLookupID = value; }
      get { return fHeaderTitleLookupID; }
    }
    /// <summary>
    /// This returns the text found under HeaderTitleLookupID, falling back to HeaderTitle.
    /// Non-static instances cache the first result, so changing HeaderTitle or the ID after the
    /// first call has no effect on that instance.
    /// </summary>
    public virtual string GetLookedUpHeaderTitle() {
      if (fStatic) {
        return StringLookup.StringIDLookup(HeaderTitleLookupID, HeaderTitle, StringLookup.StringLookupGroup.PopupViews);
      } else {
        if (fLookedupHeaderTitle == null) {
          fLookedupHeaderTitle = StringLookup.StringIDLookup(HeaderTitleLookupID, HeaderTitle, StringLookup.StringLookupGroup.PopupViews);
        }
        return fLookedupHeaderTitle;
      }
    }

    /// <summary>
    /// The Horizontal Position of the header.
    /// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30)]
		[DefaultValue(HorizontalAlign.Left)]
		[NotifyParentProperty(true)]
		[Description("The alignment of the contents of the header.")]
		[Category("Header")]
    public virtual HorizontalAlign HeaderHorizontalAlign {
      set { fHeaderHorizontalAlign = value; }
      get { return fHeaderHorizontalAlign; }
    }

    /// <summary>
    /// The Cascading Style Sheet (CSS) Class that applies to just the header bar area.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 20)]
    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty(true)]
		[Category("Header")]
		[DefaultValue("")]
		[Description("The Cascading Style Sheet name that is applied to the header.")]
    public virtual string HeaderCssClass {
      set { fHeaderCssClass = value.Trim(); }
      get { return fHeaderCssClass; }
    }

    /// <summary>
    /// Determines if a close button appears in the header.
    /// </summary>
		[NotifyParentProperty(true)]
		[Category("Header")]
		[DefaultValue(true)]
		[Description("Show the Close button in the header, on the right side. It will use CloseButtonImageUrl or CloseButtonText to determine its appearance.")]
    public virtual bool ShowCloseButton {
      set { fShowCloseButton = value; }
      get { return fShowCloseButton; }
    }

    /// <summary>
    /// A URL to an image that will be used as the close button. 
    /// Whenever a CloseButtonImageUrl is assigned, CloseButtonText is ignored.
    /// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 110)]
		[Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx")]
		[NotifyParentProperty(true)]
		[Category("Header")]
		[DefaultValue("{APPEARANCE}/Shared/CloseCmd.GIF")]
		[Description("A Url to an image for the Close Button. Overrides CloseButtonText. See documentation for setting up Pressed and MouseOver effects.")]
    public virtual string CloseButtonImageUrl {
      set { fCloseButtonImageUrl = value.Trim(); }
      get { return fCloseButtonImageUrl; }
    }

    /// <summary>
    /// The message content of the close button for those not using CloseButtonImageUrl.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 130)]
    [Localizable(true)]
    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty(true)]
		[Category("Header")]
		[DefaultValue("[x]")]
		[Description("The text shown for the Close Button.")]
    public virtual string CloseButtonText {
      set { fCloseButtonText = value.Trim(); }
      get { return fCloseButtonText; }
    }

    /// <summary>
    /// Lookup the CloseButtonText from resources, a configuration item,
    /// an inline data source or a file
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 131)]
    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty(true)]
		[Category("Header")]
		[DefaultValue("")]
		[Description("Alternative to CloseButtonTextLookupID used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: PopupView")]
    public virtual string CloseButtonTextLookupID {
      set { fCloseButtonTextLookupID = value; }
      get { return fCloseButtonTextLookupID; }
    }
    /// <summary>
    /// This follows the same caching rule as GetLookedUpHeaderTitle, with CloseButtonText as the
    /// fallback.
    /// </summary>
    public virtual string GetLookedUpCloseButtonText() {
      if (fStatic) {
        return StringLookup.StringIDLookup(CloseButtonTextLookupID, CloseButtonText, StringLookup.StringLookupGroup.PopupViews);
      } else {
        if (fLookedupCloseButtonText == null) {
          fLookedupCloseButtonText = StringLookup.StringIDLookup(CloseButtonTextLookupID, CloseButtonText, StringLookup.StringLookupGroup.PopupViews);
        }
        return fLookedupCloseButtonText;
      }
    }

    /// <summary>
    /// The Cascading Style Sheet (CSS) class that applies to the close button in the header.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 140)]
    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty(true)]
		[Category("Header")]
		[DefaultValue("")]
		[Description("The Cascading Style Sheet name that is applied to the Close Button in the header.")]
    public virtual string CloseButtonCssClass {
      set { fCloseButtonCSSClass = value.Trim(); }
      get { return fCloseButtonCSSClass; }
    }

    /// <summary>
    /// The tool-tip of the close button.
    /// </summary>
    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 120)]
    [Localizable(true)]
		[NotifyParentProperty(true)]
		[Category("Header")]
		[DefaultValue("Close")]
		[Description("A tool tip for the Close Button.")]
    public string CloseButtonToolTip {
      set { fCloseButtonToolTip = value.Trim(); }
      get { return fCloseButtonToolTip; }
    }

    /// <summary>
    /// Lookup the CloseButtonToolTip from resources, a configuration item,
    /// an inline data source or a file
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 121)]
    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty(true)]
		[Category("Header")]
		[DefaultValue("")]
		[Description("Alternative to CloseButtonToolTipLookupID used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: PopupView")]
    public virtual string CloseButtonToolTipLookupID {
      set { fCloseButtonToolTipLookupID = value; }
      get { return fCloseButtonToolTipLookupID; }
    }
    /// <summary>
    /// This follows the same caching rule as GetLookedUpHeaderTitle, with CloseButtonToolTip as the
    /// fallback.
    /// </summary>
    public virtual string GetLookedUpCloseButtonToolTip() {
      if (fStatic) {
        return StringLookup.StringIDLookup(CloseButtonToolTipLookupID, CloseButtonToolTip, StringLookup.StringLookupGroup.PopupViews);
      } else {
        if (fLookedupCloseButtonToolTip == null) {
          fLookedupCloseButtonToolTip = StringLookup.StringIDLookup(CloseButtonToolTipLookupID, CloseButtonToolTip, StringLookup.StringLookupGroup.PopupViews);
        }
        return fLookedupCloseButtonToolTip;
      }
    }

    /// <summary>
    /// The Cascading Style Sheet (CSS) class that applies to the body that encloses the message
    /// text.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 20)]
    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty(true)]
		[Category("Body")]
		[DefaultValue("")]
		[Description("The Cascading Style Sheet name that is applied to the body, which encloses the message text.")]
    public virtual string BodyCssClass {
      set { fBodyCssClass = value.Trim(); }
      get { return fBodyCssClass; }
    }

    /// <summary>
    /// Optional HTML that is shown before the error message.
    /// </summary>
    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DefaultValue("")]
		[Localizable(true)]
		[Category("Body")]
		[Description("Optional HTML that appears before the message.")]
    public virtual string HTMLBefore {
      set { fHTMLBefore = value.Trim(); }
      get { return fHTMLBefore; }
    }

    /// <summary>
    /// Lookup HTMLBefore from resources, a configuration item,
    /// an inline data source or a file
    /// </summary>
    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DefaultValue("")]
		[Category("Body")]
		[Description("Alternative to HTMLBefore used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: PopupView")]
    public virtual string HTMLBeforeLookupID {
      set { fHTMLBeforeLookupID = value.Trim(); }
      get { return fHTMLBeforeLookupID; }
    }
    /// <summary>
    /// This follows the same caching rule as GetLookedUpHeaderTitle, with HTMLBefore as the
    /// fallback.
    /// </summary>
    protected virtual string GetLookedUpHTMLBefore() {
      if (fStatic) {
        return StringLookup.StringIDLookup(HTMLBeforeLookupID, HTMLBefore, StringLookup.StringLookupGroup.PopupViews);
      } else {
        if (fLookedupHTMLBefore == null) {
          fLookedupHTMLBefore = StringLookup.StringIDLookup(HTMLBeforeLookupID, HTMLBefore, StringLookup.StringLookupGroup.PopupViews);
        }
        return fLookedupHTMLBefore;
      }
    }

    /// <summary>
    /// Optional HTML that is shown after the text message.
    /// </summary>
    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DefaultValue("")]
		[Localizable(true)]
		[Category("Body")]
		[Description("Optional HTML that appears after the error message.")]
    public virtual string HTMLAfter {
      set { fHTMLAfter = value.Trim(); }
      get { return fHTMLAfter; }
    }

    /// <summary>
    /// Lookup HTMLAfter from resources, a configuration item,
    /// an inline data source or a file
    /// </summary>
    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DefaultValue("")]
		[Category("Body")]
		[Description("Alternative to HTMLAfter used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: PopupView")]
    public virtual string HTMLAfterLookupID {
      set { fHTMLAfterLookupID = value.Trim(); }
      get { return fHTMLAfterLookupID; }
    }
    /// <summary>
    /// This follows the same caching rule as GetLookedUpHeaderTitle, with HTMLAfter as the
    /// fallback.
    /// </summary>
    protected virtual string GetLookedUpHTMLAfter() {
      if (fStatic) {
        return StringLookup.StringIDLookup(HTMLAfterLookupID, HTMLAfter, StringLookup.StringLookupGroup.PopupViews);
      } else {
        if (fLookedupHTMLAfter == null) {
          fLookedupHTMLAfter = StringLookup.StringIDLookup(HTMLAfterLookupID, HTMLAfter, StringLookup.StringLookupGroup.PopupViews);
        }
        return fLookedupHTMLAfter;
      }
    }

    /// <summary>
    /// A URL to an image that will be used as the Help button. 
    /// Whenever a HelpButtonImageUrl is assigned, HelpButtonText is ignored.
    /// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 110)]
		[Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx")]
		[NotifyParentProperty(true)]
		[Category("Help Button")]
		[DefaultValue("")]
		[Description("A Url to an image for the Help Button. Overrides HelpButtonText. See documentation for setting up Pressed and MouseOver effects.")]
    public virtual string HelpButtonImageUrl {
      set { fHelpButtonImageUrl = value.Trim(); }
      get { return fHelpButtonImageUrl; }
    }

    /// <summary>
    /// The message content of the Help button for those not using HelpButtonImageUrl.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 130)]
    [Localizable(true)]
    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty(true)]
		[Category("Help Button")]
		[DefaultValue("More")]
		[Description("The text shown for the Help Button.")]
    public virtual string HelpButtonText {
      set { fHelpButtonText = value.Trim(); }
      get { return fHelpButtonText; }
    }

    /// <summary>
    /// Lookup the HelpButtonText from resources, a configuration item,
    /// an inline data source or a file
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 131)]
    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty(true)]
		[Category("Help Button")]
		[DefaultValue("")]
		[Description("Alternative to HelpButtonTextLookupID used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: PopupView")]
    public virtual string HelpButtonTextLookupID {
      set { fHelpButtonTextLookupID = value; }
      get { return fHelpButtonTextLookupID; }
    }
    /// <summary>
    /// This follows the same caching rule as GetLookedUpHeaderTitle, with HelpButtonText as the
    /// fallback.
    /// </summary>
    public virtual string GetLookedUpHelpButtonText() {
      if (fStatic) {
        return StringLookup.StringIDLookup(HelpButtonTextLookupID, HelpButtonText, StringLookup.StringLookupGroup.PopupViews);
      } else {
        if (fLookedupHelpButtonText == null) {
          fLookedupHelpButtonText = StringLookup.StringIDLookup(HelpButtonTextLookupID, HelpButtonText, StringLookup.StringLookupGroup.PopupViews);
        }
        return fLookedupHelpButtonText;
      }
    }

    /// <summary>
    /// The Cascading Style Sheet (CSS) class that is applied to the Help button
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 140)]
    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty(true)]
		[Category("Help Button")]
		[DefaultValue("")]
		[Description("The Cascading Style Sheet name that is applied to the Help Button in the footer.")]
    public virtual string HelpButtonCssClass {
      set { fHelpButtonCssClass = value.Trim(); }
      get { return fHelpButtonCssClass; }
    }

    /// <summary>
    /// The Cascading Style Sheet (CSS) class that applies to the whole footer
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 7)]
    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty(true)]
		[Category("Footer")]
		[DefaultValue("")]
		[Description("The Cascading Style Sheet name that is applied to the overall footer.")]
    public virtual string FooterCssClass {
      set { fFooterCssClass = value.Trim(); }
      get { return fFooterCssClass; }
    }

    /// <summary>
    /// The Horizontal Position of buttons within the footer.
    /// </summary>
    [NotifyParentProperty(true)]
		[DefaultValue(HorizontalAlign.Right)]
		[Description("The Vertical alignment for buttons within the footer.")]
		[Category("Footer")]
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,10)]
    public virtual HorizontalAlign FooterHorizontalAlign {
      set { fFooterHorizontalAlign = value; }
      get { return fFooterHorizontalAlign; }
    }

    /// <summary>
    /// Provides a simple way to provide the position of the message box. Use instead of chaning the other properties individually.
    /// At runtime, the positioning code may alter this position to prevent overlapping the message box with the target control.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
		[NotifyParentProperty(true)]
		[DefaultValue(PopupViewPosition.BottomRightSidesAlign)]
		[Description("Default position the Popup Message Box relative to the target control. At runtime, the position may change if the PopupView either overlaps the target control or the limits of the viewable space.")]
		[Category("Positioning")]
    public virtual PopupViewPosition DefaultPosition {
      set { fDefaultPosition = value; }
      get { return fDefaultPosition; }
    }

    /// <summary>
    /// These values are derived from DefaultPosition inside DefineProperties. That is why they are
    /// hidden from designers and not serialized.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public virtual HorizPosition HorizPosition {
      set { fHorizPosition = value; }
      get { return fHorizPosition; }
    }

    /// <summary>
    /// Adjusts the horizontal position of the message box by a number of pixels.
    /// This can be used to fine tune the position defined by HorizPosition. 
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 110)]
    [Description("Adjusts the Vertical position of the popup by a number of pixels to allow more precise positioning for VerticalPosition.")]
    [Category("Positioning")]
    [DefaultValue((short)5)]
		[NotifyParentProperty(true)]
    public virtual short HorizPositionOffset {
      set { fHorizPositionOffset = value; }
      get { return fHorizPositionOffset; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public virtual VertPosition VertPosition {
      set { fVertPosition = value; }
      get { return fVertPosition; }
    }


    /// <summary>
    /// Adjusts the Vertical position of the message box by a number of pixels.
    /// This can be used to fine tune the position defined by VerticalPosition.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 130)]
    [Description("Adjusts the vertical position of the popup by a number of pixels to allow more precise positioning for VertPosition.")]
    [Category("Positioning")]
    [DefaultValue((short)5)]
		[NotifyParentProperty(true)]
    public virtual short VertPositionOffset {
      set { fVertPositionOffset = value; }
      get { return fVertPositionOffset; }
    }

    /// <summary>
    /// Determines if callout images appear between the positioning control
    /// and the message.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 130)]
    [DefaultValue(true)]
    [Category("Callouts")]
    [Description("Determines the callout graphics are added between the positioning control and the Message.")]
		[NotifyParentProperty(true)]
    public virtual bool EnableCallouts {
      set { fEnableCallouts = value; }
      get { return fEnableCallouts; }
    }

    /// <summary>
    /// The URL to the folder that contains the images for the four callouts (left, top, right, and bottom).  
    /// Provide a relative URL to a folder, which can be relative to the page.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 130)]
    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [DefaultValue("")]
    [Category("Callouts")]
    [Description("The URL to folder that contains four image files for the callouts. The files must be transparent gifs with the names: Left.gif, Top.gif, Right.gif, and Bottom.gif. Always define the size of the images using CalloutTopBottomSize and CalloutLeftRightSize.")]
		[NotifyParentProperty(true)]
    public virtual string CalloutUrlFolder {
      set { 
        // The setter normalizes the value to a folder URL ending in "/". For example,
        // "img/callouts/Left.gif" becomes "img/callouts/" and "img/callouts" becomes
        // "img/callouts/".
        string tempUrlFolder = value.Trim();
        // Only a trailing ".gif" is treated as a file name. Any other file extension is kept as
        // part of the folder path.
        if (value.Trim().ToLower().EndsWith(".gif")) {
          int lastSlash = tempUrlFolder.LastIndexOf('/');
          // A bare file name such as "Left.gif" has no folder part to keep, so it is rejected.
          if (lastSlash == -1) {
            throw new ArgumentException("Please provide a folder name in the URL and omit the file name.");
          }
          tempUrlFolder = tempUrlFolder.Substring(0, lastSlash);
        }
        // An empty value becomes "/", so an unset folder still reads back as "" only while this
        // setter has never run.
        if (! tempUrlFolder.EndsWith("/")) {
          tempUrlFolder += "/";
        }
        fCalloutUrlFolder = tempUrlFolder;
      }
      get { return fCalloutUrlFolder; }
    }

    /// <summary>
    /// The width/height of the callout images on the left and right side
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 130)]
    [DefaultValue(typeof(Size), "19,12")]
    [Category("Callouts")]
    [Description("The actual width and height of the Left.gif and Right.gif images defined in CalloutUrlFolder.")]
		[NotifyParentProperty(true)]
    public virtual Size CalloutLeftRightSize {
      set {
        // A zero width or height is allowed here. Only negative values are rejected.
        if (value.Width < 0 || value.Height < 0) throw new ArgumentException("Must be 0 or greater. The Width and Height are in pixels");
        fCalloutLeftRightSize = value;
      }
      get { return fCalloutLeftRightSize; }
    }

    /// <summary>
    /// The width/height of the callout images on the top or bottom
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 130)]
    [DefaultValue(typeof(Size), "12,19")]
    [Category("Callouts")]
    [Description("The actual width and height of the Top.gif and Bottom.gif images defined in CalloutUrlFolder.")]
		[NotifyParentProperty(true)]
    public virtual Size CalloutTopBottomSize {
      set {
        if (value.Width < 0 || value.Height < 0) throw new ArgumentException("Must be 0 or greater. The Width and Height are in pixels");
        fCalloutTopBottomSize = value;
      }
      get { return fCalloutTopBottomSize; }
    }

    /// <summary>
    /// The callout graphic is offset into the element it points to by this much
    /// based on its length/width in pixels. 0 is the top or left
    /// and 100 is the bottom or right.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 130)]
    [DefaultValue(50)]
    [Category("Callouts")]
    [Description("Determines how much to offset the callout into the body of the anchor control - the control that the callout points to. It is a percentage where 0 is the top or left and 100 is the bottom or right.")]
		[NotifyParentProperty(true)]
    public virtual int CalloutOffsetIntoAnchorPercent {
      set {
        // The range is inclusive. Both 0 (top or left edge) and 100 (bottom or right edge) are
        // accepted.
        if (value < 0 || value > 100) throw new ArgumentException("Must be between 0 and 100. The value is a percentage.");
        fCalloutOffsetIntoAnchorPercent = value;
      }
      get { return fCalloutOffsetIntoAnchorPercent; }
    }

    /// <summary>
    /// The callout graphic is offset from the corner by this many pixels
    /// after applying CalloutOffsetIntoAnchorPercent, to produce
    /// an offset from the edge
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 140)]
    [DefaultValue(10)]
    [Category("Callouts")]
    [Description("Determines the minimum offset for the callout from the nearest corner so it is not flush with that corner.")]
		[NotifyParentProperty(true)]
    public virtual int CalloutOffsetAlongSide {
      set {
        if (value < 0) throw new ArgumentException("Must be 0 or greater. The value is in pixels");
        fCalloutOffsetAlongSide = value;
      }
      get { return fCalloutOffsetAlongSide; }
    }

    /// <summary>
    /// Determines if the browser should hint at an opaque effect for the PopupView.
    /// Requires a browser that supports opacity.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
    [Description("When true and on a browser that supports Opacity, the entire view is slightly opaque to show its underlying info at various times.")]
    [DefaultValue(true)]
    [Category("Effects")]
    public virtual bool UseOpaqueEffect {
      set { fUseOpaqueEffect = value; }
      get { return fUseOpaqueEffect; }
    }

    /// <summary>
    /// When true, popup effects are enabled on browsers that support them.
    /// The effect is a transition where the entire Message animates open/close.
    /// Requires Internet Explorer 5+ on Win 32 platform.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
    [Description("When using Internet Explorer 5 and higher for Windows, this applies an animation to the opening and closing of the popup.")]
    [DefaultValue(true)]
    [Category("Effects")]
    public virtual bool UsePopupEffect {
      set { fUsePopupEffect = value; }
      get { return fUsePopupEffect; }
    }

    /// <summary>
    /// When true, shadow effects are enabled on browsers that support them.
    /// The effect is a dropshadow below the Message body.
    /// Requires Internet Explorer 5+ on Win 32 platform.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
    [Description("When true and on Internet Explorer 5 or higher for Windows, a shadow effect is applied. If Callouts are enabled, this property is ignored because callouts perform poorly with shadows.")]
    [DefaultValue(true)]
    [Category("Effects")]
    public virtual bool UseShadowEffect {
      set { fUseShadowEffect = value; }
      get { return fUseShadowEffect; }
    }

    /// <summary>
    /// The name of a JavaScript function to call when this popup becomes visible. 
    /// The JavaScript function can access the popup object as the parameter.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual string OnPopup {
      // The setter discards any value and the getter always returns "". This means CloneProperties
      // copies nothing for these two properties.
      set { }
      get { return ""; }
    }


    /// <summary>
    /// The name of a JavaScript function to call when this popup disappers. 
    /// The JavaScript function can access the popup object as the parameter.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual string OnPopDown {
      set { }
      get { return ""; }
    }

    /// <summary>
    /// Determines what the help button does when clicked.
    /// </summary>
    [DefaultValue(HelpBehavior.ButtonAppends)]
		[Description("Determines if the HelpButton appears in the HelpButton area and the action it takes when clicked.")]
		[NotifyParentProperty(true)]
		[Category("Help Behavior")]
    public virtual HelpBehavior HelpBehavior {
      set { fHelpBehavior = value; }
      get { return fHelpBehavior; }
    }

    /// <summary>
    /// The URL that the Hyperlink points to when the HelpBehavior is set to Hyperlink.
    /// Shown when HelpBehavior=Hyperlink.
    /// HelpButtonText becomes hyperlink text shown to the user and HelpButtonImageUrl
    /// becomes a link to an image. Those properties must at least have one of them defined
    /// for Hyperlink to work.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
		[Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DefaultValue("{0}")]
		[Description("Defines the URL of the Hyperlink when HelpBehavior is for a Hyperlink. The token {0} is replaced by the HintHelp Text.")]
		[Category("Help Behavior")]
		[NotifyParentProperty(true)]
    public virtual string HyperlinkUrlForHelpButton {
      set { fHyperlinkUrlForHelpButton = value.Trim(); }
      get { return fHyperlinkUrlForHelpButton; }
    }

    /// <summary>
    /// The script to run when the Help Button is clicked. {0} is replaced by the 
    /// HintHelp Text. Shown when HelpBehavior=HyperlinkScript.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [DefaultValue("")]
    [Description("Defines the script to invoke when the help button is clicked. Use when HelpBehavior is Script. The token {0} is replaced by the HintHelp Text.")]
		[Category("Help Behavior")]
		[NotifyParentProperty(true)]
    public virtual string ScriptForHelpButton {
      set { fScriptForHelpButton = value.Trim(); }
      get { return fScriptForHelpButton; }
    }

    /// <summary>
    /// The HTML to use as the separator between the initial text of Message and the new HintHelp text.
    /// Leave blank to not have a separator.
    /// Shown when HelpBehavior=Replace
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [DefaultValue("<hr />")]
    [Description("This HTML is inserted between the initial text and the HintHelp. Use when HelpBehavior is Append.")]
		[Category("Help Behavior")]
		[NotifyParentProperty(true)]
    public virtual string AppendHelpSeparator {
      set { fAppendHelpSeparator = value.Trim(); }
      get { return fAppendHelpSeparator; }
    }

    /// <summary>
    /// Determines if the user can drag the Message by the header area.
    /// </summary>
		[Description("Determines if the user can drag the Message by the header area.")]
		[DefaultValue(PopupViewDraggable.Header)]
		[Category("Behavior")]
		[NotifyParentProperty(true)]
    public virtual PopupViewDraggable Draggable {
      set { fDraggable = value; }
      get { return fDraggable; }
    }

    /// <summary>
    /// Enables a hack to allow popups to appear over listboxes and dropdownlists on Internet Explorer 5.5 and 6.x.
    /// If the popup appears transparent, set this to false because the hack is causing the problem. 
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 300)]
		[Description("Enables a hack to allow popups to appear over listboxes and dropdownlists on Internet Explorer 5.5 and 6.x. If the popup appears transparent, set this to false because the hack is causing the problem. ")]
		[DefaultValue(true)]
		[Category("Behavior")]
    public virtual bool IEFixPopupOverList {
      set { fIEFixPopupOverList = value; }
      get { return fIEFixPopupOverList; }
    }

    /// <summary>
    /// The name of the client-side body function. Returns "" when there is none.
    /// </summary>
    [Browsable(false)]
    public virtual string BodyFunctionName {
      // The base class returns "". That makes CreateClientSideObject skip the "bfnc" method,
      // unless a derived class overrides this.
      get { return ""; }
    }

    /// <summary>
    /// Registers the JavaScript libraries that the PopupView needs to support it
    /// </summary>
    /// <param name="pDESPage">The DESPage object. This provides support for registering extra scripts and determining running mode.</param>
    public virtual void DefineJavaScript(DESPage pDESPage) {
      // Each call registers the same four script files. Whether calling it again adds duplicates
      // depends on ScriptFileManager.Register.
      pDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.PopupViews);
      pDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Effects);
      pDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Popup);
      pDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Sizing);
    }

    /// <summary>
    /// Using the StyleSheetManager, pass in all the CSS Classes involved in the Popups
    /// For derived classes, call base.SetupStyleSheetFiles() then add your own CSS properties
    /// </summary>
    /// <param name="pStyleSheetManager">The StyleSheetManager object that handles a set of CSS Classes</param>
    public virtual void SetupStyleSheetFiles(StyleSheetManager pStyleSheetManager) {
    }

    /// <summary>
    /// Creates JavaScript code that creates an instance of the client-side PopupView.
    /// </summary>
    public virtual void CreateClientSideObject(ScriptBuilder pScript, string pClientID) {
      CreateClientSideObject(pScript, pClientID, "");
    }

    /// <summary>
    /// Creates JavaScript code that creates an instance of the client-side PopupView.
    /// </summary>
    /// <param name="pPropertyName">Name of the property that this object's value is assigned to within the pScript object. If "", the object is written on its own.</param>
    public virtual void CreateClientSideObject(ScriptBuilder pScript, string pClientID, string pPropertyName) {
      // A non-empty name nests the object as a property of the script currently being built. An
      // empty name starts a standalone object. Either way, EndElement closes it.
      if (pPropertyName.Length > 0) {
        pScript.StartObjectProperty(pPropertyName);
      } else {
        pScript.StartObject();
      }
      pScript.RegisterValue("id", pClientID);
      if (BodyFunctionName.Length > 0) {
        pScript.RegisterMethod("bfnc", BodyFunctionName);
      }
      // DefineProperties has to run between the start and EndElement so its values land inside
      // this object.
      DefineProperties(pScript);
      pScript.EndElement();
    }

    protected virtual void DefineProperties(ScriptBuilder pScript) {
      // Width can never be empty, because its setter rejects that case. The "200px" fallback only
      // matches the field default.
      pScript.RegisterValue("Wd", !Width.IsEmpty ? Width.ToString() : "200px");
      pScript.RegisterValue("Css", CssClass);
      pScript.RegisterValue("BCss", BodyCssClass);
      // The keys "HMTLB" and "HMTLA" are spelled this way in the emitted script, so the
      // client-side reader must use the same spelling.
      pScript.RegisterStringWhenAssigned("HMTLB", GetLookedUpHTMLBefore());
      pScript.RegisterStringWhenAssigned("HMTLA", GetLookedUpHTMLAfter());

      pScript.RegisterStringWhenAssigned("HT", GetLookedUpHeaderTitle());
      pScript.RegisterStringWhenAssigned("HCss", HeaderCssClass);
      // NotSet is omitted, leaving the client to use its own alignment. Any other value is sent
      // lowercased, for example "left".
      if (HeaderHorizontalAlign != HorizontalAlign.NotSet) {
        pScript.RegisterValue ("HHA", HeaderHorizontalAlign.ToString().ToLower());
      }

      // The numeric value of the enum is sent, so its members' values must match what the client
      // script expects.
      if (Draggable != PopupViewDraggable.No) {
        pScript.RegisterValue("Drg", (int)Draggable);
      }

      // When the close button is hidden, no text, tooltip or button-effect data is sent at all.
      if (ShowCloseButton) {
        pScript.RegisterValue("CBT", GetLookedUpCloseButtonText());
        pScript.RegisterValue("CBTT", GetLookedUpCloseButtonToolTip());
        // The button's look is taken from CloseButtonImageUrl and CloseButtonCssClass. The text
        // sent as "CBT" is still included even when an image is used.
        ButtonEffects.CreateBEOScript(pScript, "CBBEO", CloseButtonImageUrl, CloseButtonCssClass, false, Globals.Page);
      }

      // The footer settings ("FHA", "FCss") are only sent when a help button exists. With
      // HelpBehavior.None, FooterHorizontalAlign and FooterCssClass have no effect.
      if (HelpBehavior != HelpBehavior.None) {
        pScript.RegisterValue ("HBA", (int)HelpBehavior);
        // Each behavior sends only the setting it uses. Any other HelpBehavior value sends just
        // "HBA" plus the button data.
        switch (HelpBehavior) {
          case HelpBehavior.ButtonAppends:
            pScript.RegisterValue("HBSep", AppendHelpSeparator);
            break;
          case HelpBehavior.Hyperlink:
          case HelpBehavior.HyperlinkNewWindow:
            pScript.RegisterValue("href", HyperlinkUrlForHelpButton);
            break;
          case HelpBehavior.ButtonRunsScript:
            pScript.RegisterValue("script", ScriptForHelpButton);
            break;
        }

        pScript.RegisterValue("HBT", GetLookedUpHelpButtonText());
        ButtonEffects.CreateBEOScript(pScript, "HBBEO", HelpButtonImageUrl, HelpButtonCssClass, false, Globals.Page);

        if (FooterHorizontalAlign != HorizontalAlign.NotSet) {
          pScript.RegisterValue("FHA", FooterHorizontalAlign.ToString().ToLower());
        }
        pScript.RegisterValue("FCss", FooterCssClass);
      }

			// This is registered through RegisterTrueAsOne, so the opaque setting is encoded as
			// one when true.
			pScript.RegisterTrueAsOne("Opq", UseOpaqueEffect);

      // set HorizPosition/VertPosition
      switch (DefaultPosition) {
        case PopupViewPosition.BottomCentered:
          HorizPosition = HorizPosition.Center;
          VertPosition = VertPosition.PopupBelow;
          break;
        case PopupViewPosition.BottomLeftSidesAlign:
          HorizPosition = HorizPosition.LeftSidesAlign;
          VertPosition = VertPosition.PopupBelow;
          break;
        case PopupViewPosition.BottomRightSidesAlign:
          HorizPosition = HorizPosition.RightSidesAlign;
          VertPosition = VertPosition.PopupBelow;
          break;
        case PopupViewPosition.LeftCentered:
          HorizPosition = HorizPosition.PopupToLeft;
          VertPosition = VertPosition.Center;
          break;
        case PopupViewPosition.LeftTopsAlign:
          HorizPosition = HorizPosition.PopupToLeft;
          VertPosition = VertPosition.TopSidesAlign;
          break;
        case PopupViewPosition.RightCentered:
          HorizPosition = HorizPosition.PopupToRight;
          VertPosition = VertPosition.Center;
          break;
        case PopupViewPosition.RightTopsAlign:
          HorizPosition = HorizPosition.PopupToRight;
          VertPosition = VertPosition.TopSidesAlign;
          break;
        case PopupViewPosition.TopCentered:
          HorizPosition = HorizPosition.Center;
          VertPosition = VertPosition.PopupAbove;
          break;
        case PopupViewPosition.TopLeftSidesAlign:
          HorizPosition = HorizPosition.LeftSidesAlign;
          VertPosition = VertPosition.PopupAbove;
          break;
        case PopupViewPosition.TopRightSidesAlign:
          HorizPosition = HorizPosition.RightSidesAlign;
          VertPosition = VertPosition.PopupAbove;
          break;
      }

      // "this" is passed as the positioning source. It is read after the switch above, so the
      // derived HorizPosition and VertPosition are the ones written.
      BasePopupPanel.CreatePopupObjectScript(pScript, "PO", this, "", "");
    }

    /// <summary>
    /// Determines if the PopupView supports the Textual Help feature
    /// </summary>
    /// <returns>true if the feature is supported</returns>
    public virtual bool TextualHelpFeatureSupported() {
      // Only the two behaviors that put help text into the popup count. Hyperlink and script
      // behaviors do not.
      return HelpBehavior == HelpBehavior.ButtonReplaces || 
        HelpBehavior == HelpBehavior.ButtonAppends;
    }

    /// <summary>
    /// Makes a copy of the current PopupView
    /// </summary>
    public virtual PopupView Clone() {
      // This creates the runtime type through its public parameterless constructor. A derived
      // class without one fails here. The copy always has fStatic false and empty lookup caches.
      Type newInstance = this.GetType();
      PopupView newitem = (PopupView)Activator.CreateInstance(newInstance);
      CloneProperties(newitem);
      return newitem;
    }

    /// <summary>
    /// Every value is copied through its public setter, so the setter rules apply again. Trimming
    /// and range checks run a second time, and CalloutUrlFolder gets its trailing "/" even when the
    /// source was "". Derived classes should call the base and then copy their own properties.
    /// </summary>
    protected virtual void CloneProperties(PopupView pNewInstance) {
      pNewInstance.AppendHelpSeparator = AppendHelpSeparator;
      pNewInstance.BodyCssClass = BodyCssClass;
      pNewInstance.CalloutLeftRightSize = CalloutLeftRightSize;
      pNewInstance.CalloutTopBottomSize = CalloutTopBottomSize;
      pNewInstance.CalloutUrlFolder = CalloutUrlFolder;
      pNewInstance.CalloutOffsetAlongSide = CalloutOffsetAlongSide;
      pNewInstance.CalloutOffsetIntoAnchorPercent = CalloutOffsetIntoAnchorPercent;
      pNewInstance.CloseButtonCssClass = CloseButtonCssClass;
      pNewInstance.CloseButtonImageUrl = CloseButtonImageUrl;
      pNewInstance.CloseButtonText = CloseButtonText;
      pNewInstance.CloseButtonTextLookupID = CloseButtonTextLookupID;
      pNewInstance.CloseButtonToolTip = CloseButtonToolTip;
      pNewInstance.CloseButtonToolTipLookupID = CloseButtonToolTipLookupID;
      pNewInstance.CssClass = CssClass;
      pNewInstance.DefaultPosition = DefaultPosition;
      pNewInstance.Draggable = Draggable;
      pNewInstance.EnableCallouts = EnableCallouts;
      pNewInstance.FooterCssClass =FooterCssClass;
      pNewInstance.FooterHorizontalAlign = FooterHorizontalAlign;
      pNewInstance.HeaderCssClass = HeaderCssClass;
      pNewInstance.HeaderHorizontalAlign = HeaderHorizontalAlign;
      pNewInstance.HeaderTitle = HeaderTitle;
      pNewInstance.HeaderTitleLookupID = HeaderTitleLookupID;
      pNewInstance.HelpBehavior = HelpBehavior;
      pNewInstance.HelpButtonCssClass = HelpButtonCssClass;
      pNewInstance.HelpButtonImageUrl =HelpButtonImageUrl;
      pNewInstance.HelpButtonText =HelpButtonText;
      pNewInstance.HelpButtonTextLookupID = HelpButtonTextLookupID;
      // HorizPosition and VertPosition are copied too, but DefineProperties recomputes them from
      // DefaultPosition.
      pNewInstance.HorizPosition = HorizPosition;
      pNewInstance.HorizPositionOffset = HorizPositionOffset;
      pNewInstance.HyperlinkUrlForHelpButton = HyperlinkUrlForHelpButton;
      pNewInstance.HTMLAfter = HTMLAfter;
      pNewInstance.HTMLAfterLookupID = HTMLAfterLookupID;
      pNewInstance.HTMLBefore = HTMLBefore;
      pNewInstance.HTMLBeforeLookupID = HTMLBeforeLookupID;
      pNewInstance.IEFixPopupOverList = IEFixPopupOverList;
      pNewInstance.Name = Name;
      pNewInstance.OnPopDown = OnPopDown;
      pNewInstance.OnPopup = OnPopup;
      pNewInstance.ScriptForHelpButton = ScriptForHelpButton;
      pNewInstance.ShowCloseButton = ShowCloseButton;
      pNewInstance.UseOpaqueEffect = UseOpaqueEffect;
      pNewInstance.UsePopupEffect = UsePopupEffect;
      pNewInstance.UseShadowEffect = UseShadowEffect;
      pNewInstance.VertPosition = VertPosition;
      pNewInstance.VertPositionOffset = VertPositionOffset;
      pNewInstance.Width = Width;
    }

    /// <summary>
    /// Used to sort Popups
    /// </summary>
    public int CompareTo(object pObj) {
      // The comparison is case-insensitive by Name. A string argument is treated as a name, so
      // popups can be found by name in a sorted list.
      if (pObj is string) {
        return CaseInsensitiveComparer.Default.Compare(Name, (string)pObj);
      } else if (pObj is PopupView) {
        // A null argument falls through to the else branch and causes a NullReferenceException on
        // pObj.GetType(), not an ArgumentException.
        return CaseInsensitiveComparer.Default.Compare(Name, ((PopupView)pObj).Name);
      } else
        throw new ArgumentException("Cannot compare to " + pObj.GetType().FullName + ". Only pass a string containing the name or a PopupView class.");

    }
 
  }
}
