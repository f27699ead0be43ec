namespace GarlaNia.DES {
	using System;
	using System.Web.UI;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Web.UI.Design;
	using System.Web.UI.WebControls;
	using System.Resources;


	/// <summary>
	/// This is a base class for all label controls to provide the standard properties.
	/// Defines as an abstract class to force you to do your own definition.
	/// </summary>
	[CategoryOrder("Control ID|Content|Appearance|Layout|Behavior|Accessibility")]
	public abstract class BaseLabel  : System.Web.UI.WebControls.Label, IExpandedPropertiesEditor, IRenderOnDemand {

		/// <summary>
		/// We override the TextProperty to reset fLookedupText
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10)]
		[Category("Content")]
		[Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
		public override string Text {
			get { return base.Text; }
			set {
				// Clear the cached lookup so a new Text is not hidden behind text fetched for the
				// old value.
				fLookedupText = null;
				base.Text = value;
			}
		}

		/// <summary>
		/// Cache for GetLookedUpText. Null means not looked up yet; setting Text resets it to null
		/// so the next lookup uses the new Text as its fallback.
		/// </summary>
		protected string fLookedupText = null;

		/// <summary>
		/// Alternative to Text used to lookup from resources, database or files using the key defined here.
		/// </summary>
		[Category("Content"),
		Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
		Description("Alternative to Text used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: Labels"),
		OrderedPropertyTabRules( OrderedPropertyTabImportance.SometimesUsed, 15),
		DefaultValue("")
		]
		
		public virtual string TextLookupID {
			get { return fTextLookupID; }
			set {
				fTextLookupID = value;
			}
		}
		protected string fTextLookupID = "";

		/// <summary>
		/// Subclasses override this to look the key up in another group, as the required markers do
		/// with ValidationMisc.
		/// </summary>
		protected virtual StringLookup.StringLookupGroup LookupIDGroup {
			get {
				return StringLookup.StringLookupGroup.Labels;
			}
		}

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Required, 0),
		Category("Control ID") ]
		public override string ID {
			get { return base.ID; }
			set { 
				base.ID = value; }
		}

		[Description("The Cascading Style Sheet for the appearance."),
		OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10),
		Category("Appearance") ]
		public override string CssClass {
			get { return base.CssClass; }
			set { base.CssClass = value; }
		}
		
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended,  20),
		Category("Appearance") ]
		public override string SkinID {
			get { return base.SkinID; }
			set { base.SkinID = value;}
		}

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,  30),
		Category("Appearance") ]
		public override bool EnableTheming {
			get { return base.EnableTheming; }
			set { base.EnableTheming = value; }
		}

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed,  40),
		Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the font."),
		Category("Appearance") ]
		public override FontInfo Font {
			get { return base.Font;	}
		}

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed,  45),
		Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the background color."),
		Category("Appearance") ]
		public override System.Drawing.Color BackColor {
			get {return base.BackColor;} 
			set {base.BackColor = value;}
		}

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed,  50),
		Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the font color."),
		Category("Appearance") ]
		public override System.Drawing.Color ForeColor {
			get {return base.ForeColor;} 
			set {base.ForeColor = value;}
		}


		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed,  55),
		Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders."),
		Category("Appearance") ]
		public override BorderStyle BorderStyle {
			get {return base.BorderStyle;} 
			set {base.BorderStyle = value;}
		}

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed,  56),
		Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders."),
		Category("Appearance") ]
		public override System.Drawing.Color BorderColor {
			get {return base.BorderColor;} 
			set {base.BorderColor = value;}
		}

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed,  57),
		Description("Recommendation: Use the style sheet defined in CssClass and other style sheets to control the borders."),
		Category("Appearance") ]
		public override Unit BorderWidth {
			get {return base.BorderWidth;} 
			set {base.BorderWidth = value;}
		}
		
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 100),
		Editor(typeof(StringTypeEditor), typeof(UITypeEditor)),
		Category("Appearance") ]
		public override string ToolTip {
			get { return base.ToolTip; }
			set { base.ToolTip = value; }
		}


		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 10),
		Category("Layout")
		]
		public override Unit Width {
			get { return base.Width; }
			set { base.Width = value;  }
		}
		
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 20),
		Category("Layout")]
		public override Unit Height {
			get { return base.Height; }
			set { base.Height = value; }
		}

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,  10),
		Category("Behavior") ]
		public override bool Visible {
			get { return base.Visible; }
			set { base.Visible = value; }
		}

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,  20),
		Category("Behavior") ]
		public override bool Enabled {
			get { return base.Enabled; }
			set { base.Enabled = value; }
		}

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed,  30),
		Category("Behavior") ]
		public override bool EnableViewState {
			get { return base.EnableViewState; }
			set {
				base.EnableViewState = value; 
			}
		}


		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10),
		Category("Accessibility")
		]
		public override string AssociatedControlID {
			get { return base.AssociatedControlID; }
			set { base.AssociatedControlID = value; }
		}
		
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed, 100),
		Category("Accessibility")]
		public override short TabIndex {
			get { return base.TabIndex; }
			set { base.TabIndex = value; }
		}

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.RarelyUsed,  120),
		Category("Accessibility") ]
		public override string AccessKey {
			get { return base.AccessKey; }
			set { base.AccessKey = value; }
		}
		
		
		/// <summary>
		/// Gets the value from the String Resource File. It stores it
		/// so it only has to fetch the string once.
		/// </summary>
		public virtual string GetLookedUpText() {
			// The lookup runs only once per instance until Text is set again. An empty result is
			// cached too, since only null triggers a fresh lookup.
			if (fLookedupText == null) {
				// Text is passed as the fallback value, so with no TextLookupID or no stored
				// string the label shows Text.
				fLookedupText = StringLookup.StringIDLookup( TextLookupID, Text, LookupIDGroup);
			}
			return fLookedupText;
		}
		
			
		/// <summary>
		/// OnPreRender -- perform the lookup of the text
		/// </summary>
		protected override void OnPreRender(EventArgs pArgs) {		
			base.OnPreRender(pArgs);
		
			// Skipped when there is no HTTP request, as in the designer, because Globals.Page and
			// ViewState are only used with a live page.
			if (System.Web.HttpContext.Current != null) {
				DESPage objPage = Globals.Page;

				objPage.RequiresProValidators();
				objPage.StyleSheetManager.Include(StyleSheetFiles.Validation);

				// this resets the value so the page designer can continue to modify the property
				string vstr_OldText = (string)ViewState["OldText"];
				// On a postback, Text still holds the prepared output from the last request. It is
				// put back to the original value before preparing again, so lookups and
				// placeholder replacement always start from the designer's value.
				if (vstr_OldText != null) {
					Text = vstr_OldText;
					ViewState.Remove("OldText");
				} else {
					vstr_OldText = Text;
				}

				// Setting Text here also clears fLookedupText, so PrepareText does a fresh lookup
				// every time the page is prepared.
				Text = PrepareText();
				// if it has changed, this stores the old text. It must be kept for multiple postbacks, so
				// I stored it in ViewState
				if (vstr_OldText != Text) ViewState.Add("OldText", vstr_OldText);
				CssClass = StyleSheetManager.PrepCssClassForBrowser(CssClass, this, null);
			}
		}

		/// <summary>
		/// Get the final version of the text to render in the browser.
		/// </summary>
		public virtual string PrepareText() {
			return GetLookedUpText();			
		}


		/// <summary>
		/// Describes the control for the expanded properties editor, using the runtime type name
		/// and the label icon key.
		/// </summary>
		public virtual GarlaNia.DES.ExpandedPropertiesEditorForm.ControlDescription GetExpandedPropertiesDescription() {
			return new ExpandedPropertiesEditorForm.ControlDescription(this.GetType().Name, "Label_Icon");
		}

		/// <summary>
		/// Renders the control when ScriptOnDemand has been set to true.
		/// It uses the same logic as PreRender to prepare the control.
		/// </summary>
		public void RenderOnDemand(HtmlTextWriter pWriter) {
			// Calls OnPreRender directly because a control rendered on demand may miss the normal
			// page PreRender stage. Text preparation therefore happens just before RenderControl.
			EnsureChildControls();
			OnPreRender(EventArgs.Empty);
			this.RenderControl(pWriter);
		}
	}
}
