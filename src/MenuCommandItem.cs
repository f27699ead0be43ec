/*
 * Defines the three kinds of menu element. Each one writes itself into a ScriptBuilder as a single
 * object of short named values that the client script reads. MenuCommandItem holds a label, a key
 * and a set of actions (confirm, script, validation, postback or URL) under its CommandID.
 * MenuHint attaches text to a command's row by sharing that command's CommandID.
 * MenuCommandSeparator writes only a divider marker. Label, confirm and hint texts can come from
 * StringLookup through a lookup ID and are cached on first use. The owning BaseMenu's
 * fServerSideHTML and ClientSideCreatesHTML decide which values get written.
 */
#region Using directives

using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

#endregion

namespace GarlaNia.DES
{
     /// <summary>
     /// The actual command item. May be clicked by the user or invoked by a shortcut key.
     /// </summary>
     [DefaultProperty("CommandLabel")]
     public class MenuCommandItem : BaseMenuItem
     {
          protected string fCommandLabel = "";
          /// <summary>
          /// Cache for GetLookedUpCommandLabel. Null means the lookup has not run yet.
          /// </summary>
          protected string fLookedupCommandLabel;
          protected string fCommandLabelLookupID = "";
          protected string fCommandKey = "";
          protected string fOnClickScript = "";
          protected bool fCausesValidation;
          protected string fValidationGroup = "";
          protected bool fPostBack;
          protected bool fPostBackTrackFocus;
          protected string fNavigateUrl = "";
          protected string fConfirmMessage = "";
          protected string fConfirmMessageLookupID = "";
          /// <summary>
          /// Cache for GetLookedUpConfirmMessage. Null means the lookup has not run yet.
          /// </summary>
          protected string fLookedupConfirmMessage;
          /// <summary>
          /// Backing field for the obsolete xHintCommandB. It is internal so other classes in the
          /// assembly can read it directly.
          /// </summary>
          internal bool fHintCommandB;

          public MenuCommandItem()
          {
          }
          /// <summary>
          /// Constructor for a command with a label and OnClick script.
          /// </summary>
          /// <param name="pCommandID"></param>
          /// <param name="pCommandLabel"></param>
          /// <param name="pOnClickScript"></param>
          public MenuCommandItem(short pCommandID, string pCommandLabel, string pCommandKey, string pOnClickScript) : base(pCommandID)
          {
               // Assigning through the properties applies their trimming and quote replacement.
               // Any null argument throws a NullReferenceException from Trim.
               CommandLabel = pCommandLabel;
               CommandKey = pCommandKey;
               OnClickScript = pOnClickScript;
          }
          ///<summary>
          ///Indicates the command attached to this item.
          ///</summary>
          [Category("Command"), Description("The command label."),
          DefaultValue(""), NotifyParentProperty(true), 
          Editor(typeof(StringTypeEditor), typeof(UITypeEditor)), 
          Localizable(true)]
          public string CommandLabel
          {
               get
               {
                    return fCommandLabel;
               }
               set
               {
                    // Trimming turns a label of only spaces into "". GetObjectScript then writes
                    // no row for it.
                    fCommandLabel = value.Trim();
               }
          }


          /// <summary>
          /// The getter returns "", which matches DefaultValue(""), so designer serialization sees
          /// no change here and only CommandLabel holds the value.
          /// </summary>
          [Obsolete("New property name: CommandLabel. This name still works for SET but not for GET." ),
          EditorBrowsable(EditorBrowsableState.Never),
          Browsable(false), DefaultValue(""), 
          Localizable(true)]
          public string xCommandLabel { get { return "";} set { CommandLabel = value;} }


          [Category("Command"),
          DefaultValue(""), NotifyParentProperty(true), 
          Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
          Description("Alternative to CommandLabel used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: Menu")]
          public virtual string CommandLabelLookupID
          {
               get
               {
                    return this.fCommandLabelLookupID;
               }
               set
               {
                    this.fCommandLabelLookupID = value;
               }
          }

