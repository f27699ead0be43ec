using System;
using System.Web.UI;

using System.Web.UI.WebControls; 
using System.ComponentModel;
namespace GarlaNia.DES
{
#region RequiredCheckStateControl

/// <summary>
/// An object that indicates a CheckBox method within a set of methods to determine if a control is empty
/// </summary>
[Serializable]
public class RequiredCheckStateControl: RequiredTextControl
{


   #region Constructors
   /// <summary>
   /// Initializes a new instance of the RequiredCheckStateControl class.
   /// </summary>
   public RequiredCheckStateControl(): base()    
   {
   }


   /// <summary>
   /// Initializes a new instance of the RequiredCheckStateControl class with the given ID to find.
   /// </summary>
   /// <param name="pControlIDToEvaluate">The ID to find the CheckBox control to evaluate.</param>
   public RequiredCheckStateControl(string pControlIDToEvaluate): base(pControlIDToEvaluate)
   {
   }

   /// <summary>
   /// Initializes a new instance of the RequiredCheckStateControl class with the given control to find.
   /// </summary>
   /// <param name="pControlToEvaluate">The CheckBox control to evaluate.</param>
   public RequiredCheckStateControl(Control pControlToEvaluate): base(pControlToEvaluate)
   {
   }

      /// <summary>
      /// Initializes a new instance of the RequiredCheckStateControl class with the given ID to find.
      /// </summary>
      /// <param name="pControlIDToEvaluate">The ID to find the CheckBox control to evaluate.</param>
      /// <param name="pCheckedIsAssigned">True if Checked is Assigned. False if Checked is Unchecked. Same as setting CheckedIsAssigned=true or false</param>
   public RequiredCheckStateControl( string pControlIDToEvaluate, bool pCheckedIsAssigned )
      : base( pControlIDToEvaluate ) {
      CheckedIsAssigned = pCheckedIsAssigned;
   }

   /// <summary>
   /// Initializes a new instance of the RequiredCheckStateControl class with the given control to find.
   /// </summary>
      /// <param name="pControlToEvaluate">The CheckBox control to evaluate.</param>
   /// <param name="pCheckedIsAssigned">True if Checked is Assigned. False if Checked is Unchecked. Same as setting CheckedIsAssigned=true or false</param>
   public RequiredCheckStateControl( Control pControlToEvaluate, bool pCheckedIsAssigned )
      : base( pControlToEvaluate ) {
      CheckedIsAssigned = pCheckedIsAssigned;
   }
   #endregion

      #region public Properties
      #region ControlState Properties
      /// <summary>
      /// True if the Checked state is assigned for these CheckBox controls. False to indicate Unchecked.
      /// </summary>
      [Description("When true, Checked is assigned and unchecked is unassigned. When false, its the reverse."),
      DefaultValue( true ),
      Category("Condition")]
      public virtual bool CheckedIsAssigned {
         get {
            // The checked state is stored through UnassignedValues: an empty list means no value
            // marks the box as empty, so Checked counts as the answer; "1" marks the checked state
            // as the empty one, so Unchecked counts as the answer.
            return UnassignedValues.Length == 0;
         }
         set {
            // Setting true clears the unassigned list and false stores "1". Any other
            // UnassignedValues text reads back as false here, since only an empty list gives true.
            UnassignedValues = value ? "" : "1";
         }
      }
      #endregion

      /// <summary>
      /// Make sure that ControlToEvaluateConnection is assigned
      /// </summary>
      protected override void EnsureControlConnections() {
         if ( this.fControlToEvaluateConnection == null ) {
            // Created lazily with a CheckStateControlConnection so that only CheckBox controls
            // pass IsValidControl; true allows the connection to hold no control yet.
            this.fControlToEvaluateConnection = new CheckStateControlConnection( this.Owner, true, "ControlIDToEvaluate", (INamingObject)(object)this.Owner );
         }
      }

      #region Unused and Hidden Properties and Methods
      /// <summary>
      /// Hidden from the designer and from serialization because CheckedIsAssigned owns this value;
      /// storing both would let a saved UnassignedValues override the CheckedIsAssigned setting.
      /// </summary>
      [Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
      public override string UnassignedValues {
         get {
            return base.UnassignedValues;
         }
         set {
            base.UnassignedValues = value;
         }
      }
      [Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ), EditorBrowsable( EditorBrowsableState.Never )]
      public override bool UnassignedCaseInsensitive {
         get {
            return base.UnassignedCaseInsensitive;
         }
         set {
            base.UnassignedCaseInsensitive = value;
         }
      }
      #endregion
      #endregion


      /// <summary>
      /// Copy this control.
      /// </summary>
      /// <returns></returns>
      public override object Clone() {
         RequiredCheckStateControl oCloned = new RequiredCheckStateControl();
         // The owner must be set before the connection is copied, because the new connection's
         // owner is assigned from it and CopyFrom runs against that connection.
         oCloned.SetOwner( this.Owner );

         // The connection owner is set again after CopyFrom so the clone keeps this object's Owner
         // even if the copy carried a different one.
         oCloned.ControlToEvaluateConnection.CopyFrom( this.ControlToEvaluateConnection );
         oCloned.ControlToEvaluateConnection.Owner = this.Owner;

         // Copying UnassignedValues also carries the CheckedIsAssigned state, since that property
         // is stored only in this field.
         oCloned.UnassignedValues = this.UnassignedValues;
         oCloned.UnassignedCaseInsensitive = this.UnassignedCaseInsensitive;

         return oCloned;
      }
}
#endregion


#region CheckStateControlConnection

/// <summary>
/// Maintains a reference of a Control to the RequiredControlsToEvaluate object.
/// </summary>
[Serializable]
public class CheckStateControlConnection : ControlConnection {

  #region Constructors

    /// <summary>
    /// Initializes a new instance of the CheckStateControlConnection class.
    /// </summary>
    /// <param name="pOwner">The Control that contains this object.</param>
    /// <param name="pAllowNoControl">True if the user is allowed to not have a control. False will throw an exception if there is no control.</param>
    /// <param name="pPropertyName">The property name that ties this connection to the Component.</param>
    /// <param name="pParentNamingObject">The object that contains this for naming purposes.</param>
    public CheckStateControlConnection( Control pOwner, bool pAllowNoControl, string pPropertyName, INamingObject pParentNamingObject) :
      base(pOwner, pAllowNoControl, pPropertyName, pParentNamingObject) {
    }
    #endregion

   /// <summary>
   /// Return true if the Control is a CheckBox.
   /// </summary>
   /// <param name="pControl"></param>
   /// <returns></returns>
   override public bool IsValidControl( Control pControl ) {
      // Only CheckBox and its subclasses, such as RadioButton, are accepted; any other control
      // type is rejected.
      return (pControl is CheckBox);
   }

}
#endregion

}
