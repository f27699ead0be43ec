/*
 * Supplies the smart-tag panel for the per-field security validator. The action list adds
 * Condition rows for SQL and script injection detection, the SQL detection level and the HTML tag
 * mode. It also adds Behavior rows choosing how each kind of detection is reported. HTMLTags is
 * offered only for the two tag modes that use a list of exceptions. Every property reads from the
 * designed control cast to FieldSecurityValidator and writes back by name through
 * SetPropertyValue.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Drawing.Design;



using System.Data.Design;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace GarlaNia.DES
{
  [ EditorBrowsable(EditorBrowsableState.Never) ]
  public class FieldSecurityValidatorDesigner : BaseValidatorDesigner
  {
    public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
    {
        return new FieldSecurityValidatorDesignerActionList(pDesigner);
    }

    [ EditorBrowsable(EditorBrowsableState.Never) ]
    public class FieldSecurityValidatorDesignerActionList : BaseValidatorDesigner.BaseValidatorDesignerActionList
    {
      public FieldSecurityValidatorDesignerActionList(BaseDESDesigner pDesigner) : base(pDesigner)
      {
      }
      
      /// <summary>
      /// Each member-name string must match a public property of this list, which the panel binds
      /// to by name.
      /// </summary>
      protected override void AddConditionProperties(DesignerActionItemCollection pItems)
      {
        pItems.Add(new DesignerActionPropertyItem("DetectSQLInjection", "Detect SQL Injection",
            "Condition", "Enables detection of SQL Injection attacks."));        
        pItems.Add(new DesignerActionPropertyItem("SQLDetectionLevel", "SQL detection level",
            "Condition", "Determines how aggressive testing for SQL injection is. Unless SQL keywords are supported in your field, set this to High."));        
        pItems.Add(new DesignerActionPropertyItem("DetectScriptInjection", "Detect Script Injection",
            "Condition", "Enables detection of Script Injection attacks."));
        
        pItems.Add(new DesignerActionPropertyItem("HTMLTagMode", 
            "HTMLTagMode", "Condition",
            "Determines whether the HTML tags are legal or not."));
        // HTMLTags is listed only when HTMLTagMode is IllegalExceptTags or LegalExceptTags; with
        // any other mode the row is left out, since the mode is read each time the items are
        // built.
        if (((FieldSecurityValidator)fControl).HTMLTagMode == GarlaNia.DES.Security.HTMLTagMode.IllegalExceptTags || 
              ((FieldSecurityValidator)fControl).HTMLTagMode == GarlaNia.DES.Security.HTMLTagMode.LegalExceptTags)
          pItems.Add(new DesignerActionPropertyItem("HTMLTags",
              "HTMLTags", "Condition",
              "These HTML tags are used when HTMLTagMode is LegalHtmlTags or IllegalHtmlTags. Separate tag names with semicolons."));

        // The two reporting rows go under Behavior rather than Condition, separating what is
        // detected from how it is reported.
        pItems.Add(new DesignerActionPropertyItem("SQLCommunicationMode", "Report SQL Injection attempts",
            "Behavior", "(Propertyname: SQLCommunicationMode) Indicate if SQL Injection errors are reported: to the user, to the LogAndRespond engine or both."));
        pItems.Add(new DesignerActionPropertyItem("ScriptCommunicationMode", "Report Script Injection attempts",
            "Behavior", "(Propertyname: ScriptCommunicationMode) Indicate if Script Injection errors are reported: to the user, to the LogAndRespond engine or both. "));
      }

      public bool DetectSQLInjection
      {
        // Throws InvalidCastException if the designed component is not a FieldSecurityValidator;
        // every getter in this list has the same requirement.
        get { return ((FieldSecurityValidator)fValidator).DetectSQLInjection; }
        set { SetPropertyValue( fValidator, "DetectSQLInjection", value ); }
      }

      public GarlaNia.DES.Security.SQLDetectionLevel SQLDetectionLevel
      {
        get { return ((FieldSecurityValidator)fValidator).SQLDetectionLevel; }
        set { SetPropertyValue(fValidator, "SQLDetectionLevel", value); }
      }

      public bool DetectScriptInjection
      {
          get { return ((FieldSecurityValidator)fValidator).DetectScriptInjection; }
          set { SetPropertyValue(fValidator, "DetectScriptInjection", value); }
      }

      /// <summary>
      /// Changing this value decides whether the HTMLTags row appears the next time
      /// AddPropertyItems runs.
      /// </summary>
      public GarlaNia.DES.Security.HTMLTagMode HTMLTagMode
      {
        get { return ((FieldSecurityValidator)fControl).HTMLTagMode; }
        set { SetPropertyValue(fControl, "HTMLTagMode", value); }
      }

      public string HTMLTags
      {
        get { return ((FieldSecurityValidator)fControl).HTMLTags; }
        set { SetPropertyValue(fControl, "HTMLTags", value); }
      }
      /// <summary>
      /// Both reporting properties use the same CommunicationMode type, so SQL and script reports
      /// can be routed separately.
      /// </summary>
      public CommunicationMode SQLCommunicationMode
      {
        get { return ((FieldSecurityValidator)fControl).SQLCommunicationMode; }
        set { SetPropertyValue(fControl, "SQLCommunicationMode", value); }
      }

      public CommunicationMode ScriptCommunicationMode
      {
        get { return ((FieldSecurityValidator)fControl).ScriptCommunicationMode; }
        set { SetPropertyValue(fControl, "ScriptCommunicationMode", value); }
      }
    }  // FieldSecurityValidatorDesignerActionList
  }  // FieldSecurityValidatorDesigner
}
