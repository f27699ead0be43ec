using System;
using System.ComponentModel;
using System.Web.UI;

namespace GarlaNia.DES
{
	/// <summary>
  /// This object has a BaseNumberTextBox object that must exist within the owning CalculationController.
  /// When calculating, it uses a value from this textbox based on its IsValid property.
  /// </summary>
	public class NumericTextBoxCalcItem  : BaseCalcItem {
    
    #region Contructors
    /// <summary>
    /// Default constructor
    /// </summary>
    public NumericTextBoxCalcItem () {
    }

    /// <summary>
    /// Contructor that also sets the Operator
    /// </summary>
    /// <param name="pOperator"></param>
    public NumericTextBoxCalcItem (CalcOperator pOperator) : base(pOperator) {
    }

    /// <summary>
    /// Constructor that also sets the Operator and TextBoxControlID properties
    /// </summary>
    /// <param name="pOperator"></param>
    /// <param name="pTextBoxControlID"></param>
    public NumericTextBoxCalcItem (CalcOperator pOperator, string pTextBoxControlID) : base(pOperator) {
      // Sets the ID through TextBoxConnection, which is created here while Owner is still null;
      // SetOwner fills in the owner later.
      TextBoxControlID = pTextBoxControlID;
    }

    /// <summary>
    /// Constructor that also sets the Operator and TextBoxInstance properties
    /// </summary>
    /// <param name="pOperator"></param>
    /// <param name="pTextBoxInstance"></param>
    public NumericTextBoxCalcItem (CalcOperator pOperator, BaseNumberTextBox pTextBoxInstance) : base(pOperator) {
      TextBoxInstance = pTextBoxInstance;
    }
    #endregion
    
    #region Properties
    /// <summary>
    /// When true and this object's text box has an invalid value, use 0 as its value.
    /// When false, assume the calculation is invalid.
    /// </summary>
    [
    Description("Determines if an invalid value is in the textbox. When true, it uses 0. When false, it stops the calculation."),
    NotifyParentProperty(true),
    Category("Behavior"),
    DefaultValue(true)
    ] 
    public virtual bool InvalidIsZero {
      get { 
        return fInvalidIsZero;
      }
      set {
        fInvalidIsZero = value;
      }
    }
    //..................................................  
    /// <summary>
    /// When true and this object's text box is blank, use 0 as its value.
    /// When false, assume the calculation is invalid.
    /// </summary>
    [
    Category("Behavior"),
    NotifyParentProperty(true),
    Description("Determines if an blank value is in the textbox. When true, it uses 0. When false, it stops the calculation."),
    DefaultValue(true)
    ] 
    public virtual bool BlankIsZero {
      get { 
        return fBlankIsZero;
      }
      set {
        fBlankIsZero = value;
      }
    }

