using System;
using System.Web;
using System.Web.UI;

namespace GarlaNia.DES
{
   /// <summary>
   /// This is the base Action class for a DateTextBox and AnniversaryTextBox.
   /// </summary>
   public abstract class BaseDateTextBoxWithPopupCalendarAction : BaseDateTextBoxAction
   {
      protected BaseDateTextBoxWithPopupCalendar fBaseDateTextBoxWithPopupCalendar;

      public BaseDateTextBoxWithPopupCalendarAction(Control pOwner,DESTypeConverter pTCD) : base(pOwner,pTCD)
      {
         fBaseDateTextBoxWithPopupCalendar = (BaseDateTextBoxWithPopupCalendar)pOwner;
      }

      /// <summary>
      /// Adds the BaseDateTextBoxWithPopupCalendar specific renderable properties
      /// </summary>
      /// <param name="pScriptBuilder"></param>
      protected override void DefineProperties(ScriptBuilder pScriptBuilder)
      {
          base.DefineProperties(pScriptBuilder);
          DESPage lPage = Globals.Page;

            // MinValue means no month was set, so the popup falls back to its own choice of month.
            if (fBaseDateTextBoxWithPopupCalendar.BlankMonthYearOnPopup != DateTime.MinValue)
            {
                // JavaScript months count from 0, so January, sent as 1 from .NET, must arrive as
                // 0.
                pScriptBuilder.RegisterValue("PUYear", fBaseDateTextBoxWithPopupCalendar.BlankMonthYearOnPopup.Year);
                // account for the 12 month of the year being 0 in JavaScript.
                pScriptBuilder.RegisterValue("PUMonth", fBaseDateTextBoxWithPopupCalendar.BlankMonthYearOnPopup.Month - 1);
            }
      }
   }
}
