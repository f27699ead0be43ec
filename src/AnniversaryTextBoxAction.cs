using System.Web;
using System.Web.UI;

namespace GarlaNia.DES
{
   /// <summary>
   /// Defines custom Web Server Processing for the AnniversaryTextBox.
   /// </summary>
   public class AnniversaryTextBoxAction : BaseDateTextBoxWithPopupCalendarAction
   {
      public AnniversaryTextBoxAction(Control pOwner, DESTypeConverter pTCD):base(pOwner,pTCD)
      {
      }

      /// <summary>
      /// Returns the type of text box used in the client-side JavaScript - regular, with spin buttons, anniversary
      /// </summary>
      /// <returns></returns>
      protected override int GetTBType()
      {
         // 2 selects the anniversary behaviour in the client script.
         return 2;
      }
   }
}
