/*
 * Declares a validator over one or two controls whose test is supplied by the page author: a
 * ServerCondition event handler on the server and, optionally, a named JavaScript function on the
 * client. Each constructor hands its arguments unchanged to BaseTwoFldValidator, and the property
 * overrides mostly just attach designer attributes. CreateAction always builds a
 * CustomValidatorAction bound to this validator. TransferProperties checks that ServerCondition is
 * assigned before handing off to the base.
 */
namespace GarlaNia.DES {
	using System;
	using System.ComponentModel;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Drawing.Design;
	/// <summary>
	/// The pipe-separated names give the order of designer categories and include the "Client side
	/// evaluation" category used by the properties below. In ToolboxData, {0} is replaced by the
	/// tag prefix when the control is dropped onto a page.
	/// </summary>
	[CategoryOrder("Control ID|Condition|Client side evaluation|Error Messages|Appearance|When to use|Behavior"),
	ToolboxData("<{0}:CustomValidator runat=\"server\" ></{0}:CustomValidator>")]
		public class CustomValidator : BaseTwoFldValidator {


			#region constructors

			public CustomValidator() : base()
			  {
			  }

			/// <summary>
			/// Builds the validator in code from an error message, a validation group and the IDs
			/// of the two controls; nothing is checked here.
			/// </summary>
			public  CustomValidator(string pErrorMessage, string pGroup, string pControlIDToEvaluate,
			  string pSecondControlIDToEvaluate)
				 :
				 base(pErrorMessage, pGroup, pControlIDToEvaluate, pSecondControlIDToEvaluate)
			  {
			  }

				public  CustomValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage,
				  string pSummaryErrorMessage, string pGroup, string pControlIDToEvaluate,
				  string pSecondControlIDToEvaluate)
				 :
				 base(pEnabler, pErrorFormatter,  pErrorMessage, pSummaryErrorMessage, pGroup, pControlIDToEvaluate,
				  pSecondControlIDToEvaluate)
			  {
			  }

			public  CustomValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage,
			  string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
			  string pGroup, string pControlIDToEvaluate, string pSecondControlIDToEvaluate)
				 :
				 base(pEnabler, pErrorFormatter,  pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID,
				  pSummaryErrorMessageLookupID, pGroup,
				  pControlIDToEvaluate, pSecondControlIDToEvaluate)
			  {
			  }

			/// <summary>
			/// Takes control instances instead of IDs, along with lookup IDs for the normal and
			/// summary error messages.
			/// </summary>
			public  CustomValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage,
			  string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
			  string pGroup, Control pControlToEvaluate, Control pSecondControlToEvaluate)
				 :
				 base(pEnabler, pErrorFormatter,  pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID,
				  pSummaryErrorMessageLookupID, pGroup,
				  pControlToEvaluate, pSecondControlToEvaluate)
			  {
			  }
			#endregion

				/// <summary>
				/// Get or Sets the name of a javascript function that provides client-side evaluation for this validator. See the Validation User's Guide to define the function.
				///  </summary>
				[
				Category("Client side evaluation"),
					OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended,200),
					Description("The name of a javascript function that provides client-side evaluation for this validator. See the Validation User's Guide to define the function.")]
				public override string CustomEvalFunctionName {
					get {return base.CustomEvalFunctionName;}
					// Surrounding whitespace is removed, so " MyEval " is stored as "MyEval".
					// Because Trim is called on the value, assigning null throws
					// NullReferenceException.
					set {base.CustomEvalFunctionName = value.Trim();}
				}

				[Category("Client side evaluation"),
					OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,100)]
				public override OverrideClientSideEvaluationType OverrideClientSideEvaluation
				{
					get{return base.OverrideClientSideEvaluation;}
					set{base.OverrideClientSideEvaluation = value;}
				 }


				/// <summary>
				/// The ordering values put ControlIDToEvaluate (10) ahead of
				/// SecondControlIDToEvaluate (20) in the designer's property tab.
				/// </summary>
				[
				OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended,10)
				]

			public override string ControlIDToEvaluate
			{
				get
				{ return base.ControlIDToEvaluate; }
				set
				{ base.ControlIDToEvaluate = value; }
			}

				[
				OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,20)
				]
			public override string SecondControlIDToEvaluate
			{
			  get
			  { return base.SecondControlIDToEvaluate; }
			  set
			  { base.SecondControlIDToEvaluate = value; }
			}

		/// <summary>
		/// The action is created with this validator as its owner, and CanSetValidationAction
		/// returning false keeps it from being assigned another way.
		/// </summary>
		protected override BaseValidatorAction CreateAction()
		{
		  return new CustomValidatorAction(this);
		}
		protected override bool CanSetValidationAction {
		  get {
				return false;
		  }
		}

		protected override void TransferProperties()
		{
		  // Outside design mode, a missing ServerCondition handler stops the transfer before
		  // base.TransferProperties runs. While fInDesignModeB is set, the check is skipped.
		  if (!fInDesignModeB && ServerCondition == null)
		  {
			 throw new DESException("You must assign the " + GetName() + "ServerCondition event handler.");
		  }

		  base.TransferProperties();
		}

	 }

}
