using System;
using System.Collections;
using System.Web.UI;

using GarlaNia.DES;

namespace GarlaNia.DES.Security {
  public class SlowDownMgr {

    //////////////////////////////////////////////////////////
    //  Singleton Pattern Implementation
    static protected SlowDownMgr fCurrent = null;
    public SlowDownMgr() {}
    /// <summary>
    /// Returns a reference to the singleton SlowDownMgr
    /// object for the whole application.
    /// </summary>
    public static SlowDownMgr Current {
      get {
        // Double-checked lock, so only the first callers take the lock and just one instance is
        // created.
        if (SlowDownMgr.fCurrent == null) {
          lock(typeof(SlowDownMgr)) {
            if (SlowDownMgr.fCurrent == null) {
              SlowDownMgr.fCurrent = new SlowDownMgr();
            }
          }
        }
        return (SlowDownMgr.fCurrent);
      }
    }

    #region Properties
    protected Hashtable fIPAddresses = new Hashtable();
    public Hashtable IPAddresses {
      get {
        return fIPAddresses;
      }
    }
    /// <summary>
    /// Duplicates are allowed because several IPs can share the same tick count.
    /// </summary>
    protected AutoSortArrayList fIPAddressesByCreation = new AutoSortArrayList(true, new SDIPLastAttackComparer(), AutoSortDuplicatesMode.Allow);

    protected Hashtable fURLs = new Hashtable();
    public Hashtable URLs {
      get {
        return fURLs;
      }
    }

    protected int fSlowDownIPLimit = 1000;
    public int SlowDownIPLimit {
      get {
        return fSlowDownIPLimit;
      }
      set {
        fSlowDownIPLimit = value;
      }
    }
    protected int fSlowDownIPDeleteCount = 50;
    public int SlowDownIPDeleteCount {
      get {
        return fSlowDownIPDeleteCount;
      }
      set {
        fSlowDownIPDeleteCount = value;
      }
    }

    protected Hashtable fRuleGroups = new Hashtable();
    public Hashtable RuleGroups {
      get {
        return fRuleGroups;
      }
    }

    protected int fDetectRandomProxyIPLimit = 3;
    /// <summary>
    /// Holds the number of IP addresses from
    /// the HTTP_X_FORWARDED_FOR header that implies that 
    /// proxy servers or VPN systems is sending
    /// a random IP address, which has the possibility
    /// of allowing the client to bypass the 
    /// slow down rules.
    /// 
    /// By default, a value of 3 is used.
    /// </summary>
    public int DetectRandomProxyIPLimit  {
      get {
        return this.fDetectRandomProxyIPLimit;
      }
      set {
        this.fDetectRandomProxyIPLimit = value;;
      }
    }
    protected int fDetectRandomProxyTimeLimit = 600;
    /// <summary>
    /// Represents the time limit in seconds
    /// to look for the existance of the DetectRandomProxyIPLimit
    /// within the HTTP_X_FORWARDED_FOR header to conclude valid use of
    /// proxy servers. If the time set for a given request has exceeded
    /// this setting, the requester is removed and the requirement for
    /// proxy servers starts over.
    /// 
    /// By default, a value of 600 seconds is used.
    /// </summary>
    public int DetectRandomProxyTimeLimit {
      get {
        return this.fDetectRandomProxyTimeLimit;
      }
      set {
        this.fDetectRandomProxyTimeLimit = value;
        // Seconds are stored as milliseconds to match Environment.TickCount, so 600 becomes
        // 600000. The multiplication is int, so values above about 2147483 seconds overflow before
        // widening.
        this.fDRPTimeLimitInTicks = value * 1000;
      }
    }
    protected long fDRPTimeLimitInTicks = 600000;
    internal long DRPTimeLimitInTicks {
      get {
        return this.fDRPTimeLimitInTicks;
      }
    }

    protected int fResetAttackCountAfter = 86400;
    /// <summary>
    /// Represents the max number of seconds between
    /// attacks from the same IP/ page combo. When the number of seconds
    /// in between attacks exceeds the limits, the AttackCount is reset
    /// to 0 and the next attack will be the first attack. 
    /// 
    /// By default, a value of 86400 seconds (1 day) is used.
    /// </summary>
    public int ResetAttackCountAfter  {
      get {
        return this.fResetAttackCountAfter;
      }
      set {
        this.fResetAttackCountAfter = value;
        // Seconds become milliseconds, so 86400 (one day) becomes 86400000. The same int overflow
        // limit applies.
        this.fRACInTicks = value * 1000;
      }
    }
    protected long fRACInTicks = 86400000;
    internal long RACInTicks {
      get {
        return this.fRACInTicks;
      }
    }

