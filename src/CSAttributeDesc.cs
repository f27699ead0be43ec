using System;
using System.Web.UI;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Web.UI.WebControls;
using System.Drawing.Design;

namespace GarlaNia.DES
{
   /// <summary>
   /// Represents a client side attribute or style value to change on a control.
   /// </summary>
   [CategoryOrder("Attributes to Change")]
   [TypeConverter(typeof(ExpandableObjectConverter))]
   public class CSAttributeDesc : System.ICloneable
   {
      /// <summary>
      /// Constructor
      /// </summary>
      public CSAttributeDesc ()
      {
      }

      /// <summary>
      /// Constructors
      /// </summary>
      /// <param name="pAttributeName"></param>
      /// <param name="pValue"></param>
      /// <param name="pDataType"></param>
      /// <param name="pAttributeType"></param>
      public CSAttributeDesc (string pAttributeName, string pValue, AttributeDataType pDataType, AttributeType pAttributeType)
      {
         // The four values are stored as given, with no trimming or null check, so a null name or
         // value stays null here.
         AttributeName = pAttributeName;
         Value = pValue;
         DataType = pDataType;
         AttributeType = pAttributeType;
      }

      protected AttributeType fAttributeType;
      /// <summary>
      /// Use to determine if the AttributeName is a field's Attribute or Style. 
      /// Default is Attribute. Found in the Attributes to Change category.
      /// </summary>
      [Category("Attributes to Change")]
      [Description("Determines if the AttributeName is an Attribute or Style of the field.")]
      [DefaultValue(AttributeType.Attribute)]
      [NotifyParentProperty(true)]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
      public virtual AttributeType AttributeType
      {
         get
         {
            return fAttributeType;
         }
         set
         {
            fAttributeType = value;
         }
      }


      /// <summary>
      /// Starts as an empty string so an unset name never reads as null.
      /// </summary>
      protected string fAttributeName = "";
      /// <summary>
      /// The name of the client side attribute or style.
      /// It is required and must be a valid JavaScript name.
      /// A list of HTML attributes is available from
      /// http://www.w3.org/TR/html401/index/attributes.html.
      /// </summary>
      [Category("Attributes to Change")]
      [DefaultValue("")]
      [Description("The name of the client side attribute or style. It is required and must be a valid JavaScript name.")]
      [NotifyParentProperty(true)]
      [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 20)]
      public virtual string AttributeName
      {
         get
         {
            return fAttributeName;
         }
         set
         {
            fAttributeName = value;
         }
      }

      /// <summary>
      /// Starts as an empty string so an unset value never reads as null.
      /// </summary>
      protected string fValue = "";
      /// <summary>
      /// A string representation of the value to be assigned to the attribute.
      /// </summary>
      [Category("Attributes to Change")]
      [DefaultValue("")]
      [Description("A string representation of the value to be assigned to the attribute.")]
      [NotifyParentProperty(true)]
      [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 50)]
      public virtual string Value
      {
         get
         {
            return fValue;
         }
         set
         {
            fValue = value;
         }
      }

      protected AttributeDataType fDataType;
      /// <summary>
      /// Use to determine the data type of the Attribute or style.
      /// </summary>
      [Category("Attributes to Change")]
      [DefaultValue(AttributeDataType.String)]
      [NotifyParentProperty(true)]
      [OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 30)]
      [Description("Determines the data type of the Attribute or style.")]
      public virtual AttributeDataType DataType
      {
         get
         {
            return fDataType;
         }
         set
         {
            fDataType = value;
         }
      }

      #region ICloneable Members

      /// <summary>
      /// Duplicates this
      /// </summary>
      /// <returns></returns>
      public virtual object Clone()
      {
         // Clone builds a separate instance through the four-value constructor, so later changes
         // to the copy do not reach this object.
         return new CSAttributeDesc(AttributeName, Value, DataType, AttributeType);
      }

      /// <summary>
      /// Used to copy the contents of pOrig into this
      /// </summary>
      /// <param name="pOrig"></param>
      public virtual void Apply(CSAttributeDesc pOrig)
      {
         AttributeName = pOrig.AttributeName;
         AttributeType = pOrig.AttributeType;
         Value = pOrig.Value;
         DataType = pOrig.DataType;
      }
      #endregion
   }
}
