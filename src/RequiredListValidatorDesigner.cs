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
  /// Provide an extension component for the designer of RequiredListValidator.
  /// 
  /// DevelopmentLife: RequiredListValidator.sdm
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)] // hides all the inherited properties
  public class RequiredListValidatorDesigner : BaseValidatorDesigner
  {

    public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
    {
      return new RequiredListValidatorDesignerActionList(pDesigner);
    }

    /// <summary>
    /// Support DesignerActivities such as linking to Help, Version and support online. .NET 2.0 only.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class RequiredListValidatorDesignerActionList : BaseValidatorDesignerActionList
    {

      public RequiredListValidatorDesignerActionList(BaseDESDesigner pDesigner) :
          base(pDesigner) { }

      /// <summary>
      /// This condition adds only the unassigned-index item.
      /// </summary>
      protected override void AddConditionProperties(DesignerActionItemCollection pItems)
      {
        pItems.Add(
          new DesignerActionPropertyItem("UnassignedIndex",
          "UnassignedIndex", "Condition",
          "The unassigned state associated with the SelectedIndex property."));
      }

      /// <summary>
      /// The index is compared against the list's SelectedIndex to decide whether the list is
      /// unassigned.
      /// </summary>
      public int UnassignedIndex
      {
        get {
          return ((RequiredListValidator)fValidator).UnassignedIndex;
        }
        set {
          SetPropertyValue(fValidator, "UnassignedIndex", value);
        }
      }
    }
  }
}
