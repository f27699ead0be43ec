using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Text;

namespace GarlaNia.DES
{
  #region BaseValidationSummary
  /// <summary>
  /// This helps format the object browser.
  /// </summary>
  [CategoryOrder("Control ID|When to update|Error Message Formatting|Overall Appearance|Header|Footer|Behavior|Related Control")]

  [ToolboxBitmap(typeof(GarlaNia.DES.ValidationSummary), "Validation.ValidationSummary.bmp")]
  [Designer(typeof(GarlaNia.DES.ValidationSummaryDesigner))]

  public abstract class BaseValidationSummary : WebControl, IControlSupportsAJAXPanels, IRenderAtDesignTime, IRenderOnDemand, IVisibleEdited, IViewStateMgr, IExpandedPropertiesEditor, IEnabledNotUsed
  {
    // === Flags
    protected bool fInDesignModeB = false;

    // == Properties by Group
    // -- When to update
    protected string fGroup = "";
    protected bool fAutoUpdate = false;
    protected AutoUpdateFirstShows fAutoUpdateFirstShows  = AutoUpdateFirstShows.Submit;
    protected ScrollIntoViewStates fScrollIntoView = ScrollIntoViewStates.None;

    // --Visuals
    protected bool fInvisiblePreservesSpace  = false;


    // -- Related Control
    protected ControlConnection fRelatedControlConnection  = null;

    
    protected bool fRelatedControl_InvisiblePreservesSpace  = true;
    protected RelatedControlDisplayMode fRelatedControlDisplayMode  = RelatedControlDisplayMode.ErrorsShown;

    // -- Error Message Formatting
    protected bool fHyperLinkToFields = false;

    // --Behavior
    protected bool fInAJAXUpdate  = false;
    internal bool fVisibleEdited  = false;                 // VisibleEdited property

    /// <summary>
    /// true when the control renders using client side scripting. Established in OnPreRender.
    /// </summary>
    protected bool fSupportsClientSideB = false;

    /// <summary>
    /// The initialization script used during an AJAX callback.
    /// </summary>
    protected ScriptBuilder fOutputInitFunction = null;

    /// <summary>
    /// The ScriptBuilder used by the legacy StringBuilder based methods.
    /// </summary>
    private ScriptBuilder fCompatibilityScriptBuilder = null;


    // == Properties ====================
    #region GetInnerHTMLFunctionName

    /// <summary>
    /// The name of the JavaScript function to produce the inner HTML of the ValidationSummary
    /// </summary>
    [Browsable(false), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public abstract string GetInnerHTMLFunctionName
    {
      get;
    }
    #endregion

    #region FormatListItemFunctionName

    /// <summary>
    /// The name of the JavaScript function to produce the item
    /// </summary>
    [Browsable(false), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    protected abstract string FormatListItemFunctionName 
		{
      get;
    }
    #endregion

    #region GetErrorText, GetDesignModeText

    /// <summary>
    /// Returns the HTML of the error messages to show on the server side.
    /// </summary>
    protected abstract string GetErrorText(DESPage pPage);

    /// <summary>
    /// Returns the HTML shown at design time.
    /// </summary>
    protected abstract string GetDesignModeText();
    #endregion


    #region ID

		/// <summary>
		/// The ID of the control is used as the ID of the span around the object.
		/// </summary>
    [Category("Control ID"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 0)
    ]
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
    #endregion

    #region Group

    /// <summary>
    /// Defines the group who will be represented by this ValidationSummary. Make sure this matches
    /// the group names of the BaseValidators.
    /// </summary>
    [Description("The group(s) to which this control is associated. Multiple groups can be defined in a pipe delimited list."),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)
    ]
    [Category("When to update"),
    DefaultValue("")]
    public virtual string Group
    {
      get
      {
				return fGroup;
      }
      set 
      {
        // Trim throws on a null value, so Group cannot be set to null.
        fGroup = value.Trim();
      }
    }
    #endregion

    #region AutoUpdate

    /// <summary>
    /// When true, the ValidationSummary will turn on AutoUpdate when it first appears on the
    /// page.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100),
    DefaultValue(false),
    Category("When to update"),
    Description("Allows an already visible ValidationSummary to keep updating its list as the user changes fields.")
    ]
    public virtual bool AutoUpdate
    {
      get
      {
				return fAutoUpdate;
      }
      set 
      {
        fAutoUpdate = value;
      }
    }
    #endregion
    #region AutoUpdateFirstShows

    /// <summary>
    /// When AutoUpdate is on, this defines how it appears on the very first show.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 110),
    Category("When to update"),
    DefaultValue(AutoUpdateFirstShows.Submit),
    Description("When using AutoUpdate, this determines the first time the ValidationSummary appears. It usually appears after the user attempts to submit. Change it to appear after a certain number of errors are on the page.")
    ]
    public virtual AutoUpdateFirstShows AutoUpdateFirstShows
    {
      get
      {
				return fAutoUpdateFirstShows;
      }
      set 
      {
        fAutoUpdateFirstShows = value;
      }
    }
    #endregion
	  #region ScrollIntoView

