/*
 * Loads encrypted license files for one product from a folder, keeps them in memory and picks the
 * license that fits a caller's license key. ValidateLicense is the main entry: it serves a cached
 * result when it can. Otherwise LoadLicenseFiles rescans the folder through UpdateLicenseFolders,
 * GetLicenseFile decrypts each file, and FindLicense parses the key and chooses a match, which
 * ValidateLicenseData then checks for IP limit and expiry. Rescans run under a lock on the
 * instance and bump fUpdateLicensesCounter, which lets concurrent callers see that the list and
 * caches were replaced. Derived classes supply the Rijndael key and IV, and CreateLicenseFile
 * writes the same layout that ReadLicenseData reads.
 */
namespace GarlaNia.DES
{
  using System;
  using System.IO;
  using System.Collections;
  using System.Collections.Specialized;
  using System.Security.Cryptography;

  internal abstract class LicenseMgr
  {
    #region Member Vars

    /// <summary>
    /// Ends with a directory separator once the constructor has run, so file names are appended
    /// directly.
    /// </summary>
    internal string fLicenseFilePath = "";
    protected string fProductCode = "";    // See Suite.cs.
    internal bool fIsSuite;
    internal string fProductName = "";
    internal string fLicenseKeyPropertyName = "";
    protected NameValueCollection fMatchData;
    /// <summary>
    /// Incremented after each rescan; callers record it before slow work and compare it under the
    /// lock to learn whether a rescan happened meanwhile.
    /// </summary>
    protected int fUpdateLicensesCounter;
    /// <summary>
    /// Time of the last rescan; CheckLicenseFiles and ValidateLicense treat data older than one
    /// minute as due for reload or cache bypass.
    /// </summary>
    protected DateTime fLastUpdated = DateTime.Now;
    protected bool fLastWasError;                                // last operation failed. Next one, try to recover.
    protected string fLastPageLicenseKey = "";
    protected string fRequestedLicenseKey = "";
    /// <summary>
    /// Results of the last global and page-level lookups; each rescan clears both.
    /// </summary>
    internal LicenseData fLastGlobalLicenseData;
    internal LicenseData fLastPageLicenseData;

    internal ArrayList fLicenses = new ArrayList();

    /// <summary>
    /// Written unencrypted at the head of each file this class creates; files starting with it are
    /// decrypted with Rijndael.
    /// </summary>
    protected uint fSignature = 0xF125B2CC;
    protected short fVersion = 1;
    protected short fConvertSingleToSiteAt = 0;

    protected abstract void GetKeyAndIV(out byte[] pKey, out byte[] pIV);
    #endregion

    #region Properties
    internal virtual uint xSignature
    {
      get { return fSignature; }
    }
    internal virtual short xVersion
    {
      get { return fVersion; }
    }

    /// <summary>
    /// Files starting with this signature are read with DES and a fixed key and IV instead.
    /// </summary>
    internal const uint cDESEncryptSignature = 0xF125B2DD;

    /// <summary>
    /// Zero turns off the Single Server to Site conversion in UpdateLicenseFolders.
    /// </summary>
    internal virtual short xConvertSingleToSiteAt
    {
      get { return fConvertSingleToSiteAt; }
      set { fConvertSingleToSiteAt = value; }
    }

    protected bool fRequireUniqueCodesB = true;
    internal bool xRequireUniqueCodesB
    {
      get { return fRequireUniqueCodesB; }
      set { fRequireUniqueCodesB = value; }
    }
    #endregion

