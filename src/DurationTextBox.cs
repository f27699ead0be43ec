using System;
using System.Drawing.Design;
using System.Web.UI;

namespace GarlaNia.DES {
  ///#BEGINDOC
  /// <summary>Capture the TimeSpan used to describe an interval of time.</summary>
  /// <remarks>
  /// <p>DurationTextBox works with TimeSpan to capture a time interval, ex: 0:30:15 for 30 minutes and 15 seconds. In addition, .4 is used to store 400 milleseconds. Since it stores a TimeSpan, the DateValue is irrelevant.</p>
  /// <p>It uses a format of [H]HH:MM[:SS][.sss]</p>
  /// <p>Use the RoundUpMinutes to round up the seconds to the next minute.</p>
  /// </remarks>
  ///#ENDDOC
  [ToolboxData("<{0}:DurationTextBox runat=\"server\"></{0}:DurationTextBox>")]
  [ControlValueProperty("TimeAsHours")]
  public class DurationTextBox : BaseTimeTextBox {
    public DurationTextBox() {
    }
    /// <summary>
    /// Ignores pDataTypeName; a duration always uses the duration converter, with no date linking.
    /// </summary>
    public override DESTypeConverter GetDataType(string pDataTypeName) {
      DurationTextBoxDESTypeConverter objTCD = new DurationTextBoxDESTypeConverter();

      objTCD.TextBox = this;
      objTCD.ClientParserFunctionName = this.ClientParserFunctionName;
      objTCD.DecimalMode = this.DecimalMode;

      // ShowSeconds and RoundUpMinutes are copied so the converter formats and rounds like this
      // box.
      objTCD.ShowSeconds = this.ShowSeconds;
      objTCD.RoundUpMinutes = this.RoundUpMinutes;

      return objTCD;
    }

    protected override TimePickerTimeFormat GetTimePickerFormat() {
      // Duration picker format, unlike the 12/24 hour choice of TimeOfDayTextBox.
      return TimePickerTimeFormat.Duration;
    }

  }

}
