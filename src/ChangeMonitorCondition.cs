using System;
using System.ComponentModel;
using System.Web.UI;


namespace GarlaNia.DES
{
	/// <summary>
	/// Checks the state of one or more Change Monitor group names to determine if they are marked as changed.
	/// </summary>
	[Description("Evaluates the state of one or more ChangeMonitor groups to determine if they have been changed "
	+ "or not. Define the group name(s) in ChangeMonitorGroups.")]
	public class ChangeMonitorCondition : BaseCondition
	{
		#region Constructors
		/// <summary>
		/// Checks whether the listed change monitor groups are currently marked as changed by the
		/// page's ChangeMonitor.
		/// </summary>
		public ChangeMonitorCondition()
		{ }

		public ChangeMonitorCondition( Control pOwner )
		: base( pOwner )
		{ }

		public ChangeMonitorCondition( string pChangeMonitorGroups ) : this()
		{
			this.ChangeMonitorGroups = pChangeMonitorGroups;
		}

		public ChangeMonitorCondition( Control pOwner, string pChangeMonitorGroups ) : this( pOwner )
		{
			this.ChangeMonitorGroups = pChangeMonitorGroups;
		}
		#endregion

		#region Variables
		protected string fChangeMonitorGroups = "";
		#endregion

		#region Properties


		/// <summary>
		/// Evaluates the group names(s) here to determine if the ChangeMonitor considers them changed or not.
		/// For multiple groups, use a pipe delimited list. For all groups, use "*".
		/// </summary>
		[Category("Condition")]
		[DefaultValue("")]
		[Description("Evaluates the group names(s) here to determine if the ChangeMonitor considers them "
			+ "changed or not. For multiple groups, use a pipe delimited list. For all groups, use \"*\".")]
		public virtual string ChangeMonitorGroups
		{
			get
			{
				return fChangeMonitorGroups;
			}
			set
			{
				// Throws on null because Trim is called on the value.
				fChangeMonitorGroups = value.Trim();
			}
		}

		public override bool CanEvaluate()
		{
			// The condition cannot be evaluated while the change monitor is off.
			return Globals.Page.ChangeMonitor.IsEnabled() && base.CanEvaluate();
		}

		/// <summary>
		/// Trim not supported for this control.
		/// </summary>
		[Browsable(false)]
		public override bool Trim 
		{
			get 
			{
				return base.Trim;
			}
			set 
			{
				base.Trim = value;
			}
		}

		/// <summary>
		/// Always evaluates once for every postback.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool EvaluateOnClickOrChange 
		{
			get 
			{
				return base.EvaluateOnClickOrChange;
			}
			set 
			{
				base.EvaluateOnClickOrChange = value;
			}
		}

		/// <summary>
		/// Must always evaluate on the server.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override OverrideClientSideEvaluationType OverrideClientSideEvaluation 
		{
			get 
			{
				// Always forces server-side evaluation and ignores any assigned value.
				return OverrideClientSideEvaluationType.No;
			}
			set 
			{
			}
		}

		/// <summary>
		/// CustomEvalFunctionName not supported for this control.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string CustomEvalFunctionName 
		{
			get 
			{
				// Always empty; assigned values are dropped.
				return "";
			}
			set 
			{
			}
		}
		#endregion

		protected internal override int ProductLicense
		{
			get
			{
					return 4;
			}
		}

		#region JavaScript related
		public override string InitFunctionName
		{
			get
			{
				return "DES_CMonInitCond";
			}
		}

		protected override string EvalFunctionName
		{
			get
			{
				return "DES_CMonEvalCond";
			}
		}

		public override void DefineJavaScript(DESPage pPage)
		{
			base.DefineJavaScript (pPage);

			// The client file is only needed when monitoring is enabled.
			if ( pPage.ChangeMonitor.IsEnabled() )
				pPage.ScriptFileManager.Register( ScriptFileManager.ScriptFiles.ChangeMonitor );
		}

		protected override void DefineProperties( ScriptBuilder pScriptBuilder)
		{
			base.DefineProperties (pScriptBuilder);
			// Upper-cased to match the upper-case group names the server writes.
			pScriptBuilder.RegisterValue( "CMG", ChangeMonitorGroups.ToUpper() );
		}
		#endregion

		/// <summary>
		/// Is called from BaseValidator.IsValid to evaluate the condition.
		/// </summary>
		/// <returns></returns>
		public override int EvaluateCondition()
		{
			DESPage page = Globals.Page;
			if ( page.ChangeMonitor.IsEnabled( ) )
			{
				if ( page.ChangeMonitor.HasChanged( ChangeMonitorGroups ) )
				{
					return 1;
				}
				else
				{
					return 0;
				}
			}
			else
				return -1;
		}

		#region Description methods
		protected override string DescribeBody()
		{
			return "ChangeMonitorGroups [" + ChangeMonitorGroups + "] are " + (NotCondition?"not ":"") + "changed.";			
		}
		#endregion

		/// <summary>
		/// Copy's all the property values from the source to this instance.
		/// </summary>
		/// <param name="pSource"></param>
		public override void CopyFrom(BaseCondition pSource)
		{
			base.CopyFrom(pSource);
			// Throws InvalidCastException if the source is not a ChangeMonitorCondition.
			this.ChangeMonitorGroups = ((ChangeMonitorCondition)pSource).ChangeMonitorGroups;
		}
	}
}
