/*
 * Supplies a condition whose result never depends on data: EvaluateCondition and the client script
 * both use the Result flag, which defaults to true. An optional related control can be attached
 * through a connection that is created the first time RelatedControlConnection, RelatedControlID
 * or RelatedControl is read. Once that connection exists, GetDataConnections reports it, and
 * DefineProperties passes the control's client ID to the script when the control resolves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarlaNia.DES
{
  /// <summary>
  /// Provides a constant true or false value, linked to another control.
  /// </summary>
  public class FixedResultCondition : BaseCondition
  {
    // Local variables
    protected bool                  fResult = true;
    /// <summary>
    /// Stays null until RelatedControlConnection is read, which lets GetDataConnections tell
    /// whether a related control was ever touched.
    /// </summary>
    protected ControlConnection     fRelatedControlConnection;


    #region Result
    [Category("Condition")]
    [DefaultValue(true)]
    [Description("When true, the Evaluation function indicates 'success'; false indicates 'failed'.")]
    public virtual bool Result {
      get { return fResult; }
      set { fResult = value; }
    }
    #endregion
    #region RelatedControlID
    [NotifyParentProperty(true)]
    [Description("An ID to another control that contains the data your condition evaluates. It is optional. It must be in the same or a parent naming container.")]
    [DefaultValue("")]
    [Editor(typeof(ControlConnectionTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [Category("Behavior")]
    public virtual String RelatedControlID
    {
      get { return RelatedControlConnection.ControlID; }
      set { RelatedControlConnection.ControlID = value; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public virtual Control RelatedControl
    {
      get { return RelatedControlConnection.ControlInstance; }
      set { RelatedControlConnection.ControlInstance = value; }
    }


    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public ControlConnection RelatedControlConnection
    {
      get {
        // Created lazily with Owner.ID as its property name and no parent naming object, so Owner
        // must be set before the first read or the Owner.ID access fails.
        if (fRelatedControlConnection == null)
          fRelatedControlConnection = new ControlConnection(Owner, true, Owner.ID,
             null);
       return fRelatedControlConnection;
      }

    }
    #endregion

    public override String InitFunctionName
    {
      get
      {
        return "DES_InitOneFldCond";
      }
    }


    protected override String EvalFunctionName {
      get {
        return "DES_EvalFixed";
      }
    }

    protected internal override int ProductLicense {
      get { return 1; }
    }

    /// <summary>
    /// Evaluates the condition and returns its state.
    /// </summary>
    public override int EvaluateCondition()
    {
      // The related control plays no part here: false maps to IsEvaluatedFalse and true to
      // IsEvaluatedTrue.
      if (fResult == false) return BaseCondition.IsEvaluatedFalse;
      return BaseCondition.IsEvaluatedTrue;
    }

    protected override void DefineProperties(ScriptBuilder pScriptBuilder)
    {
      base.DefineProperties(pScriptBuilder);
      // The script receives the flag as a number, 1 for true and 0 for false; IDToEval is added
      // only when a related control instance resolves.
      pScriptBuilder.RegisterValue("Res", fResult ? 1 : 0);
      if (RelatedControl != null)
        pScriptBuilder.RegisterValue("IDToEval", RelatedControl.ClientID);


    }

    // Similar to our ControlToEvalConnection, but it is optional.
    public override void GetDataConnections(List<BaseDataConnection> pConnections,
          bool pSearchEverywhere)
    {
      base.GetDataConnections(pConnections, pSearchEverywhere);
      // Reads the field rather than the property, so asking for connections never creates an empty
      // one.
      if (fRelatedControlConnection != null)
        pConnections.Add(RelatedControlConnection);
    }

#region INamingObject implementation
    public override String GetControlID(int pIndex)
    {
      // Only index 0 maps to the related control; an unset ID or any other index yields an empty
      // string. Reading RelatedControlID here creates the connection if it did not exist yet.
      if (pIndex == 0 && this.RelatedControlID.Length > 0)
        return this.RelatedControlID;
      return "";
    }

    public override Control GetControl(int pIndex)
    {
      if (pIndex == 0) return this.RelatedControl;
      return null;
    }

    #endregion

  }
  }
