using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Drawing.Design;
using System.ComponentModel;

namespace GarlaNia.DES
{
  ////////////////////////////////////////////////////
  /// <summary>
  /// Base Condition class for conditions that evaluate a single field.
 /// You can use directly, but it has no effect as a validation condition
 ///   since it cannot evaluate.
  /// </summary>
  /// <remarks>
  /// <b>Version 2.1.2:</b> Added ControlToEvaluate property to support 
  ///     programmatic use of this object.
   /// </remarks>
  public abstract class BaseOneFieldCondition : BaseCondition
  {
    /// <summary>
    /// Connections to the ControlToEvaluate
     /// </summary>
    protected ControlConnection fControlToEvaluateConnection;

    /// <summary>
    /// Constructor
    /// </summary>
    public BaseOneFieldCondition() : base()
    { }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    public BaseOneFieldCondition(Control pOwner) : base(pOwner)
    { }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pControlIDToEvaluate">the ID of the control</param>
    public BaseOneFieldCondition(string pControlIDToEvaluate)
    {
      ControlIDToEvaluate = pControlIDToEvaluate;
    }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    /// <param name="pControlIDToEvaluate">the ID of the control</param>
    public BaseOneFieldCondition(Control pOwner, string pControlIDToEvaluate) :
      base(pOwner)
    {
      ControlIDToEvaluate = pControlIDToEvaluate;
    }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    /// <param name="pControlToEvaluate">the control</param>
    public BaseOneFieldCondition(Control pOwner, Control pControlToEvaluate) :
      base(pOwner)
    {
      ControlToEvaluate = pControlToEvaluate;
    }

    /// <summary>
    /// Name of the Control that holds the value to evaluate. Alternatively, you
    /// can programmatically assign the instance value to ControlToEvaluate.
    /// If it is not found in the current Page, then it is possibly a control
    /// inside a NamingContainer object, such as Repeater, DataGrid, or a DataPager. Then we search for the control in the not specific DataItemIndex row.
    /// </summary>
    /// <remarks>
    /// If AllowNoControl property is true, then this can be left blank and no control is used.
    /// </remarks>
    [Category("Condition")]
    [Description("The control whose value will be evaluated. Alternatively, you can programmatically assign a control instance to ControlToEvaluate.")]
    [RefreshProperties(RefreshProperties.All)]
    [DefaultValue("")]
    [Editor(typeof(ConditionControlIDTypeEditor), typeof(UITypeEditor))]
    public virtual string ControlIDToEvaluate
    {
      get { return this.ControlToEvaluateConnection.ControlID; }
      set { this.ControlToEvaluateConnection.ControlID = value; }
    }

