namespace GarlaNia.DES.Security
{
  using System;
  using System.Web;
  using System.Text;
  using System.Text.RegularExpressions;
  using System.Collections;
  using System.Collections.Specialized;
  using GarlaNia.DES;

  /// <summary>
  /// NOT FOR PUBLIC USE.
  /// Class describes the details about one subject in the SecurityAnalysisReport.
  /// Public because BaseFieldDetails is the base class, but it is not intended for
  /// public use.
  /// </summary>
  public class ReportDetails
  {
      /// <summary>
      /// EXPERIMENTAL
      /// Constant that is attached at the end of a Detail line.
      /// </summary>
      protected const string cFootNoteTag = "<span style='font-family: Arial'>¤</span>";

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pTitle"></param>
      /// <param name="pUseRating"></param>
      public ReportDetails(string pTitle, bool pUseRating)
      {
          // Title goes into the HTML without encoding, so it may carry markup.
          Title = pTitle;
          UseRating = pUseRating;
      } 


    /// <summary>
    /// Title of this list of details
    /// </summary>
    public string Title
    {
      get {return fTitle;}
      set{fTitle = value;}
    }
    /// <summary>
    /// when true, the rating item is displayed
    /// </summary>
    public bool UseRating
    {
      get {return fUseRating;}
      set {fUseRating = value;}
    }
    /// <summary>
    /// The details to display in a string collection
    /// </summary>
    public StringCollection Details
    {
      get { return fDetails; }
    }
    /// <summary>
    /// EXPERIMENTAL
    /// The programmer has provided a form of protection that
    /// neutralizes injection text.  
    /// </summary>
    public bool RevisedRating
    {
        get { return fRevisedRating; }
        set { fRevisedRating = value; }
    }
    /// <summary>
    /// EXPERIMENTAL
    /// When RevisedRating is true, this comment is included to
    /// explain how the rating was revised.
    /// </summary>
    public string RevisedRatingComment
    {
        get { return fRevisedRatingComment; }
        set { fRevisedRatingComment = value; }
    }


    protected bool fUseRating = false;
    protected bool fRevisedRating = false;
    protected string fTitle = "";
    protected StringCollection fDetails = new StringCollection();
    protected string fRevisedRatingComment = "";

