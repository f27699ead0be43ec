using System;
using System.Resources;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Permissions;


namespace GarlaNia.DES
{
  /// <summary>
  /// Provides the properties for Submit controls and Submit Behavior
  /// objects.
  /// </summary>
  /// <remarks></remarks>
  public abstract class BaseSubmitBehavior
  {
    #region publicproperties
    protected bool fInAJAXUpdate;
    protected bool fDisableOnSubmit;
    protected bool fMayMoveOnClick;
    protected ChangeMonitorUsesConfirm fChangeMonitorUsesConfirm;
    /// <summary>
    /// Group and ConfirmMessage start as empty strings because the setters and callers call Trim
    /// and Length on them.
    /// </summary>
    protected string fGroup = "";
    /// <summary>
    /// Validation is on by default; the constructor taking only a confirm message, DisableOnSubmit
    /// and InAJAXUpdate turns it off.
    /// </summary>
    protected bool fCausesValidation = true;
    protected string fConfirmMessage = "";
    protected ChangeMonitorEnablesSubmitControl fChangeMonitorEnables = ChangeMonitorEnablesSubmitControl.CausesValidationIsTrue;

    public BaseSubmitBehavior()
    {

    }
    public BaseSubmitBehavior(string pValidationGroup)
    {
      // Assigning through the property trims the value; a null group throws here.
      this.Group = pValidationGroup;
    }
    public BaseSubmitBehavior(string pValidationGroup, string pConfirmMessage) : this(pValidationGroup)
    {
      this.ConfirmMessage = pConfirmMessage;
    }
    public BaseSubmitBehavior (bool pCausesValidation, string pValidationGroup, string pConfirmMessage, 
      bool pDisableOnSubmit, bool pMayMoveOnClick, bool pInAJAXUpdate) : this(pValidationGroup, pConfirmMessage)
    {
      this.CausesValidation = pCausesValidation;
      this.DisableOnSubmit = pDisableOnSubmit;
      this.MayMoveOnClick = pMayMoveOnClick;
      this.InAJAXUpdate = pInAJAXUpdate;
    }

    public BaseSubmitBehavior(bool pCausesValidation, string pConfirmMessage)
    {
      this.CausesValidation = pCausesValidation;
      this.ConfirmMessage = pConfirmMessage;
    }

    /// <summary>
    /// Creates a behavior that does not cause validation, using the given
    /// confirm message, DisableOnSubmit and InAJAXUpdate values.
    /// </summary>
    /// <param name="pConfirmMessage"></param>
    /// <param name="pDisableOnSubmit"></param>
    /// <param name="pInAJAXUpdate"></param>
    public BaseSubmitBehavior(string pConfirmMessage, bool pDisableOnSubmit, bool pInAJAXUpdate) : this(false, pConfirmMessage)
    {
      this.DisableOnSubmit = pDisableOnSubmit;
      this.InAJAXUpdate = pInAJAXUpdate;
    }


