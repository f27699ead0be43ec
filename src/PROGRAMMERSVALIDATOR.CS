using System.Web.UI;

namespace GarlaNia.DES {
	///<summary>
	/// This is a general purpose validator control for page authors who are writing
	/// their own BaseValidatorAction.
	///</summary>
	[ System.ComponentModel.Designer(typeof(ProgrammersValidatorDesigner)) ]
	[ System.Web.UI.ToolboxData("<{0}:ProgrammersValidator runat=\"server\" ></{0}:ProgrammersValidator>") ]
	public class ProgrammersValidator : BaseValidator {
		///<summary>
		/// This constructor sets nothing at all.
		///</summary>
		public ProgrammersValidator() {}

		///<summary>
		/// This contructor initializes the ValidatorAction.
		///</summary>
		public ProgrammersValidator(BaseValidatorAction pAction) {
			ValidatorAction = pAction;
		}
		///<summary>
		/// This contructor initializes the ValidatorAction and Condition.
		///</summary>
		public ProgrammersValidator(BaseValidatorAction pAction, BaseCondition pCondition) {
			ValidatorAction = pAction;
			pAction.Condition = pCondition;
		}
		///<summary>
		/// This contructor initializes the ValidatorAction and ErrorFormatter.
		///</summary>
		public ProgrammersValidator(BaseValidatorAction pAction, BaseErrorFormatter pErrorFormatter) {
			ValidatorAction = pAction;
			pAction.ErrorFormatter = pErrorFormatter;
		}
		///<summary>
		/// This contructor initializes the ValidatorAction, Condition, and ErrorFormatter.
		///</summary>
		public ProgrammersValidator(BaseValidatorAction pAction, BaseCondition pCondition, BaseErrorFormatter pErrorFormatter) {
			ValidatorAction = pAction;
			pAction.Condition = pCondition;
			pAction.ErrorFormatter = pErrorFormatter;
		}
		///<summary>
		/// This contructor initializes the ValidatorAction, Condition, ErrorFormatter, and DESTypeConverter.
		///</summary>
		public ProgrammersValidator(BaseValidatorAction pAction, BaseCondition pCondition, BaseErrorFormatter pErrorFormatter, DESTypeConverter pDESTypeConverter) {
			ValidatorAction = pAction;
			pAction.Condition = pCondition;
			pAction.ErrorFormatter = pErrorFormatter;
      if (pDESTypeConverter != null) pCondition.DESTypeConverter = pDESTypeConverter;
		}

	}
}
