using System;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.ComponentModel;

namespace GarlaNia.DES
{
	/// <summary>
	/// Segment is a class that represents a data entry unit in a MultiSegmentDataEntry control.  
	/// This class is expected to have sub-classes, specific to a type of segmented date entry.
	/// </summary>
	public abstract class BaseSegment
	{
		protected bool fVisible = true;
		protected string fToolTip = "";
		protected string fToolTipLookupID = "";
		protected string fLookedupToolTip;
		protected string fDisplayTextBefore = "";
		protected string fDisplayTextAfter = "";
		protected string fFormattingTextBefore = "";
		protected string fFormattingTextAfter = "";
		protected string fIgnoreTheseCharsBefore = "";
		protected string fIgnoreTheseCharsAfter = "";

		protected string fTextWhenBlank = "";
		protected int fMaxLength = 4;
		protected bool fDigits = true;
		protected string fOtherCharacters = "";
		protected bool fRequired = true;
		protected string fWidth = "";
		protected string fCssClass = "";
		protected string fHint = "";
		protected string fHintLookupID = "";
		protected string fHintHelp = "";
		protected string fHintHelpLookupID = "";
		protected string fLookedupHintHelp;
		protected bool fNoTextBeforeWhenBlank = false;
		protected bool fNoTextAfterWhenBlank = false;
		protected bool fLettersUppercase = false;
		protected bool fLettersLowercase = false;
		
		protected int fSegmentNumber = 1;
		
		protected MultiSegmentDataEntry fParent;
		protected WebControl fDataEntryControl;
		protected Literal fHTMLBeforeControl;
		protected Literal fHTMLAfterControl;

		/// <summary>
		/// This is a factory method that is required by each subclass.
		/// Its role is to instantiate the Control that will be rendered in the 
		/// segment and return it.
		/// </summary>
		public abstract WebControl CreateDataEntryControl();

		/// <summary>
		/// Base Segment constructor.
		/// </summary>
		protected BaseSegment() {}
		
		/// <summary>
		/// Unique identifier for the segment, which is permanent as long as the MultiSegmentDataEntry's ID property
		/// is not changed.
		/// </summary>
		/// <exception cref="ArgumentException">Occurs when you access this before adding the segment to the Segments collection</exception>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual string ID {
			get {
				if (fParent == null)
					throw new ArgumentException("Do not use the ID property until the Segment has been added to the MultiSegmentDataEntry.Segments property.");
				// This produces the same name as the data entry control's ID set in SetControlIDs.
				// For example, parent "Phone" with segment 2 gives "Phone_2".
				return fParent.ID + "_" + fSegmentNumber;
			}
		}

		[NotifyParentPropertyAttribute(true)]
		[Category("Behavior")]
		[Description("When true, the segment is used on the page and to split and join.")]
		[DefaultValue(true)]
		public virtual bool Visible {
			get { return fVisible; }
			set { fVisible = value; }
		}

