/*
 * Supplies the operand items that a CalculationController's expression combines, along with the
 * action, condition and control-connection classes that turn that expression into client script.
 * Three item kinds are defined: one reuses another controller's whole expression, one maps a
 * list's selected index to constants, and one turns a check state into one of two numbers. Each
 * item computes its value on the server in CalculateBody and writes the same settings for the
 * client in DefinePropertiesBody. CollectClientIDs reports which controls it depends on. Each item
 * holds a lazily created connection whose Owner is re-pointed in SetOwner. CalculationAction
 * collects those client IDs when it is constructed, so the owner's Expression must already be
 * filled by then.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Design; // required for the EDITOR attribute of property editors.


#region Calculation Classes

namespace GarlaNia.DES
{
	/// <summary>
	/// Uses the full result of another CalculationController's Expression as a single operand of
	/// this expression.
	/// </summary>
	public class CalcControllerCalcItem : BaseCalcItem
	{
		public CalcControllerCalcItem ()
		{}
		public CalcControllerCalcItem (CalcOperator pOperator)
		  : base(pOperator)
		{}
		public CalcControllerCalcItem (CalcOperator pOperator, String pControlID)
		  : base(pOperator)
		{
			// Writes through to the connection, so the connection is created here if it does not
			// exist yet.
			ControlID = pControlID;
		}
		public CalcControllerCalcItem (CalcOperator pOperator, CalculationController pControlInstance)
		  : base(pOperator)
		{
			ControlInstance = pControlInstance;
		}


#region Public properties

		/// <summary>
		/// Read only in the catch block of CalculateBody, and sent to the client as InvZ so the
		/// client script can make the same choice.
		/// </summary>
		[Description("Determines if an invalid value is in the textbox. When true, it uses 0. When false, it stops the calculation.")]
		[NotifyParentProperty(true)]
		[System.ComponentModel.DefaultValue(true)]
		[Category("Behavior")]
		public virtual bool InvalidIsZero
		{
		    get 
		    {
		        return fInvalidIsZero;
		    }
		    set 
		    {
		        fInvalidIsZero = value;
		    }
		}
		protected bool fInvalidIsZero = true;


		[Category("Calculation")]
		[Description("The ID to a CalculationController. Alternatively, you can programmatically assign a control instance to ControlInstance.")]
		[Editor(typeof(CalcControlConnectionTypeEditor), typeof(UITypeEditor))]
		[System.ComponentModel.DefaultValue("")]
		[NotifyParentProperty(true)]
		public virtual string ControlID
		{
		    get 
		    {
		        return CalcControllerConnection.ControlID;
		    }
		    set 
		    {
		        CalcControllerConnection.ControlID = value;
		    }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual CalculationController ControlInstance
		{
		    get 
		    {
		        return (CalculationController) CalcControllerConnection.ControlInstance;
		    }
		    set 
		    {
		        CalcControllerConnection.ControlInstance = value;
		    }
		}

		/// <summary>
		/// Created on first access with whatever Owner holds at that moment. SetOwner later copies
		/// the real owner onto it, so a connection created early by a constructor still ends up
		/// bound to the right controller.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual CalcControllerControlConnection CalcControllerConnection
		{
			get 
			{
				if (fCalcControllerConnection == null)
					fCalcControllerConnection = new CalcControllerControlConnection(Owner, false, "ControlID", this);
				return fCalcControllerConnection;
			}
		}
		protected CalcControllerControlConnection fCalcControllerConnection;
		/// <summary>
		/// Builds a label for designers: the operator's ToString, then the ID. An empty ControlID
		/// gives "&lt;operator&gt; CalculationController: unknown".
		/// </summary>
		public override string Name 
		{
			get 
			{
				string lTemp;
				lTemp = Operator.ToString() + " CalculationController: ";
				if ( ControlID.Length > 0 )
					lTemp += ControlID;
				else
					lTemp += "unknown";
				return lTemp;
			}
		}

#endregion


		protected override string CalcFunctionName 
		{
			get 
			{
				// Client-side function name this item kind reports to the base class; the other
				// item kinds return their own names.
				return "DES_CalcCntl";
			}
		}

		internal override void SetOwner(CalculationController pOwner, INamingObject pParentNamingObject)
		{
			base.SetOwner (pOwner, pParentNamingObject);
			// Runs after the base call so the connection follows the same owner as the item.
			CalcControllerConnection.Owner = pOwner;
		}

		/// <summary>
		/// Forwards to the referenced controller's expression. The controls that feed that
		/// controller are added to this one's set as well, so they also trigger this calculation.
		/// </summary>
		protected internal override void CollectClientIDs (Hashtable pClientIDs)
		{
			CalculationController lControl = ControlInstance;
			lControl.Expression.CollectClientIDs (pClientIDs);
		}

		/// <summary>
		/// Any exception from the nested calculation becomes 0 when InvalidIsZero is true;
		/// otherwise the same exception propagates to the caller.
		/// </summary>
		public override double CalculateBody ()
		{
			CalculationController lControl = ControlInstance;
			try 
			{
				return lControl.Expression.Calculate();
			}
			catch (Exception e) 
			{
				if (InvalidIsZero) 
					return 0;
				else
					throw e;
			}
		}

		protected override void DefinePropertiesBody (CalculationAction pAction, ScriptBuilder pScriptBuilder)
		{
			// The client looks up the nested controller by this ClientID, so ControlInstance must
			// resolve by the time script is written.
			pScriptBuilder.RegisterValue ("CalcID", ControlInstance.ClientID);
			pScriptBuilder.RegisterValue ("InvZ", InvalidIsZero);
		}
		/// <summary>
		/// Returns the raw ID, or a fixed phrase when none is set. The operator is not included
		/// here, unlike Name.
		/// </summary>
		protected override string DescribeExpressionBody()
		{
			if (ControlID.Length > 0)
				return ControlID;
			
			return "unknown CalculationController";
		}
	}


	/// <summary>
	/// Represents the entire operation from operator to value for a 
	/// CalculationExpression. Descend from this class to define particular
	/// types of calculations.
	/// </summary>
	public class ListConstantsCalcItem : BaseCalcItem
	{
		public ListConstantsCalcItem ()
		{}
		public ListConstantsCalcItem (CalcOperator pOperator)
		  : base(pOperator)
		{}
		public ListConstantsCalcItem (CalcOperator pOperator, String pListControlID)
		  : base(pOperator)
		{
			ListControlID = pListControlID;
		}
		public ListConstantsCalcItem (CalcOperator pOperator, Control pListInstance)
		  : base(pOperator)
		{
			ListInstance = pListInstance;
		}


#region Public properties

		/// <summary>
		/// With the default false, a missing match returns ConstantWhenNoMatch (0 unless set)
		/// instead of throwing.
		/// </summary>
		[DefaultValue(false)]
		[NotifyParentProperty(true)]
		[Category("Calculation")]
		[Description("If the SelectedIndex is not found in the SelectedIndexes property and this is true, report an error. If this is false, use ConstantWhenNoMatch.")]
		public virtual bool ErrorWhenNoMatch
		{
		    get 
		    {
		        return fErrorWhenNoMatch;
		    }
		    set 
		    {
		        fErrorWhenNoMatch = value;
		    }
		}
		protected bool fErrorWhenNoMatch;

		[DefaultValue(0)]
		[Description("When there is no match in the ConstantsForSelectedIndexes collection, return this value except when ErrorWhenNoMatch is true.")]
		[Category("Calculation")]
		public virtual double ConstantWhenNoMatch
		{
		    get 
		    {
		        return fConstantWhenNoMatch;
		    }
		    set 
		    {
		        fConstantWhenNoMatch = value;
		    }
		}
		protected double fConstantWhenNoMatch;

		[Category("Calculation")]
		[DefaultValue("")]
		[Description("The ID to a ListBox or DropDownList. Alternatively, you can programmatically assign a control instance to ListInstance.")]
		[Editor(typeof(OneSelListControlConnectionTypeEditor), typeof(UITypeEditor))]
		[NotifyParentProperty(true)]
		public virtual string ListControlID
		{
		    get 
		    {
		        return ListConnection.ControlID;
		    }
		    set 
		    {
		        ListConnection.ControlID = value;
		    }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual Control ListInstance
		{
		    get 
		    {
		        return ListConnection.ControlInstance;
		    }
		    set 
		    {
		        ListConnection.ControlInstance = value;
		    }
		}

		/// <summary>
		/// Lazily created in the same way as the other items' connections. Its Owner is updated in
		/// SetOwner.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual OneSelListControlConnection ListConnection
		{
			get 
			{
				if (fListConnection == null)
					fListConnection = new OneSelListControlConnection(Owner, false, "ListControlID", this);
				return fListConnection;
			}
		}
		protected OneSelListControlConnection fListConnection;

		[Category("Calculation")]
		[Description("A list of ConstantForSelectedIndex objects to match the SelectedIndex of the List control. When there is a match, the matching ConstantForSelectedIndex object will supply a constant for the calculation or indicate an error.")]
		[TypeConverter(typeof(ConstantsForSelectedIndexesTypeConverter))]
		[Editor(typeof(ConstantsForSelectedIndexesCollectionEditor), typeof(UITypeEditor))]
		[MergableProperty(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public virtual ConstantsForSelectedIndexes ConstantsForSelectedIndexes
		{
		    get 
		    {
		        return fConstantsForSelectedIndexes;
		    }
		}
		/// <summary>
		/// Created with the item and exposed without a setter, so designers and code fill this one
		/// instance in place.
		/// </summary>
		protected ConstantsForSelectedIndexes fConstantsForSelectedIndexes = new ConstantsForSelectedIndexes();
		


		public override string Name 
		{
			get 
			{
				string lTemp;
				lTemp = Operator.ToString() + " List: ";
				if ( ListControlID.Length > 0 )
					lTemp += ListControlID;
				else
					lTemp += "unknown";
				return lTemp;
			}
		}

#endregion

		protected override string CalcFunctionName 
		{
			get 
			{
				return "DES_CalcListConst";
			}
		}

		internal override void SetOwner(CalculationController pOwner, INamingObject pParentNamingObject)
		{
			base.SetOwner (pOwner, pParentNamingObject);
			ListConnection.Owner = pOwner;
		}

		protected internal override void CollectClientIDs (Hashtable pClientIDs)
		{
			// Registers the list control itself, so a change of selection re-runs the calculation.
			CalcList.AddClientID (pClientIDs, ListInstance);
		}

		/// <summary>
		/// Reads SelectedIndex from a ListControl or HtmlSelect. Any other control leaves it at -1,
		/// which only entries with StartIndex -1 match. Entries are tested in collection order and
		/// the first match wins. Example: an entry with Start 2, End 4, Constant 10 and a selected
		/// index of 3 passes the second test (2 &lt; 3 and 4 &gt;= 3) and returns 10. An entry with
		/// End -1 matches only its StartIndex.
		/// </summary>
		public override double CalculateBody ()
		{
			if (ConstantsForSelectedIndexes.Count > 0) 
			{
				int lSelectedIndex = -1;
				if (ListInstance is ListControl)
					lSelectedIndex = ((ListControl) ListInstance).SelectedIndex;
				else if (ListInstance is System.Web.UI.HtmlControls.HtmlSelect)
					lSelectedIndex = ((System.Web.UI.HtmlControls.HtmlSelect) ListInstance).SelectedIndex;

				for (int i=0; i < ConstantsForSelectedIndexes.Count; i++) 
				{
					ConstantForSelectedIndex lCFSI = (ConstantForSelectedIndex) ConstantsForSelectedIndexes[i];
					int lStart = lCFSI.StartIndex,
						lEnd = lCFSI.EndIndex;

					if (lStart == lSelectedIndex || 
						lStart < lSelectedIndex && lEnd >= lSelectedIndex) 
					{
						if (lCFSI.Error)
							throw new DESCalculationException("ConstantForSelectedIndex.Error is true");
						return lCFSI.Constant;
					}
				}
			}
			// Reached when the collection is empty or no entry covered the selected index.
			if (ErrorWhenNoMatch)
				throw new DESCalculationException("ErrorWhenNoMatch is true");

			return ConstantWhenNoMatch;
		}

		protected override void DefinePropertiesBody (CalculationAction pAction, ScriptBuilder pScriptBuilder)
		{
			// ConstNM is left out when ErrorWhenNoMatch is set. The client is expected to treat
			// its absence as an error, mirroring the server logic.
			pScriptBuilder.RegisterValue ("LID", ListInstance.ClientID);
			if (! ErrorWhenNoMatch)
				pScriptBuilder.RegisterValue ("ConstNM", ConstantWhenNoMatch);
			if (ConstantsForSelectedIndexes.Count > 0) 
			{
				// Each entry is opened with StartObject and closed with EndElement, and the final
				// EndElement closes the CFSI array. These calls must stay paired.
				pScriptBuilder.StartArrayProperty ("CFSI");
				for (int i=0; i < ConstantsForSelectedIndexes.Count; i++) 
				{
					ConstantForSelectedIndex lCFSI = (ConstantForSelectedIndex) ConstantsForSelectedIndexes[i];
					pScriptBuilder.StartObject();
					pScriptBuilder.RegisterValue ("SI", lCFSI.StartIndex); 
					// Normalizes EI so the client always receives an end at least as large as the
					// start. Example: Start 5 with End -1 is sent as SI 5, EI 5, which matches the
					// server rule that accepts only index 5.
					if (lCFSI.StartIndex > lCFSI.EndIndex)
						pScriptBuilder.RegisterValue ("EI", lCFSI.StartIndex); 
					else
						pScriptBuilder.RegisterValue ("EI", lCFSI.EndIndex); 
					// Const is omitted for error entries, so its absence on the client marks that
					// entry as an error.
					if (! lCFSI.Error)
						pScriptBuilder.RegisterValue ("Const", lCFSI.Constant); 
					pScriptBuilder.EndElement();
				}
				pScriptBuilder.EndElement();
			}
		}
		protected override string DescribeExpressionBody()
		{
			if (ListControlID.Length > 0)
				return ListControlID;
			
			return "unknown List control";
		}
	}

	/// <summary>
	/// Holds ConstantForSelectedIndex entries only. Add rejects other types with an
	/// ArgumentException naming the offending type. A null item fails the type test and then throws
	/// on pItem.GetType().
	/// </summary>
	public class ConstantsForSelectedIndexes : ArrayList
	{
		public ConstantsForSelectedIndexes()
		{}

		public override int Add(Object pItem)
		{
			if (pItem is ConstantForSelectedIndex)
				return base.Add(pItem);
			else
				throw new ArgumentException ("Cannot add the class [" + pItem.GetType().FullName + "] to a ListConstantCalcItem.ConstantsForSelectedIndexes property.");
		}
	}

	/// <summary>
	/// One index or index range of a list, mapped to either a constant or an error. StartIndex and
	/// EndIndex both default to -1.
	/// </summary>
	public class ConstantForSelectedIndex
	{
		public ConstantForSelectedIndex()
		{}
		/// <summary>
		/// Single-index form: start and end are the same, so only that exact SelectedIndex matches.
		/// </summary>
		public ConstantForSelectedIndex(double pConstant, int pSelectedIndex)
		{
			Constant = pConstant;
			StartIndex = pSelectedIndex;
			EndIndex = pSelectedIndex;
		}
		public ConstantForSelectedIndex(double pConstant, int pStartIndex, int pEndIndex)
		{
			Constant = pConstant;
			StartIndex = pStartIndex;
			EndIndex = pEndIndex;
		}
		/// <summary>
		/// Error forms leave Constant at 0; the Error flag takes precedence during calculation
		/// anyway.
		/// </summary>
		public ConstantForSelectedIndex(bool pError, int pSelectedIndex)
		{
			Error = pError;
			StartIndex = pSelectedIndex;
			EndIndex = pSelectedIndex;
		}
		public ConstantForSelectedIndex(bool pError, int pStartIndex, int pEndIndex)
		{
			Error = pError;
			StartIndex = pStartIndex;
			EndIndex = pEndIndex;
		}

		#region Public Properties

		[DefaultValue(-1)]
		[Category("SelectedIndex Range")]
		[Description("The start index of a range or the only index to match the list's SelectedIndex.")]
		public virtual int StartIndex
		{
		    get 
		    {
		        return fStartIndex;
		    }
		    set 
		    {
		        fStartIndex = value;
		    }
		}
		protected int fStartIndex = -1;

		[Category("SelectedIndex Range")]
		[Description("The end index of a range. If there is no range, use either -1 or the same value as in StartIndex.")]
		[DefaultValue(-1)]
		public virtual int EndIndex
		{
		    get 
		    {
		        return fEndIndex;
		    }
		    set 
		    {
		        fEndIndex = value;
		    }
		}
		protected int fEndIndex = -1;

		[Description("When the list's selected index matches this object's range, use this value. The Error property overrides this value.")]
		[Category("Value")]
		[DefaultValue(0.0)]
		public virtual double Constant
		{
		    get 
		    {
		        return fConstant;
		    }
		    set 
		    {
		        fConstant = value;
		    }
		}
		protected double fConstant;

		[DefaultValue(false)]
		[Description("When true, report an error to the CalculationController instead of returning the value in Constant.")]
		[Category("Value")]
		public virtual bool Error
		{
		    get 
		    {
		        return fError;
		    }
		    set 
		    {
		        fError = value;
		    }
		}
		protected bool fError;
		#endregion

		/// <summary>
		/// Designer label. Example: Start 2, End 4, Constant 10 gives "StartIndex: 2 EndIndex: 4
		/// Constant: 10". Start 3, End -1 with Error gives "Index: 3 Report error".
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public String Name
		{
			get 
			{
				string lTemp = "";
				if (EndIndex == -1 || StartIndex == EndIndex)
					lTemp = "Index: " + StartIndex;
				else
					lTemp = "StartIndex: " + StartIndex + " EndIndex: " + EndIndex;
				if (Error)
					lTemp += " Report error";
				else
					lTemp += " Constant: " + Constant.ToString();
				return lTemp;

			}
		}
	}

	/// <summary>
	/// Limits list connections to ListBox, DropDownList and HtmlSelect, the types CalculateBody can
	/// read a SelectedIndex from.
	/// </summary>
	public class OneSelListControlConnection : TypeListControlConnection
	{
		public OneSelListControlConnection(Control pOwner, bool pAllowNoControl, String pPropertyName, INamingObject pParentNamingObject)
		  : base(pOwner, pAllowNoControl, pPropertyName, pParentNamingObject)
		{}

		protected override void InitControlTypes()
		{
			fControlTypes.Add (typeof(System.Web.UI.WebControls.ListBox));
			fControlTypes.Add (typeof(System.Web.UI.WebControls.DropDownList));
			fControlTypes.Add (typeof(System.Web.UI.HtmlControls.HtmlSelect));
		}

		/// <summary>
		/// Static, so the first result of the base method is cached and shared by every instance of
		/// this class.
		/// </summary>
		protected static TypeCollection fSavedControlTypes = null;
		public override TypeCollection GetInitialControlTypes()
		{
			if (fSavedControlTypes == null)
				fSavedControlTypes = base.GetInitialControlTypes();
			return fSavedControlTypes;
		}

	}


	/// <summary>
	/// Represents the entire operation from operator to value for a 
	/// CalculationExpression. Descend from this class to define particular
	/// types of calculations.
	/// </summary>
	public class CheckStateCalcItem : BaseCalcItem
	{
		/// <summary>
		/// Constructors without a pValueWhenUnchecked leave it at 0, and those without pIndex leave
		/// Index at 0. ValueWhenChecked defaults to 1.0.
		/// </summary>
		public CheckStateCalcItem ()
		{}
		public CheckStateCalcItem (CalcOperator pOperator)
		  : base(pOperator)
		{}
		public CheckStateCalcItem (CalcOperator pOperator, String pControlID, double pValueWhenChecked)
		  : base(pOperator)
		{
			CheckStateControlID = pControlID;
			ValueWhenChecked = pValueWhenChecked;
		}
		public CheckStateCalcItem (CalcOperator pOperator, CheckBox pControl, double pValueWhenChecked)
		  : base(pOperator)
		{
			CheckStateInstance = pControl;
			ValueWhenChecked = pValueWhenChecked;
		}
		public CheckStateCalcItem (CalcOperator pOperator, String pControlID, double pValueWhenChecked, double pValueWhenUnchecked)
		  : base(pOperator)
		{
			CheckStateControlID = pControlID;
			ValueWhenChecked = pValueWhenChecked;
			ValueWhenUnchecked = pValueWhenUnchecked;
		}
		public CheckStateCalcItem (CalcOperator pOperator, CheckBox pControl, double pValueWhenChecked, double pValueWhenUnchecked)
		  : base(pOperator)
		{
			CheckStateInstance = pControl;
			ValueWhenChecked = pValueWhenChecked;
			ValueWhenUnchecked = pValueWhenUnchecked;
		}

		public CheckStateCalcItem (CalcOperator pOperator, String pControlID, int pIndex, double pValueWhenChecked)
		  : base(pOperator)
		{
			CheckStateControlID = pControlID;
			Index = pIndex;
			ValueWhenChecked = pValueWhenChecked;
		}
		public CheckStateCalcItem (CalcOperator pOperator, CheckBox pControl, int pIndex, double pValueWhenChecked)
		  : base(pOperator)
		{
			CheckStateInstance = pControl;
			Index = pIndex;
			ValueWhenChecked = pValueWhenChecked;
		}
		public CheckStateCalcItem (CalcOperator pOperator, String pControlID, int pIndex, double pValueWhenChecked, double pValueWhenUnchecked)
		  : base(pOperator)
		{
			CheckStateControlID = pControlID;
			Index = pIndex;
			ValueWhenChecked = pValueWhenChecked;
			ValueWhenUnchecked = pValueWhenUnchecked;
		}
		public CheckStateCalcItem (CalcOperator pOperator, CheckBox pControl, int pIndex, double pValueWhenChecked, double pValueWhenUnchecked)
		  : base(pOperator)
		{
			CheckStateInstance = pControl;
			Index = pIndex;
			ValueWhenChecked = pValueWhenChecked;
			ValueWhenUnchecked = pValueWhenUnchecked;
		}



		#region Public properties

		[Category("Calculation")]
		[NotifyParentProperty(true)]
		[Description("The ID to a CheckBox or RadioButton. Alternatively, you can programmatically assign a control instance to CheckedInstance.")]
		[Editor(typeof(CheckStateWithListConnectionTypeEditor), typeof(UITypeEditor))]
		[DefaultValue("")]
		public virtual string CheckStateControlID
		{
		    get 
		    {
		        return CheckStateConnection.ControlID;
		    }
		    set 
		    {
		        CheckStateConnection.ControlID = value;
		    }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual Control CheckStateInstance
		{
		    get 
		    {
		        return CheckStateConnection.ControlInstance;
		    }
		    set 
		    {
		        CheckStateConnection.ControlInstance = value;
		    }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual CheckStateWithListControlConnection CheckStateConnection
		{
			get 
			{
				if (fCheckStateConnection == null)
					fCheckStateConnection = new CheckStateWithListControlConnection(Owner, false, "CheckStateControlID", this);
				return fCheckStateConnection;
			}
		}
		protected CheckStateWithListControlConnection fCheckStateConnection;

		/// <summary>
		/// Negative values are rejected here. The upper bound can only be checked against the live
		/// list, so that happens in CalculateBody.
		/// </summary>
		[Description("Used with RadioButtonList and CheckBoxList controls to identify the specific button within the list whose state is evaluated. Values start at 0 for the first button in the list.")]
		[NotifyParentProperty(true)]
		[DefaultValue(0)]
		[Category("Calculation")]
		public virtual int Index
		{
		    get 
		    {
		        return fIndex;
		    }
		    set 
		    {
		        if (value < 0)
		    		throw new ArgumentException("Index must be 0 or higher.");
		        fIndex = value;
		    }
		}
		protected int fIndex;

		[Description("Gets and sets a number (type of double) to use in the expression when the button is checked.")]
		[NotifyParentProperty(true)]
		[Category("Calculation")]
		[DefaultValue(1.0)]
		public virtual double ValueWhenChecked
		{
		    get 
		    {
		        return fValueWhenChecked;
		    }
		    set 
		    {
		        fValueWhenChecked = value;
		    }
		}
		protected double fValueWhenChecked = 1.0;

		[Description("Gets and sets a number (type of double) to use in the expression when the button is unchecked.")]
		[NotifyParentProperty(true)]
		[DefaultValue(0.0)]
		[Category("Calculation")]
		public virtual double ValueWhenUnchecked
		{
		    get 
		    {
		        return fValueWhenUnchecked;
		    }
		    set 
		    {
		        fValueWhenUnchecked = value;
		    }
		}
		protected double fValueWhenUnchecked;
#endregion

		/// <summary>
		/// Example: ID "Opt", Index 0, checked value 5 and unchecked value 0 gives "IF Opt[0] is
		/// checked &lt;operator&gt; 5". A non-zero unchecked value adds an ELSE clause. The index
		/// is shown even for a single CheckBox.
		/// </summary>
		public override string Name 
		{
			get 
			{
				string lTemp;
				lTemp = CheckStateControlID.Length > 0 ? CheckStateControlID : "[Unknown control]";
				lTemp += "[" + Index + "]";
				lTemp = "IF " + lTemp + " is checked " + Operator + " " + fValueWhenChecked;
				if (fValueWhenUnchecked != 0)
					lTemp += " ELSE " + Operator + " " + fValueWhenUnchecked;

				return lTemp;
			}
		}

		protected override string CalcFunctionName 
		{
			get 
			{
				return "DES_CalcChecked";
			}
		}

		internal override void SetOwner(CalculationController pOwner, INamingObject pParentNamingObject)
		{
			base.SetOwner (pOwner, pParentNamingObject);
			CheckStateConnection.Owner = pOwner;
		}

		protected internal override void CollectClientIDs (Hashtable pClientIDs)
		{
			CalcList.AddClientID (pClientIDs, CheckStateInstance);
		}

		/// <summary>
		/// A CheckBox, including a RadioButton, which derives from it, is read through Checked. The
		/// list types read Items[Index].Selected after a bounds check that throws when Index is
		/// past the end. Any other control counts as unchecked and yields ValueWhenUnchecked.
		/// </summary>
		public override double CalculateBody ()
		{
			bool lSelected = false;
			Control lControl = CheckStateInstance;
			if (lControl is CheckBox)
				lSelected = ((CheckBox) lControl).Checked;
			else if (lControl is RadioButtonList)
			{
				if (((RadioButtonList) lControl).Items.Count > Index)
					lSelected = ((RadioButtonList) lControl).Items[Index].Selected;
				else
					throw new ArgumentException ("Index exceeds the number of items in the RadioButtonList ID [" + lControl.UniqueID + "].");
			}
			else if (lControl is CheckBoxList)
			{
				if (((CheckBoxList) lControl).Items.Count > Index)
					lSelected = ((CheckBoxList) lControl).Items[Index].Selected;
				else
					throw new ArgumentException ("Index exceeds the number of items in the CheckBoxList ID [" + lControl.UniqueID + "].");
			}

			if (! lSelected)
				return ValueWhenUnchecked;
			else
				return ValueWhenChecked;
		}

		protected override void DefinePropertiesBody (CalculationAction pAction, ScriptBuilder pScriptBuilder)
		{
			// For list controls, targets the individual button by appending "_" and the index, the
			// element ID ASP.NET gives list items. Example: ClientID "Opts" with Index 2 gives
			// "Opts_2".
			if (CheckStateInstance is RadioButtonList ||
				CheckStateInstance is CheckBoxList)
				pScriptBuilder.RegisterValue("CID", CheckStateInstance.ClientID + "_" + Index.ToString());
			else
				pScriptBuilder.RegisterValue ("CID", CheckStateInstance.ClientID);
			// Both values are always sent, so the client can choose between them without calling
			// back to the server.
			pScriptBuilder.RegisterValue ("Val1", ValueWhenChecked);
			pScriptBuilder.RegisterValue ("Val2", ValueWhenUnchecked);
		}
		/// <summary>
		/// Same text as Name, but without the operator.
		/// </summary>
		protected override string DescribeExpressionBody()
		{
			string lTemp;
			lTemp = CheckStateControlID.Length > 0 ? CheckStateControlID : "[Unknown control]";
			lTemp += "[" + Index + "]";
			lTemp = "IF " + lTemp + " is checked " + fValueWhenChecked + "";
			if (fValueWhenUnchecked != 0)
				lTemp += " ELSE " + fValueWhenUnchecked + "";

			return lTemp;
		}
	}


	/// <summary>
	/// Accepts the control types CheckStateCalcItem.CalculateBody knows how to read. RadioButton
	/// passes through its CheckBox base.
	/// </summary>
	public class CheckStateWithListControlConnection : ControlConnection
	{
		public CheckStateWithListControlConnection(Control pOwner, bool pAllowNoControl, String pPropertyName, INamingObject pParentNamingObject)
		  : base(pOwner, pAllowNoControl, pPropertyName, pParentNamingObject)
		{}

		public override bool IsValidControl (Control pControl)
		{
			return (pControl is CheckBox ||
					pControl is CheckBoxList ||
					pControl is RadioButtonList);
		}
	}




	/// <summary>
	/// Main class that causes a calculation to update numeric textboxes.
	/// </summary>
	public class CalculationAction : BaseAction
	{
		/// <summary>
		/// The condition is fixed to a CalculationCondition. CreateExtraControls runs last and
		/// reads the owner's Expression, so the owner must be a CalculationController whose items
		/// are already in place.
		/// </summary>
		public CalculationAction(Control pOwner, BaseCondition pEnabler)
		  : base(pOwner)
		{
			fCondition = new CalculationCondition (pOwner);
			Enabler = pEnabler;
			CreateExtraControls();
		}

		public override string InitFunctionName 
		{
			get 
			{
				return "DES_CalcInit";
			}
		}
		protected override string ActionFunctionName
		{
			get 
			{
				return "DES_CalcAction";
			}
		}
		/// <summary>
		/// Callers cannot replace the condition set in the constructor.
		/// </summary>
		public override   bool CanSetCondition
		{
			get 
			{
				return false;
			}
		}

		/// <summary>
		/// Neither the server nor the client runs this action automatically; it runs only when
		/// triggered.
		/// </summary>
		public override bool AutoRunAction 
		{
			get 
			{
				return false;
			}
		}
		public override bool CSAutoRunAction 
		{
			get 
			{
				return false;
			}
		}

		protected override string ToDelFunctionName 
		{
			get 
			{
				return "DES_ToDelCalc";
			}
		}


		/// <summary>
		/// Performs no server-side step when the action fires.
		/// </summary>
		public override void DoActionBody  (bool pSuccess)
		{
		}


		public override string GetActionType()
		{
			return "CALC";
		}

		/// <summary>
		/// The calculation script is always registered. The textbox script is added only when other
		/// controls trigger this action, and the datatype textbox script only when the result is
		/// shown in a Label.
		/// </summary>
		public override void DefineJavaScript(DESPage pPage)
		{
			base.DefineJavaScript (pPage);
			pPage.ScriptFileManager.Register (ScriptFileManager.ScriptFiles.CalculationController);
			if (ExtraControlsToRunThisAction.Count > 0)
				pPage.ScriptFileManager.Register (ScriptFileManager.ScriptFiles.TextBoxes);

			Control lLabel = ((CalculationController) Owner).ShowValueInstance;
			if (lLabel != null && lLabel is Label)
				pPage.ScriptFileManager.Register (ScriptFileManager.ScriptFiles.DataTypeTextBoxes);
		}

		protected override void DefineProperties(ScriptBuilder pScriptBuilder)
		{
			// Set on every call, before the base class writes its properties.
			SupportClientSideLookupByID = true;
			base.DefineProperties (pScriptBuilder);
			CalculationController lOwner = (CalculationController) Owner;

			// The converter is optional. When present, its formatting function and reformatter
			// settings are written to both the builder and its fJavaScript.
			DESTypeConverter lCVTR = lOwner.GetDESTypeConverter();
			if (lCVTR != null)
			{
				pScriptBuilder.RegisterMethod ("ToStrFnc", lCVTR.CSConvertToFunction);
				lCVTR.AddReformatterProperties(Condition, pScriptBuilder);
				lCVTR.AddReformatterProperties(Condition, pScriptBuilder.fJavaScript);
			}
			pScriptBuilder.RegisterValue("CID2", lOwner.ClientID);
			pScriptBuilder.RegisterValue ("DP", lOwner.GetDecimalPlaces());
			pScriptBuilder.RegisterValue ("InvCss", StyleSheetManager.PrepCssClassForBrowser(lOwner.fInvalidValueCssClassPlus, (Control) null, (DESPage) null));
			pScriptBuilder.RegisterValue ("InvLbl", lOwner.InvalidValueLabel);
			// RoundMode is sent as its integer enum value.
			pScriptBuilder.RegisterValue ("RM", Convert.ToInt32(lOwner.RoundMode));

			Control lLabel = lOwner.ShowValueInstance;
			if (lLabel != null)
			{
				pScriptBuilder.RegisterValue ("SVID", lLabel.ClientID);
				// Type codes: 0 for Label or any unlisted control, 1 for IntegerTextBox or a
				// whole-number PercentTextBox, 2 for DecimalTextBox, 3 for CurrencyTextBox, 4 for
				// any other PercentTextBox. The first test that matches decides the code.
				int lType = 0;
				// 0 - does not care, 1-Integer, 2-Decimal, 3-Currency
				if (lLabel is Label)
					lType = 0;
				else if (lLabel is IntegerTextBox)
					lType = 1;
				else if (lLabel is DecimalTextBox)
					lType = 2;
				else if (lLabel is CurrencyTextBox)
					lType = 3;
				else if (lLabel is PercentTextBox)
				{
					if (((PercentTextBox) lLabel).WholeNumbersOnly)
						lType = 1;
					else
						lType = 4;
				}
				pScriptBuilder.RegisterValue ("SVT", lType);
				// Escaped so the client can use the token inside a regular expression. Example:
				// "$" becomes "\$". It is sent only for code 0 targets.
				if (lOwner.LabelToken.Length > 0 && lType == 0)
					pScriptBuilder.RegisterValue("Tkn", System.Text.RegularExpressions.Regex.Escape(lOwner.LabelToken));
			}
			pScriptBuilder.RegisterValue ("Val", lOwner.ValidateOnCalc);

			// Expressions for calculations
			lOwner.Expression.DefineProperties(this, pScriptBuilder, "Exp");
		}

		/// <summary>
		/// Keys the Hashtable by client ID so each dependent control appears once. Controls marked
		/// INoHTMLControl are skipped because they render nothing to attach to. Every
		/// DataTypeTextBoxAction on Globals.Page is then marked for client-side lookup by ID.
		/// </summary>
		protected virtual void CreateExtraControls ()
		{
			Hashtable lClientIDs = new Hashtable ();
			((CalculationController) Owner).Expression.CollectClientIDs (lClientIDs);
			foreach (Control lControl in lClientIDs.Values) 
			{
				if (! (lControl is INoHTMLControl))
					ExtraControlsToRunThisAction.Add (lControl);
			}
			// support client-side lookup of the datatype textbox actions, because
			// the calc action has to look them up in the _TextBoxed hashtable
			foreach (BaseAction lAction in Globals.Page.Actions)
				if (lAction is DataTypeTextBoxAction)
					lAction.SupportClientSideLookupByID = true;

			Control lLabel = ((CalculationController) Owner).ShowValueInstance;
		}
	}

	/// <summary>
	/// Fixed condition for CalculationAction. It copies the owner's type converter when one exists,
	/// so values are validated against that type.
	/// </summary>
	internal class CalculationCondition : FixedResultCondition
	{

		public CalculationCondition(Control pOwner)
		{
			fOwner = pOwner;
			DESTypeConverter lCVTR = ((CalculationController) pOwner).GetDESTypeConverter();
			if (lCVTR != null)
				this.DESTypeConverter = lCVTR; 	// we want the validation.
		}

		protected override void DefineProperties(ScriptBuilder pScriptBuilder)
		{
			base.DefineProperties(pScriptBuilder);
			// Registers the converter only when the constructor found one; otherwise it writes
			// just the base properties.
			if (DESTypeConverter != null)
				RegisterConverter(pScriptBuilder);
		}
		public override void DefineJavaScript(DESPage pPage)
		{
			base.DefineJavaScript (pPage);
			if (DESTypeConverter != null)
				this.DESTypeConverter.DefineJavaScript(pPage);
		}

	}



	/// <summary>
	/// Specific connection on a numeric TextBox control type used to run calculations.
	/// </summary>
	public class NumericTextBoxControlConnection : ControlConnection
	{
		public NumericTextBoxControlConnection(Control pOwner, bool pAllowNoControl, String pPropertyName, INamingObject pParentNamingObject)
		  : base(pOwner, pAllowNoControl, pPropertyName, pParentNamingObject)
		{}

		/// <summary>
		/// Accepts any control derived from BaseNumberTextBox.
		/// </summary>
		public override bool IsValidControl (Control pControl)
		{
			return pControl is BaseNumberTextBox;
		}
	}

	/// <summary>
	/// Specific connection as a CalculationController.
	/// </summary>
	public class CalcControllerControlConnection : ControlConnection
	{
		public CalcControllerControlConnection(Control pOwner, bool pAllowNoControl, String pPropertyName, INamingObject pParentNamingObject)
		  : base(pOwner, pAllowNoControl, pPropertyName, pParentNamingObject)
		{}

		/// <summary>
		/// Accepts only CalculationController instances, which is what CalcControllerCalcItem's
		/// cast of ControlInstance relies on.
		/// </summary>
		public override bool IsValidControl (Control pControl)
		{
			return pControl is CalculationController;
		}
	}


#endregion
}
