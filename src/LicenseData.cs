/*
 * Holds one license's decoded contents (type, registration code, expiry, IP-address limit and a
 * name/value data set) and answers the checks a license manager makes against it. The matching
 * methods compare a requested serial number or a set of key/value pairs with the stored values.
 * CheckIPAddress and CheckExpireDate apply limits at the moment a license is used. Only the type,
 * expiry, limit, code and data set are serialized, so after deserialization the file name,
 * timestamp and flags keep their initial values.
 */
namespace GarlaNia.DES
{
  using System;
  using System.Text;
  using System.Collections;
  using System.Collections.Specialized;
  using System.Security.Cryptography;
  using System.Runtime.Serialization;

  [Serializable()]
  internal class LicenseData : ISerializable
  {
    #region ISerializable Members

    protected LicenseType fLicenseType;                       // Not saved in Dictionary
    protected DateTime fExpirationDate = DateTime.MinValue;    // Not saved in Dictionary
    protected short fIPAddressLimit;                           // Not saved in Dictionary
    protected string fRegistrationCode = "";                  // Not saved in Dictionary
    protected NameValueCollection fData = new NameValueCollection();
    /// <summary>
    /// Bare file name and creation time of the source file; the manager compares them with the
    /// folder to decide whether to read the file again.
    /// </summary>
    internal string fFileName = "";
    internal DateTime fFileDateTime;
    internal bool fExistsB = true;
    /// <summary>
    /// Set when ValidateLicense hands this license back after a folder rescan.
    /// </summary>
    internal bool fInUse;

    internal LicenseData()
    {
    }
    /// <summary>
    /// The key names read here must match those written in GetObjectData; a missing key makes
    /// SerializationInfo throw.
    /// </summary>
    internal LicenseData(SerializationInfo pInfo, StreamingContext pContext)
    {
      fLicenseType = (LicenseType) pInfo.GetValue("LicType", typeof(LicenseType));
      fExpirationDate = pInfo.GetDateTime("ExpDate");
      fIPAddressLimit = pInfo.GetInt16("IPAddr");
      fRegistrationCode = pInfo.GetString("RegCode");
      fData = (NameValueCollection) pInfo.GetValue("Data", typeof(NameValueCollection));
    }

    void ISerializable.GetObjectData(SerializationInfo pInfo, StreamingContext pContext)
    {
      pInfo.AddValue("LicType", fLicenseType);
      pInfo.AddValue("ExpDate", fExpirationDate);
      pInfo.AddValue("IPAddr", fIPAddressLimit);
      pInfo.AddValue("RegCode", fRegistrationCode);
      pInfo.AddValue("Data", fData);
    }
    #endregion

    #region Properties
    internal LicenseType xLicenseType
    {
      get
      {
        return fLicenseType;
      }
      set
      {
        fLicenseType = value;
      }
     }
     internal DateTime xExpirationDate
     {
       get
       {
         return fExpirationDate;
       }
       set
       {
         fExpirationDate = value;
       }
     }
     internal short xIPAddressLimit
     {
       get
       {
         return fIPAddressLimit;
       }
       set
       {
         fIPAddressLimit = value;
       }
     }
     internal string xRegistrationCode
     {
       get
       {
         return fRegistrationCode;
       }
       set
       {
         // Trimming makes a null value throw, and codes read from a file lose surrounding spaces
         // before any comparison.
         fRegistrationCode = value.Trim();
       }
     }
     internal NameValueCollection xData
     {
       get
       {
         return fData;
       }
     }
    #endregion

    #region Internal Matching Methods
    internal bool MatchWhenNoLicenseKey(NameValueCollection pMatchData)
    {
      bool vb_MatchB = false;
      // Only Trial and Consultant licenses can match without a key; any exception from MatchData
      // becomes false instead of propagating.
      if (this.xLicenseType == LicenseType.Trial || this.xLicenseType == LicenseType.Consultant)
      {
        try
        {
          MatchData(pMatchData);
          vb_MatchB = true;
        }
        catch (Exception) 
        {
          vb_MatchB = false;
        }
      }
      return vb_MatchB;
    }

