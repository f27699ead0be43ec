/*
 * Supplies a condition over up to two controls whose rule is defined outside this class. Its own
 * server-side EvaluateCondition only throws a DESException that names the ServerCondition handler.
 * EnsureControlConnections lazily builds both connections as CustomConditionControlConnection
 * objects, which accept any control except validators and field state controllers. DescribeBody
 * turns whichever controls are described into a short "uses ..." phrase.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace GarlaNia.DES
{
  [Description("You define the evaluation rules. On the server side, programmatically define the ServerCondition event. On the client-side, use the CustomEvalFunctName property.")]
  public class CustomCondition : BaseTwoFieldCondition
  {
    #region Constructors
    public CustomCondition() {}
    public CustomCondition(Control pOwner) : base(pOwner)
    {
    }

    public CustomCondition(String pControlIDToEvaluate,
             String pSecondControlIDToEvaluate) : 
      base(pControlIDToEvaluate, pSecondControlIDToEvaluate)
    {
    }
    public CustomCondition(Control pOwner, String pControlIDToEvaluate,
              String pSecondControlIDToEvaluate) :
      base(pOwner, pControlIDToEvaluate, pSecondControlIDToEvaluate)
    {
    }
    public CustomCondition(Control pOwner, Control pControlToEvaluate,
           Control pSecondControlToEvaluate) :
      base(  pOwner, pControlToEvaluate, pSecondControlToEvaluate)
    {
    }
    #endregion


    protected internal override int ProductLicense
    {
      get { return 0; }
    }

    /// <summary>
    /// Evaluates the condition and returns its state. If unable to evaluate,
    /// an exception is thrown.
    /// </summary>
    public override int EvaluateCondition()
    {
      // No evaluation happens here. Every call ends in this exception, whose text is GetName()
      // followed directly by "ServerCondition event handler."
      throw new DESException("You must assign the " + GetName() + "ServerCondition event handler.");
    }

    protected override void EnsureControlConnections()
    {
      // Each connection is created only while its field is still null, so an existing connection
      // and its settings survive repeated calls. Both pass true for the allow-no-control flag,
      // which keeps either control optional.
      if (fControlToEvaluateConnection == null)
        fControlToEvaluateConnection = new CustomConditionControlConnection(Owner, true,
            "ControlIDToEvaluate", this);
      if (fSecondControlToEvaluateConnection == null)
        fSecondControlToEvaluateConnection = new CustomConditionControlConnection(Owner, true,
          "SecondControlIDToEvaluate", this);
    }


    protected override String DescribeBody()
    {
      String lsControlEval = DescribeControlToEvaluate();
      String lsSecondControlEval = DescribeSecondControlToEvaluate();
      // With only the second control described as "B" the result is "uses B"; with both described
      // as "A" and "B" it is "uses A and B".
      if (lsControlEval.Length>0 || lsSecondControlEval.Length > 0) {
        String lsBody = "";
        if (lsControlEval.Length>0)
          lsBody = "uses " + lsControlEval;
        if (lsSecondControlEval.Length>0) {
          if (lsBody.Length>0)
            lsBody += " and ";
          else
            lsBody = "uses ";
          lsBody += lsSecondControlEval;
        }
        return lsBody;

      } else
      {
        return "No ControlIDToEvaluate properties are set";
      }
    }
  }

  public class CustomConditionControlConnection : ControlConnection
  {
   public CustomConditionControlConnection(Control pOwner, bool pAllowNoControl,
        String pPropertyName, INamingObject pParentNamingObject) :
        base(pOwner, pAllowNoControl, pPropertyName, pParentNamingObject)
   {
   }

   public override bool IsValidControl(Control pControl)
   {
     // Validators and BaseFieldStateController instances are refused as evaluated controls; every
     // other control is accepted.
     if (pControl is BaseValidator || pControl is BaseFieldStateController) return false;
     return true;
   }
  }
}
