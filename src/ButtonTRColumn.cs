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
  /// Base class for the columns that show a button.
  /// </summary>
  public abstract class BaseButtonTRColumn : BaseTextTRColumn {
    protected string fCommandName = "";
    protected string fCommandArgument = "";
    protected string fHTMLBefore="";
    protected string fHTMLBeforeLookupID="";
    protected string fHTMLAfter="";
    protected string fHTMLAfterLookupID="";

    /// <summary>
    /// Null until first requested; each is cached by its GetLookedUp method the same way as the
    /// looked-up text.
    /// </summary>
    protected string fLookedupHTMLBefore;
    protected string fLookedupHTMLAfter;

    #region Constructors

    /// <summary>
    /// Default constructor.
    /// </summary>
    public BaseButtonTRColumn() {
      // Only the default constructor sets "Button". The other constructors take the caller's text.
      fText = "Button"; // override the default of "" which will hide the button.
    }
    public BaseButtonTRColumn(string pText) : base(pText) {
    }
    public BaseButtonTRColumn(string pText, 
      string pCommandName, string pCommandArgument) : base(pText) {
        // Assigned through the setters, so both values are trimmed and null throws.
        CommandName = pCommandName;
        CommandArgument = pCommandArgument;
    }
    public BaseButtonTRColumn(string pText, 
      string pCommandName, string pCommandArgument,
      string pHTMLBefore, string pHTMLAfter, 
      Unit pWidth, int pColSpan, 
      string pCssClass, 
      HorizontalAlign pHorizontalAlign, VerticalAlign pVerticalAlign) : base(pText, pWidth, pColSpan, pCssClass, pHorizontalAlign, pVerticalAlign) {
        HTMLBefore = pHTMLBefore;
        HTMLAfter = pHTMLAfter;
        CommandName = pCommandName;
        CommandArgument = pCommandArgument;
    }

    #endregion

    #region Properties

    /// <summary>
    /// The text for the button.
    /// </summary>
    [DefaultValue("Button"), 
    Category("Appearance"),
    Description("The label of the button.")]
    public override string Text {
      get {
        return base.Text;
      }
      set {
        base.Text = value;
      }
    }

    /// <summary>
    /// The name of the command passed to the TableCellFormatter.OnCommand event when this button is pressed.
    /// </summary>
    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
    DefaultValue(""), 
    Category("Appearance"),
    Description("When defined, the TableCellFormatter.OnCommand event is passed this as a command. Commands can be anything you need. They can contain time row tokens.")]
    public virtual string CommandName { 
			get {return fCommandName;} 
			set {fCommandName = value.Trim();}
		}
    /// <summary>
    /// Obsolete. See CommandName.
    /// </summary> 
    [Obsolete("New property name: CommandName. This name still works for SET but not for GET."),
      DefaultValue(""), 
			Browsable(false), 
			EditorBrowsable(EditorBrowsableState.Never)]
    public string xCommandName { get {return "";} set {CommandName = value;}}

    /// <summary>
    /// The command argument passed to the TableCellFormatter.OnCommand event when this button is pressed.
    /// </summary>
    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), 
    DefaultValue(""), 
    Category("Appearance"),
    Description("When defined, the TableCellFormatter.OnCommand event is passed this as a command argument. Commands arguments can be anything you need. They can contain time row tokens.")]
    public virtual string CommandArgument { 
			get {return fCommandArgument;} 
			set {fCommandArgument = value.Trim();}
		}
    /// <summary>
    /// Obsolete. See CommandArgument.
    /// </summary> 
    [Obsolete("New property name: CommandArgument. This name still works for SET but not for GET."),
    Browsable(false), 
    EditorBrowsable(EditorBrowsableState.Never), 
    DefaultValue("")]
    public string xCommandArgument { get {return "";} set {CommandArgument = value;}}

    /// <summary>
    /// Any arbitrary HTML that goes just in front of the button.
    /// </summary>
    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    Localizable(true),
    DefaultValue(""), 
    Category("Appearance"),
    Description("Optional HTML that appears before the button. It supports time row tokens.")]
    public virtual string HTMLBefore { 
			get {return fHTMLBefore;} 
			set {fHTMLBefore = value.Trim();}
		}
    /// <summary>
    /// Obsolete. See HTMLBefore.
    /// </summary>
    [Obsolete("New property name: HTMLBefore. This name still works for SET but not for GET."), 
    Browsable(false), 
    EditorBrowsable(EditorBrowsableState.Never),
    DefaultValue("")]
    public string xHTMLBefore { get {return "";} set {HTMLBefore = value;}}

    /// <summary>
    /// When defined, this is used to lookup the HTMLBefore property.
    /// </summary>
		[Category("Command"), 
		DefaultValue(""),
		Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
		Description("Alternative to HTMLBefore used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"), 
		NotifyParentProperty(true)]
    public virtual string HTMLBeforeLookupID {
			get {return fHTMLBeforeLookupID;} 
			set {fHTMLBeforeLookupID = value;}
		}
		
    /// <summary>
    /// Gets the value from HTMLBefore or HTMLBeforeLookupID. 
    /// </summary>
    public virtual string GetLookedUpHTMLBefore() {
			if (fLookedupHTMLBefore == null) {
				fLookedupHTMLBefore = StringLookup.StringIDLookup(HTMLBeforeLookupID, HTMLBefore,
					StringLookup.StringLookupGroup.DateTime);
			}

			return fLookedupHTMLBefore;
		}


    /// <summary>
    /// Any arbitrary HTML that goes just behind the button.
    /// </summary>
    [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
    Localizable(true),
    DefaultValue(""), 
    Category("Appearance"),
    Description("Optional HTML that appears after the button. It supports time row tokens.")]
    public virtual string HTMLAfter { 
			get {return fHTMLAfter;} 
			set {fHTMLAfter = value.Trim();}
		}
    /// <summary>
    /// Obsolete. See HTMLAfter.
    /// </summary>
    [Obsolete("New property name: HTMLAfter. This name still works for SET but not for GET."), 
    Browsable(false), 
    EditorBrowsable(EditorBrowsableState.Never),
    DefaultValue("")]
    public string xHTMLAfter { get {return "";} set {HTMLAfter = value;}}

    /// <summary>
    /// When defined, this is used to lookup the HTMLAfter property.
    /// </summary>
		[Category("Command"), 
		DefaultValue(""),
		Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
		Description("Alternative to HTMLAfter used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"), 
		NotifyParentProperty(true)]
		public virtual string HTMLAfterLookupID {
			get {return fHTMLAfterLookupID;} 
			set {fHTMLAfterLookupID = value;}
		}
		
    /// <summary>
    /// Gets the value from HTMLAfter or HTMLAfterLookupID. 
    /// </summary>
    public virtual string GetLookedUpHTMLAfter() {
			if (fLookedupHTMLAfter == null) {
				fLookedupHTMLAfter = StringLookup.StringIDLookup(HTMLAfterLookupID, HTMLAfter,
					StringLookup.StringLookupGroup.DateTime);
			}

			return fLookedupHTMLAfter;
		}
    #endregion

    #region Methods

    /// <summary>
    /// Inserts the HTMLBefore, button and HTMLAfter.
    /// </summary>
    protected override void GetCellInnerHTML(
      SpecialDates pSpecialDates, 
      BaseSpecialDatesFormatter pSpecialDatesFormatter,
      StringBuilder pHTML) {
      
      // Both surrounding fragments are appended as raw HTML, with no encoding.
      pHTML.Append(GetLookedUpHTMLBefore());

      GetButtonTag(pSpecialDates, pSpecialDatesFormatter, pHTML);

      pHTML.Append(GetLookedUpHTMLAfter());
    }
    protected abstract void GetButtonTag(
      SpecialDates pSpecialDates, 
      BaseSpecialDatesFormatter pSpecialDatesFormatter,
      StringBuilder pHTML);
    /// <summary>
    /// The click script must be on the button only. A cell onclick would also fire on bubbling and
    /// could post back twice.
    /// </summary>
    protected override bool CellUsesOnClick() {
      return false;
    }
    #endregion
  } // BaseButtonTRColumn

	/// <summary>
	/// Defines a button that looks like a button.
	/// </summary>
	public class ButtonTRColumn : BaseButtonTRColumn {

		#region Constructors

    /// <summary>
    /// Default constructor.
    /// </summary>
    public ButtonTRColumn() {
    }
    public ButtonTRColumn(string pText) : base(pText) {
    }
    public ButtonTRColumn(string pText, 
      string pCommandName, string pCommandArgument) : base(pText, pCommandName, pCommandArgument) {
    }
    public ButtonTRColumn(string pText, 
      string pCommandName, string pCommandArgument,
      string pHTMLBefore, string pHTMLAfter, 
      Unit pWidth, int pColSpan, 
      string pCssClass, 
      HorizontalAlign pHorizontalAlign, VerticalAlign pVerticalAlign) : base(pText, pCommandName, pCommandArgument, pHTMLBefore,pHTMLAfter, pWidth, pColSpan, pCssClass, pHorizontalAlign, pVerticalAlign) {
    }

		#endregion

		#region Methods 

    /// <summary>
    /// Renders the button code.
    /// </summary>
    protected override void GetButtonTag(
      SpecialDates pSpecialDates, 
      BaseSpecialDatesFormatter pSpecialDatesFormatter,
      StringBuilder pHTML) {
      // A submit input: the script's trailing return false stops the form submit, so the postback
      // reference alone sends the command.
      pHTML.Append("<input type='submit'");
      pHTML.Append(GetOnClickScript(pSpecialDatesFormatter, true, CommandName, CommandArgument));
      pHTML.Append(" value='");
      // Encoded because the label sits inside a single-quoted value attribute.
      pHTML.Append(HttpUtility.HtmlEncode(GetLookedUpText()));
      pHTML.Append("'");
      pHTML.Append("/>");
    }
    /// <summary>
    /// Used by the designer to describe the column.
    /// </summary>
    public override string Name { 
      // Uses the raw Text, so a label supplied only through TextLookupID is reported as needing a
      // label.
      get {if (fText.Length > 0) {
          return "Button: " + fText;
        } else {
          return "Button: [needs a label]";
        }
      }
    }
		#endregion
	} // ButtonTRColumn

}
