/*
 * Exposes the Operator and ValueToCompare properties of a BaseCompareToValueValidator on the
 * designer's action panel. The designer supplies its own action list through
 * CreateDesignerActionList. The base list's AddPropertyItems then calls AddConditionProperties,
 * whose items name public properties of this list. Those properties read the validator directly
 * and write back through SetPropertyValue.
 */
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
  /// Provide an extension component for the designer of BaseCompareToValueValidator.
  /// 
  /// DevelopmentLife: BaseCompareToValueValidator.sdm
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)] // hides all the inherited properties
  public class BaseCompareToValueValidatorDesigner : BaseValidatorDesigner
  {

    /// <summary>
    /// Overrides the base designer's factory so the action panel is built from this list instead of
    /// the plain BaseValidatorDesignerActionList.
    /// </summary>
    public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
    {
      return new BaseCompareToValueValidatorDesignerActionList(pDesigner);
    }

    /// <summary>
    /// Support DesignerActivities such as linking to Help, Version and support online. .NET 2.0 only.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class BaseCompareToValueValidatorDesignerActionList : BaseValidatorDesignerActionList
    {
      public BaseCompareToValueValidatorDesignerActionList(BaseDESDesigner pDesigner) :
          base(pDesigner) { }

      /// <summary>
      /// The base AddPropertyItems calls this only for a BaseAnyValidator, after the DataType and
      /// control ID items and before ErrorMessage, so Operator and then ValueToCompare appear in
      /// that position under Condition. The first argument of each item is the name of a property
      /// on this list.
      /// </summary>
      protected override void AddConditionProperties(DesignerActionItemCollection pItems)
      {
        pItems.Add(new DesignerActionPropertyItem("Operator",
            "Operator", "Condition",
            "Determines how the field is compared to ValueToCompare."));
        pItems.Add(
         new DesignerActionPropertyItem("ValueToCompare",
         "ValueToCompare", "Condition",
         "A string representing the value to be compared. Its format must be compatible with the DataType property."));

      }

      [Description("A string representing the value to be compared. Its format must be compatible with the DataType property.")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public string ValueToCompare
      {
        get
        {
          // The cast ties this list to BaseCompareToValueValidator; the text comes straight from
          // the validator, with no check against DataType here.
          return ((BaseCompareToValueValidator)fValidator).ValueToCompare;
        }
        set
        {
          SetPropertyValue(fValidator, "ValueToCompare", value);
        }
      }


      [Description("Determines how the field is compared to ValueToCompare.")]
      public ConditionOperator Operator
      {
        get
        {
          return ((BaseCompareToValueValidator)fValidator).Operator;
        }
        set
        {
          SetPropertyValue(fValidator, "Operator", value);
        }
      }
    }
  }
}
