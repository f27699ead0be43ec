/*
 * An ASP.NET server control that evaluates the items in its calculation list and rounds or
 * truncates the result. It can also write the result into a label or numeric textbox and set up a
 * client-side action so the page can recalculate in the browser. Calculate fills the shared fields
 * fValue and fIsValid once and sets fHasCalculated; Value, IsValid, ValueText and ShowValue all
 * read that cached result until Recalculate clears the flag. OnInit gives the expression its
 * owner, and OnLoad names the extra connections. OnPreRender shows the value and builds the client
 * action and callback script, and Render writes the hidden field and scripts the browser code
 * depends on.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarlaNia.DES {
  /// <summary>
  /// Performs a math operation. It consists of a sequence of calculation items in the Expression property.
  /// It uses the the text values of other controls for these operands.
  /// An operand can be a constant value, or use the text value of any control
  /// (or itself) on the form
  /// as its value.  Through them, you can perform calculations.
  /// WORKS WITH UpdatePanel/AJAX - Yes
  /// </summary>
  [Designer(typeof(CalculationDesigner))]
  [ValidationProperty("ValueText")]
  [ControlBuilder(typeof(CalculationControlBuilder))]
  [ToolboxData("<{0}:CalculationController runat=\"server\"></{0}:CalculationController>")]
  [ToolboxBitmap(typeof(CalculationController), "InteractivePages.Calculation.bmp")]
  [ParseChildren(true)]
  [PersistChildren(false)]
  [CategoryOrder("Control ID|Calculation|Show Value|Behavior|When to use")]
  [NonVisualControl]
  public class CalculationController : Control, INamingObject,
      IControlSupportsAJAXPanels, IGetThirdPartyControlDef
      , INoHTMLControl, IExpandedPropertiesEditor, IViewStateMgr {
    #region Properties

    /// <summary>
    /// Passes straight through to the base ID; the override exists only to carry the property-tab
    /// attributes.
    /// </summary>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 0)]
    [Category("Control ID")]
    public override string ID {
      get {
        return base.ID;
      }
      set {
        base.ID = value;
      }
    }

    /// <summary>
    /// Created with the control and never replaced, so Expression always returns the same list;
    /// markup fills it as an inner property because the property has no setter.
    /// </summary>
    protected CalcList fExpression = new CalcList();
    [Description("The elements that form the calculation, including textboxes, constants, and operators.")]
    [Category("Calculation")]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [TypeConverter(typeof(CalcListConverter))]
    [Editor(typeof(CalcListCollectionEditor), typeof(UITypeEditor))]
    [MergableProperty(false)]
    [NotifyParentProperty(true)]
    [RefreshProperties(RefreshProperties.All)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 10)]
    public virtual CalcList Expression {
      get { return fExpression; }
    }

    /// <summary>
    /// Rounding rule passed to RoundValue by Calculate when GetDecimalPlaces returns something
    /// other than -1.
    /// </summary>
    protected CalcRoundMode fRoundMode = CalcRoundMode.Currency;
    [Description("Determines if the value is rounded or truncated when trimming decimal places.")]
    [Category("Calculation")]
    [DefaultValue(typeof(CalcRoundMode), "Currency")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20)]
    public virtual CalcRoundMode RoundMode {
      get { return fRoundMode; }
      set { fRoundMode = value; }
    }

    protected CalcDecimalPlaces fDecimalPlaces;
    [Description("The number of decimal places to round or truncate the value. When 'Auto' and ShowValueControlID is a numeric TextBox, it uses the rules of the textbox.")]
    [Category("Calculation")]
    [DefaultValue(typeof(CalcDecimalPlaces), "Auto")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 30)]
    public virtual CalcDecimalPlaces DecimalPlaces {
      get { return fDecimalPlaces; }
      set { fDecimalPlaces = value; }
    }

    /// <summary>
    /// Cached result of the last Calculate; set to 0.0 whenever the calculation fails.
    /// </summary>
    protected double fValue;
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual double Value {
      get {
        // Runs the calculation on first read only; later reads return the cached value until
        // Recalculate is called.
        Calculate();
        return fValue;
      }
    }

    protected bool fIsValid;
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual bool IsValid {
      get {
        Calculate();
        return fIsValid;
      }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual string ValueText {
      // This is the control's ValidationProperty, so validators read an empty string when the
      // calculation is invalid. A valid value is formatted by double.ToString under the current
      // culture.
      get {
        Calculate();
        if (fIsValid) {
          return this.fValue.ToString();
        } else {
          return "";
        }
      }
    }

    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)]
    [Category("When to use")]
    public override bool Visible {
      get {
        return base.Visible;
      }
      set {
        base.Visible = value;
      }
    }

    protected ConditionCollection fEnablerContainer = new ConditionCollection();
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 50)]
    [Category("When to use")]
    [Description("Add a condition which determines if the CalculationController control is enabled.")]
    [Editor(typeof(EnablerConditionUITypeEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(OneConditionTypeConverter))]
    [MergableProperty(false)]
    public virtual BaseCondition Enabler {
      // The condition is kept as the single entry of fEnablerContainer so it can persist as inner
      // markup; an empty container means no enabler.
      get {
        return fEnablerContainer.Count == 0 ? null : (BaseCondition)fEnablerContainer[0];
      }
      set {
        // Clearing first keeps at most one condition; assigning null leaves the container empty.
        fEnablerContainer.Clear();
        if (value != null) {
          fEnablerContainer.Add(value);
        }
      }
    }

    [PersistenceMode(PersistenceMode.InnerProperty)]
    [NotifyParentProperty(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public ConditionCollection EnablerContainer {
      // Exposed only for markup persistence; code should use Enabler, which keeps the one-entry
      // rule.
      get {
        return fEnablerContainer;
      }
    }

    private bool fRunOnlyOnDemand = false;
    [DefaultValue(false)]
    [Category("When to use")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 50)]
    [Description("Determines that this calculation cannot run on the client-side unless you call one of the \"DES_CalcOnDemand\" javascript function.")]
    public virtual bool RunOnlyOnDemand {
      get { return fRunOnlyOnDemand; }
      set { fRunOnlyOnDemand = value; }
    }

    protected ShowValueControlConnection fShowValueConnection = null;
    [Description("The ID to an IntegerTextBox, DecimalTextBox, CurrencyTextBox or Label that will display the result of the calculation. Alternatively, you can programmatically assign a control instance to ShowValueInstance.")]
    [Category("Show Value")]
    [DefaultValue("")]
    [NotifyParentProperty(true)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
    [Editor(typeof(ShowValueControlConnectionTypeEditor), typeof(UITypeEditor))]
    public virtual string ShowValueControlID {
      get {
        return this.ShowValueConnection.ControlID;
      }
      set {
        this.ShowValueConnection.ControlID = value;
      }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual System.Web.UI.WebControls.WebControl ShowValueInstance {
      get {
        return (WebControl)this.ShowValueConnection.ControlInstance;
      }
      set {
        this.ShowValueConnection.ControlInstance = value;
      }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual ShowValueControlConnection ShowValueConnection {
      get {
        // Created lazily, so ShowValueControlID and ShowValueInstance can be used without setup.
        if (fShowValueConnection == null)
          fShowValueConnection = new ShowValueControlConnection(this, true, "ShowValueControlID", this);
        return fShowValueConnection;
      }
    }

    /// <summary>
    /// A leading "+" marks a class to be added to the control's existing classes rather than
    /// replacing them.
    /// </summary>
    protected string fInvalidValueCssClass = "+DES_CalcInvalid";
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 50)]
    [Category("Show Value")]
    [DefaultValue("+DES_CalcInvalid")]
    [Description("When assigned, it applies this style sheet class name to the control assigned to ShowValueControlID when the value is invalid.")]
    public virtual string InvalidValueCssClass {
      get { return fInvalidValueCssClass; }
      set {
        // Trimmed before conversion; a null value throws here because Trim is called on it.
        fInvalidValueCssClass = value.Trim();
        // Each "+" becomes a space: "+DES_CalcInvalid" becomes " DES_CalcInvalid", the form passed
        // to ApplyCssPlus and searched for in ShowValue.
        fInvalidValueCssClassPlus = fInvalidValueCssClass.Replace("+", " ");
      }
    }
    /// <summary>
    /// Precomputed to match the default InvalidValueCssClass, because the setter that normally
    /// derives it is not run for the default.
    /// </summary>
    protected internal string fInvalidValueCssClassPlus = " DES_CalcInvalid";

    protected string fInvalidValueLabel = "";
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 60)]
    [Category("Show Value")]
    [Description("When there is an invalid value, apply this text to the ShowValueControlID.")]
    [DefaultValue("")]
    public virtual string InvalidValueLabel {
      get { return fInvalidValueLabel; }
      set { fInvalidValueLabel = value.Trim(); }
    }

    protected string fLabelToken = "";
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
    [Category("Show Value")]
    [Description("When ShowValueControlID is assigned to a label, the entire text or just a token within that text can be replaced. When this is assigned, it is a token to be replaced. Otherwise, the entire text is replaced.")]
    [DefaultValue("")]
    public virtual string LabelToken {
      get { return fLabelToken; }
      set { fLabelToken = value.Trim(); }
    }

    protected bool fLabelFormatThousandsSep;
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 110)]
    [Category("Show Value")]
    [DefaultValue(false)]
    [Description("When ShowValueControlID is assigned to a Label control, this determines if the thousands separator is shown.")]
    public virtual bool LabelFormatThousandsSep {
      get { return fLabelFormatThousandsSep; }
      set { fLabelFormatThousandsSep = value; }
    }

    protected bool fLabelFormatCurrencySymbol;
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 120)]
    [Category("Show Value")]
    [DefaultValue(false)]
    [Description("When ShowValueControlID is assigned to a Label control, this determines if the currency symbol is shown.")]
    public virtual bool LabelFormatCurrencySymbol {
      get { return fLabelFormatCurrencySymbol; }
      set { fLabelFormatCurrencySymbol = value; }
    }

    protected AutoShowValueMode fAutoShowValue = AutoShowValueMode.PostBack;
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 200)]
    [Category("Show Value")]
    [DefaultValue(typeof(AutoShowValueMode), "PostBack")]
    [Description("Determines if the ShowValueControlID is assigned the result of the calculation automatically.")]
    public virtual AutoShowValueMode AutoShowValue {
      get { return fAutoShowValue; }
      set { fAutoShowValue = value; }
    }

    protected bool fInAJAXUpdate;
    [Description("When true, the CalculationController, or any control in its Expressions property, will be part of a block of HTML that is being updated by an AJAX callback.")]
    [Category("Behavior")]
    [DefaultValue(false)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
    public virtual bool InAJAXUpdate {
      get { return fInAJAXUpdate; }
      set { fInAJAXUpdate = value; }
    }

    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30)]
    [Category("Behavior")]
    public override bool EnableViewState {
      get {
        return base.EnableViewState;
      }
      set {
        base.EnableViewState = true;
      }
    }

    protected bool fValidateOnCalc;
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
    [DefaultValue(false)]
    [Description("Determines if the validators assigned to this control fire on each calculation..")]
    [Category("Behavior")]
    public virtual bool ValidateOnCalc {
      get { return fValidateOnCalc; }
      set { fValidateOnCalc = value; }
    }

    protected ControlConnectionCollection fExtraControlsToRunThisAction;
    [Category("Behavior")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    [TypeConverter(typeof(ControlConnectionCollectionConverter))]
    [MergableProperty(false)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 120)]
    [Description("A list of controls that also run this action in addition to those already identified in the calculation.")]
    [Editor(typeof(ControlConnectionCollectionEditor), typeof(UITypeEditor))]
    public virtual ControlConnectionCollection ExtraControlsToRunThisAction {
      get {
        if (fExtraControlsToRunThisAction == null)
          fExtraControlsToRunThisAction = new ControlConnectionCollection(typeof(ControlConnection), this, "ExtraControlsToRunThisAction", true, this);
        return fExtraControlsToRunThisAction;
      }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public INamingObject ParentNamingObject {
      get {
        // Returns null because this control is the top of its naming chain; the setter discards
        // the value.
        return null;  // this is the owning control
      }
      set {
      }
    }
    #endregion

    #region Methods

    protected override void OnInit(System.EventArgs pE) {
      base.OnInit(pE);
      // Gives the calculation items this control as owner before any calculation runs.
      this.Expression.SetOwner(this, this);  // we own it, so it can gather DataControlField objects
    }

    protected override void OnLoad(EventArgs pE) {
      base.OnLoad(pE);

      // The counter builds each connection's property path. For example, the third entry becomes
      // "ExtraControlsToRunThisAction[2]".
      int e = 0;
      foreach (ControlConnection conn in this.ExtraControlsToRunThisAction) {
        // The owner is set here because connections loaded from markup do not yet know this
        // control.
        conn.Owner = this;
        conn.PropertyName = "ExtraControlsToRunThisAction[" + e.ToString() + "]";
        e++;
      }
    }

    /// <summary>
    /// Guards Calculate so the expression runs once per request unless Recalculate resets it.
    /// </summary>
    protected bool fHasCalculated = false;

    /// <summary>
    /// Calculates the Value and IsValid, rounding to the decimal places.
    /// Only calculates once until Recalculate is called.
    /// </summary>
    protected virtual void Calculate() {
      if (!fHasCalculated) {
        ////////////////////////
        // Calculate the Value and IsValid
        try {
          // Expression.Calculate reads the operand controls and can throw; fIsValid is set only
          // after it returns.
          fValue = this.Expression.Calculate();
          fIsValid = true;
          //Handle the decimal places
          int lDecimalPlacesCount = GetDecimalPlaces();
          if (lDecimalPlacesCount != -1) {
            fValue = RoundValue(fValue, this.RoundMode, lDecimalPlacesCount);
          }

        } catch (DESCalculationException) {
          // A calculation error, such as an operand with no usable value, is not an error to the
          // caller: the result is marked invalid and zeroed.
          fIsValid = false;
          fValue = 0.0;
        } catch (DESException e) {
          // Other DES errors propagate. Because this skips fHasCalculated = true, the next read of
          // Value retries the whole calculation.
          throw e;
        } catch (Exception) {
          // Any other failure is also treated as invalid. This includes an OverflowException from
          // RoundValue when the scaled value exceeds decimal's range.
          fIsValid = false;
          fValue = 0.0;
        }
        fHasCalculated = true;
      }
    }

    /// <summary>
    /// Recalculates, ignoring the value already calculated 
    /// </summary>
    public void Recalculate() {
      // Clearing the flag forces the next Calculate to reread every operand instead of returning
      // the cached value.
      fHasCalculated = false;
      this.Calculate();
    }

    /// <summary>
    /// Returns the integer number of decimal places to round/truncate the value. -1 
    /// means don't round or truncate. This takes DecimalPlaces into account,
    /// especially when it is Auto.
    /// </summary>
    /// <returns>
    /// -1 or above, representing the number of decimal places to round/truncate to
    /// </returns>
    protected internal virtual int GetDecimalPlaces() {
      // Maps the DecimalPlaces choice to a digit count for RoundValue; -1 tells Calculate to leave
      // the value unrounded.
      switch (this.DecimalPlaces) {
        case CalcDecimalPlaces.Auto:
          // Under Auto, the display control's type decides the count. With no display control the
          // result is -1.
          WebControl lControl = this.ShowValueInstance;
          if (lControl != null) {
            if (lControl is IntegerTextBox)
              return 0;
            if (lControl is DecimalTextBox) {
              DecimalTextBox lDecimalBox = (DecimalTextBox)lControl;
              // A DecimalTextBox whose MaxDecimalPlaces is 0 or less falls through to -1, so its
              // value is not rounded here.
              if (lDecimalBox.MaxDecimalPlaces > 0)
                return lDecimalBox.MaxDecimalPlaces;
            } else if (lControl is CurrencyTextBox) {
              // Uses the page culture, so the count follows the page's culture; for example, en-US
              // gives 2.
              return Globals.Page.CultureInfo.NumberFormat.CurrencyDecimalDigits;
            }
          }
          // Reached for any other display control, such as a Label, and for a DecimalTextBox
          // without a positive limit.
          return -1;
        case CalcDecimalPlaces.Integer:
          return 0;
        case CalcDecimalPlaces.Decimal1:
          return 1;
        case CalcDecimalPlaces.Decimal2:
          return 2;
        case CalcDecimalPlaces.Decimal3:
          return 3;
        case CalcDecimalPlaces.Decimal4:
          return 4;
        case CalcDecimalPlaces.Decimal5:
          return 5;
        case CalcDecimalPlaces.Decimal6:
          return 6;
        case CalcDecimalPlaces.Decimal7:
          return 7;
        case CalcDecimalPlaces.Decimal8:
          return 8;
        case CalcDecimalPlaces.Decimal9:
          return 9;
        case CalcDecimalPlaces.Decimal10:
          return 10;
        case CalcDecimalPlaces.Currency:
          // Same culture-based digit count as the CurrencyTextBox case under Auto.
          return Globals.Page.CultureInfo.NumberFormat.CurrencyDecimalDigits;
        default:
          // Any unlisted value is treated as "do not round".
          return -1;
      }
    }

    //////////////
    // Class level methods useful for rounding
    ///////////////

    public static double RoundValue(double pValue, CalcRoundMode pRoundMode, int pDecimalPlaces) {
      // Scales the value so the wanted decimals become the integer part. For example, 2 places
      // gives 100, and 1.237 becomes 123.7.
      double lMultiplier = Math.Pow(10, pDecimalPlaces);
      // The multiplication is done in decimal. Convert.ToDecimal keeps about 15 significant
      // digits, so 1.005 scales to exactly 100.5 rather than 100.49999…. A value beyond decimal's
      // range throws OverflowException.
      decimal d1 = Convert.ToDecimal(pValue) * Convert.ToDecimal(lMultiplier);
      double lValue = Convert.ToDouble(d1);
      switch (pRoundMode) {
        case CalcRoundMode.Truncate:
          // Truncate drops digits toward zero. For example, -1.237 with 2 places scales to -123.7;
          // the absolute value floors to 123, and the restored sign gives -1.23.
          lValue = Math.Floor(Math.Abs(lValue));
          if (pValue < 0)
            lValue = -lValue;
          return lValue / lMultiplier;
        case CalcRoundMode.Currency:
          // Currency rounds the unscaled value with Math.Round's default to-even rule: 2.5 with 0
          // places gives 2, and 3.5 gives 4.
          return Math.Round(pValue, pDecimalPlaces);
        case CalcRoundMode.Point5:
          // Point5 rounds halves away from zero. For example, -1.235 with 2 places scales to
          // -123.5; the absolute value plus 0.5 floors to 124, giving -1.24.
          lValue = Math.Floor(Math.Abs(lValue) + 0.5);
          if (pValue < 0)
            lValue = -lValue;
          return lValue / lMultiplier;
        case CalcRoundMode.Ceiling:
          // Ceiling moves toward positive infinity without sign handling. For example, 1.231 gives
          // 1.24, but -1.237 gives -1.23.
          lValue = Math.Ceiling(lValue);
          return lValue / lMultiplier;
        case CalcRoundMode.NextWhole:
          // NextWhole rounds away from zero. For example, -1.231 with 2 places scales to -123.1;
          // the absolute value rounds up to 124, giving -1.24.
          lValue = Math.Ceiling(Math.Abs(lValue));
          if (pValue < 0)
            lValue = -lValue;
          return lValue / lMultiplier;
        default: return 0;
      }
    }

    /// <summary>
    /// Applies the Value as text to the ShowValueControlID control.
    /// When the value is invalid, applies InvalidValueLabel and InvalidValueCssClass instead.
    /// </summary>
    public virtual void ShowValue() {
      // Determine the CalculationControl to work with
      WebControl lControl = this.ShowValueInstance;
      // Without a display control there is nothing to update, and the calculation is not even run.
      if (lControl == null)
        return;

      // ready to go, so get the value
      this.Calculate();

      // The control's original class is stored in its Style collection under the key "OrigCss" on
      // the first call. A single space stands in when the class is empty, so later calls can tell
      // "stored" from "never stored".
      if (this.InvalidValueCssClass.Length > 0) {
        string lOrigCss = lControl.Style["OrigCss"];
        if (lOrigCss == null)
          lControl.Style.Add("OrigCss", lControl.CssClass.Length > 0 ? lControl.CssClass : " ");
        else {
          // On later calls, an invalid class left over from an earlier call is removed by
          // restoring the stored original before the new result is applied.
          if (lControl.CssClass.IndexOf(fInvalidValueCssClassPlus.Trim()) > -1)
            lControl.CssClass = lOrigCss != "" ? lOrigCss : "";
        }
      }

      if (fIsValid) {
        // A Label gets formatted text from GetDESTypeConverter, while numeric textboxes receive
        // the number through their typed value properties.
        if (lControl is Label) {
          DESTypeConverter lDESTypeConverter = this.GetDESTypeConverter();
          string lString = "";
          // The Int32 converter needs an int; Convert.ToInt32 rounds the double to the nearest
          // whole number, with halves going to the even neighbour.
          if (lDESTypeConverter is Int32DESTypeConverter)
            lString = lDESTypeConverter.ConvertTo(Convert.ToInt32(this.fValue));
          else
            lString = lDESTypeConverter.ConvertTo(this.fValue);
          // With a token, only that token is replaced, wrapped in a span whose id is this
          // control's ClientID plus "_Token". View state is turned off so the replaced text is not
          // stored in view state and carried into the next request.
          if (LabelToken.Length > 0) {
            ((Label)lControl).Text = ((Label)lControl).Text.Replace(LabelToken, "<span id='" + this.ClientID + "_Token'>" + lString + "</span>");
          } else
            ((Label)lControl).Text = lString;
          ((Label)lControl).EnableViewState = false;
        } else if (lControl is IntegerTextBox) {
          ((IntegerTextBox)lControl).IntegerValue = Convert.ToInt32(this.fValue);
        } else if (lControl is DecimalTextBox) {
          ((DecimalTextBox)lControl).DoubleValue = this.fValue;
        } else if (lControl is CurrencyTextBox) {
          ((CurrencyTextBox)lControl).DoubleValue = this.fValue;
        }
      } else {
        // The "+" form of the class is added alongside the control's existing classes; the
        // original was saved above so it can be restored.
        if (this.InvalidValueCssClass.Length > 0)
          StyleSheetManager.ApplyCssPlus(lControl, StyleSheetManager.PrepCssClassForBrowser(this.fInvalidValueCssClassPlus, lControl, null));
        // The invalid text uses the same token or whole-text replacement as a valid result.
        if (lControl is Label) {
          if (LabelToken.Length > 0) {
            ((Label)lControl).Text = ((Label)lControl).Text.Replace(LabelToken, "<span id='" + this.ClientID + "_Token'>" + this.InvalidValueLabel + "</span>");
          } else
            ((Label)lControl).Text = this.InvalidValueLabel;
          ((Label)lControl).EnableViewState = false;
        } else {
          // This branch casts any other display control to BaseNumberTextBox. An empty
          // InvalidValueLabel shows the textbox's own ValueWhenBlank text.
          if (this.InvalidValueLabel.Length == 0) {
            ((BaseNumberTextBox)lControl).Text = ((BaseNumberTextBox)lControl).ValueWhenBlank;
          } else
            ((BaseNumberTextBox)lControl).Text = this.InvalidValueLabel;
        }
      }
    }

    /// <summary>
    /// Determines the DESTypeConverter to apply to the value from its settings.
    /// Overridable so you can provide a different object, including deriving a new one.
    /// This is called when displaying the value in the ShowValue() method.
    /// </summary>
    protected internal virtual DESTypeConverter GetDESTypeConverter() {
      // Returns null when no display control is assigned; ShowValue returns early in that case.
      Control lControl = this.ShowValueInstance;
      if (lControl == null)
        return null;

      DESTypeConverter lDESTypeConverter = null;
      // For a Label, the converter is built from this control's settings. Auto and Decimal1 to
      // Decimal10 use a double converter.
      if (lControl is Label) {
        switch (DecimalPlaces) {
          case CalcDecimalPlaces.Auto:
          case CalcDecimalPlaces.Decimal1:
          case CalcDecimalPlaces.Decimal2:
          case CalcDecimalPlaces.Decimal3:
          case CalcDecimalPlaces.Decimal4:
          case CalcDecimalPlaces.Decimal5:
          case CalcDecimalPlaces.Decimal6:
          case CalcDecimalPlaces.Decimal7:
          case CalcDecimalPlaces.Decimal8:
          case CalcDecimalPlaces.Decimal9:
          case CalcDecimalPlaces.Decimal10:
            lDESTypeConverter = new DoubleDESTypeConverter();
            ((DoubleDESTypeConverter)lDESTypeConverter).ShowThousandsSeparator = LabelFormatThousandsSep;
            // Auto keeps -1, so no fixed count of trailing zeros is applied. DecimalN pads to N
            // places, so Decimal2 shows 5 as "5.00".
            int lTrailingZeroDecimalPlaces = -1;
            switch (DecimalPlaces) {
              case CalcDecimalPlaces.Decimal1:
                lTrailingZeroDecimalPlaces = 1;
                break;
              case CalcDecimalPlaces.Decimal2:
                lTrailingZeroDecimalPlaces = 2;
                break;
              case CalcDecimalPlaces.Decimal3:
                lTrailingZeroDecimalPlaces = 3;
                break;
              case CalcDecimalPlaces.Decimal4:
                lTrailingZeroDecimalPlaces = 4;
                break;
              case CalcDecimalPlaces.Decimal5:
                lTrailingZeroDecimalPlaces = 5;
                break;
              case CalcDecimalPlaces.Decimal6:
                lTrailingZeroDecimalPlaces = 6;
                break;
              case CalcDecimalPlaces.Decimal7:
                lTrailingZeroDecimalPlaces = 7;
                break;
              case CalcDecimalPlaces.Decimal8:
                lTrailingZeroDecimalPlaces = 8;
                break;
              case CalcDecimalPlaces.Decimal9:
                lTrailingZeroDecimalPlaces = 9;
                break;
              case CalcDecimalPlaces.Decimal10:
                lTrailingZeroDecimalPlaces = 10;
                break;
            }
            ((DoubleDESTypeConverter)lDESTypeConverter).TrailingZeroDecimalPlaces = lTrailingZeroDecimalPlaces;
            break;
          // Integer uses the int converter, which is why ShowValue converts fValue to int for it.
          case CalcDecimalPlaces.Integer:
            lDESTypeConverter = new Int32DESTypeConverter();
            ((Int32DESTypeConverter)lDESTypeConverter).ShowThousandsSeparator = LabelFormatThousandsSep;
            break;
          // Currency applies both label options: the thousands separator and the currency symbol.
          case CalcDecimalPlaces.Currency:
            lDESTypeConverter = new CurrencyDESTypeConverter();
            ((CurrencyDESTypeConverter)lDESTypeConverter).ShowThousandsSeparator = LabelFormatThousandsSep;
            ((CurrencyDESTypeConverter)lDESTypeConverter).UseCurrencySymbol = LabelFormatCurrencySymbol;
            break;
        }
      } else if (lControl is BaseNumberTextBox) {
        // A numeric textbox formats with its own converter; any other control type gets null.
        lDESTypeConverter = ((BaseNumberTextBox)lControl).DESTypeConverter;
      }

      return lDESTypeConverter;
    }

    //////////////////////////////
    // Main functions

    protected override void OnPreRender(EventArgs pE) {
      base.OnPreRender(pE);
      // An empty calculation renders no scripts and updates nothing.
      if (this.Expression.Count == 0) return;

      DESPage lPage = Globals.Page;
      lPage.RequiresInteractivePages();
      // AJAX participation is checked only when a request context exists, for example not at
      // design time.
      if (HttpContext.Current != null)
        lPage.AJAXManager.ControlInAJAXUpdate(this);

      // Always updates on every request. PostBack updates only on postbacks, so a first page load
      // keeps the display control's markup value.
      if (this.AutoShowValue == AutoShowValueMode.Always ||
            (this.AutoShowValue == AutoShowValueMode.PostBack && lPage.IsPostBack)) {
        // The enabler needs its owner set before Evaluate so it can resolve the controls it refers
        // to.
        if (this.Enabler != null)
          this.Enabler.Owner = this;
        if (this.Enabler == null || this.Enabler.Evaluate()) {
          this.ShowValue();
        }
      }
      lPage.StyleSheetManager.Include(StyleSheetFiles.InteractivePages);

      // The client-side action is built only when the browser supports JavaScript 1.2 and the page
      // has JavaScript enabled.
      if (lPage.Browser.SupportsJavaScript1_2 && lPage.JavaScriptEnabled) {
        CalculationAction lAction = new CalculationAction(this, this.Enabler);
        // Extra controls are copied into the action so they also trigger the calculation in the
        // browser.
        if (ExtraControlsToRunThisAction.Count > 0)
          lAction.ExtraControlsToRunThisAction.CopyFrom(this.ExtraControlsToRunThisAction);
        if (RunOnlyOnDemand) {
          // With RunOnlyOnDemand, the action starts disabled but can be found by ID, so it runs
          // only when requested through the DES_CalcOnDemand functions.
          lAction.Enabled = false;
          lAction.SupportClientSideLookupByID = true;
        }
        lAction.SetupComplete = true;
        lPage.RegisterWithPage();

        AJAXManager lAJAXManager = AJAXManager.Current;
        // During an AJAX callback that updates this control, the init script is built now and
        // queued with the callback. Its order constant places it among the other calculation
        // controls' scripts.
        if (lAJAXManager.InCallback && lAJAXManager.ControlInAJAXUpdate(this)) {
          // DES_InitAction([ID],[CalculationParms])
          fOutputInitFunction = new ScriptBuilder();
          lAction.CreateClientSideObject(fOutputInitFunction, "");
          lAJAXManager.AddScriptToCallback(this, fOutputInitFunction, ScriptFunction.DES_InitActionCB,
             AJAXManager.cCalcCntrlOrder);
        }
      }
    }

    /// <summary>
    /// Holds the script built for the current callback; it is left null outside callbacks.
    /// </summary>
    protected ScriptBuilder fOutputInitFunction = null;

    protected override void Render(HtmlTextWriter pWriter) {
      // The hidden field carries this control's ClientID so client code can find the calculation
      // by that id.
      if (HttpContext.Current != null) {
        // Register a HiddenField so that the client-code can find it.
        if (AJAXManager.Current.InCallback)
          pWriter.Write("<input type='hidden' value='' id='" + this.ClientID + "' />");
        else
          this.Page.ClientScript.RegisterHiddenField(this.ClientID, "");

        // Cannot dependently update this control, and it needs the scripts, so this must happen on the Render, after 
        // DES_InitAction is registered.
        if (HttpContext.Current != null)
          AJAXManager.Current.OutputScriptsFromRender(this, pWriter);
      }

    }

    #region Describe and API Functions

    /// <summary>
    /// Returns the Name property of the CalculationController.
    /// </summary>
    public virtual string GetName() {
      // The returned name ends with a dot.
      return Globals.GetControlName(this) + ".";
    }

    public virtual string DescribeExpression() {
      // An empty calculation is described as "[Not defined]" rather than as an empty string.
      if (this.Expression.Count == 0) return "[Not defined]";
      return this.Expression.DescribeExpression();
    }

    /// <summary>
    /// Searches the Expression to find any BaseCalcItem with the matching ID.  Ignores the casing
    /// of the string in the comparison.
    /// </summary>
    public virtual BaseCalcItem FindByID(string pID) {
      // The search is delegated to the calculation list.
      return this.Expression.FindByID(pID);
    }

    #endregion

    #region INamingObject support members

    /// <summary>
    /// Dependent updates with the CalculationController requires marking
    /// all in the Expressions, the ShowValueControlID and the Enabler
    /// as InAJAXUpdate.
    /// </summary>
    public virtual void SetChildrenInAJAXUpdate() {
      // CollectClientIDs fills the table; its values are the operand controls to mark for the AJAX
      // update.
      Hashtable lTable = new Hashtable();
      this.Expression.CollectClientIDs(lTable);
      foreach (Control lControl in lTable.Values)
        AJAXManager.MarkInAJAXUpdate(lControl);

      // Reads the field rather than the property, so no connection is created just to be marked.
      if (fShowValueConnection != null)
        AJAXManager.MarkInAJAXUpdate(fShowValueConnection.ControlInstance);
      if (this.Enabler != null) Enabler.SetChildrenInAJAXUpdate();
      if (fExtraControlsToRunThisAction != null)
        foreach (ControlConnection lConn in fExtraControlsToRunThisAction)
          AJAXManager.MarkInAJAXUpdate(lConn.ControlInstance);
    }

    /// <summary>
    /// Collects all controls that this object knows about.
    /// You must supply a UniqueControls object to collect them on.
    /// </summary>
    public virtual void GetConnectedControls(UniqueControls pControls) {
      // Gathers the same set of controls that SetChildrenInAJAXUpdate marks. Owners are set first
      // so each connection can resolve its ControlInstance.
      Hashtable lTable = new Hashtable();
      this.Expression.CollectClientIDs(lTable);
      foreach (Control lControl in lTable.Values)
        pControls.Add(lControl);

      if (fShowValueConnection != null) {
        fShowValueConnection.Owner = this;
        pControls.Add(fShowValueConnection.ControlInstance);
      }
      if (this.Enabler != null) {
        this.Enabler.Owner = this;
        this.Enabler.GetConnectedControls(pControls);
      }
      if (fExtraControlsToRunThisAction != null)
        foreach (ControlConnection lConn in fExtraControlsToRunThisAction) {
          lConn.Owner = this;
          pControls.Add(lConn.ControlInstance);
        }
    }

    /// <summary>
    /// Stores whatever the AJAX framework assigns; this control does not read it.
    /// </summary>
    InAJAXUpdateModified fInAJAXUpdateModified;
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public InAJAXUpdateModified InAJAXUpdateModified {
      get { return fInAJAXUpdateModified; }
      set { fInAJAXUpdateModified = value; }
    }
    #endregion

    #endregion

    #region IGetThirdPartyControlDef Implementation
    /// <summary>
    /// Describes this control as TextBox-like, with ValueText as the property that other features
    /// read.
    /// </summary>
    static ThirdPartyControlDef fThirdPartyControlDef = new ThirdPartyControlDef(
      typeof(TextBox), // base class of control type
      typeof(CalculationController).FullName, // class name
      "ValueText" // Property Name of the control to target
    );

    /// <summary>
    /// Must be implemented by you with these rules:
    /// 1) In some situations it is called when there is not a Request context. Do not do
    /// anything that relies on the context or a property page.
    /// 2) This function is only called when needed, so it should be fast. 
    /// It is called for the first time during Page_PreRender so, if you don't
    /// change these definitions, this function will never use any extra resources on
    /// your page.
    /// </summary>
    public virtual ThirdPartyControlDef GetThirdPartyControlDef() {
      return CalculationController.fThirdPartyControlDef;
    }

    /// <summary>
    /// The client side reads the value only through DES_CalcFromCond; it has no setter, getter,
    /// error text or hidden field.
    /// </summary>
    static ThirdPartyControlClientSideDef fThirdPartyControlClientSideDef = new ThirdPartyControlClientSideDef(
      "", // no set value 
      "", // no get value
      "[DES_CalcFromCond]",  // standard function for evaluating
      "", // no error text. We use the invalid value label.
      "", "", "" // no hidden field, no collapsing or screen readers. This is for an ASP control, which doesn't need nor use the MyTurn or Screenreader
      );

    /// <summary>
    /// You must implement this function when you don't provide the Client Side Javascript code.
    /// In 99% of the situations, when you offer your own ValidationProperty
    /// you will write client-side code without the DES framework.
    /// </summary>
    public virtual ThirdPartyControlClientSideDef GetThirdPartyControlClientSideDef() {
      return CalculationController.fThirdPartyControlClientSideDef;
    }

    #endregion

    #region IExpandedPropertiesEditor Implementation
    /// <summary>
    /// You can define a miniature interface to help you with setting properties on this control.
    /// Must be overridden for any control.
    /// </summary>
    public virtual ExpandedPropertiesEditorForm.ControlDescription GetExpandedPropertiesDescription() {
      // Uses the runtime type name, so a derived class shows its own name alongside the
      // "Calc_Icon" image.
      return new ExpandedPropertiesEditorForm.ControlDescription(this.GetType().Name, "Calc_Icon");
    }
    #endregion

    #region IViewStateMgr Implementation
    protected ViewStateMgr fViewStateMgr = null;
    /// <summary>
    /// A helper object to manage ViewState.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual ViewStateMgr ViewStateMgr {
      get {
        // Created lazily over this control's ViewState, with optimization turned off.
        if (fViewStateMgr == null) {
          fViewStateMgr = new ViewStateMgr(this, ViewState);
          // setup some properties that probably should not be optimized.
          fViewStateMgr.EnableOptimization = false;
        }
        return fViewStateMgr;
      }
    }
    protected override void LoadViewState(object pSavedState) {
      // Saved state passes through ViewStateMgr in both directions; LoadViewState unwraps what
      // SaveViewState wrapped.
      base.LoadViewState(ViewStateMgr.LoadViewState(pSavedState));
    }
    protected override object SaveViewState() {
      return ViewStateMgr.SaveViewState(base.SaveViewState());
    }



    #endregion

  }
}
