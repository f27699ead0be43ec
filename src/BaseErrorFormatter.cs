using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Serialization;

namespace GarlaNia.DES {
  /// <summary>
	/// BaseErrorFormatter
  /// Abstract baseclass for all error formatters.
  /// 
  /// Modifications: 
  ///   4/27/2006 - Implemented the creation of HTML tags as literal text rather than as
  ///     child controls since the controls are too new to work effectively with
  ///     viewstate
	/// </summary>
	[System.ComponentModel.DefaultProperty("Display")]
  public abstract class BaseErrorFormatter : ICloneable, IComparable, IDisposable {
    #region Constants

    /// <summary>
    /// Used to insert empty space before the error message
    /// </summary>
    protected const string cSpaces = "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";

    #endregion

    private bool fDisposed = false;
    /// <summary>
    /// States if this instance was created from the config file
    /// </summary>
    protected internal bool fFromConfigFile = false;

    /// <summary>
    /// Supports Attributes.  Is being used so we do not allocate an AttributeCollection until needed.
    /// </summary>
    protected System.Web.UI.AttributeCollection fAttributes;
    /// <summary>
    /// Supports Attributes.  Is being used so we do not allocate an AttributeCollection until needed.
    /// </summary>
    protected System.Web.UI.StateBag fAttrStateBag;
    /// <summary>
    /// Holds the result of the lookup
    /// </summary>
    protected string fLookedupToolTip = null;
    /// <summary>
    /// Controls GapBefore
    /// </summary>
    protected int fGapBefore = 0;
    /// <summary>
    /// Controls GapBeforeType
    /// </summary>
    protected GapType fGapBeforeType = GapType.Character;
    /// <summary>
    /// The id of control that owns this error formatter object.
    /// </summary>
    protected string fID;
    /// <summary>
    /// The ClientId of control that owns this error formatter object.
    /// </summary>
    protected string fClientID;
    /// <summary>
    /// Determines how to enclose the Error Message text and icons
    /// </summary>
    protected EFEnclosedBy fEnclosedBy = EFEnclosedBy.SPAN;
    /// <summary>
    /// Holds the actual already enclosed Error Formatter that is holding the
    /// processed error content.
    /// </summary>
    internal BaseErrorFormatter fOverrideErrorFormatter = null;

    #region IERProps Implementation
    /// <summary>
    /// The name of this instance - only used for designing in Design Mode
    /// </summary>
    protected string fName = "";
    /// <summary>
    /// Controls Display
    /// </summary>
    protected ValidatorDisplay fDisplay = ValidatorDisplay.Static;
    /// <summary>
    /// Controls ControlStyle
    /// </summary>
    protected System.Web.UI.WebControls.Style fControlStyle = new System.Web.UI.WebControls.Style();
    /// <summary>
    /// Controls ToolTip
    /// </summary>
    protected string fToolTip = "";
    /// <summary>
    /// Controls ToolTipLookupID
    /// </summary>
    protected string fToolTipLookupID = "";
    /// <summary>
    /// Controls ToolTipUsesPopupViewName
    /// </summary>
    protected string fToolTipUsesPopupViewName = "";
    /// <summary>
    /// Controls BlinkAllowed
    /// </summary>
    protected bool fBlinkAllowed = true;
    /// <summary>
    /// Controls BlinkCssClass
    /// </summary>
    protected string fBlinkCssClass = "DESVALBlinkText";
    /// <summary>
    /// Controls BeforeFormatFunctionName
    /// </summary>
    protected string fBeforeFormatFunctionName = "";

    #endregion

    /// <summary>
    /// Constructor
    /// </summary>
    public BaseErrorFormatter () {
      // default to using our own style
      fControlStyle.CssClass = "DESVALErrorText";
    }

    /// <summary>
    /// Constructor with many common arguments.
    /// </summary>
    /// <param name="pName"></param>
    /// <param name="pDisplay"></param>
    public BaseErrorFormatter ( string pName, ValidatorDisplay pDisplay ) {
      Name = pName;
      Display = pDisplay;
      // default to using our own style
      fControlStyle.CssClass = "DESVALErrorText";
    }


