/*
 * Declares the enumerations that pick modes, formats, positions and options for the controls in
 * this namespace. Every member has an explicit number, so a stored integer keeps its meaning if
 * members are reordered. Several enums leave gaps, such as a jump to 10 or 100, that set one group
 * of values apart from the rest.
 */
using System;

namespace GarlaNia.DES
{
  /// <summary>
  /// No is 0, so a field of this type that was never assigned reads as No.
  /// </summary>
  public enum InAJAXUpdateModified
  {
    No = 0,
    InAJAXContainerControl = 1,
    SetChildren = 2,
    Connected = 3,
    ContainedIn = 4,
  }

  public enum InitialMonthViewMode
  {
    Today = 0,
    Selected = 1,
    InitialMonthView = 2,
  }

  public enum InitiallyBlankRule
  {
    Blank = 0,
    Today = 1,
    Special = 2,
  }

  internal enum LicenseType
  {
    /// <summary>
    /// No paid licence: the same value as Trial, because the trial licence is what runs when no
    /// licence file covers the product (ProductLicensing.CheckLicense then validates it, which
    /// enforces its IP address limit and expiry, and shows the trial marker).
    /// </summary>
    None = Trial,
    /// <summary>
    /// None and Trial share the value 0. A switch cannot list both as separate cases, and calling
    /// ToString on that value may give either name.
    /// </summary>
    Trial = 0,
    Development = 1,
    SingleServer = 2,
    Site = 3,
    Redistribution = 4,
    Consultant = 5,
  }

  public enum MSDEEnclosedBy
  {
    SPAN = 0,
    DIV = 1,
  }

  public enum MatchTextRule
  {
    Exact = 0,
    Contains = 1,
    StartsWith = 2,
    EndsWith = 3,
  }

  public enum MenuClickEventType
  {
    OnClick = 0,
    OnMouseDown = 1,
    OnMouseUp = 2,
  }

  /// <summary>
  /// Custom jumps to 10, leaving room between it and the built-in formats numbered 0 to 2.
  /// </summary>
  public enum MergedDescriptionFormat
  {
    NewLine = 0,
    Paragraph = 1,
    Ellipsis = 2,
    Custom = 10,
  }

  public enum MessageType
  {
    ErrorFormatter = 0,
    Summary = 1,
  }

  public enum MonthYearPickerFormat
  {
    ManyYears = 0,
    FewYears = 1,
  }

  public enum MouseButtonType
  {
    Left = 0,
    Right = 1,
    Both = 2,
  }

  public enum MultiMonthOrdering
  {
    Rows = 0,
    Columns = 1,
  }

  public enum MultiMonthTitleFormat
  {
    None = 0,
    MonthOnly = 1,
    AbbrMonthOnly = 2,
    Abbreviated = 3,
    Full = 4,
  }

  /// <summary>
  /// Range sits at 10, apart from the three fixed modes numbered 0 to 3.
  /// </summary>
  public enum MultipleRequiredControlsMode
  {
    All = 0,
    AllOrNone = 1,
    AtLeastOne = 2,
    OnlyOne = 3,
    Range = 10,
  }

  /// <summary>
  /// Default is 0, so an unassigned field of this type means Default, not Off.
  /// </summary>
  public enum NoErrorFormatterMode
  {
    Default = 0,
    Off = 1,
    Always = 2,
    Corrected = 3,
    Validated = 4,
    FirstTime = 5,
  }

  /// <summary>
  /// Numbers rise from Required (0) to RarelyUsed (3), with Unknown last at 4. Sorting by the
  /// numeric value therefore puts Required first and Unknown after everything else.
  /// </summary>
  public enum OrderedPropertyTabImportance
  {
    Required = 0,
    Recommended = 1,
    SometimesUsed = 2,
    RarelyUsed = 3,
    Unknown = 4,
  }

  public enum OtherStyles
  {
    Normal = 0,
    Alternative = 1,
  }

  public enum OverrideClientSideEvaluationType
  {
    No = 0,
    Hide = 1,
    HideOnSubmit = 2,
    Callback = 3,
    CallbackOrHide = 4,
    /// <summary>
    /// Evaluates on the server only: CustomValidator (without a CustomEvalFunctionName) and
    /// IgnoreConditionValidator then write no client-side script.
    /// </summary>
    ForceServerSide = 5,
  }

  public enum PeriodType
  {
    Today = 0,
    Week = 1,
    Month = 2,
    Quarter = 3,
    Year = 4,
  }

