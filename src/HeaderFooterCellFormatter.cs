/*
 * Adds an optional header above and footer below a body that derived classes supply: on the server
 * through GetHTMLBody, and on the client through the function named by GetHTMLBodyFunctionName.
 * Header and footer text come from StringLookup, with the results cached per instance.
 * SetupHeaderAndFooterHTML turns that text into complete div markup once, guarded by
 * fHeaderFooterSetupB, and both GetHTMLContent and DefineScriptObjectProperties reuse the markup.
 * GetHTMLContent returns header, body and footer joined, which the inherited GetHTMLFormatting
 * then wraps with the day number. Properties must be set before the first render or script
 * registration, since neither the lookups nor the markup are rebuilt afterwards.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Resources;
using System.Security.Permissions;
using System.Text.RegularExpressions;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Xml.Xsl;
using System.Web.UI.Design;


namespace GarlaNia.DES
{
  /// <summary>
  /// This should be the base class for any formatter that allows specifically for header and footer support.
  /// It defines the header and footer properties and handles the client-side processing for them. It expects
  /// derived classes to provide client-side functions to provide access to the contents of the cell.
  /// </summary>
  public abstract class HeaderFooterCellFormatter : DateAndContentCellFormatter
  {
    /// <summary>
    /// Raw header text, passed with HeaderLookupID to StringLookup by GetLookedUpHeader.
    /// </summary>
    protected string fHeader = "";
    /// <summary>
    /// Null until GetLookedUpHeader first runs; after that it holds the result for the life of the
    /// instance.
    /// </summary>
    protected string fLookedupHeader;
    protected string fHeaderLookupID = "";
    protected string fHeaderCssClass = "";
    protected HorizontalAlign fHeaderHorizontalAlign = HorizontalAlign.Left;
    protected string fFooter = "";
    protected string fLookedupFooter;
    protected string fFooterLookupID = "";
    protected string fFooterCssClass = "";
    protected HorizontalAlign fFooterHorizontalAlign = HorizontalAlign.Left;
    /// <summary>
    /// When true, an empty body makes GetHTMLContent return an empty string, so the cell shows only
    /// the day number.
    /// </summary>
    protected bool fHideHeaderFooterOnEmptyBody = true;
    protected bool fFullWidthB = true;
    /// <summary>
    /// The opening tags have no closing '&gt;'. SetupHeaderAndFooterHTML appends class and
    /// alignment attributes and then closes the tag. If a tag contains style=' the alignment is
    /// merged into that attribute.
    /// </summary>
    protected string fHeaderOpenTag = "<div style='width:100%;'";
    protected string fHeaderCloseTag = "</div>";
    protected string fFooterOpenTag = "<div style='width:100%;'";
    protected string fFooterCloseTag = "</div>";
    /// <summary>
    /// Finished header and footer markup. Each stays empty when its looked-up text is empty, and
    /// both are built by SetupHeaderAndFooterHTML.
    /// </summary>
    protected string fHeaderHTML = "";
    protected string fFooterHTML = "";
    
    /// <summary>
    /// Set once the header and footer markup is built. GetHTMLContent and
    /// DefineScriptObjectProperties both check it, so whichever runs first builds the markup.
    /// </summary>
    private bool fHeaderFooterSetupB = false;
    
    //--------------
    public HeaderFooterCellFormatter(BaseSpecialDatesFormatter pOwner) : base(pOwner)
    {
    }

    //-----------
    
    [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [Category("Header")]
    [Localizable(true)]
    [DefaultValue("")]
    [Description("Text shown in the header. When blank, no header is shown. It supports HTML.")]
    public virtual string Header 
    {
      get { return fHeader; }
      set { fHeader = value.Trim(); }
    }
    [Obsolete("New property name: Header. This name still works for SET but not for GET.")]
    [Browsable(false)]
    [DefaultValue("")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public string xHeader
    {
      get { return ""; }
      set { Header = value; }
    }
    [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [Category("Command")]
    [Description("Alternative to Header used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
    [DefaultValue("")]
    public virtual string HeaderLookupID
    {
      get { return fHeaderLookupID; }
      set { fHeaderLookupID = value; }
    }
    public virtual string GetLookedUpHeader()
    {
      // The lookup runs only once; later changes to Header or HeaderLookupID are not reflected.
      if (fLookedupHeader == null)
      {
        fLookedupHeader = StringLookup.StringIDLookup(HeaderLookupID, Header, StringLookup.StringLookupGroup.DateTime);
      }
      return fLookedupHeader;
    }
    
    [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [Category("Header")]
    [DefaultValue("")]
    [Description("A Cascading Style Sheet name that is applied to the header.")]
    public virtual string HeaderCssClass
    {
      get { return fHeaderCssClass; }
      set { fHeaderCssClass = value.Trim(); }
    }
    [Obsolete("New property name: HeaderCssClass. This name still works for SET but not for GET.")]
    [Browsable(false)]
    [DefaultValue("")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public string xHeaderCssClass
    {
      get { return ""; }
      set { HeaderCssClass = value; }
    }
    //**
    [NotifyParentProperty(true)]
    [Category("Header")]
    [DefaultValue(HorizontalAlign.Left)]
    [Description("The alignment of the contents of the header.")]
    public virtual HorizontalAlign HeaderHorizontalAlign 
    {
      get { return fHeaderHorizontalAlign; }
      set { fHeaderHorizontalAlign = value; }
    }
    [Obsolete("New property name: HeaderHorizontalAlign. This name still works for SET but not for GET.")]
    [Browsable(false)]
    [DefaultValue(HorizontalAlign.Left)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public HorizontalAlign xHeaderHorizontalAlign
    {
      get { return HorizontalAlign.Left; }
      set { HeaderHorizontalAlign = value; }
    }
    //**** Footer
    [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [Category("Footer")]
    [Localizable(true)]
    [DefaultValue("")]
    [Description("Text shown in the Footer. When blank, no Footer is shown. It supports HTML.")]
    public virtual string Footer 
    {
      get { return fFooter; }
      set { fFooter = value.Trim(); }
    }
    [Obsolete("New property name: Footer. This name still works for SET but not for GET.")]
    [Browsable(false)]
    [DefaultValue("")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public string xFooter
    {
      get { return ""; }
      set { Footer = value; }
    }
    [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [Category("Command")]
    [Description("Alternative to Footer used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: DateTime")]
    [DefaultValue("")]
    public virtual string FooterLookupID
    {
      get { return fFooterLookupID; }
      set { fFooterLookupID = value; }
    }
    public virtual string GetLookedUpFooter()
    {
      // As with the header, the footer lookup runs only once and its result is kept.
      if (fLookedupFooter == null)
      {
        fLookedupFooter = StringLookup.StringIDLookup(FooterLookupID, Footer, StringLookup.StringLookupGroup.DateTime);
      }
      return fLookedupFooter;
    }

    
    [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [Category("Footer")]
    [DefaultValue("")]
    [Description("A Cascading Style Sheet name that is applied to the Footer.")]
    public virtual string FooterCssClass 
    {
      get { return fFooterCssClass; }
      set { fFooterCssClass = value.Trim(); }
    }
    [Obsolete("New property name: FooterCssClass. This name still works for SET but not for GET.")]
    [Browsable(false)]
    [DefaultValue("")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public string xFooterCSSClass
    {
      get { return ""; }
      set { FooterCssClass = value; }
    }
    //**
    [NotifyParentProperty(true)]
    [Category("Footer")]
    [DefaultValue(HorizontalAlign.Left)]
    [Description("The alignment of the contents of the Footer.")]
    public virtual HorizontalAlign FooterHorizontalAlign 
    {
      get { return fFooterHorizontalAlign; }
      set { fFooterHorizontalAlign = value; }
    }
    [Obsolete("New property name: FooterHorizontalAlign. This name still works for SET but not for GET.")]
    [Browsable(false)]
    [DefaultValue(HorizontalAlign.Left)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public HorizontalAlign xFooterHorizonalAlign
    {
      get { return HorizontalAlign.Left; }
      set { FooterHorizontalAlign = value; }
    }
    
    //-----------
    [NotifyParentProperty(true)]
    [Category("General")]
    [DefaultValue(true)]
    [Description("When the body has nothing to show, hide the header and footer.")]
    public virtual bool HideHeaderFooterOnEmptyBody
    {
      get { return fHideHeaderFooterOnEmptyBody; }
      set { fHideHeaderFooterOnEmptyBody = value; }
    }
    
    [Obsolete("New property name: HideHeaderFooterOnEmptyBody. This name still works for SET but not for GET.")]
    [Browsable(false)]
    [DefaultValue(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xHideHeaderFooterOnEmptyBodyB
    {
      get { return true; }
      set { HideHeaderFooterOnEmptyBody = value; }
    }
    //----------------
    protected internal override string GetHTMLContentFunctionName()
    {
      // Client-side counterpart of GetHTMLContent; the base class registers it under the name
      // GetContent.
      return ("DES_DCFHdrFtr");
    }
    //-------------
    protected internal virtual string GetHTMLBodyFunctionName()
    {
      // Throws unless a derived class overrides it. DefineScriptObjectProperties calls it, so each
      // concrete subclass must supply a client body function name.
      throw new Exception("Must assign a client-side function name to GetHTMLBodyFunctionName.");
    }
    //-----
    protected internal override void DefineScriptObjectProperties(BaseSpecialDatesFormatter pSpecialDatesFormatter, SpecialDates pSpecialDates,
    	ScriptBuilder pScript)
    {
    	base.DefineScriptObjectProperties (pSpecialDatesFormatter, pSpecialDates, pScript);
    	// Registered after the base values so the client object has GetBody alongside GetContent.
    	pScript.RegisterMethod("GetBody", GetHTMLBodyFunctionName());
    	// The markup must exist before Hdr and Ftr are sent.
    	if (!fHeaderFooterSetupB)
      {
        SetupHeaderAndFooterHTML(pSpecialDatesFormatter, pSpecialDates);
        fHeaderFooterSetupB = true;
      }
      pScript.RegisterValue("Hdr", fHeaderHTML);
      pScript.RegisterValue("Ftr", fFooterHTML);
      // Sent so the client can apply the same empty-body rule as GetHTMLContent.
      pScript.RegisterValue("HHF", HideHeaderFooterOnEmptyBody);
    }
    //-----
    /// <summary>
    /// Most derived classes want to define the Header, Footer and then the body itself. This method
    /// makes it hands-off, saving programming.
    /// </summary>
    public override string GetHTMLContent(BaseSpecialDatesFormatter pSpecialDatesFormatter, SpecialDates pSpecialDates, BaseSpecialDate pItem, DateTime pDate)
    {
      if (!fHeaderFooterSetupB)
      {
        SetupHeaderAndFooterHTML(pSpecialDatesFormatter, pSpecialDates);
        fHeaderFooterSetupB = true;
      }

      string strBody = "";
      // With override Body, a non-empty DayCellFormatting on the item replaces only the body, and
      // the header and footer still surround it. A non-empty item string under Content or All is
      // handled in GetHTMLFormatting and never reaches this method.
      if (DayCellFormattingOverride == DayCellFormattingOverride.Body && pItem.DayCellFormatting.Length > 0)
        strBody = pItem.DayCellFormatting;
      else
        strBody = GetHTMLBody(pSpecialDatesFormatter, pSpecialDates, pItem, pDate);
      // For an empty body with HideHeaderFooterOnEmptyBody true, this returns empty and
      // GetHTMLFormatting shows only the day number. With it false, &nbsp; fills the body slot
      // between header and footer.
      if (strBody.Length == 0)
      {
        if (fHideHeaderFooterOnEmptyBody)
          return ("");
        return (fHeaderHTML + "&nbsp;" + fFooterHTML);
      }
      return (fHeaderHTML + strBody + fFooterHTML);
    }
    public abstract string GetHTMLBody(BaseSpecialDatesFormatter pSpecialDatesFormatter, SpecialDates pSpecialDates, BaseSpecialDate pItem, DateTime pDate);
    //----
    protected virtual void SetupHeaderAndFooterHTML(BaseSpecialDatesFormatter pSpecialDatesFormatter, SpecialDates pSpecialDates)
    {
      // Reset first so that an empty header or footer leaves no markup from an earlier build.
      fHeaderHTML = "";
      fFooterHTML = "";
      if (GetLookedUpHeader().Length > 0)
      {
        StringBuilder sb = new StringBuilder();
        sb.Append(fHeaderOpenTag);
        // The class name is passed through StyleSheetManager.PrepCssClassForBrowser, with the
        // owner's owner, before it is written.
        if (fHeaderCssClass.Length > 0)
        {
          sb.Append(" class='");
          sb.Append(StyleSheetManager.PrepCssClassForBrowser(fHeaderCssClass, Owner.Owner, null));
          sb.Append("'");
        }
        if (fHeaderHorizontalAlign != HorizontalAlign.NotSet)
        {
          // This joins the style attribute in fHeaderOpenTag when it has one.
          int vHeaderStylePos = fHeaderOpenTag.IndexOf("style='");
          // The open tag was appended first, so its index matches the builder's index. Example:
          // the default tag finds style=' at 5 and inserts at 12, giving <div
          // style='text-align:left;width:100%;' followed by any class attribute.
          if (vHeaderStylePos >= 0)
            sb.Insert(vHeaderStylePos + 7, "text-align:" + this.fHeaderHorizontalAlign.ToString().ToLower() + ";");
          else
          {
            // When the tag has no style attribute, a new one holding only the alignment is
            // appended.
            sb.Append(" style='text-align:");
            sb.Append(this.fHeaderHorizontalAlign.ToString().ToLower());
            sb.Append(";'");
          }
        }
        // Closes the open tag after all attributes. For example, Header 'Today' with no class and
        // default tags gives <div style='text-align:left;width:100%;' >Today</div>.
        sb.Append(" >");
        sb.Append(GetLookedUpHeader());
        sb.Append(this.fHeaderCloseTag);
        fHeaderHTML = sb.ToString();
      }
      // Footer markup is built the same way from the footer open tag, class and alignment, and
      // stays empty when the looked-up footer is empty.
      if (GetLookedUpFooter().Length > 0)
      {
        StringBuilder sb = new StringBuilder();
        sb.Append(fFooterOpenTag);
        if (fFooterCssClass.Length > 0)
        {
          sb.Append(" class='");
          sb.Append(StyleSheetManager.PrepCssClassForBrowser(fFooterCssClass, Owner.Owner, null));
          sb.Append("'");
        }
        if (fFooterHorizontalAlign != HorizontalAlign.NotSet)
        {
          // Merges the alignment into an existing style attribute in the footer open tag, as is
          // done for the header.
          int vFooterStylePos = fFooterOpenTag.IndexOf("style='");
          if (vFooterStylePos >= 0)
            sb.Insert(vFooterStylePos + 7, "text-align:" + this.fFooterHorizontalAlign.ToString().ToLower() + ";");
          else
          {
            sb.Append(" style='text-align:");
            sb.Append(this.fFooterHorizontalAlign.ToString().ToLower());
            sb.Append(";'");
          }
        }
        sb.Append(" >");
        sb.Append(GetLookedUpFooter());
        sb.Append(this.fFooterCloseTag);
        fFooterHTML = sb.ToString();

      }
    }
  }
}