    /// <summary>
    /// Constructor with most common arguments.
    /// Overload so it can be built in the config files.
    /// </summary>
    /// <param name="pDisplay"></param>
    /// <param name="pGapBefore"></param>
    /// <param name="pGapBeforeType"></param>
    /// <param name="pBlinkAllowed"></param>
    public BaseErrorFormatter ( ValidatorDisplay pDisplay, int pGapBefore, GapType pGapBeforeType,
      bool pBlinkAllowed ) {
      Display = pDisplay;
      // default to using our own style
      fControlStyle.CssClass = "DESVALErrorText";
      GapBefore = pGapBefore;
      GapBeforeType = pGapBeforeType;
      BlinkAllowed = pBlinkAllowed;
    }

    /// <summary>
    /// Constructor with most common arguments.
    /// </summary>
    /// <param name="pDisplay"></param>
    /// <param name="pControlStyle"></param>
    public BaseErrorFormatter ( ValidatorDisplay pDisplay, System.Web.UI.WebControls.Style pControlStyle ) {
      Display = pDisplay;
      // Unlike the other constructors, this one does not set the default "DESVALErrorText" class.
      // The CssClass comes only from pControlStyle.
      fControlStyle.CopyFrom(pControlStyle);
    }

    /// <summary>
    /// Constructor with most common arguments.
    /// Overload so it can be built in the config files.
    /// </summary>
    /// <param name="pDisplay"></param>
    /// <param name="pControlStyle"></param>
    /// <param name="pGapBefore"></param>
    /// <param name="pGapBeforeType"></param>
    /// <param name="pBlinkAllowed"></param>
    public BaseErrorFormatter ( ValidatorDisplay pDisplay, System.Web.UI.WebControls.Style pControlStyle,
      int pGapBefore, GapType pGapBeforeType, bool pBlinkAllowed  ) {
      Display = pDisplay;
      fControlStyle.CopyFrom(pControlStyle);
      GapBefore = pGapBefore;
      GapBeforeType = pGapBeforeType;
      BlinkAllowed = pBlinkAllowed;
    }


    #region ICloneable Implementation
    /// <summary>
    /// Return a meaningful clone of this object.
    /// </summary>
    /// <returns></returns>
    public abstract object Clone ();
    #endregion

		#region Dispose implementation
		/// <summary>
		/// Free any disposable resources.
		/// </summary>
		/// <param name="pDisposing"></param>
		private void Dispose(bool pDisposing) {
		  // Be sure we only execute this code once, in case DESPage calls Dispose while
			// Garbage collection also calls dispose.
			if (!(fDisposed)) {
				// Only the managed Style is released, and only on an explicit Dispose. A finalizer
				// run must not touch other managed objects. fDisposed is set even on the finalizer
				// path, so later calls do nothing.
				if (pDisposing) {
          fControlStyle.Dispose();
          fControlStyle = null;
				}
			}
			fDisposed = true;
		}
		/// <summary>
		/// Public implementation of Dispose pattern callable by consumers.
		/// </summary>
		public void Dispose () {
		  Dispose(true);
			// Once Dispose has run, the finalizer has nothing left to do, so finalization is
			// suppressed.
			GC.SuppressFinalize(this);
		}
    /// <summary>
		/// Destructor that allows the class to dispose all managed resources.
		/// </summary>
		~BaseErrorFormatter() {
			Dispose(false);
		}

		#endregion

    #region IERProps Properies visible to users
    /// <summary>
    /// A name/identifier of this object. This is useful when designing it at design-time.
    /// </summary>
    [Description("Gives a human readable name/identifier to the class.")]
    [DefaultValue("")]
    [Category("Default")]
    [Browsable(false)]
    public virtual string Name {
      get { return fName; }
      // Name, ToolTip and the other trimmed setters call Trim, so passing null throws a
      // NullReferenceException.
      set { fName = value.Trim(); }
    }
    /// <summary>
    /// How the ErrorMessage is displayed. See ValidatorDisplay documentation for details.
    /// </summary>
    [Description("Determines if the ErrorMessage is shown and when shown, if it preallocates space on the page or not.")]
    [Category("Content")]
    [DefaultValue(ValidatorDisplay.Static)]
    public virtual ValidatorDisplay Display {
      get { return fDisplay;  }
      set { fDisplay = value; }
    }

    /// <summary>
    /// The style of the error message. Subclasses will also receive a CSS stylesheet
    /// class name of DESValErrorText.
    /// </summary>
    [Category("On Page Formatting")]
    [Browsable(false)]
    [Description("The style applied to the overall error message field. By default, the CssClass is associated with the style name 'DESVALErrorText'.")]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public virtual System.Web.UI.WebControls.Style ControlStyle {
      get { return fControlStyle; }
    }

