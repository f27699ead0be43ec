/*
 * Checks that the number of words in a TextBox falls within the Minimum and Maximum range that the
 * base class handles. The class supplies the name of the client-side word counting function and
 * registers the Validation3 script file, while CountElements gives the server-side count using a
 * regular expression.
 */
namespace GarlaNia.DES
{
   using System;
   using System.Text.RegularExpressions;
   using System.Web.UI;
   using System.Web.UI.WebControls;
   using System.ComponentModel;
   using System.ComponentModel.Design.Serialization;
   using System.Drawing.Design;

   /// <summary>
   /// Determines if the number of words in a TextBox is within the Minimum and Maximum properties.
   /// </summary>
   [Description("Confirms that the number of words in a TextBox is within the Minimum and Maximum properties.")]
   public class WordCountCondition : BaseTextLengthCondition
   {
      #region Properties

      /// <summary>
      /// The client-side counterpart of CountElements.
      /// </summary>
      protected override string CountElementFunctionName
      { get { return "DES_CntWords"; } }
      #endregion

      #region Methods

      #region Constructors
      public WordCountCondition()
         : base()
      {
      }

      public WordCountCondition(Control pOwner)
         : base(pOwner)
      {
      }

      public WordCountCondition(string pControlIDToEvaluate, string pSecondControlIDToEvaluate)
         : base(pControlIDToEvaluate, pSecondControlIDToEvaluate)
      {
      }

      public WordCountCondition(Control pOwner, string pControlIDToEvaluate, string pSecondControlIDToEvaluate)
         : base(pOwner, pControlIDToEvaluate, pSecondControlIDToEvaluate)
      {
      }

      public WordCountCondition(Control pOwner, Control pControlToEvaluate, Control pSecondControlToEvaluate)
         : base(pOwner, pControlToEvaluate, pSecondControlToEvaluate)
      {
      }

      public WordCountCondition(Control pOwner, string pControlIDToEvaluate, string pSecondControlIDToEvaluate, int pMinimum, int pMaximum)
         : base(pOwner, pControlIDToEvaluate, pSecondControlIDToEvaluate, pMinimum, pMaximum)
      {
      }

      public WordCountCondition(Control pOwner, Control pControlToEvaluate, Control pSecondControlToEvaluate, int pMinimum, int pMaximum)
         : base(pOwner, pControlToEvaluate, pSecondControlToEvaluate, pMinimum, pMaximum)
      {
      }
      #endregion      

      protected internal override int ProductLicense { get { return 2; } }

      public override void DefineJavaScript(DESPage pPage)
      {
         base.DefineJavaScript(pPage);
         // Registered in addition to the scripts from the base, for client-side evaluation.
         pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Validation3);
      }

      protected override int CountElements(string pText)
      {
         // Apostrophes are removed first so that "don't" counts as one word rather than "don" and
         // "t".
         pText = pText.Replace("'", "");

         // The word boundaries make each match span a whole run of letters, digits or underscores
         // despite the lazy quantifier. For example, "one two-three" gives 3 matches, because the
         // hyphen is not a word character.
         Regex rx = new Regex(@"\b(\w+?)\b", RegexOptions.Multiline | RegexOptions.IgnoreCase);
         MatchCollection matches = rx.Matches(pText);
         if (matches != null)
            return matches.Count;
         else
            return 0;
      }

      /// <summary>
      /// Supplies the singular or plural noun used in the condition's description text.
      /// </summary>
      public override string DescribeEvaluationTerm(bool pPlural)
      {
         return pPlural ? "words" : "word";
      }  

      #endregion
   }
}
