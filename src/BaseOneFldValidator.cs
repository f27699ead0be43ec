/*
 * Binds a validator to one control to evaluate, holding that binding in a ControlConnection that
 * is created lazily and later copied onto the validator action's condition. ControlIDToEvaluate
 * and ControlToEvaluate both read and write through ControlToEvaluateConnection, whose getter
 * calls EnsureControlConnections first, so the connection exists before any ID or instance is
 * stored. TransferProperties pushes the connection, the data type and the Label text into the
 * action and its condition. At runtime, TransferPropertiesFromControl then lets the action read
 * settings from the resolved control. The same connection and control are reported to AJAX updates
 * and to the connected-control and data-connection searches.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Xml.Serialization;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace GarlaNia.DES
{
   [DefaultPropertyAttribute("ControlIDToEvaluate")]
   public abstract class BaseOneFldValidator : BaseAnyValidator
   {
      #region fields
      /// <summary>
      /// Built by EnsureControlConnections and stays null until the first access to
      /// ControlToEvaluateConnection, ControlIDToEvaluate or ControlToEvaluate.
      /// </summary>
      protected ControlConnection fControlToEvaluateConnection = null;
      /// <summary>
      /// Created on the first read of Label, so it can be null here even though the property never
      /// returns null.
      /// </summary>
      protected LabelText fLabel = null;
      #endregion

      public BaseOneFldValidator()
      {
      }
      public BaseOneFldValidator(string pErrorMessage, string pGroup, string pControlIDToEvaluate) :
             base(pErrorMessage, pGroup)
      {
         // Assigning the ID goes through ControlToEvaluateConnection, so the connection is built
         // at this point during construction.
         ControlIDToEvaluate = pControlIDToEvaluate;
      }
      public BaseOneFldValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
                 string pErrorMessage, string pSummaryErrorMessage, string pGroup,
                 string pControlIDToEvaluate) :
         base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pGroup)
      {
         ControlIDToEvaluate = pControlIDToEvaluate;
      }
      public BaseOneFldValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
            string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
             string pGroup, string pControlIDToEvaluate) :
         base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup)
      {
         ControlIDToEvaluate = pControlIDToEvaluate;
      }
      public BaseOneFldValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
            string pErrorMessage, string pSummaryErrorMessage, string pErrorMessageLookupID, string pSummaryErrorMessageLookupID,
             string pGroup, System.Web.UI.Control pControlToEvaluate) :
         base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup)
      {
         // Stores an instance rather than an ID, on the same connection that the ID-based
         // constructors use.
         ControlToEvaluate = pControlToEvaluate;
      }

      // ------- PUBLIC Properties ------

      #region ControlIDToEvaluate + ControlToEvaluate Properties

      /// <summary>
      /// Contains the ID of the control whose value to evaluate. 
      /// When setting it programmatically, you can also assign a
      /// control instance to ControlToEvaluate.
      /// </summary>
      [CategoryAttribute("Condition"),
      DefaultValue(""),
      Description("The control whose value will be evaluated. Alternatively, you can programmatically assign a control instance to ControlToEvaluate."),
      EditorAttribute(typeof(ConditionControlIDTypeEditor), typeof(UITypeEditor)),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 20)
      ]
      public virtual string ControlIDToEvaluate
      {
         // The ID and ControlToEvaluate are two views of one shared connection, which is created
         // here first if it does not yet exist.
         get { return ControlToEvaluateConnection.ControlID; }
         set { ControlToEvaluateConnection.ControlID = value; }
      }


      /// <summary>
      /// Identifies the control instance to evaluate. This will override the 
      /// ControlIDToEvaluate property.
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
      Browsable(false)]
      public virtual Control ControlToEvaluate
      {
         set { ControlToEvaluateConnection.ControlInstance = value; }
         get { return ControlToEvaluateConnection.ControlInstance; }
      }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
      Browsable(false)]
      public ControlConnection ControlToEvaluateConnection
      {
         get
         {
            // Called on every read so callers never see a null connection. The first call decides
            // whether the connection is cloned from the action's condition or created new.
            EnsureControlConnections();
            return fControlToEvaluateConnection;
         }
      }

      #endregion

      #region Label
      /// <summary>
      /// A reusable object that sets the {LABEL} token's value.
      /// </summary>
      [
      DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
      Description("Provides text for the {LABEL} token which can appear in the ErrorMessage and SummaryErrorMessage properties."),
      Category("Error Messages"),
      TypeConverter(typeof(LabelTextTypeConverter)),
      NotifyParentProperty(true),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100)
      ]
      public virtual LabelText Label
      {
         get 
         {
            // The LabelText is tied to this validator when it is first created, and the same
            // object is returned on every later read.
            if (fLabel == null)
               fLabel = new LabelText(this);
            return fLabel;
         }
      }

      #endregion
      #region protected methods

      protected override void TransferProperties()
      {
         // The base properties go first. The code below then overwrites the condition's own
         // control connection with this validator's.
         base.TransferProperties();

         // Only single-field conditions have a ControlToEvaluateConnection to receive the binding.
         // Other conditions are left as the base set them.
         if (fValidatorAction.Condition is BaseOneFieldCondition)
         {
            BaseOneFieldCondition Bofc = (BaseOneFieldCondition)fValidatorAction.Condition;
            if (this.ControlToEvaluateConnection != null)
            {
               Bofc.ControlToEvaluateConnection.CopyFrom(this.ControlToEvaluateConnection);
               // Set after CopyFrom so the parent is this validator, whatever the copy carried
               // over.
               Bofc.ControlToEvaluateConnection.ParentNamingObject = this;
               // The data type is copied only outside design mode, and only when both the
               // validator and its condition implement IDataTypeProperty.
               if (!fInDesignModeB && this is IDataTypeProperty && Bofc is IDataTypeProperty)
               {
                  (Bofc as IDataTypeProperty).DataType = (this as IDataTypeProperty).DataType;
               }
            }
         }
         // The Label text is applied only for actions derived from BaseOneFldValidatorAction.
         if (fValidatorAction is BaseOneFldValidatorAction)
            (fValidatorAction as BaseOneFldValidatorAction).Label.Apply(Label);
      }
      protected override void TransferPropertiesFromControl()
      {
         base.TransferPropertiesFromControl();

         // Skipped in design mode and when no control instance resolves, so the action only reads
         // from a real control.
         if (!fInDesignModeB && ControlToEvaluate != null)
         {
            fValidatorAction.TransferPropertiesFromControl(ControlToEvaluate, 1);
         }
      }
      /// <summary>
      /// This ensures that the array of controls get created with control IDs
      /// in them. If you call this method after control instances get assigned to
      /// them, they will be erased in favor of IDs.
      /// </summary>
      protected virtual void EnsureControlConnections()
      {
         // Builds only when the field is null, so on later calls an existing connection keeps
         // whatever ID or instance it holds.
         if (fControlToEvaluateConnection == null)
         {
            if (ValidatorAction.Condition is BaseOneFieldCondition)
            {
               // Starts from a copy of the condition's own connection rather than a plain one,
               // then reparents the copy to this validator.
               fControlToEvaluateConnection = (ControlConnection)(((BaseOneFieldCondition)ValidatorAction.Condition).ControlToEvaluateConnection).Clone();
               fControlToEvaluateConnection.ParentNamingObject = this;
            }
            else
               fControlToEvaluateConnection = new ControlConnection(this, true, "ControlIDToEvaluate", this);
         }
      }

      #endregion

      #region Public Methods

      #region SetChildrenInAJAXUpdate
      public override void SetChildrenInAJAXUpdate()
      {
         base.SetChildrenInAJAXUpdate();
         // Adds the evaluated control to the AJAX update after whatever the base marks.
         AJAXManager.MarkInAJAXUpdate(ControlToEvaluate);
      }
      #endregion

      #region GetConnectedControls + GetDataConnections 
      public override void GetConnectedControls( UniqueControls pControls )
      {
         base.GetConnectedControls( pControls );
         // Contributes the one evaluated control after the base's controls.
         pControls.Add(ControlToEvaluate);
      }
      public override void GetDataConnections( System.Collections.Generic.List<BaseDataConnection> pConnections, bool pSearchEverywhere)
      {
         base.GetDataConnections( pConnections, pSearchEverywhere );
         // Adds the connection object rather than the control, so callers see the ID or instance
         // binding itself.
         pConnections.Add( ControlToEvaluateConnection );
      }
      #endregion
      #endregion
   }
}
