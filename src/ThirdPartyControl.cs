using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
namespace GarlaNia.DES
{
	/// <summary>
	/// Settings for a third-party control.
	/// </summary>
  public class ThirdPartyControlDef : IComparable
  {
    /// <summary>
    /// Stores the object value for SameAs, which is the
    /// type that best describes this control.
    /// </summary>
    protected Type fSameAs;
    /// <summary>
    /// Stores the string value for ClassName, which is the
    /// name of the.Net class name.
    /// </summary>
    protected string fControlFullName = "";
    /// <summary>
    /// Stores thestring value for PropertyName, which is the 
    /// name of the property that gets/sets this control's value
    /// </summary>
    protected string fPropertyName = "";
    /// <summary>
    /// Stores a string for the properties name that gets/sets the
    /// multiple selected value.
    /// </summary>
    protected string fItemsSelectedPropertyName = "";
    /// <summary>
	/// Stores a string for the properties names that gets/sets the
	/// items in this control.
	/// </summary>
    protected string fItemsPropertyName = "";
    /// <summary>
    /// Stores the value used for IComparable.CompareTo(), which is
    /// used to sort it when located in the ThirdPartyControls collection.
    /// This is the concatenation of the class name, "|", and the SameAs type full name.
    /// The goal is to load the same entry for each SameAs value.
    /// </summary>
    public string fSortKey = "";
    /// <summary>
    /// This constructor is used for not multivalue controls.  It assumes the Items and the Items Selected
    /// properties are blank..
    /// </summary>
    /// <param name="pSameAs">Web control class that is the closest comparison of this control</param>
    /// <param name="pControlFullName">Namespace of Class.  Assumes they are in the System.Web.UI.WebControls</param>
    /// <param name="pPropertyName">Property that retrieves/sets the value. </param>
	public ThirdPartyControlDef( Type pSameAs, string pControlFullName, string pPropertyName)
	{
    this.SameAs = pSameAs;
    this.ControlFullName = pControlFullName;
    this.PropertyName = pPropertyName;
    // The key joins the class name and the SameAs type, e.g.
    // "Vendor.Box|System.Web.UI.WebControls.TextBox", so one class can be listed once for each
    // SameAs type.
    this.fSortKey = pControlFullName + "|" + pSameAs.FullName;
	}
  /// <summary>
  /// This constructor treats this as a 1 or more style control
  /// </summary>
  /// <param name="pSameAs">Web control class that is the closest comparison of this control</param>
  /// <param name="pControlFullName">Namespace of Class.  Assumes they are in the System.Web.UI.WebControls</param>
  /// <param name="pPropertyName">Property that retrieves/sets the value. </param>
  /// <param name="pItemsPropertyName">Property that retrieves the number of items</param>
  /// <param name="pItemsSelectedPropertyName">Property that retrieves/sets which items are selected</param>
  public ThirdPartyControlDef(Type pSameAs, string pControlFullName, string pPropertyName, string pItemsPropertyName, string pItemsSelectedPropertyName)
    :this( pSameAs,pControlFullName,pPropertyName )
  {
    this.ItemsPropertyName = pItemsPropertyName;
    this.ItemsSelectedPropertyName = pItemsSelectedPropertyName;
  }
  /// <summary>
  /// Returns the value used for the SameAs property, which is the
  /// type that best describes this control.  
  /// </summary>
  public Type SameAs
  {
    get { return fSameAs; }
		set { fSameAs = value; }
  }
  /// <summary>
  /// Returns the namespace plus class name without version, locale and 
  /// token public key.  Assumes they are in the
  /// System.Web.UI.WebControls namespace if it has no namespace.
  /// </summary>
  public string ControlFullName
  {
    get { return fControlFullName; }
		// The setters call Trim, so a null value throws here.
		set { fControlFullName = value.Trim(); }
  }
  /// <summary>
  /// Returns the name of the property that gets/sets this control's value.
  /// </summary>
  public string PropertyName
  {
    get { return fPropertyName; }
		set { fPropertyName = value.Trim(); }
  }
  /// <summary>
  /// Name of the property that gets/sets the selected items when
  /// its one or more than one indicator is 1 or more than 1 (ie. not 0 or 1). 
  /// </summary>
  public string ItemsSelectedPropertyName
  {
    get { return fItemsSelectedPropertyName; }
		set { fItemsSelectedPropertyName = value.Trim(); }
  }
  /// <summary>
  /// Name of the property that gets the collection of items
  /// when its one or more than one indicator is 1 or more than 1 (ie. not 0 or 1)
  /// </summary>
  public string ItemsPropertyName
  {
    get { return fItemsPropertyName; }
		set { fItemsPropertyName = value.Trim(); }
  }

