using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.ComponentModel;

namespace GarlaNia.DES
{
  /// <summary>
	/// Base class for actions and condition classes.
	/// Provides common properties, methods, and API to help them to define the javascript code to create the object and pass to the page.
  /// </summary>
  public abstract class BaseCA : INamingObject, IDisposable
  {
    /// <summary><para>The control that this object is attached to.</para>
    /// <para>Use the Owner property to access it. You cannot assign this property.</para>
    /// </summary>
    protected System.Web.UI.Control fOwner;

    protected INamingObject fParentNamingObject;

    /// <summary><para>Identifies if PrepareBody() has been called and allowed to finish.</para>
    /// </summary>
    protected bool fIsPrepared;
    protected bool fEnabled = true;
    protected string fCustomInitFunctionName = "";
    protected string fParentCallsThis = "";

    /// <summary>Used by the obsolete StringBuilder-based registration methods.
    /// </summary>
    private ScriptBuilder fCompatibilityScriptBuilder;

    /// <summary>
    /// Constructs the object.
    /// </summary>
    public BaseCA()
    {
      this.Owner = null;
    }

    /// <summary>
    /// Constructs the object.
    /// </summary>
    public BaseCA(System.Web.UI.Control pOwner)
    {
      this.Owner = pOwner;
    }
    #region "Control Properties"

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DESPage DESPage
    {
      get
      {
      	return Globals.GetDESPage();
      }
    }

