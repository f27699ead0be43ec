using System;
using System.Collections;
using System.Drawing.Design;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace GarlaNia.DES
{
  /// <summary>
  /// Provide an extension component for the designer of BaseValidator.
  /// 
  /// DevelopmentLife: BaseValidatorDesigner.sdm
  /// </summary>
  [SupportsPreviewControl(true)]
  public class BaseValidatorDesigner : BaseDESDesigner
  {

    // used during rendering of Design-Time HTML only.
    private static RadioButtonList fTempRadioButtonList;
    private static CheckBoxList fTempCheckBoxList;


    /// <summary>
    /// Allow the license Id to be ConditionID sensitive
    /// </summary>
    /// <param name="pControl"></param>
    /// <returns></returns>
    public override int GetProductLicenseID(Control pControl)
    {
      // The cast throws InvalidCastException if this designer is attached to anything other than a
      // BaseValidator.
      BaseValidator lControl = (BaseValidator) pControl;
      int lProductLicense = 0;
      // A validator with no ValidatorAction or no Condition falls back to license ID 1; otherwise
      // the condition decides the license.
      if (lControl.ValidatorAction != null &&
        lControl.ValidatorAction.Condition != null)
        lProductLicense = lControl.ValidatorAction.Condition.ProductLicense;
      else
        lProductLicense = 1;
      return lProductLicense;
    }

    /// <summary>
    /// Get the HTML from the runtime instance, but in such a way that allows us to generate
    /// the "text to use when unassigned" without disturbing the actual RequiredFieldMarker
    /// object reference. 
    /// </summary>
    /// <param name="pControl"></param>
    /// <returns></returns>
    protected override string GetControlHtml(Control pControl)
    {
      BaseValidator lControl = (BaseValidator)pControl;
      string lReturn = "";
      // The marker is looked up by the naming rule "<validator ID>_RFM"; if no child has that ID,
      // rendering proceeds without the text swap.
      RequiredFieldMarker lRFM = (RequiredFieldMarker) Globals.FindChildControlByID(lControl,
        lControl.ID + "_RFM");

      // Both Text and TextLookupID are saved, because the swap below may change either and both
      // must be put back afterwards.
      string lOrig = lRFM != null ? lRFM.Text : "";
      string lOrigLookup = lRFM != null ? lRFM.TextLookupID : "";
      try
      {
        // PrepareText supplies the text shown while unassigned, so the design surface shows it
        // without keeping it on the marker.
        if (lRFM != null) lRFM.Text = lRFM.PrepareText();
        lReturn = base.GetControlHtml(pControl);
      }
      finally
      {
        // The restore sits in finally so that an exception from base rendering never leaves the
        // temporary text on the marker.
        if (lRFM != null) {
          lRFM.Text = lOrig;
          lRFM.TextLookupID = lOrigLookup;
        }
      }
      return lReturn;
    }

    /// <summary>
    /// Indicate if the design-time control can be resized by the designer.
    /// Some controls also implement .NET 1.0's SetHeight and SetWidth methods.
    /// 
    /// If a control implements SetHeight, you won't need to do anything here.
    /// If a control doesn't implement SetHeight, but does implement SetWidth, override this and return true.
    /// If a control doesn't implement either of these, override this and return false.
    /// </summary>
    public override bool AllowResize
    {
      get
      {
        // Default is to disallow any side-handles for resizing
        return false;
      }
    }


    /// <summary>
    /// Add properties that should not be seen by the designer if they are a known
    /// inherited property that isn't used here.
    /// </summary>
    /// <param name="pProperties"></param>
    protected override void DesignTimePropertiesToHide(ArrayList pProperties)
    {
      base.DesignTimePropertiesToHide(pProperties);
      // Only single-field validators are checked; a two-field validator keeps ReportErrorsAfter
      // visible even though it derives from the one-field type.
      if (this.Component is BaseOneFldValidator &&
           !(this.Component is BaseTwoFldValidator))
      {
        // These lists are created once, shared by all designer instances and never shown; they
        // only serve as samples for IsValidControl.
        if (fTempRadioButtonList == null) fTempRadioButtonList = new RadioButtonList();
        if (fTempCheckBoxList == null) fTempCheckBoxList = new CheckBoxList();

        BaseOneFldValidator lControl = (BaseOneFldValidator)this.Component;
        // ReportErrorsAfter is hidden only when the evaluated-control connection accepts neither a
        // RadioButtonList nor a CheckBoxList.
        if (!lControl.ControlToEvaluateConnection.IsValidControl(fTempRadioButtonList) &&
            !lControl.ControlToEvaluateConnection.IsValidControl(fTempCheckBoxList))
          pProperties.Add("ReportErrorsAfter");
      }
    }

    /// <summary>
    /// Determine if the control can be both client and server-side
    /// </summary>
    protected override bool InBothFrameworks()
    {
      return true;
    }

    public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
    {
      return new BaseValidatorDesignerActionList(pDesigner);
    }

    /// <summary>
    /// Support DesignerActivities such as linking to Help, Version and support online. .NET 2.0 only.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]

    public class BaseValidatorDesignerActionList : DESDesignerActionList
    {

      /// <summary>
      /// Report the control as a validator
      /// </summary>
      protected BaseValidator fValidator;

      /// <summary>
      /// Report the control if its an AnyValidator
      /// </summary>
      protected BaseAnyValidator fAnyValidator;

      /// <summary>
      /// Report the condition object, so it doesn't have to be cast over and over again.
      /// </summary>
      protected BaseCondition fCondition;

      protected string fErrorFormatterNames = "";

      public BaseValidatorDesignerActionList(BaseDESDesigner pDesigner) :
          base(pDesigner)
      {
        // fControl comes from the base action list; the cast throws if the designed control is not
        // a BaseValidator.
        fValidator = (BaseValidator)fControl;

        // fAnyValidator stays null for other validators, and every member that reads it then
        // requires a BaseAnyValidator.
        if (fControl is BaseAnyValidator)
          fAnyValidator = (BaseAnyValidator)fControl;

        // Condition is captured once at construction, so replacing the validator's condition later
        // is not reflected here.
        fCondition = fValidator.ValidatorAction.Condition;
      }
      /// <summary>
      /// Report the control as a Validator
      /// </summary>
      public BaseValidator Validator
      {
        get {
          return fValidator;
        }
      }


      /// <summary>
      /// Report the Condition object
      /// </summary>
      public BaseCondition Condition
      {
        get {
          return fCondition;
        }
      }


      /// <summary>
      /// Headers appear only for BaseAnyValidator, the same test that gates the property items
      /// below.
      /// </summary>
      protected override void AddCategoryNames(DesignerActionItemCollection pItems)
      {
        if (fControl is BaseAnyValidator)
        {
          pItems.Add(new DesignerActionHeaderItem("Condition"));
          pItems.Add(new DesignerActionHeaderItem("Appearance"));
          pItems.Add(new DesignerActionHeaderItem("When to use"));
        }
      }

      protected override void AddPropertyItems(DesignerActionItemCollection pItems)
      {
        if (fControl is BaseAnyValidator)
        {

          if (fControl is IDataTypeProperty)
            pItems.Add(new DesignerActionPropertyItem(
              "DataType", "DataType", "Condition", "The datatype which the string value of the control represents."));

          if (fControl is BaseOneFldValidator)
            pItems.Add(new DesignerActionPropertyItem(
              "ControlIDToEvaluate", "ControlID To Evaluate", "Condition", "The control whose value will be evaluated."));

          // The second control ID is shown only when its OrderedPropertyTabRules importance is
          // Required or Recommended, or when the attribute or property is absent.
          if (fControl is BaseTwoFldValidator)
          { // query OrderedPropertyTabRules SecondControlIDToEvaluate property to decide if it should be visible
            bool lVisible = true;

            PropertyInfo lProperty = fControl.GetType().GetProperty("SecondControlIDToEvaluate");
            if (lProperty != null)
            {
              object[] lAttr = lProperty.GetCustomAttributes(typeof(OrderedPropertyTabRulesAttribute), true);
              if (lAttr.Length > 0)
              {
                // Only the first matching attribute is read, and inherited attributes are
                // included.
                OrderedPropertyTabImportance lValue = ((OrderedPropertyTabRulesAttribute)lAttr[0]).fImportance;
                lVisible = lValue == OrderedPropertyTabImportance.Required
                  || lValue == OrderedPropertyTabImportance.Recommended;
              }
            }

            if (lVisible)
              pItems.Add(new DesignerActionPropertyItem(
                "SecondControlIDToEvaluate", "Second ControlID To Evaluate", "Condition", "The second control whose value will be evaluated."));
          }


          // Subclasses add their condition-specific items here, after the control IDs and before
          // the appearance items.
          AddConditionProperties(pItems);
          pItems.Add(new DesignerActionPropertyItem(
            "ErrorMessage", "Error Message", "Appearance", "The message shown on the validator when it determines an invalid case."));
          pItems.Add(new DesignerActionPropertyItem(
            "SummaryErrorMessage", "Error Message for the ValidationSummary", "Appearance",
           "(Propertyname: SummaryErrorMessage) The message shown on ValidationSummary when it determines an invalid case. If blank, \"Error Message\" is used."));
          // With no configured formatters the dropdown would be empty, so the item is left out.
          if (Globals.Config.ErrorFormatters.Count > 0)
            pItems.Add(new DesignerActionPropertyItem(
              "ErrorFormatterNames", "Error Formatter", "Appearance", "Determines the formatting the error message, such as textual or image with a popup message."));

          // PopupViewName is offered only for popup formatters, since its getter casts to
          // PopupErrorFormatter.
          if ((fAnyValidator.ErrorFormatter is PopupErrorFormatter))
            pItems.Add(new DesignerActionPropertyItem(
              "PopupViewName", "PopupView Name", "Appearance", "Determines which globally defined PopupView is used. Specify the name or use \"{DEFAULT}\" to select the name defined globally in DefaultErrorMessagePopupViewName."));


          // Text formatters, or any formatter whose Display is None, get the full Display choice;
          // other formatters get only the Static/Dynamic toggle in UseSpaceOnPage.
          if ((fAnyValidator.ErrorFormatter is TextErrorFormatter) ||
               fAnyValidator.ErrorFormatter.Display == ValidatorDisplay.None)
            pItems.Add(new DesignerActionPropertyItem(
              "Display", "Display", "Appearance", "Determines if the ErrorMessage is shown and when shown on the page, if it preallocates space on the page or not."));
          else
            pItems.Add(new DesignerActionPropertyItem(
              "UseSpaceOnPage", "When hidden, preserve space on the page", "Appearance", "(Propertyname: Display) Determines if the ErrorFormatter preserves its space on the page or not while it is hidden."));


          pItems.Add(new DesignerActionPropertyItem(
            "Group", "Validation Group", "When to use", "(Propertyname: Group) Group name for the validator. Submit button's group must match to validate."));
        }

      }

      /// <summary>
      /// Child classes for specific Add additional condition properties.
      /// </summary>
      /// <param name="pItems"></param>
      protected virtual void AddConditionProperties(DesignerActionItemCollection pItems)
      {

      }




      [Editor(typeof(DataType_TypeEditor), typeof(UITypeEditor))]
      [System.ComponentModel.Description("The datatype which the string value of the control represents.")]
      public string DataType
      {
        get {
          return ((IDataTypeProperty)fValidator).DataType;
        }
        set {
          SetPropertyValue(fValidator, "DataType", value);
        }
      }

      [Editor(typeof(ConditionControlIDTypeEditor), typeof(UITypeEditor))]
      public string ControlIDToEvaluate
      {
        get {
          return ((BaseOneFldValidator)fValidator).ControlIDToEvaluate;
        }
        set {
          SetPropertyValue(fValidator, "ControlIDToEvaluate", value);
        }
      }

      [Editor(typeof(ConditionSecondControlIDTypeEditor), typeof(UITypeEditor))]
      public string SecondControlIDToEvaluate
      {
        get {
          return ((BaseTwoFldValidator)fValidator).SecondControlIDToEvaluate;
        }
        set {
          SetPropertyValue(fValidator, "SecondControlIDToEvaluate", value);
        }
      }

      [Editor(typeof(ErrorMessageTypeEditor), typeof(UITypeEditor))]
      [System.ComponentModel.Description("The message shown on the validator when it determines an invalid case.")]
      public string ErrorMessage
      {
        get {
          return fAnyValidator.ErrorMessage;
        }
        set {
          SetPropertyValue(fValidator, "ErrorMessage", value);
        }
      }

      [System.ComponentModel.Description("The message shown on ValidationSummary when it determines an invalid case. If blank, ErrorMessage is used.")]
      [Editor(typeof(ErrorMessageTypeEditor), typeof(UITypeEditor))]
      public string SummaryErrorMessage
      {
        get {
          return fAnyValidator.SummaryErrorMessage;
        }
        set {
          SetPropertyValue(fValidator, "SummaryErrorMessage", value);
        }
      }


      [TypeConverter(typeof(ErrorFormatterTypeConverter))]
      public string ErrorFormatterNames
      {
        get {
          return fAnyValidator.ErrorFormatter.Name;
        }
        set {
          // Unknown names are rejected with a message box and the current formatter is kept.
          BaseErrorFormatter lFound = Globals.Config.ErrorFormatters.Find(value);
          if (lFound != null)
          {
            // Picking the formatter already in use does nothing, which keeps its customized
            // settings.
            if (lFound.Name != fAnyValidator.ErrorFormatter.Name)
            {
              ValidatorDisplay lDisplay = fAnyValidator.ErrorFormatter.Display;
              // A clone is assigned so that changes on this validator do not alter the shared
              // configured formatter.
              SetPropertyValue(fValidator, "ErrorFormatter", lFound.Clone());
              // restore the Display value from the last ErrorFormatter. This allows you to set
              // the ErrorFormatter for the whole group, without designing it for each control.
              SetPropertyValue(fAnyValidator.ErrorFormatter, "Display", lDisplay);
            }
          }
          else
            System.Windows.Forms.MessageBox.Show("The name [" + value + @"] is not a known ErrorFormatter. Use the dropdownlist on this field to select a known ErrorFormatter.");
        }
      }

      public ValidatorDisplay Display
      {
        get {
          return fAnyValidator.ErrorFormatter.Display;
        }
        set {
          SetPropertyValue(fAnyValidator.ErrorFormatter, "Display", value);
        }
      }

      public bool UseSpaceOnPage
      {
        get {
          // Static means space is reserved while hidden; anything else, None included, reads as
          // false.
          return fAnyValidator.ErrorFormatter.Display == ValidatorDisplay.Static;
        }
        set {
          // Setting false always yields Dynamic, never None.
          SetPropertyValue(fAnyValidator.ErrorFormatter, "Display", value ? ValidatorDisplay.Static : ValidatorDisplay.Dynamic);
        }
      }

      [Editor(typeof(ErrorMessagePopupViewTypeEditor), typeof(UITypeEditor))]
      public string PopupViewName
      {
        get {
          return ((PopupErrorFormatter)fAnyValidator.ErrorFormatter).PopupViewName;
        }
        set {
          SetPropertyValue(fAnyValidator.ErrorFormatter, "PopupViewName", value);
        }
      }

      public string Group
      {
        get {
          return fAnyValidator.Group;
        }
        set {
          SetPropertyValue(fValidator, "Group", value);
        }
      }



      /// <summary>
      /// Add Commands to this list that are associated with specific functions in the control.
      /// </summary>
      protected override void AddCommands(DesignerActionItemCollection pItems)
      {
        base.AddCommands(pItems);
        AddConditionCommands(pItems);
        pItems.Add(new DesignerActionMethodItem(this, "SetErrorFormatter",
              "ErrorFormatter Editor", "Appearance", "There are many properties associated with the ErrorFormatter to further customize its appearance.", true));
        pItems.Add(new DesignerActionMethodItem(this, "SetEnabler",
             "Select an Enabler Condition", "When to use", "Enable or disable the validator based on some condition of the page.", true));
        // A null Enabler means the validator is always enabled.
        if (fAnyValidator != null)
        {
          if (fAnyValidator.Enabler == null)
            pItems.Add(new DesignerActionTextItem("Current Enabler: No condition defined - Always enabled.", "When to use"));
          else
            pItems.Add(new DesignerActionTextItem("Current Enabler: " + fAnyValidator.Enabler.Describe(), "When to use"));
        }
      }

      /// <summary>
      /// Provide an extra sections that contains commands that reference condition properties that apply
      /// to specific validators.
      /// </summary>
      /// <param name="pItems"></param>
      protected virtual void AddConditionCommands(DesignerActionItemCollection pItems)
      {

      }

      public void SetEnabler()
      {
        // The edit runs only when BeforePropertyChange allows it, and AfterPropertyChange is
        // skipped otherwise.
        if (BeforePropertyChange(fValidator))
        {
          RunUITypeEditor.EditValue(fDesigner, fValidator, "Enabler");
          AfterPropertyChange(fValidator);
        }
      }

      public void SetErrorFormatter()
      {
        if (BeforePropertyChange(fValidator))
        {
          RunUITypeEditor.EditValue(fDesigner, fValidator, "ErrorFormatter");
          AfterPropertyChange(fValidator);
        }
      }

    }


    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ErrorFormatterTypeConverter : DropDownListTypeConverter
    {
      public override void FillInList(ArrayList pList)
      {
        ErrorFormatterCollection lList = Globals.Config.ErrorFormatters;
        BaseErrorFormatter lItem;
        // Names are listed in the order the collection's Keys enumerate.
        foreach (string lKey in lList.Keys)
        {
          lItem = (BaseErrorFormatter)lList[lKey];
          pList.Add(lItem.Name);
        }
      }
    }

  }
}
