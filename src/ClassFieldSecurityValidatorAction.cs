namespace GarlaNia.DES {
  using System;
  using System.Web.UI;

  /// <summary>
  /// ValidatorAction for the FieldSecurityCondition.
  /// </summary>
  /// <example>
  /// <code language="C#">
  /// using System;
  /// using System.Data;
  /// using System.Configuration;
  /// using System.Collections;
  /// using System.Web;
  /// using System.Web.Security;
  /// using System.Web.UI;
  /// using System.Web.UI.WebControls;
  /// using System.Web.UI.WebControls.WebParts;
  /// using System.Web.UI.HtmlControls;
  /// using GarlaNia.DES;
  /// 
  /// public partial class _Default : System.Web.UI.Page {
  /// 
  ///   protected void Page_Load(object sender, EventArgs e) {
  ///   }
  ///   protected void btnSubmit_Click(object sender, EventArgs e) {
  ///     Page.Validate();
  ///   }
  /// }
  /// </code>
  /// </example>
  /// <remarks>
  /// <para><b>Revision History</b>
  /// <list type="table">
  /// <listheader><term>Date</term><description>Description</description></listheader>
  /// <item><term>1/22/07</term><description>New Class.</description></item>
  /// </list>
  /// </para>
  /// </remarks>
	public class FieldSecurityValidatorAction : BaseOneFldValidatorAction {
    #region Constructors

    /// <summary>
    /// Action for FieldSecurityValidator; it always creates a FieldSecurityCondition and does not
    /// allow that condition to be replaced.
    /// </summary>
    public FieldSecurityValidatorAction() : base() {}
    public FieldSecurityValidatorAction(Control pOwner) : base(pOwner) {}
    /// <summary>
    /// The null passed to the base is the condition slot; CreateCondition supplies the
    /// FieldSecurityCondition instead.
    /// </summary>
    public FieldSecurityValidatorAction(Control pOwner, 
      BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, 
      string pSummaryErrorMessage) 
      : base(pOwner, (BaseCondition)null, 
        pEnabler, pErrorFormatter, 
        pErrorMessage, pSummaryErrorMessage) {}

    public FieldSecurityValidatorAction(Control pOwner, 
      BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, 
      string pSummaryErrorMessage, 
      string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
      string pGroup) 
      : base(pOwner, (BaseCondition)null,
        pEnabler, pErrorFormatter, 
        pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID,
        pGroup) {}
    
    #endregion

    #region Abstract MemberImplementation

    #region PublicProperties

    /// <summary>
    /// The condition is fixed so the validator's cast to FieldSecurityCondition in
    /// TransferProperties and the attack result getters always holds.
    /// </summary>
    public override bool CanSetCondition {
      get {
        return false;
      }
    }

    #endregion

    #region ProtectedMethods

    /// <summary>
    /// Creating the condition also registers it with PageSecurityCondition through the condition's
    /// constructor.
    /// </summary>
    protected override BaseCondition CreateCondition() {
			return new FieldSecurityCondition();
    }

    #endregion

    #endregion
  }
}
