using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarlaNia.DES
{
  /// <summary>
  /// Validates that the user hasn't typed in a time that cannot be selected using TimeTextBox's TimePicker.
  /// This condition only applies to TimeTextBox. What makes an unselectable time is:
  /// - The time is not at the correct increments.
  /// - The time is not one of the items in the TimePicker.
  /// </summary>
  /// <publish>Class</publish>
  public class UnselectableTimesAction: BaseOneFldValidatorAction
  {
    /// <summary>
    /// Constructs the BaseValidatorAction.
    /// </summary>
    public UnselectableTimesAction():base()
    {
    }
    /// <summary>
    /// Constructs the BaseValidatorAction, supplying the owner control. 
    /// </summary>
    /// <param name="pOwner">Control instance that will use this. Could be null.</param>
    public UnselectableTimesAction(Control pOwner):base(pOwner)
    {
    }
    /// <summary>
    /// Constructs the BaseValidatorAction, supplying its properties.
    /// </summary>
    /// <param name="pOwner">Control instance that will use this. Could be null</param>
    /// <param name="pCondition">The Condition used in this validation</param>
    /// <param name="pEnabler">The Condition that enables or disables this validation</param>
    /// <param name="pErrorFormatter">The ErrorFormatter that will be used with this</param>
    /// <param name="pErrorMessage">The Error Message - supports tokens found in ErrorFormatter.</param>
    /// <param name="pSummaryErrorMessage">The Summary Error Message - supports tokens found in ErrorFormatter. Leave
    /// empty to use the pErrorMessage property's setting.</param>
    public UnselectableTimesAction(Control pOwner, BaseCondition pCondition, BaseCondition pEnabler, 
      BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage):base(pOwner, pCondition, 
      pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage)
    {}

    /// <summary>
    /// Constructs the BaseValidatorAction, supplying its properties.
    /// </summary>
    /// <param name="pOwner">Control instance that will use this. Could be null</param>
    /// <param name="pCondition">The Condition used in this validation</param>
    /// <param name="pEnabler">The Condition that enables or disables this validation</param>
    /// <param name="pErrorFormatter">The ErrorFormatter that will be used with this</param>
    /// <param name="pErrorMessage">The Error Message - supports tokens found in ErrorFormatter.</param>
    /// <param name="pSummaryErrorMessage">The Summary Error Message - supports tokens found in ErrorFormatter. Leave
    /// empty to use the pErrorMessage property's setting.</param>
    /// <param name="pErrorMessageLookupID">ID found in the Language XML file to use to lookup the ErrorMessage.
    /// Ignored if empty.</param>
    /// <param name="pSummaryErrorMessageLookupID">ID found in the Language XML file to use to lookup the SummaryErrorMessage.
    /// Ignored if empty.</param>
    /// <param name="pGroup">Group Name</param>
    public UnselectableTimesAction(Control pOwner, BaseCondition pCondition, BaseCondition pEnabler, 
      BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage, 
      string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup):base(pOwner, pCondition, 
      pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup)
    {}

    /// <summary>
    /// Always returns false as this forces you to use UnselectableTimesCondition.
    /// </summary>
    public override bool CanSetCondition
    {
      // Fixed to false so the condition stays the UnselectableTimesCondition that the validator's
      // TransferProperties casts to.
      get {return false;}
    }

    /// <summary>
    /// Creates UnselectableTimesCondition
    /// </summary>
    protected override BaseCondition CreateCondition()
    {
      // Created with no owner or control to evaluate; the owning validator supplies those and the
      // three time settings afterwards.
      return new UnselectableTimesCondition();
    }

  }
}
