/*
 * Renders a table cell whose button is a hyperlink, with HTMLBefore and HTMLAfter placed around it
 * by the base button class. A click runs the column's client script and posts CommandName and
 * CommandArgument back through the formatter's owner control.
 */
using System.ComponentModel; // DisplayName, DefaultPropertyAttribute
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text; // StringBuilder
using System.Web;

namespace GarlaNia.DES {
  /// <summary>
  /// Defines a button that looks like a hyperlink.
  /// </summary>
  public class LinkButtonTRColumn : BaseButtonTRColumn {

    #region Constructors

    /// <summary>
    /// Default constructor.
    /// </summary>
    public LinkButtonTRColumn() {
    }
    public LinkButtonTRColumn(string pText) : base(pText) {
    }
    public LinkButtonTRColumn(string pText, 
      string pCommandName, string pCommandArgument) : base(pText, pCommandName, pCommandArgument) {
    }
    public LinkButtonTRColumn(string pText, 
      string pCommandName, string pCommandArgument,
      string pHTMLBefore, string pHTMLAfter, 
      Unit pWidth, int pColSpan, 
      string pCssClass, 
      HorizontalAlign pHorizontalAlign, VerticalAlign pVerticalAlign) : base(pText, pCommandName, pCommandArgument, pHTMLBefore,pHTMLAfter, pWidth, pColSpan, pCssClass, pHorizontalAlign, pVerticalAlign) {
    }

		#endregion

		#region Methods 

    /// <summary>
    /// Renders the button code.
    /// </summary>
    protected override void GetButtonTag(
      SpecialDates pSpecialDates, 
      BaseSpecialDatesFormatter pSpecialDatesFormatter,
      StringBuilder pHTML) {

      // The href does nothing by itself; the click is handled by the onclick added next, which
      // ends in "return false;".
      pHTML.Append("<a href='javascript:false;'");
      pHTML.Append(GetOnClickScript(pSpecialDatesFormatter, true, CommandName, CommandArgument));
			pHTML.Append("/>");
      // The label is HTML-encoded and shown as literal text, while LabelTRColumn appends its text
      // unencoded.
      pHTML.Append(HttpUtility.HtmlEncode(GetLookedUpText()));
      pHTML.Append("</a>");
    }
    /// <summary>
    /// Used by the designer to describe the column.
    /// </summary>
    public override string Name { 
      // The designer name reads the raw Text, not the looked-up value, so a column that uses
      // TextLookupID still shows its Text here.
      get {if (fText.Length > 0) {
          return "LinkButton: " + fText;
        } else {
          return "LinkButton: [needs a label]";
        }
      }
    }
		#endregion
	} // LinkButtonTRColumn

}
