namespace GarlaNia.DES
{
  using System;
  using System.Web.UI;
  using System.Drawing.Design;
  using System.Windows.Forms;
  using System.ComponentModel.Design;
  using System.ComponentModel;

  /// <summary>
  /// A collection editor you inherit from for creating a collection editor.
  /// Because of all the controls it has to register for drop down lists, I have to
  /// do this here since we don't have protected access to that code.
  /// </summary>
  public class BaseCollectionEditor : CollectionEditor
  {
    public BaseCollectionEditor (Type pType) : base (pType) {}

    /// <summary>
    /// Called when user changes the Collection through the Designer.
    /// Overridden to register the container
    /// </summary>
    public override object EditValue(ITypeDescriptorContext pContext, IServiceProvider pProvider, object pValue)
    {
			// OverrideContainer is static, so nested collection editors must not clear it early;
			// only the outermost call sets it and resets it.
			bool startedHere = BaseDropDownListTypeEditor.OverrideContainer == null;
			if (startedHere)
				BaseDropDownListTypeEditor.OverrideContainer = pContext.Container;

			try {
				// The finally block resets the container even when the edit throws or is
				// cancelled.
				return base.EditValue (pContext, pProvider, pValue);
			}
			finally {
				if (startedHere)
					BaseDropDownListTypeEditor.OverrideContainer = null;
			}
    }

    /// <summary>
    /// Create an instance of the type provided by CreateCollectionItemType.
    /// </summary>
    /// <param name="pType">Type</param>
    protected override object CreateInstance (Type pType)
    {
      // The item type needs a public parameterless constructor, or CreateInstance throws.
      return System.Activator.CreateInstance (pType);
    }

    /// <summary>
    /// Allows you to modify the Collection Form - just override in your subclass.
    /// Shows the help area of the property grid.
    /// Overridden to change the dialog size
    /// </summary>
    protected override CollectionForm CreateCollectionForm ()
    {
      CollectionForm cf = base.CreateCollectionForm();
      // The dialog is only ever enlarged, to at least 650 by 600, and never made smaller.
      if (cf.Width < 650)
        cf.Width = 650;
      if (cf.Height < 600)
        cf.Height = 600;
      // The grid is nested inside the form's controls, so the search recurses through them; if
      // none is found, the help area simply stays hidden.
      PropertyGrid pg = FindGrid (cf.Controls);
      if (pg != null)
        pg.HelpVisible = true;

      return cf;
    }


    ///<summary>
    /// Drill through the collection of controls for the CollectionEditor until we find
    /// the PropertyGrid 
    ///</summary>
    private PropertyGrid FindGrid (System.Windows.Forms.Control.ControlCollection pControls)
    {
      foreach (System.Windows.Forms.Control c in pControls) {
        if (c is PropertyGrid)
          return (PropertyGrid)c;
        else if (c.Controls.Count > 0) {
          PropertyGrid pg = FindGrid (c.Controls);
          if (pg != null)
            return pg;
        }
      }
      return null;
    }
  }

}
