using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security.Permissions;
using System.Windows.Forms.Design;

namespace GarlaNia.DES
{
	/// <summary>
	/// FieldStateController is a base class for all FieldStateController controls
	/// </summary> 
	/// <remarks>
	/// Classes that provide special versions need to extend this class.
	/// </remarks>
	[ToolboxBitmap(typeof(BaseFieldStateController), "InteractivePages.FSAToolIcon.bmp")]
	[NonVisualControl()]
	[CategoryOrder( "Control ID|Control To Change|Attributes to Change|Invokes The Change|When To Use|Update Validators|Behavior")] 
	[AspNetHostingPermission(SecurityAction.InheritanceDemand, Level=AspNetHostingPermissionLevel.Minimal)]
	[ParseChildren(true)]
	[PersistChildren(false)]
	[ControlBuilder(typeof(FieldStateControllerControlBuilder))]
	public abstract class BaseFieldStateController : Control, INamingObject, IControlSupportsAJAXPanels, INoHTMLControl, 
		IExpandedPropertiesEditor, IViewStateMgr
	{

		#region Fields -------------------------------------------------------------------------------
		/// <summary>
		/// (Internal Use) Section 1.C
		/// The ControlIDToRunThisAction property as a Control pointer 
		/// </summary>
		protected FSAControlConnection	fControlToRunThisActionConnection;

		/// <summary>
		/// A list of controls that are also evaluated by this control
		/// </summary>
		protected ControlConnectionCollection	fExtraControlsToRunThisAction;


		/// <summary>
		/// (Internal Use) Section 1.D.3.e.i
		/// Stores the Container that holds Condition to use for both ConditionTrue and ConditionFalse
		/// for the sets of states.
		/// </summary>
		protected ConditionCollection		fConditionCol = new ConditionCollection();


		/// <summary>
		/// (Internal Use)
		/// ConditionTrue state setting object.
		/// </summary>
		protected StateSettings fConditionTrue;

		/// <summary>
		/// (Internal Use)
		/// ConditionFalse state setting object.
		/// </summary>
		protected StateSettings fConditionFalse;

		/// <summary>
		/// Event fired every time the validator is invoked and evaluated.
		/// </summary>
		public ChangeStateEventHandler StateChange;

		/// <summary>
		///  (Internal Use) Section 7.CK
		/// ValidateChangedControls property.
		/// </summary>		
		protected bool			fValidateChangedControls = false;

		/// <summary>
		/// (Internal Use) Section 3.gg Bullet 3
		/// UseValidationGroup property.
		/// </summary>		
		protected bool			fUseValidationGroup = false;

		/// <summary>
		/// (Internal Use)
		/// Enabled property.
		/// </summary>
		protected bool			fEnabled = true;

		/// <summary>
		/// (Internal Use) Section 6.E
		/// Enabler property.
		/// </summary>
		protected ConditionCollection fEnablerContainer = new ConditionCollection();

		/// <summary>
		/// (Internal Use)
		/// RunFunctionName property.
		/// </summary>
		protected string		fRunFunctionName = "";

		/// <summary>
		/// (Internal Use)
		/// InvisiblePreservesSpace property.
		/// </summary>
		protected bool			fInvisiblePreservesSpace = true;

		/// <summary>
		/// (Internal Use)
		/// ValidationGroup property.
		/// </summary>
		protected string		fValidationGroup = "";

		/// <summary>
		/// (Internal Use)
		/// RevalidateOnly property.
		/// </summary>
		protected bool			fRevalidateOnly = true;

		/// <summary>
		/// (Internal Use)
		/// InAJAXUpdate property.
		/// </summary>
		protected bool			fInAJAXUpdate = false;

		/// <summary>
		/// (Internal Use)
		/// Relates to RunOnPageLoad
		/// </summary>
		protected bool			fRunOnPageLoad = true;

		/// <summary>
		/// (Internal Use)
		/// UpdateWhileEditing Property
		/// </summary>
		protected bool			fUpdateWhileEditing = false;


		/// <summary>
		/// (Internal Use)
		/// SupportClientSideLookupByID property.
		/// </summary>
		protected bool			fSupportClientSideLookupByID = false;

		/// <summary>
		/// (Internal Use)
		/// DefineActions called once.
		/// </summary>
		protected bool			fHasDefinedActions = false;

		/// <summary>
		/// Internal Use only
		/// The JSON object for this object
		/// </summary>
		protected ScriptBuilder fOutputInitFunction;

		/// <summary>
		/// Internal Use only
		/// The action object
		/// </summary>
		protected BaseAction fAction;

		/// <summary>
		/// Stores the assessment that determined if it is in an AJAX update or not.
		/// In AJAX less environments, it is NotInAJAXUpdate.
		/// There are 3 reasons it will be not set to NotInAJAXUpdate:
		/// 1. In AJAX callback and the corresponding DIV is NOT being updated.
		/// 2. In an update panel callback, but NO stamping of modified.
		/// 3. In an update panel callback and there is stamping of modified.
		/// </summary>
		private InAJAXUpdateModified	fInAJAXUpdateModified;

		/// <summary>
		/// (Internal Use) 
		/// Manages the custom view state of this object.
		/// </summary>
		protected ViewStateMgr           fViewStateMgr;
		#endregion

		#region Constructor(s) --------------------------------------------------------------------------------
		/// <summary>
		///Defines the FSA object 
		/// </summary>
		protected abstract void DefineActions();

		/// <summary>
		/// Constructor
		/// </summary>
		public BaseFieldStateController()
		{
			// Every instance registers with the current page while it is being constructed.
			// DESPage.Current must therefore already exist, even when the controller is built in
			// code.
			DESPage.Current.AddFieldStateControllers(this);
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pCondition">the condition</param>
		/// <param name="pEnabler">the enabler</param>
		public BaseFieldStateController(BaseCondition pCondition, BaseCondition pEnabler) : this()
		{
			// A null argument leaves the Condition collection untouched instead of clearing it.
			if (pCondition != null) Condition = pCondition;
			// A null argument leaves the Enabler collection untouched instead of clearing it.
			if (pEnabler != null) Enabler = pEnabler;
		}
		#endregion
		#region Properties --------------------------------------------------------------------------------------
		/// <summary>
		/// Identities the FieldStateController object you construct. 
		/// </summary>
		/// <remarks>
		/// Each FieldStateController needs to have a unique ID. Furthermore, it must not have any of the following characters: space . { } [ ].
		/// You must assign this when working with code. When using the Visual Builder, this
		/// defaults to the name of the control.
		/// </remarks>
		[
		Category("Control ID"),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 0)
		]
		public override string ID {
			get {
				return base.ID;
			}
			set {
				base.ID = value;
			}
		}

		/// <summary>
		/// The condition that invokes the change based on some state of the page.
		/// </summary>
		[
		Category("Invokes The Change"),		
		Description("Define the condition that invokes the change based on some state of the page."),
		Editor(typeof(OneConditionUITypeEditor), typeof(UITypeEditor)),
		TypeConverter(typeof(OneConditionTypeConverter)),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 10)
		]
		public virtual BaseCondition Condition {
			get {
				// An empty collection means no Condition. OnPreRender and DefineActions throw in
				// that case.
				if (fConditionCol.Count == 0) 
					return null;
				// Only the first entry is exposed, even if the markup persisted more than one.
				return (BaseCondition) fConditionCol[0];
			}
			set {
				// This clears first, so the collection holds at most one condition. Assigning null
				// leaves it empty.
				fConditionCol.Clear();
				if (value != null)
				{
					fConditionCol.Add(value);
				}
			}
		}

