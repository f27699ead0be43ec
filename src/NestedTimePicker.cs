using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarlaNia.DES
{
  [ParseChildren(ChildrenAsProperties = true), ToolboxItem(false)]
  [EditorBrowsable(EditorBrowsableState.Never),
    CategoryOrder("Control ID|Data|Header|Body|Footer|Appearance|Editing|Shared Control|Behavior|Accessibility"),
    PersistChildren(false)]
  ///<summary>
  ///A version of the TimePicker control that is embedded inside a popup control.
  ///
  ///It hides these properties because the popup control provides them:
  /// ID, Visible, Enabled, AccessKey, TabIndex
  ///</summary>
  ///
  public class NestedTimePicker : TimePicker
  {
    #region Public Properties

    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override string ID
    {
      set { base.ID = value; }
      get { return base.ID; }
    }

    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override bool Visible
    {
      set { base.Visible = value; }
      get { return base.Visible; }
    }

    [Browsable(false),
      EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override bool Enabled
    {
      set { base.Enabled = value; }
      get { return base.Enabled; }
    }

    [Browsable(false),
      EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override string AccessKey
    {
      get
      {
        return base.AccessKey;
      }
      set
      {
        base.AccessKey = value;
      }
    }

    [Browsable(false),
      EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override short TabIndex
    {
      get
      {
        return base.TabIndex;
      }
      set
      {
        base.TabIndex = value;
      }
    }

    #endregion
    #region Protected Properties
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 90), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public override string SharedGroup
    {
      get
      {
        return fSharedGroup;
      }
      set
      {
        fSharedGroup = value;
      }
    }
    protected override bool EnableSharedGroup { get { return true; } }
    protected internal override string GetSharedOwnerName()
    {
      // Inside a time textbox popup, the owner's type name is the sharing key, so pickers of one
      // textbox type share a panel.
      if (Parent is PopupTimePickerForTimeTextBox)
      {
        return ((PopupTimePickerForTimeTextBox)Parent).fOwner.GetType().Name;
      }
      else
      {
        return base.GetSharedOwnerName();
      }
    }
    #endregion
  }
  /// <summary>
  /// This subclass is embedded in the PopupTimePickerForTimeTextBox. Since the time textbox
  /// manages the format, this control hides TimeFormat from the designer and persistence.
  /// </summary>
  public class NestedTimePickerForTimeTextBox : NestedTimePicker
  {
    #region Public Properties
    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override TimePickerTimeFormat TimeFormat
    {
      get
      {
        return base.TimeFormat;
      }
      set
      {
        base.TimeFormat = value;
      }
    }
    #endregion
  }

  #region TimePickerForPopupTimePicker subclass
  /// <summary>
  /// This subclass supports moving the time values from the Popup Control to the nested TimePicker.
  /// </summary>
  public class TimePickerForPopupTimePicker : NestedTimePicker
  {
    public override TimeSpan SelectedTime
    {
      get
      {
        // With no HttpContext (design time) the local field is used, because the Parent popup may
        // not be a live PopupTimePicker.
        if (HttpContext.Current == null)
        {
          return fSelectedTime;
        }
        else
        {
          // The popup owns the selected time; Parent must be a PopupTimePicker or this cast
          // throws.
          return ((PopupTimePicker)Parent).SelectedTime;
        }
      }
      set
      {
        ((PopupTimePicker)Parent).SelectedTime = value;
      }
    }

    #region ViewState

    private TimeSpan fSavedSelectedTime = TimeSpan.MinValue;

    #region Overrides for creating ViewState
    /// <summary>
    /// Restores the ViewState and remembers the selected time it held,
    /// so a change can be detected on post back.
    /// </summary>
    protected override void LoadViewState(object pSavedState)
    {
      if (pSavedState != null)
      {
        base.LoadViewState(pSavedState);
        // Captures the time as restored on post back so GetSelectionOnPostBack can tell whether it
        // changed.
        fSavedSelectedTime = SelectedTime;
        ((PopupTimePicker)Parent).fSelectedTimeSet = false;
      }
    }
    #endregion

    #endregion
    #region Protected Virtual Methods
    protected override void GetSelectionOnPostBack()
    {
      // Fires the change event only when the posted time differs from the value saved in
      // ViewState.
      if (SelectedTime != fSavedSelectedTime)
      {
        OnSelectedTimeChanged();
      }
    }

    protected override bool LoadDataMustBeVisible()
    {
      // The default implementation returns false if the control isn't visible.
      // Since data is being managed by the outer control, we just want it
      // to call the methods when its in the post back state.

      return false;
    }

    #endregion
  }

  #endregion
  [ParseChildren(true),
   Designer(typeof(TimePickerDesigner)),
   ToolboxBitmap(typeof(BasePopupTimePicker), "DateAndTime.PopupTimePicker.bmp"),
   CategoryOrder("Control ID|Toggle Control|Popup Panel|Popup Behavior|Behavior|Appearance|Data")]
  [ToolboxData("<{0}:PopupTimePicker runat=\"server\"></{0}:PopupTimePicker>")]
  [ControlBuilder(typeof(PopupTimePickerControlBuilder))]
  [PersistChildren(false)]
  /// <summary>
  ///Popup control with a default TimePicker child. 
  /// </summary>
  public abstract class BasePopupTimePicker : BasePopupToggle, IExpandedPropertiesEditor
  {
    #region Public Properties

    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 0), NotifyParentProperty(true),
    Category("Popup Panel"),
    PersistenceMode(PersistenceMode.InnerProperty),
    Description("The TimePicker control."),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Content), MergableProperty(false),
    TypeConverter(typeof(PropertyGridTypeConverter)),
    Editor(typeof(ExpandedPropertiesEditorTypeEditor), typeof(System.Drawing.Design.UITypeEditor))] public TimePicker TimePicker
    {
      get
      {
        // Child controls are made first so PopupPanel is filled before the cast.
        EnsureChildControls();
        return (TimePicker)PopupPanel;
      }
    }

    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Obsolete("New property name: TimePicker. This name still works except in ASP.NET Declarative Syntax.")]
    public TimePicker xTimePicker
    {
      get
      {
        return TimePicker;
      }
    }

    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0), Category("Toggle Control"),
      Description("Selects the type of control used for the toggle."), DefaultValue(ToggleType.Image)]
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

    [Category("Toggle Control"), DefaultValue("{APPEARANCE}/Date And Time/Clock.GIF"),
    Description("A Url to an image for the toggle button."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 60)]
    public override string ToggleImageUrl
    {
      set
      {
        base.ToggleImageUrl = value;
      }
      get
      {
        return base.ToggleImageUrl;
      }
    }

    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100), Category("Toggle Control"), DefaultValue("DES_TPPopup")]
    public override string CssClass
    {
      set
      {
        base.CssClass = value;
      }
      get
      {
        return base.CssClass;
      }
    }

    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 70), Category("Toggle Control"), DefaultValue(ImageAlign.Baseline)]
    public override ImageAlign ToggleImageAlign
    {
      get
      {
        return base.ToggleImageAlign;
      }
      set
      {
        base.ToggleImageAlign = value;
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public override bool EnableViewState
    {
      set
      {
        base.EnableViewState = value;
      }
      get
      {
        return base.EnableViewState;
      }
    }
    #endregion
    #region Constructor and its preset properties
    public BasePopupTimePicker()
      : base()
    {
      CssClass = "DES_TPPopup";
      ToggleImageUrl = "{APPEARANCE}/Date And Time/Clock.GIF";
      ToggleType = ToggleType.Image;
      ToggleImageAlign = ImageAlign.Baseline;
    }
    #endregion

    #region License Check

    protected internal override void CheckModuleLicense()
    {
      fDESPage.RequiresDateAndTimeControls();
    }
    #endregion

    #region Overrides to support child subobjects

    protected override void AddParsedSubObject(Object pObject)
    {
      // Literal controls are ignored

      if (pObject is LiteralControl) return;
      if (pObject is TimePicker)
      {
        // Only the first parsed TimePicker becomes the popup panel; later ones are dropped.
        if (fPopupPanel == null)
        {
          PopupPanel = (TimePicker)pObject;
        }
      }
      else
      {
        base.AddParsedSubObject(pObject);
      }
    }

    #endregion
    #region InstallPopupPanel
    protected override IBasePopupPanel InstallPopupPanel()
    {
      // Reuses a declared or parsed TimePicker; otherwise the subclass factory supplies one.
      if (TimePicker != null)
        return TimePicker;
      else
      {
        return CreateTimePicker();
      }
    }
    /// <summary>
    /// Allows subclasses to create an instance of TimePicker so it hides persistance to properties
    /// that it doesn't want to support.
    /// </summary>
    protected virtual NestedTimePicker CreateTimePicker()
    {
      return new NestedTimePicker();
    }
    #endregion
    #region AddTimes
    /// <summary>
    /// Adds TimePickerTimeValue items to the Items collection for each time between pStartTime and pEndTime, incrementing every pIncMinutes.
    /// It can optionally add title text above and below that range of time values. This allows you to give guidance to the user to
    /// define what a range of time values means.
    /// </summary>
    /// <param name="pStartTime">The starting time value. Must be 0:00:00 or higher.</param>
    /// <param name="pEndTime">The ending time value. Must be 0:00:00 or higher.</param>
    /// <param name="pIncMinutes">Increment in Minutes. If pIncMinutes is 0, then no time values are emitted.</param>
    /// <param name="pTitle1">Title to add above pStartTime. 
    /// If blank, a title is not added.</param>
    /// <param name="pTitle2">Title at point after pStartTime when pTitle2After is reached during enumeration. 
    /// If blank, a title is not added.</param>
    /// <param name="pTitle2After">Absolute time value that must be reached during enumeration to add pTitle2.</param>
    public virtual void AddTimes(TimeSpan pStartTime, TimeSpan pEndTime, int pIncMinutes, string pTitle1, string pTitle2, TimeSpan pTitle2After)
    {
      if (TimePicker != null)
      {
        TimePicker.Items.AddTimes(pStartTime, pEndTime, pIncMinutes, pTitle1, pTitle2, pTitle2After);
      }
    }
    /// <summary>
    /// Adds TimePickerTimeValue items to the Items collection for each time between pStartTime and pEndTime, incrementing every pIncMinutes.
    /// It will not add any titles.
    /// </summary>
    /// <param name="pStartTime">The starting time value. Must be 0:00:00 or higher.</param>
    /// <param name="pEndTime">The ending time value. Must be 0:00:00 or higher.</param>
    /// <param name="pIncMinutes">Increment in Minutes. If pIncMinutes is 0, then no time values are emitted.</param>
    public virtual void AddTimes(TimeSpan pStartTime, TimeSpan pEndTime, int pIncMinutes)
    {
      if (TimePicker != null)
      {
        TimePicker.Items.AddTimes(pStartTime, pEndTime, pIncMinutes, "", "", TimeSpan.MinValue);
      }
    }

    /// <summary>
    /// Adds TimePickerTimeValue items to the Items collection for each time between pStartTime and pEndTime, incrementing every pIncMinutes.
    /// It can optionally add title text above and below that range of time values. This allows you to give guidance to the user to
    /// define what a range of time values means.
    /// </summary>
    /// <param name="pStartTime">The starting time value. It uses only the time portion of this DateTime.</param>
    /// <param name="pEndTime">The ending time value. It uses only the time portion of this DateTime.</param>
    /// <param name="pIncMinutes">Increment in Minutes. If pIncMinutes is 0, then no time values are emitted.</param>
    /// <param name="pTitle1">Title to add above pStartTime. 
    /// If blank, a title is not added.</param>
    /// <param name="pTitle2">Title at point after pStartTime when pTitle2After is reached during enumeration. 
    /// If blank, a title is not added.</param>
    /// <param name="pTitle2After">Absolute time value that must be reached during enumeration to add pTitle2.</param>
    public virtual void AddTimes(DateTime pStartTime, DateTime pEndTime, int pIncMinutes, string pTitle1, string pTitle2, TimeSpan pTitle2After)
    {
      if (TimePicker != null)
      {
        TimePicker.Items.AddTimes(pStartTime, pEndTime, pIncMinutes, pTitle1, pTitle2, pTitle2After);
      }
    }
    /// <summary>
    /// Adds TimePickerTimeValue items to the Items collection for each time between pStartTime and pEndTime, incrementing every pIncMinutes.
    /// It will not add any titles.
    /// </summary>
    /// <param name="pStartTime">The starting time value. It uses only the time portion of this DateTime.</param>
    /// <param name="pEndTime">The ending time value. It uses only the time portion of this DateTime.</param>
    /// <param name="pIncMinutes">Increment in Minutes. If pIncMinutes is 0, then no time values are emitted.</param>
    public virtual void AddTimes(DateTime pStartTime, DateTime pEndTime, int pIncMinutes)
    {
      if (TimePicker != null)
      {
        TimePicker.Items.AddTimes(pStartTime, pEndTime, pIncMinutes, "", "", TimeSpan.MinValue);
      }
    }
    #endregion
      #region OnPreRender
    protected override void OnPreRender(EventArgs e)
    {
      base.OnPreRender(e);

      if (!fInDesignModeB)
      {
        // Design mode is skipped because there the shared control may not be set up.
        TimePicker lTimePicker = (TimePicker)BasePopupPanel.GetSharedControl(TimePicker);
        // The shared control is checked, since several popups can use one TimePicker; an empty
        // list hides this toggle.
        if (lTimePicker.Items.Count == 0)
        {
          Visible = false;
        }
      }
    }
    #endregion

        #region IExpandedPropertiesEditor Members

    public virtual ExpandedPropertiesEditorForm.ControlDescription GetExpandedPropertiesDescription()
    {
      ExpandedPropertiesEditorForm.ControlDescription lDescript = new ExpandedPropertiesEditorForm.ControlDescription("PopupTimePicker", "PopupTimePicker_Icon");
      if (TimePicker == null)
        PopupPanel = InstallPopupPanel();
      lDescript.AddChildProperty("TimePicker", TimePicker);
      return lDescript;
    }

    #endregion
  }
  /// <summary>
  /// PopupTimePicker control allows the user to pick a TimeSpan from a list
  /// using a popup mechanism.
  ///<seealso cref="PopupTimePickerControlBuilder">PopupTimePickerControlBuilder</seealso>
  ///<seealso cref="BasePopupToggle">BasePopupToggle</seealso>
  ///<seealso cref="BasePopupTimePicker">BasePopupTimePicker</seealso>
  /// <seealso cref="BasePopupPanel">BasePopupPanel</seealso>
  ///<seealso cref="ScriptBuilder">ScriptBuilder</seealso>
  /// </summary>
  public class PopupTimePicker : BasePopupTimePicker
  {

    #region Constructor
    public PopupTimePicker()
      : base()
    {
    }
    #endregion

    #region Overrides - OnPreRender
    protected override void OnPreRender(EventArgs e)
    {
      if (!fInDesignModeB)
      {
        TimePicker lTimePicker = TimePicker;
        if (lTimePicker.Items.Count == 0)
        {
          // A popup with no items is an error here, unlike the base class, which only hides it.
          throw new DESException("No time values were added to the TimePicker control [" + GetName() + "].");
        }

        // Appended to any existing script so the selection closes the popup and writes back to
        // this toggle.
        lTimePicker.OnSelectionChangedScript += "DES_TglFromTP(null, '" + lTimePicker.ClientID + "',1);";
      }

      // Runs after the check and the script are in place, so the base OnPreRender sees the final
      // script.
      base.OnPreRender(e);
    }
    #endregion
    #region SelectedTime
    internal bool fSelectedTimeSet;
    protected TimeSpan fSelectedTime = TimeSpan.MinValue;

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual TimeSpan SelectedTime
    {
      get
      {
        EnsureChildControls();
        // Reads the posted hidden field lazily, once per request, unless the setter has already
        // assigned a value.
        if (fSelectedTimeSet == false)
        {
          ConvertFromHiddenField();
          fSelectedTimeSet = true;
        }
        return fSelectedTime;
      }
      set
      {
        EnsureChildControls();
        fSelectedTime = value;
        fSelectedTimeSet = true;
      }
    }
    #endregion

    #region NeedsHiddenFields

    protected override bool NeedsHiddenFields { get { return true; } }
    protected override string CreateHiddenFieldValue()
    {
      // TimeSpan.MinValue means "no selection" and is sent as an empty hidden field.
      if (SelectedTime == TimeSpan.MinValue)
      {
        return "";
      }
      else
      {
        // Stored as whole seconds; Convert.ToInt32 rounds, so 90.6 seconds is sent as "91".
        return Convert.ToInt32(this.SelectedTime.TotalSeconds).ToString();
      }
    }
    /// <summary>
    /// Converts the value in the _Value hidden field to SelectedTime.
    /// It holds the total number of seconds
    /// -or- Empty string
    /// </summary>
    protected void ConvertFromHiddenField()
    {
      string lFieldValue = GetHiddenFieldValue();
      // A null field value leaves SelectedTime unchanged; an empty one clears it to
      // TimeSpan.MinValue.
      if (lFieldValue != null)
      {
        if (lFieldValue.Length == 0)
        {
          SelectedTime = TimeSpan.MinValue;
        }
        else
        {
          try
          {
            // Accepts fractional seconds; a value that is not a number or is out of TimeSpan range
            // ends up in the catch.
            SelectedTime = TimeSpan.FromSeconds(Convert.ToDouble(lFieldValue));

          }
          catch (Exception e)
          {
            throw new Exception("The user has illegally modified the _Value field in the PopupControl Toggle button that was passed back to the server.", e);
          }

        }
      }
    }
    #endregion
    #region InstallPopupPanel

    /// <summary>
    /// Overridden to create a TimePicker that gets its selected time from this control.
    /// </summary>
    protected override IBasePopupPanel InstallPopupPanel()
    {
      if (TimePicker != null)
        return TimePicker;
      else
      {
        TimePicker lTimePicker = new TimePickerForPopupTimePicker();
        // Every PopupTimePicker uses this shared owner name, which groups them for sharing one
        // panel.
        lTimePicker.SetSharedOwnerName("PopupTP");
        return lTimePicker;
      }
    }
    #endregion
    #region GetOnClickScript
    /// <summary>
    /// Returns the script that opens the popup TimePicker.
    /// </summary>
    public override string GetOnClickScript()
    {
      // Targets the shared panel's ClientID, which may differ from this control's own TimePicker.
      BasePopupPanel lPanel = BasePopupPanel.GetSharedControl(TimePicker);
      return "DES_TglToTP('" + ClientID + "', '" + lPanel.ClientID + "');";
    }
    #endregion
  }
  /// <summary>
  /// The popup adorner for the TimeTextBox control.
  /// </summary>
  [ToolboxItem(false)]
  public class PopupTimePickerForTimeTextBox : BasePopupTimePicker
  {
    #region Customized Persistent Properties

    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override string ID
    {
      set { base.ID = value; }
      get { return base.ID; }
    }

    [Browsable(false),
      EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override bool Visible
    {
      set { base.Visible = value; }
      get { return base.Visible; }
    }

    [Browsable(false),
      EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override bool Enabled
    {
      set { base.Enabled = value; }
      get { return base.Enabled; }
    }

    [Browsable(false),
      EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override string AccessKey
    {
      get
      {
        return base.AccessKey;
      }
      set
      {
        base.AccessKey = value;
      }
    }

    [Browsable(false),
     EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override short TabIndex
    {
      get
      {
        return base.TabIndex;
      }
      set
      {
        base.TabIndex = value;
      }
    }

    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override string SkinID
    {
      get
      {
        return base.SkinID;
      }
      set
      {
        base.SkinID = value;
      }
    }

    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override bool EnableTheming
    {
      get
      {
        return base.EnableTheming;
      }
      set
      {
        base.EnableTheming = value;
      }
    }
    #endregion
    #region Constructor
    public BaseTimeTextBox fOwner;
    public PopupTimePickerForTimeTextBox(BaseTimeTextBox pOwner)
      : base()
    {
      fOwner = pOwner;
    }
    public PopupTimePickerForTimeTextBox()
      : base()
    {
      // added for serialization
    }
    #endregion

    #region Overrides to change some properties persistence

    protected override NestedTimePicker CreateTimePicker()
    {
      return new NestedTimePickerForTimeTextBox();
    }

    /// <summary>
    /// Adds the script that passes the selected time back to the time textbox.
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
      // Read before base.OnPreRender so the child controls exist when the script is appended
      // below.
      TimePicker lTimePicker = TimePicker;
      base.OnPreRender(e);
      if (!fInDesignModeB)
      {
        lTimePicker.OnSelectionChangedScript += "DES_TMTBFromTP(null, '" + lTimePicker.ClientID + "',1);";
      }
    }
    #endregion

    #region Overrides to change how this control works vs the base class
    /// <summary>
    /// Overridden to avoid PopupTimePicker from using its _Value field.
    /// Calls a different javascript function to call back the owner textbox instead.
    /// </summary>
    public override string GetOnClickScript()
    {
      // fOwner must be set by the owning textbox; the parameterless constructor leaves it null and
      // this would throw.
      return "DES_BDATPopup('" + fOwner.ClientID + "');";
    }

    /// <summary>
    /// Create the toggle control. Adds a margin so there is space between it and the textbox.
    /// </summary>
    protected override Control GetToggleControl()
    {
      Control lToggle = base.GetToggleControl();
      // The margin is only added when the toggle is an image.
      if (fToggleImage != null)
      {
        fToggleImage.Style.Add("margin-left", "5px");
      }
      return lToggle;
    }
    #endregion
  }


  /// <summary>
  /// A collection of times shown in the TimePicker control, plus Titles. 
  /// The collection has AddTimes() methods to add ranges of time values.
  /// </summary>
  [Editor(typeof(TimePickerCollectionEditor), typeof(System.Drawing.Design.UITypeEditor)), 
   TypeConverter(typeof(TimePickerCollectionConverter))]
  public class TimePickerCollection : ArrayList
  {

    #region Add
    /// <summary>
    /// Adds one of the following:
    /// 1) An instance of BaseTimePickerItem
    /// 2) A TimeSpan structure
    /// 3) A DateTime structure
    /// 4) A string - which it uses to create an instance of TimePickerTitle.
    /// </summary>
    public override int Add(object pItem)
    {
      if (pItem is BaseTimePickerItem)
      {
        return base.Add(pItem);
      }
      else if (pItem is string)
      {
        return base.Add(new TimePickerTitle((string)pItem));
      }
      else if (pItem is TimeSpan)
      {
        return base.Add(new TimePickerTimeValue((TimeSpan)pItem));
      }
      else if (pItem is DateTime)
      {
        return base.Add(new TimePickerTimeValue((DateTime)pItem));
      }
      else
      {
        // A null item reaches this branch and throws NullReferenceException from GetType instead
        // of ArgumentException.
        throw new ArgumentException("Cannot add type " + pItem.GetType().FullName + ".");
      }
    }

    /// <summary>
    /// Implements the Insert method.
    /// Inserts one of the following:
    /// 1) An instance of BaseTimePickerItem
    /// 2) A TimeSpan structure
    /// 3) A DateTime structure
    /// 4) A string - which it uses to create an instance of TimePickerTitle.
    /// </summary>
    public override void Insert(int pIndex, object pItem)
    {
      if (pItem is BaseTimePickerItem)
      {
        base.Insert(pIndex, pItem);
      }
      else if (pItem is string)
      {
        base.Insert(pIndex, new TimePickerTitle((string)pItem));
      }
      else if (pItem is TimeSpan)
      {
        base.Insert(pIndex, new TimePickerTimeValue((TimeSpan)pItem));
      }
      else if (pItem is DateTime)
      {
        base.Insert(pIndex, new TimePickerTimeValue((DateTime)pItem));
      }
      else
      {
        throw new ArgumentException("Cannot add type " + pItem.GetType().FullName + ".");
      }
    }
    #endregion
    #region AddTimes
    /// <summary>
    /// Adds TimePickerTimeValue items to the collection for each time between pStartTime and pEndTime, incrementing every pIncMinutes.
    /// It can optionally add title text above and below that range of time values. This allows you to give guidance to the user to
    /// define what a range of time values means.
    /// </summary>
    /// <param name="pStartTime">The starting time value. Must be 0:00:00 or higher.</param>
    /// <param name="pEndTime">The ending time value. Must be 0:00:00 or higher.</param>
    /// <param name="pIncMinutes">Increment in Minutes. If pIncMinutes is 0, then no time values are emitted.</param>
    /// <param name="pTitle1">Title to add above pStartTime. 
    /// If blank, a title is not added.</param>
    /// <param name="pTitle2">Title at point after pStartTime when pTitle2After is reached during enumeration. 
    /// If blank, a title is not added.</param>
    /// <param name="pTitle2After">Absolute time value that must be reached during enumeration to add pTitle2.</param>
    public virtual void AddTimes(TimeSpan pStartTime, TimeSpan pEndTime, int pIncMinutes, string pTitle1, string pTitle2, TimeSpan pTitle2After)
    {

      // Zero passes this check and yields no values; only negative increments throw.
      if (pIncMinutes < 0)
      {
        throw new ArgumentException("IncMinutes must be at least 1.");
      }
      // Times are rounded to whole seconds before enumeration, so fractions of a second are lost.
      long StartSecs = Convert.ToInt64(pStartTime.TotalSeconds);
      long EndSecs = Convert.ToInt64(pEndTime.TotalSeconds);
      if (StartSecs < 0)
      {
        throw new ArgumentException("StartTime must be 0 or higher.");
      }
      if (EndSecs < 0)
      {
        throw new ArgumentException("EndTime must be 0 or higher.");
      }

      // pTitle1 and pTitle2 must not be null, since their Length is read; pass "" to skip a title.
      if (pTitle1.Length > 0)
      {
        Add(new TimePickerTitle(pTitle1));
      }

      // Zero means no second title, so a pTitle2After of exactly 0:00:00 never adds one.
      long Title2 = 0;
      // TimeSpan.MinValue marks "no second title"; the overloads without titles pass it together
      // with empty strings.
      if (pTitle2.Length > 0 && pTitle2After != TimeSpan.MinValue)
      {
        Title2 = Convert.ToInt64(pTitle2After.TotalSeconds);
      }
      // Starts at 1 so the title can appear before the very first value when StartSecs already
      // reaches Title2.
      long lLast = 1;
      // The loop runs only while pIncMinutes > 0, so an increment of 0 adds no time values; the
      // step is pIncMinutes * 60 seconds. Example: 8:00 to 9:00 by 30 adds 8:00, 8:30 and 9:00,
      // since EndSecs is inclusive.
      for (long I = StartSecs; pIncMinutes > 0 && I <= EndSecs; I = I + (pIncMinutes * 60))
      {
        // pTitle2 is added once, just before the first time at or after pTitle2After; lLast <
        // Title2 keeps it from repeating. Example: 8:00 to 10:00 by 30 with pTitle2After 9:00 puts
        // the title between 8:30 and 9:00.
        if (Title2 != 0 && lLast < Title2 && I >= Title2)
        {
          Add(new TimePickerTitle(pTitle2));
        }

        Add(new TimePickerTimeValue(TimeSpan.FromSeconds(I)));
        lLast = I;
      }
    }
    /// <summary>
    /// Adds TimePickerTimeValue items to the collection for each time between pStartTime and pEndTime, incrementing every pIncMinutes.
    /// It will not add any titles.
    /// </summary>
    /// <param name="pStartTime">The starting time value. Must be 0:00:00 or higher.</param>
    /// <param name="pEndTime">The ending time value. Must be 0:00:00 or higher.</param>
    /// <param name="pIncMinutes">Increment in Minutes. If pIncMinutes is 0, then no time values are emitted.</param>
    public virtual void AddTimes(TimeSpan pStartTime, TimeSpan pEndTime, int pIncMinutes)
    {
      AddTimes(pStartTime, pEndTime, pIncMinutes, "", "", TimeSpan.MinValue);
    }
    /// <summary>
    /// Adds TimePickerTimeValue items to the collection for each time between pStartTime and pEndTime, incrementing every pIncMinutes.
    /// It will not add any titles.
    /// </summary>
    /// <param name="pStartTime">The starting time value. It uses only the time portion of this DateTime.</param>
    /// <param name="pEndTime">The ending time value.  It uses only the time portion of this DateTime.</param>
    /// <param name="pIncMinutes">Increment in Minutes. If pIncMinutes is 0, then no time values are emitted.</param>
    public virtual void AddTimes(DateTime pStartTime, DateTime pEndTime, int pIncMinutes)
    {
      AddTimes(pStartTime.TimeOfDay, pEndTime.TimeOfDay, pIncMinutes, "", "", TimeSpan.MinValue);
    }
    /// <summary>
    /// Adds TimePickerTimeValue items to the collection for each time between pStartTime and pEndTime, incrementing every pIncMinutes.
    /// It can optionally add title text above and below that range of time values. This allows you to give guidance to the user to
    /// define what a range of time values means.
    /// </summary>
    /// <param name="pStartTime">The starting time value. It uses only the time portion of this DateTime.</param>
    /// <param name="pEndTime">The ending time value. It uses only the time portion of this DateTime.
    /// It ignores the date portion</param>
    /// <param name="pIncMinutes">Increment in Minutes. If pIncMinutes is 0, then no time values are emitted.</param>
    /// <param name="pTitle1">Title to add above pStartTime. 
    /// If blank, a title is not added.</param>
    /// <param name="pTitle2">Title at point after pStartTime when pTitle2After is reached during enumeration. 
    /// If blank, a title is not added.</param>
    /// <param name="pTitle2After">Absolute time value that must be reached during enumeration to add pTitle2.</param>
    public virtual void AddTimes(DateTime pStartTime, DateTime pEndTime, int pIncMinutes, string pTitle1, string pTitle2, TimeSpan pTitle2After)
    {
      AddTimes(pStartTime.TimeOfDay, pEndTime.TimeOfDay, pIncMinutes, pTitle1, pTitle2, pTitle2After);
    }

    #endregion
    #region ContainsTime
    /// <summary>
    /// Returns true if the given time value is found in the TimePickerTimeValue items in this collection.
    /// </summary>
    public virtual bool ContainsTime(TimeSpan pTimeValue)
    {
      // Every item must be a BaseTimePickerItem or the foreach cast throws; Add and Insert enforce
      // this.
      foreach (BaseTimePickerItem lTemp in this)
      {
        if (lTemp is TimePickerTimeValue)
        {
          // Exact TimeSpan match, so a value that differs by a fraction of a second is not found.
          if (((TimePickerTimeValue)lTemp).TimeValue == pTimeValue)
            return true;
        }
      }
      return false;
    }
    #endregion
  }

  /// <summary>
  /// A base class which each time item in a TimePicker control must inherit from.
  /// </summary>
  public abstract class BaseTimePickerItem
  {
    protected BaseTimePickerItem()
    {
      // protected constructor so this class cannot be created without inheriting from it.
    }

    public abstract void ApplyCellProperties(TableCell pCell, TimePicker pTimePicker, Unit pColWidth);
    public abstract int GetItemID();

    #region JAvascript Generation

    /// <summary>
    /// It creates an element that can be placed in an array.
    /// </summary>
    public virtual void AddScript(TimePicker pTimePicker, ScriptBuilder pScript, bool pServerSide)
    {
      pScript.StartObject();
      pScript.RegisterValue("ID", GetItemID());

      AddPropertiesToScript(pTimePicker, pScript, pServerSide);

      pScript.EndElement();
    }
    /// <summary>
    /// Use this to add your properties to the script.
    /// ScriptBuilder already has StartObject() called.
    ///
    /// It initially provides the ID property. 
    /// It should not call EndElement() either.
    /// </summary>
    public abstract void AddPropertiesToScript(TimePicker pTimePicker, ScriptBuilder pScript, bool pServerSide);
    #endregion

  }
  /// <summary>
  /// An instance of a TimeSpan value that is shown as a text value on the TimePicker control.
  /// </summary>
  public class TimePickerTimeValue : BaseTimePickerItem
  {
    #region Constructors
    protected TimeSpan fTimeValue = TimeSpan.Zero;
    public TimePickerTimeValue()
      : base()
    {
      // for control designer support
    }
    /// <summary>
    /// Creates an instance of this with the given value.
    /// </summary>
    public TimePickerTimeValue(TimeSpan pTimeValue)
      : base()
    {
      TimeValue = pTimeValue;
    }
    public TimePickerTimeValue(DateTime pDateTime)
      : base()
    {
      TimeValue = pDateTime.TimeOfDay;
    }
    #endregion

    #region Public Properties

    /// <summary>
    /// A TimeSpan value to show on the TimePicker.
    /// It must be between 0 and 9999:59:59, although
    /// a time of day should be limited to 23:59:59.
    /// </summary>
    [Category("Data"),
      DefaultValue(typeof(TimeSpan), "0:00:00"), TypeConverter(typeof(DurationConverter)),
      Description("A TimeSpan value to show on the TimePicker. It must be between 0 and 9999:59:59, although a time of day should be limited to 23:59:59.")]
    public virtual TimeSpan TimeValue
    {
      get
      {
        return fTimeValue;
      }
      set
      {
        // Negative times are refused; the upper limit given in the description is not checked
        // here.
        if (value < TimeSpan.Zero)
          throw new ArgumentException("Cannot add a TimeSpan value below 0:00:00 to a TimePickerTimeValue class.");
        fTimeValue = value;
      }
    }
    /// <summary>
    /// This is only here because earlier versions published it with GET private. 
    /// The designer would see this, but cannot work with the return it got.
    /// It is now deprecated. SET still works.
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    [DefaultValue(typeof(TimeSpan), "0:00:00"), TypeConverter(typeof(DurationConverter)),
      Obsolete("New property name: TimeValue. This name still works for SET but not for GET.")]
    public System.TimeSpan xTimeSpan
    {
      get
      {
        // The getter always returns zero; only the setter still has an effect.
        return System.TimeSpan.Zero;
      }
      set
      {
        TimeValue = value;
      }
    }
    #endregion

    #region GetItemID
    public override int GetItemID()
    {
      return 0;
    }
    #endregion
    #region ApplyCellProperties
    public override void ApplyCellProperties(TableCell pCell, TimePicker pTimePicker, Unit pColWidth)
    {
      // The cell for the picker's current SelectedTime gets the selected CSS class.
      pCell.CssClass = (TimeValue == (pTimePicker).SelectedTime) ? pTimePicker.SelectedTimeValueCssClass : pTimePicker.TimeValueCssClass;
      pCell.Width = pColWidth;
      pCell.HorizontalAlign = HorizontalAlign.Right;

      string TimeText = GetTextForTimeCell(pTimePicker);
      pCell.HorizontalAlign = GetTimeCellHAlign();
      // Without client script, each time becomes a post-back link whose argument is its total
      // seconds.
      if (pTimePicker.CanOutputClientSideScripts())
      {
        pCell.Text = TimeText;
        if (HttpContext.Current != null)
        {
          if (pTimePicker.ClientSideCreatesHTML == ClientSideCreatesHTML.None)
          {
            MouseOverEffects.AddEventsToControl(pCell, pTimePicker, "DES_TPMouseOver");
            pCell.Attributes["onclick"] = "DES_TPClick('" + pTimePicker.ClientID + "',this.id);";
          }
        }
      }
      else
      {

        HyperLink lLink = new HyperLink();
        lLink.Text = TimeText;
        lLink.NavigateUrl = pTimePicker.Page.ClientScript.GetPostBackClientHyperlink(pTimePicker, TimeValue.TotalSeconds.ToString());
        lLink.Style["text-decoration"] = "none";

        pCell.Controls.Add(lLink);

      }
    }
    protected virtual string GetTextForTimeCell(TimePicker pTimePicker)
    {
      bool requiredTrim;
      bool expectsLeadingZero;

      if (pTimePicker.TimeFormat == TimePickerTimeFormat.Duration)
      {
        return pTimePicker.FormatAsDuration(TimeValue);
      }
      else // Time format
      {
        string lPattern = pTimePicker.PrepareTimePattern(out requiredTrim, out expectsLeadingZero);

        return pTimePicker.FormatAsTime(TimeValue, lPattern);
      }
    }

    
    protected virtual HorizontalAlign GetTimeCellHAlign()
    {
      return HorizontalAlign.Right;
    }
    #endregion
    #region JAvascript Generation
    public override void AddPropertiesToScript(TimePicker pTimePicker, ScriptBuilder pScript, bool pServerSide)
    {
      // Seconds are sent as a double, so fractional seconds are kept on the client side.
      pScript.RegisterValue("S", TimeValue.TotalSeconds);  // seconds value

      bool requiredTrim;
      bool expectsLeadingZero;

      string lText;
      if (pTimePicker.TimeFormat != TimePickerTimeFormat.Duration)
      {
        string lPattern = pTimePicker.PrepareTimePattern(out requiredTrim, out expectsLeadingZero);
        lText = pTimePicker.FormatAsTime(TimeValue, lPattern);
      }
      else
      {
        lText = pTimePicker.FormatAsDuration(TimeValue);
      }

      pScript.RegisterValue("T", lText);
    }
    #endregion
    [EditorBrowsable(EditorBrowsableState.Never),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public virtual String Name
    {
      get
      {
        string TimeText = "Time: ";
        TimeText = TimeText + TimeValue.Hours.ToString() + ":";
        // Pads minutes to two digits, e.g. 9:05; hours are not padded and days are left out.
        if (TimeValue.Minutes < 10)
          TimeText = TimeText + "0";
        TimeText = TimeText + TimeValue.Minutes.ToString();
        return TimeText;
      }
    }

  }
}
