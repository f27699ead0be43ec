using System;
using System.Web;
using System.Web.UI;
using System.ComponentModel.Design;
using System.Collections.Specialized;
using System.Windows.Forms.Design;

namespace GarlaNia.DES
{
   /// <summary>
   /// Used by validator actions whose Condition calculates the difference
   /// between two values. Introduces the {DIFFERENCEVALUE} and {DIFFRESULT} tokens.
   /// </summary>
   public class BaseDifferenceValidatorAction : BaseTwoFldValidatorAction
   {

      /// <summary>
      /// Default constructor
      /// </summary>
      public BaseDifferenceValidatorAction()
         : base()
      {
      }
      /// <summary>
      /// Constructor to use when Condition will later be assigned a new instance.
      /// </summary>
      /// <param name="pOwner"></param>
      public BaseDifferenceValidatorAction( System.Web.UI.Control pOwner )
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
      public BaseDifferenceValidatorAction( Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage )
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
      public BaseDifferenceValidatorAction( Control pOwner,
         BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
         string pErrorMessage, string pSummaryErrorMessage,
         string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
         string pGroup )
         : base( pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
            pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup )
      {
      }


      /// <summary>
      /// returns "DES_DiffReplToken"
      /// </summary>
      public override string TokenReplacementFunctionName
      {
         get
         {
            // The client script looks up this function name to fill {DIFFRESULT} on the browser.
            return "DES_DiffReplToken";
         }
      }


      /// <summary>
      /// notifies the page to load the validation scripts
      /// </summary>
      /// <param name="pPage"></param>
      public override void DefineJavaScript(DESPage pPage)
      {
         base.DefineJavaScript(pPage);
         // Registered after the base scripts because the difference token function lives in this
         // script file.
         pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Validation3);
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


         // Assumes Condition is a BaseDifferenceCondition; any other condition type makes this
         // cast throw InvalidCastException.
         pMsg = ReplaceMessageToken(pMsg, "{DIFFERENCEVALUE}", ((BaseDifferenceCondition)this.Condition).DifferenceValue.ToString(),
            TokenType.Property, pMessageType);
         // {DIFFRESULT} is only known after evaluation, so without pApplyAllTokens the token stays
         // in place for the client to replace.
         if (pApplyAllTokens)
            pMsg = ReplaceMessageToken(pMsg, "{DIFFRESULT}", ((BaseDifferenceCondition)this.Condition).fDiffResult.ToString(),
               TokenType.Runtime, pMessageType);
         else
            pMsg = ReplaceMessageToken(pMsg, "{DIFFRESULT}", "{DIFFRESULT}", TokenType.Runtime, pMessageType);


         return pMsg;
      }

      /// <summary>
      /// Adds information about tokens supported.
      /// </summary>
      /// <param name="pTokens">The list of tokens to add to</param>
      public override void DescribeTokens( NameValueCollection pTokens )
      {
         base.DescribeTokens(pTokens);
         pTokens.Add("{DIFFERENCEVALUE}", "The value from the DifferenceValue property.");
         pTokens.Add("{DIFFRESULT}", "The calculated result of the difference.");

      }
   }
}
