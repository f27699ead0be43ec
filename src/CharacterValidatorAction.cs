using System;
using System.Web;
using System.Web.UI;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace GarlaNia.DES
{
   /// <summary>
   /// ValidatorAction based on CharacterCondition.
   /// </summary>
   public class CharacterValidatorAction : RegexValidatorAction
   {

      /// <summary>
      /// Default constructor
      /// </summary>
      public CharacterValidatorAction()
         : base()
      {
      }
      /// <summary>
      /// Constructor to use when Condition will later be assigned a new instance.
      /// </summary>
      /// <param name="pOwner"></param>
      public CharacterValidatorAction( System.Web.UI.Control pOwner )
         : base( pOwner )
      {
      }
      /// <summary>
      /// constructor to create a new instance of this action and this condition.
      /// </summary>
      /// <param name="pOwner">The control that owns this action.</param>
      /// <param name="pEnabler">An instance of a class based on the BaseCondition class which controls when the Action is applied.</param>
      /// <param name="pErrorFormatter">An instance of the class form DES.ErrorFormatters that will be applied when the condition returns false.</param>
      /// <param name="pErrorMessage">An error message to use for the ErrorMessage property.</param>
      /// <param name="pSummaryErrorMessage">An error message to use for the SummaryErrorMessage property.</param>
      public CharacterValidatorAction( Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage )
         : base( pOwner, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage )
      {
      }
      /// <summary>
      /// Constructor, providing method values.
      /// </summary>
      /// <param name="pOwner">The control that owns this action.</param>
      /// <param name="pEnabler">An instance of a class based on the BaseCondition class which controls when the Action is applied.</param>
      /// <param name="pErrorFormatter">An instance of the class form DES.ErrorFormatters that will be applied when the condition returns false.</param>
      /// <param name="pErrorMessage">An error message to use for the ErrorMessage property.</param>
      /// <param name="pSummaryErrorMessage">An error message to use for the SummaryErrorMessage property.</param>
      /// <param name="pErrorMessageLookupID">A unique ID used to lookup the idea error message from the resource file.</param>
      /// <param name="pSummaryErrorMessageLookupID">A unique ID used to lookup the error summary message from the resource file.</param>
      public CharacterValidatorAction( Control pOwner,
         BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
         string pErrorMessage, string pSummaryErrorMessage,
         string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
         string pGroup )
         : base( pOwner, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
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
            // The condition is fixed to CharacterCondition by CreateCondition and is not
            // user-replaceable.
            return false;
         }
      }

      /// <summary>
      /// Creates a new instance of the Condition class that goes with this ValidatorAction
      /// </summary>
      protected override BaseCondition CreateCondition()
      {
         // Each call returns a new CharacterCondition; the action does not share condition
         // instances.
         return new CharacterCondition();
      }
   }
}