  /// <summary>
  /// IComparable implementation to support sorting.
  /// </summary>
  /// <param name="pOther"></param>
  /// <returns></returns>
  public int CompareTo(object pOther)
  {
    // This casts without checking, so comparing with a different type throws InvalidCastException.
    // Equality and hashing depend only on fSortKey.
    return string.Compare(fSortKey, ((ThirdPartyControlDef)pOther).fSortKey);
  }
  public override bool Equals(object pObj)
  {
    return this.CompareTo(pObj) == 0;
  }
  public override int GetHashCode()
  {
    return this.fSortKey.GetHashCode();
  }


	}
  /// <summary>
  /// This is a structure that stores the instructions for this control
  /// when on the client side during the execution of the script.
  /// </summary>
  public class ThirdPartyControlClientSideDef
  {
    /// <summary>
    /// Template is used to determine the client side logic of the particular control being used.
    /// Define placeholders {0}, {1}, etc up to {9}. {CLIENTID} is provided to be filled in with the 
    /// ClientID of the control
    /// </summary>
    protected string fClientIDTemplate = "";
    /// <summary>
    /// Optional initialization script
    /// </summary>
    protected string fInitScript = "";
    /// <summary>
    /// Script to return the child of the HUMethods property. Use this instead of Single
    /// </summary>
    protected string fGetChildHUMethodScript = "";
    /// <summary>
    /// Script to retrieve the Text or Value property.
    /// </summary>
    protected string fGetTextScript = "";
    /// <summary>
    /// Script to retrieve the SelectedIndex of the control.  This is specially crafted for
    /// ListBox and DropDownList to send it an array of elements. This is actually analogous to
    /// IsSelectedIndexScript (When used on a listbox where AllowSelection=1).
    /// </summary>
    protected string fGetSelectedIndexScript = "";
    /// <summary>
    /// Script to see if a particular item in the list is selected.  Use this on list controls
    /// that allow the user to select one or more.
    /// </summary>
    protected string fIsSelectedIndxScript = "";
    /// <summary>
    /// Script to return if Checked is True or False.
    /// </summary>
    protected string fGetCheckedScript = "";
    /// <summary>
    /// Script to set/reset the failure style. Pass to it the this[about] element.
    /// </summary>
    protected string fSetErrorStyleScript = "";

