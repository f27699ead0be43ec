/*
 * Edits a whole-number value on top of the numeric textbox base. Reads go through the base's
 * GetValue, which parses once and caches; IntegerValue, IntegerValueOrZero, IntegerNullable and
 * IntegerBindable each reshape that cached result differently for blank or unparsable text. Writes
 * end in SetValue, or in clearing Text, which drops the cache. GetDataType builds a new converter
 * on each call from AllowNegatives, ShowThousandsSeparator, FillLeadZeros and MaxLength, so
 * changing those properties affects the next parse or format.
 */
using System;
using System.Web.UI;
using System.ComponentModel;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Drawing;
using GarlaNia.DES;
using System.Data.SqlTypes;

namespace GarlaNia.DES
{
    [   ToolboxData("<{0}:IntegerTextBox runat=\"server\"></{0}:IntegerTextBox>"),
        ToolboxBitmap(typeof(GarlaNia.DES.IntegerTextBox), "TextBoxes.IntegerTextBox.bmp"),
        ControlValueProperty("IntegerValueOrZero")]
    public class IntegerTextBox: BaseNumberTextBox
    {
        public IntegerTextBox() : base() { }
        public IntegerTextBox(bool pUseKeyboardFiltering , bool pAllowNegatives) : base( pUseKeyboardFiltering , pAllowNegatives)
        {}

        public IntegerTextBox(bool pUseKeyboardFiltering , bool pAllowNegatives , bool pShowThousandsSeparator) : base( pUseKeyboardFiltering , pAllowNegatives, pShowThousandsSeparator)
        {}

        /// <summary>
        /// Chooses the shape IntegerBindable returns: int or SqlInt32, and null or DBNull.Value
        /// when blank.
        /// </summary>
        protected BindMode fBindableMode = BindMode.Normal;
        /// <summary>
        /// Zero means no padding; GetDataType caps any larger value at MaxLength.
        /// </summary>
        protected int fFillLeadZeros = 0;

        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Bindable(BindableSupport.Yes)
        ]
        public int IntegerValue {
            // GetValue returns the cached parse when one exists, and null for blank or unparsable
            // text, which becomes a FormatException here.
            get {
                object tValue = GetValue();
                if (tValue != null)
                    return (int) tValue;
                throw new FormatException("The text could not be converted into a integer.");
            }
            set {
               // Int32.MinValue is treated as blank: it clears Text instead of being stored. Any
               // other value goes through SetValue, which also caches it so later reads skip
               // parsing.
               if (value == Int32.MinValue)
                  Text = "";
               else
                  SetValue(value);
            }
        }

        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public int IntegerValueOrZero {
            get {
                // Same path as IntegerValue, but blank or invalid text yields 0 instead of
                // throwing.
                object tValue = GetValue();
                if (tValue != null)
                    return (int) tValue;
                return 0;
            }
        }

       ///<summary>
       ///Nullable version of IntegerValue, to help databinding.
       ///</summary>
       [
       Bindable(true),
       DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
       Browsable(false)
       ]
       public virtual System.Nullable<int> IntegerNullable {
          get {
             // Only blank text maps to null; non-blank text that fails to parse still throws
             // through IntegerValue.
             if (Text.Trim().Length == 0)
                return null;
             return IntegerValue;
          }
          set {
             // A non-null Int32.MinValue still ends up as blank text, via the IntegerValue setter.
             if (value != null)
                IntegerValue = (int) value;
             else
                Text = "";
          }
       }


