/*
 * Configures one segment of a MultiSegmentDataEntry whose entry control is an IntegerTextBox.
 * CreateDataEntryControl supplies that box, and the base class keeps it in fTextBox when the
 * segment is attached. InitDataEntryControl and PrepareDataEntryControl then copy this segment's
 * negative-number, lead-zero and spinner settings onto it. GetCharsetExp replaces the inherited
 * pattern, which is built from the letter, digit and other-character flags, with a fixed digits
 * pattern. The base IsValid check and the client-side "RE" script value both use that pattern, so
 * the four inherited character properties are hidden and have no effect on validation here.
 */
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Drawing.Design;
using System.Web.UI;
using System;

namespace GarlaNia.DES
{
  public class IntegerTextSegment : BaseTextSegment
  {
    protected bool fAllowNegatives;
    protected int fFillLeadZeros;
    /// <summary>
    /// Starts at 1.0 to match the DefaultValue attribute; the IncrementValue setter only accepts
    /// positive values, so this field stays above zero.
    /// </summary>
    protected double fIncrementValue = 1.0;
    protected bool fShowSpinner;
    /// <summary>
    /// These strings are passed unchanged to the textbox's MinValue and MaxValue in
    /// PrepareDataEntryControl; this class never parses them.
    /// </summary>
    protected string fSpinnerMinValue = "";
    protected string fSpinnerMaxValue = "";

    public IntegerTextSegment()
      : base()
    {
    }
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IntegerTextBox TextBox
    {
      // The cast holds because CreateDataEntryControl returns an IntegerTextBox; before
      // AttachToParent runs, fTextBox is unassigned and this returns null.
      get { return (IntegerTextBox)fTextBox; }
    }

    /// <summary>
    /// Not used in this segment.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override bool LettersUppercase
    {
      // These overrides only pass through to the base; GetCharsetExp in this class ignores the
      // flags, so values set here do not change the validation pattern.
      get { return base.LettersUppercase; }
      set { base.LettersUppercase = value; }
    }

    /// <summary>
    /// Not used in this segment.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override bool LettersLowercase
    {
      get { return base.LettersLowercase; }
      set { base.LettersLowercase = value; }
    }

    /// <summary>
    /// Not used in this segment.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override bool Digits
    {
      get { return base.Digits; }
      set { base.Digits = value; }
    }

    /// <summary>
    /// Not used in this segment.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override string OtherCharacters
    {
      get { return base.OtherCharacters; }
      set { base.OtherCharacters = value; }
    }
    /// <summary>
    /// Determines if negative numbers are permitted.
    /// </summary>
    [Category("Behavior")]
    [DefaultValue(false)]
    [Description("Negative numbers are permitted when true.")]
    public virtual bool AllowNegatives
    {
      get { return fAllowNegatives; }
      set { fAllowNegatives = value; }
    }

    /// <summary>
    /// Fill the entered integer with lead zeros. That number represents the number of digits
    /// after the lead zeros are filled. When 0, it is not used.
    /// </summary>
    [Description("Fills the integer with lead zeros to the number of digits represented by this value. When 0, it is not use.")]
    [Category("Behavior")]
    [DefaultValue(0)]
    public virtual int FillLeadZeros
    {
      get { return fFillLeadZeros; }
      set { fFillLeadZeros = value; }
    }




    /// <summary>
    /// Determines if spinner buttons, that increment and decrement the number, are shown.
    /// </summary>
    [Description("Determines if spinner buttons that increment and decrement the number are shown.")]
    [DefaultValue(false)]
    [Category("Spinner")]
    public virtual bool ShowSpinner
    {
      get { return fShowSpinner; }
      set { fShowSpinner = value; }
    }


    /// <obsolete />
    [Obsolete("Property is obsolete. Use GarlaNia.DES.Globals.Page.SpinnerManager.IncrementButtonURL.")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DefaultValue("")]
    public virtual string IncrementButtonURL
    {
      // The getter always returns an empty string and the setter discards its value.
      get { return ""; }
      set { }
    }

    /// <obsolete />
    [Obsolete("Property is obsolete. Use GarlaNia.DES.Globals.Page.SpinnerManager.DecrementButtonURL.")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DefaultValue("")]
    public virtual string DecrementButtonURL
    {

      get { return ""; }
      set { }
    }
    /// <summary>
    /// The amount to increase or decrease the value by on the Spinner
    /// </summary>

