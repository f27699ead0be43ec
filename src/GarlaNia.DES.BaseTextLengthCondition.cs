/*
 * Counts elements of text in one or two text-entry controls and checks the total against the
 * inherited integer range, and each subclass decides what an element is. EvaluateCondition reads
 * the text, adds up the counts, and stores the total and how far it lies outside the range in
 * internal fields. DefineProperties sends those two figures to the client script only when
 * LastEvaluateResult is 0, so they describe the evaluation that ran before it.
 * TextBoxOnlyControlConnection limits both evaluated controls to three text input types, and
 * TextLengthCondition counts characters.
 */
using System;
using System.ComponentModel;
using System.Web.UI;

namespace GarlaNia.DES
{
    /// <summary>
    /// This is the base condition class for the conditions that work with text in a control, the TextBox
    /// and its derivitives.
    /// </summary>
    public abstract class BaseTextLengthCondition : BaseIntMinMaxCondition
    {
        /// <summary>
        /// This is the distance outside the range from the last full evaluation, or zero when the
        /// count was within it, and it is sent to script as Diff.
        /// </summary>
        internal int fExceedLimitBy;
        /// <summary>
        /// This is the combined count of both controls from the last full evaluation. It is not
        /// updated when blank text ends the evaluation early.
        /// </summary>
        internal int fElementCount;
        protected bool fIgnoreBlankText = false;

        /// <summary>
        /// This names the client-side counting function, which is sent to script as CntElFnc
        /// alongside the server-side CountElements.
        /// </summary>
        protected abstract string CountElementFunctionName { get; }
        protected abstract int CountElements(string pText);

        public BaseTextLengthCondition() { }
        public BaseTextLengthCondition(Control pOwner) : base(pOwner) { }
        public BaseTextLengthCondition(string pControlIDToEvaluate, string pSecondControlIDToEvaluate) :
            base(pControlIDToEvaluate, pSecondControlIDToEvaluate) { }
        public BaseTextLengthCondition(Control pOwner, string pControlIDToEvaluate, string pSecondControlIDToEvaluate) :
            base(pOwner, pControlIDToEvaluate, pSecondControlIDToEvaluate) { }
        public BaseTextLengthCondition(Control pOwner, Control pControlToEvaluate,
            Control pSecondControlToEvaluate) :
            base(pOwner, pControlToEvaluate, pSecondControlToEvaluate) { }
        public BaseTextLengthCondition(Control pOwner, string pControlIDToEvaluate, string pSecondControlIDToEvaluate,
            int pMinimum, int pMaximum) :
            base(pOwner, pControlIDToEvaluate, pSecondControlIDToEvaluate, pMinimum, pMaximum) { }
        public BaseTextLengthCondition(Control pOwner, Control pControlToEvaluate,
            Control pSecondControlToEvaluate, int pMinimum, int pMaximum) :
            base(pOwner, pControlToEvaluate, pSecondControlToEvaluate, pMinimum, pMaximum) { }

        protected override string EvalFunctionName
        { get { return "DES_EvalBTxtLenCond"; } }

        /// <summary>
        /// When the text to be evaluated is blank, and this is true, it
        /// is always valid.
        /// The default value is false.
        /// </summary>
        [DefaultValue(false)]
        [Description("When the text to be evaluated is blank and this is true, it is valid.")]
        [Category("Condition")]
        public virtual bool IgnoreBlankText
        {
            get { return fIgnoreBlankText; }
            set { this.fIgnoreBlankText = value; }
        }

        /// <summary>
        /// Registers the Validation2 script file in addition to the base scripts.
        /// </summary>
        /// <param name="pPage"></param>
        public override void DefineJavaScript(DESPage pPage)
        {
            base.DefineJavaScript(pPage);
            pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Validation2);
        }




        /// <summary>
        /// Uses CountElements to get a count of characters or words.
        /// </summary>
        /// <returns></returns>
        public override int EvaluateCondition()
        {
            string lText = this.GetControlTextValue();
            // Blank first-control text with IgnoreBlankText set returns valid at once, so the
            // second control is never read and the stored count and difference keep values from
            // any earlier run.
            if (this.fIgnoreBlankText && lText.Length == 0)
                return 1;

            this.fElementCount = this.CountElements(lText);
            // When a second control is present, its count is added, so the range applies to the
            // total across both controls.
            if (this.SecondControlToEvaluate != null)
            {
                lText = this.GetSecondControlTextValue();
                this.fElementCount += this.CountElements(lText);
            }
            
            this.fExceedLimitBy = 0;
            // The minimum is tested first and a zero bound is skipped. For example, with Minimum 3
            // and Maximum 10, a count of 1 stores 2 and returns 0, a count of 12 stores 2 and
            // returns 0, and a count of 5 stores 0 and returns 1.
            if (this.Minimum != 0 && this.Minimum > this.fElementCount)
                this.fExceedLimitBy = this.Minimum - this.fElementCount;
            else if (this.Maximum != 0 && this.Maximum < this.fElementCount)
                this.fExceedLimitBy = this.fElementCount - this.Maximum;
            
            // This returns only 1 for within the range or 0 for outside it, and never the -1 used
            // for errors.
            return this.fExceedLimitBy == 0 ? 1 : 0;
        }

