<%@ Application Language="C#" %>
<%@ Import Namespace="GarlaNia.DES.Security" %>
<script runat="server">
  // Called by the input-security module (GarlaNia.DES.Security.Globals) through reflection.
  public void SetupInputSecurity()
  {
    // master.config, mssqlserver.config, custom.config and IP.config of ~/DES/Security Config Files/.
    GarlaNia.DES.Security.Globals.UseConfigFiles(DatabaseTypes.MSSql);
    LogAndRespond lLog = LogAndRespond.Current;
    // Folders from the DES_Security_LogVirtualPath and DES_Security_EventLogSource appSettings.
    lLog.UseFileLog();
    lLog.UseEventLog();
    TrackAttackArgs lAttack = lLog.DefaultTrackAttackArgs;
    lAttack.EnableLogging = true;
    lAttack.EnableEmail = true;
    lAttack.EmailFrom = "site@example.com";
    lAttack.EmailTo = "admin@example.com";
    lLog.MoreEmailsAfterThisManyAttacks = 1;
    lLog.DefaultTrackErrorArgs.EnableLogging = true;
    lLog.CountBeforeResponse = 2;
    lLog.CustomizeTrackAttackArgs = ChooseResponse;
  }

  // Attacks in the search box answer with a redirect, those in the message box with an error page.
  static void ChooseResponse(AttackDetails pDetails, TrackAttackArgs pArgs)
  {
    if (pDetails.FieldID == "SearchBox")
      pArgs.RedirectURL = "~/Default.aspx?refused=1";
    else if (pDetails.FieldID == "MessageBox")
      pArgs.ExceptionText = "The message was refused.";
  }

  void Application_Start(object sender, EventArgs e)
  {
    // The log, report and mail folders named in web.config; App_Data is ignored by git.
    foreach (string lFolder in new string[] { "Logs", "Reports", "Mail" })
      System.IO.Directory.CreateDirectory(Server.MapPath("~/App_Data/" + lFolder));
    // String lookup: the .resx files of App_GlobalResources, then LookupFromCode for the ids it knows.
    // StringLookup loads the assembly "app_GlobalResources" by name; Mono names it App_GlobalResources.<hash>
    // and does not resolve the plain name, so it is resolved here.
    AppDomain.CurrentDomain.AssemblyResolve += (pSender, pArgs) =>
      new System.Reflection.AssemblyName(pArgs.Name).Name.Equals("app_GlobalResources", StringComparison.OrdinalIgnoreCase)
        ? typeof(Resources.DESLabels).Assembly : null;
    GarlaNia.DES.StringLookup.ConfigureForResources();
    GarlaNia.DES.StringLookup.OnLookupString += LookupFromCode;
  }

  static void LookupFromCode(GarlaNia.DES.LookupStringHandlerArgs pArgs)
  {
    if (pArgs.LookupID == "FromHandler")
      pArgs.Result = pArgs.CultureName.StartsWith("de") ? "Betrag aus dem Code." : "Amount from code.";
  }

  void Application_Error(object sender, EventArgs e)
  {
    GarlaNia.DES.Security.LogAndRespond.Current.TrackException("", false);
  }
</script>
