using System;
using System.Collections;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.Globalization;
using System.Resources;
using System.Security.Cryptography;
using System.Text;


namespace GarlaNia.DES {
  /// <summary>
  /// This object defines a C# data type (for example, String).
  /// <para>
  /// It represents the basic functionality necessary to
  /// convert to and from string representations of the object,
  /// compare the object and convert a control's text or postback value
  /// to the object.
  /// </para>
  /// <para>
  /// The user should derive from these classes, implementing
  /// the methods that are virtual or abstract.  The intent is
  /// for the user to implement compare functions
  /// and javascript and for some implementations to support
  /// reformatting the dates or decimals to be compatible with
  /// the HTML5 input types, which is useful for mobile Web apps.
  /// </para>
  /// </summary>
  public class DESTypeConverter : IComparable, ICloneable {
    protected Type fDataType;
    protected IComparer fComparer;
    /// <summary>
    /// Filled on the first GetTypeConverter call and kept for the life of the instance. Setting
    /// DataType later does not clear it, and CopyFrom does not copy it.
    /// </summary>
    protected TypeConverter fTypeConverter;

    protected bool fOmitCultureProperties = false;
    public DESTypeConverter() {
      
    }
    public DESTypeConverter(string pName) {
      Name = pName;
    }

    protected String fName = "";
    /// <summary>
    /// The name used to identify this object.
    /// </summary>
    public string Name {
      get {
        return fName;
      }
      set {
        // Trimmed so names compare without surrounding spaces. A null value throws
        // NullReferenceException.
        fName = value.Trim();
      }
    }

    public Type DataType {
      get {
        return fDataType;
      }
      set {
        fDataType = value;

        // An unnamed converter takes the type's short name, so typeof(DateTime) gives the name
        // "DateTime". Setting DataType to null while the name is empty throws.
        if (fName.Length == 0)
          Name = fDataType.Name;
      }
    }
    protected string  fCSConvertFromFunction = "";
    /// <summary>
    /// This is a C# function that is passed the string from a control property 
    /// (such as TextBox.Text) and must return the native representation of the
    /// data type. This is data from the designer, so it can return null to
    /// indicate do not do this check.
    /// This function should do trimming only if Trim is true.
    /// It also should throw DESTypeConverterException if it can't convert.
    /// <para>Custom code in this function can alter behavior,</para>
    /// </summary>
    public string  CSConvertFromFunction {
      get{
        return fCSConvertFromFunction;
      }
      set{
        fCSConvertFromFunction = value;
      }
    }
    protected string  fCSConvertToFunction = "";
    /// <summary>
    /// This is a C# function is passed the native value and must return its string form.
    /// It cannot access options.Format.
    /// It is permissible for this function to return null, which means that
    /// the formatting will be resolved on a specific error.
    /// <para>Custom code in this function can alter behavior,</para>
    /// </summary>
    public string  CSConvertToFunction {
      get{
        return fCSConvertToFunction;
      }
      set{
        fCSConvertToFunction = value;
      }
    }
    /// <summary>
    /// Defines the IComparer listing the logic to compare two values of
    /// this data type. It compares the form returned by CSConvert-FromFunction().
    /// </summary>
    public System.Collections.IComparer Comparer {
      get {
        return fComparer;
      }
      set {
        fComparer = value;
      }
    }
    protected string  fCSComparerFunction = "";

    /// <summary>
    /// This is the identifying Name of the IComparer implementation that
    /// implements comparing values of this data type.
    /// It compares the form returned by CSConvert-FromFunction().
    /// </summary>
    public string  CSComparerFunction {
      get{
        return fCSComparerFunction;
      }
      set{
        fCSComparerFunction = value;
      }
    }

    protected string fCSConvertFieldToValueFunction = "";
    /// <summary>
    /// This is an optional C# function that takes one parameter: options and returns
    /// a string representation of the form the cpntrol will take during narrative statements.
    /// Reformatting the form of the value
    /// Do not return the value from the control object: options.HoldingFieldObject.
    /// That value will be appended to the form this function returns.
    /// It should take into consideration the culture info and format
    /// supplied by the developer.
    /// This is only used by the Narrative System.
    /// </summary>
    public virtual string CSConvertFieldToValueFunction {
      get {
        return fCSConvertFieldToValueFunction;
      }
      set {
        // A null value throws here, so assign "" to clear the function.
        fCSConvertFieldToValueFunction = value.Trim();
      }
    }

