using System;
using System.ComponentModel;
using System.Web;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using GarlaNia.DES;


namespace GarlaNia.DES
{
   /// <summary>
   /// Converter for TimeOfDayTextBox; values are a time within one day, and TimeFormat selects a
   /// 12-hour, 24-hour or culture-based clock.
   /// </summary>
   public class TimeOfDayTextBoxDESTypeConverter : BaseTimeTextBoxesDESTypeConverter
   {
      protected TimeFormat fTimeFormat;
      /// <summary>
      /// Determines how the time is displayed and validated. 
      /// </summary>
      [Bindable(false)]
      [Category("Behavior")]
      [Description("Determines how the time is displayed and validated.")]
      [DefaultValue(TimeFormat.Auto)]
      [NotifyParentProperty(true)]
      virtual public TimeFormat TimeFormat
      {
         get
         {
            return fTimeFormat;
         }
         set
         {
            fTimeFormat = value;
         }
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
      /// <param name="pControl">the control to test for</param>
      /// <returns></returns>
      /// <remarks>
      /// <para>Use pControl.GetType().FullName to get the name of this control.</para>
      /// </remarks>
      public override bool TestThirdPartyControl(Control pControl)
      {
         return pControl is TimeOfDayTextBox;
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
         // Both patterns are sent because the client chooses long or short depending on whether
         // seconds are shown.
         lClient.Include(ClientSideCultureInfo.Feature.ShortTime);
         lClient.Include(ClientSideCultureInfo.Feature.LongTime);
      }

      protected override GarlaNia.DES.TimePickerTimeFormat GetTimePickerTimeFormat()
      {
         switch (this.TimeFormat)
         {
            case global::GarlaNia.DES.TimeFormat.Hr12:
               return GarlaNia.DES.TimePickerTimeFormat.Hr12;
            case global::GarlaNia.DES.TimeFormat.Hr24:
               return GarlaNia.DES.TimePickerTimeFormat.Hr24;
            default:
               // Auto and any unknown value let the client follow the culture's clock.
               return GarlaNia.DES.TimePickerTimeFormat.AutoTimeOfDay;
         }
      }


      protected override bool IsMilitaryTime()
      {
         switch (this.TimeFormat)
         {
            case global::GarlaNia.DES.TimeFormat.Auto:
               // In Auto mode an uppercase "H" in the culture's long time pattern means a 24-hour
               // clock.
               return Globals.Page.CultureInfo.DateTimeFormat.LongTimePattern.IndexOf("H") > -1;
            case global::GarlaNia.DES.TimeFormat.Hr12:
               return false;
            case global::GarlaNia.DES.TimeFormat.Hr24:
               return true;
            default:
               // Unknown values fall back to a 24-hour clock.
               return true;
         }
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
         // Decimal input is read as hours. Example: "9.25" is 9:15.
         if (pText.IndexOf(".") > -1 &&
            this.DecimalMode == BaseTimeTextBox.TimeDecimalMode.Decimal &&
            pCultureInfo.DateTimeFormat.TimeSeparator[0] != '.')
            return TimeSpan.FromHours(Convert.ToDouble(pText, CultureInfo.InvariantCulture));
         else
            return Convert.ToDateTime(pText, pCultureInfo.DateTimeFormat).TimeOfDay;
      }

      /// <summary>
      /// Convert the TimeSpan value to a formatted string. 
      /// </summary>
      /// <param name="pTimeSpan"></param>
      /// <param name="pCultureInfo"></param>
      /// <returns></returns>
      public override string TimeSpanToString(TimeSpan pTimeSpan, System.Globalization.CultureInfo pCultureInfo)
      {
         System.DateTime lDateTime = Globals.ConvertTimeSpanToDateTime(pTimeSpan);
         // NonZero shows seconds only when they are not zero, so 9:30:00 is written without
         // seconds.
         if (this.ShowSeconds == BaseTimeTextBox.ShowSecondsMode.Yes ||
            (this.ShowSeconds == BaseTimeTextBox.ShowSecondsMode.NonZero && pTimeSpan.Seconds != 0))
            return lDateTime.ToString(GetLongTimePattern(false, pCultureInfo), pCultureInfo);
         else
            return lDateTime.ToString(GetShortTimePattern(false, pCultureInfo), pCultureInfo);

      }


      /// <summary>
      /// Supplies the short time pattern but alters it to include "h" or "H" depending on
      /// the user's choice. We can safely place the AM/PM place holders
      /// </summary>
      /// <param name="pCultureInfo"></param>
      /// <returns></returns>
      protected override string GetShortTimePattern(bool pAlwaysLC, CultureInfo pCultureInfo)
      {
         string str = pCultureInfo.DateTimeFormat.ShortTimePattern;
         if (pAlwaysLC)
            str = str.Replace("H", "h");

         switch (this.TimeFormat)
         {
            case TimeFormat.Hr12:
               // An AM/PM marker is added if the pattern lacks one, and hours are switched to
               // 12-hour form.
               if (str.IndexOf("t") == -1)
                  str = str + " tt";
               str = str.Replace("H", "h");

               break;
            case TimeFormat.Hr24:
               // Removing "t" also removes the "tt" marker; Trim drops the space left behind.
               if (str.IndexOf("t") > -1)
                  str = str.Replace("t", "").Trim();
               // When pAlwaysLC is set, hours are left lowercase for describing the format.
               if (!pAlwaysLC)
                  str = str.Replace("h", "H");
               break;
            case TimeFormat.Auto:
               break;
         }
         return str;

      }

      /// <summary>
      /// Supplies the Long time pattern but alters it to include "h" or "H" depending on
      /// the user's choice. We can safely place the AM/PM place holders.
      /// </summary>
      /// <param name="pCultureInfo"></param>
      /// <returns></returns>
      protected override string GetLongTimePattern(bool pAlwaysLC, CultureInfo pCultureInfo)
      {
         string str = pCultureInfo.DateTimeFormat.LongTimePattern;
         if (pAlwaysLC)
            str = str.Replace("H", "h");
         switch (this.TimeFormat)
         {
            case TimeFormat.Hr12:
               if (str.IndexOf("t") == -1)
                  str = str + " tt";
               str = str.Replace("H", "h");
               break;
            case TimeFormat.Hr24:
               if (str.IndexOf("t") > -1)
                  str = str.Replace("t", "").Trim();
               if (!pAlwaysLC)
                  str = str.Replace("h", "H");
               break;
            case TimeFormat.Auto:
               break;
         }
         return str;
      }

      /// <summary>
      /// Overrides the base to use the parent BaseTimeTextBoxesDESTypeConverter help with the 
      /// conversion. Once a TimeSpan is given reverify that it doesn't exceed 24 hours since
      /// this class is suppose to represents a time of day not duration. And it will throw
      /// an DESException error if it does.
      /// </summary>
      /// <param name="pTimeStr"></param>
      /// <returns></returns>
      public override TimeSpan ConvertWithFuzzyLogic(string pTimeStr)
      {
         TimeSpan lTimeSpan = base.ConvertWithFuzzyLogic(pTimeStr);
         // The base allows 24 hours or more; a time of day must be under a full day.
         if (lTimeSpan.Days > 0)
            throw new global::GarlaNia.DES.DESException("Cannot provide a value greater than 24 hours.");
         return lTimeSpan;
      }
      /// <summary>
      /// Calculates the max length of a time DateTime. 
      /// </summary>
      /// <returns></returns>
      public override int GetMaxLength()
      {
         CultureInfo lCultureInfo;

         lCultureInfo = Globals.Page.CultureInfo;
         string lPattern = GetShortTimePattern(false, lCultureInfo);
         int lLength = 0;

         // Without seconds the short pattern sets the length, otherwise the long one.
         if (this.ShowSeconds == BaseTimeTextBox.ShowSecondsMode.No)
            lLength = lPattern.Length;
         else
         {
            string lPatternLong = GetLongTimePattern(false, lCultureInfo);
            lLength = lPatternLong.Length;
            if (lPatternLong.IndexOf("ss") == -1)
               lLength += 1;  // in case they provide SS or s
         }
         // One is added for each field written with a single letter, because the user may type two
         // digits there.
         if (lPattern.IndexOf("HH") == -1 && lPattern.IndexOf("hh") == -1)
            lLength += 1; // in case they provide H or h
         if (lPattern.IndexOf("mm") == -1)
            lLength += 1;  // in case they provide m
         if (lPattern.IndexOf("tt") == -1)
            lLength += 1;  // in case they provide t 
         int lLongestDesignator = Math.Max(lCultureInfo.DateTimeFormat.AMDesignator.Length,
            lCultureInfo.DateTimeFormat.PMDesignator.Length);
         // Pattern "tt" allows two characters, so longer designators add the difference.
         if (lLongestDesignator > 2)
            lLength += lLongestDesignator - 2;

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

         System.Globalization.DateTimeFormatInfo lDateInfo = lCultureInfo.DateTimeFormat;
         string lString = lPattern;
         // The AM designator shows what the marker looks like; a single "t" shows only its first
         // letter.
         if (lString.IndexOf("tt") > -1)
            lString = lString.Replace("tt", lDateInfo.AMDesignator);
         else if (lString.IndexOf("t") > -1)
            if (lDateInfo.AMDesignator.Length > 0)
               lString = lString.Replace("t", lDateInfo.AMDesignator[0].ToString());
            else
               lString = lString.Replace("t", "");
         return lString;
      }

      /// <summary>
      ///  Overridden to copy over format
      /// </summary>
      /// <param name="pSource"></param>
      public override void CopyFrom(DESTypeConverter pSource)
      {
         base.CopyFrom(pSource);
         TimeOfDayTextBoxDESTypeConverter lSource = (TimeOfDayTextBoxDESTypeConverter)pSource;
         this.TimeFormat = lSource.TimeFormat;

      }

   }
}
