using System;
using System.Web;
using System.Globalization;
using System.Web.UI;
using GarlaNia.DES;


namespace GarlaNia.DES
{
   /// <summary>
   /// Class for converting DurationTextBox into usable parts for the JavaScripting code that
   /// makes up the Validators.
   /// </summary>
   public class DurationTextBoxDESTypeConverter : BaseTimeTextBoxesDESTypeConverter
   {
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
      /// the base implementation which returns false. Besure to override SupportsThirdParty, too.
      /// </summary>
      /// <param name="pControl">the control</param>
      /// <returns></returns>
      /// <remarks>
      /// <para>Use pControl.GetType().FullName to get the name of this control.</para>
      /// </remarks>
      public override bool TestThirdPartyControl(Control pControl)
      {
         return pControl is DurationTextBox;
      }


      /// <summary>
      /// overridden tocover the formats the JS needs.
      /// </summary>
      /// <param name="pCondition"></param>
      /// <param name="pScriptBuilder"></param>
      public override void AddCultureProperties(BaseCondition pCondition, ScriptBuilder pScriptBuilder)
      {
         base.AddCultureProperties(pCondition, pScriptBuilder);
         GarlaNia.DES.ClientSideCultureInfo lClient = pCondition.DESPage.MoreCultureInfo;
         // The client is sent duration patterns rather than time-of-day patterns.
         lClient.Include(ClientSideCultureInfo.Feature.ShortDuration);
         lClient.Include(ClientSideCultureInfo.Feature.LongDuration);
      }


      protected override GarlaNia.DES.TimePickerTimeFormat GetTimePickerTimeFormat()
      {
         return GarlaNia.DES.TimePickerTimeFormat.Duration;
      }

      protected override bool IsMilitaryTime()
      {
         // Durations never use AM/PM, so "12" always stays 12 hours in the fuzzy parser.
         return true;
      }

      /// <summary>
      /// Test to see if the pText is decimal, and if so, use that math. Otherwise, we use the
      /// culture's time separators.
      /// </summary>
      /// <param name="pText"></param>
      /// <param name="pCultureInfo"></param>
      /// <returns></returns>
      public override TimeSpan StringToTimeSpan(string pText, CultureInfo pCultureInfo)
      {
         // Decimal input is read as hours. Example: "1.5" is 1:30.
         if (pText.IndexOf(".") > -1 &&
            this.DecimalMode == BaseTimeTextBox.TimeDecimalMode.Decimal &&
            pCultureInfo.DateTimeFormat.TimeSeparator[0] != '.')
            return TimeSpan.FromHours(Convert.ToDouble(pText, CultureInfo.InvariantCulture));
         else
            return Globals.ConvertStringToDuration(pText, pCultureInfo);
      }

      /// <summary>
      /// Convert the TimeSpan value to a formatted string. 
      /// </summary>
      /// <param name="pTimeSpan"></param>
      /// <param name="pCultureInfo"></param>
      /// <returns></returns>
      public override string TimeSpanToString(TimeSpan pTimeSpan, System.Globalization.CultureInfo pCultureInfo)
      {
         System.String lFormat = "";
         bool lShowSeconds = this.ShowSeconds == BaseTimeTextBox.ShowSecondsMode.Yes ||
                             (this.ShowSeconds == BaseTimeTextBox.ShowSecondsMode.NonZero && pTimeSpan.Seconds != 0);
         if (lShowSeconds)
            lFormat = GetLongTimePattern(true, pCultureInfo);
         else
            lFormat = GetShortTimePattern(true, pCultureInfo);

         string lcSep = pCultureInfo.DateTimeFormat.TimeSeparator[0].ToString();

         // Days are folded into hours, so a duration is never limited to one day. Example: 1 day 3
         // hours gives "27".
         int lHours = (24 * pTimeSpan.Days) + pTimeSpan.Hours;
         string lResult = lHours.ToString() + lcSep;
         // A leading zero is added only for two-digit patterns, and only for single-digit hours.
         if (lHours < 10 && lFormat.IndexOf("hh") > -1)
            lResult = "0" + lResult;

         if (pTimeSpan.Minutes < 10 && lFormat.IndexOf("mm") > -1)
            lResult = lResult + "0" + pTimeSpan.Minutes.ToString();
         else
            lResult = lResult + pTimeSpan.Minutes.ToString();

         if (lShowSeconds)
         {
            if (pTimeSpan.Seconds < 10 && lFormat.IndexOf("ss") > -1)
               lResult = lResult + lcSep + "0" + pTimeSpan.Seconds.ToString();
            else if (lFormat.IndexOf("s") > -1)
               lResult = lResult + lcSep + pTimeSpan.Seconds.ToString();
         }
         return lResult;
      }


