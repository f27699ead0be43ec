using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace GarlaNia.DES
{
  #region ===================  CONDITION  ====================
  /// <summary>
  /// ListSizeCondition
  /// </summary>
  [Description("Determines if a ListBox or DropDownList has enough elements listed. It is used when the UI allows adding and removing elements to a list.")]
  public class ListSizeCondition : BaseOneFieldCondition
  {
    #region ==============================  FIELDS =======================================
    /// <summary>
    /// Maximum 0 means there is no upper limit. Minimum starts at 1, so by default an empty list
    /// fails.
    /// </summary>
    protected int fMaximum = 0;
    protected int fMinimum = 1;

    
    #endregion
    #region ==============================  CONSTRUCTORS =======================================
    /// <summary>
    /// Constructor.
    /// </summary>
    public ListSizeCondition()
      : base()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="pOwner">pOwner</param>
    public ListSizeCondition(Control pOwner)
      : base(pOwner)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="pControlIDToEvaluate">Assigns to ControlIDToEvaluate.</param>
    public ListSizeCondition(string pControlIDToEvaluate)
      : base(pControlIDToEvaluate)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="pOwner">pOwner</param>
    /// <param name="pControlIDToEvaluate">Assigns to ControlIDToEvaluate.</param>
    public ListSizeCondition(Control pOwner, string pControlIDToEvaluate)
      : base(pOwner, pControlIDToEvaluate)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="pOwner">pOwner</param>
    /// <param name="pControlToEvaluate">Assigns to ControlToEvaluate.</param>
    public ListSizeCondition(Control pOwner, Control pControlToEvaluate)
      : base(pOwner, pControlToEvaluate)
    {
    }
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="pOwner">pOwner</param>
    /// <param name="pControlIDToEvaluate">Assigns to ControlIDToEvaluate.</param>
    /// <param name="pMinimum">Assigns to Minimum.</param>
    /// <param name="pMaximum">Assigns to Maximum.</param>
    public ListSizeCondition(Control pOwner, string pControlIDToEvaluate, int pMinimum, int pMaximum)
      : base(pOwner, pControlIDToEvaluate)
    {
      this.Minimum = pMinimum;
      this.Maximum = pMaximum;
    }
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="pOwner">pOwner</param>
    /// <param name="pControlToEvaluate">Assigns to ControlToEvaluate.</param>
    /// <param name="pMinimum">Assigns to Minimum.</param>
    /// <param name="pMaximum">Assigns to Maximum.</param>
    public ListSizeCondition(Control pOwner, Control pControlToEvaluate, int pMinimum, int pMaximum)
      : base(pOwner, pControlToEvaluate)
    {
      this.Minimum = pMinimum;
      this.Maximum = pMaximum;
    }

    #endregion
    #region ==============================  PROPERTIES =======================================
    /// <summary>
    /// Minimum items required. To guarantee at least one element is in the list, assign Minimum >= 1
    /// </summary>
    [Category("Condition")
    , Description("The minimum of the range. Use 1 if you require a list one item in the list. If 0, the list can be empty.")
      , DefaultValue(1)]
    public virtual int Minimum
    {
      get { return fMinimum; }
      set
      {
        if (value >= 0)
          fMinimum = value;
        else
          throw new ArgumentException("Minimum must be greater or equal to 0.");
      }
    }

    /// <summary>
    /// Maximum items required.
    /// </summary>
    [Category("Condition")
		, Description("The maximum of the range. Use 0 if there is no maximum.")
    , DefaultValue(0)]
    public virtual int Maximum
    {
      get { return fMaximum; }
      set
      {
        if (value >= 0)
          fMaximum = value;
        else
          throw new ArgumentException("Maximum must be greater or equal to 0. Use 0 if there is no maximum.");
      }
    }
    /// <summary>
    /// Trim not supported.
    /// </summary>
    [Browsable(false),
    EditorBrowsable(EditorBrowsableState.Never),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override bool Trim
    {
      get
      {
        return base.Trim;
      }
      set
      {
        base.Trim = value;
      }
    }
    #endregion

    #region ==============================  METHODS  =======================================
    public override int EvaluateCondition()
    {
      // The connection type only admits ListBox and DropDownList, both ListControl. If
      // ControlToEvaluate is some other control, the as-cast yields null and the next line throws
      // a NullReferenceException.
      System.Web.UI.WebControls.ListControl tempControl = ControlToEvaluate as System.Web.UI.WebControls.ListControl;
      // A return of 0 means the condition failed and 1 means it passed. For example, with Minimum
      // 2 and Maximum 5, a list of 1 item returns 0, 3 items returns 1, and 6 items returns 0.
      if (tempControl.Items.Count < Minimum)
        return 0;
      // Maximum is tested only when it is above 0, so Maximum 0 leaves the upper end open. The
      // bound is inclusive: with Maximum 5, a count of 5 passes.
      if (fMaximum > 0 && fMaximum < tempControl.Items.Count)
        return 0;
      return 1;
    }
    #region  ================= METHODS THAT LET THE ACTION RUN THE CODE =================== 
    protected override string EvalFunctionName
    {
      get { return "DES_EvalListSzCond"; }
    }
    protected internal override int ProductLicense
    {
      get
      {
        return 2;
      }
    }
    protected override Type GetControlToEvaluateConnectionType()
    {
      return typeof(TrueListControlConnection);
    }
    public override void ValidateProperties()
    {
      base.ValidateProperties();
      // Maximum 0 is skipped because it means no maximum. Otherwise, for example, Minimum 3 with
      // Maximum 2 could never pass, so it is rejected when properties are validated.
      if (Maximum > 0 && Maximum < Minimum)
        throw new DESException("Maximum < Minimum in " + GetName());
    }

    public override void DefineJavaScript(DESPage pPage)
    {
      base.DefineJavaScript(pPage);
      // The client-side function named by EvalFunctionName has to be loaded by the page, so the
      // script file is registered along with the base definitions.
      pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Validation3);
    }
    protected override void DefineProperties(ScriptBuilder pScriptBuilder)
    {
      base.DefineProperties(pScriptBuilder);

      pScriptBuilder.RegisterValue("Min", Minimum);
      pScriptBuilder.RegisterValue("Max", Maximum);

      // Count is only passed along when the last evaluation failed.
      if (LastEvaluateResult == 0)  
        pScriptBuilder.RegisterValue("Count", ((ListControl)ControlToEvaluate).Items.Count);
    }

    protected override string DescribeBody()
    {
      string behavior = DescribeControlToEvaluate();

      // Each bound is described only when it is above 0. With Minimum 0 and Maximum 0 nothing is
      // appended, since either bound set to 0 does not limit the range.
      if (Minimum > 0 && Maximum > 0)
      {
        behavior = behavior + " between " + Minimum.ToString() + " and " + Maximum.ToString();
      }
      else if (Minimum > 0)
        behavior = behavior + " greater than or equal " + Minimum.ToString();
      else if (Maximum > 0)
        behavior = behavior + " less than or equal " + Maximum.ToString();
      return behavior;
    }

    #endregion
    #endregion
    #region  ================= CLONING ========================================= 

    /// <summary>
    /// Copies values from the pSource object to this one.
    /// </summary>
    /// <param name="pSource">The source to clone from.</param>
    public override void CopyFrom(BaseCondition pSource)
    {
      base.CopyFrom(pSource);
      // The cast assumes pSource is a ListSizeCondition; any other BaseCondition throws
      // InvalidCastException. The values go through the setters, so negative values cannot be
      // copied in.
      Minimum = ((ListSizeCondition)pSource).Minimum;
      Maximum = ((ListSizeCondition)pSource).Maximum;
    }

    #endregion
  }
  #endregion
  #region =============== VALIDATION ACTION ================
  public class ListSizeValidatorAction : BaseOneFldValidatorAction
  {
    public ListSizeValidatorAction()
      : base() { }
    public ListSizeValidatorAction(Control pOwner)
      : base(pOwner) { }
    public ListSizeValidatorAction(Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
      string pErrorMessage, string pSummaryErrorMessage)
      : base(pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage) { }
    public ListSizeValidatorAction(Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, 
      string pErrorMessage, string pSummaryErrorMessage,
      string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup)
      : base(pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
        pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup) { }

    public override string TokenReplacementFunctionName
    {
      get { return "DES_ListSzReplToken"; }
    }
    /// <summary>
    /// Returning false keeps the condition fixed to the ListSizeCondition made by CreateCondition,
    /// which ReplaceMessageTokens relies on when it casts it.
    /// </summary>
    public override bool CanSetCondition
    {
      get
      {
        return false;
      }
    }
    protected override BaseCondition CreateCondition()
    {
      return new ListSizeCondition();
    }


    /// <summary>
    /// Support token replacement. Called by the Action for every message generated.
    /// </summary>
    /// <param name="pMsg">A message to be shown</param>
    /// <param name="pMessageType">Specifies the type of message so it can decide which tokens qualify
    /// to be replaced in the message.</param>
    /// <param name="pApplyAllTokens">If true, replace all tokens including runtime. If false, leave the runtime 
    /// token as is.</param>
    /// <returns>the final message that will be shown.</returns>
    public override string ReplaceMessageTokens(string pMsg, bool pApplyAllTokens, MessageType pMessageType)
    {
      pMsg = base.ReplaceMessageTokens(pMsg, pApplyAllTokens, pMessageType);
      ListSizeCondition tempCondition = (ListSizeCondition)Condition;
      pMsg = ReplaceMessageToken(pMsg, "{MINIMUM}", tempCondition.Minimum.ToString(), TokenType.Property,
        pMessageType);
      pMsg = ReplaceMessageToken(pMsg, "{MAXIMUM}", tempCondition.Maximum.ToString(), TokenType.Property,
        pMessageType);

      // When not all tokens are applied, {COUNT} is left in the text unchanged so that it can be
      // filled in at run time from the current list size.
      if (!pApplyAllTokens)
        return ReplaceMessageToken(pMsg, "{COUNT}", "{COUNT}", TokenType.Runtime,
          pMessageType);

      // Do the values of the runtime tokens
      int tempItems = ((ListControl)tempCondition.ControlToEvaluate).Items.Count;
      // Handle singular/plural
      pMsg = ReplaceSingularPluralToken(pMsg, tempItems, "COUNT");

      return ReplaceMessageToken(pMsg, "{COUNT}", tempItems.ToString(), TokenType.Runtime,
        pMessageType);
    }

    public override void DescribeTokens(System.Collections.Specialized.NameValueCollection pTokens)
    {
      base.DescribeTokens(pTokens);

      pTokens.Add("{COUNT}", "Number of items in the list.");
      pTokens.Add("{COUNT:singular:plural}", "Show text at 'singular' when the number of items in the list equals 1. Otherwise show text at 'plural'.");
      pTokens.Add("{MINIMUM}", "The value of the Minimum property.");
      pTokens.Add("{MAXIMUM}", "The value of the Maximum property.");
    }
  }
  #endregion
  #region =============== VALIDATOR  ===============
  /// <summary>
  /// ListSizeValidator implements BaseOneFldValidator to compare the number of items in a list to >= 
  /// and &lt;= to one or two values.
  /// </summary>
  /// <remarks>
  /// The GarlaNia.DES Validation framework takes the server-side Validation Controls of 
  /// ASP.NET to the next level. It supports everything that standard validation controls do, while 
  /// adding new properties and enhancing them with property nesting. Validation errors can also 
  /// be localized by taking advantage of the string and data table resource framework.
  /// </remarks>
  [ToolboxData("<{0}:ListSizeValidator runat=\"server\" ></{0}:ListSizeValidator>")]
  [Designer(typeof(GarlaNia.DES.ListSizeValidatorDesigner))]
  public class ListSizeValidator : BaseOneFldValidator
  {
    #region ==============================  FIELDS =======================================
    protected int fMaximum = 0;
    protected int fMinimum = 1;
    #endregion
    #region ==============================  CONSTRUCTORS =======================================
    public ListSizeValidator()
      : base() { }
    /// <summary>
    /// Additional constructor.
    /// </summary>
    /// <param name="pErrorMessage">The string argument that assigns to ErrorMessage.</param>
    /// <param name="pGroup">The string argument that assigns to Group.</param>
    /// <param name="pControlIDToEvaluate">The string argument that assigns to ControlIDToEvaluate.</param>
    public ListSizeValidator(string pErrorMessage, string pGroup,
      string pControlIDToEvaluate)
      : base(pErrorMessage, pGroup, pControlIDToEvaluate)
    { }

    /// <summary>
    /// Additional constructor.
    /// </summary>
    /// <param name="pEnabler">The initial <see cref="GarlaNia.DES.BaseCondition" /> object to assign to Enabler. This will be cloned..</param>
    /// <param name="pErrorFormatter">The initial <see cref="GarlaNia.DES.BaseErrorFormatter" /> object to assign to ErrorFormatter. It will be 
    /// cloned.</param>
    /// <param name="pErrorMessage">The string argument that assigns to ErrorMessage.</param>
    /// <param name="pGroup">The string argument that assigns to Group.</param>
    /// <param name="pSummaryErrorMessage">The string argument that assigns to SummaryErrorMessage.</param>
    /// <param name="pControlIDToEvaluate">The string argument that assigns to ControlIDToEvaluate.</param>
    public ListSizeValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
      string pErrorMessage, string pSummaryErrorMessage, string pGroup,
      string pControlIDToEvaluate)
      : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pGroup, pControlIDToEvaluate)
    { }

    /// <summary>
    /// Additional constructor.
    /// </summary>
    /// <param name="pEnabler">The initial <see cref="GarlaNia.DES.BaseCondition" /> object to assign to Enabler. This will be cloned..</param>
    /// <param name="pErrorFormatter">The initial <see cref="GarlaNia.DES.BaseErrorFormatter" /> object to assign to ErrorFormatter. It will be 
    /// cloned.</param>
    /// <param name="pErrorMessage">The string argument that assigns to ErrorMessage.</param>
    /// <param name="pGroup">The string argument that assigns to Group.</param>
    /// <param name="pSummaryErrorMessage">The string argument that assigns to SummaryErrorMessage.</param>
    /// <param name="pErrorMessageLookupID">The string argument that assigns to ErrorMessageLookupID.</param>
    /// <param name="pSummaryErrorMessageLookupID">The string argument that assigns to SummaryErrorMessageLookupID.</param>
    /// <param name="pControlIDToEvaluate">The string argument that assigns to ControlIDToEvaluate.</param>
    public ListSizeValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
      string pErrorMessage, string pSummaryErrorMessage, 
      string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
      string pGroup, string pControlIDToEvaluate)
      : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
      pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup, pControlIDToEvaluate)
    { }
    /// <summary>
    /// Additional constructor.
    /// </summary>
    /// <param name="pEnabler">The initial <see cref="GarlaNia.DES.BaseCondition" /> object to assign to Enabler. This will be cloned..</param>
    /// <param name="pErrorFormatter">The initial <see cref="GarlaNia.DES.BaseErrorFormatter" /> object to assign to ErrorFormatter. It will be 
    /// cloned.</param>
    /// <param name="pErrorMessage">The string argument that assigns to ErrorMessage.</param>
    /// <param name="pGroup">The string argument that assigns to Group.</param>
    /// <param name="pSummaryErrorMessage">The string argument that assigns to SummaryErrorMessage.</param>
    /// <param name="pErrorMessageLookupID">The string argument that assigns to ErrorMessageLookupID.</param>
    /// <param name="pSummaryErrorMessageLookupID">The string argument that assigns to SummaryErrorMessageLookupID.</param>
    /// <param name="pControlToEvaluate">The Control-derived object argument that assigns to ControlToEvaluate.</param>
    public ListSizeValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
      string pErrorMessage, string pSummaryErrorMessage, 
      string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
      string pGroup, System.Web.UI.Control pControlToEvaluate)
      : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
      pErrorMessageLookupID, pSummaryErrorMessageLookupID,
      pGroup, pControlToEvaluate)
    { }

    /// <summary>
    /// Additional constructor.
    /// </summary>
    /// <param name="pErrorMessage">The string argument that assigns to ErrorMessage.</param>
    /// <param name="pGroup">The string argument that assigns to Group.</param>
    /// <param name="pControlIDToEvaluate">The string argument that assigns to ControlIDToEvaluate.</param>
    /// <param name="pMinimum">Assigns to Minimum.</param>
    /// <param name="pMaximum">Assigns to Maximum.</param>
    public ListSizeValidator(string pErrorMessage, string pGroup,
      string pControlIDToEvaluate, int pMinimum, int pMaximum)
      : base(pErrorMessage, pGroup, pControlIDToEvaluate)
    {
      this.Minimum = pMinimum;
      this.Maximum = pMaximum;
    }

    /// <summary>
    /// Additional constructor.
    /// </summary>
    /// <param name="pEnabler">The initial <see cref="GarlaNia.DES.BaseCondition" /> object to assign to Enabler. This will be cloned..</param>
    /// <param name="pErrorFormatter">The initial <see cref="GarlaNia.DES.BaseErrorFormatter" /> object to assign to ErrorFormatter. It will be 
    /// cloned.</param>
    /// <param name="pErrorMessage">The string argument that assigns to ErrorMessage.</param>
    /// <param name="pGroup">The string argument that assigns to Group.</param>
    /// <param name="pSummaryErrorMessage">The string argument that assigns to SummaryErrorMessage.</param>
    /// <param name="pControlIDToEvaluate">The string argument that assigns to ControlIDToEvaluate.</param>
    /// <param name="pMinimum">Assigns to Minimum.</param>
    /// <param name="pMaximum">Assigns to Maximum.</param>
    public ListSizeValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
      string pErrorMessage, string pSummaryErrorMessage, string pGroup,
      string pControlIDToEvaluate, int pMinimum, int pMaximum)
      : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pGroup, pControlIDToEvaluate)
    {
      this.Minimum = pMinimum;
      this.Maximum = pMaximum;
    }

    /// <summary>
    /// Additional constructor.
    /// </summary>
    /// <param name="pEnabler">The initial <see cref="GarlaNia.DES.BaseCondition" /> object to assign to Enabler. This will be cloned..</param>
    /// <param name="pErrorFormatter">The initial <see cref="GarlaNia.DES.BaseErrorFormatter" /> object to assign to ErrorFormatter. It will be 
    /// cloned.</param>
    /// <param name="pErrorMessage">The string argument that assigns to ErrorMessage.</param>
    /// <param name="pGroup">The string argument that assigns to Group.</param>
    /// <param name="pSummaryErrorMessage">The string argument that assigns to SummaryErrorMessage.</param>
    /// <param name="pErrorMessageLookupID">The string argument that assigns to ErrorMessageLookupID.</param>
    /// <param name="pSummaryErrorMessageLookupID">The string argument that assigns to SummaryErrorMessageLookupID.</param>
    /// <param name="pControlIDToEvaluate">The string argument that assigns to ControlIDToEvaluate.</param>
    /// <param name="pMinimum">Assigns to Minimum.</param>
    /// <param name="pMaximum">Assigns to Maximum.</param>
    public ListSizeValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
      string pErrorMessage, string pSummaryErrorMessage, 
      string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
      string pGroup, string pControlIDToEvaluate,
      int pMinimum, int pMaximum)
      : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
      pErrorMessageLookupID, pSummaryErrorMessageLookupID,
      pGroup, pControlIDToEvaluate)
    {
      this.Minimum = pMinimum;
      this.Maximum = pMaximum;
    }
    /// <summary>
    /// Additional constructor.
    /// </summary>
    /// <param name="pEnabler">The initial <see cref="GarlaNia.DES.BaseCondition" /> object to assign to Enabler. This will be cloned..</param>
    /// <param name="pErrorFormatter">The initial <see cref="GarlaNia.DES.BaseErrorFormatter" /> object to assign to ErrorFormatter. It will be 
    /// cloned.</param>
    /// <param name="pErrorMessage">The string argument that assigns to ErrorMessage.</param>
    /// <param name="pGroup">The string argument that assigns to Group.</param>
    /// <param name="pSummaryErrorMessage">The string argument that assigns to SummaryErrorMessage.</param>
    /// <param name="pErrorMessageLookupID">The string argument that assigns to ErrorMessageLookupID.</param>
    /// <param name="pSummaryErrorMessageLookupID">The string argument that assigns to SummaryErrorMessageLookupID.</param>
    /// <param name="pControlToEvaluate">The Control-derived object argument that assigns to ControlToEvaluate.</param>
    /// <param name="pMinimum">Assigns to Minimum.</param>
    /// <param name="pMaximum">Assigns to Maximum.</param>
    public ListSizeValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
      string pErrorMessage, string pSummaryErrorMessage, 
      string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
      string pGroup, System.Web.UI.Control pControlToEvaluate,
      int pMinimum, int pMaximum)
      : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
      pErrorMessageLookupID, pSummaryErrorMessageLookupID,
      pGroup, pControlToEvaluate)
    {
      this.Minimum = pMinimum;
      this.Maximum = pMaximum;
    }

    #endregion
    #region ==============================  PROPERTIES =======================================
    /// <summary>
    /// Minimum items required. To guarantee at least one element is in the list, assign Minimum >= 1
    /// </summary>
    [DefaultValue(1)
      , Category("Condition")
      , Description("The minimum of the range. Use 1 if you require a list one item in the list. If 0, the list can be empty.")
      , OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
    public virtual int Minimum
    {
      get { return fMinimum; }
      set
      {
        if (value >= 0)
          fMinimum = value;
        else
          throw new ArgumentException("Minimum must be greater or equal to 0.");
      }
    }

    /// <summary>
    /// Maximum items allowed. 0 means there is no maximum.
    /// </summary>
    [DefaultValue(0)
      , Category("Condition")
      , Description("The maximum of the range. Use 0 if there is no maximum.")
      , OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 110)]
    public virtual int Maximum
    {
      get { return fMaximum; }
      set
      {
        if (value >= 0)
          fMaximum = value;
        else
          throw new ArgumentException("Maximum must be greater or equal to 0. Use 0 if there is no maximum.");
      }
    }

    /// <summary>
    /// Trim not supported.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
     EditorBrowsable(EditorBrowsableState.Never),
    Browsable(false)]
    public override bool Trim
    {
      get
      {
        return base.Trim;
      }
      set
      {
        base.Trim = value;
      }
    }
    #endregion


    #region  ================= METHODS THAT FOLLOW THE VALIDATION STEPS ======================= 

    protected override BaseValidatorAction CreateAction()
    {
      return new ListSizeValidatorAction(this);
    }

    protected override bool CanSetValidationAction
    {
      get
      {
        return false;
      }
    }

    /// <summary> 
    /// Copy settings from this control to ValidatorAction
    /// </summary> 
    protected override void TransferProperties()
    {
      base.TransferProperties();
      // The cast holds because CreateAction always builds a ListSizeValidatorAction, whose
      // condition is a ListSizeCondition and cannot be replaced.
      ListSizeCondition tempCondition = (ListSizeCondition)fValidatorAction.Condition;
      // The setters on both sides reject negative values, so only values from 0 upward are
      // transferred. A Maximum below Minimum is caught later in ValidateProperties.
      tempCondition.Minimum = Minimum;
      tempCondition.Maximum = Maximum;
    }

    #endregion

  }
  #endregion
  #region ======================  SUPPORTING CLASSES  ======================
  /// <summary>
  /// Supports connections to TrueList controls.
  /// </summary>
  public class TrueListControlConnection : TypeListControlConnection
  {
    /// <summary>
    /// This field is static, so the list of control types is built once and then shared by every
    /// connection of this class.
    /// </summary>
    protected static TypeCollection fSavedControlTypes;
    public TrueListControlConnection(Control pOwner, bool pAllowNoControl,
      string pPropertyName, INamingObject pParentNamingObject) :
      base(pOwner, pAllowNoControl, pPropertyName, pParentNamingObject)
    { }
    protected override void InitControlTypes()
    {
      // Only ListBox and DropDownList are admitted, so EvaluateCondition and the token code can
      // always treat the control as a ListControl.
      fControlTypes.Add(typeof(System.Web.UI.WebControls.ListBox));
      fControlTypes.Add(typeof(System.Web.UI.WebControls.DropDownList));
    }
    public override TypeCollection GetInitialControlTypes()
    {
      // The first call builds the list through the base class and caches it. Every later call
      // returns that same shared instance, so a change made to it by any caller is seen by all.
      if (fSavedControlTypes == null)
      {
        fSavedControlTypes = base.GetInitialControlTypes();

      }
      return fSavedControlTypes;
    }
  }
  #endregion
}
