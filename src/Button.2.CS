using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.Design;

namespace GarlaNia.DES
{
   /// <summary>
   /// Replacement for HtmlInputButton that provides the ValidationGroup
   /// property to validate only a part of the Page.
   /// </summary>
   [ToolboxBitmap(typeof(System.Web.UI.HtmlControls.HtmlInputButton))]
   [Designer(typeof(SubmitControlDesigner))]
   public class HtmlInputButton : System.Web.UI.HtmlControls.HtmlInputButton, IDESSubmitControl, IControlSupportsAJAXPanels
   {
      /*******************************
       * Control Properties
       *******************************/
      protected string fGroup = "";
      protected TrueFalseDefault fSkipPostBackEventsWhenInvalid;
      protected string fConfirmMessage = "";
      protected string fConfirmMessageLookupID = "";
      protected string fLookedupConfirmMessage;
      protected bool fDisableOnSubmit;
      protected bool fInAJAXUpdate;
      protected ButtonValidateState fButtonValidateState;
      private InAJAXUpdateModified fInAJAXUpdateModified;


      public HtmlInputButton () 
      {
      }
       
      public HtmlInputButton ( string pType ) : base( pType )
      {
      }

      /*******************************
       * Control Properties
       *******************************/


      // DESIGN-TIME
      /// <summary>
      /// When specified this Validation constrol is only processed when one of the submit buttons with the same Group is pressed.
      /// Overrides ValidationGroup
      /// To attach this Validation constrol to all submit buttons, set Group to "*".
      /// </summary>
      [     
      Category("Validation"),
      DefaultValue(""),
      Description("Runs validators whose Group property matches this one. Use '*' to run all validators on the page.")
      ]
      public virtual string Group 
      { 
         get 
         { 
            return fGroup; 
         } 
         set 
         { 
            fGroup = value; 
         } 
      }
      // DESIGN-TIME
      /// <summary>
      /// Determines if the button fires its server-side Click and Command events when IsValid is false.
      /// When CausesValidation = false, it always fires these events.
      /// When set to Default, it gets the value from the global setting DefaultSkipPostBackEventsWhenInvalid.
      /// </summary>
      [     
      Category("Validation"),
      DefaultValue(TrueFalseDefault.Default),
      Description("Determines if the button fires its server-side Click and Command events when IsValid is false. When CausesValidation = false, it always fires these events. When set to Default, it gets the value from the global setting DefaultSkipPostBackEventsWhenInvalid.")
      ]
      public virtual TrueFalseDefault SkipPostBackEventsWhenInvalid 
      { 
         get 
         { 
            return fSkipPostBackEventsWhenInvalid; 
         } 
         set 
         { 
            fSkipPostBackEventsWhenInvalid = value; 
         } 
      }

