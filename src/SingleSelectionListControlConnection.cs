using System.Web.UI;
using System.Web.UI.WebControls;


namespace GarlaNia.DES
{
	/// <summary>
	/// Handles a ListControl that is limited to a single select. It supports ListBox, 
	/// DropDown and RadioButtonGroup controls.
	/// This supports the field in BaseOneFieldCondition.ControlToEvaluate
	/// </summary>
	public class SingleSelectionListControlConnection : TypeListControlConnection
	{
		/// <summary>
		/// Static and shared across all instances and requests: the type list is built once and
		/// then reused.
		/// </summary>
		protected static TypeCollection fSavedControlTypes;
		public SingleSelectionListControlConnection (Control pOwner, bool pAllowNoControl,
			string pPropertyName, INamingObject pParentNamingObject) :
			base (pOwner, pAllowNoControl, pPropertyName, pParentNamingObject)
		{}

		protected override void InitControlTypes ()
		{
			fControlTypes.Add (typeof (ListBox));
			fControlTypes.Add (typeof (DropDownList));
			fControlTypes.Add (typeof (RadioButtonList));
		}		
		public override TypeCollection GetInitialControlTypes()
		{
			if (fSavedControlTypes == null)
				fSavedControlTypes = base.GetInitialControlTypes ();
			return fSavedControlTypes;
		}
	}

}
