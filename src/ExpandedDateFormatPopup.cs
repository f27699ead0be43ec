/*
 * A popup panel tied to one ExpandedSpecialDatesFormatter. In OnPreRender it copies the
 * formatter's CSS class, width, position, offsets and effect flags onto itself, then lets the base
 * panel render with those values. The popup's own position and behavior properties only carry
 * these values to the base, so anything assigned to them directly is replaced on every prerender.
 * The popup is also forced hidden and absolutely positioned, and gets a pop-down script keyed to
 * the formatter owner's ClientID.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Design;

namespace GarlaNia.DES
{
  [ToolboxItem(false)]
  internal class ExpandedDateFormatPopup : BasePopupPanel, IPopupSetupPosition {
    /// <summary>
    /// Source of every setting copied in OnPreRender; it is private and assigned only by the
    /// constructor.
    /// </summary>
    private ExpandedSpecialDatesFormatter fExpandedDateFormatter;

    /// <summary>
    /// These defaults matter only until OnPreRender overwrites each field from the formatter.
    /// </summary>
    protected HorizPosition fHorizPosition = HorizPosition.RightSidesAlign;
    protected short fHorizPositionOffset = 0;
    protected VertPosition fVertPosition;
    protected short fVertPositionOffset = 0;
    protected string fOnPopup="";
    protected string fOnPopDown="";
    protected bool fIEFixPopupOverList = true;
    protected bool fUsePopupEffect = true;
    protected bool fUseShadowEffect = true;

    public ExpandedDateFormatPopup (ExpandedSpecialDatesFormatter pExpandedDateFormatter) {
      fExpandedDateFormatter = pExpandedDateFormatter;
    }


    [DefaultValue(HorizPosition.RightSidesAlign), Description("Position the popup panel relative to the toggle control."),
    Category("Popup Panel")]
    public virtual HorizPosition HorizPosition {
      get { return fHorizPosition;}
      set { fHorizPosition = value;}
    }
    [DefaultValue(typeof(short),"0"), Description("Adjusts the horizontal position of the popup by a number of pixels to allow more precise positioning for HorizontalPosition."),
    Category("Popup Panel")]
    public virtual short HorizPositionOffset {
      get { return fHorizPositionOffset; }
      set { fHorizPositionOffset = value; }
    }
    [DefaultValue(VertPosition.PopupBelow), Description("Position the popup panel relative to the toggle control."),
    Category("Popup Panel")]
    public virtual VertPosition VertPosition {
      get { return fVertPosition;}
      set { fVertPosition = value;}
    }

    [DefaultValue(typeof(short),"0"), Description("Adjusts the vertical position of the popup by a number of pixels to allow more precise positioning for VertPosition."),
    Category("Popup Panel")]
    public virtual short VertPositionOffset {
      get { return fVertPositionOffset; }
      set { fVertPositionOffset = value; }
    }
    
    
    
    // Client Properties
    [MergableProperty(false), DefaultValue(""),
    Description("Specify a client side javascript function that is called when the control is popping up."), 
    Category("Behavior")]
    public virtual string OnPopup {
      get {return fOnPopup;}
      set {fOnPopup = value;}
    }
    [MergableProperty(false), DefaultValue(""),
    Description("Specify a client side javascript function that is called when the control is popping down."), 
    Category("Behavior")]
    public virtual string OnPopDown {
      get {return fOnPopDown;}
      set {fOnPopDown = value;}
    }
    [Description("Enables a hack to allow popups to appear over listboxes and dropdownlists on Internet Explorer 5.5 and 6.x. If the popup appears transparent, set this to false because the hack is causing the problem. "),
    DefaultValue(true), Category("Behavior")]
    public virtual bool IEFixPopupOverList {
      get {return fIEFixPopupOverList;}
      set {fIEFixPopupOverList = value;}
    }
    [DefaultValue(true), Description("When using Internet Explorer 5 and higher for Windows, this applies an animation to the opening and closing of the popup."),
    Category("Appearance")]
    public virtual bool UsePopupEffect {
      get {return fUsePopupEffect;}
      set {fUsePopupEffect = value;}
    }
    [DefaultValue(true),Description("When using Internet Explorer 5 and higher for Windows, this applies shadow effect to the popup."),
    Category("Appearance")]
    public virtual bool UseShadowEffect {
      get {return fUseShadowEffect;}
      set {fUseShadowEffect = value;}
    }
    protected override void OnPreRender(EventArgs pE) {
      // Falls back to Globals.Page when no page object was assigned, because the CssClass step
      // below calls its StyleSheetManager.
      if (fDESPage == null ) {
        fDESPage = Globals.Page ;
      }

      // Reset on every prerender, so a value set earlier does not carry into rendering.
      fInitiallyVisible = false;
      Positioning = Positioning.Absolute;
      // The formatter's class is passed through PrepCssClassForBrowser with this popup as the
      // control argument, not used as is.
      CssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(fExpandedDateFormatter.CssClass, this);
      Width = fExpandedDateFormatter.Width;
      // An empty formatter Width falls back to 300 pixels; a formatter Width of 250px is kept as
      // 250px.
      if (Width.IsEmpty) {
        Width = new Unit (300, UnitType.Pixel);
      }
      HorizPosition = fExpandedDateFormatter.HorizPosition;
      HorizPositionOffset = fExpandedDateFormatter.HorizPositionOffset;
      VertPosition = fExpandedDateFormatter.VertPosition;
      VertPositionOffset = fExpandedDateFormatter.VertPositionOffset ;
      IEFixPopupOverList = fExpandedDateFormatter.IEFixPopupOverList;
      UsePopupEffect = fExpandedDateFormatter.UsePopupEffect;
      UseShadowEffect = fExpandedDateFormatter.UseShadowEffect;
      // Replaces any OnPopDown set earlier; for an owner with ClientID Cal1 the script is
      // DES_EDFPopDn('Cal1');.
      OnPopDown = "DES_EDFPopDn('" + fExpandedDateFormatter.Owner.ClientID + "');";

      // Called last so the base panel sees all values copied above.
      base.OnPreRender (pE);
    }


    /// <summary>
    /// Delegates the license check to the page object, which OnPreRender fills from Globals.Page
    /// when it is null.
    /// </summary>
    protected internal override void CheckModuleLicense() {
      fDESPage.RequiresDateAndTimeControls() ;
    }
    /// <summary>
    /// Returning true tells the base panel that this popup uses client-side scripts.
    /// </summary>
    protected override bool SupportsClientSideScripts() { 
      return true;
    }
    /// <summary>
    /// Opts this popup into the base panel's shared group handling.
    /// </summary>
    protected override bool EnableSharedGroup {
      get { return true ; }
    }
  }
}
