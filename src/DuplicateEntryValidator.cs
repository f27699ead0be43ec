namespace GarlaNia.DES
{
	using System;
	using System.ComponentModel;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	/// <summary>
	/// A validator which sees if the value of one of the controls matches the
	/// value in another. For example - Email and ConfirmEmail. 
	/// 
	/// It can also check all the controls, so three or more controls must
	/// contain the same information.
	/// </summary>
	[Designer(typeof(GarlaNia.DES.DuplicateEntryValidatorDesigner))]
	[ToolboxData("<{0}:DuplicateEntryValidator runat=\"server\" ></{0}:DuplicateEntryValidator>")]
	public class DuplicateEntryValidator : BaseAnyValidator
	{
		#region Instance Variables
		protected LabeledControlsCollection fControlsToMatch;
		protected DuplicateMatchMode fMatchMode;
		/// <summary>
		/// Unassigned values are skipped by default. The defaults here must match the DefaultValue
		/// attributes on the properties, or designer serialization goes wrong.
		/// </summary>
		protected bool fIgnoreUnassigned = true;
		protected string fUnassignedText = "";
		protected int fUnassignedIndex = -1;
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public DuplicateEntryValidator () {}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pErrorMessage">error message to show</param>
		/// <param name="pGroup">group to associate for special validation</param>
		public DuplicateEntryValidator(string pErrorMessage, string pGroup) : base(pErrorMessage, pGroup) {}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pEnabler">condition to enable validation</param>
		/// <param name="pErrorFormatter">error message display class</param>
		/// <param name="pErrorMessage">error message to show</param>
		/// <param name="pSummaryErrorMessage">error message used by validation summary</param>
		/// <param name="pGroup">group to associate for special validation</param>
		public DuplicateEntryValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, 
			string pErrorMessage, string pSummaryErrorMessage, string pGroup) : 
			  base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pGroup) {}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pEnabler">condition to enable validation</param>
		/// <param name="pErrorFormatter">error message display class</param>
		/// <param name="pErrorMessage">error message to show</param>
		/// <param name="pSummaryErrorMessage">error message used by validation summary</param>
		/// <param name="pErrorMessageLookupID">Error message lookup id</param>
		/// <param name="pSummaryErrorMessageLookupID">Summary error message lookup id</param>
		/// <param name="pGroup">group to associate for special validation</param>
		public DuplicateEntryValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, 
			string pErrorMessage, string pSummaryErrorMessage, 
            string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
            string pGroup)
            : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
            pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup) { }
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pEnabler">condition to enable validation</param>
		/// <param name="pErrorFormatter">error message display class</param>
		/// <param name="pErrorMessage">error message to show</param>
		/// <param name="pSummaryErrorMessage">error message used by validation summary</param>
		/// <param name="pGroup">group to associate for special validation</param>
		/// <param name="pMatchMode">duplicate value must match exactly or ignore case</param>
		/// <param name="pIgnoreUnassigned">ignore UnassignedText and UnassignedIndex not being assigned</param>
		public DuplicateEntryValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, 
			string pErrorMessage, string pSummaryErrorMessage, string pGroup,
			DuplicateMatchMode pMatchMode, bool pIgnoreUnassigned) : 
			  base (pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pGroup) 
		{
			// Assigned through the virtual properties, so overrides in subclasses take effect
			// during construction.
			MatchMode = pMatchMode;
			IgnoreUnassigned = pIgnoreUnassigned;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Provide a list of TextBox controls to match against. 
		/// </summary>
		[PersistenceMode(System.Web.UI.PersistenceMode.InnerProperty),
			OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 100),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
			Description("A list of TextBoxes to from which to find duplicates."),
			Category("Condition"),
			TypeConverter(typeof(LabeledControlTypeConverter)),
			Editor(typeof(LabeledControlCollectionEditor), typeof(System.Drawing.Design.UITypeEditor)),
			MergableProperty(false)]
		public virtual LabeledControlsCollection ControlsToMatch
		{
			// The collection is created on first use with this validator as owner, so items added
			// through it always receive this owner.
			get {if (fControlsToMatch == null) fControlsToMatch=new LabeledControlsCollection(this);
			    return fControlsToMatch;}
		}

		/// <summary>
		/// Rules to match two values: exact or case insensitive text,
		/// or the SelectedIndex of lists.
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 110),
		DefaultValue(DuplicateMatchMode.Exact),
		Category("Condition"),
		Description("Rules to match two values. When using lists, if you want to match by their selected index, use SelectedIndex. All other cases should use either Exact or CaseInsensitive for textual comparisons.")]
		public virtual DuplicateMatchMode MatchMode
		{
			get { return fMatchMode;}
			set { fMatchMode = value;}
		}

        /// <summary>
        /// When true and the control is assigned a value defined in
        /// UnassignedValue or UnassignedIndex, 
        /// that control is not used to match other controls, plus
        /// matched against
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 150),
        Category("Condition"),
        Description("When true, values matching UnassignedText or UnassignedIndex are not evaluated. When false, the are."),
        DefaultValue(true)]
        public virtual bool IgnoreUnassigned
        {
            get { return fIgnoreUnassigned; }
            set { fIgnoreUnassigned = value; }
        }
        /// <summary>
        /// When IgnoreUnassigned is true, this is the value the
        /// control holds when it is considered to not be assigned.
        /// So it will not be used to match against other controls
        /// plus not match other controls.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 160),
        Category("Condition"),
        Description("When IgnoreUnassigned is true, values matching this will never be used to match others. It is considered blank and should be ignored."),
        DefaultValue("")]
        public virtual string UnassignedText
        {
            get { return fUnassignedText; }
            set { fUnassignedText = value; }
        }
        /// <summary>
        /// When IgnoreUnassigned is true, this is the value the
        /// dropdown holds when it is considered to not be assigned.
        /// So it will not be used to match against other controls, plus
        /// not match other controls.
        /// </summary>
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 170),
        Category("Condition"),
        Description("When IgnoreUnassigned is true, lists with this SelectedIndex value will never be used to match others. It is considered 'no selection' and should be ignored."),
        DefaultValue(-1)]
        public virtual int UnassignedIndex
        {
            get { return fUnassignedIndex; }
            set {
                // -1 is the lowest value allowed and the default, and matches a list with no
                // selection. Values of 0 or more name a real list entry that counts as unassigned.
                if (value < -1) throw new ArgumentException("Cannot assign value less than -1 to UnassignedIndex", "UnassignedIndex");
                fUnassignedIndex = value; 
            }
        }
		#endregion

		#region Validation Control Procedures
        protected override BaseValidatorAction CreateAction()
        {
            return new DuplicateEntryValidatorAction(this);
        }
        protected override bool CanSetValidationAction
        {
            // The validator builds its own DuplicateEntryValidatorAction and pushes its properties
            // into it in TransferProperties, so assigning a different action is refused.
            get{return false;}
        }

        protected override void TransferProperties()
        {
            base.TransferProperties();
            // The cast relies on CreateAction returning an action whose Condition is a
            // DuplicateEntryCondition. CanSetValidationAction returning false keeps callers from
            // swapping in another action.
            DuplicateEntryCondition lCondition = (DuplicateEntryCondition)fValidatorAction.Condition;

            // Clear runs before CopyFrom because CopyFrom appends. Without it, each transfer would
            // add another copy of every control to the condition's list.
            lCondition.ControlsToMatch.Clear();
            lCondition.ControlsToMatch.CopyFrom(this.ControlsToMatch);

            lCondition.MatchMode = this.MatchMode;

            lCondition.IgnoreUnassigned = this.IgnoreUnassigned;
            lCondition.UnassignedText = this.UnassignedText;
            lCondition.UnassignedIndex = this.UnassignedIndex;
        }

        public override void GetDataConnections(System.Collections.Generic.List<BaseDataConnection> pConnections, bool pSearchEverywhere)
        {
            base.GetDataConnections(pConnections, pSearchEverywhere);
            // Each item's connection is reported so that every matched control is listed as a data
            // source of this validator.
            foreach (LabeledControl i in ControlsToMatch)
            {
                pConnections.Add(i.ControlConnection);
            }
        }
		#endregion
	}
	#region LabeledControl classes
	/// <summary>
	/// Defines a control and its corresponding label, used by DuplicateEntryValidator.
	/// </summary>
	[DefaultProperty("ControlID")]
	public class LabeledControl : System.ICloneable, INamingObject
	{
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public LabeledControl()
		{
		}
		/// <summary>
		/// Constructor
		/// </summary>
		public LabeledControl(string pDataControlID)
		{
			ControlID = pDataControlID;
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pDataControlID">The data entry control</param>
		/// <param name="pLabelText">Set the Label's Text to this</param>
		public LabeledControl(string pDataControlID, string pLabelText)
		{
			ControlID = pDataControlID;
			Label.Text = pLabelText;
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pDataControlID">The data entry control</param>
		/// <param name="pLabelControlID">A LabelControl containing text that describes the data entry control.</param>
		/// <param name="pCase">Control how the letters are displayed.</param>
		public LabeledControl(string pDataControlID, string pLabelControlID, CaseConversion pCase)
		{
			ControlID = pDataControlID;
			Label.LabelControlID = pLabelControlID;
			Label.Case = pCase;
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pDataControl">The data entry control</param>
		public LabeledControl(System.Web.UI.Control pDataControl)
		{
			ControlInstance = pDataControl;
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pDataControl">The data entry control</param>
		/// <param name="pLabelText">Set the Label's Text to this</param>
		public LabeledControl(System.Web.UI.Control pDataControl, string pLabelText)
		{
			ControlInstance = pDataControl;
			Label.Text = pLabelText;
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pDataControl">The data entry control</param>
		/// <param name="pLabelControl">A LabelControl containing text that describes the data entry control.</param>
		/// <param name="pCase">Control how the letters are displayed.</param>
		public LabeledControl(System.Web.UI.Control pDataControl, System.Web.UI.Control pLabelControl, CaseConversion pCase)
		{
			ControlInstance = pDataControl;
			Label.LabelControl = pLabelControl;
			Label.Case = pCase;
		}
		#endregion

		#region Instance Variables
		protected System.Web.UI.Control fOwner;
		protected ValidationPropertyControlConnection fControlConnection;
		protected LabelText fLabel;
		protected INamingObject fParentNamingObject;
		internal int fPosInList;
		#endregion

		#region Properties
		/// <summary>
		/// Provides the validation control holding this object.
		/// </summary>
		[Browsable(false),
			DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public System.Web.UI.Control Owner
		{
			get {return fOwner;}
			set
			{
				fOwner = value;
				// Reading ControlConnection and Label here creates them if needed, so setting
				// Owner always leaves both objects present and sharing this owner.
				this.ControlConnection.Owner = value;
				this.Label.Owner = value;
			}
		}
		/// <summary>
		/// The ID of the data entry control
		/// </summary>
		[DefaultValue(""),
		Category("Condition"),
		Description("The ID to the data entry control. Alternatively, you can programmatically assign a control instance to ControlInstance."),
		Editor(typeof(GarlaNia.DES.LabeledControl_ControlIDTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public virtual string ControlID
		{
			get {return ControlConnection.ControlID;}
			set {ControlConnection.ControlID = value;}
		}
		/// <summary>
		/// The instance of the data entry control
		/// </summary>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Web.UI.Control ControlInstance
		{
			get {return ControlConnection.ControlInstance;} 
			set {ControlConnection.ControlInstance = value;}
		}
		/// <summary>
		/// Connection to the data entry control
		/// </summary>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual ValidationPropertyControlConnection ControlConnection
		{
			get 
			{
				if (fControlConnection == null) fControlConnection =
					new ValidationPropertyControlConnection(this.Owner, false, "ControlID", this);
				return fControlConnection;
			}
		}			
		/// <summary>
		/// The label for the message
		/// </summary>
		[Category("Error Messages"),
        Description("Provides text for the various {LABEL} token which can appear in the ErrorMessage and SummaryErrorMessage properties."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        TypeConverter(typeof(GarlaNia.DES.LabelTextTypeConverter)),
        NotifyParentProperty(true)]
		public virtual LabelText Label
		{
			// The label is created with the Owner held at first access, as with ControlConnection.
			get {if (fLabel == null) fLabel = new LabelText(this.Owner); 
				return fLabel;}
		}
		/// <summary>
		/// Returns the parent of this object
		/// </summary>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public INamingObject ParentNamingObject
		{
			get {return fParentNamingObject;}
			set {fParentNamingObject = value;}
		}
		/// <summary>
		/// Used by collection editor as the name of this object in the list
		/// </summary>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Name
		{
			get {
				// ControlID is read through ControlConnection. The placeholder text is what the
				// collection editor lists when no ID is set, so the list never shows a blank
				// entry.
				if (this.ControlID.Length == 0) return "ControlID is unassigned";
				return this.ControlID;}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Defines a control configuration in client-side script.
		/// </summary>
		/// <param name="pScriptBuilder">Will add the script for this control</param>
        /// <param name="pCondition">Supplies the MatchMode.</param>
        public virtual void DefineProperties(ScriptBuilder pScriptBuilder,
            GarlaNia.DES.DuplicateEntryCondition pCondition)
        {
            // ControlInstance must resolve to a control here, because its ClientID is read
            // directly with no null check.
            System.Web.UI.Control lControl = this.ControlInstance;
            pScriptBuilder.StartObject();
            pScriptBuilder.RegisterValue("ID", lControl.ClientID);
            pScriptBuilder.RegisterValue("Lbl", Label.GetText());

            ThirdPartyControlClientSideDef lThirdPartyDef = Globals.Config.ThirdPartyControls.FindClientSide(lControl);

            // In SelectedIndex mode only a selected-index script is registered for third-party
            // controls, and only a text script in the other modes. The client side falls back to
            // its built-in reading when neither is registered.
            if (pCondition.MatchMode == DuplicateMatchMode.SelectedIndex)
            {
                // A third-party definition with an empty script counts as none, and no method is
                // registered.
                if (lThirdPartyDef != null && lThirdPartyDef.GetSelectedIndexScript.Length > 0)
                    pScriptBuilder.RegisterMethod("GetSelIdx", Globals.Page.RegisterThirdPartyFunction(lControl,
                        lThirdPartyDef.GetSelectedIndexScript, "DuplicateEntryIndex"));
            }
            else
            {
                if (lThirdPartyDef != null && lThirdPartyDef.GetTextScript.Length > 0)
                    pScriptBuilder.RegisterMethod("GetText", Globals.Page.RegisterThirdPartyFunction(lControl,
                         lThirdPartyDef.GetTextScript, "DuplicateEntryText"));
            }
            // This closes the object opened by StartObject above. The two calls must stay paired.
            pScriptBuilder.EndElement();
        }
        /// <summary>
        /// Get the text value of the control
        /// </summary>
        public virtual string GetTextValue(BaseCondition pCondition)
        {
            // Text is read with the condition's Trim setting, so leading and trailing spaces count
            // or not according to the condition, not this object.
            return BaseCondition.GetControlTextValue(this.ControlInstance, pCondition.Trim);
        }
        /// <summary>
        /// Gets the SelectedIndex of DropDowns and ListBoxes.
        /// </summary>
        public virtual int GetSelectedIndex(BaseCondition pCondition)
        {
            // pCondition is not used when reading the selected index.
            return BaseCondition.GetControlSelectedIndexValue(this.ControlInstance);
        }
        /// <summary>
        /// Return a deep-copy of this object
        /// </summary>
        public virtual object Clone()
        {
            LabeledControl lResult = new LabeledControl();
            lResult.CopyFrom(this);
            return lResult;
        }
        /// <summary>
        /// Copies another Control from its settings. This and the pSource should not already have pLabel objects.
        /// </summary>
        /// <param name="pSource">Control configured with the settings to copy from. Cannot be null.</param>
        public void CopyFrom(LabeledControl pSource)
        {
            // Owner is set first because the Owner setter also pushes the owner into
            // ControlConnection and Label. Those two are created lazily with this.Owner, so
            // setting the owner later would leave them created with a null owner.
            this.Owner = pSource.Owner;
            this.ControlConnection.CopyFrom(pSource.ControlConnection);
            // This runs after ControlConnection.CopyFrom so the parent naming object is this
            // copy, not whatever the source connection held.
            this.ControlConnection.ParentNamingObject = this;
            this.Label.Apply(pSource.Label);
        }
        public virtual string GetName()
        {
            if (fParentNamingObject != null)
                return fParentNamingObject.GetName() + "[" + fPosInList.ToString() + "].";
            return "";
        }
		#endregion
	}
	/// <summary>
	/// Stores LabeledControl objects, support DuplicateEntryValidator.
	/// </summary>
	public class LabeledControlsCollection : System.Collections.ArrayList, System.ICloneable, INamingObject
	{
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public LabeledControlsCollection()
		{
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pOwner">This page or user control that this object belongs to. It is needed so it can identify controls without an ID.</param>
		public LabeledControlsCollection(System.Web.UI.Control pOwner)
		{
			this.Owner = pOwner;
		}
		#endregion

		#region Instance Variables
		protected System.Web.UI.Control fOwner;
		protected INamingObject fParentNamingObject;
		#endregion

		#region Properties
		/// <summary>
		/// Provides the validation control holding this collection.
		/// </summary>
		[Browsable(false),
			DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public System.Web.UI.Control Owner
		{
			get {return fOwner;}
			set {
				fOwner = value;
				// Existing items take the new owner, and items added later take it in Add. This
				// way every item always shares the collection's owner.
				foreach (LabeledControl lLabel in this)
					lLabel.Owner = value;
			}
		}
		/// <summary>
		/// Returns the parent of this object
		/// </summary>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public INamingObject ParentNamingObject
		{
			get {return fParentNamingObject;}
			set {fParentNamingObject = value;}
		}

		#endregion

		#region Methods
		public override int Add(object pLabeledControl)
		{
			// Only LabeledControl objects are accepted. Anything else, including null, throws an
			// ArgumentException.
			if (pLabeledControl is LabeledControl)
			{
				LabeledControl lValue = (LabeledControl)pLabeledControl;
				lValue.Owner = this.Owner;
				lValue.ParentNamingObject = this;
				// The position is stored after the item is added so GetName can build names like
				// "Parent[2]." for the editor and script. Removing or inserting items leaves the
				// stored positions of other items unchanged.
				lValue.fPosInList = base.Add(pLabeledControl);
				return lValue.fPosInList;
			}
			// The ArgumentList base would accept any object. This throw keeps the collection typed
			// so foreach casts elsewhere cannot fail.
			throw new ArgumentException("Attempting to add an object to LabeledControlsCollection that is not a GarlaNia.DES.LabeledControl object.");
		}
		/// <summary>
		/// Adds a LabeledControl by only the data control's ID
		/// </summary>
		public int Add(string pDataControlID)
		{
			return this.Add((object)new LabeledControl(pDataControlID));
		}
		/// <summary>
		/// Adds a LabeledControl by data control ID and a raw message for the label
		/// </summary>
		/// <param name="pDataControlID">The data entry control</param>
		/// <param name="pLabelText">Set the Label's Text to this</param>
		public int Add(string pDataControlID, string pLabelText)
		{
			return this.Add((object)new LabeledControl(pDataControlID, pLabelText));
		}
		/// <summary>
		/// Adds a LabeledControl by data control ID and a LabeledControl and case setting for the label
		/// </summary>
		/// <param name="pDataControlID">The data entry control</param>
		/// <param name="pLabelControlID">A LabelControl containing text that describes the data entry control.</param>
		/// <param name="pCase">Control how the letters are displayed.</param>
		public int Add(string pDataControlID, string pLabelControlID, CaseConversion pCase)
		{
			return this.Add((object)new LabeledControl(pDataControlID, pLabelControlID, pCase));
		}
		/// <summary>
		/// Adds a LabeledControl by data control instance
		/// </summary>
		/// <param name="pDataControl">The data entry control</param>
		public int Add(System.Web.UI.Control pDataControl)
		{
			return this.Add((object)new LabeledControl(pDataControl));
		}
		/// <summary>
		/// Adds a LabeledControl by data control instance with a raw message for the label
		/// </summary>
		/// <param name="pDataControl">The data entry control</param>
		/// <param name="pLabelText">Set the Label's Text to this</param>
		public int Add(System.Web.UI.Control pDataControl, string pLabelText)
		{
			return this.Add((object)new LabeledControl(pDataControl, pLabelText));
		}
		/// <summary>
		/// Adds a LabeledControl by data control instance and a LabeledControl and case setting for the label
		/// </summary>
		/// <param name="pDataControl">The data entry control</param>
		/// <param name="pLabelControl">A LabelControl containing text that describes the data entry control.</param>
		/// <param name="pCase">Control how the letters are displayed.</param>
		public int Add(System.Web.UI.Control pDataControl, System.Web.UI.Control pLabelControl, CaseConversion pCase)
		{
			return this.Add((object)new LabeledControl(pDataControl, pLabelControl, pCase));
		}
		/// <summary>
		/// Return a deep-copy of this object
		/// </summary>
		public override object Clone()
		{
			// Each clone passes through Add, so it gets the new collection as its parent and a
			// fresh position.
			LabeledControlsCollection lNewCol = new LabeledControlsCollection(Owner);
			foreach (LabeledControl lCtl in this) lNewCol.Add(lCtl.Clone());
			return lNewCol;
		}
		public virtual void CopyFrom(LabeledControlsCollection pCol)
		{
			// Each item is re-added to this collection, so its Owner, ParentNamingObject and
			// position are reset to this list. The items are not cloned, so the source collection
			// and this one share the same LabeledControl objects.
			foreach (object lLabledControlDef in pCol) this.Add(lLabledControlDef);
		}
		public virtual string GetName()
		{
			if (fParentNamingObject != null)
					return fParentNamingObject.GetName() + "ControlsToMatch";
			return "";
		}
		#endregion
	}
	#endregion
}
