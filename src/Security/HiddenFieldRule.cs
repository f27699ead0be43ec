using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using GarlaNia.DES;

namespace GarlaNia.DES.Security
{
  /// <summary>
  /// Input rules and tampering checks for an &lt;input type='hidden'> field.
  ///</summary>
  [DefaultProperty("ControlID")]
  public class HiddenFieldRule : BaseRule
  {
    /// <summary>
    ///  Control assigned to this rule.
    ///</summary>
    protected Control fOwner;

    /// <summary>
    /// The ControlConnection that connects and tracks the control being referenced by ControlID.
    ///</summary>
    protected ControlConnection fHFControlConnection;
    /// <summary>
    /// Null means no original value was assigned, so the changed-value check is skipped; an empty
    /// string still counts as assigned and must match exactly.
    /// </summary>
    protected string fOriginalValue;
    /// <summary>
    /// Defaults to true so that a hidden field missing from the post is reported unless the rule is
    /// explicitly marked optional.
    /// </summary>
    protected bool fRequired = true;


    public HiddenFieldRule()
    {
    }
    public HiddenFieldRule(string pName) : base(pName)
    {
    }

    public HiddenFieldRule(string pName, InputDataType pDataType, string pTypeFormatting, string pMinimum, string pMaximum, bool pBlankValueAllowed, bool pDetectInjection, SQLDetectionLevel pSQLDetectionLevel, HTMLTagMode pHTMLTagMode, string pHTMLTags, bool pCharacterSetFiltering, bool pPermitLettersUppercase, bool pPermitLettersLowercase, bool pPermitDigits, bool pPermitSpace, bool pPermitEnter, bool pPermitSQLAttackChars, bool pPermitScriptAttackChars, string pPermitTheseCharacters) : 
      base(pName, pDataType, pTypeFormatting, pMinimum, pMaximum, pBlankValueAllowed, pDetectInjection, pSQLDetectionLevel, pHTMLTagMode, pHTMLTags, pCharacterSetFiltering, pPermitLettersUppercase, pPermitLettersLowercase, pPermitDigits, pPermitSpace, pPermitEnter, pPermitSQLAttackChars, pPermitScriptAttackChars, pPermitTheseCharacters)
    {
    }
    /// <summary>
    /// Builds the rule around a control rather than a name; the name passed to the base is empty,
    /// so GetUniqueID relies on the control's UniqueID.
    /// </summary>
    public HiddenFieldRule(Control pControlInstance, InputDataType pDataType, string pTypeFormatting, string pMinimum, string pMaximum, bool pBlankValueAllowed, bool pDetectInjection, SQLDetectionLevel pSQLDetectionLevel, HTMLTagMode pHTMLTagMode, string pHTMLTags, bool pCharacterSetFiltering, bool pPermitLettersUppercase, bool pPermitLettersLowercase, bool pPermitDigits, bool pPermitSpace, bool pPermitEnter, bool pPermitSQLAttackChars, bool pPermitScriptAttackChars, string pPermitTheseCharacters) :
      base("", pDataType, pTypeFormatting, pMinimum, pMaximum, pBlankValueAllowed, pDetectInjection, pSQLDetectionLevel, pHTMLTagMode, pHTMLTags, pCharacterSetFiltering, pPermitLettersUppercase, pPermitLettersLowercase, pPermitDigits, pPermitSpace, pPermitEnter, pPermitSQLAttackChars, pPermitScriptAttackChars, pPermitTheseCharacters)
    {
      // Assigning through the property stores the control in HFControlConnection, creating that
      // connection if it does not exist yet.
      this.ControlInstance = pControlInstance;
    }
    #region "Properties"
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Control Owner
    {
      get
      {
        return fOwner;
      }
      // Keeps an existing connection pointed at the same owner; if the connection is created
      // later, the HFControlConnection getter reads Owner itself.
      set
      {
        fOwner = value;
        if (fHFControlConnection != null)
        {
          fHFControlConnection.Owner = value;
        }
      }
    }

    /// <summary>
    /// The name attribute of the &lt;input type='hidden'> field. Case insensitive. Required.
    /// </summary>
    [
    Description("The name attribute of the <input type='hidden'> field. Case insensitive. Required.")
    ]

    public override string Name
    {
      get
      {
        return base.Name;
      }
      set
      {
        base.Name = value;
      }
    }

    /// <summary>
    /// The control whose value will be evaluated. ControlConnection manages where control ID 
    /// in stored (ControlID or ControlInstance)
    /// </summary>

    [
      Category(" Name"),
      DefaultValue(""),
      RefreshProperties(RefreshProperties.All),
      Description("The control whose value will be evaluated. Alternatively, you can programmatically assign a control instance to ControlInstance."),
    ]

    public virtual string ControlID
    {
      get
      {
        return HFControlConnection.ControlID;
      }
      set
      {
        HFControlConnection.ControlID = value;
      }
    }

    /// <summary>
    /// The control whose value will be evaluated. 
    /// </summary>
    [
    Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    ]
    public virtual Control ControlInstance
    {
      get
      {
        return HFControlConnection.ControlInstance;
      }
      set
      {
        HFControlConnection.ControlInstance = value;
      }
    }

