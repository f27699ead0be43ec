using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Resources;
using System.Collections.Specialized;

namespace GarlaNia.DES
{
  /// <summary>
  /// Validator action with a fixed UnselectableDatesCondition. It adds the {DATELABEL} token and
  /// no-label messages, which are used when the rejected date has an empty Label.
  /// </summary>
  public class UnselectableDatesValidatorAction : BaseOneFldValidatorAction
  {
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
    /// key defined here. String must be stored in the String Lookup System Group: ErrorMessages
    /// </summary>
    [Category("Error Messages"),
    Description("Alternative to NoLabelErrorMessage used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: ErrorMessages"),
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
    /// key defined here. String must be stored in the String Lookup System Group: ErrorMessages
    /// </summary>
    [Category("Error Messages"),
    Description("Alternative to NoLabelSummaryErrorMessage used to lookup from resources, database or files using the key defined here. String must be stored in the String Lookup System Group: ErrorMessages"),
    DefaultValue(""),
    Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
    public string NoLabelSummaryErrorMessageLookupID
    {
      get { return fNoLabelSummaryErrorMessageLookupID; }
      set { fNoLabelSummaryErrorMessageLookupID = value.Trim(); }
    }

    /// <summary>
    /// Cached lookup results, where null means not yet looked up. After the first lookup, later
    /// changes to the NoLabel properties or lookup IDs are not seen by this instance.
    /// </summary>
    protected string fLookedupNoLabelErrorMessage = null;
    protected string fLookedupNoLabelSummaryErrorMessage = null;


    /// <summary>
    /// Default Constructor
    /// </summary>
    public UnselectableDatesValidatorAction() : base() { }

    /// <summary>
    /// Constructor when you want to set Owner
    /// </summary>
    /// <param name="pOwner"></param>
    public UnselectableDatesValidatorAction(Control pOwner) : base(pOwner) { }

    /// <summary>
    /// Constructor when you want to set the major properties
    /// </summary>
    /// <param name="pOwner"></param>
    /// <param name="pCondition"></param>
    /// <param name="pEnabler"></param>
    /// <param name="pErrorFormatter"></param>
    /// <param name="pErrorMessage"></param>
    /// <param name="pSummaryErrorMessage"></param>
    public UnselectableDatesValidatorAction(Control pOwner, BaseCondition pCondition,
      BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
      string pErrorMessage, string pSummaryErrorMessage)
      : base(pOwner, pCondition, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage) { }

    /// <summary>
    /// Constructor when you want to set even more properties, including the Group
    /// that a BaseLookup property will be looking it up from a WebGroup.
    /// </summary>
    /// <param name="pOwner"></param>
    /// <param name="pCondition"></param>
    /// <param name="pEnabler"></param>
    /// <param name="pErrorFormatter"></param>
    /// <param name="pErrorMessage"></param>
    /// <param name="pSummaryErrorMessage"></param>
    /// <param name="pErrorMessageLookupID"></param>
    /// <param name="pSummaryErrorMessageLookupID"></param>
    /// <param name="pGroup"></param>
    public UnselectableDatesValidatorAction(Control pOwner, BaseCondition pCondition,
      BaseCondition pEnabler, BaseErrorFormatter pErrorFormatter,
      string pErrorMessage, string pSummaryErrorMessage,
      string pErrorMessageLookupID, string pSummaryErrorMessageLookupID, string pGroup)
      : base(pOwner, pCondition, pEnabler, pErrorFormatter, pErrorMessage, pSummaryErrorMessage,
          pErrorMessageLookupID, pSummaryErrorMessageLookupID, pGroup) { }


    /// <summary>
    /// This creates this Condition as the only Condition supported.
    /// </summary>
    /// <returns></returns>
    protected override BaseCondition CreateCondition()
    {
      // This is the only condition. SelectErrorMessage, SelectSummaryMessage and
      // ReplaceMessageTokens cast Condition to UnselectableDatesCondition and would throw with any
      // other type.
      return new UnselectableDatesCondition();
    }


    ///
    /// Overrides for properties that we do not support.
    /// 

    public override bool CanSetCondition
    {
      // Condition cannot be replaced, which keeps the casts to UnselectableDatesCondition valid.
      get { return false; }
    }

    [Browsable(false), 
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override string SelErrMsgFunctionName
    {
      // These names must match the functions in the client-side script. Renaming one here without
      // the script breaks client-side messages.
      get { return "DES_UDSelErrMsg"; }
    }

    [Browsable(false), 
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override string SelSumMsgFunctionName
    {
      get { return "DES_UDSelSumMsg"; }
    }
    
    /// <summary>
    /// Client function that fills {DATELABEL} in the browser.
    /// </summary>
    public override string TokenReplacementFunctionName
    {
      get { return "DES_UnselDateReplToken"; }
    }
    

    protected override void DefineProperties(ScriptBuilder pScriptBuilder)
    {
      // Both no-label messages are registered after the base values. When client script is
      // enabled, {DATELABEL} is left in them for the client to replace.
      base.DefineProperties(pScriptBuilder);

      // The Client-side functions will need both ErrorMessages before replacing any tokens,
      // because when the token replaced, we don't know if we should remove an empty NoLabelSummaryErrorMessage.
      pScriptBuilder.RegisterValue("NoLblErrMsg",
       ReplaceMessageTokens(GetLookedUpNoLabelErrorMessage(), !CanEnableClientScript(), MessageType.ErrorFormatter));
      // An empty no-label summary falls back to the no-label error message. For example, with a
      // summary of "" and an error of "Date not allowed", both values register as "Date not
      // allowed".
      string lErrMsg = GetLookedUpNoLabelSummaryErrorMessage();
      if (lErrMsg.Length == 0)
        lErrMsg = GetLookedUpNoLabelErrorMessage();
      pScriptBuilder.RegisterValue("NoLblSumMsg",
       ReplaceMessageTokens(lErrMsg, !CanEnableClientScript(), MessageType.Summary));
    }

    /// <summary>
    /// Called to retrieve the Error Message to use to report this issue.
    /// </summary>
    /// <returns></returns>
    protected virtual string GetLookedUpNoLabelErrorMessage()
    {
      // The lookup runs once per instance. An empty result is cached too, because only null
      // triggers a lookup.
      if (fLookedupNoLabelErrorMessage == null)
      {
        fLookedupNoLabelErrorMessage =
            StringLookup.StringIDLookup(NoLabelErrorMessageLookupID,
                                        NoLabelErrorMessage,
                                        StringLookup.StringLookupGroup.ErrorMessages);
      }

      return fLookedupNoLabelErrorMessage;
    }

    /// <summary>
    /// Called to retrieve the Error Message to use to report this issue.
    /// </summary>
    /// <returns></returns>
    protected virtual string GetLookedUpNoLabelSummaryErrorMessage()
    {
      // Same caching rule as the no-label error message.
      if (fLookedupNoLabelSummaryErrorMessage == null)
      {
        fLookedupNoLabelSummaryErrorMessage =
          StringLookup.StringIDLookup(NoLabelSummaryErrorMessageLookupID,
                                      NoLabelSummaryErrorMessage,
                                      StringLookup.StringLookupGroup.ErrorMessages);
      }

      return fLookedupNoLabelSummaryErrorMessage;
    }

    /// <summary>
    /// Lets the subclass provide a different error message, based on the situation.
    /// 
    /// Chooses the ErrorMessageText or NoLabelErrorMessage.
    /// </summary>
    /// <returns></returns>
    public override string SelectErrorMessage()
    {
      // The no-label message is used only when the failing date has an empty label and the
      // looked-up text is not empty. Otherwise the normal message is used, with {DATELABEL} filled
      // in.
      if (((UnselectableDatesCondition)Condition).SpecialDatesLabel.Length == 0)
      {
        string lSt = GetLookedUpNoLabelErrorMessage();
        if (lSt.Length > 0)
        {
          return lSt;
        }
      }
      return GetLookedUpErrorMessage();
    }

    /// <summary>
    /// Lets the subclass provide a different error message, based on the situation.
    /// Chooses the SummaryErrorMessageText or NoLabelSummaryErrorMessage.
    /// </summary>
    /// <returns></returns>
    public override string SelectSummaryMessage()
    {
      // Same choice as SelectErrorMessage, applied to the summary messages.
      if (((UnselectableDatesCondition)Condition).SpecialDatesLabel.Length == 0)
      {
        string lSt = GetLookedUpNoLabelSummaryErrorMessage();
        if (lSt.Length > 0)
        {
          return lSt;
        }
      }
      return GetLookedUpSummaryErrorMessage();
    }

    /// <summary>
    /// This overloaded method adds support for the {DATELABEL} token, which reports SpecialDateLabel
    /// </summary>
    /// <param name="pMsg"></param>
    /// <param name="pApplyAllTokens"></param>
    /// <param name="pMessageType"></param>
    /// <returns></returns>
    public override string ReplaceMessageTokens(string pMsg, bool pApplyAllTokens, MessageType pMessageType)
    {
      // Base tokens are replaced first, and {DATELABEL} is handled afterwards.
      pMsg = base.ReplaceMessageTokens(pMsg, pApplyAllTokens, pMessageType);
      UnselectableDatesCondition lCondition = (UnselectableDatesCondition)Condition;

      // On the server, {DATELABEL} becomes the label from the last failed evaluation, and an empty
      // label leaves nothing in its place. For the client, the token is passed through unchanged.
      if (!pApplyAllTokens)
      {
       	// Client-Side. Leave the token for the client-side code to replace.
        pMsg = ReplaceMessageToken(pMsg, "{DATELABEL}", "{DATELABEL}", TokenType.Runtime, pMessageType);
      }
      else
        pMsg = ReplaceMessageToken(pMsg, "{DATELABEL}", lCondition.SpecialDatesLabel, TokenType.Runtime, pMessageType);

      return pMsg;
   }
   
    public override void DescribeTokens(NameValueCollection pTokens)
    {
      base.DescribeTokens(pTokens);
      // This description is what lists {DATELABEL} among the available tokens.
      pTokens.Add("{DATELABEL}", "The Label property from the SpecialDate that generated the error.");
    }

  }

}
