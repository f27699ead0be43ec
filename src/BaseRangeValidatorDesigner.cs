/*
 * Adds string Minimum and Maximum range bounds to the Condition section of the designer action
 * panel for a BaseRangeValidator. The designer returns its own action list, and the base list's
 * AddPropertyItems calls AddConditionProperties to add the two items. Each item's member name
 * resolves to a string property here that reads the validator and writes through SetPropertyValue.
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
  /// Provide an extension component for the designer of BaseRangeValidator.
  /// 
  /// DevelopmentLife: BaseRangeValidator.sdm
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)] // hides all the inherited properties
  public class BaseRangeValidatorDesigner : BaseValidatorDesigner
  {

    public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
    {
      return new BaseRangeValidatorDesignerActionList(pDesigner);
    }

    /// <summary>
    /// Support DesignerActivities such as linking to Help, Version and support online. .NET 2.0 only.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class BaseRangeValidatorDesignerActionList : BaseValidatorDesignerActionList
    {
      public BaseRangeValidatorDesignerActionList(BaseDESDesigner pDesigner) :
          base(pDesigner) { }

      /// <summary>
      /// Minimum is added before Maximum, and both come after the DataType and control ID items
      /// that the base list places first.
      /// </summary>
      protected override void AddConditionProperties(DesignerActionItemCollection pItems)
      {
        pItems.Add(
            new DesignerActionPropertyItem("Minimum",
            "Minimum", "Condition",
            "A string representing the minimum value of the range. Its format must be compatible with the DataType property."));
        pItems.Add(
            new DesignerActionPropertyItem("Maximum",
            "Maximum", "Condition",
            "A string representing the maximum value of the range. Its format must be compatible with the DataType property."));
      }

      /// <summary>
      /// The bound stays a string edited through StringTypeEditor, so nothing here parses it
      /// against DataType; the text goes to the validator's Minimum unchanged.
      /// </summary>
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      [Description("A string representing the minimum value of the range. Its format must be compatible with the DataType property. Leave blank to use no minimum.")]
      public string Minimum
      {
        get {
          return ((BaseRangeValidator)fValidator).Minimum;
        }
        set {
          SetPropertyValue(fValidator, "Minimum", value);
        }
      }

      /// <summary>
      /// Mirrors Minimum: the getter casts fValidator to BaseRangeValidator and the setter passes
      /// the raw string.
      /// </summary>
      [Description("A string representing the maximum value of the range. Its format must be compatible with the DataType property. Leave blank to use no maximum.")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public string Maximum
      {
        get {
          return ((BaseRangeValidator)fValidator).Maximum;
        }
        set {
          SetPropertyValue(fValidator, "Maximum", value);
        }
      }

    }
  }
}
