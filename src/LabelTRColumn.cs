using System.ComponentModel; // DisplayName, DefaultPropertyAttribute
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text; // StringBuilder
using System.Web;

namespace GarlaNia.DES {
	/// <summary>
	/// Defines a column containing simple text.
	/// </summary>
	public class LabelTRColumn : BaseTextTRColumn {
		#region Constructors

    /// <summary>
    /// Default Constructor.
    /// </summary>
    public LabelTRColumn() {
    }
    public LabelTRColumn(string pText) : base(pText) {
    }
    public LabelTRColumn(string pText, 
      Unit pWidth, int pColSpan, 
      string pCssClass, 
      HorizontalAlign pHorizontalAlign, VerticalAlign pVerticalAlign) : base(pText, pWidth, pColSpan, pCssClass, pHorizontalAlign, pVerticalAlign) 
    {
    }
		#endregion

		#region Properties

    /// <summary>
    /// The HTML to use in the column.
    /// </summary>
    [Category("Appearance")]
    [DefaultValue("")]
    [Description("The HTML that appears in the column. Use the time row tokens to show data from a time row.")]
    public override string Text
    {
      get { return base.Text; }
      set { base.Text = value; }
    }

		#endregion

		#region Methods

    protected override void GetCellInnerHTML(
      SpecialDates pSpecialDates, 
      BaseSpecialDatesFormatter pSpecialDatesFormatter,
      StringBuilder pHTML) {
      
      // An empty cell gets a non-breaking space so the td is not rendered empty.
      if (GetLookedUpText().Length == 0)
        pHTML.Append("&nbsp;");
      else {
        // Appended without encoding because this column's text is HTML.
        pHTML.Append(GetLookedUpText());
      }
    }
    /// <summary>
    /// Used by the designer to describe the column.
    /// </summary>
    public override string Name { 
      // Shows the raw Text, not the looked-up text, so a column that relies only on TextLookupID
      // shows as unassigned.
      get {if (fText.Length > 0) {
          return "Label: " + fText;
        } else {
          return "Label: [unassigned]";
        }
      }
    }
		#endregion
	} // LabelTRColumn
}