          /// <summary>
          /// Calls StringLookup with the lookup ID, the plain CommandLabel and the ContextMenus
          /// group, then keeps the result. After the first non-null result, later changes to
          /// CommandLabel or CommandLabelLookupID (for example through
          /// MenuCommandList.UpdateCommand) no longer change what this returns.
          /// </summary>
          public virtual string GetLookedUpCommandLabel()
          {
               if (this.fLookedupCommandLabel == null)
                    this.fLookedupCommandLabel = StringLookup.StringIDLookup(this.CommandLabelLookupID, this.CommandLabel, StringLookup.StringLookupGroup.ContextMenus);
               return this.fLookedupCommandLabel;
          }

          ///<summary>
          ///Indicates the key that invokes the command. Include ^ before one letter for Ctrl+key.
          ///</summary>
          [Category("Command"), Description("The keystroke for the command."),
          DefaultValue(""), NotifyParentProperty(true),
          Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
          Localizable(true)]
          public string CommandKey
          {
               get
               {
                    return fCommandKey;
               }
               set
               {
                    // Trimmed so that a key of only spaces counts as no key in GetCommandKeys.
                    fCommandKey = value.Trim();
               }
          }
          [Obsolete("New property name: CommandKey. This name still works for SET but not for GET." ),
          EditorBrowsable(EditorBrowsableState.Never), Browsable(false), 
          DefaultValue("")]
          public string xCommandKey { get { return ""; } set { CommandKey = value;} }

