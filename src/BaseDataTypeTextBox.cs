using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Design;
using System;

namespace GarlaNia.DES
{
  /// <summary>
  /// Base class for BaseNumericTextBox and DateTextBox. It handles the common functionality.
  /// You do not use this class directly by having it on a page. It shows up as a designable base class only so you can see its properties.
  /// It also provides a base class for other custom classes you might want to create that share its properties. You can use its properties to make your own validation routines..
  /// </summary>
  public abstract class BaseDataTypeTextBox: BaseTextBox, IGetDataTypeName
  {
    /// <summary>
    /// Created on first use of DESTypeConverter and then cached; it is never reset here.
    /// </summary>
    protected DESTypeConverter fDESTypeConverter;
    protected bool fUseKeyboardFiltering= true;
    protected string fOnChangeFunctionName="";
    protected bool fOnChangeFunctionAlways;
    protected bool fDataTypeCheckReportsRangeErrors;
    protected ScriptBuilder fOutputInitFunction;

    /// <summary>
    /// Returns the DESTypeConverter for the data type of this control.
    /// </summary>
    public abstract DESTypeConverter GetDataType(string pDataTypeName);

    /// <summary>
    /// Default contructor
    /// </summary>
    public BaseDataTypeTextBox() : base () {}
    /// <summary>
    /// Constructor where you can supply the value of UseKeyboardFiltering
    /// </summary>
    public BaseDataTypeTextBox(bool pUseKeyboardFiltering) : base ()
    {
      UseKeyboardFiltering= pUseKeyboardFiltering;
    }

    /// <summary>
    /// Provides access to the DESTypeConverter used by this control that is fully qualified to the exact data type of this control.
    /// Use this after setup and when the data set has been loaded.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DESTypeConverter DESTypeConverter
    {
      get 
      {
        if (fDESTypeConverter == null)
        {
          // An empty name asks the subclass for the converter of its own data type.
          fDESTypeConverter= this.GetDataType("");
        }
        return fDESTypeConverter; 
      }
    }  

    /// <summary>
    /// When true, the client side filters out forbidden characters from being typed in.
    /// </summary>
    [Category("Editing")]
    [DefaultValue(true)]
    [Description("Determines if the client-side filters out characters that are not supported by the datatype.")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 300)]
    public virtual bool UseKeyboardFiltering
    {
      get {return fUseKeyboardFiltering;}
      set {fUseKeyboardFiltering= value;}
    }


    /// <summary>
    /// By supplying a JavaScript function here, it is called at the end of the smart onchange
    /// event function when the text has changed. Use this to extend the onchange event.
    /// </summary>
    [Category("Editing")]
    [DefaultValue("")]
    [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
    [Description("Extend the client side onchange event with a function. Supply the function name here. See the documentation for the function parameters.")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 400)]
    public virtual string OnChangeFunctionName
    {
      get {return fOnChangeFunctionName;}
      // Throws NullReferenceException when set to null; whitespace is trimmed so a blank entry
      // becomes empty.
      set{ fOnChangeFunctionName = value.Trim();}
    }

