using System;
using System.ComponentModel;
using System.Web.UI;
using System.Drawing.Design;

namespace GarlaNia.DES
{
  /// <summary>
  /// UnwantedWordsValidator implements the BaseRegexValidator class to verify that the Control to 
  /// Evaluate does not contain certain words from a list.
  /// </summary>
  /// <remarks>
  /// The GarlaNia.DES Validation framework takes the server-side Validation Controls of 
  /// ASP.NET to the next level. It supports everything that standard validation controls do, while 
  /// adding new properties and enhancing them with property nesting. Validation errors can also 
  /// be localized by taking advantage of the string and data table resource framework.
  /// </remarks>
  [Designer(typeof(GarlaNia.DES.UnwantedWordsValidatorDesigner))]
  [ToolboxData("<{0}:UnwantedWordsValidator runat=\"server\" ></{0}:UnwantedWordsValidator>")]
  public class UnwantedWordsValidator : BaseRegexValidator, IDataSourceProperties
  {
    #region ===================================  FIELDS  ========================================

    protected object fDataSource;
    protected bool fWholeWord;
    protected bool  fBrokenWords;
    protected UnwantedWordsCollection fItems = new UnwantedWordsCollection();
    protected string fDataMember = "";
    protected string fDataTextField = "";

    #endregion

    #region ==============================  CONSTRUCTORS  =======================================
    public UnwantedWordsValidator() : base()
    {
    }

    /// <summary>
    /// Additional constructor.
    /// </summary>
    /// <param name="pErrorMessage">The string argument that assigns to ErrorMessage.</param>
    /// <param name="pGroup">The string argument that assigns to Group.</param>
    /// <param name="pControlIDToEvaluate">The string argument that assigns to ControlIDToEvaluate.</param>
    /// <param name="pItems">Items to add to Items.</param>
    public UnwantedWordsValidator(string pErrorMessage, string pGroup, string pControlIDToEvaluate,
      UnwantedWordsCollection pItems)
      : base(pErrorMessage, pGroup, pControlIDToEvaluate)
    {
      // A null pItems keeps the empty collection that was created with the field, so Items is
      // never null.
      if (pItems != null)
        fItems = pItems;
    }

