namespace GarlaNia.DES
{
  using System;
  using System.Collections;
  using System.ComponentModel;
  using System.Data;
  using System.Drawing.Design;
  using System.Text;
  using System.Text.RegularExpressions;
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.Security;

  /// <summary>
  /// Base class for all HeaderFooterCellFormaters that display time rows.
  /// </summary>
  public abstract class TimeRowsCellFormatter : HeaderFooterCellFormatter
  {

    #region properties

    #region CssClass
    protected string fCssClass = "DES_SDTimeRow";
    /// <summary>
    /// Sets the CSS style used for the time row.
    /// It can be overridden by the CssClass property on each TimeRow object or
    /// on alternating rows when AltRowsCssClass is used.
    /// </summary>
    [DefaultValue ("DES_SDTimeRow")]
    [Editor (typeof (StringTypeEditor), typeof (UITypeEditor)),
    Category ("Appearance"), Description ("The style sheet class applied to each row. It can be overridden by the CssClass property on each TimeRow object or on alternating rows when AltRowsCssClass is used.")]
    public virtual string CssClass
    {
      get
      {
        return fCssClass;
      }
      set
      {
        fCssClass = value.Trim ();
      }
    }


    /// <summary>Use CssClass. This property still works for set but not with ASP.NET Declarative Syntax.</summary>
    [Obsolete ("New property name: CssClass. This name still works for SET but not for GET.")]
    [EditorBrowsable (EditorBrowsableState.Never),
     Browsable (false),
    DefaultValue ("")]
    public string xCssClass
    {
      get
      {
        return "";
      }
      set
      {
        this.CssClass = value;
      }
    }


    #endregion CssClass

    #region AltRowsCssClass
    protected string fAltRowsCssClass = "DES_SDTimeRowAlt";
    /// <summary>
    /// Sets the CSS style used for odd numbered rows. It alternates rows but only 
    /// if the Css style isn't overridden in TimeRow.CssClass.  
    /// The first row (index = 0) is not changed.
    /// </summary>
    [DefaultValue ("DES_SDTimeRowAlt")]
    [Editor (typeof (StringTypeEditor), typeof (UITypeEditor)),
    Category ("Appearance"), Description ("The style sheet class applied to every even numbered row (where the first row is 1). It can be overridden by the CssClass property on each TimeRow object. When blank, it is not used.")]
    public virtual string AltRowsCssClass
    {
      get
      {
        return fAltRowsCssClass;
      }
      set
      {
        fAltRowsCssClass = value.Trim ();
      }
    }


    /// <summary>Use AltRowsCssClass. This property still works for set but not with ASP.NET Declarative Syntax.</summary>
    [Obsolete ("New property name: AltRowsCssClass. This name still works for SET but not for GET.")]
    [EditorBrowsable (EditorBrowsableState.Never),
     Browsable (false),
    DefaultValue ("")]
    public string xAltRowsCssClass
    {
      get
      {
        return "";
      }
      set
      {
        this.AltRowsCssClass = value;
      }
    }


    #endregion AltRowsCssClass

    #region MaxTimeRows
    protected int fMaxTimeRows = 0;
    /// <summary>
    /// Sets the maximum number of time rows to show. If 0, it is not used.
    /// </summary>
    [DefaultValue (0),
    Description ("Limit the number of time rows shown. If 0, it is not used."),
    Category ("Appearance")]
    public virtual int MaxTimeRows
    {
      get
      {
        return fMaxTimeRows;
      }
      set
      {
        // A negative value is rejected. 0 means no limit.
        if (value < 0)
          throw new ArgumentException ("MaxTimeRows must be 0 or higher.");
        fMaxTimeRows = value;
      }
    }


    /// <summary>Use MaxTimeRows. This property still works for set but not with ASP.NET Declarative Syntax.</summary>
    [Obsolete ("New property name: MaxTimeRows. This name still works for SET but not for GET.")]
    [EditorBrowsable (EditorBrowsableState.Never),
     Browsable (false),
    DefaultValue (0)]
    public int xMaxTimeRows
    {
      get
      {
        return 0;
      }
      set
      {
        this.MaxTimeRows = value;
      }
    }


    #endregion MaxTimeRows

