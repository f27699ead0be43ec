/*
 * Puts a multiple-required-controls check on a page as a validator control. The validator holds
 * the design-time settings: the two single control IDs, Mode and the ControlsToEvaluate list. The
 * counting happens elsewhere. CreateAction builds a MultipleRequiredControlsValidatorAction, whose
 * CreateCondition builds a MultipleRequiredControlsCondition. TransferProperties then copies Mode
 * and the list into that condition, which counts the visible controls holding data and compares
 * that count with Mode. The text labels inherited from the base class are hidden.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Windows.Forms.Design; // NOTE: Requires a reference back to System.Design.dll
using System.ComponentModel.Design;




namespace GarlaNia.DES {
	[ToolboxData("<{0}:MultipleRequiredControlsValidator runat=\"server\" ></{0}:MultipleRequiredControlsValidator>")]
	[Designer(typeof(MultipleRequiredControlsValidatorDesigner))]
	/// <summary>
	/// Test multiple data entry controls for data.
	/// </summary>
	/// <remarks>
	/// <para>MultipleRequiredControlsValidator is a special version of RequiredControlsValidator that can adjust
	/// and test multiple controls.
	/// </para>
	/// 
	/// <para>Use Mode to decides if just one, all, or some selection of the controls must be filled in.
	/// </para>
	/// </remarks>
	public class MultipleRequiredControlsValidator : BaseIntMinMaxValidator {
		#region Member Variables

		/// <summary>
		/// Backing field for ControlsToEvaluate; it stays null until that getter first runs.
		/// </summary>
		protected RequiredControlsToEvaluate fControlsToEvaluate;
		/// <summary>
		/// Backing field for Mode; the constructors without a mode argument never assign it, so
		/// they leave it at the enum's zero value.
		/// </summary>
		protected MultipleRequiredControlsMode fMode;
		#endregion
		#region Constructors

		public MultipleRequiredControlsValidator() : base() {}

		/// <summary>
		/// The first control ID goes to the base constructor and the second is set afterwards
		/// through the overridden property; Mode is not set here.
		/// </summary>
		public MultipleRequiredControlsValidator(string pErrorMessage,string pGroup,string pControlIDToEvaluate, string pSecondControlIDToEvaluate) : base (pErrorMessage,pGroup, pControlIDToEvaluate,0,0) {SecondControlIDToEvaluate=pSecondControlIDToEvaluate;}

		public MultipleRequiredControlsValidator(BaseCondition pEnabler,BaseErrorFormatter pErrorFormatter,string pErrorMessage,string pSummaryErrorMessage,string pGroup,string pControlIDToEvaluate,  string pSecondControlIDToEvaluate) : base(pEnabler,pErrorFormatter,pErrorMessage,pSummaryErrorMessage,pGroup, pControlIDToEvaluate,0,0) {
			SecondControlIDToEvaluate=pSecondControlIDToEvaluate;
		}
		/// <summary>
		/// Unlike the shorter overloads, these two hand both controls, as IDs or as instances,
		/// straight to the base constructor.
		/// </summary>
		public MultipleRequiredControlsValidator(BaseCondition pEnabler,BaseErrorFormatter pErrorFormatter,string pErrorMessage,string pSummaryErrorMessage,string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,string pGroup,string pControlIDToEvaluate,  string pSecondControlIDToEvaluate) : base(pEnabler,pErrorFormatter,pErrorMessage,pSummaryErrorMessage,pErrorMessageLookupID, pSummaryErrorMessageLookupID,pGroup, pControlIDToEvaluate,  pSecondControlIDToEvaluate,0,0) {}
		public MultipleRequiredControlsValidator(BaseCondition pEnabler,BaseErrorFormatter pErrorFormatter,string pErrorMessage,string pSummaryErrorMessage,string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,string pGroup,Control pControlToEvaluate,  Control pSecondControlToEvaluate) : base(pEnabler,pErrorFormatter,pErrorMessage,pSummaryErrorMessage,pErrorMessageLookupID, pSummaryErrorMessageLookupID,pGroup, pControlToEvaluate,  pSecondControlToEvaluate,0,0) {}

		/// <summary>
		/// Same as the overloads above, with Mode also assigned; the value set here reaches the
		/// condition only when TransferProperties runs.
		/// </summary>
		public MultipleRequiredControlsValidator(string pErrorMessage,string pGroup,string pControlIDToEvaluate, string pSecondControlIDToEvaluate, MultipleRequiredControlsMode pMode) : base (pErrorMessage,pGroup, pControlIDToEvaluate,0,0) {Mode=pMode;SecondControlIDToEvaluate=pSecondControlIDToEvaluate;}
		public MultipleRequiredControlsValidator(BaseCondition pEnabler,BaseErrorFormatter pErrorFormatter,string pErrorMessage,string pSummaryErrorMessage,string pGroup,string pControlIDToEvaluate,  string pSecondControlIDToEvaluate, MultipleRequiredControlsMode pMode) : base(pEnabler,pErrorFormatter,pErrorMessage,pSummaryErrorMessage,pGroup, pControlIDToEvaluate,0,0) {
			Mode=pMode;
			SecondControlIDToEvaluate=pSecondControlIDToEvaluate;
		}
		public MultipleRequiredControlsValidator(BaseCondition pEnabler,BaseErrorFormatter pErrorFormatter,string pErrorMessage,string pSummaryErrorMessage,string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,string pGroup,string pControlIDToEvaluate,  string pSecondControlIDToEvaluate, MultipleRequiredControlsMode pMode) : base(pEnabler,pErrorFormatter,pErrorMessage,pSummaryErrorMessage,pErrorMessageLookupID, pSummaryErrorMessageLookupID,pGroup, pControlIDToEvaluate,  pSecondControlIDToEvaluate,0,0) {	Mode=pMode; }
		public MultipleRequiredControlsValidator(BaseCondition pEnabler,BaseErrorFormatter pErrorFormatter,string pErrorMessage,string pSummaryErrorMessage,string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,string pGroup,Control pControlToEvaluate,  Control pSecondControlToEvaluate, MultipleRequiredControlsMode pMode) : base(pEnabler,pErrorFormatter,pErrorMessage,pSummaryErrorMessage,pErrorMessageLookupID, pSummaryErrorMessageLookupID,pGroup, pControlToEvaluate,  pSecondControlToEvaluate,0,0) { Mode=pMode; }


		#endregion
		#region Properties


		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 30)]
		public override string SecondControlIDToEvaluate { get { return base.SecondControlIDToEvaluate;} set {base.SecondControlIDToEvaluate = value;}}

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 50)]
		[  PersistenceMode(PersistenceMode.InnerProperty),  DesignerSerializationVisibility(DesignerSerializationVisibility.Content) ]
		[Category("Condition")]
		[Description("A list of the data entry controls to evaluate. Add RequiredTextControl and RequiredListControl objects to it." )]
		[Editor(typeof(RequiredControlsToEvaluateCollectionEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(RequiredControlsToEvaluateConverter))]
		[RefreshProperties(RefreshProperties.All)]
		[MergableProperty(false)]
		public virtual RequiredControlsToEvaluate ControlsToEvaluate { get {
			// Created on first read with this validator as owner, so the getter never returns
			// null; the condition keeps a separate list of its own, which TransferProperties fills
			// from this one.
			if (fControlsToEvaluate == null) 
				fControlsToEvaluate = new RequiredControlsToEvaluate(this);
			return fControlsToEvaluate;
		}}

		[Category("Condition")]
		[DefaultValue(MultipleRequiredControlsMode.All)]
		[Description("Determines how many of the data entry controls must have data to avoid an error.")]
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 70)]
		public virtual MultipleRequiredControlsMode Mode {get {return fMode;} set {fMode = value;}}

		


		/// <summary>
		/// Label and SecondLabel are hidden from the property grid, from IntelliSense and from
		/// designer serialization; their getters still return the base values.
		/// </summary>
		[ Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public override LabelText Label { get { return base.Label; } }
		/// <summary>
		/// You cannot use a label for this validator.
		/// </summary>
		[ Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public override LabelText SecondLabel { get { return base.SecondLabel; } }
		#endregion
	
		#region Virtual/Abstract members
		/// <summary>
		/// Each validator gets its own action, and that action creates the condition that
		/// TransferProperties later fills.
		/// </summary>
		protected override BaseValidatorAction CreateAction() {
			return new MultipleRequiredControlsValidatorAction(this);
		}
		protected override bool CanSetValidationAction {get {return false;}}

		/// <summary>
		/// Called from OnInit to transfer design-time properties to the ValidatorActoin class.
		/// </summary>
		protected override void TransferProperties () {
			base.TransferProperties ();
			MultipleRequiredControlsValidatorAction lAction = (MultipleRequiredControlsValidatorAction) ValidatorAction;
			// The cast relies on the condition being the MultipleRequiredControlsCondition that
			// the action's CreateCondition returns; a condition of any other type would throw
			// InvalidCastException here.
			MultipleRequiredControlsCondition lCondition = (MultipleRequiredControlsCondition) fValidatorAction.Condition;
			lCondition.Mode = Mode;
			// The condition's list is emptied before the copy, so that only this validator's
			// entries feed the totals in the condition's EvaluateCondition and its script output.
			lCondition.ControlsToEvaluate.Clear();
			lCondition.ControlsToEvaluate.CopyFrom(ControlsToEvaluate);

		}
		/// <summary>
		/// Lists any DataConnection objects used by this class.
		/// </summary>
        public override void GetDataConnections(List<BaseDataConnection> pConnections, bool pSearchEverywhere) {
			// Adds the first and second control connections and then one for each list entry, in
			// the same order as the condition's own GetDataConnections; the two single connections
			// are added whether or not an ID was assigned.
			base.GetDataConnections (pConnections, pSearchEverywhere);
			pConnections.Add(ControlToEvaluateConnection);
			pConnections.Add(SecondControlToEvaluateConnection);
			foreach(BaseRequiredControls lControl in ControlsToEvaluate) {
				pConnections.Add(lControl.ControlToEvaluateConnection);
			}
		}
		#endregion
	}
}
