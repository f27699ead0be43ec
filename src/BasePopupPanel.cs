using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.Design;
using System.Web.UI.WebControls;


namespace GarlaNia.DES
{
   /// <summary>
   /// Defines the core properties and methods to build a panel to act as a popup. 
   /// </summary>
    [Editor(typeof(ExpandedPropertiesEditorComponentEditor), typeof(ComponentEditor))]
   public abstract class BasePopupPanel : Panel, IBasePopupPanel, IControlSupportsAJAXPanels, IControlRequiresPreLoadInAJAX, INamingObject, IRenderOnDemand, IVisibleEdited, IViewStateMgr
   {
      #region Fields

      protected bool fInDesignModeB = false;
      protected DESPage fDESPage;
      protected Positioning fPositioning = Positioning.Default;
      protected Unit fTop = Unit.Empty;
      protected Unit fLeft = Unit.Empty;
      protected int fZOrder = 0;
      protected bool fInitiallyVisible = true;
      protected String fToolTipUsesPopupViewName = "";
      protected String fChangeMonitorGroups = "";

      protected ViewStateMgr fViewStateMgr;
      internal bool fVisibleEdited = false; //true if the visibility is set via .Visible in code while the ViewState is tracked. 

      protected String fSharedGroup = "";
      private String fAltSharedOwnerName = null;

      protected ScriptBuilder fMOScript;

      // True when the HTML is generated on the server side:
      protected internal bool fServerSideHTML = false;

      // True when Render has been called:
      protected internal bool fRendered = false;


      private int fCanOutputClientSideScripts = 0;
      
      // AJAX:
      protected bool fInAJAXUpdate = false;
      protected bool fPreLoadedForAJAX = false;
      private InAJAXUpdateModified fInAJAXUpdateModified = InAJAXUpdateModified.No;
      #endregion

      #region abstract methods

      protected abstract bool SupportsClientSideScripts();

      /// <summary>This checks whether the module is installed and aborts if not, plus manages DemoMode.
      /// This is internal because Professional controls can derive properties that are used for Standard controls.
      /// But the CheckModuleLicense must match the type of control and can't be implemented in the shared property.
      /// So instead, it can make a call to CheckModuleLicense.</summary>
      protected internal abstract void CheckModuleLicense();
      #endregion

      #region properties


