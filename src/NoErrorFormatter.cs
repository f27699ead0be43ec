using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GarlaNia.DES;

namespace GarlaNia.DES {
  /// <summary>
  /// Inserts text, an image or both into the <CODE>BaseValidator.ErrorMessage</CODE>,
  /// depending on the result of the validation.
  /// The No Error formatter lets you have the look and feel of being valid,
  /// because it appears when validation is successful.
  /// Use <CODE>BaseValidator.ErrorMessageFormatter</CODE> to access it for a validator.
  /// All validators share the same instance of this formatter.
  /// </summary>
  [TypeConverter(typeof(NoErrorFormatterTypeConverter))]
  [DefaultProperty("Mode")]
  [CategoryOrder("Behavior|Appearance")]
  public class NoErrorFormatter {

    /// <summary>
    /// Mode starts at the enum's zero value. The designer default is NoErrorFormatterMode.Default,
    /// which each method resolves to Globals.DefaultNoErrorFormatterMode before use.
    /// </summary>
    protected NoErrorFormatterMode fMode;
    /// <summary>
    /// The "{DEFAULT}" token is replaced with the matching Globals value when the string is used.
    /// The stored value keeps the token, so a later change to the global setting still applies.
    /// </summary>
    protected string fCssClass = "{DEFAULT}",
       fText = "{DEFAULT}",
       fTextLookupID = "{DEFAULT}",
       fImageURL = "{DEFAULT}";
    /// <summary>
    /// Per-instance cache for GetLookedUpText. Null means "not looked up yet", so an empty
    /// looked-up string is still cached.
    /// </summary>
    protected string fLookedupText = null;

    /// <summary>
    /// Constructor.
    /// </summary>
    public NoErrorFormatter() {
    }


    /// <summary>
    /// Determines when to show the text and image. Use '{DEFAULT}' to use the
    /// <STRONG>Globals.DefaultNoErrorFormatterMode</STRONG> property
    /// as set by the <STRONG>Global Settings Editor</STRONG>.
    /// </summary>
    [Category("Behavior")]
    [DefaultValue(NoErrorFormatterMode.Default)]
    [Description("Determines when to show the text and image. Use '{DEFAULT}' to use the global default, DefaultNoErrorFormatterMode, which is set with the Global Settings Editor.")]
    [NotifyParentProperty(true)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Required,10)]
    public virtual NoErrorFormatterMode Mode {
      get {return fMode;}
      set {fMode = value;}
    }

