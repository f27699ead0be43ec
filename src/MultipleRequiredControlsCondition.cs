using System.Web.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;




namespace GarlaNia.DES {
	/// <summary>
	/// Test multiple data entry controls for data.
	/// </summary>
	/// <remarks>
	/// <para>MultipleRequiredControlsCondition is a special version of RequiredControlsCondition that can adjust
	/// and test multiple controls.
	/// </para>
	/// 
	/// <para>Use Mode to decides if just one, all, or some selection of the controls must be filled in.
	/// </para>
	/// </remarks>
	[Description("Requires that two or more data entry controls have data. Set Mode to All, AllOrNone, OnlyOne, AtLeastOne, or Range.")]
	public class MultipleRequiredControlsCondition : BaseIntMinMaxCondition {
		#region Member Variables
		/// <summary>
		/// Created on first read of ControlsToEvaluate. CopyFrom replaces it with a clone of the
		/// source's collection.
		/// </summary>
		protected RequiredControlsToEvaluate fControlsToEvaluate;
		protected MultipleRequiredControlsMode fMode;


		#endregion
		#region Constructors

		public MultipleRequiredControlsCondition() {}
		public MultipleRequiredControlsCondition(Control pOwner) : base(pOwner) {}
		public MultipleRequiredControlsCondition(string pControlIDToEvaluate, string pSecondControlIDToEvaluate, MultipleRequiredControlsMode pMode) : base(pControlIDToEvaluate, pSecondControlIDToEvaluate) {Mode = pMode;}
		public MultipleRequiredControlsCondition(Control pOwner, string pControlIDToEvaluate, string pSecondControlIDToEvaluate, MultipleRequiredControlsMode pMode) : base(pOwner, pControlIDToEvaluate, pSecondControlIDToEvaluate) {Mode = pMode;}
		public MultipleRequiredControlsCondition(Control pOwner,  Control pControlToEvaluate, Control pSecondControlToEvaluate, MultipleRequiredControlsMode pMode) : base(pOwner,  pControlToEvaluate, pSecondControlToEvaluate) {Mode = pMode;}