    /// <summary>
    /// The ControlConnection
    ///</summary>
    [
    Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    ]
    public ControlConnection HFControlConnection
    {
      get
      {
        // Created lazily so that ControlID and ControlInstance always have a connection to write
        // into, even before Owner is set.
        if (fHFControlConnection == null)
        {
          // With no owner the property path starts with "", for example
          // ".HiddenFieldRules[index].LabelControlID".
          string tID = (this.Owner != null) ? this.Owner.ID : "";
          fHFControlConnection = new HiddenFieldControlConnection(Owner, true, tID + ".HiddenFieldRules[index].LabelControlID", null);
        }
        return fHFControlConnection;
      }
    }


    /// <summary>
    /// The required value of the hidden field. 
    ///</summary>
    [
    Description("Assign this to the original value of the hidden field when you want to catch the hacker who has changed the field when it should NEVER change."),
    Category("Tampering")
    ]

    public virtual string OriginalValue
    {
      get
      {
        return fOriginalValue;
      }
      set
      {
        fOriginalValue = value;
      }
    }

    /// <summary>
    /// Required = the Hidden field must be found on the form.
    ///</summary>
    [
    DefaultValue(true),
    Description("When true, this hidden field must be found on the page. Only set it to false when this hidden field is optionally added to the page."),
    Category("Tampering")
    ]

    public bool Required
    {
      get
      {
        return fRequired;
      }
      set
      {
        fRequired = value;
      }
    }
    #endregion
    #region "Validation"


    /// <summary>
    /// Controls are checked against all Input Rules, as required by the properties.
    ///</summary>
    /// <returns>True when the value contains an error. False when it is OK.</returns>
    ///<param name="pSourceVal">The value to check.</param>
    public bool DetectProblems(Page pPage, string pSourceVal)
    {
      return this.DetectProblems(pPage, pSourceVal, AttackInputType.HiddenField, null);
    }

    /// <summary>
    /// Checks the hidden field against its input rules
    /// </summary>
    /// <remarks>
    /// 1. Required field check
    /// 2. Same value as the OriignalValue
    /// 3. All of the Input Rules
    ///</remarks>
    /// <returns>True if the value has an error</returns>
    public override bool DetectProblems(Page pPage, string pSourceVal, AttackInputType pAttackInputType, string pLNRValue)
    {
      // A null value means the field was not found in the submitted form; an empty string is a
      // present field and goes through the input rules.
      if (pSourceVal != null)
      {
        // The base input rules run first, so a value that breaks them is reported by the base and
        // the original-value check is never reached.
        if (base.DetectProblems(pPage, pSourceVal, pAttackInputType, pLNRValue))
          return true;

        // Standard Hidden field code, but with a changed value.
        if (fOriginalValue != null && fOriginalValue != pSourceVal)
        {
          AttackDetails tAttack = new AttackDetails(AttackType.IllegalValue,
            AttackInputType.HiddenField, GetUniqueID(), pSourceVal,
            new AttackResults(2120, true, "The field value was changed from [{0}].",
            fOriginalValue));
          PageSecurityValidator.TrackAttack(tAttack);
          return true;
        }
        return false;
      }
      // Missing Field
      else if (this.Required)
      {
        // The value passed here is always null, because this branch is reached only when the field
        // is missing.
        AttackDetails tAttack = new AttackDetails(AttackType.IllegalValue,
          AttackInputType.HiddenField, GetUniqueID(), pSourceVal,
          new AttackResults(2110, true, "Required but not found."));
        PageSecurityValidator.TrackAttack(tAttack);
        return true;
      }
      // An optional field that is absent is not a problem, and no attack is tracked.
      return false;
    }
    #endregion
    #region "Additional Support"


    /// <summary>
    /// Makes a copy of the HiddenFieldRule
    ///</summary>
    /// <returns>a new instance of HiddenFieldRule with duplicated data</returns>
    public override object Clone()
    {
      // The name-based constructor is used, so the control link is not set here; it is copied
      // through the connection below.
      HiddenFieldRule tHFR = new HiddenFieldRule(this.Name, this.DataType, this.TypeFormatting, this.Minimum, this.Maximum, this.BlankValueAllowed, this.DetectInjection, this.SQLDetectionLevel, this.HTMLTagMode, this.HTMLTags, this.CharacterSetFiltering, this.PermitLettersUppercase, this.PermitLettersLowercase, this.PermitDigits, this.PermitSpace, this.PermitEnter, this.PermitSQLAttackChars, this.PermitScriptAttackChars, this.PermitTheseCharacters);
      tHFR.OriginalValue = OriginalValue;
      tHFR.Required = Required;
      // Reading HFControlConnection on the new rule creates its connection with a null owner
      // before the ID or instance is copied into it.
      tHFR.HFControlConnection.CopyFrom(this.HFControlConnection);
      return tHFR;
    }
    /// <summary>
    /// Gets the Unique ID of the control being validated, or the Name when there is no control.
    ///</summary>
    /// <returns>The Unique ID of the control or the Name of the Rule.</returns>
    public string GetUniqueID()
    {
      // The instance is used rather than ControlID, so a rule that has only an ID and no resolved
      // control reports its Name.
      Control tCtrl = this.HFControlConnection.ControlInstance;
      if (tCtrl != null)
      {
        return tCtrl.UniqueID;
      }
      else
        return Name;
    }

    /// <summary>
    /// Called by the Diagnostics event to get a text representation of the rule.
    ///</summary>
    /// <returns>The Unique ID of the control being validated.</returns>
    /// <remarks>Use with caution when Control is being reused. Require the end user to set the name</remarks>
    public override string GetName()
    {
      return GetUniqueID();
    }
    #endregion
  }
}