    [Description("The amount to increase or decrease the textbox by when using the Spinner buttons.")]
    [DefaultValue(1.0)]
    [Category("Spinner")]
    public virtual double IncrementValue
    {
      get { return fIncrementValue; }
      set
      {
        // Zero and negatives throw and leave the previous value in place; for example 0.5 is
        // stored, while 0 or -1 raises ArgumentException.
        if (value > 0) {
          fIncrementValue = value;
        }
        else {
          throw new ArgumentException("Cannot assign to 0 or a negative number.");
        }
      }
    }

    /// <obsolete />
    [Obsolete("Property is obsolete. Use GarlaNia.DES.Globals.Page.SpinnerManager.AutoRepeatSpeed1.")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DefaultValue(0)]
    public virtual int AutoRepeatSpeed1
    {
      // The getter always returns 0 and the setter discards its value.
      get { return 0; }
      set { }
    }

    /// <obsolete />
    [Obsolete("Property is obsolete. Use GarlaNia.DES.Globals.Page.SpinnerManager.AutoRepeatSpeed2.")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DefaultValue(0)]
    public virtual int AutoRepeatSpeed2
    {
      get { return 0; }
      set { }
    }

    [Description("Establishes a minimum value for the spinner and up/down arrow keys. Leave blank when not used. Otherwise enter an integer or decimal value.")]
    [DefaultValue("")]
    [Category("Spinner")]
    public virtual string SpinnerMinValue
    {
      get { return fSpinnerMinValue; }
      set { fSpinnerMinValue = value; }
    }

    [Description("Establishes a maximum value for the spinner and up/down arrow keys. Leave blank when not used. Otherwise enter an integer or decimal value.")]
    [DefaultValue("")]
    [Category("Spinner")]
    public virtual string SpinnerMaxValue
    {
      get { return fSpinnerMaxValue; }
      set { fSpinnerMaxValue = value; }
    }

    public override WebControl CreateDataEntryControl()
    {
      return new IntegerTextBox();
    }
    public override void InitDataEntryControl()
    {
      // The base call runs first so the IntegerTextBox already exists and is held in fTextBox
      // before its properties are set.
      base.InitDataEntryControl();
      IntegerTextBox objTextBox = (IntegerTextBox)fTextBox;
      // These are configured in order to render the container.
      objTextBox.AllowNegatives = AllowNegatives;
      objTextBox.FillLeadZeros = FillLeadZeros;
      objTextBox.ShowThousandsSeparator = false; // not applicable
    }

    protected override void PrepareDataEntryControl(bool pInDesignMode)
    {
      base.PrepareDataEntryControl(pInDesignMode);
      IntegerTextBox objTextBox = (IntegerTextBox)fTextBox;
      // Repeats the values from InitDataEntryControl so that changes made to this segment after
      // initialization still reach the textbox before rendering.
      objTextBox.AllowNegatives = AllowNegatives;
      objTextBox.FillLeadZeros = FillLeadZeros;
      objTextBox.ShowThousandsSeparator = false; // not applicable
      objTextBox.ShowSpinner = ShowSpinner;
      objTextBox.IncrementValue = IncrementValue;
      objTextBox.MaxValue = SpinnerMaxValue;
      objTextBox.MinValue = SpinnerMinValue;
      objTextBox.ContainerMode = ContainerMode.None; // container built by this class

      if (pInDesignMode) {
        // Uses the TextBox property's cast, which assumes the segment has already been attached to
        // its parent.
        this.TextBox.RenderAtDesignTime();
      }
    }

    protected override string GetCharsetExp()
    {

      // The pattern checks only which characters appear, not their order or count: with negatives
      // allowed, "-12" matches, while "1a" never matches. The base IsValid applies it only to
      // non-empty text.
      if (AllowNegatives) {
        return @"^[1234567890\-]+$";
      }
      else {
        return @"^[1234567890]+$";
      }

    }

    internal protected override bool UsesTableContainer()
    {
      // Delegates to the IntegerTextBox, so the answer follows that box's own settings, such as
      // ShowSpinner, as they were copied in PrepareDataEntryControl.
      return ((IntegerTextBox)fTextBox).UsesTableContainer();
    }
  }
}
