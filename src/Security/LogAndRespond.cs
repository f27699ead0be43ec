using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.IO.IsolatedStorage;
using System.Security.Permissions;
using System.Security;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Collections;
using System.Net;
using System.Net.Mail;


namespace GarlaNia.DES.Security
{
  public class LogAndRespond
	{

		protected static LogAndRespond fCurrent=null;

		protected TrackAttackArgs fDefaultTrackAttackArgs;
    protected TrackErrorArgs fDefaultTrackErrorArgs;
    protected int fFirstEmailAfterThisManyAttacks = 1;
    protected int fMoreEmailsAfterThisManyAttacks;
    protected CustomizeTrackAttackArgsHandler fCustomizeTrackAttackArgs;

    protected int fAttackTimeOut = 30;
    protected int fCountBeforeResponse = 1;

    protected LogAttackEventHandler fOnLogAttack;
    protected LogErrorEventHandler fOnLogError;
    protected UpdateMailMessageHandler fOnMailMessage;

    protected string[]fAttackTypeDescriptions = new string[] { "Unknown", "SQL Injection Attack",  "Script Injection Attack", "Illegal value", "Repeated Attempts",
      "Other 1", "Other 2", "Other 3", "Other 4", "Other 5", "Other 6", "Other 7", "Other 8", "Other 9", "Other 10" };
    protected string[]fAttackInputTypeDescriptions = new string[] { "Unknown", "Field", "Hidden Field", "Query String parameter", "Cookie",
      "Other 1", "Other 2", "Other 3", "Other 4", "Other 5", "Other 6", "Other 7", "Other 8", "Other 9", "Other 10" };


    static protected string fLogVirtualPath = "";
    static protected string fLogFilePath = "";
    static protected string fEventLogSource = "";

    static protected bool fAppSettingsLoaded = false;


    protected EventLog fEventLog;
    protected bool fEventLogIsBackup;
    protected bool fOnLogAttackOK = true;
    protected bool fOnLogErrorOK = true;


    protected FileStream fFileLogStream;
    protected StreamWriter fFileLogWriter;
    protected string fFileLogPath = "";
    protected bool fFileLogOK = true;
    protected DateTime fLastTimeLogged = DateTime.MinValue;


    protected bool fEmailOK = true;

    protected Hashtable fIPAddresses = new Hashtable();


    public LogAndRespond()
		{
		}
    
     /// <summary>
     /// Used to reference the default object of this class in the DES system.
    /// </summary>
		static public LogAndRespond Current 
    { 
      get
      {
        if (fCurrent == null)
        {
          // Double-checked creation means at most one default instance is built, even when several
          // threads ask at the same moment. The setter replaces it without taking the lock.
          lock (typeof(LogAndRespond))
          {
            if (fCurrent == null)
              fCurrent = new LogAndRespond();
          }
        }
        return fCurrent;
      }
      set
      {
        fCurrent = value;
      }
    }


    /// <summary>
    /// Gets or sets a TrackAttackArgs object that contains the default settings. 
    /// If it hasn't been set with a custom object, this will return the standard default.
    /// </summary>
    public virtual TrackAttackArgs DefaultTrackAttackArgs 
    { 
      get 
      {
        // This must call GetTrackAttackArgs(false). With true, applying defaults would read this
        // same property again while it is still null and recurse without end.
        if (fDefaultTrackAttackArgs == null)
          fDefaultTrackAttackArgs = GetTrackAttackArgs(false);
        return fDefaultTrackAttackArgs;
      }
      set 
      {
        fDefaultTrackAttackArgs = value;
      }
    }

    /// <summary>
    /// Gets or sets a TrackErrorArgs object that contains the default settings. 
    /// If it hasn't been set with a custom object, this will return the standard default.
    /// </summary>
    public virtual TrackErrorArgs DefaultTrackErrorArgs
    {
      get
      {
        // This must call GetTrackErrorArgs(false) for the same reason: applying defaults from a
        // null default would recurse.
        if (fDefaultTrackErrorArgs == null)
          fDefaultTrackErrorArgs = GetTrackErrorArgs(false);
        return fDefaultTrackErrorArgs;
      }
      set
      {
        fDefaultTrackErrorArgs = value;
      }
    }

    /// <summary>
    /// Gets or sets the AttackCount value to begin sending emails.
    /// This number must be valid to be emailed.
    /// The default is 1 attack.
    /// </summary>
    public virtual int FirstEmailAfterThisManyAttacks
    {
      get
      {
        return fFirstEmailAfterThisManyAttacks;
      }
      set
      {
        if (value < 1)
          throw new ArgumentException("FirstEmailAfterThisManyAttacks requires a minimum value of 1.");
        fFirstEmailAfterThisManyAttacks = value;
      }
    }

    /// <summary>
    /// Gets or sets a value that determines the number of additional attacks required before sending another email.
    /// The default is 0 (never send any more emails).
    /// </summary>
    public virtual int MoreEmailsAfterThisManyAttacks
    {
      get
      {
        return fMoreEmailsAfterThisManyAttacks;
      }
      set
      {
        if (value<0 )
          throw new ArgumentException("MoreEmailsAfterThisManyAttacks requires a minimum value of 0.");
        fMoreEmailsAfterThisManyAttacks = value;
      }
    }


    /// <summary>
    /// Gets or sets a value that controls how long an IP Address is evaluated and its
    /// activity is counted. When this period passes without another attack, the same IP Address starts its 
    /// period count again.
    /// Its expressed in minutes with a minimum of 1.
    /// It defaults to 30 minutes.
    /// An invalid value throws an exception.
    /// </summary>
    public virtual int AttackTimeOut
    {
      get
      {
        return fAttackTimeOut;
      }
      set
      {
        if (value < 1)
          throw new ArgumentException("AttackTimeOut requires a minimum value of 1.");
        fAttackTimeOut = value;
      }
    }


