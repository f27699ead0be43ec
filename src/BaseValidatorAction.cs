using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Drawing.Design;
using System.Text.RegularExpressions;

namespace GarlaNia.DES
{
  public abstract class BaseValidatorAction : BaseAction, IDisposable, IDescribeTokens
  {
    protected BaseErrorFormatter fErrorFormatter = null;
    protected NoErrorFormatter fNoErrorFormatter = new NoErrorFormatter();
    protected OtherStyles fOtherStyles;
    protected string fErrorMessage = "";
    protected string fErrorMessageLookupID = "";
    protected string fLookedupErrorMessage = null;
    protected string fSummaryErrorMessage = "";
    protected string fSummaryErrorMessageLookupID = "";
    protected string fLookedupSummaryErrorMessage = null;
    protected string fGroup = "";
    protected ValidationEvents fEventsThatValidate;
    protected ReportErrorsAfter fReportErrorsAfter = ReportErrorsAfter.AllEditsWhenError;
    protected bool fIsValid = true;
    protected bool fShowRequiredFieldMarker = false;
    protected ControlConnectionCollection fHiliteFields = null;
    protected bool fHasValidated = false;
    protected internal DESPage fPage = null;
    private bool fDisposed = false;


      /// <summary>
      /// default constructor
      /// </summary>
    public BaseValidatorAction(){}
    /// <summary>
    /// Constructor that assigns the Owner
    /// </summary>
    public BaseValidatorAction( System.Web.UI.Control pOwner ) : base( pOwner)
    {
    }
    /// <summary>
    /// Constructor that assigns the Condition
    /// </summary>
    public BaseValidatorAction(BaseCondition pCondition ) : base( pCondition )
    {
    }
    /// <summary>
    /// Constructor that assigns the Owner and Condition
    /// </summary>
    public BaseValidatorAction(System.Web.UI.Control pOwner, BaseCondition pCondition) : base( pOwner, pCondition )
    {
    }
    /// <summary>
    /// Constructor that assigns many of the properties.
    ///  As this function is intended for preset condition instances, the fields are
    ///  non-localized.
    /// </summary>
    public BaseValidatorAction(System.Web.UI.Control pOwner, BaseCondition pCondition, BaseCondition pEnabler,
            BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage)
                : base(pOwner, pCondition, pEnabler)
    {
      if (pErrorFormatter != null)
        ErrorFormatter = pErrorFormatter;
      ErrorMessage = pErrorMessage;
      SummaryErrorMessage = pSummaryErrorMessage;
    }
    /// <summary>
    /// Constructor that assigns many of the public properties using lookup ids instead of text.
    /// </summary>
    public BaseValidatorAction(System.Web.UI.Control pOwner, BaseCondition pCondition, BaseCondition pEnabler,
        BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage,
      string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup)
                : base(pOwner, pCondition, pEnabler)
    {
      if (pErrorFormatter != null)
        ErrorFormatter = pErrorFormatter;
      ErrorMessage = pErrorMessage;
      SummaryErrorMessage = pSummaryErrorMessage;
      ErrorMessageLookupID = pErrorMessageLookupID;
      SummaryErrorMessageLookupID = pSummaryErrorMessageLookupID;
      Group = pGroup;
    }
    /// <summary>
    /// Default ErrorFormatter
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual BaseErrorFormatter ErrorFormatter
    {
      get
      {
        if (fErrorFormatter == null)
          fErrorFormatter = new TextErrorFormatter();
        return fErrorFormatter;
      }
      set { fErrorFormatter = value; }
    }
    /// <summary>
    /// Container that formats alternative content for valid conditions.
    /// </summary>
    [Category("Appearance")]
    [TypeConverter(typeof(NoErrorFormatterTypeConverter))]
    [MergableProperty(false)]
    [NotifyParentProperty(true)]
    [Description("Optionally show some text and/or and image when the validator is valid.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public virtual NoErrorFormatter NoErrorFormatter
    {
      get { return fNoErrorFormatter; }
    }
    /// <summary>
    /// Can set styles on the labels that associate with the connected controls upon a validation error or noerror result.
    /// A combination of values.  The default is 0, none.
    /// </summary>
    public virtual OtherStyles OtherStyles
    {
      get { return fOtherStyles; }
      set { fOtherStyles = value; }
    }

    /// <summary>
    /// The message taken from the Globals class or as assigned to the property.  They primarily come from the JavaScript/ValidationErrorMessages.js file.
    /// </summary>
    [Category("Error Messages")]
    [DefaultValue("")]
    [Description("The message shown on the validator when it determines an invalid case.")]
    [Editor(typeof(ErrorMessageTypeEditor), typeof(UITypeEditor))]
    public virtual string ErrorMessage
    {
      get { return fErrorMessage; }
      set { fErrorMessage = value.Trim(); }
    }
    /// <summary>
    /// Alternative way to identitfy the error message. Can be a resource id, lookup id, localized file id, or event id.  Takes precedence to ErrorMessage.
    /// </summary>
    [Category("Error Messages")]
    [DefaultValue("")]
    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [Description("Alternative to ErrorMessage used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: ErrorMessages")]
    public virtual string ErrorMessageLookupID
    {
      get { return fErrorMessageLookupID; }
      set { fErrorMessageLookupID = value.Trim(); }
    }

    /// <summary>
    /// The message taken from the Globals class or as assigned to the property.  They primarily come from the JavaScript/ValidationErrorMessages.js file.
    /// </summary>
    [Category("Error Messages")]
    [Description("The message shown on ValidatorSummary when it determines an invalid case. If blank, ErrorMessage is used.")]
    [Editor(typeof(ErrorMessageTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [DefaultValue("")]
    public virtual string SummaryErrorMessage
    {
      get { return fSummaryErrorMessage; }
      set { fSummaryErrorMessage = value.Trim(); }
    }
    /// <summary>
    /// Alternative way to identitfy the error message. Can be a resource id, lookup id, localized file id, or event id.  Takes precedence to ErrorMessage.
    /// </summary>
    [Category("Error Messages")]
    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [DefaultValue("")]
    [Description("Alternative to SummaryErrorMessage used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: ErrorMessages")]
    public virtual string SummaryErrorMessageLookupID
    {
      get { return fSummaryErrorMessageLookupID; }
      set { fSummaryErrorMessageLookupID = value.Trim(); }
    }

    /// <summary>
    /// Group string -- used to specify which group of Actions are executed.  Used when several submit buttons are on the page.
    /// 
    /// Can be a pipe delimited list.
    /// 
    /// You can have multiple validators share the same group name.   Use a plus sign when the group name is prefixed by the NamingContainer.UniqueID.  Then
    /// validators in one naming container don't conflict wtih the same group name in another.
    /// </summary>
    [Category("Behavior")]
    [DefaultValue("")]
    [Description("Group name for the validator. Submit button's group must match to validate. Can be a pipe delimited list to support multiple groups.")]
    public virtual string Group
    {
      get { return fGroup; }
      set { fGroup = value.Trim(); }
    }
   
    /// <summary>
    /// Determines which events cause validation to occur and additional logic to be applied (ReportErrorsAfter)
    /// </summary>
    [Category("Behavior")]
    [DefaultValue(ValidationEvents.All)]
    [Description("Determines which client side events are fired to validate.")]
    public virtual ValidationEvents EventsThatValidate
    {
      get { return fEventsThatValidate; }
      set { fEventsThatValidate = value; }
    }


    /// <summary>
    /// Determines which validators can show messages depending on certain conditions. The default is AllEditsWhenError.
    /// </summary>
    public virtual ReportErrorsAfter ReportErrorsAfter
    {
      get { return fReportErrorsAfter; }
      set { fReportErrorsAfter = value; }
    }

    protected virtual bool UsesReportErrorsAfter
    {
      get { return false;  }
    }

    /// <summary>
    /// Indicates if the RequiredFieldMarker should be shown.
    /// </summary>
    [Category("Appearance")]
    [DefaultValue(false)]
    [Description("Adds a RequiredFieldMarker control to the left of the error message. It is always visible. Always place it on the leftmost validator.")]
    public virtual bool ShowRequiredFieldMarker
    {
      get { return fShowRequiredFieldMarker; }
      set { fShowRequiredFieldMarker = value; }
    }

    /// <summary>
    /// Maintains a collection of controls that have error and no-error styles whenever there is an error.  
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [MergableProperty(false)]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    [Category("Appearance")]
    [Editor(typeof(ControlConnectionCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [TypeConverter(typeof(ControlConnectionCollectionConverter))]
    [Description("A list of controls that change their styles when there is an error. Any Label property assigned to a control is automatically included in this list at runtime.")]
    public virtual ControlConnectionCollection HiliteFields
    {
      get
      {
        if (fHiliteFields == null)
          fHiliteFields = new ControlConnectionCollection(typeof(ControlConnection), Owner, "HiliteFields", true, (INamingObject)Owner);
        return fHiliteFields; 
      }
    }

    /// <summary>
    /// The text that calls a JavaScript function necessary for the action.
    /// </summary>
    public override string InitFunctionName
    {
      get { return "DES_InitValAction";  }
    }
    /// <summary>
    /// A shared function that is called to test the client side logic for an action instance
    /// </summary>
    protected override string ActionFunctionName
    {
      get {return  "DES_DoValidate"; }
    }

    /// <summary>
    /// JavaScript function that is called to select the error message for the Validator.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual string SelErrMsgFunctionName
    {
      get { return "DES_SelErrMsg"; }
    }

    /// <summary>
    /// JavaScript function that is called to select the summary message for the validator's error summary.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual string SelSumMsgFunctionName
    {
      get { return "DES_SelSumMsg"; }
    }

    /// <summary>
    /// JavaScript function that is called to replace tokens in the messages. Blank when there is none.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual string TokenReplacementFunctionName
    {
      get { return ""; }
    }
    /// <summary>
    /// Returns the JavaScript/function that will be called to when this action is set to run OnChange.
    /// </summary>
    protected override string CanRunFunctionName
    {
      get { return "DES_CanRunVal"; }
    }
    /// <summary>
    /// Returns the JavaScript/function that will be called to when this action is set to be disabled.
    /// </summary>
    protected override string ToDelFunctionName
    {
      get { return "DES_ToDelVal"; }
    }

    /// <summary>
    /// Indiciates if the validator is valid.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual bool IsValid
    {
      get { return fIsValid; }
      set { fIsValid = value; }
    }

    /// <summary>
    /// Returns if the action has run at least one validation
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual bool HasValidated
    {
      get { return fHasValidated; }
    }

    /// <summary>
    /// accesses the owning Page object.
    /// </summary>
    protected DESPage Page
    {
      get
      {
        if (fPage == null)
          fPage = Globals.Page;
        return fPage;
      }
    }


    /// <summary>
    /// Indicates if the client side system can run. All conditions that allow client side to run must
    /// be true for the client side to run.
    /// </summary>
    /// <returns></returns>
    public override bool CanEnableClientScript()
    {
      return  base.CanEnableClientScript() &&
              this.DESPage.Browser.SupportsClientSideValidators;
    }

    public override bool CanDoAction()
    {
      // A validator that only validates on change never runs through this path; the client side
      // handles that event.
      return EventsThatValidate != ValidationEvents.OnChange && base.CanDoAction();
    }

      protected override void PrepareBody()
      {
          base.PrepareBody();
          // Each "+" in Group is replaced by the naming container's UniqueID, so the same group
          // name in two naming containers stays distinct. This runs before Validate(String) and
          // the script definition read Group.
          Group = Group.Replace("+", Owner.NamingContainer.UniqueID); 
          // Set the HiliteFields Owner
          foreach (ControlConnection cc in HiliteFields)
          {
              if (cc.Owner == null)
                  cc.Owner = Owner;
          }
      }

      /// <summary>
    /// Run all checks.
    /// This is used by validation controls for an on-demand validation check.
    /// </summary>
    public virtual void Validate()
    {
      // Set up the defaults - most validation checks don't need to initialize these for DoAction.
      fIsValid = true;
      DoAction();
      fHasValidated = true;
    }
    /// <summary>
    /// Run all checks if the supplied group matches the Group property.
    /// This is used by validation controls for an on-demand validation check.
    /// </summary>
    public void Validate(String pGroup)
    {
      // The group "*" validates regardless of this validator's Group, including when Group is
      // empty.
      if (pGroup == "*")
      {
        Validate();
        return;
      }

      // Regex.Escape turns each pipe into a backslash-pipe; undoing it makes the pipes act as
      // alternation, so a Group of "Save|Next" matches a supplied group of "save" or "next",
      // whole-string and case-insensitive.
      // An empty Group builds the pattern "^(|" + the page's DefaultGroup + ")$", so it matches an
      // empty supplied group and the DefaultGroup.
      string s = Regex.Escape(Group.Length > 0 ? Group : "|" + Globals.Page.DefaultGroup);
      s = s.Replace("\\|", "|");
      if (Regex.IsMatch(pGroup, "^(" + s + ")$", RegexOptions.IgnoreCase))
        Validate();
    }

    /// <summary>
    /// Run DoCheck to process the logic.
    /// </summary>
    /// <param name="pSuccess"></param>
    public override  void DoActionBody(bool pSuccess)
    {
      IsValid = pSuccess;
    }

    /// <summary>
    /// Adds controls to the page at runtime.  Some controls generate nothing.  The errorformatter should do something.
    /// </summary>
    /// <param name="pInDesignModeB">Indicates that the action is in design mode and not run time.</param>
    public virtual void AddToPage( bool pInDesignModeB)
    { 
      Prepare();
      StyleSheetManager.Current.Include(StyleSheetFiles.Validation);

      // topdelimiter is the thing that may be necessary to end an absolute position wrapper.
      string topdelimiter = "";
      // The wrapper is only needed when something besides the ErrorFormatter may be rendered, the
      // required-field marker or the no-error content, because they must sit in the same
      // absolute-positioned box.
      if  (this.ShowRequiredFieldMarker  || NoErrorFormatter.MayGenerateHTML(Globals.Page.IsPostBack)) 
      {        
        // in absolute mode, 
        // ErrorFormatter's visibility is independent of their Visible property.  Thus, the container has to wrap them and change that instead.
        // To show it under this condition, also uses the absolute position.
        // To show a NoErroFormatter, it must be outside of the absolute positioned display.  The easy way is to wrap it with its own absolute wrapper.
        // Step 1: check the ErrorFormatter settings.

        string positionKey = "unknown";
        string leftKey = "unknown";
        string topKey = "unknown";
        string zIndexKey = "unknown";
        foreach (string key in ErrorFormatter.Style.Keys)
        {
          string key_lower = key.ToLower();
          switch (key_lower)
          {
            case "position" : 
              positionKey = key;
              break;
            case "left" :
              leftKey = key;
              break;
            case "top" :
              topKey = key;
              break;
            case "z-index" :
              zIndexKey = key;
              break;
          } // end switch
        }
        string checkPosition = ErrorFormatter.Style[positionKey];
        // When the formatter is absolutely positioned, its position, left, top and z-index are
        // moved onto a wrapping span and removed from the formatter, so later renders do not
        // position it a second time inside the wrapper.
        if (checkPosition  != null && CaseInsensitiveComparer.Default.Compare(checkPosition, "absolute")==0)
        {          
          // It can change from absolute to normal when the support client side is off.  To support the 
          // NoErrorFormatter, we have to add an absolute style wrapper.
          ErrorFormatter.Style.Remove(positionKey); 
          string wrapper = "<span style='position:absolute;";
          string check = ErrorFormatter.Style[leftKey];
          if (check != null)
          {
            wrapper += "left:" + check + ";";
            ErrorFormatter.Style.Remove(leftKey); // so the next call doesn't use it.
          }
          check  = ErrorFormatter.Style[topKey];
          if (check != null)
          {
            wrapper += "top:" + check + ";";
            ErrorFormatter.Style.Remove(topKey);
          }
          check = ErrorFormatter.Style[zIndexKey];
          if (check != null)
          {
            wrapper += "z-index:" + check + ";";
            ErrorFormatter.Style.Remove(zIndexKey);
          }
          wrapper += "'>";
          // The wrapper is opened before the marker and both formatters are added, and closed
          // after them, so all of them render inside it.
          Owner.Controls.Add(new LiteralControl(wrapper));
          topdelimiter = "</span>";
        }   
      }

      if (ShowRequiredFieldMarker)
      {
        RequiredFieldMarker rfm = new RequiredFieldMarker();
        // The marker's ID is derived from the owner's ID, for example an owner "Val1" gives
        // "Val1_RFM".
        rfm.ID = Owner.ID + "_RFM";
        if (!Enabled)
        {
          // When the client can find the marker by ID, it stays rendered but hidden so client
          // script can show it again; otherwise it is simply not rendered.
          if (SupportClientSideLookupByID)
            rfm.Style.Add("visibility", "hidden");
          else
            rfm.Visible = Enabled; // TargetDevice is no longer a factor
        }
        Owner.Controls.Add(rfm);
      }

      // At run time Condition is assumed to be non-null, and its last evaluation result decides
      // what the no-error formatter shows.
      if (!pInDesignModeB) // we know there is a condition in run time
        NoErrorFormatter.AddControls(Owner, Condition.LastEvaluateResult, Globals.Page.IsPostBack, HasValidated);


      if (pInDesignModeB)
      {
        ErrorFormatter.AddDesignModeControls(Owner, this);
      }
      else
      {
        // The browser-adjustment hook runs before the ErrorFormatter adds its controls, so any
        // changes it makes to this action are in place when they render.
        if (Globals.OnAdjustValidatorActionToBrowser != null)
          Globals.OnAdjustValidatorActionToBrowser(this);
        ErrorFormatter.AddControls(Owner, IsValid == false, this);

        // Only show this message when the server side is openly allowing 
        // client side. There is a better chance that the server side will handle the error
        // message logic best. They can disallow client side when it gets complicated.
        if (!IsValid)
        {
          // The server writes the summary message itself only when client script cannot run, or
          // when it is enabled but the condition hides client-side evaluation; otherwise the
          // client builds the summary.
          if (!CanEnableClientScript() ||
               (EnableClientScript &&
                  (Condition.OverrideClientSideEvaluation == OverrideClientSideEvaluationType.Hide ||
                   Condition.OverrideClientSideEvaluation == OverrideClientSideEvaluationType.HideOnSubmit)))
          {
            // The summary entry is tied to the first evaluated control and to the already-expanded
            // Group.
            Globals.Page.AddServerSideSummaryMessage(GetSummaryMessage(true), Condition.GetControl(0), Group);
          }
        }
      } // end else of OnAdjustValidatorActionToBrowser

      // Exit the absolute wrapper if it exists
      if (topdelimiter.Length > 0)
        Owner.Controls.Add(new LiteralControl(topdelimiter));

      // The CSS classes are set on the evaluated controls after the formatters are added, so
      // IsValid reflects the latest validation.
      if (!pInDesignModeB)
      {
        // Set the error and nonerror style on the control, as well as record the control name for
        // toggling the Hilite fields.
        SetControlErrorCssClass();
      }

      // Merge any Label properties into the HiliteFields collection.
      TransferLabelToOtherFields(HiliteFields);

      // Without client script, the server does the nearby-field hiliting that the client would
      // otherwise do.
      if (!pInDesignModeB && !CanEnableClientScript())
      {
        // implement more features if HiliteFieldsNearbyError is true
        string txtCssClass = Globals.Page.fTextHiliteFieldsCssClassPlus;
        string nonTxtCssClass = Globals.Page.fNonTextHiliteFieldsCssClassPlus;
        if (Globals.Page.HiliteFieldsNearbyError)
        {
          if (txtCssClass.Length > 0 || nonTxtCssClass.Length > 0)
          {
            SetHiliteFields(txtCssClass, nonTxtCssClass, IsValid);
          }
        }
      }
    }

    /// <summary>
    /// At run time, sets the control's CssClass to InvalidCssClass or ValidCssClass, so it can change color.
    /// </summary>
    protected virtual void SetControlErrorCssClass()
    {
      DESPage p = Globals.Page;
      bool done = false;
      int index = 0;
      // Condition.GetControl is read with increasing indexes until it returns null, so the
      // controls must be numbered with no gaps.
      while (!done)
      {
        Control c = Condition.GetControl(index); 
        if (c == null)
          done = true;
        else
        {
          // For a multi-segment control, each visible segment's data-entry control gets the class
          // instead of the container; hidden segments are skipped.
          if (c is MultiSegmentDataEntry)
          {
            foreach (BaseSegment pl in ((MultiSegmentDataEntry)c).Segments)
            {
              if (pl.Visible)
                p.PrepControlErrorCssClass(pl.DataEntryControl, IsValid, OtherStyles); 
            }
          }
          else 
            p.PrepControlErrorCssClass(c, IsValid, OtherStyles);
          index++;
        }
      }
    }
    /// <summary>
    /// Applies pTxtCssClass or pNonTxtCssClass to the controls in HiliteFields, depending on
    /// whether each control shows text. pIsValid determines if the css class is applied or removed.
    /// </summary>
    /// <param name="pTxtCssClass">Css class for controls that show text.</param>
    /// <param name="pNonTxtCssClass">Css class for other controls.</param>
    /// <param name="pIsValid">Indicates if invalid (false) or valid(true).</param>
    protected virtual void SetHiliteFields(string pTxtCssClass, string pNonTxtCssClass,
                                            bool pIsValid)
    {
      Control c;
      foreach (ControlConnection cc in HiliteFields)
      {
        c = cc.ControlInstance;
        if (c != null)
        {
          // Labels, text boxes and check boxes count as text controls, the same rule
          // DefineProperties uses for its Txt flag; keep the two lists in step.
          if (c is System.Web.UI.WebControls.Label || c is System.Web.UI.WebControls.TextBox || c is System.Web.UI.WebControls.CheckBox)
          {
            if (pTxtCssClass.Length > 0)
              ApplyHiliteCss(c, pTxtCssClass, pIsValid);
          }
          else if (c is HtmlInputText || c is HtmlInputCheckBox || c is HtmlInputRadioButton
            || (c is HtmlGenericControl &&
                  CaseInsensitiveComparer.Default.Compare(((HtmlGenericControl)c).TagName,"span")==0))          
          {
            if (pTxtCssClass.Length > 0)
              ApplyHiliteCss(c, pTxtCssClass, pIsValid);
          }
          else if (c is System.Web.UI.WebControls.WebControl)
          {
            if (pNonTxtCssClass.Length > 0)
              ApplyHiliteCss(c, pNonTxtCssClass, pIsValid);          
          }
          else if (pNonTxtCssClass.Length > 0)
            ApplyHiliteCss(c, pNonTxtCssClass, pIsValid);
        }
      }
    }

    /// <summary>
    /// Assign the css class to an ASP.NET server control only if it is not the InvalidFieldCss object and we
    /// are applying the valid class. This a helper routine
    /// </summary>
    /// <param name="pControl"></param>
    /// <param name="pCssClass"></param>
    /// <param name="pIsValid"></param>
    protected virtual void ApplyHiliteCss(Control pControl, string pCssClass, bool pIsValid)
    {      
      if (pControl is WebControl)
      {
        WebControl wc = (WebControl)pControl;
        // Get the original CssClass and save it in the Style collection so unhiliting can place it back.
        string origCss = wc.Style["OrigCss"]; 
        // The first call records the original CssClass in the style entry "OrigCss", using a
        // single space when the class is empty, so that a missing entry still means "not yet
        // recorded".
        if (origCss == null)
        {
          wc.Style["OrigCss"] = wc.CssClass.Length > 0 ? wc.CssClass : " ";
          // On the first call with a valid result there is nothing to restore, because the control
          // still has its original class.
          if (pIsValid)
            return; // no need to apply the valid css here - it already has it.
        }
        else if (origCss == " ")
          origCss = "";


        if (pIsValid)
        {
          // The original class is restored only if no other validator has marked this control
          // invalid, so one valid result cannot clear another validator's error hilite.
          if (!this.DESPage.HF_ControlIsInvalid(wc) )
            wc.CssClass = origCss;
        }
        else 
        { 
          StyleSheetManager.ApplyCssPlus(wc, StyleSheetManager.PrepCssClassForBrowser(pCssClass, fOwner, Page));
          this.DESPage.HF_SetControlInvalid(wc);
        }
      }
      else if (pControl is HtmlControl)
      {
        HtmlControl hc = (HtmlControl)pControl;
        // Get the original CssClass and save it in the Style collection so unhiliting can place it back.
        string origCss = hc.Style["OrigCss"]; 
        if (origCss == null)
        {
          string test = hc.Attributes["class"];
          if (test==null)
            test  = "";                    
          // HTML controls store their class in the "class" attribute; null is treated as empty,
          // then recorded the same way as for WebControls.
          hc.Style["OrigCss"] = test.Length > 0 ? test : " "; 
          if (pIsValid)
            return; // no need to apply the valid css here - it already has it.
        }
        else if (origCss == " ")
          origCss = "";

        if (pIsValid)
        {
          if (!this.DESPage.HF_ControlIsInvalid(hc) )
            hc.Attributes["class"] = origCss;
        }
        else 
        { 
          StyleSheetManager.ApplyCssPlus(hc, StyleSheetManager.PrepCssClassForBrowser(pCssClass, fOwner, Page));
          this.DESPage.HF_SetControlInvalid(hc);
        }
      }
     }

    /// <summary>
    /// Returns the error message meant for the error formatter with all tokens handled.
    /// </summary>
    /// <returns></returns>
    public virtual string GetErrorMessage(bool pApplyAllTokens)
    {
      return ReplaceMessageTokens(SelectErrorMessage(), pApplyAllTokens, MessageType.ErrorFormatter);
    }
    /// <summary>
    /// Takes the fErrorMessage, looks it up to see if its a StringID, and returns the
    /// localized version of it.
    ///   
    /// </summary>
    /// <returns></returns>
    protected virtual string GetLookedUpErrorMessage()
    {
      // The looked-up message is cached after the first call, so changes to ErrorMessage or
      // ErrorMessageLookupID after that are not seen by this instance.
      if (fLookedupErrorMessage == null)
      {   
        fLookedupErrorMessage = StringLookup.StringIDLookup(ErrorMessageLookupID, 
          ErrorMessage, StringLookup.StringLookupGroup.ErrorMessages);
      }
      return fLookedupErrorMessage;
    }
    /// <summary>
    /// Returns the error message meant for the error summary with all tokens handled.
    /// </summary>
    /// <returns></returns>
    public virtual string GetSummaryMessage(bool pApplyAllTokens)
    {
      string s = SelectSummaryMessage();
      // An empty summary message falls back to the error message before token replacement.
      if (s.Length == 0)
        s = SelectErrorMessage();
      return ReplaceMessageTokens(s, pApplyAllTokens, MessageType.Summary);
    }  
    /// <summary>
    /// Takes the fSummaryErrorMessage, looks it up to see if its a StringID, and returns the
    /// localized version of it.
    /// </summary>
    /// <returns></returns>
    protected virtual string GetLookedUpSummaryErrorMessage()
    {
      if (fLookedupSummaryErrorMessage == null)
      {
        fLookedupSummaryErrorMessage = StringLookup.StringIDLookup(SummaryErrorMessageLookupID,
          SummaryErrorMessage, StringLookup.StringLookupGroup.ErrorMessages);
      }
      return fLookedupSummaryErrorMessage;
    }

    /// <summary>
    /// Determines the final error message that should be attached to the error formatter,
    /// based on context..
    /// </summary>
    /// <returns></returns>
    public virtual string SelectErrorMessage()
    {
      return GetLookedUpErrorMessage();
    }

    /// <summary>
    /// Determines the final error message that should be used as the summary error message.
    /// </summary>
    /// <returns></returns>
    public virtual string SelectSummaryMessage()
    {
      return GetLookedUpSummaryErrorMessage();
    }


    /// <summary>
    /// Replace all tokens specific to the sub class. Base implementation does none.  Guaranteed to be called. Overridding methods
    /// can use the ReplaceMessageToken.
    /// SubClasses must implement ReplaceMessageToken and ReplaceMessageTokens or choose not to handle any token replacements.
    /// </summary>
    /// <param name="pMsg">A string to do the token replacementin.</param>
    /// <param name="pApplyAllTokens">Indicates if we apply all tokens or only those insensitive to client side logic if client is enabled.</param>
    /// <param name="pMessageType">Is it an error message, a summary message, or a label-only one?</param>
    /// <returns>Returns pMsg unchanged.</returns>
    public virtual string ReplaceMessageTokens(string pMsg, bool pApplyAllTokens, MessageType pMessageType)
    {
      return pMsg;
    }


    /// <summary>
    /// Handles replacing a single token with a new value.   pNewValue is provided with a prepared text string be formatted. pTokenType
    /// is provided to allow you to style the text of the new value, to help convey its type. pMsg is the message that will get the new value inserted.
    /// 
    /// This base implementation, which will usually be called, will handle the Label tokens.  You can add your own Label tokens or call the
    /// base method from within your ReplaceMessageToken method. The base method handles {Label}, {@Label}, and {Label}@{Label2}.
    /// </summary>
    /// <param name="pMsg"></param>
    /// <param name="pToken"></param>
    /// <param name="pNewValue"></param>
    /// <param name="pTokenType"></param>
    /// <param name="pMessageType"></param>
    /// <returns></returns>
    public virtual string ReplaceMessageToken(string pMsg, string pToken, string pNewValue, TokenType pTokenType, 
      MessageType pMessageType)
    {
      if (pMessageType == MessageType.ErrorFormatter)
      {
        // Token spans are only added when the active formatter can format tokens; the override
        // formatter, when set, decides instead of fErrorFormatter. This reads fErrorFormatter
        // directly, not the ErrorFormatter property.
        if (fErrorFormatter.fOverrideErrorFormatter == null ? fErrorFormatter.CanFormatTokens: fErrorFormatter.fOverrideErrorFormatter.CanFormatTokens)
        {
          switch (pTokenType)
          {
            case TokenType.Label:
              if (Page.LabelTokenCssClass.Length > 0)              
                pNewValue = "<span class='" + StyleSheetManager.PrepCssClassForBrowser(Page.LabelTokenCssClass, fOwner, Page) + "'>" +
                      pNewValue + "</span>";
            break;
            case TokenType.Property :
              if (Page.PropertyTokenCssClass.Length > 0)              
                pNewValue = "<span class='" + StyleSheetManager.PrepCssClassForBrowser(Page.PropertyTokenCssClass, fOwner, Page) + "'>" +
                      pNewValue + "</span>";
            break;
            case TokenType.Runtime :
              if (Page.RuntimeTokenCssClass.Length > 0)                            
                pNewValue = "<span class='" + StyleSheetManager.PrepCssClassForBrowser(Page.RuntimeTokenCssClass, fOwner, Page) + "'>" +
                      pNewValue + "</span>";
            break;
          }
        }
      }
      else
      {
        // Any message type other than ErrorFormatter, for example summary or label-only, uses the
        // summary CSS classes and is wrapped regardless of the formatter.
        switch (pTokenType)
        {
          case TokenType.Label :
            if (Page.SummaryLabelTokenCssClass.Length > 0)              
              pNewValue = "<span class='" + StyleSheetManager.PrepCssClassForBrowser(Page.SummaryLabelTokenCssClass, fOwner, Page) + "'>" +
                    pNewValue + "</span>";
          break;
          case TokenType.Property:
            if (Page.SummaryPropertyTokenCssClass.Length > 0)
              pNewValue = "<span class='" + StyleSheetManager.PrepCssClassForBrowser(Page.SummaryPropertyTokenCssClass, fOwner, Page) + "'>" +
                    pNewValue + "</span>";
          break;
          case TokenType.Runtime:
            if (Page.SummaryRuntimeTokenCssClass.Length > 0)
              pNewValue = "<span class='" + StyleSheetManager.PrepCssClassForBrowser(Page.SummaryRuntimeTokenCssClass, fOwner, Page) + "'>" +
                    pNewValue + "</span>";
          break;

        }
      } // end if
      // A replacement that starts with "{" means the label could not be found; the token is left
      // in place, for example "{Label}" stays in the message.
      if (pNewValue.StartsWith("{")) // means it couldn't find the labels ({brokenlink})
      {
        return pMsg;
      }

      return pMsg.Replace(pToken, pNewValue);
    }

    /// <summary>
    /// Replace the singular/plural marker. The minimum requirement is {count:SERVER:CLIENT}, where SERVER is the singular
    /// text and CLIENT is the plural.  
    /// </summary>
    /// <param name="pMsg">The message to replace the token in.</param>
    /// <param name="pCount">The count to set when on the server.</param>
    /// <param name="pTokenName">The token name to replace, typically riCountToken.</param>
    public static string ReplaceSingularPluralToken(string pMsg, int pCount, string pTokenName)
    {
      // The token name goes into the pattern unescaped, so it must not contain regex
      // metacharacters. Each text part excludes ':' and '}'.
      Regex rx = new Regex("\\{" + pTokenName + ":([^:}]*):([^:}]*)\\}");
      Match m = rx.Match(pMsg);
      // Match never returns null, and a pattern with two groups always reports three groups. Only
      // the first marker found is used, but Replace changes every identical copy of it.
      if (m != null && m.Groups.Count == 3) // check if the syntax is valid
      {
        string wholemarker = "{" + pTokenName + ":" + m.Groups[1].Value + ":" + m.Groups[2].Value + "}";
        // Only a count of exactly 1 takes the first text; 0 and 2 both take the second. For
        // example "{count:item:items}" with 1 gives "item", and with 0 gives "items".
        if (pCount == 1)
          return pMsg.Replace(wholemarker,  m.Groups[1].Value);
        else 
          return pMsg.Replace(wholemarker, m.Groups[2].Value);
      }
      else
        return pMsg;
    }

    /// <summary>
    /// Called to return the entire definition
    /// </summary>    
    /// <returns></returns>
    protected override void DefineProperties(ScriptBuilder pScriptBuilder)
    {
      // Notice that .Enabled is not written out
      base.DefineProperties(pScriptBuilder);

      // write out the validator's index  (this system)
      int myindex = Page.Validators.IndexOf(Owner);
      // An owner not yet in Page.Validators is added, so every script definition gets a valid
      // index.
      if (myindex == -1) // handles situation where these are added without being added as a page validator
        myindex = Page.Validators.Add(Owner);
      pScriptBuilder.RegisterValue("VIdx", myindex);

      // All tokens are replaced on the server only when client script cannot run; otherwise tokens
      // that depend on the client stay for the client to fill in.
      string t = ReplaceMessageTokens(  GetLookedUpErrorMessage() , !CanEnableClientScript(), MessageType.ErrorFormatter);
      // needToken is based on the text after replacement, so a "{" left in it tells the client it
      // has tokens to replace.
      bool needToken = (t.IndexOf("{") == -1) ?  false: true;
      pScriptBuilder.RegisterValue("ErrMsg", t);
      // A selector method is written only when a subclass overrides the default function name,
      // since the client uses the default otherwise.
      if (SelErrMsgFunctionName != "DES_SelErrMsg")
        pScriptBuilder.RegisterMethod("SelErrMsg", SelErrMsgFunctionName); 

      if (Page.UsesSummaryErrorMessages())
      {
        t = GetLookedUpSummaryErrorMessage();
        if (t.Length == 0)
          t = GetLookedUpErrorMessage();  
        if (t.Length > 0)
        {
          pScriptBuilder.RegisterValue("SumMsg", ReplaceMessageTokens(t, !CanEnableClientScript(), MessageType.Summary));
          // Here the check uses the summary text before replacement, unlike the error-message
          // check above.
          if (!needToken)
            needToken = (t.IndexOf("{") == -1) ?  false: true;
        }

        if (SelSumMsgFunctionName != "DES_SelSumMsg")
          pScriptBuilder.RegisterMethod("SelSumMsg", SelSumMsgFunctionName);
      }

      // The group is written in upper case; the comparison on the server ignores case.
      if (Group.Length > 0)
        pScriptBuilder.RegisterValue("Group", Group.ToUpper()); // required layout.

      if (needToken)
      {
        pScriptBuilder.RegisterValue("Tkns", 1);
        if (TokenReplacementFunctionName.Length > 0)
          pScriptBuilder.RegisterMethod("TokenRepl", TokenReplacementFunctionName);
      }

      // EventsThatValidate and ReportErrorsAfter are written only when they differ from their
      // defaults, so the client must treat a missing value as the default.
      if (EventsThatValidate != ValidationEvents.All)
        pScriptBuilder.RegisterValue("EvtToVal", Convert.ToInt32(EventsThatValidate));

      // ReportErrorsAfter is only sent for subclasses that opt in through UsesReportErrorsAfter;
      // DefineJavaScript uses the same test to register the grouped-onchange script.
      if (UsesReportErrorsAfter && ReportErrorsAfter  != ReportErrorsAfter.AllEditsWhenError)
        pScriptBuilder.RegisterValue("REA", (int)ReportErrorsAfter); 

      // Only an invalid state is written; the client treats a missing value as valid.
      if (IsValid == false)
        pScriptBuilder.RegisterValue("IsValid", false);

      pScriptBuilder.RegisterTrueAsOne("HasEval",HasValidated);

      // Allow the ErrorFormatter to write out its data as required.
      ErrorFormatter.DefineProperties(this, pScriptBuilder);
      // The formatter gets two calls, one with the builder and one with the builder's raw
      // JavaScript text, so it can write both registered values and free-form script.
      ErrorFormatter.DefineProperties(this, pScriptBuilder.fJavaScript);
      // The following is for hiliting fields       
      if (OtherStyles != OtherStyles.Normal)
        pScriptBuilder.RegisterValue("OStl", 1);
      // HLF builds a JavaScript array of objects such as {FID:'ctl00_Name',Txt:1}. Controls that
      // cannot be resolved are left out, and nothing is written when no controls remain.
      System.Text.StringBuilder HLF = new System.Text.StringBuilder(2000);
      bool txt;

      Control c;
      foreach (ControlConnection cc in HiliteFields)
      {
        c = cc.ControlInstance;
        if (c != null)
        {
          if (HLF.Length > 0)
            HLF.Append(",");
          HLF.Append("{FID:'");
          HLF.Append(c.ClientID);
          HLF.Append("',");
          txt = false;
          if (c is System.Web.UI.WebControls.Label || c is System.Web.UI.WebControls.TextBox || c is System.Web.UI.WebControls.CheckBox)
            txt = true;
          else if (c is HtmlInputText || c is HtmlInputCheckBox || c is HtmlInputRadioButton
            || (c is HtmlGenericControl &&
                  CaseInsensitiveComparer.Default.Compare(((HtmlGenericControl)c).TagName,"span")==0)) 
            txt = true;

          if (txt)
            HLF.Append("Txt:1");
          else
            HLF.Append("Txt:0");
          HLF.Append("}");
        }
      }
      if (HLF.Length > 0)
        pScriptBuilder.RegisterValueFromCode("HltFlds", "new Array(" + HLF.ToString() + ")");

      // Output the no-error container content.          
      NoErrorFormatter.DefineProperties(pScriptBuilder, this);      
    }

    /// <summary>
    /// May be overridden by subclasses to register custom JavaScript files.   Use this method and
    /// not RegisterStartupScript/RegisterClientScriptBlock.  That opens a multi-layered nightmare.
    /// 
    /// Use GetType() to register files embedded with the class.
    /// Use this.GetType().Module.Name to register files in the same directory as the class's assembly.
    ///   Do not use Assembly.GetExecutingAssembly.GetName().Name to register files in the same directory as the class's assembly.
    /// </summary>
    public override void DefineJavaScript(DESPage pPage)
    {
      base.DefineJavaScript(pPage);
      pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Validation1);
      // The grouped-onchange script is only registered when the ReportErrorsAfter value will be
      // written, matching the test in DefineProperties.
      if (UsesReportErrorsAfter && ReportErrorsAfter != ReportErrorsAfter.AllEditsWhenError)
        pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.GroupedOnChange);

        ErrorFormatter.DefineJavaScript(pPage);
      NoErrorFormatter.DefineJavaScript(pPage);
    }
    
    /// <summary>
    /// Intercept the old style ErrorFormatter usage.
    /// </summary>
    /// <param name="pObj"></param>
    public override void AddParsedSubObject(Object pObj)
    {      
      // Literal text between the tags, such as whitespace, is ignored rather than passed to the
      // base class.
      if (pObj is LiteralControl)
        return;
      
      // An ErrorFormatter written inside the markup is accepted once; a second one throws. This
      // checks the field, not the property, because the property getter would create a default
      // formatter.
      if (pObj is BaseErrorFormatter)
      {
        if (fErrorFormatter == null)
          ErrorFormatter = (BaseErrorFormatter)pObj;
        else
          throw new ArgumentException("Cannot add more than one ErrorFormatter.");
      }
      else
        base.AddParsedSubObject(pObj);
    }

    /// <summary>
    /// Returns the actiontype to work with IJScriptSrcGeneration's methods.
    /// </summary>
    public override string GetActionType()
    {
      return "VAL";
    }

    /// <summary>
    /// Describes all tokens that are supported by the action 
    /// and error formatter.
    /// </summary>
    /// <param name="pTokens"></param>
    public virtual void DescribeTokens(NameValueCollection pTokens)
    {
       pTokens.Add("{NEWLINE}", "A newline symbol that works in HTML, alerts, and tooltips.");

    }
    /// <summary>
    /// Accepts the properties from a control and adds it to the condition (supplied as DataType).
    /// 
    /// You must implement any special cases for items like checkboxes and Valideted As Type properties.
    /// 
    /// Support both the web server control and html control equivalents in an OR case.  That way the designer
    /// doesn't need to choose between one and the other.
    /// </summary>
    /// <param name="pControl"></param>
    /// <param name="pControlCount"></param>
    public virtual void TransferPropertiesFromControl(Control pControl, int pControlCount)
    {
      DESTypeConverter dtc = Condition.DESTypeConverter;
      if (dtc != null)
      {
        // A DataType that tests third-party controls refuses a control it does not support, and
        // the error names the validator so the markup can be found. Owner must be a BaseValidator
        // for this message to be built.
        if (pControl != null && dtc.SupportsThirdPartyControl && !dtc.TestThirdPartyControl(pControl))
          throw new DESException("Cannot use the DataType [" + dtc.Name + "] with the control class " + 
            pControl.GetType().FullName + ". This control is assigned to the " + 
            ((BaseValidator)Owner).GetName() + "ControlIDToEvaluate property.");

        dtc.TransferPropertiesFromControl(pControl, this, pControlCount);
      }
    }

    /// <summary>
    /// Adds the Label owned by the control.LabelConnection into the HiliteFields list. This just handles the at
    /// in run time.  At design time, its the job of the control class.
    /// </summary>
    protected virtual void TransferLabelToOtherFields(ControlConnectionCollection pHiliteFields)
    {}


    #region IDispose

    /// <summary>
    /// You can call this or just not do anything.. Allows you to clean up resources sooner.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    private void Dispose(bool pDisposing)
    {
      // A managed dispose disposes the formatter and removes this action from the page's action
      // list, using Globals.Page when no page was cached.
      if (!fDisposed)
      {
        if (pDisposing)
        {
          if (fErrorFormatter != null)
            fErrorFormatter.Dispose();
          fErrorFormatter = null;

          if (fPage != null)
          {
            fPage.Actions.Remove(this);
            fPage = null;
          }
          else
            Globals.Page.Actions.Remove(this);
        }
      }
      else
      {
        fPage = null;
        fErrorFormatter = null;
      }
      fOwner = null;
      fDisposed = true;
    }

    /// <summary>
    /// The finalizer passes false, so it never touches the formatter or the page, which may already
    /// be finalized.
    /// </summary>
    ~BaseValidatorAction()
    {
      Dispose(false);
    }
    #endregion
  }
}