    /// <summary>
    /// NOT FOR PUBLIC USE
    /// Called by BaseFieldDetails.Print to output this report to a StringBuilder.
    /// </summary>
    /// <param name="pOutputTo"></param>
    /// <param name="pRating"></param>
    public void Print(StringBuilder pOutputTo, ReportRating pRating)
    {
      // Output has up to two indented tables: an optional rating block, then the detail list.
      pOutputTo.Append(Title);
      pOutputTo.Append("<br>\n");

      if(UseRating)
      {
        pOutputTo.Append("<table><tr><td width='20px'>&nbsp;</td><td>");
        pOutputTo.Append("Rating:&nbsp;");
        // With RevisedRating the text reads "Excellent  (Revised from: " + the real rating + ")",
        // e.g. "Excellent  (Revised from: Poor)". When the real rating is already Excellent, only
        // "Excellent" is written once.
        if (RevisedRating)
        {
            pOutputTo.Append("Excellent");
            if (pRating != ReportRating.Excellent)
            {
                pOutputTo.Append("&nbsp;&nbsp;(Revised from:&nbsp;");
            }
        }
        // Excellent is written here only when the rating was not revised, so a revised Excellent
        // does not show the word twice.
        if(pRating == ReportRating.Excellent)
        {
            if (!RevisedRating)
            {
                pOutputTo.Append("Excellent");
            }
        }
        else
        {
          // Good is blue and every other non-Excellent rating is red. None reads "No protection"
          // instead of the enum name.
          pOutputTo.Append("<span style='color:");
          pOutputTo.Append(pRating == ReportRating.Good? "blue" : "red");
          pOutputTo.Append("'>");
          if(pRating == ReportRating.None)
            pOutputTo.Append("No protection");
          else
            pOutputTo.Append(((object)pRating).ToString());
          pOutputTo.Append("</span>");
        }
              // This closes the "(Revised from:" parenthesis, so the condition must match the one
              // that opened it.
              if (RevisedRating) {
                  if (pRating != ReportRating.Excellent) {
                      pOutputTo.Append(")");
                  }
                  pOutputTo.Append("</td></tr><tr><td width='20px'>&nbsp;</td><td>");
                  pOutputTo.Append("<span style='color:blue'>Programmer indicates that injection text will be neutralized.");
                  if (pRating != ReportRating.Excellent) {
                      pOutputTo.Append("This revises the rating to Excellent.");
                  }
                  pOutputTo.Append("</span><br />\n");
                  // The comment is appended raw, so HTML in it is rendered.
                  if (RevisedRatingComment.Length > 0) {
                      pOutputTo.Append("<span style='color:blue'>Programmer's comment:&nbsp;");
                      pOutputTo.Append(RevisedRatingComment);
                      pOutputTo.Append("</span><br />\n");
                  }
              }
        
        pOutputTo.Append("</td></tr></table>\n");
      }
      pOutputTo.Append("<table><tr><td width='20px'>&nbsp;</td><td>");
      // An empty list still prints the table, with "None", so every heading keeps a body.
      if(Details.Count > 0)
      {
        pOutputTo.Append("<ul type='disc'>");
        foreach(string _detail in Details)
        {
          pOutputTo.Append("<li>");
          // Details are written without encoding, and callers add markup such as colored spans.
          pOutputTo.Append(_detail);
          pOutputTo.Append("</li>\n");
        }
        pOutputTo.Append("</ul>");
      }
      else
      {
        pOutputTo.Append("<i>None</i><br /><br />\n");
      }       
      pOutputTo.Append("</td></tr></table>\n");
    }
          
  }

  /// <summary>
  /// Maintains the report for a particular field (InputArea).
  /// 
  /// Note: The code was written as if it would expand to more than one ID
  /// per object.  It hasn't yet, so you may find issues with fields assigned with a UniqueID
  /// value will multiple values.
  /// </summary>
  public abstract class BaseFieldDetails : IComparable
  {
    public BaseFieldDetails(SecurityAnalysisReport pOwner, string pUniqueID)
    {
      // The setter trims, so a name that is only spaces counts as empty. A null ID throws here.
      UniqueID = pUniqueID;
      fOwner = pOwner;
      // Unnamed fields never get a ProgrammerInfo. GetInputArea is a virtual call from the base
      // constructor, so an override runs before the derived constructor body.
      if(UniqueID.Length > 0)
      {
        //get the ProgrammerInfo class for this object
        fProgrammerInfo = pOwner.GetProgrammerInfo(GetInputArea(), UniqueID, false);
      }
    }

    /// <summary>
    /// NOT FOR PUBLIC USE.  The SecurityAnalysisReport that owns the objects
    /// </summary>
    public SecurityAnalysisReport Owner
    {
        get{return fOwner;}
    }

    /// <summary>
    /// NOT FOR PUBLIC USE.  The ID of this related control
    /// </summary>
    public string UniqueID
    {
      get {return fUniqueID;}
      set { fUniqueID = value.Trim(); }
    }
    /// <summary>
    /// NOT FOR PUBLIC USE.  The ProgrammerInfo related to this control.
    /// </summary>
    public ProgrammerInfo ProgrammerInfo
    {
      get { return fProgrammerInfo; }
    }

    /// <summary>
    /// NOT FOR PUBLIC USE.  Returns the InputArea that corresponds to this class
    /// </summary>
    /// <returns></returns>
    public abstract InputArea GetInputArea();

    
    /// <summary>
    /// Compare uses UniqueID to perform the sort.
    /// </summary>
    /// <param name="vObj">a FieldDetail</param>
    /// <returns></returns>

