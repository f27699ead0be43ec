using System;

namespace GarlaNia.DES.Security
{
  /// <summary>
  /// Error codes that the input element rules (BaseRule, ParameterRule, CookieRule) pass to
  /// AttackResults when a value breaks a rule. They appear as {ERRORCODE} in the log and e-mail
  /// text, with the description given at the call site as {DETAILS}. Globals.CustomizeErrorDescription
  /// and Globals.CustomizeErrorSeverity take these codes to replace the description or severity.
  /// </summary>
  /// <remarks>
  /// The codes run 2000 to 2013, clear of the other codes of Input Security: 1 to 212 and 900/901 for
  /// SQL injection, 1000 to 1111 and 1900/1901 for script injection, 2110 and 2120 for hidden field
  /// rules, 2300 and 2301 for the query string, and 3000 for the Slow Down Manager.
  /// </remarks>
  public class AttackMessageId
  {
    /// <summary>
    /// The value is blank and the rule does not permit blank values.
    /// </summary>
    public const int RequiredButBlank = 2000;
    /// <summary>
    /// The parameter or cookie is required but was not sent.
    /// </summary>
    public const int RequiredButNotFound = 2001;
    /// <summary>
    /// The value is not an integer.
    /// </summary>
    public const int BadInteger = 2002;
    /// <summary>
    /// The number is below the rule's minimum.
    /// </summary>
    public const int BelowInteger = 2003;
    /// <summary>
    /// The number is above the rule's maximum.
    /// </summary>
    public const int AboveInteger = 2004;
    /// <summary>
    /// The value is not a decimal number.
    /// </summary>
    public const int BadDecimal = 2005;
    /// <summary>
    /// The value does not match the rule's regular expression.
    /// </summary>
    public const int RegularExpressionNoMatch = 2006;
    /// <summary>
    /// The value has a character outside the rule's character set.
    /// </summary>
    public const int BadCharacterInCharSet = 2007;
    /// <summary>
    /// The value is shorter than the rule's minimum length.
    /// </summary>
    public const int BelowLength = 2008;
    /// <summary>
    /// The value is longer than the rule's maximum length.
    /// </summary>
    public const int AboveLength = 2009;
    /// <summary>
    /// The value is not one of the rule's enumerated values.
    /// </summary>
    public const int NotInEnumeratedList = 2010;
    /// <summary>
    /// The value does not match the rule's date pattern.
    /// </summary>
    public const int InvalidDate = 2011;
    /// <summary>
    /// A parameter was found that is not permitted when another one is present.
    /// </summary>
    public const int NameFoundIfOtherFound = 2012;
    /// <summary>
    /// A parameter that is required when another one is present was not found.
    /// </summary>
    public const int NameNotFoundIfOtherFound = 2013;
  }
}
