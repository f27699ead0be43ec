using System;
using System.ComponentModel;
using System.Collections;
using System.Web.UI;

namespace GarlaNia.DES
{
	/// <summary>
  /// This object is a parenthesis that holds a CalcList for calculation.
  /// </summary>
	public class ParenthesisCalcItem : BaseCalcItem {
    
    //============ Properties
    /// <summary>
    /// The Expression to find the value of. Add one or more objects to this
    /// that calculate to add, subtract, and/or multiply.
    /// </summary>
    [
			Category("Calculation"),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
			NotifyParentProperty(true),
			RefreshProperties( RefreshProperties.All ),
      PersistenceMode(PersistenceMode.InnerProperty),
      TypeConverter(typeof(GarlaNia.DES.CalcListConverter)),
      Editor(typeof(GarlaNia.DES.CalcListCollectionEditor), typeof(System.Drawing.Design.UITypeEditor)),
      MergableProperty(false),
      Description("A list of objects to calculate together as a group.")
		]
    public virtual CalcList Expression {
      get { 
        // Created lazily; a list made here has no owner until SetOwner runs on this item.
        if (fExpression == null)
          fExpression = new CalcList();
        return fExpression; 
      }
    }
    
    //------------------------
    /// <summary>
    /// A read-only property to get the name of this object. It is the best name to use when debugging.
    /// </summary>
    [
    Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ] 
    public override string Name {
      get { 
        string result = Operator.ToString() + " (";
        if (Expression.Count == 1) 
          result += "1 item)";
        else
          result += Expression.Count.ToString() + " items)";
        return result;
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
        return "DES_CalcParen";
      }
    }

    //============ Methods
    /// <summary>
    /// Must use this before using any of the other methods. For most custom CalcItems, it is not needed.
    /// </summary>
    /// <param name="pOwner">The owning CalcController</param> 
    /// <param name="pParentNamingObject">Provide if present</param> 
    internal override void SetOwner (CalculationController pOwner, INamingObject pParentNamingObject) {
      base.SetOwner(pOwner, pParentNamingObject);
      // The inner list gets this item as its naming parent, so nested names read like
      // "Expression[2].Expression[0].".
      Expression.SetOwner(pOwner, this);
    }

    /// <summary>
    /// Search this and its child elements for a match for the ID property.
    /// Returns null when not found.
    /// </summary>
    /// <param name="pID"></param>
    /// <returns></returns>
    public override BaseCalcItem FindByID(string pID) {
      // This item's own ID is not matched, only its children, so a parenthesis cannot itself be
      // found or used as an InsertBeforeID target.
      return Expression.FindByID(pID);
    }

    //.................................................................
    /// <summary>
    /// Internal: Used by CalculationAction to collect the client ids of the controls referenced by 
    /// this expression, so it can build the DES_Pages variable.
    /// </summary>
    /// <param name="pClientIDs">A collection of the unique client ids stored as keys. Use AddClientID() to add to it.</param>
    protected internal override void CollectClientIDs(System.Collections.Hashtable pClientIDs) {
      Expression.CollectClientIDs(pClientIDs);
    }

    //.................................................................
    /// <summary>
    /// Calculate the value of the Expression
    /// </summary>
    /// <returns></returns>
    public override double CalculateBody() {
      // The group starts its own total at 0 and applies its items left to right; that total is
      // then combined with the outer list by this item's operator.
      return Expression.Calculate();
    }
    
    //.................................................................
    /// <summary>
    /// Translates the properties of this calculation list into the JavaScript code to represent it in 
    /// the client side.
    /// </summary>
    /// <param name="pAction"></param>
    /// <param name="pScriptBuilder"></param>
    protected override void DefinePropertiesBody (CalculationAction pAction, ScriptBuilder pScriptBuilder) {
      Expression.DefineProperties(pAction, pScriptBuilder, "Exp");
    }

    //.................................................................
    /// <summary>
    /// Add a BaseCalcItem to the end of the Expression
    /// </summary>
    /// <param name="pItem"></param>
    /// <returns></returns>
    public int Add (BaseCalcItem pItem ) {
      return Expression.Add(pItem);
    }
    
    //.................................................................
    /// <summary>
    /// Add a NumericTextBoxCalcItem with a Operator of Add and the specified ControlID
    /// to the end of the Expression
    /// </summary>
    /// <param name="pControlID"></param>
    /// <returns></returns>
    public int Add (string pControlID ) {
      return Expression.Add(pControlID);
    }
    
    //.................................................................
    /// <summary>
    /// Add a NumericTextBoxCalcItem with a Operator of Add and the specified instance reference
    /// to the end of the Expression
    /// </summary>
    /// <param name="pControl"></param>
    /// <returns></returns>
    public int Add (BaseNumberTextBox pControl) {
      return Expression.Add(pControl);
    }
    
    //.................................................................
    /// <summary>
    /// Add a NumericTextBoxCalcItem with the specified Operator and ControlID
    /// to the end of the Expression
    /// </summary>
    /// <param name="pOperator"></param>
    /// <param name="pControlID"></param>
    /// <returns></returns>
    public int Add (CalcOperator pOperator, string pControlID ) {
      return Expression.Add(new NumericTextBoxCalcItem(pOperator, pControlID));
    }
    
