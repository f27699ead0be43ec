using System;
using System.Collections;

using GarlaNia.DES;

namespace GarlaNia.DES.Security {
  /// <summary>
  /// Manages information about one IP address for the 
  /// Slow Down Manager.
  /// </summary>
  public class SlowDownIP {
    protected ProxyType fProxyType;
    public ProxyType ProxyType {
      get {
        return this.fProxyType;
      }
    }
    protected long fLastAttack = 0;

    #region Constructors
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pMainIP">the REMOTE_ADDR that this instance represents</param>
    /// <param name="pProxyType">Defines a proxy server, no proxy server or to detect whether a Proxy server exists</param>
    public SlowDownIP (String pMainIP, ProxyType pProxyType) {
      fMainIP = pMainIP;
      fProxyType = pProxyType;
      // A new IP counts as just active, so it sorts as newest in SlowDownMgr's eviction list.
      fLastAttack = Environment.TickCount;
    }
    #endregion

    #region Properties
    protected String fMainIP = "";
    /// <summary>
    /// Returns the REMOTE_ADDR or the main IP to identify the connecting browser.
    /// </summary>
    public String MainIP {
      get {
        return fMainIP;
      }
    }

    /// <summary>
    /// Keys are boxed uint tick counts. Lookups must use uint keys, because an int or long key with
    /// the same value would not match.
    /// </summary>
    protected Hashtable fForwarded_For_IPs = new Hashtable();
    /// <summary>
    /// Returns the HTTP_X_FORWARDED_FOR addresses that have been
    /// received. Its hashtable has the TickCount when the address
    /// was received as the key and the HTTP_X_FORWARDED_FOR value as the value.
    /// </summary>
    public Hashtable Forwarded_For_IPs {
      get {
        return this.fForwarded_For_IPs;
      }
    }
    /// <summary>
    /// Returns the ticks count when the last attach was positively detected against the page using 
    /// this IP address.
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
    /// <summary>
    /// Returns true if the IP Address is verified or false if it not. It will not accept
    /// any new random IP addresses.
    /// </summary>
    /// <param name="pIPAddress">The IP Address to verify.</param>
    /// <returns>Bool</returns>
    public virtual bool CheckForwarded_For_IP(string pIPAddress) {
      switch(this.ProxyType) {
        case ProxyType.Valid:
          return true;
        case ProxyType.Detect:
          if (this.ProxyType != ProxyType.Invalid) {
            // This is performed every time another HTTP_X_FORWARDED_FOR IP is encountered
            // to nail down proxy server behavior.
            uint lCurTickCount = (uint) Environment.TickCount;
            // The window uses SlowDownMgr's time limit in milliseconds. With the default 600000
            // and a current tick of 700000, keys below 100000 are dropped.
            uint lLimit = lCurTickCount - System.Convert.ToUInt32(SlowDownMgr.Current.DRPTimeLimitInTicks);
            // Delete all old entries larger than the timelimit.
            ArrayList lDeleteIndexes = new ArrayList();
            // Removal is deferred to a second loop because a Hashtable cannot change while it is
            // enumerated. Removing the current address too means re-adding it only refreshes its
            // time, so the count is of distinct recent addresses.
            foreach (uint lKey in this.fForwarded_For_IPs.Keys) {
              if (lKey < lLimit) // old entry
                lDeleteIndexes.Add(lKey);
              else {
                string lVerifiedIP = (string) fForwarded_For_IPs[lKey];
                if (lVerifiedIP == pIPAddress)
                  lDeleteIndexes.Add(lKey);
              }
            }
            foreach (uint lKey in lDeleteIndexes) {
              this.fForwarded_For_IPs.Remove(lKey);
            }

            // Add the HTTP_X_FORWARDED_FOR address, keyed by the ticks count
            while (this.fForwarded_For_IPs.ContainsKey(lCurTickCount))
              lCurTickCount++;
            this.fForwarded_For_IPs.Add(lCurTickCount, pIPAddress);

            // Check to see if valid used proxy servers are indicated.
            if (this.fForwarded_For_IPs.Count >= SlowDownMgr.Current.DetectRandomProxyIPLimit) {
              this.fProxyType = ProxyType.Invalid;
            }
          }
          break;
        case ProxyType.Invalid:
          return false;
      }

      // Detect returns true even on the call that switches to Invalid.
      return true;
    }

    #endregion
  }
}
