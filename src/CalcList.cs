using System;
using System.ComponentModel;
using System.Collections;
using System.Web.UI;

namespace GarlaNia.DES {

  //-------------------------------------------------
  /// <summary>
  /// The collection of items to be added, subtracted, or multiplied from the 
  /// owning CalculationController's Expression.
  /// </summary>
	public class CalcList : ArrayList, INamingObject  {
    //============ Properties
    /// <summary>
    /// The control that is associated with the CalculationController that owns this CalcItem.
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


    //============ Methods
    /// <summary>
    /// Must use this method before using any of the other methods.
    /// </summary>
    /// <param name="pOwner">The owning CalcController</param> 
    /// <param name="pParentNamingObject">Provide if present</param> 
    internal virtual void SetOwner (CalculationController pOwner, INamingObject pParentNamingObject) {
      // Items already in the list are re-parented to this list rather than to pParentNamingObject,
      // so GetName can add "Expression[n]." for each of them.
      fOwner = pOwner;
      fParentNamingObject = pParentNamingObject;
      for (int i = 0; i < Count; i++)
      {
        BaseCalcItem item = (BaseCalcItem) this[i];
        item.SetOwner(pOwner, this);
      }
    }
    
    /// <summary>
    /// Adding the item. If its a string, adds a NumericTextBoxCalcItem item with the CalcOperator
    /// of Add and assigns the string to its TextBoxControlID.
    /// </summary>
    /// <param name="pItem"></param>
    /// <returns></returns>
    public override int Add(object pItem)
    {
      // Items added before SetOwner keep a null owner until SetOwner runs; after it, each new item
      // is given the owner at once.
      if (pItem is BaseCalcItem) 
      {
        if (fOwner != null) 
        {
          ((BaseCalcItem) pItem).SetOwner(fOwner, fParentNamingObject);
        }       
        return base.Add(pItem);
      }
      else
        if (pItem is string) 
      {
        // A bare string is taken as a control ID and always gets the Add operator; use an explicit
        // NumericTextBoxCalcItem for any other operator.
        NumericTextBoxCalcItem n = new NumericTextBoxCalcItem(CalcOperator.Add, (string) pItem);
        if (fOwner != null) 
        {
          n.SetOwner(fOwner, fParentNamingObject);
        }       
        return base.Add(n);
      }
      else
        if (pItem is BaseNumberTextBox) 
      {
        NumericTextBoxCalcItem n = new NumericTextBoxCalcItem(CalcOperator.Add, (BaseNumberTextBox) pItem);
        if (fOwner != null) 
        {
          n.SetOwner(fOwner, fParentNamingObject);
        }       
        return base.Add(n);
      }
      else
      {
        // A null pItem reaches this branch and fails on GetType with a NullReferenceException, not
        // an ArgumentException.
        throw new System.ArgumentException("Cannot add a [" + pItem.GetType().FullName + "] to the GarlaNia.DES.CalcList. It must be a subclass of GarlaNia.DES.BaseCalcItem, a string with the ID to a control, or a reference to a numeric textbox.");
      }
    }
    
    /// <summary>
    /// Calculate this list.
    /// </summary>
    /// <returns></returns>
    public virtual double Calculate() {
      // The running total starts at 0, so a leading Multiply or Divide item yields 0, and an empty
      // or fully disabled list returns 0.
      double result = 0;
      // Items apply strictly left to right with no operator precedence: "+2 +3 *4" gives (0+2+3)*4
      // = 20, not 14.
      foreach (BaseCalcItem item in this) 
      {
        if (item.Enabled) 
        {
          double y = item.Calculate();

          switch (item.Operator) 
          {
            case CalcOperator.Add:
              result += y;
              break;
            case CalcOperator.Subtract:
              result -= y;
              break;
            case CalcOperator.Multiply:
              result *= y;
              break;
            case CalcOperator.Divide:
              // An exact zero divisor throws instead of letting the double become Infinity or NaN.
              if (y != 0)
                result /= y;
              else
                throw new DESCalculationException("Attempt to divide by zero");
              break;
          }
        }
      }
      return result;
    }

