using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Specialized;
using System.Text.RegularExpressions;

using System.Web;
using System.Web.UI;

using GarlaNia.DES.Security;
using System.Drawing.Design;

namespace GarlaNia.DES
{
  /// <summary>
  /// Evaluates the HTTP request for security concerns.
  /// </summary>
  public class PageSecurityCondition : BaseCondition
  {
    //--- Fields ---
    protected  bool fNoChangesToQueryString;
    protected  bool fDetectSQLInjection = true;
    protected  bool fDetectScriptInjection = true;
    protected GarlaNia.DES.Security.HTMLTagMode fHTMLTagMode = HTMLTagMode.IllegalExceptTags;

    protected  string fHTMLTags = "";
    protected  bool fDetectInjectionSymbolsInQueryString = true;
    protected  bool fDetectDatabaseElementNamesInQueryString = true;

    protected  GarlaNia.DES.Security.InputElementRules fQueryStringRules;
    protected GarlaNia.DES.Security.InputElementRules fCookieRules;
    protected GarlaNia.DES.Security.InputElementRules fHiddenFieldRules;

    #region constructors

    /// <summary>
    /// constructor.
    /// </summary>
    public PageSecurityCondition()
    {
    }
    /// <summary>
    /// constructor.
    /// </summary>
    /// <param name="pOwner"></param>
    public PageSecurityCondition(Control pOwner)
      : base(pOwner)
    {
    }
    /// <summary>
    /// constructor.
    /// </summary>
    public PageSecurityCondition( Control pOwner, bool pDetectSQLInjection, bool pDetectScriptInjection, 
      GarlaNia.DES.Security.HTMLTagMode pHTMLTagMode, string pHTMLTags, bool pNoChangesToQueryString
      ) : base(pOwner)
    {
      DetectSQLInjection = pDetectSQLInjection;
      DetectScriptInjection = pDetectScriptInjection;
      HTMLTagMode = pHTMLTagMode;
      HTMLTags = pHTMLTags;
      NoChangesToQueryString = pNoChangesToQueryString;
    }
    #endregion constructors

    #region properties

    /// <summary>
    /// Looks for attempts to perform a SQL injection on the visible or hidden fields, not in FieldSecurityValidators and HiddenFieldRules.
    /// </summary>
    [Category("Visible and Hidden Fields"),
    Description("Use this to detect SQL Injection attacks on visible and hidden fields, except those with a FieldSecurityValidator or in the HiddenFieldRules property."),
    DefaultValue(true)]
    public virtual bool DetectSQLInjection
    { 
      get { return fDetectSQLInjection; }
      set { fDetectSQLInjection = value; }
    }
    
    /// <summary>
    /// Looks for attempts to perform a script injection on the visible or hidden fields not in FieldSecurityValidators and HiddenFieldRules.
    /// </summary>
    [Category("Visible and Hidden Fields"),
    Description("Use this to detect Script Injection attacks on visible and hidden fields, except those with a FieldSecurityValidator or in the HiddenFieldRules property."),
    DefaultValue(true)]
    public virtual bool DetectScriptInjection
    { 
      get { return fDetectScriptInjection; }
      set { fDetectScriptInjection = value; }
    }

    /// <summary>
    /// Determines how AttackDetector uses the HTMLTags property.
    /// </summary>
    [Category("Visible and Hidden Fields"),
    Description("When looking for script injection, determines whether HTML tags in the text are legal or illegal. Determines how the HTMLTags property is used."),
    DefaultValue(GarlaNia.DES.Security.HTMLTagMode.IllegalExceptTags)]
    public virtual GarlaNia.DES.Security.HTMLTagMode HTMLTagMode
    {
      get { return fHTMLTagMode; }
      set { fHTMLTagMode = value; }
    }

    /// <summary>
    /// Used when HTMLTag mode is set to IllegalExceptTags to define the list of legal tags.
    /// </summary>
    [Category("Visible and Hidden Fields"),
    Description("When detecting script injection attacks, this can contain a list of HTML tag names. The HTMLTagMode property determines how to use this property. Omit the < and > characters. Separate each with semicolons."),
    DefaultValue("")] 
    public virtual string HTMLTags
    {
      get { return fHTMLTags; }
      set { fHTMLTags = value.ToLower(); }
    }

