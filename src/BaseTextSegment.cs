using System;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace GarlaNia.DES
{
  /// <summary>
  /// This class is used to support Text and Integer segments.
  /// </summary>
  public abstract class BaseTextSegment : BaseSegment
  {
    protected BaseTextBox fTextBox;
    protected string fTabOnTheseKeys = "";
    protected int fMinLength;
    protected bool fAutoWidth = true;
    protected bool fDisableAutoComplete;
    protected TextAlign fTextAlign;
    protected bool fDisablePaste;

    /// <summary>
    /// Required for internal use.
    /// </summary>
    public BaseTextSegment()
      : base()
    {
    }

    /// <summary>
    /// Define a list of characters that when typed, autotab to the next segment.
    /// </summary>
    [Category("Behavior")]
    [NotifyParentProperty(true)]
    [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
    [Description("Define a list of characters that when typed, autotab to the next segment. ")]
    [DefaultValue("")]
    public virtual string TabOnTheseKeys
    {
      get { return fTabOnTheseKeys; }
      set { fTabOnTheseKeys = value; }
    }


    /// <summary>
    /// The minimum number of characters required in this segment.
    /// When less than this, MultiSegmentDataEntryValidator reports an error.
    /// </summary>
    [DefaultValue(0)]
    [NotifyParentProperty(true)]
    [Category("Data Entry Rules")]
    [Description("The minimum number of characters required in this segment. When less than this, MultiSegmentDataEntryValidator reports an error.")]
    public virtual int MinLength
    {
      get { return fMinLength; }
      set { fMinLength = value; }
    }


    /// <summary>
    /// When true, the width of the textbox is set using the TextBox.Columns property by assigning it to MaxLength.
    /// When false, looks to the Width property.
    /// </summary>
    [DefaultValue(true)]
    [NotifyParentProperty(true)]
    [Category("Appearance")]
    [Description("When true, set the width of the textbox using the TextBox.Columns property assigned to MaxLength. When false, use the Width property.")]
    public virtual bool AutoWidth
    {
      get { return fAutoWidth; }
      set
      {
        fAutoWidth = value;
        // Clearing fWidth keeps AutoWidth and Width from both being in effect;
        // PrepareDataEntryControl then sizes by Columns alone.
        if (value) fWidth = "";
      }
    }

    /// <summary>
    /// Determines the width of the segment.
    /// Use when AutoWidth = false.
    /// </summary>
    [Description("Width is the width of the TextBox. It is used when AutoWidth is false.")]
    public override string Width
    {
      get { return base.Width; }
      set
      {
        // Assigning an empty string leaves AutoWidth as it was, so it does not switch AutoWidth
        // back on.
        base.Width = value;
        // Turn off AutoWidth when a true value is assigned.
        if (value.Length > 0) fAutoWidth = false;
      }
    }

    /// <summary>
    /// Turn off Internet Explorer's autocomplete feature on that segment's textbox.
    /// </summary>
    [Category("Behavior")]
    [DefaultValue(false)]
    [Description("When true, turn off Internet Explorer's autocomplete feature on the textbox.")]
    public virtual bool DisableAutoComplete
    {
      get { return fDisableAutoComplete; }
      set { fDisableAutoComplete = value; }
    }


    /// <summary>
    /// Permits you to override the stylesheet's text alignment concerning the TextBox segment.
    /// </summary>
    [DefaultValue(TextAlign.Default)]
    [Category("Appearance")]
    [Description("Sets up a style attribute that defines text justification. Set to 'Default' to use the text alignment from style sheets.")]
    public virtual TextAlign TextAlign
    {
      get { return fTextAlign; }
      set { fTextAlign = value; }
    }

    /// <summary>
    /// Permits you to turn off pasting in browsers that support the onpaste event, such as IE.
    /// </summary>
    [Description("Sets browsers that support the onpaste event (like IE) to prevent pasting.")]
    [Category("Behavior")]
    [DefaultValue(false)]
    public virtual bool DisablePaste
    {
      get { return fDisablePaste; }
      set { fDisablePaste = value; }
    }


    public override bool IsValid
    {
      get
      {
        // The length and charset checks run only when the base rules already pass; they can turn
        // true into false but never the reverse.
        bool intIsValid = base.IsValid;
        if (intIsValid) {
          string strValue = fTextBox.Text;
          int intLen = strValue.Length;
          // A value shorter than MinLength fails only when something was typed; an empty segment
          // passes here, so blank input is left to whatever checks for a required value.
          if (intLen < fMinLength && intLen > 0) return false;

          // Additional Check on values
          if (intLen > 0) {
            // GetCharsetExp throws DESException when no character class is enabled, so reading
            // IsValid on a misconfigured segment with text raises instead of returning false.
            string strRegExp = GetCharsetExp();
            if (! Regex.IsMatch(strValue, strRegExp)) return false;
          }
        }
        return intIsValid;
      }

    }


    public override bool IsEmpty
    {
      get { return fTextBox.Text.Trim().Length == 0; }
    }

    /// <summary>
    /// Attaches the segment to its parent and retains its TextBox.
    /// </summary>
    public override void AttachToParent(MultiSegmentDataEntry pParent, int pSegmentNumber)
    {
      base.AttachToParent(pParent, pSegmentNumber);
      // fTextBox is only set here, so IsValid, IsEmpty, Text and PrepareDataEntryControl require
      // AttachToParent to have run first.
      fTextBox = (BaseTextBox) fDataEntryControl;
    }

    protected override void PrepareDataEntryControl(bool pInDesignMode)
    {
      base.PrepareDataEntryControl(pInDesignMode);

      if (! pInDesignMode) {
        fTextBox.TabAtMaxLength = fParent.TabAtMaxLength;
        fTextBox.TabOnEnterKey = fParent.TabOnEnterKey;
        fTextBox.TabOnTheseKeys = fTabOnTheseKeys;
        fTextBox.TabByArrowKeys = fParent.TabByArrowKeys;
        fTextBox.TabOnBackspace = fParent.TabOnBackspace;

        // The next visible segment is looked up from fSegmentNumber, which is one-based, so
        // passing it as is gives the segment after this one.
        BaseSegment objNextSeg = fParent.GetNextVisibleSegment(fSegmentNumber);
        if (objNextSeg != null) fTextBox.NextControl = objNextSeg.DataEntryControl;

        // The first segment has no predecessor; for later ones, fSegmentNumber - 2 is the index
        // before this segment's zero-based index, so the lookup returns the nearest visible
        // segment at or after the previous one.
        if (fSegmentNumber > 1) {
          BaseSegment objPreviousSeg = fParent.GetNextVisibleSegment(fSegmentNumber - 2);
          if (objPreviousSeg != null) fTextBox.PreviousControl = objPreviousSeg.DataEntryControl;
        }

        fTextBox.DisableAutoComplete = DisableAutoComplete;
        fTextBox.DisablePaste = DisablePaste;
        fTextBox.TextAlign = this.TextAlign;
        fTextBox.Hint = Hint;
        fTextBox.HintLookupID = HintLookupID;
        // added v 4.0

        fTextBox.HintHelp = HintHelp;
        fTextBox.HintHelpLookupID = HintHelpLookupID;
        fTextBox.SharedHintFormatterName = fParent.SharedHintFormatterName;
        fTextBox.LocalHintFormatter.CopyFrom(fParent.LocalHintFormatter);
        fTextBox.ToolTipUsesPopupViewName = fParent.ToolTipUsesPopupViewName;
        // End v 4.0
       }

      // MaxLength and the width are applied in design mode too, so the designer shows the same
      // size as the page.
      fTextBox.MaxLength = fMaxLength;
      if (AutoWidth) {
        fTextBox.Columns = MaxLength;
        fTextBox.Width = Unit.Empty;   // must do this or Columns has no effect!
      }
      else {
        // With AutoWidth off and Width empty, the textbox keeps whatever width it already had.
        if (Width.Length > 0) fTextBox.Width = new Unit(Width);
      }
    }
    public override void DefineJavascriptChildren(ScriptBuilder pScriptBuilder)
    {
      base.DefineJavascriptChildren(pScriptBuilder);
      // The same pattern used by IsValid on the server is sent to the client script, so both sides
      // accept the same characters; it is escaped for a single-quoted JavaScript string.
      pScriptBuilder.RegisterValueFromCode("RE", "new RegExp('" + Globals.PrepJavaScriptString(GetCharsetExp()) + "')");
      pScriptBuilder.RegisterValue("Min", MinLength);
    }

    protected virtual string GetCharsetExp()
    {
      // These characters have special meaning to a regular expression, so each one in
      // OtherCharacters is prefixed with a backslash. For example, OtherCharacters "-." with
      // Digits gives ^[0-9\-\.]+$.
      string strQuotedChars = @"\^$*+?.():=!|{},[]-";
      string strCharset = "";
      if (fLettersUppercase) strCharset += "A-Z";
      if (fLettersLowercase) strCharset += "a-z";
      if (fDigits) strCharset += "0-9";
      char chrChar;
      foreach (char chrChar_loopVariable in fOtherCharacters) {
        chrChar = chrChar_loopVariable;
        // Quote the characters in the string if the RegExp object does not permit it.
        if (strQuotedChars.IndexOf(chrChar) > - 1) {
          strCharset += "\\" + chrChar.ToString();
        }
        else {
          strCharset += chrChar.ToString();
        }
      }

      if (strCharset.Length > 0) {
        // The + and anchors require at least one character and make every character of the value
        // match the set.
        strCharset = "^[" + strCharset + "]+$";
      }
      else {
        throw new DESException("The MultiSegmentDataEntry " + this.fParent.UniqueID + ".Segement" + this.fSegmentNumber + " does not permit any characters to be entered. Review the properties LettersUppercase, LettersLowercase, Digits, and OtherCharacters.");
      }
      return strCharset;
    }

    public override string Text
    {
      // Text is trimmed on read but stored as given on write, so a value set with spaces reads
      // back without them.
      get { return fTextBox.Text.Trim(); }
      set { fTextBox.Text = value; }
    }
  }
}
