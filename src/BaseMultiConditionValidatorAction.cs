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
   /// Abstract class. Used by all validator actions that work with
   /// conditions that your own CreateConditions() method. Introduces a group of 
   /// 4 label properties, Label, etc.
   /// </summary>
   public abstract class BaseMultiConditionValidatorAction : BaseValidatorAction
   {
      /// <summary>
      /// for Label
      /// </summary>
      protected LabelText fLabel;
      /// <summary>
      /// for Label2
      /// </summary>
      protected LabelText fLabel2;
      /// <summary>
      /// for Label3
      /// </summary>
      protected LabelText fLabel3;
      /// <summary>
      /// for Label4
      /// </summary>
      protected LabelText fLabel4;


      /// <summary>
      /// Default constructor
      /// </summary>
      public BaseMultiConditionValidatorAction()
         : base()
      {
      }
      /// <summary>
      /// Constructor to use when Condition will later be assigned a new instance.
      /// </summary>
      /// <param name="pOwner"></param>
      public BaseMultiConditionValidatorAction( System.Web.UI.Control pOwner )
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
      public BaseMultiConditionValidatorAction( Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage )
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
      public BaseMultiConditionValidatorAction( Control pOwner,
         BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
         string pErrorMessage, string pSummaryErrorMessage,
         string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
         string pGroup )
         : base( pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
            pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup )
      {
      }

      /// <summary>
      /// Provides text for the {LABEL} token which can appear in the ErrorMessage and SummaryErrorMessage properties.
      /// </summary>
      [Category( "Appearance" )]
      [Description( "Provides text for the {LABEL} token which can appear in the ErrorMessage and SummaryErrorMessage properties." )]
      [NotifyParentProperty( true )]
      [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
      [TypeConverter(typeof(LabelTextTypeConverter))]
      public virtual  LabelText Label
      {
         get
         {
            // Created lazily on first read so the getter never returns null; there is no setter,
            // so the designer fills the content in place.
            if (fLabel == null)
               fLabel = new LabelText(Owner);
         return fLabel;
         }
      }


      /// <summary>
      /// Provides text for the {LABEL2} token which can appear in the ErrorMessage and SummaryErrorMessage properties.
      /// </summary>
      [Category( "Appearance" )]
      [Description( "Provides text for the {LABEL2} token which can appear in the ErrorMessage and SummaryErrorMessage properties." )]
      [NotifyParentProperty( true )]
      [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
      [TypeConverter(typeof(LabelTextTypeConverter))]
      public virtual  LabelText Label2
      {
         get
         {
            // Created lazily on first read, like Label.
            if (fLabel2 == null)
               fLabel2 = new LabelText(Owner);
         return fLabel2;
         }
      }

      /// <summary>
      /// Provides text for the {LABEL3} token which can appear in the ErrorMessage and SummaryErrorMessage properties.
      /// </summary>
      [Category( "Appearance" )]
      [Description( "Provides text for the {LABEL3} token which can appear in the ErrorMessage and SummaryErrorMessage properties." )]
      [NotifyParentProperty( true )]
      [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
      [TypeConverter(typeof(LabelTextTypeConverter))]
      public virtual  LabelText Label3
      {
         get
         {
            // Created lazily on first read, like Label.
            if (fLabel3 == null)
               fLabel3 = new LabelText(Owner);
         return fLabel3;
         }
      }

      /// <summary>
      /// Provides text for the {LABEL4} token which can appear in the ErrorMessage and SummaryErrorMessage properties.
      /// </summary>
      [Category( "Appearance" )]
      [Description( "Provides text for the {LABEL4} token which can appear in the ErrorMessage and SummaryErrorMessage properties." )]
      [NotifyParentProperty( true )]
      [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
      [TypeConverter(typeof(LabelTextTypeConverter))]
      public virtual  LabelText Label4
      {
         get
         {
            // Created lazily on first read, like Label.
            if (fLabel4 == null)
               fLabel4 = new LabelText(Owner);
         return fLabel4;
         }
      }

      /// <summary>
      /// Determines when the error message is reported. 
      /// This masks the original in the base class making it Browsable and Visible.
      /// </summary>
      [Browsable(true),
      EditorBrowsable(EditorBrowsableState.Always),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
      public override ReportErrorsAfter ReportErrorsAfter
      {
         get
         {
            // Overridden only to change designer visibility and serialization; the value is still
            // stored by the base class.
            return base.ReportErrorsAfter;
         }
         set
         {
            base.ReportErrorsAfter = value;
         }
      }

      /// <summary>
      /// returns true
      /// </summary>
      protected override bool UsesReportErrorsAfter {
         get
         {
            // Several conditions can involve several fields, so reporting time always applies
            // here, unlike the two-field case that depends on a second control.
            return true;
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
      public override string ReplaceMessageTokens(string pMsg, bool pApplyAllTokens, MessageType pMessageType)
      {
         pMsg = base.ReplaceMessageTokens(pMsg, pApplyAllTokens, pMessageType);

         // All four labels are read here, which creates any that were never set; unset labels then
         // give whatever GetText returns for an empty LabelText.
         pMsg = ReplaceMessageToken(pMsg, "{LABEL}", Label.GetText(), TokenType.Label,pMessageType);
         pMsg = ReplaceMessageToken(pMsg, "{LABEL2}", Label2.GetText(), TokenType.Label,pMessageType);
         pMsg = ReplaceMessageToken(pMsg, "{LABEL3}", Label3.GetText(), TokenType.Label, pMessageType);
         pMsg = ReplaceMessageToken(pMsg, "{LABEL4}", Label4.GetText(), TokenType.Label,pMessageType);

         return pMsg;
      }

      /// <summary>
      /// Adds information about tokens supported.
      /// </summary>
      /// <param name="pTokens">The list of tokens to add to</param>
      public override void DescribeTokens(NameValueCollection pTokens)
      {
         base.DescribeTokens(pTokens);
         pTokens.Add("{LABEL}", "The text determined by the Label property.");
         pTokens.Add("{LABEL2}", "The text determined by the Label2 property.");
         pTokens.Add("{LABEL3}", "The text determined by the Label3 property.");
         pTokens.Add("{LABEL4}", "The text determined by the Label4 property.");
      }
      /// <summary>
      /// Only labels that were created are added, so unused Label2 to Label4 add no empty
      /// connections.
      /// </summary>
      protected override void TransferLabelToOtherFields(ControlConnectionCollection pHiliteFields)
      {
         base.TransferLabelToOtherFields(pHiliteFields);

         // Reads the fields and not the properties to avoid creating labels here.
         if (fLabel != null)
            pHiliteFields.Add(fLabel.LabelControlConnection);
         if (fLabel2 != null)
            pHiliteFields.Add(fLabel2.LabelControlConnection);
         if (fLabel3 != null)
            pHiliteFields.Add(fLabel3.LabelControlConnection);
         if (fLabel4 != null)
            pHiliteFields.Add(fLabel4.LabelControlConnection);
      }


   }
}
