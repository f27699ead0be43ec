/*
 * Renders a table cell whose button is an img tag, and a click posts the column's CommandName and
 * CommandArgument back to the formatter's owner control. The base button class writes the
 * looked-up HTMLBefore, then this tag, then the looked-up HTMLAfter inside the td. It also turns
 * off the cell-level onclick, so the image carries the only click script. Text serves as the alt
 * text and is resolved through TextLookupID in the DateTime lookup group.
 */
using System;
using System.ComponentModel; // DisplayName, DefaultPropertyAttribute
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text; // StringBuilder
using System.Web;

namespace GarlaNia.DES {
  /// <summary>
  /// Defines a button that looks like an image.
  /// </summary>
  public class ImageButtonTRColumn : BaseButtonTRColumn {

    protected string fImageUrl="";

    #region Constructors

    public ImageButtonTRColumn() {
      // An image button has no label by default, unlike the base default of "Button", so the alt
      // attribute renders empty until Text is set.
      fText = ""; // there is not usually any text to put by an image button.
    }
    public ImageButtonTRColumn(string pImageUrl, string pAltText) : base(pAltText) {
      ImageUrl = pImageUrl;
    }
    public ImageButtonTRColumn(string pImageUrl, string pAltText, 
      string pCommandName, string pCommandArgument) : base(pAltText, pCommandName, pCommandArgument) {
      ImageUrl = pImageUrl;
    }
    public ImageButtonTRColumn(string pImageUrl, string pAltText, 
      string pCommandName, string pCommandArgument,
      string pHTMLBefore, string pHTMLAfter, 
      Unit pWidth, int pColSpan, 
      string pCssClass, 
      HorizontalAlign pHorizontalAlign, VerticalAlign pVerticalAlign) : base(pAltText, pCommandName, pCommandArgument, pHTMLBefore,pHTMLAfter, pWidth, pColSpan, pCssClass, pHorizontalAlign, pVerticalAlign) {
      ImageUrl = pImageUrl;
    }

		#endregion

		#region Properties

    /// <summary>
    /// Set the source for the image.
    /// </summary>
    [Editor(typeof(System.Web.UI.Design.ImageUrlEditor), 
      typeof(System.Drawing.Design.UITypeEditor)),
      System.Web.UI.UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx"), 
      DefaultValue(""), 
      Category("Appearance"),
      Description("The URL to the image file shown in the button.")]
    public virtual string ImageUrl {
			get {return fImageUrl;} 
			// Trimming means a URL of only spaces is stored as "" and Name reports it as
			// unassigned.
			set {fImageUrl = value.Trim();}
		}
    /// <summary>
    /// Obsolete. See ImageUrl.
    /// </summary>
    [Obsolete("New property name: ImageUrl. This name still works for SET but not for GET."), 
    DefaultValue(""), 
    Browsable(false), 
    EditorBrowsable(EditorBrowsableState.Never)]
    public string xImageUrl { get {return "";} set {ImageUrl = value;}}

    /// <summary>
    /// Overridden only to give the designer a default of "", which matches the parameterless
    /// constructor.
    /// </summary>
    [Category("Appearance"), 
    Description("The alt text when the image is missing."), 
    DefaultValue("")]
    public override string Text {
      get { return base.Text; } 
      set { base.Text = value; }
    }
    #endregion

    #region Methods
    protected override void GetButtonTag(
      SpecialDates pSpecialDates, 
      BaseSpecialDatesFormatter pSpecialDatesFormatter,
      StringBuilder pHTML) {
      // Build the IMAGE tag
      pHTML.Append("<img ");
      // Passing true makes the script end with the postback reference for "SDOC|" + CommandName +
      // "|" + CommandArgument, followed by "; return false;".
      pHTML.Append(GetOnClickScript(pSpecialDatesFormatter, true, CommandName, CommandArgument));
      pHTML.Append(" src='");
      pHTML.Append(Globals.ConvertUrlWithSiteRoot(fImageUrl));
      pHTML.Append("'");
			pHTML.Append(" alt='");
      // Encoding keeps quotes and angle brackets in the alt text from ending the single-quoted
      // attribute.
      pHTML.Append(HttpUtility.HtmlEncode(GetLookedUpText()));
			pHTML.Append("'");
			pHTML.Append("/>");

    }
    /// <summary>
    /// Used by the designer to describe the column.
    /// </summary>
    public override string Name { 
      // Uses the stored URL as typed, not the converted one written into src.
      get {if (fImageUrl.Length > 0) {
          return "ImageButton: " + fImageUrl;
        } else {
          return "ImageButton: [ImageUrl unassigned]";
        }
      }
    }
		#endregion
	} // ImageButtonTRColumn
}
