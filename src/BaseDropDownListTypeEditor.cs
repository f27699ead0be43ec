using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace GarlaNia.DES
{
  /// <summary>
  /// A TypeConveter to edit a string with a list-only DropDownList in
  /// in the PropertyGrid
  /// </summary>
  /// <remarks>Subclasses must implement a constructor with no arguments to meet .NET requirements.</remarks>
  public abstract class BaseDropDownListTypeEditor : UITypeEditor
  {
    /// <summary>
    /// When set, GatherIDs searches this container instead of the designer's, and FillInList no
    /// longer needs a context Container.
    /// </summary>
    internal static IContainer OverrideContainer = null;

    /// <summary>
    /// Fills in the list with the names for the DropDownList.
    /// </summary>
    /// <param name="pContext">Context object for asking questions about the designer</param>
    /// <param name="pProvider">Provider to get access to the Designer surface</param>
    /// <param name="pListBox">ListBox to fill in</param>
    /// <remarks>Subclasses use the pListBox and ListBox.Add methods to create the 
    /// choice list.</remarks>
    protected abstract void FillInList( ITypeDescriptorContext pContext, IServiceProvider pProvider, ListBox pListBox );

    //===========================================
    // Derived methods to perform the logic
    /// <summary>
    /// See IUITypeEditor. This causes .NET to use the EditValue method
    /// with the design-time editor
    /// </summary>
    /// <param name="pContext">Context object for asking questions about the designer</param>
    /// <returns>DropDown</returns>
    public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext pContext )
    {
      // Without an instance there is nothing to edit, so the default style (no drop-down) is kept.
      if ( pContext != null && pContext.Instance != null )
      {
        return UITypeEditorEditStyle.DropDown;
      }
      else
      {
        return base.GetEditStyle( pContext );
      }
    }

    /// <summary>
    /// When a DropDown edit is completed, the result is processed here.
    /// </summary>
    /// <param name="pContext">Context object for asking questions about the designer</param>
    /// <param name="pProvider">Provider to get access to the Designer surface</param>
    /// <param name="pValue">The result from the Dropdown. 
    /// It can be the result of GetSelectedItem or a user selection</param>
    /// <returns>The transformed value, which will become the result of 
    /// editing the property</returns>
    /// <remarks>UITypeEditor.EditValue</remarks>
    public override object EditValue( ITypeDescriptorContext pContext, IServiceProvider pProvider, object pValue )
    {
      // Without context, instance or provider the value comes back unchanged, so the property is
      // never cleared by a failed edit.
      if ( pContext != null && pContext.Instance != null && pProvider != null )
      {
        try
        {
          // Use the editor service to show the dropdown 
          fEdSvc = (IWindowsFormsEditorService) pProvider.GetService( typeof( IWindowsFormsEditorService ) );
          //================================================
          // Prepare the ListBox
          ListBox       lListBox = new ListBox();
          // Clicking an item closes the drop-down at once; DropDownControl blocks until then.
          lListBox.Click += new EventHandler( this.List_Click );
          FillInList( pContext, pProvider, lListBox );
          // If GetSelectedItem returns something not in the list, nothing ends up selected and the
          // original value is returned.
          lListBox.SelectedItem = GetSelectedItem( pValue );
          //================================================
          // Show the ListBox
          fEdSvc.DropDownControl( lListBox );
          //================================================
          // Return the value
          return lListBox.SelectedItem != null ? GetResult(lListBox.SelectedItem) : pValue;
        }
        finally
        {
          // Cleared so a later List_Click outside an edit cannot reach a stale service; List_Click
          // would then throw on null.
          fEdSvc = null;
        }
      }
      else
      {
        return pValue;
      }
    }

    /// <summary>
    /// Override to point out which item should be selected when the 
    /// DropDownList first appears.
    /// </summary>
    /// <param name="pValue">The current value of the Property</param>
    /// <returns>If this item doesn't appear on the list, 
    /// then pValue is returned.</returns>
    /// <remarks>Subclasses should override this.
    /// It is called by UITypeEditor.EditValue.</remarks>
    protected virtual object GetSelectedItem( object pValue )
    {
      return pValue;
    }

    /// <summary>
    /// Subclasses can override this to transform the text in the list, to a
    /// value used as the Property value.
    /// </summary>
    /// <param name="pSelectedItem">The selected List item</param>
    /// <returns>A value or object to be used as the final Property value.</returns>
    /// <remarks>By default, this method returns the pSelectedItem; 
    /// Called by UITypeEditor.EditValue</remarks>
    protected virtual object GetResult( object pSelectedItem )
    {
      return pSelectedItem;
    }

    /// <summary>
    /// For handling Clicks on the ListBox.  Closes the DropDown.
    /// </summary>
    /// <param name="pSender"></param>
    /// <param name="pArgs"></param>
    protected void List_Click( object pSender, EventArgs pArgs )
    {
      // Only valid while EditValue is running, because fEdSvc is set only then.
      fEdSvc.CloseDropDown();
    }

    private IWindowsFormsEditorService  fEdSvc;

  }
}
