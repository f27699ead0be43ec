using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Web;

namespace GarlaNia.DES
{
    /// <summary>
    /// Combines the HTML pieces of the time row in a table format.
    /// </summary>
    public class CustomCellFormatter : TimeRowsCellFormatter
    {
        #region Properties
        /// <summary>
        /// This DefaultValue must match the string the constructor assigns, or the designer will
        /// persist the default as a change.
        /// </summary>
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        Category("Formatting"),
        Description("Defines the HTML that appears before the first time row. For example, a <table> tag."),
        Localizable(true),
        DefaultValue("<table style='width:100%;border-collapse:collapse;' border='0'>")]
        public virtual string OpeningHTML
        {
            get
            {
                return fOpeningHTML;
            }
            set
            {
                fOpeningHTML = value.Trim();
            }
        }

        /// <summary>
        /// Null means not yet looked up. Once filled it is kept, and PrepareHTML also copies it
        /// back into fOpeningHTML.
        /// </summary>
        protected string fLookedupOpeningHTML;

        protected string fOpeningHTMLLookupID = "";
        /// <summary>
        /// Alternative to OpeningHTML used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime
        /// </summary>
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        Category("Command"),
        Description("Alternative to OpeningHTML used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
        NotifyParentProperty(true),
        DefaultValue("")
        ]
        public virtual string OpeningHTMLLookupID
        {
            get
            {
                return fOpeningHTMLLookupID;
            }
            set
            {
                fOpeningHTMLLookupID = value;
            }
        }

        /// <summary>
        /// Resolves the opening HTML once through the DateTime lookup group, falling back to
        /// OpeningHTML, and caches the result.
        /// </summary>
        public virtual string GetLookedUpOpeningHTML()
        {
            if (fLookedupOpeningHTML == null)
                fLookedupOpeningHTML = StringLookup.StringIDLookup(OpeningHTMLLookupID, OpeningHTML,
                    StringLookup.StringLookupGroup.DateTime);
            return fLookedupOpeningHTML;
        }
        [
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DefaultValue(""),
        Obsolete("New property name: OpeningHTML. This name still works for SET but not for GET.")
        ]
        public string xOpeningHTML
        {
            get
            {
                return "";
            }
            set
            {
                OpeningHTML = value;
            }
        }