		#endregion
		#region Properties

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 30)]
		public override string SecondControlIDToEvaluate { get { return base.SecondControlIDToEvaluate;} set {base.SecondControlIDToEvaluate = value;}}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[MergableProperty(false)]
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 50)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Category("Condition")]
		[Description("A list of the data entry controls to evaluate. Add RequiredTextControl and RequiredListControl objects to it.")]
		[Editor(typeof(RequiredControlsToEvaluateCollectionEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(RequiredControlsToEvaluateConverter))]
		[RefreshProperties(RefreshProperties.All)]
		public virtual RequiredControlsToEvaluate ControlsToEvaluate { get {
			// The collection takes whatever Owner is current when it is created. SetOwner pushes
			// any later owner into it.
			if (fControlsToEvaluate == null) {
				fControlsToEvaluate = new RequiredControlsToEvaluate(Owner);
			}
			return fControlsToEvaluate;
		}}
		[Category("Condition")]
		[DefaultValue(MultipleRequiredControlsMode.All)]
		[Description("Determines how many of the data entry controls must have data to avoid an error.")]
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 70)]
		public virtual MultipleRequiredControlsMode Mode {get {return fMode;} set {fMode = value;}}
		#endregion 

		#region Virtual/Abstract Members
		public override string InitFunctionName {	get {return "DES_InitMReqCond"; }}
		protected override string EvalFunctionName {	get {return "DES_EvalMReqCond"; }}
		// DES License Functions
		protected internal override int ProductLicense {get {return 2;}}
		protected override Type GetControlToEvaluateConnectionType() { return typeof(ValidationPropertyControlConnection); }
		protected override Type GetSecondControlToEvaluateConnectionType() { return typeof(ValidationPropertyControlConnection); }
		protected override bool ControlIsRequired {get { return false; }}
		protected override bool SecondControlIsRequired {get { return false; }}

		/// <summary>
		/// Counts the two single controls only when they are assigned, but counts every collection
		/// entry. Example: first control set, second unset, three entries gives 4.
		/// </summary>
		public virtual int CountControlsToEvaluate() {
			int lCount = 0;
			if (ControlToEvaluate != null) lCount++;
			if (SecondControlToEvaluate != null) lCount++;
			lCount += ControlsToEvaluate.Count;
			return lCount;
		}
			/// <summary>
		/// Checks that Maximum is not less than Minimum when Mode is Range.
		/// </summary>
		public override void ValidateProperties(){
			base.ValidateProperties();

			// A Maximum of 0 means there is no upper bound, so the check is skipped. Minimum 3
			// with Maximum 2 throws. Minimum 3 with Maximum 0 passes.
			if (Mode==MultipleRequiredControlsMode.Range &&  Maximum>0 && Maximum<Minimum)
				throw new DESException("Maximum < Minimum in " + GetName());
		}
		/// <summary>
		/// The base runs first, then the collection gets the same owner so each entry's connection
		/// resolves IDs against it.
		/// </summary>
		protected override void SetOwner(Control pControl) {
			base.SetOwner(pControl);
			ControlsToEvaluate.SetOwner(pControl);
		}

		/// <summary>
		/// Returns false if none of the controls has Visible as true. 
		/// It checks if all containers all the way to Page
		/// has their Visible assigned to true. It does not care about
		/// Enabled.
		/// </summary>
		/// <returns></returns>
		public override bool CanEvaluate() {
			// A false result from the base always wins. The visibility checks below only run when
			// the base allows evaluation.
			bool lResult = base.CanEvaluate ();
			if(! lResult) return false;

			// Returns on the first visible control found. It is false only when every control is
			// absent or hidden.
			if (ControlToEvaluate != null  && ControlToEvaluate.Visible)
				return true;
			if (SecondControlToEvaluate != null  && SecondControlToEvaluate.Visible)
				return true;
			foreach (BaseRequiredControls lControl in ControlsToEvaluate) {
				if (lControl.ControlToEvaluate != null && lControl.ControlToEvaluate.Visible)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Indicates if the user has satisifed the condition based on server side evaluation.
		/// </summary>
		/// <returns>-1: unable to evaluate, 1: satisified, 0 not satisfied. </returns>
		public override int EvaluateCondition() {
			// totalControls counts the controls taken into account. totalSelected counts those of
			// them that hold data.
			int totalControls = 0;
			int totalSelected = 0;
			// Test the single data entry controls
			if (ControlToEvaluate != null && ControlToEvaluate.Visible) {
				totalControls ++;
				// A single control counts as filled when its text, trimmed if Trim is set, is
				// non-empty. Hidden single controls are left out of both totals.
				if (BaseCondition.GetControlTextValue (ControlToEvaluate, Trim).Length > 0)
					totalSelected ++;
			}
			if (SecondControlToEvaluate != null  && SecondControlToEvaluate.Visible) {
				totalControls ++;
				if (BaseCondition.GetControlTextValue (SecondControlToEvaluate, Trim).Length > 0)
					totalSelected ++;
			}
			// Now run through each one in ControlsToEvaluate
			foreach (BaseRequiredControls lRequired in ControlsToEvaluate) {
				// Hidden collection entries are left out of both totals.
				if (lRequired.ControlToEvaluate != null && !lRequired.ControlToEvaluate.Visible)
					continue;
				totalControls++;
				if (lRequired is RequiredTextControl) {
					RequiredTextControl textControl = (RequiredTextControl) lRequired;
					string lUnassignedText = textControl.UnassignedValues;
					// convert CheckBox TRUE FALSE to 1 and 0
					if (textControl.ControlToEvaluate is CheckBox && lUnassignedText.Length > 0)
						lUnassignedText = "1";
					// The control's text is tested against the pipe-separated unassigned list.
					// With an empty list, any non-empty text counts as filled.
					if (IsAssignedText (BaseCondition.GetControlTextValue (textControl.ControlToEvaluate, Trim), lUnassignedText, textControl.UnassignedCaseInsensitive))
						totalSelected++;
				} else {
					// Any entry that is not a RequiredTextControl is cast to RequiredListControl.
					// Another subclass would throw InvalidCastException here.
					RequiredListControl lControl = (RequiredListControl) lRequired;
					// The list counts as filled when its selected index differs from
					// UnassignedIndex. With the default of -1, any selection counts.
					if (BaseCondition.GetControlSelectedIndexValue (lControl.ControlToEvaluate) != lControl.UnassignedIndex)
						totalSelected++;
				}
			}

			if (totalControls==0) // unable to evaluate because there are no controls. Shows up as a design-time error too.
				return -1;
			
			// Example with 4 controls and 2 filled: All gives 0, AllOrNone gives 0, AtLeastOne
			// gives 1, OnlyOne gives 0.
			switch (Mode) {
				case MultipleRequiredControlsMode.All:
					if ((totalControls != totalSelected))
						return 0;
					else
						return 1;
				case MultipleRequiredControlsMode.AllOrNone:
					// This passes when every control is filled or when none is.
					if (totalControls != totalSelected && totalSelected != 0)
						return 0;
					else
						return 1;
				case MultipleRequiredControlsMode.AtLeastOne:
					if (totalSelected > 0)
						return 1;
					else
						return 0;
				case MultipleRequiredControlsMode.OnlyOne:
					if (totalSelected == 1)
						return 1;
					else
						return 0;
				case MultipleRequiredControlsMode.Range:
					// A bound of 0 is ignored. With Minimum 2 and Maximum 3, 4 filled gives 0 and
					// 2 filled gives 1. With both at 0, the result is always 1.
					if (Maximum > 0 && Maximum < totalSelected)
						return 0;
					if (Minimum > 0 && totalSelected < Minimum)
						return 0;
					return 1;
			}
			// Reached only when Mode holds a value not handled above.
			return -1;
		}

		/// <summary>
		/// Indicates if the text assigned to pUnassignedText is within the pText. returns false if yes.
		/// </summary>
		/// <param name="pText">string</param>
		/// <param name="pUnassignedText">string</param>
		/// <param name="pUnassignedCaseInsensitive">bool</param>
		/// <returns>bool</returns>
		protected bool IsAssignedText(string pText, string pUnassignedText, bool pUnassignedCaseInsensitive) {
			// With no unassigned list, only empty text counts as unassigned.
			if (pUnassignedText.Length == 0  )
				return (pText.Length>0);

			// Both sides are upper-cased so that the comparison ignores case.
			if (pUnassignedCaseInsensitive) {
				pText = pText.ToUpper();
				pUnassignedText = pUnassignedText.ToUpper();
			}
			// "|N/A" splits into "" and "N/A", so both empty text and N/A count as unassigned.
			string[] lSplits = pUnassignedText.Split(new char[] {'|'});
			foreach (string lValue in lSplits) {
				if (lValue == pText ) { // for EMPTY STRING CASE
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Returns an error string if something is wrong. Is only called if Enabled=true and
		/// we're at design time. Don't do very much processing here as it will
		/// slow down the design-time experience.
		/// </summary>
		/// <returns>empty string if not errors.</returns>
		public override string GetDesignModeErrors() {
			// Fewer than two controls is reported, because this condition is meant for two or
			// more.
			int lCount = CountControlsToEvaluate ();
			if (lCount == 0)
				return "No Controls Assigned ";
			if (lCount == 1)
				return "1 Control Assigned ";
			return "";
		}

		/// <summary>
		/// Lists any DataConnection objects used by this class.
		/// </summary>
		public override void GetDataConnections(List<BaseDataConnection>pConnections, bool pSearchEverywhere) {
			base.GetDataConnections (pConnections, pSearchEverywhere);
			// Both single connections are always added, even when nothing is assigned to them.
			pConnections.Add(ControlToEvaluateConnection);
			pConnections.Add(SecondControlToEvaluateConnection);
			foreach (BaseRequiredControls lControl in ControlsToEvaluate) {
				pConnections.Add(lControl.ControlToEvaluateConnection);
			}
		}

		/// <summary>
		/// Indexes 0 and 1 address the two single controls, and index 2 onward addresses the
		/// collection. An index past the end returns an empty string.
		/// </summary>
		public override string GetControlID(int pIndex) {
			if (pIndex == 0)
				if (ControlIDToEvaluate.Length > 0) return ControlIDToEvaluate; else pIndex++;
			if (pIndex == 1)
				if (SecondControlIDToEvaluate.Length > 0) return SecondControlIDToEvaluate; else pIndex++;
			pIndex = pIndex - 2;
			if (pIndex < ControlsToEvaluate.Count)
				return ((BaseRequiredControls) ControlsToEvaluate[pIndex]).ControlIDToEvaluate;
			else
				return "";
		}
		/// <summary>
		/// Uses the same index layout as GetControlID. An index past the end returns null.
		/// </summary>
		public override Control GetControl(int pIndex) {
			if (pIndex == 0 && ControlToEvaluate != null) return ControlToEvaluate ;
			if (ControlToEvaluate == null) pIndex++;
			if (pIndex == 1 && SecondControlToEvaluate != null) return SecondControlToEvaluate;
			if (SecondControlToEvaluate == null) pIndex++;
			pIndex = pIndex - 2;
			if (pIndex < ControlsToEvaluate.Count)
				return ((BaseRequiredControls) ControlsToEvaluate[pIndex]).ControlToEvaluate;
			else
				return null;
		}
		#endregion

		#region Methods

		public override void DefineJavaScript(DESPage pPage) {
			base.DefineJavaScript (pPage);
			// Registers the script file for the client-side counterparts named by InitFunctionName
			// and EvalFunctionName.
			pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Validation3);
		}

		protected override void DefineProperties(ScriptBuilder pScriptBuilder) {
			base.DefineProperties(pScriptBuilder);
			// Mode is sent as its integer value, so the enum's numbers must match what the client
			// script expects.
			pScriptBuilder.RegisterValue("Md", (int) Mode);
			pScriptBuilder.StartArrayProperty("Ctls");
			foreach (BaseRequiredControls lObj in ControlsToEvaluate) {
				// Only entries whose control is visible are written to the client array.
				if (lObj.ControlToEvaluate.Visible) {
					pScriptBuilder.StartObject();
					RegisterControl(pScriptBuilder, lObj.ControlToEvaluate, "id", false);
					if (lObj is RequiredTextControl) {
						RequiredTextControl lText = (RequiredTextControl) lObj;
						string lTextVal = lText.UnassignedValues;
						// convert CheckBox TRUE FALSE to 1 and 0
						if (lText.ControlToEvaluate is CheckBox && lTextVal.Length > 0)
							lTextVal = "1";
						pScriptBuilder.RegisterStringWhenAssigned ("UV", lTextVal);
						// CS is written only when there is an unassigned list and matching must
						// respect case.
						if (lText.UnassignedValues.Length > 0  &&  ! lText.UnassignedCaseInsensitive)
							pScriptBuilder.RegisterValue ("CS", 1);
					}	else {
						RequiredListControl lList = (RequiredListControl) lObj;
						pScriptBuilder.RegisterValue ("UI", lList.UnassignedIndex);
					}
					pScriptBuilder.EndElement();
				}
			}
			// Closes the "Ctls" array. Each entry object is closed inside the loop.
			pScriptBuilder.EndElement();
		}
		protected override string DescribeBody() {
			string lResult;

			int count = CountControlsToEvaluate();
			lResult = count.ToString() + " controls attached. Requires ";
			switch (Mode) {
				case MultipleRequiredControlsMode.All:
					lResult += "all";
					break;
				case MultipleRequiredControlsMode.AllOrNone:
					lResult += "all or none";
					break;
				case MultipleRequiredControlsMode.AtLeastOne:
					lResult += "at least one";
					break;
				case MultipleRequiredControlsMode.OnlyOne:
					lResult += "only one";
					break;
				case MultipleRequiredControlsMode.Range:
					lResult += Minimum.ToString() + " to " + Maximum.ToString();
					break;
			}
			return lResult;
		}
		public override void CopyFrom(BaseCondition pSource) {
			base.CopyFrom (pSource);
			Mode = ((MultipleRequiredControlsCondition) pSource).Mode;
			// The collection is cloned so that the source and the copy never share entry objects.
			fControlsToEvaluate = (RequiredControlsToEvaluate) ((MultipleRequiredControlsCondition) pSource).ControlsToEvaluate.Clone();
		}
		#endregion
	}
}
