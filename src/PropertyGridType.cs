/*
 * Design-time support for a property whose value is itself an object with editable properties. The
 * editor opens PropertyGridForm modally on the current value and brackets the dialog with the
 * context's changing and changed notifications. The converter makes the grid show a fixed prompt
 * for such a property instead of its value's text.
 */
using System; 
using System.ComponentModel; 
using System.ComponentModel.Design; 
using System.Globalization; 
using System.Drawing.Design; 
using System.Design; 
using System.Windows.Forms; 
using System.Windows.Forms.Design; 

namespace GarlaNia.DES 
{ 
    public class PropertyGridUITypeEditor : UITypeEditor 
    {
        
        /// <summary>
        /// Set only while EditValue runs and reset in the finally block, and used only to check
        /// that the host offers the service.
        /// </summary>
        private IWindowsFormsEditorService fEdSvc = null; 
  
        public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext pContext )
        { 
            // The ellipsis-style modal editor is offered only when a real instance is being
            // edited, and otherwise the base style applies.
            if ( pContext != null && pContext.Instance != null ) 
            { 
                return UITypeEditorEditStyle.Modal; 
            } 
            return base.GetEditStyle( pContext ); 
        }

        public override object EditValue( ITypeDescriptorContext pContext, IServiceProvider pProvider,
            object pValue )
        { 
            if ( pContext != null && pContext.Instance != null && pProvider != null )
            { 
                try 
                { 
                    fEdSvc = (IWindowsFormsEditorService)pProvider.GetService(
                        typeof( IWindowsFormsEditorService ) );
                    if (fEdSvc != null && pValue != null)
                    {
                        PropertyGridForm pgForm = new PropertyGridForm();
                        // The property name fills the {0} slot of the dialog title, so
                        // PropertyDescriptor must be non-null here.
                        pgForm.Configure( pValue, pContext.PropertyDescriptor.Name );
                        // Raised before the dialog opens because the grid may change the value's
                        // properties while the dialog is open.
                        pContext.OnComponentChanging();
                        if ( pgForm.ShowDialog() == DialogResult.OK )
                        {
                            pValue = pgForm.Instance;
                            pContext.OnComponentChanged();
                        }
                    } // end if
                } 
                finally 
                { 
                    fEdSvc = null; 
                } 
            }
            // When a check fails or the dialog is cancelled, the original pValue is returned
            // unchanged.
            return pValue; 
        }
    }
    public class PropertyGridTypeConverter : TypeConverter 
    {
        public override object ConvertTo( ITypeDescriptorContext pContext,
            CultureInfo pCulture, object pValue, Type pDestinationType )
        {
            if ( pDestinationType == typeof( string ) )
            {
                // Every conversion to string gives this prompt, whatever the value, even null.
                return "Click here to edit";
            }             
            return base.ConvertTo( pContext, pCulture, pValue, pDestinationType );
        }
    } 
} 
