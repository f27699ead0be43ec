namespace GarlaNia.DES
{
	using System;
	using System.ComponentModel; // Description
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	/// <summary>
	/// Provides tooltip icon.
	/// </summary>
	[Description ("Shows an image when there is an error. It shows the error message in a tooltip.")]
	public class TooltipImageErrorFormatter : BaseImageErrorFormatter
	{

		#region Constructors
		/// <summary>
		/// Default constructor
		/// </summary>
		public TooltipImageErrorFormatter ()
		{
			Name = "Image with tooltip";
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pName"></param>
		/// <param name="pDisplay"></param>
		public TooltipImageErrorFormatter (string pName, ValidatorDisplay pDisplay) : base(pName, pDisplay)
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
		/// <param name="pToolTip"></param>
		/// <param name="pToolTipLookupID"></param>
		public TooltipImageErrorFormatter (ValidatorDisplay pDisplay, int pGapBefore, GapType pGapBeforeType,
			bool pBlinkAllowed, string pImageURL, String pToolTip, string pToolTipLookupID) : base(pDisplay, pGapBefore, pGapBeforeType,
				pBlinkAllowed, pImageURL)
		{
			Name = "Image with tooltip";
			ToolTip = pToolTip;
			ToolTipLookupID = pToolTipLookupID;

		}

		/// <summary>
		/// Constructor using a Style object.
		/// </summary>
		/// <param name="pDisplay"></param>
		/// <param name="pControlStyle">style to obtain font details from</param>
		public TooltipImageErrorFormatter (ValidatorDisplay pDisplay, Style pControlStyle) : base(pDisplay, pControlStyle)
		{
			Name = "Image with tooltip";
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
		/// <param name="pToolTip"></param>
		/// <param name="pToolTipLookupID"></param>
		public TooltipImageErrorFormatter (ValidatorDisplay pDisplay, Style pControlStyle, int pGapBefore, GapType pGapBeforeType,
			bool pBlinkAllowed, string pImageURL, String pToolTip, string pToolTipLookupID) : base(pDisplay, pControlStyle, pGapBefore, 
				pGapBeforeType, pBlinkAllowed, pImageURL)
		{
			Name = "Image with tooltip";
			ToolTip = pToolTip;
			ToolTipLookupID = pToolTipLookupID;
		}
		#endregion

		#region Declared Properties

		[DefaultValue ("Image with tooltip")]
		public override string Name {
			get {
				return base.Name;
			}
			set {
				base.Name = value;
			}
		}

		/// <summary>
		/// Hidden from the designer.
		/// </summary>
		[Browsable (false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public override string ToolTip {
			get {
				return base.ToolTip;
			}
			set {
				base.ToolTip = value;
			}
		}

		/// <summary>
		/// Hidden from the designer and not serialized, because this formatter fills the tooltip
		/// from the error message and not from a fixed text.
		/// </summary>
		[Browsable (false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public override string ToolTipLookupID {
			get {
				return base.ToolTipLookupID;
			}
			set {
				base.ToolTipLookupID = (value != null) ? value.Trim () : "";
			}
		}

		[Browsable (false)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public override string ToolTipUsesPopupViewName {
			get {
				return base.ToolTipUsesPopupViewName;
			}
			set {
				base.ToolTipUsesPopupViewName = value;
			}
		}

		#endregion

		#region Un-Declared Properties

		/// <summary>
		/// The official name of the client-side formatter function
		/// </summary>
		public override string FormatterFunctionName {
			get {
				return "DES_TTFmttr";
			}
		} // eof FormatterFunctionName

		/// <summary>
		/// The text used for a line break within the tooltip.
		/// </summary>
		public override string LineBreakText {
			get {
				if (HttpContext.Current == null)
					return "";
				// Returns empty when there is no request, or when the browser has no multiline
				// tooltips. In that case lines are joined without a separator.
				if (!Globals.Page.Browser.SupportsMultilineTooltip)
					return "";
				return ("\r");
			}
		}

		#endregion

		/// <summary>
		/// Called before the formatter is added to the page and lets you assign
		/// properties to the Image control in the validator.
		/// </summary>
		/// <param name="pImageControl">The Image control to modify</param>
		/// <param name="pAction">Access to the associated validator object</param>
		/// <param name="pVisible"></param>
		public override void AddPropertiesToImage (Image pImageControl, BaseValidatorAction pAction, bool pVisible)
		{
			// When client script is on, the client formatter sets the tooltip and the server
			// leaves it blank.
			if (!pAction.CanEnableClientScript ()) {
				string lMessage = pAction.GetErrorMessage (true);
				// The same multiline test as LineBreakText. Without multiline support, every kind
				// of line break, including "{NEWLINE}", becomes one space.
				if (!pAction.DESPage.Browser.SupportsMultilineTooltip) {
					lMessage = lMessage.Replace ("\n", " ");
					lMessage = lMessage.Replace ("\r", " ");
					lMessage = lMessage.Replace ("{NEWLINE}", " ");
				} else {
					lMessage = lMessage.Replace ("{NEWLINE}", "\r");
				}
				pImageControl.ToolTip = lMessage;
			}
		}

		/// <summary>
		/// Clones all the values of this object into a new object.
		/// </summary>
		/// <returns></returns>
		public override object Clone ()
		{
			TooltipImageErrorFormatter lNew = new TooltipImageErrorFormatter ();
			lNew.Copy(this);
			return lNew;
		}

	} // eoc
} // eons
