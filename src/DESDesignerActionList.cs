using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Web.UI;

namespace GarlaNia.DES {
    /// <summary>
    /// Default treatment for most DES High-level controls as it provides the Edit Properties and
    /// Documentation actions. Other controls may add their own actions.
    /// </summary>
    public class DESDesignerActionList : DesignerActionList {
       /// <summary>
       /// Reference to the DESDesigner for this control.
       /// </summary>
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       protected BaseDESDesigner fDesigner;
       /// <summary>
        /// The control the designer is associated with.
       /// </summary>
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       protected Control fControl = null;
       /// <summary>
       /// The type of the control.
       /// </summary>
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       protected Type fControlType = null;

       /// <summary>
       /// The service we query to make changes to properties.
       /// </summary>
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       protected IComponentChangeService fComponentChangeService;

       /// <summary>
       /// Constructor.
       /// </summary>
        /// <param name="pParent">Reference to the DES Designer class.</param>
       public DESDesignerActionList(BaseDESDesigner pParent) : base(pParent.Component) {
          fDesigner = pParent;
          fControlType = pParent.Component.GetType();
          // The cast requires the designed component to be a System.Web.UI.Control, which ID and
          // InAJAXUpdate depend on.
          fControl = (Control) pParent.Component;
       }

       /// <summary>
       /// Returns the DES BaseDESDesigner class for this list
       /// </summary>
       public BaseDESDesigner Designer {
          get {
             return fDesigner;
          }
       }

       /// <summary>
       /// The Smart Task panel list of properties, events, methods, and other items that drive commands.
       /// </summary>
       /// <returns></returns>
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       public override DesignerActionItemCollection GetSortedActionItems() {
          DesignerActionItemCollection items = new DesignerActionItemCollection();

          string sProductName;
          // The license ID comes from the designer, so the licensing item appears exactly when
          // OnPaint draws the error bitmap for a missing license. It does not depend on
          // fDesignModeErrorMessage.
          bool bHasLicense = BaseDESDesigner.CheckProductLicenseInfo ( Designer.GetProductLicenseID(fControl), out sProductName);
          if ( ! bHasLicense ) {
             items.Add ( new DesignerActionMethodItem(this,
                "ShowDesignModeError", "LICENSING ERROR...", // GLOBALIZATION: DES Designer Action List
                "", 
                "Details about the licensing error", true) );
          }
          // PageSecurityValidator and PageManager get no ID item, and so no InAJAXUpdate item
          // either.
          if ( ! (fControl is PageSecurityValidator) && !(fControl is PageManager) ) {
             items.Add(new DesignerActionPropertyItem("ID", "Control ID", "", // GLOBALIZATION: DES Designer Action List
                "A unique name for this control. It is assigned to the ID property."));
             // The InAJAXUpdate getter casts to IControlSupportsAJAXPanels, so the item is only
             // listed for controls that implement it.
             if (fControl is IControlSupportsAJAXPanels) {
                items.Add(new DesignerActionPropertyItem("InAJAXUpdate", "Involved in an AJAX Update", "", // GLOBALIZATION: DES Designer Action List
                   "(Propertyname: InAJAXUpdate) Set to true when this control is updated by an AJAX update, even if its indirectly used by another DES control that is in an AJAX Update.")
                );
             }
          }

          // The hooks run in this order, so subclass items come between the ID items and the "End"
          // category items.
          this.AddCategoryNames ( items );
          this.AddPropertyItems ( items );
          this.AddCommands ( items );

          if (fControl is IExpandedPropertiesEditor) {
             items.Add(new DesignerActionMethodItem(this,
                "ShowExpandedPropertiesEditor", "Expanded Properties Editor...", // GLOBALIZATION: DES Designer Action List
                "End", 
                "The Properties Editor.",true));
          }
          // With the base UserGuideID, which returns the license ID, the documentation items only
          // appear when GetProductLicenseID is 0 or higher. That includes the base designer's 0,
          // which opens the General Features Guide.
          if ( UserGuideID() > -1 ) {
             items.Add(new DesignerActionMethodItem(this,
                "ShowControlDocumentation", "Help on this Control...", // GLOBALIZATION: DES Designer Action List
                "End", 
                "Opens the PDF document for this control",false));
             items.Add(new DesignerActionMethodItem(this,
                "ShowGeneralFeaturesDocumentation", "General Features Guide...", // GLOBALIZATION: DES Designer Action List
                "End", 
                "Documentation on topics used by all controls including AJAX, Style Sheets, and the General Settings Editor.",false));
          }
          return items;
       }

