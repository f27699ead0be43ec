namespace GarlaNia.DES
{
  using System;
  using System.ComponentModel;
  using System.Drawing.Design;
  using System.Text.RegularExpressions;
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.Security;
  using System.Xml.Serialization;

  /// <summary>
  /// Defines the content and CSS style of the row count
  /// cell in the special dates control.
  /// </summary>
  public class RowCountCellFormatter : HeaderFooterCellFormatter
  {
    #region properties

    #region NoRowsText
    public RowCountCellFormatter (BaseSpecialDatesFormatter pOwner) : base (pOwner)
    {
    }

    protected string fLookedupNoRowsText;
    protected string fNoRowsText = "";
    /// <summary>
    /// Shown when there is no time rows. Supports the day record tokens
    /// like {DESC} and {LABEL}. It supports HTML.
    /// </summary>
    [NotifyParentProperty (true)]
    [DefaultValue ("")]
    [Category ("Formatting"),
      Description ("Shown when there is no time rows. Supports the day record tokens like {DESC} and {LABEL}. It supports HTML."),
      Editor (typeof (StringTypeEditor), typeof (UITypeEditor)), Localizable (true)]
    public virtual string NoRowsText
    {
      get
      {
        return fNoRowsText;
      }
      set
      {
        // Trim throws on null, so assigning null fails here instead of at render time.
        fNoRowsText = value.Trim ();
      }
    }


    /// <summary>Use NoRowsText. This property still works for set but not with ASP.NET Declarative Syntax.</summary>
    [Obsolete ("New property name: NoRowsText. This name still works for SET but not for GET.")]
    [EditorBrowsable (EditorBrowsableState.Never),
     Browsable (false),
    DefaultValue ("")]
    public string xNoRowsText
    {
      get
      {
        // This getter always returns an empty string. Reads must go through NoRowsText.
        return "";
      }
      set
      {
        this.NoRowsText = value;
      }
    }


    protected string fNoRowsTextLookupID = "";
    /// <summary>
    /// Alternative to NoRowsText used to lookup from resources, database or files using the
    /// key defined here. String must be stored in the String Lookup System Group: DateTime
    /// </summary>
    [NotifyParentProperty (true)]
    [DefaultValue ("")]
    [Category ("Command"),
      Description ("Alternative to NoRowsText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
      Editor (typeof (StringTypeEditor), typeof (UITypeEditor))]
    public virtual string NoRowsTextLookupID
    {
      get
      {
        return fNoRowsTextLookupID;
      }
      set
      {
        fNoRowsTextLookupID = value;
      }
    }

    public virtual string GetLookedUpNoRowsText ()
    {
      // The looked-up text is cached on first use, so changes to NoRowsText or its lookup ID made
      // after that are not seen.
      if (fLookedupNoRowsText == null)
        fLookedupNoRowsText = StringLookup.StringIDLookup (this.NoRowsTextLookupID,
         this.NoRowsText,
          StringLookup.StringLookupGroup.DateTime);
      return fLookedupNoRowsText;
    }
    #endregion NoRowsText

    #region OneRowText
    protected string fLookedupOneRowText;
    protected string fOneRowText = "1 entry";
    /// <summary>
    /// Shown when there is one time row. Supports the day record tokens
    /// like {DESC} and {LABEL}. It supports HTML.
    /// </summary>
    [NotifyParentProperty (true)]
    [DefaultValue ("1 entry")]
    [Category ("Formatting"),
      Description ("Shown when there is one time row. Supports the day record tokens like {DESC} and {LABEL}. It supports HTML."),
      Editor (typeof (StringTypeEditor), typeof (UITypeEditor)), Localizable (true)]
    public virtual string OneRowText
    {
      get
      {
        return fOneRowText;
      }
      set
      {
        fOneRowText = value.Trim ();
      }
    }


    /// <summary>Use OneRowText. This property still works for set but not with ASP.NET Declarative Syntax.</summary>
    [Obsolete ("New property name: OneRowText. This name still works for SET but not for GET.")]
    [EditorBrowsable (EditorBrowsableState.Never),
     Browsable (false),
    DefaultValue ("")]
    public string xOneRowText
    {
      get
      {
        return "";
      }
      set
      {
        this.OneRowText = value;
      }
    }


    protected string fOneRowTextLookupID = "";
    /// <summary>
    /// Alternative to OneRowText used to lookup from resources, database or files using the
    /// key defined here. String must be stored in the String Lookup System Group: DateTime
    /// </summary>
    [NotifyParentProperty (true)]
    [DefaultValue ("")]
    [Category ("Command"),
      Description ("Alternative to OneRowText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
      Editor (typeof (StringTypeEditor), typeof (UITypeEditor))]
    public virtual string OneRowTextLookupID
    {
      get
      {
        return fOneRowTextLookupID;
      }
      set
      {
        fOneRowTextLookupID = value;
      }
    }

    public virtual string GetLookedUpOneRowText ()
    {
      // The looked-up text is cached on first use, so changes to OneRowText or its lookup ID made
      // after that are not seen.
      if (fLookedupOneRowText == null)
        fLookedupOneRowText = StringLookup.StringIDLookup (this.OneRowTextLookupID,
         this.OneRowText,
          StringLookup.StringLookupGroup.DateTime);
      return fLookedupOneRowText;
    }
    #endregion OneRowText

    #region MultipleRowsText
    protected string fLookedupMultipleRowsText;
    protected string fMultipleRowsText = "{COUNT} entries";
    /// <summary>
    /// Shown when there are two or more time rows. Use the token {COUNT} to show the number of rows. Supports the day record tokens
    /// like {DESC} and {LABEL}. It supports HTML.
    /// </summary>
    [NotifyParentProperty (true)]
    [DefaultValue ("{COUNT} entries")]
    [Category ("Formatting"),
      Description ("Shown when there are two or more time rows. Use the token {COUNT} to show the number of rows. Supports the day record tokens like {DESC} and {LABEL}.It supports HTML."),
      Editor (typeof (StringTypeEditor), typeof (UITypeEditor)), Localizable (true)]
    public virtual string MultipleRowsText
    {
      get
      {
        return fMultipleRowsText;
      }
      set
      {
        fMultipleRowsText = value.Trim ();
      }
    }


    /// <summary>Use MultipleRowsText. This property still works for set but not with ASP.NET Declarative Syntax.</summary>
    [Obsolete ("New property name: MultipleRowsText. This name still works for SET but not for GET.")]
    [EditorBrowsable (EditorBrowsableState.Never),
     Browsable (false),
    DefaultValue ("")]
    public string xMultipleRowsText
    {
      get
      {
        return "";
      }
      set
      {
        this.MultipleRowsText = value;
      }
    }


    protected string fMultipleRowsTextLookupID = "";
    /// <summary>
    /// Alternative to MultipleRowsText used to lookup from resources, database or files using the
    /// key defined here. String must be stored in the String Lookup System Group: DateTime
    /// </summary>
    [NotifyParentProperty (true)]
    [DefaultValue ("")]
    [Category ("Command"),
      Description ("Alternative to MultipleRowsText used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime"),
      Editor (typeof (StringTypeEditor), typeof (UITypeEditor))]
    public virtual string MultipleRowsTextLookupID
    {
      get
      {
        return fMultipleRowsTextLookupID;
      }
      set
      {
        fMultipleRowsTextLookupID = value;
      }
    }

    public virtual string GetLookedUpMultipleRowsText ()
    {
      // The looked-up text is cached before {COUNT} is replaced, so the shared template stays
      // unchanged across days.
      if (fLookedupMultipleRowsText == null)
        fLookedupMultipleRowsText = StringLookup.StringIDLookup (this.MultipleRowsTextLookupID,
         this.MultipleRowsText,
          StringLookup.StringLookupGroup.DateTime);
      return fLookedupMultipleRowsText;
    }
    #endregion MultipleRowsText

    #region WordWrapAllowed
    protected bool fWordWrapAllowed;
    /// <summary>
    /// When true, the text will word wrap to fit into the cell. When 
    /// false, it will attempt to stay on one line.
    /// </summary>
    [Category ("Formatting"),
    Description ("When true, the text will word wrap to fit into the cell. When false, it will attempt to stay on one line."),
    DefaultValue (false)]
    public virtual bool WordWrapAllowed
    {
      get
      {
        return fWordWrapAllowed;
      }
      set
      {
        fWordWrapAllowed = value;
      }
    }

    /// <summary>
    /// Use WordWrapAllowed. This property still works for set but not with ASP.NET Declarative Syntax.
    /// </summary>
    [Obsolete ("New property name: WordWrapAllowed. This name still works for SET but not for GET.")]
    [DefaultValue (false),
    EditorBrowsable (EditorBrowsableState.Never),
     Browsable (false)]
    public bool xWordWrapAllowedB
    {
      get
      {
        return false;
      }
      set
      {
        this.WordWrapAllowed = value;
      }
    }
    #endregion WordWrapAllowed
    
    #endregion properties

    protected internal override string GetHTMLBodyFunctionName ()
    {
      return "DES_DCFRCntBody";
    }


    protected internal override void DefineScriptObjectProperties (
      BaseSpecialDatesFormatter pSpecialDatesFormatter,         
      SpecialDates pSpecialDates,
      ScriptBuilder pScript)
    {
      base.DefineScriptObjectProperties (pSpecialDatesFormatter, pSpecialDates, pScript);


      // The client script receives the same three texts, already wrapped for nowrap, and picks one
      // by row count itself.
      pScript.RegisterValue ("NRT", this.GetWordWrapHTML (pSpecialDatesFormatter,
          this.GetLookedUpNoRowsText()));
      pScript.RegisterValue ("ORT", this.GetWordWrapHTML (pSpecialDatesFormatter,
          this.GetLookedUpOneRowText()));
      pScript.RegisterValue ("MRT",  this.GetWordWrapHTML (pSpecialDatesFormatter,
          this.GetLookedUpMultipleRowsText()));
      
    }


   protected virtual string GetWordWrapHTML (BaseSpecialDatesFormatter pSpecialDatesFormatter, string pText)
    {
      // Empty text is never wrapped, so an empty no-rows text stays empty instead of becoming an
      // empty span.
      if (pText.Length > 0 && !this.fWordWrapAllowed) 
      {
      string lNoWrap = Globals.Page.Browser.MakeWhiteSpaceNoWrapValue;
        // When the browser reports no nowrap value, the text is returned unwrapped.
        if (lNoWrap.Length>0)
          pText = "<span style='white-space:"+lNoWrap+"'>"+pText+"</span>";
      }
      return pText;
    }
    
    /// <summary>
    /// Builds the text block from the number of rows of the day record.
    /// </summary>
    public override string GetHTMLBody (BaseSpecialDatesFormatter pSpecialDatesFormatter,
      SpecialDates pSpecialDates,
      BaseSpecialDate pItem,
      DateTime pDate)
    {
      int lCount = pItem.Rows.Count;
      // Zero, one and many rows each pick their own text. The many text is used for counts of 2
      // and up.
      switch (lCount)
      {
        case 0:
          return this.GetWordWrapHTML (pSpecialDatesFormatter, this.GetLookedUpNoRowsText());
        case 1:
          return this.GetWordWrapHTML (pSpecialDatesFormatter, this.GetLookedUpOneRowText());
        default:
          // Only {COUNT} is replaced here. With 5 rows, "{COUNT} entries" becomes "5 entries".
          return this.GetWordWrapHTML (pSpecialDatesFormatter, this.GetLookedUpMultipleRowsText().Replace ("{COUNT}", pItem.Rows.Count.ToString ()));
      }
      
    }

    #region AutoFormat 
#pragma warning disable 1591
    internal override string GetTypeConverterText ()
    {
      return "Shows the number of time rows";

    }
    internal override int GetExtraDayCellWidth ()
    {
      return 25;
    }
#pragma warning restore 1591
#endregion AutoFormat

	}

}
