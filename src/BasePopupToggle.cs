/*
 * An abstract server control that renders a clickable toggle (a text label, an HTML input button
 * or an image) and owns a popup panel that a derived class supplies through InstallPopupPanel.
 * CreateChildControls builds all three toggle candidates hidden, then adds the panel with the
 * control ID plus "_PN". OnPreRender picks one candidate through GetToggleControl, gives it the ID
 * plus "_TG", wires its onclick to a DES_TogglePopup client call, places the panel absolutely and
 * registers the popup scripts. When the page's browser lacks popup support or JavaScript is off,
 * the control, its toggle and its panel are all hidden instead. Once PreLoadedForAJAX is set,
 * Render emits only the shared popup panel and SaveViewState leaves Visible out of the saved
 * state. The many x-prefixed obsolete properties are kept for old markup: their setters forward to
 * the current properties, and most of their getters return a fixed default.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI.HtmlControls;

namespace GarlaNia.DES {
    /// <summary>
    /// The pipe-separated category names give the property grid its section order, and they match
    /// the Category attributes used on the properties below. ParseChildren(true) with
    /// PersistChildren(false) makes inner markup parse as property values rather than as child
    /// controls. The class is abstract because the popup panel comes from InstallPopupPanel and
    /// licensing from CheckModuleLicense.
    /// </summary>
    [CategoryOrder("Control ID|Toggle Control|Popup Panel|Popup Behavior|Behavior|Appearance|Data")]
    [Editor(typeof(ExpandedPropertiesEditorComponentEditor), typeof(ComponentEditor))]
    [ParseChildren(true)]
    [PersistChildren(false)]
    [Designer(typeof(GarlaNia.DES.BasePopupDesigner))]
    public abstract class BasePopupToggle: WebControl, IPopupSetupPosition, IControlSupportsAJAXPanels, IControlRequiresPreLoadInAJAX, IRenderAtDesignTime, INamingObject, IRenderOnDemand, IVisibleEdited, IViewStateMgr {


        #region Properties

        #region xLicensing - OBSOLETE
        /// <summary>
        /// The getter returns an empty string and the setter discards its value, so old markup that
        /// still sets this attribute parses without any effect.
        /// </summary>
        [Obsolete("No longer used for licensing. See the Installing Licenses section of the Installation Guide.", false),
        EditorBrowsable(EditorBrowsableState.Never), Browsable(false), 
        DefaultValue("")]
        public virtual string xLicensing { 
          get { return ""; }
          set {}
        }
        #endregion

        #region Toggle Control
        #region ToggleControl
        /// <summary>
        /// OnPreRender assigns this unconditionally from GetToggleControl, so a value set earlier
        /// in the page lifecycle is replaced on every pre-render pass. It is hidden from
        /// serialization because it is derived at run time rather than declared in markup.
        /// </summary>
        [Category("Toggle Control"), 
        Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Control ToggleControl {
          get { return fToggleControl; }
          set { fToggleControl = value; }
        }
        #endregion

        #region xToggleControl - OBSOLETE
        /// <summary>
        /// Unlike most x-prefixed properties in this class, both accessors here forward to
        /// ToggleControl.
        /// </summary>
        [Obsolete("New property name: ToggleControl. This name still works for SET but not for GET.", false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
        Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public Control xToggleControl {
          get { return ToggleControl; }
          set { ToggleControl = value; }
        }
        #endregion


        #region ToggleType
        /// <summary>
        /// GetToggleControl reads this value to choose the candidate, and outside design mode it
        /// can rewrite Image to Text when ToggleImageUrl is empty. After pre-render this property
        /// can therefore report a different value than the one set in markup.
        /// </summary>
        [Category("Toggle Control")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0)]
        [DefaultValue(ToggleType.Text),
        Description("Selects the type of control used for the toggle.")]
        public virtual ToggleType ToggleType {
          get { return fToggleType; }
          set { fToggleType = value; }
        }
        #endregion

        #region xToggleType - OBSOLETE
        [Obsolete("New property name: ToggleType. This name still works for SET but not for GET.", false),
        DefaultValue(ToggleType.Text), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public ToggleType xToggleType {
          // The getter returns ToggleType.Text whatever was set, while the setter changes the real
          // ToggleType property.
          get { return ToggleType.Text; }
          set { this.ToggleType = value; }
        }
        #endregion


        #region ToggleText
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 50)]
        [DefaultValue("..."), Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        Description("The text shown for the Toggle button when no image is supplied in ToggleImageUrl."),
        Localizable(true),
        Category("Toggle Control")]
        public virtual string ToggleText {
          get { return fToggleText; }
          // The value is trimmed before it is stored, so " Pick " is kept as "Pick"; passing null
          // throws a NullReferenceException from Trim. The text becomes the label text, the button
          // value, or the HTML-decoded alt text of the image toggle when ToolTip is empty.
          set { fToggleText = value.Trim(); }
        }
        #endregion

        #region xToggleText - OBSOLETE
        [Obsolete("New property name: ToggleText. This name still works for SET but not for GET.", false),
        DefaultValue(""), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public string xToggleText {
          get { return ""; }
          set { ToggleText = value; }
        }
        #endregion


        #region ToggleImageUrl
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 60)]
        [UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx"),
        DefaultValue(""), Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(System.Drawing.Design.UITypeEditor)),
        Category("Toggle Control"),
        Description("A Url to an image for the toggle button.")]
        public virtual string ToggleImageUrl {
          get { return fToggleImageUrl; }
          // The value is trimmed on set, so a URL of only spaces counts as empty, and outside
          // design mode GetToggleControl then falls back from the Image toggle type to Text.
          // Passing null throws from Trim.
          set { fToggleImageUrl = value.Trim(); }
        }
        #endregion

        #region xToggleImageUrl - OBSOLETE
        [Obsolete("New property name: ToggleImageUrl. This name still works for SET but not for GET.", false),
        DefaultValue(""), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public string xToggleImageUrl {
          get { return ""; }
          set { ToggleImageUrl = value; }
        }
        #endregion


        #region ToggleImageAlign
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 70)]
        [DefaultValue(ImageAlign.Top),
        Category("Toggle Control"),
        Description("The alignment of the toggle button when it is an image.")]
        public virtual ImageAlign ToggleImageAlign {
          get { return fToggleImageAlign; }
          set { fToggleImageAlign = value; }
        }
        #endregion

        #region xToggleImageAlign - OBSOLETE
        [Obsolete("New property name: ToggleImageAlign. This name still works for SET but not for GET.", false),
        DefaultValue(ImageAlign.Top), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public ImageAlign xToggleImageAlign {
          get { return ImageAlign.Top; }
          set { ToggleImageAlign = value; }
        }
        #endregion


        #region CssClass
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        Category("Toggle Control"),
        Description("The Cascading Style Sheet for the toggle control. It does not affect the PopupControl.")
        ]
        public override string CssClass {
          // The value lives in a plain field rather than in the base style. GetToggleControl reads
          // the raw field to style the toggle, and later in OnPreRender the property is
          // overwritten with the browser-prepared form from StyleSheetManager.
          get { return fCssClass; }
          set { fCssClass = value; }
        }
        #endregion

        #region xPressedCssClass - OBSOLETE
        [Obsolete("This property is ignored. Replaced by additional functionality in CssClass.", false),
        DefaultValue(""), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public virtual string xPressedCssClass {
          // Reads return an empty string and writes are dropped, so this obsolete property has no
          // effect.
          get { return ""; }
          set { }
        }
        #endregion


        #region Width
        /// <summary>
        /// This override and the style overrides that follow only forward to the base WebControl,
        /// adding tab ordering and the Toggle Control category. They style the outer tag that this
        /// control renders, not the popup panel.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 500)]
        [Category("Toggle Control")]
        public override Unit Width {
          get {
            return base.Width;
          }
          set {
            base.Width = value;
          }
        }
        #endregion

        #region Height
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 510)]
        [Category("Toggle Control")]
        public override Unit Height {
          get {
            return base.Height;
          }
          set {
            base.Height = value;
          }
        }
        #endregion
        #region Font
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 600)]
        [Category("Toggle Control")]
        [Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the font.")]
        public override FontInfo Font {
          // Only a getter is overridden, since FontInfo is changed through its own sub-properties
          // rather than replaced.
          get {
            return base.Font;
          }
        }
        #endregion
        #region BackColor
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 610)]
        [Category("Toggle Control")]
        [Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the background color.")]
        public override Color BackColor {
          get {
            return base.BackColor;
          }
          set {
            base.BackColor = value;
          }
        }
        #endregion
        #region ForeColor
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 620)]
        [Category("Toggle Control")]
        [Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the font color.")]
        public override Color ForeColor {
          get {
            return base.ForeColor;
          }
          set {
            base.ForeColor = value;
          }
        }
        #endregion

        #region BorderStyle
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 630)]
        [Category("Toggle Control")]
        [Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders.")]
        public override System.Web.UI.WebControls.BorderStyle BorderStyle {
          get {
            return base.BorderStyle;
          }
          set {
            base.BorderStyle = value;
          }
        }
        #endregion
        #region BorderColor
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 631)]
        [Category("Toggle Control")]
        [Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders.")]
        public override Color BorderColor {
          get {
            return base.BorderColor;
          }
          set {
            base.BorderColor = value;
          }
        }
        #endregion
        #region BorderWidth
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 632)]
        [Category("Toggle Control")]
        [Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders.")]
        public override Unit BorderWidth {
          get {
            return base.BorderWidth;
          }
          set {
            base.BorderWidth = value;
          }
        }
        #endregion


        #region ToolTip
        /// <summary>
        /// Apart from its normal role as a tooltip, a non-empty ToolTip becomes the alt text of an
        /// image toggle in GetToggleControl, replacing the ToggleText fallback.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 640)]
        [Category("Toggle Control")]
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public override string ToolTip {
          get {
            return base.ToolTip;
          }
          set {
            base.ToolTip = value;
          }
        }
        #endregion

        #region ToolTipUsesPopupViewName
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 650)]
        [DefaultValue(""),
         Editor(typeof(HintPopupViewTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
         NotifyParentProperty(true),
         Category("Toggle Control"),
         Description(@"When using a tooltip and you want the standard tooltip replaced by a PopupView, this determines which globally defined PopupView is used. Specify the name, """ + 
         @""" to use the standard tooltip, or ""{DEFAULT}"" to select the name defined globally in DefaultToolTipPopupViewName. Tooltips are only converted to PopupViews based on the HintManager.EnableToolTipsUsePopupViews property.")]
        public virtual string ToolTipUsesPopupViewName {
          get { return fToolTipUsesPopupViewName; }
          // The value is trimmed on set. At the end of OnPreRender, outside design mode, a
          // non-empty name is handed to the HintManager's AddToolTipPopupViewToControl together
          // with this control.
          set { fToolTipUsesPopupViewName = value.Trim(); }
        }
        #endregion
        #endregion

        #region Popup Panel

        #region PopupPanel
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Popup Panel")]
        protected internal IBasePopupPanel PopupPanel {
          get { return fPopupPanel; }
          set { fPopupPanel = value; }
        }
        #endregion

        #region UseShadowEffect
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 50)]
        [DefaultValue(true),
        Category("Popup Panel"),
        Description("When using Internet Explorer 5 and higher for Windows, this applies shadow effect to the popup.")]
        public virtual bool UseShadowEffect {
          get { return fUseShadowEffect; }
          set { fUseShadowEffect = value; }
        }
        #endregion

        #region xUseShadowEffectB - OBSOLETE
        [Obsolete("New property name: UseShadowEffect. This name still works for SET but not for GET.", false),
       DefaultValue(true), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool xUseShadowEffectB {
          // Reads return true regardless of the stored setting, while writes reach
          // UseShadowEffect.
          get { return true; }
          set { UseShadowEffect = value; }
        }
        #endregion


        #region HorizPosition
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
        [DefaultValue(HorizPosition.RightSidesAlign),
        Category("Popup Panel"),
        Description("Position the Popup control relative to the Toggle control.")]
        public virtual HorizPosition HorizPosition {
          // The default RightSidesAlign matches the initializer on fHorizPosition, so the
          // DefaultValue attribute and the field agree for designer serialization.
          get { return fHorizPosition; }
          set { fHorizPosition = value; }
        }
        #endregion

        #region xHorizPosition - OBSOLETE
        [Obsolete("New property name: HorizPosition. This name still works for SET but not for GET.", false),
        DefaultValue(HorizPosition.RightSidesAlign), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public HorizPosition xHorizPosition {
          get { return HorizPosition.RightSidesAlign; }
          set { this.HorizPosition = value; }
        }
        #endregion


        #region HorizPositionOffset
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 110)]
        [DefaultValue(typeof(short), "0"),
        Category("Popup Panel"),
        Description("Adjusts the horizontal position of the popup by a number of pixels to allow more precise positioning for HorizontalPosition.")]
        public virtual short HorizPositionOffset {
          // The offset is a short number of pixels and can be negative, with 0 as its default.
          get { return fHorizPositionOffset; }
          set { fHorizPositionOffset = value; }
        }
        #endregion

        #region xHorizPositionOffset - OBSOLETE
        [Obsolete("New property name: HorizPositionOffset. This name still works for SET but not for GET.", false),
        DefaultValue(typeof(short),"0"), EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false)]
        public short xHorizPositionOffset {
          get { return 0; }
          set { HorizPositionOffset = value; }
        }
        #endregion


        #region VertPosition
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 120)]
        [DefaultValue(VertPosition.PopupBelow),
        Category("Popup Panel"),
        Description("Position the Popup control relative to the Toggle control.")]
        public virtual VertPosition VertPosition {
          // fVertPosition has no initializer, so it starts at the enum's zero value, and the
          // DefaultValue of PopupBelow holds only if PopupBelow is that zero member.
          get { return fVertPosition; }
          set { fVertPosition = value; }
        }
        #endregion

        #region xVertPosition - OBSOLETE
        [Obsolete("New property name: VertPosition. This name still works for SET but not for GET.", false),
        DefaultValue(VertPosition.PopupBelow), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public VertPosition xVertPosition {
          get { return VertPosition.PopupBelow; }
          set { this.VertPosition = value; }
        }
        #endregion

        #region VertPositionOffset
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 130)]
        [DefaultValue(typeof(short), "0"),
        Category("Popup Panel"),
        Description("Adjusts the vertical position of the popup by a number of pixels to allow more precise positioning for VertPosition.")]
        public virtual short VertPositionOffset {
          // The offset is a short number of pixels and can be negative, with 0 as its default.
          get { return fVertPositionOffset; }
          set { fVertPositionOffset = value; }
        }
        #endregion

        #region xVertPositionOffset - OBSOLETE
        [Obsolete("New property name: VertPositionOffset. This name still works for SET but not for GET.", false),
       DefaultValue(typeof(short),"0"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public short xVertPositionOffset {
          get { return 0; }
          set { VertPositionOffset = value; }
        }
        #endregion

        #endregion

        #region Popup Behavior

        #region UsePopupEffect
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
        [DefaultValue(true),
        Category("Popup Behavior"),
        Description("When using Internet Explorer 5 and higher for Windows, this applies an animation to the opening and closing of the popup.")]
        public virtual bool UsePopupEffect {
          // The field defaults to true, which matches the DefaultValue attribute, so the designer
          // leaves it out of markup unless it is turned off.
          get { return fUsePopupEffect; }
          set { fUsePopupEffect = value;  }
        }
        #endregion

        #region xUsePopupEffectB - OBSOLETE
        [Obsolete("New property name: UsePopupEffect. This name still works for SET but not for GET.", false),
       DefaultValue(true), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool xUsePopupEffectB {
          get { return true; }
          set { UsePopupEffect = value; }
        }
        #endregion


        #region PopupOnMouseOver
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 150)]
        [DefaultValue(false),
        Category("Popup Behavior"),
        Description("When true, if the user moves the mouse over the toggle button, it will popup after a delay defined in PopupOnMouseOverDelay.")]
        public virtual bool PopupOnMouseOver {
          // The flag is passed with PopupOnMouseOverDelay to Globals.SetupPopupOnMouseOver through
          // SetupPopupOnMouseOver, late in OnPreRender.
          get { return fPopupOnMouseOver; }
          set { fPopupOnMouseOver = value; }
        }
        #endregion

        #region xPopupOnMouseOverB - OBSOLETE
        [Obsolete("New property name: PopupOnMouseOver. This name still works for SET but not for GET.", false),
        DefaultValue(false), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool xPopupOnMouseOverB {
          get { return false; }
          set { PopupOnMouseOver = value;}
        }
        #endregion


        #region PopupOnMouseOverDelay
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 160)]
        [DefaultValue(-1),
        Category("Popup Behavior"),
        Description("When PopupOnMouseOver is true, this is the time delay between when the mouse moves over the toggle until it pops up. If 0, it pops up immediately. If -1, it uses the Global default. Value is in milliseconds.")]
        public virtual int PopupOnMouseOverDelay {
          get { return fPopupOnMouseOverDelay; }
          // The value -1 means the global default and 0 means immediate. Any value below -1, such
          // as -2, throws an ArgumentException and leaves the stored delay unchanged, so the
          // allowed range is -1 up to int.MaxValue milliseconds.
          set {
            if (value < -1)
              throw new ArgumentException("PopupOnMouseOverDelay must be -1 or higher. Use -1 to use the Global default.");
            fPopupOnMouseOverDelay = value; 
          }
        }
        #endregion

        #region xPopupOnMouseOverDelay - OBSOLETE
        [Obsolete("New property name: PopupOnMouseOverDelay. This name still works for SET but not for GET.", false),
       DefaultValue(-1), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public int xPopupOnMouseOverDelay {
          // Reads return -1 whatever was set; writes go through PopupOnMouseOverDelay and its
          // range check.
          get { return -1; }
          set { PopupOnMouseOverDelay = value; }
        }
        #endregion


        #region OnPopup
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 200)]
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        MergableProperty(false),
        DefaultValue(""), 
        Category("Popup Behavior"),
        Description("Specify a client side javascript function that is called when the control is popping up.")]
        public virtual string OnPopup {
          // The string is stored as given, without trimming.
          get { return fOnPopup; }
          set { fOnPopup = value;  }
        }
        #endregion

        #region xOnPopup - OBSOLETE
        [Obsolete("New property name: OnPopup. This name still works for SET but not for GET.", false),
        DefaultValue(""), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public string xOnPopup {
          get { return ""; }
          set { OnPopup = value; }
        }
        #endregion


        #region OnPopDown
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 210)]
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        MergableProperty(false),
        DefaultValue(""), 
        Category("Popup Behavior"),
        Description("Specify a client side javascript function that is called when the control is popping down.")]
        public virtual string OnPopDown {
          // The string is stored as given, without trimming.
          get { return fOnPopDown; }
          set { fOnPopDown = value;  }
        }
        #endregion

        #region xOnPopDown - OBSOLETE
        [Obsolete("New property name: OnPopDown. This name still works for SET but not for GET.", false),
        DefaultValue(""), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public string xOnPopDown {
          get { return ""; }
          set { OnPopDown = value; }
        }
        #endregion


        #region IEFixPopupOverList
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 300)]
        [Category("Popup Behavior")]
        [DefaultValue(true), 
        Description("Enables a hack to allow popups to appear over listboxes and dropdownlists on Internet Explorer 5.5 and 6.x. If the popup appears transparent, set this to false because the hack is causing the problem. ")]
        public virtual bool IEFixPopupOverList {
          // The field initializer true matches the DefaultValue attribute.
          get { return fIEFixPopupOverList; }
          set { fIEFixPopupOverList = value; }
        }
        #endregion

        #region xIEFixPopupOverList - OBSOLETE
        [Obsolete("New property name: IEFixPopupOverList. This name still works for SET but not for GET.", false),
        DefaultValue(true), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public bool xIEFixPopupOverList {
          get { return true; }
          set { IEFixPopupOverList = value; }
        }
        #endregion

        #endregion

        #region Appearance
        #region SkinId
        /// <summary>
        /// This override and those for EnableTheming, Enabled, AccessKey and TabIndex only forward
        /// to the base, adding tab order and the Appearance category. Enabled is also copied onto
        /// the chosen toggle in OnPreRender.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 30),
        Category("Appearance")]
        public override string SkinID {
          get {            return base.SkinID;        }
          set {            base.SkinID = value;        }
        }
        #endregion
        #region EnableTheming
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 35),
        Category("Appearance")]
        public override bool EnableTheming {
          get {            return base.EnableTheming;        }
          set {            base.EnableTheming = value;        }
        }
        #endregion
        #region Visible
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0),
        Category("Appearance")]
        public override bool Visible {
          get { return base.Visible; }
          set { 
            // The base setter runs first and its result is then read back. Control.Visible reads
            // false while a parent is hidden, so setting true under a hidden parent does not mark
            // the property as edited.
            base.Visible = value;
            // The property is flagged as edited only after view-state tracking has begun, so
            // markup and Init-time values do not count. Nothing in this class clears the flag once
            // it is set.
            if (IsTrackingViewState && base.Visible == value)
              fVisibleEdited = true;
          }
        }
        /// <summary>
        /// It is internal so that code in the same assembly can read or reset it; VisibleEdited
        /// exposes it read-only to IVisibleEdited users.
        /// </summary>
        internal bool fVisibleEdited = false;
        /// <summary>
        /// When using IViewStateMgr and this control is read only using the ReadOnly property, the Visible property is not saved in the ViewState to reduce the overhead and size of the ViewState.
        /// </summary>
        [Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        EditorBrowsable(EditorBrowsableState.Never)]
        public bool VisibleEdited {
          get {            return fVisibleEdited;          }
        }
        #endregion
        #region Enabled
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 5),
        Category("Appearance")]
        public override bool Enabled {
          get {            return base.Enabled;        }
          set {            base.Enabled = value;        }
        }
        #endregion
        #region AccessKey
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 100),
        Category("Appearance")]
        public override string AccessKey {
          get {            return base.AccessKey;        }
          set {            base.AccessKey = value;        }
        }
        #endregion
        #region TabIndex
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 120),
        Category("Appearance")]
        public override short TabIndex {
          get {            return base.TabIndex;        }
          set {            base.TabIndex = value;        }
        }
        #endregion
        #endregion

        #region xTrueBrowser - OBSOLETE
        [Obsolete("Replaced by the GarlaNia.DES.Globals.Page.Browser property. This name still works.", false),
        Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TrueBrowser xTrueBrowser {
          get {
            return Globals.Page.Browser;
          }
        }
        #endregion

        #region ViewStateMgr
        protected ViewStateMgr fViewStateMgr = null;
        /// <summary>
        /// A reference to the ViewStateMgr object for accessing the ViewState of disabled and Visible properties
        /// </summary>
        [Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual ViewStateMgr ViewStateMgr {
          get {
            // The manager is created lazily on first access and bound to this control's own
            // ViewState bag. Both LoadViewState and SaveViewState route their state through it, so
            // it exists by the time either runs.
            if (fViewStateMgr == null)
              fViewStateMgr = new ViewStateMgr(this, this.ViewState);
            return fViewStateMgr;
          }
        }
        #endregion

        #region TagKey
        protected override HtmlTextWriterTag TagKey {
          get {
          	TrueBrowser browser = Globals.Page.Browser;
          	// A Div is chosen only when the browser supports XHTML syntax, reports a non-empty
          	// inline display style, and is not OperaPresto. Otherwise the base tag (a span for
          	// WebControl) is used. OnPreRender compares TagKey with Div to decide whether to add
          	// the inline display style.
          	if (browser.SupportsXHTMLSyntax && browser.MakeTableInlineUsingDisplayStyle.Length > 0 && !browser.OperaPresto) // Opera Presto actual renders it as inline
              return HtmlTextWriterTag.Div;
            else
              return base.TagKey;
          }
        }
        #endregion

        #region ID - modified
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 0), Category("Control ID")]
        public override string ID {
          get { return base.ID; }
          set {
            // The base ID is set first, then a panel that already exists is renamed to match, so
            // ID "Date1" gives the panel "Date1_PN". Before CreateChildControls the panel is null
            // and only the base ID changes; CreateChildControls and OnPreRender apply the suffix
            // again.
            base.ID = value;
            if (PopupPanel != null)
              ((Control)PopupPanel).ID = ID + "_PN";
          }
        }
        #endregion
        #endregion

        #region Protected Variables
        /// <summary>
        /// This is true only while RenderAtDesignTime runs. It skips licensing, the ID check,
        /// script registration, click wiring, mouse-over setup and tooltip views, and it keeps an
        /// Image toggle type even without a URL.
        /// </summary>
        protected internal bool fInDesignModeB;
        /// <summary>
        /// When design mode is active and this is true, CreateChildControls does not install a
        /// popup panel, so PopupPanel stays null in the designer.
        /// </summary>
        protected internal bool fDesignModeHidesPopupsB = true;
        /// <summary>
        /// The field is set in OnInit, filled again in OnLoad and OnPreRender if it is still null,
        /// and cleared in OnUnload.
        /// </summary>
        protected DESPage fDESPage;
        protected Control fToggleControl;
        protected ToggleType fToggleType;
        protected IBasePopupPanel fPopupPanel;
        /// <summary>
        /// These three candidates are created once in CreateChildControls. Only the one that
        /// GetToggleControl returns is made visible, so the rest stay hidden and do not render.
        /// </summary>
        protected System.Web.UI.WebControls.Label fToggleLabel;
        protected System.Web.UI.WebControls.Image fToggleImage;
        protected HtmlInputButton fToggleButton;

        /// <summary>
        /// "..." matches the DefaultValue attribute on ToggleText.
        /// </summary>
        protected string fToggleText = "...";
        protected string fToggleImageUrl = "";
        protected ImageAlign fToggleImageAlign = ImageAlign.Top;
        protected string fCssClass = "";
        protected string fToolTipUsesPopupViewName = "";

        protected bool fUseShadowEffect = true;

        protected HorizPosition fHorizPosition = HorizPosition.RightSidesAlign;
        protected short fHorizPositionOffset;
        protected VertPosition fVertPosition;
        protected short fVertPositionOffset;


        protected bool fUsePopupEffect = true;

        protected bool fPopupOnMouseOver;
        /// <summary>
        /// -1 selects the global default delay and is the lowest value the PopupOnMouseOverDelay
        /// setter accepts.
        /// </summary>
        protected int fPopupOnMouseOverDelay = -1;

        protected string fOnPopup = "";
        protected string fOnPopDown = "";

        protected bool fIEFixPopupOverList = true;

        #endregion


        #region CreateChildControls
        /// <summary>
        /// Creates the Toggle Control for Text, image and Buttons, then adds the popup panel.
        /// </summary>
        protected override void CreateChildControls() {
          // prepare our buttons, because they will only be created one time.
          // The visible flag tells the rendering what should be shown.
          fToggleLabel = new System.Web.UI.WebControls.Label();
          // Every candidate starts hidden with view state off, because GetToggleControl reapplies
          // its text, URL and style on each request rather than relying on saved state.
          fToggleLabel.Visible = false;
          fToggleLabel.EnableViewState = false;
          Controls.Add(fToggleLabel);
          fToggleImage = new System.Web.UI.WebControls.Image();
          fToggleImage.Visible = false;
          fToggleImage.EnableViewState = false;
          fToggleImage.GenerateEmptyAlternateText = true; // do not set it to "", because some browsers calculate size slightly wrong.
          Controls.Add(fToggleImage);
          // The "button" type renders an input of type button, which does not submit the form when
          // clicked, so the toggle only runs its client script.
          fToggleButton = new HtmlInputButton("button");
          fToggleButton.EnableViewState = false;
          fToggleButton.Visible = false;
          Controls.Add(fToggleButton);
          // The base call runs after the three candidates are added, and the popup panel is added
          // after that, so it is the last child control.
          base.CreateChildControls();
          // At run time the panel is always created. In the designer it is created only when
          // fDesignModeHidesPopupsB has been turned off.
          if (!fInDesignModeB || !fDesignModeHidesPopupsB) {
            PopupPanel = InstallPopupPanel();
            ((Control)PopupPanel).ID = ID + "_PN";
            // Adding the panel as a child puts it in the control tree, so it takes part in the
            // page lifecycle and in normal rendering of this control's contents.
            Controls.Add((Control)PopupPanel);

          }

        }
        /// <summary>
        /// Derived classes return the concrete panel here. CreateChildControls calls it once per
        /// child creation and assigns the result to PopupPanel.
        /// </summary>
        protected abstract IBasePopupPanel InstallPopupPanel();
        /// <summary>
        /// OnPreRender calls this before anything else outside design mode, and before the ID
        /// check.
        /// </summary>
        protected internal abstract void CheckModuleLicense();
        #endregion
        #region OnInit - modified
        /// <summary>
        /// Creates a reference to the DESPage object
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(System.EventArgs e) {
          // The page object is cached before the base Init so the rest of this control's lifecycle
          // can reach browser data and page managers.
          fDESPage = Globals.Page;
          base.OnInit(e);
        }
        #endregion
        #region OnLoad - modified
        protected override void OnLoad(System.EventArgs e) {
          // This fills the cache again when it is empty, such as after OnUnload cleared it, before
          // any Load handlers run.
          if (fDESPage == null)
            fDESPage = Globals.Page;
          base.OnLoad(e);
        }
        #endregion
        #region OnUnload - modified
        protected override void OnUnload(System.EventArgs e) {
          base.OnUnload(e);
          // The page reference is released after the base unload has finished, so handlers that
          // run during the base unload can still use it.
          fDESPage = null;
        }
        #endregion

        #region OnPreRender
        protected override void OnPreRender(System.EventArgs e) {

          // OnPreRender is also called directly by RenderAtDesignTime, RenderOnDemand and
          // OnPreRender_Public, outside the normal lifecycle, so the page object is fetched here
          // if Init never ran.
          if (fDESPage == null)
            fDESPage = Globals.Page;
          // The AJAX manager is told only when there is a live HTTP request. The design-time path
          // has no HttpContext and skips this.
          if (HttpContext.Current != null)
            fDESPage.AJAXManager.ControlInAJAXUpdate(this);

          if (!fInDesignModeB) {
            CheckModuleLicense();
            // Without an ID, the "_PN" and "_TG" suffixes and the client script IDs cannot be
            // formed, so a generic Exception stops the render.
            if (ID == null)
              throw new Exception("Please assign the ID property to this Popup control.");
            if (PopupPanel != null) {
              ((Control)PopupPanel).ID = ID + "_PN";
              if (PopupPanel is IControlSupportsAJAXPanels)
                ((IControlSupportsAJAXPanels)PopupPanel).InAJAXUpdate = InAJAXUpdate;
            }
          }




          // create the one toggle control and hide the other controls that might have been
          // generated.
          ToggleControl = GetToggleControl();
          // The client script from GetOnClickScript looks for this.ClientID + "_TG". Because this
          // control is not a naming container, the child's ClientID comes out as exactly that, so
          // both suffixes must change together.
          ToggleControl.ID = ID + "_TG";
          // Hiding everything and returning here also skips base.OnPreRender, so this control's
          // PreRender event is not raised for browsers without popup support or with JavaScript
          // off.
          if (!fDESPage.Browser.SupportsPopups || !fDESPage.JavaScriptEnabled) {
            // for older browsers, just hide toggle and popup.
            Visible = false;
            ToggleControl.Visible = false;
            ((Control)PopupPanel).Visible = false;
            return;
          } 
          // Only the candidate returned by GetToggleControl is made visible; GetToggleControl has
          // already hidden the others.
          ToggleControl.Visible = true;
          
          // With Div rendering, the browser's inline display value is added as a style. A non-zero
          // ToggleButtonMarginLeftAdjustment, such as 3, becomes "margin-left: 3px".
          if (TagKey == HtmlTextWriterTag.Div) {
          	// for tableless rendering, add the style that makes it inline.
          	// This allow the popup logic to position the window at the right place.
            Style.Add("display", fDESPage.Browser.MakeTableInlineUsingDisplayStyle);
            if (fDESPage.Browser.ToggleButtonMarginLeftAdjustment != 0)
            	Style.Add("margin-left", fDESPage.Browser.ToggleButtonMarginLeftAdjustment.ToString() + "px");            
          }

          // The panel starts hidden, so it appears only when the client toggle script opens it.
          if (PopupPanel != null)
            PopupPanel.InitiallyVisible = false;
          if (!fInDesignModeB) {
            // The Sizing and Popup script files are registered with the page's ScriptFileManager
            // only at run time.
            fDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Sizing);
            fDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Popup);
            // The panel is given absolute positioning at pixel 0,0, with the HorizPosition and
            // VertPosition settings kept separately on this control.
            PopupPanel.Positioning = Positioning.Absolute;
            PopupPanel.Top = Unit.Pixel(0);
            PopupPanel.Left = Unit.Pixel(0);
            // A ZOrder of 0 is treated as unset and replaced by 30000, while any non-zero value
            // set by the page is kept.
            if (PopupPanel.ZOrder == 0)
              // IE, if the LayerController is not used, will treat the z of the underlying control as plus 1,000 from the actual z.
              PopupPanel.ZOrder = 30000;
            // This must be done after PopupPanel is created.
            string vOnClickScript = GetOnClickScript();
            // The "javascript: " prefix is added only to a non-empty script. An override that
            // returns "" leaves the onclick attribute unset on either kind of toggle.
            if (vOnClickScript.Length > 0)
              vOnClickScript = "javascript: " + vOnClickScript;
            // Label and Image are WebControls while the input button is an HtmlControl, so each
            // branch writes onclick through its own Attributes and maps this control's Enabled
            // onto the matching property.
            if (ToggleControl is WebControl) {
              WebControl vWC = (WebControl)ToggleControl;
              if (vOnClickScript.Length > 0)
                vWC.Attributes["onclick"] = vOnClickScript;
              vWC.Enabled = Enabled; // enabled imposed by IControlSupportsAJAXPanels
              if (!vWC.Enabled && !fDESPage.Browser.SupportsDisabledOnImgAndSpan)
                // IE doesn't grey out images or spans. This rectifies it.
                vWC.Style["visibility"] = "hidden";
            } else if (ToggleControl is HtmlControl) {
              HtmlControl vHTC = (HtmlControl)ToggleControl;
              if (vOnClickScript.Length > 0)
                vHTC.Attributes["onclick"] = vOnClickScript;
              // HtmlControl exposes Disabled, the inverse of Enabled, and the same visibility
              // workaround follows for browsers that don't grey out disabled elements.
              vHTC.Disabled = !Enabled;
              if (vHTC.Disabled && !fDESPage.Browser.SupportsDisabledOnImgAndSpan)
                vHTC.Style["visibility"] = "hidden";
            }
          }
          // From here on, CssClass holds the browser-prepared form rather than the raw value;
          // GetToggleControl has already read the raw field above.
          CssClass = StyleSheetManager.PrepCssClassForBrowser(CssClass, this, fDESPage);

          // The base pre-render runs after the toggle and panel are prepared, and mouse-over and
          // tooltip-view setup come after it.
          base.OnPreRender(e);
          if (!fInDesignModeB) {
            SetupPopupOnMouseOver();
            if (fToolTipUsesPopupViewName.Length > 0)
              fDESPage.HintManager.AddToolTipPopupViewToControl(this, fToolTipUsesPopupViewName);       
          } 

        }
        /// <summary>
        /// Prepares the toggle control that matches ToggleType from the existing child controls.
        /// </summary>
        /// <returns>The toggle control, or null if the ToggleType is not defined in this object.</returns>
        protected virtual System.Web.UI.Control GetToggleControl() {
          // All three candidates are hidden first so that, when this runs more than once or
          // ToggleType has changed, only the returned control is left to be made visible.
          fToggleLabel.Visible = false;
          fToggleButton.Visible = false;
          fToggleImage.Visible = false;
          // This fallback writes back to ToggleType, so later reads see Text. In design mode an
          // Image toggle type is kept even without a URL.
          if (!fInDesignModeB && ToggleType == ToggleType.Image && ToggleImageUrl.Length == 0)
            // fall back, no image URL supplied.
            ToggleType = ToggleType.Text;
          // The prepared class is computed once and shared by the three cases; the Button case
          // still tests the raw fCssClass to decide whether to apply it.
          string vCssClass =  fDESPage.StyleSheetManager.PrepCssClassForBrowser(fCssClass, this);

          switch (this.ToggleType) {
            // The label shows ToggleText with the prepared class, and at run time it is registered
            // for button effects with an empty image URL.
            case ToggleType.Text:
              fToggleLabel.Text = ToggleText;
              fToggleLabel.CssClass = vCssClass;
              if (!fInDesignModeB)
                fDESPage.RegisterButtonEffect(fToggleLabel, "", vCssClass, false);
              return fToggleLabel;
            // The button's value is ToggleText. Its class is written through a "className"
            // attribute only when a raw class exists, and no button effect is registered for it.
            case ToggleType.Button:
              fToggleButton.Value = ToggleText;
              if (fCssClass != "")
                fToggleButton.Attributes["className"] = vCssClass;
              return fToggleButton;
            case ToggleType.Image:
              // The URL is first checked against the current browser by ValidateImageUrl and then
              // expanded against the site root.
              fToggleImage.ImageUrl = Globals.ConvertUrlWithSiteRoot(Globals.ValidateImageUrl(ToggleImageUrl, fDESPage.Browser));
              fToggleImage.CssClass = vCssClass;
              // The ID is assigned here as well as in OnPreRender, with the same "_TG" suffix.
              fToggleImage.ID = ID + "_TG";
              fToggleImage.ImageAlign = ToggleImageAlign;
              // FixImageAlignProperty is applied right after ImageAlign is set from
              // ToggleImageAlign.
              Globals.FixImageAlignProperty(fToggleImage);
              if (!fInDesignModeB) {
                // if either Tooltip or toggletext is defined, use it as the tooltip.
                if (ToolTip.Length > 0) {
                  // specified tooltip, use it.
                  fToggleImage.AlternateText = ToolTip;
                } else {
                  // IE will not render a tooltip if both attributes exist.  The one that is empty has no effect.
                  // However, for some screen readers, if an image has no alt attribute, it will read the image filename.
                  // So always define alt attribute.
                  fToggleImage.AlternateText = this.Page.Server.HtmlDecode(ToggleText);
                }
                // The button effect receives the final, converted image URL and the prepared
                // class.
                fDESPage.RegisterButtonEffect(fToggleImage, fToggleImage.ImageUrl, vCssClass, false);
              }
              return fToggleImage;
            default:
              // An undefined ToggleType value returns null, which OnPreRender then uses as the
              // toggle.
              return null;
          }

        }
        protected void SetupPopupOnMouseOver() {
          // The panel is cast to BasePopupPanel, so the panel from InstallPopupPanel must derive
          // from it for mouse-over setup to work.
          Globals.SetupPopupOnMouseOver(this, (BasePopupPanel)PopupPanel, ToggleControl, PopupOnMouseOver, PopupOnMouseOverDelay);
        }
        /// <summary>
        /// Defines the onclick javascript string. For overriding.
        /// </summary>
        /// <returns></returns>
        public virtual string GetOnClickScript() {
          // The panel is resolved to its shared instance, which may be another panel's object. For
          // ClientID "Date1" the script names the toggle 'Date1_TG' and the shared panel by that
          // panel's own ClientID.
          BasePopupPanel vSharedControl = BasePopupPanel.GetSharedControl((BasePopupPanel)PopupPanel);
          return "DES_TogglePopup('" + this.ClientID + "_TG', '" + vSharedControl.ClientID + "');";
        }
        /// <summary>
        /// Returns the ClientID of the shared Popup control on the client.  For overriding.
        /// </summary>
        /// <returns></returns>
        public virtual string GetSharedControlClientID() {
          // The shared panel's client ID comes from the panel itself, which again requires a
          // BasePopupPanel.
          return ((BasePopupPanel)PopupPanel).GetSharedControlClientID();
        }
        #endregion

        #region LoadViewState - modified
        protected override void LoadViewState(object savedState) {
          // The raw saved state goes to ViewStateMgr first and its result is passed to the base.
          // This must mirror the wrapping order in SaveViewState, where the base state is saved
          // first and then wrapped.
          base.LoadViewState(this.ViewStateMgr.LoadViewState(savedState));
        }
        #endregion
        #region SaveViewState - modified
        protected override object SaveViewState() {
          // Visible is forced false only while saving and is restored in finally, even if saving
          // throws. Because tracking is on, the setter also marks VisibleEdited as a side effect.
          if (PreLoadedForAJAX) {
            // Don't save Visible. If we did, it would remember it on the client when its not supposed to.
            bool vVisible = this.Visible;
            object vForViewStateMgr;
            try {
              this.Visible = false;
              vForViewStateMgr = this.ViewStateMgr.SaveViewState(base.SaveViewState());
            } finally {
              this.Visible = vVisible;
            }
            return vForViewStateMgr;
          } else {
            // Here the base state is simply wrapped by ViewStateMgr, including a Visible value
            // that was edited.
            return this.ViewStateMgr.SaveViewState(base.SaveViewState());
          }

        }
        #endregion

        #region RenderAtDesignTime()/IRenderAtDesignTime code - public
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void RenderAtDesignTime() {
          // Design mode stays on for child creation, pre-render and the panel's own design-time
          // render, and finally turns it off even when one of them throws.
          fInDesignModeB = true;
          try {
            CreateChildControls();
            OnPreRender(EventArgs.Empty);
            if (PopupPanel != null && PopupPanel is IRenderAtDesignTime)
              ((IRenderAtDesignTime)PopupPanel).RenderAtDesignTime();
          } finally {
            fInDesignModeB = false;
          }         
        }            
        #endregion

        #region Render
        protected override void Render(System.Web.UI.HtmlTextWriter writer) {
          // Once preloaded, only the shared popup panel is written, never this control's tag or
          // its toggle.
          if (fPreLoadedForAJAX ) {
            // we've been appended to the page.  Override rendering of the control and render just the
            // Popup control.
            RenderPopupControl(writer);
          } else {
            base.Render(writer);
          }
        }
        /// <summary>
        /// This returns false here; a derived class returns true to have RenderContents append the
        /// hidden input after the children.
        /// </summary>
        protected virtual bool NeedsHiddenFields {
          get {
            return false;
          }
        }
        protected override void RenderContents(HtmlTextWriter pWriter) {
          base.RenderContents(pWriter);
          // Hidden fields are written after the child controls, and only with a live HTTP request
          // and when not preloaded for AJAX.
          if (NeedsHiddenFields && HttpContext.Current != null && !fPreLoadedForAJAX)
            RenderHiddenFields(pWriter);
        }
        /// <summary>
        /// Renders a hidden field to store this control's value. Override to supply
        /// the proper content.
        /// </summary>
        protected virtual void RenderHiddenFields(HtmlTextWriter pWriter) {
          // For ClientID and UniqueID both "Date1", this writes an input with id and name
          // "Date1_Value". The name uses UniqueID so that GetHiddenFieldValue can find the posted
          // field.
          pWriter.Write(string.Format("<input type='hidden' id='{0}_Value' name='{1}_Value' value='{2}' />\n",
            ClientID, UniqueID, CreateHiddenFieldValue()));
        }
        /// <summary>
        /// Returns  string that is written into the hidden field in RenderHiddenFields. Override to define the
        /// correct string for your control. It will be read by the overridden
        /// method, GetHiddenFieldValue();
        /// </summary>
        /// <returns></returns>
        protected virtual string CreateHiddenFieldValue() {
          // This returns an empty string here, so the hidden field is posted empty unless
          // overridden.
          return "";
        }
        /// <summary>
        /// Returns the posted value of this control's hidden field.
        /// </summary>
        /// <returns></returns>
        protected virtual string GetHiddenFieldValue() {
          // The form collection is searched for UniqueID + "_Value", and null comes back when no
          // such field was posted.
          return Page.Request.Form[UniqueID + "_Value"];
        }
        #endregion

        #region RenderPopupControl - public
        public virtual void RenderPopupControl(HtmlTextWriter writer) {
            // Nothing is written while Visible is false. The fRendered check stops the shared
            // panel from being written twice when several toggles share it.
            if (Visible) {
                // render only the shared popup control, unless it has already been rendered.
              BasePopupPanel vSharedControl = BasePopupPanel.GetSharedControl((BasePopupPanel)PopupPanel);
                if (!vSharedControl.fRendered)
                  vSharedControl.RenderControl(writer);
            }
        }
        #endregion

        #region OnPreRenderPublic - new
        /// <summary>
        /// Use this method to call OnPreRender when your object is contained in a control
        /// type that wasn't used in ASP.NET as a serverside container.
        /// </summary>
        public void OnPreRender_Public() {
          // Callers outside the normal lifecycle use this to run the full OnPreRender, including
          // its ID check and licensing check.
          OnPreRender(EventArgs.Empty);
        }
        #endregion

        #region GetName - public and INamingObject code
        public virtual String GetName() {
          // The control name from Globals is given a trailing ".", for example "Date1" becomes
          // "Date1.".
          return Globals.GetControlName(this) + ".";
        }
        [Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public INamingObject ParentNamingObject {
          // This returns null and ignores writes, so the control is treated as a top-level naming
          // object.
          get { return null; }
          set {}
        }
        #endregion

        #region InAJAXUpdate - public and IControlSupportsAJAXPanels and IControlRequiresPreLoadInAJAX code
        /// <summary>
        /// OnPreRender copies this flag to the popup panel when the panel supports AJAX panels.
        /// </summary>
        protected bool fInAJAXUpdate = false;
        [DefaultValue(false),
         Category("Behavior"),
         Description("When true, the control will be part of a block of HTML that is being updated by an AJAX callback."),
         OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 60)]
        public virtual bool InAJAXUpdate {
          get { return fInAJAXUpdate; }
          set { fInAJAXUpdate = value; }
        }
        [Obsolete("Replaced by the InAJAXUpdate property. This method still works.", false)]
        public void RegisterForAJAX() {
            // This is equivalent to setting InAJAXUpdate to true.
            InAJAXUpdate = true;
        }
        #region PreLoadForAJAX
        /// <summary>
        /// We are inserting this control into an existing page through AJAX. Use it to make sure the
        /// Popup panel is attached to the page, correctly.
        /// </summary>
        public virtual void PreLoadForAJAX() {
          // The preload flag is set first, then Visible and InAJAXUpdate. Setting Visible after
          // tracking has begun also marks it as edited.
          PreLoadedForAJAX = true;
          Visible = true;
          InAJAXUpdate = true;
        }
        protected bool fPreLoadedForAJAX = false;
        /// <summary>
        /// When using PreLoadForAJAX() method or set to true, some special behaviors happen to prepare this control for
        /// dynamically downloading it. 
        /// It causes Visible to always be true and InAJAXUpdate to be true.
        /// When setting it to true, make sure InAJAXUpdate are set before Render() or RenderControl is called.
        /// </summary>
        [Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool PreLoadedForAJAX {
          get { return fPreLoadedForAJAX; }
          set {
            // A direct set only stores the flag; PreLoadForAJAX is what also sets Visible and
            // InAJAXUpdate to true.
            fPreLoadedForAJAX = value;
          }
        }
        #endregion
        /// <summary>
        /// Both methods are empty here, leaving it to derived controls to mark children or report
        /// connected controls for AJAX.
        /// </summary>
        public virtual void SetChildrenInAJAXUpdate() {}
        public virtual void GetConnectedControls(UniqueControls pControls) {}
        private InAJAXUpdateModified fInAJAXUpdateModified;
        /// <summary>
        /// An access point to an object that the AJAX system sets and maintains.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public InAJAXUpdateModified InAJAXUpdateModified {
          // The value is stored and returned as given, with no logic in this class.
          get { return fInAJAXUpdateModified; }
          set { fInAJAXUpdateModified = value; }
        }
        #endregion

        #region RenderOnDemand - IRenderOnDemand code - public
        /// <summary>
        /// Used during AJAX callback events, it renders this object when it was NOT serialized from the browser to the page. Usually this renders the control that the user did not just click.
        /// </summary>
        /// <param name="writer"></param>
        public void RenderOnDemand(HtmlTextWriter writer) {
          // The control is not taken through the normal lifecycle in this case, so child controls
          // are ensured and pre-render runs before rendering, in that order, because OnPreRender
          // dereferences the toggle candidates created by child creation.
          this.EnsureChildControls();
          OnPreRender(EventArgs.Empty);
          RenderControl(writer);
        }

        internal void EnsureChildControls_Internal() {
          // This internal wrapper lets same-assembly code force child creation, since
          // EnsureChildControls is protected.
          this.EnsureChildControls();
        }
        #endregion
    }
}