    public LicenseMgr(string pProductCode, string pLicenseFilePath, string pProductName, string pLicenseKeyPropertyName)
    {
      fProductCode = pProductCode;
      // fIsSuite changes error messages and how a missing folder or blank key is handled.
      fIsSuite = (fProductCode == "600");
      // Example: a path ending in lic gets the separator appended, and a path that already ends
      // with it is kept as is.
      if (!pLicenseFilePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
        pLicenseFilePath += Path.DirectorySeparatorChar;
      fLicenseFilePath = pLicenseFilePath;
      fProductName = pProductName;
      // The match data holds a single ProdCode entry carrying this manager's product code.
      fMatchData = new NameValueCollection(1);
      fMatchData.Add("ProdCode", fProductCode);
      fLicenseKeyPropertyName = pLicenseKeyPropertyName;
    }

    internal virtual LicenseData CreateLicenseData()
    {
      return new LicenseData();
    }

    internal virtual string GetNewFileName(LicenseData pLicenseData, string pUniqueness)
    {
      string lv_FileName = "";
      // Trial and Development names ignore pUniqueness. Example: a Site license with uniqueness 42
      // gives Site42.lic, and a type not listed gives the empty string.
      switch (pLicenseData.xLicenseType)
      {
        case LicenseType.Trial:
          lv_FileName = "Trial expires " + pLicenseData.xExpirationDate.ToString("yyyy-MM-dd") + ".lic";
          break;
        case LicenseType.Development:
          lv_FileName = "Development.lic";
          break;
        case LicenseType.SingleServer:
          lv_FileName = "SingleServer" + pUniqueness + ".lic";
          break;
        case LicenseType.Site:
          lv_FileName = "Site" + pUniqueness + ".lic";
          break;
        case LicenseType.Redistribution:
          lv_FileName = "R" + pUniqueness + ".lic";
          break;
        case LicenseType.Consultant:
          lv_FileName = "Consultant" + pUniqueness + ".lic";
          break;
      }

      return lv_FileName;
    }

    internal virtual void CreateLicenseFile(LicenseData pLicenseData, string pFilePath)
    {
      // Deleting first matters because OpenOrCreate does not truncate, so a shorter new file would
      // otherwise keep old trailing bytes.
      if (File.Exists(pFilePath))
      {
        File.Delete(pFilePath);
      }
      
      FileStream lv_DataFile = new FileStream(pFilePath, FileMode.OpenOrCreate);
      BinaryWriter lv_DataIn = new BinaryWriter(lv_DataFile);

      try
      {
        SymmetricAlgorithm lv_DSP = new RijndaelManaged();
        byte []lv_Key, lv_IV;
        // Throws before anything is written if the derived class gives a key or IV shorter than 16
        // bytes.
        this.GetEncryptInfo(out lv_Key, out lv_IV);
        lv_DSP.Key = lv_Key;
        lv_DSP.IV = lv_IV;
        CryptoStream lv_CryptStream = 
          new CryptoStream(lv_DataFile, lv_DSP.CreateEncryptor(), CryptoStreamMode.Write);

        // Layout: a 4-byte signature and a 2-byte version in plain form, then the encrypted body.
        // Both writers sit on the same FileStream, so the header precedes the ciphertext.
        lv_DataIn.Write(fSignature);
        lv_DataIn.Write(fVersion);

        WriteLicenseData(pLicenseData, lv_CryptStream);
        // Writes the final padded block; without it the body would be cut short and decryption
        // would fail.
        lv_CryptStream.FlushFinalBlock();
      }
      finally
      {
        // Closing the BinaryWriter also closes the FileStream it wraps.
        lv_DataIn.Close();
        lv_DataFile.Close();
      }
    }

    protected virtual void WriteLicenseData(LicenseData pLicenseData, CryptoStream pCryptoStream)
    {
      // Field order must stay identical to ReadLicenseData: a type byte, a length-prefixed code,
      // expiry ticks, a 16-bit IP limit and a 32-bit pair count, followed by the key/value
      // strings.
      BinaryWriter lv_DataIn = new BinaryWriter(pCryptoStream);
      lv_DataIn.Write((byte) pLicenseData.xLicenseType);
      lv_DataIn.Write(pLicenseData.xRegistrationCode);
      lv_DataIn.Write(pLicenseData.xExpirationDate.Ticks);
      lv_DataIn.Write(pLicenseData.xIPAddressLimit);
      int lv_Count = pLicenseData.xData.Count, lv_I;
      lv_DataIn.Write(lv_Count);
      string lv_SKey, lv_SValue;
      for (lv_I = 0; lv_I < lv_Count; lv_I++)
      {
        lv_SKey = pLicenseData.xData.Keys[lv_I];
        lv_SValue = pLicenseData.xData[lv_SKey];
        lv_DataIn.Write(lv_SKey);
        lv_DataIn.Write(lv_SValue);			
      }
    }

    public BestLicenseClass CheckLicenseFiles()
    {
      // Reloads when nothing is loaded yet or when the last rescan is more than a minute old.
      if (fLicenses.Count == 0 || fLastUpdated.AddMinutes(1) < DateTime.Now)
      {
        LoadLicenseFiles();
      }
      // A result other than None is reused until a rescan resets it, so a None result is worked
      // out again on every call.
      if (fLastCheckedLicenseClass != BestLicenseClass.None)
        return this.fLastCheckedLicenseClass;
      if (fLicenses != null && fLicenses.Count != 0)
      {
        BestLicenseClass lv_Class = BestLicenseClass.None;
        // Any license that is neither Trial nor Consultant yields Paid at once. Otherwise a
        // Consultant license raises the class whenever the running class compares lower, and an
        // unexpired Trial counts only while nothing has been found yet; expired Trials are
        // ignored.
        foreach (LicenseData lv_Data in fLicenses)
        {
          if (lv_Data.xLicenseType != LicenseType.Trial && 
            lv_Data.xLicenseType != LicenseType.Consultant)
          {
            lv_Class = BestLicenseClass.Paid;
            break;
          }

          if (lv_Data.xLicenseType == LicenseType.Consultant)
          {
            if (lv_Class < BestLicenseClass.Consultant)
              lv_Class = BestLicenseClass.Consultant;
          }
          else if (lv_Data.CheckExpireDate() && lv_Class == BestLicenseClass.None)
          {
            lv_Class = BestLicenseClass.Trial;
          }
        }
        fLastCheckedLicenseClass = lv_Class;
        return lv_Class;
      }
      else
        return BestLicenseClass.None;
    }



    internal LicenseData ValidateLicense(string pLicenseKey, bool pPageLevel)
    {
      fRequestedLicenseKey = pLicenseKey;

      // A Suite manager accepts a blank key, which FindLicense treats as a request for a Trial or
      // Consultant license.
      if (!fIsSuite && pLicenseKey.Length == 0)
        throw new LicenseFileNotFoundException("The License Key is blank for " + fProductName + ". It must be setup or if you were using a license for the Suite, it has not been setup correctly. SOLUTION: See the \"Installing Licenses\" section of the Installation Guide.");

      LicenseData lv_FoundLicense = null;

      try
      {
        // look up the last instance of access to this page and the exact same data list
        // We're just check for the same LicenseLevel setting, not all the Data Keys since its
        // very unlikely to have changed. Plus, we couldn't compare them anyway if the license was different.
        // If it has not been an error recently, use a cached copy of the valid license.
        if (!fLastWasError || fLastWasError && fLastUpdated.AddMinutes(1) > DateTime.Now)
        {
          if (pPageLevel)
          {
            LicenseData lv_Last = fLastPageLicenseData;
            // A page-level entry is reused only for the same key, while the global entry is reused
            // for any key.
            if (lv_Last != null && fLastPageLicenseKey == pLicenseKey)
            {
              // Paid licenses are checked again on each use, so a newly seen IP address or a
              // passed expiry date still fails. Trial and Consultant licenses are returned without
              // that check.
              if (lv_Last.xLicenseType != LicenseType.Trial && lv_Last.xLicenseType != LicenseType.Consultant)
              {
                ValidateLicenseData(lv_Last);
              }
              return lv_Last;
            }
          }
          else if (!pPageLevel)
          {
            LicenseData lv_Last = fLastGlobalLicenseData;
            if (lv_Last != null)
            {
              if (lv_Last.xLicenseType != LicenseType.Trial && lv_Last.xLicenseType != LicenseType.Consultant)
              {
                ValidateLicenseData(lv_Last);
              }
              return lv_Last;
            }
          }
        }

        // Cache miss: rescan the folder, which also clears both caches.
        LoadLicenseFiles();
        if (fLicenses == null || fLicenses.Count == 0)
        {
          string lv_Msg = "";
          if (fIsSuite)
          {
            lv_Msg = "There are no valid " + fProductName +
              " license files found in " + fLicenseFilePath + ".";
          }
          else
          {
            lv_Msg = "There are no valid " + fProductName +
              " or Suite license files found in " + fLicenseFilePath +
              " or its parent folder.";          
          }
          throw new LicenseFileNotFoundException (lv_Msg + " SOLUTION: See the \"Installing Licenses\" section of the Installation Guide.");
        }
        // Captured before the search so the lock below can tell whether another thread rescanned
        // while FindLicense ran.
        int lv_StartUpdateCounter = this.fUpdateLicensesCounter;
        lv_FoundLicense = FindLicense(pLicenseKey, fLicenses);

        if (lv_FoundLicense != null)
        {
          // Redistribution licenses are accepted only at page level.
          if (!pPageLevel && lv_FoundLicense.xLicenseType == LicenseType.Redistribution)
          {
            // Redistribution licenses may only be set at a page level
            throw new LicenseException(
              "You have assigned a Redistribution License serial number to GarlaNia.DES.Globals." + fLicenseKeyPropertyName +
              ". You must only assign it to GarlaNia.DES.Globals.Page." + fLicenseKeyPropertyName + " in each web form's Page_Load method.");
          }

          // We do not add the license file level as an exact set. LicenseData can be generated in
          // UpdateLicenseFiles and thus UpdateLastLicenseData becomes stale unless refreshed.
          // It has to use the latest first version each time to be efficient.
          lock (this)
          {
            // The result is cached only if no rescan replaced the list meanwhile; otherwise the
            // cache would hold an entry from a discarded list right after UpdateLicenseFolders
            // cleared it.
            if (lv_StartUpdateCounter == fUpdateLicensesCounter)
            {
              if (pPageLevel)
              {
                fLastPageLicenseData = lv_FoundLicense;
                fLastPageLicenseKey = pLicenseKey;
              }
              else 
              {
                fLastGlobalLicenseData = lv_FoundLicense;
              }
            }
          }

          if (lv_FoundLicense.xLicenseType != LicenseType.Trial && lv_FoundLicense.xLicenseType != LicenseType.Consultant)
          {
            ValidateLicenseData(lv_FoundLicense);          
          }
        }
        else
        {
          string lv_Msg = "";
          if (fIsSuite)
          {
            // For the Suite, a blank key means only Trial or Consultant files were looked for.
            if (pLicenseKey.Length == 0)
              throw new LicenseContinueException(
                "The GarlaNia.DES.Globals.Suite_LicenseKey" + 
                " property is blank. This makes Contoso Data Entry Suite look for a Trial Version license " +
                "file, which it cannot find in " + fLicenseFilePath +
                ". If you are using a paid license, you must setup DES by following the \"Installing Licenses\" section of the Installation Guide.");

            lv_Msg = "Could not match the License Key [" + pLicenseKey + "] to the " + fProductName +
              " license files found in " + fLicenseFilePath + ".";
          }
          else
          {
            lv_Msg = "Could not match the License Key [" + pLicenseKey + "] to the " + fProductName +
              " module or Suite license files found in " + fLicenseFilePath +
              " or its parent folder.";          
          }

          // Both no-match cases throw LicenseContinueException rather than a plain
          // LicenseException.
          throw new LicenseContinueException(lv_Msg + " SOLUTION: See the \"Troubleshooting Licenses\" section of the Installation Guide.");
        }
      }
      catch (Exception lv_E)
      {
        // Each failure sets fLastWasError, which makes later calls skip the cache once the last
        // rescan is more than a minute old; only a rescan clears it.
        fLastWasError = true;
        throw lv_E;    // repeat it up the stack.
      }

      // Cached returns above never reach this line, so only a lookup after a rescan marks the
      // license as in use.
      if (lv_FoundLicense != null)
        lv_FoundLicense.fInUse = true;

      return lv_FoundLicense;
    }

    protected BestLicenseClass fLastCheckedLicenseClass = BestLicenseClass.None;

    protected virtual LicenseData GetLicenseFile(string pFilePath)
    {
      LicenseData lv_ReturnLicenseData = null;

      FileStream lv_DataFile = new FileStream(pFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
      BinaryReader lv_DataOut = new BinaryReader(lv_DataFile);

      try
      {
        const uint cDESEncryptSignature = LicenseMgr.cDESEncryptSignature;
        bool lv_Enc2B = true;
        uint lv_Signature = 0;
        // The first four bytes pick the format: the fixed DES format, this manager's Rijndael
        // signature, or rejection.
        lv_Signature = lv_DataOut.ReadUInt32();
        if (lv_Signature == cDESEncryptSignature)
          lv_Enc2B = false;
        else if (lv_Signature != fSignature)
          throw new LicenseException("The file " + pFilePath + " is not a valid license file.");

        short lv_Version = 0;
        lv_Version = lv_DataOut.ReadInt16();
        // Equal or older versions are accepted; only versions above fVersion are refused.
        if (lv_Version > fVersion)
          throw new LicenseException("The file " + pFilePath + " is a newer version than this control supports.");

        SymmetricAlgorithm lv_DSP = null;
        try
        {
          // Creating either algorithm can throw InvalidOperationException on a machine that
          // enforces FIPS-only algorithms. Such messages become a DESException with guidance, and
          // any other message is rethrown.
          lv_DSP = (lv_Enc2B ? (SymmetricAlgorithm)new RijndaelManaged() : (SymmetricAlgorithm)new DESCryptoServiceProvider());
        }
        catch (InvalidOperationException lv_E)
        {
          if (lv_E.Message.IndexOf("FIPS") > -1)
          {
            throw new DESException("This web server has a setting that requires \"FIPS\". See http://support.microsoft.com/kb/811833. Your License files use an encryption format that is not FIPS compliant, causing this message. " +
              "To resolve it, you can get fresh license files using an FIPS encryption format by going to http://www.vendor.example/getlicensefiles.aspx and marking the \"Require FIPS compliant files\" checkbox. Replace your current license files with those sent to you.");
          }
          else
          {
            throw lv_E;
          }
        }

        byte[] lv_Key, lv_IV;
        if (lv_Enc2B)
        {
          this.GetEncryptInfo(out lv_Key, out lv_IV);
        }
        else
        {
          lv_Key = new byte[]{0x01, 0x23, 0x45, 0x67, 0x89, 0xab, 0xcd, 0xef};  // placeholder
          lv_IV = new byte[]{0x12, 0x34, 0x56, 0x78, 0x90, 0xab, 0xcd, 0xef};   // placeholder
        }
        lv_DSP.Key = lv_Key;
        lv_DSP.IV = lv_IV;
        // The reader has already consumed the six header bytes from this FileStream, so decryption
        // starts at the body.
        CryptoStream lv_CryptStream = 
          new CryptoStream(lv_DataFile, lv_DSP.CreateDecryptor(), CryptoStreamMode.Read);
        
        // Derived managers may override CreateLicenseData to return a subclass.
        lv_ReturnLicenseData = CreateLicenseData();
        try
        {
          ReadLicenseData(lv_ReturnLicenseData, lv_CryptStream);
          // Name and creation time are stored so that UpdateLicenseFolders can detect changed
          // files.
          FileInfo lv_FileInfo = new FileInfo(pFilePath);
          lv_ReturnLicenseData.fFileName = lv_FileInfo.Name;
          lv_ReturnLicenseData.fFileDateTime = lv_FileInfo.CreationTime;
          lv_ReturnLicenseData.fExistsB = true;
        }
        catch (Exception)
        {   // More likely than not, this is a corrupt file or not a license file!
          // Any read failure, including a wrong key or bad padding, is reported as a corrupted
          // file.
          lv_ReturnLicenseData = null;
          throw new LicenseException("The file " + pFilePath + " appears to be corrupted. Remove it from the folder. If it belongs in the folder, replace it with a fresh copy.");
        }

      }
      finally
      {
        lv_DataOut.Close();
        lv_DataFile.Close();
      }
      return lv_ReturnLicenseData;
    }


    /// <summary>
    /// Updates fLicenses by checking for any changes in the directory.
    /// </summary>
    public void LoadLicenseFiles()
    {
      // First load: a missing folder returns silently for a single product and leaves the list
      // empty, while for the Suite it raises an error with cleanup turned off.
      if (fLicenses.Count == 0)
      {
        if (!Directory.Exists(fLicenseFilePath))
        {
          if (!fIsSuite)
            return;

          throw new LicenseException("The file path " + fLicenseFilePath +
            " cannot be found. You are attempting to use a feature of " + fProductName +
            " and it requires a license file correctly setup.", false);
        }
        // Checked again under the lock: a thread that waited while another rescanned sees a
        // changed counter and skips its own rescan.
        int lv_StartUpdateCounter = fUpdateLicensesCounter;
        lock (this)
        {
          if (lv_StartUpdateCounter == fUpdateLicensesCounter)
          {
            this.UpdateLicenseFolders();
            // AddPrivateLicenses runs after the new list is assigned, so anything it adds lands in
            // the fresh list.
            AddPrivateLicenses();
          }
        }
      }
      else
      {
        // Check the directory for any new or changed license files.
        // This allows license files to be added and updated.
        int lv_StartUpdateCounter = fUpdateLicensesCounter;
        // Same guarded rescan when licenses are already loaded; the folder is not checked for
        // existence here, so Directory.GetFiles throws if it has been removed.
        lock (this)
        {
          if (lv_StartUpdateCounter == fUpdateLicensesCounter)
          {
            this.UpdateLicenseFolders();
            AddPrivateLicenses();
          }
        }
      }
    }

    protected virtual void UpdateLicenseFolders()
    {
      // Builds a new list and swaps it in at the end; if any file fails to read, the exception
      // leaves fLicenses and the caches untouched.
      ArrayList lv_NewLicenses = new ArrayList();
      bool lv_WroteFilesB = false;

      // Sorted with duplicates allowed so equal codes end up next to each other for the uniqueness
      // check below.
      AutoSortArrayList lv_RegistrationNumbers = new AutoSortArrayList(new CaseInsensitiveComparer());
      lv_RegistrationNumbers.DuplicatesMode = AutoSortDuplicatesMode.Allow;

      // Only files now in the folder enter the new list, so deleted files drop out.
      string[] vs_Files = Directory.GetFiles(fLicenseFilePath, "*.lic");
      foreach(string vs_NextFilePath in vs_Files)
      {
        FileInfo vo_CurFileInfo = new FileInfo(vs_NextFilePath);
        bool vb_ExistsInLastListB = false;
        bool vb_NotPartOfThisProduct = false;
        // Lets try to find it in this.fLicenses
        if (fLicenses.Count > 0)
        {
          for (int i = 0; !vb_ExistsInLastListB && i < fLicenses.Count; i++)
          {
            LicenseData vo_CurLicenseData = (LicenseData) fLicenses[i];
            // Files are matched by case-insensitive name. An unchanged creation time reuses the
            // loaded object; otherwise the file is read again.
            if (String.Compare(vo_CurFileInfo.Name, vo_CurLicenseData.fFileName, true) == 0)
            {
              // its a match
              if (vo_CurFileInfo.CreationTime == vo_CurLicenseData.fFileDateTime)
              {
                lv_NewLicenses.Add(vo_CurLicenseData);
              }
              else
              {
                // its been updated as far as we know. Read it and try again.
                vo_CurLicenseData = GetLicenseFile(vo_CurFileInfo.FullName);

                // See if this license is part of the Suite or just this control. Separate licenses
                // must not overlap and affect other controls' testing.
                if (vo_CurLicenseData.xData["ProdCode"] != fProductCode)
                {
                  vb_NotPartOfThisProduct = true;
                  break;
                }
                lv_NewLicenses.Add(vo_CurLicenseData);
                lv_WroteFilesB = true;
              }
              if (vb_NotPartOfThisProduct)
                break;
              
              vb_ExistsInLastListB = true;
              if (vo_CurLicenseData.xRegistrationCode != "")
              {
                lv_RegistrationNumbers.Add(vo_CurLicenseData.xRegistrationCode);
              }
              break;
            }
          }
        }
        if (!vb_ExistsInLastListB && !vb_NotPartOfThisProduct)
        {
          LicenseData vo_CurLicenseData = GetLicenseFile(vo_CurFileInfo.FullName);
          if (vo_CurLicenseData.xData["ProdCode"] != fProductCode)
          {
            vb_NotPartOfThisProduct = true;
          }
          else
          {
            lv_NewLicenses.Add(vo_CurLicenseData);
            lv_WroteFilesB = true;
            if (vo_CurLicenseData.xRegistrationCode != "")
            {
              lv_RegistrationNumbers.Add(vo_CurLicenseData.xRegistrationCode);
            }
          }
        }
      } // end foreach file

      // Check for duplicate registration codes
      if (xRequireUniqueCodesB)
      {
        string lv_LastCode = "";
        // Neighbours are compared with ordinal ==. Example: codes X1, A2 and X1 sort to A2, X1,
        // X1, and the second X1 throws.
        foreach(string lv_CurSN in lv_RegistrationNumbers)
        {
          if (lv_LastCode == lv_CurSN)
          {
            throw new LicenseException("More than one " + this.fProductName + 
              " license file contains the same serial number. All license files must have unique serial numbers.");
          }
          lv_LastCode = lv_CurSN;
        }
      }

      // If we loaded at least one paid license, and Single Server licenses exist, count them.
      // If there are at least the limit for a convert, change the Single Server licenses to sites.
      short lv_NumberOfSingleLicenses;
      // Conversion needs at least one newly read file, a positive threshold and at least that many
      // licenses. Example: a threshold of 3 with three Single Server licenses turns all three into
      // Site licenses, and this changes objects that may be reused from the previous list.
      if (lv_WroteFilesB && xConvertSingleToSiteAt > 0 && lv_NewLicenses.Count >= xConvertSingleToSiteAt)
      {
        lv_NumberOfSingleLicenses = 0;
        foreach(LicenseData lv_CurData in lv_NewLicenses)
        {
          if (lv_CurData.xLicenseType == LicenseType.SingleServer)
            lv_NumberOfSingleLicenses++;
        }
        if (lv_NumberOfSingleLicenses >= this.xConvertSingleToSiteAt)
        {
          foreach(LicenseData lv_CurData in lv_NewLicenses)
          {
            if (lv_CurData.xLicenseType == LicenseType.SingleServer)
              lv_CurData.xLicenseType = LicenseType.Site;
          }
        }
      }

      // After the swap, bumping the counter and clearing the caches make every later lookup search
      // the new list.
      fLicenses = lv_NewLicenses;
      // Force revalidation of all pages, since this data has been updated.
      fUpdateLicensesCounter ++;  // start a new number increment
      fLastWasError = false;
      fLastUpdated = DateTime.Now;
      this.fLastCheckedLicenseClass = BestLicenseClass.None;
      this.fLastPageLicenseData = null;
      this.fLastGlobalLicenseData = null;
    }

    protected virtual LicenseData FindLicense( string pLicenseKey, ArrayList pLicenses )
    {
      // Lower-casing here makes the duplicate check treat ABC and abc as equal.
      pLicenseKey = pLicenseKey.Trim().ToLower();
      
      string lv_ComputerName = "";
      try
      {
        lv_ComputerName = System.Environment.MachineName;
      }
      catch (Exception)
      {
      }

      // The syntax of the License Key is <serialnum>|<computername>;<serialnum>|<computername>[,...]
      // <computername> also may be <IPAddress>
      // you may have multiple <serialnum>. In all cases, you have at least two settings

      string[] vs_LKeys = pLicenseKey.Split(';');
      ArrayList vo_SerianNumberList = new ArrayList();
      int vi_I;
      // Example: "ABC|Web1; def|" becomes [abc, web1] and [def]. An empty name reduces an entry to
      // its serial alone, and empty serials are dropped. An entry with two or more '|' keeps all
      // its parts and fits no case of the switch below.
      for (vi_I = 0; vi_I < vs_LKeys.Length; vi_I++)
      {
        string vs_SingleKey = vs_LKeys[vi_I];
        string[] vs_KeysParts = vs_SingleKey.Split('|');
        if (vs_KeysParts.Length > 1)
        {
          vs_KeysParts[0] = vs_KeysParts[0].Trim();
          vs_KeysParts[1] = vs_KeysParts[1].Trim();
          if (vs_KeysParts[0] != "")   // no point in including empty serial numbers
          {
            if (vs_KeysParts[1] == "")   // no computer name. This is allowed
              vs_KeysParts = new string[]{vs_KeysParts[0]};
            vo_SerianNumberList.Add(vs_KeysParts);
          }
        }
        else if (vs_KeysParts.Length > 0)
        {
          vs_KeysParts[0] = vs_KeysParts[0].Trim();
          if (vs_KeysParts[0] != "")   // no point in including empty serial numbers
            vo_SerianNumberList.Add(vs_KeysParts);
        }
      }

      // if a license  name was repeated, thats an error.
      int vi_Count = vo_SerianNumberList.Count, vi_II;
      // Only the serial part is compared, so abc|web1 and abc|web2 count as duplicates.
      for (vi_I = 0; vi_I < vi_Count-1; vi_I ++)
      {
        string[] vs_CurSerial1 = (string[]) vo_SerianNumberList[vi_I];
        for (vi_II = vi_I+1; vi_II < vi_Count; vi_II ++)
        {
          string[] vs_CurSerial2 = (string[]) vo_SerianNumberList[vi_II];
          if (vs_CurSerial1[0] == vs_CurSerial2[0])
          {
            throw new LicenseException("The License Key for " + this.fProductName + " contains duplicate serial numbers. It must contain unique serial numbers.");
          }
        }
      }
      // signal we've no license data found that is a subset of the user provided license key.
      LicenseData lv_Development = null;
      bool lv_MatchB = false;

      // given a single LicenseKey, which may have several registration codes, find the LicenseData.
      foreach (LicenseData lv_Data in pLicenses)
      {
        // With no serials, the first Trial or Consultant license in list order wins.
        if (vo_SerianNumberList.Count == 0)
        {
          // no license key, so match to trial and consultant licenses only.
          lv_MatchB = lv_Data.xLicenseType == LicenseType.Trial || lv_Data.xLicenseType == LicenseType.Consultant;
        }
        else
        {
          // The last Development license seen is kept as a fallback and is never compared to
          // serials.
          if (lv_Data.xLicenseType == LicenseType.Development)
          {
            lv_Development = lv_Data;
            continue;    // do not compare it against the serial numbers
          }
          // lv_MatchB is false on entry for each license, since a true value returns at once
          // below.
          for (vi_I = 0; !lv_MatchB && vi_I < vo_SerianNumberList.Count; vi_I++)
          {
            string[] vs_Parts = (string[]) vo_SerianNumberList[vi_I];
            switch (vs_Parts.Length)
            {
              case 1:   // no computer name, so only match the serial number.
                lv_MatchB = lv_Data.MatchToSerialNumber(vs_Parts[0]);
                // Single Server licenses require a computer name; this error is raised with
                // cleanup turned off.
                if (lv_MatchB && lv_Data.xLicenseType == LicenseType.SingleServer)
                {
                  throw new LicenseException("The serial number " + vs_Parts[0] + " for " + 
                    this.fProductName + " matched to a Web Server license. A Web Server license requires the serial number to be followed by '|' and the computer name that runs the web server for this license. Please add it.", false);
                }
                break;

              case 2:
                lv_MatchB = lv_Data.MatchToSerialNumber(vs_Parts[0]);
                // If its a single server license, make sure the computer name matches too.
                if (lv_MatchB && lv_Data.xLicenseType == LicenseType.SingleServer &&
                   lv_ComputerName.Length > 0 &&
                   String.Compare(vs_Parts[1], lv_ComputerName, true) != 0)
                {
                  lv_MatchB = false;
                }
                break;
            }
          } // end for each serial number
        }
        if (lv_MatchB)
          return lv_Data;     // match found! Return it.
      }
      // We did not find a license, but we have a Development license and the License Key
      // includes a computer name.
      if (!lv_MatchB && lv_Development != null && pLicenseKey.IndexOf("|") != -1)
        return lv_Development;
      return null;
    }


    // Validates aspects of the license that are not integral to its identity with the web control.
    // For example, IP Address Limits or Expire Date.
    public virtual void ValidateLicenseData(LicenseData pLicenseData)
    {
			// Pass the IP Address security check
			if (!pLicenseData.CheckIPAddress())
			{
				// Reached when CheckIPAddress, which also records new addresses, finds the limit
				// full; cache hits in ValidateLicense count too.
				throw new LicenseException("Your non-production server license (" + fLicenseFilePath + pLicenseData.fFileName + ") has reached its limit of " + pLicenseData.xIPAddressLimit.ToString() + " unique IP Addresses accessing it. If this is on a production server, correct the License Key for " + fProductName + ". Often the Computer Name does not match the current server.");
			}

			// Pass the Expire Date security check
			if (!pLicenseData.CheckExpireDate())
			{
				// The message names a Trial expiry whatever the license type.
				throw new LicenseExpiredException("The Trial Version License expired on " + pLicenseData.xExpirationDate.ToShortDateString() + ". Please visit www.vendor.example for ordering instructions.");
			}
		}


    private void GetEncryptInfo(out byte[] pKey, out byte[] pIV)
    {
      // The key and IV must each be at least 16 bytes; failures throw a plain Exception rather
      // than a LicenseException.
      GetKeyAndIV(out pKey, out pIV);
      if (pKey == null || pKey.Length < 16)
        throw new Exception("Programming error: Did not provide a valid Key in GetKeyAndIV.");
      if (pIV == null || pIV.Length < 16)
        throw new Exception("Programming error: Did not provide a valid IV in GetKeyAndIV.");
    }

    protected virtual void ReadLicenseData(LicenseData pLicenseData, CryptoStream pCryptoStream)
    {
      BinaryReader lv_DataOut = new BinaryReader(pCryptoStream);
      // Must mirror WriteLicenseData exactly. Zero ticks read back as DateTime.MinValue, which
      // means no expiry, and NameValueCollection.Add merges a repeated key into one comma-joined
      // value.
      pLicenseData.xLicenseType = (LicenseType) lv_DataOut.ReadByte();
      pLicenseData.xRegistrationCode = lv_DataOut.ReadString();
      pLicenseData.xExpirationDate = new DateTime(lv_DataOut.ReadInt64());
      pLicenseData.xIPAddressLimit = lv_DataOut.ReadInt16();
      int lv_Count = lv_DataOut.ReadInt32(), lv_I;
      string lv_Key, lv_Value;
      for (lv_I = 0; lv_I < lv_Count; lv_I++)
      {
        lv_Key = lv_DataOut.ReadString();
        lv_Value = lv_DataOut.ReadString();
        pLicenseData.xData.Add(lv_Key, lv_Value);
      }
    }

    /// <summary>
    /// Define this in the derived class to permit the Suite edition to have extra
    /// license files in memory besides those in the folder.
    /// </summary>
    protected virtual void AddPrivateLicenses()
    {
    }
  }
}