          ///<summary>
          ///Indicates the client side script to invoke when the command is invoked.
          ///</summary>
          [Category("Action"), Description("The client side javascript to invoke when the command is selected. It is one of several ways to invoke scripts."),
          DefaultValue(""), NotifyParentProperty(true),
          Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
          public string OnClickScript
          {
               get
               {
                    return fOnClickScript;
               }
               set
               {
                    // Double quotes become single quotes, so alert("Hi") is stored and written to
                    // the script as alert('Hi').
                    fOnClickScript = value.Trim().Replace("\"", "'");
               }
          }

          [Obsolete("New property name: OnClickScript. This name still works for SET but not for GET." ),
          EditorBrowsable(EditorBrowsableState.Never), Browsable(false), 
          DefaultValue("")]
          public string xOnClickScript { get { return ""; } set { OnClickScript = value;} }

          [Category("Action"), 
          DefaultValue(false), NotifyParentProperty(true), 
          Description("When true, the command first attempts to validate all controls whose validation group matches the ValidationGroup property. If it succeeds, the remaining actions will proceed.")]
          public bool CausesValidation
          {
               get
               {
                    return this.fCausesValidation;
               }
               set
               {
                    this.fCausesValidation = value;
               }
          }

          [Category("Action"), 
          DefaultValue(""), NotifyParentProperty(true), 
          Description("When CausesValidation is true, this is the validation group name that identifies the validators to fire. It can be \"*\" to validate all on the page.")]
          public string ValidationGroup
          {
               get
               {
                    return this.fValidationGroup;
               }
               set
               {
                    // The group is written as the "Val" value only when CausesValidation is true.
                    this.fValidationGroup = value.Trim();
               }
          }

          [Category("Action"), 
          DefaultValue(false), NotifyParentProperty(true), 
          Description("When true, the last action taken will be to postback. Setup the menu's MenuSelected event to process the postback on the server side.")]
          public bool PostBack
          {
               get
               {
                    return this.fPostBack;
               }
               set
               {
                    this.fPostBack = value;
               }
          }

          [Category("Action"), 
          DefaultValue(false), NotifyParentProperty(true), 
          Description("When PostBack=true, this uses a feature in ASP.NET to attempt to keep the focus on the last control with focus.")]
          public bool PostBackTrackFocus
          {
               get
               {
                    return this.fPostBackTrackFocus;
               }
               set
               {
                    this.fPostBackTrackFocus = value;
               }
          }

          [Category("Action"), 
          DefaultValue(""), NotifyParentProperty(true), 
          Description("When assigned, direct the browser to this URL.")]
          public string NavigateUrl
          {
               get
               {
                    return this.fNavigateUrl;
               }
               set
               {
                    // NavigateUrl is written only when PostBack is false, because the postback
                    // branch takes precedence.
                    this.fNavigateUrl = value.Trim();
               }
          }
          
          [Category("Action"),
          Localizable(true), 
          DefaultValue(""), NotifyParentProperty(true), 
          Description("When assigned, prompt the user to confirm with this message.")]
          public string ConfirmMessage
          {
               get
               {
                    return this.fConfirmMessage;
               }
               set
               {
                    this.fConfirmMessage = value.Trim();
               }
          }


          [Category("Action"),
          Editor(typeof(StringTypeEditor), typeof(UITypeEditor)), 
          DefaultValue(""), NotifyParentProperty(true),
          Description("Alternative to ConfirmMessage used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: ConfirmMessages")]
          public virtual string ConfirmMessageLookupID
          {
               get
               {
                    return this.fConfirmMessageLookupID;
               }
               set
               {
                    this.fConfirmMessageLookupID = value;
               }
          }

          /// <summary>
          /// Works like GetLookedUpCommandLabel but uses the ConfirmMessages group. The first
          /// non-null result is kept for the life of the item.
          /// </summary>
          public virtual string GetLookedUpConfirmMessage()
          {
               if (this.fLookedupConfirmMessage == null)
                    this.fLookedupConfirmMessage = StringLookup.StringIDLookup(this.ConfirmMessageLookupID, this.ConfirmMessage, StringLookup.StringLookupGroup.ConfirmMessages);
               return this.fLookedupConfirmMessage;
          }

          [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), 
          DefaultValue(false), NotifyParentProperty(true), 
          Obsolete("Replaced by a new class, MenuHint. This remains operational to allow conversion from Fabrikam Calendar Suite.")]
          public bool xHintCommandB
          {
               get
               {
                    return fHintCommandB;
               }
               set
               {
                    this.fHintCommandB = value;
               }
          }
          /// <summary>
          /// Writes one object for this command, or nothing when the looked-up label is empty. CID
          /// is always written first. The other values are added only when they apply, so the
          /// client script must treat each missing name as "not set".
          /// </summary>
          public override void GetObjectScript(ScriptBuilder pScript, BaseMenu pMenuControl)
          {
               // ID 0 is refused because MenuCommandList's find methods treat 0 as "no ID". The ID
               // also becomes the postback event argument.
               if (CommandID == 0)
                    throw new DESException("Please assign the CommandID to a non-zero value on the MenuCommandItem with the CommandLabel of [" + this.CommandLabel + "].");

               string lookedupLabel = this.GetLookedUpCommandLabel();
               // An empty label after lookup drops the command from the output with no error. A
               // hint or a confirm message alone does not create a row.
               if (lookedupLabel.Length > 0)
               {          
                    pScript.StartObject(); // start new element for this SCRIPT

                    pScript.RegisterValue("CID", (int)this.CommandID);
                    // In server-side HTML mode only the ID and the action values are written, not
                    // the label or the key.
                    if( ! pMenuControl.fServerSideHTML )
                    {
                         pScript.RegisterValue("Lbl", lookedupLabel);
                    
                         // GetCommandKeys can return "&nbsp;" when a key was set but none could be
                         // used. That non-empty value is still written as "Key".
                         string pKeys = this.GetCommandKeys();
                         if (pKeys.Length > 0)
                              pScript.RegisterValue("Key", pKeys);
                    }                        

                    string myConfirmMessage = this.GetLookedUpConfirmMessage();
                    if (myConfirmMessage.Length > 0)
                         pScript.RegisterValue("Msg", myConfirmMessage);
                    
                    // Tests the field and writes the property. Both hold the same trimmed,
                    // quote-replaced text.
                    if (fOnClickScript.Length > 0 )
                         pScript.RegisterValue("Script", OnClickScript);

                    // The group is written even when it is "", so "Val" being present is what
                    // tells the client to validate.
                    if (this.CausesValidation)
                         pScript.RegisterValue("Val", this.ValidationGroup);
                    
                    // When PostBack is set, NavigateUrl is ignored. The PostBackOptions arguments
                    // are, in order: the menu as the target, the CommandID text as the argument
                    // (ID 12 gives "12"), no action URL, no auto postback, no javascript: prefix,
                    // the focus tracking flag, client submit, and the validation flag with its
                    // group.
                    if (this.PostBack)
                    {
                         string pPost = pMenuControl.Page.ClientScript.GetPostBackEventReference(
                              new PostBackOptions(pMenuControl, CommandID.ToString(), "", false, false, PostBackTrackFocus, true, CausesValidation, ValidationGroup));
                         pScript.RegisterValue("PB", pPost);
                    }
                    else if (this.NavigateUrl.Length > 0 )
                         pScript.RegisterValue("Url", this.NavigateUrl);                    
                         
                         // Despite its indentation, this runs on every path inside the label check
                         // and closes the object opened by StartObject.
                         pScript.EndElement();   // end of this row's element
               }
          }
          /// <summary>
          /// Uses the case sensitve, first char of CommandKey that is legal.
          /// </summary>
          /// <returns></returns>
          public virtual string GetCommandKeys()
          {
               // Returns "" when no key is set, the cased key when one can be used, and "&nbsp;"
               // otherwise.
               string pKey = fCommandKey;

               if (pKey.Length > 0)
               {
                    // Returns an empty string for no key. When a key was given but none is usable
                    // in this browser, it returns "&nbsp;" so the key column keeps its cell.
                    pKey = MapKeyToCommand.GetFirstLegalCommandKey(fCommandKey, Globals.Page.Browser);
                    if(pKey.Length > 0)
                    {
                              // Make it lower case, except when seperated by a non-letter.
                         bool leadingkey = true;
                         string myKeyString = "";
                         // Example: "CTRL+S" gives C kept, then t, r and l lowered, + unchanged,
                         // and S kept after the +, which yields "Ctrl+S".
                         foreach (char curChar in pKey)
                         {
                              if(leadingkey)
                                   myKeyString += curChar;
                              else
                                   myKeyString += char.ToLower(curChar);

                              leadingkey = ! char.IsLetter(curChar); //space, alphabet, number, etc. 
                         }
                         return myKeyString;
                    }
                    pKey = "&nbsp;";
               }
               return pKey;
          }

