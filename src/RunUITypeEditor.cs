using System;
using System.Web.UI;
using System.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Collections;

namespace GarlaNia.DES
{
   /// <summary>
   /// Some controls, like Select, require a Collection editor.  This class allows
   /// the designer to run the collection editor in a scenario where there isn't
   /// necessarily a real component and Site (IServiceProvider).
   /// 
   /// NOTE: Its IServiceProvider is not a full functional service provider.  It is there
   /// to provide services that are common in these designers.  I do NOT use it to provide
   /// full support of the objects it provides.
   /// </summary>
   public class RunUITypeEditor : IWindowsFormsEditorService, ITypeDescriptorContext, IServiceProvider
   {
      #region Fields

      BaseDESDesigner fDesigner;
      IComponentChangeService fComponentChangeSvc;
      PropertyDescriptor fTargetProperty;
      bool fChanged = false;
      System.Web.UI.Control fControl;
      private bool fAllowOnComponentChanging;

      #endregion

      #region Constructors

      /// <summary>
      /// Constructor you use for a system that doesn't require editing a collection property.
      /// </summary>
      /// <remarks>
      ///   To use: <code>
      ///         RunUITypeEditor rte = new RunUITypeEditor( this );
      ///         UITypeEditor CollectionEditor =  (UITypeEditor) TypeDescriptor.GetEditor( typeof(DateConstraint), typeof( UITypeEditor ) );
      ///         object item = CollectionEditor.EditValue( rte, rte, Component );
      /// </code>
      /// </remarks>
      /// <param name="pAltControl">If null, pDesigner.Component is used.</param>
      public RunUITypeEditor(BaseDESDesigner pDesigner, System.Web.UI.Control pAltControl)
      {
         fDesigner = pDesigner;
         // The cast throws InvalidCastException if the designer's component is not a
         // System.Web.UI.Control.
         fControl = (pAltControl == null) ? (System.Web.UI.Control)pDesigner.Component : pAltControl;
      }

      /// <summary>
      /// Use when you have identified to the property to the collection editor for
      /// (the designers must do this internally, even if they don't return it through GetProperties)
      /// </summary>
      /// <remarks>
      ///   To use: <code>
      ///         RunUITypeEditor rte = new RunUITypeEditor( this, faSelections );
      ///         UITypeEditor se = (UITypeEditor)TypeDescriptor.GetEditor( typeof( FormSelect ), typeof(UITypeEditor ) );
      ///         se.EditValue( rte, rte, faSelections );
      /// 
      ///         ....<code>
      /// 
      /// Note: this algorithm handles either the Component, which must be
      /// a WebControl, or any property that implements ICollection).
      /// </remarks>
      public RunUITypeEditor(BaseDESDesigner pDesigner, PropertyDescriptor pProp, System.Web.UI.Control pAltControl)
      {
         fDesigner = pDesigner;
         fControl = (pAltControl == null) ? (System.Web.UI.Control)pDesigner.Component : pAltControl;
         fTargetProperty = pProp;
         if (pProp == null)
         {
            // A null descriptor is replaced by the control's default property, but only when that
            // property's type implements ICollection.
            pProp = TypeDescriptor.GetDefaultProperty(fControl);
            if (pProp != null && typeof(ICollection).IsAssignableFrom(pProp.PropertyType) )
               fTargetProperty = pProp;
         }

         // This throws when no descriptor was given and the control has no default collection
         // property.
         if (fTargetProperty == null) throw new Exception("Need PropertyDescriptor for ICollection property to associate collection edtior with.");
      }

      #endregion

      #region Editing Methods

      public static object EditValue(	BaseDESDesigner pDesigner,
                                        object pControlToChange, string pPropName)
      {
         // The same object serves as both the control to change and the holder of the property.
         return EditValue(pDesigner, pControlToChange, pControlToChange, pPropName);
      }

      /// <summary>
      /// Static method for running a collection editor.
      /// </summary>
      /// <remarks>
      /// Obtains the editor from the property and pass it a
      /// temporary instance of this class to work with, which
      /// provides allowing the property to be edited. 
      /// This way you don't need to create an instance.
      /// If the collection is updated, it does the change
      /// logging, invalidates the control, and refreshes
      /// the web form view to update it.
      /// </remarks>
      /// <param name="pDesigner">the designer of the component</param>
      /// <param name="pObjectWithProperty">the object with the property, that might be different than the control (like AutoConfiguration.Methods)</param>
      /// <param name="pControlToChange">Usually the same as pObjectWithProperty, can be different</param>
      public static object EditValue(	BaseDESDesigner pDesigner,
                                    object pControlToChange,
                                    object pObjectWithProperty, string pPropName)
		{
         PropertyDescriptor pdColl = TypeDescriptor.GetProperties(pObjectWithProperty)[pPropName];
         RunUITypeEditor rte;
         // pControlToChange is used only when the edited object is itself a web control. Otherwise
         // the designer's component is used as the control.
         if (pObjectWithProperty is System.Web.UI.Control)
             rte = new RunUITypeEditor(pDesigner, pdColl, (System.Web.UI.Control)pControlToChange);
         else
            rte = new RunUITypeEditor(pDesigner, pdColl, null);