    /// <summary>
    /// The control whose value is evaluated. Use the ControlIDToEvaluate property
    /// to instantiate this control. Not for use in your pages.
    /// </summary>
    [Browsable(false), 
       DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual Control ControlToEvaluate {
      get { return this.ControlToEvaluateConnection.ControlInstance; }
      set { this.ControlToEvaluateConnection.ControlInstance = value; }
    }
    /// <summary>
    /// ControlToEvaluate ControlConnection object that manages finding it.
    /// </summary>
    [Browsable(false), 
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ControlConnection ControlToEvaluateConnection
    {
      get
      {
        EnsureControlConnections();
        return fControlToEvaluateConnection;
      }
    }

    //////////////////////////////////////
    /// <summary>
    /// Returns the default function name for the init function. Used for
     /// initialization.
    /// </summary>
    public override string InitFunctionName
    {
      get { return "DES_InitOneFldCond"; }
    }

    /// <summary>
    /// Sets the owner control for the condition and its data connections
    /// </summary>
    /// <param name="pOwner">the owner</param>
    protected override void SetOwner(Control pOwner)
    {
      base.SetOwner(pOwner);
      // The connection is updated only if it already exists. A connection created later receives
      // the owner through EnsureControlConnections.
      if (fControlToEvaluateConnection != null)
        fControlToEvaluateConnection.Owner = pOwner;
    }

    /// <summary>
    /// Defines all the javascript properties.
     /// </summary>
    /// <param name="pScriptBuilder">used to create the script</param>
    protected override void DefineProperties(ScriptBuilder pScriptBuilder)
    {
      base.DefineProperties(pScriptBuilder);
      // Emits the control's client ID under the script name "IDToEval". The client-side init and
      // eval functions read the field through that name.
      RegisterControl(pScriptBuilder, ControlToEvaluate, "IDToEval", false);
    }

    /// <summary>
    /// Gets the various data connections, returning it.
    /// </summary>
    /// <param name="pConnections">a list that this method will add the connections to.</param>
    /// <param name="pSearchEverywhere">true to search anywhere it makes sense for a data connection. False to search just for the Validation for a subclass, but it doesn't make
    /// sense for a subclass to implement the idea.</param>
    public override void GetDataConnections(System.Collections.Generic.List<BaseDataConnection> pConnections,
      bool pSearchEverywhere)
    {
      base.GetDataConnections(pConnections, pSearchEverywhere);
      // This condition contributes exactly one connection, added after whatever the base adds.
      pConnections.Add((BaseDataConnection)this.ControlToEvaluateConnection);
    }

    /// <summary>
    /// Returns the control ID associated with the index.
    /// </summary>
    /// <param name="pIndex">index, starting at 0 for the first.</param>
    /// <returns>String</returns>
    public override string GetControlID(int pIndex)
    {
      // There is only one control slot. Any index other than 0 returns an empty string.
      if (pIndex == 0)
        return this.ControlIDToEvaluate;
      return "";
    }

    /// <summary>
    /// Returns the control associated with the index.
    /// </summary>
    /// <param name="pIndex">index, starting at 0 for the first.</param>
    /// <returns>Control</returns>
    public override Control GetControl(int pIndex)
    {
      // Any index other than 0 returns null, matching GetControlID.
      if (pIndex == 0)
        return this.ControlToEvaluate;
      return null;
    }

    /// <summary>
    /// Ensures the ControlConnection objects exist.
    /// </summary>
    protected override void EnsureControlConnections()
    {
      // The connection is created lazily, on first use. Every property that touches
      // ControlIDToEvaluate or ControlToEvaluate goes through ControlToEvaluateConnection, which
      // calls this first, so the field is never read as null there. The argument array must match
      // a constructor of the type returned by GetControlToEvaluateConnectionType, in this order:
      // owner, allow-no-control flag, property name, and this condition. The flag is the inverse
      // of ControlIsRequired, so a subclass that returns false makes AllowNoControl true.
      if (fControlToEvaluateConnection == null)
        fControlToEvaluateConnection = (ControlConnection)
          System.Activator.CreateInstance(
           this.GetControlToEvaluateConnectionType(),
            new object[] { this.Owner, !this.ControlIsRequired, "ControlIDToEvaluate", this });
    }
    /// <summary>
    /// Is the control required by the properties of this validator?
    /// Overridden when there sometimes
    /// is a control.
    /// </summary>
    protected virtual bool ControlIsRequired
    {
      get { return true; }
    }

    /// <summary>
    /// Converts all the control connections to the ThirdPartyControl connection.
    /// </summary>
    protected override void ConvertToThirdPartyControlConnection()
    {
     // If the connection is already the third-party kind, it is left alone so this can be called
     // repeatedly without rewrapping.
     if (fControlToEvaluateConnection != null && fControlToEvaluateConnection is ThirdPartyControlConnection)
        return;

      // With no connection yet, a fresh one is built with AllowNoControl false. Otherwise the
      // existing connection is passed in so its ID or instance carries over into the new object.
      if (fControlToEvaluateConnection == null)
        fControlToEvaluateConnection = new ThirdPartyControlConnection(Owner,
         false, "ControlIDToEvaluate", this, fDESTypeConverter);
      else
        fControlToEvaluateConnection = new ThirdPartyControlConnection(fControlToEvaluateConnection, fDESTypeConverter);
    }
    /// <summary>
    /// Returns the type to use for the connection object to manage the
    /// ControlToEvaluate.  Override when you must use another type.
    /// </summary>
    /// <returns>Type</returns>
    protected virtual Type GetControlToEvaluateConnectionType()
    {
      return typeof(ValidationPropertyControlConnection);
    }

    /// <summary>
    /// Converts the DataType property to a DESTypeConverter object,
    /// supporting DataType as well as DecimalDigits, if more than
    /// one DecimalDigits are allowed. Returns null if you don't implement
    /// IDataTypeProperty
    /// </summary>
    /// <returns>DESTypeConverter or null</returns>
    protected override DESTypeConverter GetDESTypeConverter()
    {
      // The converter is chosen in this order. First, a control that names its own data type
      // through IGetDataTypeName. Next, the named DataType, but only when that converter accepts
      // the control as a third-party control. Then the first configured third-party data type that
      // accepts the control. Last, the base lookup. Conditions without IDataTypeProperty get null.
      if (this is IDataTypeProperty)
      {
        // first look to see if the control itself can provide me a good data type
        if (HttpContext.Current != null)
        {
          // The control lookup runs only inside a request, because HttpContext.Current is null at
          // design time and outside requests.
          Control lControl = GetControl(0);
          if (lControl != null)
          {

            string lDataType = ((IDataTypeProperty)this).DataType;

            if (lControl != null && lControl is IGetDataTypeName)
            {
              DESTypeConverter lConverter =
                    ((IGetDataTypeName)lControl).GetDataType(lDataType);

              // Do not allow this hard coded type to return culture
              if (lControl is BaseDataTypeTextBox)
                ((DESTypeConverter)lConverter).OmitCultureProperties = true;

              return lConverter;
            }


            // An empty DataType skips the named lookup and goes straight to the configured
            // third-party list.
            if (lDataType.Length > 0)
            {
                // test the normal data type, which will find the custom data type if it is one
              DESTypeConverter lCondConverter = BaseCondition.GetDESTypeConverterByName(
                    lDataType, GetName() + "DataType");
              if (lCondConverter.SupportsThirdPartyControl && lCondConverter.TestThirdPartyControl(lControl))
                return lCondConverter;
            }



            foreach (DESTypeConverter lConverter in Globals.Config.ThirdPartyControlDataTypes)
            {
              if (lConverter.TestThirdPartyControl((Control)lControl))
                return lConverter;
            }
          }
        }

        return base.GetDESTypeConverter();
      }
      else
        return null;
    }

    /// <summary>
    /// Returns true if the current values are sufficient to run the
    /// evaluation. When false, then the validation will always pass.
    /// A false can also represent a programming error, where generically
    /// written code cannot be used for bad UI choices made by the developer.
    /// </summary>
    /// <returns>true to do calculations</returns>
    /// <remarks>
     /// We need ControlToEvaluate to not be null, if AllowNoControl is false.
    /// If it is true, then we need the DataType to be not NotSet so we
    /// can do comparisons with the empty string.
    /// </remarks>
    public override bool CanEvaluate()
    {
      // The base checks run first. A base failure returns false before the control is resolved.
      if(!base.CanEvaluate())
        return false;

      Control lControl = this.ControlToEvaluate;
      // With AllowNoControl set, a missing control still evaluates. The visibility test below
      // applies only when a control instance exists.
      bool lCanEval = this.ControlToEvaluateConnection.AllowNoControl ||
        lControl != null;
      if (lCanEval && lControl != null)
      {
        // also account for visibility
        // we need only check the cascading visibility of the owner control
        if (!lControl.Visible || !Owner.Visible)
          lCanEval = false;
      }
      return lCanEval;
    }
    ////////////////////////////////////////////////
    /// <summary>
     /// Returns a ConditionEventArgs object expressing the text in
    /// ControlToEvaluate's value. Called inside EvaluateCondition
    /// as an intermediate step in preparing for condition events.
    /// </summary>
     /// <returns>ConditionEventArgs derived object</returns>
      protected override ConditionEventArgs GetConditionEventArgs()
    {
      Control lControl = this.ControlToEvaluate;
      // A missing control is reported as empty text, not null. Subclasses never receive null text.
      string lText = (lControl != null ? GetControlTextValue(lControl, Trim) : "");
      return new ConditionOneFieldEventArgs(lText, lControl);

    }

    /// <summary>
    /// Returns the Control Text value from the ControlToEvaluate.
    /// Great way to ensure correct behavior on all controls.
     /// </summary>
    /// <returns></returns>
    public virtual string GetControlTextValue()
    {
      if (this.ControlToEvaluate == null)
        return "";
      string lText = BaseCondition.GetControlTextValue(
           this.ControlToEvaluate, this.Trim);
      // A null result from the static helper is normalized to an empty string, so callers can
      // always use Length.
      if (lText == null)
        return "";
      return lText;
    }

    /// <summary>
    /// Does extra validation for the DataType property
    /// </summary>
    public override void ValidateProperties()
    {
      // Handle base class properties first
      base.ValidateProperties();

      Control lControl = this.ControlToEvaluate;
      if (lControl != null)
      {
        DESTypeConverter lConverter = this.DESTypeConverter;
        // Only converters that support third-party controls are checked. A mismatch throws here,
        // when properties are validated, rather than failing later during evaluation.
        if (lConverter != null && lConverter.SupportsThirdPartyControl)
          if (!lConverter.TestThirdPartyControl(lControl))
            throw new DESException(
             "Cannot use the DataType [" + lConverter.Name + "] with the control class " + lControl.GetType().FullName +
              ". This control is assigned to the " +
              this.GetName() + "ControlIDToEvaluate property.");
      }
    }

    /// <summary>
    /// Returns a string that expresses the control to compare in a human readable
    /// format
    /// </summary>
    /// <returns>The ControlIDToEvaluate, it any. If you did not set ControlIDToEvaluate, it inspects
    /// the control instance and pulls out the UniqueID, if its there. Null if there's no control instance.</returns>
    public virtual string DescribeControlToEvaluate()
    {
      // Describes the control for messages. The assigned ID wins. A control given only as an
      // instance is shown by its UniqueID. The placeholder text appears when neither is set.
      if (ControlIDToEvaluate.Length > 0) return ControlIDToEvaluate;
      if (ControlToEvaluateConnection.fControlInstance != null)
        return "UniqueID=\"" + ControlToEvaluateConnection.fControlInstance.UniqueID + "\"";
      else
        return "[Unknown ControlIDToEvaluate]";
    }
    /// <summary>
    /// Checks the specific properties of this validator.
    /// </summary>
    /// <returns>string</returns>
    public override string GetDesignModeErrors()
    {
      // The ControlIDToEvaluate error is reported only when a control is required and no ID was
      // entered. A control assigned only as an instance still reports it, because only ControlID
      // is checked.
      if (!this.ControlToEvaluateConnection.AllowNoControl && ControlToEvaluateConnection.ControlID.Length == 0)
        return base.GetDesignModeErrors() + "ControlIDToEvaluate=\"\" ";
      else return base.GetDesignModeErrors();
    }
    /// <summary>
    /// Copies the contents of another Condition subobject.
    /// </summary>
    /// <param name="pSource">it becomes a copy of this object</param>
    public override void CopyFrom(BaseCondition pSource)
    {
      base.CopyFrom(pSource);
      // The source is cast to BaseOneFieldCondition, so pSource must be one. The connection is
      // copied into this object's own connection rather than shared.
      if (((BaseOneFieldCondition)pSource).ControlToEvaluateConnection != null)
        this.ControlToEvaluateConnection.CopyFrom(
          ((BaseOneFieldCondition)pSource).ControlToEvaluateConnection);
    }

    //////////////////////////////////

    /// <summary>
    /// Marks children controls with a script for AJAX Update
    /// handling.
    /// </summary>
    public override void SetChildrenInAJAXUpdate()
    {
      base.SetChildrenInAJAXUpdate();
      AJAXManager.MarkInAJAXUpdate(ControlToEvaluate);
    }

    /// <summary>
     /// Adds the control that we connect to for its values. Pass it a
    /// UniqueControls instance
    /// </summary>
    /// <param name="pControls"></param>
    public override void GetConnectedControls(UniqueControls pControls)
    {
      pControls.Add(ControlToEvaluate);
    }
  }



  //////  SUB CLASSES ////////////////////////



  /////////////////////////////////////////////////
  /// <summary>
   /// Base Condition class for Special Conditions
   /// </summary>
  public abstract class BaseSpecialCondition : BaseOneFieldCondition
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public BaseSpecialCondition() : base()
    {
    // Special conditions default to not evaluating on click or change. Each constructor repeats
    // this so the default holds no matter which overload is used. It matches the
    // DefaultValue(false) below.
    EvaluateOnClickOrChange = false;
    }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    public BaseSpecialCondition(Control pOwner) : base(pOwner)
    {
      EvaluateOnClickOrChange = false;
    }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pControlIDToEvaluate">the ID of the control</param>
    public BaseSpecialCondition(string pControlIDToEvaluate) :
      base(pControlIDToEvaluate)
    {
      EvaluateOnClickOrChange = false;
    }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    /// <param name="pControlIDToEvaluate">the ID of the control</param>
    public BaseSpecialCondition(Control pOwner, string pControlIDToEvaluate) :
      base(pOwner, pControlIDToEvaluate)
    {
      EvaluateOnClickOrChange = false;
    }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    /// <param name="pControlToEvaluate">the control</param>
    public BaseSpecialCondition(Control pOwner, Control pControlToEvaluate) :
      base(pOwner, pControlToEvaluate)
    {
      EvaluateOnClickOrChange = false;
    }
    ////////////////////////////////
    /// <summary>
     /// Returns the default function name for the init function. Used for
    /// initialization.
    /// </summary>
    public override string InitFunctionName
    {
      get { return "DES_InitOneFldCond"; }
    }


    /// <summary>
    /// Hidden inherited property.
    /// </summary>
    [Browsable(false)]
    public override bool NotCondition
    {
      get
      {
        return base.NotCondition;
      }
      set
      {
        base.NotCondition = value;
      }
    }

    /// <summary>
    /// Hidden property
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
    /// Overridden to change its default value.  When used with
    /// BaseValidator, we want to leave this off by default. Typically ignored
    /// in other scenarios.
    /// </summary>
    [DefaultValue(false)]
    public override bool EvaluateOnClickOrChange
    {
      get { return base.EvaluateOnClickOrChange; }
      set { base.EvaluateOnClickOrChange = value; }
    }
    /// <summary>
    /// The product license used by this condition.
     /// </summary>
    protected internal override int ProductLicense
    {
      // Special conditions report a product license of 0.
      get { return 0; }
    }
    /// <summary>
    /// Returns the type to use for the ControlConnection object just for ControlToEvaluate.
    /// </summary>
    /// <returns></returns>
    protected override Type GetControlToEvaluateConnectionType()
    {
      // Special conditions inspect the control's state, not its value, so they use the plain
      // connection type instead of the validation-property one.
      return typeof(ControlConnection);
    }

    /// <summary>
    /// Registers with ScriptFileManager.ScriptFile.Validation so that it loads the necessary client-side files.
    /// </summary>
    /// <param name="pPage"></param>
    public override void DefineJavaScript(DESPage pPage)
    {
      base.DefineJavaScript(pPage);
      // The special conditions' client eval functions are registered through the Validation2
      // script file.
      pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Validation2);
    }
  }

