using System;
using System.ComponentModel;
using System.Web.UI;

namespace GarlaNia.DES {

  //-------------------------------------------------
  /// <exclude/>

  public enum CalcCondCannotEvalMode {
    Error,
    Zero,
    True,
    False
  }

  //---------------------------------------------------
  /// <summary>
  /// Delegate method for adjusting or vetoing the result of a calculation item.
  /// </summary>
  public delegate double CalcEventHandler(CalculationController  pOwningController, BaseCalcItem  pCalcItem, double pResult, ref bool pCalculationValid);
  
  //-----------------------------------------------
	/// <summary>
  /// Base class for all items to be added to the owning CalculationController's Expression.
  /// </summary>
  /// <remarks>
  /// In the Expression list, any item with the Enabled property of false will not participate
  /// in the calculation.
  /// </remarks>
	public abstract class BaseCalcItem : INamingObject {
    //============ Properties

    //---------------------
		/// <summary>
    /// The CalculationController that owns this object.
    /// </summary>
    [
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
      Browsable(false)
    ]           
    public CalculationController Owner {
      get { 
        return fOwner; 
      }
    }
    
    /// <summary>
    /// INamingObject: Gets and sets the parent INamingObject.
    /// </summary>
    [
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
      Browsable(false)
    ]           
    public INamingObject ParentNamingObject {
      get { 
        return fParentNamingObject; 
      }
      set { 
        fParentNamingObject = value; 
      }
    }
    
    /// <summary>
    /// Must use this before using any of the other methods. For most custom CalcItems, it is not needed.
    /// </summary>
    /// <param name="pOwner">The owning CalcController</param> 
    /// <param name="pParentNamingObject">Provide if present</param> 
    internal virtual void SetOwner (CalculationController pOwner, INamingObject pParentNamingObject) {
      fOwner = pOwner;
      fParentNamingObject = pParentNamingObject;
    }

    
    //------------------------ 
    /// <summary>
    /// Indicates if this object is used int the calculation.
    /// </summary>
    [
    Category("Behavior"),
    DefaultValue(true),
    Description("Determines if this Item is used in the calculation. When false, it is not and simply skipped.")
    ] 
    public virtual bool Enabled {
      get {
        return fEnabled;
      }
      set {
        fEnabled = value;
      }
    }
    
    //------------------------ 
    /// <summary>
    /// An optional ID you add so you can find this object in the Expression. Useful when coding.
    /// </summary>
    [
    Category("Misc"),
    DefaultValue(""),
    Description("An optional ID used to allow a search for this element throughout the Expression. Leave it blank if not programmatically searching for this object."),
    NotifyParentProperty(true)
    ] 
    public string ID {
      get { 
        return fID;
      }
      set {
        fID = value.Trim();
      }
    }
    
    //-------------------------------
    /// <summary>
    /// Gets and sets the Operator for this element.
    /// </summary>
    [
      Category("Calculation"),
      NotifyParentProperty(true),
      Description("Determines if this value is added, subtracted or multiplied against values previously added. If there are no previous values, it calculates against 0."),
      DefaultValue(CalcOperator.Add)
    ]     
    public virtual CalcOperator Operator {
      get {
        return fOperator;
      }
      set {
        fOperator = value;
      }
    }
    //----------------- CustomCalcFunctionName
    /// <summary>
    /// Assigns a client-side function to call after this object goes through its calculation. You can have the custom calcuation affect
    /// the overall calculation (easy to do), detect errors in its calculation (complicated), or handle the
    /// exception produced by an error (impossible to do).
    /// </summary>
    [
    Description("Provides a client side function that is called after this object runs its calculations. Lets you extend the function, detect errors, or handle errors."),
    Category("Behavior"),
    DefaultValue("")
    ] 
    public virtual string CustomCalcFunctionName {
      get {
        return fCustomCalcFunctionName;
      }
      set {
        fCustomCalcFunctionName = value.Trim();
      }
    }
    //------------------CustomCalculation
    /// <summary>
    /// Optional: Provide a delegate to this property to go through the result after the calculation to modify its results,
    /// or to veto the calculation. Delegates only work when runing on the server.
    /// </summary>
    public CalcEventHandler CustomCalculation;
    
       
    //-------------------------------
    /// <summary>
    /// A read-only property to get the name of this object. It is the best name to use when debugging.
    /// </summary>
    [
     Browsable(false),
     DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ] 
    public virtual string Name {
      get { 
        return this.GetType().Name;
      }
    }
    
    //------------------------
    /// <summary>
    /// The name of the JavaScript function to call for Calculation.
    /// </summary>
    [
      Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ] 
    protected abstract string CalcFunctionName {
      get;
    }

    
    //============ Methods
    
    //-----------------------------------
    /// <summary>
    /// Search this and its child elements for a match for the ID property.
    /// Returns null when not found.
    /// </summary>
    /// <param name="pID"></param>
    /// <returns></returns>
    public virtual BaseCalcItem FindByID(string pID) {
      if (pID == ID)
        return this;
      else
        return null;
    }
    
    /// <summary>
    /// Internal: Used by CalculationAction to collect the client ids of the controls referenced by 
    /// this expression, so it can build the DES_Pages variable.
    /// </summary>
    /// <param name="pClientIDs">A collection of the unique client ids stored as keys. Use AddClientID() to add to it.</param>
    protected internal virtual void CollectClientIDs(System.Collections.Hashtable pClientIDs) {
    }

    //........................................................

