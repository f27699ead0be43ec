using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Resources;
using System.Drawing.Design;
using System.Drawing.Imaging;

namespace GarlaNia.DES
{
    /// <summary>
    /// The editor form for MonthYearPicker needs to use a special MonthYearPickerTypeEditor that
    /// operates on a PopupMonthYearPicker object passed to it rather than on 
    /// a MonthYearPicker control.
    /// </summary>
    public class MonthYearPickerImagePickerTypeEditor : ImagePickerTypeEditor
    {
        /// <summary>
        /// Called from the IproperyTypeEditor.EditValue and calls the method on the designer.
        /// </summary>
        /// <param name="pControl">That MonthYearPicker control</param>
        public override void ShowComponentEditor(object pControl)
        {
            // A popup picker supplies its embedded MonthYearPicker. Any other value is cast
            // directly, so anything other than a MonthYearPicker throws InvalidCastException.
            BasePopupMonthYearPicker vPopup = pControl as BasePopupMonthYearPicker;
            MonthYearPickerDesigner.EditNavButtons(vPopup != null ? vPopup.MonthYearPicker : (MonthYearPicker) pControl);
        }
    }

    /// <summary>
    /// The PopupMonthYearPicker Web control is a Month Year Picker with the built in ability to open
    /// a panel showing the MonthYearPicker control below it and set the value of a textbox with 
    /// the selected Date when the user selects one.
    /// 
    /// This class works with Visual Studio .NET + so that you can customize it in 
    /// the Properties window. In a limited fashion, it also works with VS.NET 2002/2003.
    /// 
    /// The differences in 2002 + is:
    /// You must use the HTML view to configure it rather than the design properties window.
    /// The popup part is not visible in the design window - you cannot set it's properties
    /// Toolbox bitmap is not available
    /// The Toggle button can only be an image.
    /// If you set properties on the PopupPanel, you must do it in code.
    /// 
    /// Any differences for VS.NET 2005 + are listed at the bottom of .WebControls.NET_2x.txt.
    /// </summary>
    [CategoryOrder("Control ID|Toggle Control|Popup Panel|Popup Behavior|Behavior|Appearance|Data")]
    [ToolboxData("<{0}:PopupMonthYearPicker runat=\"server\"></{0}:PopupMonthYearPicker>")]
    [ParseChildren(true)]
    [Editor(typeof(ExpandedPropertiesEditorTypeEditor), typeof(System.ComponentModel.ComponentEditor))]
    [ControlBuilder(typeof(PopupMonthYearPickerControlBuilder))]
    [ToolboxBitmap(typeof(BasePopupMonthYearPicker), "DateAndTime.PopupMonthYearPicker.bmp")]
    [Designer(typeof(MonthYearPickerDesigner))]
    [PersistChildren(false)]
    public abstract class BasePopupMonthYearPicker : BasePopupToggle, IExpandedPropertiesEditor
    {
        /// <summary>
        /// Returns [the MonthYearPicker]
        /// The embedded MonthYearPicker control.
        /// New name: MonthYearPicker
        /// </summary>
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(ExpandedPropertiesEditorTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(PropertyGridTypeConverter))]
        [MergableProperty(false)]
        [Description("The MonthYearPicker control.")]
        [Category("Popup Panel")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 0)]
        public MonthYearPicker MonthYearPicker
        {
            get
            {
                EnsureChildControls();
                // The popup panel is always treated as a MonthYearPicker. EnsureChildControls runs
                // first so the panel exists before it is read.
                return (MonthYearPicker) PopupPanel;
            }

            
        }

        /// <summary>
        /// Old name of the MonthYearPicker property.
        /// </summary>
        [Obsolete("New property name: MonthYearPicker. This name still works except in ASP.NET Declarative Syntax.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public MonthYearPicker xMonthYearPicker
        {
            get
            {
                return MonthYearPicker;
            }
        }

        /// <summary>
        /// For this control, ToggleType can only be "Image".
        /// </summary>
        [Category("Toggle Control")]
        [DefaultValue(ToggleType.Image)]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0)]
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

        /// <summary>
        /// When DisplayMode is "Image", this specifies the URL to the image to use.
        /// New default: {APPEARANCE}/Shared/SmallDownArrow.GIF
        /// </summary>
        [Category("Toggle Control")]
        [DefaultValue("{APPEARANCE}/Shared/SmallDownArrow.GIF")]
        [Description("A Url to an image for the toggle button.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 60)]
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

        /// <summary>
        /// Assigns attributes to style the toggle button.
        /// New default: DES_MYPPopup
        /// </summary>
        [Category("Toggle Control")]
        [DefaultValue("DES_MYPPopup")]
        [Description("The Cascading Style Sheet for the toggle button. It supplies the background, borders, and fonts. The default \"DES_MYPPopup\" is in MonthYearPicker.css.")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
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

        /// <summary>
        /// Hidden from the Properties window and not serialized by the designer.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool EnableViewState
        {
            get
            {
                return base.EnableViewState;
            }
            set
            {
                base.EnableViewState = value;
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public BasePopupMonthYearPicker()
            : base()
        {
            // Might be overridden:
            CssClass = "DES_MYPPopup";
            ToggleImageUrl = "{APPEARANCE}/Shared/SmallDownArrow.GIF";
            // The toggle for this control is always an image, whatever the base default is.
            ToggleType = ToggleType.Image;
        }

        #region internal-fn and override-fn

        /// <summary>
        /// Intercept the parsing process to stream the XML output to the
        /// internal MonthYearPicker.
        /// </summary>
        /// <param name="o"></param>
        protected override void AddParsedSubObject(object o)
        {
            System.Web.UI.LiteralControl literal = o as System.Web.UI.LiteralControl;
            if (literal != null)
                return;

            if (o is MonthYearPicker)
            {
                // Only the first parsed MonthYearPicker becomes the popup panel, and any others
                // are dropped. Literal text between tags is discarded above.
                if (fPopupPanel == null)
                    PopupPanel = (MonthYearPicker)o;
                return;
            }

            base.AddParsedSubObject(o);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            if (!fInDesignModeB)
            {
                MonthYearPicker piMyp = MonthYearPicker;
                // The FewYears layout needs a different horizontal offset for each column count.
                // The offset is adjusted only while it still holds 15, so a value set explicitly
                // is kept. A count of 5, or one not listed, leaves it unchanged.
                if (HttpContext.Current != null && piMyp.Format == MonthYearPickerFormat.FewYears)
                {
                    if (HorizPositionOffset == 15)
                    {
                        switch (piMyp.NumColumns)
                        {
                            case 5:
                                break;
                            case 3:
                                HorizPositionOffset = 5;
                                break;
                            case 4:
                                HorizPositionOffset = 15;
                                break;
                            case 6:
                                HorizPositionOffset = 37;
                                break;
                            case 12:
                                HorizPositionOffset = 100;
                                break;

                        }
                    }
                    // A width of 115 is replaced with 80 pixels for the FewYears layout. Only
                    // Width.Value is checked, not the unit.
                    if (piMyp.Width.Value == 115)
                        piMyp.Width = new System.Web.UI.WebControls.Unit(80, UnitType.Pixel);
                }

            }
        }

        /// <summary>
        /// The value of PopupPanel's property if Panel is null.
        /// </summary>
        /// <returns></returns>
        protected override IBasePopupPanel InstallPopupPanel()
        {
            if (MonthYearPicker != null)
            {
                return MonthYearPicker;
            }
            else
            {
                // This is used only when no MonthYearPicker panel exists yet. Subclasses may
                // supply a different panel type.
                return new NestedMonthYearPicker();
            }
        }

        internal protected override void CheckModuleLicense()
        {
            fDESPage.RequiresDateAndTimeControls();
        }
        #endregion


        #region IExpandedPropertiesEditor Implementation

        /// <summary>
        /// Part of the IexpandedPropertiesEditor interface that tells the designer 
        /// about the control and its parts.
        /// </summary>
        /// <remarks>The IExpandedPropertiesEditor also tells the control to double click and open
        /// the dialog and which child objects can be cut/paste into other controls.</remarks>
        /// <returns></returns>
        public virtual ExpandedPropertiesEditorForm.ControlDescription GetExpandedPropertiesDescription()
        {
            ExpandedPropertiesEditorForm.ControlDescription oInfo;
            oInfo = new ExpandedPropertiesEditorForm.ControlDescription("PopupMonthYearPicker",
                                                        "PopupMonthYearPicker_Icon");

            oInfo.AddChildProperty("MonthYearPicker", MonthYearPicker);
            
            return oInfo;
        }

        #endregion
    }

    /// <summary>
    /// The PopupMonthYearPicker Web control is a Month Year Picker with the built in ability to open
    /// a panel showing the MonthYearPicker control below it and set the value of a textbox with 
    /// the selected Date when the user selects one.
    /// 
    /// This class works with Visual Studio .NET + so that you can customize it in 
    /// the Properties window. In a limited fashion, it also works with VS.NET 2002/2003.
    /// 
    /// The differences in 2002 + is:
    /// You must use the HTML view to configure it rather than the design properties window.
    /// The popup part is not visible in the design window - you cannot set it's properties
    /// Toolbox bitmap is not available
    /// The Toggle button can only be an image.
    /// If you set properties on the PopupPanel, you must do it in code.
    /// 
    /// Any differences for VS.NET 2005 + are listed at the bottom of .WebControls.NET_2x.txt.
    /// </summary>
    public class PopupMonthYearPicker : BasePopupMonthYearPicker
    {
        #region fields (PopupMonthYearPicker)

        /// <summary>
        /// Temporary variable to store the Date value between posts and between data binding events 
        /// and public class methods.
        /// </summary>
        protected short fMonth;
        /// <summary>
        /// Set up a field for the property accessors below. 
        /// </summary>
        protected short fYear;

        /// <summary>
        /// Used to ensure ConvertFromHiddenValue() is only called once and only to read
        /// viewstate before it may be overwritten in pre-render.
        /// </summary>
        internal bool fSelectedMYSet = false;

        #endregion


        public PopupMonthYearPicker() : base() { }

        #region SelectedDate Property (PopupMonthYearPicker)
       
        /// <summary>
        /// The selected month as a short.  Zero if none is selected.
        /// </summary>
        [Category("Data")]
        [Browsable(false)]
        [DefaultValue(typeof(Int16), "0")]
        [Description("The value for the selected month. 0 for no selection.")]
        [MergableProperty(false)]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Int16 Month {
            get
            {
                EnsureChildControls();
                // The first read pulls the value from the hidden field posted back. After that the
                // cached fMonth is used, so a value set in code is not overwritten by the posted
                // one.
                if (!fSelectedMYSet)
                {
                    ConvertFromHiddenField();
                    fSelectedMYSet = true;
                }
                return fMonth;
            }
            set
            {
                EnsureChildControls();
                // Setting a value marks the selection as known, so a later get does not reload it
                // from the hidden field.
                fMonth = value;
                fSelectedMYSet = true;
            }
        }

        /// <summary>
        /// The selected year as a short.  Zero if none is selected.
        /// </summary>
        [Category("Data")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(typeof(Int16), "0")]
        [Description("The value for the selected Year. 0 for no selection.")]
        [MergableProperty(false)]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
        public virtual Int16 Year
        {
            get
            {
                EnsureChildControls();
                // See the comments with the declaration of fSelectedMYSet to learn 
                // why this is necessary
                if (!fSelectedMYSet)
                {
                    ConvertFromHiddenField();
                    fSelectedMYSet = true;
                }
                return fYear;
            }
            set
            {
                EnsureChildControls();
                fYear = value;
                fSelectedMYSet = true;
            }
        }

        #endregion

        #region CreateHiddenFieldValue() (PopupMonthYearPicker)

        /// <summary>
        /// Overrides so it returns True, because we need to store a value.
        /// </summary>
        protected override bool NeedsHiddenFields
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Using the Month and Year properties, it determines what to packJe
        /// into fHidden to store the value between posts.
        /// </summary>
        protected override string CreateHiddenFieldValue()
        {
            // The hidden field is empty unless both parts are set, so a month without a year, or a
            // year without a month, is not persisted between posts.
            if (Month == 0 || Year == 0)
            {
                return "";
            }
            else
            {
                // The year comes first, for example year 2010 and month 3 are stored as "2010|3".
                // ConvertFromHiddenField depends on this order.
                return Year.ToString() + "|" + Month.ToString();
            }
        }


        #endregion

        #region ConvertFromHiddenField() (PopupMonthYearPicker)
        /// <summary>
        /// Using the value in the one of the fHidden fields, it generates a date
        /// and assigns fMonth and fYear.
        /// </summary>
        protected void ConvertFromHiddenField()
        {
            string sValue;

            // A null value means there is nothing to read, so fMonth and fYear keep their current
            // values. An empty string clears both to zero.
            sValue = GetHiddenFieldValue();
            // The string contains the year and month, separated by "|".
            if (sValue != null)
            {
                if (sValue.Length == 0)
                {
                    // These property setters also set fSelectedMYSet, which stops the getters from
                    // calling back into this method.
                    Month = 0;
                    Year = 0;
                }
                else
                {
                    try
                    {
                        string[] sParts = sValue.Split('|');
                        // Anything other than exactly two parts means the posted value was
                        // altered. Non-numeric or out-of-range parts throw from Convert.ToInt16,
                        // and they are rewrapped below with the same message.
                        if (sParts.Length != 2)
                            throw new Exception("The user has illegally modified the _Value field in the PopupControl Toggle button that was passed back to the server.");
                        Year = Convert.ToInt16(sParts[0]);
                        Month = Convert.ToInt16(sParts[1]);
                    }
                    catch (Exception e)
                    {
                        throw new Exception("The user has illegally modified the _Value field in the PopupControl Toggle button that was passed back to the server.", e);
                    }
                }
            }

        }

        #endregion

        #region Overrides

        /// <summary>
        /// On pre render the Value must be set from the selected date
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            if (!fInDesignModeB)
            {
                MonthYearPicker piMyp = MonthYearPicker;

                // when select the date, set the value. When using the DateTimeTextbox version 
                // TextboxId will be NONE..
                string sScript = (MonthYearPicker.Format == MonthYearPickerFormat.FewYears
                                        ? "DES_TglFromFYP" : "DES_TglFromMYP");
                piMyp.OnSelectionChangedScript = piMyp.OnSelectionChangedScript +
                    sScript + "(null, '" + piMyp.ClientID + "',1);";

            }

            // The base pre-render runs after the script is appended, so the base logic, including
            // BasePopupMonthYearPicker's offset adjustments, sees the extended script.
            base.OnPreRender(e);
        }


        /// <summary>
        /// Returns the JavaScript used to open the Popup Panel as an image.
        /// </summary>
        /// <returns></returns>
        public override string GetOnClickScript()
        {
            // The panel's client ID comes from the shared control for this picker and is passed to
            // the client so it can open that panel.
            BasePopupPanel oPanel = BasePopupPanel.GetSharedControl(MonthYearPicker);
            string sScript;

            sScript = (MonthYearPicker.Format == MonthYearPickerFormat.FewYears
                                    ? "DES_TglToFYP" : "DES_TglToMYP");
            // For example, the generated call is "DES_TglToMYP('toggleId', 'panelId');".
            return sScript + "('" + ClientID + "', '" + oPanel.ClientID + "');";
        }

        /// <summary>
        /// The value of PopupPanel's property if Panel is null.
        /// </summary>
        /// <returns></returns>
        protected override IBasePopupPanel InstallPopupPanel()
        {
            if (MonthYearPicker != null)
            {
                return MonthYearPicker;
            }
            else
            {
                MonthYearPicker newPanel = new MonthYearPickerForPopupMonthYearPicker();
                // The owner name is what groups these pickers with others of the same kind.
                newPanel.SetSharedOwnerName("PopupMYP");
                return newPanel;
            }
        }
        
        #endregion
    }


    /// <summary>
    /// NestedMonthYearPicker is used by BasePopupMonthYearPicker when PopupPanel is null.
    /// It disables those features not applicable to BasePopupMonthYearPicker.
    /// 
    /// These are:
    /// ID
    /// Visible
    /// SharedGroup
    /// </summary>
    [CategoryOrder("Control ID|Appearance|Data|Header|Month Selection Table|Year Selection Table|ManyYears Footer|FewYears Appearance|FewYears Body|FewYears Footer|Editing|Behavior|Shared Control|Accessibility")]
    [ToolboxItem(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [ParseChildren(ChildrenAsProperties=true)]
    [PersistChildren(false)]
    public class NestedMonthYearPicker : MonthYearPicker
    {

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
                base.ID = value;
            }
        }

        /// <summary>
        /// Returns true or false to render this control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)] 
        [EditorBrowsable(EditorBrowsableState.Never)]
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

        #region (fields) SharedGroup
        /// <summary>
        /// Flags it to enable the SharedGroup functionality, applicable only
        /// to PopupMonthYearPicker.
        /// </summary>
        internal bool fEnableSharedGroup = true;
        #endregion

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 90)]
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

        protected override bool EnableSharedGroup
        {
            get
            {
                // This flag is true unless internal code clears it. It turns SharedGroup support
                // on or off for this nested picker.
                return fEnableSharedGroup;
            }
        }

    } // NestedMonthYearPicker 


    /// <summary>
    /// MonthYearPickerForPopupMonthYearPicker is an internal embedded MonthYearPicker object
    /// for PopupMonthYearPicker.  Its only job is to read/write the value for the month and year
    /// directly from/to the PopupMonthYearPicker so both PopupMonthYearPicker and the MonthYearPicker
    /// agree.
    /// </summary>
    public class MonthYearPickerForPopupMonthYearPicker : NestedMonthYearPicker
    {
        #region fields(MonthYearPickerForPopupMonthYearPickerCalendar)
        private short fSavedMonth;
        private short fSavedYear;
        #endregion

        #region public override (MonthYearPickerForPopupMonthYearPickerCalendar)

        /// <summary>
        /// Overrides the base class to link its value to the Month property 
        /// on the parent PopupMonthYearPicker.
        /// </summary>
        public override short Month
        {
            get
            {
                // Without an HTTP context, as in the designer, the parent is not consulted and the
                // local field is returned.
                if (HttpContext.Current == null)
                    return fMonth;
 
                // The parent PopupMonthYearPicker owns the selection, and this picker only mirrors
                // it. The cast assumes the parent is always a PopupMonthYearPicker.
                fMonth = ((PopupMonthYearPicker)this.Parent).Month;

                return fMonth;

            }
            set
            {
                ((PopupMonthYearPicker)this.Parent).Month = value;
                fMonth = value;

            }
        }

		/// <summary>
		/// Overrides the base class to link its value to the Year property 
		/// on the parent PopupMonthYearPicker.
		/// </summary>
        public override short Year
		{
			get
			{
                if (HttpContext.Current == null)
                    return fYear;
 
				fYear = ((PopupMonthYearPicker) this.Parent).Year;

                return fYear;
			}
			set
			{
				((PopupMonthYearPicker) this.Parent).Year = value;
                fYear = value;
			}
		}

        #endregion


        #region Overriden Methods
        /// <summary>
        /// After loading the ViewState, copy the month and year to the fSavedXXX variables
        /// and tell the parent to read its selection again.
        /// </summary>
        /// <param name="pSavedState"></param>
        protected override void LoadViewState(Object pSavedState)
        {
            if (pSavedState != null)
            {
                base.LoadViewState(pSavedState);
                // These hold the month and year as they stood in view state before this post, so
                // GetSelectionOnPostBack can detect a change.
                fSavedMonth = fMonth;
                fSavedYear = fYear;
                ((PopupMonthYearPicker)this.Parent).fSelectedMYSet = false;
            }
        }

        /// <summary>
        /// Don't let base class do this because we handle this within.
        /// 
        /// If the month or year value has been changed, raise the SelectedDateChanged event.
        /// </summary>
        protected override void GetSelectionOnPostBack()
        {
            // Reading Month and Year here goes through the parent, so the values compared are the
            // posted selection. SelectedDateChanged fires when either part differs from the value
            // held in view state.
            if (Month!=fSavedMonth || Year!=fSavedYear)
                OnSelectedDateChanged();
        }

        /// <summary>
        /// This object does not need to load its data to see if its selection changed.
        /// So its LoadData(), when called by LoadDataRecursive, should not bother saving
        /// ViewState or start logical rendering.
        /// </summary>
        /// <returns></returns>
        protected override bool LoadDataMustBeVisible()
        {
            // The selection comes from the parent, not from this control's own data, so the
            // control need not be visible to load it.
            return false;
        }


        #endregion

    } // MonthYearPickerForPopupMonthYearPicker

    /// <summary>
    /// PopupMonthYearPickerForCalendar is an internal object, for BaseCalendar, that uses
    /// MonthYearPicker internally.
    /// </summary>
    [ToolboxItem(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class PopupMonthYearPickerForCalendar : BasePopupMonthYearPicker
    {


        ////////////////////////////////////////////////////
        // Code To Install It When fPopupPanel is Null
        ////////////////////////////////////////////////////

        public PopupMonthYearPickerForCalendar(BaseCalendar pOwner) : base()
        {
            fOwner = pOwner;
            // The calendar version starts with an offset of 15, which is the value the base
            // pre-render treats as unchanged when it adjusts the offset for FewYears.
            HorizPositionOffset = 15;
        }
        public PopupMonthYearPickerForCalendar() : base()
        {
            HorizPositionOffset = 15;
        }

        #region fields (PopupMonthYearPickerForCalendar)

        /// <summary>
        /// The control creating this object.  
        /// </summary>
        public BaseCalendar fOwner;


        /// <summary>
        /// Determines if properties related to the Next Month and Prev Month command buttons on Calendar
        /// will overwrite the Next Years and Prev Years command buttons on MonthYearPicker.  
        /// </summary>
        protected bool fCopyMoveYearCommands = true;
        #endregion

        #region public properties (PopupMonthYearPickerForCalendar)

        [NotifyParentProperty(true)]
        [Category("Behavior")]
        [DefaultValue(true)]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 400)]
        [Description("Determines if properties related to the Next Month and Prev Month command buttons on Calendar will overwrite the Next Years and Prev Years command buttons on MonthYearPicker.")]
        public bool CopyMoveYearCommands
        {
            get
            {
                return fCopyMoveYearCommands;
            }
            set
            {
                fCopyMoveYearCommands = value;
            }
        }

        [Browsable(false)]
        [DefaultValue(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("New property name: CopyMoveYearCommands. This name still works for SET but not for GET.")]
        public bool xCopyMoveYearCommandsB
        {
            set
            {
                CopyMoveYearCommands = value;
            }
            get
            {
                // The getter always returns false. The real value is read through
                // CopyMoveYearCommands.
                return false;
            }
        }

        #endregion

        #region Overrides (PopupMonthYearPickerForCalendar)

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
                base.ID = value;
            }
        }

        [DefaultValue((Int16)15)]
        [Category("Popup Panel")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
        public override short HorizPositionOffset
        {
            get
            {
                return base.HorizPositionOffset;
            }
            set
            {
                base.HorizPositionOffset = value;
            }
        }

        /// <summary>
        /// Hides the property, but still defined within the HTML syntax.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)] 
        [EditorBrowsable(EditorBrowsableState.Never)]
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
        /// Hides the property, but still defined within the HTML syntax.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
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

        /// <summary>
        /// Hides the property, but still defined within the HTML syntax.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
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

        /// <summary>
        /// Hides the property, but still defined within the HTML syntax.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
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

        /// <summary>
        /// Before rendering it, set the values for those properties set in the PopupMonthYearPickerForCalendar
        /// object.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            MonthYearPicker myp;

            myp = MonthYearPicker;
            // The MonthYearPicker can be null while the control hierarchy is still being built. In
            // that case nothing is copied and base pre-render is skipped.
            if (myp == null) return; // we are still initializing control hierarchy

            // Only copy settings if we are not in WYSIWYG
            if (HttpContext.Current != null) {
                // The date range and today's date are copied from the owning calendar on every
                // request, so values set directly on the picker are overwritten.
                myp.MinDate = fOwner.MinDate;
                myp.MaxDate = fOwner.MaxDate;
                myp.TodaysDate = fOwner.TodaysDate;

                // The calendar's previous and next month button settings replace the picker's
                // previous and next years buttons. This happens only when CopyMoveYearCommands is
                // true.
                if (CopyMoveYearCommands)
                {
                    myp.PrevYearsButtonText = fOwner.PrevMonthButtonText;
                    myp.PrevYearsButtonTextLookupID = fOwner.PrevMonthButtonTextLookupID;
                    myp.PrevYearsButtonImageUrl = fOwner.PrevMonthButtonImageUrl;
                    myp.NextYearsButtonText = fOwner.NextMonthButtonText;
                    myp.NextYearsButtonTextLookupID = fOwner.NextMonthButtonTextLookupID;
                    myp.NextYearsButtonImageUrl = fOwner.NextMonthButtonImageUrl;
                }

                // NextToMonth and BelowMonth both map to Auto. Any other ShowYear value leaves
                // YearTablePosition unchanged.
                switch (fOwner.ShowYear)
                {
                    case ShowYear.NextToMonth:
                    case ShowYear.BelowMonth:
                        myp.YearTablePosition = YearTablePosition.Auto;
                        break;

                    case ShowYear.LeftOfMonth:
                        myp.YearTablePosition = YearTablePosition.Left;
                        break;

                    case ShowYear.RightOfMonth:
                        myp.YearTablePosition = YearTablePosition.Right;
                        break;

                }
            }

            base.OnPreRender(e);

            // Assign the client-side event handlers for this object when the date changes

            if (!fInDesignModeB)
            {
                // The call is appended so the calendar is told about each selection change. It
                // runs after base pre-render, so the base's own handler comes first in the script.
                myp.OnSelectionChangedScript = myp.OnSelectionChangedScript + "DES_CALFromMYP('" + myp.ClientID + "');";
            }


        }

        /// <summary>
        /// Returns the JavaScript used to open the Popup Panel as an image.
        /// </summary>
        /// <returns></returns>
        public override string GetOnClickScript()
        {
            BasePopupPanel oPanel;

            // The shared panel is looked up through the owning calendar, so fOwner must be set and
            // the parameterless constructor is not enough here.
            oPanel = BasePopupPanel.GetSharedControl(fOwner);

            return "DES_CALPopupMYP('" + oPanel.ClientID + "');";
        }

        #endregion
    }

    /// <summary>
    /// PopupMonthYearPickerForMYTextBox is an internal object, used by MonthYearTextBox, that uses
    /// MonthYearPickerCalendar internally.
    /// </summary>
    [ToolboxItem(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class PopupMonthYearPickerForMYTextBox : BasePopupMonthYearPicker
    {


        /////////////////////////////////////////////////
        // Code To Enable It When fPopupPanel is Null
        /////////////////////////////////////////////////

        public PopupMonthYearPickerForMYTextBox(MonthYearTextBox pOwner) : base()
        {
            fOwner = pOwner;
            ToggleImageUrl = "{APPEARANCE}/Date And Time/Calendar.jpg";
        }
        public PopupMonthYearPickerForMYTextBox() : base()
        {
            ToggleImageUrl = "{APPEARANCE}/Date And Time/Calendar.jpg";
        }

        #region fields (PopupMonthYearPickerForMYTextBox)

        protected internal MonthYearTextBox fOwner;

        #endregion

        #region public properties (PopupMonthYearPickerForMYTextBox)

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
                base.ID = value;
            }
        }

        [Description("A Url to an image for the toggle button.")]
        [DefaultValue("{APPEARANCE}/Date And Time/Calendar.jpg")]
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
        #endregion

        #region Overrides (PopupMonthYearPickerForMYTextBox)

        /// <summary>
        /// Before rendering it, set the values for those properties set in the PopupMonthYearPickerForCalendar
        /// object.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Only set properties if we are operating in Design Mode or Visible=true AndJ user will use MonthYearPicker
            // Otherwise it gets set every PostBack, which causes the CopyStyles to update it.
            if (!fInDesignModeB && Visible)
            {
                MonthYearPicker piMYP = MonthYearPicker;
                piMYP.OnSelectionChangedScript = piMYP.OnSelectionChangedScript + 
                    "DES_DTBFromMYP(null, '" + piMYP.ClientID + "',1);";
            }

        }

        /// <summary>
        /// Returns the JavaScript used to open the Popup Panel as an image.
        /// </summary>
        /// <returns></returns>
        public override string GetOnClickScript()
        {
            // The popup is opened through the owning text box's client ID, so fOwner must be set.
            return "DES_BDATPopup('" + fOwner.ClientID + "');";
        }

        /// <summary>
        /// Overridden so that the PopupMonthYearPicker is configured will the proper client-side script to work
        /// with the DateTimeTextBox
        /// </summary>
        /// <returns></returns>
        protected override IBasePopupPanel InstallPopupPanel()
        {
            // The base creates the panel, and only the shared owner name is changed here. The cast
            // assumes the base returns a MonthYearPicker.
            MonthYearPicker oPanel = (MonthYearPicker)base.InstallPopupPanel();

            oPanel.SetSharedOwnerName("PopupMYPforTB");

            return oPanel;
        }

        #endregion
    }

    /// <summary>
    /// MonthYearPickerControlConnection disallows BaseEditBox or PopupMonthYearPicker and others to be connected.
    /// </summary>
    public class MonthYearPickerControlConnection : ControlConnection
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pOwner"></param>
        /// <param name="pAllowNoControl"></param>
        /// <param name="pPropertyName"></param>
        /// <param name="pParentNamingObject"></param>
        public MonthYearPickerControlConnection(Control pOwner, bool pAllowNoControl, string pPropertyName,
            INamingObject pParentNamingObject) :
            base(pOwner, pAllowNoControl, pPropertyName, pParentNamingObject)
        {
        }
        public override bool IsValidControl(Control pControl)
        {
            // Only MonthYearPicker controls, including their subclasses, may be connected.
            return pControl is MonthYearPicker;
        }
    } // MonthYearPickerControlConnection


    /// <summary>
    /// MapKeyToCommand is a support class to assist with converting user entered
    /// command keys into formatted text for the client-side CommandKeys property
    /// of the DateTimeTextBox.
    /// 
    /// It works with a TrueBrowser object to find out what keys are appropriate
    /// for the current browser. For example, Firefox supports ALT preceeding every
    /// character key and Opera supports those keys and SHIFT.
    /// 
    /// Param for AddCommandKeys:
    /// 
    /// #0-127 for ASCII keys.
    /// #128+ for extended keystroke codes like ENTER or UP.
    /// F1-F12 - as hardcoded key values
    /// C after the # to allow CTRL to be pressed at the same time
    /// S after the # to allow SHIFT to be pressed at the same time.
    /// 
    /// Example: #65  - Just the A key will trigger the command.
    /// #65C - A key with the Ctrl key also pressed will trigger the command
    /// #65SC - A key with Ctrl and Shift down will trigger the command
    /// </summary>
    public class MapKeyToCommand
    {
        /// <summary>
        /// The client's browser object
        /// </summary>
        private TrueBrowser fBrowser;

        // overall command keys
        // built up using the AddCommandKeys() method
        private StringBuilder fCmds = new StringBuilder();

        public MapKeyToCommand(TrueBrowser pBrowser)
        {
            fBrowser = pBrowser;
        }

        /// <summary>
        /// Adds a space delimited list of key names and convert it
        /// into the appropriate format for the client-side.  It
        /// also defines what command should be executed. This sets up a {key|cmd} value.
        /// </summary>
        /// <param name="pCommandKeys"></param>
        /// <param name="pCommandId"></param>
        public void AddCommandKeys(string pCommandKeys, short pCommandId){
            // An empty list adds nothing. A null argument is not handled and throws here.
            if (pCommandKeys.Length == 0)
                return;
            // Splitting on single spaces means two spaces in a row yield an empty token.
            // ParseKeyString turns that token into "+", a one-character key, so it is emitted as a
            // "+" command.
            string[] sKeys = pCommandKeys.Split(' ');
            int x;
            bool isCtrl;
            bool isShift;
            string sKey;
            string sKeyCode;
            short iTemp;

            for (x = 0; x < sKeys.Length; x++)
            {
                isCtrl = false;
                isShift = false;
                sKey = ParseKeyString(sKeys[x], out isCtrl, out isShift);
                sKeyCode = "";
                // translate the key into client code syntax.
                // we cannot directly pass in text values for program-generated keystrokes
                // so we convert them here.
                if (sKey.Length == 1)
                {
                    // A single character is passed through as itself, while named keys are
                    // converted to "#code" form, because program-generated keystrokes cannot carry
                    // text names.
                    sKeyCode = sKey;
                }
                else if (sKey == "SPACE")
                {
                    sKeyCode = "#32"; 
                }
                else if (fBrowser.OnKeyDownExtendedKeys.IndexOf(sKey) != -1)
                {
                    // Only names the browser reports in OnKeyDownExtendedKeys reach this switch. A
                    // listed name not matched here and not starting with 'F' leaves sKeyCode
                    // empty, so the key is skipped.
                    switch (sKey)
                    {
                        case "ENTER": sKeyCode = "#13"; break;
                        case "ESC": sKeyCode = "#27"; break;
                        case "PAGEUP": sKeyCode = "#33"; break;
                        case "PAGEDOWN": sKeyCode = "#34"; break;
                        case "HOME": sKeyCode = "#36"; break;
                        case "END": sKeyCode = "#35"; break;
                        case "LEFT": sKeyCode = "#37"; break;
                        case "UP": sKeyCode = "#38"; break;
                        case "RIGHT": sKeyCode = "#39"; break;
                        case "DOWN": sKeyCode = "#40"; break;
                        case "DELETE": sKeyCode = "#46"; break;
                    }

                    // function keys: combine KEY = VK_F1 + (# -1)
                    if (sKey[0] == 'F')
                    {
                        // VK_F15 - VK_F24 are not supported by IE
                        // IE's onkeypress does not receive a keycode for them.
                        // IE's onkeydown receives keycodes but SHIFT state does not 
                        // come with the value.
                        iTemp = Convert.ToInt16(sKey.Substring(1, sKey.Length - 1));
                        // Function keys map to codes starting at 112 for F1, so Fn becomes 112 + n
                        // - 1; for example F5 gives "#116" and F12 gives "#123". A name like "FOO"
                        // that starts with 'F' and is listed by the browser would make
                        // Convert.ToInt16 throw.
                        sKeyCode = "#" + (iTemp + 112 - 1).ToString();
                    }
                }

                // when there is a command defined, act on it
                if (sKeyCode.Length > 0)
                {
                    // Modifier flags are appended in the fixed order C then S, so "CTRL+SHIFT+A"
                    // becomes "AC S" without the space, giving the entry "{ACS|id}".
                    if (isCtrl)
                        sKeyCode += "C";
                    if (isShift) 
                        sKeyCode += "S";

                    // Each key produces one "{code|commandId}" entry, for example "{#13|3}" for
                    // ENTER with command 3. Entries are concatenated with no separator, and
                    // GetCommandKeys returns the whole run.
                    fCmds.Append("{");
                    fCmds.Append(sKeyCode + "|" + pCommandId.ToString());
                    fCmds.Append("}");
                }
            } // for each key

        }

        /// <summary>
        /// At the conclusion of adding command keys, call this method
        /// to get the complete set of keys.
        /// </summary>
        /// <returns></returns>
        public string GetCommandKeys()
        {
            return fCmds.ToString();

        }

        /// <summary>
        /// Gets the first key defined in pCommandKeys that is legal with the client's
        /// current browser.
        /// </summary>
        /// <param name="pCommandKeys"></param>
        /// <param name="pTrueBrowser"></param>
        /// <returns></returns>
        public static string GetFirstLegalCommandKey(string pCommandKeys, TrueBrowser pTrueBrowser)
        {
			// A browser with an empty MakeTableInlineUsingDisplayStyle gets no key at all,
			// whatever pCommandKeys holds.
			if (pTrueBrowser.MakeTableInlineUsingDisplayStyle.Length == 0)
				return "";

			if (pCommandKeys.Length > 0)
			{
				string[] sKeys = pCommandKeys.Split(' ');
				int x;
                bool isCtrl;
                bool isShift;
                string sKey;

				for (x = 0; x < sKeys.Length; x++)
				{
                    isCtrl = false;
                    isShift = false;
                    sKey = ParseKeyString(sKeys[x], out isCtrl, out isShift);

                    switch (sKey)
                    {
                        case "SPACE":
                            // The original token, including any CTRL+ or SHIFT+ prefix, is
                            // returned rather than the parsed key name.
                            return sKeys[x];
                    }
                    // The legality rule matches AddCommandKeys: a single character, SPACE, or a
                    // name listed in the browser's extended keys. The first token that qualifies
                    // wins.
                    if (sKey.Length == 1 || pTrueBrowser.OnKeyDownExtendedKeys.IndexOf(sKey) != -1)
                        return sKeys[x];

				}
			}
			
			return "";

        }

        /// <summary>
        /// Parses a text string of a key name or character, possibly preceded by CTRL+ and/or SHIFT+,
        /// and returns the key name, reporting whether CTRL and SHIFT were present.
        /// </summary>
        protected static string ParseKeyString(string pKeyString, out bool pIsCtrlB, out bool pIsShiftB)
        {
            string result = "";
            pIsCtrlB = false;
            pIsShiftB = false;

            string[] sParts = pKeyString.Split('+');
            int x;
            for (x = 0; x < sParts.Length; x++)
            {
                // Modifier names are matched case-sensitively, so "Ctrl+A" yields the key "Ctrl"
                // with no CTRL flag. Only the first non-modifier part is kept; later parts are
                // ignored.
                if (sParts[x] == "CTRL")
                {
                    pIsCtrlB = true;
                }
                else if (sParts[x] == "SHIFT")
                {
                    pIsShiftB = true;
                }
                else if (result == "")
                {
                    result = sParts[x];
                }
            } // for x
            // A token made only of '+' separators, such as "+" or "CTRL++", splits into empty
            // parts. Those leave result empty, so the plus key itself is returned.
            if (result == "")
                result = "+";

            return result;
        }

        /// <summary>
        /// Removes all keys in pCommandKeys that either match pOtherCharacters
        /// or are letters.  Returns pCommandKeys if pLetters and pOtherCharacters are empty strings.
        /// </summary>
        /// <param name="pCommandKeys">The space-delimited sequence of keys. 
        /// Each key may have Ctrl+ and/or Shift+ preceeding it</param>
        /// <param name="pLetters"></param>
        /// <param name="pOtherCharacters"></param>
        /// <returns></returns>
        public static string RemoveKeys(string pCommandKeys, bool pLetters, string pOtherCharacters)
        {
            // An empty list stays empty. The later steps index character 0 and would fail on it.
            if (pCommandKeys.Length == 0) return "";
            // A one-character list holds exactly one key and is tested directly, without
            // splitting.
            if (pCommandKeys.Length == 1)
            {
                if ((pLetters && Char.IsLetter(pCommandKeys[0])) ||
                    (pOtherCharacters.IndexOf(pCommandKeys[0]) > -1))
                    return "";
                else
                    return pCommandKeys;
            }
            // A multi-character list with no space is a single multi-character key, which is never
            // removed, so it is returned unchanged.
            if (pCommandKeys.IndexOf(" ") == -1) return pCommandKeys;
            string result = "", sTemp;
            string[] sKeys = pCommandKeys.Split(' ');
            int x;
            for (x = 0; x < sKeys.Length; x ++)
            {
                sTemp = sKeys[x];
                // Keys longer than one character, such as "ENTER" or "CTRL+A", are always kept.
                // Only single-character keys are removed, when they are letters and pLetters is
                // set, or when they appear in pOtherCharacters.
                if (sTemp.Length > 1 ||
                    (!pLetters || !Char.IsLetter(sTemp[0])) && pOtherCharacters.IndexOf(sTemp[0]) == -1)
                {
                    if (result.Length > 0) result += " ";
                    result += sTemp;
                }
            }
            return result;
        }
    }

}
