/*
 * Declares enumerations for checking and reporting security input: which input area and data type
 * are analyzed, how HTML tags are handled, which database is involved, and how detections are
 * classified. All members have explicit numbers. AttackInputType and AttackType each reserve
 * Other1 to Other10 at 5 to 14.
 */
using System;

namespace GarlaNia.DES.Security
{
  public enum AttackInputType
  {
    Unknown = 0,
    Field = 1,
    HiddenField = 2,
    QueryString = 3,
    Cookie = 4,
    Other1 = 5,
    Other2 = 6,
    Other3 = 7,
    Other4 = 8,
    Other5 = 9,
    Other6 = 10,
    Other7 = 11,
    Other8 = 12,
    Other9 = 13,
    Other10 = 14,
  }

  public enum AttackType
  {
    Unknown = 0,
    SQLInjection = 1,
    ScriptInjection = 2,
    IllegalValue = 3,
    RepeatedAttempts = 4,
    Other1 = 5,
    Other2 = 6,
    Other3 = 7,
    Other4 = 8,
    Other5 = 9,
    Other6 = 10,
    Other7 = 11,
    Other8 = 12,
    Other9 = 13,
    Other10 = 14,
  }

  public enum CleanupTagRule
  {
    RemoveTag = 0,
    EncodeTag = 1,
  }

  public enum ControlInputType
  {
    NoData = 0,
    SafeData = 1,
    AnalyzeData = 2,
  }

  public enum DatabaseTypes
  {
    None = 0,
    MSSql = 1,
    Oracle = 2,
    MSAccess = 3,
    MySQL = 4,
  }

  public enum HTMLTagMode
  {
    AllIllegal_NoLTGT = 0,
    AllIllegal = 1,
    AllLegal = 2,
    LegalExceptTags = 3,
    IllegalExceptTags = 4,
  }

  public enum InputArea
  {
    Visible = 0,
    Hidden = 1,
    QueryString = 2,
    Cookie = 3,
  }

  public enum InputDataType
  {
    Ignore = 0,
    Integer = 1,
    Decimal = 2,
    String = 3,
    Enumerated = 4,
    Date = 5,
  }

  public enum LengthFailure
  {
    Exception = 0,
    Null = 1,
  }

  public enum ProxyType
  {
    Detect = 0,
    Valid = 1,
    Invalid = 2,
  }

  public enum ReportRating
  {
    None = 0,
    Poor = 1,
    Good = 2,
    Excellent = 3,
  }

  /// <summary>
  /// Levels run from 2 to 10 in steps of 2, so none is 0. An unassigned field of this type holds 0,
  /// which matches no named level.
  /// </summary>
  public enum SQLDetectionLevel
  {
    Low = 2,
    MediumLow = 4,
    Medium = 6,
    MediumHigh = 8,
    High = 10,
  }
}