        [
        Bindable(true),
        Category("Data"),
        DefaultValue(typeof(Int32), ""),
        Description("The numeric value that you are editing. Use with databinding (IntegerBindable=<%# code %>) and programmatic assignment only. It allows multiple types: int 16/32, SqlInt 16/32, null, string, or System.DbNull.Value."),
        MergableProperty(false),
        TypeConverter(typeof(TypelessTypeConverter)),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public virtual object IntegerBindable {
            get {
                // Blank or unparsable text returns DBNull.Value in SqlTypes mode and null otherwise;
                // the MinValue check only runs when text is present and parses.
                if (Text.Trim().Length == 0 || GetValue() == null || IntegerValue == Int32.MinValue) {
                    // Short-circuit order matters: GetValue() == null is tested before
                    // IntegerValue, so the getter never reaches the throwing path.
                    if(fBindableMode==BindMode.SqlTypes)
                        return System.DBNull.Value;
                    else
                        return null;
                }
                else
                    switch (fBindableMode) {
                        // Normal and TwoWay give the same plain int; SqlTypes wraps it, so text
                        // "42" returns SqlInt32(42).
                        case BindMode.Normal: return IntegerValue;
                        case BindMode.TwoWay: return IntegerValue;
                        case BindMode.SqlTypes: return new SqlInt32(IntegerValue);
                        default: return IntegerValue;
                       }
            }
            set {
               if (value == null || value == System.DBNull.Value)
                  Text = "";
               else {
                  // Smaller integer types widen losslessly to Int32; each branch ends in the
                  // IntegerValue setter, so Int32.MinValue from any source clears the text.
                  if(value is Int32) 
                     IntegerValue = (Int32) value;
                  else if(value is Int16) 
                     IntegerValue = Convert.ToInt32(value);
                  else if(value is byte || value is sbyte) 
                     IntegerValue = Convert.ToInt32(value);
                  else if(value is SqlInt32)
                     IntegerValue = ((SqlInt32) value).Value;
                  else if(value is SqlInt16)
                     IntegerValue = Convert.ToInt32(((SqlInt16) value).Value);
                  else if (value is String) {
                     // Whitespace-only strings clear the text instead of failing to parse.
                     string pValue = ((string) value).Trim();
                     if (pValue.Length == 0)
                        Text = "";
                     else {
                        try {
                           // Parsed with the page culture's number format; for example " -17 "
                           // trims to "-17" and becomes -17, while any failure is rethrown as an
                           // ArgumentException naming IntegerBindable.
                           IntegerValue =  Convert.ToInt32(pValue, Globals.Page.CultureInfo);
                        } catch (Exception) {
                           throw new ArgumentException("The string [" + pValue + "] cannot be converted to an integer using the Globals.Page.CultureInfo.", "IntegerBindable");
                        }
                     }
                  }
                  else {
                     // Types outside the list, such as long or decimal, are rejected even when
                     // their value would fit in an Int32.
                     throw new ArgumentException("Cannot use the type [" + value.GetType().FullName + "]. It must be an Int16, Int32, SqlInt16, SqlInt32, null, string, or DbNull.Value", "IntegerBindable");
                  }
               }
            }
        }

        [
        Category("Data"),
        DefaultValue(BindMode.Normal),
        Description("Determines what values are returned by IntegerBindable. You determine if it returns Int32 or SqlInt32 and when blank or illegal value, null or DBNull.Value."),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20)
        ]
        public virtual BindMode BindableMode {
            get {
                return fBindableMode;
            }
            set {
                fBindableMode = value;
            }
        }

        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public virtual int MinValueAsInteger {
            // Reading requires a non-blank MinValue, since MinValueAsNative returns null when
            // blank and unboxing null to int throws.
            get { return ((int) MinValueAsNative); }
            set { MinValueAsNative = value;}
        }

        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public virtual int MaxValueAsInteger {
            // Same requirement as MinValueAsInteger, for MaxValue.
            get { return ((int) MaxValueAsNative); }
            set { MaxValueAsNative = value;}
        }

        [
        Category("Formatting"),
        DefaultValue(0),
        Description("Fills the integer with lead zeros to the number of digits represented by this value. When 0, it is not use."),
        OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)
        ]
        public virtual int FillLeadZeros {
            get {
                return fFillLeadZeros;
            }
            set {
                fFillLeadZeros = value;
            }
        }


        #region region: GetValidText

        public override DESTypeConverter GetDataType(string pDataTypeName) {
            // PosInt32DESTypeConverter is assignable to this variable, so the negative-number
            // choice only changes which converter is built.
            Int32DESTypeConverter pConv = null;

            // Our own Int32 type converter
            if (AllowNegatives)
                pConv = new Int32DESTypeConverter();
            else
                pConv = new PosInt32DESTypeConverter();

            pConv.ShowThousandsSeparator = fShowThousandsSeparator;
            // Padding never exceeds the input length: MaxLength 5 with FillLeadZeros 8 pads to 5
            // digits, while MaxLength 0 leaves 8 unchanged.
            if (MaxLength > 0 && FillLeadZeros > MaxLength)
                pConv.FillLeadZeros = MaxLength;
            else 
                pConv.FillLeadZeros = FillLeadZeros;
            return pConv;
        }

        #endregion


        #region RegionConvertNativeToUnformattedText

        protected override BaseNumberDESTypeConverter GetUnformattedDESTypeConverter()
        {
            // A bare Int32 converter with none of this control's formatting settings applied, so
            // text from MinValueAsNative or MaxValueAsNative is not padded by FillLeadZeros or
            // shaped by ShowThousandsSeparator.
            return new Int32DESTypeConverter();
        }

        #endregion


        protected override string GetKeyFilter() {
            // The culture's group separator is added to the base digit filter so typed separators
            // are not blocked; with en-US and negatives allowed the filter becomes "1234567890-,".
            System.Globalization.NumberFormatInfo tNFW = Globals.Page.CultureInfo.NumberFormat;

            // overridden to allow the group separator
            return base.GetKeyFilter () + tNFW.NumberGroupSeparator;        
        }
    }
}
