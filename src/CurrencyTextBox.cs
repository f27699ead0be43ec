using System;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Globalization;

namespace GarlaNia.DES
{
   /// <summary>
   /// A textbox control that holds currency values.
   /// </summary>
   [ToolboxData("<{0}:CurrencyTextBox runat=\"server\"></{0}:CurrencyTextBox>")]
   [ToolboxBitmap(typeof(CurrencyTextBox), "TextBoxes.CurrencyTextBox.bmp")]
   public class CurrencyTextBox : BaseDecimalTextBox
   {
      /// <summary>
      /// The value is read by the base DecimalValue to decide whether currency symbols are parsed,
      /// and by GetDataType to choose the converter.
      /// </summary>
      protected bool fUseCurrencySymbol;
      protected bool fAllowExtraDecimalDigits;
      protected bool fHideDecimalWhenZero;
      protected bool fWholeNumbersOnly;

      /// <summary>
      /// Default Constructor.
      /// </summary>
      public CurrencyTextBox(){}

      /// <summary>
      /// Constructor that takes key properties as arguments.
      /// </summary>
      /// <param name="pUseKeyboardFiltering"></param>
      /// <param name="pAllowNegatives"></param>
      /// <param name="pUseCurrencySymbol"></param>
      /// <param name="pAllowExtraDecimalDigits"></param>
      public CurrencyTextBox( bool pUseKeyboardFiltering, bool pAllowNegatives, bool pUseCurrencySymbol, bool pAllowExtraDecimalDigits ) : base( pUseKeyboardFiltering, pAllowNegatives )
      {
         // Only this constructor sets the symbol and extra-digit options. The others leave both as
         // false.
         UseCurrencySymbol = pUseCurrencySymbol;
         AllowExtraDecimalDigits = pAllowExtraDecimalDigits;
      }

      // *************************************************
      #region Style Properties

      /// <summary>
      /// Determines if the currency symbol can appear in the text.
      /// </summary>
      [Description( "Determines if the currency symbol can appear in the text." )]
      [Category( "Formatting" )]
      [DefaultValue( false )]
      [OrderedPropertyTabRules( OrderedPropertyTabImportance.Recommended, 10 )]
      public bool UseCurrencySymbol
      {
         get { return fUseCurrencySymbol; }
         set { fUseCurrencySymbol = value; }
      }


      /// <summary>
      /// Lets the user enter more decimal digits than defined by
      /// NumberFormat.CurrentDecimalDigits.
      /// </summary>
      [Description( "Lets the user enter more decimal digits than defined by the NumberFormat.CurrentDecimalDigits when true." )]
      [Category( "Data" )]
      [DefaultValue( false )]
      [OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 200 )]
      public bool AllowExtraDecimalDigits
      {
         get { return fAllowExtraDecimalDigits; }
         set { fAllowExtraDecimalDigits = value; }
      }


      /// <summary>
      /// When a currency that has only zeros in the decimal part, determines
      /// if the decimal part is hidden.
      /// </summary>
      /// <example>
      /// A 5.00 value appears as 5 when this value is set to true,
      /// or 5.00 when its false.
      /// </example>
      [Description( "Determines if a currency that has only zeros in the decimal part shows the decimal part. When true, the decimal part is hidden." )]
      [Category( "Formatting" )]
      [DefaultValue( false )]
      [OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 80 )]
      public bool HideDecimalWhenZero
      {
         get { return fHideDecimalWhenZero; }
         set { fHideDecimalWhenZero = value; }
      }

      /// <summary>
      /// When true, the currency textbox only accepts and displays the whole number,
      /// with currency formatting.  The decimal separator is not allowed.
      /// </summary>
      [Description( "When true, the currency textbox only accepts and displays the whole number, with currency formatting. The decimal separator is not allowed." )]
      [Category( "Editing" )]
      [DefaultValue( false )]
      [OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 150 )]
      public virtual bool WholeNumbersOnly
      {
         get { return fWholeNumbersOnly; }
         set { fWholeNumbersOnly = value; }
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
         // There are four converter variants, chosen by AllowNegatives and UseCurrencySymbol.
         CurrencyDESTypeConverter _DESTypeConverter = null; ;
         if ( AllowNegatives )
         {
            if ( UseCurrencySymbol )
               _DESTypeConverter = new CurrencyWSymbolDESTypeConverter();
            else
               _DESTypeConverter = new CurrencyDESTypeConverter();
         }
         else
         {
            if ( UseCurrencySymbol )
               _DESTypeConverter = new PosCurrencyWSymbolDESTypeConverter();
            else
               _DESTypeConverter = new PosCurrencyDESTypeConverter();

         }

         // The inversion is deliberate. When extra decimal digits are allowed, the converter is
         // told not to enforce the culture's CurrencyDecimalDigits.
         _DESTypeConverter.UseDecimalDigits = !fAllowExtraDecimalDigits;
         _DESTypeConverter.ShowThousandsSeparator = fShowThousandsSeparator;
         _DESTypeConverter.HideDecimalWhenZero = HideDecimalWhenZero;
         _DESTypeConverter.WholeNumbersOnly = WholeNumbersOnly;
         _DESTypeConverter.AcceptPeriodAsDecimalSeparator = AcceptPeriodAsDecimalSeparator;

         return _DESTypeConverter;
      }

      /// <summary>
      /// Get the unformatted DESTypeConverter.
      /// </summary>
      /// <returns>DESTypeConverter</returns>
      protected override BaseNumberDESTypeConverter GetUnformattedDESTypeConverter()
      {
         // The unformatted converter has no symbol and no positive-only rule.
         return new CurrencyDESTypeConverter();
      }
      /// <summary>
      /// This assigns the valid characters for a given keyboard filter mode.
      /// </summary>
      /// <returns>String of valid characters for keypress events.</returns>
      protected override string GetKeyFilter()
      {
         NumberFormatInfo nf = Globals.Page.CultureInfo.NumberFormat;
         // Uses the Currency* separators, which can differ from the Number* ones in the same
         // culture.
         string filter = base.GetKeyFilter() + nf.CurrencyGroupSeparator;
         // When WholeNumbersOnly is set, the decimal separator is left out of the allowed keys, so
         // it cannot be typed.
         if ( !( WholeNumbersOnly ) )
            filter += nf.CurrencyDecimalSeparator;

         // Parentheses are allowed because some culture currency formats write negative amounts as
         // "(5.00)".
         if ( AllowNegatives )
            filter += "()"; ;
         if ( UseCurrencySymbol )
            filter += nf.CurrencySymbol;
         return filter;
      }

   }

}
