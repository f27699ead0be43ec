using System;

namespace GarlaNia.DES
{
	/// <summary>
	/// Changes the state of a control when a condition evaluates to true or false.
	/// The Controller object executes the actions.
	/// </summary>
	public class FieldStateAction : BaseFieldStateAction
	{
		#region Construction

    /// <summary>
    /// Constructs the Action.
    /// </summary>
		public FieldStateAction() : base() {}
		
    /// <summary>
    /// Constructs the object and sets the Owner.
    /// </summary>
		/// <param name="pOwner">Pass Me</param>
    public FieldStateAction( System.Web.UI.Control pOwner ) : base( pOwner )
		{
		}
    /// <summary>
    /// Constructs the object.
    /// </summary>
    /// <param name="pCondition">The condition to run on</param>    
    public FieldStateAction(  BaseCondition pCondition )  : base( pCondition )
		{
		
		}
    /// <summary>
    /// Constructs the object and sets the Owner and Condition.
    /// </summary>
    /// <param name="pOwner">Pass Me</param>
    /// <param name="pCondition">The condition to run on</param>    
    public FieldStateAction( System.Web.UI.Control pOwner, BaseCondition pCondition  )  : base( pOwner, pCondition)
		{
		
		}
    /// <summary>
    /// Constructs the object and sets the Owner, Condition and ControlIDToChange.
    /// </summary>
    /// <param name="pOwner">Pass Me</param>
    /// <param name="pCondition">The condition to run on</param>    
        /// <param name="pControlIDToChange">The ID of the Control to change. Resolved at runtime. <see cref="ControlIDToChange"/></param>
    public FieldStateAction( System.Web.UI.Control pOwner, BaseCondition pCondition, string pControlIDToChange )  : base( pOwner, pCondition, pControlIDToChange)
		{
		
		}
    /// <summary>
    /// Constructs the object and sets the Owner, Condition and ControlToChange.
    /// </summary>
    /// <param name="pOwner">Pass Me</param>
    /// <param name="pCondition">The condition to run on</param>    
		/// <param name="pControlToChange">The Control to change. <see cref="ControlToChange">ControlToChange</see></param>
    public FieldStateAction( System.Web.UI.Control pOwner, BaseCondition pCondition, System.Web.UI.Control pControlToChange )  : base( pOwner, pCondition, pControlToChange)
		{
		
		}
		#endregion Construction
	}
}
