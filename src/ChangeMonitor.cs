using System;
using System.Collections;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Web.UI;

namespace GarlaNia.DES
{
    /// <summary>
    /// Tracks which change monitor groups are marked as changed for one page, as a pipe-delimited
    /// upper-case list carried between posts in a hidden field, and emits the client script that
    /// registers monitored controls.
    /// </summary>
    [CategoryOrder("Change Monitor")]
	public class ChangeMonitor
	{
		/// <summary>
		/// Name of the hidden form field that carries the changed-group list; the same name is read
		/// back from the posted form in CurrentState.
		/// </summary>
		protected const string cChgMonHiddenFieldID = "DES_ChgMon";

		/// <summary>
		/// Used to store all things we need to raise in the PreRender event handler.
		/// </summary>
		internal class ChangeMonitorDefinition
		{
			/// <summary>
			/// Holds one RegisterForChanges call until AddRegisteredControls writes it to script.
			/// </summary>
			public Control fControl;
			public string fGroup;

			public ChangeMonitorDefinition(Control pControl, string pGroup)
			{
				fControl = pControl;
				fGroup = pGroup;
			}
		}

		protected DESPage fDESPage;

		/// <summary>
		/// Each TrueFalseDefault setting has a cached resolved bool and a flag marking that cache
		/// valid; the setter clears the flag so the next Is... call resolves it again.
		/// </summary>
		protected TrueFalseDefault fEnabled;
		private bool fIsEnabledSet;
		private bool fIsEnabled;

		protected TrueFalseDefault fUseValidationGroups;
		private bool fIsUsingValidationGroupsSet;
		private bool fIsUsingValidationGroups;

		protected TrueFalseDefault fMonitorKeystrokes;
		private bool fIsMonitorKeystrokesSet;
		private bool fIsMonitoringKeystrokes;

		// needed when we have a page that uses callbacks.
		// ATLAS does a partial refresh, so the javascript needed isn't
		// emitted. 
		// But if the page is loaded outside of an ATLAS callback, we don't need
		// this since EnableChangeMonitoring registers controls to JS via postback.
		internal bool fForceGlobals;

		protected TrueFalseDefault fClearIfAllValid;
		private bool fIsClearIfAllValidSet;
		private bool fIsClearIfAllValid;

		/// <summary>
		/// Filled by RegisterForChanges during the request and read once by AddRegisteredControls;
		/// duplicates are kept as separate entries.
		/// </summary>
		protected ArrayList fRegisteredControls = new ArrayList();
		protected string fOnChangeFunctionName = "";
		/// <summary>
		/// Null until first read; CurrentState then loads it from the posted form, and SetChanged
		/// and the Clear methods rewrite it in place.
		/// </summary>
		protected string fCurrentState;

		public ChangeMonitor( DESPage pDESPage )
		{
			fDESPage = pDESPage;
		}
		/// <summary>
		/// Only used in designer.
		/// </summary>
		internal ChangeMonitor()
		{
		}

		[Browsable(false)]
		public static ChangeMonitor Current
		{
			get
			{
				return Globals.Page.ChangeMonitor;
			}
		}

		/// <summary>
		/// Determines if the ChangeMonitor feature is enabled. When its enabled, controls will automatically
		/// start monitoring changes based on their own ChangeMonitor properties.
		/// When set to Default, the page uses its Globals configuration.
		/// </summary>
		[Category("Change Monitor")]
		[DefaultValue(TrueFalseDefault.Default)]
		[OrderedPropertyTabRules( OrderedPropertyTabImportance.Required, 10 )]
		[Description("Determines if the ChangeMonitor feature is enabled. When its enabled, controls will automatically "
		+ "start monitoring changes based on their own ChangeMonitor properties.\nWhen set to Default, "
		+ "the page uses this global setting: {0}.")]
		public TrueFalseDefault Enabled
		{
			get
			{
				return fEnabled;
			}
			set
			{
				fEnabled = value;
				// Forces IsEnabled to resolve the new value instead of returning the old cached
				// result.
				fIsEnabledSet = false;
			}
		}

