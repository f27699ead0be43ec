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
   /// Counts the number of selections in a ListControl. Handles the basic requirement
   /// of a Minimum, Maximum, CountTrue and custom logic to return true/false.
   /// </summary>
   public class CountSelectionsValidatorAction : BaseOneFldValidatorAction
   {
      /// <summary>
      /// Default constructor
      /// </summary>
      public CountSelectionsValidatorAction()
         : base()
      {
      }
      /// <summary>
      /// Constructor to use when Condition will later be assigned a new instance.
      /// </summary>
      /// <param name="pOwner"></param>
      public CountSelectionsValidatorAction( System.Web.UI.Control pOwner )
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
      public CountSelectionsValidatorAction( Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage )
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
      public CountSelectionsValidatorAction( Control pOwner,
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
            // The condition is fixed to CountSelectionsCondition so the cast in
            // ReplaceMessageTokens always holds.
            return false;
         }
      }



      /// <summary>
      /// returns "DES_CntSelReplToken"
      /// </summary>
      public override string TokenReplacementFunctionName
      {
         get
         {
            // Client-side name for the function that fills {COUNT} for selections in the browser.
            return "DES_CntSelReplToken";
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

         // Throws InvalidCastException if Condition is anything but a CountSelectionsCondition.
         CountSelectionsCondition lcCondition = (CountSelectionsCondition)Condition;
         pMsg = ReplaceMessageToken(pMsg, "{MINIMUM}", lcCondition.Minimum.ToString(),
            TokenType.Property, pMessageType);
         pMsg = ReplaceMessageToken(pMsg, "{MAXIMUM}", lcCondition.Maximum.ToString(),
            TokenType.Property, pMessageType);

         if (pApplyAllTokens)
         {
            // The singular/plural form comes before plain {COUNT} so the longer token is matched
            // first. For example, fCount 1 with "{COUNT:item:items}" gives "item".
            pMsg = BaseValidatorAction.ReplaceSingularPluralToken(pMsg,lcCondition.fCount,"COUNT");
            pMsg = ReplaceMessageToken(pMsg, "{COUNT}", lcCondition.fCount.ToString(),
               TokenType.Runtime, pMessageType);
         }
         else
            pMsg = ReplaceMessageToken(pMsg, "{COUNT}", "{COUNT}", TokenType.Runtime, pMessageType);

         return pMsg;
      }
      /// <summary>
      /// Adds information about tokens supported.
      /// </summary>
      /// <param name="pTokens">The list of tokens to add to</param>
      public override void DescribeTokens( NameValueCollection pTokens )
      {
         base.DescribeTokens( pTokens );

         pTokens.Add("{COUNT}", "Number of items selected.");
         pTokens.Add("{COUNT:singular:plural}", "Show text at 'singular' when the number of items selected equals 1. Otherwise show text at 'plural'.");
         pTokens.Add("{MINIMUM}", "The value of the Minimum property." );
         pTokens.Add("{MAXIMUM}", "The value of the Maximum property." );
      }
      /// <summary>
      /// Creates a new instance of the Condition class that goes with this ValidatorAction
      /// </summary>
      protected override BaseCondition CreateCondition()
      {
         return new CountSelectionsCondition();
      }

      /// <summary>
      /// notifies the page to load the validation scripts
      /// </summary>
      /// <param name="pPage"></param>
      public override void DefineJavaScript(DESPage pPage)
      {
         base.DefineJavaScript(pPage);
         // Registered after the base scripts because the selection-count token function lives in
         // this file.
         pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Validation3);
      }
   }
}
