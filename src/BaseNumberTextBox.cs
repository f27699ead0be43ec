using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Collections.Specialized;

namespace GarlaNia.DES {
   /// <summary>
   /// Base class for textboxes that edit numbers. Supports minimum and maximum values,
   /// negative numbers, thousands separators and optional spinners.
   /// </summary>
   ///
   [
   CategoryOrder("Control ID|Data|Editing|Formatting|Behavior|Spinners|Appearance|Layout|AutoPostBack|Value When Blank|ToolTip|Hint|Tab Rules|Client Side Functions|Accessibility"),
   Designer( typeof(GarlaNia.DES.BaseNumberTextBoxDesigner) )
   ]
   public abstract class BaseNumberTextBox : BaseDataTypeTextBox {
      public BaseNumberTextBox() : base() {}
      public BaseNumberTextBox(bool pUseKeyboardFiltering, bool pAllowNegatives) : base(pUseKeyboardFiltering) { 
         AllowNegatives = pAllowNegatives;
      }
      public BaseNumberTextBox(bool pUseKeyboardFiltering, bool pAllowNegatives, bool pShowThousandsSeparator) : this(pUseKeyboardFiltering, pAllowNegatives) {
         ShowThousandsSeparator = pShowThousandsSeparator;
      }

      protected string fMinValue = "";
      protected string fMaxValue = "";
      protected bool fAllowNegatives = true;
      protected bool fShowThousandsSeparator = false;
      protected bool fShowSpinner = false;
      protected double fIncrementValue = 1;
      protected ContainerMode fContainerMode = ContainerMode.Auto;
      protected bool fUpDnKeysIncrement = true;
      protected ScriptBuilder fInitSpinnersObject = null;

      [
      /// <summary>
      /// Establishes a minimum value. It affects the spinner, up/down arrow keys, and the RangeValidator
      /// when its own Minimum property is blank. Leave blank when not used.
      /// Otherwise enter an integer or decimal value. 
      /// It does not affect the DataTypeCheckValidator. Always use a RangeValidator when using MinValue.
      /// </summary>
      Category("Data"),
      DefaultValue(""),
      Description("Establishes a minimum value. It affects the spinner, up/down arrow keys, and the RangeValidator when its own Minimum property is blank. Leave blank when not used. Otherwise enter an integer or decimal value. It does not affect the DataTypeCheckValidator. Always use a RangeValidator when using MinValue."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)
      ]
      public virtual string MinValue {
         set {
            // Parsing is checked only when there is no HTTP context, such as at design time; at
            // run time any string is stored and a bad value surfaces later when MinValueAsNative
            // converts it.
            if(System.Web.HttpContext.Current == null && value.Trim().Length > 0)
               try {
                  Convert.ToDouble(value);
               } catch {
                  throw new ArgumentException("Legal values are an empty string, integer, or decimal number.", "MinValue");
               }
            // Stored trimmed, so MinValue.Length == 0 in MinValueAsNative means blank; an
            // all-space value counts as unset.
            fMinValue = value.Trim();
         }
         get {
            return fMinValue;
         }
      }

      /// <summary>
      /// This is the same as MinValue.
      /// </summary>
      [
         Browsable(false),
         DefaultValue(""),
         EditorBrowsable(EditorBrowsableState.Never),
         Obsolete("New property name: MinValue. This name still works for SET but not for GET.", false)
      ]
      public virtual string SpinnerMinValue {
         get { return MinValue; }
         set { MinValue = value; }
      }

