/*
 * Validates that one control holds an email address. It keeps its own copies of the address rules
 * and hands them, with an optional custom validation delegate, to the EmailAddressCondition held
 * by its validator action. CreateAction supplies that action, and CanSetValidationAction returns
 * false. TransferProperties first runs the base transfer, which binds the control connection, then
 * casts the action's condition and copies every rule across. Property changes made here therefore
 * reach the condition only on the next transfer. ClearGlobalStorageCache forwards to the condition
 * after pushing the current MultipleAddressesAllowed value.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace GarlaNia.DES
{
   [Designer(typeof(EmailAddressValidatorDesigner)),
   ToolboxData("<{0}:EmailAddressValidator runat=\"server\" ></{0}:EmailAddressValidator>")]
   public class EmailAddressValidator : BaseOneFldValidator
   {
      #region fields
      /// <summary>
      /// Defaults to true and is copied to the condition's IgnoreBlankText in TransferProperties.
      /// </summary>
      protected bool fIgnoreBlankText = true;
      protected bool fMultipleAddressesAllowed = false;
      /// <summary>
      /// Always one character, because the DelimiterCharacter setter rejects any other length.
      /// </summary>
      protected string fDelimiterCharacter = ";";
      protected bool fDelimiterAllowsSpaces = false;
      protected bool fAllowExtraText = false;
      #endregion
      #region events
      /// <summary>
      /// A public delegate field rather than an event. TransferProperties hands whatever is
      /// assigned, including null, to the condition.
      /// </summary>
      [Category("Condition"),
      Description("Use this to hook up to a third party email address validator engine. Your method should process the EmailText passed in and return true if successful and false if not.")
      ]
      public ExtendedEmailValidation OnEmailAddressValidate;
      #endregion
      public EmailAddressValidator()
      {
      }
      public EmailAddressValidator(string pErrorMessage, string pGroup, string pControlIDToEvaluate) :
         base(pErrorMessage, pGroup, pControlIDToEvaluate)
      {
      }
      public EmailAddressValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
            string pErrorMessage, string pSummaryErrorMessage, string pGroup, string pControlIDToEvaluate) :
         base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pGroup, pControlIDToEvaluate)
      {
      }
      public EmailAddressValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
            string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
             string pGroup, Control pControlToEvaluate) :
         base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup, pControlToEvaluate)
      {
      }

      public EmailAddressValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
            string pErrorMessage, string pSummaryErrorMessage, string pGroup, string pControlIDToEvaluate, bool pIgnoreBlankText) :
         base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pGroup, pControlIDToEvaluate)
      {
         // Runs after the base constructor has bound the control to evaluate.
         IgnoreBlankText = pIgnoreBlankText;
      }
      public EmailAddressValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
            string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
             string pGroup, Control pControlToEvaluate, bool pIgnoreBlankText) :
         base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup, pControlToEvaluate)
      {
         IgnoreBlankText = pIgnoreBlankText;
      }


      #region Condition Properties

      /// <summary>
      /// When true, the validator will not evaluate ConditionToEvaluate when it is blank.
      /// </summary>
      [Description("Determines how the condition operates when the text is blank. When true, the condition cannot evaluate. When false, the condition evaluates as 'failed'."),
      DefaultValue(true),
      Category("Condition"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)
      ]
      public virtual bool IgnoreBlankText
      {
         get { return fIgnoreBlankText; }
         set { fIgnoreBlankText = value; }
      }

      /// <summary>
      /// When true, the control can contain more then one email address, separated with the semi-colon (;). They also can be separated with a semi-colon and
      /// a space.
      /// </summary>
      [Description("Determines if the user can enter multiple email addresses, separated by the delimiter character defined in DelimiterCharacter and optionally followed by a space, when DelimiterAllowsSpaces is true."),
      DefaultValue(false),
      Category("Condition"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 150)
      ]
      public virtual bool MultipleAddressesAllowed
      {
         get { return fMultipleAddressesAllowed; }
         set { fMultipleAddressesAllowed = value; }
      }


      /// <summary>
      /// Maintains the delimiter between email addresses when MultipleAddressesAllowed is true.
      /// </summary>
      [Description("When using MultipleAddressesAllowed, this is the delimiter between the addresses. It allows a single character, including a space."),
      DefaultValue( ";" ),
      Category("Condition"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 160)
      ]
      public virtual string DelimiterCharacter
      {
         get { return fDelimiterCharacter; }
         set 
         {
            // Accepts exactly one character: ";" or " " pass, while "" or "; " throw
            // ArgumentException. A null value fails on the Length read with a
            // NullReferenceException before anything is stored.
            if (value.Length == 0 || value.Length > 1)
               throw new ArgumentException("DelimiterCharacter property must be assigned to a single character.");

            fDelimiterCharacter = value; 
         }
      }

      
      /// <summary>
      /// When MultipleAddressesAllowed is true, when true, spaces after the delimiter character are optional.
      /// </summary>
      [Description("When using MultipleAddressesAllowed, if the user can type one or more spaces after the delimiter, set this to true."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 170),
      DefaultValue(false),
      Category("Condition")
      ]
      public virtual bool DelimiterAllowsSpaces 
      {
         get {return fDelimiterAllowsSpaces;}
         set { fDelimiterAllowsSpaces=value;}
      }

      /// <summary>
      /// Normally, after the email address is found and extra text is entered, the
      /// validator returns false. This is due to the input mask setting focus to the
      /// end of a full address. This option, when true, allows additional characters
      /// after a full email address.
      /// </summary>
      [DefaultValue(false),
      Description("Normally the email address will only allow one complete address. When this is true, it allows additional characters after a full email address is added."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 200),
      Category("Condition")
      ]
      public virtual bool AllowExtraText
      {
         get { return fAllowExtraText; }
         set { fAllowExtraText = value; }
      }
      #endregion
      #region protected methods

      protected override BaseValidatorAction CreateAction()
      {
         // Supplies the action whose Condition both TransferProperties and ClearGlobalStorageCache
         // cast to EmailAddressCondition.
         return new EmailAddressValidatorAction(this);
      }
      protected override bool CanSetValidationAction
      {
         get
         {
            // Fixed at false for this validator, whatever its settings.
            return false;
         }
      }
      protected override void TransferProperties()
      {
         // The base transfer runs first, so the control connection and label are in place before
         // the email rules are copied.
         base.TransferProperties();
         // Relies on the action built by CreateAction having an EmailAddressCondition. Any other
         // condition type makes this cast throw InvalidCastException.
         EmailAddressCondition Condition = (EmailAddressCondition)fValidatorAction.Condition;
         Condition.IgnoreBlankText = IgnoreBlankText;
         // A delegate is a reference, so the condition calls the same method the page hooked up,
         // or gets null if none was.
         Condition.OnEmailAddressValidate = OnEmailAddressValidate;
         Condition.AllowExtraText = AllowExtraText;
         Condition.MultipleAddressesAllowed = MultipleAddressesAllowed;
         // The value has already been checked to be one character by the setter.
         Condition.DelimiterCharacter = DelimiterCharacter;
         Condition.DelimiterAllowsSpaces = DelimiterAllowsSpaces;
      }
      #endregion
      #region Public Methods
      public virtual void ClearGlobalStorageCache()
      {
         // Reads fValidatorAction directly, so the action must already exist when this is called.
         EmailAddressCondition Condition = (EmailAddressCondition)fValidatorAction.Condition;
         // Pushes the current setting before clearing. The clear then runs with this validator's
         // value even if TransferProperties has not run since the value changed.
         Condition.MultipleAddressesAllowed = MultipleAddressesAllowed;
         Condition.ClearGlobalStorageCache();
      }
      #endregion
   }
}
