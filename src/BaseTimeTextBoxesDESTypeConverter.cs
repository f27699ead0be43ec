using System;
using System.ComponentModel;
using System.Web;
using System.Globalization;
using System.Text;
using System.Web.UI;
using System.ComponentModel.Design;

namespace GarlaNia.DES
{
   /// <summary>
   /// A base class for converting TimeSpan to and from string. 
   /// </summary>
   /// <remarks>
   /// <para>Two subclasses exist that use this base class. One for the TimeOfDayTextBox and one for the DurationTextBox control.</para>
   /// </remarks>
   public abstract class BaseTimeTextBoxesDESTypeConverter : BaseDateAndTimeTextBoxesDESTypeConverter
   {
      /// <summary>
      /// Each instance of this control provides a RoundUpMinutes property. When
      /// it is non-zero, it tells the client side conversion process when rounding needs to
      /// occur. This variable holds the value of RoundUpMinutes in minutes.
      /// Example: User types 9:32, RoundUpMinutes is 15, then change it to 9:45.
      /// </summary>
      protected short fRoundUpMinutes;


      /// <summary>
      /// Overriden in the subclasses to tell if the 24 hour clock is used.
      /// </summary>
      /// <returns></returns>
      abstract protected bool IsMilitaryTime();
      /// <summary>
      /// Subclasses return the picker format that picks the client-side pattern index sent as "Pat"
      /// in AddReformatterProperties.
      /// </summary>
      abstract protected TimePickerTimeFormat GetTimePickerTimeFormat();
      /// <summary>
      /// Subclasses must overrided this to convert strings to TimeSpan objects.
      /// </summary>
      /// <param name="pText">user's input</param>
      /// <param name="pCultureInfo">Culture info</param>
      /// <returns></returns>
      abstract public TimeSpan StringToTimeSpan(string pText, System.Globalization.CultureInfo pCultureInfo);
      /// <summary>
      /// Subclasses must overrided this to convert TimeSpan objects to strings.
      /// </summary>
      /// <param name="pTimeSpan"></param>
      /// <param name="pCultureInfo"></param>
      /// <returns></returns>
      abstract public string TimeSpanToString(TimeSpan pTimeSpan, System.Globalization.CultureInfo pCultureInfo);

      /// <summary>
      /// When pAlwaysLC is true the returned pattern uses lowercase "h", so callers that describe
      /// the format show one hour symbol whatever the clock.
      /// </summary>
      abstract protected string GetShortTimePattern(bool pAlwaysLC, CultureInfo pCultureInfo);
      abstract protected string GetLongTimePattern(bool pAlwaysLC, CultureInfo pCultureInfo);

      /// <summary>
      /// Default constructor.
      /// </summary>
      public BaseTimeTextBoxesDESTypeConverter()
         : base()
      {
         // Init must run after the base constructor so these settings replace whatever the base
         // assigned.
         Init();
      }
      /// <summary>
      /// Constructor taking the name.
      /// </summary>
      /// <param name="pName"></param>
      public BaseTimeTextBoxesDESTypeConverter(string pName)
         : base()
      {
         Name = pName;
         Init();
      }

      /// <summary>
      /// Shared initialization for the constructors.
      /// </summary>
      protected void Init()
      {
         DataType = typeof(TimeSpan);
         // These names must match functions in the client script files; renaming either side
         // breaks browser validation.
         CSConvertFromFunction = "DES_TMTBConv";
         CSConvertToFunction = "DES_TMTBFmt";
         // One unit is an hour expressed in seconds, matching ConvertNativeToDouble, which returns
         // total seconds. Example: a difference of 2 units is 7200 seconds.
         CSOneMultiplier = 3600;
         OneMultiplier = 3600;
      }

      /// <summary>
      /// Part of GarlaNia.DES.DurationTextBox, this tells us if we should include
      /// seconds in the time format, if the user types it in.
      /// </summary>
      protected BaseTimeTextBox.ShowSecondsMode fShowSeconds = BaseTimeTextBox.ShowSecondsMode.NonZero;
      /// <summary>
      /// Protected variable for the DecimalMode property.
      /// </summary>
      protected BaseTimeTextBox.TimeDecimalMode fDecimalMode = BaseTimeTextBox.TimeDecimalMode.Decimal;
      /// <summary>
      /// Part of GarlaNia.DES.DurationTextBox, this tells us if we should include
      /// seconds in the time format, if the user types it in.
      /// </summary>
      [Description("Includes Seconds in the time value.")]
      [Category("Behavior")]
      [DefaultValue(typeof(BaseTimeTextBox.ShowSecondsMode), "NonZero")]
      [NotifyParentProperty(true)]
      public virtual BaseTimeTextBox.ShowSecondsMode ShowSeconds
      {
         get
         {
            return fShowSeconds;
         }
         set
         {
            fShowSeconds = value;
         }
      }


