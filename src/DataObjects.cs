/*
 * Declares the enumerations, delegate signatures and interfaces that the rest of the GarlaNia.DES
 * namespace shares; it has no executable logic. Most enums take implicit values counting up from
 * 0, while several pin explicit values, some with gaps, so inserting a member before an implicit
 * one shifts every later implicit value but leaves pinned ones fixed. In each enum here the first
 * member is 0, so an enum field that is never assigned reads as that first member. The interfaces
 * only declare the properties that implementing controls must expose.
 */
using System;
using System.Web.UI.WebControls;

#pragma warning disable 0169
namespace GarlaNia.DES {
    /// <summary>
    /// Values run from None = 0 to ComponentArtCallback = 8 in declaration order, so an unset field
    /// reads as None, not Unknown.
    /// </summary>
    public enum AJAXFrameworkName
    {
      None,
      Unknown,
      MicrosoftAJAX,
      MicrosoftAtlas,
      TelerikRadAJAX,
      TelerikRadCallback,
      MagicAJAX,
      InfragisticsAJAX,
      ComponentArtCallback,
    }
    /// <summary>
    /// OR is 0, so an unassigned field of this type means OR.
    /// </summary>
    public enum AND_OROperator
    {
        OR,
        AND
    }
    /// <summary>
    /// Callback signature that receives one BaseValidatorAction and returns nothing, so any
    /// adjustment has to be made on the passed action itself.
    /// </summary>
    public delegate void AdjustValidatorActionToBrowser(BaseValidatorAction pAction);
    /// <summary>
    /// ApplyCmd is 0 and so is the value of an unset field, not Auto.
    /// </summary>
    public enum AllChangesNotify
    {
        ApplyCmd,
        Always,
        Auto
    }
    public enum AllowMonthNames
    {
        No, Yes, Show
    }

    public enum ArrowKeyMode
    {
        None,
        StopAtBorders,
        ChangeAtBorders
    }

    /// <summary>
    /// Values are spaced by ten: String 0, Integer 10, Boolean 20; casting 1 to this type gives a
    /// value that matches no member.
    /// </summary>
    public enum AttributeDataType
    {
        String = 0,
        Integer = 10,
        Boolean = 20
    }

    public enum AttributeType
    {
        Attribute,
        Style
    }
    /// <summary>
    /// Default is pinned to 0 and None to 1, so an unassigned field reads as Default rather than
    /// None.
    /// </summary>
    public enum AutoHintStyle
    {
        Default = 0,
        None = 1,
        ToolTip = 2,
        HintFormatter = 3,
        PopupViewHint = 4,
        PopupViewHintAndToolTip = 5
    }
    /// <summary>
    /// Only No is pinned; Control follows as 1 and ValidationGroup as 2.
    /// </summary>
    public enum AutoPostBackValidates
    {
        No = 0,
        Control,
        ValidationGroup
    }

    public enum AutoShowValueMode
    {
      Off,
      PostBack,
      Always
    }
    public enum AutoSortDuplicatesMode
    {
      Allow,
      Discard,
      Exception
    }

        /// <summary>
        /// Each error member's value is its number of errors, so FiveErrors is 5.
        /// </summary>
        public enum AutoUpdateFirstShows
        {
            /// <summary>
            /// Submit takes 0, below every error member, so a numeric test of at least OneError
            /// selects all the error members.
            /// </summary>
            Submit,
            OneError,
            TwoErrors,
            ThreeErrors,
            FourErrors,
            FiveErrors = 5
        }

        // Internal use only
        internal enum BestLicenseClass
        {
            None = 0,
            Trial = 1,
            Consultant = 2,
            /// <summary>
            /// Paid jumps to 10, leaving room above Consultant, so Paid compares greater than Trial
            /// and Consultant.
            /// </summary>
            Paid = 10
        }

        public enum BindMode
        {
            Normal,
            SqlTypes,
            TwoWay
        }


        /// <summary>
        /// Values are positions, not the counts the names read as: Off 0, On 1, One 2, Two 3, Three
        /// 4, Five 5, Ten 6, so casting Ten to int gives 6.
        /// </summary>
        public enum BlinkMode
        {
            Off,
            On,
            One,
            Two,
            Three,
            Five,
            Ten
        }

                /// <summary>
                /// Circle, Disc and Square are pinned to 0 to 2; the rest continue implicitly,
                /// AlphaCharsUppercase 3 through Numbers 7.
                /// </summary>
                public enum BulletListType
        {
            Circle = 0,
            Disc = 1,
            Square = 2,
            AlphaCharsUppercase,
            AlphaCharsLowercase,
            RomanNumeralsUppercase,
            RomanNumeralsLowercase,
            Numbers
        }