    /// <summary>
    /// A style sheet class name applied to the Image and Text. When blank, the validator's
    /// style is applied.  Use '{DEFAULT}' to use the
    /// <STRONG>Globals.DefaultNoErrorFormatterCssClass</STRONG> property as set by
    /// the <STRONG>Global Settings Editor</STRONG>.
    /// </summary>
    [Category("Appearance")]
    [DefaultValue("{DEFAULT}")]
    [Description("A style sheet class name applied to the Image and Text. When blank, the validator's style is applied.  Use '{DEFAULT}' to use the global default, DefaultNoErrorFormatterCssClass, which is set with the Global Settings Editor.")]
    [NotifyParentProperty(true)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 100)]
    public virtual string CssClass {
      get {return fCssClass;}
      set {fCssClass = value;}
    }

    /// <summary>
    /// The textual label for this field. It can include HTML. Use '{DEFAULT}' to use the
    /// <STRONG>Globals.DefaultNoErrorFormatterText</STRONG> property as set by
    /// the <STRONG>Global Settings Editor</STRONG>.
    /// Use '{IMAGE}' to indicate where you want the image. If not included, the image is displayed at the left. It is ignored if
    /// <STRONG>ImageURL</STRONG> is blank.
    /// </summary>
    [Category("Appearance")]
    [DefaultValue("{DEFAULT}")]
    [Description("The textual label for this field. It can include HTML. Use '{DEFAULT}' to use the global default, DefaultNoErrorFormatterText, which is set with the Global Settings Editor.")]
    [Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [NotifyParentProperty(true)]
    [Localizable(true)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended,20)]
    public virtual string Text { 
      get {return fText;}
      set { 
        // The cache is cleared so the next GetLookedUpText call uses the new text. Assigning
        // TextLookupID does not clear it, so a new lookup ID set after the first lookup has no
        // effect until Text is assigned again.
        fLookedupText = null;
        fText = value;
      }
    }

    /// <summary>
    /// The string lookup ID for this field. Use '{DEFAULT}' to use the
    /// <STRONG>DefaultLookupID</STRONG> property as set by
    /// the <STRONG>Global Settings Editor</STRONG>.
    /// String must be stored in the <STRONG>String Lookup System Group</STRONG>: ValidationMisc
    /// </summary>
    [Category("Appearance")]
    [DefaultValue("{DEFAULT}")]
    [Description("The string lookup ID for this field. Use '{DEFAULT}' to use the global default, DefaultNoErrorFormatterTextLookupID, which is set with the Global Settings Editor. String must be stored in the String Lookup System Group: ValidationMisc")]
    [Editor(typeof(GarlaNia.DES.StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [NotifyParentProperty(true)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 25)]
    public virtual string TextLookupID { 
      get {return fTextLookupID;}
      set { 
        fTextLookupID = value;
      }
    }


    /// <summary>
    /// The URL to an image file. If assigned, an image will appear before the Text. Use '{DEFAULT}' to use the
    /// <STRONG>Globals.DefaultNoErrorFormatterImageURL</STRONG> property as set by
    /// the <STRONG>Global Settings Editor</STRONG>.
    /// </summary>
    [Category("Appearance")]
    [UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx")]
    [Description("The URL to an image file. If assigned, an image will appear before the Text. Use '{DEFAULT}' to use the global default, DefaultNoErrorFormatterImageURL, which is set with the Global Settings Editor.")]
    [DefaultValue("{DEFAULT}")]
    [Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [NotifyParentProperty(true)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended,30)]
    public virtual string ImageURL { 
      get {return fImageURL;}
      // The value is trimmed so surrounding whitespace does not count as an image. An all-space
      // URL becomes empty and no image is rendered. Assigning null throws here.
      set {fImageURL = value.Trim();}
    }

    /// <summary>
    /// Defines javascript to call ErrorMessageFormatter.ShowLabelsIcons.
    /// </summary>
    /// <param name="pPage">The DESPage component.</param>
    public virtual void DefineJavaScript (DESPage pPage) {
      // Mode is resolved to its global value here, as in every method, so the script file is only
      // registered when the effective mode is not Off.
      NoErrorFormatterMode mode = Mode;
      if (mode == NoErrorFormatterMode.Default)
        mode = Globals.DefaultNoErrorFormatterMode;
      if (mode != NoErrorFormatterMode.Off)
         pPage.ScriptFileManager.Register (ScriptFileManager.ScriptFiles.Validation2);
    }

    /// <summary>
    /// Defines javascript records in the validator's owner that the Validation.js library
    /// uses.
    /// </summary>
    /// <param name="pScriptBuilder">Use this to build one or more calls to 
    /// ScriptManager.RegisterHiddenField to register the script to be added
    /// to the Owner.</param>
    /// <param name="pAction">Refers back to the BaseValidatorAction that owns this object.
    /// </param>
    public virtual void DefineProperties (ScriptBuilder pScriptBuilder, BaseValidatorAction pAction) {
      NoErrorFormatterMode mode = Mode;
      if (mode == NoErrorFormatterMode.Default)
        mode = Globals.DefaultNoErrorFormatterMode;
      
      if (mode != NoErrorFormatterMode.Off) {
        // These are the numeric codes the client script reads as "NEFMd": 1 is Always (or any mode
        // not listed), 2 is Corrected, 3 is Validated and 4 is FirstTime. Changing a code changes
        // what the client script receives.
        int nMode = 1;
        if (mode == NoErrorFormatterMode.Corrected)
          nMode = 2;
        else if (mode == NoErrorFormatterMode.Validated)
          nMode = 3;
        else if (mode == NoErrorFormatterMode.FirstTime)
          nMode = 4;
        
        // Registered only when the effective mode is not Off. The client script sees no "NEFMd"
        // value for Off.
        pScriptBuilder.RegisterValue ("NEFMd", nMode);
        
      }
    }

    /// <summary>
    /// Looks up the string value of TextLookupID or Text
    /// and caches it for the duration of the HTTP page.
    /// </summary>
    /// <returns></returns>
    public virtual String GetLookedUpText () {
      // Both tokens are substituted on every call, but the result is only used on the first call.
      // Later calls return the cached text even if the globals have changed.
      String sID = TextLookupID.Replace("{DEFAULT}", Globals.DefaultNoErrorFormatterTextLookupID);
      String sDefault = Text.Replace("{DEFAULT}", Globals.DefaultNoErrorFormatterText);

      // The lookup falls back to sDefault when sID is not found. The cached result lasts as long
      // as this instance does.
      if (fLookedupText == null) 
        fLookedupText = StringLookup.StringIDLookup (sID, sDefault, StringLookup.StringLookupGroup.ValidationMisc);
      
      return fLookedupText;
    }

    /// <summary>
    /// Determines if MayGenerateHTML is true.
    /// </summary>
    /// <param name="pIsPostBack">Indicates if this is a postback or not.</param>
    /// <returns></returns>
    /// <remarks>You would only call this before calling 
    /// <CODE>AddControls</CODE>
    /// just to determine if it will be called or not.</remarks>
    public virtual bool MayGenerateHTML (bool pIsPostBack) {
      NoErrorFormatterMode mode = Mode;
      if (mode == NoErrorFormatterMode.Default)
        mode = Globals.DefaultNoErrorFormatterMode;

      if (mode != NoErrorFormatterMode.Off) {
        // This follows the same rules as the early exits in AddControls. Keep the two methods in
        // step so a caller's prediction matches what actually renders.
        if (pIsPostBack && mode == NoErrorFormatterMode.FirstTime) 
          return false;
        return true;
      } else
        return false;
    }
    

    /// <summary>
    /// Called to generate HTML. It uses the values of the properties.
    /// </summary>
    /// <param name="pOwner">The control that will "own" these controls.
    /// This is used to add the controls to.</param>
    /// <param name="pEvaluateResult">-1 to treat this like a valid field.
    /// 1 to treat it like an invalid field.
    /// Use the Page.Validators() or the value of IsValid or
    /// GetLabelStatus.</param>
    /// <param name="pIsPostBack">Indicates if this is a postback or not.</param>
    /// <param name="pHasValidated">Use this to determine that Validate()
    /// was called or not. Validate() is called by Page.IsValid
    /// or by your own call to Validate.</param>
    public virtual void AddControls (Control pOwner, int pEvaluateResult, bool pIsPostBack, 
     bool pHasValidated) {

      // Any nonzero result counts as valid here, so both -1 and 1 set isValid to true. Only 0
      // makes it false.
      bool isValid = pEvaluateResult != 0;
      NoErrorFormatterMode mode = Mode;
      if (mode == NoErrorFormatterMode.Default)
        mode = Globals.DefaultNoErrorFormatterMode;
      // if off, nothing is generated
      if (mode != NoErrorFormatterMode.Off) {
        // mode FirstTime only displays the first time
        if (pIsPostBack && mode == NoErrorFormatterMode.FirstTime) 
          return;


        // text
        String sText = GetLookedUpText ();
        // If there is no text and no image, nothing at all is added, not even the span. Client
        // script looking for "<ClientID>_NEF" will then find no element.
        String sImageURL = ImageURL.Replace ("{DEFAULT}", Globals.DefaultNoErrorFormatterImageURL);
        // if no text and no image, nothing is generated.  
        if (sText.Length == 0 && sImageURL.Length == 0)
          return;


        // This is the starting visibility. The Always mode keeps it as it is, and the other modes
        // override it in the switch below.
        bool bMakeVisible = isValid;
        switch (mode) {
          case NoErrorFormatterMode.Corrected:
            /* Adds the control, and makes visible based on two factors:
             *   For failures:  After a postback, invalid, and before the field
             *   validates and its this is a second postback.
             *   For success:  After a postback, valid, and before the field
             *   validates.
             */  
            bMakeVisible = false;
            // Corrected needs two evaluations across postbacks. The span is shown only when the
            // previous stored result was 0 and the current result is Satisfied. A field that was
            // valid from the start never shows it.
            if (pIsPostBack) {

              // The two rules for visible are only reached when validation is done,
              // so we need to know when its not validated.
              if (pHasValidated) {
                // The owner must be either a BaseValidator or a CombinedErrorMessages. Any other
                // type throws an InvalidCastException at this cast.
                StateBag stateBag = null;
                // We're ready to evaluate this field.
                if (pOwner is BaseValidator)
                  stateBag = ((BaseValidator)pOwner).ViewStateMgr.ViewState;
                else
                  stateBag = ((CombinedErrorMessages)pOwner).ViewStateMgr.ViewState;
                // we only have 3 results - valid, null, or not valid.
                // if we can't detect having done a previous estimation, then
                // Its not corrected.
                if (stateBag["NEF_LastEval"] != null)
                  bMakeVisible = 
                    pEvaluateResult == (int) ConditionalExpressions.BooleanEvaluationResult.Satisfied &&
                    (int) stateBag["NEF_LastEval"] == 0;

                // The result is stored after the comparison so that the next postback compares
                // against this one. On the first evaluated postback nothing is stored yet, so the
                // span stays hidden.
                stateBag["NEF_LastEval"] = pEvaluateResult;
              }
            }
            break;
          case NoErrorFormatterMode.Validated:
            // Validated shows the span only on a postback where Validate() has run, and then only
            // when isValid is true.
            if (!pIsPostBack || !pHasValidated)  
              // Before the validators evaluate, don't show.
              bMakeVisible = false;
            break;
          case NoErrorFormatterMode.FirstTime:
            // FirstTime never reaches this line on a postback because of the early return above,
            // so this always sets visible to true.
            bMakeVisible = !pIsPostBack;
            break;
          case NoErrorFormatterMode.Always:
            // Always show
            break;
        }

        // An empty class after substitution means no class attribute is written, so the
        // validator's own style applies.
        String sCssClass = CssClass.Replace ("{DEFAULT}", Globals.DefaultNoErrorFormatterCssClass);

        // The span is always emitted, even when hidden, so the client script can find
        // "<ClientID>_NEF" and toggle it without a postback.
        String sHTML = "<span id='" + pOwner.ClientID + "_NEF' ";
        // Both visibility:hidden and display:none are set, so the hidden span takes no layout
        // space.
        if (!bMakeVisible)
          sHTML += "style='visibility:hidden;display:none' ";
        if (sCssClass.Length > 0)
          sHTML += "class='" + StyleSheetManager.PrepCssClassForBrowser (sCssClass, pOwner, null) + "' ";
        sHTML += ">";
        pOwner.Controls.Add (new LiteralControl (sHTML));

				// render Image
				if (sImageURL.Length > 0) {
          // The img id uses the server ID, while the span id uses ClientID. The alt text always
          // comes from the global setting.
          String sImageHTML = "<img id='" + pOwner.ID + "_NEFImg' src='" + Globals.ConvertUrlWithSiteRoot (sImageURL) +
            "' alt='" + Globals.DefaultNoErrorFormatterImageAltText + "' />";
          // "{IMAGE}" marks where the image goes. Only the text is searched, and every occurrence
          // is replaced. Without the token, the image goes in front of the text.
          if (sText.IndexOf ("{IMAGE}") > -1)
            sText = sText.Replace ("{IMAGE}", sImageHTML);
          else
            sText = sImageHTML + sText;
        }

				// Text and image are emitted as raw HTML with no encoding. This is what lets Text
				// include markup.
				if (sText.Length > 0) 
	        pOwner.Controls.Add (new LiteralControl (sText));

	      // The closing tag is added unconditionally so the opening span literal is always
	      // balanced.
	      pOwner.Controls.Add (new LiteralControl ("</span>"));
      }
    }


    /// <summary>
    /// Copies the raw property values, "{DEFAULT}" tokens included. Assigning Text also clears this
    /// instance's lookup cache.
    /// </summary>
    public virtual void CopyFrom (NoErrorFormatter pSource) {
      Mode = pSource.Mode;
      CssClass = pSource.CssClass;
      Text = pSource.Text;
      TextLookupID = pSource.TextLookupID;
      ImageURL = pSource.ImageURL;
    }
  }

}