    /// <summary>
    /// Constructor without an initialization script.
    /// </summary>
    /// <param name="pClientIDTemplate"></param>
    /// <param name="pGetChildHUMethodScript"></param>
    /// <param name="pGetTextScript"></param>
    /// <param name="pGetSelectedIndexScript"></param>
    /// <param name="pIsSelectedIndxScript"></param>
    /// <param name="pGetCheckedScript"></param>
    /// <param name="pSetErrorStyleScript"></param>
    public ThirdPartyControlClientSideDef(string pClientIDTemplate, string pGetChildHUMethodScript, string pGetTextScript, string pGetSelectedIndexScript, string pIsSelectedIndxScript, string pGetCheckedScript, string pSetErrorStyleScript)
    {
      this.ClientIDTemplate = pClientIDTemplate;
      this.GetChildHUMethodScript = pGetChildHUMethodScript;
      this.GetTextScript = pGetTextScript;
      this.GetSelectedIndexScript = pGetSelectedIndexScript;
      this.IsSelectedIndxScript = pIsSelectedIndxScript;
      this.GetCheckedScript = pGetCheckedScript;
      this.SetErrorStyleScript = pSetErrorStyleScript;
    }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pClientIDTemplate">Template is used to determine the client side logic of the particular control being used.
    /// Define placeholders {0}, {1}, etc up to {9}. {CLIENTID} is provided to be filled in with the 
    /// ClientID of the control</param>
    /// <param name="pInitScript">Optional initialization script</param>
    /// <param name="pGetChildHUMethodScript">Script to return the child of the HUMethods property. Use this instead of Single</param>
    /// <param name="pGetTextScript">Script to retrieve the Text or Value property.</param>
    /// <param name="pGetSelectedIndexScript">Script to retrieve the SelectedIndex of the control.  This is specially crafted for
    /// ListBox and DropDownList to send it an array of elements. This is actually analogous to
    /// IsSelectedIndexScript (When used on a listbox where AllowSelection=1).</param>
    /// <param name="pIsSelectedIndxScript">Script to see if a particular item in the list is selected.  Use this on list controls
    /// that allow the user to select one or more.</param>
    /// <param name="pGetCheckedScript">Script to return if Checked is True or False.</param>
    /// <param name="pSetErrorStyleScript">Script to set/reset the failure style. Pass to it the this[about] element.</param>
    public ThirdPartyControlClientSideDef(string pClientIDTemplate, string pInitScript, string pGetChildHUMethodScript, string pGetTextScript, string pGetSelectedIndexScript, string pIsSelectedIndxScript, string pGetCheckedScript, string pSetErrorStyleScript)
    {
      this.ClientIDTemplate = pClientIDTemplate;
      this.InitScript = pInitScript;
      this.GetChildHUMethodScript = pGetChildHUMethodScript;
      this.GetTextScript = pGetTextScript;
      this.GetSelectedIndexScript = pGetSelectedIndexScript;
      this.IsSelectedIndxScript = pIsSelectedIndxScript;
      this.GetCheckedScript = pGetCheckedScript;
      this.SetErrorStyleScript = pSetErrorStyleScript;
    }
    /// <summary>
    /// Provided to implement access to fClientIDTemplate.
    /// Template is used to determine the client side logic of the particular control being used.
    /// Define placeholders {0}, {1}, etc up to {9}. {CLIENTID} is provided to be filled in with the 
    /// ClientID of the control
    /// </summary>
    public string ClientIDTemplate
    {
      get { return fClientIDTemplate; }
      set
      {
        fClientIDTemplate = value.Trim();
        // A template that starts with "{server}" uses the server side ClientID as it is.
        if (fClientIDTemplate.StartsWith("{server}"))
          fClientIDTemplate = "{CLIENTID}";
        // A template with no placeholder is treated as a suffix: e.g. "_input" becomes
        // "{CLIENTID}_input".
        if (fClientIDTemplate.IndexOf("{") == -1)
          fClientIDTemplate = "{CLIENTID}" + fClientIDTemplate;
      }
    }
    /// <summary>
    /// Provided to implement access to fInitScript.
    /// Optional initialization script
    /// </summary>
    public string InitScript
    {
      get { return fInitScript; }
      set
      {
        // Each script is trimmed before it is checked, so leading or trailing whitespace does not
        // cause a false rejection.
        fInitScript = value.Trim();
        TestValidScript(fInitScript, "InitScript");
      }
    }
    /// <summary>
    /// Provided to implement access to fGetChildHUMethodScript.
    /// Script to return the child of the HUMethods property. Use this instead of Single
    /// </summary>
    public string GetChildHUMethodScript
    {
      get { return fGetChildHUMethodScript; }
      set
      {
        fGetChildHUMethodScript = value.Trim();
        TestValidScript(fGetChildHUMethodScript, "GetChildHUMethodScript");
      }
    }
    /// <summary>
    /// Provided to implement access to fGetTextScript.
    /// Script to retrieve the Text or Value property.
    /// </summary>
    public string GetTextScript
    {
      get { return fGetTextScript; }
      set
      {
        fGetTextScript = value.Trim();
        TestValidScript(fGetTextScript, "GetTextScript");
      }
    }
    /// <summary>
    /// Provided to implement access to fGetSelectedIndexScript.
    /// Script to retrieve the SelectedIndex of the control.  This is specially crafted for
    /// ListBox and DropDownList to send it an array of elements. This is actually analogous to
    /// IsSelectedIndexScript (When used on a listbox where AllowSelection=1).
    /// </summary>
    public string GetSelectedIndexScript
    {
      get { return fGetSelectedIndexScript; }
      set
      {
        fGetSelectedIndexScript = value.Trim();
        TestValidScript(fGetSelectedIndexScript, "GetSelectedIndexScript");
      }
    }
    /// <summary>
    /// Provided to implement access to fIsSelectedIndxScript.
    /// Script to see if a particular item in the list is selected.  Use this on list controls
    /// that allow the user to select one or more.
    /// </summary>
    public string IsSelectedIndxScript
    {
      get { return fIsSelectedIndxScript; }
      set
      {
        fIsSelectedIndxScript = value.Trim();
        TestValidScript(fIsSelectedIndxScript, "IsSelectedIndxScript");
      }
    }
    /// <summary>
    /// Provided to implement access to fGetCheckedScript.
    /// Script to return if Checked is True or False.
    /// </summary>
    public string GetCheckedScript
    {
      get { return fGetCheckedScript; }
      set
      {
        fGetCheckedScript = value.Trim();
        TestValidScript(fGetCheckedScript, "GetCheckedScript");
      }
    }
    /// <summary>
    /// Provided to implement access to fSetErrorStyleScript.
    /// Script to set/reset the failure style. Pass to it the this[about] element.
    /// </summary>
    public string SetErrorStyleScript
    {
      get { return fSetErrorStyleScript; }
      set
      {
        fSetErrorStyleScript = value.Trim();
        TestValidScript(fSetErrorStyleScript, "SetErrorStyleScript");
      }
    }
    /// <summary>
    /// Verifies that the script starts with the function keyword and ends with a }
    /// It doesn't check to make sure the body of the function is valid. However, 
    /// Javascript will fail at that point.
    /// Also accepts scripts which start with [ and end with ].
    /// If the value of this property is "", then this is O.K.
    /// </summary>
    /// <param name="pScript">String to validate</param>
    /// <param name="pScriptType">Type of script: for error messages</param>
    public void TestValidScript(string pScript, string pScriptType)
    {
      
      // If this is "", then that is O.K.
      if (pScript.Length > 0)
      {
        // A value in brackets is accepted without further checks as an array literal instead of a
        // function.
        if (pScript.StartsWith("[") && pScript.EndsWith("]"))
          return;
        // Only the start and end text are checked; the function body is not parsed.
        if (!pScript.StartsWith("function"))
          throw new DESException("The script in " + pScriptType + 
            " must be a javascript function. It does not start with 'function'.");
        if (!pScript.EndsWith("}"))
          throw new DESException("The script in " + pScriptType + 
            " must be a javascript function. It does not end with '}'.");
      }
    }


