/*
 * Combines several child conditions into one result, both on the server and in generated client
 * script. BaseMultiCondition owns the ConditionCollection and passes each lifecycle step to the
 * children. It assigns Owner, ParentNamingObject and ParentCallsThis in PrepareBody, forwards
 * SetOwner, ValidateProperties, JavaScript definition, AJAX marking and connection searches, and
 * writes every child's client object into a "Conds" array. MultiCondition adds the Operator and
 * evaluates the children with short-circuit AND or OR, skipping children that cannot evaluate.
 * Children may themselves be multi-conditions, so each step recurses through the tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Drawing.Design;

namespace GarlaNia.DES
{
   #region BaseMultiCondition class

   /// <summary>
   /// A Multicondition contains a list of Conditions complete with
   /// a way to combine all the Conditions together to create one
   /// value for the validator to process.
   /// 
   /// This is the base class.
   /// </summary>
   public abstract class BaseMultiCondition : BaseCondition
    {
        #region fields
        /// <summary>
        /// Created empty with the instance. CopyFrom replaces it with a clone of the source's
        /// collection.
        /// </summary>
        protected ConditionCollection fConditions = new ConditionCollection();
        #endregion

        public BaseMultiCondition() : base()
        {
            // Both constructors turn EvaluateOnClickOrChange off. The overridden property is
            // hidden from the designer and from editor browsing.
            EvaluateOnClickOrChange = false;
        }

        public BaseMultiCondition(System.Web.UI.Control pOwner) : base(pOwner)
        {
            EvaluateOnClickOrChange = false;
        }

      #region Conditions() get/set
      [Category("Condition"),
      Description("Collection of Condition instances"),
      PersistenceMode(PersistenceMode.InnerProperty),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
      MergableProperty(false),
      EditorAttribute(typeof(MultiConditionTypeEditor), typeof(UITypeEditor)),
      TypeConverter(typeof(ConditionCollectionConverter))
      ]
      public ConditionCollection Conditions
      {
         get { return fConditions; }
      }
      #endregion

      /// <summary>
      /// Hides the base property. MultiCondition does not support
      /// this feature.
      /// </summary>
      [Browsable(false),
      EditorBrowsable(EditorBrowsableState.Never),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
      ]
      public override bool EvaluateOnClickOrChange
      {
         get
         {
            return base.EvaluateOnClickOrChange;
         }
         set
         {
            base.EvaluateOnClickOrChange = value;
         }
      }
      // Hides the base property, since the Multiconditions don't use it.
      [EditorBrowsable(EditorBrowsableState.Never),
      Browsable(false)]
      public override bool Trim
      {
         get
         {
            return base.Trim;
         }
         set {base.Trim = value;}
      }

      public override string InitFunctionName
      {
         get { return "DES_InitMultiCond"; }
      }

      protected override string ToDelFunctionName
      {
         get { return "DES_ToDelMultiCond"; }
      }

      protected internal override int ProductLicense
      {
         get
         {
            return 1;
         }
      }

        #region Public Methods

        #region PrepareBody
      /// <summary>
      /// Allows the class to pre-process values, cache data and make decisions.
      /// Called when the validator is preparing for validation, after the user manually
      /// triggered validation.
      /// </summary>
      protected override void PrepareBody()
        {
         for (int i = 0; i < Conditions.Count; i++)
         {
            // ParentCallsThis records the child's position, so the third child gets
            // "Conditions[2]" and each child is named by its index in this collection.
            BaseCondition C = (BaseCondition)Conditions[i];
            C.Owner = fOwner;
            C.ParentNamingObject = this;
            C.ParentCallsThis = "Conditions[" + i + "]";

            // A child with a DataType gets its converter from its evaluated control, if that
            // control implements IGetDataTypeName. The child's assigned DataType is passed in, and
            // GetInstance(true) resolves the control instance.
            if (C is IDataTypeProperty)
            {
               // A child implementing IDataTypeProperty is treated as a BaseOneFieldCondition here
               // to reach its control connection.
               Control Ctl = ((BaseOneFieldCondition)C).ControlToEvaluateConnection.GetInstance(true);
               if (Ctl != null && Ctl is IGetDataTypeName)
               {
                  string AssignedType = "";
                  if (C is IDataTypeProperty)
                     AssignedType = (C as IDataTypeProperty).DataType;
                                    C.DESTypeConverter = ((IGetDataTypeName)Ctl).GetDataType(AssignedType);
               }
            }
            // Each child is prepared only after its owner, naming and converter are set. All
            // children are prepared before this condition's own base PrepareBody runs.
            C.Prepare();
            
         }
         base.PrepareBody();
        }
        #endregion

      /// <summary>
      /// Subclasses can override it to perform additional checks
      /// Called when the validator is about to validation its inner condition during
      /// the submission of the form. Checks the Enabled property and if there are
      /// any Conditions in the validator.
      /// Override this in subclasses to first check if its possible
      /// to evaluate.
      /// </summary>
      /// <returns></returns>
      public override bool CanEvaluate()
      {
         // An empty collection or a disabled condition cannot evaluate. Otherwise every child must
         // be able to evaluate, and the first child that cannot stops the loop with false.
         bool R = Enabled && Conditions.Count > 0;
         if (R)
         {
            foreach (BaseCondition C in Conditions)
            {
               // The owner is assigned before CanEvaluate, which suggests a child's CanEvaluate
               // can depend on its owner.
               C.Owner = fOwner;  // ensure Owner is assigned before CanEvaluate
               if (! C.CanEvaluate())
               {
                  R = false;
                  break;
               }
            }
         }
         return R;
      }

      #region internal methods
      protected override void DefineProperties(ScriptBuilder pScriptBuilder)
      {
         base.DefineProperties(pScriptBuilder);

         // Children are written in collection order inside the "Conds" array. EndElement closes
         // that array and must follow the last child.
         pScriptBuilder.StartArrayProperty("Conds");
         for (int i = 0; i < Conditions.Count; i++)
         {
            BaseCondition C = (BaseCondition)Conditions[i];
            C.CreateClientSideObject(pScriptBuilder, "");
         }
         pScriptBuilder.EndElement();
      }
      #endregion

      #region JavaScript methods
      public override void DefineJavaScript(DESPage pPage)
      {
         base.DefineJavaScript(pPage);

         foreach (BaseCondition C in Conditions)
         {
            // Each child registers its own script with the page after the base does.
            C.DefineJavaScript(pPage);
         }
      }

      #endregion

      #region protected methods
      protected override void SetOwner(Control pControl)
      {
         base.SetOwner(pControl);
         for (int i = 0; i < Conditions.Count; i++)
         {
            BaseCondition C = (BaseCondition)Conditions[i];
            // Keeps every child's Owner in step with this condition's owner.
            C.Owner = pControl;
         }
      }
      public override void ValidateProperties()
      {
         base.ValidateProperties();
         foreach( BaseCondition C in Conditions )
         {
            // The owner is set before each child's check, as in CanEvaluate.
            C.Owner = fOwner;
            C.ValidateProperties();
         }
      }

      public override void CopyFrom(BaseCondition pSource)
      {
         base.CopyFrom(pSource);
         // The cast requires the source to be a BaseMultiCondition. The collection is replaced by
         // the source's clone rather than merged.
         fConditions = (ConditionCollection)((BaseMultiCondition)pSource).Conditions.Clone();
      }
      #endregion

      #region GetControl
      public override Control GetControl(int pIndex)
      {
         // Flattens the controls of every child that can evaluate into one index sequence. For
         // example, if child A yields two controls and child B one, pIndex 2 skips A's two
         // controls (Counter 0 and 1) and returns B's first control. pIndex 3 returns null.
         int Counter = 0;

         foreach (BaseCondition C in Conditions)
         {
            if (C.CanEvaluate())
            {
               int Index2 = 0;
               Control Ctl = null;
               // A child's controls are read at increasing indexes until it returns null, which
               // ends that child.
               do
               {
                  Ctl = C.GetControl(Index2);
                  if (Ctl != null)
                  {
                     if (Counter == pIndex)
                        return Ctl;
                     Counter++;
                     Index2++;
                  }
               } while (Ctl != null);
            }
         }
         return null;
      }
      #endregion
      #region SetChildrenInAJAXUpdate
      public override void SetChildrenInAJAXUpdate()
      {
         base.SetChildrenInAJAXUpdate();
         // Children are marked after the base, recursing through any nested multi-conditions.
         foreach (BaseCondition bc in Conditions)
         {
            bc.SetChildrenInAJAXUpdate();
         }
      }
      #endregion

      #region GetConnectedControls + GetDataConnections 
      public override void GetConnectedControls( UniqueControls pControls )
      {
         base.GetConnectedControls( pControls );
         // Each child adds its own controls, so nested multi-conditions contribute theirs
         // recursively.
         foreach (BaseCondition bc in Conditions)
         {
            bc.GetConnectedControls(pControls);
         }
      }
      public override void GetDataConnections( System.Collections.Generic.List<BaseDataConnection> pConnections, bool pSearchEverywhere)
      {
         base.GetDataConnections( pConnections, pSearchEverywhere );
         foreach (BaseCondition bc in Conditions)
         {
            bc.GetDataConnections( pConnections, pSearchEverywhere );
         }
      }
      #endregion
      #endregion

    }
   #endregion

   #region MultiCondition
   /// <summary>
   /// This Mutlicondition evaluates its list of conditions using the boolean operator.
   /// </summary>
   [Description("Evaluates several Conditions (including other MultiConditions) using the boolean operator defined in the Operator property.")]
   public class MultiCondition : BaseMultiCondition
   {
      #region fields
      /// <summary>
      /// Has no initializer, so it holds the enum's default value until Operator is assigned.
      /// </summary>
      protected AND_OROperator fOperator;
      #endregion
      public MultiCondition()
         : base()
      {
      }

      public MultiCondition(System.Web.UI.Control pOwner) : base(pOwner)
      {
      }

      public MultiCondition(AND_OROperator pOperator)
         : base()
      {
         Operator = pOperator;
      }

      public MultiCondition(System.Web.UI.Control pOwner, AND_OROperator pOperator): base(pOwner)
      {
         Operator = pOperator;
      }

      #region Operator() get/set
      /// <summary>
      /// The Boolean operator that evaluates its conditions.
      /// </summary>
      [Category("Condition"),
      Description("Determines if the items are evaluated with an AND or OR condition."),
      DefaultValue(AND_OROperator.OR)
      ]
      public AND_OROperator Operator
      {
         get { return fOperator; }
         set { fOperator = value; }
      }
      #endregion

      #region Public Methods

      #region internal methods

      protected override string EvalFunctionName
      {
         get { return "DES_EvalMultiCond"; }
      }

      /// <summary>
      /// Subclasses must implement this.
      /// Note: this should always call CanEvaluate() to see if it can be
      /// performed. If it returns false, this should return -1.
      /// </summary>
      /// <returns>0=false, 1=true, -1=unable to evaluate</returns>
      public override int EvaluateCondition()
      {
         // The AND loop stops at the first child that evaluates to 0, and children that cannot
         // evaluate are skipped. For example, children that cannot evaluate, return 1 and return
         // 0, in that order, give 0.
         if (Operator == AND_OROperator.AND)
         {
            bool AndResult = true;
            // Tracks whether any child was evaluated. If none could be, the result is -1 rather
            // than a pass.
            bool BEval = false;

            for (int i = 0; AndResult && i < Conditions.Count; i++)
            {
               BaseCondition C = (BaseCondition)Conditions[i];
               if (C.CanEvaluate())
               {
                  C.Evaluate();
                  // Only 0 fails. A child whose LastEvaluateResult is anything else leaves the AND
                  // passing.
                  if (C.LastEvaluateResult == 0)
                     AndResult = false;
                  BEval = true;
               }
            } // end for
            if (!BEval)
               return -1;
            else if (!AndResult)
               return 0;  // did not pass.
            else
               return 1;  // passed
         }
         else
         {
            // OR
            bool OrResult = false;
            bool BEval = false;

            // The OR loop stops at the first child that evaluates to 1. If children evaluate but
            // none returns 1 the result is 0, and if none can evaluate it is -1.
            for (int i = 0; !OrResult && i < Conditions.Count; i++)
            {
               BaseCondition C = (BaseCondition)Conditions[i];
               if (C.CanEvaluate())
               {
                  C.Evaluate();
                  if (C.LastEvaluateResult == 1)
                     OrResult = true;
                  BEval = true;
               }
            } // end for
            if (!BEval)
               return -1;
            else if (!OrResult)
               return 0; // did not pass.
            else
               return 1;   // passed
         }
      }

      protected override void DefineProperties(ScriptBuilder pScriptBuilder)
      {
         base.DefineProperties(pScriptBuilder);
         // The client script receives a boolean: true for AND, false for OR.
         pScriptBuilder.RegisterValue("ANDOp", Operator == AND_OROperator.AND);
      }
      protected override string DescribeBody()
      {
         string Op = Operator == AND_OROperator.AND ? "AND" : "OR";
         // The short wording is used while MultiConditionForm.fIsOpen is set. Otherwise the count
         // is given, so three children under OR yield "Operator=OR with 3 child conditions.".
         if (MultiConditionForm.fIsOpen)
            return Op + " the child conditions listed below";
         else if (Conditions.Count==1)
            return "Operator=" + Op + " with 1 child condition";
         else
            return "Operator=" + Op + " with " + Conditions.Count.ToString() + " child conditions.";
      }
      #endregion

      #region CopyFrom
      public override void CopyFrom(BaseCondition pSource)
      {
         base.CopyFrom(pSource);
         // The base CopyFrom has already cloned the conditions. This cast requires the source to
         // be a MultiCondition.
         Operator = ((MultiCondition)pSource).Operator;
      }
      #endregion
      #endregion
   }
   #endregion
}