    //........................................................
    /// <summary>
    /// Translates the properties of this calculation list into the JavaScript code to represent it in 
    /// the client side.
    /// </summary>
    /// <param name="pAction">The ResultAction being built</param>
    /// <param name="pScriptBuilder"></param>
    /// <param name="pPropName"></param>
    public virtual void DefineProperties (CalculationAction pAction, ScriptBuilder pScriptBuilder, string pPropName) { 
      // An empty list writes no array at all, so the client object lacks the property rather than
      // holding an empty array.
      if (Count > 0) {
        pScriptBuilder.StartArrayProperty(pPropName);
        for (int i = 0; i < Count; i++) {
          pScriptBuilder.StartObject();
          BaseCalcItem item = (BaseCalcItem) this[i];
          item.DefineProperties(pAction, pScriptBuilder); 
          pScriptBuilder.EndElement();
        }
        pScriptBuilder.EndElement();
      }
    }

    //.................................................................
    /// <summary>
    /// Find the first CalcItem with the matching ID. Returns null when not found.
    /// </summary>
    /// <param name="pID"></param>
    /// <returns></returns>
    public BaseCalcItem FindByID(string pID) {
      // Each item searches its own children, so a nested match is returned before any later
      // sibling; the first match in depth-first order wins.
      foreach (BaseCalcItem item in this) {
        BaseCalcItem itemFound = item.FindByID(pID);
        if (itemFound != null) {
          return itemFound;
        }
      }
      return null;
    }

    //.................................................................
    /// <summary>
    /// INamingObject: Gets the name for this object, which is based off of recursively collecting the object names.
    /// </summary>
    /// <returns></returns>
    public virtual string GetName() {
      string name = "";
      if (ParentNamingObject != null) {
        // A list adds no segment of its own; the item inside it adds "Expression[index]." through
        // its own GetName.
        name = ParentNamingObject.GetName();
      }
      return name;
    }

    //-----------------------------
    /// <summary>
    /// Evaluates this list and builds a string to describe it.
    /// </summary>
    /// <returns></returns>
    public virtual string DescribeExpression() {
      // Every enabled item's text begins with an operator sign and disabled items add nothing.
      string result = "";
      foreach (BaseCalcItem item in this) {
        result += item.DescribeExpression();
      }
      //trim off the leading operand
      if (result.StartsWith("+")) {
        return result.Substring(1, result.Length - 1);
      }
      else {
        return "0 "  + result;
      }
    }

    //.................................................................
    /// <summary>
    /// Internal: Used by CalculationAction to collect the client ids of the controls referenced by 
    /// this expression, so it can build the DES_Pages variable.
    /// </summary>
    /// <param name="pClientIDs">A collection of the unique client ids stored as keys. Use AddClientID() to add to it.</param>
    protected internal virtual void CollectClientIDs(System.Collections.Hashtable pClientIDs) {
      foreach (BaseCalcItem pItem in this) {
        // Owners are pushed down again here, so items added or replaced after SetOwner still
        // resolve their controls before their client IDs are read.
        if (fOwner != null) {
          pItem.SetOwner(fOwner, fParentNamingObject);
        }
        
        pItem.CollectClientIDs(pClientIDs);
      }
    }
    
    /// <summary>
    /// Internal: Use this with CollectClientIDs in custom CalcItems
    /// </summary>
    /// <param name="pClientIDs"></param>
    /// <param name="pControl"></param>
    protected internal static void AddClientID(  System.Collections.Hashtable pClientIDs, Control pControl) {
      // The Hashtable is keyed by ClientID, so a control used several times in the expression is
      // stored once.
      if (! pClientIDs.ContainsKey( pControl.ClientID )) {
        pClientIDs.Add( pControl.ClientID, pControl );
      }
    }
    
    //============ Variables
    ///<Summary>The owning CalculationController</Summary>
    protected CalculationController fOwner = null;
    
		///<Summary>The INamingObject that owns this object</Summary>
		protected INamingObject fParentNamingObject = null;
    
	}
}
