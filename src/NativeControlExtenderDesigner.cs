/*
 * Supplies design-time support for a NativeControlExtender. In the designer it appears as a grey
 * placeholder with an icon and a caption naming the extended control, and it offers a smart-tag
 * action list. The designer hides property names from the grid when ProductLicensing reports a
 * feature missing, and the nested action list applies the same checks when choosing which headers
 * and items to show. The action list caches the extender from the designer's Component in its
 * constructor. Its properties read that instance and write through SetPropertyValue. Which Submit
 * and Hints items appear also depends on whether the extended control is a button and on which
 * hint or tooltip fields already hold text.
 */
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.Design;

using GarlaNia.DES;

#region NativeControlExtenderDesigner Class
namespace GarlaNia.DES
{
  #region Class
  /// <summary>
  /// Designer for a NativeControlExtender that renders no HTML of its own. It supplies the
  /// background colour, image path, resource name and caption text through overrides of
  /// BaseNoHTMLDesigner, and adds property hiding and the action list.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class NativeControlExtenderDesigner : BaseNoHTMLDesigner
  {
    #region GetXXXX Functions
    protected override Color GetBackgroundColor()
    {
      return Color.Gainsboro;
    }

    protected override string GetImageURL()
    {
      return "Interactive Pages/NCEDesignMode.bmp";
    }

    protected override string GetResourceName()
    {
      return "DesignMode.NoHTMLControlIcons.NCEDesignMode.bmp";
    }

    /// <summary>
    /// Builds extra caption text that begins with an HTML non-breaking space entity, so it is meant
    /// for HTML output. For ControlIDToExtend "Button1" it returns "&amp;nbsp;for Button1"; for an
    /// empty ID it returns the [unassigned] notice instead.
    /// </summary>
    protected override string AdditionalText()
    {
      NativeControlExtender aNCE = (NativeControlExtender)Component;
      if (aNCE.ControlIDToExtend.Length == 0)
        return "&nbsp;ControlIDToExtend=[unassigned]";

      return "&nbsp;for " + aNCE.ControlIDToExtend;
    }

    /// <summary>
    /// Calls the base first so its entries stay in the list, then appends more property names to
    /// hide. Without InteractivePages, twelve hint, tooltip, confirm and submit properties are
    /// added. Without ProValidation, the three Group and AutoPostBack properties are added. With
    /// both found, nothing is appended beyond the base's entries.
    /// </summary>
    protected override void DesignTimePropertiesToHide(ArrayList pProperties)
    {
      base.DesignTimePropertiesToHide(pProperties);

      if (!ProductLicensing.InteractivePagesFound)
      {
        pProperties.Add("EnterSubmitsControlID");
        pProperties.Add("Hint");
        pProperties.Add("HintLookupID");
        pProperties.Add("HintHelp");
        pProperties.Add("HintHelpLookupID");
        pProperties.Add("SharedHintFormatterName");
        pProperties.Add("LocalHintFormatter");
        pProperties.Add("ChangeMonitorGroups");
        pProperties.Add("ToolTipUsesPopupViewName");
        pProperties.Add("ConfirmMessage");
        pProperties.Add("ConfirmMessageLookupID");
        pProperties.Add("DisableOnSubmit");
      }

      if (!ProductLicensing.ProValidationFound)
      {
        pProperties.Add("Group");
        pProperties.Add("AutoPostBackValidates");
        pProperties.Add("AutoPostBackTracksFocus");
      }

    }

    /// <summary>
    /// Returns a new action list bound to the given designer. The designer's Component must be a
    /// NativeControlExtender, or the list's constructor throws on the cast.
    /// </summary>
    public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
    {
      return new NativeControlExtenderDesignerActionList(pDesigner);
    }
    #endregion
  #region Class Class NativeControlExtenderDesignerActionList
    /// <summary>
    /// Smart-tag panel for the extender. Each DesignerActionPropertyItem added below names one of
    /// this class's public properties, which the designer action framework looks up by name, so
    /// renaming a property here means changing its item string too.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class NativeControlExtenderDesignerActionList : DESDesignerActionList
    {
      #region Fields
      /// <summary>
      /// The extender being designed, cast once from the designer's Component; every property
      /// getter below reads from it.
      /// </summary>
      protected NativeControlExtender fNCE;
      #endregion

      #region Constructor
      public NativeControlExtenderDesignerActionList(BaseDESDesigner pDesigner)
        :base(pDesigner)
      {
        fNCE = (NativeControlExtender)pDesigner.Component;
      }
      #endregion

      #region Public Overrides
      /// <summary>
      /// Declares the category headers. The second argument of each header is the category name
      /// that property items give to be grouped under it. The Hints header is added only when
      /// InteractivePages is found, which matches the condition guarding the Hints items in
      /// AddPropertyItems.
      /// </summary>
      protected override void AddCategoryNames(DesignerActionItemCollection pItems)
      {
        base.AddCategoryNames(pItems);

        pItems.Add(
          new DesignerActionHeaderItem("The control to extend with DES features",
          "Control To Extend"));
        pItems.Add(
          new DesignerActionHeaderItem("Submit The Page", "Submit"));
        if (ProductLicensing.InteractivePagesFound)
        {
          pItems.Add(
            new DesignerActionHeaderItem("Hints and Tooltips", "Hints"));
        }
      }
      /// <summary>
      /// Adds items in a fixed order: the control ID first, then Submit items gated by license
      /// flags and by the kind of control being extended, then the Hint and ToolTip groups, which
      /// exclude each other.
      /// </summary>
      protected override void AddPropertyItems(DesignerActionItemCollection pItems)
      {
        base.AddPropertyItems(pItems);

        // isButton starts true so that, with no control assigned, the button-only DisableOnSubmit
        // is offered, and isControlSet then lets the non-button items be offered as well. Trace:
        // with no control, isButton is true and isControlSet false, so all three Submit items
        // appear. A button shows only DisableOnSubmit. Any other control shows only
        // AutoPostBackValidates and EnterSubmitsControlID.
        bool isButton = true;
        bool isControlSet = (fNCE.ControlToExtend != null);
        if (isControlSet)
          isButton = fNCE.IsControlToExtendAButton();

        pItems.Add(
          new DesignerActionPropertyItem("ControlIDToExtend",
          "Control ID",
          "Control To Extend",
          "The control to extend with DES features."));

        #region Validation Items
        if (ProductLicensing.ProValidationFound)
        {
          pItems.Add(
            new DesignerActionPropertyItem("Group",
            "Validation Group name",
            "Submit",
            "(Propertyname:Group) Runs validators whose Group property matches this one when the Control To Extend attempts to submit the page. Use '*' to run all validators on the page."));
        }
        #endregion
        #region Interactive Pages items
        if (ProductLicensing.InteractivePagesFound)
        {
          pItems.Add(
            new DesignerActionPropertyItem("ConfirmMessage",
            "Confirm Message",
            "Submit",
            "Prompts to confirm that you want to submit the page. "));

          #region ControlToExtend is button items
          if (ProductLicensing.InteractivePagesFound)
          {
            if (isButton)
              pItems.Add(
                new DesignerActionPropertyItem("DisableOnSubmit",
                "Disable On Submit",
                "Submit",
                "When ControlToExtend is a button, the control will be disabled after the page submits."));
          }
          #endregion
        }

        #region AutoPostBack items
          if (ProductLicensing.ProValidationFound)
          {
            // Offered unless the extended control is known to be a button.
            if (!isButton || !isControlSet)
              pItems.Add(
                new DesignerActionPropertyItem("AutoPostBackValidates",
                "AutoPostBack Validates",
                "Submit",
                "When ControlToExtend is using AutoPostBack, this determines if validation must succeed to post back."));
          }
          #endregion

          #region EnterSubmitsControlID
          if (ProductLicensing.InteractivePagesFound)
          {
            if (!isButton || !isControlSet)
              pItems.Add(
                new DesignerActionPropertyItem("EnterSubmitsControlID",
                "Enter key submits this Control ID",
                "Submit",
                "EnterSubmitsControlID points to a button or control that will be clicked when Enter is pressed."));
          }
          #endregion
        #endregion

        #region Interactive Panels
        if (ProductLicensing.InteractivePagesFound)
        {
          #region Hint
          // Hint items are offered only while no tooltip text or tooltip lookup ID is set, and the
          // ToolTip items below only while all four hint fields are empty. With everything empty,
          // both groups appear; once either side has text, the other group is hidden.
          if (fNCE.ToolTip.Length == 0 && fNCE.ToolTipLookupID.Length == 0)
          {
            pItems.Add(
              new DesignerActionPropertyItem("Hint",
              "Hint",
              "Hints",
              "The text of the hint. It can contain HTML."));
            pItems.Add(
              new DesignerActionPropertyItem("HintHelp",
              "HintHelp",
              "Hints",
              "Provides data for use by the Help Button or other feature on the Popup Hint box."));
          }
          #endregion

          #region ToolTip
          if (fNCE.Hint.Length == 0 && fNCE.HintLookupID.Length == 0 &&
            fNCE.HintHelp.Length == 0 && fNCE.HintHelpLookupID.Length == 0)
          {
            pItems.Add(
              new DesignerActionPropertyItem("ToolTip",
              "ToolTip",
              "Hints",
              "Provides a ToolTip for the Control to Extend."));
            pItems.Add(
              new DesignerActionPropertyItem("ToolTipUsesPopupViewName",
              "ToolTip uses this PopupViewName",
              "Hints",
              "When using a tooltip and you want the standard tooltip replaced by a PopupView, this determines which globally defined PopupView is used."));
          }
          #endregion
        }
        #endregion
      }
      #endregion
      
      #region Additional Properties
      /// <summary>
      /// Like every property below, the getter reads the cached extender, and the setter passes the
      /// property's own name and the new value to SetPropertyValue rather than assigning the
      /// extender directly. The name string must match the member for the change to reach the right
      /// property.
      /// </summary>
      [Editor(typeof(NCEControlConnectionTypeEditor), typeof(UITypeEditor))]
      public string ControlIDToExtend
      {
        get { return fNCE.ControlIDToExtend; }
        set
        {
          SetPropertyValue(fControl, "ControlIDToExtend", value);
        }
      }

      [Description("Runs validators whose Group property matches this one when the Control To Extend attempts to submit the page. Use '*' to run all validators on the page.")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public string Group
      {
        get { return fNCE.Group; }
        set
        {
          SetPropertyValue(fControl, "Group", value);
        }
      }

      public AutoPostBackValidates AutoPostBackValidates
      {
        get { return fNCE.AutoPostBackValidates; }
        set
        {
          SetPropertyValue(fControl, "AutoPostBackValidates", value);
        }
      }

      [Description("Prompts to confirm that you want to submit the page. Overrides the default Confirm message of GarlaNia.DES.Globals.Page.ConfirmMessage when assigned. Use this when individual buttons need different messages.")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public string ConfirmMessage
      {
        get { return fNCE.ConfirmMessage; }
        set
        {
          SetPropertyValue(fControl, "ConfirmMessage", value);
        }
      }
      public bool DisableOnSubmit
      {
        get { return fNCE.DisableOnSubmit; }
        set
        {
          SetPropertyValue(fControl, "DisableOnSubmit", value);
        }
      }

      [Editor(typeof(ControlConnectionTypeEditor), typeof(UITypeEditor))]
      public string EnterSubmitsControlID
      {
        get { return fNCE.EnterSubmitsControlID; }
        set
        {
          SetPropertyValue(fControl, "EnterSubmitsControlID", value);
        }
      }

      [Description("When using the Hint feature, this is the text of the hint. It can contain HTML. If blank, the Control to extend's ToolTip will be used. Use HintLookupID to localize the hint.")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public string Hint
      {
        get { return fNCE.Hint; }
        set
        {
          SetPropertyValue(fControl, "Hint", value);
        }
      }

      [Description("Provides data for use by the Help Button or other feature on the Popup Hint box. Its use depends on HintPopupView.HintButtonAction. For Append and Replace, it is actual text to show in the box. For Title, it replaces the title. For HyperLink or Script, it replaces the token {0} in the HintPopupView's HyperlinkUrlForHelpButton or ScriptForHelpButton properties.")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public string HintHelp
      {
        get { return fNCE.HintHelp; }
        set
        {
          SetPropertyValue(fControl, "HintHelp", value);
        }
      }


      [Description("Provides a ToolTip for the Control to Extend. It can be used as a traditional tooltip or with a PopupView tooltip box by using TooltipPopupViewName and setting HintManager.EnableToolTipsUsePopupViews to True.")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public string ToolTip
      {
        get { return fNCE.ToolTip; }
        set
        {
          SetPropertyValue(fControl, "ToolTip", value);
        }
      }

      [Description("When using a tooltip and you want the standard tooltip replaced by a PopupView, this determines which globally defined PopupView is used. Specify the name, \"\" to use the standard tooltip, or \"{DEFAULT}\" to select the name defined globally in DefaultToolTipPopupViewName. Tooltips are only converted to PopupViews based on the HintManager.EnableToolTipsUsePopupViews property.")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public string ToolTipUsesPopupViewName
      {
        get { return fNCE.ToolTipUsesPopupViewName; }
        set
        {
          SetPropertyValue(fControl, "ToolTipUsesPopupViewName", value);
        }
      }
      #endregion

      protected override int UserGuideID()
      {
        return 0;
      }
    }
  #endregion

  }
  #endregion
}
#endregion
