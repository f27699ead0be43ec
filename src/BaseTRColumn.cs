using System;
using System.ComponentModel; // DisplayName, DefaultPropertyAttribute
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text; // StringBuilder
using System.Web;

namespace GarlaNia.DES {
	/// <summary>
  /// Contains all the data for one column in the table within the TableCellFormatter.
	/// </summary>
  public abstract class BaseTRColumn {
    /// <summary>
    /// Set only through SetOwner. GetCellHTML reads Owner.Owner whenever CssClass is non-empty, so
    /// SetOwner must run before such a column is rendered.
    /// </summary>
    protected BaseSpecialDatesFormatter fOwner;

    /// <summary>
    /// The alignment of the text. Allows inheritors to set it.
    /// </summary>
    protected HorizontalAlign fHorizontalAlign;
    /// <summary>
    /// The alignment of the text. Allows inheritors to set it.
    /// </summary>
    protected VerticalAlign fVerticalAlign;

    /// <summary>
    /// Defaults that GetCellHTML leaves out of the markup: an empty width, a ColSpan of 1, empty
    /// strings, and ClickSelects true, which adds no stop-bubble call.
    /// </summary>
    protected Unit fWidth = Unit.Empty;
    protected int fColSpan = 1;
    protected string fCssClass = "";
    protected string fToolTip = "";
    protected string fOnClientSideClick = "";
    protected bool fClickSelects = true;

    #region Constructors

    /// <summary>
    /// Default constructor.
    /// </summary>
    public BaseTRColumn() {
    }

    /// <summary>
    /// Assigns through the property setters, so ColSpan is validated and CssClass is trimmed. A
    /// null CssClass throws from Trim.
    /// </summary>
    public BaseTRColumn(Unit pWidth, int pColSpan, 
      string pCssClass, 
      HorizontalAlign pHorizontalAlign, VerticalAlign pVerticalAlign) {
        Width = pWidth;
        ColSpan = pColSpan;
        CssClass = pCssClass;
        HorizontalAlign = pHorizontalAlign;
        VerticalAlign = pVerticalAlign;
    }

    #endregion

		#region Properties

    /// <summary>
    /// Allows object to access other ojects in its collection.
    /// </summary>
    [Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public BaseSpecialDatesFormatter Owner
    {
      get { return fOwner; }
    }

    /// <summary>
    /// The owner calls this to establish its relationship.
    /// </summary>
    /// <param name="pOwner"></param>
    internal void SetOwner(BaseSpecialDatesFormatter pOwner)
    {
      fOwner = pOwner;
    }
    /// <summary>
    /// The width of the column.
    /// </summary>
    [Description("Width of the column. Can be in pixels ('100px') or a percentage ('10%')."), 
    DefaultValue(typeof(Unit),""), 
    Category("Appearance")]
    public virtual Unit Width { get {return fWidth;} set {fWidth = value;}}
    /// <summary>
    /// Obsolete. See Width.
    /// </summary> 
    [Obsolete("New property name: Width. This name still works for SET but not for GET."), 
    DefaultValue(typeof(Unit), ""), 
    Browsable(false), 
    EditorBrowsable(EditorBrowsableState.Never)]
    public Unit xWidth {get {return Unit.Empty; } set { Width = value;}}

    /// <summary>
    /// The ColSpan for this column.
    /// </summary>
    [Description("When > 1, its the number of table columns it spans"), 
    DefaultValue(1), 
    Category("Appearance")]
    public virtual int ColSpan { get {return fColSpan;} 
      set {
        // Zero or negative spans are rejected here, so fColSpan is always at least 1.
        if (value < 1)
          throw new ArgumentException("ColSpan must be 1 or higher.");
        fColSpan = value; } }
    /// <summary>
    /// Obsolete. See ColSpan.
    /// </summary> 
		[Obsolete("New property name: ColSpan. This name still works for SET but not for GET."), 
			DefaultValue(1), 
			Browsable(false), 
			EditorBrowsable(EditorBrowsableState.Never)]
		public int xColSpan { get {return 1;} set {ColSpan = value;}}
		/// <summary>
    /// The cascaded style sheet class name for the control.
    /// </summary>
    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    Description("The style sheet class applied to this column. If blank, no style sheet is applied."),
    DefaultValue(""), Category("Appearance")]
    public virtual string CssClass { 
			get {return fCssClass;} 
			// Trim runs on every assignment, so a null value throws NullReferenceException.
			// Surrounding spaces never reach the class attribute.
			set {fCssClass = value.Trim();}
		}
    /// <summary>
    /// Obsolete. See CssClass.
    /// </summary>
    [Obsolete("New property name: CssClass. This name still works for SET but not for GET."), 
			DefaultValue(""), 
			Browsable(false), 
			EditorBrowsable(EditorBrowsableState.Never)]
    public string xCssClass { get {return "";} set {CssClass = value;}}

