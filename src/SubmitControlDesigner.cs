/*
 * Design-time support for button-like controls such as Button, LinkButton and ImageButton. While
 * the base produces design-time HTML, the designer gives an empty Text a temporary bracketed ID.
 * It hides properties depending on which products ProductLicensing reports. It also rewrites the
 * descriptors of Text, CommandName, CommandArgument, CausesValidation and OnClientClick with a
 * category, a tab rule and, for most, a string editor. The nested action list builds smart-tag
 * items that vary with the control type, the licenses found and the current CausesValidation
 * value. Each of its properties reads through a cast of fControl and writes by name through
 * SetPropertyValue.
 */
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing; // Size, Point, Rectangle
using System.Drawing.Design;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;

namespace GarlaNia.DES {
  public class SubmitControlDesigner: BaseDESDesigner
  {

    public SubmitControlDesigner()
    {
    }

    /// <summary>
    /// Text is looked up by reflection, so any control type can pass through. Example: a control
    /// with ID Save and empty Text renders as '[Save]', and its Text is set back to the empty
    /// string in the finally block, even if rendering throws. A non-empty Text is left untouched
    /// and never rewritten.
    /// </summary>
    public override string GetDesignTimeHtml() 
    {

      // LinkButton and Button require a Text property to render. We need to assigned one to pass the
      // tests.
      Control lControl = ViewControl;
      string lSavedText = "";
      PropertyInfo lText = lControl.GetType().GetProperty("Text");
      if (lText != null)
      {
        // 'as string' turns a null or non-string value into null. The null checks then skip both
        // the substitution and the restore.
        lSavedText = lText.GetValue(lControl, null) as string;
        if ( lSavedText != null && lSavedText.Length == 0)
          lText.SetValue(lControl, "["+lControl.ID+"]", null);
      }
      try
      {
        return base.GetDesignTimeHtml();
      }
      finally
      {
        // Repeats the substitution's test, so the restore only undoes a change that was actually
        // made.
        if (lText != null && lSavedText != null && lSavedText.Length==0)
          lText.SetValue(lControl, lSavedText, null);
      }
    }

    /// <summary>
    /// ValidationGroup is hidden under every license. The other names are hidden only when
    /// InteractivePagesFound is false, and SkipPostBackEventsWhenInvalid only when
    /// ProValidationFound is false.
    /// </summary>
    protected override void DesignTimePropertiesToHide(ArrayList pProperties) {
      base.DesignTimePropertiesToHide (pProperties);
      if (! ProductLicensing.InteractivePagesFound)
      {
        pProperties.Add ("DisableOnSubmit");
        pProperties.Add ("ConfirmMessage");
        pProperties.Add ("Hint");
        pProperties.Add ("HintLookupID");
        pProperties.Add ("HintHelp");
        pProperties.Add ("HintHelpLookupID");
        pProperties.Add ("SharedHintFormatterName");
        pProperties.Add ("LocalHintFormatter");
        pProperties.Add ("MultipleImages");
        pProperties.Add ("WhenDisabledCssClass");
        pProperties.Add ("WhenDisabledImageUrl");
      }

      if (! ProductLicensing.ProValidationFound)
        pProperties.Add ("SkipPostBackEventsWhenInvalid");

      pProperties.Add ("ValidationGroup");
    }

    /// <summary>
    /// Each replaced entry wraps the existing descriptor with TypeDescriptor.CreateProperty, which
    /// keeps how the value is read and written and adds the listed attributes.
    /// </summary>
    protected override void PreFilterProperties(System.Collections.IDictionary pProperties) {

      base.PreFilterProperties (pProperties);

      PropertyDescriptor lProperty = null;

      if (! (this.Component is ImageButton))                           // ImageButton does not have Text
      {
        lProperty = (PropertyDescriptor)pProperties["Text"];
        // Text is replaced only when present. Its new default value is the short type name of the
        // component, e.g. 'Button' for a component whose type is named Button.
        if (lProperty != null)
          pProperties["Text"] = TypeDescriptor.CreateProperty(this.Component.GetType(), lProperty,
            new CategoryAttribute("Content"),
            new OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance.Required, 10),
            new EditorAttribute(typeof(StringTypeEditor), typeof(UITypeEditor)),
            new System.ComponentModel.DefaultValueAttribute(this.Component.GetType().Name) );
      }

      // CommandName, CommandArgument and CausesValidation are replaced without a null check, so
      // this designer relies on the component exposing all three.
      lProperty = (PropertyDescriptor)pProperties["CommandName"];
      pProperties["CommandName"] = TypeDescriptor.CreateProperty(this.Component.GetType(), lProperty,
          new CategoryAttribute("Postback"),
          new OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance.Recommended, 10),
          new EditorAttribute(typeof(StringTypeEditor), typeof(UITypeEditor)));

