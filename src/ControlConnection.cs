using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Collections;

namespace GarlaNia.DES
{
  
  /// <summary>
  /// A property of a control, condition or action that refers to another control, either by
  /// its ID (<see cref="ControlID">ControlID</see>) or by its instance
  /// (<see cref="ControlInstance">ControlInstance</see>). Subclasses limit which controls are
  /// valid through <see cref="IsValidControl">IsValidControl</see>.
  /// </summary>
  public class ControlConnection : BaseDataConnection, ICloneable, INamingObject {
    protected string fControlID = "";
    protected internal Control fControlInstance = null;
    protected Control fOwner = null;
    protected internal bool fAllowNoControl = true;
    protected string fPropertyName = "";
    protected INamingObject fParentNamingObject = null;

    /// <summary>
    /// Constructor for a connection that is not yet attached to an owner, such as an item
    /// created while parsing a collection in the markup. The owner assigns Owner, AllowNoControl
    /// and PropertyName when it takes the item.
    /// </summary>
    public ControlConnection() {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="pOwner">Control that "owns" this connection. The search for ControlID starts
    /// from its naming container.</param>
    /// <param name="pAllowNoControl">True when the control may be left unassigned.</param>
    /// <param name="pPropertyName">Name of the property, used in error messages.</param>
    /// <param name="pParentNamingObject">The DES object containing this connection. Its GetName
    /// prefixes PropertyName in error messages. May be null.</param>
    public ControlConnection(
      Control pOwner,
      bool pAllowNoControl,
      string pPropertyName,
      INamingObject pParentNamingObject
      ) {
      fOwner = pOwner;
      fAllowNoControl = pAllowNoControl;
      fPropertyName = pPropertyName != null ? pPropertyName : "";
      fParentNamingObject = pParentNamingObject;
    }

    /// <summary>
    /// The ID of the control. Setting it drops any control instance held, so the next read of
    /// ControlInstance looks the control up again.
    /// </summary>
    [DefaultValue(""), NotifyParentProperty(true),
     Editor(typeof(ControlConnectionTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public virtual string ControlID {
      get { return fControlID; }
      set {
        fControlID = value != null ? value : "";
        fControlInstance = null;
      }
    }

    /// <summary>
    /// The control instance. When none was assigned, it is found from ControlID
    /// (see <see cref="GetInstance">GetInstance</see>). Returns null when ControlID is empty
    /// or the control cannot be found.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual Control ControlInstance {
      get { return GetInstance(true); }
      set { fControlInstance = value; }
    }

    /// <summary>
    /// The control that owns this connection. ControlID is searched for from its naming container.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Control Owner {
      get { return fOwner; }
      set { fOwner = value; }
    }

    /// <summary>
    /// The name of the property that holds this connection, used in error messages.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string PropertyName {
      get { return fPropertyName; }
      set { fPropertyName = value != null ? value : ""; }
    }

    /// <summary>
    /// The DES object that contains this connection. Its GetName prefixes PropertyName in
    /// error messages.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public INamingObject ParentNamingObject {
      get { return fParentNamingObject; }
      set { fParentNamingObject = value; }
    }

    /// <summary>
    /// When true, the control may be left unassigned.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool AllowNoControl {
      get { return fAllowNoControl; }
    }

    /// <summary>
    /// Returns the control instance. When none is held and ControlID is assigned, the control is
    /// looked up from the Owner: first in the Owner's naming container and each naming container
    /// outward to the page; if not found there, in the naming containers below, such as the rows
    /// of a Repeater, DataGrid or GridView, taking the first row that has it. A found control is
    /// kept until ControlID changes.
    /// </summary>
    /// <param name="pValidate">When true, a found control that IsValidControl rejects is reported
    /// through ValidateControlException. When false, it is ignored.</param>
    /// <returns>The control or null when there is no ControlID, no Owner, no such control
    /// or the control is not valid.</returns>
    public Control GetInstance(bool pValidate) {
      if (fControlInstance == null && fControlID.Length > 0 && fOwner != null) {
        Control lControl = Globals.FindControlByID(fOwner, fControlID);
        if (lControl == null) {
          Control lRoot = fOwner;
          while (lRoot.Parent != null)
            lRoot = lRoot.Parent;
          lControl = FindInNamingContainers(lRoot, fControlID);
        }
        if (lControl != null) {
          // Held before the check so ValidateControlException can read ControlInstance.
          fControlInstance = lControl;
          if (!IsValidControl(lControl)) {
            try {
              if (pValidate)
                ValidateControlException(lControl);
            }
            finally {
              fControlInstance = null;
            }
          }
        }
      }
      return fControlInstance;
    }