    /// <summary>
    /// Controls the use of the ViewState to determine the QueryString did not change perviously
    /// </summary>
    [Category("Query String Parameters"), 
    Description("Detect changes to the QueryString after post back. Requires the ViewState to be enabled."), 
    DefaultValue(false)]
    public virtual bool NoChangesToQueryString
    {
      get { return fNoChangesToQueryString; }
      set { fNoChangesToQueryString = value; }
    }


    /// <summary>
    /// defaultvalue: true
    /// </summary>
    [Category("Query String Parameters"), 
    Description("Look at the entire querystring for any of these symbols: <, >, single quote, and --. Still consider using the QueryStringRules property on individual parameters for addition protection."), 
    DefaultValue(true)]
    public virtual bool DetectInjectionSymbolsInQueryString
    {
      get { return fDetectInjectionSymbolsInQueryString; }
      set { fDetectInjectionSymbolsInQueryString = value; }
    }


    /// <summary>
    /// When true, look at the entire query string for any value defined in the &lt;databaseelementnames&gt; node 
    /// of the master.config file and report an error if found.
    /// defaultvalue: true
    /// </summary>
    [Category("Query String Parameters"),
    Description("When true, look at the entire query string for any value defined in the <databaseelementnames> node of the master.config file and report an error if found."),
    DefaultValue(true)]
    public virtual bool DetectDatabaseElementNamesInQueryString
    {
      get { return fDetectDatabaseElementNamesInQueryString; }
      set { fDetectDatabaseElementNamesInQueryString = value; }
    }


    /// <summary>
    /// Rules to detect injection and tampering on the query string parameters.
    /// </summary>
    [Category("Query String Parameters"), 
    PersistenceMode (PersistenceMode.InnerProperty),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
    TypeConverter( typeof(InputElementRulesCollectionConverter)),
    Description("Rules to detect injection attacks and tampering on query string parameters. If the parameter is not defined here, it is not validated."),
    Editor(typeof(GarlaNia.DES.Security.ParameterRulesEditor), typeof(System.Drawing.Design.UITypeEditor)), 
    MergableProperty(false)]
    public virtual GarlaNia.DES.Security.InputElementRules QueryStringRules
    {
      get {
        if (fQueryStringRules == null) {
          fQueryStringRules = new GarlaNia.DES.Security.InputElementRules(typeof(GarlaNia.DES.Security.ParameterRule));
        }
        return fQueryStringRules;
      }
    }
    /// <summary>
    /// Rules to detect injection and tampering on the cookies.
    /// </summary>
    [Category("Cookies"),
    PersistenceMode (PersistenceMode.InnerProperty),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
    TypeConverter( typeof(InputElementRulesCollectionConverter)),
    Description("Rules to detect injection attacks and tampering on cookies. If the cookie is not defined here, it is not validated."),
    Editor(typeof(GarlaNia.DES.Security.CookieRulesEditor), typeof(System.Drawing.Design.UITypeEditor)), 
    MergableProperty(false)]
    public virtual GarlaNia.DES.Security.InputElementRules CookieRules
    {
      get {
        if (fCookieRules == null) {
          fCookieRules = new GarlaNia.DES.Security.InputElementRules(typeof(GarlaNia.DES.Security.CookieRule));
        }
        return fCookieRules;
      }
    }
    /// <summary>
    /// Rules to detect injection and tampering on the hidden fields created by ASP.NET controls. 
    /// </summary>
    [Category("Visible and Hidden Fields"), 
    PersistenceMode(PersistenceMode.InnerProperty),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
    TypeConverter( typeof(InputElementRulesCollectionConverter)),
    Description("Rules to detect injection attacks and tampering on hidden fields. If the field is not defined here, the Condition provides default properties."),
    Editor(typeof(GarlaNia.DES.Security.HiddenFieldRulesEditor), typeof(System.Drawing.Design.UITypeEditor)), 
    MergableProperty(false)]
    public virtual GarlaNia.DES.Security.InputElementRules HiddenFieldRules
    {
      get {
        if (fHiddenFieldRules == null) {
          fHiddenFieldRules = new GarlaNia.DES.Security.InputElementRules(typeof(GarlaNia.DES.Security.HiddenFieldRule));
        }
        return fHiddenFieldRules;
      }
    }

    //=== INTERNAL PROPERTIES ===

    /// <summary>
    /// Identifies the product for the Free and Trial Edition licensing test
    /// </summary>
    protected internal override int ProductLicense
    {
      get { return 5; }
    }
    #endregion properties