      /// <summary>Use to specify the value to place in the style's "position" element.</summary>
      [DefaultValue(typeof(Positioning), "Default")]
      [Category("Layout"), Description("Determines the setting of the style sheet attribute 'Position'.")]
      public virtual Positioning Positioning
      {
         get
         {
            return fPositioning;
         }
         set
         {
            fPositioning = value;
         }
      }
      /// <summary> You can no longer get the value.</summary>
      [DefaultValue(typeof(Positioning), "Default")]
      [Browsable(false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Obsolete("New property name: Positioning. This name still works for SET but not for GET.")]
      public Positioning xPositioning
      {
         get
         {
            // The obsolete alias always returns Default. Only its setter forwards to Positioning.
            return Positioning.Default;
         }
         set
         {
            this.Positioning = value;
         }
      }

      /// <summary>Use to specify the value to place in the style's "top" element.</summary>
      [DefaultValue(typeof(Unit), "")]
      [Category("Layout"), Description("The top position when Positioning is Relative or Absolute.")]
      public virtual Unit Top
      {
         get
         {
            return fTop;
         }
         set
         {
            fTop = value;
         }
      }

      /// <summary> You can no longer get the value.</summary>
      [DefaultValue(typeof(Unit), "")]
      [Browsable(false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Obsolete("New property name: Top. This name still works for SET but not for GET.")]
      public Unit xTop
      {
         get
         {
            return Unit.Empty;
         }
         set
         {
            Top = value;
         }
      }

      /// <summary>Use to specify the value to place in the style's "left" element.</summary>
      [DefaultValue(typeof(Unit), "")]
      [Category("Layout"), Description("The left position when Positioning is Relative or Absolute.")]
      public virtual Unit Left
      {
         get
         {
            return fLeft;
         }
         set
         {
            fLeft = value;
         }
      }

      /// <summary> You can no longer get the value.</summary>
      [DefaultValue(typeof(Unit), "")]
      [Browsable(false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Obsolete("New property name: Left. This name still works for SET but not for GET.")]
      public Unit xLeft
      {
         get
         {
            return Unit.Empty;
         }
         set
         {
            Left = value;
         }
      }


      /// <summary>Use to specify the value to place in the style's "z-index" element.</summary>
      [DefaultValue(0)]
      [Category("Layout"), Description("The z-order position when Positioning is Relative or Absolute.")]
      public virtual int ZOrder
      {
         get
         {
            return fZOrder;
         }
         set
         {
            fZOrder = value;
         }
      }
      /// <summary> You can no longer get the value.</summary>
      [DefaultValue(0)]
      [Browsable(false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Obsolete("New property name: ZOrder. This name still works for SET but not for GET.")]
      public int xZOrder
      {
         get
         {
            return 0;
         }
         set
         {
            ZOrder = value;
         }
      }
      /// <summary> True if the popup is initially visible.</summary>
      [Browsable(false)]
      [DefaultValue(true)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public virtual bool InitiallyVisible
      {
         get
         {
            return fInitiallyVisible;
         }
         set
         {
            fInitiallyVisible = value;
         }
      }

      /// <summary> You can no longer get the value. It is always true.</summary>
      [Browsable(false)]
      [DefaultValue(true)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Obsolete("New property name: InitiallyVisible. This name still works for SET but not for GET.")]
      public bool xInitiallyVisibleB
      {
         get
         {
            return true;
         }
         set
         {
            InitiallyVisible = value;
         }
      }

      /// <summary> You can no longer set the property. External code should use the GarlaNia.DES.Globals.Page.Browser property instead.</summary>
      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Obsolete("Replaced by the GarlaNia.DES.Globals.Page.Browser property. This name still works.")]
      public TrueBrowser xTrueBrowser
      {
         get
         {
            return Globals.Page.Browser;
         }
      }

      /// <summary>The ViewStateMgr interface used to manage the ViewState. Specify an alternate object if you want to overlay 
      /// the ViewState with alternate storage.</summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public virtual ViewStateMgr ViewStateMgr
      {
         get
         {
            if (fViewStateMgr == null)
            {
               // The manager is created lazily on first use and wraps this control's ViewState
               // bag.
               fViewStateMgr = new ViewStateMgr(this, this.ViewState);
            }
            return fViewStateMgr;
         }
      }


      /// <summary>Hides the control's HTML when set to false.</summary>
      public override bool Visible
      {
         get
         {
            return base.Visible;
         }
         set
         {
            base.Visible = value;
            if (this.IsTrackingViewState)
            {
               // The setter only flags an edit once ViewState tracking has begun. An assignment
               // made while the markup or ViewState is being applied is not counted. PopupToggle
               // reads this flag to decide whether to restore the ViewState value.
               if (base.Visible == value) fVisibleEdited = true;
            }
         }
      }

      /// <summary>If true, the Visible property has been modified from what it was set to in the ViewState.
      /// Configurable Panel's PopupToggle uses this to restore the ViewState value</summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public bool VisibleEdited
      {
         get
         {
            return fVisibleEdited;
         }
      }
      [Description("The Cascading Style Sheet for the overall control. It supplies the background, borders, and fonts (except those inside tables).")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public override String CssClass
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

      /// <summary>The legend shown in the panel's grouping box. This hides the built-in property as a browsable property.</summary>
      [Browsable(false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public override String GroupingText
      {
         get
         {
            return base.GroupingText;
         }
         set
         {
            base.GroupingText = value;
         }
      }


      /// <summary>A legacy setting. No longer used.</summary>
      [Category("Appearance"), Browsable(false)]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 1000)]
      public override ScrollBars ScrollBars
      {
         get
         {
            return base.ScrollBars;
         }
         set
         {
            base.ScrollBars = value;
         }
      }

      /// <summary>Determines the direction of the text contained within this panel.</summary>
      [Category("Appearance")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 1010)]
      public override ContentDirection Direction
      {
         get
         {
            return base.Direction;
         }
         set
         {
            base.Direction = value;
         }
      }

      /// <summary>
      /// When using a regular <see href="http://www.w3.org/TR/WCAG10-TECHS/#alternate-text-title" >tooltip</see> and you want the standard tooltip replaced
      /// by a PopupView, this determines which globally defined PopupView is used. Specify the name, "" to use the
      /// standard tooltip, or "{DEFAULT}" to select the name defined globally in
      /// HintManager.DefaultToolTipPopupViewName. Tooltips are only converted to PopupViews based on the HintManager.EnableToolTipsUsePopupViews property.
      ///  This is appropriate for when the tooltip contains more than simple text.
      /// </summary>
      [Editor(typeof(HintPopupViewTypeEditor), typeof(UITypeEditor))]
      [Category("Overall Appearance"), Description("When using a tooltip and you want the standard tooltip replaced by a PopupView, this determines which globally defined PopupView is used. Specify the name, \"\" to use the standard tooltip, or \"{DEFAULT}\" to select the name defined globally in DefaultToolTipPopupViewName. Tooltips are only converted to PopupViews based on the HintManager.EnableToolTipsUsePopupViews property.")]
      [DefaultValue("")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 145)]
      [NotifyParentProperty(true)]
      public virtual String ToolTipUsesPopupViewName
      {
         get
         {
            return fToolTipUsesPopupViewName;
         }
         set
         {
            // Trim is called on the value, so assigning null throws here. Surrounding spaces are
            // never stored.
            fToolTipUsesPopupViewName = value.Trim();
         }
      }

      /// <summary>Act as a source of data to save into the ChangeMonitor, if that object is being used. This specifies one or more groups that should be considered changed when this control is edited. For multiple groups, use a pipe delimited list. For all groups, use "*".</summary>
      [DefaultValue("")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 150)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false), Description("When using the ChangeMonitor, the group name(s) defined here are marked changed when this control is edited. For multiple groups, use a pipe delimited list. For all groups, use \"*\"."), Category("Behavior")]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public virtual String ChangeMonitorGroups
      {
         get
         {
            return fChangeMonitorGroups;
         }
         set
         {
            fChangeMonitorGroups = value.Trim();
         }
      }


      /// <summary>Return whether this control supports the ChangeMonitorGroups property.</summary>
      [EditorBrowsable(EditorBrowsableState.Never)]
      protected virtual bool SupportsChangeMonitorGroups
      {
         get
         {
            return false;
         }
      }

      /// <summary>
      /// Allows multiple controls to share a common popup control simply by having the same value in this property.
      /// Popups of the same owner name with the same value in this property share one control.
      /// To change the owner name used by the sharing logic, use SetSharedOwnerName.
      /// </summary>
      [DefaultValue("")]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false), Description("Allows multiple controls to share a common popup control simply by having the same value in this property. Change its value if you want the popup to generate its own HTML."), Editor(typeof(StringTypeEditor), typeof(UITypeEditor)), Category("Shared Control")]
      public virtual String SharedGroup
      {
         get
         {
            return fSharedGroup;
         }
         set
         {
            // A non-empty group is rejected unless the derived control enables sharing. An empty
            // value is always accepted.
            if (value.Length > 0)
            {
               if (!EnableSharedGroup)
               {
                  throw new ArgumentException("This control does not support the SharedGroup property.");
               }
            }
            
            fSharedGroup = value;
         }
      }
      /// <summary>You can no longer get the value</summary>
      [Browsable(false)]
      [DefaultValue("")]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [Obsolete("New property name: SharedGroup. This name still works for SET but not for GET.")]
      public String xSharedGroup
      {
         get
         {
            return "";
         }
         set
         {
            SharedGroup = value;
         }
      }