      /// <summary>
      /// A form of MinValue for C# code. Not shown on the property sheet.
      /// </summary>
      [
      Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
      ]
      public virtual object MinValueAsNative {
         get {
            // Blank means no minimum, reported as null rather than a number.
            if (MinValue.Length == 0 ) return null;
            return DESTypeConverter.ConvertFrom(MinValue);
         }
         set {
            if(value == null) {
               MinValue = "";
               return;
            }
            // Null clears the limit; any other value must match the converter's data type or
            // ConvertNativeToUnformattedText throws.
            MinValue = ConvertNativeToUnformattedText(value);
         }
      }
      [
      /// <summary>
      /// Establishes a Maximum value. It affects the spinner, up/down arrow keys, and the RangeValidator
      /// when its own Maximum property is blank. Leave blank when not used. Otherwise enter an integer or decimal value. 
      /// It does not affect the DataTypeCheckValidator. Always use a RangeValidator when using MaxValue.
      /// </summary>
      DefaultValue(""),
      Category("Data"),
      Description("Establishes a Maximum value. It affects the spinner, up/down arrow keys, and the RangeValidator when its own Maximum property is blank. Leave blank when not used. Otherwise enter an integer or decimal value. It does not affect the DataTypeCheckValidator. Always use a RangeValidator when using MaxValue."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 120)
      ]
      public virtual string MaxValue {
         set {
            // Same design-time-only parse check as MinValue; "abc" assigned at run time is not
            // rejected here.
            if(System.Web.HttpContext.Current == null && value.Trim().Length > 0) 
               try {
                  Convert.ToDouble(value);
               } catch {
                  throw new ArgumentException("Legal values are an empty string, integer, or decimal number.", "MaxValue");
               }
            // Unlike MinValue this stores the value untrimmed, so a value of spaces gives
            // MaxValue.Length > 0 and MaxValueAsNative will try to convert it.
            fMaxValue = value;
         }
         get {
            return fMaxValue;
         }
      }

      [
      /// <summary>
      /// This is the same as MaxValue.
      /// </summary>
      DefaultValue(""),
      Browsable(false),
      EditorBrowsable(EditorBrowsableState.Never),
      Obsolete("New property name: MaxValue. This name still works for SET but not for GET.", false)
      ]
      public virtual string SpinnerMaxValue {
          get { return MaxValue; }
         set { MaxValue = value; }
      }

      /// <summary>
      /// A form of MaxValue for C# code. Not shown on the property sheet.
      /// </summary>
      [
      Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
      ]
      public virtual object MaxValueAsNative {
         get {
            // Blank means no maximum, reported as null.
            if (MaxValue.Length == 0) return null;
            return DESTypeConverter.ConvertFrom(MaxValue);
         }
         set {
            if(value == null) {
               MaxValue = "";
               return;
            }
            // Null clears the limit; a value of the wrong type throws rather than being stored.
            MaxValue = ConvertNativeToUnformattedText(value);
         }
      }

      [
      /// <summary>
      /// Negative numbers are permitted when true.
      /// </summary>
      Category("Data"),
      DefaultValue(true),
      Description("Negative numbers are permitted when true."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 150)
      ]
      public virtual bool AllowNegatives {
         set {
            fAllowNegatives = value;
         }
         get {
            return fAllowNegatives;
         }
      }

      [
      /// <summary>
      /// Add thousands separator when the text is reformatted.
      /// </summary>
      Category("Formatting"),
      DefaultValue(false),
      Description("Add thousands separator when the text is reformatted."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 50)
      ]
      public virtual bool ShowThousandsSeparator {
         set {
            fShowThousandsSeparator = value;
         }
         get {
            return fShowThousandsSeparator;
         }
      }

      [
      EditorBrowsable(EditorBrowsableState.Never),
      Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
      ]
      public override ConvertCase ConvertCase { get { return base.ConvertCase;} set{base.ConvertCase = value;} }

      [
      OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 500)
      ]
      public override int MaxLength {
         get {
            return base.MaxLength;
         }
         set {
            base.MaxLength = value;
         }
      }

      [
      /// <summary>
      /// Determines if spinner buttons that increment and decrement the number are shown.
      /// </summary>
      Category("Spinners"),
      DefaultValue(false),
      Description("Determines if spinner buttons that increment and decrement the number are shown."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)
      ]
      public virtual bool ShowSpinner {
         set {
            fShowSpinner = value;
         }
         get {
            return fShowSpinner;
         }
      }

      [
      DefaultValue(""),
      EditorBrowsable(EditorBrowsableState.Never),
      Obsolete("Property is obsolete. Use GarlaNia.DES.Globals.Page.SpinnerManager.IncrementButtonURL."),
      Browsable(false)
      ]
      public virtual string IncrementButtonURL { get { return "" ;} set {} }

