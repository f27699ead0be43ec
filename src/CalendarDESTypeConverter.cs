using System;
using System.Web;
using System.Globalization;
using System.Web.UI;
using GarlaNia.DES;


namespace GarlaNia.DES
{
   /// <summary>
   /// Converter for the Calendar control; values are dates compared in day units.
   /// </summary>
   public class CalendarDESTypeConverter : DESTypeConverter
   {
      public CalendarDESTypeConverter()
         : base("Calendar")
      {
         DataType = typeof(DateTime);
         CSConvertFromFunction = "DES_CALConvStr";
         CSConvertFieldToValueFunction = "DES_CALConvVal";
         // One unit is a day: milliseconds for the client and ticks on the server.
         CSOneMultiplier = 86400000;
         this.OneMultiplier = TimeSpan.TicksPerDay;
      }

      public override void AddCultureProperties(BaseCondition pCondition, ScriptBuilder pScript)
      {
         pCondition.DESPage.MoreCultureInfo.Include(ClientSideCultureInfo.Feature.ShortDate);
         // The client expects a rounding interval even though this control does no rounding.
         pScript.RegisterValue("RdIvl", 1);  // no rounding predefined for this control, but its needed all the same

      }

      public override object ConvertFrom(object pValue)
      {
         try
         {
            DateTimeFormatInfo lDateFormat = Globals.Page.CultureInfo.DateTimeFormat;
            // Any parse failure, including a null value, gives null.
            return Convert.ToDateTime(pValue, lDateFormat);

         }
         catch (System.Exception ex)
         {
            return null;
         }

      }

      public override string ConvertTo(object pValue)
      {
         DateTimeFormatInfo lDateFormat = Globals.GetDESPage().CultureInfo.DateTimeFormat;
         // Ticks and DateTime values are accepted; any other type fails the cast and throws.
         if (pValue is Int64)
         {
            DateTime lDateTime = new DateTime((long)pValue);
            return lDateTime.ToString(lDateFormat.ShortDatePattern);
         }
         else
            return ((DateTime)pValue).ToString(lDateFormat.ShortDatePattern);
      }

      public override bool CanConvertTo(object pValue)
      {
         if (pValue is System.DateTime)
            return true;
         if (pValue is Int64)
            return true;
         return false;
      }

      /// <summary>
      /// This converter supports a third party control.
      /// </summary>
      public override bool SupportsThirdPartyControl
      {
         get
         {
            return true;
         }
      }

      /// <summary>
      /// For a Third Party Control, specify the name of the control. For ASP.NET server controls, use 
      /// the base implemenation which returns false. Besure to override SupportsThirdParty, too.
      /// </summary>
      /// <param name="pControl">the control</param>
      /// <returns></returns>
      /// <remarks>
      /// <para>Use pControl.GetType().FullName to get the name of this control.</para>
      /// </remarks>
      public override bool TestThirdPartyControl(Control pControl)
      {
         return pControl is Calendar;
      }

      /// <summary>
      /// Implements the GetControlValue method. 
      /// </summary>
      /// <param name="pControl"></param>
      /// <param name="pTrimString"></param>
      /// <returns></returns>
      public override object GetControlValue(Control pControl, bool pTrimString)
      {
         Calendar lControl = (Calendar)pControl;
         // An empty calendar gives null rather than throwing.
         if (lControl.IsEmpty)
            return null;
         else
            return lControl.SelectedDate;
      }

      /// <summary>
      /// This control requires unique JavaScript, hence it needs a unique function for registering itself for validation
      /// </summary>
      /// <param name="pControl"></param>
      /// <returns></returns>
      public override string GetControlHookupMethod(Control pControl)
      {
         return "DES_CALHU";
      }

      /// <summary>
      /// Overridden to provide minimum and maximum values. Only changed if RangeAction does not
      /// have their own value and the Control is in auto detect mode. 
      /// </summary>
      /// <param name="pAction"></param>
      public override void TransferPropertiesFromControl(Control pControl, BaseValidatorAction pAction, int pControlCount)
      {
         Calendar lControl = (Calendar)pControl;
         if (pAction.Condition is BaseRangeCondition)
         {
            BaseRangeCondition lCondition = (BaseRangeCondition)pAction.Condition;
            // DateTime.MinValue means no limit, so only real limits fill a blank Minimum or
            // Maximum.
            if (lCondition.Minimum.Length == 0 && lControl.MinDate != System.DateTime.MinValue)
               lCondition.Minimum = this.ConvertTo(lControl.MinDate);
            if (lCondition.Maximum.Length == 0 && lControl.MaxDate != System.DateTime.MinValue)
               lCondition.Maximum = this.ConvertTo(lControl.MaxDate);
         }
      }
      /// <summary>
      /// Implements the virtual method, converting a datetime to a double.
      /// </summary>
      /// <param name="pValue"></param>
      /// <returns></returns>
      public override double ConvertNativeToDouble(object pValue)
      {
         if (pValue is System.DateTime)
            return ((double)((DateTime)pValue).Ticks);

         return base.ConvertNativeToDouble(pValue);
      }
      /// <summary>
      /// Overridden to provide the label "Day".
      /// </summary>
      /// <returns></returns>
      public override string GetDifferenceUnitsLabel()
      {
         return "Day";
      }
      /// <summary>
      /// Add JavaScript
      /// </summary>
      /// <param name="pPage"></param>
      public override void DefineJavaScript(DESPage pPage)
      {
         base.DefineJavaScript(pPage);
         // The calendar needs its own script files besides the base scripts.
         pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.CalendarCmds);
         pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.MoreTypeConverters);
      }
   }
}
