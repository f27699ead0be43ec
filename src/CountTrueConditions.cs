using System.Web.UI;
using System.ComponentModel;

namespace GarlaNia.DES
{
	/// <summary>
	/// Determines if the number of Conditions it contains that evaluate as "success" is between
  /// the Minimum and Maximum property.
	/// </summary>
	[System.ComponentModel.Description("Determines if the number of Conditions it contains that evaluate as \"success\" is between the Minimum and Maximum properties.")]
  public class CountTrueConditions : BaseMultiCondition
	{
    protected int fMinimum = 0;

    internal int fCount = 0;

    /// <summary>
    /// 99999 stands for "no upper limit"; setting Maximum to 0 also maps to it.
    /// </summary>
    protected int fMaximum = 99999;

    /// <summary>
    /// Simple constructor
    /// </summary>
		public CountTrueConditions() : base()
    {
    }

    /// <summary>
    /// Out Constructor
    /// </summary>
    /// <param name="pOwner">The control or page that owns this condition. Will throw
    /// an error if the owner is itself. If null is passed, it generates a dummy (and uninitialized)
    /// owner.</param>
    public CountTrueConditions(Control pOwner) : base (pOwner)
    {
    }

    /// <summary>
    /// Constructor with Minimum/Maximum properties
    /// </summary>
    /// <param name="pMinimum">The Minimum property</param>
    /// <param name="pMaximum">The Maximum property</param>
    public CountTrueConditions (int pMinimum, int pMaximum)
    {
      Minimum = pMinimum;
      Maximum = pMaximum;
    }

    /// <summary>
    /// Out Constructor with Minimum/Maximum properties
    /// </summary>
    /// <param name="pOwner">The control or page that owns this condition. Will throw
    /// an error if the owner is itself. If null is passed, it generates a dummy (and uninitialized)
    /// owner.</param>
    /// <param name="pMinimum">The Minimum property</param>
    /// <param name="pMaximum">The Maximum property</param>
    public CountTrueConditions (Control pOwner, int pMinimum, int pMaximum) : base (pOwner)
    {
      Minimum = pMinimum;
      Maximum = pMaximum;
    }

    /// <summary>
    /// Minimum is the lower limit to how many child conditions must return true. If 0, there is no minimum.
    /// </summary>
    [Category("Condition"),
    Description("Minimum is the lower limit to how many child conditions must return true. If 0, there is no minimum."),
    DefaultValue(0)]
    public int Minimum
    {
      get{ return fMinimum;}
      set {fMinimum = value;}
    }

		/// <summary>
    /// Maximum is the upper limit to how many child conditions must return true. Use 99999 when not using this property.
		/// </summary>
		[Description("Maximum is the upper limit to how many child conditions must return true. Use 99999 when not using this property."),
    Category("Condition"),
    DefaultValue(99999)]
		public int Maximum
    {
      get{ return fMaximum;}
      set 
      {
        // A value of 0 means unbounded and is stored as 99999, so Maximum never reads back as 0.
        if (value == 0)
          fMaximum = 99999;
        else
          fMaximum = value;
      }
    }



    #region Evaluation Properties/logic
    /// <summary>
    /// One of the EvaluateXXX values
    /// </summary>
    protected override string EvalFunctionName
    {
      get { return "DES_EvalCountTrueCond"; }
    }

    /// <summary>
    /// The license feature level required for this condition
    /// </summary>
    protected internal override int ProductLicense
    {
      get {return 2;}
    }
		/// <summary>
		/// Evaluate the condition server-side and store the result in LastEvaluateResult
		/// </summary>
		/// <returns></returns>
		public override int EvaluateCondition()
    {
      // Only children whose CanEvaluate returns true are evaluated. A child that evaluates as -1
      // is not counted as true.
      int lCount = 0;
      bool lWasCalled = false;
      for (int lCnt=0; lCnt<Conditions.Count; lCnt++)
      {
        BaseCondition lCondition = (BaseCondition)Conditions[lCnt];
        if (lCondition.CanEvaluate())
        {
				  if (lCondition.Evaluate() && lCondition.LastEvaluateResult != -1)
					  ++lCount;
          lWasCalled = true;
        }
      }

      // The count is kept so DefineProperties can send it to the client when the last result was
      // 0.
      fCount = lCount;

      // If no child could be evaluated, the result is -1 rather than a count of 0 checked against
      // Minimum.
      if (! lWasCalled)
        return -1;
      // Both limits are inclusive. For example, with Minimum 1 and Maximum 2, a count of 2 passes
      // and a count of 3 fails.
      bool lResult = Minimum <= lCount && Maximum >= lCount;
      return lResult ? 1 : 0;
	  }
    #endregion Evaluation Properties/logic

    #region Client Methods
    /// <summary>
    /// Registers the script file needed for
    /// this condition.
    /// </summary>
    public override void DefineJavaScript(DESPage pPage)
    {
      base.DefineJavaScript(pPage);
			pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Validation3);
    }

    /// <summary>
		/// Register the extra properties this needs.
    /// </summary>
    /// <param name="pScriptBuilder"></param>
    protected override void DefineProperties(ScriptBuilder pScriptBuilder)
    {
      base.DefineProperties (pScriptBuilder);
      pScriptBuilder.RegisterValue("Min", Minimum);
      pScriptBuilder.RegisterValue("Max", Maximum);
      if (LastEvaluateResult == 0)
        pScriptBuilder.RegisterValue("Count", fCount);
    }

    #endregion Client Methods
    #region protected methods
		/// <summary>
		/// Implements BaseCondition.DescribeBody
		/// </summary>
		/// <returns></returns>
		protected override string DescribeBody()
    {
			string lString = "";
	    // With the default Maximum of 99999, the first branch applies whenever Minimum is greater
	    // than 0.
	    if (Minimum > 0 && Maximum > 0)
		    lString += "between " + Minimum.ToString() + " and " + Maximum.ToString();
	    else if (Minimum > 0)
		    lString += "greater than or equal to " + Minimum.ToString();
	    else if (Maximum > 0)
		    lString += "less than or equal to " + Maximum.ToString();
      if (MultiConditionForm.fIsOpen)
        return lString + " conditions listed below evaluate to true";
      else
			  return lString + " conditions evaluate to true";
    }

		/// <summary>
		/// Copies the Minimum and Maximum properties from another CountTrueConditions.
		/// </summary>
		/// <param name="pSource"></param>
		public override void CopyFrom(BaseCondition pSource)
    {
      base.CopyFrom (pSource);
	    // The cast throws if pSource is not a CountTrueConditions.
	    Minimum = ((CountTrueConditions)pSource).Minimum;
	    Maximum = ((CountTrueConditions)pSource).Maximum;
    }
    #endregion protected methods
	}
}
