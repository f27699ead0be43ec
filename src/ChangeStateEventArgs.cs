using System;
using System.Web.UI;
using System.Drawing.Design;
using System.Web.UI.WebControls;

namespace GarlaNia.DES
{
	/// <summary>
	/// Arguments sent with the ChangeState event
	/// </summary>
	public class ChangeStateEventArgs : EventArgs 
	{
		
		/// <summary>
		/// Control to change/modify
		/// </summary>
		protected Control fControlToChange;

		/// <summary>
		/// States if the action was successful.
		/// </summary>
		protected bool fSuccess = true; 

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pControlToChange">Control that the action changed</param>
		/// <param name="pSuccess">Success state</param>
		public ChangeStateEventArgs(Control pControlToChange, bool pSuccess)
		{
			// The control is stored exactly as given; the constructor does not check it, so a
			// handler may receive null here.
			fControlToChange = pControlToChange;
			// The caller reports the outcome. The field's initial value of true is always
			// overwritten, because this is the only constructor.
			fSuccess = pSuccess;
		}

		/// <summary>
		/// Control to change/modify using the action
		/// </summary>
		public Control ControlToChange
		{
			// This is read-only, so handlers cannot redirect the event to another control.
			get { return fControlToChange; }
		}

		/// <summary>
		/// States if the action was successful.
		/// </summary>
		public bool Success
		{
			// This is read-only. It reports what the caller passed to the constructor.
			get { return fSuccess; }
		} 
	}
}