    public int CompareTo(Object vObj)
    {
        // Fields sort by UniqueID using Comparer.Default, which compares strings with culture
        // rules. A non-BaseFieldDetails argument throws on the cast.
        return Comparer.Default.Compare(UniqueID, ((BaseFieldDetails)vObj).UniqueID);
    }

    public override bool Equals(object pObj)
    {
        return CompareTo(pObj) == 0;
    }

    public override int GetHashCode()
    {
        return UniqueID.GetHashCode();
    }
 


    protected string fUniqueID = "";

    /// <summary>
    /// Call this to add text under the Recommendations heading.  It describes
    /// another step the programmer can take to fix or improve the security.
    /// </summary>
    /// <param name="pDesc"></param>
    public void AddRecommendation(string pDesc)
    {
      // Created on first use. Analyze keeps an existing list, so recommendations added before
      // analysis survive it.
      if(fRecommendations == null)
      {
        fRecommendations = new ReportDetails("Recommendations", false);
      }
      fRecommendations.Details.Add(pDesc);
    }

    /// <summary>
    /// Called by SecurityAnalysisReport during the analysis, prior to printing.
    /// It analyzes the conditions of the validators and searches for Hints within the
    /// ProgrammerInfo objects.
    /// </summary>
    /// <param name="pPageSecurityCondition"></param>
    public void Analyze(PageSecurityCondition pPageSecurityCondition)
    {
      // Analysis runs only once. A later call with a different PageSecurityCondition is ignored,
      // and Print relies on this to call Analyze every time.
      if(!fAnalyzed)
      {
        fPageSecurityCondition = pPageSecurityCondition;
        fValidatorDetails = new ReportDetails(GetValidatorHeading(), false);
        // An unnamed field gets only an empty validator list. The SQL, script and recommendation
        // objects stay null, and Print checks the same condition before using them.
        if(UniqueID.Length > 0)
        {
          fSQLDetails = new ReportDetails("SQL Injection", true);
          fSQLRating = ReportRating.None;
          fScriptDetails = new ReportDetails("Script Injection", true);
          fScriptRating = ReportRating.None;
          if(fRecommendations == null)
          {
            fRecommendations = new ReportDetails("Recommendations", false);
          }
          // EvaluateValidators runs first, so programmer-declared validators are listed after the
          // ones it found. Both ratings start at None, and the Evaluate methods can raise them.
          EvaluateValidators();
          if(fProgrammerInfo != null)
          {
            // A suggested rating is only shown next to each declared validator here. It does not
            // change fSQLRating or fScriptRating in this class.
            foreach(string _text in fProgrammerInfo.OtherValidators)
            {
              string _output = "<span style='color:blue;'>" + _text;
              if(fProgrammerInfo.SQLRating != ReportRating.None)
                _output += "; suggested SQL rating is " + ((object)fProgrammerInfo.SQLRating).ToString();
              if(fProgrammerInfo.ScriptRating != ReportRating.None)
                _output += "; suggested script rating is " + ((object)fProgrammerInfo.ScriptRating).ToString();
              _output += "</span>";
              fValidatorDetails.Details.Add(_output);
            }
          }

          EvaluateSQL();
          EvaluateScript();
          OtherRecommendations();
        }
        fAnalyzed = true;
      }
    }
    /// <summary>
    /// Called by SecurityAnalysisReport to print the report.
    /// </summary>
    /// <param name="pOutputTo"></param>
    /// <param name="pPageSecurityCondition"></param>
    public void Print(StringBuilder pOutputTo, PageSecurityCondition pPageSecurityCondition)
    {
      // Analyze comes first so that the detail objects exist before they are printed.
      Analyze(pPageSecurityCondition);
      Header(pOutputTo);
      fValidatorDetails.Print(pOutputTo, ReportRating.None);
      // This must match the condition in Analyze. Otherwise the SQL, script and recommendation
      // objects are null.
      if(UniqueID.Length > 0)
      {
        fSQLDetails.Print(pOutputTo, fSQLRating);
        fScriptDetails.Print(pOutputTo, fScriptRating);
        fRecommendations.Print(pOutputTo, ReportRating.None);
        if(fProgrammerInfo != null && fProgrammerInfo.Comments.Count > 0)
        {
          // Comments are printed only for named fields that have a ProgrammerInfo with at least
          // one comment.
          ReportDetails _report = new ReportDetails("Programmer's Comments", false);
          foreach(string _comment in fProgrammerInfo.Comments)
          {
            _report.Details.Add(_comment);
          }
          _report.Print(pOutputTo, ReportRating.None);
        }
      }
      else
      {
        pOutputTo.Append("<span style='color:red'>This rule does not have a Name. It cannot be used to validate.</span><br>\n");
      }
    }