		/// <summary>
		/// The collection of conditions.
		/// </summary>
		[ 
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		NotifyParentProperty(true),
		Browsable(false)
		]
		public ConditionCollection ConditionContainer
		{
			get {
				return fConditionCol;
			}
		}

		/// <summary>
		/// The control that the user clicks to run this control's condition
		/// and change its state.
		/// </summary>	
		[
		Category("Invokes The Change"),	
		Description("The control that runs this control's condition and changes its state when clicked. Only use this when you want the user to click on a non-data element of the page."),
		Editor(typeof(FSAControlConnectionTypeEditor), typeof(UITypeEditor)),
		DefaultValue(""),
		Browsable(false),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 100)
		]
		public virtual string ControlIDToRunThisAction {
			get {
				// This goes through the connection property so that the connection is created
				// lazily on first use.
				return ControlToRunThisActionConnection.ControlID;
			}
			set {
				ControlToRunThisActionConnection.ControlID = value; 
			}
		}

		/// <summary>
		/// (Internal Use) Section 1.B.1.a
		/// The control that the user clicks to cause the control to evaluate the condition
		/// </summary>
		/// <remarks>
		/// Note: This does not appear in the UI for a reason. Use ControlIDToRunThisAction. This property
		/// exists for control consistency checking to have a property.
		/// </remarks>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) 
		]		
		public virtual Control ControlToRunThisAction {
			get {
				return ControlToRunThisActionConnection.ControlInstance;
			}
			set {
				ControlToRunThisActionConnection.ControlInstance = value;
			}
		}

		/// <summary>
		/// (Internal Use) Section 1.B.1.c
		/// The object that manages the ControlIDToRunThisAction and ControlToRunThisAction
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) 
		]		
		public FSAControlConnection ControlToRunThisActionConnection
		{
			get {
				if (fControlToRunThisActionConnection == null)
				{
					// The connection is created on first access with this controller as both owner
					// and naming parent. AllowNoControl is true, because a control to run the
					// action is optional.
					fControlToRunThisActionConnection = new FSAControlConnection(this, true, "ControlIDToRunThisAction", this);
				}
				return fControlToRunThisActionConnection; 
			}
		}

		/// <summary>
		/// A list of controls that all run this action. 
		/// </summary>
		[
		MergableProperty(false),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("A list of controls that also run this action in addition to those already identified in the Condition."),
		Category("Invokes The Change"),		
		TypeConverter(typeof(ControlConnectionCollectionConverter)),
		Editor(typeof(ControlConnectionCollectionEditor), typeof(UITypeEditor)),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 110)
		]
		public virtual ControlConnectionCollection ExtraControlsToRunThisAction 
		{
			get { 
				if (fExtraControlsToRunThisAction == null)
				{
					// Entries are typed as plain ControlConnection, not FSAControlConnection, so
					// the FSA validity rules do not apply to these extra triggers.
					fExtraControlsToRunThisAction = new ControlConnectionCollection(typeof(ControlConnection), this, "ExtraControlsToRunThisAction", true, this); 
				}
				return fExtraControlsToRunThisAction;
			}
		}
		

		/// <summary>
		/// Determines if the object is used or not. When false, the action or condition is disabled.
		/// </summary>
		[
		DefaultValue(true),
		Category("When To Use"),
		Description("Determines if the object is used or not. When false, the action or condition is disabled."),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)
		]
		public virtual bool Enabled {
			get {
				return fEnabled;
			}
			set {
				// Any change of state discards the built action, so the next PrepForValidation or
				// OnPreRender rebuilds it. Setting the same value keeps it.
				if (value != fEnabled)
					RemoveActions();
				fEnabled = value;
			}
		}


		/// <summary>
		/// Add conditions that must be true to allow this FieldStateController to be
		/// enabled.
		/// </summary>
		[
		Category("When To Use"),
		Description("Add a condition which determines if the FieldStateController is enabled."),
		MergableProperty(false),
		Editor(typeof(EnablerConditionUITypeEditor), typeof(UITypeEditor)),
		TypeConverter(typeof(OneConditionTypeConverter)),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20)
		]
		public virtual BaseCondition Enabler
		{
			get {
				// An empty collection means no Enabler. The action then gets a null Enabler in
				// TransferProperties.
				if (fEnablerContainer.Count == 0) 
					return null;
				return (BaseCondition) fEnablerContainer[0];
			}
			set {
				// This clears first, so there is at most one enabler condition.
				fEnablerContainer.Clear();
				if (value != null)
				{
					fEnablerContainer.Add(value);
				}
			}
		}

		/// <summary>
		/// The collection of conditions that decide if the action is enabled or not.
		/// </summary>
		[ 
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		NotifyParentProperty(true),
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public ConditionCollection EnablerContainer
		{
			get {
				return fEnablerContainer;
			}
		}


		/// <summary>
		/// What to do when the result of Condition property is true.
		/// </summary>
		/// <remarks>
		/// Do not generate this automatically in the visual designed.
		/// The programmer can decide to use this as needed.
		/// </remarks>
		[ 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		NotifyParentProperty(true),
		Category("Attributes to Change"),
		Description("Contains the state settings for ControlIDToChange when the Condition evaluates as true."),
		TypeConverter(typeof(StateSettingsTypeConverter)),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 10)
		]
		public virtual StateSettings ConditionTrue { 
			get { 
				if (fConditionTrue == null) 
				{
					// This is created lazily through the virtual CreateStateSettings, so
					// descendants can provide a specialized StateSettings. Do not create it in the
					// constructor, or the override would run before the derived fields are
					// initialized.
					fConditionTrue = CreateStateSettings();
				}
				return fConditionTrue;
			}
		}

		/// <summary>
		/// What to do when the result of the Condition property is false.
		/// </summary>
		/// <remarks>
		/// Do not generate this automatically in the visual designed.
		/// The programmer can decide to use this as needed.
		/// </remarks>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		NotifyParentProperty(true),
		Category("Attributes to Change"),
		Description("Contains the state settings for ControlIDToChange when the Condition evaluates as False."),
		TypeConverter(typeof(StateSettingsTypeConverter)),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 20)
		]
		public virtual StateSettings ConditionFalse { 
			get { 
				if (fConditionFalse == null) 
				{
					// This uses the same lazy, overridable creation as ConditionTrue.
					fConditionFalse = CreateStateSettings();
				}
				return fConditionFalse; 
			}
		}

		/// <summary>
		/// When true, an HTML control's display style name will be set to empty when invisible,
		/// not "none". This preserves space.
		/// </summary>
		[
		DefaultValue(true),
		Category("Attributes to Change"),
		Description("Determines if a control takes up space on the page when its invisible."),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)
		]
		public virtual bool  InvisiblePreservesSpace {
			get {
				return fInvisiblePreservesSpace;
			}
			set {
				fInvisiblePreservesSpace = value;
			}
		}

		/// <summary>
		/// Name of the JavaScript function to call to respond to the JavaScript event
		/// associated with condition state being true.
		/// </summary>
		/// <remarks>
		/// The event is assigned to the body tag. Its not an eventhandler property
		/// that can be assigned to a DOM element.
		/// 
		/// The function should do nothing to cancel the event! If you need to do so,
		/// then write custom JavaScript that farther processes it.
		/// </remarks>
		[
		DefaultValue(""),
		Category("Attributes to Change"),
		Description("Defines the name of an optional function to call to handle the state change."),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 200)
		]
		public virtual string RunFunctionName {
			get {
				return fRunFunctionName;
			}
			set {
				// The value is trimmed on assignment. A null value throws here.
				fRunFunctionName = value.Trim();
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
		Description("When true, validate the ControlToChange after applying changes."),
		Category("Update Validators"), 
		DefaultValue(false),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)
		]
		public virtual bool ValidateChangedControls {
			get {
				return fValidateChangedControls;
			}
			set {
				fValidateChangedControls = value;
			}
		} 

		/// <summary>
		/// Determines if a group of validators is rerun when ControlToChange has its state changed.
		/// </summary>
		[
		Category("Update Validators"), 
		DefaultValue(false),
		Description("When true, validators whose Group matches ValidatorGroup are rerun after the field state has changed. Use this to remove validators which depend on the field state."),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20)
		]
		public virtual bool UseValidationGroup {
			get {
				return fUseValidationGroup;
			}
			set {
				fUseValidationGroup = value;
			}
		} 

		/// <summary>
		/// If UseValidationGroup is True, this identifies what validators are run by specifying the group name.
		/// </summary>
		[
		Category("Update Validators"), 
		DefaultValue(""),
		Description("When UseValidatorGroup is true, this is the group name of all validators that will run after the field state has changed."),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 30)
		]
		public virtual string ValidationGroup {
			get {
				return fValidationGroup;
			}
			set {
				// The value is trimmed on assignment, so names with surrounding spaces still
				// match. A null value throws.
				fValidationGroup = value.Trim();
			}
		} 

		/// <summary>
		/// If UseValidationGroup or ValidateChangedControls is True, then this determines if the revalidation only occurs
		/// on the validators who have history for an evaluation of a value. If a validator has the
		/// validator setting MultiTimeUse = RecordContent, then it is evaluated.
		/// </summary>
		/// <remarks>
		/// <para>When false, all validators in the group are evaluated. This should be appropriate for most apps.</para>
		/// <para>Only change this property if you want to change this rule and keep MultiTimeUse with its default of
		/// RecordContent which is more efficient.</para>
		/// </remarks>
		[
		Category("Update Validators"), 
		DefaultValue(true),
		Description("When using either ValidateChangedControls or UseValidationGroup properties, this determines if all validators are evaluated or just those that were already evaluated once."),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 50)
		]
		public virtual bool RevalidateOnly {
			get {
				return fRevalidateOnly;
			}
			set {
				fRevalidateOnly = value;
			}
		} 
		#region Behavior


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
		DefaultValue(false),
		Category("Behavior"),
		Description("When true, the FieldStateController, the ControlIDToChange, or any control involved in the Condition, will be part of a block of HTML that is being updated by an AJAX callback."),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)
		]
		public virtual bool InAJAXUpdate {
			get {
				return fInAJAXUpdate;
			}
			set {
				fInAJAXUpdate = value;
			}
		}

		/// <summary>
		/// (Internal Use) Section 1.B.2.b.i
		/// Visible property. Its default to true.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) , 
		EditorBrowsable(EditorBrowsableState.Never)

		]
		public override bool Visible { 
			get {
				return base.Visible;
			}
			set {
				base.Visible = value;
			}
		}

		/// <summary>
		/// (Internal Use)
		/// Required so we can merge collections from parent to child objects
		/// in UpdateWithParentProperties under DesignMode.
		/// Persists in DesignMode since its part of the designers rules.
		/// </summary>
		[ 
		Category("Behavior"),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30) 
		]
		public override bool EnableViewState { 
			get { 
				return base.EnableViewState;
			} 
			set { 
				// The assigned value is ignored and view state always stays enabled, because the
				// custom ViewStateMgr and the designer merging depend on it.
				base.EnableViewState = true;
			} 
		}

		/// <summary>
		/// Identifies if the field state action is persformed during page load
		/// so the page takes on a state immediately.
		/// </summary>
		[ 
		DefaultValue(true),
		Category("Behavior"),
		Description("When true, apply the field state based on the condition as the page is loading. This establishes an initial appearance."),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)
		]
		public virtual bool RunOnPageLoad {
			get {
				return fRunOnPageLoad;
			}
			set {
				fRunOnPageLoad = value;
			}
		}

		/// <summary>
		/// Identifies if the field state action occurs while typing in a control that the 
		/// Condition uses.
		/// </summary>
		[ 
		DefaultValue(false),
		Category("Behavior"),
		Description("Determines if typing in a control that is evaluated by the condition will fire the FieldStateController. When false, it does not and waits until focus leaves the control.  When true, it does."),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 120)
		]
		public virtual bool UpdateWhileEditing {
			get {
				return fUpdateWhileEditing;
			}
			set {
				fUpdateWhileEditing = value;
			}
		}

		/// <summary>
		/// When True, this FieldStateController will build the necessary JavaScript objects
		/// so that the function DES_FindAOById() will find it when called client-side.
		/// </summary>
		/// <remarks>
		/// This is an optional feature. Only set it to True if you plan on calling this function.
		/// </remarks>
		[ 
		Category("Behavior"),
		Description("Prepares this FieldStateController for use with the client-side DES_FindAOById function. Use it only if you are writing JavaScript that calls DES_FindAOById."),
		DefaultValue(false),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 200)
		]
		public virtual bool SupportClientSideLookupByID {
			get {
				return fSupportClientSideLookupByID;
			}
			set {
				fSupportClientSideLookupByID = value;
			}
		}
		#endregion
		#endregion
		#region Methods ------------------------------------------------------------------

		#region Internal Methods
		/// <summary>
		/// Internal Use only
		/// Assigns the owner and property name to each of the ExtraControlsToRunThisAction.
		/// </summary>
		protected override void OnLoad(EventArgs pE)
		{
			// Owner and PropertyName are set at load because entries parsed from markup are built
			// without them. They are used for error messages such as
			// "ExtraControlsToRunThisAction[2]".
			base.OnLoad(pE);
			int lIndex = 0;
			foreach (ControlConnection lCC in ExtraControlsToRunThisAction)
			{
				lCC.Owner = this;
				lCC.PropertyName = "ExtraControlsToRunThisAction[" + lIndex.ToString() + "]";
				lIndex++;
			}
		}

		/// <summary>
		/// Internal Use only
		/// Generates the JavaScript objects
		/// </summary>
		protected override void OnPreRender(EventArgs pArgs)
		{
			base.OnPreRender (pArgs);

			// The action is built once per lifecycle. If PrepForValidation already built it, this
			// step is skipped. When the controller is disabled, no action is built, but the flag
			// is still set.
			if (! fHasDefinedActions && Enabled)
				DefineActions();
			fHasDefinedActions = true;

			// This check runs even when the controller is disabled, so a missing Condition always
			// fails at PreRender.
			if (Condition == null)
				throw new DESException("The Condition property must be assigned on " + ID + ".");


			// Scripts are only emitted with a live HTTP context, so this is skipped at design
			// time. They are also only emitted when an action exists, which FieldStateController
			// leaves null if it has no target control.
			if (HttpContext.Current != null && Enabled && fAction != null) 
			{
				DESPage lPage = Globals.Page;
				lPage.AJAXManager.ControlInAJAXUpdate(this);
				StyleSheetManager.Current.Include(StyleSheetFiles.InteractivePages);
				AJAXManager lAM = AJAXManager.Current;
				// During an AJAX callback that updates this control, the client object is rebuilt
				// and sent with the callback, because the page's startup script will not run
				// again.
				if (lAM.InCallback && lAM.ControlInAJAXUpdate(this)) 
				{
					fOutputInitFunction = new ScriptBuilder();
					fAction.CreateClientSideObject(fOutputInitFunction, "");
					lAM.AddScriptToCallback(this, fOutputInitFunction, ScriptFunction.DES_InitActionCB, AJAXManager.cFieldStateCtrlOrder);
				}
			}

			// The action is marked complete only after any callback script has been generated from
			// it.
			if (fAction != null)
				fAction.SetupComplete = true;
		}

		/// <summary>
		/// Internal Use only
		/// Generates JSON output
		/// </summary>
		protected override void Render(HtmlTextWriter pWriter)
		{
			// Without a live HTTP context, such as at design time, only the base output is
			// written.
			base.Render (pWriter); 
			if (HttpContext.Current != null )
			{
				AJAXManager lAM = AJAXManager.Current;
				// An empty span carrying ClientID marks where this control sits in the updated
				// HTML. Without it, the client side could not find this control in the replaced
				// block.
				if (lAM.ControlInAJAXUpdate(this))
				{
					pWriter.Write("<span id=\"");
					pWriter.Write(ClientID);
					pWriter.Write("\"></span>");
				}
				lAM.OutputScriptsFromRender(this, pWriter);
			}
		}

		/// <summary>
		/// (Internal Use) Section 1.D.1 bullet 4 - The PrepForValidation method - pseudo code
		/// Called from DESPage.PrepForValidation
		/// </summary>
		public virtual void PrepForValidation() {
			// This matches the guard in OnPreRender, so whichever runs first builds the action and
			// the other reuses it.
			if (! fHasDefinedActions && Enabled)
				DefineActions();
			fHasDefinedActions = true;
		}

		/// <summary>
		/// Removes/deletes any actions previously created so that it can create
		/// new actions.
		/// 
		/// This is required by the designer to let the page developer change
		/// the value of properties for the controls prior to creating the action object.
		/// 
		/// Like: If we created the actions in OnLoad, then we would process the value
		/// of properties first, make action objects, and then the designer let you
		/// change the value of a property - that would be too late!
		/// </summary>
		public virtual void RemoveActions() {
			// The action is dropped so that it is rebuilt from the current property values. This
			// lets designer changes made after the first build take effect.
			if (fAction != null)
				fAction = null;
			fHasDefinedActions = false;
		}

		/// <summary>
		/// Transfers the policy property values to a BaseFieldStateAction object.
		/// </summary>
		/// <param name="pFSA">the action to set</param>
		protected virtual void TransferProperties(BaseFieldStateAction pFSA)
		{
			pFSA.InvisiblePreservesSpace = InvisiblePreservesSpace;
			// The settings are applied into the action's own StateSettings objects instead of
			// being shared, so the action does not hold this control's instances.
			pFSA.ConditionTrue.Apply(ConditionTrue);
			pFSA.ConditionFalse.Apply(ConditionFalse);
			pFSA.RunFunctionName = RunFunctionName;
			// This copies the current handler list. Handlers added to StateChange after the
			// transfer are not seen by this action.
			pFSA.StateChange = StateChange;
			pFSA.ValidationGroup = ValidationGroup;
			pFSA.UseValidationGroup = UseValidationGroup;
			pFSA.ValidateChangedControls = ValidateChangedControls;
			pFSA.RevalidateOnly = RevalidateOnly;
			pFSA.Enabler = Enabler;
			pFSA.Enabled = Enabled;
			// The list is cleared before copying so that repeated transfers into the same action
			// do not duplicate entries.
			pFSA.ExtraControlsToRunThisAction.Clear();
			pFSA.ExtraControlsToRunThisAction.CopyFrom(ExtraControlsToRunThisAction);
			// The single trigger control is appended to the action's extra list only when it is
			// set either by ID or as an instance.
			if (ControlIDToRunThisAction.Length > 0 || ControlToRunThisAction != null)
				pFSA.ExtraControlsToRunThisAction.Add(ControlToRunThisActionConnection);
			pFSA.RunOnPageLoad = RunOnPageLoad;
			pFSA.UpdateWhileEditing = UpdateWhileEditing;
			pFSA.SupportClientSideLookupByID = fSupportClientSideLookupByID;
		}

		#endregion
		#region Overridable in Descendants

		/// <summary>
		/// Creates a StateSettings object.
		/// </summary>
		/// <remarks>
		/// For some controls such as BaseValidator.  StateSettings object needs to be created
		/// with a ControlGroup so as to know which controls are in the settings control group.
		/// Most control do not need this and can overload the CreateStateSettings method to
		/// create the StateSettings object without needing a ControlGroup collection.	 
		/// </remarks>
		/// <returns></returns>
		public virtual  StateSettings CreateStateSettings()
		{
			return new StateSettings();
		}

		/// <summary>
		/// Creates the action object that changes the state of one control.
		/// Override to use a class that extends the FieldStateAction.
		/// </summary>
		/// <returns>the action to use</returns>
		public virtual BaseFieldStateAction CreateFieldStateAction()
		{
			// The action is built around the current Condition. DefineActions checks beforehand
			// that it is not null.
			return new FieldStateAction(this, Condition);
		}


		#endregion

		#region INamingObject Support
		/// <summary>
		/// Common to enable quick location of COntrols by id in JavaScript and through Globals.
		/// </summary>
		[ 
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) 
		]
		public INamingObject ParentNamingObject { 
			get {
				// This always returns null, so naming stops at this control. The setter discards
				// any value.
				return null;
			}
			set {
			}
		}

		/// <summary>
		/// Gets the full name of this object, nested by the naming chain until it ties into
		/// a GarlaNia.DES.DESPage object, including the trailing period.
		/// </summary>
		/// <remarks>For this object, it simply returns the control's name.</remarks>
		/// <returns>the name including ending period.</returns>
		public virtual string GetName()
		{
			// The trailing period lets callers append a member name directly, for example
			// GetName() + "Condition".
			return Globals.GetControlName(this) + ".";
		}
		#endregion

		#region AJAX Update Proof
		/// <summary>
		/// This is called by AJAXManager in the case it detects that one of
		/// the HTML elements of this validator are being part of the AJAX update
		/// but this validator was not marked with InAJAXUpdate = true.
		/// It protects from a programmer forgetting to properly set it.
		/// </summary>
		public virtual void SetChildrenInAJAXUpdate()
		{
			// Condition and Enabler are optional, so each is checked for null before use.
			if (Condition != null)
				Condition.SetChildrenInAJAXUpdate();
			if (Enabler != null)
				Enabler.SetChildrenInAJAXUpdate();
			// This uses the field, not the property, so it does not create an empty collection
			// just to walk it.
			if (fExtraControlsToRunThisAction != null) 
			{
				foreach (ControlConnection lCC in fExtraControlsToRunThisAction) 
				{
					// ControlInstance can be null for an entry that was given only an ID that has
					// not been resolved.
					AJAXManager.MarkInAJAXUpdate(lCC.ControlInstance);
				}
			}
		}

		/// <summary>
		/// Called by AJAXManager when processing INoAspNetControlValidation objects so it can
		/// check for needing AJAX controls for pages with update panels.
		/// </summary>
		/// <param name="pControls">pass in a UniqueControls collection</param>
		public virtual void GetConnectedControls(UniqueControls pControls)
		{
			if (Condition != null)
			{
				// Owner is set before the walk so that errors from the condition refer to this
				// controller.
				Condition.Owner = this;
				Condition.GetConnectedControls(pControls);
			}
			if (Enabler != null)
			{
				Enabler.Owner = this;
				Enabler.GetConnectedControls(pControls);
			}
			if (fExtraControlsToRunThisAction != null) 
			{
				foreach (ControlConnection lCC in fExtraControlsToRunThisAction) 
				{
					lCC.Owner = this;
					// A null ControlInstance is passed as is. Handling it is left to
					// UniqueControls.
					pControls.Add(lCC.ControlInstance);
				}
			}
		}
		#endregion

		#region InAJAXUpdateModified - property

		/// <summary>
		/// (Internal Use Only)
		/// </summary>
		/// <remarks>
		/// Stores the assessment that determined if it is in an AJAX update or not.
		/// In AJAX less environments, it is NotInAJAXUpdate.
		/// There are 3 reasons it will be not set to NotInAJAXUpdate:
		/// 1. In AJAX callback and the corresponding DIV is NOT being updated.
		/// 2. In an update panel callback, but NO stamping of modified.
		/// 3. In an update panel callback and there is stamping of modified.
		/// </remarks>
		[ Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public InAJAXUpdateModified InAJAXUpdateModified {
			get {
				return fInAJAXUpdateModified;
			}
			set {
				fInAJAXUpdateModified = value;
			}
		}
		#endregion

		#region IExpandedPropertiesEditor Methods
		/// <summary>
		/// Returns the name and icon to display in the expanded properties designer
		/// </summary>
		/// <returns></returns>
		public virtual ExpandedPropertiesEditorForm.ControlDescription GetExpandedPropertiesDescription()
		{
			return new ExpandedPropertiesEditorForm.ControlDescription(this.GetType().Name, "FSC_Icon");
		}
		#endregion


		#region ViewStateMgr nested custom view state management

		/// <summary>
		/// (Internal Use)  
		/// </summary>
		[ 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public virtual ViewStateMgr ViewStateMgr
		{
			get {
				if (fViewStateMgr == null)
				{
					// This is created lazily on first access, which can be LoadViewState. The base
					// ViewState is available by then.
					fViewStateMgr = new ViewStateMgr(this, ViewState);
					fViewStateMgr.EnableOptimization = false; // FSC doesn't modify properties during runtime.
				}
				return fViewStateMgr;
			}
		}

		/// <summary>
		/// Inherited from Control 
		/// </summary>
		/// <param name="pSavedState"></param>
		protected override void LoadViewState(object pSavedState)
		{
			// The custom manager unpacks its part first and hands the remainder to the base class.
			// This order must mirror SaveViewState.
			object lBaseState = ViewStateMgr.LoadViewState(pSavedState);
			base.LoadViewState(lBaseState);
		}

		/// <summary>
		/// Inherited from Control
		/// </summary>
		/// <returns></returns>
		protected override object SaveViewState()
		{
			object lBaseState = base.SaveViewState();
			// The base state is saved first and then wrapped by the manager. Reversing this breaks
			// LoadViewState.
			return ViewStateMgr.SaveViewState(lBaseState);
		}
		#endregion
		#endregion

	}
}
