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
    /// Shows an image.
    /// </summary>
    public class ImageTRColumn : BaseTRColumn
    {
        #region Properties
        /// <summary>
        /// Trimmed on every set, so leading or trailing spaces never reach the src attribute. Empty
        /// means unassigned, which Name reports.
        /// </summary>
        protected string fImageUrl = "";
        /// <summary>
        /// The URL to the image file
        /// </summary>
        [UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx")]
        [Editor(typeof(ImageUrlEditor), typeof(UITypeEditor)),
        Category("Appearance"),
        Description("The URL to the image file shown in the button."),
        DefaultValue("")]
        public virtual string ImageUrl
        {
            get
            {
                return fImageUrl;
            }
            set
            {
                // Trim on a null value throws NullReferenceException, so the setter and both
                // constructors that pass a URL reject null.
                fImageUrl = value.Trim();
            }
        }
        /// <summary>
        /// Write-only alias kept so older markup still sets ImageUrl; reading it always returns an
        /// empty string, never the real value.
        /// </summary>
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
        /// Unlike the HTML and URL properties, alt text is stored untrimmed and accepts null.
        /// </summary>
        protected string fAltText = "";
        /// <summary>
        /// The alt text when the image is missing.
        /// </summary>
        [Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        Category("Appearance"),
        Description("The alt text when the image is missing."),
        Localizable(true),
        DefaultValue("")
        ]
        public virtual string AltText
        {
            get
            {
                return fAltText;
            }
            set
            {
                fAltText = value;
            }
        }

        [
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DefaultValue(""),
        Obsolete("New property name: AltText. This name still works for SET but not for GET.")
        ]
        public string xAltText
        {
            get
            {
                return "";
            }
            set
            {
                AltText = value;
            }
        }

        /// <summary>
        /// Null means not yet looked up. The first call to GetLookedUpAltText fills it, and later
        /// changes to AltText or AltTextLookupID are not seen after that.
        /// </summary>
        protected string fLookedupAltText;
        protected string fAltTextLookupID = "";
        /// <summary>
        /// Alternative to AltText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime
        /// </summary>
        [Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        Category("Command"),
        Description("Alternative to AltText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
        NotifyParentProperty(true),
        DefaultValue("")
        ]
        public virtual string AltTextLookupID
        {
            get
            {
                return fAltTextLookupID;
            }
            set
            {
                fAltTextLookupID = value;
            }
        }

        /// <summary>
        /// Resolves the alt text once per instance through the DateTime lookup group, with AltText
        /// passed in as the fallback, and caches the result.
        /// </summary>
        public virtual string GetLookedUpAltText()
        {
            // Checked against null rather than empty so that an empty lookup result is still
            // cached and not fetched again.
            if (fLookedupAltText == null)
                fLookedupAltText = StringLookup.StringIDLookup(this.AltTextLookupID, this.AltText,
                    StringLookup.StringLookupGroup.DateTime);
            return fLookedupAltText;
        }

        /// <summary>
        /// Emitted as raw HTML without encoding, so any markup placed here goes into the page as
        /// written.
        /// </summary>
        protected string fHTMLBefore = "";
        /// <summary>
        /// Optional HTML that appears before the image. It supports time row tokens.
        /// </summary>
        [Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        Category("Appearance"),
        Description("Optional HTML that appears before the image. It supports time row tokens."),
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
        /// Same caching rule as the alt text: set on first use, then frozen for the life of this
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

        protected string fHTMLAfter = "";
        /// <summary>
        /// Optional HTML that appears after the image. It supports time row tokens.
        /// </summary>
        [Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
        Category("Appearance"),
        Description("Optional HTML that appears after the image. It supports time row tokens."),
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
        /// Frozen after first use like the HTMLBefore cache, so HTMLAfter must be final before the
        /// first render.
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
        /// Creates a initialized TRColumn that shows an image
        /// </summary>
        /// <remarks>
        /// For an image, the time row will experience a default height of 20px, unless
        /// you use TimeRow's TimeOptions.Height property to set a specific height.
        /// </remarks>

        public ImageTRColumn()
            : base()
        {
            // Repeats the field initializer; the parameterless constructor adds nothing beyond the
            // base setup.
            fAltText = "";
        }


        /// <summary>
        /// Creates a initialized TRColumn that shows an image.
        /// </summary>
        /// <param name="pImageUrl">The URL to the image. It is NOT affected by Globals' SiteRoot property.</param>
        /// <param name="pAltText">Alt text</param>
        /// <remarks>
        /// For an image, the time row will experience a default height of 20px, unless
        /// you use TimeRow's TimeOptions.Height property to set a specific height.
        /// </remarks>
        public ImageTRColumn(string pImageUrl, string pAltText)
            : base()
        {
            // Goes through the property setter so the URL gets trimmed; a null argument throws
            // here.
            this.ImageUrl = pImageUrl;
            this.AltText = pAltText;
        }

        /// <summary>
        /// Creates a initialized TRColumn that shows an image.
        /// </summary>
        /// <param name="pImageUrl">The URL to the image. It is NOT affected by Globals' SiteRoot property.</param>
        /// <param name="pAltText">Alt text</param>
        /// <param name="pHTMLBefore">HTML to show before the image</param>
        /// <param name="pHTMLAfter">HTML to show after the image</param>
        /// <param name="pWidth">Width of the column</param>
        /// <param name="pColSpan">How many columns to cover</param>
        /// <param name="pCssClass">CSS class to use</param>
        /// <param name="pHorizontalAlign">Horizontal alignment of the text inside the column</param>
        /// <param name="pVerticalAlign">Vertical alignment</param>
        /// <remarks>
        /// For an image, the time row will experience a default height of 20px, unless
        /// you use TimeRow's TimeOptions.Height property to set a specific height.
        /// </remarks>

        public ImageTRColumn(string pImageUrl, string pAltText, string pHTMLBefore, string pHTMLAfter,
                Unit pWidth, int pColSpan,
                string pCssClass,
                HorizontalAlign pHorizontalAlign, VerticalAlign pVerticalAlign) :
                base(pWidth, pColSpan, pCssClass, pHorizontalAlign, pVerticalAlign)
        {
            this.ImageUrl = pImageUrl;
            this.AltText = pAltText;
            // Setters trim these too, so null HTML arguments throw in this constructor.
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
                // Reads the raw field, so the design-time name shows the URL before any site-root
                // conversion.
                if (this.fImageUrl.Length > 0)
                    return "Image: " + this.fImageUrl;
                else
                    return "Image: [ImageUrl unassigned]";
            }
        }
        #endregion
        #region Protected Methods
        /// <summary>
        /// Output order is HTMLBefore, the img tag, then HTMLAfter. For example, "&lt;b&gt;" +
        /// "x.gif" + "&lt;/b&gt;" gives &lt;b&gt;&lt;img  src='...' alt='...'/&gt;&lt;/b&gt;.
        /// </summary>
        protected override void GetCellInnerHTML(SpecialDates pSpecialDates, BaseSpecialDatesFormatter pSpecialDatesFormatter,
            StringBuilder pHTML)
        {
            pHTML.Append(GetLookedUpHTMLBefore());
            pHTML.Append("<img ");
            pHTML.Append(" src='");
            // The image URL goes through the site-root conversion and is not HTML-encoded; a quote
            // in the URL would end the single-quoted attribute.
            pHTML.Append(Globals.ConvertUrlWithSiteRoot(this.fImageUrl));
            pHTML.Append("'");
            pHTML.Append(" alt='");
            // The alt text is HTML-encoded because it sits inside a single-quoted attribute.
            pHTML.Append(System.Web.HttpUtility.HtmlEncode(this.GetLookedUpAltText()));
            pHTML.Append("'");
            pHTML.Append("/>");
            pHTML.Append(GetLookedUpHTMLAfter());

        }

        #endregion
    }
}
