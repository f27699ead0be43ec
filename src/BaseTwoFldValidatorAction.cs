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
   /// Base class. Used by all validator actions that work with
   /// two fields: one described by their one field cousins, the other described in their Condition, or as its
   /// own field if the Condition is not two field. Introduces the SecondLabel property.
   /// </summary>
   public class BaseTwoFldValidatorAction : BaseOneFldValidatorAction
   {
      // for the SecondLabel property
      protected LabelText fSecondLabel;

      /// <summary>
      /// Default constructor
      /// </summary>
      public BaseTwoFldValidatorAction()
         : base()
      {
      }
      /// <summary>
      /// Constructor to use when Condition will later be assigned a new instance.
      /// </summary>
      /// <param name="pOwner"></param>
      public BaseTwoFldValidatorAction( System.Web.UI.Control pOwner )
         : base( pOwner )
      {
      }
      /// <summary>
      /// constructor to use when Condition has been created already
      /// </summary>
      public BaseTwoFldValidatorAction( BaseCondition pCondition )
         : base( pCondition )
      {
      }
      /// <summary>
      /// constructor to use when Condition has been created already
      /// </summary>
      public BaseTwoFldValidatorAction( System.Web.UI.Control pOwner, BaseCondition pCondition )
         : base( pOwner, pCondition )
      {
      }
      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pOwner">The control that owns this action.</param>
      /// <param name="pCondition">An instance of the child Condition class used for this Action.</param>
      /// <param name="pEnabler">An instance of a class based on the BaseCondition class which controls when the Action is applied.</param>
      /// <param name="pErrorFormatter">An instance of the class form DES.ErrorFormatters that will be applied when the condition returns false.</param>
      /// <param name="pErrorMessage">An error message to use for the ErrorMessage property.</param>
      /// <param name="pSummaryErrorMessage">An error message to use for the SummaryErrorMessage property.</param>
      public BaseTwoFldValidatorAction( Control pOwner, BaseCondition pCondition, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage )
         : base( pOwner, pCondition, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage )
      {
      }
      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pOwner">The control that owns this action.</param>
      /// <param name="pCondition">An instance of the child Condition class used for this Action.</param>
      /// <param name="pEnabler">An instance of a class based on the BaseCondition class which controls when the Action is applied.</param>
      /// <param name="pErrorFormatter">An instance of the class form DES.ErrorFormatters that will be applied when the condition returns false.</param>
      /// <param name="pErrorMessage">An error message to use for the ErrorMessage property.</param>
      /// <param name="pSummaryErrorMessage">An error message to use for the SummaryErrorMessage property.</param>
      /// <param name="pErrorMessageLookupID">A unique ID used to lookup the idea error message from the resource file.</param>
      /// <param name="pSummaryErrorMessageLookupID">A unique ID used to lookup the error summary message from the resource file.</param>
      public BaseTwoFldValidatorAction( Control pOwner, BaseCondition pCondition, BaseCondition pEnabler, 
         BaseErrorFormatter pErrorFormatter, 
         string pErrorMessage, string pSummaryErrorMessage, 
         string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, 
         string pGroup )
         : base( pOwner, pCondition, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, 
            pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup )
      {
      }

      /// <summary>
      /// returns "DES_TwoFldReplToken"
      /// </summary>
      public override string TokenReplacementFunctionName
      {
         // The client script calls the function by this name to fill in runtime tokens, so it must
         // match a function in the loaded scripts.
         get
         {
            return "DES_TwoFldReplToken";
         }
      }

      /// <summary>
      /// Provides text for the {LABEL2} token which can appear in the ErrorMessage and SummaryErrorMessage properties.
      /// </summary>
      [Category( "Appearance" )]
      [Description( "Provides text for the {LABEL2} token which can appear in the ErrorMessage and SummaryErrorMessage properties." )]
      [NotifyParentProperty( true )]
      [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
      [TypeConverter( typeof( ExpandableObjectConverter ) )]
      public virtual  LabelText SecondLabel
      {
         get
         {
            // Created lazily so designer and markup can set its subproperties without assigning a
            // LabelText first; the getter never returns null.
            if (fSecondLabel == null)
               fSecondLabel = new LabelText(Owner);
         return fSecondLabel;
         }
         // Assigning null is allowed; the next read then creates a fresh LabelText bound to Owner.
         set { fSecondLabel = value; }
      }


      /// <summary>
      /// return true when the condition is really TwoFieldConditions and 
      /// SecondControlIDToEvaluate is assigned.
      /// </summary>
      protected override bool UsesReportErrorsAfter {
         get
         {
            // Only a real two-field setup can change when errors are reported; a one-field
            // condition, or a two-field one with no SecondControlIDToEvaluate, gets false.
            return (Condition is BaseTwoFieldCondition &&
               ((BaseTwoFieldCondition)Condition).SecondControlIDToEvaluate != null);
         }
      }

      protected override void PrepareBody()
      {
         base.PrepareBody();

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
         // Base tokens are replaced first, so {LABEL2} and {TEXTVALUE2} are handled on the text
         // the base has already processed.
         pMsg = base.ReplaceMessageTokens(pMsg, pApplyAllTokens, pMessageType);

         pMsg = ReplaceMessageToken(pMsg, "{LABEL2}", SecondLabel.GetText(), 
            TokenType.Label, pMessageType);

         // {TEXTVALUE2} holds a live value only when all tokens are applied and the condition
         // really has a second control; otherwise the token is put back as itself so a later pass
         // can fill it in.
         if (pApplyAllTokens &&
            (Condition is BaseTwoFieldCondition) )
         {
            string lcValue = ((BaseTwoFieldCondition)Condition).GetSecondControlTextValue();

            // Returns at once with the second control's text; the else branch falls through to the
            // shared return.
            return ReplaceMessageToken(pMsg, "{TEXTVALUE2}", lcValue, TokenType.Runtime, pMessageType);
         }
         else
            pMsg = ReplaceMessageToken(pMsg, "{TEXTVALUE2}", "{TEXTVALUE2}", TokenType.Runtime, pMessageType);
         return pMsg;
      }

      /// <summary>
      /// Adds information about tokens supported.
      /// </summary>
      /// <param name="pTokens">The list of tokens to add to</param>
      public override void DescribeTokens( NameValueCollection pTokens )
      {
         base.DescribeTokens(pTokens);
         // NameValueCollection.Add appends, so a token a base class already described would gain a
         // second value instead of being replaced.
         pTokens.Add("{TEXTVALUE2}", "The current textual value of the SecondControlIDToEvaluate field.");
         pTokens.Add("{LABEL2}", "The text determined by the SecondLabel property.");
      }
   
      protected override void TransferLabelToOtherFields(ControlConnectionCollection pHiliteFields)
      {
         base.TransferLabelToOtherFields(pHiliteFields);

         // Only a label that was ever read or set is added; reading SecondLabel here would create
         // an empty one just to add its connection.
         if (fSecondLabel != null)
            pHiliteFields.Add(fSecondLabel.LabelControlConnection);
      }



   }
}
