using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace GarlaNia.DES {
  ///<summary>
  /// BaseRangeValidator is an abstract class that provides the properties
  /// for all range validator types. Refer to the validator classes
  /// that inherit from BaseRangeValidator, such as 
  /// <see cref="NumericRangeValidator"/>, for some examples.
  ///</summary>
  [ System.ComponentModel.Designer(typeof(BaseRangeValidatorDesigner)) ]
  public abstract class BaseRangeValidator : BaseOneFldValidator {
    ///<summary>
    /// Initializes a new instance.
    ///</summary>
    public BaseRangeValidator() {}

    ///<summary>
    /// This constructor lets you initialize the most commonly used properties.
    ///</summary>
    public BaseRangeValidator(string pErrorMessage, string pGroup, string pControlIDToEvaluate, string pMinimum, string pMaximum)
      : base( pErrorMessage, pGroup,  pControlIDToEvaluate) {	Minimum = pMinimum; Maximum = pMaximum; }

    ///<summary>
    /// This constructor lets you initialize the most commonly used properties. Suitable if you do not
    /// need a LookupID.
    ///</summary>
    public BaseRangeValidator( BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, 
			string pErrorMessage, string pSummaryErrorMessage, string pGroup, string pControlIDToEvaluate, 
			string pMinimum, string pMaximum)
      : base( pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pGroup,  pControlIDToEvaluate) {
			Minimum = pMinimum; Maximum = pMaximum; }
    ///<summary>
    /// This constructor lets you initialize the most commonly used properties.
    ///</summary>
    public BaseRangeValidator( BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
      string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID,
      string pSummaryErrorMessageLookupID, string pGroup, string pControlIDToEvaluate,
      string pMinimum, string pMaximum)
      : base ( pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID,
      pSummaryErrorMessageLookupID, pGroup,  pControlIDToEvaluate) { 
			Minimum = pMinimum; Maximum = pMaximum; }
    ///<summary>
    /// This constructor lets you initialize the most commonly used properties.
    ///</summary>
    public BaseRangeValidator( BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
      string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID,
      string pSummaryErrorMessageLookupID, string pGroup, System.Web.UI.Control pControlToEvaluate,
      string pMinimum, string pMaximum)
      : base ( pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID,
      pSummaryErrorMessageLookupID, pGroup,  pControlToEvaluate) {
			Minimum = pMinimum; Maximum = pMaximum; }

    protected string fMinimum = "";
    ///<summary>
    /// The value of the minimum range is one of the DataTypes expressed 
    /// as a string. The string parses appropriately based on the DataType. 
    /// For Numbers and Dates, this is done according to the current culture. 
    /// If the DataType is a String, the string is taken natively-no quotes necessary.
    /// For a range that has no minimum value, keep this empty.
    ///</summary>
    [System.ComponentModel.Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
    [System.ComponentModel.DefaultValue("")]
    [System.ComponentModel.Category("Condition")]
    [System.ComponentModel.Description("A string representing the minimum value of the range. Its format must be compatible with the DataType property. Leave blank to use no minimum.")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 100)]
    public virtual string Minimum { get { return(fMinimum); } set { fMinimum=value; } }

    /// <summary>
    /// This is a convenience property to expose Minimum as its native type
    /// instead of a string.
    /// </summary>
		[ System.ComponentModel.Bindable(true), 
      System.ComponentModel.Browsable(false), 
      DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden) ]
    public virtual object MinimumAsNative { 
      get { return( DESTypeConverter.ConvertFrom(Minimum) ); }
      set { Minimum = GarlaNia.DES.DESTypeConverter.NativeToString(this, value); } }

    protected string fMaximum = "";
    /// <summary>
    /// The value of the maximum range is one of the DataTypes expressed 
    /// as a string. The string parses appropriately based on the DataType. 
    /// For Numbers and Dates, this is done according to the current culture. 
    /// If the DataType is a String, the string is taken natively-no quotes necessary.
    /// Keep this empty for there to be no maximum value.
    /// </summary>
    [System.ComponentModel.Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
    [System.ComponentModel.DefaultValue("")]
    [System.ComponentModel.Category("Condition")]
    [System.ComponentModel.Description("A string representing the maximum value of the range. Its format must be compatible with the DataType property. Leave blank to use no maximum.")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 110)]
    public virtual string Maximum { get { return(fMaximum); } set { fMaximum = value; } }

    /// <summary>
    /// This is a convenience property to expose Maximum as its native type
    /// instead of a string.
    /// </summary>
    [ System.ComponentModel.Browsable(false), 
      System.ComponentModel.Bindable(true),
			DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden) ]
    public virtual object MaximumAsNative { 
      get { return( DESTypeConverter.ConvertFrom(Maximum) ); }
      set { Maximum = GarlaNia.DES.DESTypeConverter.NativeToString(this, value); } }

    ///<summary>
    /// Transfers the Minimum and Maximum properties.
    ///</summary>
    override protected void TransferProperties() { 
			base.TransferProperties();
			BaseRangeCondition cond =	(BaseRangeCondition) fValidatorAction.Condition;
			cond.Minimum = Minimum;
			cond.Maximum = Maximum;
		}
  }
}