      /// <summary>Returns the name of this object for use by the SharedGroup logic. 
      /// By default that is the class's Name property. Use SetSharedOwnerName
      /// to change it.</summary>
      /// <returns> The string.</returns>
      protected internal virtual String GetSharedOwnerName()
      {
         // An alternate owner name, once set, replaces the type name in the sharing key. Controls
         // of different types can therefore share a popup, or controls of one type can be split
         // apart.
         if (fAltSharedOwnerName != null) return fAltSharedOwnerName;
         return this.GetType().Name;
      }

      /// <summary>Changes the owner name used by the SharedGroup logic.
      /// The default is not to call this and it uses GetType().Name
      /// to represent the control's type.
      /// </summary>
      /// <param name="pSharedOwnerName">The string to inject into the sharing logic.</param>
      public virtual void SetSharedOwnerName(String pSharedOwnerName)
      {
         fAltSharedOwnerName = pSharedOwnerName;
      }

      /// <summary>Return whether this control supports the SharedGroup logic</summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      protected virtual bool EnableSharedGroup
      {
         get
         {
            return false;
         }
      }
      /// <summary>Returns the first instance of this object based on the sharing logic and GetSharedOwnerName.
      /// If another control was found first, this control's Visible property is set to false.</summary>
      /// <returns> the shared control.</returns>
      public static BasePopupPanel GetSharedControl(BasePopupPanel pControl)
      {
         // With no HTTP context, as at design time, there is no page-wide table to share through,
         // so the control stands alone.
         if (System.Web.HttpContext.Current == null) return pControl; // design mode
         if (pControl.EnableSharedGroup == false) return pControl;
         
         Hashtable lSharedControls = Globals.Page.SharedControls;
         // The key joins the owner name and the group with no separator. For example, owner
         // "DateTextBox" with group "G1" gives "DateTextBoxG1". An empty SharedGroup therefore
         // still makes every instance of the same owner name share one popup, provided
         // EnableSharedGroup is true.
         String lKey = pControl.GetSharedOwnerName() + pControl.SharedGroup;

         BasePopupPanel loCtrl = (BasePopupPanel)lSharedControls[lKey];
         // The first control registered under a key becomes the shared one for the whole request.
         // Every later caller with the same key is hidden and receives the first control instead.
         if (loCtrl != null)
         {
            // A control asking for itself again must not hide itself. Calling this repeatedly for
            // the first owner is harmless.
            if (loCtrl != pControl) 
            {
               pControl.Visible = false;
            }
            return loCtrl;
         }
         // This is reached only when the key is absent, so Add cannot meet a duplicate key here.
         lSharedControls.Add(lKey, pControl);
          return pControl;
      }
      /// <summary> Gets the ClientID of the shared control. If not found, it returns the ClientID of this control.</summary>
      /// <returns></returns>
      public virtual String GetSharedControlClientID()
      {
         BasePopupPanel loControl = GetSharedControl(this);
         return loControl.ClientID;
      }

      #endregion


      #region methods
      /// <summary> Provides that any other controls that it is created in CreateChildControls.</summary>
      protected override void CreateChildControls()
      {
         // The page reference is filled here too, because child controls can be created before
         // OnInit or OnLoad has run.
         if (fDESPage == null) fDESPage = Globals.Page;
         base.CreateChildControls();
      }
      /// <summary> Provides that any other controls that it is created in CreateChildControls. It creates controls after the initial ones.</summary>
      protected virtual void CreateRemainingChildControls()
      {
         // child classes override this
      }
      /// <summary> Takes the control's properties and sets up the child controls to match them</summary>
      protected virtual void ApplyPropertiesToControls()
      {
         // child classes override this
      }
      /// <summary>Derived controls set this up to allow control's properties to adapt laguange specific text for client side scripts.</summary> 
      protected virtual void SetupClientSideCultureInfo(ClientSideCultureInfo pClientSideCultureInfo)
      {
      }
      /// <summary>
      /// When overridden, the method adds stylesheet files to the page via the StyleSheetManager.
      /// </summary>
      /// <param name="pStyleSheetManager">Object with AddStyleSheet to register stylesheet files</param>
      protected virtual void SetupStyleSheetFiles(StyleSheetManager pStyleSheetManager)
      {
         // Derived controls override this
      }