  public enum PopupViewDraggable
  {
    No = 0,
    Header = 1,
    All = 2,
  }

  public enum PopupViewPosition
  {
    LeftCentered = 0,
    LeftTopsAlign = 1,
    RightCentered = 2,
    RightTopsAlign = 3,
    BottomCentered = 4,
    BottomLeftSidesAlign = 5,
    BottomRightSidesAlign = 6,
    TopCentered = 7,
    TopLeftSidesAlign = 8,
    TopRightSidesAlign = 9,
  }

  public enum Positioning
  {
    Default = 0,
    Relative = 1,
    Absolute = 2,
  }

  /// <summary>
  /// Numbered 0 to 22 with no gaps. NotSet is 0 and is the value of an unassigned field.
  /// </summary>
  public enum QuickRange
  {
    NotSet = 0,
    Today = 1,
    Tomorrow = 2,
    Yesterday = 3,
    ThisWeek = 4,
    LastWeek = 5,
    NextWeek = 6,
    WeekToDate = 7,
    ThisMonth = 8,
    LastMonth = 9,
    NextMonth = 10,
    MonthToDate = 11,
    ThisQuarter = 12,
    LastQuarter = 13,
    NextQuarter = 14,
    QuarterToDate = 15,
    ThisYear = 16,
    LastYear = 17,
    NextYear = 18,
    YearToDate = 19,
    EarliestToEnd = 20,
    EarliestToToday = 21,
    TodayToEnd = 22,
  }

  /// <summary>
  /// ErrorsShown is 0, while the other two modes are grouped at 10 and 11.
  /// </summary>
  public enum RelatedControlDisplayMode
  {
    ErrorsShown = 0,
    NoErrorsShown = 10,
    AllErrorsFixed = 11,
  }

  public enum ReportErrorsAfter
  {
    EachEdit = 0,
    AllEdits = 1,
    AllEditsWhenError = 2,
    AllEditsFirstTime = 3,
  }

  /// <summary>
  /// Values come in bands with gaps, for example 10, 12 and 13, then 20 to 22, then 25 to 28.
  /// AnyScript at 100 lies above every specific function.
  /// </summary>
  public enum ScriptFunction
  {
    DES_InitActionCB = 0,
    DES_AddValidationSummary = 1,
    DES_InitSIOs = 10,
    DES_InitMenuControl = 12,
    DES_InitLinkMenuControl = 13,
    DES_InitKey = 20,
    DES_InitSOC = 21,
    DES_VWBInit = 22,
    DES_InitMSDE = 25,
    DES_InitSpinners = 26,
    DES_InitSpinner = 27,
    DES_NoPaste = 28,
    DES_InitHint = 30,
    DES_InitToolTipReplace = 32,
    DES_PVInitPEF = 33,
    DES_PVInitH = 34,
    DES_PVInit = 35,
    DES_GOCInitCstmOC = 40,
    DES_CMonInitList = 45,
    DES_CMonCallback = 46,
    DES_InitMO = 50,
    DES_InitPopup = 51,
    DES_ContextMenu = 55,
    DES_SpecialDates = 56,
    DES_AutoPostBack = 70,
    DES_TextCounter = 75,
    DES_3PInit = 80,
    DES_DDEVInit = 85,
    DES_DDEVUIInit = 86,
    AnyScript = 100,
  }

  public enum ScrollIntoViewStates
  {
    None = 0,
    Top = 1,
    Bottom = 2,
  }

  /// <summary>
  /// Unselectable stands at 10, apart from the two selectable states at 0 and 1.
  /// </summary>
  public enum SelectableState
  {
    Selectable = 0,
    Suggested = 1,
    Unselectable = 10,
  }

  public enum SelectionChangeCloses
  {
    No = 0,
    Yes = 1,
    NoApplyCmd = 2,
  }

  public enum ShowYear
  {
    No = 0,
    NextToMonth = 1,
    RightOfMonth = 2,
    LeftOfMonth = 3,
    BelowMonth = 4,
  }

  public enum SpinnerFunction
  {
    None = 0,
    Numeric = 1,
    Time = 2,
  }

  /// <summary>
  /// SeparateFiles, not None, is 0, so an unassigned field of this type means SeparateFiles.
  /// </summary>
  public enum StyleSheetCompression
  {
    SeparateFiles = 0,
    None = 1,
    Comments = 2,
    Full = 3,
  }

