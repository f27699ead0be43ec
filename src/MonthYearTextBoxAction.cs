using System.Web;
using System.Web.UI;


namespace GarlaNia.DES
{
   /// <summary>
   /// Defines custom Web Server Processing for the MonthYearTextbox
   /// </summary>
   public class MonthYearTextBoxAction : BaseDateTextBoxAction
   {
      protected MonthYearTextBox fMonthYearTextBox;

      #region Public methods
      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pOwner">The MonthYearTextBox whose properties control it</param>
      /// <param name="pTCD">The type converter sending formatting information based on
      /// the Language setting of the page.</param>
      public MonthYearTextBoxAction( Control pOwner, DESTypeConverter pTCD):base(pOwner,pTCD)
      {
         // The cast throws if the owner is not a MonthYearTextBox.
         fMonthYearTextBox = (MonthYearTextBox)pOwner;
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
          DESPage lPage = Globals.Page;

         // If there is a connected control, determine its ClientID.
         // Remember, there might only be one connected control, since duplex connection coding is done
         // by the MonthYearPicker, not by MonthYearTextBox.
         if (fMonthYearTextBox.ConnectToMonthYearPickerControl != null)
         {
            MonthYearPicker lControl = fMonthYearTextBox.ConnectToMonthYearPickerControl;
            // Sent only when a picker is connected; without one the client gets no OMYPId at all.
            pScriptBuilder.RegisterValue("OMYPId", lControl.ClientID);
         }
      }
      /// <summary>
      /// Returns the type of text box used in the client-side JavaScript - MonthYearTextBox
      /// </summary>
      /// <returns></returns>
      protected override int GetTBType()
      {
         // 5 selects the month-year behaviour in the client script.
         return 5;
      }
      #endregion
   }
}
