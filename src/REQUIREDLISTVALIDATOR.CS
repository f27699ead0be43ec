using System;
using System.ComponentModel;

namespace GarlaNia.DES {

  ///<summary>
  /// This validator control checks to see if a list control on a form
  /// is left unassigned.
  ///</summary>
  /// <seealso cref="RequiredListCondition"> 
  /// RequiredListCondition - refer for more information on the condition that performs the test.
  /// This is documented for programmers who write their own validators.</seealso>
  ///
  /// <example>
  /// <para> Here is an example of how to use the RequiredListValidator control. 
  ///     Refer to the individual properties for more detailed information.
  ///     ControlToValidate requires you to specify the control making these 
  ///     settings meaningful.
  ///   </para>
  ///   <code lang="Html" escaped="true" >
  /// &lt;-- Create an Appropriate Label -->
  /// &lt;asp:Label id="Label3" AssociatedControlID="DropDownList1" Runat="server">Choose Either One Of The Colors Or Select Other And Fill In The Textbox.:</asp:Label>
  /// &lt;-- the DropDownList is the listcontrol that we examine.  See the DropDownList documentation on how to set it up -->
  /// &lt;asp:DropDownList id="DropDownList1" runat="server" >
  ///   &lt;asp:ListItem Value="Red">RED&lt;/asp:ListItem>
  ///   &lt;asp:ListItem Value="Green">Green&lt;/asp:ListItem>
  ///   &lt;asp:ListItem Value="Blue">BLUE&lt;/asp:ListItem>
  ///   &lt;asp:ListItem Value="Other">Other&lt;/asp:ListItem>
  /// &lt;/asp:DropDownList>&lt;BR />
  /// &lt;-- Instructions to the user!  Change the label's text to &lt;%# MyRequiredListValidator.RequiredFieldValidatorInstructions %> to add “(This is a required field)” as instructions to fill in the field. -->
  /// &lt;des:RequiredListValidator id="txtList" runat="server"
  ///   ControlToValidate="DropDownList1"
  ///   ErrorMessage="You must choose a color."
  /// dir="ltr"
  ///  />
  ///   </code>
  ///</example>

  [ System.ComponentModel.Designer(typeof(RequiredListValidatorDesigner)) ]
  [ System.Web.UI.ToolboxData("<{0}:RequiredListValidator runat=\"server\" ></{0}:RequiredListValidator>") ]
  public class RequiredListValidator : BaseOneFldValidator {
    ///<summary>
    /// Initilizes a new instance.
    ///</summary>
    public RequiredListValidator() { fReportErrorsAfter = ReportErrorsAfter.AllEdits; }
    ///<summary>
    /// This constructor lets you initialize the most commonly used properties.
    ///</summary>
    public RequiredListValidator(string pErrorMessage, string pGroup, string pControlIDToEvaluate) : base( pErrorMessage, pGroup, pControlIDToEvaluate) { fReportErrorsAfter = ReportErrorsAfter.AllEdits; }
    ///<summary>
    /// This constructor lets you initialize the most commonly used properties. Suitable if you do not
    /// need a LookupID.
    ///</summary>
    public RequiredListValidator( BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
      string pErrorMessage, string pSummaryErrorMessage, string pGroup, string pControlIDToEvaluate)
      : base ( pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pGroup,  pControlIDToEvaluate) { fReportErrorsAfter = ReportErrorsAfter.AllEdits; }
    ///<summary>
    /// This constructor lets you initialize the most commonly used properties.
    ///</summary>
    public RequiredListValidator( BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
      string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID,
      string pSummaryErrorMessageLookupID, string pGroup, string pControlIDToEvaluate,
      int pUnassignedIndex)
      : base ( pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, 
      pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup,  
      pControlIDToEvaluate) {UnassignedIndex = pUnassignedIndex; fReportErrorsAfter = ReportErrorsAfter.AllEdits; }
    ///<summary>
    /// This constructor lets you initialize the most commonly used properties.
    ///</summary>
    public RequiredListValidator( BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
      string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID,
      string pSummaryErrorMessageLookupID, string pGroup, System.Web.UI.Control pControlToEvaluate,
      int pUnassignedIndex)
      : base ( pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID,
      pSummaryErrorMessageLookupID, pGroup,  pControlToEvaluate) {UnassignedIndex = pUnassignedIndex; fReportErrorsAfter = ReportErrorsAfter.AllEdits; }

    protected int fUnassignedIndex = -1;
    /// <summary>
    /// 	The unassigned state associated with the SelectedIndex property. 
    /// </summary>
    [System.ComponentModel.Description("The unassigned state associated with the SelectedIndex property.")]
    [System.ComponentModel.DefaultValue(-1)]
    [System.ComponentModel.Category("Condition")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
    public virtual int UnassignedIndex { 
      get { return(fUnassignedIndex); } 
      set { if (value >= -1) 
              fUnassignedIndex = value; 
            else
              throw new System.ArgumentException("UnassignedIndex must be -1 or greater."); } 
    }

    ///<summary>
    /// Override with a new DefaultValue metadata attribute.
    ///</summary>
		[ System.ComponentModel.DefaultValue(GarlaNia.DES.ReportErrorsAfter.AllEdits) ]
    public override ReportErrorsAfter ReportErrorsAfter { get { return base.ReportErrorsAfter; } set { base.ReportErrorsAfter = value; } }

    ///<summary>
    /// Creates an instance of the new BaseValidatorAction class by calling any overloaded constructor.
    ///</summary>
    override protected BaseValidatorAction CreateAction() { return(new RequiredListValidatorAction( (System.Web.UI.Control) this)); }   
    ///<summary>
    /// Returns false no matter what. This prevents users of this control from attempting to assign
    /// the ValidationAction property since this control keeps it hidden
    /// from the page designer.
    ///</summary>
    override protected bool CanSetValidationAction { get { return false; } }
    ///<summary>
    /// Add overrides to handle the new properties here
    ///</summary>
    override protected void TransferProperties() {
      base.TransferProperties();
      RequiredListCondition cond =  (RequiredListCondition) fValidatorAction.Condition;
      cond.UnassignedIndex = UnassignedIndex;
    }

  }
}
