using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.Resources;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using System.Drawing.Design;
 
using GarlaNia.DES;


namespace GarlaNia.DES {
public abstract partial class BaseCalendar : BasePopupPanel, IPostBackEventHandler, IRenderAtDesignTime, IExpandedPropertiesEditor, IMouseOverEffect, IClientSideCreatesHTML, ICallbackEventHandler {

	/// <summary>
	/// Alternative to NextMonthButtonToolTip used to lookup from resources, database or files using the key defined here.
  /// String must be stored in the String Lookup System Group: DateTime
	/// </summary>
	[DefaultValue(""),NotifyParentProperty(true)]
	[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 36)]
	[Category("Header - Month Navigation")]
  [Description("Alternative to NextMonthButtonToolTip used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
  [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
  public virtual string NextMonthButtonToolTipLookupID {
		get { return fNextMonthButtonToolTipLookupID; }
	  // Unlike the text and tool tip setters, the lookup ID is stored untrimmed and null is
	  // accepted.
	  set { fNextMonthButtonToolTipLookupID = value; }
	}
	public virtual string GetLookedUpNextMonthButtonToolTip() {
		// The looked-up tool tip is computed once and cached in fLookedupNextMonthButtonToolTip.
		// Later changes to NextMonthButtonToolTipLookupID or NextMonthButtonToolTip are not
		// reflected once the cache holds a non-null value. If StringIDLookup returns null, the
		// lookup is tried again on the next call.
		if (fLookedupNextMonthButtonToolTip == null)
			fLookedupNextMonthButtonToolTip = StringLookup.StringIDLookup(NextMonthButtonToolTipLookupID, NextMonthButtonToolTip, 
				StringLookup.StringLookupGroup.DateTime);
		return fLookedupNextMonthButtonToolTip;
	}
	#region  Header - Month Navigation

  /// <summary>
  /// The text shown for the Previous Month Button. PrevMonthCommandName will replace the token {0}.
  /// </summary>
  /// <remarks>Validations are not triggered by these commands.</remarks>
	[DefaultValue("&lt;")]
	[NotifyParentProperty(true)]
	[Category("Header - Month Navigation")]
	[Localizable(true)]
  [Description("The text shown for the Previous Month Button. PrevMonthCommandName will replace the token {0}.")]
  [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 50)]
  [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
  public string PrevMonthButtonText {
		get { return fPrevMonthButtonText; }
	  // The value must not be null, because Trim is called on it. Leading and trailing whitespace
	  // is removed, so " &lt; " is stored as "&lt;".
	  set { fPrevMonthButtonText = value.Trim(); }
	}
	[Obsolete("New property name: PrevMonthButtonText. This name still works for SET but not for GET.")]
	[DefaultValue("")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public string xPrevMonthButtonText {
		// This getter always returns "", which equals its DefaultValue. A designer therefore sees
		// the default and does not write the old name back into markup, while the setter still
		// forwards old markup to PrevMonthButtonText.
		get { return ""; }
		// Forwarding through the new property means the value is trimmed and must not be null, the
		// same as when PrevMonthButtonText is set directly.
		set { this.PrevMonthButtonText = value; }
	}

	/// <summary>
	/// Alternative to PrevMonthButtonText used to lookup from resources, database or files using the key defined here.
  /// String must be stored in the String Lookup System Group: DateTime
	/// </summary>
	[DefaultValue(""),NotifyParentProperty(true)]
	[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 51)]
	[Category("Header - Month Navigation")]
  [Description("Alternative to PrevMonthButtonText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
  [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
  public virtual string PrevMonthButtonTextLookupID {
		get { return fPrevMonthButtonTextLookupID; }
	  // Stored as given, with no trim, so null is allowed here.
	  set { fPrevMonthButtonTextLookupID = value; }
	}
	public virtual string GetLookedUpPrevMonthButtonText() {
		// The result is cached after the first non-null lookup. NextMonthButtonText and the lookup
		// ID are read only while the cache is null, so set them before the first call.
		// PrevMonthButtonText is passed as the second argument to StringIDLookup, and its trimmed
		// value is what is read here.
		if (fLookedupPrevMonthButtonText == null)
			fLookedupPrevMonthButtonText = StringLookup.StringIDLookup(PrevMonthButtonTextLookupID, PrevMonthButtonText, 
				StringLookup.StringLookupGroup.DateTime);
		return fLookedupPrevMonthButtonText;
	}

  /// <summary>
  /// The text shown for the Next Month Button. NextMonthCommandName will replace the token {0}
  /// </summary>
  /// <remarks>Validations are not triggered by these commands.</remarks>
	[DefaultValue("&gt;")]
	[NotifyParentProperty(true)]
	[Category("Header - Month Navigation")]
	[Localizable(true)]
  [Description("The text shown for the Next Month Button. NextMonthCommandName will replace the token {0}.")]
  [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 55)]
	public string NextMonthButtonText {
		get { return fNextMonthButtonText; }
	  // The value must not be null, because Trim is called on it. Surrounding spaces are dropped
	  // before storage.
	  set { fNextMonthButtonText = value.Trim(); }
	}
	[Obsolete("New property name: NextMonthButtonText. This name still works for SET but not for GET.")]
	[DefaultValue("")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public string xNextMonthButtonText {
		get { return ""; }
		set { this.NextMonthButtonText = value; }
	}

	/// <summary>
	/// Alternative to NextMonthButtonText used to lookup from resources, database or files using the key defined here.
  /// String must be stored in the String Lookup System Group: DateTime
	/// </summary>
	[DefaultValue(""),NotifyParentProperty(true)]
	[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 56)]
	[Category("Header - Month Navigation")]
  [Description("Alternative to NextMonthButtonText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
  [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
  public virtual string NextMonthButtonTextLookupID {
		get { return fNextMonthButtonTextLookupID; }
	  // Stored as given, with no trim, so null is allowed here.
	  set { fNextMonthButtonTextLookupID = value; }
	}
	public virtual string GetLookedUpNextMonthButtonText() {
		// Cached the same way as the other lookups: computed on first use, then reused until the
		// cache field is reset to null. NextMonthButtonText is passed as the second argument.
		if (fLookedupNextMonthButtonText == null)
			fLookedupNextMonthButtonText = StringLookup.StringIDLookup(NextMonthButtonTextLookupID, NextMonthButtonText,
				StringLookup.StringLookupGroup.DateTime);
		return fLookedupNextMonthButtonText;
	}

  /// <summary>
  /// The Cascading Style Sheet name that is applied to the Previous and Next Month Buttons in the header.
  /// The default "DES_CalMonthButton" is in Calendar.css.
  /// </summary>
	[DefaultValue("DES_CalMonthButton")]
	[NotifyParentProperty(true)]
	[Category("Header - Month Navigation")]
  [Description("The Cascading Style Sheet name that is applied to the Previous and Next Month Buttons in the header. The default \"DES_CalMonthButton\" is in Calendar.css.")]
  [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 60)]
  public string IncrementalButtonCssClass {
		get { return fIncrementalButtonCssClass; }
	  // The value must not be null, because Trim is called on it.
	  set { fIncrementalButtonCssClass = value.Trim(); }
	}
	[Obsolete("New property name: IncrementalButtonCssClass. This name still works for SET but not for GET.")]
	[DefaultValue("")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]  public string xIncrementalButtonCSSClass {
		// Always returns "", matching the DefaultValue, so the old name is never persisted;
		// setting it forwards to IncrementalButtonCssClass.
		get { return ""; }
		set { this.IncrementalButtonCssClass = value; }
	}
	[DefaultValue("")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Obsolete("This property is ignored. Replaced by additional functionality associated with the IncrementalButtonCssClass property, which defaults to \"DES_CalMonthButton\" in the file Calendar.css. Create another class of the same name + \"Pressed\" for the pressed effect and the same name + \"MouseOver\" for the mouseover effect.")]
	[Browsable(false)]
	public string xIncrementalButtonPressedCSSClass {
		// Always returns "", matching the DefaultValue.
		get { return ""; }
		// Assigned values are discarded; nothing is stored or forwarded.
		set {			 }
	}
  
  /// <summary>
  /// Adds and positions the Jump Back and Jump Forward Buttons in the header. 
  /// </summary>
  [DefaultValue(HeaderButtonHorzPlacement.None)]
	[NotifyParentProperty(true)]
	[Category("Header - Month Navigation")]
	[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
  [Description("Adds and positions the Jump Back and Jump Forward Buttons in the header. ")]
  
  public HeaderButtonHorzPlacement JumpButtonHorzPlacement {
		// Unlike HelpButtonHorzPlacement, every value is stored as given here, including Surround.
		get { return fJumpButtonHorzPlacement; }
	  set { fJumpButtonHorzPlacement = value; }
	}
	[Obsolete("New property name: JumpButtonHorzPlacement. This name still works for SET but not for GET.")]
	[DefaultValue(HeaderButtonHorzPlacement.None)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public HeaderButtonHorzPlacement xJumpButtonHorzPlacement {
		// Always returns None, which equals the DefaultValue, so a designer does not re-serialize
		// this old name.
		get { return HeaderButtonHorzPlacement.None; }
		set { this.JumpButtonHorzPlacement = value; }
	}

  /// <summary>
  /// Positions the Jump Back and Jump Forward Buttons in the header relative to the month and year label, either above, below or on the same row.
  /// </summary>
  [DefaultValue(HeaderButtonVertPlacement.NextToMonth)]
	[NotifyParentProperty(true)]
	[Category("Header - Month Navigation")]
	[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 105)]
  [Description("Positions the Jump Back and Jump Forward Buttons in the header relative to the month and year label, either above, below or on the same row.")]
  public HeaderButtonVertPlacement JumpButtonVertPlacement {
		get { return fJumpButtonVertPlacement; }
	  set { fJumpButtonVertPlacement = value; }
	}
	[Obsolete("New property name: JumpButtonVertPlacement. This name still works for SET but not for GET.")]
	[DefaultValue(HeaderButtonVertPlacement.NextToMonth)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public HeaderButtonVertPlacement xJumpButtonVertPlacement {
		// Always returns NextToMonth, which equals the DefaultValue, so the old name is not
		// written back.
		get { return HeaderButtonVertPlacement.NextToMonth; }
		set { this.JumpButtonVertPlacement = value; }
	}

  /// <summary>
  /// A Url to an image for the Jump Back Button. This overrides JumpBackButtonText.
  /// </summary>
  /// <remarks>Accepts Web Resource URLs.</remarks>
  [UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx")]
	[DefaultValue("{APPEARANCE}/Date And Time/LeftCmd2_3DBlue.GIF")]
	[NotifyParentProperty(true)]
	[Editor(typeof(CalendarImagePickerTypeEditor), typeof(UITypeEditor))]
	[Category("Header - Month Navigation")]
	[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 110)]
	[Description("A Url to an image for the Jump Back Button. Overrides JumpBackButtonText. See documentation for setting up Pressed and MouseOver effects.")]
	public string JumpBackButtonImageUrl {
		get { return fJumpBackButtonImageUrl; }
	  // The value must not be null, because Trim is called on it.
	  set { fJumpBackButtonImageUrl = value.Trim(); }
	}
	[Obsolete("New property name: JumpBackButtonImageUrl. This name still works for SET but not for GET.")]
	[DefaultValue("")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public string xJumpBackButtonImageUrl {
		// Always returns "", matching the DefaultValue; the setter forwards to
		// JumpBackButtonImageUrl.
		get { return ""; }
		set { this.JumpBackButtonImageUrl = value; }
	}

  /// <summary>
  /// A Url to an image for the Jump Forward Button. This overrides JumpForwardButtonText.
  /// </summary>
  /// <remarks>Accepts Web Resource URLs.</remarks>
  [UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx")]
	[DefaultValue("{APPEARANCE}/Date And Time/RightCmd2_3DBlue.GIF")]
	[NotifyParentProperty(true)]
	[Editor(typeof(CalendarImagePickerTypeEditor), typeof(UITypeEditor))]
	[Category("Header - Month Navigation")]
	[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 115)]
	[Description("A Url to an image for the Jump Forward Button. Overrides JumpForwardButtonText. See documentation for setting up Pressed and MouseOver effects.")]
	public string JumpForwardButtonImageUrl {
		get { return fJumpForwardButtonImageUrl; }
	  // The value must not be null, because Trim is called on it.
	  set { fJumpForwardButtonImageUrl = value.Trim(); }
	}
	[Obsolete("New property name: JumpForwardButtonImageUrl. This name still works for SET but not for GET.")]
	[DefaultValue("")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public string xJumpForwardButtonImageUrl {
		// Always returns "", matching the DefaultValue; the setter forwards to
		// JumpForwardButtonImageUrl.
		get { return ""; }
		set { this.JumpForwardButtonImageUrl = value; }
	}
  /// <summary>
  /// A tool tip for the Jump Back Button. JumpBackCommandName will replace the token {0}.
  /// </summary>
	[DefaultValue("{0}")]
	[Localizable(true)]
	[Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
	[NotifyParentProperty(true)]
	[Category("Header - Month Navigation")]
	[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 120)]
	[Description("A tool tip for the Jump Back Button. JumpBackCommandName will replace the token {0}.")]
	public string JumpBackButtonToolTip {
		get { return fJumpBackButtonToolTip; }
	  // The value must not be null, because Trim is called on it. A value made only of spaces
	  // becomes "".
	  set { fJumpBackButtonToolTip = value.Trim(); }
	}
	[Obsolete("New property name: JumpBackButtonToolTip. This name still works for SET but not for GET.")]
	[DefaultValue("")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public string xJumpBackButtonToolTip {
		// Always returns "", matching the DefaultValue, so the old name stays out of markup.
		get { return ""; }
		set { this.JumpBackButtonToolTip = value; }
	}
	/// <summary>
	/// Alternative to JumpBackButtonToolTip used to lookup from resources, database or files using the key defined here.
  /// String must be stored in the String Lookup System Group: DateTime
	/// </summary>
	[DefaultValue(""), NotifyParentProperty(true)]
	[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 121)]
	[Category("Header - Month Navigation")]
  [Description("Alternative to JumpBackButtonToolTip used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
  [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
  public virtual string JumpBackButtonToolTipLookupID {
		get { return fJumpBackButtonToolTipLookupID; }
	  // Stored untrimmed.
	  set { fJumpBackButtonToolTipLookupID = value; }
	}
	public virtual string GetLookedUpJumpBackButtonToolTip() {
		// Cached on the first non-null result. JumpBackButtonToolTip defaults to "{0}", and that
		// value, token included, is what is passed into the lookup.
		if (fLookedupJumpBackButtonToolTip == null)
			fLookedupJumpBackButtonToolTip = StringLookup.StringIDLookup(JumpBackButtonToolTipLookupID, JumpBackButtonToolTip,
				StringLookup.StringLookupGroup.DateTime);
		return fLookedupJumpBackButtonToolTip;
	}

  /// <summary>
  /// A tool tip for the Jump Forward Button. JumpForwardCommandName will replace the token {0}.
  /// </summary>
	[DefaultValue("{0}")]
	[Localizable(true)]
	[Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
	[NotifyParentProperty(true)]
	[Category("Header - Month Navigation")]
	[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 125)]
	[Description("A tool tip for the Jump Forward Button. JumpForwardCommandName will replace the token {0}.")]
	public string JumpForwardButtonToolTip {
		get { return fJumpForwardButtonToolTip; }
	  // The value must not be null, because Trim is called on it.
	  set { fJumpForwardButtonToolTip = value.Trim(); }
	}
	[Obsolete("New property name: JumpForwardButtonToolTip. This name still works for SET but not for GET.")]
	[DefaultValue("")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public string xJumpForwardButtonToolTip {
		// Always returns "", matching the DefaultValue.
		get { return ""; }
		set { this.JumpForwardButtonToolTip = value; }
	}
	/// <summary>
	/// Alternative to JumpForwardButtonToolTip used to lookup from resources, database or files using the key defined here.
  /// String must be stored in the String Lookup System Group: DateTime
	/// </summary>
	[DefaultValue(""), NotifyParentProperty(true)]
	[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 126)]
	[Category("Header - Month Navigation")]
  [Description("Alternative to JumpForwardButtonToolTip used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
  [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
  public virtual string JumpForwardButtonToolTipLookupID {
		get { return fJumpForwardButtonToolTipLookupID; }
	  // Stored untrimmed.
	  set { fJumpForwardButtonToolTipLookupID = value; }
	}
	public virtual string GetLookedUpJumpForwardButtonToolTip() {
		// Cached on the first non-null result. JumpForwardButtonToolTip is passed as the second
		// argument and defaults to "{0}".
		if (fLookedupJumpForwardButtonToolTip == null)
			fLookedupJumpForwardButtonToolTip = StringLookup.StringIDLookup(JumpForwardButtonToolTipLookupID, JumpForwardButtonToolTip,
				StringLookup.StringLookupGroup.DateTime);
		return fLookedupJumpForwardButtonToolTip;
	}
  /// <summary>
  /// The text shown for the Jump Back Button. JumpBackCommandName will replace the token {0}.
  /// </summary>
	[DefaultValue("&lt;&lt;")]
	[Localizable(true)]
	[Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
	[NotifyParentProperty(true)]
	[Category("Header - Month Navigation")]
	[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 130)]
	[Description("The text shown for the Jump Back Button. JumpBackCommandName will replace the token {0}.")]
	public string JumpBackButtonText {
		get { return fJumpBackButtonText; }
	  // The value must not be null, because Trim is called on it.
	  set { fJumpBackButtonText = value.Trim(); }
	}
	[Obsolete("New property name: JumpBackButtonText. This name still works for SET but not for GET.")]
	[DefaultValue("")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public string xJumpBackButtonText {
		// Always returns "", matching the DefaultValue.
		get { return ""; }
		set { this.JumpBackButtonText = value; }
	}
	/// <summary>
	/// Alternative to JumpBackButtonText used to lookup from resources, database or files using the key defined here.
  /// String must be stored in the String Lookup System Group: DateTime
	/// </summary>
	[DefaultValue(""), NotifyParentProperty(true)]
	[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 131)]
	[Category("Header - Month Navigation")]
  [Description("Alternative to JumpBackButtonText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
  [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
  public virtual string JumpBackButtonTextLookupID {
		get { return fJumpBackButtonTextLookupID; }
	  // Stored untrimmed.
	  set { fJumpBackButtonTextLookupID = value; }
	}
	public virtual string GetLookedUpJumpBackButtonText() {
		// Cached on the first non-null result. Changing JumpBackButtonText afterwards has no
		// effect on this method's return value.
		if (fLookedupJumpBackButtonText == null)
			fLookedupJumpBackButtonText = StringLookup.StringIDLookup(JumpBackButtonTextLookupID,JumpBackButtonText, StringLookup.StringLookupGroup.DateTime);
		return fLookedupJumpBackButtonText;
	}
  /// <summary>
  /// The text shown for the Jump Forward Button. JumpForwardCommandName will replace the token {0}.
  /// </summary>
	[DefaultValue("&gt;&gt;")]
	[Localizable(true)]
	[Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
	[NotifyParentProperty(true)]
	[Category("Header - Month Navigation")]
	[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 135)]
	[Description("The text shown for the Jump Forward Button. JumpForwardCommandName will replace the token {0}.")]
	public string JumpForwardButtonText {
		get { return fJumpForwardButtonText; }
	  // The value must not be null, because Trim is called on it.
	  set { fJumpForwardButtonText = value.Trim(); }
	}
	[Obsolete("New property name: JumpForwardButtonText. This name still works for SET but not for GET.")]
	[DefaultValue("")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public string xJumpForwardButtonText {
		// Always returns "", matching the DefaultValue.
		get { return ""; }
		set { this.JumpForwardButtonText = value; }
	}
	/// <summary>
	/// Alternative to JumpForwardButtonText used to lookup from resources, database or files using the key defined here.
  /// String must be stored in the String Lookup System Group: DateTime
	/// </summary>
	[DefaultValue(""), NotifyParentProperty(true)]
	[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 136)]
	[Category("Header - Month Navigation")]
  [Description("Alternative to JumpForwardButtonText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
  [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
  public virtual string JumpForwardButtonTextLookupID {
		get { return fJumpForwardButtonTextLookupID; }
	  // Stored untrimmed.
	  set { fJumpForwardButtonTextLookupID = value; }
	}
	public virtual string GetLookedUpJumpForwardButtonText() {
		// Cached on the first non-null result. The braces here are the only difference from the
		// sibling lookup methods; the behavior is the same.
		if (fLookedupJumpForwardButtonText == null) {
			fLookedupJumpForwardButtonText = StringLookup.StringIDLookup(JumpForwardButtonTextLookupID, JumpForwardButtonText,
				StringLookup.StringLookupGroup.DateTime);
		}
		return fLookedupJumpForwardButtonText;
	}

  /// <summary>
  /// The Cascading Style Sheet name that is applied to the Jump Back and Jump Forward Buttons in the header.
  /// The default "DES_CalYearButton" is in Calendar.css.
  /// </summary>
	[DefaultValue("DES_CalYearButton")]
	[NotifyParentProperty(true)]
	[Category("Header - Month Navigation")]
	[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 140)]
	[Description("The Cascading Style Sheet name that is applied to the Jump Back and Jump Forward Buttons in the header. The default \"DES_CalYearButton\" is in Calendar.css.")]
  [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
  public string JumpButtonCssClass {
		get {	return fJumpButtonCssClass;	}
	  // The value must not be null, because Trim is called on it.
	  set { fJumpButtonCssClass = value.Trim(); }
	}
	[Obsolete("New property name: JumpButtonCssClass. This name still works for SET but not for GET.")]
	[DefaultValue("")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]  public string xJumpButtonCSSClass {
		// Always returns "", matching the DefaultValue; the setter forwards to JumpButtonCssClass.
		get { return ""; }
		set { this.JumpButtonCssClass = value; }
	}
	[DefaultValue("")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Obsolete("This property is ignored. Replaced by additional functionality associated with the IncrementalButtonCssClass property, which defaults to \"DES_CalYearButton\" in the file Calendar.css. Create another class of the same name + \"Pressed\" for the pressed effect and the same name + \"MouseOver\" for the mouseover effect.")]
	[Browsable(false)]
	public string xJumpButtonPressedCSSClass {
		// Always returns "", matching the DefaultValue.
		get { return ""; }
		// Assigned values are discarded; nothing is stored or forwarded.
		set {			 }
	}

  /// <summary>
  /// Determines a minimum width of cells that contain Buttons in the header. As a string, it can be any value compatible with the Unit
  /// structure such as "100px" or "5%".
  /// </summary>
	[DefaultValue("15px")]
	[NotifyParentProperty(true)]
	[Category("Header - Month Navigation")]
	[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 200)]
	[Description("Determines a minimum width of cells that contain Buttons in the header. As a string, it can be any value compatible with the Unit structure such as \"100px\" or \"5%\".")]
  [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
  public string HeaderButtonCellWidth {
		get { return fHeaderButtonCellWidth; }
	  // The value is stored as a trimmed string and is not parsed here, so " 15px " is stored as
	  // "15px" without checking that it is a valid Unit. The value must not be null.
	  set { fHeaderButtonCellWidth = value.Trim(); }
	}
	[Obsolete("New property name: HeaderButtonCellWidth. This name still works for SET but not for GET.")]
	[DefaultValue("")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public string xHeaderButtonCellWidth {
		// Always returns "", matching the DefaultValue.
		get { return ""; }
		set { this.HeaderButtonCellWidth = value; }
	}

  /// <summary>
  /// Determines the width between the left or right edge of the table and the nearest Button object to it. 
  /// As a string, it can be any value compatible with the Unit structure such as "100px" or "5%"
  /// </summary>
	[DefaultValue("3px")]
	[NotifyParentProperty(true)]
	[Category("Header - Month Navigation")]
	[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 210)]
	[Description("Determines the width between the left or right edge of the table and the nearest Button object to it. As a string, it can be any value compatible with the Unit structure such as \"100px\" or \"5%\".")]
  [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
  public string HeaderButtonInset {
		get { return fHeaderButtonInset; }
	  // Stored as a trimmed string and not parsed here. The value must not be null.
	  set { fHeaderButtonInset = value.Trim(); }
	}
	[Obsolete("New property name: HeaderButtonInset. This name still works for SET but not for GET.")]
	[DefaultValue("")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public string xHeaderButtonInset {
		// Always returns "", matching the DefaultValue.
		get { return ""; }
		set { this.HeaderButtonInset = value; }
	}

  /// <summary>
  /// Determines the width between paired Buttons: Previous and Next Month, the two Jump buttons.
  /// As a string, it can be any value compatible with the Unit structure such as "100px" or "5%"
  /// </summary>
	[DefaultValue("5px")]
	[NotifyParentProperty(true)]
	[Category("Header - Month Navigation")]
	[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 220)]
	[Description("Determines the width between paired Buttons: Previous and Next Month, Jump Back and Forward. As a string, it can be any value compatible with the Unit structure such as \"100px\" or \"5%\".")]
  [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
  public string HeaderButtonPairGap {
		get { return fHeaderButtonPairGap; }
	  // Stored as a trimmed string and not parsed here. The value must not be null.
	  set { fHeaderButtonPairGap = value.Trim(); }
	}
	[Obsolete("New property name: HeaderButtonPairGap. This name still works for SET but not for GET.")]
	[DefaultValue("")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public string xHeaderButtonPairGap {
		// Always returns "", matching the DefaultValue.
		get { return ""; }
		set { this.HeaderButtonPairGap = value; }
	}
	#endregion

	#region Header - Other Commands


  /// <summary>
  /// Adds and positions the Help Button to the header.
  /// </summary>
  [DefaultValue(HeaderButtonHorzPlacement.None)]
	[NotifyParentProperty(true)]
	[Category("Header - Other Commands")]
	[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0)]
	[Description("Adds and positions the Help Button to the header.")]
  public HeaderButtonHorzPlacement HelpButtonHorzPlacement {
		get { return fHelpButtonHorzPlacement; }
	  set { 
			// Surround is stored as Right, so the getter never returns Surround for the Help
			// button; every other placement, None included, is stored as given.
			if (value == HeaderButtonHorzPlacement.Surround) {
				fHelpButtonHorzPlacement = HeaderButtonHorzPlacement.Right;
			}
			else {
				fHelpButtonHorzPlacement = value; 
      }
		}
	}

	[Obsolete("New property name: HelpButtonHorzPlacement. This name still works for SET but not for GET.")]
	[DefaultValue(HeaderButtonHorzPlacement.None)]	
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public HeaderButtonHorzPlacement xHelpButtonHorzPlacement {
		// Always returns None, which equals the DefaultValue. The setter goes through
		// HelpButtonHorzPlacement, so Surround given under the old name is also stored as Right.
		get { return HeaderButtonHorzPlacement.None; }
		set { this.HelpButtonHorzPlacement = value; }
	}

  /// <summary>
  /// Positions the Help Button in the header relative to the month and year label, either above, below or on the same row.
  /// </summary>
  [DefaultValue(HeaderButtonVertPlacement.AboveMonth)]
	[NotifyParentProperty(true)]
	[Category("Header - Other Commands")]
	[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 5)]
	[Description("Positions the Help Button in the header relative to the month and year label, either above, below or on the same row.")]
  public HeaderButtonVertPlacement HelpButtonVertPlacement {
		get { return fHelpButtonVertPlacement; }
	  set { fHelpButtonVertPlacement = value; }
	}
	[Obsolete("New property name: HelpButtonVertPlacement. This name still works for SET but not for GET.")]
	[DefaultValue(HeaderButtonVertPlacement.AboveMonth)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public HeaderButtonVertPlacement xHelpButtonVertPlacement {
		// Always returns AboveMonth, which equals the DefaultValue, so the old name is not
		// re-serialized.
		get { return HeaderButtonVertPlacement.AboveMonth; }
	  set {
			// Forwards to the new property, which stores the value unchanged.
			HelpButtonVertPlacement = value;
		}
	}

	#endregion

  }
}
