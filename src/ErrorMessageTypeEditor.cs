using System;
using System.Drawing.Design;
using System.Web.UI;
using System.Windows.Forms.Design;
using GarlaNia.DES;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace GarlaNia.DES
{
	/// <summary>
	/// Specific implementation to provide the ErrorMessage property access to the 
	/// the ErrorMessageForm, showing the property and the tokens available to it.
	/// Inherits from TokenInTextTypeEditor to make it clear how to write one. The method pattern
	/// is available in other TokenInTextTypeEditor descendents.
	/// </summary>
	public class ErrorMessageTypeEditor : TokenInTextTypeEditor
	{
		/// <summary>
		/// Picks the validator action that supplies the tokens. It accepts a validator, an action,
		/// or the designer's action list, and any other instance type throws instead of falling
		/// back to no tokens.
		/// </summary>
		protected override IDescribeTokens GetDescribeTokensClass (object pInstance)
		{
			BaseValidatorAction lBehavior = null;

			if (pInstance is BaseAnyValidator)
				// All Validators
				lBehavior = ((BaseAnyValidator)pInstance).ValidatorAction;
			else if (pInstance is BaseValidatorAction)
				// All internal validation actions
				lBehavior = (BaseValidatorAction)pInstance;
			else if (pInstance is BaseValidatorDesigner.BaseValidatorDesignerActionList)
				lBehavior = ((BaseValidatorDesigner.BaseValidatorDesignerActionList)pInstance).Validator.ValidatorAction;
			else 
				throw new ArgumentException ("ErrorMessageTypeEditor was passed an unsupported instance. It must use instances subclassed from BaseAnyValidator or BaseValidatorAction.");

			return lBehavior;
		}
		protected override string GetTokenDescriptionLabel ()
		{
			return "Use tokens to show property and runtime values.";
		}
	}
}
