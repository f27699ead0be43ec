using System;
using System.ComponentModel;
using System.Web.UI;

namespace GarlaNia.DES
{
  /// <summary>
  /// The ValidatorAction of TextLengthSecurityValidator. It uses a TextLengthSecurityCondition and
  /// shows ErrorMessage2 and SummaryErrorMessage2 when the cleaned text grew longer than the original
  /// and exceeds the maximum. TextLengthSecurityValidator assigns the messages in TransferProperties.
  /// </summary>
  public class TextLengthSecurityValidatorAction : TextLengthValidatorAction
  {
    protected string fErrorMessage2 = "";
    protected string fErrorMessage2LookupID = "";
    protected string fLookedupErrorMessage2 = null;
    protected string fSummaryErrorMessage2 = "";
    protected string fSummaryErrorMessage2LookupID = "";
    protected string fLookedupSummaryErrorMessage2 = null;

    /// <summary>
    /// Constructor that is passed the Control that owns this.
    /// </summary>
    public TextLengthSecurityValidatorAction(Control pOwner) : base(pOwner) { }

    /// <summary>
    /// The message shown on the validator when the cleaned text is larger than the original and it
    /// exceeds the maximum. If blank, ErrorMessage is used.
    /// </summary>
    [DefaultValue("")]
    public virtual string ErrorMessage2
    {
      get { return fErrorMessage2; }
      set { fErrorMessage2 = value.Trim(); }
    }

    /// <summary>
    /// Alternative to ErrorMessage2 used to lookup from resources, database or files using the key
    /// defined here.
    /// </summary>
    [DefaultValue("")]
    public virtual string ErrorMessage2LookupID
    {
      get { return fErrorMessage2LookupID; }
      set { fErrorMessage2LookupID = value.Trim(); }
    }

    /// <summary>
    /// The message shown on ValidationSummary when the cleaned text is larger than the original and
    /// it exceeds the maximum. If blank, SummaryErrorMessage is used.
    /// </summary>
    [DefaultValue("")]
    public virtual string SummaryErrorMessage2
    {
      get { return fSummaryErrorMessage2; }
      set { fSummaryErrorMessage2 = value.Trim(); }
    }

    /// <summary>
    /// Alternative to SummaryErrorMessage2 used to lookup from resources, database or files using the
    /// key defined here.
    /// </summary>
    [DefaultValue("")]
    public virtual string SummaryErrorMessage2LookupID
    {
      get { return fSummaryErrorMessage2LookupID; }
      set { fSummaryErrorMessage2LookupID = value.Trim(); }
    }

    /// <summary>
    /// Creates the TextLengthSecurityCondition.
    /// </summary>
    protected override BaseCondition CreateCondition()
    {
      return new TextLengthSecurityCondition();
    }

    /// <summary>
    /// Takes ErrorMessage2, looks it up to see if its a StringID, and returns the localized version
    /// of it.
    /// </summary>
    protected virtual string GetLookedUpErrorMessage2()
    {
      if (fLookedupErrorMessage2 == null)
      {
        fLookedupErrorMessage2 = StringLookup.StringIDLookup(ErrorMessage2LookupID,
          ErrorMessage2, StringLookup.StringLookupGroup.ErrorMessages);
      }
      return fLookedupErrorMessage2;
    }

    /// <summary>
    /// Takes SummaryErrorMessage2, looks it up to see if its a StringID, and returns the localized
    /// version of it.
    /// </summary>
    protected virtual string GetLookedUpSummaryErrorMessage2()
    {
      if (fLookedupSummaryErrorMessage2 == null)
      {
        fLookedupSummaryErrorMessage2 = StringLookup.StringIDLookup(SummaryErrorMessage2LookupID,
          SummaryErrorMessage2, StringLookup.StringLookupGroup.ErrorMessages);
      }
      return fLookedupSummaryErrorMessage2;
    }

    /// <summary>
    /// Chooses ErrorMessage2 when the cleaned text became too long and ErrorMessage2 is not blank.
    /// Otherwise ErrorMessage.
    /// </summary>
    public override string SelectErrorMessage()
    {
      if (((TextLengthSecurityCondition)Condition).CleanedupTextTooLong)
      {
        string lMsg = GetLookedUpErrorMessage2();
        if (lMsg.Length > 0)
          return lMsg;
      }
      return base.SelectErrorMessage();
    }

    /// <summary>
    /// Chooses SummaryErrorMessage2 when the cleaned text became too long and SummaryErrorMessage2 is
    /// not blank. Otherwise SummaryErrorMessage.
    /// </summary>
    public override string SelectSummaryMessage()
    {
      if (((TextLengthSecurityCondition)Condition).CleanedupTextTooLong)
      {
        string lMsg = GetLookedUpSummaryErrorMessage2();
        if (lMsg.Length > 0)
          return lMsg;
      }
      return base.SelectSummaryMessage();
    }
  }
}
