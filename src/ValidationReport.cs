using System;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;

namespace GarlaNia.DES
{
  /// <summary>
  /// Reports the validators of the page and their state. DESPage creates it through its
  /// ValidationReport property, and writes the report at the end of the page into the Literal or
  /// Label passed to OutputDescription. DebugManager shows the same report.
  /// </summary>
  public class ValidationReport
  {
    private Literal fOutputLiteral;
    private Label fOutputLabel;

    /// <summary>
    /// Creates the report. DESPage.ValidationReport does this.
    /// </summary>
    public ValidationReport()
    {
    }

    /// <summary>
    /// Describes the validators of the current page: whether the page validated and is valid, and
    /// for each validator its group, whether it is enabled, whether it is valid, its condition and
    /// the condition's last evaluation.
    /// </summary>
    public static string Describe()
    {
      DESPage lPage = Globals.Page;
      StringBuilder lResult = new StringBuilder();

      lResult.Append("<h3>Validation</h3>");
      lResult.Append("Validated: " + lPage.HasValidated.ToString() + "<br />");
      lResult.Append("IsValid: " + lPage.IsValid.ToString() + "<br />");

      lResult.Append("<br /><h3>Validators on the page</h3>");
      if (lPage.Validators.Count == 0)
      {
        lResult.Append("<i>None</i><br />");
        return lResult.ToString();
      }
      lResult.Append("<table border='1'><tr><th>UniqueID</th><th>Type</th><th>Group</th><th>Enabled</th>");
      lResult.Append("<th>IsValid</th><th>Condition</th><th>Last evaluation</th><th>ErrorMessage</th></tr>");
      foreach (BaseAnyValidator lValidator in lPage.Validators)
      {
        lResult.Append("<tr><td>");
        lResult.Append(lValidator.UniqueID);
        lResult.Append("</td><td>");
        lResult.Append(lValidator.GetType().Name);
        lResult.Append("</td><td>");
        lResult.Append(lValidator.Group.Length > 0 ? HttpUtility.HtmlEncode(lValidator.Group) : "&nbsp;");
        lResult.Append("</td><td>");
        lResult.Append(lValidator.Enabled.ToString());
        lResult.Append("</td><td>");
        // An invalid validator is shown in red.
        if (lValidator.IsValid)
          lResult.Append("True");
        else
          lResult.Append("<span style='color:red;'>False</span>");
        lResult.Append("</td><td>");
        BaseCondition lCondition = lValidator.ValidatorAction.Condition;
        if (lCondition != null)
        {
          lResult.Append(lCondition.GetType().Name);
          lResult.Append("</td><td>");
          lResult.Append(DescribeEvaluateResult(lCondition.LastEvaluateResult));
        }
        else
          lResult.Append("&nbsp;</td><td>&nbsp;");
        lResult.Append("</td><td>");
        string lErrorMessage = lValidator.ErrorMessage;
        lResult.Append(lErrorMessage.Length > 0 ? HttpUtility.HtmlEncode(lErrorMessage) : "&nbsp;");
        lResult.Append("</td></tr>");
      }
      lResult.Append("</table>");
      return lResult.ToString();
    }

    /// <summary>
    /// Names a result of BaseCondition.Evaluate.
    /// </summary>
    private static string DescribeEvaluateResult(int pResult)
    {
      switch (pResult)
      {
        case BaseCondition.EVALUATE_TRUE:
          return "Match";
        case BaseCondition.EVALUATE_FALSE:
          return "No match";
        default:
          return "Cannot evaluate or not evaluated";
      }
    }

    /// <summary>
    /// Uses this literal control to write the report when the page renders. The contents of the
    /// literal after Render are not changed.
    /// </summary>
    public void OutputDescription(Literal pLiteral)
    {
      fOutputLiteral = pLiteral;
    }

    /// <summary>
    /// Uses this label control to write the report when the page renders. The contents of the
    /// label after Render are not changed.
    /// </summary>
    public void OutputDescription(Label pLabel)
    {
      fOutputLabel = pLabel;
    }

    /// <summary>
    /// Writes the report into the Literal or Label given to OutputDescription. A Literal takes
    /// priority over a Label, and a hidden control gets nothing.
    /// </summary>
    internal void OutputDescriptionToPage()
    {
      if (fOutputLiteral != null)
      {
        if (fOutputLiteral.Visible)
          fOutputLiteral.Text = "<br />" + Describe();
        return;
      }
      if (fOutputLabel != null)
      {
        if (fOutputLabel.Visible)
          fOutputLabel.Text = "<br />" + Describe();
        return;
      }
    }
  }
}
