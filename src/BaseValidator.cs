using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Security.Permissions;
using System.Collections.Generic;

#pragma warning disable 1591

namespace GarlaNia.DES
{
   //
   // BaseValidator
   //

   /// <summary>
   /// Description: This is an abstract validation control designed for all validatino controls.
   /// All properties and methods that change with subclasses will be made virtual and all functionality available
   /// to this class.
   /// </summary>
   [Designer(typeof(DES.BaseValidatorDesigner))]
   [ControlBuilder(typeof(DES.BaseValidatorControlBuilder))]
   [ToolboxBitmap(typeof(GarlaNia.DES.BaseValidator),"Validation.StndValToolIcon.bmp")]
   [
      PersistChildren(false),
      ParseChildren(true) 
   ]
   [
      CategoryOrder("Control ID|Condition|Error Messages|Appearance|When to use|Behavior|Client side evaluation"),
   ]
   abstract public class BaseValidator : WebControl, INamingObject, IControlSupportsAJAXPanels, IRenderAtDesignTime, IDESTypeConverter,
      IRenderOnDemand, IExpandedPropertiesEditor, IGetDataConnections, IViewStateMgr
   {
      protected bool fInDesignModeB = false;
      protected bool fInAJAXUpdate = false;

      protected BaseValidatorAction fValidatorAction = null;

      //Associations
      protected ControlConnectionCollection fExtraControlsToRunThisAction;

      protected ScriptBuilder fOutputInitFunction;
      protected ViewStateMgr fViewStateMgr;

      private InAJAXUpdateModified fInAJAXUpdateModified;
      // The constructor must be very light weight - can't do too much work, because when saving a file from Visual Studio .NET
      // it loads each control to get its properties and methods
      public BaseValidator() : base()
      {
         // The base CreateAction returns null, so subclasses must override it or assign
         // ValidatorAction before validating.
         fValidatorAction = CreateAction();
      }

      // Control ID
      //   * ID

      //
      // ID
      //
      [
         Category("Control ID"),
         // OrderedPropertyTabRules is a custom attribute specific to the VS2008 designer
         OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 0)
      ]
      public override string ID
      {
         get { return base.ID; }
         set { base.ID = value; }
      }

      // Validator Setup
      //   * InAJAXUpdate
      //   * ValidatorAction property