    #region methods


    #region static methods

    /// <summary>
    /// Adds a unique id that are part of FieldSecurityValidators that need to be removed from the HTTP Request. 
    /// Saves time when validating the HTTP Request.
    /// </summary>
    /// <param name="pUniqueID">Unique ID of the control's validated by a FieldSecurityValidator.</param>
    public static void IgnoreUniqueID(string pUniqueID)
    {
      // The list lives in the page's Items collection, so it is shared by every condition on the
      // same request and starts empty on each request.
      DESPage p = Globals.Page;
      AutoSortArrayList list = null;
      // Created on first use so callers never have to set the list up beforehand.
      if (p.Items["PSC_UniqueIDs"] == null) {
        list = new AutoSortArrayList(true);
        p.Items["PSC_UniqueIDs"] = list;
      } else {
        list = (AutoSortArrayList)p.Items["PSC_UniqueIDs"];
      }
      // Entries are stored lower case, so lookups elsewhere must lower-case the key before
      // searching.
      try {
        list.Add(pUniqueID.ToLower());
      }
      catch (Exception) {
        // do nothing
      }
    }

    /// <summary>
    /// For PageSecurityCondition or other Conditions that need to know what other conditions are registered.
    /// Registers the ISecurityCondition so PageSecurityCondition can optimize its performance.
    /// </summary>
    public static void RegisterSecurityCondition(BaseCondition pCondition)
    {
      // Conditions register themselves in the page's Items collection so PrepareBody can later
      // find every FieldSecurityCondition on the same page.
      DESPage p = Globals.Page;
      ArrayList list = null;
      if (p.Items["PSV_Cond"] == null) {
        list = new ArrayList();
        p.Items["PSV_Cond"] = list;
      } else {
        list = (ArrayList)p.Items["PSV_Cond"];
      }
      // Duplicates are not filtered here; the same condition added twice appears twice in the
      // list.
      list.Add(pCondition);
    }

    #endregion static methods


    /// <summary>
    /// Prepares the condition for running. This only occurs ONCE, not every time
    /// the validator is run. 
    /// </summary>
    protected override void PrepareBody()
    {
      base.PrepareBody ();
      // Hidden field rules need the same owner as this condition before they can evaluate against
      // the page.
      foreach (GarlaNia.DES.Security.HiddenFieldRule rule in HiddenFieldRules) {
        rule.Owner = Owner;
      }
      {
        // we have to convert UniqueID to ClientID. Just once.
        ArrayList list = null;
        // The "PSV_ConvertedIDs" marker makes this block run once per request even when several
        // PageSecurityConditions are on the page, so the shared ignore list is built only once.
        if (Globals.Page.Items["PSV_ConvertedIDs"]==null) {
          // Find all FieldSecurityConditions and FieldSecurityValidators that need to be 
          // completely removed from the HTTP Request.
          list = (ArrayList)Globals.Page.Items["PSV_Cond"];
          if (list!=null) {
            // Each control evaluated by a field-level condition is added to the ignore list so the
            // page-wide scan does not check that field a second time.
            foreach(BaseCondition ci in list) {
              if (ci is FieldSecurityCondition) {
                FieldSecurityCondition fsc = (FieldSecurityCondition)ci;
                if (fsc.Owner is FieldSecurityValidator) {
                  // When IgnoreUniqueID throws here, it is reported as a second validator on the
                  // same control, and the exception names both the validator and the control.
                  try {
                    IgnoreUniqueID(((FieldSecurityValidator)fsc.Owner).ControlToEvaluate.UniqueID);
                  } catch (Exception) {
                    throw new DESException("You have two FieldSecurityValidators assigned to the same control. Only " +
                      "use one FieldSecurityValidator on a control. The FieldSecurityValidator that caused this error " + 
                      "is " + fsc.Owner.UniqueID + ". It refers to the control " + 
                      ((FieldSecurityValidator)fsc.Owner).ControlToEvaluate.UniqueID + ".");
                  }
                } else {
                  try {
                    IgnoreUniqueID(fsc.ControlToEvaluate.UniqueID);
                  } catch (Exception) {
                    throw new DESException("You have two FieldSecurityConditions assigned to the same control. Only " +
                      "use one FieldSecurityValidator on a control. The FieldSecurityCondition that caused this error " +       
                      "is in the validator " +fsc.Owner.UniqueID+ ". It refers to the control "+
                      fsc.ControlToEvaluate.UniqueID+".");
                  }
                }
              } // else ignore
            }
          }
          // These framework fields hold encoded state rather than user text, so scanning them
          // would only produce false matches.
          IgnoreUniqueID("__VIEWSTATE");  // never a field to check
          IgnoreUniqueID("DES_Group"); // never a field to check
          IgnoreUniqueID("__EVENTVALIDATION"); // this doesn't contain attacks
          // Fields covered by a hidden field rule are checked by that rule, so the general scan
          // skips them.
          foreach(GarlaNia.DES.Security.HiddenFieldRule hfr in HiddenFieldRules) {
            IgnoreUniqueID(hfr.GetUniqueID());
          }

          // The original query string is stored only on the first request, so later postbacks
          // compare against the value the page was first loaded with.
          if (NoChangesToQueryString && Owner.Page.IsPostBack==false && HttpContext.Current!=null) {
            ((BaseValidator)Owner).ViewStateMgr.ViewState.Add("QS",Owner.Page.Request.Url.Query);
          }
          // Setting the marker last means that if an exception is thrown above, the block runs
          // again on the next PrepareBody call in the same request.
          Globals.Page.Items.Add("PSV_ConvertedIDs", "");
        }
      }
    }