      /// <summary>
      /// Supplies an hours and minutes pattern, using "hh" when the culture's short time pattern
      /// has two digit hours, and the culture's time separator.
      /// </summary>
      /// <param name="pCultureInfo"></param>
      /// <returns></returns>
      protected override string GetShortTimePattern(bool pAlwaysLC, CultureInfo pCultureInfo)
      {
         string lPattern = "";
         // Only the number of hour digits is taken from the culture; the rest is fixed.
         if (pCultureInfo.DateTimeFormat.ShortTimePattern.ToLower().IndexOf("hh") > -1)
            lPattern = "hh:mm";
         else
            lPattern = "h:mm";
         return lPattern.Replace(":", pCultureInfo.DateTimeFormat.TimeSeparator[0].ToString());
      }

      /// <summary>
      /// Supplies an hours, minutes and seconds pattern, using "hh" when the culture's long time pattern
      /// has two digit hours, and the culture's time separator.
      /// </summary>
      /// <param name="pCultureInfo"></param>
      /// <returns></returns>
      protected override string GetLongTimePattern(bool pAlwaysLC, CultureInfo pCultureInfo)
      {
         string lPattern = "";
         if (pCultureInfo.DateTimeFormat.LongTimePattern.ToLower().IndexOf("hh") > -1)
            lPattern = "hh:mm:ss";
         else
            lPattern = "h:mm:ss";
         return lPattern.Replace(":", pCultureInfo.DateTimeFormat.TimeSeparator[0].ToString());
      }

      /// <summary>
      /// Calculates the max length of a time DateTime. 
      /// </summary>
      /// <returns></returns>
      public override int GetMaxLength()
      {
         int lLength = 0;
         // Seconds add a separator and two digits.
         if (this.ShowSeconds != BaseTimeTextBox.ShowSecondsMode.No)
            lLength = 3;
         // Minutes add a separator and two digits.
         lLength += 3;
         // With no maximum, three hour digits are allowed; otherwise as many digits as the
         // maximum's whole hours. Example: 150 hours allows 3.
         if (((BaseTimeTextBox)fTextBox).MaxTime == TimeSpan.MinValue)
            lLength += 3;
         else
         {
            lLength += ((int)((BaseTimeTextBox)fTextBox).MaxTime.TotalHours).ToString().Length;
         }
         return lLength;
      }
      /// <summary>
      /// Create a text describing the time format.
      /// </summary>
      /// <returns></returns>
      public override string DescribeFormat()
      {
         CultureInfo lCultureInfo;
         lCultureInfo = Globals.Page.CultureInfo;
         string lPattern = "";
         if (ShowSeconds == BaseTimeTextBox.ShowSecondsMode.No)
            lPattern = GetShortTimePattern(true, lCultureInfo);
         else
            lPattern = GetLongTimePattern(true, lCultureInfo);

         return lPattern;
      }

      /// <summary>
      ///  Overridden to copy over format
      /// </summary>
      /// <param name="pSource"></param>
      public override void CopyFrom(DESTypeConverter pSource)
      {
         base.CopyFrom(pSource);
         DurationTextBoxDESTypeConverter lSource = (DurationTextBoxDESTypeConverter)pSource;
         // No new properties

      }
   }
}
