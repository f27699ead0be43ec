namespace GarlaNia.DES
{
	using System;
	using System.Web.UI;
	using System.Text;
	using System.Security.Principal;
	using System.Collections.Specialized;
	using System.Globalization;
	using System.Web.SessionState;
	using System.Web.UI.Design;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using Design = System.Drawing.Design;
	using System.Runtime.CompilerServices;
	using System.ComponentModel;

	/// <summary>
	/// Serves as the base for the DateAndTimeTextBoxes family of controls.
	/// </summary>
	public abstract class BaseDateAndTimeTextBoxes : BaseDataTypeTextBox
	{
		#region Instance Fields

		protected bool fEnableContextMenu = true;
		protected bool fAutoPopupOnFocus;

		protected BasePopupToggle fPopupControl;
		protected WebControl fExtraControl;
		protected PlaceHolder fHelpCommandButton;
		protected BaseDateAndTimeTextBoxesContextMenu fContextMenu;

		protected bool fShowHelpButton;
		protected string fHelpCommandName = "Help";
		protected string fHelpCommandNameLookupID = "";
		private string fHelpCommandKeys = "? /"; // space separated list of keys, no case sensitivity, only single character keystrokes
		protected string fHelpCommandKeysLookupID = "";
		protected string fHelpButtonCssClass = "DES_DATHelpButton";
		protected string fHelpButtonText = "?";
		protected string fHelpButtonTextLookupID = "";
		protected string fHelpButtonImageUrl = "{APPEARANCE}/Shared/HelpCmd.GIF";
		protected string fHelpButtonToolTip = "{0} - show commands";
		protected string fHelpButtonToolTipLookupID = "";
		protected System.Web.UI.WebControls.ImageAlign fHelpButtonImageAlign = ImageAlign.Middle;
		protected bool fHelpPopupOnMouseOver = false;
		protected int fHelpPopupOnMouseOverDelay = -1;


		protected string fLookedupHelpCommandName;
		protected string fLookedupHelpCommandKeys;
		protected string fLookedupHelpButtonText;
		protected string fLookedupHelpButtonToolTip;

		protected bool fEnableKeystrokeCommands = true;

		protected bool fReadOnlyAllowsEdits;

		#region Parser Properties and Events

		/// <summary>
		/// A Server Parser event that occurs when the user enters text. This allows you to process it yourself, extending the parsing we do.
		/// </summary>
		[
			Category("Editing"),
			Description("Extends parsing of the textbox.")
		]
		public event DateTimeServerParserEventHandler ServerParser
		{
			[MethodImpl(MethodImplOptions.Synchronized)]add { fDateTimeServerParserEvent += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]remove { fDateTimeServerParserEvent -= value; }
		}
		protected string fClientParserFunctionName = "";
		protected string fOtherCharactersForParser = "";

		// Events
		private DateTimeServerParserEventHandler fDateTimeServerParserEvent;
		#endregion

		// OnChangeFunctionName support
		protected bool fCommandsFireOnChangeFunction;

		private AutoHintStyle fAutoHintStyle = AutoHintStyle.Default;
		private bool fAutoHint = true;
		private bool fAutoHintAppendsToHint = true;
		protected string fAutoHintEntryPattern = "";
		protected string fAutoHintEntryPatternLookupID = "";
		protected string fAutoHintCommandHeader = "{NEWLINE}Shortcut keys:{NEWLINE}";
		protected string fAutoHintCommandHeaderLookupID = "";
		protected string fAutoHintCommandPattern = "[{0}] for {1}. ";
		protected string fAutoHintCommandPatternLookupID = "";
		protected string fLookedupAutoHintEntryPattern;
		protected string fLookedupAutoHintCommandHeader;
		protected string fLookedupAutoHintCommandPattern;

		protected bool fAutoValueWhenBlank;



		private bool fSmartColumns = true;
		protected ContainerMode fContainerMode = ContainerMode.Auto;

		/// <summary>
		/// Set when a ServerEvent is attached. It saves the date that the submitted textbox produced, for usage in an event that is
		/// exceuted later in the ASP.NET pipeline.
		/// </summary>
		protected DateTime fLastDateTime = DateTime.MinValue;
		#endregion


		/// <summary>
		/// Returns the default value for ValueWhenBlank when AutoValueWhenBlank is true.
		/// </summary>
		/// <returns></returns>
		public abstract string GetValueWhenBlankPattern();

		/// <summary>
		/// Returns the name of the icon shown in the Expanded Properties editor.
		/// </summary>
		/// <returns></returns>
		protected abstract string GetExpandedPropertiesIconName();

		/// <summary>
		/// Adds each command and its keystroke to the hint text.
		/// </summary>
		/// <param name="pCommands"></param>
		protected abstract void AddCommandsToHint(StringBuilder pCommands);

		/// <summary>
		/// Returns the date and time currently held by the textbox.
		/// </summary>
		/// <returns></returns>
		protected abstract DateTime GetDateTime();


		#region OrderedPropertyTabRules Support Properties

		[
		Category("Control ID"),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 0)
		]
		public override string ID
		{
			get { return base.ID; }
			set {
				base.ID = value;
				// Child IDs follow the textbox ID with the suffixes "_CM" and "_PU", the same ones
				// CreateRemainingChildControls assigns.
				if (fContextMenu != null)
					fContextMenu.ID = ID + "_CM";
				if (fPopupControl != null)
					fPopupControl.ID = ID + "_PU";
			}
		}
		#endregion // OrderedPropertyTabRules Support Properties

		#region Mouse and Button Properties
		/// <summary>
		/// When true, it automatically popups the PopupPanel when the textbox receives focus. It is only active when it has its own popup panel.
		/// </summary>
		[DefaultValue(false)]
		public virtual bool AutoPopupOnFocus
		{
			get { return fAutoPopupOnFocus; }
			set {fAutoPopupOnFocus = value; }
		}
		[Obsolete("New property name: AutoPopupOnFocus. This name still works for SET but not for GET.")]
		[DefaultValue(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public bool xAutoPopupOnFocusB
		{
			get { return false; }
			set { AutoPopupOnFocus = value; }
		}

		/// <summary>
		/// When true, running on a Javascript enabled browser, a right click of the text box shows
		/// a popup menu with commands to edit the text box. You can setup keyboard accelerators for commands.
		/// Running on a non-javascript enabled browser, the menu is shown.
		/// </summary>
		[Category("Context Menu")]
		[Description("Determines if a right click on the text box will popup a context menu that offers the commands of this control.")]
		[DefaultValue(true)]
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0)]
		public virtual bool EnableContextMenu
		{
			get { return fEnableContextMenu; }
			set { fEnableContextMenu = value; }
		}
		[Obsolete("New property name: EnableContextMenu. This name still works for SET but not for GET.")]
		[DefaultValue(true)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool xEnableContextMenuB
		{
			get { return true; }
			set { EnableContextMenu = value; }
		}
		/// <summary>
		/// The control used to display the context menu.
		/// </summary>
		[MergableProperty(false)]
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[NotifyParentProperty(true)]
		[Editor(typeof(ExpandedPropertiesEditorTypeEditor), typeof(Design.UITypeEditor))]
		[TypeConverter(typeof(PropertyGridTypeConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Context Menu")]
		[Description("The context menu for the TextBox and the menu for Help button.")]
		public BaseDateAndTimeTextBoxesContextMenu ContextMenu
		{
			get {
				EnsureChildControls();
				return fContextMenu;
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[Obsolete("New property name: ContextMenu. This name still works except in ASP.NET Declarative Syntax.")]

		public BaseDateAndTimeTextBoxesContextMenu xContextMenu
		{ get { return ContextMenu; } }


		/// <summary>
		/// When true and running on a Javascript enabled browser, will surround the input textbox and its associated buttons in special HTML
		/// tags to assist in placement and automatic readjusting when the spinners do not fit on the line.
		/// </summary>
		[Category("Layout")]
		[Description("When the textbox has a calendar or help button, this encloses the control in a span or table tag to assist in positioning and avoiding wrapping the spinners to the next line.")]
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
		[DefaultValue(ContainerMode.Auto)]
		public virtual ContainerMode ContainerMode
		{
			get { return fContainerMode; }
			set { fContainerMode = value; }
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[Obsolete("New property name  ContainerMode. This name still works to SET but not to GET.")]
		[DefaultValue(ContainerMode.Auto)]
		public ContainerMode xContainerMode
		{
			get { return ContainerMode.Auto; }
			set { ContainerMode = value; }
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[Obsolete("New property name  ContainerMode. This name still works to SET but not to GET.")]
		[DefaultValue(true)]
		public bool xAutoAbsPositionModeB
		{
			get { return true; }
			set { ContainerMode = (value ? ContainerMode.Auto : ContainerMode.None); }
		}

		#region Help Button
		/// <summary>
		/// When true, it shows the Help Command button enabling the user to see a list of
		/// commands and shortcut keys. Clicking it pops up a menu or scrolls down to the boilerplate help area on a postback, depending on browser support.
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0)]
		[Category("Help Button")]
		[Description("Adds the Help command button.")]
		[DefaultValue(false)]
		public virtual bool ShowHelpButton
		{
			get { return fShowHelpButton; }
			set { fShowHelpButton = value; }
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[Obsolete("New property name: ShowHelpButton. This name still works for SET but not for GET.")]
		[DefaultValue(false)]
		public bool xShowHelpButton
		{
			get { return false; }
			set { ShowHelpButton = value; }
		}

		/// <summary>
		/// Name of the Help command.
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)]
		[Category("Help Button")]
		[Description("The name for the Help command. It will replace the token {0} in HelpButtonText and HelpButtonToolTip.")]
		[Editor(typeof(StringTypeEditor), typeof(Design.UITypeEditor))]
		[DefaultValue("Help")]
		[Localizable(true)]
		public virtual string HelpCommandName
		{
			get { return fHelpCommandName; }
			set { fHelpCommandName = value.Trim(); }
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[Obsolete("New property name: HelpCommandName. This name still works for SET but not for GET.")]
		[DefaultValue("")]
		public string xHelpCommandName
		{
			get { return ""; }
			set { HelpCommandName = value; }
		}

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 11)]
		[Category("Help Button")]
		[NotifyParentProperty(true)]
		[Editor(typeof(StringTypeEditor), typeof(Design.UITypeEditor))]
		[DefaultValue("")]
		[Description("Alternative to HelpCommandName used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
		public virtual string HelpCommandNameLookupID
		{
			get { return fHelpCommandNameLookupID; }
			set { fHelpCommandNameLookupID = value; }
		}
		public virtual string GetLookedUpHelpCommandName()
		{
			// Each lookup is cached on first use; changing the property or its LookupID afterwards
			// has no effect until the cache field is reset to null.
			if (fLookedupHelpCommandName == null)
				fLookedupHelpCommandName = StringLookup.StringIDLookup(HelpCommandNameLookupID,
					HelpCommandName, StringLookup.StringLookupGroup.DateTime);
			return fLookedupHelpCommandName;
		}
		/// <summary>
		///  HelpCommandKeys - Use a space separated list of keystrokes
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20)]
		[Category("Help Button")]
		[Description("One or more keystrokes that will invoke the Help command. Separate each key with spaces. Aside from letters, use these terms: ENTER, ESC, SPACE, PAGEUP, PAGEDOWN, HOME, END, F1..F12, DELETE.")]
		[Editor(typeof(StringTypeEditor), typeof(Design.UITypeEditor))]
		[DefaultValue("? /")]
		[Localizable(true)]
		public virtual string HelpCommandKeys
		{
			get {
				return fHelpCommandKeys;
			}
			set {
				// Keys are stored trimmed and upper-cased, which is what makes them
				// case-insensitive.
				fHelpCommandKeys = value.Trim().ToUpper();
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[Obsolete("New property name: HelpCommandKeys. This name still works for SET but not for GET.")]
		[DefaultValue("")]
		public string xHelpCommandKeys
		{
			get { return ""; }
			set { HelpCommandKeys = value; }
		}
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 21)]
		[Category("Help Button")]
		[NotifyParentProperty(true)]
		[Editor(typeof(StringTypeEditor), typeof(Design.UITypeEditor))]
		[DefaultValue("")]
		[Description("Alternative to HelpCommandKeys used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
		public virtual string HelpCommandKeysLookupID
		{
			get { return fHelpCommandKeysLookupID; }
			set { fHelpCommandKeysLookupID = value; }
		}
		public virtual string GetLookedUpHelpCommandKeys()
		{
			if (fLookedupHelpCommandKeys == null)
				fLookedupHelpCommandKeys = StringLookup.StringIDLookup(HelpCommandKeysLookupID,
					HelpCommandKeys, StringLookup.StringLookupGroup.DateTime);
			return fLookedupHelpCommandKeys;
		}


		/// <summary>
		/// CSS class to use with the Help button. If omitted, the button uses the button's default format, which runs inline.
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 100)]
		[Category("Help Button")]
		[Description("A Cascading Style Sheet name that is applied to the Help command button.")]
		[Editor(typeof(StringTypeEditor), typeof(Design.UITypeEditor))]
		[DefaultValue("DES_DATHelpButton")]
		public virtual string HelpButtonCssClass
		{
			get { return fHelpButtonCssClass; }
			set { fHelpButtonCssClass = value.Trim(); }
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[Obsolete("New property name: HelpButtonCssClass. This name still works for SET but not for GET.")]
		[DefaultValue("")]
		public string xHelpButtonCSSClass
		{
			get { return ""; }
			set { HelpButtonCssClass = value; }
		}
		[Obsolete("This property is ignored. Replaced by additional functionality associated with the HelpButtonCssClass property, which defaults to \"DES_DATHelpButton\" in the file DateAndTimeTextBoxes.css. Create another class of the same name + \"Pressed\" for the pressed effect and the same name + \"MouseOver\" for the mouseover effect.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DefaultValue("")]
		public string xHelpButtonPressedCSSClass
		{
			get { return ""; }
			set { }
		}
		/// <summary>
		/// The text to display as the Help command button's face when browser does not support images.
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 200)]
		[Category("Help Button")]
		[Description("The text shown for the Help command. The token {0} will be replaced by HelpCommandName.")]
		[Editor(typeof(StringTypeEditor), typeof(Design.UITypeEditor))]
		[DefaultValue("?")]
		[Localizable(true)]
		public virtual string HelpButtonText
		{
			get { return fHelpButtonText; }
			set { fHelpButtonText = value.Trim(); }
		}
		[Obsolete("New property name: HelpButtonText. This name still works for SET but not for GET.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DefaultValue("")]
		public string xHelpButtonText
		{
			get { return ""; }
			set { HelpButtonText = value; }
		}
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 201)]
		[Category("Help Button")]
		[NotifyParentProperty(true)]
		[Editor(typeof(StringTypeEditor), typeof(Design.UITypeEditor))]
		[DefaultValue("")]
		[Description("Alternative to HelpButtonText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
		public virtual string HelpButtonTextLookupID
		{
			get { return fHelpButtonTextLookupID; }
			set { fHelpButtonTextLookupID = value; }
		}
		public virtual string GetLookedUpHelpButtonText()
		{
			if (fLookedupHelpButtonText == null)
				fLookedupHelpButtonText = StringLookup.StringIDLookup(HelpButtonTextLookupID,
					HelpButtonText, StringLookup.StringLookupGroup.DateTime);
			return fLookedupHelpButtonText;
		}
		/// <summary>
		/// When the browser supports it, the help command will use this image instead of text in HelpButtonText.
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 210)]
		[Category("Help Button")]
		[Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(Design.UITypeEditor))]
		[UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx")]
		[Description("A Url to an image for the Help Command. Overrides HelpButtonText.")]
		[DefaultValue(@"{APPEARANCE}/Shared/HelpCmd.GIF")]
		public virtual string HelpButtonImageUrl
		{
			get { return fHelpButtonImageUrl; }
			set { fHelpButtonImageUrl = value.Trim(); }
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[Obsolete("New property name: HelpButtonImageUrl. This name still works for SET but not for GET.")]
		[DefaultValue("")]
		public string xHelpButtonImageUrl
		{
			get { return ""; }
			set { HelpButtonImageUrl = value; }
		}


		/// <summary>
		/// Sets the tooltip of the command button
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 220)]
		[Category("Help Button")]
		[Editor(typeof(StringTypeEditor), typeof(Design.UITypeEditor))]
		[DefaultValue("{0} - show commands")]
		[Description("A tool tip for the Help command. The token {0} will be replaced by HelpCommandName.")]
		[Localizable(true)]
		public virtual string HelpButtonToolTip
		{
			get { return fHelpButtonToolTip; }
			set { fHelpButtonToolTip = value.Trim(); }
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[Obsolete("New property name: HelpButtonToolTip. This name still works for SET but not for GET.")]
		[DefaultValue("")]
		public string xHelpButtonToolTip
		{
			get { return ""; }
			set { HelpButtonToolTip = value; }
		}
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 221)]
		[Category("Help Button")]
		[NotifyParentProperty(true)]
		[Editor(typeof(StringTypeEditor), typeof(Design.UITypeEditor))]
		[DefaultValue("")]
		[Description("Alternative to HelpButtonToolTip used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
		public virtual string HelpButtonToolTipLookupID
		{
			get { return fHelpButtonToolTipLookupID; }
			set { fHelpButtonToolTipLookupID = value; }
		}
		public virtual string GetLookedUpHelpButtonToolTip()
		{
			if (fLookedupHelpButtonToolTip == null)
				fLookedupHelpButtonToolTip = StringLookup.StringIDLookup(HelpButtonToolTipLookupID,
					HelpButtonToolTip, StringLookup.StringLookupGroup.DateTime);
			return fLookedupHelpButtonToolTip;
		}

		/// <summary>
		/// Specifies the alignment for the help button.
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 230)]
		[Category("Help Button")]
		[Description("The alignment of the Help command button when it is an image.")]
		[DefaultValue(ImageAlign.Middle)]
		public virtual System.Web.UI.WebControls.ImageAlign HelpButtonImageAlign
		{
			get { return fHelpButtonImageAlign; }
			set { fHelpButtonImageAlign = value; }
		}
		[Obsolete("New property name: HelpButtonImageAlign. This name still works for SET but not for GET.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DefaultValue(ImageAlign.Middle)]
		public ImageAlign xHelpButtonImageAlign
		{
			get { return ImageAlign.Middle; }
			set { HelpButtonImageAlign = value; }
		}

		/// <summary>
		/// When the user moves the mouse over the help button, it pops up the menu. 
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 400)]
		[Category("Help Button")]
		[Description("When true, if the user moves the mouse over the toggle button, it will popup after a delay defined in HelpPopupOnMouseOverDelay.")]
		[DefaultValue(false)]
		public virtual bool HelpPopupOnMouseOver
		{
			get { return fHelpPopupOnMouseOver; }
			set { fHelpPopupOnMouseOver = value; }
		}
		[Obsolete("New property name: HelpPopupOnMouseOver. This name still works for SET but not for GET.")]
		[DefaultValue(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public bool xHelpPopupOnMouseOverB
		{
			get { return false; }
			set { HelpPopupOnMouseOver = value; }
		}
		/// <summary>
		/// When PopupOnMouseOver is true, defines the time delay for the toggle control to popup. 
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 410)]
		[Category("Help Button")]
		[Description("When HelpPopupOnMouseOver is true, this is the time delay between when the mouse moves over the toggle until it pops up. If 0, it pops up immediately. Value is in milliseconds.")]
		[DefaultValue(-1)]
		public virtual int HelpPopupOnMouseOverDelay
		{
			get { return fHelpPopupOnMouseOverDelay; }
			set
			{
				// -1 means the global default; anything lower is rejected.
				if (value < -1)
					throw new ArgumentException("HelpPopupOnMouseOverDelay must be -1 or higher. -1 means use Global default.");
				fHelpPopupOnMouseOverDelay = value;
			}
		}
		[Obsolete("New property name: HelpPopupOnMouseOverDelay. This name still works for SET but not for GET.")]
		[DefaultValue(0)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public int xHelpPopupOnMouseOverDelay
		{
			get { return 0; }
			set { HelpPopupOnMouseOverDelay = value; }
		}
		#endregion Help Button

		#region Keystrokes
		/// <summary>
		/// If true, keyboard commands can be processed.
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 1000)]
		[Category("Commands")]
		[Description("Determines if keystroke commands are supported.")]
		[DefaultValue(true)]
		public virtual bool EnableKeystrokeCommands
		{
			get { return fEnableKeystrokeCommands; }
			set { fEnableKeystrokeCommands = value; }
		}
		#endregion Keystrokes

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)]
		[Category("Editing")]
		[Description("If you set ReadOnlyAllowsEdits to true, the textbox will be readonly but commands and the PopupCalendar can edit.")]
		public override bool ReadOnly
		{
			get { return base.ReadOnly; }
			set { base.ReadOnly = value; }
		}

		/// <summary>
		/// Determines how this textbox can change its value beyond postbacks. When true,
		/// it enables new command logic such as the up and down arrow or m or h key on
		/// the keyboard or the PopupCalendar control. When false, those features are
		/// only enabled when ReadOnly is false.
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20)]
		[Category("Editing")]
		[Description("When the textbox is ReadOnly, this allows the user to use any of the following to edit the value: Popup controls and any command.")]
		[DefaultValue(false)]
		public virtual bool ReadOnlyAllowsEdits
		{
			get { return fReadOnlyAllowsEdits; }
			set { fReadOnlyAllowsEdits = value; }
		}
		[Obsolete("New property name  ReadOnlyAllowsEdits. This name still works for SET but not for GET.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DefaultValue(false)]
		public virtual bool xReadOnlyAllowsPopupCalendarB
		{
			get { return false; }
			set { ReadOnlyAllowsEdits = value; }
		}

		[Obsolete("New property name  ReadOnlyAllowsEdits. This name still works for SET but not for GET.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DefaultValue(false)]
		public virtual bool xReadOnlyAllowsEditsB
		{
			get { return false; }
			set { ReadOnlyAllowsEdits = value; }
		}
		#endregion

		#region Parser Properties and Events
		/// <summary>
		/// A Client Parser that extends the text box to parse date and time values in a
		/// format of your own choice. You supply the name of one of your own javascript functions.
		/// When this is used, you should provide a list of other allowable  characters in OtherCharactersForParser
		/// since those will be filtered out and not go to your function. 
		/// When this is blank, you will use the NumberBox and the internal parser.
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 1000)]
		[Category("Editing")]
		[Description("Extend the text box parser with your own client-side parser. Allows you to handle unusual text formats and special codes.")]
		[DefaultValue("")]
		[Editor(typeof(StringTypeEditor), typeof(Design.UITypeEditor))]
		public virtual string ClientParserFunctionName
		{
			get { return fClientParserFunctionName; }
			set { fClientParserFunctionName = value.Trim(); }
		}
		[Obsolete("New property name: ClientParserFunctionName. This name still works for SET but not for GET.")]
		[DefaultValue("")]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual string xClientParserFunctionName
		{
			get { return ""; }
			set { 
			if (value != ClientParserFunctionName)
				{
					ClientParserFunctionName = value;
					// Drops the cached converter so it is rebuilt for the new parser.
					fDESTypeConverter = null;
				}
			}
		}
		/// <summary>
		/// A list of characters that are permitted in addition to the automatic setting. Useful for your own code,
		/// such as a code "%" for percent of week  or "!" for previous month. 
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 1010)]
		[Category("Editing")]
		[Description("Provides a list of characters permitted in addition to those automatically supported by the keyboard filtering. Only used when ClientParserFunctionName is established.")]
		[DefaultValue("")]
		[Editor(typeof(StringTypeEditor), typeof(Design.UITypeEditor))]
		[Localizable(true)]
		public virtual string OtherCharactersForParser
		{
			get { return fOtherCharactersForParser; }
			set { fOtherCharactersForParser = value; }
		}
		[Obsolete("New property name: OtherCharactersForParser. This name still works for SET but not for GET.")]
		[DefaultValue("")]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual string xClientParserFilter
		{
			get { return ""; }
			set { OtherCharactersForParser = value; }
		}

		#endregion

		#region new Text Overrides

		/// <summary>
		/// Text is the displayed content. To get the the Date/DateTime 
		/// object repreesnting this date, use GetValue.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Bindable(false)]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value.Trim();
			}
		}

		#endregion // new Text Overrides


		#region OnChangeFunction support
		/// <summary>
		/// Ancient API
		/// </summary>
		[Obsolete("New property name: OnChangeFunctionName. This name still works for SET but not for GET.")]
		[DefaultValue("")]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string xOnChangeFunctionName
		{
			get { return ""; }
			set { OnChangeFunctionName = value; }
		}
		[Obsolete("New property name: OnChangeFunctionAlways. This name still works for SET but not for GET.")]
		[DefaultValue(false)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool xOnChangeFunctionAlwaysB
		{
			get { return false; }
			set { OnChangeFunctionAlways = value; }
		}
		/// <summary>
		/// When true, it will fire the OnChangeFunction if the command changed the value of the text box.
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 420)]
		[Category("Editing")]
		[Description("When OnChangeFunctionName is setup, this determines if edit commands fire your onchange function.")]
		[DefaultValue(false)]
		public virtual bool CommandsFireOnChangeFunction
		{
			get { return fCommandsFireOnChangeFunction; }
			set { fCommandsFireOnChangeFunction = value; }
		}
		#endregion


		#region AutoHint
		/// <summary>
		/// When true, the hint system will update the Hint text with a more specific description, producing "kiosk" or legacy Desktop
		/// application style behavior.
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)]
		[Category("Hint")]
		[Description("Allows the control to build the Hint system's text with the date format and keystrokes.")]
		[DefaultValue(true)]
		public virtual bool AutoHint
		{
			get { return fAutoHint; }
			set { fAutoHint = value; }
		}
		/// <summary>
		/// Determines the auto hinting user interface to use with the Hint system.
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20)]
		[Category("Hint")]
		[Description("When using AutoHint, it determines the user interface. AutoHint can display its text using a tooltip, PopupView, or whatever this control's HintFormatter determines.")]
		[DefaultValue(AutoHintStyle.Default)]
		public virtual AutoHintStyle AutoHintStyle
		{
			get { return fAutoHintStyle; }
			set { fAutoHintStyle = value; }
		}
		/// <summary>
		/// When the Hint properties have values, it merges that with the AutoHint's output. The effect is to have content followed by
		/// keep information.
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 55)]
		[Category("Hint")]
		[Description("When using AutoHint, the standard Hint property will be merged with the autohint's text when this is true. If the standard Hint and HintLookupID are blank, it falls back to using the ToolTip text. If that is also blank, this property has no effect.")]
		[DefaultValue(true)]
		public virtual bool AutoHintAppendsToHint
		{
			get { return fAutoHintAppendsToHint; }
			set { fAutoHintAppendsToHint = value; }
		}

		[Obsolete("New property name: AutoHint. This name still works for SET but not for GET.")]
		[DefaultValue(true)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool xAutoToolTipB
		{
			get { return true; }
			set { AutoHint = value; }
		}
		/// <summary>
		/// When AutoHint is true, this describes the pattern of data entry for the user.
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 60)]
		[Category("Hint")]
		[Description("When AutoHint is true, this describes the data entry pattern expected, such as y/m/d or H:m:s. It replaces the token {0} with the current culture's date or time pattern.")]
		[Editor(typeof(StringTypeEditor), typeof(Design.UITypeEditor))]
		[Localizable(true)]
		public virtual string AutoHintEntryPattern
		{
			get { return fAutoHintEntryPattern; }
			set { fAutoHintEntryPattern = value; }
		}
		[Obsolete("This property is ignored. Replaced by the AutoHintEntryPattern property which takes only the text defining the entry pattern. The command keys part is handled by AutoHintCommandHeader and AutoHintCommandPattern.")]
		[DefaultValue("")]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string xAutoToolTipMainPattern
		{
			get { return ""; }
			set { }
		}
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 61)]
		[Category("Hint")]
		[NotifyParentProperty(true)]
		[Editor(typeof(StringTypeEditor), typeof(Design.UITypeEditor))]
		[DefaultValue("")]
		[Description("Alternative to AutoHintEntryPattern used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
		public virtual string AutoHintEntryPatternLookupID
		{
			get { return fAutoHintEntryPatternLookupID; }
			set { fAutoHintEntryPatternLookupID = value; }
		}
		public virtual string GetLookedUpAutoHintEntryPattern()
		{
			if (fLookedupAutoHintEntryPattern == null)
				fLookedupAutoHintEntryPattern = StringLookup.StringIDLookup(AutoHintEntryPatternLookupID,
					AutoHintEntryPattern, StringLookup.StringLookupGroup.DateTime);
			return fLookedupAutoHintEntryPattern;
		}

		/// <summary>
		/// When AutoHint is true, this marks the beginning of the list of commands and shortcut keys.
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 70)]
		[Category("Hint")]
		[Description("When AutoHint is true, this is used as a title or separator before listing the commands and their keystrokes. The token {NEWLINE} is supported.")]
		[Editor(typeof(StringTypeEditor), typeof(Design.UITypeEditor))]
		[DefaultValue("{NEWLINE}Shortcut keys:{NEWLINE}")]
		[Localizable(true)]
		public virtual string AutoHintCommandHeader
		{
			get { return fAutoHintCommandHeader; }
			set { fAutoHintCommandHeader = value.Trim(); }
		}
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 71)]
		[Category("Hint")]
		[NotifyParentProperty(true)]
		[Editor(typeof(StringTypeEditor), typeof(Design.UITypeEditor))]
		[DefaultValue("")]
		[Description("Alternative to AutoHintCommandHeader used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
		public virtual string AutoHintCommandHeaderLookupID
		{
			get { return fAutoHintCommandHeaderLookupID; }
			set { fAutoHintCommandHeaderLookupID = value; }
		}
		public virtual string GetLookedUpAutoHintCommandHeader()
		{
			if (fLookedupAutoHintCommandHeader == null)
				fLookedupAutoHintCommandHeader = StringLookup.StringIDLookup(AutoHintCommandHeaderLookupID,
					AutoHintCommandHeader, StringLookup.StringLookupGroup.DateTime);
			return fLookedupAutoHintCommandHeader;
		}
		/// <summary>
		/// Describes how each command will appear in the list.
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 70)]
		[Category("Hint")]
		[Description("When AutoHint is true, this is added to the hint for each command with an associated keystroke to educate the user about available keystrokes. Use the token {0} for the keystroke and {1} for the command name.")]
		[Editor(typeof(StringTypeEditor), typeof(Design.UITypeEditor))]
		[DefaultValue("[{0}] for {1}. ")]
		[Localizable(true)]
		public virtual string AutoHintCommandPattern
		{
			get { return fAutoHintCommandPattern; }
			// {2} is removed because the pattern is filled with only {0} (the key) and {1} (the
			// command name).
			set { fAutoHintCommandPattern = value.Replace("{2}", ""); }
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[Obsolete("New property name: AutoHintCommandPattern. This name still works for SET but not for GET.")]
		[DefaultValue("")]
		public string xAutoToolTipCommandPattern
		{
			get { return ""; }
			set { AutoHintCommandPattern = value; }
		}
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 71)]
		[Category("Hint")]
		[NotifyParentProperty(true)]
		[Editor(typeof(StringTypeEditor), typeof(Design.UITypeEditor))]
		[DefaultValue("")]
		[Description("Alternative to AutoHintCommandPattern used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
		public virtual string AutoHintCommandPatternLookupID
		{
			get { return fAutoHintCommandPatternLookupID; }
			set { fAutoHintCommandPatternLookupID = value; }
		}
		public virtual string GetLookedUpAutoHintCommandPattern()
		{
			if (fLookedupAutoHintCommandPattern == null)
				fLookedupAutoHintCommandPattern = StringLookup.StringIDLookup(AutoHintCommandPatternLookupID,
					AutoHintCommandPattern, StringLookup.StringLookupGroup.DateTime);
			return fLookedupAutoHintCommandPattern;
		}			
		#endregion

		#region Obsolete
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[Obsolete("New property name InStatusBar. This name still works for SET but not for GET.")]
		[DefaultValue(false)]
		public bool xToolTipInStatusB
		{
			get { return false; }
			set { LocalHintFormatter.InStatusBar = value; }
		}

		[Obsolete("Replaced by the InAJAXUpdate property. This method sets InAJAXUpdate to true.")]
		public void RegisterForAJAX()
		{
			InAJAXUpdate = true;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[Obsolete("Replaced by the PreLoadedForAJAX property. This method sets PreLoadedForAJAX.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool RegisteredForAJAX
		{
			get { return PreLoadedForAJAX; }
			set { PreLoadedForAJAX = value; }
		}

		[Obsolete("No longer used for licensing. See the Installing Licenses section of the Installation Guide.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DefaultValue("")]
		public virtual string xLicensing
		{
			get { return ""; }
			set { }
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Obsolete("Replaced by GarlaNia.DES.Globals.Page.CultureInfo.DateTimeFormat. You can GET its value but not SET it. If you are setting it, use GarlaNia.DES.Globals.Page.CultureInfo.DateTimeFormat instead.")]
		public DateTimeFormatInfo xDateTimeFormatInfo
		{
			get { return Globals.Page.CultureInfo.DateTimeFormat; }
			set { }
		}

		[Obsolete("Replaced by the GarlaNia.DES.Globals.Page.Browser property. This name still works.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public TrueBrowser xTrueBrowser
		{
			get { return Globals.Page.Browser; }
		}

		[Obsolete("New property name: AutoPostBack. This name still works for SET but not for GET.")]
		[DefaultValue(false)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool xAutoPostBackB
		{
			get { return false; }
			set { AutoPostBack = value; }
		}
		#endregion Obsolete



		#region Value When Blank
		/// <summary>
		/// When true, the AutoValueWhenBlank property is used when the textbox is submitted with a blank value.
		/// This property default appropriately given the current Format.
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 5)]
		[Category("Value When Blank")]
		[Description("Sets the ValueWhenBlank property based on the current date or time format.")]
		[DefaultValue(false)]
		public virtual bool AutoValueWhenBlank
		{
			get { return fAutoValueWhenBlank; }
			set { fAutoValueWhenBlank = value; }
		}
		#endregion




		#region Columns
		/// <summary>
		/// When true, the Columns property is set automatically based on the format.
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 200)]
		[Category("Appearance")]
		[Description("Determines if the Columns property is set automatically based on the current format or you specify it in the Columns property.")]
		[DefaultValue(true)]
		public virtual bool SmartColumns
		{
			get { return fSmartColumns; }
			set { fSmartColumns = value; }
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[Obsolete("New property name: SmartColumns. This name still works for SET but not for GET.")]
		[DefaultValue(true)]
		public bool xSmartColumnsB
		{
			get { return true; }
			// Resets Columns to 0 so the automatic width is used when SmartColumns is turned on
			// through this old name.
			set { SmartColumns = value; if (value) Columns = 0; }
		}
		/// <summary>
		/// Determines the visible width of the textbox. If 0, the columns is automatically set based on the
		/// current format. If SmartColumns is true, this property is a Get only.
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 210)]
		[Category("Appearance")]
		[Description("When SmartColumns is true, this is automatically calculated from the current format.")]
		[DefaultValue(0)]
		public override int Columns
		{
			get { return base.Columns; }
			set {
				if (value != Columns)
				{
					base.Columns = value;
					// Setting Columns by hand turns SmartColumns off, and 0 turns it back on; when
					// the value is unchanged nothing happens, so SmartColumns is left as it was.
					SmartColumns = (value == 0);
				}
			}
		}
		#endregion

		#region MaxLength
		/// <summary>
		/// Determines the maximum characters the textbox can take. Automatically determined by the format.
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 300)]
		[Category("Appearance")]
		[Description("Automatically set unless using ClientParserFunctionName.")]
		public override int MaxLength
		{
			get{return base.MaxLength;}
			set{base.MaxLength = value;}
		}
		#endregion


		/// <summary>
		/// CreateChildControls - instantiate the popup control.
		/// </summary>
		protected override void CreateChildControls()
		{
			// Existing controls are kept, so CreateChildControls can run more than once without
			// replacing them.
			if (this.fPopupControl == null)
				this.fPopupControl = this.CreatePopupControl();
			if (this.fExtraControl == null)
				this.fExtraControl = this.CreateExtraControl();
			this.CreateContextMenu();
			this.CreateHelpCommandButton();
		}

		/// <summary>
		/// Adds the CreateChildControls to the interior control collection.
		/// </summary>
		protected override void CreateRemainingChildControls()
		{
			base.CreateRemainingChildControls ();
			if (this.fPopupControl != null)
			{
				this.fPopupControl.ID = ID + "_PU";
				this.Controls.Add(this.fPopupControl);
			}
			if (this.fExtraControl != null)
			{
				this.fExtraControl.ID = ID + "_EX";
				this.Controls.Add(this.fExtraControl);
			}
			if (this.fContextMenu != null)
			{
				this.fContextMenu.ID = ID + "_CM";
				this.Controls.Add(this.fContextMenu);
			}
			// The help button placeholder gets no ID; the button itself is named with the "_Help"
			// suffix when it is set up.
			if (this.fHelpCommandButton != null)
				this.Controls.Add(this.fHelpCommandButton);
		}

		protected override void ApplyPropertiesToControls()
		{
			if (fPopupControl != null)
			{
				this.fPopupControl.EnableViewState = false;
				// At design time the popup is shown regardless of Visible and script support, so
				// the designer can show it.
				if (fInDesignModeB)
					this.fPopupControl.Visible = ShowPopupControl() && CmdsCanEdit();
				else
					this.fPopupControl.Visible = Visible && ShowPopupControl() && CmdsCanEdit() && CanOutputClientSideScripts();
				// Enabled is set only for a visible popup; it matches CmdsCanEdit, which is
				// already true whenever the popup is visible.
				if (this.fPopupControl.Visible)
					this.fPopupControl.Enabled = CmdsCanEdit();
			}
			base.ApplyPropertiesToControls();

			// Runs after the base properties are applied, so the format-based MaxLength and
			// Columns override what the base set.
			SetupMaxLengthAndColumns();
			SetupHelpCommand();

			// Fills ValueWhenBlank only when it is blank, so a value the user set is never
			// replaced.
			if (!fInDesignModeB && AutoValueWhenBlank && ValueWhenBlank.Length == 0)
				ValueWhenBlank = GetValueWhenBlankPattern();
		}

		/// <summary>
		/// Overriden so you can filter out keystokes.
		/// </summary>
		/// <returns></returns>
		protected override string GetKeyFilter()
		{
			// Digits are always allowed; OtherCharactersForParser is added for custom client
			// parsers.
			return "1234567890" + OtherCharactersForParser;
		}

		#region public methods

		/// <summary>
		/// Returns the value of the text. You should cast it to Date or DateTime
		/// object.
		/// </summary>
		public override object GetValue()
		{
			// Whitespace-only text counts as blank and gives null, not a converted date.
			string lText = this.Text.Trim();
			if (lText.Length > 0)
				return DESTypeConverter.ConvertFrom(lText);
			else
				return null;
		}

		/// <summary>
		/// Invoke the users ServerParser Event
		/// </summary>
		/// <param name="pText">Text from the textbox</param>
		/// <returns>A Date or DateTime object</returns>
		public DateTime OnServerParser(string pText)
		{
			// fLastDateTime is the date restored from view state under "LD"; it is given to the
			// handler as the previous date. With no handler DateTime.MinValue is returned.
			if (fDateTimeServerParserEvent != null)
				return fDateTimeServerParserEvent(this, pText, fLastDateTime);
			return DateTime.MinValue;
		}

		#endregion

		#region protected methods
		/// <summary>
		/// Returns true if the context menu is supported on the browser.
		/// </summary>
		/// <returns></returns>
		private bool SupportsContextMenu()
		{
			return SupportsClientSideScripts() && this.fDESPage.Browser.SupportsContextMenu && ProductLicensing.InteractivePagesFound;
		}
		/// <summary>
		/// Determines if cmds should edit the textbox.
		/// </summary>
		/// <returns></returns>
		public virtual bool CmdsCanEdit()
		{
			// A disabled box never accepts commands; a read-only one accepts them only when
			// ReadOnlyAllowsEdits is set.
			return (Enabled && (!ReadOnly || ReadOnlyAllowsEdits));
		}
		#endregion protected methods

		#region AddParsedSubObject
		protected override void AddParsedSubObject(Object pObject)
		{
			if (pObject is BaseDateAndTimeTextBoxesContextMenu)
			{
				// The first parsed context menu is kept; a later one only has its ID set on the
				// kept menu, and any other sub-object is ignored.
				if (this.fContextMenu == null)
					this.fContextMenu = (BaseDateAndTimeTextBoxesContextMenu)pObject;
				this.fContextMenu.ID = ID + "_CM";
			}
		}
		#endregion

		#region Overriden AJAX methods
		/// <summary>
		/// Overriden to protect against editing not allowed but still allow
		/// us to find the values and validate them, necessary when you have
		/// input controls.
		/// </summary>
		/// <param name="pPostDataKey"></param>
		/// <param name="pPostCollection"></param>
		/// <returns></returns>
		protected override bool LoadPostData(string pPostDataKey, NameValueCollection pPostCollection)
		{
			// Clears ReadOnly just for the base post-data load when ReadOnlyAllowsEdits is set, so
			// a value changed by a command or popup on a read-only box is still taken from the
			// post; the finally block always restores the saved ReadOnly, even if the base call
			// throws.
			bool lSavedReadOnly = ReadOnly;
			try
			{
				if (ReadOnly && ReadOnlyAllowsEdits)
					ReadOnly = false;
				return base.LoadPostData (pPostDataKey, pPostCollection);
			}
			finally
			{
				ReadOnly = lSavedReadOnly;
			}
		}


		protected internal override void CheckModuleLicense()
		{
			fDESPage.RequiresDateAndTimeControls();
		}
		protected override void SetupStyleSheetFiles(StyleSheetManager pStyleSheetManager)
		{
			pStyleSheetManager.Include(StyleSheetFiles.DateAndTime);
		}

		#region AJAX: Preload, render at design time


		protected override void SetupOtherScripts(AJAXManager pAJAXManager)
		{
			base.SetupOtherScripts (pAJAXManager);
			SetupContextMenu();
		}


		protected override void SetupPreLoadForAJAX()
		{
			base.SetupPreLoadForAJAX();
			if (ShowPopupControl())
			{
				// The popup's inner controls must exist before its panel is registered as a shared
				// control.
				fPopupControl.EnsureChildControls_Internal(); // let the popup load interior controls too.
				BasePopupPanel.GetSharedControl((BasePopupPanel)fPopupControl.PopupPanel);
			}
			if (EnableContextMenu)
			{
				BasePopupPanel.GetSharedControl(fContextMenu);
				SetupContextMenu();
			}
			// script work is done in OnPreRender when you use UpdatePanels.
			// must only do this when there is an update panel.
		}
		public override void PreLoadForAJAX()
		{
			base.PreLoadForAJAX ();
			if (AutoHint && ProductLicensing.InteractivePagesFound)
				AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.Hints);
		}

		protected override void RunWithoutScripts()
		{
			// Without scripts the context menu and the extra control cannot work, so both are
			// hidden.
			this.fContextMenu.Visible = false;
			if (fExtraControl != null)
				fExtraControl.Visible = false;
		}
		#endregion
		#endregion Overriden AJAX methods

		#region PopupControl
		/// <summary>
		/// Returns the Popup Control, ready for use. A type conversion is needed.
		/// </summary>
		/// <returns></returns>
		public virtual BasePopupToggle GetPopupControl()
		{
			if (fPopupControl == null)
				fPopupControl = CreatePopupControl();
			return fPopupControl;
		}
		/// <summary>
		/// Determines if the PopupControl can be displayed. This information is necessary
		/// to know if the ID gets applied to it.
		/// </summary>
		/// <returns></returns>
		public virtual bool ShowPopupControl()
		{
			return false;
		}
		/// <summary>
		/// Returns the popup control as a BasePopupToggle so the base class can handle it
		/// However, the derived class must do a type cast.
		/// </summary>
		/// <returns></returns>
		protected virtual BasePopupToggle CreatePopupControl()
		{
			return null;
		}
		#endregion PopupControl

		#region ExtraControl

		protected virtual WebControl CreateExtraControl()
		{ return null; }

		#endregion ExtraControl


		#region design time support

		/// <summary>
		/// The textbox is enclosed when any of the popup, extra or help controls is visible.
		/// </summary>
		protected override bool TextBoxIsEnclosed(out ContainerMode pContainerMode)
		{
			// Any visible popup, extra control or help button encloses the textbox.
			bool lEnclosed = false;
			if (fPopupControl != null && fPopupControl.Visible)
				lEnclosed = true;
			else if (fExtraControl != null && fExtraControl.Visible)
				lEnclosed = true;
			else if (fHelpCommandButton != null && fHelpCommandButton.Visible)
				lEnclosed = true;
			pContainerMode = this.ContainerMode;
			return lEnclosed;
		}

		protected override void RenderAfterTextBox(HtmlTextWriter pWriter, string pMiddleTag, bool pInDesignMode)
		{
			if (fPopupControl != null && fPopupControl.Visible)
			{
				pWriter.Write(pMiddleTag);
				fPopupControl.RenderControl(pWriter);
			}
			if (fExtraControl != null && fExtraControl.Visible)
			{
				pWriter.Write(pMiddleTag);
				fExtraControl.RenderControl(pWriter);
			}
			if (fHelpCommandButton != null && fHelpCommandButton.Visible)
			{
				pWriter.Write(pMiddleTag);
				fHelpCommandButton.RenderControl(pWriter);
			}
		}
		protected override void RenderNonEnclosedControls(HtmlTextWriter pWriter, bool pInDesignMode)
		{
			if (!pInDesignMode && fContextMenu != null && fContextMenu.Visible)
				fContextMenu.RenderControl(pWriter);

		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void RenderAtDesignTime()
		{
			// This overridien method gives the textbox itself a chance to prepare for
			// design time rendering. It will call our RenderBasePopupToggle method
			// after it has set itself up. We place our Popup control here. I can't use
			// the RenderAfterTextBox because that isn't used by Calendar, which
			// doesn't have a containing group.
			EnsureChildControls();
			if (fPopupControl != null)
			{
				// Clears the popup's children so rendering at design time builds them again
				// instead of adding duplicates.
				fPopupControl.Controls.Clear();
				try
				{
					// fInDesignModeB is usually a copy of Page.DesignMode. However, to ensure
					// the PreLoad rendering is correct, I have to fake out the base class
					// so the ID values are set correctly.
					this.fPopupControl.fInDesignModeB = true;
					base.RenderAtDesignTime();
					fPopupControl.RenderAtDesignTime();
				}
				finally
				{
					this.fPopupControl.fInDesignModeB = false;
				}
			}
			else
				base.RenderAtDesignTime();
		}

		protected override void RenderForPreLoad(HtmlTextWriter pWriter)
		{
			// Renders the menu and the popup ahead of the base content for preloading.
			if (fContextMenu != null && fContextMenu.Visible)
				fContextMenu.RenderControl(pWriter);
			if (fPopupControl != null && fPopupControl.Visible)
				fPopupControl.RenderPopupControl(pWriter);
			base.RenderForPreLoad (pWriter);
		}

		#endregion


		#region HelpCommandButton
		protected virtual void CreateHelpCommandButton()
		{
			fHelpCommandButton = new PlaceHolder();
			fHelpCommandButton.Visible = false;
		}

		protected virtual void SetupHelpCommand()
		{
			// Shown only when the context menu can run, commands can edit and client scripts are
			// output, because the button works by opening that menu.
			if (ShowHelpButton && SupportsContextMenu() && CmdsCanEdit() && CanOutputClientSideScripts())
			{
				fHelpCommandButton.Visible = true;

				// Allows you to separate it from the textbox by a space.
				fHelpCommandButton.Controls.Add(new LiteralControl("&nbsp;"));

				System.Web.UI.WebControls.WebControl lButton = Globals.ApplyButtonProperties(this.fDESPage,
					this.CanOutputClientSideScripts(), this, fHelpCommandButton, HelpButtonCssClass,
					GetLookedUpHelpCommandName(), GetLookedUpHelpButtonText(), HelpButtonImageUrl,GetLookedUpHelpButtonToolTip(), 
					"_Help", HorizontalAlign.NotSet, "");

				if (lButton != null)
				{
					if (lButton is Image)
					{
						// Align is applied only when ApplyPropertiesToControls produced an image,
						// not a text button.
						System.Web.UI.WebControls.Image lImage = (System.Web.UI.WebControls.Image)lButton;
						lImage.ImageAlign = HelpButtonImageAlign;
						Globals.FixImageAlignProperty(lImage);
					}
					if (!fInDesignModeB)
						Globals.SetupPopupOnMouseOver(this, fContextMenu, lButton, HelpPopupOnMouseOver, HelpPopupOnMouseOverDelay);
				}
			}
		}
		#endregion HelpCommandButton

		#region Expanded Properties Parts
		public override ExpandedPropertiesEditorForm.ControlDescription
		GetExpandedPropertiesDescription()
		{
			EnsureChildControls();
			ExpandedPropertiesEditorForm.ControlDescription lDesc = new
				ExpandedPropertiesEditorForm.ControlDescription(
				GetType().Name, GetExpandedPropertiesIconName());
			if (fPopupControl != null)
				lDesc.AddChildProperty(GetPopupPropertyName(),fPopupControl);
			if (ProductLicensing.InteractivePagesFound)
				lDesc.AddChildProperty("ContextMenu", fContextMenu);
			return lDesc;
		}

		/// <summary>
		/// Returns the Property Name used for the Popup Control of this textbox. Use ""
		/// if ShowPopupControl() is false.
		/// </summary>
		/// <returns></returns>
		protected internal virtual string GetPopupPropertyName()
		{
			return "";
		}

		#endregion Expanded Properties Parts

		#region AutoToolTip
		/// <summary>
		/// Overloaded helper method creates the default tooltip based on the 
		/// NumericEntry and TimeSpan settings of the textbox. This tooltip is
		/// allowed to show even if the user's tooltip is in place by appending
		/// it to the front of the user's tooltip. However, if that is blank, 
		/// it will display the entire tooltip.
		/// </summary>
		public virtual void BuildDescriptionForHint(bool pToolTipOnly)
		{
			// Default is resolved to the global style and written back into the property, so later
			// calls see the resolved style rather than Default.
			if (AutoHintStyle == AutoHintStyle.Default)
				AutoHintStyle = Globals.DefaultAutoHintStyle;

			if (!pToolTipOnly)
				// sets up the HintFormatter that we need to use with this control.
				switch (AutoHintStyle)
				{
					case AutoHintStyle.None:
						return;		// nothing to do
					case AutoHintStyle.ToolTip:
						// The ToolTip style switches this call to the tooltip branch below; the
						// shared formatter is registered with every output turned off so the hint
						// system shows nothing of its own.
						pToolTipOnly = true;	// affects below
						HintFormatter lFormatterT = fDESPage.HintManager.SharedHintFormatters.GetByName("AUTOHINT_TOOLTIPONLY");
						if (lFormatterT == null)
						{
							lFormatterT = new HintFormatter("AUTOHINT_TOOLTIPONLY");
							lFormatterT.InToolTip = false;
							lFormatterT.InStatusBar = false;
							lFormatterT.DisplayMode = HintDisplayMode.None;
							fDESPage.HintManager.AddSharedHintFormatter(lFormatterT, false);
						}
						SharedHintFormatterName = "AUTOHINT_TOOLTIPONLY";
						break;
				case AutoHintStyle.PopupViewHint:
					
						HintFormatter lFormatterH = fDESPage.HintManager.SharedHintFormatters.GetByName("AUTOHINT_HINTONLY");
						if (lFormatterH == null)
						{
							lFormatterH = new HintFormatter("AUTOHINT_HINTONLY");
							lFormatterH.InToolTip = false;
							lFormatterH.InStatusBar = false;
							lFormatterH.DisplayMode = HintDisplayMode.Popup;
							lFormatterH.PopupViewName =  Globals.DefaultHintPopupViewName;
							fDESPage.HintManager.AddSharedHintFormatter(lFormatterH, false);
						}
						SharedHintFormatterName = "AUTOHINT_HINTONLY";
						break;
				case AutoHintStyle.PopupViewHintAndToolTip: 
					
						HintFormatter lFormatterHT = fDESPage.HintManager.SharedHintFormatters.GetByName("AUTOHINT_HINTTOOLTIP");
						if (lFormatterHT == null)
						{
							lFormatterHT = new HintFormatter("AUTOHINT_HINTTOOLTIP");
							lFormatterHT.InToolTip = true;
							lFormatterHT.InStatusBar = false;
							lFormatterHT.DisplayMode = HintDisplayMode.Popup;
							lFormatterHT.PopupViewName =  Globals.DefaultHintPopupViewName;
							fDESPage.HintManager.AddSharedHintFormatter(lFormatterHT, false);
						}
						SharedHintFormatterName = "AUTOHINT_HINTTOOLTIP";
						break;
				}

			// Restore the ToolTip saved by an earlier call before building on it.
			if (ViewState["SvTT"] != null)
				this.ToolTip = (string)ViewState["SvTT"];

			// Hands the output of DescribeFormat to AutoHintEntryPattern, replacing {0} with it;
			// {2} in the pattern becomes a {NEWLINE} token, which is turned into a real separator
			// only at the end.
			string lPattern = ((BaseDateAndTimeTextBoxesDESTypeConverter)DESTypeConverter).DescribeFormat();

			string lEntryPattern = GetLookedUpAutoHintEntryPattern().Replace("{0}",lPattern)
				.Replace("{2}","{NEWLINE}");

			if (AutoHintAppendsToHint)
			{
				// Fall back to building off the ToolTip if the Hint not available.
				if (Hint.Length > 0 || HintLookupID.Length > 0)
					lEntryPattern = GetLookedUpHint() + "{NEWLINE}" + lEntryPattern;
				else if (ToolTip.Length > 0 || ToolTipLookupID.Length > 0)
					lEntryPattern = GetLookedUpToolTip() + "{NEWLINE}" + lEntryPattern;
			}
			// Stays null unless keystroke commands can actually run; in that case no shortcut list
			// is added to the hint.
			string lRest = null;
			// No tooltip if nothing to display
			if (CanOutputClientSideScripts() && CmdsCanEdit() && EnableKeystrokeCommands &&
				GetLookedUpAutoHintCommandPattern().Length > 0)
			{
				StringBuilder lCommands = new StringBuilder();
				lCommands.Append(GetLookedUpAutoHintCommandHeader());
				AddCommandsToHint(lCommands);
				lRest = lCommands.ToString().Replace("{2}","{NEWLINE}");
			}
			if (!pToolTipOnly && CanOutputClientSideScripts() && ProductLicensing.InteractivePagesFound)
			{
				// which control are we using?
				HintFormatter lFormatter = fDESPage.HintManager.GetHintFormatter(SharedHintFormatterName,
					LocalHintFormatter);
				// A formatter that supports HintHelp gets the entry pattern and the command list
				// separately; otherwise both are joined into the single Hint.
				if (lFormatter.SupportsHintHelpProperty())
				{
					Hint = lEntryPattern;
					// Clearing the cached lookup, the lookup ID and the tracked view-state entries
					// keeps the generated Hint from being replaced by the lookup or by a stale
					// value on postback.
					this.fLookedupHint = null;
					this.HintLookupID = "";
					ViewStateMgr.RemoveProperty("Hint");
					ViewStateMgr.RemoveProperty("HintLookupID");
					if (lRest != null)
					{
						// The header's leading {NEWLINE} is dropped because HintHelp is shown as a
						// separate block and would otherwise begin with a blank line.
						if (lRest.StartsWith("{NEWLINE}"))
							lRest = lRest.Remove(0, "{NEWLINE}".Length);
						HintHelp = lRest;
					}
				}
				else
				{
					if (lRest != null)
						lEntryPattern += lRest;

					Hint = lEntryPattern;
					this.fLookedupHint = null;
					this.HintLookupID = "";
					ViewStateMgr.RemoveProperty("Hint");
					ViewStateMgr.RemoveProperty("HintLookupID");
				}
			}
			else
			{
				// Saves the user's ToolTip before it is overwritten, so a later call to this
				// method restores it first instead of appending the auto hint to itself twice.
				ViewState["SvTT"] = ToolTip;
				if (lRest != null)
					lEntryPattern += lRest;
				// The ToolTip is allowed to wrap, except not for Mac or lesser browsers.
				if (this.fDESPage.Browser.SupportsMultilineTooltip)
					this.ToolTip = lEntryPattern.Replace("{NEWLINE}","\r");
				else
					this.ToolTip = lEntryPattern.Replace("{NEWLINE}"," ");
				this.fLookedupToolTip = null;
			}
		}
		/// <summary>
		/// Overloaded helper method creates the default tooltip based on the 
		/// NumericEntry and TimeSpan settings of the textbox. This tooltip is
		/// allowed to show even if the user's tooltip is in place by appending
		/// it to the front of the user's tooltip. However, if that is blank, 
		/// it will display the entire tooltip.
		/// </summary>
		public virtual void BuildDescriptionForHint()
		{
			BuildDescriptionForHint(false);
		}
		[Obsolete("Replaced by BuildDescriptionForHint. This method still works.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void BuildDefaultToolTip()
		{ BuildDescriptionForHint(); }

		/// <summary>
		/// Used by BuildDescriptionForHint to list the commands 
		/// </summary>
		/// <param name="pCommandName">Command description</param>
		/// <param name="pCommandKeys">List of keys and pieces allowed for the command</param>
		protected virtual void GetCommandForHint(StringBuilder pRest, 
			string pCommandName, string pCommandKeys)
		{
			// A command with no name or no keys is left out of the hint, as is one whose keys give
			// no key that is legal on this browser.
			if (pCommandName.Length > 0 && pCommandKeys.Length > 0)
			{
				string lKey = MapKeyToCommand.GetFirstLegalCommandKey(
					pCommandKeys, fDESPage.Browser);
				if (lKey.Length > 0)
				{
					pRest.AppendFormat(GetLookedUpAutoHintCommandPattern(),
						lKey, pCommandName);
				}
			}
		}
		[Obsolete("Replaced by GetCommandForHint. This method cannot be used.", true)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual string GetCommandForToolTip(string pCommandName, string pCommandKeys)
		{ return ""; }
		#endregion AutoToolTip


		protected virtual void SetupMaxLengthAndColumns()
		{
			// When SmartColumns is on, or no MaxLength was given, both values are taken from the
			// converter's maximum length for the format.
			if (SmartColumns || this.MaxLength == 0)
			{
				int lMaxLength = ((BaseDateAndTimeTextBoxesDESTypeConverter)DESTypeConverter).GetMaxLength();

				if (!fInDesignModeB)
				{
					// With a client parser, a MaxLength the user set is kept, because the custom
					// format can be longer than the built-in one.
					if (fClientParserFunctionName.Length == 0 || this.MaxLength == 0)
						this.MaxLength = lMaxLength;
				}

				if (SmartColumns)
				{
					// Columns is set through base, because the Columns override would turn
					// SmartColumns off whenever the value changes.
					base.Columns = lMaxLength;
					// One extra column on IE for Mac.
					if (fDESPage.Browser.IEMac)
						base.Columns += 1;
				}
			}
		}

		/// <summary>
		/// This is called from BaseDataTypeTextBox and given a completed Text Box. 
		/// It can render its content or add to the main render() method to provide the 
		/// nest of controls.
		/// </summary>
		/// <param name="pWriter"></param>
		protected override void RenderChildren(HtmlTextWriter pWriter)
		{
			// do nothing since things are rendered elsewhere.
		}

		#region ViewState
		protected override void LoadViewState(object pSavedState)
		{
			// A null saved state skips the base load as well, so fLastDateTime stays
			// DateTime.MinValue.
			if (pSavedState != null)
			{
				base.LoadViewState(pSavedState);
				if (ViewStateMgr.ViewState["LD"] != null)
					fLastDateTime = (DateTime)ViewStateMgr.ViewState["LD"];
			}
		}

		protected override object SaveViewState()
		{
			// Runs once per request; "LD" holds the current date so the ServerParser event can
			// compare against it on the next postback.
			if (!ViewStateMgr.SavedOnce)
			{
				// The ServerParser event needs the last date on the next postback.
				if (fDateTimeServerParserEvent != null)
					ViewStateMgr.ViewState["LD"] = GetDateTime();
				// On the first request the automatic ValueWhenBlank is tracked, so it survives
				// postbacks without being generated again.
				if (AutoValueWhenBlank && !Page.IsPostBack)
					ViewStateMgr.TrackProperty("ValueWhenBlank");
			}
			return base.SaveViewState();
		}
		#endregion ViewState



		#region "Context  Menu"

		/// <summary>
		/// Creates the Context Menu if its not present and fills in its items.
		/// </summary>
		protected virtual void CreateContextMenu()
		{
			// Skipped while rendering at design time so the menu items are not rebuilt during that
			// pass.
			if (!fInRenderAtDesignTimeB)
			{
				// fContextMenu could already have been created through the Parser.
				System.Collections.ArrayList lItems = null;
				if (fContextMenu == null)
					fContextMenu = new BaseDateAndTimeTextBoxesContextMenu();
				else
				{
					// Items declared in markup were parsed into fContextMenu before this point, so
					// they are cloned and cleared first; the generated items then come first and
					// the declared ones are merged back after them through SmartAdd.
					lItems = (System.Collections.ArrayList)fContextMenu.Items.Clone();
					fContextMenu.Items.Clear();
				}
				fContextMenu.SharedOwnerName = GetType().Name;
				CreateContextMenuItems(fContextMenu);
				if (lItems != null)
				{
					foreach (object lItem in lItems)
						fContextMenu.SmartAdd(lItem);
				}
			}
		}
		/// <summary>
		/// A derived class can override this to add its own menu items.
		/// </summary>
		/// <param name="pContextMenu"></param>
		protected abstract void CreateContextMenuItems(
			BaseDateAndTimeTextBoxesContextMenu pContextMenu);


		/// <summary>
		/// Sets up the ContextMenu, including configuring its clicklist. Must be
		/// called in AddRequiredPageFeatures after popup controls are created because
		/// it attaches this textbox to its clicklist.
		/// </summary>
		protected virtual void SetupContextMenu()
		{
			if (!fInRenderAtDesignTimeB)
			{
				if (SupportsContextMenu())
				{
					if (EnableContextMenu || ShowHelpButton)
					{
						if (CmdsCanEdit())
						{ // No point to this otherwise
							// The context menu is shared among controls of the same type, so the
							// shared instance may belong to another textbox; only the owner
							// configures items, width and function names, while every textbox
							// still adds itself to the click list.
							BaseDateAndTimeTextBoxesContextMenu lContextMenu =
								(BaseDateAndTimeTextBoxesContextMenu)BasePopupPanel.GetSharedControl(fContextMenu);
							if (lContextMenu == fContextMenu)
							{
								UpdateContextMenuItems(lContextMenu); 
								CleanupContextMenu(lContextMenu);

								if (lContextMenu.Width.IsEmpty)
									lContextMenu.Width = new Unit("180px");
								lContextMenu.ProcessCommandFunctionName = GetProcessCommandFunctionName();
								lContextMenu.EnableItemsFunctionName = GetEnableMenuItemsFunctionName();
							}

							if (EnableContextMenu)
								lContextMenu.ClickList.Add(this, MouseButtonType.Right, ClientID, null);
							if (ShowHelpButton)
								lContextMenu.ClickList.Add(FindControl(ID + "_Help"),
									MouseButtonType.Left, ClientID, null);
							return;
						}
					}
				}
				// Reached whenever the menu is unsupported, both the menu and help button are off,
				// or commands cannot edit; the menu is hidden in all those cases.
				fContextMenu.Visible = false;
			}
		}


		/// <summary>
		/// Returns the client-side function that will handle all commands.
		/// </summary>
		/// <returns></returns>
		protected abstract string GetProcessCommandFunctionName();
		/// <summary>
		/// Returns the client-side function that enables/disables menu items on the
		/// context menu.
		/// </summary>
		/// <returns></returns>
		protected virtual string GetEnableMenuItemsFunctionName()
		{
			return "";
		}

		protected abstract void UpdateContextMenuItems(BaseDateAndTimeTextBoxesContextMenu pContextMenu);
		/// <summary>
		/// Do any cleanup that must be done - mostly AJAX related.
		/// </summary>
		/// <param name="pContextMenu"></param>
		protected virtual void CleanupContextMenu(BaseDateAndTimeTextBoxesContextMenu pContextMenu)
		{ }
		#endregion "Context  Menu"


		public delegate DateTime DateTimeServerParserEventHandler(BaseDateAndTimeTextBoxes pTextBox, string pText, DateTime pLastDate);
	}
}