    #region MaxTimeRowHeight
    protected Unit fMaxTimeRowHeight = Unit.Empty;
    /// <summary>
    /// If assigned, the time rows has a height limit and will show a scrollbar when
    /// there are more time rows than the height can show.
    /// </summary>
    [DefaultValue (typeof (Unit), ""),
    Description ("When assigned, the time rows are limited to this height. If they exceed this height, a scrollbar is shown to the right of the time rows. "),
    Category ("Appearance")]
    public virtual Unit MaxTimeRowHeight
    {
      get
      {
        return fMaxTimeRowHeight;
      }
      set
      {
        fMaxTimeRowHeight = value;
      }
    }


    /// <summary>Use MaxTimeRowHeight. This property still works for set but not with ASP.NET Declarative Syntax.</summary>
    [Obsolete ("New property name: MaxTimeRowHeight. This name still works for SET but not for GET.")]
    [EditorBrowsable (EditorBrowsableState.Never),
    DefaultValue (typeof (Unit), ""),
     Browsable (false)]
    public Unit xMaxTimeRowHeight
    {
      get
      {
        return Unit.Empty;
      }
      set
      {
        this.MaxTimeRowHeight = value;
      }
    }


    #endregion MaxTimeRowHeight

    #region TruncateDescriptionAt
    protected int fTruncateDescriptionAt = 0;
    /// <summary>
    /// Limit the description provided by the {TIMEDESC} token to a certain size.  Help
    /// reduce the amount of text given to a day when multiple time rows occur on one day.
    /// Truncation only occurs if the description is at least TruncateDescriptionSlack characters
    /// longer.  When 0, it is not used.
    /// </summary>
    [DefaultValue (0), Description ("Truncates the text from the {TIMEDESC} token after this many characters. Not used when 0."),
    Category ("Description Token")]
    public virtual int TruncateDescriptionAt
    {
      get
      {
        return fTruncateDescriptionAt;
      }
      set
      {
        // A negative value is rejected. 0 turns truncation off.
        if (value < 0)
          throw new ArgumentException ("TruncateDescriptionAt must be 0 or higher.");
        fTruncateDescriptionAt = value;
      }
    }


    /// <summary>Use TruncateDescriptionAt. This property still works for set but not with ASP.NET Declarative Syntax.</summary>
    [Obsolete ("New property name: TruncateDescriptionAt. This name still works for SET but not for GET.")]
    [EditorBrowsable (EditorBrowsableState.Never),
     Browsable (false),
    DefaultValue (0)]
    public int xTruncateDescriptionAt
    {
      get
      {
        return 0;
      }
      set
      {
        this.TruncateDescriptionAt = value;
      }
    }


    protected int fTruncateDescriptionSlack = 20;
    /// <summary>
    /// When using TruncateDescriptionAt, this will prevent truncation
    /// if the overall text exceeds TruncateDescriptionAt by no 
    /// more than this many characters.  It helps truncate only when 
    /// the text is much larger than TruncateDescriptionAt.  Defaults to 20.
    /// </summary>
    [DefaultValue (20),
    Description ("When using TruncateDescriptionAt, this will prevent truncation if the overall text exceeds TruncateDescriptionAt by no more than this many characters.It helps truncate only when the text is much larger than TruncateDescriptionAt."),
    Category ("Description Token")]
    public virtual int TruncateDescriptionSlack
    {
      get
      {
        return fTruncateDescriptionSlack;
      }
      set
      {
        // A negative value is rejected. 0 means truncation happens whenever the text is longer
        // than TruncateDescriptionAt.
        if (value < 0)
          throw new ArgumentException ("TruncateDescriptionSlack must be 0 or higher.");
        fTruncateDescriptionSlack = value;
      }
    }


    /// <summary>Use TruncateDescriptionSlack. This property still works for set but not with ASP.NET Declarative Syntax.</summary>
    [Obsolete ("New property name: TruncateDescriptionSlack. This name still works for SET but not for GET.")]
    [EditorBrowsable (EditorBrowsableState.Never),
     Browsable (false),
    DefaultValue (20)]
    public int xTruncateDescriptionSlack
    {
      get
      {
        return 20;
      }
      set
      {
        this.TruncateDescriptionSlack = value;
      }
    }


    #endregion TruncateDescriptionSlack

    #endregion properties