    protected double fOneMultiplier = 1;
    /// <summary>
    /// Defines a multiplier used with CSOneFieldFormula. Use a negative
    /// value do dividing. 
    /// </summary>
    public virtual double OneMultiplier {
      get {
        return fOneMultiplier;
      }
      set {
        fOneMultiplier = value;
      }
    }

    protected double fCSOneMultiplier = 1;
    /// <summary>
    /// Defines a multiplier used with CSOneFieldFormula. Use a negative
    /// value do dividing. 
    /// </summary>
    public virtual double CSOneMultiplier {
      get {
        return fCSOneMultiplier;
      }
      set {
        fCSOneMultiplier = value;
      }
    }

    /// <summary>
    /// By default, it is false, meaning it adds a BrowserScript property
    /// to conditions that reference objects of this data type. If true,
    /// it omits that property and does not add any statements to the
    /// browser code.
    /// Raise this property to true for service-oriented implementations and
    /// others that do not use CultureInfo for internationalization.
    /// This will prevent adding unexpected or unnecessary scripts.
    /// </summary>
    public virtual bool OmitCultureProperties {
      get {
        return fOmitCultureProperties;
      }
      set {
        fOmitCultureProperties = value;
      }
    }

    /// <summary>
    /// Some DESTypeConverter implementations to work with 3rd party
    /// UI components are built specific for a set of controls that 
    /// were tested. However, a general implementation of DESTypeConverter
    /// supports any third party control.
    /// <para>
    /// This property returns true for any DESTypeConverter that supports
    /// any third party control by using a special base class for connecting
    /// with the 3rd party component. It is designed to work on
    /// many components without specific coding.
    /// </para>
    /// </summary>
    public virtual bool SupportsThirdPartyControl {
      get {
        return false;
      }
    }
    #region IComparable Members
    /// <summary>
    /// Kept out of designer serialization and the property grid. The base class always reports 0.
    /// </summary>
    [
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    Browsable(false)
    ]
    internal virtual int ProductLicense {
      get {
        return 0;
      }
    }
    /// <summary>
    /// Compares two DESTypeConverter subclass instances by their naems
    /// </summary>
    public virtual int CompareTo(object pObj) {
      // Names compare case-insensitively, so "Date" and "date" sort as equal. The argument must be
      // a DESTypeConverter: any other type throws InvalidCastException, and null throws.
      return CaseInsensitiveComparer.Default.Compare(Name,((DESTypeConverter) pObj).Name);
    }

    #endregion

    public override bool Equals(object pObj) {
      // Equality follows CompareTo. Two converters whose names differ only in case are equal,
      // whatever their classes.
      return (CompareTo(pObj) == 0);
    }

    public override int GetHashCode() {
      return Name.GetHashCode();
    }

    #region Reformatting Support methods
    /// <summary>
    /// This is used when the DESTypeConverter wants to implement reformatting that is
    /// specific to a CultureInfo in options.CultureInfo. Add client-side properties 
    /// needed in the class that is deriving from DESTypeConverter to implement
    /// this feature. The generated code must be an object that implements
    /// the ValidationType enumeration in global.js.
    /// </summary>
    /// <param name="pCondition">the condition declaring this converter and it's target control</param>
    /// <param name="pScriptBuilder">ScriptBuilder for statements</param>
    public virtual void AddCultureProperties (BaseCondition pCondition, ScriptBuilder pScriptBuilder) {
    }

    /// <summary>
    /// This is used when the DESTypeConverter wants to implement reformatting that is
    /// specific to a CultureInfo in options.CultureInfo. Add client-side properties 
    /// needed in the class that is deriving from DESTypeConverter to implement
    /// this feature. The generated code must be an object that implements
    /// the ValidationType enumeration in global.js.
    /// </summary>
    /// <param name="pCondition">the condition declaring this converter and it's target control</param>
    /// <param name="pScript">StringBuilder for statements</param>
    [Obsolete("Switch the second parameter to a GarlaNia.DES.ScriptBuilder and ask GarlaNia for conversion directions.", true)]
    public virtual void AddCultureProperties(BaseCondition pCondition, StringBuilder pScript) {
    }

