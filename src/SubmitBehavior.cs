using System;

namespace GarlaNia.DES
{
  /// <summary>
  /// For submit controls requiring options for Confirm Messages and Validation controls
  /// this class provides those settings.
  /// </summary>
  /// <remarks>
  /// It is used with controls that post-back such as <b>Button</b>, <b>LinkButton</b>
  /// <b>ImageButton</b> and <b>Menu</b>.<br/><br/>
  /// <u><b>Useage from Codebehind Files</b></u>
  /// <br/><br/>
  /// Create the submit property for the submit control from codebehind as follows:<br/><br/>
  /// <code>SubmitBehavior mySB = new SubmitBehavior(Button1, "group1", "Are you sure you want to erase any changes you made?");</code>
  /// </remarks>
  public class SubmitBehavior : BaseSubmitBehavior
  {
    protected System.Web.UI.Control fSubmitControl = null;
    /// <param name="pSubmitControl">The submit control to eventually own this behavior.</param>
    /// <exception cref="System.ArgumentException">
    /// You must specify the <b>SubmitControl</b> argument.
    /// </exception>
    public SubmitBehavior(System.Web.UI.Control pSubmitControl)
    {
      // Every constructor that takes a server control chains here, so SubmitControl is never null
      // for them. GetSIOScript relies on a null SubmitControl to choose the HTMLTagID branch.
      if (pSubmitControl == null)
      {
        throw new System.ArgumentException("pSubmitControl cannot be null.");
      }
      fSubmitControl = pSubmitControl;
    }
    public SubmitBehavior(System.Web.UI.Control pSubmitControl, string pValidationGroup) : this(pSubmitControl)
    {
      Group = pValidationGroup;
    }
    public SubmitBehavior(System.Web.UI.Control pSubmitControl, string pValidationGroup, string pConfirmMessage) : this(pSubmitControl, pValidationGroup)
    {
      ConfirmMessage = pConfirmMessage;
    }
    /// <summary>
    /// Each setting assigned in this body overrides whatever the chained constructors set, so a
    /// later assignment wins.
    /// </summary>
    public SubmitBehavior(System.Web.UI.Control pSubmitControl, bool pCausesValidation, string pValidationGroup, string pConfirmMessage, 
      bool pDisableOnSubmit, bool pMayMoveOnClick, bool pInAJAXUpdate) : this(pSubmitControl, pValidationGroup, pConfirmMessage)
    {
      CausesValidation = pCausesValidation;
      DisableOnSubmit = pDisableOnSubmit;
      MayMoveOnClick = pMayMoveOnClick;
      InAJAXUpdate = pInAJAXUpdate;
    }
    public SubmitBehavior(System.Web.UI.Control pSubmitControl, bool pCausesValidation, string pConfirmMessage) 
      :this(pSubmitControl)
    {
      CausesValidation = pCausesValidation;
      ConfirmMessage = pConfirmMessage;
    }
    /// <summary>
    /// Chains with CausesValidation false, so no "Grp" entry is emitted for this behavior.
    /// </summary>
    public SubmitBehavior(System.Web.UI.Control pSubmitControl, string pConfirmMessage, bool pDisableOnSubmit, bool pInAJAXUpdate)
      : this(pSubmitControl, false, pConfirmMessage)
    {
      DisableOnSubmit = pDisableOnSubmit;
      InAJAXUpdate = pInAJAXUpdate;
    }
    /// <summary>
    /// Same as the seven-argument overload, plus change monitor settings. These settings are only
    /// emitted when a server control is present.
    /// </summary>
    public SubmitBehavior(System.Web.UI.Control pSubmitControl, bool pCausesValidation, string pValidationGroup, string pConfirmMessage, 
      bool pDisableOnSubmit, bool pMayMoveOnClick, bool pInAJAXUpdate, string pChangeMonitorGroups, ChangeMonitorEnablesSubmitControl pChangeMonitorEnables)
      : this(pSubmitControl, pValidationGroup, pConfirmMessage)
    {
      CausesValidation = pCausesValidation;
      DisableOnSubmit = pDisableOnSubmit;
      MayMoveOnClick = pMayMoveOnClick;
      InAJAXUpdate = pInAJAXUpdate;
      ChangeMonitorGroups = pChangeMonitorGroups;
      ChangeMonitorEnables = pChangeMonitorEnables;
    }
    /// <summary>
    /// Constructor that does not require a server control has <b>SubmitControl</b> since the ID is known.  Anticipates
    /// AJAX operations and when the control is not present.
    /// </summary>
    /// <param name="pHTMLTagID">Set to the HTML Tag for the client id of the HTML element.</param>
    /// <param name="pCausesValidation">Set to cause validation for the submit operation.</param>
    /// <param name="pValidationGroup">The validation group to use when <b>CausesValidation</b> is true.</param>
    /// <param name="pConfirmMessage">A confirmation message</param>
    /// <param name="pDisableOnSubmit">True to disable the submit control once its used.</param>
    /// <param name="pMayMoveOnClick">True if the submit control may move around during the click event.</param>
    /// <param name="pInAJAXUpdate">True if this submit control is involved in an AJAX update.</param>
    public SubmitBehavior(string pHTMLTagID, bool pCausesValidation, string pValidationGroup, string pConfirmMessage,
      bool pDisableOnSubmit, bool pMayMoveOnClick, bool pInAJAXUpdate)
    {
      // This constructor leaves fSubmitControl null. GetSIOScript therefore writes HTMLTagID as
      // "id", writes Group unchanged, and omits "Tgt" and the change monitor entries.
      HTMLTagID = pHTMLTagID;
      CausesValidation = pCausesValidation;
      Group = pValidationGroup;
      ConfirmMessage = pConfirmMessage;
      DisableOnSubmit = pDisableOnSubmit;
      MayMoveOnClick = pMayMoveOnClick;
      InAJAXUpdate = pInAJAXUpdate;
    }
    /// <summary>
    /// The submit control
    /// </summary>
    /// <remarks>This is used with a server submit control.</remarks>
    public virtual System.Web.UI.Control SubmitControl
    {
      get
      {
        return fSubmitControl;
      }
    }
    protected string fHTMLTagID = "";
    /// <summary>
    /// The HTML ID for the HTML element
    /// </summary>
    /// <remarks>
    /// Used instead of <see cref="SubmitControl"/> to specify the id with this class.  This is 
    /// useful if you are using HTML elements that are not ASP.NET controls.
    /// </remarks>
    public virtual string HTMLTagID
    {
      get
      {
        return fHTMLTagID;
      }
      set
      { 
        // Trim runs on the incoming value, so assigning null throws a NullReferenceException.
        fHTMLTagID = value.Trim();
      }
    }

