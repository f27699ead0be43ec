using System;
using System.Web;
using System.Collections; // Hashtable
using System.ComponentModel; // EditorBrowsable
using System.Web.UI; // Page
using System.Globalization; // CultureInfo
using System.Threading; // Thread

namespace GarlaNia.DES
{

  /// <summary>
  /// Records what product the User Agent represents, its version and what 
  /// features that product supports.
  /// </summary>
  public class TrueBrowser
	{
		#region Properties
		/// <summary>
		/// Every flag starts false, so a product outside the detection lists reports no capability.
		/// </summary>
		protected bool fNetscapeNav = false;
		protected bool fNetscapeMoz =false;
    private bool fNetscapeMoz70x = false;
    protected bool fGecko = false;
  	protected bool fFireFox = false;
    protected bool	fFireFox15 = false;
    protected bool fFireFox2 = false;
    protected bool fFireFox3 = false;
    protected bool fFireFox4 = false;
  	protected bool fIE = false;
  	protected bool fIEWin = false;
    protected bool fIEWin5 = false;
    protected bool fIEWin6 = false;
  	protected bool fIEMac = false;
    protected bool fIEWin7 = false;
    protected bool fIEWin8 = false;
		protected bool fOpera = false;
		protected bool fOperaPresto = false;
		protected bool	fOpera8 = false;
		protected bool	fOpera9 = false;
		protected bool fKonqueror = false;
		protected bool fOmniWeb = false;
		protected bool fWebTV = false;
		protected bool fICab = false;
		protected bool fIceBrowser = false;
    protected bool fAppleWebKit = false;
    protected bool fSafari = false;
    protected bool	fSafari2 = false;
    protected bool fSafari3 = false;
    protected bool fChrome = false;
    protected bool fChrome2 = false;
		protected bool fUnknownBrowser = false;
		/// <summary>
		/// Null until a product token is found. The request constructor replaces null with 0.0.
		/// </summary>
		protected Version fVersion = null;
    protected int fGeckoVersionDate;   // yyyymmdd
    protected Version fAppleWebKitVersion = null;
    /// <summary>
    /// Stays empty when the object comes from the parameterless constructor.
    /// </summary>
    protected string fUserAgent = "";
    protected bool fWindows = false;
    protected bool fMac = false;
    protected bool fUnix = false;
    protected bool fLinux = false;
    protected bool fSupportsClassName = false;
    protected bool fSupportsInnerHTML = false;
    protected bool fSupportsOverflowStyle = false;
    protected bool fSupportsTooltip = false;
    protected bool fSupportsMultilineTooltip = false;
    protected bool fDIVGoodContainer = false;
    protected bool fDIVSupportsStyleVisibility = false;
    protected bool fTABLESupportsStyleWidth = false;
    /// <summary>
    /// Space-separated key names. Empty means no extra keys are intercepted.
    /// </summary>
    protected string fOnKeyDownExtendedKeys = "";
    protected bool fSupportsGetElementById = false;
    protected bool fSupportsDocument_All = false;
    protected bool fSupportsAttachEventOrAddEventListener = false;
    protected bool fSupportsPNGImages = false;
    protected bool fSupportsOnContextMenuEvent = false;
    protected bool fSupportsDisabledOnImgAndSpan = false;
    protected bool fSupportsFocusOnTable = false;
    protected bool fNeedsPopupFix = false;
    protected bool fReliableScripting = false;
    protected bool fSupportsJavaScript1_2 = false;
    protected bool fSupportsXHTMLSyntax = false;
    protected bool fSupportsFilterStyles = false;
    protected bool fSupportsStyleSheets = false;
    /// <summary>
    /// These two defaults hold only for the parameterless constructor. The request constructor
    /// always overwrites them.
    /// </summary>
    protected string fMakeTableInlineUsingDisplayStyle = "inline";
    protected string fMakeWhiteSpaceNoWrapValue = "nowrap";
    protected bool fSupportsDisplayInlineBlockStyle = false;
    protected bool fSupportsDisplayTableStyle = false;
    protected bool fSupportsDisplayInlineTableStyle = false;
    protected bool fSupportsDisplayListItemStyle = false;
    protected bool fSupportsTableCellUsesStyleAlignment = false;
    protected bool fSupportsCallbacks = false;
    protected bool fSupportsHttpCompression = false;
    protected bool fSupportsPopups = false;
    protected bool fSupportsClientSideValidators = false;
    protected bool fSupportsClientSideValidationSummary = false;
    protected bool fSupportsFieldStateControllers = false;
    protected bool fSupportsKeyboardFiltering = false;
    protected bool fSupportsSpinners = false;
    protected bool fSupportsCalendar = false;
    protected bool fSupportsPopupCalendar = false;
    protected bool fSupportsContextMenu = false;
    protected bool fSupportsMonthYearPicker = false;
    protected bool fSupportsNativeValidators = false;
    protected bool fSupportsTimePicker = false;
    /// <summary>
    /// True by default because the parameterless constructor never sets it.
    /// </summary>
    protected bool fSupportsClientSideCreatesHTML = true;
    protected int fToggleButtonMarginLeftAdjustment = 0;
    protected bool fGeckoB = false;
    /// <summary>
    /// Public field, cleared only for Netscape Navigator by the request constructor.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool fUseClientIDB = true;

