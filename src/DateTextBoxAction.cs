using System.Web;
using System.Web.UI;

using System.Globalization;

namespace GarlaNia.DES
{
   /// <summary>
   /// Defines custom Web Server Processing for the DateTextBox
   /// </summary>
   public class DateTextBoxAction : BaseDateTextBoxWithPopupCalendarAction
   {
      protected DateTextBox fDateTextBox;

      #region Public methods
      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pOwner"></param>
      /// <param name="pTCD"></param>
      public DateTextBoxAction( Control pOwner, DESTypeConverter pTCD):base(pOwner,pTCD)
      {
         // The cast throws if this action is built for anything other than a DateTextBox.
         fDateTextBox = (DateTextBox)pOwner;
      }
      #endregion
      #region Overridden methods
      /// <summary>
      /// Adds the DTB2 specific renderable properties
      /// </summary>
      /// <param name="pScriptBuilder"></param>
      protected override void DefineProperties(ScriptBuilder pScriptBuilder)
      {
          base.DefineProperties(pScriptBuilder);

          // Not used in this method.
          DESPage lPage = Globals.Page;


         // Build the Client array with the special dates.
         if (fDateTextBox.SpecialDatesControl != null)
               pScriptBuilder.RegisterValue("SDId", fDateTextBox.SpecialDatesControl.ClientID);
         else
            pScriptBuilder.RegisterValue("SDId", "");

         // If there is a connected control, determine its ClientID
         if (fDateTextBox.ConnectToCalendarControl != null)
         {
            // The cast throws if the connected control is not a Calendar.
            Calendar lControl = (Calendar)fDateTextBox.ConnectToCalendarControl;
            // The connection is one way; only the calendar's ID is sent, and the client script
            // does the linking.
            pScriptBuilder.RegisterValue("OCalId", lControl.ClientID);
         }
      }
      /// <summary>
      /// Returns the type of text box used in the client-side JavaScript - regular, with spin buttons, anniversary
      /// </summary>
      /// <returns></returns>
      protected override int GetTBType()
      {
         // 1 tells the client script that this is a regular date textbox.
         return 1;
      }
      #endregion
   }
}
