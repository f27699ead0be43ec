using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
#if (!NO_DESIGNERS)
using System.Web.UI.Design;
#endif

namespace GarlaNia.DES {
   /// <summary>
   /// Basic class for the overall Menu Control.  Implements IPostBackEventHandler, which us used to help communicate server-side user selections.
   /// </summary>

   [ParseChildren(false)]
   [PersistChildren(false)]
   [Designer(typeof(MenuDesigner))]
   [Editor(typeof(ExpandedPropertiesEditorComponentEditor), typeof(System.ComponentModel.ComponentEditor))]
   [ControlBuilder(typeof(MenuControlBuilder))]
   [CategoryOrder("Control ID|Menu Structure|Menu Item Appearance|Overall Appearance|Popup Behavior|Behavior|Popup Location|Shared Control|Data|Accessibility")]
   abstract public class BaseMenu : BasePopupPanel, IParserAccessor, IPopupSetupPosition, IRenderAtDesignTime, IPostBackEventHandler, IExpandedPropertiesEditor, IMouseOverEffect, IClientSideCreatesHTML , IEnabledNotUsed {

		[Obsolete("No longer used for licensing. See the Installing Licenses section of the Installation Guide." )]
		[DefaultValue( "" )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[Browsable(false)]
		virtual public string xLicensing {
			get { return "" ; }
			set {    }
		}

		[OrderedPropertyTabRules( OrderedPropertyTabImportance.Required, 0 )]
		[Category( "Menu Structure" )]
		[Description( "Holds a list of MenuCommandItems and MenuSeparatorItems. These are added to the menu in the order of this list." )]
		[MergableProperty( false )]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
		[PersistenceMode( PersistenceMode.InnerDefaultProperty )]
		virtual public MenuCommandList Items {
			get {
				return fItems ;
			}
		}
		protected MenuCommandList fItems = new MenuCommandList() ;
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[Obsolete( "New property name: Items. This name still works for GET." )]
		public MenuCommandList xItems {
			get {
				return this.Items ;
			}
		}

		[Category( "Menu Structure" )]
		[Description( "Holds a list of the controls that support left and right clicks to popup the menu." )]
		[MergableProperty( false )]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
		[PersistenceMode( PersistenceMode.InnerProperty )]
		[OrderedPropertyTabRules( OrderedPropertyTabImportance.Required, 100 )]
		virtual public ClickList ClickList {
			get { 
			if ( fClickList == null )
				fClickList = new ClickList( this ) ;
			return fClickList ; }
		}
		protected ClickList fClickList ;
		[Browsable( false )]
		[Obsolete( "New property name: ClickList. This name still works for GET." )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ClickList xClickList {
			get { return this.ClickList ; }
		}

     [DefaultValue("") ]
     [Category( "Behavior" ) ]
     [OrderedPropertyTabRules( OrderedPropertyTabImportance.Recommended, 200 )]
     [Description("Optional client-side function that is called when a menu item is selected. Handles MenuCommandItems that use the CommandID property. It should run scripts based on the commandID.") ]
     virtual public string ProcessCommandFunctionName {
         get
         {
            return fProcessCommandFunctionName ;
         }
         set
         {
            fProcessCommandFunctionName = value ; 
         }
      }
		protected string fProcessCommandFunctionName = "" ;


// Menu Item Appearance

		[Category("Menu Item Appearance" ) ]
		[OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 100 ) ]
		[DefaultValue("DESMenuCommand") ]
		[Description("The appearance of command rows. By default, it uses \"DESMenuCommand\" in Appearance/Interactive Pages/Menu.css.")]
		virtual public string CommandRowCssClass {
			get {
				return fCommandRowCssClass ;
			}
			set {
				fCommandRowCssClass = value ;
			}
		}
		protected string fCommandRowCssClass = "DESMenuCommand" ;

		[Category("Menu Item Appearance" ) ]
		[OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 110 ) ]
		[DefaultValue("DESMenuLabel") ]
		[Description("The appearance of the menu command label. By default, it uses DESMenuLabel in Appearance/Interactive Pages/Menu.css.")]
		virtual public string CommandLabelCssClass {
			get {
				return fCommandLabelCssClass ;
			}
			set {
				fCommandLabelCssClass = value ;
			}
		}
		protected string fCommandLabelCssClass = "DESMenuLabel" ;

		[Category("Menu Item Appearance" ) ]
		[OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 120 ) ]
		[DefaultValue("DESMenuKey") ]
		[Description("The appearance of the menu command keystroke. By default, it uses DESMenuKey in Appearance/Interactive Pages/Menu.css.")]
		virtual public string CommandKeyCssClass {
			get {
				return fCommandKeyCssClass ;
			}
			set {
				fCommandKeyCssClass = value ;
			}
		}
		protected string fCommandKeyCssClass = "DESMenuKey" ;

