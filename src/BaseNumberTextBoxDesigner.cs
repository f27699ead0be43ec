/*
 * Builds the design-time smart-tag panel for the numeric text box family, choosing which entries
 * appear by testing the concrete control type. AddPropertyItems lists the entries, and each entry
 * is bound by name to a wrapper property on the nested action list. The getters cast fControl to
 * the subtype that owns the value. The setters go through SetPropertyValue, so each edit is
 * applied by the shared designer plumbing rather than by assigning to the control directly. The
 * getters that cast to DecimalTextBox, CurrencyTextBox or PercentTextBox assume their entry was
 * only listed for that subtype, so the type tests and the casts must stay in step.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Design;
using System.ComponentModel;
using System.ComponentModel.Design;


namespace GarlaNia.DES
{
  /// <summary>
  /// Designer shared by the numeric text boxes; it inherits the hidden-property rules and license
  /// ID from BaseTextBoxDesigner and only swaps in the numeric action list.
  /// </summary>
  public class BaseNumberTextBoxDesigner : BaseTextBoxDesigner
  {

    /// <summary>
    /// Action list whose entry set varies with the concrete numeric control; its property names
    /// must match the names passed to DesignerActionPropertyItem, because the panel binds entries
    /// to properties by those names.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class BaseNumberTextBoxDesignerActionList : DESDesignerActionList
    {
      public BaseNumberTextBoxDesignerActionList(BaseDESDesigner pDesigner) : base(pDesigner)
      {
      }
      
      /// <summary>
      /// Adds no headers of its own, so the categories used below ("Editing", "Formatting",
      /// "Appearance") rely on the base list supplying them.
      /// </summary>
      protected override void AddCategoryNames(DesignerActionItemCollection pItems)
      {
        base.AddCategoryNames(pItems);
        
      }
      protected override void AddPropertyItems(DesignerActionItemCollection pItems)
      {
        // Every numeric type except PercentTextBox gets AllowNegatives, so a percent box never
        // shows this entry.
        if (! (fControl is PercentTextBox))
          pItems.Add(new DesignerActionPropertyItem("AllowNegatives", "Allow negatives", "Editing", "Negative numbers are permitted when true."));
        // Decimal boxes get both decimal-place entries; a control that is both decimal and
        // currency also collects the currency entry below, because these tests are independent
        // ifs, not else-ifs.
        if (fControl is DecimalTextBox)
        {
          pItems.Add(new DesignerActionPropertyItem("MaxDecimalPlaces", "Maximum decimal places", "Formatting", "The maximum number of decimal places allowed."));
          pItems.Add(new DesignerActionPropertyItem("TrailingZeroDecimalPlaces", "Number of zeroes after the decimal place", "Formatting", "(Propertyname: TrailingZeroDecimalPlaces) Number of zeroes after the decimal place."));
        }
        if (fControl is CurrencyTextBox)
          pItems.Add(new DesignerActionPropertyItem("UseCurrencySymbol", "Use currency symbol", "Formatting", "Determines if the currency symbol can appear in the text."));
        // Percent boxes get both symbol and integer-only entries, which is why the
        // WholeNumbersOnly getter can cast to PercentTextBox.
        if (fControl is PercentTextBox)
        {
          pItems.Add(new DesignerActionPropertyItem("UsePercentSymbol", "Use percent symbol", "Formatting", "Determines if the percent symbol can appear in the text."));
          pItems.Add(new DesignerActionPropertyItem("WholeNumbersOnly", "Whole numbers only", "Formatting", "Allow only integers. No decimal is permitted."));
        }

        // The four entries from here on are added for every control, whatever its concrete type.
        pItems.Add(new DesignerActionPropertyItem("CssClass", "Style sheet class name", "Appearance", "(Propertyname:CssClass) The style sheet class name that defines the appearance."));
        pItems.Add(new DesignerActionPropertyItem("ShowSpinner", "Show spinner buttons", "Appearance", "(Propertyname: ShowSpinner) Add Spinner buttons that increment the numeric value."));
        pItems.Add(new DesignerActionPropertyItem("MinValue", "Minimim value", "Appearance", "(Propertyname: MinValue) Establishes a minimum value for the spinner, arrow keys, and RangeValidator. Leave blank when not used. "));
        pItems.Add(new DesignerActionPropertyItem("MaxValue", "Maximim value", "Appearance", "(Propertyname: MaxValue) Establishes a maximum value for the spinner, arrow keys, and RangeValidator. Leave blank when not used. "));

      }

      public bool AllowNegatives
      {
        get
        {
          return ((BaseNumberTextBox)fControl).AllowNegatives;
        }
        set
        {
          SetPropertyValue(fControl, "AllowNegatives", value);
        }
      }

      /// <summary>
      /// Cast to DecimalTextBox, which matches the condition under which this entry is listed.
      /// </summary>
      public int MaxDecimalPlaces
      {
        get
        {
          return ((DecimalTextBox)fControl).MaxDecimalPlaces;
        }
        set
        {
          SetPropertyValue(fControl, "MaxDecimalPlaces", value);
        }
      }

      public int TrailingZeroDecimalPlaces
      {
        get
        {
          return ((DecimalTextBox)fControl).TrailingZeroDecimalPlaces;
        }
        set
        {
          SetPropertyValue(fControl, "TrailingZeroDecimalPlaces", value);
        }
      }

      public bool UseCurrencySymbol
      {
        get
        {
          return ((CurrencyTextBox)fControl).UseCurrencySymbol;
        }
        set
        {
          SetPropertyValue(fControl, "UseCurrencySymbol", value);
        }
      }
      
      public bool UsePercentSymbol
      {
        get
        {
          return ((PercentTextBox)fControl).UsePercentSymbol;
        }
        set
        {
          SetPropertyValue(fControl, "UsePercentSymbol", value);
        }
      }

      public bool WholeNumbersOnly
      {
        get
        {
          return ((PercentTextBox)fControl).WholeNumbersOnly;
        }
        set
        {
          SetPropertyValue(fControl, "WholeNumbersOnly", value);
        }
      }

      public bool ShowSpinner
      {
        get
        {
          return ((BaseNumberTextBox)fControl).ShowSpinner;
        }
        set
        {
          SetPropertyValue(fControl, "ShowSpinner", value);
        }
      }

      /// <summary>
      /// Kept as a string so that an empty value can mean no bound, matching the entry text that
      /// says to leave it blank when not used.
      /// </summary>
      public string MinValue
      {
        get
        {
          return ((BaseNumberTextBox)fControl).MinValue;
        }
        set
        {
          SetPropertyValue(fControl, "MinValue", value);
        }
      }

      public string MaxValue
      {
        get
        {
          return ((BaseNumberTextBox)fControl).MaxValue;
        }
        set
        {
          SetPropertyValue(fControl, "MaxValue", value);
        }
      }

      public string CssClass
      {
        get
        {
          return ((BaseNumberTextBox)fControl).CssClass;
        }
        set
        {
          SetPropertyValue(fControl, "CssClass", value);
        }
      }
    }
    protected override bool InBothFrameworks()
    {
      return true;
    }
    /// <summary>
    /// Factory hook that the base designer uses to obtain this control's action list.
    /// </summary>
    public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
    {
      return new BaseNumberTextBoxDesignerActionList(pDesigner);
    }
  }
}
