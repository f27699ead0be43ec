/*
 * Designs validation summary controls and builds their smart-tag panel. GetNotEnoughToOutput
 * returns a placeholder when DisplayMode is None and an empty string otherwise. The action list
 * casts the component to BaseValidationSummary once, in its constructor, and adds four headers. It
 * then lists rows chosen by the component's state: AutoUpdateFirstShows only while AutoUpdate is
 * on, and HeaderText and DisplayMode only when the component is a ValidationSummary. Properties
 * read from the cached field and write back by name through SetPropertyValue.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Drawing.Design;



using System.Data.Design;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace GarlaNia.DES
{
  [SupportsPreviewControl(true)]
  public class ValidationSummaryDesigner : BaseDESDesigner
  {
    public override int GetProductLicenseID(System.Web.UI.Control pControl)
    {
      return 1;
    }

    /// <summary>
    /// The cast throws if the control is not a ValidationSummary; with DisplayMode None the
    /// placeholder carries the text "DisplayMode=None".
    /// </summary>
    protected override String GetNotEnoughToOutput(System.Web.UI.Control pControl)
    {
      ValidationSummary vs = (ValidationSummary) pControl;
      if (vs.DisplayMode == ValidationSummaryDisplayMode.None)
        return FormatEmptyControl(pControl, "DisplayMode=None", true);
      else
        return "";
    }

    protected override bool InBothFrameworks() { return true; }

    public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
    {
        return new ValidationSummaryDesignerActionList(pDesigner);
    }

    [ EditorBrowsable(EditorBrowsableState.Never) ]
    public class ValidationSummaryDesignerActionList : DESDesignerActionList
    {
      /// <summary>
      /// Set once from the designer's component; the constructor cast throws InvalidCastException
      /// for anything that is not a BaseValidationSummary.
      /// </summary>
      protected BaseValidationSummary fValidationSummary;

      public ValidationSummaryDesignerActionList(BaseDESDesigner pDesigner) : base(pDesigner)
      {
        fValidationSummary = (BaseValidationSummary) (pDesigner.Component);
      }
      
      protected override void  AddCategoryNames(DesignerActionItemCollection pItems)
      {
        base.AddCategoryNames(pItems);
        // Each second argument is the category key the rows below use: "Messages", "Appearance",
        // "Enabled" and "Behavior".
        pItems.Add(new DesignerActionHeaderItem("Error Message Formatting", "Messages"));
        pItems.Add(new DesignerActionHeaderItem("Appearance", "Appearance"));
        pItems.Add(new DesignerActionHeaderItem("When to use", "Enabled"));
        pItems.Add(new DesignerActionHeaderItem("Behavior", "Behavior"));
      }

      
      protected override void AddPropertyItems(DesignerActionItemCollection pItems)
      {
        base.AddPropertyItems(pItems);
        pItems.Add( new DesignerActionPropertyItem("Group", "Validation Group",
                     "Enabled", "(Propertyname: Group) The group(s) to which this control is associated. Multiple groups can be defined in a pipe delimited list."));
        pItems.Add(new DesignerActionPropertyItem("AutoUpdate", "Auto update",
                     "Behavior", "Allows an already visible ValidationSummary to keep updating its list as the user changes fields."));
        // AutoUpdateFirstShows depends on AutoUpdate, so its row is listed only when AutoUpdate is
        // true at the moment the items are built.
        if (fValidationSummary.AutoUpdate)
          pItems.Add(new DesignerActionPropertyItem("AutoUpdateFirstShows", "Auto update first shows",
                       "Behavior", "The first time the ValidationSummary appears."));
        pItems.Add( new DesignerActionPropertyItem("ScrollIntoView", "Scroll into view",
                     "Behavior", "Scroll the page to show the ValidationSummary when there is an error on page submit."));
        // The HeaderText and DisplayMode getters cast to ValidationSummary, so their rows are left
        // off for other BaseValidationSummary types.
        if (fValidationSummary is ValidationSummary)
        {
          pItems.Add(new DesignerActionPropertyItem("HeaderText", "HeaderText",
                       "Appearance", "The text that appears before the list."));
          pItems.Add(new DesignerActionPropertyItem("DisplayMode", "DisplayMode",
                       "Messages", "Determines how the list of error messages is formatted."));
        }
        pItems.Add(new DesignerActionPropertyItem("HyperLinkToFields", "HyperLink to fields",
                        "Messages", "Creates hyperlinks on each error message. When clicked, focus goes to the field with the error."));
      }

      /// <summary>
      /// Adds no commands beyond those of the base list.
      /// </summary>
      protected override void AddCommands(DesignerActionItemCollection pItems)
      {
        base.AddCommands(pItems);
      }

      /// <summary>
      /// Group is a single string; several groups go in one value separated by pipes, for example
      /// "login|signup".
      /// </summary>
      public string Group
      {
        get { return fValidationSummary.Group; }
        set { SetPropertyValue(fValidationSummary, "Group", value); }
      }

      public bool AutoUpdate
      {
        get { return fValidationSummary.AutoUpdate; }
        set { SetPropertyValue(fValidationSummary, "AutoUpdate", value); }
      }

      public AutoUpdateFirstShows AutoUpdateFirstShows
      {
        get { return fValidationSummary.AutoUpdateFirstShows; }
        set { SetPropertyValue(fValidationSummary, "AutoUpdateFirstShows", value); }
      }

      public bool HyperLinkToFields
      {
        get { return fValidationSummary.HyperLinkToFields; }
        set { SetPropertyValue(fValidationSummary, "HyperLinkToFields", value); }
      }

      public ScrollIntoViewStates ScrollIntoView
      {
        get { return fValidationSummary.ScrollIntoView; }
        set { SetPropertyValue(fValidationSummary, "ScrollIntoView", value); }
      }

      public string HeaderText
      {
        // Reached only through the row added under the ValidationSummary type test; on another
        // summary type this cast would throw.
        get { return ((ValidationSummary)fValidationSummary).HeaderText; }
        set { SetPropertyValue(fValidationSummary, "HeaderText", value); }
      }

      public ValidationSummaryDisplayMode DisplayMode
      {
        get { return ((ValidationSummary)fValidationSummary).DisplayMode; }
        set { SetPropertyValue(fValidationSummary, "DisplayMode", value); }
      }

    }  // ValidationSummaryDesignerActionList
  }  // ValidationSummaryDesigner
}