      //
      // InAJAXUpdate
      //
      [
         DefaultValue(false),
         Category("Behavior"),
         Description("When true, the Validator, or any control that it evaluates, will be part of a block of HTML that is being updated by an AJAX callback."),
         // OrderedPropertyTabRules is a custom attribute specific to the VS2008 designer
         OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)
      ]
      public virtual bool InAJAXUpdate
      {
         get {return fInAJAXUpdate;}
         set {fInAJAXUpdate = value;}
      }

      //
      // ValidatorAction
      //
      [ 
         Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
      ]
      public virtual BaseValidatorAction ValidatorAction
      {
         get {return fValidatorAction;}
         set {
            // Subclasses that fix their action make this setter throw instead of silently ignoring
            // the value.
            if (CanSetValidationAction)
            {
               fValidatorAction = value;
               // transfer the owner property
               if (fValidatorAction != null)
                  fValidatorAction.Owner = this;
            } 
            else
               throw new ArgumentException("This Validator class does not permit changing the ValidatorAction property. Choose another Validator class or provide a custom event handler with the ServerCondition event handler.");
         }
      }

      // Runtime settings
      //   * EnableViewState


      //
      // EnableViewState
      //
      [
         Category("Behavior"),
         // OrderedPropertyTabRules is a custom attribute specific to the VS2008 designer
         OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 350)
      ]
      public override bool EnableViewState
      {
         get { return base.EnableViewState; }
         set
         {
            base.EnableViewState = value;
         }
      }

      //
      // SkinID
      //
      [
         Category("Appearance"),
         // OrderedPropertyTabRules is a custom attribute specific to the VS2008 designer
         OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 150)
      ]

      public override string SkinID
      {
         get { return base.SkinID; }
         set { base.SkinID = value; }
      }
      //
      // EnableTheming
      //
      [
         Category("Appearance"),
         // OrderedPropertyTabRules is a custom attribute specific to the VS2008 designer
         OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 160)
      ]
      public override bool EnableTheming
      {
         get { return base.EnableTheming; }
         set { base.EnableTheming = value; }
      }


      // When to use
      //   ExtraControlsToRunThisAction

      //
      //  ExtraControlsToRunThisAction Associations
      //
      [
         Category("When to use"),
         Description("A list of controls that also run this action in addition to those already identified in the Condition."),
         Editor(typeof(ControlConnectionCollectionEditor), typeof(UITypeEditor)),
         Bindable(false),     // 021820120 - do not show in Data Bindings
         MergableProperty(false),
         // OrderedPropertyTabRules is a custom attribute specific to the VS2008 designer
         OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 200),
         TypeConverter(typeof(ControlConnectionCollectionConverter)),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
         PersistenceMode(PersistenceMode.InnerProperty)
      ]
      public virtual ControlConnectionCollection ExtraControlsToRunThisAction
      {
         get
         {
            if (fExtraControlsToRunThisAction == null)
               fExtraControlsToRunThisAction = new ControlConnectionCollection(
                  typeof(ControlConnection), this, "ExtraControlsToRunThisAction", true, this);
            return fExtraControlsToRunThisAction;
         }
      }

      // Read-Only
      //   * IsValid


      //
      // IsValid
      //
      [
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
         Browsable(false)
      ]
      public virtual bool IsValid 
      {
         get
         {
            // Throws a DESException rather than a NullReferenceException when no action is
            // assigned.
            CheckValidatorActionProperty();
            return fValidatorAction.IsValid;
         }
         set
         {
            CheckValidatorActionProperty();
            fValidatorAction.IsValid = value;
         }
      }
      //
      // HasValidated
      //
      [
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
         Browsable(false)
      ]
      public bool HasValidated 
      {
         get
         {
            CheckValidatorActionProperty();
            return fValidatorAction.HasValidated;
         }
      }
      //
      // Returns true if the ValidatorAction property can be set to a different object
      // More specifically - overridding classes should allow ValidationAction to change.
      //
      [
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
         Browsable(false)
      ]
      virtual protected bool CanSetValidationAction
      { 
         get { return true; }
      }
      //
      // ParentNamingObject
      //
      [
         Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
      ]
      public INamingObject ParentNamingObject
      {
         get { return null; }
         set {}
      }
     
      // Methods

      #region "Capabilities"
      //
      // Validate
      //
      public virtual void Validate()
      {
         // A disabled or hidden validator skips validation entirely, leaving IsValid at its
         // previous value.
         if (!Enabled || !Visible)
            return;
         CheckValidatorActionProperty();
         // Settings are copied from the control into the action before Prepare so the evaluation
         // sees the current values.
         TransferProperties();
         TransferPropertiesFromControl();
         try
         {
            fValidatorAction.Prepare();
            this.ValidatorAction.Validate();
         }
         finally
         { 
            // In a finally block so the prepared state is cleared even when Validate throws,
            // leaving the next Prepare to begin from a clean state.
            fValidatorAction.ClearPrepared(); 
         }
      }
      //
      // ValidateGroup
      //
      public virtual void ValidateGroup(string pGroup)
      {
         if (!Enabled || !Visible)
            return;
         CheckValidatorActionProperty();
         TransferProperties();
         TransferPropertiesFromControl();
         try
         {
            fValidatorAction.Prepare();
            // Same steps as Validate, but evaluation is limited to the given validation group.
            this.ValidatorAction.Validate(pGroup);
         }
         finally
         { 
            fValidatorAction.ClearPrepared(); 
         }
      }

      #endregion

      //
      // CreateAction
      //
      virtual protected BaseValidatorAction CreateAction()
      {
         // Default of null means this base class has no action until a subclass supplies one.
         return null;
      }
      // Checks to see if the ValidatorAction property is set. 
      virtual protected void CheckValidatorActionProperty()
      {
         if (this.ValidatorAction == null)
            throw new DESException(Globals.GetControlName(this) + " lacks an object in the ValidatorAction property. It is required.");
      }

      protected override void OnPreRender(EventArgs pE)
      {
         base.OnPreRender(pE);
         // 02112010 - if in callback of any type, try to update this control, if its part of a larger update.
         if (HttpContext.Current != null)
            Globals.Page.AJAXManager.ControlInAJAXUpdate(this);  // does nothing if this control does not support AJAX

         // must be done to support page validators that are created on demand in OnPreRender.
         PrepareActionAndCondition();
         // in DesignMode, DES script references are always renderred so that the Control Validator tools
         // can work without server-side evaluation. So the action must always load.
         if (fInDesignModeB ||
             ((fValidatorAction.Enabled || fValidatorAction.SupportClientSideLookupByID) && fValidatorAction.ProperlySetup()))
         {
            fValidatorAction.AddToPage(fInDesignModeB);
         }

         // this last call is provided for controls that must wait until the textboxes and validation have been setup
         // to do their own setup.
         fValidatorAction.SetupComplete = true;

         if (!fInDesignModeB)
         {
            AJAXManager manager = AJAXManager.Current;
            // During an AJAX callback the page is not fully re-rendered, so the client-side object
            // is rebuilt and sent as callback script to restore the browser check.
            if (manager.InCallback && manager.ControlInAJAXUpdate(this))
            {
               fOutputInitFunction = new ScriptBuilder();
               fValidatorAction.CreateClientSideObject(fOutputInitFunction, "");
               manager.AddScriptToCallback(this, fOutputInitFunction, ScriptFunction.DES_InitActionCB, AJAXManager.cValidatorOrder);
            }
         }
      }
      protected override void Render(HtmlTextWriter pWriter)
      {
         base.Render(pWriter);
         if (HttpContext.Current != null)
            AJAXManager.Current.OutputScriptsFromRender(this, pWriter);
      }

      //
      // PrepareActionAndCondition
      //
      public virtual void PrepareActionAndCondition()
      {
         if (!Enabled)
         {
            // A disabled validator disables its action and condition too, and skips the
            // preparation below, so no setup exception is raised for a missing action.
            if (fValidatorAction != null)
            {
               fValidatorAction.Enabled = false;
               if (fValidatorAction.Condition != null)
                  fValidatorAction.Condition.Enabled = false;
            }
            return;
         }

         CheckValidatorActionProperty();
         TransferProperties();
         TransferPropertiesFromControl();

         // Ensures that all elements in the action and condtion are prepared (enabled
         // and the ChildControlIDs are converted into controls)
         // Do this even if this control is invisible - this is necessary to prevent
         // any viewstate errors.
         fValidatorAction.ClearPrepared(); 
         // Assumes the action has a condition; a null condition throws here.
         fValidatorAction.Condition.ClearPrepared();
         fValidatorAction.Prepare();

      }

      //
      // TransferProperties
      //
      virtual protected void TransferProperties()
      {
         // Cleared before copying so repeated calls, one per Validate or PreRender, never pile up
         // duplicate connections.
         fValidatorAction.ExtraControlsToRunThisAction.Clear();
         fValidatorAction.ExtraControlsToRunThisAction.CopyFrom(ExtraControlsToRunThisAction);
      }
      //
      // TransferPropertiesFromControl - allow it for subclasses that must relay
      // properties from the control to the action
      //
      virtual protected void TransferPropertiesFromControl()
      {
      }

   // Event Handlers
   //   * OnLoad
   //   * OnUnload
   //   * TransferMessages
   
      override protected void OnLoad(EventArgs pE)
      {
         base.OnLoad(pE);

         // Registers with the page so that page-level validation can find this validator; OnUnload
         // removes it again.
         Globals.Page.AddValidator(this);

         
         // transfer the owner to the options
         int iX = 0;
         foreach (ControlConnection List in ExtraControlsToRunThisAction)
         {
            List.Owner = this;
            // Each connection gets its indexed property path, for example
            // "ExtraControlsToRunThisAction[2]" for the third entry.
            List.PropertyName = "ExtraControlsToRunThisAction[" + iX.ToString() + "]";
            iX ++;
         }

      }
      override protected void OnUnload(EventArgs e)
      {
         base.OnUnload (e);
         Globals.Page.RemoveValidator(this);

         if (fValidatorAction != null)
            fValidatorAction.fPage = null;
      }

      //
      // TransferMessages - for webforms only
      //
      internal virtual void TransferMessages()
      {
         // After OnPreRender has marked setup complete, the properties were already transferred
         // and are not copied again.
         if (!fValidatorAction.SetupComplete)
         {
            TransferProperties();
            TransferPropertiesFromControl();
         }
         
      }

   // Properties at Design Time
   //   * DESTypeConverter

   #region " DESTypeConverter"
      //
      // DESTypeConverter
      //

      [
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
         Browsable(false)
      ]
      virtual public DESTypeConverter DESTypeConverter
      {
         get
         {
            if (this.ValidatorAction != null && this.ValidatorAction.Condition != null)
            {
               // Properties are transferred first so the condition reflects the control's current
               // settings before its converter is returned.
               TransferProperties();
               return this.ValidatorAction.Condition.DESTypeConverter;
            }
            else
               return null;
         }
         set
         {
            if (this.ValidatorAction != null && this.ValidatorAction.Condition != null)
               this.ValidatorAction.Condition.DESTypeConverter = value;
         }
      }

      public bool HasDESTypeConverterAssigned()
      {
         return ((this.ValidatorAction != null && this.ValidatorAction.Condition != null) && this.ValidatorAction.Condition.HasDESTypeConverterAssigned());
      }

   #endregion

      // The next two exist to give the dsign-time feature all the right calls so the control displays correctly

      //
      // RenderAtDesignTime - do what OnPreRender does
      //
      public void RenderAtDesignTime()
      {
         try
         {
            // The flag is reset in finally so a failing render never leaves the control stuck in
            // design mode.
            fInDesignModeB = true;
            // Child controls are cleared so repeated design-time renders do not accumulate them.
            this.Controls.Clear();
            OnPreRender(EventArgs.Empty);
         }
         finally
         {
            fInDesignModeB = false;
         }
      }

      public virtual string GetName()
      {
         return Globals.GetControlName(this) + ".";
      }

      [ Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
      ]
      public virtual ViewStateMgr ViewStateMgr
      {
         get
         {
            if (fViewStateMgr == null)
               fViewStateMgr = new ViewStateMgr(this, ViewState);
            return fViewStateMgr;
         }
      }
      protected override void LoadViewState( object pSavedState )
      {
         // The manager unwraps its own saved data before the base WebControl state is loaded;
         // SaveViewState wraps in the matching reverse order.
         base.LoadViewState(ViewStateMgr.LoadViewState(pSavedState));
      }
      protected override  object SaveViewState()
      {
         return ViewStateMgr.SaveViewState(base.SaveViewState());
      }

      // IControlSupportsAJAXPanels

      public virtual void SetChildrenInAJAXUpdate()
      {
         if (fExtraControlsToRunThisAction != null)
            foreach (ControlConnection wrapper in fExtraControlsToRunThisAction)
               AJAXManager.MarkInAJAXUpdate(wrapper.ControlInstance);
      }

      public virtual void GetConnectedControls(UniqueControls pControls)
      {
         if (fExtraControlsToRunThisAction != null)
            foreach (ControlConnection wrapper in fExtraControlsToRunThisAction)
            {
               wrapper.Owner = this;
               pControls.Add(wrapper.ControlInstance);
            }
      }

      [
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
         EditorBrowsable(EditorBrowsableState.Never),
         Browsable(false)
      ]
      public InAJAXUpdateModified InAJAXUpdateModified
      {
        get { return fInAJAXUpdateModified; } 
        set { fInAJAXUpdateModified = value; } 
      }

      // GetDataConnections
      public virtual void GetDataConnections(List<BaseDataConnection> pConnections, bool pSearchEverywhere)
      {
         // Connections are reported only for a full search, and only when the collection already
         // exists, so it is never created just to be read.
         if (pSearchEverywhere && fExtraControlsToRunThisAction != null)
            foreach (ControlConnection wrapper in ExtraControlsToRunThisAction)
            {
               wrapper.Owner = this;
               pConnections.Add(wrapper);
            }
      }

      // IExpandedControls

      public virtual ExpandedPropertiesEditorForm.ControlDescription GetExpandedPropertiesDescription()
      {
         return new ExpandedPropertiesEditorForm.ControlDescription(this.GetType().Name, "Validator_Icon");
      }

      // IRenderOnDemand
      public void RenderOnDemand(HtmlTextWriter pWriter)
      {
         EnsureChildControls();
         // Runs OnPreRender directly so the action is prepared and its scripts registered even
         // when rendering outside the normal page lifecycle.
         OnPreRender(EventArgs.Empty);
         RenderControl(pWriter);
      }
   } // BaseValidator
}
