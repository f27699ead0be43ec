/*
 * Designer for a button column that always hides ValidationGroup in addition to whatever the base
 * designer hides, and reports true from InBothFrameworks.
 */
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace GarlaNia.DES {
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class ButtonColumnDesigner: BaseDESDesigner {
    public ButtonColumnDesigner()
    {
    }

    protected override void DesignTimePropertiesToHide(ArrayList pProperties)
    {
      base.DesignTimePropertiesToHide (pProperties);
      pProperties.Add ("ValidationGroup");
    }

    protected override bool InBothFrameworks() {
    	return true;
    }
  }
}