		[Category("Menu Item Appearance" ) ]
		[OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 130 ) ]
		[DefaultValue("DESMenuHint") ]
		[Description("The appearance of hint rows. By default, it uses DESMenuHint in Appearance/Interactive Pages/Menu.css.")]
		virtual public string CommandHintCssClass {
			get {
				return fCommandHintCssClass ;
			}
			set {
				fCommandHintCssClass = value ;
			}
		}
		protected string fCommandHintCssClass = "DESMenuHint" ;

		[Category("Menu Item Appearance" ) ]
		[OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 140 ) ]
		[DefaultValue("DESMenuSeparator") ]
		[Description("The appearance of separator items, which are defined by the MenuCommandSeparator class. By default, it uses DESMenuSeparator in Appearance/Interactive Pages/Menu.css.")]
		virtual public string SeparatorCssClass {
			get {
				return fSeparatorCssClass ;
			}
			set {
				fSeparatorCssClass = value ;
			}
		}
		protected string fSeparatorCssClass = "DESMenuSeparator" ;

		[Obsolete("Replaced the style sheet class defined in the ContextMenu.SeparatorCssClass property, which defaults to \"DESMenuSeparator\" in the file menu.css. Transfer the color from here to the color style of that style sheet class.")]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[Browsable(false)]
		[DefaultValue(typeof(Color),"" ) ]
		virtual public Color xSeparatorColor {
			get {
				return System.Drawing.Color.Empty ;
			}
			set {
			
			}
		}

		[Category("Menu Item Appearance" ) ]
		[OrderedPropertyTabRules( OrderedPropertyTabImportance.RarelyUsed, 150 ) ]
		[DefaultValue("+DESMenuMouseOver") ]
		[Description("The Cascading Style Sheet name that creates the mouse over effect.")]
		[Editor(typeof( StringTypeEditor ), typeof(UITypeEditor) )]
		[NotifyParentProperty(true) ]
		public string MouseOverCssClass {
			get {
				return fMouseOverCssClass ; 
			}
			set { 
				fMouseOverCssClass = value.Trim() ;
				fMouseOverCssClassPlus = fMouseOverCssClass.Replace( "+", " " ) ;
			}
		}
		[EditorBrowsable( EditorBrowsableState.Never )]
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public string MouseOverCssClassPlus {
			get { return fMouseOverCssClassPlus ; }
		}
		public string GetMouseOverCssClass() {
			return MouseOverCssClassPlus ;
		}
		protected string fMouseOverCssClass = "+DESMenuMouseOver" ;
		protected internal string fMouseOverCssClassPlus = " DESMenuMouseOver" ;
		[Obsolete("Replaced the style sheet class defined in the ContextMenu.CommandRowCssClass property, which defaults to \"DESMenuCommand\" in the file menu.css. Transfer the background-color from here to the color style of that style sheet class.")]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[Browsable(false)]
		[DefaultValue(typeof(Color),"" ) ]
		virtual public Color xSelectedBackColor {
			get {
				return System.Drawing.Color.Empty ;
			}
			set {
			
			}
		}

		[Obsolete("Replaced the style sheet class defined in the ContextMenu.CommandRowCssClass property, which defaults to \"DESMenuCommand\" in the file menu.css. Transfer the color from here to the color style of that style sheet class.")]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[Browsable(false)]
		[DefaultValue(typeof(Color),"" ) ]
		virtual public Color xSelectedForeColor {
			get {
				return System.Drawing.Color.Empty ;
			}
			set {
			
			}
		}

		[Obsolete("Replaced the style sheet class defined in the ContextMenu.CommandHintCssClass property, which defaults to \"DESMenuHint\" in the file menu.css. Transfer the color from here to the background-color style of that style sheet class.")]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[Browsable(false)]
		[DefaultValue(typeof(Color),"" ) ]
		virtual public Color xHintBackColor {
			get {
			return System.Drawing.Color.Empty ;
			}
			set {
			
			}
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		[Browsable(false)]
		[DefaultValue(typeof(Color),"" ) ]
		[Obsolete("Replaced the style sheet class defined in the ContextMenu.CommandHintCssClass property, which defaults to \"DESMenuHint\" in the file menu.css. Transfer the color from here to the color style of that style sheet class.")]
		virtual public Color xHintForeColor {
			get {
			return System.Drawing.Color.Empty ;
			}
			set
			{
			}
		}

		[Browsable(false)]
		[DefaultValue(typeof(Color),"" ) ]
		[Obsolete("There is no equivalent in DES.")]
		[EditorBrowsable( EditorBrowsableState.Never )]
		virtual public Color xHintSelectedBackColor {
			get {
			return System.Drawing.Color.Empty ;
			}
			set
			{
			}
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		[Browsable(false)]
		[Obsolete("There is no equivalent in DES.")]
		[DefaultValue(typeof(Color),"" ) ]
		virtual public Color xHintSelectedForeColor {
			get {
			return System.Drawing.Color.Empty ;
			}
			set
			{
			}
		}


		[EditorBrowsable( EditorBrowsableState.Never )]
		[Browsable(false)]
		[DefaultValue(typeof(Color),"" ) ]
		[Obsolete("Replaced the style sheet class defined in the ContextMenu.CommandHintCssClass property, which defaults to \"DESMenuHint\" in the file menu.css. Transfer the color from here to the border-top-color and/or border-bottom-color attribute of that style sheet class.")]
		virtual public Color xHintGroupBorderColor {
			get {
			return System.Drawing.Color.Empty ;
			}
			set
			{
			}
		}

		[Browsable(false)]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[DefaultValue(System.Web.UI.WebControls.BorderStyle.None) ]
		[Obsolete("Replaced the style sheet class defined in the ContextMenu.CommandHintCssClass property, which defaults to \"DESMenuHint\" in the file menu.css. Transfer the value from here to the border-top-style and/or border-bottom-style attribute of that style sheet class.")]
		virtual public BorderStyle xHintGroupBorderStyle {
			get {
				return System.Web.UI.WebControls.BorderStyle.None ;
			}
			set
			{
			}
		}

		[Browsable(false)]
		[DefaultValue("" ) ]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[Obsolete("Replaced the style sheet class defined in the ContextMenu.CommandHintCssClass property, which defaults to \"DESMenuHint\" in the file menu.css. Transfer the value from here to the border-top-width and/or border-bottom-width attribute of that style sheet class.")]
		virtual public string xHintGroupBorderWidth {
			get {
				return "";
			}
			set
			{
			}
		}

       [DefaultValue(HorizPosition.RightSidesAlign ) ]
        [Category( "Popup Location" ) ]
        [OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 10 )]
       [Description("Position the popup panel relative to the toggle control.") ]
       virtual public HorizPosition HorizPosition {
         get
         {
            return fHorizPosition ;
         }
         set
         {
            fHorizPosition = value ; 
         }
      }
		protected HorizPosition fHorizPosition = GarlaNia.DES.HorizPosition.RightSidesAlign ;
       [DefaultValue(typeof(Int16), "0") ]
        [Category( "Popup Location" ) ]
        [OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 20 )]
       [Description("Adjusts the horizontal position of the popup by a number of pixels to allow more precise positioning for HorizontalPosition." ) ]
       virtual public short HorizPositionOffset {
         get
         {
            return fHorizPositionOffset ;
         }
         set
         {
            fHorizPositionOffset = value ; 
         }
      }
		protected short fHorizPositionOffset  = 0 ;
        [Category( "Popup Location" ) ]
        [OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 30 ) ]
       [DefaultValue(VertPosition.PopupBelow ) ]
       [Description("Position the popup panel relative to the toggle control.") ]
       virtual public VertPosition VertPosition {
         get
         {
            return fVertPosition ;
         }
         set
         {
            fVertPosition = value ; 
         }
      }
		protected VertPosition fVertPosition = VertPosition.PopupBelow ;
        [Category( "Popup Location" ) ]
        [OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 40 ) ]
       [DefaultValue(typeof(Int16), "0") ]
       [Description("Adjusts the vertical position of the popup by a number of pixels to allow more precise positioning for VertPosition." ) ]
       virtual public short VertPositionOffset {
         get
         {
            return fVertPositionOffset  ;
         }
         set
         {
            fVertPositionOffset  = value ; 
         }
      }
		protected short fVertPositionOffset  = 0 ;

        [Category( "Popup Behavior" ) ]
        [OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 10 ) ]
       [DefaultValue(true ) ]
       [Description("Determines if this menu pops up or is always shown." ) ]
       virtual public bool IsPopup {
         get
         {
            return !this.InitiallyVisible  ;
         }
         set
         {
            this.InitiallyVisible  = !value ; 
         }
      }

		[DefaultValue(true )]
		[Category("Popup Behavior")]
       [Description("When using Internet Explorer 5 and higher for Windows, this applies an animation to the opening and closing of the popup.") ]
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 15)]
		virtual public bool UsePopupEffect {
			get
			{
				return fUsePopupEffectB;
			}
			set
			{
				fUsePopupEffectB = value;
			}
		}
		protected bool fUsePopupEffectB = true;

		[DefaultValue("")]
		[Category("Popup Behavior")]
		[Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
		[Description("Specify a client side javascript function that is called when the control is popping up.")]
		[MergableProperty(false)]
		[OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 20 )]
		virtual public string OnPopup {
			get
			{
				return this.fOnPopup ;
			}
			set
			{
				fOnPopup = value ;
			}
		}
		protected string fOnPopup = "";
		[DefaultValue("")]
		[Category("Popup Behavior")]
		[Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
		[Description("Specify a client side javascript function that is called when the control is popping down.")]
		[MergableProperty(false)]
		[OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 30 )]
		virtual public string OnPopDown {
			get
			{
				return this.fOnPopDown ;
			}
			set
			{
				fOnPopDown = value ;
			}
		}
		protected string fOnPopDown = "";
		[DefaultValue(true)]
		[Category("Popup Behavior")]
		[Description("Enables a hack to allow popups to appear over listboxes and dropdownlists on Internet Explorer 5.5 and 6.x. If the popup appears transparent, set this to false because the hack is causing the problem. " ) ]
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
		virtual public bool IEFixPopupOverList {
			get
			{
				return fIEFixPopupOverList ;
			}
			set
			{
				fIEFixPopupOverList = value ;
			}
		}
		protected bool fIEFixPopupOverList = true;
        [Category( "Behavior" ) ]
        [OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 200 ) ]
       [DefaultValue("") ]
       [Description("The name of a client-side function that shows and hides menu items as the menu pops up. Do not include the () or parameters of the function.") ]
		[Editor( typeof(StringTypeEditor), typeof(UITypeEditor) )]
       virtual public string EnableItemsFunctionName {
         get
         {
            return fEnableItemsFunctionName ;
         }
         set
         {
				if ( value.IndexOf( "(" ) > -1 )
					throw new ArgumentException("Do not supply the parenthesis or parameters into EnableItemsFunctionName. This is only the function name itself." ) ;
            fEnableItemsFunctionName = value.Trim() ; 
         }
      }
		protected string fEnableItemsFunctionName = "" ;
		[Obsolete("New property name: EnableItemsFunctionName. This name still works for SET but not for GET." )]
		[DefaultValue("") ]
		[Browsable(false)]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public string xEnableItemsFunctionName {
			get {
				return "" ;
			}
			set {
				EnableItemsFunctionName = value ;
			}
		}

        [Category("Behavior")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 300)]
        [DefaultValue(false)]
		public override bool EnableViewState {
            get 
            { 
               return base.EnableViewState ; 
            }
            set
            {
               base.EnableViewState = value ;
            }
		}

       [DefaultValue(ClientSideCreatesHTML.Default ) ]
       [Description("Determines if some of the HTML is created on the client-side. This reduces the size of the HTML output, but may slow down the initialization of the page or the time to first open the popup.")]
		[OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 310 ) ]
		[Category("Behavior" ) ]
		virtual public ClientSideCreatesHTML ClientSideCreatesHTML {
			get { return fClientSideCreatesHTML ; }
			set { fClientSideCreatesHTML = value ; }
		}
		protected ClientSideCreatesHTML fClientSideCreatesHTML = ClientSideCreatesHTML.Default ;

		[DefaultValue(false )]
		[Category("Overall Appearance" ) ]
		[OrderedPropertyTabRules( OrderedPropertyTabImportance.Recommended, 210 ) ]
       [Description("When using Internet Explorer 5 and higher for Windows, this applies shadow effect to the popup.") ]
		virtual public bool UseShadowEffect {
			get
			{
				return fUseShadowEffectB;
			}
			set
			{
				fUseShadowEffectB = value;
			}
		}
		protected bool fUseShadowEffectB = false;


        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 0)]
        [Category("Overall Appearance")]
        [DefaultValue("DESMenu")]
        [Description("The overall appearance of the menu, including its background, borders, and font.  By default, it uses DESMenu in Appearance/Interactive Pages/Menu.css.")]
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

        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
        [Category("Overall Appearance")]
        [DefaultValue(typeof(Unit), "200px")]
        [Description("Determines the overall width of the menu.")]
        public override Unit Width
        {
            set
            {
                base.Width = value;
            }
            get
            {
                return base.Width;
            }
        }
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 15)]
        [Category("Overall Appearance")]
        public override Unit Height
        {
            set
            {
                base.Height = value;
            }
            get
            {
                return base.Height;
            }
        }

        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 30)]
        [Category("Overall Appearance")]
        public override string SkinID
        {
            set
            {
                base.SkinID = value;
            }
            get
            {
                return base.SkinID;
            }
        }

        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 35)]
        [Category("Overall Appearance")]
        public override bool EnableTheming
        {
            set
            {
                base.EnableTheming = value;
            }
            get
            {
                return base.EnableTheming;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string GroupingText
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

        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 1000)]
        [Category("Overall Appearance")]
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

        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 1010)]
        [Category("Overall Appearance")]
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

        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 100)]
        [Category("Overall Appearance")]
        [Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the font.")]
        [NotifyParentProperty(true)]
        public override FontInfo Font
        {
            get
            {
                return base.Font;
            }
        }

        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 110)]
        [Category("Overall Appearance")]
        [Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the background color.")]
        [NotifyParentProperty(true)]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 120)]
        [Category("Overall Appearance")]
        [Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the font color.")]
        [NotifyParentProperty(true)]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }

        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 130)]
        [Category("Overall Appearance")]
        [Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders.")]
        [NotifyParentProperty(true)]
        public override BorderStyle BorderStyle
        {
            get
            {
                return base.BorderStyle;
            }
            set
            {
                base.BorderStyle = value;
            }
        }

        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 131)]
        [Category("Overall Appearance")]
        [Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders.")]
        [NotifyParentProperty(true)]
        public override Color BorderColor
        {
            get
            {
                return base.BorderColor;
            }
            set
            {
                base.BorderColor = value;
            }
        }

        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 132)]
        [Category("Overall Appearance")]
        [Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders.")]
        [NotifyParentProperty(true)]
        public override Unit BorderWidth
        {
            get
            {
                return base.BorderWidth;
            }
            set
            {
                base.BorderWidth = value;
            }
        }

        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 134)]
        [Category("Overall Appearance")]
        [NotifyParentProperty(true)]
        public override string BackImageUrl
        {
            get
            {
                return base.BackImageUrl;
            }
            set
            {
                base.BackImageUrl = value;
            }
        }

        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 140)]
        [Category("Overall Appearance")]
        [NotifyParentProperty(true)]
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

        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 145)]
        public override string ToolTipUsesPopupViewName
        {
            get
            {
                return base.ToolTipUsesPopupViewName;
            }
            set
            {
                base.ToolTipUsesPopupViewName = value;
            }
        }

        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 150)]
        [Category("Overall Appearance")]
        public override HorizontalAlign HorizontalAlign
        {
            get
            {
                return base.HorizontalAlign;
            }
            set
            {
                base.HorizontalAlign = value;
            }
        }


        [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 10)]
        [Category("Accessibility")]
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
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20)]
        [Category("Accessibility")]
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

        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 0)]
        [Category("Control ID")]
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

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool Wrap
        {
            get
            {
                return base.Wrap;
            }
            set
            {
                base.Wrap = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string DefaultButton
        {
            get
            {
                return base.DefaultButton;
            }
            set
            {
                base.DefaultButton = value;
            }
        }
        [Browsable(false)]
        [NotifyParentProperty(true)]
        public override Unit Left
        {
            get
            {
                return base.Left;
            }
            set
            {
                base.Left = value;
            }
        }

        [NotifyParentProperty(true)]
        [Browsable(false)]
        public override Positioning Positioning
        {
            get
            {
                return base.Positioning;
            }
            set
            {
                base.Positioning = value;
            }
        }

        [Browsable(false)]
        [NotifyParentProperty(true)]
        public override Unit Top
        {
            get
            {
                return base.Top;
            }
            set
            {
                base.Top = value;
            }
        }

        [NotifyParentProperty(true)]
        [Browsable(false)]
        public override int ZOrder
        {
            get
            {
                return base.ZOrder;
            }
            set
            {
                base.ZOrder = value;
            }
        }

		#region Grab the l3onclick events and convert them to command calls

		[EditorBrowsable(EditorBrowsableState.Never)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable( false ) ]
      virtual public bool ConvertKeystrokesToCmds { 
      	get { return true ; }
 			}

		#region .MenuSelected

		/// <summary>
		/// Event that fires when one of the commands have been selected.
		/// </summary>
		public event MenuCommandID MenuSelected {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				fMenuSelected += value ;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				fMenuSelected -= value ;
			}
		}

		#endregion

		#endregion

		private MenuCommandID fMenuSelected; 
 
		#region Constructor

		public BaseMenu() : base() {
         this.CssClass = "DESMenu" ;
         this.EnableViewState = false ;
			this.Width = new Unit(200, UnitType.Pixel ) ;

         // Menu is popped up by default at runtime
         this.IsPopup = true ;
		}

		#endregion

		#region AddParsedSubObject

		protected override void AddParsedSubObject( object pObj ) {

			if (pObj is LiteralControl)
				return ;
			SmartAdd( pObj ) ;
		}

		#endregion

		#region SmartAdd

		/// <summary>
		/// Examines the type of object and assigns it to the apropriate Collection.  This allows development to
		/// use as few objects as possible.  The following objects are supported:
		/// ClickItem - added to ClickList.
		/// MenuCommandItem - added to Items.
		/// MenuCommandSeparator - added to Items.
		/// MenuHint - added to Items.
		/// </summary>
		/// <returns>
		/// True - the object was added to a Collection.
		/// False - the object could not be added to any Collection.</returns>
		public virtual bool SmartAdd( object pObj ) {
			bool lOK = true ;
			if (pObj is ClickItem) {
				((ArrayList)this.ClickList).Add( pObj ) ;
			} else if ( pObj is MenuCommandItem ) {
				MenuCommandItem lMenuCommandItem = (MenuCommandItem)pObj ;
				if ( lMenuCommandItem.fHintCommandB ) {
					return SmartAdd( new MenuHint( lMenuCommandItem.CommandID, lMenuCommandItem.CommandLabel ) ) ;
				}
				int lPos = fItems.FindPosByID( lMenuCommandItem.CommandID ) ;
				if ( lPos == -1 ) 
					fItems.Add( pObj ) ;
				else {
					if ( lMenuCommandItem.CommandLabel.Length == 0 &&
						  lMenuCommandItem.CommandKey.Length == 0 &&
						  lMenuCommandItem.OnClickScript.Length == 0 )
						fItems.RemoveAt( lPos ) ;
					else
						fItems[ lPos ] = lMenuCommandItem ;
				}
			} else if (pObj is MenuCommandSeparator) {
				fItems.Add( pObj ) ;
			} else if ( pObj is MenuHint ) {
				MenuHint lMenuHint = (MenuHint)pObj ;
				int lPos = fItems.FindPosByID( lMenuHint.CommandID ) ;
				if ( lPos == -1 ) 
					fItems.Add( pObj ) ;
				else {
					if ( lMenuHint.Hint.Length == 0 && lMenuHint.HintLookupID.Length == 0 )
						fItems.RemoveAt( lPos ) ;
					else
						fItems[ lPos ] = lMenuHint ;
				}
			} else {
				lOK = false ;
			}
			return lOK ;
		}

		#endregion


		#region AddCommand

		/// <summary>
		/// Adds a MenuCommandItem, creates it and adds it to the collection.
		/// </summary>
		/// <returns>MenuCommandItem you can modify.</returns>
		public virtual MenuCommandItem AddCommand( Int16 pCommandID, string pCommandLabel ) {
			MenuCommandItem lMI = new MenuCommandItem( ) ; 
			this.Items.Add( lMI ) ;
         lMI.CommandID = pCommandID ;
         lMI.CommandLabel = pCommandLabel ;
         return lMI ;
		}

		#endregion

		#region AddSeparator

		/// <summary>
		/// Adds a MenuCommandSeparator, creates it and adds it to the collection.
		/// </summary>
		/// <returns>MenuCommandSeparator you can modify.</returns>

		public virtual MenuCommandSeparator AddSeparator() {
			MenuCommandSeparator lMI = new MenuCommandSeparator() ; 
			this.Items.Add( lMI ) ;
         return lMI ;
		}

		#endregion

		#region AddHint

		/// <summary>
		/// Adds a MenuHint, creates it and adds it to the collection.
		/// </summary>
		/// <returns>MenuHint you can modify.</returns>
		public virtual MenuHint AddHint( string pHint) {
			MenuHint lMH = new MenuHint() ; 
			this.Items.Add( lMH ) ;
			lMH.Hint = pHint ;
         return lMH ;
		}

		#endregion

		#region AddCommand

		/// <summary>
		/// Adds a MenuCommandItem, creates it and adds it to the collection.  This overloaded method supports the most popular properties.
		/// </summary>
		/// <returns>MenuCommandItem you can modify.</returns>
		public virtual MenuCommandItem AddCommand( Int16 pCommandID, string pCommandLabel, string pCommandKey, string pOnClickScript, 
			bool pCausesValidation, string pValidationGroup, string pConfirmMessage ) {
			MenuCommandItem lMI = new MenuCommandItem( pCommandID, pCommandLabel, pCommandKey, pOnClickScript ) ; 
			this.Items.Add( lMI ) ;
			lMI.CausesValidation = pCausesValidation ;
			lMI.ValidationGroup = pValidationGroup ;
			lMI.ConfirmMessage = pConfirmMessage ;
         return lMI ;
		}

		/// <summary>
		/// Adds a MenuCommandItem, creates it and adds it to the collection.  Supports PostBack, which should be used if the developer does not
		/// supply a post-back method.
		/// </summary>
		/// <returns>MenuCommandItem you can modify.</returns>
		public virtual MenuCommandItem AddCommand( Int16 pCommandID, string pCommandLabel, string pCommandKey, string pOnClickScript, 
			bool pCausesValidation, string pValidationGroup, string pConfirmMessage, bool pPostBack ) {
			MenuCommandItem lMI = new MenuCommandItem( pCommandID, pCommandLabel, pCommandKey, pOnClickScript ) ; 
			this.Items.Add( lMI ) ;
			lMI.CausesValidation = pCausesValidation ;
			lMI.ValidationGroup = pValidationGroup ;
			lMI.ConfirmMessage = pConfirmMessage ;
			lMI.PostBack = pPostBack ;
			return lMI ;
		}


		/// <summary>
		/// Adds a MenuCommandItem, creates it and adds it to the collection.  Supports NavigateUrl.
		/// </summary>
		/// <returns>MenuCommandItem you can modify.</returns>
		public virtual MenuCommandItem AddCommand( Int16 pCommandID, string pCommandLabel, string pCommandKey, string pOnClickScript, 
			bool pCausesValidation, string pValidationGroup, string pConfirmMessage, string pNavigateUrl ) {
			MenuCommandItem lMI = new MenuCommandItem( pCommandID, pCommandLabel, pCommandKey, pOnClickScript ) ; 
			this.Items.Add( lMI ) ;
			lMI.CausesValidation = pCausesValidation ;
			lMI.ValidationGroup = pValidationGroup ;
			lMI.ConfirmMessage = pConfirmMessage ;
			lMI.NavigateUrl = pNavigateUrl ;
			return lMI ;
		}

		#endregion

		#region AddClickItem

		public virtual ClickItem AddClickItem( string pControlID, MouseButtonType pMouseButtonType ) {
			ClickItem lMI = new ClickItem( pControlID, pMouseButtonType ) ; 
			this.ClickList.Add( lMI ) ;
			return lMI ;
		}

		public virtual ClickItem AddClickItem( string pControlID, MouseButtonType pMouseButtonType, object pVariable1InScript, object pVariable2InScript) {
			ClickItem lMI = new ClickItem( pControlID, pMouseButtonType, pVariable1InScript, pVariable2InScript) ; 
			this.ClickList.Add( lMI ) ;
			return lMI ;
		}

		public virtual ClickItem AddClickItem( System.Web.UI.Control pControl, MouseButtonType pMouseButtonType ) {
			ClickItem lMI = new ClickItem( pControl, pMouseButtonType ) ; 
			this.ClickList.Add( lMI ) ;
			return lMI ;
		}

		public virtual ClickItem AddClickItem( System.Web.UI.Control pControl, MouseButtonType pMouseButtonType, object pVariable1InScript, object pVariable2InScript) {
			ClickItem lMI = new ClickItem( pControl, pMouseButtonType, pVariable1InScript, pVariable2InScript) ; 
			this.ClickList.Add( lMI ) ;
			return lMI ;
		}

		#endregion

		#region OnLoad

		protected override void OnLoad(EventArgs pE) {
			base.OnLoad( pE );
			int i = 0 ;
			foreach ( ClickItem lRCI in this.ClickList ) {
				lRCI.ControlToClickConnection.Owner = this ;
				lRCI.ControlToClickConnection.PropertyName = "ClickList" ;
				i++ ;
			} // for
		}

		#endregion

		#region Events

		#region OnMenuSelected

		/// <summary>
		/// Raises the MenuSelected event.  Called whenever a command is selected by the client browser.  
		/// </summary>
		public virtual void OnMenuSelected( short pCommandID ) {
			if ( fMenuSelected != null )
				fMenuSelected( this ,  new MenuCommandIDEventArgs( pCommandID )) ;
		}

		#endregion



		#region RaisePostBackEvent

		/// <summary>
		/// Implements System.Web.UI.IPostBackEventHandler. 
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void RaisePostBackEvent(string pCommandIDStr) {
			Int16 lCommandID ;
			try {
				lCommandID = Convert.ToInt16( pCommandIDStr ) ;
			} catch (Exception) {
				throw new DESException("Illegal data was sent from the server to the Menu [" + this.ID + "]. This may reflect an attempt to hack the page." ) ;
			} 
			OnMenuSelected( lCommandID ) ;
		}

		#endregion

		#endregion

		#region Overrides


		protected override void OnPreRender( EventArgs pE ) {

			if ( ! fInDesignModeB && ! CanOutputClientSideScripts() ) {
				this.Visible = false ;
				return ;
			}
			

         if (  HttpContext.Current != null )  // server side
            fDESPage.AJAXManager.ControlInAJAXUpdate( (IControlSupportsAJAXPanels) this ) ;

			base.OnPreRender( pE ) ;
		}

		#region ApplyPropertiesToControls

		protected override void ApplyPropertiesToControls() {

			base.ApplyPropertiesToControls() ;

     		if (ID == "" ) 
      		ID = this.ClientID ;

			if ( ! fInDesignModeB ) {
				if ( ! this.Height.IsEmpty )
					this.Style.Add( "overflow", "auto" );
			}

		   SetupMenuContents();

		}

		#endregion

		#region RegisterScriptFiles

		protected override void RegisterScriptFiles(ScriptFileManager pScriptFileManager) {
			pScriptFileManager.Register( ScriptFileManager.ScriptFiles.Menu ) ;
		}

		#endregion

		#region SetupStyleSheetFiles

		protected override void SetupStyleSheetFiles( StyleSheetManager pStyleSheetManager ) {
			pStyleSheetManager.Include( StyleSheetFiles.Menu ) ;
		}

		#endregion

		#region ApplyPositioning


		protected override void ApplyPositioning() {
			this.Positioning = Positioning.Absolute ;
			this.Top = new Unit("0px" ) ;
			this.Left = new Unit("0px" ) ;
			base.ApplyPositioning() ;
		}

		#endregion

		#region FixCssClassProperties


		protected override void FixCssClassProperties() {
			base.FixCssClassProperties() ;
			CommandRowCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser( CommandRowCssClass, this ) ;
			CommandLabelCssClass	= fDESPage.StyleSheetManager.PrepCssClassForBrowser( CommandLabelCssClass, this ) ;
			CommandKeyCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser( CommandKeyCssClass, this ) ;
			CommandHintCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser( CommandHintCssClass, this ) ;
			SeparatorCssClass = fDESPage.StyleSheetManager.PrepCssClassForBrowser( SeparatorCssClass, this ) ;
		}

		#endregion

		#region SetupMenuContents

		virtual protected void SetupMenuContents()
		{

			// no server-side HTML yet. Server-Side might happen at design-time and Server-Side due to the old API.

			if ( ! fServerSideHTML && ! fInDesignModeB )  
				return ;

			bool lNeedingClientHTML = this.fEnableItemsFunctionName.Length > 0 || ( this.ClientSideCreatesHTML != ClientSideCreatesHTML.None ) ;
			int ii = 0 ;
			
			foreach (BaseMenuItem lItem in this.Items) {
				HtmlGenericControl lRowDiv = new HtmlGenericControlAutoID( "div" );
				this.Controls.Add( lRowDiv );
				if ( lNeedingClientHTML || lItem is MenuCommandItem ) {
					lRowDiv.ID = this.ID + "_R" + ii.ToString() ;
				}
				if ( lItem is MenuCommandItem) {
					MenuCommandItem lCommand = (MenuCommandItem)lItem ;
					string lLabel = lCommand.GetLookedUpCommandLabel();
					lRowDiv.Style.Add( "width", "100%" );
					lRowDiv.Attributes.Add( "class", this.CommandRowCssClass );
					HtmlGenericControl lLabelDiv = new HtmlGenericControlAutoID( "div" );
					lRowDiv.Controls.Add( lLabelDiv );
					lLabelDiv.Attributes.Add( "class", this.CommandLabelCssClass );
					lLabelDiv.Controls.Add( new LiteralControl( lLabel ) );
					HtmlGenericControl lKeyDiv = new HtmlGenericControlAutoID( "div" );
					lRowDiv.Controls.Add( lKeyDiv );
					lKeyDiv.Attributes.Add( "class", this.CommandKeyCssClass );
					lKeyDiv.Controls.Add( new LiteralControl( lCommand.GetCommandKeys() ) );

					// when no client script, support menu selection on server
					if ( ! fInDesignModeB && this.ClientSideCreatesHTML == ClientSideCreatesHTML.None ) {
						lRowDiv.Attributes.Add( "onclick", "DES_CmdSelected(" + lCommand.CommandID.ToString() + ",'" + this.ClientID +  "');" ) ;
						MouseOverEffects.AddEventsToControl( lRowDiv, this, "" ) ;
					}
				}
				else if ( lItem is MenuHint ) {
					lRowDiv.Attributes.Add( "class", CommandHintCssClass );
					MenuHint lCommand = (MenuHint)lItem ;
					lRowDiv.Controls.Add( new LiteralControl( lCommand.GetLookedUpHint() ) );
				}
				else if (lItem is MenuCommandSeparator ) {
					lRowDiv.Attributes.Add( "class", SeparatorCssClass );
					HtmlGenericControl lSeparatorDiv = null ;
					lSeparatorDiv = new HtmlGenericControlAutoID( "div" );
					lSeparatorDiv.Attributes.Add( "class", "Line" );
					lRowDiv.Controls.Add( lSeparatorDiv );
				}
				ii++ ;
			} // for
		}

		#endregion


		#endregion

		#region implementation of IPopupSetup

		#region SetupMainObjectProperties

		private string fCmdKeyMap = null ;  // cache it because it is used by the popup objects too and it requires a methodclass object

		protected override MainObjectType GetMainObjectType() {
			return MainObjectType.Menu ;
		}

		protected override void SetupMainObjectProperties(ScriptBuilder pScriptBuilder) {

        if ( ProcessCommandFunctionName.Length > 0 )
			   pScriptBuilder.RegisterMethod( "PCFnc",ProcessCommandFunctionName);


			MapKeyToCommand lMapKeysToCmds = new MapKeyToCommand( fDESPage.Browser ) ;
			pScriptBuilder.StartArrayProperty("Cmds" ) ;
			MenuCommandItem lCmdItem ;
			foreach ( BaseMenuItem lItem in this.Items ) {

            lItem.GetObjectScript( pScriptBuilder, this ) ;

				if ( lItem is MenuCommandItem ) {
					lCmdItem = (MenuCommandItem)lItem ;
					if ( lCmdItem.CommandID != 0 && lCmdItem.CommandKey.Length>0 )
						lMapKeysToCmds.AddCommandKeys( lCmdItem.CommandKey, lCmdItem.CommandID ) ;
				}

			} // foreach
 			if ( this.ConvertKeystrokesToCmds ) {
				fCmdKeyMap = lMapKeysToCmds.GetCommandKeys() ;
			}
			else {
				fCmdKeyMap = "" ;
			}
			pScriptBuilder.EndElement() ;

			if ( this.CssClass != "DESMenu" )
				pScriptBuilder.RegisterValue( "Css", this.CssClass ) ;

			if ( this.CommandRowCssClass != "DESMenuCommand" )
				pScriptBuilder.RegisterValue( "CCss", this.CommandRowCssClass ) ;
			
			if ( this.CommandLabelCssClass != "DESMenuLabel" )
				pScriptBuilder.RegisterValue( "LCss", this.CommandLabelCssClass ) ;

			if ( this.CommandKeyCssClass != "DESMenuKey" )
				pScriptBuilder.RegisterValue( "KCss", this.CommandKeyCssClass ) ;
			
			if ( this.CommandHintCssClass != "DESMenuHint" )
				pScriptBuilder.RegisterValue( "HCss", this.CommandHintCssClass ) ;

			if ( this.SeparatorCssClass != "DESMenuSeparator" )
				pScriptBuilder.RegisterValue( "SCss", this.SeparatorCssClass ) ;
		}

		#endregion

		protected override bool SupportsClientSideScripts() {
			return fDESPage.Browser.SupportsContextMenu ;
		}

		protected internal override void CheckModuleLicense() {
			fDESPage.RequiresInteractivePages() ;
		}

      protected override void SetupPopupObjectScript( AJAXManager pAJAXManager )
      {
			base.SetupPopupObjectScript( pAJAXManager);
     		PrepareClickItemsForOutput();
      }


		#region PrepareClickItemsForOutput

		[EditorBrowsable( EditorBrowsableState.Never )]
		public void PrepareClickItemsForOutput()
		{
  			if ( fInDesignModeB )
				return ;
			if ( fCmdKeyMap == null ) {
				MapKeyToCommand lMapKeysToCmds = new MapKeyToCommand( fDESPage.Browser ) ;
				MenuCommandItem lCmdItem ;
				foreach ( BaseMenuItem lItem in this.Items ) {
					if ( lItem is MenuCommandItem ) {
						lCmdItem = (MenuCommandItem)lItem ;
						if ( lCmdItem.CommandID != 0 && lCmdItem.CommandKey.Length>0 )
							lMapKeysToCmds.AddCommandKeys( lCmdItem.CommandKey, lCmdItem.CommandID ) ;
					}
				} // foreach
				if ( this.ConvertKeystrokesToCmds ) {
					fCmdKeyMap = lMapKeysToCmds.GetCommandKeys() ;
				}
				else {
					fCmdKeyMap = "" ;
				}
			}
         fDESPage.MenuClickItemManager.AddMenu( this ) ;
		}

		protected ArrayList fClickListScripts = new ArrayList() ;

  		virtual public ScriptBuilder GetClickItemScript( ClickItem pClickItem ) {
			string lControlID = "" ;
         int lmouseButtonType; 
   		ClickItemScriptBuilder lSB ;
   		if ( pClickItem.ControlInstance != null )
   			lControlID = pClickItem.ControlInstance.ClientID;
   		else if ( pClickItem.ControlID.Length > 0 ) {
   			lControlID = Globals.FindID( this, pClickItem.ControlID ) ;
				if ( lControlID == "" )
					throw new System.ArgumentException("Cannot find the control ID " + pClickItem.ControlID + " which is used in the ContextMenu " + this.ID +".") ;
			}

         lmouseButtonType =   Convert.ToInt16(pClickItem.MouseButtonType) ;
        if ( ! fDESPage.Browser.SupportsOnContextMenuEvent ) {
            // right-click is not supported, so just make it a left-click for this control
            if (pClickItem.MouseButtonType == MouseButtonType.Right) {
               return null;
            } else if (pClickItem.MouseButtonType == MouseButtonType.Both) {
               lmouseButtonType = 0 ;
            }
         }

			lSB = new ClickItemScriptBuilder( lControlID );

			fClickListScripts.Add( lSB );
			lSB.StartObject();
			if ( lControlID.Length > 0 ) {
				lSB.RegisterValue( "TglID", lControlID );
			}

			BasePopupPanel lPopup = BasePopupPanel.GetSharedControl( this ) ;

			lSB.RegisterValue( "id", lPopup.ClientID ); 
			if ( lmouseButtonType > 0 ) {
		 		lSB.RegisterValue( "BT", lmouseButtonType ); 
			}
			if ( pClickItem.Variable1InScript != null ) {
				lSB.RegisterValueFromCode( "V1", pClickItem.GetVariable1Script() );
			}
			if ( pClickItem.Variable2InScript != null ) {
				lSB.RegisterValueFromCode( "V2", pClickItem.GetVariable2Script() );
			}

			if ( fCmdKeyMap.Length > 0 ) {
				lSB.RegisterValue( "KMap", fCmdKeyMap ) ;
			}

			BaseMenu lMenu = (BaseMenu)lPopup ;
			if ( fEnableItemsFunctionName.Length > 0 && lMenu.Items.Count>0 ) {
				lSB.RegisterMethod( "EFnc",fEnableItemsFunctionName);
				lSB.StartArrayProperty( "Items") ;

				foreach ( object lItem in lMenu.Items ){
					if ( lItem is MenuCommandItem ) 
						lSB.RegisterValue( (int)((MenuCommandItem)lItem).CommandID ) ;
					else
						lSB.RegisterValue( 0 ) ;
				}
				if ( lMenu.Items.Count == 1 )  // pass it an array with 0 prepended
					lSB.RegisterValue( 0 ) ;
				lSB.EndElement();
			}
         lSB.EndElement() ;
			return lSB;
		}


		#endregion

		#endregion

		#region Render

		protected override void Render( HtmlTextWriter pWriter ) {

			if ( ! PreLoadedForAJAX )
				base.Render( pWriter ) ;
         if ( HttpContext.Current != null )
            fDESPage.AJAXManager.OutputScriptsFromRender( this, pWriter ) ;

		}

		#endregion

		#region RenderAtDesignTime

		[EditorBrowsable( EditorBrowsableState.Never )]
		public void RenderAtDesignTime() {
			// force visible for the design-time render
			bool lInitiallyVisible = this.InitiallyVisible ;
			this.InitiallyVisible = true ;

			// DESIGN-TIME: force server-side HTML creation for the design-time render.
			ClientSideCreatesHTML lSave = this.ClientSideCreatesHTML ;
			this.ClientSideCreatesHTML = ClientSideCreatesHTML.None ;

			try {
				fInDesignModeB = true ;
				this.CreateChildControls();
				this.OnPreRender( System.EventArgs.Empty ) ; // forces validation consolidation (required for popups), application of properties to controls
			} finally {
				fInDesignModeB = false ;
				InitiallyVisible = lInitiallyVisible ;
				this.ClientSideCreatesHTML = lSave ;
			}
		}

		#endregion

		#region IExpandedPropertiesEditor Members

		public virtual ExpandedPropertiesEditorForm.ControlDescription GetExpandedPropertiesDescription()
        {
        	return ( new ExpandedPropertiesEditorForm.ControlDescription( "Context Menu", "ContextMenu_Icon" ) );
        }


		#endregion

   }
}
