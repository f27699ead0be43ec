/*
 * Builds the client-side script setup for data-type textboxes. Each action class registers the
 * script files its control needs in DefineJavaScript and writes named settings through a
 * ScriptBuilder in DefineProperties. The classes form a chain: DataTypeTextBoxAction, then the
 * date/time base, then time, then time of day. Every override calls its base first, so settings
 * build up from the general level to the specific one. At each level the owner control is cast to
 * the type that level expects, so an action only works with an owner of the matching control type.
 */
using System;
using System.Web.UI;

namespace GarlaNia.DES {
  public class DataTypeTextBoxAction : BaseAction {
    /// <summary>
    /// Creates the data type check condition from the owner and the type converter. It then points
    /// that condition at the owner itself, so the condition evaluates the same control this action
    /// is attached to.
    /// </summary>
    public DataTypeTextBoxAction(Control pOwner, DESTypeConverter pTCD)
      : base(pOwner) {

      fCondition = new DTTBADataTypeCheckCondition(pOwner, pTCD);
      ((DTTBADataTypeCheckCondition)Condition).ControlToEvaluate = pOwner;
    }

    protected bool fDisableAutoComplete;

    public override string InitFunctionName { get { return "DES_DTTBInit"; } }
    protected override string ActionFunctionName { get { return "DES_DTTBAction"; } }
    /// <summary>
    /// Reports that the condition cannot be set; the constructor is what builds it.
    /// </summary>
    public override bool CanSetCondition { get { return false; } }

    public virtual bool DisableAutoComplete {
      get { return fDisableAutoComplete; }
      set { fDisableAutoComplete = value; }
    }
    protected string fOnChangeFunctionName = "";
    public virtual string OnChangeFunctionName {
      get { return fOnChangeFunctionName; }
      // The value is trimmed on set, so a name made only of spaces becomes empty and
      // DefineProperties then skips OCFN and OCFA. Assigning null throws a NullReferenceException.
      set { fOnChangeFunctionName = value.Trim(); }
    }
    protected bool fOnChangeFunctionAlways;
    public virtual bool OnChangeFunctionAlways {
      get { return fOnChangeFunctionAlways; }
      set { fOnChangeFunctionAlways = value; }
    }

    /// <summary>
    /// Required.
    /// </summary>
    public override void DoActionBody(bool pSuccess) {
    }

    public override string GetActionType() {
      return "DTTB";
    }

