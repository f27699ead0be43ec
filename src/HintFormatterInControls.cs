using System.ComponentModel;
using System.Web.UI;
namespace GarlaNia.DES
{
  /// <summary>
  /// This HintFormatter inherits from HintFormatter. It is used for for HintFormatters
  /// embedded in controls. Its exposure allows it to be used as a child control in 
  /// a DesignMode program. Because embedded in control, 
  /// Name is never exposed as a property.
  /// </summary>
  public class HintFormatterInControls : GarlaNia.DES.HintFormatter
  {
    public HintFormatterInControls(Control pOwner)
      : base(pOwner)
    {
    }
    /// <summary>
    /// When embedded in the control, it is hidden from the HTML Designer, its Browsable attribute returns false.
    ///</summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]

    [EditorBrowsable(EditorBrowsableState.Never)]
    public override string Name
    {
      get
      {
        return base.Name;
      }
      // The value is still stored and trimmed by the base, only hidden from the designer and from
      // serialization.
      set
      {
        base.Name = value;
      }
    }
  }
}
