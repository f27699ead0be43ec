using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web.UI;

namespace GarlaNia.DES
{
   /// <summary>
   /// Each item of ConextMenu's ClickItems property defines a control to listen to mousedown events on.
   /// </summary>
   /// <remarks>See the ClickItem property for details.
   /// <para/>Enter Client IDs as strings for ControlID (on the Inspector). Select the control through
   /// the ControlInstance property.
   /// <para/>If the control is a server-side control, you may also specify
   /// default values Variable1InScript or Variable2InScript. The context menu has
   /// properties that match these names and may overwrite the Variable1InScript and
   /// Variable2InScript.</remarks>
   [DefaultProperty("ControlID")]
   public class ClickItem {



      /// <summary>
      /// Get and set the control to listen for mousedown events on using the control's client ID.
      /// </summary>
      /// <remarks>The client ID is not available until the client is rendered, so you cannot use this
      /// property in the ASP.NET markup. Use a literal string in the ASP.NET markup like this:
      /// <para><code>
      /// &lt;des:ContextMenu runat="server" ID="ContextMenu1">
      ///   &lt;des:ClickItems>
      ///     &lt;des:ClickItem ControlID="MyButton1" />
      ///   &lt;/des:ClickItems>
      /// &lt;/des:ContextMenu>
      /// </code></para>
      /// <para>If you leave this "" (the default), this menu's ClickItem is the entire client-side document and all HTML elements.</para>
      /// </remarks>
      [Category("Appearance"),
       NotifyParentProperty(true),
       DefaultValue(""),
       Description(@"The ID of a control that will popup the context menu on a onmousedown event. If you want a context menu anywhere on the window, assign this to """".")]
      [Editor(typeof(ControlConnectionTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
      public string ControlID {
         // Reading or writing this creates the ControlConnection on first use, using whatever
         // Owner is set at that moment.
         get { return ControlToClickConnection.ControlID; }
         set { ControlToClickConnection.ControlID = value; }
      }

      /// <summary>
      /// Obsolete - Use ControlID instead
      /// </summary>
      [Browsable(false),
       EditorBrowsable(EditorBrowsableState.Never),
       DefaultValue(""),
       Obsolete("New property name: ControlID. This name still works for SET but not for GET.")]
      public string xControlID {
         // The getter always returns "", which equals the DefaultValue, so the designer never
         // persists this old name. Only setting it has an effect, and it forwards to ControlID.
         get { return ""; }
         set { this.ControlID = value; }
      }

      /// <summary>
      /// Get and set the control to listen on using the actual control.
      /// </summary>
      /// <remarks>Only use this when defining the ClickItem through code. Do not
      /// use it in the ASP.NET markup. Use the ControlID property instead.</remarks>
      [Browsable(false),
       DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public virtual System.Web.UI.Control ControlInstance {
         // This goes through the same lazily created ControlConnection as ControlID, so both names
         // describe one target.
         get { return ControlToClickConnection.ControlInstance; }
         set { ControlToClickConnection.ControlInstance = value; }
      }

      /// <summary>
      /// Obsolete - use ControlInstance.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Never),
       Browsable(false),
       DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
       Obsolete("New property name: ControlInstance. This name still works.")]
      public System.Web.UI.Control xControl {
         get { return ControlInstance; }
         set { ControlInstance = value; }
      }

      /// <summary>
      /// Get and set the ControlConnection object used to connect to a specific control. 
      /// </summary>
      /// <remarks>Do not assign the ControlID or ControlInstance property in the ControlConnection
      /// object. Set the ControlID or ControlInstance property in this object, which will assign them
      /// into the ControlConnection object.</remarks>
      [Browsable(false),
       DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public ControlConnection ControlToClickConnection {
         // The connection is built once and then kept. Every constructor that takes arguments sets
         // ControlID or ControlInstance before Owner can be assigned, so in that case the
         // connection is created while Owner is still null. Later changes to Owner do not rebuild
         // it.
         get {
            if (fControlToClickConnection == null) {
               // VS2008: Must pass "this.ControlID" because the IDE gets confused when it must set back a control
               // from an event which forces an Initialize.
               fControlToClickConnection = new ControlConnection(
                   (System.Web.UI.Control)this.Owner, true, "ControlID", (INamingObject)this.Owner);
            }
            return fControlToClickConnection;
         }
      }

      /// <summary>
      /// Stays null until ControlToClickConnection is first read.
      /// </summary>
      protected ControlConnection fControlToClickConnection = null;

      /// <summary>
      /// Get or set the MouseButtonType property which specifies the mouse button that reveals the context menu.
      /// </summary>
      /// <seealso cref="MouseButtonType"/>
      [Category("Appearance"),
       Description(@"The mouse button that causes the popup menu to appear"),
       DefaultValue(MouseButtonType.Left)]
      public MouseButtonType MouseButtonType {
         get { return fMouseButtonType; }
         set { fMouseButtonType = value; }
      }

      /// <summary>
      /// Obsolete - used MouseButtonType instead
      /// </summary>
      [Browsable(false),
       EditorBrowsable(EditorBrowsableState.Never),
       DefaultValue(MouseButtonType.Left),
       Obsolete("New property name: MouseButtonType. This name still works for SET but not for GET.")]
      public MouseButtonType xMouseButtonType {
         // The getter always returns Left, which matches the DefaultValue, so only setting this
         // name does anything.
         get { return MouseButtonType.Left; }
         set { this.MouseButtonType = value; }
      }


      /// <summary>
      /// Left matches the DefaultValue attribute above. Change both together or the designer will
      /// persist the default.
      /// </summary>
      protected MouseButtonType fMouseButtonType = MouseButtonType.Left;



      /// <summary>
      /// Get or set the value that can be used in the script property values
      /// </summary>
      /// <remarks>Use this property when you are declaring the overall menu through code only.
      /// Use the Variable1InScript property when you declare the overall menu in the ASP.NET markup.</remarks>
      [Browsable(false),
       DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public object Variable1InScript {
         get { return fVariable1InScript; }
         set {
            // Null is always accepted and clears the value; GetScript then writes the script
            // literal null.
            if (value == null) {
               fVariable1InScript = null; return;
            }
            // Only these exact runtime types are kept, because GetScript can only write these as
            // script literals. A long, short, float or decimal is rejected, not converted. The
            // check must stay in step with the branches in GetScript.
            if (value is System.Web.UI.Control || value is string || value is double ||
               value is Int32 || value is System.Boolean) {
               fVariable1InScript = value; return;
            }
            // The setter throws, so the previous value is kept when the type is rejected.
            throw new System.ArgumentException("Only these types allowed in Variable1InScript: string, integer, double, boolean, and Control.");
         }
      }

      /// <summary>
      /// Obsolete - use Variable1InScript.
      /// </summary>
      [Browsable(false),
       EditorBrowsable(EditorBrowsableState.Never),
       Obsolete("New property name: Variable1InScript. This name still works."),
       DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public object xVariable1InScript {
         get { return this.Variable1InScript; }
         set { this.Variable1InScript = value; }
      }



      /// <summary>
      /// Get or set the value that can be used in the script property values
      /// </summary>
      /// <remarks>Use this property when you are declaring the overall menu through code only.
      /// Use the Variable2InScript property when you declare the overall menu in the ASP.NET markup.</remarks>
      [Browsable(false),
       DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public object Variable2InScript {
         get { return fVariable2InScript; }
         set {
            // The same rules apply as for Variable1InScript: null clears the value, and other
            // types must match the GetScript branches.
            if (value == null) {
               fVariable2InScript = null; return;
            }
            // Keep this list identical to the one in Variable1InScript and to GetScript.
            if (value is System.Web.UI.Control || value is string || value is double ||
               value is Int32 || value is System.Boolean) {
               fVariable2InScript = value; return;
            }
            throw new System.ArgumentException("Only these types allowed in Variable2InScript: string, integer, double, boolean, and Control.");
         }
      }

      /// <summary>
      /// Obsolete - use Variable2InScript
      /// </summary>
      [Browsable(false),
       EditorBrowsable(EditorBrowsableState.Never),
       Obsolete("New property name: Variable2InScript. This name still works."),
       DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public object xVariable2InScript {
         get { return this.Variable2InScript; }
         set { this.Variable2InScript = value; }
      }

      protected object fVariable1InScript;
      protected object fVariable2InScript;



      /// <summary>
      /// Default constructor. This is required by ASP.NET to build these instances
      /// through a ASP.NET declaration.
      /// </summary>
      public ClickItem() {
      }

      /// <summary>
      /// Constructor assigns the properties through code
      /// </summary>
      /// <param name="pControlID">See the ControlID property for details.</param>
      /// <param name="pMouseButtonType">See the MouseButtonType property for details.</param>
      /// <seealso cref="ControlID"/>
      /// <seealso cref="MouseButtonType"/>
      public ClickItem(string pControlID, MouseButtonType pMouseButtonType) {
         // This triggers creation of the ControlConnection while Owner is still null.
         ControlID = pControlID;
         this.MouseButtonType = pMouseButtonType;
      }

      /// <summary>
      /// Constructor assigns the properties through code
      /// </summary>
      /// <param name="pControlID">See the ControlID property for details.</param>
      /// <param name="pMouseButtonType">See the MouseButtonType property for details.</param>
      /// <param name="pVariable1InScript">See the Variable1InScript property for details.</param>
      /// <param name="pVariable2InScript">See the Variable2InScript property for details.</param>
      /// <seealso cref="ControlID"/>
      /// <seealso cref="MouseButtonType"/>
      public ClickItem(string pControlID, MouseButtonType pMouseButtonType,
                                          object pVariable1InScript, object pVariable2InScript) {
         ControlID = pControlID;
         this.MouseButtonType = pMouseButtonType;
         // These setters validate the types, so an unsupported object throws from the constructor.
         this.Variable1InScript = pVariable1InScript;
         this.Variable2InScript = pVariable2InScript;
      }

      /// <summary>
      /// Constructor assigns the properties through code
      /// </summary>
      /// <param name="pControl">The server control to listen for mousedown events on.</param>
      /// <param name="pMouseButtonType">See the MouseButtonType property for details.</param>
      /// <seealso cref="ControlInstance"/>
      /// <seealso cref="MouseButtonType"/>
      public ClickItem(System.Web.UI.Control pControl, MouseButtonType pMouseButtonType) {
         // As with the string overload, the connection is created here before any Owner is
         // assigned.
         ControlInstance = pControl;
         this.MouseButtonType = pMouseButtonType;
      }

      /// <summary>
      /// Constructor assigns the properties through code
      /// </summary>
      /// <param name="pControl">The server control to listen for mousedown events on.</param>
      /// <param name="pMouseButtonType">See the MouseButtonType property for details.</param>
      /// <param name="pVariable1InScript">See the Variable1InScript property for details.</param>
      /// <param name="pVariable2InScript">See the Variable2InScript property for details.</param>
      /// <seealso cref="ControlInstance"/>
      /// <seealso cref="MouseButtonType"/>
      public ClickItem(System.Web.UI.Control pControl, MouseButtonType pMouseButtonType,
                                          object pVariable1InScript, object pVariable2InScript) {
         ControlInstance = pControl;
         this.MouseButtonType = pMouseButtonType;
         this.Variable1InScript = pVariable1InScript;
         this.Variable2InScript = pVariable2InScript;
      }

      /// <summary>
      /// Return the correct Variable1InScript for a script value.
      /// </summary>
      public string GetVariable1Script() {
         // The result is a script literal, not the raw value, so it can be placed directly into
         // generated script.
         return GetScript(this.Variable1InScript);
      }

      /// <summary>
      /// Return the correct Variable2InScript for a script value.
      /// </summary>
      public string GetVariable2Script() {
         return GetScript(this.Variable2InScript);
      }

      /// <summary>
      /// Turns a value into a script literal. Null and any type not listed become the literal null.
      /// </summary>
      protected string GetScript(object pValue) {
         if (pValue == null) return "null";
         else if (pValue is String)
            return "'" + ((string)pValue).Replace(@"\", @"\\").Replace("'", @"\'") + "'"; 
         else if (pValue is Int32) return pValue.ToString();
         else if (pValue is double) return ((double)pValue).ToString(System.Globalization.CultureInfo.InvariantCulture);
         else if (pValue is bool) {
            // Written in lowercase, as script expects, instead of the True/False that
            // bool.ToString gives.
            if ((bool)pValue) return "true";
            else return "false";
         } else if (pValue is Control) {
            // The ClientID is put in quotes without escaping. It is read at the time the script is
            // built, so the control must already be in its final place in the control tree.
            return @"'" + ((Control)pValue).ClientID + @"'";            
         } 
         return "null";
      }


      /// <summary>
      /// Read-only. Returns a user friendly name to this ClickItem.
      /// </summary>
      [Browsable(false),
       DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
       EditorBrowsable(EditorBrowsableState.Never)]
      public string Name {
         get {
            // Example: MouseButtonType Right with ControlID "Btn1" gives "Right button click on
            // Btn1". A MouseButtonType value outside the three cases leaves only the target part.
            string sRet = "";                         // MouseButtonType
            switch (this.MouseButtonType ) {
               case MouseButtonType.Left: sRet = @"Left button click on "; break;
               case MouseButtonType.Right: sRet = "Right button click on "; break;
               case MouseButtonType.Both: sRet = "Either button click on "; break;
            }
            // An empty ControlID means the whole document, matching the ControlID remarks.
            if (this.ControlID.Length == 0) sRet += " the document";
            else sRet += this.ControlID;
            return sRet;

         }
      }



      /// <summary>
      /// Get and set the context menu that owns this object.
      /// </summary>
      [Browsable(false),
       EditorBrowsable(EditorBrowsableState.Never),
       DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public BaseMenu Owner {
         // ControlToClickConnection reads this when it is first created, so set it before the
         // connection is first used.
         get { return fOwner; }
         set { fOwner = value; }
      }


      protected BaseMenu fOwner = null;


      internal bool fScriptedB = false;
   }


   /// <summary>
   /// Represents one ScriptBuilder for ClickItem that uses both Script Values.
   /// </summary>
   internal class ClickItemScriptBuilder : ScriptBuilder {

      /// <summary>
      /// pToggleClientID is stored as given; the field's "" default applies only if the property is
      /// never set.
      /// </summary>
      public ClickItemScriptBuilder(string pToggleClientID) {
         fToggleClientID = pToggleClientID;
      }
      /// <summary>
      /// ClientID of the control that will get the context menu when it gets a click
      /// </summary>
      public string ToggleClientID {
         get { return fToggleClientID; }
         set { fToggleClientID = value; }
      }
      protected string fToggleClientID = "";

   }

}