        public enum ButtonValidateState
        {
            No = 0,
            ValidationOff = 1,
            Valid = 2,
            Invalid = 3
        }

        public enum CacheLocation
        {
            None,
            User,
            Global
        }


  
        /// <summary>
        /// Auto is 0 and Integer 1, then Decimal1 restarts at 10, so DecimalN equals 9 plus N:
        /// Decimal4 is 13, Decimal10 is 19 and Currency 20.
        /// </summary>
        public enum CalcDecimalPlaces
        {
            Auto,
            Integer,
            Decimal1 = 10,
            Decimal2,
            Decimal3,
            Decimal4,
            Decimal5,
            Decimal6,
            Decimal7,
            Decimal8,
            Decimal9,
            Decimal10,
            Currency
        }


        public enum CalcOperator
        {
            Add,
            Subtract,
            Multiply,
            Divide
        }
        public enum CalcRoundMode
        {
            Truncate,
            Currency,
            Point5,
            Ceiling,
            NextWhole
        }


        public enum CaseConversion
        {
            None,
            Lowercase,
            Uppercase,
            SentenceCase,
            TitleCase
        }

        public enum ChangeMonitorEnablesSubmitControl
        {
            No,
            Yes,
            CausesValidationIsTrue,
            CausesValidationIsFalse
        }
        public enum ChangeMonitorUsesConfirm
        {
            No,
            Changed,
            NotChanged
        }


        /// <summary>
        /// Handler whose sender is typed as BaseFieldStateAction instead of object, so handlers get
        /// the action without casting.
        /// </summary>
        public delegate void ChangeStateEventHandler(BaseFieldStateAction pSender, ChangeStateEventArgs pArgs);

        /// <summary>
        /// Given a CSS class, the control it is for and a TrueBrowser, the handler returns a string
        /// in place of the class.
        /// </summary>
        public delegate string CheckCssClassHandler(string pCssClass, System.Web.UI.Control pControl, TrueBrowser pBrowser);

        public enum ClientSideCreatesHTML {
          Default,
          None,
          EventScripts,
          BrowserLoads,
          FirstPopup
        }

        /// <summary>
        /// Values 0 to 4 are pinned and match declaration order, so reordering the lines changes
        /// the names, not the numbers.
        /// </summary>
        public enum CommunicationMode
        {
            Normal = 0,
            NoResponse = 1,
            NoLogging = 2,
            MinorErrorsShowErrorMsg = 3,
            MinorErrorsNoResponse = 4
        }


        public enum ConditionOperator
        {
            Equal,
            NotEqual,
            GreaterThan,
            GreaterThanEqual,
            LessThan,
            LessThanEqual
        }
        public enum ContainerMode
        {
            None,
            Auto,
            Span,
            Table
        }

        public enum ContentPosition
        {
            Auto,
            Left,
            Top,
            Right,
            Bottom,
            NoDay
        }


        /// <summary>
        /// The numbers differ from CaseConversion, where Lowercase is 1 and Uppercase 2; here Upper
        /// is 1 and Lower 2, so a cast between the two enums swaps upper and lower.
        /// </summary>
        public enum ConvertCase
        {
            No = 0,
            Upper = 1,
            Lower = 2
        }

        public enum CountType
        {
            Characters,
            Words
        }

        /// <summary>
        /// The first three members share values 0 to 2 with EntryDateFormat; the NoYear members 3
        /// to 5 have no counterpart there.
        /// </summary>
        public enum DateFormat
        {
            Short,
            Abbreviated,
            Long,
            ShortNoYear,
            AbbreviatedNoYear,
            LongNoYear
        }

        public enum DateType {
          Actual,
          Relative,
          Blank,
          NotSet
        }

        public enum DayCellBorderSides
        {
            None,
            Both,
            Horizontal,
            Vertical
        }

        public enum DayCellFormatType
        {
            None,
            Standard,
            Description,
            RowCount,
            Table,
            Custom
        }
        public enum DayCellFormattingOverride
        {
            None,
            All,
            Content,
            Body
        }

        public enum DayOfWeekConflictRule
        {
            UsePrecedenceProperty,
            AlwaysDOW,
            AlwaysDate,
            DOWSelectable,
            DOWUnselectable
        }

