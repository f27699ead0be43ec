using System;
using System.ComponentModel;
using System.Security.Permissions; 

using System.Web;
using System.Web.UI;

namespace GarlaNia.DES
{
   /// <summary>
	/// Determines if an item within a list is selected or not.  This supports the WebControls
	/// ListControl, the HTML Controls select, checkbox and radio types.
	/// </summary>
   /// <remarks>
   /// <para>Use the <see cref="Index"/> property to set which item in the list to evaluate.</para>
   /// <para>
	/// Since Trim has no meaning for an object, this property is disabled.
	/// The ReportErrorsAfter
   /// is set to AllEdits by default to prevent uninitialized lists from reporting errors prior
   /// to the first edit that defines the value of the list.
	/// </para>
	/// <para>The <b>Condition</b> Editor is used to create a full condition. 
	/// Select Property will include the expression used to determine the input data.</para>
	/// </remarks>
   [
   Designer (typeof(SelectedIndexValidatorDesigner)),
   ToolboxData("<{0}:SelectedIndexValidator runat=\"server\" ></{0}:SelectedIndexValidator>")
   ] 
   public class SelectedIndexValidator : BaseOneFldValidator 
   {
		protected bool fSelected = true;
		/// <summary>
		/// Zero with fSelected true means that by default the first item must be selected.
		/// </summary>
		protected int fIndex = 0;
		
		#region Constructors
		/// <summary>
		/// Sets the field, not the property, so the override is skipped; the result is the same
		/// AllEdits value named by DefaultValue.
		/// </summary>
		public SelectedIndexValidator () : base ()
      {
         // this validator initializes the ReportErrorsAfter to AllEdits, since we want to 
         // ignore the initial value of a list.
         fReportErrorsAfter = ReportErrorsAfter.AllEdits;
      }

		public SelectedIndexValidator (string pErrorMessage, string pGroup,
			 string pControlIDToEvaluate, int pIndex, bool pSelected) 
			 : base (pErrorMessage, pGroup, pControlIDToEvaluate)
         {
            // Index goes through its setter, so a negative argument throws ArgumentException
            // before Selected or ReportErrorsAfter are set.
            Index = pIndex; 
            Selected = pSelected;
            fReportErrorsAfter = ReportErrorsAfter.AllEdits;
         }

		public SelectedIndexValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, 
			 string pErrorMessage, string pSummaryErrorMessage, 
			 string pGroup, string pControlIDToEvaluate, int pIndex, bool pSelected) 
			 : base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
				  pGroup, pControlIDToEvaluate)
         {
            Index = pIndex; 
            Selected = pSelected;
            fReportErrorsAfter = ReportErrorsAfter.AllEdits;
         }

		public SelectedIndexValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, 
			 string pErrorMessage, string pSummaryErrorMessage, 
			 string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
			 string pGroup, string pControlIDToEvaluate, int pIndex, bool pSelected) 
			 : base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
			 pErrorMessageLookupID, pSummaryErrorMessageLookupID,
				  pGroup, pControlIDToEvaluate) 
         {
            Index = pIndex; 
            Selected = pSelected;
            fReportErrorsAfter = ReportErrorsAfter.AllEdits;
         }

		public SelectedIndexValidator (BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, 
			 string pErrorMessage, string pSummaryErrorMessage, 
			 string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
			 string pGroup, Control pControlToEvaluate, int pIndex, bool pSelected) 
			 : base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
				  pErrorMessageLookupID, pSummaryErrorMessageLookupID,
				  pGroup, pControlToEvaluate) 
         {
            Index = pIndex; 
            Selected = pSelected;
            fReportErrorsAfter = ReportErrorsAfter.AllEdits;
         }
		#endregion

      /// <summary>
      /// The position within the list to have its state evaluated. 
      /// Starts at 0.
      /// </summary>
      [
      OrderedPropertyTabRules (OrderedPropertyTabImportance.Required, 100),
		Category ("Condition"),
		Description ("The position within the list to have its state evaluated. Starts at 0."),
      DefaultValue (0)
      ]
      public virtual int Index
      {
         get { return fIndex; }
			set 
          { 
            // Zero is allowed; there is no upper bound here, so an index past the list end is
            // accepted at this point.
            if (value >= 0) 
             {
               fIndex = value; 
             } 
            else throw  new ArgumentException ("Index must be greater or equal to 0.");
          }
      }

      /// <summary>
      /// Determines the state of the list's selection at the position in Index.
      /// When true, the condition will return true when that position is selected or checked.
      /// </summary>
      [
      OrderedPropertyTabRules (OrderedPropertyTabImportance.Recommended, 110),
		Category ("Condition"),
		Description ("Determines the state of the list's selection at the position in Index. When true, the condition will return true when that position is selected or checked."),
      DefaultValue (true)
      ]
      public virtual bool Selected
      {
         get { return fSelected; }
			set { fSelected = value; }
      }

      /// <summary>
      /// The ReportErrorsAfter property is enabled for this validator. In addition,
      /// the defualt value is AllEdits.  This is because the evaluation occurs based
      /// on the selection state of the control.  Thus, the selection state may not
      /// have a selection until the user edits the list.  Setting this post edits
      /// will prevent the control from reporting its errors before the user edits the list.
      /// </summary>
      [
      DefaultValue (ReportErrorsAfter.AllEdits)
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

      /// <summary>
      /// This does not apply to this condition.
      /// </summary>
		[
      Browsable (false), 
      EditorBrowsable (EditorBrowsableState.Never)
      ]
      public override bool Trim
      {
         get
         {
            return base.Trim;
         }
         set
         {
            base.Trim = value;
         }
      }

      #region Implementation Methods
		protected override BaseValidatorAction CreateAction()
		{
			return new SelectedIndexValidatorAction (this);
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

				// After the base copy, the cast throws unless the condition is a
				// SelectedIndexCondition; Index and Selected are then copied so it checks this
				// validator's item.
				SelectedIndexCondition Source = (SelectedIndexCondition)fValidatorAction.Condition;
         Source.Index = Index;
         Source.Selected = Selected;
      }
      #endregion
   }
}
