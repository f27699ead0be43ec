using System;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Resources;
using System.Collections;
using System.Data;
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
  /// Manages a collection of SubmitBehavior objects for a DESPage.
  /// </summary>
  /// <remarks>
  /// Different controls provide ways to call methods from this class. 
  /// For Instance, the ValidationSummary can call 
  /// GarlaNia.DES.ValidationManager.RequiresValidationControlScripts()
  /// so that someone can put a validation summary on the page without
  /// messing with scripting.
  /// </remarks>
  public class SubmitPageManager
  {
      #region Members

      protected DESPage fDESPage;
      /// <summary>
      /// Holds each SubmitControlInfo object defined by the page developer or web designer and
      /// is used to confirm on submit and maintain the group of validators that run
      /// </summary>
      /// <value></value>
      /// <remarks></remarks>
      protected internal System.Collections.ArrayList fSubmitControlInfoList = new System.Collections.ArrayList();

      /// <summary>
      /// Holds each AlternativeControlBehavior object that is registered with
      /// the page.
      /// </summary>
      protected ArrayList fAlternativeSubmitControls = new ArrayList();

      protected bool fHasDisableOnSubmit;

      protected bool fSaveUniqueID;

      /// <summary>
      /// Real Members
      /// </summary>
      internal bool fForceDisableOnSubmit;

    private static Regex fSubmitTokenExp;
    #endregion

    #region Constructors
    public SubmitPageManager(DESPage pDESPage)
    {
      fDESPage = pDESPage;
    }
    #endregion

    #region Properties
    /// <summary>
    /// Tells you the current SubmitPageManager object.
    /// </summary>
    /// <value></value>
    /// <remarks></remarks>
    public static SubmitPageManager Current
    {
      get { return Globals.Page.SubmitPageManager; }
    }
    /// <summary>
    /// Identifies if any of the submit controls 
    /// have DisableOnSubmit = true.
    /// </summary>
    /// 
    public bool HasDisableOnSubmit
    {
      get { return fHasDisableOnSubmit; }
    }
    /// <summary>
    /// Identifies if the page should save the UniqueID of the submit control
    /// upon submit, with particular focus on the Menu control. When true,
    /// the SubmitBehavior.Active property is assigned the
    /// UniqueID of the submit control upon submit. This saves the
    /// selected information in a clean way that works with the mechanisms
    /// for delaying clearing fields during submits.
    /// </summary>
    /// <remarks>PG 4.0.1.1003 Don't bump the version with this.
    /// Governed with global.config value
    /// pageSubmits/SaveUniqueIDInActiveProperty element</remarks>
    public bool SaveUniqueID
    {
      get { return fSaveUniqueID; }
      set { fSaveUniqueID = value; }
    }
#endregion

    #region Change Monitor
    /// <summary>
    /// SubmitControlInfo objects hold the validation groups and Confirm on Submit data.
    /// </summary>
    /// <param name="pSubmitControlInfo">The SIO object that was created.</param>
    /// <remarks>Because converts are often sensitive to the timing of when controls are processed,
    /// it is IMPORTANT that all content converts call this method before PreRender.
    /// The DESPage.ConvertsGetSummaryInfo() event will properly handle 
    /// that timing issue.</remarks>
    public virtual void RegisterSubmitControl(SubmitBehavior pSubmitBehavior)
    {
      // Licensing checks run before the RegisterWithPage test below, so a confirm message or
      // DisableOnSubmit cleared here no longer makes the page load the script API.
      if (!ProductLicensing.InteractivePagesFound)
      {
        //PG 4.0.5 - turn off these features
        pSubmitBehavior.ConfirmMessage = "";
        pSubmitBehavior.DisableOnSubmit = false;
      }
      if (!ProductLicensing.ProValidationFound)
      {
        //PG 4.0.5 - turn off causes validation
        pSubmitBehavior.CausesValidation = false;
      }
      // ConfirmMessage is read with Length, so it must not be null; the Group and ConfirmMessage
      // setters trim and never store null from a non-null value, but a null assignment throws in
      // the setter.
      if (pSubmitBehavior.ConfirmMessage.Length > 0 || pSubmitBehavior.DisableOnSubmit || pSubmitBehavior.MayMoveOnClick)
      {
        // Time to add the javascript API to the page	
        fDESPage.RegisterWithPage();
      }

      // Duplicates are not checked; registering the same control twice adds two entries, and
      // lookups by control always return the first.
      fSubmitControlInfoList.Add(pSubmitBehavior);

      // The flag is only ever set to true here; nothing in this class clears it, including
      // DeleteSubmitControls.
      if (pSubmitBehavior.DisableOnSubmit)
      {
        // Because we have at least one control setup to disable itself, add
        // function calls to the onsubmit that clean up these controls. For
        // IE, its not onsubmit, but we still enable everything when we get here.
        fHasDisableOnSubmit = true;
      }
    }

    /// <summary>
    /// SubmitControlInfo objects hold the validation groups and Confirm on Submit data.
    /// </summary>
    /// <param name="pSubmitControlInfo">The SIO object that was created.</param>
    /// <param name="pSetupServerValidate">If you wish to do explicit server validation from the submit button, set to true.</param>
    public virtual void RegisterSubmitControl(SubmitBehavior pSubmitBehavior, bool pSetupServerValidate)
    {
      // Controls implementing IDESSubmitControl are skipped by every overload, and
      // RegisteredControlClick reads their group straight from the control.
      if (pSubmitBehavior.SubmitControl is IDESSubmitControl) return; // PG 4.0.1.1003
      RegisterSubmitControl(pSubmitBehavior);
      if (pSetupServerValidate) SetupServerSideValidation(pSubmitBehavior.SubmitControl);
    }

    /// <summary>
    /// Register a submit control to use on submits
    /// </summary>
    /// <param name="pControl"></param>
    /// <param name="pGroup"></param>
    public virtual void RegisterSubmitControl(Control pControl, string pGroup)
    {
      if (pControl is IDESSubmitControl) return;  // PG 4.0.1.1003
      RegisterSubmitControl(new SubmitBehavior(pControl, pGroup));
    }

    /// <summary>
    /// Register a new submit control
    /// </summary>
    /// <param name="pControl"></param>
    /// <param name="pGroup"></param>
    /// <param name="pAltConfirmMessage"></param>
    public virtual void RegisterSubmitControl(Control pControl, string pGroup, string pAltConfirmMessage)
    {
      if (pControl is IDESSubmitControl) return;  // PG 4.0.1.1003
      RegisterSubmitControl(new SubmitBehavior(pControl, pGroup, pAltConfirmMessage));
    }

    /// <summary>
    /// Register a new submit control
    /// </summary>
    /// <param name="pControl"></param>
    /// <param name="pGroup"></param>.
    /// <param name="pSetupServerValidate">If you wish to do explicit server validation from the submit button, set to true.</param>
    public virtual void RegisterSubmitControl(Control pControl, string pGroup, bool pSetupServerValidate)
    {
      if (pControl is IDESSubmitControl) return;  // PG 4.0.1.1003
      RegisterSubmitControl(new SubmitBehavior(pControl, pGroup), pSetupServerValidate);
    }

    /// <summary>
    /// Register a new submit control
    /// </summary>
    /// <param name="pControl"></param>
    /// <param name="pGroup"></param>
    /// <param name="pAltConfirmMessage"></param>
    /// <param name="pSetupServerValidate">If you wish to do explicit server validation from the submit button, set to true.</param>
    public virtual void RegisterSubmitControl(Control pControl, string pGroup, string pAltConfirmMessage, bool pSetupServerValidate)
    {
      if (pControl is IDESSubmitControl) return;  // PG 4.0.1.1003
      RegisterSubmitControl(new SubmitBehavior(pControl, pGroup, pAltConfirmMessage), pSetupServerValidate);
    }


    /// <summary>
    /// Will setup server-side validation on the state of the validtors in the validation group.
    /// This is a value method to run. It does not register in any fashion.
    /// </summary>
    /// <param name="pSubmitControl"></param>
    public virtual void SetupServerSideValidation(Control pSubmitControl)
    {
      if (pSubmitControl is IDESSubmitControl) return; // PG 4.0.1.1003
      if (pSubmitControl is Button)
      {
        ((Button) pSubmitControl).Click += new EventHandler(this.RegisteredControlClick);
      }
      else if (pSubmitControl is LinkButton)
      {
        ((LinkButton) pSubmitControl).Click += new EventHandler(this.RegisteredControlClick);
      }
      else if (pSubmitControl is ImageButton)
      {
        ((ImageButton) pSubmitControl).Click += new ImageClickEventHandler(this.RegisteredImageControlClick);
      }
      else if (pSubmitControl is HtmlButton)
      {
        ((HtmlButton) pSubmitControl).ServerClick += new EventHandler(this.RegisteredControlClick);
      }
      else if (pSubmitControl is HtmlInputButton)
      {
        ((HtmlInputButton) pSubmitControl).ServerClick += new EventHandler(this.RegisteredControlClick);
      }
      else if (pSubmitControl is HtmlInputImage)
      {
        ((HtmlInputImage) pSubmitControl).ServerClick += new ImageClickEventHandler(this.RegisteredImageControlClick);
      }
    }


    /// <summary>
    /// Registers all submit controls that are immediately within the
    /// given control. 
    /// This method looks at Button, LinkButton, ImageButton, 
    /// HtmlButton, 
    /// HtmlInputButton, and HtmlInputImage
    /// </summary>
    /// <param name="pParentControl"></param>
    /// <param name="pGroup"></param>
    /// <param name="pSetupServerValidate"></param>
    /// <param name="pShallowSearch"></param>
    public virtual void RegisterChildSubmitControls(System.Web.UI.Control pParentControl, string pGroup,
      bool pSetupServerValidate, bool pShallowSearch)
    {
      RegisterChildSubmitControls(pParentControl, new ChildSubmitBehavior(pGroup), pSetupServerValidate, pShallowSearch, "");
    }
      /// <summary>
      /// This can be called in a control's OnPreRender to look for submit controls.
      /// It does not register the child submit controls during OnPreRender. It will register 
      /// it with the callback to do it later. Note, this is deprecated. Go to using RegisterChildSubmitControls
      /// with the no pInPreRender parameter.
      /// </summary>
      /// <param name="pParentControl">Control to search for submit controls in its children, including sub-children</param>
      /// <param name="pGroup">Validation Group</param>
      /// <param name="pSetupServerValidate">True to automatically handle server-side Click and do server-side validation</param>
      /// <param name="pShallowSearch">True to limit to one level of the parent control's children</param>
      /// <param name="pDeleteID">Ignored. Provided for backwards compatibility. Use RegisterChildSubmitControls() instead.</param>
      /// <param name="pInPreRender">Ignored. Provided for backwards compatibility. Use RegisterChildSubmitControls() instead.</param>      
      public virtual void RegisterChildSubmitControls(System.Web.UI.Control pParentControl, string pGroup,
        bool pSetupServerValidate, bool pInPreRender, bool pShallowSearch, string pDeleteID)
        {
          RegisterChildSubmitControls(pParentControl, new ChildSubmitBehavior(pGroup), pSetupServerValidate, pShallowSearch, pDeleteID);
        }

      /// <summary>
      /// Registers all submit controls that are immediately within the
      /// given control. 
      /// This method looks at Button, LinkButton, ImageButton, 
      /// HtmlButton, 
      /// HtmlInputButton, and HtmlInputImage
      /// </summary>
      /// <param name="pParentControl"></param>
      /// <param name="pSubmitBehavior">Contains all the properties that are passed to these children</param>      
      /// <param name="pUnused">Not used. Was in prior versions.</param>
      /// <param name="pShallowSearch"></param>
      /// <param name="pDeleteID"></param>
      public virtual void RegisterChildSubmitControls(Control pParentControl, ChildSubmitBehavior pSubmitBehavior,
        bool pUnused, bool pShallowSearch, string pDeleteID)
    {
      string lMessage;

      foreach (Control lChild in pParentControl.Controls)
      {
        // Not already registered!
        if (lChild is IDESSubmitControl) continue;

        // Its a known submit control
        if (lChild is System.Web.UI.WebControls.Button || lChild is System.Web.UI.WebControls.LinkButton ||
            lChild is System.Web.UI.WebControls.ImageButton || lChild is HtmlButton ||
            lChild is HtmlInputButton || lChild is HtmlInputImage)
        {
          // Children without an ID get one from the page before registration, since the behavior
          // and its client script are keyed by the control.
          if (lChild.ID == null || lChild.ID.Length == 0)
          {
            // All controls need IDs
            lChild.ID = fDESPage.GetNextControlID();
          }


          // A child that does not cause validation gets an empty confirm message, so the shared
          // confirm prompt only appears on validating children.
          bool bCausesValidation = ControlCausesValidation(lChild); // PG 4.0.5.1156

          // PG 4.0.5.1056 - code moved here from RegisterSubmitControl()
          lMessage = bCausesValidation ? pSubmitBehavior.ConfirmMessage : "";
          SubmitBehavior lsubmitinfo = new SubmitBehavior(lChild, bCausesValidation, pSubmitBehavior.Group, lMessage, 
            pSubmitBehavior.DisableOnSubmit, pSubmitBehavior.MayMoveOnClick, pSubmitBehavior.InAJAXUpdate);
          lsubmitinfo.DeleteID = pDeleteID;
          RegisterSubmitControl(lsubmitinfo);
        }

        // CHILD TREE WALKING!
        if (lChild.HasControls())
        {
          // With a shallow search only the direct children of pParentControl are examined;
          // otherwise the whole subtree is walked recursively with the same behavior and DeleteID.
          if (!pShallowSearch)
          {
            RegisterChildSubmitControls(lChild, pSubmitBehavior,
                                        pUnused, pShallowSearch, pDeleteID);
          }
        }
      }
    }


    /// <summary>
    /// Called from SubmitControlID.Group to update the group
    /// associated with a registered control.
    /// </summary>
    /// <param name="pControl"></param>
    /// <param name="pGroup"></param>
    /// <remarks>No need to do anything if its not allowed. It
    /// won't be used in OnClick.</remarks>
    public bool ChangeGroupOnRegisteredControl(Control pControl, string pGroup)
    {
      // Only the first matching entry in each list is updated. The SubmitBehavior setter trims the
      // group, while the alternative behavior field is assigned as given.
      foreach (SubmitBehavior lSubmitBehavior in this.fSubmitControlInfoList)
      {
        if (lSubmitBehavior.SubmitControl == pControl)
        {
          lSubmitBehavior.Group = pGroup;
          return true;
        }
      }
      foreach (AlternativeControlBehavior lAltBehavior in this.fAlternativeSubmitControls)
      {
        if (lAltBehavior.fControl == pControl)
        {
          lAltBehavior.fGroup = pGroup;
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Called by alternative controls after they have prerendered
    /// AND have made changes.
    /// </summary>
    /// <param name="pSender"></param>
    /// <param name="pArgs"></param>
    protected void RegisteredControlPreRendered(object pSender, EventArgs pArgs)
    {
      foreach (AlternativeControlBehavior lRegisteredControl in this.fAlternativeSubmitControls)
      {
        if (lRegisteredControl.fControl == pSender)
        {
          lRegisteredControl.fPreRendered = true;
          break;
        }
      }
    }

    /// <summary>
    /// A method to handle server clicks.
    /// </summary>
    /// <param name="pSender"></param>
    /// <param name="pArgs"></param>
    public virtual void RegisteredControlClick(object pSender, EventArgs pArgs)
    {
        // Validation runs only when the sender currently reports CausesValidation true, read at
        // click time rather than at registration, so a value changed after registration still
        // takes effect.
        if (ControlCausesValidation((Control)pSender))    // PG 4.0.5.1156 
        {
            string lGroup = "";
            if (pSender is IDESSubmitControl)
            {
                lGroup = ((IDESSubmitControl)pSender).Group;
            }
            else
            {
                // Registered submit behaviors are searched before alternative controls, and the
                // first match wins; a control registered in both places uses the SubmitBehavior
                // group.
                bool bProcessed = false;
                foreach (SubmitBehavior lSubmitBehavior in this.fSubmitControlInfoList)
                {
                    if (lSubmitBehavior.SubmitControl == pSender)
                    {
                        bProcessed = true;
                        lGroup = lSubmitBehavior.Group;
                        break;
                    }
                }
                if (!bProcessed)
                {
                    foreach (AlternativeControlBehavior lAltControl in this.fAlternativeSubmitControls)
                    {
                        if (lAltControl.fControl == pSender)
                        {
                            lGroup = lAltControl.fGroup;
                            break;
                        }
                    }
                }
            }
            // Every "+" in the group is replaced with the UniqueID of the sender's naming
            // container, so a group of "+Save" under container "ctl00$Main" becomes
            // "ctl00$MainSave" and a group without "+" is validated as written. If the sender is
            // found in neither list the group stays empty.
            fDESPage.ValidateGroup(lGroup.Replace("+", ((Control)pSender).NamingContainer.UniqueID));
        }
    }

    /// <summary>
    /// A method to handle server clicks for ImageButton.
    /// </summary>
    /// <param name="pSender"></param>
    /// <param name="pArgs"></param>
    public virtual void RegisteredImageControlClick(object pSender, ImageClickEventArgs pArgs)
    {
      RegisteredControlClick(pSender, pArgs);
    }


    /// <summary>
    /// Return true if the given control causes validation
    /// </summary>
    /// <param name="pControl"></param>
    /// <returns></returns>
    public virtual bool ControlCausesValidation(Control pControl)
    {
      // For controls that do not implement IButtonControl, CausesValidation is read by reflection;
      // a missing property, a null value or false all give false. A property of that name that is
      // not bool throws on the cast.
      if (pControl is IButtonControl)
        return ((IButtonControl)pControl).CausesValidation;
      else
      {
        // PG 4.0.5.1139
        // UPdated so it would read the current value and not just false. This
        // impacts controls like TreeViewEx.

        bool bCausesValidation = false;
        PropertyInfo lCausesValidationProp = pControl.GetType().GetProperty("CausesValidation");
        if (lCausesValidationProp != null)
        {
          object lValue = lCausesValidationProp.GetValue(pControl, null);
          if (lValue != null && (bool) lValue)
            bCausesValidation = (bool)lValue;
        }
        return bCausesValidation;
      }
    }



    /// <summary>
    /// Used in OnInit of a control to remove any submit controls it 
    /// previously registered
    /// </summary>
    /// <param name="pDeleteID"></param>
    /// <remarks>Normally, the submit controls these controls registered are controls
    /// under the control.
    /// </remarks>
    public virtual void DeleteSubmitControls(string pDeleteID)
    {
      // An empty pDeleteID removes nothing, so behaviors registered without a DeleteID can never
      // be bulk-deleted by passing an empty string.
      if (pDeleteID.Length > 0)
      {
        // The index only advances when nothing is removed, because RemoveAt shifts the next entry
        // into slot i; incrementing every pass would skip the entry that follows each removal.
        for (int i = 0; i < this.fSubmitControlInfoList.Count; )
        {
          SubmitBehavior lSubmitControl = (SubmitBehavior)fSubmitControlInfoList[i];
          if (lSubmitControl.DeleteID == pDeleteID)
          {
            fSubmitControlInfoList.RemoveAt(i);
          }
          else
          {
            i++;
          }
        }

      }
    }

    /// <summary>
    /// Provides access to the internal storage of SubmitBehavior objects for controls. 
    /// Use this to access the properties of the object. Do not call Destroy().
    /// </summary>
    public virtual SubmitBehavior FindRegisteredSubmitBehavior(System.Web.UI.Control pControl)
    {
      if (fSubmitControlInfoList != null)
      {
        foreach (SubmitBehavior lSubmitBehavior in fSubmitControlInfoList)
        {
          if (lSubmitBehavior.SubmitControl == pControl) return lSubmitBehavior;
        }
      }
      return null;

    }
    #endregion
    #region Adding Script to the Page
    /// <summary>
    /// Renders the script that registers the control with the issueing behavior object
    /// </summary>
    public void AddSubmitInfoObjectsScripts()
    {
      // No SIO script is emitted when the browser is not flagged as having reliable scripting or
      // JavaScript is disabled for the page.
      if (!fDESPage.Browser.ReliableScripting || !fDESPage.JavaScriptEnabled) return;

      // This runs before the empty-list check, so Submit2 and Sizing are registered whenever the
      // flag is set, even if no behaviors are registered.
      if (fForceDisableOnSubmit)
      {
        // Someone added a control with DisableOnSubmit after RenderChildren had been called.
        fDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Submit2);
        fDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Sizing);

      }

      // Only output this script if there is at least 1 control with some attributes specified
      if (fSubmitControlInfoList.Count == 0) return;

      AJAXManager lAjaxManager = fDESPage.AJAXManager;
      bool bChangeMonitorEnabled = fDESPage.ChangeMonitor.IsEnabled();// PG 4.0.1.1001


      ScriptBuilder lScript = new ScriptBuilder();
      lScript.StartArray();
      bool bAnyDisableForm = false;
      bool bAnyMayMove = false;

      int iStartLength = lScript.Length;

        bool bInteractivePagesFound = ProductLicensing.InteractivePagesFound;
        foreach (SubmitBehavior lSubmitInfo in fSubmitControlInfoList)
        {
            // Without the interactive pages license, DisableOnSubmit and change-monitor enabling
            // are cleared on every behavior just before its script is built, which also catches
            // values set after registration.
            if (!bInteractivePagesFound)
            {
                // PG 4.0.5 - turn off these features
                lSubmitInfo.DisableOnSubmit = false;
                lSubmitInfo.ChangeMonitorEnables = ChangeMonitorEnablesSubmitControl.No;
            }
            lSubmitInfo.GetSIOScript(lScript, lAjaxManager, bChangeMonitorEnabled, this.SaveUniqueID);
        // bAnyDisableForm counts MayMoveOnClick too, so a page with only MayMoveOnClick controls
        // still loads Submit2 as well as Sizing.
        if (!bAnyDisableForm)
        {
          if (lSubmitInfo.DisableOnSubmit || lSubmitInfo.MayMoveOnClick)
            bAnyDisableForm = true;
        }

        if (!bAnyMayMove && lSubmitInfo.MayMoveOnClick)
        {
          bAnyMayMove = true;
        }
      }

      // The buffer length is compared with its length right after StartArray; if no behavior wrote
      // anything the method returns before EndElement, so no empty array and no DES_InitSIOs call
      // are emitted.
      if (iStartLength == lScript.Length) return; // no SIO objects defined.

      // Only the last SIO entry is closed here, so each GetSIOScript call is expected to leave its
      // own entry open for this one call to end.
      lScript.EndElement();     // end last SIO object data.

      // During a callback the array is added to the callback response rather than to startup
      // script, and no script files are registered on that path.
      if (lAjaxManager.InCallback)
      {
          lAjaxManager.AddScriptToCallback(fDESPage.OwnerPage, lScript, ScriptFunction.DES_InitSIOs, ScriptOrder.Data);
      }
      else
      {
        fDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Submit1);

        if (bAnyDisableForm)
        {
          // Register Submit2.js and Support.js
          fDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Submit2);
        }      
        if (bAnyMayMove)
        {
          fDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Sizing);
        }
        fDESPage.ClientScripts.RegisterStartupScript("DES_InitSIOs",
          "DES_InitSIOs(" + lScript.GetScript() + ");\n", true, ScriptOrder.Init);
      }
    }

    /// <summary>
    /// Integrate Confirm Unload, Disable onsubmit and onchange to beforeunload by calling Freeze when IE.
    /// </summary>
    /// <returns></returns>
    /// <remarks>
    /// This should be called in OnPreRender so all controls are done.
    /// Otherwise, we get form.onsubmit getting processed out of order.
    /// </remarks>
    public void AddToOnSubmitStatement()
    {

      // If there is a control with DisableOnSubmit then register that with the OnSubmitStatement
      // PG 4.0.1.1003 - turn Submit2 on with it so the support library loads too
      if (fHasDisableOnSubmit)
      {
        fDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Submit2);
        fDESPage.OwnerPage.ClientScript.RegisterOnSubmitStatement(typeof(DESPage),
            "DES_DisableSubmit", "DES_DisableSubmit();");
      }

    }
    #endregion
    #region Menu Control

    /// <summary>
    /// Registers a control that does not create a postback, yet would
    /// still need to trigger form validation. 
    /// </summary>
    /// <param name="pControl">The Control</param>
    /// <param name="pGroup">Validation Group to use when an event occurs</param>
    /// <param name="pAllScripts">If true, use the options of the SubmitPage</param>
    /// <param name="pEventType">The event that triggers validation</param>
    /// <param name="pInPreRender">If true, this method is being called in a control's
    /// PreRender method</param>
    /// <remarks>This can be called late and still works. This is not standard.
    /// Do not use it.</remarks>
    public virtual void RegisterMenuControl(System.Web.UI.Control pControl, string pGroup, bool pAllScripts,
      MenuClickEventType pEventType, bool pInPreRender)
    {
      // The built-in Menu is rejected here because its items must be rewritten through
      // PrepareMicrosoftMenuControl instead.
      if (pControl is System.Web.UI.WebControls.Menu) {
        throw new System.ArgumentException("When using the System.Web.UI.WebControls.Menu control, call GarlaNia.DES.Globals.Page.SubmitPageManager.PrepareMicrosoftMenuControl() method as described in the Validation User's Guide.");
      }
      // This is the default type.
      var altBehavior = new AlternativeControlBehavior(pControl, pGroup, "", pAllScripts, pEventType);
      fAlternativeSubmitControls.Add(altBehavior);

      // When called during PreRender the control is marked pre-rendered at once, since hooking its
      // PreRender event at that point may not fire again.
      if (pInPreRender)
      {
        altBehavior.fPreRendered = true;
      }
      else
      {
        pControl.PreRender += RegisteredControlPreRendered;
      }
    }

    public virtual void PrepareMicrosoftMenuControl(System.Web.UI.WebControls.Menu pMenu, string pConfirmMessage)
    {
      foreach (MenuItem lMenuItem in pMenu.Items)
      {
        PrepareMicrosoftMenuItem(pMenu, lMenuItem, pConfirmMessage);
      }
    }
    protected virtual void PrepareMicrosoftMenuItem(System.Web.UI.WebControls.Menu pMenu, System.Web.UI.WebControls.MenuItem pMenuItem, string pConfirmMessage)
    {
      // The "/" separators of the value path become "\" to form the postback argument, and the
      // same confirm message is applied to every item at every depth.
      pMenuItem.NavigateUrl = CreateSubmitTokenScript( pMenu, pMenuItem.NavigateUrl, true, pMenuItem.ValuePath.Replace("/", "\\"), pConfirmMessage );
      foreach (MenuItem lChildMenuItem in pMenuItem.ChildItems)
      {
        PrepareMicrosoftMenuItem(pMenu, lChildMenuItem, pConfirmMessage);
      }
    }

    public virtual void PrepareMicrosoftTreeViewControl(System.Web.UI.WebControls.TreeView pTreeView, string pValidationGroup)
    {
      foreach (TreeNode lTreeNode in pTreeView.Nodes)
      {
        PrepareMicrosoftTreeNode(pTreeView, lTreeNode, pValidationGroup);
      }
    }
    protected virtual void PrepareMicrosoftTreeNode(TreeView pTreeView, System.Web.UI.WebControls.TreeNode pTreeNode, string pValidationGroup)
    {
      //PG 4.0.5.1156 - changed from s by itself to s\\ so it creates unique IDs! "s\\<ValuePath>"
      if (pTreeNode.SelectAction == TreeNodeSelectAction.Select ||
          pTreeNode.SelectAction == TreeNodeSelectAction.SelectExpand)
      {
        // The ":'s need to be removed for <span> tags. It then goes 
        // from <span>abc\more</span> to <span>abc\\more</span>. Then, on the client,
        // it will be uniqueIDs, not Client IDs.
        // PG 4.0.4.1105 - Support nested Views. Change the if/else logic because we may need to do
        // both sides when the nodes are navigating URLs rather than just return
        string lArg = "s" + pTreeNode.ValuePath.Replace("/", "\\");
        if (pTreeNode.NavigateUrl.Length == 0)
        {
          pTreeNode.NavigateUrl = fDESPage.GetPostBackClientHyperlink(pTreeView, lArg, pValidationGroup) + "/**/";
        }
        else if (pTreeNode.NavigateUrl.EndsWith("/**/"))
        {
          fDESPage.AddEventValidationToRegister(pTreeView.UniqueID, lArg);
        }
      }
      foreach (TreeNode lTreeChildNode in pTreeNode.ChildNodes)
      {
        PrepareMicrosoftTreeNode(pTreeView, lTreeChildNode, pValidationGroup);
      }
    }
    #endregion

    #region CreateSubmitTokenScript
    /// <summary>
    /// Creates the script in the navigateURL property of the Menu or TreeView (SelectAction = none) 
    /// controls that creates a postback to the server.
    /// Works with and without JavaScript.
    /// </summary>
    /// <param name="pControlThatCreatesPostBack"></param>
    /// <param name="pOriginalText"></param>
    /// <param name="pRequiresJavascript"></param>
    /// <param name="pArgument"></param>
    /// <remarks>Any postback script control can use this when needing to add validation.</remarks>
    public virtual string CreateSubmitTokenScript(System.Web.UI.Control pControlToSubmit, string pOriginalText, bool pRequiresJavascript,
      string pArgument, string pConfirmMessage)
    {
      // To get C#, VB.NET and J# to act the same, if empty, 
      // just return it
      if (pOriginalText.Length == 0) return string.Empty;

      // Now, look for {SUBMIT:group=xxxx} 
      if (fSubmitTokenExp == null)
        fSubmitTokenExp = new Regex(@"\{SUBMIT(\:(?<group>group\=(?<groupname>[^:}]*)))?(\:(?<confirm>confirm))?\}",
          RegexOptions.IgnoreCase | RegexOptions.Compiled);
      Match lMatch = fSubmitTokenExp.Match(pOriginalText);
      if (lMatch.Success)
      {
        string lValGroup = "";
        bool bDoGroup = false;
        if (lMatch.Groups["group"].Success)
        {
          if (lMatch.Groups["groupname"].Success)
          {
            // The group name is upper-cased, so "{SUBMIT:group=Save}" validates group "SAVE".
            // "{SUBMIT:group=}" still runs validation with an empty group, while "{SUBMIT}" runs
            // none.
            lValGroup = lMatch.Groups["groupname"].Value.ToUpper();
          }
          bDoGroup = true; // Group defined. Do it.
        }
        // The confirm message is only used when the token contains ":confirm";
        // "{SUBMIT:group=A:confirm}" shows it, "{SUBMIT:group=A}" does not.
        if (!lMatch.Groups["confirm"].Success)
          pConfirmMessage = "";

        string lCreateNav = fDESPage.GetPostBackEventReference(pControlToSubmit, pArgument, lValGroup,
          bDoGroup, pConfirmMessage);

        // Every token occurrence in the text is replaced with the same postback reference.
        lCreateNav = fSubmitTokenExp.Replace(pOriginalText, lCreateNav);

        // NOW, go to the validation script built in ASP.NET
        lCreateNav = lCreateNav + "/**/";
        if (pRequiresJavascript && !lCreateNav.ToLower().StartsWith("javascript:"))
        {
          lCreateNav = "javascript:" + lCreateNav;
        }
        return lCreateNav;
      }
      // PG 4.0.5.1129 - because of multi-service pages (HelpItemPage etc), we need to register all event validation that 
      // is setup with callbacks. These tokens end with /**/
      // If it gets to the browswer without the event validation added, it is rejected.
      // it is too expensive to register it in the code with calls to Page.RegisterForEventValidation, so we 
      // will create these calls (using reflection) when the HiddenField is created.
      if (pOriginalText.EndsWith("/**/"))
      {
        // Text with no token that already carries the marker only needs event validation
        // registered for this control and argument.
        fDESPage.AddEventValidationToRegister(pControlToSubmit.UniqueID, pArgument);
      }
      return pOriginalText;
    }
    #endregion


    #region BulletedList Control
    /// <summary>
    /// Registers the BulletedList control with the ValidationManager so that the LinkButton
    /// generated will post the page
    /// </summary>
    /// <param name="pBulletedList">The control</param>
    /// <remarks>Doesn't use Confirm on Submit or JavaScript</remarks>
    public virtual void RegisterBulletedListControl(System.Web.UI.WebControls.BulletedList pBulletedList)
    {
      RegisterBulletedListControl(pBulletedList, "", false);
    }

    /// <summary>
    /// Registers the BulletedList control with the ValidationManager so that the LinkButton
    /// generated will post the page with script conditions. But only if its in LinkButton mode.
    /// </summary>
    /// <param name="pBulletedList">The control</param>
    /// <param name="pConfirmMsg">A confirm message to show before the page posts back.</param>
    /// <param name="pInPreRender">True if this is being called in the control's PreRender event</param>
    public virtual void RegisterBulletedListControl(System.Web.UI.WebControls.BulletedList pBulletedList, string pConfirmMsg,
      bool pInPreRender)
    {
      if (pBulletedList.DisplayMode == BulletedListDisplayMode.LinkButton)
      {
        // Only LinkButton mode registers anything; other display modes do not post back through
        // links and are ignored.
        RegisterNestedLinkButtonControl(pBulletedList, pBulletedList.CausesValidation, pBulletedList.ValidationGroup, pConfirmMsg, pInPreRender); 
      }
    }

    /// <summary>
    /// Registers controls that don't post the page such as BulletedList and Menu. Called by
    /// controls. The ValidationManager and DESPage use this internally. Not for page development.
    /// </summary>
    /// <param name="pControl"></param>
    /// <param name="pGroup"></param>
    /// <param name="pCausesValidation"></param>
    /// <param name="pConfirmMsg"></param>
    /// <param name="pInPreRender"></param>
    protected virtual void RegisterNestedLinkButtonControl(System.Web.UI.Control pControl, bool pCausesValidation, 
      string pGroup, string pConfirmMsg, bool pInPreRender)
    {
      var altBehavior = new AlternativeControlBehavior(pControl, pGroup, pCausesValidation);

      altBehavior.fControlType = AlternativeControlBehavior.ControlType.LinkButtonMenu;
      altBehavior.fAltConfirmMessage = pConfirmMsg;
      fAlternativeSubmitControls.Add(altBehavior);

      if (pInPreRender)
      {
        altBehavior.fPreRendered = true;
      }
      else
      {
        pControl.PreRender += RegisteredControlPreRendered;
      }
    }
    #endregion

    #region Callback Controls
    /// <summary>
    /// Registers the Control to participate with triggering form validation and confirm on submit (if requested).
    /// It expects the control to use the AJAXManager.DoCallback method to post. It is this method that
    /// triggers the form validation and confirm on submit.
    /// </summary>
    /// <param name="pControl">The Control to register.</param>
    /// <param name="pGroup">Validation Group to use when an event occurs.</param>
    /// <param name="pConfirmMessage"></param>
    public virtual void RegisterCallbackControl(Control pControl, string pGroup, string pConfirmMessage)
    {
      if (pControl.ID == null || pControl.ID.Length == 0)
      {
        throw new DESException(
          "RegisterCallbackControl is passed a control whose ID is not assigned. It requires an ID. Confirm that your submit controls all have IDs.");
      }
      // Any non-empty confirm message requires the interactive pages feature on the page.
      if (pConfirmMessage.Length > 0)
        fDESPage.RequiresInteractivePages();

      var altBehavior = new AlternativeControlBehavior(pControl, pGroup, pConfirmMessage, AlternativeControlBehavior.ControlType.Callback);

      fAlternativeSubmitControls.Add(altBehavior);

      // NOTE: This handles all ways to register in that it will work if it is
      // made earlier or we extend this to be a PreRender method.

      pControl.PreRender += RegisteredControlPreRendered;
    }

    #endregion

    #region Alternative Submit Controls
    /// <summary>
    /// Outputs all the Alternative controls that have been pre-rendered. Key feature is that it
    /// can be called in either the page's OnPreRender or in the callback's PhaseFinished method.
    /// </summary>
    public virtual void AddAlternativeSubmitControlScriptsToPage()
    {
      if (fDESPage.AJAXManager.CanOutputRegisterScripts())
      {
        string lAltScript = GetAlternativeSubmitControlScripts();

        if (lAltScript.Length > 0)
        {
          fDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Submit1);
          fDESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Submit2);
          fDESPage.ClientScripts.RegisterStartupScript("DES_AltSubmit", lAltScript, true, ScriptOrder.Init);
        }
      }
    }
    /// <summary>
    /// Generates all the Javascript needed to register the
    /// alternative Submit Controls that are Prepared.
    /// </summary>
    /// <returns>New line separated script. No script tags are applied.</returns>
    /// <remarks>Used in the ForceFieldEdit ascx to avoid multiple script tags</remarks>
    protected internal string GetAlternativeSubmitControlScripts()
    {
      if (this.fAlternativeSubmitControls.Count > 0)
      {
        ScriptBuilder sb = new ScriptBuilder();
        for (int i = 0; i < fAlternativeSubmitControls.Count; i++)
        {
          AlternativeControlBehavior lAltControl = (AlternativeControlBehavior)fAlternativeSubmitControls[i];
          // Only render controls that are made visible as part of a script
          // This must run through ALL of them regardless if prerenderd

          if (lAltControl.fControl.Visible && (lAltControl.fPreRendered || fDESPage.fInCallback))
          {
          // In a ValidationGroup. Its value contains UniqueIDs of the naming container. Since we run
          // server clicks, we'd need UniqueIDs, not client IDs.
          if (lAltControl.fGroup != null) lAltControl.fGroup = lAltControl.fGroup.ToUpper().Replace("+", lAltControl.fControl.NamingContainer.UniqueID);

          if (lAltControl.fControlType == AlternativeControlBehavior.ControlType.Menu)
          {
            sb.StartFunction("DES_InitMenuControl");
            sb.RegisterValue(lAltControl.fControl.ClientID);
            // The menu path calls ToUpper on the group without a null check, so a menu must be
            // registered with a non-null group.
            sb.RegisterValue(lAltControl.fGroup.ToUpper());
            sb.RegisterValue(lAltControl.fAllScripts);
            // The client event codes are 0 for click, 1 for mouse up and 2 for mouse down; other
            // enum values add no argument.
            switch (lAltControl.fEventType)
            {
              case MenuClickEventType.OnClick:
                sb.RegisterValue(0);
                break;
              case MenuClickEventType.OnMouseDown:
                sb.RegisterValue(2);
                break;
              case MenuClickEventType.OnMouseUp:
                sb.RegisterValue(1);
                break;
            }
            sb.EndElement();
          }
          else if (lAltControl.fControlType == AlternativeControlBehavior.ControlType.LinkButtonMenu)
          {
            sb.StartFunction("DES_InitLinkMenuControl");
            sb.RegisterValue(lAltControl.fControl.ClientID);
            if (lAltControl.fGroup == null)
              sb.RegisterValueFromCode("null");
            else
              sb.RegisterValue(lAltControl.fGroup.ToUpper());
            // Double quotes are escaped for a string inside generated script, and this branch uses
            // a different single-quote escape than the callback branch below.
            sb.RegisterValueFromCode("'" + lAltControl.fAltConfirmMessage.Replace(@"""", @"\\""")
                .Replace("'", @"\\\'") + "'");
            sb.EndElement();
          }
          else if (lAltControl.fControlType == AlternativeControlBehavior.ControlType.Callback)
          {
            String lGroupScript = "if (!DES_ValidateGroup('" + lAltControl.fGroup + "', true))return false;";

            String lConfirmScript;
            if (lAltControl.fAltConfirmMessage.Length > 0)
            {
              lConfirmScript = "if (!confirm('" + lAltControl.fAltConfirmMessage.Replace(@"""", @"\\""")
                  .Replace("'", @"\\'") + "')) return false;";

              // Keep the order in which the functions are called the same
              // as the settings of the page.
              switch (fDESPage.SubmitOrder)
              {
                case (SubmitOrderType.ConfirmCustomValidate):
                case (SubmitOrderType.ConfirmValidateCustom):
                case (SubmitOrderType.CustomConfirmValidate):
                  lGroupScript = lConfirmScript + lGroupScript;
                  break;
                default:
                  lGroupScript = lGroupScript + lConfirmScript;
                  break;
              }
            }

            // If its a text box, the attachment has to be for onchange, not on click
            string lEventToHandle = "onclick";
            // List and text input controls raise onchange rather than onclick, so the validation
            // script is attached to that event.
            if (lAltControl.fControl is System.Web.UI.WebControls.TextBox
                || lAltControl.fControl is System.Web.UI.WebControls.ListBox
                || lAltControl.fControl is System.Web.UI.WebControls.DropDownList
                || lAltControl.fControl is System.Web.UI.HtmlControls.HtmlInputText
                || lAltControl.fControl is System.Web.UI.HtmlControls.HtmlTextArea
                || lAltControl.fControl is System.Web.UI.HtmlControls.HtmlSelect)
            { lEventToHandle = "onchange"; }

            sb.Append(fDESPage.GetAttachCodeToEventScript(
              lAltControl.fControl, lEventToHandle, lGroupScript, true));
          }
          }
          // FirstComma runs for every entry, including skipped ones.
          sb.FirstComma();
        }
        return sb.GetScript();
      }
      return "";
    }
  #endregion
  }
}
