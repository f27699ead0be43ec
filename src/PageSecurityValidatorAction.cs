using System;
using System.ComponentModel;

using System.Web.UI;
using System.Security.Permissions;
using System.Drawing.Design;

namespace GarlaNia.DES
{
  /// <summary>
  /// Page Security Validator Action
  /// </summary>
  public class PageSecurityValidatorAction : BaseValidatorAction
  {

    #region constructors

    /// <summary>
    /// constructor.
    /// </summary>
    public PageSecurityValidatorAction()
    {
    }


    /// <summary>
    /// constructor.
    /// </summary>
    public PageSecurityValidatorAction(Control pOwner)
      : base(pOwner)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public PageSecurityValidatorAction(Control pOwner, 
      BaseCondition pEnabler, 
      BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage)
      : base(pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public PageSecurityValidatorAction(Control pOwner,
      BaseCondition pEnabler,  
      BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage,
      string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup)
      : base(pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
      pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup)
    {
      // empty
    }
    #endregion constructors

    #region properties

    /// <summary>
    /// Returns a value indicating that this is not a full featured validator and cannot modify conditions.
    /// </summary>
    [Browsable(false)]
    public override bool CanSetCondition 
    { 
      get 
      {
        // The condition is fixed to PageSecurityCondition through CreateCondition, so designers
        // and callers cannot replace it.
        return false;
      } 
    }

    /// <summary>
    /// Any security issue in the page will throw the entire page into an 
    /// "IsValid" issue.
    ///
    /// Sets IsValid = false. 
    /// Sets the Page's IsValid property to false as soon any validator is flagged as invalid.
    /// </summary>
    public override bool IsValid
    {
      get {
        return base.IsValid;
      }
      set { 
        base.IsValid = value; 
        // Only a false value reaches the page. Setting this back to true does not restore
        // Page.IsValid, so one failure keeps the whole page invalid.
        if (value==false) {
          Globals.Page.IsValid = false;
        }
      }
    }
    #endregion properties

    #region virtual methods  

    /// <summary>
    /// Creates a new PageSecurityCondition.
    /// </summary>
    /// <returns></returns>
    protected override BaseCondition CreateCondition()
    {
      // Always a PageSecurityCondition, which is why CanSetCondition returns false.
      return new PageSecurityCondition();
    }

    #endregion virtual methods  
  }
}