    protected string fDeleteID = "";
    /// <summary>
    /// Determines the control to remove from the AJAX callback's HTML when this Submit control is clicked.
    /// </summary>
    public virtual string DeleteID
    {
      get
      {
        return fDeleteID;
      }
      set
      {
        // Unlike the neighbouring string setters, this value is stored without trimming.
        fDeleteID = value;
      }
    }
    protected string fWhenDisabledImageUrl = "";
    /// <summary>
    /// Use this if you are clicking a client target to disable it.  This is for advanced coding.
    /// </summary>
    /// <remarks>Set to an ImageUrl to show after the client target is clicked.</remarks>
    public virtual string WhenDisabledImageUrl
    {
      get
      {
        return fWhenDisabledImageUrl;
      }
      set
      { 
        // Trimmed like HTMLTagID, so null is not accepted here either.
        fWhenDisabledImageUrl = value.Trim();
      }
    }
    protected string fWhenDisabledCssClass = "";
    /// <summary>
    /// Use this if you are clicking a client target to disable it.  This is for advanced coding.
    /// </summary>
    /// <remarks>Set to a class to assign when the client target is clicked.</remarks>
    public virtual string WhenDisabledCssClass
    {
      get
      {
        return fWhenDisabledCssClass;
      }
      set
      { 
        fWhenDisabledCssClass = value.Trim();
      }
    }

