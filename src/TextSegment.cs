/*
 * Uses a FilteredTextBox as the segment's entry control. Outside design mode, it copies the
 * segment's letter, digit and other-character settings onto that box, so typing is filtered by the
 * same character set that BaseTextSegment's pattern checks.
 */
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Drawing.Design;
using System.Web.UI;

namespace GarlaNia.DES
{
  public class TextSegment : BaseTextSegment
  {
    public TextSegment()
      : base()
    {
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public FilteredTextBox TextBox
    {
      get { return (FilteredTextBox)fTextBox; }
    }

    public override WebControl CreateDataEntryControl()
    {
      return new FilteredTextBox();
    }

    protected override void PrepareDataEntryControl(bool pInDesignMode)
    {
      base.PrepareDataEntryControl(pInDesignMode);
      if (! pInDesignMode) {
        // The cast holds because CreateDataEntryControl returns a FilteredTextBox.
        FilteredTextBox objTextBox = (FilteredTextBox)fTextBox;
        objTextBox.LettersLowercase = fLettersLowercase;
        objTextBox.LettersUppercase = fLettersUppercase;
        objTextBox.Digits = fDigits;
        objTextBox.OtherCharacters = fOtherCharacters;
        objTextBox.Enter = true;
      }
    }
  }
}