        /// <summary>
        /// Must match the constructor's "&lt;/table&gt;" assignment so the designer treats it as
        /// the default.
        /// </summary>
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        Category("Formatting"),
        Description("Defines the HTML that appears after the last time row. For example, a </table> tag."),
        Localizable(true),
        DefaultValue("</table>")
        ]
        public virtual string ClosingHTML
        {
            get
            {
                return fClosingHTML;
            }
            set
            {
                fClosingHTML = value.Trim();
            }
        }

        protected string fLookedupClosingHTML;

        protected string fClosingHTMLLookupID = "";
        /// <summary>
        /// Alternative to ClosingHTML used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime
        /// </summary>
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        Category("Command"),
        Description("Alternative to ClosingHTML used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
        NotifyParentProperty(true),
        DefaultValue("")
        ]
        public virtual string ClosingHTMLLookupID
        {
            get
            {
                return fClosingHTMLLookupID;
            }
            set
            {
                fClosingHTMLLookupID = value;
            }
        }

        public virtual string GetLookedUpClosingHTML()
        {
            if (fLookedupClosingHTML == null)
                fLookedupClosingHTML = StringLookup.StringIDLookup(ClosingHTMLLookupID, ClosingHTML,
                    StringLookup.StringLookupGroup.DateTime);
            return fLookedupClosingHTML;
        }
        [
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DefaultValue(""),
        Obsolete("New property name: ClosingHTML. This name still works for SET but not for GET.")
        ]
        public string xClosingHTML
        {
            get
            {
                return "";
            }
            set
            {
                ClosingHTML = value;
            }
        }

        /// <summary>
        /// {CSS} is a token replaced per row; it is not literal markup. This default must match the
        /// constructor.
        /// </summary>
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        Category("Formatting"),
        Description("Defines the HTML that appears before each time row. For example, a <tr> tag."),
        Localizable(true),
        DefaultValue("<tr class='{CSS}'>")
        ]
        public virtual string RowOpeningHTML
        {
            get
            {
                return fRowOpeningHTML;
            }
            set
            {
                fRowOpeningHTML = value.Trim();
            }
        }

        protected string fLookedupRowOpeningHTML;

        protected string fRowOpeningHTMLLookupID = "";
        /// <summary>
        /// Alternative to RowOpeningHTML used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime
        /// </summary>
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        Category("Command"),
        Description("Alternative to RowOpeningHTML used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
        NotifyParentProperty(true),
        DefaultValue("")
        ]
        public virtual string RowOpeningHTMLLookupID
        {
            get
            {
                return fRowOpeningHTMLLookupID;
            }
            set
            {
                fRowOpeningHTMLLookupID = value;
            }
        }

        public virtual string GetLookedUpRowOpeningHTML()
        {
            if (fLookedupRowOpeningHTML == null)
                fLookedupRowOpeningHTML = StringLookup.StringIDLookup(RowOpeningHTMLLookupID, RowOpeningHTML,
                    StringLookup.StringLookupGroup.DateTime);
            return fLookedupRowOpeningHTML;
        }

        [
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DefaultValue(""),
        Obsolete("New property name: RowOpeningHTML. This name still works for SET but not for GET.")
        ]
        public string xRowOpeningHTML
        {
            get
            {
                return "";
            }
            set
            {
                RowOpeningHTML = value;
            }
        }

        /// <summary>
        /// Must match the constructor's "&lt;/tr&gt;" assignment so the designer treats it as the
        /// default.
        /// </summary>
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        Category("Formatting"),
        Description("Defines the HTML that appears after each time row. For example, a </tr> tag."),
        Localizable(true),
        DefaultValue("</tr>")
        ]
        public virtual string RowClosingHTML
        {
            get
            {
                return fRowClosingHTML;
            }
            set
            {
                fRowClosingHTML = value.Trim();
            }
        }

        protected string fLookedupRowClosingHTML;

        protected string fRowClosingHTMLLookupID = "";
        /// <summary>
        /// Alternative to RowClosingHTML used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime
        /// </summary>
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        Category("Command"),
        Description("Alternative to RowClosingHTML used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
        NotifyParentProperty(true),
        DefaultValue("")
        ]
        public virtual string RowClosingHTMLLookupID
        {
            get
            {
                return fRowClosingHTMLLookupID;
            }
            set
            {
                fRowClosingHTMLLookupID = value;
            }
        }

        public virtual string GetLookedUpRowClosingHTML()
        {
            if (fLookedupRowClosingHTML == null)
                fLookedupRowClosingHTML = StringLookup.StringIDLookup(RowClosingHTMLLookupID, RowClosingHTML,
                    StringLookup.StringLookupGroup.DateTime);
            return fLookedupRowClosingHTML;
        }

        [
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DefaultValue(""),
        Obsolete("New property name: RowClosingHTML. This name still works for SET but not for GET.")
        ]
        public string xRowClosingHTML
        {
            get
            {
                return "";
            }
            set
            {
                RowClosingHTML = value;
            }
        }

        /// <summary>
        /// {TIME} and {TIMEDESC} stay as tokens in the string; this class sends it to the script as
        /// "RCnt" and returns it per row without replacing them.
        /// </summary>
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        Category("Formatting"),
        Description("Defines the HTML that appears inside time row. It should contain the time row tokens and HTML around them to provide formatting. The tokens will be replaced automatically."),
        Localizable(true),
        DefaultValue("<td style='text-align:right;width:50px;'>{TIME}</td><td>{TIMEDESC}</td>")
        ]
        public virtual string RowContentHTML
        {
            get
            {
                return fRowContentHTML;
            }
            set
            {
                fRowContentHTML = value.Trim();
            }
        }

        /// <summary>
        /// This is the only one of the five HTML pieces initialized at the field; the other four
        /// are set in the constructor.
        /// </summary>
        protected string fRowContentHTML = "<td style='text-align:right;width:50px;'>{TIME}</td><td>{TIMEDESC}</td>";

        protected string fLookedupRowContentHTML;

        protected string fRowContentHTMLLookupID = "";
        /// <summary>
        /// Alternative to RowContentHTML used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime
        /// </summary>
        [Editor(typeof(StringTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        Category("Command"),
        Description("Alternative to RowContentHTML used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
        NotifyParentProperty(true),
        DefaultValue("")
        ]
        public virtual string RowContentHTMLLookupID
        {
            get
            {
                return fRowContentHTMLLookupID;
            }
            set
            {
                fRowContentHTMLLookupID = value;
            }
        }

        public virtual string GetLookedUpRowContentHTML()
        {
            if (fLookedupRowContentHTML == null)
                fLookedupRowContentHTML = StringLookup.StringIDLookup(RowContentHTMLLookupID, RowContentHTML,
                    StringLookup.StringLookupGroup.DateTime);
            return fLookedupRowContentHTML;
        }

        [
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DefaultValue(""),
        Obsolete("New property name: RowContentHTML. This name still works for SET but not for GET.")
        ]
        public string xRowContentHTML
        {
            get
            {
                return "";
            }
            set
            {
                RowContentHTML = value;
            }
        }

        /// <summary>
        /// Makes PrepareHTML run only once. After that, the four HTML fields hold looked-up values
        /// and later lookup-ID changes have no effect.
        /// </summary>
        private bool fIsCCFPreparedB;

        #endregion
        #region Constructors and Destructors
        /// <summary>
        /// Creates a blank instance
        /// </summary>
        /// <param name="pOwner">The owner</param>
        public CustomCellFormatter(BaseSpecialDatesFormatter pOwner) : base(pOwner)
        {
            // These four defaults must match the DefaultValue attributes on their properties.
            fOpeningHTML = "<table style='width:100%;border-collapse:collapse;' border='0'>";
            fClosingHTML = "</table>";
            fRowOpeningHTML = "<tr class='{CSS}'>";
            fRowClosingHTML = "</tr>";

        }


        #endregion
        #region Protected Methods
        /// <summary>
        /// Returns the JS function that formats each time row
        /// </summary>
        /// <returns></returns>

        protected internal override string GetHTMLTimeRowFunctionName()
        {
            // The name of the client-side function that formats each time row. It must match a
            // function in the shipped script.
            return "DES_DCFTimeRCstm";
        }

        protected internal override void DefineScriptObjectProperties(BaseSpecialDatesFormatter pSpecialDatesFormatter,
            SpecialDates pSpecialDates, ScriptBuilder pScript)
        {
            // This must run before the base call so the base serializes the looked-up opening,
            // closing and row HTML instead of the raw property values.
            PrepareHTML(pSpecialDatesFormatter, pSpecialDates);

            base.DefineScriptObjectProperties(pSpecialDatesFormatter, pSpecialDates, pScript);

            // Row content is not copied into a field by PrepareHTML. It is sent from its own
            // looked-up getter instead.
            pScript.RegisterValue("RCnt", this.GetLookedUpRowContentHTML());
        }
        /// <summary>
        /// Shared routine that will deconstruct the time row into multiple HTML pieces that later get combined together again.
        /// By putting that code here, we ensure we always use the same approach when handling time rows.
        /// </summary>
        /// <param name="pSpecialDatesFormatter"></param>
        /// <param name="pSpecialDates"></param>
        protected virtual void PrepareHTML(BaseSpecialDatesFormatter pSpecialDatesFormatter, SpecialDates pSpecialDates)
        {
            // Without this guard a second call would look up again and overwrite fields that
            // already hold resolved text.
            if (!this.fIsCCFPreparedB)
            {
                // Always use looked up versions
                this.fOpeningHTML = GetLookedUpOpeningHTML();
                // Overwrites the backing field, so after this the ClosingHTML getter returns the
                // looked-up value and not what was originally set.
                this.fClosingHTML = GetLookedUpClosingHTML();
                this.fRowOpeningHTML = GetLookedUpRowOpeningHTML();
                this.fRowClosingHTML = GetLookedUpRowClosingHTML();
                // Set only after all four fields are assigned, so the guard is not marked done
                // partway through.
                this.fIsCCFPreparedB = true;
            }
        }

        /// <summary>
        /// Returns the HTML that shows the time row.
        /// </summary>
        /// <param name="pDate">The date that will be used to construct the HTML.</param>
        /// <param name="pTimeRow">The time row that is being processed.</param>
        /// <param name="pSpecialDatesFormatter">The formatter calling this method.</param>
        /// <param name="pSpecialDates">The SpecialDates object to draw.</param>
        /// <param name="pDateRow">The Date Row within the SpecialDates object to draw.</param>
        /// <returns>The HTML that returns the time row formatted for this TRColumn.</returns>
        protected internal override string GetHTMLTimeRow(BaseSpecialDatesFormatter pSpecialDatesFormatter,
            SpecialDates pSpecialDates, BaseSpecialDate pDateRow, DateTime pDate, TimeRow pTimeRow)
        {
            // Returns the same string for every row; the date and time-row arguments are unused,
            // and token replacement happens elsewhere.
            return GetLookedUpRowContentHTML();
        }

        #endregion

        /// <summary>
        /// Text shown by the type converter to describe this formatter choice.
        /// </summary>
        internal override string GetTypeConverterText()
        {
            return "You define the HTML to format time rows";
        }

    }
}
