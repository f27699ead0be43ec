using System;
using System.ComponentModel;
using System.Web.UI;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Control = System.Web.UI.Control;

namespace GarlaNia.DES
{
  /// <summary>
  /// <para>
  /// A ControlConnectionEditor for cross-component properties that support
  /// ControlConnection objects.
  /// </para>
  /// </summary>
  /// <remarks>
  /// <para>Routes the GetControlConnection to the subclass.</para>
  /// </remarks>
  public abstract class BaseControlConnectionTypeEditor : UITypeEditor
  {
    /// <summary>
    /// Each subclass picks which controls are valid by returning a ControlConnection whose
    /// IsValidControl filters candidates.
    /// </summary>
    protected abstract ControlConnection GetControlConnection( Object pInstance );

    /// <summary>
    /// See IUITypeEditor. This causes .NET to use the EditValue method
    /// in this class as the designer editor.
    /// </summary>
    /// <param name="pContext">Context object for asking questions about the designer</param>
    /// <returns>DropDown</returns>
    public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext pContext )
    {
      if (pContext != null && pContext.Instance != null )
      {
        return UITypeEditorEditStyle.DropDown;
      }
      else
      {
        return base.GetEditStyle( pContext );
      }
    }

    /// <summary>
    /// Called by the PropertyGrid to allow the user to edit the value
    /// </summary>
    /// <param name="pContext">Context object for asking questions about the designer</param>
    /// <param name="pProvider">Provider to get access to the Designer surface</param>
    /// <param name="pValue">The value to edit in the DropDown - 
    /// a String</param>
    /// <returns>A ControlConnection created as a result of editing.  Returns
    /// its result as a String object.</returns>
    public override object EditValue( ITypeDescriptorContext pContext, IServiceProvider pProvider, object pValue )
    {
      if ( pContext != null && pContext.Instance != null && pProvider != null )
      {
        try
        {
          // Use the editor service to show the dropdown 
          fEdSvc = (IWindowsFormsEditorService) pProvider.GetService( typeof( IWindowsFormsEditorService ) );
          // These fields carry state from EditValue to FillInList and the tab handler, so one
          // editor instance should not run two edits at once.
          fContext = pContext;
          fInitialValue = pValue;
          // Reset each time so a match from an earlier edit is not selected again.
          fInitialValueRowText = "";
          //================================================
          // Prepare the ListBox
          Panel lPanel = new Panel();
          lPanel.Width = 200;
          fListBox = new ListBox();
          fListBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
          // Ten rows tall plus 2 pixels for the border; with an 13-pixel item height that is 132
          // pixels.
          fListBox.Height = fListBox.ItemHeight * 10 + 2;
          fListBox.Width = lPanel.Width;
          fListBox.Click += new EventHandler(List_Click);
          lPanel.Controls.Add(fListBox);

          fTabControl = new TabControl();
          lPanel.Controls.Add(fTabControl);
          fTabControl.Width = lPanel.Width;
          fTabControl.Height = 25;
          fTabControl.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
          fTabControl.Alignment = TabAlignment.Bottom;
          fTabControl.SizeMode = TabSizeMode.Normal;

          // Tab 0 sorts the list, tab 1 keeps the order controls appear on the page; FillInList
          // depends on that index order.
          fTabControl.TabPages.Add(new TabPage("Sorted"));
          fTabControl.TabPages.Add(new TabPage("Page order"));
          
          // Restore the last opened tab but don't clear out the pInitialValue variable here.
          fTabControl.SelectedIndex = fLastTabSelectedIndex;
          // Hooked after the tab is restored so setting the index does not fill the list twice.
          fTabControl.SelectedIndexChanged += new EventHandler(TabControl_SelectedIndexChanged);

          lPanel.Height = fListBox.Height + fTabControl.Height + 2;
          // Puts the tabs under the list box, inside the panel.
          fTabControl.Top = lPanel.Bottom - fTabControl.Height;

          // Must run after the tab is chosen, because the sort mode comes from the selected tab.
          FillInList();
          //================================================
          // Show the ListBox
          fEdSvc.DropDownControl( lPanel );
          //================================================
          // Return the value
          return fListBox.SelectedItem != null ? GetResult(fListBox.SelectedItem) : pValue;
        }
        finally
        {
          fEdSvc = null;
        }
      }
      else
      {
        return pValue;
      }
    }

