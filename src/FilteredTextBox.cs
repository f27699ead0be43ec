/*
 * Builds the character set for a server-side text box that filters typed characters. Boolean
 * category flags, plus a free-form OtherCharacters string, are kept in protected fields.
 * GetCharacterSet joins the strings of every enabled category into one set, and Exclude turns that
 * set into a list of characters to reject rather than accept. GetDESKeyFilterParams adds a switch,
 * UseKeyboardFiltering, that can turn off the base class's key-filter setup without clearing the
 * set itself.
 */
namespace GarlaNia.DES {
	using System.ComponentModel;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Drawing;
	using System.Drawing.Design ;

	/// <summary>
	/// The category names in CategoryOrder include "Character set" and "Editing", the categories
	/// used by the properties below, so the properties group under them.
	/// </summary>
	[ToolboxData("<{0}:FilteredTextBox runat=\"server\"></{0}:FilteredTextBox>"),
	 Designer(typeof(FilteredTextBoxDesigner)),
	 ToolboxBitmap( typeof(FilteredTextBox), "TextBoxes.FilteredTextBox.bmp")]
	 [CategoryOrder("Control ID|Character set|Editing|Behavior|Data|Appearance|Layout|AutoPostBack|Value When Blank|ToolTip|Hint|Tab To Next Control|Client Side Functions|Accessibility")]
	public class FilteredTextBox : BaseFilteredTextBox, ICharacterSetProperties {
		public FilteredTextBox() {
		}
		/// <summary>
		/// The values go through the virtual properties rather than the fields, so setters
		/// overridden in a derived class run here. DiacriticLetters, Punctuation and the symbol
		/// flags have no parameter, so they stay false.
		/// </summary>
		public FilteredTextBox(bool pLettersUppercase, bool pLettersLowercase, 
	                       bool pDigits, bool pSpace, bool pEnter, 
	                       string pOtherCharacters, bool pExclude) {
			LettersUppercase = pLettersUppercase;
			LettersLowercase = pLettersLowercase;
			Digits = pDigits;
			Space = pSpace;
			Enter = pEnter;
			// A null pOtherCharacters is stored as given. It causes no error later, because
			// GetCharacterSet appends it with string concatenation, which treats null as an empty
			// string.
			OtherCharacters = pOtherCharacters;
			Exclude = pExclude;
		}

		/// <summary>
		/// The category flags are protected fields, and GetCharacterSet reads them directly. A
		/// derived class that overrides only a property getter therefore does not change the
		/// computed set.
		/// </summary>
		protected bool fLettersUppercase = false;
		[		
		Category("Character set"),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10),
		Description("Determines if all uppercase letters are included in the set of characters."),
		DefaultValue(false)]
		public virtual bool LettersUppercase {
			get {
				return fLettersUppercase;
			}
			set {
				fLettersUppercase = value;
			}
		}

