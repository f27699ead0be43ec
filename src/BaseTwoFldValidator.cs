using System.Collections.Generic;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;

namespace GarlaNia.DES
{
  /// <summary>
  /// The base class for all two control condition validators.
  /// </summary>
  public abstract class BaseTwoFldValidator : BaseOneFldValidator
  {
    /// <summary>
    /// Created lazily by EnsureControlConnections; read it through
    /// SecondControlToEvaluateConnection rather than this field.
    /// </summary>
    protected ControlConnection fSecondControlToEvaluateConnection = null;
    /// <summary>
    /// Created on first read of SecondLabel.
    /// </summary>
    protected LabelText fSecondLabel = null;

    //---------------------------------------------------------------
    //----------------------- Constructors -------------------------
    //---------------------------------------------------------------
    public BaseTwoFldValidator()
    {
    }

    /// <summary>
    /// Constructor useful at design time to create the validator.
    /// </summary>
    public BaseTwoFldValidator(string pErrorMessage, string pGroup, 
      string pControlIDToEvaluate, string pSecondControlIDToEvaluate)
      : base(pErrorMessage, pGroup, pControlIDToEvaluate)
    {
      // Goes through the property so the connection is created before the ID is stored.
      SecondControlIDToEvaluate = pSecondControlIDToEvaluate;
    }

    /// <summary>
    /// For use in code to create the validator with all the basic properties.
    /// </summary>
    /// <param name="pEnabler"></param>
    /// <param name="pErrorFormatter"></param>
    /// <param name="pErrorMessage"></param>
    /// <param name="pSummaryErrorMessage"></param>
    /// <param name="pGroup"></param>
    public BaseTwoFldValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
           string pErrorMessage, string pSummaryErrorMessage, string pGroup,
           string pControlIDToEvaluate, string pSecondControlIDToEvaluate)
      : base(pEnabler, pErrorFormatter,
             pErrorMessage, pSummaryErrorMessage, pGroup, pControlIDToEvaluate)
    {
      SecondControlIDToEvaluate = pSecondControlIDToEvaluate;
    }

