/*
 * Tests whether a text control holds a value other than the ones listed as meaning blank.
 * UnassignedValues is a pipe-separated string that PrepareBody turns into a trimmed, optionally
 * uppercased array. EvaluateCondition and DefineProperties read only that array, so PrepareBody
 * must run after the last change to UnassignedValues or UnassignedCaseInsensitive. With no listed
 * values, only empty text fails.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace GarlaNia.DES
{
   /// <summary>
   /// Determines if a textbox or similiar control has a textual value assigned
   /// to it. It is unassigned if it is the same as the UnassignedValue. Supports
   /// multiple unassigned values.
   /// </summary>
   [Description("Determines if a control has a textual value it considers blank (matches the UnassignedValues property).")]
   public class RequiredTextCondition : BaseOneFieldCondition
   {
      #region fields
      /// <summary>
      /// Built by CreateUnassignedArray. It is null when UnassignedValues is empty, which
      /// EvaluateCondition treats as a plain blank test.
      /// </summary>
      protected string[] fUnassignedValuesA = null;
      /// <summary>
      /// The raw pipe-separated text as set, which DescribeBody shows unchanged.
      /// </summary>
      protected string fUnassignedValues = "";
      protected bool fUnassignedCaseInsensitive = true;
      #endregion

      public RequiredTextCondition()
      {
      }

      public RequiredTextCondition(System.Web.UI.Control pOwner) : base(pOwner)
      {
      }

      public RequiredTextCondition(string pControlIDToEvaluate) : base( pControlIDToEvaluate)
      {
      }
      public RequiredTextCondition(System.Web.UI.Control pOwner, string pControlIDToEvaluate) : base(pOwner, pControlIDToEvaluate)
      {
      }

      public RequiredTextCondition(System.Web.UI.Control pOwner, System.Web.UI.Control pControlToEvaluate) : base(pOwner, pControlToEvaluate)
      {
      }

      public RequiredTextCondition(System.Web.UI.Control pOwner, string pControlIDToEvaluate, string pUnassignedValues, bool pUnassignedCaseInsensitive) : base(pOwner, pControlIDToEvaluate)
      {
         UnassignedValues = pUnassignedValues;
         UnassignedCaseInsensitive = pUnassignedCaseInsensitive;
      }

      public RequiredTextCondition(System.Web.UI.Control pOwner, System.Web.UI.Control pControlToEvaluate, string pUnassignedValues, bool pUnassignedCaseInsensitive) : base(pOwner, pControlToEvaluate)
      {
         UnassignedValues = pUnassignedValues;
         UnassignedCaseInsensitive = pUnassignedCaseInsensitive;
      }

      #region UnassignedValue() get/set
      /// <summary>
      /// This is the string matched when the value is unassigned. You can put
      /// more then one value, separating the each unassigned value with the
      /// Pipe symbol (|).
      /// </summary>
      [Category("Condition"),
      DefaultValue(""),
      Description("One or more strings representing the unassigned state. Separate strings with pipes (|). Empty strings are a valid unassigned state. If an empty textbox means unassigned, leave this blank."),
      EditorAttribute(typeof(StringTypeEditor), typeof(UITypeEditor))
      ]
      public virtual string UnassignedValues
      {
         get { return fUnassignedValues; }
         set { fUnassignedValues = value; }
      }
      #endregion
      #region UnassignedCaseInsensitive() get/set
      /// <summary>
      /// This determines if the UnassignedValue is evaluated case insensitively.
      /// </summary>
      [Category("Condition"),
      DefaultValue(true),
      Description("Determines if the UnassignedValues property is matched case insensitive or not. When true, its case insensitive.")
      ]
      public virtual bool UnassignedCaseInsensitive
      {
         get { return fUnassignedCaseInsensitive; }
         set { fUnassignedCaseInsensitive = value; }
      }
      #endregion

      #region internal methods


      protected override string EvalFunctionName
      {
         get { return "DES_EvalReqTextCond"; }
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

         CreateUnassignedArray();
      }
      protected virtual void CreateUnassignedArray()
      {
         if (fUnassignedValues.Length > 0)
         {
            // With case-insensitivity on, " N/A | none" gives ["N/A", "NONE"]. "none|" also yields
            // an empty entry, which makes empty text unassigned as well.
            fUnassignedValuesA = fUnassignedValues.Split('|');
            // clean up single spaces and optionally uppercase for efficiency in JavaScript

            for (int i = 0; i < fUnassignedValuesA.Length; i++)
            {
               // Uppercasing the entries here matches the uppercasing of the control text in
               // EvaluateCondition.
               if (UnassignedCaseInsensitive)
                  fUnassignedValuesA[i] = fUnassignedValuesA[i].Trim().ToUpper();
               else
                  fUnassignedValuesA[i] = fUnassignedValuesA[i].Trim();
            }

         }
         else
            fUnassignedValuesA = null;
      }

      public override int EvaluateCondition()
      {
         bool Match = true;

         string s = GetControlTextValue();

         // Both sides are uppercased when case-insensitive, so "None" becomes "NONE" before
         // comparison.
         if (UnassignedCaseInsensitive)
            s = s.ToUpper();

         // With no listed values, any non-empty text passes and empty text fails.
         if (fUnassignedValuesA == null)
         {
            // Only test for blank.
            if (s.Length > 0)
               return 1;
            else
               return 0;
         }

         // Match starts true and becomes false at the first entry equal to the text, which stops
         // the loop. The result is 0 for a match and 1 otherwise. With entries ["N/A", "NONE"],
         // the text "none" gives 0 and "Bob" gives 1.
         for (int i = 0; Match && i < fUnassignedValuesA.Length; i++)
         {
            if (fUnassignedValuesA[i] == s)
               Match = false;
         }
         if (!Match)
            return 0;
         else
            return 1;
      }

      protected override void DefineProperties(ScriptBuilder pScriptBuilder)
      {
         base.DefineProperties(pScriptBuilder);

         // The "Unassnd" array is written only when there are entries, while CaseIns is always
         // written.
         if (fUnassignedValuesA != null && fUnassignedValuesA.Length > 0)
         {
            pScriptBuilder.StartArrayProperty("Unassnd");
            for (int i = 0; i < fUnassignedValuesA.Length; i++)
               pScriptBuilder.RegisterValue(fUnassignedValuesA[i]);
            pScriptBuilder.EndElement();
         }
         pScriptBuilder.RegisterValue("CaseIns", UnassignedCaseInsensitive);
      }

      protected override string DescribeBody()
      {
         string Desc = DescribeControlToEvaluate();
         // Describes from the raw string, so it reflects the current property even before
         // PrepareBody runs.
         if (UnassignedValues.Length > 0)
            Desc += " must not contain [" + UnassignedValues + "]";
         else
            Desc += " must contain text";
         return Desc;
      }
      #endregion

      #region protected methods

      public override void CopyFrom(BaseCondition pSource)
      {
         base.CopyFrom(pSource);
         // Copies the settings only. The array is rebuilt on the next PrepareBody.
         this.UnassignedCaseInsensitive = ((RequiredTextCondition)pSource).UnassignedCaseInsensitive;
         this.UnassignedValues = ((RequiredTextCondition)pSource).UnassignedValues;
      }

      #endregion
   }
}