      // DESIGN-TIME
      /// <summary>
      /// Assign when you want to override the default Confirm message specified 
      /// on the page (Globals.Page.ConfirmMessage).  
      /// </summary>
      [Category("Behavior"),
      DefaultValue(""),
      Description("Overrides the default Confirm message of GarlaNia.DES.Globals.Page.ConfirmMessage when assigned. Use this when individual buttons need different messages."),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))
      ]
      public virtual string ConfirmMessage 
      { 
         get 
         { 
            return fConfirmMessage; 
         } 
         set 
         { 
            fConfirmMessage = value; 
         } 
      }
      // DESIGN-TIME
      /// <summary>
      /// Used by StringLookup (system form). 
      /// Determines the string used for the Submit control's ConfirmMessage.
      /// So you can store Confirm messages in resources, database, or files.
      /// String must be stored in the String Lookup System Group: ConfirmMessages
      /// </summary>
      [Category("Behavior"),
      DefaultValue(""),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 105),
      Description("Alternative to ConfirmMessage used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: ConfirmMessages"),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))
      ]
      public virtual string ConfirmMessageLookupID 
      { 
         get 
         { 
            return fConfirmMessageLookupID; 
         } 
         set 
         { 
            fConfirmMessageLookupID = value; 
         } 
      }

      protected virtual string GetLookedUpConfirmMessage()
      {
         if( fLookedupConfirmMessage == null )
            fLookedupConfirmMessage = StringLookup.StringIDLookup( this.ConfirmMessageLookupID, this.ConfirmMessage, StringLookup.StringLookupGroup.ConfirmMessages );
         return fLookedupConfirmMessage;
      }


      // DESIGN-TIME
      /// <summary>
      /// When true, the control is disabled after the page submits. This means the client user can only click on the control once. 
      /// You can also add the code "return false;" after "return confirm(...)" in the onclick attribute and submitting
      /// the page.
      /// </summary>
      [Category("Behavior"),
      DefaultValue(false),
      Description("When true, the control will be disabled after the page submits.")
      ]
      public virtual bool DisableOnSubmit 
      { 
         get 
         { 
            return fDisableOnSubmit; 
         } 
         set 
         { 
            fDisableOnSubmit = value; 
         } 
      }

      // DESIGN-TIME
      /// <summary>
      /// When true, the control will be part of the block of HTML that will be updated by an AJAX call.
      /// </summary>
      [Category("Behavior"),
      DefaultValue(false),
      Description("When true, the control will be part of a block of HTML that is being updated by an AJAX callback.")
      ]
      public virtual bool InAJAXUpdate
      {
         get
         {
            return fInAJAXUpdate;
         }
         set
         {
            fInAJAXUpdate = value;
         }
      }


      // INTERNAL
      /// <summary>
      /// The value of ButtonValidateState when the button was clicked.
      /// </summary>
      [Browsable(false),
      DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
      ]
      public ButtonValidateState ButtonValidateState 
      { 
         get 
         { 
            return fButtonValidateState; 
         } 
      }

      /*********************
       * Control Methods
       *********************/
      protected override void OnLoad( EventArgs pE )
      {
         base.OnLoad( pE );
         Group = Group.Replace( "+", this.NamingContainer.UniqueID );
      }
      
      protected override void OnPreRender(EventArgs pE)
      {
         //Exit if we are outside IIS or not rendering HTML ( such as because the pluginis used in Word )
         if ( System.Web.HttpContext.Current == null )
         {
            base.OnPreRender( pE );
            return;
         }

         // Register the Button's Group property (can even be an empty string),
         // falling back to ValidationGroup. Group = * means
         // every button submit validating.
         DESPage page = GarlaNia.DES.Globals.Page;

         string actualGroup = this.Group.Length > 0 ? this.Group : this.ValidationGroup;

         SubmitBehavior _behave = new SubmitBehavior( this, this.CausesValidation, 
                                 actualGroup,
                                 this.GetLookedUpConfirmMessage(),
                                 this.DisableOnSubmit, false, page.AJAXManager.ControlInAJAXUpdate( this ) );
         page.SubmitPageManager.RegisterSubmitControl( _behave );

         base.OnPreRender (pE);        
      }

      protected override void OnServerClick( System.EventArgs pE)
      {
         if (Button.Validate( this, ref fButtonValidateState ))
            base.OnServerClick( pE );
      }

         
      public virtual void SetChildrenInAJAXUpdate() { }

      public virtual void GetConnectedControls( UniqueControls pControls ) { }


      // INTERNAL
      /// <summary>
      /// Permits the AJAX system to know when the client-side control state has been changed programmatically.
      /// </summary>
      [Browsable(false),
      EditorBrowsable( EditorBrowsableState.Never ),
      DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
      ]
      public InAJAXUpdateModified InAJAXUpdateModified
      {
         get
         {
            return fInAJAXUpdateModified;
         }
         set
         {
            fInAJAXUpdateModified = value;
         }
      }

      // INTERNAL
      /// <summary>
      /// Regardless if this is true or false, the value will be forced to false.
      /// It is not allowed to be changed. It is defaulted to false in the designer.
      /// </summary>
      [Browsable(false),
      EditorBrowsable( EditorBrowsableState.Never ),
      DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
       ]
      public bool MayMoveOnClick
      {
         get { return false; }
         set {}
      }

   } // end HtmlInputButton



  
   /// <summary>HtmlInputImage is a Button.
   /// </summary>
   [ToolboxBitmap(typeof(System.Web.UI.HtmlControls.HtmlInputImage))]
   [Designer(typeof(SubmitControlDesigner))]   
   public class HtmlInputImage : System.Web.UI.HtmlControls.HtmlInputImage, IDESSubmitControl, IControlSupportsAJAXPanels
   {
      /*******************************
       * Control Properties
       *******************************/
      protected string fGroup = "";
      protected TrueFalseDefault fSkipPostBackEventsWhenInvalid;
      protected string fConfirmMessage = "";
      protected string fConfirmMessageLookupID = "";
      protected string fLookedupConfirmMessage;
      protected bool fDisableOnSubmit;
      protected bool fInAJAXUpdate;
      protected ButtonValidateState fButtonValidateState;
      private InAJAXUpdateModified fInAJAXUpdateModified;
      
      public HtmlInputImage ()
      {
      }

      /*******************************
       * Control Properties
       *******************************/
      // DESIGN-TIME
      /// <summary>
      /// When specified this Validation constrol is only processed when one of the submit buttons with the same Group is pressed.
      /// Overrides ValidationGroup
      /// To attach this Validation constrol to all submit buttons, set Group to "*".
      /// </summary>
      [     
      DefaultValue(""),
      Description("Runs validators whose Group property matches this one. Use '*' to run all validators on the page."),
      Category("Validation")]
      public virtual string Group 
      { 
         get 
         { 
            return fGroup; 
         } 
         set 
         { 
            fGroup = value; 
         } 
      }
      // DESIGN-TIME
      /// <summary>
      /// Determines if the button fires its server-side Click and Command events when IsValid is false.
      /// When CausesValidation = false, it always fires these events.
      /// When set to Default, it gets the value from the global setting DefaultSkipPostBackEventsWhenInvalid.
      /// </summary>
      [Category("Validation"),      
      DefaultValue(TrueFalseDefault.Default),
      Description("Determines if the button fires its server-side Click and Command events when IsValid is false. When CausesValidation = false, it always fires these events. When set to Default, it gets the value from the global setting DefaultSkipPostBackEventsWhenInvalid."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)
      ]
      public virtual TrueFalseDefault SkipPostBackEventsWhenInvalid 
      { 
         get 
         { 
            return fSkipPostBackEventsWhenInvalid; 
         } 
         set 
         { 
            fSkipPostBackEventsWhenInvalid = value; 
         } 
      }

      // DESIGN-TIME
      /// <summary>
      /// Assign when you want to override the default Confirm message specified 
      /// on the page (Globals.Page.ConfirmMessage).  
      /// </summary>
      [Category("Behavior"),
      DefaultValue(""),
      Description("Overrides the default Confirm message of GarlaNia.DES.Globals.Page.ConfirmMessage when assigned. Use this when individual buttons need different messages."),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))
      ]
      public virtual string ConfirmMessage 
      { 
         get 
         { 
            return fConfirmMessage; 
         } 
         set 
         { 
            fConfirmMessage = value; 
         } 
      }
      // DESIGN-TIME
      /// <summary>
      /// Used by StringLookup (system form). 
      /// Determines the string used for the Submit control's ConfirmMessage.
      /// So you can store Confirm messages in resources, database, or files.
      /// String must be stored in the String Lookup System Group: ConfirmMessages
      /// </summary>
      [Category("Behavior"),
      DefaultValue(""),
      Description("Alternative to ConfirmMessage used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: ConfirmMessages"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 105),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))
      ]
      public virtual string ConfirmMessageLookupID 
      { 
         get 
         { 
            return fConfirmMessageLookupID; 
         } 
         set 
         { 
            fConfirmMessageLookupID = value; 
         } 
      }

      protected virtual string GetLookedUpConfirmMessage()
      {
         if( fLookedupConfirmMessage == null )
            fLookedupConfirmMessage = StringLookup.StringIDLookup( this.ConfirmMessageLookupID, this.ConfirmMessage, StringLookup.StringLookupGroup.ConfirmMessages );
         return fLookedupConfirmMessage;
      }


      // DESIGN-TIME
      /// <summary>
      /// When true, the control is disabled after the page submits. This means the client user can only click on the control once. 
      /// You can also add the code "return false;" after "return confirm(...)" in the onclick attribute and submitting
      /// the page.
      /// </summary>
      [Category("Behavior"),
      DefaultValue(false),
      Description("When true, the control will be disabled after the page submits.")
      ]
      public virtual bool DisableOnSubmit 
      { 
         get 
         { 
            return fDisableOnSubmit; 
         } 
         set 
         { 
            fDisableOnSubmit = value; 
         } 
      }

      // DESIGN-TIME
      /// <summary>
      /// When true, the control will be part of the block of HTML that will be updated by an AJAX call.
      /// </summary>
      [Category("Behavior"),
      DefaultValue(false),
      Description("When true, the control will be part of a block of HTML that is being updated by an AJAX callback.")
      ]
      public virtual bool InAJAXUpdate
      {
         get
         {
            return fInAJAXUpdate;
         }
         set
         {
            fInAJAXUpdate = value;
         }
      }


      // INTERNAL
      /// <summary>
      /// The value of ButtonValidateState when the button was clicked.
      /// </summary>
      [Browsable(false),
      DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
      ]
      public ButtonValidateState ButtonValidateState 
      { 
         get 
         { 
            return fButtonValidateState; 
         } 
      }

      /*********************
       * Control Methods
       *********************/
      protected override void OnLoad( EventArgs pE )
      {
         base.OnLoad( pE );
         Group = Group.Replace( "+", this.NamingContainer.UniqueID );
      }
      
      protected override void OnPreRender(EventArgs pE)
      {
         //Exit if we are outside IIS or not rendering HTML ( such as because the pluginis used in Word )
         if ( System.Web.HttpContext.Current == null )
         {
            base.OnPreRender( pE );
            return;
         }

         // Register the Button's Group property (can even be an empty string),
         // falling back to ValidationGroup. Group = * means
         // every button submit validating.
         DESPage page = GarlaNia.DES.Globals.Page;
         string actualGroup = this.Group.Length > 0 ? this.Group : this.ValidationGroup;

         SubmitBehavior _behave = new SubmitBehavior( this, this.CausesValidation, 
                                 actualGroup,
                                 this.GetLookedUpConfirmMessage(),
                                 this.DisableOnSubmit, false, page.AJAXManager.ControlInAJAXUpdate( this ) );
         page.SubmitPageManager.RegisterSubmitControl( _behave );

         base.OnPreRender (pE);        
      }

      protected override void OnServerClick( System.Web.UI.ImageClickEventArgs pE )
      {
         if (Button.Validate( this, ref fButtonValidateState ))
            base.OnServerClick( pE );
      }
         
      public virtual void SetChildrenInAJAXUpdate() { }

      public virtual void GetConnectedControls( UniqueControls pControls ) { }


      // INTERNAL
      /// <summary>
      /// Permits the AJAX system to know when the client-side control state has been changed programmatically.
      /// </summary>
      [Browsable(false),
      EditorBrowsable( EditorBrowsableState.Never ),
      DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
      ]
      public InAJAXUpdateModified InAJAXUpdateModified
      {
         get
         {
            return fInAJAXUpdateModified;
         }
         set
         {
            fInAJAXUpdateModified = value;
         }
      }

      // INTERNAL
      /// <summary>
      /// Regardless if this is true or false, the value will be forced to false.
      /// It is not allowed to be changed. It is defaulted to false in the designer.
      /// </summary>
      [Browsable(false),
      EditorBrowsable( EditorBrowsableState.Never ),
      DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
       ]
      public bool MayMoveOnClick
      {
         get { return false; }
         set {}
      }
   } // end HtmlInputImage

 
   
   /// <summary>
   /// Replacement for HtmlButton that provides the ValidationGroup
   /// property to validate only a part of the Page.
   /// </summary>
   [ToolboxBitmap(typeof(System.Web.UI.HtmlControls.HtmlButton))]
   [Designer(typeof(SubmitControlDesigner))]   
   public class HtmlButton : System.Web.UI.HtmlControls.HtmlButton, IDESSubmitControl, IControlSupportsAJAXPanels
   {
      /*******************************
       * Control Properties
       *******************************/
      protected string fGroup = "";
      protected TrueFalseDefault fSkipPostBackEventsWhenInvalid;
      protected string fLookedupConfirmMessage;
      protected string fConfirmMessage = "";
      protected string fConfirmMessageLookupID = "";
      protected bool fDisableOnSubmit;
      protected bool fInAJAXUpdate;
      protected ButtonValidateState fButtonValidateState;
      private InAJAXUpdateModified fInAJAXUpdateModified;
      
      public HtmlButton ()
      {
      }

      /*******************************
       * Control Properties
       *******************************/
      // DESIGN-TIME
      /// <summary>
      /// When specified this Validation constrol is only processed when one of the submit buttons with the same Group is pressed.
      /// Overrides ValidationGroup
      /// To attach this Validation constrol to all submit buttons, set Group to "*".
      /// </summary>
      [     
      DefaultValue(""),
      Description("Runs validators whose Group property matches this one. Use '*' to run all validators on the page."),
      Category("Validation") ]
      public virtual string Group 
      { 
         get 
         { 
            return fGroup; 
         } 
         set 
         { 
            fGroup = value; 
         } 
      }
      // DESIGN-TIME
      /// <summary>
      /// Determines if the button fires its server-side Click and Command events when IsValid is false.
      /// When CausesValidation = false, it always fires these events.
      /// When set to Default, it gets the value from the global setting DefaultSkipPostBackEventsWhenInvalid.
      /// </summary>
      [Category("Validation"),
      DefaultValue(TrueFalseDefault.Default),
      Description("Determines if the button fires its server-side Click and Command events when IsValid is false. When CausesValidation = false, it always fires these events. When set to Default, it gets the value from the global setting DefaultSkipPostBackEventsWhenInvalid."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
      public virtual TrueFalseDefault SkipPostBackEventsWhenInvalid 
      { 
         get 
         { 
            return fSkipPostBackEventsWhenInvalid; 
         } 
         set 
         { 
            fSkipPostBackEventsWhenInvalid = value; 
         } 
      }

      // DESIGN-TIME
      /// <summary>
      /// Assign when you want to override the default Confirm message specified 
      /// on the page (Globals.Page.ConfirmMessage).  
      /// </summary>
      [Category("Behavior"),
      DefaultValue(""),
      Description("Overrides the default Confirm message of GarlaNia.DES.Globals.Page.ConfirmMessage when assigned. Use this when individual buttons need different messages."),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))
      ]
      public virtual string ConfirmMessage 
      { 
         get 
         { 
            return fConfirmMessage; 
         } 
         set 
         { 
            fConfirmMessage = value; 
         } 
      }
      // DESIGN-TIME
      /// <summary>
      /// Used by StringLookup (system form). 
      /// Determines the string used for the Submit control's ConfirmMessage.
      /// So you can store Confirm messages in resources, database, or files.
      /// String must be stored in the String Lookup System Group: ConfirmMessages
      /// </summary>
      [Category("Behavior"),
      DefaultValue(""),
      Description("Alternative to ConfirmMessage used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: ConfirmMessages"),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 105),
      Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor))
      ]
      public virtual string ConfirmMessageLookupID 
      { 
         get 
         { 
            return fConfirmMessageLookupID; 
         } 
         set 
         { 
            fConfirmMessageLookupID = value; 
         } 
      }

      protected virtual string GetLookedUpConfirmMessage()
      {
         if( fLookedupConfirmMessage == null )
            fLookedupConfirmMessage = StringLookup.StringIDLookup( this.ConfirmMessageLookupID, this.ConfirmMessage, StringLookup.StringLookupGroup.ConfirmMessages );
         return fLookedupConfirmMessage;
      }



      // DESIGN-TIME
      /// <summary>
      /// When true, the control is disabled after the page submits. This means the client user can only click on the control once. 
      /// You can also add the code "return false;" after "return confirm(...)" in the onclick attribute and submitting
      /// the page.
      /// </summary>
      [Category("Behavior"),
      DefaultValue(false),
      Description("When true, the control will be disabled after the page submits.")
      ]
      public virtual bool DisableOnSubmit 
      { 
         get 
         { 
            return fDisableOnSubmit; 
         } 
         set 
         { 
            fDisableOnSubmit = value; 
         } 
      }

      // DESIGN-TIME
      /// <summary>
      /// When true, the control will be part of the block of HTML that will be updated by an AJAX call.
      /// </summary>
      [Category("Behavior"),
      DefaultValue(false),
      Description("When true, the control will be part of a block of HTML that is being updated by an AJAX callback.")
      ]
      public virtual bool InAJAXUpdate
      {
         get
         {
            return fInAJAXUpdate;
         }
         set
         {
            fInAJAXUpdate = value;
         }
      }

      // INTERNAL
      /// <summary>
      /// The value of ButtonValidateState when the button was clicked.
      /// </summary>
      [Browsable(false),
      DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
      ]
      public ButtonValidateState ButtonValidateState 
      { 
         get 
         { 
            return fButtonValidateState; 
         } 
      }

      /*********************
       * Control Methods
       *********************/
      protected override void OnLoad( EventArgs pE )
      {
         base.OnLoad( pE );
         Group = Group.Replace( "+", this.NamingContainer.UniqueID );
      }
      
      protected override void OnPreRender(EventArgs pE)
      {
         //Exit if we are outside IIS or not rendering HTML ( such as because the pluginis used in Word )
         if ( System.Web.HttpContext.Current == null )
         {
            base.OnPreRender( pE );
            return;
         }

         // Register the Button's Group property (can even be an empty string),
         // falling back to ValidationGroup. Group = * means
         // every button submit validating.
         DESPage page = GarlaNia.DES.Globals.Page;

         string actualGroup = this.Group.Length > 0 ? this.Group : this.ValidationGroup;
         SubmitBehavior _behave = new SubmitBehavior( this, this.CausesValidation, 
                                 actualGroup,
                                 this.GetLookedUpConfirmMessage(),
                                 this.DisableOnSubmit, false, page.AJAXManager.ControlInAJAXUpdate( this ) );

         page.SubmitPageManager.RegisterSubmitControl( _behave );

         base.OnPreRender (pE);        
      }

      protected override void OnServerClick( System.EventArgs pE)
      {
         if (Button.Validate( this, ref fButtonValidateState ))
            base.OnServerClick( pE );
      }
         
      public virtual void SetChildrenInAJAXUpdate() { }

      public virtual void GetConnectedControls( UniqueControls pControls ) { }

      // INTERNAL
      /// <summary>
      /// Permits the AJAX system to know when the client-side control state has been changed programmatically.
      /// </summary>
      [Browsable(false),
      EditorBrowsable( EditorBrowsableState.Never ),
      DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
      ]
      public InAJAXUpdateModified InAJAXUpdateModified
      {
         get
         {
            return fInAJAXUpdateModified;
         }
         set
         {
            fInAJAXUpdateModified = value;
         }
      }
      // INTERNAL
      /// <summary>
      /// Regardless if this is true or false, the value will be forced to false.
      /// It is not allowed to be changed. It is defaulted to false in the designer.
      /// </summary>
      [Browsable(false),
      EditorBrowsable( EditorBrowsableState.Never ),
      DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
      ]
      public bool MayMoveOnClick
      {
         get { return false; }
         set {}
      }

   } // end HtmlButton
   


   [Designer(typeof(ButtonColumnDesigner))]
   public class EditCommandColumn : System.Web.UI.WebControls.EditCommandColumn, IControlSupportsAJAXPanels
   {
      /*******************************
       * Control Properties
       *******************************/

      protected string fGroup = "";
      protected bool fInAJAXUpdate;
      protected bool fDisableOnSubmit;
      protected bool fMayMoveOnClick;
      protected string fChangeMonitorGroups = "";
      protected ChangeMonitorEnablesSubmitControl fChangeMonitorEnables = ChangeMonitorEnablesSubmitControl.CausesValidationIsTrue;
      private InAJAXUpdateModified fInAJAXUpdateModified;


      public EditCommandColumn()
      {
      }


      /*******************************
       * Control Properties
       *******************************/
      /// <summary>
      /// When specified, this Validation constrol is only processed when one of the submit buttons with the same Group is clicked.
      /// To attach this Validation constrol to all submit buttons, set Group to "*".
      /// Replaces use of ValidationGroup with this advanced validation support.
      /// </summary>
      [     
      Category("Behavior"),
      DefaultValue(""),
      Description("Runs validators whose Group property matches this one. Use '*' to run all validators on the page.")
      ]
      public virtual string Group 
      { 
         get 
         { 
            return fGroup; 
         } 
         set 
         { 
            fGroup = value; 
         } 
      }

      // DESIGN-TIME
      /// <summary>
      /// When true, the control will be part of the block of HTML that will be updated by an AJAX call.
      /// </summary>
      [Category("Behavior"),
      DefaultValue(false),
      Description("When true, the control will be part of a block of HTML that is being updated by an AJAX callback.")
      ]
      public virtual bool InAJAXUpdate
      {
         get
         {
            return fInAJAXUpdate;
         }
         set
         {
            fInAJAXUpdate = value;
         }
      }


      // DESIGN-TIME
      /// <summary>
      /// When true, the control is disabled after the page submits. This means the client user can only click on the control once.
      /// You can also add the code "return false;" after "return confirm(...)" in the onclick attribute and submitting
      /// the page.
      /// </summary>
      [Category("Behavior"),
      DefaultValue(false),
      Description("When true, the control will be disabled after the page submits."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 110)]
      public virtual bool DisableOnSubmit 
      { 
         get 
         { 
            return fDisableOnSubmit; 
         } 
         set 
         { 
            fDisableOnSubmit = value; 
         } 
      }

      // DESIGN-TIME
      /// <summary>
      /// If the client user clicks on a submit and the mouse position changes when it is released,
      /// the Java called onclick (without the validator) will cancel the submit. They must
      /// then hit the button again after the page moved. To prevent this, set this property to true.
      /// </summary>
      [Category("Behavior"),
      DefaultValue(false),
      Description("If the button requires an extra click to submit the page, its because its position changes as the user clicks on it. Set this to true to avoid that extra click."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 150)]
      public virtual bool MayMoveOnClick 
      { 
         get 
         { 
            return fMayMoveOnClick; 
         } 
         set 
         { 
            fMayMoveOnClick = value; 
         } 
      }

      // DESIGN-TIME
      /// <summary>
      /// Only used when ChangeMonitor is true. Declares which ChangeMonitor ChangeMonitorGroup(s) the button is related to.
      /// The Submit control will be enabled if the group(s) say something changed.
      /// </summary>
      [Category("Change Monitor"),
      DefaultValue(""),
      Description("Used by the ChangeMonitor system when its enabled to determine which group or groups this submit control is associated with.")
      ]
      public virtual string ChangeMonitorGroups 
      { 
         get 
         { 
            return fChangeMonitorGroups; 
         } 
         set 
         { 
            fChangeMonitorGroups = value.Trim(); 
         } 
      }

      // DESIGN-TIME
      [Category("Change Monitor"),
      DefaultValue( ChangeMonitorEnablesSubmitControl.CausesValidationIsTrue ),
      Description("Determines if the ChangeMonitor handles enabling and disabling this submit control as the changemonitor group is either set or cleared.")
      ]
      public virtual ChangeMonitorEnablesSubmitControl ChangeMonitorEnables 
      { 
         get 
         { 
            return fChangeMonitorEnables; 
         } 
         set 
         { 
            fChangeMonitorEnables = value; 
         } 
      }


      /*********************
       * Control Methods
       *********************/
      public override void InitializeCell(TableCell pCell, int pColumnIndex, ListItemType pItemType)
      {
         base.InitializeCell( pCell, pColumnIndex, pItemType );

         //Exit if we are outside IIS or not rendering HTML ( such as because the pluginis used in Word )
         if ( System.Web.HttpContext.Current == null )
         {
            return;
         }

         // Give the Name Attribute a value ( used by the PostBackEventState Property and 
         // client-side onclick2 ).  We want these IDs unique within the entire grid.
         // The cell has no NamingContainer to use CreateIDValue so we craft it ourselves.
         int i = 0;
         foreach ( Control _child in pCell.Controls )
         {
            if ( _child.ID == null || _child.ID.Length == 0 )
            {
               _child.ID = "ID" + pColumnIndex.ToString() + "_" + i.ToString();
               i++;
            }
         }

         string actualGroup = this.Group;
         if ( actualGroup.Length == 0 ) 
            actualGroup = this.ValidationGroup;

         RegisterChildControls( this.Owner, pCell, actualGroup, "", this.DisableOnSubmit, this.MayMoveOnClick, Globals.Page.AJAXManager.ControlInAJAXUpdate( this ),
                                this.ChangeMonitorGroups, this.ChangeMonitorEnables, ChangeMonitorUsesConfirm.No );
      }

      public static void RegisterChildControls( Control pOwner, TableCell pCell, string pGroup, string pConfirmMessage,
                                          bool pDisableOnSubmit, bool pMayMoveOnClick, bool pInAJAXUpdate, string pChangeMonitorGroups,
                                          ChangeMonitorEnablesSubmitControl pChangeMonitorEnables,
                                          ChangeMonitorUsesConfirm pChangeMonitorUsesConfirm )
      {
         string _idOwner = pOwner.ID;

         // Add to the PageManager
         ChildSubmitBehavior _behave = new ChildSubmitBehavior( pGroup, pConfirmMessage, pDisableOnSubmit, pMayMoveOnClick, 
                            pInAJAXUpdate, pChangeMonitorGroups, pChangeMonitorEnables );
         _behave.ChangeMonitorUsesConfirm = pChangeMonitorUsesConfirm;
         Globals.Page.SubmitPageManager.RegisterChildSubmitControls( pCell, _behave,
                                                   true, true, _idOwner );
         if ( Globals.Page.Items[ "GridSubmit" + _idOwner ] == null )
         {
            // Prevent doing this more than once for same grid.
            Globals.Page.Items.Add( "GridSubmit" + _idOwner, 1 );

            // Grids cannot delete their children controls as they rebind. So we must.
            pOwner.DataBinding += new System.EventHandler( DeleteOldButtons );
         }
      }

      public static void DeleteOldButtons( object pSender, EventArgs pArgs )
      {
         // pSender is the DataGrid. Its ID is the Owner. 
         string _idOwner = ((Control)pSender).ID;
         Globals.Page.SubmitPageManager.DeleteSubmitControls( _idOwner );
      }



      public virtual void SetChildrenInAJAXUpdate() { }

      public virtual void GetConnectedControls( UniqueControls pControls ) { }



      // INTERNAL
      /// <summary>
      /// Permits the AJAX system to know when the client-side control state has been changed programmatically.
      /// </summary>
      [Browsable(false),
      EditorBrowsable( EditorBrowsableState.Never ),
      DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
      ]
      public InAJAXUpdateModified InAJAXUpdateModified
      {
         get
         {
            return fInAJAXUpdateModified;
         }
         set
         {
            fInAJAXUpdateModified = value;
         }
      }
   }

   [Designer(typeof(ButtonColumnDesigner))]
   public class ButtonColumn : System.Web.UI.WebControls.ButtonColumn, IControlSupportsAJAXPanels
   {

      /*******************************
       * Control Properties
       *******************************/

      protected string fGroup = "";
      protected bool fInAJAXUpdate;
      protected bool fDisableOnSubmit;
      protected bool fMayMoveOnClick;
      protected string fChangeMonitorGroups = "";
      protected ChangeMonitorEnablesSubmitControl fChangeMonitorEnables = ChangeMonitorEnablesSubmitControl.CausesValidationIsTrue;
      private InAJAXUpdateModified fInAJAXUpdateModified;

      public ButtonColumn()
      {
      }


      /*******************************
       * Control Properties
       *******************************/

      // DESIGN-TIME
      /// <summary>
      /// When specified, this Validation constrol is only processed when one of the submit buttons with the same Group is clicked.
      /// To attach this Validation constrol to all submit buttons, set Group to "*".
      /// Replaces use of ValidationGroup with this advanced validation support.
      /// </summary>
      [     
      Category("Behavior"),
      DefaultValue(""),
      Description("Runs validators whose Group property matches this one. Use '*' to run all validators on the page. This overrides the ValidationGroup property.")
      ]
      public virtual string Group 
      { 
         get 
         { 
            return fGroup; 
         } 
         set 
         { 
            fGroup = value; 
         } 
      }

      // DESIGN-TIME
      /// <summary>
      /// When true, the control will be part of the block of HTML that will be updated by an AJAX call.
      /// </summary>
      [Category("Behavior"),
      DefaultValue(false),
      Description("When true, the control will be part of a block of HTML that is being updated by an AJAX callback.")
      ]
      public virtual bool InAJAXUpdate
      {
         get
         {
            return fInAJAXUpdate;
         }
         set
         {
            fInAJAXUpdate = value;
         }
      }


      // DESIGN-TIME
      /// <summary>
      /// When true, the control is disabled after the page submits. This means the client user can only click on the control once.
      /// You can also add the code "return false;" after "return confirm(...)" in the onclick attribute and submitting
      /// the page.
      /// </summary>
      [Category("Behavior"),
      DefaultValue(false),
      Description("When true, the control will be disabled after the page submits."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 110)]
      public virtual bool DisableOnSubmit 
      { 
         get 
         { 
            return fDisableOnSubmit; 
         } 
         set 
         { 
            fDisableOnSubmit = value; 
         } 
      }

      // DESIGN-TIME
      /// <summary>
      /// If the client user clicks on a submit and the mouse position changes when it is released,
      /// the Java called onclick (without the validator) will cancel the submit. They must
      /// then hit the button again after the page moved. To prevent this, set this property to true.
      /// </summary>
      [Category("Behavior"),
      DefaultValue(false),
      Description("If the button requires an extra click to submit the page, its because its position changes as the user clicks on it. Set this to true to avoid that extra click."),
      OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 150)]
      public virtual bool MayMoveOnClick 
      { 
         get 
         { 
            return fMayMoveOnClick; 
         } 
         set 
         { 
            fMayMoveOnClick = value; 
         } 
      }

      // DESIGN-TIME
      /// <summary>
      /// Only used when ChangeMonitor is true. Declares which ChangeMonitor ChangeMonitorGroup(s) the button is related to.
      /// The Submit control will be enabled if the group(s) say something changed.
      /// </summary>
      [Category("Change Monitor"),
      DefaultValue(""),
      Description("Used by the ChangeMonitor system when its enabled to determine which group or groups this submit control is associated with.")
      ]
      public virtual string ChangeMonitorGroups 
      { 
         get 
         { 
            return fChangeMonitorGroups; 
         } 
         set 
         { 
            fChangeMonitorGroups = value.Trim(); 
         } 
      }

      // DESIGN-TIME
      [Category("Change Monitor"),
      DefaultValue( ChangeMonitorEnablesSubmitControl.CausesValidationIsTrue ),
      Description("Determines if the ChangeMonitor handles enabling and disabling this submit control as the changemonitor group is either set or cleared.")
      ]
      public virtual ChangeMonitorEnablesSubmitControl ChangeMonitorEnables 
      { 
         get 
         { 
            return fChangeMonitorEnables; 
         } 
         set 
         { 
            fChangeMonitorEnables = value; 
         } 
      }


      /*********************
       * Control Methods
       *********************/
      public override void InitializeCell(TableCell pCell, int pColumnIndex, ListItemType pItemType)
      {
         base.InitializeCell( pCell, pColumnIndex, pItemType );

         //Exit if we are outside IIS or not rendering HTML ( such as because the pluginis used in Word )
         if ( System.Web.HttpContext.Current == null )
         {
            return;
         }
         // Give the Name Attribute a value ( used by the PostBackEventState Property and 
         // client-side onclick2 ).  We want these IDs unique within the entire grid.
         // The cell has no NamingContainer to use CreateIDValue so we craft it ourselves.
         int i = 0;
         foreach ( Control _child in pCell.Controls )
         {
            if ( _child.ID == null || _child.ID.Length == 0 )
            {
               _child.ID = "ID" + pColumnIndex.ToString() + "_" + i.ToString();
               i++;
            }
         }

         string actualGroup = this.Group;
         if ( actualGroup.Length == 0 ) 
            actualGroup = this.ValidationGroup;

         EditCommandColumn.RegisterChildControls( this.Owner, pCell, actualGroup, "", this.DisableOnSubmit, this.MayMoveOnClick, 
                                                  Globals.Page.AJAXManager.ControlInAJAXUpdate( this.Owner, this.InAJAXUpdate ),
                                                  this.ChangeMonitorGroups, this.ChangeMonitorEnables, ChangeMonitorUsesConfirm.No );
      }


      public virtual void SetChildrenInAJAXUpdate() { }

      public virtual void GetConnectedControls( UniqueControls pControls ) { }

      // INTERNAL
      /// <summary>
      /// Permits the AJAX system to know when the client-side control state has been changed programmatically.
      /// </summary>
      [Browsable(false),
      EditorBrowsable( EditorBrowsableState.Never ),
      DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
      ]
      public InAJAXUpdateModified InAJAXUpdateModified
      {
         get
         {
            return fInAJAXUpdateModified;
         }
         set
         {
            fInAJAXUpdateModified = value;
         }
      }

   } // end ButtonColumn


} // end namespace
