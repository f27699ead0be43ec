using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;

namespace GarlaNia.DES
{
  #region BASE COLLECTIONS
  public class NameObjectCollection : System.Collections.Specialized.NameObjectCollectionBase
  {
    #region CONSTRUCTORS
    public NameObjectCollection()
    {
    }
    public NameObjectCollection(int pCapacity) : base(pCapacity) { }

    /// <summary>
    /// Meets the Serializable requirement for a class.
    /// </summary>
    public NameObjectCollection(System.Runtime.Serialization.SerializationInfo pInfo, System.Runtime.Serialization.StreamingContext pContext)
      : base(pInfo, pContext)
    {
    }
    #endregion

    #region PROPERTIES
    /// <summary>
    /// Get an object based on its index (not name).
    /// </summary>
    public object this[int pIndex]
    {
      get
      {
        return Get(pIndex);
      }
    }

    /// <summary>
    /// Get or set an object.
    /// </summary>    
    public object this[string pName]
    {
      get
      {
        return Get(pName);
      }
      set
      {
        Set(pName, value);
      }
    }
    #endregion

    #region PUBLIC MEMBERS
    public virtual void Add(string pName, object pValue)
    {
      ValidateType(pValue);
      BaseAdd(pName, pValue);
    }

    public virtual void Clear()
    {
      BaseClear();
    }

    public virtual object Get(int pIndex)
    {
      return BaseGet(pIndex);
    }

    public virtual object Get(string pName)
    {
      return BaseGet(pName);
    }

    public virtual string[] GetAllKeys()
    {
      return BaseGetAllKeys();
    }

    public virtual object[] GetAllValues()
    {
      return BaseGetAllValues();
    }

    public virtual object[] GetAllValues(Type pType)
    {
      return BaseGetAllValues(pType);
    }

    public virtual string GetKey(int pIndex)
    {
      return BaseGetKey(pIndex);
    }

    public virtual bool HasKeys()
    {
      return BaseHasKeys();
    }

    public virtual void Remove(string pName)
    {
      BaseRemove(pName);
    }
    public virtual void RemoveAt(int pIndex)
    {
      BaseRemoveAt(pIndex);
    }
    public virtual void Set(int pIndex, object pValue)
    {
      ValidateType(pValue);
      BaseSet(pIndex, pValue);
    }
    public virtual void Set(string pName, object pValue)
    {
      ValidateType(pValue);
      BaseSet(pName, pValue);
    }

    #region OVERRIDABLE
    /// <summary>
    /// A NameObjectCollection can contain any type of object. However, you want to
    /// limit it to a specific object. Override this function to limit what types of
    /// objects can be contained in this collection. Throw an exception if the object
    /// is not what we expect.
    /// </summary>
    /// <param name="pValue"></param>
    protected virtual void ValidateType(object pValue)
    { }
    #endregion
    #endregion
  }
  #endregion

  /// <summary>
  /// DESTypeConverter can exist in an instance-mode or shared mode.
  /// </summary>
  public class DESTypeConverterCollection : NameObjectCollection
  {
    #region CONSTRUCTORS
    public DESTypeConverterCollection() { }
    #endregion

    #region OVERRIDABLE
    /// <summary>
    /// A NameObjectCollection can contain any type of object. However, you want to
    /// limit it to a specific object. Override this function to limit what types of
    /// objects can be contained in this collection.
    /// </summary>
    /// <param name="pValue"></param>
    protected override void ValidateType(object pValue)
    {
      if (!(pValue is DESTypeConverter))
      {
        // Called before throwing so that type mismatches caused by the designer can be handled.
        // Any non-converter value still ends in an ArgumentException.
        GarlaNia.DES.Globals.CheckForVSDesignModeBug(pValue, typeof(GarlaNia.DES.DESTypeConverter));

        throw new ArgumentException("The object passed is not a DESTypeConverter.");
      }
    }
    #endregion

    #region PUBLIC MEMBERS
    /// <summary>
    /// Return the DESTypeConverter object with the Name of pName.
    /// </summary>
    /// <param name="pName"></param>
    public DESTypeConverter Find(string pName)
    {
      // A missing name yields null rather than an exception, because the name indexer returns null
      // for an unknown key.
      object result = this[pName];
      if (result != null)
        return (DESTypeConverter)result;
      return null;
    }
    #endregion
  }
  #region DATE
  /// <summary>
  /// The type converter is a date. 
  /// </summary>
  public class DateDESTypeConverter : DESTypeConverter
  {
    #region CONSTRUCTORS
    public DateDESTypeConverter() : base() 
    {
      fName = "Date";
      Init();
    }
    public DateDESTypeConverter(string pName)
      : base()
    {
      Name = pName;
      Init();
    }
    protected void Init()
    {
      DataType = typeof(System.DateTime);
      CSConvertFromFunction = "DES_DateConv";
      CSConvertToFunction = "DES_DateFmt";
      // Client-side dates count in milliseconds and server-side dates in ticks. The two
      // multipliers each express one day in their own unit.
      CSOneMultiplier = 86400000d;
      OneMultiplier = (double)System.TimeSpan.TicksPerDay;
    }
    #endregion

    #region PUBLIC MEMBERS
    #region JAVASCRIPT
    /// <summary>
    /// Needed to add the JS file with DES_PreCacheDateInfo
    /// </summary>
    /// <param name="pPage"></param>
    public override void DefineJavaScript(DESPage pPage)
    {
      base.DefineJavaScript(pPage);
      
      pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.MoreTypeConverters);
    }

