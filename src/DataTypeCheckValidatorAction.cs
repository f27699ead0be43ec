using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarlaNia.DES {
	#region DataTypeCheckValidatorAction Class
	/// <summary>
	/// The ValidatorAction component validating if the value of a field can be a specific data type.
	/// </summary>
	public class DataTypeCheckValidatorAction: BaseOneFldValidatorAction {
		#region Constructors

		/// <summary>
		/// Default Constructor 
		/// </summary>
		public DataTypeCheckValidatorAction() : base() { }

		/// <summary>
		/// Constructor that is passed the Control that owns this
		/// </summary>
		/// <remarks>The Control must be in the Controls' collection 
		/// of the Page, or any other class that derives from
		/// <see cref="ValidationManager"/>.</remarks>
		public DataTypeCheckValidatorAction(Control pOwner) : base(pOwner) { }

		/// <summary>
		/// Constructor that is passed the Control that owns this, the Enabler, the ErrorFormatter and the error messages.
		/// </summary>
		public DataTypeCheckValidatorAction(Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage)
			: base(pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage) { }
		
		/// <summary>
		/// Constructor that is passed the Control that owns this, the Enabler, the ErrorFormatter, the error messages,
		/// their lookup IDs and the group.
		/// </summary>
		public DataTypeCheckValidatorAction(Control pOwner, BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup)
			: base(pOwner, null, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup) { }
		#endregion

		#region Properties

		/// <summary>
		/// Returns false for every instance. The condition type is fixed to the
		/// DataTypeCheckCondition from CreateCondition.
		/// </summary>
		public override bool CanSetCondition {
			get {
				return false;
			}
		}  // CanSetCondition

		protected override bool UsesReportErrorsAfter {
			get {
				// When there is no current HTTP request, so HttpContext.Current is null, this
				// returns true without looking at the condition.
				if (HttpContext.Current==null)
					return true;
				// Otherwise true only when the type converter is a
				// TimeAndDateTextBoxesDESTypeConverter. A null converter gives false.
				return (Condition.DESTypeConverter != null &&
					Condition.DESTypeConverter is TimeAndDateTextBoxesDESTypeConverter);
			} // get
		}  // UsesReportErrorsAfter

		#endregion

		#region Methods

		/// <summary>
		/// Create the valid condition that works with this type of ValidatorAction.
		/// </summary>
		/// <returns></returns>
		protected override BaseCondition CreateCondition() {
			return new DataTypeCheckCondition(); 
		}  // CreateCondition
		#endregion
	}  // DataTypeCheckValidatorAction
	#endregion

}  // GarlaNia.DES
