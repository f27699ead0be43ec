using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarlaNia.DES
{
	/// <summary>
	/// Extends ControlConnection to support validation for valid control for use
	/// with a BaseFieldStateController.
	/// </summary>
	public class FSAControlConnection : ControlConnection
	{
		/// <summary>
		/// Constructor when setting the control instance directly
		/// </summary>
		/// <param name="pOwner">Control that "owns" this connection, normally the Control that manages the collection</param>
		/// <param name="pAllowNoControl">True when the control may be unassigned and persist away</param>
		/// <param name="pPropertyName">Name of the property, such as "ControlIDToChange", used in the error messages only, unless AllowNoControl = false</param>
		/// <param name="pParentNamingObject">the DES object containing this control connection.</param>
		public FSAControlConnection(Control pOwner, bool pAllowNoControl, string pPropertyName, INamingObject pParentNamingObject) : base(pOwner, pAllowNoControl, pPropertyName, pParentNamingObject)
		{
		}

		/// <summary>
		/// A constructor for design-time. It needs the Control Owner assigned after calling this.
		/// </summary>
		public FSAControlConnection() : base(null, true, "ControlIDToChange", null)
		{
		}

		/// <summary>
		/// Constructor when setting the control by name (ID). You must assign the Owner control and the PropertyName so that error messaging can occur properly.
		/// </summary>
		public FSAControlConnection(string pControlID) : base(null, true, "ControlIDToChange", null)
		{
			// ControlID is assigned after the base constructor has run with no owner. Error
			// messages only name the owner once Owner and PropertyName are set.
			ControlID = pControlID;
		}

		/// <summary>
		/// Constructor for the specific control. It has no need for a Owner control or the PropertyName if these were not assigned.
		/// </summary>
		public FSAControlConnection(Control pControlInstance) : base(null, true, "ControlIDToChange", null)
		{
			// The instance is set with a null owner. The base rules for a connection that allows
			// no control still apply, because AllowNoControl was passed as true.
			ControlInstance = pControlInstance;
		}

		/// <summary>
		/// Tests if a control can be used for this connection
		/// </summary>
		/// <param name="pControl">the control</param>
		/// <returns>True when the control is a valid control for this connection</returns>
		public override bool IsValidControl(Control pControl)
		{
			// Static text, validators and other field state controllers cannot be the target.
			// Neither can any control with a null or empty ID, which has no stable client-side
			// identity. The ID check comes last, so pControl must not be null.
			return ! (pControl is LiteralControl ||
				pControl is Literal ||
				pControl is BaseValidator ||
				pControl is BaseFieldStateController || 
				String.IsNullOrEmpty(pControl.ID));
		}

		/// <summary>
		/// Throws an exception because the control is not valid.
		/// </summary>
		/// <param name="pControl">Control being tested as being valid - its control we want to use.</param>
		protected override void ValidateControlException(Control pControl)
		{
			// This always throws, so a caller that reaches it never gets back a usable connection.
			throw new DESException("The Control " + pControl.ID + " cannot be used with a FieldStateAction. It cannot be static text or lack an ID.");
		}

	}
}
