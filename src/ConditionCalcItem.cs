using System;
using System.ComponentModel;
using System.Collections;
using System.Web.UI;

namespace GarlaNia.DES
{
  /// <summary>
  /// Adds a Condition object to the CalculationController so you can choose between an expression or another 
  /// expression to calculate.
  /// </summary>
	[
  ControlBuilder(typeof(CalculationControlBuilder))
  ]
	public class ConditionCalcItem : BaseCalcItem
	{
    #region Constructors
    /// <summary>
    /// Default constructor
    /// </summary>
    public ConditionCalcItem()
    {
    }
    
    /// <summary>
    /// Constructor that set the Operator propety
    /// </summary>
    /// <param name="pOperator"></param>
    public ConditionCalcItem (CalcOperator pOperator ) : base(pOperator) {
    }

    /// <summary>
    /// Constructor that sets the Operator and Condition properties
    /// </summary>
    /// <param name="pOperator"></param>
    /// <param name="pCondition"></param>
    public ConditionCalcItem (CalcOperator pOperator, BaseCondition pCondition) : base(pOperator) {
      Condition = pCondition;
    }
    #endregion
    
    #region Properties

    /// <summary>
    /// A Condition that chooses which expression to calculate (ExpressionWhenTrue and ExpressionWhenFalse).
    /// This object is used to find this object at runtime. Hence, it is only a container to help identify
    /// the ControlToEvaluate to use at runtime.
    /// </summary>
    [
    Description("A Condition that selects between ExpressionWhenTrue and ExpressionWhenFalse."),
    Category("Calculation"),
    TypeConverter(typeof(GarlaNia.DES.OneConditionTypeConverter)),
    Editor(typeof(GarlaNia.DES.EnablerConditionUITypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    MergableProperty(false)
		]
		public virtual BaseCondition Condition {
      get { 
        // The condition is stored as the only element of a collection so it can be persisted as
        // inner content; an empty collection means no condition.
        if (fConditionContainer.Count == 0) {
          return null;
        } else {
          return (BaseCondition) fConditionContainer[0];
        }
      }
      set {
        // Assigning replaces any existing condition, so at most one is ever held; assigning null
        // removes it.
        fConditionContainer.Clear();
        if (value != null) {
          fConditionContainer.Add(value);
          // A condition set before the owner is known gets its owner later in SetOwner.
          if (Owner != null) 
            value.Owner = Owner;
        }
      }
    }
    
    //--------------------------------
    /// <summary>
    /// Provides access to the collection
    /// </summary>
    [
    PersistenceMode(PersistenceMode.InnerProperty),
    NotifyParentProperty(true),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
    Browsable(false)
    ]  
    public ConditionCollection ConditionContainer {
      get {
        return fConditionContainer;
      }
    }
    //--------------------------------
    /// <summary>
    /// Assign an expression that calculates when the Condition evaluates to true. This will
    /// be calculated: if ((condition's statement) is true)
    /// </summary>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		NotifyParentProperty(true),
    PersistenceMode(PersistenceMode.InnerProperty),
    TypeConverter(typeof(GarlaNia.DES.CalcListConverter)),
    Editor(typeof(GarlaNia.DES.CalcListCollectionEditor), typeof(System.Drawing.Design.UITypeEditor)),
    MergableProperty(false),
		Category("Calculation"),
    Description("An expression that is calculated when the Condition evaluates as 'success'.")
		]
    public virtual CalcList ExpressionWhenTrue {
      get { 
        return fExpressionWhenTrue;
      }
    }
    
    //--------------------------------
    /// <summary>
    /// Assign an expression that calculates when the Condition evaluates to false. This will
    /// be calculated: if ((condition's statement) is false)
    /// </summary>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		NotifyParentProperty(false),
    PersistenceMode(PersistenceMode.InnerProperty),
    TypeConverter(typeof(GarlaNia.DES.CalcListConverter)),
    Editor(typeof(GarlaNia.DES.CalcListCollectionEditor), typeof(System.Drawing.Design.UITypeEditor)),
    MergableProperty(false),
		Category("Calculation"),
    Description("An expression that is calculated when the Condition evaluates as 'failed'.")
		]
    public virtual CalcList ExpressionWhenFalse {
      get { 
        return fExpressionWhenFalse;
      }
    }
    //--------------------------------
    /// <summary>
    /// When Condition can't be evaluated, use this mode to select what to do with the calculation.
    /// </summary>
    [
    Description("Determines how the calculation works when the Condition evaluates as 'cannot evaluate'."),
    Category("Calculation"),
    DefaultValue(CalcCondCannotEvalMode.Error)
    ] 
    public virtual CalcCondCannotEvalMode CannotEvalMode {
      get {
        return fCannotEvalMode;
      }
      set {
        fCannotEvalMode = value;
      }
    }
    
