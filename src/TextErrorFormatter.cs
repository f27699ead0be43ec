namespace GarlaNia.DES
{
	using System;
	using System.ComponentModel; // Description
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	/// <summary>
	/// Provides text, optionally on the left as an icon or HTML.
	/// </summary>
	[Description("Places the ErrorMessage on the page as literal text, just like a Label control.")]
	public class TextErrorFormatter : BaseErrorFormatter
	{

		/// <summary>
		/// Determines how GapAfterImage is formatted.
		/// </summary>
		protected GapType fGapAfterImageType;


		// Cached results of looking up HTMLBefore and HTMLAfter.
		protected string fLookedupHTMLBefore;
		/// <summary>
		/// Both caches start null, and null means "not looked up yet"; an empty string is a valid
		/// cached result and is not looked up again.
		/// </summary>
		protected string fLookedupHTMLAfter;

		/// <summary>
		/// These defaults must match the DefaultValue attributes on the properties, or the designer
		/// will persist or drop values wrongly.
		/// </summary>
		protected string fImageURL = "";
		protected ImageAlign fImageAlign = ImageAlign.Middle;
		protected int fGapAfterImage = 1;
		protected string fHTMLBefore = "";
		protected string fHTMLBeforeLookupID = "";
		protected string fHTMLAfter = "";
		protected string fHTMLAfterLookupID = "";

		#region Constructors

		/// <summary>
		/// Default Constructor
		/// </summary>
		public TextErrorFormatter ()
		{
			// Set here to match the DefaultValue on Name; the (pName, pDisplay) constructor leaves
			// the name to the base class.
			Name = "Text";
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pName">the name for this object</param>
		/// <param name="pDisplay">Static, Client or Dynamic</param>
		public TextErrorFormatter (string pName, ValidatorDisplay pDisplay) : base(pName, pDisplay)
		{
		}

		/// <summary>
		/// Complete initialization constructor
		/// </summary>
		/// <param name="pDisplay">whether Static, Client or Dynamic</param>
		/// <param name="pGapBefore"></param>
		/// <param name="pGapBeforeType"></param>
		/// <param name="pBlinkAllowed"></param>
		/// <param name="pImageURL"></param>
		/// <param name="pImageAlign">As inside HTMLBefore or HTMLAfter</param>
		/// <param name="pHTMLBefore"></param>
		/// <param name="pHTMLAfter"></param>
		/// <param name="pHTMLBeforeLookupID"></param>
		/// <param name="pHTMLAfterLookupID"></param>
		public TextErrorFormatter (ValidatorDisplay pDisplay, int pGapBefore, GapType pGapBeforeType,
			bool pBlinkAllowed, string pImageURL, ImageAlign pImageAlign,
			string pHTMLBefore,
			string pHTMLAfter,
			string pHTMLBeforeLookupID,
			string pHTMLAfterLookupID) : base(pDisplay, pGapBefore, pGapBeforeType, pBlinkAllowed)
		{
			Name = "Text";
			ImageURL = pImageURL;
			ImageAlign = pImageAlign;
			HTMLBefore = pHTMLBefore;
			HTMLAfter = pHTMLAfter;
			HTMLBeforeLookupID = pHTMLBeforeLookupID;
			HTMLAfterLookupID = pHTMLAfterLookupID;
		}

		/// <summary>
		/// The shortened constructor using a style sheet
		/// </summary>
		/// <param name="pDisplay"></param>
		/// <param name="pControlStyle">style to obtain font details from</param>
		public TextErrorFormatter (ValidatorDisplay pDisplay, Style pControlStyle) : base(pDisplay, pControlStyle)
		{
			Name = "Text";
		}

		/// <summary>
		/// Complete initialization constructor using a style sheet
		/// </summary>
		/// <param name="pDisplay"></param>
		/// <param name="pControlStyle">style to obtain font details from</param>
		/// <param name="pGapBefore"></param>
		/// <param name="pGapBeforeType"></param>
		/// <param name="pBlinkAllowed"></param>
		/// <param name="pImageURL"></param>
		/// <param name="pImageAlign">As inside HTMLBefore or HTMLAfter</param>
		/// <param name="pHTMLBefore"></param>
		/// <param name="pHTMLAfter"></param>
		/// <param name="pHTMLBeforeLookupID"></param>
		/// <param name="pHTMLAfterLookupID"></param>
		public TextErrorFormatter (ValidatorDisplay pDisplay, Style pControlStyle, int pGapBefore, GapType pGapBeforeType,
			bool pBlinkAllowed, string pImageURL, ImageAlign pImageAlign,
			string pHTMLBefore, 
			string pHTMLAfter, 
			string pHTMLBeforeLookupID,
			string pHTMLAfterLookupID) : base(pDisplay, pControlStyle, pGapBefore, pGapBeforeType, pBlinkAllowed)
		{
			Name = "Text";
			ImageURL = pImageURL;
			ImageAlign = pImageAlign;
			HTMLBefore = pHTMLBefore;
			HTMLAfter = pHTMLAfter;
			HTMLBeforeLookupID = pHTMLBeforeLookupID;
			HTMLAfterLookupID = pHTMLAfterLookupID;
		}
		#endregion


		#region Declared Properties
		[DefaultValue ("Text")]
		public override string Name {
			get {
				return base.Name;
			}
			set {
				base.Name = value;
			}
		}

		/// <summary>
		/// The URL to an optional image that appears to the left of the text in the error message.
		/// Use the token "{DEFAULT}" to use the global default defined in GarlaNia.DES.Globals namespace by the
		/// DefaultImageErrorFormatterImageURL property.
		/// </summary>
		[Category ("Content")]
		[UrlProperty ("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx")]
		[DefaultValue ("")]
		[Description ("The URL to an optional image that appears before the error message text. Use the token \"{DEFAULT}\" to use the global default defined in the DefaultImageErrorFormatterImageURL property.")]
		public virtual string ImageURL {
			get {
				return fImageURL;
			}
			set {
				// Trim throws on null, so ImageURL, HTMLBefore, HTMLAfter and both lookup IDs
				// never accept null. An empty string turns the lead image off.
				fImageURL = value.Trim ();
			}
		}

		/// <summary>
		/// Used when ImageURL is declared. How it is positioned against the text and the
		/// rest of the row.
		/// </summary>
		[DefaultValue (ImageAlign.Middle)]
		[Category ("Content")]
		[Description ("Used when ImageURL is assigned. It positions the image against the error message text and the rest of the row.")]
		public virtual ImageAlign ImageAlign {
			get {
				return fImageAlign;
			}
			set {
				fImageAlign = value;
			}
		}

		/// <summary>
		/// Number of character/pixel gaps to insert in the error messages
		/// </summary>
		[Category ("Content")]
		[DefaultValue (1)]
		[Description ("Number of character or pixel gap to insert between the image and error message.")]
		public virtual int GapAfterImage {
			get {
				return fGapAfterImage;
			}
			set {
				fGapAfterImage = value;
			}
		}

		/// <summary>
		/// Determines how GapAfterImage is formatted.
		/// </summary>
		[Category ("Content")]
		[DefaultValue (GapType.Character)]
		[Description ("Determines how GapAfterImage is formatted.")]
		public virtual GapType GapAfterImageType {
			get {
				return fGapAfterImageType;
			}
			set {
				fGapAfterImageType = value;
			}
		}

		/// <summary>
		/// Optional HTML that appears before the error message
		/// when the ErrorMessage appears.
		/// </summary>
		[Category ("Content")]
		[DefaultValue ("")]
		[Description ("Optional HTML that appears before the error message.")]
		[Localizable (true)]
		[Editor (typeof (StringTypeEditor), typeof (System.Drawing.Design.UITypeEditor))]
		public virtual string HTMLBefore {
			get {
				return fHTMLBefore;
			}
			set {
				fHTMLBefore = value.Trim ();
			}
		}


		/// <summary>
		/// Used as a lookup key in a StringLookupManager.
		/// </summary>
		[Category ("Content")]
		[DefaultValue ("")]
		[Description ("Alternative to HTMLBefore used to lookup from resources, database or files using the key defined here.")]
		[Editor (typeof (StringTypeEditor), typeof (System.Drawing.Design.UITypeEditor))]
		public virtual string HTMLBeforeLookupID {
			get {
				return fHTMLBeforeLookupID;
			}
			set {
				fHTMLBeforeLookupID = value.Trim ();
			}
		}

		/// <summary>
		/// Optional HTML that appears after the error message
		/// when it is visible.
		/// </summary>
		[Category ("Content")]
		[DefaultValue ("")]
		[Description ("Optional HTML that appears after the error message.")]
		[Localizable (true)]
		[Editor (typeof (StringTypeEditor), typeof (System.Drawing.Design.UITypeEditor))]
		public virtual string HTMLAfter {
			get {
				return fHTMLAfter;
			}
			set {
				fHTMLAfter = value.Trim ();
			}
		}

		/// <summary>
		/// Used as a lookup key in a StringLookupManager.
		/// </summary>
		[Category ("Content")]
		[DefaultValue ("")]
		[Description ("Alternative to HTMLAfter used to lookup from resources, database or files using the key defined here.")]
		[Editor (typeof (StringTypeEditor), typeof (System.Drawing.Design.UITypeEditor))]
		public virtual string HTMLAfterLookupID {
			get {
				return fHTMLAfterLookupID;
			}
			set {
				fHTMLAfterLookupID = value.Trim ();
			}
		}

		#endregion

		#region Un-Declared Properties
		/// <summary>
		/// The official name of the client-side formatter function
		/// </summary>
		public override string FormatterFunctionName {
			get {
				return "DES_TextFmttr";
			}
		}

		/// <summary>
		/// Returns true if the formatter can do partial formatting of its tokens.
		/// </summary>
		public override bool CanFormatTokens {
			get {
				return true;
			}
		}

		/// <summary>
		/// The text used for a line break within the error message.
		/// </summary>
		public override string LineBreakText {
			get {
				// Older browsers that lack XHTML support get "<br>" and the rest get "<br />".
				// This requires Globals.Page to be set, so it is read only during a page request.
				if (!Globals.Page.Browser.SupportsXHTMLSyntax)
					return "<br>";
				return "<br />";
			}
		}

		#endregion

		#region AddControls methods

		/// <summary>
		/// Adds the controls in the pControl parameter that implement the formatter.
		/// </summary>
		/// <param name="pControl"></param>
		/// <param name="pAction"></param>
		/// <param name="pVisible">Whether the formatter is supposed to be visible.</param>
		/// <param name="pParentID">The ID of the error message controls are within.</param>
		/// <param name="pParentClientID">The ClientID of the error message controls are within.</param>
		public override void AddControlsBody (Control pControl, BaseValidatorAction pAction, bool pVisible, string pParentID, string pParentClientID)
		{
			// Order of output: HTML before, then the image and its gap, then the message span,
			// then HTML after. Each part is skipped when it is empty.
			string lTemp = GetLookedUpHTMLBefore ();
			if (lTemp.Length > 0) {
				pControl.Controls.Add (new LiteralControl (lTemp));
			}

			AddLeadImage (pControl, pParentID);

			AddTextControls (pControl, pAction, pVisible, pParentID, pParentClientID);

			lTemp = GetLookedUpHTMLAfter ();
			if (lTemp.Length > 0) {
				pControl.Controls.Add (new LiteralControl (lTemp));
			}
		}

		/// <summary>
		/// Called to create the span tag that shows the ErrorMessage and assigns
		/// properties to it. Allows derived version to change it.
		/// </summary>
		/// <param name="pControl">Parent Control</param>
		/// <param name="pAction"></param>
		/// <param name="pVisible"></param>
		/// <param name="pParentID"></param>
		/// <param name="pParentClientID"></param>
		protected virtual void AddTextControls (Control pControl, BaseValidatorAction pAction, bool pVisible,
			string pParentID, string pParentClientID)
		{
			// The span's ID is pParentClientID with "_Txt" after it.
			pControl.Controls.Add (new LiteralControl ("<span id='" + pParentClientID + "_Txt'>"));
			// The message is written on the server only when client script cannot fill the span,
			// or when Display is Static. Otherwise the span is left empty for the client
			// formatter, which finds it by the "_Txt" suffix.
			if (!pAction.CanEnableClientScript () || Display == ValidatorDisplay.Static) {
				// "{NEWLINE}" always becomes "<br />" here, whatever LineBreakText returns for the
				// browser.
				pControl.Controls.Add (new LiteralControl (pAction.GetErrorMessage (true).Replace ("{NEWLINE}", "<br />")));
			}
			pControl.Controls.Add (new LiteralControl ("</span>"));
		}

		/// <summary>
		/// Adds the controls shown in design mode.
		/// </summary>
		/// <param name="pControl"></param>
		/// <param name="pAction"></param>
		protected override void AddDesignModeControlsBody (Control pControl, BaseValidatorAction pAction)
		{
			// The caches are cleared so that design-time edits to HTMLBefore or the lookup ID show
			// at once instead of the first value looked up.
			fLookedupHTMLBefore = null;
			string lTemp = GetLookedUpHTMLBefore ();
			if (lTemp.Length > 0) {
				pControl.Controls.Add (new LiteralControl (lTemp));
			}

			// In design mode the control's own ID stands in for the parent ID when the image ID is
			// built.
			AddLeadImage (pControl, pControl.ID);

			AddDesignModeTextControls (pControl, pAction);
			fLookedupHTMLAfter = null;
			lTemp = GetLookedUpHTMLAfter ();
			if (lTemp.Length > 0) {
				pControl.Controls.Add (new LiteralControl (lTemp));
			}
		}

		/// <summary>
		/// Called by AddDesignModeControlsBody to add the text in design mode.
		/// </summary>
		/// <param name="pControl"></param>
		/// <param name="pAction"></param>
		protected virtual void AddDesignModeTextControls (Control pControl, BaseValidatorAction pAction)
		{
			// Falls back to ErrorMessage when ErrorMessageLookupID finds nothing. An empty result
			// adds no control.
			string lTemp = StringLookup.StringIDLookup (pAction.ErrorMessageLookupID, pAction.ErrorMessage, StringLookup.StringLookupGroup.ErrorMessages);
			if (lTemp.Length > 0) {
				pControl.Controls.Add (new LiteralControl (lTemp));
			}
		}
		#endregion



		#region misc functions

		/// <summary>
		/// Adds the Image at the left, if the user set it
		/// </summary>
		/// <param name="pControl"></param>
		/// <param name="pParentID"></param>
		protected virtual void AddLeadImage (Control pControl, string pParentID)
		{
			// Handle the image
			if (fImageURL.Length > 0) {
				Image lImage = new Image ();
				lImage.EnableViewState = false;
				// The ID is set only during a request, so the design surface never gets an ID. At
				// run time a parent ID of "X" gives "X_Img".
				if (HttpContext.Current != null) {
					lImage.ID = pParentID + "_Img";
				}
				// Only an exact "{DEFAULT}" is swapped for the global URL; a URL that merely
				// contains the token is kept as written.
				string lURL = (ImageURL == "{DEFAULT}") ? Globals.DefaultImageErrorFormatterImageURL : ImageURL;
				lImage.ImageUrl = Globals.ConvertUrlWithSiteRoot (lURL);
				lImage.ImageAlign = ImageAlign;
				// Called after ImageAlign is assigned, so that it adjusts the final alignment
				// value.
				Globals.FixImageAlignProperty (lImage);
				// Add the image
				lImage.GenerateEmptyAlternateText = true;
				pControl.Controls.Add (lImage);
				// place the gap between the image and text
				string lhtml = GetGap (GapAfterImage, GapAfterImageType);
				if (lhtml.Length > 0) {
					pControl.Controls.Add (new LiteralControl (lhtml));
				}

			}
		}

		/// <summary>
		/// Returns the HTML before are there are. If a null, they are created.
		/// </summary>
		/// <returns></returns>
		protected virtual string GetLookedUpHTMLBefore ()
		{
			// Looked up once and cached on this instance, so later changes to HTMLBefore or
			// HTMLBeforeLookupID are not seen until the cache is set to null.
			if (fLookedupHTMLBefore == null)
				fLookedupHTMLBefore = StringLookup.StringIDLookup (HTMLBeforeLookupID, HTMLBefore,
					StringLookup.StringLookupGroup.ValidationMisc);
			return fLookedupHTMLBefore;
		}

		/// <summary>
		/// Returns the HTML after are there are. If a null, they are created.
		/// </summary>
		/// <returns></returns>
		protected virtual string GetLookedUpHTMLAfter ()
		{
			if (fLookedupHTMLAfter == null)
				fLookedupHTMLAfter = StringLookup.StringIDLookup (HTMLAfterLookupID, HTMLAfter,
					StringLookup.StringLookupGroup.ValidationMisc);
			return fLookedupHTMLAfter;
		}
		#endregion



		/// <summary>
		/// Clones all the values of this object into a new object.
		/// </summary>
		/// <returns></returns>
		public override object Clone ()
		{
			// The parameterless constructor is used, so the copy starts with default values before
			// Copy overwrites them. The lookup caches are not copied and are filled again on first
			// use.
			TextErrorFormatter lNew = new TextErrorFormatter ();
			lNew.Copy (this);
			return lNew;
		}

		/// <summary>
		/// Overrides Copy because this class extends another formatter.
		/// </summary>
		public override void Copy (BaseErrorFormatter pSource)
		{
			base.Copy (pSource);
			// base.Copy runs first. A source that is not a TextErrorFormatter gives only the base
			// properties and leaves this class's defaults in place.
			if (pSource is TextErrorFormatter) {
				ImageURL = ((TextErrorFormatter)pSource).ImageURL;
				ImageAlign = ((TextErrorFormatter)pSource).ImageAlign;
				GapAfterImage = ((TextErrorFormatter)pSource).GapAfterImage;
				GapAfterImageType = ((TextErrorFormatter)pSource).GapAfterImageType;
				HTMLBefore = ((TextErrorFormatter)pSource).HTMLBefore;
				HTMLAfter = ((TextErrorFormatter)pSource).HTMLAfter;
				HTMLBeforeLookupID = ((TextErrorFormatter)pSource).HTMLBeforeLookupID;
				HTMLAfterLookupID = ((TextErrorFormatter)pSource).HTMLAfterLookupID;
			}
		}

	} // eoc
} // eons
