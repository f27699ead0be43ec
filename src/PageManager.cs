/*
 * Holds page-wide DES settings declared on a non-visual control and pushes them onto the DESPage
 * returned by Globals.Page at two points in the page lifecycle. During Init,
 * EarlyTransferProperties applies the culture, date pattern overrides, extra culture values and
 * the default error formatter skin. After Page.LoadComplete, TransferProperties repeats that step
 * and then copies the validation, alert, blink, confirm, focus, textbox and AJAX settings. Most
 * settings use a sentinel meaning "leave the page's own value": TrueFalseDefault.Default, the
 * string "{DEFAULT}", an empty string, -1, 0 or a chosen enum member, so only values set away from
 * it override the page. The hint, change monitor, spinner, preload and culture helper objects are
 * created lazily, and view state is routed through a ViewStateMgr on load and save.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Drawing.Design;
using System.Text.RegularExpressions;

#endregion

namespace GarlaNia.DES
{
   /// <summary>
   /// Page Manager is a special non-visual control that controls the behavior of all DES
   /// controls and configures the page to provide AJAX and other features.
   /// It has important default properties and extenders. A page with DES controls should
   /// have one on it or use a Master Page with one on it.
   /// </summary>
   [Designer(typeof(PageManagerDesigner))]
   [CategoryOrder("AJAX|Culture|Draw Users Attention To Errors|Validation|Interactive Pages|TextBoxes|Misc"),
   ToolboxData("<{0}:PageManager runat=\"server\"></{0}:PageManager>"),
   ToolboxBitmap(typeof(PageManager), "PageManager.bmp"),
   NonVisualControl, ParseChildren(true), PersistChildren(false)]
   public class PageManager : Control, IExpandedPropertiesEditor, IViewStateMgr
   {
      #region Private Properties
      /// <summary>
      /// Unlike most settings below, this one has no "leave the page alone" sentinel.
      /// TransferProperties copies it to the page on every run, so the page always ends up with
      /// this control's value, Auto included.
      /// </summary>
      protected EnableButtonImageEffects fEnableButtonImageEffects = EnableButtonImageEffects.Auto;
      /// <summary>
      /// None is the sentinel that skips the whole AJAX block in TransferProperties. While it stays
      /// None, AJAXControlID, AllInAJAXUpdate, SmartSetInAJAXUpdate, RestoreValidatorState and
      /// every PreLoadForAJAX flag have no effect on the page.
      /// </summary>
      protected AJAXFrameworkName fAJAXFramework = AJAXFrameworkName.None;
      protected string fSetFocusFunctionName = "";
      protected string fAJAXControlID = "";
      protected bool fAllInAJAXUpdate = false;
      /// <summary>
      /// Defaults to true. Like the other AJAX booleans, it is only written to the AJAXManager
      /// inside the guarded AJAX block of TransferProperties.
      /// </summary>
      protected bool fSmartSetInAJAXUpdate = true;
      protected bool fRestoreValidatorState = true;
      /// <summary>
      /// Empty means keep the page's current culture. A non-empty value has already passed
      /// CultureInfo.CreateSpecificCulture in the setter, so the same call in
      /// EarlyTransferProperties is expected to succeed.
      /// </summary>
      protected string fCultureName = "";
      protected string fShortDatePatternOverride = "";
      protected string fLongDatePatternOverride = "";
      protected string fDefaultErrorFormatterSkinID = "";
      /// <summary>
      /// -1 is the "use the page's value" sentinel. The setter rejects anything lower, and
      /// TransferProperties copies the value only when it is above -1, so 0 and higher override the
      /// page.
      /// </summary>
      protected int fDelayAlertOnSubmitCount = -1;
      /// <summary>
      /// The literal "{DEFAULT}" marks these string settings as unset. TransferProperties compares
      /// against it with an ordinal, case-sensitive !=, so "{default}" would be sent to the page as
      /// a real class name or template.
      /// </summary>
      protected string fControlErrorCssClass = "{DEFAULT}";
      protected string fListErrorCssClass = "{DEFAULT}";
      protected string fCheckBoxErrorCssClass = "{DEFAULT}";
      protected string fTextHiliteFieldsCssClass = "{DEFAULT}";
      protected string fNonTextHiliteFieldsCssClass = "{DEFAULT}";
      protected string fWarningsConfirmTemplate = "{DEFAULT}";
      protected string fWarningsConfirmTemplateLookupID = "{DEFAULT}";
      protected string fWarningsConfirmLeadText = "{DEFAULT}";
      protected string fAlertTemplate = "{DEFAULT}";
      protected string fAlertTemplateLookupID = "{DEFAULT}";
      protected string fAlertErrorLeadText = "{DEFAULT}";
      /// <summary>
      /// For these strings the unset marker is the empty string, not "{DEFAULT}". Only values with
      /// Length &gt; 0 reach the page, so a blank value can't clear a page-level confirm message or
      /// function name from here.
      /// </summary>
      protected string fConfirmMessage = "";
      protected string fConfirmMessageLookupID = "";
      protected string fConfirmMessageGroup = "";
      protected string fDefaultGroup = "";
      protected string fCustomSubmitFunctionName = "";
      protected string fPostPageValidationFunctionName = "";
      protected string fPostValidationUpdateScript = "";
      /// <summary>
      /// Stays null until the PreLoadForAJAX getter first runs. That getter is reached either from
      /// markup sub-properties or from TransferProperties itself.
      /// </summary>
      protected PageManager.PreLoadFeatures fPreLoadForAJAX;
      /// <summary>
      /// Kept private and lazily created by MoreCultureInfo. EarlyTransferProperties tests this
      /// field directly rather than the property, so an untouched culture helper is never created
      /// just to transfer its defaults.
      /// </summary>
      private ClientSideCultureInfo fMoreCultureInfo;
      /// <summary>
      /// The TrueFalseDefault fields are tri-state. Default leaves the page value unchanged. True
      /// and False become the bools true and false in TransferProperties, for example FocusOnSubmit
      /// = False sets page.FocusOnSubmit to false.
      /// </summary>
      protected TrueFalseDefault fFocusOnChange = TrueFalseDefault.Default;
      protected TrueFalseDefault fFocusOnSubmit = TrueFalseDefault.Default;
      protected TrueFalseDefault fShowAlertOnChange = TrueFalseDefault.Default;
      protected TrueFalseDefault fShowAlertOnSubmit = TrueFalseDefault.Default;
      protected TrueFalseDefault fChangeStyleOnControlsWithError = TrueFalseDefault.Default;
      protected TrueFalseDefault fHiliteFieldsNearbyError = TrueFalseDefault.Default;
      /// <summary>
      /// BlinkMode.Off works as the sentinel for both blink settings. TransferProperties copies
      /// only modes other than Off, so Off here can't switch blinking off on a page that already
      /// has it on.
      /// </summary>
      protected BlinkMode fBlinkOnChange = BlinkMode.Off;
      protected BlinkMode fBlinkOnSubmit = BlinkMode.Off;
      /// <summary>
      /// 0 is the sentinel. TransferProperties copies only values above 0, so 0 and any negative
      /// value leave page.BlinkTime unchanged.
      /// </summary>
      protected int fBlinkTime = 0;
      protected TrueFalseDefault fWarningsConfirmOnSubmit = TrueFalseDefault.Default;
      protected TrueFalseDefault fAlertErrorListStyle = TrueFalseDefault.Default;
      protected TrueFalseDefault fAlertShowsSummaryMessage = TrueFalseDefault.Default;
      protected TrueFalseDefault fFocusAfterAlert = TrueFalseDefault.Default;
      protected TrueFalseDefault fAutoDisableValidators = TrueFalseDefault.Default;
      /// <summary>
      /// This field has no initializer and starts at the enum's zero value. TransferProperties
      /// treats SubmitOrderType.ConfirmCustomValidate as the "use the page's setting" marker and
      /// copies every other value.
      /// </summary>
      protected SubmitOrderType fSubmitOrder;
      protected TrueFalseDefault fAutoHideRequiredFieldMarkers = TrueFalseDefault.Default;
      /// <summary>
      /// The three helper objects stay null until their getters run. TransferProperties transfers
      /// each one only when its field is non-null, so a helper never touched by markup or code
      /// sends nothing to the page.
      /// </summary>
      private HintManager fHintManager = null;
      private ChangeMonitor fChangeMonitor = null;
      private SpinnerManagerForPageManager fSpinnerManager = null;
      /// <summary>
      /// RemoveBoth is the sentinel. TransferProperties copies only other modes, so choosing
      /// RemoveBoth here leaves whatever mode the page already has.
      /// </summary>
      protected ValueWhenBlankMode fValueWhenBlankMode = ValueWhenBlankMode.RemoveBoth;

      #endregion
      #region Overridden Control Properties
      /// <summary>
      /// Overridden only to attach property-grid attributes. Getting and setting go straight to
      /// Control.ID.
      /// </summary>
      [Category("Misc"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 0)]
      public override string ID
      {
         get { return base.ID; }
         set { base.ID = value; }
      }

      /// <summary>
      /// Besides its normal Control meaning, false here makes OnLoad return before it subscribes to
      /// Page.LoadComplete. An invisible PageManager therefore applies only the Init-time culture
      /// settings and never runs TransferProperties automatically.
      /// </summary>
      [Category("Misc"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 1000)]
      public override bool Visible
      {
         get { return base.Visible; }
         set { base.Visible = value; }
      }

      /// <summary>
      /// Browsable(false) hides this from the property grid. Reads and writes still pass straight
      /// to Control.EnableViewState.
      /// </summary>
      [Browsable(false)]
      public override bool EnableViewState
      {
         get { return base.EnableViewState; }
         set { base.EnableViewState = value; }
      }

      /// <summary>
      /// Always copied by TransferProperties. It has no sentinel, unlike its neighbours.
      /// </summary>
      [Category("Misc"),
      DefaultValue(GarlaNia.DES.EnableButtonImageEffects.Auto),
      Description("Many buttons can show up to 3 images: normal, pressed, and mouseover. " +
      "Sometimes DES cannot determine if they are present. When that happens, set this property."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 50)]
      public virtual EnableButtonImageEffects EnableButtonImageEffects
      {
         get { return fEnableButtonImageEffects; }
         set { fEnableButtonImageEffects = value; }
      }
      #endregion
      #region Events and Lifecycle
      /// <summary>
      /// Runs whether or not the control is Visible, because the Visible check lives only in
      /// OnLoad. The culture and date settings are therefore on the DESPage from Init onward,
      /// before the fuller transfer at LoadComplete repeats them.
      /// </summary>
      protected override void OnInit(EventArgs e)
      {
         base.OnInit(e);
         EarlyTransferProperties();
      }

      /// <summary>
      /// Defers the main property transfer to Page.LoadComplete instead of doing it here.
      /// </summary>
      protected override void OnLoad(System.EventArgs e)
      {
         base.OnLoad(e);
         // Without this subscription, TransferProperties(true) never runs. Only a direct call to
         // TransferProperties() would push the remaining settings.
         if (!this.Visible) return;

         // Use LoadComplete, because DESPage uses it in its OnLoadComplete method
         this.Page.LoadComplete += new EventHandler(this.Page_LoadComplete);
      }

      /// <summary>
      /// Passes true so the transfer happens at most once automatically. If code already called the
      /// public TransferProperties(), the guard in TransferProperties makes this call return
      /// without doing anything.
      /// </summary>
      protected void Page_LoadComplete(object pSender, EventArgs pE)
      {
         // OnLoad in Page makes the Page.DataBind method get called, probably indirectly.
         // That causes EditState to have a default value in DateDropDownLists, instead
         // of the form value, causing logic errors. So we couldn't put off transfering
         // properties until OnPreRender. LoadComplete is after DataBind, so we can leave
         // DateDropDownLists alone after this point.
         TransferProperties(true);

      }
      #endregion

      #region Managing Properties

      /// <summary>Called privately by Page_LoadComplete (onLoad when PreLoadState is true) and publicly
      /// if you need to transfer properties before the Load event.</summary>
      /// <param name="pFirstTime">true when called during Page_LoadComplete. True prevents the code from transferring properties if 
      /// TransferProperties has been called previously.</param>
      protected virtual void TransferProperties(bool pFirstTime)
      {
         // Trace: the first call with true finds fFirstTimeTransfer == true and proceeds. A later
         // call with true returns here. A call with false always proceeds. If TransferProperties()
         // runs during Load, the LoadComplete call is skipped because the flag is already false.
         if (pFirstTime && !fFirstTimeTransfer) return;
         // Cleared before any copying, so even an exception thrown later in this method still
         // blocks a repeat automatic transfer.
         fFirstTimeTransfer = false;

         // Re-applies the culture work done at Init. If CultureName is set, page.CultureInfo is
         // replaced again with a fresh culture and the date overrides are reapplied to it.
         EarlyTransferProperties();

         // Every assignment below writes to this one DESPage instance.
         DESPage page = Globals.Page;
         // DefaultGroup is trimmed in its setter, so a whitespace-only value is blank here and not
         // copied.
         if ( DefaultGroup.Length > 0 )
            page.DefaultGroup = DefaultGroup;

         // Reads the field instead of the property for the comparison but assigns through the
         // property. The two give the same value unless a subclass overrides SubmitOrder.
         if ( this.fSubmitOrder != SubmitOrderType.ConfirmCustomValidate )
            page.SubmitOrder = this.SubmitOrder;

         if ( this.ValueWhenBlankMode != ValueWhenBlankMode.RemoveBoth )
            page.ValueWhenBlankMode = this.ValueWhenBlankMode;

         // Copied with no condition, so the page always takes this control's value, including the
         // default Auto.
         page.EnableButtonImageEffects = this.EnableButtonImageEffects;

         // The tri-state to bool mapping used throughout this method: True gives true, False gives
         // false, and Default skips the line so the page keeps its own value.
         if (this.AutoDisableValidators != TrueFalseDefault.Default)
            page.AutoDisableValidators = this.AutoDisableValidators == TrueFalseDefault.True;

         AJAXManager ajax = page.AJAXManager;
         // Both conditions must hold. AJAXFramework must be chosen here, and the AJAXManager's
         // framework must still be Unknown. If the manager already has a framework, the whole
         // block is skipped, including all preload registrations.
         if ((this.AJAXFramework != AJAXFrameworkName.None) && ajax.fFrameworkName == AJAXFrameworkName.Unknown)
         {
            // Hands over this control, the trimmed AJAXControlID and the chosen framework. The
            // three boolean settings below are copied only after this call and only inside this
            // block.
            ajax.UsingSpecifiedAJAX(this, this.AJAXControlID, this.AJAXFramework);
            ajax.AllInAJAXUpdate = this.AllInAJAXUpdate;
            ajax.SmartSetInAJAXUpdate = this.SmartSetInAJAXUpdate;
            ajax.RestoreValidatorState = this.RestoreValidatorState;

            // PreloadState
            if (this.PreLoadForAJAX.CalculationControllers)
               AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.CalculationControllers);
            // Each PreLoadForAJAX flag maps to the FeatureList member with the same name and is
            // tested on its own, so any combination can be registered in one pass. Registration
            // goes through the static AJAXManager.PreregisterForAJAX, not through the ajax
            // instance above.
            if (this.PreLoadForAJAX.Calendars)
               AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.Calendars);
            if (this.PreLoadForAJAX.ContextMenu)
               AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.ContextMenu);
            if (this.PreLoadForAJAX.DateTextBoxes)
               AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.DateTextBoxes);
            if (this.PreLoadForAJAX.DisableOnSubmit)
               AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.DisableOnSubmit);
            if (this.PreLoadForAJAX.FieldStateControllers)
               AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.FieldStateControllers);
            if (this.PreLoadForAJAX.Hints)
               AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.Hints);
            if (this.PreLoadForAJAX.MonthYearPicker)
               AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.MonthYearPicker);
            if (this.PreLoadForAJAX.MultiSegmentDataEntry)
               AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.MultiSegmentDataEntry);
            if (this.PreLoadForAJAX.MultiSelectionCalendar)
               AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.MultiSelectionCalendar);
            if (this.PreLoadForAJAX.Popups)
               AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.Popups);
            if (this.PreLoadForAJAX.SpecialDates)
               AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.SpecialDates);
            if (this.PreLoadForAJAX.TextBoxes)
               AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.TextBoxes);
            if (this.PreLoadForAJAX.TimeTextBoxes)
               AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.TimeTextBoxes);
            if (this.PreLoadForAJAX.ValidationSummary)
               AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.ValidationSummary);
            // The Validators flag controls this registration and the CombinedErrorMessages flag
            // controls the one below.
            if (this.PreLoadForAJAX.Validators)
               AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.Validators);
            // This line tests CombinedErrorMessages, independently of Validators.
            if (this.PreLoadForAJAX.CombinedErrorMessages)
               AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.CombinedErrorMessages);
            if (this.PreLoadForAJAX.AutoPostBack)
               AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.AutoPostBack);
            if (this.PreLoadForAJAX.ChangeMonitor)
               AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.ChangeMonitor);
            if (this.PreLoadForAJAX.SubmitControls)
               AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.SubmitControls);
            if (this.PreLoadForAJAX.TextCounter)
               AJAXManager.PreregisterForAJAX(AJAXManager.FeatureList.TextCounter);

         }

         // Each helper transfers only if its getter created it. The three helpers take the page as
         // their target, so their settings land on the page's own hint, change monitor and spinner
         // objects.
         if (this.fHintManager != null)
            this.fHintManager.TransferPropertiesToRealHintManager(page);
         if (fChangeMonitor != null)
            fChangeMonitor.TransferPropertiesToRealChangeMonitor(page);
         if (this.fSpinnerManager != null)
            this.fSpinnerManager.TransferPropertiesToRealSpinnerManager(page);

         // The focus and alert settings below all follow the tri-state rule. Only True or False
         // override the page; Default leaves it untouched.
         if (this.FocusOnChange != TrueFalseDefault.Default)
            page.FocusOnChange = this.FocusOnChange == TrueFalseDefault.True;
         if (this.FocusOnSubmit != TrueFalseDefault.Default)
            page.FocusOnSubmit = this.FocusOnSubmit == TrueFalseDefault.True;
         if (this.FocusAfterAlert != TrueFalseDefault.Default)
            page.FocusAfterAlert = this.FocusAfterAlert == TrueFalseDefault.True;
         if (this.ShowAlertOnChange != TrueFalseDefault.Default)
            page.ShowAlertOnChange = this.ShowAlertOnChange == TrueFalseDefault.True;
         if (this.ShowAlertOnSubmit != TrueFalseDefault.Default)
            page.ShowAlertOnSubmit = this.ShowAlertOnSubmit == TrueFalseDefault.True;
         if (this.AlertShowsSummaryMessage != TrueFalseDefault.Default)
            page.AlertShowsSummaryMessage = this.AlertShowsSummaryMessage == TrueFalseDefault.True;
         // -1 means "not set", so 0 is a real override. For example, 3 copies 3, 0 copies 0, and
         // -1 copies nothing.
         if (this.DelayAlertOnSubmitCount > -1)
            page.DelayAlertOnSubmitCount = this.DelayAlertOnSubmitCount;
         if (this.ChangeStyleOnControlsWithError != TrueFalseDefault.Default)
            page.ChangeStyleOnControlsWithError = this.ChangeStyleOnControlsWithError == TrueFalseDefault.True;
         // The CSS class settings use "{DEFAULT}" as their unset marker, so an empty string is
         // copied to the page and blanks its class name. That differs from the confirm and
         // function-name settings further down, where empty means unset.
         if (this.ControlErrorCssClass != "{DEFAULT}")
            page.ControlErrorCssClass = this.ControlErrorCssClass;
         if (this.ListErrorCssClass != "{DEFAULT}")
            page.ListErrorCssClass = this.ListErrorCssClass;
         if (this.CheckBoxErrorCssClass != "{DEFAULT}")
            page.CheckBoxErrorCssClass = this.CheckBoxErrorCssClass;
         if (this.HiliteFieldsNearbyError != TrueFalseDefault.Default)
            page.HiliteFieldsNearbyError = this.HiliteFieldsNearbyError == TrueFalseDefault.True;
         if (this.TextHiliteFieldsCssClass != "{DEFAULT}")
            page.TextHiliteFieldsCssClass = this.TextHiliteFieldsCssClass;
         if (this.NonTextHiliteFieldsCssClass != "{DEFAULT}")
            page.NonTextHiliteFieldsCssClass = this.NonTextHiliteFieldsCssClass;
         // AlertTemplate and AlertErrorLeadText aren't trimmed by their setters. The sentinel
         // matches only the exact text "{DEFAULT}" with no surrounding spaces.
         if (this.AlertTemplate != "{DEFAULT}")
            page.AlertTemplate = this.AlertTemplate;
         if (this.AlertTemplateLookupID != "{DEFAULT}")
            page.AlertTemplateLookupID = this.AlertTemplateLookupID;
         if (this.AlertErrorLeadText != "{DEFAULT}")
            page.AlertErrorLeadText = this.AlertErrorLeadText;
         if (this.AlertErrorListStyle != TrueFalseDefault.Default)
            page.AlertErrorListStyle = this.AlertErrorListStyle == TrueFalseDefault.True;
         // Off is the sentinel, so only a non-Off mode overrides the page's blink setting.
         if (this.BlinkOnChange != BlinkMode.Off)
            page.BlinkOnChange = this.BlinkOnChange;
         if (this.BlinkOnSubmit != BlinkMode.Off)
            page.BlinkOnSubmit = this.BlinkOnSubmit;
         // Only positive values override the page. 0 and negatives, which the BlinkTime setter
         // accepts, are ignored here.
         if (this.BlinkTime > 0)
            page.BlinkTime = this.BlinkTime;
         if (this.WarningsConfirmOnSubmit != TrueFalseDefault.Default)
            page.WarningsConfirmOnSubmit = this.WarningsConfirmOnSubmit == TrueFalseDefault.True;
         if (this.WarningsConfirmTemplate != "{DEFAULT}")
            page.WarningsConfirmTemplate = this.WarningsConfirmTemplate;
         if (this.WarningsConfirmTemplateLookupID != "{DEFAULT}")
            page.WarningsConfirmTemplateLookupID = this.WarningsConfirmTemplateLookupID;
         if (this.WarningsConfirmLeadText != "{DEFAULT}")
            page.WarningsConfirmLeadText = this.WarningsConfirmLeadText;
         // Empty strings mean unset for the confirm message trio and the script hook names, so
         // these can add or replace a page value but never clear one.
         if (this.ConfirmMessage.Length > 0)
            page.ConfirmMessage = this.ConfirmMessage;
         if (this.ConfirmMessageLookupID.Length > 0)
            page.ConfirmMessageLookupID = this.ConfirmMessageLookupID;
         if (this.ConfirmMessageGroup.Length > 0)
            page.ConfirmMessageGroup = this.ConfirmMessageGroup;
         // Same tri-state mapping as above, split across two lines.
         if (this.AutoHideRequiredFieldMarkers != TrueFalseDefault.Default)
            page.AutoHideRequiredFieldMarkers =
               (this.AutoHideRequiredFieldMarkers == TrueFalseDefault.True);
         if (this.CustomSubmitFunctionName.Length > 0)
            page.CustomSubmitFunctionName = this.CustomSubmitFunctionName;
         if (this.PostPageValidationFunctionName.Length > 0)
            page.PostPageValidationFunctionName = this.PostPageValidationFunctionName;
         if (this.PostValidationUpdateScript.Length > 0)
            page.PostValidationUpdateScript = this.PostValidationUpdateScript;

         // Copied last. The order doesn't matter, because each assignment touches a separate page
         // property.
         if (this.SetFocusFunctionName.Length > 0)
            page.SetFocusFunctionName = this.SetFocusFunctionName;

      }

      /// <summary>Transfers the properties to the DESPage now, even if they were transferred before.</summary>
      public virtual void TransferProperties()
      {
         // Passing false skips the first-time guard and clears fFirstTimeTransfer, so a call made
         // before LoadComplete replaces the automatic transfer instead of being followed by it.
         TransferProperties(false);
      }

      /// <summary>The name of the culture that is set by the control when the
      /// CultureName property is not blank. When blank, use
      /// the current culture of the page.
      /// </summary>
      [Description("Overrides the page's current CultureInfo using the culture name specified. " +
         "The name must be compatible with " +
         "CultureInfo.CreateSpecificCulture, such as 'en-US'."),
      Category("Culture"),
      DefaultValue(""), OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)]
      [System.ComponentModel.EditorAttribute(typeof(CultureNamesTypeEditor),
         typeof(UITypeEditor))]
      public virtual string CultureName
      {
         get { return fCultureName; }
         set
         {
            // The value is trimmed before testing, so "  fr-FR " is stored as "fr-FR" and a
            // whitespace-only name clears the setting. A null value throws at Trim before anything
            // is stored.
            string lName = value.Trim();
            if (lName.Length == 0)
               fCultureName = "";
            else
            {
               // The created culture isn't kept. The call is there so that a name
               // CreateSpecificCulture can't handle throws before fCultureName changes.
               // EarlyTransferProperties builds its own culture from the stored name later.
               CultureInfo lCulture = CultureInfo.CreateSpecificCulture(lName);
               fCultureName = lName;
            }
         }
      }

      /// <summary>When present, these are new culture values that
      /// .NET doesn't define in the culture class but consider part of the
      /// culture. They are available to DES and to application code.</summary>
      [Category("Culture"),
      Description("Defines culture values not already in the CultureInfo class."),
      PersistenceModeAttribute(PersistenceMode.InnerProperty),
      NotifyParentProperty(true),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
      TypeConverter(typeof(PageManagerDesigner.AssignGlobalSettingsTypeConverter)),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
      public virtual ClientSideCultureInfo MoreCultureInfo
      {
         // There is no setter. Markup inner properties and code fill in the single instance
         // created here.
         get
         {
            if (fMoreCultureInfo == null)
               fMoreCultureInfo = new ClientSideCultureInfo();
            return fMoreCultureInfo;
         }
      }

      /// <summary>When assigned, this overrides the ShortDatePattern defined in the CultureInfo object.
      /// Used for custom date formats. Must contain the format characters M, y, and d.</summary>
      [Category("Culture"),
      DefaultValue(""),
      Description("When assigned, it is used as the ShortDatePattern instead of the value defined in the current CultureInfo object."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 200),
      EditorAttribute(typeof(StringTypeEditor), typeof(UITypeEditor)),
      Localizable(true)]
      public virtual string ShortDatePatternOverride
      {
         get { return fShortDatePatternOverride; }
         set
         {
            // Trimmed before validation, so surrounding spaces don't count against the pattern.
            string lValue = value.Trim();
            // The pattern needs three groups of one to four M, d or y letters. Each group is
            // followed by a single separator from space / . , ' : -, and the last separator is
            // optional. "MM/dd/yyyy" and "d.M.yyyy." match. "MMM d, yyyy" fails because ", " is
            // two characters. Blank input also fails and throws.
            if (!Regex.IsMatch(lValue, @"^[Mdy]{1,4}[ /\.,':-][Mdy]{1,4}[ /\.,':-][Mdy]{1,4}[/\.,':-]?$"))
               throw new ArgumentException("The pattern " + value + " is not a legal ShortDatePattern.");
            // Stores the trimmed value. EarlyTransferProperties then takes the first character
            // that isn't M, y or d as the page's date separator.
            fShortDatePatternOverride = lValue;
         }
      }

      /// <summary>When assigned, this overrides the LongDatePattern defined in the CultureInfo object.
      /// Used for custom date formats.</summary>
      [Category("Culture"),
      DefaultValue(""),
      Description("When assigned, it is used as the LongDatePattern instead of the value defined in the current CultureInfo object."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 220),
      EditorAttribute(typeof(StringTypeEditor), typeof(UITypeEditor)),
      Localizable(true)]
      public virtual string LongDatePatternOverride
      {
         get { return fLongDatePatternOverride; }
         set
         {
            // Unlike ShortDatePatternOverride, no format check is done. Any trimmed text is stored
            // and later assigned to DateTimeFormat.LongDatePattern, where the culture object
            // itself decides what to accept.
            fLongDatePatternOverride = value.Trim();
         }
      }


      #endregion
      #region AJAX Properties
      /// <summary>When specified, DES settings are adjusted for the specific AJAX in use
      /// </summary>
      [Category("AJAX"),
      DefaultValue(AJAXFrameworkName.None), OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 0),
      Description("If using AJAX, this determines which AJAX Framework that you are using. " +
      "You should also setup AJAXControlID property with the AJAX panel or manager control " +
      "as specified in the \"Using these controls with AJAX\" section of the User's Guides.")]
      public virtual AJAXFrameworkName AJAXFramework
      {
         // Setting a value other than None enables the AJAX block in TransferProperties, but only
         // while the page's AJAXManager still reports Unknown.
         get { return fAJAXFramework; }
         set { fAJAXFramework = value; }
      }

      [Category("AJAX"), OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10),
      DefaultValue(""), EditorAttribute(typeof(StringTypeEditor), typeof(UITypeEditor)),
      Description("When AJAXFramework is assigned, assign the control ID to one of these controls: ScriptManager (MS AJAX), UpdatePanel (Atlas), " +
      "RadAJAXManager or RadAJAXPanel (RadAJAX), RadCallbackPanel (RadCallback), AJAXPanel (MagicAJAX), " +
      "WebAsyncRefreshPanel (Infragistics), Callback control (ComponentArt).")]
      public virtual string AJAXControlID
      {
         get { return fAJAXControlID; }
         // Trimmed, then passed to AJAXManager.UsingSpecifiedAJAX together with AJAXFramework.
         set { fAJAXControlID = value.Trim(); }
      }

      /// <summary>
      /// When true, DES controls within this page should be considered updateable by AJAX Callbacks
      /// </summary>
      [Category("AJAX"),
      DefaultValue(false), OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20),
      Description("When using AJAX, each DES control involved in the AJAX callback must be marked as in the AJAX update. " +
      "This property sets all that way but it's not optimal. It's better to leave this false and " +
      "set the InAJAXUpdate property to true on individual DES controls.")]
      public virtual bool AllInAJAXUpdate
      {
         // Reaches the AJAXManager only through the AJAX block of TransferProperties, so it has no
         // effect while AJAXFramework is None.
         get { return fAllInAJAXUpdate; }
         set { fAllInAJAXUpdate = value; }
      }

      /// <summary>
      /// When true, DES controls in an UpdatePanel are treated as if their InAJAXUpdate property is true.
      /// </summary>
      [Category("AJAX"),
      DefaultValue(true), OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 30),
      Description("When true, if using Microsoft AJAX and this control is in an UpdatePanel, it's scripts will " +
      "be included in the callback as if its InAJAXUpdate property is true. This is less optimal (more CPU " +
      "intensive) than having the programmer explicitly set InAJAXUpdate.")]
      public bool SmartSetInAJAXUpdate
      {
         // Copied to AJAXManager.SmartSetInAJAXUpdate under the same AJAX conditions as
         // AllInAJAXUpdate.
         get { return fSmartSetInAJAXUpdate; }
         set { fSmartSetInAJAXUpdate = value; }
      }

      [Category("AJAX"), OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 50),
      Description("If a DES feature is not on the initial page but could be added by a callback, identify it here."),
      NotifyParentProperty(true),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
      TypeConverter(typeof(PageManagerDesigner.AssignGlobalSettingsTypeConverter))]
      public PageManager.PreLoadFeatures PreLoadForAJAX
      {
         // Lazily created on first read. TransferProperties reads PreLoadForAJAX when the AJAX
         // block runs, so an all-false instance may be created there, and it registers nothing.
         get
         {
            if (fPreLoadForAJAX == null)
               fPreLoadForAJAX = new PreLoadFeatures();
            return fPreLoadForAJAX;
         }
      }

      [Category("AJAX"), OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100),
      Description("When using AJAX, use true to maintain the state of validator errors and false to " +
         "force them to be hidden, except when server side validation explicitly shows them."),
      DefaultValue(true)]
      public bool RestoreValidatorState
      {
         // Defaults to true and, like the other AJAX booleans, is copied only inside the guarded
         // AJAX block.
         get { return fRestoreValidatorState; }
         set { fRestoreValidatorState = value; }
      }


      /// <summary>
      /// A plain holder of independent booleans, all false by default. TransferProperties reads
      /// each one and calls AJAXManager.PreregisterForAJAX with the FeatureList member of the same
      /// name when it is true.
      /// </summary>
      [CategoryOrder("AJAX")]
      public class PreLoadFeatures
      {
         private bool fValidators;
         private bool fValidationSummary;
         private bool fCombinedErrorMessages;
         private bool fTextBoxes;
         private bool fMultiSegmentDataEntry;
         private bool fDateTextBoxes;
         private bool fTimeTextBoxes;
         private bool fCalendars;
         private bool fMonthYearPicker;
         private bool fMultiSelectionCalendar;
         private bool fSpecialDates;
         private bool fContextMenu;
         private bool fHints;
         private bool fFieldStateControllers;
         private bool fCalculationControllers;
         private bool fDisableOnSubmit;
         private bool fPopups;
         private bool fAutoPostBack;
         private bool fChangeMonitor;
         private bool fSubmitControls;
         private bool fTextCounter;

         /// <summary>
         /// The NotifyParentProperty attribute on each flag tells the designer that editing this
         /// sub-property changes the parent PreLoadForAJAX property.
         /// </summary>
         [NotifyParentProperty(true),
         Category("AJAX"),
         Description("Preload for validators."),
         DefaultValue(false),
         OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
         public bool Validators
         {
            get { return fValidators; }
            set { fValidators = value; }
         }
         [NotifyParentProperty(true),
         Category("AJAX"),
         Description("Preload for ValidationSummary."),
         DefaultValue(false),
         OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20)]
         public bool ValidationSummary
         {
            get { return fValidationSummary; }
            set { fValidationSummary = value; }
         }

         /// <summary>
         /// When true, sets up processing to combine error messages after form submission 
         /// </summary>
         [NotifyParentProperty(true),
         Category("AJAX"),
         Description("Preload for CombinedErrorMessages."),
         DefaultValue(false),
         OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 25)]
         public bool CombinedErrorMessages
         {
            get { return fCombinedErrorMessages; }
            set { fCombinedErrorMessages = value; }
         }
         [NotifyParentProperty(true),
         Category("AJAX"),
         Description("Preload for TextBoxes."),
         DefaultValue(false),
         OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 30)]
         public bool TextBoxes
         {
            get { return fTextBoxes; }
            set { fTextBoxes = value; }
         }
         [NotifyParentProperty(true),
         Category("AJAX"),
         Description("Preload for MultiSegmentDataEntry."),
         DefaultValue(false),
         OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 40)]
         public bool MultiSegmentDataEntry
         {
            get { return fMultiSegmentDataEntry; }
            set { fMultiSegmentDataEntry = value; }
         }
         [NotifyParentProperty(true),
         Category("AJAX"),
         Description("Preload for DateTextBoxes."),
         DefaultValue(false),
         OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 50)]
         public bool DateTextBoxes
         {
            get { return fDateTextBoxes; }
            set { fDateTextBoxes = value; }
         }
         [NotifyParentProperty(true),
         Category("AJAX"),
         Description("Preload for TimeTextBoxes."),
         DefaultValue(false),
         OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 60)]
         public bool TimeTextBoxes
         {
            get { return fTimeTextBoxes; }
            set { fTimeTextBoxes = value; }
         }
         [NotifyParentProperty(true),
         Category("AJAX"),
         Description("Preload for Calendars."),
         DefaultValue(false),
         OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 70)]
         public bool Calendars
         {
            get { return fCalendars; }
            set { fCalendars = value; }
         }
         [NotifyParentProperty(true),
         Category("AJAX"),
         Description("Preload for MonthYearPicker."),
         DefaultValue(false),
         OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 80)]
         public bool MonthYearPicker
         {
            get { return fMonthYearPicker; }
            set { fMonthYearPicker = value; }
         }
         [NotifyParentProperty(true),
         Category("AJAX"),
         Description("Preload for MultiSelectionCalendar."),
         DefaultValue(false),
         OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 90)]
         public bool MultiSelectionCalendar
         {
            get { return fMultiSelectionCalendar; }
            set { fMultiSelectionCalendar = value; }
         }
         [NotifyParentProperty(true),
         Category("AJAX"),
         Description("Preload for SpecialDates."),
         DefaultValue(false),
         OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
         public bool SpecialDates
         {
            get { return fSpecialDates; }
            set { fSpecialDates = value; }
         }
         [NotifyParentProperty(true),
         Category("AJAX"),
         Description("Preload for ContextMenus."),
         DefaultValue(false),
         OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 110)]
         public bool ContextMenu
         {
            get { return fContextMenu; }
            set { fContextMenu = value; }
         }
         [NotifyParentProperty(true),
         Category("AJAX"),
         Description("Preload for Hints."),
         DefaultValue(false),
         OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 120)]
         public bool Hints
         {
            get { return fHints; }
            set { fHints = value; }
         }
         [NotifyParentProperty(true),
         Category("AJAX"),
         Description("Preload for FieldStateControllers."),
         DefaultValue(false),
         OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 130)]
         public bool FieldStateControllers
         {
            get { return fFieldStateControllers; }
            set { fFieldStateControllers = value; }
         }
         [NotifyParentProperty(true),
         Category("AJAX"),
         Description("Preload for CalculationControllers."),
         DefaultValue(false),
         OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 140)]
         public bool CalculationControllers
         {
            get { return fCalculationControllers; }
            set { fCalculationControllers = value; }
         }
         [NotifyParentProperty(true),
         Category("AJAX"),
         Description("Preload for DisableOnSubmit."),
         DefaultValue(false),
         OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 150)]
         public bool DisableOnSubmit
         {
            get { return fDisableOnSubmit; }
            set { fDisableOnSubmit = value; }
         }
         [NotifyParentProperty(true),
         Category("AJAX"),
         Description("Preload for Popups."),
         DefaultValue(false),
         OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 160)]
         public bool Popups
         {
            get { return fPopups; }
            set { fPopups = value; }
         }
         [NotifyParentProperty(true),
         Category("AJAX"),
         Description("Preload for AutoPostBack."),
         DefaultValue(false),
         OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 170)]
         public bool AutoPostBack
         {
            get { return fAutoPostBack; }
            set { fAutoPostBack = value; }
         }
         /// <summary>
         /// Inside this class ChangeMonitor is only a bool preload flag. PageManager.ChangeMonitor,
         /// with the same name, is the separate settings object handled by
         /// TransferPropertiesToRealChangeMonitor.
         /// </summary>
         [NotifyParentProperty(true),
         Category("AJAX"),
         Description("Preload for ChangeMonitor."),
         DefaultValue(false),
         OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 180)]
         public bool ChangeMonitor
         {
            get { return fChangeMonitor; }
            set { fChangeMonitor = value; }
         }
         [NotifyParentProperty(true),
         Category("AJAX"),
         Description("Preload for Button, LinkButton, and ImageButton."),
         DefaultValue(false),
         OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 190)]
         public bool SubmitControls
         {
            get { return fSubmitControls; }
            set { fSubmitControls = value; }
         }
         /// <summary>
         /// When true, sets up scripting to make the TextCounter capable of working with AJAX
         /// </summary>
         [NotifyParentProperty(true),
         Category("AJAX"),
         Description("Preload for TextCounter."),
         DefaultValue(false),
         OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 200)]
         public bool TextCounter
         {
            get { return fTextCounter; }
            set { fTextCounter = value; }
         }
      }

      #endregion

      #region Validation Properties
      [Category("Validation"),
      DefaultValue(TrueFalseDefault.Default),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 150),
      Description("Determines if validators evaluate controls that are hidden or disabled without using " +
      "the Enabler property with a VisibleCondition and EnabledCondition. " +
      "\nWhen set to TrueFalseDefault.Default, the page uses this global setting: {0}.")]
      public virtual TrueFalseDefault AutoDisableValidators
      {
         // Tri-state. TransferProperties sets page.AutoDisableValidators only for True or False.
         get { return fAutoDisableValidators; }
         set { fAutoDisableValidators = value; }
      }

      [Category("Validation"),
      DefaultValue(SubmitOrderType.ConfirmCustomValidate),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 200),
      Description("Determines the order of three actions that occur when the page is submitted. " +
      "\nWhen set to ConfirmCustomValidate, the page uses this global setting: {0}.")]
      public virtual SubmitOrderType SubmitOrder
      {
         // ConfirmCustomValidate works as "use the page's order". Any other value is copied to
         // page.SubmitOrder.
         get { return fSubmitOrder; }
         set { fSubmitOrder = value; }
      }

      [Category("Validation"),
      DefaultValue(TrueFalseDefault.Default),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 250),
      Description("When a validator's ShowRequiredFieldMarker property is true and it has an Enabler, set AutoHideRequiredFieldMarkers to true to hide the RequiredFieldMarker any time the validator is disabled. " +
      "\nWhen set to Default, the page uses this global setting: {0}.")]
      public virtual TrueFalseDefault AutoHideRequiredFieldMarkers
      {
         // Tri-state, copied as page.AutoHideRequiredFieldMarkers == True only when not Default.
         get { return fAutoHideRequiredFieldMarkers; }
         set { fAutoHideRequiredFieldMarkers = value; }
      }
      #endregion

      #region Fields Properties

      /// <summary>
      /// DefaultGroup gets assigned to TextBoxes when their DefaultGroup property
      /// is blank. 
      /// </summary>
      [Category("Validation"),
      DefaultValue(""),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100),
      Description("The validation group name that is used when the user hits ENTER on the page " +
      "to submit. \n" +
      "Not used when blank.")]
      public virtual String DefaultGroup
      {
         get { return fDefaultGroup; }
         // Trimming makes "  Main " the group "Main" and turns a whitespace-only value into blank,
         // which TransferProperties skips.
         set { fDefaultGroup = value.Trim(); }
      }
      #endregion

      #region Set Focus
      [Category("Draw Users Attention To Errors"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10),
      Description("Set focus to the control which caused a validation error immediately after " +
      "editing and focus leaves the control. \nWhen set to Ignore, the page uses this global setting: {0}."),
      DefaultValue(TrueFalseDefault.Default)]
      public virtual TrueFalseDefault FocusOnChange
      {
         // Tri-state. Only True or False override page.FocusOnChange; the same pattern holds for
         // FocusOnSubmit below.
         get { return fFocusOnChange; }
         set { fFocusOnChange = value; }
      }

      [Category("Draw Users Attention To Errors"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20),
      Description("Set focus to the control which caused a validation error immediately after " +
      "editing and focus leaves the control. \nWhen set to Ignore, the page uses this global setting: {0}."),
      DefaultValue(TrueFalseDefault.Default)]
      public virtual TrueFalseDefault FocusOnSubmit
      {
         get { return fFocusOnSubmit; }
         set { fFocusOnSubmit = value; }
      }
      #endregion

      #region Alert & Blink
      [Category("Draw Users Attention To Errors"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100),
      Description("Determines if an alert appears when a validation error " +
      "occurs immediately after an edit. \nWhen set to Ignore, the page uses this global setting: {0}."),
      DefaultValue(TrueFalseDefault.Default)]
      public virtual TrueFalseDefault ShowAlertOnChange
      {
         get { return fShowAlertOnChange; }
         set { fShowAlertOnChange = value; }
      }

      [Category("Draw Users Attention To Errors"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 110),
      Description("Determines if an alert appears when a validation error " +
      "occurs immediately after an edit. \nWhen set to Ignore, the page uses this global setting: {0}."),
      DefaultValue(TrueFalseDefault.Default)]
      public virtual TrueFalseDefault ShowAlertOnSubmit
      {
         get { return fShowAlertOnSubmit; }
         set { fShowAlertOnSubmit = value; }
      }

      /// <summary>
      /// When using ShowAlertOnSubmit, you can delay showing the alert until the user
      /// clicks the submit button a specified number of times.
      /// </summary>
      [Category("Draw Users Attention To Errors"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 115),
      Description("When using ShowAlertOnSubmit, you can delay showing the alert until the user " +
      "has attempted one or more times to fix the problem. This helps when the user is clicking " +
      "the submit button multiple times without seeing the errors by throwing the message up after " +
      "X number of clicks. " +
      "\nWhen set to -1, the page uses this global setting: {0}."),
      DefaultValue(-1)]
      public virtual int DelayAlertOnSubmitCount
      {
         get { return fDelayAlertOnSubmitCount; }
         set
         {
            // The range is -1 and up. -1 is the sentinel, while 0, 1, 2 and higher are real values
            // that TransferProperties copies. For example, -2 throws here and the stored value
            // stays unchanged.
            if (value < -1)
               throw new ArgumentException("DelayAlertOnSubmitCount must be -1 or higher. When -1, use the global default.");
            fDelayAlertOnSubmitCount = value;
         }
      }

      [Category("Draw Users Attention To Errors"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 200),
      Description("Determines if controls with a validation error change their style, using " +
      "style sheets, to show an error. By default, the style sheet classes DESVALFieldWithError, " +
      "DESVALListWithError, and DESVALCheckBoxWithError are where you set their appearance. " +
      "\nWhen set to Ignore, the page uses this global setting: {0}."),
      DefaultValue(TrueFalseDefault.Default)]
      public virtual TrueFalseDefault ChangeStyleOnControlsWithError
      {
         // Tri-state. When True, the page changes control styles using the three error CSS class
         // settings that follow.
         get { return fChangeStyleOnControlsWithError; }
         set { fChangeStyleOnControlsWithError = value; }
      }

      [Category("Draw Users Attention To Errors"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 210),
      Description("When ChangeStyleOnControlsWithError is true, it determines the style " +
      "sheet class name assigned to a control when it is associated with " +
      "a validation error. The original class " +
      "is restored when no error is detected. " +
      "\nWhen set to {DEFAULT}, the page uses this global setting: {0}."),
      DefaultValue("{DEFAULT}")]
      public virtual string ControlErrorCssClass
      {
         get { return fControlErrorCssClass; }
         // Trimmed. Because "{DEFAULT}" is the sentinel, an empty or whitespace-only value is
         // stored as "" and sent to the page as an empty class name.
         set { fControlErrorCssClass = value.Trim(); }
      }

      [Category("Draw Users Attention To Errors"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 220),
      Description("When ChangeStyleOnControlsWithError is true, it determines the style " +
      "sheet class name assigned to a List or DropDownList " +
      "when it is associated with " +
      "a validation error. The original class " +
      "is restored when no error is detected. " +
      "\nWhen set to {DEFAULT}, the page uses this global setting: {0}."),
      DefaultValue("{DEFAULT}")]
      public virtual string ListErrorCssClass
      {
         get { return fListErrorCssClass; }
         set { fListErrorCssClass = value.Trim(); }
      }

      [Category("Draw Users Attention To Errors"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 230),
      Description("When ChangeStyleOnControlsWithError is true, it determines the style " +
      "sheet class name assigned to a CheckBox or RadioButton " +
      "when it is associated with " +
      "a validation error. The original class " +
      "is restored when no error is detected. " +
      "\nWhen set to {DEFAULT}, the page uses this global setting: {0}."),
      DefaultValue("{DEFAULT}")]
      public virtual string CheckBoxErrorCssClass
      {
         get { return fCheckBoxErrorCssClass; }
         set { fCheckBoxErrorCssClass = value.Trim(); }
      }

      [Category("Draw Users Attention To Errors"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 250),
      Description("Determines if the HiliteFields feature is enabled. When it is, fields identified by the " +
      "validator's Labels and HiliteFields properties will change their appearance when that validator detects " +
      "an error. By default, the style sheet classes DESVALTextHiliteFields and DESVALNonTextHiliteFields are " +
      "where you set their appearance. " +
      "\nWhen set to Ignore, the page uses this global setting: {0}."),
      DefaultValue(TrueFalseDefault.Default)]
      public virtual TrueFalseDefault HiliteFieldsNearbyError
      {
         // Tri-state, paired with the two HiliteFields CSS class settings below, which use
         // "{DEFAULT}" as their sentinel.
         get { return fHiliteFieldsNearbyError; }
         set { fHiliteFieldsNearbyError = value; }
      }
      [Category("Draw Users Attention To Errors"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 260),
      Description("When HiliteFieldsNearbyError is true, it determines the style " +
      "sheet class name assigned to textual controls that appear in the Validator HiliteFields and Label properties " +
      "when there is a validation error. The original class is " +
      "restored when no error is detected. " +
      "\nWhen set to {DEFAULT}, the page uses this global setting: {0}."),
      DefaultValue("{DEFAULT}")]
      public virtual string TextHiliteFieldsCssClass
      {
         get { return fTextHiliteFieldsCssClass; }
         // Trimmed, so " {DEFAULT} " becomes the sentinel and isn't copied.
         set { fTextHiliteFieldsCssClass = value.Trim(); }
      }
      [Category("Draw Users Attention To Errors"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 270),
      Description("When HiliteFieldsNearbyError is true, it determines the style " +
      "sheet class name assigned to nontextual controls that appear in the Validator HiliteFields and Label properties " +
      "when there is a validation error. The original class is " +
      "restored when no error is detected. " +
      "\nWhen set to {DEFAULT}, the page uses this global setting: {0}."),
      DefaultValue("{DEFAULT}")]
      public virtual string NonTextHiliteFieldsCssClass
      {
         get { return fNonTextHiliteFieldsCssClass; }
         set { fNonTextHiliteFieldsCssClass = value.Trim(); }
      }

      [Category("Draw Users Attention To Errors"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 300),
      Description("Enables blinking and determines how many blinks occur to a validator error message after a change to the field. " +
      "\nWhen BlinkMode=Off, the page uses this global setting: {0}."),
      DefaultValue(BlinkMode.Off)]
      public virtual BlinkMode BlinkOnChange
      {
         // Any mode except Off overrides the page. Off itself can't be forced from here.
         get { return fBlinkOnChange; }
         set { fBlinkOnChange = value; }
      }

      [Category("Draw Users Attention To Errors"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 310),
      Description("Enables blinking and determines how many blinks occur to a validator error message when the user attempts to submit the page. " +
      "\nWhen BlinkMode=Off, the page uses this global setting: {0}."),
      DefaultValue(BlinkMode.Off)]
      public virtual BlinkMode BlinkOnSubmit
      {
         get { return fBlinkOnSubmit; }
         set { fBlinkOnSubmit = value; }
      }

      /// <summary>
      /// When blinking occurs, this determines the number of milliseconds between blinks.
      /// </summary>
      [Category("Draw Users Attention To Errors"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 320),
      Description("When validators are set to blink, this is the number of milliseconds between blinks. " +
      "\nWhen 0, the page uses this global setting: {0}."),
      DefaultValue(0)]
      public virtual int BlinkTime
      {
         get { return fBlinkTime; }
         // No range check, so negative numbers are stored but then ignored by TransferProperties,
         // which copies only values above 0.
         set { fBlinkTime = value; }
      }
      #endregion

      #region Confirm on Submit
      [Category("Draw Users Attention To Errors"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 400),
      Description("When true and any Validator has EventsThatValidate=OnChange (a warning message), " +
      "show a confirm message listing the error messages from those warning messages. " +
      "\nWhen set to Default, the page uses this global setting: {0}."),
      DefaultValue(TrueFalseDefault.Default)]
      public virtual TrueFalseDefault WarningsConfirmOnSubmit
      {
         // Tri-state, used together with the WarningsConfirm template, lookup ID and lead text
         // settings.
         get { return fWarningsConfirmOnSubmit; }
         set { fWarningsConfirmOnSubmit = value; }
      }

      [Category("Draw Users Attention To Errors"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 410),
      Description("The text of the confirm message when using WarningsConfirmOnSubmit." +
      " Always use the token {O} to determine where the error messages are inserted. " +
      "\nWhen set to {DEFAULT}, the page uses this global setting: {0}."),
      DefaultValue("{DEFAULT}"),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public virtual string WarningsConfirmTemplate
      {
         get { return fWarningsConfirmTemplate; }
         // Trimmed, so accidental spaces around the sentinel still read as "{DEFAULT}".
         set { fWarningsConfirmTemplate = value.Trim(); }
      }
      [Category("Draw Users Attention To Errors"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 420),
      Description("An alternative to WarningsConfirmTemplate. When used, the WarningsConfirmTemplate is looked up from another source, such as a " +
      "resource file or database. " +
      "\nWhen set to {DEFAULT}, the page uses this global setting: {0}."),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      DefaultValue("{DEFAULT}")]
      public String WarningsConfirmTemplateLookupID
      {
         get { return fWarningsConfirmTemplateLookupID; }
         // Trimmed like the template. "{DEFAULT}" leaves the page's lookup ID in place.
         set { fWarningsConfirmTemplateLookupID = value.Trim(); }
      }


      [Category("Draw Users Attention To Errors"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 430),
      Description("Places text before each error message shown in Warnings confirmation message. " +
      "Use it to denote a new message. For example, \"-\" or \"*\". " +
      "\nWhen set to {DEFAULT}, the page uses this global setting: {0}."),
      DefaultValue("{DEFAULT}"),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public virtual string WarningsConfirmLeadText
      {
         get { return fWarningsConfirmLeadText; }
         // Not trimmed, so a lead marker with a trailing space such as "- " reaches the page
         // intact. For the same reason, the sentinel must be the exact text "{DEFAULT}".
         set { fWarningsConfirmLeadText = value; }
      }
      #endregion

      #region Alert & Error Summary

      [Category("Draw Users Attention To Errors"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 1000),
      Description("Used when showing error messages in an alert. Places text before and after the validation error messages when they are shown in an alert. " +
      "\nWhen {DEFAULT}, the page uses this global setting: \"{0}\"."),
      DefaultValue("{DEFAULT}"),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      Localizable(true)]
      public virtual string AlertTemplate
      {
         get { return fAlertTemplate; }
         // Stored without trimming, so surrounding whitespace stays part of the template and a
         // padded "{DEFAULT}" no longer counts as the sentinel.
         set { fAlertTemplate = value; }
      }
      [Category("Draw Users Attention To Errors"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 1010),
      Description("Provides an alternative to AlertTemplate. When used, the AlertTemplate is looked up from another source, such as a " +
      "resource file or database to use as the AlertTemplate. " +
      "\nWhen {DEFAULT}, the page uses this global setting: \"{0}\". String must be stored in the String Lookup System Group: ValidationMisc"),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      DefaultValue("{DEFAULT}")]
      public String AlertTemplateLookupID
      {
         get { return fAlertTemplateLookupID; }
         // Trimmed. "{DEFAULT}" is the unset marker for this lookup ID, unlike
         // ConfirmMessageLookupID, which uses the empty string.
         set { fAlertTemplateLookupID = value.Trim(); }
      }

      [Category("Draw Users Attention To Errors"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 1020),
      Description("Used when showing error messages in an alert. Places text before each error message shown in an alert. " +
      "Use it to denote a new message. For example, \"-\" or \"*\". " +
      "\nWhen {DEFAULT}, the page uses this global setting: \"{0}\"."),
      DefaultValue("{DEFAULT}"),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      Localizable(true)]
      public virtual string AlertErrorLeadText
      {
         get { return fAlertErrorLeadText; }
         // Untrimmed, so the spacing the author types around the marker is kept exactly.
         set { fAlertErrorLeadText = value; }
      }


      [Category("Draw Users Attention To Errors"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 1030),
      Description("Used when showing error messages in an alert. Formats the list of error messages shown in an alert. " +
      "\nWhen blank, the page uses this global setting: {0}."),
      DefaultValue(TrueFalseDefault.Default)]
      public virtual TrueFalseDefault AlertErrorListStyle
      {
         get { return fAlertErrorListStyle; }
         // Tri-state, copied as a bool when not Default.
         set { fAlertErrorListStyle = value; }
      }


      [Category("Draw Users Attention To Errors"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 1035),
      Description("When using ShowAlertOnChange, it can show either the validator's ErrorMessage or SummaryErrorMessage depending " +
      "on this property. When True, use SummaryErrorMessage. When false, use ErrorMessage."),
      DefaultValue(TrueFalseDefault.Default)]
      public virtual TrueFalseDefault AlertShowsSummaryMessage
      {
         get { return fAlertShowsSummaryMessage; }
         // Tri-state, copied to page.AlertShowsSummaryMessage only for True or False.
         set { fAlertShowsSummaryMessage = value; }
      }


      [Category("Draw Users Attention To Errors"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 1040),
      Description("Set focus to the control which caused a validation error when the user clicks on an ErrorFormatter that " +
      "opens an alert. The focus is set after the alert is closed. \nWhen set to Ignore, the page uses this global setting: {0}."),
      DefaultValue(TrueFalseDefault.Default)]
      public virtual TrueFalseDefault FocusAfterAlert
      {
         get { return fFocusAfterAlert; }
         // Tri-state, copied to page.FocusAfterAlert only for True or False.
         set { fFocusAfterAlert = value; }
      }

      /// <summary>
      /// When assigned, submit causes a confirmation message box to appear with this text.
      /// It is overridable on each button.
      /// </summary>
      [Category("Validation"),
      DefaultValue(""),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10),
      Description("When assigned, a confirmation message box appears with this text when the user " +
      "submits the page. The MessageBox includes OK and Cancel buttons where Cancel stops the submission " +
      "process while OK continues. Individual buttons can override this with their own ConfirmMessage " +
      "property. " +
      "\nWhen blank, the page uses this global setting: \"{0}\"."),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
      Localizable(true)]
      public virtual string ConfirmMessage
      {
         get { return fConfirmMessage; }
         // Trimmed. Since empty is the sentinel here, a message of only spaces is treated as not
         // set and the page's own ConfirmMessage stays in effect.
         set { fConfirmMessage = value.Trim(); }
      }

      [Category("Validation"),
      DefaultValue(""),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20),
      Description("An alternative to ConfirmMessage. When used, the ConfirmMessage is looked up from another source, such as a " +
      "resource file or database. " +
      "\nWhen blank, the page uses this global setting: \"{0}\"."),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public String ConfirmMessageLookupID
      {
         get { return fConfirmMessageLookupID; }
         // Empty means unset. Any non-empty trimmed ID is copied to page.ConfirmMessageLookupID.
         set { fConfirmMessageLookupID = value.Trim(); }
      }

      [Category("Validation"),
      DefaultValue(""),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30),
      Description("The validation group name that must match the submit command before showing the " +
      "ConfirmMessage message box. " +
      "\nWhen blank, the page uses this global setting: \"{0}\"."),
      Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public virtual string ConfirmMessageGroup
      {
         get { return fConfirmMessageGroup; }
         // Trimmed and copied only when non-empty.
         set { fConfirmMessageGroup = value.Trim(); }
      }
      #endregion

      #region Hint Manager

      /// <summary>
      /// Provides page-wide control over the Hints feature and the default values for its properties.
      /// </summary>
      [Category("Interactive Pages"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10),
      Description("Provides page-level settings for the Hints feature."),
      PersistenceModeAttribute(PersistenceMode.InnerProperty),
      NotifyParentProperty(true),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
      TypeConverter(typeof(PageManagerDesigner.AssignGlobalSettingsTypeConverter))]
      public virtual HintManager HintManager
      {
         get
         {
            // Unlike ChangeMonitor and SpinnerManager, the hint settings object is constructed
            // with a reference to this PageManager.
            if (fHintManager == null)
               fHintManager = new HintManager(this);
            return fHintManager;
         }
      }
      #endregion

      #region Change Monitor
      /// <summary>
      /// Provides page-wide control over the Change Monitor feature and the default values for its properties.
      /// </summary>
      [Category("Interactive Pages"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 50),
      Description("Provides page-level settings for the Change Monitor feature."),
      PersistenceModeAttribute(PersistenceMode.InnerProperty),
      NotifyParentProperty(true),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
      TypeConverter(typeof(PageManagerDesigner.AssignGlobalSettingsTypeConverter))]
      public virtual ChangeMonitor ChangeMonitor
      {
         get
         {
            // Created with no owner reference on first access. Only an instance created this way
            // is transferred by TransferProperties.
            if (fChangeMonitor == null)
               fChangeMonitor = new ChangeMonitor();
            return fChangeMonitor;
         }
      }
      #endregion

      #region Spinners

      [Category("TextBoxes"),
      Description("SpinnerGlobals customizes the behavior of spinners found on some textboxes."),
      PersistenceModeAttribute(PersistenceMode.InnerProperty),
      NotifyParentProperty(true),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
      TypeConverter(typeof(PageManagerDesigner.AssignGlobalSettingsTypeConverter))]
      public virtual SpinnerManagerForPageManager SpinnerManager
      {
         get
         {
            // Same lazy pattern. TransferPropertiesToRealSpinnerManager runs only when this getter
            // has created the object.
            if (fSpinnerManager == null)
               fSpinnerManager = new SpinnerManagerForPageManager();
            return fSpinnerManager;
         }
      }

      [Category("TextBoxes"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100),
      Description("Used by TextBoxes to determine how setting and removing the focus updates the textbox if its value " +
      "is considered blank. " +
      "\nWhen set to ValueWhenBlankMode.RemoveBoth, the page uses this global setting: {0}."),
      DefaultValue(ValueWhenBlankMode.RemoveBoth)]
      public virtual ValueWhenBlankMode ValueWhenBlankMode
      {
         get { return fValueWhenBlankMode; }
         // No validation. TransferProperties decides at transfer time whether the value counts as
         // an override.
         set { fValueWhenBlankMode = value; }
      }


      [Category("Misc"),
      EditorAttribute(typeof(StringTypeEditor), typeof(UITypeEditor)),
      Description("The name of a client-side function that is called when DES sets focus to a field." +
      " It allows you to modify or replace the set focus logic, particularly to show an invisible control."),
      DefaultValue(""),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)]
      public virtual string SetFocusFunctionName
      {
         get { return fSetFocusFunctionName; }
         // Trimmed and copied only when non-empty, as the last step of TransferProperties.
         set { fSetFocusFunctionName = value.Trim(); }
      }

      #endregion
      #region Misc Properties
      [Category("Validation"),
      EditorAttribute(typeof(StringTypeEditor), typeof(UITypeEditor)),
      Description("The name of a client-side function that is called when " +
      "the page is submitted. It allows you to extend the submission logic. See the documentation " +
      "for the function definition format."),
      DefaultValue(""),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 300)]
      public virtual string CustomSubmitFunctionName
      {
         get { return fCustomSubmitFunctionName; }
         // Trimmed. An empty name means the page's own CustomSubmitFunctionName is kept.
         set { fCustomSubmitFunctionName = value.Trim(); }
      }

      [Category("Validation"),
      EditorAttribute(typeof(StringTypeEditor), typeof(UITypeEditor)),
      Description("The name of a client-side function that is called immediately after page-level validation " +
      "finishes. It passes the validation group and validation result to your function. See the " +
      "documentation for the function definition format."),
      DefaultValue(""),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 320)]
      public virtual string PostPageValidationFunctionName
      {
         get { return fPostPageValidationFunctionName; }
         // Trimmed, with the same empty-means-unset rule as CustomSubmitFunctionName.
         set { fPostPageValidationFunctionName = value.Trim(); }
      }

      /// <summary>
      /// JavaScript code that runs each time client-side validation occurs, after validation is applied.
      /// </summary>
      [Category("Validation"),
      EditorAttribute(typeof(StringTypeEditor), typeof(UITypeEditor)),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 350),
      Description("Javascript code that will be executed each time validation occurs on the client-side, whether " +
      "after a field is edited or the page is submitted. It will run after validation is applied."),
      DefaultValue("")]
      public virtual string PostValidationUpdateScript
      {
         get { return fPostValidationUpdateScript; }
         // Trimmed script text. Whitespace-only input becomes empty and isn't copied to the page.
         set { fPostValidationUpdateScript = value.Trim(); }
      }
      #endregion

      #region Early Transfer Properties
      /// <summary> Copy private settings, relevant before the PreLoad period, ending at Page.onLoad, to the DESPage.
      /// This is called at that transition.
      /// </summary>
      public virtual void EarlyTransferProperties()
      {
         // Runs from OnInit and again at the start of every TransferProperties run, so each step
         // here must give the same result when repeated.
         DESPage page = Globals.Page;

         // A new culture object replaces page.CultureInfo on each run. Any changes made to the
         // page culture between Init and LoadComplete are dropped when CultureName is set. The
         // date overrides below then apply to this new object.
         if (CultureName.Length > 0)
            page.CultureInfo = CultureInfo.CreateSpecificCulture(CultureName);
         if (ShortDatePatternOverride.Length > 0)
         {
            // When CultureName is blank, this writes into whatever CultureInfo the page already
            // holds rather than into a new culture.
            page.CultureInfo.DateTimeFormat.ShortDatePattern = ShortDatePatternOverride;
            // Extract the date separator out of the format
            foreach (char ch in ShortDatePatternOverride)
               if ("Myd".IndexOf(ch) == -1)
               {
                  // Trace: "dd.MM.yyyy" skips d and d and stops at '.', so DateSeparator becomes
                  // ".". "yyyy-MM-dd" gives "-". The pattern check in the setter guarantees a
                  // separator exists, so the loop always finds one.
                  page.CultureInfo.DateTimeFormat.DateSeparator = ch.ToString();
                  break;
               };
         }
         // Applied after the short pattern and separator. It doesn't change DateSeparator.
         if (LongDatePatternOverride.Length > 0)
            page.CultureInfo.DateTimeFormat.LongDatePattern = LongDatePatternOverride;
         // Tests the field so the culture helper is transferred only if something created it
         // through MoreCultureInfo.
         if (fMoreCultureInfo != null)
            fMoreCultureInfo.TransferPropertiesToRealMoreCultureInfo(page);
         // Blank means validators keep whatever default skin the page already has.
         if (DefaultErrorFormatterSkinID.Length > 0)
            page.DefaultErrorFormatterSkinID = DefaultErrorFormatterSkinID;
      }

      /// <summary>
      /// Gets/Sets the skin ID relative to the initial path when validators are rendering
      /// error messages using an error formatter or internal formatter.
      /// When Validator's property for this value is "", DES will use this value.
      /// </summary>
      [Category("Draw Users Attention To Errors"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 5),
      DefaultValue(""),
      Description("Validators whose ErrorFormatterSkinID property is set to \"{DEFAULT}\" use this as their ErrorFormatter unless this value is blank. " +
      "An ErrorFormatter with the same name must be defined in custom.DES.config file.\n" +
      "By default, Validators set their ErrorFormatterSkinID to \"{DEFAULT}\". For any that should not get this value, change their ErrorFormatterSkinID to \"\"."),
      Editor(typeof(ErrorFormatterSkinIDTypeEditor), typeof(UITypeEditor))]
      public virtual string DefaultErrorFormatterSkinID
      {
         get { return fDefaultErrorFormatterSkinID; }
         set
         {
            // Trimmed, so a whitespace-only skin ID counts as blank and isn't copied by
            // EarlyTransferProperties.
            fDefaultErrorFormatterSkinID = value.Trim();
         }
      }


      #endregion

      #region ViewStateMgr
      [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
      Browsable(false)]
      public virtual ViewStateMgr ViewStateMgr
      {
         get
         {
            // Built once, on the first view state load or save, around this control's ViewState
            // bag.
            if (fViewStateMgr == null)
            {
               fViewStateMgr = new ViewStateMgr(this, ViewState);
               // Optimization is switched off for this control's view state manager right after
               // construction.
               fViewStateMgr.EnableOptimization = false;
            }
            return fViewStateMgr;
         }
      }
      /// <summary>The page's built-in ViewStateMgr object to reduce ViewState size.</summary>
      protected ViewStateMgr fViewStateMgr;

      /// <summary>Allows for optimizing ViewState so that default values are not saved.</summary>
      protected override void LoadViewState(object pSavedState)
      {
         // The saved state passes through ViewStateMgr.LoadViewState first, and only its result
         // reaches Control.LoadViewState. This mirrors the order in SaveViewState.
         base.LoadViewState(this.ViewStateMgr.LoadViewState(pSavedState));
      }

      /// <summary>Allows for optimizing ViewState so that default values are not saved.</summary>
      protected override object SaveViewState()
      {
         // The base state is produced first and then handed to the ViewStateMgr, which returns
         // what is actually persisted. LoadViewState undoes the steps in the reverse order.
         return this.ViewStateMgr.SaveViewState(base.SaveViewState());
      }
      #endregion

      #region Private Methods
      /// <summary>
      /// Starts true and is cleared by the first TransferProperties call of either kind. After
      /// that, only TransferProperties() can repeat the transfer.
      /// </summary>
      private bool fFirstTimeTransfer = true;
      #endregion


      #region IExpandedPropertiesEditor Members

      public ExpandedPropertiesEditorForm.ControlDescription GetExpandedPropertiesDescription()
      {
         // Uses GetType().Name, so a subclass reports its own type name, while the icon key stays
         // fixed.
         return new ExpandedPropertiesEditorForm.ControlDescription(this.GetType().Name, "PageManager_Icon");
      }

      #endregion
   }
}
