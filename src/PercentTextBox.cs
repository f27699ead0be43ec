using System;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Data.SqlTypes;

namespace GarlaNia.DES
{
   /// <summary>
   /// A textbox control that holds percent values.
   /// </summary>
   [ToolboxData("<{0}:PercentTextBox runat=\"server\"></{0}:PercentTextBox>")]
   [ToolboxBitmap(typeof(PercentTextBox), "TextBoxes.PercentTextBox.bmp")]
   public class PercentTextBox : BaseDecimalTextBox
   {
      /// <summary>
      /// Used both for key filtering and by the converter built in GetDataType.
      /// </summary>
      protected bool fUsePercentSymbol;
      protected int fMaxDecimalPlaces;
      /// <summary>
      /// Defaults to true, which matches the [DefaultValue(true)] on WholeNumbersOnly.
      /// </summary>
      protected bool fWholeNumbersOnly = true;

      /// <summary>
      /// Default Constructor.
      /// </summary>
      public PercentTextBox()
      {
         // Every constructor forces a range of 0 to 100 with no negatives. The matching
         // DefaultValue attributes on the overrides below depend on these starting values.
         AllowNegatives = false;
         MinValue = "0";
         MaxValue = "100";
      }
      /// <summary>
      /// Constructor that takes two main properties.
      /// </summary>
      /// <param name="pWholeNumbersOnly"></param>
      /// <param name="pUsePercentSymbol"></param>
      public PercentTextBox( bool pWholeNumbersOnly, bool pUsePercentSymbol )
      {
         WholeNumbersOnly = pWholeNumbersOnly;
         UsePercentSymbol = pUsePercentSymbol;
         AllowNegatives = false;
         MinValue = "0";
         MaxValue = "100";
      }

      /// <summary>
      /// Constructor that takes all key properties as arguments.
      /// </summary>
      /// <param name="pWholeNumbersOnly"></param>
      /// <param name="pUsePercentSymbol"></param>
      /// <param name="pMaxDecimalPlaces"></param>
      /// <param name="pUseKeyboardFiltering"></param>
      /// <param name="pAllowNegatives"></param>
      /// <param name="pShowThousandsSeparator"></param>
      public PercentTextBox( bool pWholeNumbersOnly, bool pUsePercentSymbol, int pMaxDecimalPlaces,
         bool pUseKeyboardFiltering, bool pAllowNegatives, bool pShowThousandsSeparator ) : base( pUseKeyboardFiltering, pAllowNegatives, pShowThousandsSeparator )
      {
         WholeNumbersOnly = pWholeNumbersOnly;
         UsePercentSymbol = pUsePercentSymbol;
         MaxDecimalPlaces = pMaxDecimalPlaces;
         // The pAllowNegatives argument reaches the base constructor but is then overridden to
         // false here.
         AllowNegatives = false;
         MinValue = "0";
         MaxValue = "100";
      }

