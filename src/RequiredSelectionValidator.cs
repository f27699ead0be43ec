using System;
using System.Web;
using System.Web.UI;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


namespace GarlaNia.DES
{
	/// <summary>
  /// RequiredSelectionValidator validates a control that supports selection such as
  /// a ListView.
  ///
  /// The only condition supported is RequiredSelectionCondition
	/// </summary>
  [System.Web.UI.ToolboxData("<{0}:RequiredSelectionValidator runat=\"server\" ></{0}:RequiredSelectionValidator>")]
	public class RequiredSelectionValidator : BaseOneFldValidator
	{
    /// <summary>
    /// Simple constructor
    /// </summary>
		public RequiredSelectionValidator() : base ()
		{
		}

    /// <summary>
    /// Constructor that instantiates the Action and sets the properties
    /// </summary>
    /// <param name="pErrorMessage">The error message to associate with the action client-side and server-side.</param>
		public RequiredSelectionValidator  (string pErrorMessage, string pGroup, string pControlIDToEvaluate) :
      base (pErrorMessage, pGroup, pControlIDToEvaluate)
    {
    }

    /// <summary>
    /// Constructor that instantiates the Action and sets the properties
    /// </summary>
    /// <param name="pErrorMessage">The error message to associate with the action client-side and server-side.</param>
    /// <param name="pSummaryErrorMessage">The error message used with the Validation Summary.</param>
    /// <param name="pGroup"></param>
    public RequiredSelectionValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage, string pGroup, string pControlIDToEvaluate) :
      base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pGroup, pControlIDToEvaluate)
    {
    }

    /// <summary>
    /// Constructor that instantiates the Action and sets the properties
    /// </summary>
    /// <param name="pErrorMessage">The error message to associate with the action client-side and server-side.</param>
    /// <param name="pSummaryErrorMessage">The error message used with the Validation Summary.</param>
    /// <param name="pGroup"></param>
    public RequiredSelectionValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup, string pControlIDToEvaluate) :
      base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup, pControlIDToEvaluate)
    {
    }

    /// <summary>
    /// Constructor that instantiates the Action and sets the properties
    /// </summary>
    /// <param name="pErrorMessage">The error message to associate with the action client-side and server-side.</param>
    /// <param name="pSummaryErrorMessage">The error message used with the Validation Summary.</param>
    /// <param name="pGroup"></param>
    public RequiredSelectionValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup, Control pControlToEvaluate) :
      base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup, pControlToEvaluate)
    {
    }

    #region design-time related
      /// <summary>
    /// This property does not apply to this control, so it is hidden from the designer.
    /// </summary>
		[EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)]
    public  override bool Trim
    {
      // The override exists only to hide Trim in the designer; the behavior is unchanged.
      get {return base.Trim;}
      set {base.Trim = value;}
    }
    #endregion design-time

    #region Action Class management
    /// <summary>
    /// Creates the action which we will associate with this classe's ValidationAction propery.
    /// </summary>
    /// <returns></returns>
    protected override BaseValidatorAction CreateAction()
    {
      // This passes the validator as the owner of the new action.
      return new RequiredSelectionValidatorAction (this);
    }
    /// <summary>
    /// This class does not allow the ValidationAction to be changed.
    /// </summary>
    protected override bool CanSetValidationAction
    {
      // The action type is fixed to RequiredSelectionValidatorAction.
      get{return false;}
    }

    /// <summary>
    /// Sets up the Action and its condition with this class's properties.
    /// </summary>
    protected override void TransferProperties()
    {
      base.TransferProperties();
    }
    #endregion Action/Condition class management

	}
}
