/*
 * Extends the standard command column (edit, update, cancel and similar buttons) with stable IDs
 * and this library's script registration. InitializeCell lets the base class create the cell's
 * controls, finds this field's position among the owning GridView's columns, and gives each
 * unnamed button an ID built from that position. It then resolves the validation group and hands
 * it, with the submit, change-monitor and AJAX-update settings, to
 * EditCommandColumn.RegisterChildControls. The properties are plain settings read only by that
 * method.
 */
using System;
using System.Security.Permissions;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


namespace GarlaNia.DES {
	///<summary>
  ///Functions the same as ASP.NET's CommandField but supports AJAX updates, validation groups and the ChangeMonitor.
	///</summary>
	///<remarks>
  /// This assigns an ID to each button child control that lacks one, built from its CommandName,
  /// the column's index and a counter. In a GridView, the index is the grid column's index.
	///</remarks>

  public class CommandField: System.Web.UI.WebControls.CommandField, IControlSupportsAJAXPanels {

    protected bool fInAJAXUpdate;
    protected bool fDisableOnSubmit;
    protected bool fMayMoveOnClick;
    /// <summary>
    /// When true, IDs are still assigned but the registration call is skipped.
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)] public bool fDisableScriptOutput;

    /// <summary>
    /// Empty by default, so ValidationGroup decides the group until Group is set.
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
      // Stored trimmed, so surrounding spaces never reach the change-monitor registration.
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
    ///<summary>
    /// Assigns an ID to each button control inside the cell from its CommandName and the GridView's column index.
    ///</summary>
    public override void InitializeCell(DataControlFieldCell pCell, DataControlCellType pCellType,
    DataControlRowState pRowState, int pRowIndex) {
      base.InitializeCell (pCell, pCellType, pRowState, pRowIndex);
      // Returns after the base setup when there is no current HTTP context, before Globals.Page or
      // the columns are read.
      if (System.Web.HttpContext.Current == null) return;

			// have to assign some ID here
			int idctr = 0;
      DESPage page = Globals.Page;

      // Get the GridView column index
      int colindex = 0;
      // Outside a GridView the index stays 0, so IDs can repeat across several command fields in
      // one row.
      if (Control is GridView) {
        colindex = ((GridView)Control).Columns.IndexOf (this);
      }

      // The counter advances for every unnamed child, but only IButtonControl children receive an
      // ID. In column 3, an unnamed Literal followed by an unnamed Edit button leaves the Literal
      // unnamed and gives the button "Edit_3_1".
      foreach (Control cell in pCell.Controls) {
        if (cell.ID == null || cell.ID.Length == 0) {
          // Must assign an ID to this child control
          if (cell is IButtonControl) {
            cell.ID = ((IButtonControl)cell).CommandName + "_" + colindex.ToString() + "_" + idctr.ToString();
		  }
          idctr++;
        }
      }

      // Checked after naming, so buttons keep their IDs when registration is turned off.
      if (fDisableScriptOutput) return;

			// Group overrides ValidationGroup whenever it is non-empty; Group "" with
			// ValidationGroup "Save" gives "Save".
			string lGroup = this.Group.Length > 0 ? this.Group : this.ValidationGroup;
      // Control is the data control that owns this field; the empty string and
      // ChangeMonitorUsesConfirm.No are fixed for every call.
      EditCommandColumn.RegisterChildControls (Control, pCell, lGroup, "",
      DisableOnSubmit, MayMoveOnClick, page.AJAXManager.ControlInAJAXUpdate(this), ChangeMonitorGroups, ChangeMonitorEnables, ChangeMonitorUsesConfirm.No);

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
