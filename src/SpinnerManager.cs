using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Drawing.Design;

namespace GarlaNia.DES
{
  /// <summary>
  /// Implements the Spinner properties.
  /// It is considered the base class for a real spinner manager. 
  /// It is used by the page manager so that those same properties are generated
  /// there and export to real control.
  /// </summary>
  /// <remarks>
  /// Nothing is ever sent to Client Side Script here.
  /// </remarks>
  public class SpinnerGlobals
  {

    // Need to do this in the class definition because the Spinner Manager needs them.
    protected string fIncrementButtonURL = "{APPEARANCE}Shared/UpArrow1.gif";
    /// <summary>
    /// These defaults live in the field initializers so that SpinnerManager and the designer
    /// subclass both start from the same values. The designer subclass then blanks them out.
    /// </summary>
    protected string fDecrementButtonURL = "{APPEARANCE}Shared/DnArrow1.gif";
    /// <summary>
    /// Milliseconds between steps while the mouse is held. Speed1 covers the first 5 steps and
    /// Speed2 the rest.
    /// </summary>
    protected int fAutoRepeatSpeed1 = 500;
    protected int fAutoRepeatSpeed2 = 250;


    #region Properties
    //*******************************************************

    /// <summary>
    /// A Url to an image for the Increment button.
    /// </summary>
    [Description("A Url to an image for the Increment button.")]
    [Category("Spinners")]
    [DefaultValue("{APPEARANCE}Shared/UpArrow1.gif")]
    [Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 20)]
    [NotifyParentProperty(true)]
    public virtual string IncrementButtonURL
    {
      get
      {
        return fIncrementButtonURL;
      }
      set
      {
        fIncrementButtonURL = value.Trim();
      }
    } // IncrementButtonURL

