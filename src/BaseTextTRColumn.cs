using System;
using System.ComponentModel; // DisplayName, DefaultPropertyAttribute
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text; // StringBuilder
using System.Text.RegularExpressions;
using System.Web;

namespace GarlaNia.DES {
	/// <summary>
	/// Base class for the columns that output simple text.
	/// </summary>
	public abstract class BaseTextTRColumn : BaseTRColumn {
		#region Variables

		/// <summary>
		/// Null means not yet looked up. Once filled, GetLookedUpText returns this value and does
		/// not reread Text or TextLookupID.
		/// </summary>
		protected string fLookedupText;

    protected string fText="";
    protected string fTextLookupID="";

		#endregion

		#region Constructors

    /// <summary>
    /// Default Constructor.
    /// </summary>
    public BaseTextTRColumn() {
    }
    /// <summary>
    /// Goes through the Text setter, so the text is trimmed and a null value throws.
    /// </summary>
    public BaseTextTRColumn(string pText) {
      Text = pText;
    }
    public BaseTextTRColumn(string pText, 
      Unit pWidth, int pColSpan, 
      string pCssClass, 
      HorizontalAlign pHorizontalAlign, VerticalAlign pVerticalAlign) : this(pText) {
        Width = pWidth;
        ColSpan = pColSpan;
        CssClass = pCssClass;
        HorizontalAlign = pHorizontalAlign;
        VerticalAlign = pVerticalAlign;
    }

		#endregion

		#region Properties

    /// <summary>
    /// The text to use in the column.
    /// </summary>
		[Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
		Localizable(true), 
    DefaultValue(""), 
    Category("Appearance"),
		Description("The text that appears in the column.")]
    public virtual string Text {
			get {return fText;} 
			set {fText = value.Trim();}
		}

    /// <summary>
    /// Obsolete. See Text.
    /// </summary>
    [Obsolete("New property name: Text. This name still works for SET but not for GET."),
    DefaultValue(""), 
    Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public string xText { get {return "";} set {Text = value;}}
    /// <summary>
    /// When defined, this is used to lookup the Text property.
    /// </summary>
		[Category("Command"), 
		DefaultValue(""),
		Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
		Description("Alternative to Text used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"), 
		NotifyParentProperty(true)]
		public virtual string TextLookupID {
			get {return fTextLookupID;} 
			// Stored as given, without the trimming that Text applies.
			set {fTextLookupID = value;}
		}
		#endregion

		#region Methods

    /// <summary>
    /// Gets the value from Text or TextLookupID. 
    /// </summary>
    public virtual string GetLookedUpText() {
			// The lookup runs only on the first call; after that the cached string is returned.
			if (fLookedupText == null) {
				fLookedupText = StringLookup.StringIDLookup(TextLookupID, Text,
					StringLookup.StringLookupGroup.DateTime);
			}

			return fLookedupText;
		}

		#endregion
	} // BaseTextTRColumn
}
