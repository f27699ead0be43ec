namespace GarlaNia.DES
{
  /// <summary>
  /// Marks a WebControl whose Enabled property has no meaning. ViewStateMgr neither saves nor
  /// restores Enabled for such a control.
  /// </summary>
  public interface IEnabledNotUsed
  {
  }
}
