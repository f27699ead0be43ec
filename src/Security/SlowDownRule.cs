using System;

namespace GarlaNia.DES.Security {
  /// <summary>
  ///  Represents one rule to apply for an IP Address, which has been blocked, for a given time period.
  /// </summary>
  public class SlowDownRule {
    protected bool fLogFirstAttack = false;
    protected string fRedirectUrl = "";
    protected int fAttacksToStart = 1;
    protected int fTimeLimit = 1;
    #region Constructors
    /// <summary>
    /// Constructor to create one rule attached to a RuleGroup in SlowDownMgr.
    /// </summary>
    /// <param name="pRedirectUrl">URL to redirect users to once this rule starts.</param>
    /// <param name="pAttacksToStart">How many attacks are needed before the rule starts to redirect. When multiple rules exist for the same group, start with 1 and increment each new rule added by 1</param>
    /// <param name="pTimeLimit">How long, in seconds, to redirect to the slow down page.</param>
    /// <param name="pLogFirstAttack">If true, the very first attack of a series for this rule is logged with log provider(s) and a exception thrown. If false, no logging is done for the first attack.</param>
    public SlowDownRule (string pRedirectUrl, int pAttacksToStart, int pTimeLimit, bool pLogFirstAttack) {
      // A null URL throws NullReferenceException before the checks below.
      RedirectUrl = pRedirectUrl.Trim();
      if (RedirectUrl.Length == 0)
        throw new System.ArgumentException ("SlowDownRule constructor requires a URL in the pRedirectUrl parameter.", "pRedirectUrl");
      // Rules need at least one attack. This keeps the lowest rule above the zero count that
      // ClearAttack sets.
      if (pAttacksToStart < 1)
        throw new System.ArgumentException ("SlowDownRule constructor requires pAttacksToStart to be greater than 0.", "pAttacksToStart");
      // TimeLimit is in seconds and must be at least 1, so every block lasts at least 1000 ms.
      if (pTimeLimit < 1)
        throw new System.ArgumentException ("SlowDownRule constructor requires pTimeLimit to be greater than 0.", "pTimeLimit");

      AttacksToStart = pAttacksToStart;
      TimeLimit = pTimeLimit;
      LogFirstAttack = pLogFirstAttack;
    }
    #endregion
    #region Properties

    /// <summary>
    /// URL to redirect users to once this rule starts.
    /// </summary>
    public string RedirectUrl {
      get {
        return fRedirectUrl;
      }
      set {
        fRedirectUrl = value;
      }
    }

    /// <summary>
    /// How many attacks are needed before the rule starts to redirect. When multiple rules exist for the same group, start with 1 and increment each new rule added by 1
    /// </summary>
    public int AttacksToStart {
      get {
        return this.fAttacksToStart;
      }
      set {
        // The same rule as the constructor, enforced again for later assignments.
        if (value < 1)
          throw new System.ArgumentException("SlowDownRule.AttacksToStart property must be 1 or higher.");
        
        this.fAttacksToStart = value;
      }
    }
    public int TimeLimit {
      get {
        return this.fTimeLimit;
      }
      set {
        // At least one second, matching the constructor check.
        if (value < 1)
          throw new System.ArgumentException("SlowDownRule.TimeLimit property must be 1 or higher.");
        this.fTimeLimit = value;
      }
    }
    /// <summary>
    /// If true, the very first attack of a series for this rule is logged with log provider(s) and a exception thrown. If false, no logging is done for the first attack.
    /// </summary>
    public bool LogFirstAttack {
      get {
        return fLogFirstAttack;
      }
      set {
        fLogFirstAttack = value;
      }
    }

    #endregion
  }
}