    /// <summary>
    /// When true, the OnChangeFunctionName routine is always called. When false, it is only called
    /// when the text has changed and is valid.
    /// </summary>
    [Category("Editing")]
    [DefaultValue(false)]
    [Description("When OnChangeFunctionName is setup, this determines if it is called when the textbox is blank or has an error. When false, it is called only when there is a valid value. When true, it is called in all cases.")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 410)]
    public virtual bool OnChangeFunctionAlways
    {
      get {return fOnChangeFunctionAlways;}
      set {fOnChangeFunctionAlways=value;}
    }

    /// <summary>
    /// When true, an out of range result to MinValue/MaxValue is recorded as a data type problem instead
    /// of a RangeValidator. Use this when you refuse to have a range validator on this control.
    /// </summary>
    [Category("Behavior")]
    [DefaultValue(false)]
    [Description("When MinValue and MaxValue are setup, a RangeValidator should be used on this control. If you consider an out of range error to be just a data type check error, set this to true and omit the RangeValidator.")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 35)]
    public virtual bool DataTypeCheckReportsRangeErrors
    {
      get {return fDataTypeCheckReportsRangeErrors;}
      set {fDataTypeCheckReportsRangeErrors= value;}
    }

    /// <summary>
    /// Indicates if the data in the textbox is convertable to the data type
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual bool IsValid
    {
      // Empty text also counts as not valid, because GetValue returns null for it; callers that
      // need to tell the two apart should check IsEmpty first.
      get { return (GetValue() != null); }
    }


    /// <summary>
    /// Indicates if no characters are entered into the textbox.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsEmpty
    {
      // Text made only of whitespace counts as empty, matching the trim done in GetValue.
      get { return this.Text.Trim().Length == 0; }
    }

    /// <summary>
    /// Sets the textbox to empty.
    /// </summary>
    public virtual void SetEmpty() {
      base.Text = "";
    }

    /// <summary>
    /// Obsolete: No longer needed.
    /// </summary>
    [Obsolete("No longer needed. The TextBox will set this up automatically.")]
    [DefaultValue(false)]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]    
    public virtual bool SupportClientSideLookupByID
    {
      get {return false;}
      set {}
    }
  
    /// <summary>
    /// Hide this property from the designer. Value is always TextMode.SingleLine.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]    
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override TextBoxMode TextMode
    {
      get
      {
        // There is no setter, so the mode can never be changed from single line.
        return TextBoxMode.SingleLine;
      }
    }
    /// <summary>
    /// Hide this property from the designer.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]    
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override int Rows
    {
      get
      {
        return base.Rows;
      }
    }

    /// <summary>
    /// Hide this property from the designer. Value is always true.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]    
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override bool Wrap
    {
      get
      {
        return base.Wrap;
      }
      set
      {
        // Whatever is assigned, true is stored.
        base.Wrap= true;
      }
    }  

    //--------------------------------------------
    // Methods

    /// <summary>
    /// Gets the key filter from the texbox
    /// </summary>
    protected virtual string GetKeyFilter ()
    {
      return "";
    }


    /// <summary>
    /// Returns false as the smart onchange is not used by this textbox.
    /// </summary>
    /// <returns></returns>
    protected override bool UseSmartOnChange()
    {
      return false;
    }


    /// <summary>
    /// Sets up the client-side behavior
    /// </summary>
    protected override void OnPreRender(EventArgs pArgs)
    {
      base.OnPreRender(pArgs);
      // When the control has already been set up for AJAX, the client-side action is not built
      // again.
      if (PreLoadedForAJAX) {
        return;
      }

      // Order matters: properties are copied before Prepare, and SetupComplete is set only after
      // Prepare has run.
      DataTypeTextBoxAction lAction = GetDataTypeTextBoxAction();
      TransferProperties(lAction);
      lAction.Prepare();
      lAction.SetupComplete = true;

      // Any live HttpContext is taken as the AJAX path; only an active callback that includes this
      // control sends the init script back.
      bool lIsAJAX = System.Web.HttpContext.Current != null;
      if (lIsAJAX)
      {
        AJAXManager lManager = AJAXManager.Current;
        if (lManager.InCallback && lManager.ControlInAJAXUpdate(this))
        {
          // This is an AJAX callback and this control is a part of that. We need to upload
          // the initializers.
          fOutputInitFunction = new ScriptBuilder();
          lAction.CreateClientSideObject(fOutputInitFunction, "");
          // The initializer has to travel with the callback response, because the page's own
          // startup script does not run again on a partial update.
          lManager.AddScriptToCallback(this, fOutputInitFunction, ScriptFunction.DES_InitActionCB, AJAXManager.cDataTypeTextBoxOrder);
        }
      }

    }

    /// <summary>
    /// Renders the textbox.
    /// </summary>
    protected override void Render(HtmlTextWriter pWriter) 
    {
      base.Render(pWriter);
    }

    // Overriden to support the UseKeyboardFilter property and GetKeyFilter
    protected override bool GetDESKeyFilterParams(ref string pCharacterSetFilter, ref bool pAllowEnter, ref bool pExcludeCharacterSet)
    {
      if (UseKeyboardFiltering)
      {
        pCharacterSetFilter = GetKeyFilter();
        // An empty filter turns filtering off even when UseKeyboardFiltering is true.
        if (pCharacterSetFilter.Length > 0)
        {
          pAllowEnter= true;
          pExcludeCharacterSet= false;
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Determines the subclass to create and return.
    /// </summary>
    protected virtual DataTypeTextBoxAction GetDataTypeTextBoxAction ()
    {
      return new DataTypeTextBoxAction(this, DESTypeConverter);
    }

    /// <summary>
    /// Transfers properties to the DataTypeTextBoxAction
    /// </summary>
    protected virtual void TransferProperties(DataTypeTextBoxAction pAction)
    {
      pAction.DisableAutoComplete = DisableAutoComplete;
      pAction.OnChangeFunctionName = OnChangeFunctionName; 
      pAction.OnChangeFunctionAlways = OnChangeFunctionAlways;

    }


    /// <summary>
    /// Returns the value of the textbox as a native object.
    /// </summary>
    public virtual object GetValue () {
      string lValue = this.Text.Trim();
      if (lValue.Length > 0) {
        // The text is trimmed first; a null result from the converter marks the text as
        // unconvertible, which IsValid relies on.
        return this.DESTypeConverter.ConvertFrom(lValue);
      }
      return null;
    }
    /// <summary>
    /// Sets the textbox's value from a native object
    /// </summary>
    public virtual void SetValue (object pValue) {
      this.Text= ConvertNativeToText(pValue);
    }

    /// <summary>
    /// Converts a native value to a string representation
    /// </summary>
    public virtual string ConvertNativeToText (object pValue) {
      // Accepted in order: a string that the converter can parse is returned unchanged, then any
      // value the converter can format. Null, an unparsable string, a failed format or a foreign
      // type throws ArgumentException.
      if (pValue == null) 
      {
        throw new ArgumentException("A null value cannot be converted into a string of the datatype " + DESTypeConverter.DataType.FullName + ".");
      } 

      else
      
      if (pValue is string) 
      {
        if (DESTypeConverter.ConvertFrom((string) pValue) == null)
        {
          throw new ArgumentException("The string value " + pValue + " is not compatible with the datatype " + DESTypeConverter.DataType.FullName + ".");
        }
        return (string) pValue;
      } 

      else
      
      if (DESTypeConverter.CanConvertTo(pValue))
      {
        string lStr= DESTypeConverter.ConvertTo(pValue);
        if (lStr == null)
        {
          throw new ArgumentException(
            "The value cannot be converted into a string of the datatype " 
             + DESTypeConverter.DataType.FullName + ".");
        }
        return lStr;
      }
      throw new ArgumentException(
        "The value is not the datatype " 
         + DESTypeConverter.DataType.FullName + ".");
    }

  }
}
