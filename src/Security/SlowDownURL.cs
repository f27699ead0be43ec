using System;

using System.Collections;
using System.Web;
using System.Web.UI;

using GarlaNia.DES;

namespace GarlaNia.DES.Security {
  /// <summary>
  /// Manages information about one URL for the 
  /// Slow Down Manager.
  /// </summary>
  public class SlowDownURL {

    protected long fLastAttack = 0;

    #region Constructors
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pURL">the URL that this instance represents</param>
    public SlowDownURL (String pURL) {
      fURL = pURL;
    }
    #endregion

    #region Properties
    protected String fURL = "";
    /// <summary>
    /// Returns the URL
    /// </summary>
    public String URL {
      get {
        return fURL;
      }
    }

    protected Hashtable fIPs = new Hashtable();

    /// <summary>
    /// Returns the list of IPs, keyed by the combined IP addresses of the requester
    /// </summary>
    public Hashtable IPs {
      get {
        return fIPs;
      }
    }
    /// <summary>
    /// Returns the ticks count when the last attach was positively detected against this URL.
    /// </summary>
    public long LastAttack {
      get {
        return this.fLastAttack;
      }
      set {
        this.fLastAttack = value;
      }
    }
    #endregion

    #region Public Methods
    public virtual bool LogAttack(Page pPage, string pRuleGroup, SlowDownIP pSlowDownIP) {
      // Refreshed on every attack so DeleteOldURLs keeps URLs that are under attack.
      this.LastAttack = Environment.TickCount;
      // All dates reference the same URL, so I just need to group by the IP address only.
      string lCombinedIPs = this.GetCombinedIPs(pPage, pSlowDownIP);
      // This is hashed by the user signature to segment accesses for the same page by different users
      SlowDownPageIPs lPageIPs = (SlowDownPageIPs) this.fIPs[lCombinedIPs];
      // Each distinct combined key gets its own counter on this URL.
      if (lPageIPs == null) {
        lPageIPs = new SlowDownPageIPs(lCombinedIPs);
        this.IPs.Add(lCombinedIPs, lPageIPs);
      }

      return lPageIPs.LogAttack(pRuleGroup);
    }

    public virtual void TryToBlock(Page pPage, SlowDownIP pSlowDownIP) {
      string lCombinedIPs = this.GetCombinedIPs(pPage, pSlowDownIP);

      // This is hashed by the user signature to segment accesses for the same page by different users
      SlowDownPageIPs lPageIPs = (SlowDownPageIPs) this.fIPs[lCombinedIPs];
      // With no record, this requester has never attacked this page, so nothing happens.
      if (lPageIPs != null) {
        lPageIPs.TryToBlock(pPage.Response);
      }
    }
    public virtual string GetCombinedIPs(Page pPage, SlowDownIP pSlowDownIP) {
      string lREMOTE_ADDR = SlowDownMgr.GetREMOTE_ADDR(pPage);
      // An Invalid proxy IP is tracked by REMOTE_ADDR alone. Changing forwarded-for values then
      // cannot spread its attacks across many counters. Otherwise the key is "A|B", with the
      // forwarded-for address after the bar.
      if (pSlowDownIP.ProxyType != ProxyType.Invalid) {
        string lFORWARDED_FOR = SlowDownMgr.GetFORWARDED_FOR(pPage);
        if (lFORWARDED_FOR != null) {
          return lREMOTE_ADDR + "|" + lFORWARDED_FOR;
        }
        else
          return lREMOTE_ADDR;
      }
      else
        return lREMOTE_ADDR;
    }
    public virtual int GetAttackCount(Page pPage, SlowDownIP pSlowDownIP) {
      string lCombinedIPs = this.GetCombinedIPs(pPage, pSlowDownIP);

      // This is hashed by the user signature to segment accesses for the same page by different users
      SlowDownPageIPs lPageIPs = (SlowDownPageIPs) this.fIPs[lCombinedIPs];
      if (lPageIPs != null) {
        return lPageIPs.AttackCount;
      }
      // Zero when this requester has no record for the page.
      return 0;
    }
    #endregion
  }
}