    /// <summary>
    /// A Url to an image for the Decrement button.
    /// </summary>
    [Description("A Url to an image for the Decrement button.")]
    [Category("Spinners")]
    [DefaultValue("{APPEARANCE}Shared/DnArrow1.gif")]
    [Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [UrlProperty("*.bmp;*.gif;*.jp*;*.png;*.tif;*.eps;*.dib;*.wmf;*.pcx")]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 30)]
    [NotifyParentProperty(true)]
    public virtual string DecrementButtonURL
    {
      get
      {
        return fDecrementButtonURL;
      }
      set
      {
        fDecrementButtonURL = value.Trim();
      }
    } // DecrementButtonURL

    /// <summary>
    /// The number of milliseconds between changes while the mouse is down, for the first 5 increments. Default is 500. Must be greater than 0.
    /// </summary>
    [Description("The number of milliseconds between each change in the field tracking a mouse down. This applies to the first 5 increments. Then it switches to AutoRepeatSpeed2.")]
    [Category("Spinners")]
    [DefaultValue(500)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 60)]
    [NotifyParentProperty(true)]
    public virtual int AutoRepeatSpeed1
    {
      get
      {
        return fAutoRepeatSpeed1;
      }
      set
      {
        if (value > 0)
          fAutoRepeatSpeed1 = value;
        else
          throw new System.ArgumentException("AutoRepeatSpeed1 must be greater than 0.");
      }
    } // AutoRepeatSpeed1

    /// <summary>
    /// The number of milliseconds between changes while the mouse is down, after the first 5 increments. Default is 250. Must be greater than 0.
    /// </summary>
    [Description("The number of milliseconds between each change in the field when tracking a mouse down. This applies after the first 5 increments which were handled by AutoRepeatSpeed1.")]
    [Category("Spinners")]
    [DefaultValue(250)]
    [OrderedPropertyTabRules(OrderedPropertyTabImportance.SometimesUsed, 70)]
    [NotifyParentProperty(true)]
    public virtual int AutoRepeatSpeed2
    {
      get
      {
        return fAutoRepeatSpeed2;
      }
      set
      {
        if (value > 0)
          fAutoRepeatSpeed2 = value;
        else
          throw new System.ArgumentException("AutoRepeatSpeed2 must be greater than 0.");
      }
    } // AutoRepeatSpeed2

    #endregion
  } // end of class SpinnerGlobals

  /// <summary>
  /// Page-level manager. It gathers the Spinners that pass PreRender on this request and emits
  /// their client data and the shared gDES_SG settings.
  /// </summary>
  public class SpinnerManager : SpinnerGlobals
  {
    protected DESPage fOwner;

    protected ArrayList fSpinners; // of Spinner
    // true when a control with spinners was rendered and processed through AJAX.
    private bool fSpinnerManagerRequired; 

    //*************************************

    public SpinnerManager(DESPage pOwner)
    {
      fOwner = pOwner;
    } // end of Constructor

    #region Properties
    //******************************
    public DESPage Owner
    {
      get
      {
        return fOwner;
      }
    } // end of Owner

    /// <summary>
    /// static version to avoid extra code writing.
    /// </summary>
    public static SpinnerManager Current
    {
      get
      {
        return Globals.Page.SpinnerManager;
      } // get
    } // Current


    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ArrayList Spinners
    {
      get
      {
        // The list is created lazily. AddScriptsToPage checks the field instead, so an empty page
        // never allocates it.
        if (fSpinners == null)
          fSpinners = new ArrayList();
        return fSpinners;
      }
    }

    #endregion

    //*************************************

    /// <summary>
    /// Determines if this browser supports the scripts needed for spinners.
    /// </summary>
    /// <param name="pPage">The page being prepared</param>
    public bool SupportsClientSideScripts(DESPage pPage)
    {
      return (pPage.Browser.SupportsSpinners &&
              pPage.JavaScriptEnabled &&
              pPage.Browser.MakeTableInlineUsingDisplayStyle.Length > 0);
    }

    /// <summary>
    /// Called when a control with spinners was processed and has to be in the scripts.
    /// Required for the situation where controls with spinners were updated using an
    /// AJAX UpdatePanel and subsequent controls may not have spinners.
    /// In this case, the Spinners collection is empty, yet the spinner script
    /// is still required to handle the spinners being rendered on the client.
    /// </summary>
    internal void SpinnerManagerRequired()
    {
      // Set when spinner markup was sent through an AJAX update even though no Spinner is
      // registered. This keeps the shared gDES_SG block from being skipped.
      fSpinnerManagerRequired = true;
    }
    //*******************************************

    /// <summary>
    /// This is the place to send scripts to the page to support everything from the spinner. 
    /// It must support AJAX UpdatePanels.
    /// The Page calls this for us.
    /// </summary>
    /// <remarks>
    /// Make sure that your script builder adheres to the pertinent version of the ECMA script standard.
    /// When in doubt, use the lowest version of JavaScript elements. 
    /// </remarks>
    public virtual void AddScriptsToPage(DESPage pPage)
    {
      if (pPage == null)
        throw new System.ArgumentException("pPage parameter must be assigned.");

      // this would just call RegisterStartupScript and RegisterClientScriptBlock a lot. 
      // No point in calling them with nothing to call Javascript instantiation methods on
      if (!fSpinnerManagerRequired)
        if (fSpinners == null || fSpinners.Count == 0)
          return; 

      // Check for supporting JavaScript
      if (!this.SupportsClientSideScripts(pPage))
        return;

      AJAXManager lAJAX = pPage.AJAXManager;
      bool lFoundSpinner = false;
      ScriptBuilder lScript = new ScriptBuilder();

      if (fSpinners != null && fSpinners.Count > 0)
      {
        lScript.StartArray();
        foreach (Spinner lControl in this.Spinners)
        {
          if (lControl.IsSetup)
          {
            // In an AJAX callback, only spinners inside the panel being updated are sent. Controls
            // that do not take part in AJAX panels are always included.
            if (lAJAX.InCallback == false || (!(lControl is IControlSupportsAJAXPanels)) || (lControl is IControlSupportsAJAXPanels && lAJAX.ControlInAJAXUpdate((IControlSupportsAJAXPanels)lControl)))
            {
              lFoundSpinner = true;
              lScript.StartObject();
              lScript.RegisterValue("CID", lControl.ControlToEdit.ClientID);
              lScript.RegisterValue("SID", lControl.ClientID);
              lScript.StartArrayProperty("Inc");
              lScript.RegisterValue(lControl.Column1Increment);
              lScript.RegisterValue(lControl.Column2Increment);
              lScript.RegisterValue(lControl.Column3Increment);
              lScript.EndElement();
              if (lControl.SpinnerFunction == SpinnerFunction.None)
              {
                // A None function with no name cannot be called on the client, so this throws
                // while the page is being built rather than failing in the browser.
                if (lControl.SpinnerFunctionName.Length == 0)
                {
                  throw new DESException("The spinner assigned to " + lControl.ControlToEdit.UniqueID + " does not have a value assigned to SpinnerFunctionName.");
                }
                lScript.RegisterMethod("SFnc", lControl.SpinnerFunctionName);
              }
              else
                lScript.RegisterValue("SFN", Convert.ToInt32(lControl.SpinnerFunction));
              lScript.EndElement();
            }
          }
        }
        lScript.EndElement();
      }
      if (lFoundSpinner)
      {
        // A callback sends the initialisation through the AJAX response. A full page registers the
        // Spin script file and a startup call instead.
        if (lAJAX.InCallback)
        {
          lAJAX.AddScriptToCallback(pPage.OwnerPage, lScript, ScriptFunction.DES_InitSpinners, AJAXManager.cInitSpinner); // JavaScript
        }
        else
        {
          pPage.ScriptFileManager.Register(ScriptFileManager.ScriptFiles.Spin);
          pPage.ClientScripts.RegisterStartupScript("DES_InitSpinners", "DES_InitSpinners(" + lScript.GetScript() + ");", true, 30);
        }
      }

      // gDES_SG is written only on full page loads. Callbacks rely on the copy the browser already
      // holds from the original page.
      if (!lAJAX.InCallback)
      {
        if (lFoundSpinner || fSpinnerManagerRequired)
        {
          lScript = new ScriptBuilder();
          lScript.StartElement("var gDES_SG=", ";");
          lScript.StartObject();
          lScript.RegisterValue("AR1", this.AutoRepeatSpeed1);
          lScript.RegisterValue("AR2", this.AutoRepeatSpeed2);
          ButtonEffects.CreateBEOScript(lScript, "Up", this.IncrementButtonURL, "", false, pPage);
          ButtonEffects.CreateBEOScript(lScript, "Dn", this.DecrementButtonURL, "", false, pPage);
          // variables for the Automatic mode
          lScript.RegisterValue("Trk", 0);
          // Per-page tracking state for auto-repeat. Spd starts at 500 independently of
          // AutoRepeatSpeed1.
          lScript.RegisterValue("Spd", 500);
          lScript.RegisterValue("IC", 0);
          lScript.RegisterValue("Tmr", 0);
          lScript.EndElement();
          pPage.ClientScripts.RegisterClientScriptBlock("gDES_SG", lScript.GetScript(), true, 50);
        }
      }
      return;
    } // end of AddScriptsToPage
  }
}
