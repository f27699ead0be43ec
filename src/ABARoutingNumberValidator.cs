/*
 * Provides the server-side validator that checks a text box for an ABA routing number.
 * CreateAction builds an ABARoutingNumberValidatorAction, whose CreateCondition supplies an
 * ABARoutingNumberCondition that does the actual check: nine digits, weighted 3, 7, 1 in turn,
 * with a nonzero total divisible by ten. TransferProperties then pushes the validator's
 * IgnoreBlankText onto that condition, so the validator's setting is the one in effect when the
 * condition evaluates.
 */
using System;
using System.Web.UI;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI.Design;

namespace GarlaNia.DES {
  [ToolboxData("<{0}:ABARoutingNumberValidator runat=\"server\" ></{0}:ABARoutingNumberValidator>")]
  public class ABARoutingNumberValidator : BaseOneFldValidator {
    #region Members

    /// <summary>
    /// Defaults to true, matching the DefaultValue attribute, so blank text yields CannotEvaluate
    /// rather than Failed unless changed.
    /// </summary>
    protected Boolean fIgnoreBlankText = true;

    #endregion

    #region Constructors
    public ABARoutingNumberValidator()
      : base() {
    }

    public ABARoutingNumberValidator(string pErrorMessage, string pGroup, string pControlIDToEvaluate)
      : base(pErrorMessage, pGroup, pControlIDToEvaluate) {
    }

    public ABARoutingNumberValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
        string pErrorMessage, string pSummaryErrorMessage,
         string pGroup, string pControlIDToEvaluate)
      : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pGroup, pControlIDToEvaluate) {
    }

    public ABARoutingNumberValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
        string pErrorMessage, string pSummaryErrorMessage,
        string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup,
        Control pControlToEvaluate)
      : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
             pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup, pControlToEvaluate) {
    }

    public ABARoutingNumberValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
        string pErrorMessage, string pSummaryErrorMessage,
        string pGroup, string pControlIDToEvaluate, bool pIgnoreBlankText)
      : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pGroup, pControlIDToEvaluate) {
        // Set after the base constructor has run, through the virtual property so any override of
        // it still applies.
        IgnoreBlankText = pIgnoreBlankText;
    }

    public ABARoutingNumberValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
        string pErrorMessage, string pSummaryErrorMessage,
        string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup,
        Control pControlToEvaluate, bool pIgnoreBlankText)
      : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
             pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup, pControlToEvaluate) {
        IgnoreBlankText = pIgnoreBlankText;
      }
      #endregion

    #region Properties
    [Category("Condition")]
      [DefaultValue(true)]
      [Description("Determines how the condition operates when the text is blank. When true, the condition cannot evaluate. When false, the condition evaluates as 'failed'.")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
      virtual public Boolean IgnoreBlankText
      {
        get { return fIgnoreBlankText; }
        set { fIgnoreBlankText = value; }
      }

    #endregion

    #region Methods
    /// <summary>
    /// The owner passed in is this validator; the action then creates its own
    /// ABARoutingNumberCondition, which TransferProperties depends on.
    /// </summary>
    override protected BaseValidatorAction CreateAction() {
      return new ABARoutingNumberValidatorAction((Control)this);
    }

    protected override bool CanSetValidationAction { get { return false; } }

    /// <summary>
    /// The base call runs first so that the IgnoreBlankText copied afterward is the value left on
    /// the condition.
    /// </summary>
    protected override void TransferProperties() {
      base.TransferProperties();
      // The cast throws InvalidCastException if the action's condition is of any other type; the
      // paired action reports CanSetCondition as false and creates this type.
      ABARoutingNumberCondition abaCondition = (ABARoutingNumberCondition)fValidatorAction.Condition;
      abaCondition.IgnoreBlankText = IgnoreBlankText;
    }
    #endregion
  }
}
