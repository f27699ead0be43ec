using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Drawing.Design;

namespace GarlaNia.DES
{
   #region FSCOnCommand
   /// <summary>
   /// Applies a new set of attributes, styles and values to a control in response to 
   /// the result of a Condition, much like the normal Field State Controller. The 
   /// difference is this control only handles one control's appearance. It uses a 
   /// command button to run the action.
   /// </summary>
   /// <remarks>When no Condition is assigned, one that always returns true is used.
   /// </remarks>
   [Designer(typeof(FSCOnCommandDesigner))]
   public class FSCOnCommand : FieldStateController
   {
      /// <summary>
      /// A value you assign to certain properties to indicate that the Actions for
      /// ConditionTrue and ConditionFalse will ignore that property. Here's a list of properties
      /// where this applies:
      /// CssClass, FieldValue, InnerHTMLState and URL
      /// </summary>
      public const string cIgnoreValueToken = "{IGNORE}";


      public FSCOnCommand()
      {
      }


      /// <summary>
      /// Constructor. Provide the Condition and the ControlIDToChange.
      /// </summary>
      /// <param name="pEnabler">The Condition to use to determine the result.</param>
      /// <param name="pControlIDToChange">The ID of the control to apply changes to.</param>
      public FSCOnCommand(BaseCondition pEnabler, string pControlIDToChange)
         : base((BaseCondition)null, pEnabler, pControlIDToChange)
      {
      }

      /// <summary>
      /// Constructor. Provide the Condition and the ControlToChange.
      /// </summary>
      /// <param name="pEnabler">The Condition to use to determine the result.</param>
      /// <param name="pControlToChange">The control to apply changes to.</param>
      public FSCOnCommand(BaseCondition pEnabler, Control pControlToChange)
         : base((BaseCondition)null, pEnabler, pControlToChange)
      {
      }

