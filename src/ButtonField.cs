/*
 * Extends the standard button column of a data-bound grid so that each button it generates gets an
 * ID and is registered with this library's script support. InitializeCell first lets the base
 * class build the cell's controls. It then names any unnamed controls from the page's ID sequence
 * and resolves the validation group. Finally it passes that group, the submit and change-monitor
 * settings, and the AJAX-update state reported by the page's AJAXManager to
 * EditCommandColumn.RegisterChildControls. The properties only hold settings for that call.
 */
using System;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace GarlaNia.DES {
	///<summary>
	/// A replacement for asp:ButtonField that supports AJAX updates, validation groups and the ChangeMonitor.
	///</summary>
	///
	public class ButtonField: System.Web.UI.WebControls.ButtonField, IControlSupportsAJAXPanels {
    protected bool fInAJAXUpdate;
    protected bool fDisableOnSubmit;
    protected bool fMayMoveOnClick;
    /// <summary>
    /// When true, InitializeCell still assigns IDs but skips the registration call.
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)] public bool fDisableScriptOutput;

    /// <summary>
    /// Empty by default, so the inherited ValidationGroup applies until Group is set.
    /// </summary>
    protected string fGroup = "";
    protected string fChangeMonitorGroups = "";
    protected ChangeMonitorEnablesSubmitControl fChangeMonitorEnables = ChangeMonitorEnablesSubmitControl.CausesValidationIsTrue;
    private InAJAXUpdateModified fInAJAXUpdateModified;
  
		#region Exposed Properties
		[Description ("Runs validators whose Group property matches this one. Use '*' to run all validators on the page. This overrides the ValidationGroup property."),
		Category("Behavior"), DefaultValue("")]
		public virtual string Group {
			get { return fGroup; }
			set {
				fGroup = value;
			}
		}

    [Category("Behavior"), DefaultValue(false), Description ("When true, the control will be part of a block of HTML that is being updated by an AJAX callback.")]
    public virtual bool InAJAXUpdate {
      get { return fInAJAXUpdate; }
      set { fInAJAXUpdate = value; }
    }

    [Category("Behavior"), DefaultValue(false), Description("When true, the control will be disabled after the page submits."), OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 110)]
    public virtual bool DisableOnSubmit {
      get { return fDisableOnSubmit; }
      set { fDisableOnSubmit = value; }
    }

    [Category("Behavior"), DefaultValue(false), Description("If the button requires an extra click to submit the page, its because its position changes as the user clicks on it. Set this to true to avoid that extra click."), OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 150)]
    public virtual bool MayMoveOnClick {
      get { return fMayMoveOnClick; }
      set { fMayMoveOnClick = value; }
    }

    #region Change Monitoring Properties
    [Category("Change Monitor"), DefaultValue(""),
    Description("Used by the ChangeMonitor system when its enabled to determine which group or groups this submit control is associated with.")]
    public virtual string ChangeMonitorGroups {
      get { return fChangeMonitorGroups; }
      // Stored trimmed, so " Orders " is kept as "Orders".
      set { fChangeMonitorGroups = value.Trim(); }
    }

    [Category("Change Monitor"), DefaultValue(ChangeMonitorEnablesSubmitControl.CausesValidationIsTrue),
    Description("Determines if the ChangeMonitor handles enabling and disabling this submit control as the changemonitor group is either set or cleared.")]
    public virtual ChangeMonitorEnablesSubmitControl ChangeMonitorEnables {
      get { return fChangeMonitorEnables; }
      set { fChangeMonitorEnables = value; }
    }
    #endregion

    #endregion

    #region Event Handlers
    public override void InitializeCell(DataControlFieldCell pCell, DataControlCellType pCellType,
    DataControlRowState pRowState, int pRowIndex) {
      base.InitializeCell (pCell, pCellType, pRowState, pRowIndex);
      // Returns right after the base setup when there is no current HTTP context, before
      // Globals.Page is read.
      if (System.Web.HttpContext.Current == null) return;

      // have to assign some ID here
      int idctr = 0;
      DESPage page = Globals.Page;
      // Only children whose ID is null or empty are renamed, and the counter advances only for
      // them. Two unnamed buttons therefore end in "_0" and "_1", each after its own
      // GetNextControlID value.
      foreach (Control cell in pCell.Controls) {
        if (cell.ID == null || cell.ID.Length == 0) {
          cell.ID = page.GetNextControlID() + "_" + idctr.ToString();
          idctr++;
        }
      }

      // Checked after the naming loop, so children keep their IDs even when registration is
      // skipped.
      if (fDisableScriptOutput) return;

			
			// A non-empty Group wins. Group "" with ValidationGroup "Save" gives "Save", while
			// Group "*" gives "*".
			string lGroup = this.Group.Length > 0 ? this.Group : this.ValidationGroup;
      // Control is the data control that owns this field. The empty string and
      // ChangeMonitorUsesConfirm.No are fixed here, and the remaining arguments come from this
      // field's properties.
      EditCommandColumn.RegisterChildControls (Control, pCell, lGroup, "",
      DisableOnSubmit, MayMoveOnClick, page.AJAXManager.ControlInAJAXUpdate(this),  ChangeMonitorGroups, ChangeMonitorEnables, ChangeMonitorUsesConfirm.No);
    }
    #endregion

    #region IControlSupportsAJAXPanels Implementation
    /// <summary>
    /// Left empty, so this field adds no children to AJAX updates and reports no connected
    /// controls.
    /// </summary>
    public virtual void SetChildrenInAJAXUpdate() {
    }
    public virtual void GetConnectedControls(UniqueControls pControls) {
    }
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
    public InAJAXUpdateModified InAJAXUpdateModified {
      get { return fInAJAXUpdateModified; }
      set { fInAJAXUpdateModified = value; }
    }

    #endregion

	}

}
