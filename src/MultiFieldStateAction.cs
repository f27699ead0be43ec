using System;

namespace GarlaNia.DES
{
	/// <summary>
	/// Runs several field state actions when a condition evaluates to true or false.
	/// The Controller object executes the actions.
	/// </summary>
	public class MultiFieldStateAction : MultiAction
	{
		#region Construction

    /// <summary>
    /// Constructs the Action.
    /// </summary>
		public MultiFieldStateAction() : base() {}
		
    /// <summary>
    /// Constructs the object and sets the Owner.
    /// </summary>
		/// <param name="pOwner">Pass Me</param>
    public MultiFieldStateAction( System.Web.UI.Control pOwner ) : base( pOwner )
		{
		}
    /// <summary>
    /// Constructs the object.
    /// </summary>
    /// <param name="pCondition">The condition to run on</param>    
    public MultiFieldStateAction(  BaseCondition pCondition )  : base( pCondition )
		{
		
		}
    /// <summary>
    /// Constructs the object and sets the Owner and Condition.
    /// </summary>
    /// <param name="pOwner">Pass Me</param>
    /// <param name="pCondition">The condition to run on</param>    
    public MultiFieldStateAction( System.Web.UI.Control pOwner, BaseCondition pCondition  )  : base( pOwner, pCondition)
		{
		
		}
		#endregion Construction

		#region Methods

    /// <summary>
    /// Returns the type of action as a string. It can be: FS, VAL, or VS.
    /// </summary>
    /// <returns></returns>
    public override string GetActionType()
    {
      // Reports the field state type, like a single FieldStateAction, rather than the "MULT" type
      // of its base class.
      return "FS";
    }
		#endregion Methods
	}
}