    /// <summary>
    /// For use in code to create the validator with all the basic properties.
    /// </summary>
    /// <param name="pEnabler"></param>
    /// <param name="pErrorFormatter"></param>
    /// <param name="pErrorMessage"></param>
    /// <param name="pSummaryErrorMessage"></param>
    /// <param name="pGroup"></param>
    public BaseTwoFldValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
           string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID,
           string pSummaryErrorMessageLookupID, string pGroup,
           string pControlIDToEvaluate, string pSecondControlIDToEvaluate)
      : base(pEnabler, pErrorFormatter,
             pErrorMessage, pSummaryErrorMessage, 
             pErrorMessageLookupID, pSummaryErrorMessageLookupID,
             pGroup, pControlIDToEvaluate)
    {
      SecondControlIDToEvaluate = pSecondControlIDToEvaluate;
    }

    /// <summary>
    /// For use in code to create the validator with all the basic properties.
    /// </summary>
    /// <param name="pEnabler"></param>
    /// <param name="pErrorFormatter"></param>
    /// <param name="pErrorMessage"></param>
    /// <param name="pSummaryErrorMessage"></param>
    /// <param name="pGroup"></param>
    /// <param name="pControlToEvaluate"></param>
    public BaseTwoFldValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
           string pErrorMessage, string pSummaryErrorMessage, 
           string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
           string pGroup,
           Control pControlToEvaluate, Control pSecondControlToEvaluate)
      : base(pEnabler, pErrorFormatter,
             pErrorMessage, pSummaryErrorMessage,  
             pErrorMessageLookupID, pSummaryErrorMessageLookupID, 
             pGroup, pControlToEvaluate)
    {
      // Assigns a control instance instead of an ID; both share the same connection object.
      SecondControlToEvaluate = pSecondControlToEvaluate;
    }


    //---------------------------------------------------------------
    //------------------ Property: SecondControlIDToEvaluate -------------------
    //---------------------------------------------------------------
    /// <summary>
    /// Represents the ControlID of the second control whose property will be evaluated.
    /// </summary>
    [Category("Condition")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 30)]
    [Editor(typeof(ConditionSecondControlIDTypeEditor), typeof(UITypeEditor))]
    [Description("The second control whose value will be evaluated. Alternatively, you can programmatically assign a control instance to SecondControlToEvaluate.")]
    [DefaultValue("")]
    public virtual string SecondControlIDToEvaluate
    {
      get
      {
        // Reading the ID forces the connection to exist, so this getter never sees a null
        // connection.
        return SecondControlToEvaluateConnection.ControlID;
      }
      set
      {
        SecondControlToEvaluateConnection.ControlID = value;
      }
    }

    //---------------------------------------------------------------
    //------------------ Property: SecondControlToEvaluate -------------------
    //---------------------------------------------------------------
    /// <summary>
    /// Represents the Validation target control to evaluate the contained
    /// validation condition applied to. Web developer can programatically set
    /// the target control.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public virtual Control SecondControlToEvaluate
    {
      get
      {
        // Returns whatever instance the connection resolves, which may be null when no control is
        // found or assigned.
        return SecondControlToEvaluateConnection.ControlInstance;
      }
      set
      {
        SecondControlToEvaluateConnection.ControlInstance = value;
      }
    }

    // intended for other objects in this library to get the object that handles 
    // connecting to the control. It may create it.
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public ControlConnection SecondControlToEvaluateConnection
    {
      get
      {
        // Building the connection here lets designers and other library objects use it before any
        // property was set.
        EnsureControlConnections();
        return fSecondControlToEvaluateConnection;
      }
    }


    //---------------------------------------------------------------
    //------------------ Property: SecondLabel -------------------
    //---------------------------------------------------------------
    /// <summary>
    /// A LabelText that holds a label related to the control it evaluates. It replaces the
    /// {LABEL2} token in the ErrorMessage and SummaryErrorMessage. The LabelText can find the label's
    /// text or use the LabelResourceID.
    /// </summary>
    [Category("Error Messages")]
    [TypeConverter(typeof(LabelTextTypeConverter))]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 110)]
    [Description("Provides text for the {LABEL2} token which can appear in the ErrorMessage and SummaryErrorMessage properties.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [NotifyParentProperty(true)]
    public virtual LabelText SecondLabel
    {
      get
      {
        // Created on demand so pages that never use {LABEL2} do not carry an empty LabelText.
        if (fSecondLabel == null)
          fSecondLabel = new LabelText(this);
        return fSecondLabel;
      }
    }

    protected override void TransferProperties()
    {
      base.TransferProperties();

      // Only conditions that know a second field receive the connection; others are left alone.
      if (fValidatorAction.Condition is BaseTwoFieldCondition)
      {
        BaseTwoFieldCondition lCondition = (BaseTwoFieldCondition)fValidatorAction.Condition;
        if (SecondControlToEvaluateConnection != null)
        {
          // The condition gets a copy of this validator's connection settings, then its naming
          // parent is reset to this validator so control IDs resolve in this validator's naming
          // container.
          lCondition.SecondControlToEvaluateConnection.CopyFrom(SecondControlToEvaluateConnection);
          lCondition.SecondControlToEvaluateConnection.ParentNamingObject = this;
        }
      }

      // SecondLabel is applied only when the action supports a second label.
      if (fValidatorAction is BaseTwoFldValidatorAction)
        ((BaseTwoFldValidatorAction)fValidatorAction).SecondLabel.Apply(SecondLabel);
    }

    protected override void  TransferPropertiesFromControl()
    {
      base.TransferPropertiesFromControl();
      // Design time has no live controls, so the transfer from the second control is skipped
      // there. The 2 marks the values as coming from the second field.
      if (!fInDesignModeB &&
        SecondControlToEvaluate != null)
        fValidatorAction.TransferPropertiesFromControl(SecondControlToEvaluate, 2);
    }



    protected override void  EnsureControlConnections()
    {
      base.EnsureControlConnections();
      // Runs once; afterwards the existing connection is kept.
      if (fSecondControlToEvaluateConnection == null)
      {
        // When the condition already holds a second connection, a clone is used so the validator
        // and condition do not share one instance, and the clone is reparented to this validator.
        if (ValidatorAction.Condition is BaseTwoFieldCondition)
        {
          fSecondControlToEvaluateConnection = (ControlConnection)
            ((BaseTwoFieldCondition)ValidatorAction.Condition).SecondControlToEvaluateConnection.Clone();
          fSecondControlToEvaluateConnection.ParentNamingObject = this;
        }
        else
          fSecondControlToEvaluateConnection = new ControlConnection(this, true, 
            "SecondControlIDToEvaluate", this);
      }

    }


    public override void SetChildrenInAJAXUpdate()
    {
      base.SetChildrenInAJAXUpdate();
      // The second control must join the AJAX update too, or its value and markup could fall out
      // of step with the validator.
      AJAXManager.MarkInAJAXUpdate(SecondControlToEvaluate);
    }

    public override void GetConnectedControls(UniqueControls pControls)
    {
      base.GetConnectedControls(pControls);
      // Adds the second control next to the first so code that gathers connected controls sees
      // both.
      pControls.Add(SecondControlToEvaluate);
    }

    public override void GetDataConnections(  List<GarlaNia.DES.BaseDataConnection> pConnections, bool pSearchEverywhere)
    {
      base.GetDataConnections(pConnections, pSearchEverywhere);
      // Reports the second connection to code that walks data connections.
      pConnections.Add( SecondControlToEvaluateConnection);
    }
  }
}