      [
      DefaultValue(""),
      EditorBrowsable(EditorBrowsableState.Never),
      Obsolete("Property is obsolete. Use GarlaNia.DES.Globals.Page.SpinnerManager.DecrementButtonURL."),
      Browsable(false)
      ]
      public virtual string DecrementButtonURL { get { return "" ;} set {} }

      [
      /// <summary>
      /// The amount to increase or decrease the textbox by when using the Spinner buttons.
      /// </summary>
      Category("Spinners"),
      DefaultValue(1d),
      Description("The amount to increase or decrease the textbox by when using the Spinner buttons."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 40)
      ]
      public virtual double IncrementValue {
         set {
            // Zero and negatives are rejected so the spinner step always moves the value; 0.5 is
            // accepted even though this class edits whole numbers.
            if(value > 0) {
            fIncrementValue = value;
            return;}
            throw new ArgumentException("Cannot assign to 0 or a negative number.");
         }
         get {
            return fIncrementValue;
         }
      }

      [
      DefaultValue(0),
      EditorBrowsable(EditorBrowsableState.Never),
      Obsolete("Property is obsolete. Use GarlaNia.DES.Globals.Page.SpinnerManager.AutoRepeatSpeed1."),
      Browsable(false)
      ]
      public virtual int AutoRepeatSpeed1 { get { return 0;} set {} }

      [
      DefaultValue(0),
      EditorBrowsable(EditorBrowsableState.Never),
      Obsolete("Property is obsolete. Use GarlaNia.DES.Globals.Page.SpinnerManager.AutoRepeatSpeed2."),
      Browsable(false)
      ]
      public virtual int AutoRepeatSpeed2 { get { return 0;} set {} }

      protected override bool KeepValueWhenBlank {
         get { 
            // when the ValueWhenBlank can convert into a native value, then we will have a databind value
            return DESTypeConverter.ConvertFrom(ValueWhenBlank) != null;
         }
      }

      Spinner fSpinner = null;

      [
      Category("Spinners"),
      DefaultValue(ContainerMode.Auto),
      Description("When the textbox has spinners, this encloses the textbox and spinners in a span or table tag to assist in positioning and avoiding wrapping the spinners to the next line."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 200)
      ]
      public virtual ContainerMode ContainerMode {
         get {
            return fContainerMode;
         }
         set {
            fContainerMode = value;
         }
      }

      [
      DefaultValue(true),
      Browsable(false),
      EditorBrowsable(EditorBrowsableState.Never),
      Obsolete("New property name  ContainerMode. This name still works, but with less functionality than the new property.")
      ]
      public virtual bool AutoAbsPositionMode {
         get {
            return (ContainerMode != ContainerMode.None);
         }
         set {
            ContainerMode = value ? ContainerMode.Auto : ContainerMode.None;
         }
      }

      [
      Obsolete("New property name  ContainerMode. This name still works, but with less functionality than the new property."),
      EditorBrowsable(EditorBrowsableState.Never),
      Browsable(false),
      DefaultValue(true)
      ]
      public virtual bool AutoContainer {
         get {
            return (ContainerMode != ContainerMode.None);
         }
         set {
            ContainerMode = value ? ContainerMode.Auto : ContainerMode.None;
         }
      }

      [
      Browsable(false),
      Bindable(false)
      ]
      public override string Text {
         get {
            return base.Text;
         }
         set {
            // Text is trimmed on assignment, and any cached parse result is dropped so GetValue
            // parses the new text.
            base.Text = value.Trim();
            fUseSavedValue = false;
         }
      }

      protected bool fUseSavedValue = false;
      protected object fSavedValue = null;

      public override bool IsValid { get { 
         // While a cached parse result is used, validity is just whether that parse succeeded;
         // null means the text did not convert.
         if (fUseSavedValue)
            return fSavedValue != null;
         return base.IsValid;
      } }