    /// <summary>
    /// Returns the row text that represents pValue in the list.
    /// </summary>
    /// <param name="pValue">The server control</param>
    /// <returns>The row text for the control.</returns>
    protected virtual object GetSelectedItem( object pValue )
    {
      return GetRowText(pValue);
    }

    protected virtual string GetRowText( object pValue )
    {
      // Row text is the ID, four spaces, then the type name in parentheses, e.g. "Name1
      // (TextBox)"; GetResult turns it back into the ID by cutting at the first space.
      return ( ( Control ) pValue).ID + "    (" + pValue.GetType().Name + ")";
    }

    /// <summary>
    /// Return the value
    /// </summary>
    /// <param name="pSelectedItem">The item the user selected, which is the ID</param>
    /// <returns>pSelectedItem transformed to remove the control special description if there.</returns>
    protected virtual object GetResult( object pSelectedItem )
    {
      if ( pSelectedItem is String )
      {
        String[] lParts = ( ( String ) pSelectedItem ).Split( ' ' );
        // An ID has no spaces, so the first part is the ID; a string with no space comes back
        // whole.
        return lParts[0];
      }
      else
        return pSelectedItem;
    }

    /// <summary>
    /// Used to closes the drop-down editor. Called by EditValue.
    /// </summary>
    /// <param name="pSender">Either a ListBox or Panel</param>
    /// <param name="pArgs">Not used</param>
    protected void List_Click( object pSender, EventArgs pArgs )
    {
      fEdSvc.CloseDropDown();
    }

    protected void TabControl_SelectedIndexChanged(object pSender, EventArgs pArgs)
    {
      // Static, so the chosen tab is kept across every editor of this kind for later drop-downs.
      fLastTabSelectedIndex = fTabControl.SelectedIndex;
      FillInList();
    }

    /// <summary>
    /// Figure out all the valid IDs for the ControlConnection and 
    /// add the to the List. Called by EditValue.
    /// </summary>
    protected virtual void FillInList()
    {
      // With no container to search, the list stays empty.
      if ( BaseDropDownListTypeEditor.OverrideContainer == null && fContext.Container == null )
        return;

      // True (sorted) only for the first tab.
      AutoSortArrayList lList = new AutoSortArrayList(fTabControl.SelectedIndex == 0);
      GatherIDs( lList );

      fListBox.Items.Clear();
      foreach( String lString in lList )
      {
        fListBox.Items.Add(lString);
      }
      // If no row matched the initial ID this is "", and nothing is selected.
      fListBox.SelectedItem = fInitialValueRowText;

    }

    /// <summary>
    /// Add each new server control to the List parameter (pList).
    /// </summary>
    /// <param name="pList">The AutoSortArrayList to add to.</param>
    protected virtual void GatherIDs( AutoSortArrayList pList )
    {
      
      // Got once and passed down so every candidate is checked against the same connection.
      ControlConnection lConnection = this.GetControlConnection( fContext.Instance );

      Control lPrimaryControl = null;
      // Find the Page or UserControl
      if ( fContext.Instance is DESDesignerActionList )
      {
        // Action lists from the smart tag wrap the component; the search starts from that
        // component.
        lPrimaryControl = (Control) ((DESDesignerActionList) fContext.Instance).Component;
      }
      else if ( fContext.Instance is Control )
      {
        lPrimaryControl =  (Control) fContext.Instance;
      }
      else if (BaseDropDownListTypeEditor.OverrideContainer != null)
      {
        // Unit test method to look at the controls found.
        this.AddMatchingControls( BaseDropDownListTypeEditor.OverrideContainer.Components, false, lConnection, fContext.Instance, null, pList);
      }
      else
      {
        // This is not correct support of contracts.  The Host should implement IDesignerHost,
        // including its requirements for IContainer.  But this class does not require 
        // this right now and its not worth the effort to fix.
        this.AddMatchingControls( fContext.Container.Components, false, lConnection, fContext.Instance, null, pList);

      }

      // Find all controls at this level taking Naming Container into account.
      // This does not consider the whole container, just a single naming 
      // container
      // Go up to the parent, but don't include the parent's parent.
      if (lPrimaryControl != null)
      {
        // The search begins at the primary control's naming container, not at the control itself.
        Control lCurrentControl = lPrimaryControl.NamingContainer;
        // Be sure the control container is not a NamingContainerParent
        if ( lCurrentControl.GetType().Name == "NamingContainerParent" && lCurrentControl.NamingContainer != null )
        {
          // A NamingContainerParent is skipped for its own naming container so the search works at
          // the level the user sees.
          lCurrentControl = lCurrentControl.NamingContainer;
        }
        while ( lCurrentControl != null )
        {
          this.AddMatchingControls ( lCurrentControl.Controls, true, lConnection, lPrimaryControl, lCurrentControl, pList);

          // A control that is its own naming container would loop forever, so the walk stops
          // there.
          if (lCurrentControl.NamingContainer == lCurrentControl)
            break;

          lCurrentControl = lCurrentControl.NamingContainer;
        }
      }
    }

