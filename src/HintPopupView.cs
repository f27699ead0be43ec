/*
 * Configures the hint popup view with light-yellow styling on top of the shared body-image
 * behaviour. Its constructor assigns DES_PH…LtYellow class names and the LtYellow callout folder.
 * Each property override passes straight through to the base and exists only to declare a
 * DefaultValue equal to the value the constructor sets. A "{DEFAULT}" body image resolves to
 * Globals.DefaultHintPopupViewBodyImageUrl, and SetupStyleSheetFiles includes the PopupHints sheet
 * that the descriptions name as the home of these classes.
 */
using System.Web;
using System.Web.UI;
using System.ComponentModel;

namespace GarlaNia.DES
{
   /// <summary>
   /// PopupView used by HintFormatter objects in the PopupViewName property. Default style sheet classes are provided in the Appearance/Interactive Pages/PopupHints.css file.
   /// </summary>
   [Description("PopupView used by HintFormatter objects in the PopupViewName property. Default style sheet classes are provided in the Appearance/Interactive Pages/PopupHints.css file.")]
   public class HintPopupView : BaseMessagePopupView {

     #region Properties and Fields
      /// <summary>
      /// The getter and setter forward unchanged; the override is here for the attributes. This
      /// DefaultValue has to match the CssClass string in the constructor.
      /// </summary>
      [DefaultValue("DES_PHOverallLtYellow"),
      Description("The Cascading Style Sheet name that is applied to the box containing the popup. The default \"DES_PHOverallLtYellow\" is in PopupHints.css.")]
      public override string CssClass {
        get { return base.CssClass; }
        set { base.CssClass = value; }
      }
      /// <summary>
      /// The description mentions an error message, but this body holds the hint text. The
      /// DefaultValue must still match the constructor's BodyCssClass.
      /// </summary>
      [DefaultValue("DES_PHBodyLtYellow"),
      Description("The Cascading Style Sheet name that is applied to the body, which encloses the error message and image. The default \"DES_PHBodyLtYellow\" is in PopupHints.css.")]
      public override string BodyCssClass {
        get { return base.BodyCssClass; }
        set { base.BodyCssClass = value; }
      }
      [DefaultValue("DES_PHHeaderLtYellow"),
      Description("The Cascading Style Sheet name that is applied to the header. The default \"DES_PHHeaderLtYellow\" is in PopupHints.css.")]
      public override string HeaderCssClass {
        get { return base.HeaderCssClass; }
        set { base.HeaderCssClass = value; }
      }
      /// <summary>
      /// As with the other class names, keep this default identical to the constructor's
      /// CloseButtonCssClass.
      /// </summary>
      [DefaultValue("DES_PHCloseButtonLtYellow"),
      Description("The Cascading Style Sheet name that is applied to the Close Button in the header. The default \"DES_PHCloseButtonLtYellow\" is in PopupHints.css.")]
      public override string CloseButtonCssClass {
        get { return base.CloseButtonCssClass; }
        set { base.CloseButtonCssClass = value; }
      }
      [DefaultValue("DES_PHHelpButtonLtYellow"),
      Description("The Cascading Style Sheet name that is applied to the Help Button in the footer. The default \"DES_PHHelpButtonLtYellow\" is in PopupHints.css.")]
      public override string HelpButtonCssClass {
         get { return base.HelpButtonCssClass; }
         set { base.HelpButtonCssClass = value; }
      }
       [DefaultValue("DES_PHFooterLtYellow"),
       Description("The Cascading Style Sheet name that is applied to the overall footer. The default \"DES_PHFooterLtYellow\" is in PopupHints.css.")]
       public override string FooterCssClass {
         get { return base.FooterCssClass; }
         set { base.FooterCssClass = value; }
       }
      /// <summary>
      /// Must equal the constructor's CalloutUrlFolder so that the designer persists the folder
      /// only when it is changed.
      /// </summary>
      [DefaultValue("{APPEARANCE}/Shared/Callouts/LtYellow/")]
      public override string CalloutUrlFolder
      {
      get { return base.CalloutUrlFolder; }
      set { base.CalloutUrlFolder = value; }
      }

     #endregion

     #region Constructor
      /// <summary>
      /// Each assignment goes through the overrides to the base. A new default class name needs its
      /// DefaultValue edited in the same change.
      /// </summary>
      public HintPopupView () : base() {
         this.CssClass = "DES_PHOverallLtYellow";
         this.BodyCssClass = "DES_PHBodyLtYellow";
         this.HeaderCssClass = "DES_PHHeaderLtYellow";
         this.CloseButtonCssClass = "DES_PHCloseButtonLtYellow";
         this.HelpButtonCssClass = "DES_PHHelpButtonLtYellow";
         this.FooterCssClass = "DES_PHFooterLtYellow";
         this.CalloutUrlFolder = "{APPEARANCE}/Shared/Callouts/LtYellow/";
      }

      /// <summary>
      /// Chains to the parameterless constructor, so the yellow defaults are already applied when
      /// fStatic is set.
      /// </summary>
      internal HintPopupView(bool pStatic) : this() {
         this.fStatic = pStatic;
      }
     #endregion

     #region Methods
       #region Public/Protected Methods

      /// <summary>
      /// Includes only the PopupHints sheet, which supplies the DES_PH defaults.
      /// </summary>
      public override void SetupStyleSheetFiles(StyleSheetManager pStyleSheetManager) {
         pStyleSheetManager.Include(StyleSheetFiles.PopupHints);
      }

      /// <summary>
      /// Consulted by GetBodyImageUrl only while BodyImageUrl is still "{DEFAULT}".
      /// </summary>
      public override string GetDefaultBodyImageUrl() {
         return Globals.DefaultHintPopupViewBodyImageUrl;
      }

     #endregion

      #endregion
   }
}