    /// <summary>
    /// NOT FOR PUBLIC USE.  Called by SecurityAnalysisReport for final store all
    /// conditions and recommendations prior to printing.
    /// </summary>
    protected abstract void EvaluateValidators();

    /// <summary>
    /// NOT FOR PUBLIC USE.  Called by SecurityAnalysisReport for final store all
    /// conditions and recommendations prior to printing.
    /// </summary>
    protected abstract void EvaluateSQL();

    /// <summary>
    /// NOT FOR PUBLIC USE.  Called by SecurityAnalysisReport for final store all
    /// conditions and recommendations prior to printing.
    /// </summary>
    protected abstract void EvaluateScript();

    /// <summary>
    /// NOT FOR PUBLIC USE.  Called by SecurityAnalysisReport for final store all
    /// conditions and recommendations prior to printing.
    /// </summary>
    protected abstract void OtherRecommendations();


    /// <summary>
    /// Called by BaseFieldDetails.Print to write a heading on the report.  Use
    /// property GetElementName for printing it as well.  Do not print the
    /// final break after the heading - another class does that.
    /// </summary>
    /// <param name="pOutputTo"></param>
    protected virtual void Header(StringBuilder pOutputTo)
    {
      pOutputTo.Append("<p style='font-weight: bold'>");
      pOutputTo.Append(GetElementName());
      pOutputTo.Append("</p>\n");
    }

    /// <summary>
    /// NOT FOR PUBLIC USE.  Called by BaseFieldDetails.Print to indicate the
    /// display name for the element
    /// </summary>
    /// <returns></returns>
    protected virtual string GetElementName()
    {
      if (UniqueID.Length > 0)
        return UniqueID;
      else
        return "<span style='color:red'>No name assigned</span>";
    }

    /// <summary>
    /// NOT FOR PUBLIC USE.  Called by Print to indicate the
    /// title for the report on validators
    /// </summary>
    /// <returns></returns>
    protected virtual string GetValidatorHeading()
    {
      return "Validators";
    }

    protected PageSecurityCondition fPageSecurityCondition;
    protected bool fAnalyzed = false;
    protected ReportDetails fValidatorDetails;
    protected ReportDetails fSQLDetails;
    protected ReportRating fSQLRating;
    protected ReportDetails fScriptDetails;
    protected ReportRating fScriptRating;
    protected ReportDetails fRecommendations;
    protected ProgrammerInfo fProgrammerInfo;
    protected SecurityAnalysisReport fOwner;

    //-----------------------------  OTHER HELPER FUNCTIONS ------
    public bool RegexHasStartEnd(string pExpression)
    {
      bool _hasStart, _hasEnd;
      // A start anchor is a "^" at position 0, or one preceded by a character other than "\" or
      // "[". This leaves out escaped carets and "[^" negated sets. For example, "^\d+$" gives true
      // and "[^a]+$" gives false.
      _hasStart = Regex.IsMatch(pExpression, @"(^\^|[^\\\[]\^)");
      // The "$" needs a preceding character that is not "\". A pattern that is only "$" has no
      // end, and "\$" is escaped.
      _hasEnd = Regex.IsMatch(pExpression, @"[^\\]\$");
      // True only when both anchors are present.
      if (_hasStart)
          return _hasEnd;
      else
          return false;
    }