    /// <summary>
    /// The Validation Group the submit control should trigger.
    /// </summary>
    /// <remarks>
    /// Only use this when you need there to be no validation group
    /// triggered. When null, don't trigger any validation. 
    /// </remarks>
    [System.ComponentModel.DefaultValue("")]
    [System.ComponentModel.Category("Validation")]
    [System.ComponentModel.Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [System.ComponentModel.Description("Runs validators whose Group property matches this one. Use '*' to run all validators on the page.")]
    public virtual string Group
    {
      get { return fGroup; }
      // Values are trimmed, so " Save " and "Save" are the same group; null throws instead of
      // clearing the group.
      set { fGroup = value.Trim(); }
    }

    /// <summary>
    /// Used with GUI scripting, this identifies if the validation group in <see cref="Group"/> is
    /// run when the submit control is clicked.
    /// </summary>
    /// <remarks>
    /// When <see cref="MaintainClientState"/> is false, this is not used.
    /// </remarks>
    /// 
    [System.ComponentModel.Category("Validation")]
    [System.ComponentModel.Description("When true, run validation based on the validation group in Group.")]
    [System.ComponentModel.DefaultValue(true)]
    public virtual bool CausesValidation
    {
      get { return fCausesValidation; }
      set { fCausesValidation = value; }
    }

    /// <summary>
    /// Set to a unique confirm message.
    /// </summary>
    /// <remarks>
    /// When null, the <see cref="DESPage.ConfirmMessage"/>
    /// value is used when <see cref="MaintainClientState"/> is true and <see cref="CausesValidation"/> is true.
    /// </remarks>
    [System.ComponentModel.Category("Behavior")]
    [System.ComponentModel.Description("Overrides the default Confirm message of GarlaNia.DES.Globals.Page.ConfirmMessage when assigned. Use this when individual buttons need different messages.")]
    [System.ComponentModel.Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
    [System.ComponentModel.DefaultValue("")]
    public virtual string ConfirmMessage
    {
      get { return fConfirmMessage; }
      // Trimming means a message of only spaces becomes empty and is treated as no confirm message
      // by the Length checks in SubmitPageManager.
      set { fConfirmMessage = value.Trim(); }
    }

    /// <summary>
    /// If true, this submit control is treated by the DESPage as a registered
    /// AJAX control. That means, it sets AJAXManager.SubmitUsingAJAXUpdate is
    /// true whenever it is clicked.
    /// </summary>
    /// <value></value>
    /// <remarks></remarks>
    [System.ComponentModel.Category("Behavior")]
    [System.ComponentModel.Description("When true, the control will be part of a block of HTML that is being updated by an AJAX callback.")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
    [System.ComponentModel.DefaultValue(false)]
    public virtual bool InAJAXUpdate
    {
      get { return fInAJAXUpdate; }
      set { fInAJAXUpdate = value; }
    }

    /// <summary>
    /// Causes Javascript to disable fields and other submit controls when the form is clicked.
    /// Use with Confirm On Page Esape to prevent double-submits and javascript errors.
    /// </summary>
    /// <value></value>
    /// <remarks>Use <see cref="GarlaNia.DES.Globals.Page.MayMoveOnClick"/> </remarks>
    [System.ComponentModel.Category("Behavior")]
    [System.ComponentModel.Description("When true, the control will be disabled after the page submits.")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 110)]
    [System.ComponentModel.DefaultValue(false)]
    public virtual bool DisableOnSubmit
    {
      get { return fDisableOnSubmit; }
      set { fDisableOnSubmit = value; }
    }

    /// <summary>
    /// Help solve the problem described in <see cref="GarlaNia.DES.Globals.Page.MayMoveOnClick"/> when
    /// this monitors the clicking of the HTML submit button and other submit controls.
    /// </summary>
    /// <remarks></remarks>
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 150)]
    [System.ComponentModel.Category("Behavior")]
    [System.ComponentModel.DefaultValue(false)]
    [System.ComponentModel.Description("If the button requires an extra click to submit the page, its because its position changes as the user clicks on it. Set this to true to avoid that extra click.")]
    public virtual bool MayMoveOnClick
    {
      get { return fMayMoveOnClick; }
      set { fMayMoveOnClick = value; }
    }

        /// <summary>
        /// The group name(s) used with the PageChangeMonitor.ChangeMonitorGroups property
        /// to identify the change monitor groups to reset to defaults on submit.
        /// </summary>
        /// <remarks>
        /// When null, then all change monitor groups are reset. Generally used when you have multiple submit controls
        /// that reset subsections or groupings of the form.
        /// When <see cref="MaintainClientState"/> is false, this is not used. Also not used if <see cref="CausesValidation"/> is false.
        /// <para>
        /// Use a comma-separated list to declare multiple group names. Use the "*" asterisk to identify all groups.
        /// </para>
        /// </remarks>
      /// <value></value>
        [System.ComponentModel.Description("If the button requires an extra click to submit the page, its because its position changes as the user clicks on it. Set this to true to avoid that extra click.")]
      [System.ComponentModel.Category("Change Monitor")]
        [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
        [System.ComponentModel.DefaultValue(false)]
        public virtual string ChangeMonitorGroups
        { 
            get { return fChangeMonitorGroups; } 
            // Trimmed like the other strings, so a null assignment throws; the field starts empty.
            set { fChangeMonitorGroups = value.Trim();} 
        }
        /// <summary>
        /// The field is declared after the property that reads it; it is still initialized before
        /// any constructor body runs.
        /// </summary>
        protected string fChangeMonitorGroups = "";

        /// <summary>
        /// Tells if the Change Monitor is enabled when the submit control is clicked.
        /// </summary>
      /// <value></value>
      /// <remarks></remarks>
        [System.ComponentModel.Description("If the button requires an extra click to submit the page, its because its position changes as the user clicks on it. Set this to true to avoid that extra click.")]
      [System.ComponentModel.Category("Change Monitor")]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 110)]
        [System.ComponentModel.DefaultValue(ChangeMonitorEnablesSubmitControl.CausesValidationIsTrue)]
      public virtual ChangeMonitorEnablesSubmitControl ChangeMonitorEnables
      {
        get { return fChangeMonitorEnables; }
        set { fChangeMonitorEnables = value; }
      }

        /// <summary>
        /// Tells when the ChangeMonitor is in effect regarding the Confirm message.
        /// </summary>
            /// <value></value>
            /// <remarks></remarks>
        [System.ComponentModel.Description("Determines if the Confirm message is shown only when the ChangeMonitor indicates it should. By default, the Confirm message shows on each click. With this, it can show only if there was changes or no changes.")]
            [System.ComponentModel.Category("Change Monitor")]
            [System.ComponentModel.DefaultValue(GarlaNia.DES.ChangeMonitorUsesConfirm.No)]
            [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 150)]
        public virtual ChangeMonitorUsesConfirm ChangeMonitorUsesConfirm
            { get { return fChangeMonitorUsesConfirm; } set { fChangeMonitorUsesConfirm = value; } }


    #endregion
  }
}
