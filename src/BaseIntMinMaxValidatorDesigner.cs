/*
 * Adds integer Minimum and Maximum entries to the Condition section of the designer action panel
 * for a BaseIntMinMaxValidator. Each value is read from the validator and written back through
 * SetPropertyValue under the same property name.
 */
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace GarlaNia.DES
{
  /// <summary>
  /// Provide an extension component for the designer of BaseIntMinMaxValidator.
  /// 
  /// DevelopmentLife: BaseIntMinMaxValidator.sdm
  /// </summary>
  public class BaseIntMinMaxValidatorDesigner : BaseValidatorDesigner
  {

    public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
    {
      return new BaseIntMinMaxValidatorDesignerActionList(pDesigner);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public class BaseIntMinMaxValidatorDesignerActionList : BaseValidatorDesignerActionList
    {
      public BaseIntMinMaxValidatorDesignerActionList(BaseDESDesigner pDesigner) :
          base(pDesigner) { }

      /// <summary>
      /// Both items come after the base list's DataType and control ID entries, Minimum first, and
      /// their member names bind to the two int properties below.
      /// </summary>
      protected override void AddConditionProperties(DesignerActionItemCollection pItems)
      {
        pItems.Add(
            new DesignerActionPropertyItem("Minimum",
            "Minimum", "Condition", "The minimum of the range. If 0, no minimum is used."));
        pItems.Add(
            new DesignerActionPropertyItem("Maximum",
            "Maximum", "Condition", "The maximum of the range. If 0, no maximum is used."));
      }

      public int Minimum
      {
        get {
          // The cast assumes the designed control is a BaseIntMinMaxValidator; any other type
          // throws InvalidCastException here.
          return ((BaseIntMinMaxValidator)fValidator).Minimum;
        }
        set {
          SetPropertyValue(fValidator, "Minimum", value);
        }
      }

      public int Maximum
      {
        get {
          return ((BaseIntMinMaxValidator)fValidator).Maximum;
        }
        set {
          SetPropertyValue(fValidator, "Maximum", value);
        }
      }

    }
  }
}
