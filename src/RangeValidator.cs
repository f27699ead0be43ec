/*
 * Declares web validators that test one control's value against a minimum and maximum, two
 * controls against each other, or one control against a fixed value. Each concrete validator holds
 * a DataType string and builds its own validator action in CreateAction by passing itself in. In
 * TransferProperties each one first runs the base transfer and then casts the action's condition
 * to the matching condition type. BaseCompareToValueValidator keeps Operator and ValueToCompare in
 * fields and copies both onto the condition whenever TransferProperties runs, so the condition
 * sees new values only after that call.
 */
using System;
using System.ComponentModel;
using System.Security.Permissions; 

using System.Web;
using System.Web.UI;

namespace GarlaNia.DES
{
   /// <summary>
	/// Determines that the value from a control falls between two values.
	/// </summary>
	/// <remarks>
	/// <para>The <b>Condition</b> Editor is used to create a full condition. 
	/// Select Property will include the expression used to determine the input data.</para>
	/// </remarks>
   [
   ToolboxData("<{0}:RangeValidator runat=\"server\" ></{0}:RangeValidator>")
   ] 
   public class RangeValidator : BaseRangeValidator, IDataTypeProperty 
   {
		 /// <summary>
		 /// Backing field for DataType. It stays empty until a constructor that takes pDataType, or
		 /// the property setter, assigns it.
		 /// </summary>
		 protected string fDataType = "";

      #region Constructors
	   public RangeValidator () : base ()
	   {
	   }

