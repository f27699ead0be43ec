using System;
using System.ComponentModel.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;

namespace GarlaNia.DES
{
   /// <summary>
   /// This base class for all Converters used in the BaseDataTypeWebTextBox.
   /// </summary>
   public abstract class BaseDTTBDESTypeConverter : DESTypeConverter
   {
      /// <summary>
      /// Empty means there is no custom parser; AddCultureProperties then leaves out CPFN.
      /// </summary>
      protected string fClientParserFunctionName = "";
      /// <summary>
      /// Constructor
      /// </summary>
      public BaseDTTBDESTypeConverter(): base()
      {
      }
      /// <summary>
      /// Constructor
      /// </summary>
      public BaseDTTBDESTypeConverter(string pName): base()
      {
         // Name is set after the base constructor has run, so any default it gives is overwritten.
         Name = pName;
      }

      /// <summary>
      /// Identifies the TextBox that uses this converter.
      /// </summary>
      protected BaseDataTypeTextBox fTextBox;
      public BaseDataTypeTextBox TextBox
      {
         get {return fTextBox;}
         set {fTextBox = value;}
      }

      /// <summary>
      /// When this converter is used in a BaseDataTypeTextBox with a DataTypeCheck set to ClientUseClientFunction,
      /// this identifies the client function name to call.  The caller must make sure it is imported in their
      /// page if its not in DESClientScript_D.js.
      /// This value should be returned in AddCultureProperties through tag CPFN.
      /// </summary>
      public virtual string ClientParserFunctionName
      {
          get { return fClientParserFunctionName; }
          // Trimmed so that a value of only spaces counts as empty. A null value throws here.
          set { fClientParserFunctionName = value.Trim(); }
      }

      /// <summary>
      /// Identifies the maximum # of characters allowed in the TextBox during data entry
      /// </summary>
      /// <returns></returns>
      public abstract int GetMaxLength();
      /// <summary>
      /// Inserts the ClientParserFunctionName into the list of properties
      /// </summary>
      /// <param name="pCondition"></param>
      /// <param name="pScriptBuilder"></param>
      public override void AddCultureProperties(BaseCondition pCondition, ScriptBuilder pScriptBuilder)
      {
          base.AddCultureProperties(pCondition, pScriptBuilder);
          // The tag is sent only when a name is set, so the client keeps its built-in parser
          // otherwise.
          if (ClientParserFunctionName.Length > 0)
          {
              pScriptBuilder.RegisterValue("CPFN", ClientParserFunctionName);
          }
      }

      /// <summary>
      /// The source DESTypeConverter is the same class as this class.  Copy the fields
      /// from the source class into this converter.
      /// </summary>
      /// <param name="pSource"></param>
      public override void CopyFrom(DESTypeConverter pSource)
      {
         // The cast below throws unless the source is a BaseDTTBDESTypeConverter.
         base.CopyFrom (pSource);
         // Goes through the setter, so the copied name is trimmed again.
         ClientParserFunctionName = ((BaseDTTBDESTypeConverter)pSource).ClientParserFunctionName;
         // The textbox reference is shared, not cloned, so both converters point to the same
         // textbox.
         TextBox = ((BaseDTTBDESTypeConverter)pSource).TextBox;
      }
   }
}
