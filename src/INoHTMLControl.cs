namespace GarlaNia.DES
{
  /// <summary>
  /// Marks a control that renders no HTML element of its own, so no client-side event can be
  /// attached to it.
  /// </summary>
  public interface INoHTMLControl
  {
  }
}