    /// <summary>
    /// Gets or setes a value that determines how many attacks must occur
    /// from the same IP Address
    /// before a response is initiated. The default is 1.
    /// An invalid value throws an exception.
    /// </summary>
    public virtual int CountBeforeResponse
    {
      get
      {
        return fCountBeforeResponse;
      }
      set
      {
        if (value < 1)
          throw new ArgumentException("CountBeforeResponse requires a minimum value of 1.");
        fCountBeforeResponse = value;
      }
    }


    /// <summary>
    /// Handler that changes the TrackAttackArgs to use on a particular attack.
    /// </summary>
    public CustomizeTrackAttackArgsHandler CustomizeTrackAttackArgs
    {
      get { return fCustomizeTrackAttackArgs; }
      set { fCustomizeTrackAttackArgs = value; }
    }

    /// <summary>
    /// Handler that is called upon when an attack is logged. 
    /// It is not set by default.
    /// </summary>
    public LogAttackEventHandler OnLogAttack
    {
      get { return fOnLogAttack; }
      set { fOnLogAttack = value; }
    }

    /// <summary>
    /// Handler that is called upon when an error needs to be logged.
    /// It is not set by default.
    /// </summary>
    public LogErrorEventHandler OnLogError
    {
      get { return fOnLogError; }
      set { fOnLogError = value; }
    }

    /// <summary>
    /// Handler that is called upon just before emailing an error or attack report. 
    /// This is used to customize the mail message, such as adding attachments.
    /// </summary>
    public UpdateMailMessageHandler OnMailMessage
    {
      get { return fOnMailMessage; }
      set { fOnMailMessage = value; }
    }

    /// <summary>
    /// Gets or sets a value that if true, then the event log is a backup and
    /// will only be used if there is a problem with the main backup (file log, email or OnLogAttack/OnLogError).
    /// It is false by default.
    /// </summary>
    public bool EventLogIsBackup
    {
      get { return fEventLogIsBackup; }
      set { fEventLogIsBackup=value; }
    }


    /// <summary>
    /// Gets or sets the VirtualPath for storing log information. 
    /// This will only be used if you call UseFileLog.
    /// </summary>
    public static string LogVirtualPath
    {
      get { LoadAppSettings(); return fLogVirtualPath; }
      set { LoadAppSettings(); fLogVirtualPath = value; }
    }

    /// <summary>
    /// Gets or sets the physical path for storing log information. 
    /// This will only be used if you call UseFileLog.
    /// </summary>
    public static string LogFilePath
    {
      get { LoadAppSettings(); return fLogFilePath; }
      set { LoadAppSettings(); fLogFilePath = value; }
    }

    /// <summary>
    /// Gets or sets the EventLogSource for the event log. This is used only
    /// if you call UseEventLog to start event log support.
    /// The server must have an entry in the registry at
    /// Key: HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\EventLog.
    /// </summary>
    public static string EventLogSource
    {
      get { LoadAppSettings(); return fEventLogSource; }
      set { LoadAppSettings(); fEventLogSource = value; }
    }

    protected static void LoadAppSettings()
    {
      // Each appSettings key is read only once per application domain. Setting a property first
      // loads the settings, so a later load cannot overwrite a value assigned in code.
      if (!fAppSettingsLoaded)
      {
        string path;
        path = ConfigurationManager.AppSettings["DES_Security_LogVirtualPath"];
        if (path!=null)
          fLogVirtualPath = path;
        path = ConfigurationManager.AppSettings["DES_Security_LogFilePath"];
        if (path!=null)
          fLogFilePath = path;
        path = ConfigurationManager.AppSettings["DES_Security_EventLogSource"];
        if (path!=null)
          fEventLogSource = path;
        fAppSettingsLoaded = true;
      }
    }
  
    /// <summary>
    /// Returns a new object based off of TrackAttackArgs. When pApplyDefaults is true,
    /// it copies the values found in DefaultTrackAttackArgs into it. 
    /// This is never null.
    /// </summary> 
    public virtual TrackAttackArgs GetTrackAttackArgs(bool pApplyDefaults)
    {
      TrackAttackArgs a = CreateTrackAttackArgs();
      if (pApplyDefaults)
        ApplyTrackAttackDefaults(a);
      return a;
    }

    /// <summary>
    /// Returns a new object based off of TrackAttackArgs. This is used
    /// by GetTrackAttackArgs. Implement this to create a custom
    /// TrackAttackArgs object as your default. This should NOT use the custom
    /// TrackAttackArgs object you may already have as the current default, it
    /// should generate a brand new one.
    /// </summary>
    protected virtual TrackAttackArgs CreateTrackAttackArgs()
    {
      return new TrackAttackArgs();
    }

    /// <summary>
    /// This is called by GetTrackAttackArgs() to apply the values of DefaultTrackAttackArgs.
    /// Implement this to override the default values.
    /// </summary>
    protected virtual void ApplyTrackAttackDefaults(TrackAttackArgs pTrackAttackArgs)
    {
      // Only these nine fields are copied from the default. Any other fields on a custom args type
      // keep the values from CreateTrackAttackArgs.
      TrackAttackArgs a = DefaultTrackAttackArgs;
      pTrackAttackArgs.EnableEmail = a.EnableEmail;
      pTrackAttackArgs.EmailTo = a.EmailTo;
      pTrackAttackArgs.EmailFrom = a.EmailFrom;
      pTrackAttackArgs.EmailSubject = a.EmailSubject;
      pTrackAttackArgs.EmailBody = a.EmailBody;
      pTrackAttackArgs.EnableLogging = a.EnableLogging;
      pTrackAttackArgs.LoggingText = a.LoggingText;
      pTrackAttackArgs.RedirectURL = a.RedirectURL;
      pTrackAttackArgs.ExceptionText = a.ExceptionText;
    }