    /// <summary>
    /// This runs the calculation. When sucessful, its validation does not last. After
    /// returning a result, its validation is cleared. This way, everything should be cleared
    /// for the next calculation.
    /// </summary>
    /// <returns></returns>
    public virtual double Calculate() {
      // The result is set to 0 and valid to true before the body runs, so the delegate sees clean
      // values every time.
      double result = 0;
      bool valid = true;
      try {
        result = CalculateBody();
        if (CustomCalculation != null) {
          // The delegate can replace the result, and can veto it by setting valid to false, which
          // throws below.
          result = CustomCalculation(Owner, this, result, ref valid);
        }
      }
      catch (System.Exception ex) {
        // When there is a delegate, a failed body becomes a result of 0 with valid false; the
        // delegate decides whether the calculation stands, and if valid stays false the exception
        // below replaces the original one.
        if (CustomCalculation != null) {
          valid = false;
          result = 0;
          result = CustomCalculation(Owner, this, result, ref valid);
        }
        else {
          // With no delegate the original exception is rethrown; "throw ex" resets its stack trace
          // to this line.
          throw ex;
        }
      }
      if (!valid) {
        throw new DESCalculationException("CustomCalculation indicates invalid");
      }
      
      return result;
    }

    /// <summary>
    /// Implemented by the subclass to do the work of calculating its value.
    /// </summary>
    /// <returns></returns>
    public abstract double CalculateBody();
    
    //........................................................
    /// <summary>
    /// Translates the properties of this calculation list into the JavaScript code to represent it in 
    /// the client side.
    /// </summary>
    /// <param name="pAction">The Action object so it can get the assignment script text.</param>
    /// <param name="pScriptBuilder"></param>
    public virtual void DefineProperties (CalculationAction pAction, ScriptBuilder pScriptBuilder) {
      // A disabled item writes no properties, leaving an empty client object in the array that
      // CalcList opens for it.
      if (Enabled) {
        // convert our CalcOperator to a number
        int opNum = 0;
        switch (Operator) {
            case CalcOperator.Add: 
                opNum = 0;
                break;
            case CalcOperator.Subtract: 
                opNum = 1;
                break;
            case CalcOperator.Multiply: 
                opNum = 2;
                break;
            case CalcOperator.Divide: 
                opNum = 3;
                break;
        }
        pScriptBuilder.RegisterValue("Op", opNum);
        pScriptBuilder.RegisterMethod("Calc", CalcFunctionName);
        if (CustomCalcFunctionName.Length > 0) {
          pScriptBuilder.RegisterMethod("CCalc", CustomCalcFunctionName);
          // The ID is sent only together with a custom client function.
          if (ID.Length > 0)
            pScriptBuilder.RegisterValue("ID", ID);
        }
        DefinePropertiesBody(pAction, pScriptBuilder);
      }
    }
    
    /// <summary>
    /// Implemented by the subclasses to write properties to the JavaScript object
    /// </summary>
    /// <param name="pAction">The Action object so it can get the assignment script text.</param>
    /// <param name="pScriptBuilder"></param>
    protected abstract void DefinePropertiesBody (CalculationAction pAction, ScriptBuilder pScriptBuilder );
      
    //.................................................................
    /// <summary>
    /// INamingObject: Gets the name for this object, which is based off of recursively collecting the object names.
    /// </summary>
    /// <returns></returns>
    public virtual string GetName() {
      string name = "";
      if (ParentNamingObject != null) {
        name = ParentNamingObject.GetName();
      }
      // The index reflects the current position in the list, so inserting or removing items
      // changes the names of those after them.
      if (ParentNamingObject is CalcList)
        name += "Expression[" + ((CalcList) ParentNamingObject).IndexOf(this) + "].";
      return name;
    }

    //-----------------------------
    /// <summary>
    /// Create a string that describes the expression. Good for debugging.
    /// </summary>
    /// <returns></returns>
    public virtual string DescribeExpression() {
      string result = "";
      if (Enabled) {
        switch (Operator) {
          case CalcOperator.Add:
            result = "+ ";
            break;
          case CalcOperator.Subtract:
            result = "- ";
            break;
          case CalcOperator.Multiply:
            result = "* ";
            break;
          case CalcOperator.Divide:
            result = "/ ";
            break;
        }
        // Each part ends with a space, so CalcList can join the parts without adding separators.
        result = result + DescribeExpressionBody() + " ";
      }
      return result;
    }
    
    /// <summary>
    /// Subclasses have a chance to create their own custom description.
    /// </summary>
    /// <returns></returns>    
    protected abstract string DescribeExpressionBody();
    
    
    //============ Variables
    
    
    
    ///<Summary>The owning CalculationController</Summary>
    protected CalculationController fOwner = null;
    
		///<Summary>The INamingObject that owns this object</Summary>
		protected INamingObject fParentNamingObject = null;


    
    ///<Summary>The Operator property value (Operator)</Summary>
    protected CalcOperator fOperator;
    

    
    
    ///<Summary>The Enabled property value (Enabled)</Summary>
    protected bool fEnabled = true;
    
    ///<Summary>The ID property value (ID)</Summary>
    protected string fID = "";
    
    ///<Summary>The CustomCalcFunctionName property value (CustomCalcFunctionName)</Summary>
    protected string fCustomCalcFunctionName = "";
    
    
    //============ Constructors

    /// <summary>
    /// Default constructor
    /// </summary>
    public BaseCalcItem() {
    }

    public BaseCalcItem(CalcOperator pOperator) {
      // Goes through the virtual Operator setter, so an override runs during construction.
      Operator = pOperator;
    }

	}
}
