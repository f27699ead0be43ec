using System.ComponentModel;
using System.Web.UI;

namespace GarlaNia.DES
{
	/// <summary>
  /// A constant value that is used in the calculation.
  /// </summary>
	public class ConstantCalcItem : BaseCalcItem {
    
    //============ Properties
    /// <summary>
    /// Gets and sets a constant number to use.
    /// </summary>
    [
      Description("Gets and sets a number (type of double) to use in the expression."),
      Category("Calculation"),
      DefaultValue(1.0),
      NotifyParentProperty(true)]
    public virtual double Constant{
			get {
        return fConstant;
			}
			set { 
        fConstant = value;
      }
    }
    
    
    /// <summary>
    /// A read-only property to get the name of this object. It is the best name to use when debugging.
    /// </summary>
    [
    Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ] 
    public override string Name {
      get { 
        // The name uses the current culture, so 1.5 may read "Add 1,5".
        return Operator.ToString() + " " + fConstant.ToString();
      }
    }

    /// <summary>
    /// The JavaScript function used to process this object.
    /// </summary>
    [
    Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ] 
    protected override string CalcFunctionName {
      get {
        return "DES_CalcConst";
      }
    }
    
    //============ Methods
    /// <summary>
    /// Returns the value of the Constant property
    /// </summary>
    /// <returns></returns>
    public override double CalculateBody() {
      return Constant;
    }

    //.................................................................
    /// <summary>
    /// Translates the properties of this calculation list into the JavaScript code to represent it in 
    /// the client side.
    /// </summary>
    /// <param name="pAction"></param>
    /// <param name="pScriptBuilder"></param>
    protected override void DefinePropertiesBody (CalculationAction pAction, ScriptBuilder pScriptBuilder) {
      pScriptBuilder.RegisterValue("Const", Constant);
    }
    
    /// <summary>
    /// Builds a string to describe this constant.
    /// </summary>
    /// <returns></returns>
    protected override string DescribeExpressionBody() {
      // Uses the current culture's number format; the text is descriptive only and is never parsed
      // back.
      return Constant.ToString();
    }
    
    //============ Variables
		/// <summary>
		/// Stores the Constant property value.
		/// </summary>
    protected double fConstant = 1;

    //============ Constructors

    /// <summary>
    /// Default Constructor
    /// </summary>
    public ConstantCalcItem ()  {
    }

    /// <summary>
    /// Constructor with an operator
    /// </summary>
    /// <param name="pOperator"></param>
    public ConstantCalcItem (CalcOperator pOperator ) : base(pOperator) {
    }

    /// <summary>
    /// Constructor with an operator and constant
    /// </summary>
    /// <param name="pOperator"></param>
    /// <param name="pConstant"></param>
    public ConstantCalcItem (CalcOperator pOperator, double pConstant ) : base(pOperator) {
      Constant = pConstant;
    }


	}
}
