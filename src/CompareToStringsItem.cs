using System;

#region using statements

using System.ComponentModel;

#endregion

namespace GarlaNia.DES 
{
   /// <summary>
   /// A single item in the CompareToStringsCondition.Items collection.
   /// </summary>
   public class CompareToStringsItem : System.ICloneable
   {

      #region Properties

      #region Value
      protected string fValue = "";
      /// <summary>
      /// The string to match
      /// </summary>
      public string Value
      {
         get { return fValue;}
         set { fValue = value;}
      }
      #endregion

      #endregion

      #region Methods
      /// <summary>
      /// Create an exact copy of the contents.
      /// </summary>
      /// <returns> </returns>
      public virtual Object Clone()
      {
         // The copy has only Value, which is the item's only state.
         return new CompareToStringsItem(this.Value);
      }

      #region Constructors
      public CompareToStringsItem() : base()
      {
      }

      public CompareToStringsItem(string pValue)
      {
         fValue = pValue;
      }
      #endregion

      #region Name (Property)
      /// <summary>
      /// The Name used in the designer's ProperiesWindow and the property grid
      /// </summary>
      [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public string Name
      {
         get
         {
            // An empty value shows as "[Unassigned]" so it still has a visible name in the
            // designer.
            if (this.Value.Length == 0)
               return "[Unassigned]";
            return this.Value;
         }
      }
      #endregion

      #endregion
   }
}