    /// <summary>
    /// The alignment of the text within the cell.
    /// </summary>
    [Description("The alignment of the contents of the column."), 
    DefaultValue(HorizontalAlign.NotSet), 
    Category("")]
    public virtual HorizontalAlign HorizontalAlign { get {return fHorizontalAlign;} set {fHorizontalAlign = value;}}
    /// <summary>
    /// Obsolete. See HorizontalAlign.
    /// </summary> 
    [Obsolete("New property name: HorizontalAlign. This name still works for SET but not for GET."), 
			DefaultValue(HorizontalAlign.NotSet), 
			Browsable(false), 
			EditorBrowsable(EditorBrowsableState.Never)]
		public HorizontalAlign xHorizontalAlign { get {return HorizontalAlign.NotSet;} set {HorizontalAlign = value;}}
    /// <summary>
    /// How to vertically align the column along the row.
    /// </summary>
    [Description(@"The vertical alignment of the contents of the column."),
    DefaultValue(VerticalAlign.NotSet), 
    Category("")]
    public virtual VerticalAlign VerticalAlign { get{return fVerticalAlign;} set{fVerticalAlign = value;}}
    /// <summary>
    /// Obsolete. See VerticalAlign.
    /// </summary> 
    [Obsolete("New property name: VerticalAlign. This name still works for SET but not for GET."),
    DefaultValue(VerticalAlign.NotSet),
    Browsable(false), 
    EditorBrowsable(EditorBrowsableState.Never)]
    public VerticalAlign xVerticalAlign { get{return VerticalAlign.NotSet;} set{VerticalAlign = value;}}


    /// <summary>
    /// When defined, this is an explicit tooltip applied to the entire column.
    /// </summary>
    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
    Description("When assigned, a tooltip is assigned to the entire cell."), 
    DefaultValue(""), 
    Category("Appearance")]
    public virtual string ToolTip {
			get {return fToolTip;} 
			set {fToolTip = value.Trim();}
		}
		/// <summary>
    /// Obsolete. See ToolTip.
    /// </summary> 
    [Obsolete("New property name: ToolTip. This name still works for SET but not for GET."), 
			DefaultValue(""), 
			Browsable(false), 
			EditorBrowsable(EditorBrowsableState.Never)]
    public string xTooltip { get {return "";} set {ToolTip = value;}}

