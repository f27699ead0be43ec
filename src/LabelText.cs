using System;
using System.Globalization;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Drawing.Design;

using GarlaNia.DES;

namespace GarlaNia.DES {
	#region LabelText
	/// <summary>
	/// Represents the text for a label, which can be pulled from a specified Label
	/// control or from a string.
	/// </summary>
	[CategoryOrder("Behavior")]
	public class LabelText {
		#region Fields & Constructor
		/// <summary>
		/// fLookedupText stays null until the first GetLookedUpText call and then holds that
		/// result.
		/// </summary>
		protected ControlConnection fLabelControlConnection;
		protected string fLookedupText;
		protected CaseConversion fCase;
		protected bool fTrimTrailingSymbol;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pOwner">Control that owns this object. In most cases, it is the 
		/// validator or action component.</param>
		public LabelText(Control pOwner) {
			// fOwner is set directly, not through Owner, so no connection is created here.
			// LabelControlConnection creates it later with the owner held at that time.
			fOwner= pOwner;
		} // constructor		
		
		#endregion
		
		#region Properties
		protected string fText="";

		/// <summary>
		/// ID to a LabelControl.
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 10)]
		[NotifyParentProperty(true)]
		[Category("Behavior")]
		[DefaultValue("")]
		[Description("An ID to another control that represents the label of the field. It must be in the same or a parent naming container.")]
		[Editor(typeof(LabelControlTypeEditor), typeof(UITypeEditor))]
		public virtual string LabelControlID {
			get{ return LabelControlConnection.ControlID;}
			set{ LabelControlConnection.ControlID= value;}
		} // LabelControlID

		/// <summary>
		/// Reference to the LabelControl
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] 
		[Browsable(false)]
		public virtual Control LabelControl {
			get{ 
				return LabelControlConnection.ControlInstance;
			} // get
			set{
				LabelControlConnection.ControlInstance= value;
			} // set
		} // LabelControl

		/// <summary>
		/// The connection is created on first access, whether through LabelControlID, LabelControl,
		/// Owner or Apply.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] 
		[Browsable(false)]
		public ControlConnection LabelControlConnection {
			get {
				if (fLabelControlConnection==null) {
					if (Owner!=null) {
						// The property name is the owner ID plus ".LabelControlID". For example,
						// owner ID "Val1" gives "Val1.LabelControlID". Without an owner, the
						// property name is "".
						fLabelControlConnection= new LabelTextControlConnection(Owner, true, Owner.ID+".LabelControlID", null);
					} else {
						fLabelControlConnection= new LabelTextControlConnection(null, true, "", null);
					} //if
				} //if
				return fLabelControlConnection;
			} // get
		} // LabelControlConnection
		
		
		/// <summary>
		/// If defined, this overrides LabelControlID to produce the text.  It is NOT HTML encoded.
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 20)]
		[NotifyParentProperty(true)]
		[Category("Behavior")]
		[Localizable(true)]
		[DefaultValue("")]
		[Description("An alternative to LabelControlID. When used it overrides LabelControlID as the text for the label.")]
		[Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
		public virtual string Text {
			get {return fText;} // get
			// Stored trimmed, so " Name " becomes "Name". A null value throws
			// NullReferenceException.
			set {fText = value.Trim(); } // set
		} // Text

		protected string fTextLookupID="";

		[OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 25)]
		[NotifyParentProperty(true)]
		[Category("Behavior")]
		[DefaultValue("")]
		[Description("Alternative to Text used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: Labels")]
		public virtual string TextLookupID {
			get {return fTextLookupID;} // get
			// Stored trimmed, like Text. A null value throws NullReferenceException.
			set {fTextLookupID = value.Trim(); } // set
		} // TextLookupID

		#endregion
		
		#region Property Behaviors
		/// <summary>
		/// Defines how this class alters the case of the text from [Text, LabelControl 
		/// or LabelControlID].
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 100)]
		[NotifyParentProperty(true)]
		[Category("Behavior")]
		[DefaultValue(CaseConversion.None)]
		[Description("Determines if and how the text has case converted. It applies to the text result of LabelControlID, LabelControl and Text.")]
		public virtual CaseConversion Case {
			get {
				return fCase;
			}  // get
			set {
				fCase= value;
			}  // set
		}  // Case
		
		/// <summary>
		/// Gets or sets if trailing non-alphanumeric characters are trimmed from the text.
		/// Typical characters are space and colon.
		/// </summary>
		[OrderedPropertyTabRules(OrderedPropertyTabImportance.Recommended, 110)]
		[NotifyParentProperty(true)]
		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Removes any non-alphanumeric characters appearing at the end of the text, such as spaces and colon. It applies to the text result of LabelControlID, LabelControl and Text.")]
		public virtual bool TrimTrailingSymbol {
			get {
				return fTrimTrailingSymbol;
			}  // get
			set {
				fTrimTrailingSymbol= value;
			}  // set
		}  // TrimTrailingSymbol
		#endregion
		#region Property Internal
		protected Control fOwner;
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] 
		public virtual Control Owner {
			get {return fOwner;}
			// fOwner is assigned first so that, if the connection does not exist yet, the getter
			// creates it with the new owner before Owner is set on it.
			set {
				fOwner= value;
				LabelControlConnection.Owner= value;
			}
		} // Owner
		
		
		#endregion
		#region Methods
		/// <summary>
		/// Order of sources: looked-up text from TextLookupID or Text, then the label control. Any
		/// other control type in the final branch is cast to Label and throws InvalidCastException
		/// if it is not one.
		/// </summary>
		public virtual string GetText() {
			string lReturn= GetLookedUpText();
			if (lReturn.Length==0) {
				if (LabelControl!=null) {
					if (LabelControl is LocalizableLabel) 
						lReturn= ((LocalizableLabel) LabelControl).GetLookedUpText();
					else if (LabelControl is HtmlGenericControl) 
						lReturn= ((HtmlGenericControl) LabelControl).InnerHtml;
					else
						lReturn= ((Label) LabelControl).Text;
				} // if
			} // if
			if (lReturn.Length>0) {
				// The page culture drives the culture-aware case conversions below.
				CultureInfo lCultureInfo = DESPage.Current.CultureInfo;

				if (TrimTrailingSymbol) {
					// find the last alphanumeric
					for (int i=lReturn.Length-1; i>=0; i--) {
						if (char.IsLetterOrDigit(lReturn[i])) {
							if (i>=lReturn.Length-1)
								break;  // No need to clip it
							lReturn= lReturn.Substring(0, i+1);
							break;
						} // if
					} // for
				} // if

				switch (Case) {
					case CaseConversion.Uppercase:
						lReturn= lCultureInfo.TextInfo.ToUpper(lReturn);
						break;
					case CaseConversion.Lowercase:
						lReturn= lCultureInfo.TextInfo.ToLower(lReturn);
						break;
					case CaseConversion.SentenceCase:
						// The outer length check guarantees at least one character. For length 1,
						// Substring gives "". Example: "first NAME" becomes "First name". The
						// first character uses char.ToUpper, not the page culture.
						lReturn= char.ToUpper(lReturn[0])+lCultureInfo.TextInfo.ToLower(lReturn.Substring(1, lReturn.Length-1));
						break;
					case CaseConversion.TitleCase:
						// TextInfo.ToTitleCase leaves words that are all uppercase unchanged, so
						// "ZIP code" becomes "ZIP Code".
						lReturn= lCultureInfo.TextInfo.ToTitleCase(lReturn);
						break;
				}  // switch
			} // if
			return lReturn;
		}  // GetText
		
		/// <summary>
		/// Looks up and returns the TextLookupID using StringLookup
		/// </summary>
		/// <returns></returns>
		protected virtual string GetLookedUpText()
		{
			// Cached after the first call. Later changes to Text or TextLookupID do not change
			// what this method returns for the same instance.
			if (fLookedupText == null)
				fLookedupText = StringLookup.StringIDLookup(TextLookupID, Text, StringLookup.StringLookupGroup.Labels);
			return fLookedupText;
		} // GetLookedUpText
		
		/// <summary>
		/// Copys the values from another LabelText object
		/// </summary>
		/// <param name="pLabelText"></param>
		public virtual void Apply(LabelText pLabelText) {
			// Text and TextLookupID go through their setters, so the copied values are trimmed
			// again.
			Case= pLabelText.Case;
			LabelControlConnection.CopyFrom(pLabelText.LabelControlConnection);
			Text= pLabelText.Text;
			TextLookupID= pLabelText.TextLookupID;
			TrimTrailingSymbol= pLabelText.TrimTrailingSymbol;
		} // Apply
		#endregion
	}
	#endregion

	/// <summary>
	/// This class limits the control types to Label controls and HTML label tags.
	/// </summary>
	public class LabelTextControlConnection: ControlConnection {
		#region Constructors
		public LabelTextControlConnection(Control pOwner, bool pAllowNoControl, string pPropertyName, INamingObject pParentNamingObject) : 
			base(pOwner, pAllowNoControl, pPropertyName, pParentNamingObject) {}	
		#endregion
		public override bool IsValidControl(Control pControl) {
			if (pControl is System.Web.UI.WebControls.Label)
				return true;
			// An HTML control qualifies only when its tag name equals "Label" ignoring case, which
			// means a label tag.
			if (pControl is HtmlGenericControl && string.Compare(((HtmlGenericControl) pControl).TagName, HtmlTextWriterTag.Label.ToString(), StringComparison.InvariantCultureIgnoreCase)==0)
					return true;
			return false;
		} // IsValidControl
	} // class LabelTextControlConnection
}
