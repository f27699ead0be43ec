/*
 * Holds the settings for the expanded-date popup that opens from a day cell and turns them into
 * client-side script values. Each setting lives in a protected field behind a public property.
 * Most settings also have an obsolete x-prefixed twin: its setter forwards to the current
 * property, and its getter returns a fixed constant equal to its DefaultValue. Three lookup
 * methods resolve the title, close text and close tool tip through StringLookup and cache the
 * result. At render time, GetClientSideObject strips day-number settings from a
 * DateAndContentCellFormatter and then calls the base. DefineScriptObjectProperties then registers
 * the delays, the click mode, the close-button effects and a prebuilt HTML title bar.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Resources;

namespace GarlaNia.DES
{
    /// <summary>
    /// Handles the formatting of the expanded date view, which is a popup.
    /// </summary>
    [
    Description("The formatting for the Expanded Date View, a popup that expands the information of a Day Cell. Requires the SpecialDates control and the date has a special date defined.")
    ]
    public class ExpandedSpecialDatesFormatter : BaseSpecialDatesFormatter
    {
        /// <summary>
        /// Left at zero by default, which matches the DefaultValue of 0 declared on
        /// HorizPositionOffset.
        /// </summary>
        protected short fHorizPositionOffset;
        /// <summary>
        /// Has no initializer, so it holds the enum's zero value until a value is assigned.
        /// </summary>
        protected VertPosition fVertPosition;
        protected bool fPopupOnClick;
        /// <summary>
        /// These initializers mirror the DefaultValue attributes on the matching properties. The
        /// designer compares against DefaultValue to decide what to persist, so changing one
        /// without the other makes it save or omit values wrongly.
        /// </summary>
        protected string fCssClass = "DES_EDFMain";
        protected Unit fWidth = Unit.Pixel(300);
        protected HorizPosition fHorizPosition = HorizPosition.Center;
        protected short fVertPositionOffset = 10;
        protected bool fIEFixPopupOverList = true;
        protected bool fUsePopupEffect = true;
        protected bool fUseShadowEffect = true;
        /// <summary>
        /// Both delays are in milliseconds. Their setters reject negatives, so both delays stay at
        /// 0 or higher.
        /// </summary>
        protected int fPopupTimeDelay = 500;
        protected int fPopDownTimeDelay = 300;
        /// <summary>
        /// The {DATE} token is stored as written; nothing in this class puts a date in its place.
        /// </summary>
        protected string fTitle = "{DATE}";
        protected string fTitleLookupID = "";
        protected string fTitleCssClass = "DES_EDFTitle";
        protected HorizontalAlign fTitleHorizontalAlign = HorizontalAlign.Left;
        protected string fCloseButtonCssClass = "";
        protected string fCloseButtonText = "[x]";
        protected string fCloseButtonTextLookupID = "";
        /// <summary>
        /// Non-empty by default, so the close button renders as an image rather than a text link
        /// unless this is cleared.
        /// </summary>
        protected string fCloseButtonImageUrl = "{APPEARANCE}/Shared/CloseCmd.GIF";
        protected string fCloseButtonToolTip = "Close";
        protected string fCloseButtonToolTipLookupID = "";

        /// <summary>
        /// Both constructors set the format to None, so the stored value matches the DefaultValue
        /// declared on the Format override below.
        /// </summary>
        public ExpandedSpecialDatesFormatter( BaseCalendar pOwner ) : base( pOwner )
        {
            fFormat = DayCellFormatType.None;
        }

        public ExpandedSpecialDatesFormatter() : base()
        {
            fFormat = DayCellFormatType.None;
        }

      #region "Properties that Point to properties on ExpandedFormatter"


        [
        DefaultValue( "DES_EDFMain" ),
        Category( "Appearance" ),
        Description( "The style sheet class applied to the overall popup element. If blank, no style sheet is applied."),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))
        ]
        public virtual string CssClass
         {
            get { return fCssClass; }
            set
            {
                // Trimmed on assignment, so surrounding spaces never reach the rendered markup.
                // Assigning null throws, because Trim is called on it.
                fCssClass = value.Trim();
            }
        }
        [
        Browsable(false),
        DefaultValue(""),
        EditorBrowsable( EditorBrowsableState.Never),
        Obsolete( "New property name: CssClass. This name still works for SET but not for GET.")
		]
        public string xCssClass
        {
            // Returns the same constant as its DefaultValue, so the designer always sees a default
            // value and never writes this old name out. Only the setter does real work.
            get
            {
                return "";
            }
            set
            {
                CssClass = value;
            }
        }


        [
        DefaultValue( typeof(Unit), "300px" ),
        Category( "Appearance" ),
        Description( "Width of the popup box. Can be in pixels ('100px') or a percentage ('10%')."),
        ]
        public virtual Unit Width
         {
			get { return fWidth; }
			set {
				// An empty Unit is rejected with ArgumentException, so the popup always keeps a
				// width. The old value stays when the set fails. Unit.Pixel(300) is the starting
				// value.
				if ( value.IsEmpty )
					throw new System.ArgumentException("Width must be assigned a size. It cannot be empty/blank.");
				fWidth = value;
			}
		}
        [
        Browsable(false),
        EditorBrowsable( EditorBrowsableState.Never),
        DefaultValue(typeof(Unit), ""),
        Obsolete( "New property name: Width. This name still works for SET but not for GET.")
		]
        public Unit xWidth
        {
            get
            {
                // Unit.Empty matches this old name's DefaultValue of an empty string, which keeps
                // it out of serialized markup.
                return Unit.Empty;
            }
            set
            {
                Width = value;
            }
        }

        [
        DefaultValue(HorizPosition.Center),
        Category( "Popup Panel"),
        Description( "Position the popup panel relative to the Day Cell." )
        ]
        public virtual HorizPosition HorizPosition
        {
            get { return this.fHorizPosition; }
            set { fHorizPosition = value; }
        }

        [
        DefaultValue(HorizPosition.Center),
        Browsable(false),
        EditorBrowsable( EditorBrowsableState.Never),
        Obsolete( "New property name: HorizPosition. This name still works for SET but not for GET.")
		]
        public HorizPosition xHorizPosition
        {
            get
            {
                // Always Center, whatever HorizPosition currently holds. Reading the old name
                // never reflects the live setting.
                return HorizPosition.Center;
            }
            set
            {
                HorizPosition = value;
            }
        }

        [
        DefaultValue(typeof(short), "0"),
        Category( "Popup Panel"),
        Description( "Adjusts the horizontal position of the popup by a number of pixels to allow more precise positioning for HorizontalPosition.")
        ]
        public virtual short HorizPositionOffset
        {
            get { return fHorizPositionOffset; }
            set { fHorizPositionOffset = value; }
        }
        [
        Browsable(false),
        EditorBrowsable( EditorBrowsableState.Never),
        DefaultValue(typeof(short), "0"),
        Obsolete( "New property name: HorizPositionOffset. This name still works for SET but not for GET.")
		]
        public short xHorizPositionOffset
        {
            get
            {
                // Always 0; read HorizPositionOffset for the live value.
                return 0;
            }
            set
            {
                HorizPositionOffset = value;
            }
        }


        [
        DefaultValue(VertPosition.PopupBelow),
        Category( "Popup Panel"),
        Description( "Position the popup panel relative to the Day Cell." )
        ]
        public virtual VertPosition VertPosition
        {
            get { return this.fVertPosition; }
            set { fVertPosition = value; }
        }
        [
        DefaultValue(VertPosition.PopupBelow),
        Browsable(false),
        EditorBrowsable( EditorBrowsableState.Never),
        Obsolete( "New property name: VertPosition. This name still works for SET but not for GET.")
		]
        public VertPosition xVertPosition
        {
            get
            {
                // Always PopupBelow, even after VertPosition has been changed through either name.
                return VertPosition.PopupBelow;
            }
            set
            {
                VertPosition = value;
            }
        }

        [
        DefaultValue(typeof(short), "10"),
        Category( "Popup Panel"),
        Description( "Adjusts the vertical position of the popup by a number of pixels to allow more precise positioning for VertPosition.")
        ]
        public virtual short VertPositionOffset
        {
            get { return fVertPositionOffset; }
            set { fVertPositionOffset = value; }
        }
        [
        Browsable(false),
        EditorBrowsable( EditorBrowsableState.Never),
        DefaultValue(typeof(short), "10"),
        Obsolete( "New property name: VertPositionOffset. This name still works for SET but not for GET.")
		]
        public short xVertPositionOffset
        {
            get
            {
                // Returns 10, the field's starting value, not the current VertPositionOffset.
                return 10;
            }
            set
            {
                VertPositionOffset = value;
            }
        }

        [
        DefaultValue( true ),
        Category( "Behavior" ),
        Description( @"Enables a hack to allow popups to appear over listboxes and dropdownlists on Internet Explorer 5.5 and 6.x. If the popup appears transparent, set this to false because the hack is causing the problem. ")
        ]
        public virtual bool IEFixPopupOverList
        {
            get { return fIEFixPopupOverList; }
            set { fIEFixPopupOverList = value; }
        }
        [
        Browsable(false),
        EditorBrowsable( EditorBrowsableState.Never),
        DefaultValue(true),
        Obsolete( "New property name: IEFixPopupOverList. This name still works for SET but not for GET.")
		]
        public bool xIEFixPopupOverList
        {
            get
            {
                // Always true; the setter forwards to IEFixPopupOverList, so writes through this
                // name still take effect.
                return true;
            }
            set
            {
                IEFixPopupOverList = value;
            }
        }


        [
        DefaultValue( true ),
        Category( "Appearance" ),
        Description( @"When using Internet Explorer 5 and higher for Windows, this applies an animation to the opening and closing of the popup.")
        ]
        public virtual bool UsePopupEffect
        {
            get { return fUsePopupEffect; }
            set { fUsePopupEffect = value; }
        }
        [
        Browsable(false),
        EditorBrowsable( EditorBrowsableState.Never),
        DefaultValue(true),
        Obsolete( "New property name: UsePopupEffect. This name still works for SET but not for GET.")
		]
        public bool xUsePopupEffectB
        {
            get
            {
                return true;
            }
            set
            {
                UsePopupEffect = value;
            }
        }

        [
        DefaultValue( true ),
        Category( "Appearance" ),
        Description( @"When using Internet Explorer 5 and higher for Windows, this applies shadow effect to the popup.")
        ]
        public virtual bool UseShadowEffect
        {
            get { return fUseShadowEffect; }
            set { fUseShadowEffect = value; }
        }
        [
        Browsable(false),
        EditorBrowsable( EditorBrowsableState.Never),
        DefaultValue(true),
        Obsolete( "New property name: UseShadowEffect. This name still works for SET but not for GET.")
		]
        public bool xUseShadowEffectB
        {
            get
            {
                return true;
            }
            set
            {
                UseShadowEffect = value;
            }
        }

      #endregion
      #region "Properties on ExpandedDateFormatter"



        /// <summary>
        /// Overridden only to attach a DefaultValue of None that matches what the constructors
        /// assign. Both get and set pass straight through to the base.
        /// </summary>
        [
        DefaultValue(DayCellFormatType.None)
        ]
        public override DayCellFormatType Format
        {
            get
            {
                return base.Format;
            }
            set
            {
                base.Format = value;
            }
        }
        
        [
        DefaultValue( 500 ),
        Category( "Behavior" ),
        Description( "Delays popping up until this many milliseconds after entering the day cell.")
        ]
        public virtual int PopupTimeDelay
        {
            get { return fPopupTimeDelay; }
            set 
            {
                // Zero is accepted, while a negative value throws before the field changes, so a
                // failed set leaves the previous delay in place.
                if ( value < 0 )
                    throw new System.ArgumentException( "PopupTimeDelay must be 0 or higher.");
                fPopupTimeDelay = value; 
            }
        }
        [
        Browsable(false),
        EditorBrowsable( EditorBrowsableState.Never),
        DefaultValue(500),
        Obsolete( "New property name: PopupTimeDelay. This name still works for SET but not for GET.")
		]
        public int xPopupTimeDelay
        {
            get
            {
                return 500;
            }
            set
            {
                PopupTimeDelay = value;
            }
        }

        [
        DefaultValue( 300),
        Category( "Behavior" ),
        Description( "Delays popping down until this many milliseconds after exiting the day cell.")
        ]
        public virtual int PopDownTimeDelay
        {
            get { return fPopDownTimeDelay; }
            set
            {
                // Same rule as PopupTimeDelay: 0 and up is stored, and negatives throw without
                // altering the field.
                if ( value < 0 )
                    throw new System.ArgumentException( "PopDownTimeDelay must be 0 or higher.");
                fPopDownTimeDelay = value;
            }
        }
        [
        DefaultValue(300),
        Browsable(false),
        EditorBrowsable( EditorBrowsableState.Never),
        Obsolete( "New property name: PopDownTimeDelay. This name still works for SET but not for GET.")
		]
        public int xPopDownTimeDelay
        {
            get
            {
                return 300;
            }
            set
            {
                PopDownTimeDelay = value;
            }
        }

        [
        DefaultValue( false ),
        Category( "Behavior" ),
        Description( "Determines if the ExpandedFormatter pops up due to a mouse over or a click on the day cell.")
        ]
        public bool PopupOnClick
        {
            // Sent to the client in DefineScriptObjectProperties under the name PUClk.
            get { return fPopupOnClick; }
            set { fPopupOnClick = value; }
        }
 

        /// <summary>
        /// Title bar - The text displayed at the top. Supports HTML.
        /// Use the token {DATE} to show the date.
        /// </summary>
        [Description("The title. Use the token {DATE} to show the date. It supports HTML.")]
        [Category("Title Bar")]
        [Localizable(true)]
        [DefaultValue("{DATE}")]
        [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
        public virtual string Title
        {
            get
            {
                return fTitle;

            }
            set
            {
                // Trimmed, so a title of only spaces becomes empty. If TitleLookupID finds
                // nothing, that empty title can suppress the title cell and possibly the whole
                // title bar. Null throws.
                fTitle = value.Trim();
            }
        }
        [
        Browsable(false),
        DefaultValue(""),
        EditorBrowsable( EditorBrowsableState.Never),
        Obsolete( "New property name: Title. This name still works for SET but not for GET.")
		]
        public string xTitle
        {
            get
            {
                return "";
            }
            set
            {
                Title = value;
            }
        }



        [
        DefaultValue( "" ),
        Category( "Command" ),
        Description( "Alternative to Title used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime" ),
        Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        NotifyParentProperty(true)
        ]
        public virtual string TitleLookupID
        {
            get { return fTitleLookupID; }
            // Not trimmed, unlike Title. The value goes to StringLookup unchanged as the lookup
            // key.
            set { fTitleLookupID = value; }
        }
        /// <summary>
        /// Cache for GetLookedUpTitle; null means the title has not been resolved yet.
        /// </summary>
        protected string fLookedupTitle;

        /// <summary>
        /// If TitleLookupID uses localization, this method returns the
        /// localized title. Otherwise, it is set to the same value as Title.
        /// </summary>
        /// <returns></returns>
        public virtual string GetLookedUpTitle()
        {
            // Resolved only on the first call. StringLookup receives the key, Title as the
            // fallback text and the DateTime group, and its result is kept. Once filled, the cache
            // means later changes to Title or TitleLookupID no longer affect what this returns.
            if ( fLookedupTitle == null )
                fLookedupTitle = StringLookup.StringIDLookup(TitleLookupID, Title, 
                                  StringLookup.StringLookupGroup.DateTime);
            return fLookedupTitle;
        }



        /// <summary>
        /// Title bar - Optional. Stylesheet class for this popup window.
        /// </summary>
        [Category("Title Bar")]
        [Description("The Cascading Style Sheet name that is applied to the Title bar. ")]
        [DefaultValue("DES_EDFTitle")]
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public virtual string TitleCssClass
        {
            get
            {
                return fTitleCssClass;

            }
            set
            {
                // Trimmed; an empty value leaves the title table without a class attribute in
                // DefineScriptObjectProperties.
                fTitleCssClass = value.Trim();
            }
        }
        [
        Browsable(false),
        DefaultValue(""),
        EditorBrowsable( EditorBrowsableState.Never),
        Obsolete( "New property name: TitleCssClass. This name still works for SET but not for GET.")
		]
        public string xTitleCSSClass
        {
            get
            {
                return "";
            }
            set
            {
                TitleCssClass = value;
            }
        }

        [
        DefaultValue(HorizontalAlign.Left),
        Category( "Title Bar" ),
        Description( @"The horizontal alignment for the title" )
        ]
        public HorizontalAlign TitleHorizontalAlign
        {
            // Only values other than Left produce an inline text-align style in the rendered title
            // cell.
            get { return this.fTitleHorizontalAlign; }
            set { fTitleHorizontalAlign = value; }
        }
        [
        Browsable(false),
        EditorBrowsable( EditorBrowsableState.Never),
        DefaultValue(HorizontalAlign.Left),
        Obsolete( "New property name: TitleHorizontalAlign. This name still works for SET but not for GET.")
		]
        public HorizontalAlign xTitleHorizontalAlign
        {
            get
            {
                return HorizontalAlign.Left;
            }
            set
            {
                TitleHorizontalAlign = value;
            }
        }



        /// <summary>
        /// Title bar - Stylesheet class for the Close button, which is a text link
        ///  A close button appears in the Title bar. 
        /// </summary>
        [
        DefaultValue( "" ),
        NotifyParentProperty(true),
        Category("Title Bar"),
        Description("A Cascading Style Sheet name that is applied to the Close Button in the header."),
        Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))
        ]
        public string CloseButtonCssClass
        {
            get { return fCloseButtonCssClass; }
            // Trimmed, then handed to ButtonEffects.CreateBEOScript together with the close image
            // URL.
            set { fCloseButtonCssClass = value.Trim(); }
        }
        [
        Browsable(false),
        DefaultValue(""),
        EditorBrowsable( EditorBrowsableState.Never),
        Obsolete( "New property name: CloseButtonCssClass. This name still works for SET but not for GET.")
		]
        public string xCloseButtonCSSClass
        {
            get
            {
                return "";
            }
            set
            {
                CloseButtonCssClass = value;
            }
        }



        /// <summary>
        /// The string used for the Close Button. Used when CloseButtonImageUrl is
        /// empty.
        /// </summary>
        [
        DefaultValue( "[x]" ),
        NotifyParentProperty(true),
        Category("Title Bar"),
        Description("The text shown for the Close Button."),
        Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        Localizable(true)
        ]
        public string CloseButtonText
        {
            get { return fCloseButtonText; }
            // Trimmed. After lookup, this text is used for the link when no image URL is set, and
            // as the image's alt text when one is.
            set { fCloseButtonText = value.Trim(); }
        }
        [
        Browsable(false),
        DefaultValue(""),
        EditorBrowsable( EditorBrowsableState.Never),
        Obsolete( "New property name: CloseButtonText. This name still works for SET but not for GET.")
		]
        public string xCloseButtonText
        {
            get
            {
                return "";
            }
            set
            {
                CloseButtonText = value;
            }
        }

       [
        DefaultValue( "" ),
        Category( "Command" ),
        Description( "Alternative to CloseButtonText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime" ),
        Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        NotifyParentProperty(true)
        ]
        public virtual string CloseButtonTextLookupID
        {
            get {
                return fCloseButtonTextLookupID;
            }
            set {
                // Stored unchanged and used as the StringLookup key by GetLookedUpCloseButtonText.
                fCloseButtonTextLookupID = value;
            }
        }
        /// <summary>
        /// Cache for GetLookedUpCloseButtonText; null means it has not been resolved yet.
        /// </summary>
        protected string fLookedupCloseButtonText;

        /// <summary>
        /// If CloseButtonTextLookupID uses localization, this method returns the
        /// localized CloseButtonText. Otherwise, it is set to the same value as CloseButtonText.
        /// </summary>
        /// <returns></returns>
        public virtual string GetLookedUpCloseButtonText()
        {
            // Same lazy pattern as GetLookedUpTitle. The first call looks up
            // CloseButtonTextLookupID with CloseButtonText as the fallback, and every later call
            // returns the cached string.
            if ( fLookedupCloseButtonText == null )
                fLookedupCloseButtonText = StringLookup.StringIDLookup(CloseButtonTextLookupID, CloseButtonText, 
                                  StringLookup.StringLookupGroup.DateTime);
            return fLookedupCloseButtonText;
        }



        /// <summary>
        /// Title bar - The URL to the close icon image. optional.
        /// </summary>
        [
        DefaultValue( "{APPEARANCE}/Shared/CloseCmd.GIF" ),
        NotifyParentProperty(true),
        Category("Title Bar"),
        Description("A Url to an image for the Close Button. Overrides CloseButtonText."),
        Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(UITypeEditor)),
        UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx")
        ]
        public string CloseButtonImageUrl
        {
            get { return fCloseButtonImageUrl; }
            // Trimmed, so a value of only spaces becomes empty and switches the close button to
            // the text link form when the title bar is built.
            set { fCloseButtonImageUrl = value.Trim(); }
        }
        [
        Browsable(false),
        DefaultValue(""),
        EditorBrowsable( EditorBrowsableState.Never),
        Obsolete( "New property name: CloseButtonImageUrl. This name still works for SET but not for GET.")
		]
        public string xCloseButtonImageUrl
        {
            get
            {
                return "";
            }
            set
            {
                CloseButtonImageUrl = value;
            }
        }

        /// <summary>
        /// The toopltip for the Close Button
        /// it is assigned to a title attribute. 
        /// </summary>
        [
        DefaultValue( "Close" ),
        NotifyParentProperty(true),
        Category("Title Bar"),
        Description("A tool tip for the Close Button."),
        Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        Localizable(true)
        ]
        public string CloseButtonToolTip
        {
            get { return fCloseButtonToolTip; }
            // Trimmed. After lookup, an empty tool tip leaves out the title attribute on both the
            // image and the link form of the close button.
            set { fCloseButtonToolTip = value.Trim();}
        }
        [
        Browsable(false),
        DefaultValue(""),
        EditorBrowsable( EditorBrowsableState.Never),
        Obsolete( "New property name: CloseButtonToolTip. This name still works for SET but not for GET.")
		]
        public string xCloseButtonToolTip
        {
            get
            {
                return "";
            }
            set
            {
                CloseButtonToolTip = value;
            }
        }

       [
        DefaultValue( "" ),
        Category( "Command" ),
        Description( "Alternative to CloseButtonToolTip used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime" ),
        Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        NotifyParentProperty(true)
        ]
        public virtual string CloseButtonToolTipLookupID
        {
            get {
                return fCloseButtonToolTipLookupID;
            }
            set {
                fCloseButtonToolTipLookupID = value;
            }
        }

        /// <summary>
        /// Cache for GetLookedUpCloseButtonToolTip; null means it has not been resolved yet.
        /// </summary>
        protected string fLookedupCloseButtonToolTip;

        /// <summary>
        /// If CloseButtonToolTipLookupID uses localization, this method returns the
        /// localized CloseButtonToolTip. Otherwise, it is set to the same value as CloseButtonToolTip.
        /// </summary>
        /// <returns></returns>
        public virtual string GetLookedUpCloseButtonToolTip()
        {
            // First call only: looks up CloseButtonToolTipLookupID with CloseButtonToolTip as the
            // fallback in the DateTime group, then keeps that result.
            if ( fLookedupCloseButtonToolTip == null )
                fLookedupCloseButtonToolTip = StringLookup.StringIDLookup(CloseButtonToolTipLookupID, CloseButtonToolTip, 
                                  StringLookup.StringLookupGroup.DateTime);
            return fLookedupCloseButtonToolTip;
        }
      #endregion


        internal override string GetPropertyName()
        {
            // A fixed name returned to the base class for this formatter.
            return "ExpandedDateFormatter";
        }

        protected internal override string GetClientSideObject(SpecialDates pSpecialDates)
        {
            // With no day cell formatter, this returns an empty string instead of building a
            // client object, and the base method is not called.
            BaseDayCellFormatter df = GetDayCellFormatter();
            if ( df == null )
                return "";
            // These assignments change the formatter object itself, not a copy. Its content
            // position, override and day-number settings therefore stay altered after this method
            // returns.
            if ( df is DateAndContentCellFormatter )
            {
                // The Expanded Formatter cannot have day numbers in its value. So remove those
                // if specified.
                ((DateAndContentCellFormatter) df).ContentPosition = ContentPosition.NoDay;
                ((DateAndContentCellFormatter) df).DayCellFormattingOverride = DayCellFormattingOverride.None;
                ((DateAndContentCellFormatter) df).DayNumberFormatting = "";
                ((DateAndContentCellFormatter) df).DayNumberFormattingLookupID = "";
            }
            // Called after the adjustments, so the base builds the client object from the stripped
            // settings.
            return base.GetClientSideObject(pSpecialDates);
        }

        protected override  void DefineScriptObjectProperties(SpecialDates pSpecialDates, ScriptBuilder pScript)
        {
            // The base values are registered first, and the entries below are added to the same
            // script builder.
            base.DefineScriptObjectProperties (pSpecialDates, pScript);

            // The fields are read directly. They always match PopupTimeDelay and PopDownTimeDelay,
            // because those properties only validate before storing.
            pScript.RegisterValue( "PUDel", fPopupTimeDelay );
            pScript.RegisterValue( "PDDel", fPopDownTimeDelay );
            pScript.RegisterTrueAsOne( "PUClk", PopupOnClick );


            // Passes the close image URL and CSS class under the name EDFCBEO. This runs even when
            // no title bar is built below.
            ButtonEffects.CreateBEOScript(pScript, "EDFCBEO",
                CloseButtonImageUrl, CloseButtonCssClass, false,
                Globals.Page);

            // The title bar is built only when there is a looked-up title, close text or close
            // image; with all three empty, no Title value is registered. With the defaults, Title
            // {DATE}, text [x] and the image URL are all non-empty, so the bar is built.
            if ( this.GetLookedUpTitle().Length > 0 ||
                 this.GetLookedUpCloseButtonText().Length > 0 ||
                 this.CloseButtonImageUrl.Length > 0 )
            {
                StringBuilder sb = new StringBuilder();
                // The table spans the full popup width. Any title class is passed through
                // PrepCssClassForBrowser with the owner and page before it is written into the
                // class attribute.
                sb.Append( "<table border='0' style='width:100%;'");
                if (this.TitleCssClass.Length > 0 ) {
                    sb.Append( " class='");
                    sb.Append( StyleSheetManager.PrepCssClassForBrowser(this.TitleCssClass, Owner, Globals.Page ) );
                    sb.Append( "'");
                }
                sb.Append( ">");
                sb.Append( "<tr");
                sb.Append( ">");

                // An empty looked-up title drops the title cell, leaving only the close button
                // cell in the row.
                if ( GetLookedUpTitle().Length > 0 ) 
                {
                    sb.Append( "<td");
                    // Left is treated as the default and gets no style. Other values are written
                    // lowercased, so Center yields style='text-align:center;'.
                    if ( TitleHorizontalAlign != HorizontalAlign.Left )
                    {
                        sb.Append( " style='text-align:" );
                        sb.Append( TitleHorizontalAlign.ToString().ToLower() );
                        sb.Append( ";'");
                    }
                    sb.Append( ">");
                    sb.Append( GetLookedUpTitle());
                    sb.Append( "</td>");
                }

                // The image takes precedence over the text. With default settings, this branch
                // writes an img whose alt is [x] and whose title is Close, and the text link
                // branch is skipped.
                if (CloseButtonImageUrl.Length > 0 )
                { 
                    sb.Append( "<td style='width:10px;'>");
                    sb.Append( "<img id='");
                    // The id is the owner's ClientID followed by _Close, so an owner whose
                    // ClientID is Cal1 gives Cal1_Close.
                    sb.Append( Owner.ClientID);
                    sb.Append( "_Close' src='" );
                    // ConvertUrlWithSiteRoot receives the trimmed URL with any {APPEARANCE} token
                    // still in it.
                    sb.Append( Globals.ConvertUrlWithSiteRoot(CloseButtonImageUrl));
                    sb.Append( "' alt='");
                    sb.Append( GetLookedUpCloseButtonText());
                    sb.Append( "'");
                    if ( this.GetLookedUpCloseButtonToolTip().Length > 0 ) 
                    {
                        sb.Append( " title='");
                        sb.Append( GetLookedUpCloseButtonToolTip());
                        sb.Append( "'");
                    }
                    // Both close button forms call DES_EDFClose on the client.
                    sb.Append( " onclick='DES_EDFClose();'");
                    sb.Append( " />");
                    sb.Append( "</td>");
                }
                else if ( this.GetLookedUpCloseButtonText().Length > 0 )
                { 
                    sb.Append( "<td style='width:10px;'>");
                    // The text link form, used only when the image URL is empty and the looked-up
                    // close text is not.
                    sb.Append( "<a href='javascript:DES_EDFClose();' ");
                    if ( this.GetLookedUpCloseButtonToolTip().Length > 0 ) 
                    {
                        sb.Append( " title='");
                        sb.Append( GetLookedUpCloseButtonToolTip());
                        sb.Append( "'");
                    }
                    sb.Append( ">");
                    sb.Append( GetLookedUpCloseButtonText());
                    sb.Append( "</a>");
                    sb.Append( "</td>");
                }
                // A line break follows the table, and the finished HTML string is registered as
                // the Title value for the client object.
                sb.Append( "</tr></table><br />");
                pScript.RegisterValue( "Title", sb.ToString() );
            }
        }
    }
}