      /// <summary>
      /// The property that either holds or returns the value of the current data, as
      /// a whole number instead of a decimal.
      /// </summary>
      /// <value>A integer. When missing, it will throw a FormatException. </value>
      [Browsable( false )]
      [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
      [Bindable( BindableSupport.Yes /* enable the IntegerValue property */ )]
      public int IntegerValue
      {
         get
         {
            // Convert.ToInt32 rounds a fractional value to the nearest even integer. For example,
            // 12.5 becomes 12 and 13.5 becomes 14.
            object newValue = GetValue();
            if ( newValue != null )
               return Convert.ToInt32( newValue );
            else
               throw new FormatException( "The text could not be converted into a integer." );

         }
         set
         {
            // int.MinValue is the "no value" sentinel and clears the text. Other values are passed
            // as doubles, because SetValue accepts only double or decimal.
            if ( value == int.MinValue )
               Text = "";
            else
               SetValue( Convert.ToDouble( value ) );
         }
      }

      /// <summary>
      /// The property that returns the value of the current data, as a whole number.
      /// </summary>
      /// <value>A int. When missing, it returns 0.</value>
      [Browsable( false )]
      [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
      public int IntegerValueOrZero
      {
         get
         {
            // Blank or invalid text gives 0, which looks the same as a real 0%.
            object newValue = GetValue();
            if ( newValue != null )
               return Convert.ToInt32( newValue );
            else return 0;

         }
      }

      /// <summary>
      /// The property that either holds or returns the value of the current data, as a Nullable Int32.
      /// When the user has not entered any text, then it returns null for the Nullable Int32
      /// </summary>
      /// <value>The numeric value or null of the current text.  When the user enters a value that exceedes the Int32 range, it throws an Format exception.</value>
      [Browsable( false )]
      [Bindable( true )]
      [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
      public virtual Nullable<int> IntegerNullable
      {
         get
         {
            // Only blank text returns null. Text that does not parse throws through IntegerValue.
            if ( Text.Trim().Length <= 0 )
               return null;
            else
               return IntegerValue;
         }
         set
         {
            if ( value != null )
               IntegerValue = (int) value;
            else
               Text = "";
         }
      }

      /// <summary>
      /// Returns or assigns the value of this textbox.
      /// </summary>
      /// <value>A integer represented as an object.</value>
      /// <remarks>As of V3, it allows more types than integer. See BindableMode.
      /// </remarks>
      [Description( "The numeric value that you are editing. Use with databinding (IntegerBindable=<%# code %>) and programmatic assignment only. It allows multiple types: int 16/32, SqlInt 16/32, null, string, or System.DbNull.Value." )]
      [Bindable( true )]
      [DefaultValue(typeof(int), "")]
      [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
      [Category( "Data" )]
      [MergableProperty( false )]
      [TypeConverter( typeof( TypelessTypeConverter ) )]
      [OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 20 )]
      public virtual object IntegerBindable
      {
         get
         {
            // Blank or unparsable text takes the null branch; IntegerValue is read only when the
            // text parses.
            if ( Text.Trim().Length <= 0 || GetValue() == null || IntegerValue == int.MinValue )
            {
               // A blank or illegal value.
               if ( fBindableMode == BindMode.SqlTypes )
                  return DBNull.Value;
               else
                  return null;   // supports the Nullable types, which leave it blank until they set it to a value.
            }
            else
            {
               // SqlTypes mode wraps the value in an SqlInt32. The other modes return a plain int.
               switch ( fBindableMode )
               {
                  case BindMode.Normal:
                     return IntegerValue;
                  case BindMode.TwoWay:
                     return IntegerValue;

                  case BindMode.SqlTypes:
                     return new SqlInt32( IntegerValue );
                  default:
                     return IntegerValue;
               }
            }
         }
         set
         {
            // Both null and DBNull.Value clear the text.
            if ( value == null || value == DBNull.Value /* handles Visual Studio for design-time widget */ )
               Text = "";
            else
               if ( value is int )
                  IntegerValue = (int) value;
               else
                  if ( value is Int16)
                     IntegerValue = Convert.ToInt32( value );
                  else
                     if ( value is byte || value is sbyte )
                        IntegerValue = Convert.ToInt32( value );
                     else
                        if ( value is System.Data.SqlTypes.SqlInt32 )
                           IntegerValue = ((System.Data.SqlTypes.SqlInt32) value).Value;
                        else
                           if ( value is System.Data.SqlTypes.SqlInt16 )
                              IntegerValue = ((System.Data.SqlTypes.SqlInt16) value).Value;
                           else
                              if ( value is string )
                              {
                                 string s = ((string) value).Trim();
                                 if ( s.Length <= 0 )
                                    Text = "";
                                 else
                                    try
                                    {
                                       // Uses the page culture. Strings with a fractional part
                                       // fail here and are not rounded.
                                       IntegerValue = Convert.ToInt32( s, Globals.Page.CultureInfo );
                                    }
                                    catch ( Exception )
                                    {
                                       throw new ArgumentException( "The string [" + s + "] cannot be converted to an integer using the Globals.Page.CultureInfo.", "IntegerBindable" );
                                    }
                              }
                              else
                                 throw new ArgumentException( "Cannot use the type [" + value.GetType().FullName + "]. It must be an Int16, Int32, SqlInt16, SqlInt32, null, string, or DbNull.Value", "IntegerBindable" );
         }
      }


      /// <summary>
      /// Gets the cooresponding int value of the MinValue property.
      /// </summary>
      /// <value>An int.</value>
      [Browsable( false )]
      [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
      public virtual int MinValueAsInteger { get { return (int) MinValueAsNative; } set { MinValueAsNative = value; } }
      /// <summary>
      /// Gets the cooresponding int value of the MaxValue property.
      /// </summary>
      /// <value>An int.</value>
      [Browsable( false )]
      [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
      public virtual int MaxValueAsInteger { get { return (int) MaxValueAsNative; } set { MaxValueAsNative = value; } }

      // *************************************************
      #region Style Properties

      /// <summary>
      /// Determines if the Percent symbol can appear in the text.
      /// </summary>
      [Description( "Determines if the Percent symbol can appear in the text." )]
      [Category( "Formatting" )]
      [DefaultValue( false )]
      [OrderedPropertyTabRules( OrderedPropertyTabImportance.Recommended, 10 )]
      public bool UsePercentSymbol
      {
         get { return fUsePercentSymbol; }
         set { fUsePercentSymbol = value; }
      }

      /// <summary>
      /// When true, the Percent textbox only accepts and displays the whole number,
      /// with Percent formatting.  The decimal separator is not allowed.
      /// </summary>
      [Description( "When true, the Percent textbox only accepts and displays the whole number, with Percent formatting. The decimal separator is not allowed." )]
      [Category( "Data" )]
      [DefaultValue( true )]
      [OrderedPropertyTabRules( OrderedPropertyTabImportance.Recommended, 200 )]
      public virtual bool WholeNumbersOnly
      {
         get { return fWholeNumbersOnly; }
         set { fWholeNumbersOnly = value; }
      }

      /// <summary>
      /// Determines the maximum number of decimal places allowed.
      /// </summary>
      /// <remarks>When the user enters more, it is an error.  When 0, it uses the culture's PercentDecimalDigits.</remarks>
      [Description( "Determines the maximum number of decimal places allowed. When the user enters more, it is an error. When 0, it uses the value from Globals.Page.CultureInfo.NumberFormatInfo.PercentDecimalDigits." )]
      [Category( "Data" )]
      [DefaultValue( 0 )]
      [OrderedPropertyTabRules( OrderedPropertyTabImportance.Recommended, 210 )]
      public virtual int MaxDecimalPlaces
      {
         get { return fMaxDecimalPlaces; }
         set
         {
            // Here 0 means use the culture's PercentDecimalDigits, which is not the same as
            // DecimalTextBox, where 0 turns the limit off.
            if ( value < 0 )
               throw new ArgumentException( "Cannot set below 0. When 0, it uses the value from Globals.Page.CultureInfo.NumberFormatInfo.PercentDecimalDigits." );
            fMaxDecimalPlaces = value;
         }
      }

      /// <summary>
      /// Determines if the textbox can accept negative numbers.
      /// </summary>
      [DefaultValue( false )]
      public override bool AllowNegatives
      {
         get
         {
            // The override exists only so the designer's default matches the false set in the
            // constructors.
            return base.AllowNegatives;
         }
         set
         {
            base.AllowNegatives = value;
         }
      }

      /// <summary>
      /// String version of the matching double property
      /// </summary>
      [DefaultValue( "0" )]
      public override string MinValue
      {
         get
         {
            // The override exists only to declare "0" as the designer default, to match the
            // constructors.
            return base.MinValue;
         }
         set
         {
            base.MinValue = value;
         }
      }
      /// <summary>
      /// String version of the matching double property
      /// </summary>
      [DefaultValue( "100" )]
      public override string MaxValue
      {
         get
         {
            // The override exists only to declare "100" as the designer default.
            return base.MaxValue;
         }
         set
         {
            base.MaxValue = value;
         }
      }

      #endregion

      // *************************************************

      /// <summary>
      /// Function to get DESTypeConverter, given the datatype
      /// </summary>
      /// <param name="pDataTypeName">No impact.</param>
      /// <returns>the DESTypeConverter object</returns>
      public override DESTypeConverter GetDataType( string pDataTypeName )
      {
         // There is a single converter class. Sign, whole-number and symbol rules are passed to it
         // as properties rather than chosen by subclass.
         PercentDESTypeConverter _DESTypeConverter = new PercentDESTypeConverter();
         _DESTypeConverter.ShowThousandsSeparator = fShowThousandsSeparator;
         // Reads the field directly. The AllowNegatives override only forwards to the base class,
         // so the value is the same.
         _DESTypeConverter.AllowNegatives = fAllowNegatives;
         _DESTypeConverter.MaxDecimalPlaces = fMaxDecimalPlaces;
         _DESTypeConverter.WholeNumbersOnly = fWholeNumbersOnly;
         _DESTypeConverter.UsePercentSymbol = fUsePercentSymbol;
         _DESTypeConverter.AcceptPeriodAsDecimalSeparator = AcceptPeriodAsDecimalSeparator;
         return _DESTypeConverter;
      }

      /// <summary>
      /// Get the unformatted DESTypeConverter.
      /// </summary>
      /// <returns>DESTypeConverter</returns>
      protected override BaseNumberDESTypeConverter GetUnformattedDESTypeConverter()
      {
         // A plain PercentDESTypeConverter with default settings serves as the unformatted
         // converter.
         return new PercentDESTypeConverter();
      }
      /// <summary>
      /// This assigns the valid characters for a given keyboard filter mode.
      /// </summary>
      /// <returns>String of valid characters for keypress events.</returns>
      protected override string GetKeyFilter()
      {
         System.Globalization.NumberFormatInfo nf = Globals.Page.CultureInfo.NumberFormat;
         string filter = base.GetKeyFilter();
         // Unlike the currency box, the group separator is allowed only when
         // ShowThousandsSeparator is on.
         if ( ShowThousandsSeparator )
            filter += nf.NumberGroupSeparator;
         if ( !( WholeNumbersOnly ) )
            filter += nf.NumberDecimalSeparator;
         if ( UsePercentSymbol )
         {
            filter += nf.PercentSymbol;
            // A space is allowed because some cultures' percent patterns put a space between the
            // number and the symbol.
            filter += " ";
         }
         return filter;
      }
   }
}