    protected bool fDebugMode = false;
    /// <summary>
    /// Errors and Debugging:
    /// Squash the REMOTE_ADDR and FORWARDED_FOR
    /// provided by the HttpRequest object with
    /// values supplied by the developer for testing
    /// within localhost.
    /// </summary>
    public bool DebugMode {
      get {
        return this.fDebugMode;
      }
      set {
        this.fDebugMode = value;;
      }
    }

    protected String fDebugREMOTE_ADDR = "";
    public String DebugREMOTE_ADDR {
      get {
        return this.fDebugREMOTE_ADDR;
      }
      set {
        this.fDebugREMOTE_ADDR = value;
      }
    }

    protected String fDebugFORWARDED_FOR = "";
    public String DebugFORWARDED_FOR {
      get {
        return this.fDebugFORWARDED_FOR;
      }
      set {
        this.fDebugFORWARDED_FOR = value;
      }
    }

    protected String fDebugPagePath = "";
    public String DebugPagePath {
      get {
        return this.fDebugPagePath;
      }
      set {
        this.fDebugPagePath = value;
      }
    }
    protected SlowDownPageIPs fDebugSlowDownPageIPs;
    public SlowDownPageIPs DebugSlowDownPageIPs {
      get {
        return fDebugSlowDownPageIPs;
      }
      set {
        fDebugSlowDownPageIPs = value;
      }
    }

