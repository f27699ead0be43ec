namespace GarlaNia.DES
{
  using System.Web;
  using System.Web.UI;

  /// <summary>
  /// A DESTypeConverter for PercentDESTypeConverter that uses the Percent Symbol.
  /// </summary>
  /// <remarks>
  /// WARNING!  Due to the inheritance model, changes here may need
  /// review for the subclasses.
  /// </remarks>
  public class PercentWSymbolDESTypeConverter : PercentDESTypeConverter	{

    /// <summary>
    /// Constructor
    /// </summary>
    public PercentWSymbolDESTypeConverter () : base ("Percent with symbol")
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pName">Name for this DESTypeConverter.</param>
    public PercentWSymbolDESTypeConverter (string pName) : base (pName)
    {
    }

    /// <summary>
    /// Called by constructors.  Use this to setup native configs for your
    /// DESTypeConverter class.
    /// </summary>
    /// <remarks>
    /// Change this in subclasses to change the default values.
    /// </remarks>
    public override void PDTCInit ()
    {
      // The base call keeps the percent defaults; only the symbol setting differs.
      base.PDTCInit();
      // This default replaces the false default of the base so that output shows the symbol; a
      // page can still turn it off.
      this.UsePercentSymbol = true;
    }
  }

}
