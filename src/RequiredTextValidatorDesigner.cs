/*
 * Adds an Unassigned Values entry to the Condition section of the designer action panel for a
 * RequiredTextValidator. The designer returns this action list, the base list's AddPropertyItems
 * calls AddConditionProperties, and the item binds by name to the UnassignedValues property below.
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
  /// Provide an extension component for the designer of RequiredTextValidator.
  /// 
  /// DevelopmentLife: RequiredTextValidator.sdm
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)] // hides all the inherited properties
  public class RequiredTextValidatorDesigner : BaseValidatorDesigner
  {

    public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
    {
      return new RequiredTextValidatorDesignerActionList(pDesigner);
    }

    /// <summary>
    /// Support DesignerActivities such as linking to Help, Version and support online. .NET 2.0 only.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class RequiredTextValidatorDesignerActionList : BaseValidatorDesignerActionList
    {

      public RequiredTextValidatorDesignerActionList(BaseDESDesigner pDesigner) :
          base(pDesigner) { }

      /// <summary>
      /// Adds a single item, placed after the base list's DataType and control ID items.
      /// </summary>
      protected override void AddConditionProperties(DesignerActionItemCollection pItems)
      {
        pItems.Add(
          new DesignerActionPropertyItem("UnassignedValues",
          "Unassigned Values", "Condition",
          "One or more strings representing the unassigned state. If an empty textbox means unassigned, leave this blank."));
      }

      /// <summary>
      /// The whole pipe-separated text is handled as one string. The getter reads it from the
      /// validator and the setter passes it unchanged to SetPropertyValue, so no splitting on pipes
      /// happens in this list.
      /// </summary>
      [Description(@"One or more strings representing the unassigned state. Separate strings with pipes (|). Empty strings are a valid unassigned state. If an empty textbox means unassigned, leave this blank.")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public string UnassignedValues
      {
        get {
          return ((RequiredTextValidator)fValidator).UnassignedValues;
        }
        set {
          SetPropertyValue(fValidator, "UnassignedValues", value);
        }
      }

    }
  }
}
