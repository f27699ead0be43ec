namespace GarlaNia.DES
{
	using System;
	using System.ComponentModel; // Description
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	/// <summary>
	/// Provides popup icon.
	/// </summary>
	[Description ("Shows an image when there is an error. When you click it, an alert appears with the error message.")]
	public class AlertImageErrorFormatter : BaseImageErrorFormatter
	{

		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public AlertImageErrorFormatter ()
		{
			Name = "Image with alert box";
			// Only the parameterless and (pName, pDisplay) constructors set this default tooltip.
			// The others leave it unset unless a tooltip is passed in.
			ToolTip = "Click here for details.";
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pName"></param>
		/// <param name="pDisplay"></param>
		public AlertImageErrorFormatter (string pName, ValidatorDisplay pDisplay) : base(pName, pDisplay)
		{
			ToolTip = "Click here for details.";
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pDisplay"></param>
		/// <param name="pGapBefore"></param>
		/// <param name="pGapBeforeType"></param>
		/// <param name="pBlinkAllowed"></param>
		/// <param name="pImageURL"></param>
		public AlertImageErrorFormatter (ValidatorDisplay pDisplay, int pGapBefore, GapType pGapBeforeType,
			bool pBlinkAllowed, string pImageURL) : base(pDisplay, pGapBefore, pGapBeforeType, pBlinkAllowed,
				pImageURL)
		{
			Name = "Image with alert box";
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
		public AlertImageErrorFormatter (ValidatorDisplay pDisplay, int pGapBefore, GapType pGapBeforeType,
			bool pBlinkAllowed, string pImageURL,
			String pToolTip, string pToolTipLookupID) : base(pDisplay, pGapBefore, pGapBeforeType, pBlinkAllowed,
				pImageURL)
		{
			Name = "Image with alert box";
			ToolTip = pToolTip;
			ToolTipLookupID = pToolTipLookupID;
		}

		public AlertImageErrorFormatter (ValidatorDisplay pDisplay, Style pControlStyle) : base(pDisplay, pControlStyle)
		{
			Name = "Image with alert box";
		}

		public AlertImageErrorFormatter (ValidatorDisplay pDisplay, Style pControlStyle, int pGapBefore, GapType pGapBeforeType,
			bool pBlinkAllowed, string pImageURL) : base(pDisplay, pControlStyle, pGapBefore, pGapBeforeType, pBlinkAllowed,
				pImageURL)
		{
			Name = "Image with alert box";
		}

		/// <summary>
		/// This overload does not set Name, unlike the others, so Name stays as set by the base
		/// constructor.
		/// </summary>
		public AlertImageErrorFormatter (ValidatorDisplay pDisplay, Style pControlStyle, int pGapBefore, GapType pGapBeforeType,
			bool pBlinkAllowed, string pImageURL, String pToolTip, string pToolTipLookupID) : base(pDisplay, pControlStyle,
				pGapBefore, pGapBeforeType, pBlinkAllowed, pImageURL)
		{
			ToolTip = pToolTip;
			ToolTipLookupID = pToolTipLookupID;
		}
		#endregion

		#region Declared Properties
		[DefaultValue ("Image with alert box")]
		public override string Name {
			get {
				return base.Name;
			}
			set {
				base.Name = value;
			}
		}

		[DefaultValue ("Click here for details.")]
		public override string ToolTip {
			get {
				return base.ToolTip;
			}
			set {
				base.ToolTip = value;
			}
		}

		#endregion

		#region Un-Declared Properties

		/// <summary>
		/// The official name of the client-side formatter function
		/// </summary>
		public override string FormatterFunctionName {
			get {
				return "DES_AlertFmttr";
			}
		}

		/// <summary>
		/// The text used for a line break within the alert message.
		/// </summary>
		public override string LineBreakText {
			get {
				// The two characters are a backslash and "n", written inside a JavaScript string
				// literal, where they become a newline in the alert.
				return @"\n"; // yes, that is to get a backslash and a letter n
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
			// The tooltip is set in every mode. The onclick script is added only when client
			// script cannot handle the click.
			pImageControl.ToolTip = GetLookedUpToolTip ();

			if (!pAction.CanEnableClientScript ()) {
				// Single quotes are escaped with a backslash because the message sits inside a
				// single-quoted JavaScript literal. "{NEWLINE}" becomes the two characters "\n".
				// For example, "It's" with "{NEWLINE}" then "x" gives alert('It\'s\nx').
				pImageControl.Attributes["onclick"] = "javascript:alert('" +
					pAction.GetErrorMessage (true).Replace ("'", @"\'").Replace ("{NEWLINE}", "\\n") +
					"');";
			}
		}

		/// <summary>
		/// Clones all the values of this object into a new object.
		/// </summary>
		/// <returns></returns>
		public override object Clone ()
		{
			AlertImageErrorFormatter lNew = new AlertImageErrorFormatter ();
			lNew.Copy (this);
			return lNew;
		}

	} // eoc
} // eons
