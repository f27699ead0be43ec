/*
 * An ASP.NET server control that renders a toggle which opens a popup menu of date shortcuts and
 * fills a linked date text box with the chosen dates. QuickDateItem children from markup are
 * collected into Items. During OnPreRender the control finds the date text box and turns each item
 * into a menu row whose client script fills in the dates. It registers its toggle with a menu that
 * can be shared by every QuickDateMenu in the same SharedGroup. When PostBackValues is on, the
 * client script writes "index|label" into a hidden field named after the control. SelectedIndex
 * and SelectedName read that field back, and OnSelection is raised from OnLoad or from
 * RaisePostBackEvent depending on AutoPostBack.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using System.Text;

namespace GarlaNia.DES
{
  /// <summary>
  ///   Offers a quick menu for selecting the DateTextBox's date.
  /// </summary>
  [ParseChildren(false),
   PersistChildren(false),
   ControlBuilderAttribute(typeof(QuickDateMenuControlBuilder)),
   ToolboxBitmap(typeof(QuickDateMenu), "DateAndTime.QuickDateMenu.bmp"),
   ToolboxData("<{0}:QuickDateMenu runat=\"server\"></{0}:QuickDateMenu>"),
   Designer(typeof(QuickDateMenuDesigner)),
   DefaultProperty("DateTextBoxControlID"),
   CategoryOrder("Control ID|Popup Menu|DateTextBox|Toggle Control|Popup Panel|Post Back|Appearance|Popup Behavior|Behavior|Shared Control|Data|Accessibility")]
  public class QuickDateMenu : BasePopupToggle, IPostBackEventHandler, IExpandedPropertiesEditor, IEnabledNotUsed
  {
    /// <summary>
    /// Items in markup order; OnPreRender turns each one into a separator, hint or command row, and
    /// the item's position is the index posted back in the hidden field.
    /// </summary>
    protected QuickDateList fItems = new QuickDateList();
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
    PersistenceMode(PersistenceMode.InnerDefaultProperty),
     Category("Popup Menu"),
     Description("Holds a list of QuickDateItems. These are added to the menu in the order of this list."),
     MergableProperty(false
    ),
     Editor(typeof(QuickDateListCollectionEditor), typeof(UITypeEditor)),
     OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 0)]
    public virtual QuickDateList Items
    {
      get { return fItems; }
    }
    /// <summary>
    /// Read-only alias that returns the same list object as Items.
    /// </summary>
    [Obsolete("New property name: Items. This name still works except in ASP.NET Declarative Syntax."),
     EditorBrowsable(EditorBrowsableState.Never),
     DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
     Browsable(false)]
    public virtual QuickDateList xItems
    {
      get { return Items; }
    }

    /// <summary>
    /// Passed unchanged to every QuickDateItem.GetScript call in OnPreRender, which decides how
    /// MinValue and MaxValue dates are written into the text boxes.
    /// </summary>
    protected bool fMinMaxDatesAreBlank = true;
    [Category("Popup Menu"),
     DefaultValue(true),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 200),
      Description("Determines how to fill in the DateTextBoxes when the date is either DateTime.MinValue or DateTime.MaxValue")]

    public bool MinMaxDatesAreBlank
    {
      get { return fMinMaxDatesAreBlank; }
      set { fMinMaxDatesAreBlank = value; }
    }
    /// <summary>
    /// The setter forwards to MinMaxDatesAreBlank, but the getter returns true whatever was stored.
    /// </summary>
    [Obsolete("New property name: MinMaxDatesAreBlank. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false),
     DefaultValue(true)]
    public virtual bool xMinMaxDatesAreBlankB
    {
      get { return true; }
      set { MinMaxDatesAreBlank = value; }
    }

    /// <summary>
    /// OnPreRender applies this through new Unit(MenuWidth) only when it is non-empty, so the text
    /// must parse as a Unit, such as "150px"; text that cannot be parsed makes the Unit constructor
    /// throw.
    /// </summary>
    protected string fMenuWidth = "150px";
    [Category("Popup Menu"),
     DefaultValue("150px"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100),
     Description("The width of the popup menu.")]
    public string MenuWidth
    {
      get { return fMenuWidth; }
      set { fMenuWidth = value; }
    }
    [Obsolete("New property name: MenuWidth. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false),
     DefaultValue("150px")]
    public virtual string xMenuWidth
    {
      // Returns the default text rather than the value stored through MenuWidth.
      get { return "150px"; }
      set { MenuWidth = value; }
    }

    /// <summary>
    /// Empty means no height is applied to the menu; otherwise it is parsed as a Unit in
    /// OnPreRender, the same way as MenuWidth.
    /// </summary>
    protected string fMenuHeight = "";
    [Category("Popup Menu"),
      DefaultValue(""),
      Description("Establish a height limit on the menu. When set, if the number of menu items exceeds the height, scrollbars are added."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 110)]
    public virtual string MenuHeight
    {
      get { return fMenuHeight; }
      set { fMenuHeight = value; }
    }

    /// <summary>
    /// Copied to the menu's CssClass, but only by the control that owns the shared menu.
    /// </summary>
    protected string fMenuCssClass = "DESMenu";

    [Category("Popup Menu"),
      Description("The overall appearance of the menu, including its background, borders, and font.  By default, it uses DESMenu in Appearance/Interactive Pages/Menu.css."),
      DefaultValue("DESMenu"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 200)]
    public virtual string MenuCssClass
    {
      get { return fMenuCssClass; }
      set { fMenuCssClass = value; }
    }

    /// <summary>
    /// The setter discards its value and the getter always returns Color.Empty, so assigning it
    /// changes nothing.
    /// </summary>
    [Obsolete("Replaced the style sheet class defined in MenuCssClass which defaults to \"DESMenu\" in the file Menu.css. Assign this value to the color attribute of that style sheet class."),
    DefaultValue(typeof(Color), ""),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)]
    public virtual Color xMenuBackColor
    {
      get { return Color.Empty; }
      set { }
    }

    /// <summary>
    /// The setter discards its value and the getter always returns Color.Empty, so assigning it
    /// changes nothing.
    /// </summary>
    [Obsolete("Replaced the style sheet class defined in MenuCssClass which defaults to \"DESMenu\" in the file Menu.css. Assign this value to the border-top-color and/or border-bottom-color attribute of that style sheet class."),
      DefaultValue(typeof(Color), ""),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)]
    public virtual Color xMenuBorderColor
    {
      get { return Color.Empty; }
      set { }
    }

    protected string fMenuItemCssClass = "DESMenuCommand";
    [Category("Popup Menu"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 250),
      DefaultValue("DESMenuCommand"),
      Description("The appearance of command rows and their state when the mouse hovers. By default, it uses DESMenuCommand in Appearance/Interactive Pages/Menu.css.")]
    public virtual string MenuItemCssClass
    {
      get { return fMenuItemCssClass; }
      set { fMenuItemCssClass = value; }
    }
    protected string fMenuTextCssClass = "DESMenuLabel";
    [Category("Popup Menu"),
      DefaultValue("DESMenuLabel"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 270),
    Description("The appearance of the menu command label, especially its width. By default, it uses DESMenuLabel in Appearance/Interactive Pages/Menu.css.")]
    public virtual string MenuTextCssClass
    {
      get { return fMenuTextCssClass; }
      set { fMenuTextCssClass = value; }
    }

    protected string fMouseOverCssClass = "+DESMenuMouseOver";
    [Category("Popup Menu"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 280),
      DefaultValue("+DESMenuMouseOver"),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      NotifyParentProperty(true),
      Description("The Cascading Style Sheet name that creates the mouse over effect on menu items.")]
    public string MouseOverCssClass
    {
      get { return fMouseOverCssClass; }
      // The value is trimmed before it is stored, so assigning null throws a
      // NullReferenceException here.
      set { fMouseOverCssClass = value.Trim(); }
    }
    [Obsolete("Replaced the style sheet class defined in MouseOverCssClass which defaults to \"DESMenuMouseOver\" in the file Menu.css. Assign this value to the color attribute of that style sheet class."),
    DefaultValue(typeof(Color), ""),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)]
    public virtual Color xMenuSelectedBackColor
    {
      // The setter discards its value and the getter always returns Color.Empty.
      get { return Color.Empty; }
      set { }
    }

    [Obsolete("Replaced the style sheet class defined in MouseOverCssClass which defaults to \"DESMenuMouseOver\" in the file Menu.css. Assign this value to the border-top-color and/or border-bottom-color attribute of that style sheet class."),
      DefaultValue(typeof(Color), ""),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)]
    public virtual Color xMenuSelectedForeColor
    {
      // The setter discards its value and the getter always returns Color.Empty.
      get { return Color.Empty; }
      set { }
    }

    /// <summary>
    /// Created lazily by DateTextBoxConnection; use that property rather than this field, which can
    /// still be null.
    /// </summary>
    protected BaseDateTextBoxControlConnection fDateTextBoxConnection;

    [Category("DateTextBox"),
      DefaultValue(""),
    Editor(typeof(BaseDateTextBoxConnectionTypeEditor), typeof(UITypeEditor)),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 0),
     Description("The Control ID to a DateTextBox control which is supplied values selected here.")
    ]public virtual string DateTextBoxControlID
    {
      // Reading or writing the ID goes through DateTextBoxConnection, which creates the connection
      // on first use.
      get { return DateTextBoxConnection.ControlID; }
      set { DateTextBoxConnection.ControlID = value; }
    }
    [Obsolete("New property name: DateTextBoxControlID. This name still works for SET but not for GET."),
    DefaultValue(""),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)]
    public string xDateTextBoxControlID
    {
      get { return ""; }
      set { DateTextBoxControlID = value; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
     Browsable(false)]
    public virtual BaseDateTextBox DateTextBoxControl
    {
      // Casts whatever instance the connection resolves, so a control that is not a
      // BaseDateTextBox fails here with an InvalidCastException.
      get { return (BaseDateTextBox)DateTextBoxConnection.ControlInstance; }
      set { DateTextBoxConnection.ControlInstance = value; }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
     Browsable(false)]
    public BaseDateTextBoxControlConnection DateTextBoxConnection
    {
      get
      {
        // Created on first access with this control as owner and "DateTextBoxControlID" as the
        // property name, then reused on every later call.
        if (fDateTextBoxConnection == null)
          fDateTextBoxConnection = new BaseDateTextBoxControlConnection(this, false, "DateTextBoxControlID", this);
        return fDateTextBoxConnection;
      }
    }

    protected bool fAutoPostBack;
    [Category("Post Back"),
     OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10),
     Description("determines if the control posts back upon selection of an item in the menu. It fires the OnSelection event when post back."),
     DefaultValue(false
    ) ]
    public virtual bool AutoPostBack
    {
      get { return fAutoPostBack; }
      set { fAutoPostBack = value; }
    }
    [Obsolete("New property name: AutoPostBack. This name still works for SET but not for GET."),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false),
     DefaultValue(false)]
    public bool xAutoPostBackB
    {
      // Always returns false; only the setter forwards to AutoPostBack.
      get { return false; }
      set { AutoPostBack = value; }
    }

    /// <summary>
    /// Backing delegate for OnSelection; OnLoad and RaisePostBackEvent test it for null before
    /// invoking it.
    /// </summary>
    protected EventHandler fOnSelection;

    [Category("Post Back"),
     Description("Fires on post back when the user selects from the QuickDateMenu and AutoPostBack is true.")]
    public event EventHandler OnSelection
    {
      add
      {
        // Add and remove lock on this control so that concurrent subscriptions cannot lose a
        // handler in the delegate combine.
        lock (this)
        {
          fOnSelection += value;
        }
      }
      remove
      {
        lock (this)
        {
          fOnSelection -= value;
        }
      }
    }
    protected bool fPostBackValues = false;
    [Category("Post Back"),
     OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20),
    DefaultValue(false),
     Description("When true, the SelectedIndex and SelectedName properties are used. These properties demand additional overhead and are not setup by default."
    ) ]
    public virtual bool PostBackValues
    {
      get { return fPostBackValues; }
      set { fPostBackValues = value; }
    }
    [Obsolete("New property name: PostBackValues. This name still works for SET but not for GET."),
     DefaultValue(false),
    EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)]
    public bool xPostBackValuesB
    {
      get { return false; }
      set { PostBackValues = value; }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
     Browsable(false)]
    public virtual int SelectedIndex
    {
      get
      {
        // The PostBackValues check runs only inside an HTTP request; outside one, such as in the
        // designer, it is skipped.
        if (HttpContext.Current != null && (!fPostBackValues))
          throw new Exception("SelectedIndex is not supported when PostBackValues is false.");
        if (Page == null)
          throw new Exception("Cannot use SelectedIndex until it has been added to the Page's control tree.");
        // Reads the hidden field registered in OnPreRender, which is posted under UniqueID +
        // "_Val".
        string token = Page.Request.Form[UniqueID + "_Val"];
        // A missing field or an empty field, the value rendered before any command runs, means
        // nothing was selected and gives -1.
        if (token == null || token.Length==0)
          return -1;
        try
        {
          string[] pieces = token.Split('|');
          // Expects exactly "index|label", so "2|Today" splits into two pieces and yields 2; any
          // other piece count is rejected.
          if (pieces.Length != 2)
            throw new Exception("Value is not the right format.");
          return Convert.ToInt32(pieces[0]);
        }
        catch (Exception e)
        {
          // Both the format error and a FormatException from Convert.ToInt32 are wrapped in one
          // exception that names this control's UniqueID.
          throw new Exception("An illegal value was passed to " + UniqueID + ". This could be the result of an attempted hack by the user.", e);
        }
      }
    }
    [Obsolete("New property name: SelectedIndex. This name still works."),
     EditorBrowsable(EditorBrowsableState.Never),
     Browsable(false),]
    public int xSelectedIndex
    {
      get { return SelectedIndex; }
    }

    [Category("Post Back"),
     Description("The text of the last menu command selected. When '', no selection was made. Requires xPostBackValuesB = true."),
     DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
     Browsable(false),
     DefaultValue(-1)]
    public virtual string SelectedName
    {
      get
      {
        if (HttpContext.Current != null && (!fPostBackValues))
          throw new Exception("SelectedName is not supported when PostBackValues is false.");
        if (Page == null)
          throw new Exception("Cannot use SelectedName until it has been added to the Page's control tree.");
        // Reads the same "index|label" field as SelectedIndex but returns the label part.
        string token = Page.Request.Form[UniqueID + "_Val"];
        // A missing or empty field gives "" instead of -1.
        if (token == null || token.Length == 0)
          return "";
        try
        {
          string[] pieces = token.Split('|');
          if (pieces.Length != 2)
            throw new Exception("Value is not the right format.");
          // For "2|Today" this returns "Today".
          return pieces[1];
        }
        catch (Exception e)
        {
          throw new Exception("An illegal value was passed to " + UniqueID + ". This could be the result of an attempted hack by the user.", e);
        }
      }
    }
    [Obsolete("New property name: SelectedName. This name still works."),
     Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never)]
    public string xSelectedName
    {
      get { return SelectedName; }
    }

    protected string fSharedGroup = "";
    [Category("Shared Control"),
      DefaultValue(""),
     Description("Allows multiple controls to share a common menu of the QuickDateMenu simply by having the same value in this property. Change its value if there are separate menu lists.")
    ,Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
    public virtual string SharedGroup
    {
      get { return fSharedGroup; }
      // Copied into the popup menu's SharedGroup before BasePopupPanel.GetSharedControl is called,
      // so controls with the same text resolve to one menu.
      set { fSharedGroup = value; }
    }

    protected ClientSideCreatesHTML fClientSideCreatesHTML;
    [Category("Behavior"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 300),
    DefaultValue(ClientSideCreatesHTML.Default),
    Description("Determines if some of the HTML is created on the client-side. This reduces the size of the HTML output, but may slow down the initialization of the page or the time to first open the popup.")]
    public virtual ClientSideCreatesHTML ClientSideCreatesHTML { get { return fClientSideCreatesHTML; } set { fClientSideCreatesHTML = value; } }

    /// <summary>
    /// Overrides like this one only re-declare the base property with a DefaultValue that matches
    /// the value set in the constructor.
    /// </summary>
    [DefaultValue("Common Dates")]
    public override string ToggleText
    {
      get
      {
        return base.ToggleText;
      }
      set
      {
        base.ToggleText = value;
      }
    }
    [DefaultValue(ToggleType.Image)]
    public override ToggleType ToggleType
    {
      get
      {
        return base.ToggleType;
      }
      set
      {
        base.ToggleType = value;
      }
    }
    [DefaultValue("{APPEARANCE}/Date And Time/range.GIF")]
    public override string ToggleImageUrl
    {
      get
      {
        return base.ToggleImageUrl;
      }
      set
      {
        base.ToggleImageUrl = value;
      }
    }
    [DefaultValue("Pick from a list of common dates.")]
    public override string ToolTip
    {
      get
      {
        return base.ToolTip;
      }
      set
      {
        base.ToolTip = value;
      }
    }


    [Category("Behavior"),
     OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0)]
    public override bool Visible
    {
      get
      {
        return base.Visible;
      }
      set
      {
        base.Visible = value;
      }
    }
    /// <summary>
    /// Hidden from the designer and property grid; get and set pass straight through to the base
    /// control.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public override bool Enabled
    {
      get
      {
        return base.Enabled;
      }
      set
      {
        base.Enabled = value;
      }
    }
    [Category("Behavior"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 300),
    DefaultValue(false)]
    public override bool EnableViewState
    {
      get { return base.EnableViewState; }
      set { base.EnableViewState = value; }
    }
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 10),
     Category("Accessibility")]
    public override string AccessKey { get { return base.AccessKey; } set { base.AccessKey = value; } }
    [Category("Accessibility"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 20)]
    public override short TabIndex { get => base.TabIndex; set => base.TabIndex = value; }
    public QuickDateMenu() : base()
    {
      // These fields are set to the same values as the DefaultValue attributes above, so the
      // designer treats an untouched control as unchanged.
      fToggleText = "Common Dates";
      ToolTip = "Pick from a list of common dates.";
      fToggleType = ToggleType.Image;
      fToggleImageUrl = "{APPEARANCE}/Date And Time/range.GIF";
      // Matches DefaultValue(false) on EnableViewState; the menu rows are rebuilt in every
      // OnPreRender, not restored from view state.
      EnableViewState = false;
    }
    /// <summary>
    /// Declarative children are sent here because ParseChildren is false; only QuickDateItem
    /// objects are kept, and any other parsed child is dropped without notice.
    /// </summary>
    override protected void AddParsedSubObject(object pObj)
    {
      if (pObj is QuickDateItem)
        Items.Add(pObj);
    }

    override protected void OnLoad(EventArgs pE)
    {
      base.OnLoad(pE);
      if (HttpContext.Current != null)
      {
        // When PostBackValues is on and handlers exist, OnSelection fires during Load for any
        // postback carrying a non-empty hidden value; with AutoPostBack on, RaisePostBackEvent
        // raises it instead.
        if (PostBackValues && fOnSelection != null && !fAutoPostBack)
        {
          // Only a postback can carry a hidden value written by a menu command; on the first
          // request the field has not been posted yet.
          if (Page.IsPostBack)
          {
            // PostBack
            string token = Page.Request.Form[UniqueID + "_Val"];
            // The hidden field is rendered empty, so a non-empty value means a menu command wrote
            // "index|label" before the form was submitted.
            if (token != null && token.Length > 0)
              fOnSelection(this, EventArgs.Empty);
          }
        }

      }
    }

    protected override void OnPreRender(EventArgs pE)
    {
      // Filled from Globals.Page when it is not set yet; the browser checks below and
      // CheckModuleLicense both read it.
      if (fDESPage == null)
        fDESPage = Globals.Page;

      base.OnPreRender(pE);
      // A browser that lacks either popup or context-menu support gets neither the toggle nor the
      // menu, and nothing is registered with the shared menu.
      if (!fDESPage.Browser.SupportsPopups || !fDESPage.Browser.SupportsContextMenu)
      {
        Visible = false;
        ((BaseMenu)PopupPanel).Visible = false;
        return;
      }

      if (!fInDesignModeB)
      {

        BaseDateTextBox dtb = DateTextBoxControl;

        // If the date text box is not displayed, the toggle and menu are hidden and neither the
        // shared menu nor the hidden field is set up.
        if (!dtb.Visible)
        {
          // Hide the menu entirely because the dtb is not displayed.
          Visible = false;
          ((BaseMenu)PopupPanel).Visible = false;
          return;
        }
        string startClientId = "";
        string endClientId = "";

        // These client IDs are handed to each item's script and to ClickList.Add; endClientId
        // stays "" when the text box has no RangeEndControl.
        startClientId = dtb.ClientID;
        if (dtb.RangeEndControl != null)
          endClientId = dtb.RangeEndControl.ClientID;

        // A text box TodaysDate of DateTime.MinValue means none is set, so the server's
        // DateTime.Today is used as the base date for item scripts.
        DateTime todaysDate = dtb.TodaysDate == DateTime.MinValue ? DateTime.Today : dtb.TodaysDate;

        BaseMenu menu = (BaseMenu)PopupPanel;
        menu.SharedGroup = SharedGroup;
        // When several QuickDateMenus share a SharedGroup, this returns one menu instance for all
        // of them.
        QuickDateContextMenu shared = (QuickDateContextMenu)BasePopupPanel.GetSharedControl(menu);
        // I can only set my properties if this item is the main control
        if (shared == menu)
        {
          // Both counters advance for every item, separators included, so the posted index equals
          // the item's position in Items and menuid equals that position plus one; for [Today,
          // separator, Yesterday], Yesterday gets index 2 and menuid 3.
          int index = -1;
          short menuid = 1;
          foreach (QuickDateItem qdi in Items)
          {
            index++;
            string label = qdi.GetLookedUpLabel();
            // An item whose looked-up label is empty becomes a separator.
            if (label.Length == 0)
              menu.Items.AddSeparator();
            else
            {
              // An item that yields no script becomes a hint row through AddHint instead of a
              // command.
              string script = qdi.GetScript(todaysDate, startClientId, endClientId, fMinMaxDatesAreBlank);
              if (script.Length > 0)
              {
                // Appends an assignment to the hidden field located by ClientID, such as
                // value='0|Today', with the label escaped for a JavaScript string.
                if (PostBackValues)
                  script = script +
                     "DES_GetById('" + ClientID + "_Val').value='" +
                     index.ToString() + "|" +
                     Globals.PrepJavaScriptString(label)
                     + "';";

                // Always check for this event. It posts back if it is associated with
                // the control AutoPostBack.
                if (fAutoPostBack)
                  script += Page.ClientScript.GetPostBackEventReference(this,
                    "OnSelection");


                // The command runs the date script, then the optional hidden-field assignment,
                // then the optional postback call, in that order.
                menu.Items.AddCommand(menuid, label, "", script);
              }
              else
                menu.Items.AddHint(menuid, label);
            }
            menuid++;
          }
          // Size, CSS and popup settings come only from the control that owns the shared menu; the
          // same settings on other group members are not applied.
          if (MenuWidth.Length > 0)
            menu.Width = new Unit(MenuWidth);
          if (MenuHeight.Length > 0)
            menu.Height = new Unit(MenuHeight);
          menu.CssClass = MenuCssClass;
          menu.MouseOverCssClass = MouseOverCssClass;
          menu.CommandRowCssClass = MenuItemCssClass;
          menu.CommandLabelCssClass = MenuTextCssClass;
          menu.OnPopup = OnPopup;
          menu.OnPopDown = OnPopDown;
          menu.HorizPosition = HorizPosition;
          menu.HorizPositionOffset = HorizPositionOffset;
          menu.VertPosition = VertPosition;
          menu.VertPositionOffset = VertPositionOffset;
          menu.IEFixPopupOverList = IEFixPopupOverList;
          menu.ClientSideCreatesHTML = ClientSideCreatesHTML;
        }

        // Install each instance of a QuickDateMenu
        shared.ClickList.Add(ToggleControl, MouseButtonType.Left, startClientId, endClientId);

        // The hidden input's id uses ClientID to match the client script, and its name uses
        // UniqueID to match the Form lookup in SelectedIndex, SelectedName and OnLoad.
        if (PostBackValues)
        {
          StringBuilder content = new StringBuilder(1000);
          content.Append("<div>");
          content.AppendFormat("<input type='hidden' id='{0}_Val' name='{1}_Val' value='' />",
            ClientID, UniqueID);
          content.Append("</div>\n");
          // Keyed by UniqueID, so each QuickDateMenu registers its own hidden field once per page.
          Page.ClientScript.RegisterClientScriptBlock(GetType(), UniqueID + "HiddenFields", content.ToString());
        }

      }
    }

    /// <summary>
    /// Relies on fDESPage, which OnPreRender fills from Globals.Page when it is null.
    /// </summary>
    protected internal override void CheckModuleLicense()
    {
      fDESPage.RequiresDateAndTimeControls();
    }

    protected override IBasePopupPanel InstallPopupPanel()
    {
      // OnPreRender depends on this type, since it casts PopupPanel to BaseMenu and the shared
      // control to QuickDateContextMenu.
      return new QuickDateContextMenu();
    }
    /// <summary>
    /// Returns no click script, because clicks on the toggle are wired through the shared menu's
    /// ClickList in OnPreRender.
    /// </summary>
    public override string GetOnClickScript()
    {
      return "";
    }
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void RaisePostBackEvent(string pEventArgument)
    {
      // The only argument handled is "OnSelection", which OnPreRender emits through
      // GetPostBackEventReference when AutoPostBack is on; any other argument is ignored.
      switch (pEventArgument)
      {
        case "OnSelection":
          if (fOnSelection != null)
            fOnSelection(this, EventArgs.Empty);

          break;
      }
    }

    public virtual ExpandedPropertiesEditorForm.ControlDescription GetExpandedPropertiesDescription()
    {
      // Supplies the display name and icon key used by the expanded properties editor.
      return new ExpandedPropertiesEditorForm.ControlDescription("Quick Date Menu", "QuickDateMenu_Icon");
    }

    public override void PreLoadForAJAX()
    {
      base.PreLoadForAJAX();
      // Preregisters the context-menu feature with AJAXManager, because this control's popup is a
      // context menu.
      AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.ContextMenu);
    }


  }
}
