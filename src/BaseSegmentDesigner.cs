/*
 * Hides the Hint and HintLookupID properties of segments at design time unless the product
 * licensing check reports InteractivePages, and otherwise defers to the base designer's hidden
 * list.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;

namespace GarlaNia.DES
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class BaseSegmentDesigner : BaseDESDesigner
  {
    /// <summary>
    /// Calls the base first so its hidden names are kept, then appends the names for this designer.
    /// </summary>
    protected override void DesignTimePropertiesToHide(ArrayList pProperties)
    {
      base.DesignTimePropertiesToHide(pProperties);
      if (! ProductLicensing.InteractivePagesFound)
      {
        // Exclude this property if the InteractivePages team is NOT licensed.
        pProperties.Add("Hint");
        pProperties.Add("HintLookupID");
      }
    }
  }
}
