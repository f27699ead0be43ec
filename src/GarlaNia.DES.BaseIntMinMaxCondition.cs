/*
 * Holds an integer range for a two-control condition, where Minimum and Maximum must be zero or
 * more and a zero means that side has no bound. The constructors that take a range assign it
 * through the property setters, so a negative value throws ArgumentException while the object is
 * being built. DefineProperties passes both bounds to the client script as Min and Max.
 * DescribeBody turns them into readable text with a unit word from DescribeEvaluationTerm, and
 * CopyFrom takes the range from another instance.
 */
using System;
using System.ComponentModel;
using System.Web.UI;

namespace GarlaNia.DES
{
	/// <summary>
	/// This is the base condition class for the conditions that create a range, setting a minimum and maximum.
	/// </summary>
	public abstract class BaseIntMinMaxCondition : BaseTwoFieldCondition
	{
		/// <summary>
		/// A zero in either field leaves that side of the range open, and the setters keep both
		/// values at zero or above.
		/// </summary>
		protected int fMinimum=0;
        protected int fMaximum=0;

		public BaseIntMinMaxCondition() {}
		public BaseIntMinMaxCondition (Control pOwner): base (pOwner) {}
		public BaseIntMinMaxCondition (string pControlIDToEvaluate, string pSecondControlIDToEvaluate) :
            base(pControlIDToEvaluate, pSecondControlIDToEvaluate) {}
		public BaseIntMinMaxCondition (Control pOwner,string pControlIDToEvaluate, string pSecondControlIDToEvaluate) :
            base(pOwner, pControlIDToEvaluate, pSecondControlIDToEvaluate) {}
        public BaseIntMinMaxCondition(Control pOwner, Control pControlToEvaluate,
            Control pSecondControlToEvaluate) :
            base(pOwner, pControlToEvaluate, pSecondControlToEvaluate) { }
        public BaseIntMinMaxCondition(Control pOwner, string pControlIDToEvaluate, string pSecondControlIDToEvaluate,
			int pMinimum, int pMaximum) : 
            base(pOwner, pControlIDToEvaluate, pSecondControlIDToEvaluate)
        {
            // These go through the properties rather than the fields so that the non-negative
            // check applies, and a negative argument throws here.
            this.Minimum = pMinimum;
            this.Maximum = pMaximum;
        }
        public BaseIntMinMaxCondition(Control pOwner, Control pControlToEvaluate, 
            Control pSecondControlToEvaluate, int pMinimum, int pMaximum) :
            base(pOwner, pControlToEvaluate, pSecondControlToEvaluate)
        {
            this.Minimum = pMinimum;
            this.Maximum = pMaximum;
        }
		/// <summary>
		/// The minimum value permitted. If 0, no minimum is used.
        /// The default value is 0.
		/// </summary>
        [DefaultValue(0)]
        [Description("The minimum of the range. If 0, no minimum is used.")]
        [Category("Condition")]
		public virtual int Minimum 
		{ 
			get { return this.fMinimum;} 
			set 
			{ 
				if (value >= 0)
					this.fMinimum = value;
				else
					throw new System.ArgumentException("Minimum must be greater or equal to 0."); 
			}
		}

		/// <summary>
		/// The maximum value permitted. If 0, no maximum is used.
        /// The default value is 0.
		/// </summary>
        [DefaultValue(0)]
        [Description("The maximum of the range. Use 0 if there is no maximum.")]
        [Category("Condition")]
		public virtual int Maximum 
		{ 
			get { return this.fMaximum;} 
			set 
			{ 
				if (value >= 0)
					this.fMaximum = value;
				else
					throw new System.ArgumentException("Maximum must be greater or equal to 0. Use 0 if there is no maximum.");
			}
		}

		/// <summary>
		/// The second control is optional, so a range can apply to a single control.
		/// </summary>
		protected override bool SecondControlIsRequired { get {return false;} }
        protected internal override int ProductLicense
        {
            get { return 1; }
        }

		protected override void DefineProperties(ScriptBuilder pScriptBuilder)
		{
			base.DefineProperties(pScriptBuilder);

            pScriptBuilder.RegisterValue("Min", this.Minimum);
			pScriptBuilder.RegisterValue("Max", this.Maximum);
			
		}
		protected override string DescribeBody()
		{
			string lDesc = this.DescribeControlToEvaluate();
			string lSDesc = this.DescribeSecondControlToEvaluate();
			if (lSDesc.Length > 0)
				lDesc += " and " + lSDesc;
			// For example, with Minimum 2, Maximum 5 and a unit word of characters, the control
			// description gets " between 2 and 5 characters" appended. With both bounds at zero,
			// no range text is added. The singular unit word is used only when the one set bound
			// is exactly 1.
			if (this.Minimum > 0 && this.Maximum > 0)
				lDesc += " between " + this.Minimum.ToString() + " and " + this.Maximum.ToString() + " " + this.DescribeEvaluationTerm(true);
			else if (this.Minimum > 0)
				lDesc += " greater than or equal " + this.Minimum.ToString() + " " + this.DescribeEvaluationTerm(this.Minimum == 1 ? false : true);
			else if (this.Maximum > 0)
                lDesc += " less than or equal " + this.Maximum.ToString() + " " + this.DescribeEvaluationTerm(this.Maximum == 1 ? false : true);
			return lDesc;
		}
        /// <summary>
        /// Returns a description that represents the evaluation.
        /// </summary>
        public virtual string DescribeEvaluationTerm(bool pPlural)
        {
            // This returns an empty string, so a subclass that does not override it gets range
            // text with no unit word.
            return "";
        }
        public override void CopyFrom(BaseCondition pSource)
        {
            base.CopyFrom(pSource);
            // The cast throws when pSource is not a BaseIntMinMaxCondition, and the values go
            // through the setters again.
            this.Minimum = ((BaseIntMinMaxCondition)pSource).Minimum;
            this.Maximum = ((BaseIntMinMaxCondition)pSource).Maximum;
        }
	}
}
