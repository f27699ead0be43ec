using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security.Permissions;

namespace GarlaNia.DES
{
	/// <summary>
	/// MultiFieldStateController provides the same basic functionality of FieldStateController,
	/// but in an expanded way: It changes the state of a list of controls.
	/// </summary>
	/// <remarks>Commonly, a FieldStateController sits near the Condition it evaluates.
	/// If the condition is negated, then the control that is changed is <em>most</em>
	/// often above the FieldStateController in the page so the page visitor can alter
	/// the appearance of the page when making changes.
	/// A typical example of this is State drop downs (US) and Province Dropdowns for Canada
	/// and Mexico. You want to assume State is most often selected. So the dropdowns are
	/// positioned so that State is above the Country. The State dropdown should start disabled,
	/// and the Country dropdown sets its initial value to United States. The FieldStateController
	/// for State does EnabledIfFalse Country = Canada or Mexico. The FieldStateController
	/// sits near the Country dropdown.
	/// </remarks>
	[ControlBuilder(typeof(MultiFieldStateControllerControlBuilder)),
	ToolboxBitmap(typeof(FieldStateController), "InteractivePages.FSAToolIcon.bmp"),
	CategoryOrder( "Control ID|Controls To Change|Attributes to Change|Invokes The Change|When To Use|Update Validators|Behavior"),
	Designer(typeof(MultiFieldStateControllerDesigner)),
	AspNetHostingPermission(SecurityAction.InheritanceDemand, Level=AspNetHostingPermissionLevel.Minimal),
	ToolboxData("<{0}:MultiFieldStateController runat=\"server\" ></{0}:MultiFieldStateController>")]
	public class MultiFieldStateController : BaseFieldStateController
	{
		#region Fields -------------------------------------------------------------------------------
		/// <summary>
		/// List of controls to change.
		/// </summary>
		protected ControlConnectionCollection	fControlConnections;

		#endregion

		#region Constructor(s) --------------------------------------------------------------------------------
		/// <summary>
		/// Constructor
		/// </summary>
		public MultiFieldStateController() : base()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pCondition">the condition where false value invokes change</param>
		/// <param name="pEnabler">the enabling condition where true lets change occur</param>
		public MultiFieldStateController(BaseCondition pCondition, BaseCondition pEnabler) : base(pCondition, pEnabler)
		{
		}
		#endregion

		#region Properties --------------------------------------------------------------------------------------

		/// <summary>
		/// The list of controls to change.
		/// </summary>
		[
		MergableProperty(false),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("A list of controls that are changed."),
		Category("Controls To Change"),
		Editor(typeof(MultiFSACollectionEditor), typeof(UITypeEditor)),
		TypeConverter(typeof(ControlConnectionCollectionConverter)),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 10)
		]
		public virtual ControlConnectionCollection ControlConnections {
			get {
				// Entries are typed FSAControlConnection, so each target must pass IsValidControl:
				// it must have an ID, must not be static text or a validator, and must not be a
				// controller.
				if (fControlConnections == null)
					fControlConnections = new ControlConnectionCollection(typeof(FSAControlConnection), this, "ControlConnections", true, this);
				return fControlConnections;
			}
		}

		/// <summary>
		/// When true, the validation of the controls in the ControlConnetions 
		/// collection occur after the revelant state changes occur.
		/// </summary>
		/// <remarks>
		/// <para>Use this to clear errors in the controls. In many cases, a field that just
		/// became disabled or invisible has a data element that has errors, too restrictive for the
		/// state of the controls.</para>
		/// <para>There are two ways to apply this.</para>
		/// <para>1. Validate just the controls being changed here and nothing else. Set ValidateChangedControls
		/// to True and UseValidationGroup to False. This is efficient.</para>
		/// <para>2. Validate additional validators that are affecting the same state.
		/// Set UseValidationGroup to True as well and assign a ValidationGroup Name. This is less
		/// efficient since the group validator runs.</para>
		/// </remarks>
		[
		Description("When true, validate all controls in the ControlConnections after applying changes.")
		]
		public override bool ValidateChangedControls {
			get {
				return base.ValidateChangedControls;
			}
			set {
				base.ValidateChangedControls = value;
			}
		} 

