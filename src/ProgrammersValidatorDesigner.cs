/*
 * Shows this validator at design time as bracketed text, so a control with ID "v1" appears as
 * [ProgrammersValidator "v1"]; the component must be a BaseValidator or the cast throws.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace GarlaNia.DES
{
  /// <summary>
  /// Class: ProgrammersValidatorDesigner
  /// </summary>
  [ EditorBrowsable(EditorBrowsableState.Never) ]
  public class ProgrammersValidatorDesigner : System.Web.UI.Design.ControlDesigner
  {
    public override string GetDesignTimeHtml()
    {
      BaseValidator pControl = (BaseValidator) Component;
      return "[ProgrammersValidator \"" + pControl.ID + "\"]";
    }
  }
}