    /// <summary>
    /// Searches the naming containers below pParent, depth first, for a control with pID.
    /// </summary>
    private static Control FindInNamingContainers(Control pParent, string pID) {
      if (!pParent.HasControls())
        return null;
      foreach (Control lChild in pParent.Controls) {
        Control lFound = null;
        if (lChild is INamingContainer)
          lFound = lChild.FindControl(pID);
        if (lFound == null)
          lFound = FindInNamingContainers(lChild, pID);
        if (lFound != null)
          return lFound;
      }
      return null;
    }

    /// <summary>
    /// Returns true when pControl can be used with this connection. This class accepts any
    /// control. Subclasses limit it.
    /// </summary>
    /// <param name="pControl">The control to test.</param>
    public virtual bool IsValidControl(Control pControl) {
      return true;
    }

    /// <summary>
    /// Reports that pControl, found from ControlID, is not valid for this connection.
    /// Subclasses can give a more specific message.
    /// </summary>
    /// <param name="pControl">The control that IsValidControl rejected.</param>
    protected virtual void ValidateControlException(Control pControl) {
      throw new DESException("The property " + GetName() + fPropertyName
        + " contains the control " + pControl.ID + " of class " + pControl.GetType().FullName
        + ", which it does not support.");
    }

    /// <summary>
    /// Copies the state of pSource into this connection: ControlID, the control instance held,
    /// Owner, AllowNoControl, PropertyName and ParentNamingObject.
    /// </summary>
    /// <param name="pSource">The connection to copy.</param>
    public virtual void CopyFrom(ControlConnection pSource) {
      fControlID = pSource.fControlID;
      fControlInstance = pSource.fControlInstance;
      fOwner = pSource.fOwner;
      fAllowNoControl = pSource.fAllowNoControl;
      fPropertyName = pSource.fPropertyName;
      fParentNamingObject = pSource.fParentNamingObject;
    }

    /// <summary>
    /// Creates a new connection of the same class with the same values. The class must have
    /// the (Control, bool, string, INamingObject) constructor.
    /// </summary>
    public virtual object Clone() {
      ControlConnection lClone = (ControlConnection) Activator.CreateInstance(GetType(),
        new object[] {fOwner, fAllowNoControl, fPropertyName, null});
      lClone.CopyFrom(this);
      return lClone;
    }

