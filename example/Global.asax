<%@ Application Language="C#" %>
<script runat="server">
  // Called by the input-security module (GarlaNia.DES.Security.Globals) through reflection.
  public void SetupInputSecurity()
  {
  }

  void Application_Start(object sender, EventArgs e)
  {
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
