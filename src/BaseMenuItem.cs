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
     /// Abstract class used at all types of elements in the menu: regular command labels, seperators,
     /// menu title cells, etc.
     /// </summary>
     public abstract class BaseMenuItem
     {
          /// <summary>
          /// Zero means no ID. The list lookups ignore it, and MenuCommandItem refuses to render
          /// with it.
          /// </summary>
          protected short fCommandID;

          public BaseMenuItem() {}

          public BaseMenuItem(short pCommandID)
          {
               fCommandID = pCommandID;
          }
          /// <summary>
          /// An item you can assign and use to figure out which command was activated.
          /// The server side script can use this to determine how to respond.
          /// </summary>
          [Category("Command"), Description("The command ID."),
          DefaultValue(typeof(short),"0"), NotifyParentProperty(true)]
          public short CommandID
          {
               get
               {
                    return fCommandID;
               }
               set
               {
                    fCommandID = value;
               }
          }

		/// <summary>
		/// The getter always returns 0, so reading this value never reflects CommandID. It forwards
		/// writes only so older markup keeps loading.
		/// </summary>
		[Obsolete("New property name: CommandID. This name still works for SET but not for GET."),
		Browsable(false), DefaultValue(typeof(short), "0"),
		EditorBrowsable(EditorBrowsableState.Never)]
		public short xCommandID { get { return 0; } set { CommandID = value; } }

          /// <summary>
          /// Appends this item's client-side entry, if any, to pScript. Each override decides from
          /// pMenuControl's settings whether to emit anything.
          /// </summary>
          public abstract void GetObjectScript(ScriptBuilder pScript, BaseMenu pMenuControl);

          
     }
}
