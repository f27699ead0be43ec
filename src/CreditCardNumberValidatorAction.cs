/*
 * Connects the credit card number rule to the validator-action framework. The action always builds
 * a CreditCardNumberCondition and does not allow its condition to be replaced.
 * CreditCardNumberValidator relies on this when it casts the action's Condition to transfer its
 * properties and read the cleaned-up number.
 */
using GarlaNia.DES;
using System.Web.UI;

namespace GarlaNia.DES
{
    /// <summary>
    /// Validates a credit card number TextBox value against a set of known brand patterns
	/// and Luhn's security test.
    /// </summary>
    public class CreditCardNumberValidatorAction : BaseOneFldValidatorAction
    {
        #region Constructors
        // ===============================================================================
        public CreditCardNumberValidatorAction()
            : base()
        {
        }
        // ===============================================================================
        public CreditCardNumberValidatorAction(Control pOwner)
            : base(pOwner)
        {
        }
        // ===============================================================================
        public CreditCardNumberValidatorAction(System.Web.UI.Control pOwner, 
            BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
            string pErrorMessage, string pSummaryErrorMessage)
            : base(pOwner, null, pEnabler,
                pErrorFormatter, pErrorMessage, pSummaryErrorMessage)
        {
        }
        // ===============================================================================
        public CreditCardNumberValidatorAction(System.Web.UI.Control pOwner, 
            BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
            string pErrorMessage, string pSummaryErrorMessage,
            string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
            string pGroup)
            : base(pOwner, null, pEnabler,
                pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
                pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup)
        {
        }
        #endregion
        #region Properties
		/// <summary>
		/// Returning false keeps the condition fixed to the type that CreateCondition builds. The
		/// validator's TransferProperties and CleanedUpNumber would throw InvalidCastException on
		/// any other condition type.
		/// </summary>
		public override bool CanSetCondition
		{
			get {return false;}
		}

		#endregion
		#region Methods
		/// <summary>
		/// The new condition starts with its defaults: IgnoreBlankText and CheckByBrand true,
		/// AllowSpaces false, no custom brands. It keeps them until the validator's
		/// TransferProperties copies its own settings over.
		/// </summary>
		protected override BaseCondition CreateCondition()
		{
			return new CreditCardNumberCondition();
		}
		#endregion
	}
}