    /// <summary>
    /// Overriding point to add special cases.
    /// </summary>
    /// <param name="pControls">Collection of candidate controls to check</param>
    /// <param name="pSearchChildren">True if child controls should be searched</param>
    /// <param name="pControlConnection">ControlConnection object of this ConditionControlIDTypeEditor</param>
    /// <param name="pInstance">Owner of this control connection</param>
    /// <param name="pNamingContainer">The naming container containing the host</param>
    /// <param name="pList">The AutoSortArrayList to update</param>
    protected virtual void AddMatchingControls( System.Collections.ICollection pControls, bool pSearchChildren, ControlConnection pControlConnection, Object pInstance, Control pNamingContainer, AutoSortArrayList pList)
    {
      foreach (Object lControlObj in pControls)
      {
        if (lControlObj is Control)
        {
          Control lCntl = (Control)lControlObj;
          // Pages, user controls and literal text are never candidates and are not searched
          // inside.
          if (lCntl is Page || lCntl is System.Web.UI.UserControl || lCntl is LiteralControl) continue;
          try
          {
            // Plain Control objects, controls with an empty ID and the owner itself are left out.
            if (lCntl.GetType() != typeof(System.Web.UI.Control) && lCntl.ID != "" && lCntl != pInstance &&
              pControlConnection.IsValidControl(lCntl))
            {
              String lRowText = GetRowText(lCntl);
              // The same control can be reached more than once while walking up naming containers;
              // duplicates are dropped.
              if (!pList.Contains(lRowText))
              {
                pList.Add(lRowText);
                // Remembers the row for the current property value so FillInList can select it.
                if (lCntl.ID == (String)fInitialValue)
                  fInitialValueRowText = lRowText;
              }
            }
            // Support our interface for expandable editing of contained
            // controls inside.
            if (lCntl.Controls.Count > 0 && !(lCntl is IExpandedPropertiesEditor) && !(lCntl is INamingContainer) && lCntl != pNamingContainer)
            {
              // Leave the control and enter a new naming container.
              this.AddMatchingControls(lCntl.Controls, true, pControlConnection, pInstance, lCntl.NamingContainer, pList);
            }
          }
          catch (Exception) { }
        }
      }
    }

    // Tracks the current control on the ListBox that represents the initial value.
    private string fInitialValueRowText = "";