          /// <summary>
          /// Display text for design-time lists. A label "Save" with ID 5 gives "CmdID: 5 Save". An
          /// empty label with lookup ID "mnuSave" gives "CmdID: 5 [LookupID: mnuSave]".
          /// </summary>
          [Browsable(false),
          EditorBrowsable(EditorBrowsableState.Never),
          DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
          public string Name
          {
               get
               {
                    if (CommandLabel.Length == 0)
                    {
                         if (CommandLabelLookupID.Length > 0)
                              return "CmdID: " + CommandID.ToString() + " [LookupID: " + CommandLabelLookupID + "]";

                         return "CmdID: " + CommandID.ToString() + " [CommandLabel unassigned]";
                    }
                    return "CmdID: " + CommandID.ToString() + " " + CommandLabel;
               }
          }
     }

     /// <summary>
     /// Just a text phrase, no click events. Used to let the user know about a command's shortcut key.
     /// </summary>
     public class MenuHint : BaseMenuItem
     {
          protected string fHint = "";
          /// <summary>
          /// Cache for GetLookedUpHint. Null means the lookup has not run yet.
          /// </summary>
          protected string fLookedupHint;
          protected string fHintLookupID = "";
          public MenuHint()
          {
          }
          /// <summary>
          /// But the hint in the last column on the row of the given Command ID.
          /// </summary>
          /// <param name="pCommandID">CommandID of a MenuCommandItem</param>
          public MenuHint(short pCommandID) : base(pCommandID)
          {
               
          }
          /// <summary>
          /// Puts the hint in the last column on the row of the given Command ID.
          /// </summary>
          /// <param name="pCommandID">CommandID of a MenuCommandItem</param>
          /// <param name="pHint">Hint to display in a different font color.</param>
          public MenuHint(short pCommandID, string pHint) : base(pCommandID)
          {
               // Goes through the Hint setter, so the text is trimmed and a null value throws.
               Hint = pHint;
          }