        public enum DuplicateMatchMode
        {
            Exact,
            CaseInsensitive,
            SelectedIndex
        }
        /// <summary>
        /// Values form groups: the month moves are 0 to 2, Popup 10 and PopDown 11, Shadow 20,
        /// MonthChangeColor 30.
        /// </summary>
        public enum EffectMode
        {
            PrevMonth,
            NextMonth,
            JumpMonth,
            Popup = 10,
            PopDown = 11,
            Shadow = 20,
            MonthChangeColor = 30
        }

                /// <summary>
                /// None to MouseOver are pinned 0 to 4 in declaration order.
                /// </summary>
                public enum EnableButtonImageEffects {
                    None=0,
                    Always = 1,
                    Auto = 2,
                    Pressed = 3,
                    MouseOver = 4
                }

        public enum EFEnclosedBy
        {
          SPAN = 0,
          DIV = 1
        }

        public enum EntryDateFormat
        {
            Short,
            Abbreviated,
            Long
        }


        /// <summary>
        /// Takes the sender and the entered email text and returns a bool result.
        /// </summary>
        public delegate bool ExtendedEmailValidation(object pSender, string pEmailText);


        public enum FooterRowPlacement
        {
            None,
            FirstRow,
            SecondRow,
            ThirdRow
        }
        public enum GapType
        {
            Character,
            Pixel
        }

        public enum HeaderButtonHorzPlacement
        {
            None,
            Left,
            Right,
            Surround
        }
        public enum HeaderButtonVertPlacement
        {
            AboveMonth,
            NextToMonth,
            BelowMonth
        }
        /// <summary>
        /// Values leave gaps: None 0, ButtonAppends 1, ButtonReplaces 2, Title 7, Hyperlink 10,
        /// HyperlinkNewWindow 11, ButtonRunsScript 20.
        /// </summary>
        public enum HelpBehavior
        {
            None = 0,
            ButtonAppends = 1,
            ButtonReplaces = 2,
            Title = 7,
            Hyperlink = 10,
            HyperlinkNewWindow = 11,
            ButtonRunsScript = 20
        }

        /// <summary>
        /// Popup is pinned to 10, apart from the 0 to 2 run.
        /// </summary>
        public enum HintDisplayMode
        {
            None = 0,
            Static = 1,
            Dynamic = 2,
            Popup = 10
        }
        /// <summary>
        /// Default is 100, but Hint is 0, so an unassigned field reads as Hint, not Default.
        /// </summary>
        public enum HintsShowErrors
        {
            Hint = 0,
            OneErrorAndHint = 1,
            AllErrorsAndHint = 2,
            OneError = 3,
            AllErrors = 4,
            Default = 100
        }

        public enum HorizPosition
        {
            LeftSidesAlign = 0,
            Center = 1,
            RightSidesAlign = 2,
            PopupToRight = 3,
            PopupToLeft = 4
        }
        public interface IBasePopupPanel
        {
            Positioning Positioning { get; set; }
            Unit Top { get; set; }
            Unit Left { get; set; }
            int ZOrder { get; set; }
            bool InitiallyVisible { get; set; }
        }

        /// <summary>
        /// The ChangeMonitorUsesConfirm property shares its enum type's name, which C# allows
        /// inside a type.
        /// </summary>
        public interface IChangeMonitorSubmitControl
        {
            ChangeMonitorEnablesSubmitControl ChangeMonitorEnables { get; set; }
            string ChangeMonitorGroups { get; set; }
            ChangeMonitorUsesConfirm ChangeMonitorUsesConfirm { get; set; }
        }

        /// <summary>
        /// Each bool flag selects a character group, OtherCharacters adds individual characters,
        /// and Exclude is one more flag alongside them.
        /// </summary>
        public interface ICharacterSetProperties
        {
            bool LettersUppercase { get; set; }
            bool LettersLowercase { get; set; }
            bool DiacriticLetters { get; set; }
            bool Punctuation { get; set; }
            bool VariousSymbols { get; set; }
            bool EnclosureSymbols { get; set; }
            bool MathSymbols { get; set; }
            bool CurrencySymbols { get; set; }
            bool Digits { get; set; }
            bool Space { get; set; }
            bool Enter { get; set; }
            string OtherCharacters { get; set; }
            bool Exclude { get; set; }
        }

        /// <summary>
        /// The single property has the same name as its enum type.
        /// </summary>
        public interface IClientSideCreatesHTML
        {
          ClientSideCreatesHTML ClientSideCreatesHTML { get; set; }
        }

    public interface IControlRequiresPreLoadInAJAX
    {
      bool PreLoadedForAJAX { get; set; }

    }


}
#pragma warning restore 0169
