namespace GarlaNia.DES
{
	using System;
	using System.ComponentModel; // Description
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	/// <summary>
	/// Provides a hyperlink that shows the error message in an alert, optionally with an image or HTML.
	/// </summary>
	[Description ("Displays a hyperlink with text from the HyperLinkText property. When clicked, an alert shows the error message.")]
	public class HyperLinkErrorFormatter : TextErrorFormatter
	{
		protected string fLookedupHyperLinkText;
		/// <summary>
		/// Must stay non-blank: the HyperLinkText setter rejects a blank value, and this value
		/// matches its DefaultValue.
		/// </summary>
		protected string fHyperLinkText = "Explain";
		protected string fHyperLinkTextLookupID = "";
		protected string fHyperLinkCssClass = "";

		#region Constructors
		/// <summary>
		/// Default constructor
		/// </summary>
		public HyperLinkErrorFormatter ()
		{
			Name = "HyperLink with alert box";
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pName"></param>
		/// <param name="pDisplay"></param>
		public HyperLinkErrorFormatter (string pName, ValidatorDisplay pDisplay) : base(pName, pDisplay)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pDisplay"></param>
		/// <param name="pGapBefore"></param>
		/// <param name="pGapBeforeType"></param>
		/// <param name="pBlinkAllowed"></param>
		/// <param name="pImageURL"></param>
		/// <param name="pImageAlign"></param>
		/// <param name="pHTMLBefore"></param>
		/// <param name="pHTMLAfter"></param>
		/// <param name="pHTMLBeforeLookupID"></param>
		/// <param name="pHTMLAfterLookupID"></param>
		/// <param name="pHyperLinkText"></param>
		public HyperLinkErrorFormatter (ValidatorDisplay pDisplay, int pGapBefore, GapType pGapBeforeType,
			bool pBlinkAllowed, string pImageURL, ImageAlign pImageAlign,
			string pHTMLBefore,
			string pHTMLAfter,
			string pHTMLBeforeLookupID,
			string pHTMLAfterLookupID,
			string pHyperLinkText, string pHyperLinkTextLookupID) : base(pDisplay, pGapBefore, pGapBeforeType,
				pBlinkAllowed, pImageURL, pImageAlign,
				pHTMLBefore,
				pHTMLAfter,
				pHTMLBeforeLookupID,
				pHTMLAfterLookupID)
		{
			Name = "HyperLink with alert box";
			HyperLinkText = pHyperLinkText;
			HyperLinkTextLookupID = pHyperLinkTextLookupID;
		}

		/// <summary>
		/// Constructor using a Style object.
		/// </summary>
		/// <param name="pDisplay"></param>
		/// <param name="pControlStyle">style to obtain font details from</param>
		public HyperLinkErrorFormatter (ValidatorDisplay pDisplay, Style pControlStyle) : base(pDisplay, pControlStyle)
		{
			Name = "HyperLink with alert box";
		}

		/// <summary>
		/// Constructor using a Style object.
		/// </summary>
		/// <param name="pDisplay"></param>
		/// <param name="pControlStyle">style to obtain font details from</param>
		/// <param name="pGapBefore"></param>
		/// <param name="pGapBeforeType"></param>
		/// <param name="pBlinkAllowed"></param>
		/// <param name="pImageURL"></param>
		/// <param name="pImageAlign"></param>
		/// <param name="pHTMLBefore"></param>
		/// <param name="pHTMLAfter"></param>
		/// <param name="pHTMLBeforeLookupID"></param>
		/// <param name="pHTMLAfterLookupID"></param>
		/// <param name="pHyperLinkText"></param>
		public HyperLinkErrorFormatter (ValidatorDisplay pDisplay, Style pControlStyle, int pGapBefore, GapType pGapBeforeType,
			bool pBlinkAllowed, string pImageURL, ImageAlign pImageAlign,
			string pHTMLBefore,
			string pHTMLAfter,
			string pHTMLBeforeLookupID,
			string pHTMLAfterLookupID,
			string pHyperLinkText, string pHyperLinkTextLookupID) : base(pDisplay, pControlStyle, pGapBefore, pGapBeforeType,
				pBlinkAllowed, pImageURL, pImageAlign,
				pHTMLBefore,
				pHTMLAfter,
				pHTMLBeforeLookupID,
				pHTMLAfterLookupID)
		{
			Name = "HyperLink with alert box";
			HyperLinkText = pHyperLinkText;
			HyperLinkTextLookupID = pHyperLinkTextLookupID;
		}
		#endregion

		#region Declared Properties
		[DefaultValue ("HyperLink with alert box")]
		public override string Name {
			get {
				return base.Name;
			}
			set {
				base.Name = value;
			}
		}

		/// <summary>
		/// The label of the HyperLink control.
		/// </summary>
		[Localizable (true)]
		[Category ("Content")]
		[DefaultValue ("Explain")]
		[Editor (typeof (StringTypeEditor), typeof (System.Drawing.Design.UITypeEditor))]
		[Description ("The label of the HyperLink.")]
		public virtual string HyperLinkText {
			get {
				return fHyperLinkText;
			}
			set {
				// Blank or whitespace text would leave the link with nothing to click, so it
				// throws ArgumentException. A null value throws from Trim.
				if (value.Trim ().Length == 0) {
					throw new ArgumentException ("The HyperLinkText property must not be blank.");
				}
				fHyperLinkText = value.Trim ();
			}
		}

		/// <summary>
		/// Used as a lookup key in a StringLookupManager.
		/// </summary>
		[Category ("Content")]
		[DefaultValue ("")]
		[Editor (typeof (StringTypeEditor), typeof (System.Drawing.Design.UITypeEditor))]
		[Description ("Alternative to HyperLinkText used to lookup from resources, database or files using the key defined here.")]
		public virtual string HyperLinkTextLookupID {
			get {
				return fHyperLinkTextLookupID;
			}
			set {
				fHyperLinkTextLookupID = value.Trim ();
			}
		}

		/// <summary>
		/// A style sheet class name for the HyperLink. When blank, the default
		/// style for hyperlinks on the page is used.
		/// </summary>
		[DefaultValue ("")]
		[Category ("On Page Formatting")]
		[Description ("A style sheet name for the HyperLink. When blank, it uses the default style for hyperlinks on the page.")]
		public virtual string HyperLinkCssClass {
			get {
				return fHyperLinkCssClass;
			}
			set {
				fHyperLinkCssClass = value;
			}
		}

		#endregion

		#region Un-Declared Properties
		/// <summary>
		/// The official name of the client-side formatter function
		/// </summary>
		public override string FormatterFunctionName {
			get {
				return "DES_HyperLinkFmttr";
			}
		}

		/// <summary>
		/// The text used for a line break within the alert message.
		/// </summary>
		public override string LineBreakText {
			get {
				return @"\n"; // yes, that is to get a backslash and a letter n
			}
		}

		/// <summary>
		/// Returns true if the formatter can do partial formatting of its tokens.
		/// </summary>
		public override bool CanFormatTokens {
			get {
				// Unlike the text formatter, this one reports that it cannot format tokens
				// partially.
				return false;
			}
		}

		#endregion



		/// <summary>
		/// Called to create the HyperLink that shows the ErrorMessage and assigns
		/// properties to it. Allows derived version to change it.
		/// </summary>
		/// <param name="pControl"></param>
		/// <param name="pAction"></param>
		/// <param name="pVisible"></param>
		/// <param name="pParentID"></param>
		/// <param name="pParentClientID"></param>
		protected override void AddTextControls (Control pControl, BaseValidatorAction pAction, bool pVisible,
			string pParentID, string pParentClientID)
		{
			// Create the HyperLink
			HyperLink lLink = new HyperLink ();
			lLink.ID = pParentID + "_Link";
			// The text comes from GetLookedUpHyperLinkText, so HyperLinkTextLookupID
			// can supply localized link text.
			lLink.Text = GetLookedUpHyperLinkText ();
			lLink.CssClass = StyleSheetManager.Current.PrepCssClassForBrowser (HyperLinkCssClass, pControl);
			// Without client script the alert is built on the server, escaped the same way as in
			// AlertImageErrorFormatter. Otherwise NavigateUrl is left for the client formatter.
			if (!pAction.CanEnableClientScript ()) {
				lLink.NavigateUrl = "javascript: alert('" + pAction.GetErrorMessage (true).Replace ("'", @"\'").Replace ("{NEWLINE}", "\\n") + "');";
			}

			pControl.Controls.Add (lLink);
		}

		/// <summary>
		/// Adds the HyperLink in design mode.
		/// </summary>
		/// <param name="pControl"></param>
		/// <param name="pAction"></param>
		protected override void AddDesignModeTextControls (Control pControl, BaseValidatorAction pAction)
		{
			HyperLink lLink = new HyperLink ();
			lLink.Text = HyperLinkText;
			// Design mode uses the class name as is, without PrepCssClassForBrowser. The
			// placeholder URL only makes the link render as a link.
			lLink.CssClass = HyperLinkCssClass;
			lLink.NavigateUrl = "Anything";

			pControl.Controls.Add (lLink);
		}

		#region misc functions
		/// <summary>
		/// Returns the Text property. If a null, it is created.
		/// </summary>
		/// <returns></returns>
		protected virtual string GetLookedUpHyperLinkText ()
		{
			// Cached once per instance, like the HTML lookups. An empty result stays cached.
			if (fLookedupHyperLinkText == null)
				fLookedupHyperLinkText = StringLookup.StringIDLookup (HyperLinkTextLookupID, HyperLinkText,
					StringLookup.StringLookupGroup.ValidationMisc);
			return fLookedupHyperLinkText;
		}
		#endregion



		/// <summary>
		/// Clones all the values of this object into a new object.
		/// </summary>
		/// <returns></returns>
		public override object Clone ()
		{
			HyperLinkErrorFormatter lNew = new HyperLinkErrorFormatter ();
			lNew.Copy (this);
			return lNew;
		}

		/// <summary>
		/// Overrides Copy because this class extends another formatter.
		/// </summary>
		public override void Copy (BaseErrorFormatter pSource)
		{
			base.Copy (pSource);
			// base.Copy already copies the TextErrorFormatter properties. Only the link properties
			// are added here, and only when the source is also a hyperlink formatter.
			if (pSource is HyperLinkErrorFormatter) {
				HyperLinkText = ((HyperLinkErrorFormatter)pSource).HyperLinkText;
				HyperLinkTextLookupID = ((HyperLinkErrorFormatter)pSource).HyperLinkTextLookupID;
				HyperLinkCssClass = ((HyperLinkErrorFormatter)pSource).HyperLinkCssClass;
			}
		}

	} // eoc
} // eons