    private IWindowsFormsEditorService fEdSvc;
    private ITypeDescriptorContext fContext;
    private object fInitialValue;
    private ListBox fListBox;
    private TabControl fTabControl;
    /// <summary>
    /// Static and shared by every BaseControlConnectionTypeEditor subclass.
    /// </summary>
    internal static int fLastTabSelectedIndex;
  }

  /// <summary>
  /// A type editor for the caption that allows the user to select a control from
  /// a Condition's scope.
  /// </summary>
  public class ConditionControlIDTypeEditor : BaseControlConnectionTypeEditor
  {
    /// <summary>
    /// Finds the one-field condition from a validator, an action, the condition itself or a
    /// designer action list; a non-one-field condition there fails the cast.
    /// </summary>
    protected override ControlConnection GetControlConnection(Object pInstance)
    {
      BaseOneFieldCondition lCondition = null;
      if (pInstance is BaseOneFldValidator)
        lCondition = (BaseOneFieldCondition)((BaseOneFldValidator)pInstance).ValidatorAction.Condition;
      else if (pInstance is BaseOneFldValidatorAction)
        lCondition = (BaseOneFieldCondition)((BaseOneFldValidatorAction)pInstance).Condition;
      else if (pInstance is BaseOneFieldCondition)
        lCondition = (BaseOneFieldCondition)pInstance;
      else if (pInstance is BaseValidatorDesigner.BaseValidatorDesignerActionList)
        lCondition = (BaseOneFieldCondition)((BaseValidatorDesigner.BaseValidatorDesignerActionList)pInstance).Condition;
      else
        throw new Exception("ConditionControlIDTypeEditor was not provided a BaseOneFieldCondition subclass.");
      
      // The editor selects the condition's first evaluated control.
      return lCondition.ControlToEvaluateConnection;
    }
  }

  public class ConditionSecondControlIDTypeEditor : ConditionControlIDTypeEditor
  {
    /// <summary>
    /// Same lookup as the parent, but for two-field conditions, returning the second evaluated
    /// control.
    /// </summary>
    protected override ControlConnection GetControlConnection(Object pInstance)
    {
      BaseTwoFieldCondition lCondition = null;
      if (pInstance is BaseTwoFldValidator)
        lCondition = (BaseTwoFieldCondition)((BaseTwoFldValidator)pInstance).ValidatorAction.Condition;
      else if (pInstance is BaseTwoFldValidatorAction)
        lCondition = (BaseTwoFieldCondition)((BaseTwoFldValidatorAction)pInstance).Condition;
      else if (pInstance is BaseTwoFieldCondition)
        lCondition = (BaseTwoFieldCondition)pInstance;
      else if (pInstance is BaseValidatorDesigner.BaseValidatorDesignerActionList)
        lCondition = (BaseTwoFieldCondition)((BaseValidatorDesigner.BaseValidatorDesignerActionList)pInstance).Condition;
      else
        throw new Exception("ConditionSecondControlIDTypeEditor was not provided a BaseTwoFieldCondition subclass.");

      return lCondition.SecondControlToEvaluateConnection;
    }
  }

  /// <summary>
  /// Supports showing the ControlIDTypeEditor for ControlConnection-derived
  /// class ValidationPropertyControlConnection.
  /// </summary>
  public class ValidationPropertyControlConnectionTypeEditor : BaseControlConnectionTypeEditor
  {
    protected override ControlConnection GetControlConnection( Object pInstance )
    {
      // A connection without an owner is enough here, since it is only used to test candidates.
      return new ValidationPropertyControlConnection(null,true,"",null );
    }
  }

  /// <summary>
  /// Supports showing the ControlIDTypeEditor for ControlConnection-derived
  /// class InnerHTMLControlConnection.
  /// </summary>
  public class InnerHTMLControlConnectionTypeEditor : BaseControlConnectionTypeEditor
  {
    protected override ControlConnection GetControlConnection( Object pInstance )
    {
      return new InnerHTMLControlConnection(null,true,"",null );
    }
  }

  /// <summary>
  /// Show the ControlIDTypeEditor for classes derived from ControlConnection
  /// </summary>
  public class ControlConnectionTypeEditor : BaseControlConnectionTypeEditor
  {
    protected override ControlConnection GetControlConnection( Object pInstance )
    {
      return new ControlConnection(null,true,"",null );
    }
  }

  /// <summary>
  /// A ControlConnectionTypeEditor that looks for controls that implement
  /// ITextControl and can have their text changed.
  /// </summary>
  public class LabelControlTypeEditor : BaseControlConnectionTypeEditor
  {
    protected override ControlConnection GetControlConnection( Object pInstance )
    {
      return new LabelTextControlConnection(null,true,"",null );
    }
  }

  /// <summary>
  /// A ControlConnectionTypeEditor that only returns controls implemented by
  /// System.Web.UI.WebControls.TextBox.
  /// </summary>
  public class TextBoxOnlyControlTypeEditor : BaseControlConnectionTypeEditor
  {
    protected override ControlConnection GetControlConnection( Object pInstance )
    {
      return new TextBoxOnlyControlConnection(null,true,"",null );
    }
  }
}
