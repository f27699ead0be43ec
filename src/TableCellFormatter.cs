namespace GarlaNia.DES
{
  using System;
  using System.ComponentModel;
  using System.Drawing.Design;
  using System.Text;
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.Security;
  using System.Xml.Serialization;

  /// <summary>
  /// Formats a TimeRow into the HTML provided by the TRColumn objects defined 
  /// via Columns.
  /// </summary>
  public class TableCellFormatter : TimeRowsCellFormatter
  {

    #region properties

    #region ColumnsPerRow
    public TableCellFormatter (BaseSpecialDatesFormatter pOwner) : base (pOwner)
    {
    }

    protected int fColumnsPerRow = 0;
    /// <summary>
    /// When 0, all columns are placed into one table row. When above 0, the columns
    /// wrap into another table row once this many columns have been used.
    /// </summary>
    [Category ("Formatting"),
    DefaultValue (0),
    Description ("The number of columns per row. If 0, the number is defined by Columns.Count. If you define more TRColumn objects in Columns, they will wrap into additional rows.")]
    public virtual int ColumnsPerRow
    {
      get
      {
        return fColumnsPerRow;
      }
      set
      {
        if (value < 0)
          throw new ArgumentException("ColumnsPerRow must be 0 or higher.");
        fColumnsPerRow = value;

      }
    }


    /// <summary>Use ColumnsPerRow. This property still works for set but not with ASP.NET Declarative Syntax.</summary>
    [Obsolete ("New property name: ColumnsPerRow. This name still works for SET but not for GET.")]
    [EditorBrowsable (EditorBrowsableState.Never),
     Browsable (false),
    DefaultValue (0)]
    public int xColumnsPerRow
    {
      get
      {
        return 0;
      }
      set
      {
        this.ColumnsPerRow = value;
      }
    }


    #endregion ColumnsPerRow    

    #region Columns
    protected TRColumnCollection fColumns;

    /// <summary>Use Columns. This property still works except in ASP.NET Declarative Syntax.</summary>
    [Browsable (false),
     DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden),
     EditorBrowsable (EditorBrowsableState.Never),
     Obsolete ("New property name  Columns property. This name still works except in ASP.NET Declarative Syntax.")]
    public TRColumnCollection xColumns
    {
      get
      {
        return Columns;
      }
    }


    /// <summary>
    /// A list of the TRColumn objects that format the table cells.
    /// </summary>
    [Category ("Formatting"),
    PersistenceMode (PersistenceMode.InnerProperty),
    NotifyParentProperty (true),
    DesignerSerializationVisibility (DesignerSerializationVisibility.Content),
    Description ("A list of the TRColumn objects that format the table cells. If you add more columns that ColumnsPerRow specifies, the columns will wrap to another row.")]
    public virtual TRColumnCollection Columns
    {
      get
      {
        if (fColumns == null)
        {
          fColumns = new TRColumnCollection(this.Owner);
        }
        return fColumns;
      }
    }

    #endregion Columns

    #endregion properties

    private  bool fIsPreparedB = false;   

    protected string fRowContentHTML = "";
    
    protected internal override string GetHTMLTimeRowFunctionName ()
    {
      return "DES_DCFTimeRTbl";
    }


    protected internal override void DefineScriptObjectProperties (
      BaseSpecialDatesFormatter pSpecialDatesFormatter,         
      SpecialDates pSpecialDates,
      ScriptBuilder pScript)
    {

      // prepare before calling base, which registers the opening and closing HTML.

      this.PrepareHTML (pSpecialDatesFormatter, pSpecialDates);
      base.DefineScriptObjectProperties (pSpecialDatesFormatter, pSpecialDates, pScript);
      pScript.RegisterValue ("RCnt", this.fRowContentHTML);
    }
  

    protected virtual void PrepareHTML (BaseSpecialDatesFormatter pSpecialDatesFormatter, SpecialDates pSpecialDates)
    {
      // The HTML is built once per instance. Columns or ColumnsPerRow changed after the first
      // preparation are ignored.
      if (!fIsPreparedB)
      {
        
        // An empty column list is a configuration error, and the message names the control and
        // property path.
        if (this.Columns.Count == 0)
          throw new Exception ("The "+ pSpecialDatesFormatter.Owner.ID+"."+pSpecialDatesFormatter.GetPropertyName()+".TableFormatter.Columns property is empty. It must contain at least one column.");

        fOpeningHTML = "<table style='width:100%;border-collapse:collapse;' border='0'>";
        fClosingHTML = "</table>";
        fRowOpeningHTML = "<tr class='{CSS}'>";
        StringBuilder lHTML = new StringBuilder ();


        
        int lTableCount = 0;
        foreach (BaseTRColumn pColumn in Columns)
        {
          // Wrapping counts ColSpan, not columns. With ColumnsPerRow = 3, spans 2, 1, 1 put the
          // first two columns in one row and the third in the next. A span that overshoots still
          // only triggers the break before the following column.
          if (fColumnsPerRow > 0 && lTableCount >= fColumnsPerRow)
          {
            // Each extra <tr> also carries {CSS}, so every physical row of one time row gets the
            // same class.
            lHTML.Append ("</tr><tr class='{CSS}'>");
            lTableCount = 0;
          }
          pColumn.GetCellHTML (pSpecialDates, pSpecialDatesFormatter, lHTML);
          lTableCount += pColumn.ColSpan;
        }

        fRowContentHTML = lHTML.ToString ();
        fRowClosingHTML = "</tr>";

        fIsPreparedB = true;
      }
    }

    /// <summary>
    /// It calls PrepareHTML to make certain the HTML strings are ready for GetHTMLTimeRow.
    /// </summary>
    public override string GetHTMLBody (BaseSpecialDatesFormatter pSpecialDatesFormatter,
      SpecialDates pSpecialDates,
      BaseSpecialDate pItem,
      DateTime pDate)
    {
      // GetHTMLBody may run without DefineScriptObjectProperties having been called, so the HTML
      // is prepared here too.
      this.PrepareHTML (pSpecialDatesFormatter, pSpecialDates);
      return base.GetHTMLBody (pSpecialDatesFormatter, pSpecialDates, pItem, pDate);
    }

    /// <summary>
    /// Returns HTML that makes the table row content based on the columns. 
    /// </summary>
    protected internal override string GetHTMLTimeRow (BaseSpecialDatesFormatter pSpecialDatesFormatter, SpecialDates pSpecialDates, BaseSpecialDate pDateRow, DateTime pDate, TimeRow pTimeRow)
    {

      // Every time row gets the same content template. Per-row values come later from token
      // replacement in ConvertTimeRowTokens.
      return this.fRowContentHTML;
      
    }
    #region AutoFormat 
#pragma warning disable 1591
    internal override string GetTypeConverterText ()
    {
      return "Uses a table to format time rows";
    }
#pragma warning restore 1591
#endregion AutoFormat
	}

}