		protected bool fLettersLowercase = false;
		[		
		Category("Character set"),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20),
		Description("Determines if all lowercase letters are included in the set of characters."),
		DefaultValue(false)]
		public virtual bool LettersLowercase {
			get {
				return fLettersLowercase;
			}
			set {
				fLettersLowercase = value;
			}
		}

		protected bool fDigits = false;
		[		
		Category("Character set"),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 30),
		Description("Determines if all digits are included in the set of characters."),
		DefaultValue(false)]
		public virtual bool Digits {
			get {
				return fDigits;
			}
			set {
				fDigits = value;
			}
		}

		protected bool fSpace = false;
		[		
		Category("Character set"),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 40),
		Description("Determines if the space character is included in the set of characters."),
		DefaultValue(false)]
		public virtual bool Space {
			get {
				return fSpace;
			}
			set {
				fSpace = value;
			}
		}

		protected bool fEnter = false;
		[		
		Category("Character set"),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 50),
		Description("Determines if the Enter character is included in the set of characters."),
		DefaultValue(false)]
		public virtual bool Enter {
			get {
				return fEnter;
			}
			set {
				fEnter = value;
			}
		}

		/// <summary>
		/// DiacriticLetters, Punctuation, EnclosureSymbols, MathSymbols, CurrencySymbols and
		/// VariousSymbols can only be set through their properties after construction.
		/// </summary>
		protected bool fDiacriticLetters = false;
		[		
		Category("Character set"),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100),
		Description("Determines if the diacritic letters are included in the set of characters. Examples of diacritics: â ë ì Ö Ü æ ñ"),
		DefaultValue(false)]
		public virtual bool DiacriticLetters {
			get {
				return fDiacriticLetters;
			}
			set {
				fDiacriticLetters = value;
			}
		}

		protected bool fPunctuation = false;
		[		
		Category("Character set"),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 110),
		Description("Determines if the standard punctuation characters are included in the set of characters. They are: period, comma, exclamation point, question mark, single quote, double quote, dash, semicolon, colon."),
		DefaultValue(false)]
		public virtual bool Punctuation {
			get {
				return fPunctuation;
			}
			set {
				fPunctuation = value;
			}
		}

		protected bool fEnclosureSymbols = false;
		[		
		Category("Character set"),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 120),
		Description("Determines if enclosure symbol characters are included in the set of characters. They are: ( ) [ ] { }"),
		DefaultValue(false)]
		public virtual bool EnclosureSymbols {
			get {
				return fEnclosureSymbols;
			}
			set {
				fEnclosureSymbols = value;
			}
		}

		protected bool fMathSymbols = false;
		[		
		Category("Character set"),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 130),
		Description("Determines if math symbol characters are included in the set of characters. They are: + - = ( ) < > . / × ÷ ± "),
		DefaultValue(false)]
		public virtual bool MathSymbols {
			get {
				return fMathSymbols;
			}
			set {
				fMathSymbols = value;
			}
		}

		protected bool fCurrencySymbols = false;
		[		
		Category("Character set"),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 140),
		Description("Determines if Currency symbol characters are included in the set of characters. They are: $ ¥ ¢ £ ¤"),
		DefaultValue(false)]
		public virtual bool CurrencySymbols {
			get {
				return fCurrencySymbols;
			}
			set {
				fCurrencySymbols = value;
			}
		}

		protected bool fVariousSymbols = false;
		[		
		Category("Character set"),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 150),
		Description("Determines if various symbol characters are included in the set of characters. They are: _ @ # ^ & * ~ ` ¿ ¡ \\ / | ¦ § © ® ´"),
		DefaultValue(false)]
		public virtual bool VariousSymbols {
			get {
				return fVariousSymbols;
			}
			set {
				fVariousSymbols = value;
			}
		}

		/// <summary>
		/// Whatever this holds is added to the end of the set whatever the flags are, so it works
		/// on its own with every flag false.
		/// </summary>
		protected string fOtherCharacters="";
		[		
		Category("Character set"),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 200),
		Description("Enter a set of characters that are valid. Do not enter any characters already defined with the other properties on this condition."),
		DefaultValue("")]
		public virtual string OtherCharacters {
			get {
				return fOtherCharacters;
			}
			set {
				fOtherCharacters = value;
			}
		}

		/// <summary>
		/// Only ExcludeCharacterSet reads this. GetCharacterSet builds the same string whichever
		/// way the flag is set.
		/// </summary>
		protected bool fExclude = false;
		[
		Category("Character set"),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 300),
		Description("Determines if the character set specified in the other properties are the characters that are included or excluded."),
		DefaultValue(false)]
		public virtual bool Exclude {
			get {
				return fExclude;
			}
			set {
				fExclude = value;
			}
		}

		/// <summary>
		/// Starts as true, so filtering follows the base behaviour unless it is turned off.
		/// </summary>
		protected bool fUseKeyboardFiltering = true;
		[
		Category("Editing"),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 300),
		Description("Determines if the client-side filters out characters that are not supported by the datatype. This is usually left true unless you need to switch the control between unfiltered and filtered."),
		DefaultValue(true)]
		public virtual bool UseKeyboardFiltering {
			get {
				return fUseKeyboardFiltering;
			}
			set {
				fUseKeyboardFiltering = value;
			}
		}

		#region Protected Methods

		/// <summary>
		/// The &amp;&amp; short-circuits. When UseKeyboardFiltering is false, the base method is
		/// never called, the ref arguments keep the values the caller passed, and the result is
		/// false. When it is true, the base method's result and outputs pass through unchanged.
		/// </summary>
		protected override bool GetDESKeyFilterParams(ref string pCharacterSetFilter, ref bool pAllowEnter, ref bool pExcludeCharacterSet) {
			return UseKeyboardFiltering && base.GetDESKeyFilterParams( ref  pCharacterSetFilter, ref  pAllowEnter, ref  pExcludeCharacterSet);
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Categories are appended in a fixed order: uppercase, lowercase, diacritics, enclosures,
		/// math, punctuation, various, currency, digits, space, then OtherCharacters. For example,
		/// LettersUppercase plus Digits with OtherCharacters "-" gives
		/// "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789-". Categories can overlap. EnclosureSymbols and
		/// MathSymbols both add "(" and ")", and MathSymbols and Punctuation both add "." and "-",
		/// so the result may hold repeated characters.
		/// </summary>
		public override string GetCharacterSet() {
			// With every flag false and OtherCharacters empty, the method returns an empty string.
			string lCharacterSet="";
			if (fLettersUppercase) {
				lCharacterSet += "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
			}
			if (fLettersLowercase) {
				lCharacterSet += "abcdefghijklmnopqrstuvwxyz";
			}
			if (fDiacriticLetters) {
				lCharacterSet += "âäàáåÄÅæÆçÇêëèéÉƒïîìíñÑôöòóÖûùüúÜÿÀÁÂÃÄÅÆÇÈÉÊËÌÍÎÏÐÑÒÓÔÕÖØÙÚÛÜÝÞßàáâãäåæçèéêëìíîïðñòóôõöøùúûüýþÿ";
			}
			if (fEnclosureSymbols) {
				lCharacterSet += "()[]{}";
			}
			if (fMathSymbols) {
				lCharacterSet += "+-*/=()<>.%±×÷÷";
			}
			if (fPunctuation) {
				lCharacterSet += ".,!?'\"-;:";
			}
			if (fVariousSymbols) {
				lCharacterSet += "_@#^&*~`¿¿¡\\/|¦§©®´";
			}
			if (fCurrencySymbols) {
				lCharacterSet += "$¥¢£¤¥";
			}
			if (fDigits) {
				lCharacterSet += "0123456789";
			}
			// Space adds a single " " character. Enter adds nothing to the string; it is reported
			// only through AllowEnter.
			if (fSpace) {
				lCharacterSet += " ";
			}
			lCharacterSet += fOtherCharacters;
			return lCharacterSet;
		}


		/// <summary>
		/// Reads the Enter field directly, so the Enter key is allowed or not separately from what
		/// GetCharacterSet returns.
		/// </summary>
		public override bool AllowEnter() {
			return fEnter;
		}

		/// <summary>
		/// Returns the Exclude field unchanged. When it is true, the string from GetCharacterSet
		/// lists the characters to reject.
		/// </summary>
		public override bool ExcludeCharacterSet() {
			return fExclude;
		}


		#endregion

	}
}