         UITypeEditor collEditor = pdColl.GetEditor(typeof(UITypeEditor)) as UITypeEditor;
         object oldValue = pdColl.GetValue(pObjectWithProperty);
         object newValue = collEditor.EditValue(rte, rte, oldValue);
         // Collection editors usually change the collection in place and return the same instance,
         // so the reference test alone would miss edits. fChanged, set by the editor through
         // ITypeDescriptorContext.OnComponentChanged, catches those.
         if (rte.fChanged || newValue != oldValue)
         {
            try
            {
                // If source control refuses the checkout, the stored value stays as it was. The
                // control is still refreshed below.
                pdColl.SetValue(pObjectWithProperty, newValue);
            }
            catch (CheckoutException)
            {
            }
         }

         // This raises change notifications only when the editor reported a change. Invalidate
         // then redraws the control whether or not anything changed.
         rte.UpdateControl();
         pDesigner.Invalidate();

         return newValue;
      }


      #endregion

      #region Internal Props

      internal IComponentChangeService ChangeService
      {
         get
         {
            // Only a non-null result is cached. A missing service is looked up again on each
            // access.
            if (fComponentChangeSvc == null)
               fComponentChangeSvc = ( IComponentChangeService ) ((IServiceProvider)this).GetService(typeof(IComponentChangeService));
            return this.fComponentChangeSvc;
         }
      }

      #endregion

      #region ITypeDescriptorContext and IServiceProvider members (Internal interfaces)

      IContainer ITypeDescriptorContext.Container
      {
         // An unsited component has no container, so this is null.
         get { if (fDesigner.Component.Site != null) return fDesigner.Component.Site.Container; else return null; }
      }

      void ITypeDescriptorContext.OnComponentChanged()
      {
         fChanged = true;
      }

      /// <summary>
      /// When the editor reported a change, notifies the change service that the control
      /// is changing and has changed.
      /// </summary>
      public void UpdateControl()
      {
            if (ChangeService == null)
                return;
            if (fChanged)
            {
                try
                {
                    fAllowOnComponentChanging = true;
                    // A null member in both calls reports the whole control as changed, not one
                    // property. Changing must come before Changed.
                    ChangeService.OnComponentChanging(fControl, null);
                    ChangeService.OnComponentChanged(fControl, null, null, null);
                }
                catch (CheckoutException)
                {
                    throw;
                }
            }
      }

      /// <summary>
      /// Notifies the change service that the control is changing, once UpdateControl has allowed it.
      /// Returns false when the checkout was canceled.
      /// </summary>
      /// <returns></returns>
      bool ITypeDescriptorContext.OnComponentChanging()
      {
         // Until UpdateControl sets this flag, calls from the editor return true without notifying
         // anyone. So nothing reaches the change service while the editor is still open;
         // notification happens once, afterwards.
         if (!this.fAllowOnComponentChanging)
            return true;
         if (ChangeService == null) return true;
         try
         {
               ChangeService.OnComponentChanging(fControl, null);
         }
         catch (CheckoutException e)
         {
            // CheckoutException.Canceled is a shared instance, so it is compared by reference.
            // Returning false tells the editor to drop the change; any other checkout failure is
            // rethrown.
            if (CheckoutException.Canceled == e)
               return false;
            else
               throw;
         }

         return true;
      }

      object ITypeDescriptorContext.Instance
      {
         get { return fControl; }
      }

      PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor
      {
         get { return fTargetProperty; }
      }

      object IServiceProvider.GetService(Type pServiceType)
      {
         // The editor asks for these two services through the provider; both are answered by this
         // object.
         if (pServiceType == typeof(ITypeDescriptorContext)
             || pServiceType == typeof(IWindowsFormsEditorService))
            return this;
         // All other services come from the component's site. With no site, every other service is
         // null.
         if (fDesigner.Component.Site != null) return fDesigner.Component.Site.GetService(pServiceType);
         return null;
      }
      #endregion

      #region IWindowsFormsEditorService Members

      /// <summary>
      /// Drop-down style editors get no UI from this provider; only dialog-based editors, through
      /// ShowDialog, can run.
      /// </summary>
      void IWindowsFormsEditorService.CloseDropDown()
      {
      }

      void IWindowsFormsEditorService.DropDownControl(System.Windows.Forms.Control pControl)
      {
      }

      DialogResult IWindowsFormsEditorService.ShowDialog(Form pDialog)
      {
         IUIService uis = (IUIService)((IServiceProvider)this).GetService(typeof(IUIService));
         if (uis != null) return uis.ShowDialog(pDialog);
         // Without IUIService the dialog is shown directly. When fControl is not an IWin32Window,
         // the owner passed is null.
         return pDialog.ShowDialog(fControl as IWin32Window);
      }
      #endregion

      #region Event Handlers
      private void OnEditItems(object sender, EventArgs e)
      {
         // Nothing is edited when the property's current value is null.
         object value = fTargetProperty.GetValue(fControl);
         if (value == null) return;

         // Only a CollectionEditor is run; any other editor type gives null here and is skipped.
         UITypeEditor editor = TypeDescriptor.GetEditor(value, typeof(UITypeEditor)) as CollectionEditor;
         if (editor != null)
            editor.EditValue(this, this, value);
      }

      #endregion
   }
}