    /// <summary>
    /// This is used when when you change the formatting of user inputs 
    /// to make a common HTML5 input type, such as "date" or "number". 
    /// If so, add client-side properties 
    /// needed in the class that is deriving from DESTypeConverter to implement
    /// this feature. The generated code must be an object that implements
    /// one of the DateObjectReformatter or NumericReformatter objects in
    /// Reformatters.js.
    /// <para>
    /// The code should only (not always) be added if pCondition.Options.UseInputHTML5 == true.
    /// </para>
    /// </summary>
    /// <param name="pCondition">the condition declaring this converter and it's target control</param>
    /// <param name="pScriptBuilder">ScriptBuilder for statements</param>
    public virtual void AddReformatterProperties (BaseCondition pCondition, ScriptBuilder pScriptBuilder) {
    }

    /// <summary>
    /// This is used when when you change the formatting of user inputs 
    /// to make a common HTML5 input type, such as "date" or "number". 
    /// If so, add client-side properties 
    /// needed in the class that is deriving from DESTypeConverter to implement
    /// this feature. The generated code must be an object that implements
    /// one of the DateObjectReformatter or NumericReformatter objects in
    /// Reformatters.js.
    /// <para>
    /// The code should only (not always) be added if pCondition.Options.UseInputHTML5 == true.
    /// </para>
    /// </summary>
    /// <param name="pCondition">the condition declaring this converter and it's target control</param>
    /// <param name="pScript">StringBuilder for statements</param>
    public virtual void AddReformatterProperties(BaseCondition pCondition, StringBuilder pScript) {
    }
    #endregion

    /// <summary>
    /// Returns the framework's TypeConverter subclass instance that can convert between the DataType and strings.
    /// This is useful in PropertyDescriptors to support the DataType property; it returns
    /// the TypeConverter that works with the framework's Globalization namespace that DESTypeConvert uses.
    /// </summary>
    public virtual TypeConverter GetTypeConverter() {
      // TypeDescriptor.GetConverter throws ArgumentNullException when DataType has not been set.
      if (fTypeConverter == null) {
        fTypeConverter = TypeDescriptor.GetConverter(DataType);
        if (fTypeConverter == null)
          throw new DESException("There is no TypeConverter defined for the DataType in the DESTypeConverter " + Name + ".");
      }
      return fTypeConverter;
    }


    /// <summary>
    /// Converts a string to the DataType supported by this evaluator to
    /// do a common to-native conversion of many string formats for the DataType of this class. 
    /// It will not throw an exception when it cannot convert.
    /// </summary>
    /// <param name="pValue">The string to convert</param>
    /// <returns>Native value or null if the value is not of this DataType</returns>
    public virtual Object ConvertFrom(Object pValue) {
      // This call sits outside the try, so a missing converter or DataType still throws. Only
      // conversion failures below become null.
      TypeConverter lConverter = GetTypeConverter();
      try {
        // A null pValue throws here and is caught, so null input also returns null. Callers cannot
        // tell it apart from a failed conversion.
        Type lDataType = pValue.GetType();
        if (lDataType == DataType) {
          return pValue;
        }

        // .NET can convert value types with Convert.ChangeType
        if (!(pValue is string) && lDataType.IsValueType && lDataType.IsPrimitive) {
           return Convert.ChangeType(pValue, DataType);
        }

        // Strings and other types are parsed with the page's culture, so the same text can convert
        // differently per culture.
        return fTypeConverter.ConvertFrom(null, Globals.Page.CultureInfo, pValue);
      }
      catch(Exception) {
        return null;
      }
    }

    /// <summary>
    /// Converts a value of this object's DataType (e.g. a DateTime object
    /// for the DataType "DateTime") to
    /// a string representation appropriate for the CultureInfo
    /// specified in options.CultureInfo. This is functionality-specific
    /// to the framework.
    /// </summary>
    /// <param name="pValue">The value of the DataType assigned to this object</param>
    /// <returns>The string representation that will satisfy ConvertFrom() with the CultureInfo in pOptions.</returns>
    public virtual String ConvertTo(Object pValue) {
      // Called only to make sure fTypeConverter is filled before use.
      GetTypeConverter();

      // no DESException outside framework support that uses Globals.Page
      try {
        // No culture is passed here, unlike ConvertFrom, so the converter's default culture
        // handling applies. Any failure returns null instead of throwing.
        return (string) fTypeConverter.ConvertTo(pValue, typeof(String));
      }
      catch(Exception) {
        return null;
      }
    }

