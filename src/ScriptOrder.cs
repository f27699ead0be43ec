namespace GarlaNia.DES
{
  /// <summary>
  /// Group numbers for the scripts of the submit controls: the group of
  /// ClientScriptManager.RegisterStartupScript and the sort order of
  /// AJAXManager.AddScriptToCallback. Both follow AJAXManager.cSubmitControlOrder.
  /// </summary>
  public sealed class ScriptOrder
  {
    /// <summary>
    /// Startup script group of the scripts that initialize the submit controls.
    /// </summary>
    public const int Init = AJAXManager.cSubmitControlOrder;
    /// <summary>
    /// Callback sort order of the submit controls' data.
    /// </summary>
    public const int Data = AJAXManager.cSubmitControlOrder;
  }
}