  ////////////////////////////////
  /// <summary>
  /// Condition class for Visible conditions.  The IsVisible property returns
  /// true if the visibility is not set to hidden or display:none.
  /// In C#.NET:
  ///            new VisibleCondition(TextBox1)
  ///        will send a true to the value1 parameter in the 
   ///        EvaluateExpression subroutine if TextBox1 is visible.
  /// </summary>
  [Description("Determines if the visibility of a control matches the IsVisible property.")]
  public class VisibleCondition : BaseSpecialCondition
  {
    /// <summary>
    /// VisibleCondition constructor
    /// </summary>
    public VisibleCondition() : base()
    { }
    /// <summary>
    /// VisibleCondition constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    public VisibleCondition(Control pOwner)
      : base(pOwner)
    { }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pControlIDToEvaluate">the ID of the control</param>
    public VisibleCondition(string pControlIDToEvaluate)
      : base(pControlIDToEvaluate)
    { }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    /// <param name="pControlIDToEvaluate">the ID of the control</param>
    public VisibleCondition(Control pOwner, string pControlIDToEvaluate) :
      base(pOwner, pControlIDToEvaluate)
    { }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    /// <param name="pControlToEvaluate">the control</param>
    public VisibleCondition(Control pOwner, Control pControlToEvaluate) :
      base(pOwner, pControlToEvaluate)
    { }
    /// <summary>
    /// VisibleCondition constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    /// <param name="pControlIDToEvaluate">Name of the Control to evaluate the input. Must be on the page.</param>
    /// <param name="pIsVisible">the Visible state of the control</param>
    public VisibleCondition(Control pOwner,
      string pControlIDToEvaluate, bool pIsVisible) :
      base(pOwner, pControlIDToEvaluate)
    {
      this.IsVisible = pIsVisible;
    }
    /// <summary>
    /// VisibleCondition constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    /// <param name="pControlToEvaluate">the control</param>
    /// <param name="pIsVisible">the Visible state of the control</param>
    public VisibleCondition(Control pOwner,
      Control pControlToEvaluate, bool pIsVisible) :
    base(pOwner, pControlToEvaluate)
    {
      this.IsVisible = pIsVisible;
    }


    // PROPERTIES

