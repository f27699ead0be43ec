using System;
using System.Text;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Drawing.Design;

namespace GarlaNia.DES
{
    /// <summary>
    /// Shows text as a hyperlink.
    /// </summary>
    public class HyperlinkTRColumn  : BaseTextTRColumn
    {
        #region Properties
        /// <summary>
        /// The default of "Link" matches the value the parameterless constructor writes into fText,
        /// so the designer does not persist it as a change.
        /// </summary>
        [DefaultValue("Link")]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// Trimmed on every set. It is written into href exactly as stored, without site-root
        /// conversion or encoding.
        /// </summary>
        protected string fNavigateUrl = "";
        /// <summary>
        /// The URL to the hyperlink
        /// </summary>
        [Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        Category("Appearance"),
        Description("The URL to the link."),
        DefaultValue("")]
        public virtual string NavigateUrl
        {
            get
            {
                return fNavigateUrl;
            }
            set
            {
                fNavigateUrl = value.Trim();
            }
        }
        [
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DefaultValue(""),
        Obsolete("New property name: NavigateUrl. This name still works for SET but not for GET.")
        ]
        public string xNavigateUrl
        {
            get
            {
                return "";
            }
            set
            {
                NavigateUrl = value;
            }
        }

        /// <summary>
        /// When this is non-empty the link shows an image in place of the text, and the text
        /// becomes the image alt. When empty, the text is shown instead.
        /// </summary>
        protected string fImageUrl = "";
        /// <summary>
        /// The URL to an optional image
        /// </summary>
        [UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx")]
        [Editor(typeof(ImageUrlEditor), typeof(UITypeEditor)),
        Category("Appearance"),
        Description("If an image is desired, the URL to the image file shown inside the hyperlink"),
        DefaultValue("")]
        public virtual string ImageUrl
        {
            get
            {
                return fImageUrl;
            }
            set
            {
                fImageUrl = value.Trim();
            }
        }

        [
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DefaultValue(""),
        Obsolete("New property name: ImageUrl. This name still works for SET but not for GET.")
        ]
        public string xImageUrl
        {
            get
            {
                return "";
            }
            set
            {
                ImageUrl = value;
            }
        }

        /// <summary>
        /// Appended by GetCellInnerHTML in this class before the link, through GetLookedUpHTMLBefore.
        /// </summary>
        protected string fHTMLBefore = "";
        /// <summary>
        /// Optional HTML that appears before the image or the hyperlink. It supports time row tokens.
        /// </summary>
        [Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        Category("Appearance"),
        Description("Optional HTML that appears before the link. It supports time row tokens."),
        DefaultValue(""),
        Localizable(true)
        ]
        public virtual string HTMLBefore
        {
            get
            {
                return fHTMLBefore;
            }
            set
            {
                fHTMLBefore = value.Trim();
            }
        }
        [
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DefaultValue(""),
        Obsolete("New property name: HTMLBefore. This name still works for SET but not for GET.")
        ]
        public string xHTMLBefore
        {
            get
            {
                return "";
            }
            set
            {
                HTMLBefore = value;
            }
        }
        protected string fHTMLBeforeLookupID = "";
        /// <summary>
        /// Alternative to HTMLBefore used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime
        /// </summary>
        [Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        Category("Command"),
        Description("Alternative to HTMLBefore used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
        NotifyParentProperty(true),
        DefaultValue("")
        ]
        public virtual string HTMLBeforeLookupID
        {
            get
            {
                return fHTMLBeforeLookupID;
            }
            set
            {
                fHTMLBeforeLookupID = value;
            }
        }
        /// <summary>
        /// Null means not yet resolved. After the first call the value stays fixed for this
        /// instance.
        /// </summary>
        protected string fLookedupHTMLBefore;
        public virtual string GetLookedUpHTMLBefore()
        {
            if (fLookedupHTMLBefore == null)
                fLookedupHTMLBefore = StringLookup.StringIDLookup(HTMLBeforeLookupID, HTMLBefore,
                    StringLookup.StringLookupGroup.DateTime);

            return fLookedupHTMLBefore;
        }

        /// <summary>
        /// Like HTMLBefore, this is emitted by this class's GetCellInnerHTML, after the link.
        /// </summary>
        protected string fHTMLAfter = "";
        /// <summary>
        /// Optional HTML that appears after the image or the hyperlink. It supports time row tokens.
        /// </summary>
        [Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        Category("Appearance"),
        Description("Optional HTML that appears after the link. It supports time row tokens."),
        DefaultValue(""),
        Localizable(true)
        ]
        public virtual string HTMLAfter
        {
            get
            {
                return fHTMLAfter;
            }
            set
            {
                fHTMLAfter = value.Trim();
            }
        }
        [
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DefaultValue(""),
        Obsolete("New property name: HTMLAfter. This name still works for SET but not for GET.")
        ]
        public string xHTMLAfter
        {
            get
            {
                return "";
            }
            set
            {
                HTMLAfter = value;
            }
        }
        protected string fHTMLAfterLookupID = "";
        /// <summary>
        /// Alternative to HTMLAfter used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime
        /// </summary>
        [Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        Category("Command"),
        Description("Alternative to HTMLAfter used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
        NotifyParentProperty(true),
        DefaultValue("")
        ]
        public virtual string HTMLAfterLookupID
        {
            get
            {
                return fHTMLAfterLookupID;
            }
            set
            {
                fHTMLAfterLookupID = value;
            }
        }

        /// <summary>
        /// Cached on first call; later edits to HTMLAfter or HTMLAfterLookupID are ignored after
        /// that point.
        /// </summary>
        protected string fLookedupHTMLAfter;
        public virtual string GetLookedUpHTMLAfter()
        {
            if (fLookedupHTMLAfter == null)
                fLookedupHTMLAfter = StringLookup.StringIDLookup(HTMLAfterLookupID, HTMLAfter,
                    StringLookup.StringLookupGroup.DateTime);

            return fLookedupHTMLAfter;
        }
        #endregion
        #region Constructors and Destructors
        /// <summary>
        /// Creates a initialized TRColumn that shows text as a hyperlink
        /// </summary>

        public HyperlinkTRColumn()
            : base()
        {
            // Writes the field directly so the base Text setter logic is skipped, keeping the
            // default in line with the DefaultValue("Link") on Text.
            this.fText = "Link";
        }

        /// <summary>
        /// Creates a initialized TRColumn that shows text as a hyperlink
        /// </summary>
        /// <param name="pNavigateUrl">The URL the link points to.</param>
        /// <param name="pText">The text to as the hyperlink for the link.</param>
        public HyperlinkTRColumn(string pNavigateUrl, string pText)
            : base(pText)
        {
            // The trimming setter is used, so a null URL throws here.
            this.NavigateUrl = pNavigateUrl;
        }

        /// <summary>
        /// Creates a initialized TRColumn that shows text as a hyperlink
        /// </summary>
        /// <param name="pNavigateUrl">The URL the link points to.</param>
        /// <param name="pText">The text to as the hyperlink for the link.</param>
        /// <param name="pImageUrl">The URL to an image to display instead of the text. It is NOT affected by Globals' SiteRoot property.</param>
        /// <param name="pHTMLBefore">HTML to show before the link</param>
        /// <param name="pHTMLAfter">HTML to show after the link</param>
        /// <param name="pWidth">Width of the column</param>
        /// <param name="pColSpan">How many columns to cover</param>
        /// <param name="pCssClass">CSS class to use</param>
        /// <param name="pHorizontalAlign">Horizontal alignment of the text inside the column</param>
        /// <param name="pVerticalAlign">Vertical alignment</param>

        public HyperlinkTRColumn(string pNavigateUrl, string pText, string pImageUrl,
                   string pHTMLBefore, string pHTMLAfter,
                   Unit pWidth, int pColSpan,
                   string pCssClass,
                   HorizontalAlign pHorizontalAlign, VerticalAlign pVerticalAlign) :
                   base(pText, pWidth, pColSpan, pCssClass, pHorizontalAlign, pVerticalAlign)
        {
            // A null image URL throws in its setter, so callers that want no image must pass an
            // empty string.
            this.NavigateUrl = pNavigateUrl;
            this.ImageUrl = pImageUrl;
            this.HTMLBefore = pHTMLBefore;
            this.HTMLAfter = pHTMLAfter;
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Returns the name of the column
        /// </summary>

        public override string Name
        {
            get
            {
                // The name is based only on NavigateUrl, not on the image or text.
                if (this.fNavigateUrl.Length > 0)
                {
                    return "HyperLink: " + this.fNavigateUrl;
                }
                else
                    return "HyperLink: [NavigateUrl unassigned]";
            }
        }
        #endregion
        #region Protected Methods
        protected override void GetCellInnerHTML(SpecialDates pSpecialDates, BaseSpecialDatesFormatter pSpecialDatesFormatter,
            StringBuilder pHTML)
        {
            // The href is written unencoded; a single quote in NavigateUrl would end the
            // attribute.
            pHTML.Append(GetLookedUpHTMLBefore());
            pHTML.Append("<a href='");
            pHTML.Append(this.fNavigateUrl);
            pHTML.Append("'");
            // A non-empty client click is placed on the anchor itself. That is why CellUsesOnClick
            // returns false, so no second handler ends up on the cell.
            if (this.fOnClientSideClick.Length > 0)
            {
                pHTML.Append(" onclick='");
                // Single quotes are swapped for double quotes, and then HtmlEncode turns those
                // into &quot;, which the browser decodes back before running the script. For
                // example, alert('x') becomes alert(&quot;x&quot;).
                pHTML.Append(System.Web.HttpUtility.HtmlEncode(this.fOnClientSideClick.Replace("'", "\"")));
                pHTML.Append("'");
            }
            // The anchor's opening tag is closed with "/>", and "</a>" is still appended after the
            // content.
            pHTML.Append("/>");
            // The image URL is tested as stored, without lookup, so an empty value always falls
            // back to showing the encoded text.
            if (this.fImageUrl.Length == 0)
                pHTML.Append(System.Web.HttpUtility.HtmlEncode(GetLookedUpText()));
            else
            {
                pHTML.Append("<img ");
                pHTML.Append(" src='");
                pHTML.Append(Globals.ConvertUrlWithSiteRoot(this.fImageUrl));
                pHTML.Append("'");
                pHTML.Append(" alt='");
                // The looked-up link text is reused as the alt text, so it still describes the
                // link when the image fails to load.
                pHTML.Append(System.Web.HttpUtility.HtmlEncode(GetLookedUpText()));
                pHTML.Append("'");
                pHTML.Append("/>");
            }

            pHTML.Append("</a>");
            pHTML.Append(GetLookedUpHTMLAfter());
        }
        /// <summary>
        /// Determines if onclick will be provided.
        /// </summary>
        /// <remarks>
        /// For hyperlink, onclick will be used inside the &lt;a&gt; tag. It must remain false when using that.
        /// </remarks>
        protected override bool CellUsesOnClick()
        {
            // This must stay false while GetCellInnerHTML puts onclick on the anchor; returning
            // true would attach the handler twice.
            return false;
        }
        #endregion

    }

}
