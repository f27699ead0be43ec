using System;
using System.Web;
using System.Web.UI;


namespace GarlaNia.DES
{
   /// <summary>
   /// This is the base class for all Actions that support a standard
   /// TextBox that displays dates.
   /// </summary>
   public abstract class BaseDateTextBoxAction : BaseDateAndTimeTextBoxesAction
   {
      /// <summary>
      /// Typed copy of the owner, kept so subclasses avoid casting; the cast throws if the owner is
      /// not a BaseDateTextBox.
      /// </summary>
      protected BaseDateTextBox fBaseDateTextBox;

      public BaseDateTextBoxAction( Control pOwner, DESTypeConverter pTCD) : base( pOwner, pTCD)
      {
         fBaseDateTextBox = (BaseDateTextBox)pOwner;
      }

      /// <summary>
      /// Registers the Client-Side JavaScript file to support some features of this control.
      /// </summary>
      /// <param name="pPage"></param>
      public override void DefineJavaScript(DESPage pPage)
      {
         base.DefineJavaScript(pPage);
         // Registered after the base scripts, so the date textbox file follows what it builds on.
         pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.DateTextBox);
      }

      /// <summary>
      /// Adds the DTB2 specific renderable properties
      /// </summary>
      /// <param name="pScriptBuilder"></param>
      protected override void DefineProperties(ScriptBuilder pScriptBuilder)
      {
          base.DefineProperties(pScriptBuilder);
          BaseDateTextBox lControl = (BaseDateTextBox)Owner;
          DESPage lPage = Globals.Page;

         // Let JavaScript know the Client date
          DateTime lToday = DateTime.Today;
          // A TodaysDate of MinValue means it was not set, so the server's current date is used.
          if (lControl.TodaysDate!=DateTime.MinValue)
            lToday = lControl.TodaysDate;
          // Sent to the client as a UTC date so that client time zones do not move the day.
          pScriptBuilder.RegisterUTCDate( "Today", lToday);

         // Insure literal special date is transferred to the entered control
         if( lControl.SpecialDate != DateTime.MinValue)
            pScriptBuilder.RegisterUTCDate( "Special", lControl.SpecialDate);

         if (lControl.MinDate!=DateTime.MinValue)
             pScriptBuilder.RegisterUTCDate("Min", lControl.MinDate);
         if (lControl.MaxDate!=DateTime.MinValue)
             pScriptBuilder.RegisterUTCDate("Max", lControl.MaxDate);

         // RULE: the end control manages the range.
         string lRangeStartControlId = "";
         // Stays empty when there is no partner, which the check further down relies on.
         string lRangeEndControlId = "";
         BaseDateTextBox lConnectControl = (BaseDateTextBox)lControl.RangeEndControl;
         if (lConnectControl != null)
         {
            // Form RangeEndControlId
            lRangeEndControlId = (lPage.Browser.fUseClientIDB)
                  ? lConnectControl.ClientID
                  : lConnectControl.UniqueID;
            // rule: assign the start to its RangeEndControl
            if (lConnectControl.RangeStartControl == null)
            {
               // Its a one way connection.  This step makes it two way.
               lConnectControl.RangeStartControl = lControl;
               // Copies the range settings from the start control to the end control, because the
               // end control manages the range. This happens only when the end control has no
               // start yet, so any start it already has is kept.
               lConnectControl.RangeMinDays = lControl.RangeMinDays;
               lConnectControl.RangeEndSetsMinDate = lControl.RangeEndSetsMinDate;
               lConnectControl.RangeMinErrorMsg = lControl.RangeMinErrorMsg;
            }
         }
         // Read after the step above, so an end control linked in this pass is already seen by its
         // own rendering only if it renders later.
         lConnectControl = (BaseDateTextBox)lControl.RangeStartControl;
         if (lConnectControl != null)
         {
            // Form RangeStartControlId
            lRangeStartControlId = (lPage.Browser.fUseClientIDB)
                  ? lConnectControl.ClientID
                  : lConnectControl.UniqueID;
         }
         // Range settings are sent only when this control has a partner on at least one side.
         if (lRangeEndControlId.Length > 0 || lRangeStartControlId.Length > 0)
         {
            // Both IDs are non-empty and equal only when the same control is both start and end,
            // which happens when each of the two textboxes names the other as its
            // RangeEndControlID.
            if (lRangeEndControlId == lRangeStartControlId)
               throw new DESException("Cannot assign the RangeEndControlID property on both the start and end DateTextBoxes of a range.");
            pScriptBuilder.RegisterValue("RngSId", lRangeStartControlId);
            pScriptBuilder.RegisterValue("RngEId", lRangeEndControlId);
            pScriptBuilder.RegisterValue("RngMD", (int)lControl.RangeMinDays);
            pScriptBuilder.RegisterTrueAsOne( "RngBlk",  lControl.RangeFillInBlank);
            // The minimum flag and its message are sent only when enabled; the client reads their
            // absence as off.
            if (lControl.RangeEndSetsMinDate)
            {
                pScriptBuilder.RegisterValue("RngMin", 1);
                pScriptBuilder.RegisterValue("RngMMsg", lControl.GetLookedUpRangeMinErrorMsg());
            }
         }
      }


      public override string InitFunctionName
      {
         // The client function that reads all properties registered above.
         get {return "DES_DTBInit";}
      }
   }
}