    protected string fOpeningHTML = "";
    protected string fClosingHTML = "";
    protected string fRowOpeningHTML = "";
    protected string fRowClosingHTML = "";

    Regex fTimeRowTokensRE;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pOwner"></param>
    public TimeRowsCellFormatter (BaseSpecialDatesFormatter pOwner)
      : base (pOwner)
    {
      
    }

    protected internal abstract string GetHTMLTimeRowFunctionName ();
    

    protected internal abstract string GetHTMLTimeRow (BaseSpecialDatesFormatter pSpecialDatesFormatter, SpecialDates pSpecialDates, BaseSpecialDate pDateRow, DateTime pDate, TimeRow pTimeRow);
    


    protected internal override string GetHTMLBodyFunctionName ()
    {
      return "DES_DCFTimeRBody";
    }

    protected internal override void DefineScriptObjectProperties (
      BaseSpecialDatesFormatter pSpecialDatesFormatter,         
      SpecialDates pSpecialDates,
      ScriptBuilder pScript)
    {
      base.DefineScriptObjectProperties (pSpecialDatesFormatter, pSpecialDates, pScript);
      
      pScript.RegisterMethod ("GetTimeRow", this.GetHTMLTimeRowFunctionName());
      // The CSS classes and row HTML are sent to the client so that script-built rows match the
      // server rendering done in GetHTMLBody.
      pScript.RegisterValue ("Css", StyleSheetManager.PrepCssClassForBrowser (this.CssClass, ((Control)this.Owner.Owner), null));
      pScript.RegisterValue ("ARCss", StyleSheetManager.PrepCssClassForBrowser (this.AltRowsCssClass, ((Control)this.Owner.Owner), null));
      pScript.RegisterValue("OHTML",  GetOpeningHTML());
      pScript.RegisterValue("CHTML", GetClosingHTML());
      pScript.RegisterValue("ROHTML", fRowOpeningHTML);
      pScript.RegisterValue("RCHTML", fRowClosingHTML);
      pScript.RegisterValue("MTR", this.MaxTimeRows);
      // The truncation values go to the script only when truncation is on. The client must treat
      // their absence as no truncation.
      if (this.TruncateDescriptionAt>0) 
      {
        pScript.RegisterValue("TrnTDsc", this.TruncateDescriptionAt);
        pScript.RegisterValue("TrnTSlk", this.TruncateDescriptionSlack);
        pScript.RegisterValue("TDTkn", TimeRow.TimeDescTokenName.ToUpper());
      }
    }

   
    protected virtual string GetOpeningHTML ()
    {
      // MaxTimeRowHeight wraps the whole block in a scrolling div. GetClosingHTML must add the
      // matching </div> under the same condition.
      if (!fMaxTimeRowHeight.IsEmpty) 
        return "<div style='overflow:auto;height:"+fMaxTimeRowHeight.ToString()+"'>"+fOpeningHTML;
      else
        return fOpeningHTML;
    }

    protected virtual string GetClosingHTML ()
    {
      if (!fMaxTimeRowHeight.IsEmpty) 
        return fClosingHTML+"</div>";
      else
        return fClosingHTML;
    }


