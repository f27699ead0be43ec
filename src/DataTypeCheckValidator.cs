using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Permissions; 

using System.Web;
using System.Web.UI;

using System.Collections;  // contains the IEnumerable interface.

namespace GarlaNia.DES
{
   /// <summary>
	/// A base class for validation controls that need to do a datatype check to determine
	/// if the input is supported. This base class provides full access to the properties
	/// of the DataTypeCheckCondition, which performs the logic here.
	/// </summary>
	public abstract class BaseDataTypeCheckValidator : BaseOneFldValidator
	{
      #region Constructors
	   public BaseDataTypeCheckValidator () : base () 
		{ 
         // it is normal and generally desireable for this validator type to only
         // report errors after edits, since it is about data typing. This might
         // interfere with ReportErrorsAfter property if BeforeEdits is used.
         this.ReportErrorsAfter = ReportErrorsAfter.AllEdits;
       }

	   public BaseDataTypeCheckValidator (string pErrorMessage, string pGroup, string pControlIDToEvaluate)
	           : base (pErrorMessage, pGroup, pControlIDToEvaluate) 
      { 
         // it is normal and generally desireable for this validator type to only
         // report errors after edits, since it is about data typing. This might
         // interfere with ReportErrorsAfter property if BeforeEdits is used.
         this.ReportErrorsAfter = ReportErrorsAfter.AllEdits;
      }

	   public BaseDataTypeCheckValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
         string pErrorMessage, string pSummaryErrorMessage, 
	      string pGroup, string pControlIDToEvaluate) 
			: base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
            pGroup, pControlIDToEvaluate) 
      { 
         // it is normal and generally desireable for this validator type to only
         // report errors after edits, since it is about data typing. This might
         // interfere with ReportErrorsAfter property if BeforeEdits is used.
         this.ReportErrorsAfter = ReportErrorsAfter.AllEdits;
      }

	   public BaseDataTypeCheckValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
         string pErrorMessage, string pSummaryErrorMessage, 
			string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
	      string pGroup, string pControlIDToEvaluate) 
			: base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
				pErrorMessageLookupID, pSummaryErrorMessageLookupID,
				pGroup, pControlIDToEvaluate) 
      { 
         // it is normal and generally desireable for this validator type to only
         // report errors after edits, since it is about data typing. This might
         // interfere with ReportErrorsAfter property if BeforeEdits is used.
         this.ReportErrorsAfter = ReportErrorsAfter.AllEdits;
      }

	   public BaseDataTypeCheckValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
         string pErrorMessage, string pSummaryErrorMessage, 
			string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
	      string pGroup, Control pControlToEvaluate) 
			: base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
				pErrorMessageLookupID, pSummaryErrorMessageLookupID,
				pGroup, pControlToEvaluate) 
      { 
         // it is normal and generally desireable for this validator type to only
         // report errors after edits, since it is about data typing. This might
         // interfere with ReportErrorsAfter property if BeforeEdits is used.
         this.ReportErrorsAfter = ReportErrorsAfter.AllEdits;
      }
      #endregion

      /// <summary>
      /// Only the DefaultValue attribute changes here; get and set go straight to the base.
      /// </summary>
      [
      DefaultValue (GarlaNia.DES.ReportErrorsAfter.AllEdits)
      ]
      public override ReportErrorsAfter ReportErrorsAfter
      {
         get
         {
            return base.ReportErrorsAfter;
         }
         set
         {
            base.ReportErrorsAfter = value;
         }
      }
	}

	/// <summary>
	/// Determines if the string value of the control is in valid data type format: 
	/// Integer, Double, Date, Time, etc.
	/// </summary>
	/// <remarks>
	/// <para>The <b>Condition</b> Editor is used to create a full condition. 
	/// Select Property will include the expression used to determine the input data.</para>
	/// </remarks>
   [
   ToolboxData("<{0}:DataTypeCheckValidator runat=\"server\" ></{0}:DataTypeCheckValidator>")
	]
	public class DataTypeCheckValidator : BaseDataTypeCheckValidator, IDataTypeProperty 
	{
		/// <summary>
		/// Empty until assigned, although the designer default reads "String".
		/// </summary>
		protected string fDataType = "";
		
		#region Constructors
		public DataTypeCheckValidator () : base () {}

		public DataTypeCheckValidator (string pErrorMessage, string pGroup, string pControlIDToEvaluate, string pDataType)
		         : base (pErrorMessage, pGroup, pControlIDToEvaluate) 
		{ 
			DataType = pDataType; 
		}

		public DataTypeCheckValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
			 string pErrorMessage, string pSummaryErrorMessage, 
			 string pGroup, string pControlIDToEvaluate, string pDataType) 
			 : base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
				  pGroup, pControlIDToEvaluate) 
		{ 
			DataType = pDataType; 
		}

		public DataTypeCheckValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
			 string pErrorMessage, string pSummaryErrorMessage, 
			 string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
			 string pGroup, string pControlIDToEvaluate, string pDataType) 
			 : base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
					pErrorMessageLookupID, pSummaryErrorMessageLookupID,
					pGroup, pControlIDToEvaluate) 
		{ 
			DataType = pDataType; 
		}

		public DataTypeCheckValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
			 string pErrorMessage, string pSummaryErrorMessage, 
			 string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
			 string pGroup, Control pControlToEvaluate, string pDataType) 
			 : base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
					pErrorMessageLookupID, pSummaryErrorMessageLookupID,
					pGroup, pControlToEvaluate) 
		{ 
			DataType = pDataType; 
		}
		#endregion

      /// <summary>
      /// The datatype which the string value of the control represents.
      /// </summary>
      [
      OrderedPropertyTabRules (OrderedPropertyTabImportance.Required, 10),
      Description ("The datatype which the string value of the control represents."),
      Category ("Condition"),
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
      /// ControlToNative and TransferProperties both cast this action's condition to
      /// DataTypeCheckCondition.
      /// </summary>
      protected override BaseValidatorAction CreateAction()
      {
         return new DataTypeCheckValidatorAction (this);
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

			// Throws InvalidCastException if the action's condition is not a
			// DataTypeCheckCondition.
			DataTypeCheckCondition Source = (DataTypeCheckCondition)fValidatorAction.Condition;
      }
      #endregion

      /// <summary>
      /// Converts the control value to a derived .NET data type instead of a string.  
      /// Requires DataType to be set appropriately.
      /// </summary>
      public virtual object ControlToNative()
      {
         // Reads through ValidatorAction, so the action and its condition must exist first; the
         // conversion uses the condition's type setting.
         return ((DataTypeCheckCondition)this.ValidatorAction.Condition).ControlToNative ();
      }
	}
}