        protected override Type GetControlToEvaluateConnectionType()
        {
            // Both controls accept only the types listed in
            // TextBoxOnlyControlConnection.InitControlTypes.
            return typeof(TextBoxOnlyControlConnection);
        }
        protected override Type GetSecondControlToEvaluateConnectionType()
        {
            return typeof(TextBoxOnlyControlConnection);
        }

        protected override void DefineProperties(ScriptBuilder pScriptBuilder)
        {
            base.DefineProperties(pScriptBuilder);
            pScriptBuilder.RegisterMethod("CntElFnc", this.CountElementFunctionName);
            pScriptBuilder.RegisterValue("IBT", this.IgnoreBlankText);

            // Count and Diff are sent only after a failed evaluation, when the fields hold figures
            // from a run that did not stop early on blank text.
            if (this.LastEvaluateResult == 0)
            {
                pScriptBuilder.RegisterValue("Count", this.fElementCount);
                pScriptBuilder.RegisterValue("Diff", this.fExceedLimitBy);
            }
        }
    }

    public class TextBoxOnlyControlConnection : TypeListControlConnection
    {
        /// <summary>
        /// This is shared by all instances of the connection type. It is filled on the first
        /// GetInitialControlTypes call and returned as the same collection afterwards.
        /// </summary>
        protected static TypeCollection fSavedControlTypes = null;
        public TextBoxOnlyControlConnection(Control pOwner, bool pAllowNoControl,
            string pPropertyName, INamingObject pParentNamingObject)
            : base(pOwner, pAllowNoControl, pPropertyName, pParentNamingObject) { }
        /// <summary>
        /// A constructor for designtime use
        /// </summary>
        public TextBoxOnlyControlConnection()
            : base(null, true, "ControlIDToEvaluate", null) { }


        /// <summary>
        /// This attaches the text-box-only type editor to ControlID, while the getter and setter
        /// pass straight through to the base.
        /// </summary>
        [Editor(typeof(TextBoxOnlyControlTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public override string ControlID
        {
            get { return base.ControlID; }
            set { base.ControlID = value; }
        }

        protected override void InitControlTypes()
        {
            // The accepted types are the web TextBox plus the HTML text and hidden inputs.
            this.fControlTypes.Add(typeof(System.Web.UI.WebControls.TextBox));
            this.fControlTypes.Add(typeof(System.Web.UI.HtmlControls.HtmlInputText));
            this.fControlTypes.Add(typeof(System.Web.UI.HtmlControls.HtmlInputHidden));
        }
        /// <summary>
        /// use the static variable instead of creating the list each time
        /// </summary>
        public override GarlaNia.DES.TypeCollection GetInitialControlTypes()
        {
            // Later calls return the cached collection itself, so a change a caller makes to it
            // carries over to every connection of this type.
            if (fSavedControlTypes == null)
                fSavedControlTypes = base.GetInitialControlTypes();
            return fSavedControlTypes;
        }
    }
    /// <summary>
    /// Confirms that the number of characters in a TextBox is within the minimum and maximum.  
    /// </summary>
	[Description("Confirms that the number of characters in a TextBox is within the Minimum and Maximum properties.")]
    public class TextLengthCondition : BaseTextLengthCondition
	{

		public TextLengthCondition() {}
		public TextLengthCondition (Control pOwner): base (pOwner) {}
		public TextLengthCondition (string pControlIDToEvaluate, string pSecondControlIDToEvaluate) :
			base(pControlIDToEvaluate, pSecondControlIDToEvaluate) {}
		public TextLengthCondition (Control pOwner,string pControlIDToEvaluate, string pSecondControlIDToEvaluate) :
			base (pOwner, pControlIDToEvaluate, pSecondControlIDToEvaluate) {}
        public TextLengthCondition(Control pOwner, Control pControlToEvaluate,
            Control pSecondControlToEvaluate) :
            base (pOwner, pControlToEvaluate, pSecondControlToEvaluate) {}

		/// <summary>
		/// This constructor creates a condition that only has a maximum value in the range, applied
		/// to just the first control to evaluate.
		/// </summary>
        public TextLengthCondition(Control pOwner, string pControlIDToEvaluate, int pMaximum) :
            base(pOwner, pControlIDToEvaluate, "", 0, pMaximum) { }
        public TextLengthCondition(Control pOwner, string pControlIDToEvaluate, string pSecondControlIDToEvaluate,
			int pMinimum, int pMaximum) : 
			base (pOwner, pControlIDToEvaluate, pSecondControlIDToEvaluate, pMinimum, pMaximum) {}
        public TextLengthCondition(Control pOwner, Control pControlToEvaluate,
            Control pSecondControlToEvaluate, int pMinimum, int pMaximum) :
            base(pOwner, pControlToEvaluate, pSecondControlToEvaluate, pMinimum, pMaximum) { }

        protected override string CountElementFunctionName
        { get { return "DES_CntChars"; } }

        /// <summary>
        /// This counts each UTF-16 character, so spaces and line breaks count toward the range.
        /// </summary>
        protected override int CountElements(string pText) { return pText.Length; }

        public override string DescribeEvaluationTerm(bool pPlural)
        {
            // This supplies the unit word for DescribeBody, which asks for the singular only when
            // the one set bound is 1.
            return (pPlural) ? "characters" : "character";
        }

	}

    
}
