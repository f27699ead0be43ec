/*
 * Provides the design-time placeholder and smart-tag panel for a CalculationController, a control
 * drawn through the no-HTML base designer. The designer supplies a background colour and two
 * references to the same icon. It also appends text that describes the expression, or a
 * not-defined notice when the expression is empty. Its nested action list builds the panel under
 * the Expression and Show headers and reads each value from the control. Values are written back
 * by name through SetPropertyValue. The expression itself is edited through its UI type editor,
 * between BeforePropertyChange and AfterPropertyChange.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing; // Size, Point, Rectangle
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarlaNia.DES
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class CalculationDesigner : BaseNoHTMLDesigner
  {

    protected override Color GetBackgroundColor()
    {
      return Color.NavajoWhite; 
    }
    /// <summary>
    /// The image path here and the embedded resource name below both point to CalcDesignMode.bmp,
    /// so change them together when the icon changes.
    /// </summary>
    protected override string GetImageURL()
    {
      return "Interactive Pages/CalcDesignMode.bmp";
    }
    protected override string GetResourceName()
    {
      return "DesignMode.NoHTMLControlIcons.CalcDesignMode.bmp";
    }

    /// <summary>
    /// Builds the extra design-time text from the Expression collection. When it has zero entries,
    /// the result is ': [Expression not defined]'. Otherwise the result is ': ' followed by
    /// DescribeExpression(), the same description the smart-tag panel shows as its read-only line.
    /// </summary>
    protected override string AdditionalText() {
      CalculationController lCalc = (CalculationController)Component;
      if (lCalc.Expression.Count==0)
        return ": [Expression not defined]";
      else
        return ": "+((CalculationController)Component).DescribeExpression();
    }

    public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner) {
      return new CalculationControllerDesignerActionList (pDesigner);
    }


    [EditorBrowsable(EditorBrowsableState.Never)]
    public class CalculationControllerDesignerActionList : DESDesignerActionList {
      /// <summary>
      /// The same object as fControl, cast once in the constructor so the getters and
      /// AddPropertyItems can read calculation properties without repeated casts. The cast throws
      /// if the component is not a CalculationController.
      /// </summary>
      protected CalculationController fCalcController;

      public CalculationControllerDesignerActionList(BaseDESDesigner pDesigner) : base (pDesigner) {
        fCalcController = (CalculationController)fControl;
      }

      /// <summary>
      /// Adds only these two headers and does not call the base. The items below use the category
      /// names Expression and Show to place themselves under them.
      /// </summary>
      protected override void AddCategoryNames(DesignerActionItemCollection pItems) {
        pItems.Add (new DesignerActionHeaderItem ("Calculation", "Expression"));
        pItems.Add (new DesignerActionHeaderItem ("Show the calculated value (optional)", "Show"));
      }

      /// <summary>
      /// The expression is offered as a method item, followed by a read-only text line with the
      /// current description. The two Label format items appear only when ShowValueControlID is
      /// non-empty. Example: with no ID set there are six items (command, text line, RoundMode,
      /// DecimalPlaces, ShowValueControlID, ValidateOnCalc); once an ID is set there are eight.
      /// </summary>
      protected override void AddPropertyItems(DesignerActionItemCollection pItems) {

        pItems.Add (new DesignerActionMethodItem (this, "EditExpression", "Define the expression", "Expression", "The elements that form the calculation, including textboxes, constants, and operators.", true));
        if (fCalcController.Expression.Count>0)
          pItems.Add (new DesignerActionTextItem (fCalcController.DescribeExpression(), "Expression"));
        else
          pItems.Add (new DesignerActionTextItem ("(Calculation is not defined)", "Expression"));

        pItems.Add (new DesignerActionPropertyItem ("RoundMode", "Round mode", "Expression", "Determines if the value is rounded or truncated when trimming decimal places."));
        pItems.Add (new DesignerActionPropertyItem ("DecimalPlaces", "Decimal places of the result", "Expression", "(Propertyname: DecimalPlaces) The number of decimal places to round or truncate the value."));
        pItems.Add (new DesignerActionPropertyItem ("ShowValueControlID", "Control ID", "Show", "The ID to an IntegerTextBox, DecimalTextBox, CurrencyTextBox or Label that will display the result of the calculation."));
        if (fCalcController.ShowValueControlID.Length>0)
        {
          pItems.Add (new DesignerActionPropertyItem ("LabelFormatThousandsSep", "Show the thousands separator for a Label", "Show", "When ShowValueControlID is assigned to a Label control, this determines if the thousands separator is shown."));
          pItems.Add (new DesignerActionPropertyItem ("LabelFormatCurrencySymbol", "Show the currency symbol for a Label", "Show", "When ShowValueControlID is assigned to a Label control, this determines if the currency symbol is shown."));
        }

        pItems.Add (new DesignerActionPropertyItem ("ValidateOnCalc", "Validators fire on each calculation", "Behavior", "Determines if the validators assigned to this control fire on each calculation."));

      }

      /// <summary>
      /// Each property below reads directly from fCalcController but writes through
      /// SetPropertyValue, passing the property's name as a string rather than assigning the
      /// control directly.
      /// </summary>
      public CalcRoundMode  RoundMode
      {
        get {return fCalcController.RoundMode;}
        set {SetPropertyValue ((Control) fControl, "RoundMode", value);}
      }
      public CalcDecimalPlaces   DecimalPlaces
      {
        get {return fCalcController.DecimalPlaces;}
        set {SetPropertyValue ((Control) fControl, "DecimalPlaces", value);}
      }
      /// <summary>
      /// Attaches ShowValueControlConnectionTypeEditor as the UI type editor for this field in the
      /// smart-tag panel.
      /// </summary>
      [Editor (typeof(ShowValueControlConnectionTypeEditor), typeof(UITypeEditor))]
      public string   ShowValueControlID {
        get {return fCalcController.ShowValueControlID;}
        set {SetPropertyValue ((Control) fControl, "ShowValueControlID", value); }
      }
      public bool LabelFormatThousandsSep
      {
        get {return fCalcController.LabelFormatThousandsSep;}
        set {SetPropertyValue ((Control) fControl, "LabelFormatThousandsSep", value);}
      }
      public bool LabelFormatCurrencySymbol
      {
        get {return fCalcController.LabelFormatCurrencySymbol;}
        set {SetPropertyValue ((Control) fControl, "LabelFormatCurrencySymbol", value);}
      }
      public bool ValidateOnCalc {
        get {return fCalcController.ValidateOnCalc;}
        set {SetPropertyValue ((Control) fControl, "ValidateOnCalc", value); }
      }


      
      /// <summary>
      /// Opens the UI type editor for Expression only when BeforePropertyChange returns true.
      /// AfterPropertyChange runs only on that same path, so the two calls always come as a pair.
      /// </summary>
      public void EditExpression() {
        if (BeforePropertyChange (fControl))
          {
            RunUITypeEditor.EditValue (fDesigner, fControl, "Expression");
            AfterPropertyChange (fControl);
          }
        }


    } // _____ END CALCULATIONCONTROLLERDESIGNERACTIONLIST


  } // class

} // Namespace