    public override void DefineJavaScript(DESPage pPage) {
      // The base scripts are registered first, then the TextBoxes script, then the
      // DataTypeTextBoxes script.
      base.DefineJavaScript(pPage);
      pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.TextBoxes);
      pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.DataTypeTextBoxes);
    }

    protected override void DefineProperties(ScriptBuilder pScriptBuilder) {
      base.DefineProperties(pScriptBuilder);

      // Registers the converter's conversion function under ToStrFnc, then lets the converter add
      // its own reformatting settings for this condition.
      pScriptBuilder.RegisterMethod("ToStrFnc", Condition.DESTypeConverter.CSConvertToFunction);

      Condition.DESTypeConverter.AddReformatterProperties(Condition, pScriptBuilder);

      pScriptBuilder.RegisterValue("DAC", DisableAutoComplete);

      // OCFA is only written when a change function name exists; RegisterTrueAsOne carries the
      // OnChangeFunctionAlways flag.
      if (OnChangeFunctionName.Length > 0) {
        pScriptBuilder.RegisterValue("OCFN", OnChangeFunctionName);
        pScriptBuilder.RegisterTrueAsOne("OCFA", OnChangeFunctionAlways);
      }

      // Number textboxes also send their increment, their range and their read-only editing flag.
      if (Owner is BaseNumberTextBox) {
        BaseNumberTextBox objMe = (BaseNumberTextBox)Owner;
        pScriptBuilder.RegisterValue("Inc", objMe.IncrementValue);
        // An explicit MinValue wins and is sent as a double. With no MinValue and AllowNegatives
        // false, Min is sent as 0. With no MinValue and negatives allowed, no Min is sent at all.
        if (objMe.MinValue.Length > 0) {
          pScriptBuilder.RegisterValue("Min", Convert.ToDouble(objMe.MinValueAsNative));
        } else if (!objMe.AllowNegatives) {
          pScriptBuilder.RegisterValue("Min", 0);
        }

        if (objMe.MaxValue.Length > 0) {
          pScriptBuilder.RegisterValue("Max", Convert.ToDouble(objMe.MaxValueAsNative));
        }

        // ROED is only sent when the box is read-only and ReadOnlyAllowsEdits is also true.
        if (objMe.ReadOnly && objMe.ReadOnlyAllowsEdits) {
          pScriptBuilder.RegisterValue("ROED", 1);
        }
      }
    }

  }
  /// <summary>
  /// Action for textboxes that manage PDP: Datetime data
  /// </summary>
  public abstract class BaseDateAndTimeTextBoxesAction : DataTypeTextBoxAction {
    /// <summary>
    /// Marks the inherited data type check condition with the DataEntryAndDisplay product license.
    /// </summary>
    public BaseDateAndTimeTextBoxesAction(Control pOwner, DESTypeConverter pTCD)
      : base(pOwner, pTCD) {

      ((DTTBADataTypeCheckCondition)fCondition).fProductLicense = ProductLicensing.ProductLicense.DataEntryAndDisplay;
    }
    /// <summary>
    /// Gives the numeric textbox type sent as TBType: 20 for time boxes, 10 for time-of-day boxes.
    /// </summary>
    protected abstract int GetTBType();

    public override void DefineJavaScript(DESPage pPage) {
      base.DefineJavaScript(pPage);

      pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.DateTimeCommon);
      // The owner must be a BaseDateAndTimeTextBoxes; any other owner makes this cast throw.
      BaseDateAndTimeTextBoxes objMe = (BaseDateAndTimeTextBoxes)Owner;
      if (objMe.AutoPopupOnFocus) {
        pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.AutoPopup);
      }
    }

    protected override void DefineProperties(ScriptBuilder pScriptBuilder) {
      base.DefineProperties(pScriptBuilder);

      BaseDateAndTimeTextBoxes objMe = (BaseDateAndTimeTextBoxes)Owner;

      pScriptBuilder.RegisterValue("TBType", GetTBType());

      if (objMe.ShowPopupControl()) {
        AJAXManager objAJAXManager = AJAXManager.Current;

        // A popup ID saved in view state is used first. Otherwise the popup toggle's children are
        // built, its shared popup panel is looked up, and that panel's ClientID is sent if the
        // panel is visible. The ID is stored in view state only when the page uses callbacks and
        // this control is in an AJAX update, so a later pass takes the view state branch.
        string strPopupID = objMe.ViewStateMgr.ViewState["PUID"] as string;
        if (strPopupID != null) {
          pScriptBuilder.RegisterValue("PUID", strPopupID);
        } else {
          BasePopupToggle objToggle = objMe.GetPopupControl();
          if (objToggle != null) {
            objToggle.EnsureChildControls_Internal();
            BasePopupPanel objPanel = BasePopupPanel.GetSharedControl((BasePopupPanel)objToggle.PopupPanel);
            if (objPanel != null && objPanel.Visible) {
              pScriptBuilder.RegisterValue("PUID", objPanel.ClientID);
              if (objAJAXManager.PageUsesCallbacks && objAJAXManager.ControlInAJAXUpdate(objMe)) {
                objMe.ViewStateMgr.ViewState.Add("PUID", objPanel.ClientID);
              }
            }
          }
        }
        if (objMe.AutoPopupOnFocus) {
          pScriptBuilder.RegisterValue("APUF", 1);
        }
      }


      if (objMe.ReadOnly && objMe.ReadOnlyAllowsEdits) {
        pScriptBuilder.RegisterValue("ROED", 1);
      }

      // CmdOC requires both CommandsFireOnChangeFunction and a non-empty change function name on
      // the owner.
      if (objMe.CommandsFireOnChangeFunction && objMe.OnChangeFunctionName.Length > 0) {
        pScriptBuilder.RegisterValue("CmdOC", 1);
      }
    }

  }
  public class BaseTimeTextBoxAction : BaseDateAndTimeTextBoxesAction {

    public BaseTimeTextBoxAction(Control pOwner, DESTypeConverter pTCD)
      : base(pOwner, pTCD) {
      fBaseTimeTextBox = (BaseTimeTextBox)pOwner;
    }
    protected BaseTimeTextBox fBaseTimeTextBox;

    public override void DefineJavaScript(DESPage pPage) {
      base.DefineJavaScript(pPage);

      pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.TimeTextBox);
    }

    protected override void DefineProperties(ScriptBuilder pScriptBuilder) {
      base.DefineProperties(pScriptBuilder);

      BaseTimeTextBox objMe = (BaseTimeTextBox)Owner;
      DESPage objPage = Globals.Page;

      // TimeSpan.MinValue marks an unset limit, for MaxTime as well as MinTime. Limits are sent as
      // whole seconds, so a MinTime of 8:30 becomes 30600.
      if (objMe.MinTime != System.TimeSpan.MinValue) {
        pScriptBuilder.RegisterValue("Min", Convert.ToInt32(objMe.MinTime.TotalSeconds));
      }

      if (objMe.MaxTime != System.TimeSpan.MinValue) {
        pScriptBuilder.RegisterValue("Max", Convert.ToInt32(objMe.MaxTime.TotalSeconds));
      }

      // The step is sent in seconds only when it is above one minute; for example, 15 minutes
      // becomes 900. Values of 1 or less send nothing.
      if (objMe.AddMinutes > 1) {
        pScriptBuilder.RegisterValue("AddS", objMe.AddMinutes * 60);
      }

      // The blank-start mode is sent as its enum integer. BSAV follows only in Value mode, and it
      // is 0 when BlankStartsAtValue is unset.
      pScriptBuilder.RegisterValue("BSA", Convert.ToInt32(objMe.BlankStartsAt));

      if (objMe.BlankStartsAt == BaseTimeTextBox.BlankStartsAtMode.Value) {
        pScriptBuilder.RegisterValue("BSAV",
          objMe.BlankStartsAtValue != System.TimeSpan.MinValue
          ? Convert.ToInt32(objMe.BlankStartsAtValue.TotalSeconds) : 0);
      }


      pScriptBuilder.RegisterTrueAsOne("CmdFE", objMe.CommandsFixErrors);
    }

    /// <summary>
    /// Replaces the DES_DTTBInit init function with the time textbox one.
    /// </summary>
    public override string InitFunctionName { get { return "DES_TMTBInit"; } }
    protected override int GetTBType() { return 20; }
  }
  public class TimeOfDayTextBoxAction : BaseTimeTextBoxAction {
    public TimeOfDayTextBoxAction(Control pOwner, DESTypeConverter pTCD)
      : base(pOwner, pTCD) {
    }
    /// <summary>
    /// Adds the time-of-day flag, plus the linked date textbox's ClientID when a date textbox is
    /// connected.
    /// </summary>
    protected override void DefineProperties(ScriptBuilder pScriptBuilder) {
      base.DefineProperties(pScriptBuilder);

      TimeOfDayTextBox objMe = (TimeOfDayTextBox)Owner;
      pScriptBuilder.RegisterValue("TOD", 1);

      if (objMe.DateTextBoxControl != null) { pScriptBuilder.RegisterValue("DTBId", objMe.DateTextBoxControl.ClientID); }
    }

    protected override int GetTBType() { return 10; }
  }

}
