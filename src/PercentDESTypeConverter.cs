namespace GarlaNia.DES
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Globalization;

  /// <summary>
  /// A DESTypeConverter for DoubleDESTypeConverter.  This is like
  /// DoubleDESTypeConverter, but uses the culture's percent decimal digits by default
  /// and has the correct culture specific options for Percents.
  /// </summary>
  /// <remarks>
  /// WARNING!  Due to the inheritance model, changes here may need
  /// review for the subclasses.
  /// </remarks>
  public class PercentDESTypeConverter : DoubleDESTypeConverter	{

    /// <summary>
    /// Constructor
    /// </summary>
    public PercentDESTypeConverter () : base ("Percent")
    {
      // PDTCInit is virtual and runs from the base class constructor chain, so a subclass override
      // runs before that subclass's own constructor body; it must not depend on fields set there.
      PDTCInit();
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pName">Name for this DESTypeConverter.</param>
    public PercentDESTypeConverter (string pName) : base (pName)
    {
      PDTCInit();
    }

    /// <summary>
    /// Called by constructors.  Use this to setup native configs for your
    /// DESTypeConverter class.
    /// </summary>
    /// <remarks>
    /// Change this in subclasses to change the default values.
    /// </remarks>
    public virtual void PDTCInit ()
    {
      // The value type is double; ConvertTo below converts through decimal before formatting.
      DataType = typeof(double);
      // These names are client-side script functions that must exist in the script file registered
      // by DefineJavaScript.
      CSConvertFromFunction = "DES_PctConv";
      CSConvertToFunction = "DES_PctFmt";
      // Defaults here are only starting values; subclasses override PDTCInit to change them after
      // calling the base.
      fAllowNegatives = false;
      // Zero means "not set yet": the first call to CleanupString, ConvertTo or
      // AddCultureProperties replaces it with the page culture's PercentDecimalDigits.
      fMaxDecimalPlaces = 0;
    }

    protected bool fUsePercentSymbol;
    /// <summary>
    /// Return the numeric string without the Percent Symbol - the default.
    /// When true, then uses the Culture's NumberFormat.PositivePercentPattern and
    /// NegativePercentPattern to add the Percent Symbol and change the sign, if needed.
    /// </summary>
    public bool UsePercentSymbol
    {
      get	{ return fUsePercentSymbol; }
      set	{ fUsePercentSymbol = value; }
    }

    protected bool fWholeNumbersOnly;
    /// <summary>
    /// When true, it sets the fraction significant digits to 0 so that the number
    /// only has a whole number.  This overrides the TrailingZeroDecimalPlaces
    /// value. The default is false.
    /// </summary>
    public virtual bool WholeNumbersOnly
    {
      get	{ return fWholeNumbersOnly; }
      set	{ fWholeNumbersOnly = value; }
    }

    /// <summary>
    /// Converts from a formatted string to a number for the server-side (C#).
    /// </summary>
    /// <param name="pValue">
    /// String value to convert.
    /// </param>
    /// <returns>double. When invalid or could not convert, returns null.
    /// </returns>
    public override object ConvertFrom (object pValue)
    {
      // Only a string is expected; any other type throws InvalidCastException, and a null string
      // throws at IndexOf.
      string lVal = (string) pValue;
      // remove the dashes from negative pattern if we are using any Percent Format
      bool negative;
      // Every dash is removed, wherever it sits, so that percent patterns that place the sign
      // around the symbol still parse; a value with several dashes is still treated as a single
      // negative.
      negative = lVal.IndexOf ( "-" ) > -1;
      if ( negative ) {
        lVal = lVal.Replace ( "-", "" );
      }

      // ConverterFrom calls CleanupString 
      object result;
      // The base parses only the unsigned text; the sign is applied again afterwards.
      result = base.ConvertFrom( lVal );
      if ( result != null ) {
        // A negative value is rejected (null) unless negatives are allowed, even though the base
        // parse succeeded.
        if ( negative ) {
          if ( this.fAllowNegatives )
            return -(double) result;
          else
            result = null;
        }
      }

      return result;
    }

    /// <summary>
    /// Radically changes the behavior of the base by handling UsePercentSymbol and
    /// allowing only 0-9 characters.
    /// </summary>
    ///<returns>null if it is too messy to parse</returns>
    public override string CleanupString (string pValue, NumberFormatInfo pNFI)
    {
      // Resolves the decimal-place default lazily because the page culture is not known at
      // construction time.
      if (fMaxDecimalPlaces == 0) {
        fMaxDecimalPlaces = Globals.Page.CultureInfo.NumberFormat.PercentDecimalDigits;
      }
      // The percent symbol is optional on input: "50 %" and "50" both reach the base as "50".
      pValue = pValue.Replace ( pNFI.PercentSymbol, "" ).Trim();
      // with percent, a decimal separator can end up consuming the space.  So just remove it 
      // from the pattern - pNFI is a copy so its okay.
      if ( pNFI.NumberDecimalSeparator != " " )
        pValue = pValue.Replace ( " ", "" );
      pValue = base.CleanupString( pValue, pNFI );
      // Whole numbers are produced by clipping at the radix, not rounding: "12.9" becomes "12".
      if ( pValue != null  &&  this.WholeNumbersOnly ) {
        // see if there is a radix.  If so clip it off
        int p = pValue.IndexOf ( pNFI.NumberDecimalSeparator );
        if ( p > -1 )
          pValue = pValue.Remove ( p, pValue.Length - p );
      }
      return pValue;
    }

    /// <summary>
    /// Double-to-string converter
    /// </summary>
    /// <param name="pValue">Double value to convert.</param>
    /// <returns>String</returns>
    public override string ConvertTo (object pValue)
    {
      // The decimal conversion throws for null, NaN or out-of-range doubles.
      decimal d = pValue is decimal ? (decimal) pValue : Convert.ToDecimal (pValue);
      // Formatting works on the absolute value, and the culture's negative template adds the sign
      // back, so the base never sees a minus sign.
      bool negative = d < 0;
      if (negative)
        d = Math.Abs(d);
      // TrailingZeroDecimalPlaces is changed only for this call and is restored in the finally
      // block, even if formatting throws.
      int InitialTrailingZeroPlaces = this.TrailingZeroDecimalPlaces;
      try	{
				if (this.WholeNumbersOnly) {
					this.TrailingZeroDecimalPlaces = 0;
          // drop the fraction.  We are working with the absolute value!
					d = Math.Truncate ( d );
				}

        CultureInfo ci = Globals.Page.CultureInfo;
        if (fMaxDecimalPlaces == 0)
        {
          fMaxDecimalPlaces = ci.NumberFormat.PercentDecimalDigits;
        }

        string res = base.ConvertTo (d);
        if (UsePercentSymbol) {
          // The templates contain "{0}", which is replaced with the formatted digits, for example
          // a template of "{0} %" with "50" gives "50 %".
          if (negative)
            res = ClientSideCultureInfo.GetNegPercentTemplate(ci).Replace("{0}", res);
          else
            res = ClientSideCultureInfo.GetPosPercentTemplate(ci).Replace("{0}", res);
        }
        else if (negative)
          res = ClientSideCultureInfo.GetNegNumberTemplate(ci).Replace("{0}", res);

        return res;
      } finally {
        this.TrailingZeroDecimalPlaces = InitialTrailingZeroPlaces;
      }
    }


    /// <summary>
    /// DE requires the MoreTypeConverters file for this DESTypeConverter
    /// </summary>
    /// <param name="pPage"></param>
    public override void DefineJavaScript (DESPage pPage)
    {
      base.DefineJavaScript (pPage);
      pPage.ScriptFileManager.Register ( ScriptFileManager.ScriptFiles.MoreTypeConverters );
		}

    /// <summary>
    /// Adds the cultureinfo properties.
    /// Overridden to change what the base sends.  The changes are too significant to be handled by attributes.
    /// </summary>
    /// <param name="pCondition"></param>
		/// <param name="pScriptBuilder"></param>
		public override void AddCultureProperties (BaseCondition pCondition, ScriptBuilder pScriptBuilder)
    {
      // Unlike ConvertTo, this change to TrailingZeroDecimalPlaces is not restored and stays on
      // the instance.
      if (this.WholeNumbersOnly)
        this.TrailingZeroDecimalPlaces = 0;
      if (fMaxDecimalPlaces == 0) {
        fMaxDecimalPlaces = Globals.Page.CultureInfo.NumberFormat.PercentDecimalDigits;
      }
      base.AddCultureProperties (pCondition, pScriptBuilder);
      // Percent culture data must be included because the client-side functions format with
      // percent patterns.
      pCondition.DESPage.MoreCultureInfo.Include(ClientSideCultureInfo.Feature.Percent);
      // WNO and Sym are sent to the client as 1 when true.
      pScriptBuilder.RegisterTrueAsOne ( "WNO", this.WholeNumbersOnly );
      pScriptBuilder.RegisterTrueAsOne ( "Sym", this.UsePercentSymbol );
    }

    /// <summary>
    /// Adds the language properties for the reformatter in use.
    /// Overridden to change what the base sends.  The changes are too significant to be handled by attributes.
    /// </summary>
    /// <param name="pCondition"></param>
    /// <param name="pScriptBuilder"></param>
    public override void AddReformatterProperties (BaseCondition pCondition, ScriptBuilder pScriptBuilder)
    {
      base.AddReformatterProperties(pCondition, pScriptBuilder);
      pCondition.DESPage.MoreCultureInfo.Include(ClientSideCultureInfo.Feature.Percent);
    }

    /// <summary>
    /// Copies properties from the passed DESTypeConverter.
    /// </summary>
    /// <param name="pSource">DESTypeConverter to copy from.</param>
    public override void CopyFrom (DESTypeConverter pSource)
    {
      base.CopyFrom (pSource);
      // The cast throws InvalidCastException unless pSource is a PercentDESTypeConverter or a
      // subclass of it.
      this.UsePercentSymbol = ((PercentDESTypeConverter)pSource).UsePercentSymbol;
      this.WholeNumbersOnly = ((PercentDESTypeConverter)pSource).WholeNumbersOnly;

    }
  }

}
