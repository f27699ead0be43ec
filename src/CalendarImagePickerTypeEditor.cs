using System.Web.UI;
using System.Web.UI.WebControls;
using System.Windows.Forms;


namespace GarlaNia.DES
{
  /// <summary>
  /// A class to edit the BaseCalendar.NavButtons ButtonImageSetID and choose
  /// an AdvancedImageButton configuration.
  /// </summary>
  /// <remarks>This allows the user to choose images, set the tag, etc.</remarks>
  public class CalendarImagePickerTypeEditor : ImagePickerTypeEditor
  {
    /// <exclude />
    public override void ShowComponentEditor( object pControl )
    {
      // Opens the calendar's nav-button editor instead of the usual image picker; pControl must be
      // a BaseCalendar.
      CalendarDesigner.EditNavButtons( (BaseCalendar) pControl );
    }
  }
}