    /// <summary>
    /// If this many attacks has reached SlowDown limits,
    /// this particular IP/Page combination will no longer be evaluated for
    /// slow downs. The limit will have a start attack count equivalent
    /// to the lowest SlowDown rule.
    /// 
    /// 0 disables this feature.
    /// </summary>
    protected int fQuickBlockAfter = 0;
    public int QuickBlockAfter {
      get {
        return fQuickBlockAfter;
      }
      set {
        fQuickBlockAfter = value;
      }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Defines a Rule for slowing down the delivery of a registered page.
    /// </summary>
    /// <param name="pRuleGroup">Name to identify the list of rules. To implement this Rule, use this group name in attributes and properties or in DefineSlowDownRule(). This name is not case sensitive.</param>
    /// <param name="pRedirectUrl">URL to redirect users to once this rule starts.</param>
    /// <param name="pAttacksToStart">How many attacks are needed before the rule starts to redirect. When multiple rules exist for the same group, start with 1 and increment each new rule added by 1</param>
    /// <param name="pTimeLimit">How long, in seconds, to keep this requester on this page while redirecting.</param>
    /// <param name="pLogFirstAttack">If true, the very first attack of a series for this controls validator mechanism is logged with log provider(s) and a exception thrown. If false, no logging is done for the first attack.</param>
    public void DefineSlowDownRule(string pRuleGroup, string pRedirectUrl, int pAttacksToStart, int pTimeLimit, bool pLogFirstAttack) {
      SlowDownRule lRule = new SlowDownRule(pRedirectUrl, pAttacksToStart, pTimeLimit, pLogFirstAttack);

      // Group names are lowercased here and in LogAttack, which makes them case-insensitive.
      pRuleGroup = pRuleGroup.ToLower();
      ArrayList lArray = (ArrayList) RuleGroups[pRuleGroup];
      if (lArray == null) {
        lArray = new ArrayList();
        RuleGroups.Add (pRuleGroup, lArray);
        lArray.Add(lRule);
      }
      else {
        bool lDone = false;
        // Inserts before the first rule with a larger AttacksToStart, so the list stays ascending.
        // Adding 2 to rules 1 and 3 gives 1, 2, 3, and equal values go after the existing ones.
        // SlowDownPageIPs depends on index 0 being the lowest rule.
        for (int i = 0; i < lArray.Count && ! lDone; i++) {
          SlowDownRule lRule2 = (SlowDownRule) lArray[i];
          if (lRule2.AttacksToStart > lRule.AttacksToStart) {
            lArray.Insert(i, lRule);
            lDone = true;
          }
        }
        if (! lDone)
          lArray.Add(lRule);
      }

      // Check to see if the defined rule forces URLs to last longer than presently defined.
      if (lRule.TimeLimit+3600 > fURLExpiresAfterSecs) {
          fURLExpiresAfterSecs = lRule.TimeLimit + 3600;
          fURLExpiresAfterMS = fURLExpiresAfterSecs*1000;
      }
    }


    /// <summary>
    /// Redirects the requester to the slow down page when it is currently blocked on this page.
    /// </summary>
    /// <param name="pPage">The page</param>
    public virtual void TryToBlock(Page pPage) {
      // Only requesters already recorded for this page can be redirected. Nothing is created on
      // this path.
      lock (this) {
        DeleteOldURLs();
      }

      string lPagePath = GetPagePath (pPage);
      SlowDownURL lURL = (SlowDownURL) this.URLs[lPagePath];
      if (lURL != null) {
        // Looked up directly rather than through GetSlowDownIP, so merely viewing a page does not
        // refresh the IP's LastAttack.
        string lIPAddress = GetREMOTE_ADDR(pPage);
        SlowDownIP lDownIP = (SlowDownIP) this.IPAddresses[lIPAddress];
        if (lDownIP != null)
          lURL.TryToBlock(pPage, lDownIP);
      }
    }
    
    /// <summary>
    /// Returns the number of attacks the requester currently has registered for this page.
    /// </summary>
    /// <param name="pPage">The page</param>
    public virtual int GetAttackCount(System.Web.UI.Page pPage) {
      string lPagePath = GetPagePath (pPage);
      SlowDownURL lURL = (SlowDownURL) this.URLs[lPagePath];
      if (lURL != null) {
        lock (this) {
          SlowDownIP lDownIP = GetSlowDownIP(pPage);
          return lURL.GetAttackCount(pPage, lDownIP);
        }
      }

      return 0;
    }
    
    /// <summary>
    /// Records an attack by the requester against the page for the rule group.
    /// Returns true when a slow down has started.
    /// </summary>
    /// <param name="pPage">The page</param>
    /// <param name="pRuleGroup">Name of the rule group</param>
    public virtual bool LogAttack (Page pPage, string pRuleGroup) {
      pRuleGroup = pRuleGroup.ToLower();

      // An unknown group records nothing and returns false.
      if (this.RuleGroups[pRuleGroup] != null) {
        lock (this) {
          // Remove all old URLs
          DeleteOldURLs();

          // The IP is resolved and its forwarded-for address checked before the URL logs the
          // attack. A switch to Invalid here then changes the combined key GetCombinedIPs builds.
          SlowDownIP lDownIP = GetSlowDownIP(pPage);
          string lFORWARDED_FOR = GetFORWARDED_FOR(pPage);
          // The forwarded-for value is null when the header is absent.
          if (lFORWARDED_FOR != null) 
            lDownIP.CheckForwarded_For_IP(lFORWARDED_FOR);

          SlowDownURL lURL = GetSlowDownURL(pPage);

          return lURL.LogAttack(pPage, pRuleGroup, lDownIP);
        }
      }
      else
        return false;
    }
    #endregion

    #region Internal Methods
    /// <summary>
    /// Looks for the REMOTE_ADDR already registered or registers it.
    /// Make sure to limit the number of registered IPs to the limits
    /// of SlowDownIPLimit and SlowDownIPDeleteCount -- throw away no-Proxy
    /// server registered IPs first.
    /// </summary>
    /// <param name="pPage">The Page</param>
    public virtual SlowDownIP GetSlowDownIP (System.Web.UI.Page pPage) {
      string lREMOTE_ADDR = GetREMOTE_ADDR(pPage);
      SlowDownIP lDownIP = (SlowDownIP) this.IPAddresses[lREMOTE_ADDR];
      if (lDownIP == null) {
        // Configured bad proxies start as Invalid and good ones as Valid. Every other address is
        // watched (Detect).
        ProxyType lProxyType = GarlaNia.DES.Security.ProxyType.Detect;
        if (Globals.BadProxyServerIPs.IndexOf(lREMOTE_ADDR) > -1)
          lProxyType = GarlaNia.DES.Security.ProxyType.Invalid;
        else if (Globals.GoodProxyServerIPs.IndexOf(lREMOTE_ADDR) > -1)
          lProxyType = GarlaNia.DES.Security.ProxyType.Valid;

        lDownIP = new SlowDownIP(lREMOTE_ADDR, lProxyType);
        this.IPAddresses.Add (lREMOTE_ADDR, lDownIP);
        fIPAddressesByCreation.Add(lDownIP);

        // Past the limit, the oldest entries are taken from index 0. With the defaults, the 1001st
        // IP evicts up to 50. Invalid IPs leave the sorted list but stay in IPAddresses and do not
        // count toward the deletions.
        if (fIPAddressesByCreation.Count > this.SlowDownIPLimit) {
          int lCount = 0;
          int i = 0;
          while (fIPAddressesByCreation.Count > 0 &&
                 lCount < this.SlowDownIPDeleteCount) {
            SlowDownIP lTmpIP = (SlowDownIP) fIPAddressesByCreation[i];
            if (lTmpIP.ProxyType != ProxyType.Invalid) {
              this.IPAddresses.Remove(lTmpIP.MainIP);
              lCount++;
            }
            fIPAddressesByCreation.RemoveAt(i);
          }
        }
      }
      else {
        // update the sort list with LastAttack date
        fIPAddressesByCreation.Remove(lDownIP);
        lDownIP.LastAttack = Environment.TickCount;
        // Invalid IPs are not re-added, so eviction never removes them from IPAddresses.
        if (lDownIP.ProxyType != ProxyType.Invalid)
          fIPAddressesByCreation.Add(lDownIP);
      }

      return lDownIP;
    }
    public virtual SlowDownURL GetSlowDownURL(Page pPage) {
      string lPagePath = GetPagePath (pPage);
      SlowDownURL lURL = (SlowDownURL) this.URLs[lPagePath];
      if (lURL == null) {
        lURL = new SlowDownURL(lPagePath);
        this.URLs.Add(lPagePath, lURL);
        // Update the date we last used this URL
        lURL.LastAttack = Environment.TickCount;
        fURLsByCreation.Add(lURL);
      }
      else { // update the Last
        // Remove, update, then re-add, so the sorted position follows the new LastAttack.
        fURLsByCreation.Remove(lURL);
        // Update the date we last used this URL
        lURL.LastAttack = Environment.TickCount;
        fURLsByCreation.Add(lURL);
      }
      return lURL;
    }

    protected int fURLExpiresAfterSecs = 0;
    protected long fURLExpiresAfterMS = 0;
    protected AutoSortArrayList fURLsByCreation = new AutoSortArrayList(true, new SDURLLastAttackComparer(), AutoSortDuplicatesMode.Allow);
    public virtual void DeleteOldURLs() {
      uint lNowTicks = (uint) Environment.TickCount;
      int i = 0;
      while (fURLsByCreation.Count > 0) {
        SlowDownURL lURL = (SlowDownURL) fURLsByCreation[i];
        // Unsigned subtraction gives elapsed milliseconds even across the TickCount wrap. A last
        // tick of -296 (4294967000 as uint) and a current tick of 200 give 496. Because the list
        // is sorted oldest first, the first fresh entry ends the scan.
        if (lNowTicks - (uint) lURL.LastAttack < (uint) this.fURLExpiresAfterMS)
          break;    // all users have been updated since this entry, quit
        else {
          // i never changes, so index 0 is the entry read above.
          fURLsByCreation.RemoveAt(0);
          this.URLs.Remove(lURL.URL);
        }
      }
    }

    public static string GetREMOTE_ADDR (Page pPage) {
      SlowDownMgr lMgr = SlowDownMgr.Current;
      // The debug value applies only when DebugMode is on and the value is not empty.
      if (lMgr.DebugMode && lMgr.DebugREMOTE_ADDR.Length > 0) {
        return lMgr.DebugREMOTE_ADDR;
      }
      else
        return pPage.Request.ServerVariables["REMOTE_ADDR"];
    }

    public static string GetFORWARDED_FOR (Page pPage) {
      SlowDownMgr lMgr = SlowDownMgr.Current;
      if (lMgr.DebugMode && lMgr.DebugFORWARDED_FOR.Length > 0) {
        return lMgr.DebugFORWARDED_FOR;
      }
      else
        return pPage.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
    }
    public static string GetPagePath (Page pPage) {
      SlowDownMgr lMgr = SlowDownMgr.Current;
      if (lMgr.DebugMode && lMgr.DebugPagePath.Length > 0) {
        return lMgr.DebugPagePath;
      }
      else
        return pPage.Request.Path.ToLower();
    }
  }
  #endregion
}
