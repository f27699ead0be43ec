using System;
using System.Web;
using System.Web.UI;
using System.ComponentModel.Design;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace GarlaNia.DES
{
   /// <summary>
   /// Abstract class. Used by all validator actions that count exteds that 
   /// count items, words or characters.
   /// </summary>
   public abstract class BaseTextLengthValidatorAction : BaseTwoFldValidatorAction
   {
      /// <summary>
      /// Default constructor
      /// </summary>
      public BaseTextLengthValidatorAction()
         : base()
      {
      }
      /// <summary>
      /// Constructor to use when Condition will later be assigned a new instance.
      /// </summary>
      /// <param name="pOwner"></param>
      public BaseTextLengthValidatorAction( System.Web.UI.Control pOwner )
         : base( pOwner )
      {
      }
      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pOwner">The control that owns this action.</param>
      /// <param name="pEnabler">An instance of a class based on the BaseCondition class which controls when the Action is applied.</param>
      /// <param name="pErrorFormatter">An instance of the class form DES.ErrorFormatters that will be applied when the condition returns false.</param>
      /// <param name="pErrorMessage">An error message to use for the ErrorMessage property.</param>
      /// <param name="pSummaryErrorMessage">An error message to use for the SummaryErrorMessage property.</param>
      public BaseTextLengthValidatorAction( Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage )
         : base( pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage )
      {
      }
      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pOwner">The control that owns this action.</param>
      /// <param name="pEnabler">An instance of a class based on the BaseCondition class which controls when the Action is applied.</param>
      /// <param name="pErrorFormatter">An instance of the class form DES.ErrorFormatters that will be applied when the condition returns false.</param>
      /// <param name="pErrorMessage">An error message to use for the ErrorMessage property.</param>
      /// <param name="pSummaryErrorMessage">An error message to use for the SummaryErrorMessage property.</param>
      /// <param name="pErrorMessageLookupID">A unique ID used to lookup the idea error message from the resource file.</param>
      /// <param name="pSummaryErrorMessageLookupID">A unique ID used to lookup the error summary message from the resource file.</param>
      public BaseTextLengthValidatorAction( Control pOwner,
         BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
         string pErrorMessage, string pSummaryErrorMessage,
         string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
         string pGroup )
         : base( pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
            pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup )
      {
      }


      /// <summary>
      /// returns false. the user cannot modify the Condition property.
      /// </summary>
      [Browsable( false ),
     EditorBrowsable(EditorBrowsableState.Never)]
      public override bool CanSetCondition
      {
         get
         {
            // Subclasses pick their counting condition in CreateCondition; letting users replace
            // it would break the BaseTextLengthCondition cast below.
            return false;
         }
      }


      /// <summary>
      /// returns "DES_TxtLenReplToken"
      /// </summary>
      public override string TokenReplacementFunctionName
      {
         get
         {
            // Client-side name for the function that fills {COUNT} and {EXCEEDS} in the browser.
            return "DES_TxtLenReplToken";
         }
      }


      /// <summary>
      /// Overrideable method called from ReplaceMessageTokens()
      /// to perform any last minute replacements.
      /// </summary>
      /// <param name="pMsg">The message to check tokens against</param>
      /// <param name="pApplyAllTokens">True to apply results, false to return the token times as placeholders to finalize always when the condition returns false.</param>
      /// <param name="pMessageType">The message type being worked on. Possible values are "ErrorMessage", "SummaryErrorMessage"</param>
      /// <returns>The message with the tokens replaced.</returns>
      public override string ReplaceMessageTokens( string pMsg, bool pApplyAllTokens, MessageType pMessageType)
      {
         pMsg = base.ReplaceMessageTokens(pMsg, pApplyAllTokens, pMessageType);

         // Every subclass must create a BaseTextLengthCondition, otherwise this cast throws.
         BaseTextLengthCondition lcCondition = (BaseTextLengthCondition)Condition;

         pMsg = ReplaceMessageToken(pMsg, "{MINIMUM}", lcCondition.Minimum.ToString(),
            TokenType.Property, pMessageType);
         pMsg = ReplaceMessageToken(pMsg, "{MAXIMUM}", lcCondition.Maximum.ToString(), 
            TokenType.Property, pMessageType);
         
         if (pApplyAllTokens)
         {
            // The singular/plural forms are replaced before the bare tokens, so {COUNT:item:items}
            // is resolved first and is not broken by the plain {COUNT} replacement. For example, a
            // count of 1 picks "item" and 3 picks "items".
            pMsg = BaseValidatorAction.ReplaceSingularPluralToken(pMsg, lcCondition.fElementCount,"COUNT");
            pMsg = BaseValidatorAction.ReplaceSingularPluralToken(pMsg, lcCondition.fExceedLimitBy, "EXCEEDS");

            pMsg = ReplaceMessageToken(pMsg, "{COUNT}", lcCondition.fElementCount.ToString(),
               TokenType.Runtime, pMessageType);
            pMsg = ReplaceMessageToken(pMsg, "{EXCEEDS}", lcCondition.fExceedLimitBy.ToString(),
               TokenType.Runtime, pMessageType);
         }
         else
         {
            // Without pApplyAllTokens the counts are not final, so the tokens are left as
            // themselves for a later pass.
            pMsg = ReplaceMessageToken(pMsg, "{COUNT}", "{COUNT}", TokenType.Runtime, pMessageType);
            pMsg = ReplaceMessageToken(pMsg, "{EXCEEDS}", "{EXCEEDS}", TokenType.Runtime, pMessageType);
         }

         return pMsg;
      }

      /// <summary>
      /// Adds information about tokens supported.
      /// </summary>
      /// <param name="pTokens">The list of tokens to add to</param>
      public override void DescribeTokens( NameValueCollection pTokens )
      {
         base.DescribeTokens(pTokens);
         // The wording ("words", "characters" and so on) comes from the condition, so one base
         // class describes every counting subclass.
         string lcCountsWhat =
            ((BaseTextLengthCondition)Condition).DescribeEvaluationTerm(true);

         pTokens.Add("{COUNT}", "The number of " + lcCountsWhat);
         pTokens.Add("{COUNT:singular:plural}", "Show text at 'singular' when the number of "
            + lcCountsWhat + " equals 1. Otherwise show text at 'plural'.");
         pTokens.Add("{EXCEEDS}", "How much the number of " + lcCountsWhat + " exceeds the min or max.");
         pTokens.Add("{EXCEEDS:singular:plural}", "Show text at 'singular' when it exceeds by 1. Otherwise show text at 'plural'.");
         pTokens.Add("{MINIMUM}", "The value of the Minimum property.");
         pTokens.Add("{MAXIMUM}", "The value of the Maximum property.");

      }
   }
}