    /// <summary>
    /// Validates that the pValue is of the same type as
    /// this instance.
    /// </summary>
    public virtual bool CanConvertTo(Object pValue) {
      GetTypeConverter();
      // Exceptions are not caught here. A null pValue throws.
      return  fTypeConverter.CanConvertFrom(pValue.GetType());
    }

    /// <summary>
    /// Many objects will have a way to convert to a double to help with
    /// calculations. Override and implement this method.
    /// </summary>
    /// <returns>a double representation for calculations</returns>
    public virtual double ConvertNativeToDouble(Object pValue) {
      // Boxed doubles skip Convert. Anything else must be IConvertible, and a null reference
      // converts to 0.
      if (pValue is double) return (double) pValue;

      try {
        return System.Convert.ToDouble(pValue);
      }
      catch (Exception) {
        // The original exception is replaced by a DESException that names only the value.
        throw new DESException("Could not convert " + pValue.ToString() + " to a double.");
      }
    }

    /// <summary>
    /// Internationalize the string.
    /// </summary>
    public virtual string Internationalize(string pOrig) {
      // Makes a round trip: text to native and back to text in the formatting ConvertTo produces.
      // Unparsable text gives "???". The result can still be null if ConvertTo fails.
      object lVal = ConvertFrom(pOrig);
      if (lVal != null) {
        return this.ConvertTo(lVal);
      }
      return "???";
    }

    public virtual bool TestThirdPartyControl(System.Web.UI.Control pControl) {
      return false;
    }

    public virtual object GetControlValue (System.Web.UI.Control pControl, bool pTrimString) {
      string lText = BaseCondition.GetControlTextValue(pControl, pTrimString);
      // Blank text throws. Text that is not blank but cannot be converted returns null through
      // ConvertFrom.
      if (lText.Length == 0)
        throw new DESException ("Value is blank. Cannot convert.");
      return this.ConvertFrom(lText);
    }

    public virtual string GetControlHookupMethod(System.Web.UI.Control pControl) {
      return "";
    }
    public virtual string GetChildMethod(System.Web.UI.Control pControl) {
      return "";
    }

    public virtual void TransferPropertiesFromControl(System.Web.UI.Control pControl, BaseValidatorAction pAction, int pControlCount) {
    }
    #region ICloneable members
    /// <summary>
    /// Clones this into a new instance.
    /// </summary>
    public virtual Object Clone() {
      // Derived classes need a public parameterless constructor for Activator.CreateInstance.
      DESTypeConverter lNew = (DESTypeConverter) Activator.CreateInstance(GetType());
      lNew.CopyFrom(this);

      return lNew;
    }

    /// <summary>
    /// Used by Clone() to move most of the property values.
    /// </summary>
    public virtual void CopyFrom(DESTypeConverter pSource) {
      // OmitCultureProperties and the cached TypeConverter are not copied.
      this.CSComparerFunction = pSource.CSComparerFunction;
      this.CSConvertFromFunction = pSource.CSConvertFromFunction;
      this.CSConvertToFunction = pSource.CSConvertToFunction;
      this.CSConvertFieldToValueFunction = pSource.CSConvertFieldToValueFunction;
      this.CSOneMultiplier = pSource.CSOneMultiplier;
      this.Comparer = pSource.Comparer;
      // DataType is assigned before Name so that the copied Name replaces any name the DataType
      // setter filled in.
      this.DataType = pSource.DataType;
      this.Name = pSource.Name;
      this.OneMultiplier = pSource.OneMultiplier;
    }
    #endregion

    /// <summary>
    /// Base class does nothing. Derived classes define JavaScript stored in objects of the Page class.
    /// </summary>
    public virtual void DefineJavaScript(DESPage pPage) {
    }