  /// <summary>
  /// Numbered 0 to 27 with no gaps. User1 to User10 take 18 to 27, after the named files.
  /// </summary>
  public enum StyleSheetFiles
  {
    Calendar = 0,
    DateAndTime = 1,
    InteractivePages = 2,
    Menu = 3,
    MonthYearPicker = 4,
    MultiSelectionCalendar = 5,
    PopupErrorFormatter = 6,
    PopupHints = 7,
    SpecialDates = 8,
    TextBoxes = 9,
    TextCounter = 10,
    TimePicker = 11,
    Validation = 12,
    VAMCompatible = 13,
    DESDynamicDataControls = 14,
    PatternTemplateNamedStyles = 15,
    FieldTemplates = 16,
    FixSiteforDD1 = 17,
    User1 = 18,
    User2 = 19,
    User3 = 20,
    User4 = 21,
    User5 = 22,
    User6 = 23,
    User7 = 24,
    User8 = 25,
    User9 = 26,
    User10 = 27,
  }

  /// <summary>
  /// Six members, one for each possible order of the three steps Confirm, Custom and Validate. For
  /// example, ValidateCustomConfirm runs Validate, then Custom, then Confirm.
  /// </summary>
  public enum SubmitOrderType
  {
    ConfirmCustomValidate = 0,
    ConfirmValidateCustom = 1,
    CustomConfirmValidate = 2,
    CustomValidateConfirm = 3,
    ValidateConfirmCustom = 4,
    ValidateCustomConfirm = 5,
  }

  public enum TextAlign
  {
    Default = 0,
    Left = 1,
    Center = 2,
    Right = 3,
    Justify = 4,
  }

  public enum TimeFormat
  {
    Auto = 0,
    Hr12 = 1,
    Hr24 = 2,
  }

  public enum TimePickerTimeFormat
  {
    AutoTimeOfDay = 0,
    Hr12 = 1,
    Hr24 = 2,
    Duration = 3,
  }

  public enum ToggleType
  {
    Text = 0,
    Button = 1,
    Image = 2,
  }

  public enum TokenType
  {
    Label = 0,
    Property = 1,
    Runtime = 2,
    Other = 3,
  }

  /// <summary>
  /// True is 1 and False is 2 here, while TrueFalseIgnore numbers them the other way round. Casting
  /// one enum to the other by number turns True (1) into False (1).
  /// </summary>
  public enum TrueFalseDefault
  {
    Default = 0,
    True = 1,
    False = 2,
  }

  public enum TrueFalseIgnore
  {
    Ignore = 0,
    False = 1,
    True = 2,
  }

  /// <summary>
  /// All is 0, so an unassigned field of this type covers all events.
  /// </summary>
  public enum ValidationEvents
  {
    All = 0,
    OnSubmit = 1,
    OnChange = 2,
    WarningMode = 3,
  }

  public enum ValidationSummaryDisplayMode
  {
    None = 0,
    List = 1,
    BulletList = 2,
    SingleParagraph = 3,
    Table = 4,
  }

  public enum ValidationSummaryHeaderElementPositions
  {
    ImageBeforeText = 0,
    ImageAfterText = 1,
    ImageLeft = 2,
    ImageRight = 3,
    ImageTop = 4,
    ImageBottom = 5,
  }

  public enum ValidatorDisplay
  {
    None = 0,
    Static = 1,
    Dynamic = 2,
  }

  public enum ValidatorsUse
  {
    Text = 0,
    TextNoSeparators = 1,
  }

  public enum ValueWhenBlankMode
  {
    RetainBoth = 0,
    RemoveText = 1,
    RemoveBoth = 2,
  }

  public enum VertPosition
  {
    PopupBelow = 0,
    Center = 1,
    PopupAbove = 2,
    TopSidesAlign = 3,
  }

  /// <summary>
  /// Values are grouped in bands of ten: Selection at 0, Today at 10, the min/max dates at 20 and
  /// the property at 30. In the first two bands, First, Middle and Last add 0, 1 and 2. For
  /// example, TodayMiddle is 10 + 1 = 11.
  /// </summary>
  public enum YearRangeRule
  {
    SelectionFirst = 0,
    SelectionMiddle = 1,
    SelectionLast = 2,
    TodayFirst = 10,
    TodayMiddle = 11,
    TodayLast = 12,
    MinDateFirst = 20,
    MaxDateLast = 21,
    FirstYearProperty = 30,
  }
}
