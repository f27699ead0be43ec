using System;

namespace GarlaNia.DES.Security
{
  /// <summary>
  /// Describes one detected attack: what kind, where it came from, the offending text and the
  /// AttackResults of the detector. Detectors pass it to PageSecurityValidator.TrackAttack or
  /// LogAndRespond.TrackAttack, which fills in the descriptions and uses it for the log and e-mail
  /// tokens.
  /// </summary>
  public class AttackDetails
  {
    protected AttackType fAttackType;
    protected AttackInputType fAttackInputType;
    protected string fAttackTypeDescription = "";
    protected string fAttackInputTypeDescription = "";
    protected string fFieldID;
    protected string fData;
    protected AttackResults fAttackResults;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="pAttackType">The kind of attack.</param>
    /// <param name="pAttackInputType">Where the input came from.</param>
    /// <param name="pFieldID">The field, parameter or cookie that held the input.</param>
    /// <param name="pData">The offending text. Null is logged as "Not supplied".</param>
    /// <param name="pAttackResults">The results of the detector. Supplies ErrorCode and ErrorDetails.</param>
    public AttackDetails(AttackType pAttackType, AttackInputType pAttackInputType, string pFieldID,
      string pData, AttackResults pAttackResults)
    {
      fAttackType = pAttackType;
      fAttackInputType = pAttackInputType;
      fFieldID = pFieldID;
      fData = pData;
      fAttackResults = pAttackResults;
    }

    /// <summary>
    /// The kind of attack.
    /// </summary>
    public AttackType AttackType
    {
      get { return fAttackType; }
    }

    /// <summary>
    /// Where the input came from.
    /// </summary>
    public AttackInputType AttackInputType
    {
      get { return fAttackInputType; }
    }

    /// <summary>
    /// Text for the {ATTACKTYPE} token. "" until LogAndRespond.TrackAttack fills it from AttackType.
    /// </summary>
    public string AttackTypeDescription
    {
      get { return fAttackTypeDescription; }
      set { fAttackTypeDescription = value; }
    }

    /// <summary>
    /// Text for the {INPUTTYPE} token. "" until LogAndRespond.TrackAttack fills it from AttackInputType.
    /// </summary>
    public string AttackInputTypeDescription
    {
      get { return fAttackInputTypeDescription; }
      set { fAttackInputTypeDescription = value; }
    }

    /// <summary>
    /// The offending text, for the {DATA} token.
    /// </summary>
    public string Data
    {
      get { return fData; }
      set { fData = value; }
    }

    /// <summary>
    /// The field, parameter or cookie that held the input, for the {FIELD} token.
    /// </summary>
    public string FieldID
    {
      get { return fFieldID; }
    }

    /// <summary>
    /// The error code of the AttackResults, for the {ERRORCODE} token.
    /// </summary>
    public int ErrorCode
    {
      get { return fAttackResults.ErrorCode; }
    }

    /// <summary>
    /// The description of the AttackResults, for the {DETAILS} token.
    /// </summary>
    public string ErrorDetails
    {
      get { return fAttackResults.Description; }
    }
  }
}
