/*
 * Validates how many child conditions evaluate true, with the list, labels and traversal inherited
 * from BaseMultiConditionValidator. CreateAction supplies a CountTrueConditionsValidatorAction.
 * TransferProperties lets the base copy the child conditions and labels, then writes Minimum and
 * Maximum onto the action's CountTrueConditions. The Maximum setter treats 0 as 99999, and Minimum
 * is stored without any check.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.CodeDom;

namespace GarlaNia.DES
{
	#region CountTrueConditionsValidator class
[Designer(typeof(CountTrueConditionsValidatorDesigner))]
[ToolboxData("<{0}:CountTrueConditionsValidator runat=\"server\" ></{0}:CountTrueConditionsValidator>")]
public class CountTrueConditionsValidator : BaseMultiConditionValidator
{

	public CountTrueConditionsValidator()
	{
	}


	/// <summary>
	/// Bounds are set through the properties, so a pMaximum of 0 is stored as 99999.
	/// </summary>
	public CountTrueConditionsValidator(string pErrorMessage, string pGroup,
                                    int pMinimum, int pMaximum)
      : base(pErrorMessage, pGroup)
  {
     Minimum = pMinimum; Maximum = pMaximum;
  }
	public CountTrueConditionsValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
                                    string pErrorMessage, string pSummaryErrorMessage, string pGroup,
                                    int pMinimum, int pMaximum)
      : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pGroup)
  {
     Minimum = pMinimum; Maximum = pMaximum;
  }
  
	public CountTrueConditionsValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
                                    string pErrorMessage, string pSummaryErrorMessage, 
                                    string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
                                    string pGroup,
                                    int pMinimum, int pMaximum)
     : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, 
             pErrorMessageLookupID, pSummaryErrorMessageLookupID,
             pGroup)
  {
     Minimum = pMinimum; Maximum = pMaximum;
  }


	#region Declarations
	/// <summary>
	/// These starting values match the DefaultValue attributes on the two properties.
	/// </summary>
	protected int fMinimum = 0;
	protected int fMaximum = 99999;
	#endregion

  #region Properties

  /// <summary>
  /// Returns the same collection as the base and changes only the Description shown for the
  /// property.
  /// </summary>
  [Description("Define the Conditions to evaluate. True conditions are counted.")]
  public override ConditionCollection Conditions
  {
    get
	 {
	   return base.Conditions;
	 }
  }

  [OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 100)]
  [Category("Condition"), Description("Minimum is the lower limit to how many child conditions must return true. If 0, there is no minimum.")]
[DefaultValue(0)]
public int Minimum

  {
    get { return fMinimum; }
    // Stored with no range check, so negative values are kept as given.
    set { fMinimum = value; }
  }
  [OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 110)]
  [Category("Condition"), Description("Maximum is the upper limit to how many child conditions must return true. Use 99999 when not using this property.")]
[DefaultValue(99999)]
public int Maximum

  {
    get { return fMaximum; }
    // A zero maximum is rewritten as 99999: setting Maximum = 0 reads back 99999. Every other
    // value, including negatives, is stored unchanged.
    set { if (value == 0)
	        fMaximum = 99999;
	       else
        fMaximum = value; }
  }
#endregion

	#region Overriden Methods
	
	protected override BaseValidatorAction CreateAction()
	{
		return new CountTrueConditionsValidatorAction(this);
	}	


	protected override bool CanSetValidationAction
	{
		get { return false; }
	}
	
	
	/// <summary>
	/// The base transfer already casts the action condition to BaseMultiCondition to copy children
	/// and labels. The cast here also requires it to be a CountTrueConditions, and the bounds are
	/// written last.
	/// </summary>
	protected override void TransferProperties()
	{
		base.TransferProperties();
		CountTrueConditions lCondition = (CountTrueConditions) fValidatorAction.Condition;
		lCondition.Minimum = Minimum;
		lCondition.Maximum = Maximum;
		
	
	}
	#endregion
	
	  
}
#endregion
}