		/// <summary>
		/// Takes the attack details and arguments to invoke.
    /// This calls various parts of itself to fulfil the tracking process.
    /// This is called by controls that intercept attacks.
		/// </summary>
    public virtual void TrackAttack(Page pPage, AttackDetails pAttackDetails, TrackAttackArgs pArgs)
    {
      Globals.CheckLicensing();

      if (pArgs == null)
        pArgs = GetTrackAttackArgs(true);

      if (pAttackDetails.AttackTypeDescription.Length==0)
        pAttackDetails.AttackTypeDescription = fAttackTypeDescriptions[Convert.ToInt32(pAttackDetails.AttackType)];

      if (pAttackDetails.AttackInputTypeDescription.Length == 0)
        pAttackDetails.AttackInputTypeDescription = fAttackInputTypeDescriptions[Convert.ToInt32(pAttackDetails.AttackInputType)];

      if ( pAttackDetails.Data == null)
        pAttackDetails.Data = "Not supplied";

      // The attack is counted before the customize handler runs. Handlers and token text therefore
      // see counts that include this attack.
      IPAddressInfo ipd = GetIPAddressInfo(pPage);
      
      if (CustomizeTrackAttackArgs != null)
        CustomizeTrackAttackArgs(pAttackDetails,pArgs);

      // Output to the trace system.
      if (pPage!=null && pPage.Trace.IsEnabled)
        pPage.Trace.Warn(pArgs.ApplyTokens(pPage, pAttackDetails, ipd, pArgs.EmailBody));


        // Logging is handled through several different systems.
        // 
        // OnLogAttack event handler -- this allows you to write your own code and
        // still leave everything else intact. 
        //   LogAndRespond.Current.OnLogAttack = new GarlaNia.DES.Security.LogAttackEventHandler( MyLogAttackLog);
        //
        // Event Log:
        //   LogAndRespond.Current.UseEventLog();
        // Make sure the server registry has a key for your application in Key: HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\EventLog.
        //
        // File Log:
        //   LogAndRespond.Current.UseFileLog(Server.MapPath("~/logs/"));
        //
        // Custom Logging:
        //   Override the CustomLogging method.
      
        if (OnLogAttack!=null)
        {
          try
          {
            // After a failure the handler is never called again, but it stays assigned.
            // EventLogIsBackup is turned off so the event log takes over.
            if (fOnLogAttackOK)
              OnLogAttack(pPage, pAttackDetails, ipd, pArgs);
          }
          catch (Exception e)
          {
            LogEvent("LogAndRespond: Logging using OnLogAttack event handler has failed with this error: "+e.Message+"\n\nUntil the application is restarted, logging will continue into the event log.");
            EventLogIsBackup = false;
            fOnLogAttackOK = false;
          }
        }
        CustomLogging(pPage, pAttackDetails, pArgs, ipd);
				// When EventLogIsBackup is true, the event log only receives the failure notices
				// written by the handlers below. Any one failure makes it primary for every later
				// record.
				if (pArgs.EnableLogging && fEventLog != null && ! EventLogIsBackup)
					LogEvent(pPage, pAttackDetails, pArgs, ipd);
        if (pArgs.EnableLogging && fFileLogPath.Length > 0)
					LogToFile(pPage, pAttackDetails, pArgs, ipd);

      
      // Contact administrator
      if (pArgs.EnableEmail && pArgs.EmailFrom.Length>0 && pArgs.EmailTo.Length>0)
        SendEmail(pPage, pAttackDetails, pArgs, ipd);


        // Response options include...
        //
        // Provide a generic response: using CustomResponse
        // Redirect to a different URL: using pArgs.RedirectURL
        // Trigger an exception: using ExceptionText

        CustomResponse(pPage, pAttackDetails, pArgs);
        
        // After sending the messages, see if we should respond to the issue with a redirect url.
        if (pArgs.RedirectURL.Length > 0 && ipd.TotalAttacks >= CountBeforeResponse )
          RedirectToURL(pPage, pArgs);

        if (pArgs.ExceptionText.Length > 0 && ipd.TotalAttacks >= CountBeforeResponse)
        	ThrowException(pArgs);
 
      }


		/// <summary>
		/// Takes the attack details. This uses the default track arguments.
    /// This is called by controls that intercept attacks.
		/// </summary>
		public virtual void TrackAttack(Page pPage, AttackDetails pAttackDetails)
		{
      TrackAttack(pPage, pAttackDetails, null);
		}

  
    /// <summary>
    /// Gets the IP address info from the webpage. If the WebPage 
    /// doesn't exist (such as when called by a IHttpModule), that's ok.
    /// </summary>
    protected virtual IPAddressInfo GetIPAddressInfo(Page pPage)
    {
      // This returns the placeholder only when both the page and the request are missing. If
      // HttpContext.Current itself is null, the property access throws instead.
      if (pPage == null && HttpContext.Current.Request == null )
        return new IPAddressInfo("n/a");

      string ip = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
      // The Hashtable is read outside the lock, then read again under the lock before the add. Two
      // first-time requests from one address therefore cannot both call Add, which would throw on
      // the duplicate key.
      IPAddressInfo info = (IPAddressInfo)fIPAddresses[ip];
      if (info == null)
      {
        lock (this)
        {
          info = (IPAddressInfo)fIPAddresses[ip];
          if (info == null)
          {
            info = new IPAddressInfo(ip);
            fIPAddresses.Add(ip, info);
          }
        }
      }
      // This runs for both attacks and errors, so TrackError also raises the attack counts that
      // drive the email and response thresholds.
      info.RecordAttack(AttackTimeOut);
      return info;
    }