    //..................................................  
		/// <summary>
		/// The control ID to the BaseNumberTextBox object. Alternatively assign it
		/// a control instance to TextBoxInstance.
		/// </summary>
    [
      DefaultValue(""),
      Category("Calculation"),
      Description("The ID to an IntegerTextBox, DecimalTextBox, or CurrencyTextBox. Alternatively, you can programmatically assign a control instance to TextBoxInstance."),
      Editor(typeof(NTBControlConnectionTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
      NotifyParentProperty(true)
    ]     
    public virtual string TextBoxControlID{
			get {
        return TextBoxConnection.ControlID;
			}
			set { 
        TextBoxConnection.ControlID = value;
      }
    }
    
    //..................................................  
    /// <summary>
    /// Gets and sets the instance (reference) to the specified BaseNumberTextBox.
    /// </summary>
    [
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
      Browsable(false)
    ]     
    public virtual BaseNumberTextBox TextBoxInstance{
			get {
        return (BaseNumberTextBox) TextBoxConnection.ControlInstance;
			}
			set { 
        TextBoxConnection.ControlInstance = value;
      }
    }
    
    //..................................................  
    /// <summary>
    /// Provides access to the NumericTextBoxControlConnection instance for the TextBoxControlID
    /// and TextBoxInstance properties.
    /// </summary>
    [
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
      Browsable(false)
    ]     
    public virtual NumericTextBoxControlConnection TextBoxConnection {
      get {
        // Created lazily on first use, with whatever Owner the item has at that moment; SetOwner
        // updates it.
        if (fTextBoxConnection == null) 
          fTextBoxConnection = new NumericTextBoxControlConnection(this.Owner, false, "TextBoxControlID", this);
        return fTextBoxConnection;
      }
    }
    
    /// <summary>
    /// A read-only property to get the name of this object. It is the best name to use when debugging.
    /// </summary>
    public override string Name {
      get { 
        string result = Operator.ToString() + " TextBox: ";
        if (TextBoxControlID.Length > 0)
          result += this.TextBoxControlID;
        else
          result += "unknown";
        return result;
      }
    }

    /// <summary>
    /// The JavaScript function used to process this object.
    /// </summary>
    protected override string CalcFunctionName {
      get {
        return "DES_CalcNumTB";
      }
    }
    
    #endregion
    
    #region Methods
    /// <summary>
    /// Must use this before using any of the other methods. Call before EvaluateOnPage()
    /// because this code will set the ControlToValidate for you. For most custom CalcItems, it is not needed.
    /// </summary>
    /// <param name="pOwner">The owning CalcController</param> 
    /// <param name="pParentNamingObject">Provide if present</param> 
    internal override void SetOwner (CalculationController pOwner, INamingObject pParentNamingObject) {
      base.SetOwner(pOwner, pParentNamingObject);
      // The connection keeps its own owner, which must follow the item's owner so control IDs
      // resolve within the right CalculationController.
      TextBoxConnection.Owner = pOwner;
    }

    //.................................................................
    /// <summary>
    /// Internal: Used by CalculationAction to collect the client ids of the controls referenced by 
    /// this expression, so it can build the DES_Pages variable.
    /// </summary>
    /// <param name="pClientIDs">A collection of the unique client ids stored as keys. Use AddClientID() to add to it.</param>
    protected internal override void CollectClientIDs(System.Collections.Hashtable pClientIDs) {
      // TextBoxInstance must resolve to a control here; a missing textbox cannot be added to the
      // table.
      CalcList.AddClientID(pClientIDs, TextBoxInstance);
    }


    //.................................................................
    /// <summary>
    /// Calculate the value of the specified textbox
    /// </summary>
    /// <returns></returns>
    public override double CalculateBody() {
      BaseNumberTextBox tb = TextBoxInstance;
      // Blank is checked before the value is read, so BlankIsZero governs empty boxes and
      // InvalidIsZero only governs non-empty text that GetValue cannot parse.
      if (tb.IsEmpty) {
        if (BlankIsZero)
          return 0;
        else
          throw new GarlaNia.DES.DESCalculationException("Blank textbox");
      }
      else {
        object n = tb.GetValue();
        if (n == null) {
          if (InvalidIsZero)
            return 0;
          else 
            throw new GarlaNia.DES.DESCalculationException("Invalid textbox");
        }
        else
          if (n is double)
          return (double) n;
        else if (n is int)
          return (int) n;
        else 
          throw new NotSupportedException("The NumericTextBox class is not supported. Manufacturor issue.");
      }
    }

    #endregion
    
    //=================== Protected
    //.................................................................
    /// <summary>
    /// Translates the properties of this calculation list into the JavaScript code to represent it in 
    /// the client side.
    /// </summary>
    /// <param name="pAction"></param>
    /// <param name="pScriptBuilder"></param>
    protected override void DefinePropertiesBody (CalculationAction pAction, ScriptBuilder pScriptBuilder) {
      // The client finds the textbox by its rendered ClientID, not by the server ID.
      pScriptBuilder.RegisterValue("CID", TextBoxInstance.ClientID);
      pScriptBuilder.RegisterValue("InvZ", InvalidIsZero);
      pScriptBuilder.RegisterValue("BlkZ", BlankIsZero);
    }

    //.................................................................
    
    /// <summary>
    /// Evaluates this list and builds a string to describe it.
    /// </summary>
    /// <returns></returns>
    protected override string DescribeExpressionBody() {
      if (TextBoxControlID.Length > 0)
        return TextBoxControlID;
      else
        return "unknown TextBox";
    }

    
    //================= Variables
		/// <summary>
		/// Stores the control connection object
		/// </summary>
    protected  NumericTextBoxControlConnection fTextBoxConnection = null;
		/// <summary>
		/// Stores the InvalidIsZero property value.
		/// </summary>
    protected bool fInvalidIsZero =true;

		/// <summary>
		/// Stores the BlankIsZero property value.
		/// </summary>
    protected bool fBlankIsZero = true;


	}
}
