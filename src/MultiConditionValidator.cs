/*
 * Declares a validator whose action is a MultiConditionValidatorAction evaluating a MultiCondition
 * that combines several conditions with AND or OR. The operator is held in fOperator, defaults to
 * OR, and can be given to the constructors that take it. TransferProperties copies it onto the
 * action's MultiCondition after the base transfer.
 */
namespace GarlaNia.DES {
	using System;
	using System.ComponentModel;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Drawing.Design;
	[Designer(typeof (MultiConditionValidatorDesigner)), ToolboxData("<{0}:MultiConditionValidator runat=\"server\" ></{0}:MultiConditionValidator>")]
		public class MultiConditionValidator : BaseMultiConditionValidator {

			/// <summary>
			/// The OR initializer matches the DefaultValue attribute on Operator, so the designer
			/// treats OR as the unchanged value.
			/// </summary>
			protected AND_OROperator fOperator = AND_OROperator.OR;

			#region constructors

			public MultiConditionValidator() : base () {
			}
			public MultiConditionValidator(string pErrorMessage, string pGroup, AND_OROperator pOperator) :
			  base (pErrorMessage, pGroup) {
				 Operator = pOperator;
			}

			public  MultiConditionValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage,
			  string pSummaryErrorMessage, string pGroup, AND_OROperator pOperator) :
			  base(pEnabler, pErrorFormatter,  pErrorMessage,
			  pSummaryErrorMessage, pGroup) {
				 Operator = pOperator;
			  }

			public MultiConditionValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage,
			  string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
			  string pGroup, AND_OROperator pOperator) :

			  base(pEnabler, pErrorFormatter,  pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID,
			  pSummaryErrorMessageLookupID, pGroup) {
				 Operator = pOperator;
			}
			#endregion

			/// <summary>
			/// AND or OR the conditions together.
			/// </summary>
			[ DefaultValue(AND_OROperator.OR),
			Description("Determines if the Boolean Expression applies an AND or OR operator to the Conditions."),
			Category("Condition"),
			OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 100) ] public AND_OROperator Operator {
				get {return fOperator;}
				set {fOperator = value;}
			}

			protected override BaseValidatorAction CreateAction() {
				return new MultiConditionValidatorAction(this);
			}
			protected override bool CanSetValidationAction {
				get {
					// we always generate the ValidatorAction - the associated condition is always the MultiCondition
					return false;
				}
			}

			protected override void TransferProperties() {
				base.TransferProperties();
				MultiCondition lCondition = (MultiCondition) fValidatorAction.Condition;

				// The operator is copied on each transfer, so a change to Operator reaches the
				// condition at the next TransferProperties call. The cast above throws
				// InvalidCastException if the condition is not a MultiCondition.
				lCondition.Operator = Operator;
			}
		}
	}
