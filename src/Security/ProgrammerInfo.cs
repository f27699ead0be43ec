/*
 * Holds a programmer's own statements about one control, which BaseRuleDetails reads. SQLRating
 * and ScriptRating replace the computed ratings when they are higher. SQLClean or ScriptClean,
 * with their comments, mark a rating below Good as revised instead of adding a recommendation. The
 * Comments and OtherValidators lists are created on first read.
 */
using System.Collections;

namespace GarlaNia.DES.Security
{
  /// <summary>
  /// Provides details about a specific WebControl that you can use to improve its SecurityAnalysisReport rating.
  /// </summary>
  public class ProgrammerInfo
  {
    protected bool fSQLClean;
    protected bool fScriptClean;
    /// <summary>
    /// Start as empty strings rather than null, so they can be copied into report details as they
    /// are.
    /// </summary>
    protected string fSQLCleanComment = "";
    protected string fScriptCleanComment = "";
    protected ArrayList fComments;
    protected ReportRating fSQLRating;
    protected ReportRating fScriptRating;
    protected ArrayList fOtherValidators;

    public ProgrammerInfo()
    {
    }
    public bool SQLClean
    {
      get
      {
        return fSQLClean;
      }
      set
      {
        fSQLClean = value;
      }
    }
    public bool ScriptClean
    {
      get
      {
        return fScriptClean;
      }
      set
      {
        fScriptClean = value;
      }
    }
    public string SQLCleanComment
    {
      get
      {
        return fSQLCleanComment;
      }
      set
      {
        fSQLCleanComment = value;
      }
    }
    public string ScriptCleanComment
    {
      get
      {
        return fScriptCleanComment;
      }
      set
      {
        fScriptCleanComment = value;
      }
    }
    public ArrayList Comments
    {
      get
      {
        // Created lazily, so callers can add to it without a null check.
        if (fComments == null)
        {
          fComments = new ArrayList();
        }
        return fComments;
      }
    }
    public ReportRating SQLRating
    {
      get
      {
        return fSQLRating;
      }
      set
      {
        fSQLRating = value;
      }
    }
    public ReportRating ScriptRating
    {
      get
      {
        return fScriptRating;
      }
      set
      {
        fScriptRating = value;
      }
    }
    public ArrayList OtherValidators
    {
      get
      {
        if (fOtherValidators == null)
        {
          fOtherValidators = new ArrayList();
        }
        return fOtherValidators;
      }
    }
  }

}
