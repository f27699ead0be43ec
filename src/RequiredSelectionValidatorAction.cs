using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using GarlaNia.DES;


namespace GarlaNia.DES
{
	/// <summary>
  ///  RequiredSelectionValidatorAction is a BaseOneFldValidatorAction designed for use with the
  /// RequiredSelectionValidator class. This
  /// instance always has a RequiredSelectionCondition.
	/// </summary>
	public class RequiredSelectionValidatorAction : BaseOneFldValidatorAction
	{


		/// <summary>
		/// Simple Constructor
		/// </summary>
		public RequiredSelectionValidatorAction() : base ()
		{
		}
    /// <summary>
    /// Constructor versions that allow passing an owner control.  Otherwise, it uses
    /// the page
    /// </summary>
    /// <param name="pOwner">The base control that will "own" this instance. If null, the page</param>
    public RequiredSelectionValidatorAction(System.Web.UI.Control pOwner) : base (pOwner)
    {
    }

    /// <summary>
    /// Constructor versions that set the properties immediately
    /// </summary>
    /// <param name="pOwner">The base control that will "own" this instance. If null, the page</param>
    /// <param name="pEnabler"></param>
    /// <param name="pErrorFormatter"></param>
    /// <param name="pErrorMessage"></param>
    /// <param name="pSummaryErrorMessage"></param>
    public RequiredSelectionValidatorAction(System.Web.UI.Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage,  string pSummaryErrorMessage) : base (pOwner, null, pEnabler, pErrorFormatter,pErrorMessage, pSummaryErrorMessage)
    {
    }

    /// <summary>
    /// Constructor versions that set the properties immediately
    /// </summary>
    /// <param name="pOwner">The base control that will "own" this instance. If null, the page</param>
    /// <param name="pEnabler"></param>
    /// <param name="pErrorFormatter"></param>
    /// <param name="pErrorMessage"></param>
    /// <param name="pSummaryErrorMessage"></param>
    public RequiredSelectionValidatorAction(System.Web.UI.Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup) : base (pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup)
    {
    }

    #region Condition override
    /// <summary>
    /// This instance does not allow the Condition property to be set.
    /// </summary>
    public override bool CanSetCondition
    {
      // The condition is always the RequiredSelectionCondition made by CreateCondition, so callers
      // cannot replace it.
      get{return false;}
    }

    /// <summary>
    /// This is called to supply the fixed condition type for this action.
    /// </summary>
    protected override BaseCondition CreateCondition()
    {
      return new RequiredSelectionCondition();
    }

	  #endregion Condition override //////////////////////////////////////////

	}
}