    [Description("Gets or sets the background color of the error message.")]
    [DefaultValue (typeof (Color), "")]
    [Category("On Page Formatting")]
    public virtual Color BackColor {
      get { return fControlStyle.BackColor; }
      set { fControlStyle.BackColor = value; }
    }
    [DefaultValue (typeof (Color), "")]
    [Category("On Page Formatting")]
    [Description("Gets or sets the border color of the error message.")]
    public virtual Color BorderColor {
      get { return fControlStyle.BorderColor; }
      set { fControlStyle.BorderColor = value; }
    }
    [Category("On Page Formatting")]
    [Description("Gets or sets the border style of the error message.")]
    [DefaultValue (System.Web.UI.WebControls.BorderStyle.NotSet)]
    public virtual System.Web.UI.WebControls.BorderStyle BorderStyle {
      get { return fControlStyle.BorderStyle; }
      set { fControlStyle.BorderStyle = value; }
    }
    [DefaultValue (typeof (Unit), "")]
    [Description("Gets or sets the border width of the error message.")]
    [Category("On Page Formatting")]
    public virtual Unit BorderWidth {
      get { return fControlStyle.BorderWidth; }
      set { fControlStyle.BorderWidth = value; }
    }
    [DefaultValue ("DESVALErrorText")]
    [Description("Gets or sets the style class name of the error message.")]
    [Category("On Page Formatting")]
    public virtual string CssClass {
      get { return fControlStyle.CssClass; }
      set { fControlStyle.CssClass = value; }
    }
    [DefaultValue (typeof (Color), "")]
    [Description("Gets or sets the text color of the error message.")]
    [Category("On Page Formatting")]
    public virtual Color ForeColor {
      get { return fControlStyle.ForeColor; }
      set { fControlStyle.ForeColor = value; }
    }
    [Description("Gets or sets the font properties of the error message.")]
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
    [Category("On Page Formatting")]
    [NotifyParentProperty (true)]
    public virtual FontInfo Font {
      get { return fControlStyle.Font; }
    }
    [DefaultValue (typeof (Unit), "")]
    [Category("On Page Formatting")]
    [Description("Gets or sets the height of the error message.")]
    public virtual Unit Height {
      get { return fControlStyle.Height; }
      set { fControlStyle.Height = value; }
    }

    [Description("Gets or sets the width of the error message.")]
    [Category("On Page Formatting")]
    [DefaultValue (typeof (Unit), "")]
    public virtual Unit Width {
      get { return fControlStyle.Width; }
      set { fControlStyle.Width = value; }
    }


		/// <summary>
		/// Provides access to the attribute collections that are rendered as HTML tag attributes.
		/// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public virtual CssStyleCollection Style {
			get { return Attributes.CssStyle; }
		}
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
    [Browsable (false)]
    public virtual System.Web.UI.AttributeCollection Attributes {
			get {
				// The StateBag and collection are created only on first access. Style reads
				// through this property, so it allocates them as well.
				if (fAttributes == null) {
					fAttrStateBag = new StateBag(true);
					fAttributes = new System.Web.UI.AttributeCollection(fAttrStateBag);
				}
				return fAttributes;
			}
		}

    /// <summary>
    /// If you want this error formatter to display a tooltip, use ToolTip or ToolTipLookupID to point to a tooltip.
    /// </summary>
    [Category("Content")]
    [Editor(typeof( StringTypeEditor ),typeof(System.Drawing.Design.UITypeEditor))]
    [Localizable(true)]
    [DefaultValue("")]
    [Description("Adds a tooltip to the error message.")]
    public virtual string ToolTip {
      get { return fToolTip; }
      set { fToolTip = value.Trim(); }
    }

		
    /// <summary>
    /// Use ToolTipLookupID to specify a tooltip message to display when hovering over the error message
    /// </summary>
    [Editor(typeof( StringTypeEditor ),typeof(System.Drawing.Design.UITypeEditor))]
    [Description("Alternative to ToolTip used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: Hint")]
    [Category("Content")]
    [DefaultValue("")]
    public virtual string ToolTipLookupID {
      get { return fToolTipLookupID; }
      set { fToolTipLookupID = value.Trim(); }
    }

