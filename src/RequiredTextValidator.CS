using System.ComponentModel;
using System.Drawing.Design;

namespace GarlaNia.DES {
  ///<summary>
  /// This validator control checks to see if a control on a form
  /// is left unassigned. It has the ability to ignore white-space
  /// at the beginning of the user's answer. It does not transfer any 
  /// ClientEvents and ClientEventListeners, so the validator will only test on server post back.
  ///</summary>
  /// <seealso cref="RequiredTextCondition"> 
  /// RequiredTextCondition - refer for more information on the condition that performs the test.
  /// This is documented for programmers who write their own controls.</seealso>
  ///
  /// <example>
  ///   <para> Here is an example of how to use the RequiredTextValidator control. 
  ///     Refer to the individual properties for more detailed information.
  ///     ControlToValidate requires you to specify the control making these 
  ///     settings meaningful.
  ///   </para>
  ///   <code lang="Html" escaped="true" >
  /// &lt;-- Give a label to the TextBox -->
  /// &lt;asp:Label id="Label99" AssociatedControlID="TextBox3" Runat="server">Numeric Text Test:&lt;/asp:Label>
  /// 
  /// &lt;-- Add the TextBox -->
  /// &lt;asp:TextBox id="TextBox3" Runat="server" ></asp:TextBox><br />
  /// --- Add one or more of these: ---
  /// 
  /// &lt;--- Instructions to the user!  Change the label's text to &lt;%# MyRequiredTextValidator.RequiredFieldValidatorInstructions %> to add “(This is a required field)” as instructions to fill in the field. -->
  /// 
  /// &lt;-- this validator enforces that the TextBox must be filled out -->
  /// &lt;des:RequiredTextValidator id="txtProfileName" runat="server"
  ///   ControlToValidate="TextBox3"
  ///   ErrorMessage="You must enter your profile name."
  /// dir="ltr"
  ///  />
  ///   </code>
  /// </example>

  [ System.ComponentModel.Designer(typeof(RequiredTextValidatorDesigner)) ]
  [ System.Web.UI.ToolboxData("<{0}:RequiredTextValidator runat=\"server\" ></{0}:RequiredTextValidator>") ]
  public class RequiredTextValidator : BaseOneFldValidator {
    ///<summary>
    /// Initilizes a new instance.
    ///</summary>
    public RequiredTextValidator() {}

    ///<summary>
    /// This constructor lets you initialize the most commonly used properties.
    ///</summary>
    public RequiredTextValidator(string pErrorMessage, string pGroup, string pControlIDToEvaluate) : base( pErrorMessage, pGroup,  pControlIDToEvaluate) {}
    ///<summary>
    /// This constructor lets you initialize the most commonly used properties. Suitable if you do not
    /// need a LookupID.
    ///</summary>
    public RequiredTextValidator( BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, 
	    string pErrorMessage, string pSummaryErrorMessage, string pGroup, string pControlIDToEvaluate)
      : base( pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pGroup,  pControlIDToEvaluate) {}
    ///<summary>
    /// This constructor lets you initialize the most commonly used properties.
    ///</summary>
    public RequiredTextValidator( BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
      string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID,
      string pSummaryErrorMessageLookupID, string pGroup, string pControlIDToEvaluate,
      string pUnassignedValues, bool pUnassignedCaseInsensitive)
      : base ( pEnabler, pErrorFormatter,pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID,
      pSummaryErrorMessageLookupID, pGroup,  pControlIDToEvaluate) {
      UnassignedValues = pUnassignedValues;
      UnassignedCaseInsensitive = pUnassignedCaseInsensitive;
    }
    ///<summary>
    /// This constructor lets you initialize the most commonly used properties.
    ///</summary>
    public RequiredTextValidator( BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
      string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID,
      string pSummaryErrorMessageLookupID, string pGroup, System.Web.UI.Control pControlToEvaluate,
      string pUnassignedValues, bool pUnassignedCaseInsensitive)
      : base ( pEnabler, pErrorFormatter, 
      pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID,
      pGroup,  pControlToEvaluate) {
      UnassignedValues = pUnassignedValues;
      UnassignedCaseInsensitive = pUnassignedCaseInsensitive;
    }

    ///<summary>
    /// This is a convenience property to the RequiredFieldValidator value. Simply pass thru to RequiredFieldValidator
    ///</summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
    override public bool ShowRequiredFieldMarker { get { return ( base.ShowRequiredFieldMarker); } set { base.ShowRequiredFieldMarker = value; }}

    protected string fUnassignedValues = "";
    /// <summary>
    ///	One or more strings representing the unassigned state. Separate strings with
    /// pipes (|). Empty strings are a valid unassigned state. If an empty textbox means
    /// unassigned, leave this blank.
    /// </summary>
    [System.ComponentModel.Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
    [System.ComponentModel.DefaultValue("")]
    [System.ComponentModel.Category("Condition")]
    [System.ComponentModel.Description("One or more strings representing the unassigned state. Separate strings with pipes (|). Empty strings are a valid unassigned state. If an empty textbox means unassigned, leave this blank.")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
    public virtual string UnassignedValues { get { return(fUnassignedValues); } set { fUnassignedValues = value; } }

    /// <summary>
    ///	Determines if the UnassignedValues property is matched case insensitive or not. When true, its
    ///	case insensitive.
    /// </summary>
    [System.ComponentModel.DefaultValue(true)]
    [System.ComponentModel.Category("Condition")]
    [System.ComponentModel.Description("Determines if the UnassignedValues property is matched case insensitive or not. When true, its case insensitive.")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 110)]
    public virtual bool UnassignedCaseInsensitive { get { return(fUnassignedCaseInsensitive); } set { fUnassignedCaseInsensitive = value; } }
    protected bool fUnassignedCaseInsensitive = true;


    ///<summary>
    /// Creates an instance of the new BaseValidatorAction class by calling any overloaded constructor.
    ///</summary>
    override protected BaseValidatorAction CreateAction() { return(new RequiredTextValidatorAction( (System.Web.UI.Control) this)); }   
    ///<summary>
    /// Returns false no matter what. This prevents users of this control from attempting to assign
    /// the ValidationAction property since this control keeps it hidden
    /// from the page designer.
    ///</summary>
    override protected bool CanSetValidationAction { get { return false; } }
    ///<summary>
    /// Add overrides to handle the extra properties here. Base version transfers
    /// ErrorFormatter, ReportErrorsAfter, and IsRequired.
    ///</summary>
    override protected void TransferProperties() {
      base.TransferProperties();
      RequiredTextCondition cond =  (RequiredTextCondition) fValidatorAction.Condition;
      cond.UnassignedValues = UnassignedValues;
      cond.UnassignedCaseInsensitive = UnassignedCaseInsensitive;
    }
  }
}
