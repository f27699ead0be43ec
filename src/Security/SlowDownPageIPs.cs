using System;

using System.Collections;
using System.Web;

using GarlaNia.DES;

namespace GarlaNia.DES.Security {
  /// <summary>
  /// This class tracks attacks for combinations of REMOTE_ADDR and HTTP_X_FORWARDED_FOR,
  /// if available. It assumes this part of a hashtable that uses the combination as the 
  /// key.
  /// </summary>
  public class SlowDownPageIPs {

    #region Constructors
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pCombinedIPs">The combination of REMOTE_ADDR and HTTP_X_FORWARDED_FOR that identifies the requester</param>
    public SlowDownPageIPs (String pCombinedIPs) {
      fCombinedIPs = pCombinedIPs;
    }
    #endregion

    #region Properties
    protected String fCombinedIPs = "";
    /// <summary>
    /// Combined IP addresses that identify the requester. It is the key for the
    /// hash for a collection of these class instances.
    /// </summary>
    public String CombinedIPs{
      get {
        return fCombinedIPs;
      }
    }

    protected int fAttackCount = 0;
    /// <summary>
    /// Returns the number of attacks with this IP and URL.
    /// </summary>
    public int AttackCount{
      get {
        return fAttackCount;
      }
    }
    protected long fLastAttack = 0;
    /// <summary>
    /// Returns the ticks of the last attack.
    /// </summary>
    public long LastAttack{
      get {
        return fLastAttack;
      }
    }
    protected long fBlockStartedAt = 0;
    /// <summary>
    /// Returns the ticks when the current block started.
    /// >0 is a valid value. If 0, then there is no current block.
    /// </summary>
    public long BlockStartedAt{
      get {
        return fBlockStartedAt;
      }
    }
    protected long fBlockEndAt = 0;
    /// <summary>
    /// Returns the ticks when the current block ends.
    /// >0 is a valid value. If 0, then there is no current block.
    /// </summary>
    public long BlockEndAt{
      get {
        return fBlockEndAt;
      }
    }
    /// <summary>
    /// Returns true if this combination of IP addresses and page is being blocked from using the
    /// page -- should be redirect heading off to the Slow Down Page.
    /// </summary>
    public bool IsBlocking{
      get {
        if (fBlockEndAt == 0) {
          return false;
        }

        // A block end of zero means no block has been set.
        ulong lNow = (ulong) Environment.TickCount;
        ulong lBlockEnd = (ulong)fBlockEndAt;
        return (lBlockEnd > 0 && lNow < lBlockEnd);
      }
    }

    protected String fRedirectUrl = "";

    public String RedirectUrl{
      get {
        return fRedirectUrl;
      }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Returns true if the attack had caused a SlowDown to start -- 
    /// you should quit this request.
    /// </summary>
    /// <param name="pRuleGroup">Name of the rule group</param>
    /// <returns>bool</returns>
    public virtual bool LogAttack(string pRuleGroup) {
      // Handle debugging, only debug one IP address
      SlowDownMgr lMgr = SlowDownMgr.Current;
      if (lMgr.DebugMode) {
        // While debugging, the most recently attacked combination is exposed for inspection.
        lMgr.DebugSlowDownPageIPs = this;
      }

      ulong lCurTickCount = (ulong)Environment.TickCount;

      // Reset the Count back to 0 if the time between attacks has exceeded the limit.
      ulong lTimeElapsed = lCurTickCount - (ulong) this.fLastAttack;
      if (this.fAttackCount > 0 && lTimeElapsed > (ulong)SlowDownMgr.Current.RACInTicks) {
        ClearAttack();
      }
      else
          // Don't clear out the block yet until the browser has made another request. Just 
          // clear the dates so we don't continually try to block.
      if (this.fBlockStartedAt != 0 && ! IsBlocking) {
        fBlockStartedAt = 0;
        fBlockEndAt = 0;
      }

      ArrayList lRuleArray = (ArrayList)lMgr.RuleGroups[pRuleGroup];

      if (lRuleArray != null && lRuleArray.Count > 0) {
        this.fAttackCount++;
        // Quick-block combinations jump to the lowest rule's AttacksToStart. Because rules start
        // at 1 or more and are kept ascending, the first rule always matches.
        if (Globals.QuickBlockIPs.Contains(CombinedIPs)) {
          int lAttacksToStart = ((SlowDownRule)lRuleArray[0]).AttacksToStart;
          if (this.fAttackCount < lAttacksToStart) { // unless there is a rule at 0 attacks, this will ensure that quick block IP addresses always cause the page to block
            this.fAttackCount = lAttacksToStart;
          }
        }
        else
        if (lMgr.QuickBlockAfter > 0 && fAttackCount > lMgr.QuickBlockAfter) {
          Globals.QuickBlockIPs.Add(this.CombinedIPs);
        }
        this.fLastAttack = (long)lCurTickCount;
        // Locate the last rule (highest AttacksToStart that is less than the fAttackCount)
        for (int i = lRuleArray.Count-1; i >= 0; i--) {
          SlowDownRule lRule = (SlowDownRule) lRuleArray[i];
          if (lRule.AttacksToStart <= this.fAttackCount) {
            this.fBlockStartedAt = (long)lCurTickCount;
            // TimeLimit is in seconds. A 60-second rule ends the block 60000 ticks after it
            // starts.
            this.fBlockEndAt = this.fBlockStartedAt + lRule.TimeLimit * 1000;
            this.fRedirectUrl = lRule.RedirectUrl;

            // The count equals AttacksToStart only once per series, so each rule logs at most once
            // until the count resets.
            if (lRule.LogFirstAttack && lRule.AttacksToStart == this.fAttackCount) {

              TrackAttackArgs lArgs = LogAndRespond.Current.GetTrackAttackArgs(true);
              lArgs.NoResponses();
              LogAndRespond.Current.TrackAttack(GarlaNia.DES.Globals.Page.OwnerPage, new AttackDetails(AttackType.RepeatedAttempts, AttackInputType.Field, "n/a", "", new AttackResults(3000, true, "Repeated attempts to attack this page. Slow Down Manager is impeding access for this IP address: {0}", this.CombinedIPs)), lArgs);
            }
            return true;
          }
        }
      }
      // False when the group has no rules or no rule has been reached yet.
      return false;
    }

    public virtual void TryToBlock(HttpResponse pResponse) {
      if (this.IsBlocking) {
        // Redirect with endResponse true ends the current request.
        pResponse.Redirect (fRedirectUrl, true);
      }
    }
    public virtual void ClearAttack() {
      fAttackCount = 0;
      fBlockStartedAt = 0;
      fBlockEndAt = 0;
      fLastAttack = 0;
      fRedirectUrl = "";
    }
    #endregion
  }
}
