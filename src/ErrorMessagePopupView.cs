/*
 * Turns the body-image popup view into the error-message popup with light-red styling. The
 * constructor assigns a set of DES_PEF…LtRed CSS class names and a Mistyrose callout folder. Each
 * overridden property only passes through to the base so that it can restate a DefaultValue
 * matching that constructor value, which lets the designer tell untouched settings from changed
 * ones. When BodyImageUrl is left at "{DEFAULT}", the body image comes from
 * Globals.DefaultErrorMessagePopupViewBodyImageUrl. SetupStyleSheetFiles asks for the
 * PopupErrorFormatter style sheet, where the descriptions place these classes.
 */
using System.Web;
using System.Web.UI;
using System.ComponentModel;

namespace GarlaNia.DES
{
   /// <summary>
   /// PopupView used by PopupErrorFormatter objects in the PopupViewName property. Default style sheet classes are provided in the Appearance/Validation/PopupErrorMessages.css file.
   /// </summary>
   [Description("PopupView used by PopupErrorFormatter objects in the PopupViewName property. Default style sheet classes are provided in the Appearance/Validation/PopupErrorMessages.css file.")]
   public class ErrorMessagePopupView : BaseMessagePopupView {

     #region Properties and Fields
        /// <summary>
        /// This override adds no logic. Its DefaultValue must equal the string the constructor
        /// assigns; if the two differ, the designer treats the constructor value as a change.
        /// </summary>
        [DefaultValue("DES_PEFOverallLtRed"),
        Description("The Cascading Style Sheet name that is applied to the box containing the popup. The default \"DES_PEFOverallLtRed\" is in PopupErrorFormatter.css.")]
        public override string CssClass {
          get { return base.CssClass; }
          set { base.CssClass = value; }
        }
        /// <summary>
        /// Keep this DefaultValue in step with the BodyCssClass assignment in the constructor.
        /// </summary>
        [Description("The Cascading Style Sheet name that is applied to the body, which encloses the error message and image. The default \"DES_PEFBodyLtRed\" is in PopupErrorFormatter.css."),
        DefaultValue("DES_PEFBodyLtRed")]
        public override string BodyCssClass {
          get { return base.BodyCssClass; }
          set { base.BodyCssClass = value; }
        }
        [DefaultValue("DES_PEFHeaderLtRed"),
        Description("The Cascading Style Sheet name that is applied to the header. The default \"DES_PEFHeaderLtRed\" is in PopupErrorFormatter.css.")]
        public override string HeaderCssClass {
          get { return base.HeaderCssClass; }
          set { base.HeaderCssClass = value; }
        }
        /// <summary>
        /// Keep this DefaultValue in step with the CloseButtonCssClass assignment in the
        /// constructor, as for the other class names.
        /// </summary>
        [Description("The Cascading Style Sheet name that is applied to the Close Button in the header. The default \"DES_PEFCloseButtonLtRed\" is in PopupErrorFormatter.css."),
        DefaultValue("DES_PEFCloseButtonLtRed")]
        public override string CloseButtonCssClass {
          get { return base.CloseButtonCssClass; }
          set { base.CloseButtonCssClass = value; }
        }
        [Description("The Cascading Style Sheet name that is applied to the Help Button in the footer. The default \"DES_PEFHelpButtonLtRed\" is in PopupErrorFormatter.css."),
        DefaultValue("DES_PEFHelpButtonLtRed")]
        public override string HelpButtonCssClass
        {
           get { return base.HelpButtonCssClass; }
           set { base.HelpButtonCssClass = value; }
        }
        [Description("The Cascading Style Sheet name that is applied to the overall footer. The default \"DES_PEFFooterLtRed\" is in PopupErrorFormatter.css."),
        DefaultValue("DES_PEFFooterLtRed")]
        public override string FooterCssClass {
          get { return base.FooterCssClass; }
          set { base.FooterCssClass = value; }
        }

      /// <summary>
      /// The folder keeps the "{APPEARANCE}" token as written, and it must match the constructor's
      /// CalloutUrlFolder value.
      /// </summary>
      [DefaultValue("{APPEARANCE}/Shared/Callouts/Mistyrose/")]
      public override string CalloutUrlFolder
      {
         get { return base.CalloutUrlFolder; }
         set { base.CalloutUrlFolder = value; }
      }

     #endregion

     #region Constructor
      /// <summary>
      /// These assignments go through the overridden setters into the base. Changing any of them
      /// means changing the matching DefaultValue above as well.
      /// </summary>
      public ErrorMessagePopupView () : base() {
         CssClass = "DES_PEFOverallLtRed";
         BodyCssClass = "DES_PEFBodyLtRed";
         HeaderCssClass = "DES_PEFHeaderLtRed";
         CloseButtonCssClass = "DES_PEFCloseButtonLtRed";
         HelpButtonCssClass = "DES_PEFHelpButtonLtRed";
         FooterCssClass = "DES_PEFFooterLtRed";
         CalloutUrlFolder = "{APPEARANCE}/Shared/Callouts/Mistyrose/";
      }

      /// <summary>
      /// The parameterless constructor runs first, so a static instance gets the same light-red
      /// defaults before fStatic is set.
      /// </summary>
      internal ErrorMessagePopupView(bool pStatic) : this() {
         this.fStatic = pStatic;
      }
     #endregion

     #region Methods
       #region Public/Protected Methods

      /// <summary>
      /// Only the PopupErrorFormatter sheet is included, and the DES_PEF class defaults above are
      /// described as living in it.
      /// </summary>
      public override void SetupStyleSheetFiles(StyleSheetManager pStyleSheetManager) {
         pStyleSheetManager.Include(StyleSheetFiles.PopupErrorFormatter);
      }

      /// <summary>
      /// GetBodyImageUrl calls this only while BodyImageUrl still holds the "{DEFAULT}" token.
      /// </summary>
      public override string GetDefaultBodyImageUrl() {
         return Globals.DefaultErrorMessagePopupViewBodyImageUrl;
      }

     #endregion
      #endregion

   }
}