    /// <summary>
    /// Evaluates the condition any time the validator is run.
    /// Return 1 to make the validator valid.
    /// Return 0 to make the validator invalid.
    /// Return -1 to run the ClientScriptFunction.
    /// </summary>
    public override int EvaluateCondition()
    {
      // Set when the query string was confirmed unchanged on a postback, which lets the
      // per-parameter rules be skipped.
      bool queryStringRulesyMethodApplied = false;
      // Includes the leading "?" when present and is empty when there is no query string.
      string s = Owner.Page.Request.Url.Query;
      if (Owner.Page.IsPostBack) {
        // attacks in visible and hidden fields
        NameValueCollection nvcForm = Owner.Page.Request.Form;
        DESPage p = Globals.Page;
        AutoSortArrayList list = null;
        // The list exists only if something called IgnoreUniqueID during this request; null means
        // no field is skipped.
        if (p.Items["PSC_UniqueIDs"]!=null) {
          list = (AutoSortArrayList)p.Items["PSC_UniqueIDs"];
        }
        if (DetectSQLInjection || DetectScriptInjection)
        {
          // The first field that matches stops the scan, so only one attack is recorded per
          // evaluation.
          foreach (string szUniqueID in nvcForm.Keys)
          {
            // Keys are compared in lower case to match how IgnoreUniqueID stores them.
            if (szUniqueID == null)
              continue; // once you make an HTML table runat="server" it can generate bad fields with a key of null. We ignore it
            // skip fields that are part of validators
            if (list != null && list.IndexOf(szUniqueID.ToLower()) > -1)
              continue;

            string szValue = nvcForm[szUniqueID];
            if (DetectSQLInjection) {
              // Form fields are always checked at the High detection level; this level is not
              // configurable for fields.
              GarlaNia.DES.Security.AttackResults results = GarlaNia.DES.Security.Globals.FindSQLInjection(szValue, SQLDetectionLevel.High);
              if (results != null) {
                PageSecurityValidator.TrackAttack(new GarlaNia.DES.Security.AttackDetails(AttackType.SQLInjection, AttackInputType.Field, szUniqueID, szValue, results));
                return 0;
              }
            }
            if (DetectScriptInjection) {
              GarlaNia.DES.Security.AttackResults results = GarlaNia.DES.Security.Globals.FindScriptInjection(szValue, HTMLTagMode, HTMLTags);
              if (results != null) {
                PageSecurityValidator.TrackAttack(new GarlaNia.DES.Security.AttackDetails(AttackType.ScriptInjection, AttackInputType.Field, szUniqueID, szValue, results));
                return 0;
              } 
            }
          }
        }

        // check the hidden fields with rules
        foreach (GarlaNia.DES.Security.HiddenFieldRule hfr in HiddenFieldRules) {
          if (hfr.DetectProblems(Owner.Page, nvcForm[hfr.GetUniqueID()])) {
            return 0;
          }
        }
        // Check for NoChangesToQueryString
        // If we ignored the entire check of query string rules, then don't bother looking at
        // changes in the query string because its pointless.
        if (NoChangesToQueryString && Owner.Page.IsPostBack && ((BaseValidator)Owner).ViewStateMgr.ViewState["QS"] != null) {
          string curQueryString = (string)((BaseValidator)Owner).ViewStateMgr.ViewState["QS"];
          // This is an exact, case-sensitive string compare, so any change in order or encoding of
          // the parameters counts as a change.
          if (curQueryString != s) {
            PageSecurityValidator.TrackAttack(new GarlaNia.DES.Security.AttackDetails(AttackType.IllegalValue, AttackInputType.QueryString, "", s,
              new GarlaNia.DES.Security.AttackResults(2300, true, "Query string was changed.")));
            return 0;
          }
          // The query string matches the value already accepted on the first request, so the
          // per-parameter rules are skipped.
          queryStringRulesyMethodApplied = true;
        }
      }
      // always check the query string
      if (!queryStringRulesyMethodApplied) {
        // A parameter missing from the URL is passed as null, and each rule decides whether that
        // is a problem.
        foreach (GarlaNia.DES.Security.ParameterRule parameterRule in QueryStringRules) {
          if (parameterRule.DetectProblems(Owner.Page, Owner.Page.Request.QueryString[parameterRule.Name])) {
            return 0;
          }
        }
      }
      // The raw, still-encoded query string is scanned here, so encoded forms are matched rather
      // than decoded characters.
      if (s.Length>0) {
        // An encoded null byte rejects the request whatever the other settings are.
        if (s.IndexOf("%00") > -1) {
          PageSecurityValidator.TrackAttack(new GarlaNia.DES.Security.AttackDetails(AttackType.ScriptInjection, AttackInputType.QueryString, "", s, 
            new GarlaNia.DES.Security.AttackResults(1000, true, "Illegal null character '%00' in query string. Always indicates a script injection attack.")));
          return 0;
        }
        if (DetectInjectionSymbolsInQueryString) {
          // Matches encoded < and >, the full-width forms of < and > when they have been
          // double-encoded through "%25", a single quote, and "--". For example "?id=1--" matches
          // because of "--".
          string pattern = "%3C|%3E|%25uff1c|%25uff1e|'|\\-\\-";
          // IgnoreCase is needed so lower-case escapes such as "%3c" also match.
          if (Regex.IsMatch(s, pattern, RegexOptions.IgnoreCase)) {
            PageSecurityValidator.TrackAttack(new GarlaNia.DES.Security.AttackDetails(AttackType.IllegalValue, AttackInputType.QueryString, "", s,
              new GarlaNia.DES.Security.AttackResults(2301, true, "One of these symbols was found: < (=%3C), > (=%3E), ', --")));
            return 0;
          }
        }
        if (DetectDatabaseElementNamesInQueryString) {
          NameValueCollection nvcQS = Owner.Page.Request.QueryString;
          // The whole query string is logged as the value, and the matching parameter name is
          // given as the element name.
          foreach (string qsField in nvcQS.Keys) {
            string szValue = nvcQS[qsField];
            GarlaNia.DES.Security.AttackResults results = GarlaNia.DES.Security.Globals.DetectDatabaseElementNames(szValue);
            if (results != null) {
              PageSecurityValidator.TrackAttack(new GarlaNia.DES.Security.AttackDetails(AttackType.SQLInjection, AttackInputType.QueryString, qsField, s, results));
              return 0;
            }
          }
        }
      }

      // Check for injection attacks on Cookies. Must have a CookieRule, this doesn't do the "find 
      // attacks in code that can harm the page."
      foreach(GarlaNia.DES.Security.CookieRule cr in CookieRules) {
        HttpCookie cook = Owner.Page.Request.Cookies[cr.Name];
        // A cookie with subkeys is checked per entry and then as a whole. A cookie that is absent
        // reaches the else branch with a null value.
        if(cook != null && cook.HasKeys) {
          // These are considered Dictionary cookies. Grab the first determine that's invalid.
          foreach(string ckName in cook.Values) {
            if (cr.DetectProblems(Owner.Page, cook.Values[ckName])) {
              return 0;
            }
          } 
          // Whole-value injection checks run only when the rule's DetectInjection is set. Script
          // checks treat every HTML tag as illegal, whatever HTMLTagMode is on the page.
          string value = cook.Value;
          if (value != null && value.Length > 0) {
            if (cr.DetectInjection) {
              GarlaNia.DES.Security.AttackResults results = GarlaNia.DES.Security.Globals.FindSQLInjection(value, cr.SQLDetectionLevel);
              if (results != null) {
                PageSecurityValidator.TrackAttack(new GarlaNia.DES.Security.AttackDetails(AttackType.SQLInjection, AttackInputType.Cookie, cook.Name, value, results));
                return 0;
              }
              results = GarlaNia.DES.Security.Globals.FindScriptInjection(value, GarlaNia.DES.Security.HTMLTagMode.AllIllegal, "");
              if (results != null) {
                PageSecurityValidator.TrackAttack(new GarlaNia.DES.Security.AttackDetails(AttackType.ScriptInjection, AttackInputType.Cookie, cook.Name, value, results));
                return 0;
              }
            }
          }
        } else {
          // Considered a collection cookie
          string value = (cook != null ? cook.Value : null);
          // A missing cookie is passed as null, so each rule decides whether that is an error.
          if (cr.DetectProblems(Owner.Page, value)) {
            return 0;
          }
        }
      }
      // Reached only when no check above failed.
      return 1;
    }