    /// <summary>
    /// Converts the native to a string program for this specific converter.
    /// </summary>
    public static string NativeToString(string pDataType, object pValue) {
      // A null pDataType throws NullReferenceException before this check.
      if (pDataType.Length == 0)
        throw new System.ArgumentException("DataType must be assigned.", "DataType");
      if (pValue == null)
        throw new System.ArgumentException("Value must not be null.", "Value");

      // The converter is looked up by its registered name, not by a .NET type.
      DESTypeConverter lEval = Globals.DataTypes.Find(pDataType);
      if (lEval == null)
        throw new DESException("Cannot find the DESTypeConverter named '" + pDataType + "' in the DES.config or custom.DES.config files.");
      string lString = lEval.ConvertTo(pValue);
      // ConvertTo signals failure with null. It becomes an exception here, so callers get either a
      // string or a DESException.
      if (lString == null)
        throw new DESException("Could not convert the value using the " + lEval.GetType().FullName);
      return lString;
    }

    /// <summary>
    /// Converts a native value to a string for this class's DataType.
    /// </summary>
    public static string NativeToString(IDESTypeConverter pEvaluator, object pValue) {
      DESTypeConverter lEval = pEvaluator.DESTypeConverter;
      if (lEval == null)
        throw new DESException("The class [" + pEvaluator.GetType().FullName + "] does not have a DESTypeConverter, which is requird for conversion. Do not use this object to convert to a string.");
      // Same rule as the name-based overload: a null string from ConvertTo becomes a DESException.
      string lString = lEval.ConvertTo(pValue);
      if (lString == null)
        throw new DESException("Could not convert the value using the " + lEval.GetType().FullName);
      return lString;
    }

    /// <summary>
    /// Converts a string program to a native value using a DESTypeConverter derived object named by its data type. It should be registered
    /// </summary>
    /// <param name="pTrim">If true, it trims the exterior whitespace and returns the object. False leaves the whitespace</param>
    public static object StringToNative(string pDataType, string pValue, bool pTrim) {
      if (pDataType.Length == 0)
        throw new System.ArgumentException("DataType must be assigned.", "DataType");
      if (pValue == null)
        throw new System.ArgumentException("Value must not be null.", "Value");

      // Create the DESTypeConverter implementation

      DESTypeConverter lEval = Globals.DataTypes.Find(pDataType);
      if (lEval == null)
        throw new DESException("Cannot find the DESTypeConverter named '" + pDataType + "' in the DES.config or custom.DES.config files.");

      // Trimming happens after the null check, so only non-null text reaches Trim.
      if (pTrim)
        pValue = pValue.Trim();

      object lNative = lEval.ConvertFrom(pValue);
      // A null from ConvertFrom covers every failure, including text that is not of this DataType.
      if (lNative == null)
        throw new DESException("Could not convert the string to its native type using the " + lEval.GetType().FullName);

      return lNative;
    }

    /// <summary>
    /// Converts a string program to a native value using a specified DESTypeConverter 
    /// </summary>
    /// <param name="pTrim">If true, it trims the exterior whitespace and returns the object. False leaves the whitespace</param>
    public static object StringToNative(IDESTypeConverter pEvaluator, string pValue, bool pTrim) {
      DESTypeConverter lEval = pEvaluator.DESTypeConverter;
      if (lEval == null)
        throw new DESException("The class [" + pEvaluator.GetType().FullName + "] does not have a DESTypeConverter, which is requird for conversion. Do not use this object to convert to a string.");

      // A null pValue with pTrim true throws NullReferenceException here. With pTrim false it
      // reaches ConvertFrom, returns null, and raises the DESException below.
      if (pTrim)
        pValue = pValue.Trim();

      object lNative = lEval.ConvertFrom(pValue);
      if (lNative == null)
        throw new DESException("Could not convert the value using the " + lEval.GetType().FullName);

      return lNative;
    }

    /// <summary>
    /// Only used by Narrative Statements. Returns the word to use to identify the units for the
    /// result of an Evaluation that obtains the differenece between two values. For example,
    /// dates differences might use the word "days".
    /// </summary>
    public virtual string GetDifferenceUnitsLabel() {
      // An empty string means no units word is used.
      return "";
    }
  }
}
