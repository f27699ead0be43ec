/*
 * Adds an optional body image to popup views. The stored URL is either a literal path or the
 * "{DEFAULT}" token, which GetBodyImageUrl resolves through the abstract GetDefaultBodyImageUrl
 * that each subclass supplies. When the resolved URL is non-empty, BodyFunctionName names the
 * client body function, and DefineProperties writes the image URL and its alignment into the
 * script. When it is empty, neither is written. CloneProperties copies both settings so that a
 * copy shows the same image.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;

namespace GarlaNia.DES
{
   /// <summary>
   /// Properties and methods shared across the ErrorMessagePopupView, HintPopupView and future PopupView classes.
   /// </summary>
   abstract public class BaseMessagePopupView : PopupView {

     #region Properties and Fields
      /// <summary>
      /// Holds the raw setting, which may be the "{DEFAULT}" token rather than a URL, so read it
      /// through GetBodyImageUrl to get the value that is actually used.
      /// </summary>
      protected string fBodyImageUrl = "{DEFAULT}";
      [UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx")]
      [Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(UITypeEditor)),
      DefaultValue("{DEFAULT}"),
      NotifyParentProperty(true),
      Category("Body"),
      Description("The Url to an image that appears to the left of the message text in the body. Use the {DEFAULT} token to specify the global default.")]
	  [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 110)]
      public virtual string BodyImageUrl
      {
         get { return fBodyImageUrl; }
         // Trimming lets " {DEFAULT} " still match the token and turns a blank entry into an empty
         // string, which disables the image. A null value throws here because Trim is called on
         // it.
         set { fBodyImageUrl = value.Trim(); }
      }

      protected VerticalAlign fBodyImageVerticalAlign = VerticalAlign.Top;
	  [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30)]
      [NotifyParentProperty(true),
      Description("The vertical alignment of the image identified by BodyImageUrl.."),
      Category("Body"),
      DefaultValue(VerticalAlign.Top)]
      public virtual VerticalAlign BodyImageVerticalAlign
      {
         get { return fBodyImageVerticalAlign; }
         set { fBodyImageVerticalAlign = value; }
      }

      public override string BodyFunctionName
      {
         get {
            // An empty resolved URL means there is no body image, so no client body function is
            // named.
            if (this.GetBodyImageUrl().Length > 0)
               return "DES_PVBodyImg";
            else
               return "";
         }
      }
     #endregion

     #region Methods
        #region Public/Protected Methods

      protected override void DefineProperties(ScriptBuilder pScript) {
         base.DefineProperties(pScript);
         // The two values are emitted only when an image is in use. "BImg" passes through
         // ConvertUrlWithSiteRoot, and "BVA" is lowercased, so VerticalAlign.Top is sent as "top".
         if (this.GetBodyImageUrl().Length > 0)
         {
            pScript.RegisterValue("BImg", Globals.ConvertUrlWithSiteRoot( this.GetBodyImageUrl()));
            pScript.RegisterValue("BVA", this.BodyImageVerticalAlign.ToString().ToLower());
         }
      }

      protected override void CloneProperties(PopupView pNewInstance) {
         // The base properties are copied first. The casts below require pNewInstance to be a
         // BaseMessagePopupView; any other type throws InvalidCastException.
         base.CloneProperties (pNewInstance);
         ((BaseMessagePopupView) pNewInstance).BodyImageUrl = this.BodyImageUrl;
         ((BaseMessagePopupView) pNewInstance).BodyImageVerticalAlign = this.BodyImageVerticalAlign;
      }


      abstract public string GetDefaultBodyImageUrl();

      /// <summary>
      /// The comparison is exact and case-sensitive, so "{default}" is returned as a literal URL
      /// rather than resolved.
      /// </summary>
      public virtual string GetBodyImageUrl() {
         if (this.fBodyImageUrl == "{DEFAULT}")
                return this.GetDefaultBodyImageUrl();
         else
            return this.fBodyImageUrl;
      }
     #endregion
      #endregion

   }
}
