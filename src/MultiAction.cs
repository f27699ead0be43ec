using System;
using System.ComponentModel;
using System.Web.UI;

namespace GarlaNia.DES
{
	/// <summary>
	/// Runs a list of child actions under one Condition. That Condition is copied to each child in
	/// PrepareBody.
	/// </summary>
	public class MultiAction : BaseAction
	{
		#region Fields

    protected ActionCollection fActions = new ActionCollection();

		#endregion

		#region Construction

		public MultiAction() : base() { }
		
    /// <summary>
    /// Constructs the object
    /// </summary>
		/// <param name="pOwner">Pass Me</param>		
    public MultiAction( Control pOwner ) : base( pOwner )
		{
		}
    /// <summary>
    /// Constructs the object
    /// </summary>
    /// <param name="pCondition">Condition for this action</param>    
    public MultiAction(BaseCondition pCondition )  : base( pCondition )
		{
		
		}
    /// <summary>
    /// Constructs the object
    /// </summary>
		/// <param name="pOwner">The control to examine to evaluate the Condition</param>
    /// <param name="pCondition">Condition for this action</param>    
    public MultiAction( Control pOwner, BaseCondition pCondition  )  : base( pOwner, pCondition)
		{
		
		}
		#endregion Construction

		#region Properties

    #region Condition Group
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
     Category("Behavior"), PersistenceMode(PersistenceMode.InnerDefaultProperty) ]
    public virtual ActionCollection Actions
    {
      get { return fActions; }
    }
    #endregion Condition Group


		/// <summary>
		/// Returns the JavaScript action function. Only the ActionController object uses this. 
		/// </summary>
    protected override string ActionFunctionName
		{
			get { return "DES_DoMultiAction"; }
    }

		/// <summary>
		/// Returns the JavaScript initialization function. Only the ActionController object uses this. 
		/// </summary>
		public override string InitFunctionName
		{
      get { return "DES_InitMultiAction"; }
		}


    public override bool AutoRunAction
    {
      get {
        bool autoRun = false;
        // True as soon as any child auto-runs; the loop stops at the first child that returns
        // true. With no children the result is false.
        for ( int i=0; autoRun == false && i < Actions.Count; i++ )
          autoRun = ((BaseAction)Actions[i]).AutoRunAction;
        return autoRun;
      }
    }
    public override bool CSAutoRunAction
    {
      get
      {
        bool autoRun = false;
        for (int i = 0; autoRun == false && i < Actions.Count; i++)
          autoRun = ((BaseAction)Actions[i]).CSAutoRunAction;
        return autoRun;
      }
    }


    protected override string ToDelFunctionName { get { return "DES_ToDelMultiA"; } }
    
    public override bool SetupComplete 
    { 
      get { return base.SetupComplete; } 
      // Sets the backing field directly, then pushes the value to every child so they all agree
      // with the group.
      set
      {
        fSetupComplete = value;
        foreach (BaseAction a in Actions)
          a.SetupComplete = value;
      }
    }
		#endregion Properties

		#region Methods

    public override void DoActionBody(bool pSuccess)
		{
			for( int i = 0; i < Actions.Count; i++ )
			{
				var action = (BaseAction)Actions[i];
        // Each child checks its own preconditions. A child that cannot run is skipped without
        // stopping the others.
        if ( action.CanDoAction() )
				  action.DoActionBody( pSuccess );
			}
		}

    /// <summary>
    /// Overrides BaseAction. Copies the MultiAction's Condition to every action.
    /// Do not call this normally.
    /// </summary>
    protected override void PrepareBody()
    {
      base.PrepareBody();
      for ( int i = 0; i < Actions.Count; i++ )
			{
				var action = (BaseAction)Actions[i];
        // Children must accept an assigned condition, because they are always evaluated by the
        // group's Condition. A child that does not is a configuration error.
        if (action.CanSetCondition == false)
          throw new DESException("The Action class " + action.GetType().FullName + " cannot be used in a MultiAction because it does not permit assignment of the MultiAction's Condition.");
        action.Condition = Condition;
        // The condition is assigned before Prepare so the child prepares against the shared
        // Condition.
        action.Prepare();
			}
    }

    public override void DefineJavaScript(DESPage pPage)
    {
      base.DefineJavaScript(pPage);
      pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.FieldStateController);
    }

    protected override void DefineProperties(ScriptBuilder pScriptBuilder)
    {
			base.DefineProperties( pScriptBuilder );
      
      pScriptBuilder.StartArrayProperty("Actions");

      for ( int i = 0; i < Actions.Count; i++)
      {
        var action = (BaseAction)Actions[i];
        // Children are written without their own condition. The client evaluates the group's
        // condition once for all of them.
        action.CreateClientSideObjectNoCondition(pScriptBuilder, "");
			}
      pScriptBuilder.EndElement();

    }

    /// <summary>
    /// Collects all Actions and places them into the Actions collection.
    /// Passes all other objects to the base class.
    /// </summary>
    /// <param name="pObj"></param>
    public override void AddParsedSubObject( Object pObj )
    {
      if ( pObj is BaseAction )
        AddToActions( (BaseAction)pObj );		      
      else
        base.AddParsedSubObject( pObj );
    } 

    public virtual void AddToActions( BaseAction pObj )
    {
      Actions.Add(pObj);
      // Removing the child from the page-level list stops it from also being run on its own
      // outside the group.
      DESPage.Actions.Remove(pObj);
    }

    /// <summary>
    /// Returns the type of action as a string.
    /// </summary>
    /// <returns></returns>
    public override string GetActionType()
    {
      return "MULT";
    }

		#endregion Methods
	}
}
