using System;
using System.ComponentModel;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarlaNia.DES
{
   /// <summary>
   /// Determines if the selections of a multiselection List or CheckBoxList are within a specific range.
   /// </summary>
   [Description ("Determines if the number of selections in a multiselection List or CheckBoxList is between the Minimum and Maximum properties.")]
   public class CountSelectionsCondition : BaseIntMinMaxCondition
   {
      #region Properties

      #region Maximum
      /// <summary>
      /// The maximum of the range.
      /// </summary>
      [Description("The maximum of the range. Use 99999 or 0 if there is no maximum.")]
      [Category("Condition"), DefaultValue(99999)]
      override public int Maximum
      {
         get
         {
            return fMaximum;
         }
         set
         {
            // 0 is allowed here and means no maximum, as EvaluateCondition shows.
            if (value >= 0)
               fMaximum = value;
            else
               throw new System.ArgumentException("Maximum must be greater than or equal to 0. Use 0 or 99999 if there is no maximum.");
         }
      }
      #endregion

      #region Trim
      /// <summary>
      /// This property is not used by the class
      /// </summary>
      [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
      override public bool Trim
      {
         get { return base.Trim; }
         set { base.Trim = value; }
      }
      #endregion

      #region Internal variables

      internal int fCount;

      #endregion

      protected override string EvalFunctionName
      {
         get
         {
            Control oControl = this.ControlToEvaluate;
            if (oControl == null) return "";

            Control oControl2 = this.SecondControlToEvaluate;
            // Both controls must be the same class because only one client-side evaluation
            // function is picked, based on the first control.
            if (oControl2 != null && oControl.GetType() != oControl2.GetType())
            {
               throw new DESException(this.GetName() + "SecondControlToEvaluate must use the same control class as its ControlToEvaluate property. Right now they are using different classes.");
            }

            // Prepare the JavaScript for evaluation
            if (oControl is CheckBoxList)
               return "DES_EvalCountChecksCond";
            else
               return "DES_EvalCountSelsCond";
         }
      }

      protected internal override int ProductLicense { get { return 2; } }

      #endregion

      #region Methods

      #region Constructors
      public CountSelectionsCondition() : base()
      {
         // The default of 99999 matches the DefaultValue attribute and works as "no maximum".
         Maximum = 99999;
      }

      public CountSelectionsCondition(Control pOwner)
         : base(pOwner)
      {
         Maximum = 99999;
      }

      public CountSelectionsCondition(string pControlIDToEvaluate, string pSecondControlIDToEvaluate) : base(pControlIDToEvaluate, pSecondControlIDToEvaluate)
      {
         Maximum = 99999;
      }

      public CountSelectionsCondition(Control pOwner, string pControlIDToEvaluate, string pSecondControlIDToEvaluate) : base(pOwner, pControlIDToEvaluate, pSecondControlIDToEvaluate)
      {
         Maximum = 99999;
      }

      public CountSelectionsCondition(Control pOwner, Control pControlToEvaluate, Control pSecondControlToEvaluate) : base(pOwner, pControlToEvaluate, pSecondControlToEvaluate)
      {
         Maximum = 99999;
      }

      public CountSelectionsCondition(Control pOwner, string pControlIDToEvaluate, string pSecondControlIDToEvaluate, int pMinimum, int pMaximum)
         : base(pOwner, pControlIDToEvaluate, pSecondControlIDToEvaluate, pMinimum, pMaximum)
      {
         // A negative maximum is replaced by 99999 so that the setter's ArgumentException is never
         // thrown from this constructor.
         Maximum = pMaximum >= 0 ? pMaximum : 99999;
      }

      public CountSelectionsCondition(Control pOwner, Control pControlToEvaluate, Control pSecondControlToEvaluate, int pMinimum, int pMaximum)
         : base(pOwner, pControlToEvaluate, pSecondControlToEvaluate, pMinimum, pMaximum)
      {
         Maximum = pMaximum >= 0 ? pMaximum : 99999;
      }
      #endregion

      protected override System.Type GetControlToEvaluateConnectionType()
      {
         return typeof(CountSelectionsConditionControlConnection);
      }

      /// <summary>
      /// Overrides the base version to connect to the proper type of controls.
      /// </summary>
      /// <returns></returns>
      protected override System.Type GetSecondControlToEvaluateConnectionType()
      {
         return typeof(CountSelectionsConditionControlConnection);
      }

      /// <summary>
      /// This evaluates on the server to determine if the ranges are achieved.
      /// </summary>
      /// <returns></returns>
      public override int EvaluateCondition()
      {
         int iSelectedCount = 0;
         int i;
         // Index 0 is ControlToEvaluate and 1 is SecondControlToEvaluate; selections from both
         // controls are added into one total.
         for (i = 0; i < 2; i++)
         {
            Control oControl = GetControl(i);
            if (oControl != null)
            {  // listbox and checkboxlist derive from this class
               if (oControl is ListControl)
               {
                  for (int j = 0; j < ((ListControl)oControl).Items.Count; j++)
                  {
                     if (((ListControl)oControl).Items[j].Selected == true)
                        iSelectedCount++;
                  }
               }
               else
               {
                  // For a control that is not a ListControl, the registered definition names the
                  // property holding its items and the property marking each item as selected; if
                  // there is no definition, the control counts nothing.
                  ThirdPartyControlDef oDef = Globals.Config.ThirdPartyControls.Find(oControl, typeof(ListControl));
                  if (oDef != null)
                  {
                     System.ComponentModel.PropertyDescriptor oProp = TypeDescriptor.GetProperties(oControl)[oDef.ItemsPropertyName];
                     if (oProp != null)
                     {
                        System.Collections.IEnumerable oItems = (System.Collections.IEnumerable)oProp.GetValue(oControl);
                        foreach (object oItem in oItems)
                        {
                           System.ComponentModel.PropertyDescriptor oProp2 = TypeDescriptor.GetProperties(oItem)[oDef.ItemsSelectedPropertyName];
                           object oValue = oProp2.GetValue(oItem);
                           // Only a boxed true counts as selected; any other value is treated as
                           // not selected.
                           if (oValue is bool && ((bool)oValue) == true)
                              iSelectedCount++;
                        }
                     }
                  }
               }
            }
         }
         // The total is stored so that DefineProperties can report it to the client after a failed
         // evaluation.
         this.fCount = iSelectedCount;
         {
            // A Maximum of 0 is read as no maximum. For example, with Minimum 1, Maximum 0 and 3
            // selected, the limit is 99999 and the result is 1.
            int iMaximum = Maximum > 0 ? Maximum : 99999;
            if (Minimum > iSelectedCount || iMaximum < iSelectedCount)
               return 0;
            else
               return 1;
         }
      }

      /// <summary>
      /// Used for the describe property when the base is evaluating.
      /// </summary>
      /// <param name="pPlural">if true, use the plural version.</param>
      /// <returns></returns>
      public override string DescribeEvaluationTerm(bool pPlural)
      {
         return pPlural ? "selected items" : "selected item";
      }
      /// <summary>
      /// Defines the Javascript libraries for validation.
      /// </summary>
      /// <param name="pPage"></param>
      public override void DefineJavaScript(DESPage pPage)
      {
         base.DefineJavaScript(pPage);
         pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Validation3);
      }

      /// <summary>
      /// override this to modify how the script properties get output to HTML.
      /// If you call the base method, it will output all the properties.
      /// </summary>
      protected override void DefineProperties(ScriptBuilder pScriptBuilder)
      {
         // sends Minimum and Maximum
         base.DefineProperties(pScriptBuilder);
         // Count is sent only when the last evaluation failed, since it is needed only to describe
         // that failure.
         if (this.LastEvaluateResult == 0)
            // when it fails, tell how many are selected.
            pScriptBuilder.RegisterValue("Count", fCount);

      }

      #endregion
   }
}