    /// <summary>
    /// Writes one script object for this submit control into pScript. It writes nothing when the
    /// control is hidden, or when a callback is running and the control lies outside the AJAX
    /// update.
    /// </summary>
    public void GetSIOScript(ScriptBuilder pScript, AJAXManager pAJAXManager, bool pUseChangeMonitor, bool pSaveUniqueID)
    {
      // don't register this if their SubmitControl is present but not visible
      if (SubmitControl!=null && !SubmitControl.Visible )
        return;

      // don't register this if we are in a callback and our submit control is not in an Ajax area
      if (pAJAXManager.InCallback)
      {
        // Controls that implement IControlSupportsAJAXPanels are judged by their own panel
        // settings. Other controls fall back to the InAJAXUpdate flag.
        if (SubmitControl is IControlSupportsAJAXPanels)
        {
          if (!pAJAXManager.ControlInAJAXUpdate((IControlSupportsAJAXPanels)SubmitControl))
            return;
        }
        else
        if (!pAJAXManager.ControlInAJAXUpdate(SubmitControl, InAJAXUpdate))
          return;
      }
      
      // Paired with EndElement below. Every path that reaches here must reach that call, so the
      // early returns come before it.
      pScript.StartObject(); 
      if (SubmitControl != null)
      {
        pScript.RegisterValue("id", SubmitControl.ClientID);
        if (CausesValidation)
        {
          // "+" stands for the naming container's UniqueID, and the result is uppercased. For
          // example, Group "+Edit" inside container "ctl00$Main" becomes "CTL00$MAINEDIT".
          pScript.RegisterValue("Grp", Group.Replace("+", SubmitControl.NamingContainer.UniqueID).ToUpper());
        }
        if (pSaveUniqueID)
        {
          // "Tgt" is only needed when the caller asks for the UniqueID, for example as a postback
          // target.
          pScript.RegisterValue("Tgt", SubmitControl.UniqueID);
        }
      }
      else
      {
        pScript.RegisterValue("id", HTMLTagID);
        if (CausesValidation)
        {
          // Without a server control there is no naming container, so "+" is not expanded and the
          // text is not uppercased.
          pScript.RegisterValue("Grp", Group);
        }
      }
      pScript.RegisterStringWhenAssigned("Msg", ConfirmMessage);  
      pScript.RegisterTrueAsOne("MMv", MayMoveOnClick);
      pScript.RegisterTrueAsOne("Dsb", DisableOnSubmit);

      // Change monitor data needs the naming container to expand "+", so it is skipped when only
      // HTMLTagID is known.
      if (pUseChangeMonitor && SubmitControl != null)
      {
        pScript.RegisterValue("CMG", ChangeMonitorGroups.Replace("+", SubmitControl.NamingContainer.UniqueID).ToUpper());
        bool EnableCM = false;
        // Any enum value not listed here leaves EnableCM false, so no "CMD" is written.
        switch (ChangeMonitorEnables)
        {
          case ChangeMonitorEnablesSubmitControl.Yes:
            EnableCM = true;
            break;
          case ChangeMonitorEnablesSubmitControl.CausesValidationIsTrue:
            EnableCM = CausesValidation;
            break;
          case ChangeMonitorEnablesSubmitControl.CausesValidationIsFalse:
            EnableCM = !CausesValidation;
            break;
        }
        if (EnableCM)
          pScript.RegisterValue("CMD", 1);
        // The enum's integer value is written as is, and only when it is nonzero.
        if (Convert.ToInt32(ChangeMonitorUsesConfirm) != 0)
          pScript.RegisterValue("CMM", Convert.ToInt32(ChangeMonitorUsesConfirm));
      }
      pScript.RegisterStringWhenAssigned("DsbImg", WhenDisabledImageUrl);
      pScript.RegisterStringWhenAssigned("DsbCss", WhenDisabledCssClass);
      // Closes the object opened by StartObject.
      pScript.EndElement();
    }

  }
}
