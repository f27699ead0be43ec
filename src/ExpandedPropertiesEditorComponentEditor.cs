using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Web.UI;
using GarlaNia.DES;

namespace GarlaNia.DES
{
  /// <summary>
  /// This component editor is a placeholder.  Its purpose is to simply be another place to
  /// click to pop-up the dialog editor.
  /// </summary>
  public class ExpandedPropertiesEditorComponentEditor: ComponentEditor
  {
    private object fChildObjectToShow;

    public object ChildObjectToShow
    {
      get { return fChildObjectToShow; }
      set { fChildObjectToShow = value; }
    }

    public override bool EditComponent(ITypeDescriptorContext pContext, object pComponent)
    {
      // A non-Control throws InvalidCastException here. Only a null component reaches the false
      // return.
      System.Web.UI.Control lControl = (System.Web.UI.Control)pComponent;
      if (lControl == null)
        return(false);

      // get the component
      IServiceProvider lProvider = lControl.Site;
      // When the control has no site, the site of the context's instance is used instead.
      if( lProvider == null )
        lProvider = ((System.Web.UI.Control)pContext.Instance).Site;

      // the dialogs that edit components need to support  styling and therefore need to know about
      // the change service and components about commit changes.
      IComponentChangeService lChangeService = null;
      DesignerTransaction lTransaction = null;
      bool lbChanged = false;
      try
      {

        // fire the OnComponentChanging event on the change service
        if( lProvider != null )
        {
          IDesignerHost lHost = (IDesignerHost)lProvider.GetService( typeof( IDesignerHost ) );
          // The transaction groups the dialog's edits. The outer finally commits it only after OK
          // and cancels it otherwise, including on the early checkout return.
          lTransaction = lHost.CreateTransaction("ExpandedPropertiesEditorEditor");
          lChangeService = (IComponentChangeService)lProvider.GetService( typeof( IComponentChangeService ) );
          try
          {
            lChangeService.OnComponentChanging( lControl, null );
          }
          catch ( CheckoutException ex )
          {
            // A cancelled source-control checkout aborts the edit and returns false. Any other
            // checkout failure propagates.
            if ( ex.Equals( CheckoutException.Canceled ) )
              return(false);
            throw ex;
          }
        }

        try
        {
          // bring up the custom dialog
          ExpandedPropertiesEditorForm lForm = new ExpandedPropertiesEditorForm();
          lForm.Configure( lControl );
          if (ChildObjectToShow != null)
          {
            lForm.SelectObject(ChildObjectToShow);
          }

          if (lForm.ShowDialog() == DialogResult.OK)
            lbChanged =  true;
        }
        finally
        {
          // Changed is raised only if Changing was raised, meaning a provider existed, and the
          // user pressed OK.
          if ( lChangeService != null )
          {
            if ( lbChanged )
              lChangeService.OnComponentChanged( lControl, null, null, null );
          }
        }
      }
      finally
      {
        if (lTransaction != null)
          if (lbChanged)
            lTransaction.Commit();
          else
            lTransaction.Cancel();

      }
      return(lbChanged);
    }

  }
}