		/// <summary>
		/// Identifies if this validator is part of a client-side block of HTML that 
		/// is being updated client-side by an AJAX callback. 
		/// </summary>
		/// <remarks>
		/// When true, the functions to update the HTML that this validator depends on will
		/// automatically invoke the field-state functions at the end of the callback. The developer
		/// does not have to remember to run these.
		/// </remarks>
		[
		Description("When true, the FieldStateController, the controls in ControlConnections, or any control involved in the Condition, will be part of a block of HTML that is being updated by an AJAX callback.")
		]
		public override bool InAJAXUpdate {
			get {
				return base.InAJAXUpdate;
			}
			set {
				base.InAJAXUpdate = value;
			}
		}

		#endregion


		#region Methods ------------------------------------------------------------------
#region DefineActions Method

		/// <summary>
		/// (Internal Use) Section
		/// </summary>
		protected override void DefineActions () 
		{
			if (Condition == null)
				throw new DESException("Need to assign a Condition object to [" + GetName() + "Condition].");
			// Enabler, Enabled and the lookup flag are set on the container action. Each child
			// action also receives them through TransferProperties.
			MultiFieldStateAction lMFSA= CreateMultiFieldStateAction(); 
			lMFSA.Enabler = Enabler;
			lMFSA.Enabled = Enabled;
			lMFSA.SupportClientSideLookupByID = fSupportClientSideLookupByID;
			// Each child gets its own action with a full copy of this controller's properties.
			// Five targets give five child actions that share one Condition.
			foreach (ControlConnection lCC in ControlConnections)
			{
				// Entries that do not resolve to an instance are skipped without error.
				if (lCC.ControlInstance != null)
				{
					BaseFieldStateAction lFSA = CreateFieldStateAction();
					lFSA.ControlToChange = lCC.ControlInstance;
					TransferProperties(lFSA);
					lMFSA.AddToActions(lFSA);
				}
			}
			// Prepare always runs, even if no child was added. An empty container is still
			// assigned, so OnPreRender emits its script.
			lMFSA.Prepare();
			fAction = lMFSA;
		}
#endregion
		#region OnLoad Method

		/// <summary>
		/// Assigns the owner and property name to each of the ControlConnections.
		/// </summary>
		protected override void OnLoad(EventArgs pE)
		{
			base.OnLoad(pE);
			int lIndex = 0;
			// Entries get their index in the property name, for example "ControlConnections[0]",
			// so that errors point to the right item. The base class first does the same for
			// ExtraControlsToRunThisAction.
			foreach (ControlConnection lCC in ControlConnections)
			{
				lCC.Owner = this;
				lCC.PropertyName = "ControlConnections[" + lIndex.ToString() + "]";
				lIndex++;
			}
		}
		#endregion
		#region SetChildrenInAJAXUpdate Method

		/// <summary>
		/// Called by AJAXManager to prove that the control is part of an
		/// AJAX update. It protects the page from a user forgetting to properly
		/// set InAJAXUpdate property to true.
		/// </summary>
		public override void SetChildrenInAJAXUpdate()
		{
			base.SetChildrenInAJAXUpdate();
			// Setup controls
			if (fControlConnections != null)
			{
				// This iterates the field directly and does nothing if the collection was never
				// created.
				foreach (ControlConnection lCC in fControlConnections) 
				{
					AJAXManager.MarkInAJAXUpdate(lCC.ControlInstance);
				}
			}
		}
		#endregion
		#region MultiFieldStateController Methods

		/// <summary>
		/// This is implemented so the developer can support
		/// extending the MultiFieldStateAction object with new classes
		/// that add new capabilities.
		/// </summary>
		/// <returns>the policy to use</returns>
		public virtual MultiFieldStateAction CreateMultiFieldStateAction()
		{
			// This passes the current Condition, which DefineActions has already checked is not
			// null.
			return new MultiFieldStateAction(this, Condition);
		}
#endregion
#region GetConnectedControls

		/// <summary>
		/// Called by AJAXManager when processing INoAspNetControlValidation objects so it can
		/// check for needing AJAX controls for pages with update panels.
		/// </summary>
		/// <param name="pControls">pass in a UniqueControls collection</param>
		public override void GetConnectedControls(UniqueControls pControls)
		{
			base.GetConnectedControls(pControls);
			if (fControlConnections != null)
			{
				foreach (ControlConnection lCC in fControlConnections) 
				{
					// Owner is reassigned here as well as in OnLoad, because this call can come
					// before or outside the load phase.
					lCC.Owner = this;
					pControls.Add(lCC.ControlInstance);
				}
			}
		}
#endregion
		#endregion

	}
}