      /// <summary>
      /// <para>For a Third Party Control, specify the name of the control. For ASP.NET server controls, use 
      /// the base implementation which returns false. Besure to override SupportsThirdParty, too.</para>
      /// </summary>
      /// <param name="pControl">the control</param>
      /// <returns></returns>
      /// <remarks>
      /// <para>Use pControl.GetType().FullName to get the name of this control.</para>
      /// </remarks>
      public override bool TestThirdPartyControl(Control pControl)
      {
         // Any BaseTimeTextBox matches here; the subclasses narrow this to their own control type.
         return pControl is BaseTimeTextBox;
      }


      /// <summary>
      /// The number of minutes of change that cause rounding to occur.
      /// </summary>
      [Description("The number of minutes of change that cause rounding to occur.")]
      [Category("Behavior")]
      [DefaultValue(typeof(short), "0")]
      [NotifyParentProperty(true)]
      public virtual short RoundUpMinutes
      {
         set
         {
            // Zero turns rounding off; negative values are rejected so the client never gets a
            // negative interval.
            if (value >= 0)
               fRoundUpMinutes = value;
            else
               throw new System.ArgumentException("RoundUpMinutes must be greater than or equal to 0.");
         }
         get
         {
            return fRoundUpMinutes;
         }

      }

      /// <summary>
      ///  Tells how the user can enter decimal values. Defaults to <see cref="BaseTimeTextBox.TimeDecimalMode">TimeDecimalMode</see>.Decimal.
      /// </summary>
      [Description("Tells how the user can enter decimal values.")]
      [Category("Behavior")]
      [DefaultValue(typeof(BaseTimeTextBox.TimeDecimalMode), "Decimal")]
      [NotifyParentProperty(true)]
      public virtual BaseTimeTextBox.TimeDecimalMode DecimalMode
      {
         set
         {
            fDecimalMode = value;
         }
         get
         {
            return fDecimalMode;
         }

      }
      /// <summary>
      /// Implements the GetControlValue method. 
      /// </summary>
      /// <param name="pControl"></param>
      /// <param name="pTrimString"></param>
      /// <returns></returns>
      public override object GetControlValue(Control pControl, bool pTrimString)
      {
         BaseTimeTextBox lControl = (BaseTimeTextBox)pControl;
         // Blank input throws rather than returning null, so callers can tell an empty field from
         // an invalid one, which returns null.
         if (lControl.IsEmpty)
            throw new DESException("Value is blank. Cannot convert.");
         else if (lControl.IsValid)
            return lControl.TimeValue;
         else
            return null;
      }

      /// <summary>
      /// Overridden to provide minimum and maximum values. Only changed if RangeAction does not
      /// have their own value and the Control is in auto detect mode. 
      /// </summary>
      /// <param name="pAction"></param>
      public override void TransferPropertiesFromControl(Control pControl, BaseValidatorAction pAction, int pControlCount)
      {
         BaseTimeTextBox lControl = (BaseTimeTextBox)pControl;
         // TimeSpan.MinValue on the control means "no limit", so only a real limit is copied, and
         // only when the condition has no value of its own.
         if (pAction.Condition is BaseRangeCondition)
         {
            BaseRangeCondition lCondition = (BaseRangeCondition)pAction.Condition;
            if (lCondition.Minimum.Length == 0 && lControl.MinTime != System.TimeSpan.MinValue)
               lCondition.Minimum = this.ConvertTo(lControl.MinTime);
            if (lCondition.Maximum.Length == 0 && lControl.MaxTime != System.TimeSpan.MinValue)
               lCondition.Maximum = this.ConvertTo(lControl.MaxTime);
         }
         else if (lControl.DataTypeCheckReportsRangeErrors && pAction.Condition is BaseDataTypeCheckCondition)
         {
            BaseDataTypeCheckCondition lCondition = (BaseDataTypeCheckCondition)pAction.Condition;
            if (lCondition.Minimum.Length == 0 && lControl.MinTime != System.TimeSpan.MinValue)
               lCondition.MinimumAsNative = lControl.MinTime;
            if (lCondition.Maximum.Length == 0 && lControl.MaxTime != System.TimeSpan.MinValue)
               lCondition.MaximumAsNative = lControl.MaxTime;
         }
      }

