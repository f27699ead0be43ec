namespace GarlaNia.DES {
	using System.Web;
	using System.Web.UI;
	using System.ComponentModel;
	using System.Web.UI.WebControls;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Web.UI.Design;
	using System.Resources;

	[
	ToolboxData("<{0}:LocalizableLabel runat=\"server\" ></{0}:LocalizableLabel>"),
	System.Drawing.ToolboxBitmap (typeof(System.Web.UI.WebControls.Label)),
	Designer ( typeof(LocalizableLabelDesigner)) 
	]
	public class LocalizableLabel : BaseLabel {

		#region Constructors etc.

		public LocalizableLabel () : base() {}
		/// <summary>
		/// Constructor that sets the Text property
		/// </summary>
		public LocalizableLabel(string pText): base() {
			Text = pText;
		}
		
		/// <summary>
		/// Constructor that sets the Text and TextLookupID
		/// </summary>
		public LocalizableLabel(string pText, string pTextLookupID): base() {
			Text = pText;
			TextLookupID = pTextLookupID;
		}
		#endregion

		#region Properties

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Required,  10)]
		public override string Text {
			get { return base.Text; }
			set {
				base.Text = value;
			}
		}
		
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended,  15)]
		public override string TextLookupID {
			get { return base.TextLookupID; }
			set {
				base.TextLookupID = value;
			}
		}

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended,  10)]
		public override string CssClass {
			get { return base.CssClass; }
			set { base.CssClass = value; }
		}

		/// <summary>
		/// Associates with a control. This is achieved via the label tag. This property's value is
		/// passed to get control by ID. If it doesn't
		/// find it, it tries the alternates: prefix + id, suffix + id, and all 3 with 
		/// the parent's naming container.
		/// </summary>
		[
		Description("An ID to another control associated with this label. It must be in the same or a parent naming container."),
		Editor(typeof(GarlaNia.DES.ControlConnectionTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
		DefaultValue(""),
		]
		public override string AssociatedControlID {
			// AssociatedControlID is stored in the ControlConnection instead of the base Label, so
			// base.AssociatedControlID stays empty. This keeps Label from doing its own lookup of
			// the control by ID.
			get { return AssociatedControlConnection.ControlID; }
			set {
				AssociatedControlConnection.ControlID = value;
			}
		}
		
		/// <summary>
		/// Returns the control associated with this name
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public virtual System.Web.UI.Control AssociatedControl {
			set { AssociatedControlConnection.ControlInstance = value; }
			get { return AssociatedControlConnection.ControlInstance; }
		}

		/// <summary>
		/// Connection for this control's associated Control. You can change the parent 
		/// of the connection to provide the parent's naming container.
		/// You can change the AltPrefix and AltSuffix properties to provide the ability
		/// to change ControlID to another ID.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public ControlConnection AssociatedControlConnection {
			get {
				if (fAssociatedControlConnection == null) {
					// Created lazily and tied to the ID current at first access; the ID +
					// ".AssociatedControlID" string is fixed at that point.
					fAssociatedControlConnection = new ControlConnection( this, true, ID + ".AssociatedControlID", null);
				}

				return fAssociatedControlConnection;
			}
		}

		protected ControlConnection fAssociatedControlConnection=null;

		protected override void AddAttributesToRender(HtmlTextWriter writer) {
			// Adds the for attribute only when a control is resolved at run time. The ID is then
			// cleared and the label tag chosen, so the base class renders a label element and does
			// not resolve the ID a second time.
			if (HttpContext.Current != null && AssociatedControl != null) {
				writer.AddAttribute( HtmlTextWriterAttribute.For, AssociatedControl.ClientID );
				AssociatedControlID = "";
				fUseLabelTagKey = true;
			}
			base.AddAttributesToRender (writer);
		}
		
		/// <summary>
		/// Renders a span by default and a label element only after AddAttributesToRender found an
		/// associated control. The flag is never reset on this instance.
		/// </summary>
		protected override HtmlTextWriterTag TagKey {
			get {
				if (fUseLabelTagKey) return HtmlTextWriterTag.Label;
				return base.TagKey;
			}
		}

		private bool fUseLabelTagKey = false;

		#endregion
	}

}