		[DefaultValue(true)]
		[Description("Determines if the object is used or not. When false, the action or condition is disabled.")]
    [Category("When to use")]
    public bool Enabled
    {
      get
      {
        return fEnabled;
      }
      set
      {
        fEnabled = value;
      }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual string InitFunctionName
    {
    	get
    	{
    		return "";
    	}
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual string CustomInitFunctionName
    {
      get
      {
        return fCustomInitFunctionName;
      }
      set
      {
        // Trimmed so that whitespace-only names count as empty in CreateClientSideObject;
        // assigning null throws.
        fCustomInitFunctionName = value.Trim();
      }
    }

    /// <summary>This allows access to the name of the control, its methods and events. In C# it assigns a new control
    /// to be the owner of this object. The owner needs to be on the same page.</summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public virtual System.Web.UI.Control Owner
    {
      get
      {
        return fOwner;
      }
      set
      {
        SetOwner(value);
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public INamingObject ParentNamingObject
    {
      get
      {
        return fParentNamingObject;
      }
      set
      {
        fParentNamingObject = value;
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public string ParentCallsThis
    {
      get
      {
        return fParentCallsThis;
      }
      set
      {
        fParentCallsThis = value;
      }
    }


    /// <summary>Identifies that Prepare has finished successfully.</summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsPrepared
    {
      get
      {
        return fIsPrepared;
      }
    }
    #endregion

    #region "Control Methods"

    /// <summary>Resets the IsPrepared flag, which is set by Prepare(). This allows the object
    /// to be prepared again.</summary>
    public virtual void ClearPrepared()
    {
      // After this, the next Prepare call runs PrepareBody again, so PrepareBody should tolerate
      // repeated runs.
      fIsPrepared = false;
    }

    protected virtual void SetOwner(System.Web.UI.Control pControl)
    {
      // Must be nothing or p_Control.
      if (fOwner != null && fOwner != pControl && pControl != null) {
        throw new DESException("The Owner property has already been assigned to a different owner control. " +
          "It cannot be changed.");
      }
      fOwner = pControl;
    }

		/// <summary>This method has no effect.  It is here for backwards compatibility.</summary>
		public virtual void ValidateProperties()
		{
		}

    /// <summary>
    /// You must call this once after all properties are set, but before CreateClientSideObject is called.
    /// </summary>
    /// <remarks>It throws a DESException if the Owner property has not been assigned.
    /// </remarks>
    public virtual void Prepare()
    {
      if (!fIsPrepared) {

        // The owner supplies the naming container used to locate other controls, so preparation
        // cannot proceed without it.
        if (fOwner == null)  {
          throw new DESException("The Owner property has not been assigned to a control which establishes a NamingContainer used to find other controls.");
        }
        PrepareBody();
        // The flag is set only after PrepareBody returns, so if PrepareBody throws, the next
        // Prepare call runs it again.
        fIsPrepared = true;
      }
    }

    /// <summary>Overridable method to validate the control, change properties based on errors, and assign values to the control.</summary>
    protected virtual void PrepareBody()
    {
    }

    /// <summary>Overridable method to declare all Javascript needed to handle all Client-Side Scripting.</summary>
    public virtual void DefineJavaScript(DESPage pPage)
    {
      // Registers the shared actions script file on the page; overrides should call this base
      // method so that file is still included.
      pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Actions);
    }

    /// <summary>This will start the JavaScript code for this object. If a p_PropertyName is provided, it will create
    /// a property that has this object as the value.</summary>
    /// <remarks>It's important to wait until you have completed the validation of this object and its Owner control before
    /// this method is executed.  You cannot execute this method in the ctor.</remarks>
    public virtual void CreateClientSideObject(ScriptBuilder pScriptBuilder, string pPropertyName)
    {
      // Prepare is idempotent while IsPrepared is true, so calling it here is harmless when the
      // caller already prepared the object; it still throws if Owner was never assigned.
      this.Prepare();

      // An empty property name writes an anonymous object; a non-empty one writes it as the value
      // of that property in the enclosing object. A null name throws here.
      if (pPropertyName.Length > 0)
        pScriptBuilder.StartObjectProperty(pPropertyName);
      else
        pScriptBuilder.StartObject();

      this.RegisterMainFunction(pScriptBuilder);

      // A custom init function takes precedence over the class-defined one; when both are empty,
      // no InitFnc entry is written.
      if (CustomInitFunctionName.Length > 0)
        pScriptBuilder.RegisterMethod("InitFnc", CustomInitFunctionName);
      else if (InitFunctionName.Length > 0)
        pScriptBuilder.RegisterMethod("InitFnc", InitFunctionName);

      // The client object is enabled only if the server-side flag is set and the browser can run
      // script, so Enabled=true can still emit false.
      pScriptBuilder.RegisterValue("Enabled", Enabled && CanEnableClientScript());

      // The compatibility builder must be set before either DefineProperties overload runs,
      // because the obsolete StringBuilder-based Register methods forward to it and throw when it
      // is null. It is cleared afterwards, so those methods only work during this call.
      this.StartScriptBuilderCompatibility(pScriptBuilder);
      DefineProperties(pScriptBuilder);
      // This is for the advanced condition and action, which use a JS builder.
      DefineProperties(pScriptBuilder.fJavaScript);
      this.EndScriptBuilderCompatibility();

      // Closes the element opened above; every Start call must be matched by this EndElement or
      // the generated JavaScript is unbalanced.
      pScriptBuilder.EndElement();
    }

    protected virtual void RegisterMainFunction(ScriptBuilder pScriptBuilder)
    {
    }

    public virtual void StartScriptBuilderCompatibility(ScriptBuilder pScript)
    {
      fCompatibilityScriptBuilder = pScript;
    }

    public virtual void EndScriptBuilderCompatibility()
    {
      fCompatibilityScriptBuilder = null;
    }

    [Obsolete("Use pScriptBuilder.AddComma() instead")]
    public void AddComma(StringBuilder pJavaScript)
    {
      if (fCompatibilityScriptBuilder == null)
        throw new Exception("Must use StartScriptBuilderCompatibility with a ScriptBuilder object before calling this method.");

      fCompatibilityScriptBuilder.AddComma();
    }

    /// <summary>
    /// Marked as an error, so any code calling it fails to compile.
    /// </summary>
    [Obsolete("Use pScriptBuilder.FirstComma() instead", true)]
    public void NoComma()
    {
    }

    [Obsolete("Use pScriptBuilder.RegisterControlID() instead")]
    public virtual void RegisterControlID(StringBuilder pJavaScript, string pName, string pID)
    {
      if (fCompatibilityScriptBuilder == null)
        throw new Exception("Must use StartScriptBuilderCompatibility with a ScriptBuilder object before calling this method.");

      fCompatibilityScriptBuilder.RegisterControlID(Owner, pName, pID);
    }

    [Obsolete("Use pScriptBuilder.RegisterValue() instead")]
    public virtual void RegisterValue(StringBuilder pJavaScript, string pName, string pValue)
    {
      if (fCompatibilityScriptBuilder == null)
        throw new Exception("Must use StartScriptBuilderCompatibility with a ScriptBuilder object before calling this method.");

      fCompatibilityScriptBuilder.RegisterValue(pName, pValue);
    }

    [Obsolete("Use pScriptBuilder.RegisterValue() instead")]
    public virtual void RegisterValue(StringBuilder pJavaScript, string pName, int pValue)
    {
      if (fCompatibilityScriptBuilder == null)
        throw new Exception("Must use StartScriptBuilderCompatibility with a ScriptBuilder object before calling this method.");

      fCompatibilityScriptBuilder.RegisterValue(pName, pValue);
    }

    [Obsolete("Use pScriptBuilder.RegisterValue() instead")]
    public virtual void RegisterValue(StringBuilder pJavaScript, string pName, bool pValue)
    {
      if (fCompatibilityScriptBuilder == null)
        throw new Exception("Must use StartScriptBuilderCompatibility with a ScriptBuilder object before calling this method.");

      fCompatibilityScriptBuilder.RegisterValue(pName, pValue);
    }

    [Obsolete("Use pScriptBuilder.RegisterValue() instead")]
    public virtual void RegisterValue(StringBuilder pJavaScript, string pName, double pValue)
    {
      if (fCompatibilityScriptBuilder == null)
        throw new Exception("Must use StartScriptBuilderCompatibility with a ScriptBuilder object before calling this method.");

      fCompatibilityScriptBuilder.RegisterValue(pName, pValue);
    }

    [Obsolete("Use pScriptBuilder.RegisterMethod() instead")]
    public virtual void RegisterMethod(StringBuilder pJavaScript, string pName, string pMethodName)
    {
      if (fCompatibilityScriptBuilder == null)
        throw new Exception("Must use StartScriptBuilderCompatibility with a ScriptBuilder object before calling this method.");

      fCompatibilityScriptBuilder.RegisterMethod(pName, pMethodName);
    }

    [Obsolete("Use pScriptBuilder.RegisterValueFromCode() instead")]
    public virtual void RegisterValueFromCode(StringBuilder pJavaScript, string pName, string pScript)
    {
      if (fCompatibilityScriptBuilder == null)
        throw new Exception("Must use StartScriptBuilderCompatibility with a ScriptBuilder object before calling this method.");

      fCompatibilityScriptBuilder.RegisterValueFromCode(pName, pScript);
    }


    /// <summary>A internal overridable method that the child-derived objects must define to start the generation of JavaScript code.</summary>
    protected virtual void DefineProperties(ScriptBuilder pScriptBuilder)
    {
    }
    protected virtual void DefineProperties(StringBuilder pScript)
    {
    }

    public virtual bool CanEnableClientScript()
    {
      // Reads the page from Globals rather than from Owner, so it depends on a current page being
      // available.
      DESPage page = Globals.Page;
      return (page.Browser.ReliableScripting && page.JavaScriptEnabled);
    }

    public virtual string GetName()
    {
      string parent = "";
      if (ParentNamingObject != null)
        parent = ParentNamingObject.GetName();

      // With ParentCallsThis set, the result ends with a dot, for example a parent name "P" and
      // "x" give "Px."; otherwise the type name is appended with no separator.
      if (fParentCallsThis.Length > 0)
        parent += fParentCallsThis + ".";
      else
        parent += this.GetType().Name;
      return parent;
    }
    #endregion

    #region IDisposable members
    /// <summary>
    /// Implements the Dispose Pattern as defined in MSDN .NET Framework Developer's Guide
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      // Suppressing finalization avoids running the finalizer after an explicit Dispose.
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Implements the Dispose Pattern as defined in MSDN .NET Framework Developer's Guide
    /// </summary>
    /// <param name="pDisposing">If false is passed, the code was called by the garbage collector's 
    /// destructor.  If true, was called by client code.</param>
    private void Dispose(bool pDisposing)
    {
      // Only the owner reference is released; both the finalizer and Dispose do the same work, so
      // pDisposing makes no difference.
      fOwner = null;

    }
    ~BaseCA()
    {
      Dispose(false);
    }
    #endregion

  }
}
