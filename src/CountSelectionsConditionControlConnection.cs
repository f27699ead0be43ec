using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarlaNia.DES
{
   /// <summary>
   /// Manages the selection of a control to count.
   /// Allows more controls than TypeListControlConnection does, but
   /// only allows controls capable of multiple selection.
   /// </summary>
   public class CountSelectionsConditionControlConnection : TypeListControlConnection
   {
      /// <summary>
      /// This static cache is shared by all instances and built once on first use, so types added
      /// later are not picked up.
      /// </summary>
      protected static TypeCollection fSavedControlTypes;

      public CountSelectionsConditionControlConnection(System.Web.UI.Control pOwner, bool pAllowNoControl, string pPropertyName, INamingObject pParentNamingObject) 
         : base(pOwner, pAllowNoControl, pPropertyName, pParentNamingObject)
      {
      }

      /// <summary>
      /// Registers the types of controls the designer will filter for (when active)
      /// </summary>
      /// <returns></returns>
      protected override void InitControlTypes()
      {
         // Only these multi-select list types are offered in the designer filter.
         fControlTypes.Add(typeof(CheckBoxList));
         fControlTypes.Add(typeof(ListBox));
      }

      /// <summary>
      /// return the saved control types to avoid delays in building this collection.
      /// </summary>
      /// <returns></returns>
      public override TypeCollection GetInitialControlTypes()
      {
         if (fSavedControlTypes == null)
            fSavedControlTypes = base.GetInitialControlTypes();
         return fSavedControlTypes;
      }

   }
}
