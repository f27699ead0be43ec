/*
 * Renders required-field markers and a note describing required fields, both as labels whose text
 * can carry an image. Each PrepareText first replaces the "{DEFAULT}" placeholder in Text and
 * TextLookupID with global defaults, then runs the inherited lookup, then replaces "{IMAGE}" (and,
 * for the description, "{MARKER}") with generated HTML. BaseLabel's pre-render calls PrepareText
 * and writes the result back into Text. All image tags come from one helper that resolves the
 * configured URL against the site root.
 */
namespace GarlaNia.DES {
	using System;
	using System.Web.UI;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Web.UI.Design;
	using System.Web.UI.WebControls;
	using System.Resources;

	[Designer(typeof(BaseRequiredMarkerDesigner))]
	public abstract class BaseRequiredMarker : BaseLabel {

		/// <summary>
		/// Both values start as "{DEFAULT}", so a subclass's PrepareText swaps in its own global
		/// defaults unless the page author sets other values.
		/// </summary>
		public BaseRequiredMarker() : base() {
			Text = "{DEFAULT}";
			TextLookupID = "{DEFAULT}";
		}
		
		#region Properties

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10),
		Description("The textual label for this field. It can include HTML. Use '{DEFAULT}' to use the system wide default."),
		DefaultValue("{DEFAULT}")]
		public override string Text {
			get { return base.Text; }
			set { base.Text = value; }
		}

		/// <summary>
		/// Alternative to Text used to lookup from resources, database or files using the key defined here.
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 15),
		Description("The string lookup ID for this field. Use '{DEFAULT}' to use the system wide default."),
		DefaultValue("{DEFAULT}")]
		public override string TextLookupID {
			get { return base.TextLookupID; }
			set { base.TextLookupID = value; }
		}
		
		
		/// <summary>
		/// URL of an image file to use as the required field marker. Ignored if TextAndImage.
		/// </summary>
		[ OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100), 
		Description("The URL to an image file that is used as the required field marker. Use '{DEFAULT}' to use the system wide default."),
		Category("Content"),
		Editor(typeof(System.Web.UI.Design.ImageUrlEditor),typeof(System.Drawing.Design.UITypeEditor)),
		UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx"),
		DefaultValue("{DEFAULT}")]
		public virtual string RequiredFieldImageURL {
			get { return fRequiredFieldImageURL; }
			// Surrounding whitespace is trimmed, so a URL made only of spaces becomes empty and
			// later produces no image.
			set { fRequiredFieldImageURL = value.Trim(); }
		}

		protected string fRequiredFieldImageURL = "{DEFAULT}";

		#endregion

		/// <summary>
		/// Marker lookups use the ValidationMisc group rather than the Labels group that BaseLabel
		/// uses.
		/// </summary>
		protected override StringLookup.StringLookupGroup LookupIDGroup {
			get { return StringLookup.StringLookupGroup.ValidationMisc; }
		}


		/// <summary>
		/// returns the properly encoded URL for the image to be used in the text.
		/// </summary>
		protected virtual string PrepareImageURL() {
			// Any "{DEFAULT}" in the URL becomes the global default image URL. If the result is
			// empty, no tag is built and an empty string is returned.
			string vstr_Url = fRequiredFieldImageURL.Replace("{DEFAULT}", Globals.DefaultRequiredFieldImageURL);
			if (vstr_Url.Length == 0) return "";

			vstr_Url =  ADMESettings.ResolveClientUrl(Globals.ConvertUrlWithSiteRoot(vstr_Url));
			// When there is a request, a title attribute holding the HTML-encoded ToolTip is added
			// if ToolTip is not empty. Without a request, only src and alt are written.
			if (System.Web.HttpContext.Current != null) {
				return @"<img src='" + vstr_Url + @"'" + (ToolTip.Length > 0? " title='" + this.Page.Server.HtmlEncode( ToolTip ) + "'" : "") + @" alt='" + Globals.DefaultRequiredFieldImageAltText   + @"' />";
			} else {
				return @"<img src='" + vstr_Url + @"' alt='" + Globals.DefaultRequiredFieldImageAltText   + @"' />";
			}
		}

		/// <summary>
		/// Render the labels text along with the image if {IMAGE} is present in the text. 
		/// </summary>
		public override string PrepareText() {
			// The base result is the cached lookup of TextLookupID, with Text as the fallback.
			string vstr_LookedupText = base.PrepareText();

			// Empty text means the marker is the image alone. Otherwise the quick "{I" test guards
			// replacing each "{IMAGE}" token; for example, "* {IMAGE}" becomes "* <img src='...'
			// alt='...' />".
			if (vstr_LookedupText.Length == 0) {
				vstr_LookedupText = this.PrepareImageURL();
			} else if (vstr_LookedupText.IndexOf("{I") > -1)
				vstr_LookedupText = vstr_LookedupText.Replace("{IMAGE}", PrepareImageURL());
			
			return vstr_LookedupText;
		}


	}
	
	/// <summary>
	/// A label for the required field marker.
	/// </summary>
	[ToolboxData("<{0}:RequiredFieldMarker runat=\"server\" ></{0}:RequiredFieldMarker>"),
	System.Drawing.ToolboxBitmapAttribute(typeof (GarlaNia.DES.RequiredFieldMarker), "Validation.RequiredFieldMarker.bmp") ]
	public class RequiredFieldMarker : BaseRequiredMarker  {

		public RequiredFieldMarker() : base() {
			// This default matches the DefaultValue attribute, so the designer does not persist
			// it.
			CssClass = "DESVALRequiredFieldMarker";
		}
		#region properties
		
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 10),
		Description("The Cascading Style Sheet for the overall control. It supplies the background, borders, and fonts (except those inside tables). The default \"DESVALRequiredFieldMarker\" is in Validation.css."),
		DefaultValue("DESVALRequiredFieldMarker")] 
		public override string CssClass {
			get { return base.CssClass; }
			set { base.CssClass = value; }
		}
			
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 100),
		Description("The tooltip. You can supply a global tooltip by leaving this blank and assigning the tooltip in the Globals.DefaultRequiredFieldToolTip property.")] 
		public override string ToolTip {
			get { return base.ToolTip; }
			set { base.ToolTip = value; }
		}

		#endregion

		#region public methods
		
		/// <summary>
		/// Render the labels text along with the image if {IMAGE} is present in the text. 
		/// </summary>
		public override string PrepareText() {
			// Assigning Text goes through BaseLabel's setter, which clears the cached lookup. That
			// makes the base call below look up again using the substituted Text and TextLookupID,
			// so both must be set before it runs.
			Text = Text.Replace("{DEFAULT}", Globals.DefaultRequiredFieldMarkerText);
			TextLookupID = TextLookupID.Replace("{DEFAULT}", Globals.DefaultRequiredFieldMarkerTextLookupID);

			return base.PrepareText();
		}
		#endregion

		protected override void OnPreRender(EventArgs e) {
			// A blank ToolTip is filled from the global tooltip lookup before the base pre-render
			// runs. This order matters because the base pre-render calls PrepareText, whose image
			// tag reads ToolTip for its title.
			if (ToolTip.Length == 0 ) {
				ToolTip = StringLookup.StringIDLookup( Globals.DefaultRequiredFieldToolTipLookupID, Globals.DefaultRequiredFieldToolTip, LookupIDGroup);

			}
			
			base.OnPreRender (e);
		}
		

	}


	
	[ToolboxData("<{0}:RequiredFieldsDescription runat=\"server\" ></{0}:RequiredFieldsDescription>"),
	System.Drawing.ToolboxBitmapAttribute(typeof (GarlaNia.DES.RequiredFieldsDescription), "Validation.RequiredFieldsDescription.bmp") ]
	public class RequiredFieldsDescription : BaseRequiredMarker  {

		public RequiredFieldsDescription() : base() {
			CssClass = "DESVALRequiredFieldsDescription";
		}

		#region Properties
		
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 10),
		Description("The Cascading Style Sheet for the overall control. It supplies the background, borders, and fonts (except those inside tables). The default \"DESVALRequiredFieldMarker\" is in Validation.css."),
		DefaultValue("DESVALRequiredFieldsDescription")] 
		public override string CssClass {
			get { return base.CssClass; }
			set { base.CssClass = value; }
		}

		#endregion

		#region public methods
		
		/// <summary>
		/// Render the labels text along with the image if {IMAGE} is present in the text. 
		/// </summary>
		public override string PrepareText() {
			// This is the same substitution as in the marker, but with the description's own
			// global defaults. Setting Text clears the cached lookup, so the lookup below starts
			// fresh.
			Text = Text.Replace("{DEFAULT}", Globals.DefaultRequiredFieldsDescriptionText);

			TextLookupID = TextLookupID.Replace("{DEFAULT}", Globals.DefaultRequiredFieldsDescriptionTextLookupID);

			string vstr_LookedupText = base.PrepareText();
			
			// The "{M" test guards building marker HTML from the global marker text and lookup ID.
			// An empty marker becomes the image alone, and "{IMAGE}" inside it becomes the image
			// tag. For example, "Fields marked {MARKER} are required" with a marker of "*" becomes
			// "Fields marked * are required".
			if (vstr_LookedupText.IndexOf("{M") > -1) {
				string vstr_ImageHTML = StringLookup.StringIDLookup(Globals.DefaultRequiredFieldMarkerTextLookupID, Globals.DefaultRequiredFieldMarkerText, StringLookup.StringLookupGroup.ValidationMisc);
				if (vstr_ImageHTML.Length == 0) {
					vstr_ImageHTML = PrepareImageURL();
				} else if (vstr_ImageHTML.IndexOf("{I") > -1)
					vstr_ImageHTML = vstr_ImageHTML.Replace("{IMAGE}", PrepareImageURL());
				vstr_LookedupText = vstr_LookedupText.Replace("{MARKER}", vstr_ImageHTML);
			}

			return vstr_LookedupText;
		}
		#endregion

	}
	

	
}
