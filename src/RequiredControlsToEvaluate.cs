using System;
using System.Web.UI;
using System.Collections;
namespace GarlaNia.DES
{
#region public class RequiredControlsToEvaluate
/// <summary>
/// RequiredControlsToEvaluate maintains an array of RequiredTextControl objects. 
/// 
/// Each describes a control to evaluate when running Required and RequiredGroup within a validator object.
/// 
/// It also provides a number of methods to add new RequiredTextControl objects.
/// </summary>
[Serializable]
public class RequiredControlsToEvaluate : ArrayList, System.ICloneable {

	internal Control fOwner = null;
   /// <summary>
   /// Initialize the Owner
   /// </summary>
   public RequiredControlsToEvaluate(Control pOwner) : base() {
		fOwner = pOwner;
   }

   public virtual void SetOwner( Control pOwner ) {
      fOwner = pOwner;
      // Every entry is re-owned so that entries added earlier follow the new owner.
      foreach ( BaseRequiredControls oReq in this ) {
         oReq.SetOwner( pOwner );
      }
   }

   /// <summary>
   /// Append a BaseRequiredControls object.
   /// </summary>
   /// <param name="value"></param>
   /// <returns></returns>
   public override int Add(Object value) {
    // Only BaseRequiredControls entries are allowed so that SetOwner and Clone can cast every
    // element. The new entry takes this collection's owner before it is stored.
    if ( value is BaseRequiredControls) {
			((BaseRequiredControls)value).SetOwner( fOwner );
        return base.Add(value);
	 }
    else
        throw new DESException("Must add a RequiredTextControl or RequiredListControl.");

   }

	/// <summary>
	/// Add a TextBox control to the collection to evaluate using standard methods.
	/// </summary>
	/// <param name="pControlToEvaluate">The ID or Control object to evaluate.</param>
	public virtual void AddTextControl(Control pControlToEvaluate) {
		// The typed Add helpers call base.Add directly, so they skip the owner assignment done in
		// Add; their entries keep whatever owner their constructors give them.
		base.Add(new RequiredTextControl(pControlToEvaluate));
	}
	/// <summary>
	/// Add a TextBox control to the collection to evaluate using standard methods, but assigning values 
	/// that indicate an empty entry.
	/// </summary>
	/// <param name="pControlToEvaluate">The ID or Control object to evaluate.</param>
	/// <param name="pUnassignedValues">A semicoloon separated set of strings the indicates an empty entry.</param>
	public virtual void AddTextControl(Control pControlToEvaluate, string pUnassignedValues) {
		base.Add(new RequiredTextControl(pControlToEvaluate, pUnassignedValues));
	}
	/// <summary>
	/// Add a TextBox control to the collection to evaluate using standard methods, 
	/// but assigning values that indicate an empty entry.
	/// </summary>
	/// <param name="pControlToEvaluate">The ID or Control object to evaluate.</param>
   /// <param name="pUnassignedValues">A semicoloon separated set of strings the indicates an empty entry.</param>
   /// <param name="pUnassignedCaseInsensitive">True, the default, to compare the unassigned values without regards to case.</param>
	public virtual void AddTextControl(Control pControlToEvaluate, string pUnassignedValues, bool pUnassignedCaseInsensitive) {
		base.Add(new RequiredTextControl(pControlToEvaluate, pUnassignedValues, pUnassignedCaseInsensitive));
	}
	/// <summary>
	/// Add a list control to the collection to evaluate using standard methods.
	/// </summary>
	/// <param name="pControlToEvaluate">The ID or Control object to evaluate.</param>
	public virtual void AddListControl(Control pControlToEvaluate) {
		base.Add(new RequiredListControl(pControlToEvaluate));
	}
	/// <summary>
	/// Add a list control to the collection to evaluate using standard methods, 
	/// but assigning a a value for UnassignedIndex that indicates an empty entry.
	/// </summary>
	/// <param name="pControlToEvaluate">The ID or Control object to evaluate.</param>
	/// <param name="pUnassignedIndex">When SelectedIndex = this index, its empty.</param>
	public virtual void AddListControl(Control pControlToEvaluate, int pUnassignedIndex) {
		base.Add(new RequiredListControl(pControlToEvaluate, pUnassignedIndex));
	}

	/// <summary>
	/// Add a CheckBox control to the collection to evaluate using standard methods.
	/// </summary>
	/// <param name="pControlToEvaluate">The ID or Control object to evaluate.</param>
	public virtual void AddCheckStateControl(Control pControlToEvaluate) {
		base.Add(new RequiredCheckStateControl(pControlToEvaluate));
	}
	/// <summary>
	/// Add a CheckBox control to the collection to evaluate, 
	/// assigning which check state indicates an entry.
	/// </summary>
	/// <param name="pControlToEvaluate">The ID or Control object to evaluate.</param>
	/// <param name="pCheckedIsAssigned">True to indicate Checked is Assigned and UnChecked is not, false to reverse.</param>
	public virtual void AddCheckStateControl(Control pControlToEvaluate, bool pCheckedIsAssigned) {
		base.Add(new RequiredCheckStateControl(pControlToEvaluate, pCheckedIsAssigned));
	}



   /// <summary>
   /// Clone this object.
   /// </summary>
   /// <returns></returns>
   public override object Clone() {
      // The clone shares the same owner reference; only the entries are copied, each through its
      // own Clone.
      RequiredControlsToEvaluate oCloned = new RequiredControlsToEvaluate(fOwner);

      foreach ( BaseRequiredControls oReq in this) {
         // Add rather than base.Add is used, so each cloned entry is given the clone's owner.
         oCloned.Add(oReq.Clone());
      }

      return oCloned;
   }

   /// <summary>
   /// Append the contents of another RequiredControlsToEvaluate object to this object. All objects in there will
   /// become part of this.
   /// </summary>
   /// <param name="pCol">The RequiredControlsToEvaluate object containing objects to append.</param>
   public virtual void CopyFrom(RequiredControlsToEvaluate pCol) {
      // Entries are appended as the same object references, not clones, and Add re-owns them to
      // this collection's owner, which also changes their owner as seen from pCol. Passing this
      // collection itself would change the list while it is being enumerated and throw.
      foreach (object obj in pCol) {
         this.Add(obj);
      }
   }
}
#endregion
}
