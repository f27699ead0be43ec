using System;
using System.Web.UI;
using System.ComponentModel.Design;

namespace GarlaNia.DES {
   /// <summary>
   /// Inherits from EventArgs. This is used by the BaseMenu.Item event.
   /// </summary>
   /// <remarks>Use the OnItem event if you want to write code to handle all the MenuCommands.
   /// See MenuCommand.OnClick if you want to write code an individual MenuCommand.
   /// <para>Inherits from EventArgs and includes this additional member variable:</para>
   /// <para>CommandID: Stores the CommandID attached to a menu command when it appeared and
   /// was clicked by the user.</para>
   /// <para>See the DESPage description for additional notes</para></remarks>
   public class MenuCommandIDEventArgs : System.EventArgs {
      /// <summary>
      /// CommandID is fixed when the object is created and has no setter.
      /// </summary>
      public MenuCommandIDEventArgs(short pCommandID) {
         fCommandID = pCommandID;
      }


      public short CommandID {
         get { return fCommandID; }
      }
      protected short fCommandID;
   }



}