    public override void AddCultureProperties(BaseCondition pCondition, ScriptBuilder pScriptBuilder)
    {
      pCondition.DESPage.MoreCultureInfo.Include(ClientSideCultureInfo.Feature.ShortDate);
      // The client receives the date interval as a fixed value of 1.
      pScriptBuilder.RegisterValue("RdIvl", 1);            
    }
    public override void AddReformatterProperties(BaseCondition pCondition, ScriptBuilder pScriptBuilder)
    {
      pCondition.DESPage.MoreCultureInfo.Include(ClientSideCultureInfo.Feature.ShortDate);
      pCondition.DESPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.DateTimeCommon);
      base.AddReformatterProperties(pCondition, pScriptBuilder);
    }
    #endregion
    #region DESTypeConverter MEMBERS
    public override object ConvertFrom(object pValue)
    {
      try
      {
        System.Globalization.DateTimeFormatInfo dtfi = GarlaNia.DES.Globals.Page.CultureInfo.DateTimeFormat;

        // Parsing uses the page culture's date format. Any failure, including a null or non-date
        // input, is reported as null.
        return System.Convert.ToDateTime(pValue, dtfi);

      }
      catch (System.Exception)
      {      
        return null;
      }
    }
    public override string ConvertTo(object pValue)
    {
      System.Globalization.DateTimeFormatInfo dtfi = GarlaNia.DES.Globals.Page.CultureInfo.DateTimeFormat;
      // An Int64 is taken as a tick count, matching the tick units used by ConvertNativeToDouble
      // and OneMultiplier.
      if (pValue is System.Int64)
      {
        System.DateTime result = new DateTime((long)pValue);
        return result.ToString(dtfi.ShortDatePattern);
      }
      return ((DateTime)pValue).ToString(dtfi.ShortDatePattern);      
    }
    public override bool CanConvertTo(object pValue)
    {
      if (pValue is System.DateTime)
        return true;
      if (pValue is System.Int64) //For Ticks
        return true;
      return false;
    }
    public override double ConvertNativeToDouble(object pValue)
    {
      if (pValue is System.DateTime)
        return (double)((DateTime)pValue).Ticks;
      return base.ConvertNativeToDouble(pValue);
    }
    #endregion
    public override string GetDifferenceUnitsLabel()
    {
      return "Day";
    }
    #endregion
  }
  #endregion

  #region BASE NUMBERS
  public class BaseNumberDESTypeConverter : DESTypeConverter
  {
    #region FIELDS
    protected bool fShowThousandsSeparator = false;
    protected bool fAllowNegatives = true;
    #endregion

    #region CONSTRUCTORS
    public BaseNumberDESTypeConverter()
      : base()
    { }

    public BaseNumberDESTypeConverter(string pName) : base()
    { 
      Name = pName;
    }
    #endregion

    #region PROPERTIES
    /// <summary>
    /// Determines if it will accept strings with negative segment. If false, any string with a negative symbol will cause the 
    /// Conversion to fail.
    /// </summary>
    public virtual bool AllowNegatives
    {
      get
      {
        return fAllowNegatives;
      }
      set {
        fAllowNegatives = value;
      }
    }
    /// <summary>
    /// Determines if the convert will check for a thousands operand. When off, any such formatting will
    /// Make the string fail conversion.
    /// </summary>
    public virtual bool ShowThousandsSeparator
    {
      get
      {
        return fShowThousandsSeparator;
      }
      set
      {
        fShowThousandsSeparator = value;
      }
    }
    #endregion

    #region PUBLIC METHODS
    public override object ConvertFrom(object pValue)
    {
      object result = null;
      try
      {
        if (pValue is string)
        {
          // Strips the permitted formatting before conversion. A subclass may return null to
          // reject the text, and the null check below then short-circuits.
          pValue = CleanupString((string)pValue, GarlaNia.DES.Globals.Page.CultureInfo.NumberFormat);
        }

        if (pValue == null)
          return null;

        result = base.ConvertFrom(pValue);

        //2.0.6: Handle a return value of null
        if (!this.fAllowNegatives && result != null && ((IComparable)result).CompareTo(Zero) < 0 )
          result = null ;
      }
      catch (System.Exception)
      {
        result = null;
      }
      return result;
      
    }

    /// <summary>
    /// Get the object equal to 0.
    /// </summary>
    protected virtual object Zero
    {
      get
      {
        return 0; 
      }
    }

    /// <summary>
    /// Called during conversion from string to a value to remove formatting that is allowed.
    /// Override this to remove different formatting.
    /// </summary>
    /// <param name="pValue"></param>
    public virtual string CleanupString(string pValue, System.Globalization.NumberFormatInfo pNFI)
    {

      if (pNFI.NumberGroupSeparator.Length > 0)
      {
        pValue = pValue.Replace(pNFI.NumberGroupSeparator, ""); //allow different cultures
        // Character 160 is a no-break space. When the culture groups with it, ordinary spaces are
        // removed too, because typed or browser-altered text may carry a plain space instead.
        if (System.Convert.ToInt32(pNFI.NumberGroupSeparator[0]) == 160)
        {
          pValue = pValue.Replace(" ", ""); //2.0.5 fixes convert error
        }

      }
      return pValue;
    }
    public override void TransferPropertiesFromControl(System.Web.UI.Control pControl,
      BaseValidatorAction pAction, int pControlCount)
    {
      if (pControl is BaseNumberTextBox)
      {
        BaseNumberTextBox numCtl = (BaseNumberTextBox) pControl;
        if (pAction.Condition is BaseRangeCondition)
        {
          BaseRangeCondition rangeCondition = (BaseRangeCondition)pAction.Condition;
          // Range limits from the control are copied only when the condition leaves them empty, so
          // explicit condition values win.
          if (rangeCondition.Minimum.Length == 0 && numCtl.MinValue.Length > 0) 
            rangeCondition.Minimum = numCtl.MinValue;
          if (rangeCondition.Maximum.Length == 0 && numCtl.MaxValue.Length > 0) 
            rangeCondition.Maximum = numCtl.MaxValue;
        }
        else if (numCtl.DataTypeCheckReportsRangeErrors && pAction.Condition is BaseDataTypeCheckCondition)
        {
          BaseDataTypeCheckCondition datatypecheck = (BaseDataTypeCheckCondition)pAction.Condition;
          if (datatypecheck.Minimum.Length == 0 && numCtl.MinValue.Length > 0) 
            datatypecheck.Minimum = numCtl.MinValue;
          if (datatypecheck.Maximum.Length == 0 && numCtl.MaxValue.Length > 0) 
            datatypecheck.Maximum = numCtl.MaxValue;
        }

      }

    }

    public override void AddCultureProperties(BaseCondition pCondition, ScriptBuilder pScriptBuilder)
    {
      pScriptBuilder.RegisterBoolAsInt("Neg", fAllowNegatives);
      // Grouping is announced to the client only when it is requested and the culture actually has
      // a group separator.
      pScriptBuilder.RegisterBoolAsInt("ShowTS", this.fShowThousandsSeparator && SupportsThousandsSeparator());
    }

    protected virtual bool SupportsThousandsSeparator()
    {
      return GarlaNia.DES.Globals.Page.CultureInfo.NumberFormat.NumberGroupSeparator.Length > 0;
    }
    #endregion
    public override void CopyFrom(DESTypeConverter pSource)
    {
      base.CopyFrom (pSource);
      AllowNegatives = ((BaseNumberDESTypeConverter) pSource).AllowNegatives;
      ShowThousandsSeparator = ((BaseNumberDESTypeConverter)pSource).ShowThousandsSeparator;
    }
  }
  #endregion
  #region BASE DECIMAL
  public class BaseDecimalDESTypeConverter : BaseNumberDESTypeConverter
  {
    #region FIELDS
    protected bool fAcceptPeriodAsDecimalSeparator = false;
    #endregion

    #region CONSTRUCTORS
    public BaseDecimalDESTypeConverter()
      : base()
    { }

    public BaseDecimalDESTypeConverter(string pName)
      : base()
    {
      this.Name = pName;
    }
    #endregion

    #region PROPERTIES
    /// <summary>
    /// Determines if the convert will allow a period to be the decimal separator.
    /// Normally, the decimal separator is determined by the culture. 
    /// </summary>
    public virtual bool AcceptPeriodAsDecimalSeparator
    {
      get
      {
        return fAcceptPeriodAsDecimalSeparator;
      }
      set
      {
        fAcceptPeriodAsDecimalSeparator = value;
      }
    }
    #endregion
    #region PUBLIC MEMBERS
    public virtual bool UsePeriodAsDecimalSeparator()
    {
      if (AcceptPeriodAsDecimalSeparator)
      {
        // The answer is true only when a period is not already the culture's decimal mark, so no
        // substitution is needed in cultures that use ".".
        if (CurrencyFormatting())
          return GarlaNia.DES.Globals.Page.CultureInfo.NumberFormat.CurrencyDecimalSeparator != ".";
        else
          return GarlaNia.DES.Globals.Page.CultureInfo.NumberFormat.NumberDecimalSeparator != ".";
      }
      return false;
    }
    /// <summary>
    /// Override in derived class that handles currency format.
    /// </summary>
    public virtual bool CurrencyFormatting()
    {
      return false;
    }

    public override string CleanupString(string pValue, System.Globalization.NumberFormatInfo pNFI)
    {
      pValue = ReplacePeriodChar(pValue, pNFI);
      pValue = base.CleanupString(pValue, pNFI);
      return pValue;

    }

    protected virtual string ReplacePeriodChar(string pValue, System.Globalization.NumberFormatInfo pNFI)
    {
      // The period is rewritten only when AcceptPeriodAsDecimalSeparator is set, the culture's
      // decimal mark is not ".", and the text contains a period.
      if (UsePeriodAsDecimalSeparator() && pValue.IndexOf(".") > -1)
      {
        // We convert the user's period values into the decimal symbol so
        // it can be translated.
        // We have to check if the source has something that uses a period as its number group character.
        // For instance, grouping is 12.312.123.12 and decimal separator is , 
        // In this code, we would convert 22.12 into 22,12. There is an ambiguity. Is it 22,000.12 or 22.12?
       
        // The AddThousandsSeparator flag does not count here becaues our convert could convert it anyway.

        // When true, the periods are replaced by the decimal separator.
        bool abort = false;

        string decimalname = CurrencyFormatting() ? pNFI.CurrencyDecimalSeparator : pNFI.NumberDecimalSeparator;
        if (decimalname.Length > 0 && decimalname != ".")
        { 
          // Only the first character of a multi-character decimal separator is used for detection
          // and replacement.
          decimalname = decimalname[0].ToString();
          // If the culture's own decimal mark already appears, periods are left alone and the text
          // is treated as culture-formatted.
          if (pValue.IndexOf(decimalname) == -1)
          {
            // The decimal separator is not in the numeric string.
            // When the number group sep isn't a period, the period can only be the decimal separator.
          
            string numbergrp = CurrencyFormatting() ? pNFI.CurrencyGroupSeparator : pNFI.NumberGroupSeparator;
            if (numbergrp != ".")
            {
              abort = true;
            }
            else
            {
            // The number group sep is a period. Only a single period is treated
            // as the decimal separator. Several periods are taken as groups.

              int pos = pValue.IndexOf(numbergrp);
              int deciIdx = pValue.LastIndexOf(numbergrp);
              

              // With "." as the group mark, exactly one period is read as a decimal point.
              // Example: "22.12" becomes "22,12", while "1.234.567" keeps its periods as groups.
              if (pos == -1 || pos == deciIdx)  
                abort = true;
            }

            if (abort)
              pValue = pValue.Replace(".", decimalname);
          }

        }

      }
      return pValue;
    }

    public override void AddCultureProperties(BaseCondition pCondition, ScriptBuilder pScriptBuilder)
    {
      base.AddCultureProperties(pCondition, pScriptBuilder); 
      
      pScriptBuilder.RegisterTrueAsOne("Per",  UsePeriodAsDecimalSeparator());
    }
    #endregion
    public override bool CanConvertTo(object pValue)
    {
      if (pValue is System.Double ||
          pValue is System.Decimal ||
          pValue is System.Single)
        return true;
      return false;
    }

    public override void CopyFrom(DESTypeConverter pSource)
    {
      base.CopyFrom (pSource);
      AcceptPeriodAsDecimalSeparator = ((BaseDecimalDESTypeConverter)pSource).AcceptPeriodAsDecimalSeparator;
    }
  }
  #endregion

  #region CURRENCY
  public class CurrencyDESTypeConverter : BaseDecimalDESTypeConverter
  {
    #region FIELDS
    protected bool fUseCurrencySymbol = false;
    protected bool fHideDecimalWhenZero = false;
    protected bool fWholeNumbersOnly = false;
    protected bool fUseDecimalDigits = true;
    #endregion

    #region CONSTRUCTORS
    public CurrencyDESTypeConverter() : base()
    {
      Init(false, false, "Currency");
    }

    public CurrencyDESTypeConverter(bool pUseCurrencySymbol)
      : base()
    {
      Init( pUseCurrencySymbol, false, pUseCurrencySymbol ? "Currency with symbol" : "Currency" );
    }

    public CurrencyDESTypeConverter(bool pUseCurrencySymbol, bool pUseDecimalDigits, string pName)
      : base()
    {
      this.Init(pUseCurrencySymbol, pUseDecimalDigits, pName);
    }

    protected void Init(bool pUseCurrencySymbol, bool pUseDecimalDigits, string pName)
    {
      Name = pName;
      fUseCurrencySymbol = pUseCurrencySymbol;
      fUseDecimalDigits = pUseDecimalDigits;
      DataType = typeof(double);
      CSConvertFromFunction = "DES_CurrencyConv";
      CSConvertToFunction = "DES_CurrFmt";
    }
    #endregion

    #region PROPERTIES
    /// <summary>
    /// Determines if the currency symbol can appear in the text.
    /// </summary>
    [Category("Behavior"), Description("Determines if the currency symbol can appear in the text.")]
    public bool UseCurrencySymbol
    {
      get
      {
        return fUseCurrencySymbol;
      }
      set
      {
        fUseCurrencySymbol = value;
      }
    }

    /// <summary>
    /// When false, this range control will accept a currency value without its decimal part.
    /// For instance, $20 or $20.00.
    /// </summary>
    public bool UseDecimalDigits
    {
      get
      {
        return fUseDecimalDigits;
      }
      set
      {
        fUseDecimalDigits = value;
      }
    }

    /// <summary>
    /// When true, any values that can round as a whole currency number, will remove their decimal part.
    /// For instance, 20.00 will become 20. But 20.25 will stay as is. 
    /// </summary>
    public bool HideDecimalWhenZero
    {
      get
      {
        return fHideDecimalWhenZero;
      }
      set
      {
        fHideDecimalWhenZero = value;
      }
    }

    /// <summary>
    /// Require that the user only enters whole number currency values.
    /// NOTE: This will also affect converting the number back to a string. Any whole number values would still get a decimal, recognizing
    /// that the value came from a numeric source and not a string source.
    /// </summary>
    public virtual bool WholeNumbersOnly
    {
      get
      {
        return fWholeNumbersOnly;
      }
      set
      {
        fWholeNumbersOnly = value;
      }
    }
    #endregion
    #region OVERRIDDEN
    protected override object Zero
    {
      get
      {
        return 0d;
      }
    }

    #endregion

    #region PUBLIC METHODS
    #region JAVASCRIPT
    /// <summary>
    /// Needed to add the JS file with DES_PreCacheCultureInfo
    /// </summary>
    /// <param name="pPage"></param>
    public override void DefineJavaScript(DESPage pPage)
    {
      base.DefineJavaScript(pPage);

      pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.MoreTypeConverters);
    }

    public override void AddCultureProperties(BaseCondition pCondition, ScriptBuilder pScriptBuilder)
    {
      base.AddCultureProperties(pCondition, pScriptBuilder);
      pCondition.DESPage.MoreCultureInfo.Include(ClientSideCultureInfo.Feature.Currency);
      if (WholeNumbersOnly)
        pScriptBuilder.RegisterValue("CDDig", 0);
      //2.0.6: we need to block decimals if UseDecimalDigits is false.
      else if (!UseDecimalDigits)
        pScriptBuilder.RegisterValue("CDDig", 99); 
      pScriptBuilder.RegisterBoolAsInt("Sym", UseCurrencySymbol);
    }

    public override void AddReformatterProperties(BaseCondition pCondition, ScriptBuilder pScriptBuilder)
    {
      base.AddReformatterProperties(pCondition, pScriptBuilder);
      pCondition.DESPage.MoreCultureInfo.Include(ClientSideCultureInfo.Feature.Currency);
      pScriptBuilder.RegisterBoolAsInt("wno", WholeNumbersOnly);
      pScriptBuilder.RegisterValue("hidezero", HideDecimalWhenZero);
    }
    #endregion
    protected override bool SupportsThousandsSeparator()
    {
      return GarlaNia.DES.Globals.Page.CultureInfo.NumberFormat.CurrencyGroupSeparator.Length > 0;
    }

    public override bool CurrencyFormatting()
    {
      return true;
    }
    public override object ConvertFrom(object pValue)
    {
      try
      {
        // Period handling is applied here because CleanupString is overridden to do nothing. A
        // non-string input makes the cast throw, and the catch turns that into null.
        pValue = ReplacePeriodChar((string)pValue, GarlaNia.DES.Globals.Page.CultureInfo.NumberFormat); 
        double result = 0;
        if (UseCurrencySymbol)
        {
          // NumberStyles.Currency admits the currency symbol, grouping and parentheses. The other
          // branch uses default double parsing with the page number format.
          result = Double.Parse((string)pValue, System.Globalization.NumberStyles.Currency, GarlaNia.DES.Globals.Page.CultureInfo.NumberFormat);
        }
        else
        {
          result = Double.Parse((string)pValue, GarlaNia.DES.Globals.Page.CultureInfo.NumberFormat);
        }
        // A negative result yields null, the same as a parse failure.
        if (!fAllowNegatives && result < 0)
          return null;
        return result;
      }
      catch (System.Exception)
      {
        return null;
      }
    }

    public override string CleanupString(string pValue, System.Globalization.NumberFormatInfo pNFI)
    {
      return pValue;      //we do nothing because ConvertFrom already preprocesses the string
    }

    public override string ConvertTo(object pValue)
    {
      decimal v = System.Convert.ToDecimal(pValue);
      
      if (!fAllowNegatives && v < 0) 
        return null;

      decimal checkVal = System.Math.Abs(v);

      //Create a culture based on Page.CurrentCulture, but with decimal point set to 0
      //  and groups separator blank
      System.Globalization.CultureInfo ci = GarlaNia.DES.Globals.Page.CultureInfo;

      // Generate the converted by using its number formatter, N, since doing
      // N alone gives you lots of trailing zeroes.
      // Then remove the decimal and group symbol renderings based on our requirements.
            
      //Need a numberformat that is the currency settings. We'll use it for N after moving
      // the currency settings around.
       
      System.Globalization.NumberFormatInfo nfi = (System.Globalization.NumberFormatInfo) ci.NumberFormat.Clone() ;

      int decimals = nfi.CurrencyDecimalDigits;
      if (WholeNumbersOnly) 
        decimals = 0;
      else if (HideDecimalWhenZero && System.Math.Floor(checkVal) == checkVal)
        decimals = 0;
      // The N format is driven by the cloned number settings after the currency digits, separator
      // and grouping are copied into them. The clone keeps the page culture itself untouched.
      nfi.NumberDecimalDigits = decimals;
      nfi.NumberDecimalSeparator = nfi.CurrencyDecimalSeparator ;
      if (fShowThousandsSeparator && SupportsThousandsSeparator())
        nfi.NumberGroupSeparator = nfi.CurrencyGroupSeparator ;
      else
        nfi.NumberGroupSeparator = "";
        
      // The value is floored, not rounded, for whole-number output. Example: 20.99 becomes "20".
      if (this.WholeNumbersOnly)
        checkVal = System.Math.Floor(checkVal);

      string itemValue = string.Format(nfi, "{0:N}", checkVal);
      int decPos = itemValue.IndexOf(nfi.CurrencyDecimalSeparator);
      if (decimals > 0 )
      {
        // With HideDecimalWhenZero set and no separator present, the value is left whole and
        // receives no padding.
        if (! HideDecimalWhenZero || decPos != -1)
        {
          //If we don't have a decimal separator, figure out what to add to the end
          int filler = decPos == -1 ? decimals : decimals - (itemValue.Length - decPos - 1);

          if (decPos == -1) //No decimal, add it
            itemValue += nfi.CurrencyDecimalSeparator;

          if (filler > 0) // a decimal is present, add zeros in the end
            itemValue += ("000000000").Substring(0, filler);
        }
      }
      else
      {
        if (decPos > -1) //Strip away 0s and decimal symbol
        {
          // Reached only when decimals is 0 and N still produced a separator. Trimming '0' from
          // both ends also strips leading zeros and trailing zeros of the integer part, so a value
          // like "100." is affected as well.
          itemValue = itemValue.Trim(new char[] { '0' });
          itemValue = itemValue.Trim(new char[] { nfi.CurrencyDecimalSeparator[0] });
        }
      }

      if (UseCurrencySymbol)
      {
        // v keeps its sign while checkVal is the absolute value. The sign is expressed only
        // through the culture's currency or number template.
        if (v < 0)
          itemValue = GarlaNia.DES.ClientSideCultureInfo.GetNegCurrencyTemplate(ci).
        Replace("{0}", itemValue);
        else
          itemValue = GarlaNia.DES.ClientSideCultureInfo.GetPosCurrencyTemplate(ci).
            Replace("{0}", itemValue);
      }
      else
      {
        if (v < 0)
          itemValue = GarlaNia.DES.ClientSideCultureInfo.GetNegNumberTemplate(ci).
        Replace("{0}", itemValue);
      }
      return itemValue;
    }
    
    #endregion

    public override void CopyFrom(DESTypeConverter pSource)
    {
      base.CopyFrom (pSource);
      UseCurrencySymbol = ((CurrencyDESTypeConverter) pSource).UseCurrencySymbol;
      UseDecimalDigits = ((CurrencyDESTypeConverter)pSource).UseDecimalDigits;
      HideDecimalWhenZero = ((CurrencyDESTypeConverter)pSource).HideDecimalWhenZero;
      WholeNumbersOnly = ((CurrencyDESTypeConverter)pSource).WholeNumbersOnly;
    }

  }

  /// <summary>
  /// Same as CurrencyDESTypeConverter that uses UseCurrencySymbols = true 
  /// </summary>
  public class CurrencyWSymbolDESTypeConverter : CurrencyDESTypeConverter
  {
    public CurrencyWSymbolDESTypeConverter() : base(true) {}
  }
  #endregion
  #region POSITIVE CURRENCY
  /// <summary>
  /// Same as CurrencyDESTypeConverter that uses AllowNegatives = false and name="Positive Currency"
  /// </summary>
  public class PosCurrencyDESTypeConverter : CurrencyDESTypeConverter
  {
    public PosCurrencyDESTypeConverter()
      : base(false)
    {
      fAllowNegatives = false;
      Name = "Positive Currency";
    }
  }

  /// <summary>
  /// Same as CurrencyWSymbolDESTypeConverter that uses AllowNegatives = false and name="Positive Currency with symbol"
  /// </summary>
  public class PosCurrencyWSymbolDESTypeConverter : CurrencyWSymbolDESTypeConverter
  {
    public PosCurrencyWSymbolDESTypeConverter()
      : base()
    {
      fAllowNegatives = false;
      Name = "Positive Currency with symbol";
    }
  }
  #endregion
  #region CASE INSENSITIVE STRING
  /// <summary>
  /// A case insensitive string type converter for server validation only. Use this with CompareToActions and
  /// the DocumentResults class.
  /// </summary>
  public class CaseInsStringDESTypeConverter : DESTypeConverter
  {
    public CaseInsStringDESTypeConverter() : base()
    {
      fName = "String-Case Insensitive";
      DataType = typeof(string);
      CSConvertFromFunction = "DES_CIStrConv";
      // Strings have no numeric unit, so both multipliers are 0.
      CSOneMultiplier = 0;
      OneMultiplier = 0;
      // Server comparisons ignore case through the case-insensitive comparer.
      Comparer = System.Collections.CaseInsensitiveComparer.Default;
    }
    public CaseInsStringDESTypeConverter(string pName)
      : base()
    {
      Name = pName;
      DataType = typeof(string);
      CSConvertFromFunction = "DES_CIStrConv";
      CSOneMultiplier = 0;
      OneMultiplier = 0;
      Comparer = System.Collections.CaseInsensitiveComparer.Default;
    }

    public override string Internationalize(string pOrig)
    {
      return pOrig;
    }

  }
  #endregion

  #region STRING
  public class StringDESTypeConverter : DESTypeConverter
  {
    public StringDESTypeConverter() : base()
    {
      fName = "String";
      DataType = typeof(string);
      CSConvertFromFunction = "DES_StrConv";
      CSOneMultiplier = 0;
      OneMultiplier = 0;
    }

    public StringDESTypeConverter(string pName)
      : base()
    {
      Name = pName;
      DataType = typeof(string);
      CSConvertFromFunction = "DES_StrConv";
      CSOneMultiplier = 0;
      OneMultiplier = 0;
    }

    public override string Internationalize(string pOrig)
    {
      return pOrig;
    }

  }
  #endregion

  #region INTEGER (32)
  /// <summary>
  /// Integer (32)
  /// </summary>
  public class Int32DESTypeConverter : BaseNumberDESTypeConverter
  {
    #region FIELDS
    protected int fFillLeadZeros = 0;
    #endregion

    #region CONSTRUCTORS
    public Int32DESTypeConverter()
      : base()
    {
      fName = "Integer";
      Init();
    }
    public Int32DESTypeConverter(string pName) : base()
    {
      Name = pName;
      Init();
    }
    #endregion
    #region PROPERTIES

    /// <summary>
    /// Sets the minimum number of digits the string will have. If the actual number requires fewer digits, the convertion
    /// will add leading 0s. 
    /// Example:
    /// If pValue==6
    /// 0 ==> 6
    /// 1 ==> 6
    /// 2 ==> 06
    /// 5 ==> 00006
    /// 2.0.1: Convert from field to property
    /// </summary>
    public virtual int FillLeadZeros
    {
      get
      {
        return fFillLeadZeros;
      }
      set
      {
        fFillLeadZeros = value;
      }
    }
    #endregion

    #region UTILS
    public void Init()
    {
      DataType = typeof(System.Int32);
      CSConvertFromFunction = "DES_IntConv";
      CSConvertToFunction = "DES_IntFmt";
    }
    #endregion

    #region OVERRIDDEN
    public override string ConvertTo(object pValue)
    {
      // Other primitive values are narrowed through Convert.ToInt32, which throws on overflow.
      // Non-primitive values are rejected.
      if (!(pValue is int))
      {
        if (pValue.GetType().IsPrimitive)
          pValue = System.Convert.ToInt32(pValue);
        else
          throw new ArgumentException("Cannot convert the value to an integer.");
      }

      if (!fAllowNegatives && (int)pValue < 0)
        return null;

      System.Globalization.CultureInfo ci = DESPage.Current.CultureInfo;
      System.Globalization.NumberFormatInfo nfi = ci.NumberFormat;

      // Math.Abs throws OverflowException for int.MinValue.
      int v = System.Math.Abs((int)pValue);
      string itemValue = (fShowThousandsSeparator && SupportsThousandsSeparator()) ? string.Format(nfi, "{0:N0}", v)
        : v.ToString(nfi);
      
      //Apply FillLeadZeros
      if (this.FillLeadZeros > itemValue.Length)
        itemValue = ("00000000000").Substring(0, this.FillLeadZeros - itemValue.Length) + itemValue;

      if ((int)pValue < 0)
        itemValue = GarlaNia.DES.ClientSideCultureInfo.GetNegNumberTemplate(ci).
          Replace("{0}", itemValue);
      return itemValue;
    }

    public override bool CanConvertTo(object pValue)
    {
      if (pValue is System.Int32 ||
        pValue is System.Int64 ||
        pValue is System.Int16 ||
        pValue is System.Byte) return true;
      return false;
    }

    public override string Internationalize(string pOrig)
    {
      return pOrig;
    }
    #endregion

    #region PUBLIC
    public override void AddReformatterProperties(BaseCondition pCondition, ScriptBuilder pScriptBuilder)
    {
      base.AddReformatterProperties(pCondition, pScriptBuilder);
      pCondition.DESPage.MoreCultureInfo.Include(ClientSideCultureInfo.Feature.Number);

      pScriptBuilder.RegisterValue("FLZ", FillLeadZeros);
    }
    public override void AddCultureProperties(BaseCondition pCondition, ScriptBuilder pScriptBuilder)
    {
      base.AddCultureProperties(pCondition, pScriptBuilder);
      pCondition.DESPage.MoreCultureInfo.Include(ClientSideCultureInfo.Feature.Number);
    }
    #endregion
  }

  #region POSITIVE INTEGER (32)
  /// <summary>
  /// Positive Integer (32)
  /// </summary>
  public class PosInt32DESTypeConverter : Int32DESTypeConverter
  {
    public PosInt32DESTypeConverter()
      : base("Positive Integer")
    {
      fAllowNegatives = false;
    }
    public PosInt32DESTypeConverter(string pName)
      : base(pName)
    {
      fAllowNegatives = false;
    }
  }
  #endregion
  #endregion


  #region DOUBLE
  public class DoubleDESTypeConverter : BaseDecimalDESTypeConverter
  {
    #region FIELDS
    protected int fMaxDecimalPlaces = 0;
    protected int fTrailingZeroDecimalPlaces = -1;
    #endregion

    #region CONSTRUCTORS
    public DoubleDESTypeConverter()
      : base()
    {
      fName = "Double";
      Init();
    }
    public DoubleDESTypeConverter(string pName) : base()
    {
      Name = pName;
      Init();
    }
    #endregion
    #region PROPERTIES
    /// <summary>
    /// Determines the number of decimal places to add to the input text when its original value of the entry 
    /// is a whole number (no decimal).
    /// If this is 1, and the input is "25", the input is given ".0".
    /// If -1 is given, this will do nothing.
    /// If 2, it will be ".00". etc.
    /// 2.0.1: Converted from field to property
    /// </summary>
    public virtual int TrailingZeroDecimalPlaces
    {
      get
      {
        return fTrailingZeroDecimalPlaces;
      }
      set
      {
        fTrailingZeroDecimalPlaces = value;
      }
    }

    /// <summary>
    /// 2.0.1: Added
    /// Specifies the maximum allowed decimal places. Only applies to actual 
    /// decimals, not whole numbers. If "0", nothing changes. 
    /// If set below 0, an exception will be thrown.
    /// Examples: MaxDecimalPlaces=1  "1.23"=fail  "1.2"=pass   "1"=pass
    /// </summary>
    public virtual int MaxDecimalPlaces
    {
      get
      {
        return fMaxDecimalPlaces;
      }
      set
      {
        // Negative values are refused, and 0 turns the decimal-place limit off.
        if (value < 0)
          throw (new ArgumentException("Cannot set below 0. Use 0 to turn off this property."));
        fMaxDecimalPlaces = value;
      }
    }
    #endregion

    #region UTILS
    public void Init()
    {
      DataType = typeof(System.Double);
      CSConvertFromFunction = "DES_DecConv";
      CSConvertToFunction = "DES_DecFmt";
    }
    #endregion

    #region OVERRIDDEN
    public override string CleanupString(string pValue, System.Globalization.NumberFormatInfo pNFI)
    {
      pValue = base.CleanupString(pValue, pNFI);
      if (pValue != null && MaxDecimalPlaces > 0)
      {
        // Trailing zeros do not count toward the limit. Example: with MaxDecimalPlaces=1, "1.20"
        // trims to "1.2" and passes, while "1.23" has decIdx 1, and 1+1+1 < 4, so it returns null.
        string v = pValue.TrimEnd(new char[] { '0' });
        int decIdx = v.IndexOf(pNFI.NumberDecimalSeparator);
        // A null result makes the base ConvertFrom return null, which reports the entry as not
        // convertible.
        if (decIdx > -1 && decIdx + MaxDecimalPlaces + 1 < v.Length)
          return null; //this fails because a conversion removes excess decimal places
      }

      return pValue;
    }
    protected override object Zero
    {
      get
      {
        return 0d;
      }
    }
    public override string ConvertTo(object pValue)
    {
      decimal v = pValue is decimal ? (decimal)pValue : System.Convert.ToDecimal(pValue);

      if (!fAllowNegatives && v < 0) 
        return null;

      System.Globalization.CultureInfo ci = GarlaNia.DES.Globals.Page.CultureInfo;
      System.Globalization.NumberFormatInfo nfi = ci.NumberFormat;

      decimal checkVal = System.Math.Abs(v);
      //2.0.5: FIX: Didn't accept large numbers. E18 is too big. I tried to fix this with the N option, but it didn't work.
      //       So instead, I'm going to push it back to 15, which is truly the maximum accuracy possible in the .NET
      //       Doubles and is no problem here.
      string itemValue = string.Format(nfi, "{0:N15}", checkVal).TrimEnd(new char[] { '0' });

      // When "Show thousands operand" = false, then remove any thousands that N put in.
      //Otherwise, it's already taken care of and we don't want to remove a '0' from 100 by mistake.
      if (!fShowThousandsSeparator || !SupportsThousandsSeparator())
      {
        if (nfi.NumberGroupSeparator.Length > 0)        //Strip out group separators
        {
          itemValue = itemValue.Replace(nfi.NumberGroupSeparator, "");
          if (System.Convert.ToInt32(nfi.NumberGroupSeparator[0]) == 160)
          {
            //2.0.5: IE replaces the charCode(160) with a space, which this changes back.
            itemValue = itemValue.Replace(" ", "");
          }

        }
        // Only reached when grouping is off. It turns "22." into "22" so that the next step can
        // append a uniform ".0" instead of leaving a bare separator.
        itemValue = itemValue.TrimEnd(new char[] { nfi.NumberDecimalSeparator[0] });
      }

      //2.1.0: FIX - was not handling pValue = "22.5023" and v=22
      if (itemValue.IndexOf(nfi.NumberDecimalSeparator) == -1)
        itemValue += nfi.NumberDecimalSeparator + "0" ;
      else
      {
        //handle pValue = "22.0" and v=22
        if (itemValue.EndsWith(nfi.NumberDecimalSeparator))
          itemValue += "0";
      }

      // In the case with a trailing zero, it must do so now
      //2.0.1: Add a period to the expression below to make it trim only on the period char.
      if (fTrailingZeroDecimalPlaces > -1)
      {

        // Pads to exactly this many decimals but never cuts existing ones. Example: with 2, "25.0"
        // has 1 decimal, so filler is 1 and the result is "25.00". "25.123" gives a filler of -1
        // and stays unchanged.
        if (fTrailingZeroDecimalPlaces > 0)
        {
          //See if we need a period
          int periodPos = itemValue.IndexOf(nfi.NumberDecimalSeparator);

          //If we don't have a decimal separator or need fewer zeros than we have, figure out what to add to the end
          int filler = periodPos == -1 ? fTrailingZeroDecimalPlaces : fTrailingZeroDecimalPlaces - (itemValue.Length - periodPos - 1);

          if (periodPos == -1) //No decimal, add it
            itemValue += nfi.NumberDecimalSeparator;

          if (filler > 0) // a decimal is present, add zeros in the end
            itemValue += ("00000000000000000000").Substring(0, filler);
        }
        else
        {
          // When converted to a number, "23.00" and "23." eveluate to the same checkvalue as "23"
          // We don't want that. That would mean "23._" would pass and be reformatted to just "23"
          // which is annoying. We really only want ".00" or ".0", not "." or nothing.
          // The regular .ToString in .Net will add in a ".0" so that user sees it does have
          // a decimal part. We will check for the case where the string ends with "." and
          // trimm it all back off.
          if (itemValue.EndsWith(nfi.NumberDecimalSeparator + "0"))
            itemValue = itemValue.Substring(0,itemValue.Length - 2) ;

          itemValue = itemValue.TrimEnd(new char[] { nfi.NumberDecimalSeparator[0] });
        }
      }
      // Digits were built from the absolute value. The culture's negative-number template wraps
      // them here, so the sign follows the culture's pattern.
      if (v < 0)
        itemValue = GarlaNia.DES.ClientSideCultureInfo.GetNegNumberTemplate(ci).
          Replace("{0}", itemValue);
      
      return itemValue;
    }
    #endregion
    #region PUBLIC
    public override void AddCultureProperties(BaseCondition pCondition, ScriptBuilder pScriptBuilder)
    {
      base.AddCultureProperties(pCondition, pScriptBuilder);
      pCondition.DESPage.MoreCultureInfo.Include(ClientSideCultureInfo.Feature.Number);
      pScriptBuilder.RegisterValue("mxdec", MaxDecimalPlaces);
    }
    public override void AddReformatterProperties(BaseCondition pCondition, ScriptBuilder pScriptBuilder)
    {
      base.AddReformatterProperties(pCondition, pScriptBuilder);
      pCondition.DESPage.MoreCultureInfo.Include(ClientSideCultureInfo.Feature.Number);

      pScriptBuilder.RegisterValue("trzero", TrailingZeroDecimalPlaces);
    }
    #endregion
  }

  /// <summary>
  /// Positive Double
  /// </summary>
  public class PosDoubleDESTypeConverter : DoubleDESTypeConverter
  {
    public PosDoubleDESTypeConverter()
      : base("Positive Double")
    {
      fAllowNegatives = false;
    }
    public PosDoubleDESTypeConverter(string pName)
      : base(pName)
    {
      fAllowNegatives = false;
    }
  }
  #endregion

}
