using System;
using System.Data.SqlTypes;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Globalization;

namespace GarlaNia.DES
{
   /// <summary>
   /// This is the base textbox for all decimal data types (double, decimal, Currency, Percent)
   /// </summary>
   /// <remarks>
   /// This is a convenient way to handle most of the features for double, but let
   /// the other classes customize the value properties and support decimal, Currency and
   /// other data types.
   /// </remarks>
   [ControlValueProperty("DoubleValueOrZero")]
   public abstract class BaseDecimalTextBox : BaseNumberTextBox
   {
      /// <summary>
      /// Holds the BindableMode setting, which decides whether DoubleBindable returns a Double, an
      /// SqlDouble, null or DBNull.Value.
      /// </summary>
      protected BindMode fBindableMode;
      protected bool fAcceptPeriodAsDecimalSeparator;

      /// <summary>
      /// Default Constructor.
      /// </summary>
      public BaseDecimalTextBox()
      {}
      /// <summary>
      /// Constructor with key properties to assign.
      /// </summary>
      /// <param name="pUseKeyboardFiltering"></param>
      /// <param name="pAllowNegatives"></param>
      public BaseDecimalTextBox( bool pUseKeyboardFiltering, bool pAllowNegatives ) : base( pUseKeyboardFiltering, pAllowNegatives )
      { }
      /// <summary>
      /// Constructor with key properties to assign.
      /// </summary>
      /// <param name="pUseKeyboardFiltering"></param>
      /// <param name="pAllowNegatives"></param>
      /// <param name="pShowThousandsSeparator"></param>
      public BaseDecimalTextBox( bool pUseKeyboardFiltering, bool pAllowNegatives, bool pShowThousandsSeparator ) : base( pUseKeyboardFiltering, pAllowNegatives, pShowThousandsSeparator )
      { }

      // *************************************************
      #region Bindable Properties

