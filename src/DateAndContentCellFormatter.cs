/*
 * Builds the HTML for a calendar day cell that shows a formatted day number next to content
 * supplied by a derived class, and passes the same settings to client-side script.
 * GetHTMLFormatting picks one of three results: a special date's own DayCellFormatting, the
 * derived GetHTMLContent result, or the day number alone. It then wraps content in fHTMLBefore and
 * fHTMLAfter. SetupTextAroundContent builds that pair once, using GetContentPosition to place the
 * day number relative to the content. The server path and DefineScriptObjectProperties share the
 * cached pair, so position, gap and alignment must be set before either runs for the first time.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Globalization;
using System.Resources;
using System.Security.Permissions;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Xml;
using System.Xml.Xsl;
using System.Web.UI.Design;


namespace GarlaNia.DES
{
  /// <summary>
  /// Acts as a base class for all date cell formatters that have DayNumberFormatting and allows derived classes
  /// to define content within the main TD.
  /// </summary>
  public abstract class DateAndContentCellFormatter: BaseDayCellFormatter
  {
    /// <summary>
    /// Format string for the day number, where {0} stands for the date. An empty value makes
    /// SetupTextAroundContent emit no wrapper, so no day number appears around content.
    /// </summary>
    protected string fDayNumberFormatting = "{0}";
    /// <summary>
    /// Cache filled by GetLookedUpDayNumberFormatting; null means the lookup has not run yet.
    /// </summary>
    protected string fLookedupDayNumberFormatting;
    protected string fDayNumberFormattingLookupID = "";
    
    /// <summary>
    /// Space in pixels between the day number and the content. Only values above 1 become a padding
    /// style; 0, 1 and -1 add none.
    /// </summary>
    protected int fGap = 2;
    /// <summary>
    /// Markup placed before and after the content. SetupTextAroundContent builds it once, and it is
    /// reused for every cell and for the client script.
    /// </summary>
    protected string fHTMLBefore = "";
    protected string fHTMLAfter = "";
    protected ContentPosition fContentPosition;
    protected HorizontalAlign fContentHorizontalAlign;
    protected DayCellFormattingOverride fDayCellFormatOverride;

    /// <summary>
    /// Set after the first SetupTextAroundContent call so the wrapper is built only once per
    /// instance. Property changes made after that point do not rebuild it.
    /// </summary>
    private bool fContentHTMLSetup = false;
    //----------------------------
    public DateAndContentCellFormatter(BaseSpecialDatesFormatter pOwner) : base(pOwner)
    {
    }
    //----------------------------
    [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [Category("Formatting")]
    [Localizable(true)]
    [DefaultValue("{0}")]
    [Description("The formatting for the day number in a day cell. The token {0} is replaced by the date. If you omit it, no day number is shown.")]
    public virtual string DayNumberFormatting 
    {
      get { return fDayNumberFormatting; }
      set { fDayNumberFormatting = value.Trim(); }
    }
    [Obsolete("New property name: DayNumberFormatting. This name still works for SET but not for GET.")]
    [Browsable(false)]
    [DefaultValue("")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public string xDayNumberFormatting
    {
      get { return ""; }
      set { DayNumberFormatting = value; }
    }
    [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [Category("Command")]
    [Description("Alternative to DayNumberFormatting used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
    [DefaultValue("")]
    public virtual string DayNumberFormattingLookupID
    {
      get { return fDayNumberFormattingLookupID; }
      set { fDayNumberFormattingLookupID = value; }
    }
    public virtual string GetLookedUpDayNumberFormatting()
    {
      // The lookup runs only once. StringLookup.StringIDLookup receives the lookup ID and
      // DayNumberFormatting, and the result is kept, so later changes to either property are not
      // seen.
      if (fLookedupDayNumberFormatting == null)
      {
        fLookedupDayNumberFormatting = StringLookup.StringIDLookup(DayNumberFormattingLookupID, DayNumberFormatting, StringLookup.StringLookupGroup.DateTime);
      }
      return fLookedupDayNumberFormatting;
    }
    //------------------
    /// <summary>
    /// The two rows or columns need to keep separate by a gap. This value is in pixels 
    /// If -1, it uses the default on the page for table and div tags.
    /// </summary>
    /// <remarks>
    /// <para>Defaults to 2.</para>
    /// </remarks>
    [Category("Formatting")]
    [DefaultValue(2)]
    [Description("The two rows or columns need to keep separate by a gap. This value is in pixels. If -1, it uses the default on the page for table and div tags.")]
    public virtual int Gap
    {
      get { return fGap; }
      set
      {
        // -1 is accepted and means no explicit gap; anything below it is rejected before the field
        // changes.
        if (value < -1)
          throw new ArgumentException("Gap must be -1 or higher. -1 uses the page's style sheet default for table and div tags.");
        
        fGap = value;
      }
    }
    [Obsolete("New property name: Gap. This name still works for SET but not for GET.")]
    [Browsable(false)]
    [DefaultValue(2)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public int xGap
    {
      get { return (2); }
      set { Gap = value; }
    }
    
  
    /// <summary>
    /// Determines the placement of the content relative to the Day number. When Auto, Calendar determines the placement. 
    /// When NoDay, it omits the day.  Not used in ExpandedDateFormatter.
    /// </summary>
    [Category("Formatting")]
    [DefaultValue(ContentPosition.Auto)]
    [Description("Determines the placement of the content relative to the Day number. When Auto, Calendar determines the placement. When NoDay, it omits the day.  Not used in ExpandedDateFormatter.")]
    public virtual ContentPosition ContentPosition 
    {
      get { return fContentPosition; }
      set { fContentPosition = value; }
    }
    [Obsolete("New property name: ContentPosition. This name still works for SET but not for GET.")]
    [Browsable(false)]
    [DefaultValue(ContentPosition.Auto)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public ContentPosition xContentPosition
    {
      get { return ContentPosition.Auto; }
      set { ContentPosition = value; }
    }
    
  
    //--------------------
    /// <summary>
    /// Determines the horizontal alignment of the special dates information within the cell.
    /// </summary>
    [Category("Formatting")]
    [DefaultValue(HorizontalAlign.NotSet)]
    [Description("Determines the horizontal alignment of the special dates information within the cell.")]
    public virtual HorizontalAlign ContentHorizontalAlign 
    {
      get { return fContentHorizontalAlign; }
      set { fContentHorizontalAlign = value; }
    }
    [Obsolete("New property name: ContentHorizontalAlign. This name still works for SET but not for GET.")]
    [Browsable(false)]
    [DefaultValue(HorizontalAlign.NotSet)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public HorizontalAlign xContentHorizontalAlign
    {
      get { return HorizontalAlign.NotSet; }
      set { ContentHorizontalAlign = value; }
    }
    
    [Category("Behavior")]
    [DefaultValue(DayCellFormattingOverride.None)]
    [Description("If the SpecialSingleDate or SpecialDateRange object has been assigned a value to its DayCellFormatting property, it is used instead of the formatting defined here.")]
    public virtual DayCellFormattingOverride DayCellFormattingOverride
    {
      get { return fDayCellFormatOverride; }
      set { fDayCellFormatOverride = value; }
    }
    [Obsolete("New property name: DayCellFormattingOverride. This name still works for SET but not for GET.")]
    [Browsable(false)]
    [DefaultValue(DayCellFormattingOverride.None)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public DayCellFormattingOverride xDayCellFormattingOverride
    {
      get { return DayCellFormattingOverride.None; }
      set { DayCellFormattingOverride = value; }
    }
    
    
    //-----------------
    public override void DefineJavaScript(SpecialDates pSpecialDates)
    {
      // Registers the DayCellFmt script file through the page's ScriptFileManager.
      Globals.Page.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.DayCellFmt);
    }
    //------------------
    protected internal override string GetHTMLFormattingFunctionName()
    {
      // Client-side function name for whole-cell formatting. Derived classes supply the content
      // function name separately through GetHTMLContentFunctionName.
      return ("DES_DCFContent");
    }
    //-------------------
    protected internal override void DefineScriptObjectProperties(BaseSpecialDatesFormatter pSpecialDatesFormatter, SpecialDates pSpecialDates,
    	ScriptBuilder pScript)
    {
    	base.DefineScriptObjectProperties (pSpecialDatesFormatter, pSpecialDates, pScript);
    	
    	// GetContent points at the derived class's client content function, mirroring how
    	// GetHTMLFormatting calls GetHTMLContent on the server.
    	pScript.RegisterMethod("GetContent", GetHTMLContentFunctionName());
    	// The wrapper must exist before HTML1 and HTML2 are registered. GetHTMLFormatting checks
    	// the same flag, so whichever of the two runs first builds it.
    	if (!fContentHTMLSetup)
      {
        SetupTextAroundContent(pSpecialDatesFormatter);
        fContentHTMLSetup = true;
      }
      
      pScript.RegisterValue("HTML1", fHTMLBefore);
      pScript.RegisterValue("HTML2", fHTMLAfter);
      // The looked-up text is sent rather than the raw property, so the client uses the same day
      // number format as the server.
      pScript.RegisterValue("DNFmt", GetLookedUpDayNumberFormatting());
      // The override enum is sent as its integer value.
      pScript.RegisterValue("DCFO", Convert.ToInt32(DayCellFormattingOverride));
    }
    
    protected internal abstract string GetHTMLContentFunctionName();
    public abstract string GetHTMLContent(BaseSpecialDatesFormatter pSpecialDatesFormatter, SpecialDates pSpecialDates, BaseSpecialDate pItem, DateTime pDate);
    //------
    public override string GetHTMLFormatting(BaseSpecialDatesFormatter pSpecialDatesFormatter, SpecialDates pSpecialDates, BaseSpecialDate pItem, DateTime pDate)
    {

      // With override All, a non-empty DayCellFormatting on the item replaces the whole cell,
      // including the day number and the wrapper.
      if (DayCellFormattingOverride == DayCellFormattingOverride.All && pItem.DayCellFormatting.Length > 0)
        return (pItem.DayCellFormatting);
      
      string strContent = "";
      // With override Content, the item's string replaces only the derived content and is still
      // wrapped with the day number. Example: DayCellFormatting 'Holiday' with ContentPosition
      // Bottom gives the day number, a line break, then a div holding 'Holiday'.
      if (DayCellFormattingOverride == DayCellFormattingOverride.Content && pItem.DayCellFormatting.Length > 0)
        strContent = pItem.DayCellFormatting;
      else 
      {
        // Empty derived content falls back to the looked-up day number alone, without the wrapper,
        // so cells with nothing to add look like plain days.
        strContent = this.GetHTMLContent(pSpecialDatesFormatter, pSpecialDates, pItem, pDate);
        if (strContent.Length == 0)
          return (GetLookedUpDayNumberFormatting());
      }
        
      // Built here as well because GetHTMLFormatting can run before DefineScriptObjectProperties.
      if (!fContentHTMLSetup)
      {
        SetupTextAroundContent(pSpecialDatesFormatter);
        fContentHTMLSetup = true;
      }
      return (fHTMLBefore + strContent + fHTMLAfter);
    }
    //-----
    protected virtual ContentPosition GetContentPosition(BaseSpecialDatesFormatter pSpecialDatesFormatter)
    {
      // Auto is resolved from the owner's day number alignment so that the content sits on the
      // side away from the number.
      ContentPosition iPos = this.fContentPosition;

      if (iPos == ContentPosition.Auto)
      {
        HorizontalAlign eHoriz = pSpecialDatesFormatter.Owner.DayHorizontalAlign;
        switch (eHoriz)
        {
          // A day number aligned left, not set or justified puts the content to its right. A
          // right-aligned day number puts the content to its left.
          case HorizontalAlign.Left:
          case HorizontalAlign.NotSet:
          case HorizontalAlign.Justify:
            iPos = ContentPosition.Right;
            break;
          case HorizontalAlign.Right:
            iPos = ContentPosition.Left;
            break;
          // Centered day numbers get content stacked vertically. A bottom-aligned day puts content
          // above it (Top); any other vertical alignment puts content below it (Bottom).
          case HorizontalAlign.Center:
            VerticalAlign eVert = pSpecialDatesFormatter.Owner.DayVerticalAlign;
            if (eVert == VerticalAlign.Bottom)
              iPos = ContentPosition.Top;
            else
              iPos = ContentPosition.Bottom;
            
            break;
        }
      }
      
      return (iPos);
    }
    //-----
    protected virtual void SetupTextAroundContent(BaseSpecialDatesFormatter pSpecialDatesFormatter)
    {

        // Tests the raw DayNumberFormatting, not the looked-up text. When it is empty, both
        // wrapper strings are cleared and content is emitted with no day number.
        if (fDayNumberFormatting.Length == 0)
        {
          fHTMLBefore = "";
          fHTMLAfter = "";
          return;
        }

        ContentPosition iPos = GetContentPosition(pSpecialDatesFormatter);
        
        // Example: ContentHorizontalAlign Center gives 'text-align:center;', while NotSet adds
        // nothing.
        string strHorizAlignOfContent = (ContentHorizontalAlign != HorizontalAlign.NotSet ? "text-align:" + ContentHorizontalAlign.ToString().ToLower() + ";" : "");


        string strCSSCont = "";
        string strCSS = "";
        // strCSS is used only by the Left and Right table layouts, where it sets the vertical
        // alignment of the day number cell from the owner's DayVerticalAlign.
        if (pSpecialDatesFormatter.Owner.DayVerticalAlign != VerticalAlign.NotSet)
          strCSS = "vertical-align:" + pSpecialDatesFormatter.Owner.DayVerticalAlign.ToString().ToLower();
          
            switch (iPos)
        {
          // Bottom puts the day number first, then a line break and a full-width div for the
          // content. With Gap 2 the div gets 'padding-top:2;', and the number is written with no
          // unit.
          case ContentPosition.Bottom:
            if (Gap > 1)
              strCSSCont = "padding-top:" + Gap.ToString() + ";";
              
            fHTMLBefore = GetLookedUpDayNumberFormatting() + "<br /><div style='width:100%;" + strHorizAlignOfContent + strCSSCont + "'>";
            fHTMLAfter = "</div>";
            break;
          // Top mirrors Bottom: the content div comes first, then a line break and the day number,
          // with the gap as bottom padding on the content.
          case ContentPosition.Top:
            if (Gap > 1)
              strCSSCont = "padding-bottom:" + Gap.ToString() + ";";
            fHTMLBefore = "<div style='width:100%;" + strHorizAlignOfContent + strCSSCont + "'>";
            fHTMLAfter = "</div><br />" + GetLookedUpDayNumberFormatting();
            break;
          // Left and Right use a one-row borderless table: a 10px cell for the day number beside a
          // cell for the content. The gap becomes padding on the content cell's side that faces
          // the number.
          case ContentPosition.Left:
            if (Gap > 1)
              strCSSCont = "padding-right:" + Gap.ToString() + ";";
            fHTMLBefore = "<table style='width:100%;border-collapse:collapse;' border='0' ><tr><td style='" + strHorizAlignOfContent + strCSSCont + "'>";
            fHTMLAfter = "</td><td style='width:10px;text-align:right;" + strCSS + "'>" + GetLookedUpDayNumberFormatting() + "</td></tr></table>";
            break;
          case ContentPosition.Right:
            if (Gap > 1)
              strCSSCont = "padding-left:" + Gap.ToString() + ";";
            fHTMLBefore = "<table style='width:100%;border-collapse:collapse;' border='0' ><tr><td style='width:10px;text-align:left;" + strCSS + "'>" + GetLookedUpDayNumberFormatting() + "</td><td style='" + strHorizAlignOfContent + strCSSCont + "'>";
            fHTMLAfter = "</td></tr></table>";
            break;
          // NoDay leaves the content unwrapped, so the day number is omitted even though
          // DayNumberFormatting is not empty.
          case ContentPosition.NoDay:
            fHTMLBefore = "";
            fHTMLAfter = "";
            break;
        }
      
    }


  }
}