      /// <summary>
      ///  Override to ensure the common date and time script file is registered.
      /// </summary>
      /// <param name="pPage"></param>
      public override void DefineJavaScript(DESPage pPage)
      {
         base.DefineJavaScript(pPage);
         // The base scripts are registered first; the time converters also need the shared date
         // and time script file.
         pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.DateTimeCommon);
      }

      /// <summary>
      /// Supply the properties for the decimal mode and rounding
      /// </summary>
      /// <param name="pCondition"></param>
      /// <param name="pScriptBuilder"></param>
      public override void AddCultureProperties(BaseCondition pCondition, ScriptBuilder pScriptBuilder)
      {
         base.AddCultureProperties(pCondition, pScriptBuilder);
         //values come from GarlaNia.DES.TimeDecimalMode enumeration... it matches what the client side needs
         pScriptBuilder.RegisterValue("DecMd", Convert.ToInt32(fDecimalMode));
         // The client works in seconds. Example: RoundUpMinutes of 15 is sent as 900.
         pScriptBuilder.RegisterValue("RdUp", RoundUpMinutes * 60);  // we must convert to seconds
      }
      /// <summary>
      /// Supply the properties for ShowSeconds and PatternID
      /// </summary>
      /// <param name="pCondition"></param>
      /// <param name="pScriptBuilder"></param>
      /// <remarks>
      /// <para>PatternID provides an index number that the JavaScript uses to understand
      /// what to include in the format: use of hours, minutes, seconds, and 12/24 hr clock</para>
      /// </remarks>
      public override void AddReformatterProperties(BaseCondition pCondition, ScriptBuilder pScriptBuilder)
      {
         base.AddReformatterProperties(pCondition, pScriptBuilder);

         // The ShowSeconds enum is sent as its integer value, so its order must stay stable.
         pScriptBuilder.RegisterValue("SSec", Convert.ToInt32(ShowSeconds));

         pScriptBuilder.RegisterValue("Pat",
            ClientSideCultureInfo.GetFmtTimePatternID(GetTimePickerTimeFormat(), ShowSeconds != BaseTimeTextBox.ShowSecondsMode.No));
      }

      /// <summary>
      /// Convert a given string into a TimeSpan.
      /// </summary>
      /// <param name="pValue"></param>
      /// <returns></returns>

      public override object ConvertFrom(object pValue)
      {
         // Non-string input gives null, while a blank string gives TimeSpan.MinValue, the "no
         // value" marker used throughout.
         if (!(pValue is string))
            return null;
         string lText = ((string)pValue).Trim();
         if (lText.Length == 0)
            return TimeSpan.MinValue;

         try
         {
            if (TextBox != null)
            {
               // validator
               // First, let's see if this is a request from validation and this control supports OnServerParser
               DateTime lDateTime = ((BaseDateAndTimeTextBoxes)TextBox).OnServerParser(lText);
               if (lDateTime != DateTime.MinValue)
                  return lDateTime.TimeOfDay;
            }


            // normal parser for control and for validation.
            System.Globalization.CultureInfo lCul = Globals.Page.CultureInfo;

            // Figure out our Culture and date and time format of the page
            if (fDecimalMode == BaseTimeTextBox.TimeDecimalMode.TimeSeparator)
               lText = lText.Replace(".", lCul.DateTimeFormat.TimeSeparator[0].ToString());
            else if (fDecimalMode == BaseTimeTextBox.TimeDecimalMode.NotUsed &&
               lText.IndexOf(".") > -1)
               throw new System.ArgumentException("Time value of [" + lText + "] contains a decimal character. Decimal character is not allowed.");


            return StringToTimeSpan(lText, lCul);

         }
         catch (System.Exception ex)
         {
            // Any parse failure, including the decimal rejection above, is reported as null rather
            // than thrown.
            return null;
         }

      }

      /// <summary>
      /// Convert a TimeSpan or in some cases, a DateTime to a string. 
      /// </summary>
      /// <param name="pValue"></param>
      /// <returns></returns>
      public override string ConvertTo(object pValue)
      {
         System.Globalization.CultureInfo lCul = Globals.Page.CultureInfo;
         // NormalizeTime returns TimeSpan.MinValue for a value it cannot use, which is written as
         // an empty string.
         System.TimeSpan lTimeSpan = Globals.NormalizeTime(pValue, lCul);
         if (lTimeSpan == System.TimeSpan.MinValue)
            return string.Empty;
         try
         {
            return TimeSpanToString(lTimeSpan, lCul);
         }
         catch (System.Exception ex)
         {
            return string.Empty;
         }
      }

