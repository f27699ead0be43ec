using System;
using System.Web.UI;

namespace GarlaNia.DES
{
   /// <summary>
   /// Identifies a ControlConnection specific to BaseDateTextBox , making sure the
   /// control connected is also a BaseDateTextBox control.
   /// </summary>
   public class BaseDateTextBoxControlConnection : ControlConnection
   {
       /// <summary>
       /// Null when the owner is not a BaseDateTextBox; validation then accepts any
       /// BaseDateTextBox.
       /// </summary>
       private System.Type fOwnerType;

       public BaseDateTextBoxControlConnection(System.Web.UI.Control pOwner, bool pAllowNoControl, string pPropertyName, INamingObject pParentNamingObject)
           : base(pOwner, pAllowNoControl, pPropertyName, pParentNamingObject)
       {
           if (pOwner is BaseDateTextBox)
               fOwnerType = pOwner.GetType();
           else
               fOwnerType = null;
       }
      /// <summary>
      /// Checks pControl to make sure its the same class as the BaseDateTextBox of the Owner
      /// </summary>
      /// <param name="pControl"></param>
      /// <returns></returns>
      public override bool IsValidControl(Control pControl)
      {
          // Throws on a null control, so callers must pass a real one.
          System.Type lConnectType = pControl.GetType();
          // The control is accepted if it is the owner's own type or a base class of it. A more
          // derived type is rejected, so a DateTextBox owner cannot link to a MonthYearTextBox.
          if (fOwnerType != null)
              return fOwnerType == lConnectType || fOwnerType.IsSubclassOf(lConnectType);
          else
              return pControl is BaseDateTextBox;
      }



   }
}
