namespace GarlaNia.DES
{
	using System;
	using System.ComponentModel; // Description
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	/// <summary>
	/// Abstract class used for Error Formatters that use Image controls.
	/// You can also use this as the basis of creating your own error formatter.
	/// </summary>
	public abstract class BaseImageErrorFormatter : BaseErrorFormatter
	{
		/// <summary>
		/// Both values default to the token, so a new image formatter shows the global image and
		/// alt text until they are set.
		/// </summary>
		protected string fImageURL = "{DEFAULT}";
		protected string fImageAltText = "{DEFAULT}";

		#region Constructors
		/// <summary>
		/// Blank constructor
		/// </summary>
		public BaseImageErrorFormatter ()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pName"></param>
		/// <param name="pDisplay"></param>
		public BaseImageErrorFormatter (string pName, ValidatorDisplay pDisplay) : base(pName, pDisplay)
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
		public BaseImageErrorFormatter (ValidatorDisplay pDisplay, int pGapBefore, GapType pGapBeforeType,
			bool pBlinkAllowed, string pImageURL) : base(pDisplay, pGapBefore, pGapBeforeType, pBlinkAllowed)
		{
			ImageURL = pImageURL;
		}

		/// <summary>
		/// Constructor using a Style object.
		/// </summary>
		/// <param name="pDisplay"></param>
		/// <param name="pControlStyle">style to obtain font details from</param>
		public BaseImageErrorFormatter (ValidatorDisplay pDisplay, Style pControlStyle) : base(pDisplay, pControlStyle)
		{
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
		public BaseImageErrorFormatter (ValidatorDisplay pDisplay, Style pControlStyle, int pGapBefore, GapType pGapBeforeType,
			bool pBlinkAllowed, string pImageURL) : base(pDisplay, pControlStyle, pGapBefore, pGapBeforeType, pBlinkAllowed)
		{
			ImageURL = pImageURL;
		}

		#endregion		

		#region Declared Properties


		/// <summary>
		/// The URL to Image object.
		/// Use the token {DEFAULT} to use the global default defined in GarlaNia.DES.Globals namespace by the
		/// DefaultImageErrorFormatterImageURL property.
		/// </summary>
		[Description ("The URL to the image file. Use the token {DEFAULT} to use the global default defined in GarlaNia.DES.Globals.DefaultImageErrorFormatterImageURL or the custom.DES.config file.")]
		[Category ("Content")]
		[Editor (typeof (StringTypeEditor), typeof (System.Drawing.Design.UITypeEditor))]
		[UrlProperty ("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx")]
		[DefaultValue ("{DEFAULT}")]
		public virtual string ImageURL {
			get {
				return fImageURL;
			}
			set {
				fImageURL = value.Trim ();
			}
		}

		/// <summary>
		/// The alternate text of Image object.
		/// When browser can not load the Image, it uses this text to display.
		/// Use the token {DEFAULT} to use the global default defined in GarlaNia.DES.Globals namespace by the
		/// DefaultImageErrorFormatterImageAltText property.
		/// </summary>
		[Category ("Content")]
		[Localizable (true)]
		[Editor (typeof (StringTypeEditor), typeof (System.Drawing.Design.UITypeEditor))]
		[DefaultValue ("{DEFAULT}")]
		[Description ("When the browser cannot load the Image, this text is displayed. Use the token {DEFAULT} to use the global default defined in GarlaNia.DES.Globals.DefaultImageErrorFormatterImageAltText or the custom.DES.config file.")]
		public virtual string ImageAltText {
			get {
				return fImageAltText;
			}
			set {
				fImageAltText = value.Trim ();
			}
		}

		#endregion

		#region new AddControls methods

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
			// Create the image control
			Image lImage = new Image ();
			lImage.EnableViewState = false;
			// The ID is set without checking HttpContext, unlike the text formatter's lead image.
			// "X" gives "X_Img", the ID the client formatter looks for.
			lImage.ID = pParentID + "_Img";
			// Replace swaps every occurrence of the token, so "{DEFAULT}" can also sit inside a
			// longer URL. Note that TextErrorFormatter only swaps an exact match.
			string lURL = ImageURL.Replace ("{DEFAULT}", Globals.DefaultImageErrorFormatterImageURL);
			lImage.ImageUrl = Globals.ConvertUrlWithSiteRoot (lURL);
			lImage.AlternateText = ImageAltText.Replace ("{DEFAULT}", Globals.DefaultImageErrorFormatterImageAltText);
			// When the alt text resolves to empty, an empty alt attribute is still written.
			lImage.GenerateEmptyAlternateText = true;
			// The hook runs before the image is added to pControl, so subclasses set the tooltip
			// and onclick on a detached control.
			AddPropertiesToImage (lImage, pAction, pVisible);
			pControl.Controls.Add (lImage);
		}

		/// <summary>
		/// Called before the formatter is added to the page and lets you assign
		/// properties to the Image control in the validator.
		/// </summary>
		/// <param name="pImageControl">The Image control to modify</param>
		/// <param name="pAction">Access to the associated validator object</param>
		/// <param name="pVisible"></param>
		public virtual void AddPropertiesToImage (Image pImageControl, BaseValidatorAction pAction, bool pVisible)
		{
		}

		/// <summary>
		/// Places the image in the control as a lead
		/// </summary>
		/// <param name="pControl"></param>
		/// <param name="pAction"></param>
		protected override void AddDesignModeControlsBody (Control pControl, BaseValidatorAction pAction)
		{
			Image lImage = new Image ();
			lImage.EnableViewState = false;
			// Design mode sets only the URL: no ID, no alt text and no hook, so no tooltip or
			// script appears on the design surface.
			string lURL = ImageURL.Replace ("{DEFAULT}", Globals.DefaultImageErrorFormatterImageURL);
			lImage.ImageUrl = Globals.ConvertUrlWithSiteRoot (lURL);
			pControl.Controls.Add (lImage);
		}

		#endregion

		/// <summary>
		/// Copies the properties from the BaseErrorFormatter source parameter.
		/// </summary>
		/// <param name="pSource">The source formatter to use when populating the
		/// properties of this class .</param>
		public override void Copy (BaseErrorFormatter pSource)
		{
			base.Copy (pSource);
			// Image properties are copied only from another image formatter. Other sources keep
			// the "{DEFAULT}" values.
			if (pSource is BaseImageErrorFormatter) {
				ImageURL = ((BaseImageErrorFormatter)pSource).ImageURL;
				ImageAltText = ((BaseImageErrorFormatter)pSource).ImageAltText;
			}
		}

	} // eoc
} // eons