    /// <summary>
    /// This is called when you are using the Event Log enabled with UseEventLog.
    //  Extend it to capture alternate arguments.
    /// </summary>
    public virtual void LogEvent(Page pPage, AttackDetails pAttackDetails, TrackAttackArgs pArgs, IPAddressInfo pIPInfo)
    {
      LogEvent(pArgs.ApplyTokens(pPage, pAttackDetails, pIPInfo, pArgs.LoggingText));
    }


    /// <summary>
    /// Use this when you enable logging to the Event Log.
    /// It sends the given text to the server's event log.
    /// This requires EventLogPermission on the ASP.NET user account.
    /// </summary>
    public virtual void LogEvent(string pError)
    {
      if (fEventLog != null)
        LogEventInternal(pError, System.Diagnostics.EventLogEntryType.Error);
    }

    public virtual void LogInformationEvent(string pInformation)
    {
      if (fEventLog != null)
        LogEventInternal(pInformation, System.Diagnostics.EventLogEntryType.Information);
    }

		/// <summary>
		/// This is called by LogEvent to make the call.
		/// </summary>
    protected virtual void LogEventInternal(string pText, System.Diagnostics.EventLogEntryType pType)
    {
      fEventLog.WriteEntry(pText, pType);
    }

 

    /// <summary>
    /// This Forces the DES_Security system to use the Event Log to track errors and attacks.
    /// It uses the source from EventLogSource, which is read from the appSettings key 'DES_Security_EventLogSource'.
    /// Returns true if it is started up. False if no source is assigned.
    /// </summary>
    public virtual bool UseEventLog()
    {
      // An empty source means event logging was not configured, so no EventLog is created.
      if (EventLogSource.Length == 0)
        return false;

      EventLog l = new EventLog();
      l.Source = EventLogSource;
      UseEventLog(l);
      return true;

    }

    /// <summary>
    /// This Forces the DES_Security system to use the Event Log to track errors and attacks.
    /// To use this, an Event Source must be in the server configuration already.
    /// The source must have an entry in the registry at
    /// Key: HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\EventLog.
    /// pEventLog: the Event Log instance used for recording exceptions.
    /// It MUST have the Source attribute setup with a valid source.
    /// </summary>
		public virtual void UseEventLog(EventLog pEventLog)
    {
      // The log is assigned before the test write. If the write fails, the previous log is put
      // back before this method throws.
      EventLog previousLog = fEventLog;
      fEventLog = pEventLog;
      try
      {
        // A startup entry is written to prove the source exists and is writable. Failure surfaces
        // here instead of on the first attack.
        LogInformationEvent("Starting up Sentry Input Security event logging.");
      }
      catch (System.Security.SecurityException e)
      {
        fEventLog = previousLog;
        throw new DESException("LogAndRespond.UseEventLog: Cannot write to the event log with source '" + pEventLog.Source + "'. Your server does not give this application EventLogPermission.", e);
      }
      catch (Exception e)
      {
        fEventLog = previousLog;
        throw new DESException("LogAndRespond.UseEventLog: Cannot write to the event log with source '" + pEventLog.Source + "'. Either the registry lacks a key for this source in HKEY_LOCAL_MACHINE\\SYSTEM\\CurrentControlSet\\Services\\EventLog.", e);
      }
    }


    /// <summary>
    /// This is called when you are using File Logging from UseFileLog().
    //  Extend it to capture alternate arguments.
    /// </summary>
    public virtual void LogToFile(Page pPage, AttackDetails pAttackDetails, TrackAttackArgs pArgs, IPAddressInfo pIPInfo)
		{
			// Token text uses "\n" line breaks. They are widened to "\r\n" so the text file reads
			// correctly in Windows editors.
			LogToFile(pArgs.ApplyTokens(pPage, pAttackDetails, pIPInfo, pArgs.LoggingText).Replace("\n", "\r\n"), "Attack");
		}

		/// <summary>
		/// Use this when you enable logging to a text file.
		/// It sends the given text to the file and precedes the text with the type and date. 
		/// It then appends to the file
		/// on subsequent calls.
		/// This requires the ASP.NET user to have Write access to the given folder.
		/// </summary>
		public virtual void LogToFile(string pError, string pType)
		{
			if (fFileLogPath.Length > 0)
			{
        PrepareLogFile();
        if (fFileLogOK)
        {
          // Writes share one writer across request threads. The lock keeps one record's lines
          // together, and this lock is taken again inside PrepareLogFile on the same thread.
          lock (this)
          {
            try
            {
              fFileLogWriter.Write(pType);
              fFileLogWriter.Write(" on ");
              fFileLogWriter.WriteLine(DateTime.Now.ToString());
              fFileLogWriter.WriteLine("");
              fFileLogWriter.WriteLine(pError);
              fFileLogWriter.WriteLine("--- END OF RECORD ---");
              fFileLogWriter.Flush();
            }
            catch (Exception e)
            {
              // A subclass may return false to keep the file log enabled after a failure. In that
              // case the writer is left open and later records keep trying it.
              if (HandleLogToFileException(e, pError, pType))
              {
                fFileLogOK = false;
                // Closing may throw again on a broken stream. That error is swallowed so the
                // fields are always cleared in finally.
                try
                {
                  fFileLogWriter.Flush();
                  fFileLogStream.Flush();
                  fFileLogWriter.Close();
                  fFileLogStream.Close();
                }
                catch (Exception)
                { }
                finally
                {
                  fFileLogWriter = null;
                  fFileLogStream = null;
                }
              }
            }
          }
        }
			}
		}


    /// <summary>
    /// This is called when an exception occurs trying to log to a file.
    /// This permits a subclass to implement special handling.
    /// Return true to end use of the file log system (fFileLogOK will be set to false).
    /// The default implementation returns true and logs to the event log
    /// that the file log failed.
    /// </summary>
    protected virtual bool HandleLogToFileException(Exception e, string pError, string pType)
    {
      LogEvent("LogAndRespond: Logging to file has failed with this error: " + e.Message + "\n\nUntil the application is restarted, logging will continue into the event log.");
      EventLogIsBackup = false;
      return true;
    }