    /// <summary>
    /// Provides text describing the condition.
    /// </summary>
    /// <returns></returns>
    protected override string DescribeBody()
    {
      string message = "";
      // Builds a summary for display, for example "Detect SQL Injection on fields, QueryString
      // changes".
      if (fDetectSQLInjection)
        message += "SQL Injection on fields";
      if (fDetectScriptInjection) {
        if ( message.Length > 0 ) 
          message += ", ";
        message += "Script Injection on fields";
      }
      if ( HiddenFieldRules.Count > 0 ) {
        if ( message.Length > 0 ) 
          message += ", ";
        message += "Hidden Field attacks";
      }

      if ( QueryStringRules.Count > 0 ) {
        if ( message.Length > 0 ) 
          message += ", ";
        message += "QueryString attacks";
      }
      if (fNoChangesToQueryString) {
        if ( message.Length > 0 ) 
          message += ", ";
        message += "QueryString changes";
      }
      // Cookie rules and the query-string symbol checks do not add anything to the text, so this
      // can read "OFF" while those checks still run.
      if (message.Length == 0)
        message = "Detection is OFF";
      else 
        message = "Detect " + message;
      return message;
    }
    #endregion methods

    #region icloneable methods

    /// <summary>
    /// Copies the PageSecurityCondition settings from the source property and not BaseCondition.
    /// </summary>
    /// <param name="pSource"></param>
    public override void CopyFrom(BaseCondition pSource)
    {
      // Assumes pSource is a PageSecurityCondition; any other type throws InvalidCastException on
      // the cast.
      base.CopyFrom (pSource);
      DetectSQLInjection = ((PageSecurityCondition)pSource).DetectSQLInjection;
      DetectScriptInjection = ((PageSecurityCondition)pSource).DetectScriptInjection;
      HTMLTagMode = ((PageSecurityCondition)pSource).HTMLTagMode;
      HTMLTags = ((PageSecurityCondition)pSource).HTMLTags;
      // The rule collections are cloned so that editing one condition's rules does not change the
      // source's rules.
      fQueryStringRules = (GarlaNia.DES.Security.InputElementRules) ((PageSecurityCondition)pSource).QueryStringRules.Clone();
      NoChangesToQueryString = ((PageSecurityCondition)pSource).NoChangesToQueryString;
      DetectInjectionSymbolsInQueryString = ((PageSecurityCondition)pSource).DetectInjectionSymbolsInQueryString;
      DetectDatabaseElementNamesInQueryString = ((PageSecurityCondition)pSource).DetectDatabaseElementNamesInQueryString;
      fCookieRules = (GarlaNia.DES.Security.InputElementRules) ((PageSecurityCondition)pSource).CookieRules.Clone();
      fHiddenFieldRules = (GarlaNia.DES.Security.InputElementRules) ((PageSecurityCondition)pSource).HiddenFieldRules.Clone();
    }
    #endregion icloneable methods

    #region iheaderscript methods


    /// <summary>
    /// This indicates whether the script is able to be turned off or not with the EnableClientScript property.
    /// </summary>
    /// <returns></returns>
    public override bool CanEnableClientScript()
    {
      // This check runs only on the server, so client script cannot be enabled for it.
      return false;
    }
    #endregion iheaderscript methods

  }

}