    /// <summary>
    ///   <para>Additional constructor.</para>
    /// </summary>
    /// <param name="pEnabler">
    /// The initial <see cref="GarlaNia.DES.BaseCondition" /> object to assign to Enabler. This will be cloned.</param>
    /// <param name="pErrorFormatter">The initial <see cref="GarlaNia.DES.BaseErrorFormatter" /> object to assign to ErrorFormatter. It will be 
    ///   cloned.</param>
    /// <param name="pErrorMessage">The string argument that assigns to ErrorMessage.</param>
    /// <param name="pGroup">The string argument that assigns to Group.</param>
    /// <param name="pSummaryErrorMessage">The string argument that assigns to SummaryErrorMessage.</param>
    /// <param name="pControlIDToEvaluate">The string argument that assigns to ControlIDToEvaluate.</param>
    /// <param name="pItems">Items to add to Items.</param>
    public UnwantedWordsValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, 
      string pErrorMessage, string pSummaryErrorMessage, string pGroup, 
      string pControlIDToEvaluate, UnwantedWordsCollection pItems)
      : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pGroup, pControlIDToEvaluate)
    {
      if (pItems != null)
        fItems = pItems;
    }

    /// <summary>
    /// Additional constructor.
    /// </summary>
    /// <param name="pEnabler">The initial <see cref="GarlaNia.DES.BaseCondition" /> object to assign to Enabler. This will be cloned.</param>
    /// <param name="pErrorFormatter">The initial <see cref="GarlaNia.DES.BaseErrorFormatter" /> object to assign to ErrorFormatter. It will be 
    /// cloned.</param>
    /// <param name="pErrorMessage">The string argument that assigns to ErrorMessage.</param>
    /// <param name="pGroup">The string argument that assigns to Group.</param>
    /// <param name="pSummaryErrorMessage">The string argument that assigns to SummaryErrorMessage.</param>
    /// <param name="pErrorMessageLookupID">The string argument that assigns to ErrorMessageLookupID.</param>
    /// <param name="pSummaryErrorMessageLookupID">The string argument that assigns to SummaryErrorMessageLookupID.</param>
    /// <param name="pControlIDToEvaluate">The string argument that assigns to ControlIDToEvaluate.</param>
    /// <param name="pItems">Items to add to Items.</param>
    /// <param name="pWholeWord">The initial value to assign to WholeWord.</param>
    /// <param name="pBrokenWords">The initial value to assign to BrokenWords.</param>
    public UnwantedWordsValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, 
      string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
      string pGroup, string pControlIDToEvaluate, UnwantedWordsCollection pItems,
       bool pWholeWord, bool pBrokenWords)
      : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup,
      pControlIDToEvaluate)
    {
      if (pItems != null)
        fItems = pItems;
      // WholeWord and BrokenWords are only stored here; they reach the condition in
      // TransferProperties.
      this.WholeWord = pWholeWord;
      this.BrokenWords = pBrokenWords;
    }

    /// <summary>
    /// Additional constructor.
    /// </summary>
    /// <param name="pEnabler">The initial <see cref="GarlaNia.DES.BaseCondition" /> object to assign to Enabler. This will be cloned.</param>
    /// <param name="pErrorFormatter">The initial <see cref="GarlaNia.DES.BaseErrorFormatter" /> object to assign to ErrorFormatter. It will be 
    /// cloned.</param>
    /// <param name="pErrorMessage">The string argument that assigns to ErrorMessage.</param>
    /// <param name="pGroup">The string argument that assigns to Group.</param>
    /// <param name="pSummaryErrorMessage">The string argument that assigns to SummaryErrorMessage.</param>
    /// <param name="pErrorMessageLookupID">The string argument that assigns to ErrorMessageLookupID.</param>
    /// <param name="pSummaryErrorMessageLookupID">The string argument that assigns to SummaryErrorMessageLookupID.</param>
    /// <param name="pControlToEvaluate">The Control-derived object argument that assigns to ControlToEvaluate.</param>
    /// <param name="pItems">Items to add to Items.</param>
    /// <param name="pWholeWord">The initial value to assign to WholeWord.</param>
    /// <param name="pBrokenWords">The initial value to assign to BrokenWords.</param>
    public UnwantedWordsValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, 
      string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
      string pGroup, Control pControlToEvaluate, UnwantedWordsCollection pItems, bool pWholeWord, bool pBrokenWords)
      : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID,
      pGroup,
      pControlToEvaluate)
    {
      if (pItems != null)
        fItems = pItems;
      this.WholeWord = pWholeWord;
      this.BrokenWords = pBrokenWords;
    }


    /// <summary>
    /// Additional constructor to assign the DataSource, DataMember and DataTextField fields, 
    /// useful to support paging and sorting.
    /// </summary>
    /// <param name="pErrorMessage">The string argument that assigns to ErrorMessage.</param>
    /// <param name="pGroup">The string argument that assigns to Group.</param>
    /// <param name="pControlIDToEvaluate">The string argument that assigns to ControlIDToEvaluate.</param>
    /// <param name="pDataSource">Assigns to DataSource</param>
    /// <param name="pDataMember">Assigns to DataMember</param>
    /// <param name="pDataTextField">Assigns to DataTextField</param>
    public UnwantedWordsValidator(string pErrorMessage, string pGroup, string pControlIDToEvaluate,
      object pDataSource, string pDataMember, string pDataTextField)
      : base(pErrorMessage, pGroup, pControlIDToEvaluate)
    {
      // The DataSource setter runs its type check here, so passing an object that is neither
      // IListSource nor IEnumerable makes this constructor throw.
      this.DataSource = pDataSource;
      this.DataMember = pDataMember;
      this.DataTextField = pDataTextField;
    }

    /// <summary>
    ///   <para>Additional constructor.</para>
    /// </summary>
    /// <param name="pEnabler">
    /// The initial <see cref="GarlaNia.DES.BaseCondition" /> object to assign to Enabler. This will be cloned.</param>
    /// <param name="pErrorFormatter">The initial <see cref="GarlaNia.DES.BaseErrorFormatter" /> object to assign to ErrorFormatter. It will be 
    ///   cloned.</param>
    /// <param name="pErrorMessage">The string argument that assigns to ErrorMessage.</param>
    /// <param name="pGroup">The string argument that assigns to Group.</param>
    /// <param name="pSummaryErrorMessage">The string argument that assigns to SummaryErrorMessage.</param>
    /// <param name="pControlIDToEvaluate">The string argument that assigns to ControlIDToEvaluate.</param>
    /// <param name="pDataSource">Assigns to DataSource</param>
    /// <param name="pDataMember">Assigns to DataMember</param>
    /// <param name="pDataTextField">Assigns to DataTextField</param>
    public UnwantedWordsValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, 
      string pErrorMessage, string pSummaryErrorMessage, string pGroup, string pControlIDToEvaluate,
      object pDataSource, string pDataMember, string pDataTextField )
      : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pGroup, pControlIDToEvaluate)
    {
      this.DataSource = pDataSource;
      this.DataMember = pDataMember;
      this.DataTextField = pDataTextField;
    }

    /// <summary>
    /// Additional constructor.
    /// </summary>
    /// <param name="pEnabler">The initial <see cref="GarlaNia.DES.BaseCondition" /> object to assign to Enabler. This will be cloned.</param>
    /// <param name="pErrorFormatter">The initial <see cref="GarlaNia.DES.BaseErrorFormatter" /> object to assign to ErrorFormatter. It will be 
    /// cloned.</param>
    /// <param name="pErrorMessage">The string argument that assigns to ErrorMessage.</param>
    /// <param name="pGroup">The string argument that assigns to Group.</param>
    /// <param name="pSummaryErrorMessage">The string argument that assigns to SummaryErrorMessage.</param>
    /// <param name="pErrorMessageLookupID">The string argument that assigns to ErrorMessageLookupID.</param>
    /// <param name="pSummaryErrorMessageLookupID">The string argument that assigns to SummaryErrorMessageLookupID.</param>
    /// <param name="pControlIDToEvaluate">The string argument that assigns to ControlIDToEvaluate.</param>
    /// <param name="pDataSource">Assigns to DataSource</param>
    /// <param name="pDataMember">Assigns to DataMember</param>
    /// <param name="pDataTextField">Assigns to DataTextField</param>
    /// <param name="pWholeWord">The initial value to assign to WholeWord.</param>
    /// <param name="pBrokenWords">The initial value to assign to BrokenWords.</param>
    public UnwantedWordsValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, 
      string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
      string pGroup, string pControlIDToEvaluate, 
      object pDataSource, string pDataMember, string pDataTextField, bool pWholeWord, bool pBrokenWords)
      : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID,
      pGroup,
      pControlIDToEvaluate)
    {
      this.DataSource = pDataSource;
      this.DataMember = pDataMember;
      this.DataTextField = pDataTextField;
      this.WholeWord = pWholeWord;
      this.BrokenWords = pBrokenWords;
    }

    /// <summary>
    /// Additional constructor.
    /// </summary>
    /// <param name="pEnabler">The initial <see cref="GarlaNia.DES.BaseCondition" /> object to assign to Enabler. This will be cloned.</param>
    /// <param name="pErrorFormatter">The initial <see cref="GarlaNia.DES.BaseErrorFormatter" /> object to assign to ErrorFormatter. It will be 
    /// cloned.</param>
    /// <param name="pErrorMessage">The string argument that assigns to ErrorMessage.</param>
    /// <param name="pGroup">The string argument that assigns to Group.</param>
    /// <param name="pSummaryErrorMessage">The string argument that assigns to SummaryErrorMessage.</param>
    /// <param name="pErrorMessageLookupID">The string argument that assigns to ErrorMessageLookupID.</param>
    /// <param name="pSummaryErrorMessageLookupID">The string argument that assigns to SummaryErrorMessageLookupID.</param>
    /// <param name="pControlToEvaluate">The Control-derived object argument that assigns to ControlToEvaluate.</param>
    /// <param name="pDataSource">Assigns to DataSource</param>
    /// <param name="pDataMember">Assigns to DataMember</param>
    /// <param name="pDataTextField">Assigns to DataTextField</param>
    /// <param name="pWholeWord">The initial value to assign to WholeWord.</param>
    /// <param name="pBrokenWords">The initial value to assign to BrokenWords.</param>
    public UnwantedWordsValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, 
      string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
      string pGroup, Control pControlToEvaluate, 
      object pDataSource, string pDataMember, string pDataTextField , bool pWholeWord, bool pBrokenWords)
      : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID,
      pGroup,
      pControlToEvaluate)
    {
      this.DataSource = pDataSource;
      this.DataMember = pDataMember;
      this.DataTextField = pDataTextField;
      this.WholeWord = pWholeWord;
      this.BrokenWords = pBrokenWords;
    }
    #endregion

    #region ==============================  PROPERTIES   =======================================
    /// <summary>
    /// Show CaseInsensitive and make it a desiger property.
    /// </summary>
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public override bool CaseInsensitive
    {
      get
      {
        return base.CaseInsensitive;
      }
      set
      {
        base.CaseInsensitive = value;
      }
    }

    /// <summary>
    /// A collection items to be evaluated for input in the Control to Evaluate property.
    /// </summary>
    [Editor(typeof(GarlaNia.DES.UnwantedWordsCollectionEditor)
      , typeof(UITypeEditor)), TypeConverter(typeof(GarlaNia.DES.UnwantedWordsCollectionTypeConverter))
      , DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)
      , PersistenceMode(PersistenceMode.InnerProperty)
      // NOTE: Nested under "Condition" because it is FOR Condition, but not in the Condition property.
      , OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)
      , Category("Condition")
      , Description("The strings that will be compared against the textbox.")]
    public virtual UnwantedWordsCollection Items
    {
      get { return fItems; }
    }

    /// <summary>
    /// Does a databinding on the specified DataMember and fills the Items collection. The Items collection is replaced with the data from
    /// the given DataSource and DataMember for each property.
    /// </summary>
    [DefaultValue((string)null), Category("Condition"), Description("Gets or sets the data source that populates the Items property on DataBind.")
      , OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 110)
    , DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    , Bindable(true)]
    public virtual object DataSource
    {
      get
      {
        return fDataSource;
      }
      set
      {
        // Null is accepted and clears the data source. Any other value must be an IListSource or
        // IEnumerable, which are the shapes data binding can read. A string also passes this check
        // because it is IEnumerable.
        if (value != null && !(value is System.ComponentModel.IListSource || value is System.Collections.IEnumerable))
          throw new ArgumentException("The object does not implement IListSource or IEnumerable. It cannot be used here.");
        else
          fDataSource = value;
      }
    }

    /// <summary>
    /// Does a databinding on the specified DataMember and fills the Items collection. The Items collection is replaced with the data from
    /// the given DataSource and DataMember for each property.
    /// </summary>
    [DefaultValue("")
      , Category("Condition")
      , Description("Gets or sets the specific table in the DataSource to bind to the control.")
      , OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 120)]
    public virtual string DataMember
    {
      get
      {
        return fDataMember;
      }
      set
      {
        fDataMember = value;
      }
    }

    /// <summary>
    /// The name of the field of the table that will provide the strings in Items, contained in the DataSource and DataMember property.
    /// </summary>
    [DefaultValue("")
      , Category("Condition")
      , Description("Gets or sets the field of the data source that provides the strings for the Items collection")
      , OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 130)]
    public virtual string DataTextField
    {
      get
      {
        return fDataTextField;
      }
      set
      {
        fDataTextField = value;
      }
    }

    /// <summary>
    /// When true, the items must match whole words.
    /// </summary>
    [DefaultValue(false)
      , Category("Condition")
      , Description("When true, all items in UnwantedWords must be whole words. When false, the text may be embedded in a larger word.")
      , OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 150)]
    public virtual bool WholeWord
    {
      get { return fWholeWord; }
      set
      {
        fWholeWord = value;
      }
    }

    /// <summary>
    /// Enables broken word detecting.
    /// </summary>
    [DefaultValue(false)
    , Category("Condition")
    , Description("When true, look for a word whose characters are broken up by non-letter characters. For example, 'crap' can be written 'c*r*a*p'.")
      , OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 160)]
    public virtual bool BrokenWords
    {
      get { return fBrokenWords; }
      set
      {
        fBrokenWords = value;
      }
    }

    #endregion

    #region  ================= METHODS THAT FOLLOW THE VALIDATION STEPS ======================= 

    protected override BaseValidatorAction CreateAction()
    {
      return new UnwantedWordsValidatorAction(this);
    }

    /// <summary>
    /// Returning false keeps the validation action fixed to the one CreateAction makes, which
    /// TransferProperties relies on when it casts the condition.
    /// </summary>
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
      // The condition is created by CreateAction as an UnwantedWordsCondition, so this cast holds
      // as long as CreateAction and CanSetValidationAction stay as they are; a different condition
      // type would fail here with an InvalidCastException.
      UnwantedWordsCondition tc = (UnwantedWordsCondition)fValidatorAction.Condition;
      // ClearPrepared runs before any setting is copied so that nothing prepared from an earlier
      // word list or earlier flags survives into this validation pass.
      tc.ClearPrepared();
      tc.DataMember = DataMember;
      tc.DataSource = DataSource;
      tc.DataTextField = DataTextField;
      // The condition's Items are cleared before copying because CopyFrom only appends; without
      // the Clear, each transfer would add the validator's words again and the list would grow on
      // every call.
      tc.Items.Clear();
      // CopyFrom goes through UnwantedWordsCollection.Add, so the condition holds the same item
      // objects as the validator rather than clones of them.
      tc.Items.CopyFrom(Items);
      tc.WholeWord = WholeWord;
      tc.BrokenWords = BrokenWords;
    }

    #endregion

  }


  /// <summary>
  /// One UnwantedWord to use in an UnwantedWordsCollection object.
  /// </summary>
  [DefaultProperty("Value")]
  public class UnwantedWordsItem : ICloneable
  {
    #region ===================================  FIELDS  ========================================

    protected string fValue = "";
    #endregion

    #region ==============================  CONSTRUCTORS  =======================================

    /// <summary>
    /// Blank constructor
    /// </summary>
    public UnwantedWordsItem() { }

    /// <param name="pValue">A <see cref="string" /> that identifies Value.</param>
    public UnwantedWordsItem(string pValue)
    {
      Value = pValue;
    }
    #endregion

    #region ==============================  PROPERTIES   =======================================

    /// <summary>
    /// Read only variant of value so the designer can describe each instance.
    /// </summary>
    [Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string Name
    {
      get
      {
        // The Value setter never lets Value become empty, so only an item built with the blank
        // constructor and never assigned shows "[Unassigned]".
        if (Value.Length == 0)
          return "[Unassigned]";
        else
          return Value;
      }
    }

    /// <summary>
    /// A string that will be in the UnwantedWords.
    /// </summary>
    [DefaultValue(""),
      Category("Condition"),
    Description("The value of the UnwantedWords item.")]
    public virtual string Value
    {
      get { return fValue; }
      set
      {
        // The value is trimmed before it is checked, so "  " is rejected just like "". A null
        // value throws a NullReferenceException from Trim, not the ArgumentException.
        fValue = value.Trim();
        if (fValue.Length == 0)
          throw new ArgumentException("Value must not be unassigned.", "Value");
      }
    }
    #endregion

    #region ======================  CLONEABLE EXTENDED  ===================================
    /// <summary>
    /// Cloning support.
    /// </summary>
    public virtual object Clone()
    {
      // A blank item is made first and then filled through CopyFrom, so the copy goes through the
      // Value setter's trim and its empty check.
      UnwantedWordsItem tempUnwantedWords = new UnwantedWordsItem();
      tempUnwantedWords.CopyFrom(this);
      return tempUnwantedWords;
    }
    /// <summary>
    /// Cloning support.
    /// </summary>
    public void CopyFrom(UnwantedWordsItem pSource)
    {
      Value = pSource.Value;
    }
    #endregion
  }

  /// <summary>
  /// Collection of UnwantedWords objects.
  /// </summary>
  public class UnwantedWordsCollection : System.Collections.ArrayList, System.ICloneable
  {
    //=====  Constructors   =================
    public UnwantedWordsCollection() : base() { }

    #region  ================= METHODS ========================================= 

    /// <summary>
    /// Adding a UnwantedWords object.
    /// </summary>
    /// <param name="pUnwantedWordsItem">An object of type UnwantedWords to add to the ArrayList</param>
    /// <returns>An Int32</returns>
    public override Int32 Add(System.Object pUnwantedWordsItem)
    {
      // Only UnwantedWordsItem objects and strings are accepted. A string is wrapped in a new item
      // and goes through the Value setter, so an empty or all-blank string throws
      // ArgumentException. Duplicates are not filtered.
      if (pUnwantedWordsItem is UnwantedWordsItem)
      {
        UnwantedWordsItem tempUnwantedWords = (UnwantedWordsItem)pUnwantedWordsItem;
        return base.Add(tempUnwantedWords);
      }
      else if (pUnwantedWordsItem is string)
      {
        return base.Add(new UnwantedWordsItem((string)pUnwantedWordsItem));
      }
      else
        throw new ArgumentException("Attempting to add an object to UnwantedWordsCollection that is not a " +
          "GarlaNia.DES.UnwantedWordsItem object.");
    }
    #endregion

    #region ================ CLONING ============

    /// <summary>
    /// Clone the collection.
    /// </summary>
    public override object Clone()
    {
      UnwantedWordsCollection tempUnwantedWordsCollection = new UnwantedWordsCollection();
      //Create a copy of each member
      foreach (UnwantedWordsItem tempUnwantedWords in this)
      {
        tempUnwantedWordsCollection.Add(tempUnwantedWords.Clone());
      }
      return tempUnwantedWordsCollection;
    }

    /// <summary>
    /// Copy the settings from a collection into this one.
    /// </summary>
    public virtual void CopyFrom(UnwantedWordsCollection pCol)
    {
      // Each element is appended through Add and the existing contents are kept, so callers that
      // want a replacement must Clear first, as TransferProperties does.
      foreach (System.Object obj in pCol)
      {
        Add(obj);
      }
    }
    #endregion
  }
}
