using System;
using System.Security;
using System.Security.Permissions;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using GarlaNia.DES;

namespace GarlaNia.DES {
  /// <summary>
  /// Validates a text string in an ASP.NET Web Forms input control using the features of: 
  /// <seealso cref="GarlaNia.DES.CompareToStringsCondition">CompareToStringsCondition</seealso>
  /// </summary>
  [
  ToolboxData("<{0}:CompareToStringsValidator runat=\"server\" ></{0}:CompareToStringsValidator>"),
  Designer(typeof(GarlaNia.DES.CompareToStringsValidatorDesigner))
  ]
  public class CompareToStringsValidator : BaseRegexValidator, IDataSourceProperties 
  {
    #region FIELDS

    /// <summary>
    /// Exact is the default compare rule and matches the DefaultValue on MatchTextRule, so the
    /// designer leaves it out of the markup.
    /// </summary>
    protected MatchTextRule fMatchTextRule = MatchTextRule.Exact;
    /// <summary>
    /// The collection is created here, so Items is never null even when a constructor gets null
    /// items.
    /// </summary>
    protected CompareToStringsCollection fItems = new CompareToStringsCollection();
    /// <summary>
    /// Null means no data source; the fixed Items list is used alone until one is assigned.
    /// </summary>
    protected object fDataSource = null;

    /// <summary>
    /// DataMember and DataTextField start empty rather than null; they are passed to the condition
    /// as they stand.
    /// </summary>
    protected string fDataMember = "";
    protected string fDataTextField = "";
  
    #endregion

    /// <summary>
    /// Constructor
    /// </summary>
    public CompareToStringsValidator() : base()
    {
    }

    /// <summary>
    /// Constructor.
    /// Sets the initial validator properties.
    /// Use this for custom functions on a client-side-capable validator or when you are using a validator that 
    /// generates an error message for the user automatically, like CompareValidator, RangeValidator, 
    /// RegularExpressionValidator and RequiredFieldValidator.
    /// </summary>
    /// <param name="pErrorMessage">Error message to display when invalid</param>
    /// <param name="pGroup">Name of the validation group.</param>
    /// <param name="pControlIDToEvaluate">ID of the control to evaluate.</param>
    /// <param name="pItems">The items to compare to.</param>
    public CompareToStringsValidator(string pErrorMessage, string pGroup,
      string pControlIDToEvaluate, CompareToStringsCollection pItems) : 
      base(pErrorMessage, pGroup, pControlIDToEvaluate)
    {
      // A null argument keeps the empty collection made at the field, so Items never returns null.
      if (pItems != null)
        fItems = pItems;
    }

    /// <summary>
    /// Constructor.
    /// Sets everything possible about the validator.
    /// Use this for custom functions on a client-side-capable validator or when you are using a validator that 
    /// generates an error message for the user automatically, like CompareValidator, RangeValidator, 
    /// RegularExpressionValidator and RequiredFieldValidator.
    /// </summary>
    /// <param name="pEnabler">Provide an External and/or Format Masking condition object that will be used to enable the existing validation condition.</param>
    /// <param name="pErrorFormatter">Error Formatter provider.</param>
    /// <param name="pErrorMessage">Error message to display when invalid</param>
    /// <param name="pSummaryErrorMessage">Error message to display in the Validation Summary control.</param>
    /// <param name="pGroup">Name of the validation group.</param>
    /// <param name="pControlIDToEvaluate">ID of the control to evaluate.</param>
    /// <param name="pItems">The items to compare to.</param>
    public CompareToStringsValidator(BaseCondition pEnabler, 
      BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage, string pGroup, string pControlIDToEvaluate, 
      CompareToStringsCollection pItems) : 
      base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pGroup, 
      pControlIDToEvaluate)
    {
      // When pItems is given it is stored as passed, so the caller and this validator share one
      // collection and later edits by either are seen by both.
      if (pItems != null)
        fItems = pItems;
    }