      /// <summary>
      /// The property that either holds or returns the value of the current data, as a Double.
      /// </summary>
      /// <value>A double. When missing, it will throw a FormatException.
      /// </value>
      [Browsable( false )]
      [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
      [Bindable( BindableSupport.Yes /* enable the DoubleValue property */ )]
      public double DoubleValue
      {
         // GetValue returns null when the text is empty or does not parse, so this getter throws
         // rather than inventing a value. Use DoubleNullable or DoubleValueOrZero when blank text
         // is expected.
         get
         {
            object newValue = GetValue();
            if ( newValue != null )
               return (double)newValue;
            else
               throw new FormatException( "The text could not be converted into a double." );

         }
         set
         {
            // double.MinValue is the sentinel for "no value": assigning it blanks the text. That
            // means double.MinValue itself can never be stored as a number.
            if ( value == double.MinValue )
               Text = "";
            else
               SetValue( value );
         }
      }

      /// <summary>
      /// The property that either holds or returns the value of the current data, as a Decimal.
      /// </summary>
      /// <value>A decimal. When missing, it will throw a FormatException. </value>
      [Browsable( false )]
      [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
      [Bindable( BindableSupport.Yes /* enable the DecimalValue property */ )]
      public virtual decimal DecimalValue
      {
         // Parses Text itself rather than calling GetValue, so the result is an exact decimal and
         // never passes through a double on the way.
         get
         {
            object newValue = null;
            try
            {
               string numString = Text.Trim();
               // CleanupString works with the page culture's NumberFormat, the same one the parse
               // below uses. A null result means there is nothing to parse, so newValue stays null
               // and the getter throws.
               numString = ((BaseNumberDESTypeConverter) DESTypeConverter).CleanupString( numString, Globals.Page.CultureInfo.NumberFormat );
               if ( numString != null )
               {
                  // Only a CurrencyTextBox with UseCurrencySymbol parses with
                  // NumberStyles.Currency. Every other case uses the default Number style, which
                  // rejects a currency symbol.
                  if ( this is CurrencyTextBox && ((CurrencyTextBox) this).UseCurrencySymbol )
                     // Allow the currency symbol to appear in the text entered.
                     newValue = System.Decimal.Parse(
                        numString, NumberStyles.Currency, Globals.Page.CultureInfo.NumberFormat
                     );
                  else
                     newValue = System.Decimal.Parse( numString, Globals.Page.CultureInfo.NumberFormat );

                  // A negative result counts as invalid when negatives are not allowed, so it
                  // raises the same FormatException as text that cannot be parsed.
                  if ( !( AllowNegatives ) &&
                     newValue != null &&
                     (decimal) newValue < 0 )
                     newValue = null;
               }
            }
            catch ( Exception )
            { newValue = null; } // catch exceptions

            // Every failure path, whether parse error, overflow or disallowed negative, arrives
            // here as null and surfaces as a single FormatException.
            if ( newValue != null )
               return (decimal) newValue;
            else
               throw new FormatException( "The text could not be converted into a decimal." );
         }
         set
         {
            // decimal.MinValue is the "no value" sentinel here and clears the text, just as
            // double.MinValue does for DoubleValue.
            if ( value == decimal.MinValue )
               Text = "";
            else
               SetValue( value );
         }
      }


      /// <summary>
      /// The property that either holds or returns the value of the current data.
      /// </summary>
      /// <value>A double. When missing, it returns 0.0.</value>
      [Browsable( false )]
      [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
      public double DoubleValueOrZero
      {
         get
         {
            // Blank or invalid text yields 0.0 here. Because of that, a missing value cannot be
            // told apart from a real zero through this property.
            object newValue = GetValue();
            if ( newValue != null )
               return (double) newValue;
            else return 0.0;

         }
      }

      /// <summary>
      /// The property that either holds or returns the value of the current data, as a Nullable Double.
      /// When the user has not entered any text, then it returns null for the Nullable Double.
      /// </summary>
      /// <value>The numeric value or null of the current text.  When the user enters a value that exceeds the Double range, it throws an Format exception.</value>
      [Browsable( false )]
      [Bindable( true )]
      [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
      public virtual Nullable<double> DoubleNullable
      {
         get
         {
            // Only blank text maps to null. Non-blank text that does not parse still reaches
            // DoubleValue and throws a FormatException.
            if ( Text.Trim().Length <= 0 )
               return null;
            else
               return DoubleValue;
         }
         set
         {
            if ( value != null )
               DoubleValue = (double) value;
            else
               Text = "";
         }
      }

      /// <summary>
      /// Bindable handler. Connect to the IDataSource property of the Data Source control.
      /// </summary>
      /// <value>A number represented as an object.</value>
      /// <remarks>As of V3, it allows more types than double. See BindableMode.</remarks>
      [Bindable( true )]
      [DefaultValue(typeof(double), "")]
      [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
      [Description( "The numeric value that you are editing. Use with databinding (DoubleBindable=<%# code %>) and programmatic assignment only. It allows multiple types: int 16/32, SqlInt 16/32, null, string, or System.DbNull.Value." )]
      [Category( "Data" )]
      [MergableProperty( false )]
      [TypeConverter( typeof( TypelessTypeConverter ) )]
      [OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 10 )]
      public virtual object DoubleBindable
      {
         get
         {
            // Non-blank text that does not parse makes GetValue return null, so invalid text is
            // treated as missing. The MinValue test matches the
            // sentinel that the DoubleValue setter turns into blank text.
            if ( Text.Trim().Length <= 0 || GetValue() == null || DoubleValue == double.MinValue )
            {
               // ADO.NET parameters expect DBNull.Value for a missing value, so SqlTypes mode
               // returns DBNull.Value. Every other mode returns null.
               if ( fBindableMode == BindMode.SqlTypes )
                  return DBNull.Value;
               else
                  return null;
            }
            else
            {
               // Normal and TwoWay both return a plain double. Only SqlTypes wraps the value in an
               // SqlDouble.
               switch ( fBindableMode )
               {
                  case BindMode.Normal:
                     return DoubleValue;
                  case BindMode.TwoWay:
                     return DoubleValue;

                  case BindMode.SqlTypes:
                     return new SqlDouble( DoubleValue );
                  default:
                     return DoubleValue;
               }
            }
         }
         set
         {
            // Both null and DBNull.Value clear the text, so either one round-trips back from the
            // getter as the "missing" value.
            if ( value == null || value == DBNull.Value /* handles Visual Studio for design-time widget */ )
               Text = "";
            else
               if ( value is double )
                  DoubleValue = (double) value;
               else
                  if ( value is decimal )
                     try
                     {
                        // Converting a decimal to a double can lose precision, but it cannot
                        // exceed the range of a double. Any exception raised here is rethrown as
                        // an ArgumentException.
                        DoubleValue = Convert.ToDouble( value );
                     }
                     catch ( Exception )
                     {
                        throw new ArgumentException( "Cannot convert the decimal value because it exceeds the limits of a double." );
                     }
                  else
                     if ( value is int )
                        DoubleValue = Convert.ToDouble( value );
                     else
                        if ( value is SqlInt32 )
                           DoubleValue = Convert.ToDouble( ((SqlInt32) value).Value );
                        else
                           if ( value is SqlDouble )
                              DoubleValue = ((SqlDouble) value).Value;
                           else
                              if ( value is SqlDecimal )
                                 try
                                 {
                                    // SqlDecimal.Value throws when the value is null, and that
                                    // exception is also rethrown as the range message.
                                    DoubleValue = Convert.ToDouble( ((SqlDecimal) value).Value );
                                 }
                                 catch ( Exception )
                                 {
                                    throw new ArgumentException( "Cannot convert the decimal value because it exceeds the limits of a double." );
                                 }
                              else
                                 if ( value is string )
                                 {
                                    // Whitespace-only strings clear the text. Other strings are
                                    // parsed with the page culture, so "1,5" is 1.5 under a
                                    // culture whose decimal separator is a comma.
                                    string s = ((string) value).Trim();
                                    if ( s.Length <= 0 )
                                       Text = "";
                                    else
                                       try
                                       {
                                          DoubleValue = Convert.ToDouble( s, Globals.Page.CultureInfo );
                                       }
                                       catch ( Exception )
                                       {
                                          throw new ArgumentException( "The string [" + s + "] cannot be converted to an Double using the Globals.Page.CultureInfo.", "DoubleBindable" );
                                       }
                                 }
                                 else
                                    throw new ArgumentException( "Cannot use the type [" + value.GetType().FullName + "]. It must be an Double, Decimal, Int32, SqlInt32, SqlDouble, SqlDecimal, null, string, or DbNull.Value", "DoubleBindable" );
         }
      }

      /// <summary>
      /// Determines what is returned by DoubleBindable, either a Double or SqlDouble.
      /// </summary>
      /// <value>
      /// Enumeration for how to return the value from DoubleBindable.
      /// </value>
      /// <remarks>
      ///   Use this property to choose if DoubleBindable returns a
      /// Double or SqlDouble. When the textbox is empty or contains invalid text,
      /// DoubleBindable returns null or DBNull.Value. We do not return 0 since this may have
      /// two negative consequences. It is too close to a valid value and may be stored by the
      /// data source as a 0 rather than missing. Secondly, ASP.NET validators may not catch the
      /// missing value because 0 is not considered an empty value.
      ///
      /// When returning the SqlDouble, DBNull.Value is returned in case the value is missing instead
      /// due to the behavior of ADO.NET. Otherwise, it is the same as Double.
      /// </remarks>
      [Description( "Determines what values are returned by DoubleBindable. You determine if it returns Double or SqlDouble and when blank or illegal value, null or DBNull.Value." )]
      [Category( "Data" )]
      [DefaultValue( BindMode.Normal )]
      [OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 40 )]
      public virtual BindMode BindableMode { get { return fBindableMode; } set { fBindableMode = value; } }
      #endregion

      // *************************************************
      #region Value Properties
      /// <summary>
      /// Gets the cooresponding Double value of the MinValue property.
      /// </summary>
      /// <value>A double.</value>
      [Browsable( false )]
      [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
      public virtual double MinValueAsDouble { get { return (double) MinValueAsNative; } set { MinValueAsNative = value; } }
      /// <summary>
      /// Gets the cooresponding Double value of the MaxValue property.
      /// </summary>
      /// <value>A double.</value>
      [Browsable( false )]
      [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
      public virtual double MaxValueAsDouble { get { return (double) MaxValueAsNative; } set { MaxValueAsNative = value; } }
      #endregion



      // *************************************************
      #region Style Properties


      /// <summary>
      /// Many cultures do not use the period as the decimal separator.
      /// It makes numeric entry from the numeric keypad more difficult,
      /// because it features a period key. When true, both the culture's
      /// decimal separator and a period are allowed as the decimal separator.
      /// </summary>
      [Description( "Many cultures do not use the period as the decimal separator. It makes numeric entry from the numeric keypad more difficult, because it features a period key. When true, both the culture's decimal separator and a period are allowed as the decimal separator." )]
      [Category( "Editing" )]
      [DefaultValue( false )]
      [OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 170 )]
      public virtual bool AcceptPeriodAsDecimalSeparator
      {
         // The field is read by subclasses when they build their converters. It has no effect
         // until GetDataType is called again.
         get { return fAcceptPeriodAsDecimalSeparator; }
         set { fAcceptPeriodAsDecimalSeparator = value; }
      }
      #endregion

      // *************************************************

      /// <summary>
      /// Set the value directly, either Double or Decimal.
      /// </summary>
      /// <param name="pValue">The value to set as a Double or Decimal</param>
      ///
      public override void SetValue( object pValue )
      {
         // Only boxed double or decimal values are accepted. An int must be converted first, as
         // PercentTextBox.IntegerValue does.
         if ( pValue is double || pValue is decimal )
         {
            // The converter returned by DESTypeConverter turns the number into display text. A
            // null result means it could not format the value, and the Text is left unchanged.
            string unformattedString = DESTypeConverter.ConvertTo( pValue );
            if ( unformattedString != null )
               Text = unformattedString;
            else
               throw new ArgumentException( "The value cannot be converted into a string of the datatype " + DESTypeConverter.DataType.FullName + "." );
         }
         else
            throw new ArgumentException( "The value is not the datatype Double or Decimal." );
      }

      /// <summary>
      /// This assigns the valid characters for a given keyboard filter mode.
      /// </summary>
      /// <returns>String of valid characters for keypress events.</returns>
      protected override string GetKeyFilter()
      {
         string filter = base.GetKeyFilter();
         // Adds the period to the allowed keys only when the converter reports that a period may
         // serve as the decimal separator.
         if ( ( (BaseDecimalDESTypeConverter) DESTypeConverter ).UsePeriodAsDecimalSeparator() )
            filter += ".";
         return filter;
      }

   }
}
