<%@ Application Language="C#" %>
<script runat="server">
  // Called by the input-security module (GarlaNia.DES.Security.Globals) through reflection.
  public void SetupInputSecurity()
  {
  }

  void Application_Error(object sender, EventArgs e)
  {
    GarlaNia.DES.Security.LogAndRespond.Current.TrackException("", false);
  }
</script>