		/// <summary>
		/// Resolves Enabled, with Default falling back to Globals.DefaultChangeMonitorEnabled; the
		/// result is cached until Enabled is assigned again.
		/// </summary>
		public bool IsEnabled()
		{
			// Checked before the cache so the feature stays off whenever that licensing check
			// fails, whatever was cached.
			if ( ! ProductLicensing.InteractivePagesFound ) return false;

			if (!fIsEnabledSet)
			{
				switch (Enabled)
				{
					case TrueFalseDefault.True:
						fIsEnabled = true;
						break;
					case TrueFalseDefault.False:
						fIsEnabled = false;
						break;
					default:
						fIsEnabled = Globals.DefaultChangeMonitorEnabled;
						break;
				}
				fIsEnabledSet = true;
			}
			return fIsEnabled;
		}

		/// <summary>
		/// Determines if the Validation Group system provide group names in addition to group names
		/// from the ChangeMonitorGroup property on various controls.  Controls grouped by validation
		/// group do not always define the right group for change monitoring.  Set to false when that
		/// is the case.
		/// When set to Default, the page uses its Globals configuration.
		/// </summary>
		[Category("Change Monitor")]
		[DefaultValue(TrueFalseDefault.Default)]
		[OrderedPropertyTabRules( OrderedPropertyTabImportance.Recommended, 20 )]
		[Description("Determines if the Validation Group system provide group names in addition to group names "
			+ "from the ChangeMonitorGroup property on various controls. Controls grouped by validation "
			+ "group do not always define the right group for change monitoring. Set to false when that "
			+ "is the case.\nWhen set to Default, "
		+ "the page uses this global setting: {0}.")]
		public TrueFalseDefault UseValidationGroups
		{
			get
			{
				return fUseValidationGroups;
			}
			set
			{
				fUseValidationGroups = value;
				fIsUsingValidationGroupsSet = false;
			}
		}

		/// <summary>
		/// Resolves UseValidationGroups the same way, with Default taken from
		/// Globals.DefaultChangeMonitorUseValidationGroups.
		/// </summary>
		public bool IsUsingValidationGroups()
		{
			if ( ! fIsUsingValidationGroupsSet )
			{
				switch (UseValidationGroups)
				{
					case TrueFalseDefault.True:
						fIsUsingValidationGroups = true;
						break;
					case TrueFalseDefault.False:
						fIsUsingValidationGroups = false;
						break;
					default:
						fIsUsingValidationGroups = Globals.DefaultChangeMonitorUseValidationGroups;
						break;
				}
				fIsUsingValidationGroupsSet = true;
			}
			return fIsUsingValidationGroups;
		}

		/// <summary>
		/// Controls that are edited through the keyboard can mark their change monitor group as changed
		/// as soon as the user changes the control.
		/// When set to Default, the page uses its Globals configuration.
		/// </summary>
		[Category("Change Monitor")]
		[DefaultValue(TrueFalseDefault.Default)]
		[OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 30 )]
		[Description("Controls that are edited through the keyboard can mark their change monitor group as changed "
		+ "as soon as the user changes the control.\nWhen set to Default, "
		+ "the page uses this global setting: {0}.")]
		public virtual TrueFalseDefault MonitorKeystrokes
		{
			get
			{
				return fMonitorKeystrokes;
			}
			set
			{
				fMonitorKeystrokes = value;
				fIsMonitorKeystrokesSet = false;
			}
		}

		/// <summary>
		/// Resolves MonitorKeystrokes, with Default taken from
		/// Globals.DefaultChangeMonitor_MonitorKeystrokes.
		/// </summary>
		public bool IsMonitoringKeystrokes()
		{
			if ( ! fIsMonitorKeystrokesSet )
			{
				switch (MonitorKeystrokes)
				{
					case TrueFalseDefault.True:
						fIsMonitoringKeystrokes = true;
						break;
					case TrueFalseDefault.False:
						fIsMonitoringKeystrokes = false;
						break;
					default:
						fIsMonitoringKeystrokes = Globals.DefaultChangeMonitor_MonitorKeystrokes;
						break;
				}
				fIsMonitorKeystrokesSet = true;
			}
			return fIsMonitoringKeystrokes;
		}