      /// <summary>
      /// If this converter supports the kind of value it can and can no convert it.
      /// </summary>
      /// <param name="pValue"></param>
      /// <returns></returns>
      public override bool CanConvertTo(object pValue)
      {
         if (pValue is System.DateTime)
            return true;
         if (pValue is System.TimeSpan)
            return true;
         // Integer and floating values are accepted here and handled by NormalizeTime in
         // ConvertTo.
         if (pValue is Int64 || pValue is Int32 || pValue is Int16)
            return true;
         if (pValue is decimal || pValue is double)
            return true;

         return false;
      }
      /// <summary>
      /// Converts a date and time value to total seconds.
      /// </summary>
      /// <param name="pValue"></param>
      /// <returns></returns>
      public override double ConvertNativeToDouble(object pValue)
      {
         if (pValue is System.DateTime)
         {
            System.DateTime lValue = (System.DateTime)pValue;
            TimeSpan lTimeSpan = lValue.TimeOfDay;
            // Only the time of day of a DateTime counts, so its date part never affects
            // comparisons.
            return lTimeSpan.TotalSeconds;
         }
         if (pValue is System.TimeSpan)
            return ((System.TimeSpan)pValue).TotalSeconds;

         return base.ConvertNativeToDouble(pValue);
      }

      /// <summary>
      /// Converts a string to a TimeSpan using special fuzzy logic rules. 
      /// </summary>
      /// <param name="pTimeStr"></param>
      /// <returns></returns>

      public virtual TimeSpan ConvertWithFuzzyLogic(string pTimeStr)
      {

         System.Globalization.DateTimeFormatInfo lCulInfo = Globals.Page.CultureInfo.DateTimeFormat;
         string lTimeStr = pTimeStr.Trim().ToUpper();
         // AM/PM is detected only by looking for the PM designator; text with AM, or none, is
         // treated as AM or 24-hour.
         bool lHasAMPM = lCulInfo.PMDesignator.Length > 0 && lTimeStr.IndexOf(lCulInfo.PMDesignator.ToUpper()) > -1;
         char lSep = lCulInfo.TimeSeparator[0];
         // A period cannot mean a decimal point when the culture uses it as the time separator.
         bool lAllowDecimal = fDecimalMode == BaseTimeTextBox.TimeDecimalMode.Decimal && lSep != '.';
         bool lDot = false;
         bool lSep2 = false;
         bool lDigit = false;

         // We are going to filter out any AM/PM since we've already fetched it.
         StringBuilder lClone = new StringBuilder(40);
         char lC;
         int i;
         for (i = 0; i < lTimeStr.Length; i++)
         {
            lC = lTimeStr[i];
            // Mapped before the tests below so it is counted as a separator, not a decimal point.
            if (lC == '.' && fDecimalMode == BaseTimeTextBox.TimeDecimalMode.TimeSeparator)
               lC = lSep;

            if (lC >= '0' && lC <= '9')
            {
               // append only numbers no matter where we are
               lClone.Append(lC);
               lDigit = true;
            }
            else if (lC == lSep)
            {
               // detected a separator that isn't the period or we are in TimeSeparator mode
               lClone.Append(lC);
               lSep2 = true;
            }
            else if (lC == '.')
            {
               // Outside Decimal mode a second period is not rejected here; it stays in the text
               // and fails later.
               if (fDecimalMode == BaseTimeTextBox.TimeDecimalMode.NotUsed)
                  throw new System.ArgumentException("Decimal character not allowed.");
               else if (lAllowDecimal)
               {
                  if (lDot)
                     throw new System.ArgumentException("Illegal format. There are multiple periods in " + pTimeStr +
                        ".");
               }
               lClone.Append(lC);
               lDot = true;
            }
            // otherwise the character is an AM or PM designators, spaces, etc.  So ignore it.
            // We are going to use this module on the left portion of the string in case PM or AM precedes it.
            // So, we are going to exit the loop
            else if (i > 3) // EXIT Loop, this cannot be a valid string any more.
               break;
         }

         // set the string in lTimeStr minus all AM, PM suffixes.
         // Also helps
         //   1234PM becomes 1234
         lTimeStr = lClone.ToString();

         // Input without any digit gives TimeSpan.MinValue, the "no value" marker.
         if (!lDigit) // didn't find single number
            return TimeSpan.MinValue;

         if (lAllowDecimal)
         {
            if (lDot)
            {
               // Mixing a decimal point with a separator is ambiguous, as in "9:30.5", so it is
               // rejected.
               if (lSep2)
                  throw new System.ArgumentException("Illegal format. Contains both a period and time separator in " + pTimeStr +
                     ".");
            }
         }

         int lHrs = 0, lMins = 0, lSecs = 0;
         if (lAllowDecimal && lDot)
         {
            // convert what we have so far:
            GarlaNia.DES.Globals.ConvertDecimalToHMS(System.Convert.ToDecimal(lTimeStr, CultureInfo.InvariantCulture), out lHrs, out lMins, out lSecs);
         }
         else
         {
            // auto format time separators if we are missing them.
            if (lTimeStr.Length > 2)
            {
               if (!lSep2)
               {
                  lTimeStr = AutoFillInTimeSeparators(lCulInfo, lTimeStr);
               }
            }

            // TimeSeparator only, split into array
            // Seconds could or could not have been provided
            string[] lParts = lTimeStr.Split(lSep);

            // An empty hours part is allowed and means zero. Example: ":30" is 0:30.
            if (lParts[0].Length > 0)
               lHrs = Convert.ToInt32(lParts[0]);
            else
               lHrs = 0;

            if (lParts.Length > 1)
            {
               if (lParts[1].Length > 0)
               {
                  lMins = Convert.ToInt32(lParts[1]);
                  if (lMins >= 60)
                     throw new System.ArgumentException("Illegal time. Minutes must be within 0 to 59.");
               }
               else
                  lMins = 0;
            }
            // Hours get no upper check here; values of 24 or more become days below.
            if (lParts.Length > 2 && lParts[2].Length > 0)
            {
               lSecs = Convert.ToInt32(lParts[2]);
               if (lSecs >= 60)
                  throw new System.ArgumentException("Illegal time. Seconds must be within 0 to 59.");
            }
         }

         // With PM, 1 to 11 move to 13 to 23, and 12 PM stays 12. Without PM on a 12-hour clock,
         // 12 means midnight.
         if (lHasAMPM && lHrs < 12)
            lHrs += 12;
         else if (!lHasAMPM && !IsMilitaryTime() && lHrs == 12) // special case "12" or "12:45" both in non MT mode
            lHrs = 0;

         // normalize for days and hours.
         // 24 because we are computing a timespan. 
         return new TimeSpan(Convert.ToInt32(lHrs / 24), lHrs % 24, lMins, lSecs);
      }

