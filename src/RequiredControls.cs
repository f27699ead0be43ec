/*
 * Defines the entries of a ControlsToEvaluate list, one for each data entry control that a
 * multiple-required-controls check counts. BaseRequiredControls ties each entry to its control
 * through a connection object that EnsureControlConnections creates lazily; ControlIDToEvaluate
 * and ControlToEvaluate both read and write that connection. RequiredTextControl adds
 * pipe-separated strings meaning "no data", which the condition's IsAssignedText matches.
 * RequiredListControl adds a selected index meaning "no data". SetOwner must reach an entry so its
 * connection knows the owning control, and Clone copies an entry under the same owner.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI.HtmlControls;
using System.Windows.Forms.Design; // NOTE: Requires a reference back to System.Design.dll
using System.ComponentModel.Design;

namespace GarlaNia.DES {
	#region BaseRequiredControls
	public abstract class BaseRequiredControls : ICloneable {
		private Control fOwner;
		/// <summary>
		/// Created by the subclass's EnsureControlConnections on first access through
		/// ControlToEvaluateConnection; SetOwner updates its Owner only once it exists.
		/// </summary>
		protected ControlConnection fControlToEvaluateConnection;

		#region Constructors
		public BaseRequiredControls() {}
		public BaseRequiredControls(string pControlIDToEvaluate) {
			// Setting the ID here creates the connection before any owner is known, so the
			// connection's Owner stays null until SetOwner is called.
			ControlIDToEvaluate = pControlIDToEvaluate;
		}
		public BaseRequiredControls(Control pControlToEvaluate) {
			ControlToEvaluate = pControlToEvaluate;
		}

		#endregion
		#region Properties

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Control Owner {get {return fOwner;}}

		[Category("Condition")]
		[DefaultValue("")]
		[Description("The control whose value will be evaluated. Alternatively, you can programmatically assign a control instance to ControlToEvaluate.")]
		[Editor(typeof(BaseRequiredControlsConnectionTypeEditor), typeof(UITypeEditor))]
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 10)]
		public virtual string ControlIDToEvaluate {
			// This property and ControlToEvaluate go through the same connection, so the ID and
			// the instance describe one control slot, not two.
			get { return ControlToEvaluateConnection.ControlID;}
			set {ControlToEvaluateConnection.ControlID = value; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual Control ControlToEvaluate {
			get { return ControlToEvaluateConnection.ControlInstance;}
			set { ControlToEvaluateConnection.ControlInstance =value; }
		}
		/// <summary>
		/// Declares the connection class used for ControlToEvaluate and provides access to public members in it. It is never null.
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public ControlConnection ControlToEvaluateConnection { get {EnsureControlConnections();return fControlToEvaluateConnection;}}

		/// <summary>
		/// Name pulled from the control. If the control no longer exists,
		/// it returns empty string.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string Name { get {if (ControlIDToEvaluate.Length==0) return "[Unassigned]"; else return ControlIDToEvaluate;}}


		#endregion
		#region Methods

		/// <summary>
		/// Stores the owner and passes it to the connection if one already exists; a connection
		/// made later takes Owner from EnsureControlConnections.
		/// </summary>
		protected internal virtual void SetOwner(Control pOwner) {
			fOwner = pOwner;
			if (fControlToEvaluateConnection!=null)
				fControlToEvaluateConnection.Owner = pOwner;
		}

		/// <summary>
		/// Each subclass builds its own connection type here and must leave
		/// fControlToEvaluateConnection non-null, because ControlToEvaluateConnection returns the
		/// field directly afterwards.
		/// </summary>
		protected abstract void EnsureControlConnections();

		public abstract object Clone ();
		#endregion

	}
	#endregion

	#region RequiredTextControl
	/// <summary>
	/// Pick a TextBox, DropDownList, ListBox, ListControl, HtmlSelect, HtmlInputText or other derived class.
	/// If it's a DropDownList, ListBox or ListControl, you can also register the index
	/// for the unassigned state.
	/// </summary>
	public class RequiredTextControl : BaseRequiredControls {
		/// <summary>
		/// Pipe-separated strings that count as no data. When this is empty, only empty text counts
		/// as no data. For example, "|none" splits into "" and "none", so both a blank box and the
		/// text none count as unassigned.
		/// </summary>
		protected string fUnassignedValues = "";
		/// <summary>
		/// True by default. With UnassignedValues "none", a text of "None" or "NONE" also counts as
		/// unassigned, because the condition upper-cases both sides before comparing.
		/// </summary>
		protected bool fUnassignedCaseInsensitive=true;


		#region Constructors
		public RequiredTextControl() : base() {}
		public RequiredTextControl(string pControlIDToEvaluate) : base (pControlIDToEvaluate) {}
		public RequiredTextControl(Control pControlToEvaluate) : base (pControlToEvaluate) {}
		public RequiredTextControl(string pControlIDToEvaluate, string pUnassignedValues): base(pControlIDToEvaluate)  {
			UnassignedValues  = pUnassignedValues;
		}
		public RequiredTextControl(Control pControlToEvaluate, string pUnassignedValues): base(pControlToEvaluate)  {
			UnassignedValues  = pUnassignedValues;
		}
		public RequiredTextControl(string pControlIDToEvaluate, string pUnassignedValues, bool pUnassignedCaseInsensitive): base(pControlIDToEvaluate)  {
			UnassignedValues  = pUnassignedValues;
			UnassignedCaseInsensitive = pUnassignedCaseInsensitive;
		}
		public RequiredTextControl(Control pControlToEvaluate, string pUnassignedValues, bool pUnassignedCaseInsensitive): base(pControlToEvaluate)  {
			UnassignedValues  = pUnassignedValues;
			UnassignedCaseInsensitive = pUnassignedCaseInsensitive;
		}

		#endregion
		#region Properties
		/// <summary>
		/// For a CheckBox, the condition replaces any non-empty value here with "1", both on the
		/// server and in the script data, so only whether this is non-empty matters.
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 50)]
		[DefaultValue("")]
		[Category("Condition")]
		[Description("One or more strings representing the unassigned state. Separate strings with pipes (|). Empty strings are a valid unassigned state. If an empty textbox means unassigned, leave this blank.")]
		[Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
		public virtual string UnassignedValues {get {return fUnassignedValues;} set {fUnassignedValues = value;}}

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 55)]
		[DefaultValue(true)]
		[Category("Condition")]
		[Description("Determines if the UnassignedValues property is matched case insensitive or not. When true, its case insensitive.")]
		public virtual bool UnassignedCaseInsensitive {get {return fUnassignedCaseInsensitive;} set{fUnassignedCaseInsensitive = value;}}
		#endregion

		#region Methods
		/// <summary>
		/// The cast requires Owner to be null or to implement INamingObject; any other owner type
		/// throws InvalidCastException.
		/// </summary>
		protected override void EnsureControlConnections() {
			if (fControlToEvaluateConnection == null)
				fControlToEvaluateConnection = new ValidationPropertyControlConnection(Owner, true, "ControlIDToEvaluate", (INamingObject) Owner);
		}

 
		public override object Clone () {
			RequiredTextControl lInstance = new RequiredTextControl();
			lInstance.SetOwner(Owner);
			lInstance.ControlToEvaluateConnection.CopyFrom(ControlToEvaluateConnection);
			// Owner is assigned to the new connection again after CopyFrom, so the copy keeps this
			// entry's owner whatever CopyFrom carries across.
			lInstance.ControlToEvaluateConnection.Owner = Owner;
			
			lInstance.UnassignedValues = UnassignedValues;
			lInstance.UnassignedCaseInsensitive = UnassignedCaseInsensitive;

			return lInstance;
		}

		#endregion
	}
	#endregion

	#region RequiredListControl
	public class RequiredListControl : BaseRequiredControls {

		/// <summary>
		/// Defaults to -1. The condition counts an entry as filled when its selected index differs
		/// from this value, so -1 treats any selection as data, while 0 treats choosing the first
		/// item as no data.
		/// </summary>
		protected int fUnassignedIndex = -1;

		#region Constructors
		public RequiredListControl() : base() {}
		public RequiredListControl(string pControlIDToEvaluate) : base (pControlIDToEvaluate) {}
		public RequiredListControl(Control pControlToEvaluate) : base (pControlToEvaluate) {}
		public RequiredListControl(string pControlIDToEvaluate, int pUnassignedIndex): base(pControlIDToEvaluate)  {
			UnassignedIndex  = pUnassignedIndex;
		}
		public RequiredListControl(Control pControlToEvaluate, int pUnassignedIndex): base(pControlToEvaluate)  {
			UnassignedIndex  = pUnassignedIndex;
		}

		#endregion
		#region Properties
		/// <summary>
		/// Values below -1 throw ArgumentException and leave the stored index unchanged, so -1 is
		/// the lowest accepted value.
		/// </summary>
		[DefaultValue(-1)]
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
		[Category("Condition")]
		[Description("The unassigned state associated with the SelectedIndex property.")]
		public virtual int UnassignedIndex {get {return fUnassignedIndex;} set { if (value >= -1) fUnassignedIndex = value; else throw new ArgumentException("UnassignedIndex must be -1 or greater.");}}
		#endregion

		#region Virtual/Abstract Methods
		/// <summary>
		/// List entries use a different connection class from text entries; Owner must likewise be
		/// null or implement INamingObject.
		/// </summary>
		protected override void EnsureControlConnections() {
			if (fControlToEvaluateConnection == null)
				fControlToEvaluateConnection = new RequiredListConditionControlConnection(Owner, true, "ControlIDToEvaluate", (INamingObject) Owner);
		}

		public override object Clone () {
			RequiredListControl lInstance = new RequiredListControl();
			lInstance.SetOwner(Owner);
			lInstance.ControlToEvaluateConnection.CopyFrom(ControlToEvaluateConnection);
			lInstance.ControlToEvaluateConnection.Owner = Owner;

			lInstance.UnassignedIndex = UnassignedIndex;

			return lInstance;
		}
		#endregion
	}
	#endregion
}
