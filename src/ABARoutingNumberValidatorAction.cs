/*
 * Supplies the validator action for ABARoutingNumberValidator, fixing its condition to an
 * ABARoutingNumberCondition built by CreateCondition.
 */
using System.Web.UI;
using System.ComponentModel.Design;
using System.Web.UI.Design;

namespace GarlaNia.DES {
    public class ABARoutingNumberValidatorAction : BaseOneFldValidatorAction {
    #region Constructors
      public ABARoutingNumberValidatorAction()
      : base() {
    }

    public ABARoutingNumberValidatorAction(Control pOwner)
      : base(pOwner) {
    }
    /// <summary>
    /// Passes null as the second base argument, so no condition is given here and the one from
    /// CreateCondition is used.
    /// </summary>
    public ABARoutingNumberValidatorAction(Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage)
      : base(pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage) {
    }

    public ABARoutingNumberValidatorAction(Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
        string pErrorMessage, string pSummaryErrorMessage,
        string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup)
      : base(pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
              pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup) {
    }
    #endregion



    #region Methods

    public override bool CanSetCondition { get { return false; } }

    protected override BaseCondition CreateCondition() {
      // Built with the parameterless constructor, so IgnoreBlankText stays true until the
      // validator's TransferProperties overwrites it.
      return new ABARoutingNumberCondition();
    }
    #endregion
  }
}
