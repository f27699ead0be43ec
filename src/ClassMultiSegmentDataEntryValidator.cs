namespace GarlaNia.DES {
  using System;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.ComponentModel;
  using System.ComponentModel.Design;
  using System.Web;

  /// <summary>
  /// Validator that works with the MultiSegmentDataEntry control.
  /// </summary>
  /// <remarks>
  /// <para><b>Revision History</b>
  /// <list type="table">
  /// <listheader><term>Date</term><description>Description</description></listheader>
  /// <item><term>1/22/07</term><description>New Class.</description></item>
  /// </list>
  /// </para>
  /// </remarks>
  [ToolboxData("<{0}:MultiSegmentDataEntryValidator runat=\"server\" ></{0}:MultiSegmentDataEntryValidator>")]
  public class MultiSegmentDataEntryValidator:BaseOneFldValidator {
    
    #region Properties and Variables

    /// <summary>
    /// Determines whether a blank text entry results in True or N/A as the result.
    /// Defaults to True.
    /// </summary>
    /// <remarks>
    /// This relates to the ConditionResult.True result.  
    /// </remarks>
    // V2.02.1
    [DefaultValue ( true ),
    Category("Condition"),
    Description ( "Determines how the condition operates when the text is blank. When true, the condition cannot evaluate. When false, the condition evaluates as 'failed'." )]
    public virtual bool IgnoreBlankText {
      get {
        return fIgnoreBlankText;
      }
      set {
        fIgnoreBlankText = value;
      }
    }
    protected bool fIgnoreBlankText = true;

    #endregion

    #region Constructors

    /// <summary>
    /// Construct the class
    /// </summary>
    public MultiSegmentDataEntryValidator ( ) 
      : base() {}

    /// <summary>
    /// Construct the class 
    /// </summary>
    /// <param name="pErrorMessage"></param>
    /// <param name="pGroup"></param>
    /// <param name="pControlIDToEvaluate"></param>
    public MultiSegmentDataEntryValidator(string pErrorMessage, string pGroup, string pControlIDToEvaluate) 
      : base(pErrorMessage, pGroup, pControlIDToEvaluate) {}
    public MultiSegmentDataEntryValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, 
      string pErrorMessage, string pSummaryErrorMessage, string pGroup, string pControlIDToEvaluate) 
      : base(pEnabler, pErrorFormatter, 
        pErrorMessage, pSummaryErrorMessage, pGroup, pControlIDToEvaluate) {}
    public MultiSegmentDataEntryValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, 
      string pErrorMessage, string pSummaryErrorMessage, 
      string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, 
      string pGroup, string pControlIDToEvaluate, bool pIgnoreBlankText) 
      : base(pEnabler, pErrorFormatter, 
        pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID,
        pGroup, pControlIDToEvaluate) {
        // Assigned after the base constructor, so this value replaces the field default of true.
        IgnoreBlankText = pIgnoreBlankText;
      }
    public MultiSegmentDataEntryValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, 
      string pErrorMessage, string pSummaryErrorMessage,
      string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
      string pGroup, Control pControlToEvaluate, bool pIgnoreBlankText) 
      : base(pEnabler, pErrorFormatter, 
        pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID,
        pGroup, pControlToEvaluate) {
        IgnoreBlankText = pIgnoreBlankText;
      }

    #endregion

    #region Abstract Member Implementation


    #region ProtectedPropertiesAndMethods

    /// <summary>
    /// Always supplies the matching action, which in turn builds the matching condition;
    /// TransferProperties depends on that pairing.
    /// </summary>
    protected override BaseValidatorAction CreateAction() {
      return new MultiSegmentDataEntryValidatorAction(this);
    }
    
    /// <summary>
    /// Returning false keeps the action fixed to the one built by CreateAction, so the condition
    /// type cannot be swapped out.
    /// </summary>
    protected override bool CanSetValidationAction {
      get {
        return false;
      }
    }



    /// <summary>
    /// Virtual method to transfer the public properties to the condition object.
    /// Must be overriden in derived classes to transfer the specialized properties.
    /// </summary>
    protected override void TransferProperties() {
      // The base transfer runs first so the condition receives the common properties before the
      // IgnoreBlankText value specific to this validator.
      base.TransferProperties ();
      // The cast holds because CreateAction always builds a MultiSegmentDataEntryValidatorAction,
      // whose CreateCondition always returns a MultiSegmentDataEntryCondition.
      MultiSegmentDataEntryCondition condition = (MultiSegmentDataEntryCondition)fValidatorAction.Condition;
      // Without this copy the condition keeps its own default of true and ignores the validator's
      // IgnoreBlankText setting.
      condition.IgnoreBlankText = IgnoreBlankText;
    }

    #endregion

    #endregion

  }

  /// <summary>
  /// The ValidatorAction for the MultiSegmentDataEntryCondition validator.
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
  /// <item><term>1/22/07</term><description>New Class</description></item>
  /// </list>
  /// </para>
  /// </remarks>
  public class MultiSegmentDataEntryValidatorAction : BaseOneFldValidatorAction {

    #region Constructors

    public MultiSegmentDataEntryValidatorAction() : base() {}
    public MultiSegmentDataEntryValidatorAction(Control pOwner) : base(pOwner) {}
    /// <summary>
    /// The null passed to the base is the condition; it stays null here and CreateCondition
    /// supplies the MultiSegmentDataEntryCondition instead.
    /// </summary>
    public MultiSegmentDataEntryValidatorAction(Control pOwner, 
      BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, 
      string pSummaryErrorMessage) 
      : base(pOwner, (BaseCondition)null, 
        pEnabler, pErrorFormatter, 
        pErrorMessage, pSummaryErrorMessage) {}

    public MultiSegmentDataEntryValidatorAction(Control pOwner, 
      BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, 
      string pSummaryErrorMessage, 
      string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
      string pGroup) 
      : base(pOwner, (BaseCondition)null,
        pEnabler, pErrorFormatter, 
        pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID,
        pGroup) {}
    
    #endregion

    #region Abstract Member Implementation

    #region PublicProperties

    /// <summary>
    /// The condition is fixed to the type made by CreateCondition and cannot be replaced.
    /// </summary>
    public override bool CanSetCondition {
      get {
        return false;
      }
    }

    #endregion

    #region ProtectedMethods

    protected override BaseCondition CreateCondition() {
      return new MultiSegmentDataEntryCondition();
    }

    #endregion

    #endregion
  }
}
