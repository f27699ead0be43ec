using System;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace GarlaNia.DES
{
  /// <summary>
  /// Provide an extension component for the designer of BaseCompareTwoFieldsValidator.
  /// 
  /// DevelopmentLife: BaseCompareTwoFieldsValidator.sdm
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)] // hides all the inherited properties
  public class BaseCompareTwoFieldsValidatorDesigner : BaseValidatorDesigner
  {

    public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
    {
      return new BaseCompareTwoFieldsValidatorDesignerActionList(pDesigner);
    }

    /// <summary>
    /// Support DesignerActivities such as linking to Help, Version and support online. .NET 2.0 only.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class BaseCompareTwoFieldsValidatorDesignerActionList : BaseValidatorDesignerActionList
    {
      public BaseCompareTwoFieldsValidatorDesignerActionList(BaseDESDesigner pDesigner) :
          base(pDesigner) { }

      protected override void AddConditionProperties(DesignerActionItemCollection pItems)
      {
        // Insert at Count - 1 places Operator before the last item already added,
        // SecondControlIDToEvaluate when it is visible; this throws if the collection is empty.
        pItems.Insert(pItems.Count - 1, new DesignerActionPropertyItem("Operator", 
          "Operator", "Condition",
            "Determines how the two fields are compared."));
      }

      [Description("Determines how the two fields are compared.")]
      public ConditionOperator Operator
      {
        get
        {
          return ((BaseCompareTwoFieldsValidator) fValidator).Operator;
        }
        set
        {
          SetPropertyValue(fValidator, "Operator", value);
        }
      }

    }
  }
}