    /// <summary>
    /// Determines if the control is visible or not.  This property is
    /// what causes this condition to return True or False.
    /// </summary>
    /// <remarks>
    /// The true value is it is either not visible or its visibility
    /// setting completely matches this property.   While the State object
    /// is NotVisible, this property will return false.
    /// </remarks>
    [Category("Condition")]
    [DefaultValue(true)]
    [Description("The visibility state of the control. When the state matches this value, the condition is true.")]
    public virtual bool IsVisible
    {
      get { return fIsVisible; }
      set { fIsVisible = value; }
    }
    /// <summary>
    /// Stores value for IsVisible property
    /// </summary>
    protected bool fIsVisible = true;



    /////////////////////////////////
    /// <summary>
    /// Returns the javaScript function to be used to evaluation.
    /// </summary>
    protected override string EvalFunctionName
    {
      get
      {
        return "DES_EvalVisCond";
      }
    }

    /// <summary>
    /// Concrete evaluation in a subclass.
    /// </summary>
    /// <returns></returns>
    public override int EvaluateCondition()
    {
       bool lIsVisible = true;
      Control lControl = this.ControlToEvaluate;
      // Walks from the control up through its parents and stops at the Page. One hidden ancestor
      // is enough to make the control count as invisible. Once lIsVisible turns false, the loop
      // ends early.
      while (lIsVisible && lControl != null && lControl != lControl.Page)
      {
                // A style lookup that throws is ignored. lIsVisible keeps its previous value for
                // that level, and the walk continues with the parent.
                try
        {
        string lVisibility = Globals.GetStyleValue(lControl, "Visibility");
        string lDisplay = Globals.GetStyleValue(lControl, "Display");
        // The comparison ignores case, so "Hidden" and "NONE" also count as hidden. A missing
        // style counts as visible.
        lIsVisible = 
          (lVisibility == null || String.Compare(lVisibility, "hidden",true) != 0) &&
          (lDisplay == null || String.Compare(lDisplay, "none",true) != 0);
      }
        catch (Exception)
        { }
      lControl = lControl.Parent;
      } // end while
      // The result is true when the computed state equals IsVisible. For example, IsVisible=false
      // with a display:none parent returns true.
      if (lIsVisible != this.IsVisible)
        return BaseCondition.EVALUATE_FALSE;
      return BaseCondition.EVALUATE_TRUE;
    }
    /// <summary>
    /// Defines the javascript properties
    /// </summary>
    /// <param name="pScriptBuilder">object that creates the script</param>
    protected override void DefineProperties(ScriptBuilder pScriptBuilder)
    {
      base.DefineProperties (pScriptBuilder);
      // The script property names ("Vis", "IsEnab", "IsRO", "Css", "Val", "Name", "DT", "AT") must
      // match the names the client eval functions read.
      pScriptBuilder.RegisterValue("Vis", this.IsVisible);
      
    }
    /// <summary>
    /// Covered subclass that describes the state of visibility.
    /// </summary>
    /// <returns></returns>
    protected override string DescribeBody()
    {
      string lResults =
        this.DescribeControlToEvaluate () + " is " + (IsVisible ? "visible" : "invisible");
      return lResults;
    }
    /// <summary>
    /// Copies the contents of another object.
    /// </summary>
    /// <param name="pSource">object who will be made equal to this object</param>
    public override void CopyFrom(BaseCondition pSource)
    {
      base.CopyFrom(pSource);
      this.IsVisible = ((VisibleCondition)pSource).IsVisible;
    }
  }

  //////////////////////////
  /// <summary>
  /// Condition class that tests the Enabled property of a control.
  /// It returns true if the Enabled property matches the IsEnabled property.
  /// Example in VB.NET:
  ///                 
/// myValidator.Condition = new EnabledCondition (button1 true)
  /// will cause the Message to be displayed if button1 is not enabled.
   /// </summary>
  [Description("Determines if the enabled state of a control matches the IsEnabled property.")]
  public class EnabledCondition : BaseSpecialCondition
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public EnabledCondition() : base()
    { }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    public EnabledCondition(Control pOwner)
      : base(pOwner)
    { }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pControlIDToEvaluate">the ID of the control</param>
    public EnabledCondition(string pControlIDToEvaluate)
      : base(pControlIDToEvaluate)
    { }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    /// <param name="pControlIDToEvaluate">the ID of the control</param>
    public EnabledCondition(Control pOwner, string pControlIDToEvaluate) :
      base(pOwner, pControlIDToEvaluate)
    { }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    /// <param name="pControlToEvaluate">the control</param>
    public EnabledCondition(Control pOwner, Control pControlToEvaluate) :
      base(pOwner, pControlToEvaluate)
    { }
    /// <summary>
     /// Condition constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    /// <param name="pControlIDToEvaluate">Name of the Control to evaluate the input. Must be on the page.</param>
    /// <param name="pIsEnabled">the enable state of the control</param>
    public EnabledCondition(Control pOwner,
      string pControlIDToEvaluate, bool pIsEnabled) :
      base(pOwner, pControlIDToEvaluate)
    {
      this.IsEnabled = pIsEnabled;
    }
    /// <summary>
    /// Condition constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    /// <param name="pControlToEvaluate">the control</param>
    /// <param name="pIsEnabled">the enable state of the control</param>
    public EnabledCondition(Control pOwner,
      Control pControlToEvaluate, bool pIsEnabled) :
    base(pOwner, pControlToEvaluate)
    {
      this.IsEnabled = pIsEnabled;
    }


    // PROPERTIES

    /// <summary>
    /// Determines if the control is enabled or not.  This property is
    /// what causes this condition to return True or False.
    /// </summary>
    /// <remarks>
    /// For HTMLControls, it always returns true. The Disabled value is stored
    /// in its attributes.
    /// </remarks>
     [Category("Condition")]
    [DefaultValue(true)]
    [Description("The enabled state of the control. When the state matches this value, the condition is true.")]
    public virtual bool IsEnabled
     {
      get { return fIsEnabled; }
      set { fIsEnabled = value; }
    }
    /// <summary>
    /// Stores value for IsEnabled property
    /// </summary>
    protected bool fIsEnabled = true;



    //////////////////////////////////
    /// <summary>
    /// Returns the javaScript function to be used to evaluation.
    /// </summary>
    protected override string EvalFunctionName
    {
      get
      {
        return "DES_EvalEnabledCond";
      }
    }

    /// <summary>
    /// Concrete evaluation in a subclass.
    /// </summary>
    /// <returns></returns>
    /// <remarks>
    /// 12/10/05: Now supports HTMLControl objects.
    ///         Fixed checking for WebControl objects.
    /// </remarks>
    public override int EvaluateCondition()
    {
      Control lControl = this.ControlToEvaluate;
      // WebControl is checked before HtmlControl. Any other control type, including no control at
      // all, returns NOTSUPPORTED.
      if (lControl is WebControl)
      {
        if (((WebControl)lControl).Enabled != this.IsEnabled)
          return BaseCondition.EVALUATE_FALSE;
        return BaseCondition.EVALUATE_TRUE;
      }
      else if (lControl is HtmlControl)
      {
        // HtmlControl exposes Disabled, the inverse of enabled. Equality here therefore means a
        // mismatch. For example, Disabled=true with IsEnabled=true returns false.
        if (((HtmlControl)lControl).Disabled == this.IsEnabled)
          return BaseCondition.EVALUATE_FALSE;
        return BaseCondition.EVALUATE_TRUE;
      }

      return BaseCondition.EVALUATE_NOTSUPPORTED;

    }

