using System;

using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

namespace GarlaNia.DES {
   /// <summary>
   /// The collection of strings in CompareToStringsCondition.Items
   /// </summary>
   [TypeConverter(typeof(CompareToStringsTypeConverter))]
   public class CompareToStringsCollection : ArrayList
   {
      #region Methods

      /// <summary>
      /// Add an item to the collection.
      /// </summary>
      /// <param name="pValue">if given a string, makes it into a CompareToStringsItem object</param>
      /// <returns></returns>
      public override int Add(Object pValue)
      {
         // Every stored element ends up as a CompareToStringsItem, which Clone and
         // OnPrepareProperties rely on when they cast each element.
         if (pValue is CompareToStringsItem)
            return base.Add(pValue);
         if (pValue is string)
            return base.Add(new CompareToStringsItem((string)pValue));
         // Any other type, including null, is rejected so that the collection never holds a
         // foreign type.
         throw new System.ArgumentException("Can only add a string or CompareToStringsItem class to CompareToStringsCollection.");
      }

      /// <summary>
      /// Create an exact copy of the contents.
      /// </summary>
      /// <returns> </returns>
      public override Object Clone()
      {
         CompareToStringsCollection objNew = new CompareToStringsCollection();
         foreach (CompareToStringsItem item in this)
         {
            // Each item is cloned, so the new collection shares no item objects with this one.
            objNew.Add(item.Clone());
         }
         return objNew;
      }
      #endregion

   }

}
