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
	/// FieldStateController performs an action when a condition is met. Its
	/// primary purpose is to enable/disable and show/hide a control.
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
	/// sits near the Country dropdown.</remarks>
	[ToolboxBitmap(typeof(FieldStateController), "InteractivePages.FSAToolIcon.bmp")]
	[Designer(typeof(FieldStateControllerDesigner))]
	[AspNetHostingPermission(SecurityAction.InheritanceDemand, Level=AspNetHostingPermissionLevel.Minimal)]
	[ToolboxData("<{0}:FieldStateController runat=\"server\"></{0}:FieldStateController>")]
	public class FieldStateController : BaseFieldStateController
	{
		#region Fields -------------------------------------------------------------------------------

		/// <summary>
		/// The control to change
		/// </summary>
		protected FSAControlConnection		fControlToChangeConnection;

		#endregion

		#region Constructor(s) --------------------------------------------------------------------------------

		/// <summary>
		/// Constructor
		/// </summary>
		public FieldStateController() : base()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pCondition">the condition where false value invokes change</param>
		/// <param name="pEnabler">the enabling condition where true lets change occur</param>
		/// <param name="pControlIDToChange">the ControlIDToChange</param>
		public FieldStateController(BaseCondition pCondition, BaseCondition pEnabler, string pControlIDToChange) : base(pCondition, pEnabler)
		{
			// This runs after the base constructor has registered the instance with the page and
			// applied the conditions.
			ControlIDToChange = pControlIDToChange;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pCondition">the condition where false value invokes change</param>
		/// <param name="pEnabler">the enabling condition where true lets change occur</param>
		/// <param name="pControlToChange">The control to change by the action</param>
		public FieldStateController(BaseCondition pCondition, BaseCondition pEnabler, Control pControlToChange) : base(pCondition, pEnabler)
		{
			// This is the instance form. The connection still needs a resolvable control at
			// DefineActions.
			ControlToChange = pControlToChange;
		}
		#endregion


		#region Properties --------------------------------------------------------------------------------------

		/// <summary>
		/// Control whose state is changed.
		/// </summary>
		[
		DefaultValue(""),
		Category("Control To Change"),
		Description("The control whose state will be changed. Alternatively, you can programmatically assign a control instance to ControlToChange."),
		Editor(typeof(FSAControlConnectionTypeEditor), typeof(UITypeEditor)),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 10)
		]
		public virtual string ControlIDToChange {
			get {
				// This reads through the lazily created connection, so it never returns null
				// because of a missing connection object.
				return ControlToChangeConnection.ControlID;
			}
			set {
				ControlToChangeConnection.ControlID = value; 
			}
		}
		/// <summary>
		/// What control is changed by the state action. Can be assigned programmatically in place of ControlIDToChange
		/// </summary>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ,
		Browsable(false)
		]
		public virtual Control ControlToChange {
			get {
				return ControlToChangeConnection.ControlInstance;
			}
			set {
				ControlToChangeConnection.ControlInstance = value;
			}
		}

		/// <summary>
		/// (Internal Use) Section 1.B.1.c - The ControlToChangeConnection property
		/// The object with a copy of the same property for easy interface/property
		/// management.
		/// </summary>
		[ 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public FSAControlConnection ControlToChangeConnection
		{
			get {
				if (fControlToChangeConnection == null)
				{
					// AllowNoControl is true, so leaving the target unset is not an error at
					// assignment time. DefineActions then builds no action.
					fControlToChangeConnection = new FSAControlConnection(this, true, "ControlIDToChange", this);
				}
				return fControlToChangeConnection; 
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
			// This runs before touching the target so that a missing Condition is reported with
			// this control's full name.
			if (Condition == null)
				throw new DESException("Need to assign a Condition object to [" + GetName() + "Condition].");
			Control lControlToChange = ControlToChange;
			// With no resolved target, fAction stays null. OnPreRender then emits no client
			// script, and nothing is thrown.
			if (lControlToChange != null)
			{
				BaseFieldStateAction lFSA = CreateFieldStateAction();
				lFSA.ControlToChange = lControlToChange;
				// Properties are transferred after ControlToChange is set and before Prepare.
				// Prepare must see the final settings.
				TransferProperties(lFSA);
				lFSA.Prepare();
				// This is assigned only after Prepare succeeds. An exception leaves the previous
				// action in place.
				fAction = lFSA;
			}
		}
		#endregion
		#region Behavior


		/// <summary>
		/// Called by AJAXManager to prove that the control is part of an
		/// AJAX update. It protects the page from a user forgetting to properly
		/// set InAJAXUpdate property to true.
		/// </summary>
		public override void SetChildrenInAJAXUpdate()
		{
			base.SetChildrenInAJAXUpdate();

			// The target is marked in addition to the triggers and conditions marked by the base
			// class, because changing it is what the client script does.
			AJAXManager.MarkInAJAXUpdate(ControlToChange);
		}

		/// <summary>
		/// Called by AJAXManager when processing INoAspNetControlValidation objects so it can
		/// check for needing AJAX controls for pages with update panels.
		/// </summary>
		/// <param name="pControls">pass in a UniqueControls collection</param>
		public override void GetConnectedControls(UniqueControls pControls)
		{
			base.GetConnectedControls(pControls);

			// The target control joins the base class's set of conditions, enabler and triggers.
			pControls.Add(ControlToChange);
		}

		#endregion

		#endregion
	}
}