    /// <summary>
    /// Defines the javascript properties
    /// </summary>
    /// <param name="pScriptBuilder">object that creates the script</param>
    protected override void DefineProperties(ScriptBuilder pScriptBuilder)
    {
      base.DefineProperties(pScriptBuilder);
      pScriptBuilder.RegisterValue("IsEnab", this.IsEnabled);
      
    }

    /// <summary>
    /// Covered subclass that describes the state of enabled.
    /// </summary>
    /// <returns></returns>
    protected override string DescribeBody()
    {
      string lResults =
        this.DescribeControlToEvaluate () + " is " + (IsEnabled ? "enabled" : "disabled");
      return lResults;
    }
    /// <summary>
    /// Copies the contents of another object.
    /// </summary>
    /// <param name="pSource">object who will be made equal to this object</param>
    public override void CopyFrom(BaseCondition pSource)
    {
      base.CopyFrom(pSource);
      this.IsEnabled = ((EnabledCondition)pSource).IsEnabled;
    }

  }
  ////////////////////////////////
  /// <summary>
  /// Condition class that tests the ReadOnly property of a TextBox
  /// It returns true if the ReadOnly property matches the IsReadOnly property.
  /// Example in VB.NET:
  ///                 
/// myValidator.Condition = new ReadOnlyCondition (TextBox1 true)
  /// will cause the Message to be displayed if TextBox1 is disabled.
  /// </summary>
  [Description("Determines if the readonly state of a TextBox matches the IsReadOnly property.")]
  public class ReadOnlyCondition : BaseSpecialCondition
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public ReadOnlyCondition() : base()
    { }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    public ReadOnlyCondition(Control pOwner)
      : base(pOwner)
    { }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pControlIDToEvaluate">the ID of the control</param>
    public ReadOnlyCondition(string pControlIDToEvaluate)
      : base(pControlIDToEvaluate)
    { }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    /// <param name="pControlIDToEvaluate">the ID of the control</param>
    public ReadOnlyCondition(Control pOwner, string pControlIDToEvaluate) :
      base(pOwner, pControlIDToEvaluate)
    { }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    /// <param name="pControlToEvaluate">the control</param>
    public ReadOnlyCondition(Control pOwner, Control pControlToEvaluate) :
      base(pOwner, pControlToEvaluate)
    { }
    /// <summary>
    /// Condition constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    /// <param name="pControlIDToEvaluate">Name of the Control to evaluate the input. Must be on the page.</param>
    /// <param name="pIsReadOnly">the ReadOnly state of the control</param>
    public ReadOnlyCondition(Control pOwner,
      string pControlIDToEvaluate, bool pIsReadOnly) :
      base(pOwner, pControlIDToEvaluate)
    {
      this.IsReadOnly = pIsReadOnly;
    }
    /// <summary>
    /// Condition constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    /// <param name="pControlToEvaluate">the control</param>
    /// <param name="pIsReadOnly">the ReadOnly state of the control</param>
    public ReadOnlyCondition(Control pOwner,
      Control pControlToEvaluate, bool pIsReadOnly) :
    base(pOwner, pControlToEvaluate)
    {
      this.IsReadOnly = pIsReadOnly;
    }


    // PROPERTIES

    /// <summary>
    /// Determines if the control is ReadOnly or not.  This property is
    /// what causes this condition to return True or False.
    /// </summary>
    [Description(
       "The ReadOnly state of the control. When the state matches this value, the condition is true.")]
    [DefaultValue(false)]
    [Category("Condition")]
    public virtual bool IsReadOnly
    {
      get { return fIsReadOnly; }
      set { fIsReadOnly = value; }
    }
    /// <summary>
    /// Stores value for IsReadOnly property
    /// </summary>
    protected bool fIsReadOnly = false;



    //////////////////////////////////
    /// <summary>
    /// Returns the javaScript function to be used to evaluation.
    /// </summary>
    protected override string EvalFunctionName
    {
      get
      {
        return "DES_EvalReadOnlyCond";
      }
    }

    /// <summary>
    /// ReadOnly evaluation only handles TextBox and HtmlInputText. This connection type is used so
    /// the ControlToEvaluate is looked up as a text box instead of through the validation-property
    /// connection the other one-field conditions use.
    /// </summary>
    protected override Type GetControlToEvaluateConnectionType()
    {
      return typeof(TextBoxOnlyControlConnection);
    }
    /// <summary>
    /// Concrete evaluation in a subclass.
    /// </summary>
    /// <returns></returns>
    public override int EvaluateCondition()
    {
      Control lControl = ControlToEvaluate;
      // TextBox uses its ReadOnly property. HtmlInputText has no such property, so its "ReadOnly"
      // attribute is read instead.
      if (lControl is System.Web.UI.WebControls.TextBox)
      {
        if (((System.Web.UI.WebControls.TextBox)lControl).ReadOnly != this.IsReadOnly)
          return BaseCondition.EVALUATE_FALSE;
        return BaseCondition.EVALUATE_TRUE;
      }
      else if (lControl is HtmlInputText)
      {
        string lAttrib = ((HtmlInputText)lControl).Attributes["ReadOnly"];
        // Only the attribute text "true" or "readonly", compared case-insensitively, counts as
        // read-only. A missing attribute, or any other text, counts as not read-only.
        bool lIsReadOnly = lAttrib != null && (String.Compare(lAttrib, "true", true) == 0 ||
          String.Compare(lAttrib, "readonly", true) == 0);
        if (lIsReadOnly != this.IsReadOnly)
          return BaseCondition.EVALUATE_FALSE;
        return BaseCondition.EVALUATE_TRUE;
      }

      return BaseCondition.EVALUATE_NOTSUPPORTED;
    }

    /// <summary>
    /// Defines the javascript properties
    /// </summary>
    /// <param name="pScriptBuilder">object that creates the script</param>
    protected override void DefineProperties(ScriptBuilder pScriptBuilder)
    {
      base.DefineProperties(pScriptBuilder);
      pScriptBuilder.RegisterValue("IsRO", IsReadOnly);
    }


    /// <summary>
    /// Covered subclass that describes the state of the read only property
    /// </summary>
    /// <returns>string</returns>
    protected override string DescribeBody()
    {
      string lResults =
        this.DescribeControlToEvaluate () + " is " + (IsReadOnly ? "ReadOnly" : "not ReadOnly");
      return lResults;
    }
    /// <summary>
    /// Copies the contents of another object.
    /// </summary>
    /// <param name="pSource">object who will be made equal to this object</param>
    public override void CopyFrom(BaseCondition pSource)
    {
      base.CopyFrom(pSource);
      this.IsReadOnly = ((ReadOnlyCondition)pSource).IsReadOnly;
    }

  }

  /////////////////////////////////////////////
  /// <summary>
  /// Condition class that tests the ClassName property of a control. If the
  /// ClassName attribute value on the control matches the ClassName property,
   /// then it returns true.
  /// In VB.NET:
  ///                 
  /// myValidator.Condition = new ClassNameCondition (button1, "ClassOne");
  /// </summary>
  [Description("Determines if the style sheet class name matches the ClassName property.")]
  public class ClassNameCondition : BaseSpecialCondition
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public ClassNameCondition() : base()
    { }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    public ClassNameCondition(Control pOwner)
      : base(pOwner)
    { }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pControlIDToEvaluate">the ID of the control</param>
    public ClassNameCondition(string pControlIDToEvaluate)
      : base(pControlIDToEvaluate)
    { }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    /// <param name="pControlIDToEvaluate">the ID of the control</param>
    public ClassNameCondition(Control pOwner, string pControlIDToEvaluate) :
      base(pOwner, pControlIDToEvaluate)
    { }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    /// <param name="pControlToEvaluate">the control</param>
    public ClassNameCondition(Control pOwner, Control pControlToEvaluate) :
      base(pOwner, pControlToEvaluate)
    { }
    /// <summary>
    /// Condition constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    /// <param name="pControlIDToEvaluate">Name of the Control to evaluate the input. Must be on the page.</param>
    /// <param name="pClassName">the class name of the control</param>
    public ClassNameCondition(Control pOwner,
      string pControlIDToEvaluate, string pClassName) :
      base(pOwner, pControlIDToEvaluate)
    {
      this.ClassName = pClassName;
    }
    /// <summary>
    /// Condition constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    /// <param name="pControlToEvaluate">the control</param>
    /// <param name="pClassName">the class name of the control</param>
    public ClassNameCondition(Control pOwner,
      Control pControlToEvaluate, string pClassName) :
    base(pOwner, pControlToEvaluate)
    {
      this.ClassName = pClassName;
    }

    // PROPERTIES


    /// <summary>
    /// Determines if the control has the Class Name specified.  This property is
    /// what causes this condition to return True or False.
    /// </summary>
   [Description(
      "The style sheet class name assigned to the control. When the class name matches this value, the condition is true.")]
    [Category("Condition")]
    [DefaultValue("")]
    public virtual string ClassName
    {
      get { return fClassName; }
      set { fClassName = value; }
    }
    /// <summary>
    /// Unhide a commonly used property.
    /// </summary>
    [Browsable(true)]
    public override bool NotCondition
    {
      get
      {
        return base.NotCondition;
      }
      set
      {
        base.NotCondition = value;
      }
    }

    /// <summary>
    /// Stores value for ClassName property
    /// </summary>
    protected string fClassName = "";


    //////////////////////////////////
    /// <summary>
    /// Returns the javaScript function to be used to evaluation.
    /// </summary>
    protected override string EvalFunctionName
    {
      get
      {
        return "DES_EvalClassNameCond";
      }
    }

    /// <summary>
    /// Concrete evaluation in a subclass.
    /// </summary>
    /// <returns></returns>
    public override int EvaluateCondition()
    {
      Control lControl = ControlToEvaluate;
      string lClass = "";

      // WebControl reads CssClass. HtmlControl reads the "Class" attribute. Other control types
      // are not supported.
      if (lControl is WebControl)
      {
        lClass = ((WebControl)lControl).CssClass;
      }
      else if (lControl is HtmlControl)
      {
        lClass = ((HtmlControl)lControl).Attributes["Class"];
      }
      else
        return BaseCondition.EVALUATE_NOTSUPPORTED;

      // The whole class string is compared, ignoring case. "ClassOne" matches "classone", but
      // "ClassOne Other" does not match "ClassOne".
      if (String.Compare(lClass, this.ClassName, true) != 0) // case insensitive
        return BaseCondition.EVALUATE_FALSE;
      return BaseCondition.EVALUATE_TRUE;
    }

    /// <summary>
    /// Defines the javascript properties
    /// </summary>
    /// <param name="pScriptBuilder">object that creates the script</param>
    protected override void DefineProperties(ScriptBuilder pScriptBuilder)
    {
      base.DefineProperties(pScriptBuilder);
      // The upper-cased class name matches the case-insensitive comparison done on the server.
      pScriptBuilder.RegisterValue("Css", this.ClassName.ToUpper());
    }

    /// <summary>
    /// Covered subclass that describes the state of class name.
    /// </summary>
    /// <returns></returns>
    protected override string DescribeBody()
    {
      string lResults =
        this.DescribeControlToEvaluate () + " equals '" + this.ClassName + "'";
      return lResults;
    }
    /// <summary>
    /// Copies the contents of another object.
    /// </summary>
    /// <param name="pSource">object who will be made equal to this object</param>
    public override void CopyFrom(BaseCondition pSource)
    {
      base.CopyFrom(pSource);
      this.ClassName = ((ClassNameCondition)pSource).ClassName;
    }


  }



  //////////////////////////////////////////
  /// <summary>
   /// Base Condition class for Attribute Conditions
  /// </summary>
  public abstract class BaseAttributeCondition : BaseSpecialCondition
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public BaseAttributeCondition()
      : base()
    { }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    public BaseAttributeCondition(Control pOwner)
      : base(pOwner)
    { }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pControlIDToEvaluate">the ID of the control</param>
    public BaseAttributeCondition(string pControlIDToEvaluate)
      : base(pControlIDToEvaluate)
    { }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    /// <param name="pControlIDToEvaluate">the ID of the control</param>
    public BaseAttributeCondition(Control pOwner, string pControlIDToEvaluate) :
      base(pOwner, pControlIDToEvaluate)
    { }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    /// <param name="pControlToEvaluate">the control</param>
    public BaseAttributeCondition(Control pOwner, Control pControlToEvaluate) :
      base(pOwner, pControlToEvaluate)
    { }
    /// <summary>
    /// TextBoxRequired constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    /// <param name="pControlIDToEvaluate">Name of the Control to evaluate the input. Must be on the page.</param>
    /// <param name="pAttributeName">the AttributeName property.</param>
    /// <param name="pAttributeType">the AttributetType property.</param>
    /// <param name="pDataType">the DataType property</param>
    public BaseAttributeCondition(Control pOwner,
      string pControlIDToEvaluate, string pAttributeName,
      AttributeType pAttributeType,
      AttributeDataType pDataType) :
      base(pOwner, pControlIDToEvaluate)
    {
      this.AttributeName = pAttributeName;
      this.AttributeType = pAttributeType;
      this.DataType = pDataType;
    }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    /// <param name="pControlToEvaluate">the control</param>
    /// <param name="pAttributeName">the AttributeName property.</param>
    /// <param name="pAttributeType">the AttributetType property.</param>
    /// <param name="pDataType">the DataType property</param>
    public BaseAttributeCondition(Control pOwner,
      Control pControlToEvaluate, string pAttributeName,
      AttributeType pAttributeType,
      AttributeDataType pDataType) :
    base(pOwner, pControlToEvaluate)
    {
      this.AttributeName = pAttributeName;
      this.AttributeType = pAttributeType;
      this.DataType = pDataType;
    }



    // PROPERTIES

    /// <summary>
    /// The name of the attribute to test. Case sensitive.
    /// </summary>
    [Category("Behavior")]
    [Description("The name of the attribute or style on the control. Case sensitive.")]
    [DefaultValue("")]
    [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
    public virtual string AttributeName
    {
      get { return fAttributeName; }
      // Surrounding spaces are removed on assignment. For example, " maxlength " is stored as
      // "maxlength".
      set { fAttributeName = value.Trim(); }
    }
    /// <summary>
    /// AttributeType identifies if the AttributeName is a true
    /// attribute or just a style.
    /// </summary>
    [Category("Behavior")]
    [Description("Specifies whether the Name is an attribute or style.")]
    [DefaultValue(AttributeType.Attribute)]
    public virtual AttributeType AttributeType
    {
      get { return fAttributeType; }
      set { fAttributeType = value; }
    }

    /// <summary>
    /// Inspects the attribute value as a specific data type. Specify
    /// which type it should evaluate as.  If the data can
    /// not be converted into its type, the results will return False no
    /// matter how this property is set.  Further, if its a String type,
    /// then it returns the value as is.
    /// </summary>
    /// <remarks>
    /// <b>Version 2.1.4:</b> Renamed from AttributeType to AttributeDataType
    /// </remarks>
    [Category("Behavior")]
    [Description("Specifies the data type for the attribute or style. You must select the correct data type defined in DOM or DHTML for the attribute or style or there will be client-side errors.")]
    [DefaultValue(AttributeDataType.String)]
    public virtual AttributeDataType DataType
    {
      get { return fDataType; }
      set
      { fDataType = value; }
    }
    /// <summary>
    /// Stores value for AttributeName. Currently, only one attribute is supported but we can
    /// easily grow this to support multiple attributes
    /// </summary>
    protected string fAttributeName = "";
    /// <summary>
    /// Stores value for AttributeName
    /// </summary>
    protected AttributeType fAttributeType = AttributeType.Attribute;
    /// <summary>
    /// Stores value for DataType
    /// </summary>
    protected AttributeDataType fDataType = AttributeDataType.String;


    //////////////////////////////////

    /// <summary>
    /// Returns the attribute value given the AttributeType.  Returns Null
    /// if no attribute to test was specified in the cControlToEvaluate
    /// property.
    /// </summary>
    public virtual object GetAttributeValue()
    {
      Object lValue;
      System.Web.UI.Control lControl = this.ControlToEvaluate;
      // Without a control or an attribute name, this returns null, which callers treat as no
      // value.
      if (lControl != null && AttributeName.Length > 0)
      {
        string lAttribValue = null;
        if (lControl is WebControl)
        {
          // The AttributeType decides whether the name is looked up in Attributes or in Style, for
          // both WebControl and HtmlControl. Other control types leave the value null.
          lAttribValue = (fAttributeType == AttributeType.Attribute ?
            ((WebControl)lControl).Attributes[AttributeName] :
            ((WebControl)lControl).Style[AttributeName]);
        }
        else if (lControl is HtmlControl)
        {
          lAttribValue = (fAttributeType == AttributeType.Attribute ?
            ((HtmlControl)lControl).Attributes[AttributeName] :
            ((HtmlControl)lControl).Style[AttributeName]);
        }
        if (lAttribValue != null)
        {
          // The raw text is converted by DataType. For String, "12" stays "12". For Integer, "12"
          // becomes 12, and "abc" fails and falls through to null. For Boolean, "True" becomes
          // true, and "yes" becomes null.
          switch (fDataType)
          {
            case AttributeDataType.String:
              {
                return lAttribValue;
              }
            case AttributeDataType.Integer:
              {
                try
                {
                  // A conversion failure is swallowed on purpose, so the method reports null
                  // instead of throwing.
                  lValue = Convert.ToInt32(lAttribValue);
                  return lValue;
                }
                catch (Exception)
                { }
                break;
              }
            case AttributeDataType.Boolean:
              {
                lAttribValue = lAttribValue.ToLower();
                if (lAttribValue == "true")
                  return true;
                else if (lAttribValue == "false")
                  return false;
                break;
              }
          } // end switch
        } // end if value isn't null.
      }
      return null;
    }

    /// <summary>
    /// Returns true if the current values are sufficient to run the
     /// evaluation. When false, then the validation will always pass.
    /// A false can also represent a programming error, where generically
    /// written code cannot be used for bad UI choices made by the developer.
    /// </summary>
    /// <returns>true to do calculations</returns>
    public override bool CanEvaluate()
    {
      // An empty AttributeName stops evaluation before the base checks run.
      return AttributeName.Length > 0 && base.CanEvaluate();
    }
    /// <summary>
     /// Defines the javascript properties
    /// </summary>
    /// <param name="pScriptBuilder">object that creates the script</param>
    protected override void DefineProperties(ScriptBuilder pScriptBuilder)
    {
      base.DefineProperties(pScriptBuilder);
      pScriptBuilder.RegisterValue("Name", this.AttributeName);
      // The data type goes out in lower case, for example "integer", and the attribute type as "A"
      // for an attribute or "S" for a style.
      pScriptBuilder.RegisterValue("DT", this.DataType.ToString().ToLower());
      pScriptBuilder.RegisterValue("AT", this.AttributeType == AttributeType.Attribute ? "A" : "S");
    }
    /// <summary>
    /// Copies the contents of another object.
    /// </summary>
    /// <param name="pSource">object who will be made equal to this object</param>
    public override void CopyFrom(BaseCondition pSource)
    {
      base.CopyFrom(pSource);
      this.AttributeName = ((BaseAttributeCondition)pSource).AttributeName;
      this.DataType = ((BaseAttributeCondition)pSource).DataType;
      this.AttributeType = ((BaseAttributeCondition)pSource).AttributeType;
    }
  }


  //////////////////////////////////////////
   /// <summary>
  /// Condition class that tests an Attribute or Style value of the control
  /// to see if it matches the Value Property.
  /// </summary>
   /// <remarks>
  /// <b>Version 2.1.4:</b> Added ability to inspect style values. Renamed
   /// Type to DataType. Added AttributeType property.
   /// </remarks>
  [Description("Compares an attribute or style on the control to the value in the Value property. Determine the attribute or style with the AttributeName, AttributeStyle, and DataType properties.")]
  public class CompareToValueAttributeCondition : BaseAttributeCondition
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public CompareToValueAttributeCondition()
      : base()
    { }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    public CompareToValueAttributeCondition(Control pOwner)
      : base(pOwner)
    { }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pControlIDToEvaluate">the ID of the control</param>
    public CompareToValueAttributeCondition(string pControlIDToEvaluate)
      : base(pControlIDToEvaluate)
    { }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    /// <param name="pControlIDToEvaluate">the ID of the control</param>
    public CompareToValueAttributeCondition(Control pOwner, string pControlIDToEvaluate) :
      base(pOwner, pControlIDToEvaluate)
    { }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    /// <param name="pControlToEvaluate">the control</param>
    public CompareToValueAttributeCondition(Control pOwner, Control pControlToEvaluate) :
      base(pOwner, pControlToEvaluate)
    { }
    /// <summary>
    /// TextBoxRequired constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    /// <param name="pControlIDToEvaluate">Name of the Control to evaluate the input. Must be on the page.</param>
    /// <param name="pAttributeName">the AttributeName property.</param>
    /// <param name="pAttributeType">the AttributeType property.</param>
    /// <param name="pDataType">the DataType property</param>
    /// <param name="pValue">the Value property.</param>
    /// <param name="pOperator">the Operator property.</param>
    public CompareToValueAttributeCondition(Control pOwner,
      string pControlIDToEvaluate, string pAttributeName,
      AttributeType pAttributeType,
      AttributeDataType pDataType,
      string pValue,
      ConditionOperator pOperator) :
      base(pOwner, pControlIDToEvaluate, pAttributeName, pAttributeType, pDataType)
    {
      this.Value = pValue;
      this.Operator = pOperator;
    }
    /// <summary>
    /// CompareToValueAttributeCondition constructor
    /// </summary>
    /// <param name="pOwner">the owner control</param>
    /// <param name="pControlToEvaluate">the control</param>
    /// <param name="pAttributeName">the AttributeName property.</param>
    /// <param name="pAttributeType">the AttributetType property.</param>
    /// <param name="pDataType">the DataType property</param>
    /// <param name="pValue">the Value property.</param>
    /// <param name="pOperator">the Operator property.</param>
    public CompareToValueAttributeCondition(Control pOwner,
      Control pControlToEvaluate, string pAttributeName,
      AttributeType pAttributeType,
      AttributeDataType pDataType,
      string pValue,
      ConditionOperator pOperator) :
    base(pOwner, pControlToEvaluate, pAttributeName, pAttributeType, pDataType)
    {
      this.Value = pValue;
      this.Operator = pOperator;
    }



    // PROPERTIES

    /// <summary>
    /// The value of the attribute or style
    /// </summary>
    [Category("Behavior"),
    DefaultValue(""),
    Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
    Description("The value that is in the attribute or style. This entry must be compatible with the data type specified in DataType.")]
    public virtual string Value
    {
      get { return fValue; }
      // Value is trimmed on assignment, so " 5 " is compared as "5".
      set { fValue = value.Trim(); }
    }
    /// <summary>
    /// Condition for the evaluation performed.
    /// </summary>
    [Category("Condition")]
    [DefaultValue(ConditionOperator.Equal)]
    [Description("Determines how the attribute or style is compared to Value.")]
    public virtual ConditionOperator Operator
    {
      get { return fOperator; }
      set { fOperator = value; }
    }
    /// <summary>
    /// Stores value for Value property
    /// </summary>
    protected string fValue = "";
    /// <summary>
    /// Stores value for Condition property
    /// </summary>
    protected ConditionOperator fOperator = ConditionOperator.Equal;


    /////////////////////////////////
    /// <summary>
    /// Returns the javaScript function to be used to evaluation. Override in
     /// subclasses.
    /// </summary>
    protected override string EvalFunctionName
    {
      get
      {
        return "DES_EvalCompToValAttrCond";
      }
    }

    /// <summary>
    /// Converts the Value property into its DataType equiv.
    /// </summary>
    /// <returns></returns>
    /// <remarks>
    /// <b>Version 2.1.3:</b> Case of "False" made this convert to "false" valid
    /// </remarks>
    public virtual object ConvertValue()
    {
      Object lValue;
      string lStrValue;
      // Unlike GetAttributeValue, a bad Value throws a FormatException here, because Value is
      // configuration and the attribute is runtime data.
      switch (fDataType)
      {
        case AttributeDataType.String:
          {
            return this.Value;
          }
        case AttributeDataType.Integer:
          {
            try
            {
              lValue = Convert.ToInt32(this.Value);
              return lValue;
            }
            catch (Exception)
            {
              throw new FormatException(
                "The Value field does not contain an integer in the CompareToValueAttributeCondition.");
            }
          }
        case AttributeDataType.Boolean:
          {
            // Lower-casing makes "False" and "FALSE" valid. Only the words true and false are
            // accepted.
            lStrValue = this.Value.ToLower();
            if (lStrValue == "true")
              return true;
            else if (lStrValue == "false")
              return false;

            throw new FormatException(
                "Value must be 'true' or 'false' in the CompareToValueAttributeCondition It is '" + Value + "' right now.");
          }
      } // end switch fType

      // Reached only for a DataType the switch does not list.
      return null;
    }

    /// <summary>
    /// Returns true if the current values are sufficient to run the
    /// evaluation. When false, then the validation will always pass.
    /// A false can also represent a programming error, where generically
    /// written code cannot be used for bad UI choices made by the developer.
    /// </summary>
    /// <returns>true to do calculations</returns>
    public override bool CanEvaluate()
    {
      if (base.CanEvaluate())
      {
        // ConvertValue is called here only to test Value. A Value that does not fit DataType makes
        // CanEvaluate false, so the condition is skipped instead of throwing during evaluation.
        try
        {
          ConvertValue();
          return true;
        }
        catch (Exception)
        { }
      }
      return false;
    }
    /// <summary>
    /// Given the Operator, it performs the actual evaluation and
    /// returns a true if the condition is met.
    /// </summary>
    public override int EvaluateCondition()
    {
      Object lValue;
      Object lAttribValue;
      // ConvertValue runs before the attribute is read. It is expected to succeed here because
      // CanEvaluate has already tried it.
      lValue = ConvertValue();
      lAttribValue = GetAttributeValue();
      // A missing or unconvertible attribute gives NOTSUPPORTED, not false. For example, Integer
      // with an attribute of "abc".
      if (lAttribValue == null)
        return BaseCondition.EVALUATE_NOTSUPPORTED;

      // The attribute value is the left operand and Value is the right. For example, attribute 10
      // with Operator GreaterThan and Value 5 returns true.
      if (!EvalWithOperator(fOperator, lAttribValue, lValue, null))
        return BaseCondition.EVALUATE_FALSE;

      return BaseCondition.EVALUATE_TRUE;
    }
    /// <summary>
    /// Defines the javascript properties
    /// </summary>
    /// <param name="pScriptBuilder">object that creates the script</param>
    protected override void DefineProperties(ScriptBuilder pScriptBuilder)
    {
      base.DefineProperties(pScriptBuilder);
      Object lValue = ConvertValue();
      // Each cast relies on ConvertValue returning the CLR type that matches DataType: string, int
      // or bool. The value is sent typed so the client compares it as that type.
      switch (fDataType)
      {
        case AttributeDataType.String:
          pScriptBuilder.RegisterValue("Val", (string)lValue);
          break;
        case AttributeDataType.Integer:
          pScriptBuilder.RegisterValue("Val", (int)lValue);
          break;
        case AttributeDataType.Boolean:
          pScriptBuilder.RegisterValue("Val", (bool)lValue);
          break;
      }
      // The operator is registered after the value, using the shared helper, so the client uses
      // the same operator as EvaluateCondition.
      RegisterOperator(pScriptBuilder, Operator);
    }


    /// <summary>
    /// Copies the contents of another object.
    /// </summary>
    /// <param name="pSource">object who will be made equal to this object</param>
    public override void CopyFrom(BaseCondition pSource)
    {
      base.CopyFrom(pSource);
      // Value and Operator are copied through their setters, so Value is trimmed again.
      this.Value = ((CompareToValueAttributeCondition)pSource).Value;
      this.Operator = ((CompareToValueAttributeCondition)pSource).Operator;
    }
  }
}
