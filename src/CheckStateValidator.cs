using System.ComponentModel;
using System.Security.Permissions; 

using System.Web;
using System.Web.UI;

namespace GarlaNia.DES
{
   /// <summary>
	/// Determines if either a RadioButton or CheckBox control is checked or not.
	/// In addition, it supports HTML Controls with "checkbox" and "radio" types, 
	/// and it support checkbox and radiobutton lists.
	/// </summary>
	/// <remarks>
	/// <para>The <b>Condition</b> Editor is used to create a full condition. 
	/// Select Property will include the expression used to determine the input data.</para>
	/// </remarks>
   [
   Designer (typeof(CheckStateValidatorDesigner)),
	ToolboxData("<{0}:CheckStateValidator runat=\"server\" ></{0}:CheckStateValidator>")
   ] 
   public class CheckStateValidator : BaseOneFldValidator 
   {
		/// <summary>
		/// Defaults to true, matching DefaultValue(true), so by default the condition holds when
		/// the box is checked.
		/// </summary>
		protected bool fChecked = true;
		
		#region Constructors
		public CheckStateValidator () : base () {}

		public CheckStateValidator (string pErrorMessage, string pGroup,
			 string pControlIDToEvaluate, bool pChecked) 
			 : base (pErrorMessage, pGroup, pControlIDToEvaluate) {Checked = pChecked;}

		public CheckStateValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, 
			 string pErrorMessage, string pSummaryErrorMessage, 
			 string pGroup, string pControlIDToEvaluate, bool pChecked) 
			 : base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
				  pGroup, pControlIDToEvaluate) {Checked = pChecked;}

		public CheckStateValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, 
			 string pErrorMessage, string pSummaryErrorMessage, 
			 string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
			 string pGroup, string pControlIDToEvaluate, bool pChecked) 
			 : base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
				  pErrorMessageLookupID, pSummaryErrorMessageLookupID,
				  pGroup, pControlIDToEvaluate) {Checked = pChecked;}

		public CheckStateValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, 
			 string pErrorMessage, string pSummaryErrorMessage, 
			 string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
			 string pGroup, Control pControlToEvaluate, bool pChecked) 
			 : base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
				  pErrorMessageLookupID, pSummaryErrorMessageLookupID,
				  pGroup, pControlToEvaluate) {Checked = pChecked;}
		#endregion

      /// <summary>
      /// The state of a CheckBox or RadioButton's Checked 
      /// property desired for a true resulting condition.
      /// </summary>
      [
      OrderedPropertyTabRules (OrderedPropertyTabImportance.Required, 100),
		Category ("Condition"),
		Description ("The state of a CheckBox or RadioButton's Checked property desired for a true resulting condition."),
      DefaultValue (true)
      ]
      public virtual bool Checked
      {
         get { return fChecked; }
			set { fChecked = value; }
      }

      #region Implementation Methods
		/// <summary>
		/// TransferProperties casts this action's condition to CheckStateCondition.
		/// </summary>
		protected override BaseValidatorAction CreateAction()
		{
			return new CheckStateValidatorAction (this);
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
         // The base call goes first, then the cast throws if the condition is not a
         // CheckStateCondition, then Checked is copied so the condition uses this validator's
         // value.
         base.TransferProperties ();

				CheckStateCondition Source = (CheckStateCondition)fValidatorAction.Condition;
         Source.Checked = Checked;
      }
      #endregion
   }
}
