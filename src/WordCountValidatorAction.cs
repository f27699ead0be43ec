using System;
using System.Web;
using System.Web.UI;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace GarlaNia.DES
{
   /// <summary>
   /// Determines if a string has the right number of words in it.
   /// </summary>
   public class WordCountValidatorAction : BaseTextLengthValidatorAction
   {
      /// <summary>
      /// Default constructor
      /// </summary>
      public WordCountValidatorAction()
         : base()
      {
      }
      /// <summary>
      /// Constructor to use when Condition will later be assigned a new instance.
      /// </summary>
      /// <param name="pOwner"></param>
      public WordCountValidatorAction( System.Web.UI.Control pOwner )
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
      public WordCountValidatorAction( Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage )
         : base( pOwner, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage )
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
      public WordCountValidatorAction( Control pOwner,
         BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
         string pErrorMessage, string pSummaryErrorMessage,
         string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
         string pGroup )
         : base( pOwner, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
            pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup )
      {
      }


      /// <summary>
      /// Creates a new instance of the Condition class that goes with this ValidatorAction
      /// </summary>
      protected override BaseCondition CreateCondition()
      {
         // Must return a BaseTextLengthCondition, since the base action casts Condition to that
         // type.
         return new WordCountCondition();
      }

   }
}