    /// <summary>
    /// Installs the init script so that it initializes this control if it has one.
    /// </summary>
    /// <param name="pControl">The control</param>
    /// <param name="pDESPage">DESPage this is being rendered within.</param>
    public void InstallInitScript(Control pControl, DESPage pDESPage)
    {
		if (this.InitScript.Length > 0)
      {
        // During an AJAX callback the init entry is sent with the callback response, not
        // registered as startup script on the page.
        if (pDESPage.AJAXManager.InCallback)
        {
          ScriptBuilder script = new ScriptBuilder();
          script.StartObject();
          // The entry sent back is an object with Fnc set to the registered function and ID set to
          // the client id built from the template.
          script.RegisterMethod("Fnc", pDESPage.RegisterThirdPartyFunction(pControl, this.fInitScript, "InitScript"));
          script.RegisterValue("ID", this.ClientIDTemplate.Replace("{CLIENTID}", pControl.ClientID));
          script.EndElement();
          pDESPage.AJAXManager.AddScriptToCallback(pDESPage.OwnerPage, script, ScriptFunction.DES_3PInit, 100);
        }
        else
        {

          // The list in page Items is shared by every control on the request, so the startup call
          // and script file are registered only once per page.
          AutoSortArrayList arrAdded = (AutoSortArrayList)pDESPage.Items["3PInit"];
          if (arrAdded == null)
          {
            pDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Conditions1);
            pDESPage.ClientScripts.RegisterStartupScript("DES_3PInit", "DES_3PInit();",true, 1000);
            arrAdded = new AutoSortArrayList();
            pDESPage.Items.Add("3PInit", arrAdded);   // save it for other server controls to use.
          }
          else if (arrAdded.Contains(pControl.UniqueID))
            return;     // already loaded.
          arrAdded.Add(pControl.UniqueID);
          string funcname = pDESPage.RegisterThirdPartyFunction(pControl, this.fInitScript, "InitScript");
          // The entry has the form {Fnc: name,ID:'clientid'} and is added to the gDES_3PInit array
          // that the startup call goes through.
          string script = "{Fnc: " + funcname + ",ID:'" + this.ClientIDTemplate.Replace("{CLIENTID}", pControl.ClientID) + "'}";
          pDESPage.OwnerPage.ClientScript.RegisterArrayDeclaration("gDES_3PInit", script);
        }
      }
    }
  
  }

  /// <summary>
  /// This class stores a collections of ThirdPartyDef instances, ordered by the ControlFullName.  
  /// The collection is read-only and
  /// and created at load time.
  /// </summary>
  public class ThirdPartyControls: AutoSortArrayList
  {
    /// <summary>
    /// Client-side script definitions mapped to the class name.  
    /// Not critical to be in the collection, since not normally
    /// serialized.
    /// </summary>
    protected Hashtable fClientSide = new Hashtable();

    /// <summary>
    /// ThirdPartyControls constructor.
    /// </summary>
    public ThirdPartyControls()
      : base(true)
    {
    }

    /// <summary>
    /// Add a ThirdPartyControlDef instance.
    /// </summary>
    /// <param name="pClassType">Type of the class of the control</param>
    /// <param name="pSameAs">Which standard control is this similar to</param>
    /// <param name="pPropertyName">Obtains/sets the textual value</param>
    /// <param name="pItemsPropertyName">The property of controls where one or more items are possible that 
    /// you can use to obtain the list of available items.  Leave as "" if not needed.</param>
    /// <param name="pItemsSelectedPropertyName">The property of controls where one or more items are possible that 
    /// you use to make multiple selections.  Leave as "" if not needed.</param>
	public void AddControl ( System.Type pClassType, string pSameAs, string pPropertyName , string pItemsPropertyName , string pItemsSelectedPropertyName)
    {
      AddControl ( pClassType.FullName , pSameAs,  pPropertyName,   pItemsPropertyName ,   pItemsSelectedPropertyName);
    }

    /// <summary>
    /// Add a ThirdPartyControlDef instance and a client-side definition for the control.
    /// </summary>
    /// <param name="pClassType">Type of the class</param>
    /// <param name="pSameAs">Which ThirdParty control this is the same as: TextBox, DropDown, ListBox, etc.</param>
    /// <param name="pTextPropertyName">Which property the user sees in a control.  Likely Value or Text.
    /// Use "" if not in use.</param>
    /// <param name="pItemsPropertyName">Which property in a control that holds the items. use "" with multivalue controls where
    /// you need to set a selected value by value instead of index. You must have pItemsPropertyName and pItemsSelectedPropertyName
    /// to use both.  
    /// Use "" if not in use.</param>
    /// <param name="pItemsSelectedPropertyName">Which property you will set an array of items to, which will be set as selected. 
    /// You must have pItemsPropertyName and pItemsSelectedPropertyName.  Use "" if not in use.</param>
    /// <param name="pClientIDTemplate">Template to build the ClientID when the server control doesn't build it the same
    /// way that rendering/client-side scripts build it.  {CLIENTID} is the placeholder for the server control's ClientID.
    /// </param>
    /// <param name="pGetChildHUMethodScript"></param>
    /// <param name="pGetTextScript"></param>
    /// <param name="pGetSelectedIndexScript"></param>
    /// <param name="pIsSelectedIndexScript"></param>
    /// <param name="pSetErrorStyleScript"></param>
    public void AddControl(System.Type pClassType, string pSameAs, string pTextPropertyName, string pItemsPropertyName, string pItemsSelectedPropertyName, 
      string pClientIDTemplate, 
      string pGetChildHUMethodScript, 
      string pGetTextScript,
      string pGetSelectedIndexScript,
      string pIsSelectedIndexScript,
      string pSetErrorStyleScript)
    {
      AddControl(pClassType.FullName, pSameAs, pTextPropertyName, pItemsPropertyName, pItemsSelectedPropertyName);
      // This overload always passes empty init and checked scripts.
      AddClientSideControl(pClassType.FullName, pClientIDTemplate, "",
      pGetChildHUMethodScript, pGetTextScript, pGetSelectedIndexScript, pIsSelectedIndexScript, "", pSetErrorStyleScript);
    }


    /// <summary>
    /// Add a ThirdPartyControlDef instance.
    /// </summary>
    /// <param name="pClass">The name of the Class in the custom class</param>
    /// <param name="pSameAs">Which standard control is this similar to</param>
    /// <param name="pProperty">Obtains/sets the textual value</param>
    /// <param name="pItemsProperty">The property of controls where one or more items are possible that 
    /// you can use to obtain the list of available items.  Leave as "" if not needed.</param>
    /// <param name="pItemsSelectedProperty">The property of controls where one or more items are possible that 
    /// you use to make multiple selections.  Leave as "" if not needed.</param>
	public void AddControl ( string pClass, string pSameAs, string pProperty, 
      string pItemsProperty , string pItemsSelectedProperty)
		{

      // The sameas match ignores case. List kinds also add a ListControl entry, and radiobutton
      // also adds a CheckBox entry, so lookups by the general base type find the control as well.
      switch (pSameAs.ToLower ())
      {
        case "textbox":
          Add (new ThirdPartyControlDef (typeof (TextBox), pClass, pProperty));
          break;
        case "checkbox":
          Add (new ThirdPartyControlDef (typeof (CheckBox), pClass, pProperty));
          break;
        case "radiobutton":
          Add (new ThirdPartyControlDef (typeof (CheckBox), pClass, pProperty));
          Add (new ThirdPartyControlDef (typeof (RadioButton), pClass, pProperty));
          break;
        case "listbox":
          Add (new ThirdPartyControlDef (typeof (ListControl), pClass, pProperty, pItemsProperty, pItemsSelectedProperty));
          Add (new ThirdPartyControlDef (typeof (ListBox), pClass, pProperty, pItemsProperty, pItemsSelectedProperty));
          break;
        case "dropdownlist":
          Add (new ThirdPartyControlDef (typeof (ListControl), pClass, pProperty, pItemsProperty, pItemsSelectedProperty));
          Add (new ThirdPartyControlDef (typeof (DropDownList), pClass, pProperty, pItemsProperty, pItemsSelectedProperty));
          break;
        case "checkboxlist":
          Add (new ThirdPartyControlDef (typeof (ListControl), pClass, pProperty, pItemsProperty, pItemsSelectedProperty));
          Add (new ThirdPartyControlDef (typeof (CheckBoxList), pClass, pProperty, pItemsProperty, pItemsSelectedProperty));
          break;
        case "radiobuttonlist":
          Add (new ThirdPartyControlDef (typeof (ListControl), pClass, pProperty, pItemsProperty, pItemsSelectedProperty));
          Add (new ThirdPartyControlDef (typeof (RadioButtonList), pClass, pProperty, pItemsProperty, pItemsSelectedProperty));
          break;
        // An unknown sameas value stops loading with a message that lists the accepted words.
        default:
          throw new DESException ("The value for the 'sameas=' attribute is not supported. sameas=" + pSameAs + 
          " class=" + pClass + ". The sameas attribute must contain: textbox, checkbox, radiobutton, listbox, dropdownlist, checkboxlist, radiobuttonlist.");
      }
		}
    /// <summary>
    /// Add a ThirdPartyControlDef instance.
    /// </summary>
    /// <param name="pTPCD">Instance to add</param>
    internal void Add ( ThirdPartyControlDef pTPCD)
    {
      try
      {
        base.Add(pTPCD);
      }
      catch (InvalidOperationException)
      {
        // Check the control to see if the signature is already loaded.  If it is a legacy ThirdParty control
        // we allow that to replace this built-in definition.
        if (pTPCD.ControlFullName.StartsWith("Telerik.") || pTPCD.ControlFullName.StartsWith("ELB.")
          || pTPCD.ControlFullName.StartsWith("Infragistics."))
        {
          // Definitions are equal when their sort keys match, so this finds the earlier entry with
          // the same class and SameAs.
          int pos = IndexOf(pTPCD);   // call the base index.
          RemoveAt(pos);
          base.Add(pTPCD);  // replace this one.
          // remove the client-size for this one.
          if (fClientSide != null)
            fClientSide.Remove(pTPCD.ControlFullName);
        }
        else
          throw new DESException("There are multiple <ThirdPartyControl> definitions for the class [" + pTPCD.ControlFullName +
          "] amongst the custom.des.config file and other config files in the same folder. Only one is allowed.");
      }

    }
    /// <summary>
    /// Add a client-side definition for the control.  Works in both AJAX callback rervers or not.
    /// </summary>
    /// <param name="pClass">Type of the class</param>
    /// <param name="pClientIDTemplate">Template to build the ClientID when the server control doesn't build it the same
    /// way that rendering/client-side scripts build it.  
    /// If this starts with "{server}", then the server side ClientID is already right!
    /// Otherwise, {CLIENTID} is the placeholder for the server control's ClientID.
    /// </param>
    /// <param name="pInitScript">Script of the initialization function to run</param>
    /// <param name="pGetChildHUMethodScript"></param>
    /// <param name="pGetTextScript"></param>
    /// <param name="pGetSelectedIndexScript"></param>
    /// <param name="pIsSelectedIndexScript"></param>
    /// <param name="pGetCheckedScript"></param>
    /// <param name="pSetErrorStyleScript"></param>
    public virtual void AddClientSideControl(string pClass, string pClientIDTemplate,
      string pInitScript,
      string pGetChildHUMethodScript,
      string pGetTextScript,
      string pGetSelectedIndexScript,
      string pIsSelectedIndexScript,
      string pGetCheckedScript,
      string pSetErrorStyleScript )
    {
      ThirdPartyControlClientSideDef tpccsd = new ThirdPartyControlClientSideDef(pClientIDTemplate, pInitScript, 
        pGetChildHUMethodScript, pGetTextScript, pGetSelectedIndexScript, 
        pIsSelectedIndexScript, pGetCheckedScript, pSetErrorStyleScript);
      try
      {
        // Hashtable.Add throws ArgumentException when the key exists; that exception is used to
        // detect a duplicate class.
        fClientSide.Add(pClass, tpccsd);
      }
      catch (ArgumentException)
      {
        if (pClass.StartsWith("Telerik.") || pClass.StartsWith("ELB.")
          || pClass.StartsWith("Infragistics."))
        {
          fClientSide.Remove (pClass);     // remove this so we can replace it.
          fClientSide.Add(pClass, tpccsd);  // Add this.
        }
        else
          throw new DESException("There are multiple <ThirdPartyControl> definitions for the class [" + pClass +
          "] amongst the custom.des.config file and other config files in the same folder. Only one is allowed.");
      }
    }

    /// <summary>
    /// Given a web Control instance and its equivalent web control type, we return what we know about this.
    /// If there are no settings for this, it returns null.
    /// </summary>
    /// <param name="pControl">Web control to lookup</param>
    /// <param name="pSameAs">The standard web control type it is similar to</param>
    /// <returns></returns>
    public virtual ThirdPartyControlDef Find(Control pControl, Type pSameAs)
    {
      // A control that supplies its own definition is asked directly and is not looked up in this
      // list.
      if (pControl is IGetThirdPartyControlDef)
        return ((IGetThirdPartyControlDef)pControl).GetThirdPartyControlDef();

      // An empty property name is enough here, because the match uses only the class name and the
      // SameAs type.
      int pos = this.IndexOf(new ThirdPartyControlDef(pSameAs, pControl.GetType ().FullName, ""));
      if (pos > -1)
        return (ThirdPartyControlDef)this[pos];
      return null;
    }
    /// <summary>
    /// Given a web Control instance, we return its client-side definition.
    /// If there are no settings for this, it returns null.
    /// </summary>
    /// <param name="pControl">Web control to lookup</param>
    /// <returns></returns>
    public virtual ThirdPartyControlClientSideDef FindClientSide(Control pControl)
    {
      if (pControl is IGetThirdPartyControlDef)
        return ((IGetThirdPartyControlDef) pControl).GetThirdPartyControlClientSideDef();
      // The Hashtable indexer returns null for a class with no client-side definition.
      return (ThirdPartyControlClientSideDef)fClientSide[pControl.GetType().FullName];
    }

    /// <summary>
    /// Clear
    /// </summary>
    public override void Clear()
    {
      // Both stores are cleared together so no client-side entry outlives its definition.
      base.Clear();
      fClientSide.Clear();
    }

  }
}
