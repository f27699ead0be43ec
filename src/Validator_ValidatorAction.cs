using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

#pragma warning disable 1591

namespace GarlaNia.DES
{
   //
   // Represents the options, behavior and display settings of the default condition
   //
   public class ValidatorAction : BaseValidatorAction
   {
      public ValidatorAction() : base()
      {
      }
      public ValidatorAction(Control pOwner) : base(pOwner)
      {
      }
      public ValidatorAction(BaseCondition pCondition) : base(pCondition)
      {
      }
      public ValidatorAction(Control pOwner, BaseCondition pCondition) : base(pOwner, pCondition)
      {
      }
      
      public ValidatorAction(Control pOwner, BaseCondition pCondition, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage) : base(pOwner, pCondition, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage)
      {
      }
      
      public ValidatorAction(Control pOwner, BaseCondition pCondition, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup) : base(pOwner, pCondition, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup)
      {
      }
   }

   //
   // For Condition that supports one field to evaluate
   //
   public class BaseOneFldValidatorAction : ValidatorAction
   {
      /// <summary>
      /// Stays null until Label is first read, so TransferLabelToOtherFields adds nothing for a
      /// label that was never used.
      /// </summary>
      protected LabelText fLabel = null;

      public BaseOneFldValidatorAction(): base()
      {
      }
      public BaseOneFldValidatorAction(Control pOwner) : base(pOwner)
      {
      }
      public BaseOneFldValidatorAction(BaseCondition pCondition) : base(pCondition)
      {
      }
      public BaseOneFldValidatorAction(Control pOwner, BaseCondition pCondition) : base(pOwner, pCondition)
      {
      }

      public BaseOneFldValidatorAction(Control pOwner, BaseCondition pCondition, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage) : base(pOwner, pCondition, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage)
      {
      }
      
      public BaseOneFldValidatorAction(Control pOwner, BaseCondition pCondition, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup) : base(pOwner, pCondition, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup)
      {
      }

      //
      // BaseValidator is overridden, but since we should handle the OneField Token on this action,
      // make sure BaseValidator doesn't handle it.
      //
      public override string TokenReplacementFunctionName
      {
         // Overridden so this action's client-side replacement function handles the one-field
         // tokens instead of the one named by the base class.
         get
         {
            return "DES_OneFldReplToken";
         }
      }

      [Category("Appearance")]
      [Description("Provides text for the {LABEL} token which can appear in the ErrorMessage and SummaryErrorMessage properties.")]
      [NotifyParentProperty(true)]
      [TypeConverter(typeof(ExpandableObjectConverter))]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
      public virtual LabelText Label
      {
         get
         {
            // Created lazily against the current Owner, so the owner should be assigned before
            // Label is first read.
            if (fLabel == null)
               fLabel = new LabelText(Owner);
            return fLabel;
         }
      }

      protected override void PrepareBody()
      {
         base.PrepareBody();
      }

      //
      // Takes the error message and replaces message tokens like {LABEL}, {INDEX} and others with
      // their actual values.
      //
      //   pMsg: contains a string with the message tokens.  Leave as "" for no message.
      //
      //   pApplyAllTokens: true is for performing a server-side evaluation and error message creation.
      //                   For this mode, all message tokens are applied.
      //                   false is for performing a client-side evaluation and error message creation.
      //                   For this mode, only the message tokens that do not set a RUNTIME token value
      //                   are applied.  Other tokens are changed to run time tokens.
      // 
      public override string ReplaceMessageTokens(string pMsg, bool pApplyAllTokens, MessageType pMessageType)
      {
         // Base tokens are replaced first, so {LABEL} and {TEXTVALUE} are applied to the text the
         // base already produced.
         pMsg = base.ReplaceMessageTokens(pMsg, pApplyAllTokens, pMessageType);
         pMsg = ReplaceMessageToken(pMsg, "{LABEL}", Label.GetText(), TokenType.Label, pMessageType);
         // set token for Runtime mode
         if (pApplyAllTokens && Condition is BaseOneFieldCondition)
         {
            // Only conditions deriving from BaseOneFieldCondition can supply the field's text, and
            // only in server-side mode, where the real value is substituted at once.
            string sText = ((BaseOneFieldCondition)Condition).GetControlTextValue();
            // Returns early so the runtime placeholder below is not applied again to the finished
            // server-side message.
            return ReplaceMessageToken(pMsg, "{TEXTVALUE}", sText, TokenType.Runtime, pMessageType);
         } 
         // For client-side messages, or when the condition is not a one-field condition,
         // {TEXTVALUE} is kept as a runtime token for evaluation in the browser.
         pMsg = ReplaceMessageToken(pMsg, "{TEXTVALUE}", "{TEXTVALUE}", TokenType.Runtime, pMessageType);

         return pMsg;
      }
      public override void DescribeTokens(NameValueCollection pTokens)
      {
         base.DescribeTokens(pTokens);
         // Uses Add, so a key the base already described would be stored twice under the same name
         // rather than replaced.
         pTokens.Add("{TEXTVALUE}", "The current textual value of the ControlIDToEvaluate field.");
         pTokens.Add("{LABEL}", "The text determined by the Label property.");
      }

      // For when LabelAssociation is none - transfers the LabelText to the HighlightFields
      protected override void TransferLabelToOtherFields(ControlConnectionCollection pHiliteFields)
      {
         base.TransferLabelToOtherFields(pHiliteFields);
         // Nothing is added when no label object was ever created.
         if (fLabel != null)
            ((ArrayList)pHiliteFields).Add(fLabel.LabelControlConnection);
      }

  } // BaseOneFldValidatorAction

  //
  // Represents the EmailAddressCondition default condition and the setting in the action
  //
  public class EmailAddressValidatorAction : BaseOneFldValidatorAction
  {

    public EmailAddressValidatorAction(): base()
    {
    }
    public EmailAddressValidatorAction(Control pOwner) : base(pOwner)
    {
    }
    /// <summary>
    /// Passes a null condition to the base, leaving the condition to come from CreateCondition.
    /// </summary>
    public EmailAddressValidatorAction(Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage) : base(pOwner, (BaseCondition)null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage)
    {
    }
    
    public EmailAddressValidatorAction(Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup) : base(pOwner, (BaseCondition)null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup)
    {
    }

      //
      // Returns true if the Condition property can be set to a different object
      // More specifically - overridding classes should allow ValidatorAction.Condition to change.
      //
      public override bool CanSetCondition
      { 
         // False keeps the e-mail condition fixed to this action.
         get { return false; }
      }

      protected override BaseCondition CreateCondition() 
      {
         return new EmailAddressCondition();
      }

  } // EmailAddressValidatorAction
}