      [
      DefaultValue(false),
      Category("Editing"),
      Description("When the textbox is ReadOnly, this allows the spinners to edit the value."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 55),
      ]
      public virtual bool ReadOnlyAllowsEdits {
         set {
            fReadOnlyAllowsEdits = value;
         }
         get {
            return fReadOnlyAllowsEdits;
         }
      }

      protected bool fReadOnlyAllowsEdits = false;

      [
      DefaultValue(true),
      Category("Editing"),
      Description("Determines if the up and down arrow keys increment and decrement the value."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 500)
      ]
      public virtual bool UpDnKeysIncrement {
         get {
            return fUpDnKeysIncrement;
         }
         set {
            fUpDnKeysIncrement = value;
         }
      }

      [
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 50),
      Category("Editing"),
      Description("If you set ReadOnlyAllowsEdits to true, the textbox will be readonly but spinners can edit it.")
      ]      
       public override bool ReadOnly {
         get {
            return base.ReadOnly;
         }
         set {
            base.ReadOnly =value;
         }
      }

      protected override string GetKeyFilter() {
         if(AllowNegatives)
            return "1234567890-";
         return "1234567890"; //quickly filters the key down. 
      }

      private Image fSpacer = null; // for positioning

      protected override void CreateChildControls() {
         // Both children are created hidden and without view state; SetupSpinner makes the spinner
         // visible on each request only when its conditions hold.
         fSpacer = new Image();
         Controls.Add(fSpacer);
         fSpacer.Visible = false;
         fSpacer.EnableViewState = false;
         fSpacer.GenerateEmptyAlternateText = true;

         fSpinner = new Spinner(this);
         Controls.Add(fSpinner);
         fSpinner.Visible = false;
         fSpinner.EnableViewState = false;
      }

      protected override void CreateRemainingChildControls() {
         // The base must create its controls first so ID is available for the spinner's "_Spin"
         // ID.
         base.CreateRemainingChildControls();
         SetupSpinner();
      }

      protected override bool TextBoxIsEnclosed(out ContainerMode pContainerMode) {
         pContainerMode = ContainerMode;
         // The container mode is reported even when no spinner shows; the return value alone
         // decides if enclosing happens.
         return fSpinner != null && fSpinner.Visible;
      }

      protected override void RenderAfterTextBox(HtmlTextWriter pWriter, string pMiddleTag, bool pInDesignMode) {
         if(pMiddleTag.Length > 0) pWriter.Write(pMiddleTag);
         if (fSpinner != null && fSpinner.Visible) fSpinner.RenderControl(pWriter);
      }

      protected override void TransferProperties(DataTypeTextBoxAction pAction) {
         base.TransferProperties (pAction);
         // Spinner script finds the textbox by its client ID, so lookup by ID is required when
         // spinners are on.
         if (ShowSpinner)
            pAction.SupportClientSideLookupByID = true;
      }

      protected virtual void SetupSpinner() {
         // All three conditions are needed; otherwise the spinner stays hidden and renders
         // nothing.
         if (ShowSpinner && CanOutputClientSideScripts() && fDESPage.Browser.SupportsSpinners) {
            fSpinner.ID = ID + "_Spin";
            fSpinner.Column1Increment = IncrementValue;
            fSpinner.Visible = true;
            fSpinner.SpinnerFunction = SpinnerFunction.Numeric;
         }
      }

      protected override string KeyCommandFunctionName { get { return "DES_DTTBKCmd"; }}

   
      protected override void MakeKeyCommandsString(MapKeyToCommand pMap) {
         if (UpDnKeysIncrement) {
            pMap.AddCommandKeys("DOWN", (int) KeyCommands.NumDec);
            pMap.AddCommandKeys("UP", (int) KeyCommands.NumInc);
         }
      }


      internal bool UsesTableContainer() {
         DESPage page = Globals.Page;
         TrueBrowser br = page.Browser;
         if (ShowSpinner && page.SpinnerManager.SupportsClientSideScripts(page) && CmdsCanEdit() && ContainerMode != ContainerMode.None) {
            // A percentage width, or a browser with no no-wrap value, needs a table to keep the
            // spinner beside the textbox.
            if (Width.Type == UnitType.Percentage || br.MakeWhiteSpaceNoWrapValue.Length == 0) {
               return true;
            }
         }
         return false;
      }

      protected override bool LoadPostData(string pPostDataKey, NameValueCollection pPostCollection) {
         // The goal here is to make ReadOnly turnoff when ReadOnlyAllowsEdits is true
         // This will allow the base LoadPostData to retrieve the new value.
         bool tSavedReadOnly = ReadOnly;
         // ReadOnly is lifted only for the base post-data read so spinner edits are accepted;
         // finally restores it even if the base throws.
         try {
            if (ReadOnly && ReadOnlyAllowsEdits) {
               ReadOnly = false;
            }
            return base.LoadPostData (pPostDataKey, pPostCollection);
         } finally {
            ReadOnly = tSavedReadOnly;
         }
      }

      protected override void CleanupTextProperty() {
         base.CleanupTextProperty ();
         // Really just need to convert Text to the right format.
         // Its impossible to find errors at this point.
         if (Text.Trim().Length > 0) {
            // The converter from GetDataType("") carries the negative, separator and lead-zero
            // settings, so the text is rewritten in the control's own format.
            BaseNumberDESTypeConverter tType = (BaseNumberDESTypeConverter) GetDataType("");
            try {
                object pValue = tType.ConvertFrom(Text);
               if (pValue != null) {
                    // Convert this to something cleaner and more predictable
                    base.Text = tType.ConvertTo(pValue);
               }

               // The result is cached so GetValue and IsValid skip reparsing; a parse exception
               // caches null, which IsValid reports as invalid.
               fUseSavedValue = true;
               fSavedValue = pValue;
            } catch (Exception) {
               fUseSavedValue = true;
               fSavedValue = null;
            }
         }
      }

      public override object GetValue() {
         // save time if its already processed:
         if (fUseSavedValue)
            return fSavedValue;
         // The first call parses through the base and caches the result until Text is assigned
         // again.
         fSavedValue = base.GetValue();
         fUseSavedValue = true;
         return fSavedValue;
      }

      public override void SetValue(object pValue) {
         // even if its null, all numeric properties are allowed to be a null value. Their form depends
         // on the property.
         base.SetValue (pValue);
         // The assigned value is cached as is, so GetValue returns it even if it is null.
         fSavedValue = pValue;
         fUseSavedValue = true;
      }

      public virtual bool CmdsCanEdit() {
         // Spinners and arrow keys edit only when enabled and either writable or
         // ReadOnlyAllowsEdits is set.
         return Enabled && (!ReadOnly || ReadOnlyAllowsEdits);
      }

      /// <summary>
      /// For the given datatype, returns the general datatype as a string representation. It does its best
      /// to represent a value for its type, using standard conversion methods for that type. This method
      /// requires that pValue be one of the known types for this class, otherwise it throws an exception.
      /// </summary>
      public virtual string ConvertNativeToUnformattedText(object pValue) {
         // make sure its a number value, as we support nulls.
         if (pValue == null) {
            throw new ArgumentException("A null value cannot be converted into a string of the datatype " + DESTypeConverter.DataType.FullName +".");
         }
            
         // IsAssignableFrom is called on the runtime type, so a subtype of the converter's data
         // type is rejected; exact types pass.
         if(pValue.GetType().IsAssignableFrom(DESTypeConverter.DataType)) {
            // The unformatted converter is used so stored limits carry no separators or lead
            // zeros.
            BaseNumberDESTypeConverter tType = GetUnformattedDESTypeConverter();
            string pRetValue = tType.ConvertTo(pValue);
            if (pRetValue != null) {
               return pRetValue;
            }
            throw new ArgumentException("The value cannot be converted into a string of the datatype " + DESTypeConverter.DataType.FullName +".");
         }
         
         throw new ArgumentException("The value is not the datatype " + DESTypeConverter.DataType.FullName +".");
         
      }

      protected abstract BaseNumberDESTypeConverter GetUnformattedDESTypeConverter();


   }
}