    //--------------------------------
    /// <summary>
    /// When true, when the condition evaluates to false, indicate the calculation is invalid. Use this when
    /// ExpressionWhenFalse is not needed.
    /// </summary>
    [
    Category("Calculation"),
    Description("When true, do not use ExpressionWhenFalse. Instead, treat it as an error. When false, use ExpressionWhenFalse."),
    DefaultValue(false)
    ] 
    public virtual bool InvalidWhenFalse {
      get {
        return fInvalidWhenFalse;
      }
      set {
        fInvalidWhenFalse = value;
      }
    }
    
    //..................................................
    /// <summary>
    /// A read-only property to get the name of this object. It is the best name to use when debugging.
    /// </summary>
    public override string Name {
      get { 
        if (Condition == null)
          return Operator.ToString() + " [Unknown Condition]";
        else
          return Operator.ToString() + " " + Condition.Describe();
      }
    }
    
    /// <summary>
    /// The JavaScript function used to process this object.
    /// </summary>
    protected override string CalcFunctionName {
      get {
        return "DES_CalcCond";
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
      
      // Both branches get this item as naming parent, so their items are named under it.
      if (Condition != null) 
        Condition.Owner = pOwner;
      ExpressionWhenTrue.SetOwner(pOwner, this);
      ExpressionWhenFalse.SetOwner(pOwner, this);
    }


    /// <summary>
    /// Search this and its child elements for a match for the ID property.
    /// Returns null when not found.
    /// </summary>
    /// <param name="pID"></param>
    /// <returns></returns>
    public override BaseCalcItem FindByID(string pID) {
      BaseCalcItem itemFound = ExpressionWhenTrue.FindByID(pID);
      if (itemFound == null) 
        itemFound = ExpressionWhenFalse.FindByID(pID);
        
      return itemFound;
    }
    //.................................................................
    /// <summary>
    /// Internal: Used by CalculationAction to collect the client ids of the controls referenced by 
    /// this expression, so it can build the DES_Pages variable.
    /// </summary>
    /// <param name="pClientIDs">A collection of the unique client ids stored as keys. Use AddClientID() to add to it.</param>
    protected internal override void CollectClientIDs(System.Collections.Hashtable pClientIDs) {
      // The client IDs of every control the condition reads are collected so the page can evaluate
      // it in the browser.
      if (Condition == null)
        throw new DESException(GetName() + "Condition is not assigned.");
      
      bool done = false;
      int i = 0;
      // GetControl is called with rising indexes until it returns null; a control missing partway
      // stops the loop there.
      while (! done) {
        Control ctrl = Condition.GetControl(i);
        if (ctrl != null) 
          CalcList.AddClientID(pClientIDs, ctrl);
        else
          done = true;
        i++;
      }
      // Both branches are collected, whatever the condition's outcome, because the outcome is only
      // known when the calculation runs.
      ExpressionWhenTrue.CollectClientIDs(pClientIDs);
      ExpressionWhenFalse.CollectClientIDs(pClientIDs);
    }  
    //.................................................................
    /// <summary>
    /// Calculate the value of the list of expressions
    /// </summary>
    /// <returns></returns>
    public override double CalculateBody() {
      if (Condition == null)
        throw new DESException(GetName() + "Condition is not assigned.");
      // A condition that reads the owning CalculationController would depend on the result it is
      // computing, so this is refused.
      if (Condition is BaseOneFieldCondition)
        if (((BaseOneFieldCondition) Condition).ControlToEvaluate == Owner) 
          throw new DESException(GetName() + "Condition.ControlIDToEvaluate points to the owning CalculationController.");

      // LastEvaluateResult is read only after Evaluate runs here, so it reflects this evaluation.
      Condition.Evaluate();
      double result = 0;
      switch (Condition.LastEvaluateResult) {
        case ConditionEvaluateResult.True:
          result = ExpressionWhenTrue.Calculate();
          break;
        case ConditionEvaluateResult.False:
          // With InvalidWhenFalse, a false outcome stops the calculation and ExpressionWhenFalse
          // is never used.
          if (InvalidWhenFalse) 
            throw new DESCalculationException("InvalidWhenFalse is true.");
          else
            result = ExpressionWhenFalse.Calculate();
          break;
        case ConditionEvaluateResult.CannotEvaluate:
          switch (CannotEvalMode) {
          case CalcCondCannotEvalMode.Error:
            throw new DESCalculationException("Cannot evaluate Condition");
          case CalcCondCannotEvalMode.Zero:
            // Zero makes this item contribute 0 through its operator: it adds nothing, but
            // multiplies the total to 0 and fails on Divide.
            result = 0;
            break;
          case CalcCondCannotEvalMode.True:
            result = ExpressionWhenTrue.Calculate();
            break;
          case CalcCondCannotEvalMode.False:
            result = ExpressionWhenFalse.Calculate();
            break;
          }
          break;
        
      }
      
      return result;
    }
    
    //.................................................................
    /// <summary>
    /// Translates the properties of this calculation list into the JavaScript code to represent it in 
    /// the client side.
    /// </summary>
    /// <param name="pAction"></param>
    /// <param name="pScriptBuilder"></param>
    protected override void DefinePropertiesBody (CalculationAction pAction, ScriptBuilder pScriptBuilder) {
      if (Condition == null)
        throw new DESException(GetName() + "Condition is not assigned.");
      if (Condition is BaseOneFieldCondition)
        if (((BaseOneFieldCondition) Condition).ControlToEvaluate == Owner) 
          throw new DESException(GetName() + "Condition.ControlIDToEvaluate points to the owning CalculationController.");
      
      // The enum goes out as its integer, so the client script relies on the order Error, Zero,
      // True, False being 0 to 3.
      pScriptBuilder.RegisterValue("CEMd", Convert.ToInt32(CannotEvalMode));
      pScriptBuilder.RegisterValue("InvWF", InvalidWhenFalse);
      
      // An empty branch writes no ExpT or ExpF array at all.
      ExpressionWhenTrue.DefineProperties(pAction, pScriptBuilder, "ExpT");
      ExpressionWhenFalse.DefineProperties(pAction, pScriptBuilder, "ExpF"); 
      
      // Put the definition of the condition
      Condition.CreateClientSideObject(pScriptBuilder, "Cond");
      // Besides its client object, the condition may register its own script on the page.
      Condition.DefineJavaScript(pAction.DESPage);
    }

    /// <summary>
    /// Evaluates this list and builds a string to describe it.
    /// </summary>
    /// <returns></returns>
    protected override string DescribeExpressionBody() {
      string condition = "[Unknown Condition]";
      if (Condition != null) 
        condition = ("( " + Condition.Describe() + " ) ");
      // The text shows the ELSE branch even when it is empty, and shows "[report an error]" in its
      // place when InvalidWhenFalse is set.
      return "IF " + condition + " THEN " + ExpressionWhenTrue.DescribeExpression() + " ELSE " + (InvalidWhenFalse ? "[report an error]" : ExpressionWhenFalse.DescribeExpression());
    }
    
    #endregion
    
    //============ Variables
    /// <summary>
    /// The collection the contains the condition.
    /// </summary>
    protected ConditionCollection fConditionContainer = new ConditionCollection();
		/// <summary>
		/// The value of the ExpressionWhenTrue property.
		/// </summary>
    protected CalcList fExpressionWhenTrue = new CalcList();
		/// <summary>
		/// The value of the ExpressionWhenFalse property.
		/// </summary>
    protected CalcList fExpressionWhenFalse = new CalcList();

		/// <summary>
		/// The value of the CannotEvalMode property.
		/// </summary>
    protected CalcCondCannotEvalMode fCannotEvalMode;

		/// <summary>
		/// The value of the InvalidWhenFalse property.
		/// </summary>
    protected bool fInvalidWhenFalse;
	}
}
