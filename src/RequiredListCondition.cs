/*
 * Tests whether a list control has a real selection. EvaluateCondition handles a CheckBoxList by
 * checking for any selected item. Every other control is handled by comparing its selected index
 * to UnassignedIndex, returning 0 on a match, 1 otherwise and -1 if reading the index throws.
 * PrepareBody records a client evaluation function name chosen by the control's type.
 * DefineProperties sends UnassignedIndex to the client only when it is not the default -1 and the
 * control is not a CheckBoxList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace GarlaNia.DES
{
   /// <summary>
   /// Determines if a list is unassigned based on the SelectedIndex or, for a CheckBoxList
   /// control, if the none of the items are selected.
   /// </summary>
   [Description("Determines if a list control is unassigned. Supports List, DropDownList, RadioButtonList, and CheckBoxList controls.")]
   public class RequiredListCondition : BaseOneFieldCondition
    {
      #region fields
      /// <summary>
      /// -1 stands for no item selected, and the setter rejects anything below -1.
      /// </summary>
      protected int fUnassignedIndex = -1;
      /// <summary>
      /// Set by PrepareBody, and empty when no control resolves.
      /// </summary>
      protected string fEvalFunctionName = "";
      #endregion

      public RequiredListCondition()
      {
      }

      public RequiredListCondition(System.Web.UI.Control pOwner) : base(pOwner)
      {
      }

      public RequiredListCondition(string pControlIDToEvaluate) : base(pControlIDToEvaluate)
      {
      }
      public RequiredListCondition(System.Web.UI.Control pOwner, string pControlIDToEvaluate) : base(pOwner, pControlIDToEvaluate) { }

      public RequiredListCondition(System.Web.UI.Control pOwner, System.Web.UI.Control pControlToEvaluate) : base(pOwner, pControlToEvaluate) { }


      public RequiredListCondition(System.Web.UI.Control pOwner, string pControlIDToEvaluate, int pUnassignedIndex)
         : base(pOwner, pControlIDToEvaluate)
      {
         UnassignedIndex = pUnassignedIndex;
      }

      public RequiredListCondition(System.Web.UI.Control pOwner, System.Web.UI.Control pControlToEvaluate, int pUnassignedIndex)
         : base(pOwner, pControlToEvaluate)
      {
         UnassignedIndex = pUnassignedIndex;
      }

      #region UnassignedIndex() get/set
      /// <summary>
      /// This is the state of the unassigned index.
      /// </summary>
      [Category("Condition"),
      DefaultValue(-1),
      Description("The unassigned state associated with the SelectedIndex property.")
      ]
      public virtual int UnassignedIndex
      {
         get { return fUnassignedIndex; }
         set {
            // Accepts -1 and above. For example, 0 treats the first item, such as a prompt entry,
            // as unassigned.
            if (value < -1) throw new ArgumentException("UnassignedIndex must be -1 or greater.");
            fUnassignedIndex = value; 
         }
      }
      #endregion

      #region internal methods

      protected override string EvalFunctionName
      {
         get { return "DES_EvalReqListCond"; }
      }

      // Hides the base property, since the feature don't use it.
      [EditorBrowsable(EditorBrowsableState.Never),
      Browsable(false)]
      public override bool Trim
      {
         get
         {
            return base.Trim;
         }
         set { base.Trim = value; }
      }

      protected internal override int ProductLicense
      {
         get
         {
            return 1;
         }
      }

      protected override void PrepareBody()
      {
         base.PrepareBody();

         System.Web.UI.Control Ctl = ControlToEvaluate;
         // ListBox, DropDownList, HtmlSelect and registered third-party ListControl types share
         // the list function. Anything else falls to the check function.
         if (Ctl == null)
            fEvalFunctionName = "";
         else if (Ctl is ListBox || Ctl is DropDownList || Ctl is HtmlSelect)
            fEvalFunctionName = "DES_EvalReqListCond";
         else if (Globals.Config.ThirdPartyControls.Find(Ctl, typeof(System.Web.UI.WebControls.ListControl)) != null)
            fEvalFunctionName = "DES_EvalReqListCond";
         else
            // CheckBoxList, other CheckBox, 
            fEvalFunctionName = "DES_EvalReqCheckCond";
      }

      protected override System.Type GetControlToEvaluateConnectionType()
      {
         return typeof(RequiredListConditionControlConnection);
      }
      /// <summary>
      /// Subclasses must implement this.
      /// Note: this should always call CanEvaluate() to see if it can be
      /// performed. If it returns false, this should return -1.
      /// </summary>
      /// <returns>0=false, 1=true, -1=unable to evaluate</returns>
      public override int EvaluateCondition()
      {
         System.Web.UI.Control Ctl = ControlToEvaluate;
         try
         {
            // A CheckBoxList ignores UnassignedIndex. It fails only when SelectedIndex is -1, so a
            // single checked box passes.
            if (Ctl is CheckBoxList)
            {
               if (((CheckBoxList)Ctl).SelectedIndex == -1)
                  return 0;
               else
                  return 1;
            }
            else
            {
               // Used for ListBox, DropDownList, HtmlSelect and any ListControl third
               // party control.
               if (BaseCondition.GetControlSelectedIndexValue(Ctl) == UnassignedIndex)
                  return 0;
               else
                  return 1;
            }
         }
         catch (Exception )
         {
            // no 'Selected' property found on control we have, so we can't evaluate
            return -1;
         }
      }
      protected override void DefineProperties(ScriptBuilder pScriptBuilder)
      {
         base.DefineProperties(pScriptBuilder);
         System.Web.UI.Control Ctl = ControlToEvaluate;

         // The default -1 is never written. A CheckBoxList never receives the index, since its
         // test does not use it.
         if (UnassignedIndex != -1 && !(Ctl is CheckBoxList))
            pScriptBuilder.RegisterValue("UnassgnIdx", UnassignedIndex);
      }

      protected override string DescribeBody()
      {
         string Desc = DescribeControlToEvaluate();
         // UnassignedIndex 2 gives "... when SelectedIndex is not 2", while 0 and -1 both give
         // "... is selected".
         if (UnassignedIndex > 0)
            Desc += " when SelectedIndex is not " + UnassignedIndex.ToString();
         else
            Desc += " is selected";
         return Desc;
      }

      #endregion

      #region protected methods
      #region CopyFrom
      public override void CopyFrom(BaseCondition pSource)
      {
         base.CopyFrom(pSource);
         // Goes through the setter, so the -1 lower bound is checked again.
         UnassignedIndex = ((RequiredListCondition)pSource).UnassignedIndex;
      }
      #endregion
      #endregion


    }
}