		[NotifyParentPropertyAttribute(true)]
		[Category("Appearance")]
		[Description("A tooltip to show on the data entry field.")]
		[DefaultValue("")]
		[Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor))]
		public virtual string ToolTip {
			get { return fToolTip; }
			// A null value throws here, because Trim is called on it.
			set {	fToolTip = value.Trim(); }
		}
				
		[Category("Appearance")]
		[Description("Alternative to ToolTip used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: Hint")]
		[DefaultValue("")]
		[Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor))]
		public virtual string ToolTipLookupID {
			get { return fToolTipLookupID; }
			set { fToolTipLookupID = value; }
		}

		/// <summary>
		/// Looks at the ToolTipLookupID and ToolTip properties and returns a String that has the most specific
		/// value, localizing when possible.
		/// Use this over the ToolTip property when producing HTML.
		/// </summary>
		protected virtual string GetLookedUpToolTip() {
			// The result is cached for the life of this object. Changing ToolTip or
			// ToolTipLookupID after the first call has no effect on the returned value.
			if (fLookedupToolTip == null) {
				fLookedupToolTip = StringLookup.StringIDLookup(this.ToolTipLookupID, this.ToolTip, StringLookup.StringLookupGroup.Hints);
			}
			return fLookedupToolTip;
		}

		[NotifyParentPropertyAttribute(true)]
		[Category("Appearance")]
		[Description("Text including HTML that is shown before the textbox. If blank, FormattingTextBefore is used.")]
		[DefaultValue("")]
		[Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor))]
		public virtual string DisplayTextBefore {
			get { return fDisplayTextBefore ; }
			set { fDisplayTextBefore = value; }
		}

		[NotifyParentPropertyAttribute(true)]
		[Category("Appearance")]
		[Description("Text including HTML that is shown after the textbox. If blank, FormattingTextAfter is used.")]
		[DefaultValue("")]
		[Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor))]
		public virtual string DisplayTextAfter {
			get { return fDisplayTextAfter; }
			set { fDisplayTextAfter = value; }
		}


		[NotifyParentPropertyAttribute(true)]
		[Category("Get and Set Text")]
    	[Description("Text that appears before the value that goes into the textbox. It is used to split and join.")]
		[Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor))]
		[DefaultValue("")]
		public virtual string FormattingTextBefore {
			get { return fFormattingTextBefore; }
			set { fFormattingTextBefore = value; }
		}

		[Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor))]
		[Category("Get and Set Text")]
		[Description("Text that appears after the value that goes into the textbox. It is used to split and join.")]
		[NotifyParentPropertyAttribute(true)]
		[DefaultValue("")]
		public virtual string FormattingTextAfter {
			get { return fFormattingTextAfter; }
			set { fFormattingTextAfter = value; }
		}

		[Category("Get and Set Text")]
		[Description("When setting the MultiSegmentDataEntry Text value, each character here will be ignored if found preceding the value that is assigned to the textbox. The characters in FormattingTextBefore are also ignored.")]
		[NotifyParentPropertyAttribute(true)]
		[DefaultValue("")]
		[Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor))]
		public virtual string IgnoreTheseCharsBefore {
			get { return fIgnoreTheseCharsBefore; }
			set { fIgnoreTheseCharsBefore = value; }
		}

		[Category("Get and Set Text")]
		[Description("When setting the MultiSegmentDataEntry Text value, each character here will be ignored if found after the value that is assigned to the textbox. The characters in FormattingTextAfter are also ignored.")]
		[NotifyParentPropertyAttribute(true)]
		[DefaultValue("")]
		[Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor))]
		public virtual string IgnoreTheseCharsAfter {
			get { return fIgnoreTheseCharsAfter; }
			set { fIgnoreTheseCharsAfter = value; }
		}


		[Description("When getting the text value, if the textbox is blank, do not add FormattingTextBefore to the result when this is true.")]
		[NotifyParentPropertyAttribute(true)]
		[DefaultValue(false)]
		[Category("Get and Set Text")]
		public virtual bool NoTextBeforeWhenBlank {
			get { return fNoTextBeforeWhenBlank; }
			set { fNoTextBeforeWhenBlank = value; }
		}

		[Description("When getting the text value, if the textbox is blank, do not add FormattingTextAfter to the result when this is true.")]
		[NotifyParentPropertyAttribute(true)]
		[DefaultValue(false)]
		[Category("Get and Set Text")]
		public virtual bool NoTextAfterWhenBlank {
			get { return fNoTextAfterWhenBlank; }
			set { fNoTextAfterWhenBlank = value; }
		}

		[DefaultValue("")]
		[Description("If the text is not required and left blank, this text will be returned when rejoining. This is not used when Required is true.")]
		[Category("Get and Set Text")]
		[NotifyParentPropertyAttribute(true)]
		[Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor))]
		public virtual string TextWhenBlank {
			get { return fTextWhenBlank; }
			set { fTextWhenBlank = value; }
		}


		[DefaultValue(4)]
		[Category("Get and Set Text")]
		[Description("The maximum number of characters required in this segment. A Maximum is always required.")]
		[NotifyParentPropertyAttribute(true)]
		public virtual int MaxLength {
			get { return fMaxLength; }
			set {
				// Zero or negative values are rejected, so SetValue always has room to take at
				// least one character.
				if (value < 1)
					throw new ArgumentException("Cannot enter a value less than 1.");
				fMaxLength = value;
			}
		}  
		
		
		[Category("Data Entry Rules")]
		[Description("When true, uppercase letters are permitted. When false, they are filtered out when typed or reported as invalid by the MultiSegmentDataEntryValidator.")]
		[NotifyParentPropertyAttribute(true)]
		[DefaultValue(false)]
		public virtual bool LettersUppercase {
			get { return fLettersUppercase; }
			set { fLettersUppercase = value; }
		}
		
		[Category("Data Entry Rules")]
		[DefaultValue(false)]
		[Description("When true, lowercase letters are permitted. When false, they are filtered out when typed or reported as invalid by the MultiSegmentDataEntryValidator.")]
		[NotifyParentPropertyAttribute(true)]
		public virtual bool LettersLowercase {
			get { return fLettersLowercase; }
			set { fLettersLowercase = value; }
		}
		
		[Category("Data Entry Rules")]
		[Description("When true, digits are permitted. When false, they are filtered out when typed or reported as invalid by the MultiSegmentDataEntryValidator.")]
		[NotifyParentPropertyAttribute(true)]
		[DefaultValue(true)]
		public virtual bool Digits {
			get { return fDigits; }
			set { fDigits = value; }
		}
		
		
		[Category("Data Entry Rules")]
		[Description("When assigned, each character entered is permitted in the textbox.")]
		[DefaultValue("")]
		[NotifyParentPropertyAttribute(true)]
		public virtual string OtherCharacters {
			get { return fOtherCharacters; }
			set { fOtherCharacters = value; }
		}

		[NotifyParentPropertyAttribute(true)]
		[Category("Data Entry Rules")]
		[Description("When true, the segment's textbox requires text or the MultiSegmentDataEntryValidator will report an error.")]
		[DefaultValue(true)]
		public virtual bool Required {
			get { return fRequired; }
			set { fRequired = value; }
		}


		[NotifyParentPropertyAttribute(true)]
		[Category("Appearance")]
		[Description("Width is the width of the data entry control.")]
		[DefaultValue("")]
		public virtual string Width {
			get { return fWidth; }
			set { fWidth = value; }
		}
		[Category("Appearance")]
		[Description("Optional style sheet class name to apply to the data entry control.")]
		[NotifyParentPropertyAttribute(true)]
		[DefaultValue("")]
		public virtual string CssClass {
			get { return fCssClass; }
			set { fCssClass = value.Trim();  }
		}


		[Localizable(true)]
		[Category("Hint")]
		[Description("When using the Hint feature, this is the text of the hint. It can contain HTML. If blank, the ToolTip will be used. Use HintLookupID to localize the hint.")]
		[DefaultValue("")]
		[Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor))]
		public virtual string Hint {
			get { return fHint;  }
			set { fHint = value.Trim();  }
		}  


		[Category("Hint")]
		[Description("Alternative to Hint used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: Hint")]
		[DefaultValue("")]
		[Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor))]
		public virtual string HintLookupID {
			get { return fHintLookupID;  }
			set { fHintLookupID = value;  }
		}  

		[Localizable(true)]
		[Category("Hint")]
		[Description("Provides data for use by the Help Button or other feature on the Popup Hint box. Its use depends on HintPopupView.HintButtonAction. For Append and Replace, it is actual text to show in the box. For Title, it replaces the title. For HyperLink or Script, it replaces the token {0} in the HintPopupView's HyperlinkUrlForHelpButton or ScriptForHelpButton properties.")]
		[DefaultValue("")]
		[Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor))]
		public virtual string HintHelp {
			get { return fHintHelp;  }
			set { fHintHelp = value.Trim();  }
		}  

		[Category("Hint")]
		[DefaultValue("")]
		[Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(UITypeEditor))]
		[Description("Alternative to HintHelp used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: Hint")]
		public virtual string HintHelpLookupID {
			get { return fHintHelpLookupID;  }
			set { fHintHelpLookupID = value;  }
		}  


		/// <summary>
		/// Looks at the HintHelpLookupID and HintHelp properties and returns a String that has the most specific
		/// value, localizing when possible.
		/// Use this over the HintHelp property when producing HTML.
		/// </summary>
		protected virtual string GetLookedUpHintHelp() {
			// Cached the same way as the tooltip: later changes to HintHelp or HintHelpLookupID
			// are not seen after the first call.
			if (fLookedupHintHelp == null) {
				fLookedupHintHelp = StringLookup.StringIDLookup(this.HintHelpLookupID, this.HintHelp, StringLookup.StringLookupGroup.Hints);
			}
			return fLookedupHintHelp;
		}

		/// <summary>
		/// Checks the Text property against the rules defined in this segment.
		/// It checks for required and max length.
		/// Returns true if there aren't any problems with the value.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool IsValid {
			get {
				string lText = Text;
				// A whitespace-only value fails when Required is set, but untrimmed spaces still
				// count toward MaxLength in the check below.
				if (Required && lText.Trim().Length == 0)
					return false;			
							
				int lMax = lText.Length;
				
				// make sure the segment maxlength is not exceeded
				if (lMax > fMaxLength) {
					return false;
				}
				return true;
			}
		}


		/// <summary>
		/// Reports if the Segment is empty.  This is used by some validator.
		/// You can use this, but it is only fully functional when used in derived segments.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool IsEmpty {
			get { return false; }
		}

		/// <summary>
		/// Processes the information shown in the data entry control.
		/// Must be overridden.  This provides nothing.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual string Text {
			get { return ""; }
			set {}
		}
		
		/// <summary>
		/// Provides access to the parent MultiSegmentDataEntry
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual MultiSegmentDataEntry Parent
		{
			get { return fParent; }
		}

		/// <summary>
		/// The name of this segment type.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string Name
		{
			get { return this.GetType().Name;  }
		}

		/// <summary>
		/// Stores the index of the segment in the collection.  It must be >= 1.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int SegmentNumber {
			get { return fSegmentNumber; }
		}

		/// <summary>
		/// Provides access to the data entry control.  Be sure that you access this AFTER the segments
		/// have been attached to the parent.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual WebControl DataEntryControl
		{
			get { return fDataEntryControl; }
		}

		/// <summary>
		/// Outside classes cannot call this.
		/// It is called by the parent who defines the segment number.
		/// It also creates the data entry control by calling CreateDataEntryControl.
		/// Controls are added and created here.
		/// Be sure to use the Render method of the HTMLBeforeControl, DataEntryControl and
		/// HTMLAfterControl.
		/// </summary>
		public virtual void AttachToParent(MultiSegmentDataEntry pParent, int pSegmentNumber) {
			fParent = pParent;
			fSegmentNumber = pSegmentNumber;
			// this is what I need to create the ID properties
			fHTMLBeforeControl = new Literal();
			fHTMLBeforeControl.EnableViewState = false;
			pParent.Controls.Add(fHTMLBeforeControl);
			fDataEntryControl = CreateDataEntryControl();
			pParent.Controls.Add(fDataEntryControl);
			fHTMLAfterControl = new Literal();
			fHTMLAfterControl.EnableViewState = false;
			pParent.Controls.Add(fHTMLAfterControl);
			// When the parent has no ID yet, the child IDs are left unset. SetControlIDs must be
			// called later, once the parent's ID is assigned.
			if (fParent.ID != null) {
				SetControlIDs();
			}
		}
		
		/// <summary>
		/// Called when the parent Segments collection must create the three child controls
		/// </summary>
		public virtual void OnLoad () {
		}
		
		/// <summary>
		/// Called by MultiSegmentDataEntry when ID is changed, which then changes the IDs in the child controls.
		/// </summary>
		public virtual void SetControlIDs() {
			string lSegm = Convert.ToString(fSegmentNumber);
			// The "_B" and "_A" markers keep the two literals from clashing with the entry
			// control's ID, which uses only "_" plus the number.
			fHTMLBeforeControl.ID = fParent.ID + "_B" + lSegm;
			fDataEntryControl.ID = fParent.ID + "_" + lSegm;
			fHTMLAfterControl.ID = fParent.ID + "_A" + lSegm;
		}

		
		/// <summary>
		/// Called by the parent when rendering.  Prepares the
		/// appropriate controls for rendering.
		/// </summary>
		public virtual void PreRender() {
			if (Visible) {
				// If either display text is set, both display texts are used as given, as HTML,
				// and the formatting texts are not shown at all. Formatting text is shown only
				// when both display texts are blank, and it is HTML-encoded.
				bool lProvidesTextBeforeOrAfter = DisplayTextBefore.Length > 0 || DisplayTextAfter.Length > 0;
				if (lProvidesTextBeforeOrAfter) {
					// If neither display text nor formatting text applies, the literal's Text is
					// not set here and stays as it was.
					fHTMLBeforeControl.Text = DisplayTextBefore;
				}
				else if (FormattingTextBefore.Length > 0) {
					fHTMLBeforeControl.Text = HttpUtility.HtmlEncode(FormattingTextBefore);
				}
				PrepareDataEntryControl(fParent.fInDesignModeB);
				if (lProvidesTextBeforeOrAfter) {
					fHTMLAfterControl.Text = DisplayTextAfter;
				}
				else if (FormattingTextAfter.Length > 0) {
					fHTMLAfterControl.Text = HttpUtility.HtmlEncode(FormattingTextAfter);
				}
				
				fHTMLBeforeControl.Visible = true;
				fDataEntryControl.Visible = true;
				fHTMLAfterControl.Visible = true;
			}
			else { // hide controls
				fHTMLBeforeControl.Visible = false;
				fDataEntryControl.Visible = false;
				fHTMLAfterControl.Visible = false;
			}
		}

		/// <summary>
		/// Developer must call this when the controls of a data entry are visible or AddTextBox is called.
		/// It scripts JavaScript onto client side events for improved support
		/// </summary>
		public virtual void InitDataEntryControl() {
		}

		/// <summary>
		/// A helper method that looks at the properties of this data entry's Control
		/// and copies some information from the Segment into it.
		/// pInDesignMode means it is rendering in Design-time.
		/// </summary>
		protected virtual void PrepareDataEntryControl(bool pInDesignMode) {
			if (Width.Length > 0) {
				fDataEntryControl.Width = new Unit(Width);
			}
			if (fParent.TabIndex > 0) {
				// Segments get consecutive tab indexes starting from the parent's. For example,
				// parent TabIndex 10 gives segment 3 the index 12. Convert.ToInt16 throws if the
				// sum is greater than 32767.
				fDataEntryControl.TabIndex = Convert.ToInt16(fParent.TabIndex + SegmentNumber - 1);
			}
			// Without an HTTP context, such as when rendering at design time, the class name is
			// used as given, without browser-specific preparation.
			if (HttpContext.Current != null) {
				fDataEntryControl.CssClass = StyleSheetManager.PrepCssClassForBrowser(CssClass, fParent, (DESPage) null);
			}
			else {
				fDataEntryControl.CssClass = CssClass;
			}
			fDataEntryControl.Enabled = fParent.Enabled;
			fDataEntryControl.ToolTip = GetLookedUpToolTip();
			// An empty segment tooltip falls back to the parent's tooltip.
			if (fDataEntryControl.ToolTip.Length == 0)
				fDataEntryControl.ToolTip = this.Parent.GetLookedUpToolTip();
			if (fParent.InAJAXUpdate && fDataEntryControl is IControlSupportsAJAXPanels) 
				((IControlSupportsAJAXPanels) fDataEntryControl).InAJAXUpdate = true;
		}

		/// <summary>
		/// Each segment provides its properties to the parent who passed this
		/// object to the method.
		/// Subclasses should override this.
		/// </summary>
		public virtual void DefineJavascript(ScriptBuilder pScriptBuilder) {
			pScriptBuilder.StartObject();
			pScriptBuilder.RegisterValue("SN", fSegmentNumber);
			// Formatting texts are sent to the script only when validators use Text, which
			// includes them; with TextNoSeparators the script is given empty strings.
			if (fParent.ValidatorsUse == ValidatorsUse.Text)
				pScriptBuilder.RegisterValue("TB", this.FormattingTextBefore);
			else
				pScriptBuilder.RegisterValue("TB", "");
			if (fParent.ValidatorsUse == ValidatorsUse.Text)
				pScriptBuilder.RegisterValue("TA", this.FormattingTextAfter);
			else
				pScriptBuilder.RegisterValue("TA", "");
			pScriptBuilder.RegisterValue("TWB", this.TextWhenBlank);
			pScriptBuilder.RegisterValue("Rq", this.Required);
			pScriptBuilder.RegisterValue("NTB", this.NoTextBeforeWhenBlank);
			pScriptBuilder.RegisterValue("NTA", this.NoTextAfterWhenBlank);
			// Subclass values are written inside the same object, before it is closed.
			DefineJavascriptChildren(pScriptBuilder);
			pScriptBuilder.EndElement();
		}

		public virtual void DefineJavascriptChildren(ScriptBuilder pScriptBuilder) {
		}

		/// <summary>
		/// Returns the properly formatted and joined version of the whole segment.
		/// </summary>
		public virtual string GetValue(bool pUseSeparators) {
			// Blank means zero length. Whitespace-only text counts as present here, although
			// IsValid trims before its Required check.
			string lResult = "";
			string lText = Text;
			bool lTextIsBlank = lText.Length == 0;
			
			// add prefix
			if (pUseSeparators) {
				// When separators are requested, the prefix is left out only when the text is
				// blank and NoTextBeforeWhenBlank is set. For example, with prefix "(", a blank
				// value, TextWhenBlank "" and the flag set, the result is "" instead of "(".
				if (!NoTextBeforeWhenBlank || !lTextIsBlank)
					lResult = FormattingTextBefore;
 			}
			
			// add section
			if (lTextIsBlank)
				lResult += TextWhenBlank;
			else
				lResult += lText;
			
			// add suffix
			if (pUseSeparators) {
				if (!NoTextAfterWhenBlank || !lTextIsBlank)
					lResult += FormattingTextAfter;
			}			
			return lResult;
		}
		
		/// <summary>
		/// This looks at the text provided.  It parses it, removing
		/// FormattingTextBefore and FormattingTextAfter  before parsing.
		/// The properly formatted section is poured into the textbox and the rest is returned
		/// in the function.
		/// </summary>
		public virtual string SetValue (string pTextToParse) {
			string lSectionResult = "";
			bool lMatchedTextWhenBlank = false;
			int lParseIndex = 0;
			int lParseLength = pTextToParse.Length;
			// Matching is case-insensitive: TextWhenBlank and the input are both lowered, so "N/A"
			// in TextWhenBlank also matches "n/a" in the text being parsed.
			int lTextWhenBlankLength = fTextWhenBlank.Length;
			string lTextWhenBlank = fTextWhenBlank.ToLower();
			// The lowered copy is used only for matching; characters kept for the segment and the
			// returned remainder always come from pTextToParse, so the original case is preserved.
			string lTextToParse = pTextToParse.ToLower();
			string lIgnore = this.IgnoreTheseCharsBefore;
			bool lIgnore_a_z = false; // Associated Flag
			bool lIgnore_0_9 = false; // Associated Flag
			// "a-z" and "0-9" in the ignore list are tokens for any letter or any digit, not
			// literal characters. They are removed before the rest is used as a set of single
			// characters, so '-' is only ignored if it also appears elsewhere in the list.
			if (lIgnore.Length > 0) {
				if (lIgnore.IndexOf("a-z") > -1) {
					lIgnore_a_z = true;
					lIgnore = lIgnore.Replace("a-z", "");
				}
				if (lIgnore.IndexOf("0-9") > -1) {
					lIgnore_0_9 = true;
					lIgnore = lIgnore.Replace("0-9", "");
				}
			}
 			// FormattingTextBefore is treated as a set of characters, not a fixed string. Any run
 			// of its characters, in any order or count, is skipped. For example, with
 			// FormattingTextBefore "(" and IgnoreTheseCharsBefore " ", the input "  ((555" skips
 			// five characters and parsing starts at "555".
 			string lPrefix = this.FormattingTextBefore + lIgnore;
			if (lPrefix.Length > 0) {
				string lPrefixRemoved = "";
				lPrefix = lPrefix.ToLower();
				// collect chars preceding prefix
				while (lParseIndex < lParseLength && (lPrefix.IndexOf(lTextToParse[lParseIndex]) > -1
						|| lIgnore_a_z && char.IsLetter(lTextToParse[lParseIndex]) || lIgnore_0_9 && char.IsDigit(lTextToParse[lParseIndex]))) {
					// The skipped characters are kept so they can be checked for TextWhenBlank
					// below. Those characters must themselves be in the prefix set for a match to
					// be found.
					lPrefixRemoved += pTextToParse[lParseIndex];
					lParseIndex++;
				}
				// If TextWhenBlank was consumed as part of the prefix, this segment is treated as
				// blank and no characters are taken for it.
				if (lTextWhenBlankLength > 0 && lPrefixRemoved.ToLower().IndexOf(lTextWhenBlank) > -1)
					lMatchedTextWhenBlank = true;
			}
			
			// Only proceed when the prefix is not TextWhenBlank.
			// In that case we must skip the segment itself.
			if (!lMatchedTextWhenBlank) {
				// due to split and rejoining we need to skip characters there
				if (lTextWhenBlankLength > 0 && pTextToParse.ToLower().IndexOf(lTextWhenBlank) == lParseIndex) {
					lParseIndex += lTextWhenBlankLength;
				}
				// We know that the section is supposed to be present, so start
				// taking valid characters
				else {
					int lSectionLen = 0;
					bool lOkOtherChars = fOtherCharacters.Length > 0;
					
					// At most MaxLength characters are taken, and taking stops at the first
					// character that is not allowed. Any characters beyond that are left in the
					// remainder for the suffix step and the following segments. For example, with
					// MaxLength 3 and Digits set, "55512" gives "555" and leaves "12".
					for (int lPtrSection = lParseIndex; lPtrSection < lParseLength && lSectionLen < fMaxLength; lPtrSection++) {
						char lChar = pTextToParse[lPtrSection];
						// These character rules are applied to the original character, not the
						// lowered copy, so the uppercase and lowercase settings are checked
						// against the text exactly as it was entered.
						if ( (fLettersLowercase && char.IsLower(lChar)) ||
							 (fLettersUppercase && char.IsUpper(lChar)) ||
							 (fDigits && char.IsDigit(lChar)) || 
							 (lOkOtherChars && fOtherCharacters.IndexOf(lChar) > -1)
							 ) {
							lSectionResult += lChar;
							lSectionLen++;
							lParseIndex ++;
						}
						else {
							break;	
						}
					}
				}
			}
			// The suffix step repeats the prefix handling using the After properties. Only the
			// parse position moves here; the skipped characters are not kept.
			lIgnore = this.IgnoreTheseCharsAfter;
			lIgnore_a_z = false; // Associated Flag
			lIgnore_0_9 = false; // Associated Flag
			if (lIgnore.Length > 0) {
				if (lIgnore.IndexOf("a-z") > -1) {
					lIgnore_a_z = true;
					lIgnore = lIgnore.Replace("a-z", "");
				}
				if (lIgnore.IndexOf("0-9") > -1) {
					lIgnore_0_9 = true;
					lIgnore = lIgnore.Replace("0-9", "");
				}
			}
			lPrefix = this.FormattingTextAfter + lIgnore;
			if (lPrefix.Length > 0) {
				lPrefix = lPrefix.ToLower();
				// eliminate the suffix
				while (lParseIndex < lParseLength 
					&& (lPrefix.IndexOf(lTextToParse[lParseIndex]) > -1
						|| lIgnore_a_z && char.IsLetter(lTextToParse[lParseIndex]) || lIgnore_0_9 && char.IsDigit(lTextToParse[lParseIndex]))) {
					lParseIndex++;
				}
			}
			
			// assign the formatted part to the textbox
			Text = lSectionResult;
			
			// return the unparsed remainder
			return pTextToParse.Remove(0, lParseIndex);
		}
		
		/// <summary>
		/// Call this in Segment.Property.set to prepare a property for persistence in view state.
		/// You must match the case in the view state name.
		/// This is only used when you use this from the Applied Segment objects for BaseAppliedSegment set properties.
		/// </summary>
		public virtual void TrackPropertyInViewState(string pPropertyName) {
			// The key uses the segment's current position in the parent's Segments collection. If
			// segments are reordered, the key changes with them. The case of pPropertyName must
			// match the name used in view state.
			string lVSName = "Segments[" + fParent.Segments.IndexOf(this) + "]." + pPropertyName;
			fParent.ViewStateMgr.TrackProperty(lVSName);
		}

		/// <summary>
		/// Called by MultiSegmentDataEntry when DataBind is called.
		/// </summary>
		public virtual void DataBind () {}
		
		/// <summary>
		/// Called by the MSDE during Render if the segment returns true here
		/// requesting that it AddTableContainer method be called.  This method should
		/// be overridden so that the Textbox and Literal can have horizontal space for table-based
		/// designs.
		/// </summary>
		protected internal virtual bool UsesTableContainer() {
			return false;
		}

		/// <summary>
		/// Called by the MSDE during Render if the segment returns true for UsesTableContainer.  It is provided
		/// here in case the segment requires table layout.
		/// </summary>
		protected internal virtual void AddTableContainer() {
			// The table opened here is closed by the text added to the after literal. Both sides
			// must be added together, and this must run after PreRender has set the literal text.
			fHTMLBeforeControl.Text = fHTMLBeforeControl.Text + "<table style='display:" + Globals.Page.Browser.MakeTableInlineUsingDisplayStyle + ";vertical-align:text-bottom;'><tr><td style='vertical-align:middle;padding-left:0px;padding-right:0px;padding-top:0px;padding-bottom:0px;margin-left:0px;margin-right:0px;margin-top:0px;margin-bottom:0px;'>";
			fHTMLAfterControl.Text = "</td></tr></table>" + fHTMLAfterControl.Text;
		}
	}
}