      /// <summary>
      /// Applies the Positioning, Top, Left and ZOrder properties to the control's style.
      /// </summary>
      protected virtual void ApplyPositioning()
      {
         // When Positioning is Default the existing style is left completely untouched, including
         // any position, top or left the page author set directly.
         if (this.Positioning != Positioning.Default)
         {
            // The keys are copied into an array first, because removing entries from the style
            // collection while enumerating its keys would invalidate the enumeration.
            Object[] lKeys = new Object[this.Style.Count];
            this.Style.Keys.CopyTo(lKeys, 0);
            for (int I = 0; I < lKeys.Length; I++)
            {
               // The comparison ignores case, so a style set as "Top" or "Z-Index" is also removed
               // before the new values are written.
               String lElement = lKeys[I].ToString().ToLower();
               if (lElement == "position" || lElement == "top" ||
                  lElement == "left" || lElement == "z-index")
                  this.Style.Remove(lKeys[I].ToString());

            }
            // The enum name becomes the CSS value. For example, Positioning.Absolute gives
            // "absolute".
            this.Style["position"] = this.Positioning.ToString().ToLower();
            if (!Top.IsEmpty)
            {
               // Unit.ToString yields the CSS text. For example, 10 pixels gives "10px".
               this.Style["top"] = Top.ToString().ToLower();
            }
            if (!Left.IsEmpty)
            {
               this.Style["left"] = Left.ToString().ToLower();
            }
            // Only positive values are written. Zero or a negative ZOrder leaves z-index unset.
            if (ZOrder > 0)
            {
               this.Style["z-index"] = ZOrder.ToString();
            }
         }
      }

      /// <summary>
      /// Called from PreRender to setup JavaScript to inject into the page.
      /// </summary>
      protected virtual void SetupClientSideScripts()
      {
         AJAXManager lAJAXManager = fDESPage.AJAXManager;

         // Outside a callback, scripts are always set up. During a callback, they are set up only
         // for controls registered for AJAX.
         if (!lAJAXManager.InCallback || AJAXManager.IsRegisteredForAJAX(this))
         {
            RegisterScriptFiles(fDESPage.ScriptFileManager);

            SetupMainObjectScript(lAJAXManager);
            SetupPopupObjectScript(lAJAXManager);
            SetupOtherScripts(lAJAXManager);
         }
      }

      /// <summary>Place code here that registers script files.</summary>
      protected virtual void RegisterScriptFiles(ScriptFileManager pScriptFileManager)
      {
      }

      /// <summary> Override this to implement scripts after the  main object and popup scripts are setup.</summary>
      protected virtual void SetupOtherScripts(AJAXManager pAJAXManager)
      {
      }