    //.................................................................
    /// <summary>
    /// Add a NumericTextBoxCalcItem with the specified Operator and instance reference
    /// to the end of the Expression
    /// </summary>
    /// <param name="pOperator"></param>
    /// <param name="pControl"></param>
    /// <returns></returns>
    public int Add (CalcOperator pOperator, BaseNumberTextBox pControl) {
      return Expression.Add(new NumericTextBoxCalcItem(pOperator, pControl));
    }

    //.................................................................
    /// <summary>
    /// Insert a BaseCalcItem before another item specified by its ID property value.
    /// Returns the new index where it was added.
    /// </summary>
    /// <param name="pItem"></param>
    /// <param name="pBeforeItemID"></param>
    /// <returns></returns>
    public int InsertBeforeID (BaseCalcItem pItem, string pBeforeItemID) {
      // FindByID searches nested lists too, but the insert goes into this item's top-level
      // Expression.
      BaseCalcItem cmp = FindByID(pBeforeItemID);
      if (cmp == null)
        throw new System.ArgumentException("Cannot find an item whose ID is " + pBeforeItemID + ".");
      
      // When the match is nested, IndexOf returns -1 and Insert throws
      // ArgumentOutOfRangeException.
      int index = Expression.IndexOf(cmp);
      // Inserting bypasses CalcList.Add, so the new item gets no owner until SetOwner or
      // CollectClientIDs runs.
      Expression.Insert(index, pItem);
      return index;
    }
    
    //.................................................................
    /// <summary>
    /// Add a NumericTextBoxCalcItem with a Operator of Add and the specified ControlID
    /// to the end of the Expression. Before inserting it, look for the item with it ID
    /// of pBeforeItemID within the list. Insert the new item before it.
    /// Returns the new index where it was added.
    /// </summary>
    /// <param name="pControlID"></param>
    /// <param name="pBeforeItemID"></param>
    /// <returns></returns>
    public int InsertBeforeID (string pControlID, string pBeforeItemID ) {
      BaseCalcItem itemToAdd = new NumericTextBoxCalcItem(CalcOperator.Add, pControlID);
      return InsertBeforeID(itemToAdd, pBeforeItemID);
    }
    
    //.................................................................
    /// <summary>
    /// Add a NumericTextBoxCalcItem with a Operator of Add and the specified instance reference
    /// to the end of the Expression. Before inserting it, look for the item with it ID
    /// of pBeforeItemID within the list. Insert the new item before it.
    /// Returns the new index where it was added.
    /// </summary>
    /// <param name="pControl"></param>
    /// <param name="pBeforeItemID"></param>
    /// <returns></returns>
    public int InsertBeforeID (BaseNumberTextBox pControl, string pBeforeItemID) {
      BaseCalcItem itemToAdd = new NumericTextBoxCalcItem(CalcOperator.Add, pControl);
      return InsertBeforeID(itemToAdd, pBeforeItemID);
    }
    
    //.................................................................
    /// <summary>
    /// Add a NumericTextBoxCalcItem with the specified Operator and ControlID
    /// to the end of the Expression. Before inserting it, look for the item with it ID
    /// of pBeforeItemID within the list. Insert the new item before it.
    /// Returns the new index where it was added.
    /// </summary>
    /// <param name="pOperator"></param>
    /// <param name="pControlID"></param>
    /// <param name="pBeforeItemID"></param>
    /// <returns></returns>
    public int InsertBeforeID (CalcOperator pOperator, string pControlID, string pBeforeItemID ) {
      BaseCalcItem itemToAdd = new NumericTextBoxCalcItem(pOperator, pControlID);
      return InsertBeforeID(itemToAdd, pBeforeItemID);
    }
    
    //.................................................................
    /// <summary>
    /// Add a NumericTextBoxCalcItem with the specified Operator and instance reference
    /// to the end of the Expression. Before inserting it, look for the item with it ID
    /// of pBeforeItemID within the list. Insert the new item before it.
    /// Returns the new index where it was added.
    /// </summary>
    /// <param name="pOperator"></param>
    /// <param name="pControl"></param>
    /// <param name="pBeforeItemID"></param>
    /// <returns></returns>
    public int InsertBeforeID (CalcOperator pOperator, BaseNumberTextBox pControl, string pBeforeItemID) {
      BaseCalcItem itemToAdd = new NumericTextBoxCalcItem(pOperator, pControl);
      return InsertBeforeID(itemToAdd, pBeforeItemID);
    }
    
    //.................................................................
    /// <summary>
    /// Evaluates this list and builds a string to describe it.
    /// </summary>
    /// <returns></returns>
    protected override string DescribeExpressionBody() {
      // Inside the brackets an empty or fully disabled group reads "( 0 )".
      return "( " + Expression.DescribeExpression() + ")";
    }
    
    //============ Variables
		/// <summary>
		/// Stores the Expression property value.
		/// </summary>
    protected CalcList fExpression = null;
    
    //============ Constructors
    /// <summary>
    /// Default Constructor
    /// </summary>
    public ParenthesisCalcItem ()  {
    }

    /// <summary>
    /// Constructor with an operator
    /// </summary>
    /// <param name="pOperator"></param>
    public ParenthesisCalcItem (CalcOperator pOperator ) : base(pOperator) {
    }

	}
}
