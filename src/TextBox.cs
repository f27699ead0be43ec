/*
 * A web text box that tells its base class to use the key filter with no character-set restriction
 * and Enter allowed. This happens when a single-line box has a positive MaxLength, or whenever the
 * box is multi-line.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;


namespace GarlaNia.DES
{
   [Designer(typeof(GarlaNia.DES.TextBoxDesigner)), ToolboxBitmap(typeof(System.Web.UI.WebControls.TextBox))]
   public class TextBox : GarlaNia.DES.BaseTextBox
   {
   public TextBox()
   {
   }
   
   protected override bool GetDESKeyFilterParams(ref string pCharacterSetFilter,
                 ref bool pAllowEnter, ref bool pExcludeCharacterSet)
   {
     if (MaxLength > 0 && TextMode == TextBoxMode.SingleLine)
     {
       pAllowEnter = true;
       pExcludeCharacterSet = false;
       pCharacterSetFilter = "";
       return true;
     }
     else if (TextMode == TextBoxMode.MultiLine)
     { // always support maxlength for multiline textboxes
       pAllowEnter = true;
       pExcludeCharacterSet = false;
       pCharacterSetFilter = "";
       return true;
     }
     // Any other case returns false and leaves the ref parameters unchanged, for example a
     // SingleLine box with MaxLength 0, or Password mode.
     return false;
   }
  

 }
}
