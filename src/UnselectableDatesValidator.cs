using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Resources;

namespace GarlaNia.DES
{
  /// <summary>
  /// This validator checks UnselectableDates on a DateTextBox and reports any
  /// issue to the user.
  /// </summary>
  [ToolboxBitmap(typeof(UnselectableDatesValidator),
                 "Validation.StndValToolIcon.bmp")]
  public class UnselectableDatesValidator : BaseOneFldValidator
  {
    /// <summary>
    /// Backing fields for the no-label messages. Setters trim them, and TransferProperties copies
    /// them to the action.
    /// </summary>
    protected string fNoLabelErrorMessage = "";
    protected string fNoLabelErrorMessageLookupID = "";

    /// <summary>
    /// Alternative to ErrorMessage. Assign it when you have the {DATELABEL} token
    /// in ErrorMessage. Use it to phrase the error without the {DATELABEL} token.
    /// </summary>
    [Category("Error Messages"),
    Description("Alternative to ErrorMessage. Assign it when you have the {DATELABEL} token in ErrorMessage. Use it to phrase the error without the {DATELABEL} token."),
    DefaultValue(""),
    Editor(typeof(ErrorMessageTypeEditor), typeof(UITypeEditor)), Localizable(true)]
    public virtual string NoLabelErrorMessage
    {
      get { return fNoLabelErrorMessage; }
      set { fNoLabelErrorMessage = value.Trim(); }
    }

    /// <summary>
    /// Alternative to NoLabelErrorMessage used to lookup from resources, database or files using the
    /// key defined here.
    /// </summary>
    [Category("Error Messages"),
    Description("Alternative to NoLabelErrorMessage used to lookup from resources, database or files using the key defined here."),
    DefaultValue(""),
    Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
    public string NoLabelErrorMessageLookupID
    {
      get { return fNoLabelErrorMessageLookupID; }
      set { fNoLabelErrorMessageLookupID = value.Trim(); }
    }



    protected string fNoLabelSummaryErrorMessage = "";
    protected string fNoLabelSummaryErrorMessageLookupID = "";

    /// <summary>
    /// Alternative to SummaryErrorMessage. Assign it when you have the {DATELABEL} token
    /// in SummaryErrorMessage. Use it to phrase the error without the {DATELABEL} token.
    /// </summary>  
    [Category("Error Messages"),
    Description("Alternative to SummaryErrorMessage. Assign it when you have the {DATELABEL} token in SummaryErrorMessage. Use it to phrase the error without the {DATELABEL} token."),
    DefaultValue(""),
    Editor(typeof(ErrorMessageTypeEditor), typeof(UITypeEditor)), Localizable(true)]
    public virtual string NoLabelSummaryErrorMessage
    {
      get { return fNoLabelSummaryErrorMessage; }
      set { fNoLabelSummaryErrorMessage = value.Trim(); }
    }

    /// <summary>
    /// Alternative to NoLabelSummaryErrorMessage used to lookup from resources, database or files using the
    /// key defined here.
    /// </summary>
    [Category("Error Messages"),
    Description("Alternative to NoLabelSummaryErrorMessage used to lookup from resources, database or files using the key defined here."),
    DefaultValue(""),
    Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
    public string NoLabelSummaryErrorMessageLookupID
    {
      get { return fNoLabelSummaryErrorMessageLookupID; }
      set { fNoLabelSummaryErrorMessageLookupID = value.Trim(); }
    }






    /// <summary>
    /// Default Constructor
    /// </summary>
    public UnselectableDatesValidator() : base() { }

    /// <summary>
    /// Partial constructor sets the ErrorMessage, Group and
    /// ControlIDToEvaluate.
    /// </summary>
    /// <param name="pErrorMessage"></param>
    /// <param name="pGroup"></param>
    /// <param name="pControlIDToEvaluate"></param>
    public UnselectableDatesValidator(string pErrorMessage, string pGroup, string pControlIDToEvaluate)
      : base(pErrorMessage, pGroup, pControlIDToEvaluate) { }


    /// <summary>
    /// Complete constructor sets all major properties.
    /// </summary>
    /// <param name="pEnabler"></param>
    /// <param name="pErrorFormatter"></param>
    /// <param name="pErrorMessage"></param>
    /// <param name="pSummaryErrorMessage"></param>
    /// <param name="pGroup"></param>
    /// <param name="pControlIDToEvaluate"></param>
    public UnselectableDatesValidator(BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
                                      string pErrorMessage, string pSummaryErrorMessage,
                                      string pGroup, string pControlIDToEvaluate)
      : base(pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage, pGroup, pControlIDToEvaluate) { }


    /// <summary>
    /// The action is always an UnselectableDatesValidatorAction, which the cast in
    /// TransferProperties depends on.
    /// </summary>
    protected override BaseValidatorAction CreateAction()
    {
      return new UnselectableDatesValidatorAction(this);
    }

   /// <summary>
   /// Returning false keeps the action fixed to the type CreateAction builds, so the cast in
   /// TransferProperties holds.
   /// </summary>
   protected override bool CanSetValidationAction
   {
     get { return
	  		false; }
	 }
	 
	 
	 protected override void TransferProperties()
    {
      // At runtime, {0} in either message becomes {DATELABEL}, so both placeholders show the
      // failing date's label. In design mode the text stays as entered. This runs before the base
      // call so the base sees the converted text.
      if (!fInDesignModeB)
      { // convert {0} to {DATELABEL}
        ErrorMessage = ErrorMessage.Replace("{0}", "{DATELABEL}");
        SummaryErrorMessage = SummaryErrorMessage.Replace("{0}", "{DATELABEL}");
      }
      base.TransferProperties();
      // This cast throws InvalidCastException if fValidatorAction is any type other than the one
      // CreateAction returns.
      UnselectableDatesValidatorAction lAction = (UnselectableDatesValidatorAction)fValidatorAction;
      // The base transfer does not know about the no-label messages, so they are copied here after
      // it.
      lAction.NoLabelErrorMessage = NoLabelErrorMessage;
      lAction.NoLabelErrorMessageLookupID = NoLabelErrorMessageLookupID;
      lAction.NoLabelSummaryErrorMessage = NoLabelSummaryErrorMessage;
      lAction.NoLabelSummaryErrorMessageLookupID = NoLabelSummaryErrorMessageLookupID;
    }


  }
}
