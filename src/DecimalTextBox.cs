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
   /// A textbox control that holds general double variables.
   /// </summary>
   [ToolboxData("<{0}:DecimalTextBox runat=\"server\"></{0}:DecimalTextBox>")]
   [ToolboxBitmap(typeof(DecimalTextBox), "TextBoxes.DecimalTextBox.bmp")]
   public class DecimalTextBox : BaseDecimalTextBox
   {
      /// <summary>
      /// A value of 0 turns off the decimal place limit. The setter rejects negative values.
      /// </summary>
      protected int fMaxDecimalPlaces;
      /// <summary>
      /// A value of -1 leaves trailing zeros untouched. A value of 0 drops the separator for whole
      /// numbers. The value is handed to the converter in GetDataType.
      /// </summary>
      protected int fTrailingZeroDecimalPlaces = -1;

      /// <summary>
      /// Default Constructor.
      /// </summary>
      public DecimalTextBox()
      {}
      /// <summary>
      /// Constructor with key properties to assign.
      /// </summary>
      /// <param name="pUseKeyboardFiltering"></param>
      /// <param name="pAllowNegatives"></param>
      public DecimalTextBox( bool pUseKeyboardFiltering, bool pAllowNegatives ) : base( pUseKeyboardFiltering, pAllowNegatives )
      { }
      /// <summary>
      /// Constructor with key properties to assign.
      /// </summary>
      /// <param name="pUseKeyboardFiltering"></param>
      /// <param name="pAllowNegatives"></param>
      /// <param name="pShowThousandsSeparator"></param>
      public DecimalTextBox( bool pUseKeyboardFiltering, bool pAllowNegatives, bool pShowThousandsSeparator ) : base( pUseKeyboardFiltering, pAllowNegatives, pShowThousandsSeparator )
      { }

      // *************************************************
      #region Style Properties

      /// <summary>
      /// Determines the maximum number of decimal places allowed.
      /// </summary>
      /// <remarks>When the user enters more, it is an error.  Set to 0 to ignore this property</remarks>
      [Description( "Determines the maximum number of decimal places allowed. When the user enters more, it is an error. Set to 0 to ignore this property." )]
      [Category( "Data" )]
      [DefaultValue( 0 )]
      [OrderedPropertyTabRules( OrderedPropertyTabImportance.Recommended, 200 )]
      public virtual int MaxDecimalPlaces
      {
         get { return fMaxDecimalPlaces; }
         set
         {
            // Negative values are rejected because 0, not -1, is what turns this limit off.
            if ( value < 0 )
               throw new ArgumentException( "Cannot set below 0. Use 0 to turn off this property." );
            fMaxDecimalPlaces = value;
         }
      }

      /// <summary>
      /// Determines how many zeroes appear after the decimal place when
      /// reformatting a double value to a string.
      /// </summary>
      /// <remarks>
      /// <p>A negative number means do nothing.</p>
      /// <p>Zero (0) will drop the decimal separator default when the value equals a whole number.</p>
      /// </remarks>
      [Description( "Determines how many zeroes appear after the decimal place when reformatting a double value to a string. -1 means do nothing. 0 drops the decimal separator when the value equals a whole number." )]
      [Category( "Formatting" )]
      [DefaultValue( -1 )]
      [OrderedPropertyTabRules( OrderedPropertyTabImportance.Recommended, 20 )]
      public virtual int TrailingZeroDecimalPlaces
      {
         get { return fTrailingZeroDecimalPlaces; }
         set { fTrailingZeroDecimalPlaces = value; }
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
         DoubleDESTypeConverter _DESTypeConverter = null; ;
         // The converter is chosen by AllowNegatives. When negatives are off, a converter for
         // positive values only is used.
         if ( AllowNegatives )
            _DESTypeConverter = new DoubleDESTypeConverter();
         else
            _DESTypeConverter = new PosDoubleDESTypeConverter();

         // These settings are copied at the moment the converter is built. A later change to a
         // property applies only to converters created after it.
         _DESTypeConverter.ShowThousandsSeparator = fShowThousandsSeparator;
         _DESTypeConverter.TrailingZeroDecimalPlaces = fTrailingZeroDecimalPlaces;
         _DESTypeConverter.MaxDecimalPlaces = fMaxDecimalPlaces;
         _DESTypeConverter.AcceptPeriodAsDecimalSeparator = AcceptPeriodAsDecimalSeparator;
         return _DESTypeConverter;
      }

      /// <summary>
      /// Get the unformatted DESTypeConverter.
      /// </summary>
      /// <returns>DESTypeConverter</returns>
      protected override BaseNumberDESTypeConverter GetUnformattedDESTypeConverter()
      {
         // The unformatted converter always allows negatives and none of the formatting options
         // are applied to it.
         return new DoubleDESTypeConverter();
      }
      /// <summary>
      /// This assigns the valid characters for a given keyboard filter mode.
      /// </summary>
      /// <returns>String of valid characters for keypress events.</returns>
      protected override string GetKeyFilter()
      {
         NumberFormatInfo nf = Globals.Page.CultureInfo.NumberFormat;
         // Both the group separator and the decimal separator of the page culture are always
         // allowed as keys, whatever MaxDecimalPlaces is set to. With a comma decimal culture, for
         // example, "." and "," are both added.
         return base.GetKeyFilter() + nf.NumberGroupSeparator + nf.NumberDecimalSeparator;
      }

   }

}
