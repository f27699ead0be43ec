using System;
using System.Reflection;
using System.Web.UI;

namespace GarlaNia.DES
{
	/// <summary>
  /// BaseRequiredSelectionControl provides the information to support RequiredSelectionCondition
  /// to evaluate a control supporting selection.  This object is used with TypeListControlConnection
  /// so the Condition can search for a matching control on the page.
  /// 
  /// You must define a RequiredSelectionControl object for each type of control that you
  /// want to evaluate against
	/// </summary>
	public abstract class BaseRequiredSelectionControl
	{
		protected Type fControlType;
    public abstract bool HasSelection (Control pControlToEvaluate);
    protected string fSelectionFunctionName = "";

    /// <summary>
    /// Simple constructor
    /// </summary>
		public BaseRequiredSelectionControl()
    {
    }

    /// <summary>
    /// Constructor with parameters
    /// </summary>
    /// <param name="pControlType"></param>
    public BaseRequiredSelectionControl(Type pControlType)
    {
			fControlType = pControlType;
		}

		/// <summary>
		///  Initialization Constructor that sets the Control Type and Selection Function Name.
		/// </summary>
		/// <param name="pControlType">The type (class) of the control, such as "System.Web.UI.WebControls.ListView".</param>
		/// <param name="pSelectionFunctionName">the name of the client-side machine-generated function</param>
		public BaseRequiredSelectionControl(Type pControlType, string pSelectionFunctionName)
    {
			fControlType = pControlType;
			fSelectionFunctionName = pSelectionFunctionName;
		}

		/// <summary>
		/// Control type that this defines.
		/// </summary>
		public Type ControlType
    {
      get { return fControlType; }
      set { fControlType = value; }
    }
		/// <summary>
    /// The name of the client-side JavaScript function that evaluates the
    /// selection.  If blank, there is no client-side function
    /// to reference.
		/// </summary>
		public string SelectionFunctionName
    {
      get { return fSelectionFunctionName; }
      // The setter throws on null because Trim is called directly.
      set { fSelectionFunctionName = value.Trim(); }
    }

	}

	/// <summary>
  /// RequiredSelectionControl provides the information to support RequiredSelectionCondition
  /// to evaluate a control supporting selection.  This object is used with TypeListControlConnection
  /// so the Condition can search for a matching control on the page.
  /// 
  /// You must define a RequiredSelectionControl object for each type of control that you
  /// want to evaluate against
	/// </summary>
	public class RequiredSelectionControl : BaseRequiredSelectionControl
	{
		protected bool fInvertHasSelectionResult;
    protected int fHasNoSelectionValue;
    protected string fHasSelectionPropertyName = "";
    /// <summary>
    /// Simple constructor
    /// </summary>
		public RequiredSelectionControl() : base()
		{
		}

    /// <summary>
    /// Constructor with parameters
    /// </summary>
    /// <param name="pControlType"></param>
    public RequiredSelectionControl(Type pControlType) : base (pControlType)
    {
		}

		/// <summary>
		///  Initialization Constructor that sets the Control Type and Selection Function Name.
		/// </summary>
		/// <param name="pControlType">The type (class) of the control, such as "System.Web.UI.WebControls.ListView".</param>
		/// <param name="pSelectionFunctionName">the name of the client-side machine-generated function</param>
		public RequiredSelectionControl(Type pControlType, string pSelectionFunctionName) : base (pControlType, pSelectionFunctionName)
    {
		}

		/// <summary>
		///  Initialization Constructor that sets the Control Type and Selection Function Name.
		/// </summary>
		/// <param name="pControlType">The type (class) of the control, such as "System.Web.UI.WebControls.ListView".</param>
		/// <param name="pSelectionFunctionName">the name of the client-side machine-generated function</param>
    /// <param name="pHasSelectionPropertyName">The property in the pControlToEvaluate that returns True (has selection) or False (none selected).</param>
		public RequiredSelectionControl(Type pControlType, string pSelectionFunctionName, string pHasSelectionPropertyName) : base (pControlType, pSelectionFunctionName)
    {
			fHasSelectionPropertyName = pHasSelectionPropertyName;
		}