		/// <summary>
		/// Useful if the same page is used for multiple records. When there are no validation errors, that is 
		/// the indication that the change monitor should clear its changed state, using the validation group just
		/// used as the group the change monitor to clear.
		/// When set to Default, the page uses its Globals configuration.
		/// </summary>
		[DefaultValue(TrueFalseDefault.Default)]
		[Category("Change Monitor")]
		[Description("Useful if the same page is used for multiple records. When there are no validation errors, that is "
				+ "the indication that the change monitor should clear its changed state, using the validation group just used "
				+ "as the group the change monitor to clear.\nWhen set to Default, "
		+ "the page uses this global setting: {0}.")]
		[OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 50 )]
		public virtual TrueFalseDefault ClearIfAllValid
		{
			get
			{
				return fClearIfAllValid;
			}
			set
			{
				fClearIfAllValid = value;
				fIsClearIfAllValidSet = false;
			}
		}

		/// <summary>
		/// Resolves ClearIfAllValid, with Default taken from
		/// Globals.DefaultChangeMonitorClearIfAllValid.
		/// </summary>
		public bool IsClearIfAllValid()
		{
			if ( !fIsClearIfAllValidSet )
			{
				switch (ClearIfAllValid)
				{
					case TrueFalseDefault.True:
						fIsClearIfAllValid = true;
						break;
					case TrueFalseDefault.False:
						fIsClearIfAllValid = false;
						break;
					default:
						fIsClearIfAllValid = Globals.DefaultChangeMonitorClearIfAllValid;
						break;
				}
				fIsClearIfAllValidSet = true;
			}
			return fIsClearIfAllValid;
		}


		/// <summary>
		/// The name of a client-side function that is called for each group name that is either set or cleared by the ChangeMonitor. 
		/// The function has a specific parameter list. See the product documentation.
		/// </summary>
		[Category("Change Monitor")]
		[DefaultValue("")]
		[Description("The name of a client-side function that is called for each group name that is either set or "
			+ "cleared by the ChangeMonitor. The function has a specific parameter list.\n"
			+ "See the product documentation.")]
		[OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 200 )]
		public virtual string OnChangeFunctionName
		{
			get
			{
				return fOnChangeFunctionName;
			}
			set
			{
				// Throws on a null value because Trim is called on it.
				fOnChangeFunctionName = value.Trim();
			}
		}

		/// <summary>
		/// Internal property that obtains the list of changed groups from the hidden field onthe page
		/// </summary>
		protected string CurrentState
		{
			get
			{
				// Read from the form only once per request; a missing field becomes an empty
				// string, so later code never sees null.
				if ( fCurrentState == null )
				{
					fCurrentState = fDESPage.OwnerPage.Request.Form[ cChgMonHiddenFieldID ];
					if ( fCurrentState == null ) fCurrentState = "";
				}
				return fCurrentState;
			}
		}

		#region Methods - Public

		#region Methods - Register Control

		/// <summary>
		/// Adds a control to the change monitor. The group names are defined by the control itself in the
		/// ChangeMonitorGroup property.
		/// </summary>
		/// <param name="pControlToRegister">A Server Control. If a control doesn't apply to the change monitor
		/// (like Labels), it is ignored.</param>
		public virtual void RegisterForChanges( Control pControlToRegister, string pChangeMonitorGroups )
		{
			// Passing an empty validation group list skips the merge with validation groups.
			RegisterForChanges( pControlToRegister, pChangeMonitorGroups, "" );
		}

		/// <summary>
		/// Used by controls that do not use their ChangeMonitorGroups property, but their validation
		/// groups.
		/// </summary>
		/// <param name="pControlToRegister"></param>
		/// <param name="pValidationGroups"></param>
		public virtual void RegisterForChanges( Control pControlToRegister, string pChangeMonitorGroups, string pValidationGroups )
		{
			// Does nothing when the feature is off, so nothing is registered or checked, including
			// a null control.
			if (ProductLicensing.InteractivePagesFound && IsEnabled())
			{
				if ( pControlToRegister == null )
				{
					throw new ArgumentException( "pControlToRegister parameter must be assigned." );
				}

				fDESPage.RequiresInteractivePages();

				// Overwriting here allows the controls to monitor the validation groups
				// every time its called by a validation group.
				if ( pChangeMonitorGroups != "*" && pValidationGroups.Length > 0 && IsUsingValidationGroups() )
				{
					// An empty control list or a validation group of "*" is replaced outright; for
					// example "Addr" plus "Login" becomes "Addr|Login", and "" plus "*" becomes
					// "*".
					if ( pChangeMonitorGroups.Length == 0  || pValidationGroups == "*" )
					{
						pChangeMonitorGroups = pValidationGroups;
					}
					else
					{
						// combine both
						pChangeMonitorGroups = pChangeMonitorGroups  + "|" + pValidationGroups;
					}
				}

				// The group string stays in its original case here; it is upper-cased when the
				// script is written.
				fRegisteredControls.Add( new ChangeMonitorDefinition( pControlToRegister, pChangeMonitorGroups ) );
			}
		}
		#endregion


		#region Methods - Installing and Running

		/// <summary>
		/// Gets all registered controls and writes out their definitions as JavaScript definitions and their
		/// observer.
		/// </summary>
		public virtual void AddScriptsToPage()
		{
			// No script and no hidden field are written unless the browser can run script; the
			// posted state is then not carried forward.
			if (ProductLicensing.InteractivePagesFound && fDESPage.JavaScriptEnabled && fDESPage.Browser.ReliableScripting && fDESPage.Browser.SupportsJavaScript1_2)
			{
				if ( IsEnabled() )
				{
					// Must be cleared before any new registered controls, so we handle new changes
					if ( IsClearIfAllValid() && fDESPage.HasValidated && fDESPage.IsValid )
					{
						string submitGroup = fDESPage.GetSubmitGroup();
						if ( submitGroup == "*" )
						{
							ClearChangedOnAllGroups();
						}
						else
						{
							ClearChanged( submitGroup );
						}
					}

					DefineGlobals();
					AddRegisteredControls();

					// During a callback the hidden field is not re-rendered, so the state goes to
					// the client through the callback script.
					if ( fDESPage.AJAXManager.InCallback )
					{
						// it lost its state
						ScriptBuilder tempScriptBuilderForRegister = new ScriptBuilder();
						tempScriptBuilderForRegister.RegisterValue(CurrentState);
						fDESPage.AJAXManager.AddScriptToCallback(fDESPage.OwnerPage,
							tempScriptBuilderForRegister, ScriptFunction.DES_CMonCallback,
							141);
					}
					else
					{
						fDESPage.OwnerPage.ClientScript.RegisterHiddenField(cChgMonHiddenFieldID, CurrentState);
					}
				}
				else if (fForceGlobals)
				{
					fDESPage.OwnerPage.ClientScript.RegisterHiddenField(cChgMonHiddenFieldID, CurrentState);	
				}
			}
		}

		/// <summary>
		/// Overwritten by derived classes to define some global script, because the AJAXManager overwrote our
		/// version.  Such scripts should be declared after the ScriptManager.
		/// </summary>
		public virtual void DefineGlobals()
		{
			// During a callback the globals are skipped unless fForceGlobals is set.
			if (! fDESPage.AJAXManager.InCallback || fForceGlobals)
			{
				ScriptBuilder dimVar = new ScriptBuilder();
				dimVar.StartElement("var gDES_CMon=", ";");
				dimVar.StartObject();
				// Flags go out as 1 when true, for example "UVG" is 1 when validation groups
				// supply group names.
				dimVar.RegisterTrueAsOne("UVG", IsUsingValidationGroups());
				dimVar.RegisterMethod("OnC", OnChangeFunctionName);
				dimVar.RegisterTrueAsOne("KB", IsMonitoringKeystrokes());
				dimVar.EndElement();
				dimVar.EndElement();
				fDESPage.ClientScripts.RegisterClientScriptBlock("DES_CMonGlobals", dimVar.GetScript(), true,
					19);
				fDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.ChangeMonitor);
			}
		}

		/// <summary>
		/// Writes out the JavaScript definitions of all registered controls
		/// </summary>
		public virtual void AddRegisteredControls()
		{
			// With no registered controls no list script is emitted at all.
			if ( fRegisteredControls.Count > 0 )
			{
				ScriptBuilder scriptControlsBuilder = new ScriptBuilder();
				scriptControlsBuilder.StartArray();
				string getChildScript;
				ThirdPartyControlClientSideDef tpDef;
				foreach( ChangeMonitorDefinition def in fRegisteredControls )
				{
					// Controls that are not visible are left out of the client list because they
					// render nothing.
					if ( def.fControl.Visible )
					{
						scriptControlsBuilder.StartObject();
						scriptControlsBuilder.RegisterValue("id", def.fControl.ClientID);
						// A "+" in the group is replaced by the naming container's UniqueID, so
						// repeated containers get separate groups; the result is upper-cased to
						// match the server-side comparisons.
						scriptControlsBuilder.RegisterStringWhenAssigned( "Grp", def.fGroup.Replace( "+", def.fControl.NamingContainer.UniqueID ).ToUpper()  );
						getChildScript = "";
						tpDef = Globals.Config.ThirdPartyControls.FindClientSide(def.fControl);
						if ( tpDef != null )
							tpDef.InstallInitScript( def.fControl, fDESPage );
						if ( tpDef != null && tpDef.GetChildHUMethodScript.Length > 0 )
						{
							// third party control providing its own method
							getChildScript = Globals.Page.RegisterThirdPartyFunction(def.fControl, tpDef.GetChildHUMethodScript, "GetChildHUMethod");
						}
						// Falls back to the library's own child methods when no third-party method
						// was found.
						if ( getChildScript.Length == 0 )
						{
							// see if its one of ours
							getChildScript = Globals.FindGetChildMethod( def.fControl );
						}
						if ( getChildScript.Length > 0 )
						{
							scriptControlsBuilder.RegisterMethod("GC", getChildScript);
							// This child method depends on the Conditions1 script file, so that
							// file is registered with it.
							if ( getChildScript == "DES_GCCheckRadioList" )
								fDESPage.ScriptFileManager.Register( ScriptFileManager.ScriptFiles.Conditions1 );
						}
						scriptControlsBuilder.EndElement();
					}
				}
				scriptControlsBuilder.EndElement();

				// Ordinary posts use a startup script; callbacks send the same array through the
				// AJAX manager, both under order 140.
				if ( ! fDESPage.AJAXManager.InCallback )
				{
					string newScript = "DES_CMonInitList(" + scriptControlsBuilder.GetScript() + ");\n";
					fDESPage.ClientScripts.RegisterStartupScript("DES_CMonInitList",
						newScript, true, 140);
				}
				else
				{
					fDESPage.AJAXManager.AddScriptToCallback(fDESPage.OwnerPage, 
						scriptControlsBuilder, 
						ScriptFunction.DES_CMonInitList, AJAXManager.cChangeMonitorOrder);
				}
			}
		}

		///<summary>
		/// Used by the designer to its real ChangeMonitor
		/// </summary>
		/// <param name="pDESPage"></param>
		internal void TransferPropertiesToRealChangeMonitor(DESPage pDESPage)
		{
			// Copies only Enabled, OnChangeFunctionName and UseValidationGroups; the other
			// settings stay on the target's values.
			ChangeMonitor newChangeMonitor = pDESPage.ChangeMonitor;
			newChangeMonitor.Enabled = Enabled;
			newChangeMonitor.OnChangeFunctionName = OnChangeFunctionName;
			newChangeMonitor.UseValidationGroups = UseValidationGroups;
		}
		#endregion

		#region Methods - feature control

		/// <summary>
		/// Sets this change monitor group name as changed.
		/// </summary>
		/// <param name="pGroupName"></param>
		public virtual void SetChanged(String pGroupName)
		{
			// An empty name is stored as "_EMPTY" so it can appear in the pipe list; all names are
			// upper-cased, making matches case-insensitive.
			if ( pGroupName == "" )
				pGroupName = "_EMPTY";
			else
				pGroupName = pGroupName.ToUpper();

			// The pattern matches only a whole entry between pipes or the string ends, so "AB" is
			// not found inside "XAB|C", and a name already present is not added twice.
			if (! Regex.IsMatch( CurrentState, "(^|\\|)" + Regex.Escape(pGroupName) + "($|\\|)" ) )
			{
				if (CurrentState == "")
					fCurrentState = pGroupName;
				else
					fCurrentState = fCurrentState + "|" + pGroupName;
			}
		}

		/// <summary>
		/// Sets all change monitor group names as changed. Any Change Monitor conditional using this change monitor will return true
		/// regardless of their change monitor groups. 
		/// </summary>
		public virtual void SetChangedOnAllGroups()
		{
			// "*" stands for every group; while a "*" entry is present, HasChanged returns true
			// for any names.
			fCurrentState = "*";
		}

		/// <summary>
		/// Clears the change state of this change monitor group name.
		/// </summary>
		public virtual void ClearChanged(String pGroupName)
		{
			if ( CurrentState.Length > 0 )
			{
				if ( pGroupName == "" )
					pGroupName = "_EMPTY";
				else
					pGroupName = pGroupName.ToUpper();

				if ( Regex.IsMatch( CurrentState, "(^|\\|)" + Regex.Escape(pGroupName) + "($|\\|)" ) )
				{
					// The matched entry and its pipes become one pipe and the ends are trimmed;
					// for example removing "B" from "A|B|C" gives "A||C"... actually "A|C", and
					// removing "A" from "A|B" gives "B".
					fCurrentState = Regex.Replace( CurrentState, "(^|\\|)" + Regex.Escape(pGroupName) + "($|\\|)", "|" ).Trim( '|' );
				}
			}
		}

		/// <summary>
		/// Clears the change state of all change monitor groups.
		/// </summary>
		public virtual void ClearChangedOnAllGroups()
		{
			fCurrentState = "";
		}

		/// <summary>
		/// Evaluates one or more change monitor group names to determine if any of them have changed.
		/// Returns true if any of the change monitor group names are in the change state.
		/// Note: To evaluate for changes the in Validation Group name regardless of whether you use that
		/// type of group name for your controls' change monitor group names, always add the "&" prefix to it.
		/// For example the group name "Login" should be "&Login".
		/// </summary>
		/// <param name="pGroupNames">A list of group names to check against. Separate each group name with a 
		/// pipe |.  The match is case-insensitive</param>
		public virtual bool HasChanged( string pGroupNames )
		{
			// With an empty state nothing has changed, even for a "*" query.
			if ( CurrentState.Length > 0 )
			{
				if ( pGroupNames == "*" || Regex.IsMatch( CurrentState, "(^|\\|)\\*($|\\|)" ) ) return true;

				// Each pipe-separated name is matched as a whole entry, upper-cased; an empty
				// query checks the "_EMPTY" group.
				if ( pGroupNames == "" ) pGroupNames = "_EMPTY";
				else pGroupNames = pGroupNames.ToUpper();

				foreach ( string group in pGroupNames.Split( '|' ) )
				{
					if ( Regex.IsMatch( CurrentState, "(^|\\|)" + Regex.Escape(group) + "($|\\|)" ) )
						return true;
				}
			}
			return false;
		}
		#endregion

		#endregion
	}
}
