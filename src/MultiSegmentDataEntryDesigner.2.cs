/*
 * Provides design-time support for a data entry control made of several segments, such as text
 * boxes and dropdown lists. The action list offers a segment editor, a ValidatorsUse choice and an
 * AutoFormat choice that assigns preset CSS class names to the container and to every segment in
 * one bracketed multi-property change. The chosen AutoFormat value is held only in the action
 * list, not on the control. The designer also shows a placeholder when there is nothing to render,
 * and hides properties when the InteractivePages check fails.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using GarlaNia.DES;

namespace GarlaNia.DES
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class MultiSegmentDataEntryDesigner : BaseDESDesigner
  {
    /// <summary>
    /// PickOneBelow is the first value and therefore the default of the field below; choosing it
    /// changes nothing on the control.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum AutoFormat
    {
      PickOneBelow,
      None,
      OuterBorder,
      SegmentBorders,
      BothBorders
    };

    [EditorBrowsable(EditorBrowsableState.Never)]
    public class MultiSegmentDataEntryDesignerActionList : DESDesignerActionList
    {
      /// <summary>
      /// Remembers the last preset picked in the panel; it is not derived from the control's
      /// current classes, so it starts at PickOneBelow each time a new action list is created.
      /// </summary>
      private AutoFormat fAutoFormat;
      public MultiSegmentDataEntryDesignerActionList(BaseDESDesigner pDesigner) : base(pDesigner)
      {
      }

      protected override void AddCategoryNames(DesignerActionItemCollection pItems)
      {
        base.AddCategoryNames(pItems);
      }
      protected override void AddPropertyItems(DesignerActionItemCollection pItems)
      {
        // These entries use an empty category, so they are not grouped under a named header.
        pItems.Add(new DesignerActionMethodItem(this, "DefineSegments", "Define Segments", "", "Segments contain one data entry control, such as textbox or dropdownlist.", true));
        pItems.Add(new DesignerActionPropertyItem("AutoFormat", "Auto Format", "", "Applies suggested style sheets."));
        pItems.Add(new DesignerActionPropertyItem("ValidatorsUse", "ValidatorsUse", "", "The format of text used by validators that access this control."));
      }

      public ValidatorsUse ValidatorsUse
      {
        get
        {
          return ((MultiSegmentDataEntry)fControl).ValidatorsUse;
        }
        set
        {
          SetPropertyValue(fControl, "ValidatorsUse", value);
        }
      }
      
      private void DefineSegments()
      {
        RunUITypeEditor.EditValue(fDesigner, fControl, "Segments");
      }


      public AutoFormat AutoFormat
      {
        get
        {
          return fAutoFormat;
        }
        set
        {
          // Each preset starts from empty class names, so anything a preset does not set is
          // cleared; None clears all three.
          string lMSContainerStyle = "";
          string lTextBoxStyle = "";
          string lDDLStyle = "";
          fAutoFormat = value;
          // OuterBorder styles only the container, SegmentBorders styles only the segments, and
          // BothBorders styles both.
          switch (fAutoFormat)
          {
            case AutoFormat.None:
              break;
            case AutoFormat.OuterBorder:
              lMSContainerStyle = "DESTBMultiSegContainer";
              break;
            case AutoFormat.SegmentBorders:
              lTextBoxStyle = "DESTBMultiSegTextBox";
              lDDLStyle = "DESTBMultiSegDropDownList";
              break;
            case AutoFormat.BothBorders:
              lMSContainerStyle = "DESTBMultiSegContainer";
              lTextBoxStyle = "DESTBMultiSegTextBox";
              lDDLStyle = "DESTBMultiSegDropDownList";
              break;
            // PickOneBelow or any other value leaves the method before the control is touched.
            default:
              return;
          }
          MultiSegmentDataEntry control = (MultiSegmentDataEntry)fControl;
          // The container and all segments are changed between one Before/After pair, so they form
          // a single change rather than one per segment.
          fDesigner.BeforeMultiPropertyChange(control);
          control.CssClass = lMSContainerStyle;
          foreach (BaseSegment seg in control.Segments)
          {
            // Dropdown segments get the dropdown class and every other segment gets the textbox
            // class; with SegmentBorders and three segments where one is a dropdown, two receive
            // "DESTBMultiSegTextBox" and one "DESTBMultiSegDropDownList".
            if (seg is DropDownListSegment)
              ((DropDownListSegment)seg).CssClass = lDDLStyle;
            else
              seg.CssClass = lTextBoxStyle;
          }
          fDesigner.AfterMultiPropertyChange(control);
        }

      }
    }

    public override int GetProductLicenseID(Control pControl)
    {
      return 3;
    }

    /// <summary>
    /// Returns placeholder HTML when there are no segments, or when GetNextVisibleSegment(0) finds
    /// no visible one; an empty string tells the caller to render normally.
    /// </summary>
    protected override string GetNotEnoughToOutput(Control pControl)
    {
      MultiSegmentDataEntry control = (MultiSegmentDataEntry)pControl;
      if (control.Segments.Count == 0)
        return FormatEmptyControl(control, "No segments defined." , true);
      else if (control.GetNextVisibleSegment(0) == null)
        return FormatEmptyControl(control, "No segments visible.", true);
      else
        return "";
    }
    /// <summary>
    /// Adds the base hidden names, then hides the submit target and the hint formatter properties
    /// when the InteractivePages check fails.
    /// </summary>
    protected override void DesignTimePropertiesToHide(ArrayList pProperties)
    {
      base.DesignTimePropertiesToHide(pProperties);
      if (! ProductLicensing.InteractivePagesFound)
      {
        // Exclude this property if the InteractivePages team is NOT licensed.
        pProperties.Add("EnterSubmitsControlID");
        // Remove the Hint properties
        pProperties.Add("SharedHintFormatterName");
        pProperties.Add("LocalHintFormatter");
      }
    }
    public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
    {
      return new MultiSegmentDataEntryDesignerActionList(pDesigner);
    }
  }
}
