using System.Web.UI;

namespace GarlaNia.DES
{
	/// <summary>
	/// Compares a control's native value to the ValueToCompare property.
	/// 
	/// Implementation of the class:
	/// It inherits from BaseCompareToValueCondition to handle comparisons.
	/// 
	/// It used a DESTypeConverter object that works with the Control it is
	/// attached to Card that attaches the control. It gets a native
	/// object to work with. This is handled by asking the
	/// DESTypeConverter for its value by referencing the ControlToEvalaute.
	/// This is done on demand. That is why it has a constructor that accept
	/// a DESTypeConverter object.
	/// </summary>
	public class CDTCompareToValueCondition : BaseCompareToValueCondition
 	{
 		/// <summary>
 		/// This class declares no DataType property; each constructor stores the converter it is
 		/// given in fDESTypeConverter so comparisons can use its native value.
 		/// </summary>
 		public CDTCompareToValueCondition (DESTypeConverter pTCD)
		{
			// The converter is stored as given; a null argument is not rejected here.
			this.fDESTypeConverter = pTCD;
		}
 		public CDTCompareToValueCondition (Control pOwner, DESTypeConverter pTCD) : base(pOwner)
		{
			this.fDESTypeConverter = pTCD;
		}
 		public CDTCompareToValueCondition (string pControlIDToEvaluate, DESTypeConverter pTCD) : 
			base(pControlIDToEvaluate)
		{
			this.fDESTypeConverter = pTCD;
		}
 		public CDTCompareToValueCondition (Control pOwner, string pControlIDToEvaluate, DESTypeConverter pTCD) : 
			base(pOwner, pControlIDToEvaluate)
		{
            this.fDESTypeConverter = pTCD;
		}
        public CDTCompareToValueCondition(Control pOwner, Control pControlToEvaluate, DESTypeConverter pTCD) :
            base(pOwner, pControlToEvaluate)
        {
            this.fDESTypeConverter = pTCD;
        }
 		public CDTCompareToValueCondition (Control pOwner, string pControlIDToEvaluate, 
			ConditionOperator pOperator, string pValueToCompare, DESTypeConverter pTCD) 
			: base(pOwner, pControlIDToEvaluate, pOperator, pValueToCompare)
		{
            this.fDESTypeConverter = pTCD;
		}
        /// <summary>
        /// Every overload takes the converter as its last argument and assigns it after the base
        /// constructor runs.
        /// </summary>
        public CDTCompareToValueCondition(Control pOwner, Control pControlToEvaluate,
            ConditionOperator pOperator, string pValueToCompare, DESTypeConverter pTCD) :
            base(pOwner, pControlToEvaluate, pOperator, pValueToCompare)
        {
            this.fDESTypeConverter = pTCD;
        }

 	}
}
