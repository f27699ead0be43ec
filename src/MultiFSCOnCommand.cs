using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Drawing.Design;

namespace GarlaNia.DES
{
   #region MultiFSCOnCommand
   /// <summary>
   /// Applies a new set of attributes, styles and values to 1 or more controls in response to 
   /// the result of a Condition, much like the normal Field State Controller. The 
   /// difference is this control can handle multiple control's appearance. It uses a 
   /// command button to run the action.
   /// </summary>
   /// <remarks>When no Condition is assigned, one that always returns true is used.
   /// 
   /// It derives from MultiFieldStateController, which has all the properties needed to 
   /// create multiple MultiFieldStateActions. It also has the same properties as FSCOnCommand
   /// for defining 1 MultiFieldStateAction.
   /// </remarks>
   [Designer(typeof(MultiFSCOnCommandDesigner))]
   public class MultiFSCOnCommand : MultiFieldStateController
   {
      /// <summary>
      /// A value you assign to certain properties to indicate that the Actions for
      /// ConditionTrue and ConditionFalse will ignore that property. Here's a list of properties
      /// where this applies:
      /// CssClass, FieldValue, InnerHTMLState and URL
      /// </summary>
      public const string cIgnoreValueToken = "{IGNORE}";


      /// <summary>
      /// Uses the base default constructor; a Condition can be assigned later or is supplied in
      /// PrepForValidation and OnPreRender.
      /// </summary>
      public MultiFSCOnCommand()
      {
      }

      /// <summary>
      /// Constructor. Provide the Condition. You can then populate the MultiFieldStateActions
      /// collection with the actions.
      /// </summary>
      /// <param name="pEnabler">The Condition to use to determine the result.</param>
      public MultiFSCOnCommand(BaseCondition pEnabler)
         : base((BaseCondition)null, pEnabler)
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

      protected bool fSetInitialAppearance = true;
      /// <summary>
      /// Determines if the opposite settings are applied to the ControlToChange when the
      /// page is first loaded. It defaults to true.
      /// 
      /// When false, the opposite settings are not applied when the page is loaded.
      /// </summary>
      [DefaultValue(true)]
      [Category("When to use")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
      [Description("Determines if the opposite settings are applied to the ControlToChange when the page is first loaded.")]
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
      [DefaultValue(TrueFalseIgnore.Ignore)]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
      [Category("Attributes to Change")]
      [Description("Determines whether the control is visible or not.")]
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
      [DefaultValue(TrueFalseIgnore.Ignore)]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 30)]
      [Category("Attributes to Change")]
      [Description("Sets the control's enabled state. Only applies to controls that support the HTML attribute 'disabled'.")]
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
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 40)]
      [Category("Attributes to Change")]
      [DefaultValue(TrueFalseIgnore.Ignore)]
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
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 80)]
      [DefaultValue(TrueFalseIgnore.Ignore)]
      [Category("Attributes to Change")]
      [Description("Sets the Checked state on a CheckBox or RadioButton.")]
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
      [Category("Attributes to Change")]
      [DefaultValue("{IGNORE}")]
      [Description("Sets the style sheet class name attribute. Use '{IGNORE}' to ignore this setting.")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 50)]
      public virtual string CssClass
      {
         get
         {
            return fCssClass;
         }
         set
         {
            // Trim is called on the incoming value, so null throws, and padded tokens still match
            // cIgnoreValueToken.
            fCssClass = value.Trim();
         }
      }

      protected string fFieldValue = cIgnoreValueToken;
      /// <summary>
      /// Provide the value for input, textarea and button form element.
      /// </summary>
      [Category("Attributes to Change")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 60)]
      [DefaultValue("{IGNORE}")]
      [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
      [Description("Sets the value of input, button and textarea form elements. Affects the 'value' attribute. Use '{IGNORE}' to ignore this setting.")]
      public virtual string FieldValue
      {
         get
         {
            return fFieldValue;
         }
         set
         {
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
      [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
      [Category("Attributes to Change")]
      [DefaultValue("{IGNORE}")]
      [Description("Sets the innerHTML of the ControlToChange. Provide HTML or text. Use '{IGNORE}' to ignore this setting.")]
      [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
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
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 90)]
      [DefaultValue("{IGNORE}")]
      [Description("Sets the href or src attributes of the ControlToChange. Supports <a>, <img>, <input type=image>, <frame>, and <iframe> tags. Use '{IGNORE}' to ignore this setting.")]
      [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
      [Category("Attributes to Change")]
      public virtual string URL
      {
         get
         {
            return fURL;
         }
         set
         {
            // Trimmed like CssClass, so null throws.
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
            // Created on first read so markup and the designer can fill it in place; there is no
            // setter.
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
         // Supplies an always-true Condition when none is set. OnPreRender repeats this, so the
         // order of the calls does not matter.
         if (Condition == null)
         {
            FSCOnCmdFixedResultCondition lCondition = new FSCOnCmdFixedResultCondition();
            lCondition.Result = true;
            Condition = lCondition;
         }
      }

      /// <summary>
      /// SetInitialAppearance is copied onto the multi action here, because this path does not go
      /// through TransferProperties.
      /// </summary>
      public override MultiFieldStateAction CreateMultiFieldStateAction()
      {
         MultiFSCOnCommandAction lMFSCAction = new MultiFSCOnCommandAction(this, Condition);
         lMFSCAction.SetInitialAppearance = SetInitialAppearance;

         return lMFSCAction;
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
         if (pFSA is FSCOnCommandAction)
         {
            FSCOnCommandAction lAction = (FSCOnCommandAction)pFSA;
            lAction.SetInitialAppearance = SetInitialAppearance;
         }
      }

      /// <summary>
      /// Builds the true and false settings from this control's properties. Base.OnPreRender must
      /// come after, because it reads them.
      /// </summary>
      protected override void OnPreRender(EventArgs pArgs)
      {
         // Forced off; load-time behavior comes only from SetInitialAppearance.
         this.RunOnPageLoad = false;
         if (Condition == null)
         {
            FSCOnCmdFixedResultCondition lCondition = new FSCOnCmdFixedResultCondition();
            lCondition.Result = true;
            Condition = lCondition;
         }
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

         // The mapping is reversed from Visible and Enabled: the chosen side sets ReadOnly to
         // true.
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

         if (CssClass != cIgnoreValueToken)
            ConditionTrue.CssClass = CssClass;
         if (FieldValue != cIgnoreValueToken)
         {
            ConditionTrue.FieldValue = FieldValue;
            // The "z" suffix makes the false value always differ. For example, "Yes" gives "Yesz".
            ConditionFalse.FieldValue = FieldValue + "z";
         }
         if (InnerHTMLState != cIgnoreValueToken)
         {
            ConditionTrue.InnerHTML = InnerHTMLState;
            ConditionFalse.InnerHTML = InnerHTMLState + "z";
         }
         if (URL != cIgnoreValueToken)
         {
            ConditionTrue.URL = URL;
         }
         // The attributes are copied into ConditionTrue's existing Other object, not shared by
         // reference.
         ConditionTrue.Other.Apply(Other);


         base.OnPreRender(pArgs);
      }
   }
   #endregion
}
