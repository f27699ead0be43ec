using System;
using GarlaNia.DES;
using System.Web;       // HttpContext, HttpRequest
using System.Web.UI;    // Control, HtmlTextWriter, ...
using System.Drawing;
using System.Drawing.Design;    // UITytpeEditor
using System.ComponentModel;    //TypeConverter

namespace GarlaNia.DES
{
  /// <summary>
  /// Renders a client/server calendar whose date selection is placed
  /// into a text box.
  /// <para>
  /// Going Beyond the Demo Framework Edition: Please see readme.htm in the root directory to
  /// learn which features and resources are enabled in the Full Framework Edition.
  /// </para>
  /// </summary>
  [ParseChildren(false)]
  [PersistChildren(false)]
  [Editor(typeof(ExpandedPropertiesEditorTypeEditor), typeof(System.ComponentModel.ComponentEditor))]
  [
  CategoryOrder("Control ID|Toggle Control|Popup Panel|Popup Behavior|Behavior|Appearance|Data")
  ]
  
	[Designer (typeof(PopupCalendarDesigner))]
  [ToolboxData("<{0}:PopupCalendar runat=\"server\"></{0}:PopupCalendar>")]
	[ToolboxBitmap(typeof(BasePopupCalendar),"DateAndTime.PopupCalendar.bmp")]
	[ControlBuilder(typeof(GarlaNia.DES.PopupCalendarControlBuilder))]
  abstract public class BasePopupCalendar : BasePopupToggle, IExpandedPropertiesEditor
  {
    #region Declarations and Constructor

    /// <summary>
    /// Determines if the popup closes when the selection is changed by a user
    /// </summary>
    protected SelectionChangeCloses fSelectionChangeCloses = SelectionChangeCloses.NoApplyCmd;

    /// <summary>
    /// Constructs the PopupCalendar and initializes it for the DES demo cycle.
    /// It only initializes the CssClass property. Use the CssClass property
    /// to adjust colors.
    /// </summary>
		public BasePopupCalendar() : base()
    {
      // Setting this through the override means designers see it matching DefaultValue, so it is
      // not written into page markup.
      CssClass = "DES_CalPopup";  // already done in Calendar.css
    }

    #endregion Declarations and Constructor


    #region Properties


    /// <summary>
    /// Specifies the Calendar CSS class. INHERITED from BasePopupToggle.
    /// </summary>
    /// <returns></returns>
		[DefaultValue("DES_CalPopup")]
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
		[Category("Toggle Control")]
		[Description("The Cascading Style Sheet for the toggle control. It does not affect the Calendar. The default \"DES_CalPopup\" is in Calendar.css.")]
		public override string CssClass
		{
			get
			{
				return base.CssClass;
			}
			set
			{
				base.CssClass = value;
			}
		}

#region Calendar

    /// <summary>
    /// Access to the Calendar control, so customers can define properties in
    /// ASP.NET Declarative Syntax.
    /// <para>
    /// MULTI-SELECT LIST Support: You can use this property in Visual Studio to set up
    /// the Calendar in a way that it will appear correctly when the toggle opens. However,
    /// that nested control will not being served to the users browser. You may use the
    /// properties and methods of the Calendar, but aware that the UniqueID of the Calendar
    /// control is not the correct ID used in server-side events that the browser passes back:
    /// it's UniqueID will be the UniqueID of this PopupCalendar control.
    /// </para>
    /// <para>If you create the Calendar in ASP.NET Declarative Syntax, be sure NOT to
    /// associate it with the server-side onselectionchanged to transfer the date. The one
    /// defined as part of this control will work, but the one defined as a custom one
    /// will cause the Date Value Filter to end up empty.</para>
    /// </summary>
    /// <returns></returns>
		[Category("Popup Panel")]
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Editor(typeof(ExpandedPropertiesEditorTypeEditor), typeof(UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(PropertyGridTypeConverter))]
		[MergableProperty(false)]
		[Description("Set the properties of the Calendar control.")]
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 0)]
		virtual public Calendar Calendar
		{
			get
			{
				EnsureChildControls();
				// The popup panel is created in EnsureChildControls. The cast holds because
				// InstallPopupPanel and AddParsedSubObject only ever install a Calendar here.
				return (Calendar) PopupPanel;
			}
		}
		/// <exclude/>
		[Obsolete("New property name: Calendar. This name still works except in ASP.NET Declarative Syntax.")]		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Calendar xCalendar
		{
			get { return Calendar; }
		}
#endregion