    /// <summary>
    /// Optional, javascript that is performs an onclick event for the entire cell.
    /// </summary>
    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
    Description("When assigned, this is javascript code that is attached to the client-side onclick event."), 
    DefaultValue(""), 
    Category("Behavior")]
    public virtual string OnClientSideClick {
			get {return fOnClientSideClick;} 
			set {fOnClientSideClick = value.Trim();}
		}
    /// <summary>
    /// Obsolete. See OnClientSideClick.
    /// </summary> 
    [Obsolete("New property name: OnClientSideClick. This name still works for SET but not for GET."), 
			DefaultValue(""), 
			Browsable(false), 
			EditorBrowsable(EditorBrowsableState.Never)]
    public string xOnClientSideClick { get {return "";} set {OnClientSideClick = value;}}

    /// <summary>
    /// If a client side click event is assigned, you may want to stop the click on the cell from also triggering a selection.
    /// </summary>
    [Description("When true, a click on this element will also select the cell. When false, it will not."), 
    DefaultValue(true), 
    Category("Behavior")]
    public virtual bool ClickSelects { get {return fClickSelects;} set {fClickSelects = value;}}
    /// <summary>
    /// Obsolete. See ClickSelects.
    /// </summary>
    [Obsolete("New property name: ClickSelects. This name still works for SET but not for GET."),
    DefaultValue(true), 
    Browsable(false), 
    EditorBrowsable(EditorBrowsableState.Never)]
    public bool xClickSelectsB { get {return true;} set {ClickSelects = value;}}
		#endregion

		#region Methods

    /// <summary>
    /// Gets what to put inside the TD tag.
    /// </summary>
    /// <param name="pSpecialDates"></param>
    /// <param name="pSpecialDatesFormatter">Access to its data and methods</param>
    /// <param name="pHTML"></param>
    protected abstract void GetCellInnerHTML(SpecialDates pSpecialDates, BaseSpecialDatesFormatter pSpecialDatesFormatter, StringBuilder pHTML);

    /// <summary>
    /// Used by the designer to describe the column.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public abstract string Name { get; }

    /// <summary>
    /// Gets the HTML for this cell.
    /// </summary>
    /// <param name="pSpecialDates">Provides access of the selected date states to display this column</param>
    /// <param name="pSpecialDatesFormatter"></param>
    /// <param name="pHTML"></param>
    public virtual void GetCellHTML(SpecialDates pSpecialDates, BaseSpecialDatesFormatter pSpecialDatesFormatter, StringBuilder pHTML) {

      // Attributes go in this order: class, colspan, style, onclick, title. The tag closes before
      // the subclass appends its inner markup.
      pHTML.Append("<td");
			if (fCssClass.Length > 0) {
				pHTML.Append(" class='");
				pHTML.Append(StyleSheetManager.PrepCssClassForBrowser(fCssClass, Owner.Owner, null));
				pHTML.Append("'");
			}

      if (fColSpan > 1) {
        pHTML.Append(" colspan='"); 
        pHTML.Append(fColSpan);
        pHTML.Append("'");
      }

			// Create a string for the STYLE= entry
			string sStyle = "";
			// Example: Width 100px, VerticalAlign.Middle and HorizontalAlign.Right give
			// "width:100px;vertical-align:middle;text-align:right;".
			if (!fWidth.IsEmpty) sStyle += "width:" + fWidth.ToString() + ";";
			if (fVerticalAlign != VerticalAlign.NotSet)
				sStyle += "vertical-align:" + fVerticalAlign.ToString().ToLower() + ";";
			if (fHorizontalAlign != HorizontalAlign.NotSet)
				sStyle += "text-align:" + fHorizontalAlign.ToString().ToLower() + ";";

			// If nothing was set, no empty style attribute is written.
			if (sStyle.Length > 0) {
				pHTML.Append(" style='");
				pHTML.Append(sStyle);
				pHTML.Append("'");
			}

      // The base class always puts the click script on the cell. Button columns return false, so
      // their script goes only on the button element and the cell gets no onclick.
      if (CellUsesOnClick()) {
        pHTML.Append(GetOnClickScript(pSpecialDatesFormatter, false, "", ""));
      }

			if (fToolTip.Length > 0) {
				pHTML.Append(" title='");
				// Encoded so markup characters in the tooltip cannot end the attribute or inject
				// tags.
				pHTML.Append(HttpUtility.HtmlEncode(fToolTip));
				pHTML.Append("'");
			}
			pHTML.Append(">");

      // Subclasses append only the cell contents; the td open and close tags are owned here.
      GetCellInnerHTML(pSpecialDates, pSpecialDatesFormatter, pHTML);
      pHTML.Append("</td>");
    }
    /// <summary>
    /// Generates the script that gets attached to the onclick attribute for the entire cell.
    /// </summary>
    /// <returns></returns>
    protected virtual string GetOnClickScript(BaseSpecialDatesFormatter pSpecialDatesFormatter, bool pUseCommands, string pCommandName, string pCommandArgument) {
      // Pieces are joined in a fixed order: stop-bubble, user script, then postback. The
      // stop-bubble call runs before any user code.
      string sScript="";

      // When ClickSelects is false, the click is kept from reaching the enclosing handler that
      // selects the cell.
      if (!ClickSelects) {
        sScript = "DES_DCFStopBubble(event);";
      }

      // write your explicit code
      if (fOnClientSideClick.Length > 0) {
        sScript += fOnClientSideClick;
        if (pUseCommands && !fOnClientSideClick.EndsWith(";"))
          sScript += ";";
      }

      // Add the PostBack to it, if we need it.
      if (pUseCommands) {
        // The event argument has the form "SDOC|name|argument". For example, CommandName "Delete"
        // with CommandArgument "5" gives "SDOC|Delete|5".
        sScript += pSpecialDatesFormatter.Owner.Page.ClientScript.GetPostBackEventReference(pSpecialDatesFormatter.Owner, "SDOC|" + pCommandName + "|" + pCommandArgument);
        // Returning false cancels the element's own default action, such as a submit or link
        // navigation, so only the generated postback runs.
        sScript += "; return false;";
      }

      // An empty script writes no onclick attribute at all.
      if (sScript.Length == 0) return "";
      // Single quotes become double quotes because the attribute is delimited by single quotes.
      // HtmlEncode then writes them as &quot;, which the browser decodes back. Example: alert('x')
      // becomes alert("x").
      return " onclick='" + HttpUtility.HtmlEncode(sScript.Replace("'", "\"")) + "'";
    }
    /// <summary>
    /// Overridden to false by button columns, whose button element carries the script instead.
    /// </summary>
    protected virtual bool CellUsesOnClick() {
      return true;
    }
		#endregion

	} // BaseTRColumn
} // GarlaNia.DES