      /// <summary>
      /// Ignored in this control
      /// </summary>
      [Browsable(false)]
      [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
      [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
      public override BaseCondition Condition
      {
         get
         {
            return base.Condition;
         }
         set
         {
            base.Condition = value;
         }
      }

      /// <summary>
      /// The StateSettings to apply when the Condition evaluates to true.
      /// It is built from the properties of this control.
      /// </summary>
      [Browsable(false)]
      [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
      [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
      public override StateSettings ConditionTrue
      {
         get
         {
            return base.ConditionTrue;
         }
      }



      /// <summary>
      /// The StateSettings to apply when the Condition evaluates to false.
      /// It is built from the properties of this control.
      /// </summary>
      [Browsable(false)]
      [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
      [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
      public override StateSettings ConditionFalse
      {
         get
         {
            return base.ConditionFalse;
         }
      }

      /// <summary>
      /// Identifies the control that applies the state settings when clicked.
      /// </summary>
      [Browsable(true)]
      [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
      [Description("The control that applies the state settings when clicked.")]
      public override string ControlIDToRunThisAction
      {
         get
         {
            return base.ControlIDToRunThisAction;
         }
         set
         {
            base.ControlIDToRunThisAction = value;
         }
      }

      /// <summary>
      /// Determines if the action takes place when the page is loaded.
      /// </summary>
      /// <remarks>It is set to false when the page is rendered. Use SetInitialAppearance
      /// to determine the initial appearance.
      /// </remarks>
      [Browsable(true)]
      [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
      [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
      public override bool RunOnPageLoad
      {
         get
         {
            return base.RunOnPageLoad;
         }
         set
         {
            base.RunOnPageLoad = value;
         }
      }

      /// <summary>
      /// Passed to the action through TransferProperties, where it becomes AutoRunAction and
      /// decides whether the opposite settings run when the page loads.
      /// </summary>
      protected bool fSetInitialAppearance = true;
      /// <summary>
      /// Determines if the opposite settings are applied to the ControlToChange when the
      /// page is first loaded. It defaults to true.
      /// 
      /// When false, the opposite settings are not applied when the page is loaded.
      /// </summary>
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
      [Category("When to use")]
      [Description("Determines if the opposite settings are applied to the ControlToChange when the page is first loaded.")]
      [DefaultValue(true)]
      public virtual bool SetInitialAppearance
      {
         get
         {
            return fSetInitialAppearance;
         }
         set
         {
            fSetInitialAppearance = value;
         }
      }

      protected TrueFalseIgnore fVisibleState;
      /// <summary>
      /// Use this to set the visible state of the control to True, False, or ignore.
      /// </summary>
      [Category("Attributes to Change")]
      [Description("Determines whether the control is visible or not.")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
      [DefaultValue(TrueFalseIgnore.Ignore)]
      public virtual TrueFalseIgnore VisibleState
      {
         get
         {
            return fVisibleState;
         }
         set
         {
            fVisibleState = value;
         }
      }

      /// <summary>
      /// A flag you can turn on to preserve a control's space when it is not visible.
      /// Not all controls can preserve their space.
      /// </summary>
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20)]
      public override bool InvisiblePreservesSpace
      {
         get
         {
            return base.InvisiblePreservesSpace;
         }
         set
         {
            base.InvisiblePreservesSpace = value;
         }
      }

      protected TrueFalseIgnore fEnabledState;
      /// <summary>
      /// Use this to set the enabled state of the control to True, False, or ignore. This only applies to controls
      /// that support the HTML attribute 'disabled'.
      /// </summary>
      [Category("Attributes to Change")]
      [Description("Sets the control's enabled state. Only applies to controls that support the HTML attribute 'disabled'.")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 30)]
      [DefaultValue(TrueFalseIgnore.Ignore)]
      public virtual TrueFalseIgnore EnabledState
      {
         get
         {
            return fEnabledState;
         }
         set
         {
            fEnabledState = value;
         }
      }

      protected TrueFalseIgnore fReadOnly;
      /// <summary>
      /// Sets the readonly attribute of a TextBox
      /// </summary>
      [DefaultValue(TrueFalseIgnore.Ignore)]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 40)]
      [Category("Attributes to Change")]
      [Description("Sets a textbox's readonly attribute.")]
      public virtual TrueFalseIgnore ReadOnly
      {
         get
         {
            return fReadOnly;
         }
         set
         {
            fReadOnly = value;
         }
      }

      protected TrueFalseIgnore fChecked;
      /// <summary>
      /// Sets the checked attribute of a RadioButton or CheckBox
      /// </summary>
      [Category("Attributes to Change")]
      [Description("Sets the Checked state on a CheckBox or RadioButton.")]
      [DefaultValue(TrueFalseIgnore.Ignore)]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 80)]
      public virtual TrueFalseIgnore Checked
      {
         get
         {
            return fChecked;
         }
         set
         {
            fChecked = value;
         }
      }

      protected string fCssClass = cIgnoreValueToken;
      /// <summary>The CSS style class to apply to the ControlToChange.
      /// Can be set to cIgnoreValueToken to be ignored.
      /// </summary>
      [Description("Sets the style sheet class name attribute. Use '{IGNORE}' to ignore this setting.")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 50)]
      [Category("Attributes to Change")]
      [DefaultValue("{IGNORE}")]

      public virtual string CssClass
      {
         get
         {
            return fCssClass;
         }
         set
         {
            // Trim is called on the incoming value, so assigning null throws. The trimmed text is
            // compared against cIgnoreValueToken in OnPreRender, so " {IGNORE} " is also treated
            // as ignore.
            fCssClass = value.Trim();
         }
      }


      protected string fFieldValue = cIgnoreValueToken;
      /// <summary>
      /// Provide the value for input, textarea and button form element.
      /// Can be set to cIgnoreValueToken to be ignored.
      /// </summary>
      [Description("Sets the value of input, button and textarea form elements. Affects the 'value' attribute. Use '{IGNORE}' to ignore this setting.")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 60)]
      [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
      [DefaultValue("{IGNORE}")]
      [Category("Attributes to Change")]
      public virtual string FieldValue
      {
         get
         {
            return fFieldValue;
         }
         set
         {
            // Not trimmed, unlike CssClass and URL, so a padded token such as " {IGNORE} " is
            // treated as a real value.
            fFieldValue = value;
         }
      }

      protected string fInnerHTMLState = cIgnoreValueToken;
      /// <summary>
      /// Provide the innerHTML to feed into the selected field.
      ///
      /// Can be set to cIgnoreValueToken to be ignored.
      /// </summary>
      [NotifyParentProperty(true)]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 70)]
      [DefaultValue("{IGNORE}")]
      [Category("Attributes to Change")]
      [Description("Sets the innerHTML of the ControlToChange. Provide HTML or text. Use '{IGNORE}' to ignore this setting.")]
      [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
      [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
      public virtual string InnerHTMLState
      {
         get
         {
            return fInnerHTMLState;
         }
         set
         {
            fInnerHTMLState = value;
         }
      }


      protected string fURL = cIgnoreValueToken;
      [DefaultValue("{IGNORE}")]
      [Category("Attributes to Change")]
      [Description("Sets the href or src attributes of the ControlToChange. Supports <a>, <img>, <input type=image>, <frame>, and <iframe> tags. Use '{IGNORE}' to ignore this setting.")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 90)]
      [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
      public virtual string URL
      {
         get
         {
            return fURL;
         }
         set
         {
            // Trimmed like CssClass, so a null assignment throws and padded tokens still count as
            // ignore.
            fURL = value.Trim();
         }
      }

      protected CSAttributeDesc fOther;
      /// <summary>
      /// Specify any other attribute to apply. You define this as a 2nd object, so you can 
      /// apply it as an element in the server control tag and in Designer.
      /// </summary>
      [Category("Attributes to Change")]
      [Description("Define an attribute that isn't defined in the other properties.")]
      [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
      [TypeConverter(typeof(CSAttributeDescTypeConverter))]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
      public virtual CSAttributeDesc Other
      {
         get
         {
            // Created on first read so that markup and the designer can fill its sub-properties in
            // place; there is no setter.
            if (fOther == null)
            {
               fOther = new CSAttributeDesc();
            }
            return fOther;
         }
      }

      /// <summary>
      /// Assigns a Condition that always returns true when none is assigned.
      /// </summary>
      public override void PrepForValidation()
      {
         // Without a Condition the action would have nothing to evaluate, so a fixed true result
         // is supplied. OnPreRender does the same, so either call order ends up with a Condition.
         if (Condition == null)
         {
            FSCOnCmdFixedResultCondition lCondition = new FSCOnCmdFixedResultCondition();
            lCondition.Result = true;
            Condition = lCondition;
         }
      }

      public override BaseFieldStateAction CreateFieldStateAction()
      {
         return new FSCOnCommandAction(this, Condition);
      }


      /// <summary>
      /// We have to add our own properties to the BaseFSA created above, which
      /// is what we do here.
      /// </summary>
      /// <param name="pFSA"></param>
      protected override void TransferProperties(BaseFieldStateAction pFSA)
      {
         base.TransferProperties(pFSA);
         // Only FSCOnCommandAction carries SetInitialAppearance; other action types get just the
         // base properties.
         if (pFSA is FSCOnCommandAction)
         {
            FSCOnCommandAction lAction = (FSCOnCommandAction)pFSA;
            lAction.SetInitialAppearance = SetInitialAppearance;
         }
      }

      /// <summary>
      /// Turns this control's own properties into the ConditionTrue and ConditionFalse settings. It
      /// must run before base.OnPreRender, which uses those settings.
      /// </summary>
      protected override void OnPreRender(EventArgs pArgs)
      {
         // Forced off so the usual page-load run never happens; the load-time look comes only from
         // SetInitialAppearance through AutoRunAction.
         this.RunOnPageLoad = false;
         if (Condition == null)
         {
            FSCOnCmdFixedResultCondition lCondition = new FSCOnCmdFixedResultCondition();
            lCondition.Result = true;
            Condition = lCondition;
         }
         // Only the side that should differ is set. For True, ConditionFalse hides the control and
         // ConditionTrue keeps its default. For Ignore, both keep their defaults.
         if (VisibleState == TrueFalseIgnore.True)
         {
            ConditionFalse.Visible = false;
         }
         else if (VisibleState == TrueFalseIgnore.False)
         {
            ConditionTrue.Visible = false;
         }

         if (EnabledState == TrueFalseIgnore.True)
         {
            ConditionFalse.Enabled = false;
         }
         else if (EnabledState == TrueFalseIgnore.False)
         {
            ConditionTrue.Enabled = false;
         }

         // The mapping is reversed from Visible and Enabled: here the chosen side sets ReadOnly to
         // true, rather than the other side setting false.
         if (ReadOnly == TrueFalseIgnore.True)
         {
            ConditionTrue.ReadOnly = true;
         }
         else if (ReadOnly == TrueFalseIgnore.False)
         {
            ConditionFalse.ReadOnly = true;
         }

         if (Checked == TrueFalseIgnore.True)
         {
            ConditionFalse.Checked = false;
         }
         else if (Checked == TrueFalseIgnore.False)
         {
            ConditionTrue.Checked = false;
         }

         // CssClass, URL and Other go only to ConditionTrue, so the opposite look does not reset
         // them.
         if (CssClass != cIgnoreValueToken)
            ConditionTrue.CssClass = CssClass;
         if (FieldValue != cIgnoreValueToken)
         {
            ConditionTrue.FieldValue = FieldValue;
            // ConditionFalse gets a value that always differs from ConditionTrue. For example,
            // "Yes" gives "Yesz".
            ConditionFalse.FieldValue = FieldValue + "z";
         }
         if (InnerHTMLState != cIgnoreValueToken)
         {
            ConditionTrue.InnerHTML = InnerHTMLState;
            // Same pattern as FieldValue. For example, "<b>On</b>" gives "<b>On</b>z" for
            // ConditionFalse.
            ConditionFalse.InnerHTML = InnerHTMLState + "z";
         }
         if (URL != cIgnoreValueToken)
         {
            ConditionTrue.URL = URL;
         }
         // The attributes are copied into the existing Other object of ConditionTrue, not assigned
         // as a reference, so later edits to this control's Other do not reach it.
         ConditionTrue.Other.Apply(Other);


         // Called last so the base class sees the finished settings.
         base.OnPreRender(pArgs);
      }
   }
   #endregion
}