       /// <summary>
       /// Override to add custom category names to the sorted list.
       /// </summary>
       /// <param name="pItems"></param>
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       protected virtual void AddCategoryNames ( DesignerActionItemCollection pItems ) {
       }
       
       /// <summary>
       /// Override to add custom property names to the sorted list.
       /// </summary>
       /// <param name="pItems"></param>
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       protected virtual void AddPropertyItems ( DesignerActionItemCollection pItems ) {
       }

       /// <summary>
       /// Override to add custom commands to the sorted list.
       /// </summary>
       /// <param name="pItems"></param>
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       protected virtual void AddCommands ( DesignerActionItemCollection pItems ) {
       }
       /// <summary>
       /// Sets a property in a control and performs the correct calls to the
       /// IComponentChangeService to make this work in the change-managing environment.
       /// If there is a problem triggered by a circular reference of controls (control A is governed by
       /// control B and you change control B at designtime), we will stop from showing the error message
       /// dialog. We provide improved handling.
       /// </summary>
        /// <param name="pObjectToChange">The object, which is a control of some kind, that is being changed.</param>
        /// <param name="pPropName">The property name to change.</param>
        /// <param name="pValue">The value it will be set to.</param>
       public void SetPropertyValue(object pObjectToChange, string pPropName, object pValue) {
          // A cancelled checkout skips the set and also skips AfterPropertyChange, so
          // OnComponentChanged is never raised without a matching OnComponentChanging.
          if (  BeforePropertyChange(pObjectToChange) ) {
             PropertyDescriptor descriptor = TypeDescriptor.GetProperties(pObjectToChange)[pPropName];
             descriptor.SetValue(pObjectToChange, pValue);
             this.AfterPropertyChange(pObjectToChange);
          }
       }

       /// <summary>
       /// Prepares for property changes. All property changes that involve the fControl parameter
       /// must be wrapped with AfterPropertyChange. This requires that both methods are called
       /// or you get an loud error. Normally, if pObjectToChange == fControl, just go ahead and change
       /// that control and skip all of this logic.
       /// If there is a problem triggered by a circular reference of controls (control A is governed by
       /// control B and you change control B at designtime), we will stop from showing the error message
       /// dialog.
       /// </summary>
        /// <param name="pObjectToChange">The object about to change.</param>
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       protected bool BeforePropertyChange(object pObjectToChange) {
          // For the designed control itself, no change-service notifications are raised here, and
          // AfterPropertyChange skips it the same way. The property is set through its
          // PropertyDescriptor in SetPropertyValue.
          if (pObjectToChange == fControl)  return true;
          
          // Only do this for property changes to other components, which will not trigger
          // core HTML output. We'll call it for everything else too and stop RefreshDesignTimeHtml
          // from actually doing anything in that case.
          if (fComponentChangeService == null) 
             fComponentChangeService = (IComponentChangeService) GetService(typeof(IComponentChangeService));
          try {
             // The change is reported against fControl, not pObjectToChange, so edits to other
             // objects are tracked under this designer's component.
             fComponentChangeService.OnComponentChanging(fControl,null);
          } catch (CheckoutException e) {
             // CheckoutExceptions are the only errors we observe and end the method.
             // all others are genuine errors.
             if (e == CheckoutException.Canceled) return false;
             else throw e;
          }

          return true;
       }
       /// <summary>
        /// Call this after BeforePropertyChange and after making your property changes.
        /// If you changed pObjectToChange and it is not fControl, we won't RefreshDesignTime and
        /// as such you can do as many property changes as you want without triggering HTML output.
        /// The net result is a superior speed increase.
       /// </summary>
        /// <param name="pObjectToChange">The object that changed.</param>
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       protected void AfterPropertyChange(object pObjectToChange) {
          // Optimize for changes to other controls first.
          if (pObjectToChange != fControl)  { 
             if (fComponentChangeService != null) {
                fComponentChangeService.OnComponentChanged(fControl, null, null, null);
             } else {
                throw new ArgumentException(@"Must call BeforePropertyChange first.");
             }
          }
       }

