/*
 * Turns design-time property values into short summary strings for a property grid. Each converter
 * overrides ConvertTo and handles only a string destination: it builds a count phrase such as "1
 * item" or "3 items" for a collection, or a description built from an object's fields. Every other
 * destination type is passed to the base converter. Converters derived from CollectionConverter
 * test the value with "is" before casting, so a null or other value reaches the base. Most of the
 * others map null to a fixed word and then cast directly. DurationConverter also parses strings
 * into TimeSpan values and formats them as hours, minutes and seconds.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace GarlaNia.DES {
   /// <summary>
   /// Ensures the property appears as a collection editor, even if the object is null
   /// </summary>
   public class ConditionCollectionConverter : System.ComponentModel.CollectionConverter {
      /// <summary>
      /// Custom text is produced only when a string is requested and the value is a
      /// ConditionCollection. A count of exactly 1 gives the singular "1 item"; any other count,
      /// zero included, gives the plural, so 0 yields "0 items" and 4 yields "4 items".
      /// </summary>
      public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture,
                                       object pValue, Type pDestinationType) {
         // The "is" test is false for null, so a null collection skips the count text and gets the
         // base CollectionConverter result.
         if (pDestinationType == typeof(String) && pValue is ConditionCollection) {
            ConditionCollection cc = (ConditionCollection)pValue;
            if (cc.Count == 1) return "1 item";
            else return cc.Count.ToString() + " items";
         }

         // Non-string destinations and non-ConditionCollection values keep the standard
         // CollectionConverter behaviour.
         return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
      }
      /// <summary>
      /// This override and the two below pass straight through to the base class, so this converter
      /// converts and parses exactly as CollectionConverter does apart from the string text above.
      /// </summary>
      public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext pContext, System.Type pDestinationType) {
         return base.CanConvertTo(pContext, pDestinationType);
      }
      public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext pContext, System.Type pSourceType) {
         return base.CanConvertFrom(pContext, pSourceType);
      }
      public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture, object pValue) {
         return base.ConvertFrom(pContext, pCulture, pValue);
      }
   }





   /// <summary>
   /// Ensures the property appears as a collection editor, even if the object is null
   /// </summary>
   public class ControlConnectionCollectionConverter : System.ComponentModel.CollectionConverter {
      /// <summary>
      /// Follows the same pattern as the ConditionCollection converter, but counts controls: 1
      /// gives "1 control", and 0 or 5 give "0 controls" or "5 controls".
      /// </summary>
      public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture,
                                       object pValue, Type pDestinationType) {
         if (pDestinationType == typeof(String) && pValue is ControlConnectionCollection) {
            ControlConnectionCollection cc = (ControlConnectionCollection)pValue;
            if (cc.Count == 1) return "1 control";
            else return cc.Count.ToString() + " controls";
         }

         return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
      }
   }



   /// <summary>
   /// Designer Property Converter that writes the LabelText object. 
   /// </summary>
   public class LabelTextTypeConverter : System.ComponentModel.ExpandableObjectConverter {
      /// <summary>
      /// Describes a LabelText by priority. The quoted Text comes first, then TextLookupID.
      /// LabelControlID is shown only when both are empty, and "Not set" appears when all three are
      /// empty. For example, Text "Name" with TextLookupID "N1" yields: Text: "Name"; TextLookupID:
      /// N1.
      /// </summary>
      public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture,
                                 object pValue, System.Type pDestinationType) {
         if (pDestinationType == typeof(string)) {
            string sRet = "";
            // The cast and the Length reads below require the value to be a LabelText whose Text,
            // TextLookupID and LabelControlID are non-null strings.
            LabelText obj = (LabelText)pValue;
            if (obj.Text.Length > 0) sRet = "Text: \"" + obj.Text + "\"";
            if (obj.TextLookupID.Length != 0) {
               // The "; " separator is added only when Text already contributed, so a lone
               // TextLookupID shows without a leading separator.
               if (sRet.Length > 0) sRet += "; ";
               sRet += "TextLookupID: " + obj.TextLookupID;
            }
            // The label control ID is a fallback that is shown alone and never combined with the
            // other two parts.
            if (sRet.Length == 0 && obj.LabelControlID.Length != 0)
               sRet = obj.LabelControlID;
            if (sRet.Length == 0) sRet = "Not set";
            return sRet;
         }
         return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
      }
   }


   /// <summary>
   /// Prevents an error message in the designer with the IsDynamic property.
   /// </summary>
   public class ErrorFormatterTypeConverter : System.ComponentModel.TypeConverter {
      /// <summary>
      /// A null formatter is shown with a fixed label that names TextErrorFormatter. Otherwise the
      /// text is the formatter's Name followed by its runtime class name in parentheses. The cast
      /// requires a non-null value to derive from BaseErrorFormatter.
      /// </summary>
      public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture,
                                       object pValue, Type pDestinationType) {
         if (pDestinationType == typeof(string)) {
            if (pValue == null) return "Text (class: TextErrorFormatter)";
            else return ((BaseErrorFormatter)pValue).Name + " (class: " + pValue.GetType().Name + ")";
         }
         return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
      }
   }


   /// <summary>
   /// Designer Property Converter that writes the NoErrorFormatter object. 
   /// </summary>
   public class NoErrorFormatterTypeConverter : System.ComponentModel.ExpandableObjectConverter {
      /// <summary>
      /// A null value reads "Mode: Off". Otherwise the text starts with "Mode: &lt;Mode&gt;; Show:
      /// " and lists what the formatter displays.
      /// </summary>
      public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture,
                                 object pValue, System.Type pDestinationType) {
         if (pDestinationType == typeof(string)) {
            if (pValue == null) return "Mode: Off";
            else {
               NoErrorFormatter nef = (NoErrorFormatter)pValue;
               string s = "Mode: " + nef.Mode.ToString() + "; Show: ";
               // Records the prefix length, so later steps can tell whether the image or text part
               // has already been appended.
               int iLen = s.Length;
               // An empty string and the "{DEFAULT}" marker both count as not set, for ImageURL
               // here and for Text below.
               if (nef.ImageURL.Length > 0 && nef.ImageURL != "{DEFAULT}")
                  s += "Image";
               if (nef.Text.Length > 0 && nef.Text != "{DEFAULT}") {
                  // " and " joins the parts only when the image part was already added. With both
                  // set and Text "Err", the text ends: Show: Image and "Err".
                  if (iLen < s.Length) s += " and ";
                  s += "\"" + nef.Text + "\"";
               }
               // If nothing was appended after the prefix, " [nothing]" is added so the summary
               // never ends on a bare "Show:".
               if (iLen == s.Length) s += " [nothing]";
               return s;
            }
         }
         return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
      }
   }




   /// <summary>
   /// Shows the condition as a string and identifies the class.
   /// </summary>
   public class OneConditionTypeConverter : System.ComponentModel.TypeConverter {
      /// <summary>
      /// A null condition shows "None". Any other value shows its runtime type name, and a
      /// BaseCondition adds ": " plus its own Describe() text. A value of another type shows only
      /// its type name.
      /// </summary>
      public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture,
                                       object pValue, System.Type pDestinationType) {

         if (pDestinationType == typeof(string)) {
            if (pValue == null) return "None";
            else {
               string s = pValue.GetType().Name;
               if (pValue is BaseCondition) s += ": " + ((BaseCondition)pValue).Describe();
               return s;
            }
         }
         return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
      }
   }


   /// <summary>
   /// Designer Property Converter that writes the CSAttributeDesc object without it being in parenthesis.
   /// </summary>
   public class CSAttributeDescTypeConverter : System.ComponentModel.ExpandableObjectConverter {
      /// <summary>
      /// A null value and an empty AttributeName both read "Not set". Otherwise the text is "name =
      /// value". A Style attribute gets the "style." prefix, and a String data type wraps the value
      /// in quotes. For example, AttributeName "color", type Style, String data and Value "red"
      /// give: style.color = "red".
      /// </summary>
      public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture,
                                 object pValue, System.Type pDestinationType) {
         if (pDestinationType == typeof(string)) {
            if (pValue == null) return "Not set";
            else {
               CSAttributeDesc pdd = (CSAttributeDesc)pValue;
               if (pdd.AttributeName.Length == 0) return "Not set";
               else {
                  string s = pdd.AttributeName + " = ";
                  if (pdd.AttributeType == AttributeType.Style) s = "style." + s;
                  if (pdd.DataType == AttributeDataType.String) s += "\"" + pdd.Value + "\"";
                  else s += pdd.Value;
                  return s;
               }
            }
         }
         return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
      }
   }



   /// <summary>
   /// Designer Property Converter that writes the StateSettings object. 
   /// </summary>
   public class StateSettingsTypeConverter : System.ComponentModel.ExpandableObjectConverter {
      /// <summary>
      /// The text comes entirely from StateSettings.Describe(). There is no null or type check, so
      /// the value must be a non-null StateSettings.
      /// </summary>
      public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture,
                                 object pValue, System.Type pDestinationType) {
         if (pDestinationType == typeof(string)) {
            return ((StateSettings)pValue).Describe();
         }
         return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
      }
   }

   /// <summary>
   /// Designer Property Converter that writes the CompareToStringsCollection object. 
   /// </summary>
   public class CompareToStringsTypeConverter : System.ComponentModel.TypeConverter {
      /// <summary>
      /// Null shows "None". A non-null value is cast without an "is" test, so it must be a
      /// CompareToStringsCollection. A count of 1 gives "1 item" and any other count gives "N
      /// items".
      /// </summary>
      public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture,
                                 object pValue, System.Type pDestinationType) {
         if (pDestinationType == typeof(string)) {
            if (pValue == null) return "None";
            else if (((CompareToStringsCollection)pValue).Count == 1) return "1 item";
            else return ((CompareToStringsCollection)pValue).Count.ToString() + " items";
         }
         return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
      }
   }

   /// <summary>
   /// Designer Property Converter that writes the LabeledControlsCollection object. 
   /// </summary>
   public class LabeledControlTypeConverter : System.ComponentModel.TypeConverter {
      /// <summary>
      /// Follows the same null-then-cast pattern for LabeledControlsCollection, with the words
      /// "control" and "controls", so 0 gives "0 controls".
      /// </summary>
      public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture,
                                 object pValue, System.Type pDestinationType) {
         if (pDestinationType == typeof(string)) {
            if (pValue == null) return "None";
            else if (((LabeledControlsCollection)pValue).Count == 1) return "1 control";
            else return ((LabeledControlsCollection)pValue).Count.ToString() + " controls";
         }
         return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
      }
   }




   /// <summary>
   /// Designer Property Converter that writes the SelectedIndexRangesCollection object. 
   /// </summary>
   public class SelectedIndexRangeTypeConverter : System.ComponentModel.TypeConverter {
      /// <summary>
      /// Follows the same pattern for SelectedIndexRangesCollection, counting ranges: 1 gives "1
      /// range" and 3 gives "3 ranges".
      /// </summary>
      public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture,
                                 object pValue, System.Type pDestinationType) {
         if (pDestinationType == typeof(string)) {
            if (pValue == null) return "None";
            else if (((SelectedIndexRangesCollection)pValue).Count == 1) return "1 range";
            else return ((SelectedIndexRangesCollection)pValue).Count.ToString() + " ranges";
         }
         return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
      }
   }




   /// <summary>
   /// Designer Property Converter that writes the UnwantedWordsCollection object. 
   /// </summary>
   public class UnwantedWordsCollectionTypeConverter : System.ComponentModel.TypeConverter {
      /// <summary>
      /// Follows the same pattern for UnwantedWordsCollection, counting strings: 1 gives "1 string"
      /// and 0 gives "0 strings".
      /// </summary>
      public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture,
                                 object pValue, System.Type pDestinationType) {
         if (pDestinationType == typeof(string)) {
            if (pValue == null) return "None";
            else if (((UnwantedWordsCollection)pValue).Count == 1) return "1 string";
            else return ((UnwantedWordsCollection)pValue).Count.ToString() + " strings";
         }
         return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
      }
   }



   /// <summary>
   /// Designer Property Converter that writes the SegmentList object. 
   /// </summary>
   public class MultiSegmentConverter : System.ComponentModel.TypeConverter {
      /// <summary>
      /// Null shows "???". For a SegmentList, any count other than 1 gives "N Segments", so both 0
      /// and 2 use the plural, and exactly 1 gives "1 Segment".
      /// </summary>
      public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture,
                                 object pValue, System.Type pDestinationType) {
         if (pDestinationType == typeof(string)) {
            if (pValue == null) return "???";
            else {
               SegmentList obj = (SegmentList)pValue;
               if (obj.Count != 1) return obj.Count.ToString() + " Segments";
               return "1 Segment";
            }
         }

         return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
      }
   }



   /// <summary>
   /// Designer Property Converter that writes the CalcList object. 
   /// </summary>
   public class CalcListConverter : System.ComponentModel.TypeConverter {
      /// <summary>
      /// Null shows "None"; otherwise the CalcList count gives "1 item" or "N items", with the cast
      /// requiring a CalcList.
      /// </summary>
      public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture,
                                 object pValue, System.Type pDestinationType) {
         if (pDestinationType == typeof(string)) {
            if (pValue == null) return "None";
            else if (((CalcList)pValue).Count == 1) return "1 item";
            else return ((CalcList)pValue).Count.ToString() + " items";
         }
         return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
      }
   }



   /// <summary>
   /// Designer Property Converter that writes the ConstantsForSelectedIndexes object. 
   /// </summary>
   public class ConstantsForSelectedIndexesTypeConverter : System.ComponentModel.TypeConverter {
      /// <summary>
      /// Follows the same pattern for ConstantsForSelectedIndexes: null shows "None", 1 gives "1
      /// item" and other counts give "N items".
      /// </summary>
      public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture,
                                 object pValue, System.Type pDestinationType) {
         if (pDestinationType == typeof(string)) {
            if (pValue == null) return "None";
            else if (((ConstantsForSelectedIndexes)pValue).Count == 1) return "1 item";
            else return ((ConstantsForSelectedIndexes)pValue).Count.ToString() + " items";
         }
         return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
      }
   }


   /// <summary>
   /// Designer Property Converter that writes the MenuCommandList object. 
   /// </summary>
   [EditorBrowsable(EditorBrowsableState.Never)]
   public class MenuListCollectionConverter : System.ComponentModel.CollectionConverter {
      /// <summary>
      /// Only a MenuCommandList gets custom text, "1 menu item" or "N menu items". Null and other
      /// types fall through to CollectionConverter.
      /// </summary>
      public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture,
                                 object pValue, System.Type pDestinationType) {
         if (pDestinationType == typeof(string) && pValue is MenuCommandList) {
            MenuCommandList obj = (MenuCommandList)pValue;
            if (obj.Count == 1) return "1 menu item";
            else return obj.Count.ToString() + " menu items";
         }

         return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
      }
   }


   /// <summary>
   /// Designer Property Converter that writes the ClickList object. 
   /// </summary>
   [EditorBrowsable(EditorBrowsableState.Never)]
   public class ClickListCollectionConverter : System.ComponentModel.CollectionConverter {
      /// <summary>
      /// Only a ClickList gets custom text, "1 click item" or "N click items". The "is" test sends
      /// null to the base converter.
      /// </summary>
      public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture,
                                 object pValue, System.Type pDestinationType) {
         if (pDestinationType == typeof(string) && pValue is ClickList) {
            ClickList obj = (ClickList)pValue;
            if (obj.Count == 1) return "1 click item";
            else return obj.Count.ToString() + " click items";
         }

         return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
      }
   }


   /// <summary>
   /// Designer Property Converter that tells the user to use DataBinding syntax.
   /// </summary>
   public class TypelessTypeConverter : System.ComponentModel.TypeConverter {
      /// <summary>
      /// Every value, null included, shows the same fixed instruction text, so the grid never
      /// displays the actual value of this property.
      /// </summary>
      public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture,
                                       object pValue, System.Type pDestinationType) {
         if (pDestinationType == typeof(string)) {
            return "Use DataBinding syntax in the ASP.NET declaration of this control.";
         }
         return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
      }

   }



   /// <summary>
   /// Designer Property Converter that writes the SpecialDatesCollection object.
   /// </summary>
   [EditorBrowsable(EditorBrowsableState.Never)]
   public class SpecialDatesCollectionConverter : System.ComponentModel.CollectionConverter {
      /// <summary>
      /// A SpecialDatesCollection gives "1 item" or "N items". Other values, null included, use the
      /// base CollectionConverter text.
      /// </summary>
      public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture,
                                 object pValue, System.Type pDestinationType) {
         if (pDestinationType == typeof(string) && pValue is SpecialDatesCollection) {
            if (((SpecialDatesCollection)pValue).Count == 1) return "1 item";
            else return ((SpecialDatesCollection)pValue).Count.ToString() + " items";
         }

         return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
      }
   }


   /// <summary>
   /// Designer Property Converter that writes the TokenDefinitionCollection object.
   /// </summary>
   [EditorBrowsable(EditorBrowsableState.Never)]
   public class TokenDefinitionCollectionConverter : System.ComponentModel.CollectionConverter {
      /// <summary>
      /// A TokenDefinitionCollection is counted as tokens formatted, for example "2 tokens
      /// formatted". Null goes to the base converter.
      /// </summary>
      public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture,
                                 object pValue, System.Type pDestinationType) {
         if (pDestinationType == typeof(string) && pValue is TokenDefinitionCollection) {
            if (((TokenDefinitionCollection)pValue).Count == 1) return "1 token formatted";
            else return ((TokenDefinitionCollection)pValue).Count.ToString() + " tokens formatted";
         }

         return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
      }
   }



   /// <summary>
   /// Designer Property Converter that writes the DataFieldWithTokenCollection object. 
   /// </summary>
   [EditorBrowsable(EditorBrowsableState.Never)]
   public class DataFieldWithTokenCollectionConverter : System.ComponentModel.CollectionConverter {
      /// <summary>
      /// A DataFieldWithTokenCollection is counted as fields: 1 gives "1 field" and 3 gives "3
      /// fields".
      /// </summary>
      public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture,
                                 object pValue, System.Type pDestinationType) {
         if (pDestinationType == typeof(string) && pValue is DataFieldWithTokenCollection) {
            if (((DataFieldWithTokenCollection)pValue).Count == 1) return "1 field";
            else return ((DataFieldWithTokenCollection)pValue).Count.ToString() + " fields";
         }

         return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
      }
   }


   /// <summary>
   /// Designer Property Converter that writes the TimePickerCollection object.
   /// </summary>
   [EditorBrowsable(EditorBrowsableState.Never)]
   public class TimePickerCollectionConverter : System.ComponentModel.CollectionConverter {
      /// <summary>
      /// A TimePickerCollection gives "1 item" or "N items". Null and other types go to the base
      /// converter.
      /// </summary>
      public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture,
                                 object pValue, System.Type pDestinationType) {
         if (pDestinationType == typeof(string) && pValue is TimePickerCollection) {
            TimePickerCollection tpc = (TimePickerCollection)pValue;
            if (tpc.Count == 1) return "1 item";
            else return tpc.Count.ToString() + " items";
         }

         return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
      }
   }




   /// <summary>
   /// TypeConverter for Duration to work with the Property Jr. designer.
   /// </summary>
   [EditorBrowsable(EditorBrowsableState.Advanced)]
   public class DurationConverter : System.ComponentModel.TimeSpanConverter {
      /// <summary>
      /// Null and the empty string both become TimeSpan.MinValue, which serves as the "no duration"
      /// value that ConvertTo turns back into an empty string. A non-empty string is parsed by
      /// Globals.ConvertStringToDuration with the given culture, and other source types go to
      /// TimeSpanConverter.
      /// </summary>
      public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture, object pValue) {
         if (pValue == null) return System.TimeSpan.MinValue;
         else if (pValue is string) {
            if (pValue.ToString().Length == 0) return System.TimeSpan.MinValue;
            else return Globals.ConvertStringToDuration((string)pValue, pCulture);
         } else return base.ConvertFrom(pContext, pCulture, pValue);
      }


      public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture, object pValue, Type pDestinationType) {
         // The type check runs before the destination test, so a non-null value that is not a
         // TimeSpan throws for every destination type, not only for string.
         if (pValue != null && !(pValue is TimeSpan))
            throw new System.ArgumentException("Invalid value. It must be a TimeSpan.");

         if (pDestinationType == typeof(string)) {
            if (pValue == null) return string.Empty;
            System.TimeSpan ts = (TimeSpan)pValue;

            // MinValue turns back into an empty string, so an unset duration survives a round trip
            // through ConvertFrom and ConvertTo.
            if (ts == System.TimeSpan.MinValue) return string.Empty;

            // Whole days are folded into the hour count, so the text never has a day part. For
            // example, 1 day 2 hours 5 minutes 7 seconds gives 26 hours.
            int iHours = ts.Days * 24 + ts.Hours;
            // The separator comes from pCulture.DateTimeFormat, so this branch needs a non-null
            // culture. With ":" the text so far is "26:".
            string sRet = iHours.ToString() + pCulture.DateTimeFormat.TimeSeparator;
            // Minutes below 10 get a leading zero only when the culture's LongTimePattern contains
            // "mm". With "mm" and "ss" the example above gives "26:05:07"; with neither it gives
            // "26:5:7".
            if (ts.Minutes < 10 && pCulture.DateTimeFormat.LongTimePattern.IndexOf("mm") > -1)
               sRet += "0" + ts.Minutes.ToString() + pCulture.DateTimeFormat.TimeSeparator;
            else sRet += ts.Minutes.ToString() + pCulture.DateTimeFormat.TimeSeparator;

            // Seconds are padded the same way, but only when LongTimePattern contains "ss", and no
            // separator follows them.
            if (ts.Seconds < 10 && pCulture.DateTimeFormat.LongTimePattern.IndexOf("ss") > -1)
               sRet += "0" + ts.Seconds.ToString();
            else sRet += ts.Seconds.ToString();

            return sRet;
         }

         return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
      }
   }


   /// <summary>
   /// Designer Property Converter that writes the ListItemCollection object. 
   /// </summary>
   [EditorBrowsable(EditorBrowsableState.Never)]
   public class ListItemCollectionConverter : System.ComponentModel.CollectionConverter {
      /// <summary>
      /// A System.Web ListItemCollection is counted as "1 ListItem" or "N ListItems". Null and
      /// other types go to the base converter.
      /// </summary>
      public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture,
                                 object pValue, System.Type pDestinationType) {
         if (pDestinationType == typeof(string) && pValue is System.Web.UI.WebControls.ListItemCollection) {
            if (((System.Web.UI.WebControls.ListItemCollection)pValue).Count == 1) return "1 ListItem";
            else return ((System.Web.UI.WebControls.ListItemCollection)pValue).Count.ToString() + " ListItems";
         }

         return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);

      }
   }

   /// <summary>
   /// Designer Property Converter that writes the QuickDateList object. 
   /// </summary>
   [EditorBrowsable(EditorBrowsableState.Never)]
   public class QuickDateListCollectionConverter : System.ComponentModel.CollectionConverter {
      /// <summary>
      /// A QuickDateList gives "1 item" or "N items", and anything else uses the
      /// CollectionConverter text.
      /// </summary>
      public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture,
                                 object pValue, System.Type pDestinationType) {
         if (pDestinationType == typeof(string) && pValue is QuickDateList) {
            QuickDateList qdl = (QuickDateList)pValue;
            if (qdl.Count == 1) return "1 item";
            else return qdl.Count.ToString() + " items";
         }

         return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
      }
   }



   /// <summary>
   /// Designer Property Converter that writes the SmartDate object.
   /// </summary>
   public class SmartDateTypeConverter : System.ComponentModel.ExpandableObjectConverter {
      /// <summary>
      /// The text comes from SmartDate.Describe(). The "is" test sends null and other types to
      /// ExpandableObjectConverter's default string.
      /// </summary>
      public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture,
                                 object pValue, System.Type pDestinationType) {
         if (pDestinationType == typeof(string) && pValue is SmartDate) {
            return ((SmartDate)pValue).Describe();
         }
         return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
      }



   }


}