          ///<summary>
          ///Indicates the hint attached to the command. Displayed differently in a different column.
          ///</summary>
          [Category("Hint"), Description("The text for the hint."),
          DefaultValue(""), NotifyParentProperty(true),
          Editor(typeof(StringTypeEditor), typeof(UITypeEditor)), 
          Localizable(true)]
          public string Hint
          {
               get
               {
                    return fHint;
               }
               set
               {
                    fHint = value.Trim();;
               }
          }

          [Category("Hint"), 
          DefaultValue(""), NotifyParentProperty(true),
          Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
          Description("Alternative to HintLookupID used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: Menu")]
          public virtual string HintLookupID
          {
               get
               {
                    return this.fHintLookupID;
               }
               set
               {
                    this.fHintLookupID = value;
               }
          }

          /// <summary>
          /// Looks up HintLookupID with Hint as the plain text in the ContextMenus group, the same
          /// group the command label uses. The first non-null result is kept.
          /// </summary>
          public virtual string GetLookedUpHint()
          {
               if (this.fLookedupHint == null)
                    this.fLookedupHint = StringLookup.StringIDLookup(this.HintLookupID, this.Hint, StringLookup.StringLookupGroup.ContextMenus);
               return this.fLookedupHint;
          }

          /// <summary>
          /// There are two paths. In server-side HTML mode the hint text itself is never written.
          /// Otherwise the looked-up text is written when non-empty.
          /// </summary>
          public override void GetObjectScript(ScriptBuilder pScript, BaseMenu pMenuControl)
          {
               if (pMenuControl.fServerSideHTML)
               {
                    // Other ClientSideCreatesHTML modes write nothing for a hint in server-side
                    // HTML mode.
                    if (pMenuControl.ClientSideCreatesHTML == ClientSideCreatesHTML.EventScripts)
                         // Boolean lets us detect if a Hint has been added.
                    {
                         pScript.StartObject();
                         // CID is left out when the ID is 0, so the hint is then not tied to any
                         // command's row by ID.
                         if(this.CommandID != 0)
                              pScript.RegisterValue("CID", (int)this.CommandID);
                         // The value 1 is a marker that a hint exists, not hint text.
                         pScript.RegisterValue("Hint", 1);
                         pScript.EndElement();
                    }
                    return;
               }
               
               string lookedupHint = this.GetLookedUpHint();
               // An empty looked-up hint writes no object at all.
               if (lookedupHint.Length > 0)
               {          
                    pScript.StartObject(); // start new element for this SCRIPT
                    if (this.CommandID != 0)                                        
                         pScript.RegisterValue("CID", (int)this.CommandID);
                    pScript.RegisterValue("Hint", lookedupHint);
                         
                    pScript.EndElement();   // end of this row's element
               }
          }

          [Browsable(false),
          EditorBrowsable(EditorBrowsableState.Never),
          DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
          public string Name
          {
               get
               {
                    if (Hint.Length == 0)
                    {
                         if (HintLookupID.Length > 0)
                              return "Hint LookupID: " + HintLookupID;
                         return "Hint unassigned";
                    }
                    return "Hint: " + Hint;
               }
          }
     }
     /// <summary>
     /// Serves as the visible divider between groups of commands on the UI. You add these
     /// to the MenuCommandItem list to complete the menu.
     /// </summary>
     public class MenuCommandSeparator : BaseMenuItem
     {
          /// <summary>
          /// Unlike MenuHint, a separator ignores fServerSideHTML. It is skipped only when
          /// ClientSideCreatesHTML is None.
          /// </summary>
          public override void GetObjectScript(ScriptBuilder pScript, BaseMenu pMenuControl)
          {
               if (pMenuControl.ClientSideCreatesHTML == ClientSideCreatesHTML.None)
                    return;

               pScript.StartObject(); // start new element for this SCRIPT

               if (this.CommandID != 0)
                    pScript.RegisterValue("CID", (int)this.CommandID);
               // The value 1 only marks the object as a separator. It carries no label or action.
               pScript.RegisterValue("Sep", 1);
                              
               pScript.EndElement();   // end of this row's element
          }
          [Browsable(false),
          EditorBrowsable(EditorBrowsableState.Never),
          DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
          public string Name
          {
               get
               {
                    return "---separator---";
               }
          }
     }

}