       #region SortedAction List Commands

       /// <summary>
       /// Property "ID", Name of control exposed as a sorted action item.
       /// </summary>
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       public string ID {
          get {
             return fControl.ID;
          }
          set {
             // Whitespace-only IDs are rejected. A null value would throw NullReferenceException
             // at Trim before reaching the ArgumentException.
             if (value.Trim().Length > 0) {
                this.SetPropertyValue(fControl, "ID", value);
             }
             else {
                throw new ArgumentException( "The ID cannot be blank.");
             }
          }
       }

       /// <summary>
       /// Property "InAJAXUpdate", exposed as a sorted action item.
       /// </summary>
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       public bool InAJAXUpdate {
          get {
             return ((IControlSupportsAJAXPanels)fControl).InAJAXUpdate;
          }
          set {
             this.SetPropertyValue(fControl, "InAJAXUpdate", value);
          }
       }

       /// <summary>
       /// Method "ShowExpandedPropertiesEditor", exposed as a sorted action item.
       /// </summary>
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       public void ShowExpandedPropertiesEditor() {
          fDesigner.OnEditProperties(null,null);
       }

       /// <summary>
       /// Method "ShowDesignModeError", exposed as a sorted action item.
       /// </summary>
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       public void ShowDesignModeError() {
          fDesigner.ShowDesignModeError();
       }

       /// <summary>
       /// Method "ShowControlDocumentation", exposed as a sorted action item.
       /// </summary>
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       public void ShowControlDocumentation() {
          // The cases follow the product license IDs from CheckProductLicenseInfo, plus 0 and 10.
          // Any other ID opens nothing.
          switch ( UserGuideID() ) {
             case 0 : // Page Manager
                PageManagerDesigner.RunProductFile("General Features Guide.pdf", ""); // GLOBALIZATION: no loc needed
                break;
             case 1: // Professional Validation
             case 2: // More Validators
                PageManagerDesigner.RunProductFile("Validation Users Guide.pdf", ""); // GLOBALIZATION: no loc needed
                break;
             case 3: // TextBoxes
                PageManagerDesigner.RunProductFile("TextBoxes Users Guide.pdf", ""); // GLOBALIZATION: no loc needed
                break;
             case 4: // Interactive Pages
                PageManagerDesigner.RunProductFile("Interactive Pages Users Guide.pdf", ""); // GLOBALIZATION: no loc needed
                break;
             case 5: // Input Security
                PageManagerDesigner.RunProductFile("Input Security Users Guide.pdf", ""); // GLOBALIZATION: no loc needed
                break;
             case 6: // Date and Time
                PageManagerDesigner.RunProductFile("Date and Time Users Guide.pdf", ""); // GLOBALIZATION: no loc needed
                break;
             case 10: // Dynamic Data
                PageManagerDesigner.RunProductFile("DynamicData" + Path.DirectorySeparatorChar + "Dynamic Data Users Guide.pdf", ""); // GLOBALIZATION: no loc needed
                break;
          }
       }

       /// <summary>
       /// Method "ShowGeneralFeaturesDocumentation", exposed as a sorted action item.
       /// </summary>
       [Browsable(false)]
       [EditorBrowsable(EditorBrowsableState.Never)]
       public void ShowGeneralFeaturesDocumentation() {
          PageManagerDesigner.RunProductFile("General Features Guide.pdf", ""); // GLOBALIZATION: no loc needed
       }

       #endregion

       /// <summary>
       /// Return the Product License ID used to select the user's guide for this control.
       /// </summary>
       [EditorBrowsable(EditorBrowsableState.Never)]
       [Browsable(false)]
       protected virtual int UserGuideID() {
          // The guide is chosen by the license ID unless a subclass overrides this. A negative
          // value hides both documentation items.
          return fDesigner.GetProductLicenseID(fControl);
       }
    }
}
