using System;
using System.ComponentModel;
using System.Web.UI;
using GarlaNia.DES.Security;

namespace GarlaNia.DES
{
  /// <summary>
  /// The condition of TextLengthSecurityValidator. It cleans the text of SQL and script injection with
  /// the cleanup methods of Input Security (GarlaNia.DES.Security.Globals.CleanupInput and
  /// CleanupInputKeepingTags) and checks the length of the cleaned text against Minimum and Maximum.
  /// TextLengthSecurityValidator assigns its cleanup properties in TransferProperties.
  /// </summary>
  public class TextLengthSecurityCondition : TextLengthCondition
  {
    protected bool fCleanupSQL = true;
    protected bool fCleanupScript = true;
    protected string fValidHTMLTags = "";
    protected CleanupTagRule fCleanupTagRule = CleanupTagRule.RemoveTag;
    /// <summary>
    /// Count of the text before cleanup. Set by EvaluateCondition through CountElements.
    /// </summary>
    protected int fOriginalCount;
    protected bool fCleanedupTextTooLong;

    /// <summary>
    /// Constructor.
    /// </summary>
    public TextLengthSecurityCondition() { }

    /// <summary>
    /// Clean up the text from SQL Injection attacks.
    /// </summary>
    [DefaultValue(true)]
    public virtual bool CleanupSQL
    {
      get { return fCleanupSQL; }
      set { fCleanupSQL = value; }
    }

    /// <summary>
    /// Clean up the text from Script Injection attacks.
    /// </summary>
    [DefaultValue(true)]
    public virtual bool CleanupScript
    {
      get { return fCleanupScript; }
      set { fCleanupScript = value; }
    }

    /// <summary>
    /// When CleanupScript is true, the HTML tags kept in their unencoded form, such as "b;i;u".
    /// When blank, all of the text is HtmlEncoded.
    /// </summary>
    [DefaultValue("")]
    public virtual string ValidHTMLTags
    {
      get { return fValidHTMLTags; }
      set { fValidHTMLTags = value; }
    }

    /// <summary>
    /// When CleanupScript is true and ValidHTMLTags is assigned, determines whether the tags that are
    /// not valid are encoded or removed.
    /// </summary>
    [DefaultValue(GarlaNia.DES.Security.CleanupTagRule.RemoveTag)]
    public virtual CleanupTagRule CleanupTagRule
    {
      get { return fCleanupTagRule; }
      set { fCleanupTagRule = value; }
    }

    /// <summary>
    /// The text of ControlToEvaluate after cleanup.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual string CleanedupText
    {
      get { return CleanupText(GetControlTextValue()); }
    }

    /// <summary>
    /// True when the last evaluation failed because the cleaned text grew longer than the original
    /// and exceeds Maximum. TextLengthSecurityValidatorAction then shows ErrorMessage2.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool CleanedupTextTooLong
    {
      get { return fCleanedupTextTooLong; }
    }

    /// <summary>
    /// Identifies the product for the Free and Trial Edition licensing test.
    /// </summary>
    protected internal override int ProductLicense
    {
      get { return 5; }
    }

    /// <summary>
    /// Returns pText cleaned as CleanupSQL, CleanupScript, ValidHTMLTags and CleanupTagRule ask.
    /// </summary>
    protected virtual string CleanupText(string pText)
    {
      // With valid tags, script cleanup keeps those tags and encodes the rest; otherwise it
      // HtmlEncodes all of the text. ValidHTMLTags is read only when CleanupScript is true.
      bool lKeepTags = fCleanupScript && fValidHTMLTags.Length > 0;
      string lText = GarlaNia.DES.Security.Globals.CleanupInput(pText, fCleanupSQL, fCleanupScript && !lKeepTags);
      if (lKeepTags)
        lText = GarlaNia.DES.Security.Globals.CleanupInputKeepingTags(lText, fValidHTMLTags, fCleanupTagRule);
      return lText;
    }

    /// <summary>
    /// Counts the cleaned text, and adds the count of the original text to fOriginalCount.
    /// </summary>
    protected override int CountElements(string pText)
    {
      fOriginalCount += base.CountElements(pText);
      return base.CountElements(CleanupText(pText));
    }

    /// <summary>
    /// Evaluates the length of the cleaned text, and notes whether cleanup made it too long.
    /// </summary>
    public override int EvaluateCondition()
    {
      fOriginalCount = 0;
      int lResult = base.EvaluateCondition();
      fCleanedupTextTooLong = lResult == 0 && Maximum != 0 && fElementCount > Maximum &&
        fElementCount > fOriginalCount;
      return lResult;
    }

    /// <summary>
    /// The cleanup runs only on the server, so the browser cannot count the cleaned text.
    /// </summary>
    public override bool CanEnableClientScript()
    {
      return false;
    }

    /// <summary>
    /// Copy all properties from the source object.
    /// </summary>
    public override void CopyFrom(BaseCondition pSource)
    {
      base.CopyFrom(pSource);
      // The cast throws when the source is not a TextLengthSecurityCondition.
      TextLengthSecurityCondition lSource = (TextLengthSecurityCondition)pSource;
      CleanupSQL = lSource.CleanupSQL;
      CleanupScript = lSource.CleanupScript;
      ValidHTMLTags = lSource.ValidHTMLTags;
      CleanupTagRule = lSource.CleanupTagRule;
    }
  }
}
