/*
 * Gives a non-visual SpecialDates component its design-surface look and its data-binding setup. On
 * the surface it appears on a light-green background with an icon. The nested action list adds a
 * Data category with an EditDates command. It also exposes binding properties that read from the
 * component and write through SetPropertyValue. The outer designer exposes the field-name
 * properties itself: DataDateField goes through the base DataField, and the others read and write
 * the component directly. PreFilterProperties swaps seven of those property descriptors for copies
 * that carry a DataFieldConverter, so the property grid offers field names to choose from.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Xml.Schema;
using System.Drawing;
using System.Drawing.Design;
using System.Resources;

namespace GarlaNia.DES {
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class SpecialDatesDesigner : BaseNoHTMLDesigner {
        public override int GetProductLicenseID(Control pControl) {
          return 6;
        }
        protected override Color GetBackgroundColor() {
          return Color.LightGreen;
        }
        /// <summary>
        /// Returns a relative image path. GetResourceName below names an embedded resource with the
        /// same file name.
        /// </summary>
        protected override string GetImageURL() {
            return "Date And Time/SpecialDatesIcon.bmp";
        }
        protected override string GetResourceName() {
            return "DesignMode.NoHTMLControlIcons.SpecialDatesIcon.bmp";
        }
        public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner) {
          return new SpecialDatesDesignerActionList(pDesigner);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public class SpecialDatesDesignerActionList : DESDesignerActionList {
          private SpecialDates fSpecialDates;

          public SpecialDatesDesignerActionList(BaseDESDesigner pParent)
            : base(pParent) {
              // Throws InvalidCastException if the designer's component is not a SpecialDates.
              fSpecialDates = (SpecialDates)pParent.Component;
          }

          protected override void AddCategoryNames(DesignerActionItemCollection pItems) {
            base.AddCategoryNames(pItems);
            pItems.Add(new DesignerActionHeaderItem("Data", "Data"));
          }
          
          /// <summary>
          /// Adds no items of its own, so only the base property items are listed in the panel.
          /// </summary>
          protected override void AddPropertyItems(DesignerActionItemCollection pItems) {
            base.AddPropertyItems (pItems);
          }
          protected override void AddCommands(DesignerActionItemCollection pItems) {
            base.AddCommands (pItems);
            // "EditDates" must match the public method below, because the item calls it by name.
            pItems.Add(new DesignerActionMethodItem(this,  
              "EditDates", "Enter predefined dates", "Data",
              "Add items to the Dates property that will always be used. For the rest, add them using databinding or programmatically.", true));
          }
          public void EditDates() {
            // Opens the UI type editor registered for the component's Dates property through the
            // owning designer.
            RunUITypeEditor.EditValue(fDesigner, fSpecialDates, "Dates");
          }

          /// <summary>
          /// DataSourceConverter offers the data sources available in the designer as choices.
          /// </summary>
          [TypeConverter(typeof(System.Web.UI.Design.DataSourceConverter))]
          public object DataSource {
              get {
                  return fSpecialDates.DataSource;
              }
              set {
                SetPropertyValue(fSpecialDates, "DataSource", value);
              }
          }
          /// <summary>
          /// DataMemberConverter lists the members of the chosen DataSource.
          /// </summary>
          [TypeConverter(typeof(System.Web.UI.Design.DataMemberConverter))]
          public string DataMember {
            get {
                return fSpecialDates.DataMember;
            }
            set {
              SetPropertyValue(fSpecialDates, "DataMember", value);
            }
          }
          /// <summary>
          /// DataFieldConverter lists the fields of the bound data. The three properties below use
          /// it too.
          /// </summary>
          [TypeConverter(typeof(System.Web.UI.Design.DataFieldConverter))]
          public string DataDateField {
              get {
                  return fSpecialDates.DataDateField;
              }
              set {
                SetPropertyValue(fSpecialDates, "DataDateField", value);
              }
          }
          [TypeConverter(typeof(System.Web.UI.Design.DataFieldConverter))]
          public string DataEndDateField {
              get {
                  return fSpecialDates.DataEndDateField;
              }
              set {
                SetPropertyValue(fSpecialDates, "DataEndDateField", value);
              }
          }
          [TypeConverter(typeof(System.Web.UI.Design.DataFieldConverter))]
          public string DataLabelField {
              get {
                  return fSpecialDates.DataLabelField;
              }
              set {
                SetPropertyValue(fSpecialDates, "DataLabelField", value);
              }
          }
          [TypeConverter(typeof(System.Web.UI.Design.DataFieldConverter))]
          public string DataDescriptionField {
              get {
                  return fSpecialDates.DataDescriptionField;
              }
              set {
                SetPropertyValue(fSpecialDates, "DataDescriptionField", value);
              }
          }
        }
        /// <summary>
        /// Names the property that the base DataField represents. DataDateField below reads and
        /// writes through DataField rather than the component.
        /// </summary>
        protected override string GetDataFieldName() {
          return "DataDateField";
        }
        public string DataDateField {
          get {
            return DataField;
          }
          set {
            DataField = value;
          }
        }
        /// <summary>
        /// Casts Component to SpecialDates on every access and assigns directly, without going
        /// through SetPropertyValue.
        /// </summary>
        public string DataEndDateField {
          get {
            return ((SpecialDates)Component).DataEndDateField;
          }
          set {
            ((SpecialDates)Component).DataEndDateField = value;
          }
        }
        public string DataLabelField {
          get {
            return ((SpecialDates)Component).DataLabelField;
          }
          set {
            ((SpecialDates)Component).DataLabelField = value;
          }
        }
        public string DataDescriptionField {
          get {
            return ((SpecialDates)Component).DataDescriptionField;
          }
          set {
            ((SpecialDates)Component).DataDescriptionField = value;
          }
        }

        /// <summary>
        /// The time, end-time, duration and time-row description fields exist only on this
        /// designer, not on the action list.
        /// </summary>
        public string DataTimeField {
          get {
            return ((SpecialDates)Component).DataTimeField;
          }
          set {
            ((SpecialDates)Component).DataTimeField = value;
          }
        }
        
        public string DataEndTimeField {
          get {
            return ((SpecialDates)Component).DataEndTimeField;
          }
          set {
            ((SpecialDates)Component).DataEndTimeField = value;
          }
        }
        public string DataDurationField {
          get {
            return ((SpecialDates)Component).DataDurationField;
          }
          set {
            ((SpecialDates)Component).DataDurationField = value;
          }
        }
        public string DataTimeRowDescriptionField {
          get {
            return ((SpecialDates)Component).DataTimeRowDescriptionField;
          }
          set {
            ((SpecialDates)Component).DataTimeRowDescriptionField = value;
          }
        }
        /// <summary>
        /// After the base filtering, each of seven names is looked up, rebuilt with an added
        /// TypeConverterAttribute(DataFieldConverter), and stored back under the same key. The copy
        /// is created against this designer's type, so the grid reads and writes through the
        /// matching properties above. DataDateField is not among the seven.
        /// </summary>
        protected override void PreFilterProperties(IDictionary pProperties) {
            base.PreFilterProperties(pProperties);
            PropertyDescriptor lPDNew = (PropertyDescriptor)pProperties["DataEndDateField"];
            lPDNew = TypeDescriptor.CreateProperty(this.GetType(), lPDNew, new TypeConverterAttribute(typeof(System.Web.UI.Design.DataFieldConverter)));
            pProperties["DataEndDateField"] = lPDNew;

            lPDNew = (PropertyDescriptor)pProperties["DataLabelField"];
            lPDNew = TypeDescriptor.CreateProperty(this.GetType(), lPDNew, new TypeConverterAttribute(typeof(System.Web.UI.Design.DataFieldConverter)));
            pProperties["DataLabelField"] = lPDNew;

            lPDNew = (PropertyDescriptor)pProperties["DataDescriptionField"];
            lPDNew = TypeDescriptor.CreateProperty(this.GetType(), lPDNew, new TypeConverterAttribute(typeof(System.Web.UI.Design.DataFieldConverter)));
            pProperties["DataDescriptionField"] = lPDNew;

            lPDNew = (PropertyDescriptor)pProperties["DataTimeField"];
            lPDNew = TypeDescriptor.CreateProperty(this.GetType(), lPDNew, new TypeConverterAttribute(typeof(System.Web.UI.Design.DataFieldConverter)));
            pProperties["DataTimeField"] = lPDNew;

            lPDNew = (PropertyDescriptor)pProperties["DataTimeRowDescriptionField"];
            lPDNew = TypeDescriptor.CreateProperty(this.GetType(), lPDNew, new TypeConverterAttribute(typeof(System.Web.UI.Design.DataFieldConverter)));
            pProperties["DataTimeRowDescriptionField"] = lPDNew;

            lPDNew = (PropertyDescriptor)pProperties["DataDurationField"];
            lPDNew = TypeDescriptor.CreateProperty(this.GetType(), lPDNew, new TypeConverterAttribute(typeof(System.Web.UI.Design.DataFieldConverter)));
            pProperties["DataDurationField"] = lPDNew;

            lPDNew = (PropertyDescriptor)pProperties["DataEndTimeField"];
            lPDNew = TypeDescriptor.CreateProperty(this.GetType(), lPDNew, new TypeConverterAttribute(typeof(System.Web.UI.Design.DataFieldConverter)));
            pProperties["DataEndTimeField"] = lPDNew;
        }


      }
}
