/*
 * Supplies the smart-tag panel for the page-wide security validator, whose designer derives
 * straight from BaseDESDesigner rather than the validator designer base. The action list adds
 * three headers, for fields, query string and cookies, to the base categories. It fills them with
 * property rows and with three method rows that open editors for the hidden-field, query-string
 * and cookie rules. Each editor call is bracketed by BeforePropertyChange and AfterPropertyChange.
 * HTMLTags is offered only for the two tag modes that use a list of exceptions.
 */
using System;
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
  public class PageSecurityValidatorDesigner : BaseDESDesigner
  {
    public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
    {
        return new PageSecurityValidatorDesignerActionList(pDesigner);
    }

    [ EditorBrowsable(EditorBrowsableState.Never) ]
    public class PageSecurityValidatorDesignerActionList : DESDesignerActionList
    {
      public PageSecurityValidatorDesignerActionList(BaseDESDesigner pDesigner) : base(pDesigner)
      {
      }
      
      /// <summary>
      /// The second argument of each header is its category key, "Visible", "Query" and "Cookies";
      /// the rows below must use the same keys to appear under these headings.
      /// </summary>
      protected override void  AddCategoryNames(DesignerActionItemCollection pItems)
      {
        base.AddCategoryNames(pItems);
        pItems.Add(new DesignerActionHeaderItem("Visible and Hidden Fields", "Visible"));
        pItems.Add(new DesignerActionHeaderItem("Query String Parameters", "Query"));
        pItems.Add(new DesignerActionHeaderItem("Cookies", "Cookies"));
      }
      
      /// <summary>
      /// Calls the base first so its rows are added before these; EnableSecurityReport and
      /// SlowDownRuleGroup have an empty category and so sit outside the three headers added above.
      /// </summary>
      protected override void AddPropertyItems(DesignerActionItemCollection pItems)
      {
        base.AddPropertyItems(pItems);
        pItems.Add(new DesignerActionPropertyItem("EnableSecurityReport", "Enable Security Report", "",
            "Allows this page to generate a Security Analysis Report. Use the Installation Guide to setup reports."));
        
        pItems.Add(new DesignerActionPropertyItem("DetectSQLInjection", "Detect SQL Injection",
            "Visible", "Detect SQL Injection attacks on visible and hidden fields, except those with a FieldSecurityValidator or in the HiddenFieldRules property."));
        
        pItems.Add(new DesignerActionPropertyItem("DetectScriptInjection", "Detect Script Injection",
            "Visible", "Detect Script Injection attacks on visible and hidden fields, except those with a FieldSecurityValidator" +
            " or in the HiddenFieldRules property."));
        
        pItems.Add(new DesignerActionPropertyItem("HTMLTagMode", 
            "HTMLTagMode", "Visible",
            "Determines whether the HTML tags are legal or not."));
        // Read at build time: HTMLTags appears only when HTMLTagMode is IllegalExceptTags or
        // LegalExceptTags, the same rule the field-level designer uses.
        if (((PageSecurityValidator)fControl).HTMLTagMode == GarlaNia.DES.Security.HTMLTagMode.IllegalExceptTags || 
              ((PageSecurityValidator)fControl).HTMLTagMode == GarlaNia.DES.Security.HTMLTagMode.LegalExceptTags)
          pItems.Add(new DesignerActionPropertyItem("HTMLTags",
              "HTMLTags", "Visible",
              "These HTML tags are used when HTMLTagMode is LegalHtmlTags or IllegalHtmlTags. Separate tag names with semicolons."));

        // The final false keeps this and the two other editor rows out of the designer verbs,
        // unlike the strings editor on the compare validator.
        pItems.Add(new DesignerActionMethodItem(this, "EditHiddenFields", "Customize these rules on hidden fields",
            "Visible", "Rules to detect injection attacks and tampering on hidden fields.", false));

        pItems.Add(new DesignerActionMethodItem(this, "EditQueryString", "Rules for query string parameters",
            "Query", "Rules to detect injection attacks and tampering on query string parameters.", false));

        pItems.Add(new DesignerActionPropertyItem("NoChangesToQueryString", "No changes to the query string",
            "Query", "Detect changes to the QueryString after post back."));

        pItems.Add(new DesignerActionPropertyItem("DetectInjectionSymbolsInQueryString", "Detect injection symbols",
            "Query", "Look at the entire query string for any of these symbols: <, >, single quote, and --."));        

        pItems.Add(new DesignerActionMethodItem(this, "EditCookieRules", "Rules for Cookies",
            "Cookies", "Rules to detect injection attacks and tampering on cookies.", false));

        pItems.Add(new DesignerActionPropertyItem("SlowDownRuleGroup", "SlowDownRuleGroup", "",
            "When using the Slow Down Mode feature, this defines which rule group is associated with this page."));
      }
      public bool EnableSecurityReport
      {
        // The cast requires the designed component to be a PageSecurityValidator; every getter
        // here throws InvalidCastException otherwise.
        get { return ((PageSecurityValidator)fControl).EnableSecurityReport; }
        set { SetPropertyValue(fControl, "EnableSecurityReport", value); }
      }

      public bool DetectSQLInjection
      {
          get { return ((PageSecurityValidator)fControl).DetectSQLInjection; }
          set { SetPropertyValue( fControl, "DetectSQLInjection", value ); }
      }
      public bool DetectScriptInjection
      {
          get { return ((PageSecurityValidator)fControl).DetectScriptInjection; }
          set { SetPropertyValue(fControl, "DetectScriptInjection", value); }
      }

      public GarlaNia.DES.Security.HTMLTagMode HTMLTagMode
      {
        get { return ((PageSecurityValidator)fControl).HTMLTagMode; }
        set { SetPropertyValue(fControl, "HTMLTagMode", value); }
      }

      public string HTMLTags
      {
        get { return ((PageSecurityValidator)fControl).HTMLTags; }
        set { SetPropertyValue(fControl, "HTMLTags", value); }
      }      
      /// <summary>
      /// Opens the editor for HiddenFieldRules only if BeforePropertyChange returns true, and calls
      /// AfterPropertyChange only after such an edit; EditQueryString and EditCookieRules follow
      /// the same pattern for their rule collections.
      /// </summary>
      public void EditHiddenFields()
      {
        if (BeforePropertyChange(fControl))
        {
          RunUITypeEditor.EditValue(fDesigner, fControl, "HiddenFieldRules");
          AfterPropertyChange(fControl);
        }
      }

      public void EditQueryString()
      {
        if (BeforePropertyChange(fControl))
        {
          RunUITypeEditor.EditValue(fDesigner, fControl, "QueryStringRules");
          AfterPropertyChange(fControl);
        }
      }

      public bool NoChangesToQueryString
      {
        get { return ((PageSecurityValidator)fControl).NoChangesToQueryString; }
        set { SetPropertyValue(fControl, "NoChangesToQueryString", value); }
      }

      public bool DetectInjectionSymbolsInQueryString
      {
        get { return ((PageSecurityValidator)fControl).DetectInjectionSymbolsInQueryString; }
        set { SetPropertyValue(fControl, "DetectInjectionSymbolsInQueryString", value); }
      }

      /// <summary>
      /// Cookie rules sit alone under the Cookies header and are opened through the same guarded
      /// editor call.
      /// </summary>
      public void EditCookieRules()
      {
        if (BeforePropertyChange(fControl))
        {
          RunUITypeEditor.EditValue(fDesigner, fControl, "CookieRules");
          AfterPropertyChange(fControl);
        }
      }

      /// <summary>
      /// Takes the rule group name as plain text; nothing here checks it against existing groups.
      /// </summary>
      public string SlowDownRuleGroup
      {
        get { return ((PageSecurityValidator)fControl).SlowDownRuleGroup; }
        set { SetPropertyValue(fControl, "SlowDownRuleGroup", value); }
      }

    }  // PageSecurityValidatorDesignerActionList
  }  // PageSecurityValidatorDesigner
}
