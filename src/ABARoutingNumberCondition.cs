using System;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.ComponentModel;

namespace GarlaNia.DES {
  /// <summary>
  /// Determines if the textual value matches the rules for ABA routing number patterns.
  /// </summary>
  [Description("Determines if the textual value matches the rules for ABA routing number patterns.")]
  public class ABARoutingNumberCondition : BaseOneFieldCondition {

    #region Members

    protected bool fIgnoreBlankText = true;

    #endregion

    #region Constructors

    public ABARoutingNumberCondition()
      : base() {
    }

    public ABARoutingNumberCondition( Control pOwner)
      : base( pOwner ) {
    }

    public ABARoutingNumberCondition(String pControlIDToEvaluate)
      : base(pControlIDToEvaluate) {
    }

    public ABARoutingNumberCondition( Control pOwner, string pControlIDToEvaluate)
      : base( pOwner, pControlIDToEvaluate ) {
    }

    public ABARoutingNumberCondition( Control pOwner, Control pControlToEvaluate )
      : base( pOwner, pControlToEvaluate ) {
    }

    public ABARoutingNumberCondition( Control pOwner, string pControlIDToEvaluate, bool pIgnoreBlankText )
      : base(pOwner, pControlIDToEvaluate) {
        IgnoreBlankText = pIgnoreBlankText;
      }

    public ABARoutingNumberCondition( Control pOwner, Control pControlToEvaluate, bool pIgnoreBlankText )
      : base( pOwner, pControlToEvaluate ) {
        IgnoreBlankText = pIgnoreBlankText;
      }

    #endregion

    #region Properties

    [DefaultValue( true )]
    [Category( "Condition" )]
    [Description( "Determines how the condition operates when the text is blank. When true, the condition cannot evaluate. When false, the condition evaluates as 'failed'." )]
    virtual public bool IgnoreBlankText {
      get { return fIgnoreBlankText; }
      set { fIgnoreBlankText = value; }
    }

    #endregion

    #region Methods

    protected override string EvalFunctionName {
      get { return "DES_EvalABARtNumCond"; }
    }

    protected internal override int ProductLicense { get { return 2; } }

    /// <summary>
    /// Returns Passed when the textual value matches the format, else Failed.
    /// </summary>
    /// <returns></returns>
    public override int EvaluateCondition() {
      // Blank text gives CannotEvaluate by default, so optional fields are not flagged; with
      // IgnoreBlankText false it fails instead.
      string textValue = GetControlTextValue();
      // non-required fields are supposed to be ignored when blank.
      if (textValue.Length == 0) {
        if (!fIgnoreBlankText)
          return (int)Result.Failed;  // enabled but not IgnoreBlankText
        else
          return (int)Result.CannotEvaluate;
      }

      int textValueLen = textValue.Length;

      //Weighted Multiplier
      // ABA is 9 characters and 9 uses minus 1 (for array reference).
      // If it is not 9  characters long, return false.
      if (textValueLen != 9)
        {
          return (int)Result.Failed;
        }
      // Length is checked first so the digit test and the fixed loop of 9 always see exactly nine
      // characters.
      if (!Regex.IsMatch(textValue, @"^([0-9]+)$"))
      {
        return (int)Result.Failed;
      }

      int total = 0;
      // Weights repeat 3,7,1 across positions, so digit x uses numbers[x % 3].
      int[] numbers = { 3, 7, 1 };

      // Example: 011000015 gives 0*3+1*7+1*1+0+0+0+0*3+1*7+5*1 = 20, which ends in 0 and passes.
      for (int x = 0; x < 9; x++)
      {
        int multiplier = Convert.ToInt32(textValue[x].ToString());
        int weightedValue = multiplier * numbers[x % 3];
        total = total + weightedValue;
      }

      // Fail if all digits are zero
      if (total == 0)
        {
          return (int)Result.Failed;
        }

      // On last check, if it divides evenly, it is true.  If not, it is false.
      return (total % 10 == 0) ? (int)Result.Passed : (int)Result.Failed;
    }

    /// <summary>
    /// Limits the evaluated control to text boxes.
    /// </summary>
    protected override Type GetControlToEvaluateConnectionType() {
      return typeof(TextBoxOnlyControlConnection);
    }

    public override void DefineJavaScript(DESPage pPage) {
      pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Validation3);
    }

    protected override void DefineProperties(ScriptBuilder pScriptBuilder) {
      base.DefineProperties(pScriptBuilder);
      // Sent to the client script as -1 for true and 0 for false so the browser check matches the
      // server's blank-text handling.
      pScriptBuilder.RegisterValue("IBT", IgnoreBlankText ? -1 : 0);
    }


    protected override string DescribeBody() {
      string description = DescribeControlToEvaluate();
      description += " must contain a valid ABA routing number pattern.";
      return description;
    }

    /// <summary>
    /// Copy the provided GarlaNia.DES.ABARoutingNumberCondition's properties into this condition.
    /// </summary>
    /// <param name="pSource"></param>
    public override void CopyFrom( BaseCondition pSource ) {
      base.CopyFrom( pSource );
      // The cast throws if pSource is a different condition type.
      IgnoreBlankText = ((ABARoutingNumberCondition) pSource).IgnoreBlankText;
    }
    #endregion
  }
}