    internal bool MatchDevelopment(NameValueCollection pMatchData)
    {
      bool vb_MatchB = false;
      if (this.xLicenseType == LicenseType.Development)
      {
        try
        {
          MatchData(pMatchData);
          vb_MatchB = true;
        }
        catch (Exception) 
        {
          vb_MatchB = false;
        }
      }
      return vb_MatchB;
    }


    /// <summary>Returns false if the serial number does not match atleast one in the collection passed in.</summary>
    internal bool MatchToSerialNumber(string pRegistrationCode)
    {
      // Trace: a paid license with code ABC matches abc or ABC but not an empty string, while a
      // Trial or Consultant license matches only an empty string, so supplying any serial number
      // excludes it.
      bool vb_Match = true;
      if (this.xLicenseType != LicenseType.Trial && this.xLicenseType != LicenseType.Consultant)
      {
        if (pRegistrationCode == "")
          vb_Match = false;
        // Check the serial number
        else if (String.Compare(this.fRegistrationCode, pRegistrationCode, true) != 0)
          vb_Match = false;
      }
      else if (pRegistrationCode != "")    // a trial or consultant license, but the user supplied a serial number
      {
        vb_Match = false;
      }

      return vb_Match;
    }

    /// <summary>Throws LicenseException if pMatchData does not match fData</summary>
    internal void MatchData(NameValueCollection pMatchData)
    {
      try
      {
        string lv_LUserStr, lv_FromCtlStr;
        // Only keys present in pMatchData are checked, so extra entries in the license's data are
        // ignored and an empty collection passes; values are compared case-insensitively.
        foreach(string lv_Key in pMatchData)
        {
          lv_LUserStr = this.xData[lv_Key];
          lv_FromCtlStr = pMatchData[lv_Key];
          
          if (lv_LUserStr == null || lv_FromCtlStr == null)
          {
            throw new LicenseException("The license file does not contain data requested by the control. Most likely, it is not a license file designed for this control.");
          }
          if (String.Compare(lv_FromCtlStr, lv_LUserStr, true) != 0)
          {
            throw new LicenseException("The license did not match the value from " + lv_Key + " that was supplied by the control.");
          }
        }
      }
      catch (LicenseException lv_E)
      {
        throw lv_E;
      }
      catch (Exception)
      {
        // Any other failure, such as a null pMatchData making the foreach throw, is reported as
        // the same wrong-file error.
        throw new LicenseException("The license file does not contain data requested by the control. Most likely, it is not a license file designed for this control.");
      }
    }
    #endregion

    #region Additional Validation
    /// <summary>
    /// Static, so the addresses seen are shared by every license in the process and are never
    /// removed.
    /// </summary>
    static protected AutoSortArrayList fIPAddresses = new AutoSortArrayList(new CaseInsensitiveComparer());

    internal bool CheckIPAddress()
    {
      bool lv_Pass = true;
      // A limit of zero or less disables the check. Example: with a limit of 2 and A and B
      // recorded, a request from A passes and one from C fails without being recorded.
      if (xIPAddressLimit > 0)
      {
        string lv_CurAddress = "";
        try
        {
          // With no current HTTP request the lookup throws, and the empty string is then counted
          // as the address.
          lv_CurAddress = System.Web.HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
        }
        catch (Exception) {}
        if (!fIPAddresses.Contains(lv_CurAddress))
        {
          if (fIPAddresses.Count < xIPAddressLimit)
          {
            try {fIPAddresses.Add(lv_CurAddress);}
            catch (Exception) {}
          }
          else 
            lv_Pass = false;
        }
      }
      return lv_Pass;
    }

    internal bool CheckExpireDate()
    {
      // DateTime.MinValue means no expiry; otherwise a date equal to today already fails.
      if (fExpirationDate != DateTime.MinValue &&
        fExpirationDate.Date <= DateTime.Today)
        return false;
      return true;
    }

    #endregion
  }
}
