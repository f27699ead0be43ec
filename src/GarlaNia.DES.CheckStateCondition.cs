using System;
using System.ComponentModel;
using System.Web.UI;

namespace GarlaNia.DES
{
	/// <summary>
	/// This checks a single control to see if it is checked
	/// per the "Checked" property.
	/// If the control is a RadioButton and the ControlToEvaluate does not specify
	/// a GroupName, the ControlToEvaluate is checked, otherwise, all radio buttons with the
	/// same GroupName are checked. If one is checked, its valid.
	/// </summary>
    [Description("Evaluates CheckBoxes and RadioButtons to determine if the checked state matches the Checked property.")]
    public class CheckStateCondition : BaseOneFieldCondition 
	{
		/// <summary>
		/// Defaults to true, so with no setting the control must be checked for the condition to
		/// pass.
		/// </summary>
		protected bool fChecked=true;

		public CheckStateCondition() {}
		public CheckStateCondition (Control pOwner) : base(pOwner) {}
		public CheckStateCondition (string pControlIDToEvaluate) :
			base(pControlIDToEvaluate) {}
		public CheckStateCondition (Control pOwner,string pControlIDToEvaluate) :
			base (pOwner, pControlIDToEvaluate) {}
        public CheckStateCondition(Control pOwner, Control pControlToEvaluate) :
            base(pOwner, pControlToEvaluate) { }

        /// <summary>
        /// Creates a condition capable of checking a controls checked state.
        /// </summary>
        /// <param name="pOwner">The page that the condition applies to</param>
        /// <param name="pControlIDToEvaluate">ID of the control to evaluate</param>
        /// <param name="pChecked">value of Checked to set to</param>
		public CheckStateCondition (Control pOwner, string pControlIDToEvaluate, 
			bool pChecked) : 
			base (pOwner,  pControlIDToEvaluate) 
				{ this.Checked = pChecked;}
        /// <summary>
        /// Creates a condition capable of checking a controls checked state.
        /// </summary>
        /// <param name="pOwner">The page that the condition applies to</param>
        /// <param name="pControlToEvaluate">Control to evaluate</param>
        /// <param name="pChecked">value of Checked to set to</param>
        public CheckStateCondition(Control pOwner, Control pControlToEvaluate,
            bool pChecked) :
            base(pOwner, pControlToEvaluate) 
				{ this.Checked = pChecked;}

        /// <summary>
        /// The checked state (true) or unchecked state (false) we want to use.
        /// The default value is true.
        /// </summary>
        [DefaultValue(true)]
        [Description("The state of a CheckBox or RadioButton's Checked property desired for a true resulting condition.")]
        [Category("Condition")]
        public virtual bool Checked
        {
            get { return this.fChecked; }
            set { this.fChecked = value; }
        }

        /// <summary>
        /// This doesn't apply to CheckStateCondition.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool Trim { get { return base.Trim; } set { base.Trim = value; } }

        /// <summary>
        /// This doesn't apply to CheckStateCondition.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool NotCondition { get { return base.NotCondition; } set { base.NotCondition = value; } }

        protected override string EvalFunctionName
        { get { return "DES_EvalCheckStateCond"; } }
        protected internal override int ProductLicense
        {
            get { return 1; }
        }

        protected override Type GetControlToEvaluateConnectionType()
        {
            return typeof(CheckStateConditionControlConnection);
        }


		/// <summary>
		/// returns -1 for error, 0 for false and 1 for true.
		/// </summary>
		/// <returns></returns>
		public override int EvaluateCondition()
		{
			Control lControl= this.ControlToEvaluate;
			try
			{
                // The read is inside the try, so an unsupported or missing control gives -1
                // instead of an exception.
                bool lChecked = BaseCondition.GetControlCheckedValue(lControl);
				
				// Passes when the actual state equals Checked, so Checked false requires the
				// control to be unchecked.
				return lChecked == this.Checked ? 1 : 0;
			}
			catch(Exception)
			{
				return -1;
			}
		}

		protected override void DefineProperties(ScriptBuilder pScriptBuilder)
		{
			base.DefineProperties(pScriptBuilder);

			pScriptBuilder.RegisterValue("Chk", this.Checked);
		}
		protected override string DescribeBody()
		{
			string lDesc = this.DescribeControlToEvaluate();
			if (this.Checked)
				lDesc += " is ";
			else
				lDesc += " is not ";
			lDesc += "checked";
			return lDesc;
		}
        public override void CopyFrom(BaseCondition pSource)
        {
            base.CopyFrom(pSource);
            // The cast throws when the source is not a CheckStateCondition.
            this.Checked = ((CheckStateCondition)pSource).Checked;
        }
	}

	/// <summary>
	/// Only the CheckBox, HtmlInputCheckBox and HtmlInputRadioButton types are listed as allowed
	/// targets.
	/// </summary>
	public class CheckStateConditionControlConnection : TypeListControlConnection
	{
		/// <summary>
		/// The static list has its own copy in this class, separate from the one in
		/// TextBoxOnlyControlConnection.
		/// </summary>
		protected static TypeCollection fSavedControlTypes = null;
		public CheckStateConditionControlConnection(Control pOwner, bool pAllowNoControl,
			string pPropertyName, INamingObject pParentNamingObject)
            : base(pOwner, pAllowNoControl, pPropertyName, pParentNamingObject) { }

		protected override void InitControlTypes()
		{
			this.fControlTypes.Add(typeof(System.Web.UI.WebControls.CheckBox));
			this.fControlTypes.Add(typeof(System.Web.UI.HtmlControls.HtmlInputCheckBox));
			this.fControlTypes.Add(typeof(System.Web.UI.HtmlControls.HtmlInputRadioButton));
		}

		/// <summary>
		/// use the static variable instead of creating the list each time
		/// </summary>
		public override GarlaNia.DES.TypeCollection GetInitialControlTypes()
		{
			if (fSavedControlTypes == null)
				fSavedControlTypes = base.GetInitialControlTypes();
			return fSavedControlTypes;
		}
	}
}