    /// <summary>
    /// Use this to use a PopupView instead of the ToolTip.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 145)]
    [Category("Content")]
    [NotifyParentProperty(true)]
    [Description("When using a tooltip and you want the standard tooltip replaced by a PopupView, this determines which globally defined PopupView is used. Specify the name, \"\" to use the standard tooltip, or \"{DEFAULT}\" to select the name defined globally in DefaultToolTipPopupViewName. Tooltips are only converted to PopupViews based on the HintManager.EnableToolTipsUsePopupViews property.")]
    [DefaultValue("")]
    [Editor(typeof(HintPopupViewTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public virtual string ToolTipUsesPopupViewName {
      get { return fToolTipUsesPopupViewName; }
      set { fToolTipUsesPopupViewName = value.Trim(); }
    }


    /// <summary>
    /// With many messages appearing on the same line, this determines how many spaces to insert
    /// before the message. This allows you to control the amount of space between neighboring
    /// error messages. Not used if IERDisplay is None.
    /// </summary>
    [Description("Number of character or pixel gap to insert before the error message.")]
    [Category("Content")]
    [DefaultValue(0)]
    public virtual int GapBefore {
      get { return fGapBefore;  }
      set { fGapBefore = value; }
    }
    /// <summary>
    /// Determines if the GapBefore value is defined as spaces (characters) or pixels
    /// </summary>
    [Description("Determines how GapBefore is formatted.")]
    [DefaultValue (GapType.Character)]
    [Category("Content")]
    public virtual GapType GapBeforeType {
      get { return fGapBeforeType;  }
      set { fGapBeforeType = value; }
    }
    /// <summary>
    /// Determines if the ErrorMessage blinks when the page sets to blink.
    /// </summary>
    [Description("Allows the error message to blink when DESPage.BlinkOnChange and DESPage.BlinkOnSubmit are set to blink.")]
    [DefaultValue (true)]
    [Category("On Page Formatting")]
    public virtual bool BlinkAllowed {
      get { return fBlinkAllowed; }
      set { fBlinkAllowed = value; }
    }
    /// <summary>
    /// CSS style to blink the error message using DES_Blink. If not specified remove the
    /// message.
    /// </summary>
    [Description("A style sheet name for the blinked state of the error message object. When blank, transparent text is used for the blinked state.")]
    [DefaultValue ("DESVALBlinkText")]
    [Category("On Page Formatting")]
    public virtual string BlinkCssClass {
      get { return fBlinkCssClass; }
      set { fBlinkCssClass = value; }
    }
    /// <summary>
    /// Name of the JavaScript function that DES_Blink will execute
    /// </summary>
    [Browsable (false)]
    [DesignerSerializationVisibilityAttribute (DesignerSerializationVisibility.Hidden)]
    public virtual string BlinkFunctionName {
      // The client function is fixed as DES_Blink. DefineProperties sends BlinkFnc only when a
      // subclass returns a different name.
      get { return "DES_Blink"; }
    }

    /// <summary>
    /// Define the name of a JavaScript function that is called before the ErrorFormatter formats.
    /// </summary>
    [Description("Define the name of a JavaScript function that is called before the ErrorFormatter formats. Your function can change the client-side Action object before the error is shown.")]
    [Category("Behavior")]
    [DefaultValue("")]
    public virtual string BeforeFormatFunctionName {
      get { return fBeforeFormatFunctionName; }
      set { fBeforeFormatFunctionName = value.Trim(); }
    }
    /// <summary>
    /// Name of the JavaScript function that changes the ErrorFields.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public virtual string FormatterFunctionName {
      get { return ""; }
    }

    /// <summary>
    /// When this returns true, the Error Message's content can use Tokens to insert parts of
    /// the Action object into HTML content.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public virtual bool CanFormatTokens {
      get { return false; }
    }

    /// <summary>
    /// Contains the line break text to use. Define with either LiteralTextUtil.HtmlBreak or LiteralTextUtil.TextBreak
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public virtual string LineBreakText {
      get { return ""; }
    }

    /// <summary>
    /// Determines if the whole error formatter is enclosed with a div or span. Default is span.
    /// Set to div when your error message contains HTML block-level detags like tables.
    /// </summary>
    [DefaultValue (EFEnclosedBy.SPAN)]
    [Category("Content")]
    [Description("Determines if the ErrorFormatter is enclosed by div or span tags. Switch to div tags when you embed block-type tags like tables.")]
    public virtual EFEnclosedBy EnclosedBy {
      get { return fEnclosedBy; }
      set { fEnclosedBy = value; }
    }
    /// <summary>
    /// Returns the name of the tag that will be used to enclose the Error Formatter.
    /// </summary>
    [Browsable (false)]
    [DesignerSerializationVisibilityAttribute (DesignerSerializationVisibility.Hidden)]
    public virtual string EnclosingTagName {
      get {
        // Any value other than SPAN gives a div.
        if ( fEnclosedBy == EFEnclosedBy.SPAN )
          return "span";
        return "div";
      }
    }

    /// <summary>
    /// States the DESProductLicense value that any class must have before DES will support it.
    /// Activator.GetFriendlyName checks this. Also DESPage checks this
    /// when EnableClientSideScript=true and other situations to ensure that an invalid
    /// controls are used when they lack the right License.
    /// </summary>
    [Browsable (false)]
    [DesignerSerializationVisibilityAttribute (DesignerSerializationVisibility.Hidden)]
    internal virtual int ProductLicense { get { return 0;  } }
    #endregion
        

    /// <summary>
    /// Copy the properties from another ErrorFormatter. This is abstracted to the
    /// Prototype values described by IERProps. Other class properties are not copied.
    /// </summary>
    /// <param name="pSource"></param>
    public virtual void Copy (BaseErrorFormatter pSource) {
      this.Name = pSource.Name;
      this.ControlStyle.CopyFrom(pSource.ControlStyle);
      string lv;
      // The "style" key is left out because ControlStyle.CopyFrom already carries it. Copying it
      // again causes a problem. The inline CSS keys are copied on their own in the next loop.
      foreach(string k in pSource.Attributes.Keys) {
        // the style key is included within ControlStyle.CopyFrom, so do not transfer it - causes a problem.
        if (System.Collections.CaseInsensitiveComparer.Default.Compare(k, "style") != 0) {
          lv = pSource.Attributes[k];
        this.Attributes[k] = lv;
        }
      }
      string lv2;
      foreach(string k in pSource.Style.Keys) {
        lv2 = pSource.Style[k];
        this.Style[k] = lv2;
      }
      this.ToolTip = pSource.ToolTip;
      this.ToolTipLookupID = pSource.ToolTipLookupID;
      this.ToolTipUsesPopupViewName = pSource.ToolTipUsesPopupViewName;
      this.Display = pSource.Display;
      this.BlinkCssClass = pSource.BlinkCssClass;
      this.BlinkAllowed = pSource.BlinkAllowed;
      this.GapBefore = pSource.GapBefore;
      this.GapBeforeType = pSource.GapBeforeType;
      // The override formatter is shared by reference, not cloned.
      this.fOverrideErrorFormatter = pSource.fOverrideErrorFormatter;
      this.BeforeFormatFunctionName = pSource.BeforeFormatFunctionName;
      this.EnclosedBy = pSource.EnclosedBy;
    }

    /// <summary>
    /// Used to Sort via interface IComparer
    /// </summary>
    /// <param name="pObj"></param>
    /// <returns></returns>
    public virtual int CompareTo(object pObj) {
      // Formatters are ordered and matched by Name, ignoring case. pObj must be a
      // BaseErrorFormatter, or the cast throws.
      return System.Collections.CaseInsensitiveComparer.Default.Compare (this.Name, ((BaseErrorFormatter) pObj).Name);
    }
    /// <summary>
    /// Compare against another instance of BaseErrorFormatter
    /// </summary>
    /// <param name="pObj"></param>
    /// <returns></returns>
    public override bool Equals(object pObj) {
     // When there is no HttpContext, Equals and GetHashCode fall back to reference identity. At
     // run time they use Name, so two formatters with the same Name compare equal. The two methods
     // must stay consistent with each other.
     if (System.Web.HttpContext.Current == null) {
       // need this when this code is called in development when not running - like converting
       // a config file into .cs file
       return base.Equals (pObj);
     }
      return CompareTo(pObj) == 0;
    }
    /// <summary>
    /// Support .NET hash without Hashtable or other collections
    /// </summary>
    /// <returns></returns>
    public override int GetHashCode() {
     if (System.Web.HttpContext.Current == null) {
       // need this when this code is called in development when not running - like converting
       // a config file into .cs file
       return base.GetHashCode();
     }

      // At run time the hash is case-sensitive while CompareTo ignores case, so names that differ
      // only in case are equal but can hash differently.
      return Name.GetHashCode ();
    }

    #region Public Methods
    /// <summary>
    /// Adds the Validator and a visible, white space to spell fill up space.
    /// </summary>
    /// <param name="pControl">The DESPage's control whose validator is being processed.</param>
    /// <param name="pVisible">false if the validator is not valid.</param>
    /// <param name="pAction">The parent action</param>
    public virtual void AddControls(System.Web.UI.Control pControl, bool pVisible, BaseValidatorAction pAction) {
      DESPage lPage = Globals.Page;
      // This throws or stops when the page lacks the license this formatter needs. It runs before
      // anything is rendered.
      lPage.CheckProductLicense(ProductLicense);

      // When fOverrideErrorFormatter is set, another formatter has already rendered the content,
      // so this one renders nothing. DefineProperties registers Dspl as 0 in the same case.
      if (this.Display != ValidatorDisplay.None && fOverrideErrorFormatter == null) {
        // An invalid validator whose control would not show is still built, so its client-side
        // object exists. That is only useful when the browser runs client-side validators with
        // script on. In any other case nothing is added to the page.
        if ( !pVisible && (!(Globals.Page.Browser.SupportsClientSideValidators && Globals.Page.JavaScriptEnabled)) )
          // we may ask the error formatter to create itself just so we make a javascript validator class,
          // but the validator is valid. Don't add it to the page in this situation.
          return;
        // fID and fClientID are stored here before any rendering, because DefineProperties later
        // sends fClientID to the client as ErrFldID. If AddControls never reaches this line,
        // ErrFldID is not registered.
        fID = pControl.ID;
        fClientID = pControl.ClientID;
        string lGap = GetGap (this.GapBefore, this.GapBeforeType);
        // A hidden message keeps its layout space through visibility:hidden. Only Dynamic display
        // also switches display to none, so the space collapses.
        string lStyle = "visibility:" + (pVisible ? "inherit" : "hidden");
        if (this.Display == ValidatorDisplay.Dynamic)
          lStyle += ";display:" + (pVisible ? "inline" : "none");
        else if ( this.EnclosingTagName != "span" ) {
          lStyle += ";display:inline";
        }
        string lStyles = Globals.GetStyles (this.ControlStyle);
        if (lStyles.Length > 0) 
          lStyle += ";" + lStyles;

        // add the remaining styles, all from Attributes collection
        lStyles = "";
        foreach(string k in this.Style.Keys) {
          if (lStyles.Length > 0)
            lStyles += ";";
          lStyles += k + ":" + this.Style[k];
        }
        if (lStyles.Length > 0) 
          lStyle += ";" + lStyles;

        // setup Class tag
        string lStyleSheetClass = "";
        if (ControlStyle.CssClass != "") {
          lStyleSheetClass = " class='" + StyleSheetManager.PrepCssClassForBrowser( ControlStyle.CssClass, pControl, null) + "'";
        }

        // create HTML attributes
        string lHTML = " ";
        // The "style" attribute is skipped here because its keys were already merged into the
        // style attribute built above. Emitting it again would give the tag a second style
        // attribute. Double quotes in values become single quotes so they cannot end the quoted
        // attribute.
        foreach(string k in Attributes.Keys)
          if (System.Collections.CaseInsensitiveComparer.Default.Compare(k,"style") != 0) {
          lHTML += k + "=";
          string v = Attributes[k];
          lHTML += "\"" + v.Replace("\"", "'") + "\" ";
        }

        // Add ToolTip
        string lTitle = GetLookedUpToolTip();
        if (lTitle.Length > 0) {
          // Double quotes become single quotes so the tooltip cannot end the title attribute
          // early. The popup view is hooked up only when there is tooltip text to show.
          lTitle = " title=\"" + lTitle.Replace("\"", "'") + "\"";
          if ( fToolTipUsesPopupViewName.Length > 0 ) {
            lPage.HintManager.AddToolTipPopupViewToControl ( fClientID, fToolTipUsesPopupViewName );
          }
        }

        System.Web.UI.ControlCollection lSparentControls = pControl.Controls;
        // The opening tag, gap, body and closing tag are added as separate literal controls. The
        // body that subclasses add sits between them, so the order of these three adds must be
        // kept.
        lSparentControls.Add(new LiteralControl(
          "<" + this.EnclosingTagName + " style='" + lStyle + "'" +
             lStyleSheetClass +
             lHTML + 
             lTitle +
             " id='" + fClientID + "'" +
          ">" + lGap)
        );
        AddControlsBody (pControl, pAction, pVisible, fID, fClientID );

        // This closing tag has to match the tag name used when opening, so EnclosedBy must not
        // change during AddControlsBody.
        pControl.Controls.Add (new LiteralControl("</" + this.EnclosingTagName + ">"));
      }
    }

    /// <summary>
    /// Return either empty text (pGapSize &lt;= 0), empty spaces using the pre-defined
    /// cSpaces string or transparent spacer.gif images inserted at 1 pixel high.
    /// </summary>
    /// <param name="pGapSize"></param>
    /// <param name="pGapType"></param>
    /// <returns></returns>
    protected virtual string GetGap (int pGapSize, GapType pGapType) {
      if (pGapSize > 0) {
        // Pixel gaps use a hidden 1-pixel-high image whose width equals pGapSize. A zero or
        // negative size falls through to the empty string at the end.
        if (pGapType == GapType.Pixel) {
          string lSpacer = ADMESettings.ResolveClientUrl (Globals.ConvertUrlWithSiteRoot("{APPEARANCE}Shared/spacer.GIF"));
          return "<img width='" + pGapSize +"' height='1' style='visibility:hidden' alt='' src='" + lSpacer + "' />";
        } else {
          // Each "&nbsp;" entity is 6 characters, so the gap is cut at 6*pGapSize to keep whole
          // entities. For example, a GapBefore of 3 gives the first 18 characters, which are three
          // non-breaking spaces. When the request is at or past the full length of cSpaces, the
          // whole string is returned, so the gap is capped at the number of entities cSpaces
          // holds.
          if ( cSpaces.Length <= (6*pGapSize))
            return cSpaces;
          return cSpaces.Substring(0, 6*pGapSize);
				}
			}
      return "";
    }

    /// <summary>
    /// DefineJavaScript will define any required JavaScript functions or objects in the JavaScript Buffer.
    /// This does not add client-side scripting code or behavior. That is handled in DefineProperties.
    /// Whenever overridding this method, call the base class method first. It prevents
    /// duplicate code.
    /// </summary>
    /// <param name="pPage"></param>
    public virtual void DefineJavaScript (DESPage pPage) {
    }
    /// <summary>
    /// Defines the properties on the client-side object.
    /// You need this when your subclass adds to ErrorFormatters or interface IERProps
    /// </summary>
    /// <param name="pAction">The Action that has ownership of this Error Formatter</param>
    /// <param name="pScriptBuilder">Script Buffer</param>
    public virtual void DefineProperties (BaseAction pAction, ScriptBuilder pScriptBuilder ) {
			// Dspl codes sent to the client are 0 for None or overridden, 1 for Static and 2 for
			// Dynamic.
			if (fOverrideErrorFormatter != null) {
				pScriptBuilder.RegisterValue( "Dspl", 0 );
			} else {

				switch ( Display ) {
					case ValidatorDisplay.None :
						pScriptBuilder.RegisterValue( "Dspl", 0 );
						break;
					case ValidatorDisplay.Static :
						pScriptBuilder.RegisterValue( "Dspl", 1);
						break;
					case ValidatorDisplay.Dynamic :
						pScriptBuilder.RegisterValue( "Dspl", 2);
						break;
				}
			}
			if (Display != ValidatorDisplay.None) {
        pScriptBuilder.RegisterMethod ( "FmttrFnc", FormatterFunctionName );
				// fClientID is null until AddControls has run past its early returns, so ErrFldID
				// is sent only for formatters that rendered.
				if ( fClientID != null ) {
					pScriptBuilder.RegisterValue ( "ErrFldID", fClientID );
				}

				// IMPORTANT: This overrides setting in the Action.
				if ( BlinkAllowed == true ) {
					pScriptBuilder.RegisterValue ( "Blnk", true );
					if ( BlinkCssClass.Length > 0 )
						pScriptBuilder.RegisterValue ( "BlnkCss", StyleSheetManager.PrepCssClassForBrowser( BlinkCssClass, pAction.Owner, null) );
					if ( BlinkFunctionName != "DES_Blink" )
						pScriptBuilder.RegisterMethod ( "BlinkFnc", BlinkFunctionName );
				}

				if (this.BeforeFormatFunctionName.Length > 0)
					pScriptBuilder.RegisterMethod ( "BeforeFmt", BeforeFormatFunctionName );
			}
      return;
    }

    /// <summary>
    /// Provide a string for the JSON notation { .. } to align the client-side ErrorFormatter object to the server-side one.
    /// Provide a StringBuilder to DESPage.RenderResourceJS - open with "{" and close with "}". The JSON format expects a comma at the end of the string, like:
    /// "Prop: 'Value', Prop2: 'value',
    /// </summary>
    /// <param name="pAction">The Action that has ownership of this Error Formatter</param>
    /// <param name="pScript"></param>
    public virtual void DefineProperties (BaseAction pAction, StringBuilder pScript ) {
    }

      
    /// <summary>
    /// Adds a predictable messages and a compile error with no messages.
    /// </summary>
    /// <param name="pControl">The DESPage's control whose validator is being processed.</param>
    /// <param name="pAction">The parent action</param>
    public virtual void AddDesignModeControls(System.Web.UI.Control pControl, BaseValidatorAction pAction) {
      // setup styles
      string lStyles = Globals.GetStyles (this.ControlStyle);
      // A trailing semicolon is ensured so that the Style keys appended below, each ending in ';',
      // join cleanly.
      if (lStyles.Length > 0 && !lStyles.EndsWith(";")) {
        lStyles += ";";
      }

      // add the remaining styles, all from Attributes collection
      foreach(string k in this.Style.Keys) {
        lStyles += k + ":" + this.Style[k] + ";";
      }
      // setup Class tag
      string lStyleSheetClass = "";
      if (this.ControlStyle.CssClass != "") {
        lStyleSheetClass = " class='" + this.ControlStyle.CssClass + "'";
      }

      if ( this.Display != ValidatorDisplay.None ) {
        System.Web.UI.ControlCollection lSparentControls = pControl.Controls;
        lSparentControls.Add(
          new LiteralControl(
            this.GetGap (this.GapBefore, this.GapBeforeType) + 
            "<span style='" + lStyles + "'" + lStyleSheetClass + " >" ));

        this.AddDesignModeControlsBody (pControl, pAction);

        // Condition Errors at design-time.
        if (pAction.GetActionType() == "VAL" ) {
          bool lError = false;
          string lMessage = "[" + pControl.ID + " ";
          string lConditionErrors = pAction.Condition.GetDesignModeErrors();
          if ( lConditionErrors.Length > 0 ) {
            lMessage += lConditionErrors;
            lError = true;
          }
          string lErrorMessage = StringLookup.StringIDLookup(pAction.ErrorMessageLookupID, 
            pAction.ErrorMessage, StringLookup.StringLookupGroup.ErrorMessages );
          if ( lErrorMessage.Length == 0 ) {
            if (pAction.ErrorMessageLookupID.Length > 0)
              lMessage += "LookupID=\"" + pAction.ErrorMessageLookupID + "\" ";
            else
              lMessage += "ErrorMessage=\"\" ";
            lError = true;
          }
          if (lError) {
            lMessage += "]";
            pControl.Controls.Add (new LiteralControl(lMessage) );
          }
        }

        pControl.Controls.Add (new LiteralControl("</span>" ));
      } else {
        // With Display None, a placeholder naming the control is shown at design time, so the
        // field is still visible in the designer.
        System.Web.UI.ControlCollection lSparentControls = pControl.Controls;
        lSparentControls.Add(new LiteralControl(
         this.GetGap (this.GapBefore, this.GapBeforeType) +
          "<span style='" + lStyles + "'" + lStyleSheetClass + " >[" + pControl.ID +
          " Display=None]</span>" ));
      }
    }

    #endregion


    #region Protected Methods

    /// <summary>
    /// Abstract method that subclasses must implement to define the Error Message.
    /// </summary>
    /// <param name="pControl">The DESPage's control whose validator is being processed.</param>
    /// <param name="pAction">The parent action</param>
    public abstract void AddControlsBody(System.Web.UI.Control pControl, BaseValidatorAction pAction, bool pVisible, 
      string pParentID, string pParentClientID );
    /// <summary>
    /// Abstract method that subclasses must implement to define the Error Message when running at design-time.
    /// </summary>
    /// <param name="pControl">The DESPage's control whose validator is being processed.</param>
    /// <param name="pAction">The parent action</param>
    protected abstract void AddDesignModeControlsBody(System.Web.UI.Control pControl, BaseValidatorAction pAction);


    /// <summary>
    /// Retrieves the ToolTip from a database, persistent file or resource.
    /// </summary>
    /// <returns></returns>
    protected virtual string GetLookedUpToolTip() {
      // The lookup runs only once per instance and its result is cached. Changing ToolTip or
      // ToolTipLookupID after the first call has no effect on it.
      if (fLookedupToolTip == null)
        fLookedupToolTip = StringLookup.StringIDLookup(ToolTipLookupID, ToolTip, 
          StringLookup.StringLookupGroup.Hints );
      return fLookedupToolTip;
    }

    #endregion
  }
}
