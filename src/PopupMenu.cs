/*
 * Three layers of popup menu. PopupMenu forces a popup to start hidden. ShareablePopupMenu shows
 * SharedGroup in the designer and requires a SharedOwnerName to build its shared owner key.
 * PredefinedContextMenu hides the item, click and function-name settings from designers and fixes
 * keystroke-to-command conversion off. Every override keeps the base storage except SharedGroup,
 * which uses fSharedGroup directly, and the IsPopup setter, which stores nothing.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Design;
namespace GarlaNia.DES
{
  public abstract class PopupMenu : BaseMenu, INoHTMLControl {
    public PopupMenu () {
    }
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    EditorBrowsable(EditorBrowsableState.Never)]
    public override bool IsPopup {
      get { return base.IsPopup ; }
      // Setting true only clears InitiallyVisible and setting false does nothing; neither value
      // reaches base.IsPopup, so reads keep returning the base value.
      set { if (value) InitiallyVisible = false; }
    }

  }
  public abstract class ShareablePopupMenu : PopupMenu {
    /// <summary>
    /// Empty by default, so GetSharedOwnerName throws until a value is assigned.
    /// </summary>
    protected string fSharedOwnerName = "";

    public ShareablePopupMenu () {
    }
    [EditorBrowsable(EditorBrowsableState.Always),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 90),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true)]
    public override string SharedGroup {
      get { return fSharedGroup ; }
      set { fSharedGroup = value; }
    }

    /// <summary>
    /// Opts this class and its subclasses into the base menu's shared group handling.
    /// </summary>
    protected override bool EnableSharedGroup {
      get { return true ; }
    }
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual string SharedOwnerName {
      get { return fSharedOwnerName; }
      set { fSharedOwnerName = value; }
    }
    /// <summary>
    /// Example: SharedOwnerName Cal gives Cal_Menu, and CalendarContextMenu then appends its
    /// calendar's SpecialDatesControlID.
    /// </summary>
    protected internal override string GetSharedOwnerName() {
      if (SharedOwnerName.Length == 0) {
        throw new Exception("When using the sharing system, assign a unique value to SharedOwnerName for each unique context menu.");
      }
      return SharedOwnerName + "_Menu";    
    } 

  }
  [EditorBrowsable(EditorBrowsableState.Never), ToolboxItem(false)]
  public class PredefinedContextMenu : ShareablePopupMenu {
    /// <summary>
    /// Hidden from the designer and not serialized; the list itself still comes from the base.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public override MenuCommandList Items {
      get {return base.Items;}
    }
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    EditorBrowsable(EditorBrowsableState.Never)]
    public override ClickList ClickList {
      get { return base.ClickList; }
    }
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    EditorBrowsable(EditorBrowsableState.Never)]
    public override string ProcessCommandFunctionName {
      get { return base.ProcessCommandFunctionName; }
      set { base.ProcessCommandFunctionName = value; }
    }
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    EditorBrowsable(EditorBrowsableState.Never)]
    public override string EnableItemsFunctionName {
      get { return base.EnableItemsFunctionName ; }
      set { base.EnableItemsFunctionName = value; }
    }
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    EditorBrowsable(EditorBrowsableState.Never)]
    public override bool EnableViewState {
      get { return base.EnableViewState ; }
      set { base.EnableViewState = value; }
    }
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    EditorBrowsable(EditorBrowsableState.Never)]
    public override string AccessKey {
      get { return base.AccessKey ; }
      set { base.AccessKey = value; }
    }
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    EditorBrowsable(EditorBrowsableState.Never)]
    public override short TabIndex {
      get { return base.TabIndex ; }
      set { base.TabIndex = value; }
    }
    /// <summary>
    /// Fixed at false for this class and its subclasses, and no setter is declared, so it cannot be
    /// switched on.
    /// </summary>
    public override bool ConvertKeystrokesToCmds {
      get { return false; }
    }
  }
}
