using System.ComponentModel;
using System.Web.UI;

namespace GarlaNia.DES
{
	/// <summary>
	/// Compares a control's value to the ValueToCompare property. It takes the string value of the control
	/// and the ValueToCompare and evaluates them using a string comparison.
	/// 
	/// This is distinct from CDTCompareToValueCondition that operates on a control sitting in a Card.
	/// The card implicitly adds a DataType to the condition such that you can compare non-string values,
	/// by evaluating the native value.
	/// 
	/// Implementation Details
	/// It derives from BaseCompareToValueCondition to evaluate a single control.
	/// For CompareToValueCondition, there is a DataType property to specify a string but treat
	/// it as a native type in the comparison.        
	/// </summary>
    [Description("Compares the textual value of a control to the ValueToCompare property. The comparison is determined by the Operator property.")]
	public class CompareToValueCondition : BaseCompareToValueCondition, IDataTypeProperty
	{
		/// <summary>
		/// Holds the DataType text as given; an empty string is the default and is stored
		/// unchanged.
		/// </summary>
		protected string fDataType="";

        /// <summary>
        /// The constructor
        /// </summary>
		public CompareToValueCondition() {}

        /// <summary>
        /// The constructor
        /// </summary>
		public CompareToValueCondition(Control pOwner) : base(pOwner) {}

        /// <summary>
        /// The constructor
        /// </summary>
		public CompareToValueCondition(string pControlIDToEvaluate) : base(pControlIDToEvaluate) {}

        /// <summary>
        /// The constructor
        /// </summary>
		public CompareToValueCondition(Control pOwner, string pControlIDToEvaluate) : 
			base(pOwner, pControlIDToEvaluate) {}

        /// <summary>
        /// The constructor
        /// </summary>
        public CompareToValueCondition(Control pOwner, Control pControlToEvaluate) :
            base(pOwner, pControlToEvaluate) { }

        /// <summary>
        /// The constructor
        /// </summary>
		public CompareToValueCondition(Control pOwner, string pControlIDToEvaluate, 
			ConditionOperator pOperator, string pValueToCompare, string pDataType) 
			: base(pOwner, pControlIDToEvaluate, pOperator, pValueToCompare)
		{
			// DataType is set after the base constructor has stored the operator and value to
			// compare, so it goes through the virtual setter where a subclass may override it.
			this.DataType = pDataType;
		}

        /// <summary>
        /// The constructor
        /// </summary>
        public CompareToValueCondition(Control pOwner, Control pControlToEvaluate,
            ConditionOperator pOperator, string pValueToCompare, string pDataType) :
            base(pOwner, pControlToEvaluate, pOperator, pValueToCompare) 
		{
			this.DataType = pDataType;
		}

		/// <summary>
		/// The expected data type of the text value in the control being validated.
        /// Default = "".
		/// </summary>
		[Description("The datatype which the string value of the control represents.")]
		[Editor (typeof(DES.DataType_TypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue("")]
        [Category("Condition")]
		public virtual string DataType 
		{ 
			// The getter returns exactly what was assigned, including null if null was set.
			get { return this.fDataType;} 
			set { this.fDataType = value;}
		}


	}
}