      /// <summary>
      /// Attempts to determine where to place time separators based on what we know about
      /// the pattern. Otherwise, it can't get these time units correct.
      ///   Rules:
      ///     If the pattern has no separators and its 4 chars, it must be HHmm
      ///     If the pattern has no separators and is 6 chars it must be HHmmss
      ///     If the pattern has no separators and is 3 chars it must be Hmm
      /// </summary>
      /// <param name="pDateTimeFormatInfo"></param>
      /// <param name="pOriginalText"></param>
      /// <returns></returns>
      public static string AutoFillInTimeSeparators(DateTimeFormatInfo pDateTimeFormatInfo, string pOriginalText)
      {
         // An odd length gives one hour digit and an even length two. Example: "930" becomes 9:30
         // and "123045" becomes 12:30:45.
         string lHours = pOriginalText.Length % 2 == 0 ? pOriginalText.Substring(0, 2) : pOriginalText.Substring(0, 1);
         // Needs at least three characters, as the caller ensures; shorter text throws here.
         string lMinutes = pOriginalText.Substring(lHours.Length, 2);
         string lSeconds = "";
         // Anything after hours and minutes becomes seconds, however many digits there are.
         int lSummedLength = pOriginalText.Length - (lHours.Length + lMinutes.Length);
         if (lSummedLength > 0)
            lSeconds = pOriginalText.Substring(lHours.Length + lMinutes.Length, lSummedLength);

         char lTimeSep = pDateTimeFormatInfo.TimeSeparator[0];

         if (lSeconds == "")
            return lHours + lTimeSep + lMinutes;
         else
            return lHours + lTimeSep + lMinutes + lTimeSep + lSeconds;
      }

      /// <summary>
      /// Overridden to provide the label "Hour".
      /// </summary>
      /// <returns></returns>
      public override string GetDifferenceUnitsLabel()
      {
         return "Hour";
      }

      /// <summary>
      /// Overridden to copy over DecimalMode, ShowSeconds and RoundUpMinutes
      /// </summary>
      /// <param name="pSource"></param>
      public override void CopyFrom(DESTypeConverter pSource)
      {
         base.CopyFrom(pSource);
         // The source must be of this type or a subclass, otherwise the cast throws.
         BaseTimeTextBoxesDESTypeConverter lSource = (BaseTimeTextBoxesDESTypeConverter)pSource;
         this.DecimalMode = lSource.DecimalMode;
         this.ShowSeconds = lSource.ShowSeconds;
         this.RoundUpMinutes = lSource.RoundUpMinutes;

      }

   }
}