	  [Category("When to update"),
		DefaultValue(ScrollIntoViewStates.None),
		Description("When the page is submitted and the ValidationSummary is shown, this scrolls the page on the client-side to show the ValidationSummary control."),
	  OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 150)
	  ]
	  public virtual ScrollIntoViewStates ScrollIntoView 
		{
		  get 
		  {
			  return fScrollIntoView;
		  }
		  set 
		  {
			  fScrollIntoView = value;
		  }

	  }
	  #endregion

    #region InvisiblePreservesSpace

    /// <summary>
    /// Determines if this control takes up space on the page when its invisible.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100),
    DefaultValue(false),
    Category("Overall Appearance"),
    Description("Determines if this control takes up space on the page when its invisible.")
    ]
    public virtual bool InvisiblePreservesSpace 
		{
      get
      {
				return fInvisiblePreservesSpace;
      }
      set 
      {
        fInvisiblePreservesSpace = value;
      }
    }
    #endregion

    #region RelatedControlID

    /// <summary>
    /// The ID of a Control to show/hide at the same time that the ValidationSummary shows and hides.
    /// This control must exist within the same scope as the ValidationSummary: the naming container
    /// or parent naming container.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10),
    Category("Related Control"),
    Description("An ID to another control that is shown and hidden simultaneously with the ValidationSummary. It must be in the same or a parent naming container."),
    DefaultValue(""),
    Editor(typeof(ControlConnectionTypeEditor), typeof(UITypeEditor))
    ]
    public virtual string RelatedControlID
    {
      get
      {
        return RelatedControlConnection.ControlID;
      }
      set
      {
        RelatedControlConnection.ControlID = value;
      }
    }
    #endregion

    #region RelatedControl

    /// <summary>
    /// Accesses the actual control referenced by RelatedControlID if connected. Connect it to another control
    /// to share the showing and hiding of controls.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public virtual System.Web.UI.Control RelatedControl
    {
      get
      {
        return RelatedControlConnection.ControlInstance;
      }
      set 
      {
        RelatedControlConnection.ControlInstance = value;
      }
    }

		/// <summary>
		/// Hidden. Returns the Connection to the Related Control
		/// </summary>
		[Browsable(false), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		public ControlConnection RelatedControlConnection 
		{
			get 
			{
				if (fRelatedControlConnection == null)
					fRelatedControlConnection = new ControlConnection(this, true, "RelatedControlID", null);
				return fRelatedControlConnection;
			}
		}
    #endregion

    #region RelatedControl_InvisiblePreservesSpace

    /// <summary>
    /// Determines if the RelatedControl takes up space on the page when its invisible.
    /// Defaults to true since this is often used with tables.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20),
    Category("Related Control"),
    DefaultValue(true),
    Description("Determines if the control assigned in RelatedControlID takes up space on the page when its invisible.")]
    public virtual bool RelatedControl_InvisiblePreservesSpace 
		{
      get
      {
				return fRelatedControl_InvisiblePreservesSpace;
      }
      set 
      {
        fRelatedControl_InvisiblePreservesSpace = value;
      }
    }
    #endregion
    #region RelatedControlDisplayMode

    /// <summary>
    /// Determines how the RelatedControl is shown/hiddent based on the ValidationSummary.
    /// It can also be shown when the ValidationSummary doesn't appear: when there are not
    /// errors or the errors have been fixed.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 50),
    Category("Related Control"),
    DefaultValue(true),
    Description("Determines when the RelatedControl is shown. By default, it is shown when the ValidationSummary is shown. You can make it appear when the ValidationSummary is hidden to indicate no errors found or errors have been fixed.")]
    public virtual RelatedControlDisplayMode RelatedControlDisplayMode
    {
      get
      {
				return fRelatedControlDisplayMode;
      }
      set 
      {
        fRelatedControlDisplayMode = value;
      }
    }
    #endregion

    #region HyperLinkToFields
    /// <summary>
    /// When true, the error message is wrapped in a hyperlink. When the user clicks on it, the 
    /// focus is set on the associated control if present. The format is: 
    /// <code>
    /// &lt;a href="javascript:DES_SetFocus('ClientID of the control');"&gt;ERROR MESSAGE&lt;/a&gt;
    /// </code>
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 50),
    Category("Error Message Formatting"),
    Description("Creates hyperlinks on each error message. When clicked, focus goes to the field with the error."),
    DefaultValue(false)
    ]
    public virtual bool HyperLinkToFields
    {
      get
      {
				return fHyperLinkToFields;
      }
      set 
      {
        fHyperLinkToFields = value;
      }
    }
    #endregion
    #region CssClass

    /// <summary>
    /// The Cascading Style Sheet for the overall span that this property causes to be displayed. It supplies the background,
    /// borders, and fonts (except those inside tables)
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10),
    Category("Overall Appearance"),
    Description("The Cascading Style Sheet for the overall control. It supplies the background, borders, and fonts (except those inside tables)."),
    ]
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
    #endregion
    #region Width

    /// <summary>
    /// The Width in HTML supplied by WebControl's Width property.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20),
    Category("Overall Appearance")]
    public override Unit Width
    {
      get
      {
        return base.Width;
      }
      set
      {
        base.Width = value;
      }
    }
    #endregion

    #region Height

    /// <summary>
    /// The Height in HTML supplied by WebControl's Height property.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 25),
    Category("Overall Appearance")]
    public override Unit Height
    {
      get
      {
        return base.Height;
      }
      set
      {
        base.Height = value;
      }
    }
    #endregion

    #region SkinID

    /// <summary>
    /// The Skin ID supplied by WebControl's SkinID property.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 30),
    Category("Overall Appearance")]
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
    #endregion

    #region EnableTheming

    /// <summary>
    /// Enables theming usually supplied by WebControl's EnableTheming property.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 35),
    Category("Overall Appearance")]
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

    #region Font
    /// <summary>
    /// Recommendation: Use the CSSClass to define the font style.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 40),
    Category("Overall Appearance"),
    Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the font.")]
    public override FontInfo Font
    {
      get
      {
        return base.Font;
      }
    }
    #endregion
    #region BackColor

    /// <summary>
    /// Recommendation: Use the CSSClass to define the background color.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 45),
    Category("Overall Appearance"),
    Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the background color.")]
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
    #endregion

    #region ForeColor
    /// <summary>
    /// Recommendation: Use the CSSClass to define the ForeColor.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 50),
    Category("Overall Appearance"),
    Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the font color.")
    ]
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
    #endregion

    #region BorderStyle

    /// <summary>
    /// Recommendation: Use the CSSClass to define the borders.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 55),
    Category("Overall Appearance"),
    Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders.")]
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
    #endregion

    #region BorderColor

    /// <summary>
    /// Recommendation: Use the CSSClass to define the borders.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 56),
    Category("Overall Appearance"),
    Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders.")
    ]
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
    #endregion

    #region BorderWidth

    /// <summary>
    /// Recommendation: Use the CSSClass to define the widths.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 57),
    Category("Overall Appearance"),
    Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders.")]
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
    #endregion

    #region ToolTip


    /// <summary>
    /// The title Attribute that supplies the tooltip for a given object
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 70),
    Category("Overall Appearance")]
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

    #endregion

    #region InAJAXUpdate
    /// <summary>
    /// Determines if this control is in an AJAX update.
    /// <para>It must be in the Page's object hierarchy as a child of itself or as the RelatedControl.</para>
    /// <para>Call SetChildrenInAJAXUpdate to automatically set all child controls as true. They only get set
    /// if they aren't already set to true.</para>
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10), 
    DefaultValue(false),
    Description("When true, the control will be part of a block of HTML that is being updated by an AJAX callback."),
    Category("Behavior"),
    ]
    public virtual bool InAJAXUpdate 
    {
      get
      {
        return fInAJAXUpdate;
      }
      set 
      {
        fInAJAXUpdate = value;
      }
    }
    #endregion

    #region Visible

    [Browsable(false), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public override bool Visible 
		{
      get
      {
				return base.Visible;
      }
      set 
      {
        base.Visible = value;
        // Visible is read back after assignment, so VisibleEdited is set only when tracking view
        // state and the base accepted the new value; changes made before tracking starts are not
        // flagged.
        if (IsTrackingViewState && base.Visible == value)
          fVisibleEdited = true;
      }
    }

		/// <summary>
		/// true if Visible has been set to true and the object is in Viewstate.
		/// </summary>
    [Browsable(false), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), 
			EditorBrowsable(EditorBrowsableState.Never)]
		public bool VisibleEdited 
		{
			get
			{
				return fVisibleEdited;
			}
		}
    #endregion

		#region Enabled

		/// <summary>
		/// When false, this control is turned off.
		/// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20),
    Description("When false, this control is turned off.")]
    public override bool Enabled
		{
			get 
			{
				// Enabled is mapped onto Visible, so disabling the control also hides it and marks
				// VisibleEdited.
				return Visible;
			}
			set 
			{
				Visible = value;
			}
		}
		#endregion

    #region EnableViewState

    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30)]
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
    #endregion

    #region EnableClientScript

    protected bool fEnableClientScript = true;

		/// <summary>
		/// This property is only for test cases. Do not set it unless when supplied by this product for testing.
		/// </summary>
    [Category("Behavior"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 50),
    DefaultValue(true),
    Description("Determines if the validation summary updates itself using client side scripting.")]
		public virtual bool EnableClientScript 
		{
			get
			{
				return fEnableClientScript;
			}
			set 
			{
				fEnableClientScript = value;
			}
		}
		#endregion

    #region ViewStateMgr

    /// <summary>
    /// Stores all values that affect the controls execution on a client side postback when the AJAX Callback
    /// or partial page POST is used.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public virtual ViewStateMgr ViewStateMgr
    {
      get
      {
        if (fViewStateMgr == null) 
        {
          fViewStateMgr = new ViewStateMgr(this, ViewState);
        }
        return fViewStateMgr;
      }
    }
    protected ViewStateMgr fViewStateMgr = null;  // ViewStateMgr property
    #endregion

    #region Tab/Accesskey properties

    /// <summary>
    /// Use the TabIndex property to select the order of the index between controls when the user uses the tab key. User's can't tab to this control
    /// since
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 400),
    Category("Behavior")]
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

    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 420),
    Category("Behavior")]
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
    #endregion

    #region Protected Properties
    protected override string TagName // property will be overridden in design mode
    {
      get
      {
        return "div";
      }
    }
    protected override HtmlTextWriterTag TagKey // property will be overridden in design mode
    {
      get
      {
        return HtmlTextWriterTag.Div;
      }
    }
    #endregion

    // == Flags
    /// <summary>
    /// true if the ValadationSummary has errors
    /// </summary>
    protected bool fHadErrors = false;

    #region Constructors
    /// <summary>
    /// Constructor
    /// </summary>
    public BaseValidationSummary()
    {
    }

		/// <summary>
		/// Constructor accepting a group.
		/// </summary>
		public BaseValidationSummary(string pGroup) : this()
		{
			Group = pGroup;
		}
    /// <summary>
    /// Constructor accepting a group and autoupdate.
    /// </summary>
    public BaseValidationSummary(string pGroup, bool pAutoUpdate) : this(pGroup)
    {
      AutoUpdate = pAutoUpdate;
    }
    #endregion

    #region Virtual Events and Event Handlers

    #region OnLoad - support AJAX

    /// <summary>
    /// Standard implementation to support AJAX
    /// </summary>
    /// <param name="pE"></param>
    protected override void OnLoad(EventArgs pE)
    {
      base.OnLoad(pE);
      // A "+" in Group stands for this control's naming container, so "+|Save" inside a container
      // with UniqueID "ctl00$Form" becomes "ctl00$Form|Save". This runs on every load, so a group
      // stored with "+" must be reset if the container changes.
      Group = Group.Replace("+", this.NamingContainer.UniqueID);

      // ** Support AJAX
      // Make sure this control loads its script nuggets during callbacks
      if (AJAXManager.Current.InCallback)
        Globals.Page.ValidationSummariesRequired();

      // Accumulate HadErrs if in the full postback mode
      if (Globals.Page.IsPostBack && Page.Request.Form[UniqueID + "_HadErrs"] == "1")
        fHadErrors = true;
    }
    #endregion

    #region OnPreRender - Standard implementation
    /// <summary>
    /// This method renders the control. It is turned into HTML during a call to RenderControl.
    /// It contains the call to RenderAttribute if the AttributesToRender property is set.
    /// You should only place Rendering code here or at RenderAttributes.
    /// </summary>
    /// <param name="pArgs"></param>
    protected override void OnPreRender(EventArgs pArgs)
    {
      DESPage lPage = Globals.Page;
      // Save this setting so its always consistent. 
      // This flag tells us when the control is rendering normal HTML (Table or List) or using
      // client side scripting to fill in an empty span.
      fSupportsClientSideB = (!fInDesignModeB && EnableClientScript && lPage.Browser.SupportsClientSideValidationSummary && lPage.JavaScriptEnabled);

      // AJAX
      // In AJAX, register this as a script code nugget if its not already there
      if (System.Web.HttpContext.Current != null)
        lPage.AJAXManager.ControlInAJAXUpdate(this);

      // The base pre-render runs after AJAX registration and before the style and child changes
      // below.
      base.OnPreRender(pArgs);

      // Automaticaly remove the visibility and display styles, since we need to control it.
      if (fInDesignModeB == false)
        CssClass = StyleSheetManager.PrepCssClassForBrowser(CssClass, this, lPage);

      lPage.StyleSheetManager.Include(StyleSheetFiles.Validation);

      // Make sure the page knows about us
      lPage.AddValidationSummary(this);
      bool lHasErrors = false;
      // Start building the output. We are going to let the Controls embed themselves as
      // we generate the output due to the mix of literal HTML and nested controls.
      if (fInDesignModeB)
      {
        // In design mode a sample is shown and the method returns early, so no show or hide
        // styles, related control handling or script registration happen at design time.
        Controls.Add(new LiteralControl(GetDesignModeText()));
        lHasErrors = true;
        return;
      }
      else
      {
        string lErrors;
        // Show errors if there are some ready to be shown
        if (lPage.IsPostBack && MatchGroup())
        {
          lErrors = GetErrorText(lPage);
          // An empty error string counts as no errors, so the summary is hidden.
          if (lErrors.Length > 0)
          {
            // The error text may carry "{NEWLINE}" markers, which become HTML line breaks here.
            this.Controls.Add(new LiteralControl(lErrors.Replace("{NEWLINE}", "<br />")));
            lHasErrors = true;
          }
        }
      }

      // Show or hide
      if (lHasErrors)
      {
        // Removing the style lets the element show. When InvisiblePreservesSpace is true, display
        // is never set to none, so there is nothing to remove.
        Style.Remove(HtmlTextWriterStyle.Visibility);
        if (InvisiblePreservesSpace == false)
          Style.Remove(HtmlTextWriterStyle.Display);
        // * Flag that errors occured on this partial postback.
        fHadErrors = true;
      }
      else
      {
        // Client Side Hide/Show will be an empty DIV. When its time to show it, the client side dynamically fills it in.
        Style[HtmlTextWriterStyle.Visibility] = "hidden";
        // When space is preserved, only visibility is hidden, so the empty element still takes up
        // its layout box.
        if (InvisiblePreservesSpace == false)
          Style[HtmlTextWriterStyle.Display] = "none";
      }

      // Show/Hide the RelatedControl
      System.Web.UI.Control lRelatedControl = this.RelatedControl;
      if (lRelatedControl != null)
      {

        // 1. Determine if we will show the RelatedControl
        bool lShowRelatedControlB = lHasErrors;   // For ErrorsShown
        // The default mode, ErrorsShown, keeps the related control in step with the summary.
        // NoErrorsShown reverses that.
        switch (this.RelatedControlDisplayMode)
        {
          case RelatedControlDisplayMode.NoErrorsShown:
            lShowRelatedControlB = !lShowRelatedControlB;
            break;
          case RelatedControlDisplayMode.AllErrorsFixed:
            // AllErrorsFixed shows the related control only on the pass where errors existed
            // earlier but none are shown now. Errors now, or no errors ever, both hide it.
            if (!lHasErrors && fHadErrors)
              lShowRelatedControlB = true;
            else
              lShowRelatedControlB = false;
            break;
        }
        // 2. Act on that determination
        if (lShowRelatedControlB)
        {
          // Only HtmlControl and WebControl expose a Style collection; any other related control
          // type is left as it is.
          if (lRelatedControl is System.Web.UI.HtmlControls.HtmlControl)
          {
            ((HtmlControl)lRelatedControl).Style.Remove(HtmlTextWriterStyle.Visibility);
            if (RelatedControl_InvisiblePreservesSpace == false)
              ((HtmlControl)lRelatedControl).Style.Remove(HtmlTextWriterStyle.Display);
          }
          else if (lRelatedControl is System.Web.UI.WebControls.WebControl)
          {
            ((WebControl)lRelatedControl).Style.Remove(HtmlTextWriterStyle.Visibility);
            if (RelatedControl_InvisiblePreservesSpace == false)
              ((WebControl)lRelatedControl).Style.Remove(HtmlTextWriterStyle.Display);
          }
        }
        else
        {
          if (lRelatedControl is System.Web.UI.HtmlControls.HtmlControl)
          {
            ((HtmlControl)lRelatedControl).Style[HtmlTextWriterStyle.Visibility] = "hidden";
            if (RelatedControl_InvisiblePreservesSpace == false)
              ((HtmlControl)lRelatedControl).Style[HtmlTextWriterStyle.Display] = "none";
          }
          else if (lRelatedControl is System.Web.UI.WebControls.WebControl)
          {
            ((WebControl)lRelatedControl).Style[HtmlTextWriterStyle.Visibility] = "hidden";
            if (RelatedControl_InvisiblePreservesSpace == false)
              ((WebControl)lRelatedControl).Style[HtmlTextWriterStyle.Display] = "none";
          }
        }
      }
      // Register the JavaScript object. This may be done a second time for the AJAX callback.
      if (fSupportsClientSideB)
      {
        DefineJavaScript(lPage);
        AJAXManager lAJAXMgr = AJAXManager.Current;
        // Registration of the object, which also runs its JavaScript initialization, is done in the callback script callback when InCallback is true
        // and ControlInAJAXUpdate indicates this control is part of the update.
        if (lAJAXMgr.InCallback )
          // in callback, has been registered - add an init script (for use in the callback)
        {
          if (lAJAXMgr.ControlInAJAXUpdate(this))
          {
            // In callback and we're up to date.
            // Run an init script. First, declare the variable.
            fOutputInitFunction = new ScriptBuilder();
            CreateClientSideObject(fOutputInitFunction);
            // Now assign the object instance to the variable.
            lAJAXMgr.AddScriptToCallback(this, fOutputInitFunction, ScriptFunction.DES_AddValidationSummary, AJAXManager.cValidationSummaryOrder);
          }
        } else
          // not in a callback - register the declaration of the control on the browser-side.
          Page.ClientScript.RegisterArrayDeclaration("gDES_ValSummary", GetClientSideObject());

      }
    }
    #endregion

    #region MatchGroup - must be available from other classes
    /// <summary>
    /// Usually called by the Page, this ValidationSummary determines if it is to
    /// show validation errors based on the assigned Group names.
    /// </summary>
		/// <returns>True when the ValidationSummary will show validation errors.</returns>
    public virtual bool MatchGroup()
    {
      if (fInDesignModeB)
        return true;

      // On a first request, with no postback, nothing is submitted, so no group matches and the
      // summary stays hidden.
      if (Globals.Page.IsPostBack)
      {
        // Group is upper-cased and split on "|", so "Save|*" matches the submit group "SAVE" or
        // any group. Split always returns at least one element, so the Length == 0 branch never
        // runs; an empty Group yields one empty entry that matches only an empty submit group.
        string[] Groups = Group.ToUpper().Split('|');
        string lValSubmit = DESPage.Current.GetSubmitGroup().ToUpper();
        if (Groups.Length == 0)
          return lValSubmit == "";
        else if (lValSubmit == "*")
          // Special, all validators match this. There are some odd cases where explicit groups and default groups are mixed up.
          return true;
        else
        {
          foreach (string lTest in Groups)
          {
            // Entries are trimmed here but not when split, so "Save | Next" still matches both
            // groups.
            if (lTest.Trim() == "*" || lTest.Trim() == lValSubmit)
              return true;
          }
        }
      }
      return false;
    }
    #endregion

    #region ApplyHyperlink - support AJAX
    /// <summary>
    /// Surrounds the pError in a href element to the associated control.
    /// </summary>
    protected virtual string ApplyHyperlink(string pErrorMessage, BaseValidatorAction pAction)
    {
      // If not client side, treat this urpose less.
      if (fSupportsClientSideB)
      {
        // In AJAX, ClientIDs change from one page to another, also during a callback.
        System.Web.UI.Control lControl = pAction.Condition.GetControl(0);
				// When the condition has no control, the message is returned without a link.
				if (lControl != null)
					return "<a href=\"javascript:DES_SetFocus('" + lControl.ClientID + "');\">" + pErrorMessage + "</a>";
				else
					return pErrorMessage;
      }
      else
        return pErrorMessage;
    }
    #endregion

    #region DefineJavaScript
    /// <summary>
    /// Registers script blocks and files
    /// </summary>
    public virtual void DefineJavaScript(DESPage pPage)
    {
      // register the external JavaScript file used by this control
      pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.ValidationSummary1);
    }
    #endregion

    #region GetClientSideObject, CreateClientSideObject, DefineProperties abstract methods - supports AJAX
    /// <summary>
    /// Creates the JavaScript to initialize the Client-side Validator
    /// </summary>
    /// <remarks>
    /// http://www.w3.org/TR/DOM-Level-2-HTML/html.html#ID-24874528
    /// </remarks>
    protected virtual string GetClientSideObject()
    {
      ScriptBuilder lScript = new ScriptBuilder();
      CreateClientSideObject(lScript);
      return lScript.GetScript();
    }

    /// <summary>
    /// Builds the literal object that represents this control on the client.
    /// </summary>
    protected virtual void CreateClientSideObject(ScriptBuilder pScriptBuilder)
    {
      pScriptBuilder.StartObject();

      // 1. Write common BasePropertyEditor items
      pScriptBuilder.RegisterValue("ValSumID", this.ClientID);


      	      // No style for hidden since we bring it out in a callback or hide it
            // No content added on the server side. 
            // DefineProperties will also define the client-side equivalent of GetInnerHTML.

      if (fSupportsClientSideB)
      {
        // The compatibility builder must be set before the StringBuilder overload runs, because
        // the obsolete Register* methods throw when it is null. It is cleared again afterwards.
        StartScriptBuilderCompatibility(pScriptBuilder);

        DefineProperties(pScriptBuilder);
        // Both overloads are called so that subclasses overriding only the legacy StringBuilder
        // version still add their properties.
        DefineProperties(pScriptBuilder.fJavaScript);
        EndScriptBuilderCompatibility();
      }

      pScriptBuilder.EndElement();
    }

    /// <summary>
    /// Called by descendant classes to build the remaining JavaScript properties. 
    // Must use the Register method provided here, so the common formatting can exist.
    /// </summary>
    protected virtual void DefineProperties(ScriptBuilder pScriptBuilder)
    {
      // An empty name means there is no list item formatter, so FmtListFnc is left out.
      if (this.FormatListItemFunctionName.Length > 0)
        pScriptBuilder.RegisterMethod("FmtListFnc", this.FormatListItemFunctionName);
      pScriptBuilder.RegisterMethod("GetInner", this.GetInnerHTMLFunctionName);
      pScriptBuilder.RegisterValue("Grp", this.Group.ToUpper());
      pScriptBuilder.RegisterValue("AutoUpd", this.AutoUpdate);
      // AUFS is sent only when it differs from Submit and AutoUpdate is on; otherwise the client
      // default applies.
      if (AutoUpdate == true && this.AutoUpdateFirstShows != AutoUpdateFirstShows.Submit)
        pScriptBuilder.RegisterValue("AUFS", (int)AutoUpdateFirstShows);
      if (this.RelatedControl != null)
      {
        pScriptBuilder.RegisterValue("RelCtl", this.RelatedControl.ClientID);
        pScriptBuilder.RegisterValue("RCIS", this.RelatedControl_InvisiblePreservesSpace);
        // RCDM is left out for ErrorsShown, the default.
        if (this.RelatedControlDisplayMode != RelatedControlDisplayMode.ErrorsShown)
          pScriptBuilder.RegisterValue("RCDM", (int)RelatedControlDisplayMode);
      }
      pScriptBuilder.RegisterValue("InvSpc", this.InvisiblePreservesSpace);
      pScriptBuilder.RegisterValue("Links", this.HyperLinkToFields);
			if (this.ScrollIntoView != ScrollIntoViewStates.None)
				pScriptBuilder.RegisterValue("Scroll", this.ScrollIntoView == ScrollIntoViewStates.Top ? 1 : 0);
    }

    /// <summary>
    /// Provided as a legacy method to support old compiled DLL's that extended this class.
    /// It will go away in the very near future.
    /// </summary>
    protected virtual void DefineProperties(System.Text.StringBuilder pScript)
    {
    }
    #endregion

    #region Deprecated AddComma, RegisterValue, RegisterMethod methods - supports AJAX
    /// <summary>
    /// Assigns the ScriptBuilder used by the legacy StringBuilder based methods.
    /// </summary>
    public virtual void StartScriptBuilderCompatibility(ScriptBuilder pScript)
    {
      fCompatibilityScriptBuilder = pScript;
    }

    /// <summary>
    /// Releases the ScriptBuilder assigned by StartScriptBuilderCompatibility.
    /// </summary>
    public virtual void EndScriptBuilderCompatibility()
    {
      fCompatibilityScriptBuilder = null;
    }

    /// <summary>
    ///  You must use a separate StringBuilder object and supply it to the ScriptBuilder
    ///  object parameter. Use the ScriptBuilder.AddComma.
    /// </summary>
    /// <param name="script"></param>
    [Obsolete("Use pScriptBuilder.AddComma() instead", false)]
    public void AddComma(System.Text.StringBuilder pJavaScript)
    {
			if (fCompatibilityScriptBuilder == null)
				throw new System.Exception("Must use StartScriptBuilderCompatibility with a ScriptBuilder object before calling this method.");
			fCompatibilityScriptBuilder.AddComma();
    }

    /// <summary>
    /// Use ScriptBuilder.RegisterValue instead.
    /// </summary>
    [Obsolete("Use pScriptBuilder.RegisterValue() instead", false)]
    public virtual void RegisterValue(System.Text.StringBuilder pJavaScript, string pPropertyName, string pValue)
    {
			if (fCompatibilityScriptBuilder == null)
				throw new System.Exception("Must use StartScriptBuilderCompatibility with a ScriptBuilder object before calling this method.");
			fCompatibilityScriptBuilder.RegisterValue(pPropertyName, pValue);
    }

    /// <summary>
    /// Use ScriptBuilder.RegisterValue instead.
    /// </summary>
    [Obsolete("Use pScriptBuilder.RegisterValue() instead", false)]
    public virtual void RegisterValue(System.Text.StringBuilder pJavaScript, string pPropertyName, int pValue)
    {
			if (fCompatibilityScriptBuilder == null)
				throw new System.Exception("Must use StartScriptBuilderCompatibility with a ScriptBuilder object before calling this method.");
			fCompatibilityScriptBuilder.RegisterValue(pPropertyName, pValue);
    }

    /// <summary>
    /// Use ScriptBuilder.RegisterValue instead.
    /// </summary>
    [Obsolete("Use pScriptBuilder.RegisterValue() instead", false)]
    public virtual void RegisterValue(System.Text.StringBuilder pJavaScript, string pPropertyName, bool pValue)
    {
			if (fCompatibilityScriptBuilder == null)
				throw new System.Exception("Must use StartScriptBuilderCompatibility with a ScriptBuilder object before calling this method.");
			fCompatibilityScriptBuilder.RegisterValue(pPropertyName, pValue);
    }

    /// <summary>
    /// Use ScriptBuilder.RegisterMethod instead.
    /// </summary>
    [Obsolete("Use pScriptBuilder.RegisterMethod() instead", false)]
    public virtual void RegisterMethod(System.Text.StringBuilder pJavaScript, string pPropertyName, string pValue)
    {
			if (fCompatibilityScriptBuilder == null)
				throw new System.Exception("Must use StartScriptBuilderCompatibility with a ScriptBuilder object before calling this method.");
			fCompatibilityScriptBuilder.RegisterMethod(pPropertyName, pValue);
    }
    #endregion

    #endregion

    #region Methods of IRenderAtDesignTime
    /// <summary>
    /// Called by the designer via reflection to cause the control to run OnPreRender and render
    /// itself into HTML.
    /// </summary>
    public virtual void RenderAtDesignTime()
    {
      try
      {
        // The flag is reset in finally so that an exception during the design-time pre-render
        // cannot leave the control stuck in design mode.
        fInDesignModeB = true;
        // Children are cleared first because each pre-render adds a new literal child, and
        // repeated design renders would otherwise pile up.
        Controls.Clear();
        OnPreRender(EventArgs.Empty);
      }
      finally
      {
        fInDesignModeB = false;
      }
    }
    #endregion
    #region Render - supports AJAX
    /// <summary>
    /// Checks if Group affects the display of errors. If so, it renders its HTML
    /// and Web Validation Action's messages, which are the inner content of the 
    /// span.
    /// </summary>
    protected override void Render(System.Web.UI.HtmlTextWriter pWriter)
    {
      // With an HTML 3.2 writer on browsers with this flag, rendering goes through a plain
      // HtmlTextWriter over the same inner writer.
      if (pWriter is Html32TextWriter
					&& Globals.Page.Browser.DIVGoodContainer == true
          // don't bother to check ((Html32TextWriter)pWriter).TagWriter, since it can't be
          // a writer that supports table if SwitchContainerToSpan is true. That covers
          // both Table or DataGrid controls of some sort.
          )
      {
        // The older generation browsers don't handle the DIV tag well.
        // I need to change it to a Span.
        HtmlTextWriter lWriter = new HtmlTextWriter(pWriter.InnerWriter);
        try
        {
          base.Render(lWriter);
          // Signal the AJAXManager we've rendered this control
          if (System.Web.HttpContext.Current != null)
            AJAXManager.Current.OutputScriptsFromRender(this, pWriter);
        }
        finally
        {
          lWriter.Flush();
          // The inner writer is cleared after flushing so that disposing the temporary writer
          // cannot close the caller's stream.
          lWriter.InnerWriter = null;
        }
      }
      else
      {
        // Only this branch writes the _HadErrs field. Rendering through the HTML 3.2 path loses
        // the AllErrorsFixed history across postbacks.
        base.Render(pWriter);
				// Signal the AJAXManager we've rendered this control
				if (System.Web.HttpContext.Current != null)
					AJAXManager.Current.OutputScriptsFromRender(this, pWriter);
        // AllErrorsFixed tracking. Needs a hidden field to track if there was an error during a postback
        // Only place on FORMS page.
        if (RelatedControlDisplayMode == RelatedControlDisplayMode.AllErrorsFixed && HttpContext.Current != null)
        {
          string lContent = "";
          if (fHadErrors)
            lContent = "1";
          // This hidden field posts back as UniqueID + "_HadErrs", which OnLoad reads to carry
          // fHadErrors across full postbacks. The value is "1" after errors and empty otherwise,
          // and AllErrorsFixed depends on that history.
          pWriter.Write(string.Format("<input type='hidden' id='{0}_HadErrs' name='{1}_HadErrs' value='{2}' />\n",
              this.ClientID, this.UniqueID, lContent));
        }
      }
    }

    #endregion

    #region Methods of IControlSupportsAJAXPanels
    /// <summary>
    /// Sets children who are not already marked as true in the ajax status, to be true.
    /// Sets to false if they are not in the RelatedControl naming container.
    /// </summary>
    public virtual void SetChildrenInAJAXUpdate()
    {
      AJAXManager.MarkInAJAXUpdate(RelatedControl);
    }
    /// <summary>
    /// Add items to the pControlList parameter that this object is directly conencted to, as defined
    /// in its properties.
    /// </summary>
    /// <param name="pControls">Where to add connected objects</param>
    public virtual void GetConnectedControls(UniqueControls pControls)
    {
      pControls.Add(RelatedControl);
    }

    /// <summary>
    /// An internal property to support ControlSupportsAJAXPanels. 
    /// </summary>
    [Browsable(false), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden),
    EditorBrowsable(EditorBrowsableState.Never)]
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
    private InAJAXUpdateModified fInAJAXUpdateModified;
    #endregion

    #region Methods of IExpandedPropertiesEditor
    /// <summary>
    /// Properties window will provide an ellipsis button to call the 
    /// Expanded Properties Editor Form with this control.
    /// </summary>
    public virtual ExpandedPropertiesEditorForm.ControlDescription GetExpandedPropertiesDescription()
    {
      return new ExpandedPropertiesEditorForm.ControlDescription(this.GetType().Name, "Validator_Icon");
    }
    #endregion

    #region IRenderOnDemand methods

    /// <summary>
    /// Outputs this object into HTML into the TextWriter.
    /// </summary>
    public void RenderOnDemand(System.Web.UI.HtmlTextWriter pWriter)
    {
      EnsureChildControls();
      // Pre-render is run directly so that rendering on demand outside the normal page cycle still
      // builds the children and styles. Each call adds another error literal.
      OnPreRender(EventArgs.Empty);
      RenderControl(pWriter);
    }
    #endregion

		#region ViewStateMgr dependent methods
		protected override void LoadViewState(object pSavedState)
		{
			// The ViewStateMgr unwraps its own data before the base loads the rest. The order must
			// mirror SaveViewState, which wraps the base state.
			base.LoadViewState(ViewStateMgr.LoadViewState(pSavedState));
		}

		protected override object SaveViewState()
		{
			return ViewStateMgr.SaveViewState(base.SaveViewState());
		}
		#endregion
 }
// End BaseValidationSummary class
#endregion
}
