/*
 * Context menus that live inside another control and are kept out of the toolbox. The base type
 * hides ID, Visible and InAJAXUpdate from the property grid, designer serialization and
 * IntelliSense, while still reading and writing the inherited values. A calendar variant extends
 * the shared owner name with its parent's SpecialDatesControlID.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Design;
namespace GarlaNia.DES
{
  [EditorBrowsable(EditorBrowsableState.Never), ToolboxItem(false)]
  public class NestedPredefinedContextMenu : PredefinedContextMenu 
  {
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
     EditorBrowsable(EditorBrowsableState.Never),
    ]
    public override string ID {
      get {return base.ID;}
      set {base.ID = value;}
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    EditorBrowsable(EditorBrowsableState.Never)]
    public override bool Visible {
      get { return base.Visible ; }
      set { base.Visible = value; }
    }
    
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    EditorBrowsable(EditorBrowsableState.Never)]
    public override bool InAJAXUpdate {
      get { return base.InAJAXUpdate ; }
      set { base.InAJAXUpdate = value; }
    }


  }
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class CalendarContextMenu : NestedPredefinedContextMenu {
    /// <summary>
    /// Parent must be a BaseCalendar or the cast throws; calendars with different
    /// SpecialDatesControlID values therefore get different shared owner names.
    /// </summary>
    protected internal override string GetSharedOwnerName() {
      return base.GetSharedOwnerName() + ((BaseCalendar) Parent).SpecialDatesControlID;
    }
  }
}
