using System;
using System.Security.Permissions;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing;
using System.Web;
using System.Web.Caching;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace GarlaNia.DES {
  /// <summary>
  /// The builder type controls how nested markup is parsed, including the EnablerContainer and
  /// ErrorFormatterContainer inner properties.
  /// </summary>
  [ControlBuilder(typeof(BaseAnyValidatorControlBuilder))]
  public abstract class BaseAnyValidator : BaseValidator, ICallbackEventHandler {
    /// <summary>
    /// Required by BaseAnyValidator implementations to determine ClientEvents they are configured for.
    /// </summary>
    protected ValidationEvents fEventsThatValidate;

    /// <summary>
    /// Required by BaseAnyValidator implementations to determine if it is configured to use ClientSideLookupByID.
    /// </summary>
    protected bool fSupportClientSideLookupByID;

    /// <summary>
    /// Required by BaseAnyValidator implementations to determine if the condition value should be negated after its finished.
    /// </summary>
    protected bool fNotCondition;

    /// <summary>
    /// An event handler that is called to determine if the condition is true or not.
    /// </summary>
    [Category("Condition")]
    [Description("Overrides the server side condition with your own event handler.")]
    public ServerConditionEventHandler ServerCondition;

    /// <summary>
    /// A value indicating how the override for client-side code is to occur.
    /// </summary>
    protected OverrideClientSideEvaluationType fOverrideClientSideEvaluation;

    /// <summary>
    /// An indicator to show the RequiredFieldMarker main control.
    /// </summary>
    protected bool fShowRequiredFieldMarker;

    /// <summary>
    /// A container of ControlConnection objects that hilite web controls when there is an error.
    /// </summary>
    protected ControlConnectionCollection fHiliteFields;

    /// <summary>
    /// Used to generate HTML when the validator has no error. Used to confirm that something is valid.
    /// </summary>
    protected NoErrorFormatter fNoErrorFormatter;

    /// <summary>
    /// Style sheets to use with ControlConnection objects and the error messages on ValidatorSummary objects.
    /// </summary>
    protected OtherStyles fOtherStyles;

    /// <summary>
    /// A value indicating if the validator is enabled or not.
    /// </summary>
    protected bool fEnabled = true;

    /// <summary>
    /// Class defining the condition that determines the validator's enabled state.
    /// </summary>
    protected ConditionCollection fEnablerContainer = new ConditionCollection();

    /// <summary>
    /// A name indicating the group that the validator is to be associated with.
    /// </summary>
    protected string fGroup = "";

    /// <summary>
    /// A value indicating if client side validation functions are to be present.
    /// </summary>
    protected bool fEnableClientScript = true;

    /// <summary>
    /// Defines under what conditions should error messages be continuously reported to the client.
    /// </summary>
    protected ReportErrorsAfter fReportErrorsAfter = ReportErrorsAfter.AllEditsWhenError;

    /// <summary>
    /// A value indicating if lead and ending spaces are to be removed before performing validations.
    /// </summary>
    protected bool fTrim = true;

    /// <summary>
    /// The storage for the property.
    /// </summary>
    protected string fCustomEvalFunctionName = "";

    /// <summary>
    /// Describes how the error message is to be displayed. The first element is used by default to
    /// render the error message when the validator has an error.
    /// </summary>
    protected ArrayList fErrorFormatterContainer = new ArrayList();

    /// <summary>
    /// Holds the ID to use to lookup the skin for the ErrorFormatter from custom.DES.config. Only
    /// specify an ID specified in the ErrorFormatters element.
    /// </summary>
    protected string fErrorFormatterSkinID = "{DEFAULT}";

    /// <summary>
    /// The error message to show when the condition is false.
    /// </summary>
    protected string fErrorMessage = "";

    /// <summary>
    /// Holds the ID for the string shown when the validator has an error. It is looked up from the 
    /// Error Message Lookup Repository the developer sets up.
    /// </summary>
    protected string fErrorMessageLookupID = "";

    /// <summary>
    /// The error summary message to show when the condition is false.
    /// </summary>
    protected string fSummaryErrorMessage = "";

    /// <summary>
    /// Holds the ID for the string shown when the validator has an error. It is looked up from the 
    /// Error Message Lookup Repository the developer sets up for ValidationSummary features.
    /// </summary>
    protected string fSummaryErrorMessageLookupID = "";

    /// <summary>
    /// Default constructor
    /// </summary>
    public BaseAnyValidator() {
      // A validator that implements IDataTypeProperty starts with the global default data type.
      // This runs before any of the other constructors' bodies.
      if (this is IDataTypeProperty)
        ((IDataTypeProperty)this).DataType = Globals.DefaultDataType;
    }

    /// <summary>
    /// Constructor that allows the developer to set the ErrorMessage and Group.
    /// </summary>
    public BaseAnyValidator( string pErrorMessage, string pGroup) : this () {
      // These assignments go through the property setters, which call Trim(). A null argument
      // therefore throws NullReferenceException.
      ErrorMessage = pErrorMessage;
      Group = pGroup;
    }
    /// <summary>
    /// Constructor that allows the developer to set the ErrorFormatter, ErrorMessage, SummaryErrorMessage 
    /// ErrorMessageLookupID, Group and the Enabler
    /// </summary>
    public BaseAnyValidator( BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, 
            string pSummaryErrorMessage, string pGroup) : this () {
      // Enabler and ErrorFormatter are set before the message and group strings. A null formatter
      // argument keeps the default instead of clearing it.
      Enabler = pEnabler;
      if (pErrorFormatter != null)
        ErrorFormatter = pErrorFormatter;
      ErrorMessage = pErrorMessage;
      SummaryErrorMessage = pSummaryErrorMessage;
      Group = pGroup;
    }
    /// <summary>
    /// Constructor that allows the developer to set the ErrorFormatter, ErrorMessage, 
    /// SummaryErrorMessageLookupID, Group and the Enabler
    /// </summary>
    public BaseAnyValidator( BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter, string pErrorMessage, 
            string pSummaryErrorMessage, 
            string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
            string pGroup) : this () {
      // The same order as the shorter constructor is used, plus the two lookup IDs. Any null
      // string argument throws in its setter.
      Enabler = pEnabler;
      if (pErrorFormatter != null)
        ErrorFormatter = pErrorFormatter;
      ErrorMessage = pErrorMessage;
      SummaryErrorMessage = pSummaryErrorMessage;
      ErrorMessageLookupID = pErrorMessageLookupID;
      SummaryErrorMessageLookupID = pSummaryErrorMessageLookupID;
      Group = pGroup;
    }



    /// <summary>
    /// A value indicating if the server-side Validate() function should perform comparisons.
    /// </summary>
    [DefaultValue( true )]
    [OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 10 )]
    [Category( "When to use" )]
    [Description( "Determines if the object is used or not. When false, the action or condition is disabled." )]
    public override bool Enabled {
      get { return fEnabled; }
      set { fEnabled = value; }
    }

    /// <summary>
    /// A condition object that determines if the validator should be enabled or not.
    /// If left blank, the validator is enabled.
    /// </summary>
    [MergableProperty( false )]
    [OrderedPropertyTabRules( OrderedPropertyTabImportance.Recommended, 20 )]
    [TypeConverter( typeof( OneConditionTypeConverter ) )]
    [Editor( typeof( EnablerConditionUITypeEditor ), typeof( UITypeEditor ) )]
    [Bindable( false )]
    [Category( "When to use" )]
    [Description( "Add a condition which determines if the validator is enabled." )]
    public virtual BaseCondition Enabler {
      // Only element 0 is exposed. When the container holds no items, the result is null and the
      // validator is treated as enabled.
      get {
        if (fEnablerContainer.Count == 0)
          return null;
        else
          return (BaseCondition)fEnablerContainer[0];
      }
      set {
        // Setting the property replaces the whole container, and null leaves it empty. Any extra
        // conditions added through EnablerContainer are dropped.
        fEnablerContainer.Clear();
        if (value != null)
          fEnablerContainer.Add(value);
      }
    }

    /// <summary>
    /// A container of conditions that determine if the validator is enabled. You must use a
    /// AllConditions* object in front of any others.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Never )]
    [NotifyParentProperty( true )]
    [PersistenceMode( PersistenceMode.InnerProperty )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
    [Browsable( false )]
    public ConditionCollection EnablerContainer {
      // This is the list persisted in markup. Enabler reads and replaces element 0 of the same
      // list.
      get { return fEnablerContainer; }
    }

    /// <summary>
    /// Defines a group name for the validator. The validator will not execute a validation
    /// unless the submit control also has the same group ascribed to it. If left blank, both the
    /// validator and submit control must be blank. Can be a pipe delimited list of group names.
    /// Note: Spaces are always removed.
    /// </summary>
    [Description( "Group name for the validator. Submit button's group must match to validate. Can be a pipe delimited list to support multiple groups." )]
    [Category( "When to use" )]
    [DefaultValue( "" )]
    [OrderedPropertyTabRules( OrderedPropertyTabImportance.Recommended, 50 )]
    public virtual string Group {
      get { return fGroup; }
      // Only leading and trailing spaces are removed here; spaces between pipe-separated names are
      // left as they are. A null value throws.
      set { fGroup = value.Trim(); }
    }

    /// <summary>
    /// A value indicating if client-side functionality should be present.
    /// </summary>
    [DefaultValue( true )]
    [OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 100 )]
    [Category( "When to use" )]
    [Description( "Determines if client-side functionality is setup." )]
    public virtual bool EnableClientScript {
      get { return fEnableClientScript; }
      set { fEnableClientScript = value; }
    }

    /// <summary>
    /// Determines which client side events trigger a validation event.
    /// </summary>
    [OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 150 )]
    [Category( "When to use" )]
    [DefaultValue( ValidationEvents.All )]
    [Description( "Determines which client side events are fired to validate." )]
    public virtual ValidationEvents EventsThatValidate {
      get { return fEventsThatValidate; }
      set { fEventsThatValidate = value; }
    }

    /// <summary>
    /// Causes the client-side validation to delay the showing of the error message after the field is changed until
    /// after focus is moved outside of all controls associated with all validators on the symantic group included
    /// the validator. null = not set.
    /// </summary>
    [Description( "Delays the validation that occurs after editing a field until after all controls to evaluate have been given a chance to be edited. It normally delays until focus is no longer on any of those controls." )]
    [OrderedPropertyTabRules( OrderedPropertyTabImportance.Recommended, 160 )]
    [Category( "When to use" )]
    [DefaultValue( ReportErrorsAfter.AllEditsWhenError )]
    public virtual ReportErrorsAfter ReportErrorsAfter {
      get { return fReportErrorsAfter; }
      set { fReportErrorsAfter = value; }
    }

    /// <summary>
    /// A value indicating if the validator is to add additional client and server side code associated
    /// with SupportClientSideLookupByID
    /// </summary>
    [OrderedPropertyTabRules( OrderedPropertyTabImportance.RarelyUsed, 200 )]
    [DefaultValue( false )]
    [Category( "Behavior" )]
    [Description( "Prepares this validator for use with the client-side DES_FindAOById function. Use it only if you are writing JavaScript that calls DES_FindAOById." )]
    public virtual bool SupportClientSideLookupByID {
      get { return fSupportClientSideLookupByID; }
      set { fSupportClientSideLookupByID = value; }
    }

    /// <summary>
    /// General control that determines if the validator is reporting an error.
    /// At run-time, an error marks this value as true. Invalid is true.
    /// </summary>
    [DefaultValue( false )]
    [Category( "Condition" )]
    [OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 1000 )]
    [Description( "Reverses the result of validation evaluation." )]
    public virtual bool NotCondition {
      // Passed on to the Condition in TransferProperties, where the negation is applied.
      get { return fNotCondition; }
      set { fNotCondition = value; }
    }

    /// <summary>
    /// Indicates if validation should occur after the 2 filtered fields have trimmed all lead and trailing spaces.
    /// </summary>
    [Category( "Condition" )]
    [Description( "Indicates that the validation should occur after trimming lead and trailing spaces." )]
    [OrderedPropertyTabRules( OrderedPropertyTabImportance.RarelyUsed, 1010 )]
    [DefaultValue( true )]
    public virtual bool Trim {
      // Passed on to the Condition as Trim in TransferProperties.
      get { return fTrim; }
      set { fTrim = value; }
    }

    /// <summary>
    /// A value indicating where the validator's Condition is evaluated. Optionally,
    /// it can evaluate when it needs to but not when it can avoid extra evaluations.
    /// </summary>
    [DefaultValue( OverrideClientSideEvaluationType.No )]
    [Category( "Client side evaluation" )]
    [OrderedPropertyTabRules( OrderedPropertyTabImportance.RarelyUsed, 100 )]
    [Description( "When not 'No', it overrides the client-side evaluation function with special ways to remove the error message on post back. Useful when writing server side custom evaluation functions." )]
    public virtual OverrideClientSideEvaluationType OverrideClientSideEvaluation {
      get { return fOverrideClientSideEvaluation; }
      set { fOverrideClientSideEvaluation = value; }
    }

    /// <summary>
    /// Overrides the client-side evaluation function by defining your own function's name
    /// that is used instead.
    /// </summary>
    [DefaultValue( "" )]
    [Category( "Client side evaluation" )]
    [Description( "Override the default client-side evaluation function by assigning your own function's name here. Often used in association with the ServerCondition event handler." )]
    [OrderedPropertyTabRules( OrderedPropertyTabImportance.RarelyUsed, 200 )]
    public virtual string CustomEvalFunctionName {
      get { return fCustomEvalFunctionName; }
      // Trimmed on assignment. An empty value means no custom function name is set.
      set { fCustomEvalFunctionName = value.Trim(); }
    }

    /// <summary>
    /// A class that handles formatting the error message.
    /// </summary>
    /// <remarks>
    /// This collection must have at least 1 element. The first element is used by default and the remaining are designed 
    /// to be referenced by an ID in OverrideAction's method.
    /// </remarks>
    [Bindable( false )]
    [OrderedPropertyTabRules( OrderedPropertyTabImportance.Recommended, 0 )]
    [Description( "The class that handles formatting the error message. Click to change the class and edit its properties." )]
    [Category( "Appearance" )]
    [Editor( typeof( ErrorFormatterUITypeEditor ), typeof( UITypeEditor ) )]
    [TypeConverter( typeof( ErrorFormatterTypeConverter ) )]
    [MergableProperty( false )]
    public virtual BaseErrorFormatter ErrorFormatter {
      get {
        if (fErrorFormatterContainer.Count == 0) {
          // HttpContext.Current is null at design time. Design-mode settings are prepared then,
          // before Globals.Config is read.
          if (System.Web.HttpContext.Current == null)
            ADMESettings.SetDesignModeInfo(this);
          BaseErrorFormatter errorFormatter = null;
          if (Globals.Config.ErrorFormatters.Count == 0)
            errorFormatter = new TextErrorFormatter();
          else
            errorFormatter = (BaseErrorFormatter) ((BaseErrorFormatter) Globals.Config.ErrorFormatters[0]).Clone();  // return a copy of the first element
          fErrorFormatterContainer.Add(errorFormatter);
          return errorFormatter; 
        } else
          return (BaseErrorFormatter) fErrorFormatterContainer[0];
      }
      set {
        // Setting null leaves the container empty. The next read of the getter then refills it
        // with the default formatter, so the getter never returns null.
        fErrorFormatterContainer.Clear();
        if (value != null)
          fErrorFormatterContainer.Add(value);
      }

    }
    /// We use this rather than name the actual property ErrorFormatterContainer because the parent
    /// class ErrorFormatter is the public face property
    [PersistenceMode( PersistenceMode.InnerProperty )]
    [NotifyParentProperty( true )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    [Browsable( false )]
    public virtual ArrayList ErrorFormatterContainer {
      // This is the list persisted in markup. ErrorFormatter reads and writes element 0 of the
      // same list.
      get { return fErrorFormatterContainer; }
    }

    /// <summary>
    /// The skin ID of the ErrorFormatter to use, found in the custom.DES.config file under the
    /// ErrorsFormatters section. If {DEFAULT}, it uses the one assigned in Web.Config
    /// or whatever is set in the Page's Page.DefaultErrorFormatterSkinID. It can also an ID explicitly
    /// set in custom.DES.config. Or you can override Page.DefaultErrorFormatterSkinID with the ID of the 
    /// one you want to use when {DEFAULT} is asigned or as the value of these properties.
    /// </summary>
    [Description( "When assigned, the ErrorFormatter object is retrieved at runtime by this name and overrides whatever you have set in the ErrorFormatter property. The ErrorFormatter must be defined in custom.DES.config file." )]
    [Category( "Appearance" )]
    [Editor( typeof( ErrorFormatterSkinIDTypeEditor ), typeof( UITypeEditor ) )]
    [NotifyParentProperty( true )]
    [OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 10 )]
    [DefaultValue( "{DEFAULT}" )]
    public virtual string ErrorFormatterSkinID {
      get { return fErrorFormatterSkinID; }
      // Trimmed so that " {DEFAULT} " still matches the "{DEFAULT}" test in TransferProperties.
      set { fErrorFormatterSkinID = value.Trim(); }
    }
    
    /// <summary>
    /// Determines if a required field marker is displayed to the left of the validator.
    /// It is always visible to make it easy to find required fields when other elements
    /// make hide the validator
    /// </summary>
    /// <remarks>
    /// When this is true, specify the following in web.config:
    /// 
    /// ( in DEC version )
    /// <add key="GarlaNia.DES.RequiredFieldMarker.ID" value="RFM1" />
    /// where RFM1 is the ID of the ADBE RequiredFieldMarker object
    /// 
    /// or...
    /// (in ACF version)
    /// <add key="GarlaNia.DES.RequiredFieldMarker.Script" value="&lt;div class='reqfld'>*&lt;/div>" />
    /// <remarks>
    [DefaultValue( false )]
    [Description( "Adds a RequiredFieldMarker control to the left of the error message. It is always visible. Always place it on the leftmost validator." )]
    [OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 100 )]
    [Category( "Appearance" )]
    public virtual bool ShowRequiredFieldMarker {
      get { return fShowRequiredFieldMarker; }
      set { fShowRequiredFieldMarker = value; }
    }


    /// <summary>
    /// List of Web Controls to display using certain style sheets when there is an error.
    /// </summary>
    /// <remarks>
    /// Note: The default collection of the Globals object defines the style sheets used
    /// if you do not override them in this validator's HiliteFields collection.
    /// </remarks>
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
    [Description( "A list of controls that change their styles when there is an error. Any Label property assigned to a control is automatically included in this list at runtime." )]
    [Category( "Appearance" )]
    [TypeConverter( typeof( ControlConnectionCollectionConverter ) )]
    [Editor( typeof( ControlConnectionCollectionEditor ), typeof( UITypeEditor ) )]
    [MergableProperty( false )]
    [Bindable( false )]
    [OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 200 )]
    [PersistenceMode( PersistenceMode.InnerProperty )]
    public virtual ControlConnectionCollection HiliteFields {
      get {
        // Created on first access, so callers never get null. The owner and property name are
        // passed to the collection.
        if (fHiliteFields == null)
          fHiliteFields = new ControlConnectionCollection(typeof(ControlConnection), this, "HiliteFields", true, this);
        return fHiliteFields;
      }
    }
    /// <summary>
    /// A class defining what is displayed when this validator is valid. You can use it to confirm
    /// items are valid.
    /// </summary>
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
    [Description( "Optionally show some text and/or and image when the validator is valid." )]
    [Category( "Appearance" )]
    [NotifyParentProperty( true )]
    [MergableProperty( false )]
    [OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 300 )]
    [TypeConverter( typeof( NoErrorFormatterTypeConverter ) )]
    public virtual NoErrorFormatter NoErrorFormatter {
      get {
        // Created on first access so that TransferProperties can always call CopyFrom on it.
        if (fNoErrorFormatter == null)
          fNoErrorFormatter = new NoErrorFormatter();
        return fNoErrorFormatter;  // always have one
      }
    }

    /// <summary>
    /// The style sheets to use for ControlConnection objects since they aren't designed
    /// to know where to get their style sheets from. It also determines which
    /// name is injected into the Label's Text property as {name}.
    /// </summary>
    [DefaultValue( OtherStyles.Normal )]
    [Description( "Determines the source for style sheets used by ChangeStyleOnControlsWithError and on the error messages when shown in the ValidationSummary." )]
    [OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 400 )]
    [Category( "Appearance" )]
    public virtual OtherStyles OtherStyles {
      get { return fOtherStyles; }
      set { fOtherStyles = value; }
    }
    /// <summary>
    /// The message to display when this validator fails due to the validation conditions not being satisfied.
    /// Normally this is displayed to the left of the associated control or where in the doc
    /// the developer has placed the error marker.
    /// </summary>
    [Category( "Error Messages" )]
    [DefaultValue( "" )]
    [Localizable( true )]
    [Editor( typeof( ErrorMessageTypeEditor ), typeof( UITypeEditor ) )]
    [OrderedPropertyTabRules( OrderedPropertyTabImportance.Required, 10 )]
    [Description( "The message shown on the validator when it determines an invalid case." )]
    public virtual string ErrorMessage {
      get { return fErrorMessage; }
      // Trimmed on assignment. A null value throws instead of clearing the message.
      set { fErrorMessage = value.Trim(); }
    }

    /// <summary>
    /// The identifier for the string to use if the ErrorMessage fails to lookup a string based on
    /// the current Locale. You must assign an ErrorMessageLookupRepository object in PageManager.
    /// </summary>
    [DefaultValue( "" )]
    [Description( "Alternative to ErrorMessage used to lookup from resources, database or files using the key defined here." )]
    [Editor( typeof( StringTypeEditor ), typeof( UITypeEditor ) )]
    [OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 20 )]
    [Category( "Error Messages" )]
    public virtual string ErrorMessageLookupID {
      get { return fErrorMessageLookupID; }
      set { fErrorMessageLookupID = value.Trim(); }
    }


    /// <summary>
    /// The message to display when this validator fails due to the validation conditions not being satisfied.
    /// This is displayed in the ValidationSummary. If this is not present, ErrorMessage is used.
    /// </summary>
    [Localizable( true )]
    [Category( "Error Messages" )]
    [Editor( typeof( ErrorMessageTypeEditor ), typeof( UITypeEditor ) )]
    [OrderedPropertyTabRules( OrderedPropertyTabImportance.Recommended, 50 )]
    [Description( "The message shown on ValidatorSummary when it determines an invalid case. If blank, ErrorMessage is used." )]
    [DefaultValue( "" )]
    public virtual string SummaryErrorMessage {
      get { return fSummaryErrorMessage; }
      set { fSummaryErrorMessage = value.Trim(); }
    }

    /// <summary>
    /// The identifier for the string to use if the SummaryErrorMessage fails to lookup a string based on
    /// the current Locale. You must assign an ErrorMessageLookupRepository object in PageManager.
    /// </summary>
    [Editor( typeof( StringTypeEditor ), typeof( UITypeEditor ) )]
    [Description( "Alternative to SummaryErrorMessage used to lookup from resources, database or files using the key defined here." )]
    [OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 60 )]
    [DefaultValue( "" )]
    [Category( "Error Messages" )]
    public virtual string SummaryErrorMessageLookupID {
      get { return fSummaryErrorMessageLookupID; }
      set { fSummaryErrorMessageLookupID = value.Trim(); }
    }

    /************ Hide format to avoid conflicts with ErrorFormatter ******/

    /// <summary>
    /// Background color, defaults to Color.Transparent.
    /// Instead, use ErrorFormatter options to set this. Hidden from editors.
    /// </summary>
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public override Color BackColor {
      // Kept to hide the property from designers. Appearance is set through ErrorFormatter
      // instead, which receives this control's Style entries in TransferProperties.
      get { return base.BackColor; }
      set { base.BackColor = value; }
    }
    /// <summary>
    /// BorderColor; hidden
    /// </summary>
    [Browsable( false )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public override Color BorderColor {
      get { return base.BorderColor; }
      set { base.BorderColor = value; }
    }

    /// <summary>
    /// BorderStyle; Hidden
    /// </summary>
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [Browsable( false )]
    public override BorderStyle BorderStyle {
      get { return base.BorderStyle; }
      set { base.BorderStyle = value; }
    }

    /// <summary>
    /// BorderWidth; hidden from visible editors.
    /// </summary>
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public override Unit BorderWidth {
      get { return base.BorderWidth; }
      set { base.BorderWidth = value; }
    }

    /// <summary>
    /// Description: CssClass; hidden from editors.
    /// </summary>
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [Browsable( false )]
    public override string CssClass {
      get { return base.CssClass; }
      set { base.CssClass = value; }
    }

    /// <summary>
    /// Description: Fore Color.
    /// Hide from editors.
    /// </summary>
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public override Color ForeColor {
      get { return base.ForeColor; }
      set { base.ForeColor = value; }
    }

    /// <summary>
    /// Description: Font info.
    /// </summary>
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [Browsable( false )]
    public override FontInfo Font {
      // Read-only and hidden. Font values reach the output only through Style entries copied to
      // the formatter.
      get { return base.Font; }
    }

    /// <summary>
    /// Description: Height; hidden
    /// </summary>
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public override Unit Height {
      get { return base.Height; }
      set { base.Height = value; }
    }

    /// <summary>
    /// Description: width; hidden.
    /// </summary>
    [Browsable( false )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public override Unit Width {
      get { return base.Width; }
      set { base.Width = value; }
    }

    /// <summary>
    /// Description: tooltip; hidden
    /// </summary>
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public override string ToolTip {
      get { return base.ToolTip; }
      set { base.ToolTip = value; }
    }

    /// <summary>
    /// AccessKey css class; hidden
    /// </summary>
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public override string AccessKey {
      get { return base.AccessKey; }
      set { base.AccessKey = value; }
    }

    /// <summary>
    /// TabIndex; hidden
    /// </summary>
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public override short TabIndex {
      get { return base.TabIndex; }
      set { base.TabIndex = value; }
    }

    /// <summary>
    /// Visible: hidden because Enabled replaces this property.
    /// </summary>
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public override bool Visible {
      // Always reports true, and the setter ignores the value. Whether the validator is used is
      // controlled by Enabled instead.
      get { return true; }
      set {  }
    }



    /// <summary>
    /// Transfers all properties except ErrorMessage into the action.
    /// SupportClientSideLookupByID, ErrorFormatter, NotCondition, ServerCondition and CustomEvalFunctionName 
    /// are all handled by the derived classes
    /// </summary>
    protected override void TransferProperties() {
      // The base transfer runs first, so every assignment below overrides what it set. This method
      // expects fValidatorAction and its Condition to exist by then.
      base.TransferProperties();
      // Visible always returns true in this class, so unless a subclass overrides Visible, the
      // action's Enabled equals fEnabled.
      fValidatorAction.Enabled = this.fEnabled && this.Visible;
      fValidatorAction.Enabler = this.Enabler;
      fValidatorAction.EnableClientScript = this.fEnableClientScript;
      fValidatorAction.SupportClientSideLookupByID = this.fSupportClientSideLookupByID;
      fValidatorAction.ErrorMessage = this.fErrorMessage;
      fValidatorAction.SummaryErrorMessage = this.fSummaryErrorMessage;
      fValidatorAction.ErrorMessageLookupID = this.fErrorMessageLookupID;
      fValidatorAction.SummaryErrorMessageLookupID = this.fSummaryErrorMessageLookupID;
      fValidatorAction.Group = this.fGroup;
      fValidatorAction.EventsThatValidate = fEventsThatValidate;
      fValidatorAction.ReportErrorsAfter = fReportErrorsAfter;
      fValidatorAction.ShowRequiredFieldMarker = fShowRequiredFieldMarker;
      // The list is cleared before copying so that calling this method more than once does not add
      // the same hilite fields again.
      fValidatorAction.HiliteFields.Clear();
      fValidatorAction.HiliteFields.CopyFrom(this.HiliteFields);
      fValidatorAction.NoErrorFormatter.CopyFrom(this.NoErrorFormatter);
      fValidatorAction.OtherStyles = this.OtherStyles;


      // general stuff in the Condition
      BaseCondition Cond = fValidatorAction.Condition;
      Cond.NotCondition = fNotCondition;
      Cond.ServerCondition = ServerCondition;
      Cond.CustomEvalFunctionName = fCustomEvalFunctionName;
      Cond.OverrideClientSideEvaluation = fOverrideClientSideEvaluation;
      Cond.Trim = fTrim;

      // ErrorFormatter   
      BaseErrorFormatter ErrorFormatter2 = null;
      // The formatter is chosen in this order. When ErrorFormatterSkinID is "{DEFAULT}" and the
      // page has a non-empty default skin ID, that skin is used. An explicit non-default skin ID
      // is used next. Otherwise a clone of the ErrorFormatter property is used. A skin ID that
      // names no configured formatter throws; there is no quiet fallback.
      string DefaultErrorFormatterSkinID = Globals.Page.DefaultErrorFormatterSkinID;
      // The comparison is exact and case-sensitive. The setter trims spaces, so " {DEFAULT} "
      // still matches, but "{default}" is treated as an explicit skin name.
      bool SkinIDIsDefault = (this.ErrorFormatterSkinID == "{DEFAULT}");
      if (SkinIDIsDefault && DefaultErrorFormatterSkinID.Length > 0) {
        ErrorFormatter2 = Globals.GetErrorFormatterByName(DefaultErrorFormatterSkinID);   // first, look up the default skin ID
        if (ErrorFormatter2 == null)
          throw new DESException(GetName() + "ErrorFormatterSkinID is using the default ErrorFormatterSkinID ["
            + DefaultErrorFormatterSkinID + "]. This value cannot be found in the ErrorFormatters section of custom.DES.config. Check for a typo or missing entry in custom.DES.config. The default ErrorFormatterSkinID is set on GarlaNia.DES.Globals.Page.DefaultErrorFormatterSkinID or PageManager.DefaultErrorFormatterSkinID.");
      } else if (this.ErrorFormatterSkinID.Length > 0 && !SkinIDIsDefault) {
        ErrorFormatter2 = Globals.GetErrorFormatterByName(this.ErrorFormatterSkinID);
        if (ErrorFormatter2 == null)
          throw new DESException(GetName() + "ErrorFormatterSkinID contains [" + ErrorFormatterSkinID + "]. This value cannot be found in the ErrorFormatters section of custom.DES.config. Check for a typo or missing entry in custom.DES.config.");
      } else
        ErrorFormatter2 = (BaseErrorFormatter)this.ErrorFormatter.Clone();
      fValidatorAction.ErrorFormatter = ErrorFormatter2;

      // Transfer attributes in the HTML definition to the error message
      foreach (string s in this.Attributes.Keys)
        if (CaseInsensitiveComparer.Default.Compare(s, "style") != 0) {
          // Attributes are assigned, not merged. A key that already exists on the formatter takes
          // the validator's value.
          string attValue = this.Attributes[s];
          ErrorFormatter2.Attributes[s] = attValue;
        }
      foreach (string s in this.Style.Keys) {
        string attValue = this.Style[s];
        ErrorFormatter2.Style[s] = attValue;
      }
    }

    /// <summary>
    /// Overridden so it simply does not render.
    /// </summary>
    public override void RenderBeginTag( HtmlTextWriter pWriter ) {
    }
    /// <summary>
    /// Overridden so it simply does not render.
    /// </summary>
    public override void RenderEndTag( HtmlTextWriter pWriter ) {
    }



    /// <summary>
    /// Needed for ICallbackEventHandler processing for AJAX callbacks.
    /// </summary>
    public virtual string RaiseCallbackEvent( string eventArgument ) {
      // Only the argument "val" is accepted. Any other argument throws instead of returning a
      // reply, so the callback fails rather than sending back a partial result.
      if (eventArgument == "val") {
        // Allow error messages to be assigned just before validation to them are accurate
        string em = this.ErrorMessage;
        string sem = this.SummaryErrorMessage;
        string emlid = this.ErrorMessageLookupID;
        string semlid = this.SummaryErrorMessageLookupID;
        Validate();  
        
        // The value is copied only when it differs from the captured one. That way a value the
        // action already holds is not overwritten with the same text.
        if (em != this.ErrorMessage)
            this.ValidatorAction.ErrorMessage = this.ErrorMessage;
        if (sem != this.SummaryErrorMessage)
          this.ValidatorAction.SummaryErrorMessage = this.SummaryErrorMessage;
        if (emlid != this.ErrorMessageLookupID)
          this.ValidatorAction.ErrorMessageLookupID = this.ErrorMessageLookupID;
        if (semlid != this.SummaryErrorMessageLookupID)
          this.ValidatorAction.SummaryErrorMessageLookupID = this.SummaryErrorMessageLookupID;

        // The reply is three fields joined by the character with code 20, in this order: the
        // condition's last evaluation result, the error message, then the summary message. The
        // client splits on that character, so neither the order nor the separator can change on
        // one side alone. A message that itself contains this character would shift the fields.
        string argSeperator = ((char)20).ToString();
        return 
          this.ValidatorAction.Condition.LastEvaluateResult.ToString() +
            argSeperator + this.ValidatorAction.GetErrorMessage(true) +
            argSeperator + this.ValidatorAction.GetSummaryMessage(true);
      } else
        throw new ArgumentException("RaisecallbackEvent argument must be 'val'.");
      
    }

    /// <summary>
    /// Holds the callback argument between the two ICallbackEventHandler calls of one request. It
    /// is null until RaiseCallbackEvent has run.
    /// </summary>
    string fCallbackArg;
    
    /// <summary>
    /// ASP.NET calls RaiseCallbackEvent first and GetCallbackResult afterwards. The argument is
    /// held in fCallbackArg between the two calls, and all the work is done in the second call.
    /// </summary>
    void ICallbackEventHandler.RaiseCallbackEvent(string eventArgument) {
      fCallbackArg = eventArgument;
    }
    string ICallbackEventHandler.GetCallbackResult() {
      // Routes to the public virtual overload so that derived classes can change the callback
      // reply by overriding it.
      return RaiseCallbackEvent(fCallbackArg);
    }
 
    /// <summary>
    /// Called by the PageManager so that it can reset the state of the children validators to the same
    /// as the validator.
    /// </summary>
    public override void SetChildrenInAJAXUpdate() {
      base.SetChildrenInAJAXUpdate();

      // The Enabler is null when no condition is set, so it is checked before its children are
      // reset.
      if (this.Enabler != null)
        this.Enabler.SetChildrenInAJAXUpdate();
    }

    public override void GetConnectedControls(UniqueControls pControls) {
      // The base class controls are added first, and then those used by the Enabler condition.
      base.GetConnectedControls(pControls);
      if (this.Enabler != null) {
        // The owner is set just before use, because a condition assigned through Enabler or
        // EnablerContainer is not given an owner there.
        this.Enabler.Owner = this;
        this.Enabler.GetConnectedControls(pControls);
      }
    }

    public override void GetDataConnections(System.Collections.Generic.List<BaseDataConnection> pConnections, bool pSearchEverywhere) {
      base.GetDataConnections(pConnections, pSearchEverywhere);
      // The Enabler's connections are only collected when pSearchEverywhere is true. Otherwise
      // only the base class connections are added.
      if (pSearchEverywhere && this.Enabler != null) {
        this.Enabler.Owner = this;
        this.Enabler.GetDataConnections(pConnections, pSearchEverywhere);
      }
    }
 
  }
}