#region Appearance

    /// <summary>
    /// Determines when an Selected event closes the popup.
    /// </summary>
    /// <returns></returns>
    [DefaultValue(SelectionChangeCloses.NoApplyCmd)]
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 50)]
    [Category("Behavior")]
    [Description("Determines if the popup closes when the selection is changed by a user.")]
    public SelectionChangeCloses SelectionChangeCloses
    {
      get
      {
        return fSelectionChangeCloses;
      }
      set
      {
        fSelectionChangeCloses = value;
      }
    }

    /// <exclude/>
		[Browsable(false)]
		[Obsolete("New property name: SelectionChangeCloses. This name still works for SET but not for GET.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DefaultValue(SelectionChangeCloses.NoApplyCmd)]
		public SelectionChangeCloses xSelectionChangeCloses
    {
			// The getter always returns NoApplyCmd, whatever was set. Read the current value from
			// SelectionChangeCloses instead.
			get { return SelectionChangeCloses.NoApplyCmd; }
      set
      {
        SelectionChangeCloses = value;
      }
    }

    /// <exclude/>
		[Obsolete("This property is ignored. Replaced by the GarlaNia.DES.Globals.Page.PageIsLoadingMsg property. ")]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DefaultValue("")]
		public string xTooEarlyMsg { 
			// Always returns empty and drops whatever is set, so old markup still parses.
			get { return ""; }
      set
      {
      }
		}
#endregion //Appearance



    /// <exclude/>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool EnableViewState
	  {
		  get { return base.EnableViewState; }
		  set { base.EnableViewState = value; }
	  }
    #endregion  //Properties

#region Methods

    /// <summary>
    /// Load the PopupPanel with the popup calendar object
    /// </summary>
    /// <param name="pObject"></param>
    protected override void AddParsedSubObject(Object pObject)
    {
      // Whitespace and literal text between the tags are dropped, so they never reach the base
      // class as children.
      if (pObject is System.Web.UI.LiteralControl )
        return;
      if (pObject is GarlaNia.DES.NestedCalendar)
      {
        // Only the first parsed NestedCalendar becomes the panel, yet the ID is set on the current
        // panel every time. Its ID is this control's ID plus "_PN", so the ID must be set before
        // children are parsed.
        if (fPopupPanel == null)
          PopupPanel = (GarlaNia.DES.NestedCalendar) pObject;
        ((System.Web.UI.Control) PopupPanel).ID = this.ID + "_PN";
      }
      else
        base.AddParsedSubObject(pObject);
    }

    /// <summary>
    /// Before rendering, make sure the configuration is valid.
    /// Provide the script to initialize the popup.
    /// </summary>
    /// <param name="e">Standard PreRender parameter. This control ignores it</param>
    protected override void OnPreRender(System.EventArgs e)
    {
      // Script wiring is skipped in the designer, where no client page runs.
      if (! fInDesignModeB)
      {
        Calendar lCalendar = Calendar;
        string lInitScript = GetTransferDataToCalendarFunction();
        // The popup script is chained so vResult is only updated when the earlier script left it
        // true; DES_CALIsInited then decides it from the calendar's client ID.
        if (lInitScript.Length > 0)
          OnPopup = lInitScript + " if (vResult) {vResult = DES_CALIsInited('" + lCalendar.ClientID + "');};" ;
        // Appended with +=, so the transfer runs after any selection script already on the
        // calendar. A second PreRender would add it twice.
        lCalendar.OnSelectionChangedScript += GetTransferDataToOtherControlFunction();
      }
      base.OnPreRender(e);
    }


    /// <summary>
    /// In the demo framework, it requires the DateAndTime module.
    /// </summary>
    protected internal override void CheckModuleLicense()
    {
      // Refuses to run unless the page licenses the DateAndTime module.
      fDESPage.RequiresDateAndTimeControls();
    }

    /// <summary>
    /// Returns the script that runs when the popup opens.
    /// </summary>
    /// <returns>the script that will arrange for the calendar to be filled in with the right month.</returns>
    protected virtual string GetTransferDataToCalendarFunction()
    {
      // In this case, the transfer is causing the calendar to fill in for the switched month.
      return OnPopup + "DES_CALFillInMonth('" + Calendar.ClientID + "',true);";
    }

    /// <summary>
    /// Allows child classes to write the script that transfers data from the toggle to the
    /// rest of the popup panel when the calendar's selection changes.
    /// </summary>
    /// <returns>empty string if no transfer is necessary</returns>
    protected virtual string GetTransferDataToOtherControlFunction()
    {
      return "";
    }

    /// <summary>
    /// Override to create the proper popup panel that includes script.
    /// </summary>
    /// <returns></returns>
    override protected IBasePopupPanel InstallPopupPanel()
    {
	    // Reuses a calendar already set up, for example one parsed from markup, instead of
	    // replacing it.
	    if (Calendar != null)
		    return Calendar;
	    
      return new NestedCalendar();
    }

#endregion

		public virtual ExpandedPropertiesEditorForm.ControlDescription GetExpandedPropertiesDescription()
		{
			ExpandedPropertiesEditorForm.ControlDescription lDescription = new ExpandedPropertiesEditorForm.ControlDescription("PopupCalendar","PopupCalendar_Icon");
			lDescription.AddChildProperty("Calendar",Calendar);
			return lDescription;
		}
  }



  /// <summary>
  /// Adds the SelectedDate property and hidden field to BasePopupCalendar
  /// </summary>
  [ParseChildren(ChildrenAsProperties = true)]
  public class PopupCalendar : BasePopupCalendar
  {
    #region Constructor
    /// <summary>
    /// Constructs the PopupCalendar.
    /// </summary>
		public PopupCalendar() : base()
    {
    }

    #endregion Constructor

    #region Properties

    /// <summary>
    /// This is the date selection represented as a DateTime value.
    /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("Data")]
		[DefaultValue(typeof(DateTime),"")]
		[Browsable(false)]
		[Bindable(true)]
		virtual public DateTime SelectedDate
		{
			get
			{
        // Reads the hidden field lazily, once. After that the cached value wins, including one set
        // from code before the postback value was read.
        if ( ! fSelectedDateSet )
        {
          ConvertFromHiddenField();
          fSelectedDateSet = true;
        }
				return fSelectedDate;
			}
			set
			{
        // Makes sure child controls exist before the date is stored, so the popup panel is in
        // place when rendering reads it.
        EnsureChildControls();
				fSelectedDate = value;
        fSelectedDateSet = true;
			}
		}

    internal bool fSelectedDateSet = false;
    #endregion Properties

    #region Methods

    /// <summary>
    /// Creates the calendar used as the popup panel. Its script is shared
    /// with all other PopupCalendar controls.
    /// </summary>
    /// <returns></returns>
    override protected IBasePopupPanel InstallPopupPanel()
    {
	    if (Calendar != null)
		    return Calendar;
      
	    Calendar lCalendar = new NestedCalendarForPopupCalendar();
      // By turning this on, the script for the Calendar control will share
      // the same code object of all other calendar controls. This prevents
      // any of them from rendering.
      lCalendar.SetSharedOwnerName("PopupCal");
      return lCalendar;
    }

    /// <summary>
    /// INHERITED FROM BasePopupCalendar
    /// </summary>
    /// <returns>the script that will toggle the Calendar's visibility and will transfer
    /// the existing data in the hidden field to the calendar.</returns>
    public override string GetOnClickScript()
    {
      fDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.CalendarCmds);
      // Points at the shared calendar's client ID, not this control's own Calendar, because only
      // the shared one reaches the browser.
      BasePopupPanel lCalClient = BasePopupPanel.GetSharedControl(Calendar);
      return "DES_TglToCal('" + ClientID + "', '" + lCalClient.ClientID + "');" ;
    }

    /// <summary>
    /// INHERITED FROM BasePopupCalendar
    /// </summary>
    /// <returns>the script that will transer the month/year of the calendar so it forward
    /// data correctly</returns>
    protected override string GetTransferDataToOtherControlFunction()
    {
      BasePopupPanel lCalClient = BasePopupPanel.GetSharedControl(Calendar);
      // The value 1 is passed to DES_TglFromCal as given. The null first argument lets the script
      // work out the target toggle.
      return "DES_TglFromCal(null,'" + lCalClient.ClientID + "',1);";
    }

		protected DateTime fSelectedDate = DateTime.MinValue;          // the selected date
    override protected bool NeedsHiddenFields
    {
	    get
	    {
		    return true;
	    }
    }

    override protected string CreateHiddenFieldValue()
    {
	    // MinValue means no date and is stored as empty, which ConvertFromHiddenField turns back
	    // into MinValue.
	    if (SelectedDate == DateTime.MinValue)
		    return "";
	    
	    // Month and day have no padding, so 5 March 2024 becomes "2024|3|5". The parse format must
	    // stay the same.
	    return SelectedDate.ToString("yyyy|M|d");
    }

    /// <summary>
    /// This function expects to find the hidden field populated. This is performed by the
    /// control itself when it retrieves its ViewState. 
    /// <para>
    /// If it's not set to a date but set to empty string, it sets it to MinValue.
    /// This property is always restored before there was a chance for the
    /// server side events to occur that relies on this property.
    /// </para>
    /// </summary>
    /// <exception cref="System.Exception">The user has illegally modified the _Value field in the PopupControl Toggle button that was passed back to the server.</exception>
    protected void ConvertFromHiddenField()
    {
        string lString = GetHiddenFieldValue();
        // A null field, meaning no value was posted, leaves the date at MinValue, and the getter
        // then marks it set.
        if (lString != null)
        {
          if (lString.Length == 0)
            SelectedDate = DateTime.MinValue;
          else
          {
            // now convert it from our format into a DateOnly
            try
            {
              string lFormat = "yyyy|M|d";
              // Must use the same "yyyy|M|d" pattern as CreateHiddenFieldValue. Any other text
              // fails ParseExact and is reported as tampering.
              SelectedDate = DateTime.ParseExact(lString, lFormat, Globals.Page.CultureInfo);
            }
            catch (Exception e)
            {
              throw new Exception("The user has illegally modified the _Value field in the PopupControl Toggle button that was passed back to the server.", e);
            }
          }
        }
    }
    #endregion
  }



  /// <summary>
  /// <b>Internal</b> control that supports PopupCalendar and PopupCalendarNested 
  /// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[ToolboxItem(false)]
  public class NestedPopupCalendar : BasePopupCalendar
  {
    #region Constructor
    /// <summary>
    /// For internal use only.
    /// </summary>
		public NestedPopupCalendar() : base()
    {
    }

    #endregion Constructor
    #region Properties

    /// <exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override string ID
		{
			get	{return base.ID;}
			set	{base.ID = value;}
    }

#endregion Properties

  }
}
