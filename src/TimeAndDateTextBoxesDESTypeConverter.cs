using System;
using System.ComponentModel;
using System.Web;
using System.Globalization;
using System.Web.UI;
using GarlaNia.DES;

namespace GarlaNia.DES
{
   /// <summary>
   /// A DESTypeConverter that converts the DateTextBox and TimeOfDayTextBox controls into usable parts for the 
   /// JavaScripting code that makes up the Validators.
   /// </summary>
   public class TimeAndDateTextBoxesDESTypeConverter : DESTypeConverter
   {

      /// <summary>
      /// Protected variable for the ShowSeconds property.
      /// </summary>
      protected BaseTimeTextBox.ShowSecondsMode fShowSeconds = BaseTimeTextBox.ShowSecondsMode.NonZero;
      /// <summary>
      /// Default constructor
      /// </summary>
      public TimeAndDateTextBoxesDESTypeConverter()
         : base()
      {
         fName = "DateTime";
         Init();
      }
      /// <summary>
      /// Shared initialization for the constructor.
      /// </summary>
      protected void Init()
      {
         DataType = typeof(DateTime);
         CSConvertFromFunction = "DES_DnTMTBConv";
         CSConvertFieldToValueFunction = "DES_DnTMTBConvVal";
         // One unit is a day: milliseconds for the client and ticks on the server.
         CSOneMultiplier = 86400000;
         this.OneMultiplier = TimeSpan.TicksPerDay;
      }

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
      /// Converts a datetime in the form of a culture specific string to a datetime in ticks.
      /// It replaces the "~" which the JavaScript uses in place of the space.
      /// </summary>
      /// <param name="pValue"></param>
      /// <returns></returns>

      public override object ConvertFrom(object pValue)
      {
         try
         {
            // we need to replace the custom space the JavaScript uses to separate the Date and Time
            string lValue = pValue.ToString().Replace("~", " ");

            DateTimeFormatInfo lDateFormat = Globals.Page.CultureInfo.DateTimeFormat;

            // The result is ticks, not a DateTime, matching the Int64 form ConvertTo accepts.
            return Convert.ToDateTime(lValue, lDateFormat).Ticks;

         }
         catch (System.Exception ex)
         {
            return null;
         }

      }
      /// <summary>
      /// Converts a datetime (in Tick) to a culture specific string based upon ShowSeconds. Adds the 
      /// custom separator the JavaScript uses: the tilda
      /// </summary>
      /// <param name="pValue"></param>
      /// <returns></returns>

      public override string ConvertTo(object pValue)
      {
         DateTimeFormatInfo lDateFormat = Globals.Page.CultureInfo.DateTimeFormat;
         DateTime lDateTime;
         if (pValue is Int64)
            lDateTime = new DateTime((long)pValue);
         else if (pValue is DateTime)
            lDateTime = (DateTime)pValue;
         else
            throw new System.ArgumentException("Only pass an Int64 containing a datetime in ticks or an actual DateTime object.");

         if (this.ShowSeconds == BaseTimeTextBox.ShowSecondsMode.Yes ||
            (this.ShowSeconds == BaseTimeTextBox.ShowSecondsMode.NonZero && lDateTime.Second != 0))
            return lDateTime.ToString(lDateFormat.ShortDatePattern + "~" + lDateFormat.LongTimePattern);
         else
            return lDateTime.ToString(lDateFormat.ShortDatePattern + "~" + lDateFormat.ShortTimePattern);
      }
      /// <summary>
      /// if the value being passed is a DateTime or ticks, it can convert the value to a localized string,
      /// otherwise it returns false. 
      /// </summary>
      /// <param name="pValue"></param>
      /// <returns></returns>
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
         // Only the time control is tested; its date part comes from the linked DateTextBox.
         return pControl is TimeOfDayTextBox;
      }

      /// <summary>
      /// Gets the value of the control. This class validates the TimeOfDayTextBox together with
      /// its DateTextBox.
      /// </summary>
      /// <param name="pControl"></param>
      /// <param name="pTrimString"></param>
      /// <returns></returns>
      public override object GetControlValue(Control pControl, bool pTrimString)
      {
         TimeOfDayTextBox lControl = (TimeOfDayTextBox)pControl;

         DateTextBox lDate = lControl.DateTextBoxControl;
         if (lDate == null)
            throw new global::GarlaNia.DES.DESException(lControl.GetName() + "DateTextBoxControlID is not assigned or the control cannot be located on the webform.");
         // Both blank throws; only one blank gives null, so a half-filled pair does not convert.
         if (lControl.IsEmpty && lDate.IsEmpty)
            throw new DESException("Value is blank. Cannot convert.");
         else if (lControl.IsEmpty || lDate.IsEmpty)
            return null;
         else if (lControl.IsValid && lDate.IsValid)
            return lControl.DateTimeValue.Ticks;
         else
            return null;
      }

      /// <summary>
      /// Name of the JS client function for setting the hookups.
      /// </summary>
      /// <param name="pControl"></param>
      /// <returns></returns>
      public override string GetControlHookupMethod(Control pControl)
      {
         return "DES_DnTMTBHU";
      }

      /// <summary>
      /// No extra information transferred from a Datetime based control.
      /// </summary>
      /// <param name="pAction"></param>
      public override void TransferPropertiesFromControl(Control pControl, BaseValidatorAction pAction, int pControlCount)
      {
         // nothing specific
      }
      /// <summary>
      /// Overridden to provide the label "Day".
      /// </summary>
      /// <returns></returns>
      public override string GetDifferenceUnitsLabel()
      {
         return "Day";
      }

   }
}