    /// <summary>
    /// Constructor.
    /// Sets everything possible about the validator.
    /// Use this for custom functions on a client-side-capable validator or when you are using a validator that 
    /// generates an error message for the user automatically, like CompareValidator, RangeValidator, 
    /// RegularExpressionValidator and RequiredFieldValidator.
    /// </summary>
    /// <param name="pEnabler">Provide an External and/or Format Masking condition object that will be used to enable the existing validation condition.</param>
    /// <param name="pErrorFormatter">Error Formatter provider.</param>
    /// <param name="pErrorMessage">Error message to display when invalid</param>
    /// <param name="pSummaryErrorMessage">Error message to display in the Validation Summary control.</param>
    /// <param name="pErrorMessageLookupID">A key to be used with localized string tables and controls that support this.</param>
    /// <param name="pSummaryErrorMessageLookupID">A key to be used with localized string tables and controls that support this.</param>
    /// <param name="pGroup">Name of the validation group.</param>
    /// <param name="pControlIDToEvaluate">ID of the control to evaluate.</param>
    /// <param name="pItems">The items to compare to.</param>
    /// <param name="pMatchTextRule">Determines how the compare is done.</param>
    public CompareToStringsValidator(BaseCondition pEnabler,
      BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage,
      string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup, string pControlIDToEvaluate, 
      CompareToStringsCollection pItems, MatchTextRule pMatchTextRule) : 
      base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, 
        pErrorMessageLookupID, pSummaryErrorMessageLookupID,pGroup, 
      pControlIDToEvaluate)
    {
      // The null check comes before the rule is set; leaving it out would put null in fItems and
      // make TransferProperties throw when it loops over Items.
      if (pItems != null)
        fItems = pItems;

      // Goes through the property setter so a subclass override of MatchTextRule also applies
      // here.
      MatchTextRule = pMatchTextRule;
    }

    /// <summary>
    /// Constructor.
    /// Sets everything possible about the validator.
    /// Use this for custom functions on a client-side-capable validator or when you are using a validator that 
    /// generates an error message for the user automatically, like CompareValidator, RangeValidator, 
    /// RegularExpressionValidator and RequiredFieldValidator.
    /// </summary>
    /// <param name="pEnabler">Provide an External and/or Format Masking condition object that will be used to enable the existing validation condition.</param>
    /// <param name="pErrorFormatter">Error Formatter provider.</param>
    /// <param name="pErrorMessage">Error message to display when invalid</param>
    /// <param name="pSummaryErrorMessage">Error message to display in the Validation Summary control.</param>
    /// <param name="pErrorMessageLookupID">A key to be used with localized string tables and controls that support this</param>
    /// <param name="pSummaryErrorMessageLookupID">A key to be used with localized string tables and controls that support this.</param>
    /// <param name="pGroup">Name of the validation group.</param>
    /// <param name="pControlToEvaluate">ID of the control to evaluate.</param>
    /// <param name="pItems">The items to compare to.</param>
    /// <param name="pMatchTextRule">Determines how the compare is done.</param>
    public CompareToStringsValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage,
      string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup, Control pControlToEvaluate, 
      CompareToStringsCollection pItems, MatchTextRule pMatchTextRule) : 
      base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, 
      pSummaryErrorMessageLookupID, pGroup, 
      pControlToEvaluate)
    {
      // Same null guard as the other items constructors; null keeps the empty default collection.
      if (pItems != null) 
        fItems = pItems;

      MatchTextRule = pMatchTextRule;
    }

    /// <summary>
    /// Constructor.
    /// Sets everything possible about the validator.
    /// Use this for custom functions on a client-side-capable validator or when you are using a validator that 
    /// generates an error message for the user automatically, like CompareValidator, RangeValidator, 
    /// RegularExpressionValidator and RequiredFieldValidator.
    /// </summary>
    /// <param name="pErrorMessage">Error message to display when invalid</param>
    /// <param name="pGroup">Name of the validation group.</param>
    /// <param name="pControlIDToEvaluate">ID of the control to evaluate.</param>
    /// <param name="pDataSource">Gets or sets the data source that populates the Items property on DataBind. These objects are expected to expose a single property that provides a string. The property chosen is indicated by DataTextField.</param>
    /// <param name="pDataMember">Gets or sets the specific table in the DataSource to bind to the control.</param>
    /// <param name="pDataTextField">Gets or sets the field of the data source that provides the strings for the Items property</param>
    public CompareToStringsValidator(string pErrorMessage, string pGroup,
      string pControlIDToEvaluate, object pDataSource, string pDataMember, string pDataTextField) : 
      base(pErrorMessage, pGroup, pControlIDToEvaluate)
    {
      // Assigning through DataSource runs its type check, so a source that is neither IListSource
      // nor IEnumerable throws ArgumentException here in the constructor.
      DataSource = pDataSource;
      DataMember = pDataMember;
      DataTextField = pDataTextField;
    }
    
    /// <summary>
    /// Constructor.
    /// Sets everything possible about the validator.
    /// Use this for custom functions on a client-side-capable validator or when you are using a validator that 
    /// generates an error message for the user automatically, like CompareValidator, RangeValidator, 
    /// RegularExpressionValidator and RequiredFieldValidator.
    /// </summary>
    /// <param name="pEnabler">Provide an External and/or Format Masking condition object that will be used to enable the existing validation condition.</param>
    /// <param name="pErrorFormatter">Error Formatter provider.</param>
    /// <param name="pErrorMessage">Error message to display when invalid</param>
    /// <param name="pSummaryErrorMessage">Error message to display in the Validation Summary control.</param>
    /// <param name="pGroup">Name of the validation group.</param>
    /// <param name="pControlIDToEvaluate">ID of the control to evaluate.</param>
    /// <param name="pDataSource">Gets or sets the data source that populates the Items property on DataBind. These objects are expected to expose a single property that provides a string. The property chosen is indicated by DataTextField.</param>
    /// <param name="pDataMember">Gets or sets the specific table in the DataSource to bind to the control.</param>
    /// <param name="pDataTextField">Gets or sets the field of the data source that provides the strings for the Items property</param>
    public CompareToStringsValidator(BaseCondition pEnabler, 
      BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage, string pGroup, string pControlIDToEvaluate, 
      object pDataSource, string pDataMember, string pDataTextField) : 
      base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pGroup, 
      pControlIDToEvaluate)
    {
      // The data-bound constructors leave Items empty; the strings come from the data source.
      DataSource = pDataSource;
      DataMember = pDataMember;
      DataTextField = pDataTextField;
    }

    /// <summary>
    /// Constructor.
    /// Sets everything possible about the validator.
    /// Use this for custom functions on a client-side-capable validator or when you are using a validator that 
    /// generates an error message for the user automatically, like CompareValidator, RangeValidator, 
    /// RegularExpressionValidator and RequiredFieldValidator.
    /// </summary>
    /// <param name="pEnabler">Provide an External and/or Format Masking condition object that will be used to enable the existing validation condition.</param>
    /// <param name="pErrorFormatter">Error Formatter provider.</param>
    /// <param name="pErrorMessage">Error message to display when invalid</param>
    /// <param name="pSummaryErrorMessage">Error message to display in the Validation Summary control.</param>
    /// <param name="pErrorMessageLookupID">A key to be used with localized string tables and controls that support this</param>
    /// <param name="pSummaryErrorMessageLookupID">A key to be used with localized string tables and controls that support this.</param>
    /// <param name="pGroup">Name of the validation group.</param>
    /// <param name="pControlIDToEvaluate">ID of the control to evaluate.</param>
    /// <param name="pDataSource">Gets or sets the data source that populates the Items property on DataBind. These objects are expected to expose a single property that provides a string. The property chosen is indicated by DataTextField.</param>
    /// <param name="pDataMember">Gets or sets the specific table in the DataSource to bind to the control.</param>
    /// <param name="pDataTextField">Gets or sets the field of the data source that provides the strings for the Items property</param>
    /// <param name="pMatchTextRule">Determines how the compare is done.</param>
    public CompareToStringsValidator(BaseCondition pEnabler,
      BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage,
      string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup, string pControlIDToEvaluate, 
      object pDataSource, string pDataMember, string pDataTextField, 
      MatchTextRule pMatchTextRule) : 
      base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, 
        pErrorMessageLookupID, pSummaryErrorMessageLookupID, 
      pGroup, pControlIDToEvaluate)
    {
      // DataSource is set before the two names; the setter checks only the object type, not
      // whether DataMember or DataTextField exist in it.
      DataSource = pDataSource;
      DataMember = pDataMember;
      DataTextField = pDataTextField;
      MatchTextRule = pMatchTextRule;
    }

    /// <summary>
    /// Constructor.
    /// Sets everything possible about the validator.
    /// Use this for custom functions on a client-side-capable validator or when you are using a validator that 
    /// generates an error message for the user automatically, like CompareValidator, RangeValidator, 
    /// RegularExpressionValidator and RequiredFieldValidator.
    /// </summary>
    /// <param name="pEnabler">Provide an External and/or Format Masking condition object that will be used to enable the existing validation condition.</param>
    /// <param name="pErrorFormatter">Error Formatter provider.</param>
    /// <param name="pErrorMessage">Error message to display when invalid</param>
    /// <param name="pSummaryErrorMessage">Error message to display in the Validation Summary control.</param>
    /// <param name="pErrorMessageLookupID">A key to be used with localized string tables and controls that support this</param>
    /// <param name="pSummaryErrorMessageLookupID">A key to be used with localized string tables and controls that support this.</param>
    /// <param name="pGroup">Name of the validation group.</param>
    /// <param name="pControlToEvaluate">ID of the control to evaluate.</param>
    /// <param name="pDataSource">Gets or sets the data source that populates the Items property on DataBind. These objects are expected to expose a single property that provides a string. The property chosen is indicated by DataTextField.</param>
    /// <param name="pDataMember">Gets or sets the specific table in the DataSource to bind to the control.</param>
    /// <param name="pDataTextField">Gets or sets the field of the data source that provides the strings for the Items property</param>
    /// <param name="pMatchTextRule">Determines how the compare is done.</param>
    public CompareToStringsValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage,
      string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,string pGroup, Control pControlToEvaluate, 
      object pDataSource, string pDataMember, string pDataTextField, 
      MatchTextRule pMatchTextRule) : 
      base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, 
        pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup, 
      pControlToEvaluate)
    {
      // Same order as the other data-bound constructors; a bad source type throws before
      // MatchTextRule is set.
      DataSource = pDataSource;
      DataMember = pDataMember;
      DataTextField = pDataTextField;
      MatchTextRule = pMatchTextRule;
    }

    #region Properties

    #region general properties
    /// <summary>
    /// Determines how the strings are compared to the text in the textbox
    /// </summary>
    [
    Category("Condition"),
    Description("Determines how the strings are compared to the text in the textbox"),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100),
    DefaultValue(MatchTextRule.Exact)
    ]
    public virtual MatchTextRule MatchTextRule 
    {
      // How each rule compares is decided by the condition; this property only carries the value
      // across.
      get { return fMatchTextRule; }
      set { fMatchTextRule = value; }
    }

    /// <summary>
    /// Use this to determine the textbox text is compared against the strings in a case-sensitive
    /// manner or not.
    /// </summary>
    [
    Browsable(true),
    EditorBrowsable(EditorBrowsableState.Always),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
    ] 
    public override bool CaseInsensitive 
    {
      // The base property is shown in the property grid and saved in markup here so
      // case-insensitive matching can be set on this validator.
      get { return base.CaseInsensitive; }
      set { base.CaseInsensitive = value; }
    }
    #endregion    
    #region Fixed Items

    /// <summary>
    /// Strings that will be compared against the textbox.
    /// </summary>
    [
    Category("Condition"),
    PersistenceMode(PersistenceMode.InnerProperty),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
    Description("Strings that will be compared against the textbox."),
    Editor(typeof(CompareToStringsCollectionEditor), typeof(UITypeEditor)),
    OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 110)
    ]
    public virtual CompareToStringsCollection Items 
    {
      // Get-only: callers change the list's contents, never the collection object, and markup
      // fills it as an inner property.
      get { return fItems; }
    }
    #endregion
    #region Data-Bound Items
    /// <summary>
    /// Gets or sets the data source that populates the Items property on DataBind.
    /// </summary>
    [
    Category("Condition"),
    Description("Gets or sets the data source that populates the Items property on DataBind."),
    Bindable(true),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance.SometimesUsed, 150),
    DefaultValue(null)
    ]    
    public virtual object DataSource 
    {
      get { return fDataSource; }
      set 
      {
        // Null is allowed so the data source can be cleared; any other value must be a list source
        // or enumerable for binding.
        if (value != null 
            && !(value is IListSource || value is IEnumerable))
        throw new ArgumentException(
          "The object does not implement IListSource or IEnumerable. It cannot be used here.");
        // The object is kept by reference, not copied, and is hidden from designer serialization
        // because it can only be set at run time.
        fDataSource = value;
      }
    }

    /// <summary>
    /// Gets or sets the specific table in the DataSource to bind to the control. 
    /// </summary>
    [
    Category("Condition"),
    Description("Gets or sets the specific table in the DataSource to bind to the control."),
    DefaultValue(""),
    OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance.SometimesUsed, 160)
    ]
    public virtual string DataMember 
    {
      // Only a name is stored; no check is made that the member exists in the data source.
      get { return fDataMember; }
      set { fDataMember = value; }
    }

    /// <summary>
    /// Gets or sets the field of the data source that provides the strings for the Items property 
    /// </summary>
    [
    Category("Condition"),
    Description("Gets or sets the field of the data source that provides the strings for the Items collection"),
    OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance.SometimesUsed, 170),
    DefaultValue("")
    ]
    public virtual string DataTextField 
    {
      get { return fDataTextField; }
      set 
      {
        // The field name is not checked against the data source when set.
        fDataTextField = value;
      }
    }    
    #endregion
    #endregion

    #region Validator Stuff

    /// <summary>
    /// Create and return the action object.
    /// </summary>
    protected override BaseValidatorAction CreateAction()
    {
      // The action's Condition must be a CompareToStringsCondition, since TransferProperties casts
      // to that type.
      return new CompareToStringsValidatorAction(this);
    }

    /// <summary>
    /// not used.
    /// </summary>
    protected override bool CanSetValidationAction {
      get {
        // False blocks another action from being set, which would make the cast in
        // TransferProperties fail.
        return false;
      }

    }

    /// <summary>
    /// Transfer the properties to the action.Condition
    /// </summary>
    protected override void TransferProperties() {
      // Shared settings go to the condition first, then the compare-to-strings settings.
      base.TransferProperties();
      // Throws if the action does not hold a CompareToStringsCondition.
      CompareToStringsCondition cond = (CompareToStringsCondition)fValidatorAction.Condition;
      // Clears what the condition has already prepared, so the new data source, items and rule are
      // used and not a stale result from earlier settings.
      cond.ClearPrepared();
      
      // Data settings are copied on every call, including null and empty values, replacing the
      // condition's earlier ones.
      cond.DataMember = DataMember;
      cond.DataSource = DataSource;
      cond.DataTextField = DataTextField;

      // The condition's list is cleared before copying; without it, each transfer would add the
      // items again and duplicate them.
      cond.Items.Clear();
      foreach (CompareToStringsItem item in this.Items) 
      {
        // The item objects themselves are added, not copies, so the validator and condition share
        // each item.
        cond.Items.Add(item);
      }
      // The rule is copied last, after the items are in place.
      cond.MatchTextRule = this.MatchTextRule;
    }
    #endregion

  }
}
