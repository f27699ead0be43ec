/*
 * Validates a selection count against a lower and upper bound held in Minimum and Maximum.
 * CreateAction supplies a CountSelectionsValidatorAction. TransferProperties first runs the base
 * transfer, then copies the two bounds into that action's CountSelectionsCondition. Each bound is
 * range-checked in its setter, so a bad value fails at assignment, including inside a constructor.
 * The two overloads that take no second control ID pass an empty string for it.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.CodeDom;

namespace GarlaNia.DES
{
	#region CountSelectionsValidator class
[Designer(typeof(CountSelectionsValidatorDesigner))]
[ToolboxData("<{0}:CountSelectionsValidator runat=\"server\" ></{0}:CountSelectionsValidator>")]
public class CountSelectionsValidator : BaseTwoFldValidator
{
//***********************************************************
// CountSelectionsValidator class
//
// 	Description:
// 			Validates that the number of selections is between Minimum and Maximum.
//*

	public CountSelectionsValidator()
	{
	}

	/// <summary>
	/// The second control ID is passed as an empty string; only the two longest overloads take an
	/// explicit second control or ID.
	/// </summary>
	public CountSelectionsValidator(string pErrorMessage, string pGroup,
                                    string pControlIDToEvaluate,
                                    int pMinimum, int pMaximum)
      : base(pErrorMessage, pGroup, pControlIDToEvaluate, "")
  {
	 // Assigning through the properties runs their range checks, so a negative pMinimum or a
	 // pMaximum below 1 makes the constructor throw ArgumentException. Each bound is checked alone
	 // and never compared with the other.
	 Minimum = pMinimum;
     Maximum = pMaximum;
  }
	public CountSelectionsValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
                                    string pErrorMessage, string pSummaryErrorMessage, 
                                    string pGroup,
                                    string pControlIDToEvaluate,
                                    int pMinimum, int pMaximum)
      : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, 
             pGroup, 
             pControlIDToEvaluate, "")
  {
	 Minimum = pMinimum;
     Maximum = pMaximum;
  }
	public CountSelectionsValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
                                    string pErrorMessage, string pSummaryErrorMessage, 
                                    string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
                                    string pGroup,
                                    string pControlIDToEvaluate, string pSecondControlIDToEvaluate,
                                    int pMinimum, int pMaximum)
      : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, 
              pErrorMessageLookupID, pSummaryErrorMessageLookupID,
             pGroup, 
             pControlIDToEvaluate, pSecondControlIDToEvaluate)
  {
	 Minimum = pMinimum;
     Maximum = pMaximum;
  }
	public CountSelectionsValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
                                    string pErrorMessage, string pSummaryErrorMessage, 
                                    string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
                                    string pGroup,
                                    Control pControlToEvaluate, Control pSecondControlToEvaluate,
                                    int pMinimum, int pMaximum)
      : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, 
              pErrorMessageLookupID, pSummaryErrorMessageLookupID,
             pGroup, 
             pControlToEvaluate, pSecondControlToEvaluate)
  {
	 Minimum = pMinimum;
     Maximum = pMaximum;
  }


  #region Declarations
  /// <summary>
  /// These starting values match the DefaultValue attributes on Minimum and Maximum, so a new
  /// validator reports both properties as unchanged.
  /// </summary>
  protected int fMinimum = 0;
  protected int fMaximum = 99999;
  #endregion

  #region Properties


  [OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 100)]
  [Category("Condition"), Description("The minimum number of selections. If 0, no minimum is used.")]
  [DefaultValue(0)]
  public virtual int Minimum
  {
    get { return fMinimum; }
    set
	  {
	    // Accepts zero and up; for example, 0 is stored and -1 throws ArgumentException, leaving
	    // the previous value in place.
	    if (value >=0)
		   fMinimum = value;
    	else
		  throw new ArgumentException("Minimum must be greater or equal to 0.");
	  }
  }
  [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 110)]
  [Category("Condition"), Description("The maximum number of selections. Use a large number like 99999 if there is no maximum.")]
  [DefaultValue(99999)]
  public virtual int Maximum
  {
    get { return fMaximum; }
    set
	  {
	    // Zero is rejected here, unlike CountTrueConditionsValidator.Maximum, which turns 0 into
	    // 99999. Values from 1 up are stored as given.
	    if (value >=1)
		   fMaximum = value;
     else
		  throw new ArgumentException("Maximum must be greater or equal to 1. Use 99999 if there is no maximum.");
	  }
  }
  [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
  public override bool Trim
  { 
    get 
	 { 
	   return base.Trim;
	 }
    set
	 {
	   base.Trim = value; 
	 }
  }

  // Need to order this one down a little.
  [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20)]
  public override string SecondControlIDToEvaluate
  {
    get
	 {
	   return base.SecondControlIDToEvaluate;
	 }
    set
	 {
	   base.SecondControlIDToEvaluate = value;
	 }
  }
  #endregion




  #region Overriden Methods

  /// <summary>
  /// Each call builds a new action bound to this validator; TransferProperties later casts its
  /// condition to CountSelectionsCondition.
  /// </summary>
  protected override BaseValidatorAction CreateAction()
  {
  	 return new CountSelectionsValidatorAction(this);
  }


  protected override bool CanSetValidationAction
  {
	 get { return false; }
  }

  
  /// <summary>
  /// Requires the action's condition to be a CountSelectionsCondition. The base transfer runs first
  /// and the bounds are written afterward, so these two values are the ones the condition ends up
  /// with.
  /// </summary>
  protected override void TransferProperties()
  {
    base.TransferProperties();
    CountSelectionsCondition lCondition = (CountSelectionsCondition) fValidatorAction.Condition;
	lCondition.Minimum = Minimum;
	lCondition.Maximum = Maximum;
	
  }
  #endregion

	  
}
#endregion

}