      /// <summary> Code that sets up the client side scripts required for the main object. This
      /// checks the object to see if there is logic required.</summary>
      protected virtual void SetupMainObjectScript(AJAXManager pAJAXManager)
      {

         MainObjectType lType = GetMainObjectType();
         if (lType != MainObjectType.None)
         {
            // The main-object script file is registered only when the control needs a main object.
            // A type of None produces no main-object script at all.
            fDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.MainObj);
            fMOScript = new ScriptBuilder();
            fMOScript.StartObject();

            fMOScript.RegisterValue("id", this.ClientID);
            fMOScript.RegisterValue("Type", Convert.ToInt16(lType));
            // The IsPopup flag is set when the panel sits directly inside a BasePopupToggle.
            if (this.Parent is BasePopupToggle)
            {
               fMOScript.RegisterValue("IsPopup", 1);
            }
            if (this is IClientSideCreatesHTML)
            {
               IClientSideCreatesHTML lThis = this as IClientSideCreatesHTML;
               // BL is sent for BrowserLoads and InitEvt for None. Other modes send neither flag.
               if (lThis.ClientSideCreatesHTML == ClientSideCreatesHTML.BrowserLoads) fMOScript.RegisterValue("BL", 1);
               else if (lThis.ClientSideCreatesHTML == ClientSideCreatesHTML.None) fMOScript.RegisterValue("InitEvt", 1);
            }

            SetupMainObjectProperties(fMOScript);

            if (this is IMouseOverEffect) MouseOverEffects.AddClientSideProperties((IMouseOverEffect)this, fMOScript);
            // CMG is only sent when the control supports change groups, the interactive pages
            // module is present and the page's change monitor is enabled. The value is
            // upper-cased.
            if (this.SupportsChangeMonitorGroups && ProductLicensing.InteractivePagesFound)
            {
               if (fDESPage.ChangeMonitor.IsEnabled()) fMOScript.RegisterValue("CMG", ChangeMonitorGroups.ToUpper());
            }

            fMOScript.EndElement();

            // In a callback the script goes into the callback response, and only when this control
            // is part of the update. Otherwise it becomes a startup script. The final number
            // orders it among startup scripts: 30 here runs after the popup script at 20 and the
            // placeholder block at 10.
            if (pAJAXManager.InCallback)
            {
               if (pAJAXManager.ControlInAJAXUpdate((IControlSupportsAJAXPanels)this))
               {
                  pAJAXManager.AddScriptToCallback(this, fMOScript, ScriptFunction.DES_InitMO, AJAXManager.cMainObject);
               }
            }
            else
            {
               fDESPage.ClientScripts.RegisterStartupScript("", "DES_InitMO(" + fMOScript.GetScript() + ",0);", true, 30);
            }
         }
      }

      /// <summary> Determines what type of main object should be represented inside of JavaScript. This is implemented
      /// as a function to allow the object to determine its type based on property settings.</summary>
      protected virtual MainObjectType GetMainObjectType()
      {
         return MainObjectType.None;
      }

      /// <summary> Sets up the script for the main object based on the properties of the object. The method first
      /// calls the base class.</summary>
      protected virtual void SetupMainObjectProperties(ScriptBuilder pScriptBuilder)
      {

      }

      /// <summary> Code that sets up the client side scripts required for the popup. This
      /// checks the object to see if there is logic required.</summary>
      protected virtual void SetupPopupObjectScript(AJAXManager pAJAXManager)
      {
         IPopupSetupPosition lPopup = null; //null or suported object.

         // The positioning settings come from this panel when it implements the interface itself,
         // and otherwise from its parent. With neither, no popup script is produced.
         if (this is IPopupSetupPosition)
         {
            lPopup = (IPopupSetupPosition)this;
         }
         else if (this.Parent is IPopupSetupPosition)
         {
            lPopup = (IPopupSetupPosition)this.Parent;
         }

         if (lPopup != null)
         {
            ScriptBuilder lPOScript = new ScriptBuilder();

            // Is the Parent a BasePopupToggle?
            if (this.Parent is BasePopupToggle)
            {
               // Inside a toggle, the popup script points at the shared control's element, so
               // several toggles can open one popup. The owner ID is the toggle itself.
               Control lShared = this.EnableSharedGroup ? GetSharedControl(this) : this;
               CreatePopupObjectScript(lPOScript, "", lPopup, lShared.ClientID, ((BasePopupToggle)this.Parent).ClientID);
            }
            else
            {
               CreatePopupObjectScript(lPOScript, "", lPopup, this.ClientID, "");
            }
            if (pAJAXManager.InCallback)
            {
               if (pAJAXManager.ControlInAJAXUpdate((IControlSupportsAJAXPanels)this))
               {
                  pAJAXManager.AddScriptToCallback(this, lPOScript, ScriptFunction.DES_InitPopup, AJAXManager.cPopupObject);
               }
            }
            else
            {
               fDESPage.ClientScripts.RegisterStartupScript("", "DES_InitPopup(" + lPOScript.GetScript() + ");", true, 20);
            }
         }
      }
      /// <summary>Creates a popup object script element based on an IPopupSetupPosition control.</summary>
      public static void CreatePopupObjectScript(ScriptBuilder pScript, String pPropertyName,
         IPopupSetupPosition pPopup, String pID, String pParentID)
      {
         DESPage lPage = Globals.Page;
         IPopupSupportsCallouts lCallout = null;
         if (pPopup is IPopupSupportsCallouts)
         {
            lCallout = (IPopupSupportsCallouts)pPopup;
         }

         lPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Sizing);
         lPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Popup);

         // With a property name the object is written as a named property of an enclosing object.
         // Otherwise it is written as a standalone object.
         if (pPropertyName.Length > 0)
         {
            pScript.StartObjectProperty(pPropertyName);
         }
         else
         {
            pScript.StartObject();
         }
         pScript.RegisterValue("id", pID);
         if (pParentID.Length > 0)
         {
            pScript.RegisterValue("OwnID", pParentID);
         }
         // Only values that differ from the defaults, RightSidesAlign and BelowControl, are sent.
         // The client side presumably assumes those defaults. The offsets are likewise omitted
         // when zero.
         if (pPopup.HorizPosition != HorizPosition.RightSidesAlign)
         {
            pScript.RegisterValue("HPos", Convert.ToInt16(pPopup.HorizPosition));
         }
         if (pPopup.VertPosition != VertPosition.PopupBelow)
         {
            pScript.RegisterValue("VPos", Convert.ToInt16(pPopup.VertPosition));
         }
         if (pPopup.HorizPositionOffset != 0)
         {
            pScript.RegisterValue("HPosOf", pPopup.HorizPositionOffset);
         }
         if (pPopup.VertPositionOffset != 0)
         {
            pScript.RegisterValue("VPosOf", pPopup.VertPositionOffset);
         }
         if (pPopup.UsePopupEffect || pPopup.UseShadowEffect)
         {
            // Popup and shadow effects are sent only for browsers that support filter styles.
            // Elsewhere both are silently dropped.
            if (lPage.Browser.SupportsFilterStyles)
            {
               lPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Filter);
               if (pPopup.UsePopupEffect)
               {
                  pScript.RegisterValue("PUT", 1);
               }
               if (pPopup.UseShadowEffect)
               {
                  // Callouts handle the shadow themselves.
                  if (lCallout == null || lCallout.EnableCallouts == false)
                  {
                     // When callouts are enabled the shadow flag is withheld, because the callout
                     // draws the shadow.
                     pScript.RegisterValue("PUS", 1);
                  }
               }
            }
         }
         if (pPopup.OnPopup.Length > 0)
         {
            // The handler text is prefixed with "javascript: " before it is sent.
            pScript.RegisterValue("onpopup", "javascript: " + pPopup.OnPopup);
         }
         if (pPopup.OnPopDown.Length > 0)
         {
            pScript.RegisterValue("onpopdown", "javascript: " + pPopup.OnPopDown);
         }
         if (pPopup.IEFixPopupOverList && lPage.Browser.NeedsPopupFix)
         {
            pScript.RegisterValue("IEFix", 1);
         }

         // Callouts:
         if (lCallout != null && lCallout.EnableCallouts)
         {
            lPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Callouts);
            // The callout folder is resolved against the site root before it is sent to the
            // browser.
            pScript.RegisterValue("COUrl", Globals.ConvertUrlWithSiteRoot(lCallout.CalloutUrlFolder));
            pScript.RegisterValue("COLRW", lCallout.CalloutLeftRightSize.Width);
            pScript.RegisterValue("COLRH", lCallout.CalloutLeftRightSize.Height);
            pScript.RegisterValue("COTBW", lCallout.CalloutTopBottomSize.Width);
            pScript.RegisterValue("COTBH", lCallout.CalloutTopBottomSize.Height);
            pScript.RegisterValue("COfs", lCallout.CalloutOffsetAlongSide);
            pScript.RegisterValue("COPct", lCallout.CalloutOffsetIntoAnchorPercent);
         }

         pScript.EndElement();
      }

      /// <summary>Called before rendering to prepare the css class property for the browser.</summary>
      protected virtual void FixCssClassProperties()
      {
         // The browser-prepared CSS class is written back into CssClass, so the property holds the
         // adjusted value after PreRender.
         CssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser(CssClass, this);
      }

      /// <summary>
      /// Overridden to provide for event handling.
      /// </summary>
      /// <param name="e"></param>
      protected override void OnInit(EventArgs e)
      {
         if (fDESPage == null)
         {
            fDESPage = Globals.Page;
         }
         base.OnInit(e);
      }
      /// <summary>
      /// Overridden to provide for event handling.
      /// </summary>
      /// <param name="e"></param>
      protected override void OnLoad(EventArgs e)
      {
         if (fDESPage == null)
         {
            fDESPage = Globals.Page;
         }
         base.OnLoad(e);
      }
      /// <summary>
      /// Overridden to provide for event handling.
      /// </summary>
      /// <param name="e"></param>
      protected override void OnUnload(EventArgs e)
      {
         base.OnUnload(e);
         // The page reference is dropped at unload so the next request looks the page up again
         // rather than reusing a stale one.
         fDESPage = null; // May have changed.
      }
      /// <summary>
      /// Overridden to provide for event handling. Place your code in PreRender instead of this one.
      /// </summary>
      /// <param name="e"></param>
      protected override void OnPreRender(EventArgs e)
      {
         // A missing ID is rejected at run time because the client ID is used in the registered
         // scripts and the shared lookup.
         if (!fInDesignModeB && this.ID == null)
            throw new Exception("Please assign the ID property to this " + this.GetType().Name + " control.");

         // The license check runs before any setup work, so an unlicensed control stops before
         // registering anything with the page.
         CheckModuleLicense();

         if (fDESPage == null)
         {
            fDESPage = Globals.Page;
         }

         // The call's result is discarded. It is made here for its effect on the AJAX manager and
         // is skipped when there is no HTTP context.
         if (System.Web.HttpContext.Current != null) 
            fDESPage.AJAXManager.ControlInAJAXUpdate((IControlSupportsAJAXPanels)this);


         if (this is IClientSideCreatesHTML)
         {
            IClientSideCreatesHTML lThis = this as IClientSideCreatesHTML;
            // Client-created HTML is forced off when it cannot work: at design time, when the
            // browser lacks support, or when scripts cannot be output. In those cases the server
            // writes the HTML.
            if (fInDesignModeB || fDESPage.Browser.SupportsClientSideCreatesHTML == false ||
               CanOutputClientSideScripts() == false)
            {
               lThis.ClientSideCreatesHTML = ClientSideCreatesHTML.None;
            }
            else if (InitiallyVisible && lThis.ClientSideCreatesHTML == ClientSideCreatesHTML.FirstPopup)
            {
               lThis.ClientSideCreatesHTML = ClientSideCreatesHTML.BrowserLoads;
            }
            else if (lThis.ClientSideCreatesHTML == ClientSideCreatesHTML.Default)
            {
               // Default resolves to a page-wide setting. One setting applies to on-page panels
               // and another to panels that start as popups.
               if (InitiallyVisible) lThis.ClientSideCreatesHTML = Globals.DefaultClientSideCreatesHTMLOnPage;
               else lThis.ClientSideCreatesHTML = Globals.DefaultClientSideCreatesHTMLPopup;
            }

            // Only None and EventScripts leave the HTML to the server. Every other mode has script
            // build it.
            fServerSideHTML = (lThis.ClientSideCreatesHTML == ClientSideCreatesHTML.None ||
               lThis.ClientSideCreatesHTML == ClientSideCreatesHTML.EventScripts);

         }

         if (fInDesignModeB == false)
         {
            FixCssClassProperties();
         }


         // Child controls are completed and properties applied even when the control is hidden,
         // before the visibility check below.
         CreateRemainingChildControls();
         ApplyPropertiesToControls();
         // A hidden control registers no stylesheets, page hooks, positioning or scripts.
         if (Visible == false) return; // No point to doing the rest.

         SetupStyleSheetFiles(fDESPage.StyleSheetManager);

         fDESPage.RegisterWithPage();

         base.OnPreRender(e);

         // At design time the base PreRender still runs, but positioning and client scripts are
         // not applied.
         if (fInDesignModeB) return;

         ApplyPositioning();

         if (!fInitiallyVisible)
         {
            // A popup that starts hidden is kept in the layout but not shown. Script later reveals
            // it, and the placeholder gives it a home in the page.
            this.Style["visibility"] = "hidden";
            SetupPopupPlaceholder();
         }

         // Promotes tooltips to popup views
         if (fToolTipUsesPopupViewName.Length > 0)
         {
            fDESPage.HintManager.AddToolTipPopupViewToControl(this, fToolTipUsesPopupViewName);
         }

         // Culture text for scripts is set up only when scripts will actually be output.
         if (CanOutputClientSideScripts())
         {
            SetupClientSideScripts();
            SetupClientSideCultureInfo(fDESPage.MoreCultureInfo);
         }
      }


      /// <summary>
      /// Overridden to provide for event handling. Do not place logic here.
      /// </summary>
      protected override void Render(HtmlTextWriter pWriter)
      {
         if (System.Web.HttpContext.Current == null)
         {
            base.Render(pWriter);
            return;
         }
         if (fDESPage == null)
         {
            fDESPage = Globals.Page;
         }
         // During a non-debug callback, a popup that starts hidden is not written into the
         // response because script injects it. It is still marked rendered so later logic treats
         // it as done.
         if (!fInitiallyVisible && fDESPage.AJAXManager.InCallback && !fDESPage.AJAXManager.DebugMode)
         {
            // AJAX callback processing, we don't need to render the popup because it will be injected by script. In debug mode
            // we want it to render.
            fRendered = true;
            return;
         }
         // A panel preloaded for AJAX writes only its popup controls and skips its own outer tag
         // and scripts.
         if (fPreLoadedForAJAX)
         {
            // Preloaded for AJAX: only the popup controls are rendered.

            if (System.Web.HttpContext.Current != null) RenderPopupControls(pWriter, false); 
            fRendered = true;
            return;
         }

         // Html32TextWriter can substitute other markup for DIV tags. When the browser handles
         // DIVs well, the panel is written through a plain HtmlTextWriter over the same underlying
         // writer so that it stays a DIV.
         if (pWriter is Html32TextWriter && fDESPage.Browser.DIVGoodContainer)
         {
            // Html32TextWriter may replace DIV tags. So 
            // use a temporary HtmlTextWriter that does not do that. This yields DIV tags.

            HtmlTextWriter lTempWriter = new HtmlTextWriter(pWriter.InnerWriter);
            try
            {
               base.Render(lTempWriter);
               if (System.Web.HttpContext.Current != null && CanOutputClientSideScripts())
               {
                  // Scripts are written to the original writer after the temporary writer has
                  // produced the panel, and both share one inner writer, so the order in the
                  // output is kept.
                  RenderOutputScripts(pWriter);
               }
            }
            finally
            {
               // The temporary writer is flushed so its buffered text reaches the shared inner
               // writer before the original writer continues. Its InnerWriter is then cleared so
               // it no longer refers to the page's output writer.
               lTempWriter.Flush();
               lTempWriter.InnerWriter = null;
            }
         }
         else
         {
            base.Render(pWriter);
            if (System.Web.HttpContext.Current != null && CanOutputClientSideScripts())
               RenderOutputScripts(pWriter);
         }
         fRendered = true;
      }

      /// <summary>Override to render any hidden fields.</summary>
      protected override void RenderContents(HtmlTextWriter pWriter)
      {
         base.RenderContents(pWriter);
         if (System.Web.HttpContext.Current != null)
            RenderHiddenFields(pWriter);
      }

      /// <summary>Override to render input fields</summary>
      protected virtual void RenderHiddenFields(HtmlTextWriter pWriter)
      {
      }
      /// <summary>
      /// Renders client side script. This takes into account whether AJAX is being used
      /// and if we are in an AJAX callback or not.
      /// </summary>
      /// <param name="pWriter"></param>
      protected virtual void RenderOutputScripts(HtmlTextWriter pWriter)
      {
         // This matches the skip in Render. A popup that starts hidden gets its scripts through
         // the callback path rather than from render output.
         if (!fInitiallyVisible && fDESPage.AJAXManager.InCallback) return;

         if (System.Web.HttpContext.Current != null)
            fDESPage.AJAXManager.OutputScriptsFromRender(this, pWriter);
      }
      /// <summary>Renders the child controls when the panel is used as a popup. Derived classes override this.
      /// </summary>
      /// <param name="pWriter">The HtmlTextWriter to render into</param>
      /// <param name="pNeedPreRender">If true and this is a BasePopupPanel, the OnPreRender method of 
      /// this BasePopupPanel has not be called, so it must be called.</param>
      public virtual void RenderPopupControls(HtmlTextWriter pWriter, bool pNeedPreRender)
      {
      }

      /// <summary>Returns true if the control support client side scripts and the browser has JavaScript
      /// enabled.</summary>
      public virtual bool CanOutputClientSideScripts()
      {
         // The result is cached in a tri-state field: 0 means not yet computed, 1 means scripts
         // may be output and 2 means they may not. The whole && chain decides between 1 and 2
         // because the conditional operator binds more loosely than &&. A popup that is not
         // initially visible also needs the browser to support popups.
         if (fCanOutputClientSideScripts == 0)
            fCanOutputClientSideScripts = fDESPage.JavaScriptEnabled
               && fDESPage.Browser.SupportsJavaScript1_2 &&
               SupportsClientSideScripts() && (fInitiallyVisible || fDESPage.Browser.SupportsPopups) ? 1 : 2;
         return fCanOutputClientSideScripts == 1;
      }

      /// <summary>
      /// Provides access to OnPreRender for the renderer.
      /// </summary>
      public void OnPreRender_Public()
      {
         // This exposes PreRender to an external renderer. It repeats all of PreRender's work each
         // time it is called.
         OnPreRender(EventArgs.Empty);
      }

      /// <summary>
      /// Called during PreRender when the popup needs to have a place in the page.
      /// </summary>
      public virtual void SetupPopupPlaceholder()
      {
         // No placeholder is added during a callback, because the page's script blocks are not
         // re-emitted then.
         if (fDESPage.AJAXManager.InCallback)
            return;
         // The placeholder DIV is registered once per page, however many hidden popups ask for it.
         if (!fDESPage.ClientScripts.IsClientScriptBlockRegistered("DES_Popups"))
         {
            fDESPage.ClientScripts.RegisterClientScriptBlock("DES_Popups",
               "<div id='DES_Popups' class='DESNOCLASS' ></div>", false, 10);
         }
      }

      /// <summary>
      /// Implements the buttons at the bottom of a popup. 
      /// </summary>
      /// <param name="pBtnContainer">Panel or table in which buttons are rendered</param>
      /// <param name="pCSSClass">Value to apply to the Button's CSS Class or the Image Button's ImageUrl</param>
      /// <param name="pCommandName">Value to place in the button's CommandName, used to determine what button was clicked.</param>
      /// <param name="pButtonText">Text to place in the button.</param>
      /// <param name="pImageUrl">If set, the buttons will be image buttons and this is the url to the normal image.</param>
      /// <param name="pToolTip">The tooltip attribute for rollover on the button.</param>
      /// <param name="pIDName">Short name appended to this control's ID to form the new control's ID.</param>
      /// <param name="pHorizontalAlign">Passed to pBtnContainers Styles[System.Web.UI.HtmlTextWriterStyle.TextAlign]. 
      /// Use NotSet to prevent it effecting this element.</param>
      /// <param name="pOnClickScript">Allows for the addition of an HTML onClick clause. If there is a return
      /// value, it must be: return funcationname();</param>
      protected virtual void ApplyButtonProperties(WebControl pBtnContainer, String pCSSClass,
         String pCommandName, String pButtonText, String pImageUrl, String pToolTip,
         String pIDName, HorizontalAlign pHorizontalAlign, String pOnClickScript)
      {
         // The client-script capability is passed along so the buttons can be built with or
         // without script handlers.
         Globals.ApplyButtonProperties(fDESPage, CanOutputClientSideScripts(), this, 
            pBtnContainer, pCSSClass, pCommandName, pButtonText, pImageUrl, pToolTip,
            pIDName, pHorizontalAlign, pOnClickScript);

      }

      /// <summary>
      /// Overridden implementation of LoadViewState. Loads from its own ViewState and the parent class.
      /// Changes are made if ViewStateMgr is used or not.
      /// </summary>
      protected override void LoadViewState(object pSavedState)
      {
         // The ViewStateMgr first unwraps its own part of the saved state and passes the rest to
         // the base class. SaveViewState wraps the base state in the reverse order, so the two
         // must stay symmetric.
         base.LoadViewState(this.ViewStateMgr.LoadViewState(pSavedState));
      }

      /// <summary>
      /// Overridden implementation of SaveViewState. Saves its own state as well as the state of
      /// the parent class. Changes are made if ViewStateMgr is used or not.
      /// </summary>
      protected override object SaveViewState()
      {
         return this.ViewStateMgr.SaveViewState(base.SaveViewState());
      }

      /// <summary> Returns the fully qualified name of this control. It ends with a period because it 
      /// is used to combine with the control's LocalNameForPanel property.</summary>
      public virtual String GetName()
      {
         // A trailing period is appended so a local name can be joined directly. For example,
         // "Form1.Panel1" becomes "Form1.Panel1.".
         return Globals.GetControlName(this) + ".";
      }
      /// <summary> Always returns null now. The INamingObject object should dynamically look it up to get
      /// the right value. This takes into account that some objects may be located inside of a panel and others not.</summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public INamingObject ParentNamingObject
      {
         get
         {
            // This always returns null, and assigned values are discarded.
            return null;
         }
         set
         {
            // not used
         }
      }

      /// <summary>When true, the control's HTML will be returned by an AJAX callback.</summary>
      [DefaultValue(false)]
      [Category("Behavior"), Description("When true, the control will be part of a block of HTML that is being updated by an AJAX callback.")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 15)]
      public virtual bool InAJAXUpdate
      {
         get { return fInAJAXUpdate; }
         set { fInAJAXUpdate = value; }
      }
      /// <summary>Makes this control part of an AJAX update in the page, so that it's HTML will be returned as XML or results of a callback.</summary>
      [Obsolete("Replaced by the InAJAXUpdate property. This method still works."), EditorBrowsable(EditorBrowsableState.Never)]
      public void RegisterForAJAX()
      {
         InAJAXUpdate = true;
      }

      /// <summary>Due to sequencing problems with the page's lifecycle and popups, we must do additional
      /// work in the page's PreInit event to make sure its set up for AJAX.</summary>
      public virtual void PreLoadForAJAX()
      {
         // The panel is made visible and marked as part of the AJAX update so that it exists for
         // the callback. Render then writes only its popup controls.
         this.PreLoadedForAJAX = true;
         this.Visible = true;
         this.InAJAXUpdate = true;
         AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.Popups);
      }

      /// <summary>True if PreLoadForAJAX was called. </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public bool PreLoadedForAJAX
      {
         get { return fPreLoadedForAJAX; }
         set { fPreLoadedForAJAX = value; }
      }
        
      /// <summary>Must be called by AJAXManager to set the InAJAXUpdate setting of child controls, 
      /// including ones it doesn't directly handle.</summary>
      public virtual void SetChildrenInAJAXUpdate()
      {
      }
      /// <summary>Must be called by AJAXManager to generate a simple collection of only controls that are relevant to this object.
      /// AJAXManager combines this to produce the final UniqueControls collection
      /// It is the lowest level of this collection and comes from this object being in AJAX. It is always used when facilitating events.
      /// The validation callout also uses this it asks this control to declare all of its validators in here, regardless of whether it is visible or not.</summary>
      public virtual void GetConnectedControls(UniqueControls pControls)
      {
      }


      /// <summary>Returns how this control has been modified to support being added to the list of controls 
      /// for AJAX updates.</summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      [EditorBrowsable(EditorBrowsableState.Never)]
      public InAJAXUpdateModified InAJAXUpdateModified
      {
         get
         {
            return fInAJAXUpdateModified;
         }
         set
         {
            fInAJAXUpdateModified = value;
         }
      }

      /// <summary>A method that allows for rendering of this control when data is 
      /// needed by an AJAX callback without having rendered the complete page.
      /// Developers should not call this. It is called internally.</summary>
      public void RenderOnDemand(System.Web.UI.HtmlTextWriter pWriter)
      {
         // This can run outside the normal page lifecycle, so child controls and PreRender are
         // forced before rendering.
         this.EnsureChildControls();
         OnPreRender(EventArgs.Empty);
         this.RenderControl(pWriter);
      }

      internal void EnsureChildControls_Internal()
      {
         EnsureChildControls();
      }
      #endregion

   }
}