    /// <summary>
    /// Whether the browser is a Netscape Naviator product. (4/6/2010) Netscape no longer releases Netscape Navigator. 
    /// </summary>
    public bool NetscapeNav { get {return fNetscapeNav;} }
    /// <summary>
    /// Whether the browser is a Netscape product based on the Gecko code base.
    /// </summary>
		public bool NetscapeMoz { get {return fNetscapeMoz;} }
    /// <summary>
    /// Whether the browser is Netscape 7.0. Temporary flag only used internally.
    /// </summary>
    internal bool NetscapeMoz70x { get { return fNetscapeMoz70x; } }
    /// <summary>
    /// Whether the browser is any product based on the Gecko code base.
    /// </summary>
		public bool	Gecko { get { return fGecko; } }
    /// <summary>
    /// Whether the browser is Firefox in any version.
    /// </summary>
    public bool FireFox { get { return fFireFox; } }
    /// <summary>
    /// Whether the browser is Firefox version 1.5+
    /// </summary>
    public bool FireFox15 { get { return fFireFox15; } }
    /// <summary>
    /// Whether the browser is Firefox version 2+
    /// </summary>
    public bool FireFox2 { get { return fFireFox2; } }
    /// <summary>
    /// Whether the browser is Firefox version 3+
    /// </summary>
    public bool FireFox3 { get { return fFireFox3; } }
    /// <summary>
    /// Whether the browser is Firefox version 4+
    /// </summary>
    public bool FireFox4 { get { return fFireFox4; } }
    /// <summary>
    /// Whether the browser is any product based on the IE code base. Its useful for general IE detection.
    /// </summary>
    public bool IE { get { return fIE; } }
    /// <summary>
    /// Whether the browser is IE for Windows. True for IE 4, 5, 5.5, 6, 7 and 8
    /// </summary>
    public bool IEWin { get {return fIEWin;} }
    /// <summary>
    /// Whether the browser is Internet Explorer 5 for Windows.
    /// </summary>
    public bool IEWin5 { get { return fIEWin5; } }
    /// <summary>
    /// Whether the browser is Internet Explorer 6 for Windows.
    /// </summary>
    public bool IEWin6 { get { return fIEWin6; } }
    /// <summary>
    /// Whether the browser is Internet Explorer 7 (and later) for Windows.
    /// </summary>
		public bool IEWin7 { get {return fIEWin7;} }
    /// <summary>
    /// Whether the browser is IE 8 (and later) for Windows.
    /// </summary>
    public bool IEWin8 { get { return fIEWin8; } }
    /// <summary>
    /// Whether the browser is IE for Mac. True for IE 4 and 5 for Mac.
    /// </summary>
    public bool IEMac{ get { return fIEMac; } } 
     /// <summary>
    /// Whether the browser is any product based on the Opera code base earlier than version 7. PLEASE don't use this property.
    /// It is obsolete and Opera 7 can no longer reliably be detected, so its not accurate.
    /// </summary>
		public bool Opera { get { return fOpera; } }
    /// <summary>
    /// Whether the browser is Opera version 7+ (and later)
    /// </summary>
		public bool OperaPresto { get { return fOperaPresto; } }
    /// <summary>
    /// Whether the browser is Opera version 8 (and later)
    /// </summary>
		public bool	Opera8 { get { return fOpera8; } }
    /// <summary>
    /// Whether the browser is Opera version 9 (and later)
    /// </summary>
		public bool 	Opera9 { get { return fOpera9; } }
		public bool Konqueror { get {return fKonqueror;} }
		public bool OmniWeb {get {return fOmniWeb;} }
		public bool WebTV {get {return fWebTV;} }
		public bool ICab {get {return fICab;} }
		public bool IceBrowser {get {return fIceBrowser;} }
    /// <summary>
    /// Whether the product is any browser based on the Apple Webkit codebase.
    /// </summary>
    public bool AppleWebKit {get {return fAppleWebKit;} }
    /// <summary>
    /// Whether the product is Apple Safari in any version.
    /// </summary>
    public bool Safari { get { return fSafari; } }
    /// <summary>
    /// Whether the product is Apple Safari version 2.
    /// </summary>
    public bool Safari2 { get { return fSafari2; } }
    /// <summary>
    /// Whether the product is Apple Safari version 3.
    /// </summary>
    public bool Safari3 { get { return fSafari3; } }
    /// <summary>
    /// Whether the product is Google Chrome in any version.
    /// </summary>
    public bool Chrome { get { return fChrome; } }
    /// <summary>
    /// Whether the product is Google Chrome version 2.
    /// </summary>
    public bool Chrome2 { get { return fChrome2; } }
    /// <summary>
    /// Whether the browser was not recognized. 
    /// If True, and your web site is important, then you should update evapt/config.txt.
    /// </summary>
		public bool UnknownBrowser {get {return fUnknownBrowser;} }
    /// <summary>
    /// The version of the product. A Version object that contains /Major, /Minor, /Build and /Revision
    /// </summary> 
		public Version Version {
			get { return fVersion;}
			// Setting Version does not recompute any product or feature flag.
			set { fVersion = value; }
    }
    /// <summary>
    /// If the browser is related to Gecko, then this property will return the Date of the gecko build in yyyymmdd format.
    /// Its an Int. Returns 0 if not a gecko browser.
    /// </summary>
    public int GeckoVersionDate { 
      get { return fGeckoVersionDate; }
      // Changing the date does not recompute spinners or any other flag that reads it.
      set { fGeckoVersionDate = value; }
    }
    /// <summary>
    /// If the browser is AppleWebKit based, this property provides the major/minor version of that product.
    /// </summary>
    public Version AppleWebKitVersion { 
      get { return fAppleWebKitVersion; }
      set { fAppleWebKitVersion = value; }
    }
    /// <summary>
    /// The raw User Agent string. Its lowercased.
    /// </summary>
    public string UserAgent { get { return fUserAgent; } }
    /// <summary>
    /// Whether the user agent works on Windows
    /// </summary>
    public bool Windows { get {return fWindows;} }
    /// <summary>
    /// Whether the user agent works on a Mac
    /// </summary>
    public bool Mac { get {return fMac;} }
    /// <summary>
    /// Whether the user agent works on a Unix system
    /// </summary>
    public bool	Unix {get {return fUnix;} }
    /// <summary>
    /// Whether the user agent works on a Linux system
    /// </summary>
		public bool	Linux {get {return fLinux;} }
    /// <summary>
    /// Whether the user agent understands the class tag on most elements.
    /// Since this has great support, the default is true. If you want to prevent the use 
    /// of CSS classes, then set this in your config file to false.
    /// </summary>
    public bool SupportsClassName { 
      get { return fSupportsClassName; } 
      set { fSupportsClassName = value; }
    }
    /// <summary>
    /// Whether the user agent supports innerHTML on span and div. FALSE for Netscape4x.
    /// </summary>
    public bool SupportsInnerHTML { 
      get { return fSupportsInnerHTML; } 
      // Setters that call DetermineProductFeatures recompute validators, popups, calendars and
      // pickers from the new value, replacing any earlier override of those.
      set { fSupportsInnerHTML = value; DetermineProductFeatures(); }
    }
    /// <summary>
    /// Whether the user agent supports styles that allow scrollbars for overflow. FALSE for Netscape4x and default settings in IE Mac.
    /// </summary>
    public bool SupportsOverflowStyle { 
      get { return fSupportsOverflowStyle; } 
      set { fSupportsOverflowStyle = value; DetermineProductFeatures();}
    }
    /// <summary>
    /// Whether the user agent supports the tooltip attribute. 
    /// NOTE: this product uses this to create labels for control that are used in error messages. Do not use this as the tooltip.
    /// </summary>
    public bool SupportsTooltip { 
      get { return fSupportsTooltip; } 
      // Unlike most capability setters, this one does not rerun DetermineProductFeatures, which
      // never reads it.
      set { fSupportsTooltip = value; }
    }
    /// <summary>
    /// Whether the user agent's tooltip supports more than a single line. NOTE: this product does not use multiline tooltips at this time.
    /// </summary>
    public bool SupportsMultilineTooltip { 
      get { return fSupportsMultilineTooltip; } 
      set { fSupportsMultilineTooltip = value; DetermineProductFeatures();}
    }
    /// <summary>
    /// Whether the product is true for all products that have good support for <DIV> as a containter, implementing CSS Blocks. NOT TRUE for Netscape. May work in Netscape 5.
    /// </summary> 
    public bool DIVGoodContainer { 
      get { return fDIVGoodContainer; } 
      set { fDIVGoodContainer = value; DetermineProductFeatures();}
    }
    /// <summary>
    /// Whether the <DIV> tag can be made visible/invisible through styles. NOT TRUE for Netscape 4x.
    /// </summary>
    public bool DIVSupportsStyleVisibility { 
      get { return fDIVSupportsStyleVisibility; } 
      set { fDIVSupportsStyleVisibility = value; DetermineProductFeatures();}
    }
    /// <summary>
    /// Obsolete. Whether the <DIV> tag can be positioned with styles (absolute). NOT TRUE for Netscape 4x.
    /// Replaced by DIVGoodContainer
    /// </summary>
    [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public bool DIVSupportsAbsolutePositioning { get { return DIVGoodContainer; } set { DIVGoodContainer = value;}}
    /// <summary>
    /// Whether the <TABLE> tag uses the width style. NOT TRUE for Netscape 4x.
    /// </summary>
    public bool TABLESupportsStyleWidth { 
      get { return fTABLESupportsStyleWidth; } 
      set { fTABLESupportsStyleWidth = value; DetermineProductFeatures();}
    }
    /// <summary>
    /// For IE Mac, this is set to UP DOWN LEFT RIGHT. Read by OnKeyDown event handlers, defined extra keys that need to be intercepted for cancelling input.
    /// See /scripts/deskey.js method Bypass for details.
		/// </summary>
    public string OnKeyDownExtendedKeys { 
      get { return fOnKeyDownExtendedKeys; } 
      set { fOnKeyDownExtendedKeys = value; }
    }
    /// <summary>
    /// Whether the user agent supports the JavaScript method getElementById(). 
    /// This allows dynamic code to update the display without using innerHTML.
    /// </summary>
    public bool SupportsGetElementById { 
      get { return fSupportsGetElementById; } 
      set { fSupportsGetElementById = value; DetermineProductFeatures();}
    }
    /// <summary>
    /// Whether the user agent supports the use of the reference "document.all". 
    /// This allows dynamic code to update the display using a reference rather than a real method.
    /// Set to true for IE 4+/Win, IE 5+/Mac, ICab, OmniWeb, IceBrowser and Opera 7+.
    /// </summary>
    public bool SupportsDocument_All { 
      get { return fSupportsDocument_All; } 
      set { fSupportsDocument_All = value; DetermineProductFeatures();}
    }
    public bool SupportsAttachEventOrAddEventListener { 
      get { return fSupportsAttachEventOrAddEventListener; } 
      set { fSupportsAttachEventOrAddEventListener = value; DetermineProductFeatures();}
    }
    public bool SupportsPNGImages { 
      get { return fSupportsPNGImages; } 
      set { fSupportsPNGImages = value; DetermineProductFeatures();}
    }
    public bool SupportsOnContextMenuEvent { 
      get { return fSupportsOnContextMenuEvent; } 
      set { fSupportsOnContextMenuEvent = value; DetermineProductFeatures();}
    }
    public bool SupportsDisabledOnImgAndSpan { 
      get { return fSupportsDisabledOnImgAndSpan; } 
      set { fSupportsDisabledOnImgAndSpan = value;}
    }
  	
    public bool SupportsFocusOnTable { 
      get { return fSupportsFocusOnTable; } 
      set { fSupportsFocusOnTable = value; DetermineProductFeatures();}
    }
		public bool NeedsPopupFix { get { return fNeedsPopupFix; } 
      set { fNeedsPopupFix = value; DetermineProductFeatures(); }
    }
    /// <summary>
    /// Whether the product can be trusted to handle the JavaScript. This assumes ECMAScript/JS version 1.2+
    /// </summary>
    public bool ReliableScripting { 
      get { return fReliableScripting; } 
      set { fReliableScripting = value; DetermineProductFeatures(); }
    }
    public bool SupportsJavaScript1_2 { 
      get { return fSupportsJavaScript1_2; } 
      set { fSupportsJavaScript1_2 = value; DetermineProductFeatures();}
    }
    /// <summary>
    /// Whether the user agent understands XHTML syntax, such as "/>" when closing an <img /> tag. 
    /// All browsers, will accept the syntax, it is just that some, noted above will ignore any characters
    /// after the ">".
    /// </summary> 
    public bool SupportsXHTMLSyntax { 
      get { return fSupportsXHTMLSyntax; } 
      set { fSupportsXHTMLSyntax = value; DetermineProductFeatures();}
    }
    public bool SupportsFilterStyles { 
      get { return fSupportsFilterStyles; } 
      set { fSupportsFilterStyles = value; DetermineProductFeatures();}
    }
		public bool SupportsStyleSheets { 
      get { return fSupportsStyleSheets; } 
      set { fSupportsStyleSheets = value; DetermineProductFeatures(); }
    }
    /// <summary>
    /// This interacts with the <div> tag by making them into boxes that sit next to each other rather than on new lines. 
    /// The value is a browser style string.
    /// </summary>
    public string MakeTableInlineUsingDisplayStyle { 
      get { return fMakeTableInlineUsingDisplayStyle; } 
      // A null value throws here. The value is trimmed and lowercased, so " Inline-Block " is
      // stored as "inline-block".
      set { fMakeTableInlineUsingDisplayStyle = value.Trim().ToLower(); }
    }
    /// <summary>
    /// Obsolete, replaced by MakeTableInlineUsingDisplayStyle.
    /// </summary>
    [System.Obsolete("Replaced by MakeTableInlineUsingDisplayStyle. This still works.")]
    [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public string MakeBlockInlineValue { 
      get { return MakeTableInlineUsingDisplayStyle; } 
      set { MakeTableInlineUsingDisplayStyle = value; }
    }
    /// <summary>
    /// The value for the white space no wrap style
    /// </summary>
    public string MakeWhiteSpaceNoWrapValue { 
      get { return fMakeWhiteSpaceNoWrapValue; } 
      // Same normalization as MakeTableInlineUsingDisplayStyle; null throws.
      set { fMakeWhiteSpaceNoWrapValue = value.Trim().ToLower(); }
    }
    /// <summary>
    /// Whether the browser supports "display: inline-block" styles.
    /// </summary>
    public bool SupportsDisplayInlineBlockStyle {
      get { return fSupportsDisplayInlineBlockStyle; }
      set { fSupportsDisplayInlineBlockStyle = value; }
    }

    /// <summary>
    /// Whether the browser supports "display: table" styles.
    /// </summary>
    public bool SupportsDisplayTableStyle {
      get { return fSupportsDisplayTableStyle; }
      set { fSupportsDisplayTableStyle = value; }
    }
    /// <summary>
    /// Whether the browser supports "display: inline-table" styles.
    /// </summary>
    public bool SupportsDisplayInlineTableStyle {
      get { return fSupportsDisplayInlineTableStyle; }
      set { fSupportsDisplayInlineTableStyle = value; }
    }
    /// <summary>
    /// Whether the browser supports "display: list-item" styles.
    /// </summary>
    public bool SupportsDisplayListItemStyle {
      get { return fSupportsDisplayListItemStyle; }
      set { fSupportsDisplayListItemStyle = value; }
    }
    /// <summary>
    /// Whether the browser supports using style alignment to align the contents of a table cell.
    /// </summary>
    public bool SupportsTableCellUsesStyleAlignment {
      get { return fSupportsTableCellUsesStyleAlignment; }
      set { fSupportsTableCellUsesStyleAlignment = value; }
    }
    public bool SupportsCallbacks { 
      get { return fSupportsCallbacks; } 
      set { fSupportsCallbacks = value; DetermineProductFeatures();}
    }
		public bool SupportsHttpCompression {
      get { return fSupportsHttpCompression; } 
      set { fSupportsHttpCompression = value; }
    }
    /// <summary>
    /// Derived by DetermineProductFeatures. Set this after the base capabilities, or a later base
    /// setter overwrites it.
    /// </summary>
    public bool SupportsPopups { 
      get { return fSupportsPopups; } 
      set { fSupportsPopups = value; }
    }
    /// <summary>
    /// Derived as well. A later call to any base setter that runs DetermineProductFeatures replaces
    /// this value.
    /// </summary>
    public bool SupportsClientSideValidators { 
      get { return fSupportsClientSideValidators; } 
      set { fSupportsClientSideValidators = value; }
    }
		public bool SupportsClientSideValidationSummary { 
      get { return fSupportsClientSideValidationSummary; } 
      set { fSupportsClientSideValidationSummary = value; }
    }
    public bool SupportsFieldStateControllers { 
      get { return fSupportsFieldStateControllers; } 
      set { fSupportsFieldStateControllers = value; }
    }
    public bool SupportsKeyboardFiltering { 
      get { return fSupportsKeyboardFiltering; } 
      set { fSupportsKeyboardFiltering = value; }
    }
    public bool SupportsSpinners { 
      get { return fSupportsSpinners; } 
      set { fSupportsSpinners = value; }
    }
		public bool SupportsCalendar { 
      get { return fSupportsCalendar; } 
      set { fSupportsCalendar = value; }
    }
    public bool SupportsPopupCalendar { 
      get { return fSupportsPopupCalendar; } 
      set { fSupportsPopupCalendar = value; }
    }
		public bool SupportsContextMenu { 
      get { return fSupportsContextMenu; } 
      set { fSupportsContextMenu = value; }
    }
    public bool SupportsMonthYearPicker { 
      get { return fSupportsMonthYearPicker; } 
      set { fSupportsMonthYearPicker = value; }
    }
	  public bool	SupportsNativeValidators { 
      get { return fSupportsNativeValidators; } 
      set { fSupportsNativeValidators = value; }
    }
		public bool SupportsTimeArrowButtons { 
      // Alias of SupportsSpinners; both names read and write the same field.
      get { return SupportsSpinners; } 
      set { SupportsSpinners = value;}
    }
    public bool SupportsTimePicker { 
      get { return fSupportsTimePicker; } 
      set { fSupportsTimePicker = value; }
    }
    /// <summary>
    /// Whether the client-side script can create HTML from scratch. If it can, then the client-side script can suppress all
    /// server-side generates DIVs and SPANs, saving bandwidth. It is NOT able to create HTML for IE Mac,
    /// Netscape 4.x and other browsers that do not support innerHTML.
    /// </summary>
    public bool SupportsClientSideCreatesHTML {
      get { return fSupportsClientSideCreatesHTML; }
      set { fSupportsClientSideCreatesHTML = value; DetermineProductFeatures(); }
    }
    /// <summary>
    /// Sometimes, the browser's default left position of an element isn't quite right when the element is inside a relatively positioned element. 
    /// This value is added or subtracted from that position to fix some quirks.
    /// </summary>
    public int ToggleButtonMarginLeftAdjustment {
      get { return fToggleButtonMarginLeftAdjustment; }
      set { fToggleButtonMarginLeftAdjustment = value; }
    }

    // these create obsolete warning in 4.0.7

    /// <summary>
    /// Use NetscapeNav instead.
    /// </summary>
    [Obsolete("New property name: NetscapeNav. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xNetscapeNavB { get { return NetscapeNav; } }
    /// <summary>
    /// Use NetscapeMoz instead.
    /// </summary>
    [Obsolete("New property name: NetscapeMoz. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xNetscapeMozB { get { return NetscapeMoz; } }
    /// <summary>
    /// Use Gecko instead.
    /// </summary>
    [Obsolete("New property name: Gecko. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xGeckoB { get { return Gecko; } }
    /// <summary>
    /// Use IE instead.
    /// </summary>
    [Obsolete("New property name: . This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xIEB { get { return IE; } }
    /// <summary>
    /// Use Opera instead.
    /// </summary>
    [Obsolete("New property name: Opera. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xOperaB { get { return Opera; } }
    /// <summary>
    /// Use OperaPresto instead.
    /// </summary>
    [Obsolete("New property name: OperaPresto. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xOperaPrestoB { get { return OperaPresto; } }
    /// <summary>
    /// Use Konqueror instead.
    /// </summary>
    [Obsolete("New property name: Konqueror. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xKonquerorB { get { return Konqueror; } }
    /// <summary>
    /// Use OmniWeb instead.
    /// </summary>
    [Obsolete("New property name: OmniWeb. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xOmniWebB { get { return OmniWeb; } }
    /// <summary>
    /// Use WebTV instead.
    /// </summary>
    [Obsolete("New property name: WebTV. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xWebTVB { get { return WebTV; } }
    /// <summary>
    /// Use ICab instead.
    /// </summary>
    [Obsolete("New property name: ICab. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xICabB { get { return ICab; } }
    /// <summary>
    /// Use IceBrowser instead.
    /// </summary>
    [Obsolete("New property name: IceBrowser. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xIceBrowserB { get { return IceBrowser; } }
    /// <summary>
    /// Use Safari instead.
    /// </summary>
    [Obsolete("New property name: Safari. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xSafariB { get { return Safari; } }
    /// <summary>
    /// Use UnknownBrowser instead.
    /// </summary>
    [Obsolete("New property name: UnknownBrowser. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xUnknownBrowserB { get { return UnknownBrowser; } }
    /// <summary>
    /// Use Version instead.
    /// </summary>
    [Obsolete("New property name: Version. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public Version xVersion { get { return Version; } set { Version = value; } }
    /// <summary>
    /// Use GeckoVersionDate instead.
    /// </summary>
    [Obsolete("New property name: GeckoVersionDate. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public int xGeckoVersionDate { get { return GeckoVersionDate; } set { GeckoVersionDate = value; } }
    /// <summary>
    /// Use UserAgent instead.
    /// </summary>
    [Obsolete("New property name: UserAgent. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public string xUserAgent { get { return UserAgent; } }
    /// <summary>
    /// Use Windows instead.
    /// </summary>
    [Obsolete("New property name: Windows. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xWindowsB { get { return Windows; } }
    /// <summary>
    /// Use Mac instead.
    /// </summary>
    [Obsolete("New property name: Mac. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xMacB { get { return Mac; } }
    /// <summary>
    /// Use Unix instead.
    /// </summary>
    [Obsolete("New property name: Unix. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xUnixB { get { return Unix; } }
    /// <summary>
    /// Use Linux instead.
    /// </summary>
    [Obsolete("New property name: Linux. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xLinuxB { get { return Linux; } }
    /// <summary>
    /// Use SupportsFocusOnTable instead.
    /// </summary>
    [Obsolete("New property name: SupportsFocusOnTable. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xSupportsFocusOnTableB { get { return SupportsFocusOnTable; } set { SupportsFocusOnTable = value; } }
    /// <summary>
    /// Use SupportsInnerHTML instead.
    /// </summary>
    [Obsolete("New property name: SupportsInnerHTML. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xSupportsInnerHTMLB { get { return SupportsInnerHTML; } set { SupportsInnerHTML = value; } }
    /// <summary>
    /// Use SupportsMultilineTooltip instead.
    /// </summary>
    [Obsolete("New property name: SupportsMultilineTooltip. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xSupportsMultilineTooltipB { get { return SupportsMultilineTooltip; } set { SupportsMultilineTooltip = value; } }
    /// <summary>
    /// Use DIVGoodContainer instead.
    /// </summary>
    [Obsolete("New property name: DIVGoodContainer. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xDIVGoodContainerB { get { return DIVGoodContainer; } set { DIVGoodContainer = value; } }
    /// <summary>
    /// Use DIVSupportsStyleVisibility instead.
    /// </summary>
    [Obsolete("New property name: DIVSupportsStyleVisibility. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xDIVSupportsStyleVisibilityB { get { return DIVSupportsStyleVisibility; } set { DIVSupportsStyleVisibility = value; } }
    /// <summary>
    /// Use DIVSupportsAbsolutePositioning instead.
    /// </summary>
    [Obsolete("New property name: DIVSupportsAbsolutePositioning. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xDIVSupportsAbsolutePositioningB { get { return DIVSupportsAbsolutePositioning; } set { DIVSupportsAbsolutePositioning = value; } }
    /// <summary>
    /// Use TABLESupportsStyleWidth instead.
    /// </summary>
    [Obsolete("New property name: TABLESupportsStyleWidth. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xTABLESupportsStyleWidthB { get { return TABLESupportsStyleWidth; } set { TABLESupportsStyleWidth = value; } }
    /// <summary>
    /// Use OnKeyDownExtendedKeys instead.
    /// </summary>
    [Obsolete("New property name: OnKeyDownExtendedKeys. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public string xOnKeyDownExtendedKeys { get { return OnKeyDownExtendedKeys; } set { OnKeyDownExtendedKeys = value; } }
    /// <summary>
    /// Use SupportsGetElementById instead.
    /// </summary>
    [Obsolete("New property name: SupportsGetElementById. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xSupportsGetElementByIdB { get { return SupportsGetElementById; } set { SupportsGetElementById = value; } }
    /// <summary>
    /// Use SupportsDocument_All instead.
    /// </summary>
    [Obsolete("New property name: SupportsDocument_All. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xSupportsDocument_AllB { get { return SupportsDocument_All; } set { SupportsDocument_All = value; } }
    /// <summary>
    /// Use SupportsAttachEventOrAddEventListener instead.
    /// </summary>
    [Obsolete("New property name: SupportsAttachEventOrAddEventListener. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xSupportsAttachEventOrAddEventListenerB { get { return SupportsAttachEventOrAddEventListener; } set { SupportsAttachEventOrAddEventListener = value; } }
    /// <summary>
    /// Use SupportsPNGImages instead.
    /// </summary>
    [Obsolete("New property name: SupportsPNGImages. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xSupportsPNGImagesB { get { return SupportsPNGImages; } set { SupportsPNGImages = value; } }
    /// <summary>
    /// Use SupportsOnContextMenuEvent instead.
    /// </summary>
    [Obsolete("New property name: SupportsOnContextMenuEvent. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xSupportsOnContextMenuEventB { get { return SupportsOnContextMenuEvent; } set { SupportsOnContextMenuEvent = value; } }
    /// <summary>
    /// Use SupportsDisabledOnImgAndSpan instead.
    /// </summary>
    [Obsolete("New property name: SupportsDisabledOnImgAndSpan. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xSupportsDisabledOnImgAndSpanB { get { return SupportsDisabledOnImgAndSpan; } set { SupportsDisabledOnImgAndSpan = value; } }
    /// <summary>
    /// Use ReliableScripting instead.
    /// </summary>
    [Obsolete("New property name: ReliableScripting. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xReliableScriptingB { get { return ReliableScripting; } set { ReliableScripting = value; } }
    /// <summary>
    /// Use SupportsJavaScript1_2 instead.
    /// </summary>
    [Obsolete("New property name: SupportsJavaScript1_2. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xSupportsJavaScript1_2B { get { return SupportsJavaScript1_2; } set { SupportsJavaScript1_2 = value; } }
    /// <summary>
    /// Use SupportsXHTMLSyntax instead.
    /// </summary>
    [Obsolete("New property name: SupportsXHTMLSyntax. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xSupportsXHTMLSyntaxB { get { return SupportsXHTMLSyntax; } set { SupportsXHTMLSyntax = value; } }
    /// <summary>
    /// Use SupportsFilterStyles instead.
    /// </summary>
    [Obsolete("New property name: SupportsFilterStyles. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xSupportsFilterStylesB { get { return SupportsFilterStyles; } set { SupportsFilterStyles = value; } }
    /// <summary>
    /// Use MakeTableInlineUsingDisplayStyle instead.
    /// </summary>
    [Obsolete("New property name: MakeBlockInlineValue. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public string xMakeBlockInlineValue { get { return MakeTableInlineUsingDisplayStyle; } set { MakeTableInlineUsingDisplayStyle = value; } }
    /// <summary>
    /// Use MakeWhiteSpaceNoWrapValue instead.
    /// </summary>
    [Obsolete("New property name: MakeWhiteSpaceNoWrapValue. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public string xMakeWhiteSpaceNoWrapValue { get { return MakeWhiteSpaceNoWrapValue; } set { MakeWhiteSpaceNoWrapValue = value; } }
    /// <summary>
    /// Use SupportsCallbacks instead.
    /// </summary>
    [Obsolete("New property name: SupportsCallbacks. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xSupportsCallbacksB { get { return SupportsCallbacks; } set { SupportsCallbacks = value; } }
    /// <summary>
    /// Use SupportsPopups instead.
    /// </summary>
    [Obsolete("New property name: SupportsPopups. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xSupportsPopupsB { get { return SupportsPopups; } set { SupportsPopups = value; } }
    /// <summary>
    /// Use SupportsCalendar instead.
    /// </summary>
    [Obsolete("New property name: SupportsCalendar. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xSupportsCalendarB { get { return SupportsCalendar; } set { SupportsCalendar = value; } }
    /// <summary>
    /// Use SupportsPopupCalendar instead.
    /// </summary>
    [Obsolete("New property name: SupportsPopupCalendar. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xSupportsPopupCalendarB { get { return SupportsPopupCalendar; } set { SupportsPopupCalendar = value; } }
    /// <summary>
    /// Use SupportsContextMenu instead.
    /// </summary>
    [Obsolete("New property name: SupportsContextMenu. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xSupportsContextMenuB { get { return SupportsContextMenu; } set { SupportsContextMenu = value; } }
    /// <summary>
    /// Use SupportsMonthYearPicker instead.
    /// </summary>
    [Obsolete("New property name: SupportsMonthYearPicker. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xSupportsMonthYearPickerB { get { return SupportsMonthYearPicker; } set { SupportsMonthYearPicker = value; } }
    /// <summary>
    /// Use SupportsNativeValidators instead.
    /// </summary>
    [Obsolete("New property name: SupportsNativeValidators. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xSupportsValidatorsB { get { return SupportsNativeValidators; } set { SupportsNativeValidators = value; } }
    /// <summary>
    /// Use SupportsTimeArrowButtons instead.
    /// </summary>
    [Obsolete("New property name: SupportsTimeArrowButtons. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xSupportsTimeArrowButtonsB { get { return SupportsTimeArrowButtons; } set { SupportsTimeArrowButtons = value; } }
    /// <summary>
    /// Use SupportsTimePicker instead.
    /// </summary>
    [Obsolete("New property name: SupportsTimePicker. This name still works.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xSupportsTimePickerB { get { return SupportsTimePicker; } set { SupportsTimePicker = value; } }

    #endregion

    #region Methods
    /// <summary>
    /// Provide a customization method that is called right after a new TrueBrowser 
    /// is created.
    /// </summary>
    /// <remarks>
    /// This enables users to create new TrueBrowserArgs that applications will use.
    /// </remarks>
    public static TrueBrowserCustomizer Customize = null;

    /// <summary>
    /// Used to synchronize creating TrueBrowserArgs, which are kept in the application cache. If one exists, 
    /// it returns that object instead of recreating a new one.
    /// </summary>
    protected static Hashtable fTrueBrowsers = new Hashtable();

    /// <summary>
    /// Search the document's HttpRequest to determine the User Agent,
    /// get/create the TrueBrowserArgs object that matches the UA and
    /// return it.
    /// </summary>
    public static TrueBrowser GetTrueBrowser(Page pPage)
    {
      TrueBrowser lTrueBrowser = null;


      // Outside a request there is nothing to detect. Return the default IE 6 description, which
      // is never cached.
      if (HttpContext.Current == null)
      {
        lTrueBrowser = new TrueBrowser();
      }
      else
      {
        HttpRequest lRequest = null;
        try
        {
          // The Request accessor can throw when no request is available in the current context.
          // Fall back to the default description then.
          lRequest = HttpContext.Current.Request;
        }
        catch (Exception)
        {

          return new TrueBrowser();
        }
        if (lRequest == null)
        {
          return new TrueBrowser();
        }
        // A missing agent maps to "blank/1.0", so all such requests share one cache entry. That
        // string matches no product and yields UnknownBrowser.
        string lsUserAgent = lRequest.ServerVariables["HTTP_USER_AGENT"];
        if (lsUserAgent != null)
        {
          // Lowercased so the cache key and the stored agent match the lowercase searches in
          // CheckIt. Agents differing only in case share one entry.
          lsUserAgent = lsUserAgent.ToLower();
        }
        else
        {
          lsUserAgent = "blank/1.0";
        }
        // Lock-free first read; requests for an agent already seen end here.
        lTrueBrowser = HttpRuntime.Cache["TrueBrowser:" + lsUserAgent] as TrueBrowser;
        if (lTrueBrowser == null)
        {
          // One lock serves all user agents, so building is serialized. The second read inside the
          // lock keeps two threads that both missed from building the same entry twice.
          lock (fTrueBrowsers)
          {
            lTrueBrowser = HttpRuntime.Cache["TrueBrowser:" + lsUserAgent] as TrueBrowser;
            if (lTrueBrowser == null)
            {

              lTrueBrowser = new TrueBrowser(lRequest);
              // let the user customize the DES properties for this browser.
              if (TrueBrowser.Customize != null)
              {
                // Customization runs before the insert, so every later request with this agent
                // sees its changes. If it throws, nothing is cached and the exception leaves after
                // the lock is released.
                TrueBrowser.Customize(new TrueBrowserArgs(lTrueBrowser));
              }

              // No expiration is given. If the cache drops the entry, the next request rebuilds it
              // and Customize runs again.
              HttpRuntime.Cache.Insert("TrueBrowser:" + lsUserAgent, lTrueBrowser);
            }
          }
        }
      }
      // A cached object is shared by every request with the same agent, so setting a property on
      // it changes it for all of them.
      return lTrueBrowser;
    }

    /// <summary>
    /// Determines the product, version, platform and features from the User Agent of the request.
    /// </summary>
    public TrueBrowser(HttpRequest pRequest)
    {
      // The thread culture is swapped only for the parsing below and restored in the finally
      // block.
      CultureInfo lSavedCulture = CultureInfo.CurrentCulture;
      // version numbers are parsed with the period as the decimal separator
      Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("en-US");
      try
      {
        fUserAgent = pRequest.ServerVariables["HTTP_USER_AGENT"];
        if (fUserAgent != null)
        {
          fUserAgent = fUserAgent.ToLower();
        }
        else
        {
          fUserAgent = "blank/1.0";
        }

        // the order matters because many products claim to be others too
        bool lbNotFound = !CheckIt("konqueror", 1, ref fKonqueror) &&
          !CheckIt("applewebkit", 1, ref fAppleWebKit) &&
          !CheckIt("opera", 1, ref fOpera) &&
          !CheckIt("msie", 1, ref fIE) &&
          !CheckIt("firefox", 1, ref fFireFox) &&
          !CheckIt("netscape", 1, ref fNetscapeMoz) &&
          !CheckIt("mozilla", 1, ref fNetscapeNav) &&
          !CheckIt("icab", 1, ref fICab) &&
          !CheckIt("omniweb", 1, ref fOmniWeb) &&
          !CheckIt("webtv", 1, ref fWebTV) &&
          !CheckIt("ice browser", 1, ref fIceBrowser);
        // The && chain stops at the first match, so exactly one product flag is set and Version
        // holds the number read after that token. Products that also carry "mozilla" or other
        // names must stay ahead of them.
        if (lbNotFound)
        {
          fUnknownBrowser = true;
        }
        // Version is still null only when no product matched. 0.0 keeps the Major and Minor reads
        // below from failing and leaves every version threshold false.
        if (fVersion == null)
        {
          Version = new Version(0, 0);
        }

        if (fAppleWebKit)
        {
          // Copy before the Chrome, OmniWeb and Safari checks, because a later match overwrites
          // fVersion with that product's number. If none of the three matches, Version stays the
          // WebKit version and Safari stays false.
          fAppleWebKitVersion = (Version)fVersion.Clone();
          // OmniWeb on WebKit is only looked for when Chrome is absent. Its offset of 2 starts the
          // version scan two characters past the name.
          if (!CheckIt("chrome", 1, ref fChrome) && !CheckIt("omniweb", 2, ref fOmniWeb))
          {
            // "version/3.1.2" gives Safari 3.1.2. A WebKit agent without this token is neither
            // Chrome nor Safari.
            CheckIt("version", 1, ref fSafari);
          }
        }
        else
        {
          // Only the "gecko/" form counts, so text like "like gecko" without the slash leaves
          // Gecko false. WebKit agents skip this check entirely.
          int lGeckoPos = fUserAgent.IndexOf("gecko/");
          fGecko = lGeckoPos > -1;
          if (fGecko)
          {
            try
            {
              // The 8 characters after "gecko/" must be the build date: "gecko/20100101" gives
              // 20100101. Fewer than 8 characters, or any non-digit, throws and the catch clears
              // Gecko.
              fGeckoVersionDate = Convert.ToInt32(fUserAgent.Substring(lGeckoPos + 6, 8));
              if (fNetscapeNav)
              {
                // A plain "mozilla" match with a readable Gecko date is a Gecko-based Netscape,
                // not Navigator. This runs only after the date parsed.
                fNetscapeNav = false;
                fNetscapeMoz = true;
              }
            }
            catch (Exception)
            {
              fGecko = false;
            }
          }
        }

        // Platforms are exclusive and tested in this order. Konqueror always counts as Linux.
        // "win" matches anywhere in the string. Safari counts as Mac even without "mac", but only
        // when no earlier test matched.
        if (fKonqueror || fUserAgent.IndexOf("linux") > -1)
        {
          fLinux = true;
        }
        else if (fUserAgent.IndexOf("x11") > -1)
        {
          fUnix = true;
        }
        else if (fUserAgent.IndexOf("win") > -1)
        {
          fWindows = true;
        }
        else if (fSafari || fUserAgent.IndexOf("mac") > -1)
        {
          fMac = true;
        }
      }
      finally
      {
        // Restore the caller's culture even when parsing throws. The code below parses no text.
        Thread.CurrentThread.CurrentCulture = lSavedCulture;
      }

      // 5.5 becomes 5.05
      double lVersion = Version.Major + Version.Minor / 100d;
      // Version thresholds below use this two-decimal form: 5.05 is version 5.5, 1.05 is 1.5, 4.07
      // is 4.7 and 5.02 is 5.2. A minor of 100 or more spills into the next major, so 5.120 gives
      // 6.2.
      bool lbIEWin4 = false;
      bool lbIEWin55 = false;
      bool lbIEMac4 = false;
      bool lbIEMac5 = false;
      bool lbOpera4 = false;
      bool lbOpera5 = false;
      bool lbOpera6 = false;
      bool lbKonqueror2 = false;
      bool lbKonqueror3 = false;
      bool lbNetscape407 = false;
      bool lbNetscape4 = false;
      bool lbIceBrowser502 = false;

      // Only one branch runs. IE on a platform other than Windows or Mac gets no IE version flags.
      // Each flag is a lower bound, so IE 8 also sets IEWin7, IEWin6 and IEWin5.
      if (fWindows && fIE)
      {
        fIEWin = true;
        fIEWin8 = lVersion >= 8d;
        fIEWin7 = lVersion >= 7d;
        fIEWin6 = lVersion >= 6d;
        lbIEWin55 = lVersion >= 5.05;
        fIEWin5 = lVersion >= 5d;
        lbIEWin4 = lVersion >= 4d;
      }
      else if (fMac && fIE)
      {
        fIEMac = true;
        lbIEMac4 = lVersion >= 4d;
        if (lbIEMac4)
        {
          lbIEMac5 = lVersion >= 5d;
        }
      }
      else if (fOpera)
      {
        fOpera9 = lVersion >= 9d;
        fOpera8 = lVersion >= 8d;
        fOperaPresto = lVersion >= 7d;
        // From 7 on, Opera is cleared, so the Opera property only ever means a version below 7.
        // The pre-7 flags then stay false.
        if (fOperaPresto)
        {
          fOpera = false;
        }
        else
        {
          lbOpera6 = lVersion >= 6d;
          lbOpera5 = lVersion >= 5d;
          lbOpera4 = lVersion >= 4d;
        }
      }
      else if (fFireFox)
      {
        fFireFox4 = lVersion >= 4d;
        fFireFox3 = lVersion >= 3d;
        fFireFox2 = lVersion >= 2d;
        fFireFox15 = lVersion >= 1.05;
      }
      else if (fSafari)
      {
        fSafari3 = lVersion >= 3d;
        fSafari2 = lVersion >= 2d;
      }
      else if (fChrome)
      {
        fChrome2 = lVersion >= 2d;
      }
      else if (fKonqueror)
      {
        lbKonqueror2 = lVersion >= 2d;
        lbKonqueror3 = lVersion >= 3d;
      }
      else if (fNetscapeNav)
      {
        lbNetscape4 = lVersion >= 4d;
        lbNetscape407 = lVersion >= 4.07;
      }
      else if (fIceBrowser)
      {
        lbIceBrowser502 = lVersion >= 5.02;
      }
      else if (fNetscapeMoz)
      {
        // A substring test, so 7.01 and 7.02 also match. DetermineProductFeatures reads this to
        // withhold the context menu.
        fNetscapeMoz70x = fUserAgent.IndexOf("netscape/7.0") > -1;
      }

      // Each capability combines product flags with the version lower bounds computed above. A
      // product outside a list gets false.
      fReliableScripting = lbIEWin4 || fGecko || lbKonqueror2 || lbIEMac5 || fOperaPresto || fAppleWebKit;
      fSupportsJavaScript1_2 = lbIEWin4 || lbIEMac4 || fGecko || lbNetscape4 || lbOpera4 || fOperaPresto || lbIceBrowser502 || fKonqueror || fAppleWebKit;
      fSupportsClassName = lbIEWin4 || lbIEMac5 || fGecko || lbKonqueror2 || lbIceBrowser502 || lbNetscape4 || fOperaPresto || lbOpera4 || fAppleWebKit;
      // FireFox15 is only computed for Firefox, so other Gecko products get no table focus.
      fSupportsFocusOnTable = fIEWin5 || fFireFox15;
      // True for IE 5.5 up to 6.x on Windows.
      fNeedsPopupFix = lbIEWin55 && !fIEWin7;
      fSupportsInnerHTML = lbIEWin4 || lbIEMac5 || fGecko || lbKonqueror2 || lbIceBrowser502 || fOperaPresto || fAppleWebKit;
      fSupportsOverflowStyle = lbIEWin4 || fGecko || fOperaPresto || fAppleWebKit;
      fSupportsTooltip = lbIEWin4 || lbIEMac5 || fGecko || lbKonqueror2 || fOperaPresto || lbOpera4 || fAppleWebKit;
      fSupportsMultilineTooltip = lbIEWin4 || lbIEMac5;
      // Navigator is the only product that lacks this and style sheets.
      fDIVGoodContainer = !fNetscapeNav;
      fDIVSupportsStyleVisibility = lbIEWin4 || fGecko || lbOpera5 || lbKonqueror2 || lbIceBrowser502 || lbIEMac5 || fOperaPresto || fAppleWebKit;
      fTABLESupportsStyleWidth = lbIEWin4 || lbIEMac5 || fGecko || lbOpera5 || lbKonqueror2 || lbIceBrowser502 || fOperaPresto || fAppleWebKit;
      fSupportsStyleSheets = !fNetscapeNav;

      // Products outside these three cases keep the empty default.
      if (fIEWin5 || fGecko)
      {
        fOnKeyDownExtendedKeys = "UP DOWN LEFT RIGHT HOME END PAGEUP PAGEDOWN DELETE ENTER ESC HELP F1 F2 F3 F4 F5 F6 F7 F8 F9 F10 F11 F12";
      }
      else if (lbIEMac5)
      {
        fOnKeyDownExtendedKeys = "UP DOWN LEFT RIGHT";
      }
      else if (fOperaPresto)
      {
        fOnKeyDownExtendedKeys = "ENTER ESC";
      }

      fSupportsGetElementById = fIEWin5 || lbIEMac5 || fGecko || lbOpera5 || fKonqueror || fICab || fIceBrowser || fOperaPresto || fAppleWebKit;
      fSupportsDocument_All = lbIEWin4 || fICab || fOmniWeb || fIceBrowser || lbIEMac5 || fOperaPresto;
      fSupportsAttachEventOrAddEventListener = fIEWin5 || fGecko || fOperaPresto || fAppleWebKit;
      fSupportsPNGImages = fIEWin5 || fGecko || lbNetscape407 || lbIEMac5 || fOperaPresto || fAppleWebKit || lbOpera4;
      // Gecko build dates are yyyymmdd integers, so a plain >= orders them: 20020826 and later
      // pass.
      fSupportsSpinners = fIEWin5 || (fGecko && fGeckoVersionDate >= 20020826) || fOperaPresto || fAppleWebKit;
      fSupportsOnContextMenuEvent = fIEWin5 || fGecko;
      fSupportsDisabledOnImgAndSpan = lbIEWin55;
      fSupportsNativeValidators = fIEWin5 || lbIEMac5 || fGecko || fAppleWebKit || fOperaPresto;
      fSupportsFilterStyles = fIEWin5;
      // IE Mac 4 and later is excluded even when SupportsInnerHTML is true.
      fSupportsClientSideCreatesHTML = fSupportsInnerHTML && !lbIEMac4;
      if (fNetscapeNav)
      {
        // Only Netscape Navigator clears this. Nothing else in this class changes it.
        fUseClientIDB = false;
      }
      fSupportsXHTMLSyntax = fIEWin5 || fGecko || lbOpera6 || fOperaPresto || fAppleWebKit || lbIEMac5 || lbKonqueror3;
      fSupportsCallbacks = fIEWin5 || fGecko || fAppleWebKit;
      fSupportsHttpCompression = true;
      // Compression stays on for everything except IE for Windows below 7.
      if (fIEWin && !fIEWin7)
      {
        fSupportsHttpCompression = false;
      }

      // Opera 8.x gets inline-block. Opera 7 and 9 and later get inline-table.
      if (fOperaPresto)
      {
        if (fOpera8 && !fOpera9)
        {
          fMakeTableInlineUsingDisplayStyle = "inline-block";
        }
        else
        {
          fMakeTableInlineUsingDisplayStyle = "inline-table";
        }
      }
      else if (fAppleWebKit)
      {
        fMakeTableInlineUsingDisplayStyle = "inline-block";
      }
      else if (lbIEWin4 || lbIEMac5 || fGecko)
      {
        fMakeTableInlineUsingDisplayStyle = "inline";
      }
      else
      {
        // Empty for every product not listed above.
        fMakeTableInlineUsingDisplayStyle = "";
      }

      fSupportsDisplayInlineBlockStyle = fIEWin6 || fFireFox3 || fSafari3 || fChrome || fOperaPresto || lbKonqueror3;
      fSupportsDisplayTableStyle = fIEWin8 || fFireFox || fSafari3 || fChrome || fOperaPresto || lbKonqueror3;
      fSupportsDisplayInlineTableStyle = fIEWin8 || fFireFox3 || fSafari3 || fChrome || fOpera9;
      fSupportsDisplayListItemStyle = fIEWin6 || fFireFox || fSafari3 || fChrome || fOperaPresto || lbKonqueror3;
      fSupportsTableCellUsesStyleAlignment = fIEWin7 || fFireFox || fAppleWebKit || fOperaPresto || lbKonqueror3;

      // IE for Windows below 6 and WebKit agents that are neither Safari 2+ nor Chrome get an
      // empty value.
      if (fIEWin6 || fGecko || lbIEMac5 || fSafari2 || fChrome)
      {
        fMakeWhiteSpaceNoWrapValue = "nowrap";
      }
      else
      {
        fMakeWhiteSpaceNoWrapValue = "";
      }

      // IE 8 and later and Gecko shift by -3, WebKit by -1. Everything else keeps 0.
      if (fIEWin8 || fGecko)
      {
        fToggleButtonMarginLeftAdjustment = -3;
      }
      else if (fAppleWebKit)
      {
        fToggleButtonMarginLeftAdjustment = -1;
      }

      // Must run last, because it derives validators, popups and calendars from the capability
      // fields set above.
      DetermineProductFeatures();
    }

    /// <summary>
    /// Creates an object that describes IE 6 with its features,
    /// used when there is no request to evaluate.
    /// </summary>
    public TrueBrowser()
    {
      // Describes IE 6 without a platform. Windows, IEWin and IEWin6 stay false, UserAgent stays
      // empty, and the derived features are set directly instead of through
      // DetermineProductFeatures. Callbacks and the context menu event stay false.
      fIE = true;
      fVersion = new Version(6, 0);
      fReliableScripting = true;
      fSupportsJavaScript1_2 = true;
      fSupportsGetElementById = true;
      fSupportsDocument_All = true;
      fSupportsClassName = true;
      fSupportsFocusOnTable = true;
      fSupportsInnerHTML = true;
      fSupportsOverflowStyle = true;
      fSupportsTooltip = true;
      fSupportsMultilineTooltip = true;
      fSupportsPNGImages = true;
      fDIVSupportsStyleVisibility = true;
      fDIVGoodContainer = true;
      fTABLESupportsStyleWidth = true;
      fSupportsStyleSheets = true;
      fSupportsPopups = true;
      fSupportsClientSideValidators = true;
      fSupportsClientSideValidationSummary = true;
      fSupportsFieldStateControllers = true;
      fSupportsSpinners = true;
      fSupportsPopupCalendar = true;
      fSupportsCalendar = true;
      fSupportsContextMenu = true;
      fSupportsMonthYearPicker = true;
      fSupportsTimePicker = true;
      fSupportsNativeValidators = true;
      fSupportsFilterStyles = false;
    }

    /// <summary>
    /// Looks for pSearch in the User Agent. When found, sets pFlagB to true,
    /// reads the version number that follows into Version and returns true.
    /// </summary>
    /// <param name="pVersionOffset">The number of characters after pSearch where the version search begins.</param>
    public bool CheckIt(string pSearch, int pVersionOffset, ref bool pFlagB)
    {
      // Only the first occurrence of pSearch is read. pSearch must be lowercase because the stored
      // agent is.
      int lPos = fUserAgent.IndexOf(pSearch);
      if (lPos > -1)
      {
        pFlagB = true;
        string lsVersion = "";
        bool lbDone = false;
        bool lbInVersion = false;
        // Scanning starts pVersionOffset characters past the end of the match, which skips the
        // separator: with offset 1, "msie 6.0;" yields "6.0". Characters before the first digit or
        // dot are skipped, and the first other character after that ends the version.
        for (int i = lPos + pVersionOffset + pSearch.Length; !lbDone && i < fUserAgent.Length; i++)
        {
          char lChar = fUserAgent[i];
          // some products separate the version parts with underscores
          if (lbInVersion && lChar == '_')
          {
            // Underscores count only once the version has started, so "10_5_8" becomes "10.5.8".
            lChar = '.';
          }
          if (lChar == '.' || (lChar >= '0' && lChar <= '9'))
          {
            lsVersion += lChar;
            lbInVersion = true;
          }
          else if (lbInVersion)
          {
            lbDone = true;
          }
        }
        if (lsVersion != "")
        {
          // System.Version needs at least two parts, so "3" becomes "3.0".
          if (lsVersion.IndexOf(".") == -1)
          {
            lsVersion += ".0";
          }
          try
          {
            fVersion = new Version(lsVersion);
          }
          catch (Exception)
          {
            // Text such as "1..2", a trailing dot, more than four parts or a part too large for an
            // int fails to parse and falls back to 1.0. A match with no digits also gets 1.0.
            fVersion = new Version(1, 0);
          }
        }
        else
        {
          fVersion = new Version(1, 0);
        }
        // pFlagB is only ever set to true here. Version is overwritten on every match, so later
        // calls change it.
        return true;
      }
      return false;
    }

    /// <summary>
    /// Whether the User Agent contains pSearch. Updates Version from the text that follows it.
    /// </summary>
    public bool CheckBrowserType(string pSearch)
    {
      // The flag is discarded; callers get only the found result, and a match changes Version as a
      // side effect.
      bool lbFound = true;
      return CheckIt(pSearch.ToLower(), 1, ref lbFound);
    }

    /// <summary>
    /// Determines the features that depend on the other capability properties,
    /// such as validators, popups and calendars.
    /// </summary>
    public void DetermineProductFeatures()
    {
      // Certain plugin and component problems can cause unreliable scripting.
      // One example was MathMedia's MathPlayer. So this tests if the browser doesn't provide
      // consistent access to the DOM. Unfortunately, its also possible that one browser
      // will support getElementById and another won't, regardless of whether the two browsers are the same version
      // So the only way to make sure its reliable is to test it dynamically. However 
      // the Document collection is usually a good indicator.
      bool lbDOMModel = fReliableScripting && (fSupportsGetElementById || fSupportsDocument_All);

      // Every value from here down is overwritten on each run. An override of a derived property
      // is lost when any setter that calls this method runs afterwards.
      fSupportsClientSideValidators = lbDOMModel && fSupportsInnerHTML && fSupportsJavaScript1_2;
      fSupportsClientSideValidationSummary = fSupportsClientSideValidators && fDIVSupportsStyleVisibility;

      fSupportsFieldStateControllers = lbDOMModel && fSupportsJavaScript1_2;

      fSupportsKeyboardFiltering = lbDOMModel && fSupportsJavaScript1_2;
      fSupportsPopups = lbDOMModel && fDIVSupportsStyleVisibility && fDIVGoodContainer;
      fSupportsCalendar = lbDOMModel && fSupportsInnerHTML;
      // Netscape 7.0x keeps popups but loses the context menu.
      fSupportsContextMenu = fSupportsPopups && !fNetscapeMoz70x;
      fSupportsMonthYearPicker = lbDOMModel && fSupportsInnerHTML;
      fSupportsTimePicker = lbDOMModel && fSupportsInnerHTML;
      fSupportsPopupCalendar = fSupportsPopups && fSupportsCalendar;

      // Version equality includes build and revision, so only two-part 5.0 and 5.1 match. "msie
      // 5.01" parses to minor 1 and so counts as 5.1.
      if (fSupportsPopupCalendar && fIE && fWindows)
      {
        // IE 5.0 and 5.1 for Windows do not get the popup calendar.
        if (fVersion.CompareTo(new Version(5, 0)) == 0 || fVersion.CompareTo(new Version(5, 1)) == 0)
        {
          fSupportsPopupCalendar = false;
        }

      }
      // Not-less-than means Mac IE 5.2 itself is included, along with every later version.
      bool lbIEMacMore52or6 = fMac && fIE && ! (fVersion.CompareTo(new Version(5, 2)) < 0);

      // disable calendars for IEMac because its calendar function is taking over a month now with an incorrect date. Making them empty.
      if (lbIEMacMore52or6)
      {
        fSupportsCalendar = false;
        fSupportsPopupCalendar = false;
      }
    }

    #endregion
  }
}