    /// <summary>
    /// Make sure the log file is ready to receive output.
    /// Suports rolling over to the next day.
    /// </summary>
    protected virtual void PrepareLogFile()
    {
      if (fFileLogOK)
      {
        string logFileName;
        // multi-thread protection
        lock (this)
        {
          try
          {
            if (fFileLogStream != null)
            {
              // fLastTimeLogged holds the date the current file was opened. Once midnight passes,
              // the open file is closed so the code below opens a new dated file, one file per
              // day, for example Log20240105.txt.
              if (fLastTimeLogged < DateTime.Today)
              {
                // switch to a new file. 
                fFileLogWriter.Flush();
                fFileLogStream.Flush();
                fFileLogWriter.Close();
                fFileLogStream.Close();
                fFileLogWriter = null;
                fFileLogStream = null;
              }
            }
            if (fFileLogStream == null)
            {
              logFileName = fFileLogPath + "Log" + DateTime.Today.ToString("yyyyMMdd") + ".txt";
              // OpenOrCreate keeps earlier records from the same day when the application
              // restarts. FileShare.Read lets the file be read while this process holds it open.
              fFileLogStream = File.Open(logFileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
              fFileLogWriter = new StreamWriter(fFileLogStream);
              if (fFileLogStream.Length == 0)
              {
                // new file.
                fFileLogWriter.WriteLine("Sentry Input Security Log File for ");
                fFileLogWriter.WriteLine(DateTime.Today.ToShortDateString());

                fFileLogWriter.WriteLine("--- START OF RECORDS ---");
              }
              else
              {
                // move pointer to the end            
                fFileLogStream.Seek(0, SeekOrigin.End);
              }
              fLastTimeLogged = DateTime.Today;
            }
          }
          catch (Exception e)
          {
            LogEvent("LogAndRespond: Logging to file has failed with this error: " + e.Message + "\n\nUntil the application is restarted, logging will continue into the event log.");
            fFileLogOK = false;
            EventLogIsBackup = false;
          }
        }
      }
    }



    /// <summary>
    /// This uses the settings from LogVirtualPath and LogFilePath and turns on file logging to the given Path.
    /// Returns true if a path is found.
    /// False if no path is assigned.
    /// </summary>
    public virtual bool UseFileLog()
    {
      // Calling this again after a path is set just returns true and re-reads nothing.
      if (fFileLogPath.Length > 0)
        return true;

      string path = "";
      // LogVirtualPath takes precedence. LogFilePath is used only when no virtual path is
      // configured. MapPath needs a live HttpContext.
      if (LogVirtualPath.Length > 0)
        path = HttpContext.Current.Server.MapPath(LogVirtualPath);
      if (path.Length == 0 && LogFilePath.Length>0)
        path = LogFilePath;
      if (path.Length > 0 && !Directory.Exists(path) )
        throw new DESException("LogAndRespond.UseFileLog: The directory " + path + " cannot be found. The path was setup in web.config using either the DES_Security_LogVirtualPath or DES_Security_LogFilePath keys.");
      if (path.Length >0)
      {
        UseFileLog(path);
        return true;
      }
      return false;
    }


    /// <summary>
    /// This forces the Input Security system to use the File Log with an absolute file path.
    /// To use this, call this method PRIOR to any other input security operations.
    /// </summary>
    /// <exception cref="DESException">Thrown when the directory cannot be accessed.</exception>
    public virtual void UseFileLog(string pFilePath)
    {
      // The path can only be set before the first record opens the stream. Once opened, the file
      // stays bound to that folder.
      if (fFileLogStream != null)
        throw new DESException("LogAndRespond.UseFileLog: The log file has already been opened. You cannot change it now.");
      
      // Make sure write it: We can't trust CreateFile method call; LowTrust causes it to always succeed.
      if (Directory.Exists(pFilePath))
      {
        if (! pFilePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
          pFilePath += Path.DirectorySeparatorChar;
        
        // Writing and deleting a real test file proves write access up front, because a create
        // call alone is not relied on under low trust. A file named Temp.txt already in the folder
        // is deleted first.
        string testPath = pFilePath + "Temp.txt";
        try
        {
          if (File.Exists(testPath))
            File.Delete(testPath);
          StreamWriter sw = File.CreateText(testPath);
          try
          {
            sw.Write("test");
          }
          finally
          {
            sw.Close();
          }
          File.Delete(testPath);
        }
        catch (Exception)
        {
          // cleanup
          try
          {
            if (File.Exists(testPath))
              File.Delete(testPath);
          }
          catch(Exception)
          {}
          throw new DESException("LogAndRespond.UseFileLog: Files cannot be created in " + pFilePath + ". Make sure the ASP.NET user account has rights to create and modify files in this folder.");
        }
        // guarenteed Accessability
        fFileLogPath = pFilePath;
        
      }
      else
        throw new DESException("LogAndRespond.UseFileLog: The directory " + pFilePath + " cannot be found.");
    }


    /// <summary>
    /// Called to send emails, handling attack event processing.
    /// It determines from the attack count of the IP Address whether an email
    /// should be sent now, based on FirstEmailAfterThisManyAttacks and MoreEmailsAfterThisManyAttacks.
    /// This uses System.Net.Mail to implement it.
    /// </summary>
    public virtual void SendEmail(Page pPage, AttackDetails pAttackDetails, TrackAttackArgs pArgs, IPAddressInfo pIPInfo)
    {
      // determine when we send an email.
      bool doSendEmail = pIPInfo.AttacksInPeriod == FirstEmailAfterThisManyAttacks;
      // The first email goes out when the period count equals FirstEmailAfterThisManyAttacks.
      // After that, one goes out every MoreEmailsAfterThisManyAttacks attacks. For example,
      // First=3 and More=5 send at counts 3, 8, 13 and so on. When More is 0, nothing is sent past
      // the first, and the > 0 test keeps the modulo from dividing by zero.
      if (!doSendEmail && pIPInfo.AttacksInPeriod > FirstEmailAfterThisManyAttacks && MoreEmailsAfterThisManyAttacks > 0)
      {
        int count = pIPInfo.AttacksInPeriod - FirstEmailAfterThisManyAttacks;
        doSendEmail = (count % MoreEmailsAfterThisManyAttacks == 0);
      }

      if (doSendEmail)
        SendEmail(pArgs.ApplyTokens(pPage, pAttackDetails, pIPInfo, pArgs.EmailBody), pArgs);

    }

		/// <summary>
    /// Called to send emails (attack or error event processing).
    /// Sends an email to the address setup
    /// in the args object. This uses System.Net.Mail to implement it.
    /// Your server must be enabled to send email. See the system.net mailSettings
    /// in the web.config for how to setup your smtp server.
    /// If an exception occurs trying to email, HandleSendMailError is called.
		/// </summary>
    public virtual void SendEmail(string pMessageBody, BaseTrackArgs pArgs)
    {
			if (pArgs.EmailFrom.Length > 0 && pArgs.EmailTo.Length > 0)
			{
				try
				{
          System.Net.Mail.MailMessage mm = new MailMessage(pArgs.EmailFrom, pArgs.EmailTo, pArgs.EmailSubject, pMessageBody);
          System.Net.Mail.SmtpClient client = new SmtpClient();
          client.UseDefaultCredentials = true;
          // The timeout is in milliseconds, so 10000 gives 10 seconds. The send is synchronous on
          // the request thread, so a slow server delays the visitor by up to this long.
          client.Timeout = 10000;

          // The handler runs after the message is built and before sending, so attachments or
          // recipient changes it makes are included.
          if (fOnMailMessage != null)
            fOnMailMessage(mm);

          client.Send(mm);
          // Just got a successful email. If there were any problems, tell the
          // administrator that we're back.
          if (! fEmailOK)
          {
            fEmailOK = true;
            LogInformationEvent("LogAndRespond: Your SMTP Server has recovered. Emails will be sent.");
          }
				}
				catch (Exception e)
				{
          HandleSendMailError(e, pArgs, pMessageBody);
				}
			}
    }
    /// <summary>
    /// Called whenever an exception occurs in SendEmail.
    /// The default implementation writes an error to the event log and sets
    /// fEmailOK to false. Emails are still attempted.
    /// It won't track send email errors when fEmailOk is false.
    /// </summary>
    protected virtual void HandleSendMailError(Exception e, BaseTrackArgs pArgs, string pMessageBody)
    {
      // Only the first failure in a run of failures is logged, so a down SMTP server does not add
      // one event log entry per attack.
      if (fEmailOK)
      {
        fEmailOK = false;
        LogEvent("LogAndRespond: Your SMTP Server has failed with this error: " + e.Message + "\n\nUntil the application is restarted, logging will continue into the event log. However, it will continue to try to send emails as well.");
        EventLogIsBackup = false;

      }
    }

    /// <summary>
    /// This is called when the args object indicates it should redirect
    /// after sending an alert. Use it to customize the logic.
    /// </summary>
    public virtual void RedirectToURL(Page pPage, BaseTrackArgs pArgs)
    {
      // Response.Redirect ends the request by default, so a ThrowException step that follows is
      // not reached.
      if (HttpContext.Current.Response != null)
        HttpContext.Current.Response.Redirect(pArgs.RedirectURL);
    }
    
    /// <summary>
    /// This is called when the args object indicates we need to throw an exception.
    /// Overide this to customize the type of exception you want.
    /// </summary>
    public virtual void ThrowException(BaseTrackArgs pArgs)
    {
      // TrackException ignores this type, so the response thrown here is not itself reported as a
      // server error.
      throw new SecurityResponseException(pArgs.ExceptionText);
    }

    /// <summary>
    /// This is called to perform custom logging of an attack. This is separate from the
    /// OnLogAttack event handler. It does not perform any local response
    /// behavior on its own.
    /// Implement this method to record details about the attack.
    /// </summary>
    public virtual void CustomLogging(Page pPage, AttackDetails pAttackDetails, TrackAttackArgs pArgs, IPAddressInfo pIPInfo)
    {
      // by default, does nothing.
    }


    /// <summary>
    /// This is called to perform custom responses to an attack.
    /// Implement this method to be able to call your own methods.
    /// </summary>
    public virtual void CustomResponse(Page pPage, AttackDetails pAttackDetails, TrackAttackArgs pArgs)
    {
      // by default, does nothing.
    }

      /// <summary>
      /// Registers text that appears in custom error messages and in attack reports, when a
      /// given attack type is found. Overrides the default values provided by this class
      /// and the current version of DES. You control what type of attack has occurred.
      /// </summary>
      public virtual void ChangeAttackTypeDescription(AttackType pAttackType, string pReplacement)
    {
      // The enum value is used directly as an index into a fixed array of 15 entries.
      fAttackTypeDescriptions[Convert.ToInt32(pAttackType)] = pReplacement;
    }

    /// <summary>
    /// Registers text that appears in custom error messages and in attack reports, when a
    /// given attack input types are found. Overrides the default values provided by this class
    /// and the current version of DES. You control what type of attack input has occurred.
    /// </summary>
    public virtual void ChangeAttackInputTypeDescription(AttackInputType pAttackInputType, string pReplacement)
    {
      fAttackInputTypeDescriptions[Convert.ToInt32(pAttackInputType)] = pReplacement;
    }



    /// <summary>
    /// This Sends an error using the DES error system. This is called by any set of controls
    /// that needs to inform the DES DLL that an error has occurred.
    /// </summary>
    public virtual void TrackError(Page pPage, string pErrorDetails, int pErrorCode, TrackErrorArgs pArgs)
    {
      // Licensing is checked only when a page exists. An HttpException from it is ignored so that
      // error reporting still proceeds.
      if (pPage != null)
      {
        try
        {
					Globals.CheckLicensing();
        }
        catch (HttpException )
        { }
      }

      if (pArgs == null)
        pArgs = GetTrackErrorArgs(true);

      IPAddressInfo ipd = GetIPAddressInfo(pPage);

      // Output to the trace system.
      if (pPage!=null && pPage.Trace.IsEnabled)
        pPage.Trace.Warn(pArgs.ApplyTokens(pPage, pErrorDetails, pErrorCode, ipd, pArgs.EmailBody));

      // OnLogError event handler -- see OnLogAttack for more information.
      if (OnLogError != null)
      {
        try
        {
          if (fOnLogErrorOK)
            OnLogError(pPage, pErrorDetails, pErrorCode, pArgs);
        }
        catch (Exception e)
        {
          LogEvent("LogAndRespond: Logging using OnLogError event handler has failed with this error: " + e.Message + "\n\nUntil the application is restarted, logging will continue into the event log.");
          EventLogIsBackup = false;
          fOnLogErrorOK = false;
        }
      }

      if (pArgs.EnableLogging && fEventLog != null && !EventLogIsBackup)
        LogEvent(pArgs.ApplyTokens(pPage,pErrorDetails, pErrorCode, ipd, pArgs.LoggingText));
      if (pArgs.EnableLogging && fFileLogPath.Length > 0)
        LogToFile(pArgs.ApplyTokens(pPage, pErrorDetails, pErrorCode, ipd, pArgs.LoggingText).Replace("\n", "\r\n"), "Error");
      
      
      // Contact administrator
      if (pArgs.EnableEmail && pArgs.EmailFrom.Length > 0 && pArgs.EmailTo.Length > 0)
        SendEmail(pArgs.ApplyTokens(pPage, pErrorDetails, pErrorCode, ipd, pArgs.EmailBody), pArgs);

      // Unlike TrackAttack, errors redirect and throw without any CountBeforeResponse threshold.
      if (pArgs.RedirectURL.Length > 0)
        RedirectToURL(pPage, pArgs);


      if (pArgs.ExceptionText.Length > 0)
        ThrowException(pArgs);

    }


    /// <summary>
    /// This Sends an error using the DES error system. This is called by any set of controls
    /// that needs to inform the DES DLL that an error has occurred.
    /// </summary>
    public virtual void TrackError(Page pPage, string pErrorDetails, int pErrorCode)
    {
      TrackError(pPage, pErrorDetails, pErrorCode, null);
    }

    /// <summary>
    /// This Sends an error using the DES error system. This is called by any set of controls
    /// that needs to inform the DES DLL that an error has occurred.
    /// This uses an error code of 0.
    /// </summary>
    public virtual void TrackError(Page pPage, string pErrorDetails)
    {
      TrackError(pPage, pErrorDetails, 0, null);
    }



    /// <summary>
    /// This is called to record a server exception.
    /// It calls TrackError().
    /// If pRedirectUrl is a blank string, TrackErrorArgs.RedirectUrl will be untouched.
    /// If pRedirectUrl is not a blank string, it is plugged in. However, if the exception is an HttpException
    /// and its inner exception is a FileNotFoundException, RedirectUrl will be cleared and the
    /// pStopException will be set to false, so that a custom 404 page can handle it. 
    /// </summary>
    public virtual void TrackException(Exception pException, string pRedirectUrl, bool pStopException)
    {
      // Errors raised before the library is initialized are not tracked.
      if (! Globals.Initialized)
        return;

      if (pException is SecurityResponseException)
        // this is a deliberate exception to respond to a potential attack. 
        // It is not meant to be tracked.
        return;

      TrackErrorArgs a = GetTrackErrorArgs(true);
      // A 404-style HttpException that wraps FileNotFoundException gets no redirect and is not
      // cleared. ASP.NET's own custom error page then handles it.
      if (pRedirectUrl.Length > 0)
      {
        if (pException is System.Web.HttpException && pException.InnerException!=null && pException.InnerException is System.IO.FileNotFoundException)
        {
          // ASP.NET throws an HttpException whenever a page can't be found.
          // We usually use a custom 404 redirect, so the redirect is skipped here
          // and the exception is left for ASP.NET to handle.
          pRedirectUrl = "";
          pStopException = false;
        }
        a.RedirectURL = pRedirectUrl;
      }
      TrackException(pException, pStopException, a);
    }

    /// <summary>
    /// This is called by a page's Error event (or the server-wide Application_Error event in global.asax.cs)
    /// to record a server exception.
    /// It calls TrackError().
    /// </summary>
    public virtual void TrackException(Exception pException, bool pStopException, TrackErrorArgs pArgs)
    {
      if (! Globals.Initialized)
        return;

      Page p = null;
      // Page is null for non-page handlers and modules. Page-dependent steps such as tracing then
      // skip it.
      if (HttpContext.Current.Handler != null && HttpContext.Current.Handler is System.Web.UI.Page)
        p = (System.Web.UI.Page)HttpContext.Current.Handler;

      // Page errors arrive wrapped in HttpUnhandledException. Unwrapping one level reports the
      // real cause once instead of a duplicate wrapper entry.
      if (pException is System.Web.HttpUnhandledException && pException.InnerException != null)
          // If we didn't have this, we'd get double errors in nested pages. 
        pException = pException.InnerException;
      
      if (pException is SecurityResponseException)
        // this is a deliberate exception to respond to a potential attack. 
        // It is not meant to be tracked.
        return;

      StringBuilder b = new StringBuilder();
      b.Append("An error of type ");
      b.Append(pException.GetType().FullName);
      b.Append(" was thrown.\n");
      b.Append("Message:\n");
      b.Append(pException.Message);
      b.Append("\n");

      if (pException.Source != null)
      {
        b.Append("Source object:");
        b.Append(pException.Source);
        b.Append("\n");
      }



      b.Append("Stack track:\n");
      b.Append(pException.StackTrace);
      b.Append("\n");


      for (Exception i = pException.InnerException; i != null; i = i.InnerException)
      {
        b.Append("\nException that caused the above is of type ");
        b.Append(i.GetType().FullName);
        b.Append(".\n");

        b.Append("Inner exception message:\n");
        b.Append(i.Message);
        b.Append("\n");
      }


      // The exception response is cleared so that reporting an error cannot throw another one from
      // inside the error handler.
      pArgs.ExceptionText = "";

      // ClearError must come before TrackError. A redirect inside TrackError would otherwise leave
      // the error pending for ASP.NET.
      if (pStopException)
        HttpContext.Current.Server.ClearError();


      TrackError(p, b.ToString(), 0, pArgs);
    }

    /// <summary>
    /// This is called by a page's Error event (or the server-wide Application_Error event in global.asax.cs)
    /// to record the last server exception.
    /// It calls TrackError().
    /// If pRedirectUrl is a blank string, TrackErrorArgs.RedirectUrl will be untouched.
    /// If pRedirectUrl is not a blank string, it is plugged in. However, if the exception is an HttpException
    /// and its inner exception is a FileNotFoundException, RedirectUrl will be cleared and the
    /// pStopException will be set to false, so that a custom 404 page can handle it. 
    /// </summary>
    public virtual void TrackException(string pRedirectUrl, bool pStopException)
    {
      TrackException(HttpContext.Current.Server.GetLastError(), pRedirectUrl, pStopException);
    }


    /// <summary>
    /// Returns a new object based off of TrackErrorArgs. When pApplyDefaults is true,
    /// it copies the values found in DefaultTrackErrorArgs into it. This is never null
    /// </summary> 
    public virtual TrackErrorArgs GetTrackErrorArgs(bool pApplyDefaults)
    {
      TrackErrorArgs a = CreateTrackErrorArgs();
      if (pApplyDefaults)
        ApplyTrackErrorDefaults(a);
      return a;
    }

    /// <summary>
    /// This generates a new TrackErrorArgs object. It is used by GetTrackErrorArgs()
    /// to provide a new object that is initialized with default values.
    /// Implement this to supply your own TrackErrorArgs object. 
    /// </summary>
    protected virtual TrackErrorArgs CreateTrackErrorArgs()
    {
      return new TrackErrorArgs();
    }

    /// <summary>
    /// This is called by GetTrackErrorArgs to copy the values of DefaultTrackErrorArgs
    /// into the new object.
    /// Implement this to change how defaults are applied.
    /// </summary>
    protected virtual void ApplyTrackErrorDefaults(TrackErrorArgs pTrackErrorArgs)
    {
      // Only these nine fields are copied from the default. Any other fields on a custom args type
      // keep the values from CreateTrackErrorArgs.
      TrackErrorArgs a = DefaultTrackErrorArgs;
      pTrackErrorArgs.EnableEmail = a.EnableEmail;
      pTrackErrorArgs.EmailTo = a.EmailTo;
      pTrackErrorArgs.EmailFrom = a.EmailFrom;
      pTrackErrorArgs.EmailSubject = a.EmailSubject;
      pTrackErrorArgs.EmailBody = a.EmailBody;
      pTrackErrorArgs.EnableLogging = a.EnableLogging;
      pTrackErrorArgs.LoggingText = a.LoggingText;
      pTrackErrorArgs.RedirectURL = a.RedirectURL;
      pTrackErrorArgs.ExceptionText = a.ExceptionText;
    }
	}



  /// <summary>
  /// This class records information about the IP Address, such as total number of attacks
  /// and the time from the last attack.
  /// </summary>
  public class IPAddressInfo
  {
    protected int fTotalAttacks;
    protected int fAttacksInPeriod;
    protected int fLastAttackTime;
    protected string fIPAddress="";

    public IPAddressInfo(string pIPAddress)
    {
      fIPAddress = pIPAddress;
    }

    public string IPAddress { get { return fIPAddress;}}
    public int TotalAttacks {  get { return fTotalAttacks;} }
    public int AttacksInPeriod { get { return fAttacksInPeriod;} }
    public int LastAttackTime { get { return fLastAttackTime;} }

    public void RecordAttack(int pAttackTimeout)
    {
      // TotalAttacks is never reset, so the CountBeforeResponse checks in TrackAttack compare
      // against every attack since the record was created. Only AttacksInPeriod restarts after a
      // quiet gap.
      fTotalAttacks += 1;
      int el = Environment.TickCount;
      // A client is treated as quiet once more than pAttackTimeout minutes of ticks pass since its
      // last attack. For example, a timeout of 30 gives 30*60*1000 = 1,800,000 ms, so the period
      // count restarts at 1 after that gap. Environment.TickCount wraps after about 24.9 days, and
      // the sum is plain int arithmetic.
      if ( el > fLastAttackTime + pAttackTimeout*60*1000)
        fAttacksInPeriod = 0;
      fLastAttackTime = el;
      fAttacksInPeriod +=1;
    }


  }






	public class SecurityResponseException:Exception
	{
		public SecurityResponseException():
		base()
		{}

		public SecurityResponseException(string pMessage):
		base(pMessage){}
	}
}
