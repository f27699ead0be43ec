using System.ComponentModel;
using System.Security.Permissions; 

using System.Web;
using System.Web.UI;

namespace GarlaNia.DES
{
   /// <summary>
	/// Determines that the value from the control matches a given Regular Expression
	/// Pattern.
	/// </summary>
	/// <remarks>
	/// <para>Think about either using the <see cref="TextLengthValidator"/> or the 
	/// InList Condition in VCEdit providers to validate the text.  They are much more 
	/// efficient for evaluating content check and length, these two most typical 
	/// requirements.</para>
	/// 
	/// <para>The <b>Condition</b> Editor is used to create a full condition. 
	/// Select Property will include the expression used to determine the input data.</para>
	/// </remarks>
   [
   ToolboxData("<{0}:RegexValidator runat=\"server\" ></{0}:RegexValidator>")
   ]
   [Designer (typeof(RegexValidatorDesigner))]
	public class RegexValidator : BaseRegexValidator
	{
		#region Constructors
		/// <summary>
		/// Expression stays at the base default until assigned; only the last two overloads set
		/// CaseInsensitive and Multiline, the rest keep the base values.
		/// </summary>
		public RegexValidator () : base () {}

		public RegexValidator (string pErrorMessage, string pGroup, string pControlIDToEvaluate,
			 string pExpression)
			 : base (pErrorMessage, pGroup, pControlIDToEvaluate) {Expression = pExpression;}

		public RegexValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
			 string pErrorMessage, string pSummaryErrorMessage, 
			 string pGroup, string pControlIDToEvaluate,
			 string pExpression)
			 : base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
				  pGroup, pControlIDToEvaluate) {Expression = pExpression;}

		public RegexValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
			 string pErrorMessage, string pSummaryErrorMessage, 
			 string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
			 string pGroup, string pControlIDToEvaluate,
			 string pExpression, bool pCaseInsensitive, bool pMultiline) 
			 : base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
				  pErrorMessageLookupID, pSummaryErrorMessageLookupID,
				  pGroup, pControlIDToEvaluate)  
					{Expression = pExpression;
					 CaseInsensitive = pCaseInsensitive;
					 Multiline = pMultiline;

					}  

		public RegexValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
			 string pErrorMessage, string pSummaryErrorMessage, 
			 string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
			 string pGroup, Control pControlToEvaluate,
			 string pExpression, bool pCaseInsensitive, bool pMultiline) 
			 : base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
				  pErrorMessageLookupID, pSummaryErrorMessageLookupID,
				  pGroup, pControlToEvaluate)  
					{Expression = pExpression;
					 CaseInsensitive = pCaseInsensitive;
					 Multiline = pMultiline;
					}  
		#endregion

		/// <summary>
		/// Makes this property visible
		/// </summary>
		[
		EditorBrowsable (EditorBrowsableState.Always),
		DesignerSerializationVisibility (DesignerSerializationVisibility.Visible),
		Browsable (true)
		]
		public override string Expression
		{
			get
			{
				return base.Expression;
			}
			set
			{
				base.Expression = value;
			}
		}

		/// <summary>
		/// Makes this property visible
		/// </summary>
		[
		EditorBrowsable (EditorBrowsableState.Always),
		DesignerSerializationVisibility (DesignerSerializationVisibility.Visible),
		Browsable (true)
		]
		public override bool CaseInsensitive
		{
			get
			{
				return base.CaseInsensitive;
			}
			set
			{
				base.CaseInsensitive = value;
			}
		}

		/// <summary>
		/// Makes this property visible
		/// </summary>
		[
		EditorBrowsable (EditorBrowsableState.Always),
		DesignerSerializationVisibility (DesignerSerializationVisibility.Visible),
		Browsable (true)
		]
		public override bool Multiline
		{
			get
			{
				return base.Multiline;
			}
			set
			{
				base.Multiline = value;
			}
		}
	}
}
