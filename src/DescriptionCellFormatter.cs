using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml.Xsl;
using System.Web.UI.Design;



namespace GarlaNia.DES
{
	/// <summary>
	/// This is a cell formatter that shows information provided by the Descriptions for a date.
  /// </summary>
	public class DescriptionCellFormatter: HeaderFooterCellFormatter
	{
    /// <summary>
    /// Sent to the client as is. The server returns this template without replacing {DESC} or
    /// {LABEL}.
    /// </summary>
    protected string fBody = "{DESC}";
    protected bool fLabelWhenNoDescription = false;
 		//-----------
    /// <summary>
    /// Defines the constructor to create this class.
    /// </summary>
    /// <param name="pOwner">The owner. It is the common parent of all formatters and indicates which monthtype object owns this formatter.</param>
		public DescriptionCellFormatter(BaseSpecialDatesFormatter pOwner) : base(pOwner)
		{
		}

		//------------
    /// <summary>
    /// The text that appears within the day cell. It can contain the following tokens: {DESC} for the description, {LABEL} for the 
    /// label, or HTML tags.
    /// </summary>
    [Category("Data")]
    [DefaultValue("{DESC}")]
    [Description("The formatting for the body of the cell to allow extensive customization. While it normally shows the description via the {DESC} token, you might consider replacing it with the {LABEL} or having several tokens, like {LABEL}<br />{DESC}.")]
    public virtual string Body 
    {
      get { return fBody; }
      // Trim throws on null. An empty body makes every date with a description render as an empty
      // body.
      set { fBody = value.Trim(); }
    }
    [Obsolete("New property name: Body. This name still works for SET but not for GET.")]
    [DefaultValue("")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public string xBody
    {
      get { return ""; }
      set { Body = value; }
    }
    
    //**
    [Category("Data")]
    [DefaultValue(false)]
    [Description("When there is no description but a Label field is defined, this will allow the Label to show.")]
    public virtual bool LabelWhenNoDescription 
    {
      get { return fLabelWhenNoDescription; }
      set { fLabelWhenNoDescription = value; }
    }
    [Obsolete("New property name: LabelWhenNoDescription. This name still works for SET but not for GET.")]
    [Browsable(false)]
    [DefaultValue(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool xLabelWhenNoDescriptionB
    {
      get { return false; }
      set { LabelWhenNoDescription = value; }
    }

    protected internal override string GetHTMLBodyFunctionName()
    {
      return ("DES_DCFDescBody");
    }
    //-----
    protected internal override void DefineScriptObjectProperties(BaseSpecialDatesFormatter pSpecialDatesFormatter, SpecialDates pSpecialDates,
    	ScriptBuilder pScript)
    {
    	base.DefineScriptObjectProperties (pSpecialDatesFormatter, pSpecialDates, pScript);
    	pScript.RegisterValue("Body", Body);
    	pScript.RegisterValue("LND", LabelWhenNoDescription);
    }
    //---------
    public override string GetHTMLBody(BaseSpecialDatesFormatter pSpecialDatesFormatter, SpecialDates pSpecialDates, BaseSpecialDate pItem, DateTime pDate)
    {
      // Description has priority. Label is used only when the description is empty and
      // LabelWhenNoDescription is set.
      if (pItem.Description.Length > 0)
      {
        return (Body);
      }
      else if (pItem.Label.Length > 0 && fLabelWhenNoDescription)
      {
        // The label is returned directly, not through the Body template.
        return (pItem.Label);
      }
      // Empty means no body; HeaderFooterCellFormatter then hides the header and footer or shows a
      // spacer, according to HideHeaderFooterOnEmptyBody.
      return ("");

    }
    //-----
    internal override string GetTypeConverterText()
    {
      return ("Uses the Description field for each date");
    }
    //-------------
    internal override int GetExtraDayCellWidth()
    {
      return (30);
    }
  }
}