    public string GetCharSetDescription(bool pLettersUppercase, bool pLettersLowercase, bool pDigits, bool pSpace, bool pEnter, string pOtherCharacters)
    {
      // Names are joined with ", " in a fixed order. For example, uppercase, digits and "<>" give
      // "A-Z, 0-9, other characters: &lt;&gt;". All false with "" gives "".
      string _output = "";
      if(pLettersUppercase)
      {
          if (_output.Length > 0)
              _output += ", ";
          _output += "A-Z";
      }
      if(pLettersLowercase)
      {
          if (_output.Length > 0)
              _output += ", ";
        _output += "a-z";
      }
      if(pDigits)
      {
          if (_output.Length > 0)
              _output += ", ";
        _output += "0-9";
      }
      if(pSpace)
      {
          if (_output.Length > 0)
              _output += ", ";
        _output += "space";
      }
      if(pEnter)
      {
          if (_output.Length > 0)
              _output += ", ";
        _output += "enter";
      }
      if(pOtherCharacters.Length > 0)
      {
          if (_output.Length > 0)
              _output += ", ";
        // This needs a current HttpContext and a non-null pOtherCharacters. The extra characters
        // are HTML-encoded because the result goes into the HTML report.
        _output += "other characters: " + HttpContext.Current.Server.HtmlEncode(pOtherCharacters);
      }
      return _output;
    }

    public bool ReviewRequiredTags(HTMLTagMode pHTMLTagMode, string pHTMLTags, ref bool pHasScriptTag, ref bool pHasObjectTag, ref bool pHasEmbedTag, ref bool pHasAppletTag)
    {
      // The ref flags are only ever set to true, never cleared. Callers can therefore build them
      // up over several calls, and their starting values count.
      switch (pHTMLTagMode)
      {
            // When every tag is illegal, all four dangerous tags count as blocked.
            case HTMLTagMode.AllIllegal_NoLTGT:
            case HTMLTagMode.AllIllegal:
                pHasScriptTag = true;
                pHasObjectTag = true;
                pHasEmbedTag = true;
                pHasAppletTag = true;
                break;
      case HTMLTagMode.LegalExceptTags:
          // The lowercased list stays local, because pHTMLTags is passed by value. Matching is by
          // substring, case-insensitive.
          pHTMLTags = pHTMLTags.ToLower();
        // Tags listed as illegal are blocked.
        if(!pHasScriptTag && pHTMLTags.IndexOf("script") > -1) pHasScriptTag = true;
        if(!pHasObjectTag && pHTMLTags.IndexOf("object") > -1) pHasObjectTag = true;
        if(!pHasEmbedTag && pHTMLTags.IndexOf("embed") > -1) pHasEmbedTag = true;
        if(!pHasAppletTag && pHTMLTags.IndexOf("applet") > -1) pHasAppletTag = true;
        break;
        case HTMLTagMode.IllegalExceptTags:
          pHTMLTags = pHTMLTags.ToLower();
          // Tags absent from the legal list are blocked.
          if(!pHasScriptTag && pHTMLTags.IndexOf("script") == -1) pHasScriptTag = true;
          if(!pHasObjectTag && pHTMLTags.IndexOf("object") == -1) pHasObjectTag = true;
          if(!pHasEmbedTag && pHTMLTags.IndexOf("embed") == -1) pHasEmbedTag = true;
          if(!pHasAppletTag && pHTMLTags.IndexOf("applet") == -1) pHasAppletTag = true;
          break;
      }
      // Any other mode leaves the flags as they came in. True means script, object, embed and
      // applet are all blocked.
      bool _AllTagsFound = (pHasScriptTag &&
          pHasObjectTag &&
          pHasEmbedTag &&
          pHasAppletTag);
      return _AllTagsFound;
    }
  }

}