      lProperty = (PropertyDescriptor)pProperties["CommandArgument"];
      pProperties["CommandArgument"] = TypeDescriptor.CreateProperty(this.Component.GetType(), lProperty,
          new CategoryAttribute("Postback"),
          new OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance.Recommended,20),
          new EditorAttribute(typeof(StringTypeEditor), typeof(UITypeEditor)));

      lProperty = (PropertyDescriptor)pProperties["CausesValidation"];
      pProperties["CausesValidation"] = TypeDescriptor.CreateProperty(this.Component.GetType(), lProperty,
          new CategoryAttribute("Validation"),
          new OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance.Recommended, 50) );

      // OnClientClick is replaced only when the dictionary holds it, like Text above.
      lProperty = (PropertyDescriptor)pProperties["OnClientClick"];
      if (lProperty != null)
        pProperties["OnClientClick"] = TypeDescriptor.CreateProperty(this.Component.GetType(), lProperty,
          new CategoryAttribute("Behavior"),
          new OrderedPropertyTabRulesAttribute(OrderedPropertyTabImportance.SometimesUsed, 50));

    }

    protected override bool InBothFrameworks () {
      return true;
    }


    public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner) {
      return new SubmitControlDesignerActionList (pDesigner);
    }


    [EditorBrowsable(EditorBrowsableState.Never)]
    public class SubmitControlDesignerActionList : DESDesignerActionList {
      public SubmitControlDesignerActionList(BaseDESDesigner pDesigner) : base (pDesigner) {
      }

      protected override void AddCategoryNames(DesignerActionItemCollection pItems) {
        base.AddCategoryNames (pItems);
        pItems.Add (new DesignerActionHeaderItem ("Content", "Content"));
        pItems.Add (new DesignerActionHeaderItem ("Postback", "Postback"));
        pItems.Add (new DesignerActionHeaderItem ("Appearance", "Appearance"));
        pItems.Add (new DesignerActionHeaderItem ("Validation", "Validation"));
        pItems.Add (new DesignerActionHeaderItem ("Behavior", "Behavior"));
      }

      /// <summary>
      /// Items depend on the control type and the licenses found. Example: a Button with
      /// ProValidationFound true, CausesValidation true and InteractivePagesFound false gets Text,
      /// CommandName, CommandArgument, CausesValidation, Group, SkipPostBackEventsWhenInvalid and
      /// CssClass after the base items. Turning CausesValidation off removes Group and
      /// SkipPostBackEventsWhenInvalid from that list.
      /// </summary>
      protected override void AddPropertyItems(DesignerActionItemCollection pItems) {
        base.AddPropertyItems (pItems);

        if (fControl is Button || fControl is LinkButton)
          pItems.Add (new DesignerActionPropertyItem ("Text", "Text", "Content", "The text shown on the button."));
         if (fControl is ImageButton)
         {
           pItems.Add(new DesignerActionPropertyItem ("ImageUrl", "Image Url", "Content", "The Url to the image file."));
           pItems.Add(new DesignerActionPropertyItem ("AlternateText", "Alternate Text", "Content", "The text shown on the button when the image cannot be loaded."));

           pItems.Add(new DesignerActionPropertyItem ("MultipleImages", "Images supplied for pressed and mouseover", "Content",
             "(Propertyname: MultipleImages) Use when you have images for pressed and mouseover effects. The ImageUrl points to the normal graphic. Pressed and MouseOver are files in the same folder with the \"Pressed\" and \"MouseOver\" inserted in name, just before the file extension."));

         }

         pItems.Add(new DesignerActionPropertyItem ("CommandName", "CommandName", "Postback", "The command sent to the Command event on postback."));
         pItems.Add(new DesignerActionPropertyItem ("CommandArgument", "CommandArgument", "Postback", "The argument associated with the command name sent to the Command event on postback."));

        if (ProductLicensing.ProValidationFound)
        {
          pItems.Add (new DesignerActionPropertyItem ("CausesValidation", "Causes validation", "Validation", "Determines if validators are evaluated when the button is clicked."));

          // Group and SkipPostBackEventsWhenInvalid are offered only while the control's
          // CausesValidation is true. The cast to IDESSubmitControl throws for a control that does
          // not implement it.
          if (((IDESSubmitControl)fControl).CausesValidation)
          {
            pItems.Add (new DesignerActionPropertyItem ("Group", "Validation Group", "Validation", 
              "(Propertyname: Group) This control evaluates validators with the same group name."));
            pItems.Add (new DesignerActionPropertyItem ("SkipPostBackEventsWhenInvalid", "Skip PostBack events when invalid", "Validation",
              "Determines if buttons fire their server-side Click and Command events when IsValid is false."));
          }
        }
        pItems.Add (new DesignerActionPropertyItem ("CssClass", "Style sheet class name", "Appearance", 
              "(Propertyname: CssClass) The style sheet class name that establishes the appearance."));

        if (ProductLicensing.InteractivePagesFound)
        {
          pItems.Add (new DesignerActionPropertyItem ("ConfirmMessage", "Confirm message", "Behavior", "The text for a confirmation messagebox that appears when this button is clicked."));
          pItems.Add (new DesignerActionPropertyItem ("DisableOnSubmit", "Disable on submit", "Behavior",
            "When checked, the control will be disabled after the page submits."));
          
        }

      }



      /// <summary>
      /// Adds no commands beyond those from the base list.
      /// </summary>
      protected override void AddCommands(DesignerActionItemCollection pItems) {
        base.AddCommands (pItems);
      }

      [ Description("The text shown on the button.")]
      [ Editor (typeof(StringTypeEditor), typeof(UITypeEditor))] 
      public string Text
      {
        // Returns an empty string for controls that are neither Button nor LinkButton.
        // AddPropertyItems offers Text only for those two types.
        get 
        {
          if (fControl is Button)
            return ((Button)fControl).Text;
          else if (fControl is LinkButton)
            return ((LinkButton)fControl).Text;
          else
            return "";
        }
        set 
        {
          SetPropertyValue ((Control)fControl, "Text", value);
        }
      }

      /// <summary>
      /// ImageUrl, AlternateText and MultipleImages cast fControl to ImageButton. AddPropertyItems
      /// offers them only when fControl is an ImageButton, and the cast would throw for any other
      /// control.
      /// </summary>
      [ Editor (typeof(System.Web.UI.Design.ImageUrlEditor), typeof(UITypeEditor))]
      public string ImageUrl
      {
        get  { return ((ImageButton)fControl).ImageUrl; }
        set  { SetPropertyValue ((Control)fControl, "ImageUrl", value); }
      }
      [ Description("The text shown on the button when the image cannot be loaded.")]
      [ Editor (typeof(StringTypeEditor), typeof(UITypeEditor))]
      public string AlternateText
      {
        get  { return ((ImageButton)fControl).AlternateText; }
        set  { SetPropertyValue ((Control)fControl, "AlternateText", value); }
      }
      public bool MultipleImages
      {
        get  { return ((ImageButton)fControl).MultipleImages; }
        set  { SetPropertyValue ((Control)fControl, "MultipleImages", value); }
      }

      /// <summary>
      /// Edits the control's Group property by name through SetPropertyValue. ValidationGroup is
      /// hidden from the property grid in DesignTimePropertiesToHide.
      /// </summary>
      [ Editor (typeof(StringTypeEditor), typeof(UITypeEditor))]
      [ Description("This control evaluates validators with the same group name. Use '*' to evaluate ALL validators on the page.")]
      public string Group 
      {
        get  { return ((IDESSubmitControl)fControl).Group; }
        set  { SetPropertyValue ((Control)fControl, "Group", value); }
      }

      /// <summary>
      /// CommandName and CommandArgument read through IButtonControl, so they work for any control
      /// type implementing that interface.
      /// </summary>
      public string CommandName 
      {
        get  { return ((IButtonControl)fControl).CommandName; }
        set  { SetPropertyValue ((Control)fControl, "CommandName", value); }
      }
      public string CommandArgument 
      {
        get  { return ((IButtonControl)fControl).CommandArgument; }
        set  { SetPropertyValue ((Control)fControl, "CommandArgument", value); }
      }
      public bool CausesValidation
      {
        get  { return ((IDESSubmitControl)fControl).CausesValidation; }
        set  { SetPropertyValue ((Control)fControl, "CausesValidation", value); }
      }
      public string CssClass
      {
        get  { return ((WebControl)fControl).CssClass; }
        set  { SetPropertyValue ((Control)fControl, "CssClass", value); }
      }
      [ Editor (typeof(StringTypeEditor), typeof(UITypeEditor))] 
      [ Description("The text for a confirmation messagebox that appears when this button is clicked.")]
      public string ConfirmMessage
      {
        get  { return ((IDESSubmitControl)fControl).ConfirmMessage; }
        set  { SetPropertyValue ((Control)fControl, "ConfirmMessage", value); }
      }
      public bool DisableOnSubmit
      {
        get  { return ((IDESSubmitControl)fControl).DisableOnSubmit; }
        set  { SetPropertyValue ((Control)fControl, "DisableOnSubmit", value); }
      }
      
      /// <summary>
      /// Offered in the panel only when ProValidationFound and CausesValidation are both true. It
      /// is hidden from the property grid when ProValidationFound is false.
      /// </summary>
      public TrueFalseDefault SkipPostBackEventsWhenInvalid
      {
        get  { return ((IDESSubmitControl)fControl).SkipPostBackEventsWhenInvalid; }
        set  { SetPropertyValue ((Control)fControl, "SkipPostBackEventsWhenInvalid", value); }
      }
      
      /// <summary>
      /// Replaces the base list's UserGuideID with a fixed value.
      /// </summary>
      protected override int UserGuideID () {
        return 4;
      }
  }
  }
}
