using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace GarlaNia.DES
{
  /// <summary>
  /// This is a helper control used by EditBoxDataEntry controls to support the use of spinners.
  /// It does not support DataBinding.
  /// 
  /// The spinner TABLE tag is supplied in a Render outside of the registered HtmlForm.
  /// It will handle AJAX UpdatePanels.
  /// </summary>
  /// <remarks>
  /// It will ignore any styles for the container of its control when in an AJAX UpdatePanel.
  /// 
  /// It is not intended for developer use.
  /// </remarks>
  [ToolboxItem(false)]
  public class Spinner : WebControl
  {

    /// <summary>
    /// Spinner draws up and down image buttons for fControlToEdit. It only emits markup; the
    /// stepping is done by client script that SpinnerManager registers.
    /// </summary>
    protected WebControl fControlToEdit;
    protected double fColumn1Increment;
    protected double fColumn2Increment;
    protected double fColumn3Increment;
    protected SpinnerFunction fSpinnerFunction;
    protected string fSpinnerFunctionName = ""; // benign default to prevent outright errors

    /// <summary>
    /// A null control is rejected here because both Render and the script data use fControlToEdit's
    /// ClientID.
    /// </summary>
    public Spinner(WebControl pControlToEdit)
    {
      if (pControlToEdit == null)
        throw new System.ArgumentException("Must supply a WebControl to the pControlToEdit parameter.");

      fControlToEdit = pControlToEdit;
      this.CssClass = "DES_SpinnerTable";
    } // Constructor

    //*******************************************
    public WebControl ControlToEdit
    {
      get
      {
        return fControlToEdit;
      } // get
    }


    /// <summary>
    /// Defines the first column for spinners. When 0, it is not used.
    /// </summary>
    [Description("Defines the first column for spinners. When 0, it is not used.")]
    [Category("Columns")]
    [DefaultValue(0)]
    public virtual double Column1Increment
    {
      get
      {
        return fColumn1Increment;
      }
      set
      {
        // Negative increments are rejected, and 0 turns the column off. Values between 0 and 1
        // pass this check despite the message.
        if (value < 0)
          throw new ArgumentException("Column1Increment requires value of 1 or higher to enable it. Use 0 to turn off Column1.");
        fColumn1Increment = value;
      }
    } // Column1Increment

    /// <summary>
    /// Defines the second column for spinners. When 0, it is not used.
    /// </summary>
    [Description("Defines the first column for spinners. When 0, it is not used.")]
    [Category("Columns")]
    [DefaultValue(0)]
    public virtual double Column2Increment
    {
      get
      {
        return fColumn2Increment;
      }
      set
      {
        if (value < 0)
          throw new ArgumentException("Column2Increment requires value of 1 or higher to enable it. Use 0 to turn off Column2.");
        fColumn2Increment = value;
      }
    } // Column2Increment
    /// <summary>
    /// Defines the third column for spinners. When 0, it is not used.
    /// </summary>
    [Description("Defines the first column for spinners. When 0, it is not used.")]
    [Category("Columns")]
    [DefaultValue(0)]
    public virtual double Column3Increment
    {
      get
      {
        return fColumn3Increment;
      }
      set
      {
        if (value < 0)
          throw new ArgumentException("Column1Increment requires value of 1 or higher to enable it. Use 0 to turn off Column3.");
        fColumn3Increment = value;
      }
    } // Column3Increment

    [Description("Intentionally not added to any style sheet file. It really blocks any styles that affect TABLE tags. Yet the user can define it and control the TABLE as needed.")]
    [DefaultValue("DES_SpinnerTable")]
    public override string CssClass
    {
      get
      {
        return base.CssClass;
      }
      set
      {
        base.CssClass = value;
      }
    } // CssClass


    //*********************************************
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsSetup
    {
      get
      {
        // The spinner is active when at least one column has a positive increment. With all three
        // at 0 it hides itself in OnPreRender.
        return Column1Increment > 0 ||
               Column2Increment > 0 ||
               Column3Increment > 0;
      }
    }

		/// <summary>
		/// Controls how you define your spinner. If set to SpinnerFunction.None, assign the name of
		/// a function to SpinnerFunctionName, such as "f1". Otherwise select an enumerated function such 
		/// as "Alpha". Returns the function name.
		/// </summary>
		[Description("Determines how the Spinner function is defined. If None, you must define a function and assign its name to SpinnerFunctionName. Otherwise, it uses a predefined function.")]
		[Category("Spinner Function")]
		[DefaultValue(SpinnerFunction.None)]
		public virtual SpinnerFunction SpinnerFunction
		{
			get
			{
				return fSpinnerFunction;
			} // get
			set
			{
				fSpinnerFunction = value;
			} // set
		} // SpinnerFunction

		/// <summary>
		/// Defined the Spinner Increment function's name. Use when you have a user
		/// defined spinner function. Also set SpinnerFunction=None.
		/// </summary>
		[Description("Defined the Spinner Increment function's name. Use when you have a user defined spinner function. Also set SpinnerFunction=None.")]
		[Category("Spinner Function")]
		[DefaultValue("")]
		public virtual string SpinnerFunctionName
		{
			get
			{
				return fSpinnerFunctionName;
			} // get
			set
			{
				// Trimmed on assignment. Passing null throws a NullReferenceException rather than
				// storing null.
				fSpinnerFunctionName = value.Trim();
			} // set
		} // SpinnerFunctionName

    //*****************************************

    protected override void OnPreRender(EventArgs e)
    {
      // Must only call in Runtime mode.
      if (HttpContext.Current != null)
      {
        // Don't render the structure if no columns or rows
        if (!this.IsSetup)
        {
          // Hiding the control skips Render entirely, so an unused spinner emits no empty table.
          this.Visible = false;
          return;
        }

        // add this one to the manager
        Globals.Page.SpinnerManager.Spinners.Add(this);
      }
      base.OnPreRender(e);
    } // end of OnPreRender

    //***********************************************
    protected override void Render(HtmlTextWriter pWriter)
    {
      SpinnerManager lManager = Globals.Page.SpinnerManager;

      string lUp = ADMESettings.ResolveClientUrl(Globals.ConvertUrlWithSiteRoot(lManager.IncrementButtonURL));
      string lDn = ADMESettings.ResolveClientUrl(Globals.ConvertUrlWithSiteRoot(lManager.DecrementButtonURL));

      // {0} is replaced by the column index 0 to 2, producing ids such as ClientID_0U and
      // ClientID_2D that the client script pairs with the Inc array.
      string lUpTag = "<td><img id='" + this.ClientID + "_{0}U' src='" + lUp + "' alt='+' /></td>";
      string lDnTag = "<td><img id='" + this.ClientID + "_{0}D' src='" + lDn + "' alt='-' /></td>";

      // The inline display value comes from the browser settings. SupportsClientSideScripts
      // requires it to be non-empty before any spinner script is sent.
      pWriter.Write("<table id='" + this.ClientID +
                           "' class='" + this.CssClass +
                           "' style='display:" + Globals.Page.Browser.MakeTableInlineUsingDisplayStyle + "'>");


      pWriter.Write("<tr>");
      // The column index is kept even when an earlier column is off. Only Column3 set renders id
      // _2U, not _0U.
      if (this.Column1Increment > 0) pWriter.Write(lUpTag, "0");
      if (this.Column2Increment > 0) pWriter.Write(lUpTag, "1");
      if (this.Column3Increment > 0) pWriter.Write(lUpTag, "2");
      pWriter.Write("</tr>");

      pWriter.Write("<tr>");
      if (this.Column1Increment > 0) pWriter.Write(lDnTag, "0");
      if (this.Column2Increment > 0) pWriter.Write(lDnTag, "1");
      if (this.Column3Increment > 0) pWriter.Write(lDnTag, "2");
      pWriter.Write("</tr>");

      pWriter.WriteLine("</table>");

    } // end of Render

  } // end of class
}