    public override string GetHTMLBody (BaseSpecialDatesFormatter pSpecialDatesFormatter,
      SpecialDates pSpecialDates,
      BaseSpecialDate pItem,
      DateTime pDate)
    {
      // get all time rows
      SortedTimeRowCollection lTimeRows = pSpecialDates.GetFinalizedTimeRowsByDate (pItem, pDate);
      // A null collection means the day has no time rows. The result is an empty string rather
      // than an empty table, so no scrolling div or opening HTML is emitted.
      if (lTimeRows == null)
        return "";     // no rows
      

      // preparation
      bool lCssTokenB = false;
      bool lAltRowsB = this.fAltRowsCssClass.Length > 0;
      StringBuilder lHTML = new StringBuilder ();
      lHTML.Append (this.GetOpeningHTML ());


      int lCount = 0;
      string lTRHTML;

      // loop through each come up with their individual HTML
      foreach (TimeRow lTimeRow in lTimeRows)
      {
        lTRHTML = this.GetHTMLTimeRow (pSpecialDatesFormatter, pSpecialDates, pItem, pDate, lTimeRow);
        // A time row whose template produces no HTML is dropped entirely. It gets no wrapper,
        // doesn't advance the count and doesn't affect odd/even styling.
        if (lTRHTML.Length == 0 )
          continue;
        lTRHTML = this.ConvertTimeRowTokens (pSpecialDatesFormatter, pSpecialDates, lTimeRow, lTRHTML);

        // The row wrapper is added before the {CSS} search, because for tables the {CSS} token
        // sits in the wrapper's <tr>, not in the row content.
        lTRHTML = this.fRowOpeningHTML + lTRHTML + this.fRowClosingHTML;

        // The CSS token test runs only on the first emitted row, and later rows reuse that answer.
        // All rows come from the same row template, so they either all contain {CSS} or none do.
        if (lCount == 0)
          lCssTokenB = lTRHTML.IndexOf ("{CSS}") > -1;

        if (lCssTokenB) 
        {
          string lCss = "";

          // determine which CSS to apply
          if (lTimeRow.CssClass.Length > 0)
            lCss = lTimeRow.CssClass;
          else if (lAltRowsB && lCount % 2 != 0)
            lCss = fAltRowsCssClass;
          else
            lCss = fCssClass;

          lTRHTML = lTRHTML.Replace ("{CSS}", StyleSheetManager.PrepCssClassForBrowser (lCss, ((Control)this.Owner.Owner), null));
        }
        lHTML.Append (lTRHTML);

        // increment the count last so it is zero based for odd/even rows
        lCount ++;
        
        // if reached the max, we are done
        if (this.fMaxTimeRows>0 && this.fMaxTimeRows<=lCount)
          break;
      }

      lHTML.Append (this.GetClosingHTML());
      return lHTML.ToString ();
    }
    
    protected virtual string ConvertTimeRowTokens (BaseSpecialDatesFormatter pSpecialDatesFormatter, SpecialDates pSpecialDates,
      TimeRow pRow, string pTimeRowHTML)
    {
     
      // The regex is built from the first SpecialDates passed in and reused for every later call
      // on this instance.
      if (fTimeRowTokensRE == null)
      {
        // building regex is the costly part. Do it once.
        string lRegEx = pSpecialDates.GetTimeRowTokenRegex ();
        fTimeRowTokensRE = new Regex (lRegEx, RegexOptions.IgnoreCase);   
      }
        
       MatchCollection lMatches = fTimeRowTokensRE.Matches (pTimeRowHTML);
       if (lMatches.Count ==0)
         return pTimeRowHTML;

       for (int i=0; i<lMatches.Count;i++)
       {
         Match pNextMatch = lMatches[i];
         // group [1] holds the token
         if (pNextMatch != null)
         {
           Group pGroup = pNextMatch.Groups[1];
           string lToken = pGroup.Value;
          
           // Get the data, format it.
           object lRawData = pRow.GetValue (lToken);
           TokenDefinition lDef = pSpecialDates.GetFinalizedTokenDefinition (lToken);
           string lFormatted = lDef.GetFormattedString (lRawData, lDef.fIsTimeOfDayB);
           // Only the time description token is truncated. The comparison ignores case, which
           // matches the regex's IgnoreCase.
           if (CaseInsensitiveComparer.Default.Compare (lToken, TimeRow.TimeDescTokenName)==0)
             lFormatted = this.ConvertTimeDescToken (lFormatted);
           // An empty value becomes &nbsp; so a table cell doesn't collapse when its token has no
           // data.
           if (lFormatted.Length == 0)
             lFormatted = "&nbsp;";
           // Replace swaps every occurrence of the token, so a token repeated in the template is
           // formatted once per match but ends up substituted in all places.
           pTimeRowHTML = pTimeRowHTML.Replace ("{"+lToken+"}", lFormatted);
         }

       }
       return pTimeRowHTML;

    }

    protected virtual string ConvertTimeDescToken (string pOriginalDesc)
    {
      // When TruncateDescriptionAt is 0, truncation is off and the slack setting is ignored.
      if (fTruncateDescriptionAt == 0)
        return pOriginalDesc;
      return BaseSpecialDatesFormatter.TruncateDescription (pOriginalDesc, fTruncateDescriptionAt, fTruncateDescriptionSlack);
    }

    internal override int GetExtraDayCellWidth ()
    {
      return 50;
    }

  }


}
