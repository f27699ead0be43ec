/*
 * Declares a toolbox validator that checks how many characters a control holds against integer
 * Minimum and Maximum bounds. Every constructor forwards its arguments unchanged to
 * BaseTextLengthValidator. CreateAction returns a new TextLengthValidatorAction built around this
 * validator.
 */
using System.ComponentModel;
using System.Security.Permissions; 

using System.Web;
using System.Web.UI;

namespace GarlaNia.DES
{
   /// <summary>
	/// Determines that the number of typed characters from a control matches a range
	/// of values or a number of values.
	/// </summary>
	/// <remarks>
	/// <para>The <b>Condition</b> Editor is used to create a full condition. 
	/// Select Property will include the expression used to determine the input data.</para>	
	/// </remarks>
   [
   ToolboxData("<{0}:TextLengthValidator runat=\"server\" ></{0}:TextLengthValidator>")
   ] 
   public class TextLengthValidator : BaseTextLengthValidator 
   {
		#region Constructors
		public TextLengthValidator () : base () {}

		/// <summary>
		/// The bounds are integers because they count characters; they are passed to the base as
		/// given.
		/// </summary>
		public TextLengthValidator (string pErrorMessage, string pGroup, string pControlIDToEvaluate,
			 int pMinimum, int pMaximum) 
			 : base (pErrorMessage, pGroup, pControlIDToEvaluate, pMinimum, pMaximum) {}

		public TextLengthValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
			 string pErrorMessage, string pSummaryErrorMessage, 
			 string pGroup, string pControlIDToEvaluate,
			 int pMinimum, int pMaximum)
			 : base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
				  pGroup, pControlIDToEvaluate,
				  pMinimum, pMaximum) {}

		/// <summary>
		/// This overload and the next also accept a second control, passed to the base together
		/// with the bounds.
		/// </summary>
		public TextLengthValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
			 string pErrorMessage, string pSummaryErrorMessage, 
			 string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
			 string pGroup, string pControlIDToEvaluate, string pSecondControlIDToEvaluate,
			 int pMinimum, int pMaximum) 
			 : base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
				  pErrorMessageLookupID, pSummaryErrorMessageLookupID,
				  pGroup, pControlIDToEvaluate, pSecondControlIDToEvaluate,
				  pMinimum, pMaximum) {}

		public TextLengthValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
			 string pErrorMessage, string pSummaryErrorMessage, 
			 string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
			 string pGroup, Control pControlToEvaluate, Control pSecondControlToEvaluate,
			 int pMinimum, int pMaximum) 
			 : base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
				  pErrorMessageLookupID, pSummaryErrorMessageLookupID,
				  pGroup, pControlToEvaluate, pSecondControlToEvaluate,
				  pMinimum, pMaximum) {}
		#endregion

		#region Implementation Methods
		/// <summary>
		/// A new action is made on each call, and this validator is passed to it.
		/// </summary>
		protected override BaseValidatorAction CreateAction()
		{
			return new TextLengthValidatorAction (this);
		}
		#endregion
   }
}