    /// <summary>
    /// INamingObject: Gets the name of the object containing this connection, including the
    /// trailing period, to put in front of PropertyName in error messages. "" when there is no
    /// ParentNamingObject.
    /// </summary>
    public virtual string GetName() {
      if (fParentNamingObject != null)
        return fParentNamingObject.GetName();
      return "";
    }
  }

  /// <summary>
  /// Define the basic properties needed to locate the control and get metadata about it.
  /// </summary>
  public class CalendarControlConnection : ControlConnection {
    public CalendarControlConnection(
      Control pOwner,
      bool pAllowNoControl,
      string pPropertyName,
      INamingObject pParentNamingObject
      ) : base (pOwner,pAllowNoControl, pPropertyName, pParentNamingObject) {
    }
    /// <summary>
    /// Accepts Calendar and anything derived from it.
    /// </summary>
    public override bool IsValidControl(Control pControl) {
      return pControl is Calendar;
    }
  } 

  /// <summary>
  /// Extends ControlConnection to support controls based on the passed list of types.
  /// </summary>
  public abstract class TypeListControlConnection : ControlConnection {
    protected TypeCollection fControlTypes;
    
    /// <summary>
    /// When the ControlTypes requires initialization (see description), it is called from that property.
    /// Initializes fControlTypes.
    /// </summary>
    protected abstract void InitControlTypes();

    public TypeListControlConnection(
      Control pOwner, 
      bool pAllowNoControl,
      string pPropertyName, 
      INamingObject pParentNamingObject
      ) : base (pOwner,pAllowNoControl, pPropertyName, pParentNamingObject) {

    }

    /// <summary>
    /// Contains a collection of Types that define what Control Types are supported. 
    /// GetInitialControlTypes is called to initialize the list.  If that returns an empty list, 
    /// a lock is held, followed by another check to ensure its empty, and a call to 
    /// InitControlTypes.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual TypeCollection ControlTypes {
      get {
        // The first access takes the derived design-time list. Only if that list is empty does
        // InitControlTypes run, under a lock on the runtime type with a second check.
        if (fControlTypes == null) {
          fControlTypes = GetInitialControlTypes();
          if (fControlTypes.Count == 0) {
            lock (this.GetType()) {
              if (fControlTypes.Count == 0) {
                InitControlTypes();
              }
            }
          }
        }
        return fControlTypes;
      }
    }
    /// <summary>
    /// In the derived class, this can be overridden and called first to determine if the design-time
    /// setting exists.
    /// </summary>
    /// <returns></returns>
    public virtual TypeCollection GetInitialControlTypes () {
      return new TypeCollection();
    }

    /// <summary>
    /// Returns true when the control is on the list defined by ControlTypes.
    /// Checks for derived classes in the list.
    /// It also will look for 3rd-party derived classes to check.
    /// </summary>
    /// <param name="pControl"></param>
    /// <returns></returns>
    public override bool IsValidControl(Control pControl) {
      // On a miss, each listed type is tried as a base for registered third-party controls. A hit
      // caches the control's exact type, so later checks succeed through Match.
      if (ControlTypes.Match(pControl.GetType())) {
        return true;
      } else {
        // look for 3rd party control classes
        foreach (Type t in fControlTypes) {
          if (Globals.Config.ThirdPartyControls.Find(pControl, t) != null) {
            fControlTypes.Add(pControl.GetType());
            return true;
          }
        }
        return false;
      }
    }
  }
  /// <summary>
  /// Extends ControlConnection to support controls based on the list defined in Config.ValidationProperties.
  /// </summary>
  public class ValidationPropertyControlConnection : ControlConnection {
    public ValidationPropertyControlConnection(
      Control pOwner, 
      bool pAllowNoControl,
      string pPropertyName, 
      INamingObject pParentNamingObject
      ) : base (pOwner,pAllowNoControl, pPropertyName, pParentNamingObject) {
    }
    /// <summary>
    /// Returns true when BaseCondition.GetValidationProperty returns a value, the control is
    /// a hidden field, or it is supported as a 3rd party control.
    /// </summary>
    /// <param name="pControl"></param>
    /// <returns></returns>
    public override bool IsValidControl(Control pControl) {
      // Besides controls with a known validation property, hidden fields, converter-accepted
      // controls and third-party TextBox derivatives are accepted.
      if (BaseCondition.GetValidationProperty(pControl) != null) {
        return true;
      } else if (pControl is HtmlInputHidden) {  // supported in validation, but it is not on the list.
        return true;
      } else if (pControl is HiddenField) {  // supported in validation, but it is not on the list.
        return true;
      } else {
        // look for 3rd party control classes
        foreach (DESTypeConverter c in Globals.Config.ThirdPartyControlDataTypes) {
          if (c.TestThirdPartyControl(pControl)) {
            return true;
          }
        }
        // treat 3rd party classes derived from TextBox as valid.
        if (Globals.Config.ThirdPartyControls.Find(pControl, typeof(System.Web.UI.WebControls.TextBox)) != null) {
          return true;
        }
        return false;
      }
    }
  }

  /// <summary>
  /// Extends ControlConnection to support InnerHTML, excluding control types listed in
  /// the Config.ValidationProperties collection.
  /// </summary>
  public class InnerHTMLControlConnection : ValidationPropertyControlConnection {
    public InnerHTMLControlConnection(
      Control pOwner, 
      bool pAllowNoControl,
      string pPropertyName, 
      INamingObject pParentNamingObject
      ) : base (pOwner, pAllowNoControl, pPropertyName, pParentNamingObject) {
    }
    /// <summary>
    /// Returns true for controls that have a placeholder for InnerHTML
    /// </summary>
    /// <param name="pControl"></param>
    /// <returns></returns>
    public override bool IsValidControl(Control pControl) {
      // Requires an ID and excludes buttons, links, images, literals, validators, popup parts and
      // anything the validation connection accepts, leaving controls whose content can be
      // rewritten.
      return !String.IsNullOrEmpty(pControl.ID) && 
        !(pControl is BaseFieldStateController) 
        && ! (pControl is Literal)
        && !(pControl is LiteralControl) 
        && !(pControl is BaseValidator)
        && !(pControl is BaseValidationSummary)
        && !(pControl is PageManager)
        && !(pControl is Button) && !(pControl is ImageButton) && !(pControl is LinkButton)
        && !(pControl is System.Web.UI.WebControls.Image) && ! (pControl is HyperLink) 
        && !(pControl is BasePopupToggle)
        && !(pControl is BasePopupPanel)
        && !base.IsValidControl(pControl);
    }
  }
  /// <summary>
  /// Used for the ModifyProperties InnerHTMLTargetControls property for a Calendar.
  /// </summary>
  public class CanChangeValueControlConnection : ControlConnection {
    public CanChangeValueControlConnection(
      Control pOwner,
      bool pAllowNoControl,
      string pPropertyName,
      INamingObject pParentNamingObject
      ) : base(pOwner, pAllowNoControl, pPropertyName, pParentNamingObject) {
    }
    /// <summary>
    /// Returns true for controls that have a placeholder to manage the ChangeCondition's ChangeValue
    /// functionality.
    /// </summary>
    public override bool IsValidControl(Control pControl) {
      // Accepts TextBox, Label or a plain Panel, but popup panels are excluded even though they
      // are panels.
      return pControl is System.Web.UI.WebControls.TextBox || pControl is Label || (pControl is Panel && ! (pControl is BasePopupPanel));
    }
  }

  /// <summary>
  /// Supports 3rd-party controls based on a DESTypeConverter.  This uses that object to verify
  /// the control instance is acceptable.
  /// </summary>
  public class ThirdPartyControlConnection : ControlConnection {
    protected DESTypeConverter fTypeConverter;
    public ThirdPartyControlConnection (
        Control pOwner, 
        bool pAllowNoControl, 
        string pPropertyName, 
        INamingObject pParentNamingObject,
        DESTypeConverter pTypeConverter) : base(pOwner, pAllowNoControl, pPropertyName, pParentNamingObject) {
      fTypeConverter = pTypeConverter;
    }
    /// <summary>
    /// This constructor runs the base constructor without arguments, so all state comes from
    /// pSource.
    /// </summary>
    public ThirdPartyControlConnection (ControlConnection pSource, DESTypeConverter pTypeConverter) {
      fTypeConverter = pTypeConverter;
      CopyFrom(pSource);
    }

    /// <summary>
    /// Creates a new instance with the same values as this one.
    /// </summary>
    /// <returns></returns>
    public override object Clone () {
      // This requires the runtime type to have the five-argument constructor. ParentNamingObject
      // is passed as null, and CopyFrom then restores the copied values.
      ThirdPartyControlConnection cc = (ThirdPartyControlConnection) Activator.CreateInstance(GetType(), new object[] {Owner, fAllowNoControl, fPropertyName, null, fTypeConverter});
      cc.CopyFrom(this);
      return cc;
    }

    /// <summary>
    /// Uses the type converter to see if the passed control is supported.
    /// </summary>
    /// <param name="pControl">The Control instance to validate.</param>
    /// <returns></returns>
    public override bool IsValidControl(Control pControl) {
      return fTypeConverter.TestThirdPartyControl(pControl);
    }

    /// <summary>
    /// Reports that the control is not supported by the DataType of the converter.
    /// </summary>
    /// <param name="pControl"></param>
    protected override void ValidateControlException(Control pControl) {
      // Uses ControlInstance.ID, so it expects a control to be connected.
      throw new DESException("The property " + GetName() + fPropertyName 
        + " contains the control " + ControlInstance.ID + ". The DataType is set to [" 
        + fTypeConverter.Name + "] which does not support this control.") ;
    }


  }


  /// <summary>
  /// Maintains a list (ArrayList) of Control objects inside a property or collection that
  /// manages the Control.
  /// </summary>
  public class ControlConnectionCollection : ArrayList {
    protected Control fOwner;
    protected INamingObject fParentNamingObject;
    protected Type fControlConnectionType;
    protected string fPropertyName = "";
    protected bool fAllowNoControl = true;

    /// <summary>
    /// The default constructor.
    /// </summary>
    /// <param name="pControlConnectionType"></param>
    /// <param name="pOwner"></param>
    /// <param name="pPropertyName"></param>
    /// <param name="pAllowNoControl"></param>
    /// <param name="pParentNamingObject"></param>
    public ControlConnectionCollection (
      Type pControlConnectionType,
      Control pOwner, 
      string pPropertyName,
      bool pAllowNoControl, 
      INamingObject pParentNamingObject) {
        fControlConnectionType = pControlConnectionType;
        fOwner = pOwner;
        fPropertyName = pPropertyName;
        fAllowNoControl = pAllowNoControl;
        fParentNamingObject = pParentNamingObject;
    }

    /// <summary>
    /// The owner of the collection.
    /// </summary>
    public Control Owner {
      get {return fOwner;}
    }

    /// <summary>
    /// The PropertyName of the collection, as set in the constructor.
    /// </summary>
    public string PropertyName {
      get {return fPropertyName; }
    }

    /// <summary>
    /// The AllowNoControl flag set in the constructor.
    /// </summary>
    public bool AllowNoControl {
      get {return fAllowNoControl;}
    }
    /// <summary>
    /// The ParentNamingObject set in the constructor.
    /// </summary>
    public INamingObject ParentNamingObject {
      get { return fParentNamingObject;}
    }
    /// <summary>
    /// Returns the Type of the Class to verify it is a subclass of before adding
    /// it to the collection.
    /// </summary>
    public Type ControlConnectionType {
      get {return fControlConnectionType;}
    }

    /// <summary>
    /// Adds the object to the collection.  Verifies that pObj is a subclass of <see cref="ControlConnectionType">ControlConnectionType</see>.
    /// It also sets the Owner, AllowNoControl, and ParentNamingObject in the ControlConnection
    /// object and then calls the base class to add the object to the collection.
    /// <para>If the PropertyName in the ControlConnection object is empty, it sets it
    /// to <see cref="PropertyName">PropertyName</see>. It then appends to it a zero-based index based on the object's
    /// position in the collection.</para>
    /// </summary>
    /// <param name="pObj"></param>
    /// <returns>The index where the object was added.</returns>
    public override int Add(object pObj) {
      // IsAssignableFrom also accepts subclasses. A null pObj throws a NullReferenceException
      // here, before the ArgumentException.
      if ( fControlConnectionType.IsAssignableFrom(pObj.GetType()) ) {
        ControlConnection cc = (ControlConnection) pObj;
        cc.Owner = fOwner;
        cc.fAllowNoControl = fAllowNoControl;
        cc.ParentNamingObject = fParentNamingObject;
        // The index comes from base.Add, so the suffix matches the slot. For example, "Targets" at
        // slot 2 becomes "Targets[2]".
        int k = base.Add(pObj);
        if (cc.PropertyName.Length == 0) {
          cc.PropertyName = fPropertyName;
        }
        // A name that already has a suffix gains another, so re-adding an object stacks suffixes
        // unless the name is restored afterward.
        cc.PropertyName = cc.PropertyName + "[" + k.ToString() + "]";
        return k;
      } else {
        throw new ArgumentException("The object passed to the " + fPropertyName + 
          " property is not a subclass of " + fControlConnectionType.FullName + ".");
      }
    }

    /// <summary>
    /// Creates an object, as a subclass of ControlConnection, using ControlConnectionType,
    /// sets the ControlID and adds it to the list.
    /// </summary>
    /// <param name="pControlID"></param>
    /// <returns></returns>
    public virtual int Add(string pControlID) {
      object[] p = new object[] {this.fOwner, fAllowNoControl, fPropertyName, fParentNamingObject};
      // ControlConnectionType needs a public (Control, bool, string, INamingObject) constructor;
      // ThirdPartyControlConnection lacks one.
      ControlConnection cc = (ControlConnection) Activator.CreateInstance(fControlConnectionType, p);
      cc.ControlID = pControlID;
      int k = base.Add(cc);
      cc.PropertyName = cc.PropertyName + "[" + k.ToString() + "]";
      return k;
    }
    /// <summary>
    /// Creates an object, as a subclass of ControlConnection, using ControlConnectionType,
    /// sets the ControlInstance and adds it to the list.
    /// </summary>
    /// <param name="pControlInstance"></param>
    /// <returns></returns>
    public virtual int Add(Control pControlInstance) {
      object[] p = new object[] {this.fOwner, fAllowNoControl, fPropertyName, fParentNamingObject};
      ControlConnection cc = (ControlConnection) Activator.CreateInstance(fControlConnectionType, p);
      cc.ControlInstance = pControlInstance;
      int k = base.Add(cc);
      cc.PropertyName = cc.PropertyName + "[" + k.ToString() + "]";
      return k;
    }



    /// <summary>
    /// Adds the ControlConnection objects of the passed collection to this collection,
    /// keeping the PropertyName of each.
    /// </summary>
    /// <param name="pCol"></param>
    public virtual void CopyFrom(ControlConnectionCollection pCol) {
      string sPropName;
      foreach (ControlConnection cc in pCol) {
        // Because Add changes the name, the source name is restored after each add. The same
        // objects then sit in both collections, now owned by this collection's owner.
        sPropName = cc.PropertyName;  // save this, because Add changes it.
        Add((object) cc);
        cc.PropertyName = sPropName;
      }
    }
}
  /// <summary>
  /// Used to maintain a list of Type objects.  The <see cref="Add">Add</see> method
  /// verifies that it is a valid type before it is added.
  /// </summary>
  public class TypeCollection : ArrayList {
    /// <summary>
    /// Adds the pType to the collection if it is of type System.Type.
    /// If it is not, it will throw an exception with an explanation.
    /// </summary>
    /// <param name="pType">The object</param>
    /// <returns>The index where the type is added.</returns>
    public override int Add(object pType) {
      if (pType is Type) {
        return base.Add(pType);
      } else {
        throw new ArgumentException("Attempting to add an object to TypeCollection that is not the class 'Type'.");
      }
    }

    /// <summary>
    /// Returns true if any of the types stored here are assignable from the passed type.
    /// <para>
    /// This is used to check if a control is a valid Control and it allows for derived classes.
    /// </para>
    /// </summary>
    /// <param name="pType"></param>
    /// <returns></returns>
    public bool Match(Type pType) {
      if (Count > 0) {
        bool match = false;
        // Stops at the first stored type that is the same as, or a base of, pType. An empty list
        // always gives false.
        for (int i = 0; !match && i < Count; i++) {
          Type tfrom = (Type) this[i];
          if (tfrom.IsAssignableFrom(pType)) {
            match = true;
          }

        }
        return match;
      }
      return false;
    }
  }
}