		/// <summary>
		///  Initialization Constructor that sets all the fields except fHasNoSelectionValue.
		/// </summary>
		/// <param name="pControlType">The type (class) of the control, such as "System.Web.UI.WebControls.ListView".</param>
		/// <param name="pSelectionFunctionName">the name of the client-side machine-generated function</param>
    /// <param name="pHasSelectionPropertyName">The property in the pControlToEvaluate that returns True (has selection) or False (none selected).</param>
    /// <param name="pInvertHasSelectionResult">Used with pHasSelectionPropertyName to invert the results from HasSelection</param>
		public RequiredSelectionControl(Type pControlType, string pSelectionFunctionName, string pHasSelectionPropertyName, bool pInvertHasSelectionResult) : base (pControlType, pSelectionFunctionName)
    {
      fHasSelectionPropertyName = pHasSelectionPropertyName;
			fInvertHasSelectionResult = pInvertHasSelectionResult;
		}

		/// <summary>
		///  Initialization Constructor that sets all the fields except fInvertHasSelectionResult.
		/// </summary>
		/// <param name="pControlType">The type (class) of the control, such as "System.Web.UI.WebControls.ListView".</param>
		/// <param name="pSelectionFunctionName">the name of the client-side machine-generated function</param>
    /// <param name="pHasSelectionPropertyName">The property in the pControlToEvaluate that returns True (has selection) or False (none selected).</param>
    /// <param name="pHasNoSelectionValue">Integer value that signifies that no selection has been made.</param>
		public RequiredSelectionControl(Type pControlType, string pSelectionFunctionName, string pHasSelectionPropertyName, int pHasNoSelectionValue) : base (pControlType, pSelectionFunctionName)
    {
      fHasSelectionPropertyName = pHasSelectionPropertyName;
			fHasNoSelectionValue = pHasNoSelectionValue;
		}

    /// <summary>
    /// The name of the public (or reachable) boolean/int/string property on the instance to evaluate holding
    /// if has a selection.  If there is a selection, it must return non-false, non-0,
    /// and non-blank.
    /// </summary>
    public virtual string HasSelectionPropertyName
    {
      get{ return fHasSelectionPropertyName;}
      set{fHasSelectionPropertyName = value.Trim();}
    }

    /// <summary>
    /// If HasSelection is supported, this Boolean value is used to
    /// invert the value. 
    /// </summary>
    public virtual bool InvertHasSelectionResult
    {
      get{ return fInvertHasSelectionResult;}
      set{ fInvertHasSelectionResult = value;}
    }

    /// <summary>
    /// The value that the HasSelectionPropertyName property returns when there is no selection.
    /// It is evaluated by HasSelection. The default is 0.
    /// </summary>
    public virtual int HasNoSelectionValue
    {
      get{ return fHasNoSelectionValue;}
      set{ fHasNoSelectionValue = value;}
    }

    /// <summary>
    /// Does server-side evaluation of if the control in ControlToEvaluate has a selection
    /// using HasSelectionPropertyName.
    /// </summary>
    /// <param name="pControlToEvaluate"></param>
    /// <returns>True when there is a selection, false when there isn't.</returns>
    public override bool HasSelection(Control pControlToEvaluate)
    {
      // attempt to use reflection to invoke it
      if (fHasSelectionPropertyName.Length == 0)
        throw new ArgumentException ("The HasSelectionPropertyName property cannot be blank. It must contain a valid public property name on the control used.");
      // This uses reflection to find a public instance property by exact name on the runtime type
      // of the control.
      PropertyInfo lPropertyInfo = pControlToEvaluate.GetType().GetProperty (HasSelectionPropertyName);
      if (null == lPropertyInfo)
        throw new DESException ("Cannot find the property " + HasSelectionPropertyName + " on the control " + pControlToEvaluate.GetType().FullName + ".");
      object lValue = lPropertyInfo.GetValue (pControlToEvaluate, null);
      // A null property value counts as no selection.
      if (null == lValue) 
        return false;
      bool lResult = true;
      // A Boolean value is used as-is, or inverted when fInvertHasSelectionResult is set. The
      // invert flag applies only to Boolean values.
      if (lValue is Boolean)
        {
          lResult = (bool) lValue;
          if (fInvertHasSelectionResult)
            lResult = !lResult;
      }
      else if (lValue.GetType().IsPrimitive)
        lResult = Convert.ToInt32(lValue) == HasNoSelectionValue ? false : true;
      else if (lValue is string)
        lResult = ((string) lValue).Trim().Length != 0;

      return lResult;
    }


	}

}
