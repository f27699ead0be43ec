/*
 * Declares a validator whose action is an IgnoreConditionValidatorAction and whose condition
 * TransferProperties treats as a FixedResultCondition. The validator can also name a related
 * control, kept in a ControlConnection that is created the first time RelatedControlConnection is
 * read. After the base transfer, that connection is copied onto the condition. It is also reported
 * to AJAX updates, to the list of connected controls and to the list of data connections. Trim and
 * the connection objects are hidden from the designer.
 */
namespace GarlaNia.DES {
		using System;
		using System.ComponentModel;
		using System.Web.UI;
		using System.Web.UI.HtmlControls;
		using System.Drawing.Design;

	[CategoryOrder("Control ID|Condition|Client side evaluation|Error Messages|Appearance|When to use|Behavior"),
		ToolboxData("<{0}:IgnoreConditionValidator runat=\"server\" ></{0}:IgnoreConditionValidator>"),
	Designer(typeof(IgnoreConditionValidatorDesigner))]
		public class IgnoreConditionValidator : BaseAnyValidator {

			/// <summary>
			/// Stays null until the RelatedControlConnection getter runs. TransferProperties and
			/// GetDataConnections test this field rather than the property, so they don't create a
			/// connection just by checking.
			/// </summary>
			protected ControlConnection fRelatedControlConnection;

			#region constructors

			public IgnoreConditionValidator() : base () {
			}

			public IgnoreConditionValidator(string pErrorMessage, string pGroup) :
			  base (pErrorMessage, pGroup) {
			}

			public IgnoreConditionValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage,
			  string pSummaryErrorMessage, string pGroup) :
			  base(pEnabler, pErrorFormatter,  pErrorMessage,
			  pSummaryErrorMessage, pGroup) {
			  }

			public IgnoreConditionValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage,
			  string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
			  string pGroup) :

			  base(pEnabler, pErrorFormatter,  pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID,
			  pSummaryErrorMessageLookupID, pGroup) {
			}
			#endregion

			[ OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
			public override OverrideClientSideEvaluationType OverrideClientSideEvaluation {
				get{ return base.OverrideClientSideEvaluation; }
				set{ base.OverrideClientSideEvaluation = value; }
			}

			/// <summary>
		 	/// The ID of another control that contains the data the condition evaluates.
		/// </summary>

			[ DefaultValue(""),
				Category("Behavior"),
				Description("The ID to another control that contains the data your condition evaluates. It is optional. It is used to support other DES features that set focus to a field with an error. It must be in the same or a parent naming container."),

				Editor(typeof(ControlConnectionTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
				NotifyParentProperty(true),
				OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 60)]
				public virtual string RelatedControlID {
					get {
						// Reading RelatedControlID, or RelatedControl, goes through
						// RelatedControlConnection and so creates the connection. After that,
						// TransferProperties will copy it even if no ID was ever set.
						return RelatedControlConnection.ControlID;
					}
					set {
						RelatedControlConnection.ControlID = value;
					}
				}


			[
				 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
				 Browsable(false)]

				 public virtual Control RelatedControl {
					get {
					  return RelatedControlConnection.ControlInstance;
					}
					set {
					  RelatedControlConnection.ControlInstance = value;
						}
				}

			[
				 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
				 public ControlConnection RelatedControlConnection {
			  get {
				 if (fRelatedControlConnection == null)
					 fRelatedControlConnection = new ControlConnection(this, true, ID, (INamingObject) null);
				 return fRelatedControlConnection;
			  }
			}

				[
				 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
				public override bool Trim
				{
					get { return base.Trim;}
					set { base.Trim = value;}
			  }

		protected override BaseValidatorAction CreateAction()
		{
		  return new IgnoreConditionValidatorAction(this);
		}
		protected override bool CanSetValidationAction {
		  get {
				return false;
		  }
		}

		protected override void TransferProperties()
		{
		  base.TransferProperties();

			// The cast throws InvalidCastException if the action's condition is not a
			// FixedResultCondition.
			FixedResultCondition lCondition = (FixedResultCondition) fValidatorAction.Condition;
		 if (fRelatedControlConnection != null)
		 {
			lCondition.RelatedControlConnection.CopyFrom(RelatedControlConnection);
			// Set after CopyFrom, so this validator is the parent naming object whatever the copy
			// left there.
			lCondition.RelatedControlConnection.ParentNamingObject = this;
		 }
		}

	  public override void  SetChildrenInAJAXUpdate() {
				base.SetChildrenInAJAXUpdate();
				// Reads RelatedControl through the property, which allocates the connection if it
				// didn't exist yet.
				AJAXManager.MarkInAJAXUpdate(RelatedControl);
	  }

	  public override void  GetConnectedControls(UniqueControls pControls) {
				base.GetConnectedControls(pControls);
				// Like SetChildrenInAJAXUpdate, this goes through the property and so creates the
				// connection on demand.
				pControls.Add(RelatedControl);
	  }
	 public override void  GetDataConnections(System.Collections.Generic.List<BaseDataConnection> pConnections, Boolean pSearchEverywhere) {
				base.GetDataConnections(pConnections, pSearchEverywhere);
				// Unlike the two methods above, this tests the field, so a connection is reported
				// only if one was already created.
				if (fRelatedControlConnection != null)
					 {
					 pConnections.Add(RelatedControlConnection);
					 }
	  }
		}


}
