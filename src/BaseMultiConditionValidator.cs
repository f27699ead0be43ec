/*
 * Provides the shared base for validators whose action condition is a BaseMultiCondition that
 * evaluates a list of child conditions. The validator keeps its own ConditionCollection and up to
 * four LabelText objects. TransferProperties clears the action condition's list and refills it
 * from that collection, then applies the labels to the action. The AJAX-update, connected-control
 * and data-connection walks each run the base version first and then recurse into every child
 * condition. Every constructor sets ReportErrorsAfter to EachEdit, which matches the DefaultValue
 * declared on the ReportErrorsAfter override.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.CodeDom;
using System.Collections.Generic;

namespace GarlaNia.DES
{
	#region BaseMultiConditionValidator Class--------------------------

// ***********************************
// BaseMultiConditionValidator
//
//  	Description:
// 			Contains all the code for validators with a BaseMultiCondition active component.

[DefaultProperty("Conditions")]
public abstract class BaseMultiConditionValidator : BaseAnyValidator
{
  public BaseMultiConditionValidator()
  {
	// EachEdit must stay equal to the DefaultValue attribute on the ReportErrorsAfter override, or
	// the designer's idea of the default value will disagree with the value the constructors set.
	fReportErrorsAfter = ReportErrorsAfter.EachEdit;
  }


  public BaseMultiConditionValidator(string pErrorMessage, string pGroup)
      : base(pErrorMessage, pGroup)
  {
    fReportErrorsAfter = ReportErrorsAfter.EachEdit;
  }
	public BaseMultiConditionValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
                                    string pErrorMessage, string pSummaryErrorMessage, string pGroup)
     : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pGroup)
  {
    fReportErrorsAfter = ReportErrorsAfter.EachEdit;
  }
	public BaseMultiConditionValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
                                    string pErrorMessage, string pSummaryErrorMessage, 
                                    string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
                                    string pGroup)
     : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, 
             pErrorMessageLookupID, pSummaryErrorMessageLookupID,
             pGroup)
  {
    fReportErrorsAfter = ReportErrorsAfter.EachEdit;
  }



  #region Declarations
  /// <summary>
  /// The four label fields stay null until their property is first read, and the property creates
  /// the object at that point.
  /// </summary>
  protected LabelText fLabel;
  protected LabelText fLabel2;
  protected LabelText fLabel3;
  protected LabelText fLabel4;
  /// <summary>
  /// Created once with the validator and never replaced; the Conditions property has no setter, so
  /// markup and the designer add items to this same instance.
  /// </summary>
  protected ConditionCollection fConditions = new ConditionCollection();

  #endregion

#region Properties
/// <summary>
/// Because the property is read-only and persisted as inner content, page parsing and designer
/// serialization fill the existing collection instead of assigning a new one.
/// </summary>
[OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 10)]
[TypeConverter(typeof(ConditionCollectionConverter))]
[Editor(typeof(MultiConditionTypeEditor), typeof(UITypeEditor))]
[PersistenceMode(PersistenceMode.InnerProperty)]
[Category("Condition"), Description("Define the Conditions to evaluate. They become either true or false in the Boolean Expression.")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), MergableProperty(false)]
public virtual ConditionCollection Conditions
  {
    get
	 {
	   return fConditions;
	 }
  }

  [Category("Error Messages"), Description("Provides text for the {LABEL} token which can appear in the ErrorMessage and SummaryErrorMessage properties."),
  DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
  NotifyParentProperty(true), 
  OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100),
  TypeConverter(typeof(LabelTextTypeConverter))]
  public virtual LabelText Label
  {
    get 
	  {
		// A LabelText is built on first read with this validator passed in, so Label never returns
		// null; Label2 to Label4 follow the same pattern for the {LABEL2} to {LABEL4} tokens.
		if (fLabel == null)
	     fLabel = new LabelText(this);
	    return fLabel;
      }
  }
  [Category("Error Messages"), Description("Provides text for the {LABEL2} token which can appear in the ErrorMessage and SummaryErrorMessage properties."),
  DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
  NotifyParentProperty(true), 
  OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 110),
  TypeConverter(typeof(LabelTextTypeConverter))]
  public virtual LabelText Label2
  {
    get 
	  {
		if (fLabel2 == null)
	     fLabel2 = new LabelText(this);
	    return fLabel2;
      }
  }
  [Category("Error Messages"), Description("Provides text for the {LABEL3} token which can appear in the ErrorMessage and SummaryErrorMessage properties."),
  DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
  NotifyParentProperty(true), 
  OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 120),
  TypeConverter(typeof(LabelTextTypeConverter))]
  public virtual LabelText Label3
  {
    get 
	  {
		if (fLabel3 == null)
	     fLabel3 = new LabelText(this);
	    return fLabel3;
      }
  }
  [Category("Error Messages"), Description("Provides text for the {LABEL4} token which can appear in the ErrorMessage and SummaryErrorMessage properties."),
  DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
  NotifyParentProperty(true), 
  OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 130),
  TypeConverter(typeof(LabelTextTypeConverter))]
  public virtual LabelText Label4
  {
    get 
	  {
		if (fLabel4 == null)
	     fLabel4 = new LabelText(this);
	    return fLabel4;
      }
  }

  /// <summary>
  /// Get and set pass straight to the base; the override only declares EachEdit as the default to
  /// match the constructors.
  /// </summary>
  [DefaultValue(ReportErrorsAfter.EachEdit)]
  public override ReportErrorsAfter ReportErrorsAfter
  {
    get
    {
      return base.ReportErrorsAfter;  
    }
    set
    {
      base.ReportErrorsAfter = value;  
    }
  }
  	
  /// <summary>
  /// Trim is hidden from the property grid and from editor completion, but its value is still
  /// stored by the base.
  /// </summary>
  [ Browsable(false), EditorBrowsable(EditorBrowsableState.Never) ]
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

  #region Overriden Methods

  /// <summary>
  /// Requires fValidatorAction.Condition to be a BaseMultiCondition; otherwise the cast throws
  /// InvalidCastException after base.TransferProperties has already run.
  /// </summary>
  protected override void TransferProperties()
  {
    base.TransferProperties();
    BaseMultiCondition lCondition = (BaseMultiCondition) fValidatorAction.Condition;
	
    // Clearing first means repeated transfers replace the list. Without it, two calls would leave
    // each child condition in the list twice.
    lCondition.Conditions.Clear();

	// Copies the items in order, so the action condition sees the children in the same order as
	// the Conditions collection.
	for (int i = 0; i < fConditions.Count; i++)
	{
      lCondition.Conditions.Add(fConditions[i]);
	}
	
    // Labels are applied only for a BaseMultiConditionValidatorAction; with any other action type
    // they are skipped without an error. Reading Label to Label4 here creates any that do not
    // exist yet.
    if (fValidatorAction is BaseMultiConditionValidatorAction)
    {
	  ((BaseMultiConditionValidatorAction) fValidatorAction).Label.Apply(Label);
	  ((BaseMultiConditionValidatorAction) fValidatorAction).Label2.Apply(Label2);
	  ((BaseMultiConditionValidatorAction) fValidatorAction).Label3.Apply(Label3);
	  ((BaseMultiConditionValidatorAction) fValidatorAction).Label4.Apply(Label4);
	  
    }
  
	
  }
  public override void SetChildrenInAJAXUpdate()
  {
    base.SetChildrenInAJAXUpdate();
	   
    // Each child condition gets the same AJAX-update treatment as the validator, after the base
    // has handled its own part.
    foreach (BaseCondition lCondition in Conditions)
    {
        lCondition.SetChildrenInAJAXUpdate();
    }
  }

   public override void GetConnectedControls(UniqueControls pControls)
  {
    base.GetConnectedControls(pControls);
    // Owner is set to this validator before each child is asked for its controls, so children
    // added after construction are linked before they contribute to pControls.
    foreach (BaseCondition lCondition in Conditions)
    {
      lCondition.Owner = this;
      lCondition.GetConnectedControls(pControls);
    }
  }

  public override void GetDataConnections(List<BaseDataConnection> pConnections,
                                          bool pSearchEverywhere)
  {
     base.GetDataConnections(pConnections, pSearchEverywhere);   
    // Sets Owner in the same way as GetConnectedControls, so either walk may run first;
    // pSearchEverywhere is passed to every child unchanged.
    foreach (BaseCondition lCondition in Conditions)
    {
      lCondition.Owner = this;
      lCondition.GetDataConnections(pConnections, pSearchEverywhere);
    }
  }

  #endregion






	  
}
#endregion
}