	   /// <summary>
	   /// The range bounds go to the base unchanged as strings. pDataType is then stored through
	   /// the virtual DataType setter, so a subclass that overrides DataType also sees the
	   /// constructor's value.
	   /// </summary>
	   public RangeValidator (string pErrorMessage, string pGroup, string pControlIDToEvaluate,
			string pMinimum, string pMaximum, string pDataType) 
			: base (pErrorMessage, pGroup, pControlIDToEvaluate, pMinimum, pMaximum)
	   {
	 		DataType = pDataType;
		}
	   public RangeValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
			string pErrorMessage, string pSummaryErrorMessage, 
			string pGroup, string pControlIDToEvaluate,
			string pMinimum, string pMaximum, string pDataType) 
			: base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
				pGroup, pControlIDToEvaluate,
				pMinimum, pMaximum)
	   {
	 		DataType = pDataType;
		}
	   public RangeValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
			string pErrorMessage, string pSummaryErrorMessage, 
			string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
			string pGroup, string pControlIDToEvaluate,
			string pMinimum, string pMaximum, string pDataType) 
			: base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
				pErrorMessageLookupID, pSummaryErrorMessageLookupID,
				pGroup, pControlIDToEvaluate,
				pMinimum, pMaximum)
	   {
	 		DataType = pDataType;
		}
	   /// <summary>
	   /// Same as the overload above, except that it takes the control object itself instead of its
	   /// ID.
	   /// </summary>
	   public RangeValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
			string pErrorMessage, string pSummaryErrorMessage, 
			string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
			string pGroup, Control pControlToEvaluate,
			string pMinimum, string pMaximum, string pDataType) 
			: base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
				pErrorMessageLookupID, pSummaryErrorMessageLookupID,
				pGroup, pControlToEvaluate,
				pMinimum, pMaximum)
	   {
	 		DataType = pDataType;
		}
     #endregion

      [
      Description ("The datatype which the string value of the control represents."),
      DefaultValue ("String"),
      Category ("Condition"),
      Editor(typeof(DataType_TypeEditor), typeof(System.Drawing.Design.UITypeEditor)),

      OrderedPropertyTabRules (OrderedPropertyTabImportance.Required, 10),
      ] 
      public virtual string DataType
      {
         get { return fDataType; }
         set { fDataType = value; }
      }

      #region Implementation Methods
      /// <summary>
      /// A new action is built on each call and receives this validator. TransferProperties later
      /// casts that action's Condition to RangeCondition, so the action made here must carry a
      /// condition of that type.
      /// </summary>
      protected override BaseValidatorAction CreateAction()
      {
         return new RangeValidatorAction (this);
      }

      /// <summary>
      /// This is deactivated. Instead, TransferProperties has been modified to handle this 
      /// case.
      /// </summary>
      protected override bool CanSetValidationAction
      {
         get
         {
            return false;
         }
      }

      protected override void TransferProperties ()
      {
         base.TransferProperties ();

         // The cast throws InvalidCastException when the action's condition is not a
         // RangeCondition. CreateAction and this method must therefore stay paired on the same
         // action and condition types.
         RangeCondition Source = (RangeCondition)fValidatorAction.Condition;
      }

      #endregion
   }

   /// <summary>
	/// Compares two controls using any of the comparison operators: GreaterThan, LessThan, 
	/// Equal, and much more.
	/// </summary>
	/// <remarks>
	/// <para>The <b>Condition</b> Editor is used to create a full condition. 
	/// Select Property will include the expression used to determine the input data.</para>
	/// </remarks>
   [
   ToolboxData("<{0}:CompareTwoFieldsValidator runat=\"server\" ></{0}:CompareTwoFieldsValidator>")
	]
	public class CompareTwoFieldsValidator : BaseCompareTwoFieldsValidator, IDataTypeProperty 
	{
		/// <summary>
		/// Backing field for DataType, empty until assigned through the property.
		/// </summary>
		protected string fDataType = "";
		
		#region Constructors
      public CompareTwoFieldsValidator () : base () {}

	   /// <summary>
	   /// The operator goes straight to the base. DataType is not among these arguments, so it
	   /// keeps its initial value until set through the property.
	   /// </summary>
	   public CompareTwoFieldsValidator (string pErrorMessage, string pGroup, string pControlIDToEvaluate, 
			string pSecondControlIDToEvaluate,
			ConditionOperator pOperator) 
			: base (pErrorMessage, pGroup, pControlIDToEvaluate, pSecondControlIDToEvaluate, pOperator) {}

	   public CompareTwoFieldsValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
			string pErrorMessage, string pSummaryErrorMessage, 
			string pGroup, string pControlIDToEvaluate, 
			string pSecondControlIDToEvaluate) 
			: base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
            pGroup, pControlIDToEvaluate, pSecondControlIDToEvaluate) {}

	   public CompareTwoFieldsValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
			string pErrorMessage, string pSummaryErrorMessage, 
			string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
			string pGroup, string pControlIDToEvaluate, 
			string pSecondControlIDToEvaluate,
         ConditionOperator pOperator) 
			: base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
				pErrorMessageLookupID, pSummaryErrorMessageLookupID,
			   pGroup, pControlIDToEvaluate, pSecondControlIDToEvaluate,
			   pOperator) {}

	   /// <summary>
	   /// Takes both controls as objects rather than IDs and forwards them with the operator to the
	   /// base.
	   /// </summary>
	   public CompareTwoFieldsValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
			string pErrorMessage, string pSummaryErrorMessage, 
			string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
			string pGroup, Control pControlToEvaluate, 
			Control pSecondControlToEvaluate,
			ConditionOperator pOperator)
			: base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
				pErrorMessageLookupID, pSummaryErrorMessageLookupID,
				pGroup, pControlToEvaluate, pSecondControlToEvaluate,
				pOperator) {}
      #endregion

      [
      OrderedPropertyTabRules (OrderedPropertyTabImportance.Required, 10),
      Description ("The datatype which the string value of the controls represent."),
      Editor(typeof(DataType_TypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
      DefaultValue ("String"),
      Category ("Condition")
      ] 
      public virtual string DataType
      {
         get { return fDataType; }
         set { fDataType = value; }
      }

      #region Implementation Methods
      /// <summary>
      /// Builds a fresh CompareTwoFieldsValidatorAction around this validator. Its condition must
      /// be a CompareTwoFieldsCondition, or the cast in TransferProperties fails.
      /// </summary>
      protected override BaseValidatorAction CreateAction()
      {
         return new CompareTwoFieldsValidatorAction (this);
      }

      /// <summary>
      /// This is deactivated. Instead, TransferProperties has been modified to handle this 
      /// case.
      /// </summary>
      protected override bool CanSetValidationAction
      {
         get
         {
            return false;
         }
      }

		protected override void TransferProperties ()
		{
			base.TransferProperties ();

         // Throws InvalidCastException if the action built by CreateAction carries a condition of
         // any other type.
         CompareTwoFieldsCondition Source = (CompareTwoFieldsCondition)fValidatorAction.Condition;
		}

		#endregion

	}

   /// <summary>
	/// A base class which handles validators that evalutes a controls value by
	/// comparison to a constant value.  This allows us to create a design-time
	/// UI called BaseCompareToValueValidatorDesigner.
	/// </summary>
	[
	Designer (typeof (BaseCompareToValueValidatorDesigner))
	] 
	public abstract class BaseCompareToValueValidator : BaseOneFldValidator
	{
		/// <summary>
		/// Comparison operator. When no constructor or setter assigns it, it holds the enum's zero
		/// value. TransferProperties copies it to the condition.
		/// </summary>
		protected ConditionOperator fOperator;
		/// <summary>
		/// The comparison value kept as text. Its format has to fit the DataType of the concrete
		/// validator, and ValueToCompareAsNative converts it on demand.
		/// </summary>
		protected string fValueToCompare = "";
	
		#region Constructors
      public BaseCompareToValueValidator () : base () {}

	   /// <summary>
	   /// Operator and value are stored through the virtual properties, so overrides in subclasses
	   /// take effect during construction.
	   /// </summary>
	   public BaseCompareToValueValidator (string pErrorMessage, string pGroup, string pControlIDToEvaluate,
	                                       ConditionOperator pOperator, string pValueToCompare) 
			: base (pErrorMessage, pGroup, pControlIDToEvaluate)
	   {
	   	Operator = pOperator;
	   	ValueToCompare = pValueToCompare;
		}
	   /// <summary>
	   /// This overload sets neither Operator nor ValueToCompare. Both keep their field initial
	   /// values until assigned through the properties.
	   /// </summary>
	   public BaseCompareToValueValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
         string pErrorMessage, string pSummaryErrorMessage, 
	      string pGroup, string pControlIDToEvaluate) 
			: base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
            pGroup, pControlIDToEvaluate) {}

	   public BaseCompareToValueValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
         string pErrorMessage, string pSummaryErrorMessage, 
			string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
	      string pGroup, string pControlIDToEvaluate,
	      ConditionOperator pOperator, string pValueToCompare)
			: base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
				pErrorMessageLookupID, pSummaryErrorMessageLookupID,
				pGroup, pControlIDToEvaluate)
	   {
	   	Operator = pOperator;
	   	ValueToCompare = pValueToCompare;
		}

	   public BaseCompareToValueValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
         string pErrorMessage, string pSummaryErrorMessage, 
			string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
	      string pGroup, Control pControlToEvaluate,
	      ConditionOperator pOperator, string pValueToCompare)
			: base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
				pErrorMessageLookupID, pSummaryErrorMessageLookupID,
				pGroup, pControlToEvaluate)
	   {
	   	Operator = pOperator;
	   	ValueToCompare = pValueToCompare;
		}
      #endregion

      /// <summary>
      /// A string representing the value to be compared. Its format must be compatible with the DataType property.
      /// </summary>
      [
      OrderedPropertyTabRules (OrderedPropertyTabImportance.Required, 110),
      Category ("Condition"),
      Description ("A string representing the value to be compared. Its format must be compatible with the DataType property."),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
      DefaultValue ("")
      ] 
      public virtual string ValueToCompare
      {
         get { return fValueToCompare; }
         set { fValueToCompare = value; }
      }

      /// <summary>
      /// Returns ValueToCompare as a native data type instead of a string.  
      /// ValueToCompare must already be filled in to work. 
      /// </summary>
  		[
      DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden),
      Browsable (false),
      Bindable (true)
      ] 
      public virtual object ValueToCompareAsNative
		{
			// Parses the stored string on every read with this validator's DESTypeConverter.
			// Nothing is cached, so the result always follows the latest ValueToCompare.
			get
			{
				return this.DESTypeConverter.ConvertFrom (this.ValueToCompare);
			}
			// Only the string form made by DESTypeConverter.NativeToString is kept. ValueToCompare
			// therefore remains the single stored value, and a later read converts it again.
			set
			{
				ValueToCompare = GarlaNia.DES.DESTypeConverter.NativeToString (this, value);
			}
		}

		[
      OrderedPropertyTabRules (OrderedPropertyTabImportance.Required, 120),
      Category ("Condition"),
      Description ("Determines how the field is compared to ValueToCompare."),
      DefaultValue (ConditionOperator.Equal)
      ]
      public virtual ConditionOperator Operator
      {
         get { return fOperator; }
         set { fOperator = value; }
      }

		/// <summary>
		/// The base transfer runs first, then Operator and ValueToCompare are pushed onto the
		/// action's condition. CompareToValueValidator calls this through base.TransferProperties,
		/// so its condition receives both values here. The cast throws if the condition does not
		/// derive from BaseCompareToValueCondition.
		/// </summary>
		protected override void TransferProperties ()
		{
			base.TransferProperties ();

         BaseCompareToValueCondition Source = (BaseCompareToValueCondition)fValidatorAction.Condition;
         Source.Operator = Operator;
         Source.ValueToCompare = ValueToCompare;
		}
	}

   /// <summary>
	/// Compares a Control ID to a value, required a specific operator: GreaterThan, 
	/// LessThan, Equal and much more.
	/// </summary>
	/// <remarks>
	/// <para>The <b>Condition</b> Editor is used to create a full condition. 
	/// Select Property will include the expression used to determine the input data.</para>
	/// </remarks>
	[
   ToolboxData("<{0}:CompareToValueValidator runat=\"server\" ></{0}:CompareToValueValidator>")
	]
	public class CompareToValueValidator : BaseCompareToValueValidator, IDataTypeProperty 
	{
		/// <summary>
		/// Backing field for DataType, empty until a setter call assigns it.
		/// </summary>
		protected string fDataType = "";
		
		#region Constructors
	   public CompareToValueValidator () : base () {}

	   /// <summary>
	   /// Forwards every argument to the base, which stores the operator and value. DataType is not
	   /// a parameter here and keeps its initial value.
	   /// </summary>
	   public CompareToValueValidator (string pErrorMessage, string pGroup, string pControlIDToEvaluate,
	                                   ConditionOperator pOperator, string pValueToCompare) 
			: base (pErrorMessage, pGroup, pControlIDToEvaluate, pOperator, pValueToCompare) {}

	   public CompareToValueValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
			string pErrorMessage, string pSummaryErrorMessage, 
			string pGroup, string pControlIDToEvaluate) 
			: base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
            pGroup, pControlIDToEvaluate) {}

	   public CompareToValueValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
			string pErrorMessage, string pSummaryErrorMessage, 
			string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
			string pGroup, string pControlIDToEvaluate,
	      ConditionOperator pOperator, string pValueToCompare)
			: base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
				pErrorMessageLookupID, pSummaryErrorMessageLookupID,
				pGroup, pControlIDToEvaluate, pOperator, pValueToCompare) {}

	   public CompareToValueValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
			string pErrorMessage, string pSummaryErrorMessage, 
			string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
			string pGroup, Control pControlToEvaluate,
	      ConditionOperator pOperator, string pValueToCompare)
			: base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
				pErrorMessageLookupID, pSummaryErrorMessageLookupID,
				pGroup, pControlToEvaluate, pOperator, pValueToCompare) {}
      #endregion

      /// <summary>
      /// The datatype which the string value of the control represents.
      /// </summary>
      [
      OrderedPropertyTabRules (OrderedPropertyTabImportance.Required, 10),
      Category ("Condition"),
      Description ("The datatype which the string value of the control represents."),
      Editor(typeof(DataType_TypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
      DefaultValue ("String")
      ] 
      public virtual string DataType
      {
         get { return fDataType; }
         set { fDataType = value; }
      }

      #region Implementation Methods
      /// <summary>
      /// Creates a new CompareToValueValidatorAction for this validator. Its condition must be a
      /// CompareToValueCondition for the cast in TransferProperties and the base's cast to succeed.
      /// </summary>
      protected override BaseValidatorAction CreateAction()
      {
         return new CompareToValueValidatorAction (this);
      }

      /// <summary>
      /// This is deactivated. Instead, TransferProperties has been modified to handle this 
      /// case.
      /// </summary>
      protected override bool CanSetValidationAction
      {
         get
         {
            return false;
         }
      }

      protected override void TransferProperties ()
      {
         base.TransferProperties ();

         // Throws InvalidCastException if the condition is not a CompareToValueCondition. The
         // operator and value were already copied by the base call above.
         CompareToValueCondition Source = (CompareToValueCondition)fValidatorAction.Condition;
      }

		#endregion
	}
}
